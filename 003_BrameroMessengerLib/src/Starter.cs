/*
 * Starts one client per active profile of this machine and answers log requests that arrive as
 * mail commands. Start loads settings and the SQL connection string, then builds each client: mail
 * clients directly, with this object's CommandHandler attached, and all other types by reflection
 * from clientTypes with the profile as the constructor argument. Start and Stop are called by
 * reflection and the started clients are kept in a list. CommandHandler handles "elog" by saving a
 * reply mail with status ToSend and attaching log files found with logFiles, findLogEx and
 * findLogExLine, which go through the files oldest first and read the timestamp at the start of
 * each line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using Bramero.Base.Data;
using Bramero.Messenger.Data;

namespace Bramero.Messenger.Lib
{
    /// <summary>
    /// Uruchamia klientów aktywnych profili tego komputera i obsługuje polecenia przysłane pocztą.
    /// </summary>
    public class Starter
    {
        /// <summary>
        /// Klasa klienta dla każdego typu profilu (F_ProfileType: nazwa lub numer eProfileType).
        /// </summary>
        static readonly Dictionary<dtNL_MailsProfiles.eProfileType, Type> clientTypes = new Dictionary<dtNL_MailsProfiles.eProfileType, Type>
        {
            { dtNL_MailsProfiles.eProfileType.Mail, typeof(clsMailClient) },
            { dtNL_MailsProfiles.eProfileType.WebSMS, typeof(clsWebSMS) },
            { dtNL_MailsProfiles.eProfileType.WebSMS_T, typeof(clsWebSMS_T) },
            { dtNL_MailsProfiles.eProfileType.WebSMS_T2, typeof(clsWebSMS_T2) },
            { dtNL_MailsProfiles.eProfileType.Ftp, typeof(clsFtpClient) },
            { dtNL_MailsProfiles.eProfileType.SFtp, typeof(clsSFtpClient) },
            { dtNL_MailsProfiles.eProfileType.File, typeof(clsFileClient) },
            { dtNL_MailsProfiles.eProfileType.SNMP, typeof(clsSNMPClient) },
            { dtNL_MailsProfiles.eProfileType.FCM, typeof(clsFCMClient) },
            { dtNL_MailsProfiles.eProfileType.VData, typeof(clsVDataClient) },
            { dtNL_MailsProfiles.eProfileType.Addin, typeof(clsAddin) },
        };

        /// <summary>
        /// NonPublic is included so that client constructors and Start/Stop methods do not have to
        /// be public.
        /// </summary>
        const BindingFlags anyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        /// <summary>
        /// Holds only clients whose Start returned without an exception; Stop goes through this
        /// list and then clears it.
        /// </summary>
        readonly List<object> clients = new List<object>();

        /// <summary>
        /// Wczytuje ustawienia i profile tego komputera, tworzy i uruchamia klienta każdego aktywnego profilu.
        /// </summary>
        public void Start()
        {
            // Settings are assigned before the first log entry, so the Debug value controls from
            // this point whether debug entries are written. The connection string must be set
            // before the profile query below.
            Shareds.MySettings = new clsConfig();
            Shareds.MySettings.Load();
            Bramero.Base.Configuration.Configure.ConnectionStringMSSQL = Shareds.MySettings.ConnectionStringSQL;
            Shareds.ToLog(string.Format("Start {0} ({1})", Shareds.MySettings.ServiceName, Environment.MachineName), Shareds.eMsgType.eInformation);

            foreach (dtNL_MailsProfiles profile in dtNL_MailsProfiles.DB_Get(Environment.MachineName))
            {
                if (!profile.F_IsActive) continue;
                try
                {
                    // With ignoreCase, both the name and the number of an enum value are accepted.
                    // An unknown value throws, and that exception is logged in the catch block
                    // below.
                    var type = (dtNL_MailsProfiles.eProfileType)Enum.Parse(typeof(dtNL_MailsProfiles.eProfileType), profile.F_ProfileType, true);
                    object client;
                    // Mail clients are the only clients built from the profile ID instead of the
                    // profile object, and the only ones subscribed to commands.
                    if (type == dtNL_MailsProfiles.eProfileType.Mail)
                    {
                        clsMailClient mail = new clsMailClient();
                        mail.MyProfileID = profile.F_ProfileID;
                        mail.ReceivedCommand += CommandHandler;
                        client = mail;
                    }
                    else
                        client = Activator.CreateInstance(clientTypes[type], anyInstance, null, new object[] { profile }, null);
                    // GetMethod looks the method up by name only. Invoke wraps any exception from
                    // Start in TargetInvocationException, which the catch block unwraps. A client
                    // that fails here is not added to the list.
                    client.GetType().GetMethod("Start", anyInstance).Invoke(client, null);
                    clients.Add(client);
                    Shareds.ToLog(string.Format("[{0}] {1} uruchomiony", profile.F_ProfileID, client.GetType().Name), Shareds.eMsgType.eInformation);
                }
                catch (Exception ex)
                {
                    Shareds.ToLog(string.Format("[{0}] Nie uruchomiono profilu typu {1}", profile.F_ProfileID, profile.F_ProfileType), Shareds.eMsgType.eException);
                    Shareds.Error(ex is TargetInvocationException ? ex.InnerException : ex);
                }
            }
        }

        /// <summary>
        /// Zatrzymuje wszystkich klientów i czeka, aż każdy zgłosi status Stoped.
        /// </summary>
        public void Stop()
        {
            // All Stop calls are made first, so clients shut down at the same time. Only then does
            // the code wait for each one.
            foreach (object client in clients)
                client.GetType().GetMethod("Stop", anyInstance).Invoke(client, null);
            // Polls the public field MyStatus every 200 ms with no timeout. Stop blocks until
            // every client reports the text "Stoped".
            foreach (object client in clients)
                while (client.GetType().GetField("MyStatus").GetValue(client).ToString() != "Stoped")
                    Thread.Sleep(200);
            clients.Clear();
            Shareds.ToLog("Stop", Shareds.eMsgType.eInformation);
        }


        /// <summary>
        /// Polecenie z poczty (temat ARESCMD:) w postaci "nazwa;klucz=wartość;...", bez względu na wielkość liter.
        /// elog: e = adres odbiorcy (domyślnie nadawca), d = log z ostatnich d godzin, p = najwyżej tyle plików logu
        /// (od pliku z początkiem tego okresu); odpowiedź z plikami logu trafia do kolejki wysyłki profilu.
        /// </summary>
        public void CommandHandler(string profileId, string command, string sender)
        {
            // parts[0] is the command name. Each later part becomes a key/value pair only if it
            // contains '=' after its first character, and a repeated key keeps its last value.
            // Example: "elog;d=3;p=2" gives hours 3, maxFiles 2, and the reply goes to the sender.
            string[] parts = command.Split(';');
            Dictionary<string, string> args = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            for (int i = 1; i < parts.Length; i++)
            {
                int eq = parts[i].IndexOf('=');
                if (eq > 0) args[parts[i].Substring(0, eq).Trim()] = parts[i].Substring(eq + 1).Trim();
            }
            Shareds.ToLog(string.Format("[{0}] Polecenie {1} od {2}", profileId, command, sender), Shareds.eMsgType.eInformation);
            if (!parts[0].Trim().Equals("elog", StringComparison.OrdinalIgnoreCase))
            {
                Shareds.ToLog(string.Format("[{0}] Nieznane polecenie {1}", profileId, parts[0]), Shareds.eMsgType.eWarning);
                return;
            }
            string to = args.ContainsKey("e") ? args["e"] : sender;
            // A missing or non-numeric value falls back to 1 hour, and in the same way to 1 file
            // below.
            int hours = args.ContainsKey("d") && int.TryParse(args["d"], out int d) ? d : 1;
            int maxFiles = args.ContainsKey("p") && int.TryParse(args["p"], out int p) ? p : 1;
            DateTime when = DateTime.Now.AddHours(-hours);

            List<string> logs = logFiles();
            // findLogEx returns "" when no line falls in the window, IndexOf("") gives -1, and the
            // reply then says no log was found.
            int first = logs.IndexOf(findLogEx(when, hours));
            string body = first < 0
                ? string.Format("Brak logu od {0:yyyy-MM-dd HH:mm}", when)
                : string.Format("Log od {0:yyyy-MM-dd HH:mm}:<br/>{1}", when, findLogExLine(logs[first], when, hours));
            // The reply is the object returned by DB_Update, and its F_MailID links the
            // attachments below.
            dtNL_Mails reply = new dtNL_Mails { F_MailID = "", F_Recipient = to, F_Subject = "ELOG " + Environment.MachineName, F_HtmlBody = body,
                F_Status = dtNL_Mails.Status.ToSend.ToString(), F_ProfileID = profileId, F_SendDate = DateTime.Now, F_CREDATE = DateTime.Now }.DB_Update();

            // Attaches at most maxFiles files, starting from the first matching file and stopping
            // at the end of the list. Example: four files, first=1, p=2 attaches files 1 and 2.
            // When first is -1, nothing is attached.
            for (int i = first; i >= 0 && i < logs.Count && i < first + maxFiles; i++)
            {
                dtSYFiles file = new dtSYFiles();
                file.F_FileID2 = Guid.NewGuid().ToString();
                file.F_FileName = Path.GetFileName(logs[i]);
                file.F_FileContentType = "text/plain";
                // FileShare.ReadWrite lets the current log be read while ToLog keeps appending to
                // it.
                using (FileStream fs = new FileStream(logs[i], FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (MemoryStream ms = new MemoryStream())
                {
                    fs.CopyTo(ms);
                    file.F_img = ms.ToArray();
                }
                file.F_FileSize = file.F_img.Length;
                file.F_ID = "";
                file.F_TableName = "";
                file.F_Alt = "";
                file.F_CreateDate = DateTime.Now;
                file.F_CREUSER = string.Format("VC.{0}", profileId);
                file.DB_Update2();
                dtNL_MailsAttach.DB_Update(reply.F_MailID, file.F_FileID2);
            }
        }

        /// <summary>
        /// Pliki logu od najstarszego: archiwa z LogArchive (nazwa niesie czas rotacji, czyli czas ich ostatniego wpisu), potem bieżący.
        /// </summary>
        List<string> logFiles()
        {
            List<string> files = new List<string>();
            string archive = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LogArchive");
            if (Directory.Exists(archive))
                files.AddRange(Directory.GetFiles(archive, Shareds.LogName + "_*.log"));
            // Ordinal sort is chronological because each archive name ends in a yyyy-MM-dd_HHmm
            // stamp. The current log is added last as the newest file.
            files.Sort(StringComparer.Ordinal);
            string current = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Shareds.LogName + ".log");
            if (File.Exists(current)) files.Add(current);
            return files;
        }

        /// <summary>
        /// Zwraca plik logu (z LogArchive lub bieżący), w którym zaczynają się wpisy z okresu [when, when + n godzin];
        /// pusty tekst, gdy takiego nie ma.
        /// </summary>
        public string findLogEx(DateTime when, int n)
        {
            foreach (string file in logFiles())
                if (findLogExLine(file, when, n).Length > 0)
                    return file;
            return "";
        }

        /// <summary>
        /// Zwraca pierwszą linię pliku logu z czasem w [when, when + n godzin]; pusty tekst, gdy jej nie ma.
        /// </summary>
        public string findLogExLine(string logFilePath, DateTime when, int n)
        {
            // Continuation lines of multi-line entries have no timestamp and are skipped. Both
            // ends of the window are inclusive.
            using (FileStream fs = new FileStream(logFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (StreamReader reader = new StreamReader(fs))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    DateTime stamp;
                    // The length check comes before Substring so that short lines cannot throw.
                    if (line.Length >= Shareds.LogTimeFormat.Length
                        && DateTime.TryParseExact(line.Substring(0, Shareds.LogTimeFormat.Length), Shareds.LogTimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out stamp)
                        && stamp >= when && stamp <= when.AddHours(n))
                        return line;
                }
            }
            // An empty result means the file has no line in the window, and findLogEx treats it
            // that way.
            return "";
        }
    }
}
