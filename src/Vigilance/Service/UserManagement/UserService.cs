/*
 * Serves user and branch lookups from two repositories as database queries; each returns null when
 * nothing matches.
 */
using System.Linq;
using Vigilance.DTO;
using Vigilance.Service.DbHelper;

namespace Vigilance.Service.UserManagement
{
    public class UserService : IUserService
    {
        private readonly IRepository<User> _userRepository;
        private readonly IRepository<Branch> _branchRepository;

        public UserService(IRepository<User> userRepository, IRepository<Branch> branchRepository)
        {
            _userRepository = userRepository;
            _branchRepository = branchRepository;
        }

        public User GetUserByUserName(string userName, string emailId)
        {
            // Name and e-mail must both match; with several matches, which one is returned is
            // unspecified because no order is set.
            return _userRepository.Table.FirstOrDefault(u => u.UserName == userName && u.EmailId == emailId);
        }

        public string GetBranchCodeByBranchId(int branchId)
        {
            // Selecting BranchCode first means only that column is read.
            return _branchRepository.Table.Where(b => b.BranchId == branchId).Select(b => b.BranchCode).FirstOrDefault();
        }
    }
}
