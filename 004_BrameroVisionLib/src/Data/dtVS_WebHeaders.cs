/*
 * Maps one web header record (site, scope IDs, title, meta tags, icon, style schema, header text
 * and optional Bootstrap theme and header texts) between a DataRow and typed properties, and wraps
 * the VS_WebHeaders_* stored procedures for save, remove and lookup. Lookups pass
 * typeof(dtVS_WebHeaders) to the shared DataReader helpers and cast what they return to this type
 * or an array of it. DB_Update sends the thirteen core fields, reads the ID back through an
 * input/output parameter and returns a fresh object built from its arguments. The five Bootstrap
 * values are only read from rows and are never sent by DB_Update.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Bramero.Base.Data;

namespace Bramero.Vision.Lib.Data
{
	public sealed class dtVS_WebHeaders
	{
		/// <summary>
		/// Column names used by the DataRow constructor; the thirteen core ones must exist in any
		/// table passed in, the Bootstrap ones may be absent.
		/// </summary>
		public const string FName_ID = "ID";
		public const string FName_IsEnabled = "IsEnabled";
		public const string FName_Web = "Web";
		public const string FName_DepartmentID = "DepartmentID";
		public const string FName_AppCode = "AppCode";
		public const string FName_SectionID = "SectionID";
		public const string FName_UserID = "UserID";
		public const string FName_GroupID = "GroupID";
		public const string FName_Title = "Title";
		public const string FName_MetaTags = "MetaTags";
		public const string FName_FavonIco = "FavonIco";
		public const string FName_SchemaID = "SchemaID";
		public const string FName_HeaderText = "HeaderText";
		public const string FName_BootstrapTheme = "BootstrapTheme";
		public const string FName_BootstrapHeaderTextXS = "BootstrapHeaderTextXS";
		public const string FName_BootstrapHeaderTextSM = "BootstrapHeaderTextSM";
		public const string FName_BootstrapHeaderTextMD = "BootstrapHeaderTextMD";
		public const string FName_BootstrapHeaderTextLG = "BootstrapHeaderTextLG";
	
		/// <summary>
		/// Backing fields for the core columns; a column read as DBNull leaves its field at the
		/// default, null for strings and false for pF_IsEnabled.
		/// </summary>
		private string pF_ID;
		private bool pF_IsEnabled;
		private string pF_Web;
		private string pF_DepartmentID;
		private string pF_AppCode;
		private string pF_SectionID;
		private string pF_UserID;
		private string pF_GroupID;
		private string pF_Title;
		private string pF_MetaTags;
		private string pF_FavonIco;
		private string pF_SchemaID;
		private string pF_HeaderText;
		
		/// <summary>
		/// Indexing a DataRow by a name the table lacks throws ArgumentException, so each core
		/// column read here must be present, while DBNull values are skipped.
		/// </summary>
		public dtVS_WebHeaders(DataRow Row)
		{
			if (Row[FName_ID] != System.DBNull.Value) pF_ID = (String)Row[FName_ID];
			// Goes through ToString so that both a bit column (Boolean prints "True" or "False")
			// and text holding "true" or "false" parse; any other text throws FormatException.
			if (Row[FName_IsEnabled] != System.DBNull.Value) pF_IsEnabled = bool.Parse(Row[FName_IsEnabled].ToString());
			if (Row[FName_Web] != System.DBNull.Value) pF_Web = (String)Row[FName_Web];
			if (Row[FName_DepartmentID] != System.DBNull.Value) pF_DepartmentID = (String)Row[FName_DepartmentID];
			if (Row[FName_AppCode] != System.DBNull.Value) pF_AppCode = (String)Row[FName_AppCode];
			if (Row[FName_SectionID] != System.DBNull.Value) pF_SectionID = (String)Row[FName_SectionID];
			if (Row[FName_UserID] != System.DBNull.Value) pF_UserID = (String)Row[FName_UserID];
			if (Row[FName_GroupID] != System.DBNull.Value) pF_GroupID = (String)Row[FName_GroupID];
			if (Row[FName_Title] != System.DBNull.Value) pF_Title = (String)Row[FName_Title];
			if (Row[FName_MetaTags] != System.DBNull.Value) pF_MetaTags = (String)Row[FName_MetaTags];
			if (Row[FName_FavonIco] != System.DBNull.Value) pF_FavonIco = (String)Row[FName_FavonIco];
			if (Row[FName_SchemaID] != System.DBNull.Value) pF_SchemaID = (String)Row[FName_SchemaID];
			if (Row[FName_HeaderText] != System.DBNull.Value) pF_HeaderText = (String)Row[FName_HeaderText];
			// Columns[name] returns null for a missing column, so tables from procedures that
			// leave out the Bootstrap columns still load and these properties stay null.
			if (Row.Table.Columns[FName_BootstrapTheme] != null && Row[FName_BootstrapTheme] != System.DBNull.Value) F_BootstrapTheme = (String)Row[FName_BootstrapTheme];
			if (Row.Table.Columns[FName_BootstrapHeaderTextXS] != null && Row[FName_BootstrapHeaderTextXS] != System.DBNull.Value) F_BootstrapHeaderTextXS = (String)Row[FName_BootstrapHeaderTextXS];
			if (Row.Table.Columns[FName_BootstrapHeaderTextSM] != null && Row[FName_BootstrapHeaderTextSM] != System.DBNull.Value) F_BootstrapHeaderTextSM = (String)Row[FName_BootstrapHeaderTextSM];
			if (Row.Table.Columns[FName_BootstrapHeaderTextMD] != null && Row[FName_BootstrapHeaderTextMD] != System.DBNull.Value) F_BootstrapHeaderTextMD = (String)Row[FName_BootstrapHeaderTextMD];
			if (Row.Table.Columns[FName_BootstrapHeaderTextLG] != null && Row[FName_BootstrapHeaderTextLG] != System.DBNull.Value) F_BootstrapHeaderTextLG = (String)Row[FName_BootstrapHeaderTextLG];
		}
		
		/// <summary>
		/// Used by DB_Update's object initializer to build its result.
		/// </summary>
		public dtVS_WebHeaders()
		{
		}
	
		public string F_ID
		{
			get { return this.pF_ID; }
			set { this.pF_ID = value; }
		}
	
		public bool F_IsEnabled
		{
			get { return this.pF_IsEnabled; }
			set { this.pF_IsEnabled = value; }
		}
	
		public string F_Web
		{
			get { return this.pF_Web; }
			set { this.pF_Web = value; }
		}
	
		public string F_DepartmentID
		{
			get { return this.pF_DepartmentID; }
			set { this.pF_DepartmentID = value; }
		}
	
		public string F_AppCode
		{
			get { return this.pF_AppCode; }
			set { this.pF_AppCode = value; }
		}
	
		public string F_SectionID
		{
			get { return this.pF_SectionID; }
			set { this.pF_SectionID = value; }
		}
	
		public string F_UserID
		{
			get { return this.pF_UserID; }
			set { this.pF_UserID = value; }
		}
	
		public string F_GroupID
		{
			get { return this.pF_GroupID; }
			set { this.pF_GroupID = value; }
		}
	
		public string F_Title
		{
			get { return this.pF_Title; }
			set { this.pF_Title = value; }
		}
	
		public string F_MetaTags
		{
			get { return this.pF_MetaTags; }
			set { this.pF_MetaTags = value; }
		}
	
		public string F_FavonIco
		{
			get { return this.pF_FavonIco; }
			set { this.pF_FavonIco = value; }
		}
	
		public string F_SchemaID
		{
			get { return this.pF_SchemaID; }
			set { this.pF_SchemaID = value; }
		}
	
		public string F_HeaderText
		{
			get { return this.pF_HeaderText; }
			set { this.pF_HeaderText = value; }
		}
	
		/// <summary>
		/// Unlike the core properties these have no explicit field and are not parameters of
		/// DB_Update, so an object returned by DB_Update has them null.
		/// </summary>
		public string F_BootstrapTheme { get; set; }
	
		public string F_BootstrapHeaderTextXS { get; set; }
	
		public string F_BootstrapHeaderTextSM { get; set; }
	
		public string F_BootstrapHeaderTextMD { get; set; }
	
		public string F_BootstrapHeaderTextLG { get; set; }
	
		/// <summary>
		/// Each null string argument becomes DBNull.Value so the procedure gets SQL NULL; a
		/// SqlParameter whose Value is plain null is sent as if it had no value at all.
		/// </summary>
		public static dtVS_WebHeaders DB_Update
		(
			string _ID,
			bool _IsEnabled,
			string _Web,
			string _DepartmentID,
			string _AppCode,
			string _SectionID,
			string _UserID,
			string _GroupID,
			string _Title,
			string _MetaTags,
			string _FavonIco,
			string _SchemaID,
			string _HeaderText
		)
		{
			SqlParameter[] Pars;
			// @ID is input/output, size 50, so the procedure can write an ID back; the value sent
			// in is whatever _ID holds.
			SqlParameter[] Pars4Out = 
			{ 
				new SqlParameter("@ID", _ID){Direction = ParameterDirection.InputOutput, DbType = DbType.String, Size = 50}, 
				new SqlParameter("@IsEnabled", _IsEnabled), 
				new SqlParameter("@Web", (object)_Web ?? System.DBNull.Value), 
				new SqlParameter("@DepartmentID", (object)_DepartmentID ?? System.DBNull.Value), 
				new SqlParameter("@AppCode", (object)_AppCode ?? System.DBNull.Value), 
				new SqlParameter("@SectionID", (object)_SectionID ?? System.DBNull.Value), 
				new SqlParameter("@UserID", (object)_UserID ?? System.DBNull.Value), 
				new SqlParameter("@GroupID", (object)_GroupID ?? System.DBNull.Value), 
				new SqlParameter("@Title", (object)_Title ?? System.DBNull.Value), 
				new SqlParameter("@MetaTags", (object)_MetaTags ?? System.DBNull.Value), 
				new SqlParameter("@FavonIco", (object)_FavonIco ?? System.DBNull.Value), 
				new SqlParameter("@SchemaID", (object)_SchemaID ?? System.DBNull.Value), 
				new SqlParameter("@HeaderText", (object)_HeaderText ?? System.DBNull.Value)
			};
			Pars = Pars4Out;
			// The returned collection holds the parameter values after execution, which is how the
			// ID written by the procedure is read.
			SqlParameterCollection ColPars = DataReader.MSSQL_DB_Update("VS_WebHeaders_Update", Pars);
			// Every field other than F_ID is copied from the arguments rather than re-read from
			// the database. If the procedure sets @ID to NULL, the (String) cast of DBNull throws
			// InvalidCastException.
			return new dtVS_WebHeaders()
			{
				F_ID = (String)ColPars["@ID"].Value,
				F_IsEnabled = _IsEnabled,
				F_Web = _Web,
				F_DepartmentID = _DepartmentID,
				F_AppCode = _AppCode,
				F_SectionID = _SectionID,
				F_UserID = _UserID,
				F_GroupID = _GroupID,
				F_Title = _Title,
				F_MetaTags = _MetaTags,
				F_FavonIco = _FavonIco,
				F_SchemaID = _SchemaID,
				F_HeaderText = _HeaderText
			};
		}
		
		/// <summary>
		/// Saves the current property values but leaves this object unchanged; callers need the
		/// returned instance to see the ID from the procedure.
		/// </summary>
		public dtVS_WebHeaders DB_Update()
		{
			return DB_Update
			(
				this.F_ID,
				this.F_IsEnabled,
				this.F_Web,
				this.F_DepartmentID,
				this.F_AppCode,
				this.F_SectionID,
				this.F_UserID,
				this.F_GroupID,
				this.F_Title,
				this.F_MetaTags,
				this.F_FavonIco,
				this.F_SchemaID,
				this.F_HeaderText
			);
		}
		
		/// <summary>
		/// Deletes the record whose ID equals _ID through VS_WebHeaders_Remove.
		/// </summary>
		public static void DB_Remove(string _ID)
		{
			SqlParameter[] Pars4In = 
			{
				new SqlParameter("@ID", _ID)
			};
			DataReader.MSSQL_DB_Remove("VS_WebHeaders_Remove", Pars4In);
		}
		
		/// <summary>
		/// Single-row lookup by ID; the helper's result is cast, so it must be a dtVS_WebHeaders.
		/// </summary>
		public static dtVS_WebHeaders DB_GetByID(string _ID)
		{
			SqlParameter[] Pars4In = 
			{
				new SqlParameter("@ID", _ID)
			};
			return (dtVS_WebHeaders)DataReader.MSSQL_DB_GetRow(typeof(dtVS_WebHeaders), "VS_WebHeaders_GetByID", Pars4In);
		}
		
		public static dtVS_WebHeaders[] DB_Get()
		{
			// Loads every record returned by VS_WebHeaders_Get as an array of this type.
			return (dtVS_WebHeaders[])DataReader.MSSQL_DB_Get(typeof(dtVS_WebHeaders), "VS_WebHeaders_Get");
		}
		
		/// <summary>
		/// Fixes department, section, user and group to "*" and lets the caller choose only site
		/// and app code, so DB_GetCustom("site", "APP") sends the same values as
		/// DB_GetCustom2("site", "*", "APP", "*", "*", "*").
		/// </summary>
		public static dtVS_WebHeaders DB_GetCustom(string _Web, string _AppCode)
		{
			SqlParameter[] Pars4In = 
			{
				new SqlParameter("@Web", (object)_Web ?? System.DBNull.Value),
				new SqlParameter("@DepartmentID", "*"),
				new SqlParameter("@AppCode", _AppCode),
				new SqlParameter("@SectionID", "*"),
				new SqlParameter("@UserID", "*"),
				new SqlParameter("@GroupID", "*")
			};
			return (dtVS_WebHeaders)DataReader.MSSQL_DB_GetRow(typeof(dtVS_WebHeaders), "VS_WebHeaders_GetCustom", Pars4In);
		}
		
		/// <summary>
		/// Same procedure as DB_GetCustom, with every scope given by the caller; a null argument is
		/// sent as SQL NULL, not as "*".
		/// </summary>
		public static dtVS_WebHeaders DB_GetCustom2(string _Web, string _DepartmentID, string _AppCode, string _SectionID, string _UserID, string _GroupID)
		{
			SqlParameter[] Pars4In = 
			{
				new SqlParameter("@Web", (object)_Web ?? System.DBNull.Value),
				new SqlParameter("@DepartmentID", (object)_DepartmentID ?? System.DBNull.Value),
				new SqlParameter("@AppCode", (object)_AppCode ?? System.DBNull.Value),
				new SqlParameter("@SectionID", (object)_SectionID ?? System.DBNull.Value),
				new SqlParameter("@UserID", (object)_UserID ?? System.DBNull.Value),
				new SqlParameter("@GroupID", (object)_GroupID ?? System.DBNull.Value)
			};
			return (dtVS_WebHeaders)DataReader.MSSQL_DB_GetRow(typeof(dtVS_WebHeaders), "VS_WebHeaders_GetCustom", Pars4In);
		}
		
		/// <summary>
		/// Read-only enum view of F_SchemaID, parsed again on each read; to change it, set
		/// F_SchemaID to a member name or number. Enum.Parse here is case-sensitive, so a member
		/// name in other letter case takes the fallback.
		/// </summary>
		public Bramero.Base.Controls.Support.GalroZaStyleSchema SchemaID
		{
			get
			{
				try
				{
					// An F_SchemaID that is null, empty or not a member name or number of the enum
					// makes Enum.Parse throw, and the catch then falls back to
					// GalroZaStyleSchema_3. A numeric string outside the defined values parses
					// without error and is returned as is.
					return (Bramero.Base.Controls.Support.GalroZaStyleSchema)Enum.Parse(typeof(Bramero.Base.Controls.Support.GalroZaStyleSchema), F_SchemaID);
				}
				catch
				{
					return Bramero.Base.Controls.Support.GalroZaStyleSchema.GalroZaStyleSchema_3;
				}
			}
		}
	}
}
