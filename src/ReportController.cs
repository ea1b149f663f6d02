/*
 * Serves five report pages in ASP.NET MVC; each action returns the view named after itself with no
 * model, so the controller keeps no state and no call order matters.
 */
using System.Web;
using System.Web.Mvc;

namespace Vigilance.Web.Controllers
{
    public class ReportController : Controller
    {
        public ActionResult Report()
        {
            return View();
        }

        public ActionResult ReportYear()
        {
            return View();
        }

        public ActionResult ReportBranch()
        {
            return View();
        }

        public ActionResult ReportLoan()
        {
            return View();
        }

        public ActionResult ReportDepartment()
        {
            return View();
        }
    }
}
