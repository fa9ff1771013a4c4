/*
 * Drives the messenger's FTP profiles against one pyftpdlib server, which the class starts as a
 * python3 child process serving a fresh temp home with "out" and "in" folders under one user. The
 * server process and the home folder are static and shared by all three tests. Each test adds its
 * own profile, puts rows in the queue or files on the server, runs Jobs.Run until the rows change
 * status or the log shows a line, and then checks the folders, the database rows and the log.
 * EndProfiles switches every profile off after each test, so the next Starter only runs the next
 * test's profile.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using Bramero.Base.Data;
using Bramero.Messenger.Data;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using TestShared;

namespace FilesTest
{
    /// <summary>
    /// FTP profiles (clsFtpClient) from the messenger's start against Debian's pyftpdlib on
    /// 127.0.0.1:21 (the profile has no port field), with a user and home folder made here.
    /// </summary>
    [TestClass]
    public class FtpTest
    {
        /// <summary>
        /// The same user and password go to pyftpdlib (-u, -P) and to the profiles;
        /// WrongPasswordIsLoggedAndNothingIsSent gives the profile a different password so that the
        /// login fails.
        /// </summary>
        const string User = "bramero", Password = "ftp-Haslo1";
        /// <summary>
        /// Set once in StartServer and used by every test; StopServer kills the process and deletes
        /// the folder.
        /// </summary>
        static Process server;
        static string home;

        [ClassInitialize]
        public static void StartServer(TestContext context)
        {
            home = Jobs.TempFolder();
            Directory.CreateDirectory(Path.Combine(home, "out"));
            Directory.CreateDirectory(Path.Combine(home, "in"));
            // -w gives the user write access, which the uploads into "out" need; -d makes the temp
            // home the FTP root, so "/out/" and "/in" on the server are the two folders made
            // above.
            server = Process.Start(new ProcessStartInfo("/usr/bin/python3", $"-m pyftpdlib -i 127.0.0.1 -p 21 -w -d \"{home}\" -u {User} -P {Password}") { UseShellExecute = false, RedirectStandardError = true });
            // Standard error is redirected and read asynchronously with an empty handler, which
            // drains the server's log output so a full pipe cannot block it.
            server.ErrorDataReceived += (s, e) => { };
            server.BeginErrorReadLine();
            // Throws if the server ends or does not listen, so no test runs before the server
            // accepts connections.
            Jobs.WaitForPort(21, server);
        }

        [ClassCleanup]
        public static void StopServer()
        {
            if (server != null && !server.HasExited) server.Kill();
            // The recursive delete also removes everything the tests uploaded.
            Directory.Delete(home, true);
        }

        [TestCleanup]
        public void EndProfiles() { Jobs.EndProfiles(); }

        [TestMethod, Timeout(60000)]
        public void QueuedAttachmentGoesToTheSubjectFolderOnTheServer()
        {
            // A file of that name is already there: the upload takes the next free name.
            Directory.CreateDirectory(Path.Combine(home, "out", "Faktury"));
            // A file of the same name is already there, so the upload must pick a new name:
            // faktura_1.txt is expected and faktura.txt keeps "stara".
            File.WriteAllText(Path.Combine(home, "out", "Faktury", "faktura.txt"), "stara");
            // The FTP profile uses the mail columns: the host goes in SMTPServer, "/out/" in
            // POP3Server and "/in" in FromEmail.
            Jobs.Profile("FTPOUT", "Ftp", "127.0.0.1", "/out/", "/in", User, Password, send: true, receive: false, leaveMsg: true);
            // The subject "Faktury" becomes the target folder under out, and the attachment's
            // content is the text that is checked in the file.
            string mailID = Jobs.Queue("FTPOUT", "Nowy", "Faktury", "faktura.txt", "FV 1/2024");
            // An attachment name with no extension is checked to keep its exact name.
            string noDot = Jobs.Queue("FTPOUT", "Nowy", "Faktury", "umowa", "U 1/2024");

            // Waits, for at most 20 s, until both rows have left "Nowy".
            Jobs.Run(() => dtNL_Mails.DB_GetByID(mailID).F_Status != "Nowy" && dtNL_Mails.DB_GetByID(noDot).F_Status != "Nowy");

            dtNL_Mails mail = dtNL_Mails.DB_GetByID(mailID);
            // The row's F_ErrorMessage is the assertion message, so a failure shows the
            // messenger's own error.
            Assert.AreEqual("Przetworzony", mail.F_Status, mail.F_ErrorMessage);
            Assert.AreEqual(DateTime.Today, mail.F_SendDate.Date);
            Assert.AreEqual("FV 1/2024", File.ReadAllText(Path.Combine(home, "out", "Faktury", "faktura_1.txt")));
            Assert.AreEqual("stara", File.ReadAllText(Path.Combine(home, "out", "Faktury", "faktura.txt")));
            // Jobs.Queue stores the attachment under mailID + "_f"; its F_FilePath must end with
            // the name actually used on the server.
            StringAssert.EndsWith(dtSYFiles.DB_GetByID2(mailID + "_f").F_FilePath, "faktura_1.txt");
            Assert.AreEqual("Przetworzony", dtNL_Mails.DB_GetByID(noDot).F_Status, dtNL_Mails.DB_GetByID(noDot).F_ErrorMessage);
            Assert.AreEqual("U 1/2024", File.ReadAllText(Path.Combine(home, "out", "Faktury", "umowa")));
        }

        [TestMethod, Timeout(60000)]
        public void FileOnTheServerBecomesOneMessageAndStaysWithLeaveMsg()
        {
            File.WriteAllText(Path.Combine(home, "in", "zamowienie.csv"), "1;Jan;3");
            Jobs.Profile("FTPIN", "Ftp", "127.0.0.1", "/out/", "/in", User, Password, send: false, receive: true, leaveMsg: true);

            // Two more cycles after the first import: the file is still there and is not imported again.
            Jobs.Run(() => Jobs.Received("FTPIN", "Odebrany").Length > 0, moreCycles: 2);

            // Received gives "Subject=FileName:content". Exactly one entry, after the two extra
            // cycles, shows the file was imported once, with its name as the subject.
            CollectionAssert.AreEqual(new[] { "zamowienie.csv=zamowienie.csv:1;Jan;3" }, Jobs.Received("FTPIN", "Odebrany"));
            // With leaveMsg true the file stays in "in".
            Assert.IsTrue(File.Exists(Path.Combine(home, "in", "zamowienie.csv")));
        }

        [TestMethod, Timeout(60000)]
        public void WrongPasswordIsLoggedAndNothingIsSent()
        {
            Jobs.Profile("FTPBAD", "Ftp", "127.0.0.1", "/out/", "/in", User, "zle-haslo", send: true, receive: false, leaveMsg: true);
            string mailID = Jobs.Queue("FTPBAD", "Nowy", "Zle", "plik.txt", "nic");
            // The log length is taken before the run, so LogSince reads only this run's lines.
            long from = Jobs.LogLength();

            Jobs.Run(() => Jobs.LogSince(from).Contains("[FTPBAD] Zatrzymany."));

            // The client that did not start stops at once (its stop thread logs "Zatrzymany").
            string log = Jobs.LogSince(from);
            // Waits up to 25 × 200 ms for a "Zatrzymany" line that ends right at a newline, which
            // "Zatrzymany." does not match; the for's increment counts and sleeps.
            for (int i = 0; i < 25 && !log.Contains("[FTPBAD] Zatrzymany" + Environment.NewLine); i++, Thread.Sleep(200))
                log = Jobs.LogSince(from);
            StringAssert.Contains(log, "[FTPBAD] Zatrzymany" + Environment.NewLine);
            StringAssert.Contains(log, "[FTPBAD] Błąd połączenia FTP");
            StringAssert.Contains(log, "[FTPBAD] Zatrzymany.");
            // No "Uruchomiony." line means the client never counted as started.
            Assert.IsFalse(log.Contains("[FTPBAD] Uruchomiony."));
            // The row stays "Nowy" and the subject folder is never made.
            Assert.AreEqual("Nowy", dtNL_Mails.DB_GetByID(mailID).F_Status);
            Assert.IsFalse(Directory.Exists(Path.Combine(home, "out", "Zle")));
        }
    }
}
