/*
 * Maps rows of the audit store to `dtVS_Audit` objects and wraps the stored procedures that save,
 * remove, fetch and search them. Each record holds a table name, field name, row id, user id,
 * timestamp and old and new value. The static methods build `SqlParameter` arrays and hand them to
 * `Base.Data.DataReader` helpers along with a procedure name. The typed reads cast the helper's
 * result back to `dtVS_Audit` or `dtVS_Audit[]`. The instance `DB_Update` forwards the object's
 * own properties to the static overload and returns a fresh object, leaving the caller's instance
 * unchanged.
 */
namespace Bramero.Vision.Lib.Data {
    using System;
    using System.Data;
    using System.Data.SqlClient;

    public sealed class dtVS_Audit {

        /// <summary>
        /// Column names the `DataRow` constructor reads. A row lacking any one of them makes the
        /// `DataRow` indexer throw `ArgumentException`.
        /// </summary>
        public const string FName_AuditID = "AuditID";
        public const string FName_TableName = "TableName";
        public const string FName_FieldName = "FieldName";
        public const string FName_RowID = "RowID";
        public const string FName_UserID = "UserID";
        public const string FName_DateWhen = "DateWhen";
        public const string FName_OldValue = "OldValue";
        public const string FName_NewValue = "NewValue";

        private string pF_AuditID;
        private string pF_TableName;
        private string pF_FieldName;
        private string pF_RowID;
        private string pF_UserID;
        /// <summary>
        /// Holds `DateTime.MinValue` when never set or when the column was `DBNull`. `DB_Update`
        /// and `DB_Search` turn `MinValue` into `DBNull`, so an unset date round-trips as NULL.
        /// </summary>
        private DateTime pF_DateWhen;
        private string pF_OldValue;
        private string pF_NewValue;

        /// <summary>
        /// Copies each column only when it is not `DBNull`, so a NULL column leaves the field at
        /// its default: null for strings and `MinValue` for the date. The string columns are cast
        /// directly, so they must hold strings; any other type throws `InvalidCastException`.
        /// </summary>
        public dtVS_Audit(DataRow Row) {
            if (Row[FName_AuditID] != DBNull.Value) pF_AuditID = (string)Row[FName_AuditID];
            if (Row[FName_TableName] != DBNull.Value) pF_TableName = (string)Row[FName_TableName];
            if (Row[FName_FieldName] != DBNull.Value) pF_FieldName = (string)Row[FName_FieldName];
            if (Row[FName_RowID] != DBNull.Value) pF_RowID = (string)Row[FName_RowID];
            if (Row[FName_UserID] != DBNull.Value) pF_UserID = (string)Row[FName_UserID];
            // The date goes through `ToString` and `DateTime.Parse`, so parsing depends on the
            // current culture's date format rather than on the column type.
            if (Row[FName_DateWhen] != DBNull.Value) pF_DateWhen = DateTime.Parse(Row[FName_DateWhen].ToString());
            if (Row[FName_OldValue] != DBNull.Value) pF_OldValue = (string)Row[FName_OldValue];
            if (Row[FName_NewValue] != DBNull.Value) pF_NewValue = (string)Row[FName_NewValue];
        }

        public dtVS_Audit() {
        }

        public string F_AuditID {
            get { return pF_AuditID; }
            set { pF_AuditID = value; }
        }

        public string F_TableName {
            get { return pF_TableName; }
            set { pF_TableName = value; }
        }

        public string F_FieldName {
            get { return pF_FieldName; }
            set { pF_FieldName = value; }
        }

        public string F_RowID {
            get { return pF_RowID; }
            set { pF_RowID = value; }
        }

        public string F_UserID {
            get { return pF_UserID; }
            set { pF_UserID = value; }
        }

        public DateTime F_DateWhen {
            get { return pF_DateWhen; }
            set { pF_DateWhen = value; }
        }

        public string F_OldValue {
            get { return pF_OldValue; }
            set { pF_OldValue = value; }
        }

        public string F_NewValue {
            get { return pF_NewValue; }
            set { pF_NewValue = value; }
        }

