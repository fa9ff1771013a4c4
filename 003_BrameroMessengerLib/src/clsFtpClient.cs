/*
 * Runs a background worker for one profile that repeatedly generates reports, exchanges files with
 * an FTP server and runs SQL jobs, then sleeps for the profile's interval. Start tests the
 * connection and the enabled directories before it launches a thread on mainProcess. Stop sets a
 * flag, and a helper thread wakes the sleeping worker and waits for it to end. Each copyFile pass
 * uploads the attachments of mails in status Nowy into per-subject directories, then imports new
 * server files as file and mail records with status Odebrany, deleting them from the server unless
 * F_LeaveMsg is set. The worker and the stopping thread share pSettings, stopInProgres and
 * MyStatus.
 */
using Bramero.Base.Data;
using Bramero.Messenger.Data;
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.FtpClient;
using System.Threading;

namespace Bramero.Messenger.Lib
{
    /// <summary>
    /// Obsługa FTP dla profilu
    /// </summary>
    class clsFtpClient
    {
        /// <summary>
        /// Kept apart from pSettings so that Start can reload the profile from the database after
        /// checkStop has cleared pSettings; it also prefixes every log line and filters the mail
        /// queries.
        /// </summary>
        public string MyProfileID;
        /// <summary>
        /// Written by the worker thread at each stage and by checkStop; checkStop reads it to log
        /// whether an FTP pass is still running.
        /// </summary>
        public eStatus MyStatus;
        // konstruktor
        public clsFtpClient(dtNL_MailsProfiles rSettings)
        {
            pSettings = rSettings;
            MyProfileID = pSettings.F_ProfileID;
            // The credentials are built once here; a later Start that reloads pSettings does not
            // rebuild them, so a changed user name or password is picked up only by a new
            // instance.
            ftpCredentials = new NetworkCredential(pSettings.F_UserName, pSettings.F_Password);
            // Created but not started; Start replaces it with a fresh thread each time it
            // succeeds.
            myThread = new Thread(mainProcess);
            MyStatus = eStatus.Stoped;
        }

