/*
 * Maps a user-to-tab-group rights table and a tab definition table onto row objects, and wraps
 * named SQL Server stored procedures that read, write, copy and delete them. Each class keeps one
 * private field per column. The field is filled from a DataRow by the row constructor or set
 * through a property. Static DB_ methods build SqlParameter lists and pass them, with a procedure
 * name, to the shared DataReader helpers. They then cast the result to the row type or to an array
 * of it. The update methods send the key columns as input-output parameters and build a new object
 * from the values that come back, so the saved state is in the returned instance, not the
 * caller's.
 */
using System.Data;
using System.Data.SqlClient;
using Bramero.Base.Data;
using Bramero.Tools;

namespace Bramero.Vision.Lib.Data
{
    /// <summary>
    /// One row of the rights table, made of two string columns. Together these two values are the
    /// key used by DB_GetByID and DB_Remove.
    /// </summary>
    public sealed class dtVS_TabRights
    {
        /// <summary>
        /// Column names that the row constructor looks up in the DataRow. They must match the names
        /// of the columns the procedures return.
        /// </summary>
        public const string FName_UserID = "UserID";
        public const string FName_TabGroup = "TabGroup";
        private string pF_UserID;
        private string pF_TabGroup;
        /// <summary>
        /// A DBNull column leaves its field null instead of failing on the string cast. A column
        /// missing from the row still makes the DataRow indexer throw.
        /// </summary>
        public dtVS_TabRights(DataRow Row)
        {
            if (Row[FName_UserID] != System.DBNull.Value) {pF_UserID = (string)Row[FName_UserID];}
            if (Row[FName_TabGroup] != System.DBNull.Value) {pF_TabGroup = (string)Row[FName_TabGroup];}
        }
        /// <summary>
        /// Used by the object initialiser in DB_Update to build the returned copy.
        /// </summary>
        public dtVS_TabRights()
        {
        }
        public string F_UserID
        {
            get {return pF_UserID;}
            set {pF_UserID = value;}
        }
        public string F_TabGroup
        {
            get {return pF_TabGroup;}
            set {pF_TabGroup = value;}
        }
        /// <summary>
        /// Both keys are sent as 50-character InputOutput parameters. Whatever VS_TabRights_Update
        /// leaves in them becomes the key of the returned object.
        /// </summary>
        public static dtVS_TabRights DB_Update(string _UserID, string _TabGroup)
        {

            SqlParameter pTabGroup = new SqlParameter();
            pTabGroup.ParameterName = "@TabGroup";
            pTabGroup.Value = _TabGroup;
            pTabGroup.Direction = ParameterDirection.InputOutput;
            pTabGroup.DbType = DbType.String;
            pTabGroup.Size = 50;
            SqlParameter pUserID = new SqlParameter();
            pUserID.ParameterName = "@UserID";
            pUserID.Value = _UserID;
            pUserID.Direction = ParameterDirection.InputOutput;
            pUserID.DbType = DbType.String;
            pUserID.Size = 50;
            SqlParameter[] Params = {pTabGroup, pUserID};
            SqlParameterCollection Values = DataReader.MSSQL_DB_Update("VS_TabRights_Update", Params);
            // The string casts expect the procedure to return non-null keys. A DBNull output value
            // makes the cast throw InvalidCastException.
            return new dtVS_TabRights{F_UserID = (string)(Values["@UserID"].Value), F_TabGroup = (string)(Values["@TabGroup"].Value)};
        }
        /// <summary>
        /// Saves this instance's current values. The instance itself is not changed, and the saved
        /// state comes back as a new object.
        /// </summary>
        public dtVS_TabRights DB_Update()
        {
            return DB_Update(F_UserID, F_TabGroup);
        }
        /// <summary>
        /// The arguments are taken TabGroup first, unlike DB_Update and DB_Search, which take
        /// UserID first.
        /// </summary>
        public static void DB_Remove(string _TabGroup, string _UserID)
        {
            DataReader.MSSQL_DB_Remove("VS_TabRights_Remove", new SqlParameter("@TabGroup", _TabGroup), new SqlParameter("@UserID", _UserID));
        }
        /// <summary>
        /// Returns the single row for the key pair, cast from the object MSSQL_DB_GetRow builds for
        /// the given type.
        /// </summary>
        public static dtVS_TabRights DB_GetByID(string _TabGroup, string _UserID)
        {
            return (dtVS_TabRights)DataReader.MSSQL_DB_GetRow(typeof(dtVS_TabRights), "VS_TabRights_GetByID", new SqlParameter("@TabGroup", _TabGroup), new SqlParameter("@UserID", _UserID));
        }
        public static dtVS_TabRights[] DB_Get()
        {
            return (dtVS_TabRights[])DataReader.MSSQL_DB_Get(typeof(dtVS_TabRights), "VS_TabRights_Get");
        }
        /// <summary>
        /// Both filters are passed exactly as given. A null argument is not replaced by DBNull
        /// here, unlike the optional columns in dtVS_Tabs.DB_Update.
        /// </summary>
        public static dtVS_TabRights[] DB_Search(string _UserID, string _TabGroup)
        {
            SqlParameter[] Params =        {
			new SqlParameter("@UserID", _UserID),
			new SqlParameter("@TabGroup", _TabGroup)
		};
            return (dtVS_TabRights[])DataReader.MSSQL_DB_Get(typeof(dtVS_TabRights), "VS_TabRights_Search", Params);
        }
        public static dtVS_TabRights[] DB_GetByUserID(string _UserID)
        {
            return (dtVS_TabRights[])DataReader.MSSQL_DB_Get(typeof(dtVS_TabRights), "VS_TabRights_GetByUserID", new SqlParameter("@UserID", _UserID));
        }
    }
    /// <summary>
    /// One tab definition, keyed by MenuID plus TabName. It also carries caption, form link,
    /// visibility, order and shortcut columns.
    /// </summary>
    public sealed class dtVS_Tabs
    {
        public const string FName_MenuID = "MenuID";
        public const string FName_TabName = "TabName";
        public const string FName_TabCaption = "TabCaption";
        public const string FName_FormID = "FormID";
        public const string FName_TabTooltip = "TabTooltip";
        public const string FName_Visible = "Visible";
        public const string FName_TabOrder = "TabOrder";
        public const string FName_TabType = "TabType";
        public const string FName_NoUsed = "NoUsed";
        public const string FName_Shortcut = "Shortcut";
        public const string FName_TopFormID = "TopFormID";
        private string pF_MenuID;
        private string pF_TabName;
        private string pF_TabCaption;
        private string pF_FormID;
        private string pF_TabTooltip;
        private int pF_Visible;
        private int pF_TabOrder;
        private string pF_TabType;
        private bool pF_NoUsed;
        private string pF_Shortcut;
        private string pF_TopFormID;
        /// <summary>
        /// Strings are cast directly, but Visible, TabOrder and NoUsed go through ToString and then
        /// Parse. For example, a bit column read as true becomes "True" and then true. DBNull
        /// leaves the int fields at 0 and NoUsed at false.
        /// </summary>
        public dtVS_Tabs(DataRow Row)
        {
            if (Row[FName_MenuID] != System.DBNull.Value) {pF_MenuID = (string)Row[FName_MenuID];}
            if (Row[FName_TabName] != System.DBNull.Value) {pF_TabName = (string)Row[FName_TabName];}
            if (Row[FName_TabCaption] != System.DBNull.Value) {pF_TabCaption = (string)Row[FName_TabCaption];}
            if (Row[FName_FormID] != System.DBNull.Value) {pF_FormID = (string)Row[FName_FormID];}
            if (Row[FName_TabTooltip] != System.DBNull.Value) {pF_TabTooltip = (string)Row[FName_TabTooltip];}
            // Visible is held as an int, so a stored 1 parses from "1". A value whose text is
            // "True" would make int.Parse throw FormatException.
            if (Row[FName_Visible] != System.DBNull.Value) {pF_Visible = (int.Parse(Row[FName_Visible].ToString()));}
            if (Row[FName_TabOrder] != System.DBNull.Value) {pF_TabOrder = (int.Parse(Row[FName_TabOrder].ToString()));}
            if (Row[FName_TabType] != System.DBNull.Value) {pF_TabType = (string)Row[FName_TabType];}
            if (Row[FName_NoUsed] != System.DBNull.Value) {pF_NoUsed = (bool.Parse(Row[FName_NoUsed].ToString()));}
            if (Row[FName_Shortcut] != System.DBNull.Value) {pF_Shortcut = (string)Row[FName_Shortcut];}
            if (Row[FName_TopFormID] != System.DBNull.Value) {pF_TopFormID = (string)Row[FName_TopFormID];}
        }
        public dtVS_Tabs()
        {
        }
        public string F_MenuID
        {
            get {return pF_MenuID;}
            set {pF_MenuID = value;}
        }
        public string F_TabName
        {
            get {return pF_TabName;}
            set {pF_TabName = value;}
        }
        public string F_TabCaption
        {
            get {return pF_TabCaption;}
            set {pF_TabCaption = value;}
        }
        public string F_FormID
        {
            get {return pF_FormID;}
            set {pF_FormID = value;}
        }
        public string F_TabTooltip
        {
            get {return pF_TabTooltip;}
            set {pF_TabTooltip = value;}
        }
        public int F_Visible
        {
            get {return pF_Visible;}
            set {pF_Visible = value;}
        }
        public int F_TabOrder
        {
            get {return pF_TabOrder;}
            set {pF_TabOrder = value;}
        }
        public string F_TabType
        {
            get {return pF_TabType;}
            set {pF_TabType = value;}
        }
        public bool F_NoUsed
        {
            get {return pF_NoUsed;}
            set {pF_NoUsed = value;}
        }
        public string F_Shortcut
        {
            get {return pF_Shortcut;}
            set {pF_Shortcut = value;}
        }
        public string F_TopFormID
        {
            get {return pF_TopFormID;}
            set {pF_TopFormID = value;}
        }
        /// <summary>
        /// Only MenuID and TabName are InputOutput. The other nine columns are plain inputs, and
        /// any null string among them is sent as DBNull so the procedure receives SQL NULL. The
        /// returned object takes its keys from the output values and every other field from the
        /// arguments as passed.
        /// </summary>
        public static dtVS_Tabs DB_Update(string _MenuID, string _TabName, string _TabCaption, string _FormID, string _TabTooltip, int _Visible, int _TabOrder, string _TabType, bool _NoUsed, string _Shortcut, string _TopFormID)
        {

            SqlParameter pMenuID = new SqlParameter();
            pMenuID.ParameterName = "@MenuID";
            pMenuID.Value = _MenuID;
            pMenuID.Direction = ParameterDirection.InputOutput;
            pMenuID.DbType = DbType.String;
            pMenuID.Size = 50;
            SqlParameter pTabName = new SqlParameter();
            pTabName.ParameterName = "@TabName";
            pTabName.Value = _TabName;
            pTabName.Direction = ParameterDirection.InputOutput;
            pTabName.DbType = DbType.String;
            pTabName.Size = 50;
            // The cast to object gives both branches of each conditional a common type with
            // DBNull.Value.
            SqlParameter[] Params = {pMenuID, pTabName, new SqlParameter("@TabCaption", (_TabCaption != null) ? (object)_TabCaption : System.DBNull.Value), new SqlParameter("@FormID", (_FormID != null) ? (object)_FormID : System.DBNull.Value), new SqlParameter("@TabTooltip", (_TabTooltip != null) ? (object)_TabTooltip : System.DBNull.Value), 
		new SqlParameter("@Visible", _Visible), 
		new SqlParameter("@TabOrder", _TabOrder), 
		new SqlParameter("@TabType", (_TabType != null) ? (object)_TabType : System.DBNull.Value), 
		new SqlParameter("@NoUsed", _NoUsed), 
		new SqlParameter("@Shortcut", (_Shortcut != null) ? (object)_Shortcut : System.DBNull.Value), 
		new SqlParameter("@TopFormID", (_TopFormID != null) ? (object)_TopFormID : System.DBNull.Value)};
            SqlParameterCollection Values = DataReader.MSSQL_DB_Update("VS_Tabs_Update", Params);
            // Only the two keys are read back from the procedure. Any change the procedure makes
            // to other columns is not reflected in the returned object.
            return new dtVS_Tabs{F_MenuID = (string)(Values["@MenuID"].Value), F_TabName = (string)(Values["@TabName"].Value), F_TabCaption = _TabCaption, F_FormID = _FormID, F_TabTooltip = _TabTooltip, F_Visible = _Visible, F_TabOrder = _TabOrder, F_TabType = _TabType, F_NoUsed = _NoUsed, F_Shortcut = _Shortcut, F_TopFormID = _TopFormID};
        }
        public dtVS_Tabs DB_Update()
        {
            // Passes the current property values in the same order as the static overload's
            // parameters.
            return DB_Update(F_MenuID, F_TabName, F_TabCaption, F_FormID, F_TabTooltip, F_Visible, F_TabOrder, F_TabType, F_NoUsed, F_Shortcut, F_TopFormID);
        }
        /// <summary>
        /// Deletes by the full MenuID and TabName key.
        /// </summary>
        public static void DB_Remove(string _MenuID, string _TabName)
        {
            DataReader.MSSQL_DB_Remove("VS_Tabs_Remove", new SqlParameter("@MenuID", _MenuID), new SqlParameter("@TabName", _TabName));
        }
        public static dtVS_Tabs DB_GetByID(string _MenuID, string _TabName)
        {
            return (dtVS_Tabs)DataReader.MSSQL_DB_GetRow(typeof(dtVS_Tabs), "VS_Tabs_GetByID", new SqlParameter("@MenuID", _MenuID), new SqlParameter("@TabName", _TabName));
        }
        public static dtVS_Tabs[] DB_Get()
        {
            return (dtVS_Tabs[])DataReader.MSSQL_DB_Get(typeof(dtVS_Tabs), "VS_Tabs_Get");
        }
        /// <summary>
        /// Unlike DB_Update, strings are passed without DBNull conversion. The int and bool filters
        /// are value types, so they are always sent with some value, 0 and false at least.
        /// </summary>
        public static dtVS_Tabs[] DB_Search(string _MenuID, string _TabName, string _TabCaption, string _FormID, string _TabTooltip, int _Visible, int _TabOrder, string _TabType, bool _NoUsed, string _Shortcut, string _TopFormID)
        {
            SqlParameter[] Params =        {
			new SqlParameter("@MenuID", _MenuID),
			new SqlParameter("@TabName", _TabName),
			new SqlParameter("@TabCaption", _TabCaption),
			new SqlParameter("@FormID", _FormID),
			new SqlParameter("@TabTooltip", _TabTooltip),
			new SqlParameter("@Visible", _Visible),
			new SqlParameter("@TabOrder", _TabOrder),
			new SqlParameter("@TabType", _TabType),
			new SqlParameter("@NoUsed", _NoUsed),
			new SqlParameter("@Shortcut", _Shortcut),
			new SqlParameter("@TopFormID", _TopFormID)
		};
            return (dtVS_Tabs[])DataReader.MSSQL_DB_Get(typeof(dtVS_Tabs), "VS_Tabs_Search", Params);
        }
        public static dtVS_Tabs[] DB_GetByMenuID(string _MenuID)
        {
            return (dtVS_Tabs[])DataReader.MSSQL_DB_Get(typeof(dtVS_Tabs), "VS_Tabs_GetByMenuID", new SqlParameter("@MenuID", _MenuID));
        }
        /// <summary>
        /// Adds GroupID and LangID to the menu filter. Which tabs count as visible is decided
        /// inside VS_Tabs_GetVisibleByMenuID.
        /// </summary>
        public static dtVS_Tabs[] DB_GetVisibleByMenuID(string _MenuID, string _GroupID, string _LangID)
        {
            return (dtVS_Tabs[])DataReader.MSSQL_DB_Get(typeof(dtVS_Tabs), "VS_Tabs_GetVisibleByMenuID", new SqlParameter("@MenuID", _MenuID), new SqlParameter("@GroupID", _GroupID), new SqlParameter("@LangID", _LangID));
        }
        /// <summary>
        /// Deletes by menu alone rather than by the MenuID and TabName pair.
        /// </summary>
        public static void DB_RemoveByMenuID(string _MenuID)
        {
            DataReader.MSSQL_DB_Remove("VS_Tabs_RemoveByMenuID", new SqlParameter("@MenuID", _MenuID));
        }
        public static dtVS_Tabs[] DB_GetVisible()
        {
            return (dtVS_Tabs[])DataReader.MSSQL_DB_Get(typeof(dtVS_Tabs), "VS_Tabs_GetVisible");
        }
        public static dtVS_Tabs[] DB_GetSorted()
        {
            return (dtVS_Tabs[])DataReader.MSSQL_DB_Get(typeof(dtVS_Tabs), "VS_Tabs_GetSorted");
        }
        public static dtVS_Tabs[] DB_GetGroup(string _Filtr)
        {
            // The filter text is handed to VS_Tabs_GetGroup unchanged as @Filtr.
            return (dtVS_Tabs[])DataReader.MSSQL_DB_Get(typeof(dtVS_Tabs), "VS_Tabs_GetGroup", new SqlParameter("@Filtr", _Filtr));
        }

