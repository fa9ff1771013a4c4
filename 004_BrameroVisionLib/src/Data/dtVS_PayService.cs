/*
 * Maps a pay service row (ID, name, host) to an object and wraps the VS_PayService stored
 * procedures for save, remove, fetch by ID, list and search. The DataRow constructor maps one row.
 * DataReader runs each procedure for this type, and the result is cast to a single instance or an
 * array.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Bramero.Base.Data;

namespace Bramero.Vision.Lib.Data
{
public sealed class dtVS_PayService
{
	public const string FName_ServiceID = "ServiceID";
	public const string FName_ServiceName = "ServiceName";
	public const string FName_Host = "Host";

	public dtVS_PayService(DataRow Row)
	{
		// All three columns are read as strings; a NULL leaves the field null, and a missing
		// column makes the indexer throw.
		if (Row[FName_ServiceID] != DBNull.Value)
			pF_ServiceID = (string)Row[FName_ServiceID];
		if (Row[FName_ServiceName] != DBNull.Value)
			pF_ServiceName = (string)Row[FName_ServiceName];
		if (Row[FName_Host] != DBNull.Value)
			pF_Host = (string)Row[FName_Host];
	}

	public dtVS_PayService()
	{

	}

	private string pF_ServiceID;
	private string pF_ServiceName;
	private string pF_Host;

	public string F_ServiceID
	{
		get{return pF_ServiceID;}
		set{pF_ServiceID = value;}
	}
	public string F_ServiceName
	{
		get{return pF_ServiceName;}
		set{pF_ServiceName = value;}
	}
	public string F_Host
	{
		get{return pF_Host;}
		set{pF_Host = value;}
	}
	
	public static dtVS_PayService DB_Update(string _ServiceID, string _ServiceName, string _Host)
	{
		SqlParameter p0 = new SqlParameter();
		p0.ParameterName = "@ServiceID";
		p0.Value = _ServiceID;
		p0.Direction = ParameterDirection.InputOutput;
		p0.DbType = DbType.String;
		p0.Size = 50;
		SqlParameter p1 = new SqlParameter("@ServiceName", _ServiceName==null?DBNull.Value:(object)_ServiceName);
		SqlParameter p2 = new SqlParameter("@Host", _Host==null?DBNull.Value:(object)_Host);
		
		SqlParameter[] ps = new SqlParameter[]{p0, p1, p2};
		SqlParameterCollection psRes;
		psRes = DataReader.MSSQL_DB_Update("VS_PayService_Update", ps);
		
		return new dtVS_PayService
		{
			F_ServiceID = (string)psRes["@ServiceID"].Value,
			F_ServiceName = _ServiceName,
			F_Host = _Host
		};
	}
	
	/// <summary>
	/// Saves the current properties and returns a new object; this instance's F_ServiceID is not
	/// updated from the procedure's output.
	/// </summary>
	public dtVS_PayService DB_Update()
	{
		return DB_Update(F_ServiceID, F_ServiceName, F_Host);
	}
	
	public static void DB_Remove(string _ServiceID)
	{
		SqlParameter p0 = new SqlParameter("@ServiceID", _ServiceID);
		
		SqlParameter[] ps = new SqlParameter[]{p0};
		DataReader.MSSQL_DB_Remove("VS_PayService_Remove", ps);
	}
	
	public static dtVS_PayService DB_GetByID(string _ServiceID)
	{
		SqlParameter p0 = new SqlParameter("@ServiceID", _ServiceID);
		
		SqlParameter[] ps = new SqlParameter[]{p0};
		return (dtVS_PayService)DataReader.MSSQL_DB_GetRow(typeof(dtVS_PayService), "VS_PayService_GetByID", ps);
	}
	
	public static dtVS_PayService[] DB_Get()
	{
		return (dtVS_PayService[])DataReader.MSSQL_DB_Get(typeof(dtVS_PayService), "VS_PayService_Get");
	}
	
	/// <summary>
	/// Search criteria go as given, without mapping null to DBNull as DB_Update does.
	/// </summary>
	public static dtVS_PayService[] DB_Search(string _ServiceID, string _ServiceName, string _Host)
	{
		SqlParameter p0 = new SqlParameter("@ServiceID", _ServiceID);
		SqlParameter p1 = new SqlParameter("@ServiceName", _ServiceName);
		SqlParameter p2 = new SqlParameter("@Host", _Host);
		
		SqlParameter[] ps = new SqlParameter[]{p0, p1, p2};
		return (dtVS_PayService[])DataReader.MSSQL_DB_Get(typeof(dtVS_PayService), "VS_PayService_Search", ps);
	}
}
}
