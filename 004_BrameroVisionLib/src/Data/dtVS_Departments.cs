/*
 * Maps one department row from the database into a mutable object and offers two static lookups
 * that return such objects. The DataRow constructor copies each column into a field or
 * auto-property. A member stays at its default when its value is DBNull. The parameterless
 * constructor yields an empty object for callers to fill through the setters. DB_GetByID and
 * DB_Get hand a stored procedure name and this type to DataReader and cast what comes back, so the
 * rows those procedures return must fit the constructor's column rules.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Bramero.Base.Data;


namespace Bramero.Vision.Lib.Data
{
	/// <summary>
	/// Sealed record of department details (identity, address, contact, banking, file references
	/// and header and theme settings), each exposed through a get/set property.
	/// </summary>
	public sealed class dtVS_Departments
	{
        
		#region Field names

        /// <summary>
        /// Column names used as DataRow indexes in the constructor, so each must match a column of
        /// the incoming row; being public constants, other code can read the same names.
        /// </summary>
        public const string FName_DepartmentID = "DepartmentID";
    
        public const string FName_DepartmentName = "DepartmentName";
    
        public const string FName_DepartmentAddress = "DepartmentAddress";
    
        public const string FName_DepartmentZipCode = "DepartmentZipCode";
    
        public const string FName_DepartmentCity = "DepartmentCity";
    
        public const string FName_DepartmentTRN = "DepartmentTRN";
    
        public const string FName_DepartmentKRS = "DepartmentKRS";
    
        public const string FName_DepartmentPhone = "DepartmentPhone";
    
        public const string FName_DepartmentEmail = "DepartmentEmail";
    
        public const string FName_AgentCode = "AgentCode";
    
        public const string FName_SkinID = "SkinID";
    
        public const string FName_HeaderText = "HeaderText";
    
        public const string FName_CompanyName = "CompanyName";
    
        public const string FName_BankName = "BankName";
    
        public const string FName_BankAccount = "BankAccount";
    
        public const string FName_File1 = "File1";
    
        public const string FName_File2 = "File2";
    
        public const string FName_File3 = "File3";
    
        public const string FName_DefaultSectionID = "DefaultSectionID";
    
        /// <summary>
        /// Columns from here on are optional. The constructor checks that the row's table has them
        /// before reading, so a result set lacking them still loads and leaves these members at
        /// their defaults.
        /// </summary>
        public const string FName_HeaderTextSql = "HeaderTextSql";
    
        public const string FName_BootstrapTheme = "BootstrapTheme";
    
        public const string FName_BootstrapHeaderTextXS = "BootstrapHeaderTextXS";
    
        public const string FName_BootstrapHeaderTextSM = "BootstrapHeaderTextSM";
    
        public const string FName_BootstrapHeaderTextMD = "BootstrapHeaderTextMD";
    
        public const string FName_BootstrapHeaderTextLG = "BootstrapHeaderTextLG";
    

		#endregion // Field names
        
		#region Internal fields
	    
		/// <summary>
		/// Backing fields start as null and stay null whenever the matching column holds DBNull.
		/// </summary>
		private string pF_DepartmentID;
        
		private string pF_DepartmentName;
        
		private string pF_DepartmentAddress;
        
		private string pF_DepartmentZipCode;
        
		private string pF_DepartmentCity;
        
		private string pF_DepartmentTRN;
        
		private string pF_DepartmentKRS;
        
		private string pF_DepartmentPhone;
        
		private string pF_DepartmentEmail;
        
		private string pF_AgentCode;
        
		private string pF_SkinID;
        
		private string pF_HeaderText;
        
		private string pF_CompanyName;
        
		private string pF_BankName;
        
		private string pF_BankAccount;
        
		private string pF_File1;
        
		private string pF_File2;
        
		private string pF_File3;
        
		private string pF_DefaultSectionID;
        
		/// <summary>
		/// Defaults to false, both when the column is absent and when it holds DBNull.
		/// </summary>
		private bool pF_HeaderTextSql;
        

		#endregion // Internal fields

        #region Constructors
		/// <summary>
		/// Reads a single row by column name. The first nineteen columns are read without a
		/// presence check, so a row missing any of them makes the DataRow indexer throw
		/// ArgumentException. Each value is cast straight to string, so a non-text column type
		/// throws InvalidCastException. DBNull is the only value skipped.
		/// </summary>
		public dtVS_Departments(DataRow Row)
		{
			if (Row[FName_DepartmentID] != System.DBNull.Value) {
				pF_DepartmentID = ((string) Row[FName_DepartmentID]);
			}
			if (Row[FName_DepartmentName] != System.DBNull.Value) {
				pF_DepartmentName = ((string) Row[FName_DepartmentName]);
			}
			if (Row[FName_DepartmentAddress] != System.DBNull.Value) {
				pF_DepartmentAddress = ((string) Row[FName_DepartmentAddress]);
			}
			if (Row[FName_DepartmentZipCode] != System.DBNull.Value) {
				pF_DepartmentZipCode = ((string) Row[FName_DepartmentZipCode]);
			}
			if (Row[FName_DepartmentCity] != System.DBNull.Value) {
				pF_DepartmentCity = ((string) Row[FName_DepartmentCity]);
			}
			if (Row[FName_DepartmentTRN] != System.DBNull.Value) {
				pF_DepartmentTRN = ((string) Row[FName_DepartmentTRN]);
			}
			if (Row[FName_DepartmentKRS] != System.DBNull.Value) {
				pF_DepartmentKRS = ((string) Row[FName_DepartmentKRS]);
			}
			if (Row[FName_DepartmentPhone] != System.DBNull.Value) {
				pF_DepartmentPhone = ((string) Row[FName_DepartmentPhone]);
			}
			if (Row[FName_DepartmentEmail] != System.DBNull.Value) {
				pF_DepartmentEmail = ((string) Row[FName_DepartmentEmail]);
			}
			if (Row[FName_AgentCode] != System.DBNull.Value) {
				pF_AgentCode = ((string) Row[FName_AgentCode]);
			}
			if (Row[FName_SkinID] != System.DBNull.Value) {
				pF_SkinID = ((string) Row[FName_SkinID]);
			}
			if (Row[FName_HeaderText] != System.DBNull.Value) {
				pF_HeaderText = ((string) Row[FName_HeaderText]);
			}
			if (Row[FName_CompanyName] != System.DBNull.Value) {
				pF_CompanyName = ((string) Row[FName_CompanyName]);
			}
			if (Row[FName_BankName] != System.DBNull.Value) {
				pF_BankName = ((string) Row[FName_BankName]);
			}
			if (Row[FName_BankAccount] != System.DBNull.Value) {
				pF_BankAccount = ((string) Row[FName_BankAccount]);
			}
			if (Row[FName_File1] != System.DBNull.Value) {
				pF_File1 = ((string) Row[FName_File1]);
			}
			if (Row[FName_File2] != System.DBNull.Value) {
				pF_File2 = ((string) Row[FName_File2]);
			}
			if (Row[FName_File3] != System.DBNull.Value) {
				pF_File3 = ((string) Row[FName_File3]);
			}
			if (Row[FName_DefaultSectionID] != System.DBNull.Value) {
				pF_DefaultSectionID = ((string) Row[FName_DefaultSectionID]);
			}
			// Columns[name] returns null for an absent column, and && short-circuits, so Row[name]
			// is touched only when the column exists. The value is turned into text and parsed: a
			// bit column holding true gives "True", which Parse turns into true, while text such
			// as "1" would throw FormatException.
			if ((Row.Table.Columns[FName_HeaderTextSql] != null) && (Row[FName_HeaderTextSql] != System.DBNull.Value)) {
				pF_HeaderTextSql = System.Boolean.Parse(Row[FName_HeaderTextSql].ToString());
			}
			// The Bootstrap values go straight into auto-properties rather than named backing
			// fields, using the same presence-then-DBNull check.
			if ((Row.Table.Columns[FName_BootstrapTheme] != null) && (Row[FName_BootstrapTheme] != System.DBNull.Value)) {
				this.F_BootstrapTheme = ((string) Row[FName_BootstrapTheme]);
			}
			if ((Row.Table.Columns[FName_BootstrapHeaderTextXS] != null) && (Row[FName_BootstrapHeaderTextXS] != System.DBNull.Value)) {
				this.F_BootstrapHeaderTextXS = ((string) Row[FName_BootstrapHeaderTextXS]);
			}
			if ((Row.Table.Columns[FName_BootstrapHeaderTextSM] != null) && (Row[FName_BootstrapHeaderTextSM] != System.DBNull.Value)) {
				this.F_BootstrapHeaderTextSM = ((string) Row[FName_BootstrapHeaderTextSM]);
			}
			if ((Row.Table.Columns[FName_BootstrapHeaderTextMD] != null) && (Row[FName_BootstrapHeaderTextMD] != System.DBNull.Value)) {
				this.F_BootstrapHeaderTextMD = ((string) Row[FName_BootstrapHeaderTextMD]);
			}
			if ((Row.Table.Columns[FName_BootstrapHeaderTextLG] != null) && (Row[FName_BootstrapHeaderTextLG] != System.DBNull.Value)) {
				this.F_BootstrapHeaderTextLG = ((string) Row[FName_BootstrapHeaderTextLG]);
			}
		}

		/// <summary>
		/// Leaves every member at its default (null strings, false for HeaderTextSql), for building
		/// an instance through the setters.
		/// </summary>
		public dtVS_Departments()
		{
		}
		
		#endregion // Constructors

        #region Field accessors

        /// <summary>
        /// Plain pass-through properties: setters store the value unchecked, and nothing in this
        /// class writes it back to the database.
        /// </summary>
        public string F_DepartmentID
		{
			get	{ return pF_DepartmentID; }
			set	{ pF_DepartmentID = value; }
		}
        
        public string F_DepartmentName
		{
			get	{ return pF_DepartmentName; }
			set	{ pF_DepartmentName = value; }
		}
        
        public string F_DepartmentAddress
		{
			get	{ return pF_DepartmentAddress; }
			set	{ pF_DepartmentAddress = value; }
		}
        
        public string F_DepartmentZipCode
		{
			get	{ return pF_DepartmentZipCode; }
			set	{ pF_DepartmentZipCode = value; }
		}
        
        public string F_DepartmentCity
		{
			get	{ return pF_DepartmentCity; }
			set	{ pF_DepartmentCity = value; }
		}
        
        public string F_DepartmentTRN
		{
			get	{ return pF_DepartmentTRN; }
			set	{ pF_DepartmentTRN = value; }
		}
        
        public string F_DepartmentKRS
		{
			get	{ return pF_DepartmentKRS; }
			set	{ pF_DepartmentKRS = value; }
		}
        
        public string F_DepartmentPhone
		{
			get	{ return pF_DepartmentPhone; }
			set	{ pF_DepartmentPhone = value; }
		}
        
        public string F_DepartmentEmail
		{
			get	{ return pF_DepartmentEmail; }
			set	{ pF_DepartmentEmail = value; }
		}
        
        public string F_AgentCode
		{
			get	{ return pF_AgentCode; }
			set	{ pF_AgentCode = value; }
		}
        
        public string F_SkinID
		{
			get	{ return pF_SkinID; }
			set	{ pF_SkinID = value; }
		}
        
        public string F_HeaderText
		{
			get	{ return pF_HeaderText; }
			set	{ pF_HeaderText = value; }
		}
        
        public string F_CompanyName
		{
			get	{ return pF_CompanyName; }
			set	{ pF_CompanyName = value; }
		}
        
        public string F_BankName
		{
			get	{ return pF_BankName; }
			set	{ pF_BankName = value; }
		}
        
        public string F_BankAccount
		{
			get	{ return pF_BankAccount; }
			set	{ pF_BankAccount = value; }
		}
        
        public string F_File1
		{
			get	{ return pF_File1; }
			set	{ pF_File1 = value; }
		}
        
        public string F_File2
		{
			get	{ return pF_File2; }
			set	{ pF_File2 = value; }
		}
        
        public string F_File3
		{
			get	{ return pF_File3; }
			set	{ pF_File3 = value; }
		}
        
        public string F_DefaultSectionID
		{
			get	{ return pF_DefaultSectionID; }
			set	{ pF_DefaultSectionID = value; }
		}
        
        public bool F_HeaderTextSql
		{
			get	{ return pF_HeaderTextSql; }
			set	{ pF_HeaderTextSql = value; }
		}
        
        /// <summary>
        /// Auto-properties; apart from callers, only the DataRow constructor assigns them.
        /// </summary>
        public string F_BootstrapTheme
        {
            get;
            set;
        }
    
        public string F_BootstrapHeaderTextXS
        {
            get;
            set;
        }
    
        public string F_BootstrapHeaderTextSM
        {
            get;
            set;
        }
    
        public string F_BootstrapHeaderTextMD
        {
            get;
            set;
        }
    
        public string F_BootstrapHeaderTextLG
        {
            get;
            set;
        }
    

        #endregion // Field accessors

        #region Methods accessors

		/// <summary>
		/// Runs VS_Departments_GetByID with the ID as its only parameter and casts the helper's
		/// result to a single instance. A null result passes through the cast as null, while an
		/// object of any other type throws InvalidCastException.
		/// </summary>
		static public dtVS_Departments DB_GetByID(string _DepartmentID)
		{
			return (dtVS_Departments)DataReader.MSSQL_DB_GetRow(typeof(dtVS_Departments), 
				"VS_Departments_GetByID", new SqlParameter( "@DepartmentID", _DepartmentID ));
		}
		/// <summary>
		/// Runs VS_Departments_Get with no parameters and casts the result to an array of this
		/// type.
		/// </summary>
		static public dtVS_Departments[] DB_Get()
		{
			return (dtVS_Departments[])DataReader.MSSQL_DB_Get(typeof(dtVS_Departments), 
				"VS_Departments_Get");
		}

        #endregion // Methods accessors
	}
}
