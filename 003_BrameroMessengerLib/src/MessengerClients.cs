/*
 * Two background pollers, each driven by one profile row. clsVDataClient calls a VisionData web
 * service twice per round, a GET and then a PUT, and passes the DataSet from the first call into
 * the second. clsWebSMS sends, receives and confirms SMS messages over HTTP and records them as
 * dtNL_Mails rows. Each class owns one worker thread, created in its constructor and launched by
 * Start, which does a round of work and then sleeps for the profile's interval. Stop sets a shared
 * flag and hands the waiting to a helper thread, which interrupts the sleep and polls until the
 * worker has ended.
 */
using System;
using System.Threading;
using Bramero.Messenger.Interface;
using Bramero.Messenger.Data;
using System.Timers;
using System.Net;
using Renci.SshNet.Common;
using Bramero.Tools.Security;
using Bramero.Messenger.Lib.VisionData;
using System.Data;
using Bramero.Tools.ErrorCatch;
using Bramero.Tools.Base;

namespace Bramero.Messenger.Lib
{
    /// <summary>
    /// Polls a VisionData service for one profile. Settings fields are reused for this service: the
    /// POP3 fields describe the GET call, the SMTP fields describe the PUT call, and F_SQLJOBQuery
    /// holds both command texts.
    /// </summary>
    class clsVDataClient
    {
        public string MyProfileID;
        /// <summary>
        /// Life cycle of the worker: Stoped before Start and after it ends, Waiting while it sleeps
        /// between rounds, and WorkingVData while runVData runs.
        /// </summary>
        public enum eStatus
        {
            Stoped,
            Waiting,
            WorkingVData            
        }
        /// <summary>
        /// Written by the worker thread and by checkStop. checkStop reads it only to choose a log
        /// message.
        /// </summary>
        public eStatus MyStatus;
        dtNL_MailsProfiles pSettings;

        /// <summary>
        /// Used only by the obsolete timer handler below; it is not created anywhere in this class.
        /// </summary>
        System.Timers.Timer myTimer;
        /// <summary>
        /// Set by Stop and read by the worker after each round, so a round that has started is
        /// allowed to finish before the loop ends.
        /// </summary>
        bool stopInProgres = false;
        /// <summary>
        /// Command texts for the PUT and GET calls, filled by Start from F_SQLJOBQuery.
        /// </summary>
        string execPut, execGet;
        /// <summary>
        /// Created once, in the constructor. A Thread object cannot be started a second time, so
        /// each instance can run its worker only once.
        /// </summary>
        Thread myThread;

        /// <summary>
        /// Binds the instance to one profile and prepares the worker thread without starting it.
        /// </summary>
        public clsVDataClient(dtNL_MailsProfiles rSettings)
        {
            pSettings = rSettings;
            MyProfileID = pSettings.F_ProfileID;

            myThread = new Thread(mainProcess);
            MyStatus = eStatus.Stoped;            
        }

