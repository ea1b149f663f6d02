/*
 * Service contract for roles that declares no members; RoleService implements it.
 */
namespace Vigilance.Service.UserManagement
{
    public interface IRoleService
    {
    }
}