        /// <summary>
        /// Runs VS_Tabs_Copy through MSSQL_DB_Remove, the no-result call the remove methods also
        /// use. The procedure's name and parameters decide what happens, not the helper's name.
        /// MenuID is the source, NewMenuID the target, and TabCaption is passed along.
        /// </summary>
        public static void DB_CopyTabs(string _MenuID, string _NewMenuID, string _TabCaption) {
            DataReader.MSSQL_DB_Remove("VS_Tabs_Copy", new SqlParameter("@MenuID", _MenuID), new SqlParameter("@NewMenuID", _NewMenuID), new SqlParameter("@TabCaption", _TabCaption));
        }

        /// <summary>
        /// The parameters are listed as source menu, target menu, source tab, target tab. This
        /// differs from the order of the method's own arguments.
        /// </summary>
        public static void DB_CopyTab(string _MenuID, string _TabName, string _NewMenuID, string _NewTabName) {
            DataReader.MSSQL_DB_Remove("VS_Tabs_CopyTab", new SqlParameter("@MenuID", _MenuID), new SqlParameter("@NewMenuID", _NewMenuID), new SqlParameter("@TabName", _TabName), new SqlParameter("@NewTabName", _NewTabName));
        }

        /// <summary>
        /// Sends the same procedure and four parameters as DB_FORMGetToUseByMenuID.
        /// </summary>
        public static dtVS_Tabs[] DB_TABGetToUseByMenuID(string _MenuID, string _GroupID, string _LangID, string _UserID) {
            return (dtVS_Tabs[])DataReader.MSSQL_DB_Get(typeof(dtVS_Tabs), "VS_Tabs_GetToUseByMenuID", new SqlParameter("@MenuID", _MenuID), new SqlParameter("@GroupID", _GroupID), new SqlParameter("@LangID", _LangID), new SqlParameter("@UserID", _UserID));
        }

