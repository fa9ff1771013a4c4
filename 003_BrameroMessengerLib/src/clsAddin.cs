/*
 * Drives one messaging profile on its own worker thread. In each pass the thread sends queued
 * rows, receives new messages, runs pending reports and the status step, then sleeps for the
 * profile's interval. Sending and receiving go through an IAMAddin plug-in whose "<name>.Addin"
 * type comes from a DLL beside the executing assembly, named by the profile's F_SQLJOBQuery. Start
 * launches the worker; Stop sets stopInProgres and hands the waiting to a watcher thread that
 * interrupts the sleep and polls until the worker ends. MyStatus is written by both the worker and
 * the watcher and tells which step is running.
 */
using System;
using System.Text;
using System.Threading;
using Bramero.Messenger.Data;
using Bramero.Messenger.Interface;
using Bramero.Tools.DataAccess;
using Bramero.Base.Configuration;
using System.Data;

namespace Bramero.Messenger.Lib
{
    class clsAddin
    {
      
        /// <summary>
        /// Step the worker is currently running; checkStop reads it only to choose a log message,
        /// and sets Stoped once the thread has ended.
        /// </summary>
        public enum eStatus
        {
            Stoped, Waiting, Sending, Recieving, StatusRecieving, WorkingRPT
        }
        public string MyProfileID;
        public eStatus MyStatus;
        private dtNL_MailsProfiles pSettings;
        private System.Timers.Timer myTimer;
        /// <summary>
        /// Set by Stop on the caller's thread and checked by the worker only between steps, so a
        /// step already running is completed before the loop exits.
        /// </summary>
        private bool stopInProgres = false;
        private static System.Net.CookieCollection cookieCollectionShared;
        private System.Threading.Thread myThread;
        /// <summary>
        /// When true, the plug-in instance in iAdd is reused across rows and passes; when false, a
        /// fresh one is created for every sent row and every receive call and dropped afterwards.
        /// Read from setting VC.&lt;ProfileID&gt;/keepAddinAlive, default false.
        /// </summary>
        private bool keepAddinAlive = false;
        private System.Reflection.Assembly lAss;
        /// <summary>
        /// Shared by send and get, so with keepAddinAlive set both steps use the same plug-in
        /// object.
        /// </summary>
        private IAMAddin iAdd;
        /// <summary>
        /// The DLL path is the executing assembly's folder plus F_SQLJOBQuery and ".dll"; LoadFrom
        /// throws if the file cannot be loaded, so the profile fails at construction rather than at
        /// its first send. The worker thread is created here but started only by Start, and a
        /// Thread can be started once, so an instance cannot run again after Stop.
        /// </summary>
        public clsAddin(dtNL_MailsProfiles rSettings)
        {
            pSettings = rSettings;
            MyProfileID = pSettings.F_ProfileID;
            keepAddinAlive = (bool)Shareds.getSetting(string.Format("VC.{0}", MyProfileID), "keepAddinAlive", keepAddinAlive);
            string pathStartup = System.Reflection.Assembly.GetExecutingAssembly().Location;
            lAss = System.Reflection.Assembly.LoadFrom(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(pathStartup), string.Format("{0}.dll", pSettings.F_SQLJOBQuery)));
         
            lastMessageId = getLastServerMailID(MyProfileID);

            myThread = new System.Threading.Thread(mainProcess);
            MyStatus = eStatus.Stoped;
        }

        internal void Start()
        {
            toLog("Uruchamianie...");
            MyStatus = eStatus.Waiting;
            stopInProgres = false;
            myThread.Start();
           
            toLog("Uruchomiony.");
        }


