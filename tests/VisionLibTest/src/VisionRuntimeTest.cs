/*
 * Runs the form runtime end to end against a real SQL Server database that TestShared starts once
 * for the whole assembly and stops after it. Each test builds a Configure for a sample form and
 * wraps it in a myObject through Open. It then drives loading, saving, paging, filtering, rights,
 * tracing or script parsing, and checks the results both on the object and straight in the tables
 * through Scalar. The paging switches live in static BaseConfigure state shared by every test, so
 * ResetPaging turns them off after each one. Tests that add rows use a fresh random city or user,
 * so their filters and counts see only their own data in the shared database.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Bramero.Vision.Lib;
using Bramero.Vision.Lib.Data;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using BaseConfigure = Bramero.Base.Configuration.Configure;

namespace VisionLibTest
{
    /// <summary>
    /// The jobs a page gets from the Vision runtime (004): Configure + myObject on the sample forms of
    /// 004_BrameroVisionLib/sql/03_VS_Demo.sql, against a private SQL Server stand-in.
    /// </summary>
    [TestClass]
    public class VisionRuntimeTest
    {
        /// <summary>
        /// Runs once before any test in the assembly, so every test class here shares one database;
        /// MSTest requires the method to be static and to take a TestContext, which is not used.
        /// </summary>
        [AssemblyInitialize]
        public static void StartDatabase(TestContext context) { TestShared.SqlStandIn.Start(); }

        /// <summary>
        /// Runs once after every test has finished, so rows written by earlier tests stay visible
        /// to later ones until then.
        /// </summary>
        [AssemblyCleanup]
        public static void StopDatabase() { TestShared.SqlStandIn.Stop(); }

        [TestCleanup]
        public void ResetPaging()
        {
            // These flags are static, so a test that turns paging on and then fails an assert
            // would leak paging into later tests whose expected row lists assume the full list.
            BaseConfigure.AllowSQLPaging = false;
            BaseConfigure.Adv_RowCount = false;
        }

        /// <summary>
        /// The group is always USR, so differences in rights between tests come only from the user
        /// ID passed in.
        /// </summary>
        static myObject Open(string formId, string userId)
        {
            myObject o = new myObject(new Configure(formId, userId));
            o.GroupID = "USR";
            o.UserID = userId;
            return o;
        }

        static object Scalar(string sql, params object[] values)
        {
            using (SqlConnection c = new SqlConnection(TestShared.SqlStandIn.ConnectionString))
            using (SqlCommand cmd = new SqlCommand(sql, c))
            {
                // AddWithValue takes the SQL type from the CLR type of each value, so an int binds
                // as an int and a DateTime as a date-time.
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
                c.Open();
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>A new record through the form: defaults, the caller's values, Save (which loads it back).</summary>
        static int NewContact(string name, string city)
        {
            // Uses admin so that field rights cannot block the save.
            myObject o = Open("DEMO_CONTACTS", "admin");
            o.LoadDefaults();
            o.setValue("Name", name);
            o.setValue("City", city);
            // The assert message is the library's own error text, so a failing save reports why it
            // failed.
            Assert.IsTrue(o.Save(null), o.myError.Message);
            // The ID is read back from the object after Save, not from the database; Convert copes
            // with whatever numeric type the column maps to.
            return Convert.ToInt32(o.getValue("ID"));
        }

        static string[] Column(DataTable t, string name)
        {
            // Rows keep their table order, so CollectionAssert.AreEqual on the result also checks
            // ordering; a DBNull cell becomes "".
            return t.Rows.Cast<DataRow>().Select(r => r[name].ToString()).ToArray();
        }

        /// <summary>
        /// "T-" plus the first 10 hex digits of a GUID gives a 12-character city that no other row
        /// has, so filtering on it returns only the caller's rows.
        /// </summary>
        static string NewCity() { return "T-" + Guid.NewGuid().ToString("N").Substring(0, 10); }

        // ---------------- A. Configure ----------------

        [TestMethod]
        public void ConfigureLoadsTheFormsMetadata()
        {
            Configure c = new Configure("DEMO_CONTACTS", "admin");

            Assert.AreEqual("VS_DemoContacts", c.Form.F_TableName);
            Assert.AreEqual("PL", c.LangID);
            Assert.AreEqual("ID", c.PK.Single().F_FieldID);
            // AreEqual on arrays compares by position, so the grid columns must come back in this
            // order as well as this set.
            CollectionAssert.AreEqual(new[] { "ID", "Name", "City", "Born" }, c.GridColumns.Select(f => f.F_FieldID).ToArray());
            Assert.AreEqual("BTN_SAVE", c.Buttons.Single().F_FieldID);
            Assert.AreEqual("F_CITY", c.Filters.Single().F_FieldID);
            Assert.AreEqual("INFO", c.Unbound.Single().F_FieldID);
            Assert.IsFalse(c.Fields.Any(f => f.F_FieldID == "ParentID"), "a field not in use is left out");
            Assert.AreEqual("TSTAMP", c.SYS_TStamp.F_FieldName);
            Assert.AreEqual("CREUSER", c.SYS_CreUser.F_FieldName);
            CollectionAssert.AreEqual(new[] { "A", "B" }, c.Zones.Select(z => z.F_ZoneID).ToArray());
            // Zones[0] is zone A, the first in the order checked just above.
            Assert.AreEqual(10, c.Zones[0].F_MaxRow);
        }

        [TestMethod]
        public void FormThatDoesNotExistLoadsNothing()
        {
            Configure c = new Configure("NO_SUCH_FORM", "admin");
            Assert.IsNull(c.Form);
            // The test expects an unknown form to leave the Configure in debug mode with no fields
            // rather than throwing.
            Assert.IsTrue(c.InDebug);
            Assert.AreEqual(0, c.Fields.Count);

            // The object is built on the empty Configure directly, and Load and LoadGridTable are
            // expected to run without throwing and leave everything empty.
            myObject o = new myObject(c);
            o.UserID = "admin";
            o.Load();
            o.LoadGridTable();
            Assert.IsNull(o._FormID);
            Assert.IsFalse(o.IsRow);
            Assert.AreEqual("", o.SQLSelect);
            // The DataTableCollection indexer gives null for a name it does not hold, so no List
            // table was created.
            Assert.IsNull(o.Dataset.Tables["List"]);
        }

        // ---------------- B. One record ----------------

        [TestMethod]
        public void RecordIsInsertedLoadedUpdatedAndDeleted()
        {
            myObject o = Open("DEMO_CONTACTS", "admin");
            // Defaults are loaded before any setValue, so City and the unbound INFO field take the
            // form's defaults and Name is set on top.
            o.LoadDefaults();
            Assert.AreEqual("Kraków", o.getField("City").Value);
            Assert.AreEqual("Nowy kontakt", o.getField("INFO").Value);
            o.setValue("Name", "Ewa Zielińska");
            o.setValue("Born", new DateTime(1990, 1, 2));
            o.setValue("Notes", "pierwsza notatka");

            Assert.IsTrue(o.Save(null), o.myError.Message);
            Assert.IsTrue(o.IsRow);
            int id = Convert.ToInt32(o.getValue("ID"));
            Assert.AreEqual("Ewa Zielińska", Scalar("SELECT Name FROM VS_DemoContacts WHERE ID = @p0", id));
            // CREUSER is the form's creation-user system column; it holds the UserID given in
            // Open.
            Assert.AreEqual("admin", o.getValue("CREUSER"));
            Assert.AreEqual(new DateTime(1990, 1, 2), o.getValue("Born"));

            myObject other = Open("DEMO_CONTACTS", "admin");
            // The key is passed as text ending in a semicolon, so ID 17 becomes "17;"; a second
            // object is used so the row really comes from the database and not from the first
            // object's memory.
            other.SetSelectedKey(id + ";", 0, false);
            other.Load();
            Assert.IsTrue(other.IsRow);
            Assert.AreEqual("pierwsza notatka", other.getValue("Notes"));
            other.setValue("City", "Gdańsk");
            Assert.IsTrue(other.Save(null), other.myError.Message);
            Assert.AreEqual("Gdańsk", Scalar("SELECT City FROM VS_DemoContacts WHERE ID = @p0", id));
            // An update fills UPDUSER with the saving user, just as the insert filled CREUSER.
            Assert.AreEqual("admin", other.getValue("UPDUSER"));

            Assert.IsTrue(other.Delete(), other.myError.Message);
            // After Delete, IsRow is false. The COUNT of 0 and the clear error flag show that the
            // row is gone without a side error.
            Assert.IsFalse(other.IsRow);
            Assert.AreEqual(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM VS_DemoContacts WHERE ID = @p0", id)));
            Assert.IsFalse(other.myError.IsError);
        }

        [TestMethod]
        public void SaveOverAChangedRowIsRefused()
        {
            // The row is created and loaded first, so the object holds the row's timestamp as it
            // was at load time.
            int id = NewContact("Stary odczyt", "Opole");
            myObject o = Open("DEMO_CONTACTS", "admin");
            o.SetSelectedKey(id + ";", 0, false);
            o.Load();
            // This write bypasses the object, so the stored row changes while the loaded copy
            // still carries the old timestamp.
            TestShared.SqlStandIn.Sql("UPDATE VS_DemoContacts SET City = @p0 WHERE ID = @p1", "Łódź", id);

            o.setValue("City", "Poznań");
            Assert.IsFalse(o.Save(null));
            StringAssert.Contains(o.myError.Message, "Dane zostały zmienione przez innego użytkownika lub proces.");
            // The refused save wrote nothing: the row still holds the value from the direct
            // update.
            Assert.AreEqual("Łódź", Scalar("SELECT City FROM VS_DemoContacts WHERE ID = @p0", id));

            // the same change on the current row goes through
            myObject fresh = Open("DEMO_CONTACTS", "admin");
            // A new object reads the row as it is now, including its current timestamp, so the
            // same change is accepted.
            fresh.SetSelectedKey(id + ";", 0, false);
            fresh.Load();
            fresh.setValue("City", "Poznań");
            Assert.IsTrue(fresh.Save(null), fresh.myError.Message);
            Assert.AreEqual("Poznań", Scalar("SELECT City FROM VS_DemoContacts WHERE ID = @p0", id));
        }

        [TestMethod]
        public void SaveInASystemTransactionTakesAnEmptyLinkedValueIntoTheLink()
        {
            myObject o = Open("DEMO_CONTACTS", "admin");
            // These flags are changed on this object's own Configure only; nothing is written back
            // to the form's stored metadata.
            o.myConfigure.Form.F_EnableSystemTran = true;
            o.myConfigure.Form.F_NoOverrideDefaulByLink = true;
            // The link maps the query-string field notes to the form field Notes.
            Configure.sQueryStringField link = new Configure.sQueryStringField(Configure.sQueryStringFieldType.Field) { QFieldName = "notes", OFieldName = "Notes" };
            o.myConfigure.QueryStringFields.Add(link);
            o.LoadDefaults();
            o.setValue("Name", "Pusta notatka");
            o.setValue("Notes", null);

            Assert.IsTrue(o.Save(null), o.myError.Message);
            // Saving with Notes null leaves the link's Value null as well.
            Assert.IsNull(o.myConfigure.QueryStringFields.Single().Value);
            // Exactly one row is expected, so the system transaction committed the insert once.
            Assert.AreEqual(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM VS_DemoContacts WHERE Name = 'Pusta notatka'")));
        }

        // ---------------- F. Errors ----------------

        [TestMethod]
        public void FailingCommandWithoutTransactionIsThrown()
        {
            // With no transaction passed, the SqlException from the missing table reaches the
            // caller instead of being swallowed.
            Assert.ThrowsException<SqlException>(() =>
                LocalHelper.ExecuteNonQuery("admin", CommandType.Text, "INSERT INTO VS_NoSuchTable (ID) VALUES (1)", null, true));
        }

        [TestMethod]
        public void RequiredFieldLeftEmptyIsReportedAndLogged()
        {
            // A random user ID ties the logged error row to this test alone, so the VS_Errors
            // lookups below cannot match another test's entry.
            string user = "u" + Guid.NewGuid().ToString("N").Substring(0, 8);
            myObject o = Open("DEMO_CONTACTS", user);
            // Name is never set, so the save fails on the required field while City holds a value
            // that no successful insert would leave behind.
            o.LoadDefaults();
            o.setValue("City", "Kielce");

            Assert.IsFalse(o.Save(null));
            Assert.IsTrue(o.myError.IsError);
            Assert.IsFalse(o.IsRow);
            // The message is HTML with the failing step named in bold; the second check matches
            // text from the form's own SQL error handler.
            StringAssert.Contains(o.myError.Message, "<b>Źródło: Save</b>");
            StringAssert.Contains(o.myError.Message, "Błąd w lini ");   // the form's TRY/CATCH wrapper
            // The failure is also logged to VS_Errors under this user and form, with the step name
            // as the title.
            Assert.AreEqual("Save", Scalar("SELECT Title FROM VS_Errors WHERE UserID = @p0 AND FormID = 'DEMO_CONTACTS'", user));
            StringAssert.Contains((string)Scalar("SELECT ErrMessage FROM VS_Errors WHERE UserID = @p0", user), "Błąd w lini ");
            // No Kielce row exists, so the failed insert left nothing behind.
            Assert.AreEqual(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM VS_DemoContacts WHERE City = 'Kielce'")));
        }

        // ---------------- C. Lists ----------------

        [TestMethod]
        public void GridIsPagedWithItsRowCount()
        {
            string city = NewCity();
            NewContact("G1", city);
            NewContact("G2", city);
            NewContact("G3", city);

            // Both ways of counting rows must give the same pages and the same total.
            foreach (bool rowCountInList in new[] { true, false })
            {
                BaseConfigure.AllowSQLPaging = true;
                BaseConfigure.Adv_RowCount = rowCountInList;
                myObject o = Open("DEMO_CONTACTS", "admin");
                // The quick filter's value is set directly on the F_CITY filter field, so only the
                // three rows with this test's city can match.
                o.getField("F_CITY").Value = city;

                o.LoadGridTable();
                Assert.IsFalse(o.myError.IsError, o.myError.Message);
                // Only two of the three rows come back, so this form shows two rows per page.
                CollectionAssert.AreEqual(new[] { "G1", "G2" }, Column(o.Dataset.Tables["List"], "Name"));
                CollectionAssert.AreEqual(new[] { "1", "2" }, Column(o.Dataset.Tables["List"], "RowNum"));
                // TotalRows is 3 even though the page holds 2, so the count covers the whole
                // filtered list and not just the page.
                Assert.AreEqual(3, o.TotalRows);

                // Pages count from zero: page 1 is the second page, which holds only G3.
                o.CurrentPage = 1;
                o.LoadGridTable();
                CollectionAssert.AreEqual(new[] { "G3" }, Column(o.Dataset.Tables["List"], "Name"));
            }

            BaseConfigure.AllowSQLPaging = false;
            // With paging off, the same filter returns all three rows in one list.
            myObject all = Open("DEMO_CONTACTS", "admin");
            all.getField("F_CITY").Value = city;
            all.LoadGridTable();
            CollectionAssert.AreEqual(new[] { "G1", "G2", "G3" }, Column(all.Dataset.Tables["List"], "Name"));
        }

        [TestMethod]
        public void GridIsFilteredByQuickFilterAndDataSpy()
        {
            string city = NewCity();
            int id = NewContact("Urodzony 3 lutego", city);
            // Born gets a time of day, so a filter on the date alone must match by day and not by
            // the exact date-time.
            TestShared.SqlStandIn.Sql("UPDATE VS_DemoContacts SET Born = @p0 WHERE ID = @p1", new DateTime(1901, 2, 3, 10, 30, 0), id);

            myObject o = Open("DEMO_CONTACTS", "admin");
            o.CurrentFilter.FieldName = "Born";
            // Type 0 with a date-only value is expected to return exactly this row.
            o.CurrentFilter.Type = 0;
            o.CurrentFilter.FieldValue = "1901-02-03";
            o.LoadGridTable();
            Assert.IsFalse(o.myError.IsError, o.myError.Message);
            CollectionAssert.AreEqual(new[] { id.ToString() }, Column(o.Dataset.Tables["List"], "ID"));

            myObject spy = Open("DEMO_CONTACTS", "admin");
            // The data spy is selected by key; its filter is stored with the form and is not built
            // here.
            spy.DataspyKey = "DEMO_KRAKOW";
            spy.LoadGridTable();
            Assert.IsFalse(spy.myError.IsError, spy.myError.Message);
            string[] cities = Column(spy.Dataset.Tables["List"], "City");
            // Other tests save rows with the default city Kraków and never delete them, so the
            // count is only a lower bound, while every returned city must still be Kraków.
            Assert.IsTrue(cities.Length >= 2);
            Assert.IsTrue(cities.All(c => c == "Kraków"));
        }

        [TestMethod]
        public void RecordsAreWalkedFromTheGrid()
        {
            string city = NewCity();
            NewContact("W1", city);
            NewContact("W2", city);
            BaseConfigure.AllowSQLPaging = true;
            myObject o = Open("DEMO_CONTACTS", "admin");
            o.getField("F_CITY").Value = city;
            o.LoadGridTable();

            // LoadFirst makes the first grid row the current record.
            Assert.IsTrue(o.LoadFirst());
            Assert.AreEqual("W1", o.getValue("Name"));
            // RowNum is the current row's 1-based place in the grid, so from row 1 MoveNext
            // reaches W2 and MovePrev comes back to W1.
            o.RowNum = 1;
            o.MoveNext();
            Assert.AreEqual("W2", o.getValue("Name"));
            o.MovePrev();
            Assert.AreEqual("W1", o.getValue("Name"));
            Assert.IsFalse(o.myError.IsError, o.myError.Message);
        }

        [TestMethod]
        public void TreeTimeLineAndCalendarAreLoaded()
        {
            myObject o = Open("DEMO_CONTACTS_TL", "admin");

            o.LoadTreeTable();
            DataTable tree = o.Dataset.Tables["Tree"];
            // The tree data must hold two rows whose ParentID is 1.
            Assert.AreEqual(2, tree.Rows.Cast<DataRow>().Count(r => r["ParentID"].ToString() == "1"));

            // The timeline and calendar loads each take a reference date, and each fills its own
            // table in the same Dataset.
            o.LoadTLTable(new DateTime(2026, 3, 15));
            Assert.IsFalse(o.myError.IsError, o.myError.Message);
            // AreEquivalent ignores order, since the timeline's row order is not part of the
            // check.
            CollectionAssert.AreEquivalent(new[] { "Bramero", "Anna Nowak" }, Column(o.Dataset.Tables["TLine"], "Name"));

            o.LoadCalendarResourceAdv(new DateTime(2026, 4, 20));
            Assert.IsFalse(o.myError.IsError, o.myError.Message);
            CollectionAssert.AreEquivalent(new[] { "Jan Kowalski" }, Column(o.Dataset.Tables["CalendarResourceAdv"], "Name"));
        }

        [TestMethod]
        public void TreeAndTimeLineAreFilteredByDataSpy()
        {
            myObject o = Open("DEMO_CONTACTS_TL", "admin");
            // One data-spy key filters both the tree and the timeline.
            o.DataspyKey = "DEMO_TL_KRAKOW";

            o.LoadTreeTable();
            Assert.IsFalse(o.myError.IsError, o.myError.Message);
            Assert.IsTrue(Column(o.Dataset.Tables["Tree"], "Name").Contains("Jan Kowalski"));
            Assert.IsFalse(Column(o.Dataset.Tables["Tree"], "Name").Contains("Anna Nowak"));

            o.LoadTLTable(new DateTime(2026, 3, 15));
            Assert.IsFalse(o.myError.IsError, o.myError.Message);
            CollectionAssert.AreEquivalent(new[] { "Bramero" }, Column(o.Dataset.Tables["TLine"], "Name"));
        }

        [TestMethod]
        public void TimeLineOfAPagedFormGivesThatPagesRows()
        {
            BaseConfigure.AllowSQLPaging = true;
            // the form's own SELECT, and one of its own grid SELECT wrapped in RowNum >= {1} AND RowNum <= {2}
            foreach (string gridSelect in new[] { "", "SELECT main.* FROM dbo.[VS_DemoContacts] main WHERE 1 = 1" })
            {
                // Each pass copies the sample form under a random ID, so the VS_Forms update below
                // never alters the form that other tests use.
                string id = "TL_" + Guid.NewGuid().ToString("N").Substring(0, 8);
                dtVS_Forms.DB_CopyForm("DEMO_CONTACTS_TL", id, null);
                // PageSize 1 puts one row on each page, so CurrentPage 1, the second page, must
                // hold exactly one timeline row.
                TestShared.SqlStandIn.Sql("UPDATE VS_Forms SET AllowPagging = 1, PageSize = 1, SQLGridSelect = @p1 WHERE FormID = @p0", id, gridSelect);
                myObject o = Open(id, "admin");

                o.CurrentPage = 1;
                o.LoadTLTable(new DateTime(2026, 3, 15));
                Assert.IsFalse(o.myError.IsError, o.myError.Message);
                // The gridSelect text is the assert message, so a failure shows which of the two
                // passes broke.
                CollectionAssert.AreEqual(new[] { "Anna Nowak" }, Column(o.Dataset.Tables["TLine"], "Name"), gridSelect);
            }
        }

        // ---------------- D. Rights ----------------

        [TestMethod]
        public void FieldButtonAndZoneRightsOfAUser()
        {
            myObject guest = Open("DEMO_CONTACTS", "guest");
            // Rights are loaded explicitly after Open; the Custom values are read only after this
            // call.
            guest.LoadRights();
            Assert.IsFalse(guest.myError.IsError, guest.myError.Message);
            // The test expects 1 where the guest is restricted and -1 for the same item under
            // admin.
            Assert.AreEqual(1, guest.getField("City").CustomReadOnly);
            Assert.AreEqual(0, guest.getField("Notes").CustomVisible);
            Assert.AreEqual(0, guest.getField("Notes").CustomVisibleCol);
            Assert.AreEqual(1, guest.getField("Notes").CustomReadOnly, "zone B is read-only");
            Assert.AreEqual(-1, guest.getField("Name").CustomReadOnly);
            // The form-level DELETE right of the guest is read-only and hidden, while SAVE stays
            // unrestricted.
            Assert.AreEqual(1, guest.myConfigure.Form.CustomDELETEReadOnly);
            Assert.AreEqual(0, guest.myConfigure.Form.CustomDELETEVisible);
            Assert.AreEqual(-1, guest.myConfigure.Form.CustomSAVEReadOnly);

            myObject admin = Open("DEMO_CONTACTS", "admin");
            admin.LoadRights();
            Assert.AreEqual(-1, admin.getField("City").CustomReadOnly);
            Assert.AreEqual(-1, admin.myConfigure.Form.CustomDELETEReadOnly);
        }

        [TestMethod]
        public void TabRightsOfAUser()
        {
            myObject admin = Open("DEMO_CONTACTS", "admin");
            // InitializeTabRights runs before LoadRightsTab for the same tab group.
            admin.InitializeTabRights("DEMO");
            Shareds.sRightItem[] tabs = admin.LoadRightsTab("DEMO");
            // Each tab is turned into ID:Visible:ReadOnly text, so one array comparison checks the
            // order and all three values at once.
            CollectionAssert.AreEqual(new[] { "CONTACTS:1:0", "TIMELINE:1:0" }, tabs.Select(t => t.ControlID + ":" + t.Visible + ":" + t.ReadOnly).ToArray());

            myObject guest = Open("DEMO_CONTACTS", "guest");
            guest.InitializeTabRights("DEMO");
            tabs = guest.LoadRightsTab("DEMO");
            CollectionAssert.AreEqual(new[] { "CONTACTS:0:1", "TIMELINE:0:1" }, tabs.Select(t => t.ControlID + ":" + t.Visible + ":" + t.ReadOnly).ToArray());
        }

        // ---------------- G. Tracing ----------------

        [TestMethod]
        public void StatementsOfADebugFormAreTraced()
        {
            myObject o = Open("DEMO_CONTACTS", "admin");
            o.LoadDefaults();
            o.setValue("Name", "Śledzony");
            // DEMO_CONTACTS is a debug form, so the Tracer records each statement run for
            // LoadDefaults and Save.
            Assert.IsTrue(o.Save(null), o.myError.Message);

            TracerItem[] items = o.Tracer.GetItems();
            // The step name is the title text after " - ", so "x - Save" gives "Save"; the save is
            // traced as four steps in this order.
            CollectionAssert.AreEqual(new[] { "LoadDefaults", "Save", "TimeStamp", "Load" }, items.Select(i => i.title.Substring(i.title.IndexOf(" - ") + 3)).ToArray());
            // Index 1 is the Save step, whose body holds the generated INSERT and the parameter
            // values set for it.
            TracerItem save = items[1];
            StringAssert.Contains(save.body, "INSERT INTO dbo.[VS_DemoContacts]");
            StringAssert.Contains(save.body, "SET @Name = Śledzony");
        }

        // ---------------- H. VisionScript ----------------

        [TestMethod]
        public void ButtonScriptIsParsed()
        {
            Configure c = new Configure("DEMO_CONTACTS", "admin");
            // The save button's option script is parsed into a tree of commands.
            dtVS_FormFields.sCommand[] commands = c.Buttons.Single().Options_GetCommands();

            // The whole script sits under one MAIN command, with its steps nested in Commands.
            dtVS_FormFields.sCommand main = commands.Single();
            Assert.AreEqual(dtVS_FormFields.eCommandType.MAIN, main.Command);
            CollectionAssert.AreEqual(new[] { dtVS_FormFields.eCommandType.SAVE, dtVS_FormFields.eCommandType.IF, dtVS_FormFields.eCommandType.REFRESH },
                main.Commands.Select(x => x.Command).ToArray());
            // The IF command keeps its condition as raw text in param; its own nested list holds
            // the MSG command.
            Assert.AreEqual("@City = 'Kraków'", main.Commands[1].param);
            Assert.AreEqual(dtVS_FormFields.eCommandType.MSG, main.Commands[1].Commands.Single().Command);
            Assert.AreEqual("Zapisano kontakt z Krakowa", main.Commands[1].Commands.Single().param);
        }
    }
}
