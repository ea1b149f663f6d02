/*
 * Entity found by user name plus e-mail; WorkContext treats a null RoleId as role 0.
 */
namespace Vigilance.DTO
{
    public class User
    {
        public int UserId { get; set; }
        public string UserName { get; set; }
        public string EmailId { get; set; }
        public string FullName { get; set; }
        public int? BranchId { get; set; }
        public int? RoleId { get; set; }
    }
}
