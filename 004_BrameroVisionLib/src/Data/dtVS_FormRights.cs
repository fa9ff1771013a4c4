/*
 * Holds one VS_FormRights record, a pairing of a UserID with a FormID, and wraps the
 * VS_FormRights_* stored procedures through the Bramero.Base.Data.DataReader helper. The DataRow
 * constructor copies the two columns, and the static DB_ methods send parameters and cast the
 * results to this type or an array of it. Argument order differs between the methods: DB_Update
 * and DB_Search take UserID first, while DB_Remove and DB_GetByID take FormID first.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Bramero.Vision.Lib.Data
{
    public sealed class dtVS_FormRights
    {
        #region " Fields' names (for dynamically sql generating)"
        public const string FName_UserID = "UserID";
        public const string FName_FormID = "FormID";
        #endregion

        #region " Class properties and field extensions"

        private string pF_UserID;
        private string pF_FormID;
        #endregion

        /// <summary>
        /// A DBNull column leaves its field null; any other value must already be a string, or the
        /// cast throws InvalidCastException. A missing column makes the indexer throw
        /// ArgumentException.
        /// </summary>
        public dtVS_FormRights(DataRow Row)
        {
            if (Row[FName_UserID] != DBNull.Value) this.pF_UserID = (string)Row[FName_UserID];
            if (Row[FName_FormID] != DBNull.Value) this.pF_FormID = (string)Row[FName_FormID];
        }

        public dtVS_FormRights()
        {
        }
   
        #region " Properties"

        public string F_UserID
        {
            get { return pF_UserID; }
            set { pF_UserID = value; }
        }
        public string F_FormID
        {
            get { return pF_FormID; }
            set { pF_FormID = value; }
        }

        #endregion

        #region " Methods"

        public static dtVS_FormRights DB_Update(string _UserID, string _FormID)
        {
            // Both key parts are sent as in-out strings of up to 50 characters, and the returned
            // object takes both of its values from what the procedure writes back.
            SqlParameter Para01 = new SqlParameter
            {
                ParameterName ="@FormID",
                Value = _FormID,
                Direction = ParameterDirection.InputOutput,
                DbType = DbType.String,
                Size = 50,
            };
            SqlParameter Para02 = new SqlParameter
            {
                ParameterName ="@UserID",
                Value = _UserID,
                Direction = ParameterDirection.InputOutput,
                DbType = DbType.String,
                Size = 50,
            };
            SqlParameter[] Paras = new SqlParameter[]{
                    Para01,
                    Para02,
				
            };
            SqlParameterCollection Coll = Bramero.Base.Data.DataReader.MSSQL_DB_Update("VS_FormRights_Update", Paras);
            return new dtVS_FormRights
            {
                F_UserID = (string)Coll["@UserID"].Value,
                F_FormID = (string)Coll["@FormID"].Value,
            };
        }
        /// <summary>
        /// Returns a new object built from this instance's current values and leaves this instance
        /// unchanged.
        /// </summary>
        public dtVS_FormRights DB_Update()
        {
            return DB_Update(F_UserID,F_FormID);
        }

        /// <summary>
        /// FormID comes first here, the reverse of DB_Update, so positional callers must match this
        /// order.
        /// </summary>
        public static void DB_Remove(string _FormID, string _UserID)
        {
            Bramero.Base.Data.DataReader.MSSQL_DB_Remove("VS_FormRights_Remove", new SqlParameter("@FormID",_FormID), new SqlParameter("@UserID",_UserID));
        }

        public static dtVS_FormRights DB_GetByID(string _FormID, string _UserID)
        {
            return (dtVS_FormRights)Bramero.Base.Data.DataReader.MSSQL_DB_GetRow(typeof(dtVS_FormRights), "VS_FormRights_GetByID", new SqlParameter("@FormID",_FormID), new SqlParameter("@UserID",_UserID));
        }

        public static dtVS_FormRights[] DB_Get()
        {
            return (dtVS_FormRights[])Bramero.Base.Data.DataReader.MSSQL_DB_Get(typeof(dtVS_FormRights), "VS_FormRights_Get");
        }

        public static dtVS_FormRights[] DB_Search(string _UserID, string _FormID)
        {
            // Null arguments are passed unchanged here, not converted to DBNull.Value.
            SqlParameter[] Paras = new SqlParameter[]{
                    new SqlParameter("@UserID",_UserID),
                    new SqlParameter("@FormID",_FormID),
					
            };
            return (dtVS_FormRights[])Bramero.Base.Data.DataReader.MSSQL_DB_Get(typeof(dtVS_FormRights), "VS_FormRights_Search", Paras);
        }

        public static dtVS_FormRights[] DB_GetByUserID(string _UserID)
        {
            return (dtVS_FormRights[])Bramero.Base.Data.DataReader.MSSQL_DB_Get(typeof(dtVS_FormRights), "VS_FormRights_GetByUserID", new SqlParameter("@UserID",_UserID));
        }

        public static void DB_RemoveByUserID(string _UserID)
        {
            // Sends only UserID to VS_FormRights_RemoveByUserID, unlike DB_Remove, which sends
            // both key parts.
            Bramero.Base.Data.DataReader.MSSQL_DB_Remove("VS_FormRights_RemoveByUserID", new SqlParameter("@UserID",_UserID));
        }

        #endregion

    }
}
