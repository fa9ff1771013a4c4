/*
 * Maps rows of a group table, an ID string and a name, to objects and back through stored
 * procedures called via DataReader. The DataRow constructor fills a record from a result row. The
 * static update, remove and read methods wrap one procedure each, and the instance DB_Update
 * forwards its own two fields to the static one.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using Bramero.Base.Data;


namespace Bramero.Vision.Lib.Data
{
	public sealed class dtVS_Groups
	{
		#region Constants


		public const String FName_GroupID					= "GroupID";
		public const String FName_GroupName					= "GroupName";

		#endregion
		#region Private fields


		private String pF_GroupID;
		private String pF_GroupName;

		#endregion		
		#region Public properties


		public String F_GroupID { get { return pF_GroupID; } set { pF_GroupID = value; } }
		public String F_GroupName { get { return pF_GroupName; } set { pF_GroupName = value; } }

		#endregion
		#region Methods - Constructors


		/// <summary>
		/// Row must contain both columns, or the indexer throws; a DBNull column leaves its field
		/// null.
		/// </summary>
		public dtVS_Groups(DataRow Row)
		{
			if (Row[FName_GroupID] != DBNull.Value)
				this.pF_GroupID = (String)Row[FName_GroupID];

			if (Row[FName_GroupName] != DBNull.Value)
				this.pF_GroupName = (String)Row[FName_GroupName];

		}


		public dtVS_Groups() {}

		#endregion
		#region Methods - Database updates


		public static dtVS_Groups DB_Update(String _GroupID, String _GroupName)
		{
			SqlParameter pGroupID = new SqlParameter();
			pGroupID.ParameterName = "@GroupID";
			pGroupID.Value = _GroupID;
			// InputOutput lets the procedure send an ID back; Size 50 caps the string it can
			// return.
			pGroupID.Direction = ParameterDirection.InputOutput;
			pGroupID.DbType = DbType.String;
			pGroupID.Size = 50;

			// A null name is sent as DBNull so the parameter still carries a value.
			SqlParameterCollection Result = DataReader.MSSQL_DB_Update("VS_Groups_Update",
				pGroupID,
				new SqlParameter("@GroupName", (object)_GroupName ?? DBNull.Value)
			);

			dtVS_Groups Rec = new dtVS_Groups();
			Rec.F_GroupID = (String)Result["@GroupID"].Value;
			// The name is not read back, so the record holds the argument as passed.
			Rec.F_GroupName = _GroupName;

			return Rec;
		
		}


		/// <summary>
		/// Returns a new record; this instance keeps its old ID even if the procedure changes it.
		/// </summary>
		public dtVS_Groups DB_Update()
		{
			return DB_Update(this.F_GroupID,this.F_GroupName);
		}


		public static void DB_Remove(String _GroupID)
		{
			DataReader.MSSQL_DB_Remove("VS_Groups_Remove",
    			new SqlParameter("@GroupID", _GroupID)
			);
		}


		#endregion
		#region Methods - Database reads


		public static dtVS_Groups DB_GetByID(String _GroupID)
		{
			return (dtVS_Groups)DataReader.MSSQL_DB_GetRow(typeof(dtVS_Groups), "VS_Groups_GetByID",
    			new SqlParameter("@GroupID", _GroupID)
			);
		}


		public static dtVS_Groups[] DB_Get()
		{
			return (dtVS_Groups[])DataReader.MSSQL_DB_Get(typeof(dtVS_Groups), "VS_Groups_Get");
		}


		public static dtVS_Groups[] DB_Search(String _GroupID,
										   String _GroupName)
		{
			// Both filters are passed exactly as given.
			SqlParameter[] Params = {
    			new SqlParameter("@GroupID", _GroupID),
    			new SqlParameter("@GroupName", _GroupName)
			};

			return (dtVS_Groups[])DataReader.MSSQL_DB_Get(typeof(dtVS_Groups), "VS_Groups_Search", Params);
		}


		public static dtVS_Groups[] DB_GetSorted()
		{
			return (dtVS_Groups[])DataReader.MSSQL_DB_Get(typeof(dtVS_Groups), "VS_Groups_GetSorted");
		}


		#endregion
	}
}
