/*
 * Runs a background worker for one profile. It reads mails in WAITING status, treats each subject
 * as an SNMP GET, SET or WALK command and each body as the target and variable list, sends the
 * request, and stores the result on the mail. The thread running mainProcess is created once in
 * the constructor and started by Start. Each cycle runs the SNMP pass, then the SQL job step when
 * F_EnabLeSQLJOB is set, then sleeps for the profile interval. Stop sets stopInProgres and leaves
 * the wait to checkStop, which interrupts the sleep and polls the thread until it stops.
 */
using System;
using Lextm.SharpSnmpLib;
using System.Net;
using System.Threading;
using Lextm.SharpSnmpLib.Messaging;
using System.Collections.Generic;
using Lextm.SharpSnmpLib.Security;
using Bramero.Messenger.Data;

namespace Bramero.Messenger.Lib
{
    internal class clsSNMPClient
    {
        /// <summary>
        /// Worker stage set by mainProcess before each step. checkStop uses only WorkingSNMP, to
        /// log that a pass is still being waited for.
        /// </summary>
        public enum eStatus
        {
            Stoped = 0,
            Waiting = 1,
            WorkingSNMP = 2,
            WorkingSQLJOB = 3,
        }

        public string MyProfileID;
        public eStatus MyStatus = eStatus.Stoped;

        /// <summary>
        /// Profile settings, which also supply the fallback target: F_SMTPServer as the IP address,
        /// F_UserName as the community and F_SMTPPort as the port.
        /// </summary>
        dtNL_MailsProfiles pSettings;

        System.Timers.Timer myTimer;

        /// <summary>
        /// Set by Stop and cleared by Start. The worker reads it between steps and in its loop
        /// condition.
        /// </summary>
        bool stopInProgres;

        /// <summary>
        /// Created once in the constructor; Start calls Start on this same instance.
        /// </summary>
        Thread myThread;

        public clsSNMPClient(dtNL_MailsProfiles rSettings)
        {
            pSettings = rSettings;
            MyProfileID = pSettings.F_ProfileID;
            myThread = new Thread(mainProcess);
            MyStatus = eStatus.Stoped;
        }

        /// <summary>
        /// No settings or connection check is made before starting; the status is set to Waiting
        /// and the worker starts at once.
        /// </summary>
        internal void Start()
        {
            toLog(string.Format("[{0}] Uruchamianie...", MyProfileID));

            MyStatus = eStatus.Waiting;
            stopInProgres = false;
            myThread.Start();

            toLog(string.Format("[{0}] Uruchomiony.", MyProfileID));
        }

        /// <summary>
        /// Returns at once and leaves the wait for the worker to checkStop on its own thread.
        /// </summary>
        public void Stop()
        {
            toLog(string.Format("[{0}] Zatrzymywanie...", MyProfileID));
            stopInProgres = true;
            Thread thread = new Thread(checkStop);
            thread.Start();
        }

        private void checkStop()
        {
            // Interrupts only a blocked worker, normally in the interval sleep, where the
            // resulting ThreadInterruptedException ends mainProcess.
            if (myThread != null && myThread.ThreadState == System.Threading.ThreadState.WaitSleepJoin)
            {
                myThread.Interrupt();
                toLog(string.Format("[{0}] Wymuszenie zatrzymania...", MyProfileID), Shareds.eMsgType.eDebug);
            }

            if (MyStatus == eStatus.WorkingSNMP)
            {
                toLog(string.Format("[{0}] Oczekiwanie na zakończenie obsługi SNMP...", MyProfileID));
            }

            toLog(string.Format("[{0}] oczekiwanie na zatrzymanie wątku...", MyProfileID), Shareds.eMsgType.eDebug);
            // Polls every 500 ms until the worker thread reports Stopped, then marks the client as
            // stopped.
            if (myThread != null && myThread.ThreadState != System.Threading.ThreadState.Stopped)
            {
                do
                {
                    Thread.Sleep(500);
                } while (myThread.ThreadState != System.Threading.ThreadState.Stopped);
            }
            
            toLog(string.Format("[{0}] Zatrzymany", MyProfileID));
            MyStatus = eStatus.Stoped;
        }

