/*
 * Checks the messenger's VisionData profile, which reads a DataSet from one SOAP service path and
 * writes it to another. A helper process on a free port serves the paths with a fixed user and
 * password. Each test seeds a source path through exec, registers a profile naming the source and
 * target paths, and runs a Starter. It then reads the target back through the same proxy class the
 * messenger uses. The two tests use separate source and target paths, so neither sees the other's
 * data.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Linq;
using Bramero.Messenger.Lib;
using Bramero.Messenger.Lib.VisionData;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using TestShared;

namespace SnmpPushVDataTest
{
    /// <summary>
    /// VisionData profile (clsVDataClient) from the messenger's start against the SOAP service's
    /// stand-in (stubs/VisionDataService): each cycle exec(get) on the POP3Server service and
    /// exec(put, its DataSet) on the SMTPServer service.
    /// </summary>
    [TestClass]
    public class VisionDataJobTest
    {
        /// <summary>
        /// This pair is given to the process at start and also sent by Exec, so the test's direct
        /// calls use the same credentials as the process.
        /// </summary>
        const string User = "vision", Password = "tajne";
        static Process service;
        static string url;

        [ClassInitialize]
        public static void StartService(TestContext context)
        {
            int port = SqlStandIn.FreePort();
            service = Jobs.StartStandIn("VisionDataService", port, User, Password);
            url = "http://127.0.0.1:" + port + "/";
        }

        [ClassCleanup]
        public static void StopService()
        {
            Jobs.Kill(service);
        }

        /// <summary>exec on a service through the messenger's own proxy.</summary>
        static DataSet Exec(string path, string command, DataSet data)
        {
            // Each direct call is bounded by a 10-second timeout, and the proxy is disposed after
            // it.
            using (VisionData service = new VisionData { Url = url + path, Timeout = 10000 })
            {
                service.UserCredentialsValue = new UserCredentials { userName = User, password = Password };
                return service.exec(command, data);
            }
        }

        static DataSet Orders()
        {
            // Two rows with int, string and decimal columns let the test compare both values and
            // types after the round trip.
            DataSet ds = new DataSet("Zamowienia");
            DataTable t = ds.Tables.Add("Orders");
            t.Columns.Add("OrderID", typeof(int));
            t.Columns.Add("Customer", typeof(string));
            t.Columns.Add("Amount", typeof(decimal));
            t.Rows.Add(1, "Jan Kowalski", 120.50m);
            t.Rows.Add(2, "Anna Nowak", 99.99m);
            return ds;
        }

        [TestMethod, Timeout(60000)]
        public void GetResultIsPutToTheOtherService()
        {
            // zapisz stores the DataSet under zrodlo1, the path the profile's POP3Server points
            // at. The same two command words appear, separated by a semicolon, in SQLJOBQuery.
            Exec("zrodlo1", "zapisz", Orders());
            // GET: POP3Server, user DisplayName, password Password; PUT: SMTPServer, user FromEmail, password UserName.
            Jobs.Profile("VDATA", "VData", "SQLJOBQuery, POP3Enabled, POP3Server, DisplayName, Password, SMTPEnabled, SMTPServer, FromEmail, UserName",
                "'zapisz;pobierz', 1, @p2, @p3, @p4, 1, @p5, @p3, @p4", url + "zrodlo1", User, Password, url + "cel1");

            Starter starter = new Starter();
            starter.Start();
            DataSet put = null;
            // Reading the target gives null until data has been put there, so the loop polls until
            // a DataSet appears. The assignment inside the lambda keeps the last result for the
            // asserts.
            Jobs.WaitUntil(() => (put = Exec("cel1", "pobierz", null)) != null);
            starter.Stop();

            Assert.IsNotNull(put);
            DataTable orders = put.Tables["Orders"];
            // Each row's values, including decimal scale, must arrive unchanged after the GET and
            // the PUT.
            CollectionAssert.AreEqual(new object[] { 1, "Jan Kowalski", 120.50m }, orders.Rows[0].ItemArray);
            CollectionAssert.AreEqual(new object[] { 2, "Anna Nowak", 99.99m }, orders.Rows[1].ItemArray);
            Assert.AreEqual(2, orders.Rows.Count);
        }

        [TestMethod, Timeout(60000)]
        public void WrongCredentialsAreRefused()
        {
            Exec("zrodlo2", "zapisz", Orders());
            Jobs.Profile("VDBAD", "VData", "SQLJOBQuery, POP3Enabled, POP3Server, DisplayName, Password, SMTPEnabled, SMTPServer, FromEmail, UserName",
                "'zapisz;pobierz', 1, @p2, @p3, 'zle', 1, @p4, @p3, 'zle'", url + "zrodlo2", User, url + "cel2");
            // Recording the log length before the start lets LogSince read only the lines written
            // during this test.
            long from = Jobs.LogLength();

            Starter starter = new Starter();
            starter.Start();
            // The wait ends as soon as the PUT line appears; the GET line is checked afterwards in
            // the same slice of the log.
            Jobs.WaitUntil(() => Jobs.LogSince(from).Contains("[VDBAD].runVData WebService_PUT"));
            starter.Stop();

            string log = Jobs.LogSince(from);
            StringAssert.Contains(log, "[VDBAD].runVData WebService_GET Access denied");
            StringAssert.Contains(log, "[VDBAD].runVData WebService_PUT Access denied");
            // Nothing may have reached the target path, so reading it still gives null.
            Assert.IsNull(Exec("cel2", "pobierz", null));
        }
    }
}
