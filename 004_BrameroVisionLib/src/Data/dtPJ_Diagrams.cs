/*
 * Maps one row of the PJ_Diagrams data to a plain object and wraps the stored procedures that
 * save, remove, fetch and search those rows. Rows come in through the DataRow constructor, which
 * the shared DataReader helper is handed the type for, and go out through DB_Update, which sends
 * every field as a parameter. The field-name constants tie the column names read in the
 * constructor to the parameter names used by the procedures. A DateTime.MinValue date is treated
 * as "no date" both when saving and when searching, so an unset date round-trips as NULL.
 */
using System;
using System.Data;
using Bramero.Base.Data;
using Bramero.Tools.Mailer;
using Bramero.Tools;
using Bramero.Base;
using System.Data.SqlClient;
using IronyScriptDotNet;
using System.Web;

namespace Bramero.Vision.Lib.Data
{
	/// <summary>
	/// Each column has a name constant, a private field and a get/set property; adding a column
	/// means touching all three plus the constructor, DB_Update, its instance overload and
	/// DB_Search.
	/// </summary>
	public sealed class dtPJ_Diagrams
	{
		#region Field Names
		public const string FName_DiagramID = "DiagramID";
		public const string FName_Name = "Name";
		public const string FName_Description = "Description";
		public const string FName_IsActive = "IsActive";
		public const string FName_CREDATE = "CREDATE";
		public const string FName_CREUSER = "CREUSER";
		public const string FName_UPDDATE = "UPDDATE";
		public const string FName_UPDUSER = "UPDUSER";
		public const string FName_RSTATUS = "RSTATUS";
		public const string FName_DELETED = "DELETED";
		public const string FName_DefConnColor = "DefConnColor";
		public const string FName_DefConnector = "DefConnector";
		public const string FName_DefWidth = "DefWidth";
		public const string FName_DefColor = "DefColor";
		#endregion Field Names

		#region Private Members
		private string pF_DiagramID;
		private string pF_Name;
		private string pF_Description;
		private bool pF_IsActive;
		private DateTime pF_CREDATE;
		private string pF_CREUSER;
		private DateTime pF_UPDDATE;
		private string pF_UPDUSER;
		private int pF_RSTATUS;
		private bool pF_DELETED;
		private string pF_DefConnColor;
		private string pF_DefConnector;
		private int pF_DefWidth;
		private string pF_DefColor;	//DefColor
		#endregion Private Members
		
		#region Field Constructors
		/// <summary>
		/// Reads each known column by name, so the row must contain all fourteen columns or the
		/// indexer throws; a DBNull column leaves the field at its default (null, false, 0 or
		/// DateTime.MinValue).
		/// </summary>
		public dtPJ_Diagrams(DataRow Row)
		{
			// The direct string cast expects the column to hold a string; a column of another type
			// would throw here rather than be converted.
			if(Row[FName_DiagramID] != DBNull.Value) 
				this.pF_DiagramID = (string)Row[FName_DiagramID];
			
			if(Row[FName_Name] != DBNull.Value) 
				this.pF_Name = (string)Row[FName_Name];
			
			if(Row[FName_Description] != DBNull.Value) 
				this.pF_Description = (string)Row[FName_Description];
			
			// Boolean values go through ToString and Boolean.Parse, so a bit column's
			// "True"/"False" text parses, while a numeric 0/1 value would throw a FormatException.
			if(Row[FName_IsActive] != DBNull.Value) 
				this.pF_IsActive = Boolean.Parse(Row[FName_IsActive].ToString());
			
			// The date is turned into text and parsed back with the current culture, so both steps
			// must agree on the format for the value to survive.
			if(Row[FName_CREDATE] != DBNull.Value) 
				this.pF_CREDATE = DateTime.Parse(Row[FName_CREDATE].ToString());
			
			if(Row[FName_CREUSER] != DBNull.Value) 
				this.pF_CREUSER = (string)Row[FName_CREUSER];
			
			if(Row[FName_UPDDATE] != DBNull.Value) 
				this.pF_UPDDATE = DateTime.Parse(Row[FName_UPDDATE].ToString());
			
			if(Row[FName_UPDUSER] != DBNull.Value) 
				this.pF_UPDUSER = (string)Row[FName_UPDUSER];
			
			if(Row[FName_RSTATUS] != DBNull.Value) 
				this.pF_RSTATUS = Int32.Parse(Row[FName_RSTATUS].ToString());
			
			if(Row[FName_DELETED] != DBNull.Value) 
				this.pF_DELETED = Boolean.Parse(Row[FName_DELETED].ToString());
			
			if(Row[FName_DefConnColor] != DBNull.Value) 
				this.pF_DefConnColor = (string)Row[FName_DefConnColor];
			
			if(Row[FName_DefConnector] != DBNull.Value) 
				this.pF_DefConnector = (string)Row[FName_DefConnector];
			
			if(Row[FName_DefWidth] != DBNull.Value) 
				this.pF_DefWidth = Int32.Parse(Row[FName_DefWidth].ToString());
			
			if(Row[FName_DefColor] != DBNull.Value) 
				this.pF_DefColor = (string)Row[FName_DefColor];	//DefColor
		}
		/// <summary>
		/// Empty instance, filled through the property setters, as the object initialiser in
		/// DB_Update does.
		/// </summary>
		public dtPJ_Diagrams()
		{}
		#endregion Field Constructors

