// Stand-in for the tax office's JPK gateway (e-dokumenty.mf.gov.pl) and the blob store it hands
// uploads to, on 127.0.0.1 only. Usage: JpkGateway <port> <gateway-private-key.pem>
// (the key belongs to the certificate that clients wrap the AES key with; tests make both with
// openssl). It does the gateway's checks on what it is sent; it does not verify the XAdES
// signature of the request.
//   POST /api/Storage/InitUploadSigned   InitUpload XML: checked (structure, RSA-wrapped AES-256 key,
//                                        IV, part list) -> 200 {ReferenceNumber, RequestToUploadFileList}
//   PUT  /blob/{ReferenceNumber}/{Blob}  one encrypted part: size and MD5 checked -> 201 (Azure XML error on 400)
//   POST /api/Storage/FinishUpload       {ReferenceNumber, AzureBlobNameList}: all parts there -> 200;
//                                        the document is then decrypted, unzipped, its size and SHA-256 checked
//   GET  /api/Storage/Status/{Reference} {Code, Description, Upo, Details, Timestamp}
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Xml.Linq;

/// <summary>
/// Keeps each upload session in memory in a concurrent dictionary, keyed by a random reference, and
/// adds one only when InitUpload found no error. InitUpload creates the session with its documents
/// and parts, each PUT stores one part's encrypted bytes after checking them, and FinishUpload
/// confirms that every part arrived and then processes the session. Status reports the Code,
/// Description and UPO that processing left. Requests are served one at a time from a single
/// HttpListener loop, and an exception becomes a 500 JSON reply.
/// </summary>
class Part { public string FileName, BlobName; public long Length; public string Md5; public byte[] Data; }
class Doc { public string FormCode, SystemCode, SchemaVersion, FileName, Sha256; public long Length; public byte[] IV; public List<Part> Parts = new List<Part>(); }
class Upload
{
    public string Reference; public byte[] Key; public List<Doc> Docs = new List<Doc>();
    public int Code = 100; public string Description = "Rozpoczęto sesję przesyłania plików"; public string Upo = ""; public string Details = "";
    public DateTime Timestamp = DateTime.Now;
}

static class Program
{
    static readonly XNamespace NS = "http://e-dokumenty.mf.gov.pl";
    static readonly ConcurrentDictionary<string, Upload> Uploads = new ConcurrentDictionary<string, Upload>();
    static RSA GatewayKey;
    static string BaseUrl;

    static int Main(string[] args)
    {
        if (args.Length < 2) { Console.Error.WriteLine("usage: JpkGateway <port> <private-key.pem>"); return 2; }
        GatewayKey = RSA.Create();
        GatewayKey.ImportFromPem(File.ReadAllText(args[1]));
        BaseUrl = "http://127.0.0.1:" + int.Parse(args[0]) + "/";
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(BaseUrl);
        listener.Start();
        Console.WriteLine("JpkGateway listening on " + BaseUrl);
        while (true)
        {
            HttpListenerContext ctx = listener.GetContext();
            try { Handle(ctx); }
            catch (Exception ex) { Reply(ctx, 500, "application/json", Json(new { Code = 500, Message = ex.Message })); }
        }
    }

    static void Handle(HttpListenerContext ctx)
    {
        string path = ctx.Request.Url.AbsolutePath;
        string method = ctx.Request.HttpMethod;
        byte[] body;
        using (MemoryStream ms = new MemoryStream()) { ctx.Request.InputStream.CopyTo(ms); body = ms.ToArray(); }
        Console.WriteLine(method + " " + path + " (" + body.Length + " bytes)");

        if (method == "POST" && path == "/api/Storage/InitUploadSigned") InitUpload(ctx, body);
        else if (method == "PUT" && path.StartsWith("/blob/")) PutBlob(ctx, path.Substring(6), body);
        else if (method == "POST" && path == "/api/Storage/FinishUpload") FinishUpload(ctx, body);
        else if (method == "GET" && path.StartsWith("/api/Storage/Status/")) Status(ctx, path.Substring("/api/Storage/Status/".Length));
        else Reply(ctx, 404, "text/plain", "not found");
    }

