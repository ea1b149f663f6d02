/*
 * Looks up a user by name and e-mail, and a branch's code by id.
 */
using Vigilance.DTO;

namespace Vigilance.Service.UserManagement
{
    public interface IUserService
    {
        User GetUserByUserName(string userName, string emailId);

        string GetBranchCodeByBranchId(int branchId);
    }
}
