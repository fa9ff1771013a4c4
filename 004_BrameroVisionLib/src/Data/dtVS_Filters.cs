/*
 * Maps rows of the VS_Filters table to objects with one property per column, and wraps the stored
 * procedures that save, remove and read those rows. The read methods pass this type and a
 * procedure name to the DataReader helpers and cast what comes back. DB_Update sends FormID,
 * GroupID and UserID as input-output parameters. It builds its result from the values the
 * procedure returns for those three, plus the caller's own TableName, IsPrivate and SqlWhere. The
 * instance DB_Update forwards the current property values to the static one.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Bramero.Base.Data;

namespace Bramero.Vision.Lib.Data
{
	/// <summary>
	/// dtVS_Filters datatype class. Manage information from VS_Filters DB tables.
	/// </summary>
	public sealed class dtVS_Filters
	{ 
		/// <summary>
		/// Name for database fields defined on constructor parameters
		/// </summary>
		public const string FName_FormID = "FormID";
		public const string FName_TableName = "TableName";
		public const string FName_GroupID = "GroupID";
		public const string FName_UserID = "UserID";
		public const string FName_IsPrivate = "IsPrivate";
		public const string FName_SqlWhere = "SqlWhere";
		/// <summary>
		/// Related table fields values.
		/// </summary>
		private string pF_FormID;
		private string pF_TableName;
		private string pF_GroupID;
		private string pF_UserID;
		private bool pF_IsPrivate;
		private string pF_SqlWhere;
		public dtVS_Filters(DataRow Row)
		{
			// Each column is copied only when it is not DBNull, so a NULL column leaves its field
			// at the default: null for the strings, false for IsPrivate. The string casts throw
			// InvalidCastException if a column holds another type.
			if (Row[FName_FormID] != DBNull.Value) pF_FormID = (string) Row[FName_FormID];
			if (Row[FName_TableName] != DBNull.Value) pF_TableName = (string) Row[FName_TableName];
			if (Row[FName_GroupID] != DBNull.Value) pF_GroupID = (string) Row[FName_GroupID];
			if (Row[FName_UserID] != DBNull.Value) pF_UserID = (string) Row[FName_UserID];
			// IsPrivate is read through its text form. A boolean value gives "True" or "False",
			// which bool.Parse accepts; text such as "1" throws FormatException.
			if (Row[FName_IsPrivate] != DBNull.Value) pF_IsPrivate = bool.Parse(Row[FName_IsPrivate].ToString());
			if (Row[FName_SqlWhere] != DBNull.Value) pF_SqlWhere = (string) Row[FName_SqlWhere];

		}
		/// <summary>
		/// Leaves every field at its default. DB_Update uses it to build the object it returns.
		/// </summary>
		public dtVS_Filters()
		{
		}
		/// <summary>
		/// Access functions.
		/// </summary>
		public string F_FormID
		{
			get { return pF_FormID;           }
			set { pF_FormID = value; }
		}
		public string F_TableName
		{
			get { return pF_TableName;           }
			set { pF_TableName = value; }
		}
		public string F_GroupID
		{
			get { return pF_GroupID;           }
			set { pF_GroupID = value; }
		}
		public string F_UserID
		{
			get { return pF_UserID;           }
			set { pF_UserID = value; }
		}
		public bool F_IsPrivate
		{
			get { return pF_IsPrivate;           }
			set { pF_IsPrivate = value; }
		}
		public string F_SqlWhere
		{
			get { return pF_SqlWhere;           }
			set { pF_SqlWhere = value; }
		}
		/// <summary>
		/// Update data on database.
		/// </summary>
		/// <returns>dtVS_Filters object, or null.</returns>
		public static dtVS_Filters DB_Update(string _FormID, string _TableName, string _GroupID, string _UserID, bool _IsPrivate, string _SqlWhere)
		{
			SqlParameter[] Params;
			SqlParameter P1 = new SqlParameter();
			P1.ParameterName = "@FormID";
			P1.Value = _FormID; 
			// InputOutput lets the procedure write back a key value, which is read after the call.
			// Size 50 bounds the length of the string sent and returned.
			P1.Direction = ParameterDirection.InputOutput;
			P1.DbType = DbType.String;
			P1.Size = 50;
			SqlParameter P2 = new SqlParameter();
			P2.ParameterName = "@GroupID";
			P2.Value = _GroupID; 
			P2.Direction = ParameterDirection.InputOutput;
			P2.DbType = DbType.String;
			P2.Size = 50;
			SqlParameter P3 = new SqlParameter();
			P3.ParameterName = "@UserID";
			P3.Value = _UserID; 
			P3.Direction = ParameterDirection.InputOutput;
			P3.DbType = DbType.String;
			P3.Size = 50;
			// Null TableName and SqlWhere are replaced with DBNull.Value so SQL NULL is sent for
			// them. The three key parameters keep whatever value the caller gave.
			SqlParameter[] PQ = {P1, P2, P3,
				new SqlParameter("@TableName", _TableName == null ? (object) DBNull.Value : _TableName),
				new SqlParameter("@IsPrivate", _IsPrivate),
				new SqlParameter("@SqlWhere", _SqlWhere == null ? (object) DBNull.Value : _SqlWhere)};
			Params = PQ;
			// The returned collection is indexed by parameter name below, so the names must match
			// those given above.
			SqlParameterCollection SPQ = DataReader.MSSQL_DB_Update("VS_Filters_Update", Params);
			dtVS_Filters Obj = new dtVS_Filters(); 
			// If the procedure returns NULL for a key, Value is DBNull and this cast throws
			// InvalidCastException.
			Obj.F_FormID = ((string) SPQ["@FormID"].Value);
			Obj.F_TableName = _TableName;
			Obj.F_GroupID = ((string) SPQ["@GroupID"].Value);
			Obj.F_UserID = ((string) SPQ["@UserID"].Value);
			Obj.F_IsPrivate = _IsPrivate;
			Obj.F_SqlWhere = _SqlWhere;
			return Obj; 
		}
		/// <summary>
		/// Create or update object on database.
		/// </summary>
		/// <returns>dtVS_Filters object, or null.</returns>
		public dtVS_Filters DB_Update()
		{
			// Returns a new object built from the procedure's output. This instance's fields are
			// not changed by the call.
			return DB_Update(F_FormID, F_TableName, F_GroupID, F_UserID, F_IsPrivate, F_SqlWhere);
		}
		/// <summary>
		/// Remove data from database.
		/// </summary>
		/// <param name="_FormID">ID to be removed.</param>
		public static void DB_Remove(string _FormID, string _GroupID, string _UserID)
		{
			SqlParameter[] PQ = {
				new SqlParameter("@FormID", _FormID),
				new SqlParameter("@GroupID", _GroupID),
				new SqlParameter("@UserID", _UserID)
				};
			// FormID, GroupID and UserID together pick the rows the procedure removes.
			DataReader.MSSQL_DB_Remove("VS_Filters_Remove", PQ);
		}
		/// <summary>
		/// Retrieve data from database.
		/// </summary>
		/// <param name="_FormID">ID to be got from.</param>
		/// <returns>dtVS_Filters data object, or null.</returns>
		public static dtVS_Filters DB_GetByID(string _FormID, string _GroupID, string _UserID)
		{
			SqlParameter[] PQ = {
				new SqlParameter("@FormID", _FormID),
				new SqlParameter("@GroupID", _GroupID),
				new SqlParameter("@UserID", _UserID)
				};
			// The helper's result is cast to this type. The documented null covers the case where
			// no row matches the three keys.
			return (dtVS_Filters) DataReader.MSSQL_DB_GetRow(typeof(dtVS_Filters), "VS_Filters_GetByID", PQ);
		}
		/// <summary>
		/// Retrieve all data from database.
		/// </summary>
		/// <returns>Array of dtVS_Filters objects.</returns>
		public static dtVS_Filters[] DB_Get()
		{
			return (dtVS_Filters[]) DataReader.MSSQL_DB_Get(typeof(dtVS_Filters), "VS_Filters_Get");
		}
		/// <summary>
		/// Search from object database.
		/// </summary>
		/// <returns>Array of dtVS_Filters elements.</returns>
		public static dtVS_Filters[] DB_Search(string _FormID, string _TableName, string _GroupID, string _UserID, bool _IsPrivate, string _SqlWhere)
		{
			// Null arguments are passed as they are here, without the DBNull replacement used in
			// DB_Update.
			SqlParameter[] PQ = {
				new SqlParameter("@FormID", _FormID),
				new SqlParameter("@TableName", _TableName),
				new SqlParameter("@GroupID", _GroupID),
				new SqlParameter("@UserID", _UserID),
				new SqlParameter("@IsPrivate", _IsPrivate),
				new SqlParameter("@SqlWhere", _SqlWhere)
				};
			return (dtVS_Filters[]) DataReader.MSSQL_DB_Get(typeof(dtVS_Filters), "VS_Filters_Search", PQ);
		}

		public static dtVS_Filters[] DB_GetByFormID(string _FormID)
		{
			SqlParameter[] ParamQuery = {
				new SqlParameter("@FormID", _FormID)
				};
			// Filters on FormID alone and returns every matching row as an array.
			return (dtVS_Filters[]) DataReader.MSSQL_DB_Get(typeof(dtVS_Filters), "VS_Filters_GetByFormID", ParamQuery);
		}

		public static dtVS_Filters[] DB_GetByDataSpy(string _FormID, string _UserID)
		{
			SqlParameter[] ParamQuery = {
				new SqlParameter("@FormID", _FormID),
				new SqlParameter("@UserID", _UserID)
				};
			// Filters on form and user only; GroupID is not sent to this procedure.
			return (dtVS_Filters[]) DataReader.MSSQL_DB_Get(typeof(dtVS_Filters), "VS_Filters_GetByUserIDAndFormID", ParamQuery);
		}
	}
}
