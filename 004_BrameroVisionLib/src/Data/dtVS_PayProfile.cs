/*
 * Maps a pay profile row (service, department, access credentials, email and audit stamps) to an
 * object and wraps the VS_PayProfile stored procedures. These cover save, remove, fetch by ID,
 * list, search, and lookup by service and access ID. DataReader receives this type and the
 * procedure name, and its result is cast here to one instance or an array. The DataRow constructor
 * maps each row. Saving goes through the static DB_Update, which the instance overload calls with
 * the current property values. It sends null strings and DateTime.MinValue dates as DBNull and
 * reads the profile ID back from an in-out parameter.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Bramero.Base.Data;

namespace Bramero.Vision.Lib.Data
{
public sealed class dtVS_PayProfile
{
	public const string FName_ProfileID = "ProfileID";
	public const string FName_ServiceID = "ServiceID";
	public const string FName_DepartmentID = "DepartmentID";
	public const string FName_ProfileName = "ProfileName";
	public const string FName_AccessID = "AccessID";
	public const string FName_AccessName = "AccessName";
	public const string FName_AccessPassword = "AccessPassword";
	public const string FName_AccessPIN = "AccessPIN";
	public const string FName_Email = "Email";
	public const string FName_CREDATE = "CREDATE";
	public const string FName_CREUSER = "CREUSER";
	public const string FName_UPDDATE = "UPDDATE";
	public const string FName_UPDUSER = "UPDUSER";

	/// <summary>
	/// A column left NULL keeps the field default. A NULL date therefore becomes DateTime.MinValue,
	/// and DB_Update turns that back into DBNull on the next save.
	/// </summary>
	public dtVS_PayProfile(DataRow Row)
	{
		if (Row[FName_ProfileID] != DBNull.Value)
			pF_ProfileID = (string)Row[FName_ProfileID];
		if (Row[FName_ServiceID] != DBNull.Value)
			pF_ServiceID = (string)Row[FName_ServiceID];
		if (Row[FName_DepartmentID] != DBNull.Value)
			pF_DepartmentID = (string)Row[FName_DepartmentID];
		if (Row[FName_ProfileName] != DBNull.Value)
			pF_ProfileName = (string)Row[FName_ProfileName];
		if (Row[FName_AccessID] != DBNull.Value)
			pF_AccessID = (string)Row[FName_AccessID];
		if (Row[FName_AccessName] != DBNull.Value)
			pF_AccessName = (string)Row[FName_AccessName];
		if (Row[FName_AccessPassword] != DBNull.Value)
			pF_AccessPassword = (string)Row[FName_AccessPassword];
		if (Row[FName_AccessPIN] != DBNull.Value)
			pF_AccessPIN = (string)Row[FName_AccessPIN];
		if (Row[FName_Email] != DBNull.Value)
			pF_Email = (string)Row[FName_Email];
		// Parsing the string form under the current culture drops fractions of a second, so
		// 08:00:05.900 reads back as 08:00:05.
		if (Row[FName_CREDATE] != DBNull.Value)
			pF_CREDATE = DateTime.Parse(Row[FName_CREDATE].ToString());
		if (Row[FName_CREUSER] != DBNull.Value)
			pF_CREUSER = (string)Row[FName_CREUSER];
		if (Row[FName_UPDDATE] != DBNull.Value)
			pF_UPDDATE = DateTime.Parse(Row[FName_UPDDATE].ToString());
		if (Row[FName_UPDUSER] != DBNull.Value)
			pF_UPDUSER = (string)Row[FName_UPDUSER];
	}

	/// <summary>
	/// Gives an empty profile; the caller sets its properties before calling the instance
	/// DB_Update.
	/// </summary>
	public dtVS_PayProfile()
	{

	}

	private string pF_ProfileID;
	private string pF_ServiceID;
	private string pF_DepartmentID;
	private string pF_ProfileName;
	private string pF_AccessID;
	private string pF_AccessName;
	private string pF_AccessPassword;
	private string pF_AccessPIN;
	private string pF_Email;
	private DateTime pF_CREDATE;
	private string pF_CREUSER;
	private DateTime pF_UPDDATE;
	private string pF_UPDUSER;

	public string F_ProfileID
	{
		get{return pF_ProfileID;}
		set{pF_ProfileID = value;}
	}
	public string F_ServiceID
	{
		get{return pF_ServiceID;}
		set{pF_ServiceID = value;}
	}
	public string F_DepartmentID
	{
		get{return pF_DepartmentID;}
		set{pF_DepartmentID = value;}
	}
	public string F_ProfileName
	{
		get{return pF_ProfileName;}
		set{pF_ProfileName = value;}
	}
	public string F_AccessID
	{
		get{return pF_AccessID;}
		set{pF_AccessID = value;}
	}
	public string F_AccessName
	{
		get{return pF_AccessName;}
		set{pF_AccessName = value;}
	}
	public string F_AccessPassword
	{
		get{return pF_AccessPassword;}
		set{pF_AccessPassword = value;}
	}
	public string F_AccessPIN
	{
		get{return pF_AccessPIN;}
		set{pF_AccessPIN = value;}
	}
	public string F_Email
	{
		get{return pF_Email;}
		set{pF_Email = value;}
	}
	public DateTime F_CREDATE
	{
		get{return pF_CREDATE;}
		set{pF_CREDATE = value;}
	}
	public string F_CREUSER
	{
		get{return pF_CREUSER;}
		set{pF_CREUSER = value;}
	}
	public DateTime F_UPDDATE
	{
		get{return pF_UPDDATE;}
		set{pF_UPDDATE = value;}
	}
	public string F_UPDUSER
	{
		get{return pF_UPDUSER;}
		set{pF_UPDUSER = value;}
	}
	
	public static dtVS_PayProfile DB_Update(string _ProfileID, string _ServiceID, string _DepartmentID, string _ProfileName, string _AccessID, string _AccessName, string _AccessPassword, string _AccessPIN, string _Email, DateTime _CREDATE, string _CREUSER, DateTime _UPDDATE, string _UPDUSER)
	{
		// The ID is sent as an in-out string of size 50 so the procedure can write a value back.
		// Unlike the other parameters, a null here is not converted to DBNull.
		SqlParameter p0 = new SqlParameter();
		p0.ParameterName = "@ProfileID";
		p0.Value = _ProfileID;
		p0.Direction = ParameterDirection.InputOutput;
		p0.DbType = DbType.String;
		p0.Size = 50;
		SqlParameter p1 = new SqlParameter("@ServiceID", _ServiceID==null?DBNull.Value:(object)_ServiceID);
		SqlParameter p2 = new SqlParameter("@DepartmentID", _DepartmentID==null?DBNull.Value:(object)_DepartmentID);
		SqlParameter p3 = new SqlParameter("@ProfileName", _ProfileName==null?DBNull.Value:(object)_ProfileName);
		SqlParameter p4 = new SqlParameter("@AccessID", _AccessID==null?DBNull.Value:(object)_AccessID);
		SqlParameter p5 = new SqlParameter("@AccessName", _AccessName==null?DBNull.Value:(object)_AccessName);
		SqlParameter p6 = new SqlParameter("@AccessPassword", _AccessPassword==null?DBNull.Value:(object)_AccessPassword);
		SqlParameter p7 = new SqlParameter("@AccessPIN", _AccessPIN==null?DBNull.Value:(object)_AccessPIN);
		SqlParameter p8 = new SqlParameter("@Email", _Email==null?DBNull.Value:(object)_Email);
		// DateTime.MinValue stands for no date and is sent as DBNull, matching what the row
		// constructor leaves for a NULL column.
		SqlParameter p9 = new SqlParameter("@CREDATE", _CREDATE==DateTime.MinValue?DBNull.Value:(object)_CREDATE);
		SqlParameter p10 = new SqlParameter("@CREUSER", _CREUSER==null?DBNull.Value:(object)_CREUSER);
		SqlParameter p11 = new SqlParameter("@UPDDATE", _UPDDATE==DateTime.MinValue?DBNull.Value:(object)_UPDDATE);
		SqlParameter p12 = new SqlParameter("@UPDUSER", _UPDUSER==null?DBNull.Value:(object)_UPDUSER);
		
		SqlParameter[] ps = new SqlParameter[]{p0, p1, p2, p3, p4, p5, p6, p7, p8, p9, p10, p11, p12};
		SqlParameterCollection psRes;
		psRes = DataReader.MSSQL_DB_Update("VS_PayProfile_Update", ps);
		
		// The cast needs @ProfileID to hold a string after the call; a DBNull value there throws
		// InvalidCastException.
		return new dtVS_PayProfile
		{
			F_ProfileID = (string)psRes["@ProfileID"].Value,
			F_ServiceID = _ServiceID,
			F_DepartmentID = _DepartmentID,
			F_ProfileName = _ProfileName,
			F_AccessID = _AccessID,
			F_AccessName = _AccessName,
			F_AccessPassword = _AccessPassword,
			F_AccessPIN = _AccessPIN,
			F_Email = _Email,
			F_CREDATE = _CREDATE,
			F_CREUSER = _CREUSER,
			F_UPDDATE = _UPDDATE,
			F_UPDUSER = _UPDUSER
		};
	}
	
	/// <summary>
	/// Saves this instance's current values. The result is a separate object, so this instance's
	/// F_ProfileID stays unchanged even when the procedure writes back a new ID.
	/// </summary>
	public dtVS_PayProfile DB_Update()
	{
		return DB_Update(F_ProfileID, F_ServiceID, F_DepartmentID, F_ProfileName, F_AccessID, F_AccessName, F_AccessPassword, F_AccessPIN, F_Email, F_CREDATE, F_CREUSER, F_UPDDATE, F_UPDUSER);
	}
	
	/// <summary>
	/// Removes by profile ID alone and returns nothing, so this method gives the caller no count of
	/// affected rows.
	/// </summary>
	public static void DB_Remove(string _ProfileID)
	{
		SqlParameter p0 = new SqlParameter("@ProfileID", _ProfileID);
		
		SqlParameter[] ps = new SqlParameter[]{p0};
		DataReader.MSSQL_DB_Remove("VS_PayProfile_Remove", ps);
	}
	
	/// <summary>
	/// Fetches a single row by profile ID; the object DataReader returns is cast to this class.
	/// </summary>
	public static dtVS_PayProfile DB_GetByID(string _ProfileID)
	{
		SqlParameter p0 = new SqlParameter("@ProfileID", _ProfileID);
		
		SqlParameter[] ps = new SqlParameter[]{p0};
		return (dtVS_PayProfile)DataReader.MSSQL_DB_GetRow(typeof(dtVS_PayProfile), "VS_PayProfile_GetByID", ps);
	}
	
	/// <summary>
	/// Takes no parameters and casts whatever VS_PayProfile_Get yields to an array of this class.
	/// </summary>
	public static dtVS_PayProfile[] DB_Get()
	{
		return (dtVS_PayProfile[])DataReader.MSSQL_DB_Get(typeof(dtVS_PayProfile), "VS_PayProfile_Get");
	}
	
	/// <summary>
	/// Passes every criterion to VS_PayProfile_Search. The strings go as given, without the
	/// null-to-DBNull step DB_Update uses, while both dates still map DateTime.MinValue to DBNull.
	/// </summary>
	public static dtVS_PayProfile[] DB_Search(string _ProfileID, string _ServiceID, string _DepartmentID, string _ProfileName, string _AccessID, string _AccessName, string _AccessPassword, string _AccessPIN, string _Email, DateTime _CREDATE, string _CREUSER, DateTime _UPDDATE, string _UPDUSER)
	{
		SqlParameter p0 = new SqlParameter("@ProfileID", _ProfileID);
		SqlParameter p1 = new SqlParameter("@ServiceID", _ServiceID);
		SqlParameter p2 = new SqlParameter("@DepartmentID", _DepartmentID);
		SqlParameter p3 = new SqlParameter("@ProfileName", _ProfileName);
		SqlParameter p4 = new SqlParameter("@AccessID", _AccessID);
		SqlParameter p5 = new SqlParameter("@AccessName", _AccessName);
		SqlParameter p6 = new SqlParameter("@AccessPassword", _AccessPassword);
		SqlParameter p7 = new SqlParameter("@AccessPIN", _AccessPIN);
		SqlParameter p8 = new SqlParameter("@Email", _Email);
		SqlParameter p9 = new SqlParameter("@CREDATE", _CREDATE==DateTime.MinValue?DBNull.Value:(object)_CREDATE);
		SqlParameter p10 = new SqlParameter("@CREUSER", _CREUSER);
		SqlParameter p11 = new SqlParameter("@UPDDATE", _UPDDATE==DateTime.MinValue?DBNull.Value:(object)_UPDDATE);
		SqlParameter p12 = new SqlParameter("@UPDUSER", _UPDUSER);
		
		SqlParameter[] ps = new SqlParameter[]{p0, p1, p2, p3, p4, p5, p6, p7, p8, p9, p10, p11, p12};
		return (dtVS_PayProfile[])DataReader.MSSQL_DB_Get(typeof(dtVS_PayProfile), "VS_PayProfile_Search", ps);
	}
	
	/// <summary>
	/// Fetches one profile by the pair of service ID and access ID rather than by profile ID. The
	/// parameters go to the procedure in that order.
	/// </summary>
	public static dtVS_PayProfile DB_GetByServiceIDAccessID(string _serviceID, string _accessID)
	{
		SqlParameter p0 = new SqlParameter("@ServiceID", _serviceID);
		SqlParameter p1 = new SqlParameter("@AccessID", _accessID);
		
		SqlParameter[] ps = new SqlParameter[]{p0, p1};
		return (dtVS_PayProfile)DataReader.MSSQL_DB_GetRow(typeof(dtVS_PayProfile), "VS_PayProfile_GetByServiceIDAccessID", ps);
	}
}
}
