/*
 * Maps rows of a language-message table to objects and wraps the stored procedures that read,
 * search, save and delete them. Every database call goes through the DataReader helper with a
 * procedure name and SqlParameters, and row results are cast back to this type or to arrays of it.
 * The DataRow constructor fills the fields by the FName_ column names and leaves a field null
 * wherever the column holds a database null. Saving sends the four key columns as InputOutput
 * parameters, so the returned object takes its keys from what the procedure writes back and its
 * texts from the arguments. Message lookup by eMsg reads the built-in Messages array when the
 * language id is empty and otherwise asks the database; the array position must equal the enum's
 * numeric value.
 */
using System;
using System.Data;
using Bramero.Base.Data;
using System.Data.SqlClient;
namespace Bramero.Vision.Lib.Data
{
	/// <summary>
	/// One translation record held as nullable strings. Four of them (ControlID, LangID, ObjectID,
	/// ObjectType) act as the key that DB_GetByID, DB_GetByIDToTrans and DB_Remove take. The rest
	/// are display texts for a control or message. Static members do the database work, and
	/// instances carry data into and out of them.
	/// </summary>
	public sealed class dtVS_LangMsgs 
	{
		/// <summary>
		/// Builds an instance from a result row by reading each column named in the FName_
		/// constants, so the row must contain all fifteen of them.
		/// </summary>
		public dtVS_LangMsgs(DataRow Row)
		{
			// Each guard leaves the matching field null when the column holds DBNull. A column
			// missing from the row makes the DataRow indexer throw ArgumentException, and a column
			// whose type is not string makes the cast throw InvalidCastException.
			if (Row[FName_LangID] != DBNull.Value)
				pF_LangID = (System.String)Row[FName_LangID];
			if (Row[FName_ObjectID] != DBNull.Value)
				pF_ObjectID = (System.String)Row[FName_ObjectID];
			if (Row[FName_ControlID] != DBNull.Value)
				pF_ControlID = (System.String)Row[FName_ControlID];
			if (Row[FName_ObjectType] != DBNull.Value)
				pF_ObjectType = (System.String)Row[FName_ObjectType];
			if (Row[FName_Caption] != DBNull.Value)
				pF_Caption = (System.String)Row[FName_Caption];
			if (Row[FName_Tooltip] != DBNull.Value)
				pF_Tooltip = (System.String)Row[FName_Tooltip];
			if (Row[FName_ValidateErrMessage] != DBNull.Value)
				pF_ValidateErrMessage = (System.String)Row[FName_ValidateErrMessage];
			if (Row[FName_GridColCaption] != DBNull.Value)
				pF_GridColCaption = (System.String)Row[FName_GridColCaption];
			if (Row[FName_CallbackMessage] != DBNull.Value)
				pF_CallbackMessage = (System.String)Row[FName_CallbackMessage];
			if (Row[FName_ButtonTextNew] != DBNull.Value)
				pF_ButtonTextNew = (System.String)Row[FName_ButtonTextNew];
			if (Row[FName_ButtonTextDelete] != DBNull.Value)
				pF_ButtonTextDelete = (System.String)Row[FName_ButtonTextDelete];
			if (Row[FName_ButtonTextSave] != DBNull.Value)
				pF_ButtonTextSave = (System.String)Row[FName_ButtonTextSave];
			if (Row[FName_AltSavePrompt] != DBNull.Value)
				pF_AltSavePrompt = (System.String)Row[FName_AltSavePrompt];
			if (Row[FName_AltRequirePrompt] != DBNull.Value)
				pF_AltRequirePrompt = (System.String)Row[FName_AltRequirePrompt];
			if (Row[FName_AltRecCountPrompt] != DBNull.Value)
				pF_AltRecCountPrompt = (System.String)Row[FName_AltRecCountPrompt];
		}

