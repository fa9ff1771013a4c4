/*
 * Tests clsFileClient profiles through Jobs. A temp folder created once per class holds an out
 * share for sending and an in share for receiving. Each test creates a profile with Authentication
 * on, lets Jobs.Run drive the Starter, and checks files on disk and rows in the database.
 * Jobs.EndProfiles switches all profiles off after each test.
 */
using System;
using System.IO;
using System.Linq;
using Bramero.Messenger.Data;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace FilesTest
{
    /// <summary>
    /// File-share profiles (clsFileClient) from the messenger's start. A share is a local folder here:
    /// with Authentication set, NetworkConnection only checks that the folder can be reached. The
    /// code joins paths with '\', which MONO_IOMAP=all maps to '/'.
    /// </summary>
    [TestClass]
    public class FileShareTest
    {
        /// <summary>
        /// Created in MakeShare and deleted with all its contents in RemoveShare.
        /// </summary>
        static string root;

        [ClassInitialize]
        public static void MakeShare(TestContext context) { root = Jobs.TempFolder(); }

        [ClassCleanup]
        public static void RemoveShare() { Directory.Delete(root, true); }

        [TestCleanup]
        public void EndProfiles() { Jobs.EndProfiles(); }

        [TestMethod, Timeout(60000)]
        public void QueuedAttachmentGoesToTheSubjectFolderOfTheShare()
        {
            string share = Path.Combine(root, "out");
            Directory.CreateDirectory(share);
            // The send share carries a trailing backslash; the row's subject, Faktury, names the
            // subfolder the attachment goes to.
            Jobs.Profile("FILEOUT", "File", share + "\\", Path.Combine(root, "in"), "przetworzone", "DOMENA\\jan", "haslo", send: true, receive: false, leaveMsg: false, authentication: true);
            // Status eNew marks the row for sending, with faktura.txt as its one attachment.
            string mailID = Jobs.Queue("FILEOUT", "eNew", "Faktury", "faktura.txt", "FV 3/2024");

            Jobs.Run(() => dtNL_Mails.DB_GetByID(mailID).F_Status != "eNew");

            dtNL_Mails mail = dtNL_Mails.DB_GetByID(mailID);
            Assert.AreEqual("eSent", mail.F_Status, mail.F_ErrorMessage);
            // The send date is set to the day of the run.
            Assert.AreEqual(DateTime.Today, mail.F_SendDate.Date);
            Assert.AreEqual("FV 3/2024", File.ReadAllText(Path.Combine(share, "Faktury", "faktura.txt")));
        }

        [TestMethod, Timeout(60000)]
        public void FileInTheShareBecomesOneMessageAndMovesToTheProcessedFolder()
        {
            string share = Path.Combine(root, "in");
            Directory.CreateDirectory(share);
            File.WriteAllText(Path.Combine(share, "raport.txt"), "stan: 7");
            // FromEmail przetworzone names the folder under the share that processed files move
            // to.
            Jobs.Profile("FILEIN", "File", Path.Combine(root, "out"), share + "\\", "przetworzone", "DOMENA\\jan", "haslo", send: false, receive: true, leaveMsg: true, authentication: true);

            // moreCycles 2 keeps the Starter running about two more seconds, so a file that was
            // read twice would show up as a second message.
            Jobs.Run(() => Jobs.Received("FILEIN", "eReceived").Length > 0, moreCycles: 2);

            // Each entry reads subject=attachment name:content, and the subject is the file's
            // name.
            CollectionAssert.AreEqual(new[] { "raport.txt=raport.txt:stan: 7" }, Jobs.Received("FILEIN", "eReceived"));
            Assert.AreEqual(0, Directory.GetFiles(share).Length);
            string moved = Directory.GetFiles(Path.Combine(share, "przetworzone")).Single();
            // The moved file's name is the original name followed by an underscore and the current
            // date as yyyyMMdd.
            StringAssert.StartsWith(Path.GetFileName(moved), "raport.txt_" + DateTime.Now.ToString("yyyyMMdd"));
            Assert.AreEqual("stan: 7", File.ReadAllText(moved));
        }
    }
}
