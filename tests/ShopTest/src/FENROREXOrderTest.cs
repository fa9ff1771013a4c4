/*
 * Tests the FENROREXOrder receive profile against a local shop. One test runs three receive cycles
 * and checks three things: each order is stored once, each line is linked to its order row, and
 * the import time is saved. The other test starts a second shop with one line whose quantity
 * cannot be stored. It checks that no order is left without lines and that no start time is saved.
 * Cycles and LastCheck read the database state that the tests poll through Run before asserting.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Linq;
using Newtonsoft.Json.Linq;
using TestShared;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using static ShopTest.ShopHost;

namespace ShopTest
{
    /// <summary>
    /// FENROREXOrder (008): each receive cycle fetches the shop's ready and cancelled orders changed since
    /// the setting FENROREX.LastCheckDate (a month back at first), bulk-copies them with their lines into
    /// FENROREX_Order / FENROREX_OrderLine, and keeps the import time as the next start.
    /// </summary>
    [TestClass]
    public class FENROREXOrderTest
    {
        /// <summary>
        /// Switches the profiles off after every test so the next test's profile runs alone.
        /// </summary>
        [TestCleanup]
        public void Cleanup() { SwitchOffProfiles(); }

        /// <summary>
        /// One NL_Mails row whose MailID begins with get_ counts as one receive cycle of the
        /// profile.
        /// </summary>
        static int Cycles(string profileId) =>
            Query("SELECT MailID FROM NL_Mails WHERE ProfileID = @p0 AND MailID LIKE 'get_%'", profileId).Rows.Count;

        /// <summary>
        /// An empty result means no start time is kept, so the next cycle starts a month back
        /// again.
        /// </summary>
        static DataTable LastCheck() =>
            Query("SELECT SettingValue FROM SYSettings WHERE ModuleCode = 'FENROREX' AND KeyCode = 'FENROREX.LastCheckDate'");

        [TestMethod, Timeout(60000)]
        public void OrdersAreImportedWithTheirLinesOnce()
        {
            // Taken a second early, and compared below with a further second of slack, so a clock
            // tick between here and the import cannot fail the check.
            DateTime started = DateTime.Now.AddSeconds(-1);
            Profile("SHOP1", "FENROREXOrder", false, true, Password);

            // Three receive cycles: the first imports, the next two start from the saved import time.
            Run(() => LastCheck().Rows.Count > 0 && Cycles("SHOP1") >= 3);

            // Sorted by OrderSN, so row 0 is order 1001 and row 1 is order 1002, which the index
            // checks below rely on.
            DataTable orders = Query("SELECT OrderSN, Status, CustomerFullName, DeliveryCity FROM FENROREX_Order ORDER BY OrderSN");
            CollectionAssert.AreEqual(new[] { 1001, 1002 }, orders.Rows.Cast<DataRow>().Select(r => (int)r["OrderSN"]).ToArray(),
                "the ready and the cancelled order of the last month, each once");
            Assert.AreEqual("canceled", orders.Rows[1]["Status"]);
            Assert.AreEqual("Zalno sp. z o.o.", orders.Rows[0]["CustomerFullName"]);
            Assert.AreEqual("Kraków", orders.Rows[0]["DeliveryCity"]);

            // The LEFT JOIN keeps a line whose OrderID matches no order; its OfOrder is then null
            // and fails the equality check in the loop.
            DataTable lines = Query("SELECT l.OrderSN, l.ItemIndex, l.QTY, o.OrderSN AS OfOrder FROM FENROREX_OrderLine l "
                + "LEFT JOIN FENROREX_Order o ON o.OrderID = l.OrderID ORDER BY l.OrderSN, l.ItemIndex");
            Assert.AreEqual(3, lines.Rows.Count);
            foreach (DataRow line in lines.Rows)
                Assert.AreEqual(line["OrderSN"], line["OfOrder"], "a line belongs to its order row");
            Assert.AreEqual("KOS-01", lines.Rows[0]["ItemIndex"]);
            // QTY comes back as a decimal, so the expected value must be the decimal 2m, not the
            // integer 2.
            Assert.AreEqual(2m, (decimal)lines.Rows[0]["QTY"]);

            // The setting is stored as text and parsed back into a date here.
            Assert.IsTrue(Convert.ToDateTime(LastCheck().Rows[0][0]) >= started.AddSeconds(-1), "the import time is kept for the next run");
        }

        [TestMethod, Timeout(60000)]
        public void OrderWhoseLineCannotBeStoredLeavesNoOrderWithoutLines()
        {
            // A second shop: a normal order, and one whose quantity holds a scanned 18-digit shipping code,
            // too large for the line's QTY decimal(18,3).
            Process shop2 = StartShop(new JArray(
                Order("B-2001", 2001, "ready", DateTime.Now.AddDays(-1), Line(504, "SK-04", "Skarpety", 19.9, 3, "U")),
                Order("B-2002", 2002, "ready", DateTime.Now.AddDays(-1), Line(501, "KOS-01", "Koszula lniana", 129.99, 590123412345678901, "M"))),
                new JArray(), out string url);
            try
            {
                // Removes any start time left by an earlier test, so that no row afterwards means
                // this run saved none.
                SqlStandIn.Sql("DELETE FROM SYSettings WHERE ModuleCode = 'FENROREX' AND KeyCode = 'FENROREX.LastCheckDate'");
                // The extra url points this profile at the second shop process instead of the
                // default one.
                Profile("SHOP4", "FENROREXOrder", false, true, Password, url);

                // Two cycles show the failure repeating from the same start rather than passing on
                // a second try.
                Run(() => Cycles("SHOP4") >= 2);

                // Orders with no matching line rows are the ones the LEFT JOIN leaves with a null
                // OrderID; there must be none.
                Assert.AreEqual(0, Query("SELECT o.OrderSN FROM FENROREX_Order o LEFT JOIN FENROREX_OrderLine l ON l.OrderID = o.OrderID WHERE l.OrderID IS NULL").Rows.Count,
                    "the failed import keeps no order without its lines");
                Assert.AreEqual(0, LastCheck().Rows.Count, "the next run starts from the same time again");
                DataRow cycle = Query("SELECT Status, ErrorMessage FROM NL_Mails WHERE ProfileID = 'SHOP4' AND MailID LIKE 'get_%'").Rows[0];
                Assert.AreEqual("ERROR", cycle["Status"], "the failed fetch is reported on its row");
                Assert.AreNotEqual("", cycle["ErrorMessage"].ToString());
            }
            finally
            {
                // The shop is stopped first so it serves no further cycle while its rows are being
                // deleted.
                shop2.Kill();
                SqlStandIn.Sql("DELETE FROM FENROREX_Order WHERE OrderSN IN (2001, 2002)");
                SqlStandIn.Sql("DELETE FROM FENROREX_OrderLine WHERE OrderSN IN (2001, 2002)");
            }
        }
    }
}
