/*
 * Maps saved filter definitions ("spies") to `dtVS_DataSpy` objects and wraps the stored
 * procedures that save, remove, fetch and search them. A record ties a form id and a user id, and
 * optionally a parent id, to a filter field, operator, value and type. It also holds left and
 * right bracket flags, an order number, a public flag and an `OutputWhere` string. Static methods
 * build `SqlParameter` arrays for `Base.Data.DataReader` helpers and cast the typed results back.
 * Lookups are by id, by user with form, or by user with parent. Removal is by id or by parent, and
 * the instance `DB_Update` returns a new object rather than changing itself.
 */
namespace Bramero.Vision.Lib.Data {
    using System;
    using System.Data;
    using System.Data.SqlClient;

    public sealed class dtVS_DataSpy {

        /// <summary>
        /// Column names the `DataRow` constructor reads. A row lacking any of them makes the
        /// indexer throw `ArgumentException`.
        /// </summary>
        public const string FName_DataSpyID = "DataSpyID";
        public const string FName_FormID = "FormID";
        public const string FName_UserID = "UserID";
        public const string FName_ParentID = "ParentID";
        public const string FName_SpyName = "SpyName";
        public const string FName_OutputWhere = "OutputWhere";
        public const string FName_BrackedLeft = "BrackedLeft";
        public const string FName_BrackedRight = "BrackedRight";
        public const string FName_FilterField = "FilterField";
        public const string FName_FilterType = "FilterType";
        public const string FName_FilterValue = "FilterValue";
        public const string FName_FilterOperator = "FilterOperator";
        public const string FName_SpyOrder = "SpyOrder";
        public const string FName_IsPublic = "IsPublic";

        private string pF_DataSpyID;
        private string pF_FormID;
        private string pF_UserID;
        private string pF_ParentID;
        private string pF_SpyName;
        private string pF_OutputWhere;
        /// <summary>
        /// The bracket flags default to false, as does `IsPublic`, when unset or when the column
        /// was `DBNull`.
        /// </summary>
        private bool pF_BrackedLeft;
        private bool pF_BrackedRight;
        private string pF_FilterField;
        /// <summary>
        /// Both ints default to 0 when unset or when the column was `DBNull`, so a NULL value
        /// cannot be told apart from a stored 0.
        /// </summary>
        private int pF_FilterType;
        private string pF_FilterValue;
        private string pF_FilterOperator;
        private int pF_SpyOrder;
        private bool pF_IsPublic;

        /// <summary>
        /// Each column is copied only when not `DBNull`. Strings are cast directly and must already
        /// be strings. The bool columns go through `ToString` and `Boolean.Parse`, so they must
        /// read "True" or "False". The int columns go through `int.Parse`, so a value like 2.5 or
        /// one beyond `Int32` range throws `FormatException` or `OverflowException`.
        /// </summary>
        public dtVS_DataSpy(DataRow Row) {
            if (Row[FName_DataSpyID] != DBNull.Value) pF_DataSpyID = (string)Row[FName_DataSpyID];
            if (Row[FName_FormID] != DBNull.Value) pF_FormID = (string)Row[FName_FormID];
            if (Row[FName_UserID] != DBNull.Value) pF_UserID = (string)Row[FName_UserID];
            if (Row[FName_ParentID] != DBNull.Value) pF_ParentID = (string)Row[FName_ParentID];
            if (Row[FName_SpyName] != DBNull.Value) pF_SpyName = (string)Row[FName_SpyName];
            if (Row[FName_OutputWhere] != DBNull.Value) pF_OutputWhere = (string)Row[FName_OutputWhere];
            if (Row[FName_BrackedLeft] != DBNull.Value) pF_BrackedLeft = Boolean.Parse(Row[FName_BrackedLeft].ToString());
            if (Row[FName_BrackedRight] != DBNull.Value) pF_BrackedRight = Boolean.Parse(Row[FName_BrackedRight].ToString());
            if (Row[FName_FilterField] != DBNull.Value) pF_FilterField = (string)Row[FName_FilterField];
            if (Row[FName_FilterType] != DBNull.Value) pF_FilterType = int.Parse(Row[FName_FilterType].ToString());
            if (Row[FName_FilterValue] != DBNull.Value) pF_FilterValue = (string)Row[FName_FilterValue];
            if (Row[FName_FilterOperator] != DBNull.Value) pF_FilterOperator = (string)Row[FName_FilterOperator];
            if (Row[FName_SpyOrder] != DBNull.Value) pF_SpyOrder = int.Parse(Row[FName_SpyOrder].ToString());
            if (Row[FName_IsPublic] != DBNull.Value) pF_IsPublic = Boolean.Parse(Row[FName_IsPublic].ToString());
        }

        public dtVS_DataSpy() {
        }

        public string F_DataSpyID {
            get { return pF_DataSpyID; }
            set { pF_DataSpyID = value; }
        }

