using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace Bramero.Messenger.Lib
{
    /// <summary>
    /// Wspólne usługi klientów: log, ustawienia programu i modułów, certyfikaty, kodowanie tekstu.
    /// Klasa (nie statyczna), bo klienci blokują zapis do logu przez lock(typeof(Shareds)).
    /// </summary>
    public class Shareds
    {
        public enum eMsgType : int
        {
            eInformation,
            eException,
            eWarning,
            eDebug,
            eConfig,
            eDebugTime
        }

        /// <summary>Nazwa pliku logu (bez rozszerzenia) obok programu i przedrostek archiwów w LogArchive.</summary>
        internal const string LogName = "Bramero.Messenger.Man";

        /// <summary>
        /// Format linii logu: "yyyy-MM-dd HH:mm:ss [X] tekst", gdzie [X] to [I] [W] [E] [D] [C] [T] według
        /// eMsgType (jak w RestAPIExe.Shareds). Każdy wpis zaczyna się czasem w tym formacie (kultura
        /// niezmienna), więc DateTime.ParseExact(linia.Substring(0, LogTimeFormat.Length), LogTimeFormat, ...)
        /// odczytuje go; dalsze linie wpisu wielowierszowego (np. stos wyjątku) czasu nie mają.
        /// </summary>
        internal const string LogTimeFormat = "yyyy-MM-dd HH:mm:ss";

        /// <summary>Rozmiar (bajty), po którego przekroczeniu log przechodzi do archiwum (jak w RestAPIExe.Shareds).</summary>
        const long LogMaxSize = 256000;

        private static clsConfig pMySettings;

        /// <summary>
        /// Wczytane ustawienia programu (plik Settings.cfm); wczytywane przy pierwszym użyciu, gdy nikt ich nie ustawił.
        /// </summary>
        public static clsConfig MySettings
        {
            get
            {
                if (pMySettings == null)
                {
                    clsConfig config = new clsConfig();
                    config.Load();
                    pMySettings = config;
                }
                return pMySettings;
            }
            set { pMySettings = value; }
        }

        #region getSetting
        /// <summary>
        /// zwraca ustawienia z Sysconfig
        /// </summary>
        /// <param name="vOwnerID">Nazwa modułu lub id własciciela</param>
        /// <param name="vPropertyName">Nazwa właściwości</param>
        /// <param name="Value">wartość typu (string, int, boolean, single) którą tworzymy.
        /// jeżeli brakuje wartości wtedy tworzy ją z tego parametru</param>
        public static object getSetting(string vOwnerID, string vPropertyName, object Value)
        {
            object ret = null;
            Bramero.Base.Data.dtSYSettings setting = Bramero.Base.Data.dtSYSettings.DB_GetByID(vPropertyName, vOwnerID);

            // tworzenie ustawienia, jeżeli nie istnieje
            if (setting == null)
            {
                setSetting(vOwnerID, vPropertyName, Value);
                ret = Value;
            }
            else
            {
                switch (setting.F_Type.ToUpper())
                {
                    case "STRING":
                        ret = setting.F_SettingValue;
                        break;
                    case "INT":
                    case "INTEGER":
                        ret = Convert.ToInt32(setting.F_SettingValue);
                        break;
                    case "BIT":
                    case "BOOLEAN":
                    case "BOOL":
                        ret = Convert.ToBoolean(setting.F_SettingValue);
                        break;
                    case "SINGLE":
                        ret = Convert.ToSingle(setting.F_SettingValue);
                        break;
                    case "DATETIME":
                        ret = Convert.ToDateTime(setting.F_SettingValue);
                        break;
                    default: return null;
                }
            }
            return ret;
        }

        /// <summary>
        /// zapisuje ustawienie w Sysconfig (tworzy je, gdy go nie ma)
        /// </summary>
        private static void setSetting(string vOwnerID, string vPropertyName, object Value)
        {
            Bramero.Base.Data.dtSYSettings setting = Bramero.Base.Data.dtSYSettings.DB_GetByID(vPropertyName, vOwnerID);

            if (setting == null)
            {
                setting = new Bramero.Base.Data.dtSYSettings();
                setting.F_ModuleCode = vOwnerID;
                setting.F_KeyCode = vPropertyName;
                setting.F_DataSource = "Messenger";
                switch (Value.GetType().ToString())
                {
                    case "System.Int32": setting.F_Type = "Integer"; break;
                    case "System.String": setting.F_Type = "String"; break;
                    case "System.Boolean": setting.F_Type = "Boolean"; break;
                    case "System.Single": setting.F_Type = "Single"; break;
                    case "System.DateTime": setting.F_Type = "DateTime"; break;
                    default: return;
                }
            }

            // przypisanie wartości do ustawienia
            if (Value != null)
                setting.F_SettingValue = Value.ToString();
            try
            {
                setting.DB_Update();
            }
            catch (Exception ex)
            {
                ToLog(string.Format("Nie zapisano ustawienia {0}/{1}: {2}", vOwnerID, vPropertyName, ex.Message), eMsgType.eException);
            }
        }
        #endregion getSetting

        #region Log
        /// <summary>
        /// Dopisuje wpis do Bramero.Messenger.Man.log obok programu (format: LogTimeFormat). Wpisy eDebug
        /// i eDebugTime trafiają do logu tylko po wczytaniu ustawień z Debug > 0.
        /// </summary>
        public static void ToLog(string vText, eMsgType MsgType)
        {
            if ((MsgType == eMsgType.eDebug || MsgType == eMsgType.eDebugTime) && (pMySettings == null || pMySettings.Debug <= 0))
                return;
            lock (typeof(Shareds))
            {
                saveFile(string.Format("{0} {1}", DateTime.Now.ToString(LogTimeFormat, System.Globalization.CultureInfo.InvariantCulture), prepareTextToLog(vText, MsgType)));
            }
        }

        public static void Error(Exception ex)
        {
            ToLog(ex.ToString(), eMsgType.eException);
        }

        private static string prepareTextToLog(string vText, eMsgType MsgType)
        {
            string ret = "";
            if (vText != "-")
            {
                switch (MsgType)
                {
                    case eMsgType.eConfig: ret = "[C]"; break;
                    case eMsgType.eDebug: ret = "[D]"; break;
                    case eMsgType.eException: ret = "[E]"; break;
                    case eMsgType.eInformation: ret = "[I]"; break;
                    case eMsgType.eWarning: ret = "[W]"; break;
                    case eMsgType.eDebugTime: ret = "[T]"; break;
                }
                return string.Format("{0} {1}", ret, vText);
            }
            else
                return ret.PadLeft(50, '-');
        }

        /// <summary>
        /// Dopisuje linię do logu; gdy log przekroczy LogMaxSize, przenosi go do
        /// LogArchive/Bramero.Messenger.Man_yyyy-MM-dd_HHmm.log (czas przeniesienia).
        /// </summary>
        private static bool saveFile(string Text)
        {
            try
            {
                string fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, LogName + ".log");
                using (StreamWriter sw = new StreamWriter(fileName, true))
                    sw.WriteLine(Text);

                if (new FileInfo(fileName).Length > LogMaxSize)
                {
                    string archive = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LogArchive");
                    Directory.CreateDirectory(archive);
                    File.Move(fileName, Path.Combine(archive, string.Format("{0}_{1}.log", LogName, DateTime.Now.ToString("yyyy-MM-dd_HHmm"))));
                }
                return true;
            }
            catch
            { return false; }
        }
        #endregion Log

        /// <summary>
        /// metoda odszukania certyfikatu o podanej nazwie.
        /// jezeli nie znajdzie w CurrentUser wtedy LocalMachine
        /// </summary>
        public static X509Certificate2 FindCertificate(string CertificateName)
        {
            X509Certificate2 MyCert = FindCertificate(CertificateName, StoreLocation.CurrentUser);
            if (MyCert == null)
                MyCert = FindCertificate(CertificateName, StoreLocation.LocalMachine);
            return MyCert;
        }

        /// <summary>
        /// metoda odszukania certyfikatu o podanej nazwie (fragment Subject) w podanym magazynie.
        /// </summary>
        public static X509Certificate2 FindCertificate(string CertificateName, StoreLocation storeLocation)
        {
            X509Store store = new X509Store(storeLocation);
            store.Open(OpenFlags.ReadOnly);
            X509Certificate2 MyCert = null;
            foreach (X509Certificate2 cert in store.Certificates)
                if (cert.Subject.IndexOf(CertificateName) != -1)
                {
                    MyCert = cert;
                    break;
                }
            store.Close();
            return MyCert;
        }

        /// <summary>
        /// Przekodowuje tekst z kodowania vFrom do vTo: znaki, których vTo nie ma, zastępuje zamiennik tego kodowania.
        /// </summary>
        public static string DecodeAnsi(string vText, string vFrom, string vTo)
        {
            Encoding from = Encoding.GetEncoding(vFrom);
            Encoding to = Encoding.GetEncoding(vTo);
            return to.GetString(Encoding.Convert(from, to, from.GetBytes(vText)));
        }

        /// <summary>
        /// Nazwa (np. załącznika) jako słowo zakodowane RFC 2047 "=?utf-8?Q?...?=", gdy ma znaki spoza ASCII;
        /// nazwa z samych znaków ASCII wraca bez zmian.
        /// </summary>
        public static string EncodeQuotedPrintable(string vText)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(vText);
            if (bytes.Length == vText.Length)
                return vText;
            StringBuilder sb = new StringBuilder("=?utf-8?Q?");
            foreach (byte b in bytes)
            {
                // w słowie Q dosłownie zostają tylko litery, cyfry i kilka znaków; reszta jako =XX
                if ((b >= '0' && b <= '9') || (b >= 'A' && b <= 'Z') || (b >= 'a' && b <= 'z') || b == '.' || b == '-' || b == '!' || b == '*' || b == '+' || b == '/')
                    sb.Append((char)b);
                else
                    sb.Append('=').Append(b.ToString("X2"));
            }
            return sb.Append("?=").ToString();
        }
    }
}