    static void InitUpload(HttpListenerContext ctx, byte[] body)
    {
        List<string> errors = new List<string>();
        Upload up = new Upload { Reference = RandomNumberGenerator.GetHexString(32, true) };
        try
        {
            XElement root = XDocument.Load(new MemoryStream(body)).Root;
            if (root.Name != NS + "InitUpload") throw new FormatException("Element główny musi być InitUpload w przestrzeni " + NS);
            if ((string)root.Element(NS + "DocumentType") != "JPK") errors.Add("DocumentType musi być JPK");
            if (string.IsNullOrWhiteSpace((string)root.Element(NS + "Version"))) errors.Add("Brak Version");
            XElement key = root.Element(NS + "EncryptionKey");
            if (key == null || (string)key.Attribute("algorithm") != "RSA" || (string)key.Attribute("mode") != "ECB"
                || (string)key.Attribute("padding") != "PKCS#1" || (string)key.Attribute("encoding") != "Base64")
                errors.Add("EncryptionKey: wymagane algorithm=RSA mode=ECB padding=PKCS#1 encoding=Base64");
            else
            {
                try { up.Key = GatewayKey.Decrypt(Convert.FromBase64String(key.Value.Trim()), RSAEncryptionPadding.Pkcs1); }
                catch (Exception) { errors.Add("EncryptionKey: nie można odszyfrować klucza kluczem bramki"); }
                if (up.Key != null && up.Key.Length != 32) errors.Add("EncryptionKey: klucz AES musi mieć 256 bitów");
            }
            var docs = root.Element(NS + "DocumentList")?.Elements(NS + "Document").ToList() ?? new List<XElement>();
            if (docs.Count == 0) errors.Add("DocumentList jest pusta");
            foreach (XElement d in docs)
            {
                Doc doc = new Doc();
                XElement fc = d.Element(NS + "FormCode");
                doc.FormCode = (string)fc; doc.SystemCode = (string)fc?.Attribute("systemCode"); doc.SchemaVersion = (string)fc?.Attribute("schemaVersion");
                if (string.IsNullOrWhiteSpace(doc.FormCode) || string.IsNullOrWhiteSpace(doc.SystemCode) || string.IsNullOrWhiteSpace(doc.SchemaVersion))
                    errors.Add("FormCode: wymagane kod, systemCode i schemaVersion");
                doc.FileName = (string)d.Element(NS + "FileName");
                if (string.IsNullOrWhiteSpace(doc.FileName)) errors.Add("Brak FileName dokumentu");
                if (!long.TryParse((string)d.Element(NS + "ContentLength"), out doc.Length) || doc.Length <= 0) errors.Add(doc.FileName + ": ContentLength");
                doc.Sha256 = Hash(d.Element(NS + "HashValue"), "SHA-256", 32, errors, doc.FileName);
                XElement fsl = d.Element(NS + "FileSignatureList");
                XElement split = fsl?.Element(NS + "Packaging")?.Element(NS + "SplitZip");
                if (split == null || (string)split.Attribute("type") != "split" || (string)split.Attribute("mode") != "zip") errors.Add(doc.FileName + ": Packaging/SplitZip type=split mode=zip");
                XElement aes = fsl?.Element(NS + "Encryption")?.Element(NS + "AES");
                if (aes == null || (string)aes.Attribute("size") != "256" || (string)aes.Attribute("mode") != "CBC" || (string)aes.Attribute("padding") != "PKCS#7")
                    errors.Add(doc.FileName + ": Encryption/AES size=256 mode=CBC padding=PKCS#7");
                try { doc.IV = Convert.FromBase64String(((string)aes?.Element(NS + "IV") ?? "").Trim()); } catch (FormatException) { }
                if (doc.IV == null || doc.IV.Length != 16) errors.Add(doc.FileName + ": IV musi mieć 16 bajtów");
                var sigs = fsl?.Elements(NS + "FileSignature").ToList() ?? new List<XElement>();
                if (sigs.Count == 0 || (string)fsl.Attribute("filesNumber") != sigs.Count.ToString()) errors.Add(doc.FileName + ": filesNumber nie zgadza się z liczbą FileSignature");
                for (int i = 0; i < sigs.Count; i++)
                {
                    Part p = new Part { FileName = (string)sigs[i].Element(NS + "FileName"), BlobName = Guid.NewGuid().ToString("N") };
                    if ((string)sigs[i].Element(NS + "OrdinalNumber") != (i + 1).ToString()) errors.Add(p.FileName + ": OrdinalNumber");
                    if (!long.TryParse((string)sigs[i].Element(NS + "ContentLength"), out p.Length) || p.Length <= 0 || p.Length % 16 != 0) errors.Add(p.FileName + ": ContentLength");
                    p.Md5 = Hash(sigs[i].Element(NS + "HashValue"), "MD5", 16, errors, p.FileName);
                    doc.Parts.Add(p);
                }
                up.Docs.Add(doc);
            }
        }
        catch (Exception ex) when (ex is System.Xml.XmlException || ex is FormatException) { errors.Add(ex.Message); }

        if (errors.Count > 0)
        {
            Reply(ctx, 400, "application/json", Json(new { Code = 400, Message = "Błędne żądanie InitUpload: " + string.Join("; ", errors), RequestId = up.Reference, Errors = errors }));
            return;
        }
        Uploads[up.Reference] = up;
        var files = up.Docs.SelectMany(d => d.Parts).Select(p => new
        {
            BlobName = p.BlobName,
            FileName = p.FileName,
            Url = BaseUrl + "blob/" + up.Reference + "/" + p.BlobName,
            Method = "PUT",
            HeaderList = new[] { new { Key = "Content-MD5", Value = p.Md5 }, new { Key = "x-ms-blob-type", Value = "BlockBlob" } }
        });
        // The timeout is only reported: no session or blob URL here ever expires.
        Reply(ctx, 200, "application/json", Json(new { ReferenceNumber = up.Reference, TimeoutInSec = 900, RequestToUploadFileList = files }));
    }

