/*
 * Maps rows of the VS_ImportItems table to in-memory objects and runs that table's stored
 * procedures through Bramero.Base.Data.DataReader. Each object holds one row as private fields
 * behind plain get/set properties. The DataRow constructor fills those fields from a query result,
 * and the parameterless constructor lets the update method build its result with an object
 * initializer. Writes go through DB_Update, which sends every field to VS_ImportItems_Update and
 * reads the two ID parameters back, so any IDs the procedure assigns appear in the returned
 * object, not in the caller's instance. Each read method calls one procedure and casts the
 * helper's untyped result to this type or an array of it. Removal and single-row lookup identify a
 * row by the pair ImportID and ImportItemID.
 */
namespace Bramero.Vision.Lib.Data
{
	public sealed class dtVS_ImportItems
	{
		#region Miembros: variables locales

		/// <summary>
		/// Column names used by the DataRow constructor; each must exist in the row passed to it,
		/// because reading an absent column by name from a DataRow throws.
		/// </summary>
		public const string FName_ImportItemID = "ImportItemID";
		public const string FName_ImportID = "ImportID";
		public const string FName_Name = "Name";
		public const string FName_Description = "Description";
		public const string FName_Query = "Query";
		public const string FName_FileType = "FileType";
		public const string FName_CommitQuery = "CommitQuery";
		public const string FName_Separator = "Separator";
		public const string FName_StartRow = "StartRow";
		public const string FName_Order = "Order";
		public const string FName_SheetName = "SheetName";
		public const string FName_PreQuery = "PreQuery";
		public const string FName_ErrEvent = "ErrEvent";
		public const string FName_NoUsed = "NoUsed";
		public const string FName_AdvOptions = "AdvOptions";
		public const string FName_TextQuantifier = "TextQuantifier";
		public const string FName_NewLine = "NewLine";
		public const string FName_ParameterQuery = "ParameterQuery";

		/// <summary>
		/// Backing fields for the properties. A field whose column is DBNull keeps its default, so
		/// a database NULL reads back as null for strings, 0 for the int fields and false for the
		/// bool fields. Such a NULL then looks the same as a stored 0 or false.
		/// </summary>
		private string pF_ImportItemID;
		private string pF_ImportID;
		private string pF_Name;
		private string pF_Description;
		private string pF_Query;
		private string pF_FileType;
		private string pF_CommitQuery;
		private string pF_Separator;
		private int pF_StartRow;
		private int pF_Order;
		private string pF_SheetName;
		private string pF_PreQuery;
		private int pF_ErrEvent;
		private bool pF_NoUsed;
		private string pF_AdvOptions;
		private string pF_TextQuantifier;
		private string pF_NewLine;
		private bool pF_ParameterQuery;
		#endregion

		#region Miembros: constructores

