/*
 * Starts the SQL database through SqlStandIn and a separate shop process for the whole test
 * assembly, and stops both at assembly cleanup. Order and Line build the JSON order records that
 * go into the shop's seed. StartShop writes that seed to a temp file, launches the shop DLL with
 * dotnet on a free port and blocks until the process prints "ready". Profile and Queue insert
 * NL_MailsProfiles, NL_MailsProfilesComp and NL_Mails rows for the messenger to act on. Run drives
 * a Starter while polling a condition, and ShopState and Query read back the shop's and the
 * database's contents for assertions.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Bramero.Messenger.Data;
using Bramero.Messenger.Lib;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Newtonsoft.Json.Linq;
using TestShared;

namespace ShopTest
{
    /// <summary>
    /// The shop add-ins FENROREXOrder (008) and FENROREXProduct (009) run from the messenger's start on a
    /// private SQL stand-in, against the shop stand-in (stubs/ShopApi) on loopback: login "sklep",
    /// password "tajne", seeded with the orders below and the shop's product 900.
    /// </summary>
    [TestClass]
    public class ShopHost
    {
        /// <summary>
        /// Passed to the shop on its command line and written as UserName into every profile that
        /// Profile creates. Profile takes its password separately, so a caller can give one that
        /// does not match the shop's.
        /// </summary>
        public const string Login = "sklep", Password = "tajne";
        /// <summary>
        /// Process started in Start and killed in Stop; shops a test starts itself through
        /// StartShop are killed by that test.
        /// </summary>
        static Process shop;
        public static string ShopUrl;

        [AssemblyInitialize]
        public static void Start(TestContext context)
        {
            SqlStandIn.Start();
            // The seed orders cover the statuses ready, canceled and new, and include A-0900,
            // modified two months back while the others are one or two days old. Every time is
            // taken relative to DateTime.Now at assembly start. The product list holds one shop
            // product, id 900, with displayed code OLD-900.
            shop = StartShop(new JArray(
                Order("A-1001", 1001, "ready", DateTime.Now.AddDays(-1), Line(501, "KOS-01", "Koszula lniana", 129.99, 2, "M"), Line(502, "SP-02", "Spodnie", 199.5, 1, "L")),
                Order("A-1002", 1002, "canceled", DateTime.Now.AddDays(-2), Line(501, "KOS-01", "Koszula lniana", 129.99, 1, "L")),
                Order("A-1003", 1003, "new", DateTime.Now.AddDays(-1), Line(503, "CZ-03", "Czapka", 49, 1, "U")),
                Order("A-0900", 900, "ready", DateTime.Now.AddMonths(-2), Line(503, "CZ-03", "Czapka", 49, 1, "U"))),
                new JArray(new JObject { ["productId"] = 900, ["productDisplayedCode"] = "OLD-900" }), out ShopUrl);
        }

        /// <summary>Starts a shop stand-in seeded with these orders and products; gives its address, the caller kills it.</summary>
        public static Process StartShop(JArray orders, JArray products, out string url)
        {
            // Prefers a Release build over a Debug one under Root/stubs/ShopApi/bin;
            // FirstOrDefault(File.Exists) yields null when neither file exists.
            string dll = new[] { "Release", "Debug" }.Select(c => Path.Combine(SqlStandIn.Root, "stubs", "ShopApi", "bin", c, "ShopApi.dll")).FirstOrDefault(File.Exists);
            if (dll == null) throw new FileNotFoundException("build stubs/ShopApi first");
            // A new GUID in the file name gives every started shop its own seed file, so shops
            // started in the same run do not overwrite each other's seed.
            string seed = Path.Combine(Path.GetTempPath(), "shop_seed_" + Guid.NewGuid().ToString("N") + ".json");
            File.WriteAllText(seed, new JObject { ["orders"] = orders, ["products"] = products }.ToString());
            int port = SqlStandIn.FreePort();
            // Arguments in order are the quoted DLL path, port, login, password and quoted seed
            // path; the quotes keep paths with spaces whole. Stdout is redirected so the loop
            // below can read the readiness line.
            Process p = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" " + port + " " + Login + " " + Password + " \"" + seed + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
            // Starts from an empty string, so the first ReadLine happens only after the first
            // check. A null line means stdout closed before "ready" arrived, so the start fails
            // instead of waiting forever.
            for (string line = ""; line != "ready"; line = p.StandardOutput.ReadLine())
                if (line == null) throw new InvalidOperationException("the shop stand-in did not start");
            url = "http://127.0.0.1:" + port;
            return p;
        }

        [AssemblyCleanup]
        public static void Stop()
        {
            if (shop != null && !shop.HasExited) shop.Kill();
            SqlStandIn.Stop();
        }

        /// <summary>
        /// The modified value is written both as modified and as order_details.order_time. The
        /// lines become order_details.products in the order given. The payment figures, addresses
        /// and client data are the same for every order, whatever its lines.
        /// </summary>
        public static JObject Order(string id, int sn, string status, DateTime modified, params JObject[] lines)
        {
            // The invariant culture keeps the date and time separators fixed whatever the
            // machine's culture is.
            string when = modified.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            JObject address = new JObject
            {
                ["additional"] = "", ["city"] = "Kraków", ["country"] = "Polska", ["country_code"] = "PL", ["firstname"] = "Jan", ["lastname"] = "Kowalski",
                ["phone_cellular"] = "500100200", ["phone_landline"] = "", ["province"] = "małopolskie", ["province_code"] = "12", ["street"] = "Długa 1", ["zip_code"] = "31-001"
            };
            // The copy keeps firm and nip off the delivery address, which is the same object
            // placed under delivery_address below.
            JObject billing = (JObject)address.DeepClone();
            billing["firm"] = "Zalno sp. z o.o.";
            billing["nip"] = "6762000000";
            return new JObject
            {
                ["id"] = id, ["sn"] = sn, ["wholesale"] = false, ["bridge_note"] = "", ["modified"] = when,
                ["order_details"] = new JObject
                {
                    ["status"] = status, ["confirmation"] = "none", ["order_time"] = when, ["client_note"] = "", ["stock"] = 1,
                    ["payments"] = new JObject
                    {
                        ["payment_type"] = "prepaid", ["rebate_percent"] = 0,
                        ["base_currency"] = new JObject { ["currency"] = "PLN" },
                        ["order_currency"] = new JObject { ["currency"] = "PLN", ["currency_scale"] = 1, ["currency_panel_rate"] = 1, ["products_cost"] = 100, ["delivery_cost"] = 15.5, ["payform_cost"] = 0, ["insurance_cost"] = 0 }
                    },
                    ["order_source"] = new JObject { ["type"] = "shop" },
                    ["dispatch"] = new JObject { ["delivery_number"] = 0, ["delivery_weight"] = 800 },
                    ["products"] = new JArray(lines)
                },
                ["client"] = new JObject
                {
                    ["account"] = new JObject { ["client_number"] = 77, ["email"] = "jan@example.com", ["phone1"] = "500100200", ["phone2"] = "" },
                    ["billing_address"] = billing,
                    ["delivery_address"] = address
                }
            };
        }

        /// <summary>
        /// order_price is the gross price, and order_price_net is that price divided by 1.23,
        /// matching vat 23, then rounded to cents: 129.99 / 1.23 = 105.683… becomes 105.68, and 49
        /// becomes 39.84. size is also written as version_name.
        /// </summary>
        public static JObject Line(int productId, string code, string name, double price, double quantity, string size)
        {
            return new JObject
            {
                ["id"] = productId, ["code"] = code, ["name"] = name, ["order_price"] = price, ["order_price_net"] = Math.Round(price / 1.23, 2), ["vat"] = 23,
                ["vat_free"] = "n", ["quantity"] = quantity, ["stock"] = 1, ["bundle_id"] = 0, ["size"] = size, ["remarks"] = "", ["version_name"] = size
            };
        }

        /// <summary>What the shop stand-in keeps: {"products": {id: product}, "deleted": [id]}.</summary>
        public static JObject ShopState()
        {
            // Issues a GET to {ShopUrl}/state and parses the body as JSON; WebClient throws a
            // WebException on a non-success reply.
            using (WebClient web = new WebClient())
                return JObject.Parse(web.DownloadString(ShopUrl + "/state"));
        }

        /// <summary>An active Addin profile of this machine for the shop (or the one at url), checked every second.</summary>
        public static void Profile(string id, string addin, bool send, bool get, string password, string url = null)
        {
            // Parameters map as follows: @p1 puts the add-in name into SQLJOBQuery, @p2 (send)
            // sets SMTPEnabled, and @p3 puts the shop address into SMTPServer. @p4 (get) sets
            // POP3Enabled, and POP3Server gets "zamowienia" only when get is true, NULL otherwise.
            // CheckPeriod 'S' with CheckInterval 1 matches the check every second given in the
            // summary.
            SqlStandIn.Sql("INSERT INTO NL_MailsProfiles (ProfileID, IsActive, ProfileType, SQLJOBQuery, CheckPeriod, CheckInterval, SMTPEnabled, SMTPServer, POP3Enabled, POP3Server, UserName, Password) "
                + "VALUES (@p0, 1, 'Addin', @p1, 'S', 1, @p2, @p3, @p4, @p5, @p6, @p7)",
                id, addin, send, url ?? ShopUrl, get, get ? (object)"zamowienia" : DBNull.Value, Login, password);
            // Links the profile to this machine's name.
            SqlStandIn.Sql("INSERT INTO NL_MailsProfilesComp (ProfileID, CompName) VALUES (@p0, @p1)", id, Environment.MachineName);
        }

        /// <summary>A row queued for sending (status Qued); returns its MailID.</summary>
        public static string Queue(string profileId)
        {
            string mailId = Guid.NewGuid().ToString();
            // Sets only the id, profile, status 'Qued', a fixed recipient and the creation time;
            // every other column keeps its table default.
            SqlStandIn.Sql("INSERT INTO NL_Mails (MailID, ProfileID, Status, Recipient, CREDATE) VALUES (@p0, @p1, 'Qued', 'sklep', @p2)", mailId, profileId, DateTime.Now);
            return mailId;
        }

        /// <summary>Runs the messenger (Starter) until done() holds or 20 s pass.</summary>
        public static void Run(Func<bool> done)
        {
            Starter starter = new Starter();
            starter.Start();
            try
            {
                // Polls done every 200 ms, at most 100 times, which is about 20 s. It returns
                // quietly when time runs out, so callers must assert the outcome themselves.
                for (int i = 0; i < 100 && !done(); i++) Thread.Sleep(200);
            }
            finally
            {
                // Runs even when done throws, so no Starter keeps running into the next test.
                starter.Stop();
            }
        }

        public static DataTable Query(string sql, params object[] values)
        {
            using (SqlConnection c = new SqlConnection(SqlStandIn.ConnectionString))
            using (SqlDataAdapter da = new SqlDataAdapter(sql, c))
            {
                for (int i = 0; i < values.Length; i++) da.SelectCommand.Parameters.AddWithValue("@p" + i, values[i]);
                DataTable t = new DataTable();
                da.Fill(t);
                return t;
            }
        }


        /// <summary>After each test: no profile stays active for the next Starter.</summary>
        public static void SwitchOffProfiles() { SqlStandIn.Sql("UPDATE NL_MailsProfiles SET IsActive = 0"); }
    }
}
