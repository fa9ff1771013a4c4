// SQL Server data types of the stand-in: how values of each type are kept in SQLite (long, double,
// string, byte[]) and what .NET value the client gets for them over TDS.
using System;
using System.Globalization;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn
{
    class TsqlException : Exception
    {
        public int Number; public byte Class;
        public TsqlException(int number, string msg, byte cls = 16) : base(msg) { Number = number; Class = cls; }
    }

    class SqlType
    {
        public string Name;       // lower-case SQL Server base type name
        public int Length;        // characters or bytes; -1 = max
        public byte Precision, Scale;

        public SqlType(string name, int length = 0, byte precision = 0, byte scale = 0)
        { Name = name; Length = length; Precision = precision; Scale = scale; }

        public static readonly SqlType Int = new SqlType("int"), BigInt = new SqlType("bigint"), Bit = new SqlType("bit"),
            Float = new SqlType("float"), DateTime = new SqlType("datetime"), Guid = new SqlType("uniqueidentifier"),
            NVarChar = new SqlType("nvarchar", 4000), NVarCharMax = new SqlType("nvarchar", -1), VarBinaryMax = new SqlType("varbinary", -1),
            Money = new SqlType("money"), Decimal = new SqlType("decimal", 0, 38, 10);

        public bool IsString => Name is "char" or "varchar" or "nchar" or "nvarchar" or "text" or "ntext" or "sysname" or "xml";
        public bool IsBinary => Name is "binary" or "varbinary" or "image" or "timestamp" or "rowversion";
        public bool IsInteger => Name is "tinyint" or "smallint" or "int" or "bigint" or "bit";
        public bool IsDecimal => Name is "decimal" or "numeric" or "money" or "smallmoney";
        public bool IsNumeric => IsInteger || IsDecimal || Name is "float" or "real";
        public bool IsDate => Name is "datetime" or "smalldatetime" or "date" or "datetime2" or "datetimeoffset" or "time";

        public static SqlType From(DataTypeReference dt)
        {
            string name = dt.Name.BaseIdentifier.Value.ToLowerInvariant();
            if (name == "sysname") return new SqlType("nvarchar", 128);
            // xml is kept as nvarchar(max), so its text is never checked, unlike SQL Server, which
            // rejects a value that is not well-formed XML.
            if (name == "xml") return NVarCharMax;
            var t = new SqlType(name);
            var ps = (dt as ParameterizedDataTypeReference)?.Parameters;
            if (ps != null && ps.Count > 0)
            {
                int p0 = ps[0] is MaxLiteral ? -1 : int.Parse(ps[0].Value);
                if (name is "decimal" or "numeric") { t.Precision = (byte)p0; t.Scale = ps.Count > 1 ? byte.Parse(ps[1].Value) : (byte)0; }
                else if (name is "datetime2" or "time" or "datetimeoffset") t.Scale = (byte)p0;
                else t.Length = p0;
            }
            else if (name is "char" or "varchar" or "nchar" or "nvarchar" or "binary" or "varbinary") t.Length = 1;
            else if (name is "decimal" or "numeric") t.Precision = 18;
            if (name is "text" or "ntext" or "image") t.Length = -1;
            return t;
        }

        /// <summary>The type name SQLite is given for a column of this type (it sets the column's affinity).</summary>
        public string SqliteDeclType => IsString ? "nvarchar" : IsBinary ? "blob" : Name is "float" or "real" ? "float" : IsInteger ? "int" : Name;

        public override string ToString() => Name + (IsDecimal && Precision > 0 ? $"({Precision},{Scale})" : Length != 0 ? (Length < 0 ? "(max)" : $"({Length})") : "");

        /// <summary>A datetime holds time in 1/300 s, as SQL Server's does.</summary>
        public static System.DateTime Round300(System.DateTime d) =>
            d.Date.AddMilliseconds(Math.Round(Math.Round((d - d.Date).TotalMilliseconds * 0.3) / 0.3));

        public static string FormatDate(System.DateTime d) => d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);

        static readonly string[] DateFormats = { "yyyy-MM-dd HH:mm:ss.fff", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd", "yyyyMMdd", "yyyyMMdd HH:mm:ss",
            "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm:ss.fff", "yyyy-MM-dd HH:mm:ss.fffffff", "yyyy-MM-ddTHH:mm:ss.fffffff", "yyyy-MM-dd HH:mm:ss.ff", "yyyy-MM-dd HH:mm:ss.f" };

        public static System.DateTime ParseDate(string s)
        {
            s = s.Trim();
            if (System.DateTime.TryParseExact(s, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d)) return d;
            if (System.DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return d;
            throw new TsqlException(241, "Conversion failed when converting date and/or time from character string.");
        }

        static TsqlException ConvFail(object v, string to) =>
            new TsqlException(245, $"Conversion failed when converting the {(v is string ? "nvarchar" : v.GetType().Name)} value '{v}' to data type {to}.");

        /// <summary>Any value (SQLite storage form or a .NET value from the client) as this type's storage form.</summary>
        public object Coerce(object v)
        {
            if (v == null || v is DBNull) return null;
            if (v is bool b) v = b ? 1L : 0L;
            if (v is System.Guid g) v = g.ToString("D").ToUpperInvariant();
            if (v is System.DateTime dt) v = FormatDate(dt);
            if (v is DateTimeOffset dto) v = FormatDate(dto.DateTime);
            if (v is TimeSpan ts) v = ts.ToString();
            if (v is int or short or byte or sbyte or uint or ushort) v = Convert.ToInt64(v, CultureInfo.InvariantCulture);
            if (v is float or decimal) v = Convert.ToDouble(v, CultureInfo.InvariantCulture);
            if (IsInteger)
            {
                long r;
                if (v is long l) r = l;
                else if (v is double d) r = (long)Math.Truncate(d);
                else if (v is string s)
                {
                    s = s.Trim();
                    if (Name == "bit" && s.Equals("true", StringComparison.OrdinalIgnoreCase)) r = 1;
                    else if (Name == "bit" && s.Equals("false", StringComparison.OrdinalIgnoreCase)) r = 0;
                    else if (!long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out r)) throw ConvFail(v, Name);
                }
                else if (v is byte[] bytes) { r = 0; foreach (byte x in bytes) r = (r << 8) | x; }
                else throw ConvFail(v, Name);
                return Name == "bit" ? (r != 0 ? 1L : 0L) : r;
            }
            // decimal, numeric and money values are held as double, so digits past the 15 to 17
            // that a double keeps are lost, unlike SQL Server, which keeps them exactly up to 38
            // digits.
            if (IsNumeric)
            {
                double d;
                if (v is long l) d = l;
                else if (v is double x) d = x;
                else if (v is string s) { if (!double.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d)) throw ConvFail(v, Name); }
                else throw ConvFail(v, Name);
                if (Name is "money" or "smallmoney") d = Math.Round(d, 4);
                else if (IsDecimal) d = Math.Round(d, Scale, MidpointRounding.AwayFromZero);
                return d;
            }
            if (IsDate)
            {
                if (v is string s)
                {
                    var d = ParseDate(s);
                    if (Name == "date") return d.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                    if (Name == "datetime") d = Round300(d);
                    return FormatDate(d);
                }
                if (v is long or double) return FormatDate(new System.DateTime(1900, 1, 1).AddDays(Convert.ToDouble(v)));
                throw ConvFail(v, Name);
            }
            if (Name == "uniqueidentifier")
            {
                if (v is byte[] gb && gb.Length == 16) return new System.Guid(gb).ToString("D").ToUpperInvariant();
                if (v is string s && System.Guid.TryParse(s, out var g2)) return g2.ToString("D").ToUpperInvariant();
                throw new TsqlException(8169, "Conversion failed when converting from a character string to uniqueidentifier.");
            }
            if (IsBinary)
            {
                if (v is byte[]) return v;
                // A string always becomes UTF-16 bytes; SQL Server converts a varchar source in
                // its code page, so 'A' gives one byte there and two here.
                if (v is string s) return System.Text.Encoding.Unicode.GetBytes(s);
                if (v is long l) { var r = BitConverter.GetBytes(l); Array.Reverse(r); return r; }
                throw ConvFail(v, Name);
            }
            // strings
            string str = v switch
            {
                string s => s,
                long l => l.ToString(CultureInfo.InvariantCulture),
                double d => d.ToString(CultureInfo.InvariantCulture),
                byte[] bytes => System.Text.Encoding.Unicode.GetString(bytes),
                _ => Convert.ToString(v, CultureInfo.InvariantCulture)
            };
            // A longer string is cut to the declared length with no error, whereas SQL Server,
            // with its default settings, raises a truncation error when such a value is stored
            // into a column.
            if (Length > 0 && str.Length > Length) str = str.Substring(0, Length);
            return str;
        }

        /// <summary>The .NET value the client gets for a stored value of this type.</summary>
        public object ToClr(object v)
        {
            v = Coerce(v);
            if (v == null) return null;
            switch (Name)
            {
                case "bit": return (long)v != 0;
                // An out-of-range value wraps, e.g. 300 as tinyint gives 44, unlike SQL Server,
                // which raises an arithmetic overflow error.
                case "tinyint": return (byte)(long)v;
                case "smallint": return (short)(long)v;
                case "int": return (int)(long)v;
                case "bigint": return (long)v;
                case "float": return (double)v;
                case "real": return (float)(double)v;
                case "uniqueidentifier": return System.Guid.Parse((string)v);
            }
            if (IsDecimal) return (decimal)(double)v;
            if (IsDate) return ParseDate((string)v);
            return v;
        }
    }
}
