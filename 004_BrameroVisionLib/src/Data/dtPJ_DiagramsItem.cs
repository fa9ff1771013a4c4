/*
 * Maps rows of the PJ_DiagramsItem table to objects and back through stored procedures. The
 * DataRow constructor copies each named column into a private field, and plain get/set properties
 * expose those fields. The static methods pass SqlParameter arrays to the DataReader helpers and
 * cast what comes back to this class or to arrays of it. DB_Update sends every column, reads the
 * two key IDs back from InputOutput parameters and builds a new object from them plus the input
 * values. The instance DB_Update sends the object's current property values through that same
 * static path.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Bramero.Base.Data;
using Bramero.Base;

namespace Bramero.Vision.Lib.Data
{
	#region (Tables) dtPJ_DiagramsItem
	/// <summary>
	/// A strongly-typed class that represents a data entry in the 'dbo.PJ_DiagramsItem' table on the database.
	/// This class contains one property for each table column.
	/// </summary>
	public sealed class dtPJ_DiagramsItem
	{
		#region Name of the Columns

		/// <summary>
		/// These constants are the DataRow column keys read by the constructor, so any result set
		/// that feeds it must use exactly these column names. The DataRow indexer throws
		/// ArgumentException when a named column is missing, so a procedure that leaves out even
		/// one of these columns makes construction fail. The stored-procedure parameter names
		/// further down are written as separate literals and do not use these constants.
		/// </summary>
		public const string FName_DiagramItemID = "DiagramItemID";
		public const string FName_DiagramID = "DiagramID";
		public const string FName_Name = "Name";
		public const string FName_Type = "Type";
		public const string FName_X = "X";
        public const string FName_Y = "Y";
        public const string FName_H = "H";
        public const string FName_W = "W";
        public const string FName_Color = "Color";
		public const string FName_IsActive = "IsActive";
		public const string FName_Description = "Description";
		public const string FName_Text = "Text";
		public const string FName_Kind = "Kind";
        public const string FName_ConnectorType = "ConnectorType";
		public const string FName_ConnectorColor = "ConnectorColor";
		public const string FName_CREDATE = "CREDATE";
		public const string FName_CREUSER = "CREUSER";
		public const string FName_UPDDATE = "UPDDATE";
		public const string FName_UPDUSER = "UPDUSER";
		public const string FName_RSTATUS = "RSTATUS";
		public const string FName_TStamp = "TStamp";
		public const string FName_DELETED = "DELETED";
		public const string FName_SourceID = "SourceID";
		public const string FName_TargetID = "TargetID";
		public const string FName_ChildDiagramID = "ChildDiagramID";
		public const string FName_ChildDiagramDesc = "ChildDiagramDesc";
        public const string FName_GroupID = "GroupID";

        #endregion

        #region Attributes

        /// <summary>
        /// When a column is DBNull, or when the empty constructor is used, these fields keep their
        /// C# defaults: null for strings, 0 for ints, false for bools and DateTime.MinValue for
        /// dates. DB_Update and DB_Search then send a MinValue date as DBNull.
        /// </summary>
        private string  pF_DiagramItemID;
		private string  pF_DiagramID;
		private string  pF_Name;
		private string  pF_Type;
		private int  pF_X;
		private int  pF_Y;
		private int  pF_H;
		private int  pF_W;
		private string  pF_Color;
		private bool  pF_IsActive;
		private string  pF_Description;
		private string  pF_Text;
		private string  pF_Kind;
		private string  pF_ConnectorType;
		private string  pF_ConnectorColor;
        private DateTime pF_CREDATE;
        private String pF_CREUSER;
        private DateTime pF_UPDDATE;
        private String pF_UPDUSER;
        private int pF_RSTATUS;
        private int pF_TStamp;
        private bool pF_DELETED;
		private string  pF_SourceID;
		private string  pF_TargetID;
		private string  pF_ChildDiagramID;
		private string  pF_ChildDiagramDesc;
		private string  pF_GroupID;


		#endregion

		#region Constructors

		/// <summary>
		/// Each column is checked for DBNull before it is read, so a NULL column leaves its field
		/// at the default instead of throwing. String columns use a direct cast, which throws
		/// InvalidCastException if the column holds any other type. Number, bool and date columns
		/// are turned into text and parsed back, so they accept any column type whose text parses.
		/// </summary>
		public dtPJ_DiagramsItem(DataRow Row)
		{
			if (Row[FName_DiagramItemID] != DBNull.Value) pF_DiagramItemID = (string) Row[FName_DiagramItemID];
			if (Row[FName_DiagramID] != DBNull.Value) pF_DiagramID = (string) Row[FName_DiagramID];
			if (Row[FName_Name] != DBNull.Value) pF_Name = (string) Row[FName_Name];
			if (Row[FName_Type] != DBNull.Value) pF_Type = (string) Row[FName_Type];
			// int.Parse on the text accepts both an integer column and a string column that holds
			// digits. A value such as 12.5 throws FormatException. For example, a stored 120
			// becomes "120" and then 120.
			if (Row[FName_X] != DBNull.Value) pF_X = int.Parse(Row[FName_X].ToString());
			if (Row[FName_Y] != DBNull.Value) pF_Y = int.Parse(Row[FName_Y].ToString());
			if (Row[FName_H] != DBNull.Value) pF_H = int.Parse(Row[FName_H].ToString());
			if (Row[FName_W] != DBNull.Value) pF_W = int.Parse(Row[FName_W].ToString());
			if (Row[FName_Color] != DBNull.Value) pF_Color = (string) Row[FName_Color];
			// A bit column arrives as a boxed bool whose text is "True" or "False", and bool.Parse
			// accepts both. A numeric 1 or 0 would give "1" or "0", which bool.Parse rejects with
			// FormatException.
			if (Row[FName_IsActive] != DBNull.Value) pF_IsActive = bool.Parse(Row[FName_IsActive].ToString());
			if (Row[FName_Description] != DBNull.Value) pF_Description = (string) Row[FName_Description];
			if (Row[FName_Text] != DBNull.Value) pF_Text = (string) Row[FName_Text];
			if (Row[FName_Kind] != DBNull.Value) pF_Kind = (string) Row[FName_Kind];
			if (Row[FName_ConnectorType] != DBNull.Value) pF_ConnectorType = (string) Row[FName_ConnectorType];
			if (Row[FName_ConnectorColor] != DBNull.Value) pF_ConnectorColor = (string) Row[FName_ConnectorColor];
			// The date is written out and read back as text in the current culture. Both steps use
			// the same culture, so the day and time are recovered.
			if (Row[FName_CREDATE] != DBNull.Value) pF_CREDATE = DateTime.Parse(Row[FName_CREDATE].ToString());
			if (Row[FName_CREUSER] != DBNull.Value) pF_CREUSER = (string) Row[FName_CREUSER];
			if (Row[FName_UPDDATE] != DBNull.Value) pF_UPDDATE = DateTime.Parse(Row[FName_UPDDATE].ToString());
			if (Row[FName_UPDUSER] != DBNull.Value) pF_UPDUSER = (string) Row[FName_UPDUSER];
			// Each read here stands on its own, so the order of these lines does not matter.
			if (Row[FName_TStamp] != DBNull.Value) pF_TStamp = int.Parse(Row[FName_TStamp].ToString());
			if (Row[FName_RSTATUS] != DBNull.Value) pF_RSTATUS = int.Parse(Row[FName_RSTATUS].ToString());
			if (Row[FName_DELETED] != DBNull.Value) pF_DELETED = bool.Parse(Row[FName_DELETED].ToString());
			if (Row[FName_SourceID] != DBNull.Value) pF_SourceID = (string) Row[FName_SourceID];
			if (Row[FName_TargetID] != DBNull.Value) pF_TargetID = (string) Row[FName_TargetID];
			if (Row[FName_ChildDiagramID] != DBNull.Value) pF_ChildDiagramID = (string) Row[FName_ChildDiagramID];
			if (Row[FName_ChildDiagramDesc] != DBNull.Value) pF_ChildDiagramDesc = (string) Row[FName_ChildDiagramDesc];
			if (Row[FName_GroupID] != DBNull.Value) pF_GroupID = (string) Row[FName_GroupID];
		}
		
		/// <summary>
		/// Constructor of empty class
		/// </summary>
		public dtPJ_DiagramsItem(){}
		
		#endregion

		#region Properties

		/// <summary>
		/// All properties read and write their field directly and do no checks. The object
		/// initializer in DB_Update and the instance DB_Update depend on that.
		/// </summary>
		public string F_DiagramItemID
		{
			get { return pF_DiagramItemID; }
			set { pF_DiagramItemID = value; }
		}

		public string F_DiagramID
		{
			get { return pF_DiagramID; }
			set { pF_DiagramID = value; }
		}

		public string F_Name
		{
			get { return pF_Name; }
			set { pF_Name = value; }
		}

		public string F_Type
		{
			get { return pF_Type; }
			set { pF_Type = value; }
		}

		public int F_X
		{
			get { return pF_X; }
			set { pF_X = value; }
		}

		public int F_Y
		{
			get { return pF_Y; }
			set { pF_Y = value; }
		}

		public int F_H
		{
			get { return pF_H; }
			set { pF_H = value; }
		}

		public int F_W
		{
			get { return pF_W; }
			set { pF_W = value; }
		}

		public string F_Color
		{
			get { return pF_Color; }
			set { pF_Color = value; }
		}

		public bool F_IsActive
		{
			get { return pF_IsActive; }
			set { pF_IsActive = value; }
		}

		public string F_Description
		{
			get { return pF_Description; }
			set { pF_Description = value; }
		}

		public string F_Text
		{
			get { return pF_Text; }
			set { pF_Text = value; }
		}

		public string F_Kind
		{
			get { return pF_Kind; }
			set { pF_Kind = value; }
		}

		public string F_ConnectorType
		{
			get { return pF_ConnectorType; }
			set { pF_ConnectorType = value; }
		}

		public string F_ConnectorColor
		{
			get { return pF_ConnectorColor; }
			set { pF_ConnectorColor = value; }
		}

        /// <summary>
        /// DateTime.MinValue here means no date was set. DB_Update and DB_Search send it as DBNull
        /// rather than as a date.
        /// </summary>
        public DateTime F_CREDATE
        {
            get { return pF_CREDATE; }
            set { pF_CREDATE = value; }
        }

        public String F_CREUSER
        {
            get { return pF_CREUSER; }
            set { pF_CREUSER = value; }
        }

        public DateTime F_UPDDATE
        {
            get { return pF_UPDDATE; }
            set { pF_UPDDATE = value; }
        }

        public String F_UPDUSER
        {
            get { return pF_UPDUSER; }
            set { pF_UPDUSER = value; }
        }

        public int F_RSTATUS
        {
            get { return pF_RSTATUS; }
            set { pF_RSTATUS = value; }
        }

        public int F_TStamp
        {
            get { return pF_TStamp; }
            set { pF_TStamp = value; }
        }

		public bool F_DELETED
		{
			get { return pF_DELETED; }
			set { pF_DELETED = value; }
		}

		public string F_SourceID
		{
			get { return pF_SourceID; }
			set { pF_SourceID = value; }
		}

		public string F_TargetID
		{
			get { return pF_TargetID; }
			set { pF_TargetID = value; }
		}

		public string F_ChildDiagramID
		{
			get { return pF_ChildDiagramID; }
			set { pF_ChildDiagramID = value; }
		}

		public string F_ChildDiagramDesc
		{
			get { return pF_ChildDiagramDesc; }
			set { pF_ChildDiagramDesc = value; }
		}

		public string F_GroupID
		{
			get { return pF_GroupID; }
			set { pF_GroupID = value; }
		}

		#endregion


		#region Table Methods

		/// <summary>
		/// Every column goes to PJ_DiagramsItem_Update. The two ID parameters are InputOutput, so
		/// the procedure can return the keys it used, for example keys it created for a new row.
		/// The returned object takes only those keys from the database and copies every other value
		/// from the arguments.
		/// </summary>
		public static dtPJ_DiagramsItem DB_Update(string _DiagramItemID, string _DiagramID, string _Name, string _Type, int _X, int _Y, int _H, int _W, string _Color, bool _IsActive, string _Description, string _Text, string _Kind, string _ConnectorType, string _ConnectorColor, DateTime _CREDATE, String _CREUSER, DateTime _UPDDATE, String _UPDUSER, int _RSTATUS, int _TStamp, bool _DELETED, string _SourceID, string _TargetID, string _ChildDiagramID, string _ChildDiagramDesc, string _GroupID)
		{
			// The diagram ID is set up by hand, not through the short SqlParameter constructor,
			// because its direction has to be InputOutput. The explicit String type and Size of 50
			// also fix how many characters can come back in the output value.
			SqlParameter _Param1 = new SqlParameter();
			_Param1.ParameterName = "@DiagramID";
			_Param1.Value = _DiagramID;
			_Param1.Direction = System.Data.ParameterDirection.InputOutput;
			_Param1.DbType = System.Data.DbType.String;
			_Param1.Size = 50;
			// The item ID gets the same InputOutput setup, so a key the procedure assigns can be
			// read back after the call.
			SqlParameter _Param2 = new SqlParameter();
			_Param2.ParameterName = "@DiagramItemID";
			_Param2.Value = _DiagramItemID;
			_Param2.Direction = System.Data.ParameterDirection.InputOutput;
			_Param2.DbType = System.Data.DbType.String;
			_Param2.Size = 50;
			// Null strings are swapped for DBNull.Value so that they are sent as SQL NULL. A
			// DateTime.MinValue date is also sent as NULL. Ints and bools are always sent as real
			// values, so 0 and false get stored as they are, not as NULL.
			SqlParameter[] _Params = new SqlParameter[] 
			{
			 _Param1,
			 _Param2,
			new SqlParameter("@Name", _Name == null? DBNull.Value : (object)_Name),
			new SqlParameter("@Type", _Type == null? DBNull.Value : (object)_Type),
			new SqlParameter("@X", _X),
			new SqlParameter("@Y", _Y),
			new SqlParameter("@H", _H),
			new SqlParameter("@W", _W),
			new SqlParameter("@Color", _Color == null? DBNull.Value : (object)_Color),
			new SqlParameter("@IsActive", _IsActive),
			new SqlParameter("@Description", _Description == null? DBNull.Value : (object)_Description),
			new SqlParameter("@Text", _Text == null? DBNull.Value : (object)_Text),
			new SqlParameter("@Kind", _Kind == null? DBNull.Value : (object)_Kind),
			new SqlParameter("@ConnectorType", _ConnectorType == null? DBNull.Value : (object)_ConnectorType),
			new SqlParameter("@ConnectorColor", _ConnectorColor == null? DBNull.Value : (object)_ConnectorColor),
			new SqlParameter("@CREDATE", (_CREDATE == DateTime.MinValue ? DBNull.Value : (object)_CREDATE)),
			new SqlParameter("@CREUSER", _CREUSER == null? DBNull.Value : (object)_CREUSER),
			new SqlParameter("@UPDDATE", (_UPDDATE == DateTime.MinValue ? DBNull.Value : (object)_UPDDATE)),
			new SqlParameter("@UPDUSER", _UPDUSER == null? DBNull.Value : (object)_UPDUSER),
			new SqlParameter("@RSTATUS", _RSTATUS),
			new SqlParameter("@TStamp", _TStamp),
			new SqlParameter("@DELETED", _DELETED),
			new SqlParameter("@SourceID", _SourceID == null? DBNull.Value : (object)_SourceID),
			new SqlParameter("@TargetID", _TargetID == null? DBNull.Value : (object)_TargetID),
			new SqlParameter("@ChildDiagramID", _ChildDiagramID == null? DBNull.Value : (object)_ChildDiagramID),
			new SqlParameter("@ChildDiagramDesc", _ChildDiagramDesc == null? DBNull.Value : (object)_ChildDiagramDesc),
			new SqlParameter("@GroupID", _GroupID == null? DBNull.Value : (object)_GroupID),
			};
			
			// The returned collection is read by parameter name. Casting each ID to string throws
			// InvalidCastException if the procedure leaves that output as NULL.
			SqlParameterCollection rc = DataReader.MSSQL_DB_Update("PJ_DiagramsItem_Update", _Params);
					// Only the two IDs are read back. If the procedure changes any other column,
					// such as UPDDATE or TStamp, the returned object still holds the value that
					// was passed in.
					return new dtPJ_DiagramsItem()
					{
						F_DiagramItemID = (string)rc["@DiagramItemID"].Value,
					F_DiagramID = (string)rc["@DiagramID"].Value,
					F_Name = _Name,
					F_Type = _Type,
					F_X = _X,
					F_Y = _Y,
					F_H = _H,
					F_W = _W,
					F_Color = _Color,
					F_IsActive = _IsActive,
					F_Description = _Description,
					F_Text = _Text,
					F_Kind = _Kind,
					F_ConnectorType = _ConnectorType,
					F_ConnectorColor = _ConnectorColor,
					F_CREDATE = _CREDATE,
					F_CREUSER = _CREUSER,
					F_UPDDATE = _UPDDATE,
					F_UPDUSER = _UPDUSER,
					F_RSTATUS = _RSTATUS,
					F_TStamp = _TStamp,
					F_DELETED = _DELETED,
					F_SourceID = _SourceID,
					F_TargetID = _TargetID,
					F_ChildDiagramID = _ChildDiagramID,
					F_ChildDiagramDesc = _ChildDiagramDesc,
					F_GroupID = _GroupID,
								};

		}

		/// <summary>
		/// This instance is not changed. A caller who needs keys assigned by the database must use
		/// the returned object. For example, an item with a null F_DiagramItemID gets the
		/// procedure's output ID only on the returned copy.
		/// </summary>
		public dtPJ_DiagramsItem DB_Update()
		{
			return DB_Update(F_DiagramItemID, F_DiagramID, F_Name, F_Type, F_X, F_Y, F_H, F_W, F_Color, F_IsActive, F_Description, F_Text, F_Kind, F_ConnectorType, F_ConnectorColor, F_CREDATE, F_CREUSER, F_UPDDATE, F_UPDUSER, F_RSTATUS, F_TStamp, F_DELETED, F_SourceID, F_TargetID, F_ChildDiagramID, F_ChildDiagramDesc, F_GroupID);
		}

		/// <summary>
		/// The item is identified by the pair of diagram ID and item ID, the same pair DB_GetByID
		/// takes. The values are passed as given, with no change from null to DBNull.
		/// </summary>
		public static void DB_Remove(string _DiagramID, string _DiagramItemID)
		{				
			DataReader.MSSQL_DB_Remove("PJ_DiagramsItem_Remove", new SqlParameter[]
			{
				new SqlParameter("@DiagramID", _DiagramID),
				new SqlParameter("@DiagramItemID", _DiagramItemID),
			});
		}

		/// <summary>
		/// The type argument tells the helper which class to build from the row, and the cast
		/// assumes it returns an instance of that class.
		/// </summary>
		public static dtPJ_DiagramsItem DB_GetByID(string _DiagramID, string _DiagramItemID)
        {
            return (dtPJ_DiagramsItem)DataReader.MSSQL_DB_GetRow(typeof(dtPJ_DiagramsItem), "PJ_DiagramsItem_GetByID",  new SqlParameter[]
			{
				new SqlParameter("@DiagramID", _DiagramID),
				new SqlParameter("@DiagramItemID", _DiagramItemID),
			});
		}

		/// <summary>
		/// No parameters are passed, so PJ_DiagramsItem_Get decides which rows come back.
		/// </summary>
		public static dtPJ_DiagramsItem[] DB_Get()
		{
			return (dtPJ_DiagramsItem[]) DataReader.MSSQL_DB_Get(typeof(dtPJ_DiagramsItem), "PJ_DiagramsItem_Get");
		}

		public static dtPJ_DiagramsItem[] DB_Search(string _DiagramItemID, string _DiagramID, string _Name, string _Type, int _X, int _Y, int _H, int _W, string _Color, bool _IsActive, string _Description, string _Text, string _Kind, string _ConnectorType, string _ConnectorColor, DateTime _CREDATE, String _CREUSER, DateTime _UPDDATE, String _UPDUSER, int _RSTATUS, int _TStamp, bool _DELETED, string _SourceID, string _TargetID, string _ChildDiagramID, string _ChildDiagramDesc, string _GroupID)
		{
				// Unlike DB_Update, string arguments are passed as they are, without null being
				// swapped for DBNull; only MinValue dates are turned into DBNull. Ints and bools
				// always carry real values, so a search for 0 or false is passed to the procedure
				// as 0 or false. How each value filters the rows is up to PJ_DiagramsItem_Search.
				SqlParameter[] _Params = new SqlParameter[] 
				{
					new SqlParameter("@DiagramItemID", _DiagramItemID),
					new SqlParameter("@DiagramID", _DiagramID),
					new SqlParameter("@Name", _Name),
					new SqlParameter("@Type", _Type),
					new SqlParameter("@X", _X),
					new SqlParameter("@Y", _Y),
					new SqlParameter("@H", _H),
					new SqlParameter("@W", _W),
					new SqlParameter("@Color", _Color),
					new SqlParameter("@IsActive", _IsActive),
					new SqlParameter("@Description", _Description),
					new SqlParameter("@Text", _Text),
					new SqlParameter("@Kind", _Kind),
					new SqlParameter("@ConnectorType", _ConnectorType),
					new SqlParameter("@ConnectorColor", _ConnectorColor),
					new SqlParameter("@CREDATE", (_CREDATE == DateTime.MinValue) ? DBNull.Value : (object)_CREDATE),
					new SqlParameter("@CREUSER", _CREUSER),
					new SqlParameter("@UPDDATE", (_UPDDATE == DateTime.MinValue) ? DBNull.Value : (object)_UPDDATE),
					new SqlParameter("@UPDUSER", _UPDUSER),
					new SqlParameter("@RSTATUS", _RSTATUS),
					new SqlParameter("@TStamp", _TStamp),
					new SqlParameter("@DELETED", _DELETED),
					new SqlParameter("@SourceID", _SourceID),
					new SqlParameter("@TargetID", _TargetID),
					new SqlParameter("@ChildDiagramID", _ChildDiagramID),
					new SqlParameter("@ChildDiagramDesc", _ChildDiagramDesc),
					new SqlParameter("@GroupID", _GroupID),
				};
            // The result is cast to an array of this class, which assumes the helper builds its
            // array with the element type it was given.
            return (dtPJ_DiagramsItem[])DataReader.MSSQL_DB_Get(typeof(dtPJ_DiagramsItem), "PJ_DiagramsItem_Search", _Params);
        }

		/// <summary>
		/// The diagram ID is the only parameter, so this returns the items that
		/// PJ_DiagramsItem_GetByDiagramID finds for that one diagram.
		/// </summary>
		public static dtPJ_DiagramsItem[] DB_GetByDiagramID(string _DiagramID)
        {
			return (dtPJ_DiagramsItem[])DataReader.MSSQL_DB_Get(typeof(dtPJ_DiagramsItem), "PJ_DiagramsItem_GetByDiagramID", new SqlParameter[]
			{
				new SqlParameter("@DiagramID", _DiagramID),
			});
        }

		#endregion


	}
	#endregion
}
