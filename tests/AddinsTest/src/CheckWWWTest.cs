/*
 * Starts a python3 http.server once per class on a loopback port, serving two small text files
 * from a fresh temp folder. Each test then registers a CheckWWW profile through AddinHost.Profile,
 * lets Run drive the Starter until the queued or received row changes, and checks the stored
 * report or error. The static web process and port are shared by all tests, so ClassInitialize has
 * to finish before any test builds its URL. TestCleanup switches every profile off, so a later
 * Starter does not pick up an earlier test's profile.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Bramero.Messenger.Data;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using TestShared;
using static AddinsTest.AddinHost;

namespace AddinsTest
{
    /// <summary>
    /// CheckWWW (005): the profile's SMTPServer is a URL template ({0} = the row's recipient); the
    /// page comes from Debian's python3 http.server on loopback serving a folder of this test.
    /// </summary>
    [TestClass]
    public class CheckWWWTest
    {
        /// <summary>
        /// Shared by all tests of the class; StopWebServer kills it only if it is still running.
        /// </summary>
        static Process web;
        static int port;

        [ClassInitialize]
        public static void StartWebServer(TestContext context)
        {
            // A random folder name keeps repeated runs from serving each other's files.
            string root = Path.Combine(Path.GetTempPath(), "checkwww_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            // The add-in reads the body as ISO-8859-2.
            File.WriteAllBytes(Path.Combine(root, "status_jan.txt"), Encoding.GetEncoding("iso-8859-2").GetBytes("Serwis dostępny"));
            // Served to the get tests, whose template gets an empty {0} and so becomes
            // /status.txt.
            File.WriteAllText(Path.Combine(root, "status.txt"), "OK");
            port = SqlStandIn.FreePort();
            web = Process.Start(new ProcessStartInfo("python3", "-m http.server " + port + " --bind 127.0.0.1 --directory \"" + root + "\"")
                { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true });
            // Both streams are redirected, so they are drained asynchronously to keep the server
            // from blocking on a full pipe.
            web.BeginErrorReadLine();
            web.BeginOutputReadLine();
            // Polls up to 100 times, 100 ms apart (about 10 s). The first successful TCP connect
            // returns from the method, and a refused connect throws SocketException and is
            // retried.
            for (int i = 0; i < 100; i++, Thread.Sleep(100))
                try { using (new TcpClient("127.0.0.1", port)) return; } catch (SocketException) { }
            throw new InvalidOperationException("python3 -m http.server did not start");
        }

        [ClassCleanup]
        public static void StopWebServer() { if (web != null && !web.HasExited) web.Kill(); }

        [TestCleanup]
        public void Cleanup() { SwitchOffProfiles(); }

        [TestMethod, Timeout(60000)]
        public void SendStoresPageOfRecipientAsDeliveryReport()
        {
            // Recipient jan fills {0}, so the URL becomes /status_jan.txt, the ISO-8859-2 file.
            Profile("WWW1", "CheckWWW", true, "http://127.0.0.1:" + port + "/status_{0}.txt");
            string mailId = Queue("WWW1", "jan");

            // Any status change ends the wait, so a failure status also stops it and the assert
            // below reports the row's error message.
            Run(() => dtNL_Mails.DB_GetByID(mailId).F_Status != "Qued");

            dtNL_Mails mail = dtNL_Mails.DB_GetByID(mailId);
            Assert.AreEqual("Sent", mail.F_Status, mail.F_ErrorMessage);
            Assert.AreEqual("Serwis dostępny", mail.F_DeliveryReport);
            Assert.AreEqual(0, mail.F_ErrorCount);
        }

        /// <summary>
        /// One run creates an add-in instance per cycle, the other keeps one alive; separate
        /// profile IDs keep the two runs' rows apart.
        /// </summary>
        [DataTestMethod, Timeout(60000)]
        [DataRow("WWW2", false)]
        [DataRow("WWW4", true)]
        public void GetStoresCheckedPageEachCycle(string profileId, bool keepAddinAlive)
        {
            // doGet runs when POP3 is on (any POP3Server); the page is the template with an empty {0}.
            Profile(profileId, "CheckWWW", false, "http://127.0.0.1:" + port + "/status{0}.txt", true, "cykl");
            // one add-in instance for all cycles (the profile's setting, read when the profile starts)
            if (keepAddinAlive)
                SqlStandIn.Sql("INSERT INTO SYSettings (ModuleCode, KeyCode, SettingValue, Type, DataSource) VALUES (@p0, 'keepAddinAlive', 'True', 'Boolean', 'Messenger')", "VC." + profileId);

            // Received only counts rows whose MailID starts with get_, the rows doGet stored.
            Run(() => Received(profileId).Any(m => m.F_Status == "Delivered"));

            dtNL_Mails got = Received(profileId).FirstOrDefault(m => m.F_Status == "Delivered");
            Assert.IsNotNull(got, "no received row stored");
            Assert.AreEqual("OK", got.F_DeliveryReport);
            Assert.AreEqual(profileId, got.F_ProfileID);
        }

        [TestMethod, Timeout(60000)]
        public void UnreachableAddressIsRecordedAsErrorOnRow()
        {
            // No server is started on this port, so the request cannot connect.
            Profile("WWW3", "CheckWWW", true, "http://127.0.0.1:" + SqlStandIn.FreePort() + "/{0}");
            string mailId = Queue("WWW3", "jan");

            // Stops at the first counted error; the test then only requires that the status is not
            // Sent.
            Run(() => dtNL_Mails.DB_GetByID(mailId).F_ErrorCount > 0);

            dtNL_Mails mail = dtNL_Mails.DB_GetByID(mailId);
            Assert.IsTrue(mail.F_ErrorCount > 0);
            Assert.IsFalse(string.IsNullOrEmpty(mail.F_ErrorMessage));
            Assert.IsNull(mail.F_DeliveryReport);
            Assert.AreNotEqual("Sent", mail.F_Status);
        }
    }
}
