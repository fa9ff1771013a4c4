/*
 * Holds one record of scoping data filled from a DataRow: app code, WWW, user, group, department
 * and section, plus type, active flag, ordering, start form, four r-prefixed fields and a
 * start/end date range. Three static queries take the same six scope values. Two of them return a
 * single record through MSSQL_DB_GetRow, and the third returns a string through an output
 * parameter. The type has no save or delete methods.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Bramero.Base.Data;

namespace Bramero.Vision.Lib.Data
{
    /// <summary>
    /// Marked Serializable; every field is a string, bool, int or DateTime, so instances can go
    /// through serializers that honour this attribute.
    /// </summary>
    [Serializable]
    public sealed class dtVS_Initialize
    {
        /// <summary>
        /// Column names read by the DataRow constructor; every one must exist in the result set or
        /// the indexer throws ArgumentException.
        /// </summary>
        public const String FName_ID = "ID";
        public const String FName_AppCode = "AppCode";
        public const String FName_WWW = "WWW";
        public const String FName_UserID = "UserID";
        public const String FName_GroupID = "GroupID";
        public const String FName_DepartmentID = "DepartmentID";
        public const String FName_SectionID = "SectionID";
        public const String FName_Type = "Type";
        public const String FName_IsActive = "IsActive";
        public const String FName_Ordered = "Ordered";
        public const String FName_StartFormID = "StartFormID";
        public const String FName_rID = "rID";
        public const String FName_rUserID = "rUserID";
        public const String FName_rDepartmentID = "rDepartmentID";
        public const String FName_rSectionID = "rSectionID";
        public const String FName_StartDate = "StartDate";
        public const String FName_EndDate = "EndDate";
        
        /// <summary>
        /// Not read from any row and starts empty; it is set only by code outside this type.
        /// </summary>
        public string CurrrntFormID = "";

        private String pF_ID;
        private String pF_AppCode;
        private String pF_WWW;
        private String pF_UserID;
        private String pF_GroupID;
        private String pF_DepartmentID;
        private String pF_SectionID;
        private String pF_Type;
        private Boolean pF_IsActive;
        private Int32 pF_Ordered;
        private String pF_StartFormID;
        private String pF_rID;
        private String pF_rUserID;
        private String pF_rDepartmentID;
        private String pF_rSectionID;
        private DateTime pF_StartDate;
        private DateTime pF_EndDate;

        /// <summary>
        /// All seventeen columns are read. IsActive uses Boolean.Parse on the bool's text, Ordered
        /// uses Int32.Parse, and the two dates go through DateTime.Parse of their current-culture
        /// text, which drops fractions of a second. A DBNull column leaves the field at its
        /// default, for example EndDate at DateTime.MinValue.
        /// </summary>
        public dtVS_Initialize(DataRow Row)
        {
            if (Row[FName_ID] != DBNull.Value) { pF_ID = (String)Row[FName_ID]; }
            if (Row[FName_AppCode] != DBNull.Value) { pF_AppCode = (String)Row[FName_AppCode]; }
            if (Row[FName_WWW] != DBNull.Value) { pF_WWW = (String)Row[FName_WWW]; }
            if (Row[FName_UserID] != DBNull.Value) { pF_UserID = (String)Row[FName_UserID]; }
            if (Row[FName_GroupID] != DBNull.Value) { pF_GroupID = (String)Row[FName_GroupID]; }
            if (Row[FName_DepartmentID] != DBNull.Value) { pF_DepartmentID = (String)Row[FName_DepartmentID]; }
            if (Row[FName_SectionID] != DBNull.Value) { pF_SectionID = (String)Row[FName_SectionID]; }
            if (Row[FName_Type] != DBNull.Value) { pF_Type = (String)Row[FName_Type]; }
            if (Row[FName_IsActive] != DBNull.Value) { pF_IsActive = Boolean.Parse(Row[FName_IsActive].ToString()); }
            if (Row[FName_Ordered] != DBNull.Value) { pF_Ordered = Int32.Parse(Row[FName_Ordered].ToString()); }
            if (Row[FName_StartFormID] != DBNull.Value) { pF_StartFormID = (String)Row[FName_StartFormID]; }
            if (Row[FName_rID] != DBNull.Value) { pF_rID = (String)Row[FName_rID]; }
            if (Row[FName_rUserID] != DBNull.Value) { pF_rUserID = (String)Row[FName_rUserID]; }
            if (Row[FName_rDepartmentID] != DBNull.Value) { pF_rDepartmentID = (String)Row[FName_rDepartmentID]; }
            if (Row[FName_rSectionID] != DBNull.Value) { pF_rSectionID = (String)Row[FName_rSectionID]; }
            if (Row[FName_StartDate] != DBNull.Value) { pF_StartDate = DateTime.Parse(Row[FName_StartDate].ToString()); }
            if (Row[FName_EndDate] != DBNull.Value) { pF_EndDate = DateTime.Parse(Row[FName_EndDate].ToString()); }
        }

        public dtVS_Initialize()
        {
        }

        public String F_ID { get { return pF_ID; } set { pF_ID = value; } }
        public String F_AppCode { get { return pF_AppCode; } set { pF_AppCode = value; } }
        public String F_WWW { get { return pF_WWW; } set { pF_WWW = value; } }
        public String F_UserID { get { return pF_UserID; } set { pF_UserID = value; } }
        public String F_GroupID { get { return pF_GroupID; } set { pF_GroupID = value; } }
        public String F_DepartmentID { get { return pF_DepartmentID; } set { pF_DepartmentID = value; } }
        public String F_SectionID { get { return pF_SectionID; } set { pF_SectionID = value; } }
        public String F_Type { get { return pF_Type; } set { pF_Type = value; } }
        public Boolean F_IsActive { get { return pF_IsActive; } set { pF_IsActive = value; } }
        public Int32 F_Ordered { get { return pF_Ordered; } set { pF_Ordered = value; } }
        public String F_StartFormID { get { return pF_StartFormID; } set { pF_StartFormID = value; } }
        public String F_rID { get { return pF_rID; } set { pF_rID = value; } }
        public String F_rUserID { get { return pF_rUserID; } set { pF_rUserID = value; } }
        public String F_rDepartmentID { get { return pF_rDepartmentID; } set { pF_rDepartmentID = value; } }
        public String F_rSectionID { get { return pF_rSectionID; } set { pF_rSectionID = value; } }
        public DateTime F_StartDate { get { return pF_StartDate; } set { pF_StartDate = value; } }
        public DateTime F_EndDate { get { return pF_EndDate; } set { pF_EndDate = value; } }





        /// <summary>
        /// All six scope strings are passed as given, so a null argument is a parameter with a null
        /// Value rather than DBNull. The result is a single record returned by MSSQL_DB_GetRow and
        /// cast to this type.
        /// </summary>
        public static dtVS_Initialize DB_GetActive(
            String _AppCode, 
            String _WWW, 
            String _UserID, 
            String _GroupID, 
            String _DepartmentID, 
            String _SectionID)
        {
            SqlParameter[] SqlPars =
            {
                new SqlParameter("@AppCode", _AppCode),
                new SqlParameter("@WWW", _WWW),
                new SqlParameter("@UserID", _UserID),
                new SqlParameter("@GroupID", _GroupID),
                new SqlParameter("@DepartmentID", _DepartmentID),
                new SqlParameter("@SectionID", _SectionID)
            };
            return (dtVS_Initialize)DataReader.MSSQL_DB_GetRow(
                typeof(dtVS_Initialize), "VS_Initialize_GetActive", SqlPars);
        }

        /// <summary>
        /// Same six parameters and single-record result as DB_GetActive, but from a separate
        /// procedure.
        /// </summary>
        public static dtVS_Initialize DB_GetActiveNews(
            String _AppCode,
            String _WWW,
            String _UserID,
            String _GroupID,
            String _DepartmentID,
            String _SectionID)
        {
            SqlParameter[] SqlPars =
            {
                new SqlParameter("@AppCode", _AppCode),
                new SqlParameter("@WWW", _WWW),
                new SqlParameter("@UserID", _UserID),
                new SqlParameter("@GroupID", _GroupID),
                new SqlParameter("@DepartmentID", _DepartmentID),
                new SqlParameter("@SectionID", _SectionID)
            };
            return (dtVS_Initialize)DataReader.MSSQL_DB_GetRow(
                typeof(dtVS_Initialize), "VS_Initialize_GetActiveNews", SqlPars);
        }

        /// <summary>
        /// Returns a string rather than a record, read from an output parameter after the procedure
        /// runs.
        /// </summary>
        public static string DB_GetActiveNotifityInfo(
            String _AppCode,
            String _WWW,
            String _UserID,
            String _GroupID,
            String _DepartmentID,
            String _SectionID)
        {
            // NVarChar with Size -1 maps to nvarchar(max), so the returned text is not cut to a
            // fixed length. InputOutput with an initial empty string means a value is always sent
            // in.
            SqlParameter RetPar = new SqlParameter();

            RetPar.ParameterName = "@Notifity";
            RetPar.Direction = ParameterDirection.InputOutput;
            RetPar.SqlDbType = SqlDbType.NVarChar;
            RetPar.Size = -1;
            RetPar.Value = "";

            SqlParameter[] SqlPars =
            {
                new SqlParameter("@AppCode", _AppCode),
                new SqlParameter("@WWW", _WWW),
                new SqlParameter("@UserID", _UserID),
                new SqlParameter("@GroupID", _GroupID),
                new SqlParameter("@DepartmentID", _DepartmentID),
                new SqlParameter("@SectionID", _SectionID),
                RetPar
            };
            SqlParameterCollection Result = DataReader.MSSQL_DB_Update("VS_Initialize_GetActiveNotifityInfo", SqlPars);
            // The returned value is cast directly, so a NULL output comes back as DBNull and the
            // cast throws InvalidCastException.
            return (string)Result["@Notifity"].Value;
        }
    }
}
