/*
 * Maps one record of the admin documentation table to a typed object and wraps the database
 * commands that read and write such records. Rows come in through the DataRow constructor, usually
 * built by DataReader from a GetByID, Get, Search or GetPageByID command. Writes go through the
 * static DB_Update, which sends every field and hands back a new object carrying the key returned
 * by the database. The instance DB_Update is a shortcut that passes the object's own properties to
 * it. DB_Update2 and DB_UpdateText change a record located by page and control without returning
 * anything.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Bramero.Base.Data;

namespace Bramero.Vision.Lib.Data
{
	public sealed class dtVS_AdminDoc
	{
#region Defs
		public const string FName_AdminDocID="AdminDocID";
		public const string FName_PageID="PageID";
		public const string FName_ControlID="ControlID";
		public const string FName_ControlClientID="ControlClientID";
		public const string FName_Text="Text";
		public const string FName_Tooltip="Tooltip";
		public const string FName_DescriptionPL="DescriptionPL";
		public const string FName_DescriptionEN="DescriptionEN";
		public const string FName_OrderBy="OrderBy";
		public const string FName_Version="Version";
		public const string FName_IsEnabled="IsEnabled";
		public const string FName_Date="Date";
		public const string FName_Remarks="Remarks";
		public const string FName_FileID="FileID";
		
		private string pF_AdminDocID;
		private string pF_PageID;
		private string pF_ControlID;
		private string pF_ControlClientID;
		private string pF_Text;
		private string pF_Tooltip;
		private string pF_DescriptionPL;
		private string pF_DescriptionEN;
		private int pF_OrderBy;
		private string pF_Version;
		private bool pF_IsEnabled;
		private DateTime pF_Date;
		private string pF_Remarks;
		private string pF_FileID;
		
#endregion
#region Constructor
		/// <summary>
		/// Copies each column of the row into its field; a DBNull column leaves the field at its
		/// default (null for strings, 0 for OrderBy, false for IsEnabled, DateTime.MinValue for
		/// Date). Every column named by the FName constants must exist in the row, because the
		/// DataRow indexer throws for an unknown column name.
		/// </summary>
		public dtVS_AdminDoc(DataRow Row)
		{
			if (Row[dtVS_AdminDoc.FName_AdminDocID]!=DBNull.Value) { pF_AdminDocID=(string)Row[dtVS_AdminDoc.FName_AdminDocID]; }
			if (Row[dtVS_AdminDoc.FName_PageID]!=DBNull.Value) { pF_PageID=(string)Row[dtVS_AdminDoc.FName_PageID]; }
			if (Row[dtVS_AdminDoc.FName_ControlID]!=DBNull.Value) { pF_ControlID=(string)Row[dtVS_AdminDoc.FName_ControlID]; }
			if (Row[dtVS_AdminDoc.FName_ControlClientID]!=DBNull.Value) { pF_ControlClientID=(string)Row[dtVS_AdminDoc.FName_ControlClientID]; }
			if (Row[dtVS_AdminDoc.FName_Text]!=DBNull.Value) { pF_Text=(string)Row[dtVS_AdminDoc.FName_Text]; }
			if (Row[dtVS_AdminDoc.FName_Tooltip]!=DBNull.Value) { pF_Tooltip=(string)Row[dtVS_AdminDoc.FName_Tooltip]; }
			if (Row[dtVS_AdminDoc.FName_DescriptionPL]!=DBNull.Value) { pF_DescriptionPL=(string)Row[dtVS_AdminDoc.FName_DescriptionPL]; }
			if (Row[dtVS_AdminDoc.FName_DescriptionEN]!=DBNull.Value) { pF_DescriptionEN=(string)Row[dtVS_AdminDoc.FName_DescriptionEN]; }
			// Goes through text so any numeric column type is accepted, e.g. a decimal 3 becomes
			// "3" and then 3; a fractional value such as 3.5 makes int.Parse throw.
			if (Row[dtVS_AdminDoc.FName_OrderBy]!=DBNull.Value) { pF_OrderBy=int.Parse(Row[dtVS_AdminDoc.FName_OrderBy].ToString()); }
			if (Row[dtVS_AdminDoc.FName_Version]!=DBNull.Value) { pF_Version=(string)Row[dtVS_AdminDoc.FName_Version]; }
			// bool.Parse accepts only "True" or "False" (any case), which is what a bit column
			// gives through ToString; a numeric 1 would become "1" and throw.
			if (Row[dtVS_AdminDoc.FName_IsEnabled]!=DBNull.Value) { pF_IsEnabled=bool.Parse(Row[dtVS_AdminDoc.FName_IsEnabled].ToString()); }
			// The text round trip uses the current culture and the default format, which drops
			// fractions of a second, so the field can differ slightly from the stored value.
			if (Row[dtVS_AdminDoc.FName_Date]!=DBNull.Value) { pF_Date=DateTime.Parse(Row[dtVS_AdminDoc.FName_Date].ToString()); }
			if (Row[dtVS_AdminDoc.FName_Remarks]!=DBNull.Value) { pF_Remarks=(string)Row[dtVS_AdminDoc.FName_Remarks]; }
			if (Row[dtVS_AdminDoc.FName_FileID]!=DBNull.Value) { pF_FileID=(string)Row[dtVS_AdminDoc.FName_FileID]; }
		}

		/// <summary>
		/// Leaves every field at its default; DB_Update uses it to build the object it returns.
		/// </summary>
		public dtVS_AdminDoc()
		{
		}
#endregion
#region Properties
		public string F_AdminDocID
		{
			set { pF_AdminDocID=value; }
			get { return pF_AdminDocID; }
		}

		public string F_PageID
		{
			set { pF_PageID=value; }
			get { return pF_PageID; }
		}

		public string F_ControlID
		{
			set { pF_ControlID=value; }
			get { return pF_ControlID; }
		}

		public string F_ControlClientID
		{
			set { pF_ControlClientID=value; }
			get { return pF_ControlClientID; }
		}

		public string F_Text
		{
			set { pF_Text=value; }
			get { return pF_Text; }
		}

		public string F_Tooltip
		{
			set { pF_Tooltip=value; }
			get { return pF_Tooltip; }
		}

		public string F_DescriptionPL
		{
			set { pF_DescriptionPL=value; }
			get { return pF_DescriptionPL; }
		}

		public string F_DescriptionEN
		{
			set { pF_DescriptionEN=value; }
			get { return pF_DescriptionEN; }
		}

		public int F_OrderBy
		{
			set { pF_OrderBy=value; }
			get { return pF_OrderBy; }
		}

		public string F_Version
		{
			set { pF_Version=value; }
			get { return pF_Version; }
		}

		public bool F_IsEnabled
		{
			set { pF_IsEnabled=value; }
			get { return pF_IsEnabled; }
		}

		public DateTime F_Date
		{
			set { pF_Date=value; }
			get { return pF_Date; }
		}

		public string F_Remarks
		{
			set { pF_Remarks=value; }
			get { return pF_Remarks; }
		}

		public string F_FileID
		{
			set { pF_FileID=value; }
			get { return pF_FileID; }
		}

#endregion
#region Extended Properties

#endregion
#region Static methods
		/// <summary>
		/// Writes one record using every field and returns a new object; the object the data came
		/// from is not changed. Only the key is read back from the database, while every other
		/// property of the result repeats the argument passed in. Null strings and
		/// DateTime.MinValue are sent as DBNull, whereas OrderBy and IsEnabled are always sent as
		/// values, so 0 and false are stored as given.
		/// </summary>
		public static dtVS_AdminDoc DB_Update(string _AdminDocID, string _PageID, string _ControlID, string _ControlClientID, string _Text, string _Tooltip, string _DescriptionPL, string _DescriptionEN, int _OrderBy, string _Version, bool _IsEnabled, DateTime _Date, string _Remarks, string _FileID)
		{
			// The key is an input/output string of up to 50 characters. After the command runs,
			// the value the command left in it becomes the returned F_AdminDocID.
			SqlParameter P_AdminDocID = new SqlParameter();
			P_AdminDocID.ParameterName = "@AdminDocID";
			P_AdminDocID.Value = _AdminDocID;
			P_AdminDocID.Direction = System.Data.ParameterDirection.InputOutput;
			P_AdminDocID.DbType = System.Data.DbType.String;
			P_AdminDocID.Size = 50;
			

			SqlParameter[] prm = new SqlParameter[] {P_AdminDocID,
				new SqlParameter ("@PageID",_PageID==null?(object)DBNull.Value:_PageID),
				new SqlParameter ("@ControlID",_ControlID==null?(object)DBNull.Value:_ControlID),
				new SqlParameter ("@ControlClientID",_ControlClientID==null?(object)DBNull.Value:_ControlClientID),
				new SqlParameter ("@Text",_Text==null?(object)DBNull.Value:_Text),
				new SqlParameter ("@Tooltip",_Tooltip==null?(object)DBNull.Value:_Tooltip),
				new SqlParameter ("@DescriptionPL",_DescriptionPL==null?(object)DBNull.Value:_DescriptionPL),
				new SqlParameter ("@DescriptionEN",_DescriptionEN==null?(object)DBNull.Value:_DescriptionEN),
				new SqlParameter ("@OrderBy",_OrderBy),
				new SqlParameter ("@Version",_Version==null?(object)DBNull.Value:_Version),
				new SqlParameter ("@IsEnabled",_IsEnabled),
				new SqlParameter ("@Date",_Date==DateTime.MinValue?(object)DBNull.Value:_Date),
				new SqlParameter ("@Remarks",_Remarks==null?(object)DBNull.Value:_Remarks),
				new SqlParameter ("@FileID",_FileID==null?(object)DBNull.Value:_FileID)
			};
			

			// The returned object is cast to SqlParameterCollection so the output value of
			// @AdminDocID can be read by name.
			SqlParameterCollection prmReturn = (SqlParameterCollection)Bramero.Base.Data.DataReader.MSSQL_DB_Update( "VS_AdminDoc_Update", prm );
			dtVS_AdminDoc Ret=new dtVS_AdminDoc();
			Ret.F_AdminDocID=(string)prmReturn["@AdminDocID"].Value;
			Ret.F_PageID=_PageID;
			Ret.F_ControlID=_ControlID;
			Ret.F_ControlClientID=_ControlClientID;
			Ret.F_Text=_Text;
			Ret.F_Tooltip=_Tooltip;
			Ret.F_DescriptionPL=_DescriptionPL;
			Ret.F_DescriptionEN=_DescriptionEN;
			Ret.F_OrderBy=_OrderBy;
			Ret.F_Version=_Version;
			Ret.F_IsEnabled=_IsEnabled;
			Ret.F_Date=_Date;
			Ret.F_Remarks=_Remarks;
			Ret.F_FileID=_FileID;
			return Ret;
		}


		/// <summary>
		/// Sends this object's current properties. Callers that need the key set by the database
		/// must read it from the returned object, because this instance keeps its old F_AdminDocID.
		/// </summary>
		public dtVS_AdminDoc DB_Update()
		{
			return DB_Update(F_AdminDocID, F_PageID, F_ControlID, F_ControlClientID, F_Text, F_Tooltip, F_DescriptionPL, F_DescriptionEN, F_OrderBy, F_Version, F_IsEnabled, F_Date, F_Remarks, F_FileID);
		}

		/// <summary>
		/// Passes only the key; any other effect depends on the command named VS_AdminDoc_Remove.
		/// </summary>
		public static void DB_Remove(string _AdminDocID)
		{
			DataReader.MSSQL_DB_Remove("VS_AdminDoc_Remove",
				new SqlParameter("@AdminDocID",_AdminDocID) );
		}

		/// <summary>
		/// Returns the object built by DataReader from the row matched by the key, cast back to
		/// dtVS_AdminDoc.
		/// </summary>
		public static dtVS_AdminDoc DB_GetByID(string _AdminDocID)
		{
			return (dtVS_AdminDoc)DataReader.MSSQL_DB_GetRow(typeof(dtVS_AdminDoc), "VS_AdminDoc_GetByID", 
				new SqlParameter("@AdminDocID",_AdminDocID));
		}

		public static dtVS_AdminDoc[] DB_Get()
		{
			return (dtVS_AdminDoc[])DataReader.MSSQL_DB_Get(typeof(dtVS_AdminDoc), "VS_AdminDoc_Get");
		}

		/// <summary>
		/// Builds filter parameters in the same order as DB_Update. Here null strings are passed to
		/// SqlParameter unchanged instead of being mapped to DBNull, and only a DateTime.MinValue
		/// date becomes DBNull. OrderBy and IsEnabled always carry a value, so a search always
		/// includes some value for them, such as 0 and false.
		/// </summary>
		public static dtVS_AdminDoc[] DB_Search(string _AdminDocID, string _PageID, string _ControlID, string _ControlClientID, string _Text, string _Tooltip, string _DescriptionPL, string _DescriptionEN, int _OrderBy, string _Version, bool _IsEnabled, DateTime _Date, string _Remarks, string _FileID)
		{
			SqlParameter[] prm = new SqlParameter[] {
				new SqlParameter ("@AdminDocID",_AdminDocID),
				new SqlParameter ("@PageID",_PageID),
				new SqlParameter ("@ControlID",_ControlID),
				new SqlParameter ("@ControlClientID",_ControlClientID),
				new SqlParameter ("@Text",_Text),
				new SqlParameter ("@Tooltip",_Tooltip),
				new SqlParameter ("@DescriptionPL",_DescriptionPL),
				new SqlParameter ("@DescriptionEN",_DescriptionEN),
				new SqlParameter ("@OrderBy",_OrderBy),
				new SqlParameter ("@Version",_Version),
				new SqlParameter ("@IsEnabled",_IsEnabled),
				new SqlParameter ("@Date",_Date==DateTime.MinValue?(object)DBNull.Value:_Date),
				new SqlParameter ("@Remarks",_Remarks),
				new SqlParameter ("@FileID",_FileID)
				};
			
			return (dtVS_AdminDoc[])DataReader.MSSQL_DB_Get(typeof(dtVS_AdminDoc), "VS_AdminDoc_Search", prm);
		}

		/// <summary>
		/// Updates a record identified by page and control data, without a key. The result of the
		/// command is discarded, so the caller gets no new key back.
		/// </summary>
		public static void DB_Update2(string _PageID, string _ControlID, string _ControlClientID, string _Text, string _Tooltip, string _Version, DateTime _Date)
		{
			SqlParameter[] prm = new SqlParameter[] {new SqlParameter ("@PageID",_PageID==null?(object)DBNull.Value:_PageID),
				new SqlParameter ("@ControlID",_ControlID==null?(object)DBNull.Value:_ControlID),
				new SqlParameter ("@ControlClientID",_ControlClientID==null?(object)DBNull.Value:_ControlClientID),
				new SqlParameter ("@Text",_Text==null?(object)DBNull.Value:_Text),
				new SqlParameter ("@Tooltip",_Tooltip==null?(object)DBNull.Value:_Tooltip),
				new SqlParameter ("@Version",_Version==null?(object)DBNull.Value:_Version),
				new SqlParameter ("@Date",_Date==DateTime.MinValue?(object)DBNull.Value:_Date)
			};
			
			DataReader.MSSQL_DB_Update( "VS_AdminDoc_Update2", prm );
		}

		/// <summary>
		/// Sends only page, control and text; a null in any of them is sent as DBNull.
		/// </summary>
		public static void DB_UpdateText(string _PageID, string _ControlID, string _Text)
		{
			SqlParameter[] prm = new SqlParameter[] {new SqlParameter ("@PageID",_PageID==null?(object)DBNull.Value:_PageID),
				new SqlParameter ("@ControlID",_ControlID==null?(object)DBNull.Value:_ControlID),
				new SqlParameter ("@Text",_Text==null?(object)DBNull.Value:_Text)
			};
			
			DataReader.MSSQL_DB_Update( "VS_AdminDoc_UpdateText", prm );
		}

		/// <summary>
		/// Uses the page identifier in place of the record key and returns a single object built
		/// from the resulting row.
		/// </summary>
		public static dtVS_AdminDoc DB_GetPageByID(string _PageID)
		{
			return (dtVS_AdminDoc)DataReader.MSSQL_DB_GetRow(typeof(dtVS_AdminDoc), "VS_AdminDoc_GetPageByID", 
				new SqlParameter("@PageID",_PageID));
		}
#endregion
	}
}
