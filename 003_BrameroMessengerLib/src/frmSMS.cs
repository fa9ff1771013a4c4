/*
 * Queues a text message from a small tool window. Loading points the shared SQL connection at the
 * configured string and clears both fields. The send button builds a dtNL_Mails record from the
 * trimmed number and text, marked as SMS under profile "SMS", and saves it through DB_Update.
 */
using Bramero.Base.Configuration;
using Bramero.Messenger.Data;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Bramero.Messenger.Lib
{
    public class frmSMS : Form
    {
        private IContainer components;

        internal Label Label2;

        internal TextBox txtSMS;

        internal Label Label1;

        internal Button btnSend;

        internal TextBox txtPhoneNumber;

        public frmSMS()
        {
            InitializeComponent();
        }

        private void frmSMS_Load(object sender, EventArgs e)
        {
            Configure.ConnectionStringMSSQL = Shareds.MySettings.ConnectionStringSQL;
            prepareWindow();
        }

        private void prepareWindow()
        {
            txtPhoneNumber.Text = "";
            txtSMS.Text = "";
        }

        /// <summary>
        /// Nothing here catches a failure of DB_Update, so if it throws, the button stays disabled
        /// and the fields keep their text.
        /// </summary>
        private void btnSend_Click(object sender, EventArgs e)
        {
            btnSend.Enabled = false;
            new dtNL_Mails
            {
                // The message text goes into F_Subject, which the text box limits to 160
                // characters.
                F_MailID = "",
                F_Recipient = txtPhoneNumber.Text.Trim(),
                F_Subject = txtSMS.Text.Trim(),
                F_isSMS = true,
                F_ProfileID = "SMS",
                F_Status = dtNL_Mails.Status.eMCreate.ToString(),
                F_SendDate = DateTime.Now
            }.DB_Update();
            btnSend.Enabled = true;
            prepareWindow();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            Label2 = new Label();
            txtSMS = new TextBox();
            Label1 = new Label();
            btnSend = new Button();
            txtPhoneNumber = new TextBox();
            SuspendLayout();
            Label2.AutoSize = true;
            Label2.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 238);
            Label2.Location = new Point(11, 41);
            Label2.Name = "Label2";
            Label2.Size = new Size(39, 13);
            Label2.TabIndex = 9;
            Label2.Text = "Treść";
            txtSMS.Location = new Point(72, 38);
            txtSMS.MaxLength = 160;
            txtSMS.Multiline = true;
            txtSMS.Name = "txtSMS";
            txtSMS.Size = new Size(221, 83);
            txtSMS.TabIndex = 8;
            Label1.AutoSize = true;
            Label1.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 238);
            Label1.Location = new Point(11, 15);
            Label1.Name = "Label1";
            Label1.Size = new Size(46, 13);
            Label1.TabIndex = 7;
            Label1.Text = "Nr Tel.";
            btnSend.Location = new Point(11, 100);
            btnSend.Name = "btnSend";
            btnSend.Size = new Size(55, 21);
            btnSend.TabIndex = 6;
            btnSend.Text = "Wyślij";
            btnSend.UseVisualStyleBackColor = true;
            btnSend.Click += btnSend_Click;
            txtPhoneNumber.Location = new Point(72, 12);
            txtPhoneNumber.MaxLength = 12;
            txtPhoneNumber.Name = "txtPhoneNumber";
            txtPhoneNumber.Size = new Size(221, 20);
            txtPhoneNumber.TabIndex = 5;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(301, 132);
            Controls.Add(Label2);
            Controls.Add(txtSMS);
            Controls.Add(Label1);
            Controls.Add(btnSend);
            Controls.Add(txtPhoneNumber);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "frmSMS";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "SMS";
            Load += frmSMS_Load;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
