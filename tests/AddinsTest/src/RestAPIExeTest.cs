/*
 * Starts the RestApi program under dotnet once per class on a free loopback port, with its users
 * on the command line, and waits until it prints ready. Each test builds a RestAPIExe profile,
 * adds per-machine settings to SYSettings, and queues a POST and a GET row. Queue's secondsAgo
 * gives the POST an older CREDATE than the GET. The tests wait only for the GET row and then
 * expect the POST to be done as well. The refused-login test watches the add-in's log from its
 * length before the run.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Bramero.Messenger.Data;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using TestShared;
using static AddinsTest.AddinHost;

namespace AddinsTest
{
    /// <summary>
    /// RestAPIExe (014) against the REST API stand-in (stubs/RestApi) on loopback: the profile's
    /// SMTPServer is the API's base address, FromEmail the token resource; a row's Recipient is POST or
    /// GET and its Subject the resource. Users: jan/tajne, and ola/haslo whose password goes encrypted
    /// with the PassKey 0123456789abcdef.
    /// </summary>
    [TestClass]
    public class RestAPIExeTest
    {
        /// <summary>
        /// Passed both to the API as ola's key and to profile REST1 as its PassKey setting, so the
        /// two values must match.
        /// </summary>
        const string PassKey = "0123456789abcdef";
        static Process api;
        static string baseUrl;

        [ClassInitialize]
        public static void StartApi(TestContext context)
        {
            // Release is tried before Debug, and the first build that exists is used.
            string dll = new[] { "Release", "Debug" }.Select(c => Path.Combine(SqlStandIn.Root, "stubs", "RestApi", "bin", c, "RestApi.dll")).FirstOrDefault(File.Exists);
            if (dll == null) throw new FileNotFoundException("build stubs/RestApi first");
            int port = SqlStandIn.FreePort();
            // Arguments are the port, then user:password entries; a third part gives that user's
            // pass key.
            api = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" " + port + " jan:tajne ola:haslo:" + PassKey) { UseShellExecute = false, RedirectStandardOutput = true });
            // The loop starts with an empty line, so the first read happens after the check.
            // ReadLine returns null once the process closes its output, which means it ended
            // before printing ready.
            for (string line = ""; line != "ready"; line = api.StandardOutput.ReadLine())
                if (line == null) throw new InvalidOperationException("the REST API stand-in did not start");
            baseUrl = "http://127.0.0.1:" + port + "/";
        }

        [ClassCleanup]
        public static void StopApi() { if (api != null && !api.HasExited) api.Kill(); }

        [TestCleanup]
        public void Cleanup() { SwitchOffProfiles(); }

        /// <summary>A setting of the add-in for this machine and profile (SYSettings, module "Machine.Profile").</summary>
        static void Setting(string profileId, string key, string value, string type)
        {
            // DataSource is Addin here, while CheckWWWTest stores keepAddinAlive under Messenger
            // with a VC. module code.
            SqlStandIn.Sql("INSERT INTO SYSettings (ModuleCode, KeyCode, SettingValue, Type, DataSource) VALUES (@p0, @p1, @p2, @p3, 'Addin')",
                Environment.MachineName + "." + profileId, key, value, type);
        }

        [TestMethod, Timeout(60000)]
        public void PostAndGetWithJsonLoginAndPassKey()
        {
            Profile("REST1", "RestAPIExe", true, baseUrl, userName: "ola", password: "haslo", fromEmail: "token");
            Setting("REST1", "PassKey", PassKey, "String");
            // CREDATE 2 s and 1 s in the past orders the POST before the GET, whose result is
            // expected to contain what the POST created.
            string post = Queue("REST1", "POST", "api/orders", "{\"nr\":\"A1\"}", 2);
            string get = Queue("REST1", "GET", "api/orders", null, 1);

            // Only the GET row is awaited; the POST is checked afterwards without waiting.
            Run(() => dtNL_Mails.DB_GetByID(get).F_Status != "Qued");

            dtNL_Mails posted = dtNL_Mails.DB_GetByID(post);
            Assert.AreEqual("SEND", posted.F_Status, posted.F_ErrorMessage);
            Assert.AreEqual("201 Created", posted.F_SendReport);
            // The delivery report holds the response body with the new record's id.
            StringAssert.Contains(posted.F_DeliveryReport, "{\"id\":\"1\"}");
            dtNL_Mails got = dtNL_Mails.DB_GetByID(get);
            Assert.AreEqual("RECEIVED", got.F_Status, got.F_ErrorMessage);
            Assert.AreEqual("200 OK", got.F_SendReport);
            // GET on the collection returns a list holding the one order posted above.
            Assert.AreEqual("[{\"nr\":\"A1\"}]", got.F_HtmlBody);
            // UPDUSER is VC. followed by the profile ID.
            Assert.AreEqual("VC.REST1", got.F_UPDUSER);
        }

        [TestMethod, Timeout(60000)]
        public void PostAndGetWithPasswordGrant()
        {
            // AuthenticateAsJson off: user and password as a password grant; the token comes under the
            // key the profile's DisplayName names.
            Profile("REST2", "RestAPIExe", true, baseUrl, userName: "jan", password: "tajne", fromEmail: "token", displayName: "access_token");
            Setting("REST2", "AuthenticateAsJson", "False", "Boolean");
            string post = Queue("REST2", "POST", "api/invoices", "{\"nr\":\"FV/1\"}", 2);
            string get = Queue("REST2", "GET", "api/invoices/1", null, 1);

            Run(() => dtNL_Mails.DB_GetByID(get).F_Status != "Qued");

            Assert.AreEqual("SEND", dtNL_Mails.DB_GetByID(post).F_Status, dtNL_Mails.DB_GetByID(post).F_ErrorMessage);
            dtNL_Mails got = dtNL_Mails.DB_GetByID(get);
            Assert.AreEqual("RECEIVED", got.F_Status, got.F_ErrorMessage);
            // GET on api/invoices/1 returns the single invoice, not a list.
            Assert.AreEqual("{\"nr\":\"FV/1\"}", got.F_HtmlBody);
        }

        [TestMethod, Timeout(60000)]
        public void WrongPasswordIsRefused()
        {
            Profile("REST3", "RestAPIExe", true, baseUrl, userName: "jan", password: "zle", fromEmail: "token");
            string post = Queue("REST3", "POST", "api/refused", "{\"nr\":\"X\"}");
            // The add-in logs through Bramero.Tools.Messaging.Messages to "<program>.log" beside the program
            // (the test host has no entry assembly: Bramero.Tools.log).
            string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Bramero.Tools.Messaging.Messages.MyAssembly.GetName().Name + ".log");
            // Only text written after this length is searched, so lines from earlier runs cannot
            // satisfy the wait.
            long from = File.Exists(log) ? new FileInfo(log).Length : 0;
            string refused = "[REST3] [AuthenticateAsJson] response [Unauthorized]";

            Run(() => File.Exists(log) && Written(log, from).Contains(refused));

            StringAssert.Contains(Written(log, from), refused);
            dtNL_Mails mail = dtNL_Mails.DB_GetByID(post);
            // A refused login leaves the row queued and without a send report.
            Assert.AreEqual("Qued", mail.F_Status);
            Assert.IsNull(mail.F_SendReport);
        }

        static string Written(string log, long from)
        {
            // FileShare.ReadWrite lets the test read the log while the add-in still has it open
            // for writing.
            using (FileStream fs = new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                // Min keeps the position inside the file if the log is shorter than the saved
                // length.
                fs.Position = Math.Min(from, fs.Length);
                return new StreamReader(fs).ReadToEnd();
            }
        }
    }
}
