/*
 * Maps one row of the NL_MailsProfiles table to a mutable object and wraps the stored procedures
 * that read, search, save and delete such rows. Reading runs through the DataRow constructor,
 * which copies each column into a private field and skips DB NULLs, so missing values keep their
 * type defaults. Saving goes through the static DB_Update, which sends every field as a parameter
 * and returns a fresh object carrying the ID the procedure writes back; the instance DB_Update
 * just forwards its own properties. The query methods pass a procedure name to DataReader and cast
 * its result to this type. IntervalInMilliseconds turns the stored period code and interval into a
 * timer delay.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Bramero.Base.Data;
            
namespace Bramero.Messenger.Data
{

  #region dtNL_MailsProfiles
  // KLASA DTO
  public sealed class dtNL_MailsProfiles
  {
    #region public enum eProfileType : int
    //Enumeracja
    public enum eProfileType : int
    {
      /// <summary>
      /// Numeric codes for the kind of channel a profile drives; the ProfileType field itself is
      /// held as text, so any mapping to these codes happens outside this class.
      /// </summary>
      Mail = 0,    //Profil pocztowy
      WebSMS = 1,  //Profil WebSMS
      WebSMS_T = 2,  //Profil bramki SMS "T"
      WebSMS_T2 = 3, //Profil bramki SMS "T2"
      Ftp = 4,     //Profil FTP
      SFtp = 5,    //Profil SFTP
      File = 6,    //Profil udziału plików
      SNMP = 7,    //Profil SNMP
      FCM = 8,     //Profil powiadomień push
      VData = 9,   //Profil VisionData
      Addin = 10,  //Profil dodatku
    }
    #endregion

    #region public Constants: Nazwy pól tabeli i ich rozmiary
    /// <summary>
    /// Column names read by the row constructor. The stored procedure parameter names below are
    /// written out as separate literals, so renaming a constant here changes only the column
    /// lookup, not the parameters sent.
    /// </summary>
    public const string FName_ProfileID  = "ProfileID";   //Identyfikator
    public const string FName_SMTPPort  = "SMTPPort";   //SMTP Port
    public const string FName_POP3Port  = "POP3Port";   //POP3 Port
    public const string FName_UserName  = "UserName";   //Użytkownik    || UWAGA: w przypadku WebSMS jest to nazwa użytkownika SMS
    public const string FName_Password  = "Password";   //Hasło 
    public const string FName_SSL  = "SSL";   //SSL
    public const string FName_Authentication  = "Authentication";   //Authentication
    public const string FName_FromEmail  = "FromEmail";   //Dane nadawcy            || UWAGA: w przypadku WebSMS jest to adres URL
    public const string FName_DisplayName  = "DisplayName";   //Dane nadawcy
    public const string FName_CheckPeriod  = "CheckPeriod";   //H-godz. M-min. S-sek.
    public const string FName_CheckInterval  = "CheckInterval";   //Odstęp czasowy
    public const string FName_IsActive  = "IsActive";   //Aktywny
    public const string FName_LeaveMsg  = "LeaveMsg";   //Pozostaw wiadomość na serwerze
    public const string FName_POP3Enabled  = "POP3Enabled";   //POP3 włączone
    public const string FName_SMTPEnabled  = "SMTPEnabled";   //SMTP włączone
    public const string FName_RPTEnabled  = "RPTEnabled";   //RPT włączone
    public const string FName_ProfileType  = "ProfileType";   //Typ profilu
    public const string FName_EnabLeSQLJOB  = "EnabLeSQLJOB";   //Włączony SQL Job
    public const string FName_SQLJOBQuery  = "SQLJOBQuery";   //SQL Job
    public const string FName_SMTPServer  = "SMTPServer";   //Adres SMTP Serwera
    public const string FName_POP3Server  = "POP3Server";   //Adres POP3 Serwera
    public const string FName_GetLimit  = "GetLimit";   //Limit pobierania
    public const string FName_HeaderText  = "HeaderText";   //Header text
    public const string FName_HeaderHtml  = "HeaderHtml";   //Header html
    public const string FName_FooterText  = "FooterText";   //Footer text
    public const string FName_FooterHtml  = "FooterHtml";   //Footer html
    public const string FName_UserNameSMTP  = "UserNameSMTP";   //Nazwa użytkownika SMTP
    public const string FName_PasswordSMTP  = "PasswordSMTP";   //Hasło użytkownika SMTP
    public const string FName_DKIMEnabled  = "DKIMEnabled";   //DKIMEnabled
    public const string FName_DKIMpem  = "DKIMpem";   //DKIMpem
    public const string FName_DKIMdomain  = "DKIMdomain";   //DKIMdomain
    public const string FName_DKIMselector  = "DKIMselector";   //DKIMselector
    public const string FName_SMIMECertyficateID  = "SMIMECertyficateID";   //Certyfikat SMIMCE
    #endregion
    #region Privates
    /// <summary>
    /// Backing fields hold whatever was last loaded or assigned, with no validation.
    /// </summary>
    private string    pF_ProfileID;              //Identyfikator
    private int       pF_SMTPPort;               //SMTP Port
    private int       pF_POP3Port;               //POP3 Port
    private string    pF_UserName;               //Użytkownik    || UWAGA: w przypadku WebSMS jest to nazwa użytkownika SMS
    private string    pF_Password;               //Hasło 
    private bool      pF_SSL;                    //SSL
    private bool      pF_Authentication;         //Authentication
    private string    pF_FromEmail;              //Dane nadawcy            || UWAGA: w przypadku WebSMS jest to adres URL
    private string    pF_DisplayName;            //Dane nadawcy
    /// <summary>
    /// Besides the H, M and S codes, IntervalInMilliseconds also accepts D for a daily run; any
    /// other code, or null, gives a delay of 0.
    /// </summary>
    private string    pF_CheckPeriod;            //H-godz. M-min. S-sek.
    /// <summary>
    /// Meaning depends on the period code: a count of seconds, minutes or hours, or for D the hour
    /// of the day (0 to 23) at which to fire.
    /// </summary>
    private int       pF_CheckInterval;          //Odstęp czasowy
    private bool      pF_IsActive;               //Aktywny
    private bool      pF_LeaveMsg;               //Pozostaw wiadomość na serwerze
    private bool      pF_POP3Enabled;            //POP3 włączone
    private bool      pF_SMTPEnabled;            //SMTP włączone
    private bool      pF_RPTEnabled;             //RPT włączone
    /// <summary>
    /// Kept as the raw column text rather than as eProfileType, so conversion to the enum is left
    /// to callers.
    /// </summary>
    private string    pF_ProfileType;            //Typ profilu
    private bool      pF_EnabLeSQLJOB;           //Włączony SQL Job
    private string    pF_SQLJOBQuery;            //SQL Job
    private string    pF_SMTPServer;             //Adres SMTP Serwera
    private string    pF_POP3Server;             //Adres POP3 Serwera
    private int       pF_GetLimit;               //Limit pobierania
    private string    pF_HeaderText;             //Nagłówek wiadomości Text
    private string    pF_HeaderHtml;             //Nagłówek wiadomości Html
    private string    pF_FooterText;             //Stopka wiadomości Text
    private string    pF_FooterHtml;             //Stopka wiadomości Html
    private string    pF_UserNameSMTP;           //Nazwa użytkownika SMTP
    private string    pF_PasswordSMTP;           //Hasło użytkownika SMTP
    private bool      pF_DKIMEnabled;            //DKIMEnabled
    private string    pF_DKIMpem;                //DKIMpem
    private string    pF_DKIMdomain;             //DKIMdomain
    private string    pF_DKIMselector;           //DKIMselector
    private string    pF_SMIMECertyficateID;     //Certyfikat SMIMCE
    #endregion
    #region public Props
    /// <summary>
    /// Plain pass-through properties with no checks; whatever is set here is exactly what the
    /// instance DB_Update sends.
    /// </summary>
    public string F_ProfileID
    { 
      get { return pF_ProfileID; }
      set { pF_ProfileID = value; }
    }
    public int F_SMTPPort
    { 
      get { return pF_SMTPPort; }
      set { pF_SMTPPort = value; }
    }
    public int F_POP3Port
    { 
      get { return pF_POP3Port; }
      set { pF_POP3Port = value; }
    }
    public string F_UserName
    { 
      get { return pF_UserName; }
      set { pF_UserName = value; }
    }
    public string F_Password
    { 
      get { return pF_Password; }
      set { pF_Password = value; }
    }
    public bool F_SSL
    { 
      get { return pF_SSL; }
      set { pF_SSL = value; }
    }
    public bool F_Authentication
    { 
      get { return pF_Authentication; }
      set { pF_Authentication = value; }
    }
    public string F_FromEmail
    { 
      get { return pF_FromEmail; }
      set { pF_FromEmail = value; }
    }
    public string F_DisplayName
    { 
      get { return pF_DisplayName; }
      set { pF_DisplayName = value; }
    }
    public string F_CheckPeriod
    { 
      get { return pF_CheckPeriod; }
      set { pF_CheckPeriod = value; }
    }
    public int F_CheckInterval
    { 
      get { return pF_CheckInterval; }
      set { pF_CheckInterval = value; }
    }
    public bool F_IsActive
    { 
      get { return pF_IsActive; }
      set { pF_IsActive = value; }
    }
    public bool F_LeaveMsg
    { 
      get { return pF_LeaveMsg; }
      set { pF_LeaveMsg = value; }
    }
    public bool F_POP3Enabled
    { 
      get { return pF_POP3Enabled; }
      set { pF_POP3Enabled = value; }
    }
    public bool F_SMTPEnabled
    { 
      get { return pF_SMTPEnabled; }
      set { pF_SMTPEnabled = value; }
    }
    public bool F_RPTEnabled
    { 
      get { return pF_RPTEnabled; }
      set { pF_RPTEnabled = value; }
    }
    public string F_ProfileType
    { 
      get { return pF_ProfileType; }
      set { pF_ProfileType = value; }
    }
    public bool F_EnabLeSQLJOB
    { 
      get { return pF_EnabLeSQLJOB; }
      set { pF_EnabLeSQLJOB = value; }
    }
    public string F_SQLJOBQuery
    { 
      get { return pF_SQLJOBQuery; }
      set { pF_SQLJOBQuery = value; }
    }
    public string F_SMTPServer
    { 
      get { return pF_SMTPServer; }
      set { pF_SMTPServer = value; }
    }
    public string F_POP3Server
    { 
      get { return pF_POP3Server; }
      set { pF_POP3Server = value; }
    }
    public int F_GetLimit
    { 
      get { return pF_GetLimit; }
      set { pF_GetLimit = value; }
    }
    public string F_HeaderText
    { 
      get { return pF_HeaderText; }
      set { pF_HeaderText = value; }
    }
    public string F_HeaderHtml
    { 
      get { return pF_HeaderHtml; }
      set { pF_HeaderHtml = value; }
    }
    public string F_FooterText
    { 
      get { return pF_FooterText; }
      set { pF_FooterText = value; }
    }
    public string F_FooterHtml
    { 
      get { return pF_FooterHtml; }
      set { pF_FooterHtml = value; }
    }
    public string F_UserNameSMTP
    { 
      get { return pF_UserNameSMTP; }
      set { pF_UserNameSMTP = value; }
    }
    public string F_PasswordSMTP
    { 
      get { return pF_PasswordSMTP; }
      set { pF_PasswordSMTP = value; }
    }
    public bool F_DKIMEnabled
    { 
      get { return pF_DKIMEnabled; }
      set { pF_DKIMEnabled = value; }
    }
    public string F_DKIMpem
    { 
      get { return pF_DKIMpem; }
      set { pF_DKIMpem = value; }
    }
    public string F_DKIMdomain
    { 
      get { return pF_DKIMdomain; }
      set { pF_DKIMdomain = value; }
    }
    public string F_DKIMselector
    { 
      get { return pF_DKIMselector; }
      set { pF_DKIMselector = value; }
    }
    public string F_SMIMECertyficateID
    { 
      get { return pF_SMIMECertyficateID; }
      set { pF_SMIMECertyficateID = value; }
    }
    #endregion
    #region public Construktor: Inicuje obiekt na podstawie wiersza z tabeli SQL
    /// <summary>
    /// Copies a result row into the fields. Each column is read only when it is not DBNull, so a
    /// NULL leaves the default (null, 0 or false). Numbers and flags go through ToString and then
    /// Parse, which accepts int or bit columns as well as their text forms; bool.Parse takes the
    /// "True"/"False" text that bool.ToString produces. String columns are cast directly, so a
    /// column of another type would throw InvalidCastException.
    /// </summary>
    public dtNL_MailsProfiles(DataRow Row)
    {
      // The columns up to GetLimit are read without checking that they exist; the DataRow indexer
      // throws ArgumentException if the result set lacks one of them.
      if (Row[dtNL_MailsProfiles.FName_ProfileID] != DBNull.Value)
          pF_ProfileID = (string)Row[dtNL_MailsProfiles.FName_ProfileID];
      if (Row[dtNL_MailsProfiles.FName_SMTPPort] != DBNull.Value)
          pF_SMTPPort = int.Parse(Row[dtNL_MailsProfiles.FName_SMTPPort].ToString());
      if (Row[dtNL_MailsProfiles.FName_POP3Port] != DBNull.Value)
          pF_POP3Port = int.Parse(Row[dtNL_MailsProfiles.FName_POP3Port].ToString());
      if (Row[dtNL_MailsProfiles.FName_UserName] != DBNull.Value)
          pF_UserName = (string)Row[dtNL_MailsProfiles.FName_UserName];
      if (Row[dtNL_MailsProfiles.FName_Password] != DBNull.Value)
          pF_Password = (string)Row[dtNL_MailsProfiles.FName_Password];
      if (Row[dtNL_MailsProfiles.FName_SSL] != DBNull.Value)
          pF_SSL = bool.Parse(Row[dtNL_MailsProfiles.FName_SSL].ToString());
      if (Row[dtNL_MailsProfiles.FName_Authentication] != DBNull.Value)
          pF_Authentication = bool.Parse(Row[dtNL_MailsProfiles.FName_Authentication].ToString());
      if (Row[dtNL_MailsProfiles.FName_FromEmail] != DBNull.Value)
          pF_FromEmail = (string)Row[dtNL_MailsProfiles.FName_FromEmail];
      if (Row[dtNL_MailsProfiles.FName_DisplayName] != DBNull.Value)
          pF_DisplayName = (string)Row[dtNL_MailsProfiles.FName_DisplayName];
      if (Row[dtNL_MailsProfiles.FName_CheckPeriod] != DBNull.Value)
          pF_CheckPeriod = (string)Row[dtNL_MailsProfiles.FName_CheckPeriod];
      if (Row[dtNL_MailsProfiles.FName_CheckInterval] != DBNull.Value)
          pF_CheckInterval = int.Parse(Row[dtNL_MailsProfiles.FName_CheckInterval].ToString());
      if (Row[dtNL_MailsProfiles.FName_IsActive] != DBNull.Value)
          pF_IsActive = bool.Parse(Row[dtNL_MailsProfiles.FName_IsActive].ToString());
      if (Row[dtNL_MailsProfiles.FName_LeaveMsg] != DBNull.Value)
          pF_LeaveMsg = bool.Parse(Row[dtNL_MailsProfiles.FName_LeaveMsg].ToString());
      if (Row[dtNL_MailsProfiles.FName_POP3Enabled] != DBNull.Value)
          pF_POP3Enabled = bool.Parse(Row[dtNL_MailsProfiles.FName_POP3Enabled].ToString());
      if (Row[dtNL_MailsProfiles.FName_SMTPEnabled] != DBNull.Value)
          pF_SMTPEnabled = bool.Parse(Row[dtNL_MailsProfiles.FName_SMTPEnabled].ToString());
      if (Row[dtNL_MailsProfiles.FName_RPTEnabled] != DBNull.Value)
          pF_RPTEnabled = bool.Parse(Row[dtNL_MailsProfiles.FName_RPTEnabled].ToString());
      if (Row[dtNL_MailsProfiles.FName_ProfileType] != DBNull.Value)
          pF_ProfileType = (string)Row[dtNL_MailsProfiles.FName_ProfileType];
      if (Row[dtNL_MailsProfiles.FName_EnabLeSQLJOB] != DBNull.Value)
          pF_EnabLeSQLJOB = bool.Parse(Row[dtNL_MailsProfiles.FName_EnabLeSQLJOB].ToString());
      if (Row[dtNL_MailsProfiles.FName_SQLJOBQuery] != DBNull.Value)
          pF_SQLJOBQuery = (string)Row[dtNL_MailsProfiles.FName_SQLJOBQuery];
      if (Row[dtNL_MailsProfiles.FName_SMTPServer] != DBNull.Value)
          pF_SMTPServer = (string)Row[dtNL_MailsProfiles.FName_SMTPServer];
      if (Row[dtNL_MailsProfiles.FName_POP3Server] != DBNull.Value)
          pF_POP3Server = (string)Row[dtNL_MailsProfiles.FName_POP3Server];
      if (Row[dtNL_MailsProfiles.FName_GetLimit] != DBNull.Value)
          pF_GetLimit = int.Parse(Row[dtNL_MailsProfiles.FName_GetLimit].ToString());
      #region mojeZmiany
      // From here each column is first looked up in the table schema. Rows from result sets
      // without the header, footer, SMTP login, DKIM or certificate columns therefore still load,
      // with those fields left at their defaults.
      if (Row.Table.Columns[dtNL_MailsProfiles.FName_HeaderText] != null && Row[dtNL_MailsProfiles.FName_HeaderText] != DBNull.Value)
          pF_HeaderText = (string)Row[dtNL_MailsProfiles.FName_HeaderText];
      if (Row.Table.Columns[dtNL_MailsProfiles.FName_HeaderHtml] != null && Row[dtNL_MailsProfiles.FName_HeaderHtml] != DBNull.Value)
          pF_HeaderHtml = (string)Row[dtNL_MailsProfiles.FName_HeaderHtml];
      if (Row.Table.Columns[dtNL_MailsProfiles.FName_FooterText] != null && Row[dtNL_MailsProfiles.FName_FooterText] != DBNull.Value)
          pF_FooterText = (string)Row[dtNL_MailsProfiles.FName_FooterText];
      if (Row.Table.Columns[dtNL_MailsProfiles.FName_FooterHtml] != null && Row[dtNL_MailsProfiles.FName_FooterHtml] != DBNull.Value)
          pF_FooterHtml = (string)Row[dtNL_MailsProfiles.FName_FooterHtml];
      if (Row.Table.Columns[dtNL_MailsProfiles.FName_UserNameSMTP] != null && Row[dtNL_MailsProfiles.FName_UserNameSMTP] != DBNull.Value)
          pF_UserNameSMTP = (string)Row[dtNL_MailsProfiles.FName_UserNameSMTP];
      if (Row.Table.Columns[dtNL_MailsProfiles.FName_PasswordSMTP] != null && Row[dtNL_MailsProfiles.FName_PasswordSMTP] != DBNull.Value)
          pF_PasswordSMTP = (string)Row[dtNL_MailsProfiles.FName_PasswordSMTP];
      // Parsed the same way as the earlier flags, so both a bit column and "True"/"False" text
      // load correctly.
      if (Row.Table.Columns[dtNL_MailsProfiles.FName_DKIMEnabled] != null && Row[dtNL_MailsProfiles.FName_DKIMEnabled] != DBNull.Value)
          pF_DKIMEnabled = bool.Parse(Row[dtNL_MailsProfiles.FName_DKIMEnabled].ToString());
      if (Row.Table.Columns[dtNL_MailsProfiles.FName_DKIMpem] != null && Row[dtNL_MailsProfiles.FName_DKIMpem] != DBNull.Value)
          pF_DKIMpem = (string)Row[dtNL_MailsProfiles.FName_DKIMpem];
      if (Row.Table.Columns[dtNL_MailsProfiles.FName_DKIMdomain] != null && Row[dtNL_MailsProfiles.FName_DKIMdomain] != DBNull.Value)
          pF_DKIMdomain = (string)Row[dtNL_MailsProfiles.FName_DKIMdomain];
      if (Row.Table.Columns[dtNL_MailsProfiles.FName_DKIMselector] != null && Row[dtNL_MailsProfiles.FName_DKIMselector] != DBNull.Value)
          pF_DKIMselector = (string)Row[dtNL_MailsProfiles.FName_DKIMselector];
      if (Row.Table.Columns[dtNL_MailsProfiles.FName_SMIMECertyficateID] != null && Row[dtNL_MailsProfiles.FName_SMIMECertyficateID] != DBNull.Value)
          pF_SMIMECertyficateID = (string)Row[dtNL_MailsProfiles.FName_SMIMECertyficateID];
      #endregion
    }
    #endregion
    
    #region public Construktor: Inicuje obiekt wartościami domyślnymi (tylko dla prostych typów danych)
    /// <summary>
    /// Leaves every field at its type default; the static DB_Update uses it with an object
    /// initializer to build its result.
    /// </summary>
    public dtNL_MailsProfiles()
    {
    }
    #endregion
    
    #region SQL: Aktualizacja danych obiektu w bazie danych
    /// <summary>
    /// Saves one profile through the NL_MailsProfiles_Update procedure and returns a new object.
    /// Only the ID comes back from the database. Every other property is copied from the arguments,
    /// so a value the procedure changes or fills in is not reflected in the result.
    /// </summary>
    static public dtNL_MailsProfiles DB_Update(
      string _ProfileID,
      int _SMTPPort,
      int _POP3Port,
      string _UserName,
      string _Password,
      bool _SSL,
      bool _Authentication,
      string _FromEmail,
      string _DisplayName,
      string _CheckPeriod,
      int _CheckInterval,
      bool _IsActive,
      bool _LeaveMsg,
      bool _POP3Enabled,
      bool _SMTPEnabled,
      bool _RPTEnabled,
      string _ProfileType,
      bool _EnabLeSQLJOB,
      string _SQLJOBQuery,
      string _SMTPServer,
      string _POP3Server,
      int _GetLimit,
      string _HeaderText,
      string _HeaderHtml,
      string _FooterText,
      string _FooterHtml,
      string _UserNameSMTP,
      string _PasswordSMTP,
      bool _DKIMEnabled,
      string _DKIMpem,
      string _DKIMdomain,
      string _DKIMselector,
      string _SMIMECertyficateID)
    {
      // ProfileID is input-output with a size of 50 so the procedure can write the stored ID back.
      // Null strings are replaced with DBNull.Value because a parameter whose Value is null is not
      // sent at all, and SQL Server then reports a missing argument instead of storing NULL.
      // Value-type arguments need no such mapping.
      SqlParameter[] fArgs = {
        new SqlParameter("@ProfileID", _ProfileID) {
          Direction = ParameterDirection.InputOutput,
          DbType = DbType.String,
          Size = 50
        },
        new SqlParameter("@SMTPPort",_SMTPPort),
        new SqlParameter("@POP3Port",_POP3Port),
        new SqlParameter("@UserName",(_UserName as object??System.DBNull.Value)),
        new SqlParameter("@Password",(_Password as object??System.DBNull.Value)),
        new SqlParameter("@SSL",_SSL),
        new SqlParameter("@Authentication",_Authentication),
        new SqlParameter("@FromEmail",(_FromEmail as object??System.DBNull.Value)),
        new SqlParameter("@DisplayName",(_DisplayName as object??System.DBNull.Value)),
        new SqlParameter("@CheckPeriod",(_CheckPeriod as object??System.DBNull.Value)),
        new SqlParameter("@CheckInterval",_CheckInterval),
        new SqlParameter("@IsActive",_IsActive),
        new SqlParameter("@LeaveMsg",_LeaveMsg),
        new SqlParameter("@POP3Enabled",_POP3Enabled),
        new SqlParameter("@SMTPEnabled",_SMTPEnabled),
        new SqlParameter("@RPTEnabled",_RPTEnabled),
        new SqlParameter("@ProfileType",(_ProfileType as object??System.DBNull.Value)),
        new SqlParameter("@EnabLeSQLJOB",_EnabLeSQLJOB),
        new SqlParameter("@SQLJOBQuery",(_SQLJOBQuery as object??System.DBNull.Value)),
        new SqlParameter("@SMTPServer",(_SMTPServer as object??System.DBNull.Value)),
        new SqlParameter("@POP3Server",(_POP3Server as object??System.DBNull.Value)),
        new SqlParameter("@GetLimit",_GetLimit),
        new SqlParameter("@HeaderText",(_HeaderText as object??System.DBNull.Value)),
        new SqlParameter("@HeaderHtml",(_HeaderHtml as object??System.DBNull.Value)),
        new SqlParameter("@FooterText",(_FooterText as object??System.DBNull.Value)),
        new SqlParameter("@FooterHtml",(_FooterHtml as object??System.DBNull.Value)),
        new SqlParameter("@UserNameSMTP",(_UserNameSMTP as object??System.DBNull.Value)),
        new SqlParameter("@PasswordSMTP",(_PasswordSMTP as object??System.DBNull.Value)),
        new SqlParameter("@DKIMEnabled",_DKIMEnabled),
        new SqlParameter("@DKIMpem",(_DKIMpem as object??System.DBNull.Value)),
        new SqlParameter("@DKIMdomain",(_DKIMdomain as object??System.DBNull.Value)),
        new SqlParameter("@DKIMselector",(_DKIMselector as object??System.DBNull.Value)),
        new SqlParameter("@SMIMECertyficateID",(_SMIMECertyficateID as object??System.DBNull.Value))
      };
      // The returned collection holds the parameters after execution, and the output value of
      // @ProfileID is read from it.
      SqlParameterCollection fRet =
         DataReader.MSSQL_DB_Update("NL_MailsProfiles_Update", fArgs);
      
      // The ID is cast straight from the output parameter, so it must come back as a string; a
      // NULL would arrive as DBNull and the cast would throw.
      return new dtNL_MailsProfiles() {
        F_ProfileID = (string)fRet["@ProfileID"].Value,
        F_SMTPPort = _SMTPPort,
        F_POP3Port = _POP3Port,
        F_UserName = _UserName,
        F_Password = _Password,
        F_SSL = _SSL,
        F_Authentication = _Authentication,
        F_FromEmail = _FromEmail,
        F_DisplayName = _DisplayName,
        F_CheckPeriod = _CheckPeriod,
        F_CheckInterval = _CheckInterval,
        F_IsActive = _IsActive,
        F_LeaveMsg = _LeaveMsg,
        F_POP3Enabled = _POP3Enabled,
        F_SMTPEnabled = _SMTPEnabled,
        F_RPTEnabled = _RPTEnabled,
        F_ProfileType = _ProfileType,
        F_EnabLeSQLJOB = _EnabLeSQLJOB,
        F_SQLJOBQuery = _SQLJOBQuery,
        F_SMTPServer = _SMTPServer,
        F_POP3Server = _POP3Server,
        F_GetLimit= _GetLimit,
        F_HeaderText = _HeaderText,
        F_HeaderHtml = _HeaderHtml,
        F_FooterText = _FooterText,
        F_FooterHtml = _FooterHtml,
        F_UserNameSMTP = _UserNameSMTP,
        F_PasswordSMTP = _PasswordSMTP,
        F_DKIMEnabled = _DKIMEnabled,
        F_DKIMpem = _DKIMpem,
        F_DKIMdomain = _DKIMdomain,
        F_DKIMselector = _DKIMselector,
        F_SMIMECertyficateID = _SMIMECertyficateID
      };
    }
    /// <summary>
    /// Saves this instance's current property values. This object is not modified, and the ID set
    /// by the procedure exists only on the returned object, so callers that need it must use the
    /// return value.
    /// </summary>
    public dtNL_MailsProfiles DB_Update()
    {
      // Arguments follow the static overload's parameter order. Adding a field means extending
      // this list, that signature, the parameter array and the result initializer together.
      return DB_Update(
       F_ProfileID,
       F_SMTPPort,
       F_POP3Port,
       F_UserName,
       F_Password,
       F_SSL,
       F_Authentication,
       F_FromEmail,
       F_DisplayName,
       F_CheckPeriod,
       F_CheckInterval,
       F_IsActive,
       F_LeaveMsg,
       F_POP3Enabled,
       F_SMTPEnabled,
       F_RPTEnabled,
       F_ProfileType,
       F_EnabLeSQLJOB,
       F_SQLJOBQuery,
       F_SMTPServer,
       F_POP3Server,
       F_GetLimit,
       F_HeaderText,
       F_HeaderHtml,
       F_FooterText,
       F_FooterHtml,
       F_UserNameSMTP,
       F_PasswordSMTP,
       F_DKIMEnabled,
       F_DKIMpem,
       F_DKIMdomain,
       F_DKIMselector,
       F_SMIMECertyficateID
      );
    }
    #endregion
    #region SQL: Usunięcie
    /// <summary>
    /// Deletes by ID through NL_MailsProfiles_Remove. The method returns nothing, so it does not
    /// report whether a matching row existed.
    /// </summary>
    static public void DB_Remove(string _ProfileID)
    {
      DataReader.MSSQL_DB_Remove(
          "NL_MailsProfiles_Remove",
          new SqlParameter("@ProfileID", _ProfileID));
    }
    #endregion

    #region SQL: Pobranie (po identyfikatorze)
    /// <summary>
    /// Fetches one profile through NL_MailsProfiles_GetByID. The helper's result is cast to this
    /// type, so it must return an instance of it or null.
    /// </summary>
    static public dtNL_MailsProfiles DB_GetByID(string _ProfileID)
    {
      return (dtNL_MailsProfiles) DataReader.MSSQL_DB_GetRow(
          typeof(dtNL_MailsProfiles),
          "NL_MailsProfiles_GetByID",
          new SqlParameter("@ProfileID", _ProfileID));
    }
    #endregion
    #region SQL: Pobranie wszystkich
    /// <summary>
    /// Returns every profile the NL_MailsProfiles_Get procedure yields, cast to an array of this
    /// type.
    /// </summary>
    static public dtNL_MailsProfiles[] DB_Get()
    {
      return (dtNL_MailsProfiles[])
          DataReader.MSSQL_DB_Get(typeof(dtNL_MailsProfiles), "NL_MailsProfiles_Get");
    }
    #endregion
     
    #region SQL: Pobranie - wyszukiwanie na podstawie pól obiektu
    /// <summary>
    /// Runs NL_MailsProfiles_Search with one parameter per field. Unlike DB_Update, string
    /// arguments are not replaced with DBNull. The value-type arguments (ports, flags, limits) are
    /// always sent, so every search carries concrete values for them, such as 0 or false.
    /// </summary>
    static public dtNL_MailsProfiles[] DB_Search(
      string _ProfileID,
      int _SMTPPort,
      int _POP3Port,
      string _UserName,
      string _Password,
      bool _SSL,
      bool _Authentication,
      string _FromEmail,
      string _DisplayName,
      string _CheckPeriod,
      int _CheckInterval,
      bool _IsActive,
      bool _LeaveMsg,
      bool _POP3Enabled,
      bool _SMTPEnabled,
      bool _RPTEnabled,
      string _ProfileType,
      bool _EnabLeSQLJOB,
      string _SQLJOBQuery,
      string _SMTPServer,
      string _POP3Server,
      int _GetLimit,
      string _HeaderText,
      string _HeaderHtml,
      string _FooterText,
      string _FooterHtml,
      string _UserNameSMTP,
      string _PasswordSMTP,
      bool _DKIMEnabled,
      string _DKIMpem,
      string _DKIMdomain,
      string _DKIMselector,
      string _SMIMECertyficateID)
    { 
      SqlParameter[] fArgs = {
          new SqlParameter("@ProfileID",_ProfileID),
          new SqlParameter("@SMTPPort",_SMTPPort),
          new SqlParameter("@POP3Port",_POP3Port),
          new SqlParameter("@UserName",_UserName),
          new SqlParameter("@Password",_Password),
          new SqlParameter("@SSL",_SSL),
          new SqlParameter("@Authentication",_Authentication),
          new SqlParameter("@FromEmail",_FromEmail),
          new SqlParameter("@DisplayName",_DisplayName),
          new SqlParameter("@CheckPeriod",_CheckPeriod),
          new SqlParameter("@CheckInterval",_CheckInterval),
          new SqlParameter("@IsActive",_IsActive),
          new SqlParameter("@LeaveMsg",_LeaveMsg),
          new SqlParameter("@POP3Enabled",_POP3Enabled),
          new SqlParameter("@SMTPEnabled",_SMTPEnabled),
          new SqlParameter("@RPTEnabled",_RPTEnabled),
          new SqlParameter("@ProfileType",_ProfileType),
          new SqlParameter("@EnabLeSQLJOB",_EnabLeSQLJOB),
          new SqlParameter("@SQLJOBQuery",_SQLJOBQuery),
          new SqlParameter("@SMTPServer",_SMTPServer),
          new SqlParameter("@POP3Server",_POP3Server),
          new SqlParameter("@GetLimit",_GetLimit),
          new SqlParameter("@HeaderText",_HeaderText),
          new SqlParameter("@HeaderHtml",_HeaderHtml),
          new SqlParameter("@FooterText",_FooterText),
          new SqlParameter("@FooterHtml",_FooterHtml),
          new SqlParameter("@UserNameSMTP",_UserNameSMTP),
          new SqlParameter("@PasswordSMTP",_PasswordSMTP),
          new SqlParameter("@DKIMEnabled",_DKIMEnabled),
          new SqlParameter("@DKIMpem",_DKIMpem),
          new SqlParameter("@DKIMdomain",_DKIMdomain),
          new SqlParameter("@DKIMselector",_DKIMselector),
          new SqlParameter("@SMIMECertyficateID",_SMIMECertyficateID)
      };
      // Results come back through the same DataReader.MSSQL_DB_Get path as DB_Get and are cast to
      // an array of this type.
      return (dtNL_MailsProfiles[])
          DataReader.MSSQL_DB_Get(typeof(dtNL_MailsProfiles), "NL_MailsProfiles_Search", fArgs);
    }
    #endregion
    
    
    #region Utility
    /// <summary>
    /// Returns the password field exactly as it is held in the object.
    /// </summary>
    public string UncodePassword()
    {
      return pF_Password;
    }
    /// <summary>
    /// Converts CheckPeriod and CheckInterval into a delay in milliseconds. For example, S with 5
    /// gives 5000, M with 2 gives 120000, and H with 1 gives 3600000. A period code other than S,
    /// M, H or D, including null, matches no case and gives 0.
    /// </summary>
    public int IntervalInMilliseconds()
    {
      int ret = 0;
      switch (pF_CheckPeriod)
      {
        // A seconds interval below 1 is replaced by a 30-second default. The M and H branches have
        // no such guard, so an interval of 0 gives 0 and a negative one gives a negative delay.
        case "S": //Sekundy
          if (pF_CheckInterval >= 1)
            ret = pF_CheckInterval * 1000;
          else
            ret = 30000;
          break;
        case "M": //Minuty
          ret = pF_CheckInterval * 60000;
          break;
        case "H": //Godziny
          // The product fits in int only up to 596 hours; 597 times 3600000 is larger than
          // int.MaxValue (2,147,483,647).
          ret = pF_CheckInterval * 3600000;
          break;
        // For D the interval is the hour of day to fire at, and the result is the time left until
        // that hour next comes round.
        case "D": //Dzień
          DateTime Plan = DateTime.Today; 
          // An hour above 23 is reset to 0 (midnight). The reset is written back to the field, so
          // a later DB_Update on this object saves 0.
          if (pF_CheckInterval > 23) //Zabezpieczenie
            pF_CheckInterval = 0 ; 
  
          Plan = Plan.AddHours(pF_CheckInterval); //Czas
          // Example: with interval 6 at 08:00, today's 06:00 has passed, so the plan moves to
          // tomorrow 06:00 and the delay is 22 hours, or 79,200,000 ms. At 05:00 the delay would
          // be 1 hour, or 3,600,000 ms.
          if (DateTime.Now > Plan) //Jeżeli jest po planowanej godzinie
            Plan = Plan.AddDays(1); //To dodaje 24h
          // DateTime.Now is read again here, so a few milliseconds may separate this from the
          // comparison above. The difference stays within 24 hours (86,400,000 ms), which fits in
          // int.
          TimeSpan Diff = Plan - DateTime.Now; //Oblicza odstęp
          ret = (int)Diff.TotalMilliseconds; //Konweruje do ms
          break;
      }
      return ret;
    }

    #endregion

    #region SQL: Pobranie - filtrowanie

    public static dtNL_MailsProfiles[] DB_Get(string _CompName)
    {
      return (dtNL_MailsProfiles[])
                  DataReader.MSSQL_DB_Get(typeof(dtNL_MailsProfiles), "NL_MailsProfiles_Get", new SqlParameter("@CompName", _CompName));
    }

    public static dtNL_MailsProfiles[] DB_GetByUserID(string _UserID)
    {
      return (dtNL_MailsProfiles[])
                  DataReader.MSSQL_DB_Get(typeof(dtNL_MailsProfiles), "NL_MailsProfiles_GetByUserID", new SqlParameter("@UserID", _UserID));
    }

    #endregion
  }
  #endregion
}
