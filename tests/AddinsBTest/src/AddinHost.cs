using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Bramero.Messenger.Lib;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using TestShared;

namespace AddinsBTest
{
    /// <summary>
    /// Add-in profiles (clsAddin) run from the messenger's start on a private SQL stand-in (as in
    /// tests/AddinsTest): each test adds an active Addin profile of this machine whose SQLJOBQuery names
    /// the add-in, queues rows, runs Starter until the rows move on, and stops it. Profiles are switched
    /// off after each test.
    /// </summary>
    [TestClass]
    public class AddinHost
    {
        [AssemblyInitialize]
        public static void StartDatabase(TestContext context) { SqlStandIn.Start(); }

        [AssemblyCleanup]
        public static void StopDatabase() { SqlStandIn.Stop(); }

        /// <summary>An active Addin profile of this machine, checked every second.</summary>
        public static void Profile(string id, string addin, bool send, string smtpServer, bool get = false, string pop3Server = null)
        {
            SqlStandIn.Sql("INSERT INTO NL_MailsProfiles (ProfileID, IsActive, ProfileType, SQLJOBQuery, CheckPeriod, CheckInterval, SMTPEnabled, SMTPServer, POP3Enabled, POP3Server) "
                + "VALUES (@p0, 1, 'Addin', @p1, 'S', 1, @p2, @p3, @p4, @p5)",
                id, addin, send, (object)smtpServer ?? DBNull.Value, get, (object)pop3Server ?? DBNull.Value);
            SqlStandIn.Sql("INSERT INTO NL_MailsProfilesComp (ProfileID, CompName) VALUES (@p0, @p1)", id, Environment.MachineName);
        }

        /// <summary>A row queued for sending (status Qued); returns its MailID.</summary>
        public static string Queue(string profileId, string recipient, string subject = null)
        {
            string mailId = Guid.NewGuid().ToString();
            SqlStandIn.Sql("INSERT INTO NL_Mails (MailID, ProfileID, Status, Recipient, Subject, CREDATE) VALUES (@p0, @p1, 'Qued', @p2, @p3, @p4)",
                mailId, profileId, recipient, (object)subject ?? DBNull.Value, DateTime.Now);
            return mailId;
        }

        /// <summary>Runs the messenger (Starter) until done() holds or 20 s pass.</summary>
        public static void Run(Func<bool> done)
        {
            Starter starter = new Starter();
            starter.Start();
            try
            {
                for (int i = 0; i < 100 && !done(); i++) Thread.Sleep(200);
            }
            finally
            {
                starter.Stop();
            }
        }


        /// <summary>Runs a program to its end; its standard output (and error).</summary>
        public static string Command(string file, string arguments, out int exitCode)
        {
            using (Process p = Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true }))
            {
                string output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
                p.WaitForExit();
                exitCode = p.ExitCode;
                return output;
            }
        }

        /// <summary>What a log file got after the given length.</summary>
        public static string Written(string log, long from)
        {
            if (!File.Exists(log)) return "";
            using (FileStream fs = new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                fs.Position = Math.Min(from, fs.Length);
                return new StreamReader(fs).ReadToEnd();
            }
        }

        /// <summary>After each test: no profile stays active for the next Starter.</summary>
        public static void SwitchOffProfiles() { SqlStandIn.Sql("UPDATE NL_MailsProfiles SET IsActive = 0"); }
    }
}
