/*
 * Requests the remaining site pages and checks each for its expected h1 heading. It also opens the
 * customer-details Excel download as a zip to find its header cells, and checks that the
 * user-management partials come without a layout and appear inside the Manage page.
 */
using System.IO;
using System.IO.Compression;
using Xunit;

namespace Vigilance.Tests
{
    public class PagesTests
    {
        private readonly Site _site = new Site();

        /// <summary>
        /// Asserts the heading before returning the body, so a wrong page fails here rather than in
        /// later checks.
        /// </summary>
        private string Page(string path, string heading)
        {
            string text = Site.Text(_site.Get(path));
            Assert.Contains("<h1>" + heading + "</h1>", text);
            return text;
        }

        [Fact]
        public void DefaulterAndDashboardPagesAnswer()
        {
            Page("/Defaulter/Index", "Defaulters");
            Page("/DefaulterSearch/Index", "Defaulter search");
            Page("/Dashboard/Index", "Dashboard");
            Page("/HeadOfficeDashboard/Index", "Head office");
            Page("/HeadOfficeDashboard/HeadOfficeDashBoard", "Head office dashboard");
            Page("/HeadOfficeDashboard/ReportList", "Report list");
        }

        [Fact]
        public void CustomerDetailsOffersTheExcelTemplate()
        {
            Assert.Contains("href=\"/CustomerDetails/downloadTemplate\"", Page("/CustomerDetails/Index", "Customer details"));
            var download = _site.Get("/CustomerDetails/downloadTemplate");
            Assert.Equal("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", download.Content.Headers.ContentType.MediaType);
            Assert.Equal("DefaulterExcelTemplate.xlsx", download.Content.Headers.ContentDisposition.FileName);
            // An xlsx file is a zip package, so ZipArchive can read it. The header texts must be
            // inline strings in the first sheet's XML, since shared strings would live in
            // sharedStrings.xml instead.
            using (var workbook = new ZipArchive(download.Content.ReadAsStreamAsync().Result))
            {
                string sheet = new StreamReader(workbook.GetEntry("xl/worksheets/sheet1.xml").Open()).ReadToEnd();
                Assert.Contains("<t>Customer Name</t>", sheet);
                Assert.Contains("<t>Amount Due</t>", sheet);
            }
        }

        [Fact]
        public void ReportPagesAnswer()
        {
            Page("/Report/Report", "Reports");
            Page("/Report/ReportYear", "Report by year");
            Page("/Report/ReportBranch", "Report by branch");
            Page("/Report/ReportLoan", "Report by loan");
            Page("/Report/ReportDepartment", "Report by department");
        }

        [Fact]
        public void ManageHoldsThePartialsThatComeWithoutLayout()
        {
            string manage = Page("/UserManagement/Manage", "User management");
            foreach (var part in new[] { "Permissions", "Roles", "Employee" })
            {
                string partial = Site.Text(_site.Get("/UserManagement/" + part));
                // No html element means the partial is served without the layout.
                Assert.DoesNotContain("<html>", partial);
                // Trimmed so surrounding whitespace does not matter; otherwise the partial's
                // markup must appear unchanged in the Manage page.
                Assert.Contains(partial.Trim(), manage);
            }
        }
    }
}
