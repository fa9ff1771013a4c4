/*
 * Maps one saved report row, which holds a name, the SELECT, FROM, WHERE and ORDER BY text, an
 * owner UserID and an IsPublic flag, to typed properties. It also wraps the VS_Reports_* calls
 * through DataReader. Rows come in through the DataRow constructor or through DataReader reads
 * that are given typeof(dtVS_Reports). DB_Update sends every field and takes only the key back
 * from the server. The instance DB_Update is a thin forwarder, and DB_GetByUserID narrows reads to
 * one owner.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Bramero.Base.Data;

namespace Bramero.Vision.Lib.Data
{
    #region dtVS_Reports
    public sealed class dtVS_Reports
    {
        /// <summary>
        /// Column names read by the DataRow constructor; the four SQL* columns hold query text as
        /// plain strings.
        /// </summary>
        public const string FName_ReportID = "ReportID";
        public const string FName_ReportName = "ReportName";
        public const string FName_SQLSelect = "SQLSelect";
        public const string FName_SQLFrom = "SQLFrom";
        public const string FName_SQLWhere = "SQLWhere";
        public const string FName_SQLOrderBy = "SQLOrderBy";
        public const string FName_UserID = "UserID";
        public const string FName_IsPublic = "IsPublic";
        #region Constructors

        /// <summary>
        /// Each string column is copied only when not DBNull, so an absent value stays null.
        /// IsPublic stays false when DBNull.
        /// </summary>
        public dtVS_Reports(DataRow Row)
	    {
		    if (Row[FName_ReportID] != DBNull.Value)
			    pF_ReportID = (string)Row[FName_ReportID];
		    if (Row[FName_ReportName] != DBNull.Value)
			    pF_ReportName = (string)Row[FName_ReportName];
		    if (Row[FName_SQLSelect] != DBNull.Value)
			    pF_SQLSelect = (string)Row[FName_SQLSelect];
		    if (Row[FName_SQLFrom] != DBNull.Value)
			    pF_SQLFrom = (string)Row[FName_SQLFrom];
		    if (Row[FName_SQLWhere] != DBNull.Value)
			    pF_SQLWhere = (string)Row[FName_SQLWhere];
		    if (Row[FName_SQLOrderBy] != DBNull.Value)
			    pF_SQLOrderBy = (string)Row[FName_SQLOrderBy];
		    if (Row[FName_UserID] != DBNull.Value)
			    pF_UserID = (string)Row[FName_UserID];
		    // IsPublic goes through ToString and Boolean.Parse. A bool column gives "True" or
		    // "False", which parses. Text such as "1" throws FormatException.
		    if (Row[FName_IsPublic] != DBNull.Value)
			    pF_IsPublic = Boolean.Parse(Row[FName_IsPublic].ToString());
		
	    }

        public dtVS_Reports()
        {
        }

        #endregion

        #region Data
        #region ReportID
        private string pF_ReportID;
        public string F_ReportID
        {
            set { pF_ReportID = value; }
            get { return pF_ReportID; }
        }
        #endregion

        #region ReportName
        private string pF_ReportName;
        public string F_ReportName
        {
            set { pF_ReportName = value; }
            get { return pF_ReportName; }
        }
        #endregion

        #region SQLSelect
        private string pF_SQLSelect;
        public string F_SQLSelect
        {
            set { pF_SQLSelect = value; }
            get { return pF_SQLSelect; }
        }
        #endregion

        #region SQLFrom
        private string pF_SQLFrom;
        public string F_SQLFrom
        {
            set { pF_SQLFrom = value; }
            get { return pF_SQLFrom; }
        }
        #endregion

        #region SQLWhere
        private string pF_SQLWhere;
        public string F_SQLWhere
        {
            set { pF_SQLWhere = value; }
            get { return pF_SQLWhere; }
        }
        #endregion

        #region SQLOrderBy
        private string pF_SQLOrderBy;
        public string F_SQLOrderBy
        {
            set { pF_SQLOrderBy = value; }
            get { return pF_SQLOrderBy; }
        }
        #endregion

        #region UserID
        private string pF_UserID;
        public string F_UserID
        {
            set { pF_UserID = value; }
            get { return pF_UserID; }
        }
        #endregion

        #region IsPublic
        private bool pF_IsPublic;
        public bool F_IsPublic
        {
            set { pF_IsPublic = value; }
            get { return pF_IsPublic; }
        }
        #endregion
        #endregion

        #region API Methods

        #region DB_Update
        public static dtVS_Reports DB_Update(string _ReportID, string _ReportName, string _SQLSelect, string _SQLFrom, string _SQLWhere, string _SQLOrderBy, string _UserID, bool _IsPublic)
        {
            SqlParameter pReportID = new SqlParameter();
            pReportID.ParameterName = "@ReportID";
            pReportID.Value = _ReportID;
            pReportID.Direction = ParameterDirection.InputOutput;
            pReportID.DbType = DbType.String;
            // Size 50 bounds the key string in both directions.
            pReportID.Size = 50;

            SqlParameter[] pData =  {
				pReportID ,
				new SqlParameter("@ReportName", _ReportName== null ? (object)DBNull.Value : (object)_ReportName)				,
				new SqlParameter("@SQLSelect", _SQLSelect== null ? (object)DBNull.Value : (object)_SQLSelect)				,
				new SqlParameter("@SQLFrom", _SQLFrom== null ? (object)DBNull.Value : (object)_SQLFrom)				,
				new SqlParameter("@SQLWhere", _SQLWhere== null ? (object)DBNull.Value : (object)_SQLWhere)				,
				new SqlParameter("@SQLOrderBy", _SQLOrderBy== null ? (object)DBNull.Value : (object)_SQLOrderBy)				,
				new SqlParameter("@UserID", _UserID== null ? (object)DBNull.Value : (object)_UserID)				,
				new SqlParameter("@IsPublic", _IsPublic)				};
            // The returned collection is read by parameter name, so the order of the array does
            // not affect the read-back.
            SqlParameterCollection _params = DataReader.MSSQL_DB_Update("VS_Reports_Update", pData);


            dtVS_Reports _Info = new dtVS_Reports();
            // A DBNull @ReportID makes this cast throw InvalidCastException.
            _Info.F_ReportID = (string)_params["@ReportID"].Value;
            // These fields echo the arguments as passed. Any value the procedure changes on the
            // server is not shown in the returned object.
            _Info.F_ReportName = _ReportName;
            _Info.F_SQLSelect = _SQLSelect;
            _Info.F_SQLFrom = _SQLFrom;
            _Info.F_SQLWhere = _SQLWhere;
            _Info.F_SQLOrderBy = _SQLOrderBy;
            _Info.F_UserID = _UserID;
            _Info.F_IsPublic = _IsPublic;
            return _Info;
        }

        /// <summary>
        /// Saves this instance's values and returns a new object; this instance keeps its old key.
        /// </summary>
        public dtVS_Reports DB_Update()
        {
            return DB_Update(F_ReportID, F_ReportName, F_SQLSelect, F_SQLFrom, F_SQLWhere, F_SQLOrderBy, F_UserID, F_IsPublic);
        }


        #endregion

        #region DB_Remove
        /// <summary>
        /// Deletes by key alone.
        /// </summary>
        public static void DB_Remove(string _ReportID)
        {
            DataReader.MSSQL_DB_Remove("VS_Reports_Remove", new SqlParameter("@ReportID", _ReportID));
        }
        #endregion

        #region DB_GetByID
        public static dtVS_Reports DB_GetByID(string _ReportID)
        {
            return (dtVS_Reports)DataReader.MSSQL_DB_GetRow(typeof(dtVS_Reports), "VS_Reports_GetByID",
                new SqlParameter("@ReportID", _ReportID));
        }
        #endregion

        #region DB_Get
        public static dtVS_Reports[] DB_Get()
        {
            return (dtVS_Reports[])DataReader.MSSQL_DB_Get(typeof(dtVS_Reports), "VS_Reports_Get");
        }
        #endregion

        #region DB_Search
        /// <summary>
        /// Strings are passed as given. Because _IsPublic is not nullable, every search carries a
        /// true or false value for it.
        /// </summary>
        public static dtVS_Reports[] DB_Search(string _ReportID, string _ReportName, string _SQLSelect, string _SQLFrom, string _SQLWhere, string _SQLOrderBy, string _UserID, bool _IsPublic)
        {
            SqlParameter[] pSearch = {
				new SqlParameter("@ReportID", _ReportID),
				new SqlParameter("@ReportName", _ReportName),
				new SqlParameter("@SQLSelect", _SQLSelect),
				new SqlParameter("@SQLFrom", _SQLFrom),
				new SqlParameter("@SQLWhere", _SQLWhere),
				new SqlParameter("@SQLOrderBy", _SQLOrderBy),
				new SqlParameter("@UserID", _UserID),
				new SqlParameter("@IsPublic", _IsPublic)				
			};

            return (dtVS_Reports[])DataReader.MSSQL_DB_Get(typeof(dtVS_Reports), "VS_Reports_Search", pSearch);
        }

        /// <summary>
        /// Reads only the reports for one UserID, using the same column mapping as every other read
        /// here.
        /// </summary>
        public static dtVS_Reports[] DB_GetByUserID(string _UserID)
        {
            return (dtVS_Reports[])DataReader.MSSQL_DB_Get(typeof(dtVS_Reports), "VS_Reports_GetByUserID",
                new SqlParameter("@UserID", _UserID));
        }
        #endregion
        #endregion
    }
    #endregion
}
