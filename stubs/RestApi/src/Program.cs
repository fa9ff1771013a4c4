// Stand-in for the REST API that the messenger's add-in RestAPIExe (014) calls, for the tests and
// runs of this suite. Usage: dotnet RestApi.dll <port> <user>:<password>[:<passKey>] ...
// Listens on http://127.0.0.1:<port>/ and prints "ready" once it does.
//  * POST /token with JSON {"username": u, "password": p} -> {"token": t}. For a user with a passKey the
//    password comes as Base64(AES-ECB, PKCS7, key = ASCII(passKey)) of its UTF-8 bytes, as the add-in
//    sends it when the profile's PassKey setting is set.
//  * POST /token with the form grant_type=password&username=u&password=p (a token request is a POST)
//    -> {"access_token": t, "token_type": "bearer"}.
//    A wrong user or password gets 401 {"error": "invalid_grant"}.
//  * Any other path needs "Authorization: Bearer <t>" with a token it issued (401 otherwise):
//    POST stores the body under the path and answers 201 {"id": "<n>"}; GET <path> answers the
//    bodies stored under the path as a JSON array, GET <path>/<n> the n-th one (from 1); 404 when
//    nothing is stored there.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Web;

namespace RestApiStandIn
{
    static class Program
    {
        static readonly Dictionary<string, (string password, string passKey)> users = new Dictionary<string, (string, string)>();
        static readonly HashSet<string> tokens = new HashSet<string>();
        static readonly Dictionary<string, List<string>> store = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

        static void Main(string[] args)
        {
            foreach (string u in args.Skip(1))
            {
                string[] p = u.Split(':');
                users[p[0]] = (p[1], p.Length > 2 ? p[2] : "");
            }
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
            listener.Start();
            Console.WriteLine("ready");
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                try { Handle(ctx); }
                catch (Exception ex) { Answer(ctx, 500, JsonSerializer.Serialize(new { error = ex.Message })); }
            }
        }

        static void Handle(HttpListenerContext ctx)
        {
            HttpListenerRequest req = ctx.Request;
            string body = new StreamReader(req.InputStream, Encoding.UTF8).ReadToEnd();
            string path = req.Url.AbsolutePath.TrimEnd('/');
            if (path.Equals("/token", StringComparison.OrdinalIgnoreCase))
            {
                Login(ctx, body);
                return;
            }
            string auth = req.Headers["Authorization"] ?? "";
            if (!auth.StartsWith("Bearer ") || !tokens.Contains(auth.Substring(7)))
            {
                Answer(ctx, 401, JsonSerializer.Serialize(new { error = "invalid_token" }));
                return;
            }
            if (req.HttpMethod == "POST")
            {
                if (!store.ContainsKey(path)) store[path] = new List<string>();
                store[path].Add(body);
                Answer(ctx, 201, JsonSerializer.Serialize(new { id = store[path].Count.ToString() }));
            }
            else if (req.HttpMethod == "GET")
            {
                int slash = path.LastIndexOf('/');
                int n;
                if (store.ContainsKey(path))
                    Answer(ctx, 200, "[" + string.Join(",", store[path]) + "]");
                else if (int.TryParse(path.Substring(slash + 1), out n) && store.ContainsKey(path.Substring(0, slash)) && n >= 1 && n <= store[path.Substring(0, slash)].Count)
                    Answer(ctx, 200, store[path.Substring(0, slash)][n - 1]);
                else
                    Answer(ctx, 404, JsonSerializer.Serialize(new { error = "not_found" }));
            }
            else
                Answer(ctx, 405, JsonSerializer.Serialize(new { error = "method_not_allowed" }));
        }

        static void Login(HttpListenerContext ctx, string body)
        {
            HttpListenerRequest req = ctx.Request;
            string contentType = req.ContentType ?? "";
            if (req.HttpMethod == "POST" && contentType.StartsWith("application/json"))
            {
                Dictionary<string, string> login = JsonSerializer.Deserialize<Dictionary<string, string>>(body);
                string user = login.GetValueOrDefault("username") ?? "";
                string password = login.GetValueOrDefault("password") ?? "";
                if (users.ContainsKey(user) && users[user].passKey.Length > 0)
                    password = Decrypt(password, users[user].passKey);
                if (Valid(user, password))
                    Answer(ctx, 200, JsonSerializer.Serialize(new { token = NewToken() }));
                else
                    Answer(ctx, 401, JsonSerializer.Serialize(new { error = "invalid_grant" }));
                return;
            }
            var form = HttpUtility.ParseQueryString(req.HttpMethod == "POST" ? body : "");
            if (form["grant_type"] == "password" && Valid(form["username"] ?? "", form["password"] ?? ""))
                Answer(ctx, 200, JsonSerializer.Serialize(new { access_token = NewToken(), token_type = "bearer" }));
            else
                Answer(ctx, 401, JsonSerializer.Serialize(new { error = "invalid_grant" }));
        }

        static bool Valid(string user, string password) => password != null && users.ContainsKey(user) && users[user].password == password;

        static string NewToken()
        {
            string token = Convert.ToHexString(RandomNumberGenerator.GetBytes(16));
            tokens.Add(token);
            return token;
        }

        /// <summary>The password as the add-in encrypts it with the PassKey; null when it does not decrypt.</summary>
        static string Decrypt(string encrypted, string passKey)
        {
            try
            {
                using Aes aes = Aes.Create();
                aes.Key = Encoding.ASCII.GetBytes(passKey);
                return Encoding.UTF8.GetString(aes.DecryptEcb(Convert.FromBase64String(encrypted), PaddingMode.PKCS7));
            }
            catch (Exception)
            {
                return null;
            }
        }

        static void Answer(HttpListenerContext ctx, int status, string json)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(json);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }
    }
}