        public string F_FormID {
            get { return pF_FormID; }
            set { pF_FormID = value; }
        }

        public string F_UserID {
            get { return pF_UserID; }
            set { pF_UserID = value; }
        }

        public string F_ParentID {
            get { return pF_ParentID; }
            set { pF_ParentID = value; }
        }

        public string F_SpyName {
            get { return pF_SpyName; }
            set { pF_SpyName = value; }
        }

        public string F_OutputWhere {
            get { return pF_OutputWhere; }
            set { pF_OutputWhere = value; }
        }

        public bool F_BrackedLeft {
            get { return pF_BrackedLeft; }
            set { pF_BrackedLeft = value; }
        }

        public bool F_BrackedRight {
            get { return pF_BrackedRight; }
            set { pF_BrackedRight = value; }
        }

        public string F_FilterField {
            get { return pF_FilterField; }
            set { pF_FilterField = value; }
        }

        public int F_FilterType {
            get { return pF_FilterType; }
            set { pF_FilterType = value; }
        }

        public string F_FilterValue {
            get { return pF_FilterValue; }
            set { pF_FilterValue = value; }
        }

        public string F_FilterOperator {
            get { return pF_FilterOperator; }
            set { pF_FilterOperator = value; }
        }

        public int F_SpyOrder {
            get { return pF_SpyOrder; }
            set { pF_SpyOrder = value; }
        }

        public bool F_IsPublic {
            get { return pF_IsPublic; }
            set { pF_IsPublic = value; }
        }

        /// <summary>
        /// Saves one filter definition through `VS_DataSpy_Update` and returns a new object
        /// describing what was saved.
        /// </summary>
        public static dtVS_DataSpy DB_Update(string _DataSpyID, string _FormID, string _UserID, string _ParentID, string _SpyName, string _OutputWhere, bool _BrackedLeft, bool _BrackedRight, string _FilterField, int _FilterType, string _FilterValue, string _FilterOperator, int _SpyOrder, bool _IsPublic) {
            // `@DataSpyID` is InputOutput so the procedure's value comes back. Null strings are
            // sent as `DBNull`. The bools and ints have no null form here and are always sent as
            // given; an unset `FilterType` goes as 0.
            SqlParameter[] pl = new SqlParameter[] {
                new SqlParameter { ParameterName = "@DataSpyID", Value = _DataSpyID, Direction = ParameterDirection.InputOutput, DbType = DbType.String, Size = 50 }, 
                new SqlParameter("@FormID", _FormID == null ? (object)DBNull.Value : (object)_FormID), 
                new SqlParameter("@UserID", _UserID == null ? (object)DBNull.Value : (object)_UserID), 
                new SqlParameter("@ParentID", _ParentID == null ? (object)DBNull.Value : (object)_ParentID), 
                new SqlParameter("@SpyName", _SpyName == null ? (object)DBNull.Value : (object)_SpyName), 
                new SqlParameter("@OutputWhere", _OutputWhere == null ? (object)DBNull.Value : (object)_OutputWhere), 
                new SqlParameter("@BrackedLeft", _BrackedLeft), 
                new SqlParameter("@BrackedRight", _BrackedRight), 
                new SqlParameter("@FilterField", _FilterField == null ? (object)DBNull.Value : (object)_FilterField), 
                new SqlParameter("@FilterType", _FilterType), 
                new SqlParameter("@FilterValue", _FilterValue == null ? (object)DBNull.Value : (object)_FilterValue), 
                new SqlParameter("@FilterOperator", _FilterOperator == null ? (object)DBNull.Value : (object)_FilterOperator), 
                new SqlParameter("@SpyOrder", _SpyOrder), 
                new SqlParameter("@IsPublic", _IsPublic)
            };

            // The returned parameter collection is used only to read back `@DataSpyID`.
            SqlParameterCollection Params = Base.Data.DataReader.MSSQL_DB_Update("VS_DataSpy_Update", pl);

            // Only the id comes from the database, and its `(string)` cast throws if the procedure
            // leaves `@DataSpyID` as `DBNull`. All other properties echo the arguments.
            return new dtVS_DataSpy {
                F_DataSpyID = (string)Params["@DataSpyID"].Value,
                F_FormID = _FormID,
                F_UserID = _UserID,
                F_ParentID = _ParentID,
                F_SpyName = _SpyName,
                F_OutputWhere = _OutputWhere,
                F_BrackedLeft = _BrackedLeft,
                F_BrackedRight = _BrackedRight,
                F_FilterField = _FilterField,
                F_FilterType = _FilterType,
                F_FilterValue = _FilterValue,
                F_FilterOperator = _FilterOperator,
                F_SpyOrder = _SpyOrder,
                F_IsPublic = _IsPublic
            };
        }

