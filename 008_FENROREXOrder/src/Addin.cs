using Bramero.Base.Data;
using Bramero.Messenger.Data;
using Bramero.Messenger.Interface;
using Bramero.Tools;
using Bramero.Tools.Settings;
using ZalnoVo;
using System;
namespace FENROREXOrder
{
	public class Addin : IAMAddin
	{
		dtNL_MailsProfiles pSettings; 
		ControlCollection pConfig;
		static System.Text.Encoding encode = System.Text.Encoding.GetEncoding("iso-8859-2");
		ConfigSettingsDatabase pGlobalSettings;
		string pProfileID = "";
		public Addin()
		{
			pConfig= new ControlCollection(this);

		}
		public Bramero.Messenger.Interface.ControlCollection Configure
		{
			get { return pConfig; }
			set { pConfig= value; }
		}
		/// <summary>
		/// Global Settings
		/// </summary>
		public ConfigSettingsDatabase GlobalSettings
		{
			get {return pGlobalSettings;}
			set {pGlobalSettings = value;}
		}
		/// <summary>
		/// Profile ID
		/// </summary>
		public string ProfileID
		{
			get {return pProfileID;}
			set {pProfileID = value;}
		}
		/// <summary>
		/// Profilové nastavení
		/// </summary>
		public Bramero.Messenger.Data.dtNL_MailsProfiles Settings
		{
			get {return pSettings;}
			set {pSettings = value;}
		}
		public void doGet(ref dtNL_Mails item)
		{
			// A failed fetch is not thrown: the item is stored with status ERROR and the error text.
			try
			{
				FENROREXConnector fenrorexCon = new FENROREXConnector();
				// The same connection string is also set on the global Configure at line 65,
				// before dtSYSettings is read.
				fenrorexCon.ConnectionString = GlobalSettings.ConnectionStringSQL;

				string FENROREXUserName = pSettings.F_UserName;
				string FENROREXPassword = pSettings.F_Password;
				// The SMTP server field of the profile holds the shop server address.
				string IAISMTP = pSettings.F_SMTPServer;
				Bramero.Base.Configuration.Configure.ConnectionStringMSSQL = fenrorexCon.ConnectionString;

				// perioda stahování
				string sName = "FENROREX.LastCheckDate";
				DateTime LastCheckDate;
				DateTime DefaultCheckDate =  DateTime.Now;
				DefaultCheckDate = DefaultCheckDate.AddMonths(-1);
				// The fallback is formatted and parsed back with the current culture, so a stored
				// value written under another culture may fail to parse. A failure here ends the
				// run, and the catch below reports it on the item.
				LastCheckDate = Convert.ToDateTime(dtSYSettings.GetValue(sName, DefaultCheckDate.ToString(), "FENROREX"));

				// stažení objednávek
				fenrorexCon.GetOrders(ref LastCheckDate, FENROREXUserName, FENROREXPassword, IAISMTP);
				dtSYSettings.SetValue(sName, LastCheckDate.ToString(), "FENROREX");
			}
			catch (Exception ex)
			{
				// zatím nebudu vyhazovat chybu
				item.F_Status = dtNL_Mails.Status.ERROR.ToString();
				item.F_ErrorMessage = ex.Message;
			}
		}
		public void doSend(ref dtNL_Mails item)
		{
			//v tomto addinu se nic neodesila

		}
		public void doStatus(ref dtNL_Mails item)
		{}
	}
}
