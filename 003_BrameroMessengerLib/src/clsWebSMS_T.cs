/*
 * Drives an SMS gateway for one messaging profile over HTTPS with XML requests: a worker thread
 * repeatedly sends queued SMS rows, pulls inbound messages into the mail table and polls the
 * delivery state of sent ones. Rows move through statuses held in dtNL_Mails: Prepared rows are
 * posted with createShipment and become Sent (keeping the returned shipmentId) or Cancelled, Sent
 * rows are queried with getShipmentStatus and become Completed, Undelivered or Error, and inbound
 * messages are inserted as Recieved. Each request builds the same header from profile settings,
 * posts to the F_SMTPServer URL with an optional client certificate and reads the first status
 * element of the reply. The constructor prepares the thread, Start runs it, and Stop signals the
 * loop and waits for it on a helper thread.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using System.Security.Cryptography.X509Certificates;
using System.Net;
using System.IO;
using System.Net.Security;
using System.Threading;
using System.Net.FtpClient;
using System.Net.Mime;
using System.Timers;

using Bramero.Messenger.Data;
using Bramero.Base;
using Bramero.Base.Configuration;
using Bramero.Tools.DataAccess;

namespace Bramero.Messenger.Lib
{
    /// <summary>
    /// One instance serves one profile; its worker thread, settings and last seen inbound id are
    /// per instance, while the encoding and the cookie collection are static and shared by every
    /// instance.
    /// </summary>
    class clsWebSMS_T
    {
        /// <summary>
        /// Static, so shared by all instances; each request body is written with this single-byte
        /// Central European encoding and each reply is read with it.
        /// </summary>
        private static Encoding encode = Encoding.GetEncoding("iso-8859-2");

        public string MyProfileID;
        /// <summary>
        /// Written by the worker thread as it moves between phases, and by the checkStop helper
        /// once the worker has ended; another thread reading it sees the phase last set.
        /// </summary>
        public eStatus MyStatus;

        /// <summary>
        /// Profile settings whose fields are reused for the gateway: F_SMTPServer is the endpoint
        /// URL, F_POP3Server and F_FromEmail fill the nws and MSISDN header elements, F_UserName
        /// selects the client certificate, F_Password picks the default sender type and
        /// F_DisplayName is the text sender.
        /// </summary>
        private dtNL_MailsProfiles pSettings;

        private System.Timers.Timer myTimer;
        /// <summary>
        /// Set by Start and Stop on the calling thread and read by the worker after each phase; it
        /// is how the loop learns to exit when it is not sleeping.
        /// </summary>
        private bool stopInProgres;
        /// <summary>
        /// Created once in the constructor around mainProcess; a Thread can be started only once,
        /// so calling Start a second time on the same instance throws ThreadStateException.
        /// </summary>
        private System.Threading.Thread myThread;

        /// <summary>
        /// Static, so each reply that carries cookies replaces the collection for all instances.
        /// </summary>
        private static CookieCollection cookieCollectionShared;
        /// <summary>
        /// Id of the newest inbound message; it decides whether webSMSGet asks by message id or by
        /// time range, advances after each stored message and is cleared when the gateway replies
        /// with code 514.
        /// </summary>
        private string lastMessageId;

        /// <summary>
        /// Reads the last inbound id from the database before anything runs, so the first poll
        /// continues from where stored messages end. Both ServicePointManager settings are static
        /// and apply to the whole process: each new instance adds one more validation handler, and
        /// the protocol assignment limits every later HTTPS connection in the process to TLS 1.2.
        /// </summary>
        public clsWebSMS_T(dtNL_MailsProfiles rSettings)
        {
            pSettings = rSettings;

            MyProfileID = pSettings.F_ProfileID;

            // pobranie ostatniego ServerMailID
            lastMessageId = getLastServerMailID(MyProfileID);

            myThread = new System.Threading.Thread(mainProcess);
            MyStatus = eStatus.Stoped;

            ServicePointManager.ServerCertificateValidationCallback += RemoteCertificateValidate;
            ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
        }

        /// <summary>
        /// Accepts a server certificate only when the platform reports no policy errors; any error,
        /// such as a name mismatch or an untrusted chain, is logged as a warning and the connection
        /// fails, which surfaces as an exception from GetRequestStream or GetResponse in the
        /// calling method.
        /// </summary>
        private bool RemoteCertificateValidate(
          object sender, X509Certificate certificate,
          X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // Logic for validating the remote certificate.
            if (sslPolicyErrors == SslPolicyErrors.None)
            {
                return true;
            }
            toLog(string.Format("[RemoteCertValid] sslPolicyErrors [{0}]", sslPolicyErrors.ToString()), Shareds.eMsgType.eWarning);

            return false;
        }
        /// <summary>
        /// Start - starts email srevice
        /// </summary>
        internal void Start()
        {
            // The status is set and the stop flag cleared before the thread starts, so the first
            // pass of mainProcess does not see a stale stop request.
            toLog("Uruchamianie...");
            MyStatus = eStatus.Waiting;
            stopInProgres = false;
            myThread.Start();

            toLog("Uruchomiony.");
        }

        public void Stop()
        {
            toLog("Zatrzymywanie...");
            // The flag is set first so a worker that is between phases exits at its next check;
            // the waiting runs on a separate thread so Stop returns without blocking the caller.
            stopInProgres = true;
            Thread checkStopThread = new Thread(checkStop);
            checkStopThread.Start();
        }

        /// <summary>
        /// Ends the worker in one of two ways: if it is sleeping between cycles it is interrupted,
        /// which raises ThreadInterruptedException in the Sleep of mainProcess; otherwise the
        /// worker finishes its current phase and then sees stopInProgres. It polls every 500 ms
        /// until the thread reports Stopped and only then sets Stoped, so a caller watching
        /// MyStatus sees Stoped only after the worker has ended.
        /// </summary>
        private void checkStop()
        {
            if (myThread != null)
            {
                if (myThread.ThreadState == ThreadState.WaitSleepJoin)
                {
                    myThread.Interrupt();
                    toLog("Wymuszenie zatrzymania...", Shareds.eMsgType.eDebug);
                }
            }

            // The status at this moment tells which phase is still running and must finish before
            // the thread can stop.
            if (MyStatus == eStatus.Sending) { toLog("Oczekiwanie na zakończenie wysyłania WebSMS T..."); }
            else if (MyStatus == eStatus.Recieving) { toLog("Oczekiwanie na zakończenie odbierania WebSMS T..."); }

            // poczekanie na zakończenie wątku
            toLog("Oczekiwanie na zatrzymanie wątku...", Shareds.eMsgType.eDebug);
            if (myThread != null)
            {
                if (myThread.ThreadState != ThreadState.Stopped)
                {
                    do { Thread.Sleep(500); } while (myThread.ThreadState != ThreadState.Stopped);
                }
            }

            toLog("Zatrzymany");
            MyStatus = eStatus.Stoped;
        }

        #region Sender

        /// <summary>
        /// Sends each Prepared row of this profile that is flagged as SMS, one createShipment
        /// request per row with all of the row's recipients in one message. On an OK reply the row
        /// becomes Sent and keeps the shipmentId in F_ServerMailID, which webSMSGetStatus later
        /// queries; on any other status it becomes Cancelled with the reply's description appended
        /// to F_ErrorMessage. Rows not flagged as SMS are left untouched and stay Prepared.
        /// </summary>
        private void webSMSSend()
        {
            dtNL_Mails[] rows = null;
            dtNL_Mails row = null;
            HttpWebRequest webReq = null;
            X509Certificate2 clientCertificate = null;
            try
            {
                rows = getDataToSend(MyProfileID);
                // A null result means the database query failed; the whole pass is then skipped
                // and the rows are fetched again on the next cycle.
                if (rows != null)
                {
                    if (rows.Length > 0) { toLog(string.Format("[webSMSSend] Pobrano {0} z bazy", rows.Length), Shareds.eMsgType.eDebug); }
                    for (long i = 0; i <= rows.Length - 1; i++)
                    {
                        row = rows[i];
                        try
                        {
                            if (row.F_isSMS)
                            {
                                StringBuilder postDataString = new StringBuilder();
                                //POST /api/createShipment HTTP/1.1
                                postDataString.Append(@"<?xml version=""1.0"" encoding=""UTF-8"" standalone=""yes""?>");
                                postDataString.Append(@"<SupRequest xmlns=""http://supera.tls.pl/api"">");
                                postDataString.Append(@"<header xmlns="""">");
                                // A fresh GUID per request serves as transactionId, so no two
                                // requests share one.
                                postDataString.Append(@"<transactionId>").Append(System.Guid.NewGuid().ToString()).Append(@"</transactionId>");
                                postDataString.Append(@"<timestamp>").Append(DateTime.Now.ToString(@"yyyy-MM-ddTHH:mm:ss")).Append(@"</timestamp>");
                                postDataString.Append(@"<nws>").Append(pSettings.F_POP3Server).Append(@"</nws>");
                                postDataString.Append(@"<MSISDN>").Append(pSettings.F_FromEmail).Append(@"</MSISDN>");
                                postDataString.Append(@"</header>");

                                postDataString.Append(@"<createShipment xmlns="""">");
                                postDataString.Append(@"<sender>");
                                // Sender element choice. With no reply name the profile's
                                // F_Password decides: M gives an empty MSISDN element, T the
                                // display name as textId, anything else an empty nws element. A
                                // reply name of 1 to 11 characters is matched against those
                                // keywords and otherwise sent itself as textId. A longer reply
                                // name is cut to its first 11 characters, so ABCDEFGHIJKLM (13
                                // characters) is sent as ABCDEFGHIJK.
                                if (row.F_ReplyName == null || row.F_ReplyName.Length == 0)
                                {
                                    switch (pSettings.F_Password)
                                    {
                                        case "M":
                                            postDataString.Append(@"<MSISDN></MSISDN>");
                                            break;
                                        case "T":
                                            // Display names of 1 to 11 characters are sent whole
                                            // and longer ones cut to their first 11. An empty
                                            // display name also reaches the Remove(11) branch, and
                                            // Remove throws ArgumentOutOfRangeException for any
                                            // string shorter than 11 characters, so the row goes
                                            // to the catch below and its error count rises.
                                            if (pSettings.F_DisplayName.Length > 0 && pSettings.F_DisplayName.Length < 12)
                                            {
                                                postDataString.Append(@"<textId>").Append(pSettings.F_DisplayName).Append(@"</textId>");
                                            }
                                            else
                                            {
                                                postDataString.Append(@"<textId>").Append(pSettings.F_DisplayName.Remove(11)).Append(@"</textId>");
                                            }
                                            break;
                                        case "N":
                                        default:
                                            postDataString.Append(@"<nws></nws>");
                                            break;
                                    }
                                }
                                else if (row.F_ReplyName.Length > 0 && row.F_ReplyName.Length < 12)
                                {
                                    // ToUpper makes the keyword match case-insensitive, so t,
                                    // textid and TextId all select the profile's display name.
                                    switch (row.F_ReplyName.ToUpper())
                                    {
                                        case "M":
                                        case "MSISDN":
                                            postDataString.Append(@"<MSISDN></MSISDN>");
                                            break;
                                        case "N":
                                        case "NWS":
                                            postDataString.Append(@"<nws></nws>");
                                            break;
                                        case "T":
                                        case "TEXTID":
                                            if (pSettings.F_DisplayName.Length > 0 && pSettings.F_DisplayName.Length < 12)
                                            {
                                                postDataString.Append(@"<textId>").Append(pSettings.F_DisplayName).Append(@"</textId>");
                                            }
                                            else
                                            {
                                                postDataString.Append(@"<textId>").Append(pSettings.F_DisplayName.Remove(11)).Append(@"</textId>");
                                            }
                                            break;
                                        default:
                                            // Any other short reply name is used as the text
                                            // sender exactly as given.
                                            postDataString.Append(@"<textId>").Append(row.F_ReplyName).Append(@"</textId>");
                                            break;
                                    }
                                }
                                else
                                {
                                    postDataString.Append(@"<textId>").Append(row.F_ReplyName.Remove(11)).Append(@"</textId>");
                                }
                                postDataString.Append(@"</sender>");
                                postDataString.Append(@"<messages>");
                                postDataString.Append(@"<singleContent>");
                                // The body is passed through Shareds.DecodeAnsi with UTF-8 and
                                // iso8859-2 in this order (webSMSGet passes them reversed) and
                                // then XML-escaped, so characters such as &, < and > in the text
                                // cannot break the request document.
                                postDataString.Append(@"<content>").Append(System.Security.SecurityElement.Escape(Shareds.DecodeAnsi(row.F_HtmlBody, @"UTF-8", "iso8859-2"))).Append(@"</content>");
                                if (row.F_Recipient != null)
                                {
                                    // Recipients are split on both semicolons and commas and blank
                                    // entries dropped, so "600111222; ,500222333" yields two
                                    // recipient elements. An empty but non-null F_Recipient yields
                                    // none, and the request is still posted.
                                    foreach (string recipient in row.F_Recipient.Split(new char[] { ';', ',' }))
                                    {
                                        if (recipient.Trim().Length > 0)
                                        {
                                            postDataString.Append(@"<recipient>");
                                            // The trimmed length is tested. A
                                            // nine-character entry gets "48" prepended, so
                                            // "600111222" is sent as "48600111222". Entries of any
                                            // other length are sent trimmed, as they are.
                                            if (recipient.Trim().Length == 9) { postDataString.Append(@"<MSISDN>48").Append(recipient.Trim()).Append(@"</MSISDN>"); }
                                            else { postDataString.Append(@"<MSISDN>").Append(recipient.Trim()).Append(@"</MSISDN>"); }
                                            postDataString.Append(@"</recipient>");
                                        }
                                    }
                                }
                                else
                                {
                                    // A null recipient list cancels the row at once, without a
                                    // request and without touching the error count; continue skips
                                    // the rest of the loop body, including the send date and
                                    // report updates.
                                    toLog(string.Format("[webSMSSend] Brak MSISDN odbiorcy [{0}]", row.F_MailID), Shareds.eMsgType.eWarning);
                                    row.F_ErrorMessage = "Brak MSISDN odbiorcy";
                                    row.F_Status = dtNL_Mails.Status.Cancelled.ToString();
                                    row.DB_Update();
                                    continue;
                                }
                                postDataString.Append(@"</singleContent>");
                                postDataString.Append(@"</messages>");
                                postDataString.Append(@"<ttl>DAY</ttl>");
                                postDataString.Append(@"</createShipment>");
                                postDataString.Append(@"</SupRequest>");

                                // SSL certificate
                                webReq = (HttpWebRequest)WebRequest.Create(pSettings.F_SMTPServer);
                                if (!string.IsNullOrEmpty(pSettings.F_UserName))
                                {
                                    clientCertificate = Shareds.FindCertificate(pSettings.F_UserName);
                                }
                                if (clientCertificate != null) { webReq.ClientCertificates.Add(clientCertificate); }
                                else { toLog(string.Format("[webSMSSend] Brak certyfikatu [{0}]", pSettings.F_UserName), Shareds.eMsgType.eWarning); }

                                webReq.UserAgent = ".NET Framework Example Client";
                                webReq.Method = "POST";
                                // With KeepAlive off each request uses its own connection, so no
                                // connection carries over between rows.
                                webReq.KeepAlive = false;
                                webReq.ContentLength = postDataString.Length;
                                webReq.ContentType = "application/x-www-form-urlencoded";
                                // Disposing the writer closes the request stream, which completes
                                // the body before GetResponse is called.
                                using (StreamWriter requestWriter = new StreamWriter(webReq.GetRequestStream(), encode))
                                {
                                    requestWriter.Write(postDataString);
                                    requestWriter.Close();
                                }
                                // A non-success HTTP status makes GetResponse throw WebException,
                                // which sends the row to the catch and counts as an error instead
                                // of cancelling it directly.
                                HttpWebResponse webResponse = (HttpWebResponse)webReq.GetResponse();
                                if (webResponse.Cookies.Count > 0) { cookieCollectionShared = webResponse.Cookies; }

                                StreamReader responseReader = new StreamReader(webResponse.GetResponseStream(), encode);

                                String response = responseReader.ReadToEnd();
                                responseReader.Close();
                                webResponse.Close();

                                XmlDocument xmlDoc = new XmlDocument();
                                xmlDoc.LoadXml(response);

                                // Only the first status element is read. If the reply has none,
                                // elemList[0] is null and reading InnerText throws, which the
                                // catch handles like a transport failure.
                                XmlNodeList elemList = xmlDoc.GetElementsByTagName("status");
                                if (elemList[0].InnerText == "OK")
                                {
                                    row.F_Status = dtNL_Mails.Status.Sent.ToString();
                                    elemList = xmlDoc.GetElementsByTagName("shipmentId");
                                    row.F_ServerMailID = elemList[0].InnerText;
                                }
                                else
                                {
                                    elemList = xmlDoc.GetElementsByTagName("description");
                                    row.F_Status = dtNL_Mails.Status.Cancelled.ToString();
                                    // The description is appended after the current error count,
                                    // giving a line like "0 description" for a row that never
                                    // failed before; the count itself is not raised here.
                                    row.F_ErrorMessage = string.Format("{0}{1} {2}\r\n", row.F_ErrorMessage, row.F_ErrorCount, elemList[0].InnerText);
                                }
                                // Send date and raw reply are stored for both outcomes, and
                                // DB_Update persists the new status so the row is not fetched as
                                // Prepared again.
                                row.F_SendDate = DateTime.Now;
                                row.F_SendReport = response;
                                row.DB_Update();
                            }
                        }
                        catch (Exception e)
                        {
                            // Failures of a single row are isolated here so the loop goes on with
                            // the next row. The count is raised before the check, so the row is
                            // cancelled once its count reaches 2: a fresh row goes from 0 to 1 and
                            // stays Prepared for a retry next cycle, and its next failure takes it
                            // to 2, where 2 + 1 >= 3 cancels it.
                            toLog(string.Format("[webSMSSend] Odbiorca = {0} error:\r\n{1}", row.F_Recipient, e), Shareds.eMsgType.eException);
                            row.F_ErrorCount += 1;
                            row.F_ErrorMessage = string.Format("{0}{1} {2}\r\n", row.F_ErrorMessage, row.F_ErrorCount, e.Message);
                            if (row.F_ErrorCount + 1 >= 3)
                            {
                                row.F_Status = dtNL_Mails.Status.Cancelled.ToString();
                            }
                            row.DB_Update();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Reached only by failures outside the per-row handling, such as a DB_Update that
                // throws inside the per-row catch; the pass ends and the next cycle starts again
                // from the database.
                toLog(string.Format("[webSMSSend] error:\r\n{0}", e), Shareds.eMsgType.eException);
            }
        }

        #endregion

        #region Reciever

        /// <summary>
        /// Fetches inbound SMS with one getReceivedMessages request and inserts each returned
        /// message as a new Recieved row for this profile. It resumes from lastMessageId when one
        /// is known and otherwise asks for the last month; messages are stored one by one and
        /// lastMessageId advances after each, so a failure midway keeps those already stored.
        /// </summary>
        private void webSMSGet()
        {
            HttpWebRequest webReq = null;
            X509Certificate2 clientCertificate = null;
            string smsid = "";
            try
            {
                StringBuilder postDataString = new StringBuilder();
                postDataString.Append(@"<?xml version=""1.0"" encoding=""UTF-8"" standalone=""yes""?>");
                postDataString.Append(@"<SupRequest xmlns=""http://supera.tls.pl/api"">");
                postDataString.Append(@"<header xmlns="""">");
                postDataString.Append(@"<transactionId>").Append(System.Guid.NewGuid().ToString()).Append(@"</transactionId>");
                postDataString.Append(@"<timestamp>").Append(DateTime.Now.ToString(@"yyyy-MM-ddTHH:mm:ss")).Append(@"</timestamp>");
                postDataString.Append(@"<nws>").Append(pSettings.F_POP3Server).Append(@"</nws>");
                postDataString.Append(@"<MSISDN>").Append(pSettings.F_FromEmail).Append(@"</MSISDN>");
                postDataString.Append(@"</header>");
                postDataString.Append(@"<getReceivedMessages xmlns="""">");
                // An id of 3 or more characters is sent as firstMessageId; null, empty or 1 to 2
                // character values fall back to a time range from one month before the current
                // time up to now.
                if (lastMessageId != null && lastMessageId.Length > 2)
                {
                    postDataString.Append(@"<firstMessageId>").Append(lastMessageId).Append(@"</firstMessageId>");
                }
                else
                {
                    postDataString.Append(@"<timeRange>");
                    postDataString.Append(@"<from>").Append(DateTime.Now.AddMonths(-1).ToString(@"yyyy-MM-ddTHH:mm:ss")).Append(@"</from>");
                    postDataString.Append(@"<to>").Append(DateTime.Now.ToString(@"yyyy-MM-ddTHH:mm:ss")).Append(@"</to>");
                    postDataString.Append(@"</timeRange>");
                }
                postDataString.Append(@"</getReceivedMessages>");
                postDataString.Append(@"</SupRequest>");

                webReq = (HttpWebRequest)WebRequest.Create(pSettings.F_SMTPServer);
                if (!string.IsNullOrEmpty(pSettings.F_UserName))
                {
                    clientCertificate = Shareds.FindCertificate(pSettings.F_UserName);
                }
                if (clientCertificate != null) { webReq.ClientCertificates.Add(clientCertificate); }

                webReq.UserAgent = ".NET Framework Example Client";
                webReq.Method = "POST";
                webReq.KeepAlive = false;
                webReq.ContentLength = postDataString.Length;
                webReq.ContentType = "application/x-www-form-urlencoded";
                using (StreamWriter requestWriter = new StreamWriter(webReq.GetRequestStream(), encode))
                {
                    requestWriter.Write(postDataString);
                    requestWriter.Close();
                }

                HttpWebResponse webResponse = (HttpWebResponse)webReq.GetResponse();
                if (webResponse.Cookies.Count > 0) { cookieCollectionShared = webResponse.Cookies; }

                StreamReader responseReader = new StreamReader(webResponse.GetResponseStream(), encode);

                String response = responseReader.ReadToEnd();
                responseReader.Close();
                webResponse.Close();

                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(response);

                XmlNodeList elemList = xmlDoc.GetElementsByTagName("status");
                if (elemList[0].InnerText == "OK")
                {
                    elemList = xmlDoc.GetElementsByTagName("messages");
                    // Each child of the first messages element is one message. A new GUID becomes
                    // F_MailID, so every stored message is a new row, and the raw inner XML is
                    // kept in F_Source.
                    foreach (XmlNode tmpNode in elemList[0])
                    {
                        dtNL_Mails row = new dtNL_Mails();

                        row.F_MailID = System.Guid.NewGuid().ToString();
                        row.F_Source = tmpNode.InnerXml;
                        bool skipMessage = false;
                        // Child elements are matched by name and unknown ones ignored. The message
                        // whose id equals lastMessageId is skipped because it was stored in an
                        // earlier poll; the break inside the switch only leaves the switch, so the
                        // check after it leaves the loop.
                        foreach (XmlElement tmpAtt in tmpNode.ChildNodes)
                        {
                            switch (tmpAtt.Name)
                            {
                                case "messageId":
                                    smsid = tmpAtt.InnerText;
                                    if (smsid == lastMessageId) { skipMessage = true; break; }
                                    row.F_ServerMailID = smsid;
                                    break;
                                // For an inbound message the MSISDN is stored in F_Recipient.
                                case "MSISDN":
                                    row.F_Recipient = tmpAtt.InnerText;
                                    break;
                                case "sendDate":
                                    DateTime dtSend;
                                    // A send date that does not parse is replaced by the current
                                    // time rather than rejecting the message.
                                    if (DateTime.TryParse(tmpAtt.InnerText, out dtSend))
                                    {
                                        row.F_SendDate = dtSend;
                                    }
                                    else
                                    {
                                        row.F_SendDate = DateTime.Now;
                                    }
                                    break;
                                case "content":
                                    // DecodeAnsi gets the encoding names in the reverse order of
                                    // webSMSSend.
                                    row.F_HtmlBody = Shareds.DecodeAnsi(tmpAtt.InnerText, "iso8859-2", "UTF-8");
                                    break;
                            }
                            if (skipMessage) break;
                        }
                        if (skipMessage) continue;
                        row.F_ProfileID = MyProfileID;
                        row.F_isSMS = true;
                        row.F_CREDATE = DateTime.Now;
                        row.F_Status = dtNL_Mails.Status.Recieved.ToString();
                        row.DB_Update();
                        // Advanced only after DB_Update returns, so a message whose insert throws
                        // is not marked as seen, and the exception ends the loop through the outer
                        // catch.
                        lastMessageId = smsid;

                        toLog(string.Format("[webSMSGet] odebrano SMS: \"{0}\" od \"{1}\"", row.F_HtmlBody, row.F_Recipient), Shareds.eMsgType.eDebug);
                    }
                }
                else
                {
                    elemList = xmlDoc.GetElementsByTagName("description");
                    toLog(string.Format("[webSMSGet] error: {0}", elemList[0].InnerText), Shareds.eMsgType.eWarning);
                    elemList = xmlDoc.GetElementsByTagName("code");
                    // On gateway code 514 the stored id is dropped, so the next poll falls back to
                    // the one-month time range instead of repeating the same firstMessageId.
                    if (elemList[0].InnerText == @"514")
                    {
                        lastMessageId = null;
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure, including a reply without status, messages, description or code
                // elements, is only logged; lastMessageId keeps whatever value it reached.
                toLog(string.Format("[webSMSGet] error:\r\n{0}", e), Shareds.eMsgType.eException);
            }
        }

        #endregion

        #region StatusReciever

        /// <summary>
        /// Checks delivery of each Sent SMS row of this profile with one getShipmentStatus request
        /// per row, using the shipmentId stored by webSMSSend. DELIVERED makes the row Completed
        /// and UNDELIVERED makes it Undelivered; any other state is only recorded in
        /// F_DeliveryReport, so the row stays Sent and is checked again next cycle. A non-OK reply
        /// sets the row to Error with the whole reply as its report.
        /// </summary>
        private void webSMSGetStatus()
        {
            dtNL_Mails[] rows = null;
            dtNL_Mails row = null;
            HttpWebRequest webReq = null;
            X509Certificate2 clientCertificate = null;
            try
            {
                rows = getDataToConfirm(MyProfileID);
                if (rows != null)
                {
                    if (rows.Length > 0) { toLog(string.Format("[webSMSGetStatus] Pobrano {0} z bazy", rows.Length), Shareds.eMsgType.eDebug); }
                    for (long i = 0; i <= rows.Length - 1; i++)
                    {
                        row = rows[i];
                        try
                        {
                            if (row.F_isSMS)
                            {
                                StringBuilder postDataString = new StringBuilder();
                                postDataString.Append(@"<?xml version=""1.0"" encoding=""UTF-8"" standalone=""yes""?>");
                                postDataString.Append(@"<SupRequest xmlns=""http://supera.tls.pl/api"">");
                                postDataString.Append(@"<header xmlns="""">");
                                postDataString.Append(@"<transactionId>").Append(System.Guid.NewGuid().ToString()).Append(@"</transactionId>");
                                postDataString.Append(@"<timestamp>").Append(DateTime.Now.ToString(@"yyyy-MM-ddTHH:mm:ss")).Append(@"</timestamp>");
                                postDataString.Append(@"<nws>").Append(pSettings.F_POP3Server).Append(@"</nws>");
                                postDataString.Append(@"<MSISDN>").Append(pSettings.F_FromEmail).Append(@"</MSISDN>");
                                postDataString.Append(@"</header>");

                                postDataString.Append(@"<getShipmentStatus xmlns="""">");
                                postDataString.Append(@"<shipmentId>");
                                postDataString.Append(row.F_ServerMailID);
                                postDataString.Append(@"</shipmentId>");
                                postDataString.Append(@"</getShipmentStatus>");
                                postDataString.Append(@"</SupRequest>");

                                // SSL certificate
                                webReq = (HttpWebRequest)WebRequest.Create(pSettings.F_SMTPServer);
                                if (!string.IsNullOrEmpty(pSettings.F_UserName))
                                {
                                    clientCertificate = Shareds.FindCertificate(pSettings.F_UserName);
                                }
                                if (clientCertificate != null) { webReq.ClientCertificates.Add(clientCertificate); }

                                webReq.UserAgent = "VisionConnector.WebSMS_T";
                                webReq.Method = "POST";
                                webReq.KeepAlive = false;
                                webReq.ContentLength = postDataString.Length;
                                webReq.ContentType = "application/x-www-form-urlencoded";
                                using (StreamWriter requestWriter = new StreamWriter(webReq.GetRequestStream(), encode))
                                {
                                    requestWriter.Write(postDataString);
                                    requestWriter.Close();
                                }
                                HttpWebResponse webResponse = (HttpWebResponse)webReq.GetResponse();
                                if (webResponse.Cookies.Count > 0) { cookieCollectionShared = webResponse.Cookies; }

                                StreamReader responseReader = new StreamReader(webResponse.GetResponseStream(), encode);

                                String response = responseReader.ReadToEnd();
                                responseReader.Close();
                                webResponse.Close();

                                XmlDocument xmlDoc = new XmlDocument();
                                xmlDoc.LoadXml(response);

                                XmlNodeList elemList = xmlDoc.GetElementsByTagName("status");
                                if (elemList[0].InnerText == "OK")
                                {
                                    // Only the first shipmentElement is read, and of its children
                                    // only state acts; messageId and MSISDN are matched and
                                    // ignored.
                                    elemList = xmlDoc.GetElementsByTagName("shipmentElement");
                                    foreach (XmlElement tmpAtt in elemList[0].ChildNodes)
                                    {
                                        switch (tmpAtt.Name)
                                        {
                                            case "messageId":
                                                break;
                                            case "MSISDN":
                                                break;
                                            case "state":
                                                if (tmpAtt.InnerText == "DELIVERED")
                                                {
                                                    row.F_Status = dtNL_Mails.Status.Completed.ToString();
                                                    row.F_DeliveryReport = tmpAtt.InnerText;
                                                    row.F_UPDDATE = DateTime.Now;
                                                    row.F_UPDUSER = MyProfileID;
                                                    row.DB_Update();
                                                    toLog(string.Format("[webSMSGetStatus] SMS dostarczony: \"{0}\"", row.F_Recipient), Shareds.eMsgType.eDebug);
                                                }
                                                else if (tmpAtt.InnerText == "UNDELIVERED")
                                                {
                                                    row.F_Status = dtNL_Mails.Status.Undelivered.ToString();
                                                    row.F_DeliveryReport = tmpAtt.InnerText;
                                                    row.F_UPDDATE = DateTime.Now;
                                                    row.F_UPDUSER = MyProfileID;
                                                    row.DB_Update();
                                                    toLog(string.Format("[webSMSGetStatus] SMS nie dostarczony: \"{0}\"", row.F_Recipient), Shareds.eMsgType.eWarning);
                                                }
                                                else
                                                {
                                                    row.F_DeliveryReport = tmpAtt.InnerText;
                                                    row.F_UPDDATE = DateTime.Now;
                                                    row.F_UPDUSER = MyProfileID;
                                                    row.DB_Update();
                                                }
                                                break;
                                        }
                                    }
                                }
                                else
                                {
                                    // F_SendDate is overwritten here with the time of the failed
                                    // check.
                                    elemList = xmlDoc.GetElementsByTagName("description");
                                    toLog(string.Format("[webSMSGetStatus] error: {0}", elemList[0].InnerText), Shareds.eMsgType.eWarning);
                                    row.F_Status = dtNL_Mails.Status.Error.ToString();
                                    row.F_DeliveryReport = response;
                                    row.F_SendDate = DateTime.Now;
                                    row.DB_Update();
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // Same retry rule as in webSMSSend: the second failure of a row
                            // cancels it, so a Sent row whose status cannot be fetched twice
                            // becomes Cancelled and is no longer checked.
                            toLog(string.Format("[webSMSGetStatus] error:\r\n{0}", e), Shareds.eMsgType.eException);
                            row.F_ErrorCount += 1;
                            row.F_ErrorMessage = string.Format("{0}{1} {2}\r\n", row.F_ErrorMessage, row.F_ErrorCount, e.Message);
                            if (row.F_ErrorCount + 1 >= 3)
                            {
                                row.F_Status = dtNL_Mails.Status.Cancelled.ToString();
                            }
                            row.DB_Update();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Failures outside the per-row handling go to Shareds.Error here rather than to
                // toLog.
                Shareds.Error(e);
            }
        }

        #endregion

        /// <summary>
        /// Logs at information level.
        /// </summary>
        private void toLog(string vText)
        {
            toLog(vText, Shareds.eMsgType.eInformation);
        }
        private void toLog(string vText, Shareds.eMsgType MsgType)
        {
            // Locking on the Shareds type object serializes log calls from the worker threads and
            // Stop helper threads of all instances; the profile ID prefix tells their lines apart.
            lock (typeof(Shareds))
            {
                Shareds.ToLog(string.Format("[{0}] {1}", MyProfileID, vText), MsgType);
            }
        }

        /// <summary>
        /// Get all mail to send from databazas
        /// </summary>
        /// <returns></returns>
        private dtNL_Mails[] getDataToSend(string vProfileID)
        {
            // Any exception becomes null, which the caller treats as nothing to send in this
            // cycle.
            try
            {
                dtNL_Mails.Status vStatus = dtNL_Mails.Status.Prepared;
                return dtNL_Mails.DB_GetByStatus(vStatus.ToString(), vProfileID);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the Sent rows that webSMSGetStatus checks; like getDataToSend, a failed query
        /// yields null.
        /// </summary>
        private dtNL_Mails[] getDataToConfirm(string vProfileID)
        {
            try
            {
                dtNL_Mails.Status vStatus = dtNL_Mails.Status.Sent;
                return dtNL_Mails.DB_GetByStatus(vStatus.ToString(), vProfileID);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Zamiana diakrytów
        /// </summary>
        /// <param name="vSMS"></param>
        /// <returns></returns>
        private static string removePLchar(string vSMS)
        {
            // Replaces each of the 18 listed Polish diacritic letters, lower and upper case, with
            // its base Latin letter, so "Łódź" becomes "Lodz"; other characters pass through
            // unchanged.
            StringBuilder SMS = new StringBuilder(vSMS);
            SMS.Replace("ą", "a");
            SMS.Replace("ć", "c");
            SMS.Replace("ę", "e");
            SMS.Replace("ł", "l");
            SMS.Replace("ń", "n");
            SMS.Replace("ó", "o");
            SMS.Replace("ś", "s");
            SMS.Replace("ź", "z");
            SMS.Replace("ż", "z");
            SMS.Replace("Ą", "A");
            SMS.Replace("Ć", "C");
            SMS.Replace("Ę", "E");
            SMS.Replace("Ł", "L");
            SMS.Replace("Ń", "N");
            SMS.Replace("Ó", "O");
            SMS.Replace("Ś", "S");
            SMS.Replace("Ź", "Z");
            SMS.Replace("Ż", "Z");
            return SMS.ToString();
        }

        /// <summary>
        /// Returns the ServerMailID of the most recently created Recieved row of the profile, used
        /// to resume inbound polling. The status name is formatted into the SQL text while the
        /// profile id is passed as a parameter, with a null id sent as DBNull. Any exception yields
        /// an empty string, which webSMSGet treats as having no id.
        /// </summary>
        private static string getLastServerMailID(string _ProfileID)
        {
            string r = "";
            string sql = string.Format("SELECT TOP 1 ServerMailID FROM NL_Mails WITH (NOLOCK) WHERE Status = '{0}' AND ProfileID = @ProfileID ORDER BY CREDATE DESC", dtNL_Mails.Status.Recieved.ToString());
            try
            {
                r = (string)SqlHelper.ExecuteScalar(Configure.ConnectionStringMSSQL, CommandType.Text, sql, new SqlParameter("@ProfileID", (object)_ProfileID ?? DBNull.Value));
            }
            catch (Exception)
            {
                r = "";
            }
            return r;
        }

        /// <summary>
        /// Timer-driven form of one cycle: it disables the timer for the duration of the work, runs
        /// the send, receive and status phases as mainProcess does, then re-enables the timer with
        /// the profile interval. It returns without re-enabling when a stop was requested. Its
        /// receive phase checks F_SMTPServer rather than F_POP3Server.
        /// </summary>
        [Obsolete("Używać wątka mainProcess!")]
        /// <summary>
        /// Timer Event - wysyła maile i sprawdza czy sa nowe
        /// </summary>
        private void myTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            myTimer.Enabled = false;    // wyłączenie timera do zakończenia wysyłania/odbioru

            // NR
            if (pSettings.F_SMTPEnabled && pSettings.F_SMTPServer != "")
            {
                MyStatus = eStatus.Sending;
                webSMSSend();
                if (stopInProgres) { toLog("Wysyłanie zakończone"); MyStatus = eStatus.Stoped; return; }
            }

            // NO
            if (pSettings.F_POP3Enabled && pSettings.F_SMTPServer != "")
            {
                MyStatus = eStatus.Recieving;
                webSMSGet();
                if (stopInProgres) { toLog("Odbieranie zakończone"); MyStatus = eStatus.Stoped; return; }
            }

            // SQL GET
            if (pSettings.F_EnabLeSQLJOB)
            {
                MyStatus = eStatus.StatusRecieving;
                webSMSGetStatus();
                if (stopInProgres) { toLog("Odbieranie statusów zakończone"); MyStatus = eStatus.Stoped; return; }
            }

            myTimer.Interval = pSettings.IntervalInMilliseconds();
            myTimer.Enabled = true;     //właczenie timera ponownie po zakończeniu wysyłania/odbioru
            MyStatus = eStatus.Waiting;
        }

        /// <summary>
        /// Worker loop: each cycle runs the send, receive and status phases, each only if enabled
        /// in the profile, then sleeps for the profile interval. stopInProgres is checked after
        /// each phase and before the later ones start, so a stop requested mid-cycle ends the loop
        /// after the running phase. An exception escaping a phase is logged and the loop starts the
        /// next cycle without sleeping.
        /// </summary>
        private void mainProcess()
        {
            bool exit = false;
            do
            {
                try
                {
                    // NR
                    if (pSettings.F_SMTPEnabled && pSettings.F_SMTPServer != "")
                    {
                        MyStatus = eStatus.Sending;
                        webSMSSend();
                        if (stopInProgres) { toLog("Wysyłanie zakończone"); MyStatus = eStatus.Stoped; exit = true; }
                    }

                    // NO
                    if (pSettings.F_POP3Enabled && pSettings.F_POP3Server != "" && !stopInProgres)
                    {
                        MyStatus = eStatus.Recieving;
                        webSMSGet();
                        if (stopInProgres) { toLog("Odbieranie zakończone"); MyStatus = eStatus.Stoped; exit = true; }
                    }

                    // SQL GET
                    if (pSettings.F_EnabLeSQLJOB && !stopInProgres)
                    {
                        MyStatus = eStatus.StatusRecieving;
                        webSMSGetStatus();
                        if (stopInProgres) { toLog("Odbieranie statusów zakończone"); MyStatus = eStatus.Stoped; exit = true; }
                    }

                    if (!stopInProgres)
                    {
                        // co ile sprawdza czy poczta do wysyłania dostępna
                        try
                        {
                            MyStatus = eStatus.Waiting;
                            // An interrupt from checkStop lands here and ends the loop; a stop
                            // requested while not sleeping is seen at the checks after each phase.
                            System.Threading.Thread.Sleep(pSettings.IntervalInMilliseconds());
                        }
                        catch (ThreadInterruptedException)
                        {
                            toLog("wątek przerwany", Shareds.eMsgType.eDebug);
                            MyStatus = eStatus.Stoped;
                            exit = true;
                        }
                    }
                    else
                    {
                        // Reached when a phase saw the stop flag, or when a stop arrived between
                        // the last phase and this check.
                        MyStatus = eStatus.Stoped;
                        exit = true;
                    }
                }
                catch (Exception e)
                {
                    toLog(string.Format("[mainProcess] błąd:\r\n{1}", MyProfileID, e), Shareds.eMsgType.eException);
                }
            } while (!exit);
        }

        #region Internal enum-Structures

        /// <summary>
        /// Phase reported through MyStatus: Waiting while sleeping between cycles; Sending,
        /// Recieving and StatusRecieving during the three phases; Stoped before Start and after the
        /// worker has ended.
        /// </summary>
        public enum eStatus
        {
            Stoped
            , Waiting
            , Sending
            , Recieving
            , StatusRecieving
        }

        #endregion
    }
}
