/*
 * Service contract for employees that declares no members.
 */
namespace Vigilance.Service.UserManagement
{
    public interface IEmployeeService
    {
    }
}
