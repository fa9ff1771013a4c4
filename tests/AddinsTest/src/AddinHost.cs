using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Bramero.Messenger.Data;
using Bramero.Messenger.Lib;
using Bramero.Tools.DataAccess;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using TestShared;

namespace AddinsTest
{
    /// <summary>
    /// Add-in profiles (clsAddin) run from the messenger's start on a private SQL stand-in: each test
    /// adds an active Addin profile of this machine whose SQLJOBQuery names the add-in, queues rows,
    /// runs Starter until the rows move on, and stops it. Profiles are switched off after each test.
    /// </summary>
    [TestClass]
    public class AddinHost
    {
        [AssemblyInitialize]
        public static void StartDatabase(TestContext context) { SqlStandIn.Start(); }

        [AssemblyCleanup]
        public static void StopDatabase() { SqlStandIn.Stop(); }

        /// <summary>An active Addin profile of this machine, checked every second.</summary>
        public static void Profile(string id, string addin, bool send, string smtpServer, bool get = false, string pop3Server = null,
            string userName = null, string password = null, string fromEmail = null, string displayName = null)
        {
            SqlStandIn.Sql("INSERT INTO NL_MailsProfiles (ProfileID, IsActive, ProfileType, SQLJOBQuery, CheckPeriod, CheckInterval, SMTPEnabled, SMTPServer, POP3Enabled, POP3Server, UserName, Password, FromEmail, DisplayName) "
                + "VALUES (@p0, 1, 'Addin', @p1, 'S', 1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9)",
                id, addin, send, (object)smtpServer ?? DBNull.Value, get, (object)pop3Server ?? DBNull.Value, (object)userName ?? DBNull.Value,
                (object)password ?? DBNull.Value, (object)fromEmail ?? DBNull.Value, (object)displayName ?? DBNull.Value);
            SqlStandIn.Sql("INSERT INTO NL_MailsProfilesComp (ProfileID, CompName) VALUES (@p0, @p1)", id, Environment.MachineName);
        }

        /// <summary>A row queued for sending (status Qued); returns its MailID.</summary>
        public static string Queue(string profileId, string recipient, string subject = null, string body = null, int secondsAgo = 0)
        {
            string mailId = Guid.NewGuid().ToString();
            SqlStandIn.Sql("INSERT INTO NL_Mails (MailID, ProfileID, Status, Recipient, Subject, HtmlBody, CREDATE) VALUES (@p0, @p1, 'Qued', @p2, @p3, @p4, @p5)",
                mailId, profileId, recipient, (object)subject ?? DBNull.Value, (object)body ?? DBNull.Value, DateTime.Now.AddSeconds(-secondsAgo));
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

        public static object Scalar(string sql, string value)
        {
            return SqlHelper.ExecuteScalar(SqlStandIn.ConnectionString, CommandType.Text, sql, new SqlParameter("@p0", value));
        }


        /// <summary>Rows the add-in's doGet stored for the profile (MailID get_...).</summary>
        public static dtNL_Mails[] Received(string profileId)
        {
            return dtNL_Mails.DB_GetByProfileID(profileId).Where(m => m.F_MailID.StartsWith("get_")).ToArray();
        }

        /// <summary>After each test: no profile stays active for the next Starter.</summary>
        public static void SwitchOffProfiles() { SqlStandIn.Sql("UPDATE NL_MailsProfiles SET IsActive = 0"); }
    }
}
