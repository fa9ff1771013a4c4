/*
 * Tests the Report wrapper on small XML templates written to the temp folder. Each test builds a
 * Report through NewReport: template path, database login, then a name=value; parameter string.
 * The tests check PDF and Word exports, the parameter list, the modal viewer, and the error text
 * for a missing or unconvertible parameter value.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Bramero.Crystal.Reports;
using Bramero.Tools.Interfaces;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ReportsTest
{
    /// <summary>
    /// Report (006) on a template of the CrystalDecisions stand-in (stubs/CrystalDecisions).
    /// </summary>
    [TestClass]
    public class ReportTests
    {
        private static string Template(string more)
        {
            // A new Guid per call gives each test its own template file.
            string path = Path.Combine(Path.GetTempPath(), "ReportsTest_" + Guid.NewGuid().ToString("N") + ".rpt");
            File.WriteAllText(path,
                "<Report Title=\"Zamówienie\">" +
                "<Table Name=\"Orders\" />" +
                "<Parameter Name=\"Customer\" Prompt=\"Klient\"><Default>A</Default><Default>B</Default></Parameter>" +
                "<Parameter Name=\"Amount\" Type=\"NumberField\" />" +
                "<Parameter Name=\"pm-Orders.ID\" />" + more +
                "</Report>");
            return path;
        }

        private static Report NewReport(string parameters, string more = "")
        {
            Report report = new Report();
            report.FilePath = Template(more);
            // These login values later appear in the Word export, without the password.
            report.InitializeDB("127.0.0.1", "Bramero", "sa", "secret");
            report.SetParams(parameters);
            return report;
        }

        private static string Text(Stream stream)
        {
            // The export stream is read as UTF-8 text, so the assertions can match strings.
            return new StreamReader(stream, Encoding.UTF8).ReadToEnd();
        }

        [TestMethod]
        public void ExportWithParameters()
        {
            Report report = NewReport("Customer=Jan Kowalski;Amount=12;");
            StringAssert.StartsWith(Text(report.GetOutputStream2(IARxReport.eOutputType.PDF)), "%PDF-");
            string word = Text(report.GetOutputStream2(IARxReport.eOutputType.Word));
            StringAssert.Contains(word, "Customer = Jan Kowalski");
            StringAssert.Contains(word, "Amount = 12");
            // The Word export lists the parameter values and the database login it was given.
            StringAssert.Contains(word, "Server=127.0.0.1; Database=Bramero; User=sa");
        }

        [TestMethod]
        public void ListParameters()
        {
            Report.Param[] names = NewReport("").GetParameterNames();
            CollectionAssert.AreEqual(new[] { "Customer", "Amount" }, names.Select(p => p.ParamFieldName).ToArray());
            Assert.AreEqual("Klient", names[0].ParamPrompt);
            // Each default value is followed by ';', so defaults A and B give "A;B;".
            Assert.AreEqual("A;B;", names[0].DefaultValue);
        }

        [TestMethod]
        public void ShowViewer()
        {
            Report report = NewReport("Customer=Jan;Amount=3");
            string shown = null;
            // close starts as null so the lambda can remove itself from Application.Idle.
            EventHandler close = null;
            close = (s, e) =>
            {
                // Unsubscribing first makes the handler run only once, on the first idle of the
                // dialog's message loop.
                Application.Idle -= close;
                Form viewer = Application.OpenForms.Cast<Form>().Last();
                shown = string.Join("\n", viewer.Controls[0].Controls.Cast<Control>().Select(c => c.Text));
                // Closing the viewer ends the modal loop, so ShowDialog at 440 returns.
                viewer.Close();
            };
            Application.Idle += close;
            report.ShowDialog();
            StringAssert.Contains(shown, "Customer = Jan");
        }

        [TestMethod]
        public void UnknownParameterIsReported()
        {
            Report report = NewReport("Customr=Jan;Amount=3");
            Exception ex = Assert.ThrowsException<Exception>(() => report.GetOutputStream2(IARxReport.eOutputType.PDF));
            // The misspelled "Customr" does not supply Customer, and the export fails with this
            // exact message.
            Assert.AreEqual("Brak parametru Customer - [4]Customer", ex.Message);
        }

        [TestMethod]
        public void LinkedShortParameterIsSkipped()
        {
            // A parameter marked Linked is not listed and needs no value for the export to
            // succeed.
            Report report = NewReport("Customer=Jan;Amount=3", "<Parameter Name=\"Lnk\" Linked=\"true\" />");
            CollectionAssert.DoesNotContain(report.GetParameterNames().Select(p => p.ParamFieldName).ToArray(), "Lnk");
            StringAssert.StartsWith(Text(report.GetOutputStream2(IARxReport.eOutputType.PDF)), "%PDF-");
        }

        [TestMethod]
        public void ViewerExportConvertsParameters()
        {
            string date = "<Parameter Name=\"AsOf\" Type=\"DateField\" />";
            string word = Text(NewReport("Customer=Jan;Amount=3;AsOf=2024-03-15", date).GetOutputStream(IARxReport.eOutputType.Word));
            // The DateField value given as year-month-day is written back as a full date and time.
            StringAssert.Contains(word, "AsOf = 03/15/2024 00:00:00");
            Report report = NewReport("Customer=Jan;Amount=dużo;AsOf=2024-03-15", date);
            Exception ex = Assert.ThrowsException<Exception>(() => report.GetOutputStream(IARxReport.eOutputType.PDF));
            // "dużo" cannot become a NumberField. GetOutputStream and GetOutputStream2 must then
            // fail with the same message.
            Assert.AreEqual(Assert.ThrowsException<Exception>(() => report.GetOutputStream2(IARxReport.eOutputType.PDF)).Message, ex.Message);
            StringAssert.EndsWith(ex.Message, " - [4]Amount");
        }
    }
}
