/*
 * Per-user state: the signed-in user's permissions, filled once user data is assigned.
 */
using System.Collections.Generic;
using Vigilance.DTO;

namespace Vigilance.Service.UserManagement
{
    public interface IWorkContext
    {
        IList<Permission> CurrentPermissions { get; }

        void AssignUserDataToWorkContext(User user);
    }
}