        /// <summary>
        /// Parses the two command texts, logs a warning for each enabled direction whose command is
        /// empty, and starts the worker thread.
        /// </summary>
        internal void Start()
        {                       
            toLog(string.Format("[{0}] Uruchamianie ...", MyProfileID));
            // The query must hold exactly two parts. For example, "procA; procB" gives execPut
            // "procA" and execGet "procB" once trimmed. Any other count leaves both fields
            // unchanged, which is null on the first start.
            var sp = pSettings.F_SQLJOBQuery.Split(';');
            if (sp.Length == 2)
            {
                execPut = sp[0].Trim();
                execGet = sp[1].Trim();
            }            
            if (pSettings.F_SMTPEnabled && execPut == "") toLog(string.Format("[{0}] execPut EMPTY",MyProfileID),Shareds.eMsgType.eWarning);
            if (pSettings.F_POP3Enabled && execGet == "") toLog(string.Format("[{0}] execGet EMPTY",MyProfileID), Shareds.eMsgType.eWarning);

            // Status and flag are set before the thread starts, so the first round sees a clean
            // state.
            MyStatus = eStatus.Waiting;
            stopInProgres = false;
            // A second call to Start on the same instance throws ThreadStateException, because
            // myThread has already been started.
            myThread.Start();
            toLog(string.Format("[{0}] Uruchomiony.", MyProfileID));
        }
        /// <summary>
        /// Returns at once. The actual waiting happens on a separate thread running checkStop, so
        /// the caller is not blocked for up to a full round.
        /// </summary>
        public void Stop()
        {            
            toLog(string.Format("[{0}] Zatrzymywanie ...", MyProfileID));
            stopInProgres = true;            

            Thread checkStopThread = new Thread(checkStop);
            checkStopThread.Start();
        }
        /// <summary>
        /// If the worker is blocked, for example sleeping between rounds, it is interrupted so the
        /// sleep ends now instead of after the whole interval. Otherwise the worker finishes its
        /// current round, sees stopInProgres and leaves the loop. This method then polls every 500
        /// ms until the thread reports Stopped.
        /// </summary>
        void checkStop()
        {
            // Interrupt is used only while the thread is in WaitSleepJoin. A busy worker is not
            // disturbed in the middle of a service call.
            if (myThread != null && myThread.ThreadState == ThreadState.WaitSleepJoin)
            {
                myThread.Interrupt();
                toLog(string.Format("[{0}] Wymuszenie zatrzymania...", MyProfileID),Shareds.eMsgType.eDebug);
            }

            if (MyStatus == eStatus.WorkingVData) toLog(string.Format("[{0}] Oczekiwanie na zakończenie obsługi VisionData...", MyProfileID));
            toLog(string.Format("[{0}] oczekiwanie na zatrzymanie wątku...", MyProfileID),Shareds.eMsgType.eDebug);

            // Busy-waits in 500 ms steps. There is no time limit, so a service call that hangs
            // keeps this helper thread alive until that call returns or times out.
            if (myThread != null && myThread.ThreadState != ThreadState.Stopped)
            {
                do
                {
                    Thread.Sleep(500);
                }
                while (myThread.ThreadState != ThreadState.Stopped);
            }

            toLog(string.Format("[{0}] Zatrzymany", MyProfileID));
            // Status is set to Stoped only after the worker has actually ended, so a caller
            // watching MyStatus sees Stoped only when no work is left running.
            MyStatus = eStatus.Stoped;
        }
        /// <summary>
        /// Runs one round: the GET call returns a DataSet, and that DataSet is sent back through
        /// the PUT call. Each call has its own try/catch, so a failed GET is only logged and the
        /// PUT still runs, with ds left null.
        /// </summary>
        void runVData()
        {
            DataSet ds = null;
            if (pSettings.F_POP3Enabled)
            {
                try
                {
                    // The service proxy is disposed after each call; a new one is built every
                    // round with the current settings.
                    using (VisionData.VisionData vService = new VisionData.VisionData())
                    {
                        vService.Url = pSettings.F_POP3Server;

                        // For the GET call, the user name comes from F_DisplayName and the
                        // password from F_Password, passed as stored.
                        var cr = new UserCredentials()
                        {
                            userName = pSettings.F_DisplayName,
                            password = pSettings.F_Password
                        };

                        vService.UserCredentialsValue = cr;
                        // Timeout in milliseconds: 60000 ms is 60 seconds per call.
                        vService.Timeout = 60000;
                        
                        // The GET command is sent with no input DataSet; its result is kept for
                        // the PUT step below.
                        ds = vService.exec(execGet, null);
                    }
                    toLog(string.Format("[{0}].runVData WebService_GET OK", MyProfileID), Shareds.eMsgType.eDebug);
                }
                catch(Exception vEx)
                {
                    toLog(string.Format("[{0}].runVData WebService_GET {1}", MyProfileID, vEx.Message),Shareds.eMsgType.eException);
                }
            }
            else
            {
                toLog(string.Format("[{0}].runVData DataBase_GET NOT YET IMPLEMENTED", MyProfileID), Shareds.eMsgType.eWarning);
            }
            
            if (pSettings.F_SMTPEnabled )
            {
                try
                {
                    using (VisionData.VisionData vService = new VisionData.VisionData())
                    {
                        vService.Url = pSettings.F_SMTPServer;

                        // For the PUT call, the user name comes from F_FromEmail and the password
                        // from F_UserName.
                        var cr = new UserCredentials()
                        {
                            userName = pSettings.F_FromEmail,
                            password = pSettings.F_UserName
                        };

                        vService.UserCredentialsValue = cr;
                        vService.Timeout = 60000;
                        
                        // Sends the DataSet from the GET step. It is null when GET is disabled or
                        // has failed.
                        vService.exec(execPut,ds);
                    }
                    toLog(string.Format("[{0}].runVData WebService_PUT OK", MyProfileID), Shareds.eMsgType.eDebug);
                }
                catch(Exception vEx)
                {
                    toLog(string.Format("[{0}].runVData WebService_PUT {1}", MyProfileID, vEx.Message),Shareds.eMsgType.eException);
                }
            }   
            else
            {
                toLog(string.Format("[{0}].runVData DataBase_PUT NOT YET IMPLEMENTED", MyProfileID), Shareds.eMsgType.eWarning);
            }         
        }

