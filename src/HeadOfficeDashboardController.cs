/*
 * Returns the default view for each of three head-office pages: the index, the dashboard and the
 * report list. None of them receives a model.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace Vigilance.Web.Controllers
{
    public class HeadOfficeDashboardController : Controller
    {
        public ActionResult Index()
        {
            return View();
        }

        public ActionResult HeadOfficeDashBoard()
        {
            return View();
        }

        public ActionResult ReportList()
        {
            return View();
        }
    }
}
