/*
 * Drives the messenger's report step through Starter. It inserts one active, report-enabled File
 * profile linked to this machine's name, and one mail in GenReport whose Source is a temporary
 * .rpt template. It then polls until the mail leaves GenReport. The test expects the mail to move
 * to ToSend with one attachment: a PDF named after the template.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Bramero.Base.Data;
using Bramero.Messenger.Data;
using Bramero.Messenger.Lib;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using TestShared;

namespace ReportsTest
{
    /// <summary>
    /// The messenger's report step (Tools.genReports) from its start (Starter.Start): a File
    /// profile with RPTEnabled and one message in GenReport, on a private SQL stand-in, so Starter
    /// sees only this profile.
    /// </summary>
    [TestClass]
    public class MessengerReportStepTest
    {
        [ClassInitialize]
        public static void Start(TestContext context) { SqlStandIn.Start(); }

        [ClassCleanup]
        public static void Stop() { SqlStandIn.Stop(); }

        [TestMethod]
        public void StartGeneratesQueuedReport()
        {
            string template = Path.Combine(Path.GetTempPath(), "Faktura_" + Guid.NewGuid().ToString("N") + ".rpt");
            File.WriteAllText(template, "<Report Title=\"Faktura\"><Table Name=\"Orders\" /><Parameter Name=\"Customer\" /></Report>");
            string mailID = Guid.NewGuid().ToString();
            // CheckPeriod 'S' with CheckInterval 1 gives the profile a short check cycle for the
            // polling below.
            SqlStandIn.Sql("INSERT INTO NL_MailsProfiles (ProfileID, IsActive, RPTEnabled, ProfileType, CheckPeriod, CheckInterval) VALUES ('RPT', 1, 1, 'File', 'S', 1)");
            // This row ties the RPT profile to Environment.MachineName, the computer that runs
            // Starter.
            SqlStandIn.Sql("INSERT INTO NL_MailsProfilesComp (ProfileID, CompName) VALUES ('RPT', @p0)", Environment.MachineName);
            // Options carries the report parameters as name=value; pairs, and Source is the
            // template path.
            SqlStandIn.Sql("INSERT INTO NL_Mails (MailID, ProfileID, Status, Source, Options, Recipient, Subject) VALUES (@p0, 'RPT', 'GenReport', @p1, 'Customer=Jan;', 'jan@example.com', 'Faktura')", mailID, template);

            Starter starter = new Starter();
            starter.Start();
            dtNL_Mails mail = null;
            // At most 100 polls of 200 ms, about 20 s. The mail is looked up in ToSend first, then
            // in GenReport.
            for (int i = 0; i < 100 && (mail == null || mail.F_Status == "GenReport"); i++)
            {
                Thread.Sleep(200);
                mail = dtNL_Mails.DB_GetByStatus("ToSend", "RPT").FirstOrDefault(m => m.F_MailID == mailID)
                    ?? dtNL_Mails.DB_GetByStatus("GenReport", "RPT").FirstOrDefault(m => m.F_MailID == mailID);
            }
            starter.Stop();

            Assert.AreEqual("ToSend", mail.F_Status, mail.F_ErrorMessage);
            dtSYFiles report = dtSYFiles.DB_GetByID2(dtNL_MailsAttach.DB_GetByMailID(mailID).Single().F_FileID2);
            // The attachment takes the template's base name with .pdf, for example
            // Faktura_<hex>.rpt becoming Faktura_<hex>.pdf.
            Assert.AreEqual(Path.GetFileNameWithoutExtension(template) + ".pdf", report.F_FileName);
            StringAssert.StartsWith(Encoding.ASCII.GetString(report.F_img, 0, 5), "%PDF-");
        }
    }
}