        void toLog(string vText)
        {
            toLog(vText, Shareds.eMsgType.eInformation);
        }
        /// <summary>
        /// Locks on typeof(Shareds), so log writes from every client instance of both classes are
        /// done one at a time.
        /// </summary>
        void toLog(string vText, Shareds.eMsgType MsgType)
        {
            lock (typeof(Shareds))
            {
                Shareds.ToLog(vText, MsgType);
            }
        }


        
        /// <summary>
        /// Obsolete !!!
        /// </summary>
        [Obsolete("Używać wątka mainProcess!")]
        void myTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Timer variant of the loop: it disables the timer while working, runs one round, and
            // re-arms the timer with the profile interval unless a stop was requested.
            toLog(string.Format("[{0}] myTimer_Elapsed", MyProfileID), Shareds.eMsgType.eDebug);
            myTimer.Enabled = false;

            //działania (wysyłanie/odbieranie)
            try
            {
                MyStatus = eStatus.WorkingVData;
                runVData();
                if (stopInProgres)
                {
                    toLog(string.Format("[{0}] VisionData zakończone", MyProfileID));
                    MyStatus = eStatus.Stoped;
                    return;
                }                
            }
            catch (Exception ex)
            {
                toLog(string.Format("[{0}] myTimer_Elapsed - Błąd: {1}",MyProfileID,ex.Message),Shareds.eMsgType.eException);
            }

