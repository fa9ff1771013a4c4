/*
 * Maps one row of a table-and-field catalogue, made of a TableName, a FieldName and a Description,
 * and wraps the VS_Reporttables_* calls through DataReader. The key has two parts, TableName and
 * FieldName, and both travel as InputOutput parameters on update. DB_GetTables returns a raw
 * DataTable. DB_GetByTableName returns typed rows for one table.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Bramero.Base.Data;

namespace Bramero.Vision.Lib.Data
{
    #region dtVS_Reporttables
    public sealed class dtVS_Reporttables
    {
        public const string FName_TableName = "TableName";
        public const string FName_FieldName = "FieldName";
        public const string FName_Description = "Description";
        #region Constructors

        /// <summary>
        /// Copies each column only when it is not DBNull; a missing column or a non-string value
        /// throws.
        /// </summary>
        public dtVS_Reporttables(DataRow Row)
	    {
		    if (Row[FName_TableName] != DBNull.Value)
			    pF_TableName = (string)Row[FName_TableName];
		    if (Row[FName_FieldName] != DBNull.Value)
			    pF_FieldName = (string)Row[FName_FieldName];
		    if (Row[FName_Description] != DBNull.Value)
			    pF_Description = (string)Row[FName_Description];
		
	    }

        public dtVS_Reporttables()
        {
        }

        #endregion

        #region Data

        #region TableName
        private string pF_TableName;
        public string F_TableName
        {
            set { pF_TableName = value; }
            get { return pF_TableName; }
        }
        #endregion

        #region FieldName
        private string pF_FieldName;
        public string F_FieldName
        {
            set { pF_FieldName = value; }
            get { return pF_FieldName; }
        }
        #endregion

        #region Description
        private string pF_Description;
        public string F_Description
        {
            set { pF_Description = value; }
            get { return pF_Description; }
        }
        #endregion
        #endregion

        #region API Methods

        #region DB_Update
        /// <summary>
        /// Both key parts are InputOutput, and the returned object takes them from the values the
        /// procedure leaves. Description is echoed as passed, with null sent as DBNull.Value.
        /// </summary>
        public static dtVS_Reporttables DB_Update(string _TableName, string _FieldName, string _Description)
        {
            SqlParameter pFieldName = new SqlParameter();
            pFieldName.ParameterName = "@FieldName";
            pFieldName.Value = _FieldName;
            pFieldName.Direction = ParameterDirection.InputOutput;
            pFieldName.DbType = DbType.String;
            // Size 50 bounds each key string in both directions.
            pFieldName.Size = 50;

            SqlParameter pTableName = new SqlParameter();
            pTableName.ParameterName = "@TableName";
            pTableName.Value = _TableName;
            pTableName.Direction = ParameterDirection.InputOutput;
            pTableName.DbType = DbType.String;
            pTableName.Size = 50;

            // Array order does not matter for the result, because values are read back by
            // parameter name.
            SqlParameter[] pData =  {
				pFieldName,
				pTableName ,
				new SqlParameter("@Description", _Description== null ? (object)DBNull.Value : (object)_Description)				
			};
            SqlParameterCollection _params = DataReader.MSSQL_DB_Update("VS_Reporttables_Update", pData);


            dtVS_Reporttables _Info = new dtVS_Reporttables();
            // A DBNull value in either key parameter makes its cast throw InvalidCastException.
            _Info.F_TableName = (string)_params["@TableName"].Value;
            _Info.F_FieldName = (string)_params["@FieldName"].Value;
            _Info.F_Description = _Description;
            return _Info;
        }

        /// <summary>
        /// Forwards this instance's values and returns a new object; this instance is left
        /// unchanged.
        /// </summary>
        public dtVS_Reporttables DB_Update()
        {
            return DB_Update(F_TableName, F_FieldName, F_Description);
        }


        #endregion

        #region DB_Remove
        /// <summary>
        /// Takes FieldName first and TableName second, the reverse of DB_Update and DB_Search, so
        /// callers must match this order.
        /// </summary>
        public static void DB_Remove(string _FieldName, string _TableName)
        {
            DataReader.MSSQL_DB_Remove("VS_Reporttables_Remove", new SqlParameter("@FieldName", _FieldName), new SqlParameter("@TableName", _TableName));
        }
        #endregion

        #region DB_GetByID
        /// <summary>
        /// Same argument order as DB_Remove, FieldName then TableName, with the result cast to a
        /// single object.
        /// </summary>
        public static dtVS_Reporttables DB_GetByID(string _FieldName, string _TableName)
        {
            return (dtVS_Reporttables)DataReader.MSSQL_DB_GetRow(typeof(dtVS_Reporttables), "VS_Reporttables_GetByID",
                new SqlParameter("@FieldName", _FieldName), new SqlParameter("@TableName", _TableName));
        }
        #endregion

        #region DB_Get
        public static dtVS_Reporttables[] DB_Get()
        {
            return (dtVS_Reporttables[])DataReader.MSSQL_DB_Get(typeof(dtVS_Reporttables), "VS_Reporttables_Get");
        }
        #endregion

        #region DB_Search
        /// <summary>
        /// All three values are passed as given, with no DBNull conversion.
        /// </summary>
        public static dtVS_Reporttables[] DB_Search(string _TableName, string _FieldName, string _Description)
        {
            SqlParameter[] pSearch = {
				new SqlParameter("@TableName", _TableName),
				new SqlParameter("@FieldName", _FieldName),
				new SqlParameter("@Description", _Description)				
			};

            return (dtVS_Reporttables[])DataReader.MSSQL_DB_Get(typeof(dtVS_Reporttables), "VS_Reporttables_Search", pSearch);
        }
        #endregion

        #region DB_GetTables
        /// <summary>
        /// Returns the DataTable as DataReader produced it, not dtVS_Reporttables objects, so its
        /// columns are whatever VS_Reporttables_GetTables yields.
        /// </summary>
        public static DataTable DB_GetTables()
        {
            DataTable tbl = DataReader.MSSQL_DBDT_Get("VS_Reporttables_GetTables");            
            return tbl;
        }
        #endregion

        #region DB_GetByTableName
        /// <summary>
        /// Same column mapping as DB_Get, filtered to one TableName.
        /// </summary>
        public static dtVS_Reporttables[] DB_GetByTableName(string _TableName)
        {
            return (dtVS_Reporttables[])DataReader.MSSQL_DB_Get(typeof(dtVS_Reporttables), "VS_Reporttables_GetByTableName", new SqlParameter("@TableName", _TableName));
        }
        #endregion
        #endregion
    }
    #endregion
}
