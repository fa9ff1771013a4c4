/*
 * Checks two file-backed pieces of the messenger interface. A ConfigSettingsDatabase subclass
 * fills its public fields and its SQL connection string from a key=value file. ControlCollection
 * reads, applies and saves a semicolon-separated control layout for an add-in. All three layout
 * tests write to the same MessengerTest.Add file. Each one first sets that file to a known state,
 * so the order in which the tests run does not matter.
 */
using System;
using System.IO;
using System.Text;
using Bramero.Messenger.Interface;
using Bramero.Tools.Settings;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace MessengerTest
{
    [TestClass]
    public class LayoutAndSettingsTest
    {
        /// <summary>
        /// The base constructor's two strings name the file TestSettings.cfm, which the test writes
        /// beside the assembly. Load assigns matching keys to these public fields.
        /// </summary>
        class TestSettings : ConfigSettingsDatabase
        {
            public int Debug = 1;
            public string ServiceName = "none";
            public TestSettings() : base("TestSettings", "cfm") { }
        }

        [TestMethod]
        public void SettingsFileFillsFieldsAndConnectionString()
        {
            File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestSettings.cfm"),
                "# test\nDebug=0\nServiceName=Svc\nSQLServerName=127.0.0.1,1433\nSQLDatabase=DB\nSQLUsername=sa\nSQLPassword=pw\nUnknown=1\n");
            TestSettings s = new TestSettings();
            s.Load();
            Assert.AreEqual(0, s.Debug);
            Assert.AreEqual("Svc", s.ServiceName);
            // The "#" line and the Unknown key are ignored. The four SQL* keys become the
            // connection string in this fixed order, with a trailing semicolon.
            Assert.AreEqual("Data Source=127.0.0.1,1433;Initial Catalog=DB;User ID=sa;Password=pw;", s.ConnectionStringSQL);
        }

        /// <summary>
        /// A do-nothing add-in; ControlCollection is only given it to locate the layout file.
        /// </summary>
        class TestAddin : IAMAddin
        {
            public ControlCollection Configure { get; set; }
            public string ProfileID { get; set; }
            public Bramero.Messenger.Data.dtNL_MailsProfiles Settings { get; set; }
            public ConfigSettingsDatabase GlobalSettings { get; set; }
            public void doGet(ref Bramero.Messenger.Data.dtNL_Mails item) { }
            public void doSend(ref Bramero.Messenger.Data.dtNL_Mails item) { }
            public void doStatus(ref Bramero.Messenger.Data.dtNL_Mails item) { }
        }

        [TestMethod]
        public void LayoutSavedAndReadBackMatches()
        {
            // The layout file sits beside the interface assembly, named after the add-in's namespace.
            string file = Path.Combine(Path.GetDirectoryName(typeof(ControlCollection).Assembly.Location), "MessengerTest.Add");
            // Per line: control name, text, visibility and width come first; the remaining numbers
            // are position and size. txtPort's empty text field keeps the control's own text.
            File.WriteAllText(file, "lblHost;Host;True;120;10;20\ntxtPort;;False;60;40;20\n");
            ControlCollection loaded = new ControlCollection(new TestAddin());

            // A field the layout does not know is recorded from the form, and Save writes the file.
            System.Windows.Forms.Control added = new System.Windows.Forms.Label { Name = "lblNew", Text = "New", Width = 30, Top = 70, Left = 5 };
            // lblNew is missing from the layout, so its current text and geometry are recorded, to
            // be written by Save.
            loaded.configureControl(ref added);
            System.Windows.Forms.Control known = new System.Windows.Forms.Label { Name = "lblHost", Text = "x" };
            loaded.configureControl(ref known);
            // A known control takes its text and width from the layout and loses whatever the form
            // gave it.
            Assert.AreEqual("Host", known.Text);
            Assert.AreEqual(120, known.Width);
            loaded.Save();

            // A fresh instance re-reads the file. lblNew then shows the values recorded at 143,
            // which proves that Save wrote them.
            ControlCollection again = new ControlCollection(new TestAddin());
            System.Windows.Forms.Control check = new System.Windows.Forms.Label { Name = "lblNew" };
            again.configureControl(ref check);
            Assert.AreEqual("New", check.Text);
            Assert.AreEqual(70, check.Top);
            System.Windows.Forms.Control port = new System.Windows.Forms.TextBox { Name = "txtPort", Text = "21" };
            again.configureControl(ref port);
            // The layout's empty text leaves "21" in place, while its False and 60 are applied.
            Assert.AreEqual("21", port.Text);
            Assert.IsFalse(port.Visible);
            Assert.AreEqual(60, port.Width);
        }

        [TestMethod]
        public void LabelWithASemicolonIsReadBackWhole()
        {
            string file = Path.Combine(Path.GetDirectoryName(typeof(ControlCollection).Assembly.Location), "MessengerTest.Add");
            // Removing the file starts the collection with no layout at all.
            File.Delete(file);
            ControlCollection first = new ControlCollection(new TestAddin());
            System.Windows.Forms.Control added = new System.Windows.Forms.Label { Name = "lblAddress", Text = "Adres; port" };
            first.configureControl(ref added);
            first.Save();

            System.Windows.Forms.Control check = new System.Windows.Forms.Label { Name = "lblAddress" };
            new ControlCollection(new TestAddin()).configureControl(ref check);
            // The ';' inside the text would otherwise split the field, so Save must write the text
            // in a way the reader gets back whole.
            Assert.AreEqual("Adres; port", check.Text);
        }

        [TestMethod]
        public void LayoutWithABadLineIsNotOverwritten()
        {
            string file = Path.Combine(Path.GetDirectoryName(typeof(ControlCollection).Assembly.Location), "MessengerTest.Add");
            // "nope" is not a boolean on the middle line. The test requires Save to leave such a
            // file byte for byte as it was, not rewrite it from the lines it could parse.
            string layout = "a;A;True;1;2;3\nb;B;nope;1;2;3\nc;C;True;1;2;3\n";
            File.WriteAllText(file, layout);
            new ControlCollection(new TestAddin()).Save();
            Assert.AreEqual(layout, File.ReadAllText(file));
        }
    }
}
