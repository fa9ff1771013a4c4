/*
 * Delivers a profile's queued rows as Firebase Cloud Messaging push notifications through
 * PushSharp's GCM broker, on a worker thread that sends a batch and then sleeps for the profile
 * interval. Each row is marked Sending and turned into a notification with JSON content, data,
 * priority and time to live. It is queued with its MailID as Tag and written back as Qued. The
 * broker's success and failure callbacks look the row up by that Tag and set Sent or Bad. Start,
 * Stop and checkStop work as in clsAddin: a stop flag, an interrupted sleep and a watcher that
 * polls until the thread ends.
 */
using Bramero.Messenger.Data;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PushSharp.Google;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

namespace Bramero.Messenger.Lib
{
    class clsFCMClient
    {
      
        public enum eStatus
        {
            Stoped, Waiting, WorkingFCM, WorkingSQLJOB
        }
        public string MyProfileID;
        public eStatus MyStatus;
        private dtNL_MailsProfiles pSettings;
        private bool stopInProgress = false;
        private System.Threading.Thread myThread;
        /// <summary>
        /// Created anew for each non-empty batch in sendFCM, with both callbacks attached, and
        /// stopped at the end of that batch.
        /// </summary>
        private GcmServiceBroker gcmBroker;
        private GcmConfiguration gcmConfig;

        /// <summary>
        /// The configuration is built once from the profile's F_UserName and F_Password and reused
        /// by every broker. The worker thread is created here but only Start runs it, and only once
        /// per instance.
        /// </summary>
        public clsFCMClient(dtNL_MailsProfiles rSettings)
        {
            pSettings = rSettings;
            MyProfileID = pSettings.F_ProfileID;
            gcmConfig = new GcmConfiguration(pSettings.F_UserName, pSettings.F_Password, null);
            // The send address comes from the setting VC.<ProfileID>/GcmUrl, by default the FCM service.
            gcmConfig.GcmUrl = (string)Shareds.getSetting("VC." + MyProfileID, "GcmUrl", "https://fcm.googleapis.com/fcm/send");
            myThread = new System.Threading.Thread(mainProcess);
            MyStatus = eStatus.Stoped;
        }

        internal void Start()
        {
            toLog(string.Format("Uruchamianie..."));
            MyStatus = eStatus.Waiting;
            stopInProgress = false;
            myThread.Start();
            toLog(string.Format("Uruchomiony."));
        }

        /// <summary>
        /// Returns immediately; checkStop does the interrupt and the waiting on its own thread.
        /// </summary>
        public void Stop()
        {
            toLog(string.Format("Zatrzymywanie..."));
            stopInProgress = true;
            Thread myStop = new Thread(checkStop);
            myStop.Start();
        }
        /// <summary>
        /// Przerwanie oczekiwania wątku i czekanie na jego zatrzymanie.
        /// </summary>
        private void checkStop()
        {
            // Interrupts only a blocked worker, as in its interval sleep, where the exception ends
            // the loop; a worker busy in sendFCM is not interrupted and exits at its next
            // stopInProgress check.
            if (myThread != null && myThread.ThreadState == ThreadState.WaitSleepJoin)
            {
                myThread.Interrupt();
                toLog(string.Format("Wymuszenie zatrzymania..."), Shareds.eMsgType.eDebug);
            }
            
            
            if (MyStatus == eStatus.WorkingFCM)
            {
                toLog(string.Format("Oczekiwanie na zakończenie obsługi Firebase Cloud Messaging ..."));
            }

            toLog(string.Format("oczekiwanie na zatrzymanie wątku..."), Shareds.eMsgType.eDebug);
            // Polls every 500 ms without a time limit until the worker thread has finished.
            if (myThread != null && myThread.ThreadState != ThreadState.Stopped)
            {
                do
                {
                    System.Threading.Thread.Sleep(500);
                }
                while (myThread.ThreadState != ThreadState.Stopped);
            }

            toLog(string.Format("Zatrzymany"));
            MyStatus = eStatus.Stoped;

        }

