using System;
using System.Data;
using System.Data.SqlClient;

namespace Bramero.Base.Data
{
	/// <summary>
	/// Row object for one system setting (table SYSettings): a text value under a key within a
	/// module (or an owner such as "VC.{ProfileID}"). Settings read without a module are the global
	/// ones, stored under the empty module code.
	/// </summary>
	public partial class dtSYSettings
	{
		#region Field Name
		public const string	FName_ModuleCode="ModuleCode";
		public const string	FName_KeyCode="KeyCode";
		public const string	FName_SettingValue="SettingValue";
		public const string	FName_Type="Type";
		public const string	FName_DataSource="DataSource";
		#endregion
		#region Field Variables
		private string		pF_ModuleCode;
		private string		pF_KeyCode;
		private string		pF_SettingValue;
		private string		pF_Type;
		private string		pF_DataSource;
		#endregion

		#region Constructors
		public dtSYSettings( DataRow Row )
		{
			if( Row[FName_ModuleCode]!=System.DBNull.Value )
				this.pF_ModuleCode=(string)Row[FName_ModuleCode];
			if( Row[FName_KeyCode]!=System.DBNull.Value )
				this.pF_KeyCode=(string)Row[FName_KeyCode];
			if( Row[FName_SettingValue]!=System.DBNull.Value )
				this.pF_SettingValue=(string)Row[FName_SettingValue];
			if( Row[FName_Type]!=System.DBNull.Value )
				this.pF_Type=(string)Row[FName_Type];
			if( Row[FName_DataSource]!=System.DBNull.Value )
				this.pF_DataSource=(string)Row[FName_DataSource];
		}

		public dtSYSettings()
		{
		}
		#endregion
		#region Properties
		public string	F_ModuleCode
		{
			get { return this.pF_ModuleCode; }
			set { this.pF_ModuleCode=value; }
		}

		public string	F_KeyCode
		{
			get { return this.pF_KeyCode; }
			set { this.pF_KeyCode=value; }
		}

		public string	F_SettingValue
		{
			get { return this.pF_SettingValue; }
			set { this.pF_SettingValue=value; }
		}

		public string	F_Type
		{
			get { return this.pF_Type; }
			set { this.pF_Type=value; }
		}

		public string	F_DataSource
		{
			get { return this.pF_DataSource; }
			set { this.pF_DataSource=value; }
		}
		#endregion
		#region Methods
		/// <summary>
		/// Saves the setting (insert or update by module and key).
		/// </summary>
		public void DB_Update()
		{
			SqlParameter[] Parameters= new SqlParameter[]	{	new SqlParameter("@ModuleCode", (object)this.pF_ModuleCode??""),
																new SqlParameter("@KeyCode", (object)this.pF_KeyCode??System.DBNull.Value),
																new SqlParameter("@SettingValue", (object)this.pF_SettingValue??System.DBNull.Value),
																new SqlParameter("@Type", (object)this.pF_Type??System.DBNull.Value),
																new SqlParameter("@DataSource", (object)this.pF_DataSource??System.DBNull.Value) };

			DataReader.MSSQL_DB_Update( "SYSettings_Update", Parameters );
		}

		/// <summary>
		/// The setting of a key within a module, or null.
		/// </summary>
		public static dtSYSettings DB_GetByID( string _KeyCode, string _ModuleCode )
		{
			SqlParameter[] Parameters= new SqlParameter[]	{	new SqlParameter("@KeyCode", _KeyCode),
																new SqlParameter("@ModuleCode", (object)_ModuleCode??"") };

			return( (dtSYSettings)DataReader.MSSQL_DB_GetRow( typeof(dtSYSettings), "SYSettings_GetByID", Parameters ) );
		}

		/// <summary>
		/// The value of a global setting, or null when it is not set.
		/// </summary>
		public static string GetValue( string _KeyCode )
		{
			return GetValue( _KeyCode, null, "" );
		}

		/// <summary>
		/// The value of a global setting, or _Default when it is not set.
		/// </summary>
		public static string GetValue( string _KeyCode, string _Default )
		{
			return GetValue( _KeyCode, _Default, "" );
		}

		/// <summary>
		/// The value of a setting of a module, or _Default when it is not set.
		/// </summary>
		public static string GetValue( string _KeyCode, string _Default, string _ModuleCode )
		{
			dtSYSettings setting=DB_GetByID( _KeyCode, _ModuleCode );
			if( setting==null || setting.F_SettingValue==null )
				return _Default;
			return setting.F_SettingValue;
		}

		/// <summary>
		/// Stores the value of a setting of a module, creating the setting (as a String) when it
		/// does not exist yet.
		/// </summary>
		public static void SetValue( string _KeyCode, string _Value, string _ModuleCode )
		{
			dtSYSettings setting=DB_GetByID( _KeyCode, _ModuleCode );
			if( setting==null )
				setting=new dtSYSettings() { F_ModuleCode=_ModuleCode, F_KeyCode=_KeyCode, F_Type="String" };
			setting.F_SettingValue=_Value;
			setting.DB_Update();
		}
		#endregion
	}
}