        /// <summary>
        /// Joins the first column of every returned row into one comma-separated string. For
        /// example, rows "A", "B" and "C" give "A,B,C", and no rows give an empty string. A DBNull
        /// cell adds an empty entry, because DBNull.ToString returns an empty string.
        /// </summary>
        public static string DB_TABGetRightsByFormID(string _FormID, string _UserID, string _TabGroup, string _AppCode) {
            string _Result = "";
            DataTable dt = DataReader.MSSQL_DBDT_Get("VS_Tabs_GetRightsByTabGRP", new SqlParameter("@FormID", _FormID), new SqlParameter("@UserID", _UserID), new SqlParameter("@TabGroup", _TabGroup), new SqlParameter("@AppCode", _AppCode));
            int __i = 0;
            if (dt.Rows.Count > 0) {
                foreach (DataRow row in dt.Rows) {
                    // __i counts the rows already added, so a comma goes only between items and
                    // never before the first one.
                    _Result = _Result + ((__i > 0) ? "," : "") + row[0].ToString();
                    __i++;
                }
            }
            return _Result;
        }

        public static void DB_TABRemoveByFormID() {

        }


        /// <summary>
        /// Same procedure and parameters as DB_TABGetToUseByMenuID, so both return the same rows
        /// for the same arguments.
        /// </summary>
        public static dtVS_Tabs[] DB_FORMGetToUseByMenuID(string _MenuID, string _GroupID, string _LangID, string _UserID) {
            return (dtVS_Tabs[])DataReader.MSSQL_DB_Get(typeof(dtVS_Tabs), "VS_Tabs_GetToUseByMenuID", new SqlParameter("@MenuID", _MenuID), new SqlParameter("@GroupID", _GroupID), new SqlParameter("@LangID", _LangID), new SqlParameter("@UserID", _UserID));
        }

        public static string DB_FORMGetRightsByFormID(string _FormID, string _UserID, string _TabGroup) {
            string _Result = "";
            DataTable dt = DataReader.MSSQL_DBDT_Get("VS_Tabs_GetRightsByTabGRP", new SqlParameter("@FormID", _FormID), new SqlParameter("@UserID", _UserID), new SqlParameter("@TabGroup", _TabGroup));
            int __i = 0;
            if (dt.Rows.Count > 0) {
                foreach (DataRow row in dt.Rows) {
                    // The separator rule matches the TAB variant: after one row "X" the result is
                    // "X", and a second row "Y" makes it "X,Y".
                    _Result = _Result + ((__i > 0) ? "," : "") + row[0].ToString();
                    __i++;
                }
            }
            return _Result;
        }

        public static void DB_FORMRemoveByFormID() {

        }
	}

}
