/*
 * Builds and runs the SQL for one configurable data-entry form. The Configure constructor turns
 * the field metadata held in myConfigure into query text: a single-record select, an
 * insert-or-update batch, a delete, a timestamp check, grid and count queries, and defaults and
 * caption queries. The other methods execute that text against
 * Base.Configuration.Configure.ConnectionStringMSSQL. Field values live on the dtVS_FormFields
 * objects shared through myConfigure, so Load, Save, Delete and the grid loaders all read and
 * write the same state, and CreateParameters binds it to whichever @-names a query mentions. The
 * grid, tree, timeline and calendar loaders rewrite the literal 'WHERE 1 = 1' anchor to add
 * filters, dataspy, link, admin and user conditions before filling named tables in Dataset.
 * Setting UserID prepares the rights queries that LoadRights and LoadRightsTab run later.
 */
using System;
using System.Data;
using System.Configuration;
using System.Data.SqlClient;
using Bramero.Vision.Lib;
using Bramero.Tools.DataAccess;
using Bramero.Base.Data;
using Bramero.Vision.Lib.Data;
using Bramero.Base.BaseClass;
using Bramero.Base.Security;
using System.Security.Cryptography;
using System.Text;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Bramero.Base.Extensions;

namespace Bramero.Vision.Lib
{
    /// <summary>
    /// Summary description for myObject
    /// </summary>
    [Serializable]
    public class myObject
    {
        /// <summary>
        /// Selects which field list CreateParameters binds from. Fields, Controls, PK, ToLoad,
        /// ToSave, ToRead, ToWrite, Buttons and GridColumns map to the same-named lists on
        /// myConfigure. None falls to the default branch and yields an empty list, so only unbound,
        /// system, query-string, registered and filter parameters are produced.
        /// </summary>
        public enum eArrSource
        {
            /// <summary>
            /// pola sformularza
            /// </summary>
            Fields,
            /// <summary>
            /// Kontrolki
            /// </summary>
            Controls,
            /// <summary>
            /// Klucz Primary Key
            /// </summary>
            PK,
            /// <summary>
            /// Pola do ładowania
            /// </summary>
            ToLoad,
            /// <summary>
            /// Pola do odczytu (Bool DBfield = False)
            /// </summary>
            ToSave,
            /// <summary>
            /// Pola zapisu (Bool DBfield = False, KeyField = False)
            /// </summary>
            ToRead,
            /// <summary>
            /// Pola do zapisu (Bool DBfield = False)
            /// </summary>
            ToWrite,
            Buttons,
            GridColumns,
            None
        }
        /// <summary>
        /// Identity strings start empty rather than null, because the code compares them with ""
        /// and calls GroupID.ToUpper() in LoadRights without a null check.
        /// </summary>
        private string pUserID = "";
        private string pGroupID = "";
        private string pDepID = "";
        private string pSecID = "";
        private string pSiteID = "";
        private int pGridXpoz;
        private int pGridYpoz;
        /// <summary>
        /// Zmienna określająca stan formularza, gdy jest ona ustawiona na true to kontrolki sa zablokowane do zmiany
        /// </summary>
        private bool pIsReadonly = false;
        /// <summary>
        /// Filtry zastosowane w ostatnim zapytaniu SQL
        /// </summary>
        private HashSet<Filters> PrevFilters = null;
        /// <summary>
        /// Aktualny zestaw zmienionych filtrów
        /// </summary>
        private HashSet<Filters> CurrFilters = new HashSet<Filters>();
        /// <summary>
        /// Set by LoadGridTable when the active filter set differs from the set used on the
        /// previous call. At the end of that call the flag is cleared and LoadFirst runs, so the
        /// first row of the new list becomes the current record.
        /// </summary>
        public bool FiltersChange = false;

        /// <summary>
        /// Filter clause and parameter text from the last type-based quick filter in LoadGridTable.
        /// When either differs on the next run, CurrentPage is reset to 0.
        /// </summary>
        private string PrevDefFilter = string.Empty;
        private string PrevDefParam = string.Empty;

        /// <summary>
        /// Form metadata plus the live field objects that every query reads and writes. Only the
        /// Configure constructor assigns it, and most members dereference it, so it must be set
        /// before any load, save or rights call.
        /// </summary>
        public Configure myConfigure;
        /// <summary>
        /// When true during a paged or auto-ordered grid load, the current OrderBy column is
        /// toggled or added in SortList, which builds a multi-column sort. When false, SortList is
        /// used as it stands.
        /// </summary>
        public bool KeyPressControl;
        public bool KeyPressAlt;
        public bool KeyPressShift;
        /// <summary>
        /// Collects exceptions from the database calls under a short context label. Save and Delete
        /// check its IsError before reloading the record.
        /// </summary>
        public myError myError;

