// Stand-in for the SMS gateways that 003's clients talk to, on 127.0.0.1 only (plain HTTP):
// the generic HTTP gateway (clsWebSMS), gateway "T" (clsWebSMS_T, SupRequest XML) and gateway
// "T2" (clsWebSMS_T2, REST XML). Usage: SmsGateway <port> [deliveryDelayMs=1000]; prints "ready".
// It keeps what it is sent: a message it accepts gets an id and counts as delivered deliveryDelayMs
// after it was accepted. Messages for receiving (mobile-originated) are put in by POST /mo.
// A number is valid when it is (+ or 00 and) 9-15 digits; a message to any other is refused.
//   POST /mo?from=&to=           body = text (UTF-8): an incoming SMS to `to` -> its id
//   GET  /sent/{id}              what was accepted under that id: to=/from=/text=/state= lines
//   generic (template URLs in the profile):
//   GET  /web/send?to=&text=     -> 200 id | 400 with the reason as the reason phrase
//   GET  /web/status?id=         -> "" while in progress, "DELIVERED" once delivered | 404
//   GET  /web/receive?to=        -> the oldest incoming SMS to `to` not handed out yet,
//                                   "from=..&date=..&text=.." (URL-encoded), or "" when none
//   T: POST /t (iso-8859-2) <SupRequest> with createShipment | getShipmentStatus | getReceivedMessages
//   T2: POST /t2/send/sms <sendSms> (headers API_SERVICE_ID, API_KEY) -> <messageId> | 400;
//       GET /t2/shipping/status/{messageId} -> <recipient msisdn= status=IN_PROGRESS|SENT/>
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

class Shipment
{
    public string Id, Sender, Text;
    public List<string[]> Recipients = new List<string[]>(); // { messageId, msisdn }
    public DateTime Accepted = DateTime.Now;
}

class Incoming
{
    public long Id; public string From, To, Text; public DateTime Time = DateTime.Now; public bool HandedOut;
}

static class Program
{
    static readonly object Lock = new object();
    static readonly Dictionary<string, Shipment> Shipments = new Dictionary<string, Shipment>();
    static readonly List<Incoming> Inbox = new List<Incoming>();
    static long nextId = 100000;
    static int DeliveryDelay = 1000;
    static Encoding Latin2;

