/*
 * Maps one row of the VS_AccessTokens table to a plain object and wraps the table's stored
 * procedures for saving, removing, fetching, searching and a send-pass call. Reads come in through
 * the DataRow constructor, which turns NULL columns into the type defaults (null,
 * DateTime.MinValue, false). DB_Update sends those defaults back out as DBNull, so an object read
 * and saved unchanged keeps its NULLs. All database work goes through DataReader helpers with a
 * procedure name and an SqlParameter array, and every method except the instance DB_Update is
 * static.
 */
using System;
using System.Data;
using Bramero.Base;
using Bramero.Base.Data;
using Bramero.Base.Core;

namespace Bramero.Vision.Lib.Data {
public sealed class dtVS_AccessTokens {
	/// <summary>
	/// Column names that the DataRow constructor reads by name, so each must match a column in the
	/// row the procedures return.
	/// </summary>
	public const string FName_ID = "ID";
	public const string FName_Email = "Email";
	public const string FName_Login = "Login";
	public const string FName_Password = "Password";
	public const string FName_UserName = "UserName";
	public const string FName_Link = "Link";
	public const string FName_GroupID = "GroupID";
	public const string FName_ExpirationDate = "ExpirationDate";
	public const string FName_Logged = "Logged";
	public const string FName_LastLoggedDate = "LastLoggedDate";
	public const string FName_TableName = "TableName";
	public const string FName_PrimaryKeyID = "PrimaryKeyID";
	public const string FName_AutorizeType = "AutorizeType";
	public const string FName_CustomerID = "CustomerID";


	/// <summary>
	/// Backing fields start at their type defaults, and those defaults stand for "column was NULL"
	/// both after loading and when saving.
	/// </summary>
	private string pF_ID = default (string);
	private string pF_Email = default (string);
	private string pF_Login = default (string);
	private string pF_Password = default (string);
	private string pF_UserName = default (string);
	private string pF_Link = default (string);
	private string pF_GroupID = default (string);
	private DateTime pF_ExpirationDate = default (DateTime);
	private bool pF_Logged = default (bool);
	private DateTime pF_LastLoggedDate = default (DateTime);
	private string pF_TableName = default (string);
	private string pF_PrimaryKeyID = default (string);
	private string pF_AutorizeType = default (string);
	private string pF_CustomerID = default (string);


	/// <summary>
	/// Each column is copied only when it is not DBNull, otherwise the field keeps its default.
	/// Indexing a column the row lacks or casting a non-string value to string throws. Dates and
	/// the flag are parsed from their ToString text, so a value whose text DateTime.Parse or
	/// bool.Parse cannot read throws a FormatException.
	/// </summary>
	public dtVS_AccessTokens(DataRow Row) {
		if (Row[FName_ID] != DBNull.Value) { pF_ID = (string) Row[FName_ID]; }
		if (Row[FName_Email] != DBNull.Value) { pF_Email = (string) Row[FName_Email]; }
		if (Row[FName_Login] != DBNull.Value) { pF_Login = (string) Row[FName_Login]; }
		if (Row[FName_Password] != DBNull.Value) { pF_Password = (string) Row[FName_Password]; }
		if (Row[FName_UserName] != DBNull.Value) { pF_UserName = (string) Row[FName_UserName]; }
		if (Row[FName_Link] != DBNull.Value) { pF_Link = (string) Row[FName_Link]; }
		if (Row[FName_GroupID] != DBNull.Value) { pF_GroupID = (string) Row[FName_GroupID]; }
		if (Row[FName_ExpirationDate] != DBNull.Value) { pF_ExpirationDate = DateTime.Parse(Row[FName_ExpirationDate].ToString()); }
		if (Row[FName_Logged] != DBNull.Value) { pF_Logged = bool.Parse(Row[FName_Logged].ToString()); }
		if (Row[FName_LastLoggedDate] != DBNull.Value) { pF_LastLoggedDate = DateTime.Parse(Row[FName_LastLoggedDate].ToString()); }
		if (Row[FName_TableName] != DBNull.Value) { pF_TableName = (string) Row[FName_TableName]; }
		if (Row[FName_PrimaryKeyID] != DBNull.Value) { pF_PrimaryKeyID = (string) Row[FName_PrimaryKeyID]; }
		if (Row[FName_AutorizeType] != DBNull.Value) { pF_AutorizeType = (string) Row[FName_AutorizeType]; }
		if (Row[FName_CustomerID] != DBNull.Value) { pF_CustomerID = (string) Row[FName_CustomerID]; }
	}

