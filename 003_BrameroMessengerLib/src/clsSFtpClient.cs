/*
 * Runs a background worker for one profile settings record. Each cycle runs the report step when
 * F_RPTEnabled is set, then an SFTP exchange, then the SQL job step when F_EnabLeSQLJOB is set,
 * and then sleeps for the profile interval. Start first connects once and checks the enabled
 * folders, and launches the thread running mainProcess only if those checks pass. Stop sets a flag
 * and leaves the wait for the thread to checkStop on a helper thread. The worker and that helper
 * share MyStatus, stopInProgres, myThread and pSettings.
 */
using System;
using Renci.SshNet;
using System.Threading;
using System.Drawing;
using System.IO;
using Bramero.Base.Data;
using Bramero.Messenger.Data;
using System.Diagnostics;
using Bramero.Messenger.Lib;

namespace Bramero.Messenger.Lib
{
    class clsSFtpClient
    {
        /// <summary>
        /// Stage the worker is in. mainProcess sets WorkingRPT, WorkingFTP or WorkingSQLJOB before
        /// each step and Waiting before the sleep. checkStop reads it only to decide whether to log
        /// that an SFTP pass is still being waited for.
        /// </summary>
        public enum eStatus
        {
            Stoped = 0,
            Waiting = 1,
            WorkingFTP = 2,
            WorkingRPT = 3,
            WorkingSQLJOB = 4
        }
        
        /// <summary>
        /// Set back to Stoped by the worker when it ends, and again by checkStop once the thread
        /// has stopped.
        /// </summary>
        public eStatus MyStatus = eStatus.Stoped;

        /// <summary>
        /// Kept apart from pSettings so Start can reload the settings by this ID after checkStop
        /// has cleared them.
        /// </summary>
        public string MyProfileID;

        /// <summary>
        /// Settings for one profile: the server, user name and password, the upload folder in
        /// F_POP3Server, the download folder in F_FromEmail, the enable flags and the cycle
        /// interval. checkStop sets it to null, so each restart reads it afresh.
        /// </summary>
        dtNL_MailsProfiles pSettings;

        System.Timers.Timer myTimer;

        bool pFileInProgress;

        /// <summary>
        /// Set by Stop and cleared by Start. mainProcess checks it between steps, so the flag
        /// itself does not cut short a step that is already running.
        /// </summary>
        bool stopInProgres;

        /// <summary>
        /// Thread running mainProcess. Start replaces it, and checkStop polls it until its state is
        /// Stopped.
        /// </summary>
        System.Threading.Thread myThread;

        /// <summary>
        /// A Thread object can be started once, so Start makes a new one each time.
        /// </summary>
        public clsSFtpClient(dtNL_MailsProfiles rSettings)
        {
            pSettings = rSettings;
            MyProfileID = pSettings.F_ProfileID;
            myThread = new Thread(mainProcess);
            MyStatus = eStatus.Stoped;
        }