        /// <summary>
        /// Returns at once; interrupting and waiting happen on a separate thread so the caller is
        /// not blocked while a step finishes.
        /// </summary>
        public void Stop()
        {
            toLog("Zatrzymywanie...");
            stopInProgres = true;
            Thread myStop = new Thread(checkStop);
            myStop.Start();
        }
        /// <summary>
        /// Przerwanie oczekiwania wątku i czekanie na jego zatrzymanie.
        /// </summary>
        private void checkStop()
        {
            // WaitSleepJoin means the worker is blocked, as in the interval sleep, where the
            // interrupt raises ThreadInterruptedException and mainProcess ends its loop. If a step
            // is running instead, no interrupt is sent and the worker leaves at its next
            // stopInProgres check.
            if (myThread != null && myThread.ThreadState == ThreadState.WaitSleepJoin)
            {
                myThread.Interrupt();         
                toLog("Wymuszenie zatrzymania...", Shareds.eMsgType.eDebug);
            }

            if (MyStatus == eStatus.Sending)
            {
                toLog("Oczekiwanie na zakończenie wysyłania Addin...");
            }
            else if (MyStatus == eStatus.Recieving)
            {
                toLog("Oczekiwanie na zakończenie odbierania Addin...");
            }
            else if (MyStatus == eStatus.StatusRecieving)
            {
                toLog("Oczekiwanie na zakończenie odbierania statusów Addin...");
            }

            toLog("oczekiwanie na zatrzymanie wątku...", Shareds.eMsgType.eDebug);
            // Polls every 500 ms with no time limit, so a step that never returns keeps this
            // watcher thread waiting too.
            if (myThread != null && myThread.ThreadState != ThreadState.Stopped)
            {
                do
                {
                    System.Threading.Thread.Sleep(500);
                }
                while (myThread.ThreadState != ThreadState.Stopped);
            }

            toLog("Zatrzymany");
            MyStatus = eStatus.Stoped;

        }

        /// <summary>
        /// Runs one timer-driven cycle of send, receive and status. The timer is disabled for the
        /// duration so elapsed events do not overlap, and it is re-armed with the profile interval
        /// only when no stop was requested.
        /// </summary>
        [Obsolete("Używać wątka mainProcess!")]
        private void myTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            myTimer.Enabled = false;

            //wysyłanie
            if (pSettings.F_SMTPEnabled && pSettings.F_SMTPServer != "")
            {
                MyStatus = eStatus.Sending;
                send();
                if (stopInProgres)
                {
                    toLog("Wysyłanie zakończone");
                    MyStatus = eStatus.Stoped;
                    return;
                }
            }
            if (pSettings.F_POP3Enabled && pSettings.F_POP3Server != "")
            {
                MyStatus = eStatus.Recieving;
                get();
                if (stopInProgres)
                {
                    toLog("Odbieranie zakończone");
                    MyStatus = eStatus.Stoped;
                    return;
                }
            }
            if (pSettings.F_EnabLeSQLJOB && pSettings.F_SQLJOBQuery != "")
            {
                MyStatus = eStatus.StatusRecieving;
                getStatus();
                if (stopInProgres)
                {
                    toLog("Odbieranie statusów zakończone");
                    MyStatus = eStatus.Stoped;
                    return;
                }
            }

