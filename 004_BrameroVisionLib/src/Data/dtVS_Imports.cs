/*
 * Maps rows of the VS_Imports table to objects and runs that table's stored procedures through
 * Bramero.Base.Data.DataReader, in the same shape as the import item class. The DataRow
 * constructor copies non-null columns into private fields behind plain properties. DB_Update sends
 * every field to VS_Imports_Update and returns a new object whose ImportID is read back from an
 * InputOutput parameter. An import is identified by ImportID alone, and besides get, search and
 * remove there is a per-user listing and a call to VS_Imports_Copy.
 */
namespace Bramero.Vision.Lib.Data
{
	public sealed class dtVS_Imports
	{
		#region Miembros: variables locales

		/// <summary>
		/// Column names read by the DataRow constructor; each must exist in the row passed in.
		/// </summary>
		public const string FName_ImportID = "ImportID";
		public const string FName_Name = "Name";
		public const string FName_UserID = "UserID";
		public const string FName_Description = "Description";
		public const string FName_IsPublic = "IsPublic";
		public const string FName_FileID = "FileID";
		public const string FName_NoUsed = "NoUsed";
		public const string FName_UserDescription = "UserDescription";
		public const string FName_AdvOptions = "AdvOptions";

		/// <summary>
		/// A field stays at its default when its column is DBNull. A NULL IsPublic or NoUsed
		/// therefore reads as false, and a NULL string reads as null.
		/// </summary>
		private string pF_ImportID;
		private string pF_Name;
		private string pF_UserID;
		private string pF_Description;
		private bool pF_IsPublic;
		private string pF_FileID;
		private bool pF_NoUsed;
		private string pF_UserDescription;
		private string pF_AdvOptions;
		#endregion

		#region Miembros: constructores

		/// <summary>
		/// String columns are cast, so they must hold strings. The two flags are parsed from their
		/// text, which must be "True" or "False": a stored bit 1 gives "True" and then true, while
		/// a numeric 1 would give "1" and throw.
		/// </summary>
		public dtVS_Imports(System.Data.DataRow Row)
		{
			if(Row[FName_ImportID] != System.DBNull.Value)
				this.pF_ImportID = (string)Row[FName_ImportID];
			if(Row[FName_Name] != System.DBNull.Value)
				this.pF_Name = (string)Row[FName_Name];
			if(Row[FName_UserID] != System.DBNull.Value)
				this.pF_UserID = (string)Row[FName_UserID];
			if(Row[FName_Description] != System.DBNull.Value)
				this.pF_Description = (string)Row[FName_Description];
			if(Row[FName_IsPublic] != System.DBNull.Value)
				this.pF_IsPublic = bool.Parse(Row[FName_IsPublic].ToString());
			if(Row[FName_FileID] != System.DBNull.Value)
				this.pF_FileID = (string)Row[FName_FileID];
			if(Row[FName_NoUsed] != System.DBNull.Value)
				this.pF_NoUsed = bool.Parse(Row[FName_NoUsed].ToString());
			if(Row[FName_UserDescription] != System.DBNull.Value)
				this.pF_UserDescription = (string)Row[FName_UserDescription];
			if(Row[FName_AdvOptions] != System.DBNull.Value)
				this.pF_AdvOptions = (string)Row[FName_AdvOptions];
		}

		/// <summary>
		/// Empty instance; DB_Update fills one with an object initializer.
		/// </summary>
		public dtVS_Imports()
		{
		}
		#endregion

		#region Miembros: propiedades 

