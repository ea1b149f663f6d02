/*
 * Renders the defaulter search page's default view, passing no model or data to it.
 */
using Vigilance.Core.Encryption;
using System;
using System.Web;
using System.Web.Mvc;

namespace Vigilance.Web.Controllers
{
    public class DefaulterSearchController : Controller
    {
        public ActionResult Index()
        {
            return View();
        }
    }
}