        /// <summary>
        /// Checks the settings before starting: it connects once and tests that each enabled folder
        /// exists. pPar1 records that at least one check passed, and pPar2 that any check failed;
        /// the worker starts only with a pass and no failure. For example, an upload folder that is
        /// enabled and found plus a download folder that is enabled but missing gives pPar1 true
        /// and pPar2 true, so nothing starts. With both folders disabled pPar1 stays false and
        /// nothing starts either.
        /// </summary>
        public void Start()
        {
            // pSettings is null after a previous Stop, because checkStop clears it. The record is
            // then read again by profile ID, so changed settings take effect on restart.
            if (pSettings == null)
            {
                pSettings = dtNL_MailsProfiles.DB_GetByID(MyProfileID);
            }

            toLog("Uruchamianie...");

            if (!pSettings.F_EnabLeSQLJOB) toLog("SQLJOB wyłączone", Shareds.eMsgType.eWarning);

            bool pPar1 = false;
            bool pPar2 = false;

            try
            {
                // Client used only for this test; copyFile opens its own client on every pass.
                using (SftpClient cl = new SftpClient(pSettings.F_SMTPServer, pSettings.F_UserName, pSettings.F_Password))
                {
                    try
                    {
                        // A failed connect is caught here, so the folder checks below are skipped
                        // through IsConnected rather than ending the test in the outer catch.
                        cl.Connect();
                        toLog("Test połączenia SFTP OK", Shareds.eMsgType.eDebug);
                    }
                    catch (Exception vEx)
                    {
                        pPar2 = true;
                        toLog(string.Format("Błąd połączenia SFTP \n{0}", vEx.ToString()), Shareds.eMsgType.eException);
                    }
                    if (cl.IsConnected)
                    {
                        if (pSettings.F_SMTPEnabled)
                        {
                            // The upload folder is read from F_POP3Server and the download folder
                            // from F_FromEmail, the same fields copyFile uses.
                            if (cl.Exists(pSettings.F_POP3Server))  //ustawienie SFTP folder SMTP->POP3Folder
                            {
                                pPar1 = true;
                                toLog(string.Format("katalogu wysyłania {0} OK", pSettings.F_POP3Server), Shareds.eMsgType.eDebug);
                            }
                            else
                            {
                                pPar2 = true;
                                toLog(string.Format("Błąd ustawienia katalogu wysyłania {0}", pSettings.F_POP3Server), Shareds.eMsgType.eWarning);
                            }
                        }
                        if (pSettings.F_POP3Enabled)
                        {
                            if (cl.Exists(pSettings.F_FromEmail))  //ustawienie sftp folder odbioru POP3->F_FromEmail
                            {
                                pPar1 = true;
                                toLog(string.Format("katalogu pobierania {0} OK", pSettings.F_FromEmail), Shareds.eMsgType.eDebug);
                            }
                            else
                            {
                                pPar2 = true;
                                toLog(string.Format("Błąd ustawienia katalogu pobierania {0}", pSettings.F_FromEmail), Shareds.eMsgType.eWarning);
                            }
                        }
                    }
                }
            }
            catch (Exception vEx)
            {
                // Any other exception, such as one from a folder check, counts as a failure.
                pPar2 = true;
                toLog(string.Format("[Start] Test ustawień SFTP z błędem \n{0}", vEx.ToString()), Shareds.eMsgType.eException);
            }

            // Both flags must agree: at least one folder found and nothing failed.
            if (pPar1 && !pPar2)
            // można rozpocząć...
            {
                MyStatus = eStatus.Waiting;
                stopInProgres = false;
                myThread = new Thread(mainProcess);
                myThread.Start();
                toLog("Uruchomiony.");
              
                return;
            }
            else
            {
                toLog("Zatrzymany.", Shareds.eMsgType.eWarning);
                return;
            }
        }

        /// <summary>
        /// Returns at once. The wait for the worker runs on a separate thread in checkStop, so a
        /// step that is still running does not block the caller.
        /// </summary>
        public void Stop()
        {
            toLog("Zatrzymywanie...");
            stopInProgres = true;
            Thread thread = new Thread(checkStop);
            thread.Start();
        }

        private void checkStop()
        {
            // Interrupts only a blocked worker, typically in the interval sleep of mainProcess,
            // where the ThreadInterruptedException ends the loop. A worker that is busy in a step
            // is left to reach its stopInProgres check.
            if (myThread != null && myThread.ThreadState == System.Threading.ThreadState.WaitSleepJoin)
            {
                myThread.Interrupt();
                toLog("Wymuszenie zatrzymania...", Shareds.eMsgType.eDebug);
            }

            if (MyStatus == eStatus.WorkingFTP)
            {
                toLog("Oczekiwanie na zakończenie obsługi SFTP...");
            }

            toLog("oczekiwanie na zatrzymanie wątku...", Shareds.eMsgType.eDebug);
            // Polls every 500 ms until the thread reports Stopped. The settings are cleared only
            // after that, so they are not cleared under a running worker.
            if (myThread != null && myThread.IsAlive)
            {
                do
                {
                    Thread.Sleep(500);
                } while (myThread.ThreadState != System.Threading.ThreadState.Stopped);
            }
            pSettings = null;
            toLog("Zatrzymany");
            MyStatus = eStatus.Stoped;
        }