            //wyslij za ioleś
            myTimer.Interval = pSettings.IntervalInMilliseconds();
            myTimer.Enabled = true;
            MyStatus = eStatus.Waiting;

        }
        /// <summary>
        /// Each pass runs the enabled steps in the order send, receive, reports, status, then
        /// sleeps; steps after send are skipped once stopInProgres is set. An exception is logged
        /// and skips the rest of that pass, including the sleep, so the next pass starts at once
        /// and fstLoop stays true.
        /// </summary>
        private void mainProcess()
        {
            bool exitLoop = false;
            // Limits the active/inactive message for each step and the next-run message to the
            // first completed pass.
            bool fstLoop = true;

#region petla glowna   

            toLog("mainProcess START", Shareds.eMsgType.eDebug);
            do
            {
                try
                {
                    //wysyłanie
                    if (pSettings.F_SMTPEnabled && pSettings.F_SMTPServer != "" && MyStatus != eStatus.Sending)
                    {
                        if (fstLoop == true)
                            toLog("mainProcess SEND aktywne", Shareds.eMsgType.eInformation);

                        MyStatus = eStatus.Sending;
                        send();
                        if (stopInProgres)
                        {
                            toLog("Wysyłanie zakończone");
                            MyStatus = eStatus.Stoped;
                            exitLoop = true;
                        }
                    }
                    else if (MyStatus == eStatus.Sending)
                    {
                        toLog("[mainprocess] nadal wykonuje poprzednie zadanie wysyłania", Shareds.eMsgType.eDebug);
                    }
                    else if (fstLoop == true)
                    {
                        toLog("mainProcess SEND nieaktywne", Shareds.eMsgType.eWarning);
                    }

                    //odbieranie
                    if (pSettings.F_POP3Enabled && pSettings.F_POP3Server != "" && !stopInProgres && MyStatus != eStatus.Recieving)
                    {
                        if (fstLoop == true)
                            toLog("mainProcess GET aktywne", Shareds.eMsgType.eDebug);

                        MyStatus = eStatus.Recieving;
                        get();
                        if (stopInProgres)
                        {
                            toLog("Odbieranie zakończone");
                            MyStatus = eStatus.Stoped;
                            exitLoop = true;
                        }
                    }
                    else if (MyStatus == eStatus.Recieving)
                    {
                        toLog("[mainprocess] nadal wykonuje poprzednie zadanie odbioru", Shareds.eMsgType.eDebug);
                    }
                    else if (fstLoop == true)
                    {
                        toLog("mainProcess GET nieaktywne", Shareds.eMsgType.eWarning);
                    }

                    //raporty
                    if (pSettings.F_RPTEnabled && !stopInProgres)
                    {
                        if (fstLoop == true)
                            toLog("mainProcess RPT aktywne", Shareds.eMsgType.eDebug);

                        MyStatus = eStatus.WorkingRPT;
                        genReports();
                        if (stopInProgres)
                        {
                            toLog("RPT zakończone");
                            MyStatus = eStatus.Stoped;
                            exitLoop = true;
                        }

                    }
                    else if (fstLoop == true)
                    {
                        toLog("mainProcess RPT nieaktywne", Shareds.eMsgType.eWarning);
                    }

                    //GETSTATUS
                    if (pSettings.F_EnabLeSQLJOB && pSettings.F_SQLJOBQuery != "" && !stopInProgres)
                    {
                        if (fstLoop == true)
                            toLog("mainProcess GETSTATUS aktywne", Shareds.eMsgType.eInformation);

                        MyStatus = eStatus.StatusRecieving;
                        getStatus();
                        if (stopInProgres)
                        {
                            toLog("Odbieranie statusów zakończone");
                            MyStatus = eStatus.Stoped;
                            exitLoop = true;
                        }
                    }
                    else if (fstLoop == true)
                    {
                        toLog("mainProcess GETSTATUS nieaktywne", Shareds.eMsgType.eWarning);
                    }

                    //wyslij za ioleś
                    if (!stopInProgres)
                    {
                        try
                        {
                            MyStatus = eStatus.Waiting;
                            var wait = pSettings.IntervalInMilliseconds();
                            if (fstLoop == true)
                            {
                                // Example: an interval of 300000 ms logs 5.00 min, since 300000 /
                                // 60000.0 is 5 and F prints two decimals.
                                toLog($@"mainProcess kolejne wywołanie za {wait / 60000.0:F} min", Shareds.eMsgType.eInformation);
                            }
                            System.Threading.Thread.Sleep(pSettings.IntervalInMilliseconds());
                        }
                        catch(ThreadInterruptedException e)
                        {
                            toLog("wątek przerwany", Shareds.eMsgType.eDebug);
                            MyStatus = eStatus.Stoped;
                            exitLoop = true;
                        }
                    }
                    else
                    {
                        // Stop was requested during the pass, so the loop ends without sleeping.
                        MyStatus = eStatus.Stoped;
                        exitLoop = true;
                    }

                    fstLoop = false;
                }
                catch (Exception e)
                {
                    toLog($@"[mainProcess] błąd: {e.Message}", Shareds.eMsgType.eException);
                }
            } while (!exitLoop);
#endregion

        }


        /// <summary>
        /// Wyslanie nowej wiadomości
        /// </summary>
        private void send()
        {
            // Reads the profile's Qued rows and stamps F_SendDate on each. It then hands the row
            // to the plug-in's doSend by reference, so whatever the plug-in sets on the row is
            // what DB_Update stores. A null result from getDataToSend skips the batch. When the
            // plug-in type cannot be created, Assembly.CreateInstance returns null and the rows
            // are left untouched for the next pass.
            dtNL_Mails[] aToSend = null;
            dtNL_Mails aTemp = null;
            try
            {
                aToSend = getDataToSend(MyProfileID);
                if (aToSend != null)
                {
                    if (aToSend.Length != 0)
                    {
                        toLog(string.Format("Pobrano {0} z bazy", aToSend.Length.ToString()), Shareds.eMsgType.eDebug);
                    }
                    for (long i = 0; i <= aToSend.Length - 1; i++)
                    {
                        aTemp = aToSend[i];
                        try
                        {
                            if (iAdd == null || !keepAddinAlive)
                            {
                                iAdd = (IAMAddin)lAss.CreateInstance(string.Format("{0}.Addin", pSettings.F_SQLJOBQuery));
                                if (iAdd != null)
                                {
                                    iAdd.ProfileID = MyProfileID;
                                    var aGlobalSettings = new clsConfig();
                                    aGlobalSettings.Load();
                                    iAdd.GlobalSettings = aGlobalSettings;
                                    iAdd.Settings = pSettings;
                                }
                            }

                            if (iAdd != null)
                            {
                                aTemp.F_SendDate = DateTime.Now;
                                iAdd.doSend(ref aTemp);
                                aTemp.DB_Update();
                                if (!keepAddinAlive)
                                {
                                    iAdd = null;
                                }
                            }
                        }
                        catch (Exception exc)
                        {
                            // Any failure for a row, including creating the plug-in, increments
                            // F_ErrorCount and then tests the new count plus one. First failure: 0
                            // becomes 1, 2 >= 3 is false, and the status is kept. Second failure:
                            // 1 becomes 2, 3 >= 3, and the row becomes Bad. The remaining rows of
                            // the batch still proceed.
                            Shareds.Error(exc);
                            aTemp.F_ErrorCount = aTemp.F_ErrorCount + 1;
                            aTemp.F_ErrorMessage = exc.Message;
                            if (aTemp.F_ErrorCount + 1 >= 3)
                                aTemp.F_Status = dtNL_Mails.Status.Bad.ToString();
                            aTemp.DB_Update();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Shareds.Error(e);
            }

        }
        /// <summary>
        /// Pobranie nowej wiadomości
        /// </summary>
        private void get()
        {
            // Builds a new row with MailID get_<guid>, status Recieving and both dates set to now,
            // and passes it by reference to doGet, which fills in what was received. Once doGet
            // returns, the row is written whatever it holds. Any exception, including failing to
            // create the plug-in, goes to Shareds.Error and nothing is stored.
            string lastId = "";
            try
            {
                var start = new dtNL_Mails();
                start.F_MailID = string.Format("get_{0}", Guid.NewGuid());
                if (iAdd == null || !keepAddinAlive)
                {
                    iAdd = (IAMAddin)lAss.CreateInstance(string.Format("{0}.Addin", pSettings.F_SQLJOBQuery));

                    // GetType returns null when the type is missing, and Activator.CreateInstance
                    // then throws, ending the call in the catch. The as cast leaves iAdd null if
                    // the type does not implement IAMAddin, which skips the receive.
                    var type = lAss.GetType($@"{pSettings.F_SQLJOBQuery}.Addin");
                    iAdd = Activator.CreateInstance(type) as IAMAddin;
                    if (iAdd != null)
                    {
                        iAdd.ProfileID = MyProfileID;
                        var aGlobalSettings = new clsConfig();
                        aGlobalSettings.Load();
                        iAdd.GlobalSettings = aGlobalSettings;
                        iAdd.Settings = pSettings;
                    }
                }

                if (iAdd != null)
                {
                    start.F_Status = dtNL_Mails.Status.Recieving.ToString();
                    start.F_ProfileID = MyProfileID;
                    start.F_CREDATE = DateTime.Now;
                    start.F_SendDate = DateTime.Now;
                    iAdd.doGet(ref start);
                    lastMessageId = lastId;
                    // The received row is stored whether or not the plug-in is kept alive.
                    toLog(string.Format("Addin get odebrano : \"{0}\" od \"{1}\"", start.F_HtmlBody, start.F_Recipient), Shareds.eMsgType.eDebug);
                    start.DB_Update();
                    if (!keepAddinAlive)
                    {
                        iAdd = null;
                    }
                }
            }
            catch (Exception e)
            {
                Shareds.Error(e);
            }

        }
        private void getStatus()
        {
        }
        /// <summary>
        /// Uruchomienie zaległych raportów
        /// </summary>
        private void genReports()
        {
            // A new Tools is built from the profile settings on every pass.
            Tools bTools = new Tools(pSettings);
            bTools.genReports();
        }
        private void runSQLJOB()
        {
            Tools bTools = new Tools(pSettings);
            bTools.runSQLJOB();
        }
        private void toLog(string vText)
        {
            toLog(vText, Shareds.eMsgType.eInformation);
        }
        /// <summary>
        /// Locks on typeof(Shareds), the same object clsFCMClient locks, so log calls from all
        /// workers of both classes are serialized. Each line is prefixed with the profile ID, e.g.
        /// ID P1 and text Zatrzymany give [P1] Zatrzymany.
        /// </summary>
        private void toLog(string vText, Shareds.eMsgType MsgType)
        {
            lock (typeof(Shareds))
            {
                Shareds.ToLog(string.Format("[{0}] {1}", MyProfileID, vText), MsgType);
            }
        }

        private dtNL_Mails[] getDataToSend(string vProfileID)
        {
            // Any exception is swallowed and null returned, which send treats as no batch; an
            // empty array means nothing is queued.
            try
            {
                dtNL_Mails.Status aStatus = dtNL_Mails.Status.Qued;
                return dtNL_Mails.DB_GetByStatus(aStatus.ToString(), vProfileID);
            }
            catch { }
            return null;
        }
        private dtNL_Mails[] getDataToConfirm(string vProfileID)
        {
            try
            {
                dtNL_Mails.Status aStatus = dtNL_Mails.Status.ToConfirm;
                return dtNL_Mails.DB_GetByStatus(aStatus.ToString(), vProfileID);
            }
            catch { }
            return null;
        }

        private static System.Text.Encoding encode = System.Text.Encoding.GetEncoding("iso-8859-2");
        private static string removePLchar(string vSMS)
        {
            // Replaces each Polish diacritic letter with its plain Latin letter and leaves all
            // other characters as they are, e.g. Łódź becomes Lodz. A null input gives an empty
            // string, because StringBuilder treats null as empty.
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

        private static string getLastServerMailID(string _ProfileID)
        {
            // Single quotes in the profile ID are doubled so it stays inside the SQL string
            // literal, e.g. ab'c becomes ab''c. TOP 1 with ORDER BY CREDATE DESC picks the newest
            // received row.
            string strQuery = string.Format("SELECT TOP 1 ServerMailID FROM NL_Mails WHERE Status = '{0}' AND ProfileID = '{1}' ORDER BY CREDATE DESC", dtNL_Mails.Status.Recieving.ToString(), _ProfileID?.Replace("'", "''"));
            object oResult = SqlHelper.ExecuteScalar(Configure.ConnectionStringMSSQL, CommandType.Text, strQuery);
            // Both a missing row (null) and a NULL column (DBNull) give null.
            if (oResult != DBNull.Value && oResult != null)
                return oResult.ToString();
            else
                return null;
        }

        private string lastMessageId;

    }
}