        // Uruchomienie
        public void Start()
        {
            // pSettings is null after a completed Stop, so the profile is read again from the
            // database by its ID.
            if (pSettings == null)
                pSettings = dtNL_MailsProfiles.DB_GetByID(MyProfileID);
            toLog("Uruchamianie...");
            // Only a warning; mainProcess skips the SQLJOB stage while this flag is off.
            if (!pSettings.F_EnabLeSQLJOB)
                toLog("SQLJOB wyłączone", Shareds.eMsgType.eWarning);
            // checkSettings turns true when at least one enabled direction has an existing
            // directory, and fault turns true when any check fails; both are needed, so a profile
            // with sending and receiving both disabled never starts.
            bool checkSettings = false;
            bool fault = false;
            // wstępny test połączeń
            try
            {
                // This client serves only the test and is disposed afterwards; copyFile opens its
                // own connection on each pass.
                using (FtpClient client = new FtpClient())
                {
                    client.Host = pSettings.F_SMTPServer;
                    client.Credentials = ftpCredentials;
                    if (pSettings.F_SSL)
                    {
                        // Implicit TLS encrypts from the start of the control connection, data
                        // connections are encrypted too, and the server certificate is judged by
                        // OnValidateCertificate.
                        client.EncryptionMode = FtpEncryptionMode.Implicit;
                        client.ValidateCertificate += new FtpSslValidation(OnValidateCertificate);
                        client.DataConnectionEncryption = true;
                    }
                    else
                        client.EncryptionMode = FtpEncryptionMode.None;
                    try
                    {
                        // A connect failure is caught here, so IsConnected stays false, the
                        // directory checks are skipped and fault blocks the start.
                        client.Connect();
                        toLog("Test połączenia FTP OK", Shareds.eMsgType.eDebug);
                    }
                    catch (Exception er)
                    {
                        fault = true;
                        toLog($"Błąd połączenia FTP \n{er}", Shareds.eMsgType.eException);
                    }
                    if (client.IsConnected)
                    {
                        if (pSettings.F_SMTPEnabled) // katalog do wysyłania
                        {
                            // The profile's F_POP3Server value is used as the upload directory on
                            // the server.
                            if (client.DirectoryExists(pSettings.F_POP3Server))
                            {
                                checkSettings = true;
                                toLog($"katalogu wysyłania {pSettings.F_POP3Server} OK", Shareds.eMsgType.eDebug);
                            }
                            else
                            {
                                fault = true;
                                toLog($"Błąd ustawienia katalogu wysyłania {pSettings.F_POP3Server}",Shareds.eMsgType.eWarning);
                            }
                        }
                        if (pSettings.F_POP3Enabled)
                        {
                            // The profile's F_FromEmail value is used as the download directory on
                            // the server.
                            if (client.DirectoryExists(pSettings.F_FromEmail))
                            {
                                checkSettings = true;
                                toLog($"katalogu pobierania {pSettings.F_FromEmail} OK", Shareds.eMsgType.eDebug);
                            }
                            else
                            {
                                fault = true;
                                toLog($"Błąd ustawienia katalogu pobierania {pSettings.F_FromEmail}", Shareds.eMsgType.eWarning);
                            }
                        }
                    }
                }
            } 
            catch (Exception er)
            {
                // Catches failures outside the connect call, such as a DirectoryExists call
                // throwing, and blocks the start the same way.
                fault = true;
                toLog($"[Start] Test ustawień FTP z błędem \r\n{er}", Shareds.eMsgType.eException);
            }
            // uruchomienie wątku
            if (checkSettings & !fault)
            {
                // stopInProgres is cleared before the thread starts, so a flag left over from an
                // earlier Stop does not end the new worker on its first check.
                MyStatus = eStatus.Waiting;
                stopInProgres = false;
                // A Thread object can only be started once, so each Start makes a new one.
                myThread = new Thread(mainProcess);
                myThread.Start();
                toLog("Uruchomiony.");
            }
            else
                toLog("Zatrzymany.", Shareds.eMsgType.eWarning);
        }

        // zatrzymanie
        public void Stop()
        {
            // Stop returns at once; the waiting happens on a separate thread so the caller is
            // never blocked.
            toLog("Zatrzymywanie...");
            // mainProcess reads this flag after each stage and before sleeping; a stage already
            // running is allowed to finish.
            stopInProgres = true;
            // wątek zatrzymujący
            Thread stopThread = new Thread(checkStop);
            stopThread.Start();
        }
        // sprawdzenie zatrzymania
        private void checkStop()
        {
            // The interrupt is sent only while the worker is blocked, which covers the sleep
            // between passes; mainProcess catches ThreadInterruptedException there and ends its
            // loop.
            if (myThread != null && myThread.ThreadState == System.Threading.ThreadState.WaitSleepJoin)
            { // jeżeli jest w trakcie spania
                myThread.Interrupt();
                toLog("Wymuszenie zatrzymania...", Shareds.eMsgType.eDebug);
            }
            if (MyStatus == eStatus.WorkingFTP)
                toLog("Oczekiwanie na zakończenie obsługi FTP...");
            toLog("oczekiwanie na zatrzymanie wątku...", Shareds.eMsgType.eDebug);
            // Polls every 500 ms until the worker has really ended, so MyStatus becomes Stoped
            // only afterwards.
            if (myThread != null && myThread.IsAlive)
            {
                do
                {
                    Thread.Sleep(500);
                }
                while (myThread.ThreadState != System.Threading.ThreadState.Stopped);
            }
            // Clearing the settings makes the next Start reload the profile from the database.
            pSettings = null;
            toLog("Zatrzymany");
            MyStatus = eStatus.Stoped;
        }

