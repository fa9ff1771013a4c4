/*
 * Exercises the form-definition data classes against the test database. Each test builds its own
 * form under random IDs from NewID, so their rows do not clash. Forms are built either by hand
 * through NewContactsForm or from a freshly created table through GenerateForm. The tests read the
 * definition back through the data classes, through Configure as the runtime loads it, or through
 * myObject saving and listing records. Scalar reads single values straight from SQL where a check
 * needs the stored row itself.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using System.Linq;
using Bramero.Vision.Lib;
using Bramero.Vision.Lib.Data;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace VisionLibTest
{
    /// <summary>
    /// The designer's side of the form definitions (004 Data): forms, fields, zones, commands, time lines
    /// and users' profiles kept through dtVS_Forms, dtVS_FormFields, dtSYS_Zones, dtVS_FormCmd, dtVS_TLines,
    /// dtVS_FormProfiles and dtVS_FormFieldProfiles (004_BrameroVisionLib/sql/10_VS_FormsData.sql), and
    /// forms generated from a table, run by the runtime afterwards.
    /// </summary>
    [TestClass]
    public class FormsDataTest
    {
        /// <summary>
        /// Appends eight uppercase hex digits of a new GUID to the prefix, giving for example TF_
        /// followed by eight characters, short enough for an ID and a table name.
        /// </summary>
        static string NewID(string prefix) { return prefix + "_" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant(); }

        static object Scalar(string sql, params object[] values)
        {
            using (SqlConnection c = new SqlConnection(TestShared.SqlStandIn.ConnectionString))
            using (SqlCommand cmd = new SqlCommand(sql, c))
            {
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
                c.Open();
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// Caption and name both take the field ID, and the field is always visible; the result of
        /// DB_Update is returned as the created field.
        /// </summary>
        static dtVS_FormFields Field(string formId, string fieldId, string controlType, string dataTypeSql, string zone, int row, int col, int gridIndex)
        {
            return new dtVS_FormFields
            {
                F_FormID = formId, F_FieldID = fieldId, F_FieldName = fieldId, F_Caption = fieldId, F_ControlType = controlType,
                F_DataTypeSQL = dataTypeSql, F_Visible = true, F_PanelGroup = zone, F_NoRow = row, F_NoColumn = col, F_GridColIndex = gridIndex
            }.DB_Update();
        }

        /// <summary>A form over VS_DemoContacts with ID, Name and City in zone A and Notes in zone B.</summary>
        static string NewContactsForm()
        {
            string id = NewID("TF");
            // A V2 form places its fields in zones, which is why the two zones below are created
            // with it.
            new dtVS_Forms { F_FormID = id, F_Title = "Kontakty (projekt)", F_TableName = "VS_DemoContacts", F_FormVersion = "V2", F_LangID = "PL", F_ShowGrid = true, F_PageSize = 10, F_ObjType = "MST" }.DB_Update();
            new dtSYS_Zones { F_FormID = id, F_ZoneID = "A", F_Title = "Dane", F_Type = "PANEL", F_RowNo = 1, F_ColNo = 1, F_Visible = true }.DB_Update();
            new dtSYS_Zones { F_FormID = id, F_ZoneID = "B", F_Title = "Notatki", F_Type = "PANEL", F_RowNo = 2, F_ColNo = 1, F_Visible = true }.DB_Update();
            new dtVS_FormFields
            {
                // The key field is a label, so it is shown but not edited, and it is listed first
                // in the grid.
                F_FormID = id, F_FieldID = "ID", F_FieldName = "ID", F_Caption = "Id", F_ControlType = "LBL", F_DataTypeSQL = "int",
                F_IsPK = true, F_b1 = true, F_Is2Dir = true, F_Visible = true, F_PanelGroup = "A", F_NoRow = 1, F_NoColumn = 1, F_GridColIndex = 1
            }.DB_Update();
            Field(id, "Name", "TXT", "nvarchar(100)", "A", 2, 1, 2);
            Field(id, "City", "TXT", "nvarchar(100)", "A", 3, 1, 3);
            // Grid index 0 keeps Notes out of the grid columns, as the list of visible columns in
            // the first test shows: ID, City, Name.
            Field(id, "Notes", "MTX", "Text", "B", 1, 1, 0);
            return id;
        }

        /// <summary>A new table (columns with the prefix GEN) and the form generated from it, 2 columns wide.</summary>
        static string GenerateForm(out string table)
        {
            // Columns share the prefix GEN so the generator can strip it for captions, e.g.
            // GEN_Amount becomes Amount.
            table = NewID("GT");
            TestShared.SqlStandIn.Sql("CREATE TABLE " + table + " (GEN_ID int IDENTITY(1,1) NOT NULL PRIMARY KEY, GEN_Name nvarchar(100) NOT NULL, "
                + "GEN_Amount decimal(10,2) NULL, GEN_Active bit NOT NULL, GEN_Born datetime NULL, GEN_Notes ntext NULL, GEN_CREUSER nvarchar(50) NULL)");
            string formId = NewID("GF");
            // Passes the table, the form ID, the type MST, two fields per row, the prefix GEN, the
            // group TST and the zone A; the generation test checks prefix, group, layout and zone
            // against these.
            dtVS_Forms.DB_Generate(table, formId, "MST", 2, "GEN", "TST", "A");
            return formId;
        }

        // ---------------- forms, fields, zones ----------------

        [TestMethod]
        public void FormWithFieldsAndZonesIsCreatedReadChangedAndRemoved()
        {
            string id = NewContactsForm();

            dtVS_Forms form = dtVS_Forms.DB_GetByID(id);
            Assert.AreEqual("Kontakty (projekt)", form.F_Title);
            Assert.AreEqual("V2", form.F_FormVersion);
            CollectionAssert.AreEqual(new[] { "ID", "Name", "City", "Notes" }, dtVS_FormFields.DB_GetByFormID(id, null).Select(f => f.F_FieldID).ToArray());
            // The filter cit matches only City among the four field IDs.
            CollectionAssert.AreEqual(new[] { "City" }, dtVS_FormFields.DB_GetByFormID(id, "cit").Select(f => f.F_FieldID).ToArray());
            Assert.AreEqual("Notatki", dtSYS_Zones.DB_GetByID(id, "B").F_Title);

            // the runtime loads the definition
            Configure c = new Configure(id, "admin");
            // Configure finds the key from the field marked F_IsPK.
            Assert.AreEqual("ID", c.PK.Single().F_FieldID);
            CollectionAssert.AreEqual(new[] { "A", "B" }, c.Zones.Select(z => z.F_ZoneID).ToArray());

            // a change of caption, the designer's moves and grid columns
            dtVS_FormFields name = dtVS_FormFields.DB_GetByID("Name", id);
            name.F_Caption = "Nazwisko";
            name.F_SrcControlID = "Name";
            name.DB_Update();
            Assert.AreEqual("Nazwisko", dtVS_FormFields.DB_GetByID("Name", id).F_Caption);
            Assert.AreEqual("Name", dtVS_FormFields.DB_GetByID("Name", id).F_SrcControlID);
            // City moves from row 3 to row 2 and Name from row 2 to row 3, so the move swaps the
            // field with the one above it.
            dtVS_FormFields.DB_MoveTop("City", id);
            Assert.AreEqual(2, dtVS_FormFields.DB_GetByID("City", id).F_NoRow);
            Assert.AreEqual(3, dtVS_FormFields.DB_GetByID("Name", id).F_NoRow);
            dtVS_FormFields.DB_MoveRight("City", id);
            Assert.AreEqual(2, dtVS_FormFields.DB_GetByID("City", id).F_NoColumn);
            // City's grid index moves ahead of Name's, while ID stays first.
            dtVS_FormFields.DB_GridColIndexTop("City", id);
            CollectionAssert.AreEqual(new[] { "ID", "City", "Name" }, dtVS_FormFields.DB_GetByFormIDVisibleColumns(id).Select(f => f.F_FieldID).ToArray());
            // The call toggles Name out of the visible grid columns.
            dtVS_FormFields.DB_GridColIndexShowHide("Name", id);
            CollectionAssert.AreEqual(new[] { "ID", "City" }, dtVS_FormFields.DB_GetByFormIDVisibleColumns(id).Select(f => f.F_FieldID).ToArray());
            dtVS_FormFields.DB_NoVisible("Notes", id);
            Assert.IsFalse(dtVS_FormFields.DB_GetByID("Notes", id).F_Visible);

            dtVS_FormFields city = dtVS_FormFields.DB_GetByID("City", id);
            // The zone is written through F_ZoneID but read back as F_PanelGroup; DB_UpdateDesign
            // also records the user passed to it.
            city.F_ZoneID = "B";
            city.F_ControlOrder = 2;
            city.DB_UpdateDesign("projektant");
            city = dtVS_FormFields.DB_GetByID("City", id);
            Assert.AreEqual("B", city.F_PanelGroup);
            Assert.AreEqual(2, city.F_ControlOrder);
            Assert.AreEqual("projektant", city.F__UserID);
            Assert.IsTrue(city.IsDBField);
            Assert.IsFalse(city.IsButton);

            dtSYS_Zones zone = dtSYS_Zones.DB_GetByID(id, "B");
            zone.F_Title = "Uwagi";
            zone.F_ReadOnly = true;
            zone.DB_Update();
            // Only the form ID and the title Uwagi filter the search; the null, zero and false
            // arguments leave the other columns unfiltered.
            dtSYS_Zones[] found = dtSYS_Zones.DB_Search(null, id, null, "Uwagi", null, 0, 0, 0, 0, false, false, null, false, 0, null, null, null, null, null, null, 0, 0, 0, 0);
            Assert.AreEqual("B", found.Single().F_ZoneID);
            Assert.IsTrue(found.Single().F_ReadOnly);

            // removal
            dtVS_FormFields.DB_Remove("Notes", id);
            Assert.IsNull(dtVS_FormFields.DB_GetByID("Notes", id));
            dtSYS_Zones.DB_Remove(id, "B");
            Assert.IsNull(dtSYS_Zones.DB_GetByID(id, "B"));
            // Removing the form also removes its remaining fields and zones, which the next two
            // checks confirm, the zones directly in SQL.
            dtVS_Forms.DB_Remove(id);
            Assert.IsNull(dtVS_Forms.DB_GetByID(id));
            Assert.AreEqual(0, dtVS_FormFields.DB_GetByFormID(id, null).Length);
            Assert.AreEqual(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM SYS_Zones WHERE FormID = @p0", id)));
        }

        [TestMethod]
        public void FormIsCopiedRenamedAndAFieldCopied()
        {
            string id = NewContactsForm();
            // A null first argument lets the command get a new ID.
            dtVS_FormCmd cmd = dtVS_FormCmd.DB_Add(null, id, null, "HELLO", "MSG Dzień dobry;", "Powitanie");
            new dtVS_TLines { F_FormID = id, F_Caption = "Kontakty", F_FieldStart = "DateFrom", F_FieldEnd = "DateTo" }.DB_Update();

            string copy = NewID("TC");
            // The copy takes the new ID and the group GRP2 and carries fields, zones, commands and
            // time lines with it.
            dtVS_Forms.DB_CopyForm(id, copy, "GRP2");
            dtVS_Forms copied = dtVS_Forms.DB_GetByID(copy);
            Assert.AreEqual("Kontakty (projekt)", copied.F_Title);
            Assert.AreEqual("GRP2", copied.F_GroupID);
            CollectionAssert.AreEqual(new[] { "ID", "Name", "City", "Notes" }, dtVS_FormFields.DB_GetByFormID(copy, null).Select(f => f.F_FieldID).ToArray());
            Assert.IsTrue(dtVS_FormFields.DB_GetByID("ID", copy).F_IsPK);
            Assert.AreEqual(2, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM SYS_Zones WHERE FormID = @p0", copy)));
            dtVS_FormCmd copiedCmd = dtVS_FormCmd.DB_GetByCode(copy, "HELLO");
            Assert.AreEqual("MSG Dzień dobry;", copiedCmd.F_Command);
            // The copied command gets its own ID rather than sharing the source's.
            Assert.AreNotEqual(cmd.F_ID, copiedCmd.F_ID);
            Assert.AreEqual("DateFrom", dtVS_TLines.DB_Search(null, copy, null, null, null, null, null, null, null, null, null, false, false, false, null, null, null).Single().F_FieldStart);
            Assert.AreEqual(4, dtVS_FormFields.DB_GetByFormID(id, null).Length, "the source stays as it was");

            string renamed = NewID("TR");
            // Renaming returns the new ID; the old ID is gone and the fields and commands follow
            // the new one.
            Assert.AreEqual(renamed, dtVS_Forms.DB_ChangeFormName(renamed, copy));
            Assert.IsNull(dtVS_Forms.DB_GetByID(copy));
            Assert.AreEqual(4, dtVS_FormFields.DB_GetByFormID(renamed, null).Length);
            Assert.IsNotNull(dtVS_FormCmd.DB_GetByCode(renamed, "HELLO"));

            // The copy gets the new ID City2 but keeps the source's field name City.
            dtVS_FormFields.DB_CopyControl("City", id, "City2", null);
            Assert.AreEqual("City", dtVS_FormFields.DB_GetByID("City2", id).F_FieldName);
            // Copying onto an existing field ID fails in SQL, and the test checks the message text
            // the database returns.
            SqlException taken = Assert.ThrowsException<SqlException>(() => dtVS_FormFields.DB_CopyControl("City", id, "Name", null));
            StringAssert.Contains(taken.Message, "już istnieje");
        }

        // ---------------- a form from a table ----------------

        [TestMethod]
        public void FormIsGeneratedFromATableAndRunByTheRuntime()
        {
            string table;
            string formId = GenerateForm(out table);

            dtVS_Forms form = dtVS_Forms.DB_GetByID(formId);
            Assert.AreEqual(table, form.F_TableName);
            Assert.AreEqual("GEN", form.F_TablePrefix);
            Assert.AreEqual("TST", form.F_GroupID);
            dtVS_FormFields[] fields = dtVS_FormFields.DB_GetByFormID(formId, null);
            // Captions are the column names without GEN_, and the control type follows the SQL
            // type: key int gives LBL, nvarchar TXT, decimal NTX, bit CHK, datetime DTX and ntext
            // MTX.
            CollectionAssert.AreEqual(new[] { "GEN_ID", "GEN_Name", "GEN_Amount", "GEN_Active", "GEN_Born", "GEN_Notes", "GEN_CREUSER" }, fields.Select(f => f.F_FieldID).ToArray());
            CollectionAssert.AreEqual(new[] { "ID", "Name", "Amount", "Active", "Born", "Notes", "CREUSER" }, fields.Select(f => f.F_Caption).ToArray());
            CollectionAssert.AreEqual(new[] { "LBL", "TXT", "NTX", "CHK", "DTX", "MTX", "TXT" }, fields.Select(f => f.F_ControlType).ToArray());
            CollectionAssert.AreEqual(new[] { "int", "nvarchar(100)", "decimal(10,2)", "bit", "datetime", "ntext", "nvarchar(50)" }, fields.Select(f => f.F_DataTypeSQL).ToArray());
            // With two per row, the field at position i goes to row i/2+1 and column i%2+1; e.g.
            // GEN_CREUSER at position 6 goes to row 4, column 1.
            CollectionAssert.AreEqual(new[] { 1, 1, 2, 2, 3, 3, 4 }, fields.Select(f => f.F_NoRow).ToArray());
            CollectionAssert.AreEqual(new[] { 1, 2, 1, 2, 1, 2, 1 }, fields.Select(f => f.F_NoColumn).ToArray());
            Assert.IsTrue(fields[0].F_IsPK && fields[0].F_b1 && fields[0].F_Is2Dir, "the identity key");
            // Required follows NOT NULL: GEN_Name is NOT NULL and required, while GEN_Amount
            // allows null and is not.
            Assert.IsTrue(fields[1].F_Require);
            Assert.IsFalse(fields[2].F_Require);
            Assert.AreEqual(typeof(decimal), fields[2].F_DataType_);
            Assert.AreEqual(0, fields[5].F_GridColIndex, "a long text is no grid column");

            // the runtime saves a record through it
            myObject o = new myObject(new Configure(formId, "admin"));
            o.GroupID = "USR";
            o.UserID = "admin";
            o.LoadDefaults();
            o.setValue("GEN_Name", "Wygenerowany");
            o.setValue("GEN_Amount", 12.5m);
            // The error message is passed so that a failed save shows its reason in the test
            // output.
            Assert.IsTrue(o.Save(null), o.myError.Message);
            // GEN_ID is an identity column, so the new key is read back from the object after the
            // save.
            int newId = Convert.ToInt32(o.getValue("GEN_ID"));
            Assert.AreEqual("Wygenerowany", Scalar("SELECT GEN_Name FROM " + table + " WHERE GEN_ID = @p0", newId));
            Assert.AreEqual(12.5m, Convert.ToDecimal(Scalar("SELECT GEN_Amount FROM " + table + " WHERE GEN_ID = @p0", newId)));
            // GEN_Active and GEN_CREUSER are never set by the test, yet the row holds false and
            // the user admin.
            Assert.AreEqual(false, Scalar("SELECT GEN_Active FROM " + table + " WHERE GEN_ID = @p0", newId));
            Assert.AreEqual("admin", Scalar("SELECT GEN_CREUSER FROM " + table + " WHERE GEN_ID = @p0", newId));

            // the layout switched to zones
            dtVS_Forms.DB_ChangeVersion(formId);
            Assert.AreEqual("V2", dtVS_Forms.DB_GetByID(formId).F_FormVersion);
            Configure v2 = new Configure(formId, "admin");
            CollectionAssert.AreEqual(new[] { "A" }, v2.Zones.Select(z => z.F_ZoneID).ToArray());
        }

        [TestMethod]
        public void FieldsAreSyncedFromTheTablesSchema()
        {
            string table;
            string formId = GenerateForm(out table);
            dtVS_FormFields.DB_Remove("GEN_Born", formId);
            dtVS_FormFields amount = dtVS_FormFields.DB_GetByID("GEN_Amount", formId);
            amount.F_DataTypeSQL = "int";
            amount.DB_Update();

            // DB_UpdateField restores only the named field's type from the table column.
            dtVS_Forms.DB_UpdateField(formId, "GEN_Amount");
            Assert.AreEqual("decimal(10,2)", dtVS_FormFields.DB_GetByID("GEN_Amount", formId).F_DataTypeSQL);

            // The stale object still holds int, so this writes the wrong type back for
            // DB_UpdateDBTypes to correct.
            amount.DB_Update();
            dtVS_FormFields name = dtVS_FormFields.DB_GetByID("GEN_Name", formId);
            name.F_DataTypeSQL = "nvarchar(10)";
            name.DB_Update();
            // The call corrects the types of fields still on the form but does not re-add the
            // removed GEN_Born.
            dtVS_Forms.DB_UpdateDBTypes(formId);
            Assert.AreEqual("decimal(10,2)", dtVS_FormFields.DB_GetByID("GEN_Amount", formId).F_DataTypeSQL);
            Assert.AreEqual("nvarchar(100)", dtVS_FormFields.DB_GetByID("GEN_Name", formId).F_DataTypeSQL);
            Assert.IsNull(dtVS_FormFields.DB_GetByID("GEN_Born", formId));

            // DB_UpdateStructure re-adds the missing column as a field at row 5, below the last
            // row 4, bringing the form back to seven fields.
            dtVS_Forms.DB_UpdateStructure(formId);
            dtVS_FormFields born = dtVS_FormFields.DB_GetByID("GEN_Born", formId);
            Assert.AreEqual("DTX", born.F_ControlType);
            Assert.AreEqual("datetime", born.F_DataTypeSQL);
            Assert.AreEqual(5, born.F_NoRow, "below the last row");
            Assert.AreEqual(7, dtVS_FormFields.DB_GetByFormID(formId, null).Length);
        }

        [TestMethod]
        public void SaveProcedureAndUpdateTextAreGeneratedForAForm()
        {
            string table = NewID("GP");
            TestShared.SqlStandIn.Sql("CREATE TABLE " + table + " (Code nvarchar(20) NOT NULL PRIMARY KEY, Name nvarchar(100) NULL, Qty int NULL)");
            string formId = NewID("GP");
            dtVS_Forms.DB_Generate(table, formId, "MST", 1, null, null, null);

            string proc = dtVS_Forms.DB_GenerateProcUpdate(formId);
            // The text uses CRLF line breaks and four-space indents, with one parameter per column
            // in table order.
            StringAssert.StartsWith(proc, "CREATE PROCEDURE [dbo].[" + table + "_Update]\r\n    @Code nvarchar(20),\r\n    @Name nvarchar(100),\r\n    @Qty int\r\nAS");
            TestShared.SqlStandIn.Sql(proc);
            string update = dtVS_Forms.DB_GenerateUpdateProc(formId);
            // The placeholder [PARAMETRY] is replaced at runtime by the column parameters, as the
            // SQLUpdate check below shows.
            Assert.AreEqual("EXEC dbo.[" + table + "_Update] [PARAMETRY]", update);

            dtVS_Forms form = dtVS_Forms.DB_GetByID(formId);
            form.F_SQLUpdate = update;
            form.DB_Update();

            myObject o = new myObject(new Configure(formId, "admin"));
            o.GroupID = "USR";
            o.UserID = "admin";
            o.LoadDefaults();
            o.setValue("Code", "A1");
            o.setValue("Name", "Pierwszy");
            o.setValue("Qty", 3);
            StringAssert.Contains(o.SQLUpdate, "EXEC dbo.[" + table + "_Update] @Code, @Name, @Qty");
            Assert.IsTrue(o.Save(null), o.myError.Message);
            o.setValue("Name", "Zmieniony");
            // A second save with the same Code updates the row instead of adding one, so the count
            // stays at 1.
            Assert.IsTrue(o.Save(null), o.myError.Message);
            Assert.AreEqual(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM " + table)));
            Assert.AreEqual("Zmieniony", Scalar("SELECT Name FROM " + table + " WHERE Code = 'A1'"));
            Assert.AreEqual(3, Scalar("SELECT Qty FROM " + table + " WHERE Code = 'A1'"));
        }

        [TestMethod]
        public void GridOfATableWithDeletedRowsGetsItsAddWhere()
        {
            string table = NewID("GD");
            TestShared.SqlStandIn.Sql("CREATE TABLE " + table + " (ID int IDENTITY(1,1) NOT NULL PRIMARY KEY, Name nvarchar(50) NULL, DELETED bit NULL)");
            TestShared.SqlStandIn.Sql("INSERT INTO " + table + " (Name, DELETED) VALUES ('widoczny', 0)");
            TestShared.SqlStandIn.Sql("INSERT INTO " + table + " (Name, DELETED) VALUES ('usunięty', 1)");
            string formId = NewID("GD");
            dtVS_Forms.DB_Generate(table, formId, "LST", 1, null, null, null);
            dtVS_FormFields.DB_Remove("DELETED", formId);

            // The call takes no form and returns a count as text, so any number from 1 up means at
            // least this form was given a filter.
            Assert.IsTrue(int.Parse(dtVS_Forms.DB_GenerateAddWhere()) >= 1);
            // The filter is set even though the DELETED field was removed from the form, and
            // ISNULL lets rows with a null DELETED through.
            Assert.AreEqual("ISNULL([DELETED], 0) = 0", dtVS_Forms.DB_GetByID(formId).F_AddWhere);

            myObject o = new myObject(new Configure(formId, "admin"));
            o.GroupID = "USR";
            o.UserID = "admin";
            o.LoadGridTable();
            Assert.IsFalse(o.myError.IsError, o.myError.Message);
            // Only the row with DELETED 0 reaches the grid's List table.
            CollectionAssert.AreEqual(new[] { "widoczny" }, o.Dataset.Tables["List"].Rows.Cast<System.Data.DataRow>().Select(r => r["Name"].ToString()).ToArray());
        }

        // ---------------- users' profiles ----------------

        [TestMethod]
        public void FormAndFieldProfilesAreKeptPerUser()
        {
            string id = NewContactsForm();
            dtVS_FormProfiles.DB_Update(id, "ewa", 300, 800, 600, 400, 20, 25, 18, 200, 300, "Name", 0, 0, 0, 0, 2, null);
            dtVS_FormProfiles.DB_Update(id, "jan", 250, 700, 0, 0, 0, 10, 0, 0, 0, null, 0, 0, 0, 0, 0, null);
            // This overload sets only the default data spy and leaves the sizes written above
            // unchanged.
            dtVS_FormProfiles.DB_Update(id, "ewa", "DEMO_KRAKOW");
            dtVS_FormProfiles ewa = dtVS_FormProfiles.DB_GetByID(id, "ewa");
            Assert.AreEqual("DEMO_KRAKOW", ewa.F_DefaultDataSpy);
            Assert.AreEqual(300, ewa.F_GridHeight, "setting the data spy keeps the sizes");
            Assert.AreEqual(25, ewa.F_PageSize);
            Assert.AreEqual("Name", ewa.F_CustOrder);
            // Only ewa was saved with page size 25, since jan has 10, so the search finds her
            // alone.
            Assert.AreEqual("ewa", dtVS_FormProfiles.DB_Search(id, null, 0, 0, 0, 0, 0, 25, 0, 0, 0, null, 0, 0, 0, 0, 0, null).Single().F_UserID);

            dtVS_FormFields city = dtVS_FormFields.DB_GetByID("City", id);
            city.F_NoCustomize = true;
            city.DB_Update();
            dtVS_FormFieldProfiles.DB_Update(id, "Name", "ewa", 2, 150, "Nazwisko", true);
            dtVS_FormFieldProfiles.DB_Update(id, "City", "ewa", 1, 120, null, true);
            dtVS_FormFieldProfiles.DB_Update(id, "Name", "jan", 1, 90, null, false);
            dtVS_FormFieldProfiles[] cols = dtVS_FormFieldProfiles.DB_GetByFormID(id, "ewa");
            // Name was given order 2 and City order 1, so City is listed first.
            CollectionAssert.AreEqual(new[] { "City", "Name" }, cols.Select(p => p.F_FieldID).ToArray());
            Assert.IsTrue(cols[0].F_NoCustomize, "the field is locked by the designer");
            Assert.AreEqual("Nazwisko", cols[1].F_GridColCaption);
            Assert.AreEqual(150, dtVS_FormFieldProfiles.DB_GetByID("Name", id, "ewa").F_GridColWidth);

            dtVS_FormFieldProfiles.DB_Remove("City", id, "ewa");
            Assert.AreEqual(1, dtVS_FormFieldProfiles.DB_GetByFormID(id, "ewa").Length);
            dtVS_FormFieldProfiles.DB_RemoveByFormID(id, "ewa");
            Assert.AreEqual(0, dtVS_FormFieldProfiles.DB_GetByFormID(id, "ewa").Length);
            Assert.AreEqual(1, dtVS_FormFieldProfiles.DB_GetByFormID(id, "jan").Length, "another user's columns stay");
            // A null user removes the form's profiles for every user, so jan's profile goes as
            // well.
            dtVS_FormProfiles.DB_RemoveByFormID(id, null);
            Assert.IsNull(dtVS_FormProfiles.DB_GetByID(id, "jan"));
        }

        // ---------------- commands and time lines ----------------

        [TestMethod]
        public void FormCommandsAndTimeLinesAreKept()
        {
            string id = NewContactsForm();
            dtVS_FormCmd added = dtVS_FormCmd.DB_Add(null, id, "City", "CHECK", "MSG Sprawdź miasto;", "Sprawdzenie");
            Assert.IsFalse(string.IsNullOrEmpty(added.F_ID));
            Assert.AreEqual("MSG Sprawdź miasto;", dtVS_FormCmd.DB_GetByCode(id, "CHECK").F_Command);
            // A second command with the same code on the same form is refused by SQL.
            SqlException twice = Assert.ThrowsException<SqlException>(() => dtVS_FormCmd.DB_Add(null, id, null, "CHECK", "REFRESH;", null));
            StringAssert.Contains(twice.Message, "już istnieje");
            dtVS_FormCmd changed = dtVS_FormCmd.DB_Update(added.F_ID, id, "City", "CHECK", "REFRESH;", "Odświeżenie");
            // The update keeps the command's ID and replaces its text.
            Assert.AreEqual(added.F_ID, changed.F_ID);
            Assert.AreEqual("REFRESH;", dtVS_FormCmd.DB_GetByID(added.F_ID).F_Command);

            dtVS_Forms.DB_AddStatements(id);
            // DB_AddStatements adds ADDNEW, DELETE, REFRESH and SAVE next to the existing CHECK,
            // and the list comes back sorted by code.
            CollectionAssert.AreEqual(new[] { "ADDNEW", "CHECK", "DELETE", "REFRESH", "SAVE" }, dtVS_FormCmd.DB_GetByFormID(id).Select(c => c.F_Code).ToArray());
            Assert.AreEqual("SAVE;", dtVS_FormCmd.DB_Search(null, id, null, "SAVE", null, null).Single().F_Command);
            dtVS_FormCmd.DB_Remove(added.F_ID);
            Assert.IsNull(dtVS_FormCmd.DB_GetByCode(id, "CHECK"));

            dtVS_TLines line = new dtVS_TLines { F_FormID = id, F_Caption = "Kontakty", F_FieldGroup = "City", F_FieldStart = "DateFrom", F_FieldEnd = "DateTo", F_UnitTL1 = "Day", F_AllowResizeH = true }.DB_Update();
            // The time line gets its ID when it is first saved.
            Assert.IsFalse(string.IsNullOrEmpty(line.F_TLineID));
            dtVS_TLines read = dtVS_TLines.DB_GetByID(line.F_TLineID);
            Assert.AreEqual("DateFrom", read.F_FieldStart);
            Assert.IsTrue(read.F_AllowResizeH);
            read.F_BGColor = "#ffcc00";
            read.DB_Update();
            Assert.AreEqual("#ffcc00", dtVS_TLines.DB_Search(null, id, null, "City", null, null, null, null, null, null, null, true, false, false, null, null, null).Single().F_BGColor);
            dtVS_TLines.DB_Remove(line.F_TLineID);
            Assert.IsNull(dtVS_TLines.DB_GetByID(line.F_TLineID));
        }

        // ---------------- autocomplete ----------------

        [TestMethod]
        public void AutocompleteQueryOfAFieldFindsItsValues()
        {
            // With no own query set, DB_GetACSql builds one over the field that takes the typed
            // prefix as @prefixText.
            string sql = dtVS_FormFields.DB_GetACSql("DEMO_CONTACTS", "City");
            using (SqlConnection c = new SqlConnection(TestShared.SqlStandIn.ConnectionString))
            using (SqlCommand cmd = new SqlCommand(sql, c))
            {
                cmd.Parameters.AddWithValue("@prefixText", "Kra");
                c.Open();
                Assert.AreEqual("Kraków", cmd.ExecuteScalar());
            }

            string id = NewContactsForm();
            dtVS_FormFields name = dtVS_FormFields.DB_GetByID("Name", id);
            name.F_ACSql = "SELECT Name FROM VS_DemoContacts WHERE Name LIKE @prefixText + '%'";
            name.DB_Update();
            // A query set on the field is returned exactly as stored.
            Assert.AreEqual(name.F_ACSql, dtVS_FormFields.DB_GetACSql(id, "Name"));
        }

        /// <summary>An input of a page, as the v4 controls are: a text box with the control's state.</summary>
        class Input : System.Web.UI.WebControls.TextBox, Bramero.Base.Controls_v4.Iv4Control
        {
            /// <summary>
            /// These four properties are the state the validator reads from the control.
            /// </summary>
            public bool v4ReadOnly { get; set; }
            public bool v4Visible { get; set; }
            public bool v4Require { get; set; }
            public string v4Format { get; set; }
        }

        [TestMethod]
        public void FieldsOptionsAndClientRulesFollowItsSettings()
        {
            string id = NewContactsForm();
            new dtVS_FormFields
            {
                F_FormID = id, F_FieldID = "Qty_Total", F_FieldName = "Qty_Total", F_ControlType = "NTX", F_Require = true, F_Visible = true,
                F_PanelGroup = "A", F_NoRow = 4, F_NoColumn = 1, F_ControlSource = "PUP;DEMO_CONTACTS;QSC=ID=5;", F_ValidateErrMessage = "Podaj ilość"
            }.DB_Update();
            dtVS_FormFields qty = dtVS_FormFields.DB_GetByID("Qty_Total", id);
            Assert.AreEqual("DEMO_CONTACTS", qty.Options_GetFormID());
            Assert.AreEqual("ID=5", qty.Options_QSC);

            Input box = new Input { ID = "ctl00_Main_Qty_Total", v4Visible = true, v4Require = true, v4Format = "F2" };
            Bramero.Base.Controls_v4.v4ControlOptions rules = qty.getValidator(box);
            // Required gives required:true,minlength:1; the format F2 gives a regex with a comma
            // separator and up to 2 decimals.
            Assert.AreEqual("required:true,minlength:1,regex:'(\\s)*([0-9\\s]*)(\\,?)([0-9]{0,2})',", rules.ValidRules);
            StringAssert.Contains(rules.ValidMessages, "regex:'Podaj ilość',");
            // Underscores before the field ID become $, giving ctl00$Main$Qty_Total, while the
            // field's own Qty_Total is kept.
            Assert.AreEqual("ctl00$Main$Qty_Total", rules.ControlName);
            Assert.AreEqual(id, rules.FormID);
            box.v4Format = "f3";
            // The lowercase format f3 is read the same way and allows up to 3 decimals.
            StringAssert.Contains(qty.getValidator(box).ValidRules, "([0-9]{0,3})',");
            box.v4ReadOnly = true;
            Assert.IsNull(qty.getValidator(box), "a read-only control gets no rules");
        }

        // ---------------- the mistake ----------------

        [TestMethod]
        public void SortingFieldsWithSomethingElseAmongThemIsRefused()
        {
            string id = NewContactsForm();
            // Fields sort by ordinal ID, so City comes before ID, Name and Notes.
            dtVS_FormFieldsComparer byId = new dtVS_FormFieldsComparer { ComparisonMethod = dtVS_FormFieldsComparer.ComparisonType.FieldID };
            ArrayList fields = new ArrayList(dtVS_FormFields.DB_GetByFormID(id, null));
            fields.Sort(byId);
            CollectionAssert.AreEqual(new[] { "City", "ID", "Name", "Notes" }, fields.Cast<dtVS_FormFields>().Select(f => f.F_FieldID).ToArray());

            fields.Add("Phone");
            Exception e = null;
            // ArrayList.Sort wraps a comparer's exception in an InvalidOperationException, so the
            // loop below walks the inner exceptions to find the ArgumentException.
            try { fields.Sort(byId); }
            catch (Exception x) { e = x; }
            while (e != null && !(e is ArgumentException)) e = e.InnerException;
            Assert.IsNotNull(e, "the comparer refuses an element that is not a field");
            Assert.AreEqual("Object is not of type dtVS_FormFields.", e.Message);
        }
    }
}
