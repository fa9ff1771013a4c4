/*
 * Drives the messenger's frmSMS and frmViewMsg forms in process. Each test shows a form, sets
 * control values and clicks buttons with PerformClick, then checks the rows written to the
 * database or the values the form shows. Find locates a control by name anywhere in the form's
 * control tree. Mail inserts rows with fixed creation times, so the form's ordering is
 * predictable. The attachment tests answer the modal file dialog from an Application.Idle handler,
 * because PerformClick does not return while that dialog is open.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Bramero.Base.Data;
using Bramero.Messenger.Data;
using Bramero.Messenger.Lib;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using TestShared;

namespace DialogsTest
{
    /// <summary>
    /// The messenger's dialogs (003 frmSMS, frmViewMsg) driven as a user would under Xvfb, on a private
    /// SQL stand-in: the forms read it through Settings.cfm (Shareds.MySettings) on Load.
    /// </summary>
    [TestClass]
    public class DialogsTest
    {
        [AssemblyInitialize]
        public static void StartDatabase(TestContext c) { SqlStandIn.Start(); }

        [AssemblyCleanup]
        public static void StopDatabase() { SqlStandIn.Stop(); }

        static T Find<T>(Form form, string name) where T : Control
        {
            // The second argument of Find makes it search nested containers. Single throws when
            // the name is missing or occurs twice, and the cast throws on a control of another
            // type.
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>Queues one message of the profile, created at the given minute.</summary>
        static string Mail(string profile, string recipient, string subject, int minute)
        {
            string id = Guid.NewGuid().ToString();
            // Every row gets status ToSend and the same date and hour; only the minute differs,
            // and it sets the order.
            SqlStandIn.Sql("INSERT INTO NL_Mails (MailID, ProfileID, Recipient, Subject, HtmlBody, Status, CREDATE) VALUES (@p0, @p1, @p2, @p3, @p4, 'ToSend', @p5)",
                id, profile, recipient, subject, "Treść " + subject, new DateTime(2024, 5, 1, 12, minute, 0));
            return id;
        }

        /// <summary>
        /// Clicks btnAttachmentAdd of frmViewMsg and answers the file dialog it opens: types the file
        /// name and clicks Open, or clicks Cancel when file is null.
        /// </summary>
        static void AttachThroughDialog(frmViewMsg form, string file)
        {
            bool answered = false;
            EventHandler answer = null;
            // The handler is declared as null first, so the lambda can refer to itself and
            // unsubscribe.
            answer = (s, e) =>
            {
                // Idle fires while the modal dialog's message loop runs. The dialog is found as a
                // visible form whose type is named DialogForm, and its FileDialog is read from the
                // private owner field.
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "DialogForm" && f.Visible);
                // Idle can fire before the dialog is shown; the handler stays subscribed until it
                // finds one.
                if (dialog == null) return;
                // Unsubscribing before clicking keeps later Idle events from answering a second
                // time.
                Application.Idle -= answer;
                answered = true;
                object fileDialog = dialog.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
                Func<string, object> field = n => typeof(FileDialog).GetField(n, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(fileDialog);
                // Clicking one of the dialog's private buttons closes it, and PerformClick on
                // btnAttachmentAdd then returns.
                if (file == null)
                    ((Button)field("cancelButton")).PerformClick();
                else
                {
                    ((ComboBox)field("fileNameComboBox")).Text = file;
                    ((Button)field("openSaveButton")).PerformClick();
                }
            };
            Application.Idle += answer;
            Find<Button>(form, "btnAttachmentAdd").PerformClick();
            // Removes the handler as well when the dialog never opened, so no handler outlives the
            // call.
            Application.Idle -= answer;
            Assert.IsTrue(answered, "the file dialog did not open");
        }

        [TestMethod]
        public void SmsIsQueued()
        {
            using (frmSMS form = new frmSMS())
            {
                form.Show();
                Find<TextBox>(form, "txtPhoneNumber").Text = " +48600100200 ";
                Find<TextBox>(form, "txtSMS").Text = "Spotkanie o 10";
                Find<Button>(form, "btnSend").PerformClick();

                // Single also checks that exactly one row exists for profile SMS.
                dtNL_Mails sms = dtNL_Mails.DB_GetByProfileID("SMS").Single();
                Assert.AreEqual("+48600100200", sms.F_Recipient);
                Assert.AreEqual("Spotkanie o 10", sms.F_Subject);
                Assert.IsTrue(sms.F_isSMS);
                Assert.AreEqual("eMCreate", sms.F_Status);
                Assert.AreNotEqual("", sms.F_MailID);
                // After sending, the phone box is cleared and the send button is enabled again.
                Assert.AreEqual("", Find<TextBox>(form, "txtPhoneNumber").Text);
                Assert.IsTrue(Find<Button>(form, "btnSend").Enabled);
            }
        }

        [TestMethod]
        public void ViewListsProfileMessages()
        {
            Mail("VIEW1", "jan@example.com", "Pierwsza", 1);
            Mail("VIEW1", "ewa@example.com", "Druga", 2);
            // A row of another profile, which must not be counted in txtAllCount.
            Mail("OTHER1", "obcy@example.com", "Obca", 3);
            using (frmViewMsg form = new frmViewMsg { Profile = "VIEW1" })
            {
                form.Show();
                Assert.AreEqual("Podgląd wiadomości Profil VIEW1", form.Text);
                Assert.AreEqual("2", Find<TextBox>(form, "txtAllCount").Text);
                // Newest first: ewa's minute 2 row is number 1 and jan's minute 1 row is number 2.
                Assert.AreEqual("ewa@example.com", Find<TextBox>(form, "txtAddress").Text);
                // Setting txtLp moves the form to the message with that number.
                Find<NumericUpDown>(form, "txtLp").Value = 2;
                Assert.AreEqual("jan@example.com", Find<TextBox>(form, "txtAddress").Text);
                Assert.AreEqual("Pierwsza", Find<TextBox>(form, "txtSubject").Text);
                Assert.AreEqual("Treść Pierwsza", Find<TextBox>(form, "txtBody").Text);
            }
        }

        [TestMethod]
        public void ViewAttachesChosenFile()
        {
            string newer = Mail("VIEW2", "jan@example.com", "Nowsza", 2);
            // Inserted second but with the earlier CREDATE, so with newest first this is number 2.
            string older = Mail("VIEW2", "ewa@example.com", "Starsza", 1);
            string file = Path.Combine(Path.GetTempPath(), "Zalacznik_" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(file, "zawartość załącznika");
            using (frmViewMsg form = new frmViewMsg { Profile = "VIEW2" })
            {
                form.Show();
                Find<NumericUpDown>(form, "txtLp").Value = 2;
                AttachThroughDialog(form, file);
            }
            // Read after the form is closed and then deleted; these bytes are compared with the
            // stored copy.
            byte[] content = File.ReadAllBytes(file);
            File.Delete(file);

            Assert.AreEqual(0, dtNL_MailsAttach.DB_GetByMailID(newer).Length);
            // The attachment row leads to SYFiles through FileID2; exactly one attachment is
            // expected for the older mail.
            dtSYFiles saved = dtSYFiles.DB_GetByID2(dtNL_MailsAttach.DB_GetByMailID(older).Single().F_FileID2);
            Assert.AreEqual(Path.GetFileName(file), saved.F_FileName);
            CollectionAssert.AreEqual(content, saved.F_img);
            Assert.AreEqual("VC.MAN", saved.F_CREUSER);
        }

        [TestMethod]
        public void ViewCancelledChoiceSavesNothing()
        {
            string mail = Mail("VIEW3", "jan@example.com", "Jedyna", 1);
            using (frmViewMsg form = new frmViewMsg { Profile = "VIEW3" })
            {
                form.Show();
                AttachThroughDialog(form, null);
            }
            // Cancel must leave the only message without attachments.
            Assert.AreEqual(0, dtNL_MailsAttach.DB_GetByMailID(mail).Length);
        }
    }
}
