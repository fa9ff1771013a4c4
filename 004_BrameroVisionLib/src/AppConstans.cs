using System;
using System.Collections.Generic;
using System.Linq;
using Bramero.Vision.Lib.Data;

namespace Bramero.Vision.Lib
{
    /// <summary>
    /// Contains application constants
    /// </summary>
    public static class AppConstans
    {
        #region Const data
        /// <summary>
        /// Constant for a regular expression search for where clauses... 
        /// </summary>
        public const string REGEX_WHERE_CLAUSULE = @"[wW][hH][eE][rR][eE]\s{1,}[1]\s{0,}[=]\s{0,}[1]";   // Where Clausole

        /// <summary>
        /// Constant for a regular expression search for variables @...
        /// </summary>
        public const string REGEX_TSQLVARIABLE = "[@]{1}[A-Za-z0-9_]{1,}";

        /// <summary>
        /// Constant for a regular expression searching variable assignments
        /// </summary>
        public const string REGEX_TSQLEQUALVARIABLE = "[=]{1}\\s{1,}[@]{1}[A-Za-z0-9_]{1,}";

        /// <summary>
        /// Constant for a regular expression search for variable declarations
        /// </summary>
        public const string REGEX_DECLARETSQLVARIABLE = "[dD][eE][cC][lL][aA][rR][eE]\\s{1,}[@]{1}[A-Za-z0-9_]{1,}";

        /// <summary>
        /// Constant for the list table name for a DBMaster
        /// </summary>
        public const string TABLE_LIST = "List";

        /// <summary>
        /// Constant for the treelist table name for a DBMaster
        /// </summary>
        public const string TABLE_TREE = "Tree";
        
        /// <summary>
        /// Constant for the timeline table name for a DBMaster
        /// </summary>
        public const string TABLE_TLINE = "TLine";

        /// <summary>
        /// Constant for the calendar resource table name for a DBMaster
        /// </summary>
        public const string TABLE_CALRESADV = "CalendarResourceAdv";
        #endregion

        #region Variable prefix information
        /// <summary>
        /// Field variable prefix. This variable is used as a prefix in BatchScript containing the current Query Field Value.
        /// </summary>
        public const string PREFIX_VAR_FIELD = "@";

        /// <summary>
        /// QUERY STRING variable prefix. The variables with this prefix are the system variables used for reading QueryString info
        /// </summary>
        public const string PREFIX_VAR_QUERYSTRING = "@QS_";

        /// <summary>
        /// SYSTEM variable prefix. The variables with this prefix are a system variable usually containing generic system information
        /// </summary>
        public const string PREFIX_VAR_SYSTEMFIELD = "@_";

        /// <summary>
        /// REGISTER variable prefix. The variables with this prefix are registered variables.
        /// </summary>
        public const string PREFIX_VAR_REGISTERVAR = "@RV_";

        /// <summary>
        /// FIELD ORIGINAL VALUE variables prefix. The variables with this prefix contains values from the fields installed in the page as they were 
        /// before the page was loaded.
        /// </summary>
        public const string PREFIX_VAR_FIELDOLD = "@OLD_";

        /// <summary>
        /// FILTER FIELD variable prefix. The variables with this prefix contains the valuse of the filter settings for the page. 
        /// </summary>
        public const string PREFIX_VAR_FILTER = "@FF_";

        /// <summary>
        /// Unbound Field variable prefix. The variables with this prefix contains the values of Unbound fields.
        /// </summary>
        public const string PREFIX_VAR_NODBFIELD = "@NF_";
        #endregion

        #region Page Variables
        /// <summary>
        /// Grid rows page start. This variable is used as a prefix in BatchScript containing the starting row number for the current page of the table content.
        /// </summary>
        public const string PREFIX_VAR_PAGEFROM = "@_PAGEFROM";

        /// <summary>
        /// Grid rows page end. This variable is used as a prefix in BatchScript containing the ending row number for the current page of table content.
        /// </summary>
        public const string PREFIX_VAR_PAGETO = "@_PAGETO";