            myTimer.Interval = pSettings.IntervalInMilliseconds();
            myTimer.Enabled = true;
            MyStatus = eStatus.Waiting;
        }
        /// <summary>
        /// Worker loop. It runs runVData, then sleeps for the profile interval unless a stop was
        /// requested. The loop ends when the flag is seen after a round or when the sleep is
        /// interrupted.
        /// </summary>
        void mainProcess()
        {            
            bool stop = false;
            do
            {                
                try
                {
                    //obsługa VisonData                    
                    MyStatus = eStatus.WorkingVData;
                    runVData();
                    // The flag is checked after the round, not before, so a Stop that arrives
                    // during runVData still lets that round complete.
                    if (stopInProgres)
                    {
                        toLog(string.Format("[{0}] VisionData zakończone", MyProfileID));
                        MyStatus = eStatus.Stoped;
                        stop = true;
                    }

                    //czas oczekiwania
                    if (!stopInProgres)
                    {
                        try
                        {
                            MyStatus = eStatus.Waiting;
                            // The interval is read again each round, so a change to the settings
                            // object takes effect at the next sleep.
                            Thread.Sleep(pSettings.IntervalInMilliseconds());                        
                        }
                        catch (ThreadInterruptedException)
                        {
                            toLog(string.Format("[{0}] wątek przerwany", MyProfileID), Shareds.eMsgType.eDebug);
                            MyStatus = eStatus.Stoped;
                            stop = true;
                        }
                    }                
                }
                catch(Exception ex)
                {
                    toLog(string.Format("[{0}] błąd: {1}",MyProfileID,ex.Message),Shareds.eMsgType.eException);
                }
            }
            while (!stop);        
        }
    }

    /// <summary>
    /// Handles SMS traffic over HTTP for one profile. The SMTP fields describe sending, the POP3
    /// fields describe receiving, and F_SQLJOBQuery holds the status-query URL template. Messages
    /// are dtNL_Mails rows that move from NEW to SENT to CONFIRM, or to ERROR after repeated
    /// failures.
    /// </summary>
    class clsWebSMS
    {
        public string MyProfileID;
        /// <summary>
        /// Worker state. The three working states tell checkStop which step a stop is waiting for.
        /// </summary>
        public enum eStatus
        {
            Stoped,
            Waiting,
            Sending,
            Recieving,
            StatusRecieving
        }
        public eStatus MyStatus;
        dtNL_MailsProfiles pSettings;

        System.Timers.Timer myTimer;
        bool stopInProgres = false;
        Thread myThread;

        public clsWebSMS(dtNL_MailsProfiles rSettings)
        {
            pSettings = rSettings;
            MyProfileID = pSettings.F_ProfileID;

            myThread = new Thread(mainProcess);            
            MyStatus = eStatus.Stoped;

            // This setting is process-wide: every HttpWebRequest made later in the process uses
            // TLS 1.2, not only the ones made by this class.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
        }

        internal void Start()
        {
            toLog(string.Format("[{0}] Uruchamianie...", MyProfileID));

            MyStatus = eStatus.Waiting;
            stopInProgres = false;
            myThread.Start();

            toLog(string.Format("[{0}] Uruchomiony.", MyProfileID));
        }
        /// <summary>
        /// Works like clsVDataClient.Stop: it raises the flag and hands the waiting to checkStop on
        /// its own thread.
        /// </summary>
        public void Stop()
        {
            toLog(string.Format("[{0}] Zatrzymywanie...", MyProfileID));

            stopInProgres = true;

            Thread checkStopThread = new Thread(checkStop);
            checkStopThread.Start();
        }
        void checkStop()
        {
            if (myThread != null && myThread.ThreadState == ThreadState.WaitSleepJoin)
            {
                myThread.Interrupt();
                toLog(string.Format("[{0}] Wymuszenie zatrzymania...", MyProfileID),Shareds.eMsgType.eDebug);
            }

            if (MyStatus == eStatus.Sending) toLog(string.Format("[{0}] Oczekiwanie na zakończenie wysyłania WebSMS...", MyProfileID));
            else if (MyStatus == eStatus.Recieving) toLog(string.Format("[{0}] Oczekiwanie na zakończenie odbierania WebSMS...", MyProfileID));
            else if (MyStatus == eStatus.StatusRecieving) toLog(string.Format("[{0}] Oczekiwanie na zakończenie odbierania statusów WebSMS...", MyProfileID));

            toLog(string.Format("[{0}] oczekiwanie na zatrzymanie wątku...", MyProfileID),Shareds.eMsgType.eDebug);
            if (myThread != null && myThread.ThreadState != ThreadState.Stopped)
            {
                do
                {
                    Thread.Sleep(500);
                }
                while (myThread.ThreadState != ThreadState.Stopped);
            }

            toLog(string.Format("[{0}] Zatrzymany", MyProfileID));
            MyStatus = eStatus.Stoped;
        }

        #region webSMS
        /// <summary>
        /// Sends each NEW row of this profile that is marked as SMS. On success the row becomes
        /// SENT and the HTTP response body is saved in F_SendReport. That saved value is what
        /// webSMSGetStatus later puts into the status URL.
        /// </summary>
        private void webSMSSend()
        {
            dtNL_Mails[] rows = null;
            dtNL_Mails row = null;
            HttpWebRequest request = null;
            // cert is declared outside the row loop, so a certificate picked for one row is still
            // set for the rows that follow it.
            var cert = default(System.Security.Cryptography.X509Certificates.X509Certificate2);
            string responseString;

            try
            {                
                rows = getDataToSend(MyProfileID);

                if (rows != null)
                {
                    if (rows.Length > 0) toLog("Pobrano " + rows.Length.ToString() + " z bazy",Shareds.eMsgType.eDebug);

                    // Rows are handled one by one, each in its own try/catch, so one failed row
                    // does not stop the rest.
                    for (long ls = 0; ls <= rows.Length - 1; ls++)
                    {                        
                        row = rows[ls];

                        try
                        {
                            if (row.F_isSMS)
                            {
                                // The send URL is a template. With a template ending in
                                // "to={0}&text={1}", recipient "123" and subject "Hi", the request
                                // goes to "...to=123&text=Hi". The message text therefore comes
                                // from F_Subject.
                                request = (HttpWebRequest)WebRequest.Create(pSettings.F_SMTPServer.Replace("{0}", row.F_Recipient).Replace("{1}", row.F_Subject));

                                // The stored password is passed through
                                // DataProtection.UnprotectData before use as the network
                                // credential.
                                if (!string.IsNullOrEmpty(pSettings.F_UserName)) request.Credentials = new NetworkCredential(pSettings.F_UserName, DataProtection.UnprotectData(pSettings.F_Password));
                                if (!string.IsNullOrEmpty(pSettings.F_DisplayName)) cert = Shareds.FindCertificate(pSettings.F_DisplayName);
                                // A certificate file named in F_FromEmail replaces any certificate
                                // found by F_DisplayName, because it is assigned second.
                                if (!string.IsNullOrEmpty(pSettings.F_FromEmail)) cert = new System.Security.Cryptography.X509Certificates.X509Certificate2(pSettings.F_FromEmail);
                                if (cert != null) request.ClientCertificates.Add(cert);
                                using (request.GetResponse()) // closed after the read below, which frees the connection for the next request
                                
                                responseString = new System.IO.StreamReader(request.GetResponse().GetResponseStream()).ReadToEnd();
                                // The row is marked SENT only after the response has been read. A
                                // request that throws goes to the catch block instead.
                                row.F_Status = dtNL_Mails.Status.SENT.ToString();
                                row.F_SendDate = DateTime.Now;
                                row.F_SendReport = responseString;
                                row.DB_Update();
                            }
                        }
                        catch (Exception ex)
                        {
                            Shareds.Error(ex);

                            ///Zliczanie błędów
                            row.F_ErrorCount += 1;
                            row.F_ErrorMessage = ex.Message;
                            if (row.F_ErrorCount + 1 >= 3) row.F_Status = dtNL_Mails.Status.ERROR.ToString();
                            row.DB_Update();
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
        /// Makes one request per round to the receive URL. A reply longer than five characters is
        /// stored as a new received SMS row; a shorter one is treated as nothing received.
        /// </summary>
        private void webSMSGet()
        {         
            HttpWebRequest request = null;
            var cert = default(System.Security.Cryptography.X509Certificates.X509Certificate2);
            string responseString;

            try
            {               
                // The receive URL is used as configured, with no placeholders replaced.
                request = (HttpWebRequest)WebRequest.Create(pSettings.F_POP3Server);
                if (!string.IsNullOrEmpty(pSettings.F_UserName)) request.Credentials = new NetworkCredential(pSettings.F_UserName, DataProtection.UnprotectData(pSettings.F_Password));
                if (!string.IsNullOrEmpty(pSettings.F_DisplayName)) cert = Shareds.FindCertificate(pSettings.F_DisplayName);
                if (!string.IsNullOrEmpty(pSettings.F_FromEmail)) cert = new System.Security.Cryptography.X509Certificates.X509Certificate2(pSettings.F_FromEmail);
                if (cert != null) request.ClientCertificates.Add(cert);                
                
                using (request.GetResponse()) // closed after the read below, which frees the connection for the next request
                
                responseString = new System.IO.StreamReader(((HttpWebResponse)request.GetResponse()).GetResponseStream()).ReadToEnd();                

                if (responseString.Length > 5)
                {
                    // Each non-trivial reply gets a fresh GUID as its id. The raw reply is kept in
                    // F_DeliveryReport, and the row is saved with status RECV for this profile.
                    var row = new dtNL_Mails
                    {
                        F_MailID = Guid.NewGuid().ToString(),
                        F_Status = dtNL_Mails.Status.RECV.ToString(),
                        F_DeliveryReport = responseString,
                        F_ProfileID = pSettings.F_ProfileID,
                        F_isSMS = true,
                        F_CREDATE = DateTime.Now
                    };

                    row.DB_Update();
                }
            }
            catch (Exception ex)
            {
                Shareds.Error(ex);
            }
        }
        /// <summary>
        /// For each SENT SMS row, asks the status URL about the message. A reply longer than five
        /// characters moves the row to CONFIRM and stores the reply. A shorter reply leaves the row
        /// SENT, so it is queried again in the next round.
        /// </summary>
        private void webSMSGetStatus()
        {
            dtNL_Mails[] rows = null;
            dtNL_Mails row = null;
            HttpWebRequest request = null;
            var cert = default(System.Security.Cryptography.X509Certificates.X509Certificate2);
            string responseString;

            try
            {
                rows = getDataToConfirm(MyProfileID);

                if (rows != null)
                {
                    if (rows.Length > 0) toLog("Pobrano " + rows.Length.ToString() + " z bazy",Shareds.eMsgType.eDebug);

                    for (long ls = 0; ls <= rows.Length - 1; ls++)
                    {                        
                        row = rows[ls];

                        try
                        {
                            if (row.F_isSMS)
                            {
                                // F_SQLJOBQuery acts as a URL template here: {0} is replaced by
                                // the response saved in F_SendReport when the message was sent.
                                request = (HttpWebRequest)WebRequest.Create(pSettings.F_SQLJOBQuery.Replace("{0}", row.F_SendReport));

                                if (!string.IsNullOrEmpty(pSettings.F_UserName)) request.Credentials = new NetworkCredential(pSettings.F_UserName, DataProtection.UnprotectData(pSettings.F_Password));
                                if (!string.IsNullOrEmpty(pSettings.F_DisplayName)) cert = Shareds.FindCertificate(pSettings.F_DisplayName);
                                if (!string.IsNullOrEmpty(pSettings.F_FromEmail)) cert = new System.Security.Cryptography.X509Certificates.X509Certificate2(pSettings.F_FromEmail);
                                if (cert != null) request.ClientCertificates.Add(cert);
                                using (request.GetResponse()) // closed after the read below, which frees the connection for the next request
                                
                                responseString = new System.IO.StreamReader(request.GetResponse().GetResponseStream()).ReadToEnd();
                                
                                if (responseString.Length > 5)
                                {
                                    row.F_Status = dtNL_Mails.Status.CONFIRM.ToString();
                                    row.F_DeliveryReport = responseString;
                                    row.DB_Update();
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Shareds.Error(ex);

                            ///Zliczanie błędów
                            row.F_ErrorCount += 1;
                            row.F_ErrorMessage = ex.Message;
                            if (row.F_ErrorCount + 1 >= 3) row.F_Status = dtNL_Mails.Status.ERROR.ToString();
                            row.DB_Update();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Shareds.Error(ex);
            }
        }
        #endregion

        void toLog(string vText)
        {
            toLog(vText, Shareds.eMsgType.eInformation);
        }
        void toLog(string vText, Shareds.eMsgType MsgType)
        {
            lock (typeof(Shareds))
            {
                Shareds.ToLog(vText, MsgType);
            }
        }
        /// <summary>
        /// Returns the NEW rows for the profile. A database error is swallowed and gives null,
        /// which webSMSSend treats as nothing to send.
        /// </summary>
        dtNL_Mails[] getDataToSend(string vProfileID)
        {
            dtNL_Mails[] rows = null;

            try
            {
                var vStatus = dtNL_Mails.Status.NEW;
                rows = dtNL_Mails.DB_GetByStatus(vStatus.ToString(), vProfileID);
            }
            catch
            {
            }

            return rows;
        }
        /// <summary>
        /// Returns the SENT rows for the profile, which are the ones still waiting for a delivery
        /// status. An error gives null, just as in getDataToSend.
        /// </summary>
        dtNL_Mails[] getDataToConfirm(string vProfileID)
        {
            dtNL_Mails[] rows = null;

            try
            {
                var vStatus = dtNL_Mails.Status.SENT;
                rows = dtNL_Mails.DB_GetByStatus(vStatus.ToString(), vProfileID);
            }
            catch
            {
            }

            return rows;
        }
        
        /// <summary>
        /// Obsolete !!!
        /// </summary>
        [Obsolete("Używać wątka mainProcess!")]
        void myTimer_Elapsed(object sender, ElapsedEventArgs e)
        {            
            // Timer variant of the round: it stops the timer, runs the enabled steps, returns
            // early if a stop was requested, and otherwise re-arms the timer with the profile
            // interval.
            myTimer.Enabled = false;

            //działania (wysyłanie/odbieranie)
            if (pSettings.F_SMTPEnabled && pSettings.F_SMTPServer != "")
            {
                MyStatus = eStatus.Sending;
                webSMSSend();                
                if (stopInProgres)
                {
                    toLog(string.Format("[{0}] Wysyłanie zakończone", MyProfileID));
                    MyStatus = eStatus.Stoped;
                    return;
                }
            }
            if (pSettings.F_POP3Enabled && pSettings.F_POP3Server != "")
            {
                MyStatus = eStatus.Recieving;
                webSMSGet();
                if (stopInProgres)
                {
                    toLog(string.Format("[{0}] Odbieranie zakończone", MyProfileID));
                    MyStatus = eStatus.Stoped;
                    return;
                }
            }

            if (pSettings.F_EnabLeSQLJOB && pSettings.F_SQLJOBQuery != "")
            {
                MyStatus = eStatus.StatusRecieving;
                webSMSGetStatus();
                if (stopInProgres)
                {
                    toLog(string.Format("[{0}] Odbieranie statusów zakończone", MyProfileID));
                    MyStatus = eStatus.Stoped;
                    return;
                }
            }

            myTimer.Interval = pSettings.IntervalInMilliseconds();
            myTimer.Enabled = true;
            MyStatus = eStatus.Waiting;

        }
        /// <summary>
        /// Worker loop. Each round runs sending, receiving and status checks in that order, each
        /// only if enabled. Once a stop is requested, the remaining steps of that round are
        /// skipped, and the loop ends either after the round or when the sleep is interrupted.
        /// </summary>
        void mainProcess()
        {            
            bool stop = false;
            do
            {
                //działania (wysyłanie/odbieranie)
                try
                {
                    //********************* Wysyłanie i odbieranie webSMS ************************
                    if (pSettings.F_SMTPEnabled && pSettings.F_SMTPServer != "")
                    {
                        MyStatus = eStatus.Sending;
                        webSMSSend();
                        if (stopInProgres)
                        {
                            toLog(string.Format("[{0}] Wysyłanie zakończone", MyProfileID));
                            MyStatus = eStatus.Stoped;
                            stop = true;
                        }
                    }
                    // The !stopInProgres test skips receiving if Stop arrived during sending, so
                    // shutdown waits for at most the step already running.
                    if (pSettings.F_POP3Enabled && pSettings.F_POP3Server != "" && !stopInProgres)
                    {
                        MyStatus = eStatus.Recieving;
                        webSMSGet();
                        if (stopInProgres)
                        {
                            toLog(string.Format("[{0}] Odbieranie zakończone", MyProfileID));
                            MyStatus = eStatus.Stoped;
                            stop = true;
                        }
                    }

                    //********************* Odbieranie statusów ************************
                    if (pSettings.F_EnabLeSQLJOB && !stopInProgres)
                    {
                        MyStatus = eStatus.StatusRecieving;
                        webSMSGetStatus();
                        if (stopInProgres)
                        {
                            toLog(string.Format("[{0}] Odbieranie statusów zakończone", MyProfileID));
                            MyStatus = eStatus.Stoped;
                            stop = true;
                        }
                    }

                    //czas oczekiwania
                    if (!stopInProgres)
                    {
                        try
                        {
                            MyStatus = eStatus.Waiting;
                            // The interval is read from the settings each round; an interrupt from
                            // checkStop ends this sleep early.
                            Thread.Sleep(pSettings.IntervalInMilliseconds());                        
                        }
                        catch (ThreadInterruptedException)
                        {
                            toLog(string.Format("[{0}] wątek przerwany", MyProfileID), Shareds.eMsgType.eDebug);
                            MyStatus = eStatus.Stoped;
                            stop = true;
                        }
                    }                
                    else
                    {
                        MyStatus = eStatus.Stoped;
                        stop = true;
                    }
                }
                catch(Exception ex)
                {
                    toLog(string.Format("[{0}] błąd: {1}",MyProfileID,ex.Message),Shareds.eMsgType.eException);
                }
            }
            while (!stop);        
        }
    }
}
