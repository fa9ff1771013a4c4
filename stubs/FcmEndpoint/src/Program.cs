// Stand-in for the push service's legacy FCM HTTP send endpoint (https://fcm.googleapis.com/fcm/send),
// on 127.0.0.1 only. Usage: FcmEndpoint <port> <server-key> [registered-token ...]
//   POST /fcm/send   Authorization "key=<server-key>" (otherwise 401), JSON with "to" or
//                    "registration_ids" -> 200 {multicast_id, success, failure, canonical_ids,
//                    results: [{message_id} | {error}]}, one result per recipient in order: a
//                    registered token gets a new message id, any other token NotRegistered, an
//                    empty one InvalidRegistration; no recipient at all -> 400 MissingRegistration.
//   GET  /received   JSON array of every message delivered so far (token, message_id, sender,
//                    priority, time_to_live, notification, data).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

/// <summary>
/// Runs a single loop that takes one request at a time from an HttpListener and routes it by method
/// and path. The server key and the registered tokens come from the command line. Every delivered
/// message is kept in memory for GET /received until the process ends, and an exception in a
/// handler becomes a 500 reply carrying its message.
/// </summary>
static class Program
{
    static string ServerKey;
    static HashSet<string> Registered;
    static readonly List<JsonObject> Received = new List<JsonObject>();
    static long nextId = 1;

    static int Main(string[] args)
    {
        if (args.Length < 2) { Console.Error.WriteLine("usage: FcmEndpoint <port> <server-key> [registered-token ...]"); return 2; }
        ServerKey = args[1];
        Registered = new HashSet<string>(args.Skip(2), StringComparer.Ordinal);
        string prefix = "http://127.0.0.1:" + int.Parse(args[0]) + "/";
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(prefix);
        listener.Start();
        Console.WriteLine("FcmEndpoint listening on " + prefix);
        while (true)
        {
            HttpListenerContext ctx = listener.GetContext();
            try { Handle(ctx); }
            catch (Exception ex) { Reply(ctx, 500, "text/plain", ex.Message); }
        }
    }

    static void Handle(HttpListenerContext ctx)
    {
        string path = ctx.Request.Url.AbsolutePath;
        string method = ctx.Request.HttpMethod;
        Console.WriteLine(method + " " + path);
        if (method == "GET" && path == "/received")
        {
            lock (Received) Reply(ctx, 200, "application/json", new JsonArray(Received.Select(r => (JsonNode)r.DeepClone()).ToArray()).ToJsonString());
        }
        else if (method == "POST" && path == "/fcm/send")
            Send(ctx);
        else
            Reply(ctx, 404, "text/plain", "Not Found");
    }

    static void Send(HttpListenerContext ctx)
    {
        string auth = ctx.Request.Headers["Authorization"];
        if (auth == null || !auth.StartsWith("key=", StringComparison.Ordinal) || auth.Substring(4) != ServerKey)
        {
            Reply(ctx, 401, "text/plain", "Unauthorized");
            return;
        }
        JsonObject request;
        using (StreamReader reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
            request = JsonNode.Parse(reader.ReadToEnd()) as JsonObject;
        if (request == null)
        {
            Reply(ctx, 400, "text/plain", "JSON_PARSING_ERROR: the body is not a JSON object");
            return;
        }
        List<string> tokens = new List<string>();
        if (request["to"] != null)
            tokens.Add((string)request["to"]);
        else if (request["registration_ids"] is JsonArray ids)
            tokens.AddRange(ids.Select(t => (string)t));
        if (tokens.Count == 0)
        {
            Reply(ctx, 400, "text/plain", "MissingRegistration");
            return;
        }

        JsonArray results = new JsonArray();
        int success = 0, failure = 0;
        lock (Received)
        {
            foreach (string token in tokens)
            {
                if (string.IsNullOrEmpty(token))
                {
                    results.Add(new JsonObject { ["error"] = "InvalidRegistration" });
                    failure++;
                }
                else if (!Registered.Contains(token))
                {
                    results.Add(new JsonObject { ["error"] = "NotRegistered" });
                    failure++;
                }
                else
                {
                    string messageId = "0:" + Interlocked.Increment(ref nextId) + "%" + Guid.NewGuid().ToString("N").Substring(0, 16);
                    results.Add(new JsonObject { ["message_id"] = messageId });
                    success++;
                    Received.Add(new JsonObject
                    {
                        ["token"] = token,
                        ["message_id"] = messageId,
                        ["sender"] = ctx.Request.Headers["Sender"],
                        ["priority"] = request["priority"]?.DeepClone(),
                        ["time_to_live"] = request["time_to_live"]?.DeepClone(),
                        ["notification"] = request["notification"]?.DeepClone(),
                        ["data"] = request["data"]?.DeepClone(),
                    });
                }
            }
        }
        JsonObject response = new JsonObject
        {
            ["multicast_id"] = Interlocked.Increment(ref nextId),
            ["success"] = success,
            ["failure"] = failure,
            ["canonical_ids"] = 0,
            ["results"] = results,
        };
        Reply(ctx, 200, "application/json", response.ToJsonString());
    }

    static void Reply(HttpListenerContext ctx, int status, string contentType, string text)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(text);
        ctx.Response.StatusCode = status;
        ctx.Response.ContentType = contentType + "; charset=UTF-8";
        ctx.Response.ContentLength64 = bytes.Length;
        ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
        ctx.Response.Close();
    }
}
