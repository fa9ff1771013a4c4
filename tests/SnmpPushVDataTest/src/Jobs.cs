using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Bramero.Messenger.Data;
using Bramero.Messenger.Lib;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using TestShared;

namespace SnmpPushVDataTest
{
    /// <summary>
    /// The SQL stand-in for this test assembly, and what the job tests share: one profile of this
    /// machine at a time, the messenger's start and stop, waiting for a queued row to move on.
    /// </summary>
    [TestClass]
    public class Jobs
    {
        [AssemblyInitialize]
        public static void StartDatabase(TestContext context) { SqlStandIn.Start(); }

        [AssemblyCleanup]
        public static void StopDatabase() { SqlStandIn.Stop(); }

        /// <summary>Makes the profile (with the given columns) the only active one of this machine.</summary>
        public static void Profile(string profileID, string type, string columns, string values, params object[] args)
        {
            SqlStandIn.Sql("UPDATE NL_MailsProfiles SET IsActive = 0");
            SqlStandIn.Sql("INSERT INTO NL_MailsProfiles (ProfileID, IsActive, ProfileType, CheckPeriod, CheckInterval, " + columns + ") VALUES (@p0, 1, @p1, 'S', 1, " + values + ")",
                new object[] { profileID, type }.Concat(args).ToArray());
            SqlStandIn.Sql("INSERT INTO NL_MailsProfilesComp (ProfileID, CompName) VALUES (@p0, @p1)", profileID, Environment.MachineName);
        }

        /// <summary>Queues a message for the profile; returns its MailID.</summary>
        public static string Queue(string profileID, string status, string recipient, string subject, string body, string options = null)
        {
            string mailID = Guid.NewGuid().ToString();
            SqlStandIn.Sql("INSERT INTO NL_Mails (MailID, ProfileID, Status, Recipient, Subject, HtmlBody, Options, CREDATE) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7)",
                mailID, profileID, status, (object)recipient ?? DBNull.Value, subject, body, (object)options ?? DBNull.Value, DateTime.Now);
            return mailID;
        }

        /// <summary>Polls the row (up to 20 s) until its status is none of the given ones.</summary>
        public static dtNL_Mails WaitPast(string mailID, params string[] statuses)
        {
            dtNL_Mails mail = null;
            for (int i = 0; i < 100; i++)
            {
                mail = dtNL_Mails.DB_GetByID(mailID);
                if (!statuses.Contains(mail.F_Status)) break;
                Thread.Sleep(200);
            }
            return mail;
        }

        /// <summary>Polls (up to 20 s) until check holds.</summary>
        public static bool WaitUntil(Func<bool> check)
        {
            for (int i = 0; i < 100; i++, Thread.Sleep(200))
                if (check()) return true;
            return false;
        }

        public static string LogFile { get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Bramero.Messenger.Man.log"); } }

        public static long LogLength() { return File.Exists(LogFile) ? new FileInfo(LogFile).Length : 0; }

        /// <summary>The messenger's log written since the given length.</summary>
        public static string LogSince(long from)
        {
            if (!File.Exists(LogFile)) return "";
            using (FileStream fs = new FileStream(LogFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                fs.Position = Math.Min(from, fs.Length);
                return new StreamReader(fs).ReadToEnd();
            }
        }


        public static int FreeUdpPort()
        {
            using (UdpClient free = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                return ((IPEndPoint)free.Client.LocalEndPoint).Port;
        }

        /// <summary>Starts a stand-in from stubs/&lt;name&gt; (built with the solution) and waits until it listens on port.</summary>
        public static Process StartStandIn(string name, int port, params string[] args)
        {
            string dll = new[] { "Release", "Debug" }.Select(c => Path.Combine(SqlStandIn.Root, "stubs", name, "bin", c, name + ".dll")).FirstOrDefault(File.Exists);
            if (dll == null) throw new FileNotFoundException("build stubs/" + name + " first (dotnet build Bramero.slnx)");
            Process p = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" " + port + " " + string.Join(" ", args.Select(a => "\"" + a + "\""))) { UseShellExecute = false });
            bool up = WaitUntil(() =>
            {
                try { using (new TcpClient("127.0.0.1", port)) return true; }
                catch (SocketException) { return p.HasExited; }
            });
            if (!up || p.HasExited) throw new InvalidOperationException(name + " did not start");
            return p;
        }

        public static void Kill(Process p)
        {
            if (p != null && !p.HasExited) p.Kill();
        }
    }
}
