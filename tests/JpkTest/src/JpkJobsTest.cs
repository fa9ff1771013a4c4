using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using Bramero.Base.Data;
using LibJPK;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using TestShared;

namespace JpkTest
{
    /// <summary>
    /// The three batch jobs of LibJPK.Api against a private SQL stand-in and the JPK
    /// gateway stand-in (stubs/JpkGateway, started here). The gateway's key and certificate and the
    /// client certificate are made with openssl for this run only.
    /// </summary>
    [TestClass]
    public class JpkJobsTest
    {
        static string CS { get { return SqlStandIn.ConnectionString; } }
        /// <summary>
        /// Used both as the XSD's targetNamespace and as the root namespace in JpkFile; the two
        /// must match, or the schema would not apply to the file.
        /// </summary>
        const string NsJpk = "http://jpk.test/JPK_VAT/";
        /// <summary>
        /// The namespace of the InitUpload request and of every element the tests read from it.
        /// </summary>
        static readonly XNamespace NsInit = "http://e-dokumenty.mf.gov.pl";

        /// <summary>
        /// Dept is a random department code for this run; it makes the setting key Dept +
        /// "_JPK_URL" unique and is part of every task name.
        /// </summary>
        static string Dir, Dept;
        static Process Gateway;
        /// <summary>
        /// The certificate bytes that NewTask stores as files for each task.
        /// </summary>
        static byte[] GatewayPem, ClientCrt;

        /// <summary>
        /// DataOd and DataDo are xs:date, so a DataOd of "2024-13-45" fails validation;
        /// SprzedazWiersz may repeat any number of times, which allows large files.
        /// </summary>
        const string Xsd =
            "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='" + NsJpk + "' xmlns='" + NsJpk + "' elementFormDefault='qualified'>" +
            " <xs:element name='JPK'><xs:complexType><xs:sequence>" +
            "  <xs:element name='Naglowek'><xs:complexType><xs:sequence>" +
            "   <xs:element name='KodFormularza' type='xs:string'/><xs:element name='DataOd' type='xs:date'/><xs:element name='DataDo' type='xs:date'/>" +
            "  </xs:sequence></xs:complexType></xs:element>" +
            "  <xs:element name='SprzedazWiersz' minOccurs='0' maxOccurs='unbounded'><xs:complexType><xs:sequence>" +
            "   <xs:element name='LpSprzedazy' type='xs:positiveInteger'/><xs:element name='NrKontrahenta' type='xs:string'/><xs:element name='K_19' type='xs:decimal'/>" +
            "  </xs:sequence></xs:complexType></xs:element>" +
            " </xs:sequence></xs:complexType></xs:element>" +
            "</xs:schema>";

        /// <summary>
        /// Builds a JPK_VAT file with the given DataOd and `rows` sales rows. Row i gets
        /// LpSprzedazy i, NrKontrahenta "PL" + (5260000000 + i) and K_19 i × 12.5 in the invariant
        /// culture, so the decimal point is "." as xs:decimal needs; for example, row 3 has
        /// PL5260000003 and 37.5.
        /// </summary>
        static byte[] JpkFile(string dataOd, int rows)
        {
            StringBuilder sb = new StringBuilder("<?xml version='1.0' encoding='UTF-8'?><JPK xmlns='" + NsJpk + "'><Naglowek><KodFormularza>JPK_VAT</KodFormularza>");
            sb.Append("<DataOd>" + dataOd + "</DataOd><DataDo>2024-01-31</DataDo></Naglowek>");
            for (int i = 1; i <= rows; i++)
                sb.Append("<SprzedazWiersz><LpSprzedazy>" + i + "</LpSprzedazy><NrKontrahenta>PL" + (5260000000L + i) + "</NrKontrahenta><K_19>" + (i * 12.5m).ToString(System.Globalization.CultureInfo.InvariantCulture) + "</K_19></SprzedazWiersz>");
            // UTF-8 bytes, matching the encoding named in the XML declaration.
            return Encoding.UTF8.GetBytes(sb.Append("</JPK>").ToString());
        }

