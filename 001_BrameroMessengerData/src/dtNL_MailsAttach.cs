/*
 * Maps rows of a mail-attachment table to objects and wraps stored procedures to save, remove,
 * fetch and search them. The DataRow constructor fills each field from its named column, and
 * DB_GetByID, DB_Get, DB_Search and DB_GetByMailID hand DataReader this type along with their
 * parameters so it can return typed results. The instance DB_Update forwards its own fields to the
 * static DB_Update, which returns a fresh object built from the values the procedure hands back.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Bramero.Base.Data;

namespace Bramero.Messenger.Data
{
	public sealed class dtNL_MailsAttach {
		public const string FName_MailID = "MailID";
		public const string FName_FileID2 = "FileID2";
		public const string FName_ContentId = "ContentId";

		#region dtNL_MailsAttach private variables
		private string pF_MailID;
		private string pF_FileID2;
		private string pF_ContentId;
		#endregion
		/// <summary>
		/// Each of the three columns must exist in the row or the indexer throws; a DBNull column
		/// leaves its field null, and any non-string value fails the cast.
		/// </summary>
		public dtNL_MailsAttach(DataRow Row) {
			if (Row[FName_MailID] != DBNull.Value) {
				this.pF_MailID = (string)Row[FName_MailID];
			}
			if (Row[FName_FileID2] != DBNull.Value) {
				this.pF_FileID2 = (string)Row[FName_FileID2];
			}
			if (Row[FName_ContentId] != DBNull.Value) {
				this.pF_ContentId = (string)Row[FName_ContentId];
			}
		}
		public dtNL_MailsAttach() {
		}

		public string F_MailID {
			get {return this.pF_MailID;}
			set {this.pF_MailID = value;}		}
		public string F_FileID2 {
			get {return  this.pF_FileID2;}
			set {this.pF_FileID2 = value;}		}
		public string F_ContentId {
			get {return this.pF_ContentId;}
			set {this.pF_ContentId = value;}		}

		/// <summary>
		/// MailID and FileID2 are InputOutput strings of size 50, so the procedure can rewrite
		/// them; the result takes both from the returned collection, while ContentId is sent as
		/// DBNull when null and copied from the argument rather than read back.
		/// </summary>
		public static dtNL_MailsAttach DB_Update(string _MailID, string _FileID2, string _ContentId = null)
		{
			SqlParameter prm_FileID2=new SqlParameter();
				prm_FileID2.ParameterName="@FileID2";
				prm_FileID2.Value=_FileID2;
				prm_FileID2.Direction=ParameterDirection.InputOutput;
				prm_FileID2.DbType=DbType.String;
				prm_FileID2.Size=50;

			SqlParameter prm_MailID=new SqlParameter();
				prm_MailID.ParameterName="@MailID";
				prm_MailID.Value=_MailID;
				prm_MailID.Direction=ParameterDirection.InputOutput;
				prm_MailID.DbType=DbType.String;
				prm_MailID.Size=50;

			SqlParameterCollection col=DataReader.MSSQL_DB_Update("NL_MailsAttach_Update", new System.Data.SqlClient.SqlParameter[]{
				prm_FileID2
				, prm_MailID
				, new SqlParameter("@ContentId", _ContentId ?? (object)DBNull.Value)
			});
			return new dtNL_MailsAttach {
				F_MailID = (string)(col["@MailID"].Value),				F_FileID2 = (string)(col["@FileID2"].Value),				F_ContentId = _ContentId,
			};

		}
		/// <summary>
		/// Returns a new object; the fields of this instance are not changed by the call.
		/// </summary>
		public dtNL_MailsAttach DB_Update()
		{
			return DB_Update(
			this.F_MailID,				this.F_FileID2,				this.F_ContentId			);

		}
		/// <summary>
		/// Arguments run FileID2 then MailID, the reverse of DB_Update, so two strings can be
		/// swapped without a compile error.
		/// </summary>
		public static void DB_Remove(string _FileID2, string _MailID)
		{
			DataReader.MSSQL_DB_Remove("NL_MailsAttach_Remove", new System.Data.SqlClient.SqlParameter[]{
				new SqlParameter("@FileID2", _FileID2)
				, new SqlParameter("@MailID", _MailID)
			});
		}
		public static dtNL_MailsAttach DB_GetByID(string _FileID2, string _MailID)
		{
			return (dtNL_MailsAttach)DataReader.MSSQL_DB_GetRow(typeof(dtNL_MailsAttach), "NL_MailsAttach_GetByID", new System.Data.SqlClient.SqlParameter[]{
				new SqlParameter("@FileID2", _FileID2)
				, new SqlParameter("@MailID", _MailID)
			});
		}

		public static dtNL_MailsAttach[] DB_Get()
		{
			return (dtNL_MailsAttach[])DataReader.MSSQL_DB_Get(typeof(dtNL_MailsAttach), "NL_MailsAttach_Get");
		}
		/// <summary>
		/// All three values are sent as given, with no DBNull mapping as DB_Update does for
		/// ContentId.
		/// </summary>
		public static dtNL_MailsAttach[] DB_Search(string _MailID, string _FileID2, string _ContentId) {
			System.Data.SqlClient.SqlParameter[] _params=new System.Data.SqlClient.SqlParameter[]{
				new SqlParameter("@MailID", _MailID)
				, new SqlParameter("@FileID2", _FileID2)
				, new SqlParameter("@ContentId", _ContentId)
			};
			return (dtNL_MailsAttach[])DataReader.MSSQL_DB_Get(typeof(dtNL_MailsAttach), "NL_MailsAttach_Search", _params);
		}
		public static dtNL_MailsAttach[] DB_GetByMailID(string _MailID) {
			System.Data.SqlClient.SqlParameter[] _params=new System.Data.SqlClient.SqlParameter[]{
				new SqlParameter("@MailID", _MailID)
			};
			return (dtNL_MailsAttach[])DataReader.MSSQL_DB_Get(typeof(dtNL_MailsAttach), "NL_MailsAttach_GetByID", _params);
		}
	}
}