        // status działania
        public enum eStatus { Stoped, Waiting, WorkingFTP, WorkingRPT, WorkingSQLJOB }
        // timer do wyzwalania
        private System.Timers.Timer myTimer;
        // ustawienia profilu
        private dtNL_MailsProfiles pSettings;
        // czy rozpoczęto przesyłanie pliku
        private bool pFileInProgress;
        /// <summary>
        /// Set by Stop, cleared by Start and read by mainProcess on the worker thread between
        /// stages.
        /// </summary>
        private bool stopInProgres;
        private NetworkCredential ftpCredentials;
        /// <summary>
        /// Kopiowanie plików z FTP w obu kierunkach
        /// </summary>
        private void copyFile()
        {
            // Declared outside the loops so the catch blocks can still reach the mail currently
            // being handled.
            dtNL_Mails[] rMails = null;
            dtNL_Mails rMail = null;
            dtSYFiles pFile = null;
            string rServerMailID = "";
            string rMailID = "";
            try
            {
                // A new client per pass, disposed when the pass ends; the upload and download
                // parts share this one connection.
                using (FtpClient client = new FtpClient())
                {
                    client.Host = pSettings.F_SMTPServer;
                    client.Credentials = ftpCredentials;
                    if (pSettings.F_SSL)
                    {
                        client.EncryptionMode = FtpEncryptionMode.Implicit;
                        client.ValidateCertificate += new FtpSslValidation(OnValidateCertificate);
                        client.DataConnectionEncryption = true;
                    }
                    else
                        client.EncryptionMode = FtpEncryptionMode.None;

                    // uruchomienie wysyłania
                    if (pSettings.F_SMTPEnabled)
                    {
                        // Connects here only when sending is enabled; the download part connects
                        // by itself if it is still disconnected.
                        client.Connect();
                        // getDataToSend returns null on a database error, which is treated like an
                        // empty batch.
                        rMails = getDataToSend();
                        if (rMails == null || rMails.Length == 0)
                        {
                            // pusta iteracja....
                        }
                        else
                        {
                            // If the upload directory is missing, the whole batch stays in status
                            // Nowy and is tried again on the next pass.
                            if (client.DirectoryExists(pSettings.F_POP3Server))
                            {
                                client.SetWorkingDirectory(pSettings.F_POP3Server);

                                // Always true here because the empty case was handled above.
                                if (rMails.Length > 0)
                                    toLog($"[copyFile] Pobrano {rMails.Length} z bazy", Shareds.eMsgType.eDebug);
                                for (int i = 0; i < rMails.Length; i++)
                                {
                                    rMail = rMails[i];
                                    try
                                    {
                                        // Any exception while handling this mail's attachments
                                        // goes to the catch below and counts as one failure for
                                        // the mail; files already uploaded stay on the server, and
                                        // a retry uploads them again under suffixed names.
                                        dtNL_MailsAttach[] FilesAtach = dtNL_MailsAttach.DB_GetByMailID(rMail.F_MailID);
                                        foreach (dtNL_MailsAttach aFile in FilesAtach)
                                        {
                                            pFile = dtSYFiles.DB_GetByID2(aFile.F_FileID2);
                                            // A missing file record is skipped without logging,
                                            // and the mail is still marked as processed.
                                            if (pFile != null)
                                            {
                                                // The target directory is F_POP3Server followed
                                                // directly by F_Subject with no separator added, for
                                                // example "/out/" plus "Invoice" gives
                                                // "/out/Invoice".
                                                toLog($"[copyFile] próba utworzenia lokalizacji pliku  {pSettings.F_POP3Server + rMail.F_Subject}", Shareds.eMsgType.eDebug);
                                                // Any error from creating the directory is only
                                                // logged; if the directory is unusable, the
                                                // following SetWorkingDirectory throws and the
                                                // mail's error handling takes over.
                                                try
                                                {
                                                    // utworzenie katalogu
                                                    client.CreateDirectory($"{pSettings.F_POP3Server + rMail.F_Subject}");
                                                }
                                                catch (Exception er)
                                                {
                                                    toLog($"[copyFile] błąd przy tworzeniu lokalizacji  {er.Message}", Shareds.eMsgType.eException);
                                                }
                                                client.SetWorkingDirectory($"{pSettings.F_POP3Server + rMail.F_Subject}");
                                                toLog($"[copyFile] rozpoczęcie zapisu pliku {pFile.F_FileName}", Shareds.eMsgType.eDebug);
                                                MemoryStream fs;
                                                // The stored bytes are first copied into a memory
                                                // stream, which is then read back in chunks.
                                                fs = new MemoryStream();
                                                fs.Write(pFile.F_img, 0, pFile.F_img.Length);
                                                string aFileName = pFile.F_FileName;
                                                // A name without a dot has an empty extension.
                                                string FileExtension = Path.GetExtension(pFile.F_FileName);
                                                string FileNameWithoutExtension = Path.GetFileNameWithoutExtension(pFile.F_FileName);
                                                // Picks a free name by suffixing: when report.pdf
                                                // exists, report_1.pdf is tried, then report_2.pdf,
                                                // until FileExists returns false.
                                                int I = 1;
                                                while (client.FileExists(aFileName))
                                                {
                                                    aFileName = $"{FileNameWithoutExtension}_{I}{FileExtension}";
                                                    I++;
                                                }
                                                // Plik docelowy
                                                using (System.IO.Stream dstStream = client.OpenWrite(aFileName))
                                                {
                                                    try
                                                    {
                                                        System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
                                                        byte[] buffer = new byte[8192];
                                                        byte[] imgArray = null;
                                                        int bytesRead;
                                                        long totalBytes = 0;
                                                        fs.Position = 0;
                                                        sw.Start();
                                                        // Reads in 8192-byte chunks, writes each to the FTP
                                                        // stream and appends it to imgArray, which is
                                                        // resized to totalBytes plus bytesRead. Example:
                                                        // 20000 bytes give chunks of 8192, 8192 and 3616,
                                                        // and the array grows to 8192, 16384 and 20000.
                                                        while ((bytesRead = fs.Read(buffer, 0, buffer.Length)) > 0)
                                                        {
                                                            // zwiększenie rozmiarów tablicy
                                                            System.Array.Resize(ref imgArray, int.Parse(totalBytes.ToString()) + bytesRead);
                                                            // na dysk
                                                            dstStream.Write(buffer, 0, bytesRead);
                                                            // do tablicy
                                                            System.Array.Copy(buffer, 0, imgArray, totalBytes, bytesRead);
                                                            totalBytes += bytesRead;
                                                        }
                                                        fs.Close();
                                                        sw.Stop();
                                                        try
                                                        {
                                                            // The rate divides by whole elapsed seconds; if
                                                            // building this message throws, for instance with an
                                                            // upload under one second where the long division by
                                                            // zero fails, the shorter message without timing is
                                                            // logged.
                                                            toLog($"[copyFile] plik {aFileName} zapisany w {sw.ElapsedMilliseconds / 1000.0:F} sekund, średni transfer {((totalBytes / sw.Elapsed.Seconds) / 1024.0):F} kb/s", Shareds.eMsgType.eInformation);
                                                        }
                                                        catch (Exception _)
                                                        {
                                                            toLog($"[copyFile] plik {aFileName} zapisany.", Shareds.eMsgType.eInformation);
                                                        }
                                                    }
                                                    finally
                                                    {
                                                        // Closes the FTP write stream explicitly; the
                                                        // enclosing using disposes it as well.
                                                        dstStream.Close();
                                                    }
                                                }
                                                // The stored path is host, upload directory, subject
                                                // and final file name joined with no separators
                                                // added.
                                                pFile.F_FilePath = pSettings.F_SMTPServer + pSettings.F_POP3Server + rMail.F_Subject + aFileName;
                                                pFile.DB_Update();

                                            }

                                        }
                                        // Reached only after all attachments succeeded; the status
                                        // change removes the mail from the Nowy batch read by
                                        // getDataToSend.
                                        rMail.F_Status = dtNL_Mails.Status.Przetworzony.ToString();
                                        rMail.F_SendDate = DateTime.Now;
                                        rMail.F_DeliveryReport = "";
                                        rMail.F_UPDDATE = DateTime.Now;
                                        rMail.DB_Update();
                                    }
                                    catch (Exception er)
                                    {
                                        // Example: ErrorCount 0 becomes 1 and then 2 while the
                                        // status stays Nowy; on the third failure 2 + 1 equals 3,
                                        // the status becomes Błąd and the mail is no longer
                                        // selected for sending.
                                        toLog("[copyFile_global] " + er.Message, Shareds.eMsgType.eException);
                                        // oznaczenie problemu
                                        if (rMail.F_ErrorCount + 1 == 3)
                                            rMail.F_Status = dtNL_Mails.Status.Błąd.ToString();
                                        rMail.F_ErrorCount++;
                                        rMail.F_ErrorMessage = er.Message;
                                        rMail.F_UPDDATE = DateTime.Now;
                                        // If this update throws, the exception leaves the mail
                                        // loop for the outer catch, so the rest of the batch and
                                        // the download part are skipped on this pass.
                                        rMail.DB_Update();
                                    }
                                }
                            }
                            else
                                toLog($"katalog do wysyłania [{pSettings.F_POP3Server}] nie istnieje",
                                    Shareds.eMsgType.eWarning);


                        }
                    } // koniec wysyłania
                    // uruchomienie pobierania
                    if (pSettings.F_POP3Enabled)
                    {
                        // Needed when sending is disabled or the upload part did not connect.
                        if (!client.IsConnected) client.Connect();
                        // Unlike the upload part, there is no existence check here; a missing
                        // directory throws into the outer catch and ends the pass.
                        client.SetWorkingDirectory(pSettings.F_FromEmail);
                        // The Modify and Size options ask the listing for the modification time
                        // and size that the import below uses.
                        foreach (var strFile in client.GetListing(client.GetWorkingDirectory(), FtpListOption.Modify | FtpListOption.Size))
                        {
                            switch (strFile.Type)
                            {
                                case FtpFileSystemObjectType.File:
                                    // TYLKO PLIKI
                                    rServerMailID = $"{strFile.Name}_{strFile.Modified.ToString().Replace(':', '_')}";
                                    // Both the active and the archive mail tables are searched, so
                                    // files whose mail was archived are not imported again.
                                    if (!isMailInDB(rServerMailID))
                                    {
                                        // tworzenie
                                        rMailID = Guid.NewGuid().ToString();
                                        string rFileID2 = rMailID + "_1";
                                        using (System.IO.Stream srcStream = client.OpenRead(strFile.FullName))
                                        {
                                            try
                                            {
                                                System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
                                                byte[] buffer = new byte[8192];
                                                byte[] imgArray = null;
                                                int bytesRead;
                                                long totalBytes = 0;
                                                sw.Start();
                                                Stream dstStream = new MemoryStream();
                                                toLog($"[downloadFile] begin <{strFile.FullName}> ", Shareds.eMsgType.eDebug);
                                                // Copies the download in 8192-byte chunks into a
                                                // memory stream and into imgArray, which becomes the
                                                // stored file content; for an empty file the loop
                                                // never runs and imgArray stays null.
                                                while ((bytesRead = srcStream.Read(buffer, 0, buffer.Length)) > 0)
                                                {
                                                    // zwiększenie rozmiarów tablicy
                                                    System.Array.Resize(ref imgArray, int.Parse(totalBytes.ToString()) + bytesRead);

                                                    dstStream.Write(buffer, 0, bytesRead);
                                                    // do tablicy
                                                    System.Array.Copy(buffer, 0, imgArray, totalBytes, bytesRead);
                                                    totalBytes += bytesRead;
                                                }

                                                dstStream.Close();
                                                sw.Stop();

                                                // Math.Max keeps the divisor at least one second,
                                                // and the rate is an integer count of kilobytes per
                                                // second.
                                                toLog($"[downloadFile] finished <{strFile.FullName}> w {sw.ElapsedMilliseconds / 1000.0:F} s, średni transfer {(totalBytes / Math.Max(1, sw.Elapsed.Seconds)) / 1024} kb/s", Shareds.eMsgType.eDebug);

                                                pFile = new dtSYFiles();
                                                // na razie 1P
                                                pFile.F_FileID2 = rFileID2;
                                                pFile.F_FileName = strFile.Name;
                                                // The listed size is cast to int for the file
                                                // record.
                                                pFile.F_FileSize = (int)strFile.Size;
                                                pFile.F_img = imgArray;
                                                pFile.F_TableName = "";
                                                pFile.F_Alt = "";
                                                pFile.F_ID = "";
                                                pFile.F_CreateDate = DateTime.Now;
                                                pFile.F_CREUSER = $"VC.{MyProfileID}";
                                                pFile.DB_Update2();
                                                toLog($"[downloadFile] saved <{strFile.FullName}> FileID2={rFileID2}", Shareds.eMsgType.eDebug);
                                            }
                                            catch (Exception er)
                                            {
                                                // The pass ends here, so the file stays on the
                                                // server and the next pass reads it again.
                                                toLog($"[downloadFile] błąd \n{er}");
                                                throw;
                                            }
                                            finally
                                            {
                                                srcStream.Close();
                                            }

                                        }
                                        // zawijanie
                                        dtNL_MailsAttach.DB_Update(rMailID, rFileID2);
                                        rMail = new dtNL_Mails();
                                        rMail.F_MailID = rMailID;
                                        rMail.F_ServerMailID = rServerMailID;
                                        rMail.F_Recipient = "";
                                        rMail.F_CC = "";
                                        rMail.F_BCC = "";
                                        rMail.F_Subject = strFile.Name;
                                        rMail.F_HtmlBody = "";
                                        // Status Odebrany keeps the imported mail out of the Nowy
                                        // batch, so it is not uploaded back.
                                        rMail.F_Status = dtNL_Mails.Status.Odebrany.ToString();
                                        rMail.F_ReplyTo = "";
                                        rMail.F_Options = "*1";
                                        rMail.F_isSMS = false;
                                        rMail.F_ErrorCount = 0;
                                        rMail.F_ErrorMessage = "";
                                        rMail.F_DeliveryReport = "";
                                        rMail.F_ProfileID = MyProfileID;
                                        rMail.F_CREDATE = DateTime.Now;
                                        rMail.F_CREUSER = "";
                                        rMail.F_UPDDATE = DateTime.Now;
                                        rMail.F_UPDUSER = "";
                                        rMail.F_DepartmentID = "";
                                        // The mail's send date is the server file's modification
                                        // time.
                                        rMail.F_SendDate = strFile.Modified;
                                        rMail.F_SendReport = "";
                                        try
                                        {
                                            rMail.DB_Update();
                                        }
                                        catch (Exception er)
                                        {
                                            toLog("[downloadFile.ex] " + er.Message, Shareds.eMsgType.eException);
                                            // The rethrow ends the pass before the delete below,
                                            // so the server file stays.
                                            throw;
                                        }
                                    } // pobranie do treści listu
                                    // The break leads to the delete step, which is also reached
                                    // for files already found in the database, so with F_LeaveMsg
                                    // off these are removed from the server too.
                                    break;
                                // continue skips the delete step, so directories and other listing
                                // entries are never removed.
                                case FtpFileSystemObjectType.Directory:
                                    // katalogi - nie przetwarzane
                                    continue;
                                default:
                                    continue;
                            }
                            // kasowanie po odebraniu
                            if (!pSettings.F_LeaveMsg)
                                client.DeleteFile(strFile.FullName);
                        }
                        // koniec pobierania - zamknięcie
                    }
                    // Reached only when no exception occurred; the using block disposes the client
                    // either way.
                    client.Disconnect();
                }
            }
            catch (Exception er)
            {
                // Any exception from the pass ends up here; mainProcess then carries on with the
                // SQLJOB stage and the sleep.
                Shareds.Error(er);
            }

        }

