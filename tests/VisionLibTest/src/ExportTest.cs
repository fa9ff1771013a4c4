/*
 * Checks that ObjectExport turns a stored form or report definition into a T-SQL script that
 * recreates it in another database. Each test builds objects with random IDs in the main database
 * and exports them in INSERTUPDATE, INSERT or UPDATE mode. It runs the script on a second database
 * launched once for the class, then compares definition rows and INFORMATION_SCHEMA descriptions
 * of linked tables as sorted row strings. Scripts are also rerun, or run after edits on the
 * target, to show what each mode inserts, updates or leaves alone. One test passes the script
 * through a Page to check the download response. The second database persists across tests, so
 * every object name carries a unique ID.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Hosting;
using System.Web.UI;
using Bramero.Vision.Lib;
using Bramero.Vision.Lib.Data;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace VisionLibTest
{
    /// <summary>
    /// ObjectExport (004): a form's definition written as a T-SQL deployment script in each mode, the
    /// script run (split at GO, as sqlcmd does) on a second, fresh SQL Server stand-in, and the script
    /// offered to a web page as a file.
    /// </summary>
    [TestClass]
    public class ExportTest
    {
        static Process fresh;
        static string freshDb;

        /// <summary>
        /// Launch returns the process and, through the out parameter, the connection string used as
        /// freshDb.
        /// </summary>
        [ClassInitialize]
        public static void StartFreshDatabase(TestContext context) { fresh = TestShared.SqlStandIn.Launch(out freshDb); }

        /// <summary>
        /// The process is killed only if it was started and is still running.
        /// </summary>
        [ClassCleanup]
        public static void StopFreshDatabase() { if (fresh != null && !fresh.HasExited) fresh.Kill(); }

        /// <summary>The tables of a form's definition with the column that holds the form's ID.</summary>
        static readonly string[][] Definition =
        {
            new[] { "VS_Forms", "FormID" }, new[] { "VS_FormFields", "FormID" }, new[] { "SYS_Zones", "FormID" }, new[] { "VS_Rights", "FormID" },
            new[] { "VS_LangMsgs", "ObjectID" }, new[] { "VS_FormCmd", "FormID" }, new[] { "VS_FormLinkObj", "FormID" },
        };

        /// <summary>
        /// Eight uppercase hex characters from a GUID follow the prefix (for example EXP_1A2B3C4D),
        /// keeping IDs apart across tests that share both databases.
        /// </summary>
        static string NewID(string prefix) { return prefix + "_" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant(); }

        /// <summary>
        /// A form over its own table: zones, fields, a command, a right, a translation, and links to the
        /// table and to a procedure over it (both exported with the form).
        /// </summary>
        static string NewForm(out string table, out string proc)
        {
            // The table and procedure names derive from the form ID, so each form's linked objects
            // are unique as well.
            string id = NewID("EXP");
            table = id + "_Items";
            proc = id + "_Count";
            // The table mixes a numeric column with default 0, an int with default 1, and nullable
            // datetime and bit columns. The export must therefore script types, precision,
            // nullability and defaults; the INSERTUPDATE test checks the exact scripted form of
            // the Price default.
            TestShared.SqlStandIn.Sql("CREATE TABLE [" + table + "] ([Code] nvarchar(20) NOT NULL, [Name] nvarchar(100) NULL, [Price] numeric(10, 2) NULL DEFAULT 0, "
                + "[Qty] int NOT NULL DEFAULT 1, [Added] datetime NULL, [Active] bit NULL, PRIMARY KEY (Code))");
            // The parameter defaults to 1, which is the value EXEC without arguments uses when
            // results are compared.
            TestShared.SqlStandIn.Sql("CREATE PROCEDURE [" + proc + "] @Active bit = 1\nAS\nSELECT COUNT(*) FROM [" + table + "] WHERE Active = @Active");
            // The title contains an apostrophe and non-ASCII letters. The script must double the
            // quote and keep the Unicode text; the page test checks the doubled form.
            new dtVS_Forms { F_FormID = id, F_Title = "Towary O'Brien – zażółć", F_TableName = table, F_FormVersion = "V2", F_LangID = "PL", F_ShowGrid = true, F_PageSize = 20, F_ObjType = "MST" }.DB_Update();
            new dtSYS_Zones { F_FormID = id, F_ZoneID = "A", F_Title = "Dane", F_Type = "PANEL", F_RowNo = 1, F_ColNo = 1, F_Visible = true }.DB_Update();
            new dtVS_FormFields { F_FormID = id, F_FieldID = "Code", F_FieldName = "Code", F_Caption = "Kod", F_ControlType = "TXT", F_DataTypeSQL = "nvarchar(20)",
                F_IsPK = true, F_Visible = true, F_PanelGroup = "A", F_NoRow = 1, F_NoColumn = 1, F_GridColIndex = 1 }.DB_Update();
            new dtVS_FormFields { F_FormID = id, F_FieldID = "Name", F_FieldName = "Name", F_Caption = "Nazwa", F_ControlType = "TXT", F_DataTypeSQL = "nvarchar(100)",
                F_Visible = true, F_PanelGroup = "A", F_NoRow = 2, F_NoColumn = 1, F_GridColIndex = 2 }.DB_Update();
            // The command goes in through DB_Add, while the right, translation and link rows below
            // are raw inserts. All are keyed by the same ID, so AssertSameDefinition finds them
            // (VS_LangMsgs through ObjectID).
            dtVS_FormCmd.DB_Add(null, id, null, "HELLO", "MSG Dzień dobry;", "Powitanie");
            TestShared.SqlStandIn.Sql("INSERT INTO VS_Rights (UserID, FormID, FieldID, Rights, rReadOnly) VALUES ('guest', @p0, 'Name', 'R', '1')", id);
            TestShared.SqlStandIn.Sql("INSERT INTO VS_LangMsgs (LangID, ObjectID, ControlID, ObjectType, Caption) VALUES ('EN', @p0, 'Name', 'FORM', 'Name')", id);
            // One TABLE link and one PROCEDURE link make the script carry the table's CREATE TABLE
            // and the procedure's CREATE PROCEDURE.
            TestShared.SqlStandIn.Sql("INSERT INTO VS_FormLinkObj (FormID, ObjectName, ObjectType) VALUES (@p0, @p1, 'TABLE')", id, table);
            TestShared.SqlStandIn.Sql("INSERT INTO VS_FormLinkObj (FormID, ObjectName, ObjectType) VALUES (@p0, @p1, 'PROCEDURE')", id, proc);
            return id;
        }

        static ObjectExport Export(string formId, ObjectExport.eExportType mode)
        {
            ObjectExport export = new ObjectExport(ObjectExport.eObjectKind.FORM, formId, "TST", "admin");
            // Close sits in finally so it runs even if doExport throws. The caller reads
            // ObjDefinition only after Close.
            try
            {
                export.pExportType = mode;
                export.doExport();
            }
            finally { export.Close(); }
            return export;
        }

        /// <summary>Runs a script as sqlcmd does: batch by batch (split at lines that are just GO) in one session.</summary>
        static void Run(string connectionString, string script)
        {
            using (SqlConnection c = new SqlConnection(connectionString))
            {
                c.Open();
                // The multiline pattern splits only at lines consisting of GO with optional
                // whitespace, in any case, so GO inside text or names does not split. Pieces that
                // are only whitespace are skipped. All batches share one open connection, so
                // session settings made by one batch still apply in the next.
                foreach (string batch in Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase).Where(b => b.Trim().Length > 0))
                    using (SqlCommand cmd = new SqlCommand(batch, c)) cmd.ExecuteNonQuery();
            }
        }

        /// <summary>The rows a query gives, one string each, sorted.</summary>
        static List<string> Rows(string connectionString, string sql, params object[] values)
        {
            List<string> rows = new List<string>();
            using (SqlConnection c = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand(sql, c))
            {
                // Values bind by position to @p0, @p1 and so on.
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
                c.Open();
                using (SqlDataReader r = cmd.ExecuteReader())
                    while (r.Read())
                        rows.Add(string.Join("|", Enumerable.Range(0, r.FieldCount).Select(i => r.IsDBNull(i) ? "NULL" : Convert.ToString(r.GetValue(i), System.Globalization.CultureInfo.InvariantCulture))));
            }
            // Ordinal sorting makes the comparison independent of the order in which each server
            // returns rows.
            rows.Sort(StringComparer.Ordinal);
            return rows;
        }

        /// <summary>
        /// The main database, where the tests create the objects they export.
        /// </summary>
        static string Source { get { return TestShared.SqlStandIn.ConnectionString; } }

        static void AssertSameDefinition(string formId)
        {
            foreach (string[] t in Definition)
            {
                string sql = "SELECT * FROM [" + t[0] + "] WHERE [" + t[1] + "] = @p0";
                List<string> expected = Rows(Source, sql, formId);
                // A table with no rows for the form would make the comparison pass trivially, so
                // each table must have at least one.
                Assert.AreNotEqual(0, expected.Count, t[0]);
                CollectionAssert.AreEqual(expected, Rows(freshDb, sql, formId), t[0]);
            }
        }

        /// <summary>The linked table as the catalog describes it: columns, types, nullability, defaults and key.</summary>
        static void AssertSameTable(string table)
        {
            // Column facts and primary-key columns are compared in separate queries, both filtered
            // by table name alone.
            foreach (string sql in new[]
            {
                "SELECT COLUMN_NAME, ORDINAL_POSITION, DATA_TYPE, CHARACTER_MAXIMUM_LENGTH, NUMERIC_PRECISION, NUMERIC_SCALE, IS_NULLABLE, COLUMN_DEFAULT FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = @p0",
                "SELECT k.COLUMN_NAME FROM INFORMATION_SCHEMA.KEY_COLUMN_USAGE k JOIN INFORMATION_SCHEMA.TABLE_CONSTRAINTS c ON c.CONSTRAINT_NAME = k.CONSTRAINT_NAME WHERE k.TABLE_NAME = @p0 AND c.CONSTRAINT_TYPE = 'PRIMARY KEY'",
            })
            {
                List<string> expected = Rows(Source, sql, table);
                Assert.AreNotEqual(0, expected.Count);
                CollectionAssert.AreEqual(expected, Rows(freshDb, sql, table), sql);
            }
        }

        [TestMethod]
        public void FormExportedInInsertUpdateModeIsRecreatedOnAFreshDatabaseAndTheScriptRunsAgain()
        {
            string table, proc;
            string id = NewForm(out table, out proc);

            string script = Export(id, ObjectExport.eExportType.INSERTUPDATE).ObjDefinition;
            StringAssert.Contains(script, "CREATE TABLE [" + table + "]");
            StringAssert.Contains(script, "[Price] numeric(10,2) NULL CONSTRAINT [DF_" + table + "_Price] DEFAULT ((0))");
            StringAssert.Contains(script, "CREATE PROCEDURE [" + proc + "]");
            // Characters lost in a text conversion show up as question marks, so a doubled ??
            // anywhere in the script fails the test.
            Assert.IsFalse(script.Contains("??"), "a value the exporter could not write");

            Run(freshDb, script);
            AssertSameDefinition(id);
            AssertSameTable(table);
            // The same row goes into both databases so their table contents and the procedure's
            // result can be compared.
            TestShared.SqlStandIn.Sql("INSERT INTO [" + table + "] (Code, Name, Active) VALUES ('A1', 'Śruba', 1)");
            Run(freshDb, "INSERT INTO [" + table + "] (Code, Name, Active) VALUES ('A1', 'Śruba', 1)");
            CollectionAssert.AreEqual(Rows(Source, "SELECT * FROM [" + table + "]"), Rows(freshDb, "SELECT * FROM [" + table + "]"));
            // EXEC without arguments uses @Active = 1, so both sides count the one active row.
            CollectionAssert.AreEqual(Rows(Source, "EXEC [" + proc + "]"), Rows(freshDb, "EXEC [" + proc + "]"));

            // deployed again over itself: the table is checked column by column, the rows are updated, nothing doubles
            Run(freshDb, script);
            AssertSameDefinition(id);
            AssertSameTable(table);
            // A count of 1 shows the rerun neither lost the existing row nor added another.
            CollectionAssert.AreEqual(new[] { "1" }, Rows(freshDb, "SELECT COUNT(*) FROM [" + table + "]"));
        }

        [TestMethod]
        public void FormExportedInInsertModeAddsWhatIsMissingAndKeepsWhatTheTargetChanged()
        {
            string table, proc;
            string id = NewForm(out table, out proc);
            string script = Export(id, ObjectExport.eExportType.INSERT).ObjDefinition;
            // INSERT mode must not produce any line starting with an UPDATE of VS_Forms.
            Assert.IsFalse(Regex.IsMatch(script, @"^\s*UPDATE \[VS_Forms\]", RegexOptions.Multiline));

            Run(freshDb, script);
            AssertSameDefinition(id);
            AssertSameTable(table);

            // The target's title is changed and one field row is deleted before the rerun, to show
            // what INSERT mode touches.
            Run(freshDb, "UPDATE VS_Forms SET Title = N'Zmieniony' WHERE FormID = '" + id + "'\nDELETE FROM VS_FormFields WHERE FormID = '" + id + "' AND FieldID = 'Name'");
            Run(freshDb, script);
            CollectionAssert.AreEqual(new[] { "Zmieniony" }, Rows(freshDb, "SELECT Title FROM VS_Forms WHERE FormID = @p0", id));
            // The changed title survives and the deleted field comes back, so INSERT mode adds
            // missing rows and leaves existing ones as they are.
            CollectionAssert.AreEqual(new[] { "Code", "Name" }, Rows(freshDb, "SELECT FieldID FROM VS_FormFields WHERE FormID = @p0", id));
        }

        [TestMethod]
        public void FormExportedInUpdateModeUpdatesADeployedDefinitionAndAddsNoRows()
        {
            string table, proc;
            string id = NewForm(out table, out proc);
            // The first deployment uses INSERT mode, so the target starts with the original
            // definition.
            Run(freshDb, Export(id, ObjectExport.eExportType.INSERT).ObjDefinition);

            // the definition changes after it was deployed
            dtVS_Forms form = dtVS_Forms.DB_GetByID(id);
            form.F_Title = "Towary (nowe)";
            form.DB_Update();
            dtVS_FormFields name = dtVS_FormFields.DB_GetByID("Name", id);
            name.F_Caption = "Nazwa towaru";
            name.DB_Update();
            // Zone B exists only in the source, added after deployment.
            new dtSYS_Zones { F_FormID = id, F_ZoneID = "B", F_Title = "Uwagi", F_Type = "PANEL", F_RowNo = 2, F_ColNo = 1, F_Visible = true }.DB_Update();

            // UPDATE mode must carry over the changed title and caption but insert nothing, so the
            // target keeps zone A only.
            string script = Export(id, ObjectExport.eExportType.UPDATE).ObjDefinition;
            Assert.IsFalse(Regex.IsMatch(script, @"^\s*INSERT INTO \[VS_Forms\]", RegexOptions.Multiline));
            Run(freshDb, script);

            CollectionAssert.AreEqual(Rows(Source, "SELECT * FROM VS_Forms WHERE FormID = @p0", id), Rows(freshDb, "SELECT * FROM VS_Forms WHERE FormID = @p0", id));
            CollectionAssert.AreEqual(Rows(Source, "SELECT * FROM VS_FormFields WHERE FormID = @p0", id), Rows(freshDb, "SELECT * FROM VS_FormFields WHERE FormID = @p0", id));
            CollectionAssert.AreEqual(new[] { "A" }, Rows(freshDb, "SELECT ZoneID FROM SYS_Zones WHERE FormID = @p0", id));
        }

        [TestMethod]
        public void ReportExportedWithItsFileIsRecreatedOnAFreshDatabase()
        {
            string id = NewID("RPT");
            // The file row holds binary content that the third query below compares on both sides,
            // so the script must carry binary values.
            TestShared.SqlStandIn.Sql("INSERT INTO SYFiles (FileID2, FileName, FileSize, FileContentType, img) VALUES (@p0, N'Faktura.rpt', 3, 'application/octet-stream', 0x0A0BFF)", id + "_F");
            TestShared.SqlStandIn.Sql("INSERT INTO SYReports (ReportID, RptFileID2) VALUES (@p0, @p1)", id, id + "_F");
            TestShared.SqlStandIn.Sql("INSERT INTO SYReportFields (ReportID, FieldID) VALUES (@p0, 'Kwota')", id);

            ObjectExport export = new ObjectExport(ObjectExport.eObjectKind.REPORT, id, "TST", "admin");
            export.doExport();
            export.Close();
            Run(freshDb, export.ObjDefinition);

            foreach (string sql in new[] { "SELECT * FROM SYReports WHERE ReportID = @p0", "SELECT * FROM SYReportFields WHERE ReportID = @p0",
                "SELECT * FROM SYFiles WHERE FileID2 = @p0 + '_F' AND img = 0x0A0BFF" })
            {
                List<string> expected = Rows(Source, sql, id);
                // Each query must find exactly one row in the source before the target is compared
                // with it.
                Assert.AreEqual(1, expected.Count, sql);
                CollectionAssert.AreEqual(expected, Rows(freshDb, sql, id), sql);
            }
        }

        /// <summary>What a page's button handler does: export the form, then hand the script to the browser.</summary>
        class ExportPage : Page
        {
            /// <summary>
            /// The test sets this before ProcessRequest so OnLoad knows which form to export.
            /// </summary>
            public string FormID;
            protected override void OnLoad(EventArgs e)
            {
                base.OnLoad(e);
                ObjectExport export = new ObjectExport(ObjectExport.eObjectKind.FORM, FormID, "TST", "admin");
                export.doExport();
                export.Close();
                // getFileForWeb writes into this page's response. Items keeps the script so the
                // test can compare it with the response body.
                export.getFileForWeb(this);
                Items["script"] = export.ObjDefinition;
            }
        }

        [TestMethod]
        public void PageGetsTheFormsScriptAsASqlFileToDownload()
        {
            string table, proc;
            string id = NewForm(out table, out proc);
            StringWriter body = new StringWriter();
            // SimpleWorkerRequest writes response output into the StringWriter, so body receives
            // what a browser would download.
            HttpContext context = new HttpContext(new SimpleWorkerRequest("export.aspx", "", body));
            ExportPage page = new ExportPage { FormID = id };

            page.ProcessRequest(context);
            // Flush pushes the buffered response into body before it is read.
            context.Response.Flush();

            Assert.AreEqual("text/plain", context.Response.ContentType);
            // The script is offered as an attachment named ZZZ_ plus the form ID, with a .sql
            // extension.
            Assert.AreEqual("attachment;filename=ZZZ_" + id + ".sql", context.Response.Headers["Content-Disposition"]);
            Assert.AreEqual((string)page.Items["script"], body.ToString());
            // The title's apostrophe appears doubled, as a T-SQL string literal requires.
            StringAssert.Contains(body.ToString(), "Towary O''Brien – zażółć");
        }

        [TestMethod]
        public void LinkedTableWithAUniqueColumnButNoPrimaryKeyIsRecreatedOnAFreshDatabase()
        {
            string table, proc;
            string id = NewForm(out table, out proc);
            string codes = id + "_Codes";
            // The table has a UNIQUE column but no primary key. AssertSameTable would fail on its
            // key query, so only column names, types and nullability are compared.
            TestShared.SqlStandIn.Sql("CREATE TABLE [" + codes + "] ([Code] nvarchar(20) NOT NULL UNIQUE, [Name] nvarchar(100) NULL)");
            TestShared.SqlStandIn.Sql("INSERT INTO VS_FormLinkObj (FormID, ObjectName, ObjectType) VALUES (@p0, @p1, 'TABLE')", id, codes);

            Run(freshDb, Export(id, ObjectExport.eExportType.INSERTUPDATE).ObjDefinition);
            string columns = "SELECT COLUMN_NAME, DATA_TYPE, IS_NULLABLE FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = @p0";
            CollectionAssert.AreEqual(Rows(Source, columns, codes), Rows(freshDb, columns, codes));
        }

        [TestMethod]
        public void LinkToAProcedureThatNoLongerExistsIsLeftOutAndTheRestIsExported()
        {
            string table, proc;
            string id = NewForm(out table, out proc);
            string gone = id + "_Gone";
            // The link names a procedure that was never created.
            TestShared.SqlStandIn.Sql("INSERT INTO VS_FormLinkObj (FormID, ObjectName, ObjectType) VALUES (@p0, @p1, 'PROCEDURE')", id, gone);

            string script = Export(id, ObjectExport.eExportType.INSERTUPDATE).ObjDefinition;

            Assert.IsFalse(script.Contains("DROP PROCEDURE [" + gone + "]"));
            StringAssert.Contains(script, "CREATE PROCEDURE [" + proc + "]");
            Run(freshDb, script);
            AssertSameDefinition(id);
            // Only the real procedure exists on the target afterwards; the missing one was neither
            // created nor caused the script to fail.
            CollectionAssert.AreEqual(new[] { proc }, Rows(freshDb, "SELECT name FROM sysobjects WHERE name IN (@p0, @p1)", proc, gone));
        }
    }
}