		/// <summary>
		/// Leaves every field null. DB_Update relies on it to build its result with an object
		/// initializer.
		/// </summary>
		public dtVS_LangMsgs()
		{}

		
		/// <summary>
		/// Column names read by the DataRow constructor; they have to match the column names in the
		/// result sets the VS_LangMsgs procedures return, or row loading throws.
		/// </summary>
		public const string FName_LangID = "LangID";
		public const string FName_ObjectID = "ObjectID";
		public const string FName_ControlID = "ControlID";
		public const string FName_ObjectType = "ObjectType";
		public const string FName_Caption = "Caption";
		public const string FName_Tooltip = "Tooltip";
		public const string FName_ValidateErrMessage = "ValidateErrMessage";
		public const string FName_GridColCaption = "GridColCaption";
		public const string FName_CallbackMessage = "CallbackMessage";
		public const string FName_ButtonTextNew = "ButtonTextNew";
		public const string FName_ButtonTextDelete = "ButtonTextDelete";
		public const string FName_ButtonTextSave = "ButtonTextSave";
		public const string FName_AltSavePrompt = "AltSavePrompt";
		public const string FName_AltRequirePrompt = "AltRequirePrompt";
		public const string FName_AltRecCountPrompt = "AltRecCountPrompt";
		/// <summary>
		/// Saves one record through VS_LangMsgs_Update. The arguments start with LangID, then
		/// ObjectID, ControlID and ObjectType, followed by the eleven texts. This order differs
		/// from the key order of DB_Remove and DB_GetByID.
		/// </summary>
		public static dtVS_LangMsgs DB_Update(string _LangID,string _ObjectID,string _ControlID,string _ObjectType,string _Caption,string _Tooltip,string _ValidateErrMessage,string _GridColCaption,string _CallbackMessage,string _ButtonTextNew,string _ButtonTextDelete,string _ButtonTextSave,string _AltSavePrompt,string _AltRequirePrompt,string _AltRecCountPrompt)
		{
		
			// The key parameters are built by hand because they are InputOutput, which lets the
			// procedure return key values. Each is a string with Size 50, so for a variable-length
			// type SqlClient sends at most 50 characters of the value. The four-parameter setup
			// repeats with only the name and value changing.
			SqlParameter pControlID = new SqlParameter();
			pControlID.ParameterName = "@ControlID";
			pControlID.Value = _ControlID;
			pControlID.Direction = ParameterDirection.InputOutput;
			pControlID.DbType = DbType.String;
			pControlID.Size = 50;
			SqlParameter pLangID = new SqlParameter();
			pLangID.ParameterName = "@LangID";
			pLangID.Value = _LangID;
			pLangID.Direction = ParameterDirection.InputOutput;
			pLangID.DbType = DbType.String;
			pLangID.Size = 50;
			SqlParameter pObjectID = new SqlParameter();
			pObjectID.ParameterName = "@ObjectID";
			pObjectID.Value = _ObjectID;
			pObjectID.Direction = ParameterDirection.InputOutput;
			pObjectID.DbType = DbType.String;
			pObjectID.Size = 50;
			SqlParameter pObjectType = new SqlParameter();
			pObjectType.ParameterName = "@ObjectType";
			pObjectType.Value = _ObjectType;
			pObjectType.Direction = ParameterDirection.InputOutput;
			pObjectType.DbType = DbType.String;
			pObjectType.Size = 50;
			
			// The text values use ?? so that a null field reaches the procedure as SQL NULL
			// instead of an unset parameter value. The four keys are placed first in the array and
			// get no such mapping.
			SqlParameter[] _SqlParams = new SqlParameter[]
				{
					pControlID,pLangID,pObjectID,pObjectType,new SqlParameter("@Caption",_Caption ?? ((object)System.DBNull.Value)),new SqlParameter("@Tooltip",_Tooltip ?? ((object)System.DBNull.Value)),new SqlParameter("@ValidateErrMessage",_ValidateErrMessage ?? ((object)System.DBNull.Value)),new SqlParameter("@GridColCaption",_GridColCaption ?? ((object)System.DBNull.Value)),new SqlParameter("@CallbackMessage",_CallbackMessage ?? ((object)System.DBNull.Value)),new SqlParameter("@ButtonTextNew",_ButtonTextNew ?? ((object)System.DBNull.Value)),new SqlParameter("@ButtonTextDelete",_ButtonTextDelete ?? ((object)System.DBNull.Value)),new SqlParameter("@ButtonTextSave",_ButtonTextSave ?? ((object)System.DBNull.Value)),new SqlParameter("@AltSavePrompt",_AltSavePrompt ?? ((object)System.DBNull.Value)),new SqlParameter("@AltRequirePrompt",_AltRequirePrompt ?? ((object)System.DBNull.Value)),new SqlParameter("@AltRecCountPrompt",_AltRecCountPrompt ?? ((object)System.DBNull.Value))
				};
			// The returned collection is read by parameter name, so only the names matter here,
			// not their position in the array.
			System.Data.SqlClient.SqlParameterCollection _SqlParamsOUT = DataReader.MSSQL_DB_Update("VS_LangMsgs_Update",_SqlParams);
			// The keys come from the procedure's output values, so any key it assigns or changes
			// shows up in the result. The texts are copied from the arguments and are never
			// re-read from the database. Each key cast to string requires the procedure to return
			// a string value; a database null there fails the cast.
			return new dtVS_LangMsgs()
			{
				F_LangID = (System.String)_SqlParamsOUT["@LangID"].Value
				, F_ObjectID = (System.String)_SqlParamsOUT["@ObjectID"].Value
				, F_ControlID = (System.String)_SqlParamsOUT["@ControlID"].Value
				, F_ObjectType = (System.String)_SqlParamsOUT["@ObjectType"].Value
				, F_Caption = _Caption
				, F_Tooltip = _Tooltip
				, F_ValidateErrMessage = _ValidateErrMessage
				, F_GridColCaption = _GridColCaption
				, F_CallbackMessage = _CallbackMessage
				, F_ButtonTextNew = _ButtonTextNew
				, F_ButtonTextDelete = _ButtonTextDelete
				, F_ButtonTextSave = _ButtonTextSave
				, F_AltSavePrompt = _AltSavePrompt
				, F_AltRequirePrompt = _AltRequirePrompt
				, F_AltRecCountPrompt = _AltRecCountPrompt
			};
				
		}