        // Walidacja certyfikatu 
        private void OnValidateCertificate(FtpClient control, FtpSslValidationEventArgs e)
        {
            // Accepts a certificate only when there are no policy errors; any error rejects it and
            // the connection attempt fails.
            if (e.PolicyErrors != System.Net.Security.SslPolicyErrors.None)
            {// tylko statusy nie OK
                // Locks on typeof(Shareds) like toLog does, so log writes from different profile
                // threads do not interleave.
                lock (typeof(Shareds))
                    Shareds.ToLog($"[{MyProfileID}] błąd certyfikatu... \n{e.PolicyErrors}", Shareds.eMsgType.eWarning);
                e.Accept = false;     // odrzucenie   
            }
            else
                e.Accept = true;
        }
        // czy jest wiadomość w kontenerze z ID z serwera
        private bool isMailInDB(string ServerMailID)
        {
            // The active table is checked first, then the archive.
            if (dtNL_Mails.DB_GetByServerID(ServerMailID, MyProfileID) != null)
                return true;

            if (dtNL_MailsArchive.DB_GetByServerID(ServerMailID, MyProfileID) != null)
                return true;

            return false;
        }
        // uruchomienie raportów
        private void genReports()
        {
            // A new Tools object is built on each call from the current settings.
            Tools aTools = new Tools(pSettings);
            aTools.genReports();
        }
        // uruchomienie SQLJOB
        private void runSQLJOB()
        {
            Tools aTools = new Tools(pSettings);
            aTools.runSQLJOB();
        }

