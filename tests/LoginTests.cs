/*
 * Checks the login pages over HTTP: the start pages, e-mail sign-in whose redirect depends on the
 * user's branch, the unknown e-mail message, the directory detail pages, and sign-out, whose
 * tokenCookie must come back already expired.
 */
using System;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Vigilance.Tests
{
    public class LoginTests
    {
        private readonly Site _site = new Site();

        [Fact]
        public void SiteStartsWithTheSignInPages()
        {
            var login = _site.Get("/");
            Assert.Equal(HttpStatusCode.OK, login.StatusCode);
            Assert.Contains("name=\"EmailID\"", Site.Text(login));
            Assert.Contains("<h1>Welcome</h1>", Site.Text(_site.Get("/Login/Index")));
            Assert.Contains("<h1>Access Denied</h1>", Site.Text(_site.Get("/Login/LoginAccessDenied")));
        }

        [Theory]
        [InlineData("admin@portal.example", "/DefaulterSearch/Index")]
        [InlineData("officer@portal.example", "/defaulter/Index")]
        [InlineData("clerk@portal.example", null)]
        public void SignInByEmailGoesByBranch(string email, string landing)
        {
            var response = _site.Post("/Login/Login", "EmailID", email);
            // A null landing expects a 200 page saying Access Denied instead of a redirect.
            // Location is then absent, which Site.Location reports as null, matching the expected
            // value.
            Assert.Equal(landing == null ? HttpStatusCode.OK : HttpStatusCode.Redirect, response.StatusCode);
            Assert.Equal(landing, Site.Location(response));
            if (landing == null)
                Assert.Contains("Access Denied", Site.Text(response));
        }

        [Fact]
        public void UnknownEmailIsRefused()
        {
            Assert.Contains("Email ID doesnot exist", Site.Text(_site.Post("/Login/Login", "EmailID", "nobody@portal.example")));
        }

        [Fact]
        public void DirectoryDetailsAreTheSiteAccount()
        {
            // The directory pages must describe the account the site runs under, so this passes
            // only when the site and the tests run as the same account.
            string account = Environment.UserName;
            Assert.Equal(account, Site.Text(_site.Get("/Login/testAdUserDetail")));
            Assert.Contains("System.String SamAccountName", Site.Text(_site.Get("/Login/Test2")));
            Assert.Contains(" " + account + Environment.NewLine, Site.Text(_site.Get("/Login/Test3")));
            Assert.Contains("SAM Account Name: " + account + "<br />", Site.Text(_site.Get("/Login/ADUserDetails")));
        }

        [Theory]
        [InlineData("/Login/Logout", "/")]
        [InlineData("/Home/Logout", "/")]
        [InlineData("/Home/Signout", "/Home/HomeIndex")]
        public void SignOutExpiresTheTokenCookie(string path, string landing)
        {
            var response = _site.Get(path);
            Assert.Equal(landing, Site.Location(response));
            // Captures the expires attribute of the tokenCookie header; a date already in the past
            // is how the reply deletes the cookie.
            var expires = Regex.Match(Site.Cookies(response), "tokenCookie=[^\n]*expires=([^;\n]+)");
            Assert.True(DateTime.Parse(expires.Groups[1].Value) < DateTime.Now);
        }
    }
}