		/// <summary>
		/// Saves this instance by passing its own fields to the static DB_Update. The current
		/// object is not modified, so a caller who needs keys set by the procedure must use the
		/// returned instance.
		/// </summary>
		public dtVS_LangMsgs DB_Update()
		{
		
			return DB_Update(this.F_LangID
				, this.F_ObjectID
				, this.F_ControlID
				, this.F_ObjectType
				, this.F_Caption
				, this.F_Tooltip
				, this.F_ValidateErrMessage
				, this.F_GridColCaption
				, this.F_CallbackMessage
				, this.F_ButtonTextNew
				, this.F_ButtonTextDelete
				, this.F_ButtonTextSave
				, this.F_AltSavePrompt
				, this.F_AltRequirePrompt
				, this.F_AltRecCountPrompt);
				
		}

		/// <summary>
		/// Deletes one record through VS_LangMsgs_Remove. The key arguments come in the order
		/// ControlID, LangID, ObjectID, ObjectType, which differs from the order DB_Update uses.
		/// </summary>
		public static void DB_Remove(string _ControlID,string _LangID,string _ObjectID,string _ObjectType)
		{
		
			DataReader.MSSQL_DB_Remove("VS_LangMsgs_Remove"
					,new SqlParameter("@ControlID",_ControlID)
					,new SqlParameter("@LangID",_LangID)
					,new SqlParameter("@ObjectID",_ObjectID)
					,new SqlParameter("@ObjectType",_ObjectType)
					);
				
		}

		/// <summary>
		/// Loads one record by its four-part key through VS_LangMsgs_GetByID. The helper receives
		/// this type and its result is cast to it, so any non-null object of another type would
		/// throw InvalidCastException at the cast.
		/// </summary>
		public static dtVS_LangMsgs DB_GetByID(string _ControlID,string _LangID,string _ObjectID,string _ObjectType)
		{
		
			dtVS_LangMsgs _Data = (dtVS_LangMsgs)DataReader.MSSQL_DB_GetRow(typeof(dtVS_LangMsgs)
				, "VS_LangMsgs_GetByID"
					,new SqlParameter("@ControlID",_ControlID)
					,new SqlParameter("@LangID",_LangID)
					,new SqlParameter("@ObjectID",_ObjectID)
					,new SqlParameter("@ObjectType",_ObjectType)
					);
			return _Data;
			
		}

		/// <summary>
		/// Loads every record through VS_LangMsgs_Get with no parameters and casts the helper's
		/// result to an array of this type.
		/// </summary>
		public static dtVS_LangMsgs[] DB_Get()
		{
		
			dtVS_LangMsgs[] _Data = (dtVS_LangMsgs[])DataReader.MSSQL_DB_Get(typeof(dtVS_LangMsgs)
				, "VS_LangMsgs_Get"
					);
			return _Data;
			
		}

