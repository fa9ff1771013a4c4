/*
 * Maps one language row between a DataRow and typed properties and wraps the VS_Langs_* database
 * calls, all of them routed through DataReader. Reads pass typeof(dtVS_Langs) and a procedure name
 * to DataReader and cast what comes back. Writes send a SqlParameter array and read the key back
 * from the returned parameter collection. The instance DB_Update forwards the object's own
 * properties to the static one.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Bramero.Base.Data;

namespace Bramero.Vision.Lib.Data
{
    #region dtVS_Langs
    public sealed class dtVS_Langs
    {
        /// <summary>
        /// Column names the DataRow constructor looks up.
        /// </summary>
        public const string FName_LangID = "LangID";
        public const string FName_LangName = "LangName";
        #region Constructors

        /// <summary>
        /// Copies each column that is not DBNull, so a null column leaves its field null. A missing
        /// column makes the DataRow indexer throw, and a non-string value makes the cast throw.
        /// </summary>
        public dtVS_Langs(DataRow Row)
	    {
		    if (Row[FName_LangID] != DBNull.Value)
			    pF_LangID = (string)Row[FName_LangID];
		    if (Row[FName_LangName] != DBNull.Value)
			    pF_LangName = (string)Row[FName_LangName];
		
	    }

        public dtVS_Langs()
        {
        }

        #endregion

        #region Data
        #region LangID
        private string pF_LangID;
        public string F_LangID
        {
            set { pF_LangID = value; }
            get { return pF_LangID; }
        }
        #endregion

        #region LangName
        private string pF_LangName;
        public string F_LangName
        {
            set { pF_LangName = value; }
            get { return pF_LangName; }
        }
        #endregion
        #endregion

        #region API Methods

        #region DB_Update
        public static dtVS_Langs DB_Update(string _LangID, string _LangName)
        {
            SqlParameter pLangID = new SqlParameter();
            pLangID.ParameterName = "@LangID";
            pLangID.Value = _LangID;
            pLangID.Direction = ParameterDirection.InputOutput;
            pLangID.DbType = DbType.String;
            // Size 50 bounds the string this parameter carries in both directions.
            pLangID.Size = 50;

            SqlParameter[] pData =  {
				pLangID ,
				new SqlParameter("@LangName", _LangName== null ? (object)DBNull.Value : (object)_LangName)				
			};
            SqlParameterCollection _params = DataReader.MSSQL_DB_Update("VS_Langs_Update", pData);


            dtVS_Langs _Info = new dtVS_Langs();
            // If @LangID comes back as DBNull, this cast throws InvalidCastException.
            _Info.F_LangID = (string)_params["@LangID"].Value;
            _Info.F_LangName = _LangName;
            return _Info;
        }

        /// <summary>
        /// Returns a new object and leaves this instance unchanged, including its key.
        /// </summary>
        public dtVS_Langs DB_Update()
        {
            return DB_Update(F_LangID, F_LangName);
        }


        #endregion

        #region DB_Remove
        public static void DB_Remove(string _LangID)
        {
            DataReader.MSSQL_DB_Remove("VS_Langs_Remove", new SqlParameter("@LangID", _LangID));
        }
        #endregion

        #region DB_GetByID
        public static dtVS_Langs DB_GetByID(string _LangID)
        {
            return (dtVS_Langs)DataReader.MSSQL_DB_GetRow(typeof(dtVS_Langs), "VS_Langs_GetByID",
                new SqlParameter("@LangID", _LangID));
        }

        #endregion

        #region DB_Get
        public static dtVS_Langs[] DB_Get()
        {
            return (dtVS_Langs[])DataReader.MSSQL_DB_Get(typeof(dtVS_Langs), "VS_Langs_Get");
        }
        #endregion

        #region DB_Search
        /// <summary>
        /// Both arguments are passed as given, without the null-to-DBNull step used in DB_Update.
        /// </summary>
        public static dtVS_Langs[] DB_Search(string _LangID, string _LangName)
        {
            SqlParameter[] pSearch = {
				new SqlParameter("@LangID", _LangID),
				new SqlParameter("@LangName", _LangName)				
			};

            return (dtVS_Langs[])DataReader.MSSQL_DB_Get(typeof(dtVS_Langs), "VS_Langs_Search", pSearch);
        }
        #endregion
        #endregion
    }
    #endregion
}
