/*
 * Tests mail profiles end to end against real local servers. Class setup makes a temporary
 * directory, picks two free loopback ports, starts the SMTP script and a private dovecot POP3
 * instance, and waits until each one answers. Each test inserts profile, mail and file rows
 * through SqlStandIn, runs Starter in a bounded polling loop, and stops it before asserting. The
 * asserts check database rows, the SMTP server's sent maildir, the POP3 maildirs and the shared
 * log file. The directory, ports and processes are static state shared by every test, and
 * TestCleanup switches all profiles off between tests.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Bramero.Base.Data;
using Bramero.Messenger.Data;
using Bramero.Messenger.Lib;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MimeKit;
using MimeKit.Cryptography;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using TestShared;

namespace MailTest
{
    /// <summary>
    /// Mail profiles (clsMailClient) run from the messenger's start (Starter) against real servers on
    /// loopback, started here: Debian's python3-aiosmtpd (smtp_server.py: AUTH required, every mail
    /// stored in the maildir "sent") and dovecot's POP3 server over maildirs this test fills.
    /// Needs root (dovecot gives the mailboxes to uid 65534) and the packages python3-aiosmtpd, dovecot-pop3d.
    /// </summary>
    [TestClass]
    public class MailProfileTest
    {
        /// <summary>
        /// The SMTP pair goes to the script's command line and to every profile. The POP3 password
        /// is written into dovecot's passwd file for every user, so only a profile given another
        /// password fails to log in.
        /// </summary>
        const string SmtpUser = "vc", SmtpPassword = "smtp-secret", Pop3Password = "pop3-secret";
        /// <summary>
        /// Setup makes one maildir and one passwd line per name. Each test uses its own user, so
        /// its mailbox counts are not affected by another test.
        /// </summary>
        static readonly string[] Pop3Users = { "keep", "del", "cmd", "bad", "nan" };
        /// <summary>
        /// dir is the run's temporary root holding run, mail, sent, passwd and the config.
        /// dovecotConf is kept so cleanup can stop this same instance.
        /// </summary>
        static string dir, dovecotConf;
        static int smtpPort, pop3Port;
        static Process smtp, dovecot;

        /// <summary>
        /// Runs once per assembly, before ClassInitialize, so the database exists before any
        /// profile row is inserted.
        /// </summary>
        [AssemblyInitialize]
        public static void StartDatabase(TestContext context) { SqlStandIn.Start(); }

        [AssemblyCleanup]
        public static void StopDatabase() { SqlStandIn.Stop(); }

        [ClassInitialize]
        public static void StartServers(TestContext context)
        {
            // Eight hex characters of a new Guid give each run its own directory.
            dir = Path.Combine(Path.GetTempPath(), "MailTest_" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(Path.Combine(dir, "run"));
            // Both ports are chosen before either server starts: the SMTP port goes on the
            // script's command line and the POP3 port into dovecot.conf.
            smtpPort = SqlStandIn.FreePort();
            pop3Port = SqlStandIn.FreePort();

            // Arguments are the script next to the test binaries, the port, the maildir where
            // stored mails go, and the user and password it requires. Stdout is redirected so the
            // loop below can wait for the ready line.
            smtp = Process.Start(new ProcessStartInfo("/usr/bin/python3", string.Format("\"{0}\" {1} \"{2}\" {3} {4}",
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "smtp_server.py"), smtpPort, Path.Combine(dir, "sent"), SmtpUser, SmtpPassword))
                { UseShellExecute = false, RedirectStandardOutput = true });
            // Reads stdout until the script prints exactly "ready". A null line means stdout
            // closed before that, so setup fails instead of hanging.
            for (string line = ""; line != "ready"; line = smtp.StandardOutput.ReadLine())
                if (line == null) throw new InvalidOperationException("the SMTP server did not start");

            StringBuilder passwd = new StringBuilder();
            foreach (string user in Pop3Users)
            {
                // A maildir needs new, cur and tmp. Deliver writes into tmp and moves to new, and
                // MailboxFiles counts new plus cur.
                foreach (string sub in new[] { "new", "cur", "tmp" })
                    Directory.CreateDirectory(Path.Combine(dir, "mail", user, sub));
                // Each line is user:{PLAIN}password:uid:gid::home. The doubled braces escape
                // AppendFormat, so {PLAIN} is written literally. For keep the line is
                // keep:{PLAIN}pop3-secret:65534:65534::<dir>/mail/keep.
                passwd.AppendFormat("{0}:{{PLAIN}}{1}:65534:65534::{2}\n", user, Pop3Password, Path.Combine(dir, "mail", user));
            }
            File.WriteAllText(Path.Combine(dir, "passwd"), passwd.ToString());
            // Opens the whole mail tree to everyone, because dovecot works on the mailboxes as uid
            // 65534, not as the test's user.
            Process.Start("chmod", "-R a+rwX \"" + Path.Combine(dir, "mail") + "\"").WaitForExit();
            dovecotConf = Path.Combine(dir, "dovecot.conf");
            // base_dir and state_dir inside the run folder keep this instance apart from any other
            // dovecot. Only pop3 is served, plaintext login is allowed without SSL, and imap's
            // listener port 0 turns it off. %u in mail_location expands to the user name, matching
            // the folders made above. The UIDL format builds each message id from its UID and the
            // mailbox UID validity. The final empty string ends the file with a newline.
            File.WriteAllText(dovecotConf, string.Join("\n",
                "base_dir = " + Path.Combine(dir, "run"),
                "state_dir = " + Path.Combine(dir, "run"),
                "log_path = " + Path.Combine(dir, "dovecot.log"),
                "protocols = pop3",
                "listen = 127.0.0.1",
                "ssl = no",
                "disable_plaintext_auth = no",
                "mail_location = maildir:" + Path.Combine(dir, "mail") + "/%u",
                "pop3_uidl_format = %08Xu%08Xv",
                "passdb {", "  driver = passwd-file", "  args = scheme=PLAIN " + Path.Combine(dir, "passwd"), "}",
                "userdb {", "  driver = passwd-file", "  args = " + Path.Combine(dir, "passwd"), "}",
                "service pop3-login {", "  inet_listener pop3 {", "    port = " + pop3Port, "  }", "}",
                "service imap-login {", "  inet_listener imap {", "    port = 0", "  }", "}", ""));
            // -F keeps dovecot in the foreground, so this Process is the master and HasExited
            // reflects it.
            dovecot = Process.Start(new ProcessStartInfo("/usr/sbin/dovecot", "-F -c \"" + dovecotConf + "\"") { UseShellExecute = false });
            // Tries to connect to the POP3 port every 100 ms. It throws after 102 failed attempts
            // (about ten seconds), or at once if the process has exited.
            for (int i = 0; ; i++)
                try { using (new TcpClient("127.0.0.1", pop3Port)) break; }
                catch (SocketException) { if (i > 100 || dovecot.HasExited) throw new InvalidOperationException("dovecot did not start"); Thread.Sleep(100); }
        }

        [ClassCleanup]
        public static void StopServers()
        {
            // The stop command with the same config reaches this instance through its base_dir. If
            // the master has not exited after 10 s, it is killed.
            if (dovecot != null && !dovecot.HasExited)
            {
                Process.Start("/usr/sbin/dovecot", "-c \"" + dovecotConf + "\" stop").WaitForExit();
                if (!dovecot.WaitForExit(10000)) dovecot.Kill();
            }
            if (smtp != null && !smtp.HasExited) smtp.Kill();
            // Runs after both servers are stopped and removes the maildirs, log and config with
            // the directory.
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Rows are not deleted between tests, so every profile inserted earlier is switched off
        /// here; otherwise a later test's Starter would still find it active.
        /// </summary>
        [TestCleanup]
        public void DeactivateProfiles() { SqlStandIn.Sql("UPDATE NL_MailsProfiles SET IsActive = 0"); }

        /// <summary>
        /// Two queued mails on one DKIM profile. M1 has mixed-case To and CC addresses and one
        /// attachment. M2 asks for a return receipt and a reply-to, and its attachment is zipped
        /// with a password.
        /// </summary>
        [TestMethod, Timeout(90000)]
        public void SendsQueuedMailsWithAttachmentZipAndReturnReceipt()
        {
            // DKIM key for the profile: the signature must name the profile's domain and selector.
            DkimKey(out string pem);
            // Profile MS has POP3 off and is given the new key's PEM, so its mails are signed for
            // example.com with selector vc.
            Profile("MS", false, null, null, true, pem);

            // A fresh tag makes every id and subject unique, so rows and sent mails from other
            // tests are never matched.
            string tag = Guid.NewGuid().ToString("N");
            byte[] invoice = Encoding.UTF8.GetBytes("Faktura FV/1/2024 " + tag);
            // Each mail gets its own SYFiles row holding the same bytes; the NL_MailsAttach rows
            // below link them.
            SqlStandIn.Sql("INSERT INTO SYFiles (FileID2, FileName, FileSize, FileContentType, img) VALUES ('F1' + @p0, 'faktura.txt', @p1, 'text/plain', @p2)", tag, invoice.Length, invoice);
            SqlStandIn.Sql("INSERT INTO SYFiles (FileID2, FileName, FileSize, FileContentType, img) VALUES ('F2' + @p0, 'faktura.txt', @p1, 'text/plain', @p2)", tag, invoice.Length, invoice);
            SqlStandIn.Sql("INSERT INTO NL_Mails (MailID, ProfileID, Status, Recipient, CC, Subject, HtmlBody) VALUES ('M1' + @p0, 'MS', 'ToSend', 'Jan@Example.com; ola@example.com', 'Ala@Example.com;', 'Faktura ' + @p0, '<p>Dzień dobry</p>')", tag);
            SqlStandIn.Sql("INSERT INTO NL_Mails (MailID, ProfileID, Status, Recipient, Subject, HtmlBody, ReturnReceipt, ReplyTo, ZipEngine, ZipFileName, ZipPassword) VALUES ('M2' + @p0, 'MS', 'ToSend', 'jan@example.com', 'Spakowane ' + @p0, '<p>W załączniku</p>', 1, 'biuro@example.com', 'ZIP', 'pliki', 'tajne')", tag);
            SqlStandIn.Sql("INSERT INTO NL_MailsAttach (MailID, FileID2) VALUES ('M1' + @p0, 'F1' + @p0)", tag);
            SqlStandIn.Sql("INSERT INTO NL_MailsAttach (MailID, FileID2) VALUES ('M2' + @p0, 'F2' + @p0)", tag);
            // Taken one second early to leave slack for the SendDate comparison.
            DateTime before = DateTime.Now.AddSeconds(-1);

            Starter starter = new Starter();
            starter.Start();
            dtNL_Mails plain = null, zipped = null;
            // Polls every 200 ms, at most 100 times (about 20 s), until neither row is ToSend.
            // plain is null only before the first read, and that short-circuit also keeps the
            // still-null zipped from being dereferenced.
            for (int i = 0; i < 100 && (plain == null || plain.F_Status == "ToSend" || zipped.F_Status == "ToSend"); i++)
            {
                Thread.Sleep(200);
                plain = dtNL_Mails.DB_GetByID("M1" + tag);
                zipped = dtNL_Mails.DB_GetByID("M2" + tag);
            }
            starter.Stop();

            Assert.AreEqual("Sended", plain.F_Status, plain.F_ErrorMessage);
            // The mail with ReturnReceipt set ends in SendedWaiting rather than Sended.
            Assert.AreEqual("SendedWaiting", zipped.F_Status, zipped.F_ErrorMessage);
            Assert.IsTrue(plain.F_SendDate >= before);

            MimeMessage first = Sent(m => m.Subject == "Faktura " + tag);
            // The expected X-RcptTo lists the two To addresses, then the CC address, all
            // lowercased and comma separated, with nothing for the empty item after CC's trailing
            // semicolon.
            Assert.AreEqual("jan@example.com, ola@example.com, ala@example.com", first.Headers["X-RcptTo"]);
            Assert.AreEqual(0, plain.F_ErrorCount, plain.F_ErrorMessage);
            StringAssert.Contains(first.HtmlBody, "Dzień dobry");
            MimePart attachment = first.Attachments.OfType<MimePart>().Single();
            Assert.AreEqual("faktura.txt", attachment.FileName);
            CollectionAssert.AreEqual(invoice, Decode(attachment));
            // The d= and s= tags must match the DKIMdomain and DKIMselector that Profile writes.
            string dkim = first.Headers[HeaderId.DkimSignature];
            StringAssert.Contains(dkim, "d=example.com");
            StringAssert.Contains(dkim, "s=vc");

            MimeMessage second = Sent(m => m.Subject == "Spakowane " + tag);
            // The row's ReplyTo address is the one expected in Disposition-Notification-To.
            Assert.AreEqual("biuro@example.com", second.Headers[HeaderId.DispositionNotificationTo]);
            MimePart zip = second.Attachments.OfType<MimePart>().Single();
            // ZipFileName pliki is expected to arrive with the .zip extension added.
            Assert.AreEqual("pliki.zip", zip.FileName);
            // The archive is read with the row's ZipPassword, and the entry keeps the original
            // file name.
            using (ZipFile archive = new ZipFile(new MemoryStream(Decode(zip))) { Password = "tajne" })
            {
                ZipEntry entry = archive.GetEntry("faktura.txt");
                // An AES key size of 256 shows AES-256 encryption rather than classic zip
                // encryption.
                Assert.AreEqual(256, entry.AESKeySize, "encrypted with the row's ZipPassword");
                MemoryStream content = new MemoryStream();
                archive.GetInputStream(entry).CopyTo(content);
                CollectionAssert.AreEqual(invoice, content.ToArray());
            }
        }

        /// <summary>
        /// One RSA pair serves as the DKIM key and as the key of a self-signed S/MIME certificate
        /// kept as a pfx. The check is that the DKIM signature still verifies over the
        /// multipart/signed mail as the server stored it.
        /// </summary>
        [TestMethod, Timeout(90000)]
        public void DkimSignatureHoldsForAnSmimeSignedMail()
        {
            // One key for DKIM and for the S/MIME certificate, a pfx in SYFiles that SYS_Certyficate names.
            AsymmetricCipherKeyPair keys = DkimKey(out string pem);
            X509V3CertificateGenerator cert = new X509V3CertificateGenerator();
            // Issuer and subject are the same, so the certificate is self-signed. Its validity
            // runs from a day before to a day after now.
            cert.SetSerialNumber(BigInteger.One);
            cert.SetIssuerDN(new X509Name("CN=messenger@example.com"));
            cert.SetSubjectDN(new X509Name("CN=messenger@example.com"));
            cert.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            cert.SetNotAfter(DateTime.UtcNow.AddDays(1));
            cert.SetPublicKey(keys.Public);
            Pkcs12Store store = new Pkcs12StoreBuilder().Build();
            // Alias vc holds the private key and its single certificate, which is signed with that
            // same key.
            store.SetKeyEntry("vc", new AsymmetricKeyEntry(keys.Private), new[] { new X509CertificateEntry(cert.Generate(new Asn1SignatureFactory("SHA256WITHRSA", keys.Private))) });
            MemoryStream pfx = new MemoryStream();
            // The pfx password saved here is written to SYS_Certyficate.pwd below.
            store.Save(pfx, "pfx-haslo".ToCharArray(), new SecureRandom());
            string tag = Guid.NewGuid().ToString("N");
            SqlStandIn.Sql("INSERT INTO SYFiles (FileID2, FileName, FileSize, img) VALUES ('P' + @p0, 'vc.pfx', @p1, @p2)", tag, (int)pfx.Length, pfx.ToArray());
            SqlStandIn.Sql("INSERT INTO SYS_Certyficate (CertyficateID, StoreType, CertFileID, pwd) VALUES ('C' + @p0, 'pfxFile', 'P' + @p0, 'pfx-haslo')", tag);
            Profile("MSD", false, null, null, true, pem);
            // Set after Profile because Profile's INSERT has no column for the certificate id.
            SqlStandIn.Sql("UPDATE NL_MailsProfiles SET SMIMECertyficateID = 'C' + @p0 WHERE ProfileID = 'MSD'", tag);
            SqlStandIn.Sql("INSERT INTO NL_Mails (MailID, ProfileID, Status, Recipient, Subject, HtmlBody) VALUES ('S' + @p0, 'MSD', 'ToSend', 'jan@example.com', 'Podpisana ' + @p0, '<p>Podpis</p>')", tag);

            Starter starter = new Starter();
            starter.Start();
            // The row is reread on every check. The loop ends when it leaves ToSend or after 100
            // checks.
            for (int i = 0; i < 100 && dtNL_Mails.DB_GetByID("S" + tag).F_Status == "ToSend"; i++)
                Thread.Sleep(200);
            starter.Stop();

            MimeMessage signed = Sent(m => m.Subject == "Podpisana " + tag);
            // A multipart/signed body shows S/MIME signing was applied before DKIM verification is
            // tried.
            Assert.IsInstanceOfType(signed.Body, typeof(MultipartSigned));
            // IndexOf finds the first DKIM-Signature header, and Verify needs that Header object.
            Header dkim = signed.Headers[signed.Headers.IndexOf(HeaderId.DkimSignature)];
            Assert.IsTrue(new DkimVerifier(new KeyLocator(keys.Public)).Verify(signed, dkim), "the DKIM signature holds for the body as sent");
        }

        /// <summary>The profile's DKIM public key, in place of its DNS record.</summary>
        class KeyLocator : IDkimPublicKeyLocator
        {
            /// <summary>
            /// The public half of the pair used for signing.
            /// </summary>
            readonly AsymmetricKeyParameter key;
            public KeyLocator(AsymmetricKeyParameter key) { this.key = key; }
            /// <summary>
            /// Returns the same key for any method, domain and selector, so verification needs no
            /// DNS lookup.
            /// </summary>
            public AsymmetricKeyParameter LocatePublicKey(string methods, string domain, string selector, CancellationToken cancellationToken = default) { return key; }
            public System.Threading.Tasks.Task<AsymmetricKeyParameter> LocatePublicKeyAsync(string methods, string domain, string selector, CancellationToken cancellationToken = default) { return System.Threading.Tasks.Task.FromResult(key); }
        }

        /// <summary>
        /// Two POP3 profiles, each with its own mailbox holding two mails: MK leaves mails on the
        /// server and MD deletes them. Waiting for further completed passes after the rows appear
        /// lets the exact counts below catch a mail stored twice.
        /// </summary>
        [TestMethod, Timeout(90000)]
        public void ReceivesEachMailOnceAndDeletesUnlessLeaveMsg()
        {
            Profile("MK", true, "keep", Pop3Password, true);
            Profile("MD", true, "del", Pop3Password, false);
            // Receive limit (VC.MD/GetMailTOP) equal to the number of waiting mails.
            SqlStandIn.Sql("INSERT INTO SYSettings (ModuleCode, KeyCode, SettingValue, Type, DataSource) VALUES ('VC.MD', 'GetMailTOP', '2', 'Integer', 'Messenger')");
            // Bytes 0 to 255 cover every byte value, so any text conversion of the attachment
            // would change it.
            byte[] report = Enumerable.Range(0, 256).Select(b => (byte)b).ToArray();
            Deliver("keep", Mail("Raport dzienny", "<p>Raport w załączniku</p>", "raport.bin", report));
            Deliver("keep", Mail("Pytanie", "<p>Czy jest towar?</p>", null, null));
            Deliver("del", Mail("Do usunięcia 1", "<p>1</p>", null, null));
            Deliver("del", Mail("Do usunięcia 2", "<p>2</p>", null, null));
            // Log length before starting, so later searches see only lines written during this
            // test.
            long from = LogLength();

            Starter starter = new Starter();
            starter.Start();
            for (int i = 0; i < 100 && (dtNL_Mails.DB_GetByProfileID("MK").Length < 2 || dtNL_Mails.DB_GetByProfileID("MD").Length < 2); i++)
                Thread.Sleep(200);
            // then one more whole pass of both profiles (the first end logged may be of the pass that stored them)
            long afterStored = LogLength();
            // Needs two completion lines per profile in the log written after the rows were
            // stored. If a later pass stored a mail again, the row counts of 2 below fail.
            for (int i = 0; i < 100 && !(Count(LogSince(afterStored), "[MK.getMailsKit] Zakończono") >= 2 && Count(LogSince(afterStored), "[MD.getMailsKit] Zakończono") >= 2); i++)
                Thread.Sleep(200);
            starter.Stop();

            dtNL_Mails[] kept = dtNL_Mails.DB_GetByProfileID("MK");
            Assert.AreEqual(2, kept.Length);
            Assert.AreEqual(2, dtNL_Mails.DB_GetByProfileID("MD").Length);
            dtNL_Mails withFile = kept.Single(m => m.F_Subject == "Raport dzienny");
            Assert.AreEqual("Received", withFile.F_Status);
            // For a received mail the sender's address is expected in F_Recipient.
            Assert.AreEqual("nadawca@example.com", withFile.F_Recipient);
            StringAssert.Contains(withFile.F_HtmlBody, "Raport w załączniku");
            // An HTML body gives DeliveryReport HTML; the plain-text test below expects an empty
            // string.
            Assert.AreEqual("HTML", withFile.F_DeliveryReport);
            // Follows the single attachment link row to its SYFiles row; Single fails if there is
            // not exactly one.
            dtSYFiles file = dtSYFiles.DB_GetByID2(dtNL_MailsAttach.DB_GetByMailID(withFile.F_MailID).Single().F_FileID2);
            Assert.AreEqual("raport.bin", file.F_FileName);
            CollectionAssert.AreEqual(report, file.F_img);
            // Counting both new and cur means a mail still counts after the server has moved it
            // from new to cur.
            Assert.AreEqual(2, MailboxFiles("keep"), "LeaveMsg: mails stay on the server");
            Assert.AreEqual(0, MailboxFiles("del"), "no LeaveMsg: mails deleted from the server");
            // No exception line for MD since the start; on failure the log itself is shown as the
            // message.
            Assert.IsFalse(LogSince(from).Contains("[MD.getMailsKit.ex"), LogSince(from));
        }

        /// <summary>
        /// A mail whose subject starts with ARESCMD: is handled as a command. The test expects a
        /// reply with subject ELOG plus the machine name, sent to the e= address, with the log file
        /// attached.
        /// </summary>
        [TestMethod, Timeout(90000)]
        public void CommandMailQueuesAndSendsTheLog()
        {
            Profile("MC", true, "cmd", Pop3Password, false);
            Deliver("cmd", Mail("ARESCMD: elog;e=ops@example.com;d=1;p=5", "", null, null));

            Starter starter = new Starter();
            starter.Start();
            MimeMessage reply = null;
            // Up to 150 checks (about 30 s), as the reply goes through the queue and a send pass
            // after the command is received.
            for (int i = 0; i < 150 && reply == null; i++)
            {
                Thread.Sleep(200);
                // Rereads the sent maildir on every check and matches both subject and envelope
                // recipient.
                reply = SentMails().FirstOrDefault(m => m.Subject == "ELOG " + Environment.MachineName && m.Headers["X-RcptTo"] == "ops@example.com");
            }
            starter.Stop();

            Assert.IsNotNull(reply, "no reply to the command reached the SMTP server");
            // the log files of the last hour, the current log last
            MimePart log = reply.Attachments.OfType<MimePart>().Last();
            Assert.AreEqual("Bramero.Messenger.Man.log", log.FileName);
            // The logged command is the subject's text after ARESCMD: in upper case.
            StringAssert.Contains(Encoding.UTF8.GetString(Decode(log)), "[MC] Odebrano polecenie [ELOG;E=OPS@EXAMPLE.COM;D=1;P=5]");
            dtNL_Mails[] rows = dtNL_Mails.DB_GetByProfileID("MC");
            Assert.AreEqual("Sended", rows.Single(m => m.F_Subject == "ELOG " + Environment.MachineName).F_Status);
            Assert.AreEqual("Received", rows.Single(m => m.F_Subject.StartsWith("ARESCMD:")).F_Status);
        }

        /// <summary>
        /// A command whose d value is not a number, followed by a quoted-printable plain-text mail.
        /// The command must be stored once and the second mail handled in the same pass; with
        /// LeaveMsg off both leave the server.
        /// </summary>
        [TestMethod, Timeout(90000)]
        public void CommandWithAWrongNumberIsStoredOnceAndThePlainTextMailBehindItInTheSamePass()
        {
            Profile("MN", true, "nan", Pop3Password, false);
            Deliver("nan", Mail("ARESCMD: elog;d=dwie;p=1", "", null, null));
            TextPart plain = new TextPart("plain");
            plain.SetText("utf-8", "Zażółć gęślą jaźń");
            // Quoted-printable with non-ASCII letters checks that the body is decoded before it is
            // stored.
            plain.ContentTransferEncoding = ContentEncoding.QuotedPrintable;
            MimeMessage behind = Mail("Zwykły tekst", "", null, null);
            // Replaces the HTML body, so this mail carries only text/plain.
            behind.Body = plain;
            Deliver("nan", behind);
            long from = LogLength();

            Starter starter = new Starter();
            starter.Start();
            // Waits for MN's first completion line after the start, the pass that reads both
            // mails.
            for (int i = 0; i < 100 && !LogSince(from).Contains("[MN.getMailsKit] Zakończono"); i++)
                Thread.Sleep(200);
            starter.Stop();

            dtNL_Mails[] rows = dtNL_Mails.DB_GetByProfileID("MN");
            Assert.AreEqual(1, rows.Count(m => m.F_Subject.StartsWith("ARESCMD:")));
            dtNL_Mails text = rows.Single(m => m.F_Subject == "Zwykły tekst");
            // The decoded plain text is stored as it is in F_HtmlBody.
            Assert.AreEqual("Zażółć gęślą jaźń", text.F_HtmlBody);
            Assert.AreEqual("", text.F_DeliveryReport);
            Assert.AreEqual(0, MailboxFiles("nan"));
        }

        /// <summary>
        /// The profile logs in with a password dovecot rejects. The test expects an exPOP3 log line
        /// naming AuthenticationException, no stored rows, and the mail still on the server.
        /// </summary>
        [TestMethod, Timeout(90000)]
        public void WrongPop3PasswordIsLoggedAndNothingStored()
        {
            Profile("MW", true, "bad", "not-the-password", true);
            Deliver("bad", Mail("Nieodebrana", "<p>x</p>", null, null));
            long from = LogLength();

            Starter starter = new Starter();
            starter.Start();
            for (int i = 0; i < 100 && !LogSince(from).Contains("[MW.getMailsKit.exPOP3]"); i++)
                Thread.Sleep(200);
            starter.Stop();

            StringAssert.Contains(LogSince(from), "[MW.getMailsKit.exPOP3] MailKit.Security.AuthenticationException");
            Assert.AreEqual(0, dtNL_Mails.DB_GetByProfileID("MW").Length);
            Assert.AreEqual(1, MailboxFiles("bad"));
        }

        /// <summary>A new RSA key for a profile's DKIM signature; pem is its private key as the profile keeps it.</summary>
        static AsymmetricCipherKeyPair DkimKey(out string pem)
        {
            // A 1024-bit RSA pair from a fresh SecureRandom.
            RsaKeyPairGenerator generator = new RsaKeyPairGenerator();
            generator.Init(new KeyGenerationParameters(new SecureRandom(), 1024));
            AsymmetricCipherKeyPair keys = generator.GenerateKeyPair();
            StringWriter text = new StringWriter();
            PemWriter pemWriter = new PemWriter(text);
            pemWriter.WriteObject(keys.Private);
            // Flushing the underlying writer before ToString makes sure the whole PEM block is in
            // the string.
            pemWriter.Writer.Flush();
            pem = text.ToString();
            return keys;
        }

        /// <summary>An active Mail profile of this machine on the test servers, checked every second.</summary>
        static void Profile(string id, bool pop3, string pop3User, string pop3Password, bool leaveMsg, string dkimPem = null)
        {
            // ProfileType Mail with CheckPeriod S and CheckInterval 1, and SMTP always on with the
            // test server's credentials. Missing POP3 user or password become DBNull; the object
            // casts let ?? mix string and DBNull. DKIMEnabled is true exactly when a PEM is
            // passed.
            SqlStandIn.Sql(@"INSERT INTO NL_MailsProfiles (ProfileID, IsActive, ProfileType, CheckPeriod, CheckInterval,
                SMTPEnabled, SMTPServer, SMTPPort, UserNameSMTP, PasswordSMTP, FromEmail, DisplayName,
                POP3Enabled, POP3Server, POP3Port, UserName, Password, LeaveMsg, DKIMEnabled, DKIMpem, DKIMdomain, DKIMselector)
                VALUES (@p0, 1, 'Mail', 'S', 1, 1, '127.0.0.1', @p1, @p2, @p3, 'messenger@example.com', 'Bramero Messenger',
                @p4, '127.0.0.1', @p5, @p6, @p7, @p8, @p9, @p10, 'example.com', 'vc')",
                id, smtpPort, SmtpUser, SmtpPassword, pop3, pop3Port, (object)pop3User ?? DBNull.Value, (object)pop3Password ?? DBNull.Value,
                leaveMsg, dkimPem != null, (object)dkimPem ?? DBNull.Value);
            // Ties the profile to this machine's name.
            SqlStandIn.Sql("INSERT INTO NL_MailsProfilesComp (ProfileID, CompName) VALUES (@p0, @p1)", id, Environment.MachineName);
        }

        static MimeMessage Mail(string subject, string html, string fileName, byte[] file)
        {
            BodyBuilder body = new BodyBuilder { HtmlBody = html };
            if (fileName != null) body.Attachments.Add(fileName, file, ContentType.Parse("application/octet-stream"));
            MimeMessage message = new MimeMessage();
            message.From.Add(new MailboxAddress("Nadawca", "nadawca@example.com"));
            message.To.Add(new MailboxAddress("", "messenger@example.com"));
            message.Subject = subject;
            message.Body = body.ToMessageBody();
            return message;
        }

        /// <summary>Puts a mail into a dovecot maildir as a delivery agent would.</summary>
        static void Deliver(string user, MimeMessage message)
        {
            // Written under tmp and then moved into new, so dovecot never sees a half-written
            // file.
            string name = Guid.NewGuid().ToString("N");
            message.WriteTo(Path.Combine(dir, "mail", user, "tmp", name));
            File.Move(Path.Combine(dir, "mail", user, "tmp", name), Path.Combine(dir, "mail", user, "new", name));
        }

        static int MailboxFiles(string user)
        {
            // The number of mails still on the server for that user, read or not.
            return Directory.GetFiles(Path.Combine(dir, "mail", user, "new")).Length + Directory.GetFiles(Path.Combine(dir, "mail", user, "cur")).Length;
        }

        static MimeMessage[] SentMails()
        {
            string folder = Path.Combine(dir, "sent", "new");
            // An absent folder gives an empty array, so callers can poll before any mail is
            // stored.
            return Directory.Exists(folder) ? Directory.GetFiles(folder).Select(f => MimeMessage.Load(f)).ToArray() : new MimeMessage[0];
        }

        static MimeMessage Sent(Func<MimeMessage, bool> which)
        {
            MimeMessage[] found = SentMails().Where(which).ToArray();
            // Exactly one stored mail must match, so a duplicate send also fails here.
            Assert.AreEqual(1, found.Length, "mails on the SMTP server");
            return found[0];
        }

        static byte[] Decode(MimePart part)
        {
            MemoryStream content = new MemoryStream();
            // DecodeTo removes the transfer encoding, such as base64, giving the original bytes.
            part.Content.DecodeTo(content);
            return content.ToArray();
        }

        /// <summary>
        /// The log file the running program writes next to the test binaries.
        /// </summary>
        static string LogPath { get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Bramero.Messenger.Man.log"); } }

        /// <summary>
        /// 0 when the file is missing, so LogSince then reads the whole file once it exists.
        /// </summary>
        static long LogLength() { return File.Exists(LogPath) ? new FileInfo(LogPath).Length : 0; }

        static string LogSince(long from)
        {
            if (!File.Exists(LogPath)) return "";
            // Sharing read, write and delete lets the running program keep writing to the log
            // while it is read.
            using (FileStream fs = new FileStream(LogPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            {
                // A file shorter than from was replaced or truncated, so reading starts again at
                // 0.
                fs.Position = fs.Length < from ? 0 : from;
                return new StreamReader(fs).ReadToEnd();
            }
        }

        /// <summary>
        /// Splitting gives one more piece than there are matches: "aXbXc" split on "X" gives 3
        /// pieces, so the count is 2.
        /// </summary>
        static int Count(string text, string part) { return text.Split(new[] { part }, StringSplitOptions.None).Length - 1; }

    }
}