        /// <summary>
        /// Grid rows numbner. This variable is used as a prefix in BatchScript containing the total count or rows in a grid result.
        /// </summary>
        public const string PREFIX_VAR_ROWCOUNT = "@_ROWCOUNT";
        #endregion

        #region Session Constants
        /// <summary>
        /// Identifier for custom images.
        /// </summary>
        public const string IMAGES_IDENTIFIER = "CustomImg";

        /// <summary>
        /// Session parameter for the ADD WHERE info used by the SQLASSEMBLER
        /// </summary>
        public const string SESSION_WHERE = "ADDWHERE";

        /// <summary>
        /// Session parameter for the SYSTEM ERROR INFO used by the SYSERROR.ASPX PAGE
        /// </summary>
        public const string SESSION_ERRORS = "SERRORS";

        /// <summary>
        /// Session parameter for the PARSER/GENERATOR layout generation info
        /// </summary>
        public const string SESSION_WNO = "WNO";
        #endregion

        #region Dropdown standard values
        /// <summary>
        /// Static string for dropdown causing a NULL bound
        /// </summary>
        public const string DROPDOWN_EMPTY_DESC = "<...>";
        #endregion

        #region Register variable prefixes
        /// <summary>
        /// Static TREELIST identifier
        /// </summary>
        public const string RVAR_TREE = "TREE_";

        /// <summary>
        /// Static GRIDPAGE identifier
        /// </summary>
        public const string RVAR_GRID = "GRID_";

        /// <summary>
        /// Static token for complex primary keys
        /// </summary>
        public const string RVAR_COMPLEX_PK = "COMPLEX_PK";
        #endregion 

        #region methods
        /// <summary>
        /// Get the variable prefix for a variable type
        /// </summary>
        /// <param name="t">Variable type</param>
        /// <returns></returns>
        public static string GetVarPrefix(eParamType t)
        {
            // Filter, System-only callers and any type not listed fall through to the default and
            // get an empty prefix. PREFIX_VAR_FILTER is never returned from this overload; it is
            // only built in the overload taking a form field.
            string pfx = "";
            switch (t)
            {
                // PREFIX_VAR_FIELD ("@") is the start of every other prefix, and "@_" is the start
                // of the page variables such as "@_PAGEFROM". Any code that classifies a variable
                // by its prefix must test the longer prefixes before "@" or "@_", or every
                // variable will match the shorter one.
                case eParamType.Field:
                    pfx = PREFIX_VAR_FIELD;
                    break;
                case eParamType.FieldOrg:
                    pfx = PREFIX_VAR_FIELDOLD;
                    break;
                case eParamType.QueryStr :
                    pfx = PREFIX_VAR_QUERYSTRING; 
                    break;
                case eParamType.RegisterVar :
                    pfx = PREFIX_VAR_REGISTERVAR;
                    break;
                case eParamType.System : 
                    pfx = PREFIX_VAR_SYSTEMFIELD; 
                    break;
                case eParamType.UnboundField:
                    pfx = PREFIX_VAR_NODBFIELD;
                    break;
                default:
                    pfx = "";
                    break;
            }

            return pfx;
        }


        /// <summary>
        /// Get a variable name from an variable type and form field
        /// </summary>
        /// <param name="t">Variable type</param>
        /// <param name="f">Form field</param>
        /// <returns></returns>
        public static string GetVarPrefix(eParamType t, dtVS_FormFields f)
        {
            // The form field is read only in the Field, FieldOrg, Filter and UnboundField
            // branches. A null field with System, QueryStr or RegisterVar returns an empty string,
            // but with the other four it throws a NullReferenceException.
            string pfx = "";
            switch (t)
            {
                // Bound values are named after the column name, e.g. a field named "Price" gives
                // "@Price" and "@OLD_Price".
                case eParamType.Field:
                    pfx = PREFIX_VAR_FIELD + f.F_FieldName;
                    break;
                case eParamType.FieldOrg:
                    pfx = PREFIX_VAR_FIELDOLD + f.F_FieldName;
                    break;
                // Filter and unbound values are named after the field ID instead of the name, e.g.
                // ID 12 gives "@FF_12" or "@NF_12". The variable stays the same if the field is
                // renamed, but changes if the field is recreated with a new ID.
                case eParamType.Filter :
                    pfx = PREFIX_VAR_FILTER + f.F_FieldID;
                    break;
                case eParamType.UnboundField:
                    pfx = PREFIX_VAR_NODBFIELD + f.F_FieldID;
                    break;
                // System, QueryStr and RegisterVar variables are not tied to a form field, so this
                // overload returns an empty name for them. Use the single-argument overload to get
                // their prefix.
                default:
                    pfx = "";
                    break;
            }

            return pfx;
        }
        #endregion

