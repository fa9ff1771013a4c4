/*
 * Maps one record of the custom CSS table to a typed object and wraps the database commands that
 * read and write such records. Objects are filled from a DataRow by the constructor, and the rows
 * come back from the GetByID, Get, Search and GetClassByFormID commands through DataReader. The
 * static DB_Update sends every field and returns a new object that holds the key the database
 * gives back in an input/output parameter. The instance DB_Update forwards the object's own
 * properties to it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Bramero.Base.Data;

namespace Bramero.Vision.Lib.Data
{
	public sealed class dtVS_CustomCSS
	{
#region Defs
		public const string FName_CustomCSSID="CustomCSSID";
		public const string FName_Class="Class";
		public const string FName_CascadingStyleName="CascadingStyleName";
		public const string FName_pValue="pValue";
		public const string FName_CREDATE="CREDATE";
		public const string FName_CREUSER="CREUSER";
		public const string FName_UPDDATE="UPDDATE";
		public const string FName_UPDUSER="UPDUSER";
		
		private string pF_CustomCSSID;
		private string pF_Class;
		private string pF_CascadingStyleName;
		private string pF_pValue;
		private DateTime pF_CREDATE;
		private string pF_CREUSER;
		private DateTime pF_UPDDATE;
		private string pF_UPDUSER;
		
#endregion
#region Constructor
		/// <summary>
		/// Copies the non-DBNull columns into fields; DBNull leaves strings null and dates at
		/// DateTime.MinValue. A column missing from the row makes the DataRow indexer throw.
		/// </summary>
		public dtVS_CustomCSS(DataRow Row)
		{
			if (Row[dtVS_CustomCSS.FName_CustomCSSID]!=DBNull.Value) { pF_CustomCSSID=(string)Row[dtVS_CustomCSS.FName_CustomCSSID]; }
			if (Row[dtVS_CustomCSS.FName_Class]!=DBNull.Value) { pF_Class=(string)Row[dtVS_CustomCSS.FName_Class]; }
			if (Row[dtVS_CustomCSS.FName_CascadingStyleName]!=DBNull.Value) { pF_CascadingStyleName=(string)Row[dtVS_CustomCSS.FName_CascadingStyleName]; }
			if (Row[dtVS_CustomCSS.FName_pValue]!=DBNull.Value) { pF_pValue=(string)Row[dtVS_CustomCSS.FName_pValue]; }
			// The date passes through its current-culture text form, which loses fractions of a
			// second. CREDATE read back this way can differ slightly from the stored value.
			if (Row[dtVS_CustomCSS.FName_CREDATE]!=DBNull.Value) { pF_CREDATE=DateTime.Parse(Row[dtVS_CustomCSS.FName_CREDATE].ToString()); }
			if (Row[dtVS_CustomCSS.FName_CREUSER]!=DBNull.Value) { pF_CREUSER=(string)Row[dtVS_CustomCSS.FName_CREUSER]; }
			if (Row[dtVS_CustomCSS.FName_UPDDATE]!=DBNull.Value) { pF_UPDDATE=DateTime.Parse(Row[dtVS_CustomCSS.FName_UPDDATE].ToString()); }
			if (Row[dtVS_CustomCSS.FName_UPDUSER]!=DBNull.Value) { pF_UPDUSER=(string)Row[dtVS_CustomCSS.FName_UPDUSER]; }
		}

		public dtVS_CustomCSS()
		{
		}
#endregion
#region Properties
		public string F_CustomCSSID
		{
			set { pF_CustomCSSID=value; }
			get { return pF_CustomCSSID; }
		}

		public string F_Class
		{
			set { pF_Class=value; }
			get { return pF_Class; }
		}

		public string F_CascadingStyleName
		{
			set { pF_CascadingStyleName=value; }
			get { return pF_CascadingStyleName; }
		}

		public string F_pValue
		{
			set { pF_pValue=value; }
			get { return pF_pValue; }
		}

		public DateTime F_CREDATE
		{
			set { pF_CREDATE=value; }
			get { return pF_CREDATE; }
		}

		public string F_CREUSER
		{
			set { pF_CREUSER=value; }
			get { return pF_CREUSER; }
		}

		public DateTime F_UPDDATE
		{
			set { pF_UPDDATE=value; }
			get { return pF_UPDDATE; }
		}

		public string F_UPDUSER
		{
			set { pF_UPDUSER=value; }
			get { return pF_UPDUSER; }
		}

#endregion
#region Extended Properties

#endregion
#region Static methods
		/// <summary>
		/// The creation and update stamps are sent exactly as the caller passes them and are not
		/// filled in here. A DateTime.MinValue stamp or a null string is sent as DBNull. The
		/// returned object takes its key from the output parameter and repeats every other
		/// argument.
		/// </summary>
		public static dtVS_CustomCSS DB_Update(string _CustomCSSID, string _Class, string _CascadingStyleName, string _pValue, DateTime _CREDATE, string _CREUSER, DateTime _UPDDATE, string _UPDUSER)
		{
			// An input/output string parameter of size 50. The command's output value becomes the
			// returned F_CustomCSSID.
			SqlParameter P_CustomCSSID = new SqlParameter();
			P_CustomCSSID.ParameterName = "@CustomCSSID";
			P_CustomCSSID.Value = _CustomCSSID;
			P_CustomCSSID.Direction = System.Data.ParameterDirection.InputOutput;
			P_CustomCSSID.DbType = System.Data.DbType.String;
			P_CustomCSSID.Size = 50;

			SqlParameter[] prm = new SqlParameter[] {P_CustomCSSID,
				new SqlParameter ("@Class",_Class==null?(object)DBNull.Value:_Class),
				new SqlParameter ("@CascadingStyleName",_CascadingStyleName==null?(object)DBNull.Value:_CascadingStyleName),
				new SqlParameter ("@pValue",_pValue==null?(object)DBNull.Value:_pValue),
				new SqlParameter ("@CREDATE",_CREDATE==DateTime.MinValue?(object)DBNull.Value:_CREDATE),
				new SqlParameter ("@CREUSER",_CREUSER==null?(object)DBNull.Value:_CREUSER),
				new SqlParameter ("@UPDDATE",_UPDDATE==DateTime.MinValue?(object)DBNull.Value:_UPDDATE),
				new SqlParameter ("@UPDUSER",_UPDUSER==null?(object)DBNull.Value:_UPDUSER)
			};
			

			SqlParameterCollection prmReturn = (SqlParameterCollection)DataReader.MSSQL_DB_Update( "VS_CustomCSS_Update", prm );
			dtVS_CustomCSS Ret=new dtVS_CustomCSS();
			Ret.F_CustomCSSID=(string)prmReturn["@CustomCSSID"].Value;
			Ret.F_Class=_Class;
			Ret.F_CascadingStyleName=_CascadingStyleName;
			Ret.F_pValue=_pValue;
			Ret.F_CREDATE=_CREDATE;
			Ret.F_CREUSER=_CREUSER;
			Ret.F_UPDDATE=_UPDDATE;
			Ret.F_UPDUSER=_UPDUSER;
			return Ret;
		}


		/// <summary>
		/// Returns a new object; this instance's key is not updated from the database.
		/// </summary>
		public dtVS_CustomCSS DB_Update()
		{
			return DB_Update(F_CustomCSSID, F_Class, F_CascadingStyleName, F_pValue, F_CREDATE, F_CREUSER, F_UPDDATE, F_UPDUSER);
		}

		public static void DB_Remove(string _CustomCSSID)
		{
			DataReader.MSSQL_DB_Remove("VS_CustomCSS_Remove",
				new SqlParameter("@CustomCSSID",_CustomCSSID) );
		}

		public static dtVS_CustomCSS DB_GetByID(string _CustomCSSID)
		{
			return (dtVS_CustomCSS)DataReader.MSSQL_DB_GetRow(typeof(dtVS_CustomCSS), "VS_CustomCSS_GetByID", 
				new SqlParameter("@CustomCSSID",_CustomCSSID));
		}

		public static dtVS_CustomCSS[] DB_Get()
		{
			return (dtVS_CustomCSS[])DataReader.MSSQL_DB_Get(typeof(dtVS_CustomCSS), "VS_CustomCSS_Get");
		}

		/// <summary>
		/// Only the two dates are mapped to DBNull (when equal to DateTime.MinValue). Null strings
		/// are passed unchanged.
		/// </summary>
		public static dtVS_CustomCSS[] DB_Search(string _CustomCSSID, string _Class, string _CascadingStyleName, string _pValue, DateTime _CREDATE, string _CREUSER, DateTime _UPDDATE, string _UPDUSER)
		{
			SqlParameter[] prm = new SqlParameter[] {
				new SqlParameter ("@CustomCSSID",_CustomCSSID),
				new SqlParameter ("@Class",_Class),
				new SqlParameter ("@CascadingStyleName",_CascadingStyleName),
				new SqlParameter ("@pValue",_pValue),
				new SqlParameter ("@CREDATE",_CREDATE==DateTime.MinValue?(object)DBNull.Value:_CREDATE),
				new SqlParameter ("@CREUSER",_CREUSER),
				new SqlParameter ("@UPDDATE",_UPDDATE==DateTime.MinValue?(object)DBNull.Value:_UPDDATE),
				new SqlParameter ("@UPDUSER",_UPDUSER)
				};
			
			return (dtVS_CustomCSS[])DataReader.MSSQL_DB_Get(typeof(dtVS_CustomCSS), "VS_CustomCSS_Search", prm);
		}

		/// <summary>
		/// Filters by a form identifier that is not a field of this type. It returns every matching
		/// row as an array.
		/// </summary>
		public static dtVS_CustomCSS[] DB_GetClassByFormID(string _FormID)
		{
			return (dtVS_CustomCSS[])DataReader.MSSQL_DB_Get(typeof(dtVS_CustomCSS), "VS_CustomCSS_GetClassByFormID", 
				new SqlParameter("@FormID",_FormID));
		}
#endregion
	}
}