    static string Hash(XElement h, string algorithm, int size, List<string> errors, string what)
    {
        try
        {
            if (h != null && (string)h.Attribute("algorithm") == algorithm && (string)h.Attribute("encoding") == "Base64"
                && Convert.FromBase64String(h.Value.Trim()).Length == size)
                return h.Value.Trim();
        }
        catch (FormatException) { }
        errors.Add(what + ": HashValue " + algorithm + " (Base64)");
        return null;
    }

    static void PutBlob(HttpListenerContext ctx, string rest, byte[] body)
    {
        string[] s = rest.Split('/');
        Upload up; Part p = null;
        if (s.Length == 2 && Uploads.TryGetValue(s[0], out up)) p = up.Docs.SelectMany(d => d.Parts).FirstOrDefault(x => x.BlobName == s[1]);
        if (p == null) { BlobError(ctx, "BlobNotFound", "Nieznany blob " + rest); return; }
        if (ctx.Request.Headers["x-ms-blob-type"] != "BlockBlob") { BlobError(ctx, "MissingRequiredHeader", "Brak nagłówka x-ms-blob-type: BlockBlob"); return; }
        if (body.Length != p.Length) { BlobError(ctx, "InvalidBlobLength", "Plik " + p.FileName + " ma " + body.Length + " bajtów, zgłoszono " + p.Length); return; }
        // The body is compared with the MD5 declared in InitUpload; the Content-MD5 request
        // header, which Azure Blob Storage itself would verify, is never read.
        if (Convert.ToBase64String(MD5.HashData(body)) != p.Md5) { BlobError(ctx, "Md5Mismatch", "Skrót MD5 pliku " + p.FileName + " nie zgadza się ze zgłoszonym"); return; }
        p.Data = body;
        Reply(ctx, 201, "text/plain", "");
    }

    static void BlobError(HttpListenerContext ctx, string code, string message)
    {
        Reply(ctx, 400, "application/xml", new XDocument(new XElement("Error", new XElement("Code", code), new XElement("Message", message))).ToString());
    }

    static void FinishUpload(HttpListenerContext ctx, byte[] body)
    {
        JsonElement j = JsonDocument.Parse(body).RootElement;
        string reference = j.TryGetProperty("ReferenceNumber", out JsonElement r) ? r.GetString() : null;
        Upload up;
        if (reference == null || !Uploads.TryGetValue(reference, out up)) { Reply(ctx, 400, "application/json", Json(new { Code = 400, Message = "Nieznany ReferenceNumber" })); return; }
        HashSet<string> listed = j.TryGetProperty("AzureBlobNameList", out JsonElement l) && l.ValueKind == JsonValueKind.Array
            ? new HashSet<string>(l.EnumerateArray().Select(e => e.GetString())) : new HashSet<string>();
        var missing = up.Docs.SelectMany(d => d.Parts).Where(p => !listed.Contains(p.BlobName) || p.Data == null).Select(p => p.FileName).ToList();
        if (missing.Count > 0) { Reply(ctx, 400, "application/json", Json(new { Code = 400, Message = "Brak przesłanych plików: " + string.Join(", ", missing) })); return; }
        Reply(ctx, 200, "application/json", "{}");
        // Processing runs here, after the reply has gone out and before the next request is taken,
        // so the first Status call already sees 200 or 408; the gateway itself works on an upload
        // later and reports interim codes meanwhile.
        Process(up);
    }

