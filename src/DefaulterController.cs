/*
 * Renders the defaulter page's default view, passing no model or data.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace Vigilance.Web.Controllers
{
    public class DefaulterController : Controller
    {
        public ActionResult Index()
        {
            return View();
        }
    }
}