		/// <summary> 
		///Campo de la tabla VS_Imports:(System.String)
		/// </summary> 	
		public string F_ImportID
		{
			// Properties are plain pass-throughs with no checks; changes stay in this object until
			// it is passed to DB_Update.
			get{ return this.pF_ImportID; }
			set{ this.pF_ImportID = value; }
		}
		/// <summary> 
		///Campo de la tabla VS_Imports:(System.String)
		/// </summary> 	
		public string F_Name
		{
			get{ return this.pF_Name; }
			set{ this.pF_Name = value; }
		}
		/// <summary> 
		///Campo de la tabla VS_Imports:(System.String)
		/// </summary> 	
		public string F_UserID
		{
			get{ return this.pF_UserID; }
			set{ this.pF_UserID = value; }
		}
		/// <summary> 
		///Campo de la tabla VS_Imports:(System.String)
		/// </summary> 	
		public string F_Description
		{
			get{ return this.pF_Description; }
			set{ this.pF_Description = value; }
		}
		/// <summary> 
		///Campo de la tabla VS_Imports:(System.Boolean)
		/// </summary> 	
		public bool F_IsPublic
		{
			get{ return this.pF_IsPublic; }
			set{ this.pF_IsPublic = value; }
		}
		/// <summary> 
		///Campo de la tabla VS_Imports:(System.String)
		/// </summary> 	
		public string F_FileID
		{
			get{ return this.pF_FileID; }
			set{ this.pF_FileID = value; }
		}
		/// <summary> 
		///Campo de la tabla VS_Imports:(System.Boolean)
		/// </summary> 	
		public bool F_NoUsed
		{
			get{ return this.pF_NoUsed; }
			set{ this.pF_NoUsed = value; }
		}
		/// <summary> 
		///Campo de la tabla VS_Imports:(System.String)
		/// </summary> 	
		public string F_UserDescription
		{
			get{ return this.pF_UserDescription; }
			set{ this.pF_UserDescription = value; }
		}
		/// <summary> 
		///Campo de la tabla VS_Imports:(System.String)
		/// </summary> 	
		public string F_AdvOptions
		{
			get{ return this.pF_AdvOptions; }
			set{ this.pF_AdvOptions = value; }
		}
		#endregion

		#region Miembros: Métodos para la actualización

		/// <summary>
		/// Inserta una nueva fila en la tabla. Emplea procedimiento almacenado
		/// </summary>
		public static dtVS_Imports DB_Update(string _ImportID, string _Name, string _UserID, string _Description, bool _IsPublic, string _FileID, bool _NoUsed, string _UserDescription, string _AdvOptions)
		{	System.Data.SqlClient.SqlParameter[] cmdArray;
			// Sends all fields to VS_Imports_Update. Null strings become DBNull, and the two bools
			// are always sent as values. @ImportID is InputOutput with Size 50, so the procedure
			// can return an ID of up to 50 characters, and that value is what the returned object
			// carries.
			System.Data.SqlClient.SqlParameterCollection pmtArray;
			System.Data.SqlClient.SqlParameter prm0=new System.Data.SqlClient.SqlParameter();
			prm0.ParameterName="@ImportID"; prm0.Value=_ImportID; prm0.Direction=System.Data.ParameterDirection.InputOutput; prm0.DbType=System.Data.DbType.String; prm0.Size=50;
			cmdArray=new System.Data.SqlClient.SqlParameter[]
			{
				prm0,
				new System.Data.SqlClient.SqlParameter("@Name", _Name==null?System.DBNull.Value:(object)_Name),
				new System.Data.SqlClient.SqlParameter("@UserID", _UserID==null?System.DBNull.Value:(object)_UserID),
				new System.Data.SqlClient.SqlParameter("@Description", _Description==null?System.DBNull.Value:(object)_Description),
				new System.Data.SqlClient.SqlParameter("@IsPublic", _IsPublic),
				new System.Data.SqlClient.SqlParameter("@FileID", _FileID==null?System.DBNull.Value:(object)_FileID),
				new System.Data.SqlClient.SqlParameter("@NoUsed", _NoUsed),
				new System.Data.SqlClient.SqlParameter("@UserDescription", _UserDescription==null?System.DBNull.Value:(object)_UserDescription),
				new System.Data.SqlClient.SqlParameter("@AdvOptions", _AdvOptions==null?System.DBNull.Value:(object)_AdvOptions),
			}; pmtArray=Bramero.Base.Data.DataReader.MSSQL_DB_Update("VS_Imports_Update", cmdArray);
			// Only F_ImportID comes back from the database, and the cast requires a string there;
			// the other fields repeat the arguments. The instance DB_Update overload forwards its
			// properties here and leaves its own instance unchanged, so callers must use the
			// returned object.
			return new dtVS_Imports
			{
				F_ImportID = (string)pmtArray["@ImportID"].Value,
				F_Name = _Name,				F_UserID = _UserID,				F_Description = _Description,				F_IsPublic = _IsPublic,				F_FileID = _FileID,				F_NoUsed = _NoUsed,				F_UserDescription = _UserDescription,				F_AdvOptions = _AdvOptions
			};
		}
		/// <summary>
		/// Inserta una nueva fila en la tabla
		/// </summary>
		public dtVS_Imports DB_Update()
		{return DB_Update(F_ImportID, F_Name, F_UserID, F_Description, F_IsPublic, F_FileID, F_NoUsed, F_UserDescription, F_AdvOptions);}

