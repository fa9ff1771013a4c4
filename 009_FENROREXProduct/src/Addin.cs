/*
 * Implements a messenger add-in whose send operation runs a product export through a connector
 * instead of sending mail. It takes credentials from the mail profile settings and the last export
 * date from system settings, then marks the item as sent. Get and status are not supported.
 * GlobalSettings and Settings must be assigned before doSend is called.
 */
using Bramero.Base.Configuration;
using static ZalnoVo.FENROREXUpdateInsertProduct;
using Bramero.Messenger.Data;
using Bramero.Messenger.Interface;
using System;

namespace FENROREXProduct
{
    public class Addin : IAMAddin
    {
        private dtNL_MailsProfiles pSettings;
        ControlCollection pConfig;
        Bramero.Tools.Settings.ConfigSettingsDatabase pGlobalSettings;
        string pProfileID = "";
        private System.Text.Encoding encode = System.Text.Encoding.GetEncoding("iso-8859-2");
        
        public Addin()
        {
            pConfig = new ControlCollection(this);
        }
        
        
        public ControlCollection Configure { get => pConfig; set => pConfig = value; }
        public Bramero.Tools.Settings.ConfigSettingsDatabase GlobalSettings { get => pGlobalSettings; set => pGlobalSettings = value; }
        public string ProfileID { get => pProfileID; set => pProfileID = value; }
        public dtNL_MailsProfiles Settings { get => pSettings; set => pSettings = value; }
        public void doGet(ref dtNL_Mails item)
        {
            throw new NotSupportedException();
        }

        public void doSend(ref dtNL_Mails item)
        {

            ZalnoVo.FENROREXUpdateInsertProduct.FENROREXConnector2 fenrorex_connector = new ZalnoVo.FENROREXUpdateInsertProduct.FENROREXConnector2();
            fenrorex_connector.ConnectionString = pGlobalSettings.ConnectionStringSQL;
            string userName = pSettings.F_UserName;
            string password = pSettings.F_Password;
            // The customer code is read from the profile's SMTP server field.
            string customerCode = pSettings.F_SMTPServer;

            // Copies the connector's connection string into the shared configuration before the
            // settings lookup below.
            Bramero.Base.Configuration.Configure.ConnectionStringMSSQL = fenrorex_connector.ConnectionString;
            string product_id = "FENROREX.LastExportDate";

            DateTime export_date;
            DateTime monthago = System.DateTime.Now;
            monthago = monthago.AddMonths(-1);
            // Falls back to one month before now when the key has no stored value; a run on 15
            // March gives 15 February.
            export_date = Convert.ToDateTime(Bramero.Base.Data.dtSYSettings.GetValue(product_id, monthago.ToString(), "FENROREX"));
            // The date is passed by reference, so the connector can change it.
            fenrorex_connector.UpInsertProduct(ref export_date, userName, password, customerCode);

            // Reached only if the export above returns without throwing.
            item.F_Status = Bramero.Messenger.Data.dtNL_Mails.Status.Odeslany.ToString();

        }

        public void doStatus(ref dtNL_Mails item)
        {
            throw new NotSupportedException();
        }
    }
}