        #region Enumerators
        /// <summary>
        /// Different ways (types) we can insert variable values in a BatchScript
        /// </summary>
        public enum eParamType
        {
            /// <summary>
            /// Use Query Field Value
            /// </summary>
            Field,

            /// <summary>
            /// Use Query Field Original Value
            /// </summary>
            FieldOrg,
            /// <summary>
            /// SYSTEM QUERY VARIABLE usually containing generic system information (NOT QUERY STRINGS!).
            /// </summary>
            System,

            /// <summary>
            /// QUERY STRING variables with a @QS_ prefix. Used for reading query string parameters.
            /// </summary>
            QueryStr,
            /// <summary>
            /// REGISTERED VARIABLE set in the VUISERTHREAD table -and used in the database
            /// with a @RV prefix.
            /// </summary>
            RegisterVar ,

            /// <summary>
            /// FILTER FIELDS value containing the value of a filterfield (usually on the top of a screen)
            /// </summary>
            Filter,

            /// <summary>
            /// Unbound Field variables with a @NF prefix. Used for reading unbound fields info.
            /// </summary>
            UnboundField
        }
        #endregion

        #region Xsl Constants
        /// <summary>
        /// A script is split with both separator forms because it may use Windows line endings
        /// (";\r\n", from Environment.NewLine on Windows) or bare LF (";\n"). Splitting only on the
        /// first form leaves LF-only scripts as one command.
        /// </summary>
        public static string[] COMMANDSEPARATOR = new string[] { ";" + Environment.NewLine };
        /// <summary>
        /// This must stay LF-only. If it becomes equal to COMMANDSEPARATOR, scripts saved with Unix
        /// line endings will no longer split.
        /// </summary>
        public static string[] COMMANDSEPARATOR2 = new string[] { ";\n" };
        /// <summary>
        /// This is the string form of COMMANDSEPARATOR, used to join or append commands. It must
        /// match the array element for a split and rejoin to round-trip.
        /// </summary>
        public static string COMMANDSEPARATORSTR = ";" + Environment.NewLine;
        public static string COMMANDSEPARATORSTR2 = ";\n";
        #endregion

        #region Vision Script definition
        /// <summary>
        /// This is a static field, not a const, so it can be reassigned at runtime. Every reader in
        /// the app domain then sees the new value.
        /// </summary>
        public static string VISIONSCRIPT_ID = "#V2";
        #endregion

        #region application constants
        /// <summary>
        /// The empty default is shared by all requests in the app domain until it is assigned.
        /// </summary>
        public static string APPCODE = "";
        #endregion

        #region Vision data application constants
        /// <summary>
        /// Name of the log file
        /// </summary>
        public static string VISION_LOG_NAME = "Bramero VISION";

        /// <summary>
        /// Force status update for rows in save by setting the saving user SA
        /// </summary>
        public static bool FORCERSTATUSBYSA = false;

        /// <summary>
        /// Name of the VUIELEMENT that contains admin information
        /// </summary>
        public static string VISION_ADMIN_SQLSTATEMENT = "SYSTEM_ADMIN_SQLSTM";

        /// <summary>
        /// Name of the VUIELEMENT that contains admin information
        /// </summary>
        public static string VISION_ADMIN_JSSTATEMENT = "SYSTEM_ADMIN_JSSTM";
        #endregion

    }
}
