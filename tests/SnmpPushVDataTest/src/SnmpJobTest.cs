/*
 * Drives the messenger's SNMP path against a real snmpd agent. Class setup writes a config into a
 * temp directory, starts snmpd in the foreground on a free loopback UDP port, and waits for its
 * version banner in the log; cleanup kills it and deletes the directory. Each test creates a
 * profile naming the agent and queues a row whose subject selects GET, SET or WALK and whose body
 * lists OIDs and optional overrides. It runs a Starter until the row is past WAITING, then checks
 * the status, the values in the delivery report and the error fields. All tests share the one
 * agent and its port.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Bramero.Messenger.Data;
using Bramero.Messenger.Lib;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace SnmpPushVDataTest
{
    /// <summary>
    /// SNMP profile (clsSNMPClient) from the messenger's start against Debian's snmpd on a free
    /// loopback UDP port: read community "public", read-write community "private".
    /// </summary>
    [TestClass]
    public class SnmpJobTest
    {
        static Process agent;
        static int port;
        static string dir;

        [ClassInitialize]
        public static void StartAgent(TestContext context)
        {
            // A fresh directory per run holds the config, the log and snmpd's persistent state, so
            // a run never reuses another run's files.
            dir = Path.Combine(Path.GetTempPath(), "snmpd-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "snmpd.conf"), "rwcommunity private 127.0.0.1\nrocommunity public 127.0.0.1\n");
            port = Jobs.FreeUdpPort();
            // -f keeps snmpd in the foreground so the Process handle is the agent itself. -Lf
            // sends its log to the file read below, -C skips the default config files, and -c
            // loads only the config written here.
            ProcessStartInfo start = new ProcessStartInfo("/usr/sbin/snmpd", string.Format("-f -Lf \"{0}\" -C -c \"{1}\" udp:127.0.0.1:{2}", Path.Combine(dir, "snmpd.log"), Path.Combine(dir, "snmpd.conf"), port)) { UseShellExecute = false };
            // Pointing MIBDIRS at a missing directory and clearing MIBS stops MIB files from being
            // loaded. SNMP_PERSISTENT_DIR keeps the agent's saved state inside the temp directory.
            start.EnvironmentVariables["MIBDIRS"] = "/nonexistent";
            start.EnvironmentVariables["MIBS"] = "";
            start.EnvironmentVariables["SNMP_PERSISTENT_DIR"] = dir;
            agent = Process.Start(start);
            string log = Path.Combine(dir, "snmpd.log");
            // WaitUntil ends early if the process exits. The extra HasExited check turns either an
            // early exit or a timeout into one exception that carries the log text.
            if (!Jobs.WaitUntil(() => agent.HasExited || (File.Exists(log) && File.ReadAllText(log).Contains("NET-SNMP version"))) || agent.HasExited)
                throw new InvalidOperationException("snmpd did not start: " + (File.Exists(log) ? File.ReadAllText(log) : ""));
        }

        [ClassCleanup]
        public static void StopAgent()
        {
            Jobs.Kill(agent);
            // The bounded wait lets the process finish ending before its directory is deleted.
            agent.WaitForExit(5000);
            Directory.Delete(dir, true);
        }

        static void SnmpProfile(string id)
        {
            // The agent's address, read community and port come from the profile (SMTPServer, UserName, SMTPPort).
            Jobs.Profile(id, "SNMP", "SMTPServer, UserName, SMTPPort", "'127.0.0.1', 'public', @p2", port);
        }

        [TestMethod, Timeout(60000)]
        public void GetStoresAgentValues()
        {
            SnmpProfile("SNMPGET");
            // The body lists one OID per CRLF-terminated line, here sysName.0 followed by
            // sysDescr.0.
            string mailID = Jobs.Queue("SNMPGET", "WAITING", null, "SNMP:GET", "1.3.6.1.2.1.1.5.0\r\n1.3.6.1.2.1.1.1.0\r\n");

            Starter starter = new Starter();
            starter.Start();
            dtNL_Mails mail = Jobs.WaitPast(mailID, "WAITING");
            starter.Stop();

            Assert.AreEqual("SENT_SNMP", mail.F_Status, mail.F_ErrorMessage);
            string[] values = mail.F_DeliveryReport.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            Assert.AreEqual(2, values.Length, mail.F_DeliveryReport);
            Assert.AreEqual(Environment.MachineName, values[0]);
            StringAssert.StartsWith(values[1], "Linux");
            Assert.AreNotEqual(DateTime.MinValue, mail.F_SendDate);
        }

        [TestMethod, Timeout(60000)]
        public void SetWritesValueThatGetReadsBack()
        {
            SnmpProfile("SNMPSET");
            // The random suffix makes the written location differ between runs, so a value left
            // over from an earlier run cannot pass.
            string location = "Magazyn" + new Random().Next(1000, 9999);
            // Address, write community and port given in the message override the profile's.
            string setID = Jobs.Queue("SNMPSET", "WAITING", null, "snmp:set", "IP=127.0.0.1\nCOM=private\nPORT=" + port + "\n1.3.6.1.2.1.1.6.0 s " + location + "\n");

            Starter starter = new Starter();
            starter.Start();
            dtNL_Mails set = Jobs.WaitPast(setID, "WAITING");
            // The GET is queued only after the SET row has finished, and both run under the same
            // Starter, so the GET reads what the SET wrote.
            string getID = Jobs.Queue("SNMPSET", "WAITING", null, "SNMP:GET", "1.3.6.1.2.1.1.6.0");
            dtNL_Mails get = Jobs.WaitPast(getID, "WAITING");
            starter.Stop();

            Assert.AreEqual("SENT_SNMP", set.F_Status, set.F_ErrorMessage);
            // The SET row's report holds the value stored for the OID, which is the new location.
            Assert.AreEqual(location + Environment.NewLine, set.F_DeliveryReport);
            Assert.AreEqual("SENT_SNMP", get.F_Status, get.F_ErrorMessage);
            Assert.AreEqual(location + Environment.NewLine, get.F_DeliveryReport);
        }

        [TestMethod, Timeout(60000)]
        public void WalkListsTheSubtree()
        {
            SnmpProfile("SNMPWALK");
            // WALK takes a subtree root, here the system group, rather than a leaf OID.
            string mailID = Jobs.Queue("SNMPWALK", "WAITING", null, "SNMP:WALK", "1.3.6.1.2.1.1");

            Starter starter = new Starter();
            starter.Start();
            dtNL_Mails mail = Jobs.WaitPast(mailID, "WAITING");
            starter.Stop();

            Assert.AreEqual("SENT_SNMP", mail.F_Status, mail.F_ErrorMessage);
            string[] lines = mail.F_DeliveryReport.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            Assert.IsTrue(lines.Length > 5, mail.F_DeliveryReport);
            // Each line has the form OID=<oid>, Value=<value>, and every OID must lie under the
            // requested root.
            Assert.IsTrue(lines.All(l => l.StartsWith("OID=1.3.6.1.2.1.1.")), mail.F_DeliveryReport);
            CollectionAssert.Contains(lines, "OID=1.3.6.1.2.1.1.5.0, Value=" + Environment.MachineName);
        }

        [TestMethod, Timeout(60000)]
        public void UnknownOidIsAnsweredAsSuch()
        {
            SnmpProfile("SNMPBAD");
            string mailID = Jobs.Queue("SNMPBAD", "WAITING", null, "SNMP:GET", "1.3.6.1.2.1.1.99.0");

            Starter starter = new Starter();
            starter.Start();
            dtNL_Mails mail = Jobs.WaitPast(mailID, "WAITING");
            starter.Stop();

            Assert.AreEqual("SENT_SNMP", mail.F_Status, mail.F_ErrorMessage);
            // An unknown OID still counts as sent: the agent's NoSuchObject answer is stored as
            // the value, and no error is counted.
            Assert.AreEqual("NoSuchObject" + Environment.NewLine, mail.F_DeliveryReport);
            Assert.AreEqual(0, mail.F_ErrorCount);
        }

        [TestMethod, Timeout(60000)]
        public void ProfileAddressNotAnIpRejectsMessageAndBatchGoesOn()
        {
            // The profile's address is a host name; only the second message names its agent (IP=).
            Jobs.Profile("SNMPHOST", "SNMP", "SMTPServer, UserName, SMTPPort", "'snmp-agent', 'public', @p2", port);
            // This row has no IP= line, so the only address it can use is the profile's host name.
            string noIpID = Jobs.Queue("SNMPHOST", "WAITING", null, "SNMP:GET", "1.3.6.1.2.1.1.5.0");
            // The IP= line overrides the profile's address for this row only.
            string ipID = Jobs.Queue("SNMPHOST", "WAITING", null, "SNMP:GET", "IP=127.0.0.1\n1.3.6.1.2.1.1.5.0");

            Starter starter = new Starter();
            starter.Start();
            // The row with an address is awaited first. It must be sent even though the other row
            // of the same profile fails.
            dtNL_Mails withIp = Jobs.WaitPast(ipID, "WAITING");
            dtNL_Mails noIp = Jobs.WaitPast(noIpID, "WAITING");
            starter.Stop();

            Assert.AreEqual("SENT_SNMP", withIp.F_Status, withIp.F_ErrorMessage);
            Assert.AreEqual(Environment.MachineName + Environment.NewLine, withIp.F_DeliveryReport);
            Assert.AreEqual("REJECT", noIp.F_Status);
            // The rejected row ends with an error count of three, and its message shows the host
            // name in angle brackets.
            Assert.AreEqual(3, noIp.F_ErrorCount);
            StringAssert.Contains(noIp.F_ErrorMessage, "<snmp-agent>");
        }
    }
}
