/*
 * Runs the messenger's and base library's data classes against one private SQL server. That server
 * is started for the whole assembly and loaded from the sql scripts. All tests share that
 * database. Each test therefore makes a fresh random profile ID or key and queries only by it, so
 * rows left by other tests never count.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using Bramero.Base.Configuration;
using Bramero.Base.Data;
using Bramero.Messenger.Data;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace MessengerTest
{
    /// <summary>
    /// The messenger's data classes (001) and the base data classes (016) against the SQL Server
    /// stand-in (a private one for this test assembly, with every */sql/*.sql loaded).
    /// </summary>
    [TestClass]
    public class MessengerDataTest
    {
        [AssemblyInitialize]
        public static void StartDatabase(TestContext context) { TestShared.SqlStandIn.Start(); }

        [AssemblyCleanup]
        public static void StopDatabase() { TestShared.SqlStandIn.Stop(); }

        /// <summary>
        /// "T" plus 12 hex digits of a new Guid, giving a 13-character ID that is unique per call.
        /// </summary>
        static string NewProfile() { return "T" + Guid.NewGuid().ToString("N").Substring(0, 12); }

        /// <summary>
        /// F_MailID starts empty; DB_Update returns the saved mail with the ID it was given, which
        /// later steps use.
        /// </summary>
        static dtNL_Mails Queue(string profileId, string serverMailId, DateTime created)
        {
            // Status.ToSend.ToString() is "ToSend", the string the status queries below filter on.
            return new dtNL_Mails { F_MailID = "", F_ProfileID = profileId, F_Status = dtNL_Mails.Status.ToSend.ToString(),
                F_Recipient = "someone@localhost", F_Subject = "test", F_ServerMailID = serverMailId, F_CREDATE = created }.DB_Update();
        }

        [TestMethod]
        public void NewMailGetsIdAndIsQueuedForItsProfileOnly()
        {
            string p1 = NewProfile(), p2 = NewProfile();
            dtNL_Mails saved = Queue(p1, null, DateTime.Now);

            Assert.IsFalse(string.IsNullOrEmpty(saved.F_MailID));
            dtNL_Mails[] own = dtNL_Mails.DB_GetByStatus("ToSend", p1);
            Assert.AreEqual(1, own.Length);
            Assert.AreEqual(saved.F_MailID, own[0].F_MailID);
            Assert.AreEqual("someone@localhost", own[0].F_Recipient);
            // The same status under another profile returns nothing, so the status query filters
            // by profile as well.
            Assert.AreEqual(0, dtNL_Mails.DB_GetByStatus("ToSend", p2).Length);
        }

        [TestMethod]
        public void RemovedMailIsGone()
        {
            dtNL_Mails saved = Queue(NewProfile(), null, DateTime.Now);
            Assert.IsNotNull(dtNL_Mails.DB_GetByID(saved.F_MailID));

            dtNL_Mails.DB_Remove(saved.F_MailID);

            Assert.IsNull(dtNL_Mails.DB_GetByID(saved.F_MailID));
        }

        [TestMethod]
        public void AttachmentLinkWithoutMailIsRejected()
        {
            // A null mail ID is refused by the database itself, which surfaces as SqlException.
            Assert.ThrowsException<SqlException>(() => dtNL_MailsAttach.DB_Update(null, Guid.NewGuid().ToString()));
        }

        [TestMethod]
        public void StoredFileComesBackWithContentThroughItsMail()
        {
            byte[] content = { 0, 1, 2, 250, 255, 10, 13 };
            dtSYFiles file = new dtSYFiles { F_FileID2 = "", F_FileName = "a.bin", F_FileSize = content.Length, F_img = content,
                F_TableName = "", F_Alt = "", F_ID = "", F_CreateDate = DateTime.Now, F_CREUSER = "VC.TEST" };
            // DB_Update2 fills F_FileID2, which the attachment link at 259 uses.
            file.DB_Update2();
            dtNL_Mails mail = Queue(NewProfile(), null, DateTime.Now);
            dtNL_MailsAttach.DB_Update(mail.F_MailID, file.F_FileID2);

            dtNL_MailsAttach[] links = dtNL_MailsAttach.DB_GetByMailID(mail.F_MailID);

            Assert.AreEqual(1, links.Length);
            dtSYFiles loaded = dtSYFiles.DB_GetByID2(links[0].F_FileID2);
            // The stored bytes must come back unchanged through the mail's attachment link.
            CollectionAssert.AreEqual(content, loaded.F_img);
            Assert.AreEqual("a.bin", loaded.F_FileName);
        }

        [TestMethod]
        public void LastServerIdQueryReadsNewestMailOfProfile()
        {
            // The parameterised form of clsWebSMS_T2.getLastServerMailID.
            string profile = NewProfile();
            // The two rows differ only in CREDATE, five minutes apart, so ORDER BY CREDATE DESC
            // with TOP 1 must return "newer".
            Queue(profile, "older", DateTime.Now.AddMinutes(-5));
            Queue(profile, "newer", DateTime.Now);

            using (SqlConnection conn = new SqlConnection(Configure.ConnectionStringMSSQL))
            using (SqlCommand cmd = new SqlCommand("SELECT TOP 1 ServerMailID FROM NL_Mails WITH (NOLOCK) WHERE Status = @Status AND ProfileID = @ProfileID ORDER BY CREDATE DESC", conn))
            {
                cmd.Parameters.AddWithValue("@Status", "ToSend");
                cmd.Parameters.AddWithValue("@ProfileID", profile);
                conn.Open();
                Assert.AreEqual("newer", cmd.ExecuteScalar());
            }
        }

        [TestMethod]
        public void SettingIsReadPerModuleWithDefaultWhenMissing()
        {
            string key = "TEST_" + Guid.NewGuid().ToString("N");
            // A key that is not stored yet returns the given default.
            Assert.AreEqual("def", dtSYSettings.GetValue(key, "def", "JPK"));

            dtSYSettings.SetValue(key, "https://127.0.0.1", "JPK");

            Assert.AreEqual("https://127.0.0.1", dtSYSettings.GetValue(key, "def", "JPK"));
            // Without the module argument the value stored under JPK is not found, so settings are
            // kept per module.
            Assert.AreEqual("def", dtSYSettings.GetValue(key, "def"));
            // SetValue records the type "String" for a string value.
            Assert.AreEqual("String", dtSYSettings.DB_GetByID(key, "JPK").F_Type);
        }
    }
}
