// Stand-in for System.DirectoryServices.AccountManagement, which Mono lacks: this machine's
// own accounts (/etc/passwd) serve as the domain's directory.
using System.IO;
using System.Linq;

namespace System.DirectoryServices.AccountManagement
{
    public enum ContextType { Machine, Domain }

    public enum IdentityType { SamAccountName }

    public class PrincipalContext : IDisposable
    {
        public PrincipalContext(ContextType contextType) : this(contextType, null)
        {
        }

        public PrincipalContext(ContextType contextType, string name)
        {
        }

        public void Dispose()
        {
        }
    }

    public class UserPrincipal : IDisposable
    {
        public string DisplayName { get; private set; }
        public string GivenName { get; private set; }
        public string Name { get; private set; }
        public string SamAccountName { get; private set; }
        public string Surname { get; private set; }
        public string UserPrincipalName { get; private set; }

        public static UserPrincipal FindByIdentity(PrincipalContext context, string identityValue)
        {
            return FindByIdentity(context, IdentityType.SamAccountName, identityValue);
        }

        /// <summary>
        /// The real method searches the store its context names and honors identityType; this one
        /// ignores both arguments and keeps only the text after the last backslash as the login.
        /// </summary>
        public static UserPrincipal FindByIdentity(PrincipalContext context, IdentityType identityType, string identityValue)
        {
            string login = identityValue.Substring(identityValue.LastIndexOf('\\') + 1);
            var fields = File.ReadLines("/etc/passwd").Select(l => l.Split(':'))
                .FirstOrDefault(f => f.Length > 4 && f[0] == login);
            if (fields == null)
                return null;
            string fullName = fields[4].Split(',')[0];
            int space = fullName.IndexOf(' ');
            return new UserPrincipal
            {
                DisplayName = fullName,
                Name = fullName,
                GivenName = space < 0 ? fullName : fullName.Substring(0, space),
                Surname = space < 0 ? "" : fullName.Substring(space + 1),
                SamAccountName = login,
                UserPrincipalName = login
            };
        }

        public void Dispose()
        {
        }
    }
}
