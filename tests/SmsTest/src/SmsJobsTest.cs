/*
 * Exercises three SMS profile types, WebSMS, WebSMS_T and WebSMS_T2, from start to finish. Each
 * test inserts a profile and a queued NL_Mails row, runs the messenger through Starter until the
 * row's status moves on, and then checks the row and what the gateway process recorded. The
 * gateway is a dotnet process started once per class on a free loopback port; tests read its
 * records at /sent/{id} and post incoming messages to /mo. The database lives for the whole
 * assembly, and profiles are switched off after every test. The fixture helpers at the end map
 * positional arguments onto NL_ columns.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Bramero.Messenger.Data;
using Bramero.Messenger.Lib;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using TestShared;

namespace SmsTest
{
    /// <summary>
    /// The three SMS clients (clsWebSMS, clsWebSMS_T, clsWebSMS_T2) from the messenger's start
    /// (Starter.Start) against the gateway stand-in (stubs/SmsGateway) on a free loopback port:
    /// send, status, receive (where the client has it) and a message the gateway refuses.
    /// Each test runs only its own profile: the others are made inactive after each test.
    /// </summary>
    [TestClass]
    public class SmsJobsTest
    {
        /// <summary>
        /// Started in StartGateway and killed in StopGateway.
        /// </summary>
        static Process gateway;
        static string url;

        [AssemblyInitialize]
        public static void StartDatabase(TestContext context) { SqlStandIn.Start(); }

        [AssemblyCleanup]
        public static void StopDatabase() { SqlStandIn.Stop(); }

        [ClassInitialize]
        public static void StartGateway(TestContext context)
        {
            // Prefers a Release build over a Debug one; the result is null when neither
            // SmsGateway.dll exists.
            string dll = new[] { "Release", "Debug" }.Select(c => Path.Combine(SqlStandIn.Root, "stubs", "SmsGateway", "bin", c, "SmsGateway.dll")).FirstOrDefault(File.Exists);
            if (dll == null) throw new FileNotFoundException("build stubs/SmsGateway first");
            int port = SqlStandIn.FreePort();
            // a message counts as delivered 1 s after the gateway accepted it
            gateway = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" " + port + " 1000") { UseShellExecute = false, RedirectStandardOutput = true });
            // The loop begins with an empty string, so the first ReadLine comes after the first
            // check. A null line means the gateway's stdout closed before it printed "ready".
            for (string line = ""; line != "ready"; line = gateway.StandardOutput.ReadLine())
                if (line == null) throw new InvalidOperationException("the SMS gateway stand-in did not start");
            // Keeps draining stdout after "ready". A redirected pipe that nobody reads can fill up
            // and block the gateway when it writes. IsBackground lets the test process end without
            // waiting for this thread.
            new Thread(() => { while (gateway.StandardOutput.ReadLine() != null) { } }) { IsBackground = true }.Start(); // its request log
            url = "http://127.0.0.1:" + port;
        }

        [ClassCleanup]
        public static void StopGateway()
        {
            if (gateway != null && !gateway.HasExited) gateway.Kill();
        }

        /// <summary>
        /// Profile rows stay in the table and only their active flag is cleared, which is why every
        /// test inserts a profile under its own id.
        /// </summary>
        [TestCleanup]
        public void DeactivateProfiles() { SqlStandIn.Sql("UPDATE NL_MailsProfiles SET IsActive = 0"); }

        // ---------------- generic gateway (clsWebSMS) ----------------

        [TestMethod, Timeout(60000)]
        public void WebSMS_SendMarksRowSentWithGatewayId()
        {
            // In the send URL template, {0} takes the recipient and {1} the text. Only sending
            // (SMTPEnabled) is switched on for this profile.
            Profile("W1", "WebSMS", url + "/web/send?to={0}&text={1}", null, null, null, null, null, null, smtp: true);
            // WebSMS rows start at NEW and carry the text in Subject with no body; the T and T2
            // tests below put it in HtmlBody instead.
            string id = Queue("W1", "NEW", "600111222", "Zamowienie 15 wyslane", null);

            // Any status other than NEW ends the wait, so a failed send also stops it and the
            // assertion below shows F_ErrorMessage.
            dtNL_Mails row = RunUntil(id, r => r.F_Status != "NEW");

            Assert.AreEqual("SENT", row.F_Status, row.F_ErrorMessage);
            // F_SendReport holds the gateway's message id, and /sent/{id} returns one key=value
            // per line. The trailing "\n" in the expected strings stops, e.g., to=600111222 from
            // matching a longer number.
            string sent = Get(url + "/sent/" + row.F_SendReport);
            StringAssert.Contains(sent, "to=600111222\n");
            StringAssert.Contains(sent, "text=Zamowienie 15 wyslane\n");
        }

        [TestMethod, Timeout(60000)]
        public void WebSMS_StatusConfirmsDeliveredRow()
        {
            // Also switches on the SQL job with a status URL whose {0} is the message id. The row
            // is then expected to reach CONFIRM after the gateway's delivery delay.
            Profile("W2", "WebSMS", url + "/web/send?to={0}&text={1}", null, url + "/web/status?id={0}", null, null, null, null, smtp: true, sqlJob: true);
            string id = Queue("W2", "NEW", "+48600111222", "Status", null);

            // Waiting only for a status other than NEW would stop at SENT, the status the first
            // test shows after sending.
            dtNL_Mails row = RunUntil(id, r => r.F_Status == "CONFIRM" || r.F_Status == "ERROR");

            Assert.AreEqual("CONFIRM", row.F_Status, row.F_ErrorMessage);
            Assert.AreEqual("DELIVERED", row.F_DeliveryReport);
            StringAssert.Contains(Get(url + "/sent/" + row.F_SendReport), "state=DELIVERED");
        }

        [TestMethod, Timeout(60000)]
        public void WebSMS_ReceiveStoresEachWaitingMessageOnce()
        {
            // A receive-only profile: no send URL is given, POP3 is enabled, and the receive URL
            // filters on the recipient number 48500100203.
            Profile("W3", "WebSMS", null, url + "/web/receive?to=48500100203", null, null, null, null, null, pop3: true);
            // Both incoming messages are posted before the messenger starts: sender and recipient
            // go in the query and the text is the request body.
            Post(url + "/mo?from=48600111222&to=48500100203", "Pierwsza");
            Post(url + "/mo?from=48600111333&to=48500100203", "Druga");

            // Drives Starter directly because the wait is on a count of RECV rows rather than on
            // one row.
            Starter starter = new Starter();
            starter.Start();
            WaitFor(() => dtNL_Mails.DB_GetByStatus("RECV", "W3").Length >= 2);
            Thread.Sleep(2500); // two more cycles: nothing more is waiting at the gateway
            starter.Stop();

            // Each report reads from=…&…&text=…, so ordinal sorting puts the 48600111222 sender
            // first. An exact count of 2 shows that neither message was stored twice.
            string[] received = dtNL_Mails.DB_GetByStatus("RECV", "W3").Select(r => r.F_DeliveryReport).OrderBy(r => r).ToArray();
            Assert.AreEqual(2, received.Length);
            StringAssert.StartsWith(received[0], "from=48600111222&");
            StringAssert.EndsWith(received[0], "&text=Pierwsza");
            StringAssert.StartsWith(received[1], "from=48600111333&");
            StringAssert.EndsWith(received[1], "&text=Druga");
        }

        [TestMethod, Timeout(60000)]
        public void WebSMS_RefusedNumberEndsInErrorWithGatewayReason()
        {
            Profile("W4", "WebSMS", url + "/web/send?to={0}&text={1}", null, null, null, null, null, null, smtp: true);
            // 12AB is a recipient the gateway refuses.
            string id = Queue("W4", "NEW", "12AB", "Zly numer", null);

            // The wait ends at the first status other than NEW, so the row must already be at
            // ERROR with a count of 2 by then; any intermediate status fails the assertions below.
            dtNL_Mails row = RunUntil(id, r => r.F_Status != "NEW");

            Assert.AreEqual("ERROR", row.F_Status);
            Assert.AreEqual(2, row.F_ErrorCount);
            StringAssert.Contains(row.F_ErrorMessage, "Invalid recipient number 12AB");
        }

        // ---------------- gateway "T" (clsWebSMS_T) ----------------

        [TestMethod, Timeout(60000)]
        public void WebSMS_T_SendMarksRowSentWithShipmentId()
        {
            // By position: SMTPServer is the /t base URL, POP3Server is 1234, Password is T,
            // FromEmail is the profile's own number and the last argument is the DisplayName. The
            // test expects that display name as from= at the gateway.
            Profile("T1", "WebSMS_T", url + "/t", "1234", null, null, "T", "48500100211", "Bramero", smtp: true);
            // WebSMS_T rows start at Prepared and carry the text in HtmlBody, with no subject.
            string id = Queue("T1", "Prepared", "600111222", null, "Paczka wyslana");

            dtNL_Mails row = RunUntil(id, r => r.F_Status != "Prepared");

            Assert.AreEqual("Sent", row.F_Status, row.F_ErrorMessage);
            // WebSMS_T keeps the gateway's id in F_ServerMailID, not F_SendReport. The expected
            // to=48600111222 shows the nine-digit 600111222 went out with 48 in front.
            string sent = Get(url + "/sent/" + row.F_ServerMailID);
            StringAssert.Contains(sent, "to=48600111222\n");
            StringAssert.Contains(sent, "from=Bramero\n");
            StringAssert.Contains(sent, "text=Paczka wyslana\n");
        }

        [TestMethod, Timeout(60000)]
        public void WebSMS_T_SendEscapesTextAndPrefixesEveryRecipient()
        {
            // Password M here, and no display name.
            Profile("T5", "WebSMS_T", url + "/t", "1234", null, null, "M", "48500100215", null, smtp: true);
            // Two recipients separated by a comma and a space. Each is expected as its own to=
            // line with the 48 prefix, and &, < and > in the text are expected to reach the
            // gateway unchanged.
            string id = Queue("T5", "Prepared", "600111222, 600111333", null, "Odbior & zwrot <24h>");

            dtNL_Mails row = RunUntil(id, r => r.F_Status != "Prepared");

            Assert.AreEqual("Sent", row.F_Status, row.F_ErrorMessage);
            string sent = Get(url + "/sent/" + row.F_ServerMailID);
            StringAssert.Contains(sent, "to=48600111222\nto=48600111333\n");
            StringAssert.Contains(sent, "text=Odbior & zwrot <24h>\n");
        }

        [TestMethod, Timeout(60000)]
        public void WebSMS_T_StatusCompletesDeliveredRow()
        {
            // With the SQL job on, the row passes Prepared and Sent, which the first T test shows
            // after sending, and should end at Completed once the gateway reports delivery.
            Profile("T2", "WebSMS_T", url + "/t", "1234", null, null, "M", "48500100212", null, smtp: true, sqlJob: true);
            string id = Queue("T2", "Prepared", "48600111222", null, "Status T");

            // Skips both Prepared and Sent, so the wait ends only at Completed or at a failure.
            dtNL_Mails row = RunUntil(id, r => r.F_Status != "Prepared" && r.F_Status != "Sent");

            Assert.AreEqual("Completed", row.F_Status, row.F_ErrorMessage);
            Assert.AreEqual("DELIVERED", row.F_DeliveryReport);
        }

        [TestMethod, Timeout(60000)]
        public void WebSMS_T_ReceiveStoresEachMessageOnce()
        {
            // Receive profile with POP3 enabled; the profile's number, 48500100213, is the to= of
            // both posted messages.
            Profile("T3", "WebSMS_T", url + "/t", "1234", null, null, "N", "48500100213", null, pop3: true);
            Post(url + "/mo?from=48600111222&to=48500100213", "Dzień dobry");
            Post(url + "/mo?from=48600111333&to=48500100213", "Proszę o kontakt");

            Starter starter = new Starter();
            starter.Start();
            WaitFor(() => dtNL_Mails.DB_GetByStatus("Recieved", "T3").Length >= 2);
            Thread.Sleep(2500); // two more cycles ask from the last id: it is skipped, nothing new
            starter.Stop();

            // For received rows, F_Recipient holds the sender and F_HtmlBody the text, so ordering
            // by F_Recipient gives 48600111222 first. Different F_ServerMailIDs show that each
            // message got its own id.
            dtNL_Mails[] received = dtNL_Mails.DB_GetByStatus("Recieved", "T3").OrderBy(r => r.F_Recipient).ToArray();
            Assert.AreEqual(2, received.Length);
            Assert.AreEqual("48600111222", received[0].F_Recipient);
            Assert.AreEqual("Dzień dobry", received[0].F_HtmlBody);
            Assert.AreEqual("48600111333", received[1].F_Recipient);
            Assert.AreEqual("Proszę o kontakt", received[1].F_HtmlBody);
            Assert.AreNotEqual(received[0].F_ServerMailID, received[1].F_ServerMailID);
        }

        [TestMethod, Timeout(60000)]
        public void WebSMS_T_RefusedNumberCancelsRowWithGatewayReason()
        {
            Profile("T4", "WebSMS_T", url + "/t", "1234", null, null, "M", "48500100214", null, smtp: true);
            // A refused recipient on this profile type is expected to end at Cancelled rather than
            // an error status, with the gateway's XML reply kept in F_SendReport.
            string id = Queue("T4", "Prepared", "12AB", null, "Zly numer");

            dtNL_Mails row = RunUntil(id, r => r.F_Status != "Prepared");

            Assert.AreEqual("Cancelled", row.F_Status);
            StringAssert.Contains(row.F_ErrorMessage, "Invalid recipient MSISDN: 12AB");
            StringAssert.Contains(row.F_SendReport, "<status>ERROR</status>");
        }

        // ---------------- gateway "T2" (clsWebSMS_T2; it has no receive) ----------------

        [TestMethod, Timeout(60000)]
        public void WebSMS_T2_SendMarksRowAcceptedWithMessageId()
        {
            // By position: SMTPServer is the /t2 base URL, POP3Server is the profile's number,
            // UserName is key-1, Password is N and FromEmail is service-1. The expected
            // from=0048500100221 and to=0048600111222 show both numbers sent with a 0048 prefix.
            Profile("T21", "WebSMS_T2", url + "/t2", "48500100221", null, "key-1", "N", "service-1", null, smtp: true);
            // WebSMS_T2 rows start at Wait.
            string id = Queue("T21", "Wait", "600111222", null, "Faktura 7/2024");

            dtNL_Mails row = RunUntil(id, r => r.F_Status != "Wait");

            Assert.AreEqual("Accepted", row.F_Status, row.F_ErrorMessage);
            string sent = Get(url + "/sent/" + row.F_ServerMailID);
            StringAssert.Contains(sent, "to=0048600111222\n");
            StringAssert.Contains(sent, "from=0048500100221\n");
            StringAssert.Contains(sent, "text=Faktura 7/2024\n");
        }

        [TestMethod, Timeout(60000)]
        public void WebSMS_T2_PlusPrefixedNumberSentWith00()
        {
            Profile("T25", "WebSMS_T2", url + "/t2", "48500100225", null, "key-1", "N", "service-1", null, smtp: true);
            // Expected at the gateway as 0048600111222, so the leading + is replaced by 00.
            string id = Queue("T25", "Wait", "+48600111222", null, "Faktura 8/2024");

            dtNL_Mails row = RunUntil(id, r => r.F_Status != "Wait");

            Assert.AreEqual("Accepted", row.F_Status, row.F_ErrorMessage);
            StringAssert.Contains(Get(url + "/sent/" + row.F_ServerMailID), "to=0048600111222\n");
        }

        [TestMethod, Timeout(60000)]
        public void WebSMS_T2_StatusMarksRowSent()
        {
            // The base URL ends in a slash here, unlike the other T2 profiles, and a display name
            // is set; the test expects that name as from= at the gateway.
            Profile("T22", "WebSMS_T2", url + "/t2/", "48500100222", null, "key-1", "T", "service-1", "Bramero", smtp: true, sqlJob: true);
            string id = Queue("T22", "Wait", "600111222", null, "Status T2");

            // With the status job on, the row goes from Wait through Accepted to SENT, whose
            // delivery report carries status="SENT".
            dtNL_Mails row = RunUntil(id, r => r.F_Status != "Wait" && r.F_Status != "Accepted");

            Assert.AreEqual("SENT", row.F_Status, row.F_ErrorMessage);
            StringAssert.Contains(row.F_DeliveryReport, "status=\"SENT\"");
            StringAssert.Contains(Get(url + "/sent/" + row.F_ServerMailID), "from=Bramero\n");
        }

        [TestMethod, Timeout(60000)]
        public void WebSMS_T2_RefusedNumberEndsInErrorWithGatewayReason()
        {
            Profile("T24", "WebSMS_T2", url + "/t2", "48500100224", null, "key-1", "N", "service-1", null, smtp: true);
            string id = Queue("T24", "Wait", "12AB", null, "Zly numer");

            dtNL_Mails row = RunUntil(id, r => r.F_Status != "Wait");

            Assert.AreEqual("Error", row.F_Status);
            Assert.AreEqual(2, row.F_ErrorCount);
            // The expected reason shows 12AB was sent as 004812AB, so the 0048 prefix is applied
            // before the gateway refuses the number.
            StringAssert.Contains(row.F_ErrorMessage, "Invalid msisdn 004812AB");
        }

        // ---------------- fixtures ----------------

        static void Profile(string id, string type, string smtpServer, string pop3Server, string sqlJobQuery, string userName, string password, string fromEmail, string displayName,
            bool smtp = false, bool pop3 = false, bool sqlJob = false)
        {
            // Parameters bind in order: @p0 id, @p1 type, @p2–@p4 the three enable flags, then the
            // seven text columns. The (object) cast lets ?? mix a string with DBNull.Value, so a
            // null text is stored as NULL.
            SqlStandIn.Sql("INSERT INTO NL_MailsProfiles (ProfileID, IsActive, ProfileType, CheckPeriod, CheckInterval, SMTPEnabled, POP3Enabled, EnabLeSQLJOB, SMTPServer, POP3Server, SQLJOBQuery, UserName, Password, FromEmail, DisplayName) " +
                "VALUES (@p0, 1, @p1, 'S', 1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11)",
                id, type, smtp, pop3, sqlJob, (object)smtpServer ?? DBNull.Value, (object)pop3Server ?? DBNull.Value, (object)sqlJobQuery ?? DBNull.Value,
                (object)userName ?? DBNull.Value, (object)password ?? DBNull.Value, (object)fromEmail ?? DBNull.Value, (object)displayName ?? DBNull.Value);
            // Links the profile to this machine's name.
            SqlStandIn.Sql("INSERT INTO NL_MailsProfilesComp (ProfileID, CompName) VALUES (@p0, @p1)", id, Environment.MachineName);
        }

        static string Queue(string profileId, string status, string recipient, string subject, string body)
        {
            string id = Guid.NewGuid().ToString();
            // isSMS is 1 on every row queued here; a null subject or body is stored as NULL.
            SqlStandIn.Sql("INSERT INTO NL_Mails (MailID, ProfileID, Status, isSMS, Recipient, Subject, HtmlBody, CREDATE) VALUES (@p0, @p1, @p2, 1, @p3, @p4, @p5, @p6)",
                id, profileId, status, recipient, (object)subject ?? DBNull.Value, (object)body ?? DBNull.Value, DateTime.Now);
            return id;
        }

        /// <summary>Runs the messenger until the row satisfies done (at most 20 s) and returns the row.</summary>
        static dtNL_Mails RunUntil(string mailId, Func<dtNL_Mails, bool> done)
        {
            Starter starter = new Starter();
            starter.Start();
            // Reads the row by id every 200 ms for about 20 s at most and returns without error on
            // timeout.
            WaitFor(() => done(dtNL_Mails.DB_GetByID(mailId)));
            starter.Stop();
            // Reads the row again after Stop, so the result includes anything written while the
            // Starter was stopping, not just what the last poll saw.
            return dtNL_Mails.DB_GetByID(mailId);
        }

        static void WaitFor(Func<bool> done)
        {
            // At most 100 polls 200 ms apart, about 20 s, which stays inside every test's 60 s
            // Timeout.
            for (int i = 0; i < 100 && !done(); i++) Thread.Sleep(200);
        }

        static string Get(string address)
        {
            // UTF-8 on both Get and Post keeps letters such as ę and ś in texts like "Dzień dobry"
            // intact in both directions.
            using (WebClient client = new WebClient { Encoding = Encoding.UTF8 }) return client.DownloadString(address);
        }

        static void Post(string address, string text)
        {
            using (WebClient client = new WebClient { Encoding = Encoding.UTF8 }) client.UploadString(address, text);
        }
    }
}
