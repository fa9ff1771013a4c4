/* VCCS - Tabela - VS_TLines */
using System;
using System.Data;
using Bramero.Base.Data;
using System.Data.SqlClient;

namespace Bramero.Vision.Lib.Data
{
	#region dtVS_TLines,
	/// <summary>
	/// Klasa dtVS_TLines będąca odwzorowaniem tabeli VS_TLines,
	/// uzupełniona o standardowe metody obsługi tabeli,
	/// tzn. Insert/Update, Remove, GetByID, Get, Search
	/// </summary>
	public sealed class dtVS_TLines
	{
		#region Nazwy kolumn,
		/// <summary>
		/// Nazwa kolumny TLineID
		/// </summary>
		public const string FName_TLineID = "TLineID";
		/// <summary>
		/// Nazwa kolumny FormID
		/// </summary>
		public const string FName_FormID = "FormID";
		/// <summary>
		/// Nazwa kolumny Caption
		/// </summary>
		public const string FName_Caption = "Caption";
		/// <summary>
		/// Nazwa kolumny FieldGroup
		/// </summary>
		public const string FName_FieldGroup = "FieldGroup";
		/// <summary>
		/// Nazwa kolumny FieldStart
		/// </summary>
		public const string FName_FieldStart = "FieldStart";
		/// <summary>
		/// Nazwa kolumny FieldEnd
		/// </summary>
		public const string FName_FieldEnd = "FieldEnd";
		/// <summary>
		/// Nazwa kolumny FieldValue
		/// </summary>
		public const string FName_FieldValue = "FieldValue";
		/// <summary>
		/// Nazwa kolumny FieldValueType
		/// </summary>
		public const string FName_FieldValueType = "FieldValueType";
		/// <summary>
		/// Nazwa kolumny UnitTL1
		/// </summary>
		public const string FName_UnitTL1 = "UnitTL1";
		/// <summary>
		/// Nazwa kolumny UnitTL2
		/// </summary>
		public const string FName_UnitTL2 = "UnitTL2";
		/// <summary>
		/// Nazwa kolumny UnitTL3
		/// </summary>
		public const string FName_UnitTL3 = "UnitTL3";
		/// <summary>
		/// Nazwa kolumny AllowResizeH
		/// </summary>
		public const string FName_AllowResizeH = "AllowResizeH";
		/// <summary>
		/// Nazwa kolumny ShowGroupField
		/// </summary>
		public const string FName_ShowGroupField = "ShowGroupField";
		/// <summary>
		/// Nazwa kolumny CustomColor
		/// </summary>
		public const string FName_CustomColor = "CustomColor";
		/// <summary>
		/// Nazwa kolumny BGColor
		/// </summary>
		public const string FName_BGColor = "BGColor";
		/// <summary>
		/// Nazwa kolumny BGColorStart
		/// </summary>
		public const string FName_BGColorStart = "BGColorStart";
		/// <summary>
		/// Nazwa kolumny BGColorEnd
		/// </summary>
		public const string FName_BGColorEnd = "BGColorEnd";
		#endregion
		
		#region Zmienne prywatne,
		private string 		pF_TLineID;
		private string 		pF_FormID;
		private string 		pF_Caption;
		private string 		pF_FieldGroup;
		private string 		pF_FieldStart;
		private string 		pF_FieldEnd;
		private string 		pF_FieldValue;
		private string 		pF_FieldValueType;
		private string 		pF_UnitTL1;
		private string 		pF_UnitTL2;
		private string 		pF_UnitTL3;
		private bool 		pF_AllowResizeH;
		private bool 		pF_ShowGroupField;
		private bool 		pF_CustomColor;
		private string 		pF_BGColor;
		private string 		pF_BGColorStart;
		private string 		pF_BGColorEnd;
		#endregion

