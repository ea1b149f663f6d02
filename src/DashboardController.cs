/*
 * Renders the dashboard page's default view, passing no model or data.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace Vigilance.Web.Controllers
{
    public class DashboardController : Controller
    {
        public ActionResult Index()
        {
            return View();
        }
    }
}