        /// <summary>
        /// One pass over this profile's WAITING mails. For each mail the body is parsed, missing
        /// target parts are filled from the profile, the request is sent, and the mail is saved as
        /// SENT_SNMP with the results in F_DeliveryReport. An exception for one mail is counted on
        /// that mail and the loop goes on. A failure outside that handling goes to Shareds.Error.
        /// </summary>
        void runSNMP()
        {
            dtNL_Mails[] pDT = null;
            dtNL_Mails dsSMS = null;
            // Timeout in milliseconds passed to each Get, Set and BulkWalk call.
            int _timeout = 60000;
            try
            {
                pDT = getDataToSend();
                if (pDT != null)
                {
                   
                    if (pDT.Length > 0) toLog("[" + MyProfileID + ".sendMails] Pobrano " + pDT.Length + " z bazy", Shareds.eMsgType.eDebug);

                    for (int i = 0; i < pDT.Length; i++)
                    {
                        dsSMS = pDT[i];

                        try
                        {
                            IPAddress _ip;
                            string _community;
                            int _port;
                            string[] _lines;
                            List<Variable> variables;

                            // The subject is matched case-insensitively. A null subject throws
                            // here and is counted as an error on the mail.
                            switch (dsSMS.F_Subject.ToUpper())
                            {
                                case "SNMP:WALK":
                                case "SNMP:GET":
                                case "SNMP:SET":
                                    _ip = null;
                                    _community = null;
                                    _port = 0;
                                    // Splits on CR and LF as separate characters and removes empty
                                    // entries. CRLF, LF and CR line endings all give one entry per
                                    // line, and blank lines are dropped.
                                    _lines = dsSMS.F_HtmlBody.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                    variables = new List<Variable>();
                                    //uzupełnianie związanych z podłączeniem
                                    for (int i1 = 0; i1 < _lines.Length; i1++)
                                    {
                                        // The IP=, COM= and PORT= prefixes are case-sensitive and
                                        // override the profile values; the COM= value is taken
                                        // untrimmed. A malformed IP= value is logged and leaves
                                        // _ip null, because TryParse sets it to null on failure,
                                        // so the profile address is used. A non-numeric PORT=
                                        // value throws and counts an error.
                                        if (_lines[i1].StartsWith("IP="))
                                        {
                                            if (!IPAddress.TryParse(_lines[i1].Substring(3).Trim(), out _ip))
                                            {
                                                toLog(string.Format("[{0}] niepoprawny adres IP <{1}> w wiadomości {2}", MyProfileID, _lines[i1].Substring(3), dsSMS.F_MailID), Shareds.eMsgType.eWarning);
                                            }
                                        }
                                        else if (_lines[i1].StartsWith("COM=")) _community = _lines[i1].Substring(4);
                                        else if (_lines[i1].StartsWith("PORT=")) _port = Convert.ToInt32(_lines[i1].Substring(5).Trim());
                                        else if (dsSMS.F_Subject.ToUpper() == "SNMP:GET" || dsSMS.F_Subject.ToUpper() == "SNMP:WALK")
                                        //dodanie zmiennje do listy podczas "GET" albo "WALK"
                                        //OID jako string, jak jest błędne to zgłasza blad
                                        {
                                            // For GET and WALK every other line is an OID. A
                                            // malformed OID throws from the ObjectIdentifier
                                            // constructor and counts an error on the mail.
                                            Variable _variable = new Variable(new ObjectIdentifier(_lines[i1]));
                                            variables.Add(_variable);
                                        }
                                        else //dodanie zmiennej do listy
                                        {
                                            ISnmpData _setValue=null;
                                            bool parOK = true;
                                            string[] _setArray;
                                            // A SET line is split on spaces into OID, type letter
                                            // and value. For example, "1.3.6.1.2.1.1.5.0 s host1"
                                            // gives three fields and an OctetString "host1". Type
                                            // n needs exactly two fields, as in "1.3.6.1.2.1.1.5.0
                                            // n". Any other field count, including a value that
                                            // contains spaces, is logged and that line is skipped.
                                            _setArray = _lines[i1].Split(new char[] {' '}, StringSplitOptions.RemoveEmptyEntries);
                                            //linia do ustawienia musi mieć dokladnie 3 pola lub gdy typ ustawiony to tylko 2
                                            //(jeżeli podane 2 a nie jest to typ "n" to traktowane jako błąd związany z zmienną)
                                            if ((_setArray.Length == 3 && _setArray[1] != "n") || (_setArray.Length == 2 && _setArray[1] == "n"))
                                            {
                                               
                                                // Letters map to SNMP types: i Integer32, u Gauge32,
                                                // t TimeTicks, a IP, o ObjectIdentifier, s text
                                                // OctetString, x and d OctetString from
                                                // ByteTool.Convert and ByteTool.ConvertDecimal, n
                                                // Null. A value that does not parse for its type
                                                // throws and counts an error on the mail. An unknown
                                                // letter is logged and only that line is skipped.
                                                switch (_setArray[1].ToLower())
                                                {
                                                    case "i":_setValue = new Integer32(Int32.Parse(_setArray[2])); break;
                                                    case "u":_setValue = new Gauge32(UInt32.Parse(_setArray[2])); break;
                                                    case "t":_setValue = new TimeTicks(UInt32.Parse(_setArray[2])); break;
                                                    case "a":_setValue = new IP(IPAddress.Parse(_setArray[2])); break;
                                                    case "o":_setValue = new ObjectIdentifier(_setArray[2]); break;
                                                    case "x":_setValue = new OctetString(ByteTool.Convert(_setArray[2])); break;
                                                    case "s":_setValue = new OctetString(_setArray[2]); break;
                                                    case "d":_setValue = new OctetString(ByteTool.ConvertDecimal(_setArray[2])); break;
                                                    case "n":_setValue = new Null(); break;
                                                    default:parOK = false;
                                                        toLog(string.Format("[{0}] niepoprawny typ danych <{1}> w wiadomości {2}", MyProfileID, _setArray[1], dsSMS.F_MailID), Shareds.eMsgType.eWarning);
                                                        break;
                                                }
                                                if (parOK)
                                                {
                                                    Variable _variable = new Variable(new ObjectIdentifier(_setArray[0]), _setValue);
                                                    variables.Add(_variable);
                                                }
                                            }
                                            else
                                            {
                                                toLog(string.Format("[{0}] niepoprawne parametry <{1}> w wiadomości {2}", MyProfileID, _lines[i1], dsSMS.F_MailID), Shareds.eMsgType.eWarning); 
                                            }

                                        }
                                    }
                                    //sprawdzenie czy jest adres i odczyt ze struktury głównej
                                    if (_ip == null)
                                    {
                                        // An address from the body takes priority. Otherwise
                                        // F_SMTPServer must be an IP literal, since no name lookup
                                        // is done; anything else raises an ArgumentException that
                                        // counts as an error on the mail.
                                        if (!IPAddress.TryParse(pSettings.F_SMTPServer, out _ip))
                                        {
                                            toLog(string.Format("[{0}] niepoprawny adres IP w ustawieniach profilu <{1}>", MyProfileID, pSettings.F_SMTPServer), Shareds.eMsgType.eWarning);
                                            throw new ArgumentException(string.Format("niepoprawny adres IP w ustawieniach profilu <{0}>", pSettings.F_SMTPServer));
                                        }
                                    }
                                    if (_community == null)
                                    {
                                        _community = pSettings.F_UserName;
                                    }
                                    // A PORT= value of 0 also falls back to the profile port.
                                    if (_port == 0)
                                    {
                                        _port = pSettings.F_SMTPPort;
                                    }
                                    IPEndPoint _destination = new IPEndPoint(_ip, _port);

                                    IList<Variable> _result = new List<Variable>();
                                    // Starts as null. If no variables come back it stays null and
                                    // is stored that way as the delivery report; otherwise each
                                    // value is appended with a line break.
                                    string _returnHTML = null;

                                    if (dsSMS.F_Subject.ToUpper() == "SNMP:GET")
                                    {
                                        // SNMP v2c GET of all listed OIDs in one request; each
                                        // returned value goes on its own line of the report.
                                        _result = Lextm.SharpSnmpLib.Messaging.Messenger.Get(VersionCode.V2, _destination, new OctetString(_community), variables, _timeout);
                                        for (int i1 = 0; i1 < _result.Count; i1++)
                                        {
                                            _returnHTML = _returnHTML + _result[i1].Data + Environment.NewLine;
                                            toLog(string.Format("[{0}.runSNMP] GET <{1} {2}>", MyProfileID, _result[i1], _result[i1].Data.TypeCode.ToString()), Shareds.eMsgType.eDebug);
                                        }
                                    }
                                    else if (dsSMS.F_Subject.ToUpper() == "SNMP:SET")
                                    {
                                        
                                        // Sends all parsed variables in one SET request; the
                                        // report lists the values the agent returns.
                                        _result = Lextm.SharpSnmpLib.Messaging.Messenger.Set(VersionCode.V2, _destination, new OctetString(_community), variables, _timeout);
                                        for (int i1 = 0; i1 < _result.Count; i1++)
                                        {
                                            _returnHTML = _returnHTML + _result[i1].Data + Environment.NewLine;
                                            toLog(string.Format("[{0}.runSNMP] SET <{1}>", MyProfileID, _result[i1]), Shareds.eMsgType.eDebug);
                                        }
                                    }
                                    else //WALK
                                    {
                                        // WALK uses only the first listed OID; with no OID lines,
                                        // variables[0] throws and the mail counts an error.
                                        // BulkWalk fills _result, asking for 10 repetitions per
                                        // request and staying within that subtree.
                                        ObjectIdentifier _oi = new ObjectIdentifier(variables[0].Id.ToString());
                                        Lextm.SharpSnmpLib.Messaging.Messenger.BulkWalk(VersionCode.V2, _destination, new OctetString(_community), _oi, _result, _timeout, 10, WalkMode.WithinSubtree, null, null);

                                        for (int i1 = 0; i1 < _result.Count; i1++)
                                        {
                                            // Each walked entry is written as "OID=id,
                                            // Value=value" on its own line.
                                            _returnHTML = _returnHTML + "OID=" + _result[i1].Id + ", Value=" + _result[i1].Data + Environment.NewLine;
                                            toLog(string.Format("[{0}.runSNMP] WALK <{1}>", MyProfileID, _result[i1]), Shareds.eMsgType.eDebug);
                                        }

                                        

                                    }
                                    // Reached only after the request succeeded. The mail then
                                    // leaves WAITING and is not fetched again.
                                    dsSMS.F_Status = dtNL_Mails.Status.SENT_SNMP.ToString();
                                    dsSMS.F_SendDate = DateTime.Now;
                                    dsSMS.F_DeliveryReport = _returnHTML;
                                    dsSMS.F_UPDDATE = DateTime.Now;
                                    dsSMS.DB_Update();
                                    break;
                                // An unsupported subject is only logged, so the mail stays WAITING
                                // and is logged again on every pass.
                                default:
                                    toLog(string.Format("[{0}.runSNMP] nieobsługiwane polecenie <{1}>", MyProfileID, dsSMS.F_Subject), Shareds.eMsgType.eWarning);
                                    break;
                            }

                        }
                        catch (Exception vEx)
                        {
                            toLog(string.Format("[{0}.runSNMP]_global] {1}", MyProfileID, vEx.Message), Shareds.eMsgType.eException);

                            // The error count before this failure decides rejection: 2 becomes 3
                            // with status REJECT. With 0 or 1 the status stays WAITING, so the
                            // mail is retried on the next pass.
                            if (dsSMS.F_ErrorCount + 1 == 3)
                                dsSMS.F_Status = dtNL_Mails.Status.REJECT.ToString();
                            dsSMS.F_ErrorCount = dsSMS.F_ErrorCount + 1;
                            dsSMS.F_ErrorMessage = vEx.Message;
                            dsSMS.F_UPDDATE = DateTime.Now;
                            dsSMS.DB_Update();
                        }
                    }
                    dsSMS = null;
                }
            }
            catch (Exception vEx)
            {
                // Reached for failures outside the per-mail handling, such as an exception while
                // saving a mail's error state.
                Shareds.Error(vEx);
            }
        }