	/// <summary>
	/// Needed by the object initializers in DB_Update, which set every property after construction.
	/// </summary>
	public dtVS_AccessTokens() {
	}


	/// <summary>
	/// The properties below only get and set their backing fields, with no checks or conversion.
	/// </summary>
	public string F_ID {
		get {
			return pF_ID;
		}
		set {
			pF_ID = value;
		}
	}//F_ID
	public string F_Email {
		get {
			return pF_Email;
		}
		set {
			pF_Email = value;
		}
	}//F_Email
	public string F_Login {
		get {
			return pF_Login;
		}
		set {
			pF_Login = value;
		}
	}//F_Login
	public string F_Password {
		get {
			return pF_Password;
		}
		set {
			pF_Password = value;
		}
	}//F_Password
	public string F_UserName {
		get {
			return pF_UserName;
		}
		set {
			pF_UserName = value;
		}
	}//F_UserName
	public string F_Link {
		get {
			return pF_Link;
		}
		set {
			pF_Link = value;
		}
	}//F_Link
	public string F_GroupID {
		get {
			return pF_GroupID;
		}
		set {
			pF_GroupID = value;
		}
	}//F_GroupID
	public DateTime F_ExpirationDate {
		get {
			return pF_ExpirationDate;
		}
		set {
			pF_ExpirationDate = value;
		}
	}//F_ExpirationDate
	public bool F_Logged {
		get {
			return pF_Logged;
		}
		set {
			pF_Logged = value;
		}
	}//F_Logged
	public DateTime F_LastLoggedDate {
		get {
			return pF_LastLoggedDate;
		}
		set {
			pF_LastLoggedDate = value;
		}
	}//F_LastLoggedDate
	public string F_TableName {
		get {
			return pF_TableName;
		}
		set {
			pF_TableName = value;
		}
	}//F_TableName
	public string F_PrimaryKeyID {
		get {
			return pF_PrimaryKeyID;
		}
		set {
			pF_PrimaryKeyID = value;
		}
	}//F_PrimaryKeyID
	public string F_AutorizeType {
		get {
			return pF_AutorizeType;
		}
		set {
			pF_AutorizeType = value;
		}
	}//F_AutorizeType
	public string F_CustomerID {
		get {
			return pF_CustomerID;
		}
		set {
			pF_CustomerID = value;
		}
	}//F_CustomerID


