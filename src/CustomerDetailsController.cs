/*
 * Serves the customer details page and streams a stored Excel template to the browser without
 * requiring sign-in. The template is read from the site's content folder on each download request.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.IO;

namespace Vigilance.Web.Controllers
{
    [AllowAnonymous]
    public class CustomerDetailsController : Controller
    {
        public CustomerDetailsController()
        {

        }

        public ActionResult Index()
        {
            return View();
        }

        [HttpGet]
        public FileResult downloadTemplate()
        {
            try
            {
                string fileTemplatePath = "/Content/ExcelTemplate/DefaulterExcelTemplate.xlsx";
                // Server.MapPath turns the site-relative path into a disk path. Any read failure
                // is caught below, and the action then returns null instead of a file.
                byte[] fileBytes = System.IO.File.ReadAllBytes(Server.MapPath(fileTemplatePath));
                string fileName = "DefaulterExcelTemplate.xlsx";
                return File(fileBytes, "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", fileName);
            }
            catch (Exception)
            {

            }
            return null;
        }
    }
}
