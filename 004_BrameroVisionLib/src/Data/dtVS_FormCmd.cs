/*
 * Represents one form command row (ID, form, field, code, command text, description) and wraps the
 * VS_FormCmd stored procedures that read, search, add, update and remove such rows. Results from
 * DataReader are cast to this type or to arrays of it. The DataRow constructor copies each column
 * and skips DBNull values. Add and Update send @ID as an input/output parameter and read back the
 * value the procedure leaves there. They return a new object pairing that ID with the caller's
 * other arguments instead of rereading the row.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Bramero.Base.Data;


namespace Bramero.Vision.Lib.Data
{
	public sealed class dtVS_FormCmd
	{

		#region Field names

        public const string FName_ID = "ID";
    
        public const string FName_FormID = "FormID";
    
        public const string FName_FieldID = "FieldID";
    
        public const string FName_Code = "Code";
    
        public const string FName_Command = "Command";
    
        public const string FName_Description = "Description";
    

		#endregion // Field names

        #region Internal fields

		private string pF_ID;
        
		private string pF_FormID;
        
		private string pF_FieldID;
        
		private string pF_Code;
        
		private string pF_Command;
        
		private string pF_Description;
        
		#endregion // Internal fields

        #region Constructors
		/// <summary>
		/// All six columns must exist in the row, or the indexer throws ArgumentException, and each
		/// must hold text because values are cast straight to string; DBNull leaves the field null.
		/// </summary>
		public dtVS_FormCmd(DataRow Row)
		{
			if (Row[FName_ID] != System.DBNull.Value) {
				pF_ID = ((string) Row[FName_ID]);
			}
			if (Row[FName_FormID] != System.DBNull.Value) {
				pF_FormID = ((string) Row[FName_FormID]);
			}
			if (Row[FName_FieldID] != System.DBNull.Value) {
				pF_FieldID = ((string) Row[FName_FieldID]);
			}
			if (Row[FName_Code] != System.DBNull.Value) {
				pF_Code = ((string) Row[FName_Code]);
			}
			if (Row[FName_Command] != System.DBNull.Value) {
				pF_Command = ((string) Row[FName_Command]);
			}
			if (Row[FName_Description] != System.DBNull.Value) {
				pF_Description = ((string) Row[FName_Description]);
			}
		}

		/// <summary>
		/// Empty instance used by the object initializers in DB_Add and DB_Update.
		/// </summary>
		public dtVS_FormCmd()
		{
		}
		
		#endregion // Constructors

        #region Field accessors

        public string F_ID
		{
			get	{ return pF_ID; }
			set	{ pF_ID = value; }
		}
        
        public string F_FormID
		{
			get	{ return pF_FormID; }
			set	{ pF_FormID = value; }
		}
        
        public string F_FieldID
		{
			get	{ return pF_FieldID; }
			set	{ pF_FieldID = value; }
		}
        
        public string F_Code
		{
			get	{ return pF_Code; }
			set	{ pF_Code = value; }
		}
        
        public string F_Command
		{
			get	{ return pF_Command; }
			set	{ pF_Command = value; }
		}
        
        public string F_Description
		{
			get	{ return pF_Description; }
			set	{ pF_Description = value; }
		}
        
        #endregion // Field accessors

        #region Methods accessors

		/// <summary>
		/// Sends the six values to VS_FormCmd_Update. Nulls in the non-ID arguments become DBNull,
		/// so the procedure receives NULL rather than an unsupplied parameter.
		/// </summary>
		static public dtVS_FormCmd DB_Update(string _ID, string _FormID, string _FieldID, string _Code, string _Command, string _Description)
		{
			SqlParameter spID = new SqlParameter();
			spID.ParameterName = "@ID";
			spID.Value = _ID;
			// InputOutput lets the procedure both receive the ID and write one back; Size 50 sets
			// how many characters of returned text the parameter holds.
			spID.Direction = ParameterDirection.InputOutput;
			spID.DbType = DbType.String;
			spID.Size = 50;

			SqlParameter[] Params = new SqlParameter[] {spID, 
				new SqlParameter( "@FormID", _FormID==null?System.DBNull.Value:(System.Object)(_FormID) ),
				new SqlParameter( "@FieldID", _FieldID==null?System.DBNull.Value:(System.Object)(_FieldID) ),
				new SqlParameter( "@Code", _Code==null?System.DBNull.Value:(System.Object)(_Code) ),
				new SqlParameter( "@Command", _Command==null?System.DBNull.Value:(System.Object)(_Command) ),
				new SqlParameter( "@Description", _Description==null?System.DBNull.Value:(System.Object)(_Description) )};
			SqlParameterCollection Outs = DataReader.MSSQL_DB_Update("VS_FormCmd_Update", Params);
			// The result takes its ID from the procedure's output and everything else from the
			// arguments, so any value the procedure changes in other columns is not reflected
			// here. A NULL @ID would make the string cast throw.
			return new dtVS_FormCmd() { 
				F_ID = (string)Outs["@ID"].Value, 
				F_FormID = _FormID, 
				F_FieldID = _FieldID, 
				F_Code = _Code, 
				F_Command = _Command, 
				F_Description = _Description};
		}

		/// <summary>
		/// Saves this instance's current values without modifying it: the ID coming back appears
		/// only on the returned object.
		/// </summary>
		public dtVS_FormCmd DB_Update()
		{
			return DB_Update(F_ID, F_FormID, F_FieldID, F_Code, F_Command, F_Description);
		}
		/// <summary>
		/// Passes only the ID to VS_FormCmd_Remove; nothing is returned to report whether a row
		/// matched.
		/// </summary>
		static public void DB_Remove(string _ID)
		{
			DataReader.MSSQL_DB_Remove("VS_FormCmd_Remove", new SqlParameter( "@ID", _ID ));
		}
		static public dtVS_FormCmd DB_GetByID(string _ID)
		{
			return (dtVS_FormCmd)DataReader.MSSQL_DB_GetRow(typeof(dtVS_FormCmd), 
				"VS_FormCmd_GetByID", new SqlParameter( "@ID", _ID ));
		}
		static public dtVS_FormCmd[] DB_Get()
		{
			return (dtVS_FormCmd[])DataReader.MSSQL_DB_Get(typeof(dtVS_FormCmd), 
				"VS_FormCmd_Get");
		}
		/// <summary>
		/// Passes all six values as criteria to VS_FormCmd_Search; how each is matched is left to
		/// the procedure.
		/// </summary>
		static public dtVS_FormCmd[] DB_Search(string _ID, string _FormID, string _FieldID, string _Code, string _Command, string _Description)
		{
			SqlParameter[] Params = new SqlParameter[] {new SqlParameter( "@ID", _ID ),
				new SqlParameter( "@FormID", _FormID ),
				new SqlParameter( "@FieldID", _FieldID ),
				new SqlParameter( "@Code", _Code ),
				new SqlParameter( "@Command", _Command ),
				new SqlParameter( "@Description", _Description )};
			return (dtVS_FormCmd[])DataReader.MSSQL_DB_Get(typeof(dtVS_FormCmd), 
				"VS_FormCmd_Search", Params);
		}
		static public dtVS_FormCmd[] DB_GetByFormID(string _FormID)
		{
			return (dtVS_FormCmd[])DataReader.MSSQL_DB_Get(typeof(dtVS_FormCmd), 
				"VS_FormCmd_GetByFormID", new SqlParameter( "@FormID", _FormID ));
		}
		/// <summary>
		/// Looks up one command by the pair of form ID and code, returning a single instance, or
		/// null when the helper returns null.
		/// </summary>
		static public dtVS_FormCmd DB_GetByCode(string _FormID, string _Code)
		{
			SqlParameter[] Params = new SqlParameter[] {new SqlParameter( "@FormID", _FormID ),
				new SqlParameter( "@Code", _Code )};
			return (dtVS_FormCmd)DataReader.MSSQL_DB_GetRow(typeof(dtVS_FormCmd), 
				"VS_FormCmd_GetByCode", Params);
		}
		static public dtVS_FormCmd DB_Add(string _ID, string _FormID, string _FieldID, string _Code, string _Command, string _Description)
		{
			SqlParameter spID = new SqlParameter();
			spID.ParameterName = "@ID";
			spID.Value = _ID;
			spID.Direction = ParameterDirection.InputOutput;
			spID.DbType = DbType.String;
			spID.Size = 50;

			SqlParameter[] Params = new SqlParameter[] {spID, 
				new SqlParameter( "@FormID", _FormID==null?System.DBNull.Value:(System.Object)(_FormID) ),
				new SqlParameter( "@FieldID", _FieldID==null?System.DBNull.Value:(System.Object)(_FieldID) ),
				new SqlParameter( "@Code", _Code==null?System.DBNull.Value:(System.Object)(_Code) ),
				new SqlParameter( "@Command", _Command==null?System.DBNull.Value:(System.Object)(_Command) ),
				new SqlParameter( "@Description", _Description==null?System.DBNull.Value:(System.Object)(_Description) )};
			SqlParameterCollection Outs = DataReader.MSSQL_DB_Update("VS_FormCmd_Add", Params);
			return new dtVS_FormCmd() { 
				F_ID = (string)Outs["@ID"].Value, 
				F_FormID = _FormID, 
				F_FieldID = _FieldID, 
				F_Code = _Code, 
				F_Command = _Command, 
				F_Description = _Description};
		}

		#endregion // Methods accessors
	}
}
