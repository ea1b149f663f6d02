/*
 * Fetches a role's Permission rows. The RoleId filter goes into the database query, and ToList
 * runs it immediately, giving an empty list rather than null when the role has none.
 */
using System.Collections.Generic;
using System.Linq;
using Vigilance.DTO;
using Vigilance.Service.DbHelper;

namespace Vigilance.Service.UserManagement
{
    public class PermissionService : IPermissionService
    {
        private readonly IRepository<Permission> _permissionRepository;

        public PermissionService(IRepository<Permission> permissionRepository)
        {
            _permissionRepository = permissionRepository;
        }

        public IList<Permission> GetPermissionsByRoleId(int roleId)
        {
            return _permissionRepository.Table.Where(p => p.RoleId == roleId).ToList();
        }
    }
}