		#region Konstruktor odczytujący,
		/// <summary>
		/// Konstruktor odczytujący z bazy danych rekord,
		/// na podstawie obiektu DataRow
		/// </summary>
		/// <param name="Row">Obiekt zwracany przez odczyt danych z bazy</param>
		public dtVS_TLines(DataRow Row)
		{
			// A column that is DBNull leaves its field at the default, null for strings and false
			// for bools, so a missing value and an explicit false look the same after loading.
			if (Row[FName_TLineID] != System.DBNull.Value){ pF_TLineID = (string)Row[FName_TLineID]; }
			if (Row[FName_FormID] != System.DBNull.Value){ pF_FormID = (string)Row[FName_FormID]; }
			if (Row[FName_Caption] != System.DBNull.Value){ pF_Caption = (string)Row[FName_Caption]; }
			if (Row[FName_FieldGroup] != System.DBNull.Value){ pF_FieldGroup = (string)Row[FName_FieldGroup]; }
			if (Row[FName_FieldStart] != System.DBNull.Value){ pF_FieldStart = (string)Row[FName_FieldStart]; }
			if (Row[FName_FieldEnd] != System.DBNull.Value){ pF_FieldEnd = (string)Row[FName_FieldEnd]; }
			if (Row[FName_FieldValue] != System.DBNull.Value){ pF_FieldValue = (string)Row[FName_FieldValue]; }
			if (Row[FName_FieldValueType] != System.DBNull.Value){ pF_FieldValueType = (string)Row[FName_FieldValueType]; }
			if (Row[FName_UnitTL1] != System.DBNull.Value){ pF_UnitTL1 = (string)Row[FName_UnitTL1]; }
			if (Row[FName_UnitTL2] != System.DBNull.Value){ pF_UnitTL2 = (string)Row[FName_UnitTL2]; }
			if (Row[FName_UnitTL3] != System.DBNull.Value){ pF_UnitTL3 = (string)Row[FName_UnitTL3]; }
			// Bit columns go through ToString and bool.Parse, so the value must render as "True"
			// or "False"; a numeric column holding 0 or 1 would throw FormatException here.
			if (Row[FName_AllowResizeH] != System.DBNull.Value){ pF_AllowResizeH = bool.Parse(Row[FName_AllowResizeH].ToString()); }
			if (Row[FName_ShowGroupField] != System.DBNull.Value){ pF_ShowGroupField = bool.Parse(Row[FName_ShowGroupField].ToString()); }
			if (Row[FName_CustomColor] != System.DBNull.Value){ pF_CustomColor = bool.Parse(Row[FName_CustomColor].ToString()); }
			if (Row[FName_BGColor] != System.DBNull.Value){ pF_BGColor = (string)Row[FName_BGColor]; }
			if (Row[FName_BGColorStart] != System.DBNull.Value){ pF_BGColorStart = (string)Row[FName_BGColorStart]; }
			if (Row[FName_BGColorEnd] != System.DBNull.Value){ pF_BGColorEnd = (string)Row[FName_BGColorEnd]; }
		}
		
		/// <summary>
		/// Konstruktor bezparametrowy.
		/// </summary>
		public dtVS_TLines()
		{
		}
		#endregion
	
		#region Właściwości (get / set)
		/// <summary>
		/// The F_ properties are plain pass-throughs with no validation; string lengths are only
		/// checked by the database when the row is saved.
		/// </summary>
		public string F_TLineID
		{
			get { return pF_TLineID; }
			set { pF_TLineID = value; }
		}
		public string F_FormID
		{
			get { return pF_FormID; }
			set { pF_FormID = value; }
		}
		public string F_Caption
		{
			get { return pF_Caption; }
			set { pF_Caption = value; }
		}
		public string F_FieldGroup
		{
			get { return pF_FieldGroup; }
			set { pF_FieldGroup = value; }
		}
		public string F_FieldStart
		{
			get { return pF_FieldStart; }
			set { pF_FieldStart = value; }
		}
		public string F_FieldEnd
		{
			get { return pF_FieldEnd; }
			set { pF_FieldEnd = value; }
		}
		public string F_FieldValue
		{
			get { return pF_FieldValue; }
			set { pF_FieldValue = value; }
		}
		public string F_FieldValueType
		{
			get { return pF_FieldValueType; }
			set { pF_FieldValueType = value; }
		}
		public string F_UnitTL1
		{
			get { return pF_UnitTL1; }
			set { pF_UnitTL1 = value; }
		}
		public string F_UnitTL2
		{
			get { return pF_UnitTL2; }
			set { pF_UnitTL2 = value; }
		}
		public string F_UnitTL3
		{
			get { return pF_UnitTL3; }
			set { pF_UnitTL3 = value; }
		}
		public bool F_AllowResizeH
		{
			get { return pF_AllowResizeH; }
			set { pF_AllowResizeH = value; }
		}
		public bool F_ShowGroupField
		{
			get { return pF_ShowGroupField; }
			set { pF_ShowGroupField = value; }
		}
		public bool F_CustomColor
		{
			get { return pF_CustomColor; }
			set { pF_CustomColor = value; }
		}
		public string F_BGColor
		{
			get { return pF_BGColor; }
			set { pF_BGColor = value; }
		}
		public string F_BGColorStart
		{
			get { return pF_BGColorStart; }
			set { pF_BGColorStart = value; }
		}
		public string F_BGColorEnd
		{
			get { return pF_BGColorEnd; }
			set { pF_BGColorEnd = value; }
		}
		#endregion
		