        /// <summary>
        /// Saves one audit record through `VS_Audit_Update` and returns a new object describing
        /// what was saved.
        /// </summary>
        public static dtVS_Audit DB_Update(string _AuditID, string _TableName, string _FieldName, string _RowID, string _UserID, DateTime _DateWhen, string _OldValue, string _NewValue) {
            // `@AuditID` is InputOutput, so whatever the procedure leaves in it comes back. Every
            // other null string, and a `MinValue` date, is sent as `DBNull`. For example,
            // `_OldValue = null` goes to the procedure as NULL, not as an empty string.
            SqlParameter[] pl = new SqlParameter[] {
                new SqlParameter { ParameterName = "@AuditID", Value = _AuditID, Direction = ParameterDirection.InputOutput, DbType = DbType.String, Size = 50 }, 
                new SqlParameter("@TableName", _TableName == null ? (object)DBNull.Value : (object)_TableName), 
                new SqlParameter("@FieldName", _FieldName == null ? (object)DBNull.Value : (object)_FieldName), 
                new SqlParameter("@RowID", _RowID == null ? (object)DBNull.Value : (object)_RowID), 
                new SqlParameter("@UserID", _UserID == null ? (object)DBNull.Value : (object)_UserID), 
                new SqlParameter("@DateWhen", _DateWhen == DateTime.MinValue ? (object)DBNull.Value : (object)_DateWhen), 
                new SqlParameter("@OldValue", _OldValue == null ? (object)DBNull.Value : (object)_OldValue), 
                new SqlParameter("@NewValue", _NewValue == null ? (object)DBNull.Value : (object)_NewValue)
            };

            // The returned collection is read below only for the `@AuditID` output value.
            SqlParameterCollection Params = Base.Data.DataReader.MSSQL_DB_Update("VS_Audit_Update", pl);

            // Only `F_AuditID` comes from the database. The other properties echo the arguments,
            // and the `(string)` cast throws if the procedure leaves `@AuditID` as `DBNull`.
            return new dtVS_Audit {
                F_AuditID = (string)Params["@AuditID"].Value,
                F_TableName = _TableName,
                F_FieldName = _FieldName,
                F_RowID = _RowID,
                F_UserID = _UserID,
                F_DateWhen = _DateWhen,
                F_OldValue = _OldValue,
                F_NewValue = _NewValue
            };
        }

        /// <summary>
        /// Sends this instance's properties through the static overload. Use the returned object to
        /// get the id written back, since this instance is not updated.
        /// </summary>
        public dtVS_Audit DB_Update() {
            return DB_Update(F_AuditID, F_TableName, F_FieldName, F_RowID, F_UserID, F_DateWhen, F_OldValue, F_NewValue);
        }

        /// <summary>
        /// Deletes by id through `VS_Audit_Remove`. Nothing is returned, so the caller cannot tell
        /// from here whether a row matched.
        /// </summary>
        public static void DB_Remove(string _AuditID) {
            Base.Data.DataReader.MSSQL_DB_Remove("VS_Audit_Remove", new SqlParameter[] { new SqlParameter("@AuditID", _AuditID)});
        }

        /// <summary>
        /// The helper receives the target type so its result can be cast straight to `dtVS_Audit`.
        /// </summary>
        public static dtVS_Audit DB_GetByID(string _AuditID) {
            return (dtVS_Audit)Base.Data.DataReader.MSSQL_DB_GetRow(typeof(dtVS_Audit), "VS_Audit_GetByID", new SqlParameter[] { new SqlParameter("@AuditID", _AuditID)});
        }

        /// <summary>
        /// Returns every record `VS_Audit_Get` yields, cast as an array.
        /// </summary>
        public static dtVS_Audit[] DB_Get() {
            return (dtVS_Audit[])Base.Data.DataReader.MSSQL_DB_Get(typeof(dtVS_Audit), "VS_Audit_Get");
        }

        /// <summary>
        /// Only the date gets the `MinValue`-to-`DBNull` conversion here. The string arguments are
        /// passed as they are, unlike in `DB_Update`.
        /// </summary>
        public static dtVS_Audit[] DB_Search(string _AuditID, string _TableName, string _FieldName, string _RowID, string _UserID, DateTime _DateWhen, string _OldValue, string _NewValue) {
            SqlParameter[] Params = new SqlParameter[] { new SqlParameter("@AuditID", _AuditID), new SqlParameter("@TableName", _TableName), new SqlParameter("@FieldName", _FieldName), new SqlParameter("@RowID", _RowID), new SqlParameter("@UserID", _UserID), new SqlParameter("@DateWhen", _DateWhen == DateTime.MinValue ? (object)DBNull.Value : (object)_DateWhen), new SqlParameter("@OldValue", _OldValue), new SqlParameter("@NewValue", _NewValue)};
            return (dtVS_Audit[])Base.Data.DataReader.MSSQL_DB_Get(typeof(dtVS_Audit), "VS_Audit_Search", Params);
        }

        /// <summary>
        /// Returns the raw `DataTable` from `VS_Audit_GetRows` rather than typed objects, filtered
        /// by table and field name.
        /// </summary>
        public static DataTable DB_GetRows(string _TableName, string _FieldName) {
            DataTable mDr = Base.Data.DataReader.MSSQL_DBDT_Get("VS_Audit_GetRows", new SqlParameter[] { new SqlParameter("@TableName", _TableName), new SqlParameter("@FieldName", _FieldName)});
            return mDr;
        }

        /// <summary>
        /// The date bounds are strings handed to the procedure unchanged, so their format is
        /// whatever `VS_Audit_GetByRowID` accepts.
        /// </summary>
        public static dtVS_Audit[] DB_GetByRowID(string _TableName, string _FieldName, string _RowID, string _DateFrom, string _DateTo) {
            return (dtVS_Audit[])Base.Data.DataReader.MSSQL_DB_Get(typeof(dtVS_Audit), "VS_Audit_GetByRowID", new SqlParameter[] { new SqlParameter("@TableName", _TableName), new SqlParameter("@FieldName", _FieldName), new SqlParameter("@RowID", _RowID), new SqlParameter("@DateFrom", _DateFrom), new SqlParameter("@DateTo", _DateTo)});
        }
    }
}
