/*
 * Runs the messenger's SFTP profiles end to end against a local sshd that is started once for the
 * class. StartServer builds a temp root with out and in folders, an SFTP-only system user, a fresh
 * host key and a private sshd_config, then waits for port 22. StopServer kills sshd and removes
 * the user and the root. Both tests share that server, user and set of folders, and each test's
 * profiles are ended after it runs.
 */
using System;
using System.Diagnostics;
using System.IO;
using Bramero.Messenger.Data;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace FilesTest
{
    /// <summary>
    /// SFTP profiles (clsSFtpClient) from the messenger's start against Debian's openssh-server.
    /// SSH.NET's SftpClient(host, user, password) connects to port 22 (the profile's SMTPPort is not
    /// read), so sshd runs here on 127.0.0.1:22 with its own sshd_config and a host key made now, and
    /// a system user with a password (made here as root; removed at the end).
    /// </summary>
    [TestClass]
    public class SFtpTest
    {
        /// <summary>
        /// The user name is the one that AllowUsers admits and that useradd, chpasswd, chown and
        /// userdel act on.
        /// </summary>
        const string User = "bramerosftp", Password = "sftp-Haslo1";
        static Process server;
        static string root;

        [ClassInitialize]
        public static void StartServer(TestContext context)
        {
            root = Jobs.TempFolder();
            string etc = Path.Combine(root, "sshd");
            Directory.CreateDirectory(etc);
            Directory.CreateDirectory(Path.Combine(root, "out"));
            Directory.CreateDirectory(Path.Combine(root, "in"));
            // sshd refuses to start unless this privilege separation directory exists.
            Directory.CreateDirectory("/run/sshd");
            // id prints a number only for an existing account, so the user is created once and
            // reused on a rerun; -M skips the home directory.
            if (!int.TryParse(Jobs.Exec("id", "-u " + User).Trim(), out _))
                Jobs.Exec("useradd", $"-M -d \"{root}\" -s /usr/sbin/nologin {User}");
            // The password is set on every run, so a reused account still matches Password.
            Jobs.Exec("chpasswd", "", User + ":" + Password + "\n");
            Jobs.Exec("chown", $"-R {User} \"{Path.Combine(root, "out")}\" \"{Path.Combine(root, "in")}\"");
            // -N "" leaves the host key without a passphrase, so sshd can load it unattended.
            Jobs.Exec("ssh-keygen", $"-q -t rsa -b 2048 -N \"\" -f \"{Path.Combine(etc, "host_rsa")}\"");
            // With UsePAM off, sshd checks the password itself; internal-sftp runs inside sshd, so
            // the user's nologin shell is never used.
            File.WriteAllText(Path.Combine(etc, "sshd_config"),
                "ListenAddress 127.0.0.1:22\n" +
                "HostKey " + Path.Combine(etc, "host_rsa") + "\n" +
                "PidFile " + Path.Combine(etc, "sshd.pid") + "\n" +
                "PasswordAuthentication yes\nKbdInteractiveAuthentication no\nUsePAM no\nPermitRootLogin no\n" +
                "AllowUsers " + User + "\nSubsystem sftp internal-sftp\n");
            // -D keeps sshd in the foreground, so this Process is the server itself and Kill stops
            // it; -e sends its log to stderr.
            server = Process.Start(new ProcessStartInfo("/usr/sbin/sshd", $"-D -e -f \"{Path.Combine(etc, "sshd_config")}\"") { UseShellExecute = false, RedirectStandardError = true });
            // stderr is read and thrown away so the redirected pipe cannot fill up and block sshd.
            server.ErrorDataReceived += (s, e) => { };
            server.BeginErrorReadLine();
            Jobs.WaitForPort(22, server);
        }

        [ClassCleanup]
        public static void StopServer()
        {
            if (server != null && !server.HasExited) server.Kill();
            Jobs.Exec("userdel", User);
            Directory.Delete(root, true);
        }

        [TestCleanup]
        public void EndProfiles() { Jobs.EndProfiles(); }

        [TestMethod, Timeout(60000)]
        public void QueuedAttachmentGoesToTheSubjectFolderOnTheServer()
        {
            string outDir = Path.Combine(root, "out") + "/";
            Jobs.Profile("SFTPOUT", "SFtp", "127.0.0.1", outDir, Path.Combine(root, "in"), User, Password, send: true, receive: false, leaveMsg: true);
            string mailID = Jobs.Queue("SFTPOUT", "WAITING", "Faktury", "faktura.txt", "FV 2/2024");

            Jobs.Run(() => dtNL_Mails.DB_GetByID(mailID).F_Status != "WAITING");

            dtNL_Mails mail = dtNL_Mails.DB_GetByID(mailID);
            // The mail's error message is the assertion text, so a failed send shows its cause.
            Assert.AreEqual("WAIT_CONFIRM", mail.F_Status, mail.F_ErrorMessage);
            Assert.AreEqual(DateTime.Today, mail.F_SendDate.Date);
            // The subject "Faktury" becomes a subfolder of the outgoing folder, and the attachment
            // keeps its name and content.
            Assert.AreEqual("FV 2/2024", File.ReadAllText(Path.Combine(root, "out", "Faktury", "faktura.txt")));
        }

        [TestMethod, Timeout(60000)]
        public void FileOnTheServerBecomesOneMessageAndIsRemovedWithoutLeaveMsg()
        {
            string inDir = Path.Combine(root, "in");
            File.WriteAllText(Path.Combine(inDir, "raport.txt"), "stan: 12");
            // The file is written by the test process, so it is handed to the SFTP user like the
            // folders.
            Jobs.Exec("chown", $"{User} \"{Path.Combine(inDir, "raport.txt")}\"");
            Jobs.Profile("SFTPIN", "SFtp", "127.0.0.1", Path.Combine(root, "out") + "/", inDir, User, Password, send: false, receive: true, leaveMsg: false);

            Jobs.Run(() => Jobs.Received("SFTPIN", "RECEIVED").Length > 0, moreCycles: 2);

            // Exactly one entry is expected, so a file picked up twice fails here.
            CollectionAssert.AreEqual(new[] { "raport.txt=raport.txt:stan: 12" }, Jobs.Received("SFTPIN", "RECEIVED"));
            // leaveMsg is false, so the file must be gone from the server once it has been
            // received.
            Assert.IsFalse(File.Exists(Path.Combine(inDir, "raport.txt")));
        }
    }
}
