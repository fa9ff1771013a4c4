// Stand-in for the shop's SOAP 1.1 API (RPC/encoded) that ZalnoVo's connectors call, for the tests and
// runs of this suite. Usage: dotnet ShopApi.dll <port> <login> <password> [<seed.json>]
// Listens on http://127.0.0.1:<port>/ and prints "ready" once it does. The seed file holds
// {"orders": [...], "products": [...]} in the shape of the SOAP types (orderType, productType); an order
// may carry "modified" ("yyyy-MM-dd HH:mm:ss", else its order_time), the time its range filter uses.
// Every call must authenticate as <login> with the day key: sha1hex(yyyyMMdd(today) + sha1hex(utf8(password)));
// anything else gets a SOAP Fault. Operations:
//  * POST /edi/api-getorders.php, getOrders: the orders whose status is in params.orders_status and whose
//    date named by params.range.date.type (modified or add = order_time) lies within date_begin..date_end,
//    sorted by params.order_by.
//  * POST /api/?gate=products/update/59/soap, update: stores each product sent (a new one, without
//    productId, gets the next id) and answers results.productsResults[].productId.
//  * POST /api/?gate=products/insertImages/64/soap, insertImages: stores the pictures and icons sent for
//    the product named by productIdent (id).
//  * POST /api/?gate=products/delete/68/soap, delete: removes the products; an unknown id gets faultCode 1.
//  * GET /state: {"products": {...}, "deleted": [...]}, what it keeps, as JSON.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Xml.Linq;

namespace ShopApiStandIn
{
    static class Program
    {
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/", Enc = "http://schemas.xmlsoap.org/soap/encoding/",
            Xsi = "http://www.w3.org/2001/XMLSchema-instance";
        static string login, password;
        static readonly List<JsonObject> orders = new List<JsonObject>();
        static readonly SortedDictionary<int, JsonObject> products = new SortedDictionary<int, JsonObject>();
        static readonly List<int> deleted = new List<int>();
        static readonly object gate = new object();

        static void Main(string[] args)
        {
            login = args[1];
            password = args[2];
            if (args.Length > 3)
            {
                JsonObject seed = JsonNode.Parse(File.ReadAllText(args[3])).AsObject();
                foreach (JsonNode o in seed["orders"]?.AsArray() ?? new JsonArray()) orders.Add(o.AsObject());
                foreach (JsonNode p in seed["products"]?.AsArray() ?? new JsonArray()) products[(int)p["productId"]] = p.AsObject();
            }
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
            listener.Start();
            Console.WriteLine("ready");
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                try { lock (gate) Handle(ctx); }
                catch (Exception ex) { Fault(ctx, "soap:Server", ex.Message); }
            }
        }

        static void Handle(HttpListenerContext ctx)
        {
            HttpListenerRequest req = ctx.Request;
            // Repeated slashes count as one, as web servers merge them (Mono's Url getter ends a bare host with "/").
            string where = System.Text.RegularExpressions.Regex.Replace(req.Url.AbsolutePath, "/{2,}", "/") + (req.QueryString["gate"] != null ? "?gate=" + req.QueryString["gate"] : "");
            if (req.HttpMethod == "GET" && where == "/state")
            {
                JsonObject state = new JsonObject { ["products"] = JsonNode.Parse(JsonSerializer.Serialize(products)), ["deleted"] = new JsonArray(deleted.Select(d => (JsonNode)d).ToArray()) };
                Send(ctx, 200, "application/json", state.ToJsonString());
                return;
            }
            XDocument doc = XDocument.Load(req.InputStream);
            XElement body = doc.Root.Element(Soap + "Body");
            XElement call = body.Elements().First();
            Dictionary<string, XElement> ids = body.Descendants().Where(e => e.Attribute("id") != null).ToDictionary(e => (string)e.Attribute("id"));
            JsonObject request = Read(call.Elements().First(), ids).AsObject();
            string op = call.Name.LocalName;
            string expected = op == "getOrders" ? "/edi/api-getorders.php" : "/api/?gate=products/" + op + "/" + (op == "update" ? 59 : op == "insertImages" ? 64 : op == "delete" ? 68 : 0) + "/soap";
            if (where != expected)
            {
                Send(ctx, 404, "text/plain", "no operation " + op + " at " + where);
                return;
            }
            JsonObject auth = request["authenticate"]?.AsObject();
            string user = (string)(auth?["system_login"] ?? auth?["userLogin"]), key = (string)(auth?["system_key"] ?? auth?["authenticateKey"]);
            if (user != login || key != DayKey())
            {
                Fault(ctx, "soap:Client", "Authentication failed: wrong login or key");
                return;
            }
            JsonObject p = request["params"]?.AsObject() ?? new JsonObject();
            JsonNode response = op switch
            {
                "getOrders" => GetOrders(p),
                "update" => Update(p),
                "insertImages" => InsertImages(p),
                "delete" => Delete(p),
                _ => throw new InvalidOperationException("unknown operation " + op)
            };
            XNamespace tns = call.Name.Namespace;
            XElement answer = new XElement(tns + (op + "Response"), Write(op + "Response", response));
            XDocument reply = new XDocument(new XElement(Soap + "Envelope",
                new XAttribute(XNamespace.Xmlns + "soap", Soap), new XAttribute(XNamespace.Xmlns + "soapenc", Enc),
                new XAttribute(XNamespace.Xmlns + "xsi", Xsi), new XAttribute(XNamespace.Xmlns + "tns", tns),
                new XElement(Soap + "Body", new XAttribute(Soap + "encodingStyle", Enc.NamespaceName), answer)));
            Send(ctx, 200, "text/xml; charset=utf-8", reply.ToString(SaveOptions.DisableFormatting));
        }

