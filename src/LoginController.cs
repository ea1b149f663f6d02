/*
 * Signs users in by email, either checking the current Windows identity against Active Directory
 * or, when AD checking is switched off, mapping the email to a fixed user name. A found user's
 * details are copied into session and into the injected work context. The branch code then decides
 * which page they reach. The static AD helpers impersonate the hosting identity for directory
 * lookups, while the string actions return identity or directory details as text. Logout expires
 * the token cookie and empties the session.
 */
using System;
using System.Web;
using System.Web.Helpers;
using System.Web.Mvc;
using Vigilance.DTO;
using Vigilance.Service.UserManagement;
using System.DirectoryServices.AccountManagement;
using System.Security.Principal;
using System.Configuration;
using System.Web.Hosting;
using System.Web.Configuration;

namespace Vigilance.Web.Controllers
{
    [AllowAnonymous]
    public class LoginController : Controller
    {
        /// <summary>
        /// Both services are supplied by the Autofac registrations, one instance per lifetime
        /// scope.
        /// </summary>
        public readonly IUserService _userService;
        public readonly IWorkContext _workContext;

        public LoginController(IUserService userService, IWorkContext workContext)
        {
            _userService = userService;
            _workContext = workContext;
        }
            

        public ActionResult Index()
        {
            return View();
        }

        public ActionResult LoginAccessDenied()
        {
            return View();
        }

        public ActionResult Login()
        {
            // Marks the session on each GET of the login page; Logout clears the flag again.
            Session["Check"] = "Yes";
            return View();
        }

        public string testAdUserDetail()
        {
            // Returns the domain-qualified name of the Windows identity the current thread runs
            // under, such as DOMAIN\account.
            return WindowsIdentity.GetCurrent().Name;            
        }


        public string Test2()
        {
            var domain = new PrincipalContext(ContextType.Domain, ConfigurationManager.AppSettings["ADDomain"].ToString());
            var principal = UserPrincipal.FindByIdentity(domain, WindowsIdentity.GetCurrent().Name);

            string result = "";
            Type AdType = typeof(UserPrincipal);
            // Lists the public property declarations of the UserPrincipal type, one per line with
            // a leading space. These are property signatures, not values.
            System.Reflection.PropertyInfo[] AdProp = AdType.GetProperties();
            
            foreach (var obj in AdProp)
            {
                result = result + " " + obj +System.Environment.NewLine;                
            }            
            return result;
        }

        public string Test3()
        {
            // With no domain name given, the context binds to the domain of the computer it runs
            // on. Each property value of the found principal is then written on its own line, so a
            // null principal makes GetValue throw.
            var domain = new PrincipalContext(ContextType.Domain);
            var principal = UserPrincipal.FindByIdentity(domain, WindowsIdentity.GetCurrent().Name);

            string result = "";
            Type AdType = typeof(UserPrincipal);
            System.Reflection.PropertyInfo[] AdProp = AdType.GetProperties();

            foreach (var obj in AdProp)
            {
                result = result + " " + obj.GetValue(principal) + System.Environment.NewLine;              
            }
            return result;
        }


