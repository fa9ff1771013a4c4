/*
 * Represents one history entry (user, URL, timestamp, event source, method and department) filled
 * from a DataRow, and wraps the stored procedures that save, add, read, search and delete entries.
 * DB_Update sends the ID as an InputOutput parameter and returns an object built from the returned
 * ID plus the caller's arguments. DB_Add writes an entry without an ID or date and returns
 * nothing. In DB_Update, null strings and DateTime.MinValue are sent as DBNull, while DB_Search
 * converts only the date.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Bramero.Base;
using Bramero.Base.Data;

namespace Bramero.Vision.Lib.Data
{
    public sealed class dtVS_History
    {
        public const String FName_ID = "ID";
        public const String FName_UserID = "UserID";
        public const String FName_Url = "Url";
        public const String FName_Date = "Date";
        public const String FName_EventSource = "EventSource";
        public const String FName_Method = "Method";
        public const String FName_DepartmentID = "DepartmentID";

        /// <summary>
        /// Backing fields; each keeps its default (0, null or DateTime.MinValue) when its column is
        /// DBNull.
        /// </summary>
        private Int32 pF_ID;
        private String pF_UserID;
        private String pF_Url;
        private DateTime pF_Date;
        private String pF_EventSource;
        private String pF_Method;
        private String pF_DepartmentID;


        /// <summary>
        /// ID is parsed from text, so its column must yield plain integer text. Date is parsed from
        /// its ToString text, which uses the current culture on both sides. The default format
        /// carries whole seconds, so fractions of a second are dropped; for example, 10:15:30.750
        /// reads back as 10:15:30.
        /// </summary>
        public dtVS_History(DataRow Row)
        {
            if (Row[FName_ID] != DBNull.Value) { pF_ID = Int32.Parse(Row[FName_ID].ToString()); }
            if (Row[FName_UserID] != DBNull.Value) { pF_UserID = (String)Row[FName_UserID]; }
            if (Row[FName_Url] != DBNull.Value) { pF_Url = (String)Row[FName_Url]; }
            if (Row[FName_Date] != DBNull.Value) { pF_Date = DateTime.Parse(Row[FName_Date].ToString()); }
            if (Row[FName_EventSource] != DBNull.Value) { pF_EventSource = (String)Row[FName_EventSource]; }
            if (Row[FName_Method] != DBNull.Value) { pF_Method = (String)Row[FName_Method]; }
            if (Row[FName_DepartmentID] != DBNull.Value) { pF_DepartmentID = (String)Row[FName_DepartmentID]; }
        }

        public dtVS_History()
        {
        }

        public Int32 F_ID { get { return pF_ID; } set { pF_ID = value; } }
        public String F_UserID { get { return pF_UserID; } set { pF_UserID = value; } }
        public String F_Url { get { return pF_Url; } set { pF_Url = value; } }
        public DateTime F_Date { get { return pF_Date; } set { pF_Date = value; } }
        public String F_EventSource { get { return pF_EventSource; } set { pF_EventSource = value; } }
        public String F_Method { get { return pF_Method; } set { pF_Method = value; } }
        public String F_DepartmentID { get { return pF_DepartmentID; } set { pF_DepartmentID = value; } }


        public static dtVS_History DB_Update(
            Int32 _ID, 
            String _UserID, 
            String _Url, 
            DateTime _Date, 
            String _EventSource, 
            String _Method, 
            String _DepartmentID)
        {

            // The ID is InputOutput so the procedure can return the row's ID, and that returned
            // value becomes the result's F_ID.
            SqlParameter p_ID = new SqlParameter();
            p_ID.ParameterName = "@ID";
            p_ID.Value = _ID;
            p_ID.Direction = ParameterDirection.InputOutput;
            p_ID.DbType = DbType.Int32;
            p_ID.Size = 50;

            // Null strings become DBNull, and DateTime.MinValue, the unset default of a DateTime,
            // stands for no date and is sent as DBNull.
            SqlParameter[] ExecPars = new SqlParameter[7]{ 
                p_ID,
                new SqlParameter("@UserID", _UserID == null ? (object)DBNull.Value : (object)_UserID),
                new SqlParameter("@Url", _Url == null ? (object)DBNull.Value : (object)_Url),
                new SqlParameter("@Date", _Date == DateTime.MinValue ? DBNull.Value : (object)_Date),
                new SqlParameter("@EventSource", _EventSource == null ? (object)DBNull.Value : (object)_EventSource),
                new SqlParameter("@Method", _Method == null ? (object)DBNull.Value : (object)_Method),
                new SqlParameter("@DepartmentID", _DepartmentID == null ? (object)DBNull.Value : (object)_DepartmentID)
            };

            SqlParameterCollection Result = DataReader.MSSQL_DB_Update("VS_History_Update", ExecPars);
            // F_ID is cast straight from the returned value, so a NULL ID coming back throws
            // InvalidCastException. The other fields echo the arguments, not database values.
            return new dtVS_History()
            {
                F_ID = (Int32)Result["@ID"].Value,
                F_UserID = _UserID,
                F_Url = _Url,
                F_Date = _Date,
                F_EventSource = _EventSource,
                F_Method = _Method,
                F_DepartmentID = _DepartmentID
            };
        }

        /// <summary>
        /// Saves the current property values and returns a new object; this instance is not
        /// changed.
        /// </summary>
        public dtVS_History DB_Update()
        {
            return DB_Update(
                F_ID,
                F_UserID,
                F_Url,
                F_Date,
                F_EventSource,
                F_Method,
                F_DepartmentID);
        }

        /// <summary>
        /// Deletes the single entry with this ID.
        /// </summary>
        public static void DB_Remove(Int32 _ID)
        {
            DataReader.MSSQL_DB_Remove("VS_History_Remove", new SqlParameter[] { new SqlParameter("@ID", _ID) });
        }

        public static dtVS_History DB_GetByID(Int32 _ID)
        {
            return (dtVS_History)DataReader.MSSQL_DB_GetRow(
                typeof(dtVS_History),
                "VS_History_GetByID",
                new SqlParameter[]
                {
                    new SqlParameter("@ID", _ID)
                });
        }

        public static dtVS_History[] DB_Get()
        {
            return (dtVS_History[])DataReader.MSSQL_DB_Get(
                typeof(dtVS_History), "VS_History_Get");
        }

        /// <summary>
        /// Only the date gets the MinValue-to-DBNull conversion here. The strings go in as given,
        /// and the ID is always sent as a number, 0 included.
        /// </summary>
        public static dtVS_History[] DB_Search(
            Int32 _ID, 
            String _UserID, 
            String _Url, 
            DateTime _Date, 
            String _EventSource, 
            String _Method,
            String _DepartmentID)
        {
            SqlParameter[] SqlPars =
            {
                new SqlParameter("@ID", _ID),
                new SqlParameter("@UserID", _UserID),
                new SqlParameter("@Url", _Url),
                new SqlParameter("@Date", _Date == DateTime.MinValue ? DBNull.Value : (object)_Date),
                new SqlParameter("@EventSource", _EventSource),
                new SqlParameter("@Method", _Method),
                new SqlParameter("@DepartmentID", _DepartmentID)
            };
            return (dtVS_History[])DataReader.MSSQL_DB_Get(
                typeof(dtVS_History), "VS_History_Search", SqlPars);
        }
        
        /// <summary>
        /// Unlike DB_Update, no ID or date is sent. Method and EventSource are passed without
        /// DBNull conversion, while the other three strings are converted when null.
        /// </summary>
        public static void DB_Add(string _UserID, string _DepID, string _Url, string _Method, string _EventSource)
        {
            SqlParameter[] ExecPars = new SqlParameter[5]{                 
                new SqlParameter("@UserID", _UserID == null ? (object)DBNull.Value : (object)_UserID),
                new SqlParameter("@DepartmentID", _DepID == null ? (object)DBNull.Value : (object)_DepID),
                new SqlParameter("@Url", _Url == null ? (object)DBNull.Value : (object)_Url),
                new SqlParameter("@Method", _Method ),                
                new SqlParameter("@EventSource", _EventSource ),                
            };

            // Goes through the update helper only to execute the procedure; the returned parameter
            // collection is discarded.
            DataReader.MSSQL_DB_Update("VS_History_Add", ExecPars);
        }

        /// <summary>
        /// Filters by user and app code; AppCode is only a query argument and no field of this type
        /// holds it.
        /// </summary>
        public static dtVS_History[] DB_GetLastForUserID(string _UserID, string _AppCode)
        {
            return (dtVS_History[])DataReader.MSSQL_DB_Get(
                typeof(dtVS_History),
                "VS_History_GetLastForUserID",
                new SqlParameter[]
                {
                    new SqlParameter("@UserID", _UserID ),
                    new SqlParameter("@AppCode", _AppCode ),
                });
        }
    }
}
