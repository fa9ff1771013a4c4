using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using Bramero.Base.Data;
using Bramero.Messenger.Data;
using Bramero.Messenger.Lib;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using TestShared;

namespace FilesTest
{
    /// <summary>
    /// The SQL stand-in for this assembly, and what the tests of the file profiles share: a profile
    /// of this computer, a queued message with one attachment, a run of the messenger's start.
    /// </summary>
    [TestClass]
    public class Jobs
    {
        [AssemblyInitialize]
        public static void StartDatabase(TestContext context) { SqlStandIn.Start(); }

        [AssemblyCleanup]
        public static void StopDatabase() { SqlStandIn.Stop(); }

        /// <summary>An active profile of this computer, checked every second.</summary>
        public static void Profile(string id, string type, string smtpServer, string pop3Server, string fromEmail, string user, string password,
            bool send, bool receive, bool leaveMsg, bool authentication = false)
        {
            SqlStandIn.Sql("INSERT INTO NL_MailsProfiles (ProfileID, IsActive, ProfileType, SMTPServer, POP3Server, FromEmail, UserName, Password, SMTPEnabled, POP3Enabled, LeaveMsg, Authentication, CheckPeriod, CheckInterval) " +
                "VALUES (@p0, 1, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, 'S', 1)", id, type, smtpServer, pop3Server, fromEmail, user, password, send, receive, leaveMsg, authentication);
            SqlStandIn.Sql("INSERT INTO NL_MailsProfilesComp (ProfileID, CompName) VALUES (@p0, @p1)", id, Environment.MachineName);
        }

        /// <summary>Only the profiles of the test that runs are started.</summary>
        public static void EndProfiles()
        {
            SqlStandIn.Sql("UPDATE NL_MailsProfiles SET IsActive = 0");
        }

        /// <summary>A queued message with one attachment in SYFiles; returns its MailID.</summary>
        public static string Queue(string profileId, string status, string subject, string fileName, string content)
        {
            string mailID = Guid.NewGuid().ToString();
            SqlStandIn.Sql("INSERT INTO SYFiles (FileID2, FileName, FileSize, img) VALUES (@p0, @p1, @p2, @p3)", mailID + "_f", fileName, content.Length, System.Text.Encoding.UTF8.GetBytes(content));
            SqlStandIn.Sql("INSERT INTO NL_MailsAttach (MailID, FileID2) VALUES (@p0, @p1)", mailID, mailID + "_f");
            SqlStandIn.Sql("INSERT INTO NL_Mails (MailID, ProfileID, Status, Subject, Recipient, HtmlBody) VALUES (@p0, @p1, @p2, @p3, '', '')", mailID, profileId, status, subject);
            return mailID;
        }

        /// <summary>Runs the messenger's start until done holds (at most 20 s), then waits a few more cycles and stops it.</summary>
        public static void Run(Func<bool> done, int moreCycles = 0)
        {
            Starter starter = new Starter();
            starter.Start();
            try
            {
                Stopwatch sw = Stopwatch.StartNew();
                while (!done() && sw.Elapsed.TotalSeconds < 20)
                    Thread.Sleep(200);
                Thread.Sleep(moreCycles * 1000);
            }
            finally
            {
                starter.Stop();
            }
        }

        /// <summary>The messages a profile has received (by status), each with its attachment's name and content.</summary>
        public static string[] Received(string profileId, string status)
        {
            return dtNL_Mails.DB_GetByStatus(status, profileId)
                .Select(m => m.F_Subject + "=" + string.Join(",", dtNL_MailsAttach.DB_GetByMailID(m.F_MailID)
                    .Select(a => dtSYFiles.DB_GetByID2(a.F_FileID2)).Select(f => f.F_FileName + ":" + System.Text.Encoding.UTF8.GetString(f.F_img))))
                .OrderBy(s => s).ToArray();
        }

        public static string TempFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "bramero_files_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>Waits until a server listens on 127.0.0.1:port.</summary>
        public static void WaitForPort(int port, Process server)
        {
            for (int i = 0; i < 100; i++, Thread.Sleep(100))
            {
                if (server.HasExited) throw new InvalidOperationException("the server on port " + port + " ended");
                try { using (new TcpClient("127.0.0.1", port)) return; }
                catch (SocketException) { }
            }
            throw new TimeoutException("nothing listens on port " + port);
        }

        static string LogFile { get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Bramero.Messenger.Man.log"); } }

        public static long LogLength() { return File.Exists(LogFile) ? new FileInfo(LogFile).Length : 0; }

        /// <summary>What the messenger logged from the given length of its log on.</summary>
        public static string LogSince(long from)
        {
            if (!File.Exists(LogFile)) return "";
            using (FileStream fs = new FileStream(LogFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                fs.Position = from;
                return new StreamReader(fs).ReadToEnd();
            }
        }

        /// <summary>Runs a program to its end; returns what it wrote.</summary>
        public static string Exec(string file, string args, string input = null)
        {
            ProcessStartInfo si = new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, RedirectStandardInput = input != null };
            using (Process p = Process.Start(si))
            {
                if (input != null) { p.StandardInput.Write(input); p.StandardInput.Close(); }
                string output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }
    }
}