        [HttpPost]
        public ActionResult Login(string EmailID)
        {
            // Convert.ToInt32 turns a missing IsADexists setting into 0, so only an explicit 1
            // enables the AD path. A non-numeric value throws FormatException.
            if (Convert.ToInt32(WebConfigurationManager.AppSettings["IsADexists"]) == 1)
            {
                // Keeps the part after the last backslash, so DOMAIN\account becomes account. A
                // name with no backslash gives LastIndexOf -1, so the whole name is kept.
                string userName = WindowsIdentity.GetCurrent().Name.Substring(WindowsIdentity.GetCurrent().Name.LastIndexOf(@"\") + 1);

                if (DoesUserExistInAD(userName))
                {
                    UserPrincipal user = UserPrincipal.FindByIdentity(
                           new PrincipalContext(ContextType.Domain, ConfigurationManager.AppSettings["ADDomain"].ToString()),
                           IdentityType.SamAccountName,
                           userName);

                    // The AD account name and the posted email go to the user service together; a
                    // null result means no matching user.
                    User UserFound = _userService.GetUserByUserName(userName, EmailID);
                     
                    if (UserFound != null)
                    {
                        Session["User"] = UserFound;
                        Session["FullName"] = UserFound.FullName;
                        Session["UserId"] = UserFound.UserId;
                        // A user without a branch maps to branch id 0. The lookup must return a
                        // non-null code, because ToString is called on it next.
                        Session["BranchCode"] = _userService.GetBranchCodeByBranchId(UserFound.BranchId ?? 0);
                        _workContext.AssignUserDataToWorkContext(UserFound);

                        // Branch 101 goes to the defaulter search page and 102 to the defaulter
                        // page. Any other code stays on the login view with an access-denied
                        // message, though the session already holds the user.
                        if (Session["BranchCode"].ToString() == "101")
                        {
                            return RedirectToAction("Index", "DefaulterSearch");
                        }
                        else if (Session["BranchCode"].ToString() == "102")
                        {
                            return RedirectToAction("Index", "defaulter");
                        }
                        else
                        {
                            ViewBag.AccesserrorMessage = "Access Denied";
                            return View();
                        }
                    }

                        // The account exists in the directory, but the user service found no user
                        // for it with this email.
                        ViewBag.errorMessage = "Email ID doesnot exist";
                    return View();
                }                   
                    // The Windows account was not found, or the directory lookup failed, so
                    // session data is dropped before showing access denied.
                    Session.Clear();
                    ViewBag.AccesserrorMessage = "Access Denied";
                return View();
            }

            // Without AD, the email alone selects the user name. The one fixed address, compared
            // case-insensitively through ToLower, maps to admin and every other address to user. A
            // null EmailID throws here.
            string userNM = EmailID.ToLower() == "admin@portal.example" ? "admin" : "user";

            User UserFound2 = _userService.GetUserByUserName(userNM, EmailID);
            
            if (UserFound2 != null)
            {
                Session["User"] = UserFound2;
                Session["FullName"] = UserFound2.FullName;
                Session["UserId"] = UserFound2.UserId;
                Session["BranchCode"] = _userService.GetBranchCodeByBranchId(UserFound2.BranchId ?? 0);
                _workContext.AssignUserDataToWorkContext(UserFound2);

                // Same branch routing as the AD path: 101, 102, or access denied.
                if (Session["BranchCode"].ToString() == "101")
                {
                    return RedirectToAction("Index", "DefaulterSearch");
                }
                else if (Session["BranchCode"].ToString() == "102")
                {
                    return RedirectToAction("Index", "defaulter");
                }
                else
                {
                    ViewBag.AccesserrorMessage = "Access Denied";
                    return View();
                }
            }

            ViewBag.errorMessage = "Email ID doesnot exist";
            return View();
        }

        public static bool DoesUserExistInAD(string userName)
        {
           
            try
            {
                // Impersonate switches to the hosting process identity for the directory query.
                // The using blocks dispose the principal, the context and the impersonation in
                // reverse order.
                using (HostingEnvironment.Impersonate())
                {
                    using (var ctx = new PrincipalContext(ContextType.Domain, ConfigurationManager.AppSettings["ADDomain"].ToString()))
                    {
                        using (var foundUser = UserPrincipal.FindByIdentity(ctx, IdentityType.SamAccountName, userName))
                        {
                            // A found principal means the account exists. Any exception, such as
                            // an unreachable domain, is swallowed and reported as false.
                            return foundUser != null;
                        }
                    }
                }
            }
            catch { }

            return false;
        }

        public static UserPrincipal ADUserDetails(string userName)
        {
            try
            {
                using (HostingEnvironment.Impersonate())
                {
                    var ctx = new PrincipalContext(ContextType.Domain, ConfigurationManager.AppSettings["ADDomain"].ToString());
                    // Returns the principal while still inside the impersonation block; any
                    // exception yields null instead.
                    return UserPrincipal.FindByIdentity(ctx, IdentityType.SamAccountName, userName);
                }
            }
            catch { }

            return null;
        }

        public string ADUserDetails()
        {
            // Trims the name the same way as the AD login path. The lookup result is then read
            // without a null check, so an account missing from the directory throws.
            string userName = WindowsIdentity.GetCurrent().Name.Substring(WindowsIdentity.GetCurrent().Name.LastIndexOf(@"\") + 1);

            UserPrincipal user = UserPrincipal.FindByIdentity(
                    new PrincipalContext(ContextType.Domain, ConfigurationManager.AppSettings["ADDomain"].ToString()),
                    IdentityType.SamAccountName,
                    userName);

            // Builds an HTML fragment with one labelled line per name attribute, separated by br
            // tags.
            return "Display Name: " + user.DisplayName +
                 "<br />Given Name: " + user.GivenName +
                 "<br />Name: " + user.Name +
                 "<br />SAM Account Name: " + user.SamAccountName +
                 "<br />Surname: " + user.Surname +
                 "<br />User Principal Name: " + user.UserPrincipalName + "<br />";
        }

        public ActionResult Logout()
        {
            // Expires the token cookie and empties the session before sending the user back to the
            // login page.
            Response.Cookies["tokenCookie"].Expires = DateTime.Now.AddDays(-1);
            Session["UserId"] = null;
            Session["Check"] = null;
            Session.Clear();
            return RedirectToAction("Login", "Login");
        }
    }
    
}
