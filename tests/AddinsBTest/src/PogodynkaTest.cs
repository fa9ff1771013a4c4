/*
 * Checks the Pogodynka add-in end to end against a local weather service process. Class setup
 * writes a temporary data file with hourly temperatures for today and yesterday, starts the
 * service on a free port, waits for its "ready" line and points the global settings at it. Each
 * test sets the city, adds a profile with the get side on, and runs the messenger until its
 * condition holds. It then reads the stored mail rows, the SYS_Weather row and its image, or the
 * log text written since the test began.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Bramero.Base.Data;
using Bramero.Messenger.Data;
using Bramero.Tools.DataAccess;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using TestShared;
using static AddinsBTest.AddinHost;

namespace AddinsBTest
{
    /// <summary>
    /// Pogodynka (012) against the weather stand-in (stubs/WeatherApi) on loopback: the global settings
    /// POGODYNKA_API_URL, _KEY, _CITY and ICM_API_URL point at it; it holds hourly temperatures of
    /// Jasionna (ICM grid point 409/234) for today and yesterday. doGet runs when POP3 is on (any POP3Server).
    /// </summary>
    [TestClass]
    public class PogodynkaTest
    {
        /// <summary>
        /// Written both into the service's key list and into POGODYNKA_API_KEY; if the two
        /// differed, every weather request would get 401.
        /// </summary>
        const string Key = "KLUCZ-TESTOWY";
        /// <summary>
        /// Kept by the class so cleanup can kill it; it is null when setup failed before starting
        /// it.
        /// </summary>
        static Process api;

        [ClassInitialize]
        public static void StartWeatherApi(TestContext context)
        {
            // Release is tried before Debug, so a Debug build is used only when no Release build
            // exists.
            string dll = new[] { "Release", "Debug" }.Select(c => Path.Combine(SqlStandIn.Root, "stubs", "WeatherApi", "bin", c, "WeatherApi.dll")).FirstOrDefault(File.Exists);
            if (dll == null) throw new FileNotFoundException("build stubs/WeatherApi first");
            string data = Path.Combine(Path.GetTempPath(), "pogoda_" + Guid.NewGuid().ToString("N") + ".json");
            // Today's hour h gets h - 6 degrees, so 00:00 is -6 and 23:00 is 17: the min and max
            // the first test expects.
            string today = string.Join(",", Enumerable.Range(0, 24).Select(h => (h - 6).ToString()));
            // Integer division repeats each value for two hours: hours 0 and 1 get -8, and hours
            // 22 and 23 get 3.
            string yesterday = string.Join(",", Enumerable.Range(0, 24).Select(h => (h / 2 - 8).ToString()));
            File.WriteAllText(data, "{\"keys\":[\"" + Key + "\"],\"cities\":[{\"name\":\"Jasionna\",\"row\":409,\"col\":234,\"days\":{\""
                + DateTime.Now.ToString("yyyy-MM-dd") + "\":[" + today + "],\"" + DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd") + "\":[" + yesterday + "]}}]}");
            int port = SqlStandIn.FreePort();
            api = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" " + port + " \"" + data + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
            // The loop starts with an empty line so the first ReadLine comes after the check.
            // ReadLine gives null once the process closes its output, which means it ended without
            // printing ready.
            for (string line = ""; line != "ready"; line = api.StandardOutput.ReadLine())
                if (line == null) throw new InvalidOperationException("the weather stand-in did not start");
            dtSYSettings.SetValue("POGODYNKA_API_URL", "http://127.0.0.1:" + port + "/weather/", "");
            dtSYSettings.SetValue("POGODYNKA_API_KEY", Key, "");
            // The service reads only the first eight digits of fdate as the day and holds only
            // today and yesterday. Row 409 and col 234 must match the city's grid point in the
            // data file, or the image request gets 404.
            dtSYSettings.SetValue("ICM_API_URL", "http://127.0.0.1:" + port + "/um/metco/mgram_pict.php?ntype=0u&fdate={0}00&row=409&col=234&lang=pl", "");
        }

        [ClassCleanup]
        public static void StopWeatherApi() { if (api != null && !api.HasExited) api.Kill(); }

        [TestCleanup]
        public void Cleanup() { SwitchOffProfiles(); }

        /// <summary>
        /// Rows made by Queue have Guid ids of hex digits and a dash, which can never start with
        /// get_, so only rows stored by the get side count.
        /// </summary>
        static dtNL_Mails[] Received(string profileId)
        {
            return dtNL_Mails.DB_GetByProfileID(profileId).Where(m => m.F_MailID.StartsWith("get_")).ToArray();
        }

        [TestMethod, Timeout(60000)]
        public void GetStoresDaysWeatherAndMeteogram()
        {
            // The setting is global and the other test sets an unknown city, so each test sets its
            // own.
            dtSYSettings.SetValue("POGODYNKA_API_CITY", "Jasionna", "");
            Profile("POGODA1", "Pogodynka", false, null, true, "pogodynka");

            // Waiting for a body, not just a row, gives the add-in time to fill in the stored
            // JSON.
            Run(() => Received("POGODA1").Any(m => m.F_HtmlBody != null));

            dtNL_Mails got = Received("POGODA1").First(m => m.F_HtmlBody != null);
            StringAssert.Contains(got.F_HtmlBody, "\"city\":\"Jasionna\"");
            StringAssert.Contains(got.F_HtmlBody, "\"date\":\"" + DateTime.Now.ToString("yyyy-MM-dd") + "\"");
            // The serializer writes whole doubles without a fraction, so the min and max appear as
            // -6 and 17.
            StringAssert.Contains(got.F_HtmlBody, "\"temperature\":{\"min\":-6,\"max\":17");
            // CONVERT to date drops the time of DateTime.Now, matching the row stored for today.
            DataRow weather = Row("SELECT ICMFileID, PogodynkaJSON FROM SYS_Weather WHERE Date = CONVERT(date, @p0)", DateTime.Now);
            Assert.IsNotNull(weather, "no SYS_Weather row for today");
            StringAssert.Contains((string)weather["PogodynkaJSON"], "\"city\":\"Jasionna\"");
            dtSYFiles image = dtSYFiles.DB_GetByID2((string)weather["ICMFileID"]);
            // The meteogram file is named after yesterday's date, although the service also holds
            // today's series.
            Assert.AreEqual(DateTime.Now.AddDays(-1).ToString("yyyyMMdd") + ".png", image.F_FileName);
            Assert.AreEqual("ICM", image.F_TableName);
            Assert.AreEqual("image/x-png", image.F_FileContentType);
            Assert.AreEqual(image.F_img.Length, image.F_FileSize);
            // These eight bytes are the PNG signature, which the service writes first.
            CollectionAssert.AreEqual(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, image.F_img.Take(8).ToArray());
        }

        [TestMethod, Timeout(60000)]
        public void UnknownCityIsLogged()
        {
            // The service answers an unknown city with 404, and the add-in's request turns that
            // into the logged error.
            dtSYSettings.SetValue("POGODYNKA_API_CITY", "Atlantyda", "");
            Profile("POGODA2", "Pogodynka", false, null, true, "pogodynka");
            // The messenger logs the add-in's failure to Bramero.Messenger.Man.log beside the program.
            string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Bramero.Messenger.Man.log");
            // Only text appended after this length is examined, so failures logged by earlier
            // tests cannot end the wait.
            long from = File.Exists(log) ? new FileInfo(log).Length : 0;

            Run(() => Written(log, from).Contains("(404) Not Found"));

            StringAssert.Contains(Written(log, from), "The remote server returned an error: (404) Not Found.");
            Assert.AreEqual(0, Received("POGODA2").Length);
        }

        /// <summary>
        /// Opens a new connection for each call and returns the first row, or null when the query
        /// finds none.
        /// </summary>
        static DataRow Row(string sql, object value)
        {
            using (SqlConnection c = new SqlConnection(SqlStandIn.ConnectionString))
            using (SqlDataAdapter a = new SqlDataAdapter(sql, c))
            {
                a.SelectCommand.Parameters.AddWithValue("@p0", value);
                DataTable t = new DataTable();
                a.Fill(t);
                return t.Rows.Count == 0 ? null : t.Rows[0];
            }
        }
    }
}
