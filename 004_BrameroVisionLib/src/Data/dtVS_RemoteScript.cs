/*
 * Carries one remote-script record between ADO.NET rows and SQL Server calls made through
 * DataReader. Reading goes through the DataRow constructor, which copies each non-null column
 * named by the FName_ constants into a private field behind a matching F_ property. Writing goes
 * the other way: DB_Update turns each value into a SqlParameter named after its column, sending
 * null strings and DateTime.MinValue as DBNull, and builds a fresh instance from the arguments
 * plus the ID read back from the call. The remaining static methods remove, fetch or search
 * records by handing a command name and parameters to DataReader.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using Bramero.Base.Data;
using Bramero.Base.DataTypes;
using Bramero.Base.Web;

namespace Bramero.Vision.Lib.Data
{
  #region class dtVS_RemoteScript
  public sealed class dtVS_RemoteScript
  {
    /// <summary>
    /// Column names read by the DataRow constructor; the SQL parameters repeat the same names with
    /// an @ prefix as separate literals, so renaming a column means changing both places.
    /// </summary>
    public const string FName_ID                  = "ID";
    public const string FName_Code                = "Code";
    public const string FName_ScriptCode          = "ScriptCode";
    public const string FName_ScriptBody          = "ScriptBody";
    public const string FName_CREDATE             = "CREDATE";
    public const string FName_CREUSER             = "CREUSER";
    public const string FName_UPDDATE             = "UPDDATE";
    public const string FName_UPDUSER             = "UPDUSER";
    public const string FName_RSTATUS             = "RSTATUS";
    public const string FName_IsActive            = "IsActive";
    public const string FName_type                = "type";
    public const string FName_MultiRowInput       = "MultiRowInput";
    public const string FName_MultiRowOutput      = "MultiRowOutput";
    public const string FName_Namespace           = "Namespace";
    public const string FName_Description         = "Description";
    public const string FName_SkipInHistory       = "SkipInHistory";
    public const string FName_SkipInWebDataLog    = "SkipInWebDataLog";
    /// <summary>
    /// Backing fields start at their type defaults, and a DBNull column leaves its field at null,
    /// DateTime.MinValue, 0 or false, so after reading, a missing value and a real default look the
    /// same.
    /// </summary>
    string pF_ID;
    string pF_Code;
    string pF_ScriptCode;
    string pF_ScriptBody;
    DateTime pF_CREDATE;
    string pF_CREUSER;
    DateTime pF_UPDDATE;
    string pF_UPDUSER;
    int pF_RSTATUS;
    bool pF_IsActive;
    string pF_type;
    bool pF_MultiRowInput;
    bool pF_MultiRowOutput;
    string pF_Namespace;
    string pF_Description;
    bool pF_SkipInHistory;
    bool pF_SkipInWebDataLog;
    /// <summary>
    /// Each column is looked up by name, so a row lacking any of these columns makes the DataRow
    /// indexer throw ArgumentException part way through.
    /// </summary>
    public dtVS_RemoteScript(DataRow Row)
    {
      // Text columns are cast directly, so the column must hold a string; any other stored type
      // throws InvalidCastException.
      if (Row[FName_ID] != DBNull.Value) { pF_ID = (string)Row[FName_ID]; }
      if (Row[FName_Code] != DBNull.Value) { pF_Code = (string)Row[FName_Code]; }
      if (Row[FName_ScriptCode] != DBNull.Value) { pF_ScriptCode = (string)Row[FName_ScriptCode]; }
      if (Row[FName_ScriptBody] != DBNull.Value) { pF_ScriptBody = (string)Row[FName_ScriptBody]; }
      // Dates go through ToString and DateTime.Parse, a round trip through the current culture's
      // general format, which prints no fractions of a second: 10:15:30.250 is read back as
      // 10:15:30.
      if (Row[FName_CREDATE] != DBNull.Value) { pF_CREDATE = DateTime.Parse(Row[FName_CREDATE].ToString()); }
      if (Row[FName_CREUSER] != DBNull.Value) { pF_CREUSER = (string)Row[FName_CREUSER]; }
      if (Row[FName_UPDDATE] != DBNull.Value) { pF_UPDDATE = DateTime.Parse(Row[FName_UPDDATE].ToString()); }
      if (Row[FName_UPDUSER] != DBNull.Value) { pF_UPDUSER = (string)Row[FName_UPDUSER]; }
      // Parsed from its text form, so a value outside the int range throws OverflowException and
      // non-numeric text throws FormatException.
      if (Row[FName_RSTATUS] != DBNull.Value) { pF_RSTATUS = int.Parse(Row[FName_RSTATUS].ToString()); }
      // bool.Parse accepts only True or False text, ignoring case and surrounding spaces; a
      // Boolean column value prints that text, whereas a numeric column holding 1 would throw
      // FormatException.
      if (Row[FName_IsActive] != DBNull.Value) { pF_IsActive = bool.Parse(Row[FName_IsActive].ToString()); }
      if (Row[FName_type] != DBNull.Value) { pF_type = (string)Row[FName_type]; }
      if (Row[FName_MultiRowInput] != DBNull.Value) { pF_MultiRowInput = bool.Parse(Row[FName_MultiRowInput].ToString()); }
      if (Row[FName_MultiRowOutput] != DBNull.Value) { pF_MultiRowOutput = bool.Parse(Row[FName_MultiRowOutput].ToString()); }
      if (Row[FName_Namespace] != DBNull.Value) { pF_Namespace = (string)Row[FName_Namespace]; }
      if (Row[FName_Description] != DBNull.Value) { pF_Description = (string)Row[FName_Description]; }
      if (Row[FName_SkipInHistory] != DBNull.Value) { pF_SkipInHistory = bool.Parse(Row[FName_SkipInHistory].ToString()); }
      if (Row[FName_SkipInWebDataLog] != DBNull.Value) { pF_SkipInWebDataLog = bool.Parse(Row[FName_SkipInWebDataLog].ToString()); }
    }
    /// <summary>
    /// Empty instance for filling through the F_ properties before calling the instance DB_Update;
    /// the static DB_Update also uses it to build its result.
    /// </summary>
    public dtVS_RemoteScript()
    {
    }
    public string F_ID
    {
      get { return pF_ID; }
      set { pF_ID = value; }
    }
    public string F_Code
    {
      get { return pF_Code; }
      set { pF_Code = value; }
    }
    public string F_ScriptCode
    {
      get { return pF_ScriptCode; }
      set { pF_ScriptCode = value; }
    }
    public string F_ScriptBody
    {
      get { return pF_ScriptBody; }
      set { pF_ScriptBody = value; }
    }
    public DateTime F_CREDATE
    {
      get { return pF_CREDATE; }
      set { pF_CREDATE = value; }
    }
    public string F_CREUSER
    {
      get { return pF_CREUSER; }
      set { pF_CREUSER = value; }
    }
    public DateTime F_UPDDATE
    {
      get { return pF_UPDDATE; }
      set { pF_UPDDATE = value; }
    }
    public string F_UPDUSER
    {
      get { return pF_UPDUSER; }
      set { pF_UPDUSER = value; }
    }
    public int F_RSTATUS
    {
      get { return pF_RSTATUS; }
      set { pF_RSTATUS = value; }
    }
    public bool F_IsActive
    {
      get { return pF_IsActive; }
      set { pF_IsActive = value; }
    }
    public string F_type
    {
      get { return pF_type; }
      set { pF_type = value; }
    }
    public bool F_MultiRowInput
    {
      get { return pF_MultiRowInput; }
      set { pF_MultiRowInput = value; }
    }
    public bool F_MultiRowOutput
    {
      get { return pF_MultiRowOutput; }
      set { pF_MultiRowOutput = value; }
    }
    public string F_Namespace
    {
      get { return pF_Namespace; }
      set { pF_Namespace = value; }
    }
    public string F_Description
    {
      get { return pF_Description; }
      set { pF_Description = value; }
    }
    public bool F_SkipInHistory
    {
      get { return pF_SkipInHistory; }
      set { pF_SkipInHistory = value; }
    }
    public bool F_SkipInWebDataLog
    {
      get { return pF_SkipInWebDataLog; }
      set { pF_SkipInWebDataLog = value; }
    }
    /// <summary>
    /// Writes one record through the VS_RemoteScript_Update call and returns a new instance rather
    /// than changing any existing one.
    /// </summary>
    public static dtVS_RemoteScript DB_Update(string _ID, string _Code, string _ScriptCode, string _ScriptBody, DateTime _CREDATE, string _CREUSER, DateTime _UPDDATE, string _UPDUSER, int _RSTATUS, bool _IsActive, string _type, bool _MultiRowInput, bool _MultiRowOutput, string _Namespace, string _Description, bool _SkipInHistory, bool _SkipInWebDataLog)
    {
      // @ID is the only InputOutput parameter, an NVarChar of size 50, so its value after the call
      // can be read back. Null strings become DBNull because a SqlParameter whose value is null
      // counts as not supplied. DateTime.MinValue means no date and goes as NULL; it is also what
      // the constructor leaves for a DBNull date, so a row read with a null CREDATE writes back as
      // NULL. Ints and bools have no null marker: a row read with NULL RSTATUS holds 0 and writes
      // back 0.
      SqlParameter[] oParams = new SqlParameter[]
      {
        new SqlParameter("@ID", SqlDbType.NVarChar, 50) {Direction = ParameterDirection.InputOutput, Value = _ID}, 
        new SqlParameter("@Code", (object)_Code ?? DBNull.Value),
        new SqlParameter("@ScriptCode", (object)_ScriptCode ?? DBNull.Value),
        new SqlParameter("@ScriptBody", (object)_ScriptBody ?? DBNull.Value),
        new SqlParameter("@CREDATE", _CREDATE == DateTime.MinValue ? DBNull.Value : (object)_CREDATE), 
        new SqlParameter("@CREUSER", (object)_CREUSER ?? DBNull.Value),
        new SqlParameter("@UPDDATE", _UPDDATE == DateTime.MinValue ? DBNull.Value : (object)_UPDDATE), 
        new SqlParameter("@UPDUSER", (object)_UPDUSER ?? DBNull.Value),
        new SqlParameter("@RSTATUS", _RSTATUS),
        new SqlParameter("@IsActive", _IsActive),
        new SqlParameter("@type", (object)_type ?? DBNull.Value),
        new SqlParameter("@MultiRowInput", _MultiRowInput),
        new SqlParameter("@MultiRowOutput", _MultiRowOutput),
        new SqlParameter("@Namespace", (object)_Namespace ?? DBNull.Value),
        new SqlParameter("@Description", (object)_Description ?? DBNull.Value),
        new SqlParameter("@SkipInHistory", _SkipInHistory),
        new SqlParameter("@SkipInWebDataLog", _SkipInWebDataLog)
      };
      var Params = oParams;
      var OutParams = DataReader.MSSQL_DB_Update("VS_RemoteScript_Update", Params);
      // Only F_ID comes from the call, cast to string, so a DBNull output throws
      // InvalidCastException; every other field is copied from the arguments, so the result does
      // not show any value the call may store differently.
      return new dtVS_RemoteScript()
      {
        F_ID  = (string)OutParams["@ID"].Value,
        F_Code  = _Code,
        F_ScriptCode = _ScriptCode,
        F_ScriptBody = _ScriptBody,
        F_CREDATE  = _CREDATE,
        F_CREUSER  = _CREUSER,
        F_UPDDATE  = _UPDDATE,
        F_UPDUSER  = _UPDUSER,
        F_RSTATUS  = _RSTATUS,
        F_IsActive  = _IsActive,
        F_type  = _type,
        F_MultiRowInput  = _MultiRowInput,
        F_MultiRowOutput = _MultiRowOutput,
        F_Namespace = _Namespace,
        F_Description  = _Description,
        F_SkipInHistory = _SkipInHistory,
        F_SkipInWebDataLog  = _SkipInWebDataLog
      };
    }
    /// <summary>
    /// Saves this instance's current property values; the result is a separate object, so this
    /// instance keeps its old F_ID and the caller must use the returned value to see the ID from
    /// the call.
    /// </summary>
    public dtVS_RemoteScript DB_Update()
    {
      return DB_Update(F_ID, F_Code, F_ScriptCode, F_ScriptBody, F_CREDATE, F_CREUSER, F_UPDDATE, F_UPDUSER, F_RSTATUS, F_IsActive, F_type, F_MultiRowInput, F_MultiRowOutput, F_Namespace, F_Description, F_SkipInHistory, F_SkipInWebDataLog);
    }
		
    /// <summary>
    /// Removes by ID alone; the ID is passed as given, without a DBNull conversion.
    /// </summary>
    public static void DB_Remove(string _ID)
    {
      SqlParameter[] oParams = new SqlParameter[]
      {
        new SqlParameter("@ID", _ID)
      };
      DataReader.MSSQL_DB_Remove("VS_RemoteScript_Remove", oParams);
    }
    /// <summary>
    /// Fetches one record through VS_RemoteScript_GetByID; building the object is left to
    /// DataReader.MSSQL_DB_GetRow, which is given this type, and its result is cast back to it.
    /// </summary>
    public static dtVS_RemoteScript DB_GetByID(string _ID)
    {
      SqlParameter[] oParams = new SqlParameter[]
      {
        new SqlParameter("@ID", _ID)
      };
      return (dtVS_RemoteScript)DataReader.MSSQL_DB_GetRow(typeof(dtVS_RemoteScript), "VS_RemoteScript_GetByID", oParams);
    }
    public static dtVS_RemoteScript[]  DB_Get()
    {
      return (dtVS_RemoteScript[])DataReader.MSSQL_DB_Get(typeof(dtVS_RemoteScript), "VS_RemoteScript_Get");
    }
    /// <summary>
    /// Takes a value for every column; how each one narrows the search is decided by
    /// VS_RemoteScript_Search, not here.
    /// </summary>
    public static dtVS_RemoteScript[] DB_Search(string _ID, string _Code, string _ScriptCode, string _ScriptBody, DateTime _CREDATE, string _CREUSER, DateTime _UPDDATE, string _UPDUSER, int _RSTATUS, bool _IsActive, string _type, bool _MultiRowInput, bool _MultiRowOutput, string _Namespace, string _Description, bool _SkipInHistory, bool _SkipInWebDataLog)
    {
      // Unlike DB_Update, strings here get no DBNull conversion; only the two dates map
      // DateTime.MinValue to NULL, while the int and bools are always sent with their values.
      SqlParameter[] oParams = new SqlParameter[]
      {
        new SqlParameter("@ID", _ID),   
        new SqlParameter("@Code", _Code),
        new SqlParameter("@ScriptCode", _ScriptCode),
        new SqlParameter("@ScriptBody", _ScriptBody),
        new SqlParameter("@CREDATE", _CREDATE == DateTime.MinValue ? DBNull.Value : (object)_CREDATE), 
        new SqlParameter("@CREUSER", _CREUSER),
        new SqlParameter("@UPDDATE", _UPDDATE == DateTime.MinValue ? DBNull.Value : (object)_UPDDATE), 
        new SqlParameter("@UPDUSER", _UPDUSER),
        new SqlParameter("@RSTATUS", _RSTATUS),
        new SqlParameter("@IsActive", _IsActive),
        new SqlParameter("@type", _type),
        new SqlParameter("@MultiRowInput", _MultiRowInput),
        new SqlParameter("@MultiRowOutput", _MultiRowOutput),
        new SqlParameter("@Namespace", _Namespace),
        new SqlParameter("@Description", _Description),
        new SqlParameter("@SkipInHistory", _SkipInHistory),
        new SqlParameter("@SkipInWebDataLog", _SkipInWebDataLog)
      };
      return (dtVS_RemoteScript[])DataReader.MSSQL_DB_Get(typeof(dtVS_RemoteScript), "VS_RemoteScript_Search", oParams);
    }
    /// <summary>
    /// Looks up one record by its Code value through VS_RemoteScript_GetByCode, built the same way
    /// as in DB_GetByID.
    /// </summary>
    public static dtVS_RemoteScript DB_GetByCode(string _Code)
    {
      SqlParameter[] oParams = new SqlParameter[]
      {
        new SqlParameter("@Code", _Code)
      };
      return (dtVS_RemoteScript)DataReader.MSSQL_DB_GetRow(typeof(dtVS_RemoteScript), "VS_RemoteScript_GetByCode", oParams);
    }
  }
  #endregion
}
