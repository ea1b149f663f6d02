/*
 * Employee service implementation; the interface it fulfils declares no members.
 */
namespace Vigilance.Service.UserManagement
{
    public class EmployeeService : IEmployeeService
    {
    }
}
