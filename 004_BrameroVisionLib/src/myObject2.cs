/*
 * Builds and runs the SQL for one configured form. The constructor turns the Configure object's
 * field lists and form settings into query texts: a single-row SELECT, an insert-or-update batch,
 * a DELETE, a defaults query, and grid, count and tree selects. Load, LoadDefaults, Save and
 * Delete run those texts on the MSSQL connection, moving values between dtVS_FormFields objects
 * and SqlParameters from CreateParameters. LoadGridTable, LoadTreeTable and LoadTLTable splice
 * filters in at each "WHERE 1 = 1" marker and fill named tables of Dataset. Setting UserID builds
 * the rights queries that LoadRights and LoadRightsTab run later. Exceptions from running the
 * queries are caught and recorded in Error.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Text;

using Bramero.Core;
using Bramero.Base.Configuration;
using Bramero.Tools.Security;
using Bramero.Tools.DataAccess;

using Bramero.Vision.Lib.Data;

namespace Bramero.Vision.Lib
{
    /// <summary>
    /// Marked serializable, so an instance can be serialized together with its configuration copy,
    /// query texts and loaded Dataset. Any field added to the class needs a type that can be
    /// serialized as well.
    /// </summary>
    [Serializable]
    public class myObject2
    {
        #region Data

        /// <summary>
        /// Kopia objektu konfigurace
        /// </summary>
        public Configure myConfigure;

        /// <summary>
        /// Collects the exceptions caught by the load, rights, save and delete methods. Save and
        /// Delete reload the row only when its IsError is false. This class never assigns it, so
        /// the caller must set it before any of those methods runs.
        /// </summary>
        public myError Error;
        
        /// <summary>
        /// Musí být public nebo jako property public
        /// </summary>
        public StringBuilder OperationInfo = new StringBuilder();

        /// <summary>
        /// Uživatelské ID
        /// </summary>
        private string pUserID = "";

        /// <summary>
        /// Single-row select built by the constructor. Load runs it with only the key parameters
        /// and reads just the first row. The generated form limits the result with TOP 1.
        /// </summary>
        public string SQLSelect = "";
        /// <summary>
        /// Grid query text. In paging mode it contains a {0} placeholder for the row-numbering
        /// ORDER BY list. A custom select also contains {1} and {2} for the row range.
        /// LoadGridTable and LoadTLTable fill these placeholders with string.Format on a copy of
        /// the text, so this field keeps its placeholders between calls.
        /// </summary>
        public string SQLSelectGrid = "";
        public string SQLSelectGridCount = "";

        /// <summary>
        /// Tree query. It stays empty unless F_SQLTreeSelect is set or F_ShowTree moves the grid
        /// query here.
        /// </summary>
        public string SQLSelectTree = "";
        
        /// <summary>
        /// Insert-or-update batch or a custom update text. Save runs it with the current and
        /// original value of every field and all the extra parameter groups.
        /// </summary>
        public string SQLUpdate = "";
        /// <summary>
        /// Key-filtered DELETE, or the form's own delete text when F_SQLDelete is filled.
        /// </summary>
        public string SQLDelete = "";

        /// <summary>
        /// One-row SELECT that gives every DB field its default expression. LoadDefaults reads it
        /// into the controls.
        /// </summary>
        public string SQLGetDefaults = "";
        /// <summary>
        /// Rights query texts built by the UserID setter and run by LoadRights and LoadRightsTab.
        /// When a text is empty, the matching step skips the database.
        /// </summary>
        public string SQLGetFieldRight = "";
        public string SQLGetButtonRight = "";
        public string SQLGetTabRight = "";

        /// <summary>
        /// Must be set before UserID is assigned, because the UserID setter builds SQLGetTabRight
        /// only when this is not empty.
        /// </summary>
        public string TabGroup = "";
        /// <summary>
        /// True only after Load has read a row. Clear and ClearFilter reset it, and getValue
        /// returns null while it is false.
        /// </summary>
        public bool IsRow = false;
        /// <summary>
        /// Key column names, each followed by ';', for example "ID;Line;". The paging code drops
        /// the final ';' and swaps ';' for ',' to get an ORDER BY list such as "ID,Line".
        /// </summary>
        public string PKLists = "";

        /// <summary>
        /// Receives each command and its parameters, but only while myConfigure.InDebug is set.
        /// </summary>
        public myTracer Tracer = new myTracer();

        public String[] CurremtQuickFilter;

        public SortDirection OrderByDirection;

        /// <summary>
        /// Total row count for the paged grid. LoadGridTable sets it only when both paging switches
        /// are on.
        /// </summary>
        public int TotalRows;

        /// <summary>
        /// Zero-based page index. With a page size of 50, page 0 covers rows 1 to 50 and page 1
        /// covers rows 51 to 100.
        /// </summary>
        public int CurrentPage;

        #endregion

        public string GroupID
        {
            get { return pGroupID; }
            set
            {
                pGroupID = value;
            }
        }

        /// <summary>
        /// Record status taken from the configured SYS_RStatus field, or -1 when that field is
        /// absent or holds null or DBNull. LoadRights locks editing when the status is above 0 and
        /// the group is not SA. The value must be a boxed int, because the direct cast does not
        /// convert other numeric types.
        /// </summary>
        public int SYS_RStatus
        {
            get
            {
                if (myConfigure.SYS_RStatus != null && myConfigure.SYS_RStatus.Value != DBNull.Value && myConfigure.SYS_RStatus.Value != null)
                {
                    return (int)myConfigure.SYS_RStatus.Value;
                }
                return -1;
            }
        }

        private string pSelectedKey = "";
        /// <summary>
        /// Holds the tables "List", "Tree" and "TLine". Each list loader removes its own table
        /// before filling it again, so rows from an earlier call do not stay mixed in.
        /// </summary>
        public System.Data.DataSet Dataset = new System.Data.DataSet();
        /// <summary>
        /// Key of a dtVS_DataSpy record. The record is read on every list load, and when its
        /// F_OutputWhere is not empty, that text is added after WHERE 1 = 1.
        /// </summary>
        public string DataspyKey = "";

        [Serializable]
        public struct sFields
        {
            public string FieldName;
            public string FieldValue;
            public int Type;
        }
        private string pGroupID = "";
        /// <summary>
        /// An empty FieldName means no quick filter. The configuring constructor starts it empty
        /// with Type 0.
        /// </summary>
        public sFields CurrentFilter;

        /// <summary>
        /// When not empty, added as "AND" plus this text after WHERE 1 = 1 in the grid, count, tree
        /// and TLine queries.
        /// </summary>
        public string LinkWhere = "";

        /// <summary>
        /// When not empty, replaces the default ORDER BY list used for ROW_NUMBER in paging mode.
        /// </summary>
        public string OrderBy = "";

        public string SelectedKey
        {
            get { return pSelectedKey; }
            set { pSelectedKey = value; }
        }

        /// <summary>
        /// -1 means no row is selected.
        /// </summary>
        private int pSelectedIndex = -1;

        public int SelectedIndex
        {
            get { return pSelectedIndex; }
            set { pSelectedIndex = value; }
        }

        /// <summary>
        /// Joins the values of the fields named in PKLists, each value followed by ';'. Key values
        /// 5 and 2 give "5;2;". Names are looked up by F_FieldID through getField. A name with no
        /// matching field adds nothing, and a null value adds an empty part followed by ';'.
        /// </summary>
        public String CurrentKey
        {
            get
            {
                // Because PKLists ends with ';', the split also yields an empty last name, which
                // is looked up like the others.
                string[] s = PKLists.Split(';');
                string v = "";
                for (int i = 0; i < s.Length; i++)
                {
                    dtVS_FormFields f = getField(s[i]);
                    if (f != null)
                    {
                        v += (f.Value != null ? f.Value.ToString() : "") + ";";
                    }
                }
                return v;
            }
        }

        public bool ShowQuickFilter;

        private void PrepareSelect()
        {
        }

        #region Constructor

        /// <summary>
        /// Leaves myConfigure null and every query text empty. Methods that read myConfigure need
        /// an instance made with the configuring constructor.
        /// </summary>
        public myObject2() {}

        /// <summary>
        /// Builds every query text once from _Configure. Later changes to the configuration's field
        /// lists are not seen until a new instance is made. When Form is null or Controls is empty,
        /// nothing is built, and each loader and Save then skips its database work because its text
        /// is empty. A custom SQL text that starts with "+" is appended to the generated one; any
        /// other non-empty custom text replaces it.
        /// </summary>
        public myObject2(Configure _Configure)
        {
            CurrentFilter.FieldName = "";
            CurrentFilter.Type = 0;
            CurrentFilter.FieldValue = "";

            myConfigure = _Configure;
            // where1 holds the key match on @name parameters for select and delete. Upd_where1
            // holds the same match on @OLD_name parameters for the upsert. Upd_Fields1,
            // Upd_Values1 and Upd_Sets1 collect the insert columns, insert values and update
            // assignments.
            string where1 = "";
            string Upd_where1 = "";
            string Upd_Fields1 = "";
            string Upd_Values1 = "";
            string Upd_Sets1 = "";

            // Comma list of every DB field as a parameter. Fields A and B give "@A, @B". It
            // replaces [PARAMETRY] in a custom update text.
            string s = "";

            if (myConfigure.Form != null)
            {
                if (myConfigure.Form.F_CustOrder == null)
                {
                    // Later code concatenates F_CustOrder and reads its Length, so a null value is
                    // first turned into an empty string.
                    myConfigure.Form.F_CustOrder = "";
                }

                // Naplnení SQLS
                if (myConfigure.Controls.Count > 0)
                {
                    // Only fields with IsDBField count. Each one adds a select column and, when
                    // AllowInsert or AllowUpdate permits, an insert column or an update
                    // assignment.
                    foreach (dtVS_FormFields i in myConfigure.Fields)
                    {
                        if (i.IsDBField)
                        {
                            // SELECT :
                            SQLSelect += (SQLSelect == "" ? "[" : ", [") + i.F_FieldName + "]";

                            // Every DB field gets an entry here, whether or not it can be inserted
                            // or updated.
                            s += s == "" ? "@" + i.F_FieldName : ", @" + i.F_FieldName;

                            // INSERT :
                            if (myConfigure.AllowInsert(i))
                            {
                                Upd_Fields1 += (Upd_Fields1 == "" ? "[" : ", [") + i.F_FieldName + "]";

                                // A column marked as the system insert date gets GetDate() instead
                                // of its parameter, so the server time is stored on insert.
                                if (myConfigure.SysInsertDate(i.F_FieldName))
                                {
                                    Upd_Values1 += Upd_Values1 == "" ? "GetDate()" : ", GetDate()";
                                }
                                else
                                    Upd_Values1 += (Upd_Values1 == "" ? "" : ", ") + "@" + i.F_FieldName;
                            }

                            // UPDATE :
                            if (!i.F_IsPK && myConfigure.AllowUpdate(i))
                            {
                                // Key columns are never in the SET list. A column marked as the
                                // system update date is set to GetDate() instead of its parameter.
                                if (myConfigure.SysUpdateDate(i.F_FieldName))
                                {
                                    Upd_Sets1 += (Upd_Sets1 == "" ? "[" : ", [") + i.F_FieldName + "] = GetDate()";
                                }
                                else
                                {
                                    Upd_Sets1 += (Upd_Sets1 == "" ? "[" : ", [") + i.F_FieldName + "] = @" + i.F_FieldName;
                                }
                            }

                            // GET_DEFAULTS :
                            SQLGetDefaults += (SQLGetDefaults == "" ? "SELECT [" : ",\r\n [")
                                      + i.F_FieldName + "] = (" + (i.F_DefaultValue == "" ? "NULL" : i.F_DefaultValue) + ")";
                        }
                    }

                    // F_PreLoadDefault, when not null, goes on its own line before the defaults
                    // SELECT. Field A with default 0 and field B with no default give "SELECT [A]
                    // = (0),\r\n [B] = (NULL)". This prepend also runs when no field was added, so
                    // the text can hold only the prefix.
                    SQLGetDefaults = (myConfigure.Form.F_PreLoadDefault != null ? myConfigure.Form.F_PreLoadDefault + "\r\n" : "") + SQLGetDefaults;

                    // WHERE, UPDATE :
                    foreach (dtVS_FormFields i in myConfigure.PK)
                    {
                        // Key fields that are not DB-bound are left out of the key conditions and
                        // of PKLists.
                        if (i.IsDBField)
                        {
                            where1 += " AND [" + i.F_FieldName + "] = @" + i.F_FieldName;
                            // The upsert matches keys on @OLD_name. Save has to supply those
                            // parameters with the key values the row had when it was loaded.
                            Upd_where1 += " AND [" + i.F_FieldName + "] = @OLD_" + i.F_FieldName;

                            PKLists += i.F_FieldName + ";";
                        }
                    }
                    // KONEC

                    // SELECT
                    if (myConfigure.Form.F_SQLSelect == "")
                    {
                        if (SQLSelect != "")
                        {
                            // No custom select: a TOP 1 select with the NOLOCK table hint is used.
                            // F_NoSOAW drops the key condition, so the first row of the table is
                            // read.
                            SQLSelect = " SELECT TOP 1 " + SQLSelect + " \r\nFROM [" + myConfigure.Form.F_TableName + "] (NOLOCK) \r\nWHERE 1 = 1 " + (myConfigure.Form.F_NoSOAW ? "" : where1);
                        }
                    }
                    else if (myConfigure.Form.F_SQLSelect.Substring(0, 1) == "+")
                    {
                        // With a "+" prefix, the rest of the custom text goes after the generated
                        // key condition. For example, "+ AND [Active] = 1" adds that condition.
                        SQLSelect = " SELECT TOP 1 " + SQLSelect + " \r\nFROM [" + myConfigure.Form.F_TableName + "] (NOLOCK) \r\nWHERE 1 = 1 " + (myConfigure.Form.F_NoSOAW ? "" : where1) + myConfigure.Form.F_SQLSelect.Substring(1);
                    }
                    else
                    {
                        // A full custom select replaces the generated one. Unless F_NoSOAW is set,
                        // the key condition is inserted at the exact text "WHERE 1 = 1", so a
                        // custom select without that text gets no key filter.
                        if (myConfigure.Form.F_NoSOAW)
                        {
                            SQLSelect = myConfigure.Form.F_SQLSelect;
                        }
                        else
                        {
                            SQLSelect = myConfigure.Form.F_SQLSelect.Replace("WHERE 1 = 1", " \r\nWHERE 1 = 1 " + where1);
                        }
                    }

                    // UPDATE :
                    if (Upd_Sets1 != "")
                    {
                        // Upsert in one batch: the existence check on the original keys chooses
                        // between INSERT and UPDATE. The batch is built only when at least one
                        // column can be updated. With none, SQLUpdate stays empty unless
                        // F_SQLUpdate supplies a text.
                        SQLUpdate = "IF NOT EXISTS (SELECT * FROM [" + myConfigure.Form.F_TableName + "](NOLOCK) WHERE 1 = 1 " + Upd_where1 + ") \r\n" +
                                       "   INSERT INTO [" + myConfigure.Form.F_TableName + "] (" + Upd_Fields1 + ") VALUES (" + Upd_Values1 + ") \r\n" +
                                       "ELSE \r\n" +
                                       "   UPDATE [" + myConfigure.Form.F_TableName + "] SET " + Upd_Sets1 + "\r\n" +
                                       "   WHERE 1 = 1 " + Upd_where1;
                    }

                    if (myConfigure.Form.F_SQLUpdate != "")
                    {
                        // With a "+" prefix, the rest is appended after a space to the generated
                        // batch. Otherwise the custom text replaces the batch, with [PARAMETRY]
                        // swapped for the full @field list.
                        if (myConfigure.Form.F_SQLUpdate.Substring(0, 1) == "+")
                        {
                            SQLUpdate = SQLUpdate + " " + myConfigure.Form.F_SQLUpdate.Substring(1);
                        }
                        else
                        {
                            SQLUpdate = myConfigure.Form.F_SQLUpdate.Replace("[PARAMETRY]", s);
                        }
                    }
                    
                    // DELETE :
                    if (myConfigure.Form.F_SQLDelete == null || myConfigure.Form.F_SQLDelete == "")
                    {
                        // Deletes by the current key parameters (@name, not @OLD_name) when no
                        // custom delete text is given.
                        SQLDelete = "DELETE \r\nFROM [" + myConfigure.Form.F_TableName + "] \r\nWHERE 1 = 1 " + where1;
                    }
                    else
                    {
                        SQLDelete = myConfigure.Form.F_SQLDelete;
                    }
                    // KONEC

                    // Grid
                    where1 = "";

                    // where1 was reset above and is rebuilt here for the grid only, from the
                    // GridColumns marked F_GridPk.
                    foreach (dtVS_FormFields i in myConfigure.GridColumns)
                    {
                        if (i.IsDBField)
                        {
                            // SELECT :
                            SQLSelectGrid += (SQLSelectGrid == "" ? "[" : ", [") + i.F_FieldName + "]";
                            if (i.F_GridPk)
                            {
                                where1 += " AND [" + i.F_FieldName + "] = @" + i.F_FieldName;
                            }
                        }
                    }

                    // SELECT
                    SQLSelectGridCount = "SELECT COUNT(";

                    // Counts the first key column when keys exist, otherwise *. Both forms end in
                    // WHERE 1 = 1, so conditions spliced in later reach the count too.
                    if (myConfigure.PK.Count > 0)
                    {
                        SQLSelectGridCount += "[" + myConfigure.PK[0].F_FieldName + "]) FROM [" + myConfigure.Form.F_TableName + "] (NOLOCK) WHERE 1 = 1";
                    }
                    else
                    {
                        SQLSelectGridCount += "*) FROM [" + myConfigure.Form.F_TableName + "](NOLOCK) WHERE 1 = 1";
                    }

                    if (SQLSelectGrid != "")
                    {
                        // Paging needs both the global AllowSQLPaging switch and the form's
                        // F_AllowPagging. Rows are numbered by ROW_NUMBER over the {0} list, and
                        // the outer query keeps RowNum from @_PAGEFROM to @_PAGETO. F_NoSSAW drops
                        // the grid key condition in both the paged and the plain form.
                        if (Bramero.Base.Configuration.Configure.AllowSQLPaging && myConfigure.Form.F_AllowPagging)
                        {
                            SQLSelectGrid = " SELECT " + SQLSelectGrid +
                                            " FROM " +
                                               "(SELECT ROW_NUMBER() OVER (ORDER BY {0}) AS RowNum," + SQLSelectGrid + " \r\n" +
                                               "FROM [" + myConfigure.Form.F_TableName + "] (NOLOCK) \r\n" +
                                               "WHERE 1 = 1 " + 
                                               (myConfigure.Form.F_NoSSAW ? "" : where1) + 
                                            ") AS RET" +
                                            " WHERE RowNum >= @_PAGEFROM AND RowNum <= @_PAGETO";
                        }
                        else
                        {
                            SQLSelectGrid = " SELECT " + SQLSelectGrid + " \r\nFROM [" + myConfigure.Form.F_TableName + "] (NOLOCK) \r\n" +
                                            "WHERE 1 = 1 " +
                                               (myConfigure.Form.F_NoSSAW ? "" : where1);
                        }
                    }

                    if (myConfigure.Form.F_SQLGridSelect != null && myConfigure.Form.F_SQLGridSelect != "")
                    {
                        // A "+" text in paging mode goes right after WHERE 1 = 1 in both the grid
                        // and count queries, because text appended to the end would fall after the
                        // outer RowNum filter. Without paging, the text is appended to the grid
                        // query only.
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
                        else
                        {
                            // A full custom grid select replaces the generated one. Unless
                            // F_NoSSAW is set, it gets the grid key condition at its "WHERE 1 = 1"
                            // text.
                            if (myConfigure.Form.F_NoSSAW)
                            {
                                SQLSelectGrid = myConfigure.Form.F_SQLGridSelect;
                            }
                            else
                            {
                                SQLSelectGrid = myConfigure.Form.F_SQLGridSelect.Replace("WHERE 1 = 1", " \r\nWHERE 1 = 1 " + where1);
                            }

                            // For a full custom select in paging mode, the first six characters
                            // are cut, so the text must start with "SELECT" for its column list to
                            // follow "RowNum,". Rows are numbered by {0} and then F_CustOrder. The
                            // row range is written into the text as {1} and {2} instead of
                            // parameters. F_AutoPageOff skips this wrapping.
                            if (Bramero.Base.Configuration.Configure.AllowSQLPaging && myConfigure.Form.F_AllowPagging && !myConfigure.Form.F_AutoPageOff)
                            {
                                SQLSelectGrid = SQLSelectGrid.Substring(6);

                                SQLSelectGrid = "SELECT * FROM " +
                                                "(SELECT ROW_NUMBER() OVER (ORDER BY {0}" + (myConfigure.Form.F_CustOrder != "" ? ", " : "") + myConfigure.Form.F_CustOrder + ") AS RowNum," + SQLSelectGrid + ") AS RET " +
                                                "WHERE RowNum >= {1} AND RowNum <= {2}";
                            }
                        }
                    }

                    // Unless F_AutoPageOff is set, F_CustOrder becomes a trailing ORDER BY on the
                    // grid query, and F_AddWhere is added after every WHERE 1 = 1 in the grid and
                    // count queries.
                    if (!myConfigure.Form.F_AutoPageOff)
                    {
                        SQLSelectGrid += (myConfigure.Form.F_CustOrder != "" ? " ORDER BY " : "") + myConfigure.Form.F_CustOrder;

                        if (myConfigure.Form.F_AddWhere != null && myConfigure.Form.F_AddWhere != "")
                        {
                            // Matches "where" in any letter case, then at least one whitespace,
                            // then 1 = 1 with optional spaces around "=". "WHERE 1=1" and "where
                            // 1 = 1" both match. Replace rewrites every match, and the new text
                            // still starts with "WHERE 1 = 1", so later splices find the marker
                            // again.
                            Regex regEx = new Regex(@"[wW][hH][eE][rR][eE]\s{1,}[1]\s{0,}[=]\s{0,}[1]");
                            SQLSelectGrid = regEx.Replace(SQLSelectGrid, @"WHERE 1 = 1 AND " + myConfigure.Form.F_AddWhere);
                            SQLSelectGridCount = regEx.Replace(SQLSelectGridCount, @"WHERE 1 = 1 AND " + myConfigure.Form.F_AddWhere);
                        }
                        
                    }

                    // A tree query from the form gets F_CustOrder as a trailing ORDER BY.
                    if (myConfigure.Form.F_SQLTreeSelect != null && myConfigure.Form.F_SQLTreeSelect != "")
                    {
                        SQLSelectTree = myConfigure.Form.F_SQLTreeSelect +
                                        (myConfigure.Form.F_CustOrder != "" ? " ORDER BY " : "") + myConfigure.Form.F_CustOrder;
                    }
                    else
                    {
                        if (myConfigure.Form.F_ShowTree)
                        {
                            // With no tree query, F_ShowTree moves the grid query over to the tree
                            // and empties SQLSelectGrid. LoadGridTable and LoadTLTable then skip
                            // their queries.
                            SQLSelectTree = SQLSelectGrid;
                            SQLSelectGrid = "";
                        }
                    }
                    // KONEC
                }
                // KONEC
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Uživatelské ID - nastaví práva pro jednotlivé prvky
        /// </summary>
        public string UserID
        {
            get { return pUserID; }
            // A non-empty user on a form rebuilds the field and button rights queries, and the tab
            // rights query when TabGroup is set. An empty user or a missing form clears all three,
            // so LoadRights and LoadRightsTab then do nothing. LangID goes only to the field and
            // button queries.
            set
            {
                pUserID = value;
                if (pUserID != "" && myConfigure.Form != null)
                {
                    SQLGetFieldRight = dtVS_FormFields.DB_GetRightsByFormID(myConfigure.Form.F_FormID, pUserID, myConfigure.LangID, "");
                    SQLGetButtonRight = dtVS_Forms.DB_GetButtonRights(myConfigure.Form.F_FormID, pUserID, myConfigure.LangID, "");
                    if (TabGroup != "")
                    {
                        SQLGetTabRight = dtVS_Tabs.DB_TABGetRightsByFormID(myConfigure.Form.F_FormID, pUserID, TabGroup, "");
                    }
                }
                else
                {
                    SQLGetFieldRight = "";
                    SQLGetButtonRight = "";
                    SQLGetTabRight = "";
                }
            }
        }
        #endregion

        /// <summary>
        /// Nastaví prvky PK jako null
        /// </summary>
        public void ResetPK()
        {
            // Sets Value to null on every key field, including ones not bound to the database.
            foreach (dtVS_FormFields i in myConfigure.PK)
            {
                i.Value = null;
            }
        }

        /// <summary>
        /// Clear only data value in db fields
        /// </summary>
        public void Clear()
        {
            // Unlike ClearFilter, only DB-bound controls are cleared, so unbound controls keep
            // their values.
            foreach (dtVS_FormFields i in myConfigure.Controls)
            {
                if (i.IsDBField)
                {
                    i.Value = null;
                }
            }

            IsRow = false;
        }

        /// <summary>
        /// Clear data value in all controls
        /// </summary>
        public void ClearFilter()
        {
            // Clears every control, bound or not.
            foreach (dtVS_FormFields i in myConfigure.Controls)
            {
                i.Value = null;
            }

            IsRow = false;
        }

        /// <summary>
        /// Pøedpokládá se aktivní SPID
        /// </summary>
        public void LoadDefaults()
        {
            // Runs only when the constructor built a defaults text. Its parameters come from the
            // ToLoad list plus the system, query-string, registered and filter groups.
            if (SQLGetDefaults != "")
            {
                using (SqlConnection sqlCon = new SqlConnection(Bramero.Base.Configuration.Configure.ConnectionStringMSSQL))
                {
                    sqlCon.Open();

                    // Called on each newly opened connection with the current UserID, before any
                    // command runs on it.
                    LocalHelper.UpdateSPID(sqlCon, UserID);

                    using (SqlCommand sqlCmd = new SqlCommand(SQLGetDefaults, sqlCon))
                    {
                        // The command timeout is taken from the connection's timeout setting.
                        sqlCmd.CommandTimeout = sqlCon.ConnectionTimeout;
                        sqlCmd.CommandType = CommandType.Text;
                        sqlCmd.Parameters.AddRange(CreateParameters(eArrSource.ToLoad).ToArray());

                        if (myConfigure.InDebug) Tracer.Add(sqlCmd, "LoadDefaults");

                        try
                        {
                            using (SqlDataReader sqlDR = sqlCmd.ExecuteReader())
                            {
                                // Only the first row is read. Every DB-bound control reads its
                                // column by F_FieldName, so a column missing from the result
                                // throws. The exception is recorded in Error, and the controls not
                                // yet reached keep their old values.
                                if (sqlDR.Read())
                                {
                                    foreach (dtVS_FormFields i in myConfigure.Controls)
                                    {
                                        if (i.IsDBField)
                                        {
                                            i.Value = sqlDR[i.F_FieldName];
                                            // ValueOrg is cleared so that no original value from
                                            // an earlier row is sent on the next save.
                                            i.ValueOrg = null;
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            Error.Add(e, "LoadDefaults");
                        }
                    }

                    sqlCon.Close();
                }
            }

            // The creating user is set even when there is no defaults query or the query failed.
            if (myConfigure.SYS_CreUser != null)
            {
                myConfigure.SYS_CreUser.Value = UserID;
            }

            // Unless F_NoOverrideDefaulByLink is set, query-string values override the defaults.
            // Each one goes to the first control whose F_FieldID equals its OFieldName.
            if (!myConfigure.Form.F_NoOverrideDefaulByLink)
            {
                foreach (Configure.sQueryStringField i in myConfigure.QueryStringFields)
                {
                    foreach (dtVS_FormFields ii in myConfigure.Controls)
                    {
                        if (ii.F_FieldID == i.OFieldName)
                        {
                            ii.Value = i.Value;

                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs two queries on separate connections. The first writes field rights into each
        /// field's CustomReadOnly, CustomVisible and CustomRequire. The second writes button rights
        /// into the form's NEW, DELETE and SAVE flags. -1 stands for not set. The button step
        /// resets the DELETE and SAVE flags that the field step may have locked, and then applies
        /// the status lock again.
        /// </summary>
        public void LoadRights()
        {
            // Fieldy
            if (SQLGetFieldRight != "")
            {
                using (SqlConnection sqlCon = new SqlConnection(Bramero.Base.Configuration.Configure.ConnectionStringMSSQL))
                {
                    sqlCon.Open();

                    LocalHelper.UpdateSPID(sqlCon, UserID);

                    using (SqlCommand sqlCmd = new SqlCommand(SQLGetFieldRight, sqlCon))
                    {
                        sqlCmd.CommandTimeout = sqlCon.ConnectionTimeout;
                        sqlCmd.CommandType = CommandType.Text;
                        sqlCmd.Parameters.AddRange(CreateParameters(eArrSource.ToLoad).ToArray());

                        if (myConfigure.InDebug) Tracer.Add(sqlCmd, "LoadRights");
                        
                        try
                        {
                            using (SqlDataReader sqlDR = sqlCmd.ExecuteReader())
                            {
                                if (sqlDR.Read())
                                {
                                    foreach (dtVS_FormFields i in myConfigure.Fields)
                                    {
                                        // Fields with an empty F_FieldID keep their current flags.
                                        if (i.F_FieldID != "")
                                        {
                                            // All three flags are reset to -1 before parsing.
                                            // Parsing stops at the first missing or non-numeric
                                            // column. With READONLY_X = 1 and VISIBLE_X missing,
                                            // field X ends with ReadOnly 1, Visible -1 and Require
                                            // -1.
                                            i.CustomReadOnly = -1;
                                            i.CustomVisible = -1;
                                            i.CustomRequire = -1;

                                            try
                                            {
                                                i.CustomReadOnly = int.Parse(sqlDR["READONLY_" + i.F_FieldID].ToString());
                                                i.CustomVisible = int.Parse(sqlDR["VISIBLE_" + i.F_FieldID].ToString());
                                                i.CustomRequire = int.Parse(sqlDR["REQUIRE_" + i.F_FieldID].ToString());
                                            }
                                            catch
                                            {
                                                
                                            }

                                            // For any group other than SA when the status is above
                                            // 0, the field becomes read-only, and delete and save
                                            // are locked whatever the returned rights say.
                                            if (GroupID.ToUpper() != "SA" && SYS_RStatus > 0)
                                            {
                                                i.CustomReadOnly = 1;

                                                myConfigure.Form.CustomDELETEReadOnly = 1;
                                                myConfigure.Form.CustomSAVEReadOnly = 1;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            Error.Add(e, "LoadRights");
                        }
                    }

                    sqlCon.Close();
                }
            }

            // Buttony
            if (SQLGetButtonRight != "")
            {
                using (SqlConnection sqlCon = new SqlConnection(Bramero.Base.Configuration.Configure.ConnectionStringMSSQL))
                {
                    sqlCon.Open();

                    LocalHelper.UpdateSPID(sqlCon, UserID);

                    using (SqlCommand sqlCmd = new SqlCommand(SQLGetButtonRight, sqlCon))
                    {
                        sqlCmd.CommandTimeout = sqlCon.ConnectionTimeout;
                        sqlCmd.CommandType = CommandType.Text;
                        sqlCmd.Parameters.AddRange(CreateParameters(eArrSource.ToLoad).ToArray());

                        if (myConfigure.InDebug) Tracer.Add(sqlCmd, "LoadRights2");

                        try
                        {
                            // The six flags are reset before the reader runs. A query with no row
                            // leaves all of them at -1, and a parse error leaves -1 in the flags
                            // not yet parsed.
                            myConfigure.Form.CustomNEWReadOnly = -1;
                            myConfigure.Form.CustomNEWVisible = -1;
                            myConfigure.Form.CustomDELETEReadOnly = -1;
                            myConfigure.Form.CustomDELETEVisible = -1;

                            myConfigure.Form.CustomSAVEReadOnly = -1;
                            myConfigure.Form.CustomSAVEVisible = -1;

                            using (SqlDataReader sqlDR = sqlCmd.ExecuteReader())
                            {
                                if (sqlDR.Read())
                                {
                                    try
                                    {
                                        myConfigure.Form.CustomNEWReadOnly = int.Parse(sqlDR["READONLY_NEW"].ToString());
                                        myConfigure.Form.CustomNEWVisible = int.Parse(sqlDR["VISIBLE_NEW"].ToString());
                                        myConfigure.Form.CustomDELETEReadOnly = int.Parse(sqlDR["READONLY_DELETE"].ToString());
                                        myConfigure.Form.CustomDELETEVisible = int.Parse(sqlDR["VISIBLE_DELETE"].ToString());
                                        myConfigure.Form.CustomSAVEReadOnly = int.Parse(sqlDR["READONLY_SAVE"].ToString());
                                        myConfigure.Form.CustomSAVEVisible = int.Parse(sqlDR["VISIBLE_SAVE"].ToString());
                                        
                                    }
                                    catch { }
                                }

                                // The status lock is applied again after the reset. This happens
                                // even when the query returns no row.
                                if (GroupID.ToUpper() != "SA" && SYS_RStatus > 0)
                                {
                                    myConfigure.Form.CustomDELETEReadOnly = 1;
                                    myConfigure.Form.CustomSAVEReadOnly = 1;
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            Error.Add(e, "LoadRights");
                        }
                    }

                    sqlCon.Close();
                }
            }
        }

        /// <summary>
        /// Returns one item for each column pair in the first row of the tab rights query. The
        /// array is empty when no tab query was built, when the query returns no row, or when it
        /// fails before the first pair is complete.
        /// </summary>
        public Shareds.sRightItem[] LoadRightsTab(string TabGroup)
        {
            List<Shareds.sRightItem> rr = new List<Shareds.sRightItem>();

            if (SQLGetTabRight != "")
            {
                using (SqlConnection sqlCon = new SqlConnection(Bramero.Base.Configuration.Configure.ConnectionStringMSSQL))
                {
                    sqlCon.Open();

                    LocalHelper.UpdateSPID(sqlCon, UserID);

                    using (SqlCommand sqlCmd = new SqlCommand(SQLGetTabRight, sqlCon))
                    {
                        sqlCmd.CommandTimeout = sqlCon.ConnectionTimeout;
                        sqlCmd.CommandType = CommandType.Text;
                        sqlCmd.Parameters.AddRange(CreateParameters(eArrSource.ToLoad).ToArray());

                        if (myConfigure.InDebug) Tracer.Add(sqlCmd, "LoadRightsTab");

                        try
                        {
                            Shareds.sRightItem rri = new Shareds.sRightItem();

                            using (SqlDataReader sqlDR = sqlCmd.ExecuteReader())
                            {
                                if (sqlDR.Read())
                                {
                                    bool IsV = false;
                                    string ColName = "";

                                    // Columns are taken in pairs by position. The first column of
                                    // a pair gives ControlID, from its name after the
                                    // eight-character "VISIBLE_" prefix, and the Visible flag. The
                                    // second gives ReadOnly and adds the item. VISIBLE_Tab1 = 1
                                    // and READONLY_Tab1 = 0 give ControlID "Tab1", Visible 1,
                                    // ReadOnly 0. The second column's name is not checked, and a
                                    // lone last column is never added.
                                    for (int i = 0; i < sqlDR.FieldCount; i++)
                                    {
                                        ColName = sqlDR.GetName(i);
                                        IsV = !IsV;

                                        if (IsV)
                                        {
                                            rri = new Shareds.sRightItem();
                                            rri.ControlID  = ColName.Substring(8); // Konec slova VISIBLE_
                                            rri.Visible = int.Parse(sqlDR[i].ToString());
                                        }
                                        else
                                        {
                                            rri.ReadOnly = int.Parse(sqlDR[i].ToString());
                                            rr.Add(rri);
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // Items added before the exception stay in the returned array.
                            Error.Add(e, "LoadRightsTab");
                        }
                    }

                    sqlCon.Close();
                }
            }

            return rr.ToArray();
        }

        /// <summary>
        /// Copies link values into the controls and quick parameters into the key fields, then
        /// reads one row by key into every DB field's Value and ValueOrg. When no row comes back,
        /// the fields stay cleared and IsRow stays false.
        /// </summary>
        public void Load()
        {
            foreach (Configure.sQueryStringField i in myConfigure.QueryStringFields)
            {
                foreach (dtVS_FormFields ii in myConfigure.Controls)
                {
                    if (ii.F_FieldID == i.OFieldName)
                    {
                        ii.Value = i.Value;
                        break;
                    }
                }
            }

            // Quick parameters run after the query-string values, so a QueryParam key equal to a
            // key column's F_FieldName (exact case) overrides that key's link value.
            foreach (DictionaryEntry i in myConfigure.QuickParam)
            {
                for (int ii = 0; ii < myConfigure.PK.Count; ii++)
                {
                    try
                    {
                        if (myConfigure.PK[ii].F_FieldName == i.Key.ToString())
                        {
                            myConfigure.PK[ii].Value = i.Value;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            if (SQLSelect != "")
            {
                using (SqlConnection sqlCon = new SqlConnection(Bramero.Base.Configuration.Configure.ConnectionStringMSSQL))
                {
                    sqlCon.Open();

                    LocalHelper.UpdateSPID(sqlCon, UserID);

                    using (SqlCommand sqlCmd = new SqlCommand(SQLSelect, sqlCon))
                    {
                        sqlCmd.CommandTimeout = sqlCon.ConnectionTimeout;
                        sqlCmd.CommandType = CommandType.Text;
                        // Only the key fields are sent, with their original values and the extra
                        // parameter groups.
                        sqlCmd.Parameters.AddRange(CreateParameters(eArrSource.PK).ToArray());

                        if (myConfigure.InDebug) Tracer.Add(sqlCmd, "Load");

                        // Clear runs after the parameters are built. The key values are already
                        // copied into the parameters before the DB controls are set to null.
                        Clear();

                        try
                        {
                            using (SqlDataReader sqlDR = sqlCmd.ExecuteReader())
                            {
                                if (sqlDR.Read())
                                {
                                    IsRow = true;

                                    foreach (dtVS_FormFields i in myConfigure.Fields)
                                    {
                                        if (i.IsDBField)
                                        {
                                            i.Value = sqlDR[i.F_FieldName];
                                            // ValueOrg keeps the loaded value, so Save can send it
                                            // as the original next to the edited Value.
                                            i.ValueOrg = sqlDR[i.F_FieldName];
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            Error.Add(e, "Load");
                        }
                    }

                    sqlCon.Close();
                }
            }
        }

        /// <summary>
        /// When F_ShowGrid is set, fills Dataset table "List" from the grid query. Before that it
        /// splices in, in this order, the DataSpy output condition, the quick filter, LinkWhere and
        /// the filter fields, and then adds the paging values. In paging mode it also sets
        /// TotalRows. All of this is done on local copies, so SQLSelectGrid and SQLSelectGridCount
        /// keep their markers and placeholders for the next call.
        /// </summary>
        public void LoadGridTable()
        {
            if (myConfigure.Form == null) return;

            // The grid takes its link values from QueryStringGrids, not QueryStringFields. Quick
            // parameters go to every grid column with an exactly matching F_FieldName.
            foreach (Configure.sQueryStringField i in myConfigure.QueryStringGrids)
            {
                foreach (dtVS_FormFields ii in myConfigure.Controls)
                {
                    if (ii.F_FieldID == i.OFieldName)
                    {
                        ii.Value = i.Value;
                        break;
                    }
                }
            }

            foreach (DictionaryEntry i in myConfigure.QuickParam)
            {
                foreach (dtVS_FormFields ii in myConfigure.GridColumns)
                {
                    if (ii.F_FieldName == i.Key.ToString())
                    {
                        ii.Value = i.Value;
                    }
                }
            }

            if (myConfigure.Form.F_ShowGrid)
            {
                #region Data

                DataTable dt = Dataset.Tables["List"];

                if (dt != null)
                {
                    // The old table is dropped before the new fill, so paging or a changed filter
                    // does not merge new rows into old ones.
                    Dataset.Tables.Remove("List");
                }

                if (SQLSelectGrid != "")
                {
                    // Grid column values are sent without original values. The system,
                    // query-string, registered and filter parameters are still added.
                    List<SqlParameter> pp = CreateParameters(eArrSource.GridColumns, false);
                    string sql = SQLSelectGrid;
                    string sqlc = SQLSelectGridCount;
                    
                    // Pøekopírování Output-Whera do selectu Obsah mùe být pøedefinován v historii
                    if (DataspyKey != "")
                    {
                        // The DataSpy record is read again on every call. Its F_OutputWhere goes
                        // into both the list query and the count query.
                        Data.dtVS_DataSpy ds = Data.dtVS_DataSpy.DB_GetByID(DataspyKey);
                        if (ds != null)
                        {
                            if (ds.F_OutputWhere != "")
                            {
                                Regex regEx = new Regex(@"[wW][hH][eE][rR][eE]\s{1,}[1]\s{0,}[=]\s{0,}[1]");
                                sql = regEx.Replace(sql, @"WHERE 1 = 1 AND " + ds.F_OutputWhere);
                                sqlc = regEx.Replace(sqlc, @"WHERE 1 = 1 AND " + ds.F_OutputWhere);
                            }
                        }
                    }

                    // Pøidání curentu filtru
                    if (CurrentFilter.FieldName != "")
                    {
                        // Builds one condition on CurrentFilter.FieldName, bound to @PARAM. A DTX
                        // field is compared as CONVERT(NVARCHAR(10), column, 121), which is the
                        // yyyy-mm-dd part of the date as text, so FieldValue must use that form.
                        // LIKE cases add % wildcards. For the value "ab", Type 1 binds "ab%",
                        // Types 2 and 3 bind "%ab%", and Type 4 binds "%ab".
                        string sqlfilter = "";
                        string filtervalue = "";
                        SqlParameter pValue = null;
                        pValue = new SqlParameter();
                        pValue.ParameterName = "@PARAM";

                        switch (CurrentFilter.Type)
                        {
                            case 0: // Equal =
                                // getField looks up by F_FieldID, so the filter's FieldName has to
                                // be both a field ID and a column name in the query.
                                dtVS_FormFields.eControlType c = getField(CurrentFilter.FieldName).F_ControlType_;
                                if (c == dtVS_FormFields.eControlType.DTX)
                                {
                                    sqlfilter = "CONVERT(NVARCHAR(10)," + CurrentFilter.FieldName + ",121) = @PARAM ";
                                    filtervalue = CurrentFilter.FieldValue;
                                }
                                else
                                {
                                    sqlfilter = CurrentFilter.FieldName + " = @PARAM ";
                                    filtervalue = CurrentFilter.FieldValue;
                                }
                                break;
                            case 1: // Starts with
                                dtVS_FormFields.eControlType ci = getField(CurrentFilter.FieldName).F_ControlType_;
                                if (ci == dtVS_FormFields.eControlType.DTX)
                                {
                                    sqlfilter = "CONVERT(NVARCHAR(10)," + CurrentFilter.FieldName + ",121) LIKE @PARAM ";
                                    filtervalue = CurrentFilter.FieldValue + "%";
                                }
                                else
                                {
                                    sqlfilter = CurrentFilter.FieldName + " LIKE @PARAM ";
                                    filtervalue = CurrentFilter.FieldValue + "%";
                                }
                                break;
                            case 2: // Contains
                                dtVS_FormFields.eControlType cco = getField(CurrentFilter.FieldName).F_ControlType_;
                                if (cco == dtVS_FormFields.eControlType.DTX)
                                {
                                    sqlfilter = "CONVERT(NVARCHAR(10)," + CurrentFilter.FieldName + ",121) LIKE @PARAM ";
                                    filtervalue = @"%" + CurrentFilter.FieldValue + "%";
                                }
                                else
                                {
                                    sqlfilter = CurrentFilter.FieldName + " LIKE @PARAM ";
                                    filtervalue = @"%" + CurrentFilter.FieldValue + "%";
                                }
                                break;
                            case 3: // Does not contains
                                dtVS_FormFields.eControlType ccoo = getField(CurrentFilter.FieldName).F_ControlType_;
                                if (ccoo == dtVS_FormFields.eControlType.DTX)
                                {
                                    sqlfilter = "CONVERT(NVARCHAR(10)," + CurrentFilter.FieldName + ",121) NOT LIKE @PARAM ";
                                    filtervalue = @"%" + CurrentFilter.FieldValue + "%";
                                }
                                else
                                {
                                    sqlfilter = CurrentFilter.FieldName + " NOT LIKE @PARAM ";
                                    filtervalue = @"%" + CurrentFilter.FieldValue + "%";
                                }
                                break;
                            case 4: // Ends with
                                dtVS_FormFields.eControlType cc = getField(CurrentFilter.FieldName).F_ControlType_;
                                if (cc == dtVS_FormFields.eControlType.DTX)
                                {
                                    sqlfilter = "CONVERT(NVARCHAR(10)," + CurrentFilter.FieldName + ",121) LIKE @PARAM ";
                                    filtervalue = "%" + CurrentFilter.FieldValue;
                                }
                                else
                                {
                                    sqlfilter = CurrentFilter.FieldName + " LIKE @PARAM ";
                                    filtervalue = "%" + CurrentFilter.FieldValue;
                                }
                                break;
                            case 5: // Greater
                                dtVS_FormFields.eControlType cco2 = getField(CurrentFilter.FieldName).F_ControlType_;
                                if (cco2 == dtVS_FormFields.eControlType.DTX)
                                {
                                    sqlfilter = "CONVERT(NVARCHAR(10)," + CurrentFilter.FieldName + ",121) > @PARAM ";
                                    filtervalue = CurrentFilter.FieldValue;
                                }
                                else
                                {
                                    sqlfilter = CurrentFilter.FieldName + " > @PARAM ";
                                    filtervalue = CurrentFilter.FieldValue;
                                }
                                break;
                            case 6: // Less
                                dtVS_FormFields.eControlType cco3 = getField(CurrentFilter.FieldName).F_ControlType_;
                                if (cco3 == dtVS_FormFields.eControlType.DTX)
                                {
                                    sqlfilter = "CONVERT(NVARCHAR(10)," + CurrentFilter.FieldName + ",121) < @PARAM ";
                                    filtervalue = CurrentFilter.FieldValue;
                                }
                                else
                                {
                                    sqlfilter = CurrentFilter.FieldName + " < @PARAM ";
                                    filtervalue = CurrentFilter.FieldValue;
                                }
                                break;

                            // An unknown Type adds no condition, but @PARAM is still sent with an
                            // empty value.
                            default:
                                sqlfilter = string.Empty;
                                break;
                        }

                        pValue.Value = filtervalue;

                        if (sqlfilter != "")
                        {
                            Regex regEx = new Regex(@"[wW][hH][eE][rR][eE]\s{1,}[1]\s{0,}[=]\s{0,}[1]");
                            sql = regEx.Replace(sql, @"WHERE 1 = 1 AND " + sqlfilter);
                            sqlc = regEx.Replace(sqlc, @"WHERE 1 = 1 AND " + sqlfilter);
                        }
                        pp.Add(pValue);
                    }

                    // Pøidání Linkovaného sloupce pokud ho browser dodá pokud ne což je defaultní sloupec browse tohle zÛstane prázné
                    if (LinkWhere != "")
                    {
                        Regex regEx = new Regex(@"[wW][hH][eE][rR][eE]\s{1,}[1]\s{0,}[=]\s{0,}[1]");
                        sql = regEx.Replace(sql, @"WHERE 1 = 1 AND " + LinkWhere);
                        sqlc = regEx.Replace(sqlc, @"WHERE 1 = 1 AND " + LinkWhere);
                    }

                    // Each filter field that has a value adds " AND " plus its F_FieldName, used
                    // as a format string in which {0} becomes "@FF_" + F_FieldID. F_FieldName
                    // "[Qty] > {0}" with F_FieldID "12" adds " AND [Qty] > @FF_12".
                    if (myConfigure.Filters.Count > 0)
                    {
                        string myFilter = "";

                        foreach (dtVS_FormFields i in myConfigure.Filters)
                        {
                            if (i.F_FieldName.Length > 0 && i.Value != null)
                            {
                                myFilter += " AND " + string.Format(i.F_FieldName, "@FF_" + i.F_FieldID);
                            }
                        }

                        // No extra AND is written here because each filter piece already starts
                        // with one. With no filter values, myFilter is empty and the marker is
                        // rewritten unchanged.
                        Regex regEx = new Regex(@"[wW][hH][eE][rR][eE]\s{1,}[1]\s{0,}[=]\s{0,}[1]");
                        sql = regEx.Replace(sql, @"WHERE 1 = 1 " + myFilter + " ");
                        sqlc = regEx.Replace(sqlc, @"WHERE 1 = 1 " + myFilter + " ");
                    }

                    // Paging
                    SqlParameter pTotalRows = null;
                    if (Bramero.Base.Configuration.Configure.AllowSQLPaging && myConfigure.Form.F_AllowPagging)
                    {
                        string soustava = "";
                        int paramFrom = 0;
                        int paramTo = 0;

                        // A page size of 0 falls back to 50. CurrentPage 2 with size 50 gives rows
                        // 101 to 150.
                        paramFrom = CurrentPage * (myConfigure.Form.F_PageSize == 0 ? 50 : myConfigure.Form.F_PageSize) + 1;
                        paramTo = (CurrentPage + 1) * (myConfigure.Form.F_PageSize == 0 ? 50 : myConfigure.Form.F_PageSize);
                        // The ORDER BY list is OrderBy when set. Otherwise it is F_CustOrder, then
                        // the key list ("ID;Line;" becomes "ID,Line"), and finally the first
                        // field's name.
                        soustava = (OrderBy == "" ? (myConfigure.Form.F_CustOrder.Length > 0 ? myConfigure.Form.F_CustOrder : (PKLists.Length > 0 ? PKLists.Substring(0, PKLists.Length - 1).Replace(';', ',') : myConfigure.Fields[0].F_FieldName)) : OrderBy);

                        // A custom paged select contains {1} and {2}, so the row range is written
                        // into the text. The generated paged select has only {0} and reads
                        // @_PAGEFROM and @_PAGETO. Both parameters are added in either case.
                        if (sql.IndexOf(@"{1}") > 0)
                        {
                            sql = string.Format(sql, soustava, paramFrom, paramTo);
                        }
                        else
                        {
                            sql = string.Format(sql, soustava);
                        }

                        AddToParameter(ref pp, new SqlParameter(@"@_PAGEFROM", paramFrom));
                        AddToParameter(ref pp, new SqlParameter(@"@_PAGETO", paramTo));

                        // @_ROWCOUNT is sent as InputOutput without an input value. A query that
                        // assigns it gives the total without running the count query.
                        pTotalRows = new SqlParameter();
                        pTotalRows.ParameterName = @"@_ROWCOUNT";
                        pTotalRows.Direction = ParameterDirection.InputOutput;
                        pTotalRows.DbType = DbType.Int64;

                        AddToParameter(ref pp, pTotalRows);
                    }

                    if (myConfigure.InDebug) Tracer.Add(pp.ToArray(), sql, "LoadList");

                    try
                    {
                        SqlHelper.FillDataset(Bramero.Base.Configuration.Configure.ConnectionStringMSSQL, CommandType.Text, sql, Dataset, new string[] { "List" }, pp.ToArray());

                        if (Bramero.Base.Configuration.Configure.AllowSQLPaging && myConfigure.Form.F_AllowPagging)
                        {
                            if (myConfigure.InDebug) Tracer.Add(pp.ToArray(), sqlc, "LoadListTotal");

                            // TotalRows comes from @_ROWCOUNT when the query set it. Otherwise the
                            // count query runs with the same parameter list.
                            if (pTotalRows != null && pTotalRows.Value != System.DBNull.Value && pTotalRows.Value != null)
                            {
                                TotalRows = int.Parse(pTotalRows.Value.ToString());
                            }
                            else
                            {
                                TotalRows = int.Parse(SqlHelper.ExecuteScalar(Bramero.Base.Configuration.Configure.ConnectionStringMSSQL, CommandType.Text, sqlc, pp.ToArray()).ToString());
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Error.Add(e, "LoadList");
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// Same steps as LoadGridTable, but on the tree query and gated by F_ShowTree. It fills
        /// table "Tree", has no count query, no filter-field splice and no TotalRows, and builds
        /// its parameters from no field list.
        /// </summary>
        public void LoadTreeTable()
        {
            if (myConfigure.Form == null) return;

            foreach (Configure.sQueryStringField i in myConfigure.QueryStringGrids)
            {
                foreach (dtVS_FormFields ii in myConfigure.Controls)
                {
                    if (ii.F_FieldID == i.OFieldName)
                    {
                        ii.Value = i.Value;
                        break;
                    }
                }
            }

            foreach (DictionaryEntry i in myConfigure.QuickParam)
            {
                foreach (dtVS_FormFields ii in myConfigure.GridColumns)
                {
                    if (ii.F_FieldName == i.Key.ToString())
                    {
                        ii.Value = i.Value;
                    }
                }
            }

            if (myConfigure.Form.F_ShowTree)
            {
                #region Data

                DataTable dt = Dataset.Tables["Tree"];

                if (dt != null)
                {
                    Dataset.Tables.Remove("Tree");
                }

                if (SQLSelectTree != "")
                {
                    // eArrSource.None selects no fields, so only the system, query-string,
                    // registered and filter parameters are sent.
                    List<SqlParameter> pp = CreateParameters(eArrSource.None);
                    string sql = SQLSelectTree;

                    // Pøekopírování Output-Whera do selectu Obsah mùe být pøedefinován v historii
                    if (DataspyKey != "")
                    {
                        Data.dtVS_DataSpy ds = Data.dtVS_DataSpy.DB_GetByID(DataspyKey);
                        if (ds != null)
                        {
                            if (ds.F_OutputWhere != "")
                            {
                                Regex regEx = new Regex(@"[wW][hH][eE][rR][eE]\s{1,}[1]\s{0,}[=]\s{0,}[1]");
                                sql = regEx.Replace(sql, @"WHERE 1 = 1 AND " + ds.F_OutputWhere);
                            }
                        }
                    }

                    // Pøidání curentu filtru
                    if (CurrentFilter.FieldName != "")
                    {
                        string sqlfilter = "";
                        string filtervalue = "";
                        SqlParameter pValue = null;
                        pValue = new SqlParameter();
                        pValue.ParameterName = "@PARAM";

                        switch (CurrentFilter.Type)
                        {
                            case 0: // Equal =
                                dtVS_FormFields.eControlType c = getField(CurrentFilter.FieldName).F_ControlType_;
                                if (c == dtVS_FormFields.eControlType.DTX)
                                {
                                    sqlfilter = "CONVERT(NVARCHAR(10)," + CurrentFilter.FieldName + ",121) = @PARAM ";
                                    filtervalue = CurrentFilter.FieldValue;
                                }
                                else
                                {
                                    sqlfilter = CurrentFilter.FieldName + " = @PARAM ";
                                    filtervalue = CurrentFilter.FieldValue;
                                }
                                break;
                            case 1: // Starts with
                                dtVS_FormFields.eControlType ci = getField(CurrentFilter.FieldName).F_ControlType_;
                                if (ci == dtVS_FormFields.eControlType.DTX)
                                {
                                    sqlfilter = "CONVERT(NVARCHAR(10)," + CurrentFilter.FieldName + ",121) LIKE @PARAM ";
                                    filtervalue = CurrentFilter.FieldValue + "%";
                                }
                                else
                                {
                                    sqlfilter = CurrentFilter.FieldName + " LIKE @PARAM ";
                                    filtervalue = CurrentFilter.FieldValue + "%";
                                }
                                break;
                            case 2: // Contains
                                dtVS_FormFields.eControlType cco = getField(CurrentFilter.FieldName).F_ControlType_;
                                if (cco == dtVS_FormFields.eControlType.DTX)
                                {
                                    sqlfilter = "CONVERT(NVARCHAR(10)," + CurrentFilter.FieldName + ",121) LIKE @PARAM ";
                                    filtervalue = @"%" + CurrentFilter.FieldValue + "%";
                                }
                                else
                                {
                                    sqlfilter = CurrentFilter.FieldName + " LIKE @PARAM ";
                                    filtervalue = @"%" + CurrentFilter.FieldValue + "%";
                                }
                                break;
                            case 3: // Does not contains
                                dtVS_FormFields.eControlType ccoo = getField(CurrentFilter.FieldName).F_ControlType_;
                                if (ccoo == dtVS_FormFields.eControlType.DTX)
                                {
                                    sqlfilter = "CONVERT(NVARCHAR(10)," + CurrentFilter.FieldName + ",121) NOT LIKE @PARAM ";
                                    filtervalue = @"%" + CurrentFilter.FieldValue + "%";
                                }
                                else
                                {
                                    sqlfilter = CurrentFilter.FieldName + " NOT LIKE @PARAM ";
                                    filtervalue = @"%" + CurrentFilter.FieldValue + "%";
                                }
                                break;
                            case 4: // Ends with
                                dtVS_FormFields.eControlType cc = getField(CurrentFilter.FieldName).F_ControlType_;
                                if (cc == dtVS_FormFields.eControlType.DTX)
                                {
                                    sqlfilter = "CONVERT(NVARCHAR(10)," + CurrentFilter.FieldName + ",121) LIKE @PARAM ";
                                    filtervalue = "%" + CurrentFilter.FieldValue;
                                }
                                else
                                {
                                    sqlfilter = CurrentFilter.FieldName + " LIKE @PARAM ";
                                    filtervalue = "%" + CurrentFilter.FieldValue;
                                }
                                break;
                            case 5: // Greater
                                dtVS_FormFields.eControlType cco2 = getField(CurrentFilter.FieldName).F_ControlType_;
                                if (cco2 == dtVS_FormFields.eControlType.DTX)
                                {
                                    sqlfilter = "CONVERT(NVARCHAR(10)," + CurrentFilter.FieldName + ",121) > @PARAM ";
                                    filtervalue = CurrentFilter.FieldValue;
                                }
                                else
                                {
                                    sqlfilter = CurrentFilter.FieldName + " > @PARAM ";
                                    filtervalue = CurrentFilter.FieldValue;
                                }
                                break;
                            case 6: // Less
                                dtVS_FormFields.eControlType cco3 = getField(CurrentFilter.FieldName).F_ControlType_;
                                if (cco3 == dtVS_FormFields.eControlType.DTX)
                                {
                                    sqlfilter = "CONVERT(NVARCHAR(10)," + CurrentFilter.FieldName + ",121) < @PARAM ";
                                    filtervalue = CurrentFilter.FieldValue;
                                }
                                else
                                {
                                    sqlfilter = CurrentFilter.FieldName + " < @PARAM ";
                                    filtervalue = CurrentFilter.FieldValue;
                                }
                                break;

                            default:
                                sqlfilter = string.Empty;
                                break;
                        }

                        pValue.Value = filtervalue;

                        if (sqlfilter != "")
                        {
                            Regex regEx = new Regex(@"[wW][hH][eE][rR][eE]\s{1,}[1]\s{0,}[=]\s{0,}[1]");
                            sql = regEx.Replace(sql, @"WHERE 1 = 1 AND " + sqlfilter);
                        }
                        AddToParameter(ref pp, pValue);
                    }

                    // Pøidání Linkovaného sloupce pokud ho browser dodá pokud ne což je defaultní sloupec browse tohle zÛstane prázné
                    if (LinkWhere != "")
                    {
                        Regex regEx = new Regex(@"[wW][hH][eE][rR][eE]\s{1,}[1]\s{0,}[=]\s{0,}[1]");
                        sql = regEx.Replace(sql, @"WHERE 1 = 1 AND " + LinkWhere);
                    }

                    // Paging
                    if (Bramero.Base.Configuration.Configure.AllowSQLPaging && myConfigure.Form.F_AllowPagging)
                    {
                        // Here the row range uses F_PageSize as it stands. The ORDER BY fallback
                        // tries the key list before F_CustOrder, which is the reverse of
                        // LoadGridTable's order. string.Format fills {0}, and also {1} and {2}
                        // when the text has them.
                        int paramFrom = CurrentPage * myConfigure.Form.F_PageSize + 1, paramTo = (CurrentPage + 1) * myConfigure.Form.F_PageSize;
                        sql = string.Format(sql, (OrderBy == "" ? (PKLists.Length > 0 ? PKLists.Substring(0, PKLists.Length - 1).Replace(';', ',') : (myConfigure.Form.F_CustOrder.Length > 0 ? myConfigure.Form.F_CustOrder : myConfigure.Fields[0].F_FieldName)) : OrderBy), paramFrom, paramTo);
                        AddToParameter(ref pp, new SqlParameter(@"@_PAGEFROM", paramFrom));
                        AddToParameter(ref pp, new SqlParameter(@"@_PAGETO", paramTo));
                    }

                    if (myConfigure.InDebug) Tracer.Add(pp.ToArray(), sql, "LoadTree");

                    try
                    {
                        SqlHelper.FillDataset(Bramero.Base.Configuration.Configure.ConnectionStringMSSQL, CommandType.Text, sql, Dataset, new string[] { "Tree" }, pp.ToArray());
                    }
                    catch (Exception e)
                    {
                        Error.Add(e, "LoadTree");
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// Same steps as LoadTreeTable, but gated by F_ShowTLine. It reads the grid query with grid
        /// column parameters and fills table "TLine".
        /// </summary>
        public void LoadTLTable()
        {
            if (myConfigure.Form == null) return;

            foreach (Configure.sQueryStringField i in myConfigure.QueryStringGrids)
            {
                foreach (dtVS_FormFields ii in myConfigure.Controls)
                {
                    if (ii.F_FieldID == i.OFieldName)
                    {
                        ii.Value = i.Value;
                        break;
                    }
                }
            }

            foreach (DictionaryEntry i in myConfigure.QuickParam)
            {
                foreach (dtVS_FormFields ii in myConfigure.GridColumns)
                {
                    if (ii.F_FieldName == i.Key.ToString())
                    {
                        ii.Value = i.Value;
                    }
                }
            }

            if (myConfigure.Form.F_ShowTLine)
            {
                #region Data

                DataTable dt = Dataset.Tables["TLine"];

                if (dt != null)
                {
                    Dataset.Tables.Remove("TLine");
                }

                if (SQLSelectGrid != "")
                {
                    // Grid column values are sent without original values, as in LoadGridTable.
                    List<SqlParameter> pp = CreateParameters(eArrSource.GridColumns, false);
                    string sql = SQLSelectGrid;

                    // Pøekopírování Output-Whera do selectu Obsah mùe být pøedefinován v historii
                    if (DataspyKey != "")
                    {
                        Data.dtVS_DataSpy ds = Data.dtVS_DataSpy.DB_GetByID(DataspyKey);
                        if (ds != null)
                        {
                            if (ds.F_OutputWhere != "")
                            {
                                Regex regEx = new Regex(@"[wW][hH][eE][rR][eE]\s{1,}[1]\s{0,}[=]\s{0,}[1]");
                                sql = regEx.Replace(sql, @"WHERE 1 = 1 AND " + ds.F_OutputWhere);
                            }
                        }
                    }

                    // Pøidání curentu filtru
                    if (CurrentFilter.FieldName != "")
                    {
                        string sqlfilter = "";
                        string filtervalue = "";
                        SqlParameter pValue = null;
                        pValue = new SqlParameter();
                        pValue.ParameterName = "@PARAM";

                        switch (CurrentFilter.Type)
                        {
                            case 0: // Equal =
                                dtVS_FormFields.eControlType c = getField(CurrentFilter.FieldName).F_ControlType_;
                                if (c == dtVS_FormFields.eControlType.DTX)
                                {
                                    sqlfilter = "CONVERT(NVARCHAR(10)," + CurrentFilter.FieldName + ",121) = @PARAM ";
                                    filtervalue = CurrentFilter.FieldValue;
                                }
                                else
                                {
                                    sqlfilter = CurrentFilter.FieldName + " = @PARAM ";
                                    filtervalue = CurrentFilter.FieldValue;
                                }
                                break;
                            case 1: // Starts with
                                dtVS_FormFields.eControlType ci = getField(CurrentFilter.FieldName).F_ControlType_;
                                if (ci == dtVS_FormFields.eControlType.DTX)
                                {
                                    sqlfilter = "CONVERT(NVARCHAR(10)," + CurrentFilter.FieldName + ",121) LIKE @PARAM ";
                                    filtervalue = CurrentFilter.FieldValue + "%";
                                }
                                else
                                {
                                    sqlfilter = CurrentFilter.FieldName + " LIKE @PARAM ";
                                    filtervalue = CurrentFilter.FieldValue + "%";
                                }
                                break;
                            case 2: // Contains
                                dtVS_FormFields.eControlType cco = getField(CurrentFilter.FieldName).F_ControlType_;
                                if (cco == dtVS_FormFields.eControlType.DTX)
                                {
                                    sqlfilter = "CONVERT(NVARCHAR(10)," + CurrentFilter.FieldName + ",121) LIKE @PARAM ";
                                    filtervalue = @"%" + CurrentFilter.FieldValue + "%";
                                }
                                else
                                {
                                    sqlfilter = CurrentFilter.FieldName + " LIKE @PARAM ";
                                    filtervalue = @"%" + CurrentFilter.FieldValue + "%";
                                }
                                break;
                            case 3: // Does not contains
                                dtVS_FormFields.eControlType ccoo = getField(CurrentFilter.FieldName).F_ControlType_;
                                if (ccoo == dtVS_FormFields.eControlType.DTX)
                                {
                                    sqlfilter = "CONVERT(NVARCHAR(10)," + CurrentFilter.FieldName + ",121) NOT LIKE @PARAM ";
                                    filtervalue = @"%" + CurrentFilter.FieldValue + "%";
                                }
                                else
                                {
                                    sqlfilter = CurrentFilter.FieldName + " NOT LIKE @PARAM ";
                                    filtervalue = @"%" + CurrentFilter.FieldValue + "%";
                                }
                                break;
                            case 4: // Ends with
                                dtVS_FormFields.eControlType cc = getField(CurrentFilter.FieldName).F_ControlType_;
                                if (cc == dtVS_FormFields.eControlType.DTX)
                                {
                                    sqlfilter = "CONVERT(NVARCHAR(10)," + CurrentFilter.FieldName + ",121) LIKE @PARAM ";
                                    filtervalue = "%" + CurrentFilter.FieldValue;
                                }
                                else
                                {
                                    sqlfilter = CurrentFilter.FieldName + " LIKE @PARAM ";
                                    filtervalue = "%" + CurrentFilter.FieldValue;
                                }
                                break;
                            case 5: // Greater
                                dtVS_FormFields.eControlType cco2 = getField(CurrentFilter.FieldName).F_ControlType_;
                                if (cco2 == dtVS_FormFields.eControlType.DTX)
                                {
                                    sqlfilter = "CONVERT(NVARCHAR(10)," + CurrentFilter.FieldName + ",121) > @PARAM ";
                                    filtervalue = CurrentFilter.FieldValue;
                                }
                                else
                                {
                                    sqlfilter = CurrentFilter.FieldName + " > @PARAM ";
                                    filtervalue = CurrentFilter.FieldValue;
                                }
                                break;
                            case 6: // Less
                                dtVS_FormFields.eControlType cco3 = getField(CurrentFilter.FieldName).F_ControlType_;
                                if (cco3 == dtVS_FormFields.eControlType.DTX)
                                {
                                    sqlfilter = "CONVERT(NVARCHAR(10)," + CurrentFilter.FieldName + ",121) < @PARAM ";
                                    filtervalue = CurrentFilter.FieldValue;
                                }
                                else
                                {
                                    sqlfilter = CurrentFilter.FieldName + " < @PARAM ";
                                    filtervalue = CurrentFilter.FieldValue;
                                }
                                break;

                            default:
                                sqlfilter = string.Empty;
                                break;
                        }

                        pValue.Value = filtervalue;

                        if (sqlfilter != "")
                        {
                            Regex regEx = new Regex(@"[wW][hH][eE][rR][eE]\s{1,}[1]\s{0,}[=]\s{0,}[1]");
                            sql = regEx.Replace(sql, @"WHERE 1 = 1 AND " + sqlfilter);
                        }
                        AddToParameter(ref pp, pValue);
                    }

                    // Pøidání Linkovaného sloupce pokud ho browser dodá pokud ne což je defaultní sloupec browse tohle zÛstane prázné
                    if (LinkWhere != "")
                    {
                        Regex regEx = new Regex(@"[wW][hH][eE][rR][eE]\s{1,}[1]\s{0,}[=]\s{0,}[1]");
                        sql = regEx.Replace(sql, @"WHERE 1 = 1 AND " + LinkWhere);
                    }

                    // Paging
                    if (Bramero.Base.Configuration.Configure.AllowSQLPaging && myConfigure.Form.F_AllowPagging)
                    {
                        // The same row-range and ORDER BY rules as LoadTreeTable apply here.
                        int paramFrom = CurrentPage * myConfigure.Form.F_PageSize + 1, paramTo = (CurrentPage + 1) * myConfigure.Form.F_PageSize;
                        sql = string.Format(sql, (OrderBy == "" ? (PKLists.Length > 0 ? PKLists.Substring(0, PKLists.Length - 1).Replace(';', ',') : (myConfigure.Form.F_CustOrder.Length > 0 ? myConfigure.Form.F_CustOrder : myConfigure.Fields[0].F_FieldName)) : OrderBy), paramFrom, paramTo);
                        AddToParameter(ref pp, new SqlParameter(@"@_PAGEFROM", paramFrom));
                        AddToParameter(ref pp, new SqlParameter(@"@_PAGETO", paramTo));
                    }

                    if (myConfigure.InDebug) Tracer.Add(pp.ToArray(), sql, "LoadGrid");

                    try
                    {
                        SqlHelper.FillDataset(Bramero.Base.Configuration.Configure.ConnectionStringMSSQL, CommandType.Text, sql, Dataset, new string[] { "TLine" }, pp.ToArray());
                    }
                    catch (Exception e)
                    {
                        Error.Add(e, "LoadTLine");
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// Runs the update text with the current and original value of every field, copies
        /// InputOutput results back, and, when no error is recorded, calls obj's UpdateMaster and
        /// RegisterVariable and then reloads the row with Load. It returns false only when running
        /// the update in this call threw. With no update text, it returns true without touching the
        /// database.
        /// </summary>
        public bool Save(ISimple obj)
        {
            bool r = true;

            if (SQLUpdate != "")
            {
                using (SqlConnection sqlCon = new SqlConnection(Bramero.Base.Configuration.Configure.ConnectionStringMSSQL))
                {
                    sqlCon.Open();

                    LocalHelper.UpdateSPID(sqlCon, UserID);

                    // The updating user is set before CreateParameters runs, so its value goes
                    // into the parameters.
                    if (myConfigure.SYS_UpdUser != null)
                    {
                        myConfigure.SYS_UpdUser.Value = UserID;
                    }

                    using (SqlCommand sqlCmd = new SqlCommand(SQLUpdate, sqlCon))
                    {
                        sqlCmd.CommandTimeout = sqlCon.ConnectionTimeout;
                        sqlCmd.CommandType = CommandType.Text;
                        List<SqlParameter> pp = CreateParameters(eArrSource.Fields, true, true, true, true, true);

                        sqlCmd.Parameters.AddRange(pp.ToArray());

                        if (myConfigure.InDebug) Tracer.Add(sqlCmd, "Save");

                        try
                        {
                            sqlCmd.ExecuteNonQuery();

                            // When link values must not override defaults, the saved control
                            // values are copied back into the matching query-string fields. The
                            // Load that follows copies them into the controls again, so it reads
                            // the row by the saved values.
                            if (myConfigure.Form.F_NoOverrideDefaulByLink)
                            {
                                for (int ii = 0; ii < myConfigure.QueryStringFields.Count; ii++)
                                {
                                    foreach (dtVS_FormFields iii in myConfigure.Controls)
                                    {
                                        if (iii.F_FieldID == myConfigure.QueryStringFields[ii].OFieldName)
                                        {
                                            myConfigure.QueryStringFields[ii].Value = iii.Value?.ToString();
                                            break;
                                        }
                                    }
                                }
                            }

                            // Copies the values of InputOutput parameters back into two-way fields
                            // before the reload.
                            ReadParameters(pp.ToArray());
                        }
                        catch (Exception e)
                        {
                            Error.Add(e, "Save");
                            r = false;
                        }
                    }

                    sqlCon.Close();
                }
            }

            // Load runs after UpdateMaster and RegisterVariable. It rereads the row by the key
            // values now held in the fields.
            if (!Error.IsError)
            {
                if (obj != null)
                {
                    obj.UpdateMaster();
                    obj.RegisterVariable();
                }

                Load();
            }

            return r;
        }

        /// <summary>
        /// Delete row from database datas
        /// </summary>
        public void Delete()
        {
            // Sends all fields with their original values. Afterwards Load clears the DB fields
            // before reading, so a removed row leaves them null and IsRow false.
            if (SQLDelete != "")
            {
                using (SqlConnection sqlCon = new SqlConnection(Bramero.Base.Configuration.Configure.ConnectionStringMSSQL))
                {
                    sqlCon.Open();

                    LocalHelper.UpdateSPID(sqlCon, UserID);

                    using (SqlCommand sqlCmd = new SqlCommand(SQLDelete, sqlCon))
                    {
                        sqlCmd.CommandTimeout = sqlCon.ConnectionTimeout;
                        sqlCmd.CommandType = CommandType.Text;
                        sqlCmd.Parameters.AddRange(CreateParameters(eArrSource.Fields).ToArray());

                        if (myConfigure.InDebug) Tracer.Add(sqlCmd, "Delete");

                        try
                        {
                            sqlCmd.ExecuteNonQuery();
                        }
                        catch (Exception e)
                        {
                            Error.Add(e, "Delete");
                        }
                    }

                    sqlCon.Close();
                }
            }
            
            if (!Error.IsError)
            {
                Load();
            }
        }

        /// <summary>
        /// Vrací hodnotu jednoho prvku
        /// </summary>
        /// <param name="FieldID">Jméno pole</param>
        /// <returns></returns>
        public object getValue(string FieldID)
        {
            // Returns null while no row is loaded, even if a value was set. A missing field ID
            // throws, because getField returns null.
            if (!IsRow)
            {
                return null;
            }

            return getField(FieldID).Value;
        }

        /// <summary>
        /// Nastavuje hodnotu jednoho prvku
        /// </summary>
        /// <param name="FieldID">Jméno pole</param>
        /// <returns></returns>
        public void setValue(string FieldID, object value)
        {
            // Throws a NullReferenceException when no field has this F_FieldID, because getField
            // then returns null.
            getField(FieldID).Value = value;
        }

        public void setQuickParamValue(string FieldID, object value)
        {
            // The value is used by the next Load, LoadGridTable, LoadTreeTable or LoadTLTable when
            // its key matches a key field or grid column name.
            myConfigure.QuickParam[FieldID] = value;
        }

        /// <summary>
        /// Linear search by exact F_FieldID. It returns the first match, or null when Fields is
        /// null or nothing matches.
        /// </summary>
        public dtVS_FormFields getField(string FieldID)
        {
            if (myConfigure.Fields != null)
            {
                foreach (dtVS_FormFields i in myConfigure.Fields)
                {
                    if (i.F_FieldID == FieldID)
                    {
                        return i;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the first field that has both this row number and this panel group, or null.
        /// </summary>
        public dtVS_FormFields getFieldByNoRow(int NoRow, string PanelGroup)
        {
            if (myConfigure.Fields != null)
            {
                foreach (dtVS_FormFields i in myConfigure.Fields)
                {
                    if (i.F_NoRow == NoRow && i.F_PanelGroup == PanelGroup)
                    {
                        return i;
                    }
                }
            }

            return null;
        }

        // Pole overriding
        public Configure.sQueryStringField getOtherField(string FieldKey)
        {
            // Looks up a parameter name in the forms CreateParameters gives these variables:
            // "@RV_" plus OFieldName for registered variables, then "@QS_" plus QFieldName for
            // query-string variables. When neither matches, a new default instance is returned,
            // not null.
            foreach (Configure.sQueryStringField g in myConfigure.RegisteredVariable)
            {
                if ("@RV_" + g.OFieldName == FieldKey)
                {
                    return g;
                }
            }

            foreach (Configure.sQueryStringField j in myConfigure.QueryStringVariable)
            {
                if ("@QS_" + j.QFieldName == FieldKey)
                {
                    return j;
                }
            }

            return new Configure.sQueryStringField();
        }

        /// <summary>
        /// Vrací pole podle jména prvku - POZOR RYCHLOST
        /// </summary>
        /// <param name="FieldName"></param>
        /// <returns></returns>
        public dtVS_FormFields getField2(string FieldName)
        {
            // Compares F_FieldName after ToLower on both sides, so "Name" and "NAME" match. It
            // scans the whole list on every call.
            foreach (dtVS_FormFields i in myConfigure.Fields)
            {
                if (i.F_FieldName.ToLower() == FieldName.ToLower())
                {
                    return i;
                }
            }

            return null;
        }

        #region ControlToFieldData

        /// <summary>
        /// Creator of parameters
        /// </summary>
        /// <param name="sourefield"></param>
        /// <returns></returns>
        public List<SqlParameter> CreateParameters(eArrSource sourefield, bool orgfields, bool unbound, bool registervariable, bool qsvariable, bool systemvariable)
        {
            // Builds parameters in this order: the chosen field list, then the system values,
            // query-string variables, registered variables, and finally every named filter field.
            // orgfields adds an original-value parameter after each DB field's parameter.
            List<SqlParameter> ps = new List<SqlParameter>();
            List<dtVS_FormFields> fl;

            switch (sourefield)
            {
                case eArrSource.Fields:
                    fl = myConfigure.Fields;
                    break;
                case eArrSource.Buttons:
                    fl = myConfigure.Buttons;
                    break;
                case eArrSource.Controls:
                    fl = myConfigure.Controls;
                    break;
                case eArrSource.ToLoad:
                    fl = myConfigure.ToLoad;
                    break;
                case eArrSource.ToRead:
                    fl = myConfigure.ToRead;
                    break;
                case eArrSource.ToSave:
                    fl = myConfigure.ToSave;
                    break;
                case eArrSource.ToWrite:
                    fl = myConfigure.ToWrite;
                    break;
                case eArrSource.GridColumns:
                    fl = myConfigure.GridColumns;
                    break;
                case eArrSource.PK:
                    fl = myConfigure.PK;
                    break;
                default:
                    fl = new List<dtVS_FormFields>();
                    break;
            }

            // Z COntrolù
            for (int i = 0; i < fl.Count; i++)
            {
                // Only DB-bound entries are used. CreateParameter returns null for an empty
                // F_FieldName, and AddToParameter skips null.
                if (fl[i].IsDBField)
                {
                    AddToParameter(ref ps, CreateParameter(fl[i], AppConstans.eParamType.Field));

                    if (orgfields)
                    {
                        AddToParameter(ref ps, CreateParameter(fl[i], AppConstans.eParamType.FieldOrg));
                    }
                }
            }

            // Systémové - pøidá akci saveAction atd ... !!! nad tím se provádìjí Update atd. nasčítání vstupù a jejich rozeslání do fieldù
            if (systemvariable)
            {
                // The system parameters carry the current user, group and language.
                AddToParameter(ref ps, new SqlParameter(@"@_UserID", UserID));
                AddToParameter(ref ps, new SqlParameter(@"@_GroupID", GroupID));
                AddToParameter(ref ps, new SqlParameter(@"@_LangID", myConfigure.LangID));
            }

            if (qsvariable)
            {
                // QS_Variables
                foreach (Configure.sQueryStringField i in myConfigure.QueryStringVariable)
                {
                    AddToParameter(ref ps, new SqlParameter("@QS_" + i.QFieldName, i.Value));
                }
            }

            if (registervariable)
            {
                // RV_Variables
                foreach (Configure.sQueryStringField i in myConfigure.RegisteredVariable)
                {
                    AddToParameter(ref ps, new SqlParameter("@RV_" + i.OFieldName, i.Value));
                }
            }

            // A filter parameter is added for every filter field with a name, even one without a
            // value, in which case DBNull is sent. LoadGridTable adds conditions only for filters
            // that have values.
            foreach (dtVS_FormFields i in myConfigure.Filters)
            {
                if (i.F_FieldName.Length > 0)
                {
                    AddToParameter(ref ps, CreateParameter(i, AppConstans.eParamType.Filter));
                }
            }

            return ps;
        }

        /// <summary>
        /// Creator of parameters
        /// </summary>
        /// <param name="sourefield"></param>
        /// <returns></returns>
        public List<SqlParameter> CreateParameters(eArrSource sourefield, bool orgfields)
        {
            // Same as the full overload with the system, query-string and registered groups all
            // turned on.
            return CreateParameters(sourefield, orgfields, true, true, true, true);
        }

        /// <summary>
        /// Creator of parameters
        /// </summary>
        /// <param name="sourefield"></param>
        /// <returns></returns>
        public List<SqlParameter> CreateParameters(eArrSource sourefield)
        {
            // Same as the full overload with original values and every extra group turned on.
            return CreateParameters(sourefield, true, true, true, true, true);
        }

        /// <summary>
        /// Skips null, which CreateParameter returns for fields without a name.
        /// </summary>
        public static void AddToParameter(ref List<SqlParameter> pp, SqlParameter p)
        {
            if (p != null)
            {
                pp.Add(p);
            }
        }

        /// <summary>
        /// The name comes from AppConstans.GetVarPrefix for the parameter type. A null Value or
        /// ValueOrg is sent as DBNull. The SQL type and the direction are set only when
        /// F_DataTypeSQL_ is filled; then F_Is2Dir makes the parameter InputOutput. Without a SQL
        /// type, the parameter keeps SqlParameter's default direction.
        /// </summary>
        public static SqlParameter CreateParameter(dtVS_FormFields f, AppConstans.eParamType t)
        {
            SqlParameter p = null;

            if (f.F_FieldName != "")
            {
                p = new SqlParameter();
                p.ParameterName = AppConstans.GetVarPrefix(t, f);

                if (t == AppConstans.eParamType.FieldOrg)
                {
                    p.Value = f.ValueOrg == null ? System.DBNull.Value : f.ValueOrg;
                }
                else
                {
                    p.Value = f.Value == null ? System.DBNull.Value : f.Value;
                }

                if (f.F_DataTypeSQL_ != null && f.F_DataTypeSQL_.Length > 0)
                {
                    DbTypeParser dbParser = new DbTypeParser(f.F_DataTypeSQL_);
                    dbParser.SetParemeter(ref p);
                    dbParser = null;

                    if (f.F_Is2Dir)
                    {
                        p.Direction = ParameterDirection.InputOutput;
                    }
                    else
                    {
                        p.Direction = ParameterDirection.Input;
                    }
                }
            }

            return p;
        }

        public static SqlParameter CreateParameter(Configure.sQueryStringField RegisterField)
        {
            // The name is the register-variable prefix alone, with no field name appended.
            SqlParameter p = new SqlParameter(AppConstans.GetVarPrefix(AppConstans.eParamType.RegisterVar), RegisterField.Value);
            p.Value = RegisterField.Value;

            return p;
        }

        public static SqlParameter CreateParameter(string fieldName, Type type, AppConstans.eParamType dataType, object value)
        {
            // The name is the prefix for dataType followed by fieldName. The type is inferred from
            // the value.
            SqlParameter sqlParameter = new SqlParameter(AppConstans.GetVarPrefix(dataType) + fieldName, value);
            return sqlParameter;
        }

        /// <summary>
        /// RETURN PARAMETERS
        /// </summary>
        /// <param name="PP"></param>
        public void ReadParameters(SqlParameter[] pp)
        {
            // Only two-way DB fields are updated, each from every parameter named "@" +
            // F_FieldName. The value is copied as it is, including DBNull.
            foreach (dtVS_FormFields i in myConfigure.Fields)
            {
                if (i.F_Is2Dir && i.IsDBField)
                {
                    foreach (SqlParameter ii in pp)
                    {
                        if (ii.ParameterName == "@" + i.F_FieldName)
                        {
                            i.Value = ii.Value;
                        }
                    }
                }
            }
        }

        #endregion

        #region Pomocne

        /// <summary>
        /// Maps control types to SqlDbType: DTX to DateTime, NTX to Float, and TXT or any other
        /// type to NVarChar.
        /// </summary>
        private SqlDbType getSqlDBType(dtVS_FormFields.eControlType ControlType)
        {
            switch (ControlType)
            {
                case dtVS_FormFields.eControlType.TXT:
                    return SqlDbType.NVarChar;
                case dtVS_FormFields.eControlType.DTX:
                    return SqlDbType.DateTime;
                case dtVS_FormFields.eControlType.NTX:
                    return SqlDbType.Float;
                default:
                    return SqlDbType.NVarChar;
            }
        }

        /// <summary>
        /// SQL type text for each control type. Any type other than DTX and NTX falls back to
        /// nvarchar(4000).
        /// </summary>
        public string getSqlType(dtVS_FormFields.eControlType ControlType)
        {
            switch (ControlType)
            {
                case dtVS_FormFields.eControlType.TXT:
                    return "nvarchar(4000)";
                case dtVS_FormFields.eControlType.DTX:
                    return "DateTime";
                case dtVS_FormFields.eControlType.NTX:
                    return "numeric(15,8)";
                default:
                    return "nvarchar(4000)";
            }
        }
        
        /// <summary>
        /// Builds a SQL literal. Text and dates are quoted with single quotes doubled, so it's
        /// becomes 'it''s'. For NTX, commas become dots, so "3,5" gives 3.5. A null value becomes
        /// NULL.
        /// </summary>
        public string getSqlValue(dtVS_FormFields.eControlType ControlType, object value)
        {
            switch (ControlType)
            {
                case dtVS_FormFields.eControlType.TXT:
                    return value == null ? "NULL" : "'" + value.ToString().Replace("'", "''") + "'";
                case dtVS_FormFields.eControlType.DTX:
                    return value == null ? "NULL" : "'" + value.ToString().Replace("'", "''") + "'";
                case dtVS_FormFields.eControlType.NTX:
                    return value == null ? "NULL" : value.ToString().Replace(",", ".");
                default:
                    return value == null ? "NULL" : "'" + value.ToString().Replace("'", "''") + "'";
            }
        }
        
        /// <summary>
        /// Chooses the field list for CreateParameters. None, and any value not handled there,
        /// gives an empty list.
        /// </summary>
        public enum eArrSource
        {
            Fields, Controls, PK, ToLoad, ToSave, ToRead, ToWrite, Buttons, GridColumns, None
        }

        #endregion
    }
}
