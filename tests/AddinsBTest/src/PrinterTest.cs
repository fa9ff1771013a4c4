/*
 * Checks the Printer add-in against a CUPS queue named PDF, whose cups-pdf backend writes each
 * finished job as a file in the user's PDF folder. Class setup starts the scheduler only when
 * lpstat does not report it running. It adds the queue only when lpstat -p fails for it, and
 * registers the reader built under stubs/AcroRd32. Each test adds a profile, queues a row with a
 * PDF stored in SYFiles, and runs the messenger until the row changes. It then checks the row's
 * Status and ErrorMessage, the queue's job count, the printed files, or a page's text read back
 * with gs. All tests share the one queue, so counts are taken relative to the state before each
 * test.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Bramero.Messenger.Data;
using Microsoft.Win32;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using TestShared;
using static AddinsBTest.AddinHost;

namespace AddinsBTest
{
    /// <summary>
    /// Printer (013) on this machine's CUPS (Debian's cups and printer-driver-cups-pdf): the scheduler is
    /// started here when it is not running and the cups-pdf queue PDF added when missing. The profile's
    /// SMTPServer is the printer, its POP3Server the method (RAW, SPR, ACR); a queued row's PDF attachment
    /// (NL_MailsAttach to SYFiles) must become a job of the queue. ACR starts the reader's stand-in
    /// (stubs/AcroRd32), found through the registry entry set here.
    /// </summary>
    [TestClass]
    public class PrinterTest
    {
        /// <summary>
        /// Also the prefix of job lines in lpstat output, which look like "PDF-12" followed by the
        /// owner and size.
        /// </summary>
        const string QueueName = "PDF";
        // cups-pdf writes each finished job to ~/PDF/<title>-job_<id>.pdf
        static readonly string PrintedDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "PDF");
        /// <summary>
        /// Set only when this class started the scheduler, so cleanup kills only a scheduler it
        /// started itself.
        /// </summary>
        static Process cupsd;

        [ClassInitialize]
        public static void StartCups(TestContext context)
        {
            int rc;
            if (!Command("lpstat", "-r", out rc).Contains("scheduler is running"))
            {
                // -f keeps cupsd in the foreground, so the Process object is the scheduler itself
                // and Kill in cleanup ends it.
                cupsd = Process.Start(new ProcessStartInfo("cupsd", "-f") { UseShellExecute = false });
                // Polls up to 100 times at 100 ms, about 10 s.
                for (int i = 0; i < 100 && !Command("lpstat", "-r", out rc).Contains("scheduler is running"); i++) Thread.Sleep(100);
            }
            // Only the exit code is used; nonzero means the queue does not exist yet.
            Command("lpstat", "-p " + QueueName, out rc);
            if (rc != 0)
            {
                // -E enables the new queue and makes it accept jobs. A failure stops the whole
                // class and reports lpadmin's output.
                string output = Command("lpadmin", "-p " + QueueName + " -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd -E", out rc);
                if (rc != 0) throw new InvalidOperationException("lpadmin: " + output);
            }
            string reader = new[] { "Release", "Debug" }.Select(c => Path.Combine(SqlStandIn.Root, "stubs", "AcroRd32", "bin", c, "AcroRd32.exe")).FirstOrDefault(File.Exists);
            if (reader == null) throw new FileNotFoundException("build stubs/AcroRd32 first");
            // CreateSubKey opens the key when it already exists, so each run overwrites the
            // default value with this build's path.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\AcroRd32.exe"))
                key.SetValue("", reader);
        }

        [ClassCleanup]
        public static void StopCups() { if (cupsd != null && !cupsd.HasExited) cupsd.Kill(); }

        [TestCleanup]
        public void Cleanup() { SwitchOffProfiles(); }

        [TestMethod, Timeout(60000)]
        public void RawSendsAttachmentToQueue()
        {
            PrintsAttachment("DRUK1", "RAW", "Printed");
            // its page holds the PDF's text
            int rc, job = Command("lpstat", "-W all -o " + QueueName, out rc).Split('\n').Where(l => l.StartsWith(QueueName + "-"))
                .Max(l => int.Parse(l.Substring(QueueName.Length + 1).Split(' ')[0]));
            // Plain -o lists only jobs not yet completed. This waits up to 10 s for job 12 to drop
            // out, that is, for cups-pdf to finish its file.
            for (int i = 0; i < 100 && Command("lpstat", "-o " + QueueName, out rc).Contains(QueueName + "-" + job + " "); i++) Thread.Sleep(100);
            // cups-pdf names the file <title>-job_<id>.pdf; when several match, the newest is
            // read.
            string output = Directory.GetFiles(PrintedDir, "*-job_" + job + ".pdf").OrderBy(File.GetLastWriteTime).Last();
            // The txtwrite device writes the page's text to standard output ("-"), where the
            // string given to Pdf must appear.
            StringAssert.Contains(Command("gs", "-q -dNOPAUSE -dBATCH -sDEVICE=txtwrite -sOutputFile=- \"" + output + "\"", out rc), "Faktura FV/RAW");
        }

        /// <summary>
        /// SPR adds no Printed note, so its expected message ends right after the file id and a
        /// space.
        /// </summary>
        [TestMethod, Timeout(60000)]
        public void SpireSendsAttachmentToQueue() { PrintsAttachment("DRUK2", "SPR", ""); }

        [TestMethod, Timeout(60000)]
        public void AcrobatSendsAttachmentToQueue() { PrintsAttachment("DRUK3", "ACR", "Printed"); }

        /// <summary>
        /// The expected ErrorMessage is FileID2='&lt;id&gt;' Printed plus CRLF for RAW and ACR, and
        /// only FileID2='&lt;id&gt;' plus a space for SPR. Jobs are counted before Run, so exactly
        /// one new job is required.
        /// </summary>
        static void PrintsAttachment(string profileId, string method, string printed)
        {
            Profile(profileId, "Printer", true, QueueName, false, method);
            string mailId = Queue(profileId, "", "1");
            string fileId = Attach(mailId, "faktura_" + method + ".pdf", Pdf("Faktura FV/" + method));
            int jobs = Jobs();

            // Status leaves Qued whether or not printing succeeded; the next assertion tells
            // which, and shows ErrorMessage on failure.
            Run(() => dtNL_Mails.DB_GetByID(mailId).F_Status != "Qued");

            dtNL_Mails mail = dtNL_Mails.DB_GetByID(mailId);
            Assert.AreEqual("Sended", mail.F_Status, mail.F_ErrorMessage);
            Assert.AreEqual("FileID2='" + fileId + "' " + printed + (printed == "" ? "" : "\r\n"), mail.F_ErrorMessage);
            // The job can reach the queue after the row is marked, so this waits up to 5 s for the
            // count to change.
            for (int i = 0; i < 50 && Jobs() == jobs; i++) Thread.Sleep(100);
            Assert.AreEqual(jobs + 1, Jobs(), "a job in the queue " + QueueName);
        }

        [TestMethod, Timeout(60000)]
        public void RawToQueueNotAcceptingJobsLeavesRowQueued()
        {
            int rc;
            // cupsreject makes the queue refuse new jobs. The finally block accepts them again,
            // because every later test uses the same queue.
            string rejected = Command("cupsreject", QueueName, out rc);
            Assert.AreEqual(0, rc, rejected);
            try
            {
                Profile("DRUK7", "Printer", true, QueueName, false, "RAW");
                string mailId = Queue("DRUK7", "", "1");
                string fileId = Attach(mailId, "faktura_odrzucona.pdf", Pdf("Faktura FV/ODRZ"));

                // A refused job leaves Status at Qued, so the wait is on ErrorMessage instead.
                Run(() => !string.IsNullOrEmpty(dtNL_Mails.DB_GetByID(mailId).F_ErrorMessage));

                dtNL_Mails mail = dtNL_Mails.DB_GetByID(mailId);
                Assert.AreEqual("Qued", mail.F_Status, mail.F_ErrorMessage);
                StringAssert.StartsWith(mail.F_ErrorMessage, "FileID2='" + fileId + "' ");
                // The file id is still recorded, but without the Printed note that a delivered job
                // gets.
                Assert.IsFalse(mail.F_ErrorMessage.Contains("Printed"), mail.F_ErrorMessage);
            }
            finally
            {
                Command("cupsaccept", QueueName, out rc);
            }
        }

        [TestMethod, Timeout(60000)]
        public void TwoSpireProfilesPrintEveryRowOfOneCycle()
        {
            // the host's and the add-in's logs, from their present ends
            Dictionary<string, long> logs = Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.log").ToDictionary(f => f, f => new FileInfo(f).Length);
            int rc;
            // Waits up to 10 s while any PDF- job is still pending.
            Action idle = () => { for (int i = 0; i < 100 && Command("lpstat", "-o " + QueueName, out rc).Contains(QueueName + "-"); i++) Thread.Sleep(100); };
            idle(); // the jobs of the tests before this one are written first
            // Taken after idle, so files printed by earlier tests have older write times and are
            // not counted below.
            DateTime started = DateTime.Now;
            List<string> mailIds = new List<string>();
            foreach (string profileId in new[] { "DRUK5", "DRUK6" })
            {
                Profile(profileId, "Printer", true, QueueName, false, "SPR");
                for (int i = 1; i <= 3; i++)
                {
                    mailIds.Add(Queue(profileId, "", "1"));
                    Attach(mailIds.Last(), "faktura_" + profileId + "_" + i + ".pdf", Pdf("Faktura " + profileId + "/" + i));
                }
            }

            Run(() => mailIds.All(id => dtNL_Mails.DB_GetByID(id).F_Status != "Qued"));

            Assert.IsTrue(mailIds.All(id => dtNL_Mails.DB_GetByID(id).F_Status == "Sended"));
            idle();
            string[] printed = Directory.GetFiles(PrintedDir, "*-job_*.pdf")
                .Where(f => File.GetLastWriteTime(f) >= started && new FileInfo(f).Length > 0).ToArray();
            // Two profiles times three rows gives 6. Files of zero length are not yet finished and
            // are left out.
            Assert.AreEqual(6, printed.Length, "finished cups-pdf jobs");
            foreach (string log in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.log"))
            {
                // A log missing from the dictionary appeared during the test and is read from its
                // start.
                string written = Written(log, logs.ContainsKey(log) ? logs[log] : 0);
                // No log text written during the test may contain the [E] mark.
                Assert.IsFalse(written.Contains("[E]"), written);
            }
        }

        [TestMethod, Timeout(60000)]
        public void MissingPrinterIsRecordedOnRow()
        {
            // NIE_MA_TAKIEJ is not a queue on this machine, so the row must stay queued with the
            // add-in's unavailable-printer message.
            Profile("DRUK4", "Printer", true, "NIE_MA_TAKIEJ", false, "SPR");
            string mailId = Queue("DRUK4", "", "1");
            Attach(mailId, "faktura.pdf", Pdf("Faktura"));

            // ErrorCount above zero means at least one failed attempt has been recorded on the
            // row.
            Run(() => dtNL_Mails.DB_GetByID(mailId).F_ErrorCount > 0);

            dtNL_Mails mail = dtNL_Mails.DB_GetByID(mailId);
            Assert.AreEqual("Qued", mail.F_Status);
            StringAssert.StartsWith(mail.F_ErrorMessage, "Drukarka NIE_MA_TAKIEJ niedostępna");
        }

        /// <summary>The jobs of the queue, completed or not.</summary>
        static int Jobs()
        {
            int rc;
            // Completed jobs are counted too, so a job that finishes before the count is taken
            // still adds one.
            return Command("lpstat", "-W all -o " + QueueName, out rc).Split('\n').Count(l => l.StartsWith(QueueName + "-"));
        }

        /// <summary>A file in SYFiles attached to the row; returns its FileID2.</summary>
        static string Attach(string mailId, string fileName, byte[] content)
        {
            // The expected ErrorMessage strings compare against this upper-case id.
            string fileId = Guid.NewGuid().ToString().ToUpper();
            SqlStandIn.Sql("INSERT INTO SYFiles (FileID2, FileName, FileSize, FileContentType, img) VALUES (@p0, @p1, @p2, 'application/pdf', @p3)",
                fileId, fileName, content.Length, content);
            SqlStandIn.Sql("INSERT INTO NL_MailsAttach (MailID, FileID2) VALUES (@p0, @p1)", mailId, fileId);
            return fileId;
        }

        /// <summary>A one-page A4 PDF with a line of text (Helvetica, not embedded).</summary>
        static byte[] Pdf(string text)
        {
            // Selects F1 at 24 pt and draws the text at x 72, y 770, in points from the lower left
            // of the 595 x 842 A4 page.
            string content = "BT /F1 24 Tf 72 770 Td (" + text + ") Tj ET";
            // Object numbers come from array order, 1 to 5, so the references 2 0 R to 5 0 R
            // depend on this order.
            string[] objects = {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>",
                "<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>" };
            StringBuilder pdf = new StringBuilder("%PDF-1.4\n");
            // The table has one entry per object plus the free entry for object 0. Each entry is
            // exactly 20 characters, counting the space before the newline.
            StringBuilder xref = new StringBuilder("xref\n0 " + (objects.Length + 1) + "\n0000000000 65535 f \n");
            for (int i = 0; i < objects.Length; i++)
            {
                // The builder's length before an object is appended is that object's byte offset,
                // since all the text is ASCII: object 1 starts at 9, right after "%PDF-1.4\n".
                xref.Append(pdf.Length.ToString("0000000000") + " 00000 n \n");
                pdf.Append((i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
            }
            // startxref must give the offset where the xref keyword begins.
            int start = pdf.Length;
            pdf.Append(xref).Append("trailer\n<< /Size " + (objects.Length + 1) + " /Root 1 0 R >>\nstartxref\n" + start + "\n%%EOF\n");
            return Encoding.ASCII.GetBytes(pdf.ToString());
        }
    }
}
