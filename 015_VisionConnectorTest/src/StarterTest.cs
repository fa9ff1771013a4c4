using System;
using System.Diagnostics;
using System.IO;
using Bramero.Messenger.Lib;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using TestShared;

namespace VisionConnectorTest
{
    [TestClass]
    public class StarterTest
    {
        /// <summary>
        /// Runs once before any test of the assembly. Both tests share this database and leave
        /// their rows in it, so each test uses its own profile ids.
        /// </summary>
        [AssemblyInitialize]
        public static void StartDatabase(TestContext context) { SqlStandIn.Start(); }

        [AssemblyCleanup]
        public static void StopDatabase() { SqlStandIn.Stop(); }

        [TestMethod, Timeout(60000)]
        public void StartRunsActiveProfilesOfThisMachineAndStopWaitsForThem()
        {
            // Two active profiles of this machine (type by name and by number) and an inactive one.
            foreach (var p in new[] { new { Id = "VD1", Type = "VData", Active = 1 }, new { Id = "VD2", Type = "9", Active = 1 }, new { Id = "VD3", Type = "VData", Active = 0 } })
            {
                // VD2 gives its type as the number "9", and VD3 differs from VD1 only in IsActive.
                // The asserts therefore expect the type to be accepted in either form, and only
                // the inactive flag to keep VD3 out.
                SqlStandIn.Sql("INSERT INTO NL_MailsProfiles (ProfileID, IsActive, ProfileType, SQLJOBQuery, CheckPeriod, CheckInterval) VALUES (@p0, @p1, @p2, 'put;get', 'S', 1)", p.Id, p.Active, p.Type);
                SqlStandIn.Sql("INSERT INTO NL_MailsProfilesComp (ProfileID, CompName) VALUES (@p0, @p1)", p.Id, Environment.MachineName);
            }
            string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Bramero.Messenger.Man.log");
            // If the log already holds 10 000 bytes, reading starts at byte 10 000, so lines from
            // earlier runs cannot satisfy the asserts.
            long from = File.Exists(log) ? new FileInfo(log).Length : 0;

            Starter starter = new Starter();
            starter.Start();
            starter.Stop();

            // Stop returns once each client reports Stoped; the checker thread then logs "Zatrzymany".
            string written = "";
            // Polls up to 50 times, sleeping 100 ms after each read (about 5 s), until both stop
            // lines appear. FileShare.ReadWrite lets the log be read while the logger still holds
            // it open for writing.
            for (int i = 0; i < 50 && !(written.Contains("[VD1] Zatrzymany") && written.Contains("[VD2] Zatrzymany")); i++, System.Threading.Thread.Sleep(100))
                using (FileStream fs = new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    fs.Position = from;
                    written = new StreamReader(fs).ReadToEnd();
                }
            StringAssert.Contains(written, "[VD1] clsVDataClient uruchomiony");
            StringAssert.Contains(written, "[VD2] clsVDataClient uruchomiony");
            Assert.IsFalse(written.Contains("[VD3]"));
            StringAssert.Contains(written, "[VD1] Zatrzymany");
            StringAssert.Contains(written, "[VD2] Zatrzymany");
        }

        [TestMethod, Timeout(60000)]
        public void ProgramWithItsInputAtAnEndRunsUntilSigterm()
        {
            SqlStandIn.Sql("INSERT INTO NL_MailsProfiles (ProfileID, IsActive, ProfileType, SQLJOBQuery, CheckPeriod, CheckInterval) VALUES ('VD4', 1, 'VData', 'put;get', 'S', 1)");
            SqlStandIn.Sql("INSERT INTO NL_MailsProfilesComp (ProfileID, CompName) VALUES ('VD4', @p0)", Environment.MachineName);
            string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Bramero.Messenger.Man.log");
            long from = File.Exists(log) ? new FileInfo(log).Length : 0;

            // As a service manager or nohup starts it: its standard input is at an end from the start.
            Process man = Process.Start(new ProcessStartInfo("mono", "Bramero.Messenger.Man.exe") { UseShellExecute = false, RedirectStandardInput = true, WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory });
            // Closing the redirected input gives the child end-of-input at once; the next assert
            // fails if it exits within 5 s.
            man.StandardInput.Close();
            Assert.IsFalse(man.WaitForExit(5000), "the program stopped when its input ended");

            // Waiting for kill ensures the signal has been sent before the 30 s wait for a clean
            // exit with code 0.
            Process.Start("kill", "-TERM " + man.Id).WaitForExit();
            Assert.IsTrue(man.WaitForExit(30000));
            Assert.AreEqual(0, man.ExitCode);
            using (FileStream fs = new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                fs.Position = from;
                string written = new StreamReader(fs).ReadToEnd();
                StringAssert.Contains(written, "[VD4] clsVDataClient uruchomiony");
                StringAssert.Contains(written, "Stop");
            }
        }
    }
}