		#region Insert / Update
		/// <summary>
		/// Metoda statyczna publiczna uaktualniająca pojedynczy rekord w tabeli,
		/// Pole - klucz ustawiane w tej metodzie (autonumerowane) - samo się ustawi.
		/// Metoda zwraca obiekt tej klasy
		/// </summary>
		public static dtVS_TLines DB_Update(string _TLineID,string _FormID,string _Caption,string _FieldGroup,string _FieldStart,string _FieldEnd,string _FieldValue,string _FieldValueType,string _UnitTL1,string _UnitTL2,string _UnitTL3,bool _AllowResizeH,bool _ShowGroupField,bool _CustomColor,string _BGColor,string _BGColorStart,string _BGColorEnd)
		{
			#region Opis parametrów,
			/*
				@TLineID	nvarchar(50)	IN /OUT	(klucz w tabeli),
				@FormID	nvarchar(50)	IN,
				@Caption	nvarchar(100)	IN,
				@FieldGroup	nvarchar(100)	IN,
				@FieldStart	nvarchar(100)	IN,
				@FieldEnd	nvarchar(100)	IN,
				@FieldValue	nvarchar(100)	IN,
				@FieldValueType	nvarchar(50)	IN,
				@UnitTL1	nvarchar(50)	IN,
				@UnitTL2	nvarchar(50)	IN,
				@UnitTL3	nvarchar(50)	IN,
				@AllowResizeH	bit	IN,
				@ShowGroupField	bit	IN,
				@CustomColor	bit	IN,
				@BGColor	nvarchar(50)	IN,
				@BGColorStart	nvarchar(50)	IN,
				@BGColorEnd	nvarchar(50)	IN,
			 */
			#endregion

			SqlParameter p = new SqlParameter();p.ParameterName = "@TLineID";p.Value = _TLineID;p.Direction = ParameterDirection.InputOutput;p.DbType = DbType.String;p.Size = 50;
			// Only the key is declared InputOutput with a fixed size of 50, matching nvarchar(50),
			// so the procedure can hand back the key it assigns; the size must stay in step with
			// the column or the returned value is cut short.
			SqlParameter[] param = new SqlParameter[]{
				p,
				new SqlParameter("@FormID",_FormID == null ? (object)DBNull.Value : _FormID),
				new SqlParameter("@Caption",_Caption == null ? (object)DBNull.Value : _Caption),
				new SqlParameter("@FieldGroup",_FieldGroup == null ? (object)DBNull.Value : _FieldGroup),
				new SqlParameter("@FieldStart",_FieldStart == null ? (object)DBNull.Value : _FieldStart),
				new SqlParameter("@FieldEnd",_FieldEnd == null ? (object)DBNull.Value : _FieldEnd),
				new SqlParameter("@FieldValue",_FieldValue == null ? (object)DBNull.Value : _FieldValue),
				new SqlParameter("@FieldValueType",_FieldValueType == null ? (object)DBNull.Value : _FieldValueType),
				new SqlParameter("@UnitTL1",_UnitTL1 == null ? (object)DBNull.Value : _UnitTL1),
				new SqlParameter("@UnitTL2",_UnitTL2 == null ? (object)DBNull.Value : _UnitTL2),
				new SqlParameter("@UnitTL3",_UnitTL3 == null ? (object)DBNull.Value : _UnitTL3),
				new SqlParameter("@AllowResizeH",_AllowResizeH),
				new SqlParameter("@ShowGroupField",_ShowGroupField),
				new SqlParameter("@CustomColor",_CustomColor),
				new SqlParameter("@BGColor",_BGColor == null ? (object)DBNull.Value : _BGColor),
				new SqlParameter("@BGColorStart",_BGColorStart == null ? (object)DBNull.Value : _BGColorStart),
				new SqlParameter("@BGColorEnd",_BGColorEnd == null ? (object)DBNull.Value : _BGColorEnd)
				};
			// The parameter collection is read after the call, so the output value of @TLineID is
			// expected to be present in it once the procedure completes.
			SqlParameterCollection ht = DataReader.MSSQL_DB_Update("VS_TLines_Update", param);
			
			// The returned object takes the key from the database and every other field from the
			// arguments, so values the procedure itself changes or defaults are not reflected
			// here.
			return (new dtVS_TLines { F_TLineID=(string)ht["@TLineID"].Value,F_FormID=_FormID,F_Caption=_Caption,F_FieldGroup=_FieldGroup,F_FieldStart=_FieldStart,F_FieldEnd=_FieldEnd,F_FieldValue=_FieldValue,F_FieldValueType=_FieldValueType,F_UnitTL1=_UnitTL1,F_UnitTL2=_UnitTL2,F_UnitTL3=_UnitTL3,F_AllowResizeH=_AllowResizeH,F_ShowGroupField=_ShowGroupField,F_CustomColor=_CustomColor,F_BGColor=_BGColor,F_BGColorStart=_BGColorStart,F_BGColorEnd=_BGColorEnd});
		}

