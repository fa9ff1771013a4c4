/*
 * Turns rows of the NL_MailsArchive result sets into plain objects and wraps the stored procedures
 * that write, delete, fetch and search those rows. Reads go through DataReader helpers that are
 * given this type and a procedure name and hand back one instance or an array. The DataRow
 * constructor copies each non-NULL column into a private field. The static DB_Update sends every
 * field as a parameter, reads back @MailID, and builds a fresh object from its arguments plus that
 * ID; the instance DB_Update just forwards the current properties. A null string or
 * DateTime.MinValue stands for a database NULL when writing, and a NULL column leaves the field at
 * that same default when reading, so unset values survive a read-then-write cycle.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Bramero.Base.Data;

namespace Bramero.Messenger.Data
{
    /// <summary>
    /// Holds one archived mail or SMS record. It has no logic of its own beyond copying values
    /// between fields, DataRow columns and stored procedure parameters.
    /// </summary>
    public sealed class dtNL_MailsArchive
    {
        /// <summary>
        /// These constants are the column names used as DataRow keys in the row constructor. Each
        /// must match a column in the procedure's result set exactly, or the lookup throws.
        /// </summary>
        public const string FName_MailID = "MailID";
        public const string FName_Recipient = "Recipient";
        public const string FName_CC = "CC";
        public const string FName_BCC = "BCC";
        public const string FName_Subject = "Subject";
        public const string FName_HtmlBody = "HtmlBody";
        public const string FName_ErrorCount = "ErrorCount";
        public const string FName_isSMS = "isSMS";
        public const string FName_DeliveryReport = "DeliveryReport";
        public const string FName_ProfileID = "ProfileID";
        public const string FName_SendDate = "SendDate";
        public const string FName_ErrorMessage = "ErrorMessage";
        public const string FName_SendReport = "SendReport";
        public const string FName_Options = "Options";
        public const string FName_CREDATE = "CREDATE";
        public const string FName_CREUSER = "CREUSER";
        public const string FName_UPDDATE = "UPDDATE";
        public const string FName_UPDUSER = "UPDUSER";
        public const string FName_DepartmentID = "DepartmentID";
        public const string FName_SendAfter = "SendAfter";
        public const string FName_MessageID = "MessageID";
        public const string FName_ExpireDate = "ExpireDate";
        public const string FName_Source = "Source";
        public const string FName_Priority = "Priority";
        public const string FName_MailArchiveID = "MailArchiveID";
        public const string FName_CreateDate = "CreateDate";
        public const string FName_Status = "Status";
        public const string FName_ReplyTo = "ReplyTo";
        public const string FName_ReplyName = "ReplyName";
        public const string FName_ServerMailID = "ServerMailID";
        public const string FName_IsRead = "IsRead";
        public const string FName_ReturnReceipt = "ReturnReceipt";

        #region Methodss
        /// <summary>
        /// Copies each column whose value is not DBNull into its backing field; a NULL column
        /// leaves the field at its default of null, 0, false or DateTime.MinValue. Every column
        /// named by the constants must exist in the row's table, because the DataRow indexer throws
        /// ArgumentException for an unknown column name. String columns are cast directly, so a
        /// column that holds a non-string type throws InvalidCastException rather than being
        /// converted.
        /// </summary>
        public dtNL_MailsArchive(DataRow Row)
        {
            if (Row[FName_MailID] != DBNull.Value)
                pF_MailID = (string)Row[FName_MailID];
            if (Row[FName_Recipient] != DBNull.Value)
                pF_Recipient = (string)Row[FName_Recipient];
            if (Row[FName_CC] != DBNull.Value)
                pF_CC = (string)Row[FName_CC];
            if (Row[FName_BCC] != DBNull.Value)
                pF_BCC = (string)Row[FName_BCC];
            if (Row[FName_Subject] != DBNull.Value)
                pF_Subject = (string)Row[FName_Subject];
            if (Row[FName_HtmlBody] != DBNull.Value)
                pF_HtmlBody = (string)Row[FName_HtmlBody];
            if (Row[FName_ErrorCount] != DBNull.Value)
                pF_ErrorCount = Int32.Parse(Row[FName_ErrorCount].ToString());
            if (Row[FName_isSMS] != DBNull.Value)
                pF_isSMS = Boolean.Parse(Row[FName_isSMS].ToString());
            if (Row[FName_DeliveryReport] != DBNull.Value)
                pF_DeliveryReport = (string)Row[FName_DeliveryReport];
            if (Row[FName_ProfileID] != DBNull.Value)
                pF_ProfileID = (string)Row[FName_ProfileID];
            if (Row[FName_SendDate] != DBNull.Value)
                pF_SendDate = DateTime.Parse(Row[FName_SendDate].ToString());
            if (Row[FName_ErrorMessage] != DBNull.Value)
                pF_ErrorMessage = (string)Row[FName_ErrorMessage];
            if (Row[FName_SendReport] != DBNull.Value)
                pF_SendReport = (string)Row[FName_SendReport];
            if (Row[FName_Options] != DBNull.Value)
                pF_Options = (string)Row[FName_Options];
            if (Row[FName_CREDATE] != DBNull.Value)
                pF_CREDATE = DateTime.Parse(Row[FName_CREDATE].ToString());
            if (Row[FName_CREUSER] != DBNull.Value)
                pF_CREUSER = (string)Row[FName_CREUSER];
            if (Row[FName_UPDDATE] != DBNull.Value)
                pF_UPDDATE = DateTime.Parse(Row[FName_UPDDATE].ToString());
            if (Row[FName_UPDUSER] != DBNull.Value)
                pF_UPDUSER = (string)Row[FName_UPDUSER];
            if (Row[FName_DepartmentID] != DBNull.Value)
                pF_DepartmentID = (string)Row[FName_DepartmentID];
            if (Row[FName_SendAfter] != DBNull.Value)
                pF_SendAfter = DateTime.Parse(Row[FName_SendAfter].ToString());
            if (Row[FName_MessageID] != DBNull.Value)
                pF_MessageID = (string)Row[FName_MessageID];
            if (Row[FName_ExpireDate] != DBNull.Value)
                pF_ExpireDate = DateTime.Parse(Row[FName_ExpireDate].ToString());
            if (Row[FName_Source] != DBNull.Value)
                pF_Source = (string)Row[FName_Source];
            if (Row[FName_Priority] != DBNull.Value)
                pF_Priority = (string)Row[FName_Priority];
            if (Row[FName_MailArchiveID] != DBNull.Value)
                pF_MailArchiveID = (string)Row[FName_MailArchiveID];
            if (Row[FName_CreateDate] != DBNull.Value)
                pF_CreateDate = DateTime.Parse(Row[FName_CreateDate].ToString());
            if (Row[FName_Status] != DBNull.Value)
                pF_Status = (string)Row[FName_Status];
            if (Row[FName_ReplyTo] != DBNull.Value)
                pF_ReplyTo = (string)Row[FName_ReplyTo];
            if (Row[FName_ReplyName] != DBNull.Value)
                pF_ReplyName = (string)Row[FName_ReplyName];
            if (Row[FName_ServerMailID] != DBNull.Value)
                pF_ServerMailID = (string)Row[FName_ServerMailID];
            if (Row[FName_IsRead] != DBNull.Value)
                pF_IsRead = Boolean.Parse(Row[FName_IsRead].ToString());
            if (Row[FName_ReturnReceipt] != DBNull.Value)
                pF_ReturnReceipt = Boolean.Parse(Row[FName_ReturnReceipt].ToString());
        }

        /// <summary>
        /// Leaves every field at its default, which the write path reads as NULL for strings and
        /// dates. The static DB_Update relies on this constructor for its object initializer.
        /// </summary>
        public dtNL_MailsArchive()
        {
        }


        #region Fields
		/// <summary>
		/// Backing fields for the F_ properties. Their defaults double as "no value": null for
		/// strings and DateTime.MinValue for dates.
		/// </summary>
		private String pF_MailID;
		private String pF_Recipient;
		private String pF_CC;
		private String pF_BCC;
		private String pF_Subject;
		private String pF_HtmlBody;
		/// <summary>
		/// A NULL ErrorCount column reads as 0 and is written back as 0, not NULL, because ints
		/// have no "unset" value here.
		/// </summary>
		private Int32 pF_ErrorCount;
		/// <summary>
		/// Like the other Boolean fields, a NULL column reads as false and is later sent to the
		/// database as false.
		/// </summary>
		private Boolean pF_isSMS;
		private String pF_DeliveryReport;
		private String pF_ProfileID;
		/// <summary>
		/// DateTime.MinValue marks an unset date. Both DB_Update and DB_Search send it as NULL.
		/// </summary>
		private DateTime pF_SendDate;
		private String pF_ErrorMessage;
		private String pF_SendReport;
		private String pF_Options;
		private DateTime pF_CREDATE;
		private String pF_CREUSER;
		private DateTime pF_UPDDATE;
		private String pF_UPDUSER;
		private String pF_DepartmentID;
		private DateTime pF_SendAfter;
		private String pF_MessageID;
		private DateTime pF_ExpireDate;
		private String pF_Source;
		private String pF_Priority;
		private String pF_MailArchiveID;
		private DateTime pF_CreateDate;
		private String pF_Status;
		private String pF_ReplyTo;
		private String pF_ReplyName;
		private String pF_ServerMailID;
		private Boolean pF_IsRead;
	    private Boolean pF_ReturnReceipt;
        #endregion

        #region Get Properties
		/// <summary>
		/// Each property is a plain get/set over its backing field, with no validation or change
		/// tracking. Setting a value has no effect on the database until DB_Update is called.
		/// </summary>
		public String F_MailID
		{
		    get { return pF_MailID; }
            set { pF_MailID = value; }
		}
		public String F_Recipient
		{
		    get { return pF_Recipient; }
            set { pF_Recipient = value; }
		}
		public String F_CC
		{
		    get { return pF_CC; }
            set { pF_CC = value; }
		}
		public String F_BCC
		{
		    get { return pF_BCC; }
            set { pF_BCC = value; }
		}
		public String F_Subject
		{
		    get { return pF_Subject; }
            set { pF_Subject = value; }
		}
		public String F_HtmlBody
		{
		    get { return pF_HtmlBody; }
            set { pF_HtmlBody = value; }
		}
		public Int32 F_ErrorCount
		{
		    get { return pF_ErrorCount; }
            set { pF_ErrorCount = value; }
		}
		public Boolean F_isSMS
		{
		    get { return pF_isSMS; }
            set { pF_isSMS = value; }
		}
		public String F_DeliveryReport
		{
		    get { return pF_DeliveryReport; }
            set { pF_DeliveryReport = value; }
		}
		public String F_ProfileID
		{
		    get { return pF_ProfileID; }
            set { pF_ProfileID = value; }
		}
		public DateTime F_SendDate
		{
		    get { return pF_SendDate; }
            set { pF_SendDate = value; }
		}
		public String F_ErrorMessage
		{
		    get { return pF_ErrorMessage; }
            set { pF_ErrorMessage = value; }
		}
		public String F_SendReport
		{
		    get { return pF_SendReport; }
            set { pF_SendReport = value; }
		}
		public String F_Options
		{
		    get { return pF_Options; }
            set { pF_Options = value; }
		}
		public DateTime F_CREDATE
		{
		    get { return pF_CREDATE; }
            set { pF_CREDATE = value; }
		}
		public String F_CREUSER
		{
		    get { return pF_CREUSER; }
            set { pF_CREUSER = value; }
		}
		public DateTime F_UPDDATE
		{
		    get { return pF_UPDDATE; }
            set { pF_UPDDATE = value; }
		}
		public String F_UPDUSER
		{
		    get { return pF_UPDUSER; }
            set { pF_UPDUSER = value; }
		}
		public String F_DepartmentID
		{
		    get { return pF_DepartmentID; }
            set { pF_DepartmentID = value; }
		}
		public DateTime F_SendAfter
		{
		    get { return pF_SendAfter; }
            set { pF_SendAfter = value; }
		}
		public String F_MessageID
		{
		    get { return pF_MessageID; }
            set { pF_MessageID = value; }
		}
		public DateTime F_ExpireDate
		{
		    get { return pF_ExpireDate; }
            set { pF_ExpireDate = value; }
		}
		public String F_Source
		{
		    get { return pF_Source; }
            set { pF_Source = value; }
		}
		public String F_Priority
		{
		    get { return pF_Priority; }
            set { pF_Priority = value; }
		}
		public String F_MailArchiveID
		{
		    get { return pF_MailArchiveID; }
            set { pF_MailArchiveID = value; }
		}
		public DateTime F_CreateDate
		{
		    get { return pF_CreateDate; }
            set { pF_CreateDate = value; }
		}
		public String F_Status
		{
		    get { return pF_Status; }
            set { pF_Status = value; }
		}
		public String F_ReplyTo
		{
		    get { return pF_ReplyTo; }
            set { pF_ReplyTo = value; }
		}
		public String F_ReplyName
		{
		    get { return pF_ReplyName; }
            set { pF_ReplyName = value; }
		}
		public String F_ServerMailID
		{
		    get { return pF_ServerMailID; }
            set { pF_ServerMailID = value; }
		}
		public Boolean F_IsRead
		{
		    get { return pF_IsRead; }
            set { pF_IsRead = value; }
        }
        public Boolean F_ReturnReceipt
        {
            get { return pF_ReturnReceipt; }
            set { pF_ReturnReceipt = value; }
        }
        #endregion
        #endregion

        #region DB Methodss
		/// <summary>
		/// Writes one record through NL_MailsArchive_Update and returns an object that mirrors the
		/// arguments. The arguments follow the field order, so a call with positional arguments
		/// that skips or swaps a slot shifts every later value.
		/// </summary>
		public static dtNL_MailsArchive DB_Update(String _MailID, String _Recipient, String _CC, String _BCC, String _Subject, String _HtmlBody, Int32 _ErrorCount, Boolean _isSMS, String _DeliveryReport, String _ProfileID, DateTime _SendDate, String _ErrorMessage, String _SendReport, String _Options, DateTime _CREDATE, String _CREUSER, DateTime _UPDDATE, String _UPDUSER, String _DepartmentID, DateTime _SendAfter, String _MessageID, DateTime _ExpireDate, String _Source, String _Priority, String _MailArchiveID, DateTime _CreateDate, String _Status, String _ReplyTo, String _ReplyName, String _ServerMailID, Boolean _IsRead, Boolean _ReturnReceipt)
		{
			// MailID is built by hand rather than through the short constructor, because it has to
			// be InputOutput. This lets the procedure send back an ID, for example one it assigns
			// to a new row, and the value is read after the call.
			SqlParameter P_MailID = new SqlParameter();
			P_MailID.ParameterName = "@MailID";
			P_MailID.Value = _MailID;
			P_MailID.Direction = ParameterDirection.InputOutput;
			P_MailID.DbType = DbType.String;
			// Size 50 bounds the string that is sent and the one read back for @MailID.
			P_MailID.Size = 50;
		
			// Null strings and DateTime.MinValue dates become DBNull, so a record whose F_SendDate
			// was never set writes NULL into SendDate. ErrorCount and the Boolean flags have no
			// such mapping and are always sent as concrete values. Parameter names must match the
			// procedure's declared names. The procedure is given the array in this order.
			SqlParameter[] Parameters = {P_MailID
										,new SqlParameter("@Recipient", _Recipient == null ? (object)DBNull.Value : (object)_Recipient )
										,new SqlParameter("@CC", _CC == null ? (object)DBNull.Value : (object)_CC )
										,new SqlParameter("@BCC", _BCC == null ? (object)DBNull.Value : (object)_BCC )
										,new SqlParameter("@Subject", _Subject == null ? (object)DBNull.Value : (object)_Subject )
										,new SqlParameter("@HtmlBody", _HtmlBody == null ? (object)DBNull.Value : (object)_HtmlBody )
										,new SqlParameter("@ErrorCount", _ErrorCount)
										,new SqlParameter("@isSMS", _isSMS)
										,new SqlParameter("@DeliveryReport", _DeliveryReport == null ? (object)DBNull.Value : (object)_DeliveryReport )
										,new SqlParameter("@ProfileID", _ProfileID == null ? (object)DBNull.Value : (object)_ProfileID )
										,new SqlParameter("@SendDate", _SendDate == DateTime.MinValue ? (object)DBNull.Value : (object)_SendDate )
										,new SqlParameter("@ErrorMessage", _ErrorMessage == null ? (object)DBNull.Value : (object)_ErrorMessage )
										,new SqlParameter("@SendReport", _SendReport == null ? (object)DBNull.Value : (object)_SendReport )
										,new SqlParameter("@Options", _Options == null ? (object)DBNull.Value : (object)_Options )
										,new SqlParameter("@CREDATE", _CREDATE == DateTime.MinValue ? (object)DBNull.Value : (object)_CREDATE )
										,new SqlParameter("@CREUSER", _CREUSER == null ? (object)DBNull.Value : (object)_CREUSER )
										,new SqlParameter("@UPDDATE", _UPDDATE == DateTime.MinValue ? (object)DBNull.Value : (object)_UPDDATE )
										,new SqlParameter("@UPDUSER", _UPDUSER == null ? (object)DBNull.Value : (object)_UPDUSER )
										,new SqlParameter("@DepartmentID", _DepartmentID == null ? (object)DBNull.Value : (object)_DepartmentID )
										,new SqlParameter("@SendAfter", _SendAfter == DateTime.MinValue ? (object)DBNull.Value : (object)_SendAfter )
										,new SqlParameter("@MessageID", _MessageID == null ? (object)DBNull.Value : (object)_MessageID )
										,new SqlParameter("@ExpireDate", _ExpireDate == DateTime.MinValue ? (object)DBNull.Value : (object)_ExpireDate )
										,new SqlParameter("@Source", _Source == null ? (object)DBNull.Value : (object)_Source )
										,new SqlParameter("@Priority", _Priority == null ? (object)DBNull.Value : (object)_Priority )
										,new SqlParameter("@MailArchiveID", _MailArchiveID == null ? (object)DBNull.Value : (object)_MailArchiveID )
										,new SqlParameter("@CreateDate", _CreateDate == DateTime.MinValue ? (object)DBNull.Value : (object)_CreateDate )
										,new SqlParameter("@Status", _Status == null ? (object)DBNull.Value : (object)_Status )
										,new SqlParameter("@ReplyTo", _ReplyTo == null ? (object)DBNull.Value : (object)_ReplyTo )
										,new SqlParameter("@ReplyName", _ReplyName == null ? (object)DBNull.Value : (object)_ReplyName )
										,new SqlParameter("@ServerMailID", _ServerMailID == null ? (object)DBNull.Value : (object)_ServerMailID )
										,new SqlParameter("@IsRead", _IsRead)
                                        ,new SqlParameter("@ReturnReceipt", _ReturnReceipt)
            };
            // MSSQL_DB_Update returns the command's parameter collection, which is the only way
            // the @MailID output value comes back to this method.
            SqlParameterCollection Output = DataReader.MSSQL_DB_Update("NL_MailsArchive_Update", Parameters);
            // Only MailID is taken from the database. Every other property is echoed from the
            // arguments, so a column the procedure changes on its own is not seen here. If @MailID
            // comes back as DBNull, the cast to String throws InvalidCastException.
            return new dtNL_MailsArchive() { F_MailID = (String)Output["@MailID"].Value, F_Recipient = _Recipient, F_CC = _CC, F_BCC = _BCC, F_Subject = _Subject, F_HtmlBody = _HtmlBody, F_ErrorCount = _ErrorCount, F_isSMS = _isSMS, F_DeliveryReport = _DeliveryReport, F_ProfileID = _ProfileID, F_SendDate = _SendDate, F_ErrorMessage = _ErrorMessage, F_SendReport = _SendReport, F_Options = _Options, F_CREDATE = _CREDATE, F_CREUSER = _CREUSER, F_UPDDATE = _UPDDATE, F_UPDUSER = _UPDUSER, F_DepartmentID = _DepartmentID, F_SendAfter = _SendAfter, F_MessageID = _MessageID, F_ExpireDate = _ExpireDate, F_Source = _Source, F_Priority = _Priority, F_MailArchiveID = _MailArchiveID, F_CreateDate = _CreateDate, F_Status = _Status, F_ReplyTo = _ReplyTo, F_ReplyName = _ReplyName, F_ServerMailID = _ServerMailID, F_IsRead = _IsRead, F_ReturnReceipt=_ReturnReceipt };
        }

        /// <summary>
        /// Sends this instance's current values but leaves the instance itself unchanged. Callers
        /// who need an ID the procedure assigned must take it from the returned object.
        /// </summary>
        public dtNL_MailsArchive DB_Update()
        {
            return DB_Update(F_MailID, F_Recipient, F_CC, F_BCC, F_Subject, F_HtmlBody, F_ErrorCount, F_isSMS, F_DeliveryReport, F_ProfileID, F_SendDate, F_ErrorMessage, F_SendReport, F_Options, F_CREDATE, F_CREUSER, F_UPDDATE, F_UPDUSER, F_DepartmentID, F_SendAfter, F_MessageID, F_ExpireDate, F_Source, F_Priority, F_MailArchiveID, F_CreateDate, F_Status, F_ReplyTo, F_ReplyName, F_ServerMailID, F_IsRead, F_ReturnReceipt);
        }

        /// <summary>
        /// Deletes by MailID alone through NL_MailsArchive_Remove. Nothing is returned, so this
        /// method cannot tell whether a row was found.
        /// </summary>
        public static void DB_Remove(String _MailID)
        {
            SqlParameter[] Parameters = {new SqlParameter("@MailID", _MailID )
										};
            DataReader.MSSQL_DB_Remove("NL_MailsArchive_Remove", Parameters);
        }

        /// <summary>
        /// Fetches a single record by MailID. The result is whatever MSSQL_DB_GetRow builds for
        /// this type, cast back to this class.
        /// </summary>
        public static dtNL_MailsArchive DB_GetByID(String _MailID)
        {
            SqlParameter[] Parameters = {new SqlParameter("@MailID", _MailID )
										};
            return (dtNL_MailsArchive)DataReader.MSSQL_DB_GetRow(typeof(dtNL_MailsArchive), "NL_MailsArchive_GetByID", Parameters);
        }

        /// <summary>
        /// Returns every row from NL_MailsArchive_Get as an array, with no filter parameters.
        /// </summary>
        public static dtNL_MailsArchive[] DB_Get()
        {
            return (dtNL_MailsArchive[])DataReader.MSSQL_DB_Get(typeof(dtNL_MailsArchive), "NL_MailsArchive_Get");
        }

        /// <summary>
        /// Passes all fields as search values to NL_MailsArchive_Search. Unlike DB_Update, string
        /// arguments are not turned into DBNull here and are handed to SqlParameter as given. Only
        /// DateTime.MinValue dates are sent as NULL, while ErrorCount and the Boolean flags always
        /// go out as concrete values such as 0 and false.
        /// </summary>
        public static dtNL_MailsArchive[] DB_Search(String _MailID, String _Recipient, String _CC, String _BCC, String _Subject, String _HtmlBody, Int32 _ErrorCount, Boolean _isSMS, String _DeliveryReport, String _ProfileID, DateTime _SendDate, String _ErrorMessage, String _SendReport, String _Options, DateTime _CREDATE, String _CREUSER, DateTime _UPDDATE, String _UPDUSER, String _DepartmentID, DateTime _SendAfter, String _MessageID, DateTime _ExpireDate, String _Source, String _Priority, String _MailArchiveID, DateTime _CreateDate, String _Status, String _ReplyTo, String _ReplyName, String _ServerMailID, Boolean _IsRead, Boolean _ReturnReceipt)
        {
            SqlParameter[] Parameters = {new SqlParameter("@MailID", _MailID )
										,new SqlParameter("@Recipient", _Recipient )
										,new SqlParameter("@CC", _CC )
										,new SqlParameter("@BCC", _BCC )
										,new SqlParameter("@Subject", _Subject )
										,new SqlParameter("@HtmlBody", _HtmlBody )
										,new SqlParameter("@ErrorCount", _ErrorCount )
										,new SqlParameter("@isSMS", _isSMS )
										,new SqlParameter("@DeliveryReport", _DeliveryReport )
										,new SqlParameter("@ProfileID", _ProfileID )
										,new SqlParameter("@SendDate", _SendDate == DateTime.MinValue ? (object)DBNull.Value : (object)_SendDate )
										,new SqlParameter("@ErrorMessage", _ErrorMessage )
										,new SqlParameter("@SendReport", _SendReport )
										,new SqlParameter("@Options", _Options )
										,new SqlParameter("@CREDATE", _CREDATE == DateTime.MinValue ? (object)DBNull.Value : (object)_CREDATE )
										,new SqlParameter("@CREUSER", _CREUSER )
										,new SqlParameter("@UPDDATE", _UPDDATE == DateTime.MinValue ? (object)DBNull.Value : (object)_UPDDATE )
										,new SqlParameter("@UPDUSER", _UPDUSER )
										,new SqlParameter("@DepartmentID", _DepartmentID )
										,new SqlParameter("@SendAfter", _SendAfter == DateTime.MinValue ? (object)DBNull.Value : (object)_SendAfter )
										,new SqlParameter("@MessageID", _MessageID )
										,new SqlParameter("@ExpireDate", _ExpireDate == DateTime.MinValue ? (object)DBNull.Value : (object)_ExpireDate )
										,new SqlParameter("@Source", _Source )
										,new SqlParameter("@Priority", _Priority )
										,new SqlParameter("@MailArchiveID", _MailArchiveID )
										,new SqlParameter("@CreateDate", _CreateDate == DateTime.MinValue ? (object)DBNull.Value : (object)_CreateDate )
										,new SqlParameter("@Status", _Status )
										,new SqlParameter("@ReplyTo", _ReplyTo )
										,new SqlParameter("@ReplyName", _ReplyName )
										,new SqlParameter("@ServerMailID", _ServerMailID )
										,new SqlParameter("@IsRead", _IsRead )
                                        ,new SqlParameter("@ReturnReceipt", _ReturnReceipt )
            };
            // The search shares MSSQL_DB_Get with DB_Get, adding this parameter array.
            return (dtNL_MailsArchive[])DataReader.MSSQL_DB_Get(typeof(dtNL_MailsArchive), "NL_MailsArchive_Search", Parameters);
        }

        /// <summary>
        /// Looks a record up by the pair of ServerMailID and ProfileID rather than by MailID.
        /// </summary>
        public static dtNL_MailsArchive DB_GetByServerID(String _ServerMailID, String _ProfileID)
        {
            SqlParameter[] Parameters = {new SqlParameter("@ServerMailID", _ServerMailID )
										,new SqlParameter("@ProfileID", _ProfileID )
										};
            return (dtNL_MailsArchive)DataReader.MSSQL_DB_GetRow(typeof(dtNL_MailsArchive), "NL_MailsArchive_GetByServerID", Parameters);
        }
        #endregion

        #region Enums

        /// <summary>
        /// Three delivery outcomes. The DeliveryReport field is a plain string, and nothing in this
        /// class converts between it and these values.
        /// </summary>
        public enum DeliveryStatus
        {
            Received,
            NotReceived,
            Expired
        }

        /// <summary>
        /// Send states with implicit values from ToSend as 0 through Received as 3. F_Status is a
        /// string, and this class does no mapping between the two.
        /// </summary>
        public enum Status
        {
            ToSend,
            Sended,
            Error,
            Received
        }

        #endregion

    }
}