        /// <summary>
        /// Logowanie
        /// </summary>
        /// <param name="vText"></param>
        private void toLog(string vText)
        {
            toLog(vText, Shareds.eMsgType.eInformation);
        }
        /// <summary>
        /// Logowanie
        /// </summary>
        /// <param name="vText"></param>
        private void toLog(string vText, Shareds.eMsgType MsgType)
        {
            // Each message is prefixed with the profile ID in brackets, and the same lock as in
            // OnValidateCertificate serializes the writes.
            lock (typeof(Shareds))
                Shareds.ToLog($"[{MyProfileID}] {vText}", MsgType);
        }

        // pobranie partii danych do przetworzenia - w razie problemu z pojedyńczym rekordem
        private dtNL_Mails[] getDataToSend()
        {
            // Any database exception gives null, which copyFile treats as nothing to send.
            try
            {
                dtNL_Mails.Status pStatus = dtNL_Mails.Status.Nowy;
                return dtNL_Mails.DB_GetByStatus(pStatus.ToString(), MyProfileID);
            }
            catch
            {
                return null;
            }
        }

        // główny proces w wątku
        private void mainProcess()
        {
            // Each pass runs reports, FTP and SQLJOB in that order, then sleeps; every stage after
            // the first is skipped once stopInProgres is set.
            bool ending = false;
            do
            {
                try
                {
                    // When a stop arrives during reports, ending becomes true, the later stages
                    // are skipped by their flag checks and the else branch below sets Stoped
                    // again.
                    if (pSettings.F_RPTEnabled)
                    {
                        MyStatus = eStatus.WorkingRPT;
                        genReports();
                        // przerwanie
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
                        // przerwanie
                        if (stopInProgres)
                        {
                            toLog("FTP zakończone");
                            MyStatus = eStatus.Stoped;
                            ending = true;
                        }
                    }
                    // SQLJOB
                    if (pSettings.F_EnabLeSQLJOB && !stopInProgres)
                    {
                        MyStatus = eStatus.WorkingSQLJOB;

                        runSQLJOB();
                        // przerwanie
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
                            // Sleeps for the profile interval; checkStop interrupts this sleep to
                            // end the worker without waiting out the interval.
                            Thread.Sleep(pSettings.IntervalInMilliseconds());
                        }
                        catch (ThreadInterruptedException _)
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
                catch (Exception er)
                {
                    // An exception from a stage skips the rest of the pass, including the sleep,
                    // so the next pass starts right away.
                    toLog($"błąd: {er.Message}", Shareds.eMsgType.eException);
                }
            }
            while (!ending);
        }
        // wątek
        private Thread myThread;

    }

}
