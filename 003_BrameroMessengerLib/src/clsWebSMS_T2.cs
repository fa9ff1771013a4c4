/*
 * Runs a background loop for one mail profile. The loop sends SMS records waiting in the NL_Mails
 * store to an HTTP XML messaging API and later polls the same API for their delivery state. Start
 * runs mainProcess on a dedicated thread. Each pass calls webSMSSend for records in Wait status,
 * then webSMSGet, then webSMSGetStatus for records in Accepted status, each gated by profile
 * flags, and then sleeps for the profile interval. webSMSSend marks a record Accepted and keeps
 * the API messageId in F_ServerMailID, which webSMSGetStatus later uses to build its status URL,
 * so a record moves from Wait through Accepted to SENT, Send or Error. Stop sets a flag that the
 * loop checks between phases, and from a helper thread it interrupts the sleep and waits until the
 * worker thread has ended.
 */
using System;
using System.Text;
using Bramero.Messenger.Data;
using System.IO;
using System.Net;
using System.Security;
using System.Xml;
using Bramero.Base.Configuration;
using System.Threading;
using System.Data;
using System.Data.SqlClient;
using Bramero.Tools.DataAccess;

namespace Bramero.Messenger.Lib
{
    /// <summary>
    /// One instance serves one profile and owns one worker thread. MyStatus and stopInProgres are
    /// written and read by both the caller's thread and the worker. The ISO-8859-2 encoding is
    /// static, so every instance writes request bodies and reads replies with the same single-byte
    /// code page. cookieCollectionShared is also static, so whichever instance last received a
    /// response carrying cookies replaces the collection for all instances.
    /// </summary>
    internal class clsWebSMS_T2
    {
        /// <summary>
        /// Stan usługi
        /// </summary>
        public enum eStatus
        {
            #region Definicja enum

            /// <summary>
            /// Usługa zatrzymana
            /// </summary>
            Stoped = 0,
            /// <summary>
            /// Usługa czeka na aktywację nowego okna obserwacji, może pracować
            /// </summary>
            Waiting = 1,
            /// <summary>
            /// Usługa jest właśnie w trakcie pracy - wysyła
            /// </summary>
            Sending = 2,
            /// <summary>
            /// Usługa jest właśnie w trakcie pracy - odbiera
            /// </summary>
            Recieving = 3,
            /// <summary>
            /// Usługa jest właśnie w trakcie sprawdzenia statusów
            /// </summary>
            StatusRecieving = 4            

            #endregion
        }

        /// <summary>
        /// ProfileID do którego odnosi się dany proces wysyłania/odbierania WebSMS
        /// </summary>
        public string MyProfileID;
        /// <summary>
        /// Stan procesu - odpowiada poszczególnym funkcjom usługi
        /// </summary>
        public eStatus MyStatus;
        /// <summary>
        /// Zawiera teraz profile poczty w tym przypadku profile skrzynki do wysyłania WebSMS
        /// </summary>
        private dtNL_MailsProfiles pSettings;
        /// <summary>
        /// Private internal only - timer.
        /// </summary>
        private System.Timers.Timer myTimer;
        /// <summary>
        /// Private internal only - zatrzymuje zaraz kiedy tylko może
        /// </summary>
        private bool stopInProgres;
        /// <summary>
        /// Static
        /// </summary>
        private static Encoding encode = Encoding.GetEncoding("iso-8859-2");
        /// <summary>
        /// Private - wątek przetwarzający żądania
        /// </summary>
        private Thread myThread;
        /// <summary>
        /// API - Ciasteczka niezbędne do kontynuacji sesji
        /// </summary>
        private static CookieCollection cookieCollectionShared;
        /// <summary>
        /// zmienna zawiera ostatnie ID wiadomości WebSMS które wysłano
        /// </summary>
        private string lastMessageId;
        /// <summary>
        /// Link główny do API: LIVE
        /// </summary>
        private static string mainAPILink = "https://platformaglosowa.t-mobile.pl/api/messaging/";
        
        
        public clsWebSMS_T2(dtNL_MailsProfiles rSettings)
        {
            // The settings object is kept by reference and read again on every pass, so interval,
            // server and flag values are used as they stand at each read, not as they were at
            // construction.
            pSettings = rSettings;
            MyProfileID = pSettings.F_ProfileID;
            // Runs a database query during construction; getLastServerMailID turns any query
            // failure into an empty string.
            lastMessageId = getLastServerMailID(MyProfileID);

            // The thread is only created here and is started by Start; a Thread object cannot be
            // started a second time, so each instance can be started once.
            myThread = new Thread(mainProcess);
            MyStatus = eStatus.Stoped;
        }
        /// <summary>
        /// Startujemy w osobnym wątku
        /// </summary>
        internal void Start()
        {
            toLog("Uruchamianie...");
            // Status and the stop flag are reset before the thread starts, so the first pass of
            // mainProcess does not see an earlier stop request.
            MyStatus = eStatus.Waiting;
            stopInProgres = false;
            myThread.Start();
            toLog("Uruchomiony.");
        }

