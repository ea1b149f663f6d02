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

        private HttpResponseMessage TokenSignIn(string email, string userName, string password)
        {
            _site.Post("/Login/Login", "EmailID", email);
            return _site.Post("/Home/Index", "UserName", userName, "Password", password);
        }

        [Fact]
        public void TokenSignInSetsTheCookieAndGoesByPermissions()
        {
            var response = TokenSignIn("admin@portal.example", "admin", "Admin#2026");
            Assert.Equal("/UserManagement/Manage", Site.Location(response));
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
            string password = File.ReadLines(Environment.GetEnvironmentVariable("TOKEN_SERVER_LOG"))
                .Last(l => l.StartsWith("New password for officer@portal.example: ")).Split(' ').Last();
            Assert.Equal("/QueryBuilder/Index", Site.Location(TokenSignIn("officer@portal.example", "officer", password)));
            Assert.Contains("password has been updated", Site.Text(_site.Post("/Home/UpdatePassword", "password", "clerk@portal.example")));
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
            Assert.Contains("tokenCookie=;", Site.Cookies(_site.Get("/Home/AccessDenied")));
        }
    }
}
