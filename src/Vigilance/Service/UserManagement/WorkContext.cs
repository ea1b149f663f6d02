/*
 * Fills CurrentPermissions, which is null until then, from the user's role and stores itself in
 * the session under WorkContext.
 */
using System.Collections.Generic;
using System.Web;
using Vigilance.DTO;

namespace Vigilance.Service.UserManagement
{
    public class WorkContext : IWorkContext
    {
        private readonly IPermissionService _permissionService;

        public WorkContext(IPermissionService permissionService)
        {
            _permissionService = permissionService;
        }

        public IList<Permission> CurrentPermissions { get; private set; }

        public void AssignUserDataToWorkContext(User user)
        {
            // A null RoleId is queried as role 0.
            CurrentPermissions = _permissionService.GetPermissionsByRoleId(user.RoleId ?? 0);
            // Must run inside a request that has session state, or this line throws.
            HttpContext.Current.Session["WorkContext"] = this;
        }
    }
}