        /// <summary>
        /// Creates an instance with only the error collector. myConfigure stays null and every SQL
        /// string keeps its empty default.
        /// </summary>
        public myObject()
        {
            this.myError = new myError(this);
        }
        /// <summary>
        /// Builds every select, save, delete, grid and default query in one pass over the field
        /// metadata. Nothing here is recomputed later, so changes to myConfigure's field lists
        /// after construction do not reach these strings. Only the rights queries are rebuilt, when
        /// UserID is assigned.
        /// </summary>
        public myObject(Configure _Configure)
        {
            this.myError = new myError(this);
            CurrentFilter.FieldName = "";
            // Type 2 maps to LIKE '%value%' in LoadGridTable's switch. When a form is present, the
            // form's F_CurrentFilterCond overrides it below.
            CurrentFilter.Type = 2;
            CurrentFilter.FieldValue = "";
            myConfigure = _Configure;
            /// Przygotowanie klauzul update i select
            string SQL_where_pk;
            // Same key match as SQL_where_pk but against @OLD_ parameters instead of the current
            // ones. The upsert and the timestamp check use it, so they locate the row through the
            // second, original-value parameter set.
            string SQL_where_pk_org;
            // The insert column list and value list grow in lockstep, one entry each per
            // insertable field, so their positions must stay aligned.
            string SQL_insert_f;
            string SQL_insert_val;
            // SET list for the update branch. Key fields are excluded, and each entry is either
            // '[col] = @col' or '[col] = GetDate()'.
            string SQL_update;
            // Comma list of '@name' for each selected field except the timestamp. It replaces the
            // [PARAMETRY] token when F_SQLUpdate is a full custom statement.
            string SQL_parameters;
            string SQL_select_f;
            // Soft-delete condition appended after 'WHERE 1 = 1' in the form, grid and count
            // queries. It stays empty when no deleted-flag field is configured or when the form
            // allows deleted rows to be shown.
            string SQL_where_del = "";
            bool AllowShowDeleted = false;

            SQL_where_pk = "";
            SQL_where_pk_org = "";
            SQL_insert_f = "";
            SQL_insert_val = "";
            SQL_update = "";
            SQL_select_f = "";
            SQL_parameters = "";

            // Receives each DB field with F_b1 set; the loop overwrites it, so the last such field
            // wins. When it is set, the insert branch of the save batch copies @@IDENTITY into
            // that field's parameter.
            Bramero.Vision.Lib.Data.dtVS_FormFields SKey = null;
            // Everything below needs form metadata. Without it the SQL strings stay empty, and
            // Load, Save and Delete skip their queries.
            if (myConfigure.Form != null)
            {
                // The soft-delete filter applies only when a deleted-flag field exists with a
                // non-empty id and the ShowDeleted option is off. Example: a flag column named
                // DELETED gives ' AND ISNULL(DELETED,0)= 0 '.
                if (myConfigure.SYS_DELETED != null && myConfigure.SYS_DELETED.F_FieldID != "")
                {
                    AllowShowDeleted = myConfigure.Form.AdvOptionGet<bool>(dtVS_Forms.eAdvOptionForm.ShowDeleted);
                    if (!AllowShowDeleted)
                    {
                        SQL_where_del = " AND ISNULL(" + myConfigure.SYS_DELETED.F_FieldName + ",0)= 0 ";
                    }
                }
                // Form settings seed the quick filter: the condition type always, and the default
                // field name when one is configured.
                this.CurrentFilter.Type = myConfigure.Form.F_CurrentFilterCond;
                if (myConfigure.Form.F_DefFField != null && myConfigure.Form.F_DefFField != "")
                {
                    this.CurrentFilter.FieldName = myConfigure.Form.F_DefFField;
                }

                // Normalised to empty so that later code can compare F_CustOrder with "" and read
                // its Length without a null check.
                if (myConfigure.Form.F_CustOrder == null)
                {
                    myConfigure.Form.F_CustOrder = "";
                }

                /// Kontrolki są
                if (myConfigure.Controls.Count > 0)
                {
                    /// Przygotwaanie podstawowego SQL'a do obsługi tabeli Form i dobierania pól do ładowania
                    foreach (Bramero.Vision.Lib.Data.dtVS_FormFields fld in myConfigure.Fields)
                    {
                        // Only database-backed fields go into the select, insert, update and
                        // defaults lists. Filter fields and unbound fields are handled by the two
                        // branches after this block.
                        if (fld.IsDBField)
                        {
                            if (fld.F_b1)
                            {
                                SKey = fld;
                            }

                            // The timestamp column is selected as bigint under its __FieldName
                            // alias and is kept out of SQL_parameters. The timestamp check also
                            // compares the stored stamp as bigint.
                            if (myConfigure.SYS_TStamp != null && myConfigure.SYS_TStamp.F_FieldName == fld.__FieldName)
                            {
                                /// 33243
                                SQLSelect += (SQLSelect == "" ? "cast([" : ", cast([") + fld.F_FieldName + "] as bigint) [" + fld.__FieldName + "]";
                            }
                            else
                            {

                                // F_p1 holds an SQL expression. When it is set, the column is
                                // computed rather than read directly. Example: F_p1 'a+b' for
                                // field X gives '(a+b) AS [X]'.
                                if (fld.F_p1 != null && fld.F_p1.Length > 0)
                                {
                                    SQLSelect += (SQLSelect == "" ? "(" + fld.F_p1 + ") AS [" : ", (" + fld.F_p1 + ") AS [") + fld.F_FieldName + "]";
                                }
                                else
                                {
                                    SQLSelect += (SQLSelect == "" ? "[" : ", [") + fld.F_FieldName + "]";
                                }

                                // Each selected non-timestamp field adds '@name', separated by ',
                                // ', for the [PARAMETRY] substitution further down.
                                SQL_parameters += (SQL_parameters == "" ? "" : ", ") + "@" + fld.F_FieldName;
                            }

                            // AllowInsert decides whether a field takes part in the insert. The
                            // column and value lists are extended together so that their positions
                            // match.
                            if (myConfigure.AllowInsert(fld))
                            {
                                SQL_insert_f += (SQL_insert_f == "" ? "[" : ", [") + fld.F_FieldName + "]";
                                // Insert-date columns take the server's GetDate() instead of a
                                // client parameter, so no value is bound for them in the insert.
                                if (myConfigure.SysInsertDate(fld.F_FieldName))
                                {
                                    SQL_insert_val += SQL_insert_val == "" ? "GetDate()" : ", GetDate()";
                                }
                                else
                                {
                                    SQL_insert_val += (SQL_insert_val == "" ? "" : ", ") + "@" + fld.F_FieldName;
                                }
                            }

                            // Key fields never appear in SET, because the WHERE clause keys on
                            // their original values. Each other allowed column is set from its
                            // parameter or from GetDate().
                            if (!fld.F_IsPK && myConfigure.AllowUpdate(fld))
                            {
                                if (myConfigure.SysUpdateDate(fld.F_FieldName))
                                {
                                    SQL_update += (SQL_update == "" ? "[" : ", [") + fld.F_FieldName + "] = GetDate()";
                                }
                                else
                                {
                                    SQL_update += (SQL_update == "" ? "[" : ", [") + fld.F_FieldName + "] = @" + fld.F_FieldName;
                                }
                            }
                            // The defaults query is one SELECT whose columns are named after the
                            // fields and valued by each F_DefaultValue expression, or NULL when
                            // that expression is empty. Example: field QTY with default '1' gives
                            // 'SELECT [QTY] = (1)'.
                            this.SQLGetDefaults += (SQLGetDefaults == "" ? "SELECT [" : ",\r\n [") + fld.F_FieldName + "] = (" + (String.IsNullOrEmpty(fld.F_DefaultValue) ? "NULL" : fld.F_DefaultValue) + ")";
                        }
                        // Filter fields get their own defaults query, keyed by F_FieldID, and
                        // their F_GridColIndex is reset to 0.
                        if (fld.IsFilterField)
                        {
                            fld.F_GridColIndex = 0;
                            this.SQLGetFilterDefaults += (SQLGetFilterDefaults == "" ? "SELECT\r\n [" : ",\r\n [") + fld.F_FieldID + "] = (" + (String.IsNullOrEmpty(fld.F_DefaultValue) ? "NULL" : fld.F_DefaultValue) + ")";
                        }
                        // Unbound, non-button fields join the defaults query under the column name
                        // '@NF_' plus their id. LoadDefaults reads them back with that same name.
                        if (fld.IsUnboundField && !fld.IsButton)
                        {
                            this.SQLGetDefaults += (SQLGetDefaults == "" ? "SELECT [" : ",\r\n [") + "@NF_" + fld.F_FieldID + "] = (" + (String.IsNullOrEmpty(fld.F_DefaultValue) ? "NULL" : fld.F_DefaultValue) + ")";
                        }
                    }

                    // F_PreLoadDefault is prepended on its own line as a preamble before the
                    // SELECT. Both defaults queries receive the same preamble.
                    SQLGetDefaults = (myConfigure.Form.F_PreLoadDefault != null ? myConfigure.Form.F_PreLoadDefault + "\r\n" : "") + this.SQLGetDefaults;
                    SQLGetFilterDefaults = (myConfigure.Form.F_PreLoadDefault != null ? myConfigure.Form.F_PreLoadDefault + "\r\n" : "") + this.SQLGetFilterDefaults;

                    /// Pola KEY !!!
                    foreach (Bramero.Vision.Lib.Data.dtVS_FormFields fld in myConfigure.PK)
                    {
                        // Only DB key fields build the key clauses and PKLists. PKLists stores
                        // each key name followed by ';', e.g. 'ID;LINE;'. SetSelectedKey,
                        // CurrentKey and LoadFirst split it to pair key values with names by
                        // position.
                        if (fld.IsDBField)
                        {
                            SQL_where_pk += " AND [" + fld.F_FieldName + "] = @" + fld.F_FieldName;
                            SQL_where_pk_org += " AND [" + fld.F_FieldName + "] = @OLD_" + fld.F_FieldName;
                            PKLists += fld.F_FieldName + ";";
                        }
                    }
                    
                    // The timestamp check returns bit 1 only when the stored TStamp, read as
                    // bigint, equals @TStamp for the row matched by its @OLD_ key, and returns 0
                    // otherwise. When no row matches, it returns no rows; Save treats that as a
                    // pass.
                    if (myConfigure.SYS_TStamp != null)
                    {
                        SQLTStamp = "SELECT convert(bit,case when cast(TStamp as bigint)=@TStamp " + SQL_where_pk_org + " then 1 else 0 end) TStamp FROM dbo.[" + myConfigure.Form.GetTableToUpdate + "] " +
                            "\r\nWHERE 1 = 1 " + SQL_where_pk_org;
                    }
                    
                    /// Przygotowanie SQL
                    if (string.IsNullOrEmpty(myConfigure.Form.F_SQLSelect))
                    {
                        // With no custom select, the single-record query is 'SELECT TOP 1 cols
                        // FROM dbo.[table] (NOLOCK) main WHERE 1 = 1', plus the deleted filter
                        // and, unless F_NoSOAW is set, the current-key match.
                        if (this.SQLSelect != "")
                        {
                            this.SQLSelect = " SELECT TOP 1 " + SQLSelect;
                            // Without a table name the query stays a bare SELECT of expressions
                            // with no FROM, which suits forms built only from computed columns.
                            if (!String.IsNullOrEmpty(myConfigure.Form.F_TableName))
                            {
                                this.SQLSelect += " \r\nFROM dbo.[" + myConfigure.Form.F_TableName + "] (NOLOCK) main \r\nWHERE 1 = 1 " + SQL_where_del + (myConfigure.Form.F_NoSOAW ? "" : SQL_where_pk);
                            }
                        }
                    }
                    else if (myConfigure.Form.F_SQLSelect.Substring(0, 1) == "+")
                    {
                        // A '+' prefix appends the rest of F_SQLSelect after the generated query.
                        // Example: '+ AND x = 1' adds that condition after the key match.
                        this.SQLSelect = " SELECT TOP 1 " + SQLSelect + " \r\nFROM dbo.[" + myConfigure.Form.F_TableName + "] (NOLOCK) main \r\nWHERE 1 = 1 " + SQL_where_del + (myConfigure.Form.F_NoSOAW ? "" : SQL_where_pk) + myConfigure.Form.F_SQLSelect.Substring(1);
                    }
                    else if (myConfigure.Form.F_SQLSelect.Substring(0, 1) == "=")
                    {
                        // A '=' prefix turns the rest into a string.Format template whose {0}
                        // receives the generated query, so the template can wrap it, e.g. '=SELECT
                        // * FROM ({0}) q'.
                        this.SQLSelect = string.Format(myConfigure.Form.F_SQLSelect.Substring(1), " SELECT TOP 1 " + SQLSelect + " \r\nFROM dbo.[" + myConfigure.Form.F_TableName + "] (NOLOCK) main \r\nWHERE 1 = 1 " + SQL_where_del + (myConfigure.Form.F_NoSOAW ? "" : SQL_where_pk));
                    }
                    else
                    {
                        // Any other value is a complete custom select. Unless F_NoSOAW is set, the
                        // deleted filter and key match are spliced in by replacing its exact text
                        // 'WHERE 1 = 1'. Text without that exact anchor gets no key condition.
                        if (myConfigure.Form.F_NoSOAW)
                        {
                            this.SQLSelect = myConfigure.Form.F_SQLSelect;
                        }
                        else
                        {
                            this.SQLSelect = myConfigure.Form.F_SQLSelect.Replace("WHERE 1 = 1", " \r\nWHERE 1 = 1 " + SQL_where_del + SQL_where_pk);
                        }
                    }

                    /// Przygotowanie SQL'a do zapisu danych
                    if (SQL_update != "")
                    {
                        // With an identity field, the insert branch writes @@IDENTITY into that
                        // field's parameter so it can come back as a two-way value. The update
                        // branch keys on the original values in both variants.
                        if (SKey != null)
                        {
                            // Upsert in one batch: when no row matches the original key, the row
                            // is inserted; otherwise it is updated. The existence test and the
                            // update use the same @OLD_ clause.
                            SQLUpdate = "IF NOT EXISTS (SELECT * FROM dbo.[" + myConfigure.Form.GetTableToUpdate + "](NOLOCK) WHERE 1 = 1 " + SQL_where_pk_org + ") BEGIN\r\n" +
                                        "   INSERT INTO dbo.[" + myConfigure.Form.GetTableToUpdate + "] (" + SQL_insert_f + ") VALUES (" + SQL_insert_val + ") \r\n" +
                                        "   SET @" + SKey.F_FieldName + " = @@IDENTITY\r\n" +
                                        "END\r\n" +   
                                        "ELSE \r\n" +
                                        "   UPDATE [" + myConfigure.Form.GetTableToUpdate + "] SET " + SQL_update + "\r\n" +
                                        "   WHERE 1 = 1 " + SQL_where_pk_org;
                        }
                        else
                        {
                            this.SQLUpdate = "IF NOT EXISTS (SELECT * FROM dbo.[" + myConfigure.Form.GetTableToUpdate + "](NOLOCK) WHERE 1 = 1 " + SQL_where_pk_org + ") \r\n" +
                                        "   INSERT INTO dbo.[" + myConfigure.Form.GetTableToUpdate + "] (" + SQL_insert_f + ") VALUES (" + SQL_insert_val + ") \r\n" +
                                        "ELSE \r\n" +
                                        "   UPDATE dbo.[" + myConfigure.Form.GetTableToUpdate + "] SET " + SQL_update + "\r\n" +
                                        "   WHERE 1 = 1 " + SQL_where_pk_org;
                        }
                    }
                    // A custom F_SQLUpdate follows the same prefix rules as the select. '+'
                    // appends after the generated batch and '=' wraps it through string.Format.
                    // Anything else replaces it and may contain [PARAMETRY] to receive the comma
                    // list of @field names.
                    if (!String.IsNullOrEmpty(myConfigure.Form.F_SQLUpdate))
                    {
                        if (myConfigure.Form.F_SQLUpdate.Substring(0, 1) == "+")
                        {
                            this.SQLUpdate += " " + myConfigure.Form.F_SQLUpdate.Substring(1);
                        }
                        else if (myConfigure.Form.F_SQLUpdate.Substring(0, 1) == "=")
                        {
                            this.SQLUpdate = string.Format(myConfigure.Form.F_SQLUpdate.Substring(1), SQLUpdate);
                        }
                        else
                        {
                            this.SQLUpdate = myConfigure.Form.F_SQLUpdate.Replace("[PARAMETRY]", SQL_parameters);
                        }
                    }

                    /// Przygotowanie SQL'a do usuwania 
                    if (!String.IsNullOrEmpty(myConfigure.Form.F_SQLDelete))
                    {
                        // With a custom delete but no key fields, the delete text becomes a
                        // RAISERROR at severity 16. Running it then fails in SQL Server rather
                        // than touching unkeyed rows.
                        if (SQL_where_pk == "")
                        {
                            this.SQLDelete = "RAISERROR('BRAK LUB BŁĘDNY KLUCZ [DELETE]',16,1)";
                        }
                        else
                        {
                            // Soft delete: when a deleted-flag field exists, the row gets
                            // [DELETED]=1 and, if those fields are configured, the updating user
                            // and GETDATE(). Otherwise a hard DELETE is built. Both match on the
                            // current key.
                            if (myConfigure.SYS_DELETED != null)
                            {
                                string ss = "";
                                if (myConfigure.SYS_UpdUser != null) ss += ", " + myConfigure.SYS_UpdUser.F_FieldName + "=@" + myConfigure.SYS_UpdUser.F_FieldName;
                                if (myConfigure.SYS_UpdDate != null) ss += ", " + myConfigure.SYS_UpdDate.F_FieldName + "= GETDATE()";
                                this.SQLDelete = "UPDATE dbo.[" + myConfigure.Form.GetTableToUpdate + "] SET [DELETED]=1" + ss + " \r\nWHERE 1 = 1 " + SQL_where_pk;
                            }
                            else
                            {
                                this.SQLDelete = "DELETE \r\nFROM dbo.[" + myConfigure.Form.GetTableToUpdate + "] \r\nWHERE 1 = 1 " + SQL_where_pk;
                            }

                            // The custom delete text then combines with the generated statement.
                            // '+' appends its remainder, '=' wraps it through string.Format, and
                            // anything else replaces it outright.
                            if (myConfigure.Form.F_SQLDelete.Substring(0, 1) == "+")
                            {
                                this.SQLDelete += " " + myConfigure.Form.F_SQLDelete.Substring(1);
                            }
                            else if (myConfigure.Form.F_SQLDelete.Substring(0, 1) == "=")
                            {
                                this.SQLDelete = string.Format(myConfigure.Form.F_SQLDelete.Substring(1), SQLDelete);
                            }
                            else
                            {
                                this.SQLDelete = myConfigure.Form.F_SQLDelete;
                            }                            
                        }
                    }
                    else if (myConfigure.SYS_DELETED != null)
                    {
                        // Without a custom delete the same soft-or-hard choice is made, keyed by
                        // the current key parameters rather than the @OLD_ ones.
                        string ss = "";
                        if (myConfigure.SYS_UpdUser != null) ss += ", " + myConfigure.SYS_UpdUser.F_FieldName + "=@" + myConfigure.SYS_UpdUser.F_FieldName;
                        if (myConfigure.SYS_UpdDate != null) ss += ", " + myConfigure.SYS_UpdDate.F_FieldName + "= GETDATE()";
                        this.SQLDelete = "UPDATE dbo.[" + myConfigure.Form.GetTableToUpdate + "] SET [DELETED]=1" + ss + " \r\nWHERE 1 = 1 " + SQL_where_pk;
                    }
                    else
                    {
                        this.SQLDelete = "DELETE \r\nFROM dbo.[" + myConfigure.Form.GetTableToUpdate + "] \r\nWHERE 1 = 1 " + SQL_where_pk;
                    }

                    /// Przygotowanie dla Grid'a
                    SQL_where_pk = "";
                    // SQL_where_pk and SQL_insert_f are reused for the grid. The clause now
                    // collects the F_GridPk columns, and SQL_insert_f becomes the outer column
                    // list of the paged wrapper.
                    SQL_insert_f = "";

                    // Builds the grid column list from GridColumns, separately from the
                    // single-record select, so grid columns can differ from form fields.
                    foreach (Bramero.Vision.Lib.Data.dtVS_FormFields fld in myConfigure.GridColumns)
                    {
                        if (fld.IsDBField)
                        {
                            // The grid selects the timestamp as bigint too, but leaves it out of
                            // the outer column list, so the paged wrapper does not return it.
                            if (myConfigure.SYS_TStamp != null && myConfigure.SYS_TStamp.F_FieldName == fld.__FieldName)
                            {
                                /// 33243
                                SQLSelectGrid += (SQLSelectGrid == "" ? "cast([" : ", cast([") + fld.F_FieldName + "] as bigint) [" + fld.__FieldName + "]";
                            }
                            else
                            {
                                // F_p2 is the grid counterpart of F_p1. When it is set, the grid
                                // column is '(expr) AS [name]'.
                                if (fld.F_p2 != null && fld.F_p2.Length > 0)
                                {
                                    SQLSelectGrid += (SQLSelectGrid == "" ? "(" + fld.F_p2 + ") AS [" : ", (" + fld.F_p2 + ") AS [") + fld.F_FieldName + "]";
                                }
                                else
                                {
                                    SQLSelectGrid += (SQLSelectGrid == "" ? "[" : ", [") + fld.F_FieldName + "]";
                                }
                                // Plain column names go into the outer list, so the paged wrapper
                                // can select them by alias from its inner ROW_NUMBER query.
                                SQL_insert_f += (SQL_insert_f == "" ? "[" : ", [") + fld.F_FieldName + "]";
                            }

                            // F_GridPk columns restrict the grid to rows matching their current
                            // values, unless F_NoSSAW is set.
                            if (fld.F_GridPk)
                            {
                                SQL_where_pk += " AND [" + fld.F_FieldName + "] = @" + fld.F_FieldName;

                            }
                        }
                        // Captions can come from SQL. F_DynGridColCaption = 1 uses
                        // F_GridColCaption as an expression; otherwise, when there is no grid
                        // caption, F_DynCaption = 1 uses F_Caption. Each becomes '(expr) AS
                        // [FieldID], ' in one caption query.
                        if (fld.F_DynGridColCaption == 1 && !String.IsNullOrEmpty(fld.F_GridColCaption))
                        {
                            this.SQLGetGridColCaption += "(" + fld.F_GridColCaption + ") AS [" + fld.F_FieldID + "], ";
                        }
                        else if (String.IsNullOrEmpty(fld.F_GridColCaption) && fld.F_DynCaption == 1 && !String.IsNullOrEmpty(fld.F_Caption))
                        {
                            this.SQLGetGridColCaption = String.Format("{0}({1}) AS [{2}], ", SQLGetGridColCaption, fld.F_Caption, fld.F_FieldID);
                        }
                    }

                    // The caption pieces become one SELECT with the trailing ', ' trimmed.
                    // Example: '(a) AS [X], ' becomes 'SELECT (a) AS [X]'.
                    if (!String.IsNullOrEmpty(SQLGetGridColCaption))
                    {
                        this.SQLGetGridColCaption = String.Format("SELECT {0}", SQLGetGridColCaption);
                        if (this.SQLGetGridColCaption.EndsWith(", "))
                        {
                            this.SQLGetGridColCaption = this.SQLGetGridColCaption.Substring(0, this.SQLGetGridColCaption.Length - 2);
                        }
                    }

                    
                    // Normalised so that the empty-string test on the next line can decide between
                    // the conditional-format expression and ''.
                    if (myConfigure.Form.F_CondFormatGrid == null) myConfigure.Form.F_CondFormatGrid = "";

                    // Each grid row carries an options column named by
                    // Shareds.GridColumnOptionsName, holding the conditional-format expression or
                    // an empty string. The outer column list gets the same name, so paging keeps
                    // it.
                    SQLSelectGrid += ", " + (myConfigure.Form.F_CondFormatGrid == "" ? "''" : myConfigure.Form.F_CondFormatGrid) + " AS " + Bramero.Base.BaseClass.Shareds.GridColumnOptionsName;
                    SQL_insert_f += ", " + Bramero.Base.BaseClass.Shareds.GridColumnOptionsName;

                    // With Adv_RowCount, a windowed COUNT(*) OVER() puts the filtered total into
                    // every row. LoadGridTable reads it from the first row's _ROWCOUNT column
                    // instead of running the count query.
                    if (Bramero.Base.Configuration.Configure.Adv_RowCount)
                    {
                        SQLSelectGrid += ", COUNT(*) OVER() AS " + "@_ROWCOUNT".Substring(1);
                        SQL_insert_f += ", " + "@_ROWCOUNT".Substring(1);
                    }
                    // The count query may target a different table, set by the
                    // CustomTotalTableName option. It counts the first key column when one exists,
                    // otherwise all rows, and applies the same deleted filter.
                    string cTableName = myConfigure.Form.AdvOptionGet<string>(dtVS_Forms.eAdvOptionForm.CustomTotalTableName);
                    if (cTableName == null || cTableName == "")
                        cTableName = myConfigure.Form.F_TableName;

                    SQLSelectGridCount = "SELECT COUNT(";
                    if (myConfigure.PK.Count > 0)
                    {
                        SQLSelectGridCount += "[" + myConfigure.PK[0].F_FieldName + "]) FROM dbo.[" + cTableName + "] (NOLOCK) main WHERE 1 = 1" + SQL_where_del;
                    }
                    else
                    {
                        SQLSelectGridCount += "*) FROM dbo.[" + cTableName + "](NOLOCK) WHERE 1 = 1" + SQL_where_del;
                    }


                    if (SQLSelectGrid != "")
                    {
                        // With both global and form paging on, the grid query numbers rows with
                        // ROW_NUMBER() OVER (ORDER BY {0}) and keeps rows between @_PAGEFROM and
                        // @_PAGETO. {0} stays a literal placeholder that LoadGridTable fills with
                        // the sort order.
                        if (Bramero.Base.Configuration.Configure.AllowSQLPaging && myConfigure.Form.F_AllowPagging)
                        {
                            SQLSelectGrid = " SELECT [RowNum], " + SQL_insert_f + " FROM (SELECT ROW_NUMBER() OVER (ORDER BY {0}) AS RowNum," + SQLSelectGrid + " \r\nFROM dbo.[" + myConfigure.Form.F_TableName + "] (NOLOCK) main \r\nWHERE 1 = 1 " + SQL_where_del + (myConfigure.Form.F_NoSSAW ? "" : SQL_where_pk) +

                                ") AS RET WHERE RowNum >= @_PAGEFROM AND RowNum <= @_PAGETO ORDER BY RowNum";
                        }
                        else
                        {
                            // Without paging, the grid is a plain select with the deleted filter
                            // and, unless F_NoSSAW is set, the grid key match. Ordering is added
                            // at load time.
                            SQLSelectGrid = " SELECT " + SQLSelectGrid + " \r\nFROM dbo.[" + myConfigure.Form.F_TableName + "] (NOLOCK) main \r\nWHERE 1 = 1 " + SQL_where_del + (myConfigure.Form.F_NoSSAW ? "" : SQL_where_pk);
                        }
                    }

                    if (myConfigure.Form.F_SQLGridSelect != null && myConfigure.Form.F_SQLGridSelect != "")
                    {
                        // In paging mode, '+' inserts its remainder right after 'WHERE 1 = 1' in
                        // both the grid and count queries, so it should be a list of 'AND'
                        // conditions. Without paging it is appended at the end of the grid query
                        // only.
                        if (myConfigure.Form.F_SQLGridSelect.Substring(0, 1) == "+")
                        {
                            if (Bramero.Base.Configuration.Configure.AllowSQLPaging && myConfigure.Form.F_AllowPagging)
                            {
                                SQLSelectGrid = SQLSelectGrid.Replace("WHERE 1 = 1", " \r\nWHERE 1 = 1 " + myConfigure.Form.F_SQLGridSelect.Substring(1));
                                SQLSelectGridCount = SQLSelectGridCount.Replace("WHERE 1 = 1", " \r\nWHERE 1 = 1 " + myConfigure.Form.F_SQLGridSelect.Substring(1));
                            }
                            else
                            {
                                SQLSelectGrid += " " + myConfigure.Form.F_SQLGridSelect.Substring(1);
                            }
                        }
                        else if (myConfigure.Form.F_SQLGridSelect.Substring(0, 1) == "=")
                        {
                            // '=' wraps the generated grid query through string.Format in both
                            // paging modes, so any literal braces in the template must be doubled.
                            if (Bramero.Base.Configuration.Configure.AllowSQLPaging && myConfigure.Form.F_AllowPagging)
                            {
                                SQLSelectGrid = string.Format(myConfigure.Form.F_SQLGridSelect.Substring(1), SQLSelectGrid);
                            }
                            else
                            {
                                SQLSelectGrid = string.Format(myConfigure.Form.F_SQLGridSelect.Substring(1), SQLSelectGrid);
                            }
                        }
                        else
                        {
                            // A full custom grid select replaces the generated one. Unless
                            // F_NoSSAW is set, the grid key match is spliced in after its 'WHERE 1
                            // = 1'.
                            if (myConfigure.Form.F_NoSSAW)
                            {
                                SQLSelectGrid = myConfigure.Form.F_SQLGridSelect;
                            }
                            else
                            {
                                SQLSelectGrid = myConfigure.Form.F_SQLGridSelect.Replace("WHERE 1 = 1", " \r\nWHERE 1 = 1 " + SQL_where_pk);
                            }

                            // For paging, the first six characters are dropped, which leaves the
                            // column list when the text starts with 'SELECT'. The rest then
                            // follows 'RowNum,' inside a ROW_NUMBER wrapper ordered by {0} plus
                            // F_CustOrder. LoadGridTable fills the bounds {1} and {2}.
                            if (Bramero.Base.Configuration.Configure.AllowSQLPaging && myConfigure.Form.F_AllowPagging && !myConfigure.Form.F_AutoPageOff)
                            {
                                SQLSelectGrid = SQLSelectGrid.Substring(6);
                                SQLSelectGrid = "SELECT * FROM (SELECT ROW_NUMBER() OVER (ORDER BY {0}" + (myConfigure.Form.F_CustOrder != "" ? ", " : "") + myConfigure.Form.F_CustOrder + ") AS RowNum," + SQLSelectGrid + ") AS RET WHERE RowNum >= {1} AND RowNum <= {2}";
                            }
                        }
                    }

                    // The F_SQLDelete prefixes are applied once more to the finished delete text.
                    // '+' inserts its remainder after 'WHERE 1 = 1', and '=' wraps the current
                    // text through string.Format.
                    if (myConfigure.Form.F_SQLDelete != null && myConfigure.Form.F_SQLDelete != "")
                    {
                        if (myConfigure.Form.F_SQLDelete.Substring(0, 1) == "+")
                        {
                            SQLDelete = SQLDelete.Replace("WHERE 1 = 1", " \r\nWHERE 1 = 1 " + myConfigure.Form.F_SQLDelete.Substring(1));
                        }
                        else if (myConfigure.Form.F_SQLDelete.Substring(0, 1) == "=")
                        {
                            SQLDelete = string.Format(myConfigure.Form.F_SQLDelete.Substring(1), SQLDelete);
                        }
                    }

                    // F_AddWhere goes into the grid and count queries as 'WHERE 1 = 1 AND cond'.
                    // The regex accepts any letter case and spacing, e.g. 'where 1=1'.
                    // Regex.Replace rewrites every occurrence, so each nested anchor receives the
                    // condition. This is skipped when F_AutoPageOff is set.
                    if (!myConfigure.Form.F_AutoPageOff)                        
                    {
                        if (!String.IsNullOrEmpty(myConfigure.Form.F_AddWhere))
                        {
                            Regex r = new System.Text.RegularExpressions.Regex(@"[wW][hH][eE][rR][eE]\s{1,}[1]\s{0,}[=]\s{0,}[1]");
                            string ww = "WHERE 1 = 1 AND " + myConfigure.Form.F_AddWhere;
                            SQLSelectGrid = r.Replace(SQLSelectGrid, ww);
                            SQLSelectGridCount = r.Replace(SQLSelectGridCount, ww);
                        }
                    }

                    // A custom tree query gets F_CustOrder as its ORDER BY. Otherwise a form that
                    // shows a tree takes the generated grid query for its tree and leaves
                    // SQLSelectGrid empty, so LoadGridTable then fetches no list.
                    if (!String.IsNullOrEmpty(myConfigure.Form.F_SQLTreeSelect))
                    {
                        SQLSelectTree = myConfigure.Form.F_SQLTreeSelect + (myConfigure.Form.F_CustOrder != "" ? " ORDER BY " : "") + myConfigure.Form.F_CustOrder;
                    }
                    else if (myConfigure.Form.F_ShowTree)
                    {
                        SQLSelectTree = SQLSelectGrid;
                        SQLSelectGrid = "";
                    }

                    // The calendar resource query is taken as-is from the SQLCalendarResourceAdv
                    // advanced option, and only when that option is non-empty.
                    if (myConfigure.Form.AdvOptionGet<string>(Bramero.Vision.Lib.Data.dtVS_Forms.eAdvOptionForm.SQLCalendarResourceAdv) != null && myConfigure.Form.AdvOptionGet<string>(Bramero.Vision.Lib.Data.dtVS_Forms.eAdvOptionForm.SQLCalendarResourceAdv) != "")
                    {
                        SQLCalendarResourceAdv = myConfigure.Form.AdvOptionGet<string>(Bramero.Vision.Lib.Data.dtVS_Forms.eAdvOptionForm.SQLCalendarResourceAdv);
                    }
                    
                }
                // For pivot forms, a stored procedure returns text that is inserted right after
                // each ' main ' table alias in the grid and single-record queries. This runs even
                // when the form has no controls.
                if (myConfigure.Form.F_PivotForm)
                {
                    string pField = "";
                    pField = SqlHelper.ExecuteScalar(Base.Configuration.Configure.ConnectionStringMSSQL, CommandType.StoredProcedure, "SYS_Forms_GetPivotFieldsByFormID", new SqlParameter("@FormID", myConfigure.Form.F_FormID)).ToString();
                    SQLSelectGrid = SQLSelectGrid.Replace(" main ", " main " + pField);
                    SQLSelect = SQLSelect.Replace(" main ", " main " + pField);
                }

                // With F_TryCatchSQL set, the finished save and delete batches are wrapped by
                // AddTryCatchSQL. Because this comes last, custom text supplied through the
                // prefixes is wrapped as well.
                if (myConfigure.Form.F_TryCatchSQL)
                {
                    this.SQLUpdate = AddTryCatchSQL(this.SQLUpdate);
                    this.SQLDelete = AddTryCatchSQL(this.SQLDelete);
                }
            }
        }

        /// <summary>
        /// Assigning a non-empty user while a form is loaded builds the field and button rights
        /// queries, the zone rights query when F_FormVersion is set, and the tab rights for the
        /// current TabGroup. An empty user or a missing form clears all four, so LoadRights and
        /// LoadRightsTab skip them.
        /// </summary>
        public string UserID
        {
            get { return pUserID; }
            set
            {
                pUserID = value;
                if (pUserID != "" && myConfigure.Form != null)
                {
                    SQLGetFieldRight = dtVS_FormFields.DB_GetRightsByFormID(myConfigure.Form.F_FormID, pUserID, myConfigure.LangID, AppConstans.APPCODE);
                    SQLGetButtonRight = dtVS_Forms.DB_GetButtonRights(myConfigure.Form.F_FormID, pUserID, myConfigure.LangID, AppConstans.APPCODE);
                    if (!String.IsNullOrEmpty(myConfigure.Form.F_FormVersion))
                    {
                        SQLGetZoneRight = dtVS_Forms.DB_GetZoneRights(myConfigure.Form.F_FormID, myConfigure.LangID, AppConstans.APPCODE);
                    }
                    InitializeTabRights(TabGroup);
                }
                else
                {
                    SQLGetFieldRight = "";
                    SQLGetButtonRight = "";
                    SQLGetTabRight = "";
                    SQLGetZoneRight = "";
                }
            }
        }
        
        /// <summary>
        /// Stores the tab group and builds its rights query for the current user. An empty group
        /// leaves SQLGetTabRight as it was, so a previous group's query can still be run.
        /// </summary>
        public void InitializeTabRights(string vTabGroup)
        {
            TabGroup = vTabGroup;
            if (TabGroup != "")
            {
                SQLGetTabRight = dtVS_Tabs.DB_TABGetRightsByFormID(myConfigure.Form.F_FormID, pUserID, vTabGroup, AppConstans.APPCODE);
            }
        }
        

        public string GroupID
        {
            get { return pGroupID; }
            set { pGroupID = value; }
        }

        public string DepID
        {
            get { return pDepID; }
            set { pDepID = value; }
        }

        public string SecID
        {
            get { return pSecID; }
            set { pSecID = value; }
        }

        public string SiteID
        {
            get { return pSiteID; }
            set { pSiteID = value; }
        }

        public int GridXpoz
        {
            get { return pGridXpoz; }
            set { pGridXpoz = value; }
        }

        public int GridYpoz
        {
            get { return pGridYpoz; }
            set { pGridYpoz = value; }
        }

