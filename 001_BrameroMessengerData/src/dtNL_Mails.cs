/*
 * Maps one row of mail data between ADO.NET and a plain object. The DataRow constructor copies the
 * columns named by the FName_ constants into private fields, and the F_ properties expose those
 * fields. Static DB_ methods build SqlParameter arrays and pass them, with a command name, to
 * DataReader helpers for update, removal, lookup and search. Writes follow two conventions: a null
 * string is sent as DBNull, and DateTime.MinValue, the value a date field keeps when its column
 * was NULL, is also sent as DBNull. After an update the new MailID is read from an output
 * parameter, so callers should use the returned object rather than the one they passed in.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Bramero.Base.Data;

namespace Bramero.Messenger.Data
{
	/// <summary>
	/// Holds one mail record as a name constant, a backing field and a property per column, plus
	/// static methods that move records to and from the database through DataReader.
	/// </summary>
	public sealed class dtNL_Mails
	{
		#region Field Name
		/// <summary>
		/// Campo que almacena el nombre del dato MailID.
		/// </summary>
		public const string	FName_MailID="MailID";

		/// <summary>
		/// Campo que almacena el nombre del dato HtmlBody.
		/// </summary>
		public const string	FName_HtmlBody="HtmlBody";

		/// <summary>
		/// Campo que almacena el nombre del dato ErrorCount.
		/// </summary>
		public const string	FName_ErrorCount="ErrorCount";

		/// <summary>
		/// Campo que almacena el nombre del dato isSMS.
		/// </summary>
		public const string	FName_isSMS="isSMS";
		
		/// <summary>
		/// Campo que almacena el nombre del dato ProfileID.
		/// </summary>
		public const string	FName_ProfileID="ProfileID";

		/// <summary>
		/// Campo que almacena el nombre del dato SendDate.
		/// </summary>
		public const string	FName_SendDate="SendDate";
		/// <summary>
		/// Campo que almacena el nombre del dato ErrorMessage.
		/// </summary>
		public const string	FName_ErrorMessage="ErrorMessage";

		/// <summary>
		/// Campo que almacena el nombre del dato SendReport.
		/// </summary>
		public const string	FName_SendReport="SendReport";

		/// <summary>
		/// Campo que almacena el nombre del dato Options.
		/// </summary>
		public const string	FName_Options="Options";

		/// <summary>
		/// Campo que almacena el nombre del dato CREDATE.
		/// </summary>
		public const string	FName_CREDATE="CREDATE";

		/// <summary>
		/// Campo que almacena el nombre del dato CREUSER.
		/// </summary>
		public const string	FName_CREUSER="CREUSER";

		/// <summary>
		/// Campo que almacena el nombre del dato UPDDATE.
		/// </summary>
		public const string	FName_UPDDATE="UPDDATE";

		/// <summary>
		/// Campo que almacena el nombre del dato UPDUSER.
		/// </summary>
		public const string	FName_UPDUSER="UPDUSER";
		
		/// <summary>
		/// Campo que almacena el nombre del dato DepartmentID.
		/// </summary>
		public const string	FName_DepartmentID="DepartmentID";
		
		/// <summary>
		/// Campo que almacena el nombre del dato SendAfter.
		/// </summary>
		public const string	FName_SendAfter="SendAfter";
		
		/// <summary>
		/// Campo que almacena el nombre del dato MessageID.
		/// </summary>
		public const string	FName_MessageID="MessageID";

		/// <summary>
		/// Campo que almacena el nombre del dato ExpireDate.
		/// </summary>
		public const string	FName_ExpireDate="ExpireDate";

		/// <summary>
		/// Campo que almacena el nombre del dato Source.
		/// </summary>
		public const string	FName_Source="Source";

		/// <summary>
		/// Campo que almacena el nombre del dato Priority.
		/// </summary>
		public const string	FName_Priority="Priority";

		/// <summary>
		/// Campo que almacena el nombre del dato Recipient.
		/// </summary>
		public const string	FName_Recipient="Recipient";

		/// <summary>
		/// Campo que almacena el nombre del dato CC.
		/// </summary>
		public const string	FName_CC="CC";

		/// <summary>
		/// Campo que almacena el nombre del dato BCC.
		/// </summary>
		public const string	FName_BCC="BCC";

		/// <summary>
		/// Campo que almacena el nombre del dato Subject.
		/// </summary>
		public const string	FName_Subject="Subject";

		/// <summary>
		/// Campo que almacena el nombre del dato Status.
		/// </summary>
		public const string	FName_Status="Status";

		/// <summary>
		/// Campo que almacena el nombre del dato DeliveryReport.
		/// </summary>
		public const string	FName_DeliveryReport="DeliveryReport";

		/// <summary>
		/// Campo que almacena el nombre del dato ReplyTo.
		/// </summary>
		public const string	FName_ReplyTo="ReplyTo";

		/// <summary>
		/// Campo que almacena el nombre del dato ReplyName.
		/// </summary>
		public const string	FName_ReplyName="ReplyName";

		/// <summary>
		/// Campo que almacena el nombre del dato ServerMailID.
		/// </summary>
		public const string	FName_ServerMailID="ServerMailID";

		/// <summary>
		/// Campo que almacena el nombre del dato IsRead.
		/// </summary>
		public const string	FName_IsRead="IsRead";

		/// <summary>
		/// Campo que almacena el nombre del dato ReturnReceipt.
		/// </summary>
		public const string	FName_ReturnReceipt="ReturnReceipt";
		
		/// <summary>
		/// Campo que almacena el nombre del dato DisplayName.
		/// </summary>
		public const string	FName_DisplayName="DisplayName";
		
		/// <summary>
		/// Campo que almacena el nombre del dato ZipEngine.
		/// </summary>
		public const string	FName_ZipEngine="ZipEngine";

		/// <summary>
		/// Campo que almacena el nombre del dato ZipPassword.
		/// </summary>
		public const string	FName_ZipPassword="ZipPassword";

		/// <summary>
		/// Campo que almacena el nombre del dato ZipFileName.
		/// </summary>
		public const string	FName_ZipFileName="ZipFileName";
		#endregion
		#region Field Variables
		/// <summary>
		/// Fields the DataRow constructor does not set keep their defaults: null for strings, 0 for
		/// pF_ErrorCount, false for the bools and DateTime.MinValue for the dates.
		/// </summary>
		private string		pF_MailID;
		private string		pF_HtmlBody;
		private int			pF_ErrorCount;
		private bool		pF_isSMS;
		private string		pF_ProfileID;
		/// <summary>
		/// DateTime.MinValue here means no date. The constructor leaves it in place when the column
		/// is NULL, and every write method in this class turns MinValue into DBNull, so a NULL date
		/// survives a read followed by a write.
		/// </summary>
		private DateTime	pF_SendDate;
		private string		pF_ErrorMessage;
		private string		pF_SendReport;
		private string		pF_Options;
		private DateTime	pF_CREDATE;
		private string		pF_CREUSER;
		private DateTime	pF_UPDDATE;
		private string		pF_UPDUSER;
		private string		pF_DepartmentID;
		private DateTime	pF_SendAfter;
		private string		pF_MessageID;
		private DateTime	pF_ExpireDate;
		private string		pF_Source;
		private string		pF_Priority;
		private string		pF_Recipient;
		private string		pF_CC;
		private string		pF_BCC;
		private string		pF_Subject;
		private string		pF_Status;
		private string		pF_DeliveryReport;
		private string		pF_ReplyTo;
		private string		pF_ReplyName;
		private string		pF_ServerMailID;
		private bool		pF_IsRead;
		private bool		pF_ReturnReceipt;
		private string		pF_DisplayName;
		private string		pF_ZipEngine;
		private string		pF_ZipPassword;
		private string		pF_ZipFileName;
		#endregion
		#region Enum
		/// <summary>
		/// Values are fixed explicitly at 0, 1 and 2, so the numbers stay the same if members are
		/// reordered.
		/// </summary>
		public enum DeliveryStatus { Received=0, NotReceived=1, Expired=2 };
		/// <summary>
		/// Members have explicit values from 0 to 59 with no gaps. Several names differ only by
		/// case and are separate members with different numbers, so a status string must match
		/// exactly: "SENT" is 39, "Sent" is 46 and "sent" is 59. F_Status stores the status as a
		/// string, not as this type.
		/// </summary>
		public enum Status { ToSend=0, Sended=1, SendedToConfirm=2, ReceivedConfirm=3, SendedConfirm=4, Error=5, Received=6, GenReport=7, ReceivedStatus=8,
			SendedWithConfirm=9, SendedOK=10, SendedNOOK=11, ReceivedToConfirm=12, Delivered=13, SentNotConfirm=14, InProgress=15, ToCheck=16,
			ACCEPTED=17, Accepted=18, Bad=19, Błąd=20, CONFIRM=21, Cancelled=22, Completed=23, ERROR=24, NEW=25, Nowy=26, Odebrany=27, Odeslany=28, Prepared=29, Przetworzony=30, Qued=31, RECEIVED=32, RECV=33, REJECT=34, Recieved=35, Recieving=36, Report=37, SEND=38,
			SENT=39, SENT_SNMP=40, SENT_eMAIL=41, Send=42, SendedNotify=43, SendedWaiting=44, Sending=45, Sent=46, ToConfirm=47, Undelivered=48, WAITING=49, WAIT_CONFIRM=50, Wait=51, delivered=52, delivery_error=53, eError=54, eMCreate=55, eNew=56, eReceived=57, eSent=58, sent=59 };
		#endregion

		#region Constructors
		/// <summary>
		/// Constructor para generación de un nuevo dato.
		/// </summary>
		/// <param name="Row">Grupo de datos para la actualización del dato.</param>
		public dtNL_Mails( DataRow Row )
		{
			// Each column is copied only when it is not DBNull, so a NULL leaves the field at its
			// default. Reading a column the row's table lacks throws ArgumentException, so the row
			// must carry all 34 columns named above. String columns use a direct cast, which
			// throws InvalidCastException if the stored value is not a string.
			if( Row[FName_MailID]!=System.DBNull.Value )
				this.pF_MailID=(string)Row[FName_MailID];
			if( Row[FName_HtmlBody]!=System.DBNull.Value )
				this.pF_HtmlBody=(string)Row[FName_HtmlBody];
			// ErrorCount goes through ToString and int.Parse, so any numeric column type works as
			// long as the value fits in an int. A bigint of 5 becomes "5" and then 5, while a
			// value above 2147483647 throws OverflowException.
			if( Row[FName_ErrorCount]!=System.DBNull.Value )
				this.pF_ErrorCount=int.Parse( Row[FName_ErrorCount].ToString() );
			// bool.Parse accepts only "True" or "False", which is what a boolean column value
			// gives from ToString. A numeric 1 would give "1" and throw FormatException. IsRead
			// and ReturnReceipt are read the same way.
			if( Row[FName_isSMS]!=System.DBNull.Value )
				this.pF_isSMS=bool.Parse( Row[FName_isSMS].ToString() );
			if( Row[FName_ProfileID]!=System.DBNull.Value )
				this.pF_ProfileID=(string)Row[FName_ProfileID];
			// Dates round-trip through the current culture's default string form, which keeps
			// whole seconds only, so 10:15:30.750 is read back as 10:15:30. CREDATE, UPDDATE,
			// SendAfter and ExpireDate are read the same way.
			if( Row[FName_SendDate]!=System.DBNull.Value )
				this.pF_SendDate=DateTime.Parse( Row[FName_SendDate].ToString() );
			if( Row[FName_ErrorMessage]!=System.DBNull.Value )
				this.pF_ErrorMessage=(string)Row[FName_ErrorMessage];
			if( Row[FName_SendReport]!=System.DBNull.Value )
				this.pF_SendReport=(string)Row[FName_SendReport];
			if( Row[FName_Options]!=System.DBNull.Value )
				this.pF_Options=(string)Row[FName_Options];
			if( Row[FName_CREDATE]!=System.DBNull.Value )
				this.pF_CREDATE=DateTime.Parse( Row[FName_CREDATE].ToString() );
			if( Row[FName_CREUSER]!=System.DBNull.Value )
				this.pF_CREUSER=(string)Row[FName_CREUSER];
			if( Row[FName_UPDDATE]!=System.DBNull.Value )
				this.pF_UPDDATE=DateTime.Parse( Row[FName_UPDDATE].ToString() );
			if( Row[FName_UPDUSER]!=System.DBNull.Value )
				this.pF_UPDUSER=(string)Row[FName_UPDUSER];
			if( Row[FName_DepartmentID]!=System.DBNull.Value )
				this.pF_DepartmentID=(string)Row[FName_DepartmentID];
			if( Row[FName_SendAfter]!=System.DBNull.Value )
				this.pF_SendAfter=DateTime.Parse( Row[FName_SendAfter].ToString() );
			if( Row[FName_MessageID]!=System.DBNull.Value )
				this.pF_MessageID=(string)Row[FName_MessageID];
			if( Row[FName_ExpireDate]!=System.DBNull.Value )
				this.pF_ExpireDate=DateTime.Parse( Row[FName_ExpireDate].ToString() );
			if( Row[FName_Source]!=System.DBNull.Value )
				this.pF_Source=(string)Row[FName_Source];
			if( Row[FName_Priority]!=System.DBNull.Value )
				this.pF_Priority=(string)Row[FName_Priority];
			if( Row[FName_Recipient]!=System.DBNull.Value )
				this.pF_Recipient=(string)Row[FName_Recipient];
			if( Row[FName_CC]!=System.DBNull.Value )
				this.pF_CC=(string)Row[FName_CC];
			if( Row[FName_BCC]!=System.DBNull.Value )
				this.pF_BCC=(string)Row[FName_BCC];
			if( Row[FName_Subject]!=System.DBNull.Value )
				this.pF_Subject=(string)Row[FName_Subject];
			if( Row[FName_Status]!=System.DBNull.Value )
				this.pF_Status=(string)Row[FName_Status];
			if( Row[FName_DeliveryReport]!=System.DBNull.Value )
				this.pF_DeliveryReport=(string)Row[FName_DeliveryReport];
			if( Row[FName_ReplyTo]!=System.DBNull.Value )
				this.pF_ReplyTo=(string)Row[FName_ReplyTo];
			if( Row[FName_ReplyName]!=System.DBNull.Value )
				this.pF_ReplyName=(string)Row[FName_ReplyName];
			if( Row[FName_ServerMailID]!=System.DBNull.Value )
				this.pF_ServerMailID=(string)Row[FName_ServerMailID];
			if( Row[FName_IsRead]!=System.DBNull.Value )
				this.pF_IsRead=bool.Parse( Row[FName_IsRead].ToString() );
			if( Row[FName_ReturnReceipt]!=System.DBNull.Value )
				this.pF_ReturnReceipt=bool.Parse( Row[FName_ReturnReceipt].ToString() );
			if( Row[FName_DisplayName]!=System.DBNull.Value )
				this.pF_DisplayName=(string)Row[FName_DisplayName];
			if( Row[FName_ZipEngine]!=System.DBNull.Value )
				this.pF_ZipEngine=(string)Row[FName_ZipEngine];
			if( Row[FName_ZipPassword]!=System.DBNull.Value )
				this.pF_ZipPassword=(string)Row[FName_ZipPassword];
			if( Row[FName_ZipFileName]!=System.DBNull.Value )
				this.pF_ZipFileName=(string)Row[FName_ZipFileName];
		}

		/// <summary>
		/// Constructor para generación de un nuevo dato.
		/// </summary>
		public dtNL_Mails()
		{
		}
		#endregion
		#region Properties
		/// <summary>
		/// MailID is the key that DB_Remove, DB_GetByID, DB_UpdateBasic and DB_UpdateStatus send.
		/// It is also the value DB_Update sends and then reads back from the command's output.
		/// </summary>
		public string	F_MailID
		{
			get { return this.pF_MailID; }
			set { this.pF_MailID=value; }
		}

		public string	F_HtmlBody
		{
			get { return this.pF_HtmlBody; }
			set { this.pF_HtmlBody=value; }
		}

		public int	F_ErrorCount
		{
			get { return this.pF_ErrorCount; }
			set { this.pF_ErrorCount=value; }
		}

		/// <summary>
		/// Sent as a plain bool on every write and search, so false is passed even if the caller
		/// never set it.
		/// </summary>
		public bool	F_isSMS
		{
			get { return this.pF_isSMS; }
			set { this.pF_isSMS=value; }
		}

		public string	F_ProfileID
		{
			get { return this.pF_ProfileID; }
			set { this.pF_ProfileID=value; }
		}

		/// <summary>
		/// Leaving this at DateTime.MinValue makes DB_Update and DB_UpdateBasic send NULL for
		/// SendDate.
		/// </summary>
		public DateTime	F_SendDate
		{
			get { return this.pF_SendDate; }
			set { this.pF_SendDate=value; }
		}

		public string	F_ErrorMessage
		{
			get { return this.pF_ErrorMessage; }
			set { this.pF_ErrorMessage=value; }
		}

		public string	F_SendReport
		{
			get { return this.pF_SendReport; }
			set { this.pF_SendReport=value; }
		}

		public string	F_Options
		{
			get { return this.pF_Options; }
			set { this.pF_Options=value; }
		}

		public DateTime	F_CREDATE
		{
			get { return this.pF_CREDATE; }
			set { this.pF_CREDATE=value; }
		}

		public string	F_CREUSER
		{
			get { return this.pF_CREUSER; }
			set { this.pF_CREUSER=value; }
		}

		public DateTime	F_UPDDATE
		{
			get { return this.pF_UPDDATE; }
			set { this.pF_UPDDATE=value; }
		}

		public string	F_UPDUSER
		{
			get { return this.pF_UPDUSER; }
			set { this.pF_UPDUSER=value; }
		}
		
		public string	F_DepartmentID
		{
			get { return this.pF_DepartmentID; }
			set { this.pF_DepartmentID=value; }
		}

		public DateTime	F_SendAfter
		{
			get { return this.pF_SendAfter; }
			set { this.pF_SendAfter=value; }
		}

		public string	F_MessageID
		{
			get { return this.pF_MessageID; }
			set { this.pF_MessageID=value; }
		}

		public DateTime	F_ExpireDate
		{
			get { return this.pF_ExpireDate; }
			set { this.pF_ExpireDate=value; }
		}

		public string	F_Source
		{
			get { return this.pF_Source; }
			set { this.pF_Source=value; }
		}

		public string	F_Priority
		{
			get { return this.pF_Priority; }
			set { this.pF_Priority=value; }
		}

		public string	F_Recipient
		{
			get { return this.pF_Recipient; }
			set { this.pF_Recipient=value; }
		}

		public string	F_CC
		{
			get { return this.pF_CC; }
			set { this.pF_CC=value; }
		}

		public string	F_BCC
		{
			get { return this.pF_BCC; }
			set { this.pF_BCC=value; }
		}

		public string	F_Subject
		{
			get { return this.pF_Subject; }
			set { this.pF_Subject=value; }
		}

		/// <summary>
		/// Status is free text here. It is sent unchanged, and DB_GetByStatus filters on the same
		/// string.
		/// </summary>
		public string	F_Status
		{
			get { return this.pF_Status; }
			set { this.pF_Status=value; }
		}

		public string	F_DeliveryReport
		{
			get { return this.pF_DeliveryReport; }
			set { this.pF_DeliveryReport=value; }
		}

		public string	F_ReplyTo
		{
			get { return this.pF_ReplyTo; }
			set { this.pF_ReplyTo=value; }
		}

		public string	F_ReplyName
		{
			get { return this.pF_ReplyName; }
			set { this.pF_ReplyName=value; }
		}

		public string	F_ServerMailID
		{
			get { return this.pF_ServerMailID; }
			set { this.pF_ServerMailID=value; }
		}

		public bool	F_IsRead
		{
			get { return this.pF_IsRead; }
			set { this.pF_IsRead=value; }
		}

		public bool	F_ReturnReceipt
		{
			get { return this.pF_ReturnReceipt; }
			set { this.pF_ReturnReceipt=value; }
		}
		public string	F_DisplayName
		{
			get { return this.pF_DisplayName; }
			set { this.pF_DisplayName=value; }
		}
		
		public string	F_ZipEngine
		{
			get { return this.pF_ZipEngine; }
			set { this.pF_ZipEngine=value; }
		}

		public string	F_ZipPassword
		{
			get { return this.pF_ZipPassword; }
			set { this.pF_ZipPassword=value; }
		}

		public string	F_ZipFileName
		{
			get { return this.pF_ZipFileName; }
			set { this.pF_ZipFileName=value; }
		}

		#endregion
		#region Methods
		/// <summary>
		/// Función para actualizar los datos de la clase en la BD.
		/// </summary>
		public static dtNL_Mails DB_Update( string _MailID, string _HtmlBody, int _ErrorCount, bool _isSMS, string _ProfileID, DateTime _SendDate, string _ErrorMessage, string _SendReport,
			string _Options, DateTime _CREDATE, string _CREUSER, DateTime _UPDDATE, string _UPDUSER, string _DepartmentID, DateTime _SendAfter, string _MessageID, DateTime _ExpireDate,
			string _Source, string _Priority, string _Recipient, string _CC, string _BCC, string _Subject, string _Status, string _DeliveryReport, string _ReplyTo,
			string _ReplyName, string _ServerMailID, bool _IsRead, bool _ReturnReceipt, string _DisplayName, string _ZipEngine, string _ZipPassword, string _ZipFileName )
		{
			// @MailID gets an explicit NVarChar type and size 50 and is set to InputOutput because
			// its value is read back after the call; the other parameters take their type from
			// their value. Null reference arguments become DBNull, dates equal to
			// DateTime.MinValue become DBNull, and the int and four bools are always sent as
			// values.
			SqlParameter[] Parameters= new SqlParameter[]	{	new SqlParameter("@MailID", SqlDbType.NVarChar, 50) { Value=_MailID, Direction=ParameterDirection.InputOutput },
																new SqlParameter("@HtmlBody", (object)_HtmlBody??System.DBNull.Value),
																new SqlParameter("@ErrorCount", _ErrorCount),
																new SqlParameter("@isSMS", _isSMS),
																new SqlParameter("@ProfileID", (object)_ProfileID??System.DBNull.Value ),
																new SqlParameter("@SendDate", _SendDate==DateTime.MinValue?System.DBNull.Value:(object)_SendDate),
																new SqlParameter("@ErrorMessage", (object)_ErrorMessage??System.DBNull.Value ),
																new SqlParameter("@SendReport", (object)_SendReport??System.DBNull.Value),
																new SqlParameter("@Options", (object)_Options??System.DBNull.Value),
																new SqlParameter("@CREDATE", _CREDATE==DateTime.MinValue?System.DBNull.Value:(object)_CREDATE),
																new SqlParameter("@CREUSER", (object)_CREUSER??System.DBNull.Value),
																new SqlParameter("@UPDDATE", _UPDDATE==DateTime.MinValue?System.DBNull.Value:(object)_UPDDATE),
																new SqlParameter("@UPDUSER", (object)_UPDUSER??System.DBNull.Value),
																new SqlParameter("@DepartmentID", (object)_DepartmentID??System.DBNull.Value),
																new SqlParameter("@SendAfter", _SendAfter==DateTime.MinValue?System.DBNull.Value:(object)_SendAfter),
																new SqlParameter("@MessageID", (object)_MessageID??System.DBNull.Value),
																new SqlParameter("@ExpireDate", _ExpireDate==DateTime.MinValue?System.DBNull.Value:(object)_ExpireDate),
																new SqlParameter("@Source", (object)_Source??System.DBNull.Value),
																new SqlParameter("@Priority", (object)_Priority??System.DBNull.Value),
																new SqlParameter("@Recipient", (object)_Recipient??System.DBNull.Value),
																new SqlParameter("@CC", (object)_CC??System.DBNull.Value),
																new SqlParameter("@BCC", (object)_BCC??System.DBNull.Value),
																new SqlParameter("@Subject", (object)_Subject??System.DBNull.Value),
																new SqlParameter("@Status", (object)_Status??System.DBNull.Value),
																new SqlParameter("@DeliveryReport", (object)_DeliveryReport??System.DBNull.Value),
																new SqlParameter("@ReplyTo", (object)_ReplyTo??System.DBNull.Value ),
																new SqlParameter("@ReplyName", (object)_ReplyName??System.DBNull.Value),
																new SqlParameter("@ServerMailID", (object)_ServerMailID??System.DBNull.Value ),
																new SqlParameter("@IsRead", _IsRead),
																new SqlParameter("@ReturnReceipt", _ReturnReceipt ),
																new SqlParameter("@DisplayName", (object)_DisplayName??System.DBNull.Value ),
																new SqlParameter("@ZipEngine", (object)_ZipEngine??System.DBNull.Value ),
																new SqlParameter("@ZipPassword", (object)_ZipPassword??System.DBNull.Value ),
																new SqlParameter("@ZipFileName", (object)_ZipFileName??System.DBNull.Value ) };
		
			// DataReader.MSSQL_DB_Update runs NL_Mails_Update with these parameters and returns
			// the collection from which output values are then read by name.
			SqlParameterCollection	Outputs=DataReader.MSSQL_DB_Update( "NL_Mails_Update", Parameters );

			// Only MailID comes from the command's output; every other field is copied from the
			// arguments. Any value the command sets on its own for another column is therefore not
			// reflected in the returned object.
			return new dtNL_Mails()	{ F_MailID=(string)Outputs["@MailID"].Value, F_HtmlBody = _HtmlBody, F_ErrorCount = _ErrorCount, F_isSMS = _isSMS, F_ProfileID = _ProfileID,
				F_SendDate = _SendDate, F_ErrorMessage = _ErrorMessage, F_SendReport = _SendReport, F_Options = _Options, F_CREDATE = _CREDATE,
				F_CREUSER = _CREUSER, F_UPDDATE = _UPDDATE, F_UPDUSER = _UPDUSER, F_DepartmentID = _DepartmentID, F_SendAfter = _SendAfter, 
				F_MessageID = _MessageID, F_ExpireDate = _ExpireDate, F_Source = _Source, F_Priority = _Priority, F_Recipient = _Recipient, 
				F_CC = _CC, F_BCC = _BCC, F_Subject = _Subject, F_Status = _Status, F_DeliveryReport = _DeliveryReport, F_ReplyTo = _ReplyTo, 
				F_ReplyName = _ReplyName, F_ServerMailID = _ServerMailID, F_IsRead = _IsRead, F_ReturnReceipt = _ReturnReceipt, F_DisplayName = _DisplayName, 
				F_ZipEngine = _ZipEngine, F_ZipPassword = _ZipPassword, F_ZipFileName = _ZipFileName   };
		}

		/// <summary>
		/// Función para actualizar los datos de la clase en la BD.
		/// </summary>
		public dtNL_Mails DB_Update()
		{
			// Passes every property of this instance to the static overload and returns the object
			// that overload builds. This instance is left unchanged, so its F_MailID does not
			// receive the output value.
			return( DB_Update( this.F_MailID, this.F_HtmlBody, this.F_ErrorCount, this.F_isSMS, this.F_ProfileID, 
				this.F_SendDate, this.F_ErrorMessage, this.F_SendReport, this.F_Options, this.F_CREDATE, 
				this.F_CREUSER, this.F_UPDDATE, this.F_UPDUSER, this.F_DepartmentID, this.F_SendAfter, 
				this.F_MessageID, this.F_ExpireDate, this.F_Source, this.F_Priority, this.F_Recipient, 
				this.F_CC, this.F_BCC, this.F_Subject, this.F_Status, this.F_DeliveryReport, this.F_ReplyTo, 
				this.F_ReplyName, this.F_ServerMailID, this.F_IsRead, this.F_ReturnReceipt, this.F_DisplayName, 
				this.F_ZipEngine, this.F_ZipPassword, this.F_ZipFileName ) );
		}
		/// <summary>
		/// Función para borrar los datos de la clase en la BD.
		/// </summary>
		public static void DB_Remove( string _MailID )
		{
			// Removal is keyed by MailID alone, which is passed as given without a DBNull
			// conversion.
			SqlParameter[] Parameters= new SqlParameter[]	{ new SqlParameter("@MailID", _MailID) };
				
			DataReader.MSSQL_DB_Remove( "NL_Mails_Remove", Parameters );
		}

		/// <summary>
		/// Función para obtener los datos de la clase en la BD en el ordey definido segun los parametros recibidos.
		/// </summary>
		public static dtNL_Mails DB_GetByID( string _MailID )
		{
			SqlParameter[] Parameters= new SqlParameter[]	{ new SqlParameter("@MailID", _MailID) };

			// The object returned by DataReader.MSSQL_DB_GetRow for NL_Mails_GetByID is cast to
			// dtNL_Mails. The type is passed to the helper along with the command name.
			return( (dtNL_Mails)DataReader.MSSQL_DB_GetRow( typeof(dtNL_Mails), "NL_Mails_GetByID", Parameters ) );
		}

		/// <summary>
		/// Takes no filter and returns whatever NL_Mails_Get yields, cast to an array of
		/// dtNL_Mails.
		/// </summary>
		public static dtNL_Mails[] DB_Get()
		{
			return( (dtNL_Mails[])DataReader.MSSQL_DB_Get( typeof(dtNL_Mails), "NL_Mails_Get" ) );
		}

		public static dtNL_Mails[] DB_Search( string _MailID, string _HtmlBody, int _ErrorCount, bool _isSMS, string _ProfileID, DateTime _SendDate,
			string _ErrorMessage, string _SendReport, string _Options, DateTime _CREDATE, string _CREUSER, DateTime _UPDDATE, string _UPDUSER, string _DepartmentID,
			DateTime _SendAfter, string _MessageID, DateTime _ExpireDate, string _Source, string _Priority, string _Recipient, string _CC, string _BCC,
			string _Subject, string _Status, string _DeliveryReport, string _ReplyTo, string _ReplyName, string _ServerMailID, bool _IsRead, bool _ReturnReceipt,
			string _DisplayName, string _ZipEngine, string _ZipPassword, string _ZipFileName )
		{
			// Unlike DB_Update, null strings are passed as null rather than DBNull. A SqlParameter
			// whose Value is null is sent without a value, so the command falls back to its
			// parameter default. Dates still map DateTime.MinValue to DBNull, and the int and bool
			// arguments are always sent with their values.
			SqlParameter[] Parameters= new SqlParameter[]	{	new SqlParameter("@MailID", _MailID ),
																new SqlParameter("@HtmlBody", _HtmlBody ),
																new SqlParameter("@ErrorCount", _ErrorCount ),
																new SqlParameter("@isSMS", _isSMS ),
																new SqlParameter("@ProfileID", _ProfileID ),
																new SqlParameter("@SendDate", _SendDate==DateTime.MinValue?System.DBNull.Value:(object)_SendDate),
																new SqlParameter("@ErrorMessage", _ErrorMessage),
																new SqlParameter("@SendReport", _SendReport),
																new SqlParameter("@Options", _Options),
																new SqlParameter("@CREDATE", _CREDATE==DateTime.MinValue?System.DBNull.Value:(object)_CREDATE),
																new SqlParameter("@CREUSER", _CREUSER),
																new SqlParameter("@UPDDATE", _UPDDATE==DateTime.MinValue?System.DBNull.Value:(object)_UPDDATE),
																new SqlParameter("@UPDUSER", _UPDUSER),
																new SqlParameter("@DepartmentID", _DepartmentID),
																new SqlParameter("@SendAfter", _SendAfter==DateTime.MinValue?System.DBNull.Value:(object)_SendAfter),
																new SqlParameter("@MessageID", _MessageID),
																new SqlParameter("@ExpireDate", _ExpireDate==DateTime.MinValue?System.DBNull.Value:(object)_ExpireDate),
																new SqlParameter("@Source", _Source),
																new SqlParameter("@Priority", _Priority),
																new SqlParameter("@Recipient", _Recipient),
																new SqlParameter("@CC", _CC),
																new SqlParameter("@BCC", _BCC),
																new SqlParameter("@Subject", _Subject),
																new SqlParameter("@Status", _Status),
																new SqlParameter("@DeliveryReport", _DeliveryReport),
																new SqlParameter("@ReplyTo", _ReplyTo ),
																new SqlParameter("@ReplyName", _ReplyName),
																new SqlParameter("@ServerMailID", _ServerMailID ),
																new SqlParameter("@IsRead", _IsRead),
																new SqlParameter("@ReturnReceipt", _ReturnReceipt ),
																new SqlParameter("@DisplayName", _DisplayName ),
																new SqlParameter("@ZipEngine", _ZipEngine ),
																new SqlParameter("@ZipPassword", _ZipPassword ),
																new SqlParameter("@ZipFileName", _ZipFileName ) };

			// The result of DataReader.MSSQL_DB_Get for NL_Mails_Search is cast to an array of
			// dtNL_Mails.
			return( (dtNL_Mails[])DataReader.MSSQL_DB_Get( typeof(dtNL_Mails), "NL_Mails_Search", Parameters ) );
		}

		public static dtNL_Mails[] DB_GetByStatus( string _Status, string _ProfileID )
		{
			// Filters by status string and profile together. Neither argument is converted to
			// DBNull, so a null argument leaves that parameter without a value.
			SqlParameter[] Parameters= new SqlParameter[]	{ new SqlParameter("@Status", _Status), new SqlParameter("@ProfileID", _ProfileID) };
			
			return( (dtNL_Mails[])DataReader.MSSQL_DB_Get( typeof(dtNL_Mails), "NL_Mails_GetByStatus", Parameters ) );
		}

		public static void DB_UpdateBasic( string _MailID, string _Status, DateTime _SendDate, int _ErrorCount, string _ErrorMessage, string _DeliveryReport )
		{
			// Changes only status, send date, error count, error message and delivery report for
			// one MailID, mapping null and DateTime.MinValue to DBNull as DB_Update does. Nothing
			// is returned, and the collection from DataReader.MSSQL_DB_Update is discarded.
			SqlParameter[] Parameters= new SqlParameter[]	{	new SqlParameter("@MailID", _MailID ),
																new SqlParameter("@Status", (object)_Status??System.DBNull.Value ),
																new SqlParameter("@SendDate", _SendDate==DateTime.MinValue?System.DBNull.Value:(object)_SendDate),
																new SqlParameter("@ErrorCount", _ErrorCount ),
																new SqlParameter("@ErrorMessage", (object)_ErrorMessage??System.DBNull.Value ),
																new SqlParameter("@DeliveryReport", (object)_DeliveryReport??System.DBNull.Value ) };
			
			DataReader.MSSQL_DB_Update( "NL_Mails_UpdateBasic", Parameters );
		}

		public static void DB_MoveToArchive()
		{
			// An empty parameter array is passed because no arguments are given. Which rows move
			// is decided entirely by the command.
			DataReader.MSSQL_DB_Update( "NL_Mails_MoveToArchive", new SqlParameter[] {} );
		}

		public static void DB_UpdateReport( string _Recipient, string _DeliveryReport )
		{
			// Identifies rows by recipient rather than by MailID. Both values are passed as given,
			// without DBNull conversion.
			SqlParameter[] Parameters= new SqlParameter[]	{	new SqlParameter("@Recipient", _Recipient ),
																new SqlParameter("@DeliveryReport", _DeliveryReport ) };
			
			DataReader.MSSQL_DB_Update( "NL_Mails_UpdateReport", Parameters );
		}

		/// <summary>
		/// This shorter overload runs the same NL_Mails_Update command as the full one but sends
		/// only 21 parameters: the caller's values, fixed values for the rest, and four dates that
		/// come back as outputs. ReplyTo, ReplyName, ServerMailID, IsRead, ReturnReceipt,
		/// DisplayName and the three Zip columns are not passed at all.
		/// </summary>
		public static dtNL_Mails DB_Update( string _MailID, string _Recipient, string _Subject, string _HtmlBody, string _Status, bool _isSMS, string _DeliveryReport, string _ProfileID, DateTime _SendDate )
		{
			// Order matters because the lines below set directions by position: index 0 must stay
			// @MailID, 13 @CREDATE, 15 @UPDDATE, 18 @SendAfter and 20 @ExpireDate, and inserting a
			// parameter before any of them shifts those indexes. @ErrorCount is built from a
			// SqlDbType alone, so it has a type but no value.
			SqlParameter[] Parameters= new SqlParameter[]	{	new SqlParameter("@MailID", SqlDbType.NVarChar, 50) { Value=_MailID },
																new SqlParameter("@Recipient", (object)_Recipient??System.DBNull.Value ),
																new SqlParameter("@Subject", (object)_Subject??System.DBNull.Value ),
																new SqlParameter("@HtmlBody", (object)_HtmlBody??System.DBNull.Value ),
																new SqlParameter("@Status", (object)_Status??System.DBNull.Value ),
																new SqlParameter("@ErrorCount", SqlDbType.BigInt ),
																new SqlParameter("@isSMS", _isSMS ),
																new SqlParameter("@DeliveryReport", (object)_DeliveryReport??System.DBNull.Value ),
																new SqlParameter("@ProfileID", (object)_ProfileID??System.DBNull.Value ),
																new SqlParameter("@SendDate", _SendDate==DateTime.MinValue?System.DBNull.Value:(object)_SendDate),
																new SqlParameter("@ErrorMessage", "" ),
																new SqlParameter("@SendReport", System.DBNull.Value ),
																new SqlParameter("@Options", System.DBNull.Value ),
																new SqlParameter("@CREDATE", DateTime.Now ),
																new SqlParameter("@CREUSER", System.DBNull.Value ),
																new SqlParameter("@UPDDATE", System.DBNull.Value ),
																new SqlParameter("@UPDUSER", System.DBNull.Value ),
																new SqlParameter("@DepartmentID", System.DBNull.Value ),
																new SqlParameter("@SendAfter", System.DBNull.Value ),
																new SqlParameter("@MessageID", System.DBNull.Value ),
																new SqlParameter("@ExpireDate", System.DBNull.Value ) };

			// Index 0 is @MailID, made InputOutput so the command's value can be read back, as in
			// the full overload.
			Parameters[0].Direction=ParameterDirection.InputOutput;
			// Index 13 is @CREDATE. It already holds DateTime.Now, so its type is inferred from
			// that value and only the direction needs changing.
			Parameters[13].Direction=ParameterDirection.InputOutput;
			Parameters[15].Direction=ParameterDirection.InputOutput;
			// Index 15 is @UPDDATE. The parameter starts as DBNull with no type to infer, so its
			// type is set to DateTime and Size to 8, a datetime's storage size, for the returned value.
			Parameters[15].SqlDbType=SqlDbType.DateTime;
			Parameters[15].Size=8;
			// Index 18 is @SendAfter. Like @UPDDATE it starts as DBNull, so it needs the same
			// explicit DateTime type and size 8.
			Parameters[18].Direction=ParameterDirection.InputOutput;
			Parameters[18].SqlDbType=SqlDbType.DateTime;
			Parameters[18].Size=8;
			// Index 20 is @ExpireDate, handled the same way as @UPDDATE and @SendAfter.
			Parameters[20].Direction=ParameterDirection.InputOutput;
			Parameters[20].SqlDbType=SqlDbType.DateTime;
			Parameters[20].Size=8;

			// The returned collection holds @MailID and the four date outputs read below.
			SqlParameterCollection	Outputs=DataReader.MSSQL_DB_Update( "NL_Mails_Update", Parameters );

			// Each date output is cast directly to DateTime, so the command must fill all four; a
			// DBNull output would make the cast throw InvalidCastException. F_ErrorCount is 0 and
			// the strings not taken from arguments are "" in the returned object, while the
			// database was sent NULL for all of those except @ErrorMessage. Fields this overload
			// never sends stay null or false.
			return new dtNL_Mails()	{ F_MailID=(string)Outputs["@MailID"].Value,
				F_Recipient = _Recipient, F_Subject = _Subject,
				F_HtmlBody = _HtmlBody, F_Status = _Status, F_ErrorCount = 0, F_isSMS = _isSMS,
				F_DeliveryReport = _DeliveryReport, F_ProfileID = _ProfileID, F_SendDate = _SendDate,
				F_ErrorMessage = "", F_SendReport = "", F_Options = "", F_CREDATE = (DateTime)Outputs["@CREDATE"].Value,
				F_CREUSER = "", F_UPDDATE = (DateTime)Outputs["@UPDDATE"].Value, F_UPDUSER = "", F_DepartmentID = "",
				F_SendAfter = (DateTime)Outputs["@SendAfter"].Value, F_MessageID = "", F_ExpireDate = (DateTime)Outputs["@ExpireDate"].Value
			};
		}

		/// <summary>
		/// Changes only the status of one MailID, sending a null status as DBNull.
		/// </summary>
		public static void DB_UpdateStatus( string _MailID, string _Status )
		{
			SqlParameter[] Parameters= new SqlParameter[]	{	new SqlParameter("@MailID", _MailID ),
																new SqlParameter("@Status", (object)_Status??System.DBNull.Value ) };
			
			DataReader.MSSQL_DB_Update( "NL_Mails_UpdateStatus", Parameters );
		}

		/// <summary>
		/// Looks up one row by the pair of ServerMailID and ProfileID and casts the result to
		/// dtNL_Mails, as DB_GetByID does.
		/// </summary>
		public static dtNL_Mails DB_GetByServerID(string _ServerMailID, string _ProfileID)
		{
			return (dtNL_Mails)DataReader.MSSQL_DB_GetRow(typeof(dtNL_Mails), "NL_Mails_GetByServerID", 
				new SqlParameter[] { new SqlParameter("@ServerMailID", _ServerMailID), new SqlParameter("@ProfileID", _ProfileID) });
		}

		/// <summary>
		/// Returns the rows NL_Mails_GetByProfileID yields for one profile ID, cast to an array of
		/// dtNL_Mails.
		/// </summary>
		public static dtNL_Mails[] DB_GetByProfileID(string _ProfileID)
		{
			SqlParameter[] Parameters = new SqlParameter[] { new SqlParameter("@ProfileID", _ProfileID) };

			return (dtNL_Mails[])DataReader.MSSQL_DB_Get(typeof(dtNL_Mails), "NL_Mails_GetByProfileID", Parameters);
		}
		#endregion
	}
}