		/// <summary>
		/// Copies each non-DBNull column into its field. String columns are cast directly, so they
		/// must hold strings. The int and bool columns are converted to text and parsed, so any
		/// value whose text is a valid integer or boolean is accepted: a stored 7 becomes "7" and
		/// then 7, and a bit column gives "True" and then true.
		/// </summary>
		public dtVS_ImportItems(System.Data.DataRow Row)
		{
			if(Row[FName_ImportItemID] != System.DBNull.Value)
				this.pF_ImportItemID = (string)Row[FName_ImportItemID];
			if(Row[FName_ImportID] != System.DBNull.Value)
				this.pF_ImportID = (string)Row[FName_ImportID];
			if(Row[FName_Name] != System.DBNull.Value)
				this.pF_Name = (string)Row[FName_Name];
			if(Row[FName_Description] != System.DBNull.Value)
				this.pF_Description = (string)Row[FName_Description];
			if(Row[FName_Query] != System.DBNull.Value)
				this.pF_Query = (string)Row[FName_Query];
			if(Row[FName_FileType] != System.DBNull.Value)
				this.pF_FileType = (string)Row[FName_FileType];
			if(Row[FName_CommitQuery] != System.DBNull.Value)
				this.pF_CommitQuery = (string)Row[FName_CommitQuery];
			if(Row[FName_Separator] != System.DBNull.Value)
				this.pF_Separator = (string)Row[FName_Separator];
			// int.Parse of the text rejects a fractional text such as "3.5" with a
			// FormatException, and rejects a value beyond the Int32 range with an
			// OverflowException.
			if(Row[FName_StartRow] != System.DBNull.Value)
				this.pF_StartRow = int.Parse(Row[FName_StartRow].ToString());
			if(Row[FName_Order] != System.DBNull.Value)
				this.pF_Order = int.Parse(Row[FName_Order].ToString());
			if(Row[FName_SheetName] != System.DBNull.Value)
				this.pF_SheetName = (string)Row[FName_SheetName];
			if(Row[FName_PreQuery] != System.DBNull.Value)
				this.pF_PreQuery = (string)Row[FName_PreQuery];
			if(Row[FName_ErrEvent] != System.DBNull.Value)
				this.pF_ErrEvent = int.Parse(Row[FName_ErrEvent].ToString());
			// bool.Parse accepts only "True" or "False", ignoring case and surrounding spaces. A
			// column that holds 1 or 0 as a number would give "1" here and throw a
			// FormatException.
			if(Row[FName_NoUsed] != System.DBNull.Value)
				this.pF_NoUsed = bool.Parse(Row[FName_NoUsed].ToString());
			if(Row[FName_AdvOptions] != System.DBNull.Value)
				this.pF_AdvOptions = (string)Row[FName_AdvOptions];
			if(Row[FName_TextQuantifier] != System.DBNull.Value)
				this.pF_TextQuantifier = (string)Row[FName_TextQuantifier];
			if(Row[FName_NewLine] != System.DBNull.Value)
				this.pF_NewLine = (string)Row[FName_NewLine];
			// ParameterQuery is the last column read here; DB_Search's parameters stop at
			// AdvOptions and do not include it, TextQuantifier or NewLine.
			if(Row[FName_ParameterQuery] != System.DBNull.Value)
				this.pF_ParameterQuery = bool.Parse(Row[FName_ParameterQuery].ToString());
		}

		/// <summary>
		/// Leaves every field at its default; DB_Update uses this constructor with an object
		/// initializer to build its result.
		/// </summary>
		public dtVS_ImportItems()
		{
		}
		#endregion

		#region Miembros: propiedades 

