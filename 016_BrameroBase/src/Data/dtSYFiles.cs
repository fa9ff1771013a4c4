/*
 * Maps one SYFiles row to fields and back. The DataRow constructor reads rows fetched through
 * DataReader.MSSQL_DB_GetRow, and DB_Update2 sends every field to SYFiles_Update2, then takes the
 * key the procedure returns. A null column leaves a string or byte[] field null and a number or
 * date field at its default. On save, null references and DateTime.MinValue become DBNull again. A
 * new file is built with the parameterless constructor, filled through the properties and saved;
 * its FileID2 is known only after DB_Update2.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Bramero.Base.Data
{
	/// <summary>
	/// Row object for one stored file (table SYFiles), content included, keyed by the string
	/// FileID2. The static methods wrap the SYFiles stored procedures.
	/// </summary>
	public partial class dtSYFiles
	{
		#region Field Name
		/// <summary>
		/// The constructor indexes the row by each of these names, and DataRow throws when a column
		/// is absent. Any procedure whose rows feed this class must therefore return all thirteen
		/// columns.
		/// </summary>
		public const string	FName_FileID2="FileID2";
		public const string	FName_FileName="FileName";
		public const string	FName_FileSize="FileSize";
		public const string	FName_FileContentType="FileContentType";
		public const string	FName_img="img";
		public const string	FName_TableName="TableName";
		public const string	FName_ID="ID";
		public const string	FName_Alt="Alt";
		public const string	FName_FilePath="FilePath";
		public const string	FName_CreateDate="CreateDate";
		public const string	FName_CREUSER="CREUSER";
		public const string	FName_UPDDATE="UPDDATE";
		public const string	FName_UPDUSER="UPDUSER";
		#endregion
		#region Field Variables
		private string		pF_FileID2;
		private string		pF_FileName;
		private int			pF_FileSize;
		private string		pF_FileContentType;
		private byte[]		pF_img;
		private string		pF_TableName;
		private string		pF_ID;
		private string		pF_Alt;
		private string		pF_FilePath;
		private DateTime	pF_CreateDate;
		private string		pF_CREUSER;
		private DateTime	pF_UPDDATE;
		private string		pF_UPDUSER;
		#endregion

		#region Constructors
		/// <summary>
		/// Public because MSSQL_DB_GetRow creates the object through Activator.CreateInstance with
		/// the row as its sole argument.
		/// </summary>
		public dtSYFiles( DataRow Row )
		{
			if( Row[FName_FileID2]!=System.DBNull.Value )
				this.pF_FileID2=(string)Row[FName_FileID2];
			if( Row[FName_FileName]!=System.DBNull.Value )
				this.pF_FileName=(string)Row[FName_FileName];
			// FileSize and both dates are converted through their text form, so a column of
			// another numeric type also works; a bigint 2048 becomes the int 2048.
			if( Row[FName_FileSize]!=System.DBNull.Value )
				this.pF_FileSize=int.Parse( Row[FName_FileSize].ToString() );
			if( Row[FName_FileContentType]!=System.DBNull.Value )
				this.pF_FileContentType=(string)Row[FName_FileContentType];
			if( Row[FName_img]!=System.DBNull.Value )
				this.pF_img=(byte[])Row[FName_img];
			if( Row[FName_TableName]!=System.DBNull.Value )
				this.pF_TableName=(string)Row[FName_TableName];
			if( Row[FName_ID]!=System.DBNull.Value )
				this.pF_ID=(string)Row[FName_ID];
			if( Row[FName_Alt]!=System.DBNull.Value )
				this.pF_Alt=(string)Row[FName_Alt];
			if( Row[FName_FilePath]!=System.DBNull.Value )
				this.pF_FilePath=(string)Row[FName_FilePath];
			// A null CreateDate leaves the field at DateTime.MinValue, which DB_Update2 sends as
			// DBNull, so an empty date survives a read and save.
			if( Row[FName_CreateDate]!=System.DBNull.Value )
				this.pF_CreateDate=DateTime.Parse( Row[FName_CreateDate].ToString() );
			if( Row[FName_CREUSER]!=System.DBNull.Value )
				this.pF_CREUSER=(string)Row[FName_CREUSER];
			if( Row[FName_UPDDATE]!=System.DBNull.Value )
				this.pF_UPDDATE=DateTime.Parse( Row[FName_UPDDATE].ToString() );
			if( Row[FName_UPDUSER]!=System.DBNull.Value )
				this.pF_UPDUSER=(string)Row[FName_UPDUSER];
		}

		/// <summary>
		/// Fields start null, zero or DateTime.MinValue until set.
		/// </summary>
		public dtSYFiles()
		{
		}
		#endregion
		#region Properties
		public string	F_FileID2
		{
			get { return this.pF_FileID2; }
			set { this.pF_FileID2=value; }
		}

		public string	F_FileName
		{
			get { return this.pF_FileName; }
			set { this.pF_FileName=value; }
		}

		/// <summary>
		/// Zero both for an empty file and for a row whose size was null.
		/// </summary>
		public int	F_FileSize
		{
			get { return this.pF_FileSize; }
			set { this.pF_FileSize=value; }
		}

		public string	F_FileContentType
		{
			get { return this.pF_FileContentType; }
			set { this.pF_FileContentType=value; }
		}

		public byte[]	F_img
		{
			get { return this.pF_img; }
			set { this.pF_img=value; }
		}

		public string	F_TableName
		{
			get { return this.pF_TableName; }
			set { this.pF_TableName=value; }
		}

		public string	F_ID
		{
			get { return this.pF_ID; }
			set { this.pF_ID=value; }
		}

		public string	F_Alt
		{
			get { return this.pF_Alt; }
			set { this.pF_Alt=value; }
		}

		public string	F_FilePath
		{
			get { return this.pF_FilePath; }
			set { this.pF_FilePath=value; }
		}

		public DateTime	F_CreateDate
		{
			get { return this.pF_CreateDate; }
			set { this.pF_CreateDate=value; }
		}

		public string	F_CREUSER
		{
			get { return this.pF_CREUSER; }
			set { this.pF_CREUSER=value; }
		}

		public DateTime	F_UPDDATE
		{
			get { return this.pF_UPDDATE; }
			set { this.pF_UPDDATE=value; }
		}

		public string	F_UPDUSER
		{
			get { return this.pF_UPDUSER; }
			set { this.pF_UPDUSER=value; }
		}
		#endregion
		#region Methods
		/// <summary>
		/// Saves the file with its content (insert or update by FileID2). An empty FileID2 gets a
		/// new key from the procedure, which is set on this instance.
		/// </summary>
		public dtSYFiles DB_Update2()
		{
			// @FileID2 is input and output: a null key goes out as DBNull and the procedure's key
			// comes back. An output string parameter needs a size, here 50, to carry the returned
			// value. @img uses size -1, which is VarBinary(max), so content of any length is sent
			// whole.
			SqlParameter[] Parameters= new SqlParameter[]	{	new SqlParameter("@FileID2", SqlDbType.NVarChar, 50) { Value=(object)this.pF_FileID2??System.DBNull.Value, Direction=ParameterDirection.InputOutput },
																new SqlParameter("@FileName", (object)this.pF_FileName??System.DBNull.Value),
																new SqlParameter("@FileSize", this.pF_FileSize),
																new SqlParameter("@FileContentType", (object)this.pF_FileContentType??System.DBNull.Value),
																new SqlParameter("@img", SqlDbType.VarBinary, -1) { Value=(object)this.pF_img??System.DBNull.Value },
																new SqlParameter("@TableName", (object)this.pF_TableName??System.DBNull.Value),
																new SqlParameter("@ID", (object)this.pF_ID??System.DBNull.Value),
																new SqlParameter("@Alt", (object)this.pF_Alt??System.DBNull.Value),
																new SqlParameter("@FilePath", (object)this.pF_FilePath??System.DBNull.Value),
																new SqlParameter("@CreateDate", this.pF_CreateDate==DateTime.MinValue?System.DBNull.Value:(object)this.pF_CreateDate),
																new SqlParameter("@CREUSER", (object)this.pF_CREUSER??System.DBNull.Value),
																new SqlParameter("@UPDDATE", this.pF_UPDDATE==DateTime.MinValue?System.DBNull.Value:(object)this.pF_UPDDATE),
																new SqlParameter("@UPDUSER", (object)this.pF_UPDUSER??System.DBNull.Value) };

			SqlParameterCollection	Outputs=DataReader.MSSQL_DB_Update( "SYFiles_Update2", Parameters );
			// This instance now carries the returned key, so a second DB_Update2 updates the same
			// row instead of inserting another.
			this.pF_FileID2=(string)Outputs["@FileID2"].Value;
			return this;
		}

		/// <summary>
		/// Saves the file row (used after changing F_FilePath, or for a new file with its content):
		/// the same save as DB_Update2.
		/// </summary>
		public dtSYFiles DB_Update()
		{
			return DB_Update2();
		}

		/// <summary>
		/// The file with its content, or null when FileID2 is unknown.
		/// </summary>
		public static dtSYFiles DB_GetByID2( string _FileID2 )
		{
			SqlParameter[] Parameters= new SqlParameter[]	{ new SqlParameter("@FileID2", _FileID2) };

			// Null when the procedure returns no row; otherwise only the first row is built,
			// content included.
			return( (dtSYFiles)DataReader.MSSQL_DB_GetRow( typeof(dtSYFiles), "SYFiles_GetByID2", Parameters ) );
		}
		#endregion
	}
}
