using System;
using System.Data;
using System.Data.SqlClient;
using Bramero.Base.Data;

namespace LibJPK
{
    //----------------------------------------------------
    //--------------------TJPK_XSD------------------------
    //----------------------------------------------------
    /// <summary>
    /// The XSD of one JPK file type and schema version; the schema file itself is in SYFiles
    /// (FileID2).
    /// </summary>
    public sealed class dtJPK_XSD
    {
        #region Zmienne
        public const string FName_FileID2 = "FileID2";

        private String pF_FileID2 = null;
        #endregion

        #region Konstruktory
        public dtJPK_XSD(DataRow Row)
        {
            if (Row[FName_FileID2] != System.DBNull.Value)
            {
                pF_FileID2 = (String)Row[FName_FileID2];
            }
        }
        #endregion

        #region Properties
        public String F_FileID2
        {
            get { return pF_FileID2; }
            set { pF_FileID2 = value; }
        }
        #endregion

        #region Table Functions
        //--------------------------------------------------
        //-------------------DB_GetByID --------------------
        //--------------------------------------------------
        public static dtJPK_XSD DB_GetByID(String _TaskItemType, String _VersionID)
        {
            // Null when no schema is stored for this type and version.
            return (dtJPK_XSD)Bramero.Base.Data.DataReader.MSSQL_DB_GetRow(typeof(dtJPK_XSD), "JPK_XSD_GetByID",
                new SqlParameter("@TaskItemType", _TaskItemType),
                new SqlParameter("@VersionID", _VersionID)
            );
        }
        #endregion
    }
}
