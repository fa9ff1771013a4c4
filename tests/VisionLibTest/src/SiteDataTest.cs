/*
 * Checks the site-side data classes against the database: language texts and their built-in
 * fallbacks, translation from Polish, site headers, form CSS, admin page docs, no-login notices,
 * start, news and notice rows, access tokens, remote scripts, the request log, diagrams, reports
 * and imports. NewKey makes each test's keys unique, so rows from other tests or runs do not
 * match. Rows are written through static or instance DB_Update, or inserted as raw SQL through
 * TestShared where the test only reads them. Several lookups are checked to prefer the most
 * specific scope or the newest row, and to skip disabled, expired or inactive rows.
 */
using System;
using System.Data;
using System.Linq;
using Bramero.Base.Controls.Support;
using Bramero.Vision.Lib.Data;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace VisionLibTest
{
    /// <summary>
    /// Languages and messages, site content, access tokens, remote scripts and requests, diagrams, reports
    /// and imports (004 Data) against the SQL stand-in (004_BrameroVisionLib/sql/30_VS_SiteData.sql).
    /// </summary>
    [TestClass]
    public class SiteDataTest
    {
        /// <summary>
        /// Prefix plus 10 hex digits of a GUID, e.g. "L" + "a1b2c3d4e5" gives "La1b2c3d4e5".
        /// </summary>
        static string NewKey(string prefix) { return prefix + Guid.NewGuid().ToString("N").Substring(0, 10); }

        /// <summary>
        /// Fills only language, object, control, object type and caption; the ten remaining
        /// arguments are passed as null.
        /// </summary>
        static dtVS_LangMsgs SaveMsg(string lang, string objectId, string controlId, string objectType, string caption)
        {
            return dtVS_LangMsgs.DB_Update(lang, objectId, controlId, objectType, caption, null, null, null, null, null, null, null, null, null, null);
        }

        // ---------------- languages and messages ----------------

        [TestMethod]
        public void MessageIsLookedUpInTheDatabaseAndFallsBackToTheBuiltInText()
        {
            string lang = NewKey("L");
            dtVS_Langs.DB_Update(lang, "Testowy");
            Assert.AreEqual("Testowy", dtVS_Langs.DB_GetByID(lang).F_LangName);

            // A message is stored under the object id "Loging" with type "MSG" and no control.
            SaveMsg(lang, "Loging", null, "MSG", "Logged in as <b>{0} {1}</b> [{2}]");

            // Lookup by the enum member and by its name find the same row, so the member's name
            // serves as the object id.
            Assert.AreEqual("Logged in as <b>{0} {1}</b> [{2}]", dtVS_LangMsgs.DB_GetCustomMsg(lang, dtVS_LangMsgs.eMsg.Loging));
            Assert.AreEqual("Logged in as <b>{0} {1}</b> [{2}]", dtVS_LangMsgs.DB_GetCustomMsg(lang, "Loging"));
            // In a real language with no stored text the result is "", not the built-in text.
            Assert.AreEqual("", dtVS_LangMsgs.DB_GetCustomMsg(lang, dtVS_LangMsgs.eMsg.PostBackTimeOut), "no text stored for it");
            // With language "" the built-in list is used, and Messages[0] is the text for Loging.
            Assert.AreEqual(dtVS_LangMsgs.Messages[0], dtVS_LangMsgs.DB_GetCustomMsg("", dtVS_LangMsgs.eMsg.Loging), "the built-in text");

            // The admin texts are built in: Polish (or the caller's default), otherwise English.
            Assert.AreEqual("Administracja", dtVS_LangMsgsAdmin.DB_GetCustomMsg("PL", dtVS_LangMsgsAdmin.eMsg.Admin_Title, ""));
            // Trace: "PL" with default "" gives the Polish text; "" with default "Panel" gives
            // "Panel"; an unknown language gives English even though a default is passed.
            Assert.AreEqual("Panel", dtVS_LangMsgsAdmin.DB_GetCustomMsg("", dtVS_LangMsgsAdmin.eMsg.Admin_Title, "Panel"));
            Assert.AreEqual("Administration", dtVS_LangMsgsAdmin.DB_GetCustomMsg(lang, dtVS_LangMsgsAdmin.eMsg.Admin_Title, "Panel"));

            // The same records through the admin class, and the object types in use.
            dtVS_LangMsgsAdmin a = dtVS_LangMsgsAdmin.DB_GetByID("", lang, "Loging", "MSG");
            Assert.AreEqual("Logged in as <b>{0} {1}</b> [{2}]", a.F_Caption);
            Assert.AreEqual(1, dtVS_LangMsgsAdmin.DB_GetByObjectType(lang, "MSG").Length);
            // DB_GetObjectTypes returns a table whose first column holds the type names in use.
            CollectionAssert.Contains(dtVS_LangMsgs.DB_GetObjectTypes().Rows.Cast<DataRow>().Select(r => (string)r[0]).ToList(), "MSG");

            // After all of the language's texts are removed, the lookup gives "" again rather than
            // the built-in text.
            dtVS_LangMsgs.DB_RemoveByLangID(lang);
            Assert.AreEqual("", dtVS_LangMsgs.DB_GetCustomMsg(lang, dtVS_LangMsgs.eMsg.Loging));
        }

        [TestMethod]
        public void LanguageIsTranslatedFromTheDefaultLanguage()
        {
            string form = NewKey("F");
            // Polish captions for two controls of a new form, the source that other languages are
            // translated from.
            SaveMsg("PL", form, "Name", "FORM", "Nazwisko");
            SaveMsg("PL", form, "City", "FORM", "Miasto");
            string lang = NewKey("L");
            dtVS_Langs.DB_Update(lang, "Angielski");
            // False while the new language lacks its own copy of Polish texts.
            Assert.IsFalse(dtVS_LangMsgs.DB_CheckDefTrans(lang));

            // The record to translate starts as the Polish one; once saved it is the language's own.
            dtVS_LangMsgs t = dtVS_LangMsgs.DB_GetByIDToTrans("City", lang, form, "FORM");
            Assert.AreEqual(lang, t.F_LangID);
            Assert.AreEqual("Miasto", t.F_Caption);
            t.F_Caption = "City";
            // Saving the record makes it the language's own, so the next DB_GetByIDToTrans returns
            // "City" instead of the Polish caption.
            t.DB_Update();
            Assert.AreEqual("City", dtVS_LangMsgs.DB_GetByIDToTrans("City", lang, form, "FORM").F_Caption);
            Assert.IsFalse(dtVS_LangMsgs.DB_CheckDefTrans(lang), "Name is not translated yet");

            // Every Polish record, not only this form's, gets a copy in the new language if it has
            // none; the copy keeps the Polish caption, which is enough for DB_CheckDefTrans to
            // turn true.
            foreach (dtVS_LangMsgs pl in dtVS_LangMsgs.DB_Search("PL", null, null, null, null, null, null, null, null, null, null, null, null, null, null))
                if (dtVS_LangMsgs.DB_GetByID(pl.F_ControlID, lang, pl.F_ObjectID, pl.F_ObjectType) == null)
                    dtVS_LangMsgs.DB_GetByIDToTrans(pl.F_ControlID, lang, pl.F_ObjectID, pl.F_ObjectType).DB_Update();
            Assert.IsTrue(dtVS_LangMsgs.DB_CheckDefTrans(lang));
            // The language's texts of the form come back ordered by control: City, Name.
            CollectionAssert.AreEqual(new[] { "City", "Name" }, dtVS_LangMsgs.DB_GetByObjectType(lang, "FORM")
                .Where(m => m.F_ObjectID == form).Select(m => m.F_ControlID).ToArray());
        }

        // ---------------- site content ----------------

        [TestMethod]
        public void SiteHeaderOfTheMostSpecificScopeIsRead()
        {
            // A unique host name, so only the headers saved here match.
            string web = NewKey("www.") + ".test";
            // An enabled header for every scope of app "APP" on this host, with style schema "3".
            dtVS_WebHeaders all = dtVS_WebHeaders.DB_Update(null, true, web, "*", "APP", "*", "*", "*", "Sklep", "<meta name='x'>", "/fav.ico", "3", "Witamy");
            // Same host and app, but scoped to user "jan".
            dtVS_WebHeaders.DB_Update(null, true, web, "*", "APP", "*", "jan", "*", "Sklep Jana", null, null, "3", null);
            // Scoped to user "ewa" but saved disabled.
            dtVS_WebHeaders.DB_Update(null, false, web, "*", "APP", "*", "ewa", "*", "Wyłączony", null, null, "3", null);

            Assert.IsFalse(string.IsNullOrEmpty(all.F_ID), "a new header gets its ID");
            // By host and app alone the all-scopes header is found.
            dtVS_WebHeaders h = dtVS_WebHeaders.DB_GetCustom(web, "APP");
            Assert.AreEqual(all.F_ID, h.F_ID);
            Assert.AreEqual("<meta name='x'>", h.F_MetaTags);
            Assert.IsTrue(h.F_IsEnabled);
            // The stored text "3" is read back as GalroZaStyleSchema_3.
            Assert.AreEqual(GalroZaStyleSchema.GalroZaStyleSchema_3, h.SchemaID);

            // The user-scoped header wins for "jan"; for "ewa" the disabled header is passed over
            // and the all-scopes one is used.
            Assert.AreEqual("Sklep Jana", dtVS_WebHeaders.DB_GetCustom2(web, "D1", "APP", "S1", "jan", "USR").F_Title);
            Assert.AreEqual("Sklep", dtVS_WebHeaders.DB_GetCustom2(web, "D1", "APP", "S1", "ewa", "USR").F_Title, "a disabled header is skipped");
            // An app with no header gives null.
            Assert.IsNull(dtVS_WebHeaders.DB_GetCustom(web, "OTHER"));

            dtVS_WebHeaders.DB_Remove(all.F_ID);
            Assert.IsNull(dtVS_WebHeaders.DB_GetByID(all.F_ID));
        }

        [TestMethod]
        public void CustomStylesOfAFormAreRead()
        {
            string form = NewKey("F");
            string cls = NewKey("cls-");
            // Links the new class to the Name field of a new form; DB_GetClassByFormID finds
            // classes through this link.
            TestShared.SqlStandIn.Sql("INSERT INTO VS_FormFields (FormID, FieldID, CustomClassName) VALUES (@p0, 'Name', @p1)", form, cls);
            dtVS_CustomCSS color = dtVS_CustomCSS.DB_Update(null, cls, "color", "red", DateTime.MinValue, "admin", DateTime.MinValue, null);
            dtVS_CustomCSS.DB_Update(null, cls, "font-weight", "bold", DateTime.MinValue, "admin", DateTime.MinValue, null);
            // A property of another class, which the form lookup must leave out.
            dtVS_CustomCSS.DB_Update(null, NewKey("other-"), "color", "blue", DateTime.MinValue, "admin", DateTime.MinValue, null);

            dtVS_CustomCSS[] styles = dtVS_CustomCSS.DB_GetClassByFormID(form);
            // Only this form's class properties, in saved order: color, then font-weight.
            CollectionAssert.AreEqual(new[] { "color: red", "font-weight: bold" }, styles.Select(s => s.F_CascadingStyleName + ": " + s.F_pValue).ToArray());
            // The creation date passed as MinValue is replaced when the row is saved.
            Assert.AreNotEqual(DateTime.MinValue, styles[0].F_CREDATE, "the creation date is set");

            color.F_pValue = "green";
            color.F_UPDUSER = "ewa";
            // An update keeps CREUSER "admin" and stores the new UPDUSER.
            color.DB_Update();
            dtVS_CustomCSS changed = dtVS_CustomCSS.DB_GetByID(color.F_CustomCSSID);
            Assert.AreEqual("green", changed.F_pValue);
            Assert.AreEqual("admin", changed.F_CREUSER);
            Assert.AreEqual("ewa", changed.F_UPDUSER);
            // "font%" is matched as a pattern on the property name, leaving font-weight alone.
            Assert.AreEqual(1, dtVS_CustomCSS.DB_Search(null, cls, "font%", null, DateTime.MinValue, null, DateTime.MinValue, null).Length);
        }

        [TestMethod]
        public void AdminDocumentsOfAPageAreKeptAndRead()
        {
            string page = NewKey("P");
            // The page's own entry, with its English description.
            dtVS_AdminDoc p = dtVS_AdminDoc.DB_Update(null, page, null, null, "Zamówienia", null, "Lista zamówień", "Orders", 0, "1.0", true, DateTime.MinValue, null, null);
            // Two reports for the same page and control: the second updates the first entry, so
            // with the page there are two rows.
            dtVS_AdminDoc.DB_Update2(page, "btnSave", "ctl00_btnSave", "Zapisz", "Zapisuje zamówienie", "1.0", DateTime.MinValue);
            dtVS_AdminDoc.DB_Update2(page, "btnSave", "ctl00_btnSave", "Zapisz", "Zapisuje zmiany", "1.1", DateTime.MinValue);
            // Sets only the control's text; the tooltip and version of the second report stay.
            dtVS_AdminDoc.DB_UpdateText(page, "btnSave", "Zachowaj");

            dtVS_AdminDoc[] docs = dtVS_AdminDoc.DB_Search(null, page, null, null, null, null, null, null, 0, null, false, DateTime.MinValue, null, null);
            Assert.AreEqual(2, docs.Length, "the control's second report updates its entry");
            dtVS_AdminDoc btn = docs.Single(d => d.F_ControlID == "btnSave");
            Assert.AreEqual("Zachowaj", btn.F_Text);
            Assert.AreEqual("Zapisuje zmiany", btn.F_Tooltip);
            Assert.AreEqual("1.1", btn.F_Version);
            Assert.IsTrue(btn.F_IsEnabled);

            dtVS_AdminDoc pageDoc = dtVS_AdminDoc.DB_GetPageByID(page);
            Assert.AreEqual(p.F_AdminDocID, pageDoc.F_AdminDocID);
            Assert.AreEqual("Orders", pageDoc.F_DescriptionEN);
            // The date passed as MinValue is replaced when saved.
            Assert.AreNotEqual(DateTime.MinValue, pageDoc.F_Date);
        }

        [TestMethod]
        public void NoLoginNoticeOfTheSiteIsRead()
        {
            string app = NewKey("A");
            // One row for any host ("*") and two for sklep.test with different creation dates.
            TestShared.SqlStandIn.Sql("INSERT INTO VS_NoLoginInfo (ID, appCode, WWW, htmlBody, Title, CREDATE) VALUES (@p0, @p1, '*', '<p>Zaloguj się</p>', 'Witamy', GETDATE())", NewKey("N"), app);
            TestShared.SqlStandIn.Sql("INSERT INTO VS_NoLoginInfo (ID, appCode, WWW, htmlBody, Title, CREDATE) VALUES (@p0, @p1, 'sklep.test', '<p>Stara</p>', 'Sklep', CONVERT(datetime, '2020-01-01 00:00:00', 120))", NewKey("N"), app);
            TestShared.SqlStandIn.Sql("INSERT INTO VS_NoLoginInfo (ID, appCode, WWW, htmlBody, Title, CREDATE) VALUES (@p0, @p1, 'sklep.test', '<p>Nowa</p>', 'Sklep', CONVERT(datetime, '2024-01-01 00:00:00', 120))", NewKey("N"), app);

            // The host's own rows beat the "*" row, and of these the newest creation date wins.
            dtVS_NoLoginInfo shop = dtVS_NoLoginInfo.DB_GetByCurrent("sklep.test", app);
            Assert.AreEqual("<p>Nowa</p>", shop.F_htmlBody, "the site's newest page");
            Assert.AreEqual(new DateTime(2024, 1, 1), shop.F_CREDATE);
            // A host with no row of its own falls back to the "*" row.
            Assert.AreEqual("Witamy", dtVS_NoLoginInfo.DB_GetByCurrent("inny.test", app).F_Title);
            // An app with no rows gives null.
            Assert.IsNull(dtVS_NoLoginInfo.DB_GetByCurrent("sklep.test", NewKey("A")));
        }

        [TestMethod]
        public void StartFormNewsAndNoticeOfTheUserAreRead()
        {
            string app = NewKey("A");
            // @p6 and @p7 are day offsets from now for the start and end dates, so -1 and 30 make
            // a running row and -10 and -1 an ended one.
            string insert = "INSERT INTO VS_Initialize (ID, AppCode, WWW, UserID, GroupID, DepartmentID, SectionID, [Type], IsActive, Ordered, StartFormID, StartDate, EndDate, Notifity) "
                + "VALUES (@p0, @p1, '*', @p2, '*', '*', '*', @p3, @p4, 0, @p5, DATEADD(day, @p6, GETDATE()), DATEADD(day, @p7, GETDATE()), @p8)";
            // Start rows for everyone and for "jan", one news row, and notices: one ended, one
            // running, and one for "jan" that is inactive.
            TestShared.SqlStandIn.Sql(insert, NewKey("I"), app, "*", "START", true, "HOME", -1, 30, DBNull.Value);
            TestShared.SqlStandIn.Sql(insert, NewKey("I"), app, "jan", "START", true, "JAN_HOME", -1, 30, DBNull.Value);
            TestShared.SqlStandIn.Sql(insert, NewKey("I"), app, "*", "NEWS", true, "NEWS_FORM", -1, 30, DBNull.Value);
            TestShared.SqlStandIn.Sql(insert, NewKey("I"), app, "*", "INFO", true, DBNull.Value, -10, -1, "Przerwa techniczna w piątek");
            TestShared.SqlStandIn.Sql(insert, NewKey("I"), app, "*", "INFO", true, DBNull.Value, -1, 30, "Nowy cennik od poniedziałku");
            TestShared.SqlStandIn.Sql(insert, NewKey("I"), app, "jan", "INFO", false, DBNull.Value, -1, 30, "Wyłączona");

            // The user's own start form beats the one for everyone; "ewa" has none and falls back
            // to HOME.
            Assert.AreEqual("JAN_HOME", dtVS_Initialize.DB_GetActive(app, "sklep.test", "jan", "USR", "D1", "S1").F_StartFormID);
            dtVS_Initialize start = dtVS_Initialize.DB_GetActive(app, "sklep.test", "ewa", "USR", "D1", "S1");
            Assert.AreEqual("HOME", start.F_StartFormID);
            Assert.IsTrue(start.F_IsActive);
            Assert.AreEqual("NEWS_FORM", dtVS_Initialize.DB_GetActiveNews(app, "sklep.test", "jan", "USR", "D1", "S1").F_StartFormID);
            Assert.AreEqual("Nowy cennik od poniedziałku", dtVS_Initialize.DB_GetActiveNotifityInfo(app, "sklep.test", "jan", "USR", "D1", "S1"),
                "the ended and the inactive notices are skipped");
            // With no rows, the notice lookup gives "" and the news lookup gives null.
            Assert.AreEqual("", dtVS_Initialize.DB_GetActiveNotifityInfo(NewKey("A"), "sklep.test", "jan", "USR", "D1", "S1"));
            Assert.IsNull(dtVS_Initialize.DB_GetActiveNews(NewKey("A"), "sklep.test", "jan", "USR", "D1", "S1"));
        }

        // ---------------- access tokens ----------------

        [TestMethod]
        public void AccessTokenIsFoundWhileValidAndRefusedOnceExpired()
        {
            // Valid until tomorrow, tied to row "17" of VS_DemoContacts.
            dtVS_AccessTokens token = dtVS_AccessTokens.DB_Update(null, "jan@example.test", "jan", "tajne", "Jan Kowalski", "/login?t=1", "CUST",
                DateTime.Now.AddDays(1), false, DateTime.MinValue, "VS_DemoContacts", "17", "LINK", "C17");
            Assert.IsFalse(string.IsNullOrEmpty(token.F_ID), "an issued token gets its ID");

            dtVS_AccessTokens found = dtVS_AccessTokens.DB_GetByID(token.F_ID);
            Assert.AreEqual("VS_DemoContacts", found.F_TableName);
            Assert.AreEqual("17", found.F_PrimaryKeyID);
            Assert.IsTrue(found.F_ExpirationDate > DateTime.Now);

            bool sended;
            // A valid token returns the user id stored with it, and sended is set to true.
            Assert.AreEqual("jan", dtVS_AccessTokens.DB_AccessTokens_SendPass(token.F_ID, "APP", null, out sended));
            Assert.IsTrue(sended);

            // Moving the expiry into the past and saving makes the same id give "" and false.
            found.F_ExpirationDate = DateTime.Now.AddMinutes(-1);
            found.DB_Update();
            Assert.AreEqual("", dtVS_AccessTokens.DB_AccessTokens_SendPass(token.F_ID, "APP", null, out sended));
            Assert.IsFalse(sended, "an expired token is refused");
            // An unknown id is treated the same way as an expired one.
            Assert.AreEqual("", dtVS_AccessTokens.DB_AccessTokens_SendPass(NewKey("T"), "APP", null, out sended));
            Assert.IsFalse(sended, "an unknown token is refused");
        }

        // ---------------- remote scripts and requests ----------------

        [TestMethod]
        public void RemoteScriptIsStoredAndFoundByCode()
        {
            string code = NewKey("S");
            // An active script for code lookup; the flags after it are read back as the output and
            // logging settings asserted below.
            dtVS_RemoteScript s = dtVS_RemoteScript.DB_Update(null, code, "Orders.Get", "SELECT * FROM Orders WHERE ID = @ID", DateTime.MinValue, "admin",
                DateTime.MinValue, null, 0, true, "SQL", false, true, "Shop", "Zamówienie", true, false);

            dtVS_RemoteScript byCode = dtVS_RemoteScript.DB_GetByCode(code);
            Assert.AreEqual(s.F_ID, byCode.F_ID);
            Assert.AreEqual("SELECT * FROM Orders WHERE ID = @ID", byCode.F_ScriptBody);
            Assert.IsTrue(byCode.F_MultiRowOutput);
            Assert.IsTrue(byCode.F_SkipInHistory);
            Assert.IsFalse(byCode.F_SkipInWebDataLog);

            byCode.F_IsActive = false;
            // Inactive scripts are hidden from DB_GetByCode but still returned by DB_GetByID.
            byCode.DB_Update();
            Assert.IsNull(dtVS_RemoteScript.DB_GetByCode(code), "an inactive script is not run");
            Assert.IsFalse(dtVS_RemoteScript.DB_GetByID(s.F_ID).F_IsActive);
        }

        [TestMethod]
        public void RequestsAreLogged()
        {
            string user = NewKey("U");
            // An id of 0 asks for a new row; the ids handed back are positive and rise with each
            // insert.
            dtVS_Requests first = dtVS_Requests.DB_Update(0, "FormID=DEMO&ID=1", DateTime.MinValue, user);
            dtVS_Requests second = dtVS_Requests.DB_Update(0, "FormID=DEMO&ID=2", DateTime.MinValue, user);
            Assert.IsTrue(first.F_ID > 0);
            Assert.IsTrue(second.F_ID > first.F_ID);

            dtVS_Requests logged = dtVS_Requests.DB_GetByID(first.F_ID);
            Assert.AreEqual("FormID=DEMO&ID=1", logged.F_QS);
            // The time passed as MinValue is replaced by the current time when saved.
            Assert.IsTrue((DateTime.Now - logged.F_date).TotalMinutes < 5, "the request time is set");

            // A user's requests come back in id order.
            CollectionAssert.AreEqual(new[] { first.F_ID, second.F_ID }, dtVS_Requests.DB_Search(0, null, DateTime.MinValue, user).Select(r => r.F_ID).ToArray());
            dtVS_Requests.DB_Remove(first.F_ID);
            // "%DEMO%" is a pattern on the query string; after the first request is removed, one
            // match is left.
            Assert.AreEqual(1, dtVS_Requests.DB_Search(0, "%DEMO%", DateTime.MinValue, user).Length);
        }

        // ---------------- diagrams ----------------

        [TestMethod]
        public void DiagramWithItemsIsKept()
        {
            dtPJ_Diagrams d = dtPJ_Diagrams.DB_Update(null, "Obieg faktury", "Proces", true, DateTime.MinValue, "admin", DateTime.MinValue, null, 0, false, "#000", "Straight", 2, "#fff");
            // Nodes A and B and connector C (source A, target B); C is saved before B.
            dtPJ_DiagramsItem a = dtPJ_DiagramsItem.DB_Update("A", d.F_DiagramID, "Start", "NODE", 10, 20, 40, 80, "#0f0", true, null, "Faktura", "START", null, null,
                DateTime.MinValue, "admin", DateTime.MinValue, null, 0, 0, false, null, null, null, null, null);
            dtPJ_DiagramsItem.DB_Update("C", d.F_DiagramID, "A-B", "LINK", 0, 0, 0, 0, null, true, null, null, null, "Straight", "#000",
                DateTime.MinValue, "admin", DateTime.MinValue, null, 0, 0, false, "A", "B", null, null, null);
            // B also points to a child diagram, SUB1.
            dtPJ_DiagramsItem b = dtPJ_DiagramsItem.DB_Update("B", d.F_DiagramID, "Akceptacja", "NODE", 200, 20, 40, 80, "#00f", true, null, "Akceptuj", "TASK", null, null,
                DateTime.MinValue, "admin", DateTime.MinValue, null, 0, 0, false, null, null, "SUB1", "Podproces", null);
            Assert.AreEqual(d.F_DiagramID, a.F_DiagramID);

            dtPJ_DiagramsItem[] items = dtPJ_DiagramsItem.DB_GetByDiagramID(d.F_DiagramID);
            // The read puts nodes before connectors, so C is last although it was saved second.
            CollectionAssert.AreEqual(new[] { "A", "B", "C" }, items.Select(i => i.F_DiagramItemID).ToArray(), "nodes first, then connectors");
            Assert.AreEqual("A", items[2].F_SourceID);
            Assert.AreEqual("B", items[2].F_TargetID);
            Assert.AreEqual(200, items[1].F_X);
            Assert.AreEqual("SUB1", items[1].F_ChildDiagramID);
            Assert.AreEqual("Straight", dtPJ_Diagrams.DB_GetByID(d.F_DiagramID).F_DefConnector);

            // Both the new position and the TStamp given here are stored by the instance update.
            b.F_X = 300;
            b.F_TStamp = 7;
            b.DB_Update();
            Assert.AreEqual(300, dtPJ_DiagramsItem.DB_GetByID(d.F_DiagramID, "B").F_X);
            Assert.AreEqual(7, dtPJ_DiagramsItem.DB_GetByID(d.F_DiagramID, "B").F_TStamp);
            dtPJ_DiagramsItem.DB_Remove(d.F_DiagramID, "C");
            Assert.AreEqual(2, dtPJ_DiagramsItem.DB_GetByDiagramID(d.F_DiagramID).Length);

            // Removing the diagram removes its items too.
            dtPJ_Diagrams.DB_Remove(d.F_DiagramID);
            Assert.IsNull(dtPJ_Diagrams.DB_GetByID(d.F_DiagramID));
            Assert.AreEqual(0, dtPJ_DiagramsItem.DB_GetByDiagramID(d.F_DiagramID).Length, "the items go with the diagram");
        }

        // ---------------- reports ----------------

        [TestMethod]
        public void ReportsAndTheirTablesAreKept()
        {
            string owner = NewKey("U"), other = NewKey("U");
            // A private report of the owner and a shared report of another user.
            dtVS_Reports mine = dtVS_Reports.DB_Update(null, "Moje kontakty", "Name, City", "VS_DemoContacts", "City = 'Kraków'", "Name", owner, false);
            dtVS_Reports shared = dtVS_Reports.DB_Update(null, "Wszystkie kontakty", "*", "VS_DemoContacts", null, null, other, true);

            // The owner sees both; any other user does not see the private one.
            string[] forOwner = dtVS_Reports.DB_GetByUserID(owner).Select(r => r.F_ReportID).ToArray();
            CollectionAssert.Contains(forOwner, mine.F_ReportID);
            CollectionAssert.Contains(forOwner, shared.F_ReportID);
            CollectionAssert.DoesNotContain(dtVS_Reports.DB_GetByUserID(NewKey("U")).Select(r => r.F_ReportID).ToArray(), mine.F_ReportID, "a private report is the owner's");
            Assert.AreEqual("City = 'Kraków'", dtVS_Reports.DB_GetByID(mine.F_ReportID).F_SQLWhere);

            string table = NewKey("T");
            // Field descriptions of a report table; DB_GetTables lists the table under the
            // TableName column.
            dtVS_Reporttables t = dtVS_Reporttables.DB_Update(table, "Name", "Nazwisko");
            dtVS_Reporttables.DB_Update(table, "City", "Miasto");
            Assert.AreEqual(table, t.F_TableName);
            CollectionAssert.Contains(dtVS_Reporttables.DB_GetTables().Rows.Cast<DataRow>().Select(r => (string)r["TableName"]).ToList(), table);
            // Fields come back by name: City before Name.
            CollectionAssert.AreEqual(new[] { "City", "Name" }, dtVS_Reporttables.DB_GetByTableName(table).Select(f => f.F_FieldName).ToArray());
            Assert.AreEqual("Miasto", dtVS_Reporttables.DB_GetByID("City", table).F_Description);

            dtVS_Reporttables.DB_Remove("City", table);
            CollectionAssert.AreEqual(new[] { "Name" }, dtVS_Reporttables.DB_GetByTableName(table).Select(f => f.F_FieldName).ToArray());
        }

        // ---------------- imports ----------------

        [TestMethod]
        public void ImportWithItemsIsKeptAndCopied()
        {
            string user = NewKey("U");
            dtVS_Imports imp = dtVS_Imports.DB_Update(null, "Cennik", user, "Import cennika", false, null, false, null, null);
            // PRICES, with ";" as separator and start row 2; GROUPS and OLD follow, and OLD is
            // saved with the flag that keeps it out of the list in use.
            dtVS_ImportItems.DB_Update("PRICES", imp.F_ImportID, "Ceny", null, "EXEC Price_Add @p1, @p2", "CSV", "EXEC Price_Commit", ";", 2, 2,
                null, "EXEC Price_Clear", 0, false, null, "\"", "\r\n", true);
            dtVS_ImportItems.DB_Update("GROUPS", imp.F_ImportID, "Grupy", null, "EXEC Group_Add @p1", "XLSX", null, null, 1, 1,
                "Grupy", null, 0, false, null, null, null, false);
            dtVS_ImportItems.DB_Update("OLD", imp.F_ImportID, "Stare", null, "EXEC Old_Add @p1", "CSV", null, ",", 1, 3,
                null, null, 0, true, null, null, null, false);

            // OLD is left out of the items in use, but DB_GetByImportID still returns all three.
            CollectionAssert.AreEqual(new[] { "GROUPS", "PRICES" }, dtVS_ImportItems.DB_GetByImportIDToUse(imp.F_ImportID).Select(i => i.F_ImportItemID).ToArray(),
                "the items in use, in their order");
            Assert.AreEqual(3, dtVS_ImportItems.DB_GetByImportID(imp.F_ImportID).Length);
            dtVS_ImportItems prices = dtVS_ImportItems.DB_GetByID(imp.F_ImportID, "PRICES");
            Assert.AreEqual(";", prices.F_Separator);
            Assert.AreEqual(2, prices.F_StartRow);
            Assert.AreEqual("EXEC Price_Commit", prices.F_CommitQuery);

            string copyId = NewKey("I");
            // Copying under a new id and name also copies the three items.
            dtVS_Imports.DB_CopyImport(imp.F_ImportID, copyId, "Cennik (kopia)");
            Assert.AreEqual("Cennik (kopia)", dtVS_Imports.DB_GetByID(copyId).F_Name);
            Assert.AreEqual(3, dtVS_ImportItems.DB_GetByImportID(copyId).Length);

            // The user's own imports include the original and the copy.
            CollectionAssert.AreEquivalent(new[] { imp.F_ImportID, copyId },
                dtVS_Imports.DB_GetByUserID(user, "USR").Where(i => i.F_UserID == user).Select(i => i.F_ImportID).ToArray());
            // Removing the import removes its items too.
            dtVS_Imports.DB_Remove(copyId);
            Assert.IsNull(dtVS_Imports.DB_GetByID(copyId));
            Assert.AreEqual(0, dtVS_ImportItems.DB_GetByImportID(copyId).Length, "the items go with the import");
        }

        // ---------------- a mistake the code checks for ----------------

        [TestMethod]
        public void UnknownAdminMessageGivesTheErrorMarkerInsteadOfThrowing()
        {
            // A value outside the enum gives the marker text rather than an exception.
            Assert.AreEqual("<BŁĄD>", dtVS_LangMsgsAdmin.DB_GetCustomMsg("EN", (dtVS_LangMsgsAdmin.eMsg)int.MaxValue, ""));
        }

        [TestMethod]
        public void AdminMessagesAfterTheStartRowKeyHaveTheirOwnTexts()
        {
            // Each of these later messages has its own Polish text.
            Assert.AreEqual("Zapytanie do importu", dtVS_LangMsgsAdmin.DB_GetCustomMsg("PL", dtVS_LangMsgsAdmin.eMsg.ImportCreator_SQL, ""));
            Assert.AreEqual("Dynamiczny tekst nagłówka kolumny", dtVS_LangMsgsAdmin.DB_GetCustomMsg("PL", dtVS_LangMsgsAdmin.eMsg.Admin_CDynGridColCaptionText, ""));
        }

        [TestMethod]
        public void HeaderWithAnUnknownStyleSchemaGetsTheDefaultSchema()
        {
            string web = NewKey("www.") + ".test";
            // Unknown schema text; the header still loads with the default GalroZaStyleSchema_3.
            dtVS_WebHeaders.DB_Update(null, true, web, "*", "APP", "*", "*", "*", "Sklep", null, null, "no-such-schema", null);
            Assert.AreEqual(GalroZaStyleSchema.GalroZaStyleSchema_3, dtVS_WebHeaders.DB_GetCustom(web, "APP").SchemaID);
        }
    }
}