        /// <summary>
        /// A new Tools instance is built from the current settings on every cycle.
        /// </summary>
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
            // Serialises logging by locking on the Shareds type. Callers add the profile ID to the
            // text themselves, and an exception from Shareds.ToLog reaches the caller.
            lock (typeof(Shareds))
            {
                Shareds.ToLog(vText, MsgType);
            }
        }

        /// <summary>
        /// pobiera dane do wysłania
        /// </summary>
        /// <returns></returns>
        dtNL_Mails[] getDataToSend()
        {
            // Uses MyProfileID, which the constructor copies from pSettings.F_ProfileID.
            return getDataToSend(MyProfileID);
        }

        /// <summary>
        /// Returns the WAITING mails of the given profile, or null after logging when the query
        /// throws. runSNMP then does nothing for that pass.
        /// </summary>
        dtNL_Mails[] getDataToSend(string vProfileID)
        {
            try
            {
                return dtNL_Mails.DB_GetByStatus(dtNL_Mails.Status.WAITING.ToString(), vProfileID);
            }
            catch (Exception vEx)
            {
                toLog(string.Format("[{0}] getDataToSend - Błąd: {1}", MyProfileID, vEx.Message), Shareds.eMsgType.eException);
                return null;
            }
        }

        /// <summary>
        /// Same query for mails in SENT_eMAIL status, with the same null-on-error handling.
        /// </summary>
        dtNL_Mails[] getDataToConfirm(string vProfileID)
        {
            try
            {
                return dtNL_Mails.DB_GetByStatus(dtNL_Mails.Status.SENT_eMAIL.ToString(), vProfileID);
            }
            catch (Exception vEx)
            {
                toLog(string.Format("[{0}] getDataToConfirm - Błąd: {1}", MyProfileID, vEx.Message), Shareds.eMsgType.eException);
                return null;
            }
        }