		#region Field Properties
		public string F_DiagramID 
		{
			get { return this.pF_DiagramID; }
			set { this.pF_DiagramID = value; }
		}
		public string F_Name 
		{
			get { return this.pF_Name; }
			set { this.pF_Name = value; }
		}
		public string F_Description 
		{
			get { return this.pF_Description; }
			set { this.pF_Description = value; }
		}
		public bool F_IsActive 
		{
			get { return this.pF_IsActive; }
			set { this.pF_IsActive = value; }
		}
		public DateTime F_CREDATE 
		{
			get { return this.pF_CREDATE; }
			set { this.pF_CREDATE = value; }
		}
		public string F_CREUSER 
		{
			get { return this.pF_CREUSER; }
			set { this.pF_CREUSER = value; }
		}
		public DateTime F_UPDDATE 
		{
			get { return this.pF_UPDDATE; }
			set { this.pF_UPDDATE = value; }
		}
		public string F_UPDUSER 
		{
			get { return this.pF_UPDUSER; }
			set { this.pF_UPDUSER = value; }
		}
		public int F_RSTATUS 
		{
			get { return this.pF_RSTATUS; }
			set { this.pF_RSTATUS = value; }
		}
		public bool F_DELETED 
		{
			get { return this.pF_DELETED; }
			set { this.pF_DELETED = value; }
		}
		public string F_DefConnColor 
		{
			get { return this.pF_DefConnColor; }
			set { this.pF_DefConnColor = value; }
		}
		public string F_DefConnector 
		{
			get { return this.pF_DefConnector; }
			set { this.pF_DefConnector = value; }
		}
		public int F_DefWidth 
		{
			get { return this.pF_DefWidth; }
			set { this.pF_DefWidth = value; }
		}
		public string F_DefColor 
		{
			get { return this.pF_DefColor; }
			set { this.pF_DefColor = value; }	//DefColor
		}
		#endregion Field Properties

		#region Public Stored Procedures
		/// <summary>
		/// Saves one row through PJ_Diagrams_Update and returns a new object holding the arguments
		/// plus the DiagramID the procedure hands back.
		/// </summary>
		public static dtPJ_Diagrams DB_Update(string _DiagramID
			, string _Name
			, string _Description
			, bool _IsActive
			, DateTime _CREDATE
			, string _CREUSER
			, DateTime _UPDDATE
			, string _UPDUSER
			, int _RSTATUS
			, bool _DELETED
			, string _DefConnColor
			, string _DefConnector
			, int _DefWidth
			, string _DefColor)	//DefColor
		{
			// DiagramID is input and output, so the procedure can return an ID in the same
			// parameter; the 50-character size bounds both the value sent and the value returned.
			SqlParameter P_DiagramID = new SqlParameter();
			P_DiagramID.ParameterName = "@DiagramID";
			P_DiagramID.Value = _DiagramID;
			P_DiagramID.Direction = ParameterDirection.InputOutput;
			P_DiagramID.DbType = DbType.String;
			P_DiagramID.Size = 50;

			// Null strings and MinValue dates become DBNull; bools and ints are always sent as
			// values, so false and 0 reach the procedure as real values, never as NULL.
			SqlParameter[] PARAM = {P_DiagramID
				,new SqlParameter("@Name", _Name == null ? (object)DBNull.Value : _Name)
				,new SqlParameter("@Description", _Description == null ? (object)DBNull.Value : _Description)
				,new SqlParameter("@IsActive", _IsActive)
				,new SqlParameter("@CREDATE", _CREDATE == DateTime.MinValue ? DBNull.Value : (object)_CREDATE)
				,new SqlParameter("@CREUSER", _CREUSER == null ? (object)DBNull.Value : _CREUSER)
				,new SqlParameter("@UPDDATE", _UPDDATE == DateTime.MinValue ? DBNull.Value : (object)_UPDDATE)
				,new SqlParameter("@UPDUSER", _UPDUSER == null ? (object)DBNull.Value : _UPDUSER)
				,new SqlParameter("@RSTATUS", _RSTATUS)
				,new SqlParameter("@DELETED", _DELETED)
				,new SqlParameter("@DefConnColor", _DefConnColor == null ? (object)DBNull.Value : _DefConnColor)
				,new SqlParameter("@DefConnector", _DefConnector == null ? (object)DBNull.Value : _DefConnector)
				,new SqlParameter("@DefWidth", _DefWidth)
				,new SqlParameter("@DefColor", _DefColor == null ? (object)DBNull.Value : _DefColor)}; //DefColor
			// The returned collection is the only place the output value of @DiagramID can be read
			// from.
			SqlParameterCollection outPARAM = DataReader.MSSQL_DB_Update("PJ_Diagrams_Update", PARAM);

			// Apart from the ID, the fields are copied from the arguments, not re-read from the
			// database, so any value the procedure sets on its own is not reflected here.
			return new dtPJ_Diagrams()
				{F_DiagramID = (string)outPARAM["@DiagramID"].Value
				, F_Name = _Name
				, F_Description = _Description
				, F_IsActive = _IsActive
				, F_CREDATE = _CREDATE
				, F_CREUSER = _CREUSER
				, F_UPDDATE = _UPDDATE
				, F_UPDUSER = _UPDUSER
				, F_RSTATUS = _RSTATUS
				, F_DELETED = _DELETED
				, F_DefConnColor = _DefConnColor
				, F_DefConnector = _DefConnector
				, F_DefWidth = _DefWidth
				, F_DefColor = _DefColor  //DefColor
				};
		}
		/// <summary>
		/// Saves this object's current values; this object is left untouched, so a caller that
		/// needs the ID written back must use the returned instance.
		/// </summary>
		public dtPJ_Diagrams DB_Update()
		{
			return DB_Update(this.F_DiagramID
				, this.F_Name
				, this.F_Description
				, this.F_IsActive
				, this.F_CREDATE
				, this.F_CREUSER
				, this.F_UPDDATE
				, this.F_UPDUSER
				, this.F_RSTATUS
				, this.F_DELETED
				, this.F_DefConnColor
				, this.F_DefConnector
				, this.F_DefWidth
				, this.F_DefColor);  //DefColor
		}

