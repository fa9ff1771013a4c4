/*
 * Maps one row of a SQL Server task table to a mutable record and wraps the stored procedures that
 * read and write it. The DataRow constructor fills the backing fields column by column and skips
 * DBNull. The static methods build SqlParameter arrays and pass them, with a JPK_Task_* procedure
 * name, to helpers on Bramero.Base.Data.DataReader. Null strings and DateTime.MinValue stand for
 * SQL NULL: loading a NULL leaves that default in the field, and DB_Update turns the same default
 * back into DBNull.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using Bramero.Base.Tools;
using Bramero.Base.Data;
using Bramero.Tools.Data;

using System.Data.SqlClient;
namespace LibJPK {
	public sealed class dtJPK_Task
	{
		/// <summary>
		/// DB_GetByStatus sends the member name, not the number. For example, ToSend goes to the
		/// database as "ToSend". Renaming a member changes the value the procedure receives.
		/// </summary>
		public enum TaskStatus
		{
			ToControl = 0,
			ToSend = 1,
			SendedNotConfirmed = 2
		}

		/// <summary>
		/// These are the column names the DataRow constructor reads. Each one must exist in the
		/// row, because the DataRow indexer throws for an unknown column name even when the value
		/// would be null.
		/// </summary>
		public const string FName_TaskID = "TaskID";
		public const string FName_TaskName = "TaskName";
		public const string FName_DateFrom = "DateFrom";
		public const string FName_DateTo = "DateTo";
		public const string FName_ReferenceNumber = "ReferenceNumber";
		public const string FName_DepartmentID = "DepartmentID";
		public const string FName_TaskNumber = "TaskNumber";
		public const string FName_CREUSER = "CREUSER";
		public const string FName_CREDATE = "CREDATE";
		public const string FName_UPDUSER = "UPDUSER";
		public const string FName_UPDDATE = "UPDDATE";
		public const string FName_RSTATUS = "RSTATUS";
		public const string FName_Status = "Status";
		public const string FName_VersionID = "VersionID";
		public const string FName_CertPemID = "CertPemID";
		public const string FName_CertCRTID = "CertCRTID";
		public const string FName_RequestFileID = "RequestFileID";
		public const string FName_RequestSignedFileID = "RequestSignedFileID";
		public const string FName_TaskRunStatus = "TaskRunStatus";

		/// <summary>
		/// A field whose column was NULL, or that was never set, keeps its CLR default: null for
		/// strings, DateTime.MinValue for dates and 0 for RSTATUS.
		/// </summary>
		private string pF_TaskID;
		private string pF_TaskName;
		private DateTime pF_DateFrom;
		private DateTime pF_DateTo;
		private string pF_ReferenceNumber;
		private string pF_DepartmentID;
		private string pF_TaskNumber;
		private string pF_CREUSER;
		private DateTime pF_CREDATE;
		private string pF_UPDUSER;
		private DateTime pF_UPDDATE;
		private int pF_RSTATUS;
		private string pF_Status;
		private string pF_VersionID;
		private string pF_CertPemID;
		private string pF_CertCRTID;
		private string pF_RequestFileID;
		private string pF_RequestSignedFileID;
		private string pF_TaskRunStatus;

		/// <summary>
		/// The string columns are cast directly, so a column of any other type throws
		/// InvalidCastException. The date columns and RSTATUS are converted to text and parsed back
		/// instead.
		/// </summary>
		public dtJPK_Task(DataRow Row)
		{
			if(Row[FName_TaskID] != System.DBNull.Value ) pF_TaskID = (string)Row[FName_TaskID];
			if(Row[FName_TaskName] != System.DBNull.Value ) pF_TaskName = (string)Row[FName_TaskName];
			// The value is formatted and then parsed with the current culture. The result
			// therefore carries only what that culture's default text format shows.
			if(Row[FName_DateFrom] != System.DBNull.Value ) pF_DateFrom = DateTime.Parse(Row[FName_DateFrom].ToString());
			if(Row[FName_DateTo] != System.DBNull.Value ) pF_DateTo = DateTime.Parse(Row[FName_DateTo].ToString());
			if(Row[FName_ReferenceNumber] != System.DBNull.Value ) pF_ReferenceNumber = (string)Row[FName_ReferenceNumber];
			if(Row[FName_DepartmentID] != System.DBNull.Value ) pF_DepartmentID = (string)Row[FName_DepartmentID];
			if(Row[FName_TaskNumber] != System.DBNull.Value ) pF_TaskNumber = (string)Row[FName_TaskNumber];
			if(Row[FName_CREUSER] != System.DBNull.Value ) pF_CREUSER = (string)Row[FName_CREUSER];
			if(Row[FName_CREDATE] != System.DBNull.Value ) pF_CREDATE = DateTime.Parse(Row[FName_CREDATE].ToString());
			if(Row[FName_UPDUSER] != System.DBNull.Value ) pF_UPDUSER = (string)Row[FName_UPDUSER];
			if(Row[FName_UPDDATE] != System.DBNull.Value ) pF_UPDDATE = DateTime.Parse(Row[FName_UPDDATE].ToString());
			// Any column type whose text is an integer works here. Text that is not an integer
			// throws FormatException.
			if(Row[FName_RSTATUS] != System.DBNull.Value ) pF_RSTATUS = int.Parse(Row[FName_RSTATUS].ToString());
			if(Row[FName_Status] != System.DBNull.Value ) pF_Status = (string)Row[FName_Status];
			if(Row[FName_VersionID] != System.DBNull.Value ) pF_VersionID = (string)Row[FName_VersionID];
			if(Row[FName_CertPemID] != System.DBNull.Value ) pF_CertPemID = (string)Row[FName_CertPemID];
			if(Row[FName_CertCRTID] != System.DBNull.Value ) pF_CertCRTID = (string)Row[FName_CertCRTID];
			if(Row[FName_RequestFileID] != System.DBNull.Value ) pF_RequestFileID = (string)Row[FName_RequestFileID];
			if(Row[FName_RequestSignedFileID] != System.DBNull.Value ) pF_RequestSignedFileID = (string)Row[FName_RequestSignedFileID];
			if(Row[FName_TaskRunStatus] != System.DBNull.Value ) pF_TaskRunStatus = (string)Row[FName_TaskRunStatus];
		} // dtJPK_Task

		/// <summary>
		/// The object initializer in DB_Update uses this constructor, so every field starts at its
		/// default until the initializer assigns it.
		/// </summary>
		public dtJPK_Task()
		{
		} // dtJPK_Task

		public string F_TaskID
		{
			get
			{	return pF_TaskID; } // get
			set
			{	pF_TaskID = value; } // set
		}

		public string F_TaskName
		{
			get
			{	return pF_TaskName; } // get
			set
			{	pF_TaskName = value; } // set
		}

		/// <summary>
		/// DateTime.MinValue in F_DateFrom, F_DateTo, F_CREDATE and F_UPDDATE means no value.
		/// DB_Update and DB_Search send it as NULL.
		/// </summary>
		public DateTime F_DateFrom
		{
			get
			{	return pF_DateFrom; } // get
			set
			{	pF_DateFrom = value; } // set
		}

		public DateTime F_DateTo
		{
			get
			{	return pF_DateTo; } // get
			set
			{	pF_DateTo = value; } // set
		}

		public string F_ReferenceNumber
		{
			get
			{	return pF_ReferenceNumber; } // get
			set
			{	pF_ReferenceNumber = value; } // set
		}

		public string F_DepartmentID
		{
			get
			{	return pF_DepartmentID; } // get
			set
			{	pF_DepartmentID = value; } // set
		}

		public string F_TaskNumber
		{
			get
			{	return pF_TaskNumber; } // get
			set
			{	pF_TaskNumber = value; } // set
		}

		public string F_CREUSER
		{
			get
			{	return pF_CREUSER; } // get
			set
			{	pF_CREUSER = value; } // set
		}

		public DateTime F_CREDATE
		{
			get
			{	return pF_CREDATE; } // get
			set
			{	pF_CREDATE = value; } // set
		}

		public string F_UPDUSER
		{
			get
			{	return pF_UPDUSER; } // get
			set
			{	pF_UPDUSER = value; } // set
		}

		public DateTime F_UPDDATE
		{
			get
			{	return pF_UPDDATE; } // get
			set
			{	pF_UPDDATE = value; } // set
		}

		/// <summary>
		/// A NULL RSTATUS loads as 0. DB_Update always sends RSTATUS as a value, so a row loaded
		/// with NULL and saved back stores 0.
		/// </summary>
		public int F_RSTATUS
		{
			get
			{	return pF_RSTATUS; } // get
			set
			{	pF_RSTATUS = value; } // set
		}

		public string F_Status
		{
			get
			{	return pF_Status; } // get
			set
			{	pF_Status = value; } // set
		}

		public string F_VersionID
		{
			get
			{	return pF_VersionID; } // get
			set
			{	pF_VersionID = value; } // set
		}

		public string F_CertPemID
		{
			get
			{	return pF_CertPemID; } // get
			set
			{	pF_CertPemID = value; } // set
		}

		public string F_CertCRTID
		{
			get
			{	return pF_CertCRTID; } // get
			set
			{	pF_CertCRTID = value; } // set
		}

		public string F_RequestFileID
		{
			get
			{	return pF_RequestFileID; } // get
			set
			{	pF_RequestFileID = value; } // set
		}

		public string F_RequestSignedFileID
		{
			get
			{	return pF_RequestSignedFileID; } // get
			set
			{	pF_RequestSignedFileID = value; } // set
		}

		public string F_TaskRunStatus
		{
			get
			{	return pF_TaskRunStatus; } // get
			set
			{	pF_TaskRunStatus = value; } // set
		}

		/// <summary>
		/// Saves a task through JPK_Task_Update. Null strings and DateTime.MinValue dates are sent
		/// as DBNull. TaskID is the only value read back from the database; every other field of
		/// the result is copied from the arguments.
		/// </summary>
		public static dtJPK_Task DB_Update(string _TaskID, string _TaskName, DateTime _DateFrom, DateTime _DateTo, string _ReferenceNumber, string _DepartmentID, string _TaskNumber, string _CREUSER, DateTime _CREDATE, string _UPDUSER, DateTime _UPDDATE, int _RSTATUS, string _Status, string _VersionID, string _CertPemID, string _CertCRTID, string _RequestFileID, string _RequestSignedFileID, string _TaskRunStatus)
		{
			SqlParameter[] Params = new SqlParameter[]{
				new SqlParameter("@TaskID", _TaskID) {
					// TaskID is InputOutput so JPK_Task_Update can write an ID back into the same
					// parameter. Size 50 sets how much text that returned value can hold.
					Direction = ParameterDirection.InputOutput,
					DbType = DbType.String,
					Size = 50},
				new SqlParameter("@TaskName", _TaskName!=null ? (object)_TaskName : System.DBNull.Value ), 
				new SqlParameter("@DateFrom", _DateFrom==DateTime.MinValue ? System.DBNull.Value : (object)_DateFrom ), 
				new SqlParameter("@DateTo", _DateTo==DateTime.MinValue ? System.DBNull.Value : (object)_DateTo ), 
				new SqlParameter("@ReferenceNumber", _ReferenceNumber!=null ? (object)_ReferenceNumber : System.DBNull.Value ), 
				new SqlParameter("@DepartmentID", _DepartmentID!=null ? (object)_DepartmentID : System.DBNull.Value ), 
				new SqlParameter("@TaskNumber", _TaskNumber!=null ? (object)_TaskNumber : System.DBNull.Value ), 
				new SqlParameter("@CREUSER", _CREUSER!=null ? (object)_CREUSER : System.DBNull.Value ), 
				new SqlParameter("@CREDATE", _CREDATE==DateTime.MinValue ? System.DBNull.Value : (object)_CREDATE ), 
				new SqlParameter("@UPDUSER", _UPDUSER!=null ? (object)_UPDUSER : System.DBNull.Value ), 
				new SqlParameter("@UPDDATE", _UPDDATE==DateTime.MinValue ? System.DBNull.Value : (object)_UPDDATE ), 
				new SqlParameter("@RSTATUS", _RSTATUS), 
				new SqlParameter("@Status", _Status!=null ? (object)_Status : System.DBNull.Value ), 
				new SqlParameter("@VersionID", _VersionID!=null ? (object)_VersionID : System.DBNull.Value ), 
				new SqlParameter("@CertPemID", _CertPemID!=null ? (object)_CertPemID : System.DBNull.Value ), 
				new SqlParameter("@CertCRTID", _CertCRTID!=null ? (object)_CertCRTID : System.DBNull.Value ), 
				new SqlParameter("@RequestFileID", _RequestFileID!=null ? (object)_RequestFileID : System.DBNull.Value ), 
				new SqlParameter("@RequestSignedFileID", _RequestSignedFileID!=null ? (object)_RequestSignedFileID : System.DBNull.Value ), 
				new SqlParameter("@TaskRunStatus", _TaskRunStatus!=null ? (object)_TaskRunStatus : System.DBNull.Value ), 
			};

			

			// The helper returns the parameter collection after execution. Reading "@TaskID" from
			// it below depends on the helper returning that same collection with output values
			// filled in.
			SqlParameterCollection ParamsCo = Bramero.Base.Data.DataReader.MSSQL_DB_Update("JPK_Task_Update", Params);

			// Values the procedure might set itself, such as audit columns, do not appear here
			// unless they were passed in. If @TaskID comes back as DBNull, the string cast throws
			// InvalidCastException.
			return new dtJPK_Task 
			{
				F_TaskID = (string)ParamsCo["@TaskID"].Value,
				F_TaskName = _TaskName, 
				F_DateFrom = _DateFrom, 
				F_DateTo = _DateTo, 
				F_ReferenceNumber = _ReferenceNumber, 
				F_DepartmentID = _DepartmentID, 
				F_TaskNumber = _TaskNumber, 
				F_CREUSER = _CREUSER, 
				F_CREDATE = _CREDATE, 
				F_UPDUSER = _UPDUSER, 
				F_UPDDATE = _UPDDATE, 
				F_RSTATUS = _RSTATUS, 
				F_Status = _Status, 
				F_VersionID = _VersionID, 
				F_CertPemID = _CertPemID, 
				F_CertCRTID = _CertCRTID, 
				F_RequestFileID = _RequestFileID, 
				F_RequestSignedFileID = _RequestSignedFileID, 
				F_TaskRunStatus = _TaskRunStatus 
			};
		} // DB_Update

		/// <summary>
		/// Saves the current field values but leaves this instance unchanged. The ID written back
		/// by the procedure exists only on the returned object, so callers must keep that object to
		/// see it.
		/// </summary>
		public dtJPK_Task DB_Update()
		{
			return DB_Update(
				F_TaskID,
				F_TaskName,
				F_DateFrom,
				F_DateTo,
				F_ReferenceNumber,
				F_DepartmentID,
				F_TaskNumber,
				F_CREUSER,
				F_CREDATE,
				F_UPDUSER,
				F_UPDDATE,
				F_RSTATUS,
				F_Status,
				F_VersionID,
				F_CertPemID,
				F_CertCRTID,
				F_RequestFileID,
				F_RequestSignedFileID,
				F_TaskRunStatus
			);
		} // DB_Update

		/// <summary>
		/// Passes the ID as given to JPK_Task_Remove. Whatever the helper returns or reports is not
		/// surfaced, because this method returns void.
		/// </summary>
		public static void DB_Remove(string _TaskID)
		{
			Bramero.Base.Data.DataReader.MSSQL_DB_Remove("JPK_Task_Remove",
				new SqlParameter[]{ new SqlParameter("@TaskID", _TaskID) });
		} // DB_Remove

		/// <summary>
		/// Returns the helper's result cast to dtJPK_Task. The helper receives typeof(dtJPK_Task)
		/// to decide which type to build from the row.
		/// </summary>
		public static dtJPK_Task DB_GetByID(string _TaskID)
		{
			return (dtJPK_Task)Bramero.Base.Data.DataReader.MSSQL_DB_GetRow(typeof(dtJPK_Task), "JPK_Task_GetByID",
				new SqlParameter[]{ new SqlParameter("@TaskID", _TaskID) });
		} // DB_GetByID

		/// <summary>
		/// Calls JPK_Task_Get with no parameters. The helper's result is cast to an array of this
		/// type.
		/// </summary>
		public static dtJPK_Task[] DB_Get()
		{
			return (dtJPK_Task[])Bramero.Base.Data.DataReader.MSSQL_DB_Get(typeof(dtJPK_Task), "JPK_Task_Get");
		} // DB_Get

		/// <summary>
		/// Unlike DB_Update, string filters are passed as given. A null string becomes a parameter
		/// with a null Value, which ADO.NET does not send, so the procedure's own default for that
		/// parameter applies. Dates equal to DateTime.MinValue become DBNull. _TStamp is a filter
		/// that exists only here. The certificate, request file and run status fields cannot be
		/// searched.
		/// </summary>
		public static dtJPK_Task[] DB_Search(string _TaskID, string _TaskName, DateTime _DateFrom, DateTime _DateTo, string _ReferenceNumber, string _DepartmentID, string _TaskNumber, string _CREUSER, DateTime _CREDATE, string _UPDUSER, DateTime _UPDDATE, bool _TStamp, int _RSTATUS, string _Status, string _VersionID)
		{
			SqlParameter[] Params = new SqlParameter[]{
				new SqlParameter("@TaskID", _TaskID), 
				new SqlParameter("@TaskName", _TaskName), 
				new SqlParameter("@DateFrom", _DateFrom==DateTime.MinValue ? System.DBNull.Value : (object)_DateFrom ), 
				new SqlParameter("@DateTo", _DateTo==DateTime.MinValue ? System.DBNull.Value : (object)_DateTo ), 
				new SqlParameter("@ReferenceNumber", _ReferenceNumber), 
				new SqlParameter("@DepartmentID", _DepartmentID), 
				new SqlParameter("@TaskNumber", _TaskNumber), 
				new SqlParameter("@CREUSER", _CREUSER), 
				new SqlParameter("@CREDATE", _CREDATE==DateTime.MinValue ? System.DBNull.Value : (object)_CREDATE ), 
				new SqlParameter("@UPDUSER", _UPDUSER), 
				new SqlParameter("@UPDDATE", _UPDDATE==DateTime.MinValue ? System.DBNull.Value : (object)_UPDDATE ), 
				new SqlParameter("@TStamp", _TStamp), 
				new SqlParameter("@RSTATUS", _RSTATUS), 
				new SqlParameter("@Status", _Status), 
				new SqlParameter("@VersionID", _VersionID), 
			};

			
			// The array type and the procedure's column set must match what the DataRow
			// constructor expects. A missing column fails in that constructor if the helper builds
			// objects from rows.
			return (dtJPK_Task[])Bramero.Base.Data.DataReader.MSSQL_DB_Get(typeof(dtJPK_Task), "JPK_Task_Search", Params);
		} // DB_Search


		/// <summary>
		/// The filter is the enum name as text. For example, TaskStatus.SendedNotConfirmed is sent
		/// as "SendedNotConfirmed", so JPK_Task_GetByStatus must compare against those names rather
		/// than against 0, 1 or 2.
		/// </summary>
		public static dtJPK_Task[] DB_GetByStatus(TaskStatus _Status)
		{
			return (dtJPK_Task[])Bramero.Base.Data.DataReader.MSSQL_DB_Get(typeof(dtJPK_Task), "JPK_Task_GetByStatus",
				new SqlParameter[]{ new SqlParameter("@Status", _Status.ToString()) });
		} // DB_GetByStatus
	} // dtJPK_Task
} // LibJPK
