/*
 * Role service implementation, with no members of its own.
 */
namespace Vigilance.Service.UserManagement
{
    public class RoleService : IRoleService
    {
    }
}