        /// <summary>
        /// One SFTP pass on a single client: first the upload of waiting mails when F_SMTPEnabled
        /// is set, then the import of server files when F_POP3Enabled is set. Upload errors are
        /// counted on the mail record. Anything else, including directory errors and a failed mail
        /// save during import, ends the whole pass and is only logged by the outer catch.
        /// </summary>
        void copyFile()
        {
            dtNL_Mails[] pDT = null;
            dtNL_Mails dsSMS = null;
            dtSYFiles _dtSYFiles = null;
            string _MailID = "";
            string _FileID2 = "";

            try
            {
                using (SftpClient cl = new SftpClient(
                      pSettings.F_SMTPServer,
                      pSettings.F_UserName,
                      pSettings.F_Password
                      ))
                {
                    if (pSettings.F_SMTPEnabled)
                    {
                        
                        cl.Connect();

                        // A null result from a failed query is treated like an empty one: nothing
                        // is uploaded and no record changes.
                        pDT = getDataToSend();

                        if (pDT != null && pDT.Length > 0)
                        {
                            // If the upload folder is missing, the mails keep their WAITING status
                            // and are fetched again on the next pass.
                            if (cl.Exists(pSettings.F_POP3Server))
                            {
                                if (pDT.Length > 0) toLog("[copyFile] Pobrano " + pDT.Length.ToString() + " z bazy", Shareds.eMsgType.eDebug);

                                for (int i = 0; i < pDT.Length; i++)
                                {
                                    dsSMS = pDT[i];

                                    // A non-empty F_Subject names a subfolder, created under the
                                    // upload folder if needed. The path is plain concatenation, so
                                    // F_POP3Server "/out/" with subject "A1" gives "/out/A1";
                                    // without a trailing separator the subject is joined to the
                                    // last folder name. These steps sit outside the per-mail try,
                                    // so a failure here ends the pass.
                                    if (dsSMS.F_Subject != null && dsSMS.F_Subject.Length > 0)
                                    {
                                        string pFolder1 = pSettings.F_POP3Server + dsSMS.F_Subject;
                                        if (!cl.Exists(pFolder1))
                                        {
                                            cl.CreateDirectory(pFolder1);
                                        }
                                        cl.ChangeDirectory(pFolder1);
                                    }
                                    else
                                    {
                                        cl.ChangeDirectory(pSettings.F_POP3Server); //ustawienie SFTP
                                    }

                                    try
                                    {
                                        // Attachments whose file record is not found are skipped,
                                        // and the mail is still marked WAIT_CONFIRM. A mail with
                                        // no attachments is marked the same way.
                                        dtNL_MailsAttach[] _lstAttach = dtNL_MailsAttach.DB_GetByMailID(dsSMS.F_MailID);
                                        foreach (dtNL_MailsAttach dr in _lstAttach)
                                        {
                                            _dtSYFiles = dtSYFiles.DB_GetByID2(dr.F_FileID2);
                                            if (_dtSYFiles != null)
                                            {
                                                toLog(string.Format("[copyFile] rozpoczęcie zapisu pliku {0}", _dtSYFiles.F_FileName), Shareds.eMsgType.eDebug);
                                                Stopwatch stopWatch = new Stopwatch();
                                                // The stored bytes are copied into a stream and
                                                // rewound to the start. UploadFile writes them under
                                                // the file name, relative to the directory chosen
                                                // above, and overwrites any file of the same name.
                                                MemoryStream _file1 = new MemoryStream();
                                                _file1.Write(_dtSYFiles.F_img, 0, _dtSYFiles.F_img.Length);
                                                _file1.Position = 0;
                                                stopWatch.Start();
                                                cl.UploadFile(_file1, _dtSYFiles.F_FileName, true);
                                                _file1.Close();
                                                stopWatch.Stop();
                                                // Rate in KB/s from the stored F_FileSize. For
                                                // example, 2,048,000 bytes in 1000 ms is 2048 bytes
                                                // per ms; times 1000 gives 2,048,000 bytes per
                                                // second, and divided by 1024 gives 2000. A zero
                                                // elapsed time puts Infinity in the message rather
                                                // than throwing.
                                                toLog(string.Format("[copyFile] plik {0} zapisany w {1:F} sekund, średni transfer {2:F2} kb/s", _dtSYFiles.F_FileName, stopWatch.ElapsedMilliseconds / 1000.0, (((double)_dtSYFiles.F_FileSize / stopWatch.ElapsedMilliseconds) * 1000) / 1024), Shareds.eMsgType.eInformation);
                                            }
                                        }
                                        // Reached only after the attachment loop finished without
                                        // an exception.
                                        dsSMS.F_Status = dtNL_Mails.Status.WAIT_CONFIRM.ToString();
                                        dsSMS.F_SendDate = DateTime.Now;
                                        dsSMS.F_DeliveryReport = "";
                                        dsSMS.F_UPDDATE = DateTime.Now;
                                        dsSMS.DB_Update();
                                    }
                                    catch (Exception vEx)
                                    {
                                        toLog("[copyFile_global] " + vEx.Message, Shareds.eMsgType.eException);

                                        // The error count before this failure decides rejection.
                                        // If it was 2, it becomes 3 and the status is set to
                                        // REJECT. If it was 0 or 1, the status is left as it is,
                                        // so a mail still in WAITING is fetched again on the next
                                        // pass.
                                        if (dsSMS.F_ErrorCount + 1 == 3)
                                            dsSMS.F_Status = dtNL_Mails.Status.REJECT.ToString();
                                        dsSMS.F_ErrorCount = dsSMS.F_ErrorCount + 1;
                                        dsSMS.F_ErrorMessage = vEx.Message;
                                        dsSMS.F_UPDDATE = DateTime.Now;
                                        dsSMS.DB_Update();
                                    }
                                }
                            }
                            else
                            {
                                toLog(string.Format("katalog do wysyłania [{0}] nie istnieje", pSettings.F_POP3Server), Shareds.eMsgType.eWarning);
                            }
                        }
                    }
                    // Runs even when the upload step was skipped, and connects only if that step
                    // did not already connect.
                    if (pSettings.F_POP3Enabled)
                    {
                        if (!cl.IsConnected)
                        {
                            cl.Connect();
                        }
                        cl.ChangeDirectory(pSettings.F_FromEmail);//ustawienie SFTP
                        // Directory entries, such as any "." and ".." in the listing, are ignored.
                        foreach (var fi in cl.ListDirectory(pSettings.F_FromEmail))
                        {
                            if (!fi.IsDirectory)
                            {
                                // Duplicate key made from the file name and modification time,
                                // with every ':' replaced by '_'. For report.csv, a time part
                                // 10:15:30 becomes 10_15_30 in the key. The time text comes from
                                // DateTime.ToString and so follows the current culture's format.
                                string _ServerMailID = fi.Name + "_" + fi.LastWriteTime.ToString().Replace(':', '_');
                                // A file already known in the live or archive table is not
                                // imported again. It is still deleted below when F_LeaveMsg is
                                // false.
                                if (!(isMailInDB(_ServerMailID)))
                                {
                                    // A new GUID becomes the mail ID, and the single attachment's
                                    // FileID2 is that ID with "_1" appended.
                                    _MailID = Guid.NewGuid().ToString();
                                    _FileID2 = _MailID + "_1";

                                    toLog(string.Format("[downloadFile] start <{0}>", fi.FullName), Shareds.eMsgType.eDebug);
                                    Stopwatch stopWatch = new Stopwatch();
                                    // The whole file is downloaded into memory before being
                                    // stored.
                                    MemoryStream _file = new MemoryStream();
                                    byte[] buffer = null;
                                    stopWatch.Restart();
                                    cl.DownloadFile(fi.FullName, _file);
                                    stopWatch.Stop();
                                    // Same KB/s rate as in the upload log, using the server-side
                                    // size. For example, 1,024,000 bytes in 500 ms is 2048 bytes
                                    // per ms, and divided by 1.024 gives 2000.
                                    toLog(string.Format("[downloadFile] finished <{0}> w {1} s, średni transfer {2} kb/s", fi.FullName, stopWatch.ElapsedMilliseconds / 1000.0, (fi.Attributes.Size / (double)stopWatch.ElapsedMilliseconds) / 1.024), Shareds.eMsgType.eDebug);
                                    Array.Resize(ref buffer, int.Parse(_file.Length.ToString()));
                                    buffer = _file.ToArray();

                                    _file.Close();
                                    // The file row is written first, then the link between mail
                                    // and file, then the mail row.
                                    _dtSYFiles = new dtSYFiles();
                                    _dtSYFiles.F_FileID2 = _FileID2;
                                    _dtSYFiles.F_FileName = fi.Name;
                                    _dtSYFiles.F_FileSize = (int)fi.Attributes.Size;
                                    _dtSYFiles.F_img = buffer;
                                    _dtSYFiles.F_TableName = "";
                                    _dtSYFiles.F_Alt = "";
                                    _dtSYFiles.F_ID = "";
                                    _dtSYFiles.F_CreateDate = DateTime.Now;
                                    _dtSYFiles.F_CREUSER = string.Format("VC.{0}", pSettings.F_ProfileID);
                                    _dtSYFiles.DB_Update2();
                                    toLog(string.Format("[downloadFile] saved <{0}> FileID2={1}", fi.FullName, _FileID2), Shareds.eMsgType.eDebug);
                                    dtNL_MailsAttach.DB_Update(_MailID, _FileID2);
                                    // The imported mail takes the file name as its subject and the
                                    // server modification time as its send date, with RECEIVED
                                    // status. F_ServerMailID stores the duplicate key that
                                    // isMailInDB checks.
                                    dsSMS = new dtNL_Mails();
                                        dsSMS.F_MailID = _MailID;
                                        dsSMS.F_ServerMailID = _ServerMailID;
                                        dsSMS.F_Recipient = "";
                                        dsSMS.F_CC = "";
                                        dsSMS.F_BCC = "";
                                        dsSMS.F_Subject = fi.Name;
                                        dsSMS.F_HtmlBody = "";
                                        dsSMS.F_Status = dtNL_Mails.Status.RECEIVED.ToString();
                                        dsSMS.F_ReplyTo = "";
                                        dsSMS.F_Options = "*1";
                                        dsSMS.F_isSMS = false;
                                        dsSMS.F_ErrorCount = 0;
                                        dsSMS.F_ErrorMessage = "";
                                        dsSMS.F_DeliveryReport = "";
                                        dsSMS.F_ProfileID = pSettings.F_ProfileID;
                                        dsSMS.F_CREDATE = DateTime.Now;
                                        dsSMS.F_CREUSER = "";
                                        dsSMS.F_UPDDATE = DateTime.Now;
                                        dsSMS.F_UPDUSER = "";
                                        dsSMS.F_DepartmentID = "";
                                        dsSMS.F_SendDate = fi.LastWriteTime;
                                        dsSMS.F_SendReport = "";
                                        try
                                        {
                                            dsSMS.DB_Update();
                                        }
                                        catch (Exception vEx)
                                        {
                                            // The pass ends here, so the file stays on the server
                                            // and the next pass imports it again.
                                            toLog("[downloadFile.ex] " + vEx.Message, Shareds.eMsgType.eException);
                                            throw;
                                        }
                                }
                                // Deletion happens only after the mail row was saved or the file
                                // was found to be already known, because a failed save rethrows
                                // before this line.
                                if (!pSettings.F_LeaveMsg)
                                {
                                    cl.DeleteFile(fi.FullName);
                                }
                            }
                        }
                    }
                    cl.Disconnect();
                }

            }
            catch (Exception vEx)
            {
                toLog(string.Format("[copyFile.ex] {0}{1}", Environment.NewLine, vEx), Shareds.eMsgType.eException);
            }
        }

