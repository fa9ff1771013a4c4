/*
 * Shows the stored messages of one profile, one at a time, and lets a file be attached to the
 * message on screen. The parameterless doLoadSettingsDB fills the shared pMails array and sizes
 * the txtLp spinner to its count. The indexed overload shows one entry, counting from 1, and is
 * called by the spinner's ValueChanged event, by loading and by refresh. The attachment path reads
 * the chosen file into memory and stores it as a dtSYFiles row, tied to the mail by a fresh GUID
 * through a dtNL_MailsAttach row.
 */
using Bramero.Base.Configuration;
using Bramero.Base.Data;
using Bramero.Messenger.Data;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Bramero.Messenger.Lib
{
    public class frmViewMsg : Form
    {
        /// <summary>
        /// Null until the first successful load; a load that throws leaves the previous array in
        /// place.
        /// </summary>
        private dtNL_Mails[] pMails;

        private IContainer components;

        private SplitContainer splitContainer1;

        internal Label label4;

        internal TextBox txtBody;

        internal Label label5;

        internal TextBox txtSource;

        private Panel panel1;

        internal Label Label3;

        internal TextBox txtSubject;

        internal Label Label1;

        internal TextBox txtAddress;

        internal NumericUpDown txtLp;

        internal Label lblLp;

        internal Label lblAllCount;

        internal TextBox txtAllCount;

        internal Button btnRefresh;

        internal Label label2;

        internal TextBox txtDeliveryReport;

        internal Button btnAttachmentAdd;

        /// <summary>
        /// Read by the Load handler for both the title and the query, so it has to be set before
        /// the form is shown.
        /// </summary>
        public string Profile = "Default";

        public frmViewMsg()
        {
            InitializeComponent();
        }

        private void frmViewMsg_Load(object sender, EventArgs e)
        {
            Configure.ConnectionStringMSSQL = Shareds.MySettings.ConnectionStringSQL;
            Text += " Profil " + Profile;
            doLoadSettingsDB(1);
        }

        /// <summary>
        /// Setting Maximum to the count and Minimum to Math.Min(1, count) gives a range of 1..5 for
        /// five messages and 0..0 for none, because WinForms lowers Minimum when Maximum drops
        /// below it. On failure the count shows 0 and the spinner is disabled.
        /// </summary>
        private void doLoadSettingsDB()
        {
            try
            {
                pMails = dtNL_Mails.DB_GetByProfileID(Profile);
                txtAllCount.Text = pMails.Length.ToString();
                txtLp.Maximum = new decimal(new int[]
                {
                pMails.Length,
                0,
                0,
                0
                });
                txtLp.Minimum = Math.Min(1, pMails.Length);
                txtLp.Enabled = true;
            }
            catch (Exception exception)
            {
                Shareds.Error(exception);
                txtAllCount.Text = "0";
                txtLp.Enabled = false;
            }
        }

        /// <summary>
        /// Loads pMails on first use and returns if it is still null afterwards. An empty list
        /// changes nothing, and an index past the end clears every field; otherwise, for example,
        /// _Index 3 shows pMails[2]. Setting txtLp.Value fires ValueChanged when the value differs,
        /// which calls back here with the same index. That second pass sets an equal value, so the
        /// loop stops.
        /// </summary>
        private void doLoadSettingsDB(int _Index)
        {
            if (pMails == null)
            {
                doLoadSettingsDB();
                if (pMails == null)
                {
                    return;
                }
            }
            if (pMails.Length != 0)
            {
                if (_Index > pMails.Length)
                {
                    txtAddress.Text = "";
                    txtSubject.Text = "";
                    txtBody.Text = "";
                    txtSource.Text = "";
                    txtDeliveryReport.Text = "";
                    return;
                }
                txtLp.Value = _Index;
                txtAddress.Text = pMails[_Index - 1].F_Recipient;
                txtSubject.Text = pMails[_Index - 1].F_Subject;
                txtBody.Text = pMails[_Index - 1].F_HtmlBody;
                txtSource.Text = pMails[_Index - 1].F_Source;
                txtDeliveryReport.Text = pMails[_Index - 1].F_DeliveryReport;
            }
        }

        /// <summary>
        /// A value above the count is pulled back to the count, and that assignment raises
        /// ValueChanged again to show the entry. With 5 messages, 7 becomes 5 and pMails[4] is
        /// shown.
        /// </summary>
        private void txtLp_ValueChanged(object sender, EventArgs e)
        {
            if (txtLp.Value > pMails.Length)
            {
                txtLp.Value = pMails.Length;
                return;
            }
            int vIndex = (int)txtLp.Value;
            doLoadSettingsDB(vIndex);
        }

        /// <summary>
        /// Allows only key codes 48 to 57, the top-row digits, and 8, Backspace. Numeric-keypad
        /// digits use other codes, so they are suppressed too.
        /// </summary>
        private void txtLp_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue < 48 || e.KeyValue > 57)
            {
                if (e.KeyValue != 8)
                {
                    e.SuppressKeyPress = true;
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Unlike Load, this reloads even when pMails is already set, then goes back to the first
        /// message.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            Configure.ConnectionStringMSSQL = Shareds.MySettings.ConnectionStringSQL;
            doLoadSettingsDB();
            doLoadSettingsDB(1);
        }

        /// <summary>
        /// The dialog opens only when at least one message is loaded, and the file is attached to
        /// the message the spinner currently selects.
        /// </summary>
        private void btnAttachmentAdd_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Wszystkie (*.*)|*.*";
            openFileDialog.FilterIndex = 1;
            openFileDialog.Multiselect = false;
            if (pMails != null && pMails.Length != 0 && openFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    addSYFiles(pMails[(int)txtLp.Value - 1].F_MailID, openFileDialog.FileName);
                }
                catch (Exception exception)
                {
                    Shareds.Error(exception);
                }
            }
        }

        /// <summary>
        /// The file is opened outside the try, so a missing or locked file reaches the caller's
        /// handler, while failures after that are only logged. The file is read in 8192-byte
        /// chunks, and buffer grows by each chunk's length: a 20000-byte file gives reads of 8192,
        /// 8192 and 3616 bytes and buffer sizes of 8192, 16384 and 20000. Sizes are converted to
        /// int by parsing their string form, so a file beyond int range fails at that step. The
        /// same GUID string links the dtSYFiles row to the dtNL_MailsAttach row.
        /// </summary>
        private void addSYFiles(string vMailID, string vFilePath)
        {
            FileInfo fileInfo = new FileInfo(vFilePath);
            using (Stream input = File.OpenRead(vFilePath))
            {
                try
                {
                    byte[] array = new byte[8192];
                    byte[] buffer = null;
                    int num2 = 0;
                    long num3 = 0L;
                    Stream stream = new MemoryStream();
                    while ((num2 = input.Read(array, 0, array.Length)) > 0)
                    {
                        Array.Resize(ref buffer, int.Parse(num3.ToString()) + num2);
                        stream.Write(array, 0, num2);
                        Array.Copy(array, 0L, buffer, num3, num2);
                        num3 += num2;
                    }
                    stream.Close();
                    string text = Guid.NewGuid().ToString();
                    new dtSYFiles
                    {
                        F_FileID2 = text,
                        F_FileName = Path.GetFileName(vFilePath),
                        F_FileSize = int.Parse(fileInfo.Length.ToString()),
                        F_img = buffer,
                        F_ID = "",
                        F_TableName = "",
                        F_Alt = "",
                        F_FileContentType = "",
                        F_CREUSER = "VC.MAN",
                        F_CreateDate = DateTime.Now
                    }.DB_Update2();
                    new dtNL_MailsAttach
                    {
                        F_MailID = vMailID,
                        F_FileID2 = text
                    }.DB_Update();
                }
                catch (Exception ex)
                {
                    Shareds.ToLog(string.Format("[addSYFiles] Błąd:\r\n{0}", ex.ToString()), Shareds.eMsgType.eException);
                }
                finally
                {
                    input.Close();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// txtLp starts with a range of 1 to 1000 and a value of 1; doLoadSettingsDB replaces the
        /// range with the loaded count.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmViewMsg));
            splitContainer1 = new SplitContainer();
            label4 = new Label();
            txtBody = new TextBox();
            label2 = new Label();
            txtDeliveryReport = new TextBox();
            label5 = new Label();
            txtSource = new TextBox();
            panel1 = new Panel();
            btnRefresh = new Button();
            Label3 = new Label();
            txtSubject = new TextBox();
            Label1 = new Label();
            txtAddress = new TextBox();
            txtLp = new NumericUpDown();
            lblLp = new Label();
            lblAllCount = new Label();
            txtAllCount = new TextBox();
            btnAttachmentAdd = new Button();
            ((ISupportInitialize)splitContainer1).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            panel1.SuspendLayout();
            ((ISupportInitialize)txtLp).BeginInit();
            SuspendLayout();
            splitContainer1.Dock = DockStyle.Fill;
            splitContainer1.Location = new Point(0, 98);
            splitContainer1.Name = "splitContainer1";
            splitContainer1.Orientation = Orientation.Horizontal;
            splitContainer1.Panel1.Controls.Add(label4);
            splitContainer1.Panel1.Controls.Add(txtBody);
            splitContainer1.Panel2.Controls.Add(label2);
            splitContainer1.Panel2.Controls.Add(txtDeliveryReport);
            splitContainer1.Panel2.Controls.Add(label5);
            splitContainer1.Panel2.Controls.Add(txtSource);
            splitContainer1.Size = new Size(636, 468);
            splitContainer1.SplitterDistance = 221;
            splitContainer1.TabIndex = 71;
            label4.AutoSize = true;
            label4.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 238);
            label4.Location = new Point(10, 9);
            label4.Name = "label4";
            label4.Size = new Size(39, 13);
            label4.TabIndex = 70;
            label4.Text = "Treść";
            txtBody.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            txtBody.Location = new Point(71, 6);
            txtBody.MaxLength = 160;
            txtBody.Multiline = true;
            txtBody.Name = "txtBody";
            txtBody.ScrollBars = ScrollBars.Vertical;
            txtBody.Size = new Size(551, 212);
            txtBody.TabIndex = 69;
            label2.AutoSize = true;
            label2.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 238);
            label2.Location = new Point(10, 156);
            label2.Name = "label2";
            label2.Size = new Size(45, 13);
            label2.TabIndex = 74;
            label2.Text = "Raport";
            txtDeliveryReport.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            txtDeliveryReport.Location = new Point(71, 153);
            txtDeliveryReport.MaxLength = 160;
            txtDeliveryReport.Multiline = true;
            txtDeliveryReport.Name = "txtDeliveryReport";
            txtDeliveryReport.ScrollBars = ScrollBars.Vertical;
            txtDeliveryReport.Size = new Size(551, 78);
            txtDeliveryReport.TabIndex = 73;
            label5.AutoSize = true;
            label5.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 238);
            label5.Location = new Point(10, 9);
            label5.Name = "label5";
            label5.Size = new Size(45, 13);
            label5.TabIndex = 72;
            label5.Text = "Źródło";
            txtSource.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            txtSource.Location = new Point(71, 6);
            txtSource.MaxLength = 160;
            txtSource.Multiline = true;
            txtSource.Name = "txtSource";
            txtSource.ScrollBars = ScrollBars.Vertical;
            txtSource.Size = new Size(551, 141);
            txtSource.TabIndex = 71;
            panel1.Controls.Add(btnAttachmentAdd);
            panel1.Controls.Add(btnRefresh);
            panel1.Controls.Add(Label3);
            panel1.Controls.Add(txtSubject);
            panel1.Controls.Add(Label1);
            panel1.Controls.Add(txtAddress);
            panel1.Controls.Add(txtLp);
            panel1.Controls.Add(lblLp);
            panel1.Controls.Add(lblAllCount);
            panel1.Controls.Add(txtAllCount);
            panel1.Dock = DockStyle.Top;
            panel1.Location = new Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(636, 98);
            panel1.TabIndex = 72;
            btnRefresh.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            btnRefresh.Font = new Font("Tahoma", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 238);
            btnRefresh.Location = new Point(552, 6);
            btnRefresh.Name = "btnRefresh";
            btnRefresh.Size = new Size(70, 26);
            btnRefresh.TabIndex = 79;
            btnRefresh.Text = "Odśwież";
            btnRefresh.UseVisualStyleBackColor = true;
            btnRefresh.Click += btnRefresh_Click;
            Label3.AutoSize = true;
            Label3.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 238);
            Label3.Location = new Point(10, 72);
            Label3.Name = "Label3";
            Label3.Size = new Size(42, 13);
            Label3.TabIndex = 78;
            Label3.Text = "Temat";
            txtSubject.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            txtSubject.Location = new Point(71, 69);
            txtSubject.MaxLength = 12;
            txtSubject.Name = "txtSubject";
            txtSubject.Size = new Size(551, 20);
            txtSubject.TabIndex = 77;
            Label1.AutoSize = true;
            Label1.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 238);
            Label1.Location = new Point(10, 46);
            Label1.Name = "Label1";
            Label1.Size = new Size(39, 13);
            Label1.TabIndex = 76;
            Label1.Text = "Adres";
            txtAddress.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            txtAddress.Location = new Point(71, 43);
            txtAddress.MaxLength = 12;
            txtAddress.Name = "txtAddress";
            txtAddress.Size = new Size(551, 20);
            txtAddress.TabIndex = 75;
            txtLp.Location = new Point(151, 8);
            txtLp.Maximum = new decimal(new int[]
            {
            1000,
            0,
            0,
            0
            });
            txtLp.Minimum = new decimal(new int[]
            {
            1,
            0,
            0,
            0
            });
            txtLp.Name = "txtLp";
            txtLp.Size = new Size(55, 20);
            txtLp.TabIndex = 71;
            txtLp.Value = new decimal(new int[]
            {
            1,
            0,
            0,
            0
            });
            txtLp.ValueChanged += txtLp_ValueChanged;
            txtLp.KeyDown += txtLp_KeyDown;
            lblLp.AutoSize = true;
            lblLp.BackColor = Color.Transparent;
            lblLp.Font = new Font("Tahoma", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 238);
            lblLp.Location = new Point(10, 10);
            lblLp.Name = "lblLp";
            lblLp.Size = new Size(124, 13);
            lblLp.TabIndex = 74;
            lblLp.Text = "Aktualna wiadomość";
            lblAllCount.AutoSize = true;
            lblAllCount.BackColor = Color.Transparent;
            lblAllCount.Font = new Font("Tahoma", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 238);
            lblAllCount.Location = new Point(227, 9);
            lblAllCount.Name = "lblAllCount";
            lblAllCount.Size = new Size(71, 13);
            lblAllCount.TabIndex = 73;
            lblAllCount.Text = "Wszystkich";
            txtAllCount.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 238);
            txtAllCount.Location = new Point(304, 6);
            txtAllCount.Name = "txtAllCount";
            txtAllCount.ReadOnly = true;
            txtAllCount.Size = new Size(46, 20);
            txtAllCount.TabIndex = 72;
            btnAttachmentAdd.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            btnAttachmentAdd.Font = new Font("Tahoma", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 238);
            btnAttachmentAdd.Location = new Point(437, 6);
            btnAttachmentAdd.Name = "btnAttachmentAdd";
            btnAttachmentAdd.Size = new Size(109, 26);
            btnAttachmentAdd.TabIndex = 80;
            btnAttachmentAdd.Text = "Dodaj załącznik";
            btnAttachmentAdd.UseVisualStyleBackColor = true;
            btnAttachmentAdd.Click += btnAttachmentAdd_Click;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(636, 566);
            Controls.Add(splitContainer1);
            Controls.Add(panel1);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "frmViewMsg";
            Text = "Podgląd wiadomości";
            Load += frmViewMsg_Load;
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel1.PerformLayout();
            splitContainer1.Panel2.ResumeLayout(false);
            splitContainer1.Panel2.PerformLayout();
            ((ISupportInitialize)splitContainer1).EndInit();
            splitContainer1.ResumeLayout(false);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ((ISupportInitialize)txtLp).EndInit();
            ResumeLayout(false);
        }
    }
}