        /// <summary>
        /// Forwards every property to the static overload. The id written back is on the returned
        /// object, not on this one.
        /// </summary>
        public dtVS_DataSpy DB_Update() {
            return DB_Update(F_DataSpyID, F_FormID, F_UserID, F_ParentID, F_SpyName, F_OutputWhere, F_BrackedLeft, F_BrackedRight, F_FilterField, F_FilterType, F_FilterValue, F_FilterOperator, F_SpyOrder, F_IsPublic);
        }

        /// <summary>
        /// Deletes a single definition by id through `VS_DataSpy_Remove`.
        /// </summary>
        public static void DB_Remove(string _DataSpyID) {
            Base.Data.DataReader.MSSQL_DB_Remove("VS_DataSpy_Remove", new SqlParameter[] { new SqlParameter("@DataSpyID", _DataSpyID)});
        }
        /// <summary>
        /// The helper receives the target type so its result can be cast straight to
        /// `dtVS_DataSpy`.
        /// </summary>
        public static dtVS_DataSpy DB_GetByID(string _DataSpyID) {
            return (dtVS_DataSpy)Base.Data.DataReader.MSSQL_DB_GetRow(typeof(dtVS_DataSpy), "VS_DataSpy_GetByID", new SqlParameter[] { new SqlParameter("@DataSpyID", _DataSpyID)});
        }

        /// <summary>
        /// Returns every definition `VS_DataSpy_Get` yields, cast as an array.
        /// </summary>
        public static dtVS_DataSpy[] DB_Get() {
            return (dtVS_DataSpy[])Base.Data.DataReader.MSSQL_DB_Get(typeof(dtVS_DataSpy), "VS_DataSpy_Get");
        }

        /// <summary>
        /// Every argument is passed as it is, with no null-to-`DBNull` conversion, and the bools
        /// and ints are always concrete values. A search therefore always sends all fourteen
        /// parameters, and how each one narrows the result is set inside `VS_DataSpy_Search`.
        /// </summary>
        public static dtVS_DataSpy[] DB_Search(string _DataSpyID, string _FormID, string _UserID, string _ParentID, string _SpyName, string _OutputWhere, bool _BrackedLeft, bool _BrackedRight, string _FilterField, int _FilterType, string _FilterValue, string _FilterOperator, int _SpyOrder, bool _IsPublic) {
            SqlParameter[] Params = new SqlParameter[] { new SqlParameter("@DataSpyID", _DataSpyID), new SqlParameter("@FormID", _FormID), new SqlParameter("@UserID", _UserID), new SqlParameter("@ParentID", _ParentID), new SqlParameter("@SpyName", _SpyName), new SqlParameter("@OutputWhere", _OutputWhere), new SqlParameter("@BrackedLeft", _BrackedLeft), new SqlParameter("@BrackedRight", _BrackedRight), new SqlParameter("@FilterField", _FilterField), new SqlParameter("@FilterType", _FilterType), new SqlParameter("@FilterValue", _FilterValue), new SqlParameter("@FilterOperator", _FilterOperator), new SqlParameter("@SpyOrder", _SpyOrder), new SqlParameter("@IsPublic", _IsPublic)};
            return (dtVS_DataSpy[])Base.Data.DataReader.MSSQL_DB_Get(typeof(dtVS_DataSpy), "VS_DataSpy_Search", Params);
        }

        /// <summary>
        /// Takes form id before user id. Both are plain strings, so swapped arguments compile and
        /// simply query different values.
        /// </summary>
        public static dtVS_DataSpy[] DB_GetByUserIDAndFormID(string _FormID, string _UserID) {
            return (dtVS_DataSpy[])Base.Data.DataReader.MSSQL_DB_Get(typeof(dtVS_DataSpy), "VS_DataSpy_GetByUserIDAndFormID", new SqlParameter[] { new SqlParameter("@FormID", _FormID), new SqlParameter("@UserID", _UserID)});
        }

        /// <summary>
        /// Parent id comes first, then user id, mirroring the argument order of
        /// `DB_GetByUserIDAndFormID`.
        /// </summary>
        public static dtVS_DataSpy[] DB_GetByUserIDAndParentID(string _ParentID, string _UserID) {
            return (dtVS_DataSpy[])Base.Data.DataReader.MSSQL_DB_Get(typeof(dtVS_DataSpy), "VS_DataSpy_GetByUserIDAndParentID", new SqlParameter[] { new SqlParameter("@ParentID", _ParentID), new SqlParameter("@UserID", _UserID) });
        }

        /// <summary>
        /// Deletes the definitions under one parent id through `VS_DataSpy_RemoveByParentID`,
        /// without regard to user.
        /// </summary>
        public static void DB_RemoveByParentID(string _ParentID) {
            Base.Data.DataReader.MSSQL_DB_Remove("VS_DataSpy_RemoveByParentID", new SqlParameter[] { new SqlParameter("@ParentID", _ParentID) });
        }
    }
}
