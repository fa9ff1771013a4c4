/*
 * Holds one form-field definition row and moves it between ADO.NET rows, SQL Server stored
 * procedures and the web controls it configures. The DataRow constructor copies each column into a
 * private backing field, and the F_ properties expose those fields, several of them under a second
 * name that shares the same storage. The DB_ methods pass SqlParameter arrays to DataReader calls
 * of procedures named VS_FormFields_*, and the read methods ask DataReader for dtVS_FormFields
 * objects by type. Read-only views parse the stored text into enums, a Type or a HorizontalAlign,
 * sort fields into button, database, unbound or filter kinds, split the semicolon-separated
 * ControlSource, and build client-side validation rule and message strings from a control's state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Bramero.Base.Data;
using Bramero.Base.BaseClass;
using Bramero.Base.Controls;
using Bramero.Base.Controls.Support;
using System.Text.RegularExpressions;
using Bramero.Base.Controls_v4;
using Bramero.Base.Controls_v4.Support;
using IronyScriptDotNet.lib.misc;

namespace Bramero.Vision.Lib.Data
{
    /// <summary>
    /// Marked [Serializable], so serializing an instance also serializes every field, including
    /// whatever object sits in pValue and ValueOrg. Those values must themselves be serializable or
    /// serialization fails at run time. The class is sealed, so new behavior has to be added here
    /// or wrapped around it, not inherited.
    /// </summary>
    [Serializable]
    public sealed class dtVS_FormFields
    {
        //kolumny

        public const string FName_FieldID = "FieldID";

        /// <summary>
        /// Each FName_ constant is the column name that the row constructor looks up in the
        /// DataRow. The DB_ methods spell their @ parameter names out as separate literals, so
        /// renaming a column means changing the constant and the matching parameter literal
        /// together, or the read and write sides stop lining up.
        /// </summary>
        public const string FName_FormID = "FormID";

        public const string FName_Caption = "Caption";

        public const string FName_FieldName = "FieldName";

        public const string FName_TableName = "TableName";

        public const string FName_IsPK = "IsPK";

        public const string FName_ControlType = "ControlType";

        public const string FName_CaptionWidth = "CaptionWidth";

        public const string FName_ControlWidth = "ControlWidth";

        public const string FName_NoColumn = "NoColumn";

        public const string FName_NoRow = "NoRow";

        public const string FName_NoColspan = "NoColspan";

        public const string FName_Require = "Require";

        public const string FName_RequireQuery = "RequireQuery";

        public const string FName_ControlSource = "ControlSource";

        public const string FName_Visible = "Visible";

        public const string FName_VisibleQuery = "VisibleQuery";

        public const string FName_ReadOnly = "ReadOnly";

        public const string FName_ReadOnlyQuery = "ReadOnlyQuery";

        public const string FName_DefaultValue = "DefaultValue";

        public const string FName_DataType = "DataType";

        public const string FName_DataTypeSQL = "DataTypeSQL";

        public const string FName_Length = "Length";

        public const string FName_ValidateQuery = "ValidateQuery";

        public const string FName_TextRows = "TextRows";

        public const string FName_TextColumns = "TextColumns";

        public const string FName_Tooltip = "Tooltip";

        public const string FName_GridPk = "GridPk";

        public const string FName_GridColIndex = "GridColIndex";

        public const string FName_GridColWidth = "GridColWidth";

        public const string FName_NotUse = "NotUse";

        public const string FName_AllowSort = "AllowSort";

        public const string FName_AllowFilter = "AllowFilter";

        public const string FName_DisplayFieldFormat = "DisplayFieldFormat";

        public const string FName_DisplayGridFormat = "DisplayGridFormat";

        public const string FName_ValidateErrMessage = "ValidateErrMessage";

        public const string FName_GridColCaption = "GridColCaption";

        public const string FName_CallbackMessage = "CallbackMessage";

        public const string FName_CallbackQuery = "CallbackQuery";

        public const string FName_GridAllign = "GridAllign";

        public const string FName_CaptionAlign = "CaptionAlign";

        public const string FName_PanelGroup = "PanelGroup";

        public const string FName_FieldDesc = "FieldDesc";

        public const string FName_AllowReportParam = "AllowReportParam";

        public const string FName_TextTransform = "TextTransform";

        public const string FName_ControlHeight = "ControlHeight";

        public const string FName_InputMask = "InputMask";

        public const string FName_Autopostback = "Autopostback";

        public const string FName_UserID = "UserID";

        public const string FName_LangID = "LangID";

        public const string FName_RegisterInJS = "RegisterInJS";

        public const string FName_JSVariable = "JSVariable";

        public const string FName_TLType = "TLType";

        public const string FName_ExFromWhere = "ExFromWhere";

        public const string FName_TreePK = "TreePK";

        public const string FName_IsFilter = "IsFilter";

        public const string FName_ACEnable = "ACEnable";

        public const string FName_ServicePath = "ServicePath";

        public const string FName_ServiceMethod = "ServiceMethod";

        public const string FName_MinimumPrefixLength = "MinimumPrefixLength";

        public const string FName_CompletionSetCount = "CompletionSetCount";

        public const string FName_ACSql = "ACSql";

        public const string FName_OnChange = "OnChange";

        public const string FName_Is2Dir = "Is2Dir";

        public const string FName_phtml = "phtml";

        public const string FName_shtml = "shtml";

        public const string FName_p1 = "p1";

        public const string FName_p2 = "p2";

        public const string FName_b1 = "b1";

        public const string FName_b2 = "b2";

        public const string FName_EditOnGrid = "EditOnGrid";

        public const string FName_ShowTooltip = "ShowTooltip";

        public const string FName_NoCustomize = "NoCustomize";

        public const string FName_IsComputed = "IsComputed";

        public const string FName_NoUseRSTATUS = "NoUseRSTATUS";

        public const string FName_NoRowspan = "NoRowspan";

        public const string FName_CtrlStyle = "CtrlStyle";

        public const string FName_CaptionVAlign = "CaptionVAlign";

        public const string FName_DynTooltip = "DynTooltip";

        public const string FName_DynCaption = "DynCaption";

        public const string FName_SrcTableName = "SrcTableName";

        public const string FName_SrcFieldName = "SrcFieldName";

        public const string FName_p3 = "p3";

        public const string FName_p4 = "p4";

        public const string FName_JSOnClick = "JSOnClick";

        public const string FName_JSOnBlur = "JSOnBlur";

        public const string FName_JSOnFocus = "JSOnFocus";

        public const string FName_JSOnKeyUp = "JSOnKeyUp";

        public const string FName_JSOnDblClick = "JSOnDblClick";

        public const string FName_p5 = "p5";

        public const string FName_p6 = "p6";

        public const string FName_b3 = "b3";

        public const string FName_b4 = "b4";

        public const string FName_WorkflowType = "WorkflowType";

        public const string FName__UserID = "_UserID";

        public const string FName_ToCompare = "ToCompare";

        public const string FName_HideInAutoHelp = "HideInAutoHelp";

        public const string FName_AdvOptions = "AdvOptions";

        public const string FName_JSOnChange = "JSOnChange";

        public const string FName_DynGridColCaption = "DynGridColCaption";

        public const string FName_ValidatorPosition = "ValidatorPosition";

        public const string FName_CustomClassName = "CustomClassName";

        public const string FName_DocReadyBlock = "DocReadyBlock";

        public const string FName_ExtenderPanel = "ExtenderPanel";

        public const string FName_ExtenderQuery = "ExtenderQuery";

        public const string FName_SrcControlID = "SrcControlID";

        public const string FName_GridHeaderTextOrientation = "GridHeaderTextOrientation";

        public const string FName_GridMultiselectActive = "GridMultiselectActive";

        public const string FName_SkipExcelExport = "SkipExcelExport";

        public const string FName_ExcelSummary = "ExcelSummary";

        public const string FName_AddTags = "AddTags";

        public const string FName_CustomFieldValue1 = "CustomFieldValue1";

        public const string FName_CustomFieldValue2 = "CustomFieldValue2";

        public const string FName_CustomFieldValue3 = "CustomFieldValue3";

        public const string FName_CustomFieldValue4 = "CustomFieldValue4";

        public const string FName_CustomFieldValue5 = "CustomFieldValue5";

        public const string FName_ExAutoFit = "ExAutoFit";

        public const string FName_ExShrinkToFit = "ExShrinkToFit";

        public const string FName_ExWrapText = "ExWrapText";

        public const string FName_NoUseRSTATUS999 = "NoUseRSTATUS999";

        public const string FName_EnabledWhenRowIsntLoaded = "EnabledWhenRowIsntLoaded";

        /// <summary>
        /// The BS*, Label*, Container*, AdditionalTitle and GridColWidthMin/Max columns feed
        /// auto-properties, not pF_ backing fields. They are loaded only by the row constructor
        /// when the table has them, and none of the DB_ write methods send them.
        /// </summary>
        public const string FName_BSClassControl = "BSClassControl";

        public const string FName_BSClassLabel = "BSClassLabel";

        public const string FName_BSClassEditor = "BSClassEditor";

        public const string FName_BSCustomStyle = "BSCustomStyle";

        public const string FName_ControlMinWidth = "ControlMinWidth";

        public const string FName_LabelClass = "LabelClass";

        public const string FName_LabelStyle = "LabelStyle";

        public const string FName_ContainerClass = "ContainerClass";

        public const string FName_ContainerStyle = "ContainerStyle";

        public const string FName_AdditionalTitle = "AdditionalTitle";

        public const string FName_GridColWidthMin = "GridColWidthMin";

        public const string FName_GridColWidthMax = "GridColWidthMax";
        //Pola

        private string pF_FieldID;

        /// <summary>
        /// String backing fields stay null, and int or bool fields stay 0 or false, when the column
        /// is DBNull or, for optional columns, absent from the table. Code that reads the F_
        /// properties must allow for those defaults, for example a null F_Caption or a zero
        /// F_ControlWidth.
        /// </summary>
        private string pF_FormID;

        private string pF_Caption;

        private string pF_FieldName;

        private string pF_TableName;

        private bool pF_IsPK;

        private string pF_ControlType;

        private int pF_CaptionWidth;

        private int pF_ControlWidth;

        /// <summary>
        /// Stored as a string, unlike the int widths around it, because the constructor fills it
        /// with ToString() of whatever type the column holds. For example, an int 120 arrives as
        /// "120" and CSS-like text stays as is.
        /// </summary>
        private string pF_ControlMinWidth;

        private int pF_NoColumn;

        private int pF_NoRow;

        private int pF_NoColspan;

        private bool pF_Require;

        private string pF_RequireQuery;

        private string pF_ControlSource;

        private bool pF_Visible;

        private string pF_VisibleQuery;

        private bool pF_ReadOnly;

        private string pF_ReadOnlyQuery;

        private string pF_DefaultValue;

        private string pF_DataType;

        private string pF_DataTypeSQL;

        private int pF_Length;

        private string pF_ValidateQuery;

        private int pF_TextRows;

        private int pF_TextColumns;

        private string pF_Tooltip;

        private bool pF_GridPk;

        private int pF_GridColIndex;

        private int pF_GridColWidth;

        private bool pF_NotUse;

        private bool pF_AllowSort;

        private bool pF_AllowFilter;

        private string pF_DisplayFieldFormat;

        private string pF_DisplayGridFormat;

        private string pF_ValidateErrMessage;

        private string pF_GridColCaption;

        private string pF_CallbackMessage;

        private string pF_CallbackQuery;

        private string pF_GridAllign;

        private string pF_CaptionAlign;

        /// <summary>
        /// pF_PanelGroup is read by two properties with different empty handling. F_PanelGroup
        /// turns "" into "C" when read, while F_ZoneID returns the raw value, which may be null or
        /// "".
        /// </summary>
        private string pF_PanelGroup;

        private string pF_FieldDesc;

        private bool pF_AllowReportParam;

        private int pF_TextTransform;

        private int pF_ControlHeight;

        private string pF_InputMask;

        private bool pF_Autopostback;

        private string pF_UserID;

        private string pF_LangID;

        private bool pF_RegisterInJS;

        private string pF_JSVariable;

        private int pF_TLType;

        private bool pF_ExFromWhere;

        private bool pF_TreePK;

        private bool pF_IsFilter;

        private bool pF_ACEnable;

        private string pF_ServicePath;

        private string pF_ServiceMethod;

        private int pF_MinimumPrefixLength;

        private int pF_CompletionSetCount;

        private string pF_ACSql;

        private string pF_OnChange;

        private bool pF_Is2Dir;

        private string pF_phtml;

        private string pF_shtml;

        private string pF_p1;

        private string pF_p2;

        private bool pF_b1;

        /// <summary>
        /// pF_b2 is reached from outside through the public F_JSRegControl, because the F_b2
        /// property over the same field is private.
        /// </summary>
        private bool pF_b2;

        private bool pF_EditOnGrid;

        private bool pF_ShowTooltip;

        private bool pF_NoCustomize;

        private bool pF_IsComputed;

        private bool pF_NoUseRSTATUS;

        private int pF_NoRowspan;

        private string pF_CtrlStyle;

        private string pF_CaptionVAlign;

        private int pF_DynTooltip;

        private int pF_DynCaption;

        private string pF_SrcTableName;

        private string pF_SrcFieldName;

        private string pF_p3;

        private string pF_p4;

        private string pF_JSOnClick;

        private string pF_JSOnBlur;

        private string pF_JSOnFocus;

        private string pF_JSOnKeyUp;

        private string pF_JSOnDblClick;

        /// <summary>
        /// pF_p5 is shared by F_p5 and F_WaterText, and pF_p6 by F_p6 and F_TooltipHelp. Each pair
        /// is one value under two names.
        /// </summary>
        private string pF_p5;

        private string pF_p6;

        private bool pF_b3;

        private bool pF_b4;

        private string pF_WorkflowType;

        private string pF__UserID;

        private bool pF_ToCompare;

        private bool pF_HideInAutoHelp;

        /// <summary>
        /// Raw option text that AdvOptionGet hands, together with an option name, to
        /// Shareds.AdvOptionGet.
        /// </summary>
        private string pF_AdvOptions;

        private string pF_JSOnChange;

        private int pF_DynGridColCaption;

        private string pF_ValidatorPosition;

        private string pF_CustomClassName;

        private string pF_DocReadyBlock;

        private bool pF_ExtenderPanel;

        private string pF_ExtenderQuery;

        private string pF_SrcControlID;

        private string pF_GridHeaderTextOrientation;

        private bool pF_GridMultiselectActive;

        private bool pF_SkipExcelExport;

        private string pF_ExcelSummary;

        private string pF_AddTags;

        private string pF_CustomFieldValue1;

        private string pF_CustomFieldValue2;

        private string pF_CustomFieldValue3;

        private string pF_CustomFieldValue4;

        private string pF_CustomFieldValue5;

        private bool pF_ExAutoFit;

        private bool pF_ExShrinkToFit;

        private bool pF_ExWrapText;

        private bool pF_NoUseRSTATUS999;

        private bool pF_EnabledWhenRowIsntLoaded;

        /// <summary>
        /// Current value of the field, exposed both as Value and as __Value. Neither the row
        /// constructor nor DB_Update touches it, so it lives only in memory for the life of the
        /// instance.
        /// </summary>
        private object pValue;

        /// <summary>
        /// Public field also wrapped by the __ValueOrg property. Like pValue, nothing here loads it
        /// from or saves it to the database.
        /// </summary>
        public object ValueOrg;

        /// <summary>
        /// Starts as an empty string; no member of this class assigns it afterwards.
        /// </summary>
        public string ControlName = "";

        /// <summary>
        /// These four public flags start at -1, and no member of this class reads or changes them,
        /// so any other value comes from the code using the object.
        /// </summary>
        public int CustomVisible = -1;
        public int CustomReadOnly = -1;
        public int CustomRequire = -1;
        public int CustomVisibleCol = -1;

        /// <summary>
        /// A string caption kept apart from the int F_DynGridColCaption and its
        /// pF_DynGridColCaption field. The row constructor fills only the int, so this string stays
        /// "" until something outside sets it.
        /// </summary>
        public string DynGridColCaption = "";
        /// <summary>
        /// A plain string slot, separate from the WebControl.ClientID that getValidator and
        /// getFireValidator read from the control itself.
        /// </summary>
        public string ClientID = "";


        //Konstrktor
        public dtVS_FormFields(DataRow Row)
        {
            //Konwertowanie wartosci z bazy na wartosci obiektu

            if ((Row[FName_FieldID] != DBNull.Value))
            {

                // Row constructor: for each column it tests for DBNull first and otherwise
                // converts the value into the matching backing field. Columns read without a
                // Row.Table.Columns check must exist in the row's table, or the DataRow indexer
                // throws ArgumentException. String columns are cast directly, so the column must
                // hold a string and not, for example, an int or a Guid, or the cast throws
                // InvalidCastException.
                this.pF_FieldID = (string)Row[FName_FieldID];
            }

            if ((Row[FName_FormID] != DBNull.Value))
            {

                this.pF_FormID = (string)Row[FName_FormID];
            }

            if ((Row[FName_Caption] != DBNull.Value))
            {

                this.pF_Caption = (string)Row[FName_Caption];
            }

            if ((Row[FName_FieldName] != DBNull.Value))
            {

                this.pF_FieldName = (string)Row[FName_FieldName];
            }

            if ((Row[FName_TableName] != DBNull.Value))
            {

                this.pF_TableName = (string)Row[FName_TableName];
            }

            if ((Row[FName_IsPK] != DBNull.Value))
            {

                // Booleans go through ToString() and bool.Parse. A SQL bit arrives as a bool whose
                // text is "True" or "False" and parses cleanly, but a column holding 1 as an int
                // would give "1", which bool.Parse rejects with FormatException.
                this.pF_IsPK = bool.Parse(Row[FName_IsPK].ToString());
            }

            if ((Row[FName_ControlType] != DBNull.Value))
            {

                this.pF_ControlType = (string)Row[FName_ControlType];
            }

            if ((Row[FName_CaptionWidth] != DBNull.Value))
            {

                // Integers go through ToString() and int.Parse, which accepts int, smallint or
                // tinyint values. A decimal such as 12.5 would produce text int.Parse rejects with
                // FormatException. The same pattern applies to every int column below.
                this.pF_CaptionWidth = int.Parse(Row[FName_CaptionWidth].ToString());
            }

            if ((Row[FName_ControlWidth] != DBNull.Value))
            {

                this.pF_ControlWidth = int.Parse(Row[FName_ControlWidth].ToString());
            }

            // The first optional column. When the table lacks it, Columns[...] returns null and
            // the && stops before the indexer, which would otherwise throw. ToString() accepts any
            // column type here, not only strings.
            if (Row.Table.Columns[FName_ControlMinWidth] != null && (Row[FName_ControlMinWidth] != DBNull.Value))
            {

                this.pF_ControlMinWidth = Row[FName_ControlMinWidth].ToString();
            }

            if ((Row[FName_NoColumn] != DBNull.Value))
            {

                this.pF_NoColumn = int.Parse(Row[FName_NoColumn].ToString());
            }

            if ((Row[FName_NoRow] != DBNull.Value))
            {

                this.pF_NoRow = int.Parse(Row[FName_NoRow].ToString());
            }

            if ((Row[FName_NoColspan] != DBNull.Value))
            {

                this.pF_NoColspan = int.Parse(Row[FName_NoColspan].ToString());
            }

            if ((Row[FName_Require] != DBNull.Value))
            {

                this.pF_Require = bool.Parse(Row[FName_Require].ToString());
            }

            if ((Row[FName_RequireQuery] != DBNull.Value))
            {

                this.pF_RequireQuery = (string)Row[FName_RequireQuery];
            }

            if ((Row[FName_ControlSource] != DBNull.Value))
            {

                this.pF_ControlSource = (string)Row[FName_ControlSource];
            }

            if ((Row[FName_Visible] != DBNull.Value))
            {

                this.pF_Visible = bool.Parse(Row[FName_Visible].ToString());
            }

            if ((Row[FName_VisibleQuery] != DBNull.Value))
            {

                this.pF_VisibleQuery = (string)Row[FName_VisibleQuery];
            }

            if ((Row[FName_ReadOnly] != DBNull.Value))
            {

                this.pF_ReadOnly = bool.Parse(Row[FName_ReadOnly].ToString());
            }

            if ((Row[FName_ReadOnlyQuery] != DBNull.Value))
            {

                this.pF_ReadOnlyQuery = (string)Row[FName_ReadOnlyQuery];
            }

            if ((Row[FName_DefaultValue] != DBNull.Value))
            {

                this.pF_DefaultValue = (string)Row[FName_DefaultValue];
            }

            if ((Row[FName_DataType] != DBNull.Value))
            {

                this.pF_DataType = (string)Row[FName_DataType];
            }

            if ((Row[FName_DataTypeSQL] != DBNull.Value))
            {

                this.pF_DataTypeSQL = (string)Row[FName_DataTypeSQL];
            }

            if ((Row[FName_Length] != DBNull.Value))
            {

                this.pF_Length = int.Parse(Row[FName_Length].ToString());
            }

            if ((Row[FName_ValidateQuery] != DBNull.Value))
            {

                this.pF_ValidateQuery = (string)Row[FName_ValidateQuery];
            }

            if ((Row[FName_TextRows] != DBNull.Value))
            {

                this.pF_TextRows = int.Parse(Row[FName_TextRows].ToString());
            }

            if ((Row[FName_TextColumns] != DBNull.Value))
            {

                this.pF_TextColumns = int.Parse(Row[FName_TextColumns].ToString());
            }

            if ((Row[FName_Tooltip] != DBNull.Value))
            {

                this.pF_Tooltip = (string)Row[FName_Tooltip];
            }

            if ((Row[FName_GridPk] != DBNull.Value))
            {

                this.pF_GridPk = bool.Parse(Row[FName_GridPk].ToString());
            }

            if ((Row[FName_GridColIndex] != DBNull.Value))
            {

                this.pF_GridColIndex = int.Parse(Row[FName_GridColIndex].ToString());
            }

            if ((Row[FName_GridColWidth] != DBNull.Value))
            {

                this.pF_GridColWidth = int.Parse(Row[FName_GridColWidth].ToString());
            }

            if ((Row[FName_NotUse] != DBNull.Value))
            {

                this.pF_NotUse = bool.Parse(Row[FName_NotUse].ToString());
            }

            if ((Row[FName_AllowSort] != DBNull.Value))
            {

                this.pF_AllowSort = bool.Parse(Row[FName_AllowSort].ToString());
            }

            if ((Row[FName_AllowFilter] != DBNull.Value))
            {

                this.pF_AllowFilter = bool.Parse(Row[FName_AllowFilter].ToString());
            }

            if ((Row[FName_DisplayFieldFormat] != DBNull.Value))
            {

                this.pF_DisplayFieldFormat = (string)Row[FName_DisplayFieldFormat];
            }

            if ((Row[FName_DisplayGridFormat] != DBNull.Value))
            {

                this.pF_DisplayGridFormat = (string)Row[FName_DisplayGridFormat];
            }

            if ((Row[FName_ValidateErrMessage] != DBNull.Value))
            {

                this.pF_ValidateErrMessage = (string)Row[FName_ValidateErrMessage];
            }

            if ((Row[FName_GridColCaption] != DBNull.Value))
            {

                this.pF_GridColCaption = (string)Row[FName_GridColCaption];
            }

            if ((Row[FName_CallbackMessage] != DBNull.Value))
            {

                this.pF_CallbackMessage = (string)Row[FName_CallbackMessage];
            }

            if ((Row[FName_CallbackQuery] != DBNull.Value))
            {

                this.pF_CallbackQuery = (string)Row[FName_CallbackQuery];
            }

            if ((Row[FName_GridAllign] != DBNull.Value))
            {

                this.pF_GridAllign = (string)Row[FName_GridAllign];
            }

            if ((Row[FName_CaptionAlign] != DBNull.Value))
            {

                this.pF_CaptionAlign = (string)Row[FName_CaptionAlign];
            }

            if ((Row[FName_PanelGroup] != DBNull.Value))
            {

                this.pF_PanelGroup = (string)Row[FName_PanelGroup];
            }

            if ((Row[FName_FieldDesc] != DBNull.Value))
            {

                this.pF_FieldDesc = (string)Row[FName_FieldDesc];
            }

            if ((Row[FName_AllowReportParam] != DBNull.Value))
            {

                this.pF_AllowReportParam = bool.Parse(Row[FName_AllowReportParam].ToString());
            }

            if ((Row[FName_TextTransform] != DBNull.Value))
            {

                this.pF_TextTransform = int.Parse(Row[FName_TextTransform].ToString());
            }

            if ((Row[FName_ControlHeight] != DBNull.Value))
            {

                this.pF_ControlHeight = int.Parse(Row[FName_ControlHeight].ToString());
            }

            if ((Row[FName_InputMask] != DBNull.Value))
            {

                this.pF_InputMask = (string)Row[FName_InputMask];
            }

            if ((Row[FName_Autopostback] != DBNull.Value))
            {

                this.pF_Autopostback = bool.Parse(Row[FName_Autopostback].ToString());
            }

            if ((Row[FName_UserID] != DBNull.Value))
            {

                this.pF_UserID = (string)Row[FName_UserID];
            }

            if ((Row[FName_LangID] != DBNull.Value))
            {

                this.pF_LangID = (string)Row[FName_LangID];
            }

            if ((Row[FName_RegisterInJS] != DBNull.Value))
            {

                this.pF_RegisterInJS = bool.Parse(Row[FName_RegisterInJS].ToString());
            }

            if ((Row[FName_JSVariable] != DBNull.Value))
            {

                this.pF_JSVariable = (string)Row[FName_JSVariable];
            }

            if ((Row[FName_TLType] != DBNull.Value))
            {

                this.pF_TLType = int.Parse(Row[FName_TLType].ToString());
            }

            if ((Row[FName_ExFromWhere] != DBNull.Value))
            {

                this.pF_ExFromWhere = bool.Parse(Row[FName_ExFromWhere].ToString());
            }

            if ((Row[FName_TreePK] != DBNull.Value))
            {

                this.pF_TreePK = bool.Parse(Row[FName_TreePK].ToString());
            }

            if ((Row[FName_IsFilter] != DBNull.Value))
            {

                this.pF_IsFilter = bool.Parse(Row[FName_IsFilter].ToString());
            }

            if ((Row[FName_ACEnable] != DBNull.Value))
            {

                this.pF_ACEnable = bool.Parse(Row[FName_ACEnable].ToString());
            }

            if ((Row[FName_ServicePath] != DBNull.Value))
            {

                this.pF_ServicePath = (string)Row[FName_ServicePath];
            }

            if ((Row[FName_ServiceMethod] != DBNull.Value))
            {

                this.pF_ServiceMethod = (string)Row[FName_ServiceMethod];
            }

            if ((Row[FName_MinimumPrefixLength] != DBNull.Value))
            {

                this.pF_MinimumPrefixLength = int.Parse(Row[FName_MinimumPrefixLength].ToString());
            }

            if ((Row[FName_CompletionSetCount] != DBNull.Value))
            {

                this.pF_CompletionSetCount = int.Parse(Row[FName_CompletionSetCount].ToString());
            }

            if ((Row[FName_ACSql] != DBNull.Value))
            {

                this.pF_ACSql = (string)Row[FName_ACSql];
            }

            if ((Row[FName_OnChange] != DBNull.Value))
            {

                this.pF_OnChange = (string)Row[FName_OnChange];
            }

            if ((Row[FName_Is2Dir] != DBNull.Value))
            {

                this.pF_Is2Dir = bool.Parse(Row[FName_Is2Dir].ToString());
            }

            if ((Row[FName_phtml] != DBNull.Value))
            {

                this.pF_phtml = (string)Row[FName_phtml];
            }

            if ((Row[FName_shtml] != DBNull.Value))
            {

                this.pF_shtml = (string)Row[FName_shtml];
            }

            if ((Row[FName_p1] != DBNull.Value))
            {

                this.pF_p1 = (string)Row[FName_p1];
            }

            if ((Row[FName_p2] != DBNull.Value))
            {

                this.pF_p2 = (string)Row[FName_p2];
            }

            if ((Row[FName_b1] != DBNull.Value))
            {

                this.pF_b1 = bool.Parse(Row[FName_b1].ToString());
            }

            if ((Row[FName_b2] != DBNull.Value))
            {

                this.pF_b2 = bool.Parse(Row[FName_b2].ToString());
            }

            if ((Row[FName_EditOnGrid] != DBNull.Value))
            {

                this.pF_EditOnGrid = bool.Parse(Row[FName_EditOnGrid].ToString());
            }

            if ((Row[FName_ShowTooltip] != DBNull.Value))
            {

                this.pF_ShowTooltip = bool.Parse(Row[FName_ShowTooltip].ToString());
            }

            if ((Row[FName_NoCustomize] != DBNull.Value))
            {

                this.pF_NoCustomize = bool.Parse(Row[FName_NoCustomize].ToString());
            }

            if ((Row[FName_IsComputed] != DBNull.Value))
            {

                this.pF_IsComputed = bool.Parse(Row[FName_IsComputed].ToString());
            }

            if ((Row[FName_NoUseRSTATUS] != DBNull.Value))
            {

                this.pF_NoUseRSTATUS = bool.Parse(Row[FName_NoUseRSTATUS].ToString());
            }

            if ((Row[FName_NoRowspan] != DBNull.Value))
            {

                this.pF_NoRowspan = int.Parse(Row[FName_NoRowspan].ToString());
            }

            if ((Row[FName_CtrlStyle] != DBNull.Value))
            {

                this.pF_CtrlStyle = (string)Row[FName_CtrlStyle];
            }

            if ((Row[FName_CaptionVAlign] != DBNull.Value))
            {

                this.pF_CaptionVAlign = (string)Row[FName_CaptionVAlign];
            }

            if ((Row[FName_DynTooltip] != DBNull.Value))
            {

                this.pF_DynTooltip = int.Parse(Row[FName_DynTooltip].ToString());
            }

            if ((Row[FName_DynCaption] != DBNull.Value))
            {

                this.pF_DynCaption = int.Parse(Row[FName_DynCaption].ToString());
            }

            // From SrcTableName through JSOnDblClick the columns are optional. Each test checks
            // that the column exists before reading it, so rows from older or narrower result sets
            // still load, with these fields left null, 0 or false.
            if ((Row.Table.Columns[FName_SrcTableName] != null && Row[FName_SrcTableName] != DBNull.Value))
            {

                this.pF_SrcTableName = (string)Row[FName_SrcTableName];
            }

            if ((Row.Table.Columns[FName_SrcFieldName] != null && Row[FName_SrcFieldName] != DBNull.Value))
            {

                this.pF_SrcFieldName = (string)Row[FName_SrcFieldName];
            }

            if ((Row.Table.Columns[FName_p3] != null && Row[FName_p3] != DBNull.Value))
            {

                this.pF_p3 = (string)Row[FName_p3];
            }

            if ((Row.Table.Columns[FName_p4] != null && Row[FName_p4] != DBNull.Value))
            {

                this.pF_p4 = (string)Row[FName_p4];
            }

            if ((Row.Table.Columns[FName_JSOnClick] != null && Row[FName_JSOnClick] != DBNull.Value))
            {

                this.pF_JSOnClick = (string)Row[FName_JSOnClick];
            }

            if ((Row.Table.Columns[FName_JSOnBlur] != null && Row[FName_JSOnBlur] != DBNull.Value))
            {

                this.pF_JSOnBlur = (string)Row[FName_JSOnBlur];
            }

            if ((Row.Table.Columns[FName_JSOnFocus] != null && Row[FName_JSOnFocus] != DBNull.Value))
            {

                this.pF_JSOnFocus = (string)Row[FName_JSOnFocus];
            }

            if ((Row.Table.Columns[FName_JSOnKeyUp] != null && Row[FName_JSOnKeyUp] != DBNull.Value))
            {

                this.pF_JSOnKeyUp = (string)Row[FName_JSOnKeyUp];
            }

            if ((Row.Table.Columns[FName_JSOnDblClick] != null && Row[FName_JSOnDblClick] != DBNull.Value))
            {

                this.pF_JSOnDblClick = (string)Row[FName_JSOnDblClick];
            }

            // p5, p6, b3, b4 and WorkflowType are read without the Columns check. Any table handed
            // to this constructor must therefore contain them, even though the optional columns
            // just before and after may be absent.
            if ((Row[FName_p5] != DBNull.Value))
            {

                this.pF_p5 = (string)Row[FName_p5];
            }

            if ((Row[FName_p6] != DBNull.Value))
            {

                this.pF_p6 = (string)Row[FName_p6];
            }

            if ((Row[FName_b3] != DBNull.Value))
            {

                this.pF_b3 = bool.Parse(Row[FName_b3].ToString());
            }

            if ((Row[FName_b4] != DBNull.Value))
            {

                this.pF_b4 = bool.Parse(Row[FName_b4].ToString());
            }

            if ((Row[FName_WorkflowType] != DBNull.Value))
            {

                this.pF_WorkflowType = (string)Row[FName_WorkflowType];
            }

            // From _UserID to the end every column is optional again. Each one is loaded only when
            // the table has it and the value is not DBNull.
            if ((Row.Table.Columns[FName__UserID] != null && Row[FName__UserID] != DBNull.Value))
            {

                this.pF__UserID = (string)Row[FName__UserID];
            }

            if ((Row.Table.Columns[FName_ToCompare] != null && Row[FName_ToCompare] != DBNull.Value))
            {

                this.pF_ToCompare = bool.Parse(Row[FName_ToCompare].ToString());
            }

            if ((Row.Table.Columns[FName_HideInAutoHelp] != null && Row[FName_HideInAutoHelp] != DBNull.Value))
            {

                this.pF_HideInAutoHelp = bool.Parse(Row[FName_HideInAutoHelp].ToString());
            }

            if ((Row.Table.Columns[FName_AdvOptions] != null && Row[FName_AdvOptions] != DBNull.Value))
            {

                this.pF_AdvOptions = (string)Row[FName_AdvOptions];
            }

            if ((Row.Table.Columns[FName_JSOnChange] != null && Row[FName_JSOnChange] != DBNull.Value))
            {

                this.pF_JSOnChange = (string)Row[FName_JSOnChange];
            }

            if ((Row.Table.Columns[FName_DynGridColCaption] != null && Row[FName_DynGridColCaption] != DBNull.Value))
            {

                // DynGridColCaption is loaded as an int into pF_DynGridColCaption. The public
                // string field with the same name is not touched.
                this.pF_DynGridColCaption = int.Parse(Row[FName_DynGridColCaption].ToString());
            }

            if ((Row.Table.Columns[FName_ValidatorPosition] != null && Row[FName_ValidatorPosition] != DBNull.Value))
            {

                this.pF_ValidatorPosition = (string)Row[FName_ValidatorPosition];
            }

            if ((Row.Table.Columns[FName_CustomClassName] != null && Row[FName_CustomClassName] != DBNull.Value))
            {

                this.pF_CustomClassName = (string)Row[FName_CustomClassName];
            }

            if ((Row.Table.Columns[FName_DocReadyBlock] != null && Row[FName_DocReadyBlock] != DBNull.Value))
            {

                this.pF_DocReadyBlock = (string)Row[FName_DocReadyBlock];
            }

            if ((Row.Table.Columns[FName_ExtenderPanel] != null && Row[FName_ExtenderPanel] != DBNull.Value))
            {

                this.pF_ExtenderPanel = bool.Parse(Row[FName_ExtenderPanel].ToString());
            }

            if ((Row.Table.Columns[FName_ExtenderQuery] != null && Row[FName_ExtenderQuery] != DBNull.Value))
            {

                this.pF_ExtenderQuery = (string)Row[FName_ExtenderQuery];
            }

            if ((Row.Table.Columns[FName_SrcControlID] != null && Row[FName_SrcControlID] != DBNull.Value))
            {

                this.pF_SrcControlID = (string)Row[FName_SrcControlID];
            }

            if ((Row.Table.Columns[FName_GridHeaderTextOrientation] != null && Row[FName_GridHeaderTextOrientation] != DBNull.Value))
            {

                this.pF_GridHeaderTextOrientation = (string)Row[FName_GridHeaderTextOrientation];
            }

            if ((Row.Table.Columns[FName_GridMultiselectActive] != null && Row[FName_GridMultiselectActive] != DBNull.Value))
            {

                this.pF_GridMultiselectActive = bool.Parse(Row[FName_GridMultiselectActive].ToString());
            }

            if ((Row.Table.Columns[FName_SkipExcelExport] != null && Row[FName_SkipExcelExport] != DBNull.Value))
            {

                this.pF_SkipExcelExport = bool.Parse(Row[FName_SkipExcelExport].ToString());
            }

            if ((Row.Table.Columns[FName_ExcelSummary] != null && Row[FName_ExcelSummary] != DBNull.Value))
            {

                this.pF_ExcelSummary = (string)Row[FName_ExcelSummary];
            }

            if ((Row.Table.Columns[FName_AddTags] != null && Row[FName_AddTags] != DBNull.Value))
            {

                this.pF_AddTags = (string)Row[FName_AddTags];
            }

            if ((Row.Table.Columns[FName_CustomFieldValue1] != null && Row[FName_CustomFieldValue1] != DBNull.Value))
            {

                this.pF_CustomFieldValue1 = (string)Row[FName_CustomFieldValue1];
            }

            if ((Row.Table.Columns[FName_CustomFieldValue2] != null && Row[FName_CustomFieldValue2] != DBNull.Value))
            {

                this.pF_CustomFieldValue2 = (string)Row[FName_CustomFieldValue2];
            }

            if ((Row.Table.Columns[FName_CustomFieldValue3] != null && Row[FName_CustomFieldValue3] != DBNull.Value))
            {

                this.pF_CustomFieldValue3 = (string)Row[FName_CustomFieldValue3];
            }

            if ((Row.Table.Columns[FName_CustomFieldValue4] != null && Row[FName_CustomFieldValue4] != DBNull.Value))
            {

                this.pF_CustomFieldValue4 = (string)Row[FName_CustomFieldValue4];
            }

            if ((Row.Table.Columns[FName_CustomFieldValue5] != null && Row[FName_CustomFieldValue5] != DBNull.Value))
            {

                this.pF_CustomFieldValue5 = (string)Row[FName_CustomFieldValue5];
            }

            if ((Row.Table.Columns[FName_ExAutoFit] != null && Row[FName_ExAutoFit] != DBNull.Value))
            {

                this.pF_ExAutoFit = bool.Parse(Row[FName_ExAutoFit].ToString());
            }

            if ((Row.Table.Columns[FName_ExShrinkToFit] != null && Row[FName_ExShrinkToFit] != DBNull.Value))
            {

                this.pF_ExShrinkToFit = bool.Parse(Row[FName_ExShrinkToFit].ToString());
            }

            if ((Row.Table.Columns[FName_ExWrapText] != null && Row[FName_ExWrapText] != DBNull.Value))
            {

                this.pF_ExWrapText = bool.Parse(Row[FName_ExWrapText].ToString());
            }

            if ((Row.Table.Columns[FName_NoUseRSTATUS999] != null && Row[FName_NoUseRSTATUS999] != DBNull.Value))
            {

                this.pF_NoUseRSTATUS999 = bool.Parse(Row[FName_NoUseRSTATUS999].ToString());
            }

            if ((Row.Table.Columns[FName_EnabledWhenRowIsntLoaded] != null && Row[FName_EnabledWhenRowIsntLoaded] != DBNull.Value))
            {

                this.pF_EnabledWhenRowIsntLoaded = bool.Parse(Row[FName_EnabledWhenRowIsntLoaded].ToString());
            }

            // The BS* values are assigned through their auto-properties because no pF_ field
            // exists for them. A missing column or DBNull leaves them null.
            if ((Row.Table.Columns[FName_BSClassControl] != null && Row[FName_BSClassControl] != DBNull.Value))
            {

                this.F_BSClassControl = (string)Row[FName_BSClassControl];
            }

            if ((Row.Table.Columns[FName_BSClassLabel] != null && Row[FName_BSClassLabel] != DBNull.Value))
            {

                this.F_BSClassLabel = (string)Row[FName_BSClassLabel];
            }

            if ((Row.Table.Columns[FName_BSClassEditor] != null && Row[FName_BSClassEditor] != DBNull.Value))
            {

                this.F_BSClassEditor = (string)Row[FName_BSClassEditor];
            }

            if ((Row.Table.Columns[FName_BSCustomStyle] != null && Row[FName_BSCustomStyle] != DBNull.Value))
            {

                this.F_BSCustomStyle = (string)Row[FName_BSCustomStyle];
            }

            if ((Row.Table.Columns[FName_ControlMinWidth] != null && Row[FName_ControlMinWidth] != DBNull.Value))
            {

                // ControlMinWidth is read a second time here, through F_ControlMinWidth, into the
                // same pF_ControlMinWidth field set earlier. Both reads give the same ToString()
                // text.
                this.F_ControlMinWidth = Row[FName_ControlMinWidth].ToString();
            }

            if ((Row.Table.Columns[FName_LabelClass] != null && Row[FName_LabelClass] != DBNull.Value))
            {

                this.F_LabelClass = (string)Row[FName_LabelClass];
            }

            if ((Row.Table.Columns[FName_LabelStyle] != null && Row[FName_LabelStyle] != DBNull.Value))
            {

                this.F_LabelStyle = (string)Row[FName_LabelStyle];
            }

            if ((Row.Table.Columns[FName_ContainerClass] != null && Row[FName_ContainerClass] != DBNull.Value))
            {

                this.F_ContainerClass = (string)Row[FName_ContainerClass];
            }

            if ((Row.Table.Columns[FName_ContainerStyle] != null && Row[FName_ContainerStyle] != DBNull.Value))
            {

                this.F_ContainerStyle = (string)Row[FName_ContainerStyle];
            }

            if ((Row.Table.Columns[FName_AdditionalTitle] != null && Row[FName_AdditionalTitle] != DBNull.Value))
            {

                this.F_AdditionalTitle = (string)Row[FName_AdditionalTitle];
            }

            if ((Row.Table.Columns[FName_GridColWidthMin] != null && Row[FName_GridColWidthMin] != DBNull.Value))
            {

                // The min and max grid widths use int.Parse like the other ints. They remain 0
                // when the column is absent or DBNull.
                this.F_GridColWidthMin = int.Parse(Row[FName_GridColWidthMin].ToString());
            }

            if ((Row.Table.Columns[FName_GridColWidthMax] != null && Row[FName_GridColWidthMax] != DBNull.Value))
            {

                this.F_GridColWidthMax = int.Parse(Row[FName_GridColWidthMax].ToString());
            }

        }

        /// <summary>
        /// Leaves every backing field at its default, with null strings, 0 ints and false bools.
        /// The static DB_Update builds its returned object with this constructor and an object
        /// initializer.
        /// </summary>
        public dtVS_FormFields()
            : base()
        {

        }
        //properties

        public string F_FieldID
        {

            // FieldID together with FormID identifies a definition. DB_Remove, DB_GetByID,
            // DB_RefreshFromDB, DB_UpdateDesign and the move methods all pass this pair.
            get
            {
                return this.pF_FieldID;
            }
            set
            {
                this.pF_FieldID = value;
            }
        }

        public string F_FormID
        {

            get
            {
                return this.pF_FormID;
            }
            set
            {
                this.pF_FormID = value;
            }
        }

        public string F_Caption
        {

            get
            {
                return this.pF_Caption;
            }
            set
            {
                this.pF_Caption = value;
            }
        }

        public string F_FieldName
        {

            get
            {
                return this.pF_FieldName;
            }
            set
            {
                this.pF_FieldName = value;
            }
        }

        public string F_TableName
        {

            get
            {
                return this.pF_TableName;
            }
            set
            {
                this.pF_TableName = value;
            }
        }

        public bool F_IsPK
        {

            get
            {
                return this.pF_IsPK;
            }
            set
            {
                this.pF_IsPK = value;
            }
        }

        /// <summary>
        /// Raw control-type text. F_ControlType_ parses it by eControlType member name, so the text
        /// must match a member name exactly, including case, or every caller of F_ControlType_,
        /// IsButton, IsDBField, IsUnboundField and getValidator throws.
        /// </summary>
        public string F_ControlType
        {

            get
            {
                return this.pF_ControlType;
            }
            set
            {
                this.pF_ControlType = value;
            }
        }

        /// <summary>
        /// Plain int with no range check; 0 is what the row constructor leaves when the column is
        /// DBNull.
        /// </summary>
        public int F_CaptionWidth
        {

            get
            {
                return this.pF_CaptionWidth;
            }
            set
            {
                this.pF_CaptionWidth = value;
            }
        }

        public int F_ControlWidth
        {

            get
            {
                return this.pF_ControlWidth;
            }
            set
            {
                this.pF_ControlWidth = value;
            }
        }

        public string F_ControlMinWidth
        {

            get
            {
                return this.pF_ControlMinWidth;
            }
            set
            {
                this.pF_ControlMinWidth = value;
            }
        }

        /// <summary>
        /// NoColumn, NoRow and NoColspan are sent by DB_Update and, together with caption, zone and
        /// order, by DB_UpdateDesign. DB_UpdateDesign is the only one of the two that also sends a
        /// user ID.
        /// </summary>
        public int F_NoColumn
        {

            get
            {
                return this.pF_NoColumn;
            }
            set
            {
                this.pF_NoColumn = value;
            }
        }

        public int F_NoRow
        {

            get
            {
                return this.pF_NoRow;
            }
            set
            {
                this.pF_NoRow = value;
            }
        }

        public int F_NoColspan
        {

            get
            {
                return this.pF_NoColspan;
            }
            set
            {
                this.pF_NoColspan = value;
            }
        }

        /// <summary>
        /// The stored requirement flag. getValidator does not read it; it adds the required rules
        /// only when the control's own v4Require is true.
        /// </summary>
        public bool F_Require
        {

            get
            {
                return this.pF_Require;
            }
            set
            {
                this.pF_Require = value;
            }
        }

        public string F_RequireQuery
        {

            get
            {
                return this.pF_RequireQuery;
            }
            set
            {
                this.pF_RequireQuery = value;
            }
        }

        /// <summary>
        /// Semicolon-separated text that Options_GetFormID, Options_QSC, Options_GetCascadeForms
        /// and Options_GetCommands split or parse in different ways. The second piece, for example,
        /// is what Options_GetFormID returns.
        /// </summary>
        public string F_ControlSource
        {

            get
            {
                return this.pF_ControlSource;
            }
            set
            {
                this.pF_ControlSource = value;
            }
        }

        public bool F_Visible
        {

            get
            {
                return this.pF_Visible;
            }
            set
            {
                this.pF_Visible = value;
            }
        }

        public string F_VisibleQuery
        {

            get
            {
                return this.pF_VisibleQuery;
            }
            set
            {
                this.pF_VisibleQuery = value;
            }
        }

        public bool F_ReadOnly
        {

            get
            {
                return this.pF_ReadOnly;
            }
            set
            {
                this.pF_ReadOnly = value;
            }
        }

        public string F_ReadOnlyQuery
        {

            get
            {
                return this.pF_ReadOnlyQuery;
            }
            set
            {
                this.pF_ReadOnlyQuery = value;
            }
        }

        public string F_DefaultValue
        {

            get
            {
                return this.pF_DefaultValue;
            }
            set
            {
                this.pF_DefaultValue = value;
            }
        }

        /// <summary>
        /// Type-name text that F_DataType_ turns into a System.Type. "string" in any case maps to
        /// null there, and any other text goes to Type.GetType.
        /// </summary>
        public string F_DataType
        {

            get
            {
                return this.pF_DataType;
            }
            set
            {
                this.pF_DataType = value;
            }
        }

        /// <summary>
        /// SQL type text that F_DataTypeSQL_ returns as is, except for four exact names that it
        /// maps to null.
        /// </summary>
        public string F_DataTypeSQL
        {

            get
            {
                return this.pF_DataTypeSQL;
            }
            set
            {
                this.pF_DataTypeSQL = value;
            }
        }

        public int F_Length
        {

            get
            {
                return this.pF_Length;
            }
            set
            {
                this.pF_Length = value;
            }
        }

        /// <summary>
        /// A regex pattern used by getValidator. When it is non-empty it also stops the NTX number
        /// rule from being added, so at most one "regex" key reaches the rule string.
        /// </summary>
        public string F_ValidateQuery
        {

            get
            {
                return this.pF_ValidateQuery;
            }
            set
            {
                this.pF_ValidateQuery = value;
            }
        }

        /// <summary>
        /// Same storage as F_ControlOrder. Setting one of them silently changes the other.
        /// </summary>
        public int F_TextRows
        {

            get
            {
                return this.pF_TextRows;
            }
            set
            {
                this.pF_TextRows = value;
            }
        }

        public int F_TextColumns
        {

            get
            {
                return this.pF_TextColumns;
            }
            set
            {
                this.pF_TextColumns = value;
            }
        }

        public string F_Tooltip
        {

            get
            {
                return this.pF_Tooltip;
            }
            set
            {
                this.pF_Tooltip = value;
            }
        }

        public bool F_GridPk
        {

            get
            {
                return this.pF_GridPk;
            }
            set
            {
                this.pF_GridPk = value;
            }
        }

        public int F_GridColIndex
        {

            get
            {
                return this.pF_GridColIndex;
            }
            set
            {
                this.pF_GridColIndex = value;
            }
        }

        public int F_GridColWidth
        {

            get
            {
                return this.pF_GridColWidth;
            }
            set
            {
                this.pF_GridColWidth = value;
            }
        }

        public bool F_NotUse
        {

            get
            {
                return this.pF_NotUse;
            }
            set
            {
                this.pF_NotUse = value;
            }
        }

        public bool F_AllowSort
        {

            get
            {
                return this.pF_AllowSort;
            }
            set
            {
                this.pF_AllowSort = value;
            }
        }

        public bool F_AllowFilter
        {

            get
            {
                return this.pF_AllowFilter;
            }
            set
            {
                this.pF_AllowFilter = value;
            }
        }

        public string F_DisplayFieldFormat
        {

            get
            {
                return this.pF_DisplayFieldFormat;
            }
            set
            {
                this.pF_DisplayFieldFormat = value;
            }
        }

        public string F_DisplayGridFormat
        {

            get
            {
                return this.pF_DisplayGridFormat;
            }
            set
            {
                this.pF_DisplayGridFormat = value;
            }
        }

        /// <summary>
        /// When set, it replaces the default message attached to any "regex" rule built by
        /// getValidator, both for the NTX decimal pattern and for F_ValidateQuery.
        /// </summary>
        public string F_ValidateErrMessage
        {

            get
            {
                return this.pF_ValidateErrMessage;
            }
            set
            {
                this.pF_ValidateErrMessage = value;
            }
        }

        public string F_GridColCaption
        {

            get
            {
                return this.pF_GridColCaption;
            }
            set
            {
                this.pF_GridColCaption = value;
            }
        }

        public string F_CallbackMessage
        {

            get
            {
                return this.pF_CallbackMessage;
            }
            set
            {
                this.pF_CallbackMessage = value;
            }
        }

        public string F_CallbackQuery
        {

            get
            {
                return this.pF_CallbackQuery;
            }
            set
            {
                this.pF_CallbackQuery = value;
            }
        }

        /// <summary>
        /// Alignment text that F_GridAllign_ maps case-insensitively to a HorizontalAlign.
        /// </summary>
        public string F_GridAllign
        {

            get
            {
                return this.pF_GridAllign;
            }
            set
            {
                this.pF_GridAllign = value;
            }
        }

        public string F_CaptionAlign
        {

            get
            {
                return this.pF_CaptionAlign;
            }
            set
            {
                this.pF_CaptionAlign = value;
            }
        }

        /// <summary>
        /// Zone text with a default of "C". The row constructor writes pF_PanelGroup directly, so a
        /// DBNull column leaves it null while "" reads back as "C".
        /// </summary>
        public string F_PanelGroup
        {

            get
            {
                // Only the empty string becomes "C" here. A null backing field is returned as
                // null, because null == "" is false.
                if (this.pF_PanelGroup == "")
                    return "C";
                return this.pF_PanelGroup;
            }
            set
            {
                // Both null and "" become "C" on write. After F_PanelGroup = null, for example,
                // both F_PanelGroup and F_ZoneID return "C".
                this.pF_PanelGroup = (value != null && value != "") ? value : "C";
            }
        }

        public string F_FieldDesc
        {

            get
            {
                return this.pF_FieldDesc;
            }
            set
            {
                this.pF_FieldDesc = value;
            }
        }

        public bool F_AllowReportParam
        {

            get
            {
                return this.pF_AllowReportParam;
            }
            set
            {
                this.pF_AllowReportParam = value;
            }
        }

        public int F_TextTransform
        {

            get
            {
                return this.pF_TextTransform;
            }
            set
            {
                this.pF_TextTransform = value;
            }
        }

        public int F_ControlHeight
        {

            get
            {
                return this.pF_ControlHeight;
            }
            set
            {
                this.pF_ControlHeight = value;
            }
        }

        public string F_InputMask
        {

            get
            {
                return this.pF_InputMask;
            }
            set
            {
                this.pF_InputMask = value;
            }
        }

        public bool F_Autopostback
        {

            get
            {
                return this.pF_Autopostback;
            }
            set
            {
                this.pF_Autopostback = value;
            }
        }

        public string F_UserID
        {

            get
            {
                return this.pF_UserID;
            }
            set
            {
                this.pF_UserID = value;
            }
        }

        public string F_LangID
        {

            get
            {
                return this.pF_LangID;
            }
            set
            {
                this.pF_LangID = value;
            }
        }

        public bool F_RegisterInJS
        {

            get
            {
                return this.pF_RegisterInJS;
            }
            set
            {
                this.pF_RegisterInJS = value;
            }
        }

        public string F_JSVariable
        {

            get
            {
                return this.pF_JSVariable;
            }
            set
            {
                this.pF_JSVariable = value;
            }
        }

        /// <summary>
        /// Stored as an int; F_TLType_ converts it to ARxTLColumn.eTLineFieldType.
        /// </summary>
        public int F_TLType
        {

            get
            {
                return this.pF_TLType;
            }
            set
            {
                this.pF_TLType = value;
            }
        }

        /// <summary>
        /// Together with F_IsFilter, this flag makes both IsDBField and IsUnboundField return
        /// false, whatever F_FieldName holds.
        /// </summary>
        public bool F_ExFromWhere
        {

            get
            {
                return this.pF_ExFromWhere;
            }
            set
            {
                this.pF_ExFromWhere = value;
            }
        }

        public bool F_TreePK
        {

            get
            {
                return this.pF_TreePK;
            }
            set
            {
                this.pF_TreePK = value;
            }
        }

        public bool F_IsFilter
        {

            get
            {
                return this.pF_IsFilter;
            }
            set
            {
                this.pF_IsFilter = value;
            }
        }

        public bool F_ACEnable
        {

            get
            {
                return this.pF_ACEnable;
            }
            set
            {
                this.pF_ACEnable = value;
            }
        }

        public string F_ServicePath
        {

            get
            {
                return this.pF_ServicePath;
            }
            set
            {
                this.pF_ServicePath = value;
            }
        }

        public string F_ServiceMethod
        {

            get
            {
                return this.pF_ServiceMethod;
            }
            set
            {
                this.pF_ServiceMethod = value;
            }
        }

        public int F_MinimumPrefixLength
        {

            get
            {
                return this.pF_MinimumPrefixLength;
            }
            set
            {
                this.pF_MinimumPrefixLength = value;
            }
        }

        public int F_CompletionSetCount
        {

            get
            {
                return this.pF_CompletionSetCount;
            }
            set
            {
                this.pF_CompletionSetCount = value;
            }
        }

        /// <summary>
        /// Loaded with the rest of the row. DB_GetACSql fetches the same text on its own through an
        /// output parameter, without building a whole object.
        /// </summary>
        public string F_ACSql
        {

            get
            {
                return this.pF_ACSql;
            }
            set
            {
                this.pF_ACSql = value;
            }
        }

        public string F_OnChange
        {

            get
            {
                return this.pF_OnChange;
            }
            set
            {
                this.pF_OnChange = value;
            }
        }

        public bool F_Is2Dir
        {

            get
            {
                return this.pF_Is2Dir;
            }
            set
            {
                this.pF_Is2Dir = value;
            }
        }

        public string F_phtml
        {

            get
            {
                return this.pF_phtml;
            }
            set
            {
                this.pF_phtml = value;
            }
        }

        public string F_shtml
        {

            get
            {
                return this.pF_shtml;
            }
            set
            {
                this.pF_shtml = value;
            }
        }

        public string F_p1
        {

            get
            {
                return this.pF_p1;
            }
            set
            {
                this.pF_p1 = value;
            }
        }

        public string F_p2
        {

            get
            {
                return this.pF_p2;
            }
            set
            {
                this.pF_p2 = value;
            }
        }

        public bool F_b1
        {

            get
            {
                return this.pF_b1;
            }
            set
            {
                this.pF_b1 = value;
            }
        }

        /// <summary>
        /// Private, so code outside the class reaches the same value through F_JSRegControl. The
        /// object initializer in DB_Update can still set it because it runs inside the class.
        /// </summary>
        private bool F_b2
        {

            get
            {
                return this.pF_b2;
            }
            set
            {
                this.pF_b2 = value;
            }
        }

        public bool F_EditOnGrid
        {

            get
            {
                return this.pF_EditOnGrid;
            }
            set
            {
                this.pF_EditOnGrid = value;
            }
        }

        public bool F_ShowTooltip
        {

            get
            {
                return this.pF_ShowTooltip;
            }
            set
            {
                this.pF_ShowTooltip = value;
            }
        }

        public bool F_NoCustomize
        {

            get
            {
                return this.pF_NoCustomize;
            }
            set
            {
                this.pF_NoCustomize = value;
            }
        }

        public bool F_IsComputed
        {

            get
            {
                return this.pF_IsComputed;
            }
            set
            {
                this.pF_IsComputed = value;
            }
        }

        public bool F_NoUseRSTATUS
        {

            get
            {
                return this.pF_NoUseRSTATUS;
            }
            set
            {
                this.pF_NoUseRSTATUS = value;
            }
        }

        public int F_NoRowspan
        {

            get
            {
                return this.pF_NoRowspan;
            }
            set
            {
                this.pF_NoRowspan = value;
            }
        }

        public string F_CtrlStyle
        {

            get
            {
                return this.pF_CtrlStyle;
            }
            set
            {
                this.pF_CtrlStyle = value;
            }
        }

        public string F_CaptionVAlign
        {

            get
            {
                return this.pF_CaptionVAlign;
            }
            set
            {
                this.pF_CaptionVAlign = value;
            }
        }

        public int F_DynTooltip
        {

            get
            {
                return this.pF_DynTooltip;
            }
            set
            {
                this.pF_DynTooltip = value;
            }
        }

        public int F_DynCaption
        {

            get
            {
                return this.pF_DynCaption;
            }
            set
            {
                this.pF_DynCaption = value;
            }
        }

        public string F_SrcTableName
        {

            get
            {
                return this.pF_SrcTableName;
            }
            set
            {
                this.pF_SrcTableName = value;
            }
        }

        public string F_SrcFieldName
        {

            get
            {
                return this.pF_SrcFieldName;
            }
            set
            {
                this.pF_SrcFieldName = value;
            }
        }

        private string F_p3
        {

            get
            {
                return this.pF_p3;
            }
            set
            {
                this.pF_p3 = value;
            }
        }

        private string F_p4
        {

            get
            {
                return this.pF_p4;
            }
            set
            {
                this.pF_p4 = value;
            }
        }

        public string F_JSOnClick
        {

            get
            {
                return this.pF_JSOnClick;
            }
            set
            {
                this.pF_JSOnClick = value;
            }
        }

        public string F_JSOnBlur
        {

            get
            {
                return this.pF_JSOnBlur;
            }
            set
            {
                this.pF_JSOnBlur = value;
            }
        }

        public string F_JSOnFocus
        {

            get
            {
                return this.pF_JSOnFocus;
            }
            set
            {
                this.pF_JSOnFocus = value;
            }
        }

        public string F_JSOnKeyUp
        {

            get
            {
                return this.pF_JSOnKeyUp;
            }
            set
            {
                this.pF_JSOnKeyUp = value;
            }
        }

        public string F_JSOnDblClick
        {

            get
            {
                return this.pF_JSOnDblClick;
            }
            set
            {
                this.pF_JSOnDblClick = value;
            }
        }

        public string F_p5
        {

            get
            {
                return this.pF_p5;
            }
            set
            {
                this.pF_p5 = value;
            }
        }

        public string F_p6
        {

            get
            {
                return this.pF_p6;
            }
            set
            {
                this.pF_p6 = value;
            }
        }

        public string F_WaterText
        {

            get
            {
                return this.pF_p5;
            }
            set
            {
                this.pF_p5 = value;
            }
        }

        public bool F_b3
        {

            get
            {
                return this.pF_b3;
            }
            set
            {
                this.pF_b3 = value;
            }
        }

        public bool F_b4
        {

            get
            {
                return this.pF_b4;
            }
            set
            {
                this.pF_b4 = value;
            }
        }

        public string F_WorkflowType
        {

            get
            {
                return this.pF_WorkflowType;
            }
            set
            {
                this.pF_WorkflowType = value;
            }
        }

        public string F__UserID
        {

            get
            {
                return this.pF__UserID;
            }
            set
            {
                this.pF__UserID = value;
            }
        }

        public bool F_ToCompare
        {

            get
            {
                return this.pF_ToCompare;
            }
            set
            {
                this.pF_ToCompare = value;
            }
        }

        public bool F_HideInAutoHelp
        {

            get
            {
                return this.pF_HideInAutoHelp;
            }
            set
            {
                this.pF_HideInAutoHelp = value;
            }
        }

        /// <summary>
        /// Option text read through AdvOptionGet. Its format is handled by Shareds.AdvOptionGet,
        /// not by this class.
        /// </summary>
        public string F_AdvOptions
        {

            get
            {
                return this.pF_AdvOptions;
            }
            set
            {
                this.pF_AdvOptions = value;
            }
        }

        public string F_JSOnChange
        {

            get
            {
                return this.pF_JSOnChange;
            }
            set
            {
                this.pF_JSOnChange = value;
            }
        }

        /// <summary>
        /// Int form of the dynamic grid column caption; the string field DynGridColCaption is a
        /// separate value.
        /// </summary>
        public int F_DynGridColCaption
        {

            get
            {
                return this.pF_DynGridColCaption;
            }
            set
            {
                this.pF_DynGridColCaption = value;
            }
        }

        public string F_ValidatorPosition
        {

            get
            {
                return this.pF_ValidatorPosition;
            }
            set
            {
                this.pF_ValidatorPosition = value;
            }
        }

        public string F_CustomClassName
        {

            get
            {
                return this.pF_CustomClassName;
            }
            set
            {
                this.pF_CustomClassName = value;
            }
        }

        public string F_DocReadyBlock
        {

            get
            {
                return this.pF_DocReadyBlock;
            }
            set
            {
                this.pF_DocReadyBlock = value;
            }
        }

        public bool F_ExtenderPanel
        {

            get
            {
                return this.pF_ExtenderPanel;
            }
            set
            {
                this.pF_ExtenderPanel = value;
            }
        }

        public string F_ExtenderQuery
        {

            get
            {
                return this.pF_ExtenderQuery;
            }
            set
            {
                this.pF_ExtenderQuery = value;
            }
        }

        public string F_SrcControlID
        {

            get
            {
                return this.pF_SrcControlID;
            }
            set
            {
                this.pF_SrcControlID = value;
            }
        }

        public string F_GridHeaderTextOrientation
        {

            get
            {
                return this.pF_GridHeaderTextOrientation;
            }
            set
            {
                this.pF_GridHeaderTextOrientation = value;
            }
        }

        public bool F_GridMultiselectActive
        {

            get
            {
                return this.pF_GridMultiselectActive;
            }
            set
            {
                this.pF_GridMultiselectActive = value;
            }
        }

        public bool F_SkipExcelExport
        {

            get
            {
                return this.pF_SkipExcelExport;
            }
            set
            {
                this.pF_SkipExcelExport = value;
            }
        }

        public string F_ExcelSummary
        {

            get
            {
                return this.pF_ExcelSummary;
            }
            set
            {
                this.pF_ExcelSummary = value;
            }
        }

        public string F_AddTags
        {

            get
            {
                return this.pF_AddTags;
            }
            set
            {
                this.pF_AddTags = value;
            }
        }

        public string F_CustomFieldValue1
        {

            get
            {
                return this.pF_CustomFieldValue1;
            }
            set
            {
                this.pF_CustomFieldValue1 = value;
            }
        }

        public string F_CustomFieldValue2
        {

            get
            {
                return this.pF_CustomFieldValue2;
            }
            set
            {
                this.pF_CustomFieldValue2 = value;
            }
        }

        public string F_CustomFieldValue3
        {

            get
            {
                return this.pF_CustomFieldValue3;
            }
            set
            {
                this.pF_CustomFieldValue3 = value;
            }
        }

        public string F_CustomFieldValue4
        {

            get
            {
                return this.pF_CustomFieldValue4;
            }
            set
            {
                this.pF_CustomFieldValue4 = value;
            }
        }

        public string F_CustomFieldValue5
        {

            get
            {
                return this.pF_CustomFieldValue5;
            }
            set
            {
                this.pF_CustomFieldValue5 = value;
            }
        }

        public bool F_ExAutoFit
        {

            get
            {
                return this.pF_ExAutoFit;
            }
            set
            {
                this.pF_ExAutoFit = value;
            }
        }

        public bool F_ExShrinkToFit
        {

            get
            {
                return this.pF_ExShrinkToFit;
            }
            set
            {
                this.pF_ExShrinkToFit = value;
            }
        }

        public bool F_ExWrapText
        {

            get
            {
                return this.pF_ExWrapText;
            }
            set
            {
                this.pF_ExWrapText = value;
            }
        }

        public bool F_NoUseRSTATUS999
        {

            get
            {
                return this.pF_NoUseRSTATUS999;
            }
            set
            {
                this.pF_NoUseRSTATUS999 = value;
            }
        }

        public bool F_EnabledWhenRowIsntLoaded
        {

            get
            {
                return this.pF_EnabledWhenRowIsntLoaded;
            }
            set
            {
                this.pF_EnabledWhenRowIsntLoaded = value;
            }
        }

        /// <summary>
        /// Auto-property loaded only by the row constructor. DB_Update, DB_Search and
        /// DB_UpdateDesign do not send it, so a value set in memory is not saved by them.
        /// </summary>
        public string F_BSClassControl
        {
            get;
            set;
        }

        public string F_BSClassLabel
        {
            get;
            set;
        }

        public string F_BSClassEditor
        {
            get;
            set;
        }

        public string F_BSCustomStyle
        {
            get;
            set;
        }

        public string F_LabelClass
        {
            get;
            set;
        }

        public string F_LabelStyle
        {
            get;
            set;
        }

        public string F_ContainerClass
        {
            get;
            set;
        }

        public string F_ContainerStyle
        {
            get;
            set;
        }

        public string F_AdditionalTitle
        {
            get;
            set;
        }

        /// <summary>
        /// Zero when the column is absent or DBNull. Like the other auto-properties, no DB_ write
        /// method sends it.
        /// </summary>
        public int F_GridColWidthMin
        {
            get;
            set;
        }

        public int F_GridColWidthMax
        {
            get;
            set;
        }

        //Dodawanie/edycja wiersza w bazie danych

        public static dtVS_FormFields DB_Update(string _FieldID, string _FormID, string _Caption, string _FieldName, string _TableName, bool _IsPK, string _ControlType, int _CaptionWidth, int _ControlWidth, int _NoColumn, int _NoRow, int _NoColspan, bool _Require, string _RequireQuery, string _ControlSource, bool _Visible, string _VisibleQuery, bool _ReadOnly, string _ReadOnlyQuery, string _DefaultValue, string _DataType, string _DataTypeSQL, int _Length, string _ValidateQuery, int _TextRows, int _TextColumns, string _Tooltip, bool _GridPk, int _GridColIndex, int _GridColWidth, bool _NotUse, bool _AllowSort, bool _AllowFilter, string _DisplayFieldFormat, string _DisplayGridFormat, string _ValidateErrMessage, string _GridColCaption, string _CallbackMessage, string _CallbackQuery, string _GridAllign, string _CaptionAlign, string _PanelGroup, string _FieldDesc, bool _AllowReportParam, int _TextTransform, int _ControlHeight, string _InputMask, bool _Autopostback, string _UserID, string _LangID, bool _RegisterInJS, string _JSVariable, int _TLType, bool _ExFromWhere, bool _TreePK, bool _IsFilter, bool _ACEnable, string _ServicePath, string _ServiceMethod, int _MinimumPrefixLength, int _CompletionSetCount, string _ACSql, string _OnChange, bool _Is2Dir, string _phtml, string _shtml, string _p1, string _p2, bool _b1, bool _b2, bool _EditOnGrid, bool _ShowTooltip, bool _NoCustomize, bool _IsComputed, bool _NoUseRSTATUS, int _NoRowspan, string _CtrlStyle, string _CaptionVAlign, int _DynTooltip, int _DynCaption, string _SrcTableName, string _SrcFieldName, string _p3, string _p4, string _JSOnClick, string _JSOnBlur, string _JSOnFocus, string _JSOnKeyUp, string _JSOnDblClick, string _p5, string _p6, bool _b3, bool _b4, string _WorkflowType, string __UserID, bool _ToCompare, bool _HideInAutoHelp, string _AdvOptions, string _JSOnChange, int _DynGridColCaption, string _SrcControlID, bool _SkipExcelExport, string _ExcelSummary, string _AddTags, string _CustomFieldValue1, string _CustomFieldValue2, string _CustomFieldValue3, string _CustomFieldValue4, string _CustomFieldValue5, bool _ExAutoFit, bool _ExShrinkToFit, bool _ExWrapText, bool _NoUseRSTATUS999)
        {


            // Saves one definition through VS_FormFields_Update and returns a new object holding
            // the saved values. FieldID and FormID are built as separate InputOutput parameters so
            // the procedure can send key values back. DbType.String with Size 50 means a longer
            // input string is cut to 50 characters when sent.
            SqlParameter p_FieldID = new SqlParameter();

            p_FieldID.ParameterName = "@FieldID";

            p_FieldID.Value = _FieldID;

            // InputOutput lets the procedure overwrite @FieldID. The returned object reads this
            // parameter back instead of reusing _FieldID, so a key assigned by the procedure is
            // what the caller sees.
            p_FieldID.Direction = ParameterDirection.InputOutput;

            p_FieldID.DbType = DbType.String;

            p_FieldID.Size = 50;


            SqlParameter p_FormID = new SqlParameter();

            p_FormID.ParameterName = "@FormID";

            p_FormID.Value = _FormID;

            p_FormID.Direction = ParameterDirection.InputOutput;

            p_FormID.DbType = DbType.String;

            p_FormID.Size = 50;


            // For most strings, null is swapped for DBNull.Value, because a SqlParameter whose
            // Value is null counts as not supplied rather than as SQL NULL. From @ExcelSummary on,
            // string arguments are passed as they arrive, without that swap. Value-type arguments
            // are always sent, so 0 and false reach the procedure as real values.
            SqlParameter[] pp = {
						p_FieldID, 
						p_FormID, 
						
						new SqlParameter("@Caption", _Caption!= null? (object)_Caption :DBNull.Value),
						
						new SqlParameter("@FieldName", _FieldName!= null? (object)_FieldName :DBNull.Value),
						
						new SqlParameter("@TableName", _TableName!= null? (object)_TableName :DBNull.Value),
						
						new SqlParameter("@IsPK", _IsPK),
						
						new SqlParameter("@ControlType", _ControlType!= null? (object)_ControlType :DBNull.Value),
						
						new SqlParameter("@CaptionWidth", _CaptionWidth),
						
						new SqlParameter("@ControlWidth", _ControlWidth),
						
						new SqlParameter("@NoColumn", _NoColumn),
						
						new SqlParameter("@NoRow", _NoRow),
						
						new SqlParameter("@NoColspan", _NoColspan),
						
						new SqlParameter("@Require", _Require),
						
						new SqlParameter("@RequireQuery", _RequireQuery!= null? (object)_RequireQuery :DBNull.Value),
						
						new SqlParameter("@ControlSource", _ControlSource!= null? (object)_ControlSource :DBNull.Value),
						
						new SqlParameter("@Visible", _Visible),
						
						new SqlParameter("@VisibleQuery", _VisibleQuery!= null? (object)_VisibleQuery :DBNull.Value),
						
						new SqlParameter("@ReadOnly", _ReadOnly),
						
						new SqlParameter("@ReadOnlyQuery", _ReadOnlyQuery!= null? (object)_ReadOnlyQuery :DBNull.Value),
						
						new SqlParameter("@DefaultValue", _DefaultValue!= null? (object)_DefaultValue :DBNull.Value),
						
						new SqlParameter("@DataType", _DataType!= null? (object)_DataType :DBNull.Value),
						
						new SqlParameter("@DataTypeSQL", _DataTypeSQL!= null? (object)_DataTypeSQL :DBNull.Value),
						
						new SqlParameter("@Length", _Length),
						
						new SqlParameter("@ValidateQuery", _ValidateQuery!= null? (object)_ValidateQuery :DBNull.Value),
						
						new SqlParameter("@TextRows", _TextRows),
						
						new SqlParameter("@TextColumns", _TextColumns),
						
						new SqlParameter("@Tooltip", _Tooltip!= null? (object)_Tooltip :DBNull.Value),
						
						new SqlParameter("@GridPk", _GridPk),
						
						new SqlParameter("@GridColIndex", _GridColIndex),
						
						new SqlParameter("@GridColWidth", _GridColWidth),
						
						new SqlParameter("@NotUse", _NotUse),
						
						new SqlParameter("@AllowSort", _AllowSort),
						
						new SqlParameter("@AllowFilter", _AllowFilter),
						
						new SqlParameter("@DisplayFieldFormat", _DisplayFieldFormat!= null? (object)_DisplayFieldFormat :DBNull.Value),
						
						new SqlParameter("@DisplayGridFormat", _DisplayGridFormat!= null? (object)_DisplayGridFormat :DBNull.Value),
						
						new SqlParameter("@ValidateErrMessage", _ValidateErrMessage!= null? (object)_ValidateErrMessage :DBNull.Value),
						
						new SqlParameter("@GridColCaption", _GridColCaption!= null? (object)_GridColCaption :DBNull.Value),
						
						new SqlParameter("@CallbackMessage", _CallbackMessage!= null? (object)_CallbackMessage :DBNull.Value),
						
						new SqlParameter("@CallbackQuery", _CallbackQuery!= null? (object)_CallbackQuery :DBNull.Value),
						
						new SqlParameter("@GridAllign", _GridAllign!= null? (object)_GridAllign :DBNull.Value),
						
						new SqlParameter("@CaptionAlign", _CaptionAlign!= null? (object)_CaptionAlign :DBNull.Value),
						
						new SqlParameter("@PanelGroup", _PanelGroup!= null? (object)_PanelGroup :DBNull.Value),
						
						new SqlParameter("@FieldDesc", _FieldDesc!= null? (object)_FieldDesc :DBNull.Value),
						
						new SqlParameter("@AllowReportParam", _AllowReportParam),
						
						new SqlParameter("@TextTransform", _TextTransform),
						
						new SqlParameter("@ControlHeight", _ControlHeight),
						
						new SqlParameter("@InputMask", _InputMask!= null? (object)_InputMask :DBNull.Value),
						
						new SqlParameter("@Autopostback", _Autopostback),
						
						new SqlParameter("@UserID", _UserID!= null? (object)_UserID :DBNull.Value),
						
						new SqlParameter("@LangID", _LangID!= null? (object)_LangID :DBNull.Value),
						
						new SqlParameter("@RegisterInJS", _RegisterInJS),
						
						new SqlParameter("@JSVariable", _JSVariable!= null? (object)_JSVariable :DBNull.Value),
						
						new SqlParameter("@TLType", _TLType),
						
						new SqlParameter("@ExFromWhere", _ExFromWhere),
						
						new SqlParameter("@TreePK", _TreePK),
						
						new SqlParameter("@IsFilter", _IsFilter),
						
						new SqlParameter("@ACEnable", _ACEnable),
						
						new SqlParameter("@ServicePath", _ServicePath!= null? (object)_ServicePath :DBNull.Value),
						
						new SqlParameter("@ServiceMethod", _ServiceMethod!= null? (object)_ServiceMethod :DBNull.Value),
						
						new SqlParameter("@MinimumPrefixLength", _MinimumPrefixLength),
						
						new SqlParameter("@CompletionSetCount", _CompletionSetCount),
						
						new SqlParameter("@ACSql", _ACSql!= null? (object)_ACSql :DBNull.Value),
						
						new SqlParameter("@OnChange", _OnChange!= null? (object)_OnChange :DBNull.Value),
						
						new SqlParameter("@Is2Dir", _Is2Dir),
						
						new SqlParameter("@phtml", _phtml!= null? (object)_phtml :DBNull.Value),
						
						new SqlParameter("@shtml", _shtml!= null? (object)_shtml :DBNull.Value),
						
						new SqlParameter("@p1", _p1!= null? (object)_p1 :DBNull.Value),
						
						new SqlParameter("@p2", _p2!= null? (object)_p2 :DBNull.Value),
						
						new SqlParameter("@b1", _b1),
						
						new SqlParameter("@b2", _b2),
						
						new SqlParameter("@EditOnGrid", _EditOnGrid),
						
						new SqlParameter("@ShowTooltip", _ShowTooltip),
						
						new SqlParameter("@NoCustomize", _NoCustomize),
						
						new SqlParameter("@IsComputed", _IsComputed),
						
						new SqlParameter("@NoUseRSTATUS", _NoUseRSTATUS),
						
						new SqlParameter("@NoRowspan", _NoRowspan),
						
						new SqlParameter("@CtrlStyle", _CtrlStyle!= null? (object)_CtrlStyle :DBNull.Value),
						
						new SqlParameter("@CaptionVAlign", _CaptionVAlign!= null? (object)_CaptionVAlign :DBNull.Value),
						
						new SqlParameter("@DynTooltip", _DynTooltip),
						
						new SqlParameter("@DynCaption", _DynCaption),
						
						new SqlParameter("@SrcTableName", _SrcTableName!= null? (object)_SrcTableName :DBNull.Value),
						
						new SqlParameter("@SrcFieldName", _SrcFieldName!= null? (object)_SrcFieldName :DBNull.Value),
						
						new SqlParameter("@p3", _p3!= null? (object)_p3 :DBNull.Value),
						
						new SqlParameter("@p4", _p4!= null? (object)_p4 :DBNull.Value),
						
						new SqlParameter("@JSOnClick", _JSOnClick!= null? (object)_JSOnClick :DBNull.Value),
						
						new SqlParameter("@JSOnBlur", _JSOnBlur!= null? (object)_JSOnBlur :DBNull.Value),
						
						new SqlParameter("@JSOnFocus", _JSOnFocus!= null? (object)_JSOnFocus :DBNull.Value),
						
						new SqlParameter("@JSOnKeyUp", _JSOnKeyUp!= null? (object)_JSOnKeyUp :DBNull.Value),
						
						new SqlParameter("@JSOnDblClick", _JSOnDblClick!= null? (object)_JSOnDblClick :DBNull.Value),
						
						new SqlParameter("@p5", _p5!= null? (object)_p5 :DBNull.Value),
						
						new SqlParameter("@p6", _p6!= null? (object)_p6 :DBNull.Value),
						
						new SqlParameter("@b3", _b3),
						
						new SqlParameter("@b4", _b4),
						
						new SqlParameter("@WorkflowType", _WorkflowType!= null? (object)_WorkflowType :DBNull.Value),
						
						new SqlParameter("@_UserID", __UserID!= null? (object)__UserID :DBNull.Value),
						
						new SqlParameter("@ToCompare", _ToCompare),
						
						new SqlParameter("@HideInAutoHelp", _HideInAutoHelp),
						
						new SqlParameter("@AdvOptions", _AdvOptions!= null? (object)_AdvOptions :DBNull.Value),
						
						new SqlParameter("@JSOnChange", _JSOnChange!= null? (object)_JSOnChange :DBNull.Value),
						
						new SqlParameter("@DynGridColCaption", _DynGridColCaption),
						
						new SqlParameter("@SrcControlID", _SrcControlID!= null? (object)_SrcControlID :DBNull.Value),
						
						new SqlParameter("@SkipExcelExport", _SkipExcelExport),
						
						new SqlParameter("@ExcelSummary", _ExcelSummary),
						
						new SqlParameter("@AddTags", _AddTags),
						
						new SqlParameter("@CustomFieldValue1", _CustomFieldValue1),
						
						new SqlParameter("@CustomFieldValue2", _CustomFieldValue2),
						
						new SqlParameter("@CustomFieldValue3", _CustomFieldValue3),
						
						new SqlParameter("@CustomFieldValue4", _CustomFieldValue4),
						
						new SqlParameter("@CustomFieldValue5", _CustomFieldValue5),
						
						new SqlParameter("@ExAutoFit", _ExAutoFit),
						
						new SqlParameter("@ExShrinkToFit", _ExShrinkToFit),
						
						new SqlParameter("@ExWrapText", _ExWrapText),
						
						new SqlParameter("@NoUseRSTATUS999", _NoUseRSTATUS999)};

            // Runs the procedure with the whole array and gets back the parameter collection, from
            // which the key values are read.
            SqlParameterCollection pCollection = DataReader.MSSQL_DB_Update("VS_FormFields_Update", pp);


            // The returned object takes FieldID and FormID from the parameter collection; the
            // casts require those values to be strings, not DBNull. Every other property echoes
            // the arguments, so the object is built from what was sent, not re-read. F_PanelGroup
            // goes through its setter, so an argument of null or "" comes back as "C" even though
            // the procedure received DBNull or "".
            return new dtVS_FormFields()
            {

                F_FieldID = (string)pCollection["@FieldID"].Value, 
						
						F_FormID = (string)pCollection["@FormID"].Value, 
						
						F_Caption = _Caption, 
						
						F_FieldName = _FieldName, 
						
						F_TableName = _TableName, 
						
						F_IsPK = _IsPK, 
						
						F_ControlType = _ControlType, 
						
						F_CaptionWidth = _CaptionWidth, 
						
						F_ControlWidth = _ControlWidth, 
						
						F_NoColumn = _NoColumn, 
						
						F_NoRow = _NoRow, 
						
						F_NoColspan = _NoColspan, 
						
						F_Require = _Require, 
						
						F_RequireQuery = _RequireQuery, 
						
						F_ControlSource = _ControlSource, 
						
						F_Visible = _Visible, 
						
						F_VisibleQuery = _VisibleQuery, 
						
						F_ReadOnly = _ReadOnly, 
						
						F_ReadOnlyQuery = _ReadOnlyQuery, 
						
						F_DefaultValue = _DefaultValue, 
						
						F_DataType = _DataType, 
						
						F_DataTypeSQL = _DataTypeSQL, 
						
						F_Length = _Length, 
						
						F_ValidateQuery = _ValidateQuery, 
						
						F_TextRows = _TextRows, 
						
						F_TextColumns = _TextColumns, 
						
						F_Tooltip = _Tooltip, 
						
						F_GridPk = _GridPk, 
						
						F_GridColIndex = _GridColIndex, 
						
						F_GridColWidth = _GridColWidth, 
						
						F_NotUse = _NotUse, 
						
						F_AllowSort = _AllowSort, 
						
						F_AllowFilter = _AllowFilter, 
						
						F_DisplayFieldFormat = _DisplayFieldFormat, 
						
						F_DisplayGridFormat = _DisplayGridFormat, 
						
						F_ValidateErrMessage = _ValidateErrMessage, 
						
						F_GridColCaption = _GridColCaption, 
						
						F_CallbackMessage = _CallbackMessage, 
						
						F_CallbackQuery = _CallbackQuery, 
						
						F_GridAllign = _GridAllign, 
						
						F_CaptionAlign = _CaptionAlign, 
						
						F_PanelGroup = _PanelGroup, 
						
						F_FieldDesc = _FieldDesc, 
						
						F_AllowReportParam = _AllowReportParam, 
						
						F_TextTransform = _TextTransform, 
						
						F_ControlHeight = _ControlHeight, 
						
						F_InputMask = _InputMask, 
						
						F_Autopostback = _Autopostback, 
						
						F_UserID = _UserID, 
						
						F_LangID = _LangID, 
						
						F_RegisterInJS = _RegisterInJS, 
						
						F_JSVariable = _JSVariable, 
						
						F_TLType = _TLType, 
						
						F_ExFromWhere = _ExFromWhere, 
						
						F_TreePK = _TreePK, 
						
						F_IsFilter = _IsFilter, 
						
						F_ACEnable = _ACEnable, 
						
						F_ServicePath = _ServicePath, 
						
						F_ServiceMethod = _ServiceMethod, 
						
						F_MinimumPrefixLength = _MinimumPrefixLength, 
						
						F_CompletionSetCount = _CompletionSetCount, 
						
						F_ACSql = _ACSql, 
						
						F_OnChange = _OnChange, 
						
						F_Is2Dir = _Is2Dir, 
						
						F_phtml = _phtml, 
						
						F_shtml = _shtml, 
						
						F_p1 = _p1, 
						
						F_p2 = _p2, 
						
						F_b1 = _b1, 
						
						F_b2 = _b2, 
						
						F_EditOnGrid = _EditOnGrid, 
						
						F_ShowTooltip = _ShowTooltip, 
						
						F_NoCustomize = _NoCustomize, 
						
						F_IsComputed = _IsComputed, 
						
						F_NoUseRSTATUS = _NoUseRSTATUS, 
						
						F_NoRowspan = _NoRowspan, 
						
						F_CtrlStyle = _CtrlStyle, 
						
						F_CaptionVAlign = _CaptionVAlign, 
						
						F_DynTooltip = _DynTooltip, 
						
						F_DynCaption = _DynCaption, 
						
						F_SrcTableName = _SrcTableName, 
						
						F_SrcFieldName = _SrcFieldName, 
						
						F_p3 = _p3, 
						
						F_p4 = _p4, 
						
						F_JSOnClick = _JSOnClick, 
						
						F_JSOnBlur = _JSOnBlur, 
						
						F_JSOnFocus = _JSOnFocus, 
						
						F_JSOnKeyUp = _JSOnKeyUp, 
						
						F_JSOnDblClick = _JSOnDblClick, 
						
						F_p5 = _p5, 
						
						F_p6 = _p6, 
						
						F_b3 = _b3, 
						
						F_b4 = _b4, 
						
						F_WorkflowType = _WorkflowType, 
						
						F__UserID = __UserID, 
						
						F_ToCompare = _ToCompare, 
						
						F_HideInAutoHelp = _HideInAutoHelp, 
						
						F_AdvOptions = _AdvOptions, 
						
						F_JSOnChange = _JSOnChange, 
						
						F_DynGridColCaption = _DynGridColCaption, 
						
						F_SrcControlID = _SrcControlID, 
						
						pF_SkipExcelExport = _SkipExcelExport, 
						
						pF_ExcelSummary = _ExcelSummary, 
						
						pF_AddTags = _AddTags, 
						
						pF_CustomFieldValue1 = _CustomFieldValue1, 
						
						pF_CustomFieldValue2 = _CustomFieldValue2, 
						
						pF_CustomFieldValue3 = _CustomFieldValue3, 
						
						pF_CustomFieldValue4 = _CustomFieldValue4, 
						
						pF_CustomFieldValue5 = _CustomFieldValue5, 
						
						pF_ExAutoFit = _ExAutoFit,
						
						pF_ExShrinkToFit = _ExShrinkToFit,
						
						pF_ExWrapText = _ExWrapText,
						
						pF_NoUseRSTATUS999 = _NoUseRSTATUS999};

        }

        //Zapisywanie wiersza w bazie danych 
        public dtVS_FormFields DB_Update()
        {

            // Sends this instance's current properties through the static DB_Update and returns
            // the new object it builds. This instance is not changed, so a key assigned by the
            // procedure is visible only on the returned object. F_PanelGroup is read through its
            // getter, which turns "" into "C" before sending.
            return DB_Update(F_FieldID, F_FormID, F_Caption, F_FieldName, F_TableName, F_IsPK, F_ControlType, F_CaptionWidth, F_ControlWidth, F_NoColumn, F_NoRow, F_NoColspan, F_Require, F_RequireQuery, F_ControlSource, F_Visible, F_VisibleQuery, F_ReadOnly, F_ReadOnlyQuery, F_DefaultValue, F_DataType, F_DataTypeSQL, F_Length, F_ValidateQuery, F_TextRows, F_TextColumns, F_Tooltip, F_GridPk, F_GridColIndex, F_GridColWidth, F_NotUse, F_AllowSort, F_AllowFilter, F_DisplayFieldFormat, F_DisplayGridFormat, F_ValidateErrMessage, F_GridColCaption, F_CallbackMessage, F_CallbackQuery, F_GridAllign, F_CaptionAlign, F_PanelGroup, F_FieldDesc, F_AllowReportParam, F_TextTransform, F_ControlHeight, F_InputMask, F_Autopostback, F_UserID, F_LangID, F_RegisterInJS, F_JSVariable, F_TLType, F_ExFromWhere, F_TreePK, F_IsFilter, F_ACEnable, F_ServicePath, F_ServiceMethod, F_MinimumPrefixLength, F_CompletionSetCount, F_ACSql, F_OnChange, F_Is2Dir, F_phtml, F_shtml, F_p1, F_p2, F_b1, F_b2, F_EditOnGrid, F_ShowTooltip, F_NoCustomize, F_IsComputed, F_NoUseRSTATUS, F_NoRowspan, F_CtrlStyle, F_CaptionVAlign, F_DynTooltip, F_DynCaption, F_SrcTableName, F_SrcFieldName, F_p3, F_p4, F_JSOnClick, F_JSOnBlur, F_JSOnFocus, F_JSOnKeyUp, F_JSOnDblClick, F_p5, F_p6, F_b3, F_b4, F_WorkflowType, F__UserID, F_ToCompare, F_HideInAutoHelp, F_AdvOptions, F_JSOnChange, F_DynGridColCaption, F_SrcControlID, F_SkipExcelExport, F_ExcelSummary, F_AddTags, F_CustomFieldValue1, F_CustomFieldValue2, F_CustomFieldValue3, F_CustomFieldValue4, F_CustomFieldValue5, F_ExAutoFit, F_ExShrinkToFit, F_ExWrapText, F_NoUseRSTATUS999);

        }
        //Usuwanie z bazy danych 
        public static void DB_Remove(string _FieldID, string _FormID)
        {


            // Deletes by the FieldID and FormID pair through VS_FormFields_Remove. Both values go
            // straight into SqlParameters without a null check.
            SqlParameter[] pp = {

							new SqlParameter("@FieldID", _FieldID),
							
							new SqlParameter("@FormID", _FormID)

						};


            DataReader.MSSQL_DB_Remove("VS_FormFields_Remove", pp);

        }
        //Pobieka jeden wiersz po ID z bazy
        public static dtVS_FormFields DB_GetByID(string _FieldID, string _FormID)
        {


            // Reads one definition by the FieldID and FormID pair. The result is cast to
            // dtVS_FormFields, so DataReader must return that type or null.
            SqlParameter[] pp = {

							new SqlParameter("@FieldID", _FieldID),
							
							new SqlParameter("@FormID", _FormID)

						};


            return (dtVS_FormFields)DataReader.MSSQL_DB_GetRow(typeof(dtVS_FormFields), "VS_FormFields_GetByID", pp);

        }
        //Pobiera wiersze z bazy
        public static dtVS_FormFields[] DB_Get()
        {

            // Fetches all definitions through VS_FormFields_Get with no parameters and casts the
            // result to an array of this class.
            return (dtVS_FormFields[])DataReader.MSSQL_DB_Get(typeof(dtVS_FormFields), "VS_FormFields_Get");

        }
        //Wyszukiwanie danych po podanych filtrach
        public static dtVS_FormFields[] DB_Search(string _FieldID, string _FormID, string _Caption, string _FieldName, string _TableName, bool _IsPK, string _ControlType, int _CaptionWidth, int _ControlWidth, int _NoColumn, int _NoRow, int _NoColspan, bool _Require, string _RequireQuery, string _ControlSource, bool _Visible, string _VisibleQuery, bool _ReadOnly, string _ReadOnlyQuery, string _DefaultValue, string _DataType, string _DataTypeSQL, int _Length, string _ValidateQuery, int _TextRows, int _TextColumns, string _Tooltip, bool _GridPk, int _GridColIndex, int _GridColWidth, bool _NotUse, bool _AllowSort, bool _AllowFilter, string _DisplayFieldFormat, string _DisplayGridFormat, string _ValidateErrMessage, string _GridColCaption, string _CallbackMessage, string _CallbackQuery, string _GridAllign, string _CaptionAlign, string _PanelGroup, string _FieldDesc, bool _AllowReportParam, int _TextTransform, int _ControlHeight, string _InputMask, bool _Autopostback, string _UserID, string _LangID, bool _RegisterInJS, string _JSVariable, int _TLType, bool _ExFromWhere, bool _TreePK, bool _IsFilter, bool _ACEnable, string _ServicePath, string _ServiceMethod, int _MinimumPrefixLength, int _CompletionSetCount, string _ACSql, string _OnChange, bool _Is2Dir, string _phtml, string _shtml, string _p1, string _p2, bool _b1, bool _b2, bool _EditOnGrid, bool _ShowTooltip, bool _NoCustomize, bool _IsComputed, bool _NoUseRSTATUS, int _NoRowspan, string _CtrlStyle, string _CaptionVAlign, int _DynTooltip, int _DynCaption, string _SrcTableName, string _SrcFieldName, string _p3, string _p4, string _JSOnClick, string _JSOnBlur, string _JSOnFocus, string _JSOnKeyUp, string _JSOnDblClick, string _p5, string _p6, bool _b3, bool _b4, string _WorkflowType, bool _ToCompare, bool _HideInAutoHelp, string _AdvOptions, string _JSOnChange, int _DynGridColCaption, string _SrcControlID, bool _SkipExcelExport, string _ExcelSummary, string _AddTags, string _CustomFieldValue1, string _CustomFieldValue2, string _CustomFieldValue3, string _CustomFieldValue4, string _CustomFieldValue5)
        {


            // Sends every filter argument as a parameter to VS_FormFields_Search and casts the
            // result to an array. Strings are passed as they arrive, with no DBNull swap, and ints
            // and bools always carry a value, such as 0 or false. This list has no @_UserID,
            // @ExAutoFit, @ExShrinkToFit, @ExWrapText or @NoUseRSTATUS999.
            SqlParameter[] pp = {

																								new SqlParameter("@FieldID", _FieldID),
																								
																								new SqlParameter("@FormID", _FormID),
																								
																								new SqlParameter("@Caption", _Caption),
																								
																								new SqlParameter("@FieldName", _FieldName),
																								
																								new SqlParameter("@TableName", _TableName),
																								
																								new SqlParameter("@IsPK", _IsPK),
																								
																								new SqlParameter("@ControlType", _ControlType),
																								
																								new SqlParameter("@CaptionWidth", _CaptionWidth),
																								
																								new SqlParameter("@ControlWidth", _ControlWidth),
																								
																								new SqlParameter("@NoColumn", _NoColumn),
																								
																								new SqlParameter("@NoRow", _NoRow),
																								
																								new SqlParameter("@NoColspan", _NoColspan),
																								
																								new SqlParameter("@Require", _Require),
																								
																								new SqlParameter("@RequireQuery", _RequireQuery),
																								
																								new SqlParameter("@ControlSource", _ControlSource),
																								
																								new SqlParameter("@Visible", _Visible),
																								
																								new SqlParameter("@VisibleQuery", _VisibleQuery),
																								
																								new SqlParameter("@ReadOnly", _ReadOnly),
																								
																								new SqlParameter("@ReadOnlyQuery", _ReadOnlyQuery),
																								
																								new SqlParameter("@DefaultValue", _DefaultValue),
																								
																								new SqlParameter("@DataType", _DataType),
																								
																								new SqlParameter("@DataTypeSQL", _DataTypeSQL),
																								
																								new SqlParameter("@Length", _Length),
																								
																								new SqlParameter("@ValidateQuery", _ValidateQuery),
																								
																								new SqlParameter("@TextRows", _TextRows),
																								
																								new SqlParameter("@TextColumns", _TextColumns),
																								
																								new SqlParameter("@Tooltip", _Tooltip),
																								
																								new SqlParameter("@GridPk", _GridPk),
																								
																								new SqlParameter("@GridColIndex", _GridColIndex),
																								
																								new SqlParameter("@GridColWidth", _GridColWidth),
																								
																								new SqlParameter("@NotUse", _NotUse),
																								
																								new SqlParameter("@AllowSort", _AllowSort),
																								
																								new SqlParameter("@AllowFilter", _AllowFilter),
																								
																								new SqlParameter("@DisplayFieldFormat", _DisplayFieldFormat),
																								
																								new SqlParameter("@DisplayGridFormat", _DisplayGridFormat),
																								
																								new SqlParameter("@ValidateErrMessage", _ValidateErrMessage),
																								
																								new SqlParameter("@GridColCaption", _GridColCaption),
																								
																								new SqlParameter("@CallbackMessage", _CallbackMessage),
																								
																								new SqlParameter("@CallbackQuery", _CallbackQuery),
																								
																								new SqlParameter("@GridAllign", _GridAllign),
																								
																								new SqlParameter("@CaptionAlign", _CaptionAlign),
																								
																								new SqlParameter("@PanelGroup", _PanelGroup),
																								
																								new SqlParameter("@FieldDesc", _FieldDesc),
																								
																								new SqlParameter("@AllowReportParam", _AllowReportParam),
																								
																								new SqlParameter("@TextTransform", _TextTransform),
																								
																								new SqlParameter("@ControlHeight", _ControlHeight),
																								
																								new SqlParameter("@InputMask", _InputMask),
																								
																								new SqlParameter("@Autopostback", _Autopostback),
																								
																								new SqlParameter("@UserID", _UserID),
																								
																								new SqlParameter("@LangID", _LangID),
																								
																								new SqlParameter("@RegisterInJS", _RegisterInJS),
																								
																								new SqlParameter("@JSVariable", _JSVariable),
																								
																								new SqlParameter("@TLType", _TLType),
																								
																								new SqlParameter("@ExFromWhere", _ExFromWhere),
																								
																								new SqlParameter("@TreePK", _TreePK),
																								
																								new SqlParameter("@IsFilter", _IsFilter),
																								
																								new SqlParameter("@ACEnable", _ACEnable),
																								
																								new SqlParameter("@ServicePath", _ServicePath),
																								
																								new SqlParameter("@ServiceMethod", _ServiceMethod),
																								
																								new SqlParameter("@MinimumPrefixLength", _MinimumPrefixLength),
																								
																								new SqlParameter("@CompletionSetCount", _CompletionSetCount),
																								
																								new SqlParameter("@ACSql", _ACSql),
																								
																								new SqlParameter("@OnChange", _OnChange),
																								
																								new SqlParameter("@Is2Dir", _Is2Dir),
																								
																								new SqlParameter("@phtml", _phtml),
																								
																								new SqlParameter("@shtml", _shtml),
																								
																								new SqlParameter("@p1", _p1),
																								
																								new SqlParameter("@p2", _p2),
																								
																								new SqlParameter("@b1", _b1),
																								
																								new SqlParameter("@b2", _b2),
																								
																								new SqlParameter("@EditOnGrid", _EditOnGrid),
																								
																								new SqlParameter("@ShowTooltip", _ShowTooltip),
																								
																								new SqlParameter("@NoCustomize", _NoCustomize),
																								
																								new SqlParameter("@IsComputed", _IsComputed),
																								
																								new SqlParameter("@NoUseRSTATUS", _NoUseRSTATUS),
																								
																								new SqlParameter("@NoRowspan", _NoRowspan),
																								
																								new SqlParameter("@CtrlStyle", _CtrlStyle),
																								
																								new SqlParameter("@CaptionVAlign", _CaptionVAlign),
																								
																								new SqlParameter("@DynTooltip", _DynTooltip),
																								
																								new SqlParameter("@DynCaption", _DynCaption),
																								
																								new SqlParameter("@SrcTableName", _SrcTableName),
																								
																								new SqlParameter("@SrcFieldName", _SrcFieldName),
																								
																								new SqlParameter("@p3", _p3),
																								
																								new SqlParameter("@p4", _p4),
																								
																								new SqlParameter("@JSOnClick", _JSOnClick),
																								
																								new SqlParameter("@JSOnBlur", _JSOnBlur),
																								
																								new SqlParameter("@JSOnFocus", _JSOnFocus),
																								
																								new SqlParameter("@JSOnKeyUp", _JSOnKeyUp),
																								
																								new SqlParameter("@JSOnDblClick", _JSOnDblClick),
																								
																								new SqlParameter("@p5", _p5),
																								
																								new SqlParameter("@p6", _p6),
																								
																								new SqlParameter("@b3", _b3),
																								
																								new SqlParameter("@b4", _b4),
																								
																								new SqlParameter("@WorkflowType", _WorkflowType),
																								
																								new SqlParameter("@ToCompare", _ToCompare),
																								
																								new SqlParameter("@HideInAutoHelp", _HideInAutoHelp),
																								
																								new SqlParameter("@AdvOptions", _AdvOptions),
																								
																								new SqlParameter("@JSOnChange", _JSOnChange),
																								
																								new SqlParameter("@DynGridColCaption", _DynGridColCaption),
																								
																								new SqlParameter("@SkipExcelExport", _SkipExcelExport),
																								
																								new SqlParameter("@ExcelSummary", _ExcelSummary),
																								
																								new SqlParameter("@AddTags", _AddTags),
																								
																								new SqlParameter("@CustomFieldValue1", _CustomFieldValue1),
																								
																								new SqlParameter("@CustomFieldValue2", _CustomFieldValue2),
																								
																								new SqlParameter("@CustomFieldValue3", _CustomFieldValue3),
																								
																								new SqlParameter("@CustomFieldValue4", _CustomFieldValue4),
																								
																								new SqlParameter("@CustomFieldValue5", _CustomFieldValue5)

																							};


            return (dtVS_FormFields[])DataReader.MSSQL_DB_Get(typeof(dtVS_FormFields), "VS_FormFields_Search", pp);

        }
        //Porownywanie podanej wartosci z aktualnym wierszem
        public int CompareTo(dtVS_FormFields c2, dtVS_FormFieldsComparer.ComparisonType comparisonType)
        {

            // Every ComparisonType falls to the default branch, so ordering is always by F_FieldID
            // using string.CompareTo, which compares culture-sensitively. A null F_FieldID on this
            // object or a null c2 throws NullReferenceException, while a null c2.F_FieldID sorts
            // before any non-null ID.
            switch (comparisonType)
            {

                default:

                    return this.F_FieldID.CompareTo(c2.F_FieldID);


            }

        }

        public T AdvOptionGet<T>(eAdvOptionField _Option)
        {
            // Passes the raw F_AdvOptions text and the enum member's name, for example
            // "DontAddValueIfNotExists", to Shareds.AdvOptionGet<T>, which returns the typed
            // option.
            return Bramero.Base.BaseClass.Shareds.AdvOptionGet<T>(F_AdvOptions, _Option.ToString());
        }

        public v4ControlOptions getValidator(Iv4Control c)
        {
            // Builds client-side validation for one control as two parallel strings: rules in rSb
            // and messages in mSb, each entry "key:value," with the same key in both. It returns
            // null when the control is read-only or hidden, or when no rule was added.
            v4ControlOptions valOpts = null;

            StringBuilder rSb = new StringBuilder();
            StringBuilder mSb = new StringBuilder();

            // Skipped for controls that are read-only or not visible. This uses the control's
            // current v4ReadOnly and v4Visible, not F_ReadOnly or F_Visible, so runtime changes to
            // the control decide the outcome.
            if (!(c.v4ReadOnly || !c.v4Visible))
            {
                if (c.v4Require)
                {
                    // Required fields get a matching pair of rules and messages. Each entry ends
                    // with a comma, so the finished strings carry a trailing comma that whoever
                    // consumes them must accept.
                    rSb.Append("required:true,");
                    rSb.Append("minlength:1,");
                    mSb.Append("required:'To pole jest wymagane.',");
                    mSb.Append("minlength:'Proszę o podanie przynajmniej {0} znaków.',");
                }
                // F_ControlType_ parses the stored text on every call and throws for an unknown
                // name. Only DTJ adds rules here; IMI, IFI and all other types pass through
                // unchanged.
                switch (F_ControlType_)
                {
                    case eControlType.DTJ:
                        // DTJ falls back to "yyyy-mm-dd hh:mm" unless the control supplies its own
                        // v4Format.
                        var format = "yyyy-mm-dd hh:mm";
                        if (!string.IsNullOrEmpty(c.v4Format))
                        {
                            format = c.v4Format;
                        }

                        switch (format)
                        {
                            // Only an exact upper-case "D" reaches this case. A lower-case "d"
                            // misses it and is handled by the lower-cased switch below as a plain
                            // date.
                            case "D": //DateTime.Now.ToLongDateString()
                                rSb.Append("validdateD:true,");
                                mSb.Append("validdateD:'Wymagane dane w formacie dddd, D MMMM YYYY.',");
                                break;
                            default:
                                // The remaining formats are compared in lower case, so
                                // "YYYY-MM-DD" and "yyyy-mm-dd" both give validdate, and
                                // "yyyy-MM-dd HH:mm" gives validdatetime.
                                switch (format.ToLower())
                                {
                                    case "d":

                                    case "yyyy-mm-dd":
                                        rSb.Append("validdate:true,");
                                        mSb.Append("validdate:'Wymagane dane w formacie yyyy-mm-dd.',");
                                        break;
                                    case "yyyy-mm-dd hh:mm":
                                        rSb.Append("validdatetime:true,");
                                        // The message quotes format in its original case, as the
                                        // control supplied it, not the lower-cased copy used for
                                        // matching.
                                        mSb.Append("validdatetime:'Wymagane dane w formacie " + format + ".',");
                                        break;
                                    case "yyyy-mm-dd hh:mm:ss":
                                        rSb.Append("validdatetimefull:true,");
                                        mSb.Append("validdatetimefull:'Wymagane dane w formacie " + format + ".',");
                                        break;

                                    default:

                                        // Any other format is passed through in its original case.
                                        // For example, "DD.MM.YYYY" is lower-cased to "dd.mm.yyyy"
                                        // for matching, finds no case, and yields rule
                                        // "validdateMoment:'DD.MM.YYYY',".
                                        rSb.Append("validdateMoment:'" + format + "',");
                                        mSb.Append("validdateMoment:'Wymagane dane w formacie " + format + ".',");
                                        break;
                                }
                                break;
                        }
                        break;

                    case eControlType.IMI:
                        break;
                    case eControlType.IFI:
                        break;
                    default:
                        break;
                }


                // The number rules apply only to NTX fields that have no F_ValidateQuery, so a
                // custom regex replaces them instead of being added alongside.
                if ((F_ControlType_ == eControlType.NTX) && string.IsNullOrEmpty(F_ValidateQuery))
                {
                    if (!string.IsNullOrEmpty(c.v4Format))
                    {
                        // ToLower makes "F2" and "f2" equal. Only f1 through f9 match; "f10" or
                        // "n2" fall to the default mynumber rule.
                        switch (c.v4Format.ToLower()) //formatowanie typowe (1 miejsce po przecinku itd.)
                        {
                            case "f1":
                            case "f2":
                            case "f3":
                            case "f4":
                            case "f5":
                            case "f6":
                            case "f7":
                            case "f8":
                            case "f9":
                                // The digit count after the comma comes from the format text. For
                                // "F2" or "f2", the rule allows up to 2 decimals: ...([0-9]{0,2}).
                                rSb.Append("regex:'" + "(\\s)*([0-9\\s]*)(\\,?)([0-9]{0," + c.v4Format.ToLower().Replace("f", "") + "})" + "',");
                                // The message shares the "regex" key with the rule.
                                // F_ValidateErrMessage, when set, replaces the default text.
                                mSb.Append("regex:'" + (!string.IsNullOrEmpty(F_ValidateErrMessage) ? F_ValidateErrMessage : "Błędnie wprowadzone dane") + "',");
                                break;
                            // A format outside f1 to f9, such as "N2" or "0.00", gets the generic
                            // mynumber rule instead of a decimal-count pattern.
                            default:
                                rSb.Append("mynumber:true,");
                                mSb.Append("mynumber:'Błędnie wprowadzone dane.',");
                                break;
                        }
                    }
                    else
                    {
                        // With no format at all, an NTX field still gets the mynumber rule.
                        rSb.Append("mynumber:true,");
                        mSb.Append("mynumber:'Błędnie wprowadzone dane.',");
                    }
                }

                // A custom pattern applies to any control type. It is wrapped as a slash-delimited
                // literal before use.
                if (!string.IsNullOrEmpty(F_ValidateQuery))
                {
                    try
                    {
                        var reg = F_ValidateQuery;
                        // Only patterns of two or more characters are wrapped, and the start and
                        // end are checked separately. For example, "[0-9]+" becomes "/^[0-9]+$/",
                        // "/^abc" becomes "/^abc$/", and a one-character pattern such as "x" is
                        // left as it is.
                        if (reg.Length >= 2)
                        {
                            if (reg.Substring(0, 2) != "/^") { reg = "/^" + reg; }
                            if (reg.Substring(reg.Length - 2, 2) != "$/") { reg = reg + "$/"; }
                        }

                        // new Regex(reg) runs before Append, so an invalid pattern throws before
                        // anything is written. The catch then leaves both strings without a regex
                        // entry, keeping rules and messages in step. Regex.ToString() gives back
                        // the pattern text, which is emitted unquoted, for example
                        // "regex:/^[0-9]+$/,".
                        rSb.Append("regex:" + new Regex(reg) + ",");
                        mSb.Append("regex:'" + (!string.IsNullOrEmpty(F_ValidateErrMessage) ? F_ValidateErrMessage : "Błędnie wprowadzone dane") + "',");
                    }
                    catch (Exception) { }
                }

                // The options object is built only when at least one rule was added. A control
                // with no rules gets null even if it is visible and editable.
                if (rSb.Length > 0)
                {
                    valOpts = new v4ControlOptions();
                    // The control must be a WebControl, or the cast throws InvalidCastException;
                    // its ClientID becomes the target ID.
                    valOpts.ControlID = ((WebControl)c).ClientID;
                    // Removes every occurrence of F_FieldID from the ClientID, turns the remaining
                    // underscores into "$", then appends the ID unchanged. For example, ClientID
                    // "ctl00_Main_Net_Amount" with FieldID "Net_Amount" gives "ctl00_Main_", then
                    // "ctl00$Main$", then "ctl00$Main$Net_Amount"; underscores inside the field ID
                    // survive because it is appended after the replacement.
                    valOpts.ControlName = valOpts.ControlID.Replace(F_FieldID, "").Replace("_", "$") + F_FieldID;
                    valOpts.ValidRules = rSb.ToString();
                    valOpts.ValidMessages = mSb.ToString();
                    valOpts.FormID = F_FormID;
                }
            }
            // Null means no validation applies: the control is read-only or hidden, or none of the
            // branches above added a rule.
            return valOpts;
        }

        public v4ControlOptions getFireValidator(Iv4Button c)
        {
            v4ControlOptions valOpts = null;

            // For a button, options are returned only when it is editable, visible and has
            // v4Validate set. Only ControlID and FormID are filled; no rules or messages are
            // built.
            if (!(c.v4ReadOnly || !c.v4Visible) && c.v4Validate)
            {
                valOpts = new v4ControlOptions();
                valOpts.ControlID = ((WebControl)c).ClientID;
                valOpts.FormID = F_FormID;
            }
            return valOpts;
        }

        /// <summary>
        /// Value and __Value read and write the same pValue, so either name sees the other's
        /// writes.
        /// </summary>
        public object Value
        {
            get
            {
                return pValue;
            }
            set
            {
                pValue = value;
            }
        }

        public object __Value
        {
            get
            {
                return pValue;
            }
            set
            {
                pValue = value;
            }
        }

        /// <summary>
        /// Property wrapper over the public ValueOrg field; both names reach the same value.
        /// </summary>
        public object __ValueOrg
        {
            get
            {
                return ValueOrg;
            }
            set
            {
                ValueOrg = value;
            }
        }

        /// <summary>
        /// __FieldID, __FieldName and __ControlType forward to the F_ properties, so they share
        /// storage and behavior with them.
        /// </summary>
        public string __FieldID
        {
            get
            {
                return F_FieldID;
            }
            set
            {
                F_FieldID = value;
            }
        }

        public string __FieldName
        {
            get
            {
                return F_FieldName;
            }
            set
            {
                F_FieldName = value;
            }
        }

        public string __ControlType
        {
            get
            {
                return F_ControlType;
            }
            set
            {
                F_ControlType = value;
            }
        }

        public string F_ZoneID
        {
            get
            {
                return this.pF_PanelGroup;
            }
            set
            {
                this.pF_PanelGroup = (value != null && value != "") ? value : "C";
            }
        }

        public int F_ControlOrder
        {
            get
            {
                return this.pF_TextRows;
            }
            set
            {
                this.pF_TextRows = value;
            }
        }

        /// <summary>
        /// Maps F_GridAllign to a HorizontalAlign ignoring case, so "Right" and "RIGHT" both give
        /// Right.
        /// </summary>
        public HorizontalAlign F_GridAllign_
        {
            get
            {
                // Null text gives NotSet instead of failing on ToLower.
                if (F_GridAllign == null)
                {
                    return HorizontalAlign.NotSet;
                }
                switch (F_GridAllign.ToLower())
                {
                    case "left":
                        return HorizontalAlign.Left;
                    case "right":
                        return HorizontalAlign.Right;
                    case "center":
                        return HorizontalAlign.Center;
                    case "justify":
                        return HorizontalAlign.Justify;
                }
                // Text outside the four known words, such as "middle" or "", also gives NotSet.
                return HorizontalAlign.NotSet;
            }
        }


        /// <summary>
        /// A value type, so assigning an sCommand or taking one from a List copies it. Changes made
        /// to the copy do not reach the stored element.
        /// </summary>
        public struct sCommand
        {
            public eCommandType Command;
            public List<sCommand> Commands;
            /// <summary>
            /// Set to Simple by the param setter; nothing inside the struct sets Advanced.
            /// </summary>
            public eCommandKind CommnadKind;
            private string pparam;
            /// <summary>
            /// Setting param stores the text, splits it into param2, and turns on useSQL or
            /// useScript when a piece names them.
            /// </summary>
            public string param
            {
                get
                {
                    return pparam;
                }
                set
                {
                    // Order matters: pparam must be stored before ResetParam2 splits it, and
                    // param2 must exist before the scan below. A null value makes the split throw
                    // NullReferenceException.
                    CommnadKind = eCommandKind.Simple;
                    pparam = value;
                    ResetParam2();
                    // Example: "SELECT 1:=useSQL" splits into "SELECT 1" and "useSQL", and the
                    // second piece sets useSQL to true.
                    for (int i = 0; i < param2.Length; i++)
                    {
                        // The match is on a whole piece, case-insensitively, so "USESQL" counts
                        // but "useSQL " with a trailing space does not. The flags are only ever
                        // set to true here, so reassigning param to text without the token leaves
                        // an earlier true in place.
                        if (param2[i].ToLower()==("useSQL".ToLower()))
                        {
                            useSQL = true;
                        }
                        if (param2[i].ToLower()==("useScript".ToLower()))
                        {
                            useScript = true;
                        }
                    }
                }
            }
            public bool useSQL;
            public bool useScript;
            /// <summary>
            /// Null until param is first set, because ResetParam2 runs only from the setter or an
            /// explicit call.
            /// </summary>
            public string[] param2;
            public string id;
            public string paramAfterPrepare;

            /// <summary>
            /// Splits on the two-character separator ":=". StringSplitOptions.None keeps empty
            /// pieces, so "a:=:=b" gives "a", "", "b", and text without the separator gives a
            /// one-element array.
            /// </summary>
            public void ResetParam2()
            {
                param2 = pparam.Split(new string[] { ":=" }, StringSplitOptions.None);
            }

            public sCommand getByID(string id)
            {
                sCommand c=new sCommand();
                return c;
            }
            /// <summary>
            /// Scans this command's Commands list front to back and returns a copy of the first
            /// entry whose id equals id. It returns a default sCommand when none matches, and
            /// Commands must not be null.
            /// </summary>
            sCommand findCommand(string id, sCommand[] cmds)
            {
                sCommand c = new sCommand();

                for (int i = 0; i < Commands.Count; i++)
                {
                    var item = Commands[i];
                    if (item.id == id)
                    {
                        c = item;
                        break;
                    }
                }

                return c;

            }

        }

        /// <summary>
        /// Kind of a command; the param setter assigns Simple.
        /// </summary>
        public enum eCommandKind
        {
            Simple,
            Advanced
        }

        /// <summary>
        /// Option names are passed as text through ToString() in AdvOptionGet, so renaming a member
        /// changes the key that is looked up.
        /// </summary>
        public enum eAdvOptionField
        {
            DontAddValueIfNotExists
        }

        /// <summary>
        /// Command kinds. The Description attributes carry a usage pattern, readable through
        /// reflection, for the members that have one; the other members have no description text.
        /// </summary>
        public enum eCommandType
        {
            ADDNEW,
            DELETE,
            SAVE,
            SAVEGRID,
            REFRESH,
            CLOSE,
            [System.ComponentModel.Description("RESETOBJ <FormID>")]
            RESETOBJ,
            REFRESHFORM,
            [System.ComponentModel.Description("FORM <FormID>")]
            FORM,
            [System.ComponentModel.Description("SQL <SQL Text>")]
            SQL,
            RESETALLOBJ,
            [System.ComponentModel.Description("URL <Url>")]
            URL,
            [System.ComponentModel.Description("MSG <text>")]
            MSG,
            [System.ComponentModel.Description("GOTOTAB <nr>")]
            GOTOTAB,
            [System.ComponentModel.Description("SETFOCUS <FieldID>")]
            SETFOCUS,
            RETURNS,
            [System.ComponentModel.Description("GETFILEFROMDB <FileID>")]
            GETFILEFROMDB,
            [System.ComponentModel.Description("SQLSELECTED <SQL Text>")]
            SQLSELECTED,
            [System.ComponentModel.Description("SQLMULTI <SQL Text>")]
            SQLMULTI,
            CLEARMULTI,
            CMDMULTI,
            REFRESHPARENT,
            MOVEFIRST,
            MOVEPREV,
            MOVENEXT,
            MOVELAST,
            [System.ComponentModel.Description("MKDIR <path>")]
            MKDIR,
            [System.ComponentModel.Description("DELDIR <path>")]
            DELDIR,
            [System.ComponentModel.Description("DELFILE <path>")]
            DELFILE,
            [System.ComponentModel.Description("SAVEREPORT <ReportID> <FileName> <Filepath>")]
            SAVEREPORT,
            [System.ComponentModel.Description("SAVEREPORTDB <ReportID> <FileSaveAs> <LinkTable> <LinkID> <SQLCommit>")]
            SAVEREPORTDB,
            RUNREPORT,
            GETMERGEPDF,
            MOVEPREVPARENT,
            MOVENEXTPARENT,
            SAVEMASTER,
            SAVECHILD,
            DELETEMASTER,
            DELETECHILD,
            ADDNEWMASTER,
            ADDNEWCHILD,
            REGISTERVARIABLE,
            REGISTERVARIABLEADD,
            REGISTERQS,
            LOADDEFAULTFILTER,
            DO,
            [System.ComponentModel.Description("IF (condition) { Vision commands }")]
            IF,
            WHILE,
            RETURN,
            MAIN,
            [System.ComponentModel.Description("RUNCMD <CMDCode>")]
            RUNCMD,
            [System.ComponentModel.Description("UPDATESYS <SysVariableName> <Value>")]
            UPDATESYS,
            [System.ComponentModel.Description("BARCODE <FromFieldID> <ToFieldID>")]
            BARCODE,
            RELOADAPPSETTINGS,
            [System.ComponentModel.Description("FORMPOPUP <FormID> <Width> <Height>")]
            FORMPOPUP,
            [System.ComponentModel.Description("FORMPOPUPMODAL <FormID> <Width> <Height>")]
            FORMPOPUPMODAL,
            SETMAINFILTER,
            INITIALIZEREFRESH,
            SHOWREPORT,
            BARCODEQR,
            BARCODE2,
            ADDIN /* dodatki Irony/Ruby/Python */,
            TRACE,
            FROMPARENT,
            [System.ComponentModel.Description("ACTIVENODE <NodeID>")]
            ACTIVENODE,
            [System.ComponentModel.Description("SIGN <FileID>:=<CertyficateID>")]
            SIGN,
            [System.ComponentModel.Description("SIGNVERYFITY <FileID>:=<CertyficateID>")]
            SIGNVERYFITY,
            [System.ComponentModel.Description("SIGNCHECKNAME <CAName>")]
            SIGNCHECKNAME
        }

        /// <summary>
        /// Re-parses the stored text on every access with case-sensitive Enum.Parse. "TXT" gives
        /// eControlType.TXT, "txt" throws ArgumentException, and a null pF_ControlType throws
        /// ArgumentNullException.
        /// </summary>
        public eControlType F_ControlType_
        {
            get
            {
                return (eControlType)System.Enum.Parse(typeof(eControlType), pF_ControlType);
            }
        }

        public ARxTLColumn.eTLineFieldType F_TLType_
        {
            get
            {
                // Parses the int's decimal text. Enum.Parse accepts any numeric string, so even a
                // number with no named member becomes an enum value instead of throwing.
                return (ARxTLColumn.eTLineFieldType)System.Enum.Parse(typeof(ARxTLColumn.eTLineFieldType), this.pF_TLType.ToString());
            }
        }

        public Type F_DataType_
        {
            get
            {
                // "string" in any case gives null. A null F_DataType throws on ToLower.
                if (F_DataType.ToLower() == "string")
                {
                    return null;
                }
                else
                {
                    // Type.GetType returns null for a name it cannot resolve. "System.Int32" gives
                    // typeof(int), while a bare "Int32" gives null.
                    return System.Type.GetType(pF_DataType);
                }
            }
        }


        public string F_DataTypeSQL_
        {
            get
            {
                // These four exact, case-sensitive names give null. Anything else, including
                // "string" in lower case, comes back unchanged.
                if ((F_DataTypeSQL == "String" || F_DataTypeSQL == "DateTime" || F_DataTypeSQL == "System.String" || F_DataTypeSQL == "Double"))
                {
                    return null;
                }
                else
                {
                    return pF_DataTypeSQL;
                }
            }
        }


        /// <summary>
        /// True only for a non-button with a non-empty F_FieldName that is neither a filter nor
        /// ExFromWhere. Because it calls IsButton, it throws when F_ControlType is not a valid
        /// eControlType name.
        /// </summary>
        public bool IsDBField
        {
            get
            {
                if (IsButton)
                {
                    return false;
                }
                if (F_FieldName == null)
                {
                    return false;
                }
                if (F_FieldName.Length > 0)
                {
                    if ((F_IsFilter || F_ExFromWhere))
                    {
                        return false;
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// True for a non-button, non-filter field whose F_FieldName is null or empty. For any such
        /// field exactly one of IsDBField and IsUnboundField is true, while buttons and filter or
        /// ExFromWhere fields are neither.
        /// </summary>
        public bool IsUnboundField
        {
            get
            {
                if (IsButton)
                {
                    return false;
                }
                if ((F_IsFilter || F_ExFromWhere))
                {
                    return false;
                }
                if (F_FieldName == null)
                {
                    return true;
                }
                if (F_FieldName.Length == 0)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Same as F_IsFilter. ExFromWhere alone does not make a field a filter field.
        /// </summary>
        public bool IsFilterField
        {
            get
            {
                if (F_IsFilter)
                {
                    return true;
                }
                return false;
            }
        }

        public bool IsButton
        {
            get
            {
                // The 22 types listed here count as buttons. Each comparison reads F_ControlType_
                // again, so the text is parsed once per comparison until one matches.
                if (F_ControlType_ == eControlType.BTN || F_ControlType_ == eControlType.BTH || F_ControlType_ == eControlType.BTR || F_ControlType_ == eControlType.BTF || F_ControlType_ == eControlType.BTC || F_ControlType_ == eControlType.BTM || F_ControlType_ == eControlType.IMN || F_ControlType_ == eControlType.IMH || F_ControlType_ == eControlType.IMR || F_ControlType_ == eControlType.IMF || F_ControlType_ == eControlType.IMC || F_ControlType_ == eControlType.IMM || F_ControlType_ == eControlType.IFF || F_ControlType_ == eControlType.BFF || F_ControlType_ == eControlType.BTI || F_ControlType_ == eControlType.BFI || F_ControlType_ == eControlType.IMI || F_ControlType_ == eControlType.IFI || F_ControlType_ == eControlType.BTL || F_ControlType_ == eControlType.BFL || F_ControlType_ == eControlType.IML || F_ControlType_ == eControlType.IFL)
                {
                    return true;
                }
                return false;
            }
        }

        //Pobieka wiersze po ID z bazy
        public static dtVS_FormFields[] DB_GetByFormID(string _FormID, string _Filtr)
        {
            // Fetches the definitions of one form through VS_FormFields_GetByFormID, passing the
            // _Filtr text to the procedure as @Filtr.
            SqlParameter[] pp = new SqlParameter[]{
                new SqlParameter("@FormID", _FormID),
                new SqlParameter("@Filtr", _Filtr)
					};

            return (dtVS_FormFields[])DataReader.MSSQL_DB_Get(typeof(dtVS_FormFields), "VS_FormFields_GetByFormID", pp);
        }
        public static dtVS_FormFields[] DB_GetByFormIDToUse(string _FormID, string _UserID)
        {
            // Fetches one form's definitions for a given user through
            // VS_FormFields_GetByFormIDToUse.
            SqlParameter[] pp = new SqlParameter[]{
                new SqlParameter("@FormID", _FormID),
                new SqlParameter("@UserID", _UserID)
					};

            return (dtVS_FormFields[])DataReader.MSSQL_DB_Get(typeof(dtVS_FormFields), "VS_FormFields_GetByFormIDToUse", pp);
        }

        public static string DB_GetRightsByFormID(string _FormID, string _UserID, string _LangID, string _AppCode)
        {
            // Joins the first column of every returned row with commas, for example rows "A" and
            // "B" give "A,B". A DBNull cell contributes "", as in "A,,B", and an empty table gives
            // "".
            String rstr = "";
            DataTable dt = DataReader.MSSQL_DBDT_Get("VS_FormFields_GetRightsByFormID", new SqlParameter("@FormID", _FormID), new SqlParameter("@UserID", _UserID), new SqlParameter("@LangID", _LangID), new SqlParameter("@AppCode", _AppCode));
            int i = 0;

            foreach (DataRow item in dt.Rows)
            {
                rstr += (i > 0 ? "," : "") + item[0].ToString();
                i++;

            }

            // A result that, trimmed and in lower case, is exactly "select" is replaced by "", so
            // callers never get that word back on its own.
            if (rstr.ToLower().Trim()=="select")
	        {
            rstr = "";   
	        }

            return rstr;
        }

        public static void DB_MoveTop(string _FieldID, string _FormID)
        {
            // The move methods each send the FieldID and FormID pair to a procedure of their own
            // and return nothing.
            DataReader.MSSQL_DB_Update("VS_FormFields_MoveTop", new SqlParameter("@FieldID", _FieldID), new SqlParameter("@FormID", _FormID));
        }

        public static void DB_MoveBottom(string _FieldID, string _FormID)
        {
            DataReader.MSSQL_DB_Update("VS_FormFields_MoveBottom", new SqlParameter("@FieldID", _FieldID), new SqlParameter("@FormID", _FormID));
        }
        public static void DB_MoveLeft(string _FieldID, string _FormID)
        {
            DataReader.MSSQL_DB_Update("VS_FormFields_MoveLeft", new SqlParameter("@FieldID", _FieldID), new SqlParameter("@FormID", _FormID));
        }
        public static void DB_MoveRight(string _FieldID, string _FormID)
        {
            DataReader.MSSQL_DB_Update("VS_FormFields_MoveRight", new SqlParameter("@FieldID", _FieldID), new SqlParameter("@FormID", _FormID));
        }

        public static void DB_NoUsed(string _FieldID, string _FormID)
        {
            // Sends the key pair to VS_FormFields_NoUsed. The call ignores the returned parameter
            // collection.
            DataReader.MSSQL_DB_Update("VS_FormFields_NoUsed", new SqlParameter("@FieldID", _FieldID), new SqlParameter("@FormID", _FormID));
        }

        public static void DB_NoVisible(string _FieldID, string _FormID)
        {
            // Sends the key pair to VS_FormFields_NoVisible and discards the result.
            DataReader.MSSQL_DB_Update("VS_FormFields_NoVisible", new SqlParameter("@FieldID", _FieldID), new SqlParameter("@FormID", _FormID));
        }

        public static void DB_GridColIndexTop(string _FieldID, string _FormID)
        {
            // The grid column index methods send the key pair to their own procedures and ignore
            // the result.
            DataReader.MSSQL_DB_Update("VS_FormFields_GridColIndexTop", new SqlParameter("@FieldID", _FieldID), new SqlParameter("@FormID", _FormID));
        }
        public static void DB_GridColIndexBottom(string _FieldID, string _FormID)
        {
            DataReader.MSSQL_DB_Update("VS_FormFields_GridColIndexBottom", new SqlParameter("@FieldID", _FieldID), new SqlParameter("@FormID", _FormID));
        }

        public static void DB_GridColIndexShowHide(string _FieldID, string _FormID)
        {
            // Sends the key pair to VS_FormFields_GridColIndexShowHide; the procedure handles the
            // change.
            DataReader.MSSQL_DB_Update("VS_FormFields_GridColIndexShowHide", new SqlParameter("@FieldID", _FieldID), new SqlParameter("@FormID", _FormID));
        }

        public static dtVS_FormFields[] DB_GetByFormIDGridInd(string _FormID, string _Filtr, string _Sort)
        {
            // Fetches one form's definitions with both filter text and a sort column, passed as
            // @Filtr and @SortCol.
            SqlParameter[] pp = new SqlParameter[]{
                new SqlParameter("@FormID", _FormID),
                new SqlParameter("@Filtr", _Filtr),
                new SqlParameter("@SortCol", _Sort)
					};

            return (dtVS_FormFields[])DataReader.MSSQL_DB_Get(typeof(dtVS_FormFields), "VS_FormFields_GetByFormIDGridInd", pp);
        }

        public static dtVS_FormFields[] DB_GetByFormIDVisibleColumns(string _FormID)
        {
            // Fetches one form's definitions through VS_FormFields_GetByFormIDVisibleColumns with
            // only @FormID.
            SqlParameter[] pp = new SqlParameter[]{
                new SqlParameter("@FormID", _FormID)
					};

            return (dtVS_FormFields[])DataReader.MSSQL_DB_Get(typeof(dtVS_FormFields), "VS_FormFields_GetByFormIDVisibleColumns", pp);
        }
        public string Options_GetFormID()
        {
            // Null or empty ControlSource returns "" before any split.
            if (String.IsNullOrEmpty(F_ControlSource))
            {
                return "";
            }
            // The second semicolon piece is the result. For example, "X;FORM1;QSC=a" gives
            // "FORM1", and text with no semicolon gives "".
            String[] param = F_ControlSource.Split(new char[] { ';' });
            if (F_ControlSource.Length > 0)
            {
                if (param.Length > 1)
                {
                    return param[1];
                }
                else
                {
                    return "";
                }
            }
            else
            {
                return "";
            }

        }

        public string Options_QSC
        {
            get
            {
                // Null or empty ControlSource gives "".
                if (String.IsNullOrEmpty(F_ControlSource))
                {
                    return "";
                }

                String[] param = F_ControlSource.Split(new char[] { ';' });

                // Requires at least three pieces, a third piece longer than four characters, and
                // "QSC=" somewhere in the text. "QSC=" need not be in the third piece, since
                // IndexOf scans the whole string.
                if (F_ControlSource.Length > 0 && param.Length > 2 && param[2].Length > 4 && F_ControlSource.IndexOf("QSC=") > -1)
                {
                    // Takes everything after the first "QSC=" and trims trailing semicolons. For
                    // example, "X;FORM1;QSC=id=5;" has "QSC=" at index 8, Substring(12) gives
                    // "id=5;", and TrimEnd leaves "id=5".
                    return F_ControlSource.Substring(F_ControlSource.IndexOf("QSC=") + 4).TrimEnd(new char[] { ';' });
                }

                return "";
            }
        }

        public string Options_GetCascadeForms()
        {
            // Drops the first three characters. For example, "XYZF1;F2" gives "F1;F2", while a
            // ControlSource shorter than three characters throws ArgumentOutOfRangeException and a
            // null one throws NullReferenceException.
            String result = F_ControlSource.Substring(3);
            return result;
        }

        public sCommand[] Options_GetCommands()
        {
            // The command syntax is parsed by Shareds.ParseCommands; this only supplies
            // F_ControlSource.
            return Shareds.ParseCommands(F_ControlSource);
        }


        public static dtVS_FormFields[] DB_GetByFormIDSortedByFieldID(string _FormID)
        {

            // Fetches one form's definitions through VS_FormFields_GetByFormIDSortedByFieldID.
            SqlParameter[] pp = { new SqlParameter("@FormID", _FormID) };

            return (dtVS_FormFields[])DataReader.MSSQL_DB_Get(typeof(dtVS_FormFields), "VS_FormFields_GetByFormIDSortedByFieldID", pp);

        }
        public static dtVS_FormFields[] DB_GetByFormIDSort(string _FormID, string _SortBy, string _Filtr)
        {
            // Like DB_GetByFormIDGridInd, this sends form, sort column and filter, here to
            // VS_FormFields_GetByFormIDSort.
            SqlParameter[] pp = new SqlParameter[]{
					
							new SqlParameter("@FormID", _FormID),
							
							new SqlParameter("@SortCol", _SortBy),
							
							new SqlParameter("@Filtr", _Filtr)

						};

            return (dtVS_FormFields[])DataReader.MSSQL_DB_Get(typeof(dtVS_FormFields), "VS_FormFields_GetByFormIDSort", pp);

        }
        public static dtVS_FormFields[] DB_GetByFormIDToRights(string _FormID, string _LangID)
        {
            // Fetches one form's definitions for a language through
            // VS_FormFields_GetByFormIDToRights.
            SqlParameter[] pp = new SqlParameter[]{
							new SqlParameter("@FormID", _FormID),
							new SqlParameter("@LangID", _LangID)
						};

            return (dtVS_FormFields[])DataReader.MSSQL_DB_Get(typeof(dtVS_FormFields), "VS_FormFields_GetByFormIDToRights", pp);

        }
        public static dtVS_FormFields[] DB_GetByFormIDToSet(string _FormID)
        {
            // Fetches one form's definitions through VS_FormFields_GetByFormIDToSet with only
            // @FormID.
            SqlParameter[] pp = new SqlParameter[]{
							new SqlParameter("@FormID", _FormID)
						};

            return (dtVS_FormFields[])DataReader.MSSQL_DB_Get(typeof(dtVS_FormFields), "VS_FormFields_GetByFormIDToSet", pp);

        }
        //Pobieka wiersze po ID z bazy
        public static string DB_GetACSql(string _FormID, string _FieldID)
        {
            // Reads ACSql for one field through an output parameter instead of loading the whole
            // row.
            SqlParameter p_ACSql = new SqlParameter();

            p_ACSql.ParameterName = "@ACSql";

            p_ACSql.Value = "";

            // InputOutput with a starting value of "" lets the procedure overwrite @ACSql, and the
            // value is read back after the call.
            p_ACSql.Direction = ParameterDirection.InputOutput;

            p_ACSql.DbType = DbType.String;

            // Size 4000 sets how much text the output parameter can carry back from the procedure.
            p_ACSql.Size = 4000;


            SqlParameter[] pp = {p_ACSql,

							new SqlParameter("@FieldID", _FieldID),
							
							new SqlParameter("@FormID", _FormID)

						};

            SqlParameterCollection pCollection = DataReader.MSSQL_DB_Update("VS_FormFields_GetACSql", pp);

            // The (String) cast needs a string back. A DBNull value would make the cast throw
            // InvalidCastException.
            return (String)pCollection["@ACSql"].Value;

        }

        public static dtVS_FormFields[] DB_GetFieldNameToCustOrder(string _FormID)
        {

            // Fetches one form's definitions through VS_FormFields_GetFieldNameToCustOrder.
            SqlParameter[] pp = { new SqlParameter("@FormID", _FormID) };

            return (dtVS_FormFields[])DataReader.MSSQL_DB_Get(typeof(dtVS_FormFields), "VS_FormFields_GetFieldNameToCustOrder", pp);

        }

        public static void DB_CopyControl(String _FieldID, String _FormID, String _NewControlID, String _NewFormID)
        {
            // Sends the source key pair and the new control and form IDs to
            // VS_FormFields_CopyControl, which performs the copy.
            SqlParameter[] pp = {
							new SqlParameter("@FieldID", _FieldID),
							new SqlParameter("@FormID", _FormID),
							new SqlParameter("@NewControlID", _NewControlID),
							new SqlParameter("@NewFormID", _NewFormID)
						};

            DataReader.MSSQL_DB_Update("VS_FormFields_CopyControl", pp);

        }
        public static dtVS_FormFields[] DB_GetByFormIDToDefFilter(string _FormID)
        {

            // Fetches one form's definitions through VS_FormFields_GetByFormIDToDefFilter.
            SqlParameter[] pp = { new SqlParameter("@FormID", _FormID) };

            return (dtVS_FormFields[])DataReader.MSSQL_DB_Get(typeof(dtVS_FormFields), "VS_FormFields_GetByFormIDToDefFilter", pp);

        }

        public bool F_JSRegControl
        {
            get
            {
                // Public access to pF_b2, the same value the private F_b2 exposes and that
                // DB_Update sends as @b2.
                return this.pF_b2;
            }
            set
            {
                this.pF_b2 = value;
            }
        }

        public bool F_TooltipHelpOn
        {
            get
            {
                // Another name for pF_b3, shared with F_b3 and saved as @b3.
                return this.pF_b3;
            }
            set
            {
                this.pF_b3 = value;
            }
        }

        public string F_TooltipHelp
        {
            get
            {
                // Another name for pF_p6, shared with F_p6 and saved as @p6.
                return this.pF_p6;
            }
            set
            {
                this.pF_p6 = value;
            }
        }

        public bool F_CustomLoadValue
        {
            get
            {
                // Another name for pF_b4, shared with F_b4 and saved as @b4.
                return this.pF_b4;
            }
            set
            {
                this.pF_b4 = value;
            }
        }

        public void DB_RefreshFromDB()
        {
            // Re-reads this definition by its key pair, but copies back only F_GridColWidth. When
            // no row is found the result is null and this object is left unchanged.
            dtVS_FormFields f = (dtVS_FormFields)DataReader.MSSQL_DB_GetRow(typeof(dtVS_FormFields), "VS_FormFields_GetByID", new SqlParameter("@FieldID", F_FieldID), new SqlParameter("@FormID", F_FormID));
            //assign only some vars
            if(f!=null)
                F_GridColWidth = f.F_GridColWidth;
        
        }

        public void DB_UpdateDesign(string _UserID)
        {


            // Saves only layout data. FieldID and FormID are InputOutput, as in DB_Update, but
            // their returned values are not read back here.
            SqlParameter p_FieldID = new SqlParameter();

            p_FieldID.ParameterName = "@FieldID";

            p_FieldID.Value = F_FieldID;

            p_FieldID.Direction = ParameterDirection.InputOutput;

            p_FieldID.DbType = DbType.String;

            p_FieldID.Size = 50;


            SqlParameter p_FormID = new SqlParameter();

            p_FormID.ParameterName = "@FormID";

            p_FormID.Value = F_FormID;

            p_FormID.Direction = ParameterDirection.InputOutput;

            p_FormID.DbType = DbType.String;

            p_FormID.Size = 50;


            // Zone and order come from F_ZoneID and F_ControlOrder, so they are the PanelGroup and
            // TextRows storage. A null zone becomes DBNull, and the user ID is passed as it
            // arrives.
            SqlParameter[] pp = {
						p_FieldID, 
						p_FormID, 
						
						new SqlParameter("@Caption", F_Caption!= null? (object)F_Caption :DBNull.Value),
						
						new SqlParameter("@NoColumn", F_NoColumn),
						
						new SqlParameter("@NoRow", F_NoRow),
						
						new SqlParameter("@NoColspan", F_NoColspan),
						
						new SqlParameter("@ZoneID", F_ZoneID!= null? (object)F_ZoneID :DBNull.Value),
						
						new SqlParameter("@ControlOrder", F_ControlOrder),
                        new SqlParameter("@UserID", _UserID)
						};

            // The returned parameter collection is not used, so this object keeps its current
            // values whatever the procedure does.
            DataReader.MSSQL_DB_Update("VS_FormFields_UpdateDesign", pp);

        }

        /// <summary>
        /// F_ControlType_ matches stored text to these member names, so renaming a member makes
        /// rows that hold the old name throw when parsed. IsButton and the getValidator switch also
        /// name members directly.
        /// </summary>
        public enum eControlType
        {

            TXT, MTX, TME, HTX, WRD, HTM, PUP, PU2, NTX, DTX, DTS, DTJ, DDL, DDD, D2L, D2D, DDC, BTH, BTR, BTC, BTM, BTN, B2R, IMH, IMR, IMC, IMM, IMN, BTI, BFI, IMI, IFI, IMF, IML, BTF, BTL, BFF, BFL, IFF, IFL, LBL, LBT, LBC, CHK, CHL, FIG, FIB, FI2, FI3, FIC, FIM, RPR, RP2, CHA, COR, IMG, TRE,

            GRD

        }

    }

}
