/*
 * Serves a user management page and three partial views, each action returning the view named
 * after itself with no model.
 */
using System.Web;
using System.Web.Mvc;

namespace Vigilance.Web.Controllers
{
    public class UserManagementController : Controller
    {
        public ActionResult Manage()
        {
            return View();
        }

        /// <summary>
        /// PartialView renders without the layout page, unlike the full View returned by Manage.
        /// </summary>
        public ActionResult Permissions()
        {
            return PartialView();
        }

        public ActionResult Roles()
        {
            return PartialView();
        }

        public ActionResult Employee()
        {
            return PartialView();
        }
    }
}
