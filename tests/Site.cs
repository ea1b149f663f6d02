/*
 * Test helpers around one HttpClient that block on each call, turn name and value pairs into a
 * form post, and read a reply's body, Location and Set-Cookie headers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;

namespace Vigilance.Tests
{
    // A browser on the site that run.sh serves: keeps cookies, shows redirects instead of following them.
    public class Site
    {
        public readonly HttpClient Client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false })
        {
            BaseAddress = new Uri("http://127.0.0.1:8080")
        };

        public HttpResponseMessage Get(string path)
        {
            return Client.GetAsync(path).Result;
        }

        public HttpResponseMessage Post(string path, params string[] fields)
        {
            var form = new Dictionary<string, string>();
            // Fields alternate name and value; an odd count throws at fields[i + 1], and a
            // repeated name keeps its last value.
            for (int i = 0; i < fields.Length; i += 2)
                form[fields[i]] = fields[i + 1];
            return Client.PostAsync(path, new FormUrlEncodedContent(form)).Result;
        }

        public static string Text(HttpResponseMessage response)
        {
            return response.Content.ReadAsStringAsync().Result;
        }

        public static string Location(HttpResponseMessage response)
        {
            // Null when the reply has no Location; OriginalString keeps a relative path unchanged.
            return response.Headers.Location?.OriginalString;
        }

        public static string Cookies(HttpResponseMessage response)
        {
            // Joins the Set-Cookie headers with newlines, or gives an empty string when there are
            // none.
            return string.Join("\n", response.Headers.TryGetValues("Set-Cookie", out var values) ? values : Enumerable.Empty<string>());
        }
    }
}