		/// <summary>
		/// Searches through VS_LangMsgs_Search using all fifteen columns as parameters, in the same
		/// argument order as DB_Update. How each value filters is decided by the procedure, not
		/// here.
		/// </summary>
		public static dtVS_LangMsgs[] DB_Search(string _LangID,string _ObjectID,string _ControlID,string _ObjectType,string _Caption,string _Tooltip,string _ValidateErrMessage,string _GridColCaption,string _CallbackMessage,string _ButtonTextNew,string _ButtonTextDelete,string _ButtonTextSave,string _AltSavePrompt,string _AltRequirePrompt,string _AltRecCountPrompt)
		{
			SqlParameter[] _SqlParams = new SqlParameter[]
					{
					new SqlParameter("@LangID",_LangID)
					,new SqlParameter("@ObjectID",_ObjectID)
					,new SqlParameter("@ControlID",_ControlID)
					,new SqlParameter("@ObjectType",_ObjectType)
					,new SqlParameter("@Caption",_Caption)
					,new SqlParameter("@Tooltip",_Tooltip)
					,new SqlParameter("@ValidateErrMessage",_ValidateErrMessage)
					,new SqlParameter("@GridColCaption",_GridColCaption)
					,new SqlParameter("@CallbackMessage",_CallbackMessage)
					,new SqlParameter("@ButtonTextNew",_ButtonTextNew)
					,new SqlParameter("@ButtonTextDelete",_ButtonTextDelete)
					,new SqlParameter("@ButtonTextSave",_ButtonTextSave)
					,new SqlParameter("@AltSavePrompt",_AltSavePrompt)
					,new SqlParameter("@AltRequirePrompt",_AltRequirePrompt)
					,new SqlParameter("@AltRecCountPrompt",_AltRecCountPrompt)
					};
			dtVS_LangMsgs[] _Data = (dtVS_LangMsgs[])DataReader.MSSQL_DB_Get(typeof(dtVS_LangMsgs), "VS_LangMsgs_Search", _SqlParams);
			return _Data;
			
		}

		/// <summary>
		/// Lists the records for one language and object type through VS_LangMsgs_GetByObjectType,
		/// again cast to an array of this type.
		/// </summary>
		public static dtVS_LangMsgs[] DB_GetByObjectType(string _LangID,string _ObjectType)
		{
		
			dtVS_LangMsgs[] _Data = (dtVS_LangMsgs[])DataReader.MSSQL_DB_Get(typeof(dtVS_LangMsgs)
				, "VS_LangMsgs_GetByObjectType"
					,new SqlParameter("@LangID",_LangID)
					,new SqlParameter("@ObjectType",_ObjectType)
					);
			return _Data;
			
		}

		/// <summary>
		/// Returns the text for a message id. With an empty language id it reads the Messages array
		/// at the enum's numeric value; otherwise it asks VS_LangMsgs_GetCustomMsg. For example,
		/// eMsg.DataSpyReq is the fourth enum member, so an empty language id returns Messages[3].
		/// </summary>
		public static string DB_GetCustomMsg(string _LangID, eMsg _ObjectID)
		{
			// Only the exact empty string takes this path. A null language id fails the == "" test
			// and goes to the database. An enum value at or past the array's length would throw
			// IndexOutOfRangeException.
			if (_LangID == "")
				return Messages[(int)_ObjectID];

			// The text is returned through this InputOutput parameter, not a result set. Size 4000
			// limits how long the returned string can be, and its starting value of "" is what
			// gets sent in.
			SqlParameter pMessage = new SqlParameter();
			pMessage.ParameterName = "@Message";
			pMessage.Value = "";
			pMessage.Direction = ParameterDirection.InputOutput;
			pMessage.DbType = DbType.String;
			pMessage.Size = 4000;

			// The message is looked up by the enum name, for example "DataSpyReq", under the fixed
			// object type "MSG". Database rows for messages therefore have to use these enum names
			// as their ObjectID.
			SqlParameter[] _SqlParams = new SqlParameter[]
					{
					new SqlParameter("@LangID",_LangID)
					,new SqlParameter("@ObjectID",_ObjectID.ToString())
					,new SqlParameter("@ObjectType","MSG")
					,pMessage
					};
			// The update helper is used only to run the procedure with the output parameter. Its
			// returned collection is ignored because pMessage itself is read afterwards.
			DataReader.MSSQL_DB_Update("VS_LangMsgs_GetCustomMsg", _SqlParams);
			// If the procedure leaves the parameter as a database null, DBNull.ToString gives an
			// empty string rather than null.
			return pMessage.Value.ToString();
		}

		/// <summary>
		/// Converts a name into eMsg with Enum.Parse and reuses the enum overload. Enum.Parse is
		/// case-sensitive here and throws ArgumentException for a name that is not a member. A
		/// numeric string such as "3" is also accepted and maps to eMsg.DataSpyReq.
		/// </summary>
		public static string DB_GetCustomMsg(string _LangID, string _ObjectID)
		{
			return DB_GetCustomMsg(_LangID, (eMsg)Enum.Parse(typeof(eMsg), _ObjectID));
		}