		/// <summary> 
		///Campo de la tabla VS_ImportItems:(System.String)
		/// </summary> 	
		public string F_ImportItemID
		{
			// Every property passes straight through to its field with no validation, so setting
			// one changes only this object until it is written with DB_Update.
			get{ return this.pF_ImportItemID; }
			set{ this.pF_ImportItemID = value; }
		}
		/// <summary> 
		///Campo de la tabla VS_ImportItems:(System.String)
		/// </summary> 	
		public string F_ImportID
		{
			get{ return this.pF_ImportID; }
			set{ this.pF_ImportID = value; }
		}
		/// <summary> 
		///Campo de la tabla VS_ImportItems:(System.String)
		/// </summary> 	
		public string F_Name
		{
			get{ return this.pF_Name; }
			set{ this.pF_Name = value; }
		}
		/// <summary> 
		///Campo de la tabla VS_ImportItems:(System.String)
		/// </summary> 	
		public string F_Description
		{
			get{ return this.pF_Description; }
			set{ this.pF_Description = value; }
		}
		/// <summary> 
		///Campo de la tabla VS_ImportItems:(System.String)
		/// </summary> 	
		public string F_Query
		{
			get{ return this.pF_Query; }
			set{ this.pF_Query = value; }
		}
		/// <summary> 
		///Campo de la tabla VS_ImportItems:(System.String)
		/// </summary> 	
		public string F_FileType
		{
			get{ return this.pF_FileType; }
			set{ this.pF_FileType = value; }
		}
		/// <summary> 
		///Campo de la tabla VS_ImportItems:(System.String)
		/// </summary> 	
		public string F_CommitQuery
		{
			get{ return this.pF_CommitQuery; }
			set{ this.pF_CommitQuery = value; }
		}
		/// <summary> 
		///Campo de la tabla VS_ImportItems:(System.String)
		/// </summary> 	
		public string F_Separator
		{
			get{ return this.pF_Separator; }
			set{ this.pF_Separator = value; }
		}
		/// <summary> 
		///Campo de la tabla VS_ImportItems:(System.Int32)
		/// </summary> 	
		public int F_StartRow
		{
			get{ return this.pF_StartRow; }
			set{ this.pF_StartRow = value; }
		}
		/// <summary> 
		///Campo de la tabla VS_ImportItems:(System.Int32)
		/// </summary> 	
		public int F_Order
		{
			get{ return this.pF_Order; }
			set{ this.pF_Order = value; }
		}
		/// <summary> 
		///Campo de la tabla VS_ImportItems:(System.String)
		/// </summary> 	
		public string F_SheetName
		{
			get{ return this.pF_SheetName; }
			set{ this.pF_SheetName = value; }
		}
		/// <summary> 
		///Campo de la tabla VS_ImportItems:(System.String)
		/// </summary> 	
		public string F_PreQuery
		{
			get{ return this.pF_PreQuery; }
			set{ this.pF_PreQuery = value; }
		}
		/// <summary> 
		///Campo de la tabla VS_ImportItems:(System.Int32)
		/// </summary> 	
		public int F_ErrEvent
		{
			get{ return this.pF_ErrEvent; }
			set{ this.pF_ErrEvent = value; }
		}
		/// <summary> 
		///Campo de la tabla VS_ImportItems:(System.Boolean)
		/// </summary> 	
		public bool F_NoUsed
		{
			get{ return this.pF_NoUsed; }
			set{ this.pF_NoUsed = value; }
		}
		/// <summary> 
		///Campo de la tabla VS_ImportItems:(System.String)
		/// </summary> 	
		public string F_AdvOptions
		{
			get{ return this.pF_AdvOptions; }
			set{ this.pF_AdvOptions = value; }
		}
		/// <summary> 
		///Campo de la tabla VS_ImportItems:(System.String)
		/// </summary> 	
		public string F_TextQuantifier
		{
			get{ return this.pF_TextQuantifier; }
			set{ this.pF_TextQuantifier = value; }
		}
		/// <summary> 
		///Campo de la tabla VS_ImportItems:(System.String)
		/// </summary> 	
		public string F_NewLine
		{
			get{ return this.pF_NewLine; }
			set{ this.pF_NewLine = value; }
		}
		/// <summary> 
		///Campo de la tabla VS_ImportItems:(System.Boolean)
		/// </summary> 	
		public bool F_ParameterQuery
		{
			get{ return this.pF_ParameterQuery; }
			set{ this.pF_ParameterQuery = value; }
		}
		#endregion

		#region Miembros: Métodos para la actualización

