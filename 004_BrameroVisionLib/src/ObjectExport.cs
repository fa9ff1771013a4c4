/*
 * Builds a SQL Server script that recreates the rows and linked database objects behind a named
 * form, tab, menu, report or import, so they can be applied to another database. The constructor
 * opens one connection, and every later query reuses it. doExport picks a series of table exports
 * by object kind. Each export sets the shared pTableName and pWhere fields and then calls
 * doGenerateData, which writes a temporary upsert procedure, one exec call per matching source
 * row, and a drop of that procedure. Linked views, procedures, functions and tables are scripted
 * by createObject and createTable. All text flows through AddToOutput into pObjDefinition, which
 * ObjDefinition or getFileForWeb hands out; callers set the Export flags before doExport and call
 * Close afterwards.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.IO;
using Bramero.Tools.DataAccess;
using Bramero.Base.Data;
using System.Web.UI;

namespace Bramero.Vision.Lib{

    /// <summary>
    /// An instance serves one object and collects one script. pObjDefinition is never cleared, so
    /// calling doExport a second time appends a second copy to the same text.
    /// </summary>
    public class ObjectExport{

        /// <summary>
        /// Opened in the constructor and shared by every query in the class, including the data
        /// reader in getColumnType and the SqlHelper call in createTable.
        /// </summary>
        private SqlConnection pConn;

        /// <summary>
        /// Chooses the shape of each generated procedure body. INSERTUPDATE writes a guarded insert
        /// with an ELSE update, INSERT writes only the insert, and UPDATE writes only the update.
        /// </summary>
        public enum eExportType { INSERTUPDATE, INSERT, UPDATE };
        public enum eObjectKind { FORM, TAB, MENU, REPORT, IMPORT };
        /// <summary>
        /// Values of VS_FormLinkObj.ObjectType are turned into this enum by name with Enum.Parse,
        /// which compares case-sensitively here. A stored value that matches none of the five names
        /// throws out of exportLinkObejcts.
        /// </summary>
        private enum eObjectType { VIEW, PROCEDURE, FUNCTION, UD, TABLE }

        private eObjectKind pObjectKind;
        /// <summary>
        /// Public field read by doGenerateData. The link-table and UD exports save it, force
        /// INSERTUPDATE, and put the saved value back afterwards.
        /// </summary>
        public eExportType pExportType = eExportType.INSERTUPDATE;

        private string pName = "";
        private string pAppCode = "";
        private string pUserID = "";
        /// <summary>
        /// Set by doExport for each kind and used only to build the download file name, so it stays
        /// empty until doExport has run.
        /// </summary>
        private string pFilePrefix = "";
        /// <summary>
        /// Together with pWhere, this is the hand-off to doGenerateData. Every doExport helper sets
        /// both fields before calling doExportData, and a helper that set only one would reuse the
        /// table or filter left by the previous export.
        /// </summary>
        private string pTableName = "";

        /// <summary>
        /// The whole script accumulates here, one AddToOutput line at a time.
        /// </summary>
        private StringBuilder pObjDefinition = new StringBuilder();

        /// <summary>
        /// Pasted as-is after WHERE in doGenerateData's row query, so the helpers pass each key
        /// value through escapeSql before building it.
        /// </summary>
        private string pWhere = "";
        /// <summary>
        /// Only the FORM and TAB branches of doExport read these flags; the MENU, REPORT and IMPORT
        /// branches export all of their tables every time.
        /// </summary>
        private bool pExportForm = true;
        private bool pExportFields = true;
        private bool pExportZones = true;
        private bool pExportTab = true;
        private bool pExportRights = true;
        private bool pExportLangs = true;
        private bool pExportFormCmds = true;
        private bool pExportLinkObejcts = true;
        private bool pExportLinkTable = true;
        private bool pExportTabRights = true;

        /// <summary>
        /// Opens the connection at once, so construction throws if the server cannot be reached.
        /// _Name is the key that every row filter is matched against.
        /// </summary>
        public ObjectExport(eObjectKind _Kind, string _Name, string _AppCode, string _UserID){
            pObjectKind = _Kind;
            pName = _Name;
            pAppCode = _AppCode;
            pUserID = _UserID;

            pConn = new SqlConnection();

            // The connection string comes from a static configuration setting, so every instance
            // reads from the same database.
            pConn.ConnectionString = Bramero.Base.Configuration.Configure.ConnectionStringMSSQL;

            pConn.Open();
            // Called only after Open, so it receives a connection that is already open.
            DataAccess.ReconfigureConnection(pConn);
        }

        /// <summary>
        /// Only closes the connection. The script built so far stays readable through
        /// ObjDefinition.
        /// </summary>
        public void Close() {
            pConn.Close();
        }

        /// <summary>
        /// Writes a header, then the table exports for the chosen kind. The exec calls in the
        /// resulting script run in the same order as the exports here, so parent rows such as
        /// VS_Forms are written before their detail tables.
        /// </summary>
        public void doExport(){
            // Local time in year-month-day order, with underscores instead of colons between
            // hours, minutes and seconds.
            AddToOutput("/* " + DateTime.Now.ToString("yyyy-MM-dd HH_mm_ss") + " */");
            AddToOutput("/* Wygenerowane przez: " + pUserID + ", APPCODE: " + pAppCode + " */");
            // DataSource and Database describe the source connection, so the header records where
            // the rows were read from.
            AddToOutput("/* Serwer: " + pConn.DataSource + ", Baza danych: " + pConn.Database + " */");
            AddToOutput("");

            // A kind that matches none of the five cases leaves only the header in the output.
            switch (pObjectKind){
                case eObjectKind.FORM:
                    pFilePrefix = "ZZZ";
                    if (pExportForm)
                        doExportForm();
                    if (pExportFields)
                        doExportFields();
                    if (pExportZones)
                        doExportZones();
                    if (pExportRights)
                        doExportRights();
                    if (pExportLangs)
                        doExportLangs();
                    if (pExportFormCmds)
                        doExportFormCmds();
                    if (pExportLinkObejcts)
                        doExportLinkObejcts();

                    // Runs after doExportLinkObejcts, which may have changed pTableName and pWhere
                    // for UD rows, so both are set again here before exporting the link rows
                    // themselves.
                    if (pExportLinkTable){
                        pTableName = "VS_FormLinkObj";
                        pWhere = "FormID = N'" + escapeSql(pName) + "'";

                        eExportType vOldExpType = pExportType;
                        pExportType = eExportType.INSERTUPDATE;
                        // The override becomes both the insert guard and the update condition. Its
                        // @names must equal column names, because every non-identity column
                        // becomes a parameter of the same name; this gives a three-part key even
                        // if the table's own primary key differs.
                        doExportData("FormID=@FormID AND ObjectName=@ObjectName AND ObjectType=@ObjectType");
                        pExportType = vOldExpType;
                    }
                    break;
                case eObjectKind.TAB:
                    pFilePrefix = "ZGR";
                    if (pExportTab)
                        doExportTab();
                    if (pExportTabRights)
                        doExportTabRights();
                    break;
                case eObjectKind.MENU:
                    pFilePrefix = "ZMN";
                    // Menus take no export flags; the key and all of its child keys are exported
                    // in a single pass.
                    doExportMenu(pName);
                    break;
                case eObjectKind.REPORT:
                    pFilePrefix = "ZRP";
                    // The report row is exported first, then its selects, fields and maps. The
                    // SYFiles row it points to comes last.
                    doExportReport(pName);
                    doExportReportSelect(pName);
                    doExportReportFields(pName);
                    doExportReportExMaps(pName);
                    doExportFile(pName);
                    break;
                case eObjectKind.IMPORT:
                    pFilePrefix = "ZIM";
                    // The import header comes before its items, followed by the SYFiles row that
                    // VS_Imports.FileID names.
                    doExportImport(pName);
                    doExportImportItems(pName);
                    doExportFileForImport(pName);
                    break;
            }

        }

        /// <summary>
        /// Tab rows are keyed on MenuID, which is matched against the object name.
        /// </summary>
        private void doExportTab(){
            pTableName = "VS_Tabs";
            pWhere = "MenuID = N'" + escapeSql(pName) + "'";
            doExportData();
        }

        /// <summary>
        /// Tab rights live in the same VS_Rights table as form rights, matched on FormID against
        /// the tab name.
        /// </summary>
        private void doExportTabRights(){
            pTableName = "VS_Rights";
            pWhere = "FormID = N'" + escapeSql(pName) + "'";
            doExportData();
        }

        private void doExportForm(){
            pTableName = "VS_Forms";
            pWhere = "FormID = N'" + escapeSql(pName) + "'";
            doExportData();
        }

        /// <summary>
        /// Same export as the parameterless overload, but keyed on _value instead of pName.
        /// </summary>
        private void doExportForm(string _value){
            pTableName = "VS_Forms";
            pWhere = "FormID = N'" + escapeSql(_value) + "'";
            doExportData();
        }

        private void doExportFields(){
            pTableName = "VS_FormFields";
            pWhere = "FormID = N'" + escapeSql(pName) + "'";
            doExportData();
        }

        private void doExportFields(string _value){
            pTableName = "VS_FormFields";
            pWhere = "FormID = N'" + escapeSql(_value) + "'";
            doExportData();
        }

        private void doExportZones(){
            pTableName = "SYS_Zones";
            pWhere = "FormID = N'" + escapeSql(pName) + "'";
            doExportData();
        }

        private void doExportZones(string _value){
            pTableName = "SYS_Zones";
            pWhere = "FormID = N'" + escapeSql(_value) + "'";
            doExportData();
        }

        private void doExportRights(){
            pTableName = "VS_Rights";
            pWhere = "FormID = N'" + escapeSql(pName) + "'";
            doExportData();
        }

        private void doExportRights(string _value){
            pTableName = "VS_Rights";
            pWhere = "FormID = N'" + escapeSql(_value) + "'";
            doExportData();
        }

        /// <summary>
        /// Language messages are matched on ObjectID, not FormID.
        /// </summary>
        private void doExportLangs(){
            pTableName = "VS_LangMsgs";
            pWhere = "ObjectID = N'" + escapeSql(pName) + "'";
            doExportData();
        }

        private void doExportLangs(string _value){
            pTableName = "VS_LangMsgs";
            pWhere = "ObjectID = N'" + escapeSql(_value) + "'";
            doExportData();
        }

        private void doExportFormCmds(){
            pTableName = "VS_FormCmd";
            pWhere = "FormID = N'" + escapeSql(pName) + "'";
            doExportData();
        }

        private void doExportFormCmds(string _value){
            pTableName = "VS_FormCmd";
            pWhere = "FormID = N'" + escapeSql(_value) + "'";
            doExportData();
        }

        private void doExportMenu(string _value){
            pTableName = "SYMenus";
            // With _value M1, the filter takes M1 itself and every key at least three characters
            // long that starts with M1. In LIKE, _ stands for any one character and % for any run
            // of characters, so M10 matches as well as M1_A.
            pWhere = "MenuKey = N'" + escapeSql(_value) + "' OR MenuKey LIKE N'" + escapeSql(_value) + "_%'";
            doExportData();
        }

        private void doExportImport(string _value){
            pTableName = "VS_Imports";
            pWhere = "ImportID = N'" + escapeSql(_value) + "'";
            doExportData();
        }

        private void doExportImportItems(string _value){
            pTableName = "VS_ImportItems";
            pWhere = "ImportID = N'" + escapeSql(_value) + "'";
            doExportData();
        }

        private void doExportReport(string _value){
            pTableName = "SYReports";
            pWhere = "ReportID = N'" + escapeSql(_value) + "'";
            doExportData();
        }

        private void doExportReportSelect(string _value){
            pTableName = "SYReportSelects";
            pWhere = "ReportID = N'" + escapeSql(_value) + "'";
            doExportData();
        }

        private void doExportReportFields(string _value){
            pTableName = "SYReportFields";
            pWhere = "ReportID = N'" + escapeSql(_value) + "'";
            doExportData();
        }

        private void doExportReportExMaps(string _value){
            pTableName = "SYExMaps";
            pWhere = "ReportID = N'" + escapeSql(_value) + "'";
            doExportData();
        }
        
        private void doExportFile(string _value){
            pTableName = "SYFiles";
            // The file key is looked up in the source database through a subquery. If the report
            // has no row or a null RptFileID2, no SYFiles row matches, and only the procedure
            // create and drop are written.
            pWhere = "FileID2 = (SELECT RptFileID2 FROM SYReports WHERE ReportID = '" + escapeSql(_value) + "')";
            doExportData();
        }

        private void doExportFileForImport(string _value){
            pTableName = "SYFiles";
            // Same lookup as doExportFile, but through VS_Imports.FileID.
            pWhere = "FileID2 = (SELECT FileID FROM VS_Imports WHERE ImportID = '" + escapeSql(_value) + "')";
            doExportData();
        }

        /// <summary>
        /// Scripts every object linked to the current form; the overload below does the same for
        /// another form key.
        /// </summary>
        private void doExportLinkObejcts() {
            exportLinkObejcts(pName);
        }

        private void doExportLinkObejcts(string _value) {
            exportLinkObejcts(_value);
        }

        /// <summary>
        /// Reads the linked objects listed for the form. Each row is dispatched by its type: views,
        /// procedures and functions are copied from their stored definition, UD rows are exported
        /// from VS_UDictionary, and tables get a full create-or-alter script.
        /// </summary>
        private void exportLinkObejcts(string _value) {
            string vSql = "SELECT ObjectName, ObjectType FROM VS_FormLinkObj WHERE FormID = N'" + escapeSql(_value) + "' ";

            DataSet ds = new DataSet();
            SqlDataAdapter da = new SqlDataAdapter(vSql, pConn);
            // The single SELECT fills one table, which the loop reads as Tables[0].
            da.Fill(ds, "FormLinkObjs");

            string vObj = "";
            eObjectType vType;
            foreach (DataRow dr in ds.Tables[0].Rows){
                vObj = dr[0].ToString();
                // An unknown type text throws ArgumentException, which stops doExport and leaves a
                // partial script in pObjDefinition.
                vType = (eObjectType)Enum.Parse(typeof(eObjectType), dr[1].ToString());
                switch (vType) {
                    case eObjectType.VIEW:
                        createObject(vObj, "VIEW");
                        break;
                    case eObjectType.PROCEDURE:
                        createObject(vObj, "PROCEDURE");
                        break;
                    case eObjectType.FUNCTION:
                        createObject(vObj, "FUNCTION");
                        break;
                    case eObjectType.UD:
                        // A UD link names a dictionary type. All VS_UDictionary rows of that type
                        // are exported and upserted on the pair pValue and Type.
                        pTableName = "VS_UDictionary";
                        pWhere = "Type = N'" + escapeSql(vObj) + "'";

                        // The forced mode is restored right after this one export, so the
                        // remaining link rows and later exports see the caller's choice.
                        eExportType vOldExpType = pExportType;
                        pExportType = eExportType.INSERTUPDATE;
                        doExportData("pValue = @pValue AND Type = @Type");
                        pExportType = vOldExpType;
                        break;
                    case eObjectType.TABLE:
                        createTable(vObj);
                        break;
                }
            }
        }

        /// <summary>
        /// Sends the script to the browser as a downloadable .sql attachment. For a form named
        /// Orders the file is ZZZ_Orders.sql. Response.End ends the request, so no caller code
        /// after this call runs for that request.
        /// </summary>
        public void getFileForWeb(Page page) {
            // Encoding.Default on .NET Framework is the system ANSI code page, so characters
            // outside that code page are not kept as written.
            byte[] siteInBinary = System.Text.Encoding.Default.GetBytes(pObjDefinition.ToString());
            Stream stream = new MemoryStream(siteInBinary);

            page.Response.Clear();
            // Buffering keeps the headers and body together until Response.End flushes them.
            page.Response.Buffer = true;
            page.Response.ContentType = "text/plain";
            page.Response.AppendHeader("Content-Disposition", "attachment;filename=" + pFilePrefix + "_" + pName + ".sql");    // file name

            if (stream != null)
                page.Response.BinaryWrite(((MemoryStream)stream).ToArray());
            page.Response.End();
        }

        public void getFileForDesktop() {

        }

        /// <summary>
        /// Builds a new string from the buffer on each read; the buffer keeps growing if doExport
        /// is called again.
        /// </summary>
        public string ObjDefinition {
            get { return pObjDefinition.ToString(); }
        }

        /// <summary>
        /// These flags take effect only when set before doExport. ExportForm through
        /// ExportLinkTable apply to FORM exports, and ExportTab and ExportTabRights to TAB exports.
        /// </summary>
        public bool ExportForm {
            get { return pExportForm; }
            set { pExportForm = value; }
        }

        public bool ExportFields {
            get { return pExportFields; }
            set { pExportFields = value; }
        }

        public bool ExportZones {
            get { return pExportZones; }
            set { pExportZones = value; }
        }

        public bool ExportTab {
            get { return pExportTab; }
            set { pExportTab = value; }
        }

        public bool ExportRights {
            get { return pExportRights; }
            set { pExportRights = value; }
        }

        public bool ExportLangs {
            get { return pExportLangs; }
            set { pExportLangs = value; }
        }

        public bool ExportFormCmds {
            get { return pExportFormCmds; }
            set { pExportFormCmds = value; }
        }

        public bool ExportLinkObejcts {
            get { return pExportLinkObejcts; }
            set { pExportLinkObejcts = value; }
        }

        public bool ExportLinkTable {
            get { return pExportLinkTable; }
            set { pExportLinkTable = value; }
        }

        public bool ExportTabRights {
            get { return pExportTabRights; }
            set { pExportTabRights = value; }
        }

        #region Export danych
        /// <summary>
        /// An empty override makes doGenerateData build its conditions from the table's primary
        /// key.
        /// </summary>
        private void doExportData(){
            doGenerateData("");
        }

        private void doExportData(string vWhere){
            doGenerateData(vWhere);
        }

        /// <summary>
        /// For table T, writes a drop-if-exists and a create of DBM_T_UPDATE with one parameter per
        /// non-identity column. Then come one exec per source row matching pWhere and a final drop,
        /// so the procedure lives only while the script runs. vWhere shapes only the procedure's
        /// conditions; the rows exported are chosen by pWhere.
        /// </summary>
        private void doGenerateData(string vWhere){
            AddToOutput("/* Dane */");

            // The procedure name is DBM_ plus the table name. The drop-if-exists lets a script
            // that stopped halfway be run again.
            AddToOutput("IF EXISTS (SELECT * FROM dbo.sysobjects WHERE id = object_id(N'[DBM_" + pTableName + "_UPDATE]') AND OBJECTPROPERTY(id, N'IsProcedure') = 1)");
            AddToOutput("DROP PROCEDURE [DBM_" + pTableName + "_UPDATE]");
            AddToOutput("GO");

            AddToOutput("CREATE PROCEDURE DBM_" + pTableName + "_UPDATE(");

            // TOP 0 returns the columns without rows. FillSchema then adds the primary key,
            // MaxLength and AllowDBNull, which the key conditions and getColumnType depend on.
            string vSql = "SELECT TOP 0 * FROM [" + pTableName + "]";
            DataSet ds = new DataSet();
            SqlDataAdapter da = new SqlDataAdapter(vSql, pConn);
            da.Fill(ds, pTableName);
            da.FillSchema(ds, SchemaType.Source, pTableName);

            // Reads each column's identity flag; COLUMNPROPERTY returns 1 for an identity column.
            // isIdentity searches this result by column name.
            string vSql3 = "SELECT name, IsIdentity = COLUMNPROPERTY(id, name, N'IsIdentity') FROM syscolumns WHERE OBJECT_NAME(id) = N'" + pTableName + "'";
            DataSet ds3 = new DataSet();
            SqlDataAdapter da3 = new SqlDataAdapter(vSql3, pConn);
            da3.Fill(ds3, "TableName");

            string vParams = "";
            // The parameter list, the insert columns and the exec arguments all follow the same
            // non-identity column order. The exec calls pass named parameters, but all three loops
            // must still skip the same identity columns.
            foreach (DataColumn dc in ds.Tables[0].Columns){
                // The timestamp check used for the insert and update lists is absent here, so a
                // TStamp column stays a parameter. With columns Id identity, Name nvarchar(50) and
                // TStamp timestamp, the parameters are @Name nvarchar(50) and @TStamp timestamp;
                // the exec passes @TStamp, but the body never uses it.
                if (!isIdentity(ds3, dc.ColumnName))
                    vParams += (vParams == "" ? "" : ", " + Environment.NewLine + Tabs(1)) + "@" + dc.ColumnName + " " + getColumnType(dc);
            }

            // Each later parameter starts on a new line after one indent; the first is indented by
            // the level passed here.
            AddToOutput(vParams, 1);
            AddToOutput(") AS");

            string vWhereI = "";
            string vWhereU;
            string vColumns, vColumns2, vColumns3;

            // The insert part is written for INSERTUPDATE and INSERT only.
            if (pExportType == eExportType.INSERTUPDATE || pExportType == eExportType.INSERT){
                vWhereI = "";
                if (vWhere.Length > 0)
                    vWhereI = vWhere;
                else{
                    // A primary key of FormID and FieldID gives [FormID] = @FormID AND [FieldID] =
                    // @FieldID. A key made only of an identity column gives an empty condition,
                    // because that column has no parameter.
                    foreach (DataColumn dc in ds.Tables[0].PrimaryKey){
                        if (!isIdentity(ds3, dc.ColumnName))
                            vWhereI += (vWhereI == "" ? "[" : " AND [") + dc.ColumnName + "] = @" + dc.ColumnName;
                    }
                }

                // If the table has no primary key and no override is given, there is no IF NOT
                // EXISTS guard. The INSERT then runs every time, and in INSERTUPDATE mode no
                // ELSE or UPDATE follows.
                if (vWhereI != "")
                    AddToOutput("IF NOT EXISTS (SELECT * FROM [" + pTableName + "] WHERE " + vWhereI + ")");

                vColumns = "";
                vColumns2 = "";
                foreach (DataColumn dc in ds.Tables[0].Columns){
                    // A column named TStamp in any letter case and typed as bytes is left out. SQL
                    // Server fills timestamp columns itself and rejects explicit values for them.
                    if (!isIdentity(ds3, dc.ColumnName) && !(string.Equals(dc.ColumnName, "TStamp", StringComparison.OrdinalIgnoreCase) && dc.DataType == typeof(Byte[]))){
                        vColumns += (vColumns == "" ? "[" : ", [") + dc.ColumnName + "]";
                        vColumns2 += (vColumns2 == "" ? "" : ", ") + "@" + dc.ColumnName;
                    }
                }

                // Indented one level so that it reads as the body of the IF NOT EXISTS guard when
                // one was written.
                AddToOutput("INSERT INTO [" + pTableName + "] (" + vColumns + ")", 1);
                AddToOutput("VALUES (" + vColumns2 + ")", 1);
            }

            // ELSE is written only when a guard exists; otherwise there is no IF for it to belong
            // to.
            if (pExportType == eExportType.INSERTUPDATE && vWhereI != "")
                AddToOutput("ELSE");

            // UPDATE mode writes the update on its own. INSERTUPDATE writes it only as the ELSE
            // branch of the guard.
            if ((pExportType == eExportType.INSERTUPDATE && vWhereI != "") || pExportType == eExportType.UPDATE){
                vWhereU = "";
                if (vWhere.Length > 0)
                    vWhereU = vWhere;
                else{
                    // Like the insert condition, this loop skips identity columns, which have no
                    // @parameter in the procedure.
                    foreach (DataColumn dc in ds.Tables[0].PrimaryKey)
                        if (!isIdentity(ds3, dc.ColumnName))
                            vWhereU += (vWhereU == "" ? "[" : " AND [") + dc.ColumnName + "] = @" + dc.ColumnName;
                }

                // Uses the same exclusions as the insert list, so key columns are also set to
                // their own values.
                vColumns3 = "";
                foreach (DataColumn dc in ds.Tables[0].Columns){
                    if (!isIdentity(ds3, dc.ColumnName) && !(string.Equals(dc.ColumnName, "TStamp", StringComparison.OrdinalIgnoreCase) && dc.DataType == typeof(Byte[])))
                        vColumns3 += (vColumns3 == "" ? "[" : ", [") + dc.ColumnName + "] = @" + dc.ColumnName;
                }

                // Indented under the ELSE in INSERTUPDATE mode, and at the top level in UPDATE
                // mode.
                if (pExportType == eExportType.INSERTUPDATE)
                    AddToOutput("UPDATE [" + pTableName + "] SET " + vColumns3 + " WHERE " + vWhereU, 1);
                else
                    AddToOutput("UPDATE [" + pTableName + "] SET " + vColumns3 + " WHERE " + vWhereU);
            }

            // GO is a batch separator recognised by tools such as sqlcmd and SSMS, not by the
            // server. CREATE PROCEDURE has to be alone in its batch, so the exec calls follow in a
            // new batch.
            AddToOutput("GO");
            AddToOutput("");

            string vStr = "";
            string vStr2 = "";
            // The filter text comes from pWhere; rows are read in the order the server returns
            // them.
            string vSqlS = "SELECT * FROM [" + pTableName + "] WHERE " + pWhere;
            DataSet dsW = new DataSet();
            SqlDataAdapter daW = new SqlDataAdapter(vSqlS, pConn);
            daW.Fill(dsW, pTableName);
            foreach (DataRow dr in dsW.Tables[0].Rows){
                vStr2 = "";
                vStr = "exec DBM_" + pTableName + "_UPDATE";
                // Columns are iterated from the schema table and values taken from the data row by
                // name. DBNull becomes null, which getColumnValue writes as NULL. A row with Name
                // O'Brien gives exec DBM_T_UPDATE  @Name = N'O''Brien'.
                foreach (DataColumn dc in ds.Tables[0].Columns){
                    if (!isIdentity(ds3, dc.ColumnName))
                        vStr2 += (vStr2 == "" ? "" : ", ") + " @" + dc.ColumnName + " = " + getColumnValue(dc, dr[dc.ColumnName] == DBNull.Value ? null : dr[dc.ColumnName]);
                }
                // One line per row. A filter that matches nothing leaves only the create and the
                // drop.
                AddToOutput(vStr + vStr2);
            }

            AddToOutput(" ");
            // Dropped after the exec calls, so the target database keeps no DBM_ procedure once
            // the script has run.
            AddToOutput("DROP PROCEDURE [DBM_" + pTableName + "_UPDATE]");
            AddToOutput("GO");
            AddToOutput(" ");
        }
        #endregion

        #region Sprawdzanie czy kolumna jest typu identity
        /// <summary>
        /// Linear search of the syscolumns result with ordinal, case-sensitive name comparison. A
        /// name that is not found counts as non-identity.
        /// </summary>
        bool isIdentity(DataSet d, string vColumnName){
            bool vResult = false;
            foreach (DataRow c in d.Tables[0].Rows){
                if (c[0].ToString() == vColumnName){
                    vResult = (c[1].ToString() == "1" ? true : false);
                    break;
                }
            }
            return vResult;
        }
        #endregion
        #region Pobieranie atrybutow kolumny
        /// <summary>
        /// Turns a column's .NET type back into a SQL type name for procedure parameters and table
        /// definitions. Decimal columns carry no precision or scale in DataColumn, so those two
        /// values are read from syscolumns; prec 18 with scale 2 yields numeric(18,2).
        /// </summary>
        string getColumnType(DataColumn dc){
            string dcPrec = "";
            string dcScale = "";

            if (dc.DataType.ToString() == "System.Decimal"){
                string vSqlP = "Select prec, scale From syscolumns where id=Object_id(N'" +
                escapeSql(dc.Table.TableName.ToString()) + "') and syscolumns.name=N'" +
                escapeSql(dc.ColumnName.ToString()) + "'";
                SqlCommand vCmdP = new SqlCommand(vSqlP, pConn);
                SqlDataReader vRdP = vCmdP.ExecuteReader();
                while (vRdP.Read()){
                    dcPrec = vRdP.GetValue(0).ToString();
                    dcScale = vRdP.GetValue(1).ToString();
                }
                // The reader is closed before the next command, since the shared connection can
                // hold only one open reader unless multiple active result sets are enabled.
                vRdP.Close();
            }

            switch (dc.DataType.ToString()){
                case "System.String":
                    // Every string column is emitted as a Unicode type. A MaxLength of 50 gives
                    // nvarchar(50), 1073741823 gives ntext, and Int32.MaxValue gives
                    // nvarchar(MAX).
                    return (dc.MaxLength == 1073741823 ? "ntext" : (dc.MaxLength == Int32.MaxValue ? "nvarchar(MAX)" : "nvarchar(" + dc.MaxLength + ")"));
                case "System.Int16":
                    return "smallint";
                case "System.Int32":
                    return "int";
                case "System.Int64":
                    return "bigint";
                case "System.Decimal":
                    return "numeric(" + dcPrec + "," + dcScale + ")";
                case "System.Single":
                    return "real";
                case "System.Byte[]":
                    // Only the exact name TStamp, case-sensitive here, maps to timestamp. Every
                    // other byte column, varbinary included, comes out as image.
                    return (dc.ColumnName == "TStamp" ? "timestamp" : "image");
                case "System.Byte":
                    return "tinyint";
                case "System.DateTime":
                    return "datetime";
                case "System.Boolean":
                    return "bit";
                case "System.Guid":
                    return "uniqueidentifier";
                case "System.Double":
                    return "float";
                case "System.Object":
                    return "sql_variant";
                case "System.TimeSpan":
                    return "timestamp";
                default:
                    return "";
            }
        }
        #endregion
        #region Wartosci domyslne kolumn
        /// <summary>
        /// Renders one value as a T-SQL literal for an exec argument; null becomes NULL whatever
        /// the column type.
        /// </summary>
        string getColumnValue(DataColumn dc, object value){
            if (value == null)
                return "NULL";

            switch (dc.DataType.ToString()){
                case "System.String":
                    // Quotes are doubled inside an N'' literal, so O'Brien becomes N'O''Brien'.
                    return "N'" + value.ToString().Replace("'", "''") + "'";
                case "System.Int16":
                    // Numbers are formatted in the current culture. Swapping a decimal comma for a
                    // dot turns decimal 12,5 under a comma culture into 12.5.
                    return value.ToString().Replace(",", ".");
                case "System.Int32":
                    return value.ToString().Replace(",", ".");
                case "System.Int64":
                    return value.ToString().Replace(",", ".");
                case "System.Decimal":
                    return value.ToString().Replace(",", ".");
                case "System.Single":
                    return value.ToString().Replace(",", ".");
                case "System.Byte[]":
                    Byte[] Bytes = (Byte[])value;
                    StringBuilder SBBytes = new StringBuilder(Bytes.Length);
                    // Each byte becomes two uppercase hex digits, so {0x0A, 0xFF} yields 0x0AFF.
                    // An empty array yields 0x, which T-SQL reads as an empty binary value.
                    for (int i = 0; i < Bytes.Length; ++i){ SBBytes.Append(Bytes[i].ToString("X2")); }
                    return "0x" + SBBytes.ToString();
                case "System.DateTime":
                    // The year-month-day format with a T separator does not depend on the server's language.
                    // Milliseconds are dropped.
                    return "'" + ((DateTime)value).ToString("yyyy-MM-dd'T'HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "'";
                case "System.Boolean":
                    // Boolean.ToString gives True or False, which maps to bit 1 or 0.
                    return (value.ToString() == "True" ? "1" : "0");
                case "System.Guid":
                    // Written as a quoted string, which SQL Server converts to uniqueidentifier
                    // when binding the parameter.
                    return "'" + value.ToString() + "'";
                case "System.Double":
                    // The R format with the invariant culture prints a double that parses back to
                    // the same value and always uses a dot.
                    return ((Double)value).ToString("R", System.Globalization.CultureInfo.InvariantCulture);
                case "System.Byte":
                    return value.ToString();
            }
            // Types without a case, such as System.Object or System.TimeSpan, produce ?? in the
            // exec line.
            return "??";
        }
        #endregion

        #region Export obiektu node'a
        /// <summary>
        /// Scripts a view, procedure or function from its stored definition. Any exception is
        /// swallowed by the empty catch. An object with no syscomments row makes DefaultView[0]
        /// throw, so such an object leaves nothing in the script.
        /// </summary>
        private void createObject(string objName, string type){
            DataSet ds = new DataSet();

            try{
                string vSq = "SELECT encrypted FROM syscomments WHERE id = object_id(N'" + escapeSql(objName) + "')";
                SqlDataAdapter da = new SqlDataAdapter(vSq, pConn);
                da.Fill(ds, "t");

                // The encrypted bit comes back as True or False, which Boolean.Parse accepts. Only
                // the first syscomments row is checked, and an encrypted object gets just a marker
                // comment.
                if (Boolean.Parse(ds.Tables[0].DefaultView[0][0].ToString())){
                    AddToOutput("/* Obiekt zaszyfrowany */");
                }
                else{
                    AddToOutput("/*****************************************************************************/");
                    // Views, procedures and functions are each checked and dropped as their own
                    // object type.
                    AddToOutput("/*** " + type + " " + objName + " ***/");
                    AddToOutput("/*****************************************************************************/");
                    // Functions are matched by xtype FN, IF or TF, which covers scalar, inline and
                    // multi-statement table functions. Procedures and views are matched through
                    // OBJECTPROPERTY.
                    AddToOutput("IF EXISTS (SELECT * FROM dbo.sysobjects WHERE id = object_id(N'[" + objName + "]') AND " + (type == "FUNCTION" ? "xtype IN (N'FN', N'IF', N'TF')" : "OBJECTPROPERTY(id, N'" + (type == "PROCEDURE" ? "IsProcedure" : "IsView") + "') = 1") + ")");
                    AddToOutput("DROP " + type + " [" + objName + "]", 1);
                    AddToOutput("GO");

                    DataSet ds2 = new DataSet();
                    vSq = "SELECT text FROM syscomments WHERE id = object_id(N'" + escapeSql(objName) + "')";
                    da = new SqlDataAdapter(vSq, pConn);
                    da.Fill(ds2, "t");

                    string vValue = "";
                    // Long definitions are stored over several syscomments rows, which are
                    // concatenated in the order the query returns them.
                    for (int i = 0; i < ds2.Tables[0].Rows.Count; i++)
                        vValue += ds2.Tables[0].DefaultView[i][0].ToString();

                    // The stored text is the object's own CREATE statement, so running it
                    // recreates the object.
                    AddToOutput(vValue);
                    AddToOutput("GO");
                    AddToOutput("");
                }
            }
            catch (Exception){
            }
        }
        #endregion

        #region Export tabeli
        /// <summary>
        /// Writes a script that creates the table if it is missing. If it exists, the script adds
        /// missing columns and passes existing ones to AddCheckColumn to be rebuilt when their type
        /// differs. It then sets column descriptions, and may add the primary key.
        /// </summary>
        private void createTable(string NazwaTabeli){
            // Fixed local options. With ExportDrop true, the create-or-alter block below is always
            // written, and with ExportDesc true, descriptions are always exported.
            bool ExportDrop = true;
            bool ExportOnlyAdd = false;
            bool ExportDesc = true;
            bool pIs2000 = false;

            DataSet dsI = new DataSet();
            // Reads the server's major version from xp_msver ProductVersion: the text before the
            // first dot, so 10.0.1600 gives 10.
            string vSqlI = @"
IF OBJECT_ID('tempdb..#msver') IS NOT NULL DROP TABLE #msver
CREATE TABLE #msver ([index_val] INT, [name] VARCHAR(50), [internal_value] INT, [character_value] VARCHAR(255)) 
INSERT #msver EXEC master.dbo.xp_msver ProductVersion 
SELECT CAST(SUBSTRING(character_value, 1, CHARINDEX('.', character_value)-1) AS int) FROM #msver ";
            SqlHelper.FillDataset(pConn, CommandType.Text, vSqlI, dsI, new string[] { "t" });
            // A major version below 9 switches the description query to sysproperties instead of
            // sys.extended_properties.
            if (Int32.Parse(dsI.Tables[0].DefaultView[0][0].ToString()) < 9)
                pIs2000 = true;

            DataSet ds = new DataSet();
            string vSql = "";
            StringBuilder s = new StringBuilder();
            StringBuilder vDesc = new StringBuilder();

            // Description statements collect in s and are written after the table block. The temp
            // table and variables carry the table name as a suffix, because createTable writes no
            // GO, so several tables in one script share a batch where duplicate declarations would
            // fail.
            if (ExportDesc){
s.AppendLine(@"IF OBJECT_ID('tempdb..#msver" + NazwaTabeli + @"') IS NOT NULL DROP TABLE #msver" + NazwaTabeli);
s.AppendLine(@"CREATE TABLE #msver" + NazwaTabeli + @" ([index_val] INT, [name] VARCHAR(50), [internal_value] INT, [character_value] VARCHAR(255)) ");
s.AppendLine(@"INSERT #msver" + NazwaTabeli + @" EXEC master.dbo.xp_msver ProductVersion ");
s.AppendLine(@"DECLARE @ver" + NazwaTabeli + " int, @desc" + NazwaTabeli + @" nvarchar(4000) ");
s.AppendLine(@"SELECT @ver" + NazwaTabeli + " = CAST(SUBSTRING(character_value, 1, CHARINDEX('.', character_value)-1) AS int) FROM #msver" + NazwaTabeli + @" ");
            }

            //Pobieranie info o tablicy
            vSql = "SELECT TOP 0 * FROM [" + NazwaTabeli + "]";
            //Pobieranie wartosci domyslnych
            vSql += ";";
            // The second result set lists default constraints (xtype D), one row per column with
            // its constraint text, for example ((0)).
            vSql += "SELECT dbo.syscolumns.name AS ColName, dbo.sysobjects.name AS ConstName, dbo.syscomments.text AS DefValue ";
            vSql += "FROM dbo.sysconstraints INNER JOIN ";
            vSql += "dbo.sysobjects ON dbo.sysconstraints.constid = dbo.sysobjects.id INNER JOIN ";
            vSql += "dbo.syscomments ON dbo.sysobjects.id = dbo.syscomments.id INNER JOIN ";
            vSql += "dbo.syscolumns ON dbo.sysconstraints.id = dbo.syscolumns.id AND dbo.sysconstraints.colid = dbo.syscolumns.colid ";
            vSql += "WHERE (dbo.sysconstraints.id = ";
            vSql += "(SELECT [id] ";
            vSql += "FROM sysobjects ";
            vSql += "WHERE name = '" + escapeSql(NazwaTabeli) + "')) AND (dbo.sysobjects.xtype = 'D') ";

            //Pobieranie atrybutow kolumn
            if (ExportDesc){
                // The third result set holds column descriptions. Fill names the tables
                // NazwaTabeli, NazwaTabeli1 and NazwaTabeli2, and the code reads them as
                // Tables[0], [1] and [2].
                if (pIs2000){
vSql += @"SELECT [Column Name] = i_s.COLUMN_NAME, [Description] = s.value ";
vSql += @"FROM INFORMATION_SCHEMA.COLUMNS i_s ";
vSql += @"LEFT OUTER JOIN sysproperties s ";
vSql += @"ON s.id = OBJECT_ID(i_s.TABLE_SCHEMA+'.'+i_s.TABLE_NAME) AND s.smallid = i_s.ORDINAL_POSITION AND s.name = 'MS_Description' ";
vSql += @"WHERE OBJECTPROPERTY(OBJECT_ID(i_s.TABLE_SCHEMA+'.'+i_s.TABLE_NAME), 'IsMsShipped')=0 AND i_s.TABLE_NAME = N'" + escapeSql(NazwaTabeli) + "' ";
vSql += @"ORDER BY i_s.ORDINAL_POSITION ";
                }
                else{
vSql += @"SELECT [Column Name] = c.name, [Description] = ex.value  ";
vSql += @"FROM  sys.columns c ";
vSql += @"LEFT OUTER JOIN  sys.extended_properties ex ";
vSql += @"ON ex.major_id = c.object_id AND ex.minor_id = c.column_id  AND ex.name = 'MS_Description' ";
vSql += @"WHERE OBJECTPROPERTY(c.object_id, 'IsMsShipped')=0  AND OBJECT_NAME(c.object_id) = N'" + escapeSql(NazwaTabeli) + "' ";
vSql += @"ORDER BY c.column_id ";
                }
            }

            SqlDataAdapter daI = new SqlDataAdapter(vSql, pConn);
            daI.Fill(ds, NazwaTabeli);
            // FillSchema adds the primary key to Tables[0], which vPrim reads below.
            daI.FillSchema(ds, SchemaType.Source, NazwaTabeli);

            AddToOutput("/* Tabela " + NazwaTabeli + " " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "*/");

            if (ExportDrop || !ExportOnlyAdd){
                AddToOutput(" ");
                // The first branch runs on a target database that has no user table of this name
                // yet.
                AddToOutput("IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE id = object_id(N'[" + NazwaTabeli + "]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)");
                AddToOutput("BEGIN");

                AddToOutput("CREATE TABLE [" + NazwaTabeli + "] (", 1);
                string vPrim = "";
                // Key column names are joined without brackets, for example FormID, FieldID.
                foreach (DataColumn dc in ds.Tables[0].PrimaryKey)
                    vPrim += (vPrim == "" ? "" : ", ") + dc.ColumnName;

                string vColumns = "";
                foreach (DataColumn dc in ds.Tables[0].Columns){
                    //sprawdzam wartości domyślne
                    ds.Tables[1].DefaultView.RowFilter = "";
                    ds.Tables[1].DefaultView.RowFilter = "ColName='" + dc.ColumnName + "'";
                    if (ds.Tables[1].DefaultView.Count == 1){
                        // The stored default text is appended as-is, so (0) becomes DEFAULT (0).
                        // The constraint is named DF_Table_Column, which the later checks look for
                        // by that name.
                        vColumns += (vColumns == "" ? "" : ", " + Environment.NewLine + Tabs(2)) + "[" + dc.ColumnName + "] " + getColumnType(dc) + (dc.AllowDBNull ? " NULL" : " NOT NULL") + " CONSTRAINT [DF_" + NazwaTabeli + "_" + dc.ColumnName + "] DEFAULT " + ds.Tables[1].DefaultView[0][2].ToString();
                    }
                    else
                        vColumns += (vColumns == "" ? "" : ", " + Environment.NewLine + Tabs(2)) + "[" + dc.ColumnName + "] " + getColumnType(dc) + (dc.AllowDBNull ? " NULL" : " NOT NULL");
                }
                // A trailing comma is added only when a primary key clause follows.
                AddToOutput(vColumns + (vPrim == "" ? "" : ","), 2);

                if (vPrim != "")
                    AddToOutput("CONSTRAINT [PK_" + ds.Tables[0].TableName + "] PRIMARY KEY NONCLUSTERED (" + vPrim + ") )", 2);
                else
                    AddToOutput(")", 2);
                    
                AddToOutput("END");

                // The ELSE branch reconciles a table that already exists on the target, column by
                // column.
                AddToOutput("ELSE");
                AddToOutput("BEGIN", 1);

                // Declared once per table. AddCheckColumn's constraint-dropping loop uses these
                // two variables.
                AddToOutput("DECLARE @SQL" + NazwaTabeli + " nvarchar(4000), @Ind" + NazwaTabeli + " nvarchar(500)", 2);

                foreach (DataColumn dc in ds.Tables[0].Columns){

                    //Sprawdzenie czy nie ma takiej kolumny + sprawdzenie typu
                    AddToOutput("IF NOT EXISTS (Select syscolumns.id From syscolumns join systypes on systypes.xtype=syscolumns.xtype", 2);
                    AddToOutput(" where id=Object_id(N'" + NazwaTabeli + "') and syscolumns.name=N'" + dc.ColumnName + "')", 3);

                    //Exportowanie tylko wybranych atrybutów z kolumny
                    ds.Tables[1].DefaultView.RowFilter = "ColName='" + dc.ColumnName + "'";
                    string vS = "";

                    if (ds.Tables[1].DefaultView.Count == 1){
                        //Dodanie wartosci domyślnej
                        string valDef = ds.Tables[1].DefaultView[0][2].ToString();
                        // Strips one outer pair of parentheses, and the ALTER wraps the text
                        // again. So ((0)) becomes (0) here and DEFAULT ((0)) in the script.
                        valDef = valDef.Substring(1, valDef.Length - 2);
                        // Adding a NOT NULL column with a default fills the existing rows with
                        // that default, so the ALTER succeeds on a non-empty table.
                        vS = "ALTER TABLE [" + NazwaTabeli + "] ADD [" + dc.ColumnName + "] " + getColumnType(dc) + " " +
                                                                                                                 (dc.AllowDBNull ? " NULL" : " NOT NULL") + 
                                                                                                                 " CONSTRAINT [DF_" + 
                                                                                                                 NazwaTabeli + 
                                                                                                                 "_" + 
                                                                                                                 dc.ColumnName + "] DEFAULT (" + valDef + ")";

                        AddToOutput(vS, 3);

                        AddToOutput("ELSE", 2);
                        AddToOutput("BEGIN", 2);

                        // Writes the type comparison and, if the type differs, the column rebuild,
                        // inside this ELSE block.
                        AddCheckColumn(NazwaTabeli, vS, dc);

                        // When the target column has no default constraint, its nulls are first
                        // set to the default and then the constraint is added. The UPDATE runs
                        // through EXEC with doubled quotes because it sits inside a string
                        // literal.
                        AddToOutput("IF NOT EXISTS (SELECT c_obj.name FROM sysobjects t_obj, sysobjects c_obj, syscolumns cols", 3);
                        AddToOutput(" WHERE t_obj.name = N'" + NazwaTabeli + "' AND cols.name = N'" + dc.ColumnName + "' AND cols.id = t_obj.id AND c_obj.id = cols.cdefault AND c_obj.xtype = 'D')", 4);
                        AddToOutput("BEGIN", 3);

                        AddToOutput("EXEC ('UPDATE [" + NazwaTabeli + "] SET [" + dc.ColumnName + "] = " + valDef.Replace("'", "''") + " WHERE [" + dc.ColumnName + "] IS NULL')", 4);
                        AddToOutput("ALTER TABLE [" + NazwaTabeli + "] ADD CONSTRAINT [DF_" + NazwaTabeli + "_" + dc.ColumnName + "] DEFAULT (" + valDef + ") FOR [" + dc.ColumnName + "]", 4);
                        AddToOutput("END", 3);												
                        AddToOutput("END", 2);                           
                    }
                    else{
                        vS = "ALTER TABLE [" + NazwaTabeli + "] ADD [" + dc.ColumnName + "] " + getColumnType(dc) + (dc.AllowDBNull ? " NULL" : " NOT NULL");
                        //Dodanie zwyklej kolumny
                        AddToOutput(vS, 3);

                        AddToOutput("ELSE", 2);
                        AddToOutput("BEGIN", 2);
                        //Sprawdzenie właściwości kolumny
                        AddCheckColumn(NazwaTabeli, vS, dc);
                        AddToOutput("END", 2);
                    }
                    AddToOutput("");

                    //Dodanie opisów - pod kazdym dodaniem kolumny
                    if (ExportDesc && hasDesc(ds.Tables[2], dc.ColumnName)){
                        // The description is quote-escaped for its N'' literal. Any later table
                        // reuses its own suffixed variable, not this one.
                        s.AppendLine(@"SET @desc" + NazwaTabeli + @" = N'" + escapeSql(getDesc(ds.Tables[2], dc.ColumnName)) + @"'");
                        //SQL 2005
                        s.AppendLine(@"IF (@ver" + NazwaTabeli + " >= 9) ");
                        s.AppendLine(@"BEGIN ");
                        s.AppendLine(@"    IF (SELECT ex.value FROM sys.columns c LEFT OUTER JOIN sys.extended_properties ex ON ex.major_id = c.object_id AND ex.minor_id = c.column_id  AND ex.name = 'MS_Description' WHERE OBJECTPROPERTY(c.object_id, 'IsMsShipped')=0  AND OBJECT_NAME(c.object_id) = N'" + NazwaTabeli + "' AND c.name = N'" + dc.ColumnName + "') is null ");
                        s.AppendLine(@"        EXECUTE sp_addextendedproperty N'MS_Description', @desc" + NazwaTabeli + ", 'SCHEMA', 'dbo', 'table', '" + NazwaTabeli + "', 'column', '" + dc.ColumnName + "' ");
                        s.AppendLine(@"    ELSE ");
                        s.AppendLine(@"        EXECUTE sp_updateextendedproperty 'MS_Description', @desc" + NazwaTabeli + ", 'SCHEMA', 'dbo', 'table', N'" + NazwaTabeli + "', 'column', N'" + dc.ColumnName + "' ");
                        s.AppendLine(@"END ");
                        //SQL 2000
                        s.AppendLine(@"ELSE BEGIN ");
                        s.AppendLine(@"    IF (SELECT s.value FROM INFORMATION_SCHEMA.COLUMNS i_s LEFT OUTER JOIN sysproperties s ON s.id = OBJECT_ID(i_s.TABLE_SCHEMA+'.'+i_s.TABLE_NAME) AND s.smallid = i_s.ORDINAL_POSITION AND s.name = 'MS_Description' WHERE OBJECTPROPERTY(OBJECT_ID(i_s.TABLE_SCHEMA+'.'+i_s.TABLE_NAME), 'IsMsShipped')=0 AND i_s.TABLE_NAME = N'" + NazwaTabeli + "' AND i_s.COLUMN_NAME = N'" + dc.ColumnName + "') is null ");
                        s.AppendLine(@"        EXECUTE sp_addextendedproperty 'MS_Description', @desc" + NazwaTabeli + ", 'user', 'dbo', 'table', N'" + NazwaTabeli + "', 'column', N'" + dc.ColumnName + "' ");
                        s.AppendLine(@"    ELSE ");
                        s.AppendLine(@"        EXECUTE sp_updateextendedproperty 'MS_Description', @desc" + NazwaTabeli + ", 'user', 'dbo', 'table', N'" + NazwaTabeli + "', 'column', N'" + dc.ColumnName + "' ");
                        s.AppendLine(@"END ");
                    }
                }

                // Sprawdzenie czy przy dodawaniu atrybutow jakis byl Primary Key
                // czy nie bylo go wczesniej - jesli tak to dodanie go
                DataSet ds2 = new DataSet();
                // Lists every constraint that uses any column of the source table. The primary-key
                // addition below is written only when this list is non-empty and the source has a
                // primary key.
                vSql = "SELECT * FROM INFORMATION_SCHEMA.CONSTRAINT_COLUMN_USAGE WHERE TABLE_NAME=N'" + escapeSql(NazwaTabeli) + "'";
                daI = new SqlDataAdapter(vSql, pConn);
                daI.Fill(ds2);

                string vCols = "";
                for (int i = 0; i < ds2.Tables[0].Rows.Count; i++)
                    vCols += (vCols == "" ? "[" : ", [") + ds2.Tables[0].Rows[i].ToString() + "]";

                if (vCols != "" && vPrim != ""){
                    // Adds the key only when the target table has no constraint on any column, for
                    // example after a rebuild has dropped the old key.
                    AddToOutput("IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.CONSTRAINT_COLUMN_USAGE WHERE TABLE_NAME=N'" + NazwaTabeli + "')", 1);
                    AddToOutput("ALTER TABLE [" + NazwaTabeli + "] ADD CONSTRAINT [PK_" + NazwaTabeli + "] PRIMARY KEY NONCLUSTERED (" + vPrim + ")", 2);
                }
                AddToOutput("END");
                AddToOutput("");
            }
            // Descriptions come after the whole create-or-alter block. With ExportDesc false, s is
            // empty and only a blank line is written.
            AddToOutput(s.ToString());
            AddToOutput("/* KONIEC Tabela " + NazwaTabeli + "*/");
        }

        /// <summary>
        /// Writes script that compares the target column with the source column's
        /// INFORMATION_SCHEMA type, length, precision and scale. When they differ, the column is
        /// rebuilt: its constraints are dropped, a tmp column of the new type is added and filled
        /// with CONVERT, the old column is dropped, and tmp is renamed back.
        /// </summary>
        private void AddCheckColumn(string NazwaTabeli, string AddColumnSQL, DataColumn var) {
            DataSet ds;
            SqlDataAdapter da;

            //Dodanie opisu kolumny
            ds = new DataSet();
            string vSq = "SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME=N'" + escapeSql(NazwaTabeli) + "' AND COLUMN_NAME = N'" + escapeSql(var.ColumnName) + "'";
            da = new SqlDataAdapter(vSq, pConn);
            da.Fill(ds);
            // The column comes from the same source table, so one INFORMATION_SCHEMA row is
            // expected here.
            DataRow vRow = ds.Tables[0].Rows[0];

            DataSet ds2 = new DataSet();
            vSq = "SELECT * FROM INFORMATION_SCHEMA.CONSTRAINT_COLUMN_USAGE WHERE TABLE_NAME=N'" + escapeSql(NazwaTabeli) + "' AND COLUMN_NAME = N'" + escapeSql(var.ColumnName) + "'";
            da = new SqlDataAdapter(vSq, pConn);
            da.Fill(ds2);
            

            // varchar is compared as nvarchar because getColumnType writes every string column as
            // nvarchar, so a varchar column already copied over is not flagged again.
            AddToOutput("IF NOT EXISTS (SELECT DATA_TYPE FROM INFORMATION_SCHEMA.COLUMNS WHERE DATA_TYPE = N'" + (vRow["DATA_TYPE"].ToString().Trim() == "varchar" ? "nvarchar" : vRow["DATA_TYPE"].ToString().Trim()) + "'", 3);
            AddToOutput(" AND TABLE_NAME = N'" + NazwaTabeli + "' AND COLUMN_NAME = N'" + var.ColumnName + "'", 5);
            // For nvarchar(50) this writes = 50, and for non-character types IS NULL. For bit it
            // also closes the EXISTS parenthesis, because the precision and scale tests below are
            // skipped for bit.
            AddToOutput(" AND CHARACTER_MAXIMUM_LENGTH " + (vRow["CHARACTER_MAXIMUM_LENGTH"].ToString() == "" ? "IS NULL" : "= " + vRow["CHARACTER_MAXIMUM_LENGTH"].ToString()) + (vRow["DATA_TYPE"].ToString().Trim().ToUpper() != "BIT" ? "" : (vRow["DATA_TYPE"].ToString().Trim().ToUpper() != "BIT" ? "" : ")")), 5);

            if (vRow["DATA_TYPE"].ToString().Trim().ToUpper() != "BIT")
                AddToOutput(" AND NUMERIC_PRECISION " + (vRow["NUMERIC_PRECISION"].ToString() == "" ? "IS NULL" : "= " + vRow["NUMERIC_PRECISION"].ToString()), 5);

            if (vRow["DATA_TYPE"].ToString().Trim().ToUpper() != "BIT")
                AddToOutput(" AND NUMERIC_SCALE " + (vRow["NUMERIC_SCALE"].ToString() == "" ? "IS NULL" : "= " + vRow["NUMERIC_SCALE"].ToString()) + ")", 5);

            AddToOutput("BEGIN", 3);

            // A source column that takes part in any constraint may sit in the primary key.
            // PK_Table is dropped first when the target key covers this column, since a key column
            // cannot be dropped.
            if (ds2.Tables[0].Rows.Count > 0){
                AddToOutput("IF EXISTS (SELECT * FROM INFORMATION_SCHEMA.CONSTRAINT_COLUMN_USAGE WHERE TABLE_NAME = N'" + NazwaTabeli + "' AND COLUMN_NAME = N'" + var.ColumnName + "' AND CONSTRAINT_NAME = N'PK_" + NazwaTabeli + "')", 4);
                AddToOutput("ALTER TABLE [" + NazwaTabeli + "] DROP CONSTRAINT [PK_" + NazwaTabeli + "]", 5);
            }

// The generated loop picks one sysobjects row tied to this table and column by the join, drops it
// as a constraint through dynamic SQL, and repeats until the join finds none.
AddToOutput("WHILE EXISTS(select * from sysobjects ", 4);
AddToOutput("left join syscolumns on sysobjects.parent_obj = sysColumns.id and sysobjects.info = syscolumns.colid", 5);
AddToOutput("where parent_obj = object_id(N'" + NazwaTabeli + "') and syscolumns.name=N'" + var.ColumnName + "')", 5);
AddToOutput("BEGIN ", 4);
AddToOutput("select @Ind" + NazwaTabeli + "=sysobjects.name from sysobjects ", 5);
AddToOutput("left join syscolumns on sysobjects.parent_obj = sysColumns.id and sysobjects.info = syscolumns.colid", 6);
AddToOutput("where parent_obj = object_id(N'" + NazwaTabeli + "') and syscolumns.name=N'" + var.ColumnName + "'", 6);
AddToOutput("SET @SQL" + NazwaTabeli + " = N'ALTER TABLE [" + NazwaTabeli + "] DROP CONSTRAINT ' + @Ind" + NazwaTabeli, 5);
AddToOutput("EXEC sp_executesql @SQL" + NazwaTabeli, 5);
AddToOutput("END", 4);

            // Drops DF_Table_Column when the source column has a default, so the tmp column can
            // take that name.
            if (vRow["COLUMN_DEFAULT"].ToString() != ""){
                AddToOutput("IF EXISTS (SELECT * FROM sysobjects WHERE name = N'DF_" + NazwaTabeli + "_" + var.ColumnName + "')", 4);
                AddToOutput("ALTER TABLE [" + NazwaTabeli + "] DROP CONSTRAINT [DF_" + NazwaTabeli + "_" + var.ColumnName + "]", 5);
            }

            // A constrained column is rebuilt as NOT NULL with a placeholder default from
            // getDefaultValue, so the ADD succeeds on tables that already hold rows.
            if (ds2.Tables[0].Rows.Count > 0)
                AddToOutput("ALTER TABLE [" + NazwaTabeli + "] ADD [tmp" + var.ColumnName + "] " + getColumnType(var) + " NOT NULL CONSTRAINT [DF_" + NazwaTabeli + "_" + var.ColumnName + "] DEFAULT (" + getDefaultValue(vRow["DATA_TYPE"].ToString().Trim()) + ")", 4);
            else
                AddToOutput("ALTER TABLE [" + NazwaTabeli + "] ADD [tmp" + var.ColumnName + "] " + getColumnType(var) +
                    (vRow["COLUMN_DEFAULT"].ToString() != "" ? (vRow["IS_NULLABLE"].ToString().ToLower().Trim() == "no" ? " NOT NULL " : " ") + "CONSTRAINT [DF_" + NazwaTabeli + "_" + var.ColumnName + "] DEFAULT " +
                    vRow["COLUMN_DEFAULT"].ToString() : (ds2.Tables[0].Rows.Count > 0 ? " NOT NULL " : "")), 4);

            // Run through EXEC so the statement is compiled only when it executes, after tmp
            // exists. Referring to a column added in the same batch would otherwise fail at
            // compile time.
            AddToOutput("EXEC('UPDATE [" + NazwaTabeli + "] SET [tmp" + var.ColumnName + "] = CONVERT(" + getColumnType(var) + ", [" + var.ColumnName + "])')", 4);

            AddToOutput("ALTER TABLE [" + NazwaTabeli + "] DROP COLUMN [" + var.ColumnName + "]", 4);
            // The rename gives tmp the original name; the DF_ constraint added with tmp stays
            // attached to it.
            AddToOutput("EXEC sp_rename N'" + NazwaTabeli + ".[tmp" + var.ColumnName + "]', N'" + var.ColumnName + "', 'COLUMN'", 4);
            AddToOutput("END", 3);
        }

        /// <summary>
        /// True when any row for the column carries a non-null description. Every row is scanned,
        /// even after a match.
        /// </summary>
        private bool hasDesc(DataTable dt, string vColName){
            bool vResult = false;

            foreach (DataRow dr in dt.Rows){
                if (dr[0].ToString() == vColName && dr[1] != DBNull.Value)
                    vResult = true;
            }

            return vResult;
        }

        /// <summary>
        /// Returns the last matching row's text. A missing row, or a null description, gives an
        /// empty string, since DBNull converts to an empty string.
        /// </summary>
        private string getDesc(DataTable dt, string vColName){
            string vResult = "";

            foreach (DataRow dr in dt.Rows){
                if (dr[0].ToString() == vColName)
                    vResult = dr[1].ToString();
            }

            return vResult;
        }

        /// <summary>
        /// Case-insensitive through ToUpper. BIT and NUMERIC get 0, and every other type, int and
        /// datetime included, gets an empty string literal.
        /// </summary>
        private string getDefaultValue(string typesql) {
            switch (typesql.ToUpper()) {
                case "BIT": return "0";
                case "NUMERIC": return "0";
                default: return "''";
            }
        }

        /// <summary>
        /// Doubles single quotes for embedding in '...' or N'...' literals. null stays null, and
        /// string concatenation then treats it as empty text.
        /// </summary>
        private string escapeSql(string _value){
            return (_value == null ? null : _value.Replace("'", "''"));
        }

        /// <summary>
        /// Every line ends with Environment.NewLine, so the file's line endings follow the machine
        /// that builds the script.
        /// </summary>
        private void AddToOutput(string Tekst, short TabsCount){
            pObjDefinition.Append(Tabs(TabsCount) + Tekst + System.Environment.NewLine);
        }

        private void AddToOutput(string Tekst){
            AddToOutput(Tekst, 0);
        }

        /// <summary>
        /// Generuje wciecia o danej sile
        /// </summary>
        private string Tabs(short i){
            // Four spaces per level: level 2 gives eight spaces, and zero or a negative level
            // gives none.
            string vResult = "";
            for (int j = 1; j < i + 1; j++)
                vResult += new string(' ', 4);
            return vResult;
        }
        #endregion
    }
}
