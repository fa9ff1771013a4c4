/*
 * Checks that field, button and tab rights, form grants, groups, departments, saved filters and
 * data-spy views written through the data classes are read back by their lookups and taken up by a
 * myObject opened on the sample form. NewID gives each test its own users, groups, menus and
 * forms, so rows left by other tests or earlier runs do not match. Open builds the runtime object
 * for a user and group. LoadRights, InitializeTabRights with LoadRightsTab, or LoadGridTable then
 * read what the test saved. Within a test the steps run as grant, check, revoke, check again, and
 * the later asserts depend on the earlier removals having run.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Bramero.Vision.Lib;
using Bramero.Vision.Lib.Data;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace VisionLibTest
{
    /// <summary>
    /// The rights side of the Vision data classes (004, sql/20_VS_RightsData.sql): rights, groups, tabs,
    /// departments, filters and data-spy views, kept through the classes and seen by the runtime
    /// (Configure + myObject on the sample form DEMO_CONTACTS of sql/03_VS_Demo.sql).
    /// </summary>
    [TestClass]
    public class RightsDataTest
    {
        /// <summary>
        /// The form every runtime check opens; field, button and tab rights below are keyed by this
        /// form id.
        /// </summary>
        const string Form = "DEMO_CONTACTS";

        /// <summary>
        /// Prefix plus the first 10 hex digits of a GUID in "N" format (32 digits, no hyphens),
        /// e.g. "u" + "3f2a9c0b1d" gives the 11-character key "u3f2a9c0b1d".
        /// </summary>
        static string NewID(string prefix) { return prefix + Guid.NewGuid().ToString("N").Substring(0, 10); }

        /// <summary>
        /// The object is configured for Form and the user, then given GroupID and UserID; the group
        /// is what group conditions and tab-group grants are matched against, so it must be set
        /// before LoadRights or LoadRightsTab is called.
        /// </summary>
        static myObject Open(string userId, string groupId)
        {
            myObject o = new myObject(new Configure(Form, userId));
            o.GroupID = groupId;
            o.UserID = userId;
            return o;
        }

        static string[] ListedNames(myObject o)
        {
            // Reads the Name column of the dataset's "List" table in row order, so it expects
            // LoadGridTable to have filled that table first.
            return o.Dataset.Tables["List"].Rows.Cast<DataRow>().Select(r => r["Name"].ToString()).ToArray();
        }

        [TestMethod]
        public void FieldAndButtonRightsOfAUserAreGrantedSeenAndRevoked()
        {
            string user = NewID("u");
            dtVS_Rights.DB_Update(user, Form, "City", "R", null, "1", null, null, null);
            dtVS_Rights saved = dtVS_Rights.DB_Update(user, Form, "SAVE", "H");
            saved.F_rReadOnly = "1";
            saved.F_rVisible = "0";
            saved.DB_Update();

            dtVS_Rights city = dtVS_Rights.DB_GetByID("", "City", Form, user);
            Assert.AreEqual("1", city.F_rReadOnly);
            Assert.AreEqual("", city.F_Cond);
            Assert.IsNull(city.F_rVisible);
            // Rights of one user on the form come back in field order, City before SAVE.
            CollectionAssert.AreEqual(new[] { "City", "SAVE" }, dtVS_Rights.DB_GetByObjectIDForUser(user, Form).Select(r => r.F_FieldID).ToArray());
            // Null arguments put no limit on the search, so user plus field "SAVE" leaves the
            // single row with rights "H".
            Assert.AreEqual("H", dtVS_Rights.DB_Search(user, null, "SAVE", null, null, null, null, null, null).Single().F_Rights);

            myObject o = Open(user, "USR");
            // Field rights and button rights are built as separate SQL strings, one column per
            // flag: City's read-only "1" gives "(1) AS [READONLY_City]", and SAVE's visible "0"
            // gives "(0) AS [VISIBLE_SAVE]".
            StringAssert.Contains(o.SQLGetFieldRight, "(1) AS [READONLY_City]");
            StringAssert.Contains(o.SQLGetButtonRight, "(0) AS [VISIBLE_SAVE]");
            o.LoadRights();
            Assert.IsFalse(o.myError.IsError, o.myError.Message);
            // CustomReadOnly is 1 for a field with a read-only right and -1 for a field with no
            // right at all (Name), so -1 means unset.
            Assert.AreEqual(1, o.getField("City").CustomReadOnly);
            Assert.AreEqual(-1, o.getField("Name").CustomReadOnly);
            Assert.AreEqual(1, o.myConfigure.Form.CustomSAVEReadOnly);
            Assert.AreEqual(0, o.myConfigure.Form.CustomSAVEVisible);

            dtVS_Rights.DB_Remove("", "City", Form, user);
            dtVS_Rights.DB_RemoveByControlID(Form, "SAVE", "");
            Assert.IsNull(dtVS_Rights.DB_GetByID("", "City", Form, user));
            Assert.AreEqual(0, dtVS_Rights.DB_GetByObjectIDForUser(user, Form).Length);
            Assert.AreEqual(1, dtVS_Rights.DB_GetByObjectIDForUser("guest", Form).Count(r => r.F_FieldID == "DELETE"), "another item of the form stays");

            // A throwaway form: DB_RemoveByFormID drops the rows of both users at once, so a
            // search by that form alone finds nothing.
            string scratch = NewID("F");
            dtVS_Rights.DB_Update(user, scratch, "City", "R");
            dtVS_Rights.DB_Update("guest", scratch, "City", "R");
            dtVS_Rights.DB_RemoveByFormID(scratch);
            Assert.AreEqual(0, dtVS_Rights.DB_Search(null, scratch, null, null, null, null, null, null, null).Length);

            // A fresh object reads the rights from the database at LoadRights, so after the
            // removals City and both SAVE flags are back to -1.
            myObject after = Open(user, "USR");
            after.LoadRights();
            Assert.AreEqual(-1, after.getField("City").CustomReadOnly);
            Assert.AreEqual(-1, after.myConfigure.Form.CustomSAVEReadOnly);
            Assert.AreEqual(-1, after.myConfigure.Form.CustomSAVEVisible);
        }

        [TestMethod]
        public void RightUnderAGroupConditionAppliesOnlyInThatGroup()
        {
            // A new group with a unique id, so its condition below matches no other test's object.
            dtVS_Groups group = dtVS_Groups.DB_Update(NewID("G"), "Goście");
            string user = NewID("u");
            // The condition text is stored with the right and evaluated against the object's own
            // group, so the right applies only while GroupID equals this group's id.
            dtVS_Rights.DB_Update(user, Form, "Name", "R", "@_GroupID = '" + group.F_GroupID + "'", "1", "1", null, null);

            myObject inGroup = Open(user, group.F_GroupID);
            inGroup.LoadRights();
            Assert.IsFalse(inGroup.myError.IsError, inGroup.myError.Message);
            Assert.AreEqual(1, inGroup.getField("Name").CustomReadOnly);

            // Same user, other group: the condition is false, so Name stays unset (-1).
            myObject otherGroup = Open(user, "USR");
            otherGroup.LoadRights();
            Assert.AreEqual(-1, otherGroup.getField("Name").CustomReadOnly);

            dtVS_Rights.DB_RemoveByControlID(Form, "Name", "@_GroupID = '" + group.F_GroupID + "'");
            Assert.AreEqual(0, dtVS_Rights.DB_GetByObjectIDForUser(user, Form).Length);
            dtVS_Groups.DB_Remove(group.F_GroupID);
        }

        [TestMethod]
        public void TabRightsOfUsersAndGroupsAreGrantedSeenAndRevoked()
        {
            string menu = NewID("M"), user = NewID("u"), member = NewID("u");
            dtVS_Tabs.DB_Update(menu, "LIST", "Lista", Form, null, 1, 1, null, false, null, null);
            dtVS_Tabs.DB_Update(menu, "OLD", "Stara", Form, null, 1, 2, null, true, null, null);
            // The instance DB_Update returns the saved row; CARD is tab 3 with Visible 0.
            dtVS_Tabs hidden = new dtVS_Tabs { F_MenuID = menu, F_TabName = "CARD", F_TabCaption = "Karta", F_FormID = Form, F_Visible = 0, F_TabOrder = 3 }.DB_Update();
            Assert.AreEqual("CARD", hidden.F_TabName);
            // Tabs of a menu come back in tab order: LIST, OLD, CARD.
            CollectionAssert.AreEqual(new[] { "LIST", "OLD", "CARD" }, dtVS_Tabs.DB_GetByMenuID(menu).Select(t => t.F_TabName).ToArray());
            Assert.IsTrue(dtVS_Tabs.DB_GetByID(menu, "OLD").F_NoUsed);

            // Grants the whole tab group (the menu id) to the user; the returned row carries it as
            // F_TabGroup.
            dtVS_TabRights granted = dtVS_TabRights.DB_Update(user, menu);
            Assert.AreEqual(menu, granted.F_TabGroup);
            Assert.AreEqual(menu, dtVS_TabRights.DB_GetByUserID(user).Single().F_TabGroup);
            string rights = dtVS_Tabs.DB_TABGetRightsByFormID(Form, user, menu, "");
            StringAssert.StartsWith(rights, "SELECT (1) AS [VISIBLE_LIST],(0) AS [READONLY_LIST],(0) AS [VISIBLE_OLD]");
            Assert.AreEqual(rights, dtVS_Tabs.DB_FORMGetRightsByFormID(Form, user, menu));
            // Only LIST is usable: OLD is marked not used and CARD is not visible.
            CollectionAssert.AreEqual(new[] { "LIST" }, dtVS_Tabs.DB_TABGetToUseByMenuID(menu, null, "PL", user).Select(t => t.F_TabName).ToArray());

            myObject o = Open(user, "USR");
            // InitializeTabRights must run before LoadRightsTab; each tab is shown as
            // "ControlID:Visible:ReadOnly", with only LIST visible and nothing read-only while the
            // grant holds.
            o.InitializeTabRights(menu);
            CollectionAssert.AreEqual(new[] { "LIST:1:0", "OLD:0:0", "CARD:0:0" },
                o.LoadRightsTab(menu).Select(t => t.ControlID + ":" + t.Visible + ":" + t.ReadOnly).ToArray());

            // a tab group given to a group is used by its members
            string group = NewID("G");
            // A grant to the group id: passing the group to DB_TABGetToUseByMenuID gives its
            // member LIST without a personal grant.
            dtVS_TabRights.DB_Update(group, menu);
            CollectionAssert.AreEqual(new[] { "LIST" }, dtVS_Tabs.DB_TABGetToUseByMenuID(menu, group, "PL", member).Select(t => t.F_TabName).ToArray());
            CollectionAssert.AreEqual(new[] { "LIST" }, dtVS_Tabs.DB_GetVisibleByMenuID(menu, group, "PL").Select(t => t.F_TabName).ToArray());
            // With group "USR" neither the member nor the group holds a grant, so no tab is
            // usable.
            Assert.AreEqual(0, dtVS_Tabs.DB_TABGetToUseByMenuID(menu, "USR", "PL", member).Length);

            // After the user's grant is removed, every tab reads 0:1, hidden and read-only.
            dtVS_TabRights.DB_Remove(menu, user);
            Assert.IsNull(dtVS_TabRights.DB_GetByID(menu, user));
            myObject revoked = Open(user, "USR");
            revoked.InitializeTabRights(menu);
            CollectionAssert.AreEqual(new[] { "LIST:0:1", "OLD:0:1", "CARD:0:1" },
                revoked.LoadRightsTab(menu).Select(t => t.ControlID + ":" + t.Visible + ":" + t.ReadOnly).ToArray());

            // a tab group of one tab still gives its rights string (two fragments a tab)
            dtVS_Tabs.DB_CopyTab(menu, "LIST", menu + "1", "ONLY");
            // The copy lives in menu + "1", which the user was never granted, so ONLY is hidden
            // and read-only; with a single tab the string holds exactly its two fragments.
            Assert.AreEqual("SELECT (0) AS [VISIBLE_ONLY],(1) AS [READONLY_ONLY]", dtVS_Tabs.DB_TABGetRightsByFormID(Form, user, menu + "1", ""));
            dtVS_Tabs.DB_Remove(menu + "1", "ONLY");

            // Copying LIST to LIST2 makes four tabs in the menu, so DB_CopyTabs puts four tabs,
            // each captioned "Kopia", under menu + "C".
            dtVS_Tabs.DB_CopyTab(menu, "LIST", menu, "LIST2");
            dtVS_Tabs.DB_CopyTabs(menu, menu + "C", "Kopia");
            Assert.AreEqual(4, dtVS_Tabs.DB_GetByMenuID(menu + "C").Count(t => t.F_TabCaption == "Kopia"));
            dtVS_Tabs.DB_Remove(menu, "LIST2");
            dtVS_Tabs.DB_RemoveByMenuID(menu + "C");
            // With LIST2 and the copy removed, the menu is back to its three tabs.
            Assert.AreEqual(3, dtVS_Tabs.DB_GetGroup(menu).Length);
        }

        [TestMethod]
        public void FormRightsOfAUserAreGrantedAndRevoked()
        {
            string user = NewID("u");
            dtVS_FormRights first = dtVS_FormRights.DB_Update(user, Form);
            Assert.AreEqual(user, first.F_UserID);
            new dtVS_FormRights { F_UserID = user, F_FormID = "DEMO_CONTACTS_TL" }.DB_Update();
            dtVS_FormRights.DB_Update(user, Form);   // granted twice: still one grant
            CollectionAssert.AreEqual(new[] { Form, "DEMO_CONTACTS_TL" }, dtVS_FormRights.DB_GetByUserID(user).Select(r => r.F_FormID).ToArray());

            // Removing one form's grant leaves the other; DB_RemoveByUserID then clears the rest,
            // and a search with a null form matches any form.
            dtVS_FormRights.DB_Remove(Form, user);
            Assert.IsNull(dtVS_FormRights.DB_GetByID(Form, user));
            Assert.IsNotNull(dtVS_FormRights.DB_GetByID("DEMO_CONTACTS_TL", user));
            dtVS_FormRights.DB_RemoveByUserID(user);
            Assert.AreEqual(0, dtVS_FormRights.DB_Search(user, null).Length);
        }

        [TestMethod]
        public void GroupsAndTheirMembers()
        {
            string name = NewID("Grupa ");
            // An empty id asks for a new one; 36 characters is the length of a hyphenated GUID
            // string.
            dtVS_Groups g = dtVS_Groups.DB_Update("", name);
            Assert.AreEqual(36, g.F_GroupID.Length, "a new group gets an id");
            Assert.AreEqual(name, dtVS_Groups.DB_GetByID(g.F_GroupID).F_GroupName);
            Assert.AreEqual(g.F_GroupID, dtVS_Groups.DB_Search(null, name).Single().F_GroupID);
            // Saving with an existing id renames the group rather than adding a second one.
            new dtVS_Groups { F_GroupID = g.F_GroupID, F_GroupName = name + " 2" }.DB_Update();
            Assert.AreEqual(name + " 2", dtVS_Groups.DB_GetByID(g.F_GroupID).F_GroupName);
            Assert.IsTrue(dtVS_Groups.DB_GetSorted().Any(x => x.F_GroupID == g.F_GroupID));
            dtVS_Groups.DB_Remove(g.F_GroupID);
            Assert.IsNull(dtVS_Groups.DB_GetByID(g.F_GroupID));

            string tag = NewID("");
            // A null id and a null parent create a top-level group, listed by DB_GetMain; its
            // children are not listed there.
            dtVS_FormGroups main = dtVS_FormGroups.DB_Update(null, null, "Kadry " + tag);
            dtVS_FormGroups b = dtVS_FormGroups.DB_Update("", main.F_GroupID, "B " + tag);
            dtVS_FormGroups a = dtVS_FormGroups.DB_Update("", main.F_GroupID, "A " + tag);
            dtVS_FormGroups sub = dtVS_FormGroups.DB_Update("", a.F_GroupID, "A1 " + tag);
            Assert.IsTrue(dtVS_FormGroups.DB_GetMain().Any(x => x.F_GroupID == main.F_GroupID));
            Assert.IsFalse(dtVS_FormGroups.DB_GetMain().Any(x => x.F_GroupID == a.F_GroupID));
            // B is created before A but listed after it, so children come back by name ("A tag"
            // before "B tag"), not by creation.
            CollectionAssert.AreEqual(new[] { a.F_GroupID, b.F_GroupID }, dtVS_FormGroups.DB_GetByParentID(main.F_GroupID).Select(x => x.F_GroupID).ToArray());

            // a removed group's members move up to its parent
            dtVS_FormGroups.DB_Remove(a.F_GroupID);
            // Sub ("A1 tag") now sits beside B under main and still sorts before it.
            CollectionAssert.AreEqual(new[] { sub.F_GroupID, b.F_GroupID }, dtVS_FormGroups.DB_GetByParentID(main.F_GroupID).Select(x => x.F_GroupID).ToArray());
            Assert.AreEqual(main.F_GroupID, dtVS_FormGroups.DB_GetByID(sub.F_GroupID).F_ParentID);
        }

        [TestMethod]
        public void DepartmentsAreRead()
        {
            string id = NewID("D");
            // Raw insert: the department is only read here, and DepartmentKRS is left out so it
            // reads back null.
            TestShared.SqlStandIn.Sql("INSERT INTO VS_Departments (DepartmentID, DepartmentName, DepartmentCity, BankAccount, HeaderTextSql, BootstrapTheme) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)",
                id, "Oddział Kraków", "Kraków", "12 1020 0000 0000 0000 0000 0001", true, "cerulean");

            dtVS_Departments d = dtVS_Departments.DB_GetByID(id);
            Assert.AreEqual("Oddział Kraków", d.F_DepartmentName);
            Assert.AreEqual("12 1020 0000 0000 0000 0000 0001", d.F_BankAccount);
            Assert.IsTrue(d.F_HeaderTextSql);
            Assert.AreEqual("cerulean", d.F_BootstrapTheme);
            Assert.IsNull(d.F_DepartmentKRS);
            Assert.AreEqual("Kraków", dtVS_Departments.DB_Get().Single(x => x.F_DepartmentID == id).F_DepartmentCity);
            // An unknown id gives null rather than throwing.
            Assert.IsNull(dtVS_Departments.DB_GetByID(id + "X"));
        }

        [TestMethod]
        public void SavedFiltersOfUsersAndGroups()
        {
            string form = NewID("F"), owner = NewID("u"), other = NewID("u");
            dtVS_Filters own = dtVS_Filters.DB_Update(form, "VS_DemoContacts", null, owner, true, "[City] = N'Kraków'");
            Assert.AreEqual("", own.F_GroupID);
            // A public filter for group "USR" with no user.
            dtVS_Filters.DB_Update(form, "VS_DemoContacts", "USR", null, false, "[Born] IS NULL");

            // The owner sees the private filter and the group filter; another user sees only the
            // group one.
            CollectionAssert.AreEquivalent(new[] { "[City] = N'Kraków'", "[Born] IS NULL" }, dtVS_Filters.DB_GetByDataSpy(form, owner).Select(f => f.F_SqlWhere).ToArray());
            CollectionAssert.AreEqual(new[] { "[Born] IS NULL" }, dtVS_Filters.DB_GetByDataSpy(form, other).Select(f => f.F_SqlWhere).ToArray());
            Assert.IsTrue(dtVS_Filters.DB_GetByID(form, "", owner).F_IsPrivate);

            new dtVS_Filters { F_FormID = form, F_GroupID = "", F_UserID = owner, F_IsPrivate = false, F_SqlWhere = "[City] = N'Gdańsk'" }.DB_Update();
            Assert.AreEqual(2, dtVS_Filters.DB_GetByDataSpy(form, other).Length);
            dtVS_Filters.DB_Remove(form, "USR", "");
            CollectionAssert.AreEqual(new[] { "[City] = N'Gdańsk'" }, dtVS_Filters.DB_GetByFormID(form).Select(f => f.F_SqlWhere).ToArray());
        }

        [TestMethod]
        public void DataSpyViewSavedByAUserFiltersTheList()
        {
            // A unique city, so only the two contacts inserted next can pass the view's filter.
            string user = NewID("u"), city = NewID("C-");
            TestShared.SqlStandIn.Sql("INSERT INTO VS_DemoContacts (Name, City) VALUES (@p0, @p1)", "Widok 1", city);
            TestShared.SqlStandIn.Sql("INSERT INTO VS_DemoContacts (Name, City) VALUES (@p0, @p1)", "Widok 2", city);

            // The parent view's where clause reads the wanted city from its child rows, whose
            // ParentID is matched against @_DATASPY.
            dtVS_DataSpy view = dtVS_DataSpy.DB_Update("", Form, user, null, "Moje miasto",
                "[City] = (SELECT FilterValue FROM VS_DataSpy WHERE ParentID = @_DATASPY)", false, false, null, 0, null, null, 1, false);
            // The child row, parented to the view, carries field City, operator "=" and the unique
            // city as FilterValue.
            dtVS_DataSpy.DB_Update("", Form, user, view.F_DataSpyID, null, null, false, false, "City", 0, city, "=", 1, false);
            Assert.AreEqual(view.F_DataSpyID, dtVS_DataSpy.DB_GetByUserIDAndFormID(Form, user).Single(v => v.F_UserID == user).F_DataSpyID);
            Assert.AreEqual(city, dtVS_DataSpy.DB_GetByUserIDAndParentID(view.F_DataSpyID, user).Single().F_FilterValue);
            // Another user's list of views does not include this one.
            Assert.IsFalse(dtVS_DataSpy.DB_GetByUserIDAndFormID(Form, NewID("u")).Any(v => v.F_DataSpyID == view.F_DataSpyID), "a private view");

            myObject o = Open(user, "USR");
            // DataspyKey is set before LoadGridTable. The list holds exactly the two new contacts,
            // which is what the subquery yields when @_DATASPY takes the view's id.
            o.DataspyKey = view.F_DataSpyID;
            o.LoadGridTable();
            Assert.IsFalse(o.myError.IsError, o.myError.Message);
            CollectionAssert.AreEqual(new[] { "Widok 1", "Widok 2" }, ListedNames(o));
        }

        /// <summary>The mistake: a list opened with the key of a view that was removed is not filtered, and no error is raised.</summary>
        [TestMethod]
        public void ListWithTheKeyOfARemovedViewIsNotFiltered()
        {
            string user = NewID("u");
            // A view that lets through only one city.
            dtVS_DataSpy view = dtVS_DataSpy.DB_Update("", Form, user, null, "Tylko Kraków", "[City] = N'Kraków'", false, false, null, 0, null, null, 1, false);
            dtVS_DataSpy.DB_Update("", Form, user, view.F_DataSpyID, null, null, false, false, "City", 0, "Kraków", "=", 1, false);
            myObject before = Open(user, "USR");
            before.DataspyKey = view.F_DataSpyID;
            before.LoadGridTable();
            // Before removal, a sample contact outside that city is filtered out of the list.
            Assert.IsFalse(ListedNames(before).Contains("Anna Nowak"));

            // The child rows are removed first, then the view, and lookups of both now come back
            // empty.
            dtVS_DataSpy.DB_RemoveByParentID(view.F_DataSpyID);
            dtVS_DataSpy.DB_Remove(view.F_DataSpyID);
            Assert.IsNull(dtVS_DataSpy.DB_GetByID(view.F_DataSpyID));
            Assert.AreEqual(0, dtVS_DataSpy.DB_GetByUserIDAndParentID(view.F_DataSpyID, user).Length);

            // The object is opened with the key of the removed view: LoadGridTable raises no
            // error, and sample contacts that the view filtered out are listed again.
            myObject o = Open(user, "USR");
            o.DataspyKey = view.F_DataSpyID;
            o.LoadGridTable();
            Assert.IsFalse(o.myError.IsError, o.myError.Message);
            CollectionAssert.IsSubsetOf(new[] { "Bramero", "Anna Nowak" }, ListedNames(o));
        }
    }
}