    static int Main(string[] args)
    {
        if (args.Length < 1) { Console.Error.WriteLine("usage: SmsGateway <port> [deliveryDelayMs]"); return 2; }
        if (args.Length > 1) DeliveryDelay = int.Parse(args[1]);
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        Latin2 = Encoding.GetEncoding("iso-8859-2");
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + int.Parse(args[0]) + "/");
        listener.Start();
        Console.WriteLine("ready");
        while (true)
        {
            HttpListenerContext ctx = listener.GetContext();
            try { lock (Lock) Handle(ctx); }
            catch (Exception ex) { Reply(ctx, 500, ex.Message, "text/plain", Encoding.UTF8, ex.Message); }
        }
    }

    static void Handle(HttpListenerContext ctx)
    {
        HttpListenerRequest rq = ctx.Request;
        string path = rq.Url.AbsolutePath.TrimEnd('/');
        byte[] body;
        using (MemoryStream ms = new MemoryStream()) { rq.InputStream.CopyTo(ms); body = ms.ToArray(); }
        Console.WriteLine(rq.HttpMethod + " " + rq.Url.PathAndQuery);

        if (path == "/mo")
        {
            Incoming m = new Incoming { Id = ++nextId, From = rq.QueryString["from"], To = rq.QueryString["to"], Text = Encoding.UTF8.GetString(body) };
            Inbox.Add(m);
            Reply(ctx, 200, null, "text/plain", Encoding.UTF8, m.Id.ToString());
        }
        else if (path.StartsWith("/sent/"))
        {
            Shipment s = Find(path.Substring(6));
            if (s == null) { Reply(ctx, 404, "Unknown message", "text/plain", Encoding.UTF8, ""); return; }
            StringBuilder sb = new StringBuilder();
            foreach (string[] r in s.Recipients) sb.Append("to=").Append(r[1]).Append('\n');
            sb.Append("from=").Append(s.Sender).Append('\n').Append("text=").Append(s.Text).Append('\n').Append("state=").Append(Delivered(s) ? "DELIVERED" : "IN_PROGRESS").Append('\n');
            Reply(ctx, 200, null, "text/plain", Encoding.UTF8, sb.ToString());
        }
        else if (path == "/web/send")
        {
            string to = rq.QueryString["to"];
            if (!ValidNumber(to)) { Reply(ctx, 400, "Invalid recipient number " + to, "text/plain", Encoding.UTF8, "Invalid recipient number " + to); return; }
            Shipment s = Accept(rq.QueryString["from"], rq.QueryString["text"], new[] { to });
            Reply(ctx, 200, null, "text/plain", Encoding.UTF8, s.Id);
        }
        else if (path == "/web/status")
        {
            Shipment s = Find(rq.QueryString["id"]);
            if (s == null) Reply(ctx, 404, "Unknown message id", "text/plain", Encoding.UTF8, "");
            else Reply(ctx, 200, null, "text/plain", Encoding.UTF8, Delivered(s) ? "DELIVERED" : "");
        }
        else if (path == "/web/receive")
        {
            Incoming m = Inbox.FirstOrDefault(i => !i.HandedOut && i.To == rq.QueryString["to"]);
            if (m != null) m.HandedOut = true;
            Reply(ctx, 200, null, "text/plain", Encoding.UTF8, m == null ? "" :
                "from=" + WebUtility.UrlEncode(m.From) + "&date=" + m.Time.ToString("yyyy-MM-ddTHH:mm:ss") + "&text=" + WebUtility.UrlEncode(m.Text));
        }
        else if (path == "/t" && rq.HttpMethod == "POST")
            GatewayT(ctx, XDocument.Parse(Latin2.GetString(body)));
        else if (path == "/t2/send/sms" && rq.HttpMethod == "POST")
            SendT2(ctx, XDocument.Parse(Latin2.GetString(body)));
        else if (path.StartsWith("/t2/shipping/status/") && rq.HttpMethod == "GET")
        {
            Shipment s = Find(path.Substring("/t2/shipping/status/".Length));
            if (s == null) { ReplyT2Error(ctx, 404, "Unknown messageId"); return; }
            XElement status = new XElement("shippingStatus", new XElement("messageId", s.Id),
                s.Recipients.Select(r => new XElement("recipient", new XAttribute("msisdn", r[1]), new XAttribute("status", Delivered(s) ? "SENT" : "IN_PROGRESS"))));
            Reply(ctx, 200, null, "application/xml", Latin2, status.ToString(SaveOptions.DisableFormatting));
        }
        else Reply(ctx, 404, "Not Found", "text/plain", Encoding.UTF8, "");
    }

    /// <summary>Gateway "T": one URL; the request element under SupRequest names the call.</summary>
    static void GatewayT(HttpListenerContext ctx, XDocument rq)
    {
        XElement header = Child(rq.Root, "header");
        string account = Value(header, "MSISDN");
        List<object> result = new List<object>();
        XElement call;
        if ((call = Child(rq.Root, "createShipment")) != null)
        {
            XElement sender = Child(call, "sender");
            XElement content = Child(call, "messages").Descendants().First(e => e.Name.LocalName == "singleContent");
            string[] recipients = content.Descendants().Where(e => e.Name.LocalName == "MSISDN").Select(e => e.Value).ToArray();
            string bad = recipients.FirstOrDefault(r => !ValidNumber(r));
            if (recipients.Length == 0 || bad != null) { ReplyT(ctx, header, "ERROR", "102", "Invalid recipient MSISDN: " + bad); return; }
            string textId = Value(sender, "textId");
            Shipment s = Accept(string.IsNullOrEmpty(textId) ? account : textId, Value(content, "content"), recipients);
            result.Add(new XElement("shipmentId", s.Id));
        }
        else if ((call = Child(rq.Root, "getShipmentStatus")) != null)
        {
            Shipment s = Find(Value(call, "shipmentId"));
            if (s == null) { ReplyT(ctx, header, "ERROR", "103", "Unknown shipmentId: " + Value(call, "shipmentId")); return; }
            foreach (string[] r in s.Recipients)
                result.Add(new XElement("shipmentElement", new XElement("messageId", r[0]), new XElement("MSISDN", r[1]), new XElement("state", Delivered(s) ? "DELIVERED" : "ACCEPTED")));
        }
        else if ((call = Child(rq.Root, "getReceivedMessages")) != null)
        {
            IEnumerable<Incoming> list = Inbox.Where(i => i.To == account);
            string first = Value(call, "firstMessageId");
            if (first != null)
            {
                long firstId;
                if (!long.TryParse(first, out firstId) || !list.Any(i => i.Id == firstId)) { ReplyT(ctx, header, "ERROR", "514", "Unknown firstMessageId: " + first); return; }
                list = list.Where(i => i.Id >= firstId);
            }
            else
            {
                XElement range = Child(call, "timeRange");
                DateTime from = DateTime.Parse(Value(range, "from")), to = DateTime.Parse(Value(range, "to"));
                list = list.Where(i => i.Time >= from && i.Time <= to.AddSeconds(1));
            }
            result.Add(new XElement("messages", list.OrderBy(i => i.Id).Select(i => new XElement("message",
                new XElement("messageId", i.Id), new XElement("MSISDN", i.From), new XElement("sendDate", i.Time.ToString("yyyy-MM-ddTHH:mm:ss")), new XElement("content", i.Text)))));
        }
        else { ReplyT(ctx, header, "ERROR", "101", "Unknown request"); return; }
        ReplyT(ctx, header, "OK", "0", "OK", result.ToArray());
    }

    static void ReplyT(HttpListenerContext ctx, XElement header, string status, string code, string description, params object[] content)
    {
        XNamespace api = "http://supera.tls.pl/api";
        XElement response = new XElement(api + "SupResponse",
            new XElement("header", new XElement("transactionId", Value(header, "transactionId")), new XElement("timestamp", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss"))),
            new XElement("result", new XElement("status", status), new XElement("code", code), new XElement("description", description), content));
        Reply(ctx, 200, null, "application/xml", Latin2, response.ToString(SaveOptions.DisableFormatting));
    }

    /// <summary>Gateway "T2": sendSms with sender, recipient/msisdn list and text.</summary>
    static void SendT2(HttpListenerContext ctx, XDocument rq)
    {
        if (string.IsNullOrEmpty(ctx.Request.Headers["API_SERVICE_ID"]) || string.IsNullOrEmpty(ctx.Request.Headers["API_KEY"])) { ReplyT2Error(ctx, 401, "Missing API_SERVICE_ID or API_KEY"); return; }
        string[] recipients = Child(rq.Root, "recipient").Elements().Where(e => e.Name.LocalName == "msisdn").Select(e => e.Value).ToArray();
        string bad = recipients.FirstOrDefault(r => !ValidNumber(r));
        if (recipients.Length == 0 || bad != null) { ReplyT2Error(ctx, 400, "Invalid msisdn " + bad); return; }
        XElement sender = Child(rq.Root, "sender");
        Shipment s = Accept(sender.Descendants().Where(e => !e.HasElements).Select(e => e.Value).FirstOrDefault(), Value(rq.Root, "text"), recipients);
        Reply(ctx, 200, null, "application/xml", Latin2, new XElement("sendSmsResponse", new XElement("messageId", s.Id)).ToString(SaveOptions.DisableFormatting));
    }

    static void ReplyT2Error(HttpListenerContext ctx, int code, string description)
    {
        Reply(ctx, code, description, "application/xml", Latin2, new XElement("error", new XElement("code", code), new XElement("description", description)).ToString(SaveOptions.DisableFormatting));
    }

    static Shipment Accept(string sender, string text, string[] recipients)
    {
        Shipment s = new Shipment { Id = Guid.NewGuid().ToString("N"), Sender = sender, Text = text };
        foreach (string r in recipients) s.Recipients.Add(new[] { (++nextId).ToString(), r });
        Shipments[s.Id] = s;
        return s;
    }

    static Shipment Find(string id) { Shipment s; return id != null && Shipments.TryGetValue(id, out s) ? s : null; }
    static bool Delivered(Shipment s) { return (DateTime.Now - s.Accepted).TotalMilliseconds >= DeliveryDelay; }
    static bool ValidNumber(string n) { return n != null && Regex.IsMatch(n.Trim(), @"^(\+|00)?[0-9]{9,15}$"); }
    static XElement Child(XElement e, string name) { return e == null ? null : e.Elements().FirstOrDefault(c => c.Name.LocalName == name); }
    static string Value(XElement e, string name) { XElement c = e == null ? null : e.Descendants().FirstOrDefault(d => d.Name.LocalName == name); return c == null ? null : c.Value; }

    static void Reply(HttpListenerContext ctx, int status, string reason, string type, Encoding encoding, string text)
    {
        byte[] data = encoding.GetBytes(text);
        ctx.Response.StatusCode = status;
        if (reason != null) ctx.Response.StatusDescription = reason;
        ctx.Response.ContentType = type + "; charset=" + encoding.WebName;
        ctx.Response.ContentLength64 = data.Length;
        ctx.Response.OutputStream.Write(data, 0, data.Length);
        ctx.Response.Close();
    }
}
