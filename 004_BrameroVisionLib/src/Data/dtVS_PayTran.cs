/*
 * Maps a payment-transaction record between ADO.NET DataRows and typed fields, and wraps the
 * stored procedures that save, remove, fetch and search those records. Typed reads go through
 * Bramero.Base.Data.DataReader helpers, which are handed typeof(dtVS_PayTran) and return single
 * instances or arrays of this type. Writes go the other way: DB_Update sends every field as a
 * parameter, turning null strings and DateTime.MinValue into database NULL. It then returns a new
 * instance built from its inputs plus the ID the procedure hands back. One further query returns a
 * raw DataTable.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Bramero.Vision.Lib.Data
{
    public sealed class dtVS_PayTran
    {
        #region FIELDS
        /// <summary>
        /// Column names read by the DataRow constructor; each must exist in the row's table, or the
        /// DataRow indexer throws. The procedure wrappers spell the matching parameter names as
        /// literal "@..." strings, so renaming a constant here does not rename them.
        /// </summary>
        public const string FName_ID = "ID";
        public const string FName_ProfileID = "ProfileID";
        public const string FName_TranID = "TranID";
        public const string FName_OrderID = "OrderID";
        public const string FName_TranStatus1 = "TranStatus1";
        public const string FName_TranStatus2 = "TranStatus2";
        public const string FName_Status = "Status";
        public const string FName_DocID = "DocID";
        public const string FName_DocItemID = "DocItemID";
        public const string FName_CREUSER = "CREUSER";
        public const string FName_CREDATE = "CREDATE";
        public const string FName_UPDUSER = "UPDUSER";
        public const string FName_UPDDATE = "UPDDATE";
        public const string FName_LastCheckDate = "LastCheckDate";
        public const string FName_Complete = "Complete";
        public const string FName_ErrorCount = "ErrorCount";
        public const string FName_ErrorMessage = "ErrorMessage";
        public const string FName_TranDesc = "TranDesc";
        public const string FName_Amount = "Amount";
        public const string FName_Currency = "Currency";
        public const string FName_AmountPaid = "AmountPaid";
        public const string FName_CurrencyPaid = "CurrencyPaid";
        public const string FName_TranControl = "TranControl";

        /// <summary>
        /// Backing fields start at CLR defaults: null strings, DateTime.MinValue dates, false, 0
        /// and 0m. DB_Update writes null and MinValue as NULL, but false, 0 and 0m go out as real
        /// values, so a NULL bit or number read in comes back out as false or zero.
        /// </summary>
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
        private int pF_ErrorCount;
        private string pF_ErrorMessage;
        private string pF_TranDesc;
        private decimal pF_Amount;
        private string pF_Currency;
        private decimal pF_AmountPaid;
        private string pF_CurrencyPaid;
        private string pF_TranControl;
        #endregion

        #region INIT
        /// <summary>
        /// Copies each column only when it is not DBNull, so a NULL leaves the field at its
        /// default. For example, a NULL LastCheckDate stays DateTime.MinValue, which DB_Update
        /// later sends back as NULL. String columns use direct casts, which throw
        /// InvalidCastException if the column holds another type.
        /// </summary>
        public dtVS_PayTran(DataRow Row)
        {
            if (Row[FName_ID] != System.DBNull.Value) pF_ID = (String)Row[FName_ID];
            if (Row[FName_ProfileID] != System.DBNull.Value) pF_ProfileID = (String)Row[FName_ProfileID];
            if (Row[FName_TranID] != System.DBNull.Value) pF_TranID = (String)Row[FName_TranID];
            if (Row[FName_OrderID] != System.DBNull.Value) pF_OrderID = (String)Row[FName_OrderID];
            if (Row[FName_TranStatus1] != System.DBNull.Value) pF_TranStatus1 = (String)Row[FName_TranStatus1];
            if (Row[FName_TranStatus2] != System.DBNull.Value) pF_TranStatus2 = (String)Row[FName_TranStatus2];
            if (Row[FName_Status] != System.DBNull.Value) pF_Status = (String)Row[FName_Status];
            if (Row[FName_DocID] != System.DBNull.Value) pF_DocID = (String)Row[FName_DocID];
            if (Row[FName_DocItemID] != System.DBNull.Value) pF_DocItemID = (String)Row[FName_DocItemID];
            if (Row[FName_CREUSER] != System.DBNull.Value) pF_CREUSER = (String)Row[FName_CREUSER];
            // Dates, flags, counts and amounts go through their text form and are parsed again, so
            // the column may hold any type whose ToString output the matching Parse accepts under
            // the current culture.
            if (Row[FName_CREDATE] != System.DBNull.Value) pF_CREDATE = DateTime.Parse(Row[FName_CREDATE].ToString());
            if (Row[FName_UPDUSER] != System.DBNull.Value) pF_UPDUSER = (String)Row[FName_UPDUSER];
            if (Row[FName_UPDDATE] != System.DBNull.Value) pF_UPDDATE = DateTime.Parse(Row[FName_UPDDATE].ToString());
            if (Row[FName_LastCheckDate] != System.DBNull.Value) pF_LastCheckDate = DateTime.Parse(Row[FName_LastCheckDate].ToString());
            // bool.Parse accepts only "True" or "False" in any case; a bit column's value prints
            // that way, but a column holding 1 or 0 would throw FormatException.
            if (Row[FName_Complete] != System.DBNull.Value) pF_Complete = bool.Parse(Row[FName_Complete].ToString());
            if (Row[FName_ErrorCount] != System.DBNull.Value) pF_ErrorCount = int.Parse(Row[FName_ErrorCount].ToString());
            if (Row[FName_ErrorMessage] != System.DBNull.Value) pF_ErrorMessage = (String)Row[FName_ErrorMessage];
            if (Row[FName_TranDesc] != System.DBNull.Value) pF_TranDesc = (String)Row[FName_TranDesc];
            // Amount is rebuilt from text, so the decimal value and its trailing-zero scale
            // survive when formatting and parsing use the same culture.
            if (Row[FName_Amount] != System.DBNull.Value) pF_Amount = decimal.Parse(Row[FName_Amount].ToString());
            if (Row[FName_Currency] != System.DBNull.Value) pF_Currency = (String)Row[FName_Currency];
            if (Row[FName_AmountPaid] != System.DBNull.Value) pF_AmountPaid = decimal.Parse(Row[FName_AmountPaid].ToString());
            if (Row[FName_CurrencyPaid] != System.DBNull.Value) pF_CurrencyPaid = (String)Row[FName_CurrencyPaid];
            if (Row[FName_TranControl] != System.DBNull.Value) pF_TranControl = (String)Row[FName_TranControl];
        }

        //------------------------------------------------------------------
        public dtVS_PayTran()
        {
        }
        #endregion

        //------------------------------------------------------------------
        #region PROPERTIES
        public string F_ID { get { return pF_ID; } set { pF_ID = value; } }
        /// <summary>
        /// These properties pass values straight to the fields with no checks, so the instance
        /// DB_Update sends exactly what they hold.
        /// </summary>
        public string F_ProfileID { get { return pF_ProfileID; } set { pF_ProfileID = value; } }
        public string F_TranID { get { return pF_TranID; } set { pF_TranID = value; } }
        public string F_OrderID { get { return pF_OrderID; } set { pF_OrderID = value; } }
        public string F_TranStatus1 { get { return pF_TranStatus1; } set { pF_TranStatus1 = value; } }
        public string F_TranStatus2 { get { return pF_TranStatus2; } set { pF_TranStatus2 = value; } }
        public string F_Status { get { return pF_Status; } set { pF_Status = value; } }
        public string F_DocID { get { return pF_DocID; } set { pF_DocID = value; } }
        public string F_DocItemID { get { return pF_DocItemID; } set { pF_DocItemID = value; } }
        public string F_CREUSER { get { return pF_CREUSER; } set { pF_CREUSER = value; } }
        public DateTime F_CREDATE { get { return pF_CREDATE; } set { pF_CREDATE = value; } }
        public string F_UPDUSER { get { return pF_UPDUSER; } set { pF_UPDUSER = value; } }
        public DateTime F_UPDDATE { get { return pF_UPDDATE; } set { pF_UPDDATE = value; } }
        public DateTime F_LastCheckDate { get { return pF_LastCheckDate; } set { pF_LastCheckDate = value; } }
        public bool F_Complete { get { return pF_Complete; } set { pF_Complete = value; } }
        public int F_ErrorCount { get { return pF_ErrorCount; } set { pF_ErrorCount = value; } }
        public string F_ErrorMessage { get { return pF_ErrorMessage; } set { pF_ErrorMessage = value; } }
        public string F_TranDesc { get { return pF_TranDesc; } set { pF_TranDesc = value; } }
        public decimal F_Amount { get { return pF_Amount; } set { pF_Amount = value; } }
        public string F_Currency { get { return pF_Currency; } set { pF_Currency = value; } }
        public decimal F_AmountPaid { get { return pF_AmountPaid; } set { pF_AmountPaid = value; } }
        public string F_CurrencyPaid { get { return pF_CurrencyPaid; } set { pF_CurrencyPaid = value; } }
        public string F_TranControl { get { return pF_TranControl; } set { pF_TranControl = value; } }
        #endregion

        //------------------------------------------------------------------
        #region DB PROCEDURES
        public static dtVS_PayTran DB_Update(string _ID, string _ProfileID, string _TranID, string _OrderID, string _TranStatus1, string _TranStatus2, string _Status, string _DocID, string _DocItemID, string _CREUSER, DateTime _CREDATE, string _UPDUSER, DateTime _UPDDATE, DateTime _LastCheckDate, bool _Complete, int _ErrorCount, string _ErrorMessage, string _TranDesc, decimal _Amount, string _Currency, decimal _AmountPaid, string _CurrencyPaid, string _TranControl)
        {
            SqlParameter[] pa;
            SqlParameterCollection pcol;
            // @ID is the only two-way parameter: a DbType.String of size 50 whose value after the
            // call is read back, and the size caps that returned text at 50 characters. Every
            // other string, plus the three dates, is mapped to DBNull when null or
            // DateTime.MinValue. Complete, ErrorCount, Amount and AmountPaid are always sent as
            // values, so an Amount of 0m arrives as 0 and never as NULL.
            pa = new SqlParameter[] { new SqlParameter(){ ParameterName= "@ID", Value= _ID, Direction= System.Data.ParameterDirection.InputOutput, DbType= System.Data.DbType.String, Size= 50 }, new SqlParameter("@ProfileID", _ProfileID == null ? (object)System.DBNull.Value : (object)_ProfileID), new SqlParameter("@TranID", _TranID == null ? (object)System.DBNull.Value : (object)_TranID), new SqlParameter("@OrderID", _OrderID == null ? (object)System.DBNull.Value : (object)_OrderID), new SqlParameter("@TranStatus1", _TranStatus1 == null ? (object)System.DBNull.Value : (object)_TranStatus1), new SqlParameter("@TranStatus2", _TranStatus2 == null ? (object)System.DBNull.Value : (object)_TranStatus2), new SqlParameter("@Status", _Status == null ? (object)System.DBNull.Value : (object)_Status), new SqlParameter("@DocID", _DocID == null ? (object)System.DBNull.Value : (object)_DocID), new SqlParameter("@DocItemID", _DocItemID == null ? (object)System.DBNull.Value : (object)_DocItemID), new SqlParameter("@CREUSER", _CREUSER == null ? (object)System.DBNull.Value : (object)_CREUSER), new SqlParameter("@CREDATE", _CREDATE == DateTime.MinValue ? (object)System.DBNull.Value : (object)_CREDATE), new SqlParameter("@UPDUSER", _UPDUSER == null ? (object)System.DBNull.Value : (object)_UPDUSER), new SqlParameter("@UPDDATE", _UPDDATE == DateTime.MinValue ? (object)System.DBNull.Value : (object)_UPDDATE), new SqlParameter("@LastCheckDate", _LastCheckDate == DateTime.MinValue ? (object)System.DBNull.Value : (object)_LastCheckDate), new SqlParameter("@Complete", (object)_Complete), new SqlParameter("@ErrorCount", (object)_ErrorCount), new SqlParameter("@ErrorMessage", _ErrorMessage == null ? (object)System.DBNull.Value : (object)_ErrorMessage), new SqlParameter("@TranDesc", _TranDesc == null ? (object)System.DBNull.Value : (object)_TranDesc), new SqlParameter("@Amount", (object)_Amount), new SqlParameter("@Currency", _Currency == null ? (object)System.DBNull.Value : (object)_Currency), new SqlParameter("@AmountPaid", (object)_AmountPaid), new SqlParameter("@CurrencyPaid", _CurrencyPaid == null ? (object)System.DBNull.Value : (object)_CurrencyPaid), new SqlParameter("@TranControl", _TranControl == null ? (object)System.DBNull.Value : (object)_TranControl) };
            // Runs VS_PayTran_Update and returns the parameter collection, which is the only way
            // the code here sees the procedure's output.
            pcol = Bramero.Base.Data.DataReader.MSSQL_DB_Update("VS_PayTran_Update", pa);
            // Only F_ID comes from the database; every other property is copied from the
            // arguments, so anything the procedure changes besides @ID is not reflected. If @ID
            // comes back as DBNull, the String cast throws InvalidCastException.
            return new dtVS_PayTran() { F_ID= (String)pcol["@ID"].Value, F_ProfileID=_ProfileID, F_TranID=_TranID, F_OrderID=_OrderID, F_TranStatus1=_TranStatus1, F_TranStatus2=_TranStatus2, F_Status=_Status, F_DocID=_DocID, F_DocItemID=_DocItemID, F_CREUSER=_CREUSER, F_CREDATE=_CREDATE, F_UPDUSER=_UPDUSER, F_UPDDATE=_UPDDATE, F_LastCheckDate=_LastCheckDate, F_Complete=_Complete, F_ErrorCount=_ErrorCount, F_ErrorMessage=_ErrorMessage, F_TranDesc=_TranDesc, F_Amount=_Amount, F_Currency=_Currency, F_AmountPaid=_AmountPaid, F_CurrencyPaid=_CurrencyPaid, F_TranControl=_TranControl};
        }

        /// <summary>
        /// Saves the current property values and returns a separate instance; this object's F_ID is
        /// not updated, so callers must use the returned instance to see the ID the procedure
        /// produced.
        /// </summary>
        public dtVS_PayTran DB_Update()
        {
            // Argument order must match the static overload's parameter list exactly, since most
            // neighbours share type string and a swap would still compile.
            return DB_Update(F_ID,F_ProfileID,F_TranID,F_OrderID,F_TranStatus1,F_TranStatus2,F_Status,F_DocID,F_DocItemID,F_CREUSER,F_CREDATE,F_UPDUSER,F_UPDDATE,F_LastCheckDate,F_Complete,F_ErrorCount,F_ErrorMessage,F_TranDesc,F_Amount,F_Currency,F_AmountPaid,F_CurrencyPaid,F_TranControl);
        }

        /// <summary>
        /// Deletes by ID through VS_PayTran_Remove and returns nothing. The ID is passed as given,
        /// with no DBNull mapping for null.
        /// </summary>
        public static void DB_Remove(string _ID)
        {
            SqlParameter[] pa;
            pa = new SqlParameter[] { new SqlParameter("@ID", _ID) };
            Bramero.Base.Data.DataReader.MSSQL_DB_Remove("VS_PayTran_Remove", pa);
        }

        /// <summary>
        /// Fetches one record by ID. The cast assumes MSSQL_DB_GetRow returns a dtVS_PayTran for
        /// the type it was given; what comes back when no row matches is decided by that helper.
        /// </summary>
        public static dtVS_PayTran DB_GetByID(string _ID)
        {
            SqlParameter[] pa;
            pa = new SqlParameter[] { new SqlParameter("@ID", _ID) };
            return (dtVS_PayTran)Bramero.Base.Data.DataReader.MSSQL_DB_GetRow(typeof(dtVS_PayTran), "VS_PayTran_GetByID", pa);
        }

        /// <summary>
        /// Returns every record from VS_PayTran_Get as an array, with no parameters or paging.
        /// </summary>
        public static dtVS_PayTran[] DB_Get()
        {
            return (dtVS_PayTran[])Bramero.Base.Data.DataReader.MSSQL_DB_Get(typeof(dtVS_PayTran), "VS_PayTran_Get");
        }

        /// <summary>
        /// Search takes the same twenty-three values as DB_Update but maps them differently, so a
        /// filter value valid for one is not always treated the same way by the other.
        /// </summary>
        public static dtVS_PayTran[] DB_Search(string _ID, string _ProfileID, string _TranID, string _OrderID, string _TranStatus1, string _TranStatus2, string _Status, string _DocID, string _DocItemID, string _CREUSER, DateTime _CREDATE, string _UPDUSER, DateTime _UPDDATE, DateTime _LastCheckDate, bool _Complete, int _ErrorCount, string _ErrorMessage, string _TranDesc, decimal _Amount, string _Currency, decimal _AmountPaid, string _CurrencyPaid, string _TranControl)
        {
            SqlParameter[] pa;
            // String filters are passed as given, so a null string leaves the parameter Value null
            // rather than DBNull, and SqlClient then sends the procedure's default for it. Dates
            // at DateTime.MinValue become DBNull. Complete, ErrorCount, Amount and AmountPaid
            // always carry a value, such as false or 0, so this wrapper gives no way to leave them
            // unset.
            pa = new SqlParameter[] { new SqlParameter("@ID", _ID), new SqlParameter("@ProfileID", _ProfileID), new SqlParameter("@TranID", _TranID), new SqlParameter("@OrderID", _OrderID), new SqlParameter("@TranStatus1", _TranStatus1), new SqlParameter("@TranStatus2", _TranStatus2), new SqlParameter("@Status", _Status), new SqlParameter("@DocID", _DocID), new SqlParameter("@DocItemID", _DocItemID), new SqlParameter("@CREUSER", _CREUSER), new SqlParameter("@CREDATE", _CREDATE == DateTime.MinValue ? (object)System.DBNull.Value : (object)_CREDATE), new SqlParameter("@UPDUSER", _UPDUSER), new SqlParameter("@UPDDATE", _UPDDATE == DateTime.MinValue ? (object)System.DBNull.Value : (object)_UPDDATE), new SqlParameter("@LastCheckDate", _LastCheckDate == DateTime.MinValue ? (object)System.DBNull.Value : (object)_LastCheckDate), new SqlParameter("@Complete", (object)_Complete), new SqlParameter("@ErrorCount", (object)_ErrorCount), new SqlParameter("@ErrorMessage", _ErrorMessage), new SqlParameter("@TranDesc", _TranDesc), new SqlParameter("@Amount", (object)_Amount), new SqlParameter("@Currency", _Currency), new SqlParameter("@AmountPaid", (object)_AmountPaid), new SqlParameter("@CurrencyPaid", _CurrencyPaid), new SqlParameter("@TranControl", _TranControl) };
            // Uses the same array helper as DB_Get, now with the filter parameters, and casts the
            // result to dtVS_PayTran[].
            return (dtVS_PayTran[])Bramero.Base.Data.DataReader.MSSQL_DB_Get(typeof(dtVS_PayTran), "VS_PayTran_Search", pa);
        }

        /// <summary>
        /// Returns an untyped DataTable instead of instances, so its columns come from
        /// VS_PayTran_GetCheckStatus and need not match the FName_ names the constructor expects.
        /// </summary>
        public static System.Data.DataTable DBDT_GetCheckStatus(string _ServiceID)
        {
            SqlParameter[] pa;
            // ServiceID is not one of this record's fields; it is only passed through to the
            // procedure as a filter.
            pa = new SqlParameter[] { new SqlParameter("@ServiceID", _ServiceID) };
            return Bramero.Base.Data.DataReader.MSSQL_DBDT_Get("VS_PayTran_GetCheckStatus", pa);
        }

        /// <summary>
        /// Looks up one record by a service ID and transaction ID pair. Like DB_GetByID, it relies
        /// on MSSQL_DB_GetRow for the no-match case, and neither argument gets DBNull mapping.
        /// </summary>
        public static dtVS_PayTran DB_GetByServiceIDTranID(string _serviceID, string _tranID)
        {
            SqlParameter[] pa;
            pa = new SqlParameter[] { new SqlParameter("@ServiceID", _serviceID), new SqlParameter("@TranID", _tranID) };
            return (dtVS_PayTran)Bramero.Base.Data.DataReader.MSSQL_DB_GetRow(typeof(dtVS_PayTran), "VS_PayTran_GetByServiceIDTranID", pa);
        }
        #endregion
    }
}