        /// <summary>
        /// A form-level F_ReadOnly overrides the per-instance flag. The setter only has an effect
        /// on forms where F_ReadOnly is false.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return myConfigure.Form.F_ReadOnly ? true : pIsReadonly;
            }
            set
            {
                this.pIsReadonly = value;
            }
        }

        private StringBuilder pOperationInfo = new StringBuilder();

        public System.Text.StringBuilder OperationInfo
        {
            get { return pOperationInfo; }
            set { pOperationInfo = value; }
        }

        /// <summary>
        /// Record status taken from the status field's current value. It is -1 when there is no
        /// status field or its value is null or DBNull. LoadRights sets it to 999 for read-only
        /// forms, and the lock rules treat any positive value as locked.
        /// </summary>
        public int SYS_RStatus
        {
            get
            {
                if (myConfigure.SYS_RStatus != null && myConfigure.SYS_RStatus.Value != System.DBNull.Value && myConfigure.SYS_RStatus.Value != null)
                {
                    return int.Parse(myConfigure.SYS_RStatus.Value.ToString());
                }
                return -1;
            }
        }

        /// <summary>
        /// Current timestamp value parsed as int, or -1 when there is no timestamp field or its
        /// value is null or DBNull.
        /// </summary>
        public int SYS_TStamp
        {
            get
            {
                if (myConfigure.SYS_TStamp != null && myConfigure.SYS_TStamp.Value != System.DBNull.Value && myConfigure.SYS_TStamp.Value != null)
                {
                    return int.Parse(myConfigure.SYS_TStamp.Value.ToString());
                }
                return -1;
            }
        }

        /// <summary>
        /// True only when a deleted-flag field exists and its value's text parses as the boolean
        /// true, such as a bit column read back as True.
        /// </summary>
        public bool SYS_DELETED
        {
            get
            {
                return myConfigure.SYS_DELETED != null && myConfigure.SYS_DELETED.Value != System.DBNull.Value && myConfigure.SYS_DELETED.Value != null && bool.Parse(myConfigure.SYS_DELETED.Value.ToString());
            }
        }

        /// <summary>
        /// Reads the FullLoadPopup advanced option of the current form on every access, with
        /// nothing cached here.
        /// </summary>
        public bool FullLoadPopup
        {
            get
            {
                return myConfigure.Form.AdvOptionGet<bool>(dtVS_Forms.eAdvOptionForm.FullLoadPopup);
            }
        }

        /// <summary>
        /// Reset wszystkich zmiennych z klucza 
        /// </summary>
        public void ResetPK()
        {
            // Nulls each key field's value. A later CurrentKey then returns only ';' separators,
            // e.g. ';;' for two keys, which Load treats as no selected key.
            foreach (Bramero.Vision.Lib.Data.dtVS_FormFields fld in myConfigure.PK)
            {
                fld.Value = null;
            }
        }

        /// <summary>
        /// Czyszczenie wartości bieżących(jeszcze niezapisanych)
        /// </summary>
        /// <param name="WithOrg">Wyczyść wartości oryginalne</param>
        public void Clear(bool WithOrg)
        {
            // Only DB fields are cleared, so unbound and filter values survive. Setting IsRow to
            // false makes getValue return null until the next successful Load.
            foreach (Bramero.Vision.Lib.Data.dtVS_FormFields fld in myConfigure.Controls)
            {
                if (fld.IsDBField)
                {
                    fld.Value = null;
                    if (WithOrg)
                    {
                        fld.ValueOrg = null;
                    }
                }
            }
            IsRow = false;
        }

        /// <summary>
        /// Czyszczenie wartości bieżących(jeszcze niezapisanych)
        /// </summary>
        public void Clear()
        {
            // Clears the current values but keeps the original values, which the upsert and
            // timestamp parameters read.
            Clear(false);
        }

        /// <summary>
        /// Czyszczenie wartości bieżących - filtry(jeszcze niezapisanych)
        /// </summary>
        public void ClearFilter()
        {
            // Unlike Clear, nulls every control whether or not it is DB-backed, and keeps all
            // original values.
            foreach (Bramero.Vision.Lib.Data.dtVS_FormFields fld in myConfigure.Controls)
            {
                fld.Value = null;
            }
            IsRow = false;
        }

        /// <summary>
        /// Załądowanie domyślnych wartości pól 
        /// </summary>
        public void LoadDefaults()
        {
            // Runs the defaults SELECT and copies its single row into the controls. ValueOrg is
            // reset to null, so the values read as a new record.
            if (SQLGetDefaults != "")
            {
                using (SqlConnection DBCon = new SqlConnection(Base.Configuration.Configure.ConnectionStringMSSQL))
                {
                    DBCon.Open();
                    DataAccess.ReconfigureConnection(DBCon);
                    Bramero.Vision.Lib.LocalHelper.UpdateSPID(DBCon, UserID);
                    using (SqlCommand Cmd = new SqlCommand(SQLGetDefaults, DBCon))
                    {
                        Cmd.CommandTimeout = DBCon.ConnectionTimeout;
                        Cmd.CommandType = CommandType.Text;
                        // ToLoad fields with originals, unbound, system, query-string, registered
                        // and filter parameters are offered. Only names the query text mentions
                        // are bound, apart from the fixed system set.
                        Cmd.Parameters.AddRange(CreateParameters(SQLGetDefaults, eArrSource.ToLoad).ToArray());
                        if (myConfigure.InDebug)
                        {
                            this.Tracer.Add(Cmd, "LoadDefaults");
                        }
                        try
                        {
                            using (SqlDataReader Reader = Cmd.ExecuteReader())
                            {
                                // Only the first row is read. A field whose column is missing from
                                // the result makes the reader indexer throw. The catch records it
                                // under 'LoadDefaults', and later fields keep their previous
                                // values.
                                if (Reader.Read())
                                {
                                    foreach (Bramero.Vision.Lib.Data.dtVS_FormFields fld in myConfigure.Controls)
                                    {
                                        if (fld.IsDBField)
                                        {
                                            fld.Value = Reader[fld.F_FieldName];
                                            fld.ValueOrg = null;
                                        }
                                        if (fld.IsUnboundField && !fld.IsButton)
                                        {
                                            fld.Value = Reader["@NF_" + fld.F_FieldID];
                                            fld.ValueOrg = null;
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception err)
                        {
                            this.myError.Add(err, "LoadDefaults");
                        }
                    }
                    DBCon.Close();
                }
            }
            // The creating-user field then takes UserID, replacing any default read for it.
            if (myConfigure.SYS_CreUser != null)
            {
                myConfigure.SYS_CreUser.Value = this.UserID;
            }
            /// Nie nadpiuj domyślnych parametrówz linku
            /// Jeżeli wartość ustawiona PRZED szukaniem domyślnych wartości
            /// Podanie domyślnych wartości w linku
            /// Nie nadpiuj domyślnych parametrówz linku

            if (!myConfigure.Form.F_NoOverrideDefaulByLink)
            {
                // Query-string values are copied onto the control whose F_FieldID equals
                // OFieldName, overriding the SQL defaults. F_NoOverrideDefaulByLink skips this
                // step, so the defaults stand.
                foreach (Configure.sQueryStringField ff in myConfigure.QueryStringFields)
                {
                    foreach (Bramero.Vision.Lib.Data.dtVS_FormFields ffq in myConfigure.Controls)
                    {
                        if (ffq.F_FieldID == ff.OFieldName)
                        {
                            ffq.Value = ff.Value;
                            break;
                        }
                    }


                }
            }
        }

        /// <summary>
        /// Ustawienie domyślnych filtrów
        /// </summary>
        public void LoadDefaultsFilter()
        {
            // Runs once per instance. IsLoadFilterDef is set before the query runs, so a failed
            // run is not retried until the flag is reset to false.
            if (IsLoadFilterDef)
                return;

            IsLoadFilterDef = true;


            if (SQLGetFilterDefaults != "")
            {
                using (SqlConnection DBCon = new SqlConnection(Base.Configuration.Configure.ConnectionStringMSSQL))
                {
                    DBCon.Open();
                    DataAccess.ReconfigureConnection(DBCon);
                    using (SqlCommand Cmd = new SqlCommand(SQLGetFilterDefaults, DBCon))
                    {
                        Cmd.CommandTimeout = DBCon.ConnectionTimeout;
                        Cmd.CommandType = CommandType.Text;
                        Cmd.Parameters.AddRange(CreateParameters(SQLGetFilterDefaults, eArrSource.ToLoad).ToArray());
                        if (myConfigure.InDebug)
                        {
                            this.Tracer.Add(Cmd, "LoadFilterDefaults");
                        }
                        try
                        {
                            using (SqlDataReader Reader = Cmd.ExecuteReader())
                            {
                                if (Reader.Read())
                                {
                                    foreach (Bramero.Vision.Lib.Data.dtVS_FormFields fld in myConfigure.Filters)
                                    {
                                        if (fld.IsFilterField)
                                        {
                                            // Filter defaults are read by F_FieldID, matching the
                                            // column names the constructor gave them. A missing
                                            // column aborts the loop through the outer catch.
                                            fld.Value = Reader["" + fld.F_FieldID + ""];
                                            fld.ValueOrg = null;
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception err)
                        {
                            this.myError.Add(err, "LoadFilterDefaults");
                        }
                    }
                    DBCon.Close();
                }
            }
        }

        public void LoadGridColCaptions()
        {
            // Runs the caption query only for forms that show a grid. Every field with an id tries
            // to read its column, and fields without one in the result are skipped by the empty
            // inner catch.
            if (myConfigure.Form.F_ShowGrid && this.SQLGetGridColCaption != "")
            {
                using (SqlConnection DBCon = new SqlConnection(Base.Configuration.Configure.ConnectionStringMSSQL))
                {
                    DBCon.Open();
                    DataAccess.ReconfigureConnection(DBCon);
                    using (SqlCommand Cmd = new SqlCommand(SQLGetGridColCaption, DBCon))
                    {
                        Cmd.CommandTimeout = DBCon.ConnectionTimeout;
                        Cmd.CommandType = CommandType.Text;
                        Cmd.Parameters.AddRange(CreateParameters(SQLGetGridColCaption, eArrSource.ToLoad).ToArray());
                        if (myConfigure.InDebug)
                        {
                            this.Tracer.Add(Cmd, "LoadGridColCaptions");
                        }
                        try
                        {
                            using (SqlDataReader Reader = Cmd.ExecuteReader())
                            {
                                if (Reader.Read())
                                {
                                    foreach (Bramero.Vision.Lib.Data.dtVS_FormFields fld in myConfigure.Fields)
                                    {
                                        if (fld.F_FieldID != "")

                                            try
                                            {
                                                fld.DynGridColCaption = Reader[fld.F_FieldID].ToString();
                                            }
                                            catch
                                            {

                                            }

                                    }
                                }
                            }
                        }
                        catch (Exception err)
                        {
                            this.myError.Add(err, "LoadGridColCaptions");
                        }
                    }
                    DBCon.Close();
                }
            }
        }

        /// <summary>
        /// Załądowanie uprawnień 
        /// </summary>
        public void LoadRights()
        {
            // A read-only form gets status 999, creating a status field named RSTATUS when none
            // exists. The field and button checks below then treat the record as locked.
            if (IsReadOnly)
            {
                if (this.myConfigure.SYS_RStatus == null)
                {
                    this.myConfigure.SYS_RStatus = new Bramero.Vision.Lib.Data.dtVS_FormFields() { F_FieldID = "RSTATUS", F_FieldName = "RSTATUS" };
                }

                this.myConfigure.SYS_RStatus.Value = 999;
            }
            // Field rights and zone rights share one connection; button rights open their own
            // connection further down.
            if (SQLGetFieldRight != "" || SQLGetZoneRight != "")
            {
                using (SqlConnection DBCon = new SqlConnection(Base.Configuration.Configure.ConnectionStringMSSQL))
                {
                    DBCon.Open();
                    DataAccess.ReconfigureConnection(DBCon);

                    #region " FieldRights "
                    if (SQLGetFieldRight != "")
                    {
                        using (SqlCommand Cmd = new SqlCommand(SQLGetFieldRight, DBCon))
                        {
                            Cmd.CommandTimeout = DBCon.ConnectionTimeout;
                            Cmd.CommandType = CommandType.Text;
                            Cmd.Parameters.AddRange(CreateParameters(SQLGetFieldRight, eArrSource.ToLoad).ToArray());
                            if (myConfigure.InDebug)
                            {
                                this.Tracer.Add(Cmd, "LoadRights");
                            }
                            try
                            {
                                using (SqlDataReader Reader = Cmd.ExecuteReader())
                                {
                                    // The field rights query returns one row with READONLY_,
                                    // VISIBLE_, REQUIRE_ and VISIBLEC_ columns per field id, each
                                    // parsed as an int.
                                    if (Reader.Read())
                                    {
                                        bool ZoneIsVisible;
                                        Bramero.Vision.Lib.Data.dtSYS_Zones myZone;
                                        foreach (Bramero.Vision.Lib.Data.dtVS_FormFields fld in myConfigure.Fields)
                                        {
                                            if (fld.F_FieldID != "")
                                            {
                                                // A field starts visible. An old-style zone with
                                                // CustomVisible 0 hides it, and 1 keeps it visible.
                                                // Any other value, or a failed zone lookup, leaves
                                                // it visible.
                                                ZoneIsVisible = true;
                                                try
                                                {
                                                    myZone = myConfigure.getZone(fld.F_ZoneID);
                                                    if (myZone.IsOldZone)
                                                    {
                                                        if (myZone.CustomVisible == 0)
                                                        {
                                                            ZoneIsVisible = false;
                                                        }
                                                        else if (myZone.CustomVisible == 1)
                                                        {
                                                            ZoneIsVisible = true;
                                                        }
                                                    }
                                                }
                                                catch (Exception) { }

                                                // All four flags are reset to -1 before reading. A
                                                // missing or non-numeric column leaves -1, and
                                                // because one catch covers all four reads, the first
                                                // failure also leaves that field's later flags at
                                                // -1.
                                                fld.CustomReadOnly = -1;
                                                fld.CustomVisible = -1;
                                                fld.CustomRequire = -1;
                                                fld.CustomVisibleCol = -1;

                                                try
                                                {
                                                    fld.CustomReadOnly = int.Parse(Reader["READONLY_" + fld.F_FieldID].ToString());
                                                    // A hidden zone wins over the field's own VISIBLE_
                                                    // value and forces 0.
                                                    if (ZoneIsVisible)
                                                        fld.CustomVisible = int.Parse(Reader["VISIBLE_" + fld.F_FieldID].ToString());
                                                    else
                                                        fld.CustomVisible = 0;
                                                    fld.CustomRequire = int.Parse(Reader["REQUIRE_" + fld.F_FieldID].ToString());
                                                    fld.CustomVisibleCol = int.Parse(Reader["VISIBLEC_" + fld.F_FieldID].ToString());
                                                }
                                                catch { }

                                                // Status locking is skipped only for group SA when
                                                // FORCERSTATUSBYSA is on. Otherwise a positive
                                                // status makes the field read-only unless it is
                                                // exempt through F_NoUseRSTATUS or
                                                // F_NoUseRSTATUS999, and it also locks the save and
                                                // delete buttons.
                                                if (this.GroupID.ToUpper() != "SA" || !AppConstans.FORCERSTATUSBYSA)
                                                {
                                                    if (this.SYS_RStatus > 0 && !fld.F_NoUseRSTATUS && !fld.F_NoUseRSTATUS999)
                                                    {
                                                        fld.CustomReadOnly = 1;
                                                        this.myConfigure.Form.CustomDELETEReadOnly = 1;
                                                        this.myConfigure.Form.CustomSAVEReadOnly = 1;
                                                    }
                                                    else if ((this.SYS_RStatus > 0) && (fld.F_NoUseRSTATUS && this.SYS_RStatus == 999) && !fld.F_NoUseRSTATUS999)
                                                    {
                                                        fld.CustomReadOnly = 1;
                                                        this.myConfigure.Form.CustomDELETEReadOnly = 1;
                                                        this.myConfigure.Form.CustomSAVEReadOnly = 1;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception err)
                            {
                                this.myError.Add(err, "LoadRights");
                            }
                        }
                    }
                    #endregion

                    #region " Zones "
                    if (SQLGetZoneRight != "")
                    {
                        using (SqlCommand Cmd = new SqlCommand(SQLGetZoneRight, DBCon))
                        {
                            Cmd.CommandTimeout = DBCon.ConnectionTimeout;
                            Cmd.CommandType = CommandType.Text;
                            Cmd.Parameters.AddRange(CreateParameters(SQLGetZoneRight, eArrSource.ToLoad).ToArray());
                            if (myConfigure.InDebug)
                            {
                                this.Tracer.Add(Cmd, "LoadZoneRights");
                            }
                            try
                            {
                                using (SqlDataReader Reader = Cmd.ExecuteReader())
                                {
                                    // The schema table lists the result's columns, so each zone
                                    // reads only the columns that exist instead of failing on the
                                    // first missing one.
                                    System.Data.DataTable us = Reader.GetSchemaTable();
                                    if (Reader.Read())
                                    {
                                        try
                                        {
                                            foreach (Bramero.Vision.Lib.Data.dtSYS_Zones fld in myConfigure.Zones)
                                            {
                                                Predicate<Bramero.Vision.Lib.Data.dtVS_FormFields> predicate = null;
                                                if (fld.F_ZoneID != "")
                                                {
                                                    fld.CustomVisible = -1;
                                                    fld.CustomCondition = -1;
                                                    fld.CustomReadOnly = -1;
                                                    try
                                                    {
                                                        // Columns are looked up as VISIBLE_, CONDITION_ and
                                                        // READONLY_ plus the zone id; absent columns leave
                                                        // -1. A non-numeric value throws, and the inner
                                                        // catch skips the rest for that zone.
                                                        if (us.Select(string.Format("ColumnName='{0}'", "VISIBLE_" + fld.F_ZoneID)).Length > 0)
                                                        {
                                                            fld.CustomVisible = int.Parse(Reader["VISIBLE_" + fld.F_ZoneID].ToString());
                                                        }
                                                        if (us.Select(string.Format("ColumnName='{0}'", "CONDITION_" + fld.F_ZoneID)).Length > 0)
                                                        {
                                                            fld.CustomCondition = int.Parse(Reader["CONDITION_" + fld.F_ZoneID].ToString());
                                                        }
                                                        if (us.Select(string.Format("ColumnName='{0}'", "READONLY_" + fld.F_ZoneID)).Length > 0)
                                                        {
                                                            fld.CustomReadOnly = int.Parse(Reader["READONLY_" + fld.F_ZoneID].ToString());
                                                        }
                                                    }
                                                    catch { }
                                                }
                                                // A read-only zone pushes its read-only value onto
                                                // every field in that zone. Because field rights are
                                                // read first, this overrides the field-level
                                                // READONLY_ value.
                                                if (fld.CustomReadOnly > 0)
                                                {
                                                    List<dtVS_FormFields> fields = this.myConfigure.Fields;
                                                    if (predicate == null)
                                                    {
                                                        predicate = (ff => ff.F_ZoneID == fld.F_ZoneID);
                                                    }
                                                    foreach (dtVS_FormFields v in fields.FindAll(predicate))
                                                    {
                                                        v.CustomReadOnly = fld.CustomReadOnly;
                                                    }
                                                }
                                            }
                                        }
                                        catch { }
                                    }
                                }
                            }
                            catch (Exception err)
                            {
                                this.myError.Add(err, "LoadZoneRights");
                            }
                        }
                    }
                    #endregion
                    DBCon.Close();
                }
            }

            #region " ButtonRights "
            if (SQLGetButtonRight != "")
            {
                using (SqlConnection DBCon = new SqlConnection(Base.Configuration.Configure.ConnectionStringMSSQL))
                {
                    DBCon.Open();
                    DataAccess.ReconfigureConnection(DBCon);
                    using (SqlCommand Cmd = new SqlCommand(SQLGetButtonRight, DBCon))
                    {
                        Cmd.CommandTimeout = DBCon.ConnectionTimeout;
                        Cmd.CommandType = CommandType.Text;
                        Cmd.Parameters.AddRange(CreateParameters(SQLGetButtonRight, eArrSource.ToLoad).ToArray());
                        if (myConfigure.InDebug)
                        {
                            this.Tracer.Add(Cmd, "LoadRights2");
                        }
                        try
                        {
                            // All button and panel flags are reset to -1 before the query, so no
                            // row, a missing column or a failed parse leaves them unset. One catch
                            // covers all the reads, so the first missing column leaves it and
                            // every later flag at -1.
                            this.myConfigure.Form.CustomNEWReadOnly = -1;
                            this.myConfigure.Form.CustomNEWVisible = -1;
                            this.myConfigure.Form.CustomDELETEReadOnly = -1;
                            this.myConfigure.Form.CustomDELETEVisible = -1;
                            this.myConfigure.Form.CustomSAVEReadOnly = -1;
                            this.myConfigure.Form.CustomSAVEVisible = -1;
                            this.myConfigure.Form.CustomTreeVisible = -1;
                            this.myConfigure.Form.CustomGridVisible = -1;
                            this.myConfigure.Form.CustomTLineVisible = -1;
                            this.myConfigure.Form.CustomDPilotVisible = -1;
                            this.myConfigure.Form.Custom0Visible = -1;
                            this.myConfigure.Form.Custom02Visible = -1;
                            this.myConfigure.Form.CustomAVisible = -1;
                            this.myConfigure.Form.CustomA1Visible = -1;
                            this.myConfigure.Form.CustomA2Visible = -1;
                            this.myConfigure.Form.CustomA3Visible = -1;
                            this.myConfigure.Form.CustomBVisible = -1;
                            this.myConfigure.Form.CustomCVisible = -1;
                            this.myConfigure.Form.CustomC2Visible = -1;
                            this.myConfigure.Form.CustomDVisible = -1;
                            this.myConfigure.Form.CustomD2Visible = -1;
                            this.myConfigure.Form.CustomEVisible = -1;
                            this.myConfigure.Form.CustomE2Visible = -1;
                            this.myConfigure.Form.CustomFVisible = -1;
                            using (SqlDataReader Reader = Cmd.ExecuteReader())
                            {
                                if (Reader.Read())
                                {
                                    try
                                    {
                                        this.myConfigure.Form.CustomNEWReadOnly = int.Parse(Reader["READONLY_NEW"].ToString());
                                        this.myConfigure.Form.CustomNEWVisible = int.Parse(Reader["VISIBLE_NEW"].ToString());
                                        this.myConfigure.Form.CustomDELETEReadOnly = int.Parse(Reader["READONLY_DELETE"].ToString());
                                        this.myConfigure.Form.CustomDELETEVisible = int.Parse(Reader["VISIBLE_DELETE"].ToString());
                                        this.myConfigure.Form.CustomSAVEReadOnly = int.Parse(Reader["READONLY_SAVE"].ToString());
                                        this.myConfigure.Form.CustomSAVEVisible = int.Parse(Reader["VISIBLE_SAVE"].ToString());
                                        this.myConfigure.Form.CustomTreeVisible = int.Parse(Reader["VISIBLE_TREE"].ToString());
                                        this.myConfigure.Form.CustomGridVisible = int.Parse(Reader["VISIBLE_GRID"].ToString());
                                        this.myConfigure.Form.CustomTLineVisible = int.Parse(Reader["VISIBLE_TLINE"].ToString());
                                        this.myConfigure.Form.CustomDPilotVisible = int.Parse(Reader["VISIBLE_DPILOT"].ToString());
                                        this.myConfigure.Form.Custom0Visible = int.Parse(Reader["VISIBLE_0"].ToString());
                                        this.myConfigure.Form.Custom02Visible = int.Parse(Reader["VISIBLE_02"].ToString());
                                        this.myConfigure.Form.CustomAVisible = int.Parse(Reader["VISIBLE_A"].ToString());
                                        this.myConfigure.Form.CustomA1Visible = int.Parse(Reader["VISIBLE_A1"].ToString());
                                        this.myConfigure.Form.CustomA2Visible = int.Parse(Reader["VISIBLE_A2"].ToString());
                                        this.myConfigure.Form.CustomA3Visible = int.Parse(Reader["VISIBLE_A3"].ToString());
                                        this.myConfigure.Form.CustomBVisible = int.Parse(Reader["VISIBLE_B"].ToString());
                                        this.myConfigure.Form.CustomCVisible = int.Parse(Reader["VISIBLE_C"].ToString());
                                        this.myConfigure.Form.CustomC2Visible = int.Parse(Reader["VISIBLE_C2"].ToString());
                                        this.myConfigure.Form.CustomDVisible = int.Parse(Reader["VISIBLE_D"].ToString());
                                        this.myConfigure.Form.CustomD2Visible = int.Parse(Reader["VISIBLE_D2"].ToString());
                                        this.myConfigure.Form.CustomEVisible = int.Parse(Reader["VISIBLE_E"].ToString());
                                        this.myConfigure.Form.CustomE2Visible = int.Parse(Reader["VISIBLE_E2"].ToString());
                                        this.myConfigure.Form.CustomFVisible = int.Parse(Reader["VISIBLE_F"].ToString());
                                    }
                                    catch
                                    {

                                    }
                                }
                                // Status locking again, applied whether or not a rights row was
                                // read. A positive status locks save and delete, and status 999
                                // also locks New.
                                if (this.GroupID.ToUpper() != "SA" || !AppConstans.FORCERSTATUSBYSA)
                                {
                                    if (this.SYS_RStatus > 0)
                                    {
                                        this.myConfigure.Form.CustomDELETEReadOnly = 1;
                                        this.myConfigure.Form.CustomSAVEReadOnly = 1;
                                        if (int.Parse(this.myConfigure.SYS_RStatus.Value.ToString()) == 999)
                                        {
                                            this.myConfigure.Form.CustomNEWReadOnly = 1;
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception err)
                        {
                            this.myError.Add(err, "LoadRights");
                        }
                    }
                    DBCon.Close();
                }
            }
            #endregion
        }

        #region " LoadRightsTab "
        /// <summary>
        /// Załądowanie uprawnień dla zakładki
        /// </summary>
        public Shareds.sRightItem[] LoadRightsTab(string TabGroup)
        {
            // Returns an empty array when there is no tab rights query or the query fails. The
            // query is the one prepared by InitializeTabRights, not one built from the argument.
            List<Shareds.sRightItem> ret = new List<Shareds.sRightItem>();
            if (SQLGetTabRight != "")
            {
                using (SqlConnection DBCon = new SqlConnection(Base.Configuration.Configure.ConnectionStringMSSQL))
                {
                    DBCon.Open();
                    DataAccess.ReconfigureConnection(DBCon);
                    using (SqlCommand Cmd = new SqlCommand(SQLGetTabRight, DBCon))
                    {
                        Cmd.CommandTimeout = DBCon.ConnectionTimeout;
                        Cmd.CommandType = CommandType.Text;
                        Cmd.Parameters.AddRange(CreateParameters(SQLGetTabRight, eArrSource.ToLoad).ToArray());
                        if (myConfigure.InDebug)
                        {
                            this.Tracer.Add(Cmd, "LoadRightsTab");
                        }
                        try
                        {
                            Shareds.sRightItem wsk;
                            wsk = new Shareds.sRightItem();
                            using (SqlDataReader Reader = Cmd.ExecuteReader())
                            {
                                if (Reader.Read())
                                {
                                    bool t = false;
                                    string f = "";
                                    // Columns are read in pairs. The first of each pair gives the
                                    // control id, its name minus an 8-character prefix, and the
                                    // visible flag; the second gives the read-only flag and adds
                                    // the item. Example: 'VISIBLE_T1','READONLY_T1' yield
                                    // ControlID 'T1'. With an odd column count, the last half-pair
                                    // is never added.
                                    for (int i = 0; i < Reader.FieldCount; i++)
                                    {
                                        f = Reader.GetName(i);
                                        t = !t;
                                        if (t)
                                        {
                                            wsk = new Shareds.sRightItem();
                                            wsk.ControlID = f.Substring(8);
                                            wsk.Visible = int.Parse(Reader[i].ToString());
                                        }
                                        else
                                        {
                                            wsk.ReadOnly = int.Parse(Reader[i].ToString());
                                            ret.Add(wsk);
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception err)
                        {
                            this.myError.Add(err, "LoadRightsTab");
                        }
                    }
                    DBCon.Close();
                }
            }
            return ret.ToArray();
        }
        #endregion "LoadRightsTab"

        /// <summary>
        /// Ustawienie bieżącego klucza z ciągu po przecinku KEY1;KEY2
        /// </summary>
        /// <param name="vSelectedKey"></param>
        public void SetSelectedKey(string vSelectedKey, int pageIndex, bool KeyInBase64)
        {
            // Splits a ';'-joined key, pairs each part with the name at the same position in
            // PKLists, and stores it in QuickParam, Base64-decoded when KeyInBase64 is set.
            // Example: PKLists 'ID;LINE;' and key '5;2' give ID=5 and LINE=2.
            this.myConfigure.QuickParam.Clear();
            String[] SKey = vSelectedKey.Split(';');
            for (int i = 0; i < SKey.Length; i++)
            {
                // Empty parts are skipped, so a trailing ';' adds no entry. The
                // registered-variable pass below still runs for every part.
                if (SKey[i] != "")
                    this.myConfigure.QuickParam.Add(this.PKLists.Split(';')[i], KeyInBase64 ? Base.BaseClass.Shareds.Base64Decode(SKey[i]) : SKey[i]);
                /// jezeli mamy przypisane wartości do register variable to ustawiwamy je 
                for (int iOther = 0; iOther < this.myConfigure.RegisteredVariable.Count; iOther++)
                {
                    // Each RunTime registered variable whose QFieldName equals the current key
                    // name takes that key part. On an exception the value becomes null. The entry
                    // is written back into its list slot after each pass.
                    Configure.sQueryStringField ofld = this.myConfigure.RegisteredVariable[iOther];
                    try
                    {
                        if (ofld.Type == Configure.sQueryStringFieldType.RunTime)
                        {
                            if (ofld.QFieldName == this.PKLists.Split(';')[i])
                            {
                                ofld.Value = KeyInBase64 ? Base.BaseClass.Shareds.Base64Decode(SKey[i]) : SKey[i];
                            }
                        }
                    }
                    catch (Exception)
                    {
                        ofld.Value = null;
                    }
                    myConfigure.RegisteredVariable[iOther] = ofld;
                }
            }
            // The page index is stored last, so that a later LoadGridTable fetches the page that
            // holds the selected key.
            CurrentPage = pageIndex;
        }

        private int pIndex;
        /// <summary>
        /// Zero-based grid page. The paged loaders turn it into row bounds, and filter changes
        /// reset it to 0.
        /// </summary>
        public int CurrentPage { get { return pIndex; } set { pIndex = value; } }
        public string OrderBy { get { return this.pOrderBy; } set { this.pOrderBy = value; } }
        /// <summary>
        /// Maps a column to ' ASC' or ' DESC'. When it has entries, they are joined into the grid
        /// ORDER BY and take precedence over OrderBy and F_CustOrder.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> SortList = new System.Collections.Generic.Dictionary<string, string>();
        /// <summary>
        /// Tree query, either custom with an optional ORDER BY or taken over from the grid query
        /// when the form shows a tree.
        /// </summary>
        public string SQLSelectTree = "";
        public string SQLSelectGrid { get { return this.pSQLSelectGrid; } set { this.pSQLSelectGrid = value; } }
        public string SQLSelectGridCount { get { return this.pSQLSelectGridCount; } set { this.pSQLSelectGridCount = value; } }
        /// <summary>
        /// Upsert batch built by the constructor. When it is empty, Save writes nothing but still
        /// reloads the record unless an error is recorded.
        /// </summary>
        public string SQLUpdate = "";
        /// <summary>
        /// Delete or soft-delete statement built by the constructor. When it is empty, Delete runs
        /// nothing and only reloads.
        /// </summary>
        public string SQLDelete = "";
        public string SQLSelect { get { return this.pSQLSelect; } set { this.pSQLSelect = value; } }
        public string SQLGetDefaults = "";
        public string SQLGetFilterDefaults = "";
        public string SQLGetFieldRight = "";
        public string SQLGetButtonRight = "";
        public string SQLGetZoneRight = "";
        public string SQLGetTabRight = "";
        /// <summary>
        /// Timestamp check query, set only when the form has a timestamp field. Save runs it before
        /// the upsert.
        /// </summary>
        public string SQLTStamp = "";
        public string TabGroup = "";
        /// <summary>
        /// Calendar resource query taken from the form's advanced option. When it is empty,
        /// LoadCalendarResourceAdv fetches nothing.
        /// </summary>
        public string SQLCalendarResourceAdv = "";

        /// <summary>
        /// Caption query built from dynamic caption expressions, one column per field id.
        /// LoadGridColCaptions runs it.
        /// </summary>
        public string SQLGetGridColCaption = "";

        public string PrevKey = "";
        public string NextKey = "";
        /// <summary>
        /// ';'-terminated key column names, e.g. 'ID;LINE;'. Key strings throughout are split on
        /// ';' and matched to these names by position.
        /// </summary>
        public string PKLists = "";

        /// <summary>
        /// Receives commands and parameter sets whenever myConfigure.InDebug is on, each under a
        /// label such as 'Load' or 'LoadList3'.
        /// </summary>
        public myTracer Tracer = new myTracer();
        /// <summary>
        /// Holds the List, Tree, TLine and CalendarResourceAdv tables. Each loader removes its old
        /// table before filling a fresh one.
        /// </summary>
        public DataSet Dataset = new DataSet();
        public string DataspyKey = "";

        private string pSQLSelect = "";
        private string pSQLSelectGrid = "";
        private string pSQLSelectGridCount = "";

        [Serializable()]
        public struct sFields
        {
            public string FieldName, FieldValue, ValueCondition;
            public int Type;
        }

        public sFields CurrentFilter = new sFields();

        private string pOrderBy = "";
        /// <summary>
        /// Raw condition added after 'WHERE 1 = 1'. While it is set, LoadGridTable skips the
        /// type-based quick filter.
        /// </summary>
        public string LinkWhere = "";
        /// <summary>
        /// Row position used by MoveNext and MovePrev, matching the 1-based RowNum of the paged
        /// query; it starts at -1.
        /// </summary>
        public int RowNum = -1;
        private string pCurrentSelectedKey = "";
        private string pCurrentTreeSelectedKey = "";
        private string pCurrentTreeSelectedKeyPath = "";
        private int pCurrentSelectedIndex = -1;
        /// <summary>
        /// Sprawdzenie czy udalo się załadować rekord na podstawie klucza.
        /// </summary>
        public bool IsRow = false;
        /// <summary>
        /// Guards LoadDefaultsFilter so that it runs only once until the flag is reset to false.
        /// </summary>
        public bool IsLoadFilterDef = false;

        public string[] CurremtQuickFilter = null;

        public bool ShowQuickFilter = false;
        /// <summary>
        /// Direction for OrderBy when SortList is empty, and the starting direction for a column
        /// newly added to SortList.
        /// </summary>
        public SortDirection OrderByDirection = SortDirection.Ascending;

        /// <summary>
        /// Filtered row total set by a full paged grid load. MoveNext uses it as its upper bound.
        /// </summary>
        public int TotalRows;

        /// <summary>
        /// Przekazanie wartości CurrentSelectedKey na podstawie CurrentSelectedIndex
        /// </summary>
        public string CurrentSelectedKey
        {
            // ';'-terminated key of the selected record, set by Load, LoadFirst or LoadForMove and
            // cleared by a filter change. ReadRegisterVariable copies it into COMPLEX_PK.
            get { return this.pCurrentSelectedKey; }
            set { pCurrentSelectedKey = value; }
        }

        public string CurrentTreeSelectedKey
        {
            get { return pCurrentTreeSelectedKey; }
            set { pCurrentTreeSelectedKey = value; }
        }

        public string CurrentTreeSelectedKeyPath
        {
            get { return pCurrentTreeSelectedKeyPath; }
            set { pCurrentTreeSelectedKeyPath = value; }
        }

        /// <summary>
        /// Zwraca indeks wiersza w GridView na podstawie CurrentSelectedKey
        /// </summary>
        public int CurrentSelectedIndex
        {
            get { return pCurrentSelectedIndex; }
            set { pCurrentSelectedIndex = value; }
        }

        /// <summary>
        /// Zwraca aktualny klucz 
        /// </summary>
        public string CurrentKey
        {
            get
            {
                // Joins the current value of each key named in PKLists with a ';' after each one.
                // Example: values 5 and 2 give '5;2;'. Null values give empty parts, and names
                // getField does not find are skipped.
                String[] SKey = this.PKLists.Split(';');
                string ret = "";
                for (int i = 0; i < SKey.Length; i++)
                {
                    Bramero.Vision.Lib.Data.dtVS_FormFields wff = this.getField(SKey[i]);
                    if (wff != null)
                        ret += (wff.Value != null ? wff.Value.ToString() : "") + ";";
                }
                return ret;
            }
        }

        /// <summary>
        /// Last date passed to LoadTLTable; it is stored even when no form is loaded.
        /// </summary>
        public DateTime TLineDateInit = new DateTime();

        private void PrepareSelect()
        {
        }

        public string _FormID
        {
            get { return myConfigure.Form == null ? null : myConfigure.Form.F_FormID; }
        }

        /// <summary>
        /// Loads one record. Query-string values and QuickParam entries are first pushed into the
        /// controls and key fields, and the current key is recorded. SQLSelect then runs with the
        /// PK parameters and sets every DB field's Value and ValueOrg from the first row.
        /// </summary>
        public void Load()
        {
            /// Podanie Queryparams
            foreach (Configure.sQueryStringField ff in myConfigure.QueryStringFields)
            {
                foreach (Bramero.Vision.Lib.Data.dtVS_FormFields ffq in myConfigure.Controls)
                {
                    if (ffq.F_FieldID == ff.OFieldName)
                    {
                        ffq.Value = ff.Value;
                        break;
                    }
                }
            }

            /// Przepisanie z Qj do PK
            foreach (System.Collections.DictionaryEntry myDE in myConfigure.QuickParam)
            {
                // QuickParam keys are matched against the key fields' F_FieldName, so each key
                // receives the value that SetSelectedKey, LoadFirst or setQuickParamValue stored
                // for it.
                for (int j = 0; j < myConfigure.PK.Count; j++)
                {
                    try
                    {
                        if (myConfigure.PK[j].F_FieldName == myDE.Key.ToString())
                        {
                            myConfigure.PK[j].Value = myDE.Value;
                        }
                    }
                    catch (Exception)
                    { }
                }
            }

            // A key with at least one non-empty part becomes the selected key. It also becomes the
            // tree selection unless F_LGT is set.
            if (this.CurrentKey.Replace(";", "") != "")
            {
                CurrentSelectedKey = this.CurrentKey;
                if (!myConfigure.Form.F_LGT)
                {
                    CurrentTreeSelectedKey = this.CurrentKey;
                }
            }

            if (SQLSelect != "")
            {
                using (SqlConnection DBCon = new SqlConnection(Base.Configuration.Configure.ConnectionStringMSSQL))
                {
                    DBCon.Open();
                    DataAccess.ReconfigureConnection(DBCon);
                    using (SqlCommand Cmd = new SqlCommand(SQLSelect, DBCon))
                    {
                        Cmd.CommandTimeout = DBCon.ConnectionTimeout;
                        Cmd.CommandType = CommandType.Text;
                        SqlParameter[] SQL_Parameters = CreateParameters(SQLSelect, eArrSource.PK).ToArray();
                        Cmd.Parameters.AddRange(SQL_Parameters);
                        if (myConfigure.InDebug)
                        {
                            this.Tracer.Add(Cmd, "Load");
                        }
                        // Clear runs before the read, so when no row is found the DB fields stay
                        // null and IsRow stays false.
                        Clear();
                        try
                        {
                            using (SqlDataReader Reader = Cmd.ExecuteReader())
                            {
                                if (Reader.Read())
                                {
                                    this.IsRow = true;
                                    foreach (Bramero.Vision.Lib.Data.dtVS_FormFields fld in myConfigure.Fields)
                                    {
                                        if (fld.IsDBField)
                                        {
                                            fld.Value = Reader[fld.F_FieldName];
                                            fld.ValueOrg = Reader[fld.F_FieldName];
                                        }
                                    }
                                }
                            }
                            // Output parameter values are available only after the reader is
                            // closed. ReadParameters then copies two-way values into the fields
                            // and registered variables.
                            Cmd.Parameters.CopyTo(SQL_Parameters, 0);
                            ReadParameters(SQL_Parameters);
                        }
                        catch (Exception err)
                        {
                            this.myError.Add(err, "Load");
                        }
                    }
                    DBCon.Close();
                }
            }
        }

        /// <summary>
        /// Advances RowNum while it stays within TotalRows, reloads that single grid row, then
        /// loads the record it points to. At the last row RowNum stays put: with RowNum 10 and
        /// TotalRows 10, 11 fails the test and row 10 is reloaded.
        /// </summary>
        public void MoveNext()
        {
            if (this.RowNum + 1 <= TotalRows)
                this.RowNum++;

            this.LoadGridTable(this.RowNum);
            LoadForMove();
        }

        /// <summary>
        /// Steps RowNum back only while the result stays above zero, so row 1 is the lower bound,
        /// then reloads that row and its record.
        /// </summary>
        public void MovePrev()
        {
            if (this.RowNum - 1 > 0)
                this.RowNum--;

            this.LoadGridTable(this.RowNum);
            LoadForMove();
        }


        /// <summary>
        /// Załadowanie rekordu do dalszego przegladania
        /// </summary>
        private void LoadForMove()
        {
            // Takes the key values from the first row of List, which after a single-row load is
            // the row at RowNum. It stores them in the fields and QuickParam, records the key and
            // calls Load. An empty or missing List leaves the form as it is.
            if (Dataset.Tables["List"] == null || Dataset.Tables["List"].Rows.Count == 0)
            {
                return;
            }
            else
            {
                string SKey = "";
                string pk = this.PKLists;
                foreach (string s in pk.Split(';'))
                {
                    if (s != "")
                    {
                        string ss = Dataset.Tables["List"].Rows[0][s].ToString();
                        if (ss != null)
                        {
                            SKey += ss.ToString() + ";";
                            this.setValue(s, ss);
                            this.setQuickParamValue(s, ss);
                        }
                    }
                }
                this.CurrentSelectedKey = SKey;
                Load();
            }

        }

        /// <summary>
        /// Załadowanie Listy wierszy
        /// </summary>
        public void LoadGridTable()
        {
            // Loads the current page of the list; -1 means no single-row narrowing.
            LoadGridTable(-1);
        }


        /// <summary>
        /// Załadowanie Listy wierszy
        /// </summary>
        public void LoadGridTable(int SpecyficRowIndex)
        {
            // Builds and runs the grid query. It starts from SQLSelectGrid and SQLSelectGridCount
            // and adds filters, dataspy, the quick filter, link, admin and user conditions in that
            // order. It then resolves ordering and paging, fills the List table and updates
            // TotalRows. A non-negative SpecyficRowIndex narrows a paged query to that one RowNum.
            this.FiltersChange = false;
            if (myConfigure.Form == null)
                return;

            /// Podanie Queryparams
            foreach (Configure.sQueryStringField ff in myConfigure.QueryStringGrids)
            {
                foreach (Bramero.Vision.Lib.Data.dtVS_FormFields ffq in myConfigure.Controls)
                {
                    if (ffq.F_FieldID == ff.OFieldName)
                    {
                        ffq.Value = ff.Value;
                        break;
                    }
                }
            }
            // QuickParam values are copied onto the grid columns with the same F_FieldName, so the
            // grid key parameters see the selected key.
            if (myConfigure.QuickParam != null)
            {
                /// Przepisanie z QuickParam do PK
                foreach (System.Collections.DictionaryEntry myDE in myConfigure.QuickParam)
                {
                    /// Przepisanie z QuickParam do GridColumns
                    foreach (Bramero.Vision.Lib.Data.dtVS_FormFields FF in myConfigure.GridColumns)
                    {
                        if (FF.F_FieldName == myDE.Key.ToString())
                        {
                            FF.Value = myDE.Value;
                        }
                    }
                }
            }

            if (myConfigure.Form.F_ShowGrid)
            {
                // The old List table is removed first. Filling an existing DataTable appends to
                // it, which would mix in the previous page's rows.
                DataTable Old_Lista = Dataset.Tables["List"];
                if (Old_Lista != null)
                {
                    Dataset.Tables.Remove("List");
                }

                if (this.SQLSelectGrid != "")
                {
                    string SQL = this.SQLSelectGrid;
                    string SQLCountORG = SQLSelectGridCount;

                    // Each filter with a column template and a non-null, non-DBNull value adds '
                    // AND ' plus F_FieldName formatted with '@FF_' and its id. Checkboxes count
                    // only when true. Example: template '[QTY] > {0}' with id Q1 gives ' AND [QTY]
                    // > @FF_Q1'.
                    if (myConfigure.Filters.Count > 0)
                    {
                        string sql_where = "";
                        CurrFilters = new HashSet<Filters>();
                        foreach (Bramero.Vision.Lib.Data.dtVS_FormFields ff in myConfigure.Filters)
                        {
                            if (ff.F_FieldName.Length > 0 && ff.Value != null && !(ff.Value == System.DBNull.Value) && (ff.F_ControlType != "CHK" || Convert.ToBoolean(ff.Value)))
                            {
                                CurrFilters.Add(new Filters(ff.F_FieldID, ff.Value));
                                sql_where += " AND " + String.Format(ff.F_FieldName, "@FF_" + ff.F_FieldID);
                            }
                        }
                        // The first call seeds PrevFilters so that the initial load is not treated
                        // as a change. Afterwards, when HashSet.SetEquals reports a difference,
                        // paging and selection are reset and LoadFirst runs at the end.
                        if (PrevFilters == null)
                        {
                            PrevFilters = CurrFilters;
                        }

                        if (!PrevFilters.SetEquals(CurrFilters))
                        {
                            CurrentPage = 0;
                            CurrentSelectedKey = "";
                            CurrentTreeSelectedKey = "";
                            this.FiltersChange = true;
                        }

                        PrevFilters = CurrFilters;

                        Regex r = new System.Text.RegularExpressions.Regex(@"[wW][hH][eE][rR][eE]\s{1,}[1]\s{0,}[=]\s{0,}[1]");
                        SQL = r.Replace(SQL, "WHERE 1 = 1 " + sql_where + " ");
                        SQLCountORG = r.Replace(SQLCountORG, "WHERE 1 = 1 " + sql_where + " ");
                    }

                    List<SqlParameter> Parameters = null;

                    // Parameters are built once from the grid and count text combined, so any name
                    // either query mentions is bound. No original-value parameters are added.
                    Parameters = CreateParameters(SQL + SQLCountORG, eArrSource.GridColumns, false);

                    /// Grid dataspy
                    SqlParameter SQL_Param_Dataspy = new SqlParameter();
                    // @_DATASPY is always added, with no value assigned when DataspyKey is empty.
                    SQL_Param_Dataspy.ParameterName = "@_DATASPY";
                    if (this.DataspyKey != "")
                    {
                        SQL_Param_Dataspy.Value = this.DataspyKey;
                        /// Dataspy filtruje po PARENT_KEY
                        dtVS_DataSpy wdr = dtVS_DataSpy.DB_GetByID(this.DataspyKey);
                        // The dataspy's F_OutputWhere is inserted after 'WHERE 1 = 1' in both the
                        // grid and count queries.
                        if (wdr != null && wdr.F_OutputWhere != "")
                        {
                            Regex r = new System.Text.RegularExpressions.Regex(@"[wW][hH][eE][rR][eE]\s{1,}[1]\s{0,}[=]\s{0,}[1]");
                            SQL = r.Replace(SQL, "WHERE 1 = 1 AND " + wdr.F_OutputWhere);
                            SQLCountORG = r.Replace(SQLCountORG, "WHERE 1 = 1 AND " + wdr.F_OutputWhere);
                        }
                    }
                    Parameters.Add(SQL_Param_Dataspy);


                    /// Filtr po nazwie
                    SqlParameter SqlParam = null;
                    SqlParam = new SqlParameter();
                    SqlParam.ParameterName = "@PARAM";
                    string Filter = "", Param = "";

                    // The type-based quick filter applies only when there is no LinkWhere, a field
                    // name and a value are set, and there is no ValueCondition. Types: 0 equals, 1
                    // starts with, 2 contains, 3 does not contain, 4 ends with, 5 greater, 6 less;
                    // any other type adds no filter. Date controls compare
                    // CONVERT(NVARCHAR(10),col,121), the yyyy-mm-dd text, so type 1 with a
                    // year-month prefix matches that month.
                    if (this.LinkWhere == "" && this.CurrentFilter.FieldName != "" && this.CurrentFilter.FieldValue != "" && string.IsNullOrEmpty(this.CurrentFilter.ValueCondition))
                    {
                        switch (this.CurrentFilter.Type)
                        {
                            case 0:
                                dtVS_FormFields.eControlType ct0 = getField(this.CurrentFilter.FieldName).F_ControlType_;
                                if (ct0 == dtVS_FormFields.eControlType.DTX)
                                {
                                    Filter = "CONVERT(NVARCHAR(10)," + this.CurrentFilter.FieldName + ",121) = @PARAM ";
                                    Param = this.CurrentFilter.FieldValue;
                                }
                                else
                                {
                                    Filter = this.CurrentFilter.FieldName + " = @PARAM ";
                                    Param = this.CurrentFilter.FieldValue;
                                }
                                break;
                            case 1:
                                dtVS_FormFields.eControlType ct1 = getField(this.CurrentFilter.FieldName).F_ControlType_;
                                if (ct1 == dtVS_FormFields.eControlType.DTX)
                                {
                                    Filter = "CONVERT(NVARCHAR(10)," + this.CurrentFilter.FieldName + ",121) LIKE @PARAM ";
                                    Param = this.CurrentFilter.FieldValue + "%";
                                }
                                else
                                {
                                    Filter = this.CurrentFilter.FieldName + " LIKE @PARAM ";
                                    Param = this.CurrentFilter.FieldValue + "%";
                                }
                                break;
                            case 2:
                                dtVS_FormFields.eControlType ct2 = getField(this.CurrentFilter.FieldName).F_ControlType_;
                                if (ct2 == dtVS_FormFields.eControlType.DTX)
                                {
                                    Filter = "CONVERT(NVARCHAR(10)," + this.CurrentFilter.FieldName + ",121) LIKE @PARAM ";
                                    Param = "%" + this.CurrentFilter.FieldValue + "%";
                                }
                                else
                                {
                                    Filter = this.CurrentFilter.FieldName + " LIKE @PARAM ";
                                    Param = "%" + this.CurrentFilter.FieldValue + "%";
                                }
                                break;
                            case 3:
                                dtVS_FormFields.eControlType ct3 = getField(this.CurrentFilter.FieldName).F_ControlType_;
                                if (ct3 == dtVS_FormFields.eControlType.DTX)
                                {
                                    Filter = "CONVERT(NVARCHAR(10)," + this.CurrentFilter.FieldName + ",121) NOT LIKE @PARAM ";
                                    Param = "%" + this.CurrentFilter.FieldValue + "%";
                                }
                                else
                                {
                                    Filter = this.CurrentFilter.FieldName + " NOT LIKE @PARAM ";
                                    Param = "%" + this.CurrentFilter.FieldValue + "%";
                                }
                                break;
                            case 4:
                                dtVS_FormFields.eControlType ct4 = getField(this.CurrentFilter.FieldName).F_ControlType_;
                                if (ct4 == dtVS_FormFields.eControlType.DTX)
                                {
                                    Filter = "CONVERT(NVARCHAR(10)," + this.CurrentFilter.FieldName + ",121) LIKE @PARAM ";
                                    Param = "%" + this.CurrentFilter.FieldValue;
                                }
                                else
                                {
                                    Filter = this.CurrentFilter.FieldName + " LIKE @PARAM ";
                                    Param = "%" + this.CurrentFilter.FieldValue;
                                }
                                break;
                            case 5:
                                dtVS_FormFields.eControlType ct5 = getField(this.CurrentFilter.FieldName).F_ControlType_;
                                if (ct5 == dtVS_FormFields.eControlType.DTX)
                                {
                                    Filter = "CONVERT(NVARCHAR(10)," + this.CurrentFilter.FieldName + ",121) > @PARAM ";
                                    Param = this.CurrentFilter.FieldValue;
                                }
                                else
                                {
                                    Filter = this.CurrentFilter.FieldName + " > @PARAM ";
                                    Param = this.CurrentFilter.FieldValue;
                                }
                                break;
                            case 6:
                                dtVS_FormFields.eControlType ct6 = getField(this.CurrentFilter.FieldName).F_ControlType_;
                                if (ct6 == dtVS_FormFields.eControlType.DTX)
                                {
                                    Filter = "CONVERT(NVARCHAR(10)," + this.CurrentFilter.FieldName + ",121) < @PARAM ";
                                    Param = this.CurrentFilter.FieldValue;
                                }
                                else
                                {
                                    Filter = this.CurrentFilter.FieldName + " < @PARAM ";
                                    Param = this.CurrentFilter.FieldValue;
                                }
                                break;
                            default:
                                Filter = string.Empty;
                                break;
                        }

                        // A filter text or value different from the last run resets CurrentPage to
                        // 0 before the page bounds are computed.
                        if (!(this.PrevDefFilter == Filter && this.PrevDefParam == Param))
                        {
                            this.CurrentPage = 0;
                        }
                        this.PrevDefFilter = Filter;
                        this.PrevDefParam = Param;
                        SqlParam.Value = Param;
                    }
                    // A ValueCondition template overrides the type-based filter. Its {0} becomes
                    // @PARAM, bound to the raw FieldValue without wildcards. Example: 'NAME LIKE
                    // {0}' gives 'NAME LIKE @PARAM'.
                    if (!string.IsNullOrEmpty(CurrentFilter.ValueCondition) && CurrentFilter.FieldValue != "")
                    {
                        Filter = string.Format(CurrentFilter.ValueCondition, "@PARAM");
                        SqlParam.Value = this.CurrentFilter.FieldValue;
                    }

                    if (Filter != "")
                    {
                        Regex r = new System.Text.RegularExpressions.Regex(@"[wW][hH][eE][rR][eE]\s{1,}[1]\s{0,}[=]\s{0,}[1]");
                        SQL = r.Replace(SQL, "WHERE 1 = 1 AND " + Filter);
                        SQLCountORG = r.Replace(SQLCountORG, "WHERE 1 = 1 AND " + Filter);
                    }
                    // @PARAM is added even when no filter was built, so queries that mention it
                    // always find it bound.
                    Parameters.Add(SqlParam);

                    // LinkWhere is inserted unchanged after 'WHERE 1 = 1' in both the grid and
                    // count queries.
                    if (this.LinkWhere != "")
                    {
                        Regex r = new System.Text.RegularExpressions.Regex(@"[wW][hH][eE][rR][eE]\s{1,}[1]\s{0,}[=]\s{0,}[1]");
                        SQL = r.Replace(SQL, "WHERE 1 = 1 AND " + this.LinkWhere + "");
                        SQLCountORG = r.Replace(SQLCountORG, "WHERE 1 = 1 AND " + this.LinkWhere + "");
                    }

                    try
                    {
                        // F_AdminWhere is a ';'-separated list of pairs: a ScriptNET boolean
                        // expression, then a condition. Each expression sees filter values as
                        // FF_<id>, registered variables as RV_<name>, query-string variables as
                        // QS_<name>, and the _UserID, _GroupID, _LangID, _AppCode, _DepID, _SecID
                        // and _SiteID values. When the expression returns true, the condition is
                        // added after 'WHERE 1 = 1'. Any exception records 'ConditionWhere' and
                        // skips the remaining pairs.
                        if (myConfigure.Form.F_AdminWhere != null && myConfigure.Form.F_AdminWhere != "")
                        {
                            string[] w = myConfigure.Form.F_AdminWhere.Split(';');
                            for (int i = 0; i < w.Length; i++)
                            {
                                if (i % 2 == 0 && w[i].Trim() != "" && w[i + 1].Trim() != "")
                                {
                                    ScriptNET.Script s = ScriptNET.Script.Compile("return " + w[i] + ";");
                                    foreach (Bramero.Vision.Lib.Data.dtVS_FormFields ww in myConfigure.Filters)
                                    {
                                        s.Context.SetItem("FF_" + ww.F_FieldID, ww.Value == System.DBNull.Value ? null : ww.Value);
                                    }
                                    foreach (Configure.sQueryStringField ww in myConfigure.RegisteredVariable)
                                    {
                                        s.Context.SetItem("RV_" + ww.OFieldName, ww.Value == System.DBNull.Value ? null : ww.Value);
                                    }
                                    foreach (Configure.sQueryStringField ww in myConfigure.QueryStringVariable)
                                    {
                                        s.Context.SetItem("QS_" + ww.OFieldName, ww.Value == System.DBNull.Value ? null : ww.Value);
                                    }
                                    s.Context.SetItem("_UserID", this.UserID);
                                    s.Context.SetItem("_GroupID", this.GroupID);
                                    s.Context.SetItem("_LangID", myConfigure.LangID);
                                    s.Context.SetItem("_AppCode", AppConstans.APPCODE);
                                    s.Context.SetItem("_DepID", this.DepID);
                                    s.Context.SetItem("_SecID", this.SecID);
                                    s.Context.SetItem("_SiteID", this.SiteID);
                                    if ((bool)s.Execute())
                                    {
                                        Regex r = new System.Text.RegularExpressions.Regex(@"[wW][hH][eE][rR][eE]\s{1,}[1]\s{0,}[=]\s{0,}[1]");
                                        SQL = r.Replace(SQL, "WHERE 1 = 1 AND " + w[i + 1] + " ");
                                        SQLCountORG = r.Replace(SQLCountORG, "WHERE 1 = 1 AND " + w[i + 1] + " ");
                                    }
                                    s = null;
                                }
                            }
                        }
                    }
                    catch (Exception err)
                    {
                        this.myError.Add(err, "ConditionWhere");
                    }

                    #region " myConfigure.Form.F_UserWhere "
                    try
                    {
                        // F_UserWhere uses triples: an expression, a regex pattern and a
                        // replacement. When the expression is true, every case-insensitive match
                        // of the pattern in both queries is replaced, so a rule can rewrite any
                        // part of the text, not only add conditions. Example: 'true;ORDER BY
                        // x;ORDER BY y' swaps that phrase.
                        if (myConfigure.Form.F_UserWhere != null && myConfigure.Form.F_UserWhere != "")
                        {
                            string[] w = myConfigure.Form.F_UserWhere.Split(';');
                            for (int i = 0; i < w.Length; i++)
                            {
                                if (i % 3 == 0 && w[i].Trim() != "" && w[i + 1].Trim() != "")
                                {
                                    ScriptNET.Script s = ScriptNET.Script.Compile("return " + w[i] + ";");
                                    foreach (Bramero.Vision.Lib.Data.dtVS_FormFields ww in myConfigure.Filters)
                                    {
                                        s.Context.SetItem("FF_" + ww.F_FieldID, ww.Value == System.DBNull.Value ? null : ww.Value);
                                    }
                                    foreach (Configure.sQueryStringField ww in myConfigure.RegisteredVariable)
                                    {
                                        s.Context.SetItem("RV_" + ww.OFieldName, ww.Value == System.DBNull.Value ? null : ww.Value);
                                    }
                                    foreach (Configure.sQueryStringField ww in myConfigure.QueryStringVariable)
                                    {
                                        s.Context.SetItem("QS_" + ww.OFieldName, ww.Value == System.DBNull.Value ? null : ww.Value);
                                    }
                                    s.Context.SetItem("_UserID", this.UserID);
                                    s.Context.SetItem("_GroupID", this.GroupID);
                                    s.Context.SetItem("_LangID", myConfigure.LangID);
                                    s.Context.SetItem("_AppCode", AppConstans.APPCODE);
                                    s.Context.SetItem("_DepID", this.DepID);
                                    s.Context.SetItem("_SecID", this.SecID);
                                    s.Context.SetItem("_SiteID", this.SiteID);
                                    if ((bool)s.Execute())
                                    {
                                        Regex r = new System.Text.RegularExpressions.Regex(@"" + w[i + 1] + @"", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                                        SQL = r.Replace(SQL, "" + w[i + 2] + "");
                                        SQLCountORG = r.Replace(SQLCountORG, "" + w[i + 2] + "");
                                    }

                                    s = null;
                                }
                            }
                        }
                    }
                    catch (Exception err)
                    {
                        this.myError.Add(err, "ConditionReplace");
                    }
                    #endregion " myConfigure.Form.F_UserWhere "

                    SqlParameter SQL_Param_Row = null;
                    string alias_order_by = "";

                    // Page bounds use F_PageSize, or 50 when it is 0. Example: size 50 gives rows
                    // 0 to 50 for page 0, 51 to 100 for page 1 and 101 to 150 for page 2. Because
                    // ROW_NUMBER starts at 1, a lower bound of 0 admits the same rows as 1.
                    if (Bramero.Base.Configuration.Configure.AllowSQLPaging && myConfigure.Form.F_AllowPagging)
                    {
                        int F, T;

                        F = 0;
                        T = 0;
                        F = CurrentPage * (myConfigure.Form.F_PageSize == 0 ? 50 : myConfigure.Form.F_PageSize) + (CurrentPage == 0 ? 0 : 1);
                        T = (CurrentPage + 1) * (myConfigure.Form.F_PageSize == 0 ? 50 : myConfigure.Form.F_PageSize);
                        // With the Control key held, the clicked OrderBy column toggles between
                        // ASC and DESC when it is already in SortList, or is added with the
                        // current direction. alias_order_by is then built from SortList alone.
                        if (KeyPressControl)
                        {
                            alias_order_by = string.Empty;
                            if (SortList.ContainsKey(OrderBy))
                            {
                                SortList[OrderBy] = SortList[OrderBy] == " ASC" ? " DESC" : " ASC";
                            }
                            else
                                SortList.Add(OrderBy, OrderByDirection == SortDirection.Ascending ? " ASC" : " DESC");
                        }

                        // SortList entries are joined as 'col  ASC, col2  DESC'; the stored
                        // direction already has a leading space. With no entries, the order falls
                        // back to OrderBy with its direction, then F_CustOrder, then the PKLists
                        // columns with ';' turned into ',', then the first ToWrite field. Example:
                        // PKLists 'ID;LINE;' gives 'ID,LINE'.
                        if (SortList.Count > 0)
                        {
                            foreach (KeyValuePair<string, string> item in SortList)
                                alias_order_by += item.Key + " " + item.Value + ", ";
                            alias_order_by = alias_order_by.Substring(0, alias_order_by.Length - 2);
                        }
                        else
                        {
                            alias_order_by = OrderBy == "" ?
                                myConfigure.Form.F_CustOrder.Length > 0 ? myConfigure.Form.F_CustOrder :
                                    PKLists.Length > 0 ? PKLists.Substring(0, PKLists.Length - 1).Replace(';', ',') :
                                        myConfigure.ToWrite[0].F_FieldName : OrderBy + (this.OrderByDirection == SortDirection.Ascending ? " ASC" : " DESC");
                        }
                        // Custom paged selects carry {1} and {2} placeholders, which are replaced
                        // with the page bounds. The generated query reads @_PAGEFROM and @_PAGETO
                        // instead and only needs {0}.
                        if (SQL.IndexOf("{1}") > 0)
                        {
                            SQL = SQL.Replace("{0}", alias_order_by);
                            SQL = SQL.Replace("{1}", F.ToString());
                            SQL = SQL.Replace("{2}", T.ToString());
                        }
                        else
                        {
                            SQL = SQL.Replace("{0}", alias_order_by);
                        }

                        AddToParameter(ref Parameters, new SqlParameter("@_PAGEFROM", F));
                        AddToParameter(ref Parameters, new SqlParameter("@_PAGETO", T));
                        // @_ROWCOUNT is bound as an InputOutput bigint, so the query can return
                        // the total through it. It is read after the fill when Adv_RowCount is
                        // off.
                        SQL_Param_Row = new SqlParameter();
                        SQL_Param_Row.ParameterName = "@_ROWCOUNT";
                        SQL_Param_Row.Direction = ParameterDirection.InputOutput;
                        SQL_Param_Row.DbType = DbType.Int64;
                        AddToParameter(ref Parameters, SQL_Param_Row);

                        // For MoveNext and MovePrev, the paged query is wrapped and filtered on
                        // [RowNum]. The inner 'ORDER BY RowNum' is removed because SQL Server
                        // rejects ORDER BY in a derived table without TOP.
                        if (SpecyficRowIndex > -1)
                        {
                            SQL = @"SELECT * FROM (" + SQL + @") AA WHERE [RowNum]=" + SpecyficRowIndex.ToString();
                            SQL = SQL.Replace("ORDER BY RowNum", "");
                        }
                    }
                    else if (!myConfigure.Form.F_AutoPageOff)
                    {
                        // Without server paging, and unless F_AutoPageOff is set, the same sort
                        // resolution applies. The last fallback is the first field in Fields
                        // rather than the first ToWrite field, and the result is appended as a
                        // trailing ORDER BY.
                        if (KeyPressControl)
                        {
                            alias_order_by = string.Empty;
                            if (SortList.ContainsKey(OrderBy))
                            {
                                SortList[OrderBy] = SortList[OrderBy] == " ASC" ? " DESC" : " ASC";
                            }
                            else
                                SortList.Add(OrderBy, OrderByDirection == SortDirection.Ascending ? " ASC" : " DESC");
                        }

                        if (SortList.Count > 0)
                        {
                            foreach (KeyValuePair<string, string> item in SortList)
                                alias_order_by += item.Key + " " + item.Value + ", ";
                            alias_order_by = alias_order_by.Substring(0, alias_order_by.Length - 2);
                        }
                        else
                        {
                            alias_order_by = OrderBy == "" ?
                                myConfigure.Form.F_CustOrder.Length > 0 ? myConfigure.Form.F_CustOrder :
                                    PKLists.Length > 0 ? PKLists.Substring(0, PKLists.Length - 1).Replace(';', ',') :
                                        myConfigure.Fields[0].F_FieldName : OrderBy + (this.OrderByDirection == SortDirection.Ascending ? " ASC" : " DESC");
                        }

                        if (alias_order_by.Length > 0)
                        {
                            SQL = SQL + " ORDER BY " + alias_order_by;
                        }
                    }


                    // D encodes the paging switches for the trace label: 1 for global paging plus
                    // 2 for form paging, so 'LoadList3' means both are on.
                    int D = (Bramero.Base.Configuration.Configure.AllowSQLPaging ? 1 : 0) + (myConfigure.Form.F_AllowPagging ? 2 : 0);
                    if (myConfigure.InDebug)
                    {
                        this.Tracer.Add(Parameters.ToArray(), SQL, "LoadList" + D.ToString());
                    }
                    try
                    {
                        using (SqlConnection DBCon = new SqlConnection(Base.Configuration.Configure.ConnectionStringMSSQL))
                        {
                            DBCon.Open();
                            DataAccess.ReconfigureConnection(DBCon);
                            // The total is computed only for a full paged load. With Adv_RowCount
                            // it comes from the first row's _ROWCOUNT column, or is 0 for an empty
                            // page. Otherwise it comes from the @_ROWCOUNT output or, when that is
                            // empty, from running the count query with the same parameters.
                            SqlHelper.FillDataset(DBCon, CommandType.Text, SQL, Dataset, new String[] { "List" }, Parameters.ToArray());
                            if (Bramero.Base.Configuration.Configure.AllowSQLPaging && myConfigure.Form.F_AllowPagging && SpecyficRowIndex < 0)
                            {
                                if (Bramero.Base.Configuration.Configure.Adv_RowCount)
                                {
                                    if (Dataset.Tables["List"].Rows.Count > 0)
                                    {
                                        TotalRows = int.Parse(Dataset.Tables["List"].Rows[0]["@_ROWCOUNT".Substring(1)].ToString());
                                    }
                                    else
                                    {
                                        TotalRows = 0;
                                    }
                                }
                                else
                                {
                                    if (myConfigure.InDebug)
                                    {
                                        this.Tracer.Add(Parameters.ToArray(), SQLCountORG, "LoadListTotal");
                                    }
                                    if (SQL_Param_Row != null && SQL_Param_Row.Value != DBNull.Value && SQL_Param_Row.Value != null)
                                    {
                                        TotalRows = int.Parse(SQL_Param_Row.Value.ToString());
                                    }
                                    else
                                    {
                                        TotalRows = int.Parse(SqlHelper.ExecuteScalar(DBCon, CommandType.Text, SQLCountORG, Parameters.ToArray()).ToString());
                                    }
                                }
                            }
                            DBCon.Close();
                        }
                        // Registered-variable outputs are copied back after every successful load.
                        // An empty list clears QuickParam and all DB field values, originals
                        // included, so the form shows no record.
                        ReadRegisterVariable(Parameters.ToArray());

                        if (Dataset.Tables["List"].Rows.Count == 0)
                        {
                            this.myConfigure.QuickParam.Clear();
                            this.Clear(true);
                        }
                    }
                    catch (Exception err)
                    {
                        this.myError.Add(err, "LoadList");
                    }
                }
            }

            // After a filter change, FiltersChange is cleared before LoadFirst, so the first row
            // of the new list becomes the current record.
            if (this.FiltersChange)
            {
                this.FiltersChange = false;
                LoadFirst();
            }
        }

        /// <summary>
        /// Załadowanie Tree
        /// </summary>
        public void LoadTreeTable()
        {
            // Works like LoadGridTable but fills the Tree table used by tree and DayPilot views.
            // It does the same query-string and QuickParam copying and the same filter, dataspy,
            // link, admin and user rewrites. It has no quick filter, paging, ordering or
            // filter-change tracking.
            if (myConfigure.Form == null)
                return;

            /// Podanie Queryparams
            foreach (Configure.sQueryStringField ff in myConfigure.QueryStringGrids)
            {
                foreach (Bramero.Vision.Lib.Data.dtVS_FormFields ffq in myConfigure.Controls)
                {
                    if (ffq.F_FieldID == ff.OFieldName)
                    {
                        ffq.Value = ff.Value;
                        break;
                    }
                }
            }
            /// Przepisanie z QuickParam do PK
            foreach (System.Collections.DictionaryEntry myDE in myConfigure.QuickParam)
            {
                /// Przepisanie z QuickParam do GridColumns
                foreach (Bramero.Vision.Lib.Data.dtVS_FormFields FF in myConfigure.GridColumns)
                {
                    if (FF.F_FieldName == myDE.Key.ToString())
                    {
                        FF.Value = myDE.Value;
                    }
                }
            }
            if (myConfigure.Form.F_ShowTree || myConfigure.Form.F_ShowDayPilot)
            {
                DataTable Old_Lista = Dataset.Tables["Tree"];
                if (Old_Lista != null)
                {
                    Dataset.Tables.Remove("Tree");
                }

                if (this.SQLSelectTree != "")
                {
                    string SQL = this.SQLSelectTree;

                    /// Filters
                    if (myConfigure.Filters.Count > 0)
                    {
                        string sql_where = "";
                        foreach (Bramero.Vision.Lib.Data.dtVS_FormFields ff in myConfigure.Filters)
                        {
                            // Unlike the grid, a checkbox filter counts whenever its value is
                            // non-null, whether true or false.
                            if (ff.F_FieldName.Length > 0 && ff.Value != null && ff.Value != System.DBNull.Value)
                            {
                                sql_where += " AND " + String.Format(ff.F_FieldName, "@FF_" + ff.F_FieldID);
                            }
                        }

                        Regex r = new System.Text.RegularExpressions.Regex(@"[wW][hH][eE][rR][eE]\s{1,}[1]\s{0,}[=]\s{0,}[1]");
                        SQL = r.Replace(SQLSelectTree, @"WHERE 1 = 1 " + sql_where + " ");
                    }

                    List<SqlParameter> Parameters = null;
                    // eArrSource.None binds no form-field parameters. Only unbound, system,
                    // query-string, registered and filter parameters can be added.
                    Parameters = CreateParameters(SQL, eArrSource.None);

                    /// Grid dataspy
                    if (this.DataspyKey != "")
                    {
                        // Here @_DATASPY is added only when a dataspy key exists.
                        AddToParameter(ref Parameters, new SqlParameter("@_DATASPY", this.DataspyKey));
                        /// Dataspy filtruje po PARENT_KEY
                        dtVS_DataSpy wdr = dtVS_DataSpy.DB_GetByID(this.DataspyKey);
                        if (wdr != null && wdr.F_OutputWhere != "")
                        {
                            Regex r = new System.Text.RegularExpressions.Regex(@"[wW][hH][eE][rR][eE]\s{1,}[1]\s{0,}[=]\s{0,}[1]");
                            SQL = r.Replace(SQL, "WHERE 1 = 1 AND " + wdr.F_OutputWhere);
                        }
                    }

                    if (this.LinkWhere != "")
                    {
                        Regex r = new System.Text.RegularExpressions.Regex(@"[wW][hH][eE][rR][eE]\s{1,}[1]\s{0,}[=]\s{0,}[1]");
                        SQL = r.Replace(SQL, "WHERE 1 = 1 AND " + this.LinkWhere + "");
                    }

                    try
                    {
                        // The same F_AdminWhere pairs as in the grid loader, applied to the tree
                        // query only.
                        if (myConfigure.Form.F_AdminWhere != null && myConfigure.Form.F_AdminWhere != "")
                        {
                            string[] w = myConfigure.Form.F_AdminWhere.Split(';');
                            for (int i = 0; i < w.Length; i++)
                            {
                                if (i % 2 == 0 && w[i].Trim() != "" && w[i + 1].Trim() != "")
                                {
                                    ScriptNET.Script s = ScriptNET.Script.Compile("return " + w[i] + ";");
                                    foreach (Bramero.Vision.Lib.Data.dtVS_FormFields ww in myConfigure.Filters)
                                    {
                                        s.Context.SetItem("FF_" + ww.F_FieldID, ww.Value == System.DBNull.Value ? null : ww.Value);
                                    }
                                    foreach (Configure.sQueryStringField ww in myConfigure.RegisteredVariable)
                                    {
                                        s.Context.SetItem("RV_" + ww.OFieldName, ww.Value == System.DBNull.Value ? null : ww.Value);
                                    }
                                    foreach (Configure.sQueryStringField ww in myConfigure.QueryStringVariable)
                                    {
                                        s.Context.SetItem("QS_" + ww.OFieldName, ww.Value == System.DBNull.Value ? null : ww.Value);
                                    }
                                    s.Context.SetItem("_UserID", this.UserID);
                                    s.Context.SetItem("_GroupID", this.GroupID);
                                    s.Context.SetItem("_LangID", myConfigure.LangID);
                                    s.Context.SetItem("_AppCode", AppConstans.APPCODE);
                                    s.Context.SetItem("_DepID", this.DepID);
                                    s.Context.SetItem("_SecID", this.SecID);
                                    s.Context.SetItem("_SiteID", this.SiteID);

                                    if ((bool)s.Execute())
                                    {
                                        Regex r = new System.Text.RegularExpressions.Regex(@"[wW][hH][eE][rR][eE]\s{1,}[1]\s{0,}[=]\s{0,}[1]");
                                        SQL = r.Replace(SQL, "WHERE 1 = 1 AND " + w[i + 1] + " ");
                                    }
                                    s = null;
                                }
                            }
                        }
                    }
                    catch (Exception err)
                    {
                        this.myError.Add(err, "ConditionWhere");
                    }

                    #region " myConfigure.Form.F_UserWhere "
                    try
                    {
                        // The same F_UserWhere triples as in the grid loader, rewriting only the
                        // tree query.
                        if (myConfigure.Form.F_UserWhere != null && myConfigure.Form.F_UserWhere != "")
                        {
                            string[] w = myConfigure.Form.F_UserWhere.Split(';');
                            for (int i = 0; i < w.Length; i++)
                            {
                                if (i % 3 == 0 && w[i].Trim() != "" && w[i + 1].Trim() != "")
                                {
                                    ScriptNET.Script s = ScriptNET.Script.Compile("return " + w[i] + ";");
                                    foreach (Bramero.Vision.Lib.Data.dtVS_FormFields ww in myConfigure.Filters)
                                    {
                                        s.Context.SetItem("FF_" + ww.F_FieldID, ww.Value == System.DBNull.Value ? null : ww.Value);
                                    }
                                    foreach (Configure.sQueryStringField ww in myConfigure.RegisteredVariable)
                                    {
                                        s.Context.SetItem("RV_" + ww.OFieldName, ww.Value == System.DBNull.Value ? null : ww.Value);
                                    }
                                    foreach (Configure.sQueryStringField ww in myConfigure.QueryStringVariable)
                                    {
                                        s.Context.SetItem("QS_" + ww.OFieldName, ww.Value == System.DBNull.Value ? null : ww.Value);
                                    }
                                    s.Context.SetItem("_UserID", this.UserID);
                                    s.Context.SetItem("_GroupID", this.GroupID);
                                    s.Context.SetItem("_LangID", myConfigure.LangID);
                                    s.Context.SetItem("_AppCode", AppConstans.APPCODE);
                                    s.Context.SetItem("_DepID", this.DepID);
                                    s.Context.SetItem("_SecID", this.SecID);
                                    s.Context.SetItem("_SiteID", this.SiteID);
                                    if ((bool)s.Execute())
                                    {
                                        Regex r = new System.Text.RegularExpressions.Regex(@"" + w[i + 1] + @"", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                                        SQL = r.Replace(SQL, "" + w[i + 2] + "");
                                    }

                                    s = null;
                                }
                            }
                        }
                    }
                    catch (Exception err)
                    {
                        this.myError.Add(err, "ConditionReplace");
                    }
                    #endregion " myConfigure.Form.F_UserWhere "

                    if (this.myConfigure.InDebug)
                    {
                        this.Tracer.Add(Parameters.ToArray(), SQL, "LoadTree");
                    }
                    try
                    {
                        // FillDataset receives the connection string instead of an opened
                        // connection, so DataAccess.ReconfigureConnection is not applied to this
                        // call.
                        SqlHelper.FillDataset(Base.Configuration.Configure.ConnectionStringMSSQL, CommandType.Text, SQL, Dataset, new String[] { "Tree" }, Parameters.ToArray());
                    }
                    catch (Exception err)
                    {
                        this.myError.Add(err, "LoadTree");
                    }
                }
            }
        }

        /// <summary>
        /// Załadowanie Tree
        /// </summary>
        public void LoadTLTable()
        {
            // Loads the timeline starting from the current month.
            LoadTLTable(DateTime.Now);
        }

        /// <summary>
        /// Załadowanie Tree
        /// </summary>
        public void LoadTLTable(DateTime Date)
        {
            // Records the requested date before the form check, so TLineDateInit changes even when
            // nothing is loaded.
            TLineDateInit = Date;
            if (myConfigure.Form == null)
                return;

            /// Podanie Queryparams
            foreach (Configure.sQueryStringField ff in myConfigure.QueryStringGrids)
            {
                foreach (Bramero.Vision.Lib.Data.dtVS_FormFields ffq in myConfigure.Controls)
                {
                    if (ffq.F_FieldID == ff.OFieldName)
                    {
                        ffq.Value = ff.Value;
                        break;
                    }
                }
            }
            /// Przepisanie z QuickParam do PK
            foreach (System.Collections.DictionaryEntry myDE in myConfigure.QuickParam)
            {
                /// Przepisanie z QuickParam do GridColumns
                foreach (Bramero.Vision.Lib.Data.dtVS_FormFields FF in myConfigure.GridColumns)
                {
                    if (FF.F_FieldName == myDE.Key.ToString())
                    {
                        FF.Value = myDE.Value;
                    }
                }
            }
            if (myConfigure.Form.F_ShowTLine || myConfigure.Form.F_ShowDayPilot)
            {
                DataTable Old_Lista = Dataset.Tables["TLine"];
                if (Old_Lista != null)
                {
                    Dataset.Tables.Remove("TLine");
                }

                if (this.SQLSelectGrid != "")
                {
                    // Parameters come from the grid text before the date and filter rewrites.
                    // Names that only later rewrites introduce are bound only where they are added
                    // explicitly below.
                    List<SqlParameter> Parameters = CreateParameters(SQLSelectGrid, eArrSource.GridColumns, false);

                    string SQL = this.SQLSelectGrid;
                    /// Filtr po dacie
                    Date = new DateTime(Date.Year, Date.Month, 1);
                    // The window starts at the first of the requested month unless TLDATEFROM is
                    // registered with a value. It ends at TLDATETO when that has a value,
                    // otherwise three months later without a tree query, or one month later with
                    // one. Example: month M with no registered range and no tree gives the first
                    // of M up to the first of M+3.
                    DateTime Date2 = new DateTime(Date.Year, Date.Month, 1);
                    object val;

                    val = this.getOtherField("@RV_" + sSystemRegisterVar.TLDATEFROM.ToString()).Value;
                    if (val != null && val != System.DBNull.Value && val != "")
                    {
                        Date = DateTime.Parse(val.ToString());
                    }
                    else
                    {
                        Date = new DateTime(Date.Year, Date.Month, 1);
                    }

                    val = this.getOtherField("@RV_" + sSystemRegisterVar.TLDATETO.ToString()).Value;
                    if (val != null && val != System.DBNull.Value && val != "")
                    {
                        Date2 = DateTime.Parse(val.ToString());
                    }
                    else if (this.SQLSelectTree == "")
                    {
                        Date2 = Date.AddMonths(3);
                    }
                    else
                    {
                        Date2 = Date.AddMonths(1);
                    }

                    SqlParameter SQL_Param_DateX = new SqlParameter("@DateX", Date);
                    SqlParameter SQL_Param_DateXX = new SqlParameter("@DateXX", Date2);

                    Regex r = new System.Text.RegularExpressions.Regex(@"[wW][hH][eE][rR][eE]\s{1,}[1]\s{0,}[=]\s{0,}[1]");
                    // Rows are kept when they start inside [DateX, DateXX), or when they start
                    // before DateX and end after it.
                    if (SQLSelectTree == "")
                    {
                        SQL = r.Replace(SQL, "WHERE 1 = 1 AND ([" + myConfigure.TLineFields.ItemDateFrom.F_FieldName + "]>=@DateX AND [" + myConfigure.TLineFields.ItemDateFrom.F_FieldName + "]<@DateXX OR ([" + myConfigure.TLineFields.ItemDateFrom.F_FieldName + "]<@DateX AND [" + myConfigure.TLineFields.ItemDateTo.F_FieldName + "]>@DateX))");
                    }
                    else
                    {
                        SQL = r.Replace(SQL, "WHERE 1 = 1 AND (([" + myConfigure.TLineFields.ItemDateFrom.F_FieldName + "]>=@DateX AND [" + myConfigure.TLineFields.ItemDateFrom.F_FieldName + "]<@DateXX) OR ([" + myConfigure.TLineFields.ItemDateFrom.F_FieldName + "]<@DateX AND [" + myConfigure.TLineFields.ItemDateTo.F_FieldName + "]>@DateX))");
                    }



                    AddToParameter(ref Parameters, SQL_Param_DateX);
                    AddToParameter(ref Parameters, SQL_Param_DateXX);

                    /// Grid dataspy
                    if (this.DataspyKey != "")
                    {
                        AddToParameter(ref Parameters, new SqlParameter("@_DATASPY", this.DataspyKey));
                        /// Dataspy filtruje po PARENT_KEY
                        dtVS_DataSpy wdr = dtVS_DataSpy.DB_GetByID(this.DataspyKey);
                        if (wdr != null && wdr.F_OutputWhere != "")
                        {
                            r = new System.Text.RegularExpressions.Regex(@"[wW][hH][eE][rR][eE]\s{1,}[1]\s{0,}[=]\s{0,}[1]");
                            SQL = r.Replace(SQL, "WHERE 1 = 1 AND " + wdr.F_OutputWhere);
                        }
                    }


                    /// Filtr po nazwie
                    if (this.CurrentFilter.FieldName != "" && this.CurrentFilter.FieldValue != "")
                    {

                        // The timeline quick filter uses the same seven types as the grid. It
                        // ignores LinkWhere and ValueCondition, and it does not reset paging.
                        string Filter = "";
                        string Param = "";

                        SqlParameter SqlParam = null;
                        SqlParam = new SqlParameter();
                        SqlParam.ParameterName = "@PARAM";
                        switch (this.CurrentFilter.Type)
                        {
                            case 0:
                                dtVS_FormFields.eControlType ct0 = getField(this.CurrentFilter.FieldName).F_ControlType_;
                                if (ct0 == dtVS_FormFields.eControlType.DTX)
                                {
                                    Filter = "CONVERT(NVARCHAR(10)," + this.CurrentFilter.FieldName + ",121) = @PARAM ";
                                    Param = this.CurrentFilter.FieldValue;
                                }
                                else
                                {
                                    Filter = this.CurrentFilter.FieldName + " = @PARAM ";
                                    Param = this.CurrentFilter.FieldValue;
                                }
                                break;
                            case 1:
                                dtVS_FormFields.eControlType ct1 = getField(this.CurrentFilter.FieldName).F_ControlType_;
                                if (ct1 == dtVS_FormFields.eControlType.DTX)
                                {
                                    Filter = "CONVERT(NVARCHAR(10)," + this.CurrentFilter.FieldName + ",121) LIKE @PARAM ";
                                    Param = this.CurrentFilter.FieldValue + "%";
                                }
                                else
                                {
                                    Filter = this.CurrentFilter.FieldName + " LIKE @PARAM ";
                                    Param = this.CurrentFilter.FieldValue + "%";
                                }
                                break;
                            case 2:
                                dtVS_FormFields.eControlType ct2 = getField(this.CurrentFilter.FieldName).F_ControlType_;
                                if (ct2 == dtVS_FormFields.eControlType.DTX)
                                {
                                    Filter = "CONVERT(NVARCHAR(10)," + this.CurrentFilter.FieldName + ",121) LIKE @PARAM ";
                                    Param = "%" + this.CurrentFilter.FieldValue + "%";
                                }
                                else
                                {
                                    Filter = this.CurrentFilter.FieldName + " LIKE @PARAM ";
                                    Param = "%" + this.CurrentFilter.FieldValue + "%";
                                }
                                break;
                            case 3:
                                dtVS_FormFields.eControlType ct3 = getField(this.CurrentFilter.FieldName).F_ControlType_;
                                if (ct3 == dtVS_FormFields.eControlType.DTX)
                                {
                                    Filter = "CONVERT(NVARCHAR(10)," + this.CurrentFilter.FieldName + ",121) NOT LIKE @PARAM ";
                                    Param = "%" + this.CurrentFilter.FieldValue + "%";
                                }
                                else
                                {
                                    Filter = this.CurrentFilter.FieldName + " NOT LIKE @PARAM ";
                                    Param = "%" + this.CurrentFilter.FieldValue + "%";
                                }
                                break;
                            case 4:
                                dtVS_FormFields.eControlType ct4 = getField(this.CurrentFilter.FieldName).F_ControlType_;
                                if (ct4 == dtVS_FormFields.eControlType.DTX)
                                {
                                    Filter = "CONVERT(NVARCHAR(10)," + this.CurrentFilter.FieldName + ",121) LIKE @PARAM ";
                                    Param = "%" + this.CurrentFilter.FieldValue;
                                }
                                else
                                {
                                    Filter = this.CurrentFilter.FieldName + " LIKE @PARAM ";
                                    Param = "%" + this.CurrentFilter.FieldValue;
                                }
                                break;
                            case 5:
                                dtVS_FormFields.eControlType ct5 = getField(this.CurrentFilter.FieldName).F_ControlType_;
                                if (ct5 == dtVS_FormFields.eControlType.DTX)
                                {
                                    Filter = "CONVERT(NVARCHAR(10)," + this.CurrentFilter.FieldName + ",121) > @PARAM ";
                                    Param = this.CurrentFilter.FieldValue;
                                }
                                else
                                {
                                    Filter = this.CurrentFilter.FieldName + " > @PARAM ";
                                    Param = this.CurrentFilter.FieldValue;
                                }
                                break;
                            case 6:
                                dtVS_FormFields.eControlType ct6 = getField(this.CurrentFilter.FieldName).F_ControlType_;
                                if (ct6 == dtVS_FormFields.eControlType.DTX)
                                {
                                    Filter = "CONVERT(NVARCHAR(10)," + this.CurrentFilter.FieldName + ",121) < @PARAM ";
                                    Param = this.CurrentFilter.FieldValue;
                                }
                                else
                                {
                                    Filter = this.CurrentFilter.FieldName + " < @PARAM ";
                                    Param = this.CurrentFilter.FieldValue;
                                }
                                break;
                            default:
                                Filter = string.Empty;
                                break;
                        }

                        SqlParam.Value = Param;
                        if (Filter != "")
                        {
                            r = new System.Text.RegularExpressions.Regex(@"[wW][hH][eE][rR][eE]\s{1,}[1]\s{0,}[=]\s{0,}[1]");
                            SQL = r.Replace(SQL, "WHERE 1 = 1 AND " + Filter);
                        }
                        AddToParameter(ref Parameters, SqlParam);
                    }

                    if (this.LinkWhere != "")
                    {
                        r = new System.Text.RegularExpressions.Regex(@"[wW][hH][eE][rR][eE]\s{1,}[1]\s{0,}[=]\s{0,}[1]");
                        SQL = r.Replace(SQL, "WHERE 1 = 1 AND " + this.LinkWhere + "");
                    }

                    try
                    {
                        // Admin and user rewrite rules work as in the grid loader, except that
                        // filter values are not exposed to the scripts.
                        if (myConfigure.Form.F_AdminWhere != null && myConfigure.Form.F_AdminWhere != "")
                        {
                            string[] w = myConfigure.Form.F_AdminWhere.Split(';');
                            for (int i = 0; i < w.Length; i++)
                            {
                                if (i % 2 == 0 && w[i].Trim() != "" && w[i + 1].Trim() != "")
                                {
                                    ScriptNET.Script s = ScriptNET.Script.Compile("return " + w[i] + ";");
                                    foreach (Configure.sQueryStringField ww in myConfigure.RegisteredVariable)
                                    {
                                        s.Context.SetItem("RV_" + ww.OFieldName, ww.Value == System.DBNull.Value ? null : ww.Value);
                                    }
                                    foreach (Configure.sQueryStringField ww in myConfigure.QueryStringVariable)
                                    {
                                        s.Context.SetItem("QS_" + ww.OFieldName, ww.Value == System.DBNull.Value ? null : ww.Value);
                                    }
                                    s.Context.SetItem("_UserID", this.UserID);
                                    s.Context.SetItem("_GroupID", this.GroupID);
                                    s.Context.SetItem("_LangID", myConfigure.LangID);
                                    s.Context.SetItem("_AppCode", AppConstans.APPCODE);
                                    s.Context.SetItem("_DepID", this.DepID);
                                    s.Context.SetItem("_SecID", this.SecID);
                                    s.Context.SetItem("_SiteID", this.SiteID);
                                    if ((bool)s.Execute())
                                    {
                                        r = new System.Text.RegularExpressions.Regex(@"[wW][hH][eE][rR][eE]\s{1,}[1]\s{0,}[=]\s{0,}[1]");
                                        SQL = r.Replace(SQL, "WHERE 1 = 1 AND " + w[i + 1] + " ");
                                    }
                                    s = null;
                                }
                            }
                        }
                    }
                    catch (Exception err)
                    {
                        this.myError.Add(err, "ConditionWhere");
                    }

                    #region " myConfigure.Form.F_UserWhere "
                    try
                    {
                        if (myConfigure.Form.F_UserWhere != null && myConfigure.Form.F_UserWhere != "")
                        {
                            string[] w = myConfigure.Form.F_UserWhere.Split(';');
                            for (int i = 0; i < w.Length; i++)
                            {
                                if (i % 3 == 0 && w[i].Trim() != "" && w[i + 1].Trim() != "")
                                {
                                    ScriptNET.Script s = ScriptNET.Script.Compile("return " + w[i] + ";");
                                    foreach (Configure.sQueryStringField ww in myConfigure.RegisteredVariable)
                                    {
                                        s.Context.SetItem("RV_" + ww.OFieldName, ww.Value == System.DBNull.Value ? null : ww.Value);
                                    }
                                    foreach (Configure.sQueryStringField ww in myConfigure.QueryStringVariable)
                                    {
                                        s.Context.SetItem("QS_" + ww.OFieldName, ww.Value == System.DBNull.Value ? null : ww.Value);
                                    }
                                    s.Context.SetItem("_UserID", this.UserID);
                                    s.Context.SetItem("_GroupID", this.GroupID);
                                    s.Context.SetItem("_LangID", myConfigure.LangID);
                                    s.Context.SetItem("_AppCode", AppConstans.APPCODE);
                                    s.Context.SetItem("_DepID", this.DepID);
                                    s.Context.SetItem("_SecID", this.SecID);
                                    s.Context.SetItem("_SiteID", this.SiteID);
                                    if ((bool)s.Execute())
                                    {
                                        Regex rr = new System.Text.RegularExpressions.Regex(@"" + w[i + 1] + @"", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                                        SQL = rr.Replace(SQL, "" + w[i + 2] + "");
                                    }

                                    s = null;
                                }
                            }
                        }
                    }
                    catch (Exception err)
                    {
                        this.myError.Add(err, "ConditionReplace");
                    }
                    #endregion " myConfigure.Form.F_UserWhere "

                    // In the paged path, string.Format fills {0} with OrderBy, then the key list,
                    // then F_CustOrder, then the first field. It fills {1} and {2} with the page
                    // bounds, so any other literal braces in the query must be doubled.
                    if (Bramero.Base.Configuration.Configure.AllowSQLPaging && myConfigure.Form.F_AllowPagging)
                    {
                        int F = CurrentPage * (myConfigure.Form.F_PageSize == 0 ? 50 : myConfigure.Form.F_PageSize) + (CurrentPage == 0 ? 0 : 1), T = (CurrentPage + 1) * (myConfigure.Form.F_PageSize == 0 ? 50 : myConfigure.Form.F_PageSize);
                        SQL = string.Format(SQL, (OrderBy == "" ? (PKLists.Length > 0 ? PKLists.Substring(0, PKLists.Length - 1).Replace(';', ',') : (myConfigure.Form.F_CustOrder.Length > 0 ? myConfigure.Form.F_CustOrder : myConfigure.Fields[0].F_FieldName)) : OrderBy), F, T);
                        AddToParameter(ref Parameters, new SqlParameter("@_PAGEFROM", F));
                        AddToParameter(ref Parameters, new SqlParameter("@_PAGETO", T));
                    }

                    if (this.myConfigure.InDebug)
                    {
                        this.Tracer.Add(Parameters.ToArray(), SQL, "LoadGrid");
                    }
                    try
                    {
                        SqlHelper.FillDataset(Base.Configuration.Configure.ConnectionStringMSSQL, CommandType.Text, SQL, Dataset, new String[] { "TLine" }, Parameters.ToArray());
                    }
                    catch (Exception err)
                    {
                        this.myError.Add(err, "LoadTLine");
                    }
                }
            }
        }

        #region " LoadCalendarResourceAdv(DateTime Date) "
        /// <summary>
        /// Załadowanie CalendarResourceAdv
        /// </summary>
        /// <param name="Date"></param>
        public void LoadCalendarResourceAdv(DateTime Date)
        {
            // Fills CalendarResourceAdv for DayPilot forms from the calendar query set by the
            // SQLCalendarResourceAdv option, binding @DateX to the first of the given month.
            if (myConfigure.Form == null)
                return;

            #region " .... setting up parameters before query "
            /// Podanie Queryparams
            foreach (Configure.sQueryStringField ff in myConfigure.QueryStringGrids)
            {
                foreach (Bramero.Vision.Lib.Data.dtVS_FormFields ffq in myConfigure.Controls)
                {
                    if (ffq.F_FieldID == ff.OFieldName)
                    {
                        ffq.Value = ff.Value;
                        break;
                    }
                }
            }
            /// Przepisanie z QuickParam do PK
            foreach (System.Collections.DictionaryEntry myDE in myConfigure.QuickParam)
            {
                /// Przepisanie z QuickParam do GridColumns
                foreach (Bramero.Vision.Lib.Data.dtVS_FormFields FF in myConfigure.GridColumns)
                {
                    if (FF.F_FieldName == myDE.Key.ToString())
                    {
                        FF.Value = myDE.Value;
                    }
                }
            }
            #endregion

            if (myConfigure.Form.F_ShowDayPilot)
            {
                DataTable Old_Lista = Dataset.Tables["CalendarResourceAdv"];
                if (Old_Lista != null)
                {
                    Dataset.Tables.Remove("CalendarResourceAdv");
                }

                if (this.SQLCalendarResourceAdv != "")
                {
                    List<SqlParameter> Parameters = CreateParameters(SQLCalendarResourceAdv, eArrSource.None);

                    string SQL = this.SQLCalendarResourceAdv;

                    Date = new DateTime(Date.Year, Date.Month, 1);
                    SqlParameter SQL_Param_DateX = new SqlParameter("@DateX", Date);

                    Regex r = new System.Text.RegularExpressions.Regex(@"[wW][hH][eE][rR][eE]\s{1,}[1]\s{0,}[=]\s{0,}[1]");
                    if (this.SQLCalendarResourceAdv == "")
                    {
                        SQL = r.Replace(SQL, "WHERE 1 = 1 AND ([" + myConfigure.TLineFields.ItemDateFrom.F_FieldName + "]>=@DateX AND [" + myConfigure.TLineFields.ItemDateFrom.F_FieldName + "]<DATEADD(month,3,@DateX) OR ([" + myConfigure.TLineFields.ItemDateFrom.F_FieldName + "]<@DateX AND [" + myConfigure.TLineFields.ItemDateTo.F_FieldName + "]>@DateX))");
                    }
                    else
                    {
                        SQL = r.Replace(SQL, "WHERE 1 = 1 AND (([" + myConfigure.TLineFields.ItemDateFrom.F_FieldName + "]>=@DateX AND [" + myConfigure.TLineFields.ItemDateFrom.F_FieldName + "]<DATEADD(month,1,@DateX)) OR ([" + myConfigure.TLineFields.ItemDateFrom.F_FieldName + "]<@DateX AND [" + myConfigure.TLineFields.ItemDateTo.F_FieldName + "]>@DateX))");
                    }

                    AddToParameter(ref Parameters, SQL_Param_DateX);

                    // Paging here uses F_PageSize directly. Example: page 1 with size 20 gives the
                    // bounds 20 and 40.
                    if (Bramero.Base.Configuration.Configure.AllowSQLPaging && myConfigure.Form.F_AllowPagging)
                    {
                        SQL = string.Format(SQL, (OrderBy == "" ? (PKLists.Length > 0 ? PKLists.Substring(0, PKLists.Length - 1).Replace(';', ',') : (myConfigure.Form.F_CustOrder.Length > 0 ? myConfigure.Form.F_CustOrder : myConfigure.Fields[0].F_FieldName)) : OrderBy), (CurrentPage * myConfigure.Form.F_PageSize), ((CurrentPage + 1) * myConfigure.Form.F_PageSize));
                    }

                    if (this.myConfigure.InDebug)
                    {
                        this.Tracer.Add(Parameters.ToArray(), SQL, "LoadTree");
                    }
                    try
                    {
                        SqlHelper.FillDataset(Base.Configuration.Configure.ConnectionStringMSSQL, CommandType.Text, SQL, Dataset, new String[] { "CalendarResourceAdv" }, Parameters.ToArray());
                    }
                    catch (Exception err)
                    {
                        this.myError.Add(err, "LoadCalendarResourceAdv");
                    }
                }
            }

        }
        #endregion

        /// <summary>
        /// Zapisanie formularza
        /// </summary>
        /// <returns>Status czy udalo sie zapisac</returns>
        public bool Save(ISimple obj)
        {
            // Saves and then reloads the record.
            return Save(obj, false);
        }

        /// <summary>
        /// Writes the form in one command. It sets the updating user, optionally opens a
        /// transaction named after the user, checks the timestamp, runs SQLUpdate with current and
        /// original values, commits, then copies two-way outputs back. It returns false on a
        /// timestamp mismatch or error. Unless reloading is suppressed or an error is recorded, it
        /// lets obj update its master and register variables, then reloads.
        /// </summary>
        public bool Save(ISimple obj, bool DontLoadAfterSave)
        {
            bool wynik = true;
            if (SQLUpdate != "")
            {
                using (SqlConnection DBCon = new SqlConnection(Base.Configuration.Configure.ConnectionStringMSSQL))
                {
                    DBCon.Open();
                    DataAccess.ReconfigureConnection(DBCon);
                    Bramero.Vision.Lib.LocalHelper.UpdateSPID(DBCon, this.UserID);
                    /// Dane zapisujacego
                    if (myConfigure.SYS_UpdUser != null)
                    {
                        // Set before the parameters are built, so the updating-user parameter
                        // carries this user.
                        myConfigure.SYS_UpdUser.Value = this.UserID;
                    }
                    SqlTransaction SQlTran = null;
                    if (myConfigure.Form.F_EnableSystemTran)
                    {
                        SQlTran = DBCon.BeginTransaction(this.UserID);
                    }
                    using (SqlCommand Cmd = new SqlCommand(SQLUpdate, DBCon, SQlTran))
                    {
                        Cmd.CommandTimeout = DBCon.ConnectionTimeout;
                        Cmd.CommandType = CommandType.Text;
                        // Fields are bound with their original values too, because the upsert keys
                        // on the @OLD_ parameters.
                        List<SqlParameter> Parameters = CreateParameters(SQLUpdate, eArrSource.Fields, true);
                        Cmd.Parameters.AddRange(Parameters.ToArray());
                        if (myConfigure.InDebug)
                        {
                            this.Tracer.Add(Cmd, "Save");
                        }
                        try
                        {
                            bool ok = true;
                            // Optimistic concurrency: SQLTStamp receives the loaded timestamp and
                            // the key parameters. It returns 1 when the stored stamp still matches
                            // and 0 when it has changed. It returns no row when the key is gone,
                            // which counts as a pass, and the upsert then inserts.
                            if (myConfigure.SYS_TStamp != null)
                            {
                                SqlParameter SQLP = CreateParameter(SQLTStamp, myConfigure.SYS_TStamp, AppConstans.eParamType.Field);
                                List<SqlParameter> prs = CreateParameters(SQLTStamp, eArrSource.PK, true);
                                AddToParameter(ref prs, SQLP);

                                object xx = null;
                                if (myConfigure.InDebug)
                                {
                                    this.Tracer.Add(prs.ToArray(), SQLTStamp, "TimeStamp");
                                }
                                if (SQlTran != null)
                                {
                                    xx = SqlHelper.ExecuteScalar(SQlTran, CommandType.Text, SQLTStamp, prs.ToArray());
                                }
                                else
                                {
                                    xx = SqlHelper.ExecuteScalar(DBCon, CommandType.Text, SQLTStamp, prs.ToArray());
                                }
                                ok = xx == null ? true : (bool)xx;
                            }
                            if (ok)
                            {
                                Cmd.ExecuteNonQuery();
                                if (myConfigure.Form.F_EnableSystemTran)
                                {
                                    SQlTran.Commit();
                                }

                                /// Nie nadpiuj domyślnych parametrówz linku
                                /// Jeżeli wartość ustawiona PO zapisie zmienia następne stosowania tego przejścia
                                if (myConfigure.Form.F_NoOverrideDefaulByLink)
                                {
                                    // With F_NoOverrideDefaulByLink, the saved control values are
                                    // written back into the query-string fields, so later loads
                                    // carry the saved values instead of the original link values.
                                    for (int i = 0; i < myConfigure.QueryStringFields.Count; i++)
                                    {
                                        Configure.sQueryStringField ff = myConfigure.QueryStringFields[i];
                                        foreach (Bramero.Vision.Lib.Data.dtVS_FormFields ffq in myConfigure.Controls)
                                        {
                                            if (ffq.F_FieldID == ff.OFieldName)
                                            {
                                                ff.Value = ffq.Value?.ToString();
                                                break;
                                            }
                                        }
                                        myConfigure.QueryStringFields[i] = ff;
                                    }
                                }

                                // Parameters keep their output values after ExecuteNonQuery, so
                                // ReadParameters can copy identities and computed two-way values
                                // into the fields.
                                ReadParameters(Parameters.ToArray());
                            }
                            else
                            {
                                // On a mismatch the transaction is rolled back, a message is
                                // recorded under 'Save', and the upsert does not run.
                                if (myConfigure.Form.F_EnableSystemTran)
                                {
                                    SQlTran.Rollback(this.UserID);
                                }
                                this.myError.Add("Dane zostały zmienione przez innego użytkownika lub proces.<br />Aktualne zmiany nie zostały zapisane!", "Save");
                                wynik = false;
                            }
                        }
                        catch (Exception err)
                        {
                            if (myConfigure.Form.F_EnableSystemTran)
                            {
                                SQlTran.Rollback(this.UserID);
                            }
                            this.myError.Add(err, "Save");
                            wynik = false;
                        }
                    }
                    if (myConfigure.Form.F_EnableSystemTran)
                    {
                        SQlTran.Dispose();
                    }

                    DBCon.Close();
                    SQlTran = null;
                }
            }

            // Skipped when myError reports an error, so the form keeps the user's unsaved values
            // instead of reloading stored ones.
            if (!DontLoadAfterSave && !myError.IsError)
            {
                if (obj != null)
                {
                    obj.UpdateMaster();

                    obj.RegisterVariable();
                }
                Load();
            }
            return wynik;
        }

        /// <summary>
        /// Usunięcie formsuarza
        /// </summary>
        /// <returns>Status czy udalo sie zapisac</returns>
        public bool Delete()
        {
            // Runs SQLDelete, bound to Fields with original values, inside a transaction when
            // F_EnableSystemTran is set, then reloads unless an error is recorded. After a hard
            // delete, or a soft delete under the deleted filter, the reload finds no row and IsRow
            // stays false.
            bool wynik = true;
            if (SQLDelete != "")
            {
                using (SqlConnection DBCon = new SqlConnection(Base.Configuration.Configure.ConnectionStringMSSQL))
                {
                    DBCon.Open();
                    DataAccess.ReconfigureConnection(DBCon);
                    Bramero.Vision.Lib.LocalHelper.UpdateSPID(DBCon, this.UserID);

                    SqlTransaction SQlTran = null;
                    if (myConfigure.Form.F_EnableSystemTran)
                    {
                        SQlTran = DBCon.BeginTransaction(this.UserID);
                    }
                    using (SqlCommand Cmd = new SqlCommand(SQLDelete, DBCon, SQlTran))
                    {
                        Cmd.CommandTimeout = DBCon.ConnectionTimeout;
                        Cmd.CommandType = CommandType.Text;
                        Cmd.Parameters.AddRange(CreateParameters(SQLDelete, eArrSource.Fields).ToArray());
                        if (myConfigure.InDebug)
                        {
                            this.Tracer.Add(Cmd, "Delete");
                        }
                        try
                        {
                            Cmd.ExecuteNonQuery();
                            if (myConfigure.Form.F_EnableSystemTran)
                            {
                                SQlTran.Commit();
                            }
                            wynik = true;
                        }
                        catch (Exception err)
                        {
                            this.myError.Add(err, "Delete");
                            if (myConfigure.Form.F_EnableSystemTran)
                            {
                                SQlTran.Rollback(this.UserID);
                            }
                            wynik = false;
                        }
                    }
                    DBCon.Close();
                }
            }

            if (!myError.IsError)
            {
                Load();
            }
            return wynik;
        }

        /// <summary>
        /// Takes the first row of the List table's DefaultView, so any sort or row filter on that
        /// view decides which row is first. Its key columns from PKLists go into the fields and
        /// QuickParam, then Load runs. Returns false and loads nothing when the list is missing or
        /// empty.
        /// </summary>
        public bool LoadFirst()
        {
            DataRowView dr = null;
            if (Dataset.Tables["List"] != null && Dataset.Tables["List"].DefaultView.Count > 0)
            {
                dr = Dataset.Tables["List"].DefaultView[0];
            }
            if (dr != null)
            {
                string SKey = "";
                String[] SK = this.PKLists.Split(';');
                foreach (string s in SK)
                {
                    if (s != "")
                    {
                        // dr[s] gives DBNull rather than null for an empty cell, so a null key
                        // still passes the check and becomes an empty part of the key.
                        object dd = dr[s];
                        if (dd != null)
                        {
                            SKey += dd.ToString() + ";";
                            this.setValue(s, dd);
                            this.setQuickParamValue(s, dd);
                        }
                    }
                }
                this.CurrentSelectedKey = SKey;
                Load();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns null until a record has loaded (IsRow) or when no field has that id.
        /// </summary>
        public object getValue(string FieldID)
        {
            if (!IsRow)
                return null;

            Bramero.Vision.Lib.Data.dtVS_FormFields ff = this.getField(FieldID);
            if (ff != null)
                return ff.Value;
            else
                return null;
        }

        /// <summary>
        /// Throws a NullReferenceException for an unknown id, because getField returns null.
        /// </summary>
        public void setValue(string FieldID, object value)
        {
            getField(FieldID).Value = value;
        }

        /// <summary>
        /// Adds or overwrites the QuickParam entry; the next Load copies it into the key field with
        /// that name.
        /// </summary>
        public void setQuickParamValue(string FieldID, object value)
        {
            myConfigure.QuickParam[FieldID] = value;
        }

        /// <summary>
        /// Linear search by F_FieldID that returns the first match, or null when Fields is null or
        /// nothing matches.
        /// </summary>
        public Bramero.Vision.Lib.Data.dtVS_FormFields getField(string FieldID)
        {
            if (myConfigure.Fields != null)
                foreach (dtVS_FormFields fff in myConfigure.Fields)
                {
                    if (fff.F_FieldID == FieldID)
                        return fff;
                }
            return null;
        }

        /// <summary>
        /// Returns the first field at that row number within that panel group, or null.
        /// </summary>
        public Bramero.Vision.Lib.Data.dtVS_FormFields getFieldByNoRow(int NoRow, string PanelGroup)
        {
            if (myConfigure.Fields != null)
                foreach (dtVS_FormFields fff in myConfigure.Fields)
                {
                    if (fff.F_NoRow == NoRow && fff.F_PanelGroup == PanelGroup)
                        return fff;
                }
            return null;
        }

        public Configure.sQueryStringField getOtherField(string FieldKey)
        {
            foreach (Configure.sQueryStringField ff in myConfigure.RegisteredVariable)
            {
                if ("@RV_" + ff.OFieldName == FieldKey)
                    return ff;
            }
            foreach (Configure.sQueryStringField ff in myConfigure.QueryStringVariable)
            {
                if ("@QS_" + ff.QFieldName == FieldKey)
                    return ff;
            }
            return new Configure.sQueryStringField();
        }

        /// <summary>
        /// Case-insensitive match on F_FieldName. Unlike getField, it does not check Fields for
        /// null.
        /// </summary>
        public dtVS_FormFields getField2(string FieldName)
        {
            foreach (dtVS_FormFields fff in myConfigure.Fields)
            {
                if (fff.F_FieldName.ToLower() == FieldName.ToLower())
                    return fff;
            }
            return null;
        }

        /// <summary>
        /// Wraps a batch in TRY/CATCH. The CATCH raises a message at severity 16 built from the
        /// error line (-1 when unknown), the procedure name and the error text joined by
        /// '&lt;br&gt;', so the client receives a single SqlException with that text.
        /// </summary>
        public string AddTryCatchSQL(string SQL)
        {
            StringBuilder s = new StringBuilder();
            s.AppendLine("BEGIN TRY ");
            s.AppendLine(SQL);
            s.AppendLine(" END TRY ");
            s.AppendLine("BEGIN CATCH ");
            s.AppendLine(" DECLARE @m nvarchar(4000) ");
            s.AppendLine("SET @M='Błąd w lini ' + convert(nvarchar(20),ISNULL(ERROR_LINE(),-1))+ ' w ' + ISNULL(ERROR_PROCEDURE(),'') + '<br>' + ERROR_MESSAGE()");
            s.AppendLine(" RAISERROR(@M,16,1)");
            s.AppendLine(" END CATCH ");
            return s.ToString();
        }

        /// <summary>
        /// Builds parameters in a fixed order: form fields (with originals when orgfields is set),
        /// unbound fields, system values, query-string variables, registered variables, then
        /// filters. Field, filter and variable parameters are added only when VarIsUsed finds their
        /// name in Query.
        /// </summary>
        public List<SqlParameter> CreateParameters(string Query, eArrSource sourefield, bool orgfields, bool unbound, bool registervariable, bool qsvariable, bool systemvariable)
        {
            string x = "";
            List<SqlParameter> Ret = new List<SqlParameter>();
            List<dtVS_FormFields> arr;
            switch (sourefield)
            {
                case eArrSource.Fields:
                    arr = myConfigure.Fields;
                    break;
                case eArrSource.Buttons:
                    arr = myConfigure.Buttons;
                    break;
                case eArrSource.Controls:
                    arr = myConfigure.Controls;
                    break;
                case eArrSource.ToLoad:
                    arr = myConfigure.ToLoad;
                    break;
                case eArrSource.ToRead:
                    arr = myConfigure.ToRead;
                    break;
                case eArrSource.ToSave:
                    arr = myConfigure.ToSave;
                    break;
                case eArrSource.ToWrite:
                    arr = myConfigure.ToWrite;
                    break;
                case eArrSource.GridColumns:
                    arr = myConfigure.GridColumns;
                    break;
                case eArrSource.PK:
                    arr = myConfigure.PK;
                    break;
                default:
                    arr = new List<dtVS_FormFields>();
                    break;
            }

            /// WAZNA kolejność parametrów
            #region FF
            for (int i = 0; i < arr.Count; i++)
            {
                if (arr[i].IsDBField)
                {
                    AddToParameter(ref Ret, CreateParameter(Query, arr[i], AppConstans.eParamType.Field));
                    if (orgfields)
                    {
                        AddToParameter(ref Ret, CreateParameter(Query, arr[i], AppConstans.eParamType.FieldOrg));
                    }
                }
            }
            #endregion

            /// WAZNA kolejność parametrów
            #region UF
            /// Oraz musi być usytuowany po FF i FFORG
            if (unbound && myConfigure.Unbound != null)
            {
                for (int i = 0; i < myConfigure.Unbound.Count; i++)
                {
                    if (myConfigure.Unbound[i].IsUnboundField)
                    {
                        AddToParameter(ref Ret, CreateParameter(Query, myConfigure.Unbound[i], AppConstans.eParamType.UnboundField));
                    }
                }
            }
            #endregion

            /// WAZNA kolejność parametrów
            #region SYS
            if (systemvariable)
            {
                // These seven identity values and @_FormID are added whenever systemvariable is
                // true, even when the query does not mention them.
                AddToParameter(ref Ret, new SqlParameter("@_UserID", this.UserID));
                AddToParameter(ref Ret, new SqlParameter("@_GroupID", this.GroupID));
                AddToParameter(ref Ret, new SqlParameter("@_LangID", myConfigure.LangID == null ? (object)DBNull.Value : myConfigure.LangID));
                AddToParameter(ref Ret, new SqlParameter("@_AppCode", AppConstans.APPCODE));
                AddToParameter(ref Ret, new SqlParameter("@_DepID", this.DepID));
                AddToParameter(ref Ret, new SqlParameter("@_SecID", this.SecID));
                AddToParameter(ref Ret, new SqlParameter("@_SiteID", this.SiteID));

                AddToParameter(ref Ret, new SqlParameter("@_FormID", this._FormID));

                x = "@_CurrentRowNum";
                // Matching is by regex substring, so '@_CurrentFilter' also matches inside
                // '@_CurrentFilterCond' and '@_CurrentFilterValue'. Either of those longer names
                // therefore also adds @_CurrentFilter.
                if (VarIsUsed(Query, x))
                {
                    AddToParameter(ref Ret, new SqlParameter(x, RowNum.ToString()));
                }

                x = "@_CurrentPage";
                if (VarIsUsed(Query, x))
                {
                    AddToParameter(ref Ret, new SqlParameter(x, CurrentPage.ToString()));
                }

                x = "@_CurrentFilter";
                if (VarIsUsed(Query, x))
                {
                    AddToParameter(ref Ret, new SqlParameter(x, CurrentFilter.FieldName));
                }

                x = "@_CurrentFilterCond";
                if (VarIsUsed(Query, x))
                {
                    AddToParameter(ref Ret, new SqlParameter(x, CurrentFilter.Type.ToString()));
                }

                x = "@_CurrentFilterValue";
                if (VarIsUsed(Query, x))
                {
                    AddToParameter(ref Ret, new SqlParameter(x, CurrentFilter.FieldValue.ToString()));
                }


                x = "@_DataSpayKey";
                if (VarIsUsed(Query, x))
                {
                    AddToParameter(ref Ret, new SqlParameter(x, DataspyKey.ToString()));
                }
            }
            #endregion

            /// Wważne dopiero na koncu przypisanie wartości QS
            #region QS
            if (qsvariable)
            {
                foreach (Configure.sQueryStringField f in myConfigure.QueryStringVariable)
                {
                    x = "@QS_" + f.QFieldName;
                    if (VarIsUsed(Query, x))
                    {
                        // Query-string values that are null are sent as DBNull.
                        AddToParameter(ref Ret, new SqlParameter(x, f.Value == null ? DBNull.Value : f.Value));
                    }
                }
            }
            #endregion

            #region RV
            /// Wszystkie zmienne rejestrowane muszą byc na końcu
            if (registervariable)
            {
                foreach (Configure.sQueryStringField f in myConfigure.RegisteredVariable)
                {
                    x = "@RV_" + f.OFieldName;
                    if (VarIsUsed(Query, x))
                    {
                        // Registered variables are bound as InputOutput with size 4000, so the
                        // query can return new values. ReadRegisterVariable later copies them
                        // back.
                        AddToParameter(ref Ret, new SqlParameter(x, f.Value == null ? DBNull.Value : f.Value) { Direction = ParameterDirection.InputOutput, Size = 4000 });
                    }
                }
            }
            #endregion

            #region FILTR
            // Filter parameters are offered for every filter with a column template, whatever the
            // source list. CreateParameter drops any whose name the query does not mention.
            foreach (Bramero.Vision.Lib.Data.dtVS_FormFields f in myConfigure.Filters)
            {
                if (f.F_FieldName.Length > 0)
                {
                    AddToParameter(ref Ret, CreateParameter(Query, f, AppConstans.eParamType.Filter));
                }
            }
            #endregion

            return Ret;
        }

        public static bool VarIsUsed(string Query, string VarName)
        {
            System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(VarName, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            return r.IsMatch(Query);
        }

        public List<SqlParameter> CreateParameters(string Query, eArrSource sourefield, bool orgfields)
        {
            // Includes unbound, registered, query-string and system parameters, leaving only the
            // original-value choice to the caller.
            return CreateParameters(Query, sourefield, orgfields, true, true, true, true);
        }

        public List<SqlParameter> CreateParameters(string Query, eArrSource sourefield)
        {
            // The two-argument form also binds original values.
            return CreateParameters(Query, sourefield, true, true, true, true, true);
        }

        public static void AddToParameter(ref List<SqlParameter> pp, SqlParameter p)
        {
            // Null is skipped; CreateParameter returns null for names the query does not use.
            if (p != null)
            {
                pp.Add(p);
            }
        }

        public static void AddToParameter(ref List<SqlParameter> pp, List<SqlParameter> p)
        {
            if (p != null)
            {
                foreach (SqlParameter p0 in p)
                {
                    pp.Add(p0);
                }
            }
        }

        /// <summary>
        /// Returns null for a field with no column name unless it is unbound, or when its prefixed
        /// name from AppConstans.GetVarPrefix is absent from Query. Otherwise it binds ValueOrg for
        /// FieldOrg and Value for every other type, with null sent as DBNull. When F_DataTypeSQL_
        /// is set, DbTypeParser applies the SQL type and the direction is InputOutput for two-way
        /// fields, Input for the rest.
        /// </summary>
        public static SqlParameter CreateParameter(string Query, Bramero.Vision.Lib.Data.dtVS_FormFields f, AppConstans.eParamType t)
        {
            string x = "";

            SqlParameter Ret = null;
            if (f.F_FieldName != "" || f.IsUnboundField)
            {
                Ret = new SqlParameter();
                x = AppConstans.GetVarPrefix(t, f);
                if (!VarIsUsed(Query, x))
                {
                    return null;
                }
                Ret.ParameterName = x;
                if (t == AppConstans.eParamType.FieldOrg)
                {
                    Ret.Value = f.ValueOrg == null ? DBNull.Value : f.ValueOrg;
                }
                else
                {
                    Ret.Value = f.Value == null ? DBNull.Value : f.Value;
                }
                if (f.F_DataTypeSQL_ != null && f.F_DataTypeSQL_.Length > 0)
                {
                    DbTypeParser s = new DbTypeParser(f.F_DataTypeSQL_);
                    s.SetParemeter(ref Ret);
                    s = null;
                    if (f.F_Is2Dir)
                    {
                        /// wynikiem obliczeń jest wartość
                        Ret.Direction = ParameterDirection.InputOutput;
                    }
                    else
                    {
                        Ret.Direction = ParameterDirection.Input;
                    }
                }
            }
            return Ret;
        }

        public static SqlParameter CreateParameter(Configure.sQueryStringField RegisterField)
        {
            // Names the parameter with the register-variable prefix alone, without a field name
            // appended.
            return new SqlParameter(AppConstans.GetVarPrefix(AppConstans.eParamType.RegisterVar), RegisterField.Value) { Value = RegisterField.Value };
        }

        public static SqlParameter CreateParameter(string fieldName, Type type, AppConstans.eParamType dataType, object value)
        {
            // Name is the prefix for dataType followed by fieldName. The type argument is not
            // read.
            return new SqlParameter(AppConstans.GetVarPrefix(dataType) + fieldName, value);
        }


        /// <summary>
        /// Odczytanie wartości ze zmiennych @FF wracajacych z procedury
        /// @RowCount i @ColCount musi byc po @FF
        /// </summary>
        public void ReadParameters(SqlParameter[] pp)
        {
            // For each two-way field, copies back the value of a matching parameter. Filter fields
            // match '@FF_' plus their id; other fields match '@' plus F_FieldName or '@NF_' plus
            // their id, and a later match in the array wins. Registered variables are then
            // refreshed from the same array.
            foreach (Bramero.Vision.Lib.Data.dtVS_FormFields f in myConfigure.Fields)
            {
                if (f.F_Is2Dir)
                {
                    if (f.IsDBField || f.IsUnboundField || f.IsFilterField)
                    {
                        foreach (SqlParameter ss in pp)
                        {
                            if (f.IsFilterField)
                            {                                
                                if (ss.ParameterName == "@FF_" + f.F_FieldID)
                                {
                                    f.Value = ss.Value;
                                }
                            }
                            else
                            {
                                if (ss.ParameterName == "@" + f.F_FieldName)
                                {
                                    f.Value = ss.Value;
                                }
                                if (ss.ParameterName == "@NF_" + f.F_FieldID)
                                {
                                    f.Value = ss.Value;
                                }
                            }
                        }
                    }
                }
            }
            ReadRegisterVariable(pp);
        }

        /// <summary>
        /// Odczytanie RV ze stored procedure
        /// </summary>
        /// <param name="pp"></param>
        public void ReadRegisterVariable(SqlParameter[] pp)
        {
            // A variable named COMPLEX_PK first takes CurrentSelectedKey. Any parameter named
            // '@RV_' plus OFieldName then overwrites the value, including with a DBNull output.
            for (int i = 0; i < myConfigure.RegisteredVariable.Count; i++)
            {
                Configure.sQueryStringField ff = myConfigure.RegisteredVariable[i];
                if (ff.OFieldName == "COMPLEX_PK")
                {
                    ff.Value = CurrentSelectedKey;
                }
                foreach (SqlParameter ss in pp)
                {
                    if (ss.ParameterName == "@RV_" + ff.OFieldName)
                    {
                        ff.Value = ss.Value;
                    }
                }
                myConfigure.RegisteredVariable[i] = ff;
            }
        }

        private SqlDbType getSqlDBType(dtVS_FormFields.eControlType ControlType)
        {
            switch (ControlType)
            {
                case dtVS_FormFields.eControlType.TXT: return SqlDbType.NVarChar;
                case dtVS_FormFields.eControlType.DTX: return SqlDbType.DateTime;
                case dtVS_FormFields.eControlType.NTX: return SqlDbType.Float;
                default: return SqlDbType.NVarChar;
            }
        }

        /// <summary>
        /// Maps control types to SQL type names. Text and unknown types become nvarchar(4000), and
        /// numbers become numeric(15,8).
        /// </summary>
        public string getSqlType(dtVS_FormFields.eControlType ControlType)
        {
            switch (ControlType)
            {
                case dtVS_FormFields.eControlType.TXT: return "nvarchar(4000)";
                case dtVS_FormFields.eControlType.DTX: return "DateTime";
                case dtVS_FormFields.eControlType.NTX: return "numeric(15,8)";
                default: return "nvarchar(4000)";
            }
        }

        /// <summary>
        /// Renders a value as an SQL literal. Null becomes NULL; text, dates and unknown types are
        /// quoted with embedded quotes doubled; numbers have ',' replaced by '.'. Example: it's
        /// gives 'it''s' and 3,5 gives 3.5.
        /// </summary>
        public string getSqlValue(dtVS_FormFields.eControlType ControlType, object value)
        {
            if (value == null)
                return "NULL";
            switch (ControlType)
            {
                case dtVS_FormFields.eControlType.TXT: return "'" + value.ToString().Replace("'", "''") + "'";
                case dtVS_FormFields.eControlType.DTX: return "'" + value.ToString().Replace("'", "''") + "'";
                case dtVS_FormFields.eControlType.NTX: return value.ToString().Replace(",", ".");
                default: return "'" + value.ToString().Replace("'", "''") + "'";
            }
        }

        /// <summary>
        /// Builds a tail of '&amp;name=value' pairs for every control marked F_RegisterInJS, with
        /// null or DBNull written as empty text. Example: a=1 and an empty b give
        /// '&amp;a=1&amp;b='.
        /// </summary>
        public string GetJsParams()
        {
            string ret = "";

            foreach (dtVS_FormFields ff in myConfigure.Controls)
            {
                if (ff.F_RegisterInJS)
                {
                    ret += "&" + ff.F_JSVariable + "=" + (ff.Value == null || ff.Value == System.DBNull.Value ? "" : ff.Value.ToString());
                }
            }

            return ret;
        }
    }
}
