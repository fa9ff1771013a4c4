using System;
using System.Data;
using Bramero.Base.Configuration;
using Bramero.Messenger.Data;
using Bramero.Tools.DataAccess;

namespace Bramero.Messenger.Lib
{
    /// <summary>
    /// Kroki profilu wspólne dla klientów: zadanie SQL (F_SQLJOBQuery) i raporty (F_RPTEnabled).
    /// Leży w Bramero.Messenger.Lib, żeby prosta nazwa Tools w klientach wskazywała tę klasę, a nie przestrzeń Bramero.Tools.
    /// </summary>
    internal class Tools
    {
        private readonly dtNL_MailsProfiles pSettings;

        public Tools(dtNL_MailsProfiles vSettings)
        {
            pSettings = vSettings;
        }

        /// <summary>
        /// Wykonuje zapytanie F_SQLJOBQuery profilu na Configure.ConnectionStringMSSQL, gdy F_EnabLeSQLJOB.
        /// </summary>
        public void runSQLJOB()
        {
            if (!pSettings.F_EnabLeSQLJOB || string.IsNullOrEmpty(pSettings.F_SQLJOBQuery))
                return;
            try
            {
                SqlHelper.ExecuteNonQuery(Configure.ConnectionStringMSSQL, CommandType.Text, pSettings.F_SQLJOBQuery);
                Shareds.ToLog(string.Format("[{0}] SQLJOB wykonany", pSettings.F_ProfileID), Shareds.eMsgType.eDebug);
            }
            catch (Exception ex)
            {
                Shareds.ToLog(string.Format("[{0}] SQLJOB błąd: {1}", pSettings.F_ProfileID, ex.Message), Shareds.eMsgType.eException);
            }
        }

        /// <summary>
        /// Krok raportów profilu (F_RPTEnabled): dla każdej wiadomości ze statusem GenReport generuje raport PDF
        /// (szablon F_Source, parametry F_Options), dołącza go (SYFiles + NL_MailsAttach) i ustawia status ToSend.
        /// </summary>
        public void genReports()
        {
            if (!pSettings.F_RPTEnabled)
                return;
            try
            {
                dtNL_Mails[] reports = dtNL_Mails.DB_GetByStatus(dtNL_Mails.Status.GenReport.ToString(), pSettings.F_ProfileID);
                foreach (dtNL_Mails mail in reports)
                {
                    try
                    {
                        // F_Source: plik szablonu raportu; F_Options: parametry "k=v;k=v" albo XML
                        // (Report bierze XML, gdy da się go odczytać, inaczej tekst k=v). Logowanie do bazy z ustawień programu.
                        Bramero.Tools.Interfaces.IARxReport report = new Bramero.Crystal.Reports.Report(Shareds.MySettings);
                        report.FilePath = mail.F_Source;
                        report.SetParams(mail.F_Options ?? "");
                        report.SetXMLParams(mail.F_Options ?? "");
                        Bramero.Base.Data.dtSYFiles file = new Bramero.Base.Data.dtSYFiles();
                        file.F_FileID2 = Guid.NewGuid().ToString();
                        file.F_FileName = System.IO.Path.GetFileNameWithoutExtension(mail.F_Source) + ".pdf";
                        file.F_FileContentType = "application/pdf";
                        using (System.IO.Stream pdf = report.GetOutputStream2(Bramero.Tools.Interfaces.IARxReport.eOutputType.PDF))
                        using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                        {
                            pdf.CopyTo(ms);
                            file.F_img = ms.ToArray();
                        }
                        file.F_FileSize = file.F_img.Length;
                        file.F_ID = "";
                        file.F_TableName = "";
                        file.F_Alt = "";
                        file.F_CreateDate = DateTime.Now;
                        file.F_CREUSER = string.Format("VC.{0}", pSettings.F_ProfileID);
                        file.DB_Update2();
                        dtNL_MailsAttach.DB_Update(mail.F_MailID, file.F_FileID2);
                        mail.F_Status = dtNL_Mails.Status.ToSend.ToString();
                        mail.DB_Update();
                        Shareds.ToLog(string.Format("[{0}] RPT: raport {1} dołączony do wiadomości {2}", pSettings.F_ProfileID, file.F_FileName, mail.F_MailID), Shareds.eMsgType.eDebug);
                    }
                    catch (Exception ex)
                    {
                        mail.F_Status = dtNL_Mails.Status.Error.ToString();
                        mail.F_ErrorCount++;
                        mail.F_ErrorMessage += ex.Message;
                        mail.DB_Update();
                        Shareds.ToLog(string.Format("[{0}] RPT błąd raportu wiadomości {1}: {2}", pSettings.F_ProfileID, mail.F_MailID, ex.Message), Shareds.eMsgType.eException);
                    }
                }
            }
            catch (Exception ex)
            {
                Shareds.ToLog(string.Format("[{0}] RPT błąd: {1}", pSettings.F_ProfileID, ex.Message), Shareds.eMsgType.eException);
            }
        }
    }
}
