/*
 * Maps a pay status row to an object, with text fields, a service ID, two service status codes and
 * a Complete flag. It wraps the VS_PayStatus stored procedures for save, remove, fetch by ID,
 * list, search, and lookup by service ID plus both service status codes. Fetches return what
 * DataReader builds for this type, cast here. The static DB_Update sends null strings as DBNull
 * and reads the status ID back through an in-out parameter; the instance overload calls it with
 * the current property values.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Bramero.Base.Data;

namespace Bramero.Vision.Lib.Data
{
public sealed class dtVS_PayStatus
{
	public const string FName_StatusID = "StatusID";
	public const string FName_ServiceID = "ServiceID";
	public const string FName_ServiceStatus1 = "ServiceStatus1";
	public const string FName_ServiceStatus2 = "ServiceStatus2";
	public const string FName_Status = "Status";
	public const string FName_Complete = "Complete";
	public const string FName_StatusDesc = "StatusDesc";

	public dtVS_PayStatus(DataRow Row)
	{
		if (Row[FName_StatusID] != DBNull.Value)
			pF_StatusID = (string)Row[FName_StatusID];
		if (Row[FName_ServiceID] != DBNull.Value)
			pF_ServiceID = (string)Row[FName_ServiceID];
		if (Row[FName_ServiceStatus1] != DBNull.Value)
			pF_ServiceStatus1 = (string)Row[FName_ServiceStatus1];
		if (Row[FName_ServiceStatus2] != DBNull.Value)
			pF_ServiceStatus2 = (string)Row[FName_ServiceStatus2];
		if (Row[FName_Status] != DBNull.Value)
			pF_Status = (string)Row[FName_Status];
		// The flag goes through its string form: a bit column read as true gives "True", which
		// bool.Parse accepts. A NULL leaves false, so it cannot be told apart from a stored false.
		if (Row[FName_Complete] != DBNull.Value)
			pF_Complete = bool.Parse(Row[FName_Complete].ToString());
		if (Row[FName_StatusDesc] != DBNull.Value)
			pF_StatusDesc = (string)Row[FName_StatusDesc];
	}

	/// <summary>
	/// Gives an empty status with null strings and Complete false, to be filled before the instance
	/// DB_Update.
	/// </summary>
	public dtVS_PayStatus()
	{

	}

	private string pF_StatusID;
	private string pF_ServiceID;
	private string pF_ServiceStatus1;
	private string pF_ServiceStatus2;
	private string pF_Status;
	private bool pF_Complete;
	private string pF_StatusDesc;

	public string F_StatusID
	{
		get{return pF_StatusID;}
		set{pF_StatusID = value;}
	}
	public string F_ServiceID
	{
		get{return pF_ServiceID;}
		set{pF_ServiceID = value;}
	}
	public string F_ServiceStatus1
	{
		get{return pF_ServiceStatus1;}
		set{pF_ServiceStatus1 = value;}
	}
	public string F_ServiceStatus2
	{
		get{return pF_ServiceStatus2;}
		set{pF_ServiceStatus2 = value;}
	}
	public string F_Status
	{
		get{return pF_Status;}
		set{pF_Status = value;}
	}
	public bool F_Complete
	{
		get{return pF_Complete;}
		set{pF_Complete = value;}
	}
	public string F_StatusDesc
	{
		get{return pF_StatusDesc;}
		set{pF_StatusDesc = value;}
	}
	
	public static dtVS_PayStatus DB_Update(string _StatusID, string _ServiceID, string _ServiceStatus1, string _ServiceStatus2, string _Status, bool _Complete, string _StatusDesc)
	{
		// In-out string of size 50. A null ID is passed as is rather than as DBNull, unlike the
		// text parameters below.
		SqlParameter p0 = new SqlParameter();
		p0.ParameterName = "@StatusID";
		p0.Value = _StatusID;
		p0.Direction = ParameterDirection.InputOutput;
		p0.DbType = DbType.String;
		p0.Size = 50;
		SqlParameter p1 = new SqlParameter("@ServiceID", _ServiceID==null?DBNull.Value:(object)_ServiceID);
		SqlParameter p2 = new SqlParameter("@ServiceStatus1", _ServiceStatus1==null?DBNull.Value:(object)_ServiceStatus1);
		SqlParameter p3 = new SqlParameter("@ServiceStatus2", _ServiceStatus2==null?DBNull.Value:(object)_ServiceStatus2);
		SqlParameter p4 = new SqlParameter("@Status", _Status==null?DBNull.Value:(object)_Status);
		// A bool cannot be null, so Complete is always sent as true or false.
		SqlParameter p5 = new SqlParameter("@Complete", _Complete);
		SqlParameter p6 = new SqlParameter("@StatusDesc", _StatusDesc==null?DBNull.Value:(object)_StatusDesc);
		
		SqlParameter[] ps = new SqlParameter[]{p0, p1, p2, p3, p4, p5, p6};
		SqlParameterCollection psRes;
		psRes = DataReader.MSSQL_DB_Update("VS_PayStatus_Update", ps);
		
		return new dtVS_PayStatus
		{
			F_StatusID = (string)psRes["@StatusID"].Value,
			F_ServiceID = _ServiceID,
			F_ServiceStatus1 = _ServiceStatus1,
			F_ServiceStatus2 = _ServiceStatus2,
			F_Status = _Status,
			F_Complete = _Complete,
			F_StatusDesc = _StatusDesc
		};
	}
	
	/// <summary>
	/// The result is a separate object, so this instance keeps its old F_StatusID even if the
	/// procedure writes back a different one.
	/// </summary>
	public dtVS_PayStatus DB_Update()
	{
		return DB_Update(F_StatusID, F_ServiceID, F_ServiceStatus1, F_ServiceStatus2, F_Status, F_Complete, F_StatusDesc);
	}
	
	/// <summary>
	/// Removes by status ID only, and nothing comes back to the caller.
	/// </summary>
	public static void DB_Remove(string _StatusID)
	{
		SqlParameter p0 = new SqlParameter("@StatusID", _StatusID);
		
		SqlParameter[] ps = new SqlParameter[]{p0};
		DataReader.MSSQL_DB_Remove("VS_PayStatus_Remove", ps);
	}
	
	public static dtVS_PayStatus DB_GetByID(string _StatusID)
	{
		SqlParameter p0 = new SqlParameter("@StatusID", _StatusID);
		
		SqlParameter[] ps = new SqlParameter[]{p0};
		return (dtVS_PayStatus)DataReader.MSSQL_DB_GetRow(typeof(dtVS_PayStatus), "VS_PayStatus_GetByID", ps);
	}
	
	public static dtVS_PayStatus[] DB_Get()
	{
		return (dtVS_PayStatus[])DataReader.MSSQL_DB_Get(typeof(dtVS_PayStatus), "VS_PayStatus_Get");
	}
	
	/// <summary>
	/// Strings go as given, with no DBNull mapping. Complete always carries true or false, because
	/// a bool has no empty value.
	/// </summary>
	public static dtVS_PayStatus[] DB_Search(string _StatusID, string _ServiceID, string _ServiceStatus1, string _ServiceStatus2, string _Status, bool _Complete, string _StatusDesc)
	{
		SqlParameter p0 = new SqlParameter("@StatusID", _StatusID);
		SqlParameter p1 = new SqlParameter("@ServiceID", _ServiceID);
		SqlParameter p2 = new SqlParameter("@ServiceStatus1", _ServiceStatus1);
		SqlParameter p3 = new SqlParameter("@ServiceStatus2", _ServiceStatus2);
		SqlParameter p4 = new SqlParameter("@Status", _Status);
		SqlParameter p5 = new SqlParameter("@Complete", _Complete);
		SqlParameter p6 = new SqlParameter("@StatusDesc", _StatusDesc);
		
		SqlParameter[] ps = new SqlParameter[]{p0, p1, p2, p3, p4, p5, p6};
		return (dtVS_PayStatus[])DataReader.MSSQL_DB_Get(typeof(dtVS_PayStatus), "VS_PayStatus_Search", ps);
	}
	
	/// <summary>
	/// Single-row lookup by service ID and both service status codes, rather than by status ID; all
	/// three are sent as given.
	/// </summary>
	public static dtVS_PayStatus DB_GetByServiceStatus(string _ServiceID, string _ServiceStatus1, string _ServiceStatus2)
	{
		SqlParameter p0 = new SqlParameter("@ServiceID", _ServiceID);
		SqlParameter p1 = new SqlParameter("@ServiceStatus1", _ServiceStatus1);
		SqlParameter p2 = new SqlParameter("@ServiceStatus2", _ServiceStatus2);
		
		SqlParameter[] ps = new SqlParameter[]{p0, p1, p2};
		return (dtVS_PayStatus)DataReader.MSSQL_DB_GetRow(typeof(dtVS_PayStatus), "VS_PayStatus_GetByServiceStatus", ps);
	}
}
}