	/// <summary>
	/// Saves one record through VS_AccessTokens_Update and returns a new object holding the
	/// arguments plus the ID that comes back from the procedure.
	/// </summary>
	public static dtVS_AccessTokens DB_Update(
		string _ID,
		string _Email,
		string _Login,
		string _Password,
		string _UserName,
		string _Link,
		string _GroupID,
		DateTime _ExpirationDate,
		bool _Logged,
		DateTime _LastLoggedDate,
		string _TableName,
		string _PrimaryKeyID,
		string _AutorizeType,
		string _CustomerID
	) {
		// @ID is InputOutput with a 50-character string size, so the procedure can return a new or
		// changed ID. Null strings and DateTime.MinValue dates become DBNull. For example, an
		// object whose ExpirationDate was never set holds MinValue and so writes NULL to that
		// column. @Logged is always sent as its bool value, since false cannot be told apart from
		// unset.
		System.Data.SqlClient.SqlParameter[] _Parameters = {
				(new System.Data.SqlClient.SqlParameter {
					ParameterName = "@ID",
					Value = _ID,
					Direction = ParameterDirection.InputOutput,
					DbType = DbType.String,
					Size = 50
				}),
				new System.Data.SqlClient.SqlParameter("@Email", _Email == null ? System.DBNull.Value : ((object) _Email)),
				new System.Data.SqlClient.SqlParameter("@Login", _Login == null ? System.DBNull.Value : ((object) _Login)),
				new System.Data.SqlClient.SqlParameter("@Password", _Password == null ? System.DBNull.Value : ((object) _Password)),
				new System.Data.SqlClient.SqlParameter("@UserName", _UserName == null ? System.DBNull.Value : ((object) _UserName)),
				new System.Data.SqlClient.SqlParameter("@Link", _Link == null ? System.DBNull.Value : ((object) _Link)),
				new System.Data.SqlClient.SqlParameter("@GroupID", _GroupID == null ? System.DBNull.Value : ((object) _GroupID)),
				new System.Data.SqlClient.SqlParameter("@ExpirationDate", _ExpirationDate == DateTime.MinValue ? System.DBNull.Value : ((object) _ExpirationDate)),
				new System.Data.SqlClient.SqlParameter("@Logged", _Logged),
				new System.Data.SqlClient.SqlParameter("@LastLoggedDate", _LastLoggedDate == DateTime.MinValue ? System.DBNull.Value : ((object) _LastLoggedDate)),
				new System.Data.SqlClient.SqlParameter("@TableName", _TableName == null ? System.DBNull.Value : ((object) _TableName)),
				new System.Data.SqlClient.SqlParameter("@PrimaryKeyID", _PrimaryKeyID == null ? System.DBNull.Value : ((object) _PrimaryKeyID)),
				new System.Data.SqlClient.SqlParameter("@AutorizeType", _AutorizeType == null ? System.DBNull.Value : ((object) _AutorizeType)),
				new System.Data.SqlClient.SqlParameter("@CustomerID", _CustomerID == null ? System.DBNull.Value : ((object) _CustomerID))
			};
		System.Data.SqlClient.SqlParameter[] Parameters = _Parameters;
        // The returned collection is read below for the output value of @ID.
        System.Data.SqlClient.SqlParameterCollection ParametersOut = DataReader.MSSQL_DB_Update("VS_AccessTokens_Update", Parameters);
		// Only F_ID comes from the database. Every other property is copied from the arguments, so
		// values the procedure changes or fills in are not reflected here.
		return new dtVS_AccessTokens{F_ID = (string) ParametersOut["@ID"].Value, F_Email = _Email, F_Login = _Login, F_Password = _Password, F_UserName = _UserName, F_Link = _Link, F_GroupID = _GroupID, F_ExpirationDate = _ExpirationDate, F_Logged = _Logged, F_LastLoggedDate = _LastLoggedDate, F_TableName = _TableName, F_PrimaryKeyID = _PrimaryKeyID, F_AutorizeType = _AutorizeType, F_CustomerID = _CustomerID};
	}

	/// <summary>
	/// Saves the current property values but does not change this instance. The caller must use the
	/// returned object to see an ID assigned by the procedure.
	/// </summary>
	public dtVS_AccessTokens DB_Update() {
		return DB_Update(F_ID, F_Email, F_Login, F_Password, F_UserName, F_Link, F_GroupID, F_ExpirationDate, F_Logged, F_LastLoggedDate, F_TableName, F_PrimaryKeyID, F_AutorizeType, F_CustomerID);
	}

	/// <summary>
	/// Removes by ID only, with no result and no check that a row existed.
	/// </summary>
	public static void DB_Remove(
		string _ID
	) {
		System.Data.SqlClient.SqlParameter[] _Parameters = {
				new System.Data.SqlClient.SqlParameter("@ID", _ID)
			};
		System.Data.SqlClient.SqlParameter[] Parameters = _Parameters;
        DataReader.MSSQL_DB_Remove("VS_AccessTokens_Remove", Parameters);
	}

	public static dtVS_AccessTokens DB_GetByID(
		string _ID
	) {
		System.Data.SqlClient.SqlParameter[] _Parameters = {
				new System.Data.SqlClient.SqlParameter("@ID", _ID)
			};
		System.Data.SqlClient.SqlParameter[] Parameters = _Parameters;
        // The helper receives the target type and the procedure name, and its result is cast to a
        // single instance.
        return (dtVS_AccessTokens) DataReader.MSSQL_DB_GetRow(typeof(dtVS_AccessTokens), "VS_AccessTokens_GetByID", Parameters);
	}

	/// <summary>
	/// Runs VS_AccessTokens_Get with no parameters and casts the helper's result to an array of
	/// this type.
	/// </summary>
	public static dtVS_AccessTokens[] DB_Get() {
        return (dtVS_AccessTokens[]) DataReader.MSSQL_DB_Get(typeof(dtVS_AccessTokens), "VS_AccessTokens_Get");
	}

