/*
 * Maps rows of the JPK_TaskItemFile table, which link a file ID to a task and a task item with an
 * LP number, and wraps the stored procedures for them. It follows the same pattern as
 * dtJPK_TaskItem. A DataRow constructor turns NULL columns into null, 0 or MinValue. DB_Update
 * sends null strings and MinValue dates back as DBNull and returns a new object with the ID from
 * an InputOutput parameter. Lookups by ID, by search filters, and by task plus file name go
 * through the shared data-reader helpers.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Bramero.Base.Data;

namespace LibJPK
{
    //----------------------------------------------------
    //--------------------TJPK_TaskItemFile-----------------------
    //----------------------------------------------------
    public sealed class dtJPK_TaskItemFile
    {
        #region Zmienne
        /// <summary>
        /// Column names that the DataRow constructor looks up. Every row passed to it must contain
        /// all seven of them.
        /// </summary>
        public const string FName_TaskItemFileID = "TaskItemFileID";
        public const string FName_TaskID = "TaskID";
        public const string FName_TaskItemID = "TaskItemID";
        public const string FName_LP = "LP";
        public const string FName_FileID2 = "FileID2";
        public const string FName_CREDATE = "CREDATE";
        public const string FName_CREUSER = "CREUSER";

        /// <summary>
        /// A null, 0 or MinValue default marks a column that was NULL or never set. DB_Update
        /// converts the string and date markers back to DBNull, but always sends LP as a number.
        /// </summary>
        private String pF_TaskItemFileID = null;
        private String pF_TaskID = null;
        private String pF_TaskItemID = null;
        private int pF_LP = 0;
        private String pF_FileID2 = null;
        private DateTime pF_CREDATE = DateTime.MinValue;
        private String pF_CREUSER = null;

        #endregion

        #region Konstruktory
        /// <summary>
        /// A missing column makes the DataRow indexer throw, and a non-string value in a string
        /// column fails the cast.
        /// </summary>
        public dtJPK_TaskItemFile(DataRow Row)
        {
			if (Row[FName_TaskItemFileID] != System.DBNull.Value)
			{
				pF_TaskItemFileID = (String)Row[FName_TaskItemFileID];
			}

			if (Row[FName_TaskID] != System.DBNull.Value)
			{
				pF_TaskID = (String)Row[FName_TaskID];
			}

			if (Row[FName_TaskItemID] != System.DBNull.Value)
			{
				pF_TaskItemID = (String)Row[FName_TaskItemID];
			}

			// LP is parsed from its text form, so a NULL LP and a stored 0 both end up as 0.
			if (Row[FName_LP] != System.DBNull.Value)
			{
				pF_LP = Int32.Parse(Row[FName_LP].ToString());
			}

			if (Row[FName_FileID2] != System.DBNull.Value)
			{
				pF_FileID2 = (String)Row[FName_FileID2];
			}
        
			if (Row[FName_CREDATE] != System.DBNull.Value)
			{
				pF_CREDATE = DateTime.Parse(Row[FName_CREDATE].ToString());
			}

			if (Row[FName_CREUSER] != System.DBNull.Value)
			{
				pF_CREUSER = (String)Row[FName_CREUSER];
			}
        }

        /// <summary>
        /// Used by DB_Update to build its result with an object initialiser.
        /// </summary>
        public dtJPK_TaskItemFile() { }

		#endregion

		#region Properties
        
		/// <summary>
		/// The properties are plain pass-throughs to the private fields, with no validation.
		/// </summary>
		public String F_TaskItemFileID
		{
			get { return pF_TaskItemFileID; }
			set { pF_TaskItemFileID = value; }
		}

		public String F_TaskID
		{
			get { return pF_TaskID; }
			set { pF_TaskID = value; }
		}

		public String F_TaskItemID
		{
			get { return pF_TaskItemID; }
			set { pF_TaskItemID = value; }
		}

		public int F_LP
		{
			get { return pF_LP; }
			set { pF_LP = value; }
		}

		public String F_FileID2
		{
			get { return pF_FileID2; }
			set { pF_FileID2 = value; }
		}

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


		#endregion

		#region Table Functions

		/// <summary>
		/// Saves a link row through JPK_TaskItemFile_Update. The returned object holds the ID from
		/// the output parameter and echoes every other argument, without re-reading the row.
		/// </summary>
		public static dtJPK_TaskItemFile DB_Update(String _TaskItemFileID, String _TaskID, String _TaskItemID, int _LP, String _FileID2, DateTime _CREDATE, String _CREUSER)
        {
            SqlParameter[] Params = new SqlParameter[]{
                new SqlParameter()
                {
                    // InputOutput with size 50 lets the procedure return the assigned or existing
                    // ID. This value is passed as given, not converted to DBNull.
                    ParameterName = "@TaskItemFileID", Value = _TaskItemFileID, Direction = ParameterDirection.InputOutput, DbType = DbType.String, Size = 50
                },
			
                new SqlParameter("@TaskID", _TaskID==null?(Object)System.DBNull.Value:(Object)_TaskID),

                new SqlParameter("@TaskItemID", _TaskItemID==null?(Object)System.DBNull.Value:(Object)_TaskItemID),

                new SqlParameter("@LP", _LP),

                new SqlParameter("@FileID2", _FileID2==null?(Object)System.DBNull.Value:(Object)_FileID2),

                new SqlParameter("@CREDATE", _CREDATE==DateTime.MinValue?(Object)System.DBNull.Value:(Object)_CREDATE),

                new SqlParameter("@CREUSER", _CREUSER==null?(Object)System.DBNull.Value:(Object)_CREUSER)

            };
            // The returned collection is read only for the @TaskItemFileID output value.
            SqlParameterCollection RetParams = Bramero.Base.Data.DataReader.MSSQL_DB_Update("JPK_TaskItemFile_Update", Params);
            // The ID is cast to String, so the procedure must return it as a string.
            return new dtJPK_TaskItemFile()
            {
                F_TaskItemFileID = (String)RetParams["@TaskItemFileID"].Value,
                F_TaskID = _TaskID,
                F_TaskItemID = _TaskItemID,
                F_LP = _LP,
                F_FileID2 = _FileID2,
                F_CREDATE = _CREDATE,
                F_CREUSER = _CREUSER
            };
        }

        //--------------------------------------------------
        //-------------------DB_Update----------------------
        //--------------------------------------------------
        public dtJPK_TaskItemFile DB_Update()
        {
            // Returns a new object from the static overload. This instance's ID is not updated.
            return DB_Update(F_TaskItemFileID, F_TaskID, F_TaskItemID, F_LP, F_FileID2, F_CREDATE, F_CREUSER);
        }

        //--------------------------------------------------
        //-------------------DB_Remove----------------------
        //--------------------------------------------------
        public static void DB_Remove(String _TaskItemFileID)
		{
			// Deletes one link row by its own ID through JPK_TaskItemFile_Remove.
			Bramero.Base.Data.DataReader.MSSQL_DB_Remove("JPK_TaskItemFile_Remove",				
				new SqlParameter("@TaskItemFileID", _TaskItemFileID)
				
			);
		}
        
        //--------------------------------------------------
        //-------------------DB_GetByID --------------------
        //--------------------------------------------------
        public static dtJPK_TaskItemFile DB_GetByID(String _TaskItemFileID)
		{
            // Returns the single row from JPK_TaskItemFile_GetByID, cast to this type.
            return (dtJPK_TaskItemFile)Bramero.Base.Data.DataReader.MSSQL_DB_GetRow(typeof(dtJPK_TaskItemFile), "JPK_TaskItemFile_GetByID",				
				new SqlParameter("@TaskItemFileID", _TaskItemFileID)
				
			);
		}
        
        //--------------------------------------------------
        //---------------------DB_Get-----------------------
        //--------------------------------------------------
        public static dtJPK_TaskItemFile[] DB_Get()
        {
            // Returns all rows from JPK_TaskItemFile_Get as an array of this type.
            return (dtJPK_TaskItemFile[])Bramero.Base.Data.DataReader.MSSQL_DB_Get(typeof(dtJPK_TaskItemFile), "JPK_TaskItemFile_Get");
        }

		//--------------------------------------------------
		//-------------------DB_Search----------------------
		//--------------------------------------------------
		public static dtJPK_TaskItemFile[] DB_Search(String _TaskItemFileID, String _TaskID, String _TaskItemID, int _LP, String _FileID2, DateTime _CREDATE, String _CREUSER)
		{
            // String filters go in as given, and LP is always sent as a number, so 0 is passed as
            // 0. A MinValue date becomes DBNull.
            SqlParameter[] Params = new SqlParameter[]{
				new SqlParameter("@TaskItemFileID", _TaskItemFileID),
				
				new SqlParameter("@TaskID", _TaskID),

				new SqlParameter("@TaskItemID", _TaskItemID),

				new SqlParameter("@LP", _LP),

				new SqlParameter("@FileID2", _FileID2),

				new SqlParameter("@CREDATE", _CREDATE==DateTime.MinValue?(Object)System.DBNull.Value:(Object)_CREDATE),

				new SqlParameter("@CREUSER", _CREUSER)
			};
            return (dtJPK_TaskItemFile[])Bramero.Base.Data.DataReader.MSSQL_DB_Get(typeof(dtJPK_TaskItemFile), "JPK_TaskItemFile_Search", Params);
		}

        //--------------------------------------------------
        //-------------------DB_GetByTaskAndName------------
        //--------------------------------------------------
        public static dtJPK_TaskItemFile DB_GetByTaskAndName(String _TaskID, String _FileName)
        {
            // Looks up one row by task ID and a @FileName parameter. No FileName column is mapped
            // by this class, so the name is matched inside JPK_TaskItemFile_GetByTaskAndName.
            return (dtJPK_TaskItemFile)Bramero.Base.Data.DataReader.MSSQL_DB_GetRow(typeof(dtJPK_TaskItemFile), "JPK_TaskItemFile_GetByTaskAndName",
                new SqlParameter("@TaskID", _TaskID),
                new SqlParameter("@FileName", _FileName)
            );
        }
        #endregion
    }
}