		/// <summary>
		/// metoda wykonywana cyklicznie za pomocą Timera. Do obsługi SNMP
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        [Obsolete("Używać wątka mainProcess!")]
        void myTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Timer-driven form of the SNMP step. The timer is disabled while working so ticks
            // cannot overlap, and afterwards it is re-enabled with the interval read again from
            // the settings. Once a stop has been seen, the handler returns with the timer left
            // disabled.
            toLog(string.Format("[{0}] myTimer_Elapsed", MyProfileID), Shareds.eMsgType.eDebug);
            myTimer.Enabled = false;

            try
            {
                MyStatus = eStatus.WorkingSNMP;
                runSNMP();
                if (stopInProgres)
                {
                    toLog(string.Format("[{0}] SNMP zakończone", MyProfileID));
                    MyStatus = eStatus.Stoped;
                    return;
                }
            }
            catch (Exception vEx)
            {
                toLog(string.Format("[{0}] myTimer_Elapsed - Błąd: {1}", MyProfileID, vEx.Message), Shareds.eMsgType.eException);
            }

            myTimer.Interval = pSettings.IntervalInMilliseconds();
            myTimer.Enabled = true;
            MyStatus = eStatus.Waiting;
        }

        /// <summary>
        /// watek do wysyłania wiadmości, potwierdzeń i raportów
        /// </summary>
        void mainProcess()
        {
            // Ends the loop together with stopInProgres, which the loop condition also tests, so
            // the worker exits after the cycle in which the flag was set.
            bool ending = false;

            do
            {
                try
                {
                    if (!stopInProgres)
                    {
                        MyStatus = eStatus.WorkingSNMP;
                        runSNMP();
                        if (stopInProgres)
                        {
                            toLog(string.Format("[{0}] SNMP zakończone", MyProfileID));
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
                            toLog(string.Format("[{0}] SQLJOB zakończone", MyProfileID));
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
                            toLog(string.Format("[{0}] wątek przerwany", MyProfileID), Shareds.eMsgType.eDebug);
                            MyStatus = eStatus.Stoped;
                            ending = true;
                        }
                    }
                }
                catch (Exception vEx)
                {
                    // An exception is logged, and unless the stop flag is set the next cycle
                    // starts without sleeping.
                    toLog(string.Format("[{0}] błąd: {1}", MyProfileID, vEx.Message), Shareds.eMsgType.eException);
                }
            } while (!ending && !stopInProgres);
        }
    }
}
