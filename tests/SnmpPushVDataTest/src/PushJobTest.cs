/*
 * Checks that the messenger's FCM sending path delivers queued rows and reports failures. A helper
 * process, started once per class on a free port, accepts pushes and lists what it received. Each
 * test registers its own profile pointing at that process, queues a row, and runs a Starter until
 * the row's status is past Qued and Sending. It then compares the row's status and report with the
 * JSON records fetched from the process. Both tests share the one process, so the assertions
 * filter the received list by title or token instead of counting all of it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using Bramero.Messenger.Data;
using Bramero.Messenger.Lib;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Newtonsoft.Json.Linq;
using TestShared;

namespace SnmpPushVDataTest
{
    /// <summary>
    /// FCM profile (clsFCMClient) from the messenger's start against the push endpoint's stand-in
    /// (stubs/FcmEndpoint) with two registered devices; the profile's setting GcmUrl points at it.
    /// </summary>
    [TestClass]
    public class PushJobTest
    {
        /// <summary>
        /// The key is passed to the helper process at start and is also written into each profile's
        /// Password column, so both sides hold the same value.
        /// </summary>
        const string ServerKey = "AAAA-klucz-serwera";
        static Process endpoint;
        static string url;

        [ClassInitialize]
        public static void StartEndpoint(TestContext context)
        {
            int port = SqlStandIn.FreePort();
            // The two trailing tokens are the devices the process is started with. Any other
            // token, like the one in UnknownTokenMarksRowBad, is outside that set.
            endpoint = Jobs.StartStandIn("FcmEndpoint", port, ServerKey, "telefon-1", "telefon-2");
            url = "http://127.0.0.1:" + port + "/";
        }

        [ClassCleanup]
        public static void StopEndpoint()
        {
            Jobs.Kill(endpoint);
        }

        static void PushProfile(string id)
        {
            // UserName = sender id, Password = server key.
            Jobs.Profile(id, "FCM", "UserName, Password", "'4711', @p2", ServerKey);
            // The GcmUrl setting is keyed by module code "VC." plus the profile id (for example
            // VC.PUSH). It points the profile at the process's fcm/send path.
            SqlStandIn.Sql("INSERT INTO SYSettings (ModuleCode, KeyCode, SettingValue, Type, DataSource) VALUES (@p0, 'GcmUrl', @p1, 'String', 'Messenger')", "VC." + id, url + "fcm/send");
        }

        static JArray Received()
        {
            // Each call downloads the whole received list as a JSON array, including records
            // pushed by the other test in this class.
            using (WebClient client = new WebClient())
                return JArray.Parse(client.DownloadString(url + "received"));
        }

        [TestMethod, Timeout(60000)]
        public void QueuedRowIsPushedToEachDevice()
        {
            PushProfile("PUSH");
            // The recipient field lists both tokens separated by a semicolon. The body contains
            // quote characters, and the last argument is a JSON object whose orderId must come
            // back under data.
            string mailID = Jobs.Queue("PUSH", "Qued", "telefon-1;telefon-2", "Dostawa", "Paczka \"17\" jest w drodze", "{\"orderId\":\"17\"}");

            Starter starter = new Starter();
            starter.Start();
            dtNL_Mails mail = Jobs.WaitPast(mailID, "Qued", "Sending");
            starter.Stop();

            Assert.AreEqual("Sent", mail.F_Status, mail.F_DeliveryReport);
            Assert.AreNotEqual(DateTime.MinValue, mail.F_SendDate);
            // Filtering on the title keeps the other test's records out. The token order asserted
            // next expects one push per device, in recipient order.
            JToken[] pushed = Received().Where(r => (string)r["notification"]["title"] == "Dostawa").ToArray();
            CollectionAssert.AreEqual(new[] { "telefon-1", "telefon-2" }, pushed.Select(r => (string)r["token"]).ToArray());
            foreach (JToken r in pushed)
            {
                Assert.AreEqual("Paczka \"17\" jest w drodze", (string)r["notification"]["body"]);
                Assert.AreEqual("17", (string)r["data"]["orderId"]);
                Assert.AreEqual("high", (string)r["priority"]);
                // The process records the sender as the profile's UserName with an id= prefix.
                Assert.AreEqual("id=4711", (string)r["sender"]);
            }
        }

        [TestMethod, Timeout(60000)]
        public void UnknownTokenMarksRowBad()
        {
            PushProfile("PUSHBAD");
            string mailID = Jobs.Queue("PUSHBAD", "Qued", "telefon-nieznany", "Awaria", "Sprawdź urządzenie");

            Starter starter = new Starter();
            starter.Start();
            dtNL_Mails mail = Jobs.WaitPast(mailID, "Qued", "Sending");
            starter.Stop();

            // The row ends as Bad, and its delivery report names the failing token with the
            // reason.
            Assert.AreEqual("Bad", mail.F_Status);
            StringAssert.Contains(mail.F_DeliveryReport, "telefon-nieznany: NotRegistered");
            // No record with the unknown token may appear in the received list.
            Assert.IsFalse(Received().Any(r => (string)r["token"] == "telefon-nieznany"));
        }
    }
}
