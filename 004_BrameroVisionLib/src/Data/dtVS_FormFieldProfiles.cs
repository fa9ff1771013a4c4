/*
 * Maps one row of per-user grid column settings for a form between an ADO.NET DataRow and a plain
 * object, and wraps the stored procedures that save, read, search and delete such rows. Rows are
 * keyed by the triple FormID, FieldID and UserID, which GetByID and Remove take together. The
 * DataRow constructor fills seven fields directly and then hands the same row to
 * dtVS_FormFieldProfilesAppend, which reads the NoCustomize flag separately and tolerates its
 * absence. DB_Update sends the three keys as InputOutput parameters and builds its result from the
 * key values the procedure returns plus the caller's other arguments.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Bramero.Base;
using Bramero.Base.Data;

namespace Bramero.Vision.Lib.Data
{
    public sealed class dtVS_FormFieldProfiles
    {
        /// <summary>
        /// Column names read from result-set rows; each must match a column the procedures return,
        /// because the DataRow indexer throws ArgumentException for an unknown name.
        /// </summary>
        public const String FName_FormID = "FormID";
        public const String FName_FieldID = "FieldID";
        public const String FName_UserID = "UserID";
        public const String FName_GridColIndex = "GridColIndex";
        public const String FName_GridColWidth = "GridColWidth";
        public const String FName_GridColCaption = "GridColCaption";
        public const String FName_GridColVisible = "GridColVisible";
        public const String FName_NoCustomize = "NoCustomize";

        /// <summary>
        /// Backing fields; each keeps its type default (null, 0 or false) when the matching column
        /// holds DBNull.
        /// </summary>
        private String pF_FormID;
        private String pF_FieldID;
        private String pF_UserID;
        private Int32 pF_GridColIndex;
        private Int32 pF_GridColWidth;
        private String pF_GridColCaption;
        private Boolean pF_GridColVisible;
        private Boolean pF_NoCustomize;


        /// <summary>
        /// Strings are cast directly, so those columns must hold strings. The two integers go
        /// through ToString and Int32.Parse, so any value whose text is not a plain integer throws
        /// FormatException. GridColVisible goes through Boolean.Parse, which accepts the
        /// "True"/"False" text a bool column produces; an integer 1 would throw.
        /// </summary>
        public dtVS_FormFieldProfiles(DataRow Row)
        {
            if (Row[FName_FormID] != DBNull.Value) { pF_FormID = (String)Row[FName_FormID]; }
            if (Row[FName_FieldID] != DBNull.Value) { pF_FieldID = (String)Row[FName_FieldID]; }
            if (Row[FName_UserID] != DBNull.Value) { pF_UserID = (String)Row[FName_UserID]; }
            if (Row[FName_GridColIndex] != DBNull.Value) { pF_GridColIndex = Int32.Parse(Row[FName_GridColIndex].ToString()); }
            if (Row[FName_GridColWidth] != DBNull.Value) { pF_GridColWidth = Int32.Parse(Row[FName_GridColWidth].ToString()); }
            if (Row[FName_GridColCaption] != DBNull.Value) { pF_GridColCaption = (String)Row[FName_GridColCaption]; }
            if (Row[FName_GridColVisible] != DBNull.Value) { pF_GridColVisible = Boolean.Parse(Row[FName_GridColVisible].ToString()); }

            // NoCustomize is read last and in a method that swallows errors, so a row without that
            // column still yields an object, with the flag left false.
            dtVS_FormFieldProfilesAppend(Row);
        }

        /// <summary>
        /// Used by DB_Update's object initializer to build the returned instance.
        /// </summary>
        public dtVS_FormFieldProfiles()
        {
        }

        public String F_FormID { get { return pF_FormID; } set { pF_FormID = value; } }
        public String F_FieldID { get { return pF_FieldID; } set { pF_FieldID = value; } }
        public String F_UserID { get { return pF_UserID; } set { pF_UserID = value; } }
        public Int32 F_GridColIndex { get { return pF_GridColIndex; } set { pF_GridColIndex = value; } }
        public Int32 F_GridColWidth { get { return pF_GridColWidth; } set { pF_GridColWidth = value; } }
        public String F_GridColCaption { get { return pF_GridColCaption; } set { pF_GridColCaption = value; } }
        public Boolean F_GridColVisible { get { return pF_GridColVisible; } set { pF_GridColVisible = value; } }


        public static dtVS_FormFieldProfiles DB_Update(
            String _FormID, 
            String _FieldID, 
            String _UserID, 
            Int32 _GridColIndex, 
            Int32 _GridColWidth, 
            String _GridColCaption, 
            Boolean _GridColVisible)
        {

            // The three key parameters are InputOutput with size 50, so the procedure can return
            // key values and the result object takes its keys from those returned values, not from
            // the arguments.
            SqlParameter p_FieldID = new SqlParameter();
            p_FieldID.ParameterName = "@FieldID";
            p_FieldID.Value = _FieldID;
            p_FieldID.Direction = ParameterDirection.InputOutput;
            p_FieldID.DbType = DbType.String;
            p_FieldID.Size = 50;

            SqlParameter p_FormID = new SqlParameter();
            p_FormID.ParameterName = "@FormID";
            p_FormID.Value = _FormID;
            p_FormID.Direction = ParameterDirection.InputOutput;
            p_FormID.DbType = DbType.String;
            p_FormID.Size = 50;

            SqlParameter p_UserID = new SqlParameter();
            p_UserID.ParameterName = "@UserID";
            p_UserID.Value = _UserID;
            p_UserID.Direction = ParameterDirection.InputOutput;
            p_UserID.DbType = DbType.String;
            p_UserID.Size = 50;

            // A null caption becomes DBNull because a SqlParameter whose Value is null is treated
            // as not supplied. The three key strings get no such conversion.
            SqlParameter[] ExecPars = new SqlParameter[7]{ 
                p_FieldID,
                p_FormID,
                p_UserID,
                new SqlParameter("@GridColIndex", _GridColIndex),
                new SqlParameter("@GridColWidth", _GridColWidth),
                new SqlParameter("@GridColCaption", _GridColCaption == null ? (object)DBNull.Value : (object)_GridColCaption),
                new SqlParameter("@GridColVisible", _GridColVisible)
            };

            // Result is the parameter collection after execution; the returned key values are read
            // from it by parameter name.
            SqlParameterCollection Result = DataReader.MSSQL_DB_Update("VS_FormFieldProfiles_Update", ExecPars);
            // F_NoCustomize is not part of the save and is not set here, so the returned object
            // always has it false.
            return new dtVS_FormFieldProfiles()
            {
                F_FormID = (String)Result["@FormID"].Value,
                F_FieldID = (String)Result["@FieldID"].Value,
                F_UserID = (String)Result["@UserID"].Value,
                F_GridColIndex = _GridColIndex,
                F_GridColWidth = _GridColWidth,
                F_GridColCaption = _GridColCaption,
                F_GridColVisible = _GridColVisible
            };
        }

        /// <summary>
        /// Saves the current property values and returns a new object rather than updating this
        /// one; F_NoCustomize is not sent.
        /// </summary>
        public dtVS_FormFieldProfiles DB_Update()
        {
            return DB_Update(
                F_FormID,
                F_FieldID,
                F_UserID,
                F_GridColIndex,
                F_GridColWidth,
                F_GridColCaption,
                F_GridColVisible);
        }

        public static void DB_Remove(String _FieldID, String _FormID, String _UserID)
        {
            DataReader.MSSQL_DB_Remove("VS_FormFieldProfiles_Remove", new SqlParameter[] { new SqlParameter("@FieldID", _FieldID), new SqlParameter("@FormID", _FormID), new SqlParameter("@UserID", _UserID) });
        }

        public static dtVS_FormFieldProfiles DB_GetByID(String _FieldID, String _FormID, String _UserID)
        {
            return (dtVS_FormFieldProfiles)DataReader.MSSQL_DB_GetRow(
                typeof(dtVS_FormFieldProfiles),
                "VS_FormFieldProfiles_GetByID",
                new SqlParameter[]
                {
                    new SqlParameter("@FieldID", _FieldID),
                    new SqlParameter("@FormID", _FormID),
                    new SqlParameter("@UserID", _UserID)
                });
        }

        public static dtVS_FormFieldProfiles[] DB_Get()
        {
            return (dtVS_FormFieldProfiles[])DataReader.MSSQL_DB_Get(
                typeof(dtVS_FormFieldProfiles), "VS_FormFieldProfiles_Get");
        }

        /// <summary>
        /// Every argument is passed as given. The integers and the bool always carry a value, so
        /// the procedure always receives them, while a null string is left as a null Value.
        /// </summary>
        public static dtVS_FormFieldProfiles[] DB_Search(
            String _FormID, 
            String _FieldID, 
            String _UserID, 
            Int32 _GridColIndex, 
            Int32 _GridColWidth, 
            String _GridColCaption, 
            Boolean _GridColVisible)
        {
            SqlParameter[] SqlPars =
            {
                new SqlParameter("@FormID", _FormID),
                new SqlParameter("@FieldID", _FieldID),
                new SqlParameter("@UserID", _UserID),
                new SqlParameter("@GridColIndex", _GridColIndex),
                new SqlParameter("@GridColWidth", _GridColWidth),
                new SqlParameter("@GridColCaption", _GridColCaption),
                new SqlParameter("@GridColVisible", _GridColVisible)
            };
            return (dtVS_FormFieldProfiles[])DataReader.MSSQL_DB_Get(
                typeof(dtVS_FormFieldProfiles), "VS_FormFieldProfiles_Search", SqlPars);
        }
        



        /// <summary>
        /// Returns every field row stored for one form and one user.
        /// </summary>
        public static dtVS_FormFieldProfiles[] DB_GetByFormID(String _FormID, String _UserID)
        {
            return (dtVS_FormFieldProfiles[])DataReader.MSSQL_DB_Get(
                typeof(dtVS_FormFieldProfiles),
                "VS_FormFieldProfiles_GetByFormID",
                new SqlParameter[] 
                { 
                    new SqlParameter("@FormID", _FormID),
                    new SqlParameter("@UserID", _UserID)
                });
        }

        /// <summary>
        /// Deletes all rows for one form and one user in a single procedure call.
        /// </summary>
        public static void DB_RemoveByFormID(String _FormID, String _UserID)
        {
            DataReader.MSSQL_DB_Remove(
                "VS_FormFieldProfiles_RemoveByFormID",
                new SqlParameter[] 
                { 
                    new SqlParameter("@FormID", _FormID),
                    new SqlParameter("@UserID", _UserID)
                });            
        }


        public Boolean F_NoCustomize { get { return pF_NoCustomize; } set { pF_NoCustomize = value; } }

        /// <summary>
        /// Reads NoCustomize from a row that may lack the column or hold text in either
        /// "True"/"False" or "1"/"0" form.
        /// </summary>
        public void dtVS_FormFieldProfilesAppend(DataRow Row)
        {
            try
            {
                if (Row[FName_NoCustomize] != DBNull.Value)
                {
                    string q = Row[FName_NoCustomize].ToString();
                    // On success TryParse stores the parsed value directly into the field. On
                    // failure it writes false there, and the else branch replaces it.
                    if (Boolean.TryParse(q, out pF_NoCustomize))
                    { }
                    else
                    {
                        // Only the exact text "1" gives true. For example, "0", "yes" or "1 " all
                        // leave false.
                        pF_NoCustomize = (q == "1") ? true : false;
                    }
                }
            }
            catch (Exception) { }
        }
    }
}
