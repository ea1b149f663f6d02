/*
 * Drives the home sign-in and password pages over HTTP through Site. A full sign-in posts the
 * e-mail to Login/Login, then name and password to Home/Index. The tests check where the reply
 * redirects, which depends on the user's permissions, and that it sets tokenCookie. The
 * forgot-password test reads the new password from the log file named by TOKEN_SERVER_LOG.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using Xunit;

namespace Vigilance.Tests
{
    public class HomeTests
    {
        private readonly Site _site = new Site();

        /// <summary>
        /// Both posts go through this test's own Site, so any cookies the e-mail step sets are sent
        /// with the name and password post.
        /// </summary>
        private HttpResponseMessage TokenSignIn(string email, string userName, string password)
        {
            _site.Post("/Login/Login", "EmailID", email);
            return _site.Post("/Home/Index", "UserName", userName, "Password", password);
        }

        [Theory]
        [InlineData("admin@portal.example", "admin", "Admin#2026", "/UserManagement/Manage")]
        [InlineData("analyst@portal.example", "analyst", "Analyst#2026", "/Dashboard/BenefitsAnalystDashboard")]
        public void TokenSignInSetsTheCookieAndGoesByPermissions(string email, string userName, string password, string landing)
        {
            var response = TokenSignIn(email, userName, password);
            Assert.Equal(landing, Site.Location(response));
            Assert.Matches("tokenCookie=[^;]+;", Site.Cookies(response));
        }

        [Fact]
        public void TokenSignInAfterSignoutDoesNotFail()
        {
            // Signs out, then posts credentials without the e-mail step; the reply must be a 200
            // page, not a redirect, that still sets the cookie.
            _site.Get("/Home/Signout");
            var response = _site.Post("/Home/Index", "UserName", "admin", "Password", "Admin#2026");
            Assert.Equal(System.Net.HttpStatusCode.OK, response.StatusCode);
            Assert.Matches("tokenCookie=[^;]+;", Site.Cookies(response));
        }

        [Fact]
        public void WrongPasswordIsDenied()
        {
            Assert.Equal("/Home/AccessDenied", Site.Location(TokenSignIn("admin@portal.example", "admin", "wrong")));
        }

        [Fact]
        public void ForgotPasswordSetsANewPasswordThatSignsIn()
        {
            Assert.Contains("password has been updated", Site.Text(_site.Post("/Home/ForgotPassword", "Email", "officer@portal.example")));
            // Last picks the newest line for this address, which skips passwords left by earlier
            // runs; the final space-separated word is the password.
            string password = File.ReadLines(Environment.GetEnvironmentVariable("TOKEN_SERVER_LOG"))
                .Last(l => l.StartsWith("New password for officer@portal.example: ")).Split(' ').Last();
            Assert.Equal("/QueryBuilder/Index", Site.Location(TokenSignIn("officer@portal.example", "officer", password)));
            Assert.Contains("password has been updated", Site.Text(_site.Post("/Home/UpdatePassword", "Email", "clerk@portal.example")));
        }

        [Fact]
        public void ForgotPasswordWithUnknownEmailShowsTheError()
        {
            Assert.Contains("No user has that e-mail", Site.Text(_site.Post("/Home/ForgotPassword", "Email", "nobody@portal.example")));
        }

        [Fact]
        public void HomePagesAnswer()
        {
            foreach (var page in new[] { "Grid", "AccessDenied", "Error", "HomeIndex", "ForgotPassword" })
                Assert.Matches("<h1>[^<]+</h1>", Site.Text(_site.Get("/Home/" + page)));
            // An empty tokenCookie value shows that AccessDenied clears the cookie.
            Assert.Contains("tokenCookie=;", Site.Cookies(_site.Get("/Home/AccessDenied")));
        }
    }
}
