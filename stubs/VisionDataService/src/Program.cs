// Stand-in for the VisionData SOAP web service that clsVDataClient calls through its proxy
// (003_BrameroMessengerLib/src/VisionData/Reference.cs), on 127.0.0.1 only.
// Usage: VisionDataService <port> <userName> <password>
// SOAP 1.1, document/literal, namespace http://tempuri.org/, SOAPAction "http://tempuri.org/exec":
//   exec(command, data) with the header UserCredentials{userName, password}. Wrong or missing
//   credentials -> SOAP Fault (soap:Client). Every URL path is a service of its own holding one
//   DataSet: exec with a DataSet (put) stores that DataSet there and returns it; exec without one
//   (get) returns what the last put stored there (nothing before the first put). The command name
//   is logged, not interpreted.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Linq;

static class Program
{
    static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
    static readonly XNamespace Tns = "http://tempuri.org/";
    static readonly XNamespace Xs = "http://www.w3.org/2001/XMLSchema";
    static readonly XNamespace DiffGr = "urn:schemas-microsoft-com:xml-diffgram-v1";
    static string UserName, Password;
    static readonly Dictionary<string, DataSet> Stores = new Dictionary<string, DataSet>(StringComparer.OrdinalIgnoreCase);

    static int Main(string[] args)
    {
        if (args.Length < 3) { Console.Error.WriteLine("usage: VisionDataService <port> <userName> <password>"); return 2; }
        UserName = args[1];
        Password = args[2];
        string prefix = "http://127.0.0.1:" + int.Parse(args[0]) + "/";
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(prefix);
        listener.Start();
        Console.WriteLine("VisionDataService listening on " + prefix);
        while (true)
        {
            HttpListenerContext ctx = listener.GetContext();
            try { Handle(ctx); }
            catch (Exception ex) { Fault(ctx, "soap:Server", ex.Message); }
        }
    }

    static void Handle(HttpListenerContext ctx)
    {
        string path = ctx.Request.Url.AbsolutePath;
        if (ctx.Request.HttpMethod != "POST")
        {
            Fault(ctx, "soap:Client", "Only SOAP 1.1 POST requests are served");
            return;
        }
        string action = (ctx.Request.Headers["SOAPAction"] ?? "").Trim('"');
        if (action != Tns.NamespaceName + "exec")
        {
            Fault(ctx, "soap:Client", "Server did not recognize the value of HTTP Header SOAPAction: " + action + ".");
            return;
        }
        XDocument request = XDocument.Load(ctx.Request.InputStream);
        XElement credentials = request.Root.Element(Soap + "Header")?.Element(Tns + "UserCredentials");
        string user = (string)credentials?.Element(Tns + "userName");
        string password = (string)credentials?.Element(Tns + "password");
        XElement exec = request.Root.Element(Soap + "Body")?.Element(Tns + "exec");
        if (exec == null)
        {
            Fault(ctx, "soap:Client", "The body holds no exec request");
            return;
        }
        string command = (string)exec.Element(Tns + "command");
        if (user != UserName || password != Password)
        {
            Console.WriteLine("exec " + command + " " + path + ": refused user '" + user + "'");
            Fault(ctx, "soap:Client", "Access denied: wrong user name or password for '" + user + "'");
            return;
        }

        DataSet result;
        XElement data = exec.Element(Tns + "data");
        XElement schema = data?.Element(Xs + "schema");
        lock (Stores)
        {
            if (schema != null)
            {
                DataSet put = new DataSet();
                put.ReadXmlSchema(schema.CreateReader());
                XElement diffgram = data.Element(DiffGr + "diffgram");
                if (diffgram != null)
                    put.ReadXml(diffgram.CreateReader(), XmlReadMode.DiffGram);
                put.AcceptChanges();
                Stores[path] = put;
                Console.WriteLine("exec " + command + " " + path + ": stored " + string.Join(", ", put.Tables.Cast<DataTable>().Select(t => t.TableName + "(" + t.Rows.Count + ")")));
            }
            else
                Console.WriteLine("exec " + command + " " + path + ": " + (Stores.ContainsKey(path) ? "returned" : "nothing stored"));
            Stores.TryGetValue(path, out result);
            result = result?.Copy();
        }
        Reply(ctx, 200, w =>
        {
            w.WriteStartElement("execResponse", Tns.NamespaceName);
            if (result != null)
            {
                w.WriteStartElement("execResult", Tns.NamespaceName);
                result.WriteXmlSchema(w);
                result.WriteXml(w, XmlWriteMode.DiffGram);
                w.WriteEndElement();
            }
            w.WriteEndElement();
        });
    }

    static void Fault(HttpListenerContext ctx, string code, string text)
    {
        Reply(ctx, 500, w =>
        {
            w.WriteStartElement("soap", "Fault", Soap.NamespaceName);
            w.WriteElementString("faultcode", code);
            w.WriteElementString("faultstring", text);
            w.WriteEndElement();
        });
    }

    static void Reply(HttpListenerContext ctx, int status, Action<XmlWriter> body)
    {
        MemoryStream ms = new MemoryStream();
        using (XmlWriter w = XmlWriter.Create(ms, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
        {
            w.WriteStartDocument();
            w.WriteStartElement("soap", "Envelope", Soap.NamespaceName);
            w.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
            w.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
            w.WriteStartElement("soap", "Body", Soap.NamespaceName);
            body(w);
            w.WriteEndElement();
            w.WriteEndElement();
        }
        byte[] bytes = ms.ToArray();
        ctx.Response.StatusCode = status;
        ctx.Response.ContentType = "text/xml; charset=utf-8";
        ctx.Response.ContentLength64 = bytes.Length;
        ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
        ctx.Response.Close();
    }
}