        /// <summary>
        /// sprawdza czy wiadomość znajduje się w bazie
        /// </summary>
        /// <param name="ServerMailID"></param>
        /// <returns></returns>
        bool isMailInDB(string ServerMailID)
        {
            // Checks the live table first, then the archive, both limited to this profile. A file
            // whose mail has been archived therefore still counts as imported.
            if (dtNL_Mails.DB_GetByServerID(ServerMailID, pSettings.F_ProfileID) != null) return true;
            if (dtNL_MailsArchive.DB_GetByServerID(ServerMailID, pSettings.F_ProfileID) != null) return true;
            return false;
        }

        /// <summary>
        /// A new Tools instance is built from the current settings on every cycle, and the same
        /// holds for runSQLJOB.
        /// </summary>
        void genReports()
        {
            Tools tools=new Tools(pSettings);
            tools.genReports();
        }

        void runSQLJOB()
        {
            Tools tools = new Tools(pSettings);
            tools.runSQLJOB();
        }

        /// <summary>
        /// loguje wiadomość
        /// </summary>
        /// <param name="vText"></param>
        void toLog(string vText)
        {
            toLog(vText, Shareds.eMsgType.eInformation);
        }

        /// <summary>
        /// loguje wiadomość
        /// </summary>
        /// <param name="vText"></param>
        /// <param name="MsgType"></param>
        void toLog(string vText, Shareds.eMsgType MsgType)
        {
            // Serialises logging across all instances by locking on the Shareds type and prefixes
            // the profile ID. Any exception is swallowed, so logging cannot break a step or the
            // stop sequence.
            lock (typeof(Shareds))
            {
                try
                {
                    Shareds.ToLog(string.Format("[{0}] {1}", pSettings.F_ProfileID, vText), MsgType);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// pobiera dane do wysłania
        /// </summary>
        /// <returns></returns>
        dtNL_Mails[] getDataToSend()
        {
            // Returns the WAITING mails for this profile, or null when the query throws; the error
            // itself is not logged.
            try
            {
                return dtNL_Mails.DB_GetByStatus(dtNL_Mails.Status.WAITING.ToString(), pSettings.F_ProfileID);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// watek do wysyłania wiadmości, potwierdzeń i raportów
        /// </summary>
        void mainProcess()
        {
            // Set only after a step that saw the stop flag, after an interrupted sleep, or in a
            // cycle that found the flag set before sleeping; the loop ends only through it.
            bool ending = false;

            do
            {
                try
                {
                    if (pSettings.F_RPTEnabled)
                    {
                        MyStatus = eStatus.WorkingRPT;
                        genReports();
                        if (stopInProgres)
                        {
                            toLog("RPT zakończone");
                            MyStatus = eStatus.Stoped;
                            ending = true;
                        }
                    }
                    if (!stopInProgres)
                    {
                        MyStatus = eStatus.WorkingFTP;
                        copyFile();
                        if (stopInProgres)
                        {
                            toLog("SFTP zakończone");
                            MyStatus = eStatus.Stoped;
                            ending = true;
                        }
                    }
                    if (pSettings.F_EnabLeSQLJOB && !stopInProgres)
                    {
                        MyStatus = eStatus.WorkingSQLJOB;
                        runSQLJOB();
                        if (stopInProgres)
                        {
                            toLog("SQLJOB zakończone");
                            MyStatus = eStatus.Stoped;
                            ending = true;
                        }
                    }
                    if (!stopInProgres)
                    {
                        try
                        {
                            MyStatus = eStatus.Waiting;
                            // checkStop interrupts this sleep, which raises
                            // ThreadInterruptedException and ends the loop without waiting out the
                            // interval.
                            Thread.Sleep(pSettings.IntervalInMilliseconds());
                        }
                        catch (ThreadInterruptedException)
                        {
                            toLog("wątek przerwany", Shareds.eMsgType.eDebug);
                            MyStatus = eStatus.Stoped;
                            ending = true;
                        }
                    }
                    else
                    {
                        MyStatus = eStatus.Stoped;
                        ending = true;
                    }
                }
                catch (Exception vEx)
                {
                    // An exception from a step is logged and the loop continues without sleeping,
                    // so the next cycle starts at once.
                    toLog(string.Format("błąd: {0}", vEx.Message), Shareds.eMsgType.eException);
                }
            } while (!ending);
        }
    }
}
