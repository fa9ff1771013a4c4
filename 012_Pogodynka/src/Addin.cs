/*
 * Fetches today's weather JSON and an image for the previous day, then stores both in the
 * database. The host sets Configure, ProfileID, Settings and GlobalSettings through the
 * properties. doGet reads the API address, key and city from dtSYSettings and saves the JSON into
 * the mail item's body. It then downloads the image into a dtSYFiles record and upserts a
 * SYS_Weather row that links the date, the file ID and the JSON. doSend and doStatus do nothing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using Bramero.Messenger.Interface;
using Bramero.Messenger.Data;
using Bramero.Tools.Settings;
using System.IO;
using Bramero.Base.Data;
using Bramero.Tools.DataAccess;
using System.Data.SqlClient;
using System.Data;
using Bramero.Base.Configuration;

namespace Pogodynka
{
    public class Addin : IAMAddin
    {
        /// <summary>
        /// These are defaults only; each doGet call overwrites both fields with values from
        /// dtSYSettings.
        /// </summary>
        private string ApiKey = "YOUR_API_KEY";
        private string ApiURL = "http://pogodynka.net/weather/";

        private dtNL_MailsProfiles pSettings;
        private ControlCollection pConfig;
        private ConfigSettingsDatabase pGlobalSettings;

        //Etykiety konfiguracji 
        private string ICMUrl = "http://www.meteo.pl/um/metco/mgram_pict.php?ntype=0u&fdate={0}00&row=409&col=234&lang=pl";

        private string pProfileID = "";

        static System.Text.Encoding encode = System.Text.Encoding.GetEncoding("iso-8859-2");

        /// <summary>
        /// The request is built from ApiURL and ApiKey as they are at call time, so settings loaded
        /// by doGet apply here only after doGet has run.
        /// </summary>
        public void Pogodynka(DateTime Date)
        {
            WebRequest http = WebRequest.Create(ApiURL + "date?type=json&key=" + ApiKey + "&city=Jasionna");
            var response = (HttpWebResponse)http.GetResponse();

            using (Stream stream = response.GetResponseStream())
            using (StreamReader sr = new StreamReader(stream))
            {
                string content = sr.ReadToEnd();
                return;
            }
        }

        public ControlCollection Configure { get => pConfig; set => pConfig = value; }
        public string ProfileID { get => pProfileID; set => pProfileID = value; }
        public dtNL_MailsProfiles Settings { get => pSettings; set => pSettings = value; }
        public ConfigSettingsDatabase GlobalSettings { get => pGlobalSettings; set => pGlobalSettings = value; }

        public void doGet(ref dtNL_Mails item)
        {
            DateTime date = DateTime.Now;
            // dataString is today's date for the API query, while fileName uses yesterday, so a
            // run on the first of a month names the file after the previous month's last day.
            string dataString = date.ToString("yyyy-MM-dd");
            String fileName = date.AddDays(-1).ToString("yyyyMMdd");

            // Load settings from database
            ApiURL = dtSYSettings.GetValue("POGODYNKA_API_URL", ApiURL);
            // These values are written back into the fields, not held in locals, so they persist
            // on this instance.
            ApiKey = dtSYSettings.GetValue("POGODYNKA_API_KEY", ApiKey);
            string city = dtSYSettings.GetValue("POGODYNKA_API_CITY", "Warszawa");

            // A network or HTTP error throws here, before anything is written to the item or the
            // database.
            using (Stream stream = ((HttpWebResponse)
                   (WebRequest.Create(string.Format("{0}historical?type=json&key={1}&city={2}&date={3}",
                                                    ApiURL, ApiKey, city, dataString))).GetResponse()).GetResponseStream()
                                               ) 
            using (StreamReader sr = new StreamReader(stream))
            {
                string content = sr.ReadToEnd();
                item.F_HtmlBody = content;
            }

            // An existing ID is kept, and a new GUID is assigned only when the ID is null or
            // empty.
            if (string.IsNullOrEmpty(item.F_MailID)) item.F_MailID = Guid.NewGuid().ToString();

            // The setting is used as a composite format string, and {0} is replaced by fileName.
            string sUrl = string.Format(dtSYSettings.GetValue("ICM_API_URL", ICMUrl), fileName);

            dtSYFiles file = new dtSYFiles();

            //Pobieranie obrazów ICM
            file.F_FileID2 = Guid.NewGuid().ToString().ToUpper();
            file.F_FileName = fileName + ".png";
            file.F_TableName = "ICM";

            using (Stream stream = ((HttpWebResponse)(WebRequest.Create(sUrl)).GetResponse()).GetResponseStream())
            using (MemoryStream ms = new MemoryStream())
            {
                // The whole image is buffered in memory so its byte length can be recorded as
                // F_FileSize.
                stream.CopyTo(ms);
                Byte[] picture = ms.ToArray();
                file.F_FileSize = picture.Length;
                file.F_img = picture;
                file.F_FileContentType = "image/x-png";
            }

            file.F_UPDDATE = DateTime.Now;
            file.F_ID = "";
            file.F_Alt = "";
            file.F_UPDUSER = "Auto";
            // The file is saved before the SQL below, so ICMFileID names a record that already
            // exists.
            file.DB_Update();

            // Zapisanie JSON do SYS_Weather
            string query = @"IF NOT EXISTS(SELECT * FROM SYS_Weather(nolock) WHERE Date=CONVERT(date, @Date)) BEGIN 
                                INSERT INTO SYS_Weather(Date, ICMFileID, PogodynkaJSON) VALUES(@Date, @FileID2, @PogodynkaJSON) END ELSE BEGIN
                                UPDATE SYS_Weather SET ICMFileID=@FileID2, PogodynkaJSON=@PogodynkaJSON WHERE Date=CONVERT(date, @Date) END";

            SqlParameter[] parms = new SqlParameter[] { new SqlParameter("@Date", date),
                                                        new SqlParameter("@FileID2", file.F_FileID2), 
                                                        new SqlParameter("@PogodynkaJSON", item.F_HtmlBody) };

            SqlHelper.ExecuteNonQuery(Bramero.Base.Configuration.Configure.ConnectionStringMSSQL, CommandType.Text, query, parms);
        }

        /// <summary>
        /// Left empty, so sending does nothing for this add-in.
        /// </summary>
        public void doSend(ref dtNL_Mails item)
        {
        }

        public void doStatus(ref dtNL_Mails item)
        {
        }
    }
}