    // What the gateway does with a finished upload: each document is decrypted, its parts joined,
    // unzipped, and its size and SHA-256 compared with the request; the receipt (UPO) follows.
    static void Process(Upload up)
    {
        List<string> errors = new List<string>();
        foreach (Doc d in up.Docs)
        {
            try
            {
                MemoryStream zip = new MemoryStream();
                using (Aes aes = Aes.Create())
                {
                    aes.Key = up.Key;
                    foreach (Part p in d.Parts) { byte[] plain = aes.DecryptCbc(p.Data, d.IV, PaddingMode.PKCS7); zip.Write(plain, 0, plain.Length); }
                }
                zip.Position = 0;
                byte[] content;
                using (ZipArchive za = new ZipArchive(zip, ZipArchiveMode.Read))
                using (Stream es = za.Entries.Single().Open())
                using (MemoryStream ms = new MemoryStream()) { es.CopyTo(ms); content = ms.ToArray(); }
                // Only the size and SHA-256 are compared: the unzipped XML is not validated
                // against the schema its FormCode names, as the gateway does.
                if (content.Length != d.Length) errors.Add(d.FileName + ": rozmiar " + content.Length + " zamiast " + d.Length);
                else if (Convert.ToBase64String(SHA256.HashData(content)) != d.Sha256) errors.Add(d.FileName + ": skrót SHA-256 niezgodny");
            }
            catch (Exception ex) { errors.Add(d.FileName + ": " + ex.Message); }
        }
        up.Timestamp = DateTime.Now;
        if (errors.Count > 0)
        {
            up.Code = 408; up.Description = "Dokument zawiera błędy uniemożliwiające jego przetworzenie"; up.Details = string.Join("; ", errors);
            return;
        }
        XNamespace u = "http://e-dokumenty.mf.gov.pl/upo";
        // This receipt is unsigned and holds only these few elements, whereas the gateway's UPO is
        // a signed document.
        up.Upo = new XDocument(new XDeclaration("1.0", "UTF-8", null),
            new XElement(u + "Potwierdzenie",
                new XElement(u + "NazwaPodmiotuPrzyjmujacego", "Ministerstwo Finansów (bramka testowa)"),
                new XElement(u + "NumerReferencyjny", up.Reference),
                up.Docs.Select(d => new XElement(u + "Dokument",
                    new XElement(u + "KodFormularza", new XAttribute("kodSystemowy", d.SystemCode), new XAttribute("wersjaSchemy", d.SchemaVersion), d.FormCode),
                    new XElement(u + "NazwaPliku", d.FileName),
                    new XElement(u + "SkrotDokumentu", d.Sha256))),
                new XElement(u + "DataWplyniecia", up.Timestamp.ToString("s")))).ToString();
        up.Code = 200; up.Description = "Przetwarzanie dokumentu zakończone poprawnie, pobierz UPO";
    }

    static void Status(HttpListenerContext ctx, string reference)
    {
        Upload up;
        if (!Uploads.TryGetValue(reference, out up)) { Reply(ctx, 400, "application/json", Json(new { Code = 400, Message = "Nieznany numer referencyjny " + reference })); return; }
        Reply(ctx, 200, "application/json", Json(new { Code = up.Code, Description = up.Description, Upo = up.Upo, Details = up.Details, Timestamp = up.Timestamp.ToString("o") }));
    }

    static string Json(object o) => JsonSerializer.Serialize(o, new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping });

    static void Reply(HttpListenerContext ctx, int status, string type, string text)
    {
        byte[] b = Encoding.UTF8.GetBytes(text);
        ctx.Response.StatusCode = status;
        ctx.Response.ContentType = type + "; charset=utf-8";
        ctx.Response.ContentLength64 = b.Length;
        ctx.Response.OutputStream.Write(b, 0, b.Length);
        ctx.Response.Close();
    }
}