		/// <summary>
		/// Returns the object-type list from VS_LangMsgs_GetObjectTypes as a DataTable, not as
		/// instances of this type.
		/// </summary>
		public static DataTable DB_GetObjectTypes()
		{
			DataTable _Data = DataReader.MSSQL_DBDT_Get("VS_LangMsgs_GetObjectTypes");
			return _Data;
		}

		/// <summary>
		/// Deletes every record of one language through VS_LangMsgs_RemoveByLangID in a single
		/// call.
		/// </summary>
		public static void DB_RemoveByLangID(string _LangID)
		{
			DataReader.MSSQL_DB_Remove("VS_LangMsgs_RemoveByLangID"
					,new SqlParameter("@LangID",_LangID)
					);
		}

		/// <summary>
		/// Asks VS_LangMsgs_CheckDefTrans about one language and turns its first returned cell into
		/// a bool.
		/// </summary>
		public static bool DB_CheckDefTrans(string _LangID)
		{
			DataTable _Data = DataReader.MSSQL_DBDT_Get("VS_LangMsgs_CheckDefTrans"
					,new SqlParameter("@LangID",_LangID)
					);
			// Only a first cell whose text is exactly "1" gives true. An integer 1 also prints as
			// "1" and gives true; 0, a database null (empty text) or any other value gives false.
			// An empty result table makes DefaultView[0] throw.
			return _Data.DefaultView[0][0].ToString() == "1";
		}

		/// <summary>
		/// Takes the same four-part key and is cast the same way as DB_GetByID, but runs
		/// VS_LangMsgs_GetByIDToTrans. Which row it returns is decided by that procedure.
		/// </summary>
		public static dtVS_LangMsgs DB_GetByIDToTrans(string _ControlID,string _LangID,string _ObjectID,string _ObjectType)
		{
			dtVS_LangMsgs _Data = (dtVS_LangMsgs)DataReader.MSSQL_DB_GetRow(typeof(dtVS_LangMsgs)
				, "VS_LangMsgs_GetByIDToTrans"
					,new SqlParameter("@ControlID",_ControlID)
					,new SqlParameter("@LangID",_LangID)
					,new SqlParameter("@ObjectID",_ObjectID)
					,new SqlParameter("@ObjectType",_ObjectType)
					);
			return _Data;
		}

			
		/// <summary>
		/// Backing fields for the F_ properties. The DataRow constructor writes them directly,
		/// while DB_Update's initializer and its instance overload go through the properties.
		/// </summary>
		private string pF_LangID;
		public string F_LangID
		{
			get { return pF_LangID; }
			set { pF_LangID = value; }
		}

		private string pF_ObjectID;
		public string F_ObjectID
		{
			get { return pF_ObjectID; }
			set { pF_ObjectID = value; }
		}

		private string pF_ControlID;
		public string F_ControlID
		{
			get { return pF_ControlID; }
			set { pF_ControlID = value; }
		}

		private string pF_ObjectType;
		public string F_ObjectType
		{
			get { return pF_ObjectType; }
			set { pF_ObjectType = value; }
		}

		private string pF_Caption;
		public string F_Caption
		{
			get { return pF_Caption; }
			set { pF_Caption = value; }
		}

		private string pF_Tooltip;
		public string F_Tooltip
		{
			get { return pF_Tooltip; }
			set { pF_Tooltip = value; }
		}

		private string pF_ValidateErrMessage;
		public string F_ValidateErrMessage
		{
			get { return pF_ValidateErrMessage; }
			set { pF_ValidateErrMessage = value; }
		}

		private string pF_GridColCaption;
		public string F_GridColCaption
		{
			get { return pF_GridColCaption; }
			set { pF_GridColCaption = value; }
		}

		private string pF_CallbackMessage;
		public string F_CallbackMessage
		{
			get { return pF_CallbackMessage; }
			set { pF_CallbackMessage = value; }
		}

		private string pF_ButtonTextNew;
		public string F_ButtonTextNew
		{
			get { return pF_ButtonTextNew; }
			set { pF_ButtonTextNew = value; }
		}

		private string pF_ButtonTextDelete;
		public string F_ButtonTextDelete
		{
			get { return pF_ButtonTextDelete; }
			set { pF_ButtonTextDelete = value; }
		}

