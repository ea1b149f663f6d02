// Stand-in for the separate API server at ApiUrl: POST /token and
// GET /Api/Employee/SetUserPwdByEmailId, over the users in users.txt (user name, password, e-mail).
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;

class Program
{
    static void Main(string[] args)
    {
        var users = File.ReadLines(args[1]).Select(l => l.Split(' ')).Where(f => f.Length == 3).ToList();
        var listener = new HttpListener();
        listener.Prefixes.Add(args[0]);
        listener.Start();
        while (true)
        {
            var context = listener.GetContext();
            var request = context.Request;
            string reply = "false";
            if (request.HttpMethod == "POST" && request.Url.AbsolutePath == "/token")
            {
                var form = HttpUtility.ParseQueryString(new StreamReader(request.InputStream).ReadToEnd());
                var user = form["grant_type"] != "password" ? null
                    : users.FirstOrDefault(u => u[0] == form["username"] && u[1] == form["password"]);
                reply = user == null
                    ? "{\"error\":\"invalid_grant\"}"
                    : "{\"access_token\":\"" + NewSecret() + "\",\"token_type\":\"bearer\"}";
            }
            else if (request.Url.AbsolutePath.Equals("/Api/Employee/SetUserPwdByEmailId", StringComparison.OrdinalIgnoreCase))
            {
                var user = users.FirstOrDefault(u => u[2].Equals(request.QueryString["emailId"], StringComparison.OrdinalIgnoreCase));
                if (user != null)
                {
                    user[1] = NewSecret();
                    Console.WriteLine("New password for " + user[2] + ": " + user[1]);
                    reply = "true";
                }
            }
            else
            {
                context.Response.StatusCode = 404;
            }
            byte[] body = Encoding.UTF8.GetBytes(reply);
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    static string NewSecret()
    {
        return Convert.ToBase64String(Guid.NewGuid().ToByteArray()).TrimEnd('=').Replace('+', '-').Replace('/', '_');
    }
}