		/// <summary> 
		/// Borra una fila en la tabla apropiada
		/// </summary> 
		public static void DB_Remove(string _ImportID)
		{
			// Removes the import identified by ImportID through VS_Imports_Remove.
			Bramero.Base.Data.DataReader.MSSQL_DB_Remove("VS_Imports_Remove", new System.Data.SqlClient.SqlParameter[]{
				new System.Data.SqlClient.SqlParameter("@ImportID", _ImportID),
				});
		}
		#endregion

		#region Miembros: Métodos para la lectura

		// GET BY ID - Retorna un dtVS_Importss objeto de la tabla correspondiente
		public static dtVS_Imports DB_GetByID(string _ImportID)
		{return (dtVS_Imports) Bramero.Base.Data.DataReader.MSSQL_DB_GetRow(typeof(dtVS_Imports), "VS_Imports_GetByID", new System.Data.SqlClient.SqlParameter[]{
			new System.Data.SqlClient.SqlParameter("@ImportID", _ImportID),
		});
		}
		// GET - Retorna un array dtVS_Imports [] de la tabla correspondiente
		public static dtVS_Imports[] DB_Get()
		{return (dtVS_Imports[]) Bramero.Base.Data.DataReader.MSSQL_DB_Get(typeof(dtVS_Imports), "VS_Imports_Get");
		}
		// SEARCH - Retorna un array dtVS_Imports [] de la tabla correspondiente
		public static dtVS_Imports[] DB_Search(string _ImportID, string _Name, string _UserID, string _Description, bool _IsPublic, string _FileID, bool _NoUsed, string _UserDescription, string _AdvOptions)
		{System.Data.SqlClient.SqlParameter [] prmArray=new System.Data.SqlClient.SqlParameter []
			{
			new System.Data.SqlClient.SqlParameter("@ImportID", _ImportID),
			new System.Data.SqlClient.SqlParameter("@Name", _Name),
			new System.Data.SqlClient.SqlParameter("@UserID", _UserID),
			new System.Data.SqlClient.SqlParameter("@Description", _Description),
			new System.Data.SqlClient.SqlParameter("@IsPublic", _IsPublic),
			new System.Data.SqlClient.SqlParameter("@FileID", _FileID),
			new System.Data.SqlClient.SqlParameter("@NoUsed", _NoUsed),
			new System.Data.SqlClient.SqlParameter("@UserDescription", _UserDescription),
			new System.Data.SqlClient.SqlParameter("@AdvOptions", _AdvOptions),
			};return (dtVS_Imports[]) Bramero.Base.Data.DataReader.MSSQL_DB_Get(typeof(dtVS_Imports), "VS_Imports_Search", prmArray);
		}
		/// <summary>
		/// Passes both the user ID and the user group ID to VS_Imports_GetByUserID; how they select
		/// rows is decided by that procedure.
		/// </summary>
		public static dtVS_Imports[] DB_GetByUserID(string _UserID, string _UserGroupID)
		{return (dtVS_Imports[]) Bramero.Base.Data.DataReader.MSSQL_DB_Get(typeof(dtVS_Imports), "VS_Imports_GetByUserID", new System.Data.SqlClient.SqlParameter[]{
			new System.Data.SqlClient.SqlParameter("@UserID", _UserID),
			new System.Data.SqlClient.SqlParameter("@UserGroupID", _UserGroupID),
		});
		}
		/// <summary>
		/// Runs VS_Imports_Copy with the source ImportID and a new ID and name that the caller
		/// supplies. It uses the same helper as DB_Remove, with a different procedure name, and
		/// returns nothing, so the only new ID the caller holds is the one it passed in.
		/// </summary>
		public static void DB_CopyImport(string _ImportID, string _NewImportID, string _NewImportName)
		{
			Bramero.Base.Data.DataReader.MSSQL_DB_Remove("VS_Imports_Copy", new System.Data.SqlClient.SqlParameter[]{
				new System.Data.SqlClient.SqlParameter("@ImportID", _ImportID),
				new System.Data.SqlClient.SqlParameter("@NewImportID", _NewImportID),
				new System.Data.SqlClient.SqlParameter("@NewImportName", _NewImportName),
				});
		}
		#endregion
	}
}
