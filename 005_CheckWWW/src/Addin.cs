/*
 * Looks up each message by HTTP GET, using a URL built from the profile's F_SMTPServer template
 * with the message's F_Recipient filled in, then stores the response body on the message. doGet
 * and doSend differ only in the status they set on success: Delivered for doGet, Sent for doSend.
 * Both read credentials through Settings, so Settings must be assigned before either is called.
 * Failures inside the request are caught and recorded on the message rather than thrown.
 */
using System;
using System.Text;
using System.Security.Authentication;
using Bramero.Messenger.Interface;
using Bramero.Messenger.Data;
using Bramero.Tools.Settings;
using System.Net;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using Bramero.Tools.Settings.Forms;
using Bramero.Tools.Security;

namespace CheckWWW
{
    public class Addin : IAMAddin
    {
        public const SslProtocols _Tls12 = SslProtocols.Tls12;
        public const SecurityProtocolType Tls12 = SecurityProtocolType.Tls12;

        /// <summary>
        /// Every response body is decoded with this fixed code page, whatever charset the server
        /// declares.
        /// </summary>
        static Encoding encode = Encoding.GetEncoding("iso-8859-2");
        dtNL_MailsProfiles pSettings;
        ControlCollection pConfig;
        ConfigSettingsDatabase pGlobalSettings;
        string pProfileID = "";

        public Addin()
        {
            // The configuration controls are created once per instance and bound to this addin.
            pConfig = new ControlCollection(this);
        }
        public void doGet(ref dtNL_Mails item)
        {
            // This sets a process-wide static, so it changes the protocol for every other request
            // made in the same process too.
            ServicePointManager.SecurityProtocol = Tls12;
            // The template's {0} receives the recipient: "x{0}y" with "abc" gives "xabcy". This
            // runs before the try, so a null Settings or a bad format string throws to the caller
            // instead of being counted as an error.
            string url = string.Format(pSettings.F_SMTPServer, item.F_Recipient);
            try
            {
                HttpWebRequest wreq = (HttpWebRequest)WebRequest.Create(url); // create http web request using url
                string sUserName = Settings.F_UserName;
                string sPassword = Settings.F_Password;
                // Credentials are attached only when both values are non-empty; otherwise the
                // request goes out anonymously.
                if (sUserName != "" && sPassword != "") // if username and password are enter
                {
                    if (Settings.F_Authentication)
                    {
                        // The header carries base64 of "user:pass": user "a" and password "b" give
                        // "a:b", which becomes "Basic YTpi".
                        string auth = "Basic " + Convert.ToBase64String(System.Text.Encoding.Default.GetBytes(sUserName + ":" + sPassword));
                        wreq.PreAuthenticate = true;
                        wreq.AuthenticationLevel = System.Net.Security.AuthenticationLevel.MutualAuthRequested;
                        wreq.Headers.Add("Authorization", auth);
                    }
                    else
                    {
                        // In this branch the credentials are offered only when the server
                        // challenges, not sent up front.
                        wreq.Credentials = new NetworkCredential(Settings.F_UserName, Settings.F_Password); // passing username and password
                    }
                }
                wreq.UserAgent = "Bramero.Messenger";
                WebResponse wresp = wreq.GetResponse(); // using wreq create wresp
                StreamReader sr = new StreamReader(wresp.GetResponseStream(), encode); //create stream and read
                string res = sr.ReadToEnd(); // add stream to res
                sr.Close(); //close stream
                wresp.Close(); //close webresponse
                // The raw body becomes the delivery report, and the status changes only when the
                // whole request and read succeed.
                item.F_DeliveryReport = res;
                item.F_Status = dtNL_Mails.Status.Delivered.ToString();
            }
            catch (Exception ex)
            {
                // On a failure the status is left as it was, and each failure adds one to the
                // error count.
                item.F_ErrorCount++;
                item.F_ErrorMessage = ex.Message;
            }
        }
        public string ProfileID { get { return pProfileID; } set { pProfileID = value; } }
        public ConfigSettingsDatabase GlobalSettings { get { return pGlobalSettings; } set { pGlobalSettings = value; } }
        public void doSend(ref dtNL_Mails item)
        {
            ServicePointManager.SecurityProtocol = Tls12;
            string url = string.Format(pSettings.F_SMTPServer, item.F_Recipient);
            try
            {
                HttpWebRequest wreq = (HttpWebRequest)WebRequest.Create(url); // create http web request using url
                string sUserName = Settings.F_UserName;
                string sPassword = Settings.F_Password;
                if (sUserName != "" && sPassword != "") // if username and password are enter
                {
                    if (Settings.F_Authentication)
                    {
                        string auth = "Basic " + Convert.ToBase64String(System.Text.Encoding.Default.GetBytes(sUserName + ":" + sPassword));
                        wreq.PreAuthenticate = true;
                        wreq.AuthenticationLevel = System.Net.Security.AuthenticationLevel.MutualAuthRequested;
                        wreq.Headers.Add("Authorization", auth);
                    }
                    else
                    {
                        wreq.Credentials = new NetworkCredential(Settings.F_UserName, Settings.F_Password); // passing username and password
                    }
                }
                wreq.UserAgent = "Bramero.Messenger";
                WebResponse wresp = wreq.GetResponse(); // using wreq create wresp
                StreamReader sr = new StreamReader(wresp.GetResponseStream(), encode); //create stream and read
                string res = sr.ReadToEnd(); // add stream to res
                sr.Close(); //close stream
                wresp.Close(); //close webresponse
                item.F_DeliveryReport = res;
                // This is the only difference from doGet, which marks the message Delivered
                // instead.
                item.F_Status = dtNL_Mails.Status.Sent.ToString();
            }
            catch (Exception ex)
            {
                item.F_ErrorCount++;
                item.F_ErrorMessage = ex.Message;
            }
        }
        
        public dtNL_MailsProfiles Settings { get { return pSettings; } set { pSettings = value; } }
        /// <summary>
        /// The method body is empty, so a call leaves the message unchanged.
        /// </summary>
        public void doStatus(ref dtNL_Mails item)
        {
            
        }

        public ControlCollection Configure { get { return pConfig; } set { pConfig = value; } }
    }
}