	/// <summary>
	/// Passes one parameter per column to VS_AccessTokens_Search and returns the matching rows as
	/// an array.
	/// </summary>
	public static dtVS_AccessTokens[] DB_Search(
		string _ID,
		string _Email,
		string _Login,
		string _Password,
		string _UserName,
		string _Link,
		string _GroupID,
		DateTime _ExpirationDate,
		bool _Logged,
		DateTime _LastLoggedDate,
		string _TableName,
		string _PrimaryKeyID,
		string _AutorizeType,
		string _CustomerID
	) {
		// Only the two dates are converted, with MinValue going out as DBNull. The string
		// arguments go into their parameters exactly as given, and @Logged is always sent as a
		// bool.
		System.Data.SqlClient.SqlParameter[] _Parameters = {
				new System.Data.SqlClient.SqlParameter("@ID", _ID),
				new System.Data.SqlClient.SqlParameter("@Email", _Email),
				new System.Data.SqlClient.SqlParameter("@Login", _Login),
				new System.Data.SqlClient.SqlParameter("@Password", _Password),
				new System.Data.SqlClient.SqlParameter("@UserName", _UserName),
				new System.Data.SqlClient.SqlParameter("@Link", _Link),
				new System.Data.SqlClient.SqlParameter("@GroupID", _GroupID),
				new System.Data.SqlClient.SqlParameter("@ExpirationDate", _ExpirationDate == DateTime.MinValue ? System.DBNull.Value : ((object) _ExpirationDate)),
				new System.Data.SqlClient.SqlParameter("@Logged", _Logged),
				new System.Data.SqlClient.SqlParameter("@LastLoggedDate", _LastLoggedDate == DateTime.MinValue ? System.DBNull.Value : ((object) _LastLoggedDate)),
				new System.Data.SqlClient.SqlParameter("@TableName", _TableName),
				new System.Data.SqlClient.SqlParameter("@PrimaryKeyID", _PrimaryKeyID),
				new System.Data.SqlClient.SqlParameter("@AutorizeType", _AutorizeType),
				new System.Data.SqlClient.SqlParameter("@CustomerID", _CustomerID)
			};
		System.Data.SqlClient.SqlParameter[] Parameters = _Parameters;
        return (dtVS_AccessTokens[]) DataReader.MSSQL_DB_Get(typeof(dtVS_AccessTokens), "VS_AccessTokens_Search", Parameters);
	}

	/// <summary>
	/// Calls VS_AccessTokens_SendPass and returns the user ID set by the procedure, with the sent
	/// flag returned through _Sended.
	/// </summary>
	public static string DB_AccessTokens_SendPass(
		string _ID,
		string _AppCode,
		string _UserID,
		out bool _Sended
	) {
		// @UserID and @Sended start as DBNull and are InputOutput so the procedure can fill them.
		// @UserID allows up to 50 characters. Only @ID and @AppCode carry caller input.
		System.Data.SqlClient.SqlParameter[] _Parameters = {
				(new System.Data.SqlClient.SqlParameter {
					ParameterName = "@UserID",
					Value = System.DBNull.Value,
					Direction = ParameterDirection.InputOutput,
					DbType = DbType.String,
					Size = 50
				}),
				new System.Data.SqlClient.SqlParameter("@ID", _ID),
				new System.Data.SqlClient.SqlParameter("@AppCode", _AppCode),
				(new System.Data.SqlClient.SqlParameter {
					ParameterName = "@Sended",
					Value = System.DBNull.Value,
					Direction = ParameterDirection.InputOutput,
					DbType = DbType.Boolean
				})
			};
		System.Data.SqlClient.SqlParameter[] Parameters = _Parameters;
        System.Data.SqlClient.SqlParameterCollection ParametersOut = DataReader.MSSQL_DB_Update("VS_AccessTokens_SendPass", Parameters);
		// bool.Parse accepts only the text True or False in any letter case, so the procedure must
		// set @Sended to a non-NULL bit or this line throws.
		_Sended = bool.Parse(ParametersOut["@Sended"].Value.ToString());
		// The user ID is converted with ToString rather than cast, so any value type the procedure
		// returns comes back as text.
		return ParametersOut["@UserID"].Value.ToString();
	}


}//dtVS_AccessTokens
}
