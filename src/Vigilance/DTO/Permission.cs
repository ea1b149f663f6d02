/*
 * Entity linking a SystemName to a role, selected by RoleId.
 */
namespace Vigilance.DTO
{
    public class Permission
    {
        public int PermissionId { get; set; }
        public int RoleId { get; set; }
        public string SystemName { get; set; }
    }
}
