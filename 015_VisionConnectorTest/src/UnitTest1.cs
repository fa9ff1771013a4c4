/*
 * Tests Starter's log lookup and command handling with MSTest. The two lookup tests read an
 * archive in the LogArchive folder under the test's base directory, so that file must ship with
 * the build. The command test runs the handler, then reads back the queued mail, its attachment
 * and the stored file through the data layer, so it needs a reachable database.
 */
using System;

namespace VisionConnectorTest {
    [Microsoft.VisualStudio.TestTools.UnitTesting.TestClass]
    public class UnitTest1 {
		[Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
		public void findLogExLineTest() {
			Bramero.Messenger.Lib.Starter starter = new Bramero.Messenger.Lib.Starter();
			// The path is built from BaseDirectory so the archive is found wherever the runner
			// puts its output.
			string startLine = starter.findLogExLine(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LogArchive", "Bramero.Messenger.Man_2015-02-28_2307.log"), new DateTime(2015, 02, 28, 22, 48, 0), 3);
			// The archive shipped in LogArchive: the first entry at or after 22:48.
			Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("2015-02-28 22:52:10 [D] [WP] Sprawdzanie POP3", startLine);
		}

		[Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
		public void findLogExTest() {
			Bramero.Messenger.Lib.Starter starter = new Bramero.Messenger.Lib.Starter();
			// The archive rotated at 23:07 holds 22:05; no log holds a day before it.
			string logFileName = starter.findLogEx(new DateTime(2015, 02, 28, 22, 05, 0), 3);
			Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LogArchive", "Bramero.Messenger.Man_2015-02-28_2307.log"), logFileName);
			// A time that no file covers gives an empty string rather than null or an exception.
			Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("", starter.findLogEx(new DateTime(2015, 02, 27, 22, 05, 0), 3));
		}

		[Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
		public void TestCommandHandler() {
			Bramero.Messenger.Lib.Starter starter = new Bramero.Messenger.Lib.Starter();
			// The reply to e is queued on the profile with the log of the last d hours attached.
			starter.CommandHandler("WP", "elog;e=someone@mail.example;d=3;p=2", "test@email.com");
			// This takes the first ToSend mail for the WP profile, so the queue must hold no older
			// mail for that profile.
			Bramero.Messenger.Data.dtNL_Mails reply = Bramero.Messenger.Data.dtNL_Mails.DB_GetByStatus("ToSend", "WP")[0];
			Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("someone@mail.example", reply.F_Recipient);
			Bramero.Messenger.Data.dtNL_MailsAttach attach = Bramero.Messenger.Data.dtNL_MailsAttach.DB_GetByMailID(reply.F_MailID)[0];
			Bramero.Base.Data.dtSYFiles log = Bramero.Base.Data.dtSYFiles.DB_GetByID2(attach.F_FileID2);
			// The attachment carries the live log's name, not the dated archive name.
			Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("Bramero.Messenger.Man.log", log.F_FileName);
			// The stored bytes are decoded as UTF-8, and the attached log must already hold the
			// handler's own record of this command and its sender.
			Microsoft.VisualStudio.TestTools.UnitTesting.StringAssert.Contains(System.Text.Encoding.UTF8.GetString(log.F_img), "Polecenie elog;e=someone@mail.example;d=3;p=2 od test@email.com");
		}

    }
}
