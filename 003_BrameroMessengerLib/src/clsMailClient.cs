/*
 * Runs one mail profile as a background worker: a single thread repeatedly sends rows queued as
 * ToSend over SMTP, downloads POP3 mail into the mail and file tables, runs report generation and
 * SQL jobs through Tools, then sleeps for the profile's interval. Start loads the profile into
 * pSettings by MyProfileID, which must be set first, builds an optional DKIM signer and starts the
 * thread. Stop sets stopInProgres and hands the rest to a helper thread, which interrupts the
 * sleep, waits for the worker to end, clears pSettings and creates a fresh Thread so Start can run
 * again. The send and receive loops check stopInProgres between messages, and MyStatus records the
 * running stage so the stopper can report it. Across cycles seenUids remembers POP3 UIDs already
 * stored, and incoming subjects starting with ARESCMD: are passed to ReceivedCommand subscribers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Bramero.Messenger.Data;
using Bramero.Base.BaseClass;
using System.IO;
using Bramero.Messenger;
using System.Data;
using iTextSharp.text;
using iTextSharp.text.html.simpleparser;
using iTextSharp.text.pdf;
using Bramero.Base.Data;
using System.Timers;
using OpenPop.Pop3.Exceptions;
using OpenPop.Mime;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading;

namespace Bramero.Messenger.Lib
{
    /// <summary>
    /// One instance serves one profile; stopInProgres, MyStatus and pSettings are written by one
    /// thread and read by another (worker, Start or the stop helper), and only logging goes through
    /// a lock.
    /// </summary>
    public class clsMailClient
    {
        /// <summary>
        /// Zdarzenie odbioru polecenia
        /// </summary>
        public event CommandHandler ReceivedCommand;

        /// <summary>
        /// Id tego Profilu
        /// </summary>
        public string MyProfileID;

        /// <summary>
        /// Stage the worker thread is in: mainProcess sets a Working value before each stage,
        /// Waiting during the sleep and Stoped when it leaves, while checkStop reads it only to
        /// choose its log message.
        /// </summary>
        public enum eStatus
        {
            Stoped
            , Waiting
            , WorkingSMTP
            , WorkingPOP3
            , WorkingRPT
            , WorkingSQLJOB
        }
        /// <summary>
        /// Aktualny status
        /// </summary>
        public eStatus MyStatus = eStatus.Stoped;

        /// <summary>
        /// Profile row from dtNL_MailsProfiles; loaded by Start when null and set to null by
        /// checkStop, so each restart reads fresh settings from the database. Every stage reads
        /// servers, credentials and switches from it.
        /// </summary>
        dtNL_MailsProfiles pSettings = null;
        /// <summary>
        /// Used only by the obsolete myTimer_Elapsed handler; the worker loop in mainProcess does
        /// its own timing with Thread.Sleep.
        /// </summary>
        System.Timers.Timer myTimer;
        /// <summary>
        /// Worker thread running mainProcess. A Thread object cannot be started twice, so checkStop
        /// replaces it once the old one has stopped.
        /// </summary>
        Thread myThread;
        /// <summary>
        /// System.Net.Mail client; mainProcess chooses sendMails when this is non-null and
        /// otherwise falls back to sendMailsKit with mySMTPkit.
        /// </summary>
        System.Net.Mail.SmtpClient mySMTP;
        /// <summary>
        /// MailKit client created once in the constructor and reused; sendMailsKit connects it
        /// before a message when it is not connected and disconnects after every send.
        /// </summary>
        MailKit.Net.Smtp.SmtpClient mySMTPkit;
        /// <summary>
        /// Set by Stop and cleared by Start; the loops check it between messages and stages, so a
        /// stop takes effect only at those points or when the sleep is interrupted.
        /// </summary>
        bool stopInProgres = false;
        /// <summary>
        /// Czy konwertować wiadomość do PDF
        /// </summary>
        public bool eMailToPDF = false;
        /// <summary>
        /// UIDs already stored or found in the database. It is checked before the database lookup
        /// so later passes skip known messages without a query; a UID is added only after its row
        /// is written or found.
        /// </summary>
        List<string> seenUids = null;
        /// <summary>
        /// Window size for POP3 receiving: how many of the newest messages a pass considers. It
        /// starts at 100 and is reread on every receive from the profile's GetMailTOP setting.
        /// </summary>
        int GetMailTOP = 100;
        bool useNewGetMails = false;

        bool useNewMailKit = false;

        /// <summary>
        /// SMTP credentials copied from the profile in Start and passed to mySMTPkit.Authenticate
        /// on every reconnect.
        /// </summary>
        string SMTPUserName = null;
        string SMTPPassword = null;

        /// <summary>
        /// Set in Start: Auto when the profile's F_SSL flag is on, letting MailKit choose implicit
        /// TLS or STARTTLS from the port and server, None otherwise.
        /// </summary>
        MailKit.Security.SecureSocketOptions mailKitSec = MailKit.Security.SecureSocketOptions.None;
        /// <summary>
        /// RSA-SHA256 is passed both to the DkimSigner constructor and to its SignatureAlgorithm
        /// property.
        /// </summary>
        private MimeKit.Cryptography.DkimSignatureAlgorithm DKIMAlgorithm = MimeKit.Cryptography.DkimSignatureAlgorithm.RsaSha256;

        private string DKIMQueryMethod = "dns/txt"; // odnosi się do procedury sprawdzania podpisu po odbiorze (wymóg w RFC)
        /// <summary>
        /// Built in Start from the profile's PEM key, domain and selector; it stays null when DKIM
        /// is off or building it failed, and sendMailsKit signs only when it is non-null.
        /// </summary>
        private MimeKit.Cryptography.DkimSigner DKIMSigner = null;

        /// <summary>
        /// Headers covered by the DKIM signature, filled in the constructor: From, To, Subject,
        /// Date and Message-Id.
        /// </summary>
        private MimeKit.HeaderId[] headersToSign = null;

        /// <summary>
        /// When true, both receive paths rewrite cid: links in the stored HTML to
        /// HTMLUrlChangeString formatted with the saved file's ID; false keeps cid: links as
        /// received.
        /// </summary>
        private bool HTMLUrlChangeAllow = false;
        /// <summary>
        /// Format string whose {0} placeholder receives the saved attachment's file ID, the mail
        /// GUID followed by an underscore and a running number.
        /// </summary>
        private string HTMLUrlChangeString = null;

        /// <summary>
        /// Anchored pattern (\A and \Z) for exactly one address; its character classes hold only
        /// lowercase letters and no IgnoreCase option is given, which is why every address list is
        /// lowercased before matching.
        /// </summary>
        Regex lEmailTest = new Regex(@"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z");
        /// <summary>
        /// Scratch result shared by all the address loops; only its Value is read, and it is empty
        /// when the pattern does not match.
        /// </summary>
        Match lMatchTest = null;

        /// <summary>
        /// Finds hexadecimal character references of the form &amp;#x...; whose digits fall in the
        /// listed code point ranges, or any two characters, so EmojiReplace can turn them into real
        /// characters. Compiled once and reused for every message.
        /// </summary>
        Regex emojiRegex = new Regex(@"&#x(1F0..|1F1..|1F2..|1F3..|1F4..|1F5..|1F6..|1F7..|2139|FE0F|203C|3030|303D|24C2|25AA|25AB|270..|2934|2935|2B0..|2B1..|2B5|2B7|2B8|2702|2705|2708|2709|.{2});", RegexOptions.Compiled);

        /// <summary>
        /// Empty handler attached in the constructor to MailKit's Authenticated event;
        /// MySMTPkit_Connected below is attached the same way and also does nothing.
        /// </summary>
        private void MySMTPkit_Authenticated(object sender, MailKit.AuthenticatedEventArgs e)
        {
        }

        private void MySMTPkit_Connected(object sender, EventArgs e)
        {
        }

        private void myPOP3_Authenticated(object sender, MailKit.AuthenticatedEventArgs e)
        {
        }

        private void myPOP3_Connected(object sender, MailKit.ConnectedEventArgs e)
        {
        }

        /// <summary>
        /// Tworzy wątek procesu, listę widzianych UID, klienta SMTP (MailKit) i listę nagłówków podpisu DKIM.
        /// Profil (MyProfileID ustawiany po utworzeniu) wczytuje Start.
        /// </summary>
        public clsMailClient()
        {
            // The thread is only created here; Start starts it, and checkStop swaps in a new one
            // after each stop.
            myThread = new Thread(mainProcess);
            seenUids = new List<string>();
            headersToSign = new MimeKit.HeaderId[] { MimeKit.HeaderId.From, MimeKit.HeaderId.To, MimeKit.HeaderId.Subject, MimeKit.HeaderId.Date, MimeKit.HeaderId.MessageId };
            // One MailKit SMTP client per instance; its MessageSent event reports each server
            // reply through MySMTPkit_MessageSent.
            mySMTPkit = new MailKit.Net.Smtp.SmtpClient();
            mySMTPkit.Authenticated += MySMTPkit_Authenticated;
            mySMTPkit.Connected += MySMTPkit_Connected;
            mySMTPkit.MessageSent += MySMTPkit_MessageSent;
        }

        /// <summary>
        /// Uruchamia wątek procesu wysyłania i odbioru
        /// </summary>
        public void Start()
        {
            // A profile row already loaded is reused; after checkStop has set pSettings to null
            // the next Start reloads it by MyProfileID, so that ID has to be set before the first
            // Start.
            if (pSettings == null)
            {
                pSettings = dtNL_MailsProfiles.DB_GetByID(this.MyProfileID);
            }
            SMTPUserName = pSettings.F_UserNameSMTP;
            SMTPPassword = pSettings.F_PasswordSMTP;
            // F_SSL picks SecureSocketOptions.Auto for MailKit SMTP; the POP3 paths read F_SSL
            // again on their own.
            mailKitSec = (pSettings.F_SSL ? MailKit.Security.SecureSocketOptions.Auto : MailKit.Security.SecureSocketOptions.None);
            toLog(string.Format("[{0}] Uruchamianie...", this.MyProfileID));
            // Disabled stages are only logged as warnings here; mainProcess skips them on every
            // pass by reading the same flags.
            if (pSettings.F_EnabLeSQLJOB == false)
                toLog(string.Format("[{0}] SQLJOB wyłączone", this.MyProfileID), Shareds.eMsgType.eWarning);
            if (pSettings.F_POP3Enabled == false)
                toLog(string.Format("[{0}] POP3 wyłączone", this.MyProfileID), Shareds.eMsgType.eWarning);
            if (pSettings.F_SMTPEnabled == false)
                toLog(string.Format("[{0}] SMTP wyłączone", this.MyProfileID), Shareds.eMsgType.eWarning);
            if (pSettings.F_RPTEnabled == false)
                toLog(string.Format("[{0}] RPT wyłączone", this.MyProfileID), Shareds.eMsgType.eWarning);

            if (pSettings.F_DKIMEnabled)
            {
                try
                {
                    // The PEM text is read through a UTF-8 memory stream; a null value becomes an
                    // empty stream rather than a null reference, and any failure to build the
                    // signer lands in the catch below.
                    using (Stream keyStream = new MemoryStream(Encoding.UTF8.GetBytes(pSettings.F_DKIMpem ?? "")))
                        DKIMSigner = new MimeKit.Cryptography.DkimSigner(keyStream, pSettings.F_DKIMdomain, pSettings.F_DKIMselector, DKIMAlgorithm)
                        {
                            QueryMethod = DKIMQueryMethod
                            ,
                            SignatureAlgorithm = DKIMAlgorithm
                        };
                }
                catch (Exception ex)
                {
                    // A key that cannot be read leaves DKIMSigner null; Start still continues and
                    // mail is later sent without a DKIM signature.
                    toLog(string.Format("[{0}.Start] {1}", this.MyProfileID, ex.ToString()), Shareds.eMsgType.eException);
                    DKIMSigner = null;
                }
            }


            // Status and flag are reset before the thread starts so the first loop pass does not
            // see a stop left over from an earlier run.
            MyStatus = eStatus.Waiting;
            stopInProgres = false;

            // Thread.Start throws if this Thread object was already started, so a second Start
            // needs a completed Stop in between, which swaps in a new Thread.
            myThread.Start();

            toLog(string.Format("[{0}] Uruchomiony.", this.MyProfileID));
        }

        /// <summary>
        /// Zatrzymuje wątek procesu dbając o poprawne jego zakończenie
        /// </summary>
        public void Stop()
        {
            toLog(string.Format("[{0}] Zatrzymywanie...", this.MyProfileID));
            // The flag is the only signal the worker sees; it is checked between messages and
            // stages, not in the middle of a send or download.
            stopInProgres = true;
            // checkStop blocks while it polls, so it runs on its own thread and Stop returns at
            // once.
            Thread checkThread = new Thread(checkStop);
            checkThread.Start();
        }

        /// <summary>
        /// If the worker is blocked at this moment, for example in the interval sleep, Interrupt
        /// wakes it with ThreadInterruptedException; otherwise it finishes its current message and
        /// sees stopInProgres. The helper then polls every 500 ms until the thread is Stopped,
        /// clears the settings, replaces the Thread and marks the instance Stoped.
        /// </summary>
        private void checkStop()
        {
            // czekaj jeszcze na zakończenie co robi i ewentualnie przerwij
            if (myThread != null && myThread.ThreadState == System.Threading.ThreadState.WaitSleepJoin)
            {
                // Interrupt is sent only while the thread is in WaitSleepJoin; a
                // ThreadInterruptedException raised inside a stage rather than the sleep goes to
                // mainProcess's general catch, after which stopInProgres ends the loop on the next
                // pass.
                myThread.Interrupt();
                toLog(string.Format("[{0}] Wymuszenie zatrzymania...", this.MyProfileID), Shareds.eMsgType.eDebug);
            }
            // MyStatus only selects the log message; the stage itself keeps running until it
            // reaches its next stopInProgres check.
            if (MyStatus == eStatus.WorkingSMTP)
                toLog(string.Format("[{0}] Oczekiwanie na zakończenie SMTP...", this.MyProfileID));
            else if (MyStatus == eStatus.WorkingPOP3)
                toLog(string.Format("[{0}] Oczekiwanie na zakończenie POP3...", this.MyProfileID));
            else if (MyStatus == eStatus.WorkingRPT)
                toLog(string.Format("[{0}] Oczekiwanie na zakończenie RPT...", this.MyProfileID));
            else if (MyStatus == eStatus.WorkingSQLJOB)
                toLog(string.Format("[{0}] Oczekiwanie na zakończenie SQLJOB...", this.MyProfileID));
            toLog(string.Format("[{0}] oczekiwanie na zatrzymanie wątku...", this.MyProfileID), Shareds.eMsgType.eDebug);
            // Waits in 500 ms steps without aborting the worker, so a long send or download delays
            // the end of the stop by that much.
            if (myThread != null && myThread.ThreadState != System.Threading.ThreadState.Stopped)
            {
                do
                {
                    Thread.Sleep(500);
                } while (myThread.ThreadState != System.Threading.ThreadState.Stopped);
            }
            // Dropping the profile makes Start read it again from the database on the next run.
            pSettings = null;
            toLog(string.Format("[{0}] Zatrzymany", this.MyProfileID));
            try
            {
                // A finished Thread cannot be restarted, so a new one is prepared for the next
                // Start.
                myThread = new System.Threading.Thread(mainProcess);
            }
            catch (Exception)
            {
                toLog(string.Format("[{0}] myThread = new Thread(mainProcess)", this.MyProfileID), Shareds.eMsgType.eException);
            }
            // Set once more at the very end; the worker may already have set Stoped before
            // exiting, so this value alone does not show that checkStop has finished.
            MyStatus = eStatus.Stoped;
        }

        /// <summary>
        /// Sends every ToSend row of this profile through the System.Net.Mail client mySMTP, one
        /// message at a time. Each row is saved for every outcome: address warnings, missing
        /// recipients, success, or an exception counted toward the three-failure limit. Rows still
        /// in ToSend are picked up again on the next cycle.
        /// </summary>
        private void sendMails()
        {
            dtNL_Mails[] dd = null;
            dtNL_Mails d = null;
            try
            {
                string strEmailError = string.Empty;
                // getDataToSend returns null when the query failed; an empty array just means
                // nothing to send.
                dd = this.getDataToSend();
                if (dd != null)
                {
                    if (dd.Length > 0)
                        toLog(string.Format("[{0}.sendMails] Pobrano {1} z bazy", this.MyProfileID, dd.Length), Shareds.eMsgType.eDebug);
                    for (int i = 0; i < dd.Length; i++)
                    {
                        // Checked before each message so a stop leaves the remaining rows in
                        // ToSend for the next run.
                        if (stopInProgres) return;
                        d = dd[i];
                        strEmailError = string.Empty;
                        try
                        {
                            System.Net.Mail.MailMessage msg = new System.Net.Mail.MailMessage();
                            msg.Headers.Add(MimeKit.HeaderIdExtensions.ToHeaderName(MimeKit.HeaderId.XMailer), "VisionConnector");
                            // The sender address always comes from the profile; the row may
                            // override only the display name, and an empty one falls back to the
                            // profile's name.
                            msg.From = new System.Net.Mail.MailAddress(pSettings.F_FromEmail, (d.F_DisplayName != null && d.F_DisplayName.Length > 0 ? d.F_DisplayName : pSettings.F_DisplayName));
                            // A return receipt asks the server for DSN on success, failure and
                            // delay and adds read-receipt headers, addressed to the row's ReplyTo
                            // when it contains @ and to the profile's address otherwise.
                            if (d.F_ReturnReceipt == true)
                            {
                                msg.DeliveryNotificationOptions = System.Net.Mail.DeliveryNotificationOptions.OnSuccess | System.Net.Mail.DeliveryNotificationOptions.OnFailure | System.Net.Mail.DeliveryNotificationOptions.Delay;
                                msg.Headers.Add("Disposition-Notification-To", (d.F_ReplyTo != null && d.F_ReplyTo.Contains("@") ? d.F_ReplyTo : pSettings.F_FromEmail));
                                msg.Headers.Add("Return-Receipt-To", pSettings.F_FromEmail);
                            }
                            // The Reply-To name falls back to the address itself when the row has
                            // no name.
                            if (d.F_ReplyTo != null && d.F_ReplyTo != "")
                                msg.ReplyToList.Add(new System.Net.Mail.MailAddress(d.F_ReplyTo, (d.F_ReplyName == null ? d.F_ReplyTo : d.F_ReplyName)));

                            if (d.F_Recipient != null)
                            {
                                // Recipients are split on both ; and , so a field like a;b, ,c
                                // gives four pieces; the blank one trims to empty and is skipped
                                // without a warning.
                                foreach (string eMailTo in d.F_Recipient.ToLower().Split(";,".ToCharArray()))
                                {
                                    // Each piece is trimmed before matching; because of the \A and
                                    // \Z anchors the whole piece must be one address, so a name
                                    // with the address in angle brackets does not match and is
                                    // reported as invalid.
                                    lMatchTest = lEmailTest.Match(eMailTo.Trim());
                                    if (lMatchTest.Value != "")
                                        msg.To.Add(lMatchTest.Value);
                                    else if (eMailTo.Trim().Length > 0)
                                    {
                                        this.toLog(string.Format("[{0}].sendMails] Błędny adres odbiorcy [{1}] ID wiadomości [{2}]", this.MyProfileID, eMailTo.Trim(), d.F_MailID), Shareds.eMsgType.eWarning);
                                        strEmailError += string.Format("błędny adres [{0}]{1}", eMailTo.Trim(), Environment.NewLine);
                                    }
                                }
                            }
                            else
                            {
                                // A null recipient field marks the row Error at once, increments
                                // its error count and moves on to the next row.
                                this.toLog(string.Format("[{0}].sendMails] Brak adresu odbiorcy [{1}]", this.MyProfileID, d.F_MailID), Shareds.eMsgType.eWarning);
                                d.F_Status = dtNL_Mails.Status.Error.ToString();
                                d.F_ErrorCount++;
                                d.F_ErrorMessage += string.Format("[{0}].sendMails] Brak adresu odbiorcy\r\n", this.MyProfileID);
                                d.F_UPDDATE = DateTime.Now;
                                d.DB_Update();
                                continue;
                            }

                            // Invalid recipient pieces are recorded on the row and saved before
                            // sending; the message still goes to the valid ones unless none is
                            // left.
                            if (strEmailError.Length > 0)
                            {
                                d.F_ErrorCount++;
                                d.F_ErrorMessage += strEmailError;
                                d.F_UPDDATE = DateTime.Now;
                                d.DB_Update();
                                // With no valid To address left the row is marked Error with a
                                // closing note and skipped.
                                if (msg.To.Count == 0)
                                {
                                    this.toLog(string.Format("[{0}].sendMails] Brak innych adresów odbiorcy [{1}]", this.MyProfileID, d.F_MailID), Shareds.eMsgType.eWarning);
                                    d.F_ErrorMessage += strEmailError + "Brak innych adresów - wiadomość nie wysłana\r\n";
                                    d.F_Status = dtNL_Mails.Status.Error.ToString();
                                    d.DB_Update();
                                    continue;
                                }
                            }

                            // CC and BCC pieces are validated the same way; invalid ones are only
                            // logged and collected and never stop the send.
                            if (d.F_CC != null && d.F_CC.Length > 0)
                            {
                                foreach (string eMailCC in d.F_CC.ToLower().Split(";,".ToCharArray()))
                                {
                                    lMatchTest = lEmailTest.Match(eMailCC.Trim());
                                    if (lMatchTest.Value != "")
                                        msg.CC.Add(lMatchTest.Value);
                                    else if (eMailCC.Trim().Length > 0)
                                    {
                                        this.toLog(string.Format("[{0}].sendMails] Błędny adres CC [{1}] ID wiadomości [{2}]", this.MyProfileID, eMailCC.Trim(), d.F_MailID), Shareds.eMsgType.eWarning);
                                        strEmailError += string.Format("błędny adres CC [{0}]{1}", eMailCC.Trim(), Environment.NewLine);
                                    }
                                }
                            }

                            if (d.F_BCC != null && d.F_BCC.Length > 0)
                            {
                                foreach (string eMailBCC in d.F_BCC.ToLower().Split(";,".ToCharArray()))
                                {
                                    lMatchTest = lEmailTest.Match(eMailBCC.Trim());
                                    if (lMatchTest.Value != "")
                                        msg.Bcc.Add(lMatchTest.Value);
                                    else if (eMailBCC.Trim().Length > 0)
                                    {
                                        this.toLog(string.Format("[{0}].sendMails] Błędny adres BCC [{1}] ID wiadomości [{2}]", this.MyProfileID, eMailBCC.Trim(), d.F_MailID), Shareds.eMsgType.eWarning);
                                        strEmailError += string.Format("błędny adres BCC [{0}]{1}", eMailBCC.Trim(), Environment.NewLine);
                                    }
                                }
                            }

                            // strEmailError is not reset within a row, so here it holds the
                            // recipient errors as well as the CC and BCC ones; this block sets the
                            // count to 1 and replaces the row's message with that text. E.g. one
                            // bad To and one bad CC end with count 1 and both listed.
                            if (strEmailError.Length > 0)
                            {
                                d.F_ErrorCount = 1;
                                d.F_ErrorMessage = strEmailError;
                                d.F_UPDDATE = DateTime.Now;
                                d.DB_Update();
                            }

                            // Null subject and body become empty strings; the body goes as HTML
                            // unless F_DeliveryReport holds TEXT, the marker outgoing rows use for
                            // plain-text mail.
                            msg.Subject = (d.F_Subject == null ? "" : d.F_Subject);
                            msg.Body = (d.F_HtmlBody == null ? "" : d.F_HtmlBody);
                            msg.IsBodyHtml = (d.F_DeliveryReport != "TEXT");

                            // A missing priority is written back to the row as NORMAL; only HIGH
                            // and LOW, in any case, map to other values, and anything else sends
                            // Normal.
                            if (d.F_Priority == null)
                                d.F_Priority = "NORMAL";
                            switch (d.F_Priority.ToUpper())
                            {
                                case "HIGH":
                                    msg.Priority = System.Net.Mail.MailPriority.High;
                                    break;
                                case "LOW":
                                    msg.Priority = System.Net.Mail.MailPriority.Low;
                                    break;
                                default:
                                    msg.Priority = System.Net.Mail.MailPriority.Normal;
                                    break;
                            }

                            // Pobierz załączniki
                            dtNL_MailsAttach[] dt = dtNL_MailsAttach.DB_GetByMailID(d.F_MailID);
                            // Attachment rows of this mail are resolved to stored files by
                            // F_FileID2, and a file that cannot be found is skipped silently;
                            // names pass through Shareds.EncodeQuotedPrintable before use.
                            string attachName = "";
                            for (int j = 0; j < dt.Length; j++)
                            {
                                dtSYFiles dtSYFile = dtSYFiles.DB_GetByID2(dt[j].F_FileID2);
                                if (dtSYFile != null)
                                {
                                    attachName = Shareds.EncodeQuotedPrintable(dtSYFile.F_FileName);
                                    // Rows without a ContentId become attachments marked inline;
                                    // rows with one become linked resources of an HTML view so the
                                    // body can refer to them by cid:.
                                    if (string.IsNullOrEmpty(dt[j].F_ContentId))
                                    {
                                        System.Net.Mail.Attachment lData = new System.Net.Mail.Attachment(new MemoryStream(dtSYFile.F_img), attachName, dtSYFile.F_FileContentType);
                                        // The generated ContentId is the encoded file name with
                                        // spaces turned into underscores, then @ and the mail ID.
                                        lData.ContentId = string.Format("{0}@{1}", attachName.Replace(' ', '_'), d.F_MailID);
                                        lData.ContentDisposition.Inline = true;
                                        lData.ContentDisposition.DispositionType = "inline";
                                        msg.Attachments.Add(lData);
                                    }
                                    else
                                    {
                                        System.Net.Mail.AlternateView av;
                                        // All linked resources share one HTML alternate view,
                                        // created from F_HtmlBody for the first embedded file and
                                        // reused for the rest.
                                        if (msg.AlternateViews.Count == 0)
                                        {
                                            av = System.Net.Mail.AlternateView.CreateAlternateViewFromString(d.F_HtmlBody, null, "text/html");
                                            msg.AlternateViews.Add(av);
                                        }
                                        else
                                            av = msg.AlternateViews[0];

                                        // The image's ContentId is taken from the attachment row,
                                        // so a cid: reference with that value in the HTML resolves
                                        // to it.
                                        System.Net.Mail.LinkedResource image = new System.Net.Mail.LinkedResource(new MemoryStream(dtSYFile.F_img), dtSYFile.F_FileContentType);
                                        image.ContentId = dt[j].F_ContentId;
                                        av.LinkedResources.Add(image);

                                    }
                                }
                            }

                            // SmtpClient.Timeout is in milliseconds, so this allows 1,000 seconds,
                            // about 16.7 minutes, per Send.
                            mySMTP.Timeout = 1000000;
                            System.Diagnostics.Stopwatch lStopWatch = new System.Diagnostics.Stopwatch();
                            lStopWatch.Start();
                            // The inner Format inserts the profile ID and turns {{0}} into {0};
                            // the outer Format then fills in the subject.
                            Shareds.ToLog(string.Format(string.Format("[{0}.mySMTP.Send] wysyłanie... [{{0}}]", this.MyProfileID), msg.Subject), Shareds.eMsgType.eDebug);

                            // Synchronous send; any failure throws into the per-row catch below,
                            // which counts it.
                            mySMTP.Send(msg);

                            lStopWatch.Stop();
                            Shareds.ToLog(string.Format(string.Format("[{0}.mySMTP.Send] zrobione w {{0:F}}s", this.MyProfileID), lStopWatch.ElapsedMilliseconds / 1000.0), Shareds.eMsgType.eDebugTime);

                            // Rows that asked for a return receipt wait in SendedWaiting, others
                            // end as Sended; F_DeliveryReport is then cleared, dropping the TEXT
                            // marker once the mail is out.
                            if (d.F_ReturnReceipt == true)
                                d.F_Status = dtNL_Mails.Status.SendedWaiting.ToString();
                            else
                                d.F_Status = dtNL_Mails.Status.Sended.ToString();
                            d.F_SendDate = DateTime.Now;
                            d.F_DeliveryReport = "";
                            d.F_UPDDATE = DateTime.Now;
                            d.DB_Update();

                            if (Shareds.MySettings.Debug > 0)
                                toLog(string.Format("[{0}.sendMails] Wysłano do {1} załączników [{2}]", this.MyProfileID, msg.To, msg.Attachments.Count), Shareds.eMsgType.eDebug);
                        }
                        catch (Exception ex)
                        {
                            // The third failure sets Error, earlier ones leave the status so the
                            // row is retried next cycle. E.g. a count of 0 becomes 1 and is
                            // retried; a count of 2 becomes 3 and the row is Error.
                            this.toLog(string.Format("[{0}.sendMails_global] {1}", this.MyProfileID, ex.Message), Shareds.eMsgType.eException);
                            if (d.F_ErrorCount + 1 >= 3)
                            {
                                d.F_Status = dtNL_Mails.Status.Error.ToString();
                            }
                            d.F_ErrorCount++;
                            d.F_ErrorMessage += ex.Message;
                            d.F_UPDDATE = DateTime.Now;
                            d.DB_Update();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only exceptions outside the per-row handling reach here, such as a database
                // update failing inside the per-row catch; the remaining rows wait for the next
                // cycle.
                Shareds.Error(ex);
            }
        }

        /// <summary>
        /// MailKit version of the send loop, used by mainProcess when mySMTP is null. Beyond
        /// sendMails it converts character references, adds a text part built from the HTML, can
        /// pack attachments into a zip, and signs with S/MIME and DKIM before sending. It keeps the
        /// same row updates and three-failure rule.
        /// </summary>
        private void sendMailsKit()
        {
            dtNL_Mails[] dd = null;
            dtNL_Mails d = null;
            try
            {
                string strEmailError = string.Empty;
                dd = this.getDataToSend();
                if (dd != null && dd.Length > 0)
                {
                    toLog(string.Format("[{0}.sendMailsKit] Pobrano {1} z bazy", this.MyProfileID, dd.Length), Shareds.eMsgType.eDebug);
                    for (int i = 0; i < dd.Length; i++)
                    {
                        if (stopInProgres) return;
                        d = dd[i];
                        strEmailError = string.Empty;
                        try
                        {
                            // BodyBuilder collects text, HTML, attachments and linked resources;
                            // ToMessageBody later turns them into the MIME structure.
                            MimeKit.MimeMessage msg = new MimeKit.MimeMessage();
                            MimeKit.BodyBuilder mBody = new MimeKit.BodyBuilder();
                            // MimeKit's MailboxAddress takes the name first and the address
                            // second; the display name falls back to the profile's one when the
                            // row's is empty.
                            msg.From.Add(new MimeKit.MailboxAddress((d.F_DisplayName != null && d.F_DisplayName.Length > 0 ? d.F_DisplayName : pSettings.F_DisplayName), pSettings.F_FromEmail));
                            if (d.F_ReturnReceipt == true)
                            {
                                // Disposition-Notification-To is set through the indexer,
                                // replacing any earlier value; this path requests no DSN options
                                // from the server.
                                msg.Headers[MimeKit.HeaderId.DispositionNotificationTo] = (d.F_ReplyTo != null && d.F_ReplyTo.Contains("@") ? d.F_ReplyTo : pSettings.F_FromEmail);
                                msg.Headers.Add("Return-Receipt-To", pSettings.F_FromEmail);
                            }
                            if (d.F_ReplyTo != null && d.F_ReplyTo != "")
                            {
                                msg.ReplyTo.Add(new MimeKit.MailboxAddress((d.F_ReplyName == null ? d.F_ReplyTo : d.F_ReplyName), d.F_ReplyTo));
                            }

                            if (d.F_Recipient != null)
                            {
                                foreach (string eMailTo in d.F_Recipient.ToLower().Split(";,".ToCharArray()))
                                {
                                    lMatchTest = lEmailTest.Match(eMailTo.Trim());
                                    // Valid addresses are added with the address also used as the
                                    // display name.
                                    if (lMatchTest.Value != "")
                                        msg.To.Add(new MimeKit.MailboxAddress(lMatchTest.Value, lMatchTest.Value));
                                    else if (eMailTo.Trim().Length > 0)
                                    {
                                        this.toLog(string.Format("[{0}].sendMailsKit] Błędny adres odbiorcy [{1}] ID wiadomości [{2}]", this.MyProfileID, eMailTo.Trim(), d.F_MailID), Shareds.eMsgType.eWarning);
                                        strEmailError += string.Format("błędny adres [{0}]{1}", eMailTo.Trim(), Environment.NewLine);
                                    }
                                }
                            }
                            else
                            {
                                this.toLog(string.Format("[{0}].sendMailsKit] Brak adresu odbiorcy [{1}]", this.MyProfileID, d.F_MailID), Shareds.eMsgType.eWarning);
                                d.F_Status = dtNL_Mails.Status.Error.ToString();
                                d.F_ErrorCount++;
                                d.F_ErrorMessage += string.Format("[{0}].sendMailsKit] Brak adresu odbiorcy\r\n", this.MyProfileID);
                                d.F_UPDDATE = DateTime.Now;
                                d.DB_Update();
                                continue;
                            }

                            // Here the row's error message is replaced by the recipient errors
                            // rather than appended to; the later block appends the whole text
                            // again together with any CC and BCC errors.
                            if (strEmailError.Length > 0)
                            {
                                d.F_ErrorCount++;
                                d.F_ErrorMessage = strEmailError;
                                d.F_UPDDATE = DateTime.Now;
                                d.DB_Update();
                                // A row with only invalid recipients is marked Error and skipped.
                                if (msg.To.Count == 0)
                                {
                                    this.toLog(string.Format("[{0}].sendMailsKit] Brak innych adresów odbiorcy [{1}]", this.MyProfileID, d.F_MailID), Shareds.eMsgType.eWarning);
                                    d.F_ErrorMessage += strEmailError + "Brak innych adresów - wiadomość nie wysłana\r\n";
                                    d.F_Status = dtNL_Mails.Status.Error.ToString();
                                    d.DB_Update();
                                    continue;
                                }
                            }
                            if (d.F_CC != null && d.F_CC.Length > 0)
                            {
                                foreach (string eMailCC in d.F_CC.ToLower().Split(";,".ToCharArray()))
                                {
                                    lMatchTest = lEmailTest.Match(eMailCC.Trim());
                                    if (lMatchTest.Value != "")
                                        msg.Cc.Add(new MimeKit.MailboxAddress(lMatchTest.Value, lMatchTest.Value));
                                    else if (eMailCC.Trim().Length > 0)
                                    {
                                        this.toLog(string.Format("[{0}].sendMailsKit] Błędny adres CC [{1}] ID wiadomości [{2}]", this.MyProfileID, eMailCC.Trim(), d.F_MailID), Shareds.eMsgType.eWarning);
                                        strEmailError += string.Format("błędny adres CC [{0}]{1}", eMailCC.Trim(), Environment.NewLine);
                                    }
                                }
                            }
                            if (d.F_BCC != null && d.F_BCC.Length > 0)
                            {
                                foreach (string eMailBCC in d.F_BCC.ToLower().Split(";,".ToCharArray()))
                                {
                                    lMatchTest = lEmailTest.Match(eMailBCC.Trim());
                                    if (lMatchTest.Value != "")
                                        msg.Bcc.Add(new MimeKit.MailboxAddress(lMatchTest.Value, lMatchTest.Value));
                                    else if (eMailBCC.Trim().Length > 0)
                                    {
                                        this.toLog(string.Format("[{0}].sendMailsKit] Błędny adres BCC [{1}] ID wiadomości [{2}]", this.MyProfileID, eMailBCC.Trim(), d.F_MailID), Shareds.eMsgType.eWarning);
                                        strEmailError += string.Format("błędny adres BCC [{0}]{1}", eMailBCC.Trim(), Environment.NewLine);
                                    }
                                }
                            }
                            // strEmailError still holds the recipient errors, so they are appended
                            // again together with any CC and BCC ones and the count rises once
                            // more; e.g. one bad To and one bad CC end with count 2 and both
                            // errors noted.
                            if (strEmailError.Length > 0)
                            {
                                d.F_ErrorCount++;
                                d.F_ErrorMessage += strEmailError + "\r\n";
                                d.F_UPDDATE = DateTime.Now;
                                d.DB_Update();
                            }

                            // Subject and body pass through EmojiReplace so hexadecimal character
                            // references become real characters before MimeKit encodes them.
                            string mSubject = (d.F_Subject == null ? "" : d.F_Subject);
                            msg.Subject = EmojiReplace(mSubject);

                            // TEXT in F_DeliveryReport sends plain text only; otherwise the HTML
                            // part goes together with a text part made by stripping tags, giving a
                            // two-part alternative.
                            if (d.F_DeliveryReport == "TEXT")
                            {
                                mBody.TextBody = EmojiReplace(d.F_HtmlBody == null ? "" : d.F_HtmlBody);
                            }
                            else
                            {
                                mBody.HtmlBody = EmojiReplace(d.F_HtmlBody == null ? "" : d.F_HtmlBody);
                                try
                                {
                                    // If stripping tags fails, the error is logged and the mail
                                    // goes with the HTML part alone.
                                    mBody.TextBody = Bramero.Base.BaseClass.Shareds.RemoveHtmlTags(mBody.HtmlBody);
                                }
                                catch (Exception esms)
                                {
                                    toLog(string.Format("[{0}].sendMailsKit] TextBody \r\n{1}", this.MyProfileID, esms), Shareds.eMsgType.eException);
                                }
                            }

                            if (d.F_Priority == null)
                                d.F_Priority = "NORMAL";
                            // MimeKit's Urgent and NonUrgent stand in for HIGH and LOW; anything
                            // else is Normal.
                            switch (d.F_Priority.ToUpper())
                            {
                                case "HIGH":
                                    msg.Priority = MimeKit.MessagePriority.Urgent;
                                    break;
                                case "LOW":
                                    msg.Priority = MimeKit.MessagePriority.NonUrgent;
                                    break;
                                default:
                                    msg.Priority = MimeKit.MessagePriority.Normal;
                                    break;
                            }
                            // Pobierz załączniki
                            dtNL_MailsAttach[] dt = dtNL_MailsAttach.DB_GetByMailID(d.F_MailID);
                            string attachName = "";
                            dtSYFiles dtSYFile = null;
                            // Without a zip engine each file goes out as is: rows without
                            // ContentId as attachments, rows with ContentId as linked resources
                            // for cid: references.
                            if (d.F_ZipEngine == null)
                            {
                                for (int j = 0; j < dt.Length; j++)
                                {
                                    dtSYFile = dtSYFiles.DB_GetByID2(dt[j].F_FileID2);
                                    if (dtSYFile != null)
                                    {
                                        attachName = Shareds.EncodeQuotedPrintable(dtSYFile.F_FileName);
                                        if (string.IsNullOrEmpty(dt[j].F_ContentId))
                                        {
                                            mBody.Attachments.Add(attachName, new MemoryStream(dtSYFile.F_img), MimeKit.ContentType.Parse(dtSYFile.F_FileContentType));
                                        }
                                        else
                                        {
                                            MimeKit.MimeEntity image = mBody.LinkedResources.Add(attachName, new MemoryStream(dtSYFile.F_img), MimeKit.ContentType.Parse(dtSYFile.F_FileContentType));
                                            image.ContentId = dt[j].F_ContentId;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // With a zip engine, files are added only when F_ZipFileName is
                                // set; if it is null, no files of this mail are added, not even
                                // the linked resources.
                                if (d.F_ZipFileName != null)
                                {
                                    byte[] zipDane = null;
                                    using (MemoryStream zipOutput = new MemoryStream())
                                    using (ICSharpCode.SharpZipLib.Zip.ZipOutputStream zipStream = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(zipOutput))
                                    {
                                        // Compression level 6 on SharpZipLib's 0 to 9 scale.
                                        zipStream.SetLevel(6);
                                        // A null password leaves the archive unencrypted; with a
                                        // password each entry below is written with 256-bit AES.
                                        zipStream.Password = d.F_ZipPassword;
                                        byte[] buffer = new byte[4096];
                                        for (int j = 0; j < dt.Length; j++)
                                        {
                                            dtSYFile = dtSYFiles.DB_GetByID2(dt[j].F_FileID2);
                                            if (dtSYFile != null)
                                            {
                                                attachName = Shareds.EncodeQuotedPrintable(dtSYFile.F_FileName);
                                                if (string.IsNullOrEmpty(dt[j].F_ContentId))
                                                {

                                                    ICSharpCode.SharpZipLib.Zip.ZipEntry zipNewEntry = new ICSharpCode.SharpZipLib.Zip.ZipEntry(attachName);
                                                    zipNewEntry.DateTime = DateTime.Now;
                                                    if (zipStream.Password != null) zipNewEntry.AESKeySize = 256;
                                                    zipStream.PutNextEntry(zipNewEntry);
                                                    zipStream.Write(dtSYFile.F_img, 0, dtSYFile.F_img.Length);

                                                    zipStream.CloseEntry();
                                                }
                                                else
                                                {
                                                    // Embedded images stay outside the archive as linked
                                                    // resources so the HTML can still display them.
                                                    MimeKit.MimeEntity image = mBody.LinkedResources.Add(attachName, new MemoryStream(dtSYFile.F_img), MimeKit.ContentType.Parse(dtSYFile.F_FileContentType));
                                                    image.ContentId = dt[j].F_ContentId;
                                                }
                                            }
                                        }
                                        // IsStreamOwner false lets Close finish the archive
                                        // without closing zipOutput, so its bytes can still be
                                        // copied out.
                                        zipStream.IsStreamOwner = false;
                                        zipStream.Close();
                                        zipOutput.Position = 0;
                                        zipDane = zipOutput.ToArray();
                                    }
                                    // The archive is attached as F_ZipFileName plus .zip, e.g.
                                    // report becomes report.zip.
                                    mBody.Attachments.Add(d.F_ZipFileName + ".zip", new MemoryStream(zipDane), MimeKit.ContentType.Parse("application/zip"));
                                }
                            }

                            // The body must exist before signing, since both S/MIME and DKIM work
                            // on msg.Body.
                            msg.Body = mBody.ToMessageBody();


                            // S/MIME signing is attempted only when the profile names a
                            // certificate; any failure is logged and the mail is sent unsigned.
                            if (string.IsNullOrEmpty(pSettings.F_SMIMECertyficateID) == false)
                            {
                                try
                                {
                                    using (var ctx = new MimeKit.Cryptography.TemporarySecureMimeContext())
                                    {
                                        var certyfikat = dtSYS_Certyficate.DB_GetByID(pSettings.F_SMIMECertyficateID);
                                        X509Certificate2 certificate = null;
                                        // pfxFile reads the certificate bytes from the file table
                                        // with the stored password; localUser passes F_CAName as
                                        // the file-name argument of X509Certificate2; localMachine
                                        // and other values leave certificate null, so no signature
                                        // is added.
                                        switch (certyfikat.F_StoreType_)
                                        {
                                            case Bramero.Base.Tools.PdfSign.eCertificateStore.pfxFile:
                                                var dt2 = dtSYFiles.DB_GetByID2(certyfikat.F_CertFileID);
                                                certificate = new X509Certificate2(dt2.F_img, certyfikat.F_pwd, X509KeyStorageFlags.Exportable);
                                                break;
                                            case Bramero.Base.Tools.PdfSign.eCertificateStore.localUser:
                                                certificate = new X509Certificate2(certyfikat.F_CAName, certyfikat.F_pwd, X509KeyStorageFlags.Exportable);
                                                break;
                                            case Bramero.Base.Tools.PdfSign.eCertificateStore.localMachine:
                                                toLog(string.Format("[{0}.sendMailsKit.SMIME] nieobsługiwany sposób odczytu certyfikatu - spróbuj pfxFile", this.MyProfileID), Shareds.eMsgType.eWarning);
                                                break;
                                        }
                                        if (certificate != null)
                                        {
                                            // The signer identifies the certificate by issuer and
                                            // serial number and hashes with SHA-256;
                                            // MultipartSigned wraps the existing body together
                                            // with a detached signature.
                                            var cmsSigner = new MimeKit.Cryptography.CmsSigner(certificate, MimeKit.Cryptography.SubjectIdentifierType.IssuerAndSerialNumber);
                                            cmsSigner.DigestAlgorithm = MimeKit.Cryptography.DigestAlgorithm.Sha256;
                                            msg.Body = MimeKit.Cryptography.MultipartSigned.Create(ctx, cmsSigner, msg.Body);
                                            Shareds.ToLog(string.Format("[{0}.mySMTPkit.Sign] Wiadomość [{1}] podpisana", this.MyProfileID, msg.Subject), Shareds.eMsgType.eDebug);
                                        }
                                    }
                                }
                                catch (Exception komm)
                                {
                                    toLog(string.Format("[{0}.sendMailsKit.SMIME] {1}", this.MyProfileID, komm.Message), Shareds.eMsgType.eException);
                                }
                            }

                            // DKIM signs the body as sent, so it comes after S/MIME.
                            if (pSettings.F_DKIMEnabled == true && DKIMSigner != null)
                            {
                                try
                                {
                                    // Prepare fixes the transfer encodings for an 8-bit transport
                                    // before signing, so the bytes sent match the bytes the DKIM
                                    // body hash was computed over.
                                    msg.Prepare(MimeKit.EncodingConstraint.EightBit);
                                    // Only the headers in headersToSign are covered; a signing
                                    // failure is logged and the unsigned mail is still sent.
                                    DKIMSigner.Sign(msg, headersToSign);
                                }
                                catch (Exception komm)
                                {
                                    toLog(string.Format("[{0}.sendMailsKit.DKIM] {1}", this.MyProfileID, komm.Message), Shareds.eMsgType.eException);
                                }
                            }

                            // MailKit's Timeout is also in milliseconds: 1,000 seconds per network
                            // operation.
                            mySMTPkit.Timeout = 1000000;
                            System.Diagnostics.Stopwatch lStopWatch = new System.Diagnostics.Stopwatch();
                            lStopWatch.Start();
                            Shareds.ToLog(string.Format(string.Format("[{0}.mySMTPkit.Send] wysyłanie... [{{0}}]", this.MyProfileID), msg.Subject), Shareds.eMsgType.eDebug);
                            // The client is reconnected and authenticated only when not connected;
                            // because the finally below always disconnects, each message in
                            // practice gets its own connection and login.
                            if (mySMTPkit.IsConnected == false)
                            {
                                
                                // A failing Connect or Authenticate throws outside the send try
                                // and is counted by the per-row catch just like a send failure.
                                mySMTPkit.Connect(pSettings.F_SMTPServer, pSettings.F_SMTPPort, mailKitSec);
                                mySMTPkit.Authenticate(SMTPUserName, SMTPPassword);
                            }

                            try
                            {
                                mySMTPkit.Send(msg);
                            }
                            catch (Exception ex)
                            {
                                toLog(string.Format("[{0}.sendMailsKit.Send] {1}", this.MyProfileID, ex.Message), Shareds.eMsgType.eException);
                                // The error is logged here and rethrown so the per-row catch below
                                // updates the error count and status.
                                throw ex;
                            }
                            finally
                            {
                                // Disconnect(true) sends QUIT after each message, whether the send
                                // succeeded or not.
                                mySMTPkit.Disconnect(true);
                            }

                            lStopWatch.Stop();
                            Shareds.ToLog(string.Format(string.Format("[{0}.sendMailsKit.Send] zrobione w {{0:F}}s", this.MyProfileID), lStopWatch.ElapsedMilliseconds / 1000.0), Shareds.eMsgType.eDebugTime);

                            // Same final status rule as sendMails; the debug line below reports
                            // the number of attachment rows rather than MIME parts.
                            if (d.F_ReturnReceipt == true)
                                d.F_Status = dtNL_Mails.Status.SendedWaiting.ToString();
                            else
                                d.F_Status = dtNL_Mails.Status.Sended.ToString();
                            d.F_SendDate = DateTime.Now;
                            d.F_DeliveryReport = "";
                            d.F_UPDDATE = DateTime.Now;
                            d.DB_Update();

                            if (Shareds.MySettings.Debug > 0)
                                toLog(string.Format("[{0}.sendMailsKit] Wysłano do {1} załączników [{2}]", this.MyProfileID, msg.To, dt.Length), Shareds.eMsgType.eDebug);

                        }
                        catch (Exception ex)
                        {
                            this.toLog(string.Format("[{0}.sendMailsKit_global] {1}", this.MyProfileID, ex.Message), Shareds.eMsgType.eException);
                            // Same three-failure rule as sendMails: the status becomes Error when
                            // the count reaches 3, otherwise the row stays queued.
                            if (d.F_ErrorCount + 1 >= 3)
                            {
                                d.F_Status = dtNL_Mails.Status.Error.ToString();
                            }
                            d.F_ErrorCount++;
                            d.F_ErrorMessage += ex.Message;
                            d.F_UPDDATE = DateTime.Now;
                            d.DB_Update();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Shareds.Error(ex);
            }
        }

        /// <summary>
        /// Replaces each match of emojiRegex with the character it names. E.g. &amp;#x1F600; loses
        /// its &amp;#x prefix and semicolon, 1F600 is parsed as hexadecimal and ConvertFromUtf32
        /// returns a two-char surrogate pair; a two-character match such as &amp;#x41; gives a
        /// single character.
        /// </summary>
        public string EmojiReplace(string lSubject)
        {
            try
            {
                // Matches are taken from the original text and Replace changes every copy of the
                // same reference at once, so a repeated match later finds nothing left to replace.
                foreach (Match emojiMatch in emojiRegex.Matches(lSubject))
                {
                    string lEmoji;
                    if (emojiMatch.Value.StartsWith(@"&#x"))
                    {
                        // Every match of this regex starts with &#x, so it is parsed as
                        // hexadecimal; a two-character match that is not hex digits makes
                        // int.Parse throw, and the catch returns the text with only the earlier
                        // replacements made.
                        lEmoji = char.ConvertFromUtf32(int.Parse(emojiMatch.Value.Substring(3).TrimEnd(';'), System.Globalization.NumberStyles.HexNumber));
                    }
                    else
                    {
                        lEmoji = char.ConvertFromUtf32(int.Parse(emojiMatch.Value.Substring(2).TrimEnd(';')));
                    }
                    lSubject = lSubject.Replace(emojiMatch.Value, lEmoji);
                }
            }
            catch (Exception ex)
            {
                this.toLog(string.Format("[EmojiReplace] błąd{0}{1}", Environment.NewLine, ex), Shareds.eMsgType.eException);
            }
            // A null input makes Matches throw; the error is logged and null is returned.
            return lSubject;
        }

        /// <summary>
        /// Completion handler for an asynchronous System.Net.Mail send: a cancelled send logs its
        /// UserState as a warning, a completed one logs success only in debug mode.
        /// </summary>
        private void mySMTPssl_SendCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                toLog(string.Format("[{0}.sendMailsSSL] Błąd Wysłania [{1}]", this.MyProfileID, e.UserState), Shareds.eMsgType.eWarning);
                return;
            }
            else if (Shareds.MySettings.Debug > 0)
                toLog(string.Format("[{0}.sendMailsSSL] Wysłanie udane.", this.MyProfileID), Shareds.eMsgType.eDebug);
        }

        /// <summary>
        /// Looks for OK in the server's reply, in any case; replies without it are logged as
        /// warnings with the Message-Id, successful ones only in debug mode.
        /// </summary>
        private void MySMTPkit_MessageSent(object sender, MailKit.MessageSentEventArgs e)
        {
            if (e.Response.ToUpper().Contains("OK"))
            {
                if (Shareds.MySettings.Debug > 0)
                    toLog(string.Format("[{0}.sendMailsKit] Wysłanie udane.", this.MyProfileID), Shareds.eMsgType.eDebug);
            }
            else
                toLog(string.Format("[{0}.sendMailsKit] Response [{1}], MessageId = {2}", this.MyProfileID, e.Response, e.Message.MessageId), Shareds.eMsgType.eWarning);
        }

        /// <summary>
        /// OpenPop receive pass, called from myTimer_Elapsed. It connects with a certificate check,
        /// walks the newest messages from the end of the mailbox backward, skips UIDs already seen
        /// or stored, saves attachments, the mail row and an optional PDF, raises ReceivedCommand
        /// for ARESCMD: subjects, and deletes the message unless the profile leaves mail on the
        /// server.
        /// </summary>
        private void getMails2()
        {
            OpenPop.Pop3.Pop3Client lPOPClient = null;
            int MessageCount = 0;
            int lMessageSize = 0;
            OpenPop.Mime.Message lEmail = null;
            List<string> uidsOnServer;
            string ServerMailID = "";
            string HashName = "";
            string HtmlBody = "";
            bool isHtmlBody = false;
            long lStopElapsed;
            int nr_kolejny_MSG;

            System.Diagnostics.Stopwatch lStopWatchAll = new System.Diagnostics.Stopwatch();
            lStopWatchAll.Start();

            try
            {
                try
                {
                    try
                    {
                        // The window size is reread on each pass, so a changed setting takes
                        // effect without a restart; the current value is passed along with the
                        // key.
                        GetMailTOP = (int)Shareds.getSetting(string.Format("VC.{0}", this.MyProfileID), "GetMailTOP", GetMailTOP);
                        toLog(string.Format("[{0}.getMails2] Start, ustalone do pobrania {1}", this.MyProfileID, GetMailTOP), Shareds.eMsgType.eDebug);
                        lPOPClient = new OpenPop.Pop3.Pop3Client();
                        // OpenPop message numbers are 1-based; the two 100,000 values are the
                        // receive and send timeouts in milliseconds, and certificateValidator
                        // rejects any certificate with SSL policy errors.
                        lPOPClient.Connect(pSettings.F_POP3Server, pSettings.F_POP3Port, pSettings.F_SSL, 100000, 100000, new RemoteCertificateValidationCallback(certificateValidator));
                        lPOPClient.Authenticate(pSettings.F_UserName, pSettings.F_Password);
                        MessageCount = lPOPClient.GetMessageCount();
                        toLog(string.Format("[{0}.getMails2] Wszystkich wiadomości w skrzynce {1}", this.MyProfileID, MessageCount), Shareds.eMsgType.eDebug);

                        // UIDs come back in message order, so 1-based message i has UID
                        // uidsOnServer[i - 1].
                        uidsOnServer = lPOPClient.GetMessageUids();

                        // Start of the window: with 150 messages and GetMailTOP 100 the loop runs
                        // from 150 down to 50; with 30 messages it covers 30 down to 1, and an
                        // empty mailbox skips the loop.
                        if (MessageCount < GetMailTOP)
                            nr_kolejny_MSG = 1;
                        else nr_kolejny_MSG = MessageCount - GetMailTOP;

                        // Walking backward handles the newest messages first; POP3 deletions only
                        // mark messages during the session, so the numbers of the ones still to
                        // read stay valid.
                        for (int i = MessageCount; i >= nr_kolejny_MSG; i--)
                        {
                            lStopElapsed = lStopWatchAll.ElapsedMilliseconds;
                            isHtmlBody = false;
                            HtmlBody = string.Empty;

                            //jeżeli jest polecenie przerwania to przerwij
                            if (stopInProgres) {
                                toLog(string.Format("[{0}.getMails2] Zakończenie odbierania (sygnał STOP)", this.MyProfileID), Shareds.eMsgType.eInformation);
                                return;
                            }

                            // Pobierz wiadomość tylko, gdy nie jest widziana i nie jest w bazie
                            if (uidsOnServer.Count > 0)
                            {
                                ServerMailID = uidsOnServer[i - 1];
                                // The in-memory list is checked first to avoid a database query; a
                                // UID found only in the database is added to it so later passes
                                // skip the query too.
                                if (seenUids.Contains(ServerMailID))
                                {
                                    continue;
                                }
                                // isMailInDB looks in both the live and the archive mail tables
                                // for this profile.
                                if (isMailInDB(ServerMailID))
                                {
                                    seenUids.Add(ServerMailID);
                                    continue;
                                }
                            }
                            // sprawdzenie wielkości do pobrania
                            lMessageSize = lPOPClient.GetMessageSize(i);
                            // The size is only logged, formatted by BytesToString; it does not
                            // limit which messages are downloaded.
                            toLog(string.Format("[{0}.getMails2] Pobieranie [{1}] ({4}) rozmiar {2} ServerMailID='{3}'", this.MyProfileID, i, BytesToString(lMessageSize), ServerMailID, nr_kolejny_MSG), Shareds.eMsgType.eDebug);
                            try
                            {
                                lEmail = null;
                                // A FormatException still lets processing continue with lEmail
                                // null, which is then logged as an empty message; any other error
                                // skips to the next message.
                                lEmail = lPOPClient.GetMessage(i, null);

                                toLog(string.Format("[{0}.getMails2] Analiza [{1}]", this.MyProfileID, i), Shareds.eMsgType.eDebug);
                            }
                            catch (FormatException exFormat)
                            {
                                this.toLog(string.Format("[{0}.getMails2.exFormat] Problem z dekodowaniem wiadomości [{1}] ServerMailID='{2}'\r\n{3}", this.MyProfileID, i, ServerMailID, exFormat), Shareds.eMsgType.eException);
                            }
                            catch (Exception exGetEmail)
                            {
                                this.toLog(string.Format("[{0}.getMails2.exGetEmail] Problem z dekodowaniem wiadomości [{1}] ServerMailID='{2}'\r\n{3}", this.MyProfileID, i, ServerMailID, exGetEmail), Shareds.eMsgType.eException);
                                continue;
                            }
                            if (lEmail == null)
                                toLog(string.Format("[{0}.getMails2] Odebrana pusta wiadomość", this.MyProfileID), Shareds.eMsgType.eWarning);
                            else
                            {
                                // Without a server UID the identity falls back to the Message-Id
                                // header, then to sender plus send time, and that identity is
                                // checked against the database instead.
                                if (ServerMailID == string.Empty)
                                {
                                    ServerMailID = lEmail.Headers.MessageId;
                                    if (ServerMailID == null)
                                        ServerMailID = string.Format("{0} {1:yyyy-MM-dd HH:mm:ss}", lEmail.Headers.From, lEmail.Headers.DateSent);
                                    if (isMailInDB(ServerMailID)) continue;
                                }

                                // A new GUID names this mail's row and prefixes its attachment
                                // file IDs.
                                Guid lguid = Guid.NewGuid();
                                HashName = lguid.ToString();

                                // The HTML part wins; the plain-text part is used only when there
                                // is no HTML, and isHtmlBody records which one was found for the
                                // row and the PDF step.
                                MessagePart HtmlVersion = lEmail.FindFirstHtmlVersion();
                                if (HtmlVersion != null)
                                {
                                    HtmlBody = HtmlVersion.BodyEncoding.GetString(HtmlVersion.Body);
                                    isHtmlBody = true;
                                }
                                else
                                {
                                    isHtmlBody = false;
                                    MessagePart PlainVersion = lEmail.FindFirstPlainTextVersion();
                                    if (PlainVersion != null)
                                        HtmlBody = PlainVersion.BodyEncoding.GetString(PlainVersion.Body);
                                }

                                int iAttach = 0;
                                // Each attachment is saved on its own; one that fails before its
                                // file is stored is logged and skipped without using up a number.
                                foreach (MessagePart attachment in lEmail.FindAllAttachments())
                                {
                                    try
                                    {
                                        // File IDs are the mail GUID plus an underscore and a
                                        // running number, e.g. the third saved attachment ends in
                                        // _2.
                                        string lFileID2 = string.Format("{0}_{1}", HashName, iAttach);
                                        dtSYFiles lstFile = new dtSYFiles();
                                        lstFile.F_FileID2 = lFileID2;
                                        // Unnamed parts, whose file name contains no name, are
                                        // stored under their Content-ID when they have one.
                                        if (attachment.FileName.Contains("no name") && attachment.ContentId != null)
                                            lstFile.F_FileName = attachment.ContentId;
                                        else
                                            lstFile.F_FileName = attachment.FileName;
                                        lstFile.F_FileSize = attachment.Body.Length;
                                        lstFile.F_FileContentType = attachment.ContentType.MediaType;
                                        lstFile.F_img = attachment.Body;
                                        lstFile.F_ID = attachment.ContentId;
                                        if (lstFile.F_ID == null)
                                            lstFile.F_ID = "";
                                        lstFile.F_TableName = "";
                                        lstFile.F_Alt = "";
                                        lstFile.F_CreateDate = DateTime.Now;
                                        lstFile.F_CREUSER = string.Format("VC.{0}", this.MyProfileID);
                                        lstFile.DB_Update2();
                                        iAttach++;
                                        //Update contentid
                                        string lContentStr = null;
                                        // A Content-ID referenced as cid: in the body is recorded
                                        // on the link row; other attachments get a null Content-ID
                                        // there.
                                        if (HtmlBody.Contains(string.Format("cid:{0}", attachment.ContentId)))
                                        {
                                            lContentStr = attachment.ContentId;
                                            if (HTMLUrlChangeAllow)
                                                HtmlBody = HtmlBody.Replace(string.Format("cid:{0}", attachment.ContentId), string.Format(HTMLUrlChangeString, lFileID2));
                                        }
                                        // The link row ties the file ID to the mail GUID; it is
                                        // written before the mail row itself.
                                        dtNL_MailsAttach.DB_Update(HashName, lFileID2, lContentStr);

                                        if (Shareds.MySettings.Debug > 0)
                                            toLog(string.Format("[{0}.getMails2] Zapisany załącznik {1} rozmiar {2}", this.MyProfileID, attachment.FileName, BytesToString(attachment.Body.Length)), Shareds.eMsgType.eDebug);
                                    }
                                    catch (Exception ex)
                                    {
                                        this.toLog(string.Format("[{0}.getMails2.exFileSave] {1}", this.MyProfileID, ex.Message), Shareds.eMsgType.eException);
                                    }
                                }
                                // Subjects starting with ARESCMD: in any case are commands: the
                                // text after the 8-character prefix, trimmed and uppercased, goes
                                // to ReceivedCommand with the sender's address, and the mail is
                                // still stored like any other.
                                if (lEmail.Headers.Subject != null && lEmail.Headers.Subject.ToUpper().StartsWith("ARESCMD:"))
                                {
                                    string cmdACTION = lEmail.Headers.Subject.Substring(8).Trim().ToUpper();
                                    toLog(string.Format("[{0}] Odebrano polecenie [{1}] od [{2}]", this.MyProfileID, cmdACTION, lEmail.Headers.From.Address), Shareds.eMsgType.eInformation);
                                    // The event is invoked without a null check, so a subscriber
                                    // must be attached; with none the call throws and the catch
                                    // below ends this pass.
                                    ReceivedCommand(this.MyProfileID, cmdACTION, lEmail.Headers.From.Address);
                                }
                                dtNL_Mails lData = new dtNL_Mails();
                                lData.F_MailID = HashName;
                                lData.F_ServerMailID = ServerMailID;
                                // For received mail F_Recipient holds the sender, in the header's
                                // full text form.
                                lData.F_Recipient = lEmail.Headers.From.ToString();
                                foreach (OpenPop.Mime.Header.RfcMailAddress eMail in lEmail.Headers.Cc)
                                {
                                    if (lData.F_CC == null)
                                        lData.F_CC = eMail.ToString();
                                    else
                                        lData.F_CC = lData.F_CC + "; " + eMail;
                                }
                                foreach (OpenPop.Mime.Header.RfcMailAddress eMail in lEmail.Headers.Bcc)
                                {
                                    if (lData.F_BCC == null)
                                        lData.F_BCC = eMail.ToString();
                                    else
                                        lData.F_BCC = lData.F_BCC + "; " + eMail;
                                }
                                lData.F_Subject = lEmail.Headers.Subject;
                                lData.F_HtmlBody = HtmlBody;

                                // A content type containing report marks delivery or read reports;
                                // a mail asking for a read receipt becomes SendedNotify with the
                                // requested addresses joined by ; in F_ReplyTo; everything else is
                                // Received.
                                if (lEmail.Headers.ContentType.MediaType.Contains("report"))
                                {
                                    //wiadomość raportowa
                                    lData.F_Status = dtNL_Mails.Status.Report.ToString();
                                }
                                else
                                {
                                    if (lEmail.Headers.DispositionNotificationTo.Count > 0)
                                    {
                                        //oznaczenie czasu nadejścia
                                        lData.F_Status = dtNL_Mails.Status.SendedNotify.ToString();
                                        foreach (OpenPop.Mime.Header.RfcMailAddress Mail in lEmail.Headers.DispositionNotificationTo)
                                        {
                                            if (lData.F_ReplyTo == null)
                                                lData.F_ReplyTo = Mail.ToString();
                                            else lData.F_ReplyTo = lData.F_ReplyTo + "; " + Mail;
                                        }
                                    }
                                    else lData.F_Status = dtNL_Mails.Status.Received.ToString();
                                }
                                // F_Options holds the attachment count after a star, e.g. *3 for
                                // three saved files; it stays unset when none were saved.
                                if (iAttach > 0)
                                    lData.F_Options = string.Concat("*", iAttach);
                                lData.F_isSMS = false;
                                lData.F_ErrorCount = 0;
                                lData.F_ErrorMessage = "";
                                lData.F_DeliveryReport = "";
                                lData.F_ProfileID = this.MyProfileID;
                                lData.F_CREDATE = DateTime.Now;
                                lData.F_CREUSER = string.Format("VC.{0}", this.MyProfileID);
                                lData.F_DepartmentID = "";
                                // The sent date is converted to local time; a date with a year
                                // below 1900, such as DateTime.MinValue, is replaced by the fixed
                                // floor value below.
                                lData.F_SendDate = lEmail.Headers.DateSent.ToLocalTime();
                                if (lData.F_SendDate.Year < 1900)
                                    lData.F_SendDate = Convert.ToDateTime("1900-01-01");
                                lData.F_Priority = lEmail.Headers.Importance.ToString();
                                lData.F_SendReport = "";
                                // F_DeliveryReport is HTML when the stored body came from an HTML
                                // part and empty for plain text.
                                lData.F_DeliveryReport = (isHtmlBody ? "HTML" : "");
                                // The raw message is stored as text decoded with the system's
                                // default encoding.
                                if (lEmail.RawMessage.Length > 0)
                                    lData.F_Source = Encoding.Default.GetString(lEmail.RawMessage);
                                try
                                {
                                    lData.DB_Update();
                                    // The UID is remembered only after the row is written, so a
                                    // failed insert is tried again on the next pass.
                                    seenUids.Add(ServerMailID);
                                }
                                catch (Exception ex)
                                {
                                    toLog(string.Format("[{0}.getMails2.exUpdate] [{1}] {2}", this.MyProfileID, i, ex.Message), Shareds.eMsgType.eException);
                                }
                                // PDF copy: the HTML body is rendered by iTextSharp's HTMLWorker
                                // and stored as a file whose name is the subject plus .pdf.
                                if (eMailToPDF && isHtmlBody)
                                {
                                    byte[] fDane = null;
                                    using (MemoryStream ms = new MemoryStream())
                                    {
                                        // The static connection string is assigned before the
                                        // Document is created.
                                        Document.BrameroBaseConnectionString = Bramero.Base.Configuration.Configure.ConnectionStringMSSQL;
                                        Document document = new Document();
                                        try
                                        {
                                            PdfWriter.GetInstance(document, ms);
                                            var htmlWorker = new HTMLWorker(document);
                                            try
                                            {
                                                document.Open();
                                                using (var sr = new StringReader(HtmlBody))
                                                {
                                                    htmlWorker.Parse(sr);
                                                }
                                                document.Close();
                                            }
                                            catch (Exception ex)
                                            {
                                                toLog(string.Format("[{0}.getMails2.exPDFWriter] \r\n{1}", this.MyProfileID, ex), Shareds.eMsgType.eException);
                                            }
                                            finally
                                            {
                                                htmlWorker = null;
                                            }
                                        }
                                        catch (Exception)
                                        {
                                        }
                                        finally
                                        {
                                            document = null;
                                        }
                                        // ms is read even after a failed render, so in that case a
                                        // partial or empty PDF is stored.
                                        fDane = ms.ToArray();

                                        dtSYFiles lstFile = new dtSYFiles();
                                        // The PDF's file ID equals the mail GUID itself, without
                                        // the _n suffix that attachments get.
                                        lstFile.F_FileID2 = HashName;
                                        lstFile.F_FileName = lEmail.Headers.Subject + ".pdf";
                                        lstFile.F_FileSize = Convert.ToInt32(fDane.Length);
                                        lstFile.F_FileContentType = "application/pdf";
                                        lstFile.F_img = fDane;
                                        lstFile.F_TableName = "";
                                        lstFile.F_Alt = "";
                                        lstFile.F_ID = "";
                                        lstFile.F_CreateDate = DateTime.Now;
                                        lstFile.F_CREUSER = string.Format("VC.{0}", this.MyProfileID);
                                        lstFile.DB_Update2();
                                    }
                                }
                                // Deletion only marks the message; POP3 applies marked deletions
                                // when the session is closed with QUIT.
                                if (pSettings.F_LeaveMsg == false)
                                    lPOPClient.DeleteMessage(i);
                                if (Shareds.MySettings.Debug > 0)
                                    toLog(string.Format("[{0}.getMails2] Odebrana wiadomość [{1}] od {2} w {3:F}s", this.MyProfileID, i, lEmail.Headers.From.Address, (lStopWatchAll.ElapsedMilliseconds - lStopElapsed) / 1000.0), Shareds.eMsgType.eDebug);
                            }
                        }

                    }
                    catch (InvalidLoginException exInvalidLoginException)
                    {
                        // Bad credentials are logged and end this pass; the next cycle tries
                        // again.
                        this.toLog(string.Format("[{0}.getMails2.exInvalidLoginException] {1}", this.MyProfileID, exInvalidLoginException.Message), Shareds.eMsgType.eException);
                    }
                    catch (Exception exPOP3)
                    {
                        this.toLog(string.Format("[{0}.getMails2.exPOP3] {1}{2}", this.MyProfileID, exPOP3.Message, (exPOP3.InnerException != null ? exPOP3.InnerException.Message : "")), Shareds.eMsgType.eException);
                    }
                }
                finally
                {
                    // The client is disposed on every exit, including the early return on stop.
                    if (lPOPClient != null)
                        lPOPClient.Dispose();
                    lPOPClient = null;
                    lEmail = null;
                }
            }
            catch (Exception ex)
            {
                // Errors outside the inner handlers, such as one from Dispose, are logged as
                // warnings and the pass still ends normally.
                this.toLog(string.Format("[{0}.getMails2].ex {1}",this.MyProfileID,  ex.Message), Shareds.eMsgType.eWarning);
            }

            lStopWatchAll.Stop();
            toLog(string.Format("[{0}.getMails2] Zakończono w {1:F}s", this.MyProfileID, lStopWatchAll.ElapsedMilliseconds / 1000.0), Shareds.eMsgType.eDebug);
        }

        /// <summary>
        /// Nowa procedura wykorzystująca wbudowanego w system pocztowy klienta MailKit MimeKit
        /// </summary>
        private void getMailsKit()
        {
            // MailKit receive pass used by mainProcess; it follows getMails2 step by step but uses
            // 0-based message indexes, a window of exactly GetMailTOP messages and MailKit's body
            // and attachment accessors.
            MailKit.Net.Pop3.Pop3Client pKlient = null;
            int MessageCount = 0;
            int lMessageSize = 0;
            MimeKit.MimeMessage pMail = null;
            IList<string> uidsOnServer;
            string ServerMailID = "";
            string HashName = "";
            string HtmlBody = "";
            bool isHtmlBody = false;
            long lStopElapsed;
            int nr_kolejny_MSG;

            System.Diagnostics.Stopwatch lStopWatchAll = new System.Diagnostics.Stopwatch();
            lStopWatchAll.Start();

            try
            {
                try
                {
                    try
                    {
                        GetMailTOP = (int)Shareds.getSetting(string.Format("VC.{0}", this.MyProfileID), "GetMailTOP", GetMailTOP);
                        toLog(string.Format("[{0}.getMailsKit] Start, ustalone do pobrania {1}", this.MyProfileID, GetMailTOP), Shareds.eMsgType.eDebug);
                        // The protocol logger writes the whole POP3 conversation to standard
                        // output.
                        pKlient = new MailKit.Net.Pop3.Pop3Client(new MailKit.ProtocolLogger(Console.OpenStandardOutput()));
                        // Only TLS 1.2 and TLS 1.3 are allowed for the secure connection.
                        pKlient.SslProtocols = System.Security.Authentication.SslProtocols.Tls12 | System.Security.Authentication.SslProtocols.Tls13;
                        // With F_SSL on, Auto lets MailKit choose implicit TLS or STARTTLS;
                        // otherwise the connection is plain.
                        if (pSettings.F_SSL == true)
                            pKlient.Connect(pSettings.F_POP3Server, pSettings.F_POP3Port, MailKit.Security.SecureSocketOptions.Auto);
                        else
                            pKlient.Connect(pSettings.F_POP3Server, pSettings.F_POP3Port, MailKit.Security.SecureSocketOptions.None);
                        pKlient.Authenticate(pSettings.F_UserName, pSettings.F_Password);
                        MessageCount = pKlient.GetMessageCount();
                        toLog(string.Format("[{0}.getMailsKit] Wszystkich wiadomości w skrzynce {1}", this.MyProfileID, MessageCount), Shareds.eMsgType.eDebug);

                        // MailKit returns UIDs in message order, so uidsOnServer[i - 1] is the UID
                        // of 1-based message i.
                        uidsOnServer = pKlient.GetMessageUids();

                        // Window start: with 150 messages and GetMailTOP 100 the loop runs from
                        // 150 down to 51, exactly 100 messages; i stays 1-based and is turned into
                        // MailKit's 0-based index with i - 1.
                        if (MessageCount < GetMailTOP)
                            nr_kolejny_MSG = 1;
                        else nr_kolejny_MSG = MessageCount - GetMailTOP + 1;

                        for (int i = MessageCount; i >= nr_kolejny_MSG; i--)
                        {
                            lStopElapsed = lStopWatchAll.ElapsedMilliseconds;
                            isHtmlBody = false;
                            HtmlBody = string.Empty;

                            //jeżeli jest polecenie przerwania to przerwij
                            if (stopInProgres) {
                                toLog(string.Format("[{0}.getMailsKit] Zakończenie odbierania (sygnał STOP)", this.MyProfileID), Shareds.eMsgType.eInformation);
                                return;
                            }

                            // Pobierz wiadomość tylko, gdy nie jest widziana i nie jest w bazie
                            if (uidsOnServer.Count > 0)
                            {
                                ServerMailID = uidsOnServer[i - 1];
                                if (seenUids.Contains(ServerMailID))
                                {
                                    continue;
                                }
                                if (isMailInDB(ServerMailID))
                                {
                                    seenUids.Add(ServerMailID);
                                    continue;
                                }
                            }
                            // sprawdzenie wielkości do pobrania
                            lMessageSize = pKlient.GetMessageSize(i - 1);
                            toLog(string.Format("[{0}.getMailsKit] Pobieranie [{1}] ({4}) rozmiar {2} ServerMailID='{3}'", this.MyProfileID, i, BytesToString(lMessageSize), ServerMailID, nr_kolejny_MSG), Shareds.eMsgType.eDebug);
                            try
                            {
                                pMail = null;
                                // MailKit indexes are 0-based, hence i - 1 for size, download and
                                // delete.
                                pMail = pKlient.GetMessage(i - 1);

                                toLog(string.Format("[{0}.getMailsKit] Analiza [{1}]", this.MyProfileID, i), Shareds.eMsgType.eDebug);
                            }
                            catch (FormatException exFormat)
                            {
                                this.toLog(string.Format("[{0}.getMailsKit.exFormat] Problem z dekodowaniem wiadomości [{1}] ServerMailID='{2}'\r\n{3}", this.MyProfileID, i, ServerMailID, exFormat), Shareds.eMsgType.eException);
                            }
                            catch (Exception exGetEmail)
                            {
                                this.toLog(string.Format("[{0}.getMailsKit.exGetEmail] Problem z dekodowaniem wiadomości [{1}] ServerMailID='{2}'\r\n{3}", this.MyProfileID, i, ServerMailID, exGetEmail), Shareds.eMsgType.eException);
                                // Other download errors skip the message; it stays unseen and is
                                // tried again on the next pass.
                                continue;
                            }
                            if (pMail == null)
                                toLog(string.Format("[{0}.getMailsKit] Odebrana pusta wiadomość", this.MyProfileID), Shareds.eMsgType.eWarning);
                            else
                            {
                                // Same fallback identity as getMails2, built from MimeKit's
                                // Message-Id, From list and Date.
                                if (ServerMailID == string.Empty)
                                {
                                    ServerMailID = pMail.MessageId;
                                    if (ServerMailID == null)
                                        ServerMailID = string.Format("{0} {1:yyyy-MM-dd HH:mm:ss}", pMail.From, pMail.Date);
                                    if (isMailInDB(ServerMailID)) continue;
                                }

                                Guid lguid = Guid.NewGuid();
                                HashName = lguid.ToString();

                                // HtmlBody and TextBody are MimeKit's choices of the main HTML and
                                // text parts; HTML wins when both exist.
                                if (pMail.HtmlBody != null)
                                {
                                    HtmlBody = pMail.HtmlBody.ToString();
                                    isHtmlBody = true;
                                }
                                else if (pMail.TextBody != null)
                                    HtmlBody = pMail.TextBody;

                                int iAttach = 0;
                                // Only MimeKit's Attachments collection is stored here, each part
                                // in its own try.
                                foreach (MimeKit.MimeEntity attachment in pMail.Attachments)
                                {
                                    try
                                    {
                                        // Same file ID scheme as getMails2: mail GUID, underscore,
                                        // running number.
                                        string lFileID2 = string.Format("{0}_{1}", HashName, iAttach);
                                        dtSYFiles lstFile = new dtSYFiles();
                                        lstFile.F_FileID2 = lFileID2;
                                        lstFile.F_FileName = attachment.ContentDisposition.FileName;

                                        lstFile.F_FileContentType = attachment.ContentType.MimeType;
                                        // The cast to MimePart lets the content be decoded from
                                        // its transfer encoding into raw bytes; an attached
                                        // message is not a MimePart, fails the cast and is logged
                                        // and skipped.
                                        using (var memstream = new MemoryStream())
                                        {
                                            ((MimeKit.MimePart)attachment).Content.DecodeTo(memstream);
                                            // The size is taken from the decoded bytes rather than
                                            // from the encoded part.
                                            memstream.Position = 0;
                                            lstFile.F_img = memstream.ToArray();
                                            lstFile.F_FileSize = lstFile.F_img.Length;
                                        }
                                        lstFile.F_ID = attachment.ContentId;
                                        if (lstFile.F_ID == null)
                                            lstFile.F_ID = "";
                                        lstFile.F_TableName = "";
                                        lstFile.F_Alt = "";
                                        lstFile.F_CreateDate = DateTime.Now;
                                        lstFile.F_CREUSER = string.Format("VC.{0}", this.MyProfileID);
                                        lstFile.DB_Update2();
                                        iAttach++;
                                        //Update contentid
                                        string lContentStr = null;
                                        // The Content-ID is checked for null first because a null
                                        // value would format to a bare cid: that matches any cid:
                                        // link.
                                        if (attachment.ContentId != null && HtmlBody.Contains(string.Format("cid:{0}", attachment.ContentId)))
                                        {
                                            lContentStr = attachment.ContentId;
                                            if (HTMLUrlChangeAllow)
                                                HtmlBody = HtmlBody.Replace(string.Format("cid:{0}", attachment.ContentId), string.Format(HTMLUrlChangeString, lFileID2));
                                        }
                                        dtNL_MailsAttach.DB_Update(HashName, lFileID2, lContentStr);

                                        if (Shareds.MySettings.Debug > 0)
                                            toLog(string.Format("[{0}.getMailsKit] Zapisany załącznik {1} rozmiar {2}", this.MyProfileID, attachment.ContentDisposition.FileName, lstFile.F_img.Length), Shareds.eMsgType.eDebug);
                                    }
                                    catch (Exception ex)
                                    {
                                        this.toLog(string.Format("[{0}.getMailsKit.exFileSave] {1}", this.MyProfileID, ex.Message), Shareds.eMsgType.eException);
                                    }
                                }

                                // Same ARESCMD: rule as getMails2; the log shows the first From
                                // entry in full while the event receives its bare address.
                                if (pMail.Subject != null && pMail.Subject.ToUpper().StartsWith("ARESCMD:"))
                                {
                                    string cmdACTION = pMail.Subject.Substring(8).Trim().ToUpper();
                                    toLog(string.Format("[{0}] Odebrano polecenie [{1}] od [{2}]", this.MyProfileID, cmdACTION, pMail.From[0]), Shareds.eMsgType.eInformation);
                                    // The first From entry is cast to MailboxAddress, and
                                    // ReceivedCommand needs a subscriber; a failure here is caught
                                    // below and ends this pass.
                                    ReceivedCommand(this.MyProfileID, cmdACTION, ((MimeKit.MailboxAddress)pMail.From[0]).Address);
                                }

                                dtNL_Mails lData = new dtNL_Mails();
                                lData.F_MailID = HashName;
                                lData.F_ServerMailID = ServerMailID;
                                // Unlike getMails2, F_Recipient keeps only the sender's bare
                                // address.
                                lData.F_Recipient = ((MimeKit.MailboxAddress)pMail.From[0]).Address;
                                foreach (MimeKit.InternetAddress eMail in pMail.Cc)
                                {
                                    if (lData.F_CC == null)
                                        lData.F_CC = eMail.ToString();
                                    else
                                        lData.F_CC = lData.F_CC + "; " + eMail;
                                }
                                foreach (MimeKit.InternetAddress eMail in pMail.Bcc)
                                {
                                    if (lData.F_BCC == null)
                                        lData.F_BCC = eMail.ToString();
                                    else
                                        lData.F_BCC = lData.F_BCC + "; " + eMail;
                                }
                                lData.F_Subject = pMail.Subject;
                                lData.F_HtmlBody = HtmlBody;

                                // A multipart/report body marks delivery or read reports;
                                // otherwise a Disposition-Notification-To header makes the row
                                // SendedNotify with that header's raw value in F_ReplyTo.
                                if (pMail.Body is MimeKit.MultipartReport)
                                {
                                    //wiadomość raportowa
                                    lData.F_Status = dtNL_Mails.Status.Report.ToString();
                                }
                                else
                                {

                                    if (pMail.Headers.Contains(MimeKit.HeaderId.DispositionNotificationTo))
                                    {
                                        //oznaczenie czasu nadejścia
                                        lData.F_Status = dtNL_Mails.Status.SendedNotify.ToString();
                                        lData.F_ReplyTo = pMail.Headers[MimeKit.HeaderId.DispositionNotificationTo];
                                    }
                                    else lData.F_Status = dtNL_Mails.Status.Received.ToString();
                                }
                                if (iAttach > 0)
                                    lData.F_Options = string.Concat("*", iAttach);
                                lData.F_isSMS = false;
                                lData.F_ErrorCount = 0;
                                lData.F_ErrorMessage = "";
                                lData.F_DeliveryReport = "";
                                lData.F_ProfileID = this.MyProfileID;
                                lData.F_CREDATE = DateTime.Now;
                                lData.F_CREUSER = string.Format("VC.{0}", this.MyProfileID);
                                lData.F_DepartmentID = "";
                                // The header date is converted to local time and reduced to a
                                // DateTime; a year below 1900 is replaced by the fixed floor.
                                lData.F_SendDate = pMail.Date.ToLocalTime().DateTime;
                                if (lData.F_SendDate.Year < 1900)
                                    lData.F_SendDate = Convert.ToDateTime("1900-01-01");
                                // Priority is stored as the MimeKit enum name: Normal, Urgent or
                                // NonUrgent.
                                lData.F_Priority = pMail.Priority.ToString();
                                lData.F_SendReport = "";
                                lData.F_DeliveryReport = (isHtmlBody ? "HTML" : "");
                                // The whole message is stored in its MIME text form.
                                lData.F_Source = pMail.ToString();
                                try
                                {
                                    lData.DB_Update();
                                    // As in getMails2, the UID is remembered only after a
                                    // successful insert.
                                    seenUids.Add(ServerMailID);
                                }
                                catch (Exception ex)
                                {
                                    toLog(string.Format("[{0}.getMailsKit.exUpdate] [{1}] {2}", this.MyProfileID, i, ex.Message), Shareds.eMsgType.eException);
                                }
                                // Same PDF step as in getMails2, with the file named after the
                                // MimeKit subject.
                                if (eMailToPDF && isHtmlBody)
                                {
                                    byte[] fDane = null;
                                    using (MemoryStream ms = new MemoryStream())
                                    {
                                        Document.BrameroBaseConnectionString = Bramero.Base.Configuration.Configure.ConnectionStringMSSQL;
                                        Document document = new Document();
                                        try
                                        {
                                            PdfWriter.GetInstance(document, ms);
                                            var htmlWorker = new HTMLWorker(document);
                                            try
                                            {
                                                document.Open();
                                                using (var sr = new StringReader(HtmlBody))
                                                {
                                                    htmlWorker.Parse(sr);
                                                }
                                                document.Close();
                                            }
                                            catch (Exception ex)
                                            {
                                                toLog(string.Format("[{0}.getMailsKit.exPDFWriter] \r\n{1}", this.MyProfileID, ex), Shareds.eMsgType.eException);
                                            }
                                            finally
                                            {
                                                htmlWorker = null;
                                            }
                                        }
                                        catch (Exception)
                                        {
                                        }
                                        finally
                                        {
                                            document = null;
                                        }
                                        fDane = ms.ToArray();

                                        dtSYFiles lstFile = new dtSYFiles();
                                        lstFile.F_FileID2 = HashName;
                                        lstFile.F_FileName = pMail.Subject + ".pdf";
                                        lstFile.F_FileSize = Convert.ToInt32(fDane.Length);
                                        lstFile.F_FileContentType = "application/pdf";
                                        lstFile.F_img = fDane;
                                        lstFile.F_TableName = "";
                                        lstFile.F_Alt = "";
                                        lstFile.F_ID = "";
                                        lstFile.F_CreateDate = DateTime.Now;
                                        lstFile.F_CREUSER = string.Format("VC.{0}", this.MyProfileID);
                                        lstFile.DB_Update2();
                                    }
                                }
                                // Deletion marks the message; Disconnect(true) in the finally
                                // sends QUIT, and only then does the server remove marked
                                // messages.
                                if (pSettings.F_LeaveMsg == false)
                                    pKlient.DeleteMessage(i - 1);
                                if (Shareds.MySettings.Debug > 0)
                                    toLog(string.Format("[{0}.getMailsKit] Odebrana wiadomość [{1}] od {2} w {3:F}s", this.MyProfileID, i, pMail.From, (lStopWatchAll.ElapsedMilliseconds - lStopElapsed) / 1000.0), Shareds.eMsgType.eDebug);
                            }
                        }

                    }
                    catch (InvalidLoginException exInvalidLoginException)
                    {
                        this.toLog(string.Format("[{0}.getMailsKit.exInvalidLoginException] {1}", this.MyProfileID, exInvalidLoginException.Message), Shareds.eMsgType.eException);
                    }
                    catch (NullReferenceException exNull)
                    {
                        // Null references are logged with their stack trace and end this pass.
                        this.toLog(string.Format("[{0}.getMailsKit.exNull] {1}", this.MyProfileID, exNull.ToString()), Shareds.eMsgType.eException);
                    }
                    catch (Exception exPOP3)
                    {
                        this.toLog(string.Format("[{0}.getMailsKit.exPOP3] {1}", this.MyProfileID, exPOP3.ToString()), Shareds.eMsgType.eException);
                    }
                }
                finally
                {
                    // Every exit, the stop return included, disconnects when still connected and
                    // then disposes the client.
                    if (pKlient != null && pKlient.IsConnected)
                        pKlient.Disconnect(true);
                    if (pKlient != null)
                        pKlient.Dispose();
                    pKlient = null;
                    pMail = null;
                }
            }
            catch (Exception ex)
            {
                this.toLog(string.Format("[{0}.getMailsKit].ex {1}", this.MyProfileID, ex.Message), Shareds.eMsgType.eWarning);
            }

            lStopWatchAll.Stop();
            toLog(string.Format("[{0}.getMailsKit] Zakończono w {1:F}s", this.MyProfileID, lStopWatchAll.ElapsedMilliseconds / 1000.0), Shareds.eMsgType.eDebug);
        }

        /// <summary>
        /// Logs a POP3 warning text with the server response, separated by a tab.
        /// </summary>
        private void myPOP3_Warning(string WarningText, string Response)
        {
            this.toLog(string.Format("[{0}.POP3] {1}\t{2}", this.MyProfileID, WarningText, Response), Shareds.eMsgType.eWarning);
        }

        /// <summary>
        /// Accepts a server certificate only when the SSL policy check found no errors, so
        /// self-signed certificates or mismatched names fail the OpenPop connection.
        /// </summary>
        private static bool certificateValidator(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslpolicyerrors)
        {
            return sslpolicyerrors == SslPolicyErrors.None;
        }

        /// <summary>
        /// Formats a byte count with a binary unit: the unit index is the floor of log base 1024,
        /// then the value is scaled and rounded to one decimal. E.g. 1536 gives place 1 and 1.5KB,
        /// 1048576 gives 1MB; the number follows the current culture's format.
        /// </summary>
        private String BytesToString(long byteCount)
        {
            string[] suf = { "B", "KB", "MB", "GB", "TB", "PB", "EB" }; //Longs run out around EB
            // Zero is handled first because the logarithm of 0 is negative infinity.
            if (byteCount == 0)
                return "0" + suf[0];
            long bytes = Math.Abs(byteCount);
            // Negative counts work on the absolute value and get their sign back at the end.
            int place = Convert.ToInt32(Math.Floor(Math.Log(bytes, 1024)));
            double num = Math.Round(bytes / Math.Pow(1024, place), 1);
            return (Math.Sign(byteCount) * num).ToString() + suf[place];
        }

        /// <summary>
        /// True when the server ID is stored for this profile in the live mail table or in the
        /// archive, so archived mail is not downloaded again.
        /// </summary>
        private bool isMailInDB(string ServerMailID)
        {
            if (dtNL_Mails.DB_GetByServerID(ServerMailID, this.MyProfileID) != null)
                return true;
            if (dtNL_MailsArchive.DB_GetByServerID(ServerMailID, this.MyProfileID) != null)
                return true;
            return false;
        }

        /// <summary>
        /// A new Tools object is made with the current profile on every call; the report and SQL
        /// job work happens there.
        /// </summary>
        private void genReports()
        {
            Tools lTools = new Tools(pSettings);
            lTools.genReports();
        }

        private void runSQLJOB()
        {
            Tools lTools = new Tools(pSettings);
            lTools.runSQLJOB();
        }

        private void toLog(string vText)
        {
            toLog(vText, Shareds.eMsgType.eInformation);
        }

        /// <summary>
        /// Locks on the Shareds type object so log writes from the worker, the stop helper and
        /// other profile instances are serialized.
        /// </summary>
        private void toLog(string vText, Shareds.eMsgType MsgType)
        {
            lock (typeof(Shareds))
            {
                Shareds.ToLog(vText, MsgType);
            }
        }

        /// <summary>
        /// Loads all rows of this profile with status ToSend; on a database error it logs and
        /// returns null, which the send loops treat as nothing to send.
        /// </summary>
        private dtNL_Mails[] getDataToSend()
        {
            try
            {
                dtNL_Mails.Status iStatus = dtNL_Mails.Status.ToSend;
                return dtNL_Mails.DB_GetByStatus(iStatus.ToString(), this.MyProfileID);
            }
            catch (Exception ex)
            {
                toLog(string.Format("[{0}.getDataToSend] błąd{1}{2}", this.MyProfileID, Environment.NewLine, ex.ToString()), Shareds.eMsgType.eException);
                return null;
            }
        }

        /// <summary>
        /// Older timer-driven cycle: it runs the enabled stages in order using sendMails and
        /// getMails2, then rearms the timer with the profile interval. A stop seen after any stage
        /// returns with the timer left off.
        /// </summary>
        [Obsolete("Używać wątka mainProcess!")]
        private void myTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Disabled first so the timer cannot fire again while a cycle is still running.
            myTimer.Enabled = false;
            if (pSettings.F_SMTPEnabled)
            {
                MyStatus = eStatus.WorkingSMTP;
                this.sendMails();
                if (stopInProgres)
                {
                    toLog(string.Format("[{0}] SMTP zakończone", this.MyProfileID));
                    MyStatus = eStatus.Stoped;
                    return;
                }
            }
            if (pSettings.F_POP3Enabled)
            {
                MyStatus = eStatus.WorkingPOP3;
                this.getMails2();
                if (stopInProgres)
                {
                    toLog(string.Format("[{0}] POP3 zakończone", this.MyProfileID));
                    MyStatus = eStatus.Stoped;
                    return;
                }
            }
            if (pSettings.F_RPTEnabled)
            {
                MyStatus = eStatus.WorkingRPT;
                this.genReports();
                if (stopInProgres)
                {
                    toLog(string.Format("[{0}] RPT zakończone", this.MyProfileID));
                    MyStatus = eStatus.Stoped;
                    return;
                }
            }
            if (pSettings.F_EnabLeSQLJOB)
            {
                MyStatus = eStatus.WorkingSQLJOB;
                this.runSQLJOB();
                if (stopInProgres)
                {
                    toLog(string.Format("[{0}] SQLJOB zakończone", this.MyProfileID));
                    MyStatus = eStatus.Stoped;
                    return;
                }
            }
            // Rearmed only after all stages finish, so the wait counts from the end of the cycle.
            myTimer.Interval = pSettings.IntervalInMilliseconds();
            myTimer.Enabled = true;
            MyStatus = eStatus.Waiting;
        }

        /// <summary>
        /// Worker loop: each pass runs SMTP, POP3, reports and SQL jobs in that order when enabled
        /// and no stop is pending, then sleeps for the profile interval. It ends when a stage sees
        /// stopInProgres, when the sleep is interrupted, or when a pass reaches the sleep step with
        /// a stop pending.
        /// </summary>
        private void mainProcess()
        {
            // stoped is local: only this loop decides when the thread ends, while stopInProgres is
            // the request from outside.
            bool stoped = false;
            do
            {
                try
                {
                    // MyStatus is set before each stage so checkStop can report which stage it is
                    // waiting for.
                    if (pSettings.F_SMTPEnabled)
                    {
                        MyStatus = eStatus.WorkingSMTP;
                        // The System.Net.Mail path is used when mySMTP exists; otherwise the
                        // MailKit client from the constructor is used.
                        if (mySMTP != null)
                            this.sendMails();
                        else if (mySMTPkit != null)
                            this.sendMailsKit();
                        if (stopInProgres)
                        {
                            toLog(string.Format("[{0}] SMTP zakończone", this.MyProfileID));
                            MyStatus = eStatus.Stoped;
                            stoped = true;
                        }                        
                    }
                    // Each later stage checks stopInProgres itself, so a stop requested during one
                    // stage skips the rest.
                    if (pSettings.F_POP3Enabled && stopInProgres==false)
                    {
                        MyStatus = eStatus.WorkingPOP3;
                        this.getMailsKit();
                        if (stopInProgres)
                        {
                            toLog(string.Format("[{0}] POP3 zakończone", this.MyProfileID));
                            MyStatus = eStatus.Stoped;
                            stoped = true;
                        }
                    }
                    if (pSettings.F_RPTEnabled && stopInProgres==false)
                    {
                        MyStatus = eStatus.WorkingRPT;
                        this.genReports();
                        if (stopInProgres)
                        {
                            toLog(string.Format("[{0}] RPT zakończone", this.MyProfileID));
                            MyStatus = eStatus.Stoped;
                            stoped = true;
                        }
                    }
                    if (pSettings.F_EnabLeSQLJOB && stopInProgres == false)
                    {
                        MyStatus = eStatus.WorkingSQLJOB;
                        this.runSQLJOB();
                        if (stopInProgres)
                        {
                            toLog(string.Format("[{0}] SQLJOB zakończone", this.MyProfileID));
                            MyStatus = eStatus.Stoped;
                            stoped = true;
                        }
                    }
                    if (stopInProgres == false)
                    {
                        try
                        {
                            MyStatus = eStatus.Waiting;
                            // An Interrupt from checkStop ends this sleep early with
                            // ThreadInterruptedException; otherwise the next pass starts after the
                            // interval.
                            Thread.Sleep(pSettings.IntervalInMilliseconds());
                        }
                        catch (ThreadInterruptedException)
                        {
                            // An interrupted sleep ends the thread; the next Start uses the new
                            // Thread prepared by checkStop.
                            toLog(string.Format("[{0}] wątek przerwany", this.MyProfileID), Shareds.eMsgType.eDebug);
                            MyStatus = eStatus.Stoped;
                            stoped = true;
                        }
                    }
                    else
                    {
                        // A stop requested between the stage checks still ends the loop here.
                        MyStatus = eStatus.Stoped;
                        stoped = true;
                    }
                }
                catch (Exception ex)
                {
                    // Errors from a stage are logged and the loop goes on; when the exception
                    // comes before the sleep, the sleep is skipped and the next pass starts at
                    // once.
                    toLog(string.Format("[{0}] błąd: {1}", this.MyProfileID, ex.Message), Shareds.eMsgType.eException);
                }
            } while (stoped == false);
        }
    }
}
