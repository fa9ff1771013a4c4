/*
 * Maps one row of the VS_Forms table to an object and wraps the stored procedures that read, save,
 * search, copy, generate and rename form records. The DataRow constructor reads the row column by
 * column into private backing fields, and leaves a field at its type default whenever the cell is
 * DBNull. The public F_ properties expose those fields one to one, and a handful of extra
 * properties give the generic p and b slots, and some flags, second names. DB_Update sends the
 * property values as parameters of VS_Forms_Update and builds a fresh instance from the arguments
 * plus the form ID that the procedure hands back. The other static methods pass a form key, group,
 * user or language to a named procedure through DataReader and return instances, a joined string
 * or nothing.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using Bramero.Tools.Client;
using Bramero.Base.BaseClass;
using Bramero.Base.Data;
using Bramero.Vision.Lib.Data.TableFunctions;

namespace Bramero.Vision.Lib.Data
{
	/// <summary>
	/// C#, service class for table 'VS_Forms'
	/// </summary>
	[Serializable()]
	public sealed class dtVS_Forms
	{

		#region Table Column Name (Fields) Constants

		/// <summary>
		/// Closed set of form kinds whose member names are the text kept in the ObjType column.
		/// __ObjType converts between that stored text and this enum, so the names must match the
		/// stored values exactly, since Enum.Parse is case sensitive by default. The explicit
		/// numbers matter as well, because Enum.Parse also accepts a numeric string and maps it
		/// through these values.
		/// </summary>
		public enum eFormType : int
		{
			/// <summary>
			/// Renumbering these members changes what a numeric ObjType string parses to. With the
			/// values shown, "0" yields LST and "9" yields SCH. A name such as "DTL" parses to 2
			/// wherever it sits in the list.
			/// </summary>
			LST = 0,
			MST = 1,
			DTL = 2,
			TRE = 3,
			DTE = 4,
			PUP = 5,
			PUC = 6,
			MIX = 7,
			CAL = 8,
			SCH = 9
		}

		/// <summary>
		/// Table Field Constant of 'FormID'
		/// </summary>
		public const string FName_FormID = "FormID";

		/// <summary>
		/// Table Field Constant of 'QueryStringGridFieldID'
		/// </summary>
		public const string FName_QueryStringGridFieldID = "QueryStringGridFieldID";

		/// <summary>
		/// Table Field Constant of 'QueryStringFieldID'
		/// </summary>
		public const string FName_QueryStringFieldID = "QueryStringFieldID";

		/// <summary>
		/// Table Field Constant of 'QueryStringFieldUserID'
		/// </summary>
		public const string FName_QueryStringFieldUserID = "QueryStringFieldUserID";

		/// <summary>
		/// Table Field Constant of 'Title'
		/// </summary>
		public const string FName_Title = "Title";

		/// <summary>
		/// Table Field Constant of 'SQLSelect'
		/// </summary>
		public const string FName_SQLSelect = "SQLSelect";

		/// <summary>
		/// Table Field Constant of 'SQLGridSelect'
		/// </summary>
		public const string FName_SQLGridSelect = "SQLGridSelect";

		/// <summary>
		/// Table Field Constant of 'SQLUpdate'
		/// </summary>
		public const string FName_SQLUpdate = "SQLUpdate";

		/// <summary>
		/// Table Field Constant of 'SQLDelete'
		/// </summary>
		public const string FName_SQLDelete = "SQLDelete";

		/// <summary>
		/// Table Field Constant of 'IsVirtualTable'
		/// </summary>
		public const string FName_IsVirtualTable = "IsVirtualTable";

		/// <summary>
		/// Table Field Constant of 'InDebug'
		/// </summary>
		public const string FName_InDebug = "InDebug";

		/// <summary>
		/// Table Field Constant of 'ShowSaveButton'
		/// </summary>
		public const string FName_ShowSaveButton = "ShowSaveButton";

		/// <summary>
		/// Table Field Constant of 'ShowDeleteButton'
		/// </summary>
		public const string FName_ShowDeleteButton = "ShowDeleteButton";

		/// <summary>
		/// Table Field Constant of 'ShowNewButton'
		/// </summary>
		public const string FName_ShowNewButton = "ShowNewButton";

		/// <summary>
		/// Table Field Constant of 'PopupReturn'
		/// </summary>
		public const string FName_PopupReturn = "PopupReturn";

		/// <summary>
		/// Table Field Constant of 'GridHeight'
		/// </summary>
		public const string FName_GridHeight = "GridHeight";

		/// <summary>
		/// Table Field Constant of 'GridWidth'
		/// </summary>
		public const string FName_GridWidth = "GridWidth";

		/// <summary>
		/// Table Field Constant of 'EditAreaWidth'
		/// </summary>
		public const string FName_EditAreaWidth = "EditAreaWidth";

		/// <summary>
		/// Table Field Constant of 'EditAreaHeight'
		/// </summary>
		public const string FName_EditAreaHeight = "EditAreaHeight";

		/// <summary>
		/// Table Field Constant of 'GridHeaderHeight'
		/// </summary>
		public const string FName_GridHeaderHeight = "GridHeaderHeight";

		/// <summary>
		/// Table Field Constant of 'ShowGrid'
		/// </summary>
		public const string FName_ShowGrid = "ShowGrid";

		/// <summary>
		/// Table Field Constant of 'ShowTree'
		/// </summary>
		public const string FName_ShowTree = "ShowTree";

		/// <summary>
		/// Table Field Constant of 'GTAutoSize'
		/// </summary>
		public const string FName_GTAutoSize = "GTAutoSize";

		/// <summary>
		/// Table Field Constant of 'TableName'
		/// </summary>
		public const string FName_TableName = "TableName";

		/// <summary>
		/// Table Field Constant of 'TablePrefix'
		/// </summary>
		public const string FName_TablePrefix = "TablePrefix";

		/// <summary>
		/// Table Field Constant of 'SQLTreeSelect'
		/// </summary>
		public const string FName_SQLTreeSelect = "SQLTreeSelect";

		/// <summary>
		/// Table Field Constant of 'AllowExcelExport'
		/// </summary>
		public const string FName_AllowExcelExport = "AllowExcelExport";

		/// <summary>
		/// Table Field Constant of 'ButtonTextNew'
		/// </summary>
		public const string FName_ButtonTextNew = "ButtonTextNew";

		/// <summary>
		/// Table Field Constant of 'ButtonTextDelete'
		/// </summary>
		public const string FName_ButtonTextDelete = "ButtonTextDelete";

		/// <summary>
		/// Table Field Constant of 'ButtonTextSave'
		/// </summary>
		public const string FName_ButtonTextSave = "ButtonTextSave";

		/// <summary>
		/// Table Field Constant of 'FieldTreeDescription'
		/// </summary>
		public const string FName_FieldTreeDescription = "FieldTreeDescription";

		/// <summary>
		/// Table Field Constant of 'FieldTreeID'
		/// </summary>
		public const string FName_FieldTreeID = "FieldTreeID";

		/// <summary>
		/// Table Field Constant of 'FieldTreeParentID'
		/// </summary>
		public const string FName_FieldTreeParentID = "FieldTreeParentID";

		/// <summary>
		/// Table Field Constant of 'FormDescription'
		/// </summary>
		public const string FName_FormDescription = "FormDescription";

		/// <summary>
		/// Table Field Constant of 'NoOverrideDefaulByLink'
		/// </summary>
		public const string FName_NoOverrideDefaulByLink = "NoOverrideDefaulByLink";

		/// <summary>
		/// Table Field Constant of 'PreLoadDefault'
		/// </summary>
		public const string FName_PreLoadDefault = "PreLoadDefault";

		/// <summary>
		/// Table Field Constant of 'AdminWhere'
		/// </summary>
		public const string FName_AdminWhere = "AdminWhere";

		/// <summary>
		/// Table Field Constant of 'UserWhere'
		/// </summary>
		public const string FName_UserWhere = "UserWhere";

		/// <summary>
		/// Table Field Constant of 'PageSize'
		/// </summary>
		public const string FName_PageSize = "PageSize";

		/// <summary>
		/// Table Field Constant of 'AllowSorting'
		/// </summary>
		public const string FName_AllowSorting = "AllowSorting";

		/// <summary>
		/// Table Field Constant of 'AllowPagging'
		/// </summary>
		public const string FName_AllowPagging = "AllowPagging";

		/// <summary>
		/// Table Field Constant of 'ShowFilter'
		/// </summary>
		public const string FName_ShowFilter = "ShowFilter";

		/// <summary>
		/// Table Field Constant of 'AddWhere'
		/// </summary>
		public const string FName_AddWhere = "AddWhere";

		/// <summary>
		/// Table Field Constant of 'RegisterVariable'
		/// </summary>
		public const string FName_RegisterVariable = "RegisterVariable";

		/// <summary>
		/// Table Field Constant of 'UpdateObject'
		/// </summary>
		public const string FName_UpdateObject = "UpdateObject";

		/// <summary>
		/// Table Field Constant of 'UserID'
		/// </summary>
		public const string FName_UserID = "UserID";

		/// <summary>
		/// Table Field Constant of 'LangID'
		/// </summary>
		public const string FName_LangID = "LangID";

		/// <summary>
		/// Table Field Constant of 'ShowDataSpy'
		/// </summary>
		public const string FName_ShowDataSpy = "ShowDataSpy";

		/// <summary>
		/// Table Field Constant of 'AltSavePrompt'
		/// </summary>
		public const string FName_AltSavePrompt = "AltSavePrompt";

		/// <summary>
		/// Table Field Constant of 'AltRequirePrompt'
		/// </summary>
		public const string FName_AltRequirePrompt = "AltRequirePrompt";

		/// <summary>
		/// Table Field Constant of 'AltRecCountPrompt'
		/// </summary>
		public const string FName_AltRecCountPrompt = "AltRecCountPrompt";

		/// <summary>
		/// Table Field Constant of 'DisableSGWhere'
		/// </summary>
		public const string FName_DisableSGWhere = "DisableSGWhere";

		/// <summary>
		/// Table Field Constant of 'DisableSOWhere'
		/// </summary>
		public const string FName_DisableSOWhere = "DisableSOWhere";

		/// <summary>
		/// Table Field Constant of 'ObjType'
		/// </summary>
		public const string FName_ObjType = "ObjType";

		/// <summary>
		/// Table Field Constant of 'ShowTLine'
		/// </summary>
		public const string FName_ShowTLine = "ShowTLine";

		/// <summary>
		/// Table Field Constant of 'TLGroupWidth'
		/// </summary>
		public const string FName_TLGroupWidth = "TLGroupWidth";

		/// <summary>
		/// Table Field Constant of 'RowHeight'
		/// </summary>
		public const string FName_RowHeight = "RowHeight";

		/// <summary>
		/// Table Field Constant of 'RemHTMLTag'
		/// </summary>
		public const string FName_RemHTMLTag = "RemHTMLTag";

		/// <summary>
		/// Table Field Constant of 'MultiSelect'
		/// </summary>
		public const string FName_MultiSelect = "MultiSelect";

		/// <summary>
		/// Table Field Constant of 'AddNewIfEmpty'
		/// </summary>
		public const string FName_AddNewIfEmpty = "AddNewIfEmpty";

		/// <summary>
		/// Table Field Constant of 'StartupCmd'
		/// </summary>
		public const string FName_StartupCmd = "StartupCmd";

		/// <summary>
		/// Table Field Constant of 'NoSOAW'
		/// </summary>
		public const string FName_NoSOAW = "NoSOAW";

		/// <summary>
		/// Table Field Constant of 'NoSSAW'
		/// </summary>
		public const string FName_NoSSAW = "NoSSAW";

		/// <summary>
		/// Table Field Constant of 'AllowQuickFilter'
		/// </summary>
		public const string FName_AllowQuickFilter = "AllowQuickFilter";

		/// <summary>
		/// Table Field Constant of 'TreeWidth'
		/// </summary>
		public const string FName_TreeWidth = "TreeWidth";

		/// <summary>
		/// Table Field Constant of 'TreeHeight'
		/// </summary>
		public const string FName_TreeHeight = "TreeHeight";

		/// <summary>
		/// Table Field Constant of 'CustOrder'
		/// </summary>
		public const string FName_CustOrder = "CustOrder";

		/// <summary>
		/// Table Field Constant of 'TreeNullValue'
		/// </summary>
		public const string FName_TreeNullValue = "TreeNullValue";

		/// <summary>
		/// Table Field Constant of 'LGT'
		/// </summary>
		public const string FName_LGT = "LGT";

		/// <summary>
		/// Table Field Constant of 'pHeight'
		/// </summary>
		public const string FName_pHeight = "pHeight";

		/// <summary>
		/// Table Field Constant of 'pWidth'
		/// </summary>
		public const string FName_pWidth = "pWidth";

		/// <summary>
		/// Table Field Constant of 'Child'
		/// </summary>
		public const string FName_Child = "Child";

		/// <summary>
		/// Table Field Constant of 'DBTab'
		/// </summary>
		public const string FName_DBTab = "DBTab";

		/// <summary>
		/// Table Field Constant of 'ShowHelp'
		/// </summary>
		public const string FName_ShowHelp = "ShowHelp";

		/// <summary>
		/// Table Field Constant of 'QSVariable'
		/// </summary>
		public const string FName_QSVariable = "QSVariable";

		/// <summary>
		/// Table Field Constant of 'HideErr'
		/// </summary>
		public const string FName_HideErr = "HideErr";

		/// <summary>
		/// Table Field Constant of 'SectionName'
		/// </summary>
		public const string FName_SectionName = "SectionName";

		/// <summary>
		/// Table Field Constant of 'GroupID'
		/// </summary>
		public const string FName_GroupID = "GroupID";

		/// <summary>
		/// Table Field Constant of 'AutoPageOff'
		/// </summary>
		public const string FName_AutoPageOff = "AutoPageOff";

		/// <summary>
		/// Table Field Constant of 'p1'
		/// </summary>
		public const string FName_p1 = "p1";

		/// <summary>
		/// Table Field Constant of 'p2'
		/// </summary>
		public const string FName_p2 = "p2";

		/// <summary>
		/// Table Field Constant of 'b1'
		/// </summary>
		public const string FName_b1 = "b1";

		/// <summary>
		/// Table Field Constant of 'b2'
		/// </summary>
		public const string FName_b2 = "b2";

		/// <summary>
		/// Table Field Constant of 'ToTrans'
		/// </summary>
		public const string FName_ToTrans = "ToTrans";

		/// <summary>
		/// Table Field Constant of 'HideTitle'
		/// </summary>
		public const string FName_HideTitle = "HideTitle";

		/// <summary>
		/// Table Field Constant of 'DefFField'
		/// </summary>
		public const string FName_DefFField = "DefFField";

		/// <summary>
		/// Table Field Constant of 'DynamicTitle'
		/// </summary>
		public const string FName_DynamicTitle = "DynamicTitle";

		/// <summary>
		/// Table Field Constant of 'AllowEditGrid'
		/// </summary>
		public const string FName_AllowEditGrid = "AllowEditGrid";

		/// <summary>
		/// Table Field Constant of 'EditDataspy'
		/// </summary>
		public const string FName_EditDataspy = "EditDataspy";

		/// <summary>
		/// Table Field Constant of 'Customize'
		/// </summary>
		public const string FName_Customize = "Customize";

		/// <summary>
		/// Table Field Constant of 'CondFormatGrid'
		/// </summary>
		public const string FName_CondFormatGrid = "CondFormatGrid";

		/// <summary>
		/// Table Field Constant of 'TryCatchSQL'
		/// </summary>
		public const string FName_TryCatchSQL = "TryCatchSQL";

		/// <summary>
		/// Table Field Constant of 'EnableSystemTran'
		/// </summary>
		public const string FName_EnableSystemTran = "EnableSystemTran";

		/// <summary>
		/// Table Field Constant of 'NoLoadList'
		/// </summary>
		public const string FName_NoLoadList = "NoLoadList";

		/// <summary>
		/// Table Field Constant of 'ShowDayPilot'
		/// </summary>
		public const string FName_ShowDayPilot = "ShowDayPilot";

		/// <summary>
		/// Table Field Constant of 'NoReset'
		/// </summary>
		public const string FName_NoReset = "NoReset";

		/// <summary>
		/// Table Field Constant of 'DayPilotWidth'
		/// </summary>
		public const string FName_DayPilotWidth = "DayPilotWidth";

		/// <summary>
		/// Table Field Constant of 'DayPilotHeight'
		/// </summary>
		public const string FName_DayPilotHeight = "DayPilotHeight";

		/// <summary>
		/// Table Field Constant of 'SQLTLine'
		/// </summary>
		public const string FName_SQLTLine = "SQLTLine";

		/// <summary>
		/// Table Field Constant of 'TLinePostback'
		/// </summary>
		public const string FName_TLinePostback = "TLinePostback";

		/// <summary>
		/// Table Field Constant of 'AllowChangePK'
		/// </summary>
		public const string FName_AllowChangePK = "AllowChangePK";

		/// <summary>
		/// Table Field Constant of 'AllowNoLogin'
		/// </summary>
		public const string FName_AllowNoLogin = "AllowNoLogin";

		/// <summary>
		/// Table Field Constant of 'FilterOnChange'
		/// </summary>
		public const string FName_FilterOnChange = "FilterOnChange";

		/// <summary>
		/// Table Field Constant of 'FieldTreeTooltipID'
		/// </summary>
		public const string FName_FieldTreeTooltipID = "FieldTreeTooltipID";

		/// <summary>
		/// Table Field Constant of 'CurrentFilterCond'
		/// </summary>
		public const string FName_CurrentFilterCond = "CurrentFilterCond";

		/// <summary>
		/// Table Field Constant of 'p3'
		/// </summary>
		public const string FName_p3 = "p3";

		/// <summary>
		/// Table Field Constant of 'p4'
		/// </summary>
		public const string FName_p4 = "p4";

		/// <summary>
		/// Table Field Constant of 'b3'
		/// </summary>
		public const string FName_b3 = "b3";

		/// <summary>
		/// Table Field Constant of 'b4'
		/// </summary>
		public const string FName_b4 = "b4";

		/// <summary>
		/// Table Field Constant of 'ConfirmChanges'
		/// </summary>
		public const string FName_ConfirmChanges = "ConfirmChanges";

		/// <summary>
		/// Table Field Constant of 'WorkflowID'
		/// </summary>
		public const string FName_WorkflowID = "WorkflowID";

		/// <summary>
		/// Table Field Constant of 'Readonly'
		/// </summary>
		public const string FName_Readonly = "Readonly";

		/// <summary>
		/// Table Field Constant of '_UserID'
		/// </summary>
		public const string FName__UserID = "_UserID";

		/// <summary>
		/// Table Field Constant of 'ShowAudit'
		/// </summary>
		public const string FName_ShowAudit = "ShowAudit";

		/// <summary>
		/// Table Field Constant of 'AdvOptions'
		/// </summary>
		public const string FName_AdvOptions = "AdvOptions";

		/// <summary>
		/// Table Field Constant of 'FormVersion'
		/// </summary>
		public const string FName_FormVersion = "FormVersion";

		/// <summary>
		/// Table Field Constant of 'IsLocked'
		/// </summary>
		public const string FName_IsLocked = "IsLocked";

		/// <summary>
		/// Table Field Constant of 'LockedBy'
		/// </summary>
		public const string FName_LockedBy = "LockedBy";

		/// <summary>
		/// Table Field Constant of 'LockedDate'
		/// </summary>
		public const string FName_LockedDate = "LockedDate";

		/// <summary>
		/// Table Field Constant of 'DocReadyBlock'
		/// </summary>
		public const string FName_DocReadyBlock = "DocReadyBlock";

		/// <summary>
		/// Table Field Constant of 'GridWidthMin'
		/// </summary>
		public const string FName_GridWidthMin = "GridWidthMin";

		/// <summary>
		/// Table Field Constant of 'GridHeightMin'
		/// </summary>
		public const string FName_GridHeightMin = "GridHeightMin";

		/// <summary>
		/// Table Field Constant of 'FormWidthMin'
		/// </summary>
		public const string FName_FormWidthMin = "FormWidthMin";

		/// <summary>
		/// Table Field Constant of 'FormHeightMin'
		/// </summary>
		public const string FName_FormHeightMin = "FormHeightMin";

		/// <summary>
		/// Table Field Constant of 'IsAdminForm'
		/// </summary>
		public const string FName_IsAdminForm = "IsAdminForm";
		
		/// <summary>
		/// Table Field Constant of 'PostbackSQL'
		/// </summary>
		public const string FName_PostbackSQL = "PostbackSQL";
		
		/// <summary>
		/// Table Field Constant of 'PivotForm'
		/// </summary>
		public const string FName_PivotForm = "PivotForm";

		/// <summary>
		/// Table Field Constant of 'PivotSQL'
		/// </summary>
		public const string FName_PivotSQL = "PivotSQL";

		/// <summary>
		/// Table Field Constant of 'PivotGroupField'
		/// </summary>
		public const string FName_PivotGroupField = "PivotGroupField";
		
		/// <summary>
		/// Table Field Constant of 'PivotAgregateFunc'
		/// </summary>
		public const string FName_PivotAgregateFunc = "PivotAgregateFunc";

		/// <summary>
		/// Table Field Constant of 'PivotAgregateField'
		/// </summary>
		public const string FName_PivotAgregateField = "PivotAgregateField";

		/// <summary>
		/// Table Field Constant of 'GridMultiSelect'
		/// </summary>
		public const string FName_GridMultiSelect = "GridMultiSelect";		

		/// <summary>
		/// Table Field Constant of 'GridDblClickCommandsEnabled'
		/// </summary>
		public const string FName_GridDblClickCommandsEnabled = "GridDblClickCommandsEnabled";		

		/// <summary>
		/// Table Field Constant of 'GridDblClickCommands'
		/// </summary>
		public const string FName_GridDblClickCommands = "GridDblClickCommands";

		/// <summary>
		/// Table Field Constant of 'GridClickCommands'
		/// </summary>
		public const string FName_GridClickCommands = "GridClickCommands";

		/// <summary>
		/// Table Field Constant of 'GridClickCommandsEnabled'
		/// </summary>
		public const string FName_GridClickCommandsEnabled = "GridClickCommandsEnabled";

		/// <summary>
		/// Table Field Constant of 'jsDoReady'
		/// </summary>
		public const string FName_jsDoReady = "jsDoReady";

		/// <summary>
		/// Table Field Constant of 'CustomFormValue1'
		/// </summary>
		public const string FName_CustomFormValue1 = "CustomFormValue1";

		/// <summary>
		/// Table Field Constant of 'CustomFormValue2'
		/// </summary>
		public const string FName_CustomFormValue2 = "CustomFormValue2";

		/// <summary>
		/// Table Field Constant of 'CustomFormValue3'
		/// </summary>
		public const string FName_CustomFormValue3 = "CustomFormValue3";

		/// <summary>
		/// Table Field Constant of 'CustomFormValue4'
		/// </summary>
		public const string FName_CustomFormValue4 = "CustomFormValue4";

		/// <summary>
		/// Table Field Constant of 'CustomFormValue5'
		/// </summary>
		public const string FName_CustomFormValue5 = "CustomFormValue5";

		/// <summary>
		/// Table Field Constant of 'SpeedTest'
		/// </summary>
		public const string FName_SpeedTest = "SpeedTest";
		#endregion

		#region Instance Fields
		/// <summary>
		/// Form key. Of all the values DB_Update sends, only this one travels in both directions,
		/// so after a save the returned object's key is the procedure's output rather than
		/// necessarily this field's value.
		/// </summary>
		private string pF_FormID;
		private string pF_QueryStringGridFieldID;
		private string pF_QueryStringFieldID;
		private string pF_QueryStringFieldUserID;
		private string pF_Title;
		/// <summary>
		/// The SQL text fields are held as raw text. The constructor copies them straight from the
		/// row, and DB_Update sends them back unchanged, turning null into DBNull.
		/// </summary>
		private string pF_SQLSelect;
		private string pF_SQLGridSelect;
		private string pF_SQLUpdate;
		private string pF_SQLDelete;
		/// <summary>
		/// Flag fields like this one stay false whenever the row's cell is DBNull. Once loaded, a
		/// NULL bit in the table and an explicit 0 cannot be told apart.
		/// </summary>
		private bool pF_IsVirtualTable;
		private bool pF_InDebug;
		private bool pF_ShowSaveButton;
		private bool pF_ShowDeleteButton;
		private bool pF_ShowNewButton;
		private string pF_PopupReturn;
		/// <summary>
		/// Size fields like this one stay 0 when the cell is DBNull. A 0 here therefore covers both
		/// a stored 0 and a missing value, and DB_Update will send 0 back rather than NULL.
		/// </summary>
		private int pF_GridHeight;
		private int pF_GridWidth;
		private int pF_EditAreaWidth;
		private int pF_EditAreaHeight;
		private int pF_GridHeaderHeight;
		private bool pF_ShowGrid;
		private bool pF_ShowTree;
		private bool pF_GTAutoSize;
		/// <summary>
		/// This is the fallback of GetTableToUpdate. It is used whenever the p1 slot, also named
		/// F_OptTableUpd, is null or empty.
		/// </summary>
		private string pF_TableName;
		private string pF_TablePrefix;
		private string pF_SQLTreeSelect;
		private bool pF_AllowExcelExport;
		private string pF_ButtonTextNew;
		private string pF_ButtonTextDelete;
		private string pF_ButtonTextSave;
		private string pF_FieldTreeDescription;
		private string pF_FieldTreeID;
		private string pF_FieldTreeParentID;
		private string pF_FormDescription;
		private bool pF_NoOverrideDefaulByLink;
		private string pF_PreLoadDefault;
		private string pF_AdminWhere;
		private string pF_UserWhere;
		private int pF_PageSize;
		/// <summary>
		/// Also read and written as __DayPilotChangeView, so the sorting flag and that day-pilot
		/// setting are always the same saved value.
		/// </summary>
		private bool pF_AllowSorting;
		private bool pF_AllowPagging;
		private bool pF_ShowFilter;
		private string pF_AddWhere;
		private string pF_RegisterVariable;
		private string pF_UpdateObject;
		/// <summary>
		/// Separate from pF__UserID. This one maps to the UserID column, which the constructor
		/// requires in the row. pF__UserID maps to _UserID and is read only when that column
		/// exists.
		/// </summary>
		private string pF_UserID;
		private string pF_LangID;
		private bool pF_ShowDataSpy;
		private string pF_AltSavePrompt;
		private string pF_AltRequirePrompt;
		private string pF_AltRecCountPrompt;
		private bool pF_DisableSGWhere;
		private bool pF_DisableSOWhere;
		/// <summary>
		/// Stored as text and turned into eFormType by __ObjType on every read. A null value, or a
		/// name outside the enum, loads without error and only makes that property throw when it is
		/// read.
		/// </summary>
		private string pF_ObjType;
		private bool pF_ShowTLine;
		private int pF_TLGroupWidth;
		private int pF_RowHeight;
		private bool pF_RemHTMLTag;
		private bool pF_MultiSelect;
		private bool pF_AddNewIfEmpty;
		/// <summary>
		/// Command text that the parameterless Options_GetStartupCommands hands to
		/// Shareds.ParseCommands. This class only stores it.
		/// </summary>
		private string pF_StartupCmd;
		private bool pF_NoSOAW;
		private bool pF_NoSSAW;
		private bool pF_AllowQuickFilter;
		private int pF_TreeWidth;
		private int pF_TreeHeight;
		private string pF_CustOrder;
		private string pF_TreeNullValue;
		private bool pF_LGT;
		private int pF_pHeight;
		private int pF_pWidth;
		private string pF_Child;
		private int pF_DBTab;
		private bool pF_ShowHelp;
		private string pF_QSVariable;
		private bool pF_HideErr;
		private string pF_SectionName;
		private string pF_GroupID;
		private bool pF_AutoPageOff;
		/// <summary>
		/// Generic text slot shared with F_OptTableUpd. Writing either name overwrites the other,
		/// and GetTableToUpdate checks this slot before falling back to the table name.
		/// </summary>
		private string pF_p1;
		private string pF_p2;
		private bool pF_b1;
		private bool pF_b2;
		private bool pF_ToTrans;
		private bool pF_HideTitle;
		private string pF_DefFField;
		private bool pF_DynamicTitle;
		/// <summary>
		/// Shared by F_AllowEditGrid and __DayPilotShowNavigator.
		/// </summary>
		private bool pF_AllowEditGrid;
		private bool pF_EditDataspy;
		/// <summary>
		/// Shared by F_Customize and __DayPilotShowConfigure.
		/// </summary>
		private bool pF_Customize;
		private string pF_CondFormatGrid;
		private bool pF_TryCatchSQL;
		private bool pF_EnableSystemTran;
		/// <summary>
		/// Loaded only when the row's table has a NoLoadList column. Without that column it stays
		/// false, just as it does for a NULL cell.
		/// </summary>
		private bool pF_NoLoadList;
		private bool pF_ShowDayPilot;
		private bool pF_NoReset;
		private int pF_DayPilotWidth;
		private int pF_DayPilotHeight;
		private string pF_SQLTLine;
		private bool pF_TLinePostback;
		private bool pF_AllowChangePK;
		private bool pF_AllowNoLogin;
		private string pF_FilterOnChange;
		private string pF_FieldTreeTooltipID;
		/// <summary>
		/// Integer taken from the CurrentFilterCond column. DB_Update and DB_Search send it as it
		/// is, with no DBNull mapping, so an instance that loaded nothing sends 0.
		/// </summary>
		private int pF_CurrentFilterCond;
		private string pF_p3;
		private string pF_p4;
		private bool pF_b3;
		private bool pF_b4;
		private bool pF_ConfirmChanges;
		private string pF_WorkflowID;
		/// <summary>
		/// Backs the property F_ReadOnly, which has a capital O unlike this field and the Readonly
		/// column. It is read only when that column exists in the row's table.
		/// </summary>
		private bool pF_Readonly;
		/// <summary>
		/// Maps to the _UserID column, whose leading underscore is why the constant and property
		/// carry a double underscore. It is filled only when that column is present.
		/// </summary>
		private string pF__UserID;
		private bool pF_ShowAudit;
		/// <summary>
		/// Raw options text that AdvOptionGet hands to Shareds.AdvOptionGet unchanged. Nothing in
		/// this class splits or interprets it.
		/// </summary>
		private string pF_AdvOptions;
		private string pF_FormVersion;
		private bool pF_IsLocked;
		private string pF_LockedBy;
		/// <summary>
		/// Holds DateTime.MinValue when the cell is DBNull or the object was built empty. DB_Update
		/// and DB_Search turn MinValue back into DBNull, because a SqlParameter built from a
		/// DateTime is typed as SQL datetime, which cannot hold year 1.
		/// </summary>
		private DateTime pF_LockedDate;
		private string pF_DocReadyBlock;
		private int pF_GridWidthMin;
		private int pF_GridHeightMin;
		private int pF_FormWidthMin;
		private int pF_FormHeightMin;
		private bool pF_IsAdminForm;
		private string pF_PostbackSQL;
		private bool pF_PivotForm;
		private string pF_PivotSQL;
		private string pF_PivotGroupField;
		private string pF_PivotAgregateFunc;
		private string pF_PivotAgregateField;
		private bool pF_GridMultiSelect;
		private bool pF_GridDblClickCommandsEnabled;
		private string pF_GridDblClickCommands;
		private string pF_GridClickCommands;
		private bool pF_GridClickCommandsEnabled;		
		private string pF_jsDoReady;
		private string pF_CustomFormValue1;
		private string pF_CustomFormValue2;
		private string pF_CustomFormValue3;
		private string pF_CustomFormValue4;
		private string pF_CustomFormValue5;
		private bool pF_SpeedTest;
		/// <summary>
		/// These Custom* values start at -1 in every instance, whether it was built from a row,
		/// built empty, or returned by DB_Update, because field initializers run before any
		/// constructor body. None of them is read from the row or sent to the database.
		/// </summary>
		public int CustomNEWVisible = -1;
		public int CustomNEWReadOnly = -1;
		public int CustomDELETEVisible = -1;
		/// <summary>
		/// Private counterpart of the public fields around it. Outside code reaches it through the
		/// CustomDELETEReadOnly property.
		/// </summary>
		private int pCustomDELETEReadOnly = -1;
		public int CustomSAVEVisible = -1;
		public int CustomSAVEReadOnly = -1;
		public int CustomGridVisible = -1;
		public int CustomTLineVisible = -1;
		public int CustomDPilotVisible = -1;
		public int CustomTreeVisible = -1;
		public int Custom0Visible = -1;
		public int Custom02Visible = -1;
		public int CustomAVisible = -1;
		public int CustomA1Visible = -1;
		public int CustomA2Visible = -1;
		public int CustomA3Visible = -1;
		public int CustomBVisible = -1;
		public int CustomCVisible = -1;
		public int CustomC2Visible = -1;
		public int CustomDVisible = -1;
		public int CustomD2Visible = -1;
		public int CustomEVisible = -1;
		public int CustomE2Visible = -1;
		public int CustomFVisible = -1;
		public bool F_ShowGrid_;
		public bool F_ShowTree_;
		#endregion //Instance Fields
		#region Instance Constructor

		/// <summary>
		/// C#, Instance Constructor of the 'dtVS_Forms' service class.
		/// </summary>
		public dtVS_Forms(DataRow Row)
		{

			// Each column is read by name through the FName_ constants. This read, and every other
			// read without a Columns check, requires the column to exist: indexing a DataRow with
			// a name its table lacks throws ArgumentException. The result set feeding this
			// constructor must therefore contain every unguarded column.
			if (Row[FName_FormID] != DBNull.Value)
				this.pF_FormID = (string)Row[FName_FormID];

			if (Row[FName_QueryStringGridFieldID] != DBNull.Value)
				this.pF_QueryStringGridFieldID = (string)Row[FName_QueryStringGridFieldID];

			if (Row[FName_QueryStringFieldID] != DBNull.Value)
				this.pF_QueryStringFieldID = (string)Row[FName_QueryStringFieldID];

			if (Row[FName_QueryStringFieldUserID] != DBNull.Value)
				this.pF_QueryStringFieldUserID = (string)Row[FName_QueryStringFieldUserID];

			if (Row[FName_Title] != DBNull.Value)
				this.pF_Title = (string)Row[FName_Title];

			// Text columns are cast directly, so the column must hold strings. A non-string value
			// such as an int would throw InvalidCastException rather than be converted.
			if (Row[FName_SQLSelect] != DBNull.Value)
				this.pF_SQLSelect = (string)Row[FName_SQLSelect];

			if (Row[FName_SQLGridSelect] != DBNull.Value)
				this.pF_SQLGridSelect = (string)Row[FName_SQLGridSelect];

			if (Row[FName_SQLUpdate] != DBNull.Value)
				this.pF_SQLUpdate = (string)Row[FName_SQLUpdate];

			if (Row[FName_SQLDelete] != DBNull.Value)
				this.pF_SQLDelete = (string)Row[FName_SQLDelete];

			// Flags go through ToString and bool.Parse. A bit column arrives as a Boolean whose
			// text is "True" or "False", and that text parses back. A column holding the integer 1
			// would give "1" and throw FormatException.
			if (Row[FName_IsVirtualTable] != DBNull.Value)
				this.pF_IsVirtualTable = bool.Parse(Row[FName_IsVirtualTable].ToString());

			if (Row[FName_InDebug] != DBNull.Value)
				this.pF_InDebug = bool.Parse(Row[FName_InDebug].ToString());

			if (Row[FName_ShowSaveButton] != DBNull.Value)
				this.pF_ShowSaveButton = bool.Parse(Row[FName_ShowSaveButton].ToString());

			if (Row[FName_ShowDeleteButton] != DBNull.Value)
				this.pF_ShowDeleteButton = bool.Parse(Row[FName_ShowDeleteButton].ToString());

			if (Row[FName_ShowNewButton] != DBNull.Value)
				this.pF_ShowNewButton = bool.Parse(Row[FName_ShowNewButton].ToString());

			if (Row[FName_PopupReturn] != DBNull.Value)
				this.pF_PopupReturn = (string)Row[FName_PopupReturn];

			// Numbers take the same text round trip. An int cell of 300 becomes "300" and parses
			// back to 300. A decimal such as 300.5 would throw FormatException, and a bigint above
			// Int32.MaxValue would throw OverflowException.
			if (Row[FName_GridHeight] != DBNull.Value)
				this.pF_GridHeight = int.Parse(Row[FName_GridHeight].ToString());

			if (Row[FName_GridWidth] != DBNull.Value)
				this.pF_GridWidth = int.Parse(Row[FName_GridWidth].ToString());

			if (Row[FName_EditAreaWidth] != DBNull.Value)
				this.pF_EditAreaWidth = int.Parse(Row[FName_EditAreaWidth].ToString());

			if (Row[FName_EditAreaHeight] != DBNull.Value)
				this.pF_EditAreaHeight = int.Parse(Row[FName_EditAreaHeight].ToString());

			if (Row[FName_GridHeaderHeight] != DBNull.Value)
				this.pF_GridHeaderHeight = int.Parse(Row[FName_GridHeaderHeight].ToString());

			if (Row[FName_ShowGrid] != DBNull.Value)
				this.pF_ShowGrid = bool.Parse(Row[FName_ShowGrid].ToString());

			if (Row[FName_ShowTree] != DBNull.Value)
				this.pF_ShowTree = bool.Parse(Row[FName_ShowTree].ToString());

			if (Row[FName_GTAutoSize] != DBNull.Value)
				this.pF_GTAutoSize = bool.Parse(Row[FName_GTAutoSize].ToString());

			// The table name read here is what GetTableToUpdate returns whenever p1 is null or
			// empty.
			if (Row[FName_TableName] != DBNull.Value)
				this.pF_TableName = (string)Row[FName_TableName];

			if (Row[FName_TablePrefix] != DBNull.Value)
				this.pF_TablePrefix = (string)Row[FName_TablePrefix];

			if (Row[FName_SQLTreeSelect] != DBNull.Value)
				this.pF_SQLTreeSelect = (string)Row[FName_SQLTreeSelect];

			if (Row[FName_AllowExcelExport] != DBNull.Value)
				this.pF_AllowExcelExport = bool.Parse(Row[FName_AllowExcelExport].ToString());

			if (Row[FName_ButtonTextNew] != DBNull.Value)
				this.pF_ButtonTextNew = (string)Row[FName_ButtonTextNew];

			if (Row[FName_ButtonTextDelete] != DBNull.Value)
				this.pF_ButtonTextDelete = (string)Row[FName_ButtonTextDelete];

			if (Row[FName_ButtonTextSave] != DBNull.Value)
				this.pF_ButtonTextSave = (string)Row[FName_ButtonTextSave];

			if (Row[FName_FieldTreeDescription] != DBNull.Value)
				this.pF_FieldTreeDescription = (string)Row[FName_FieldTreeDescription];

			if (Row[FName_FieldTreeID] != DBNull.Value)
				this.pF_FieldTreeID = (string)Row[FName_FieldTreeID];

			if (Row[FName_FieldTreeParentID] != DBNull.Value)
				this.pF_FieldTreeParentID = (string)Row[FName_FieldTreeParentID];

			if (Row[FName_FormDescription] != DBNull.Value)
				this.pF_FormDescription = (string)Row[FName_FormDescription];

			if (Row[FName_NoOverrideDefaulByLink] != DBNull.Value)
				this.pF_NoOverrideDefaulByLink = bool.Parse(Row[FName_NoOverrideDefaulByLink].ToString());

			if (Row[FName_PreLoadDefault] != DBNull.Value)
				this.pF_PreLoadDefault = (string)Row[FName_PreLoadDefault];

			if (Row[FName_AdminWhere] != DBNull.Value)
				this.pF_AdminWhere = (string)Row[FName_AdminWhere];

			if (Row[FName_UserWhere] != DBNull.Value)
				this.pF_UserWhere = (string)Row[FName_UserWhere];

			if (Row[FName_PageSize] != DBNull.Value)
				this.pF_PageSize = int.Parse(Row[FName_PageSize].ToString());

			if (Row[FName_AllowSorting] != DBNull.Value)
				this.pF_AllowSorting = bool.Parse(Row[FName_AllowSorting].ToString());

			if (Row[FName_AllowPagging] != DBNull.Value)
				this.pF_AllowPagging = bool.Parse(Row[FName_AllowPagging].ToString());

			if (Row[FName_ShowFilter] != DBNull.Value)
				this.pF_ShowFilter = bool.Parse(Row[FName_ShowFilter].ToString());

			if (Row[FName_AddWhere] != DBNull.Value)
				this.pF_AddWhere = (string)Row[FName_AddWhere];

			if (Row[FName_RegisterVariable] != DBNull.Value)
				this.pF_RegisterVariable = (string)Row[FName_RegisterVariable];

			if (Row[FName_UpdateObject] != DBNull.Value)
				this.pF_UpdateObject = (string)Row[FName_UpdateObject];

			// UserID is a required column, distinct from the optional _UserID read further down;
			// the two are never merged.
			if (Row[FName_UserID] != DBNull.Value)
				this.pF_UserID = (string)Row[FName_UserID];

			if (Row[FName_LangID] != DBNull.Value)
				this.pF_LangID = (string)Row[FName_LangID];

			if (Row[FName_ShowDataSpy] != DBNull.Value)
				this.pF_ShowDataSpy = bool.Parse(Row[FName_ShowDataSpy].ToString());

			if (Row[FName_AltSavePrompt] != DBNull.Value)
				this.pF_AltSavePrompt = (string)Row[FName_AltSavePrompt];

			if (Row[FName_AltRequirePrompt] != DBNull.Value)
				this.pF_AltRequirePrompt = (string)Row[FName_AltRequirePrompt];

			if (Row[FName_AltRecCountPrompt] != DBNull.Value)
				this.pF_AltRecCountPrompt = (string)Row[FName_AltRecCountPrompt];

			if (Row[FName_DisableSGWhere] != DBNull.Value)
				this.pF_DisableSGWhere = bool.Parse(Row[FName_DisableSGWhere].ToString());

			if (Row[FName_DisableSOWhere] != DBNull.Value)
				this.pF_DisableSOWhere = bool.Parse(Row[FName_DisableSOWhere].ToString());

			// ObjType is kept as text here. Conversion to eFormType happens only when __ObjType is
			// read, so a bad value loads silently and fails later at that property.
			if (Row[FName_ObjType] != DBNull.Value)
				this.pF_ObjType = (string)Row[FName_ObjType];

			if (Row[FName_ShowTLine] != DBNull.Value)
				this.pF_ShowTLine = bool.Parse(Row[FName_ShowTLine].ToString());

			if (Row[FName_TLGroupWidth] != DBNull.Value)
				this.pF_TLGroupWidth = int.Parse(Row[FName_TLGroupWidth].ToString());

			if (Row[FName_RowHeight] != DBNull.Value)
				this.pF_RowHeight = int.Parse(Row[FName_RowHeight].ToString());

			if (Row[FName_RemHTMLTag] != DBNull.Value)
				this.pF_RemHTMLTag = bool.Parse(Row[FName_RemHTMLTag].ToString());

			if (Row[FName_MultiSelect] != DBNull.Value)
				this.pF_MultiSelect = bool.Parse(Row[FName_MultiSelect].ToString());

			if (Row[FName_AddNewIfEmpty] != DBNull.Value)
				this.pF_AddNewIfEmpty = bool.Parse(Row[FName_AddNewIfEmpty].ToString());

			if (Row[FName_StartupCmd] != DBNull.Value)
				this.pF_StartupCmd = (string)Row[FName_StartupCmd];

			if (Row[FName_NoSOAW] != DBNull.Value)
				this.pF_NoSOAW = bool.Parse(Row[FName_NoSOAW].ToString());

			if (Row[FName_NoSSAW] != DBNull.Value)
				this.pF_NoSSAW = bool.Parse(Row[FName_NoSSAW].ToString());

			if (Row[FName_AllowQuickFilter] != DBNull.Value)
				this.pF_AllowQuickFilter = bool.Parse(Row[FName_AllowQuickFilter].ToString());

			if (Row[FName_TreeWidth] != DBNull.Value)
				this.pF_TreeWidth = int.Parse(Row[FName_TreeWidth].ToString());

			if (Row[FName_TreeHeight] != DBNull.Value)
				this.pF_TreeHeight = int.Parse(Row[FName_TreeHeight].ToString());

			if (Row[FName_CustOrder] != DBNull.Value)
				this.pF_CustOrder = (string)Row[FName_CustOrder];

			if (Row[FName_TreeNullValue] != DBNull.Value)
				this.pF_TreeNullValue = (string)Row[FName_TreeNullValue];

			if (Row[FName_LGT] != DBNull.Value)
				this.pF_LGT = bool.Parse(Row[FName_LGT].ToString());

			if (Row[FName_pHeight] != DBNull.Value)
				this.pF_pHeight = int.Parse(Row[FName_pHeight].ToString());

			if (Row[FName_pWidth] != DBNull.Value)
				this.pF_pWidth = int.Parse(Row[FName_pWidth].ToString());

			if (Row[FName_Child] != DBNull.Value)
				this.pF_Child = (string)Row[FName_Child];

			if (Row[FName_DBTab] != DBNull.Value)
				this.pF_DBTab = int.Parse(Row[FName_DBTab].ToString());

			if (Row[FName_ShowHelp] != DBNull.Value)
				this.pF_ShowHelp = bool.Parse(Row[FName_ShowHelp].ToString());

			if (Row[FName_QSVariable] != DBNull.Value)
				this.pF_QSVariable = (string)Row[FName_QSVariable];

			if (Row[FName_HideErr] != DBNull.Value)
				this.pF_HideErr = bool.Parse(Row[FName_HideErr].ToString());

			if (Row[FName_SectionName] != DBNull.Value)
				this.pF_SectionName = (string)Row[FName_SectionName];

			if (Row[FName_GroupID] != DBNull.Value)
				this.pF_GroupID = (string)Row[FName_GroupID];

			if (Row[FName_AutoPageOff] != DBNull.Value)
				this.pF_AutoPageOff = bool.Parse(Row[FName_AutoPageOff].ToString());

			// p1 goes into the slot that F_OptTableUpd also exposes. When this column is
			// non-empty, it decides what GetTableToUpdate returns.
			if (Row[FName_p1] != DBNull.Value)
				this.pF_p1 = (string)Row[FName_p1];

			if (Row[FName_p2] != DBNull.Value)
				this.pF_p2 = (string)Row[FName_p2];

			// b1 through b4, and p1 through p3, are read by their generic column names. The alias
			// properties only expose the same fields under other names.
			if (Row[FName_b1] != DBNull.Value)
				this.pF_b1 = bool.Parse(Row[FName_b1].ToString());

			if (Row[FName_b2] != DBNull.Value)
				this.pF_b2 = bool.Parse(Row[FName_b2].ToString());

			if (Row[FName_ToTrans] != DBNull.Value)
				this.pF_ToTrans = bool.Parse(Row[FName_ToTrans].ToString());

			if (Row[FName_HideTitle] != DBNull.Value)
				this.pF_HideTitle = bool.Parse(Row[FName_HideTitle].ToString());

			if (Row[FName_DefFField] != DBNull.Value)
				this.pF_DefFField = (string)Row[FName_DefFField];

			if (Row[FName_DynamicTitle] != DBNull.Value)
				this.pF_DynamicTitle = bool.Parse(Row[FName_DynamicTitle].ToString());

			if (Row[FName_AllowEditGrid] != DBNull.Value)
				this.pF_AllowEditGrid = bool.Parse(Row[FName_AllowEditGrid].ToString());

			if (Row[FName_EditDataspy] != DBNull.Value)
				this.pF_EditDataspy = bool.Parse(Row[FName_EditDataspy].ToString());

			if (Row[FName_Customize] != DBNull.Value)
				this.pF_Customize = bool.Parse(Row[FName_Customize].ToString());

			if (Row[FName_CondFormatGrid] != DBNull.Value)
				this.pF_CondFormatGrid = (string)Row[FName_CondFormatGrid];

			if (Row[FName_TryCatchSQL] != DBNull.Value)
				this.pF_TryCatchSQL = bool.Parse(Row[FName_TryCatchSQL].ToString());

			if (Row[FName_EnableSystemTran] != DBNull.Value)
				this.pF_EnableSystemTran = bool.Parse(Row[FName_EnableSystemTran].ToString());

			// First optional column. Columns[name] returns null when the table has no such column,
			// and the && stops before the row indexer, which would otherwise throw. A row from a
			// result set without NoLoadList loads with the flag false.
			if (Row.Table.Columns[FName_NoLoadList] != null && Row[FName_NoLoadList] != DBNull.Value)
				this.pF_NoLoadList = bool.Parse(Row[FName_NoLoadList].ToString());

			if (Row[FName_ShowDayPilot] != DBNull.Value)
				this.pF_ShowDayPilot = bool.Parse(Row[FName_ShowDayPilot].ToString());

			if (Row[FName_NoReset] != DBNull.Value)
				this.pF_NoReset = bool.Parse(Row[FName_NoReset].ToString());

			if (Row[FName_DayPilotWidth] != DBNull.Value)
				this.pF_DayPilotWidth = int.Parse(Row[FName_DayPilotWidth].ToString());

			if (Row[FName_DayPilotHeight] != DBNull.Value)
				this.pF_DayPilotHeight = int.Parse(Row[FName_DayPilotHeight].ToString());

			if (Row[FName_SQLTLine] != DBNull.Value)
				this.pF_SQLTLine = (string)Row[FName_SQLTLine];

			if (Row[FName_TLinePostback] != DBNull.Value)
				this.pF_TLinePostback = bool.Parse(Row[FName_TLinePostback].ToString());

			// Same optional-column guard as above. AllowChangePK, AllowNoLogin and FilterOnChange
			// may all be absent from the result set.
			if (Row.Table.Columns[FName_AllowChangePK] != null && Row[FName_AllowChangePK] != DBNull.Value)
				this.pF_AllowChangePK = bool.Parse(Row[FName_AllowChangePK].ToString());

			if (Row.Table.Columns[FName_AllowNoLogin] != null && Row[FName_AllowNoLogin] != DBNull.Value)
				this.pF_AllowNoLogin = bool.Parse(Row[FName_AllowNoLogin].ToString());

			if (Row.Table.Columns[FName_FilterOnChange] != null && Row[FName_FilterOnChange] != DBNull.Value)
				this.pF_FilterOnChange = (string)Row[FName_FilterOnChange];

			// FieldTreeTooltipID is required again, even though it sits among guarded reads.
			if (Row[FName_FieldTreeTooltipID] != DBNull.Value)
				this.pF_FieldTreeTooltipID = (string)Row[FName_FieldTreeTooltipID];

			// CurrentFilterCond is also required, unlike the guarded reads just above, and is
			// parsed as an int.
			if (Row[FName_CurrentFilterCond] != DBNull.Value)
				this.pF_CurrentFilterCond = int.Parse(Row[FName_CurrentFilterCond].ToString());

			if (Row[FName_p3] != DBNull.Value)
				this.pF_p3 = (string)Row[FName_p3];

			if (Row[FName_p4] != DBNull.Value)
				this.pF_p4 = (string)Row[FName_p4];

			if (Row[FName_b3] != DBNull.Value)
				this.pF_b3 = bool.Parse(Row[FName_b3].ToString());

			if (Row[FName_b4] != DBNull.Value)
				this.pF_b4 = bool.Parse(Row[FName_b4].ToString());

			if (Row[FName_ConfirmChanges] != DBNull.Value)
				this.pF_ConfirmChanges = bool.Parse(Row[FName_ConfirmChanges].ToString());

			if (Row[FName_WorkflowID] != DBNull.Value)
				this.pF_WorkflowID = (string)Row[FName_WorkflowID];

			// The guarded reads from here through AdvOptions let result sets without Readonly,
			// _UserID, ShowAudit or AdvOptions still load, with those fields left at their
			// defaults.
			if (Row.Table.Columns[FName_Readonly] != null && Row[FName_Readonly] != DBNull.Value)
				this.pF_Readonly = bool.Parse(Row[FName_Readonly].ToString());

			if (Row.Table.Columns[FName__UserID] != null && Row[FName__UserID] != DBNull.Value)
				this.pF__UserID = (string)Row[FName__UserID];

			if (Row.Table.Columns[FName_ShowAudit] != null && Row[FName_ShowAudit] != DBNull.Value)
				this.pF_ShowAudit = bool.Parse(Row[FName_ShowAudit].ToString());

			if (Row.Table.Columns[FName_AdvOptions] != null && Row[FName_AdvOptions] != DBNull.Value)
				this.pF_AdvOptions = (string)Row[FName_AdvOptions];

			// FormVersion and the lock columns are required, so the row must carry them.
			if (Row[FName_FormVersion] != DBNull.Value)
				this.pF_FormVersion = (string)Row[FName_FormVersion];

			if (Row[FName_IsLocked] != DBNull.Value)
				this.pF_IsLocked = bool.Parse(Row[FName_IsLocked].ToString());

			if (Row[FName_LockedBy] != DBNull.Value)
				this.pF_LockedBy = (string)Row[FName_LockedBy];

			// The date is written to text with the current culture and parsed back with the same
			// culture. The default format shows whole seconds only, so any sub-second part of the
			// stored value is dropped.
			if (Row[FName_LockedDate] != DBNull.Value)
				this.pF_LockedDate = DateTime.Parse(Row[FName_LockedDate].ToString());

			// DocReadyBlock is optional, while the four minimum-size columns that follow are
			// required.
			if (Row.Table.Columns[FName_DocReadyBlock] != null && Row[FName_DocReadyBlock] != DBNull.Value)
				this.pF_DocReadyBlock = (string)Row[FName_DocReadyBlock];

			if (Row[FName_GridWidthMin] != DBNull.Value)
				this.pF_GridWidthMin = int.Parse(Row[FName_GridWidthMin].ToString());

			if (Row[FName_GridHeightMin] != DBNull.Value)
				this.pF_GridHeightMin = int.Parse(Row[FName_GridHeightMin].ToString());

			if (Row[FName_FormWidthMin] != DBNull.Value)
				this.pF_FormWidthMin = int.Parse(Row[FName_FormWidthMin].ToString());

			if (Row[FName_FormHeightMin] != DBNull.Value)
				this.pF_FormHeightMin = int.Parse(Row[FName_FormHeightMin].ToString());

			// IsAdminForm is required. It is loaded here but has no parameter in DB_Update.
			if (Row[FName_IsAdminForm] != DBNull.Value)
				this.pF_IsAdminForm = bool.Parse(Row[FName_IsAdminForm].ToString());

			// Every read from PostbackSQL to the end is guarded, so these columns are optional in
			// the result set.
			if (Row.Table.Columns[FName_PostbackSQL] != null && Row[FName_PostbackSQL] != DBNull.Value)
				this.pF_PostbackSQL = (string)Row[FName_PostbackSQL];

			if (Row.Table.Columns[FName_PivotForm] != null && Row[FName_PivotForm] != DBNull.Value)
				this.pF_PivotForm = bool.Parse(Row[FName_PivotForm].ToString());

			if (Row.Table.Columns[FName_PivotSQL] != null && Row[FName_PivotSQL] != DBNull.Value)
				this.pF_PivotSQL = (string)Row[FName_PivotSQL];

			if (Row.Table.Columns[FName_PivotGroupField] != null && Row[FName_PivotGroupField] != DBNull.Value)
				this.pF_PivotGroupField = (string)Row[FName_PivotGroupField];

			if (Row.Table.Columns[FName_PivotAgregateFunc] != null && Row[FName_PivotAgregateFunc] != DBNull.Value)
				this.pF_PivotAgregateFunc = (string)Row[FName_PivotAgregateFunc];

			if (Row.Table.Columns[FName_PivotAgregateField] != null && Row[FName_PivotAgregateField] != DBNull.Value)
				this.pF_PivotAgregateField = (string)Row[FName_PivotAgregateField];

			if (Row.Table.Columns[FName_PivotAgregateField] != null && Row[FName_PivotAgregateField] != DBNull.Value)
				this.pF_PivotAgregateField = (string)Row[FName_PivotAgregateField];

			// The grid click and double-click settings are each guarded on their own, so any
			// subset of these columns may be present.
			if (Row.Table.Columns[FName_GridMultiSelect] != null && Row[FName_GridMultiSelect] != DBNull.Value)
				this.pF_GridMultiSelect = bool.Parse(Row[FName_GridMultiSelect].ToString());

			if (Row.Table.Columns[FName_GridDblClickCommandsEnabled] != null && Row[FName_GridDblClickCommandsEnabled] != DBNull.Value)
				this.pF_GridDblClickCommandsEnabled = bool.Parse(Row[FName_GridDblClickCommandsEnabled].ToString());

			if (Row.Table.Columns[FName_GridDblClickCommands] != null && Row[FName_GridDblClickCommands] != DBNull.Value)
				this.pF_GridDblClickCommands = (string)Row[FName_GridDblClickCommands];

			if (Row.Table.Columns[FName_GridClickCommands] != null && Row[FName_GridClickCommands] != DBNull.Value)
				this.pF_GridClickCommands = (string)Row[FName_GridClickCommands];

			if (Row.Table.Columns[FName_GridClickCommandsEnabled] != null && Row[FName_GridClickCommandsEnabled] != DBNull.Value)
				this.pF_GridClickCommandsEnabled = bool.Parse(Row[FName_GridClickCommandsEnabled].ToString());

			if (Row.Table.Columns[FName_jsDoReady] != null && Row[FName_jsDoReady] != DBNull.Value)
				this.pF_jsDoReady = (string)Row[FName_jsDoReady];

			// The five custom values load independently. A missing column and a NULL cell both
			// leave the field null.
			if (Row.Table.Columns[FName_CustomFormValue1] != null && Row[FName_CustomFormValue1] != DBNull.Value)
				this.pF_CustomFormValue1 = (string)Row[FName_CustomFormValue1];

			if (Row.Table.Columns[FName_CustomFormValue2] != null && Row[FName_CustomFormValue2] != DBNull.Value)
				this.pF_CustomFormValue2 = (string)Row[FName_CustomFormValue2];

			if (Row.Table.Columns[FName_CustomFormValue3] != null && Row[FName_CustomFormValue3] != DBNull.Value)
				this.pF_CustomFormValue3 = (string)Row[FName_CustomFormValue3];

			if (Row.Table.Columns[FName_CustomFormValue4] != null && Row[FName_CustomFormValue4] != DBNull.Value)
				this.pF_CustomFormValue4 = (string)Row[FName_CustomFormValue4];

			if (Row.Table.Columns[FName_CustomFormValue5] != null && Row[FName_CustomFormValue5] != DBNull.Value)
				this.pF_CustomFormValue5 = (string)Row[FName_CustomFormValue5];

			// Last read. After it, every field whose column was absent or DBNull keeps its
			// default: null for text, false for flags, 0 for numbers and DateTime.MinValue for the
			// lock date.
			if (Row.Table.Columns[FName_SpeedTest] != null && Row[FName_SpeedTest] != DBNull.Value)
				this.pF_SpeedTest = bool.Parse(Row[FName_SpeedTest].ToString());
		}

		/// <summary>
		/// Empty instance, used by DB_Update to build its result with an object initializer. Every
		/// backing field keeps its type default, and the Custom* fields stay -1.
		/// </summary>
		public dtVS_Forms()
		{

		}

		#endregion

		#region Public Properties

		/// <summary>
		/// C#, Property (System.String - nvarchar(50)) F_FormID.
		/// </summary>
		public string F_FormID
		{
			// The instance DB_Update passes this value as the InputOutput @FormID. Assigning a key
			// here before saving is how that key reaches the procedure.
			get
			{
				return pF_FormID;
			}
			set
			{
				pF_FormID = value;
			}
		}

		/// <summary>
		/// C#, Property (System.String - nvarchar(50)) F_QueryStringGridFieldID.
		/// </summary>
		public string F_QueryStringGridFieldID
		{
			get
			{
				return pF_QueryStringGridFieldID;
			}
			set
			{
				pF_QueryStringGridFieldID = value;
			}
		}

		/// <summary>
		/// C#, Property (System.String - nvarchar(50)) F_QueryStringFieldID.
		/// </summary>
		public string F_QueryStringFieldID
		{
			get
			{
				return pF_QueryStringFieldID;
			}
			set
			{
				pF_QueryStringFieldID = value;
			}
		}

		/// <summary>
		/// C#, Property (System.String - nvarchar(50)) F_QueryStringFieldUserID.
		/// </summary>
		public string F_QueryStringFieldUserID
		{
			get
			{
				return pF_QueryStringFieldUserID;
			}
			set
			{
				pF_QueryStringFieldUserID = value;
			}
		}

		/// <summary>
		/// C#, Property (System.String - nvarchar(100)) F_Title.
		/// </summary>
		public string F_Title
		{
			get
			{
				return pF_Title;
			}
			set
			{
				pF_Title = value;
			}
		}

		/// <summary>
		/// C#, Property (System.String - nvarchar(4000)) F_SQLSelect.
		/// </summary>
		public string F_SQLSelect
		{
			get
			{
				return pF_SQLSelect;
			}
			set
			{
				pF_SQLSelect = value;
			}
		}

		/// <summary>
		/// C#, Property (System.String - nvarchar(4000)) F_SQLGridSelect.
		/// </summary>
		public string F_SQLGridSelect
		{
			get
			{
				return pF_SQLGridSelect;
			}
			set
			{
				pF_SQLGridSelect = value;
			}
		}

		/// <summary>
		/// C#, Property (System.String - nvarchar(4000)) F_SQLUpdate.
		/// </summary>
		public string F_SQLUpdate
		{
			get
			{
				return pF_SQLUpdate;
			}
			set
			{
				pF_SQLUpdate = value;
			}
		}

		/// <summary>
		/// C#, Property (System.String - nvarchar(4000)) F_SQLDelete.
		/// </summary>
		public string F_SQLDelete
		{
			get
			{
				return pF_SQLDelete;
			}
			set
			{
				pF_SQLDelete = value;
			}
		}

		/// <summary>
		/// C#, Property (System.Boolean - bit) F_IsVirtualTable.
		/// </summary>
		public bool F_IsVirtualTable
		{
			get
			{
				return pF_IsVirtualTable;
			}
			set
			{
				pF_IsVirtualTable = value;
			}
		}

		/// <summary>
		/// C#, Property (System.Boolean - bit) F_InDebug.
		/// </summary>
		public bool F_InDebug
		{
			get
			{
				return pF_InDebug;
			}
			set
			{
				pF_InDebug = value;
			}
		}

		/// <summary>
		/// C#, Property (System.Boolean - bit) F_ShowSaveButton.
		/// </summary>
		public bool F_ShowSaveButton
		{
			get
			{
				return pF_ShowSaveButton;
			}
			set
			{
				pF_ShowSaveButton = value;
			}
		}

		/// <summary>
		/// C#, Property (System.Boolean - bit) F_ShowDeleteButton.
		/// </summary>
		public bool F_ShowDeleteButton
		{
			get
			{
				return pF_ShowDeleteButton;
			}
			set
			{
				pF_ShowDeleteButton = value;
			}
		}

		/// <summary>
		/// C#, Property (System.Boolean - bit) F_ShowNewButton.
		/// </summary>
		public bool F_ShowNewButton
		{
			get
			{
				return pF_ShowNewButton;
			}
			set
			{
				pF_ShowNewButton = value;
			}
		}

		/// <summary>
		/// C#, Property (System.String - nvarchar(100)) F_PopupReturn.
		/// </summary>
		public string F_PopupReturn
		{
			get
			{
				return pF_PopupReturn;
			}
			set
			{
				pF_PopupReturn = value;
			}
		}

		/// <summary>
		/// C#, Property (System.Int32 - int) F_GridHeight.
		/// </summary>
		public int F_GridHeight
		{
			get
			{
				return pF_GridHeight;
			}
			set
			{
				pF_GridHeight = value;
			}
		}

		/// <summary>
		/// C#, Property (System.Int32 - int) F_GridWidth.
		/// </summary>
		public int F_GridWidth
		{
			get
			{
				return pF_GridWidth;
			}
			set
			{
				pF_GridWidth = value;
			}
		}

		/// <summary>
		/// C#, Property (System.Int32 - int) F_EditAreaWidth.
		/// </summary>
		public int F_EditAreaWidth
		{
			get
			{
				return pF_EditAreaWidth;
			}
			set
			{
				pF_EditAreaWidth = value;
			}
		}

		/// <summary>
		/// C#, Property (System.Int32 - int) F_EditAreaHeight.
		/// </summary>
		public int F_EditAreaHeight
		{
			get
			{
				return pF_EditAreaHeight;
			}
			set
			{
				pF_EditAreaHeight = value;
			}
		}

		/// <summary>
		/// C#, Property (System.Int32 - int) F_GridHeaderHeight.
		/// </summary>
		public int F_GridHeaderHeight
		{
			get
			{
				return pF_GridHeaderHeight;
			}
			set
			{
				pF_GridHeaderHeight = value;
			}
		}

		/// <summary>
		/// C#, Property (System.Boolean - bit) F_ShowGrid.
		/// </summary>
		public bool F_ShowGrid
		{
			get
			{
				return pF_ShowGrid;
			}
			set
			{
				pF_ShowGrid = value;
			}
		}

		/// <summary>
		/// C#, Property (System.Boolean - bit) F_ShowTree.
		/// </summary>
		public bool F_ShowTree
		{
			get
			{
				return pF_ShowTree;
			}
			set
			{
				pF_ShowTree = value;
			}
		}

		/// <summary>
		/// C#, Property (System.Boolean - bit) F_GTAutoSize.
		/// </summary>
		public bool F_GTAutoSize
		{
			get
			{
				return pF_GTAutoSize;
			}
			set
			{
				pF_GTAutoSize = value;
			}
		}

		/// <summary>
		/// C#, Property (System.String - nvarchar(50)) F_TableName.
		/// </summary>
		public string F_TableName
		{
			get
			{
				return pF_TableName;
			}
			set
			{
				pF_TableName = value;
			}
		}

		/// <summary>
		/// C#, Property (System.String - nvarchar(50)) F_TablePrefix.
		/// </summary>
		public string F_TablePrefix
		{
			get
			{
				return pF_TablePrefix;
			}
			set
			{
				pF_TablePrefix = value;
			}
		}

		/// <summary>
		/// C#, Property (System.String - nvarchar(4000)) F_SQLTreeSelect.
		/// </summary>
		public string F_SQLTreeSelect
		{
			get
			{
				return pF_SQLTreeSelect;
			}
			set
			{
				pF_SQLTreeSelect = value;
			}
		}

		/// <summary>
		/// C#, Property (System.Boolean - bit) F_AllowExcelExport.
		/// </summary>
		public bool F_AllowExcelExport
		{
			get
			{
				return pF_AllowExcelExport;
			}
			set
			{
				pF_AllowExcelExport = value;
			}
		}

		/// <summary>
		/// C#, Property (System.String - nvarchar(100)) F_ButtonTextNew.
		/// </summary>
		public string F_ButtonTextNew
		{
			get
			{
				return pF_ButtonTextNew;
			}
			set
			{
				pF_ButtonTextNew = value;
			}
		}

		/// <summary>
		/// C#, Property (System.String - nvarchar(100)) F_ButtonTextDelete.
		/// </summary>
		public string F_ButtonTextDelete
		{
			get
			{
				return pF_ButtonTextDelete;
			}
			set
			{
				pF_ButtonTextDelete = value;
			}
		}

		/// <summary>
		/// C#, Property (System.String - nvarchar(100)) F_ButtonTextSave.
		/// </summary>
		public string F_ButtonTextSave
		{
			get
			{
				return pF_ButtonTextSave;
			}
			set
			{
				pF_ButtonTextSave = value;
			}
		}

		/// <summary>
		/// C#, Property (System.String - nvarchar(50)) F_FieldTreeDescription.
		/// </summary>
		public string F_FieldTreeDescription
		{
			get
			{
				return pF_FieldTreeDescription;
			}
			set
			{
				pF_FieldTreeDescription = value;
			}
		}

		/// <summary>
		/// C#, Property (System.String - nvarchar(50)) F_FieldTreeID.
		/// </summary>
		public string F_FieldTreeID
		{
			get
			{
				return pF_FieldTreeID;
			}
			set
			{
				pF_FieldTreeID = value;
			}
		}

		/// <summary>
		/// C#, Property (System.String - nvarchar(50)) F_FieldTreeParentID.
		/// </summary>
		public string F_FieldTreeParentID
		{
			get
			{
				return pF_FieldTreeParentID;
			}
			set
			{
				pF_FieldTreeParentID = value;
			}
		}

		/// <summary>
		/// C#, Property (System.String - nvarchar(4000)) F_FormDescription.
		/// </summary>
		public string F_FormDescription
		{
			get
			{
				return pF_FormDescription;
			}
			set
			{
				pF_FormDescription = value;
			}
		}

		/// <summary>
		/// C#, Property (System.Boolean - bit) F_NoOverrideDefaulByLink.
		/// </summary>
		public bool F_NoOverrideDefaulByLink
		{
			get
			{
				return pF_NoOverrideDefaulByLink;
			}
			set
			{
				pF_NoOverrideDefaulByLink = value;
			}
		}

		/// <summary>
		/// C#, Property (System.String - nvarchar) F_PreLoadDefault.
		/// </summary>
		public string F_PreLoadDefault
		{
			get
			{
				return pF_PreLoadDefault;
			}
			set
			{
				pF_PreLoadDefault = value;
			}
		}

		/// <summary>
		/// C#, Property (System.String - nvarchar(1000)) F_AdminWhere.
		/// </summary>
		public string F_AdminWhere
		{
			get
			{
				return pF_AdminWhere;
			}
			set
			{
				pF_AdminWhere = value;
			}
		}

		/// <summary>
		/// C#, Property (System.String - nvarchar(1000)) F_UserWhere.
		/// </summary>
		public string F_UserWhere
		{
			get
			{
				return pF_UserWhere;
			}
			set
			{
				pF_UserWhere = value;
			}
		}

		/// <summary>
		/// C#, Property (System.Int32 - int) F_PageSize.
		/// </summary>
		public int F_PageSize
		{
			get
			{
				return pF_PageSize;
			}
			set
			{
				pF_PageSize = value;
			}
		}

		/// <summary>
		/// C#, Property (System.Boolean - bit) F_AllowSorting.
		/// </summary>
		public bool F_AllowSorting
		{
			get
			{
				// Also read through __DayPilotChangeView.
				return pF_AllowSorting;
			}
			set
			{
				pF_AllowSorting = value;
			}
		}

		/// <summary>
		/// C#, Property (System.Boolean - bit) F_AllowPagging.
		/// </summary>
		public bool F_AllowPagging
		{
			get
			{
				return pF_AllowPagging;
			}
			set
			{
				pF_AllowPagging = value;
			}
		}

		/// <summary>
		/// C#, Property (System.Boolean - bit) F_ShowFilter.
		/// </summary>
		public bool F_ShowFilter
		{
			get
			{
				return pF_ShowFilter;
			}
			set
			{
				pF_ShowFilter = value;
			}
		}

		/// <summary>
		/// C#, Property (System.String - nvarchar(100)) F_AddWhere.
		/// </summary>
		public string F_AddWhere
		{
			get
			{
				return pF_AddWhere;
			}
			set
			{
				pF_AddWhere = value;
			}
		}

		/// <summary>
		/// C#, Property (System.String - nvarchar(1000)) F_RegisterVariable.
		/// </summary>
		public string F_RegisterVariable
		{
			get
			{
				return pF_RegisterVariable;
			}
			set
			{
				pF_RegisterVariable = value;
			}
		}

		/// <summary>
		/// C#, Property (System.String - nvarchar(100)) F_UpdateObject.
		/// </summary>
		public string F_UpdateObject
		{
			get
			{
				return pF_UpdateObject;
			}
			set
			{
				pF_UpdateObject = value;
			}
		}
		/// <summary>
		/// C#, Property (System.String - nvarchar(10)) F_UserID.
		/// </summary>
		public string F_UserID
		{
			get
			{
				return pF_UserID;
			}
			set
			{
				pF_UserID = value;
			}
		}

		/// <summary>
		/// C#, Property (System.String - nvarchar(10)) F_LangID.
		/// </summary>
		public string F_LangID
		{
			get
			{
				return pF_LangID;
			}
			set
			{
				pF_LangID = value;
			}
		}

		/// <summary>
		/// C#, Property (System.Boolean - bit) F_ShowDataSpy.
		/// </summary>
		public bool F_ShowDataSpy
		{
			get
			{
				return pF_ShowDataSpy;
			}
			set
			{
				pF_ShowDataSpy = value;
			}
		}

		/// <summary>
		/// C#, Property (System.String - nvarchar(100)) F_AltSavePrompt.
		/// </summary>
		public string F_AltSavePrompt
		{
			get
			{
				return pF_AltSavePrompt;
			}
			set
			{
				pF_AltSavePrompt = value;
			}
		}

		/// <summary>
		/// C#, Property (System.String - nvarchar(100)) F_AltRequirePrompt.
		/// </summary>
		public string F_AltRequirePrompt
		{
			get
			{
				return pF_AltRequirePrompt;
			}
			set
			{
				pF_AltRequirePrompt = value;
			}
		}

		/// <summary>
		/// C#, Property (System.String - nvarchar(100)) F_AltRecCountPrompt.
		/// </summary>
		public string F_AltRecCountPrompt
		{
			get
			{
				return pF_AltRecCountPrompt;
			}
			set
			{
				pF_AltRecCountPrompt = value;
			}
		}

		/// <summary>
		/// C#, Property (System.Boolean - bit) F_DisableSGWhere.
		/// </summary>
		public bool F_DisableSGWhere
		{
			get
			{
				return pF_DisableSGWhere;
			}
			set
			{
				pF_DisableSGWhere = value;
			}
		}

		/// <summary>
		/// C#, Property (System.Boolean - bit) F_DisableSOWhere.
		/// </summary>
		public bool F_DisableSOWhere
		{
			get
			{
				return pF_DisableSOWhere;
			}
			set
			{
				pF_DisableSOWhere = value;
			}
		}

		/// <summary>
		/// C#, Property (System.String - nvarchar(4)) F_ObjType.
		/// </summary>
		public string F_ObjType
		{
			// Raw text, from the same field that __ObjType parses.
			get
			{
				return pF_ObjType;
			}
			set
			{
				// This setter accepts any text, while the __ObjType setter writes only enum names
				// such as "PUP". Text outside the enum is stored as given and makes the __ObjType
				// getter throw.
				pF_ObjType = value;
			}
		}

		/// <summary>
		/// C#, Property (System.Boolean - bit) F_ShowTLine.
		/// </summary>
		public bool F_ShowTLine
		{
			get
			{
				return pF_ShowTLine;
			}
			set
			{
				pF_ShowTLine = value;
			}
		}

		/// <summary>
		/// C#, Property (System.Int32 - int) F_TLGroupWidth.
		/// </summary>
		public int F_TLGroupWidth
		{
			get
			{
				return pF_TLGroupWidth;
			}
			set
			{
				pF_TLGroupWidth = value;
			}
		}

		/// <summary>
		/// C#, Property (System.Int32 - int) F_RowHeight.
		/// </summary>
		public int F_RowHeight
		{
			get
			{
				return pF_RowHeight;
			}
			set
			{
				pF_RowHeight = value;
			}
		}

		/// <summary>
		/// C#, Property (System.Boolean - bit) F_RemHTMLTag.
		/// </summary>
		public bool F_RemHTMLTag
		{
			get
			{
				return pF_RemHTMLTag;
			}
			set
			{
				pF_RemHTMLTag = value;
			}
		}

		/// <summary>
		/// C#, Property (System.Boolean - bit) F_MultiSelect.
		/// </summary>
		public bool F_MultiSelect
		{
			get
			{
				return pF_MultiSelect;
			}
			set
			{
				pF_MultiSelect = value;
			}
		}

		/// <summary>
		/// C#, Property (System.Boolean - bit) F_AddNewIfEmpty.
		/// </summary>
		public bool F_AddNewIfEmpty
		{
			get
			{
				return pF_AddNewIfEmpty;
			}
			set
			{
				pF_AddNewIfEmpty = value;
			}
		}

		/// <summary>
		/// C#, Property (System.String - nvarchar(4000)) F_StartupCmd.
		/// </summary>
		public string F_StartupCmd
		{
			get
			{
				// The parameterless Options_GetStartupCommands parses this value.
				return pF_StartupCmd;
			}
			set
			{
				pF_StartupCmd = value;
			}
		}

		/// <summary>
		/// C#, Property (System.Boolean - bit) F_NoSOAW.
		/// </summary>
		public bool F_NoSOAW
		{
			get
			{
				return pF_NoSOAW;
			}
			set
			{
				pF_NoSOAW = value;
			}
		}

		/// <summary>
		/// C#, Property (System.Boolean - bit) F_NoSSAW.
		/// </summary>
		public bool F_NoSSAW
		{
			get
			{
				return pF_NoSSAW;
			}
			set
			{
				pF_NoSSAW = value;
			}
		}

		/// <summary>
		/// C#, Property (System.Boolean - bit) F_AllowQuickFilter.
		/// </summary>
		public bool F_AllowQuickFilter
		{
			get
			{
				// Also read through __DayPilotAutoRefresh.
				return pF_AllowQuickFilter;
			}
			set
			{
				pF_AllowQuickFilter = value;
			}
		}

		/// <summary>
		/// C#, Property (System.Int32 - int) F_TreeWidth.
		/// </summary>
		public int F_TreeWidth
		{
			get
			{
				return pF_TreeWidth;
			}
			set
			{
				pF_TreeWidth = value;
			}
		}

		/// <summary>
		/// C#, Property (System.Int32 - int) F_TreeHeight.
		/// </summary>
		public int F_TreeHeight
		{
			get
			{
				return pF_TreeHeight;
			}
			set
			{
				pF_TreeHeight = value;
			}
		}

		/// <summary>
		/// C#, Property (System.String - nvarchar(100)) F_CustOrder.
		/// </summary>
		public string F_CustOrder
		{
			get
			{
				return pF_CustOrder;
			}
			set
			{
				pF_CustOrder = value;
			}
		}

		/// <summary>
		/// C#, Property (System.String - nvarchar(100)) F_TreeNullValue.
		/// </summary>
		public string F_TreeNullValue
		{
			get
			{
				return pF_TreeNullValue;
			}
			set
			{
				pF_TreeNullValue = value;
			}
		}

		/// <summary>
		/// C#, Property (System.Boolean - bit) F_LGT.
		/// </summary>
		public bool F_LGT
		{
			get
			{
				return pF_LGT;
			}
			set
			{
				pF_LGT = value;
			}
		}

		/// <summary>
		/// C#, Property (System.Int32 - int) F_pHeight.
		/// </summary>
		public int F_pHeight
		{
			get
			{
				return pF_pHeight;
			}
			set
			{
				pF_pHeight = value;
			}
		}

		/// <summary>
		/// C#, Property (System.Int32 - int) F_pWidth.
		/// </summary>
		public int F_pWidth
		{
			get
			{
				return pF_pWidth;
			}
			set
			{
				pF_pWidth = value;
			}
		}

		/// <summary>
		/// C#, Property (System.String - nvarchar(1000)) F_Child.
		/// </summary>
		public string F_Child
		{
			get
			{
				return pF_Child;
			}
			set
			{
				pF_Child = value;
			}
		}

		/// <summary>
		/// C#, Property (System.Int32 - int) F_DBTab.
		/// </summary>
		public int F_DBTab
		{
			get
			{
				return pF_DBTab;
			}
			set
			{
				pF_DBTab = value;
			}
		}

		/// <summary>
		/// C#, Property (System.Boolean - bit) F_ShowHelp.
		/// </summary>
		public bool F_ShowHelp
		{
			get
			{
				return pF_ShowHelp;
			}
			set
			{
				pF_ShowHelp = value;
			}
		}

		/// <summary>
		/// C#, Property (System.String - nvarchar(1000)) F_QSVariable.
		/// </summary>
		public string F_QSVariable
		{
			get
			{
				return pF_QSVariable;
			}
			set
			{
				pF_QSVariable = value;
			}
		}

		/// <summary>
		/// C#, Property (System.Boolean - bit) F_HideErr.
		/// </summary>
		public bool F_HideErr
		{
			get
			{
				return pF_HideErr;
			}
			set
			{
				pF_HideErr = value;
			}
		}

		/// <summary>
		/// C#, Property (System.String - nvarchar(100)) F_SectionName.
		/// </summary>
		public string F_SectionName
		{
			get
			{
				return pF_SectionName;
			}
			set
			{
				pF_SectionName = value;
			}
		}

		/// <summary>
		/// C#, Property (System.String - nvarchar(10)) F_GroupID.
		/// </summary>
		public string F_GroupID
		{
			get
			{
				return pF_GroupID;
			}
			set
			{
				pF_GroupID = value;
			}
		}

		/// <summary>
		/// C#, Property (System.Boolean - bit) F_AutoPageOff.
		/// </summary>
		public bool F_AutoPageOff
		{
			get
			{
				return pF_AutoPageOff;
			}
			set
			{
				pF_AutoPageOff = value;
			}
		}

		/// <summary>
		/// C#, Property (System.String - nvarchar(1000)) F_p1.
		/// </summary>
		public string F_p1
		{
			get
			{
				// Same field as F_OptTableUpd, so GetTableToUpdate sees whatever is assigned here.
				return pF_p1;
			}
			set
			{
				pF_p1 = value;
			}
		}

		/// <summary>
		/// C#, Property (System.String - nvarchar(1000)) F_p2.
		/// </summary>
		private string F_p2
		{
			// This property is private, so outside code reaches the p2 slot through
			// F_JScriptBlock. The instance DB_Update uses this accessor when it builds its
			// arguments.
			get
			{
				return pF_p2;
			}
			set
			{
				pF_p2 = value;
			}
		}

		/// <summary>
		/// C#, Property (System.Boolean - bit) F_b1.
		/// </summary>
		public bool F_b1
		{
			// Same field as F_LoadUpdateObject.
			get
			{
				return pF_b1;
			}
			set
			{
				pF_b1 = value;
			}
		}

		/// <summary>
		/// C#, Property (System.Boolean - bit) F_b2.
		/// </summary>
		public bool F_b2
		{
			// Same field as F_AllowEditPopUp, and so also the value behind __DayPilotChangeStyle.
			get
			{
				return pF_b2;
			}
			set
			{
				pF_b2 = value;
			}
		}

		/// <summary>
		/// C#, Property (System.Boolean - bit) F_ToTrans.
		/// </summary>
		public bool F_ToTrans
		{
			get
			{
				return pF_ToTrans;
			}
			set
			{
				pF_ToTrans = value;
			}
		}

		/// <summary>
		/// C#, Property (System.Boolean - bit) F_HideTitle.
		/// </summary>
		public bool F_HideTitle
		{
			get
			{
				return pF_HideTitle;
			}
			set
			{
				pF_HideTitle = value;
			}
		}

		/// <summary>
		/// C#, Property (System.String - nvarchar(100)) F_DefFField.
		/// </summary>
		public string F_DefFField
		{
			get
			{
				return pF_DefFField;
			}
			set
			{
				pF_DefFField = value;
			}
		}

		/// <summary>
		/// C#, Property (System.Boolean - bit) F_DynamicTitle.
		/// </summary>
		public bool F_DynamicTitle
		{
			get
			{
				return pF_DynamicTitle;
			}
			set
			{
				pF_DynamicTitle = value;
			}
		}

		/// <summary>
		/// C#, Property (System.Boolean - bit) F_AllowEditGrid.
		/// </summary>
		public bool F_AllowEditGrid
		{
			get
			{
				// Also reached as __DayPilotShowNavigator.
				return pF_AllowEditGrid;
			}
			set
			{
				pF_AllowEditGrid = value;
			}
		}
		/// <summary>
		/// C#, Property (System.Boolean - bit) F_EditDataspy.
		/// </summary>
		public bool F_EditDataspy
		{
			get
			{
				return pF_EditDataspy;
			}
			set
			{
				pF_EditDataspy = value;
			}
		}

		/// <summary>
		/// C#, Property (System.Boolean - bit) F_Customize.
		/// </summary>
		public bool F_Customize
		{
			get
			{
				// Also read through __DayPilotShowConfigure.
				return pF_Customize;
			}
			set
			{
				pF_Customize = value;
			}
		}

		/// <summary>
		/// C#, Property (System.String - nvarchar(1000)) F_CondFormatGrid.
		/// </summary>
		public string F_CondFormatGrid
		{
			get
			{
				return pF_CondFormatGrid;
			}
			set
			{
				pF_CondFormatGrid = value;
			}
		}
		/// <summary>
		/// C#, Property (System.Boolean - bit) F_TryCatchSQL.
		/// </summary>
		public bool F_TryCatchSQL
		{
			get
			{
				return pF_TryCatchSQL;
			}
			set
			{
				pF_TryCatchSQL = value;
			}
		}

		/// <summary>
		/// C#, Property (System.Boolean - bit) F_EnableSystemTran.
		/// </summary>
		public bool F_EnableSystemTran
		{
			get
			{
				return pF_EnableSystemTran;
			}
			set
			{
				pF_EnableSystemTran = value;
			}
		}

		public bool F_NoLoadList
		{
			get
			{
				// False both when the column was NULL and when the result set had no NoLoadList
				// column.
				return pF_NoLoadList;
			}
			set
			{
				pF_NoLoadList = value;
			}
		}

		/// <summary>
		/// C#, Property (System.Boolean - bit) F_ShowDayPilot.
		/// </summary>
		public bool F_ShowDayPilot
		{
			get
			{
				return pF_ShowDayPilot;
			}
			set
			{
				pF_ShowDayPilot = value;
			}
		}
		/// <summary>
		/// C#, Property (System.Boolean - bit) F_NoReset.
		/// </summary>
		public bool F_NoReset
		{
			get
			{
				return pF_NoReset;
			}
			set
			{
				pF_NoReset = value;
			}
		}
		/// <summary>
		/// C#, Property (System.Int32 - int) F_DayPilotWidth.
		/// </summary>
		public int F_DayPilotWidth
		{
			get
			{
				return pF_DayPilotWidth;
			}
			set
			{
				pF_DayPilotWidth = value;
			}
		}

		/// <summary>
		/// C#, Property (System.Int32 - int) F_DayPilotHeight.
		/// </summary>
		public int F_DayPilotHeight
		{
			get
			{
				return pF_DayPilotHeight;
			}
			set
			{
				pF_DayPilotHeight = value;
			}
		}
		/// <summary>
		/// C#, Property (System.String - nvarchar(4000)) F_SQLTLine.
		/// </summary>
		public string F_SQLTLine
		{
			get
			{
				return pF_SQLTLine;
			}
			set
			{
				pF_SQLTLine = value;
			}
		}

		/// <summary>
		/// C#, Property (System.Boolean - bit) F_TLinePostback.
		/// </summary>
		public bool F_TLinePostback
		{
			get
			{
				return pF_TLinePostback;
			}
			set
			{
				pF_TLinePostback = value;
			}
		}
		public bool F_AllowChangePK
		{
			get
			{
				return pF_AllowChangePK;
			}
			set
			{
				pF_AllowChangePK = value;
			}
		}
		public bool F_AllowNoLogin
		{
			get
			{
				// False when the AllowNoLogin column was absent from the loaded row as well as
				// when it was NULL.
				return pF_AllowNoLogin;
			}
			set
			{
				pF_AllowNoLogin = value;
			}
		}
		public string F_FilterOnChange
		{
			get
			{
				// Null when FilterOnChange was missing from the result set or stored as NULL.
				return pF_FilterOnChange;
			}
			set
			{
				pF_FilterOnChange = value;
			}
		}
		public string F_FieldTreeTooltipID
		{
			get
			{
				return pF_FieldTreeTooltipID;
			}
			set
			{
				pF_FieldTreeTooltipID = value;
			}
		}
		public int F_CurrentFilterCond
		{
			get
			{
				// 0 when nothing was loaded, since the constructor parses this value only from a
				// non-null cell.
				return pF_CurrentFilterCond;
			}
			set
			{
				pF_CurrentFilterCond = value;
			}
		}
		public string F_p3
		{
			get
			{
				// Same field as F_ZTitle.
				return pF_p3;
			}
			set
			{
				pF_p3 = value;
			}
		}

		public string F_p4
		{
			get
			{
				return pF_p4;
			}
			set
			{
				pF_p4 = value;
			}
		}
		public bool F_b3
		{
			get
			{
				// Same field as F_HidePopupButtons.
				return pF_b3;
			}
			set
			{
				pF_b3 = value;
			}
		}
		public bool F_b4
		{
			get
			{
				// Same field as F_HideDefaultFilter.
				return pF_b4;
			}
			set
			{
				pF_b4 = value;
			}
		}
		public bool F_ConfirmChanges
		{
			get
			{
				return pF_ConfirmChanges;
			}
			set
			{
				pF_ConfirmChanges = value;
			}
		}
		public string F_WorkflowID
		{
			get
			{
				return pF_WorkflowID;
			}
			set
			{
				pF_WorkflowID = value;
			}
		}

		public bool F_ReadOnly
		{
			get
			{
				return pF_Readonly;
			}
			set
			{
				pF_Readonly = value;
			}
		}

		public string F__UserID
		{
			get
			{
				// Null both when the _UserID column is absent and when it is NULL. DB_Update sends
				// a null value as DBNull through @_UserID.
				return pF__UserID;
			}
			set
			{
				pF__UserID = value;
			}
		}

		public bool F_ShowAudit
		{
			get
			{
				return pF_ShowAudit;
			}
			set
			{
				pF_ShowAudit = value;
			}
		}

		public string F_AdvOptions
		{
			get
			{
				// AdvOptionGet passes this text unchanged, so the shared parser receives null when
				// the column was absent or NULL.
				return pF_AdvOptions;
			}
			set
			{
				pF_AdvOptions = value;
			}
		}

		public string F_FormVersion
		{
			get
			{
				return pF_FormVersion;
			}
			set
			{
				pF_FormVersion = value;
			}
		}

		public bool F_IsLocked
		{
			get
			{
				return pF_IsLocked;
			}
			set
			{
				pF_IsLocked = value;
			}
		}

		public string F_LockedBy
		{
			get
			{
				return pF_LockedBy;
			}
			set
			{
				pF_LockedBy = value;
			}
		}

		public DateTime F_LockedDate
		{
			get
			{
				// DateTime.MinValue means no date was loaded. DB_Update maps it back to DBNull.
				return pF_LockedDate;
			}
			set
			{
				pF_LockedDate = value;
			}
		}

		public string F_DocReadyBlock
		{
			get
			{
				// Null when DocReadyBlock was missing from the row's table or NULL.
				return pF_DocReadyBlock;
			}
			set
			{
				pF_DocReadyBlock = value;
			}
		}

		public int F_GridWidthMin
		{
			get
			{
				return pF_GridWidthMin;
			}
			set
			{
				pF_GridWidthMin = value;
			}
		}

		public int F_GridHeightMin
		{
			get
			{
				return pF_GridHeightMin;
			}
			set
			{
				pF_GridHeightMin = value;
			}
		}

		public int F_FormWidthMin
		{
			get
			{
				return pF_FormWidthMin;
			}
			set
			{
				pF_FormWidthMin = value;
			}
		}

		public int F_FormHeightMin
		{
			get
			{
				return pF_FormHeightMin;
			}
			set
			{
				pF_FormHeightMin = value;
			}
		}
		public bool F_IsAdminForm
		{
			get
			{
				return pF_IsAdminForm;
			}
			set
			{
				pF_IsAdminForm = value;
			}
		}
		/// <summary>
		/// C#, Property (System.String - nvarchar(4000)) F_PostbackSQL.
		/// </summary>
		public string F_PostbackSQL
		{
			get
			{
				// Null when the PostbackSQL column is missing from the row's table as well as when
				// it is NULL.
				return pF_PostbackSQL;
			}
			set
			{
				pF_PostbackSQL = value;
			}
		}
		
		/// <summary>
		/// C#, Property (System.Boolean - bit) F_PivotForm.
		/// </summary>
		public bool F_PivotForm
		{
			get
			{
				// False unless the loaded row had a PivotForm column holding true.
				return pF_PivotForm;
			}
			set
			{
				pF_PivotForm = value;
			}
		}

		/// <summary>
		/// C#, Property (System.String - nvarchar(4000)) F_PivotSQL.
		/// </summary>
		
		public string F_PivotSQL
		{
			get
			{
				return pF_PivotSQL;
			}
			set
			{
				pF_PivotSQL = value;
			}
		}

		/// <summary>
		/// C#, Property (System.String - nvarchar(4000)) F_PivotGroupField.
		/// </summary>
		
		public string F_PivotGroupField
		{
			get
			{
				return pF_PivotGroupField;
			}
			set
			{
				pF_PivotGroupField = value;
			}
		}

		/// <summary>
		/// C#, Property (System.String - nvarchar(4000)) F_PivotAgregateFunc.
		/// </summary>
		
		public string F_PivotAgregateFunc
		{
			get
			{
				return pF_PivotAgregateFunc;
			}
			set
			{
				pF_PivotAgregateFunc = value;
			}
		}

		/// <summary>
		/// C#, Property (System.String - nvarchar(4000)) F_PivotAgregateField.
		/// </summary>

		public string F_PivotAgregateField
		{
			get
			{
				return pF_PivotAgregateField;
			}
			set
			{
				pF_PivotAgregateField = value;
			}
		}
		public bool F_GridMultiSelect
		{
			get
			{
				// False unless the loaded row had a GridMultiSelect column holding true.
				return pF_GridMultiSelect;
			}
			set
			{
				pF_GridMultiSelect = value;
			}
		}
		public bool F_GridDblClickCommandsEnabled
		{
			get
			{
				return pF_GridDblClickCommandsEnabled;
			}
			set
			{
				pF_GridDblClickCommandsEnabled = value;
			}
		}

		public string F_GridDblClickCommands
		{
			get
			{
				return pF_GridDblClickCommands;
			}
			set
			{
				pF_GridDblClickCommands = value;
			}
		}

		public string F_GridClickCommands
		{
			get
			{
				return pF_GridClickCommands;
			}
			set
			{
				pF_GridClickCommands = value;
			}
		}
		public bool F_GridClickCommandsEnabled
		{
			get
			{
				return pF_GridClickCommandsEnabled;
			}
			set
			{
				pF_GridClickCommandsEnabled = value;
			}
		}

		public string F_jsDoReady
		{
			get
			{
				// Null when jsDoReady was absent or NULL. DB_Update sends it as @jsDoReady with
				// the usual DBNull mapping.
				return pF_jsDoReady;
			}
			set
			{
				pF_jsDoReady = value;
			}
		}

		public string F_CustomFormValue1
		{
			// The short accessors here behave exactly like the longer ones above. The value is
			// loaded only when the CustomFormValue1 column exists.
			get { return pF_CustomFormValue1; }
			set { pF_CustomFormValue1 = value; }
		}

		public string F_CustomFormValue2
		{
			get { return pF_CustomFormValue2; }
			set { pF_CustomFormValue2 = value; }
		}

		public string F_CustomFormValue3
		{
			get { return pF_CustomFormValue3; }
			set { pF_CustomFormValue3 = value; }
		}

		public string F_CustomFormValue4
		{
			get { return pF_CustomFormValue4; }
			set { pF_CustomFormValue4 = value; }
		}

		public string F_CustomFormValue5
		{
			get { return pF_CustomFormValue5; }
			set { pF_CustomFormValue5 = value; }
		}

		public bool F_SpeedTest
		{
			get
			{
				// False unless the SpeedTest column was present and true. DB_Update always sends
				// it as @SpeedTest.
				return pF_SpeedTest;
			}
			set
			{
				pF_SpeedTest = value;
			}
		}

		// special implementation
		public bool F_LoadUpdateObject { set { pF_b1 = value; } get { return pF_b1; } }
		public string F_OptTableUpd { set { pF_p1 = value; } get { return pF_p1; } }
		/// <summary>
		/// A second name for b2. It is also the target of __DayPilotChangeStyle, so three
		/// properties share one saved flag.
		/// </summary>
		public bool F_AllowEditPopUp { set { pF_b2 = value; } get { return pF_b2; } }
		public bool F_HidePopupButtons { set { pF_b3 = value; } get { return pF_b3; } }
		public string F_ZTitle { set { pF_p3 = value; } get { return pF_p3; } }
		public bool F_HideDefaultFilter { set { pF_b4 = value; } get { return pF_b4; } }
		public string F_JScriptBlock { set { pF_p2 = value; } get { return pF_p2; } }

		/// <summary>
		/// Parses pF_ObjType with Enum.Parse on every read. "DTE" gives eFormType.DTE, and "4" also
		/// gives DTE. Null throws ArgumentNullException, and an unknown name or different casing
		/// throws ArgumentException. The setter stores the member name, so assigning eFormType.CAL
		/// stores "CAL", which fits the nvarchar(4) size given on F_ObjType.
		/// </summary>
		public dtVS_Forms.eFormType __ObjType { get { return (eFormType)Enum.Parse(typeof(eFormType), pF_ObjType); } set { pF_ObjType = value.ToString(); } }
		public bool __DayPilotAutoRefresh { get { return F_AllowQuickFilter; } set { F_AllowQuickFilter = value; } }
		public bool __DayPilotShowConfigure { get { return F_Customize; } set { F_Customize = value; } }
		/// <summary>
		/// Shares AllowSorting, so one form cannot hold different values for the two.
		/// </summary>
		public bool __DayPilotChangeView { get { return F_AllowSorting; } set { F_AllowSorting = value; } }
		public bool __DayPilotChangeStyle { get { return F_AllowEditPopUp; } set { F_AllowEditPopUp = value; } }
		public bool __DayPilotShowNavigator { get { return F_AllowEditGrid; } set { F_AllowEditGrid = value; } }

		#endregion //Public Properties

		#region Save Methods

		/// <summary>
		/// C#, Method 'VS_Forms_Update'
		/// Updates this instance's properties in the database.
		/// </summary>
		public static dtVS_Forms DB_Update(string _FormID, string _QueryStringGridFieldID, string _QueryStringFieldID,
															string _QueryStringFieldUserID, string _Title, string _SQLSelect, string _SQLGridSelect,
															string _SQLUpdate, string _SQLDelete, bool _IsVirtualTable, bool _InDebug,
															bool _ShowSaveButton, bool _ShowDeleteButton, bool _ShowNewButton, string _PopupReturn,
															int _GridHeight, int _GridWidth, int _EditAreaWidth, int _EditAreaHeight,
															int _GridHeaderHeight, bool _ShowGrid, bool _ShowTree, bool _GTAutoSize, 
															string _TableName, string _TablePrefix, string _SQLTreeSelect,
															bool _AllowExcelExport, string _ButtonTextNew, string _ButtonTextDelete,
															string _ButtonTextSave, string _FieldTreeDescription, string _FieldTreeID,
															string _FieldTreeParentID, string _FormDescription, bool _NoOverrideDefaulByLink,
															string _PreLoadDefault, string _AdminWhere, string _UserWhere, int _PageSize, 
															bool _AllowSorting, bool _AllowPagging, bool _ShowFilter, string _AddWhere,
															string _RegisterVariable, string _UpdateObject, string _UserID, string _LangID,
															bool _ShowDataSpy, string _AltSavePrompt, string _AltRequirePrompt, string _AltRecCountPrompt,
															bool _DisableSGWhere, bool _DisableSOWhere, string _ObjType, bool _ShowTLine,
															int _TLGroupWidth, int _RowHeight, bool _RemHTMLTag, bool _MultiSelect,
															bool _AddNewIfEmpty, string _StartupCmd, bool _NoSOAW, bool _NoSSAW,
															bool _AllowQuickFilter, int _TreeWidth, int _TreeHeight,
															string _CustOrder, string _TreeNullValue, bool _LGT, int _pHeight,
															int _pWidth, string _Child, int _DBTab, bool _ShowHelp,
															string _QSVariable, bool _HideErr, string _SectionName, string _GroupID,
															bool _AutoPageOff, string _p1, string _p2, bool _b1, bool _b2, bool _ToTrans,
															bool _HideTitle, string _DefFField, bool _DynamicTitle, bool _AllowEditGrid,
															bool _EditDataspy, bool _Customize, string _CondFormatGrid, bool _TryCatchSQL,
															bool _EnableSystemTran, bool _NoLoadList, bool _ShowDayPilot, bool _NoReset,
															int _DayPilotWidth, int _DayPilotHeight, string _SQLTLine, bool _TLinePostback,
															bool _AllowChangePK, bool _AllowNoLogin, string _FilterOnChange,
															string _FieldTreeTooltipID, int _CurrentFilterCond, string _p3, string _p4, 
															bool _b3, bool _b4, bool _ConfirmChanges, string _WorkflowID, bool _Readonly, 
															string __UserID, bool _ShowAudit, string _AdvOptions, string _FormVersion, 
															bool _IsLocked, string _LockedBy, DateTime _LockedDate,
															string _jsDoReady, string _CustomFormValue1, string _CustomFormValue2,
															string _CustomFormValue3, string _CustomFormValue4, string _CustomFormValue5,
															bool _SpeedTest)
		{
			// @FormID alone is InputOutput with an explicit string type and a size of 50, so the
			// procedure can return a key of up to 50 characters. Strings are mapped from null to
			// DBNull because ADO.NET treats a parameter whose Value is null as not supplied,
			// whereas DBNull sends an explicit SQL NULL. Bool and int arguments cannot be null and
			// go through as they are.
			SqlParameter[] spa = {
										new SqlParameter("@FormID", _FormID) { Direction = ParameterDirection.InputOutput, DbType = DbType.String, Size = 50 },
										new SqlParameter("@QueryStringGridFieldID", (_QueryStringGridFieldID != null ? (object)_QueryStringGridFieldID : DBNull.Value)),
										new SqlParameter("@QueryStringFieldID", (_QueryStringFieldID != null ? (object)_QueryStringFieldID : DBNull.Value)),
										new SqlParameter("@QueryStringFieldUserID", (_QueryStringFieldUserID != null ? (object)_QueryStringFieldUserID : DBNull.Value)),
										new SqlParameter("@Title", (_Title != null ? (object)_Title : DBNull.Value)),
										new SqlParameter("@SQLSelect", (_SQLSelect != null ? (object)_SQLSelect : DBNull.Value)),
										new SqlParameter("@SQLGridSelect", (_SQLGridSelect != null ? (object)_SQLGridSelect : DBNull.Value)),
										new SqlParameter("@SQLUpdate", (_SQLUpdate != null ? (object)_SQLUpdate : DBNull.Value)),
										new SqlParameter("@SQLDelete", (_SQLDelete != null ? (object)_SQLDelete : DBNull.Value)),
										new SqlParameter("@IsVirtualTable", _IsVirtualTable),
										new SqlParameter("@InDebug", _InDebug),
										new SqlParameter("@ShowSaveButton", _ShowSaveButton),
										new SqlParameter("@ShowDeleteButton", _ShowDeleteButton),
										new SqlParameter("@ShowNewButton", _ShowNewButton),
										new SqlParameter("@PopupReturn", (_PopupReturn != null ? (object)_PopupReturn : DBNull.Value)),
										new SqlParameter("@GridHeight", _GridHeight),
										new SqlParameter("@GridWidth", _GridWidth),
										new SqlParameter("@EditAreaWidth", _EditAreaWidth),
										new SqlParameter("@EditAreaHeight", _EditAreaHeight),
										new SqlParameter("@GridHeaderHeight", _GridHeaderHeight),
										new SqlParameter("@ShowGrid", _ShowGrid),
										new SqlParameter("@ShowTree", _ShowTree),
										new SqlParameter("@GTAutoSize", _GTAutoSize),
										new SqlParameter("@TableName", (_TableName != null ? (object)_TableName : DBNull.Value)),
										new SqlParameter("@TablePrefix", (_TablePrefix != null ? (object)_TablePrefix : DBNull.Value)),
										new SqlParameter("@SQLTreeSelect", (_SQLTreeSelect != null ? (object)_SQLTreeSelect : DBNull.Value)),
										new SqlParameter("@AllowExcelExport", _AllowExcelExport),
										new SqlParameter("@ButtonTextNew", (_ButtonTextNew != null ? (object)_ButtonTextNew : DBNull.Value)),
										new SqlParameter("@ButtonTextDelete", (_ButtonTextDelete != null ? (object)_ButtonTextDelete : DBNull.Value)),
										new SqlParameter("@ButtonTextSave", (_ButtonTextSave != null ? (object)_ButtonTextSave : DBNull.Value)),
										new SqlParameter("@FieldTreeDescription", (_FieldTreeDescription != null ? (object)_FieldTreeDescription : DBNull.Value)),
										new SqlParameter("@FieldTreeID", (_FieldTreeID != null ? (object)_FieldTreeID : DBNull.Value)),
										new SqlParameter("@FieldTreeParentID", (_FieldTreeParentID != null ? (object)_FieldTreeParentID : DBNull.Value)),
										new SqlParameter("@FormDescription", (_FormDescription != null ? (object)_FormDescription : DBNull.Value)),
										new SqlParameter("@NoOverrideDefaulByLink", _NoOverrideDefaulByLink),
										new SqlParameter("@PreLoadDefault", (_PreLoadDefault != null ? (object)_PreLoadDefault : DBNull.Value)),
										new SqlParameter("@AdminWhere", (_AdminWhere != null ? (object)_AdminWhere : DBNull.Value)),
										new SqlParameter("@UserWhere", (_UserWhere != null ? (object)_UserWhere : DBNull.Value)),
										new SqlParameter("@PageSize", _PageSize),
										new SqlParameter("@AllowSorting", _AllowSorting),
										new SqlParameter("@AllowPagging", _AllowPagging),
										new SqlParameter("@ShowFilter", _ShowFilter),
										new SqlParameter("@AddWhere", (_AddWhere != null ? (object)_AddWhere : DBNull.Value)),
										new SqlParameter("@RegisterVariable", (_RegisterVariable != null ? (object)_RegisterVariable : DBNull.Value)),
										new SqlParameter("@UpdateObject", (_UpdateObject != null ? (object)_UpdateObject : DBNull.Value)),
										new SqlParameter("@UserID", (_UserID != null ? (object)_UserID : DBNull.Value)),
										new SqlParameter("@LangID", (_LangID != null ? (object)_LangID : DBNull.Value)),
										new SqlParameter("@ShowDataSpy", _ShowDataSpy),
										new SqlParameter("@AltSavePrompt", (_AltSavePrompt != null ? (object)_AltSavePrompt : DBNull.Value)),
										new SqlParameter("@AltRequirePrompt", (_AltRequirePrompt != null ? (object)_AltRequirePrompt : DBNull.Value)),
										new SqlParameter("@AltRecCountPrompt", (_AltRecCountPrompt != null ? (object)_AltRecCountPrompt : DBNull.Value)),
										new SqlParameter("@DisableSGWhere", _DisableSGWhere),
										new SqlParameter("@DisableSOWhere", _DisableSOWhere),
										new SqlParameter("@ObjType", (_ObjType != null ? (object)_ObjType : DBNull.Value)),
										new SqlParameter("@ShowTLine", _ShowTLine),
										new SqlParameter("@TLGroupWidth", _TLGroupWidth),
										new SqlParameter("@RowHeight", _RowHeight),
										new SqlParameter("@RemHTMLTag", _RemHTMLTag),
										new SqlParameter("@MultiSelect", _MultiSelect),
										new SqlParameter("@AddNewIfEmpty", _AddNewIfEmpty),
										new SqlParameter("@StartupCmd", (_StartupCmd != null ? (object)_StartupCmd : DBNull.Value)),
										new SqlParameter("@NoSOAW", _NoSOAW),
										new SqlParameter("@NoSSAW", _NoSSAW),
										new SqlParameter("@AllowQuickFilter", _AllowQuickFilter),
										new SqlParameter("@TreeWidth", _TreeWidth),
										new SqlParameter("@TreeHeight", _TreeHeight),
										new SqlParameter("@CustOrder", (_CustOrder != null ? (object)_CustOrder : DBNull.Value)),
										new SqlParameter("@TreeNullValue", (_TreeNullValue != null ? (object)_TreeNullValue : DBNull.Value)),
										new SqlParameter("@LGT", _LGT),
										new SqlParameter("@pHeight", _pHeight),
										new SqlParameter("@pWidth", _pWidth),
										new SqlParameter("@Child", (_Child != null ? (object)_Child : DBNull.Value)),
										new SqlParameter("@DBTab", _DBTab),
										new SqlParameter("@ShowHelp", _ShowHelp),
										new SqlParameter("@QSVariable", (_QSVariable != null ? (object)_QSVariable : DBNull.Value)),
										new SqlParameter("@HideErr", _HideErr),
										new SqlParameter("@SectionName", (_SectionName != null ? (object)_SectionName : DBNull.Value)),
										new SqlParameter("@GroupID", (_GroupID != null ? (object)_GroupID : DBNull.Value)),
										new SqlParameter("@AutoPageOff", _AutoPageOff),
										new SqlParameter("@p1", (_p1 != null ? (object)_p1 : DBNull.Value)),
										new SqlParameter("@p2", (_p2 != null ? (object)_p2 : DBNull.Value)),
										new SqlParameter("@b1", _b1),
										new SqlParameter("@b2", _b2),
										new SqlParameter("@ToTrans", _ToTrans),
										new SqlParameter("@HideTitle", _HideTitle),
										new SqlParameter("@DefFField", (_DefFField != null ? (object)_DefFField : DBNull.Value)),
										new SqlParameter("@DynamicTitle", _DynamicTitle),
										new SqlParameter("@AllowEditGrid", _AllowEditGrid),
										new SqlParameter("@EditDataspy", _EditDataspy),
										new SqlParameter("@Customize", _Customize),
										new SqlParameter("@CondFormatGrid", (_CondFormatGrid != null ? (object)_CondFormatGrid : DBNull.Value)),
										new SqlParameter("@TryCatchSQL", _TryCatchSQL),
										new SqlParameter("@EnableSystemTran", _EnableSystemTran),
										new SqlParameter("@NoLoadList", _NoLoadList) ,
										new SqlParameter("@ShowDayPilot", _ShowDayPilot),
										new SqlParameter("@NoReset", _NoReset),
										new SqlParameter("@DayPilotWidth", _DayPilotWidth),
										new SqlParameter("@DayPilotHeight", _DayPilotHeight),
										new SqlParameter("@SQLTLine", (_SQLTLine != null ? (object)_SQLTLine : DBNull.Value)),
										new SqlParameter("@TLinePostback", _TLinePostback),
										new SqlParameter("@AllowChangePK", _AllowChangePK),
										new SqlParameter("@AllowNoLogin", _AllowNoLogin),
										new SqlParameter("@FilterOnChange", (_FilterOnChange != null ? (object)_FilterOnChange : DBNull.Value)),
										new SqlParameter("@FieldTreeTooltipID", (_FieldTreeTooltipID != null ? (object)_FieldTreeTooltipID : DBNull.Value)),
										new SqlParameter("@CurrentFilterCond", (_CurrentFilterCond)),
										new SqlParameter("@p3", (_p3 != null ? (object)_p3 : DBNull.Value)),
										new SqlParameter("@p4", (_p4 != null ? (object)_p4 : DBNull.Value)),
										new SqlParameter("@b3", _b3),
										new SqlParameter("@b4", _b4),
										new SqlParameter("@ConfirmChanges", _ConfirmChanges),
                                        new SqlParameter("@WorkflowID", (_WorkflowID != null ? (object)_WorkflowID : DBNull.Value)),
										new SqlParameter("@Readonly", _Readonly),
										new SqlParameter("@_UserID", (__UserID != null ? (object)__UserID : DBNull.Value)),
										new SqlParameter("@ShowAudit", _ShowAudit),
										new SqlParameter("@AdvOptions", (_AdvOptions != null ? (object)_AdvOptions : DBNull.Value)),
										new SqlParameter("@FormVersion", (_FormVersion != null ? (object)_FormVersion : DBNull.Value)),
										new SqlParameter("@IsLocked", _IsLocked),
										new SqlParameter("@LockedBy", (_LockedBy != null ? (object)_LockedBy : DBNull.Value)),
										new SqlParameter("@LockedDate", (_LockedDate != DateTime.MinValue ? (object)_LockedDate : DBNull.Value)),
										new SqlParameter("@jsDoReady", (_jsDoReady != null ? (object)_jsDoReady : DBNull.Value)),
										new SqlParameter("@CustomFormValue1", (_CustomFormValue1 != null ? (object)_CustomFormValue1 : DBNull.Value)),
										new SqlParameter("@CustomFormValue2", (_CustomFormValue2 != null ? (object)_CustomFormValue2 : DBNull.Value)),
										new SqlParameter("@CustomFormValue3", (_CustomFormValue3 != null ? (object)_CustomFormValue3 : DBNull.Value)),
										new SqlParameter("@CustomFormValue4", (_CustomFormValue4 != null ? (object)_CustomFormValue4 : DBNull.Value)),
										new SqlParameter("@CustomFormValue5", (_CustomFormValue5 != null ? (object)_CustomFormValue5 : DBNull.Value)),
										new SqlParameter("@SpeedTest", _SpeedTest)};
			// The helper runs VS_Forms_Update with this array and returns a parameter collection.
			// Output values such as @FormID are read from that collection after the call.
			SqlParameterCollection reader = DataReader.MSSQL_DB_Update("VS_Forms_Update", spa);

			// The result is a new instance filled from the arguments, not reread from the table.
			// Only F_FormID comes from the procedure, through the @FormID output, so values the
			// procedure changes or defaults are not reflected. The cast requires that output to be
			// a string; a DBNull value would throw InvalidCastException.
			return new dtVS_Forms()
			{
				F_FormID = (string)reader["@FormID"].Value,
				F_QueryStringGridFieldID = _QueryStringGridFieldID,
				F_QueryStringFieldID = _QueryStringFieldID,
				F_QueryStringFieldUserID = _QueryStringFieldUserID,
				F_Title = _Title,
				F_SQLSelect = _SQLSelect,
				F_SQLGridSelect = _SQLGridSelect,
				F_SQLUpdate = _SQLUpdate,
				F_SQLDelete = _SQLDelete,
				F_IsVirtualTable = _IsVirtualTable,
				F_InDebug = _InDebug,
				F_ShowSaveButton = _ShowSaveButton,
				F_ShowDeleteButton = _ShowDeleteButton,
				F_ShowNewButton = _ShowNewButton,
				F_PopupReturn = _PopupReturn,
				F_GridHeight = _GridHeight,
				F_GridWidth = _GridWidth,
				F_EditAreaWidth = _EditAreaWidth,
				F_EditAreaHeight = _EditAreaHeight,
				F_GridHeaderHeight = _GridHeaderHeight,
				F_ShowGrid = _ShowGrid,
				F_ShowTree = _ShowTree,
				F_GTAutoSize = _GTAutoSize,
				F_TableName = _TableName,
				F_TablePrefix = _TablePrefix,
				F_SQLTreeSelect = _SQLTreeSelect,
				F_AllowExcelExport = _AllowExcelExport,
				F_ButtonTextNew = _ButtonTextNew,
				F_ButtonTextDelete = _ButtonTextDelete,
				F_ButtonTextSave = _ButtonTextSave,
				F_FieldTreeDescription = _FieldTreeDescription,
				F_FieldTreeID = _FieldTreeID,
				F_FieldTreeParentID = _FieldTreeParentID,
				F_FormDescription = _FormDescription,
				F_NoOverrideDefaulByLink = _NoOverrideDefaulByLink,
				F_PreLoadDefault = _PreLoadDefault,
				F_AdminWhere = _AdminWhere,
				F_UserWhere = _UserWhere,
				F_PageSize = _PageSize,
				F_AllowSorting = _AllowSorting,
				F_AllowPagging = _AllowPagging,
				F_ShowFilter = _ShowFilter,
				F_AddWhere = _AddWhere,
				F_RegisterVariable = _RegisterVariable,
				F_UpdateObject = _UpdateObject,
				F_UserID = _UserID,
				F_LangID = _LangID,
				F_ShowDataSpy = _ShowDataSpy,
				F_AltSavePrompt = _AltSavePrompt,
				F_AltRequirePrompt = _AltRequirePrompt,
				F_AltRecCountPrompt = _AltRecCountPrompt,
				F_DisableSGWhere = _DisableSGWhere,
				F_DisableSOWhere = _DisableSOWhere,
				F_ObjType = _ObjType,
				F_ShowTLine = _ShowTLine,
				F_TLGroupWidth = _TLGroupWidth,
				F_RowHeight = _RowHeight,
				F_RemHTMLTag = _RemHTMLTag,
				F_MultiSelect = _MultiSelect,
				F_AddNewIfEmpty = _AddNewIfEmpty,
				F_StartupCmd = _StartupCmd,
				F_NoSOAW = _NoSOAW,
				F_NoSSAW = _NoSSAW,
				F_AllowQuickFilter = _AllowQuickFilter,
				F_TreeWidth = _TreeWidth,
				F_TreeHeight = _TreeHeight,
				F_CustOrder = _CustOrder,
				F_TreeNullValue = _TreeNullValue,
				F_LGT = _LGT,
				F_pHeight = _pHeight,
				F_pWidth = _pWidth,
				F_Child = _Child,
				F_DBTab = _DBTab,
				F_ShowHelp = _ShowHelp,
				F_QSVariable = _QSVariable,
				F_HideErr = _HideErr,
				F_SectionName = _SectionName,
				F_GroupID = _GroupID,
				F_AutoPageOff = _AutoPageOff,
				F_p1 = _p1,
				F_p2 = _p2,
				F_b1 = _b1,
				F_b2 = _b2,
				F_ToTrans = _ToTrans,
				F_HideTitle = _HideTitle,
				F_DefFField = _DefFField,
				F_DynamicTitle = _DynamicTitle,
				F_AllowEditGrid = _AllowEditGrid,
				F_EditDataspy = _EditDataspy,
				F_Customize = _Customize,
				F_CondFormatGrid = _CondFormatGrid,
				F_TryCatchSQL = _TryCatchSQL,
				F_EnableSystemTran = _EnableSystemTran,
				F_NoLoadList = _NoLoadList,
				F_ShowDayPilot = _ShowDayPilot,
				F_NoReset = _NoReset,
				F_DayPilotWidth = _DayPilotWidth,
				F_DayPilotHeight = _DayPilotHeight,
				F_SQLTLine = _SQLTLine,
				F_TLinePostback = _TLinePostback,
				F_AllowChangePK = _AllowChangePK,
				F_AllowNoLogin = _AllowNoLogin,
				F_FilterOnChange = _FilterOnChange,
				F_FieldTreeTooltipID = _FieldTreeTooltipID,
				F_CurrentFilterCond = _CurrentFilterCond,
				F_p3 = _p3,
				F_p4 = _p4,
				F_b3 = _b3,
				F_b4 = _b4,
				F_ConfirmChanges = _ConfirmChanges,
				F_WorkflowID = _WorkflowID,
				F_ReadOnly = _Readonly,
				F__UserID = __UserID,
				F_ShowAudit = _ShowAudit,
				F_AdvOptions = _AdvOptions,
				F_FormVersion = _FormVersion,
				F_IsLocked = _IsLocked,
				F_LockedBy = _LockedBy,
				F_LockedDate = _LockedDate,
				F_jsDoReady = _jsDoReady,
				F_CustomFormValue1 = _CustomFormValue1,
				F_CustomFormValue2 = _CustomFormValue2,
				F_CustomFormValue3 = _CustomFormValue3,
				F_CustomFormValue4 = _CustomFormValue4,
				F_CustomFormValue5 = _CustomFormValue5,
				F_SpeedTest = _SpeedTest
			};
		}

		/// <summary>
		/// Instance form of the save. It returns the new object and leaves this instance unchanged,
		/// so a key returned by the procedure is visible only on the returned object.
		/// </summary>
		public dtVS_Forms DB_Update()
		{
			// The arguments must follow the static signature's order exactly. Many neighbouring
			// parameters share a type, so a swapped pair still compiles and silently saves into
			// the wrong column.
			return DB_Update(this.F_FormID, this.F_QueryStringGridFieldID, this.F_QueryStringFieldID, this.F_QueryStringFieldUserID, this.F_Title, this.F_SQLSelect, this.F_SQLGridSelect, this.F_SQLUpdate, this.F_SQLDelete, this.F_IsVirtualTable, this.F_InDebug, this.F_ShowSaveButton, this.F_ShowDeleteButton, this.F_ShowNewButton, this.F_PopupReturn, this.F_GridHeight, this.F_GridWidth, this.F_EditAreaWidth, this.F_EditAreaHeight, this.F_GridHeaderHeight, this.F_ShowGrid, this.F_ShowTree, this.F_GTAutoSize, this.F_TableName, this.F_TablePrefix, this.F_SQLTreeSelect, this.F_AllowExcelExport, this.F_ButtonTextNew, this.F_ButtonTextDelete, this.F_ButtonTextSave, this.F_FieldTreeDescription, this.F_FieldTreeID, this.F_FieldTreeParentID, this.F_FormDescription, this.F_NoOverrideDefaulByLink, this.F_PreLoadDefault, this.F_AdminWhere, this.F_UserWhere, this.F_PageSize, this.F_AllowSorting, this.F_AllowPagging, this.F_ShowFilter, this.F_AddWhere, this.F_RegisterVariable, this.F_UpdateObject, this.F_UserID, this.F_LangID, this.F_ShowDataSpy, this.F_AltSavePrompt, this.F_AltRequirePrompt, this.F_AltRecCountPrompt, this.F_DisableSGWhere, this.F_DisableSOWhere, this.F_ObjType, this.F_ShowTLine, this.F_TLGroupWidth, this.F_RowHeight, this.F_RemHTMLTag, this.F_MultiSelect, this.F_AddNewIfEmpty, this.F_StartupCmd, this.F_NoSOAW, this.F_NoSSAW, this.F_AllowQuickFilter, this.F_TreeWidth, this.F_TreeHeight, this.F_CustOrder, this.F_TreeNullValue, this.F_LGT, this.F_pHeight, this.F_pWidth, this.F_Child, this.F_DBTab, this.F_ShowHelp, this.F_QSVariable, this.F_HideErr, this.F_SectionName, this.F_GroupID, this.F_AutoPageOff, this.F_p1, this.F_p2, this.F_b1, this.F_b2, this.F_ToTrans, this.F_HideTitle, this.F_DefFField, this.F_DynamicTitle, this.F_AllowEditGrid, this.F_EditDataspy, this.F_Customize, this.F_CondFormatGrid, this.F_TryCatchSQL, this.F_EnableSystemTran, this.F_NoLoadList, this.F_ShowDayPilot, this.F_NoReset, this.F_DayPilotWidth, this.F_DayPilotHeight, this.F_SQLTLine, this.F_TLinePostback, this.F_AllowChangePK, this.F_AllowNoLogin, this.F_FilterOnChange, this.F_FieldTreeTooltipID, this.F_CurrentFilterCond, this.F_p3, this.F_p4, this.F_b3, this.F_b4, this.F_ConfirmChanges, this.F_WorkflowID, this.F_ReadOnly, this.F__UserID, this.F_ShowAudit, this.F_AdvOptions, this.F_FormVersion, this.F_IsLocked, this.F_LockedBy, this.F_LockedDate,this.F_jsDoReady, this.F_CustomFormValue1,this.F_CustomFormValue2, this.F_CustomFormValue3,this.F_CustomFormValue4, this.F_CustomFormValue5, this.F_SpeedTest);
		}
		#endregion //Save Methods

		#region Remove Methods

		/// <summary>
		/// C#, Method 'VS_Forms_Remove'
		/// Removes the current object's record from the database.
		/// </summary>
		public static void DB_Remove(string _FormID)
		{
			// Sends only the key. Which records VS_Forms_Remove deletes is decided by the
			// procedure.
			DataReader.MSSQL_DB_Remove("VS_Forms_Remove",
									  new SqlParameter("@FormID", _FormID));
		}
		#endregion //Remove Methods

		#region GetByID Methods

		/// <summary>
		/// C#, Method 'VS_Forms_GetByID'
		/// Gets and fills an instance if the current object's properties.
		/// </summary>
		public static dtVS_Forms DB_GetByID(string _FormID)
		{
			// Returns the single object the helper builds from the procedure's result, cast to
			// dtVS_Forms. The cast throws if the helper hands back another type, and passes a null
			// through.
			return (dtVS_Forms)DataReader.MSSQL_DB_GetRow(typeof(dtVS_Forms), "VS_Forms_GetByID",
									  new SqlParameter("@FormID", _FormID));
		}

		#endregion //GetByID Methods

		#region GetAll Methods

		/// <summary>
		/// C#, Method 'VS_Forms_Get'
		/// </summary>
		public static dtVS_Forms[] DB_Get()
		{
			// Calls VS_Forms_Get without parameters and casts the helper's result to an array of
			// this type.
			return (dtVS_Forms[])DataReader.MSSQL_DB_Get(typeof(dtVS_Forms), "VS_Forms_Get");
		}
		#endregion //GetAll Methods

		#region Search Methods

		/// <summary>
		/// C#, Method 'VS_Forms_Search'
		/// Searches for a record in the database, criteria are filted by the passed parameters.  Only properties that have non-default values are used in the search.
		/// </summary>
		public static dtVS_Forms[] DB_Search(string _FormID, string _QueryStringGridFieldID, string _QueryStringFieldID,
															string _QueryStringFieldUserID, string _Title, string _SQLSelect, string _SQLGridSelect,
															string _SQLUpdate, string _SQLDelete, bool _IsVirtualTable, bool _InDebug,
															bool _ShowSaveButton, bool _ShowDeleteButton, bool _ShowNewButton, string _PopupReturn,
															int _GridHeight, int _GridWidth, int _EditAreaWidth, int _EditAreaHeight,
															int _GridHeaderHeight, bool _ShowGrid, bool _ShowTree, bool _GTAutoSize, 
															string _TableName, string _TablePrefix, string _SQLTreeSelect, 
															bool _AllowExcelExport, string _ButtonTextNew, string _ButtonTextDelete, 
															string _ButtonTextSave, string _FieldTreeDescription, string _FieldTreeID,
															string _FieldTreeParentID, string _FormDescription, bool _NoOverrideDefaulByLink, 
															string _PreLoadDefault, string _AdminWhere, string _UserWhere, int _PageSize, 
															bool _AllowSorting, bool _AllowPagging, bool _ShowFilter, string _AddWhere, 
															string _RegisterVariable, string _UpdateObject, string _UserID, string _LangID, 
															bool _ShowDataSpy, string _AltSavePrompt, string _AltRequirePrompt, string _AltRecCountPrompt, 
															bool _DisableSGWhere, bool _DisableSOWhere, string _ObjType, bool _ShowTLine, 
															int _TLGroupWidth, int _RowHeight, bool _RemHTMLTag, bool _MultiSelect, 
															bool _AddNewIfEmpty, string _StartupCmd, bool _NoSOAW, bool _NoSSAW,
															bool _AllowQuickFilter, int _TreeWidth, int _TreeHeight, 
															string _CustOrder, string _TreeNullValue, bool _LGT, int _pHeight, 
															int _pWidth, string _Child, int _DBTab, bool _ShowHelp, 
															string _QSVariable, bool _HideErr, string _SectionName, string _GroupID, 
															bool _AutoPageOff, string _p1, string _p2, bool _b1, bool _b2, bool _ToTrans,
															bool _HideTitle, string _DefFField, bool _DynamicTitle, bool _AllowEditGrid,
															bool _EditDataspy, bool _Customize, string _CondFormatGrid, bool _TryCatchSQL,
															bool _EnableSystemTran, bool _NoLoadList, bool _ShowDayPilot, bool _NoReset,
															int _DayPilotWidth, int _DayPilotHeight, string _SQLTLine,bool _TLinePostback,
															bool _AllowChangePK, bool _AllowNoLogin, string _FilterOnChange, 
															string _FieldTreeTooltipID, int _CurrentFilterCond, string _p3, string _p4, 
															bool _b3, bool _b4, bool _ConfirmChanges, string _WorkflowID, bool _ShowAudit,
															string _AdvOptions, string _FormVersion, bool _IsLocked, 
															string _LockedBy, DateTime _LockedDate, string _jsDoReady,
															string _CustomFormValue1, string _CustomFormValue2,
															string _CustomFormValue3, string _CustomFormValue4, string _CustomFormValue5,
															bool _SpeedTest)
		{
			// Most text arguments go in raw here, unlike in DB_Update. Only the lock date,
			// jsDoReady and the five CustomFormValue arguments get the DBNull mapping. A raw null
			// string becomes a parameter with a null Value, which ADO.NET sends as not supplied,
			// so the procedure's own default for that parameter applies, or SQL Server reports a
			// missing parameter if it has none. Bools and ints are always sent, so false and 0
			// reach the procedure as values.
			SqlParameter[] spa = { new SqlParameter("@FormID", _FormID),
									new SqlParameter("@QueryStringGridFieldID", _QueryStringGridFieldID),
									new SqlParameter("@QueryStringFieldID", _QueryStringFieldID),
									new SqlParameter("@QueryStringFieldUserID", _QueryStringFieldUserID),
									new SqlParameter("@Title", _Title),
									new SqlParameter("@SQLSelect", _SQLSelect),
									new SqlParameter("@SQLGridSelect", _SQLGridSelect),
									new SqlParameter("@SQLUpdate", _SQLUpdate),
									new SqlParameter("@SQLDelete", _SQLDelete),
									new SqlParameter("@IsVirtualTable", _IsVirtualTable),
									new SqlParameter("@InDebug", _InDebug),
									new SqlParameter("@ShowSaveButton", _ShowSaveButton),
									new SqlParameter("@ShowDeleteButton", _ShowDeleteButton),
									new SqlParameter("@ShowNewButton", _ShowNewButton),
									new SqlParameter("@PopupReturn", _PopupReturn),
									new SqlParameter("@GridHeight", _GridHeight),
									new SqlParameter("@GridWidth", _GridWidth),
									new SqlParameter("@EditAreaWidth", _EditAreaWidth),
									new SqlParameter("@EditAreaHeight", _EditAreaHeight),
									new SqlParameter("@GridHeaderHeight", _GridHeaderHeight),
									new SqlParameter("@ShowGrid", _ShowGrid),
									new SqlParameter("@ShowTree", _ShowTree),
									new SqlParameter("@GTAutoSize", _GTAutoSize),
									new SqlParameter("@TableName", _TableName),
									new SqlParameter("@TablePrefix", _TablePrefix),
									new SqlParameter("@SQLTreeSelect", _SQLTreeSelect),
									new SqlParameter("@AllowExcelExport", _AllowExcelExport),
									new SqlParameter("@ButtonTextNew", _ButtonTextNew),
									new SqlParameter("@ButtonTextDelete", _ButtonTextDelete),
									new SqlParameter("@ButtonTextSave", _ButtonTextSave),
									new SqlParameter("@FieldTreeDescription", _FieldTreeDescription),
									new SqlParameter("@FieldTreeID", _FieldTreeID),
									new SqlParameter("@FieldTreeParentID", _FieldTreeParentID),
									new SqlParameter("@FormDescription", _FormDescription),
									new SqlParameter("@NoOverrideDefaulByLink", _NoOverrideDefaulByLink),
									new SqlParameter("@PreLoadDefault", _PreLoadDefault),
									new SqlParameter("@AdminWhere", _AdminWhere),
									new SqlParameter("@UserWhere", _UserWhere),
									new SqlParameter("@PageSize", _PageSize),
									new SqlParameter("@AllowSorting", _AllowSorting),
									new SqlParameter("@AllowPagging", _AllowPagging),
									new SqlParameter("@ShowFilter", _ShowFilter),
									new SqlParameter("@AddWhere", _AddWhere),
									new SqlParameter("@RegisterVariable", _RegisterVariable),
									new SqlParameter("@UpdateObject", _UpdateObject),
									new SqlParameter("@UserID", _UserID),
									new SqlParameter("@LangID", _LangID),
									new SqlParameter("@ShowDataSpy", _ShowDataSpy),
									new SqlParameter("@AltSavePrompt", _AltSavePrompt),
									new SqlParameter("@AltRequirePrompt", _AltRequirePrompt),
									new SqlParameter("@AltRecCountPrompt", _AltRecCountPrompt),
									new SqlParameter("@DisableSGWhere", _DisableSGWhere),
									new SqlParameter("@DisableSOWhere", _DisableSOWhere),
									new SqlParameter("@ObjType", _ObjType),
									new SqlParameter("@ShowTLine", _ShowTLine),
									new SqlParameter("@TLGroupWidth", _TLGroupWidth),
									new SqlParameter("@RowHeight", _RowHeight),
									new SqlParameter("@RemHTMLTag", _RemHTMLTag),
									new SqlParameter("@MultiSelect", _MultiSelect),
									new SqlParameter("@AddNewIfEmpty", _AddNewIfEmpty),
									new SqlParameter("@StartupCmd", _StartupCmd),
									new SqlParameter("@NoSOAW", _NoSOAW),
									new SqlParameter("@NoSSAW", _NoSSAW),
									new SqlParameter("@AllowQuickFilter", _AllowQuickFilter),
									new SqlParameter("@TreeWidth", _TreeWidth),
									new SqlParameter("@TreeHeight", _TreeHeight),
									new SqlParameter("@CustOrder", _CustOrder),
									new SqlParameter("@TreeNullValue", _TreeNullValue),
									new SqlParameter("@LGT", _LGT),
									new SqlParameter("@pHeight", _pHeight),
									new SqlParameter("@pWidth", _pWidth),
									new SqlParameter("@Child", _Child),
									new SqlParameter("@DBTab", _DBTab),
									new SqlParameter("@ShowHelp", _ShowHelp),
									new SqlParameter("@QSVariable", _QSVariable),
									new SqlParameter("@HideErr", _HideErr),
									new SqlParameter("@SectionName", _SectionName),
									new SqlParameter("@GroupID", _GroupID),
									new SqlParameter("@AutoPageOff", _AutoPageOff),
									new SqlParameter("@p1", _p1),
									new SqlParameter("@p2", _p2),
									new SqlParameter("@b1", _b1),
									new SqlParameter("@b2", _b2),
									new SqlParameter("@ToTrans", _ToTrans),
									new SqlParameter("@HideTitle", _HideTitle),
									new SqlParameter("@DefFField", _DefFField),
									new SqlParameter("@DynamicTitle", _DynamicTitle),
									new SqlParameter("@AllowEditGrid", _AllowEditGrid),
									new SqlParameter("@EditDataspy", _EditDataspy),
									new SqlParameter("@Customize", _Customize),
									new SqlParameter("@CondFormatGrid", _CondFormatGrid),
									new SqlParameter("@TryCatchSQL", _TryCatchSQL),
									new SqlParameter("@EnableSystemTran", _EnableSystemTran),
									new SqlParameter("@NoLoadList", _NoLoadList),
									new SqlParameter("@ShowDayPilot", _ShowDayPilot),
									new SqlParameter("@NoReset", _NoReset),
									new SqlParameter("@DayPilotWidth", _DayPilotWidth),
									new SqlParameter("@DayPilotHeight", _DayPilotHeight),
									new SqlParameter("@SQLTLine", _SQLTLine),
                                    new SqlParameter("@TLinePostback", _TLinePostback),
									new SqlParameter("@AllowChangePK", _AllowChangePK),
									new SqlParameter("@AllowNoLogin", _AllowNoLogin),
									new SqlParameter("@FilterOnChange", _FilterOnChange),
									new SqlParameter("@FieldTreeTooltipID", _FieldTreeTooltipID),
									new SqlParameter("@CurrentFilterCond", _CurrentFilterCond),
									new SqlParameter("@p3", _p3),
									new SqlParameter("@p4", _p4),
									new SqlParameter("@b3", _b3),
									new SqlParameter("@b4", _b4),
									new SqlParameter("@ConfirmChanges", _ConfirmChanges),
									new SqlParameter("@WorkflowID", _WorkflowID),
									new SqlParameter("@ShowAudit", _ShowAudit),
									new SqlParameter("@AdvOptions", _AdvOptions),
									new SqlParameter("@FormVersion", _FormVersion),
									new SqlParameter("@IsLocked", _IsLocked),
									new SqlParameter("@LockedBy", _LockedBy),
									new SqlParameter("@LockedDate", (_LockedDate != DateTime.MinValue ? (object)_LockedDate : DBNull.Value)),
									new SqlParameter("@jsDoReady", (_jsDoReady != null ? (object)_jsDoReady : DBNull.Value)),
									new SqlParameter("@CustomFormValue1", (_CustomFormValue1 != null ? (object)_CustomFormValue1 : DBNull.Value)),
									new SqlParameter("@CustomFormValue2", (_CustomFormValue2 != null ? (object)_CustomFormValue2 : DBNull.Value)),
									new SqlParameter("@CustomFormValue3", (_CustomFormValue3 != null ? (object)_CustomFormValue3 : DBNull.Value)),
									new SqlParameter("@CustomFormValue4", (_CustomFormValue4 != null ? (object)_CustomFormValue4 : DBNull.Value)),
									new SqlParameter("@CustomFormValue5", (_CustomFormValue5 != null ? (object)_CustomFormValue5 : DBNull.Value)),
									new SqlParameter("@SpeedTest", _SpeedTest)
								};
			// Runs VS_Forms_Search with the array and casts the helper's result to an array of
			// forms.
			return (dtVS_Forms[])DataReader.MSSQL_DB_Get(typeof(dtVS_Forms), "VS_Forms_Search", spa);
		}
		#endregion //Search Methods
        
        /// <summary>
        /// Looks up one advanced option by its enum name.
        /// AdvOptionGet&lt;int&gt;(eAdvOptionForm.DayPilotDataDisplayDelay) passes F_AdvOptions and
        /// the string "DayPilotDataDisplayDelay" to Shareds.AdvOptionGet, which does the lookup and
        /// the conversion to T.
        /// </summary>
        public T AdvOptionGet<T>(eAdvOptionForm _Option)
        {
            return Bramero.Base.BaseClass.Shareds.AdvOptionGet<T>(F_AdvOptions, _Option.ToString());
        }
        
		#region Advanced Options
		/// <summary>
		/// Member names serve as lookup keys through ToString, so renaming one changes the key
		/// searched for in the stored options text. Their numeric values play no part in
		/// AdvOptionGet.
		/// </summary>
		public enum eAdvOptionForm
		{
			ShowDeleted,
			CustomTotalTableName,
			HeightSpec,
			FullLoadPopup,
			DayPilotDataDisplay,
			DayPilotDataDisplayDelay,
			DayPilotDataDisplayForeColor,
			DayPilotDataDisplayBackColor,
            SQLCalendarResourceAdv, 
		}
        #endregion Advanced Options
        /// <summary>
        /// Public access to pCustomDELETEReadOnly, which, like the public Custom* fields, starts at
        /// -1.
        /// </summary>
        public int CustomDELETEReadOnly { set { pCustomDELETEReadOnly = value; } get { return pCustomDELETEReadOnly; } }

        #region Special Options
        /// <summary>
        /// Like DB_GetByID, but also sends a user ID to VS_Forms_GetByIDToUse. The single result is
        /// built and cast the same way.
        /// </summary>
        public static dtVS_Forms DB_GetByIDToUse(string _FormID, string _UserID)
        {
            return (dtVS_Forms)DataReader.MSSQL_DB_GetRow(typeof(dtVS_Forms), "VS_Forms_GetByIDToUse",
                                      new SqlParameter("@FormID", _FormID), new SqlParameter("@UserID", _UserID));
        }

        /// <summary>
        /// Runs VS_Forms_Generate through the same helper DB_Remove uses, passing every argument as
        /// given, with no DBNull mapping. Nothing is returned to the caller.
        /// </summary>
        public static void DB_Generate(string _TableName, string _FormID, string _Type, int _ColumnCount, string _TablePrefix, string _GroupID, string _PanelGroup)
        {
            DataReader.MSSQL_DB_Remove("VS_Forms_Generate",
                                      new SqlParameter("@FormID", _FormID), new SqlParameter("@TableName", _TableName)
                                      , new SqlParameter("@Type", _Type), new SqlParameter("@ColumnCount", _ColumnCount), new SqlParameter("@TablePrefix", _TablePrefix),
                                      new SqlParameter("@GroupID", _GroupID),
                                      new SqlParameter("@PanelGroup", _PanelGroup));
        }
        
        /// <summary>
        /// Runs VS_Forms_CopyForm with the source key, the new key and the group, again through the
        /// helper DB_Remove uses, and returns nothing.
        /// </summary>
        public static void DB_CopyForm(string _FormID, string _NewFormID, string _GroupID)
        {
            DataReader.MSSQL_DB_Remove("VS_Forms_CopyForm",
                                      new SqlParameter("@FormID", _FormID), 
                                      new SqlParameter("@NewFormID", _NewFormID),
                                      new SqlParameter("@GroupID", _GroupID)
                                      );
        }

        /// <summary>
        /// Joins the first column of every returned row with commas. Rows "A" and "B" give "A,B",
        /// and a single row gives just its value. No rows give an empty string, and a NULL cell
        /// contributes an empty entry, as in "A,,B".
        /// </summary>
        public static string DB_GetButtonRights(string _FormID, string _UserID, string _LangID, string _AppCode)
        {
            string retVal = "";
            DataTable dt = DataReader.MSSQL_DBDT_Get("VS_Forms_GetButtonRights",
                                        new SqlParameter("@FormID", _FormID),
                                        new SqlParameter("@UserID", _UserID),
                                        new SqlParameter("@LangID", _LangID),
                                        new SqlParameter("@AppCode", _AppCode));
            // i counts the rows already written, so a comma goes before every value except the
            // first.
            int i = 0;
            foreach (DataRow dr in dt.Rows)
            {
                retVal += (i > 0 ? "," : "") + dr[0].ToString();
                i++;
            }
            return retVal;
        }

        /// <summary>
        /// Concatenates the first column of all rows with no separator. Rows "x" and "y" give "xy",
        /// and no rows give an empty string.
        /// </summary>
        public static string DB_GenerateProcUpdate(string _FormID)
        {
            string retVal = "";
            DataTable dt = DataReader.MSSQL_DBDT_Get("VS_Forms_GenerateProcUpdate",
                                        new SqlParameter("@FormID", _FormID));
            int i = 0;
            foreach (DataRow dr in dt.Rows)
            {
                retVal += dr[0].ToString();
                i++;
            }
            return retVal;
        }

        /// <summary>
        /// Returns only the first cell of the first row. An empty result makes DefaultView[0] throw
        /// IndexOutOfRangeException, so the procedure must return at least one row.
        /// </summary>
        public static string DB_GenerateUpdateProc(string _FormID)
        {
            DataTable dt = DataReader.MSSQL_DBDT_Get("VS_Forms_GenerateUpdateProc",
                                        new SqlParameter("@FormID", _FormID));
            return dt.DefaultView[0][0].ToString();
        }

        public static void DB_UpdateStructure(string _FormID)
        {
             // Runs through MSSQL_DB_Update only for its effect. The returned parameter collection
             // is ignored.
             DataReader.MSSQL_DB_Update("VS_Forms_UpdateStructure",
                                        new SqlParameter("@FormID", _FormID));
        }

        public static void DB_UpdateDBTypes(string _FormID)
        {
            // Same pattern as DB_UpdateStructure: one key sent, and the result discarded.
            DataReader.MSSQL_DB_Update("VS_Forms_UpdateDBTypes",
                                        new SqlParameter("@FormID", _FormID));
        }

        public static void DB_UpdateField(string _FormID, string _FieldID)
        { 
            // Sends both the form key and a field key, and ignores the result.
            DataReader.MSSQL_DB_Update("VS_Forms_UpdateField",
                                        new SqlParameter("@FormID", _FormID),
                                        new SqlParameter("@FieldID", _FieldID));
        }

        public static string DB_GenerateAddWhere()
        {
            // Takes no input and reads the first cell of the first row, so it has the same need
            // for at least one returned row.
            DataTable dt = DataReader.MSSQL_DBDT_Get("VS_Forms_GenerateAddWhere");
            return dt.DefaultView[0][0].ToString();
        }

        /// <summary>
        /// Parses this form's own startup text. It is the same as passing F_StartupCmd to the
        /// overload below.
        /// </summary>
        public dtVS_FormFields.sCommand[] Options_GetStartupCommands()
        {
            return Options_GetStartupCommands(F_StartupCmd);
        }

        public dtVS_FormFields.sCommand[] Options_GetStartupCommands(string commands)
        {
            // Delegates to Shareds.ParseCommands, so the text need not come from this form. How
            // null or empty text is handled is up to that parser.
            return Shareds.ParseCommands(commands);
        }

        public static string DB_ChangeFormName(string _FormID, string _OLD_FormID)
        {
            // Sends the new key and the old one, then returns the first cell of the first result
            // row, which therefore must exist.
            DataTable dt = DataReader.MSSQL_DBDT_Get("VS_Forms_ChangeFormName",
                                        new SqlParameter("@FormID", _FormID),
                                        new SqlParameter("@OLD_FormID", _OLD_FormID));
            return dt.DefaultView[0][0].ToString();
        }

        public static void DB_AddToolbar(string _FormID, int _Size)
        {
            // Sends a form key and an integer size to VS_Forms_AddToolbar, and ignores the result.
            DataReader.MSSQL_DB_Update("VS_Forms_AddToolbar",
                                        new SqlParameter("@FormID", _FormID),
                                        new SqlParameter("@Size", _Size));
        }

        public static dtVS_Forms[] DB_GetByGroupID(string _GroupID, string _Filtr)
        {
            // Returns whatever forms the procedure selects for the group. The extra filter text is
            // passed through unchanged, and a null is sent as not supplied.
            return (dtVS_Forms[])DataReader.MSSQL_DB_Get(typeof(dtVS_Forms), "VS_Forms_GetByGroupID",
                                                          new SqlParameter("@GroupID", _GroupID),
                                                          new SqlParameter("@Filtr", _Filtr)
                                                          );
        }

        public static void DB_AddStatements(string _FormID)
        {
            // Sends only the form key, and ignores the result.
            DataReader.MSSQL_DB_Update("VS_Forms_AddStatements",
                                        new SqlParameter("@FormID", _FormID));
        }        
        /// <summary>
        /// Setup column customization when starting  up form
        /// </summary>
        public static void DB_SetGridColumns(string _FormID)
        {
            // Runs through MSSQL_DB_Update, and nothing is returned.
            DataReader.MSSQL_DB_Update("VS_Forms_SetGridColumns",
                                        new SqlParameter("@FormID", _FormID));
        }

        /// <summary>
        /// Chooses the table name to write to: F_OptTableUpd, the p1 slot, when it is neither null
        /// nor empty, and otherwise F_TableName. With p1 set to "T2" the result is "T2". With p1
        /// null or "", the result is the TableName value, which may itself be null.
        /// </summary>
        public string GetTableToUpdate
        {
            get
            { 
                if (F_OptTableUpd != null && F_OptTableUpd != "")
                    return F_OptTableUpd; 
                else return F_TableName; 
            }
        }
        #endregion

        /// <summary>
        /// Same comma join as DB_GetButtonRights, but without a user parameter, so the rows depend
        /// only on form, language and app code.
        /// </summary>
        public static string DB_GetZoneRights(string _FormID, string _LangID, string _AppCode)
        {
            string retVal = "";
            DataTable dt = DataReader.MSSQL_DBDT_Get("VS_Forms_GetZoneRights",
                                         new SqlParameter("@FormID", _FormID),
                                         new SqlParameter("@LangID", _LangID),
                                         new SqlParameter("@AppCode", _AppCode)
                                         );
            int i = 0;
            // The rows are joined when there is at least one. No rows give an empty string.
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    retVal += (i > 0 ? "," : "") + dr[0].ToString();
                    i++;
                }
            }
            return retVal;
		}

        #region Bramero Customisable
        /// <summary>
        /// C#, Method 'VS_Forms_ChangeVersion'
        /// Change from V1 to V2 layout of form
        /// </summary>
        public static void DB_ChangeVersion(string _FormID)
        {
            // The version string is fixed, so every call sends "V2" for the given form, and
            // repeating the call sends the same request.
            DataReader.MSSQL_DB_Update("VS_Forms_ChangeVersion",
                                      new SqlParameter("@FormID", _FormID), new SqlParameter("@Version", "V2")
                                      );
        }
        #endregion //Bramero Customisable Methods

	}
}
