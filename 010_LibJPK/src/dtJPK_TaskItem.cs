/*
 * Maps one row of the JPK_TaskItem table to an object and back, and wraps the stored procedures
 * that read and write that table. Rows come in through the DataRow constructor. Changes go out
 * through DB_Update, which turns the object's fields into procedure parameters and returns a fresh
 * object carrying the ID the database hands back. Unset values use sentinels: null strings,
 * DateTime.MinValue dates, zero ints and false. The constructor produces these from SQL NULL, and
 * DB_Update turns the string and date sentinels back into NULL, so a read-then-save round trip
 * keeps those columns NULL.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Bramero.Base.Data;

namespace LibJPK
{
    //----------------------------------------------------
    //--------------------TJPK_TASKITEM-----------------------
    //----------------------------------------------------
    public sealed class dtJPK_TaskItem
    {
        #region Zmienne
        /// <summary>
        /// Column names shared by the row constructor and the property layer. Each name must match
        /// a column in every result set passed to the DataRow constructor, because each one is
        /// looked up by name there.
        /// </summary>
        public const string FName_TaskItemID = "TaskItemID";
        public const string FName_TaskID = "TaskID";
        public const string FName_TaskItemType = "TaskItemType";
        public const string FName_TaskItemTypeName = "TaskItemTypeName";
        public const string FName_TaskItemParam = "TaskItemParam";
        public const string FName_TaskItemStatus = "TaskItemStatus";
        public const string FName_FileID2 = "FileID2";
        public const string FName_IsActive = "IsActive";
        public const string FName_CREUSER = "CREUSER";
        public const string FName_CREDATE = "CREDATE";
        public const string FName_UPDUSER = "UPDUSER";
        public const string FName_UPDDATE = "UPDDATE";
        public const string FName_RSTATUS = "RSTATUS";
        public const string FName_OrderBy = "OrderBy";
        public const string FName_VersionID = "VersionID";
        public const string FName_RequestFileID = "RequestFileID";
        public const string FName_RequestSignedFileID = "RequestSignedFileID";
        public const string FName_ReceiptNumber = "ReceiptNumber";
        public const string FName_FormCodeType = "FormCodeType";
        public const string FName_UPO = "UPO";
        public const string FName_UPOStatusCode = "UPOStatusCode";
        public const string FName_UPOStatusDesc = "UPOStatusDesc";

        /// <summary>
        /// Defaults double as "no value" markers. A field stays null, MinValue, 0 or false when its
        /// column is DBNull, and DB_Update sends the string and date markers back as NULL.
        /// </summary>
        private String pF_TaskItemID = null;
        private String pF_TaskID = null;
        private String pF_TaskItemType = null;
        private String pF_TaskItemTypeName = null;
        private String pF_TaskItemParam = null;
        private String pF_TaskItemStatus = null;
        private String pF_FileID2 = null;
        private Boolean pF_IsActive = false;
        private String pF_CREUSER = null;
        private DateTime pF_CREDATE = DateTime.MinValue;
        private String pF_UPDUSER = null;
        private DateTime pF_UPDDATE = DateTime.MinValue;
        private int pF_RSTATUS = 0;
        private int pF_OrderBy = 0;
        private String pF_VersionID = null;
        private String pF_RequestFileID = null;
        private String pF_RequestSignedFileID = null;
        private String pF_ReceiptNumber = null;
        private String pF_FormCodeType = null;
        private String pF_UPO = null;
        private String pF_UPOStatusCode = null;
        private String pF_UPOStatusDesc = null;
        #endregion

        #region Konstruktory
        /// <summary>
        /// Reads all 22 columns by name, so the row must contain every one of them, or the DataRow
        /// indexer throws. String columns are cast directly and throw if the column holds another
        /// type. DBNull columns leave the field at its default.
        /// </summary>
        public dtJPK_TaskItem(DataRow Row)
        {
			if (Row[FName_TaskItemID] != System.DBNull.Value)
			{
				pF_TaskItemID = (String)Row[FName_TaskItemID];
			}

			if (Row[FName_TaskID] != System.DBNull.Value)
			{
				pF_TaskID = (String)Row[FName_TaskID];
			}

			if (Row[FName_TaskItemType] != System.DBNull.Value)
			{
				pF_TaskItemType = (String)Row[FName_TaskItemType];
			}

			if (Row[FName_TaskItemTypeName] != System.DBNull.Value)
			{
				pF_TaskItemTypeName = (String)Row[FName_TaskItemTypeName];
			}

			if (Row[FName_TaskItemParam] != System.DBNull.Value)
			{
				pF_TaskItemParam = (String)Row[FName_TaskItemParam];
			}

			if (Row[FName_TaskItemStatus] != System.DBNull.Value)
			{
				pF_TaskItemStatus = (String)Row[FName_TaskItemStatus];
			}

			if (Row[FName_FileID2] != System.DBNull.Value)
			{
				pF_FileID2 = (String)Row[FName_FileID2];
			}

			// Converts through text: a bool column yields "True" or "False", which Boolean.Parse
			// turns back into true or false.
			if (Row[FName_IsActive] != System.DBNull.Value)
			{
				pF_IsActive = Boolean.Parse(Row[FName_IsActive].ToString());
			}

			if (Row[FName_CREUSER] != System.DBNull.Value)
			{
				pF_CREUSER = (String)Row[FName_CREUSER];
			}

			// Goes through the value's string form, so the date is re-parsed using the current
			// culture's format rules.
			if (Row[FName_CREDATE] != System.DBNull.Value)
			{
				pF_CREDATE = DateTime.Parse(Row[FName_CREDATE].ToString());
			}

			if (Row[FName_UPDUSER] != System.DBNull.Value)
			{
				pF_UPDUSER = (String)Row[FName_UPDUSER];
			}

			if (Row[FName_UPDDATE] != System.DBNull.Value)
			{
				pF_UPDDATE = DateTime.Parse(Row[FName_UPDDATE].ToString());
			}

			// Both int columns are parsed from text. A NULL column stays 0, which cannot be told
			// apart from a stored 0.
			if (Row[FName_RSTATUS] != System.DBNull.Value)
			{
				pF_RSTATUS = Int32.Parse(Row[FName_RSTATUS].ToString());
			}

			if (Row[FName_OrderBy] != System.DBNull.Value)
			{
				pF_OrderBy = Int32.Parse(Row[FName_OrderBy].ToString());
			}

			if (Row[FName_VersionID] != System.DBNull.Value)
			{
				pF_VersionID = (String)Row[FName_VersionID];
			}
        
			if (Row[FName_RequestFileID] != System.DBNull.Value)
			{
				pF_RequestFileID = (String)Row[FName_RequestFileID];
			}

			if (Row[FName_RequestSignedFileID] != System.DBNull.Value)
			{
				pF_RequestSignedFileID = (String)Row[FName_RequestSignedFileID];
			}

			if (Row[FName_ReceiptNumber] != System.DBNull.Value)
			{
				pF_ReceiptNumber = (String)Row[FName_ReceiptNumber];
			}

            if (Row[FName_FormCodeType] != System.DBNull.Value)
            {
                pF_FormCodeType = (String)Row[FName_FormCodeType];
            }

            if (Row[FName_UPO] != System.DBNull.Value)
            {
                pF_UPO= (String)Row[FName_UPO];
            }

            if (Row[FName_UPOStatusCode] != System.DBNull.Value)
            {
                pF_UPOStatusCode = (String)Row[FName_UPOStatusCode];
            }

            if (Row[FName_UPOStatusDesc] != System.DBNull.Value)
            {
                pF_UPOStatusDesc = (String)Row[FName_UPOStatusDesc];
            }
        }

        /// <summary>
        /// Used by DB_Update to build its result with object initialisers. All fields keep their
        /// "no value" defaults until they are set.
        /// </summary>
        public dtJPK_TaskItem() { }

		#endregion

		#region Properties
        
		/// <summary>
		/// The properties are plain pass-throughs with no checks. DB_Update and the instance
		/// overload read and write the object only through these.
		/// </summary>
		public String F_TaskItemID
		{
			get { return pF_TaskItemID; }
			set { pF_TaskItemID = value; }
		}

		public String F_TaskID
		{
			get { return pF_TaskID; }
			set { pF_TaskID = value; }
		}

		public String F_TaskItemType
		{
			get { return pF_TaskItemType; }
			set { pF_TaskItemType = value; }
		}

        public String F_TaskItemTypeName
		{
			get { return pF_TaskItemTypeName; }
			set { pF_TaskItemTypeName = value; }
		}

		public String F_TaskItemParam
		{
			get { return pF_TaskItemParam; }
			set { pF_TaskItemParam = value; }
		}

		public String F_TaskItemStatus
		{
			get { return pF_TaskItemStatus; }
			set { pF_TaskItemStatus = value; }
		}

		public String F_FileID2
		{
			get { return pF_FileID2; }
			set { pF_FileID2 = value; }
		}

		public Boolean F_IsActive
		{
			get { return pF_IsActive; }
			set { pF_IsActive = value; }
		}

		public String F_CREUSER
		{
			get { return pF_CREUSER; }
			set { pF_CREUSER = value; }
		}

		public DateTime F_CREDATE
		{
			get { return pF_CREDATE; }
			set { pF_CREDATE = value; }
		}

		public String F_UPDUSER
		{
			get { return pF_UPDUSER; }
			set { pF_UPDUSER = value; }
		}

		public DateTime F_UPDDATE
		{
			get { return pF_UPDDATE; }
			set { pF_UPDDATE = value; }
		}

		public int F_RSTATUS
		{
			get { return pF_RSTATUS; }
			set { pF_RSTATUS = value; }
		}
        
		public int F_OrderBy
		{
			get { return pF_OrderBy; }
			set { pF_OrderBy = value; }
		}

		public String F_VersionID
		{
			get { return pF_VersionID; }
			set { pF_VersionID = value; }
		}

        public String F_RequestFileID
        {
            get { return pF_RequestFileID; }
            set { pF_RequestFileID = value; }
        }

        public String F_RequestSignedFileID
        {
            get { return pF_RequestSignedFileID; }
            set { pF_RequestSignedFileID = value; }
        }

        public String F_ReceiptNumber
        {
            get { return pF_ReceiptNumber; }
            set { pF_ReceiptNumber = value; }
        }

        public String F_FormCodeType
        {
            get { return pF_FormCodeType; }
            set { pF_FormCodeType = value; }
        }

        public String F_UPO
        {
            get { return pF_UPO; }
            set { pF_UPO = value; }
        }

        public String F_UPOStatusCode
        {
            get { return pF_UPOStatusCode; }
            set { pF_UPOStatusCode = value; }
        }

        public String F_UPOStatusDesc
        {
            get { return pF_UPOStatusDesc; }
            set { pF_UPOStatusDesc = value; }
        }
        #endregion

        #region Table Functions

        /// <summary>
        /// Saves one task item through JPK_TaskItem_Update, and the database assigns or keeps the
        /// ID. Null strings and MinValue dates become DBNull. IsActive, RSTATUS and OrderBy are
        /// always sent as values, so 0 or false is stored rather than NULL. The returned object
        /// echoes the arguments, plus the ID read back from the output parameter; nothing else is
        /// re-read, so values the procedure changes or defaults are not reflected.
        /// </summary>
        public static dtJPK_TaskItem DB_Update(String _TaskItemID, String _TaskID, String _TaskItemType, String _TaskItemTypeName, String _TaskItemParam, String _TaskItemStatus, String _FileID2, Boolean _IsActive, String _CREUSER, DateTime _CREDATE, String _UPDUSER, DateTime _UPDDATE, int _RSTATUS, int _OrderBy, String _VersionID, String _RequestFileID, String _RequestSignedFileID, String _ReceiptNumber, String _FormCodeType, String _UPO, String _UPOStatusCode, String _UPOStatusDesc)
        {
            // Parameter names and order here must match what JPK_TaskItem_Update expects. Of these
            // parameters, only @TaskItemID carries a value back.
            SqlParameter[] Params = new SqlParameter[]{
                new SqlParameter()
                {
                    // Declared InputOutput as a string of size 50 so the procedure can write the
                    // resulting ID into it. Unlike the other string parameters, its value is
                    // passed exactly as given, without the null-to-DBNull conversion.
                    ParameterName = "@TaskItemID", Value = _TaskItemID, Direction = ParameterDirection.InputOutput, DbType = DbType.String, Size = 50
                },
			
                new SqlParameter("@TaskID", _TaskID==null?(Object)System.DBNull.Value:(Object)_TaskID),

                new SqlParameter("@TaskItemType", _TaskItemType==null?(Object)System.DBNull.Value:(Object)_TaskItemType),

                new SqlParameter("@TaskItemTypeName", _TaskItemTypeName==null?(Object)System.DBNull.Value:(Object)_TaskItemTypeName),

                new SqlParameter("@TaskItemParam", _TaskItemParam==null?(Object)System.DBNull.Value:(Object)_TaskItemParam),

                new SqlParameter("@TaskItemStatus", _TaskItemStatus==null?(Object)System.DBNull.Value:(Object)_TaskItemStatus),

                new SqlParameter("@FileID2", _FileID2==null?(Object)System.DBNull.Value:(Object)_FileID2),

                new SqlParameter("@IsActive", _IsActive),

                new SqlParameter("@CREUSER", _CREUSER==null?(Object)System.DBNull.Value:(Object)_CREUSER),

                new SqlParameter("@CREDATE", _CREDATE==DateTime.MinValue?(Object)System.DBNull.Value:(Object)_CREDATE),

                new SqlParameter("@UPDUSER", _UPDUSER==null?(Object)System.DBNull.Value:(Object)_UPDUSER),

                new SqlParameter("@UPDDATE", _UPDDATE==DateTime.MinValue?(Object)System.DBNull.Value:(Object)_UPDDATE),

                new SqlParameter("@RSTATUS", _RSTATUS),
                
                new SqlParameter("@OrderBy", _OrderBy),

                new SqlParameter("@VersionID", _VersionID==null?(Object)System.DBNull.Value:(Object)_VersionID),

                new SqlParameter("@RequestFileID", _RequestFileID==null?(Object)System.DBNull.Value:(Object)_RequestFileID),

                new SqlParameter("@RequestSignedFileID", _RequestSignedFileID==null?(Object)System.DBNull.Value:(Object)_RequestSignedFileID),

                new SqlParameter("@ReceiptNumber", _ReceiptNumber==null?(Object)System.DBNull.Value:(Object)_ReceiptNumber),
                
                new SqlParameter("@FormCodeType", _FormCodeType==null?(Object)System.DBNull.Value:(Object)_FormCodeType),
                
                new SqlParameter("@UPO", _UPO==null?(Object)System.DBNull.Value:(Object)_UPO),

                new SqlParameter("@UPOStatusCode", _UPOStatusCode==null?(Object)System.DBNull.Value:(Object)_UPOStatusCode),

                new SqlParameter("@UPOStatusDesc", _UPOStatusDesc==null?(Object)System.DBNull.Value:(Object)_UPOStatusDesc),

            };
            // The returned collection is used only to read the @TaskItemID output parameter back.
            SqlParameterCollection RetParams = Bramero.Base.Data.DataReader.MSSQL_DB_Update("JPK_TaskItem_Update", Params);
            // Builds a new object rather than updating an existing one. The ID value is cast to
            // String, so it must come back as a string.
            return new dtJPK_TaskItem()
            {
                F_TaskItemID = (String)RetParams["@TaskItemID"].Value,
                F_TaskID = _TaskID,
                F_TaskItemType = _TaskItemType,
                F_TaskItemTypeName = _TaskItemTypeName,
                F_TaskItemParam = _TaskItemParam,
                F_TaskItemStatus = _TaskItemStatus,
                F_FileID2 = _FileID2,
                F_IsActive = _IsActive,
                F_CREUSER = _CREUSER,
                F_CREDATE = _CREDATE,
                F_UPDUSER = _UPDUSER,
                F_UPDDATE = _UPDDATE,
                F_RSTATUS = _RSTATUS,
                F_OrderBy = _OrderBy,
                F_VersionID = _VersionID,
                F_RequestFileID= _RequestFileID,
                F_RequestSignedFileID= _RequestSignedFileID,
                F_ReceiptNumber= _ReceiptNumber,
                F_FormCodeType = _FormCodeType,
                F_UPO = _UPO,
                F_UPOStatusCode= _UPOStatusCode,
                F_UPOStatusDesc= _UPOStatusDesc
            };
        }

        //--------------------------------------------------
        //-------------------DB_Update----------------------
        //--------------------------------------------------
        public dtJPK_TaskItem DB_Update()
        {
            // Passes every property to the static overload and returns its new object. This
            // instance is left unchanged, so a caller saving a new item must take the ID from the
            // returned object.
            return DB_Update(F_TaskItemID, F_TaskID, F_TaskItemType, F_TaskItemTypeName, F_TaskItemParam, F_TaskItemStatus, F_FileID2, F_IsActive, F_CREUSER, F_CREDATE, F_UPDUSER, F_UPDDATE, F_RSTATUS, F_OrderBy, F_VersionID, F_RequestFileID, F_RequestSignedFileID, F_ReceiptNumber, F_FormCodeType, F_UPO, F_UPOStatusCode, F_UPOStatusDesc);
        }

        //--------------------------------------------------
        //-------------------DB_Remove----------------------
        //--------------------------------------------------
        public static void DB_Remove(String _TaskItemID)
		{
			// Deletes by ID through JPK_TaskItem_Remove. The ID is passed as given.
			Bramero.Base.Data.DataReader.MSSQL_DB_Remove("JPK_TaskItem_Remove",				
				new SqlParameter("@TaskItemID", _TaskItemID)
				
			);
		}
        
        //--------------------------------------------------
        //-------------------DB_GetByID --------------------
        //--------------------------------------------------
        public static dtJPK_TaskItem DB_GetByID(String _TaskItemID)
		{
            // Calls JPK_TaskItem_GetByID and casts the single result to this type. The type object
            // is passed so the helper's result can be cast back to this class.
            return (dtJPK_TaskItem)Bramero.Base.Data.DataReader.MSSQL_DB_GetRow(typeof(dtJPK_TaskItem), "JPK_TaskItem_GetByID",				
				new SqlParameter("@TaskItemID", _TaskItemID)
				
			);
		}
        
        //--------------------------------------------------
        //---------------------DB_Get-----------------------
        //--------------------------------------------------
        public static dtJPK_TaskItem[] DB_Get()
        {
            // Calls JPK_TaskItem_Get with no parameters and casts the result to an array of this
            // type.
            return (dtJPK_TaskItem[])Bramero.Base.Data.DataReader.MSSQL_DB_Get(typeof(dtJPK_TaskItem), "JPK_TaskItem_Get");
        }

		//--------------------------------------------------
		//-------------------DB_Search----------------------
		//--------------------------------------------------
		public static dtJPK_TaskItem[] DB_Search(String _TaskItemID, String _TaskID, String _TaskItemType, String _TaskItemTypeName, String _TaskItemParam, String _TaskItemStatus, String _FileID2, Boolean _IsActive, String _CREUSER, DateTime _CREDATE, String _UPDUSER, DateTime _UPDDATE, Boolean _TStamp, int _RSTATUS, int _OrderBy, String _VersionID)
		{
            // The search covers only the fields up to VersionID, plus a @TStamp flag that has no
            // matching field here. The request, receipt, form-code and UPO columns cannot be
            // searched. Strings go in as given, without DBNull conversion. MinValue dates become
            // DBNull. The bool and both ints are always sent as values.
            SqlParameter[] Params = new SqlParameter[]{
				new SqlParameter("@TaskItemID", _TaskItemID),
				
				new SqlParameter("@TaskID", _TaskID),

				new SqlParameter("@TaskItemType", _TaskItemType),
				
				new SqlParameter("@TaskItemTypeName", _TaskItemTypeName),

				new SqlParameter("@TaskItemParam", _TaskItemParam),

				new SqlParameter("@TaskItemStatus", _TaskItemStatus),

				new SqlParameter("@FileID2", _FileID2),

				new SqlParameter("@IsActive", _IsActive),

				new SqlParameter("@CREUSER", _CREUSER),

				new SqlParameter("@CREDATE", _CREDATE==DateTime.MinValue?(Object)System.DBNull.Value:(Object)_CREDATE),

				new SqlParameter("@UPDUSER", _UPDUSER),

				new SqlParameter("@UPDDATE", _UPDDATE==DateTime.MinValue?(Object)System.DBNull.Value:(Object)_UPDDATE),

				new SqlParameter("@TStamp", _TStamp),

				new SqlParameter("@RSTATUS", _RSTATUS),
				
				new SqlParameter("@OrderBy", _OrderBy),
				
				new SqlParameter("@VersionID", _VersionID)
			};
            // Runs JPK_TaskItem_Search through the same array-returning helper as DB_Get.
            return (dtJPK_TaskItem[])Bramero.Base.Data.DataReader.MSSQL_DB_Get(typeof(dtJPK_TaskItem), "JPK_TaskItem_Search", Params);
		}


        //--------------------------------------------------
        //-------------------DB_GetByTaskID-----------------
        //--------------------------------------------------
        public static dtJPK_TaskItem[] DB_GetByTaskID(String _TaskID)
        {
            // Lists the items of one task through JPK_TaskItem_GetByTaskID, with the task ID
            // passed as given.
            return (dtJPK_TaskItem[])Bramero.Base.Data.DataReader.MSSQL_DB_Get(typeof(dtJPK_TaskItem), "JPK_TaskItem_GetByTaskID",
                new SqlParameter("@TaskID", _TaskID)
            );
        }


        //--------------------------------------------------
        //-------------------DB_DeleteFiles-----------------
        //--------------------------------------------------
        public static void DB_DeleteFiles(String _TaskItemID)
        {
            // Uses the same remove helper as DB_Remove but calls JPK_TaskItem_DeleteFiles for the
            // given item ID. The effect is whatever that procedure does.
            Bramero.Base.Data.DataReader.MSSQL_DB_Remove("JPK_TaskItem_DeleteFiles", 
                new SqlParameter("@TaskItemID", _TaskItemID)
            );
        }
        #endregion
    }
}