        /// <summary>
        /// Works on one batch, handling each row on its own. Rows that cannot be built are counted
        /// as failures, and the rest wait in the broker until the Start and Stop at the end deliver
        /// them. The final Sent or Bad of a queued row is set by the handlers, not here.
        /// </summary>
        private void sendFCM()
        {
            dtNL_Mails[] aToSend = null;
            dtNL_Mails aTemp = null;
            try
            {
                aToSend = getDataToSend();
                if (aToSend != null && aToSend.Length != 0)
                {
                    toLog("[sendFCM] Pobrano " + aToSend.Length.ToString() + " z bazy", Shareds.eMsgType.eDebug);

                    //wysyłanie powiadomień
                    gcmBroker = new GcmServiceBroker(gcmConfig);
                    gcmBroker.OnNotificationFailed += GcmBroker_OnNotificationFailed;
                    gcmBroker.OnNotificationSucceeded += GcmBroker_OnNotificationSucceeded;
                    int ttl = 0;
                    for (int i = 0; i < aToSend.Length; i++)
                    {
                        aTemp = aToSend[i];
                        ttl = 0;
                        try
                        {
                            //ustawienie statusu na zajęty przez t raportowanie.
                            aTemp.F_Status = dtNL_Mails.Status.Sending.ToString();
                            aTemp.F_UPDDATE = System.DateTime.Now;
                            aTemp.DB_Update();
                            GcmNotificationPriority priority;
                            // A missing priority counts as HIGH, and the comparison ignores case,
                            // so high maps to High and anything else, e.g. low, to Normal.
                            if (aTemp.F_Priority == null) aTemp.F_Priority = "HIGH";
                            if (aTemp.F_Priority.ToUpper() == "HIGH")
                            {
                                priority = GcmNotificationPriority.High;
                            }
                            else
                            {
                                priority = GcmNotificationPriority.Normal;
                            }
                            //odbiorcy
                            var registrationIds = aTemp.F_Recipient.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                            // Recipients are F_Recipient split on semicolons with empty parts
                            // dropped, e.g. a;;b; gives a and b; a null F_Recipient throws and
                            // takes the failure path.
                            List<string> To = new List<string>();
                            foreach (string x in registrationIds)
                            {
                                To.Add(x);
                            }
                            JObject notification;
                            // When the row is flagged as SMS and F_Source contains the text title,
                            // F_Source is used as ready notification JSON. JObject.Parse throws on
                            // anything that is not a JSON object, which counts as a failure for
                            // the row.
                            if (aTemp.F_isSMS && aTemp.F_Source != null && aTemp.F_Source.Contains("title"))
                            {
                                notification = JObject.Parse(aTemp.F_Source);
                            }
                            else
                            {
                                //zawartość
                                StringBuilder body = new StringBuilder("{");
                                // JsonConvert.ToString quotes and escapes subject and body, so a
                                // subject He said "hi" is written as "He said \"hi\""; null
                                // becomes an empty string. The built JSON is also kept in
                                // F_Source.
                                body.Append("\"title\" : ").Append(JsonConvert.ToString(aTemp.F_Subject ?? "")).Append(",");
                                body.Append("\"icon\" : \"").Append("default").Append("\",");
                                body.Append("\"sound\" : \"").Append("default").Append("\",");
                                body.Append("\"color\" : \"").Append("#ff0000").Append("\",");
                                if (aTemp.F_ReplyTo != null)
                                {
                                    // F_ReplyTo becomes the badge count only when it parses as an
                                    // integer, and is then written as a JSON string, e.g. 5 gives
                                    // "badge" : "5"; other text leaves the badge out.
                                    int nBadge = 0;
                                    if (Int32.TryParse(aTemp.F_ReplyTo, out nBadge))
                                    {
                                        body.Append("\"badge\" : \"").Append(nBadge).Append("\",");
                                    }
                                }
                                body.Append("\"body\" : ").Append(JsonConvert.ToString(aTemp.F_HtmlBody ?? ""));
                                body.Append("}");
                                aTemp.F_Source = body.ToString();
                                notification = JObject.Parse(body.ToString());
                            }
                            //dane
                            JObject data;
                            // F_Options must hold a JSON object to become the data payload:
                            // invalid JSON sends the row to the failure path, and null sends no
                            // data.
                            if (aTemp.F_Options != null)
                                data = JObject.Parse(aTemp.F_Options);
                            else
                                data = null;
                            //czas życia wiadomości
                            if (aTemp.F_ExpireDate != DateTime.MinValue)
                            {
                                // TTL is the seconds from now until F_ExpireDate, rounded by
                                // Convert.ToInt32, e.g. an expiry one hour ahead gives 3600. It is
                                // capped at 2419200 s (28 days), and an unset date (MinValue) gets
                                // the full 28 days.
                                ttl = Convert.ToInt32((aTemp.F_ExpireDate - DateTime.Now).TotalSeconds);
                                if (ttl > 2419200)
                                {
                                    ttl = 2419200; //4 tygodnie
                                }
                            }
                            else
                            {
                                ttl = 2419200;
                            }
                            //wysyłka
                            if (To.Count == 1)
                            {
                                // A single recipient is addressed through To and several through
                                // RegistrationIds; Tag carries the MailID the callbacks use to
                                // find the row.
                                gcmBroker.QueueNotification(new GcmNotification
                                {
                                    To = To[0],
                                    Data = data, //zw   ykle w Dokumentacji pod notification.
                                    Priority = priority,
                                    TimeToLive = ttl, //czas życia wiadomosci na serwerze gcm w sekundach
                                    Tag = aTemp.F_MailID, //MailID
                                    Notification = notification
                                });
                            }
                            else
                            {
                                gcmBroker.QueueNotification(new GcmNotification
                                {
                                    RegistrationIds = To,
                                    Data = data, //zw   ykle w Dokumentacji pod notification.
                                    Priority = priority,
                                    TimeToLive = ttl, //czas życia wiadomosci na serwerze gcm w sekundach
                                    Tag = aTemp.F_MailID, //MailID
                                    Notification = notification
                                });
                            }
                        }
                        catch (Exception e)
                        {
                            // The limit is tested before the increment. A row with F_ErrorCount 2
                            // that fails again gives 2 + 1 == 3, so it becomes Bad and the count
                            // becomes 3. With fewer failures the row is still Sending, and the
                            // finally block returns it to Qued for the next pass.
                            toLog($@"[sendFCM_global] {e.Message}", Shareds.eMsgType.eException);
                            if (aTemp.F_ErrorCount + 1 == 3)
                                aTemp.F_Status = dtNL_Mails.Status.Bad.ToString();
                            aTemp.F_ErrorCount += 1;
                            aTemp.F_ErrorMessage = e.Message;
                            aTemp.F_UPDDATE = System.DateTime.Now;
                            aTemp.DB_Update();
                        }
                        finally
                        {
                            // Reached for every row, whether it was queued or failed. Only rows
                            // still Sending are reset, so a row just made Bad keeps that status.
                            if (aTemp.F_Status == dtNL_Mails.Status.Sending.ToString())
                            {
                                aTemp.F_Status = dtNL_Mails.Status.Qued.ToString();
                                aTemp.F_UPDDATE = System.DateTime.Now;
                                aTemp.DB_Update();
                            }
                        }
                    }
                    // The broker starts sending only after the whole batch has been queued and
                    // written back as Qued above, so the callbacks' Sent or Bad is the last write;
                    // Stop waits until every notification has been sent and reported.
                    gcmBroker.Start();
                    gcmBroker.Stop();
                    aTemp = null;
                }
            }
            catch (Exception e)
            {
                // Errors outside the per-row handling, such as reading the batch or running the
                // broker, are reported without changing any row status here.
                Shareds.Error(e);
            }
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
        private void toLog(string vText, Shareds.eMsgType MsgType)
        {
            lock (typeof(Shareds))
            {
                Shareds.ToLog(string.Format("[{0}] {1}", MyProfileID, vText), MsgType);
            }
        }

        private dtNL_Mails[] getDataToSend()
        {
            return getDataToSend(MyProfileID);
        }
        private dtNL_Mails[] getDataToSend(string vProfileID)
        {
            // An exception is logged and null returned, which sendFCM treats as an empty batch.
            try
            {
                dtNL_Mails.Status aStatus = dtNL_Mails.Status.Qued;
                return dtNL_Mails.DB_GetByStatus(aStatus.ToString(), vProfileID);
            }
            catch (Exception e)
            {
                toLog($@"getDataToSend - Błąd: {e.Message}", Shareds.eMsgType.eException);
            }
            return null;
        }
        private dtNL_Mails[] getDataToConfirm(string vProfileID)
        {
            try
            {
                dtNL_Mails.Status aStatus = dtNL_Mails.Status.ToConfirm;
                return dtNL_Mails.DB_GetByStatus(aStatus.ToString(), vProfileID);
            }
            catch (Exception e)
            {
                toLog($@"getDataToConfirm - Błąd: {e.Message}", Shareds.eMsgType.eException);
            }
            return null;
        }

        /// <summary>
        /// Unlike clsAddin, an exception inside a pass sets Stoped and ends the loop instead of
        /// starting another pass; an interrupted sleep ends it the same way.
        /// </summary>
        private void mainProcess()
        {
            try
            {
                bool exitLoop = false;

                #region petla glowna
                do
                {
                    try
                    {
                        if (!stopInProgress)
                        {
                            MyStatus = eStatus.WorkingFCM;
                            sendFCM();
                            if (stopInProgress)
                            {
                                toLog(string.Format("Firebase Cloud Messaging zakończone"));
                                MyStatus = eStatus.Stoped;
                                exitLoop = true;
                            }
                        }

                        if (!stopInProgress)
                        {
                            try
                            {
                                MyStatus = eStatus.Waiting;
                                System.Threading.Thread.Sleep(pSettings.IntervalInMilliseconds());
                            }
                            catch (ThreadInterruptedException e)
                            {
                                toLog(string.Format("wątek przerwany"), Shareds.eMsgType.eDebug);
                                MyStatus = eStatus.Stoped;
                                exitLoop = true;
                            }
                        }
                        else
                        {
                            MyStatus = eStatus.Stoped;
                            exitLoop = true;
                        }
                    }
                    catch (Exception e)
                    {
                        toLog($"[mainProcess.loop] błąd: {e}", Shareds.eMsgType.eException);
                        toLog(string.Format("wątek przerwany"), Shareds.eMsgType.eDebug);
                        MyStatus = eStatus.Stoped;
                        exitLoop = true;
                    }
                } while (!exitLoop);
                #endregion
            }
            catch(Exception e)
            {
                toLog($"[mainProcess] błąd: {e.Message}", Shareds.eMsgType.eException);
            }
        }

        private void GcmBroker_OnNotificationSucceeded(GcmNotification notification)
        {
            dtNL_Mails toUpdate = null;
            // Tag holds the MailID set when queuing; a row no longer found is not updated, only
            // logged.
            if (notification.Tag != null)
            {
                toUpdate = dtNL_Mails.DB_GetByID(notification.Tag.ToString());
                if (toUpdate != null)
                {
                    toUpdate.F_Status = dtNL_Mails.Status.Sent.ToString();
                    toUpdate.F_SendDate = System.DateTime.Now;
                    toUpdate.F_DeliveryReport = "";
                    toUpdate.F_UPDDATE = System.DateTime.Now;
                    toUpdate.DB_Update();
                }
            }
            // The success log is written only when Shareds.MySettings.Debug is above zero, while
            // the failure log is always written.
            if (Shareds.MySettings.Debug > 0)
            {
                toLog(string.Format("[sendFCM] Wysłanie udane. MailID = {0}", notification.Tag), Shareds.eMsgType.eDebug);
            }
            
        }

        private void GcmBroker_OnNotificationFailed(GcmNotification notification, AggregateException exception)
        {
            // A failed notification makes the row Bad at once, with the exception message in
            // F_DeliveryReport. Since only Qued rows are read, it is not sent again, unlike rows
            // that fail in sendFCM below the limit.
            dtNL_Mails toUpdate = null;
            if (notification.Tag != null)
            {
                toUpdate = dtNL_Mails.DB_GetByID(notification.Tag.ToString());
            }
            if (toUpdate != null)
            {
                toUpdate.F_Status = dtNL_Mails.Status.Bad.ToString();
                toUpdate.F_DeliveryReport = exception.Message;
                toUpdate.F_UPDDATE = System.DateTime.Now;
                toUpdate.DB_Update();
            }

            toLog(string.Format("[sendFCM] Wysłanie nieudane. MailID = {0}", notification.Tag), Shareds.eMsgType.eDebug);
        }

    }
}