        static string Sha1Hex(string s) => Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(s))).ToLowerInvariant();

        static string DayKey() => Sha1Hex(DateTime.Now.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + Sha1Hex(password));

        // ---------------- operations ----------------
        static DateTime When(string s) => DateTime.ParseExact(s, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);

        static JsonNode GetOrders(JsonObject p)
        {
            string[] statuses = p["orders_status"]?.AsArray().Select(s => (string)s).ToArray();
            JsonObject date = p["range"]?["date"]?.AsObject();
            IEnumerable<JsonObject> found = orders.Where(o => statuses == null || statuses.Contains((string)o["order_details"]?["status"]));
            if (date != null)
            {
                DateTime from = When((string)date["date_begin"]), to = When((string)date["date_end"]);
                bool byAdd = (string)date["type"] == "add";
                found = found.Where(o =>
                {
                    DateTime d = When((string)(byAdd ? o["order_details"]["order_time"] : o["modified"] ?? o["order_details"]["order_time"]));
                    return d >= from && d <= to;
                });
            }
            foreach (JsonNode by in (p["order_by"]?.AsArray() ?? new JsonArray()).Reverse())
            {
                string name = (string)by["element_name"];
                Func<JsonObject, string> k = o => (string)(o["order_details"]?[name] ?? o[name]);
                found = (string)by["sort_direction"] == "DESC" ? found.OrderByDescending(k, StringComparer.Ordinal) : found.OrderBy(k, StringComparer.Ordinal);
            }
            JsonObject[] list = found.ToArray();
            JsonObject response = new JsonObject();
            if (list.Length > 0)
                response["orders"] = new JsonArray(list.Select(o => { JsonObject c = o.DeepClone().AsObject(); c.Remove("modified"); return (JsonNode)c; }).ToArray());
            return response;
        }

        static JsonNode Update(JsonObject p)
        {
            JsonArray results = new JsonArray();
            foreach (JsonNode sent in p["products"]?.AsArray() ?? new JsonArray())
            {
                JsonObject product = sent.DeepClone().AsObject();
                int id = product["productId"] != null ? (int)product["productId"] : products.Keys.DefaultIfEmpty(1000).Max() + 1;
                product["productId"] = id;
                if (products.TryGetValue(id, out JsonObject old))
                    foreach (string kept in new[] { "productImages", "productIcons" })
                        if (old[kept] != null) product[kept] = old[kept].DeepClone();
                products[id] = product;
                results.Add(new JsonObject { ["productId"] = id });
            }
            return new JsonObject { ["results"] = new JsonObject { ["productsResults"] = results } };
        }

        static JsonNode InsertImages(JsonObject p)
        {
            JsonArray results = new JsonArray();
            foreach (JsonNode images in p["productsImages"]?.AsArray() ?? new JsonArray())
            {
                int id = int.Parse((string)images["productIdent"]["identValue"], CultureInfo.InvariantCulture);
                if (!products.TryGetValue(id, out JsonObject product))
                {
                    results.Add(new JsonObject { ["productId"] = id, ["faultCode"] = 1, ["faultString"] = "product " + id + " not found" });
                    continue;
                }
                product["productImages"] = images["productImages"]?.DeepClone();
                product["productIcons"] = new JsonArray((images["productIcons"]?.AsArray() ?? new JsonArray()).Where(i => i != null).Select(i => i.DeepClone()).ToArray());
                results.Add(new JsonObject { ["productId"] = id, ["faultCode"] = 0 });
            }
            return new JsonObject { ["results"] = new JsonObject { ["productsResults"] = results } };
        }

        static JsonNode Delete(JsonObject p)
        {
            JsonArray results = new JsonArray();
            foreach (JsonNode sent in p["products"]?.AsArray() ?? new JsonArray())
            {
                int id = (int)sent["productId"];
                bool found = products.Remove(id);
                if (found) deleted.Add(id);
                results.Add(found ? new JsonObject { ["productId"] = id, ["faultCode"] = 0 }
                    : new JsonObject { ["productId"] = id, ["faultCode"] = 1, ["faultString"] = "product " + id + " not found" });
            }
            return new JsonObject { ["results"] = new JsonObject { ["products"] = results } };
        }

        // ---------------- SOAP encoding ----------------
        /// <summary>An encoded value as JSON: references (href) followed, arrays, structs, typed scalars.</summary>
        static JsonNode Read(XElement e, Dictionary<string, XElement> ids)
        {
            string href = (string)e.Attribute("href");
            if (href != null) e = ids[href.TrimStart('#')];
            if ((string)e.Attribute(Xsi + "nil") == "true") return null;
            if (e.Name == Enc + "Array" || e.Attribute(Enc + "arrayType") != null)
                return new JsonArray(e.Elements().Select(i => Read(i, ids)).ToArray());
            if (e.HasElements)
            {
                JsonObject o = new JsonObject();
                foreach (XElement m in e.Elements()) o[m.Name.LocalName] = Read(m, ids);
                return o;
            }
            string type = ((string)e.Attribute(Xsi + "type") ?? "").Split(':').Last();
            return type switch
            {
                "int" or "short" => JsonValue.Create(int.Parse(e.Value, CultureInfo.InvariantCulture)),
                "long" => JsonValue.Create(long.Parse(e.Value, CultureInfo.InvariantCulture)),
                "float" or "double" or "decimal" => JsonValue.Create(decimal.Parse(e.Value, NumberStyles.Float, CultureInfo.InvariantCulture)),
                "boolean" => JsonValue.Create(e.Value == "true" || e.Value == "1"),
                _ => JsonValue.Create(e.Value)
            };
        }

        /// <summary>The item type of each array the answers hold, by "parent/member".</summary>
        static readonly Dictionary<string, string> ItemTypes = new Dictionary<string, string>
        {
            ["getOrdersResponse/orders"] = "orderType", ["order_details/products"] = "productType",
            ["results/productsResults"] = "productResultType", ["results/products"] = "productResultType"
        };

        /// <summary>A JSON value as an encoded element (arrays as soapenc:Array of items of their type).</summary>
        static XElement Write(string name, JsonNode v, string parent = "")
        {
            switch (v)
            {
                case null: return new XElement(name, new XAttribute(Xsi + "nil", "true"));
                case JsonArray a:
                    if (!ItemTypes.TryGetValue(parent + "/" + name, out string item)) throw new InvalidOperationException("no item type for the array " + parent + "/" + name);
                    return new XElement(name, new XAttribute(Xsi + "type", "soapenc:Array"), new XAttribute(Enc + "arrayType", "tns:" + item + "[" + a.Count + "]"),
                        a.Select(i => Write("item", i, name)));
                case JsonObject o: return new XElement(name, o.Select(m => Write(m.Key, m.Value, name)));
            }
            return new XElement(name, v.GetValueKind() == JsonValueKind.String ? (string)v : v.ToJsonString());
        }

        static void Fault(HttpListenerContext ctx, string code, string text)
        {
            XDocument fault = new XDocument(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap),
                new XElement(Soap + "Body", new XElement(Soap + "Fault", new XElement("faultcode", code), new XElement("faultstring", text), new XElement("detail")))));
            Send(ctx, 500, "text/xml; charset=utf-8", fault.ToString(SaveOptions.DisableFormatting));
        }

        static void Send(HttpListenerContext ctx, int status, string type, string text)
        {
            byte[] b = Encoding.UTF8.GetBytes(text);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = type;
            ctx.Response.ContentLength64 = b.Length;
            ctx.Response.OutputStream.Write(b, 0, b.Length);
            ctx.Response.Close();
        }
    }
}
