/*
 * Maps one row of HTML page content (site address, application code, body, test body, title and
 * audit columns) to a plain object, and loads the current row for a given site address and
 * application code. The DataRow constructor copies each column named by the FName constants into a
 * backing field. DB_GetByCurrent hands this type and a procedure name to
 * DataReader.MSSQL_DB_GetRow and casts the result.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Bramero.Base.Data;

namespace Bramero.Vision.Lib.Data
{
public sealed class dtVS_NoLoginInfo
{
	public const string FName_ID = "ID";
	public const string FName_appCode = "appCode";
	public const string FName_WWW = "WWW";
	public const string FName_htmlBody = "htmlBody";
	public const string FName_htmlBodyTest = "htmlBodyTest";
	public const string FName_Title = "Title";
	public const string FName_CREDATE = "CREDATE";
	public const string FName_CREUSER = "CREUSER";
	public const string FName_UPDDATE = "UPDDATE";
	public const string FName_UPDUSER = "UPDUSER";

	public dtVS_NoLoginInfo(DataRow Row)
	{
		// Every column named here must exist in the row's table, because the DataRow string
		// indexer throws on an unknown name. A column left NULL keeps the field's default, which
		// is null for a string.
		if (Row[FName_ID] != DBNull.Value)
			pF_ID = (string)Row[FName_ID];
		if (Row[FName_appCode] != DBNull.Value)
			pF_appCode = (string)Row[FName_appCode];
		if (Row[FName_WWW] != DBNull.Value)
			pF_WWW = (string)Row[FName_WWW];
		if (Row[FName_htmlBody] != DBNull.Value)
			pF_htmlBody = (string)Row[FName_htmlBody];
		if (Row[FName_htmlBodyTest] != DBNull.Value)
			pF_htmlBodyTest = (string)Row[FName_htmlBodyTest];
		if (Row[FName_Title] != DBNull.Value)
			pF_Title = (string)Row[FName_Title];
		// The date goes through ToString and DateTime.Parse, both under the current culture, and
		// the default format drops fractions of a second: 10:15:30.250 reads back as 10:15:30. A
		// NULL date leaves DateTime.MinValue.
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
	/// Leaves every string null and every date at DateTime.MinValue, for callers that set the
	/// properties themselves.
	/// </summary>
	public dtVS_NoLoginInfo()
	{

	}

	private string pF_ID;
	private string pF_appCode;
	private string pF_WWW;
	private string pF_htmlBody;
	private string pF_htmlBodyTest;
	private string pF_Title;
	private DateTime pF_CREDATE;
	private string pF_CREUSER;
	private DateTime pF_UPDDATE;
	private string pF_UPDUSER;

	public string F_ID
	{
		get{return pF_ID;}
		set{pF_ID = value;}
	}
	public string F_appCode
	{
		get{return pF_appCode;}
		set{pF_appCode = value;}
	}
	public string F_WWW
	{
		get{return pF_WWW;}
		set{pF_WWW = value;}
	}
	public string F_htmlBody
	{
		get{return pF_htmlBody;}
		set{pF_htmlBody = value;}
	}
	public string F_htmlBodyTest
	{
		get{return pF_htmlBodyTest;}
		set{pF_htmlBodyTest = value;}
	}
	public string F_Title
	{
		get{return pF_Title;}
		set{pF_Title = value;}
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
	
	public static dtVS_NoLoginInfo DB_GetByCurrent(string _WWW, string _AppCode)
	{
		// The parameter names must match the ones VS_NoLoginInfo_GetCurrent declares.
		SqlParameter p0 = new SqlParameter("@WWW", _WWW);
		SqlParameter p1 = new SqlParameter("@AppCode", _AppCode);
		
		SqlParameter[] ps = new SqlParameter[]{p0, p1};
		return (dtVS_NoLoginInfo)DataReader.MSSQL_DB_GetRow(typeof(dtVS_NoLoginInfo), "VS_NoLoginInfo_GetCurrent", ps);
	}
	
}
}
