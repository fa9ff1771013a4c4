/*
 * Exercises the payment, audit, history and tracer data classes directly against the main SQL
 * database. Each test makes its own random keys, so rows from other tests or earlier runs never
 * match its queries. The payment tests build a service with three status mappings and one profile,
 * then add a transaction. Check imitates a status poll, while ToPoll lists the transactions the
 * polling query still returns. The remaining tests cover add, update, search and remove on the
 * audit configuration, audit rows, history and tracer tables.
 */
using System;
using System.Data;
using System.Linq;
using Bramero.Vision.Lib.Data;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace VisionLibTest
{
    /// <summary>
    /// Payments and the audit, history and tracer logs (004 Data) against the SQL stand-in
    /// (004_BrameroVisionLib/sql/40_VS_PayLogsData.sql).
    /// </summary>
    [TestClass]
    public class PayLogsDataTest
    {
        /// <summary>
        /// Ten hex characters from a GUID follow the prefix, which is enough to keep keys apart
        /// between runs.
        /// </summary>
        static string NewKey(string prefix) { return prefix + Guid.NewGuid().ToString("N").Substring(0, 10); }

        /// <summary>A service with one department profile and its provider status mappings (pending, paid).</summary>
        static dtVS_PayProfile NewServiceAndProfile(string serviceId)
        {
            dtVS_PayService.DB_Update(serviceId, "Przelewy", "https://pay.example.test");
            // Three mappings are set up. NEW with no second code maps to N, PENDING with WAIT maps
            // to W, and COMPLETED maps to P with the complete flag set, which makes it the only
            // final one.
            dtVS_PayStatus.DB_Update(null, serviceId, "NEW", null, "N", false, "Nowa");
            dtVS_PayStatus.DB_Update(null, serviceId, "PENDING", "WAIT", "W", false, "Oczekuje");
            dtVS_PayStatus.DB_Update(null, serviceId, "COMPLETED", null, "P", true, "Zapłacona");
            // A null first argument makes DB_Update create the profile. The MinValue dates are
            // filled in on save, as PaymentServiceAndDepartmentCredentialsAreKept checks for the
            // creation date.
            return dtVS_PayProfile.DB_Update(null, serviceId, "DEP1", "Sklep", NewKey("acc"), "sklep", "tajne", "1234",
                "sklep@example.test", DateTime.MinValue, "admin", DateTime.MinValue, null);
        }

        static dtVS_PayTran NewTran(dtVS_PayProfile profile, string tranId)
        {
            // The transaction starts as NEW with status N, not complete, for 123.45 PLN, and gets
            // its ID on save.
            return dtVS_PayTran.DB_Update(null, profile.F_ProfileID, tranId, "ORD-1", "NEW", null, "N", "DOC1", null, "admin",
                DateTime.MinValue, null, DateTime.MinValue, DateTime.MinValue, false, 0, null, "Zamówienie 1", 123.45m, "PLN", 0m, null, null);
        }

        static string[] ToPoll(string serviceId)
        {
            // These are the IDs the check-status query returns for the service, that is, the
            // transactions still to poll.
            return dtVS_PayTran.DBDT_GetCheckStatus(serviceId).Rows.Cast<DataRow>().Select(r => (string)r["ID"]).ToArray();
        }

        /// <summary>What a status check does with the provider's answer: map it, store it on the transaction, log it.</summary>
        static dtVS_PayStatus Check(string serviceId, string id, string status1, string status2)
        {
            // The mapping is looked up by both provider codes; a pair with no mapping gives null.
            dtVS_PayStatus st = dtVS_PayStatus.DB_GetByServiceStatus(serviceId, status1, status2);
            dtVS_PayTran t = dtVS_PayTran.DB_GetByID(id);
            t.F_TranStatus1 = status1;
            t.F_TranStatus2 = status2;
            // The provider codes and the check time are stored even when no mapping was found.
            t.F_LastCheckDate = DateTime.Now;
            // Only a mapped answer changes the transaction's own status and complete flag.
            // Otherwise both stay as they were and the transaction keeps being polled.
            if (st != null)
            {
                t.F_Status = st.F_Status;
                t.F_Complete = st.F_Complete;
            }
            t.DB_Update();
            // The log row is written after the update, so it copies the transaction as just saved.
            dtVS_PayTran_LOG.DB_Add(id, "robot", "Sprawdzenie: " + status1);
            return st;
        }

        [TestMethod]
        public void PaymentServiceAndDepartmentCredentialsAreKept()
        {
            string svc = NewKey("S");
            dtVS_PayService s = dtVS_PayService.DB_Update(svc, "Przelewy", "https://pay.example.test");
            Assert.AreEqual(svc, s.F_ServiceID);
            // A null ID makes DB_Update generate one.
            dtVS_PayService generated = dtVS_PayService.DB_Update(null, "Inna", null);
            Assert.IsFalse(string.IsNullOrEmpty(generated.F_ServiceID));
            Assert.AreEqual("Inna", dtVS_PayService.DB_GetByID(generated.F_ServiceID).F_ServiceName);

            string acc = NewKey("acc");
            dtVS_PayProfile p = dtVS_PayProfile.DB_Update(null, svc, "DEP1", "Sklep", acc, "sklep", "tajne", "1234",
                "sklep@example.test", DateTime.MinValue, "admin", DateTime.MinValue, null);
            dtVS_PayProfile found = dtVS_PayProfile.DB_GetByServiceIDAccessID(svc, acc);
            Assert.AreEqual(p.F_ProfileID, found.F_ProfileID);
            Assert.AreEqual("DEP1", found.F_DepartmentID);
            Assert.AreEqual("tajne", found.F_AccessPassword);
            // The creation date is set on create even though MinValue was passed in.
            Assert.AreNotEqual(DateTime.MinValue, found.F_CREDATE);

            found.F_AccessPassword = "nowe";
            found.F_UPDUSER = "admin2";
            found.DB_Update();
            dtVS_PayProfile changed = dtVS_PayProfile.DB_GetByID(p.F_ProfileID);
            Assert.AreEqual("nowe", changed.F_AccessPassword);
            // The update keeps the original creation date.
            Assert.AreEqual(found.F_CREDATE, changed.F_CREDATE);
            // A search with only the service ID set finds the single profile.
            Assert.AreEqual(1, dtVS_PayProfile.DB_Search(null, svc, null, null, null, null, null, null, null, DateTime.MinValue, null, DateTime.MinValue, null).Length);

            dtVS_PayProfile.DB_Remove(p.F_ProfileID);
            // Removing the profile leaves its service in place.
            Assert.IsNull(dtVS_PayProfile.DB_GetByServiceIDAccessID(svc, acc));
            Assert.IsTrue(dtVS_PayService.DB_Get().Any(x => x.F_ServiceID == svc));
        }

        [TestMethod]
        public void TransactionIsPolledUntilItsProviderStatusMapsToAFinalOne()
        {
            string svc = NewKey("S");
            dtVS_PayProfile profile = NewServiceAndProfile(svc);
            string tranId = NewKey("T");
            dtVS_PayTran t = NewTran(profile, tranId);
            Assert.IsFalse(string.IsNullOrEmpty(t.F_ID));
            // A new, incomplete transaction is the only one the poll returns for this fresh
            // service.
            CollectionAssert.AreEqual(new[] { t.F_ID }, ToPoll(svc));
            DataRow row = dtVS_PayTran.DBDT_GetCheckStatus(svc).Rows[0];
            // The poll row also carries the profile's access ID and the service's host.
            Assert.AreEqual(profile.F_AccessID, row["AccessID"]);
            Assert.AreEqual("https://pay.example.test", row["Host"]);

            // PENDING with WAIT maps to W, which is not complete, so the transaction is still
            // polled.
            dtVS_PayStatus pending = Check(svc, t.F_ID, "PENDING", "WAIT");
            Assert.AreEqual("W", pending.F_Status);
            Assert.IsFalse(pending.F_Complete);
            CollectionAssert.AreEqual(new[] { t.F_ID }, ToPoll(svc));

            // COMPLETED with no second code maps to a complete status, so the poll list becomes
            // empty.
            dtVS_PayStatus paid = Check(svc, t.F_ID, "COMPLETED", null);
            Assert.IsTrue(paid.F_Complete);
            Assert.AreEqual(0, ToPoll(svc).Length);

            dtVS_PayTran done = dtVS_PayTran.DB_GetByServiceIDTranID(svc, tranId);
            Assert.AreEqual(t.F_ID, done.F_ID);
            Assert.AreEqual("P", done.F_Status);
            Assert.IsTrue(done.F_Complete);
            Assert.AreEqual(123.45m, done.F_Amount);
            Assert.AreNotEqual(DateTime.MinValue, done.F_LastCheckDate);
            // Lookup by transaction ID is scoped to the service, so another service ID finds
            // nothing.
            Assert.IsNull(dtVS_PayTran.DB_GetByServiceIDTranID(NewKey("S"), tranId));
        }

        [TestMethod]
        public void TransactionLogKeepsASnapshotPerCheck()
        {
            string svc = NewKey("S");
            dtVS_PayTran t = NewTran(NewServiceAndProfile(svc), NewKey("T"));

            // DB_Add copies the transaction's current fields into a log row under a new ID_LOG,
            // together with the given user and text.
            dtVS_PayTran_LOG created = dtVS_PayTran_LOG.DB_Add(t.F_ID, "admin", "Utworzona");
            Assert.AreEqual(t.F_ID, created.F_ID);
            Assert.AreEqual("N", created.F_Status);
            Assert.AreEqual("admin", created.F_CREUSER_LOG);
            Assert.AreEqual("Utworzona", created.F_DESC_LOG);
            Assert.AreNotEqual(DateTime.MinValue, created.F_CREDATE_LOG);
            Check(svc, t.F_ID, "COMPLETED", null);

            // The search returns one row, the one Check wrote with status P. The first row, read
            // back by its ID_LOG, still shows N, so each log row keeps the state of its own
            // moment.
            dtVS_PayTran_LOG[] log = dtVS_PayTran_LOG.DB_Search(null, t.F_ID, null, null, null, null, null, null, null, null, null,
                DateTime.MinValue, null, DateTime.MinValue, DateTime.MinValue, true, null, DateTime.MinValue, null, 0, null, null, 0m, null, 0m, null, null);
            Assert.AreEqual(1, log.Length);
            Assert.AreEqual("P", log[0].F_Status);
            Assert.AreEqual("robot", log[0].F_CREUSER_LOG);
            Assert.AreEqual("N", dtVS_PayTran_LOG.DB_GetByID(created.F_ID_LOG).F_Status);
        }

        [TestMethod]
        public void UnknownProviderStatusLeavesTheTransactionToPoll()
        {
            string svc = NewKey("S");
            dtVS_PayTran t = NewTran(NewServiceAndProfile(svc), NewKey("T"));

            // PENDING with OTHER has no mapping, so Check returns null. Status stays N, while the
            // raw codes are still stored.
            Assert.IsNull(Check(svc, t.F_ID, "PENDING", "OTHER"));
            // Mappings belong to a service: a known pair under an unknown service ID is not found.
            Assert.IsNull(dtVS_PayStatus.DB_GetByServiceStatus(NewKey("S"), "COMPLETED", null));
            CollectionAssert.AreEqual(new[] { t.F_ID }, ToPoll(svc));
            dtVS_PayTran kept = dtVS_PayTran.DB_GetByID(t.F_ID);
            Assert.AreEqual("N", kept.F_Status);
            Assert.AreEqual("OTHER", kept.F_TranStatus2);
            // Adding a log row for a transaction ID that does not exist gives null instead of a
            // row.
            Assert.IsNull(dtVS_PayTran_LOG.DB_Add(NewKey("missing"), "robot", "brak"));
        }

        [TestMethod]
        public void AuditConfigurationAndAuditRows()
        {
            string table = NewKey("TB");
            // DB_Update by table and field name creates or updates one config row. Disabling Name
            // keeps it out of the enabled list, and enabling it again brings the count to two.
            dtVS_AuditConfig cfg = dtVS_AuditConfig.DB_Update(table, "City", true);
            Assert.AreEqual(table, cfg.F_TableName);
            Assert.AreEqual("City", cfg.F_FieldName);
            dtVS_AuditConfig.DB_Update(table, "Name", false);
            CollectionAssert.AreEqual(new[] { "City" }, dtVS_AuditConfig.DB_GetEnableByTableName(table).Select(c => c.F_FieldName).ToArray());
            dtVS_AuditConfig.DB_Update(table, "Name", true);
            Assert.AreEqual(2, dtVS_AuditConfig.DB_GetEnableByTableName(table).Length);
            Assert.IsTrue(dtVS_AuditConfig.DB_GetByID("Name", table).F_EnableAudit);

            // The first two audit rows belong to row 7 and the third to row 8, which is saved with
            // no date.
            dtVS_Audit a1 = dtVS_Audit.DB_Update(null, table, "City", "7", "admin", new DateTime(2026, 3, 10, 12, 0, 0), "Kraków", "Warszawa");
            dtVS_Audit.DB_Update(null, table, "Name", "7", "admin", new DateTime(2026, 3, 20, 8, 30, 0), "Anna", "Anna Nowak");
            dtVS_Audit.DB_Update(null, table, "City", "8", "admin", DateTime.MinValue, null, "Gdańsk");
            Assert.IsFalse(string.IsNullOrEmpty(a1.F_AuditID));
            Assert.AreEqual("Warszawa", dtVS_Audit.DB_GetByID(a1.F_AuditID).F_NewValue);

            // The month range holds both row 7 entries and returns Name before City, so the
            // later-dated change comes first.
            dtVS_Audit[] row7 = dtVS_Audit.DB_GetByRowID(table, null, "7", "2026-03-01", "2026-03-31");
            CollectionAssert.AreEqual(new[] { "Name", "City" }, row7.Select(a => a.F_FieldName).ToArray());
            // The narrower range holds only the City change, whose old value is checked.
            dtVS_Audit[] march10 = dtVS_Audit.DB_GetByRowID(table, null, "7", "2026-03-10 00:00:00", "2026-03-15 00:00:00");
            Assert.AreEqual("Kraków", march10.Single().F_OldValue);
            // DB_GetRows by table and field counts the City rows of both row IDs.
            Assert.AreEqual(2, dtVS_Audit.DB_GetRows(table, "City").Rows.Count);
            // The row saved with MinValue gets a real date on insert.
            Assert.AreNotEqual(DateTime.MinValue, dtVS_Audit.DB_Search(null, table, null, "8", null, DateTime.MinValue, null, null).Single().F_DateWhen);

            // After removal by table name, no enabled field is listed for the table.
            dtVS_AuditConfig.DB_RemoveByTableName(table);
            Assert.AreEqual(0, dtVS_AuditConfig.DB_GetEnableByTableName(table).Length);
        }

        [TestMethod]
        public void HistoryRowsKeepTheVisitsOfAUser()
        {
            string user = NewKey("u");
            // Two visits by the same user; the second is added later and has no event source.
            dtVS_History.DB_Add(user, "DEP1", "/Form.aspx?FormID=DEMO_CONTACTS", "GET", "menu");
            dtVS_History.DB_Add(user, "DEP1", "/Form.aspx?FormID=DEMO_CONTACTS_TL", "POST", null);

            // The visits come back newest first, so index 0 is the second visit.
            dtVS_History[] last = dtVS_History.DB_GetLastForUserID(user, "VISION");
            Assert.AreEqual(2, last.Length);
            Assert.AreEqual("/Form.aspx?FormID=DEMO_CONTACTS_TL", last[0].F_Url);
            Assert.AreEqual("DEP1", last[1].F_DepartmentID);
            Assert.AreEqual("menu", last[1].F_EventSource);
            Assert.AreNotEqual(DateTime.MinValue, last[0].F_Date);

            // ID 0 creates a new row, which comes back with a positive generated ID.
            dtVS_History h = dtVS_History.DB_Update(0, user, "/Start.aspx", DateTime.MinValue, "login", "GET", "DEP2");
            Assert.IsTrue(h.F_ID > 0);
            Assert.AreEqual("DEP2", dtVS_History.DB_GetByID(h.F_ID).F_DepartmentID);
            // A search by user finds both DB_Add visits plus the DB_Update row.
            Assert.AreEqual(3, dtVS_History.DB_Search(0, user, null, DateTime.MinValue, null, null, null).Length);
            dtVS_History.DB_Remove(h.F_ID);
            Assert.IsNull(dtVS_History.DB_GetByID(h.F_ID));
        }

        [TestMethod]
        public void TracerRowsAreWrittenAndFound()
        {
            string trace = NewKey("trace");
            // DB_Add stores the user and the object text and sets the creation date.
            dtVS_Tracer.DB_Add(trace, "admin", "<myObject FormID=\"DEMO_CONTACTS\"/>");
            dtVS_Tracer added = dtVS_Tracer.DB_Search(0, trace, null, null, DateTime.MinValue).Single();
            Assert.AreEqual("admin", added.F_UserID);
            Assert.AreEqual("<myObject FormID=\"DEMO_CONTACTS\"/>", added.F_myObject);
            Assert.AreNotEqual(DateTime.MinValue, added.F_CREDATE);

            // ID 0 inserts a second row under the same trace key, with a greater ID.
            dtVS_Tracer t = dtVS_Tracer.DB_Update(0, trace, "admin2", "drugi", DateTime.MinValue);
            Assert.IsTrue(t.F_ID > added.F_ID);
            added.F_myObject = "zmieniony";
            // Updating an existing row keeps its ID and changes the text in place.
            Assert.AreEqual(added.F_ID, added.DB_Update().F_ID);
            Assert.AreEqual("zmieniony", dtVS_Tracer.DB_GetByID(added.F_ID).F_myObject);
            Assert.AreEqual(2, dtVS_Tracer.DB_Search(0, trace, null, null, DateTime.MinValue).Length);
            dtVS_Tracer.DB_Remove(t.F_ID);
            // After the second row is removed, only the first remains for the trace key.
            Assert.AreEqual(added.F_ID, dtVS_Tracer.DB_Search(0, trace, null, null, DateTime.MinValue).Single().F_ID);
        }
    }
}
