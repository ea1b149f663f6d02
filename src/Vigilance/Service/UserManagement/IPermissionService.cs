/*
 * Loads the permissions granted to one role, keyed by role id.
 */
using System.Collections.Generic;
using Vigilance.DTO;

namespace Vigilance.Service.UserManagement
{
    public interface IPermissionService
    {
        IList<Permission> GetPermissionsByRoleId(int roleId);
    }
}