        /// <summary>
        /// Zatrzymujemy w osobnym wątku
        /// </summary>
        public void Stop()
        {
            toLog("Zatrzymywanie...");
            // The worker checks this flag only after a phase and before sleeping, so a phase
            // already running, such as a batch of HTTP sends, finishes before the loop ends.
            stopInProgres = true;
            // Waiting for the worker happens on its own thread, so Stop returns to its caller at
            // once instead of blocking until the current phase completes.
            Thread checkT = new Thread(checkStop);
            checkT.Start();
        }

        /// <summary>
        /// Zatrzymujemy w osobnym wątku checker
        /// </summary>
        private void checkStop()
        {
            //wymuszenie bo inaczej nie może się usunąc bo WaitSleepJoin
            if (myThread != null)
            {
                // If the worker is blocked in its sleep between passes, Interrupt raises
                // ThreadInterruptedException inside it, which mainProcess catches as the end of
                // the loop. In any other state no interrupt is sent, and the flag alone ends the
                // loop.
                if (myThread.ThreadState == ThreadState.WaitSleepJoin)
                {
                    myThread.Interrupt();
                    toLog("Wymuszenie zatrzymania...", Shareds.eMsgType.eDebug);
                }
            }

            //Status informacyjny
            if (MyStatus == eStatus.Sending)
            {
                toLog("Oczekiwanie na zakończenie wysyłania WebSMS T2...");
            }
            else if (MyStatus == eStatus.Recieving)
            {
                toLog("Oczekiwanie na zakończenie odbierania WebSMS T2...");
            }

            toLog("Oczekiwanie na zatrzymanie wątku...", Shareds.eMsgType.eDebug);

            if (myThread != null)
            {
                // Polls the worker's state every 500 ms until it reports Stopped, so MyStatus
                // becomes Stoped only after the worker has really finished.
                if (myThread.ThreadState != ThreadState.Stopped)
                {
                    do
                    {
                        System.Threading.Thread.Sleep(500);
                    } while (myThread.ThreadState != ThreadState.Stopped);
                }
            }

            toLog("Zatrzymany");
            MyStatus = eStatus.Stoped;
        }
        /// <summary>
        /// Właściwe wysyłanie WebSMS
        /// </summary>
        private void webSMSSend()
        {
            // Each record is handled inside its own try block, so a failure on one record is
            // written to that record and the loop moves on. Only a failure outside that block,
            // such as while loading the list, reaches the outer catch, where it is just logged.
            dtNL_Mails[] listaWiadomosci = null;
            dtNL_Mails oWiadomosc = null;
            HttpWebRequest myW = null;
            string mWeb;

            try
            {
                // Loads this profile's records in Wait status; getDataToSend returns null on a
                // database error, and then nothing is sent in this pass.
                listaWiadomosci = getDataToSend(MyProfileID);
                if (listaWiadomosci != null)
                {
                    if (listaWiadomosci.Length > 0)
                        toLog(string.Format("[webSMSSend] Pobrano {0} z bazy", listaWiadomosci.Length), Shareds.eMsgType.eDebug);

                    for (long i = 0; i <= listaWiadomosci.Length - 1; i++)
                    {
                        oWiadomosc = listaWiadomosci[i];

                        try
                        {
                            // Records whose F_isSMS is not true are left in Wait status untouched,
                            // so they are fetched again on every pass.
                            if (oWiadomosc.F_isSMS == true)
                            {
                                // The request body is built as text. Record values (recipients and
                                // message text) are escaped with SecurityElement.Escape, while
                                // profile values are appended as they are.
                                StringBuilder xmlSMS = new StringBuilder();                                
                                
                                xmlSMS.Append("<sendSms xmlns=\"conf\">");
                                xmlSMS.Append("<sender>");

                                // The sender element takes one of three forms: dynamic with a
                                // dynamicId, static with a staticId, or a plain ccn. With no reply
                                // name on the record, the profile's F_Password value chooses
                                // between dynamic and ccn. With a reply name, the reply name
                                // chooses between static and ccn.
                                if (oWiadomosc.F_ReplyName == null || oWiadomosc.F_ReplyName.Length == 0)
                                {
                                    // Compared exactly and case-sensitively: only "T" gives the
                                    // dynamic form. "N", any other value and null (a switch on a
                                    // null string goes to default) give the ccn form.
                                    switch (pSettings.F_Password)
                                    {
                                        case "T"://Jeżeli CCN ma wartość T  
                                            // Under "T" an empty F_DisplayName writes nothing at
                                            // all, so the sender element stays empty; there is no
                                            // fallback to ccn.
                                            if (pSettings.F_DisplayName.Length > 0)
                                            {
                                                xmlSMS.Append("<dynamic>").Append("<dynamicId>").Append(pSettings.F_DisplayName).Append("</dynamicId>");
                                                if (pSettings.F_POP3Server.Length > 0)
                                                {
                                                    // Every CCN value in this method follows the same
                                                    // length rule. A 13-character value is sent
                                                    // unchanged, an 11-character value gets "00" in
                                                    // front, and any other non-zero length gets "0048"
                                                    // in front. For example "48600111222" (11) becomes
                                                    // "0048600111222" and "600111222" (9) becomes
                                                    // "0048600111222", both 13 characters.
                                                    if (pSettings.F_POP3Server.Length == 13)
                                                    {
                                                        xmlSMS.Append("<billingCcn>").Append(pSettings.F_POP3Server).Append("</billingCcn>");
                                                    }
                                                    else
                                                    {
                                                        //uwaga - bug na Tmobile - nie potrafią zlikwidować bugu
                                                        if (pSettings.F_POP3Server.Length == 11)
                                                        {
                                                            xmlSMS.Append("<billingCcn>").Append("00").Append(pSettings.F_POP3Server).Append("</billingCcn>");
                                                        }
                                                        else
                                                        {
                                                            xmlSMS.Append("<billingCcn>").Append("0048").Append(pSettings.F_POP3Server).Append("</billingCcn>");
                                                        }
                                                    }
                                                }
                                                xmlSMS.Append("</dynamic>");
                                            }
                                            break;
                                        case "N":
                                        default:
                                            // In the default branch an empty F_POP3Server writes
                                            // nothing, leaving an empty sender element.
                                            if (pSettings.F_POP3Server.Length > 0)
                                            {
                                                if (pSettings.F_POP3Server.Length == 13)
                                                {
                                                    xmlSMS.Append("<ccn>").Append(pSettings.F_POP3Server).Append("</ccn>");
                                                }
                                                else
                                                {
                                                    //uwaga - bug na Tmobile - nie potrafią zlikwidować bugu
                                                    if (pSettings.F_POP3Server.Length == 11)
                                                    {
                                                        xmlSMS.Append("<ccn>").Append("00").Append(pSettings.F_POP3Server).Append("</ccn>");
                                                    }
                                                    else
                                                    {
                                                        xmlSMS.Append("<ccn>").Append("0048").Append(pSettings.F_POP3Server).Append("</ccn>");
                                                    }
                                                }
                                            }
                                            break;
                                    }
                                }
                                else
                                { //wszystkie pozostałe pola przyjmują typ static
                                    // Only reply names of 1 to 11 characters reach the switch;
                                    // longer ones take the plain ccn branch below.
                                    if (oWiadomosc.F_ReplyName.Length > 0 && oWiadomosc.F_ReplyName.Length < 12)//wielkość pola w WebSMS
                                    {
                                        // Matching uses ToUpper, so "t" and "textid" also choose
                                        // the static form; every other value, whether listed or
                                        // not, ends in the ccn form.
                                        switch (oWiadomosc.F_ReplyName.ToUpper())
                                        {
                                            case "T":
                                            case "TEXTID":
                                                // As in the dynamic case, an empty F_DisplayName
                                                // leaves the sender element empty.
                                                if (pSettings.F_DisplayName.Length > 0)
                                                {
                                                    xmlSMS.Append("<static>");
                                                    xmlSMS.Append("<staticId>").Append(pSettings.F_DisplayName).Append("</staticId>");
                                                    if (pSettings.F_POP3Server.Length > 0)
                                                    {
                                                        if (pSettings.F_POP3Server.Length == 13)
                                                        {
                                                            xmlSMS.Append("<billingCcn>").Append(pSettings.F_POP3Server).Append("</billingCcn>");
                                                        }
                                                        else
                                                        {
                                                            //uwaga - bug na Tmobile - nie potrafią zlikwidować bugu
                                                            if (pSettings.F_POP3Server.Length == 11)
                                                            {
                                                                xmlSMS.Append("<billingCcn>").Append("00").Append(pSettings.F_POP3Server).Append("</billingCcn>");
                                                            }
                                                            else
                                                            {
                                                                xmlSMS.Append("<billingCcn>").Append("0048").Append(pSettings.F_POP3Server).Append("</billingCcn>");
                                                            }
                                                        }
                                                    }
                                                    xmlSMS.Append("</static>");
                                                }
                                                break;
                                            case "M":
                                            case "MSISDN":
                                            case "N":
                                            case "NWS":
                                            default: //lub wszystko inne domyślnie
                                                if (pSettings.F_POP3Server.Length > 0)
                                                {
                                                    if (pSettings.F_POP3Server.Length == 13)
                                                    {
                                                        xmlSMS.Append("<ccn>").Append(pSettings.F_POP3Server).Append("</ccn>");
                                                    }
                                                    else
                                                    {
                                                        if (pSettings.F_POP3Server.Length == 11)
                                                        {
                                                            //uwaga - bug na Tmobile - nie potrafią zlikwidować bugu
                                                            xmlSMS.Append("<ccn>").Append("00").Append(pSettings.F_POP3Server).Append("</ccn>");
                                                        }
                                                        else
                                                        {
                                                            xmlSMS.Append("<ccn>").Append("0048").Append(pSettings.F_POP3Server).Append("</ccn>");
                                                        }
                                                    }
                                                }
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        // Reached for reply names of 12 or more characters; the
                                        // result is the same as the default branch of the switch
                                        // above.
                                        if (pSettings.F_POP3Server.Length > 0)
                                        {
                                            if (pSettings.F_POP3Server.Length == 13)
                                            {
                                                xmlSMS.Append("<ccn>").Append(pSettings.F_POP3Server).Append("</ccn>");
                                            }
                                            else
                                            {
                                                if (pSettings.F_POP3Server.Length == 11)
                                                {
                                                    //uwaga - bug na Tmobile - nie potrafią zlikwidować bugu
                                                    xmlSMS.Append("<ccn>").Append("00").Append(pSettings.F_POP3Server).Append("</ccn>");
                                                }
                                                else
                                                {
                                                    xmlSMS.Append("<ccn>").Append("0048").Append(pSettings.F_POP3Server).Append("</ccn>");
                                                }
                                            }
                                        }
                                    }
                                }

                                xmlSMS.Append("</sender>");
                                xmlSMS.Append("<recipient>");

                                if (oWiadomosc.F_Recipient != null)
                                {
                                    //ODBIORCA
                                    string[] recipientsReadyToSplit = oWiadomosc.F_Recipient.Split(";,".ToCharArray());
                                    // The recipient field is split on semicolons and commas, and
                                    // empty or whitespace-only pieces are skipped, so "a;;b,"
                                    // yields two msisdn elements.
                                    foreach (string msisdnReady in recipientsReadyToSplit)
                                    {
                                        if (msisdnReady.Trim().Length > 0)
                                        {
                                            string msisdnTrim = msisdnReady.Trim();
                                            // A leading "+" is turned into "00" unless the number
                                            // already has 13 characters. The CCN length rule then
                                            // applies. For example "+48600111222" (12 characters)
                                            // becomes "0048600111222" (13) and is sent as is,
                                            // while a 13-character value starting with "+" keeps
                                            // its plus.
                                            if (msisdnTrim.StartsWith("+") && msisdnTrim.Length != 13)
                                                msisdnTrim = "00" + msisdnTrim.Substring(1);
                                            //uwaga - bug na Tmobile - nie potrafią zlikwidować bugu
                                            if (msisdnTrim.Length == 13) //+48 i 9 cyfr
                                                xmlSMS.Append("<msisdn>").Append(SecurityElement.Escape(msisdnTrim)).Append("</msisdn>");
                                            else if (msisdnTrim.Length == 11)
                                                xmlSMS.Append("<msisdn>").Append("00").Append(SecurityElement.Escape(msisdnTrim)).Append("</msisdn>");
                                            else
                                                xmlSMS.Append("<msisdn>").Append("0048").Append(SecurityElement.Escape(msisdnTrim)).Append("</msisdn>");
                                        }
                                    }
                                }
                                else
                                {
                                    // A null recipient field marks the record Error at once
                                    // without raising F_ErrorCount, and continue skips the HTTP
                                    // request. The record is not fetched again because it no
                                    // longer has Wait status.
                                    toLog(string.Format("[webSMS T2 Send] Brak MSISDN odbiorcy [{0}]", oWiadomosc.F_MailID), Shareds.eMsgType.eWarning);
                                    oWiadomosc.F_ErrorMessage = "Brak MSISDN odbiorcy";
                                    oWiadomosc.F_Status = dtNL_Mails.Status.Error.ToString();
                                    oWiadomosc.DB_Update();
                                    continue; //przechodzimy do następnego
                                }
                                
                                xmlSMS.Append("</recipient>");
                                xmlSMS.Append("<options>");
                                // Every message is sent with the validity period fixed to DAY.
                                xmlSMS.Append("<validityPeriod>DAY</validityPeriod>");
                                xmlSMS.Append("</options>");
                                // The text comes from F_HtmlBody, passed through
                                // Shareds.DecodeAnsi with the UTF-8 and iso8859-2 names, then
                                // escaped for XML.
                                xmlSMS.Append("<text>").Append(SecurityElement.Escape(Shareds.DecodeAnsi(oWiadomosc.F_HtmlBody, "UTF-8", "iso8859-2"))).Append("</text>");

                                xmlSMS.Append("</sendSms>");


                                // The profile's F_SMTPServer is the API base, and a slash is added
                                // only when missing. Both "x/api" and "x/api/" become
                                // "x/api/send/sms".
                                mWeb = pSettings.F_SMTPServer;                                
                                if (mWeb.EndsWith("/") == false) mWeb += "/";
                                mWeb += "send/sms";
                                myW = (HttpWebRequest)HttpWebRequest.Create(mWeb);
                                myW.PreAuthenticate = true;
                                // requestId carries the record's F_MailID. The service ID and key
                                // headers take the profile's F_FromEmail and F_UserName values.
                                myW.Headers.Add("requestId", oWiadomosc.F_MailID);
                                myW.Headers.Add("API_SERVICE_ID", pSettings.F_FromEmail);
                                myW.Headers.Add("API_KEY", pSettings.F_UserName);
                                myW.Accept = "application/xml";
                                myW.UserAgent = "E-BRAMERO Vision Connector";
                                myW.Method = "POST";
                                // With KeepAlive off the connection is closed after each request,
                                // so every message opens a new connection.
                                myW.KeepAlive = false;
                                myW.ContentLength = xmlSMS.Length;
                                myW.ContentType = "application/xml";

                                // Disposing the writer closes the request stream, which has to
                                // happen before GetResponse sends the request.
                                using (StreamWriter sWriter = new StreamWriter(myW.GetRequestStream(), encode))
                                {
                                    sWriter.Write(xmlSMS);
                                    sWriter.Close();
                                }

                                // For HTTP error statuses GetResponse throws WebException, so such
                                // replies are handled by the per-record catch block below and
                                // counted as errors there.
                                HttpWebResponse responseWeb = (HttpWebResponse)myW.GetResponse();

                                //jeżeli przechowuje ciastka - ustawiamy je globalnie
                                if (responseWeb.Cookies.Count > 0)
                                {
                                    // Replaces the static collection shared by all instances
                                    // whenever this response carries any cookie.
                                    cookieCollectionShared = responseWeb.Cookies;
                                }

                                //Zwraca musi bo to XML
                                StreamReader streamReadWeb = new StreamReader(responseWeb.GetResponseStream(), encode);
                                // The whole body is read and the response closed before parsing;
                                // StatusCode stays readable on the closed response object.
                                string streamResponeWeb = streamReadWeb.ReadToEnd();
                                streamReadWeb.Close();
                                responseWeb.Close();

                                XmlDocument xmlReportWeb = new XmlDocument();
                                // LoadXml throws on a body that is not XML, which sends the record
                                // to the error counting in the catch block.
                                xmlReportWeb.LoadXml(streamResponeWeb);
                                //Weryfikacja dla faktu akcpetacji
                                XmlNodeList nList = xmlReportWeb.GetElementsByTagName("messageId"); //Spodziewamy się just one - SMS

                                //OK
                                if (responseWeb.StatusCode == HttpStatusCode.OK)
                                {
                                    //Podtwierdzenie otrzymania - ale nie wysłania
                                    oWiadomosc.F_Status = dtNL_Mails.Status.Accepted.ToString();
                                    // Only the first messageId element is kept. If none is
                                    // present, nList[0] is null, and the exception that follows
                                    // counts as an error for the record.
                                    oWiadomosc.F_ServerMailID = nList[0].InnerText; //messageId najlepiej utrzymać do śledzenia
                                }
                                else
                                { //"Nie OK" - problem z dostarczeniem
                                    //wygenerujemy teraz odpowiedni kod
                                    nList = xmlReportWeb.GetElementsByTagName("description");//Spodziewamy się just one
                                    // This branch marks the record Error at once and appends the
                                    // first description text, without raising F_ErrorCount.
                                    oWiadomosc.F_Status = dtNL_Mails.Status.Error.ToString();//Order Denied
                                    // Messages accumulate one line per failure. With an empty
                                    // message and a count of 1, the field becomes "1 text"
                                    // followed by a line break.
                                    oWiadomosc.F_ErrorMessage = string.Format("{0}{1} {2}\r\n", oWiadomosc.F_ErrorMessage, oWiadomosc.F_ErrorCount, nList[0].InnerText);
                                }
                                //upatrujemy datę dostarczenia
                                oWiadomosc.F_SendDate = DateTime.Now;
                                // The send date and the full reply XML are stored whatever the
                                // outcome of the status check above.
                                oWiadomosc.F_SendReport = streamResponeWeb; //ponownie cały xml zwrotny
                                oWiadomosc.DB_Update();
                            }
                        }
                        catch (Exception ex)
                        {
                            toLog(string.Format("[webSMSSend] Odbiorca = {0} error:\r\n{1}", oWiadomosc.F_Recipient, ex), Shareds.eMsgType.eException);
                            // The count goes up first, and the status becomes Error when the new
                            // count plus one reaches 3. Starting from 0 the count becomes 1
                            // (1+1=2), so the record stays in Wait and is retried next pass. From
                            // 1 it becomes 2 (2+1=3), so the record becomes Error. This path
                            // therefore tries a record twice at most.
                            oWiadomosc.F_ErrorCount = oWiadomosc.F_ErrorCount + 1;
                            oWiadomosc.F_ErrorMessage = string.Format("{0}{1} {2}\r\n", oWiadomosc.F_ErrorMessage, oWiadomosc.F_ErrorCount, ex.Message);
                            if ((oWiadomosc.F_ErrorCount + 1) >= 3)
                                oWiadomosc.F_Status = dtNL_Mails.Status.Error.ToString();
                            oWiadomosc.DB_Update();
                        }
                    }
                }
            }
            catch (Exception local_error)
            {
                // Only logged; the records already handled in this pass keep their updates.
                toLog(string.Format("[webSMSSend] error:\r\n{0}", local_error), Shareds.eMsgType.eException);
            }
        }
        /// <summary>
        /// Pobieranie WebSMS
        /// </summary>
        private void webSMSGet()
        {
            //Brak metody
        }

        /// <summary>
        /// Pobieranie statusów WebSMS
        /// </summary>
        private void webSMSGetStatus()
        {
            // Polls the API for records that webSMSSend has marked Accepted. Each record is
            // handled in its own try block, with the same error counting as in sending.
            dtNL_Mails[] listaWiadomosci = null;
            dtNL_Mails oWiadomosc = null;
            string mWeb = null;
            try
            {
                // Only Accepted records are loaded; these are the ones holding a server message ID
                // from webSMSSend.
                listaWiadomosci = getDataToConfirm(MyProfileID);
                if (listaWiadomosci != null)
                {
                    if (listaWiadomosci.Length > 0)
                        toLog(string.Format("[webSMST2GetStatus] Pobrano {0} z bazy", listaWiadomosci.Length), Shareds.eMsgType.eDebug);


                    for (long i = 0; i <= listaWiadomosci.Length - 1; i++)
                    {
                        oWiadomosc = listaWiadomosci[i];

                        try
                        {
                            // Records whose F_isSMS is not true stay Accepted and are loaded again
                            // on every pass.
                            if (oWiadomosc.F_isSMS == true)
                            {

                                mWeb = pSettings.F_SMTPServer;                                
                                if (mWeb.EndsWith("/") == false)
                                    mWeb = mWeb + "/";
                                
                                // The URL ends with the stored server ID. For example, base
                                // "x/api" and ID "12345" give "x/api/shipping/status/12345".
                                mWeb = mWeb + "shipping/status/" + oWiadomosc.F_ServerMailID;

                                // Uses the same headers as sending but is a GET with no body;
                                // requestId is again the record's F_MailID.
                                HttpWebRequest myW = (HttpWebRequest)HttpWebRequest.Create(mWeb);
                                myW.PreAuthenticate = true;
                                myW.Headers.Add("requestId", oWiadomosc.F_MailID);
                                myW.Headers.Add("API_SERVICE_ID", pSettings.F_FromEmail);
                                myW.Headers.Add("API_KEY", pSettings.F_UserName);
                                myW.Accept = "application/xml";
                                myW.UserAgent = "E-BRAMERO Vision Connector";
                                myW.Method = "GET";
                                myW.KeepAlive = false;
                                myW.ContentType = "application/xml";

                                // As in sending, an HTTP error status throws here and is counted
                                // in the catch block below.
                                HttpWebResponse responseWeb = (HttpWebResponse)myW.GetResponse();

                                //jeżeli przechowuje ciastka - ustawiamy je globalnie
                                if (responseWeb.Cookies.Count > 0)
                                {
                                    // Replaces the static cookie collection shared by all
                                    // instances.
                                    cookieCollectionShared = responseWeb.Cookies;
                                }

                                //Zwraca musi bo to XML
                                StreamReader streamReadWeb = new StreamReader(responseWeb.GetResponseStream(), encode);
                                string streamResponeWeb = streamReadWeb.ReadToEnd();
                                streamReadWeb.Close();
                                responseWeb.Close();

                                XmlDocument xmlReportWeb = new XmlDocument();
                                xmlReportWeb.LoadXml(streamResponeWeb);
                                // One status arrives per recipient element, so a message sent to
                                // several numbers is judged on all of them.
                                XmlNodeList nList = xmlReportWeb.GetElementsByTagName("recipient"); //Prześlij wszystkie statusy
                                bool IN_PROGRESS = false;
                                bool SENT = false;
                                foreach (XmlNode item in nList)
                                {
                                    // An element without a status attribute makes
                                    // Attributes["status"] null, and the exception that follows
                                    // counts as an error for the record.
                                    if (item.Attributes["status"].Value.Equals("IN_PROGRESS"))
                                        IN_PROGRESS = true;
                                    else if (item.Attributes["status"].Value.Equals("SENT"))
                                        SENT = true;
                                    toLog(string.Format("[webSMSGetStatus] SMS [{0}] {1}", item.Attributes["msisdn"].Value, item.Attributes["status"].Value), Shareds.eMsgType.eDebug);
                                }

                                //nie ma wysłanych - mogą być IN_PROGRESS
                                if (SENT)
                                    oWiadomosc.F_Status = dtNL_Mails.Status.SENT.ToString();
                                else if(!IN_PROGRESS)
                                    oWiadomosc.F_Status = dtNL_Mails.Status.Send.ToString(); 

                                // The delivery report and the update stamp are written on every
                                // successful poll, even when the status is unchanged; the profile
                                // ID is used as the update user.
                                oWiadomosc.F_DeliveryReport = xmlReportWeb.InnerXml;
                                oWiadomosc.F_UPDDATE = DateTime.Now;
                                oWiadomosc.F_UPDUSER = MyProfileID;
                                oWiadomosc.DB_Update();

                            }
                        }
                        catch (Exception ex)
                        {
                            toLog(string.Format("[webSMST2GetStatus] error:\r\n{0}", ex), Shareds.eMsgType.eException);
                            //gdy inny jakiekolwiek błąd = increment Error count i jak osiagnie 3 to error ale nie nie ma tego w dokumentacji API
                            oWiadomosc.F_ErrorCount = oWiadomosc.F_ErrorCount + 1;
                            oWiadomosc.F_ErrorMessage = string.Format("{0}{1} {2}\r\n", oWiadomosc.F_ErrorMessage, oWiadomosc.F_ErrorCount, ex.Message);
                            if ((oWiadomosc.F_ErrorCount + 1) >= 3)
                                oWiadomosc.F_Status = dtNL_Mails.Status.Error.ToString(); //Status.Error
                            oWiadomosc.DB_Update();
                        }
                    }//for
                }//if
            }
            catch (Exception ex)
            {
                // Errors outside the per-record block go to Shareds.Error rather than toLog, so
                // they carry no profile prefix.
                Shareds.Error(ex);
            }
        }



        #region internal
        /// <summary>
        /// Logowanie 
        /// </summary>
        /// <param name="vText">treść log'a</param>
        private void toLog(string vText)
        {
            // Messages without a type are logged as information.
            toLog(vText, Shareds.eMsgType.eInformation);
        }
        /// <summary>
        /// Logowanie 
        /// </summary>
        /// <param name="vText">treść log'a</param> 
        /// <param name="MsgType">rodzaj info</param>
        private void toLog(string vText, Shareds.eMsgType MsgType)
        {
            // Locking the Shareds type object serializes log writes from all instances and threads
            // that take this lock. Each text gets the profile prefix, so profile "P1" logs "[P1]
            // Uruchomiony.".
            lock (typeof(Shareds))
            {
                Shareds.ToLog(string.Format("[{0}] {1}", MyProfileID, vText), MsgType);
            }
        }



        /// <summary>
        /// Metoda pobiera elementy na wysyłanie
        /// </summary>
        /// <param name="vProfileID"></param>
        /// <returns></returns>
        private dtNL_Mails[] getDataToSend(string vProfileID)
        {
            try
            {
                dtNL_Mails.Status vStat = dtNL_Mails.Status.Wait;
                // The status is passed by its enum name. Any exception returns null, which the
                // send phase treats as nothing to do.
                return dtNL_Mails.DB_GetByStatus(vStat.ToString(), vProfileID);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Metoda pobiera elementy do potwierdzenia
        /// </summary>
        /// <param name="vProfileID"></param>
        /// <returns></returns>
        private dtNL_Mails[] getDataToConfirm(string vProfileID)
        {
            try
            {
                // Accepted is the status that webSMSSend sets after a successful submit, and this
                // lookup makes such records the input of status polling.
                dtNL_Mails.Status vStat = dtNL_Mails.Status.Accepted; 
                return dtNL_Mails.DB_GetByStatus(vStat.ToString(), vProfileID);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Zamienia polskie znaki na odpowiedniki bez znaków diakrytycznych
        /// </summary>
        /// <param name="vSMS"></param>
        /// <returns></returns>
        private static string removePLchar(string vSMS)
        {
            // Replaces each of the 18 Polish diacritic letters, 9 lower-case and 9 upper-case,
            // with its base letter in one pass per letter, leaving other characters as they are.
            // For example "Łódź" becomes "Lodz".
            StringBuilder sb = new StringBuilder(vSMS);
            sb.Replace("ą", "a");
            sb.Replace("ć", "c");
            sb.Replace("ę", "e");
            sb.Replace("ł", "l");
            sb.Replace("ń", "n");
            sb.Replace("ó", "o");
            sb.Replace("ś", "s");
            sb.Replace("ź", "z");
            sb.Replace("ż", "z");
            sb.Replace("Ą", "A");
            sb.Replace("Ć", "C");
            sb.Replace("Ę", "E");
            sb.Replace("Ł", "L");
            sb.Replace("Ń", "N");
            sb.Replace("Ó", "O");
            sb.Replace("Ś", "S");
            sb.Replace("Ź", "Z");
            sb.Replace("Ż", "Z");

            return sb.ToString();
        }

        /// <summary>
        /// Służy do pobierania ostatniego ID serwera wysłanych
        /// </summary>
        /// <param name="_ProfileID">ProfileID</param>
        /// <returns></returns>
        private static string getLastServerMailID(string _ProfileID)
        {
            string mRet = "";
            dtNL_Mails.Status vStat = dtNL_Mails.Status.Received; 
            // Takes the newest Received record of the profile by CREDATE. NOLOCK reads without
            // shared locks, so uncommitted rows may be seen. A null profile is sent as DBNull, and
            // under standard NULL comparison that matches no row.
            string mSQL = "SELECT TOP 1 ServerMailID FROM NL_Mails WITH (NOLOCK) WHERE Status = @Status AND ProfileID = @ProfileID ORDER BY CREDATE DESC";
            try
            {
                mRet = (string)SqlHelper.ExecuteScalar(Configure.ConnectionStringMSSQL, CommandType.Text, mSQL
                                , new SqlParameter("@Status", vStat.ToString())
                                , new SqlParameter("@ProfileID", (object)_ProfileID ?? DBNull.Value));
            }
            catch (Exception)
            {
                // Any query or cast failure gives an empty string instead of an exception, so
                // construction never fails here.
                mRet = "";
            }
            
            return mRet;
        }
        #endregion   internal


        /// <summary>
        /// Event - koniec odliczania bieżącego profilu
        /// </summary>
        [Obsolete("Używać wątka mainProcess!")]
        private void myTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // The timer is disabled for the whole handler and re-armed at the end with the
            // interval read again, so passes never overlap. A stop returns early without
            // re-arming, which leaves the timer off.
            myTimer.Enabled = false;

            //WebSMS jest wysyłacz z głębokim ale portem 80
            if (pSettings.F_SMTPEnabled && pSettings.F_SMTPServer != "")
            {
                MyStatus = eStatus.Sending;
                webSMSSend();
                if (stopInProgres)//zatrzymać
                {
                    toLog("Wysyłanie zakończone");
                    MyStatus = eStatus.Stoped;
                    return;
                }
            }
            
            //Odbieranie SMS z WebSMS t2
            if (pSettings.F_POP3Enabled && pSettings.F_SMTPServer != "")
            {
                MyStatus = eStatus.Recieving;
                webSMSGet();
                if (stopInProgres)//zatrzymać
                {
                    toLog("Odbieranie zakończone");
                    MyStatus = eStatus.Stoped;
                    return;
                }
            }
            
            //Wszystkie statusy i aktualizacje
            if (pSettings.F_EnabLeSQLJOB == true)
            {
                MyStatus = eStatus.StatusRecieving;
                webSMSGetStatus();
                if (stopInProgres)
                {
                    toLog("Odbieranie statusów zakończone");
                    MyStatus = eStatus.Stoped;
                    return;
                }
            }

            // The interval is read from the settings again, so a changed value applies to the next
            // tick.
            myTimer.Interval = pSettings.IntervalInMilliseconds();
            myTimer.Enabled = true;
            MyStatus = eStatus.Waiting;
        }

        private void mainProcess()
        {
            // Set only by a stop request or an interrupted sleep; until then the loop runs pass
            // after pass.
            bool iEndvar = false;
            do
            {
                try
                {
                    //WebSMS jest wysyłacz z głębokim ale portem 80
                    if (pSettings.F_SMTPEnabled && pSettings.F_SMTPServer != "")
                    {
                        // The send phase runs only when sending is enabled and a server is set. A
                        // stop seen after it skips the later phases, because each of them also
                        // checks the flag.
                        MyStatus = eStatus.Sending;
                        webSMSSend();
                        if (stopInProgres)//zatrzymać
                        {
                            toLog("Wysyłanie zakończone");
                            MyStatus = eStatus.Stoped;
                            iEndvar = true;
                        }
                    }

                    //Odbieranie SMS z WebSMS t2
                    if (pSettings.F_POP3Enabled && pSettings.F_POP3Server != "" && stopInProgres == false)
                    {
                        // Receiving is gated on F_POP3Enabled and a non-empty F_POP3Server, the
                        // same field that supplies the CCN when sending.
                        MyStatus = eStatus.Sending;
                        webSMSGet();
                        if (stopInProgres)//zatrzymać
                        {
                            toLog("Odbieranie zakończone");
                            MyStatus = eStatus.Stoped;
                            iEndvar = true;
                        }
                    }

                    //Wszystkie statusy i aktualizacje
                    if (pSettings.F_EnabLeSQLJOB == true && stopInProgres == false)
                    {
                        // Status polling runs when the profile's F_EnabLeSQLJOB flag is true.
                        MyStatus = eStatus.StatusRecieving;
                        webSMSGetStatus();
                        if (stopInProgres)
                        {
                            toLog("Odbieranie statusów zakończone");
                            MyStatus = eStatus.Stoped;
                            iEndvar = true;
                        }
                    }


                    //czas oczekiwania na kolejną iterację
                    if (stopInProgres == false)
                        try
                        {
                            // The interval is read on every pass, so a changed value in the shared
                            // settings object applies to the next sleep. checkStop interrupts this
                            // sleep to end the loop early.
                            MyStatus = eStatus.Waiting;
                            System.Threading.Thread.Sleep(pSettings.IntervalInMilliseconds());
                        }
                        catch (ThreadInterruptedException)
                        {
                            toLog("wątek przerwany", Shareds.eMsgType.eDebug);
                            MyStatus = eStatus.Stoped;
                            iEndvar = true;
                        }
                    else
                        iEndvar = true;
                }
                catch (Exception ex)
                {
                    // An exception that escapes a phase is logged, and the loop goes on to the
                    // next pass unless a stop already set the end flag.
                    toLog(string.Format("[mainProcess] błąd:\r\n{0}", ex), Shareds.eMsgType.eException);
                }

            } while (iEndvar == false);
        }
    }
}