		private string pF_ButtonTextSave;
		public string F_ButtonTextSave
		{
			get { return pF_ButtonTextSave; }
			set { pF_ButtonTextSave = value; }
		}

		private string pF_AltSavePrompt;
		public string F_AltSavePrompt
		{
			get { return pF_AltSavePrompt; }
			set { pF_AltSavePrompt = value; }
		}

		private string pF_AltRequirePrompt;
		public string F_AltRequirePrompt
		{
			get { return pF_AltRequirePrompt; }
			set { pF_AltRequirePrompt = value; }
		}

		private string pF_AltRecCountPrompt;
		public string F_AltRecCountPrompt
		{
			get { return pF_AltRecCountPrompt; }
			set { pF_AltRecCountPrompt = value; }
		}

        /// <summary>
        /// Message ids for DB_GetCustomMsg. Each member's numeric value is its position in
        /// declaration order, starting at 0, and that value indexes Messages. Inserting or
        /// reordering members shifts every later index, and their names must also match the
        /// ObjectID of "MSG" rows in the database.
        /// </summary>
        public enum eMsg
        {
            Loging,
            DataSpySaveMsg,
            DataSpyNameText,
            DataSpyReq,
            DataSpyFilterTypeStartsWith,
            DataSpyFilterTypeContains,
            DataSpyFilterTypeNotContains,
            DataSpyFilterTypeEndsWith,
            DataSpyFilterTypeGreaterThan,
            DataSpyFilterTypeLessThan,
            DataSpyDelete,
            DataSpyBtnSave,
            DataSpyBtnDelete,
            DataSpyBtnAdd,
            GetFileFile,
            GetFileAlt,
            GetFileDescription,
            GetFileBtnSave,
            GetFileBtnRemove,
            GetFileFileNotExistsMsg,
            GetFileTitle,
            PopUp2Title,
            PopUp2Wait,
            SimpleLblDebugText,
            UserReportResultTitle,
            SimpleBtnPopUpGridShowText,
            SimpleBtnPopUpGridShowToolTip,
            SimpleBtnPopUpTreeShowText,
            SimpleBtnPopUpTreeShowToolTip,
            SimpleDataSpyText,
            SimpleFilterText,
            SimpleFilterTypeStartsWith,
            SimpleFilterTypeContains,
            SimpleFilterTypeNotContains,
            SimpleFilterTypeEndsWith,
            SimpleFilterTypeGreaterThan,
            SimpleFilterTypeLessThan,
            SimpleRefreshDataText,
            SimpleChoose,
            SimpleCancel,
            SimpleBtnAddNewText,
            SimpleBtnAddNewTooltip,
            SimpleBtnDeleteText,
            SimpleBtnDeleteTooltip,
            SimpleBtnSaveText,
            SimpleBtnSaveTooltip,
            SimpleBtnDeleteOnClientClick,
            SimpleFilterAbsenceText,
            SimpleSavePrompt,
            SimpleBTNOnClientClick,
            UserReportsTHText,
            UserReportsReportText,
            UserReportsBtnReportShowText,
            UserReportsBtnReportShowToolTip,
            UserReportsBtnRunSQLText,
            UserReportsBtnRunSQLToolTip,
            UserReportsBtnLoadReportText,
            UserReportsBtnLoadReportToolTip,
            UserReportsBtnAddReportText,
            UserReportsBtnAddReportToolTip,
            UserReportsTxtReportIDToolTip,
            UserReportsID,
            UserReportsName,
            UserReportsRfvTxtReportIDErrMsg,
            UserReportsTxtReportNameToolTip,
            UserReportsListFields,
            UserReportsTxtSQLSelectToolTip,
            UserReportsBtnInsTabToSelectText,
            UserReportsBtnInsTabToSelectToolTip,
            UserReportsBtnInsFieldToSelectText,
            UserReportsBtnInsFieldToSelectToolTip,
            UserReportsBtnInsSQLToSelectText,
            UserReportsBtnInsSQLToSelectToolTip,
            UserReportsTable,
            UserReportsDdlTablesToolTip,
            UserReportsField,
            UserReportsDdlFieldsToolTip,
            UserReportsParameter,
            UserReportsSQL,
            UserReportsDdlParamsToolTip,
            UserReportsDdlSqlValuesToolTip,
            UserReportsDdlParamsTXT,
            UserReportsDdlParamsDTX,
            UserReportsDdlParamsNTX,
            UserReportsDdlParamsDDL,
            UserReportsClausuleFROM,
            UserReportsTxtSQLFromToolTip,
            UserReportsBtnInsTabToFromText,
            UserReportsBtnInsTabToFromToolTip,
            UserReportsClausuleWHERE,
            UserReportsTxtSQLWhereToolTip,
            UserReportsBtnInsFieldToWhereText,
            UserReportsBtnInsFieldToWhereToolTip,
            UserReportsBtnInsParamText,
            UserReportsBtnInsParamToolTip,
            UserReportsBtnInsSqlToWhereText,
            UserReportsBtnInsSqlToWhereToolTip,
            UserReportsClausuleORDERBY,
            UserReportsTxtSQLOrderByToolTip,
            UserReportsBtnInsFieldToOrderbyText,
            UserReportsBtnInsFieldToOrderbyToolTip,
            UserReportsBtnInsSqlToOrderbyText,
            UserReportsBtnInsSqlToOrderbyToolTip,
            UserReportsChkIsPublicText,
            UserReportsChkIsPublicToolTip,
            UserReportsBtnSaveReportText,
            UserReportsBtnSaveReportToolTip,
            UserReportsBtnDeleteReportText,
            UserReportsBtnDeleteReportToolTip,
            UserReportsBtnCopyReportText,
            UserReportsBtnCopyReportToolTip,
            UserReportsDdlReportsAbsenceText,
            UserReportsLblInfoSaveDataMsg,
            UserReportsLblInfoDeleteDataMsg,
            UserReportsBtnReportShowTextHide,
            UserReportsLblInfoCopyDataMsg,
            UserReportsParamFieldRequireMsg,
            UserReportsParamFieldNTXValidateMsg,
            UserReportsParamFieldDTXValidateMsg,
            UserReportTablesTableToReports,
            UserReportTablesTable,
            UserReportTablesChkCheckedAllText,
            UserReportTablesBtnAddFields,
            UserReportTablesBtnRemoveFields,
            UserReportTablesLblInfoSaveDataMsg,
            UserReportTablesLblInfoDeleteDataMsg,
            SimpleControlRequireMsg,
            SimpleControlValidateMsg,
            SimpleControlDDDAbsenceText,
            SimpleBindTreeErrMsgFieldTreeParentID,
            SimpleBindTreeErrMsgFieldTreeID,
            SimpleBindTreeErrMsgFieldTreeDescription,
            DataSpyBtnSetDefaultText,
            DataSpySetDefaultMsg,
            DataSpyChkIsPublicText,
            GetFileBtnFileChangeText,
            DataSpySetDefaultMsgDel,
            DataSpyBtnAdvancedText,
            DataSpyBtnCloseText,
            Header_MenuInfo,
            Simple2OpenFlashChartLoading,
            UserPath,
            AjaxErrorMessage,
            AjaxErrorButtonText,
            AutoLogOffText,
            AutoLogOffTextHover,
            ButtonLogOffToolTip,
            HeaderNotificationToolTip,
            HeaderNotificationInfoToolTip,
            HeaderNotificationErrorToolTip,
            HeaderNotificationEmailToolTip,
            HeaderNotificationChatToolTip,
            HeaderNotificationFavoritesToolTip,
            PostBackTimeOut
        }

