/*
 * Holds one VS_FormProfiles record, keyed by the pair FormID and UserID together with integer
 * settings and two more text settings, and wraps the VS_FormProfiles_* stored procedures. The
 * DataRow constructor fills the fields from a result row. The static DB_ methods pass parameter
 * lists to the Bramero.Base.Data.DataReader helper and cast what it returns. Two static DB_Update
 * overloads call the same VS_FormProfiles_Update procedure. One sends every column, and the other
 * sends only the keys and DefaultDataSpy with the rest left without values. The instance DB_Update
 * forwards the current property values to the full overload.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Bramero.Vision.Lib.Data
{
    public sealed class dtVS_FormProfiles
    {
        #region " Fields' names (for dynamically sql generating)"
        /// <summary>
        /// The constructor uses these strings as DataRow indexers, so each must match a column of
        /// the procedures' results exactly; a row missing any one of them makes the indexer throw
        /// ArgumentException.
        /// </summary>
        public const string FName_FormID = "FormID";
        public const string FName_UserID = "UserID";
        public const string FName_GridHeight = "GridHeight";
        public const string FName_GridWidth = "GridWidth";
        public const string FName_EditAreaWidth = "EditAreaWidth";
        public const string FName_EditAreaHeight = "EditAreaHeight";
        public const string FName_GridHeaderHeight = "GridHeaderHeight";
        public const string FName_PageSize = "PageSize";
        public const string FName_RowHeight = "RowHeight";
        public const string FName_TreeWidth = "TreeWidth";
        public const string FName_TreeHeight = "TreeHeight";
        public const string FName_CustOrder = "CustOrder";
        public const string FName_pHeight = "pHeight";
        public const string FName_pWidth = "pWidth";
        public const string FName_DayPilotWidth = "DayPilotWidth";
        public const string FName_DayPilotHeight = "DayPilotHeight";
        public const string FName_CurrentFilterCond = "CurrentFilterCond";
        public const string FName_DefaultDataSpy = "DefaultDataSpy";
        #endregion

        #region " Class properties and field extensions"

        /// <summary>
        /// The integer fields start at 0, so after construction a 0 can mean either a stored 0 or a
        /// NULL column that was skipped.
        /// </summary>
        private string pF_FormID;
        private string pF_UserID;
        private int pF_GridHeight;
        private int pF_GridWidth;
        private int pF_EditAreaWidth;
        private int pF_EditAreaHeight;
        private int pF_GridHeaderHeight;
        private int pF_PageSize;
        private int pF_RowHeight;
        private int pF_TreeWidth;
        private int pF_TreeHeight;
        private string pF_CustOrder;
        private int pF_pHeight;
        private int pF_pWidth;
        private int pF_DayPilotWidth;
        private int pF_DayPilotHeight;
        private int pF_CurrentFilterCond;
        private string pF_DefaultDataSpy;
        #endregion

        public dtVS_FormProfiles(DataRow Row)
        {
            // The key and text columns are cast directly, so a non-null value that is not a string
            // throws InvalidCastException; a DBNull column leaves the field null.
            if (Row[FName_FormID] != DBNull.Value) this.pF_FormID = (string)Row[FName_FormID];
            if (Row[FName_UserID] != DBNull.Value) this.pF_UserID = (string)Row[FName_UserID];
            // Integer columns are read by parsing the value's text rather than by casting, so any
            // column type whose text is a plain integer works. For example, 250 stored as smallint
            // gives "250" and then 250. Text that is not a whole number within Int32 range, such
            // as "250.5" or "3000000000", throws FormatException or OverflowException.
            if (Row[FName_GridHeight] != DBNull.Value) this.pF_GridHeight = Int32.Parse(Row[FName_GridHeight].ToString());
            if (Row[FName_GridWidth] != DBNull.Value) this.pF_GridWidth = Int32.Parse(Row[FName_GridWidth].ToString());
            if (Row[FName_EditAreaWidth] != DBNull.Value) this.pF_EditAreaWidth = Int32.Parse(Row[FName_EditAreaWidth].ToString());
            if (Row[FName_EditAreaHeight] != DBNull.Value) this.pF_EditAreaHeight = Int32.Parse(Row[FName_EditAreaHeight].ToString());
            if (Row[FName_GridHeaderHeight] != DBNull.Value) this.pF_GridHeaderHeight = Int32.Parse(Row[FName_GridHeaderHeight].ToString());
            if (Row[FName_PageSize] != DBNull.Value) this.pF_PageSize = Int32.Parse(Row[FName_PageSize].ToString());
            if (Row[FName_RowHeight] != DBNull.Value) this.pF_RowHeight = Int32.Parse(Row[FName_RowHeight].ToString());
            if (Row[FName_TreeWidth] != DBNull.Value) this.pF_TreeWidth = Int32.Parse(Row[FName_TreeWidth].ToString());
            if (Row[FName_TreeHeight] != DBNull.Value) this.pF_TreeHeight = Int32.Parse(Row[FName_TreeHeight].ToString());
            if (Row[FName_CustOrder] != DBNull.Value) this.pF_CustOrder = (string)Row[FName_CustOrder];
            if (Row[FName_pHeight] != DBNull.Value) this.pF_pHeight = Int32.Parse(Row[FName_pHeight].ToString());
            if (Row[FName_pWidth] != DBNull.Value) this.pF_pWidth = Int32.Parse(Row[FName_pWidth].ToString());
            if (Row[FName_DayPilotWidth] != DBNull.Value) this.pF_DayPilotWidth = Int32.Parse(Row[FName_DayPilotWidth].ToString());
            if (Row[FName_DayPilotHeight] != DBNull.Value) this.pF_DayPilotHeight = Int32.Parse(Row[FName_DayPilotHeight].ToString());
            if (Row[FName_CurrentFilterCond] != DBNull.Value) this.pF_CurrentFilterCond = Int32.Parse(Row[FName_CurrentFilterCond].ToString());
            if (Row[FName_DefaultDataSpy] != DBNull.Value) this.pF_DefaultDataSpy = (string)Row[FName_DefaultDataSpy];
        }

        public dtVS_FormProfiles()
        {
        }
   
        #region " Properties"

        public string F_FormID
        {
            get { return pF_FormID; }
            set { pF_FormID = value; }
        }
        public string F_UserID
        {
            get { return pF_UserID; }
            set { pF_UserID = value; }
        }
        public int F_GridHeight
        {
            get { return pF_GridHeight; }
            set { pF_GridHeight = value; }
        }
        public int F_GridWidth
        {
            get { return pF_GridWidth; }
            set { pF_GridWidth = value; }
        }
        public int F_EditAreaWidth
        {
            get { return pF_EditAreaWidth; }
            set { pF_EditAreaWidth = value; }
        }
        public int F_EditAreaHeight
        {
            get { return pF_EditAreaHeight; }
            set { pF_EditAreaHeight = value; }
        }
        public int F_GridHeaderHeight
        {
            get { return pF_GridHeaderHeight; }
            set { pF_GridHeaderHeight = value; }
        }
        public int F_PageSize
        {
            get { return pF_PageSize; }
            set { pF_PageSize = value; }
        }
        public int F_RowHeight
        {
            get { return pF_RowHeight; }
            set { pF_RowHeight = value; }
        }
        public int F_TreeWidth
        {
            get { return pF_TreeWidth; }
            set { pF_TreeWidth = value; }
        }
        public int F_TreeHeight
        {
            get { return pF_TreeHeight; }
            set { pF_TreeHeight = value; }
        }
        public string F_CustOrder
        {
            get { return pF_CustOrder; }
            set { pF_CustOrder = value; }
        }
        public int F_pHeight
        {
            get { return pF_pHeight; }
            set { pF_pHeight = value; }
        }
        public int F_pWidth
        {
            get { return pF_pWidth; }
            set { pF_pWidth = value; }
        }
        public int F_DayPilotWidth
        {
            get { return pF_DayPilotWidth; }
            set { pF_DayPilotWidth = value; }
        }
        public int F_DayPilotHeight
        {
            get { return pF_DayPilotHeight; }
            set { pF_DayPilotHeight = value; }
        }
        public int F_CurrentFilterCond
        {
            get { return pF_CurrentFilterCond; }
            set { pF_CurrentFilterCond = value; }
        }
        public string F_DefaultDataSpy
        {
            get { return pF_DefaultDataSpy; }
            set { pF_DefaultDataSpy = value; }
        }

        #endregion

        #region " Methods"

        public static dtVS_FormProfiles DB_Update(string _FormID, string _UserID, int _GridHeight, int _GridWidth, int _EditAreaWidth, int _EditAreaHeight, int _GridHeaderHeight, int _PageSize, int _RowHeight, int _TreeWidth, int _TreeHeight, string _CustOrder, int _pHeight, int _pWidth, int _DayPilotWidth, int _DayPilotHeight, int _CurrentFilterCond, string _DefaultDataSpy)
        {
            // Both key parts are sent as in-out strings of up to 50 characters. The procedure can
            // write back the FormID and UserID it used, and the returned object takes its keys
            // from those values.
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
					new SqlParameter("@GridHeight",_GridHeight),
					new SqlParameter("@GridWidth",_GridWidth),
					new SqlParameter("@EditAreaWidth",_EditAreaWidth),
					new SqlParameter("@EditAreaHeight",_EditAreaHeight),
					new SqlParameter("@GridHeaderHeight",_GridHeaderHeight),
					new SqlParameter("@PageSize",_PageSize),
					new SqlParameter("@RowHeight",_RowHeight),
					new SqlParameter("@TreeWidth",_TreeWidth),
					new SqlParameter("@TreeHeight",_TreeHeight),
					new SqlParameter("@CustOrder",_CustOrder == null ? (object)DBNull.Value : _CustOrder ),
					new SqlParameter("@pHeight",_pHeight),
					new SqlParameter("@pWidth",_pWidth),
					new SqlParameter("@DayPilotWidth",_DayPilotWidth),
					new SqlParameter("@DayPilotHeight",_DayPilotHeight),
					new SqlParameter("@CurrentFilterCond",_CurrentFilterCond),
					new SqlParameter("@DefaultDataSpy",_DefaultDataSpy == null ? (object)DBNull.Value : _DefaultDataSpy ),
            };
            SqlParameterCollection Coll = Bramero.Base.Data.DataReader.MSSQL_DB_Update("VS_FormProfiles_Update", Paras);
            // Apart from the two keys, every property of the result is copied from the arguments;
            // nothing else is reloaded from the database.
            return new dtVS_FormProfiles
            {
                F_FormID = (string)Coll["@FormID"].Value,
                F_UserID = (string)Coll["@UserID"].Value,
                F_GridHeight = _GridHeight,
                F_GridWidth = _GridWidth,
                F_EditAreaWidth = _EditAreaWidth,
                F_EditAreaHeight = _EditAreaHeight,
                F_GridHeaderHeight = _GridHeaderHeight,
                F_PageSize = _PageSize,
                F_RowHeight = _RowHeight,
                F_TreeWidth = _TreeWidth,
                F_TreeHeight = _TreeHeight,
                F_CustOrder = _CustOrder,
                F_pHeight = _pHeight,
                F_pWidth = _pWidth,
                F_DayPilotWidth = _DayPilotWidth,
                F_DayPilotHeight = _DayPilotHeight,
                F_CurrentFilterCond = _CurrentFilterCond,
                F_DefaultDataSpy = _DefaultDataSpy,
            };
        }
        /// <summary>
        /// Returns a new object built by the full static overload and leaves this instance
        /// unchanged, so any keys written back by the procedure appear only in the result.
        /// </summary>
        public dtVS_FormProfiles DB_Update()
        {
            return DB_Update(F_FormID,F_UserID,F_GridHeight,F_GridWidth,F_EditAreaWidth,F_EditAreaHeight,F_GridHeaderHeight,F_PageSize,F_RowHeight,F_TreeWidth,F_TreeHeight,F_CustOrder,F_pHeight,F_pWidth,F_DayPilotWidth,F_DayPilotHeight,F_CurrentFilterCond,F_DefaultDataSpy);
        }

        public static void DB_Remove(string _FormID, string _UserID)
        {
            // Sends both key parts, FormID and UserID, to VS_FormProfiles_Remove; both are needed
            // because the record is identified by the pair.
            Bramero.Base.Data.DataReader.MSSQL_DB_Remove("VS_FormProfiles_Remove", new SqlParameter("@FormID",_FormID), new SqlParameter("@UserID",_UserID));
        }

        public static dtVS_FormProfiles DB_GetByID(string _FormID, string _UserID)
        {
            // Takes FormID first and UserID second, the same order as DB_Remove, and casts the
            // helper's single-row result to this type.
            return (dtVS_FormProfiles)Bramero.Base.Data.DataReader.MSSQL_DB_GetRow(typeof(dtVS_FormProfiles), "VS_FormProfiles_GetByID", new SqlParameter("@FormID",_FormID), new SqlParameter("@UserID",_UserID));
        }

        public static dtVS_FormProfiles[] DB_Get()
        {
            return (dtVS_FormProfiles[])Bramero.Base.Data.DataReader.MSSQL_DB_Get(typeof(dtVS_FormProfiles), "VS_FormProfiles_Get");
        }

        public static dtVS_FormProfiles[] DB_Search(string _FormID, string _UserID, int _GridHeight, int _GridWidth, int _EditAreaWidth, int _EditAreaHeight, int _GridHeaderHeight, int _PageSize, int _RowHeight, int _TreeWidth, int _TreeHeight, string _CustOrder, int _pHeight, int _pWidth, int _DayPilotWidth, int _DayPilotHeight, int _CurrentFilterCond, string _DefaultDataSpy)
        {
            // Every column becomes a search parameter. The integer arguments cannot be null, so a
            // caller must supply a number for each one. Null strings are passed unchanged rather
            // than as DBNull.Value.
            SqlParameter[] Paras = new SqlParameter[]{
                    new SqlParameter("@FormID",_FormID),
                    new SqlParameter("@UserID",_UserID),
                    new SqlParameter("@GridHeight",_GridHeight),
                    new SqlParameter("@GridWidth",_GridWidth),
                    new SqlParameter("@EditAreaWidth",_EditAreaWidth),
                    new SqlParameter("@EditAreaHeight",_EditAreaHeight),
                    new SqlParameter("@GridHeaderHeight",_GridHeaderHeight),
                    new SqlParameter("@PageSize",_PageSize),
                    new SqlParameter("@RowHeight",_RowHeight),
                    new SqlParameter("@TreeWidth",_TreeWidth),
                    new SqlParameter("@TreeHeight",_TreeHeight),
                    new SqlParameter("@CustOrder",_CustOrder),
                    new SqlParameter("@pHeight",_pHeight),
                    new SqlParameter("@pWidth",_pWidth),
                    new SqlParameter("@DayPilotWidth",_DayPilotWidth),
                    new SqlParameter("@DayPilotHeight",_DayPilotHeight),
                    new SqlParameter("@CurrentFilterCond",_CurrentFilterCond),
                    new SqlParameter("@DefaultDataSpy",_DefaultDataSpy),
					
            };
            return (dtVS_FormProfiles[])Bramero.Base.Data.DataReader.MSSQL_DB_Get(typeof(dtVS_FormProfiles), "VS_FormProfiles_Search", Paras);
        }

        /// <summary>
        /// Calls the same VS_FormProfiles_Update procedure as the full overload but supplies a
        /// value only for DefaultDataSpy besides the two keys.
        /// </summary>
        public static dtVS_FormProfiles DB_Update(string _FormID, string _UserID, string _DefaultDataSpy)
        {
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
					new SqlParameter("@GridHeight",null),
					new SqlParameter("@GridWidth",null),
					new SqlParameter("@EditAreaWidth",null),
					new SqlParameter("@EditAreaHeight",null),
					new SqlParameter("@GridHeaderHeight",null),
					new SqlParameter("@PageSize",null),
					new SqlParameter("@RowHeight",null),
					new SqlParameter("@TreeWidth",null),
					new SqlParameter("@TreeHeight",null),
					new SqlParameter("@CustOrder",null),
					new SqlParameter("@pHeight",null),
					new SqlParameter("@pWidth",null),
					new SqlParameter("@DayPilotWidth",null),
					new SqlParameter("@DayPilotHeight",null),
					new SqlParameter("@CurrentFilterCond",null),
					new SqlParameter("@DefaultDataSpy",_DefaultDataSpy == null ? (object)DBNull.Value : _DefaultDataSpy ),
            };
            SqlParameterCollection Coll = Bramero.Base.Data.DataReader.MSSQL_DB_Update("VS_FormProfiles_Update", Paras);
            // The result carries only the two keys and DefaultDataSpy. Its integer properties are
            // 0 and CustOrder is null whatever the table holds, so passing it to the instance
            // DB_Update would send those zeros and that null.
            return new dtVS_FormProfiles
            {
                F_FormID = (string)Coll["@FormID"].Value,
                F_UserID = (string)Coll["@UserID"].Value,
                F_DefaultDataSpy = _DefaultDataSpy,
            };
        }

        public static void DB_RemoveByFormID(string _FormID, string _UserID)
        {
            // Sends both FormID and UserID to VS_FormProfiles_RemoveByFormID, with the same
            // argument order as DB_Remove.
            Bramero.Base.Data.DataReader.MSSQL_DB_Remove("VS_FormProfiles_RemoveByFormID", new SqlParameter("@FormID",_FormID), new SqlParameter("@UserID",_UserID));
        }

        #endregion

    }
}