		/// <summary>
		/// Inserta una nueva fila en la tabla. Emplea procedimiento almacenado
		/// </summary>
		public static dtVS_ImportItems DB_Update(string _ImportItemID, string _ImportID, string _Name, string _Description, string _Query, string _FileType, string _CommitQuery, string _Separator, int _StartRow, int _Order, string _SheetName, string _PreQuery, int _ErrEvent, bool _NoUsed, string _AdvOptions, string _TextQuantifier, string _NewLine, bool _ParameterQuery)
		{	System.Data.SqlClient.SqlParameter[] cmdArray;
			// Sends every field to VS_ImportItems_Update and returns a new object. Strings that
			// are null are turned into DBNull so the procedure receives SQL NULL, while the int
			// and bool arguments are always sent as values. The two ID parameters are built on
			// their own because they are InputOutput: the procedure can write an ID back, and Size
			// 50 limits how long that returned value can be.
			System.Data.SqlClient.SqlParameterCollection pmtArray;
			System.Data.SqlClient.SqlParameter prm0=new System.Data.SqlClient.SqlParameter();
			prm0.ParameterName="@ImportID"; prm0.Value=_ImportID; prm0.Direction=System.Data.ParameterDirection.InputOutput; prm0.DbType=System.Data.DbType.String; prm0.Size=50;
			System.Data.SqlClient.SqlParameter prm1=new System.Data.SqlClient.SqlParameter();
			prm1.ParameterName="@ImportItemID"; prm1.Value=_ImportItemID; prm1.Direction=System.Data.ParameterDirection.InputOutput; prm1.DbType=System.Data.DbType.String; prm1.Size=50;
			cmdArray=new System.Data.SqlClient.SqlParameter[]
			{
				prm0,
				prm1,
				new System.Data.SqlClient.SqlParameter("@Name", _Name==null?System.DBNull.Value:(object)_Name),
				new System.Data.SqlClient.SqlParameter("@Description", _Description==null?System.DBNull.Value:(object)_Description),
				new System.Data.SqlClient.SqlParameter("@Query", _Query==null?System.DBNull.Value:(object)_Query),
				new System.Data.SqlClient.SqlParameter("@FileType", _FileType==null?System.DBNull.Value:(object)_FileType),
				new System.Data.SqlClient.SqlParameter("@CommitQuery", _CommitQuery==null?System.DBNull.Value:(object)_CommitQuery),
				new System.Data.SqlClient.SqlParameter("@Separator", _Separator==null?System.DBNull.Value:(object)_Separator),
				new System.Data.SqlClient.SqlParameter("@StartRow", _StartRow),
				new System.Data.SqlClient.SqlParameter("@Order", _Order),
				new System.Data.SqlClient.SqlParameter("@SheetName", _SheetName==null?System.DBNull.Value:(object)_SheetName),
				new System.Data.SqlClient.SqlParameter("@PreQuery", _PreQuery==null?System.DBNull.Value:(object)_PreQuery),
				new System.Data.SqlClient.SqlParameter("@ErrEvent", _ErrEvent),
				new System.Data.SqlClient.SqlParameter("@NoUsed", _NoUsed),
				new System.Data.SqlClient.SqlParameter("@AdvOptions", _AdvOptions==null?System.DBNull.Value:(object)_AdvOptions),
				new System.Data.SqlClient.SqlParameter("@TextQuantifier", _TextQuantifier==null?System.DBNull.Value:(object)_TextQuantifier),
				new System.Data.SqlClient.SqlParameter("@NewLine", _NewLine==null?System.DBNull.Value:(object)_NewLine),
				new System.Data.SqlClient.SqlParameter("@ParameterQuery", _ParameterQuery),
			}; pmtArray=Bramero.Base.Data.DataReader.MSSQL_DB_Update("VS_ImportItems_Update", cmdArray);
			// The IDs are read from the parameter collection the helper returns, so an ID set by
			// the procedure reaches the caller; the cast requires each of those values to be a
			// string. The other fields repeat the arguments and are not read back, so any change
			// the procedure makes to them is not reflected. The instance DB_Update overload passes
			// its own properties here and returns this new object, leaving the instance it was
			// called on unchanged.
			return new dtVS_ImportItems
			{
				F_ImportItemID = (string)pmtArray["@ImportItemID"].Value,
				F_ImportID = (string)pmtArray["@ImportID"].Value,
				F_Name = _Name,				F_Description = _Description,				F_Query = _Query,				F_FileType = _FileType,				F_CommitQuery = _CommitQuery,				F_Separator = _Separator,				F_StartRow = _StartRow,				F_Order = _Order,				F_SheetName = _SheetName,				F_PreQuery = _PreQuery,				F_ErrEvent = _ErrEvent,				F_NoUsed = _NoUsed,				F_AdvOptions = _AdvOptions,				F_TextQuantifier = _TextQuantifier,				F_NewLine = _NewLine,				F_ParameterQuery = _ParameterQuery
			};
		}
		/// <summary>
		/// Inserta una nueva fila en la tabla
		/// </summary>
		public dtVS_ImportItems DB_Update()
		{return DB_Update(F_ImportItemID, F_ImportID, F_Name, F_Description, F_Query, F_FileType, F_CommitQuery, F_Separator, F_StartRow, F_Order, F_SheetName, F_PreQuery, F_ErrEvent, F_NoUsed, F_AdvOptions, F_TextQuantifier, F_NewLine, F_ParameterQuery);}

		/// <summary> 
		/// Borra una fila en la tabla apropiada
		/// </summary> 
		public static void DB_Remove(string _ImportID, string _ImportItemID)
		{
			// Removes the row identified by both ImportID and ImportItemID through
			// VS_ImportItems_Remove. The IDs are passed as given, without the DBNull step
			// DB_Update applies to its strings.
			Bramero.Base.Data.DataReader.MSSQL_DB_Remove("VS_ImportItems_Remove", new System.Data.SqlClient.SqlParameter[]{
				new System.Data.SqlClient.SqlParameter("@ImportID", _ImportID),
				new System.Data.SqlClient.SqlParameter("@ImportItemID", _ImportItemID),
				});
		}
		#endregion

