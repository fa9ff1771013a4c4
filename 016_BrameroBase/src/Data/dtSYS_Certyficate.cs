using System;
using System.Data;
using System.Data.SqlClient;
using Bramero.Base.Tools;

namespace Bramero.Base.Data
{
	/// <summary>
	/// Row object for one signing certificate (table SYS_Certyficate): where it is kept
	/// (StoreType: a PdfSign.eCertificateStore name), the SYFiles id of a pfx file, its password and
	/// the certificate name.
	/// </summary>
	public partial class dtSYS_Certyficate
	{
		#region Field Name
		public const string	FName_StoreType="StoreType";
		public const string	FName_CertFileID="CertFileID";
		public const string	FName_pwd="pwd";
		public const string	FName_CAName="CAName";
		#endregion
		#region Field Variables
		private string		pF_StoreType;
		private string		pF_CertFileID;
		private string		pF_pwd;
		private string		pF_CAName;
		#endregion

		#region Constructors
		public dtSYS_Certyficate( DataRow Row )
		{
			if( Row[FName_StoreType]!=System.DBNull.Value )
				this.pF_StoreType=(string)Row[FName_StoreType];
			if( Row[FName_CertFileID]!=System.DBNull.Value )
				this.pF_CertFileID=(string)Row[FName_CertFileID];
			if( Row[FName_pwd]!=System.DBNull.Value )
				this.pF_pwd=(string)Row[FName_pwd];
			if( Row[FName_CAName]!=System.DBNull.Value )
				this.pF_CAName=(string)Row[FName_CAName];
		}
		#endregion
		#region Properties
		/// <summary>
		/// StoreType parsed by name (case-sensitive), as the callers switch on it.
		/// </summary>
		public PdfSign.eCertificateStore	F_StoreType_
		{
			get { return (PdfSign.eCertificateStore)System.Enum.Parse( typeof(PdfSign.eCertificateStore), this.pF_StoreType ); }
		}

		public string	F_CertFileID
		{
			get { return this.pF_CertFileID; }
			set { this.pF_CertFileID=value; }
		}

		public string	F_pwd
		{
			get { return this.pF_pwd; }
			set { this.pF_pwd=value; }
		}

		public string	F_CAName
		{
			get { return this.pF_CAName; }
			set { this.pF_CAName=value; }
		}
		#endregion
		#region Methods
		/// <summary>
		/// The certificate with the given id, or null.
		/// </summary>
		public static dtSYS_Certyficate DB_GetByID( string _CertyficateID )
		{
			SqlParameter[] Parameters= new SqlParameter[]	{ new SqlParameter("@CertyficateID", _CertyficateID) };

			return( (dtSYS_Certyficate)DataReader.MSSQL_DB_GetRow( typeof(dtSYS_Certyficate), "SYS_Certyficate_GetByID", Parameters ) );
		}
		#endregion
	}
}
