/*
 * Maps one row of the VS_PayTran_LOG data to an object and runs that data's stored procedures
 * through DataReader. An instance is filled either from a DataRow whose columns are named by the
 * FName constants, or through its property setters. The static methods turn values into
 * SqlParameters and call the update, remove, get-by-key, get-all, search and add procedures. The
 * instance DB_Update sends the current property values to the static overload and returns a new
 * object instead of changing this one. Unset fields keep their type defaults, and DB_Update sends
 * default dates to the database as NULL.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Bramero.Base.Data;
namespace Bramero.Vision.Lib.Data{
  /// <summary>
  /// Plain data holder: every column has a private field and a public property with no validation
  /// or change tracking, so any value can be set in any order before a database call.
  /// </summary>
  public sealed class dtVS_PayTran_LOG{
    /// <summary>
    /// Copies each column that is not DBNull into its field, so a NULL column leaves that field at
    /// its default: null for strings, DateTime.MinValue for dates, false, 0 or 0m. Every named
    /// column must exist in the row, because the DataRow indexer throws for an unknown column name.
    /// String columns are cast directly, so a column of another type throws InvalidCastException
    /// rather than being converted.
    /// </summary>
    public dtVS_PayTran_LOG(DataRow Row){
      if (Row[FName_ID_LOG]!=System.DBNull.Value) pF_ID_LOG=(string)Row[FName_ID_LOG];
      if (Row[FName_ID]!=System.DBNull.Value) pF_ID=(string)Row[FName_ID];
      if (Row[FName_ProfileID]!=System.DBNull.Value) pF_ProfileID=(string)Row[FName_ProfileID];
      if (Row[FName_TranID]!=System.DBNull.Value) pF_TranID=(string)Row[FName_TranID];
      if (Row[FName_OrderID]!=System.DBNull.Value) pF_OrderID=(string)Row[FName_OrderID];
      if (Row[FName_TranStatus1]!=System.DBNull.Value) pF_TranStatus1=(string)Row[FName_TranStatus1];
      if (Row[FName_TranStatus2]!=System.DBNull.Value) pF_TranStatus2=(string)Row[FName_TranStatus2];
      if (Row[FName_Status]!=System.DBNull.Value) pF_Status=(string)Row[FName_Status];
      if (Row[FName_DocID]!=System.DBNull.Value) pF_DocID=(string)Row[FName_DocID];
      if (Row[FName_DocItemID]!=System.DBNull.Value) pF_DocItemID=(string)Row[FName_DocItemID];
      if (Row[FName_CREUSER]!=System.DBNull.Value) pF_CREUSER=(string)Row[FName_CREUSER];
      // Dates go through their text form and DateTime.Parse under the current culture, so the
      // formatting and parsing must use the same culture settings for the value to come back
      // unchanged.
      if (Row[FName_CREDATE]!=System.DBNull.Value) pF_CREDATE=DateTime.Parse(Row[FName_CREDATE].ToString());
      if (Row[FName_UPDUSER]!=System.DBNull.Value) pF_UPDUSER=(string)Row[FName_UPDUSER];
      if (Row[FName_UPDDATE]!=System.DBNull.Value) pF_UPDDATE=DateTime.Parse(Row[FName_UPDDATE].ToString());
      if (Row[FName_LastCheckDate]!=System.DBNull.Value) pF_LastCheckDate=DateTime.Parse(Row[FName_LastCheckDate].ToString());
      // bool.Parse accepts only "True" or "False" (case-insensitive), which is what a boolean
      // column's ToString gives. A column that holds 1 or 0 as a number gives "1" and throws
      // FormatException.
      if (Row[FName_Complete]!=System.DBNull.Value) pF_Complete=bool.Parse(Row[FName_Complete].ToString());
      if (Row[FName_CREUSER_LOG]!=System.DBNull.Value) pF_CREUSER_LOG=(string)Row[FName_CREUSER_LOG];
      if (Row[FName_CREDATE_LOG]!=System.DBNull.Value) pF_CREDATE_LOG=DateTime.Parse(Row[FName_CREDATE_LOG].ToString());
      if (Row[FName_DESC_LOG]!=System.DBNull.Value) pF_DESC_LOG=(string)Row[FName_DESC_LOG];
      // Parsed from text, so a stored value outside the int range throws OverflowException instead
      // of being truncated.
      if (Row[FName_ErrorCount]!=System.DBNull.Value) pF_ErrorCount=int.Parse(Row[FName_ErrorCount].ToString());
      if (Row[FName_ErrorMessage]!=System.DBNull.Value) pF_ErrorMessage=(string)Row[FName_ErrorMessage];
      if (Row[FName_TranDesc]!=System.DBNull.Value) pF_TranDesc=(string)Row[FName_TranDesc];
      // Amounts are also parsed from their text form. For example, a stored 12.50 becomes "12.50"
      // and then 12.50m when the current culture uses '.' as the decimal separator.
      if (Row[FName_Amount]!=System.DBNull.Value) pF_Amount=decimal.Parse(Row[FName_Amount].ToString());
      if (Row[FName_Currency]!=System.DBNull.Value) pF_Currency=(string)Row[FName_Currency];
      if (Row[FName_AmountPaid]!=System.DBNull.Value) pF_AmountPaid=decimal.Parse(Row[FName_AmountPaid].ToString());
      if (Row[FName_CurrencyPaid]!=System.DBNull.Value) pF_CurrencyPaid=(string)Row[FName_CurrencyPaid];
      if (Row[FName_TranControl]!=System.DBNull.Value) pF_TranControl=(string)Row[FName_TranControl];
    }
    /// <summary>
    /// Leaves every field at its default; the static DB_Update fills a new object through this
    /// constructor and property initializers.
    /// </summary>
    public dtVS_PayTran_LOG(){
    }
    /// <summary>
    /// Column names read by the DataRow constructor; the stored-procedure parameter names in the
    /// methods below are written out separately as "@" plus the same text, so renaming a column
    /// means changing both places.
    /// </summary>
    public const string FName_ID_LOG="ID_LOG";
    public const string FName_ID="ID";
    public const string FName_ProfileID="ProfileID";
    public const string FName_TranID="TranID";
    public const string FName_OrderID="OrderID";
    public const string FName_TranStatus1="TranStatus1";
    public const string FName_TranStatus2="TranStatus2";
    public const string FName_Status="Status";
    public const string FName_DocID="DocID";
    public const string FName_DocItemID="DocItemID";
    public const string FName_CREUSER="CREUSER";
    public const string FName_CREDATE="CREDATE";
    public const string FName_UPDUSER="UPDUSER";
    public const string FName_UPDDATE="UPDDATE";
    public const string FName_LastCheckDate="LastCheckDate";
    public const string FName_Complete="Complete";
    public const string FName_CREUSER_LOG="CREUSER_LOG";
    public const string FName_CREDATE_LOG="CREDATE_LOG";
    public const string FName_DESC_LOG="DESC_LOG";
    public const string FName_ErrorCount="ErrorCount";
    public const string FName_ErrorMessage="ErrorMessage";
    public const string FName_TranDesc="TranDesc";
    public const string FName_Amount="Amount";
    public const string FName_Currency="Currency";
    public const string FName_AmountPaid="AmountPaid";
    public const string FName_CurrencyPaid="CurrencyPaid";
    public const string FName_TranControl="TranControl";
    /// <summary>
    /// Backing fields; their defaults double as "no value": DB_Update sends a DateTime.MinValue
    /// date or a null string as SQL NULL.
    /// </summary>
    private string pF_ID_LOG;
    private string pF_ID;
    private string pF_ProfileID;
    private string pF_TranID;
    private string pF_OrderID;
    private string pF_TranStatus1;
    private string pF_TranStatus2;
    private string pF_Status;
    private string pF_DocID;
    private string pF_DocItemID;
    private string pF_CREUSER;
    private DateTime pF_CREDATE;
    private string pF_UPDUSER;
    private DateTime pF_UPDDATE;
    private DateTime pF_LastCheckDate;
    private bool pF_Complete;
    private string pF_CREUSER_LOG;
    private DateTime pF_CREDATE_LOG;
    private string pF_DESC_LOG;
    private int pF_ErrorCount;
    private string pF_ErrorMessage;
    private string pF_TranDesc;
    private decimal pF_Amount;
    private string pF_Currency;
    private decimal pF_AmountPaid;
    private string pF_CurrencyPaid;
    private string pF_TranControl;
    /// <summary>
    /// Each property reads and writes its field directly, with no check or conversion.
    /// </summary>
    public string F_ID_LOG{
      get{
        return pF_ID_LOG;
      }
      set{
        pF_ID_LOG=value;
      }
    }
    public string F_ID{
      get{
        return pF_ID;
      }
      set{
        pF_ID=value;
      }
    }
    public string F_ProfileID{
      get{
        return pF_ProfileID;
      }
      set{
        pF_ProfileID=value;
      }
    }
    public string F_TranID{
      get{
        return pF_TranID;
      }
      set{
        pF_TranID=value;
      }
    }
    public string F_OrderID{
      get{
        return pF_OrderID;
      }
      set{
        pF_OrderID=value;
      }
    }
    public string F_TranStatus1{
      get{
        return pF_TranStatus1;
      }
      set{
        pF_TranStatus1=value;
      }
    }
    public string F_TranStatus2{
      get{
        return pF_TranStatus2;
      }
      set{
        pF_TranStatus2=value;
      }
    }
    public string F_Status{
      get{
        return pF_Status;
      }
      set{
        pF_Status=value;
      }
    }
    public string F_DocID{
      get{
        return pF_DocID;
      }
      set{
        pF_DocID=value;
      }
    }
    public string F_DocItemID{
      get{
        return pF_DocItemID;
      }
      set{
        pF_DocItemID=value;
      }
    }
    public string F_CREUSER{
      get{
        return pF_CREUSER;
      }
      set{
        pF_CREUSER=value;
      }
    }
    public DateTime F_CREDATE{
      get{
        return pF_CREDATE;
      }
      set{
        pF_CREDATE=value;
      }
    }
    public string F_UPDUSER{
      get{
        return pF_UPDUSER;
      }
      set{
        pF_UPDUSER=value;
      }
    }
    public DateTime F_UPDDATE{
      get{
        return pF_UPDDATE;
      }
      set{
        pF_UPDDATE=value;
      }
    }
    public DateTime F_LastCheckDate{
      get{
        return pF_LastCheckDate;
      }
      set{
        pF_LastCheckDate=value;
      }
    }
    public bool F_Complete{
      get{
        return pF_Complete;
      }
      set{
        pF_Complete=value;
      }
    }
    public string F_CREUSER_LOG{
      get{
        return pF_CREUSER_LOG;
      }
      set{
        pF_CREUSER_LOG=value;
      }
    }
    public DateTime F_CREDATE_LOG{
      get{
        return pF_CREDATE_LOG;
      }
      set{
        pF_CREDATE_LOG=value;
      }
    }
    public string F_DESC_LOG{
      get{
        return pF_DESC_LOG;
      }
      set{
        pF_DESC_LOG=value;
      }
    }
    public int F_ErrorCount{
      get{
        return pF_ErrorCount;
      }
      set{
        pF_ErrorCount=value;
      }
    }
    public string F_ErrorMessage{
      get{
        return pF_ErrorMessage;
      }
      set{
        pF_ErrorMessage=value;
      }
    }
    public string F_TranDesc{
      get{
        return pF_TranDesc;
      }
      set{
        pF_TranDesc=value;
      }
    }
    public decimal F_Amount{
      get{
        return pF_Amount;
      }
      set{
        pF_Amount=value;
      }
    }
    public string F_Currency{
      get{
        return pF_Currency;
      }
      set{
        pF_Currency=value;
      }
    }
    public decimal F_AmountPaid{
      get{
        return pF_AmountPaid;
      }
      set{
        pF_AmountPaid=value;
      }
    }
    public string F_CurrencyPaid{
      get{
        return pF_CurrencyPaid;
      }
      set{
        pF_CurrencyPaid=value;
      }
    }
    public string F_TranControl{
      get{
        return pF_TranControl;
      }
      set{
        pF_TranControl=value;
      }
    }
    public static dtVS_PayTran_LOG DB_Update(string _ID_LOG,string _ID,string _ProfileID,string _TranID,string _OrderID,string _TranStatus1,string _TranStatus2,string _Status,string _DocID,string _DocItemID,string _CREUSER,DateTime _CREDATE,string _UPDUSER,DateTime _UPDDATE,DateTime _LastCheckDate,bool _Complete,string _CREUSER_LOG,DateTime _CREDATE_LOG,string _DESC_LOG,int _ErrorCount,string _ErrorMessage,string _TranDesc,decimal _Amount,string _Currency,decimal _AmountPaid,string _CurrencyPaid,string _TranControl){
      SqlParameter _PID_LOG=new SqlParameter();
      _PID_LOG.ParameterName="@ID_LOG";
      _PID_LOG.Value=_ID_LOG;
      // InputOutput sends the given key to the procedure and reads whatever the procedure leaves
      // in @ID_LOG. Size 50 is the largest string that can come back through this parameter.
      _PID_LOG.Direction=ParameterDirection.InputOutput;
      _PID_LOG.DbType=DbType.String;
      _PID_LOG.Size=50;
      // The first element is the InputOutput key parameter; the remaining 26 are input-only, each
      // named after its column.
      SqlParameter[] pr=new SqlParameter[27]{_PID_LOG
      ,new SqlParameter("@ID",_ID==null?System.DBNull.Value:(object)_ID)
      ,new SqlParameter("@ProfileID",_ProfileID==null?System.DBNull.Value:(object)_ProfileID)
      ,new SqlParameter("@TranID",_TranID==null?System.DBNull.Value:(object)_TranID)
      ,new SqlParameter("@OrderID",_OrderID==null?System.DBNull.Value:(object)_OrderID)
      ,new SqlParameter("@TranStatus1",_TranStatus1==null?System.DBNull.Value:(object)_TranStatus1)
      ,new SqlParameter("@TranStatus2",_TranStatus2==null?System.DBNull.Value:(object)_TranStatus2)
      ,new SqlParameter("@Status",_Status==null?System.DBNull.Value:(object)_Status)
      ,new SqlParameter("@DocID",_DocID==null?System.DBNull.Value:(object)_DocID)
      ,new SqlParameter("@DocItemID",_DocItemID==null?System.DBNull.Value:(object)_DocItemID)
      ,new SqlParameter("@CREUSER",_CREUSER==null?System.DBNull.Value:(object)_CREUSER)
      ,new SqlParameter("@CREDATE",_CREDATE==DateTime.MinValue?System.DBNull.Value:(object)_CREDATE)
      ,new SqlParameter("@UPDUSER",_UPDUSER==null?System.DBNull.Value:(object)_UPDUSER)
      ,new SqlParameter("@UPDDATE",_UPDDATE==DateTime.MinValue?System.DBNull.Value:(object)_UPDDATE)
      ,new SqlParameter("@LastCheckDate",_LastCheckDate==DateTime.MinValue?System.DBNull.Value:(object)_LastCheckDate)
      ,new SqlParameter("@Complete",_Complete)
      ,new SqlParameter("@CREUSER_LOG",_CREUSER_LOG==null?System.DBNull.Value:(object)_CREUSER_LOG)
      ,new SqlParameter("@CREDATE_LOG",_CREDATE_LOG==DateTime.MinValue?System.DBNull.Value:(object)_CREDATE_LOG)
      ,new SqlParameter("@DESC_LOG",_DESC_LOG==null?System.DBNull.Value:(object)_DESC_LOG)
      ,new SqlParameter("@ErrorCount",_ErrorCount)
      ,new SqlParameter("@ErrorMessage",_ErrorMessage==null?System.DBNull.Value:(object)_ErrorMessage)
      ,new SqlParameter("@TranDesc",_TranDesc==null?System.DBNull.Value:(object)_TranDesc)
      ,new SqlParameter("@Amount",_Amount)
      ,new SqlParameter("@Currency",_Currency==null?System.DBNull.Value:(object)_Currency)
      ,new SqlParameter("@AmountPaid",_AmountPaid)
      ,new SqlParameter("@CurrencyPaid",_CurrencyPaid==null?System.DBNull.Value:(object)_CurrencyPaid)
      ,new SqlParameter("@TranControl",_TranControl==null?System.DBNull.Value:(object)_TranControl)};
      SqlParameter[] pra=pr;
      // The procedure's parameters come back as a collection, and only @ID_LOG is read from it.
      SqlParameterCollection pro=DataReader.MSSQL_DB_Update("VS_PayTran_LOG_Update",pra);
      // The procedure must leave @ID_LOG set to a string: a DBNull value there makes the cast
      // throw InvalidCastException, and the update has already run by then.
      return new dtVS_PayTran_LOG(){F_ID_LOG=((string)pro["@ID_LOG"].Value),F_ID=_ID,F_ProfileID=_ProfileID,F_TranID=_TranID,F_OrderID=_OrderID,F_TranStatus1=_TranStatus1,F_TranStatus2=_TranStatus2,F_Status=_Status,F_DocID=_DocID,F_DocItemID=_DocItemID,F_CREUSER=_CREUSER,F_CREDATE=_CREDATE,F_UPDUSER=_UPDUSER,F_UPDDATE=_UPDDATE,F_LastCheckDate=_LastCheckDate,F_Complete=_Complete,F_CREUSER_LOG=_CREUSER_LOG,F_CREDATE_LOG=_CREDATE_LOG,F_DESC_LOG=_DESC_LOG,F_ErrorCount=_ErrorCount,F_ErrorMessage=_ErrorMessage,F_TranDesc=_TranDesc,F_Amount=_Amount,F_Currency=_Currency,F_AmountPaid=_AmountPaid,F_CurrencyPaid=_CurrencyPaid,F_TranControl=_TranControl};
    }
    /// <summary>
    /// Passes every current property value to the static overload. This instance is not updated, so
    /// a caller that needs the key returned by the procedure must use the returned object.
    /// </summary>
    public dtVS_PayTran_LOG DB_Update(){
      return DB_Update(this.F_ID_LOG,this.F_ID,this.F_ProfileID,this.F_TranID,this.F_OrderID,this.F_TranStatus1,this.F_TranStatus2,this.F_Status,this.F_DocID,this.F_DocItemID,this.F_CREUSER,this.F_CREDATE,this.F_UPDUSER,this.F_UPDDATE,this.F_LastCheckDate,this.F_Complete,this.F_CREUSER_LOG,this.F_CREDATE_LOG,this.F_DESC_LOG,this.F_ErrorCount,this.F_ErrorMessage,this.F_TranDesc,this.F_Amount,this.F_Currency,this.F_AmountPaid,
      this.F_CurrencyPaid,this.F_TranControl);
    }
    /// <summary>
    /// Passes only the key to VS_PayTran_LOG_Remove and returns nothing, so the caller gets no
    /// count of removed rows from this method.
    /// </summary>
    public static void DB_Remove(string _ID_LOG){
      DataReader.MSSQL_DB_Remove("VS_PayTran_LOG_Remove",new SqlParameter("@ID_LOG",_ID_LOG));
    }
    /// <summary>
    /// Asks DataReader for one row of this type from VS_PayTran_LOG_GetByID, keyed by ID_LOG, and
    /// casts the result to this class.
    /// </summary>
    public static dtVS_PayTran_LOG DB_GetByID(string _ID_LOG){
      return (dtVS_PayTran_LOG)DataReader.MSSQL_DB_GetRow(typeof(dtVS_PayTran_LOG),"VS_PayTran_LOG_GetByID",new SqlParameter("@ID_LOG",_ID_LOG));
    }
    /// <summary>
    /// Calls VS_PayTran_LOG_Get with no parameters and casts DataReader's result to an array of
    /// this class.
    /// </summary>
    public static dtVS_PayTran_LOG[] DB_Get(){
      return (dtVS_PayTran_LOG[])DataReader.MSSQL_DB_Get(typeof(dtVS_PayTran_LOG),"VS_PayTran_LOG_Get");
    }
    /// <summary>
    /// Unlike DB_Update, string arguments go into their parameters unchanged, so a null string is
    /// not turned into DBNull.Value. Only the four dates are mapped: DateTime.MinValue becomes
    /// DBNull. The bool, int and decimal criteria are always sent as values, so, for example,
    /// Complete=false and ErrorCount=0 reach VS_PayTran_LOG_Search as real values.
    /// </summary>
    public static dtVS_PayTran_LOG[] DB_Search(string _ID_LOG,string _ID,string _ProfileID,string _TranID,string _OrderID,string _TranStatus1,string _TranStatus2,string _Status,string _DocID,string _DocItemID,string _CREUSER,DateTime _CREDATE,string _UPDUSER,DateTime _UPDDATE,DateTime _LastCheckDate,bool _Complete,string _CREUSER_LOG,DateTime _CREDATE_LOG,string _DESC_LOG,int _ErrorCount,string _ErrorMessage,string _TranDesc,decimal _Amount,string _Currency,decimal _AmountPaid,string _CurrencyPaid,string _TranControl){
      SqlParameter[] pr=new SqlParameter[27]{new SqlParameter("@ID_LOG",_ID_LOG)
      ,new SqlParameter("@ID",_ID)
      ,new SqlParameter("@ProfileID",_ProfileID)
      ,new SqlParameter("@TranID",_TranID)
      ,new SqlParameter("@OrderID",_OrderID)
      ,new SqlParameter("@TranStatus1",_TranStatus1)
      ,new SqlParameter("@TranStatus2",_TranStatus2)
      ,new SqlParameter("@Status",_Status)
      ,new SqlParameter("@DocID",_DocID)
      ,new SqlParameter("@DocItemID",_DocItemID)
      ,new SqlParameter("@CREUSER",_CREUSER)
      ,new SqlParameter("@CREDATE",_CREDATE==DateTime.MinValue?System.DBNull.Value:(object)_CREDATE)
      ,new SqlParameter("@UPDUSER",_UPDUSER)
      ,new SqlParameter("@UPDDATE",_UPDDATE==DateTime.MinValue?System.DBNull.Value:(object)_UPDDATE)
      ,new SqlParameter("@LastCheckDate",_LastCheckDate==DateTime.MinValue?System.DBNull.Value:(object)_LastCheckDate)
      ,new SqlParameter("@Complete",_Complete)
      ,new SqlParameter("@CREUSER_LOG",_CREUSER_LOG)
      ,new SqlParameter("@CREDATE_LOG",_CREDATE_LOG==DateTime.MinValue?System.DBNull.Value:(object)_CREDATE_LOG)
      ,new SqlParameter("@DESC_LOG",_DESC_LOG)
      ,new SqlParameter("@ErrorCount",_ErrorCount)
      ,new SqlParameter("@ErrorMessage",_ErrorMessage)
      ,new SqlParameter("@TranDesc",_TranDesc)
      ,new SqlParameter("@Amount",_Amount)
      ,new SqlParameter("@Currency",_Currency)
      ,new SqlParameter("@AmountPaid",_AmountPaid)
      ,new SqlParameter("@CurrencyPaid",_CurrencyPaid)
      ,new SqlParameter("@TranControl",_TranControl)};
      SqlParameter[] pra=pr;
      // The same DataReader call as DB_Get, but with the 27 search parameters.
      return (dtVS_PayTran_LOG[])DataReader.MSSQL_DB_Get(typeof(dtVS_PayTran_LOG),"VS_PayTran_LOG_Search",pra);
    }
    public static dtVS_PayTran_LOG DB_Add(string _ID,string _CREUSER_LOG,string _DescHistory){
      SqlParameter[] pr=new SqlParameter[3]{new SqlParameter("@ID",_ID)
      ,new SqlParameter("@CREUSER_LOG",_CREUSER_LOG)
      ,new SqlParameter("@DESC_LOG",_DescHistory)};
      SqlParameter[] pra=pr;
      return (dtVS_PayTran_LOG)DataReader.MSSQL_DB_GetRow(typeof(dtVS_PayTran_LOG),"VS_PayTran_LOG_Add",pra);
    }
  }
}