        /// <summary>
        /// Built-in texts used when no language id is given, read by eMsg value. An entry's
        /// position is the only link to its enum member, so a new member needs a new entry at the
        /// same position. The blank lines inside the initializer do not affect the indexes.
        /// </summary>
        public static string[] Messages = new string[]
            {
                "Jesteś zalogowany jako: <b>{0} {1}</b> [{2}]"
                , "DataSpy zapisany poprawnie"
                , "Nazwa"
                , "Pole wymagane"
                , "Zaczyna się od"
                , "Zawiera"
                , "Nie zawiera"
                , "Kończy się na"
                , "Większy niż"
                , "Mniejszy niż"
                , "Usuń"
                , "Zapisz DataSpy"
                , "Usuń DataSpy"
                , "Dodaj"
                , "Plik"
                , "Alt"
                , "Opis"
                , "Zatwierdź"
                , "Usuń"
                , "Brak pliku"
                , "Edycja pliku"
                , "Wybór komponentu"
                , "Proszę czekać ..."
                , "Brak definicji formatki"
                , "Wynik zapytania"
                , "Lista"
                , "Wyświetl listę"
                , "Struktura"
                , "Wyświetl strukturę"
                , "DataSpy"
                , "Filtr"
                , "Zaczyna się od"
                , "Zawiera"
                , "Nie zawiera"
                , "Kończy się na"
                , "Większy niż"
                , "Mniejszy niż"
                , "Odświeżanie danych"
                , "Wybierz"
                , "Anuluj"
                , "Nowy"
                , "Dodaje nowy rekord"
                , "Usuń"
                , "Usuwa bieżący rekord"
                , "Zapisz"
                , "Zapisuje zmiany dokonane w bieżącym rekordzie"
                , "Czy na pewno chcesz usunać wybraną pozycje?"
                , "--Brak filtra--"
                , "Dane zapisane"

                , "Czy na pewno chcesz wykonać operacje?"

                , "Raporty użytkowników"
                , "Raporty"
                , "Więcej >>"
                , "Pokaż więcej opcji raportu"
                , "Wykonaj"
                , "Wyświetl wynik raportu"
                , "Wczytaj"
                , "Wczytaj raport"
                , "Dodaj"
                , "Dodaj nowy raport"
                , "ID raportu"
                , "ID"
                , "Nazwa"
                , "*Pole wymagane"
                , "Nazwa raportu"
                , "Lista pól"
                , "Lista pól do zapytania SQL"
                , "<< Wstaw tabelę"
                , "Wstaw tabelę SQL z listy po prawej"
                , "<< Wstaw pole"
                , "Wstaw polę z tabeli SQL z listy po prawej"
                , "<< Wstaw sql"
                , "Wstaw klauzulę SQL z listy po prawej"
                , "Tabela"
                , "Lista tabel z bazy"
                , "Pole"
                , "Lista pól z bazy"
                , "Parametr"
                , "SQL"
                , "Lista parametrów"
                , "Lista klauzl SQL"
                , "Pole tekstowe"
                , "Pole daty"
                , "Pole numeryczne"
                , "Lista rozwijana"
                , "Klauzula FROM"
                , "Klauzula FROM"
                , "<< Wstaw tabelę"
                , "Wstaw tabelę SQL z listy po prawej"
                , "Klauzula WHERE"
                , "Klauzula WHERE"
                , "<< Wstaw pole"
                , "Wstaw polę z tabeli SQL z listy po prawej"
                , "<< Wstaw parametr"
                , "Wstaw parametr z listy po prawej"
                , "<< Wstaw sql"
                , "Wstaw klauzulę SQL z listy po prawej"
                , "Klauzula ORDER BY"
                , "Klauzula ORDER BY"
                , "<< Wstaw pole"
                , "Wstaw polę z tabeli SQL z listy po prawej"
                , "<< Wstaw sql"
                , "Wstaw klauzulę SQL z listy po prawej"
                , "Wspólny"
                , "Raport wspólny dla wszystkich użytkowników"
                , "Zapisz"
                , "Zapisz raport"
                , "Usuń"
                , "Usuń raport"
                , "Kopiuj"
                , "Kopiuj raport"
                , "<BRAK>"
                , "Zapisano dane."
                , "Usunięto dane."
                , "<< Ukryj"
                , "Skopiowano raport."
                , "*Pole wymagane"
                , "*Tylko liczby"
                , "*Data typu 2008-08-08"

                , "Tabele do raportów:"
                , "Tabela"
                , "Zaznacz wszystko"
                , "Dodaj"
                , "Wycofaj"
                , "Dodano pola."
                , "Wycofano pola."

                , "Pole wymagane"
                , "Błędnie wprowadzone dane"
                , "<BRAK>"
                , "Brak wpisu w polu 'FieldTreeParentID'"
                , "Brak wpisu w polu 'FieldTreeID'"
                , "Brak wpisu w polu 'FieldTreeDescription'"
                , "Ustaw jako domyślny"
                , "{0} ustawiono jako domyślny."
                , "Publiczny"

                , "Zmień"
                , "{0} nie jest już domyślnym DataSpy'em."
                , "Zaawansowane"
                , "OK"
                , "Jesteś w"
                , "Przygotowywanie danych ..."
                , "Znajdujesz się: "
                , "Wystąpił błąd w komunikacji z serwerem"
                , "Odśwież stronę"
                , "Czas do końca sesji:"
                , "Kliknij, aby przedłużyć sesję:"
                , "Wyloguj"
                , "Nie masz nowych powiadomień"
                , "Nowych powiadomień:"
                , "Brak błędów"
                , "Brak nowych wiadomości"
                , "Brak nowych wiadomości"
                , "Ulubione"
                , "Przekroczony czas operacji"
            };
	}
}