        [ClassInitialize]
        public static void Start(TestContext context)
        {
            SqlStandIn.Start();
            // A unique folder for this run; openssl writes into it and the JPK_Path setting points
            // to it.
            Dir = Path.Combine(Path.GetTempPath(), "JpkTest_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Dir);
            // -nodes leaves the private key unencrypted, so the gateway process can load
            // gateway.key with no passphrase; -days 1 is enough for one run.
            OpenSsl("req -x509 -newkey rsa:2048 -nodes -days 1 -subj /CN=JPK-test-gateway -keyout gateway.key -out gateway.pem");
            OpenSsl("req -x509 -newkey rsa:2048 -nodes -days 1 -subj /CN=JPK-test-client -keyout client.key -out client.crt");
            // Only the certificates go into the database; the gateway key stays in the folder for
            // the gateway process.
            GatewayPem = File.ReadAllBytes(Path.Combine(Dir, "gateway.pem"));
            ClientCrt = File.ReadAllBytes(Path.Combine(Dir, "client.crt"));

            int port = SqlStandIn.FreePort();
            // The gateway gets its port and the path of its private key as arguments; both paths
            // are quoted in case the temp folder has spaces.
            Gateway = Process.Start(new ProcessStartInfo("dotnet", "\"" + GatewayDll() + "\" " + port + " \"" + Path.Combine(Dir, "gateway.key") + "\"") { UseShellExecute = false });
            // Polls a TCP connect every 200 ms and gives up after about 150 failed tries (some 30
            // s), or at once if the process has ended.
            for (int i = 0; ; i++)
            {
                try { using (new TcpClient("127.0.0.1", port)) break; }
                catch (SocketException) { if (i > 150 || Gateway.HasExited) throw new Exception("JPK gateway stand-in did not start"); System.Threading.Thread.Sleep(200); }
            }

            Dept = "T" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The Api looks up the gateway's address under this department's key.
            dtSYSettings.SetValue(Dept + "_JPK_URL", "http://127.0.0.1:" + port, "JPK");
            dtSYSettings.SetValue("JPK_Path", Dir, "");

            // The schema file is stored first, because the JPK_XSD row refers to its FileID2.
            string xsdID = NewFile("JPK_VAT.xsd", Encoding.UTF8.GetBytes(Xsd));
            // The delete before the insert keeps a single JPK_XSD row for JPK_VAT "1-0", however
            // often the class starts.
            SqlStandIn.Sql("DELETE FROM JPK_XSD WHERE TaskItemType = @p0 AND VersionID = @p1", "JPK_VAT", "1-0");
            SqlStandIn.Sql("INSERT INTO JPK_XSD (TaskItemType, VersionID, FileID2) VALUES (@p0, @p1, @p2)", "JPK_VAT", "1-0", xsdID);
        }

        [ClassCleanup]
        public static void Stop()
        {
            if (Gateway != null && !Gateway.HasExited) Gateway.Kill();
            SqlStandIn.Stop();
            // An IOException is ignored, so a file that is still in use does not fail the cleanup.
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }

        static string GatewayDll()
        {
            // Debug is tried before Release, so a Debug build wins when both exist.
            foreach (string conf in new[] { "Debug", "Release" })
            {
                string dll = Path.Combine(SqlStandIn.Root, "stubs", "JpkGateway", "bin", conf, "JpkGateway.dll");
                if (File.Exists(dll)) return dll;
            }
            throw new FileNotFoundException("build stubs/JpkGateway first (dotnet build Bramero.slnx)");
        }

        static void OpenSsl(string args)
        {
            // Runs in Dir, so openssl's relative output names land there; standard error is read
            // to the end before WaitForExit, so a full pipe cannot block the process.
            Process p = Process.Start(new ProcessStartInfo("openssl", args) { WorkingDirectory = Dir, UseShellExecute = false, RedirectStandardError = true });
            string err = p.StandardError.ReadToEnd();
            p.WaitForExit();
            // A non-zero exit fails the setup, with openssl's error text as the message.
            Assert.AreEqual(0, p.ExitCode, "openssl " + args + ": " + err);
        }

        /// <summary>
        /// Returns the task's log as "Kind: Message" strings in TaskLogID order; the tests match
        /// such strings as "ERROR: ..." and "INFO: ...".
        /// </summary>
        static List<string> Log(string taskID)
        {
            List<string> rows = new List<string>();
            using (SqlConnection c = new SqlConnection(CS))
            using (SqlCommand cmd = new SqlCommand("SELECT TaskLogKind, LogMsg FROM JPK_TaskLog WHERE TaskID = @p0 ORDER BY TaskLogID", c))
            {
                cmd.Parameters.AddWithValue("@p0", taskID);
                c.Open();
                using (SqlDataReader r = cmd.ExecuteReader())
                    while (r.Read()) rows.Add(r.GetString(0) + ": " + r.GetString(1));
            }
            return rows;
        }

        static string NewFile(string name, byte[] content)
        {
            // The ID is an upper-case GUID; F_TableName tags the rows made by these tests.
            dtSYFiles f = new dtSYFiles { F_FileID2 = Guid.NewGuid().ToString().ToUpper(), F_FileName = name, F_img = content, F_FileSize = content.Length, F_FileContentType = "application/xml", F_TableName = "JpkTest" };
            // DB_Update2 returns the saved row, and its F_FileID2 is what tasks and the XSD table
            // refer to.
            return f.DB_Update2().F_FileID2;
        }

        /// <summary>A task in ToControl with one JPK_VAT file, as a user would create it.</summary>
        static dtJPK_TaskItem NewTask(byte[] jpk)
        {
            // Makes a January 2024 task for Dept in status ToControl, with the gateway and client
            // certificates stored as files; the version string passed here is the one the
            // request's Version element must carry.
            dtJPK_Task t = dtJPK_Task.DB_Update(null, "Test " + Dept, new DateTime(2024, 1, 1), new DateTime(2024, 1, 31), null, Dept, "1", "test", DateTime.Now, "test", DateTime.Now, 0,
                "ToControl", "01.02.01.20160617", NewFile("gateway.pem", GatewayPem), NewFile("client.crt", ClientCrt), null, null, null);
            // "1-1" and "JPK_VAT (3)" are checked later as the schemaVersion and systemCode
            // attributes of FormCode in the request.
            return dtJPK_TaskItem.DB_Update(null, t.F_TaskID, "JPK_VAT", "JPK_VAT", null, "ToControl", NewFile("JPK_VAT.xml", jpk), true, "test", DateTime.Now, "test", DateTime.Now, 0, 1,
                "1-1", null, null, null, "JPK_VAT (3)", null, null, null);
        }

        /// <summary>
        /// Stands in for the signing step that LibJPK leaves to others (a XAdES signature by the
        /// taxpayer): the generated request is taken as the signed one, and task and item go to ToSend.
        /// </summary>
        static void Sign(string taskID, string itemID)
        {
            dtJPK_TaskItem item = dtJPK_TaskItem.DB_GetByID(itemID);
            // The signed request ID is pointed at the unsigned request, so doSendRequest finds a
            // signed file.
            item.F_RequestSignedFileID = item.F_RequestFileID;
            item.F_TaskItemStatus = "ToSend";
            item.DB_Update();
            // The item is saved before the task is read and moved to ToSend, so both are at ToSend
            // when the send job runs.
            dtJPK_Task task = dtJPK_Task.DB_GetByID(taskID);
            task.F_Status = "ToSend";
            task.DB_Update();
        }

        static Api NewApi() { return new Api { ConnectionString = CS }; }

        [TestMethod]
        public void NewApi_KeepsTheDatabaseTheProgramSet()
        {
            // Sets the global connection string and builds an Api without one, then checks that
            // the constructor leaves the global as it was and that a query still works.
            Bramero.Base.Configuration.Configure.ConnectionStringMSSQL = CS;
            Api api = new Api();
            Assert.AreEqual(CS, Bramero.Base.Configuration.Configure.ConnectionStringMSSQL);
            Assert.IsNotNull(api.GetTaskList(dtJPK_Task.TaskStatus.ToControl));
        }

        [TestMethod]
        public void TaskRequests_ValidFile_RequestBuiltFromEncryptedParts()
        {
            // 300 short rows compress well, so the request names a single part.
            byte[] jpk = JpkFile("2024-01-01", 300);
            dtJPK_TaskItem created = NewTask(jpk);

            NewApi().doTaskRequests();

            dtJPK_Task task = dtJPK_Task.DB_GetByID(created.F_TaskID);
            dtJPK_TaskItem item = dtJPK_TaskItem.DB_GetByID(created.F_TaskItemID);
            // The task log is the assertion message, so a failed status shows why the job stopped.
            Assert.AreEqual("ToSignature", task.F_Status, string.Join("\n", Log(task.F_TaskID)));
            Assert.AreEqual("FINISH", task.F_TaskRunStatus);
            Assert.AreEqual("ToSignature", item.F_TaskItemStatus);

            dtSYFiles request = dtSYFiles.DB_GetByID2(item.F_RequestFileID);
            Assert.AreEqual(task.F_TaskName + "_JPK_VAT.xml", request.F_FileName);
            XElement init = XDocument.Load(new MemoryStream(request.F_img)).Root;
            Assert.AreEqual(NsInit + "InitUpload", init.Name);
            Assert.AreEqual("01.02.01.20160617", (string)init.Element(NsInit + "Version"));
            Assert.AreEqual(256, Convert.FromBase64String((string)init.Element(NsInit + "EncryptionKey")).Length);   // RSA-2048 wrapped key

            XElement doc = init.Element(NsInit + "DocumentList").Element(NsInit + "Document");
            XElement formCode = doc.Element(NsInit + "FormCode");
            Assert.AreEqual("JPK_VAT", formCode.Value);
            Assert.AreEqual("JPK_VAT (3)", (string)formCode.Attribute("systemCode"));
            Assert.AreEqual("1-1", (string)formCode.Attribute("schemaVersion"));
            Assert.AreEqual(jpk.Length.ToString(), (string)doc.Element(NsInit + "ContentLength"));
            // The hash is SHA-256 of the original, unzipped file, in Base64.
            Assert.AreEqual(Convert.ToBase64String(SHA256.Create().ComputeHash(jpk)), (string)doc.Element(NsInit + "HashValue"));

            // Each part named in the request is stored for the task with the size and MD5 given there.
            XElement[] parts = doc.Descendants(NsInit + "FileSignature").ToArray();
            Assert.AreEqual(1, parts.Length);
            // The part is found by the file name given in the request, which shows that the stored
            // name and the request agree.
            dtJPK_TaskItemFile partRow = dtJPK_TaskItemFile.DB_GetByTaskAndName(task.F_TaskID, (string)parts[0].Element(NsInit + "FileName"));
            Assert.AreEqual(item.F_TaskItemID, partRow.F_TaskItemID);
            Assert.AreEqual(1, partRow.F_LP);
            byte[] part = dtSYFiles.DB_GetByID2(partRow.F_FileID2).F_img;
            // Size and MD5 in the request must match the stored part's bytes exactly; the send
            // test with a changed byte relies on this.
            Assert.AreEqual((string)parts[0].Element(NsInit + "ContentLength"), part.Length.ToString());
            Assert.AreEqual((string)parts[0].Element(NsInit + "HashValue"), Convert.ToBase64String(MD5.Create().ComputeHash(part)));
            Assert.IsTrue(part.Length < jpk.Length, "the part is the zipped file");
        }

        [TestMethod]
        public void TaskRequests_FileFailingXsd_LoggedAndItemStops()
        {
            // Month 13 cannot be an xs:date, so validation fails on DataOd.
            dtJPK_TaskItem created = NewTask(JpkFile("2024-13-45", 3));

            NewApi().doTaskRequests();

            dtJPK_Task task = dtJPK_Task.DB_GetByID(created.F_TaskID);
            dtJPK_TaskItem item = dtJPK_TaskItem.DB_GetByID(created.F_TaskItemID);
            List<string> log = Log(task.F_TaskID);
            Assert.AreEqual("ErrorInValidation", task.F_Status);
            Assert.IsTrue(log.Any(l => l.StartsWith("ERROR: Błąd walidacji pliku JPK_VAT") && l.Contains("DataOd")), string.Join("\n", log));
            Assert.IsTrue(log.Contains("ERROR: Bład walidacji plików, proces zakończony"), string.Join("\n", log));
            // The item stays in ToControl with no request and no parts; only the task's status
            // records the failure.
            Assert.AreEqual("ToControl", item.F_TaskItemStatus);
            Assert.IsNull(item.F_RequestFileID);
            // A 0 in the place where 756 passes 1 returns the parts of every number, as the count
            // of 2 at 788 shows.
            Assert.AreEqual(0, dtJPK_TaskItemFile.DB_Search(null, task.F_TaskID, null, 0, null, DateTime.MinValue, null).Length);

            // The task is out of ToControl, so a later run leaves it alone.
            NewApi().doTaskRequests();
            // An unchanged log count shows the second run did not touch the task.
            Assert.AreEqual(log.Count, Log(task.F_TaskID).Count);
        }

        [TestMethod]
        public void SendRequest_PartsUploadedAndFinished()
        {
            dtJPK_TaskItem created = NewTask(JpkFile("2024-01-01", 50));
            Api api = NewApi();
            api.doTaskRequests();
            // Sign must come after doTaskRequests, because it copies the request ID that that job
            // wrote.
            Sign(created.F_TaskID, created.F_TaskItemID);

            api.doSendRequest();

            dtJPK_Task task = dtJPK_Task.DB_GetByID(created.F_TaskID);
            dtJPK_TaskItem item = dtJPK_TaskItem.DB_GetByID(created.F_TaskItemID);
            List<string> log = Log(task.F_TaskID);
            Assert.AreEqual("SendedNotConfirmed", item.F_TaskItemStatus, string.Join("\n", log));
            Assert.IsFalse(string.IsNullOrEmpty(item.F_ReceiptNumber));
            Assert.AreEqual("SendedNotConfirmed", task.F_Status);
            Assert.AreEqual("FINISH", task.F_TaskRunStatus);
            // The part is named after the file with .zip, a three-digit part number and .aes, and
            // it is logged once when sent.
            Assert.AreEqual(1, log.Count(l => l.StartsWith("INFO: Plik JPK_VAT.xml.zip.001.aes wysłany")));
            Assert.AreEqual(1, log.Count(l => l == "INFO: Pliki poprawnie wysłane"));
        }

        [TestMethod]
        public void SendRequest_PartChangedAfterRequest_StorageRefusesAndTaskFails()
        {
            dtJPK_TaskItem created = NewTask(JpkFile("2024-01-01", 50));
            Api api = NewApi();
            api.doTaskRequests();
            Sign(created.F_TaskID, created.F_TaskItemID);
            // Takes the first part (number 1) of the task.
            dtJPK_TaskItemFile partRow = dtJPK_TaskItemFile.DB_Search(null, created.F_TaskID, null, 1, null, DateTime.MinValue, null)[0];
            dtSYFiles part = dtSYFiles.DB_GetByID2(partRow.F_FileID2);
            // Flips every bit of the first byte, so the part's MD5 no longer matches the one in
            // the signed request and the storage refuses it.
            part.F_img[0] ^= 0xFF;
            part.DB_Update2();

            api.doSendRequest();

            List<string> log = Log(created.F_TaskID);
            Assert.AreEqual("ErrorInSend", dtJPK_TaskItem.DB_GetByID(created.F_TaskItemID).F_TaskItemStatus);
            Assert.AreEqual("ErrorInSend", dtJPK_Task.DB_GetByID(created.F_TaskID).F_Status);
            Assert.IsTrue(log.Any(l => l.StartsWith("ERROR: Md5Mismatch : ")), string.Join("\n", log));
            // The success line must not appear once any part fails.
            Assert.IsFalse(log.Any(l => l == "INFO: Pliki poprawnie wysłane"));
        }

        [TestMethod]
        public void SendRequest_FileOver60MB_SentInTwoPartsAndFinishedOnce()
        {
            // Random data does not compress, so the zip passes 60 MB and is cut into two parts.
            byte[] rnd = new byte[64 * 1024 * 1024];
            // A fixed seed gives the same data on every run.
            new Random(1).NextBytes(rnd);
            // 67,108,864 random bytes become 89,478,488 Base64 characters; NrKontrahenta is
            // xs:string, so the file still validates.
            byte[] jpk = Encoding.UTF8.GetBytes("<?xml version='1.0' encoding='UTF-8'?><JPK xmlns='" + NsJpk + "'><Naglowek><KodFormularza>JPK_VAT</KodFormularza>" +
                "<DataOd>2024-01-01</DataOd><DataDo>2024-01-31</DataDo></Naglowek><SprzedazWiersz><LpSprzedazy>1</LpSprzedazy><NrKontrahenta>" +
                Convert.ToBase64String(rnd) + "</NrKontrahenta><K_19>1</K_19></SprzedazWiersz></JPK>");
            // Dropping the reference lets the 64 MB array be collected before the jobs build their
            // own copies.
            rnd = null;
            dtJPK_TaskItem created = NewTask(jpk);
            Api api = NewApi();
            api.doTaskRequests();
            Sign(created.F_TaskID, created.F_TaskItemID);

            api.doSendRequest();

            List<string> log = Log(created.F_TaskID);
            // Two stored parts for the task, each uploaded and logged once, and the success line
            // logged only once for the whole task.
            Assert.AreEqual(2, dtJPK_TaskItemFile.DB_Search(null, created.F_TaskID, null, 0, null, DateTime.MinValue, null).Length);
            Assert.AreEqual(2, log.Count(l => l.StartsWith("INFO: Plik JPK_VAT.xml.zip.00") && l.EndsWith(" wysłany.")), string.Join("\n", log));
            Assert.AreEqual(1, log.Count(l => l == "INFO: Pliki poprawnie wysłane"));
            Assert.AreEqual("SendedNotConfirmed", dtJPK_TaskItem.DB_GetByID(created.F_TaskItemID).F_TaskItemStatus);

            // The gateway joined, decrypted and unzipped both parts to the same file.
            api.doGetUPO();
            // A 200 here means the gateway accepted the receipt request for the item sent in two
            // parts.
            Assert.AreEqual("200", dtJPK_TaskItem.DB_GetByID(created.F_TaskItemID).F_UPOStatusCode);
        }

        [TestMethod]
        public void GetUPO_ReceiptFetchedAndStored()
        {
            byte[] jpk = JpkFile("2024-01-01", 20);
            dtJPK_TaskItem created = NewTask(jpk);
            Api api = NewApi();
            api.doTaskRequests();
            Sign(created.F_TaskID, created.F_TaskItemID);
            api.doSendRequest();

            // doGetUPO needs the receipt number that doSendRequest stored on the item.
            api.doGetUPO();

            dtJPK_TaskItem item = dtJPK_TaskItem.DB_GetByID(created.F_TaskItemID);
            // F_UPOStatusDesc is the assertion message, so a failure shows what the gateway
            // answered.
            Assert.AreEqual("200", item.F_UPOStatusCode, item.F_UPOStatusDesc);
            Assert.AreEqual("Confirmed", item.F_TaskItemStatus);
            XElement upo = XDocument.Parse(item.F_UPO).Root;
            // The receipt's namespace is taken from its root, so only the element names are fixed
            // here.
            XNamespace u = upo.Name.Namespace;
            Assert.AreEqual("Potwierdzenie", upo.Name.LocalName);
            // The receipt must quote the reference number that the send job stored on the item.
            Assert.AreEqual(item.F_ReceiptNumber, (string)upo.Element(u + "NumerReferencyjny"));
            // The gateway decrypted and unzipped the parts: the receipt carries the file's own SHA-256.
            Assert.AreEqual(Convert.ToBase64String(SHA256.Create().ComputeHash(jpk)), (string)upo.Element(u + "Dokument").Element(u + "SkrotDokumentu"));
        }
    }
}
