/*
 * Maps audit-configuration rows to `dtVS_AuditConfig` objects and wraps the stored procedures that
 * save, remove, fetch and search them. Each entry is keyed by table name plus field name and
 * carries an `EnableAudit` flag. As in the audit class, the static methods build parameter arrays
 * for `Base.Data.DataReader` helpers and cast the typed results back. The instance `DB_Update`
 * forwards the object's properties and returns a new object rather than changing itself.
 */
namespace Bramero.Vision.Lib.Data {
    using System;
    using System.Data;
    using System.Data.SqlClient;

    public sealed class dtVS_AuditConfig {

        public const string FName_TableName = "TableName";
        public const string FName_FieldName = "FieldName";
        public const string FName_EnableAudit = "EnableAudit";

        private string pF_TableName;
        private string pF_FieldName;
        /// <summary>
        /// False both when never set and when the column was `DBNull`, so a NULL flag reads as
        /// disabled.
        /// </summary>
        private bool pF_EnableAudit;

        /// <summary>
        /// Skips `DBNull` columns, leaving defaults. `EnableAudit` is parsed from its string form,
        /// so the column must render as "True" or "False", as a SQL bit column does through
        /// `ToString`.
        /// </summary>
        public dtVS_AuditConfig(DataRow Row) {
            if (Row[FName_TableName] != DBNull.Value) pF_TableName = (string)Row[FName_TableName];
            if (Row[FName_FieldName] != DBNull.Value) pF_FieldName = (string)Row[FName_FieldName];
            if (Row[FName_EnableAudit] != DBNull.Value) pF_EnableAudit = Boolean.Parse(Row[FName_EnableAudit].ToString());
        }

        public dtVS_AuditConfig() {
        }

        public string F_TableName {
            get { return pF_TableName; }
            set { pF_TableName = value; }
        }

        public string F_FieldName {
            get { return pF_FieldName; }
            set { pF_FieldName = value; }
        }

        public bool F_EnableAudit {
            get { return pF_EnableAudit; }
            set { pF_EnableAudit = value; }
        }

        /// <summary>
        /// Both key parts are InputOutput parameters, so the returned object carries the table and
        /// field names as the procedure leaves them. Unlike the other classes' updates, null names
        /// are not converted to `DBNull`.
        /// </summary>
        public static dtVS_AuditConfig DB_Update(string _TableName, string _FieldName, bool _EnableAudit) {
            SqlParameter[] pl = new SqlParameter[] {
                new SqlParameter { ParameterName = "@FieldName", Value = _FieldName, Direction = ParameterDirection.InputOutput, DbType = DbType.String, Size = 50 }, 
                new SqlParameter { ParameterName = "@TableName", Value = _TableName, Direction = ParameterDirection.InputOutput, DbType = DbType.String, Size = 50 }, 
                new SqlParameter("@EnableAudit", _EnableAudit)
            };

            SqlParameterCollection Params = Base.Data.DataReader.MSSQL_DB_Update("VS_AuditConfig_Update", pl);

            // Either `(string)` cast throws if the procedure leaves that key parameter as
            // `DBNull`.
            return new dtVS_AuditConfig {
                F_TableName = (string)Params["@TableName"].Value,
                F_FieldName = (string)Params["@FieldName"].Value,
                F_EnableAudit = _EnableAudit
            };
        }

        /// <summary>
        /// Returns a new object; this instance keeps its current values.
        /// </summary>
        public dtVS_AuditConfig DB_Update() {
            return DB_Update(F_TableName, F_FieldName, F_EnableAudit);
        }

        /// <summary>
        /// Takes field name before table name, the reverse of `DB_Update` and `DB_Search`, so
        /// swapped arguments still compile.
        /// </summary>
        public static void DB_Remove(string _FieldName, string _TableName) {
            Base.Data.DataReader.MSSQL_DB_Remove("VS_AuditConfig_Remove", new SqlParameter[] { new SqlParameter("@FieldName", _FieldName), new SqlParameter("@TableName", _TableName)});
        }

        /// <summary>
        /// Same field-then-table argument order as `DB_Remove`.
        /// </summary>
        public static dtVS_AuditConfig DB_GetByID(string _FieldName, string _TableName) {
            return (dtVS_AuditConfig)Base.Data.DataReader.MSSQL_DB_GetRow(typeof(dtVS_AuditConfig), "VS_AuditConfig_GetByID", new SqlParameter[] { new SqlParameter("@FieldName", _FieldName), new SqlParameter("@TableName", _TableName)});
        }

        public static dtVS_AuditConfig[] DB_Get() {
            return (dtVS_AuditConfig[])Base.Data.DataReader.MSSQL_DB_Get(typeof(dtVS_AuditConfig), "VS_AuditConfig_Get");
        }

        /// <summary>
        /// The flag is always sent as a concrete true or false, so a search cannot leave it
        /// unconstrained from this side.
        /// </summary>
        public static dtVS_AuditConfig[] DB_Search(string _TableName, string _FieldName, bool _EnableAudit) {
            SqlParameter[] Params = new SqlParameter[] { new SqlParameter("@TableName", _TableName), new SqlParameter("@FieldName", _FieldName), new SqlParameter("@EnableAudit", _EnableAudit)};
            return (dtVS_AuditConfig[])Base.Data.DataReader.MSSQL_DB_Get(typeof(dtVS_AuditConfig), "VS_AuditConfig_Search", Params);
        }

        /// <summary>
        /// Removes every configuration entry for one table through
        /// `VS_AuditConfig_RemoveByTableName`.
        /// </summary>
        public static void DB_RemoveByTableName(string _TableName) {
            Base.Data.DataReader.MSSQL_DB_Remove("VS_AuditConfig_RemoveByTableName", new SqlParameter[] { new SqlParameter("@TableName", _TableName)});
        }

        /// <summary>
        /// Looks up configuration entries for one table through
        /// `VS_AuditConfig_GetEnableByTableName`. Which rows come back is decided by that
        /// procedure.
        /// </summary>
        public static dtVS_AuditConfig[] DB_GetEnableByTableName(string _TableName) {
            return (dtVS_AuditConfig[])Base.Data.DataReader.MSSQL_DB_Get(typeof(dtVS_AuditConfig), "VS_AuditConfig_GetEnableByTableName", new SqlParameter[] { new SqlParameter("@TableName", _TableName)});
        }
    }
}
