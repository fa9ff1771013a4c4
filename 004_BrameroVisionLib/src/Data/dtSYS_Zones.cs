/*
 * Maps one row of the SYS_Zones table onto an object that carries a zone's layout, visibility and
 * styling settings for a form, together with some runtime-only state such as the row table, the
 * override flags and the dynamic title text. Objects are built either from a DataRow, through the
 * constructor, or by the static DB_ methods, which pass SqlParameter arrays to a stored procedure
 * through the DataReader helpers and then cast the helper's result. Writing goes through the
 * static DB_Update, which sends 25 column values and builds a fresh object from the arguments and
 * the two output keys. The instance DB_Update simply forwards the current property values to it.
 * Reading can return a single zone, all zones, search results, or the zones of one form for one
 * user, either as objects or as a raw DataTable.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Bramero.Base.Data;
using System.Collections;
using System.Web;
using System.Web.UI;
namespace Bramero.Vision.Lib.Data
{
	/// <summary>
	/// Tabel: SYS_Zones
	/// </summary>
	[System.Serializable()]
	public sealed class dtSYS_Zones
	{		
		#region dtSYS_Zones Field Name
		/// <summary>
		/// ZoneID 
        /// Kod
		/// </summary>
		public const string FName_ZoneID = "ZoneID";

        /// <summary>
		/// FormID 
        /// Kod
		/// </summary>
		public const string FName_FormID = "FormID";

        /// <summary>
		/// ZoneParentID 
        /// Kod
		/// </summary>
		public const string FName_ZoneParentID = "ZoneParentID";
        
        /// <summary>
		/// Title 
        /// Title
		/// </summary>
		public const string FName_Title = "Title";

        /// <summary>
		/// Type 
        /// Type
		/// </summary>
		public const string FName_Type = "Type";

        /// <summary>
		/// RowNo 
        /// No
		/// </summary>
		public const string FName_RowNo = "RowNo";

        /// <summary>
		/// ColNo 
        /// No
		/// </summary>
		public const string FName_ColNo = "ColNo";

        /// <summary>
		/// Width 
        /// Width
		/// </summary>
		public const string FName_Width = "Width";

        /// <summary>
		/// Height 
        /// Height
		/// </summary>
		public const string FName_Height = "Height";

        /// <summary>
		/// Visible 
        /// Visible
		/// </summary>
		public const string FName_Visible = "Visible";

        /// <summary>
		/// NoUse 
        /// NoUse
		/// </summary>
		public const string FName_NoUse = "NoUse";

        /// <summary>
		/// HTMLBody 
        /// HTMLBody
		/// </summary>
		public const string FName_HTMLBody = "HTMLBody";

        /// <summary>
		/// BestFitIfLast 
        /// BestFitIfLast
		/// </summary>
		public const string FName_BestFitIfLast = "BestFitIfLast";

        /// <summary>
		/// OrderInCol 
        /// OrderInCol
		/// </summary>
		public const string FName_OrderInCol = "OrderInCol";

        /// <summary>
		/// OptionalTabCaption 
        /// OptionalTabCaption
		/// </summary>
		public const string FName_OptionalTabCaption = "OptionalTabCaption";

        /// <summary>
		/// Style 
        /// Style
		/// </summary>
		public const string FName_Style = "Style";

        /// <summary>
		/// StyleType 
        /// StyleType
		/// </summary>
		public const string FName_StyleType = "StyleType";

        /// <summary>
		/// CssClass 
        /// CssClass
		/// </summary>
		public const string FName_CssClass = "CssClass";

        /// <summary>
		/// StyleHeader 
        /// StyleHeader
		/// </summary>
		public const string FName_StyleHeader = "StyleHeader";

        /// <summary>
		/// StyleContent 
        /// StyleContent
		/// </summary>
		public const string FName_StyleContent = "StyleContent";

        /// <summary>
		/// DefaultCondition 
        /// Kod
		/// </summary>
		public const string FName_DefaultCondition = "DefaultCondition";

        /// <summary>
		/// ConditionChangeEffect 
        /// Kod
		/// </summary>
		public const string FName_ConditionChangeEffect = "ConditionChangeEffect";

        /// <summary>
		/// DynTitle 
        /// DynTitle
		/// </summary>
		public const string FName_DynTitle = "DynTitle";

        /// <summary>
		/// DynTabCaption 
        /// DynTabCaption
		/// </summary>
		public const string FName_DynTabCaption = "DynTabCaption";

        /// <summary>
		/// ReadOnly 
        /// ReadOnly
		/// </summary>
		public const string FName_ReadOnly = "ReadOnly";

        /// <summary>
		/// BSClass 
        /// BSClass
		/// </summary>
		public const string FName_BSClass = "BSClass";

        /// <summary>
		/// BSState 
        /// BSState
		/// </summary>
		public const string FName_BSState = "BSState";

        /// <summary>
		/// BSCustomStyle 
        /// BSCustomStyle
		/// </summary>
		public const string FName_BSCustomStyle = "BSCustomStyle";

        /// <summary>
		/// HeightMin 
        /// HeightMin
		/// </summary>
		public const string FName_HeightMin = "HeightMin";

        /// <summary>
		/// WidthMin 
        /// WidthMin
		/// </summary>
		public const string FName_WidthMin = "WidthMin";

        /// <summary>
		/// HeightMax 
        /// HeightMax
		/// </summary>
		public const string FName_HeightMax = "HeightMax";

        /// <summary>
		/// WidthMax 
        /// WidthMax
		/// </summary>
		public const string FName_WidthMax = "WidthMax";

        /// <summary>
		/// HeaderClass 
        /// HeaderClass
		/// </summary>
		public const string FName_HeaderClass = "HeaderClass";

        /// <summary>
		/// HeaderStyle 
        /// HeaderStyle
		/// </summary>
		public const string FName_HeaderStyle = "HeaderStyle";

        /// <summary>
		/// BodyClass 
        /// BodyClass
		/// </summary>
		public const string FName_BodyClass = "BodyClass";

        /// <summary>
		/// BodyStyle 
        /// BodyStyle
		/// </summary>
		public const string FName_BodyStyle = "BodyStyle";

        /// <summary>
		/// FooterClass 
        /// FooterClass
		/// </summary>
		public const string FName_FooterClass = "FooterClass";

        /// <summary>
		/// FooterStyle 
        /// FooterStyle
		/// </summary>
		public const string FName_FooterStyle = "FooterStyle";

        /// <summary>
		/// MaxColumn 
        /// Kod
		/// </summary>
		public const string FName_MaxColumn = "MaxColumn";

        /// <summary>
		/// MaxRow 
        /// Kod
		/// </summary>
		public const string FName_MaxRow = "MaxRow";

        /// <summary>
		/// FieldsCount 
        /// Kod
		/// </summary>
		public const string FName_FieldsCount = "FieldsCount";

		#endregion

		#region dtSYS_Zones Variables

		/// <summary>
		/// Backing fields for the F_ properties. When the matching column is DBNull, the
		/// constructor leaves them at their type defaults: null for strings, 0 for ints, false for
		/// bools.
		/// </summary>
		private string pF_ZoneID;

		private string pF_FormID;

		private string pF_ZoneParentID;

		private string pF_Title;

		private string pF_Type;

		private int pF_RowNo;

		private int pF_ColNo;

		private int pF_Width;

		private int pF_Height;

		private bool pF_Visible;

		private bool pF_NoUse;

		private string pF_HTMLBody;

		private bool pF_BestFitIfLast;

		private int pF_OrderInCol;

		private string pF_OptionalTabCaption;

		private string pF_Style;

		private string pF_StyleType;

		private string pF_CssClass;

		private string pF_StyleHeader;

		private string pF_StyleContent;

		private int pF_DefaultCondition;

		private int pF_ConditionChangeEffect;

		private int pF_DynTitle;

		private int pF_DynTabCaption;

		private bool pF_ReadOnly;

		/// <summary>
		/// MaxColumn, MaxRow and FieldsCount are filled only by the DataRow constructor. DB_Update
		/// neither sends nor returns them.
		/// </summary>
		private int pF_MaxColumn;

		private int pF_MaxRow;

		private int pF_FieldsCount;

		/// <summary>
		/// No member of this class assigns RowCount or ColCount, so both stay 0 unless code outside
		/// the class sets them.
		/// </summary>
		public int RowCount;

		public int ColCount;

		/// <summary>
		/// Each instance gets its own empty Hashtable. Nothing in this class adds to it or reads
		/// from it.
		/// </summary>
		public  Hashtable Rows = new Hashtable();

        /// <summary>
        /// CustomVisible, CustomCondition and CustomReadOnly start at -1. No member shown here
        /// reads or changes them, and neither the constructor nor DB_Update touches them.
        /// </summary>
        public int CustomVisible = -1;

        public int CustomCondition = -1;

        public int CustomReadOnly = -1;

        /// <summary>
        /// This is the HTML non-breaking-space entity. Title returns it whenever DynTitle is above
        /// zero and nothing has replaced this value, so the rendered title is never an empty
        /// string.
        /// </summary>
        public string Title_Dynamic = "&nbsp;";

        public string TabCaption_Dynamic = "&nbsp;";




		#endregion

		#region dtSYS_Zones Class
		/// <summary>
		/// dtSYS_Zones Class constructor
		/// </summary>
		/// <param name="Row">Datarow : SYS_Zones Table</param>
		public dtSYS_Zones(DataRow Row)
		{
			// Every column in this first block is indexed without checking that it exists. A row
			// whose table lacks any of these columns makes the DataRow indexer throw before the
			// object is built. String columns are cast directly, so each one must actually hold a
			// string.
			if (Row[FName_ZoneID]!=DBNull.Value){F_ZoneID=(string)Row[FName_ZoneID];}
			if (Row[FName_FormID]!=DBNull.Value){F_FormID=(string)Row[FName_FormID];}
			if (Row[FName_ZoneParentID]!=DBNull.Value){F_ZoneParentID=(string)Row[FName_ZoneParentID];}
			if (Row[FName_Title]!=DBNull.Value){F_Title=(string)Row[FName_Title];}
			if (Row[FName_Type]!=DBNull.Value){F_Type=(string)Row[FName_Type];}
			// Integer columns are read as text and then parsed, so any stored type whose text is a
			// plain integer works. For example, a smallint 3 becomes "3" and then 3. A value whose
			// text has a decimal part, such as "3.0", makes int.Parse throw FormatException.
			if (Row[FName_RowNo]!=DBNull.Value){F_RowNo=int.Parse(Row[FName_RowNo].ToString());}
			if (Row[FName_ColNo]!=DBNull.Value){F_ColNo=int.Parse(Row[FName_ColNo].ToString());}
			if (Row[FName_Width]!=DBNull.Value){F_Width=int.Parse(Row[FName_Width].ToString());}
			if (Row[FName_Height]!=DBNull.Value){F_Height=int.Parse(Row[FName_Height].ToString());}
			// Booleans also go through text. A bit column yields "True" or "False", which
			// bool.Parse accepts. A column holding the number 1 yields "1", which bool.Parse
			// rejects with FormatException.
			if (Row[FName_Visible]!=DBNull.Value){F_Visible=bool.Parse(Row[FName_Visible].ToString());}
			if (Row[FName_NoUse]!=DBNull.Value){F_NoUse=bool.Parse(Row[FName_NoUse].ToString());}
			if (Row[FName_HTMLBody]!=DBNull.Value){F_HTMLBody=(string)Row[FName_HTMLBody];}
			if (Row[FName_BestFitIfLast]!=DBNull.Value){F_BestFitIfLast=bool.Parse(Row[FName_BestFitIfLast].ToString());}
			if (Row[FName_OrderInCol]!=DBNull.Value){F_OrderInCol=int.Parse(Row[FName_OrderInCol].ToString());}
			if (Row[FName_OptionalTabCaption]!=DBNull.Value){F_OptionalTabCaption=(string)Row[FName_OptionalTabCaption];}
			if (Row[FName_Style]!=DBNull.Value){F_Style=(string)Row[FName_Style];}
			if (Row[FName_StyleType]!=DBNull.Value){F_StyleType=(string)Row[FName_StyleType];}
			if (Row[FName_CssClass]!=DBNull.Value){F_CssClass=(string)Row[FName_CssClass];}
			if (Row[FName_StyleHeader]!=DBNull.Value){F_StyleHeader=(string)Row[FName_StyleHeader];}
			if (Row[FName_StyleContent]!=DBNull.Value){F_StyleContent=(string)Row[FName_StyleContent];}
			if (Row[FName_DefaultCondition]!=DBNull.Value){F_DefaultCondition=int.Parse(Row[FName_DefaultCondition].ToString());}
			if (Row[FName_ConditionChangeEffect]!=DBNull.Value){F_ConditionChangeEffect=int.Parse(Row[FName_ConditionChangeEffect].ToString());}
			if (Row[FName_DynTitle]!=DBNull.Value){F_DynTitle=int.Parse(Row[FName_DynTitle].ToString());}
			if (Row[FName_DynTabCaption]!=DBNull.Value){F_DynTabCaption=int.Parse(Row[FName_DynTabCaption].ToString());}
			// MaxColumn, MaxRow and FieldsCount are required columns here, even though DB_Update
			// never writes them. Any result set passed in must therefore supply all three.
			if (Row[FName_MaxColumn]!=DBNull.Value){F_MaxColumn=int.Parse(Row[FName_MaxColumn].ToString());}
			if (Row[FName_MaxRow]!=DBNull.Value){F_MaxRow=int.Parse(Row[FName_MaxRow].ToString());}
			if (Row[FName_FieldsCount]!=DBNull.Value){F_FieldsCount=int.Parse(Row[FName_FieldsCount].ToString());}

            // The second block is optional. The Columns lookup returns null for a column the table
            // does not have, and the && short-circuits, so the row is never indexed by a missing
            // name and the property keeps its default. ReadOnly is in this block, yet DB_Update
            // always sends it.
            if (Row.Table.Columns[dtSYS_Zones.FName_ReadOnly] != null && Row[dtSYS_Zones.FName_ReadOnly] != DBNull.Value) { F_ReadOnly = bool.Parse(Row[dtSYS_Zones.FName_ReadOnly].ToString()); }
            if (Row.Table.Columns[dtSYS_Zones.FName_BSClass] != null && Row[dtSYS_Zones.FName_BSClass] != DBNull.Value) { F_BSClass = (string)Row[dtSYS_Zones.FName_BSClass]; }
            if (Row.Table.Columns[dtSYS_Zones.FName_BSState] != null && Row[dtSYS_Zones.FName_BSState] != DBNull.Value) { F_BSState = (string)Row[dtSYS_Zones.FName_BSState]; }
            if (Row.Table.Columns[dtSYS_Zones.FName_BSCustomStyle] != null && Row[dtSYS_Zones.FName_BSCustomStyle] != DBNull.Value) { F_BSCustomStyle = (string)Row[dtSYS_Zones.FName_BSCustomStyle]; }
            // The min and max sizes use the same text-then-int.Parse path as the integer columns
            // above. A value such as "250" becomes 250, and a non-integer text throws
            // FormatException.
            if (Row.Table.Columns[dtSYS_Zones.FName_HeightMin] != null && Row[dtSYS_Zones.FName_HeightMin] != DBNull.Value) { F_HeightMin = int.Parse(Row[FName_HeightMin].ToString()); }
            if (Row.Table.Columns[dtSYS_Zones.FName_WidthMin] != null && Row[dtSYS_Zones.FName_WidthMin] != DBNull.Value) { F_WidthMin = int.Parse(Row[FName_WidthMin].ToString()); }
            if (Row.Table.Columns[dtSYS_Zones.FName_HeightMax] != null && Row[dtSYS_Zones.FName_HeightMax] != DBNull.Value) { F_HeightMax = int.Parse(Row[FName_HeightMax].ToString()); }
            if (Row.Table.Columns[dtSYS_Zones.FName_WidthMax] != null && Row[dtSYS_Zones.FName_WidthMax] != DBNull.Value) { F_WidthMax = int.Parse(Row[FName_WidthMax].ToString()); }
            if (Row.Table.Columns[dtSYS_Zones.FName_HeaderClass] != null && Row[dtSYS_Zones.FName_HeaderClass] != DBNull.Value) { F_HeaderClass = (string)Row[dtSYS_Zones.FName_HeaderClass]; }
            if (Row.Table.Columns[dtSYS_Zones.FName_HeaderStyle] != null && Row[dtSYS_Zones.FName_HeaderStyle] != DBNull.Value) { F_HeaderStyle = (string)Row[dtSYS_Zones.FName_HeaderStyle]; }
            if (Row.Table.Columns[dtSYS_Zones.FName_BodyClass] != null && Row[dtSYS_Zones.FName_BodyClass] != DBNull.Value) { F_BodyClass = (string)Row[dtSYS_Zones.FName_BodyClass]; }
            if (Row.Table.Columns[dtSYS_Zones.FName_BodyStyle] != null && Row[dtSYS_Zones.FName_BodyStyle] != DBNull.Value) { F_BodyStyle = (string)Row[dtSYS_Zones.FName_BodyStyle]; }
            if (Row.Table.Columns[dtSYS_Zones.FName_FooterClass] != null && Row[dtSYS_Zones.FName_FooterClass] != DBNull.Value) { F_FooterClass = (string)Row[dtSYS_Zones.FName_FooterClass]; }
            if (Row.Table.Columns[dtSYS_Zones.FName_FooterStyle] != null && Row[dtSYS_Zones.FName_FooterStyle] != DBNull.Value) { F_FooterStyle = (string)Row[dtSYS_Zones.FName_FooterStyle]; }
            
            
		}
		/// <summary>
		/// dtSYS_Zones Class constructor
		/// </summary>
		public dtSYS_Zones()
		{
		}
		#endregion

		#region dtSYS_Zones Public Properties
		/// <summary>
		/// ZoneID
        /// Kod
		/// </summary>
		public string F_ZoneID
		{
			// Like every F_ accessor in this class, this is a plain get/set with no validation,
			// trimming or change tracking.
			get {return pF_ZoneID;}
            set { pF_ZoneID = value; }
		}
		/// <summary>
		/// FormID
        /// Kod
		/// </summary>
		public string F_FormID
		{
			get {return pF_FormID;}
            set { pF_FormID = value; }
		}
		/// <summary>
		/// ZoneParentID
        /// Kod
		/// </summary>
		public string F_ZoneParentID
		{
			get {return pF_ZoneParentID;}
            set { pF_ZoneParentID = value; }
		}
		/// <summary>
		/// Title
        /// Title
		/// </summary>
		public string F_Title
		{
			get {return pF_Title;}
            set { pF_Title = value; }
		}
		/// <summary>
		/// Type
        /// Type
		/// </summary>
		public string F_Type
		{
			get {return pF_Type;}
            set { pF_Type = value; }
		}
		/// <summary>
		/// RowNo
        /// No
		/// </summary>
		public int F_RowNo
		{
			get {return pF_RowNo;}
            set { pF_RowNo = value; }
		}
		/// <summary>
		/// ColNo
        /// No
		/// </summary>
		public int F_ColNo
		{
			get {return pF_ColNo;}
            set { pF_ColNo = value; }
		}
		/// <summary>
		/// Width
        /// Width
		/// </summary>
		public int F_Width
		{
			get {return pF_Width;}
            set { pF_Width = value; }
		}
		/// <summary>
		/// Height
        /// Height
		/// </summary>
		public int F_Height
		{
			get {return pF_Height;}
            set { pF_Height = value; }
		}
		/// <summary>
		/// Visible
        /// Visible
		/// </summary>
		public bool F_Visible
		{
			get {return pF_Visible;}
            set { pF_Visible = value; }
		}
		/// <summary>
		/// NoUse
        /// NoUse
		/// </summary>
		public bool F_NoUse
		{
			get {return pF_NoUse;}
            set { pF_NoUse = value; }
		}
		/// <summary>
		/// HTMLBody
        /// HTMLBody
		/// </summary>
		public string F_HTMLBody
		{
			get {return pF_HTMLBody;}
            set { pF_HTMLBody = value; }
		}
		/// <summary>
		/// BestFitIfLast
        /// BestFitIfLast
		/// </summary>
		public bool F_BestFitIfLast
		{
			get {return pF_BestFitIfLast;}
            set { pF_BestFitIfLast = value; }
		}
		/// <summary>
		/// OrderInCol
        /// OrderInCol
		/// </summary>
		public int F_OrderInCol
		{
			get {return pF_OrderInCol;}
            set { pF_OrderInCol = value; }
		}
		/// <summary>
		/// OptionalTabCaption
        /// OptionalTabCaption
		/// </summary>
		public string F_OptionalTabCaption
		{
			get {return pF_OptionalTabCaption;}
            set { pF_OptionalTabCaption = value; }
		}
		/// <summary>
		/// Style
        /// Style
		/// </summary>
		public string F_Style
		{
			get {return pF_Style;}
            set { pF_Style = value; }
		}
		/// <summary>
		/// StyleType
        /// StyleType
		/// </summary>
		public string F_StyleType
		{
			get {return pF_StyleType;}
            set { pF_StyleType = value; }
		}
		/// <summary>
		/// CssClass
        /// CssClass
		/// </summary>
		public string F_CssClass
		{
			get {return pF_CssClass;}
            set { pF_CssClass = value; }
		}
		/// <summary>
		/// StyleHeader
        /// StyleHeader
		/// </summary>
		public string F_StyleHeader
		{
			get {return pF_StyleHeader;}
            set { pF_StyleHeader = value; }
		}
		/// <summary>
		/// StyleContent
        /// StyleContent
		/// </summary>
		public string F_StyleContent
		{
			get {return pF_StyleContent;}
            set { pF_StyleContent = value; }
		}
		/// <summary>
		/// DefaultCondition
        /// Kod
		/// </summary>
		public int F_DefaultCondition
		{
			get {return pF_DefaultCondition;}
            set { pF_DefaultCondition = value; }
		}
		/// <summary>
		/// ConditionChangeEffect
        /// Kod
		/// </summary>
		public int F_ConditionChangeEffect
		{
			get {return pF_ConditionChangeEffect;}
            set { pF_ConditionChangeEffect = value; }
		}
		/// <summary>
		/// DynTitle
        /// DynTitle
		/// </summary>
		public int F_DynTitle
		{
			get {return pF_DynTitle;}
            set { pF_DynTitle = value; }
		}
		/// <summary>
		/// DynTabCaption
        /// DynTabCaption
		/// </summary>
		public int F_DynTabCaption
		{
			get {return pF_DynTabCaption;}
            set { pF_DynTabCaption = value; }
		}
		/// <summary>
		/// ReadOnly
        /// ReadOnly
		/// </summary>
		public bool F_ReadOnly
		{
			get {return pF_ReadOnly;}
            set { pF_ReadOnly = value; }
		}

        /// <summary>
		/// BSClass
        /// BSClass
		/// </summary>
		public string F_BSClass { get; set; }

        /// <summary>
		/// BSState
        /// BSState
		/// </summary>
		public string F_BSState { get; set; }

        /// <summary>
		/// BSCustomStyle
        /// BSCustomStyle
		/// </summary>
		public string F_BSCustomStyle { get; set; }

        /// <summary>
		/// HeightMin
        /// HeightMin
		/// </summary>
		public int F_HeightMin { get; set; }

        /// <summary>
		/// WidthMin
        /// WidthMin
		/// </summary>
		public int F_WidthMin { get; set; }

        /// <summary>
		/// HeightMax
        /// HeightMax
		/// </summary>
		public int F_HeightMax { get; set; }

        /// <summary>
		/// WidthMax
        /// WidthMax
		/// </summary>
		public int F_WidthMax { get; set; }

        /// <summary>
		/// HeaderClass
        /// HeaderClass
		/// </summary>
		public string F_HeaderClass { get; set; }

        /// <summary>
		/// HeaderStyle
        /// HeaderStyle
		/// </summary>
		public string F_HeaderStyle { get; set; }

        /// <summary>
		/// BodyClass
        /// BodyClass
		/// </summary>
		public string F_BodyClass { get; set; }

        /// <summary>
		/// BodyStyle
        /// BodyStyle
		/// </summary>
		public string F_BodyStyle { get; set; }

        /// <summary>
		/// FooterClass
        /// FooterClass
		/// </summary>
		public string F_FooterClass { get; set; }

        /// <summary>
		/// FooterStyle
        /// FooterStyle
		/// </summary>
		public string F_FooterStyle { get; set; }



		#endregion

		#region dtSYS_Zones Static Function/Procedure

		/// <summary>
		/// Function DB_Update: Update table SYS_Zones
		/// </summary>
		/// <param name="_ZoneID">ZoneID Kod</param>
		/// <param name="_FormID">FormID Kod</param>
		/// <param name="_ZoneParentID">ZoneParentID Kod</param>
		/// <param name="_Title">Title Title</param>
		/// <param name="_Type">Type Type</param>
		/// <param name="_RowNo">RowNo No</param>
		/// <param name="_ColNo">ColNo No</param>
		/// <param name="_Width">Width Width</param>
		/// <param name="_Height">Height Height</param>
		/// <param name="_Visible">Visible Visible</param>
		/// <param name="_NoUse">NoUse NoUse</param>
		/// <param name="_HTMLBody">HTMLBody HTMLBody</param>
		/// <param name="_BestFitIfLast">BestFitIfLast BestFitIfLast</param>
		/// <param name="_OrderInCol">OrderInCol OrderInCol</param>
		/// <param name="_OptionalTabCaption">OptionalTabCaption OptionalTabCaption</param>
		/// <param name="_Style">Style Style</param>
		/// <param name="_StyleType">StyleType StyleType</param>
		/// <param name="_CssClass">CssClass CssClass</param>
		/// <param name="_StyleHeader">StyleHeader StyleHeader</param>
		/// <param name="_StyleContent">StyleContent StyleContent</param>
		/// <param name="_DefaultCondition">DefaultCondition Kod</param>
		/// <param name="_ConditionChangeEffect">ConditionChangeEffect Kod</param>
		/// <param name="_DynTitle">DynTitle DynTitle</param>
		/// <param name="_DynTabCaption">DynTabCaption DynTabCaption</param>
		/// <param name="_ReadOnly">ReadOnly ReadOnly</param>
		/// <returns>dtSYS_Zones</returns>
		public static dtSYS_Zones DB_Update(string _ZoneID,string _FormID,string _ZoneParentID,string _Title,string _Type,int _RowNo,int _ColNo,int _Width,int _Height,bool _Visible,bool _NoUse,string _HTMLBody,bool _BestFitIfLast,int _OrderInCol,string _OptionalTabCaption,string _Style,string _StyleType,string _CssClass,string _StyleHeader,string _StyleContent,int _DefaultCondition,int _ConditionChangeEffect,int _DynTitle,int _DynTabCaption,bool _ReadOnly)
		{
			// Parameters are built in the order the constructor arguments arrive, but FormID comes
			// first here. Each parameter is bound by name, so the order in this array does not
			// have to match the argument order.
			SqlParameter[] _Params = new SqlParameter[]
			{
				new SqlParameter("@FormID",_FormID)
				{
					// FormID and ZoneID are InputOutput strings of size 50 so that the procedure
					// can hand back the stored keys. Unlike the other string arguments, a null
					// here is not replaced by DBNull.
					Value=_FormID,
					Direction=ParameterDirection.InputOutput,
					DbType=DbType.String,
					Size=50
				}
				,new SqlParameter("@ZoneID",_ZoneID)
				{
					Value=_ZoneID,
					Direction=ParameterDirection.InputOutput,
					DbType=DbType.String,
					Size=50
				}
				,new SqlParameter("@ZoneParentID",_ZoneParentID ==null?(object)DBNull.Value:_ZoneParentID)
				,new SqlParameter("@Title",_Title ==null?(object)DBNull.Value:_Title)
				,new SqlParameter("@Type",_Type ==null?(object)DBNull.Value:_Type)
				,new SqlParameter("@RowNo",_RowNo)
				,new SqlParameter("@ColNo",_ColNo)
				,new SqlParameter("@Width",_Width)
				,new SqlParameter("@Height",_Height)
				,new SqlParameter("@Visible",_Visible)
				,new SqlParameter("@NoUse",_NoUse)
				,new SqlParameter("@HTMLBody",_HTMLBody ==null?(object)DBNull.Value:_HTMLBody)
				,new SqlParameter("@BestFitIfLast",_BestFitIfLast)
				,new SqlParameter("@OrderInCol",_OrderInCol)
				,new SqlParameter("@OptionalTabCaption",_OptionalTabCaption ==null?(object)DBNull.Value:_OptionalTabCaption)
				,new SqlParameter("@Style",_Style ==null?(object)DBNull.Value:_Style)
				,new SqlParameter("@StyleType",_StyleType ==null?(object)DBNull.Value:_StyleType)
				,new SqlParameter("@CssClass",_CssClass ==null?(object)DBNull.Value:_CssClass)
				,new SqlParameter("@StyleHeader",_StyleHeader ==null?(object)DBNull.Value:_StyleHeader)
				,new SqlParameter("@StyleContent",_StyleContent ==null?(object)DBNull.Value:_StyleContent)
				,new SqlParameter("@DefaultCondition",_DefaultCondition)
				,new SqlParameter("@ConditionChangeEffect",_ConditionChangeEffect)
				,new SqlParameter("@DynTitle",_DynTitle)
				,new SqlParameter("@DynTabCaption",_DynTabCaption)
				,new SqlParameter("@ReadOnly",_ReadOnly)
			};
			// The helper returns the parameter collection, and the output values of @ZoneID and
			// @FormID are read from it. The call must therefore complete before the returned
			// object is built.
			SqlParameterCollection _pcoll=DataReader.MSSQL_DB_Update("SYS_Zones_Update" ,_Params);
			// Only the two keys come from the database. Every other property is copied from the
			// arguments, so values the procedure may have changed are not reflected. The object
			// also leaves the BS, min/max, header/body/footer and MaxColumn/MaxRow/FieldsCount
			// properties at their defaults. If an output key comes back as DBNull, the (string)
			// cast throws InvalidCastException.
			return new dtSYS_Zones()
			{
				F_ZoneID = (string)_pcoll["@ZoneID"].Value,  
				F_FormID = (string)_pcoll["@FormID"].Value,  
				F_ZoneParentID = _ZoneParentID,  
				F_Title = _Title,  
				F_Type = _Type,  
				F_RowNo = _RowNo,  
				F_ColNo = _ColNo,  
				F_Width = _Width,  
				F_Height = _Height,  
				F_Visible = _Visible,  
				F_NoUse = _NoUse,  
				F_HTMLBody = _HTMLBody,  
				F_BestFitIfLast = _BestFitIfLast,  
				F_OrderInCol = _OrderInCol,  
				F_OptionalTabCaption = _OptionalTabCaption,  
				F_Style = _Style,  
				F_StyleType = _StyleType,  
				F_CssClass = _CssClass,  
				F_StyleHeader = _StyleHeader,  
				F_StyleContent = _StyleContent,  
				F_DefaultCondition = _DefaultCondition,  
				F_ConditionChangeEffect = _ConditionChangeEffect,  
				F_DynTitle = _DynTitle,  
				F_DynTabCaption = _DynTabCaption,  
				F_ReadOnly = _ReadOnly
			};	 
		}
		/// <summary>
		/// Function DB_Update:  Update table SYS_Zones
		/// </summary>
		/// <returns>dtSYS_Zones</returns>
		public dtSYS_Zones DB_Update()
		{
			// Forwards this instance's 25 values to the static overload and returns the new object
			// it builds. This instance is not modified, so callers that need the output ZoneID or
			// FormID must use the return value. The thirteen properties from F_BSClass through
			// F_FooterStyle are not part of the call.
			return DB_Update(F_ZoneID,F_FormID,F_ZoneParentID,F_Title,F_Type,F_RowNo,F_ColNo,F_Width,F_Height,F_Visible,F_NoUse,F_HTMLBody,F_BestFitIfLast,F_OrderInCol,F_OptionalTabCaption,F_Style,F_StyleType,F_CssClass,F_StyleHeader,F_StyleContent,F_DefaultCondition,F_ConditionChangeEffect,F_DynTitle,F_DynTabCaption,F_ReadOnly);
		}


		/// <summary>
		/// Function DB_Remove: Delete a Row by Primary Key from table SYS_Zones
		/// </summary>
		/// <param name="_FormID">FormID Kod</param>
		/// <param name="_ZoneID">ZoneID Kod</param>
		public static void DB_Remove(string _FormID,string _ZoneID)
		{
			// A zone is identified by FormID and ZoneID together, in that argument order, which is
			// the reverse of DB_Update. Null arguments are passed to SqlParameter as they are,
			// without conversion to DBNull.
			SqlParameter[] _Params = new SqlParameter[]
			{
				new SqlParameter("@FormID",_FormID)
				,new SqlParameter("@ZoneID",_ZoneID)
			};
			DataReader.MSSQL_DB_Remove("SYS_Zones_Remove" ,_Params);
		}
		/// <summary>
		/// Function DB_GetByID: Select a Row by Primary Key from table SYS_Zones
		/// </summary>
		/// <param name="_FormID">FormID Kod</param>
		/// <param name="_ZoneID">ZoneID Kod</param>
		public static dtSYS_Zones DB_GetByID(string _FormID,string _ZoneID)
		{
			// The key is passed the same way as in DB_Remove. A result from the helper reaches the
			// caller only after the cast to dtSYS_Zones, and a null result passes through that
			// cast as null.
			SqlParameter[] _Params = new SqlParameter[]
			{
				new SqlParameter("@FormID",_FormID)
				,new SqlParameter("@ZoneID",_ZoneID)
			};
			// typeof(dtSYS_Zones) is passed so the helper knows which type to produce. If it
			// returned anything other than a dtSYS_Zones or null, the cast would throw
			// InvalidCastException.
			return (dtSYS_Zones)DataReader.MSSQL_DB_GetRow(typeof(dtSYS_Zones),"SYS_Zones_GetByID" ,_Params);
		}
		/// <summary>
		/// Function DB_Get: Select all Rows from table SYS_Zones
		/// </summary>
		public static dtSYS_Zones[] DB_Get()
		{
			// Calls SYS_Zones_Get with no parameters. The result is cast to an array, so the
			// helper must return dtSYS_Zones[] specifically, not a general object array.
			return (dtSYS_Zones[])DataReader.MSSQL_DB_Get(typeof(dtSYS_Zones),"SYS_Zones_Get");
		}
		/// <summary>
		/// Every column except ReadOnly becomes a search parameter. How blanks or zeros filter the
		/// results is decided entirely by SYS_Zones_Search, because ints and bools always carry a
		/// value from here.
		/// </summary>
		public static dtSYS_Zones[] DB_Search(string _ZoneID, string _FormID, string _ZoneParentID, string _Title, string _Type, int _RowNo, int _ColNo, int _Width, int _Height, bool _Visible, bool _NoUse, string _HTMLBody, bool _BestFitIfLast, int _OrderInCol, string _OptionalTabCaption, string _Style, string _StyleType, string _CssClass, string _StyleHeader, string _StyleContent, int _DefaultCondition, int _ConditionChangeEffect, int _DynTitle, int _DynTabCaption)
		{
			// Unlike DB_Update, none of these strings are mapped to DBNull, so a null argument
			// reaches SqlParameter as null.
			SqlParameter[] _Params = new SqlParameter[]
			{
				new SqlParameter("@ZoneID",_ZoneID)
				,new SqlParameter("@FormID",_FormID)
				,new SqlParameter("@ZoneParentID",_ZoneParentID)
				,new SqlParameter("@Title",_Title)
				,new SqlParameter("@Type",_Type)
				,new SqlParameter("@RowNo",_RowNo)
				,new SqlParameter("@ColNo",_ColNo)
				,new SqlParameter("@Width",_Width)
				,new SqlParameter("@Height",_Height)
				,new SqlParameter("@Visible",_Visible)
				,new SqlParameter("@NoUse",_NoUse)
				,new SqlParameter("@HTMLBody",_HTMLBody)
				,new SqlParameter("@BestFitIfLast",_BestFitIfLast)
				,new SqlParameter("@OrderInCol",_OrderInCol)
				,new SqlParameter("@OptionalTabCaption",_OptionalTabCaption)
				,new SqlParameter("@Style",_Style)
				,new SqlParameter("@StyleType",_StyleType)
				,new SqlParameter("@CssClass",_CssClass)
				,new SqlParameter("@StyleHeader",_StyleHeader)
				,new SqlParameter("@StyleContent",_StyleContent)
				,new SqlParameter("@DefaultCondition",_DefaultCondition)
				,new SqlParameter("@ConditionChangeEffect",_ConditionChangeEffect)
				,new SqlParameter("@DynTitle",_DynTitle)
				,new SqlParameter("@DynTabCaption",_DynTabCaption)
			};
			return (dtSYS_Zones[])DataReader.MSSQL_DB_Get(typeof(dtSYS_Zones),"SYS_Zones_Search" ,_Params);
		}


		public bool IsOldZone
		{
			// The comparison is exact and case-sensitive, so "OldZone" returns false. A null
			// F_Type also returns false without throwing.
			get { if (F_Type == "OLDZONE") { return true; } return false; }
		}
		

        /// <summary>
		/// MaxColumn
        /// Kod
		/// </summary>
		public int F_MaxColumn
		{
			// These three accessors have no setter logic. Outside code may assign them, but
			// DB_Update neither sends nor returns them.
			get { return pF_MaxColumn; }
			set { pF_MaxColumn = value; } 
		}
		/// <summary>
		/// MaxRow
        /// Kod
		/// </summary>
		public int F_MaxRow
		{
			get { return pF_MaxRow; }
			set { pF_MaxRow = value; } 
		}
		/// <summary>
		/// FieldsCount
        /// Kod
		/// </summary>
		public int F_FieldsCount
		{
			get { return pF_FieldsCount; }
			set { pF_FieldsCount = value; } 
		}

        public string Title
        {
            // A DynTitle above zero selects the runtime text, and zero or below selects the stored
            // F_Title. For example, with DynTitle 1 and Title_Dynamic never reassigned, this
            // returns "&nbsp;" even if F_Title holds "Details".
            get { if (pF_DynTitle > 0) { return Title_Dynamic; } return F_Title; }
        }

        public string TabCaption
        {
            // This follows the same rule as Title but is driven by DynTabCaption. Its fallback is
            // F_OptionalTabCaption, not F_Title, so it can return null when no optional caption
            // was loaded.
            get { if (pF_DynTabCaption > 0) { return TabCaption_Dynamic; } return F_OptionalTabCaption; }
        }

        /// <summary>
        /// Filters by both form and user through SYS_Zones_GetByFormIDToUse. The result is cast to
        /// a typed array in the same way as DB_Get.
        /// </summary>
        public static dtSYS_Zones[] DB_GetByFormIDToUse(string _FormID, string _UserID)
        {
            System.Data.SqlClient.SqlParameter[] _Params = new System.Data.SqlClient.SqlParameter[]
			{
				new System.Data.SqlClient.SqlParameter("@FormID", _FormID)
				,new System.Data.SqlClient.SqlParameter("@UserID", _UserID)
			};
            return (dtSYS_Zones[])Bramero.Base.Data.DataReader.MSSQL_DB_Get(typeof(dtSYS_Zones), "SYS_Zones_GetByFormIDToUse", _Params);
        }

        /// <summary>
        /// Calls the same procedure as DB_GetByFormIDToUse but returns the untyped DataTable. This
        /// lets callers work with the raw columns directly.
        /// </summary>
        public static DataTable DBDT_GetByFormIDToUse(string _FormID, string _UserID)
        {
            System.Data.SqlClient.SqlParameter[] _Params = new System.Data.SqlClient.SqlParameter[]
			{
				new System.Data.SqlClient.SqlParameter("@FormID", _FormID)
				,new System.Data.SqlClient.SqlParameter("@UserID", _UserID)
			};
            // Each row of this table can be passed to the DataRow constructor, provided the result
            // set contains all of the unconditionally read columns, including MaxColumn, MaxRow
            // and FieldsCount.
            DataTable dt = DataReader.MSSQL_DBDT_Get("SYS_Zones_GetByFormIDToUse",_Params);
            return dt;
        }
		#endregion
	}
}