		/// <summary>
		/// Metoda publiczna uaktualniająca pojedynczy rekord w tabeli,
		/// Pole - klucz ustawiane w tej metodzie (autonumerowane) - samo się ustawi.
		/// Metoda zwraca obiekt tej klasy
		/// </summary>
		public dtVS_TLines DB_Update()
		{
			// This instance is not updated; callers must use the returned object to see the key
			// assigned on insert.
			return DB_Update(F_TLineID,F_FormID,F_Caption,F_FieldGroup,F_FieldStart,F_FieldEnd,F_FieldValue,F_FieldValueType,F_UnitTL1,F_UnitTL2,F_UnitTL3,F_AllowResizeH,F_ShowGroupField,F_CustomColor,F_BGColor,F_BGColorStart,F_BGColorEnd);
		}
		#endregion
		
		#region Remove
		/// <summary>
		/// Metoda statyczna publiczna usuwa rekord z tabeli na podstawie
		/// przekazanych parametrów
		/// </summary>
		public static void DB_Remove(string _TLineID)
		{
			// The key is passed without a null check, so a null id is sent as a parameter with no
			// value.
			SqlParameter[] param = new SqlParameter[]{
				new SqlParameter("@TLineID",_TLineID)
				};
			DataReader.MSSQL_DB_Remove("VS_TLines_Remove", param);
		}
		#endregion
		
		#region Select (GetByID, Get, Search)
		/// <summary>
		/// Metoda statyczna publiczna zwracająca obiekt tej klasy na podstawie
		/// przekazanych parametrów.
		/// </summary>
		public static dtVS_TLines DB_GetByID(string _TLineID)
		{
			SqlParameter[] param = new SqlParameter[]{
				new SqlParameter("@TLineID",_TLineID)
				};
			// The row is turned into this type through its DataRow constructor, so the result set
			// must contain every column named in the FName_ constants.
			return (dtVS_TLines)DataReader.MSSQL_DB_GetRow(typeof(dtVS_TLines), "VS_TLines_GetByID", param);
		}
		/// <summary>
		/// Metoda statyczna publiczna zwracająca wszystkie rekordy z tabeli w
		/// postaci kolekcji obiektów tej klasy.
		/// </summary>
		public static dtVS_TLines[] DB_Get()
		{
			return (dtVS_TLines[])DataReader.MSSQL_DB_Get(typeof(dtVS_TLines), "VS_TLines_Get");
		}

		/// <summary>
		/// Metoda statyczna publiczna zwracająca wszystkie rekordy z tabeli,
		/// na podstawie przekazanych parametrów, w
		/// postaci kolekcji obiektów tej klasy.
		/// </summary>
		public static dtVS_TLines[] DB_Search(string _TLineID,string _FormID,string _Caption,string _FieldGroup,string _FieldStart,string _FieldEnd,string _FieldValue,string _FieldValueType,string _UnitTL1,string _UnitTL2,string _UnitTL3,bool _AllowResizeH,bool _ShowGroupField,bool _CustomColor,string _BGColor,string _BGColorStart,string _BGColorEnd)
		{
			// Unlike the save path, nulls are not converted to DBNull here, and the three bool
			// filters are always sent, so a search cannot leave them unspecified.
			SqlParameter[] param = new SqlParameter[]{
				new SqlParameter("@TLineID",_TLineID),
				new SqlParameter("@FormID",_FormID),
				new SqlParameter("@Caption",_Caption),
				new SqlParameter("@FieldGroup",_FieldGroup),
				new SqlParameter("@FieldStart",_FieldStart),
				new SqlParameter("@FieldEnd",_FieldEnd),
				new SqlParameter("@FieldValue",_FieldValue),
				new SqlParameter("@FieldValueType",_FieldValueType),
				new SqlParameter("@UnitTL1",_UnitTL1),
				new SqlParameter("@UnitTL2",_UnitTL2),
				new SqlParameter("@UnitTL3",_UnitTL3),
				new SqlParameter("@AllowResizeH",_AllowResizeH),
				new SqlParameter("@ShowGroupField",_ShowGroupField),
				new SqlParameter("@CustomColor",_CustomColor),
				new SqlParameter("@BGColor",_BGColor),
				new SqlParameter("@BGColorStart",_BGColorStart),
				new SqlParameter("@BGColorEnd",_BGColorEnd)
};
			// Each result row is mapped through the DataRow constructor, the same as for the
			// single-row read.
			return (dtVS_TLines[])DataReader.MSSQL_DB_Get(typeof(dtVS_TLines), "VS_TLines_Search", param);
		}
		#endregion
	
	}
	#endregion

}///END_NAMESPACE
