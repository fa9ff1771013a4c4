/*
 * Provides helpers for the rest of the program: typed settings read from and written to the
 * settings table, log lines tagged by message type and passed to Messages, reporting of
 * exceptions, appending to a log file that is rotated by size, and lookup of X509 certificates by
 * subject text. getSetting relies on setSetting to create a missing setting from the caller's
 * default. ToLog and Error both send their output to Messages.
 */
using Bramero.Tools.Messaging;
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;

namespace RestAPIExe
{
    internal class Shareds
    {
        /// <summary>
        /// Message kinds. prepareTextToLog turns each one into a one-letter tag in front of the
        /// text.
        /// </summary>
        public enum eMsgType : int
        {
            eInformation,
            eException,
            eWarning,
            eDebug,
            eConfig,
            eDebugTime
        }
        /// <summary>
        /// Path used by the one-argument saveFile.
        /// </summary>
        internal static string myLogPath;

        #region getSetting
        /// <summary>
        /// zwraca ustawienia z Sysconfig
        /// </summary>
        /// <param name="vOwnerID">Nazwa modułu lub id własciciela</param>
        /// <param name="vPropertyName">Nazwa właściwości</param>
        /// <param name="Value">wartość typu (string, int, boolean, single) którą tworzymy.
        /// jeżeli brakuje wartości wtedy tworzy ją z tego parametru</param>
        /// <returns></returns>
        public static object getSetting(string vOwnerID, string vPropertyName, object Value)
        {
            // If the stored type is not one listed below, the method returns null.
            object ret=null;
            // pobranie wartości do ustawienia
            Bramero.Base.Data.dtSYSettings setting = Bramero.Base.Data.dtSYSettings.DB_GetByID(vPropertyName, vOwnerID);

            // tworzenie ustawienia, jeżeli nie istnieje

            if (setting == null)
            {
                // A missing setting is created with the default value and that default is
                // returned. For example, getSetting("X", "Port", 8080) stores the type "Integer"
                // and the value "8080".
                setSetting(vOwnerID, vPropertyName, Value);
                ret = Value;
            }
            else
            {
                // The type is matched without regard to case. A later read of "Integer" becomes
                // "INTEGER", so Convert.ToInt32("8080") returns 8080. A stored value that does not
                // parse makes the Convert call throw.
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
        #endregion getSetting

        #region setSettings

        /// <summary>
        /// An existing setting keeps its stored type and gets only a new value. Database errors are
        /// swallowed, so the caller never learns whether the write succeeded.
        /// </summary>
        public static void setSetting(string vOwnerID, string vPropertyName, object Value)
        {
            Bramero.Base.Data.dtSYSettings setting = Bramero.Base.Data.dtSYSettings.DB_GetByID(vPropertyName, vOwnerID);

            // tworzenie ustawienia, jeżeli nie istnieje

            if (setting == null)
            {
                try
                {
                    setting = new Bramero.Base.Data.dtSYSettings();
                    setting.F_ModuleCode = vOwnerID;
                    setting.F_KeyCode = vPropertyName;
                    // Marks settings created through this helper.
                    setting.F_DataSource = "Addin";
                    // The value's runtime type decides the stored type name, which getSetting
                    // later reads back. Any other type returns here, before anything is saved.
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
                catch (Exception)
                {
                }
            }

            // przypisanie wartości do ustawienia

            if (Value != null)
                setting.F_SettingValue = Value.ToString();
            try
            {
                setting.DB_Update();
            }
            catch (Exception)
            {
            }

        }
        #endregion

        public static void ToLog(string vText)
        {
            // Plain text is logged as information, with the "[I]" tag.
            ToLog(vText, eMsgType.eInformation);
        }

        public static void ToLog(string vText, eMsgType MsgType)
        {
            Messages.ToLog(prepareTextToLog(vText, ref MsgType));
        }

        public static void Error(Exception ex)
        {
            try
            {
                // Sets the entry assembly on Messages before the exception is passed on. If either
                // step throws, the failure is logged as an exception line instead, so it does not
                // reach the caller.
                Messages.MyAssembly = Assembly.GetEntryAssembly();
                Messages.Error(ex);
            }
            catch (Exception ex2)
            {
                ToLog("Problem z przekazaniem ex do BrameroTools\n\r" + ex2.Message, eMsgType.eException);
            }
        }



        /// <summary>
        /// A text of exactly "-" is not tagged. It becomes a separator line of 50 dashes, because
        /// the empty ret is padded.
        /// </summary>
        private static string prepareTextToLog(string vText, ref eMsgType MsgType)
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
                // For example, a warning "disk low" becomes "[W] disk low".
                return string.Format("{0} {1}", ret, vText);
            }
            else
                return ret.PadLeft(50, '-');
        }



        #region File

        private static bool saveFile(string Text)
        {
            return saveFile(myLogPath, Text);
        }

        private static bool saveFile(string FileName, string Text)
        {
            try
            {
                // Opens the file in append mode, so each call adds one line to the end of it.
                StreamWriter sw = new StreamWriter(FileName, true);
                sw.WriteLine(Text);
                sw.Close();
                FileInfo fi = new FileInfo(FileName);

                // After a write that takes the file past 256000 bytes, the file is copied to its
                // full name with a yyyy-MM-dd_HHmm stamp added, then deleted, so the next write
                // starts a new file. If a copy with that minute's name already exists, File.Copy
                // throws, the method returns false and the large file stays.
                if (fi.Length > 256000)
                {
                    System.IO.File.Copy(FileName, string.Format("{0}{1}", FileName, DateTime.Now.ToString("yyyy-MM-dd_HHmm")));
                    System.IO.File.Delete(FileName);
                }
                return true;
            }
            catch
            { return false; }
        }
        #endregion File

        /// <summary>
        /// metoda odszukania certyfikatu o podanej nazwie. 
        /// jezeli nie znajdzie w CurrentUser wtedy LocalMachine
        /// </summary>
        /// <param name="CertificateName">nazwa certyfikatu</param>
        /// <returns>zwraca klase X509Certificate</returns>

        public static X509Certificate2 FindCertificate(string CertificateName)
        {
            X509Certificate2 MyCert = null;
            // The current user's store is searched first. LocalMachine is searched only when no
            // match is found there.
            MyCert = FindCertificate(CertificateName, StoreLocation.CurrentUser);
            if (MyCert == null)
                MyCert = FindCertificate(CertificateName, StoreLocation.LocalMachine);
            return MyCert;
        }

        /// <summary>
        /// metoda odszukania certyfikatu o podanej nazwie. 
        /// </summary>
        /// <param name="CertificateName">nazwa certyfikatu</param>
        /// <param name="storeLocation">lokacja storu</param>
        /// <returns>zwraca klase X509Certificate</returns>
        public static X509Certificate2 FindCertificate(string CertificateName, StoreLocation storeLocation)
        {
            // With no store name given, X509Store opens the personal ("My") store at the given
            // location.
            X509Store store = new X509Store(storeLocation);
            store.Open(OpenFlags.ReadOnly);
            X509Certificate2Collection certs = store.Certificates;
            X509Certificate2 MyCert = null;
            foreach (X509Certificate2 cert in certs)
                if (cert.Subject.IndexOf(CertificateName) != -1)
                {
                    MyCert = cert;
                    break;
                }
            store.Close();
            return MyCert; ;
        }

    }
}
