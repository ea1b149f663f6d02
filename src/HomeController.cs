/*
 * Signs users in against a token service at the configured API URL, keeps the returned access
 * token in a cookie, and sends them to a landing page. The landing page is chosen from the
 * permission names of the work context held in session. Index posts the credentials and Redirect
 * picks the destination. Logout, Signout and AccessDenied undo sign-in by expiring the cookie and
 * clearing the session. Both password actions ask the API to reset the password for an email
 * address and flag the outcome in ViewBag, blocking on Result rather than awaiting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Net.Http.Headers;
using System.Net.Http;
using Vigilance.DTO;
using System.Web.Helpers;
using Vigilance.Core.Encryption;
using Vigilance.Service.UserManagement;
using System.DirectoryServices.AccountManagement;
using System.Security.Principal;
using System.Text;
using System.Configuration;
using System.Web.Hosting;

namespace Vigilance.Web.Controllers
{
    public class HomeController : Controller
    {
        /// <summary>
        /// Read each time a controller instance is constructed. ToString throws a
        /// NullReferenceException if the IsOktaUser setting is absent, so that setting must be
        /// present for any Home action to run.
        /// </summary>
        public string IsInternal = System.Configuration.ConfigurationManager.AppSettings["IsOktaUser"].ToString();

        public HomeController()
        {
        }

        // GET: Home
        public ActionResult HomeIndex()
        {
            return View("Index");
        }
        //Logout method here
        public ActionResult Logout()
        {
            // Setting an expiry in the past makes the browser drop the token cookie. The session
            // is then emptied so no permissions survive the sign-out.
            Response.Cookies["tokenCookie"].Expires = DateTime.Now.AddDays(-1);
            Session.Clear();
            return RedirectToAction("Login", "Login");
        }


        [HttpPost]
        public ActionResult Index(string UserName, string Password)
        {
            var client = new HttpClient();
            DependencyResolver.Current.GetService<IEncryption>();
            // Builds an OAuth 2 password-grant form body. Both values are URL-encoded so
            // characters such as & or = in a password cannot split the form fields.
            var requestContent = new StringContent(string.Format("grant_type=password&username={0}&password={1}", HttpUtility.UrlEncode(UserName), HttpUtility.UrlEncode(Password)), Encoding.UTF8, "application/x-www-form-urlencoded");

            System.Uri requestUri = new System.Uri(Apiurl + "/token");

            // Blocks on Result for both the post and the body read. The body must be a flat JSON
            // object of string values, and one without access_token, such as an error reply, falls
            // through to AccessDenied.
            var tokenDetails =
               client.PostAsync(requestUri, requestContent).Result.Content.ReadAsAsync<Dictionary<string, string>>().Result;
            if (tokenDetails.ContainsKey("access_token"))
            {
                string tokenString = tokenDetails["access_token"];
                HttpCookie tokenCookie = new HttpCookie("tokenCookie");
                // The cookie lives three days on the client, set independently of any lifetime the
                // token itself carries.
                tokenCookie.Expires = DateTime.Now.AddDays(3);
                tokenCookie.Value = tokenString;

                Response.Cookies.Add(tokenCookie);

                // The landing page depends only on the work context already in session, not on the
                // token just received.
                return Redirect();
            }
            else
            {
                return RedirectToAction("AccessDenied", "Home");
            }

        }

        private RedirectToRouteResult Redirect()
        {
            // Reads whatever IWorkContext is stored under the WorkContext session key. If the key
            // is missing or holds another type, the null-conditional leaves scopes null and the
            // method returns null.
            IEnumerable<string> scopes = (Session["WorkContext"] as IWorkContext)?.CurrentPermissions.Select(c => c.SystemName);
            if (scopes != null)
            {
                // Checks run in a fixed priority order and the first match wins. For example, a
                // user holding both UserManagement and EmpEssDashboard lands on
                // UserManagement/Manage.
                if (scopes.Contains("SUPDashboard"))
                    return RedirectToAction("SupervisorDashboard", "Dashboard");
                else if (scopes.Contains("UserManagement"))
                    return RedirectToAction("Manage", "UserManagement");
                
                else if (scopes.Contains("BenefitsAnalystDashboard"))
                    return RedirectToAction("BenefitsAnalystDashboard", "Dashboard");
                else if (scopes.Contains("QualityAnalystDashboard"))
                    return RedirectToAction("QualityAnalystDashboard", "Dashboard");
                else if (scopes.Contains("BenefitsAnalystLeadDashboard"))
                    return RedirectToAction("BenefitAnalystLeadDashboard", "Dashboard");
                else if (scopes.Contains("EmpSupervisorDashboard"))
                    return RedirectToAction("EmpSupervisorDashboard", "Dashboard");
                else if (scopes.Contains("EmpEssDashboard"))
                    return RedirectToAction("EmpEssDashboard", "Dashboard");
                else if (scopes.Contains("EmpQualityAnalystDashboard"))
                    return RedirectToAction("EmpQualityAnalystDashboard", "Dashboard");
                else
                {
                    // Reached only when no dashboard permission matched. StaticReports sends the
                    // user to the query builder; any other set of permissions, including an empty
                    // one, ends at AccessDenied.
                    foreach (string scope in scopes)
                    {
                        if (scope == "StaticReports")
                        {
                            return RedirectToAction("Index", "QueryBuilder");
                        }

                    }
                    return RedirectToAction("AccessDenied", "Home");
                }
            }

            return null;
        }

        public ActionResult Signout()
        {
            // Same cookie expiry and session clearing as Logout, but the user returns to the
            // HomeIndex view instead of the login page.
            Response.Cookies["tokenCookie"].Expires = DateTime.Now.AddDays(-1);

            Session.Clear();
            return RedirectToAction("HomeIndex");
        }

        public ActionResult Grid()
        {
            return View();
        }

        [HttpPost]
        public ActionResult UpdatePassword(string Email)
        {
            System.Net.Http.HttpClient forgetclient = new HttpClient();
            forgetclient.DefaultRequestHeaders.Accept.Clear();
            forgetclient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            // The API must answer with a JSON boolean. True sets pwdUpdatedMessage and false sets
            // errorMessage, so the view tells the outcome by which ViewBag entry is present.
            bool passwordReset = forgetclient.GetAsync(Apiurl + "/Api/Employee/SetUserPwdByEmailId?emailId=" + HttpUtility.UrlEncode(Email)).Result.Content.ReadAsAsync<bool>().Result;
            if (passwordReset)
            {
                ViewBag.pwdUpdatedMessage = "updatedPwd";
            }
            else
            {
                ViewBag.errorMessage = "error";
            }
            return View();
        }

        [HttpPost]
        public ActionResult ForgotPassword(string Email)
        {
            System.Net.Http.HttpClient forgetclient = new HttpClient();
            forgetclient.DefaultRequestHeaders.Accept.Clear();
            forgetclient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            // Sends the same reset request as UpdatePassword. The email is URL-encoded into the
            // query string so addresses containing + or & reach the API intact.
            bool passwordReset = forgetclient.GetAsync(Apiurl + "/Api/Employee/SetUserPwdByEmailId?emailId=" + HttpUtility.UrlEncode(Email)).Result.Content.ReadAsAsync<bool>().Result;
            if (passwordReset)
            {
                ViewBag.pwdUpdatedMessage = "updatedPwd";
            }
            else
            {
                ViewBag.errorMessage = "error";
            }
            return View();
        }

        public ActionResult AccessDenied()
        {
            // Arriving here also signs the user out, so a denied login leaves no token cookie or
            // session behind.
            Response.Cookies["tokenCookie"].Expires = DateTime.Now.AddDays(-1);
            Session.Clear();
            return View();
        }

        public ActionResult Error()
        {
            return View();
        }

        /// <summary>
        /// GET counterpart that shows the form which posts to the ForgotPassword action above.
        /// </summary>
        public ActionResult ForgotPassword()
        {
            return View();
        }

        /// <summary>
        /// Static, so it is read once per app domain when the class is first used. Index and both
        /// password actions build their request URLs from it, and a missing ApiUrl setting makes
        /// the type initializer throw.
        /// </summary>
        private static string Apiurl = System.Configuration.ConfigurationManager.AppSettings["ApiUrl"].ToString();
    }
}
