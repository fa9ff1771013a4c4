/*
 * Maps one access-rights row to typed string properties and wraps the VS_Rights_* calls through
 * DataReader. The row is keyed by UserID, FormID, FieldID and Cond, and it carries a Rights value
 * and four r* flag columns. On update all four key parts travel as InputOutput parameters, and the
 * returned object takes them from the server. Reads cast what DataReader returns for
 * typeof(dtVS_Rights). Extra helpers cover a short update that fills in defaults, a lookup by user
 * and ObjectID, and removals by form or by form, field and Cond.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Bramero.Base.Data;

namespace Bramero.Vision.Lib.Data
{
    #region dtVS_Rights
    public sealed class dtVS_Rights
    {
        /// <summary>
        /// Column names the DataRow constructor reads; all nine, including the r* flags, are held
        /// as strings.
        /// </summary>
        public const string FName_UserID = "UserID";
        public const string FName_FormID = "FormID";
        public const string FName_FieldID = "FieldID";
        public const string FName_Rights = "Rights";
        public const string FName_Cond = "Cond";
        public const string FName_rReadOnly = "rReadOnly";
        public const string FName_rVisible = "rVisible";
        public const string FName_rRequire = "rRequire";
        public const string FName_rVisibleCol = "rVisibleCol";
        #region Constructors

        /// <summary>
        /// Each column is copied only when not DBNull, leaving null otherwise. A missing column or
        /// a non-string value, for example a bit-typed flag, throws.
        /// </summary>
        public dtVS_Rights(DataRow Row)
	    {
		    if (Row[FName_UserID] != DBNull.Value)
			    pF_UserID = (string)Row[FName_UserID];
		    if (Row[FName_FormID] != DBNull.Value)
			    pF_FormID = (string)Row[FName_FormID];
		    if (Row[FName_FieldID] != DBNull.Value)
			    pF_FieldID = (string)Row[FName_FieldID];
		    if (Row[FName_Rights] != DBNull.Value)
			    pF_Rights = (string)Row[FName_Rights];
		    if (Row[FName_Cond] != DBNull.Value)
			    pF_Cond = (string)Row[FName_Cond];
		    if (Row[FName_rReadOnly] != DBNull.Value)
			    pF_rReadOnly = (string)Row[FName_rReadOnly];
		    if (Row[FName_rVisible] != DBNull.Value)
			    pF_rVisible = (string)Row[FName_rVisible];
		    if (Row[FName_rRequire] != DBNull.Value)
			    pF_rRequire = (string)Row[FName_rRequire];
		    if (Row[FName_rVisibleCol] != DBNull.Value)
			    pF_rVisibleCol = (string)Row[FName_rVisibleCol];
		
	    }

        public dtVS_Rights()
        {
        }

        #endregion

        #region Data
        #region UserID
        private string pF_UserID;
        public string F_UserID
        {
            set { pF_UserID = value; }
            get { return pF_UserID; }
        }
        #endregion

        #region FormID
        private string pF_FormID;
        public string F_FormID
        {
            set { pF_FormID = value; }
            get { return pF_FormID; }
        }
        #endregion

        #region FieldID
        private string pF_FieldID;
        public string F_FieldID
        {
            set { pF_FieldID = value; }
            get { return pF_FieldID; }
        }
        #endregion

        #region Rights
        private string pF_Rights;
        public string F_Rights
        {
            set { pF_Rights = value; }
            get { return pF_Rights; }
        }
        #endregion

        #region Cond
        private string pF_Cond;
        public string F_Cond
        {
            set { pF_Cond = value; }
            get { return pF_Cond; }
        }
        #endregion

        #region rReadOnly
        private string pF_rReadOnly;
        public string F_rReadOnly
        {
            set { pF_rReadOnly = value; }
            get { return pF_rReadOnly; }
        }
        #endregion

        #region rVisible
        private string pF_rVisible;
        public string F_rVisible
        {
            set { pF_rVisible = value; }
            get { return pF_rVisible; }
        }
        #endregion

        #region rRequire
        private string pF_rRequire;
        public string F_rRequire
        {
            set { pF_rRequire = value; }
            get { return pF_rRequire; }
        }
        #endregion

        #region rVisibleCol
        private string pF_rVisibleCol;
        public string F_rVisibleCol
        {
            set { pF_rVisibleCol = value; }
            get { return pF_rVisibleCol; }
        }
        #endregion
        #endregion

        #region API Methods

        #region DB_Update
        /// <summary>
        /// The four key parts, Cond, FieldID, FormID and UserID, are InputOutput, sized 50, and
        /// read back by name after the call. Rights and the r* flags map null to DBNull.Value and
        /// are echoed as passed.
        /// </summary>
        public static dtVS_Rights DB_Update(string _UserID, string _FormID, string _FieldID, string _Rights, string _Cond, string _rReadOnly, string _rVisible, string _rRequire, string _rVisibleCol)
        {
            SqlParameter pCond = new SqlParameter();
            pCond.ParameterName = "@Cond";
            pCond.Value = _Cond;
            pCond.Direction = ParameterDirection.InputOutput;
            pCond.DbType = DbType.String;
            // Size 50 bounds each key string in both directions.
            pCond.Size = 50;

            SqlParameter pFieldID = new SqlParameter();
            pFieldID.ParameterName = "@FieldID";
            pFieldID.Value = _FieldID;
            pFieldID.Direction = ParameterDirection.InputOutput;
            pFieldID.DbType = DbType.String;
            pFieldID.Size = 50;

            SqlParameter pFormID = new SqlParameter();
            pFormID.ParameterName = "@FormID";
            pFormID.Value = _FormID;
            pFormID.Direction = ParameterDirection.InputOutput;
            pFormID.DbType = DbType.String;
            pFormID.Size = 50;

            SqlParameter pUserID = new SqlParameter();
            pUserID.ParameterName = "@UserID";
            pUserID.Value = _UserID;
            pUserID.Direction = ParameterDirection.InputOutput;
            pUserID.DbType = DbType.String;
            pUserID.Size = 50;

            // The array order differs from the signature order, for example rVisibleCol before
            // rRequire. This is harmless because parameters are matched by name.
            SqlParameter[] pData =  {
				pCond,
				pFieldID,
				pFormID,
				pUserID,
				new SqlParameter("@Rights", _Rights== null ? (object)DBNull.Value : (object)_Rights)				,
				new SqlParameter("@rReadOnly", _rReadOnly== null ? (object)DBNull.Value : (object)_rReadOnly)				,
				new SqlParameter("@rVisible", _rVisible== null ? (object)DBNull.Value : (object)_rVisible)				,
				new SqlParameter("@rVisibleCol", _rVisibleCol== null ? (object)DBNull.Value : (object)_rVisibleCol)				,
				new SqlParameter("@rRequire", _rRequire== null ? (object)DBNull.Value : (object)_rRequire)				};
            SqlParameterCollection _params = DataReader.MSSQL_DB_Update("VS_Rights_Update", pData);


            dtVS_Rights _Info = new dtVS_Rights();
            // A DBNull value in any key parameter makes its cast throw InvalidCastException.
            _Info.F_UserID = (string)_params["@UserID"].Value;
            _Info.F_FormID = (string)_params["@FormID"].Value;
            _Info.F_FieldID = (string)_params["@FieldID"].Value;
            _Info.F_Rights = _Rights;
            // Cond is taken from the server like the other key parts.
            _Info.F_Cond = (string)_params["@Cond"].Value;
            _Info.F_rReadOnly = _rReadOnly;
            _Info.F_rVisible = _rVisible;
            _Info.F_rVisibleCol = _rVisibleCol;
            _Info.F_rRequire = _rRequire;
            return _Info;
        }

        /// <summary>
        /// Forwards this instance's nine values and returns a new object; this instance is not
        /// updated.
        /// </summary>
        public dtVS_Rights DB_Update()
        {
            return DB_Update(F_UserID, F_FormID, F_FieldID, F_Rights, F_Cond, F_rReadOnly, F_rVisible, F_rRequire, F_rVisibleCol);
        }


        #endregion

        #region DB_Remove
        /// <summary>
        /// Key order here is Cond, FieldID, FormID, UserID, the reverse of DB_Update's UserID,
        /// FormID, FieldID then Cond.
        /// </summary>
        public static void DB_Remove(string _Cond, string _FieldID, string _FormID, string _UserID)
        {
            DataReader.MSSQL_DB_Remove("VS_Rights_Remove", new SqlParameter("@Cond", _Cond), new SqlParameter("@FieldID", _FieldID), new SqlParameter("@FormID", _FormID), new SqlParameter("@UserID", _UserID));
        }
        #endregion

        #region DB_GetByID
        /// <summary>
        /// Uses the same reversed key order as DB_Remove.
        /// </summary>
        public static dtVS_Rights DB_GetByID(string _Cond, string _FieldID, string _FormID, string _UserID)
        {
            return (dtVS_Rights)DataReader.MSSQL_DB_GetRow(typeof(dtVS_Rights), "VS_Rights_GetByID",
                new SqlParameter("@Cond", _Cond), new SqlParameter("@FieldID", _FieldID), new SqlParameter("@FormID", _FormID), new SqlParameter("@UserID", _UserID));
        }
        #endregion

        #region DB_Get
        public static dtVS_Rights[] DB_Get()
        {
            return (dtVS_Rights[])DataReader.MSSQL_DB_Get(typeof(dtVS_Rights), "VS_Rights_Get");
        }
        #endregion

        #region DB_Search
        /// <summary>
        /// All nine values are passed as given, with no DBNull conversion.
        /// </summary>
        public static dtVS_Rights[] DB_Search(string _UserID, string _FormID, string _FieldID, string _Rights, string _Cond, string _rReadOnly, string _rVisible, string _rRequire, string _rVisibleCol)
        {
            SqlParameter[] pSearch = {
				new SqlParameter("@UserID", _UserID),
				new SqlParameter("@FormID", _FormID),
				new SqlParameter("@FieldID", _FieldID),
				new SqlParameter("@Rights", _Rights),
				new SqlParameter("@Cond", _Cond),
				new SqlParameter("@rReadOnly", _rReadOnly),
				new SqlParameter("@rVisible", _rVisible),
				new SqlParameter("@rVisibleCol", _rVisibleCol),
				new SqlParameter("@rRequire", _rRequire)				
			};

            return (dtVS_Rights[])DataReader.MSSQL_DB_Get(typeof(dtVS_Rights), "VS_Rights_Search", pSearch);
        }
        #endregion
        /// <summary>
        /// Fills Cond with an empty string, which is sent as a value and not as DBNull. The four
        /// flags are null and become DBNull.Value in the full overload. For example, DB_Update("u",
        /// "f", "x", "r") saves the key ("u", "f", "x", "").
        /// </summary>
        public static dtVS_Rights DB_Update(string _UserID, string _FormID, string _FieldID, string _Rights)
        {
            return DB_Update(_UserID, _FormID, _FieldID, _Rights, "", null, null, null, null);
        }

        public static dtVS_Rights[] DB_GetByObjectIDForUser(string _UserID, string _ObjectID)
        {
            SqlParameter[] pSearch = {
				new SqlParameter("@UserID", _UserID),
				new SqlParameter("@ObjectID", _ObjectID)				
			};
            return (dtVS_Rights[])DataReader.MSSQL_DB_Get(typeof(dtVS_Rights), "VS_Rights_GetByObjectIDForUser", pSearch);
        }

        public static void DB_RemoveByFormID(string _FormID)
        {
            DataReader.MSSQL_DB_Remove("VS_Rights_RemoveByFormID", new SqlParameter("@FormID", _FormID));
        }

        /// <summary>
        /// Passes FormID, FieldID and Cond but no UserID.
        /// </summary>
        public static void DB_RemoveByControlID(string _FormID, string _FieldID, string _Cond)
        {
            DataReader.MSSQL_DB_Remove("VS_Rights_RemoveByControlID", new SqlParameter("@FormID", _FormID), new SqlParameter("@FieldID", _FieldID), new SqlParameter("@Cond", _Cond));

        }
        #endregion
    }
    #endregion
}
