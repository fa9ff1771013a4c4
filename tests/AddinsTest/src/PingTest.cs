/*
 * Checks the Ping add-in through AddinHost. A send profile pings the host in a queued row's
 * subject and records the outcome on that row. A get profile pings its POP3Server, stores a
 * received row and runs the SQL held in DisplayName. Each test waits on the Starter through Run,
 * and TestCleanup switches all profiles off.
 */
using System.Linq;
using Bramero.Messenger.Data;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using static AddinsTest.AddinHost;

namespace AddinsTest
{
    /// <summary>
    /// Ping (011): pings the row's subject (send) or the profile's POP3Server (get) with ICMP echo
    /// (as root Mono sends it itself), here 127.0.0.1.
    /// </summary>
    [TestClass]
    public class PingTest
    {
        [TestCleanup]
        public void Cleanup() { SwitchOffProfiles(); }

        [TestMethod, Timeout(60000)]
        public void SendPingsSubjectAndStoresReply()
        {
            Profile("PING1", "Ping", true, "ping");
            string mailId = Queue("PING1", "", "127.0.0.1");

            Run(() => dtNL_Mails.DB_GetByID(mailId).F_Status != "Qued");

            dtNL_Mails mail = dtNL_Mails.DB_GetByID(mailId);
            // This add-in writes lower-case statuses (sent, delivered, delivery_error), unlike
            // CheckWWW's Sent and Delivered.
            Assert.AreEqual("sent", mail.F_Status, mail.F_ErrorMessage);
            StringAssert.Contains(mail.F_DeliveryReport, "Status:Success");
            StringAssert.Contains(mail.F_DeliveryReport, "Address: 127.0.0.1");
        }

        [TestMethod, Timeout(60000)]
        public void GetPingsHostAndRunsProfileSql()
        {
            // The profile's DisplayName holds the SQL run after each check, with @MailID and @ProfileID.
            Profile("PING2", "Ping", false, null, true, "127.0.0.1",
                displayName: "UPDATE NL_MailsProfiles SET FooterText = @MailID WHERE ProfileID = @ProfileID");

            Run(() => Received("PING2").Any(m => m.F_Status == "delivered"));

            dtNL_Mails got = Received("PING2").First(m => m.F_Status == "delivered");
            Assert.AreEqual("127.0.0.1", got.F_Subject);
            StringAssert.Contains(got.F_DeliveryReport, "Status:Success");
            // The profile SQL wrote the checked row's MailID into FooterText. Finding that ID
            // among PING2's received rows shows that @MailID and @ProfileID were bound to the
            // stored row.
            string checkedId = (string)Scalar("SELECT FooterText FROM NL_MailsProfiles WHERE ProfileID = @p0", "PING2");
            Assert.IsTrue(Received("PING2").Any(m => m.F_MailID == checkedId), checkedId);
        }

        [TestMethod, Timeout(60000)]
        public void UnreachableAddressIsRecordedAsErrorOnRow()
        {
            Profile("PING3", "Ping", true, "ping");
            // The .invalid top-level domain is reserved and never resolves, so the ping fails on
            // name lookup.
            string mailId = Queue("PING3", "", "nie-ma-takiego-hosta.invalid");

            Run(() => dtNL_Mails.DB_GetByID(mailId).F_Status != "Qued");

            dtNL_Mails mail = dtNL_Mails.DB_GetByID(mailId);
            Assert.AreEqual("delivery_error", mail.F_Status);
            // The status leaves Qued on the first failure, so Run stops after one attempt and
            // ErrorCount is 1.
            Assert.AreEqual(1, mail.F_ErrorCount);
            Assert.IsFalse(string.IsNullOrEmpty(mail.F_ErrorMessage));
        }
    }
}
