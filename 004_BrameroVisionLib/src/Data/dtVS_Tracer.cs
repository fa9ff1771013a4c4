/*
 * Carries trace records, an int ID, a trace name, a user ID, a text myObject and a creation date,
 * between DataRow results and SQL parameters through DataReader. Alongside the update, remove,
 * fetch and search methods shaped like those of the other record types, DB_Add writes a record
 * from the three text values alone and returns nothing.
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
  #region class dtVS_Tracer
  public sealed class dtVS_Tracer
  {
    public const string FName_ID          = "ID";
    public const string FName_TraceName   = "TraceName";
    public const string FName_UserID      = "UserID";
    public const string FName_myObject    = "myObject";
    public const string FName_CREDATE     = "CREDATE";
    int pF_ID ;
    string pF_TraceName;
    string pF_UserID;
    string pF_myObject;
    DateTime pF_CREDATE;
    /// <summary>
    /// Text columns are cast directly and must hold strings; a DBNull column leaves its field at
    /// its default, with CREDATE at DateTime.MinValue.
    /// </summary>
    public dtVS_Tracer(DataRow Row)
    {
      if (Row[FName_ID] != DBNull.Value) { pF_ID = int.Parse(Row[FName_ID].ToString()); }
      if (Row[FName_TraceName] != DBNull.Value) { pF_TraceName = (string)Row[FName_TraceName]; }
      if (Row[FName_UserID] != DBNull.Value) { pF_UserID = (string)Row[FName_UserID]; }
      if (Row[FName_myObject] != DBNull.Value) { pF_myObject = (string)Row[FName_myObject]; }
      if (Row[FName_CREDATE] != DBNull.Value) { pF_CREDATE = DateTime.Parse(Row[FName_CREDATE].ToString()); }
    }
    public dtVS_Tracer()
    {
    }
    public int F_ID
    {
      get { return pF_ID; }
      set { pF_ID = value; }
    }
    public string F_TraceName
    {
      get { return pF_TraceName; }
      set { pF_TraceName = value; }
    }
    public string F_UserID
    {
      get { return pF_UserID; }
      set { pF_UserID = value; }
    }
    public string F_myObject
    {
      get { return pF_myObject; }
      set { pF_myObject = value; }
    }
    public DateTime F_CREDATE
    {
      get { return pF_CREDATE; }
      set { pF_CREDATE = value; }
    }
    public static dtVS_Tracer DB_Update(int _ID, string _TraceName, string _UserID, string _myObject, DateTime _CREDATE)
    {
      // @ID is the Int InputOutput parameter read back after the call; null strings go as DBNull,
      // and a CREDATE of DateTime.MinValue goes as NULL.
      SqlParameter[] oParams = new SqlParameter[]
      {
        new SqlParameter("@ID", SqlDbType.Int, 50) {Direction = ParameterDirection.InputOutput, Value = _ID}, 
        new SqlParameter("@TraceName", (object)_TraceName ?? DBNull.Value),
        new SqlParameter("@UserID", (object)_UserID ?? DBNull.Value),
        new SqlParameter("@myObject", (object)_myObject ?? DBNull.Value),
        new SqlParameter("@CREDATE", _CREDATE == DateTime.MinValue ? DBNull.Value : (object)_CREDATE)
      };
      var Params = oParams;
      var OutParams = DataReader.MSSQL_DB_Update("VS_Tracer_Update", Params);
      // Only F_ID comes from the call, and a DBNull output would make its int cast throw; the
      // other fields repeat the arguments.
      return new dtVS_Tracer()
      {
        F_ID  = (int)OutParams["@ID"].Value,
        F_TraceName  = _TraceName,
        F_UserID  = _UserID,
        F_myObject  = _myObject,
        F_CREDATE = _CREDATE
      };
    }
    /// <summary>
    /// The returned object is new; this instance keeps its old F_ID.
    /// </summary>
    public dtVS_Tracer DB_Update()
    {
      return DB_Update(F_ID, F_TraceName, F_UserID, F_myObject, F_CREDATE);
    }
		
    public static void DB_Remove(int _ID)
    {
      SqlParameter[] oParams = new SqlParameter[]
      {
        new SqlParameter("@ID", _ID)
      };
      DataReader.MSSQL_DB_Remove("VS_Tracer_Remove", oParams);
    }
    public static dtVS_Tracer DB_GetByID(int _ID)
    {
      SqlParameter[] oParams = new SqlParameter[]
      {
        new SqlParameter("@ID", _ID)
      };
      return (dtVS_Tracer)DataReader.MSSQL_DB_GetRow(typeof(dtVS_Tracer), "VS_Tracer_GetByID", oParams);
    }
    public static dtVS_Tracer[]  DB_Get()
    {
      return (dtVS_Tracer[])DataReader.MSSQL_DB_Get(typeof(dtVS_Tracer), "VS_Tracer_Get");
    }
    public static dtVS_Tracer[] DB_Search(int _ID, string _TraceName, string _UserID, string _myObject, DateTime _CREDATE)
    {
      // Strings are passed without DBNull conversion and the ID is always sent, so 0 goes as 0;
      // only a MinValue CREDATE becomes NULL.
      SqlParameter[] oParams = new SqlParameter[]
      {
        new SqlParameter("@ID", _ID),   
        new SqlParameter("@TraceName", _TraceName),
        new SqlParameter("@UserID", _UserID),
        new SqlParameter("@myObject", _myObject),
        new SqlParameter("@CREDATE", _CREDATE == DateTime.MinValue ? DBNull.Value : (object)_CREDATE)
      };
      return (dtVS_Tracer[])DataReader.MSSQL_DB_Get(typeof(dtVS_Tracer), "VS_Tracer_Search", oParams);
    }
    public static void DB_Add(string _TraceName, string _UserID, string _myObject)
    {
      // Sends only the name, user ID and myObject, each null mapped to DBNull, with no ID and no
      // date parameter; it goes through MSSQL_DB_Update under VS_Tracer_Add and its result is
      // discarded, so the caller gets no ID back.
      SqlParameter[] oParams = new SqlParameter[]
      {
        new SqlParameter("@TraceName", (object)_TraceName ?? DBNull.Value),
        new SqlParameter("@UserID", (object)_UserID ?? DBNull.Value),
        new SqlParameter("@myObject", (object)_myObject ?? DBNull.Value)
      };
      var Params = oParams;
      DataReader.MSSQL_DB_Update("VS_Tracer_Add", Params);
    }
  }
  #endregion
}
