/*
 * Carries request records, each an int ID, a QS string, a date and a userid, between DataRow
 * results and SQL parameters through DataReader, using the same read, write, remove, fetch and
 * search pattern as dtVS_RemoteScript but keyed by an int.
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
  #region class dtVS_Requests
  public sealed class dtVS_Requests
  {
    public const string FName_ID = "ID";
    public const string FName_QS = "QS";
    public const string FName_date = "date";
    public const string FName_userid = "userid";
    int pF_ID;
    string pF_QS;
    DateTime pF_date;
    string pF_userid;
    /// <summary>
    /// A DBNull column leaves its field at 0, null or DateTime.MinValue; the ID is parsed from
    /// text, so a value beyond the int range throws OverflowException.
    /// </summary>
    public dtVS_Requests(DataRow Row)
    {
      if (Row[FName_ID] != DBNull.Value) { pF_ID = int.Parse(Row[FName_ID].ToString()); }
      if (Row[FName_QS] != DBNull.Value) { pF_QS = (string)Row[FName_QS]; }
      if (Row[FName_date] != DBNull.Value) { pF_date = DateTime.Parse(Row[FName_date].ToString()); }
      if (Row[FName_userid] != DBNull.Value) { pF_userid = (string)Row[FName_userid]; }
    }
    public dtVS_Requests()
    {
    }
    public int F_ID
    {
      get { return pF_ID; }
      set { pF_ID = value; }
    }
    public string F_QS
    {
      get { return pF_QS; }
      set { pF_QS = value; }
    }
    public DateTime F_date
    {
      get { return pF_date; }
      set { pF_date = value; }
    }
    public string F_userid
    {
      get { return pF_userid; }
      set { pF_userid = value; }
    }
    public static dtVS_Requests DB_Update(int _ID, string _QS, DateTime _date, string _userid)
    {
      // @ID is an Int InputOutput parameter read back after the call; a null QS or userid is sent
      // as DBNull, and a date of DateTime.MinValue, the value left by a DBNull read, is sent as
      // NULL.
      SqlParameter[] oParams = new SqlParameter[]
      {
        new SqlParameter("@ID", SqlDbType.Int, 50) {Direction = ParameterDirection.InputOutput, Value = _ID}, 
        new SqlParameter("@QS", (object)_QS ?? DBNull.Value),
        new SqlParameter("@date", _date == DateTime.MinValue ? DBNull.Value : (object)_date), 
        new SqlParameter("@userid", (object)_userid ?? DBNull.Value)
      };
      var Params = oParams;
      var OutParams = DataReader.MSSQL_DB_Update("VS_Requests_Update", Params);
      // The ID is cast to int from the output, so a DBNull output throws InvalidCastException; the
      // other fields are copied from the arguments.
      return new dtVS_Requests()
      {
        F_ID  = (int)OutParams["@ID"].Value,
        F_QS  = _QS,
        F_date  = _date,
        F_userid = _userid
      };
    }
    /// <summary>
    /// Saves the current properties and returns a new object; this instance's F_ID is left
    /// unchanged.
    /// </summary>
    public dtVS_Requests DB_Update()
    {
      return DB_Update(F_ID, F_QS, F_date, F_userid);
    }
		
    public static void DB_Remove(int _ID)
    {
      SqlParameter[] oParams = new SqlParameter[]
      {
        new SqlParameter("@ID", _ID)
      };
      DataReader.MSSQL_DB_Remove("VS_Requests_Remove", oParams);
    }
    public static dtVS_Requests DB_GetByID(int _ID)
    {
      SqlParameter[] oParams = new SqlParameter[]
      {
        new SqlParameter("@ID", _ID)
      };
      return (dtVS_Requests)DataReader.MSSQL_DB_GetRow(typeof(dtVS_Requests), "VS_Requests_GetByID", oParams);
    }
    public static dtVS_Requests[]  DB_Get()
    {
      return (dtVS_Requests[])DataReader.MSSQL_DB_Get(typeof(dtVS_Requests), "VS_Requests_Get");
    }
    public static dtVS_Requests[] DB_Search(int _ID, string _QS, DateTime _date, string _userid)
    {
      // Only the date gets a NULL mapping; the ID always goes as an int, so 0 is sent as 0, and
      // strings are sent as given.
      SqlParameter[] oParams = new SqlParameter[]
      {
        new SqlParameter("@ID", _ID),   
        new SqlParameter("@QS", _QS),
        new SqlParameter("@date", _date == DateTime.MinValue ? DBNull.Value : (object)_date), 
        new SqlParameter("@userid", _userid)
      };
      return (dtVS_Requests[])DataReader.MSSQL_DB_Get(typeof(dtVS_Requests), "VS_Requests_Search", oParams);
    }
  }
  #endregion
}
