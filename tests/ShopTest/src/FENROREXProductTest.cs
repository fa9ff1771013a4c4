/*
 * Tests the FENROREXProduct profile against a shop host; Profile, Queue, Run, Query, ShopState and
 * Password come from ShopHost. Helpers insert items into AR_Item together with their FENROREX_Item
 * queue rows, their sizes and their pictures. A queued mail then triggers one export cycle. The
 * tests compare the shop's recorded state with the item rows, and check what stays queued, after a
 * good and after a refused login.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using Bramero.Messenger.Data;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Newtonsoft.Json.Linq;
using TestShared;
using static ShopTest.ShopHost;

namespace ShopTest
{
    /// <summary>
    /// FENROREXProduct (009): a queued row triggers the export of the items waiting in FENROREX_Item
    /// (product update, then its pictures) and the deletion of one withdrawn item from the shop; the row
    /// is marked Odeslany. An item lacking required data (e.g. its shop category) stays queued.
    /// </summary>
    [TestClass]
    public class FENROREXProductTest
    {
        /// <summary>
        /// Profiles are switched off after each test so the next test starts with only its own.
        /// </summary>
        [TestCleanup]
        public void Cleanup() { SwitchOffProfiles(); }

        /// <summary>
        /// Fixed product data. A null category is stored as DBNull, giving an item the exporter
        /// must leave queued. The FENROREX_Item row is what queues the item for export.
        /// </summary>
        static void Item(string itemId, string index, string name, int? category)
        {
            SqlStandIn.Sql("INSERT INTO AR_Item (ItemID, ItemIndex, ItemName, Description, PKWIU, ItemPrice, PriceWholesale, PriceSuggest, ManufacturerName, "
                + "ItemGroupID, SizeGroupID, UOM, FENROREXCategoryID, ColorID, Season, UPDDATE) "
                + "VALUES (@p0, @p1, @p2, 'Len 100%', '14.13.21', 129.99, 99, 139, 'Zalno', 'Koszule', 3, 1, @p3, 7, 'Lato', @p4)",
                itemId, index, name, (object)category ?? DBNull.Value, DateTime.Now);
            SqlStandIn.Sql("INSERT INTO FENROREX_Item (ItemID, ChangeDate) VALUES (@p0, @p1)", itemId, DateTime.Now);
        }

        static void Version(string versionId, string itemId, string size, decimal qty)
        {
            // Parameters: @p2 is the version ID reused as its name, and the size value fills both
            // Size and SizeID.
            SqlStandIn.Sql("INSERT INTO AR_ItemVersion (ItemVersionID, ItemID, ItemVersionName, Size, SizeID, Ean, ItemPrice, ItemPriceCurrency, PriceWholesale, PricePurchasePLN, QTY) "
                + "VALUES (@p0, @p1, @p2, @p3, @p3, '5900000000011', 129.99, 'PLN', 99, 60, @p4)", versionId, itemId, versionId, size, qty);
        }

        static void Picture(string id, string itemId, int ord, bool isDefault, byte[] img)
        {
            SqlStandIn.Sql("INSERT INTO AR_ItemIMG (ItemIMGID, ItemID, Ord, IsDefault, img) VALUES (@p0, @p1, @p2, @p3, @p4)", id, itemId, ord, isDefault, img);
        }

        /// <summary>
        /// Returns the raw cell: an int once the shop has assigned an ID, DBNull when the item has
        /// none.
        /// </summary>
        static object ShopId(string itemId) => Query("SELECT FENROREX_ItemID FROM AR_Item WHERE ItemID = @p0", itemId).Rows[0][0];

        /// <summary>
        /// Item IDs still waiting in the export queue.
        /// </summary>
        static string[] Queued() => Query("SELECT ItemID FROM FENROREX_Item").Rows.Cast<DataRow>().Select(r => (string)r[0]).ToArray();

        [TestMethod, Timeout(60000)]
        public void QueuedItemGoesWithPicturesAndWithdrawnOneIsDeleted()
        {
            Item("IT1", "KOS-01", "Koszula lniana", 15);
            Version("IT1-L", "IT1", "L", 3);
            Version("IT1-M", "IT1", "M", 5);
            Picture("IT1-1", "IT1", 1, true, new byte[] { 1, 2, 3 });
            Picture("IT1-2", "IT1", 2, false, new byte[] { 4, 5, 6 });
            Item("IT3", "BLZ-03", "Bluzka", null);
            // IT2 already has shop ID 900 and is withdrawn. It has no queue row, yet its deletion
            // is still expected.
            SqlStandIn.Sql("INSERT INTO AR_Item (ItemID, ItemIndex, ItemName, FENROREX_ItemID, Withdrawn, UPDDATE) VALUES ('IT2', 'OLD-900', 'Wycofana', 900, 1, @p0)", DateTime.Now);
            Profile("SHOP2", "FENROREXProduct", true, false, Password);
            string mailId = Queue("SHOP2");

            Run(() => dtNL_Mails.DB_GetByID(mailId).F_Status != "Qued");

            dtNL_Mails mail = dtNL_Mails.DB_GetByID(mailId);
            Assert.AreEqual("Odeslany", mail.F_Status, mail.F_ErrorMessage);
            Assert.IsInstanceOfType(ShopId("IT1"), typeof(int), "the shop's product id is kept on the item");
            JObject shop = ShopState();
            // The shop keeps products keyed by the ID it assigned, as a string.
            JObject product = (JObject)shop["products"][ShopId("IT1").ToString()];
            Assert.AreEqual("KOS-01", (string)product["productDisplayedCode"]);
            Assert.AreEqual("Koszula lniana", (string)product["productNames"]["productNamesLangData"][0]["productName"]);
            CollectionAssert.AreEqual(new[] { "L", "M" }, product["productSizes"].Select(s => (string)s["sizeId"]).ToArray());
            // Sizes are kept in insertion order L, M; index 1 is M, so its quantity is 5.
            Assert.AreEqual(5m, (decimal)product["productSizes"][1]["productStocksData"]["productStocksQuantities"][0]["productSizeQuantity"]);
            // Both pictures are sent in Ord order; only the IsDefault one becomes the icon.
            CollectionAssert.AreEqual(new[] { "AQID", "BAUG" }, product["productImages"].Select(i => (string)i["productImageSource"]).ToArray());
            CollectionAssert.AreEqual(new[] { "AQID" }, product["productIcons"].Select(i => (string)i["productIconSource"]).ToArray(), "the default picture is the icon");
            // IT1 left the queue after its export, while IT3 stays because it has no shop
            // category.
            CollectionAssert.AreEqual(new[] { "IT3" }, Queued(), "the item without a shop category waits");
            Assert.IsFalse(shop["products"].Children<JProperty>().Any(p => (string)p.Value["productDisplayedCode"] == "BLZ-03"));
            CollectionAssert.Contains(shop["deleted"].Select(d => (int)d).ToArray(), 900);
            // Deleting IT2 from the shop also clears its stored shop ID.
            Assert.AreEqual(DBNull.Value, ShopId("IT2"), "the withdrawn item is no longer in the shop");
        }

        [TestMethod, Timeout(60000)]
        public void WrongShopPasswordIsRefusedAndLogged()
        {
            Item("IT9", "SZ-09", "Szalik", 15);
            Version("IT9-U", "IT9", "U", 1);
            // The wrong password makes the shop refuse the login.
            Profile("SHOP3", "FENROREXProduct", true, false, "zle");
            string mailId = Queue("SHOP3");
            string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Bramero.Messenger.Man.log");
            // The log's current length marks where this test's output begins.
            long from = File.Exists(log) ? new FileInfo(log).Length : 0;

            Run(() => dtNL_Mails.DB_GetByID(mailId).F_ErrorCount > 0);

            dtNL_Mails mail = dtNL_Mails.DB_GetByID(mailId);
            StringAssert.Contains(mail.F_ErrorMessage, "Authentication failed");
            // The mail stays Qued with an error counted, and the item is neither exported nor
            // given a shop ID.
            Assert.AreEqual("Qued", mail.F_Status, "tried again on the next cycle");
            StringAssert.Contains(Written(log, from), "Authentication failed: wrong login or key");
            CollectionAssert.Contains(Queued(), "IT9");
            Assert.AreEqual(DBNull.Value, ShopId("IT9"));
        }

        static string Written(string log, long from)
        {
            // FileShare.ReadWrite lets the log be read while the program still has it open for
            // writing.
            using (FileStream fs = new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                // If the log is now shorter than the saved offset, reading starts at its end
                // instead of past it.
                fs.Position = Math.Min(from, fs.Length);
                return new StreamReader(fs).ReadToEnd();
            }
        }
    }
}
