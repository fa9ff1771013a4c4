using System;

namespace VisionConnectorTest {
    [Microsoft.VisualStudio.TestTools.UnitTesting.TestClass]
    public class UnitTest1 {
		[Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
		public void findLogExLineTest() {
			Bramero.Messenger.Lib.Starter starter = new Bramero.Messenger.Lib.Starter();
			string startLine = starter.findLogExLine("d:\\Dev\\Vision4\\trunk\\VisionConnector\\VisionConnectorTest\\bin\\Debug\\LogArchive\\Bramero.Messenger.Man_2015-02-28_2307.log", new DateTime(2015, 02, 28, 22, 48, 0), 3);
			// Only a non-empty result passes; the AreEqual(1, 1) branch asserts nothing beyond
			// that. The archive path is absolute, so this test fails on machines without that
			// folder.
			if (startLine.Length > 0)
				Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(1, 1);
			else
				Microsoft.VisualStudio.TestTools.UnitTesting.Assert.Fail();
		}

		[Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
		public void findLogExTest() {
			Bramero.Messenger.Lib.Starter starter = new Bramero.Messenger.Lib.Starter();
			// Passes when any file name is returned for the given time and count of 3.
			string logFileName = starter.findLogEx(new DateTime(2015, 02, 28, 22, 05, 0), 3);
			if (logFileName.Length > 0)
				Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(1, 1);
			else
				Microsoft.VisualStudio.TestTools.UnitTesting.Assert.Fail();
		}

		[Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
		public void TestCommandHandler() {
			Bramero.Messenger.Lib.Starter starter = new Bramero.Messenger.Lib.Starter();
			// No assertion on the outcome; the test fails only if CommandHandler throws.
			starter.CommandHandler("WP", "elog;e=someone@mail.example;d=3;p=2", "test@email.com");
			Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(1, 1);
		}

    }
}
