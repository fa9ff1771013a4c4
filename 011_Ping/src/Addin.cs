/*
 * Implements a messenger add-in whose get and send operations send an ICMP ping to a host instead
 * of handling mail, and record the outcome on the mail item passed in. The host supplies Settings
 * and GlobalSettings before calling doGet or doSend. doGet pings the profile's F_POP3Server, then
 * writes a report, status and subject, saves the item, and runs a SQL command with the item's
 * MailID and ProfileID. doSend pings the item's subject, or the server if the subject is empty,
 * and changes the item only in memory. Exceptions become an error count, an error message and a
 * delivery_error status.
 */
using System;
using System.Text;
using Bramero.Messenger.Interface;
using Bramero.Messenger.Data;
using Bramero.Tools.Settings;

namespace Ping
{
    public class Addin : IAMAddin
    {
        private dtNL_MailsProfiles pSettings;
        private ControlCollection pConfig;
        private ConfigSettingsDatabase pGlobalSettings;
        private string pProfileID = "";


        public Addin() 
        {
            // Binding the collection to this instance means Configure is never null before the
            // host assigns its own collection.
            pConfig = new ControlCollection(this);
        }

        #region --- IAMAddin Members ---

        public ControlCollection Configure
        {
            get
            {
                return pConfig;
            }
            set
            {
                pConfig = value;
            }
        }

        public string ProfileID
        {
            get 
            {
                return pProfileID;
            }
            set 
            {
                pProfileID = value;
            }
        }

        public dtNL_MailsProfiles Settings
        {
            get
            {
                return pSettings;
            }
            set
            {
                pSettings = value;
            }
        }

        public ConfigSettingsDatabase GlobalSettings
        {
            get
            {
                return pGlobalSettings;
            }
            set
            {
                pGlobalSettings = value;
            }
        }

        /// <summary>
        /// A null Settings throws inside the try block, so it ends up as a recorded delivery_error
        /// rather than escaping to the caller.
        /// </summary>
        public void doGet(ref dtNL_Mails item)
        {
            string result = "";
            System.Net.NetworkInformation.Ping pinger = new System.Net.NetworkInformation.Ping();
            try
            {
                // Send(string) uses the library's default timeout; an unresolvable host throws a
                // PingException, which the outer catch handles.
                System.Net.NetworkInformation.PingReply reply = pinger.Send(pSettings.F_POP3Server);
                result = "Status:" + reply.Status.ToString() + "\r";
                // The null-conditional yields an empty address text when the reply carries no
                // address.
                result += "Address: " + reply.Address?.ToString() + "\r";
                result += "Roundtrip Time: " + reply.RoundtripTime.ToString() + "\r";
                if (reply.Status == System.Net.NetworkInformation.IPStatus.Success)
                {
                    // Options is read only on success, where the reply carries the TTL.
                    result += "TTL (Time To Live): " + reply.Options.Ttl.ToString() + "\r";
                    item.F_Status = dtNL_Mails.Status.delivered.ToString();
                }
                else
                {
                    // A failed reply is counted as an error without any exception being thrown.
                    item.F_ErrorCount++;
                    item.F_ErrorMessage = reply.Status.ToString();
                    item.F_Status = dtNL_Mails.Status.delivery_error.ToString();
                }
                result += "Buffer Size: " + reply.Buffer.Length + "\r";
                item.F_Subject = pSettings.F_POP3Server;
                item.F_DeliveryReport = result;

                // The item is saved before the follow-up command, which has its own catch, so a
                // failing command never reaches the outer error path.
                item.DB_Update();

                try
                {
                    // --- run the profile's SQL command for the checked item
                    Bramero.Tools.DataAccess.SqlHelper.ExecuteNonQuery(GlobalSettings.ConnectionStringSQL, System.Data.CommandType.Text, Settings.F_DisplayName,
                        new System.Data.SqlClient.SqlParameter("@MailID", item.F_MailID),
                        new System.Data.SqlClient.SqlParameter("@ProfileID", item.F_ProfileID));
                }
                catch (Exception e)
                {
                    // Only the message changes here; the status and error count set by the ping
                    // stay as they are.
                    item.F_ErrorMessage = e.Message;
                }
            }
            catch (Exception ex)
            {
                item.F_ErrorCount++;

                // This appends to any message already on the item instead of replacing it.
                item.F_ErrorMessage += ex.Message;
                if (ex.InnerException != null)
                {
                    item.F_ErrorMessage = item.F_ErrorMessage + "; " + ex.InnerException.Message;
                }
                item.F_Status = dtNL_Mails.Status.delivery_error.ToString();
            }
        }

        public void doSend(ref dtNL_Mails item)
        {
            string result = "";
            System.Net.NetworkInformation.Ping pinger = new System.Net.NetworkInformation.Ping();
            try
            {
                // The item's subject chooses the target; if it is null or empty, the profile
                // server is used, so a subject "example.org" is pinged directly.
                System.Net.NetworkInformation.PingReply reply = pinger.Send(item.F_Subject != null && item.F_Subject != "" ? item.F_Subject : pSettings.F_POP3Server);
                result = "Status:" + reply.Status.ToString() + "\r";
                result += "Address: " + reply.Address?.ToString() + "\r";
                result += "Roundtrip Time: " + reply.RoundtripTime.ToString() + "\r";
                if (reply.Status == System.Net.NetworkInformation.IPStatus.Success)
                {
                    result += "TTL (Time To Live): " + reply.Options.Ttl.ToString() + "\r";
                    item.F_Status = dtNL_Mails.Status.sent.ToString();
                }
                else
                {
                    // On failure only the status is set here, with no error count, no message and
                    // no database save.
                    item.F_Status = dtNL_Mails.Status.delivery_error.ToString();
                }
                result += "Buffer Size: " + reply.Buffer.Length + "\r";
                item.F_DeliveryReport = result;
            }
            catch (Exception ex)
            {
                item.F_ErrorCount++;

                item.F_ErrorMessage = ex.Message + "";
                if (ex.InnerException != null)
                {
                    item.F_ErrorMessage = item.F_ErrorMessage + "; " + ex.InnerException.Message;
                }
                item.F_Status = dtNL_Mails.Status.delivery_error.ToString();
            }
        }

        /// <summary>
        /// Status requests leave the item unchanged.
        /// </summary>
        public void doStatus(ref dtNL_Mails item)
        {
        }

        #endregion

        /// <summary>
        /// A single ISO-8859-2 encoding is shared by all instances and created once, when the class
        /// initializes.
        /// </summary>
        static System.Text.Encoding encode = System.Text.Encoding.GetEncoding("iso-8859-2");
    }
}
