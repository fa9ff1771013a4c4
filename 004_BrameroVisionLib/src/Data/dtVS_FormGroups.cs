/*
 * Holds one VS_FormGroups record as a plain object and wraps the VS_FormGroups_* stored procedures
 * that read and write such records. Rows come in through the DataRow constructor, which copies
 * each non-null column into a private field. Each static DB_ method builds a SqlParameter list and
 * hands it, with a procedure name, to the Bramero.Base.Data.DataReader helper. It then casts what
 * the helper returns to this type or to an array of it. No state is shared between calls, and each
 * method makes one call to that helper.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Bramero.Vision.Lib.Data
{
    public sealed class dtVS_FormGroups
    {
        #region " Fields' names (for dynamically sql generating)"
        /// <summary>
        /// The constructor uses these strings to index the DataRow, so each one must match a column
        /// name in the procedure's result exactly; a row without that column makes the indexer
        /// throw ArgumentException.
        /// </summary>
        public const string FName_GroupID = "GroupID";
        public const string FName_ParentID = "ParentID";
        public const string FName_GroupDesc = "GroupDesc";
        #endregion

        #region " Class properties and field extensions"

        private string pF_GroupID;
        private string pF_ParentID;
        private string pF_GroupDesc;
        #endregion

        /// <summary>
        /// A DBNull column is skipped and its field stays null. Any other value must already be a
        /// string, because the direct cast throws InvalidCastException for other types.
        /// </summary>
        public dtVS_FormGroups(DataRow Row)
        {
            if (Row[FName_GroupID] != DBNull.Value) this.pF_GroupID = (string)Row[FName_GroupID];
            if (Row[FName_ParentID] != DBNull.Value) this.pF_ParentID = (string)Row[FName_ParentID];
            if (Row[FName_GroupDesc] != DBNull.Value) this.pF_GroupDesc = (string)Row[FName_GroupDesc];
        }

        public dtVS_FormGroups()
        {
        }
   
        #region " Properties"

        public string F_GroupID
        {
            get { return pF_GroupID; }
            set { pF_GroupID = value; }
        }
        public string F_ParentID
        {
            get { return pF_ParentID; }
            set { pF_ParentID = value; }
        }
        public string F_GroupDesc
        {
            get { return pF_GroupDesc; }
            set { pF_GroupDesc = value; }
        }

        #endregion

        #region " Methods"

        public static dtVS_FormGroups DB_Update(string _GroupID, string _ParentID, string _GroupDesc)
        {
            // The key is sent as an in-out string of up to 50 characters, so the procedure can
            // write back the GroupID it used; that written-back value becomes the key of the
            // returned object.
            SqlParameter Para01 = new SqlParameter
            {
                ParameterName ="@GroupID",
                Value = _GroupID,
                Direction = ParameterDirection.InputOutput,
                DbType = DbType.String,
                Size = 50,
            };
            SqlParameter[] Paras = new SqlParameter[]{
                    Para01,
					new SqlParameter("@ParentID",_ParentID == null ? (object)DBNull.Value : _ParentID ),
					new SqlParameter("@GroupDesc",_GroupDesc == null ? (object)DBNull.Value : _GroupDesc ),
				
            };
            SqlParameterCollection Coll = Bramero.Base.Data.DataReader.MSSQL_DB_Update("VS_FormGroups_Update", Paras);
            // Only GroupID is read back from the call; ParentID and GroupDesc are copied from the
            // arguments, not reloaded from the database.
            return new dtVS_FormGroups
            {
                F_GroupID = (string)Coll["@GroupID"].Value,
                F_ParentID = _ParentID,
                F_GroupDesc = _GroupDesc,
            };
        }
        /// <summary>
        /// Saves this object's current property values and returns a new object. This instance is
        /// not changed, so a GroupID written back by the procedure is found only in the result.
        /// </summary>
        public dtVS_FormGroups DB_Update()
        {
            return DB_Update(F_GroupID,F_ParentID,F_GroupDesc);
        }

        public static void DB_Remove(string _GroupID)
        {
            Bramero.Base.Data.DataReader.MSSQL_DB_Remove("VS_FormGroups_Remove", new SqlParameter("@GroupID",_GroupID));
        }

        public static dtVS_FormGroups DB_GetByID(string _GroupID)
        {
            return (dtVS_FormGroups)Bramero.Base.Data.DataReader.MSSQL_DB_GetRow(typeof(dtVS_FormGroups), "VS_FormGroups_GetByID", new SqlParameter("@GroupID",_GroupID));
        }

        public static dtVS_FormGroups[] DB_Get()
        {
            return (dtVS_FormGroups[])Bramero.Base.Data.DataReader.MSSQL_DB_Get(typeof(dtVS_FormGroups), "VS_FormGroups_Get");
        }

        public static dtVS_FormGroups[] DB_Search(string _GroupID, string _ParentID, string _GroupDesc)
        {
            // Unlike DB_Update, null arguments are passed as they are here and are not converted
            // to DBNull.Value.
            SqlParameter[] Paras = new SqlParameter[]{
                    new SqlParameter("@GroupID",_GroupID),
                    new SqlParameter("@ParentID",_ParentID),
                    new SqlParameter("@GroupDesc",_GroupDesc),
					
            };
            return (dtVS_FormGroups[])Bramero.Base.Data.DataReader.MSSQL_DB_Get(typeof(dtVS_FormGroups), "VS_FormGroups_Search", Paras);
        }

        public static dtVS_FormGroups[] DB_GetByParentID(string _ParentID)
        {
            // Sends only the ParentID value to VS_FormGroups_GetByParentID and casts the helper's
            // result to an array of this type.
            return (dtVS_FormGroups[])Bramero.Base.Data.DataReader.MSSQL_DB_Get(typeof(dtVS_FormGroups), "VS_FormGroups_GetByParentID", new SqlParameter("@ParentID",_ParentID));
        }

        public static dtVS_FormGroups[] DB_GetMain()
        {
            return (dtVS_FormGroups[])Bramero.Base.Data.DataReader.MSSQL_DB_Get(typeof(dtVS_FormGroups), "VS_FormGroups_GetMain");
        }

        public static dtVS_FormGroups[] DB_GetSorted()
        {
            return (dtVS_FormGroups[])Bramero.Base.Data.DataReader.MSSQL_DB_Get(typeof(dtVS_FormGroups), "VS_FormGroups_GetSorted");
        }

        #endregion

    }
}