		/// <summary>
		/// Passes only the ID to PJ_Diagrams_Remove; whether that deletes the row or flags DELETED
		/// is up to the procedure.
		/// </summary>
		public static void DB_Remove(string _DiagramID)
		{
			DataReader.MSSQL_DB_Remove("PJ_Diagrams_Remove", new SqlParameter[] { new SqlParameter("@DiagramID", _DiagramID) });
		}
		#endregion Public Stored Procedures

		#region Static GetByID
		public static dtPJ_Diagrams DB_GetByID(string _DiagramID)
		{
			return (dtPJ_Diagrams)DataReader.MSSQL_DB_GetRow(typeof(dtPJ_Diagrams), "PJ_Diagrams_GetByID", new SqlParameter[] { new SqlParameter("@DiagramID", _DiagramID) });
		}
		#endregion Static GetByID

		#region Static Get
		/// <summary>
		/// Takes no parameters and casts the helper's result to an array of this type.
		/// </summary>
		public static dtPJ_Diagrams[] DB_Get()
		{
			return (dtPJ_Diagrams[])DataReader.MSSQL_DB_Get(typeof(dtPJ_Diagrams), "PJ_Diagrams_Get");
		}
		#endregion Static Get

		#region Static Search
		/// <summary>
		/// Sends all fourteen fields to PJ_Diagrams_Search; how each one filters is decided by the
		/// procedure.
		/// </summary>
		public static dtPJ_Diagrams[] DB_Search(string _DiagramID
			, string _Name
			, string _Description
			, bool _IsActive
			, DateTime _CREDATE
			, string _CREUSER
			, DateTime _UPDDATE
			, string _UPDUSER
			, int _RSTATUS
			, bool _DELETED
			, string _DefConnColor
			, string _DefConnector
			, int _DefWidth
			, string _DefColor)	//DefColor
		{
			// Unlike DB_Update, strings are passed as given, without turning null into DBNull;
			// only the two dates are mapped, so a MinValue date goes out as NULL.
			SqlParameter[] PARAM = {new SqlParameter("@DiagramID", _DiagramID)
				,new SqlParameter("@Name", _Name)
				,new SqlParameter("@Description", _Description)
				,new SqlParameter("@IsActive", _IsActive)
				,new SqlParameter("@CREDATE", _CREDATE == DateTime.MinValue ? DBNull.Value : (object)_CREDATE)
				,new SqlParameter("@CREUSER", _CREUSER)
				,new SqlParameter("@UPDDATE", _UPDDATE == DateTime.MinValue ? DBNull.Value : (object)_UPDDATE)
				,new SqlParameter("@UPDUSER", _UPDUSER)
				,new SqlParameter("@RSTATUS", _RSTATUS)
				,new SqlParameter("@DELETED", _DELETED)
				,new SqlParameter("@DefConnColor", _DefConnColor)
				,new SqlParameter("@DefConnector", _DefConnector)
				,new SqlParameter("@DefWidth", _DefWidth)
				,new SqlParameter("@DefColor", _DefColor)};  //DefColor
			// Same helper and cast as DB_Get, with the search parameters added.
			return (dtPJ_Diagrams[])DataReader.MSSQL_DB_Get(typeof(dtPJ_Diagrams), "PJ_Diagrams_Search", PARAM);
		}
		#endregion Static Search
	}
}