		#region Miembros: Métodos para la lectura

		// GET BY ID - Retorna un dtVS_ImportItemss objeto de la tabla correspondiente
		public static dtVS_ImportItems DB_GetByID(string _ImportID, string _ImportItemID)
		{return (dtVS_ImportItems) Bramero.Base.Data.DataReader.MSSQL_DB_GetRow(typeof(dtVS_ImportItems), "VS_ImportItems_GetByID", new System.Data.SqlClient.SqlParameter[]{
			new System.Data.SqlClient.SqlParameter("@ImportID", _ImportID),
			new System.Data.SqlClient.SqlParameter("@ImportItemID", _ImportItemID),
		});
		}
		// GET - Retorna un array dtVS_ImportItems [] de la tabla correspondiente
		public static dtVS_ImportItems[] DB_Get()
		{return (dtVS_ImportItems[]) Bramero.Base.Data.DataReader.MSSQL_DB_Get(typeof(dtVS_ImportItems), "VS_ImportItems_Get");
		}
		// SEARCH - Retorna un array dtVS_ImportItems [] de la tabla correspondiente
		public static dtVS_ImportItems[] DB_Search(string _ImportItemID, string _ImportID, string _Name, string _Description, string _Query, string _FileType, string _CommitQuery, string _Separator, int _StartRow, int _Order, string _SheetName, string _PreQuery, int _ErrEvent, bool _NoUsed, string _AdvOptions)
		{System.Data.SqlClient.SqlParameter [] prmArray=new System.Data.SqlClient.SqlParameter []
			{
			new System.Data.SqlClient.SqlParameter("@ImportItemID", _ImportItemID),
			new System.Data.SqlClient.SqlParameter("@ImportID", _ImportID),
			new System.Data.SqlClient.SqlParameter("@Name", _Name),
			new System.Data.SqlClient.SqlParameter("@Description", _Description),
			new System.Data.SqlClient.SqlParameter("@Query", _Query),
			new System.Data.SqlClient.SqlParameter("@FileType", _FileType),
			new System.Data.SqlClient.SqlParameter("@CommitQuery", _CommitQuery),
			new System.Data.SqlClient.SqlParameter("@Separator", _Separator),
			new System.Data.SqlClient.SqlParameter("@StartRow", _StartRow),
			new System.Data.SqlClient.SqlParameter("@Order", _Order),
			new System.Data.SqlClient.SqlParameter("@SheetName", _SheetName),
			new System.Data.SqlClient.SqlParameter("@PreQuery", _PreQuery),
			new System.Data.SqlClient.SqlParameter("@ErrEvent", _ErrEvent),
			new System.Data.SqlClient.SqlParameter("@NoUsed", _NoUsed),
			new System.Data.SqlClient.SqlParameter("@AdvOptions", _AdvOptions),
			};return (dtVS_ImportItems[]) Bramero.Base.Data.DataReader.MSSQL_DB_Get(typeof(dtVS_ImportItems), "VS_ImportItems_Search", prmArray);
		}
		/// <summary>
		/// Returns the items whose ImportID is passed to VS_ImportItems_GetByImportID. Which rows
		/// come back, and in what order, is decided by that procedure.
		/// </summary>
		public static dtVS_ImportItems[] DB_GetByImportID(string _ImportID)
		{return (dtVS_ImportItems[]) Bramero.Base.Data.DataReader.MSSQL_DB_Get(typeof(dtVS_ImportItems), "VS_ImportItems_GetByImportID", new System.Data.SqlClient.SqlParameter[]{
			new System.Data.SqlClient.SqlParameter("@ImportID", _ImportID),
		});
		}
		/// <summary>
		/// Has the same call shape as DB_GetByImportID but runs VS_ImportItems_GetByImportIDToUse,
		/// so the two differ only in what each procedure selects.
		/// </summary>
		public static dtVS_ImportItems[] DB_GetByImportIDToUse(string _ImportID)
		{return (dtVS_ImportItems[]) Bramero.Base.Data.DataReader.MSSQL_DB_Get(typeof(dtVS_ImportItems), "VS_ImportItems_GetByImportIDToUse", new System.Data.SqlClient.SqlParameter[]{
			new System.Data.SqlClient.SqlParameter("@ImportID", _ImportID),
		});
		}
		#endregion
	}
}
