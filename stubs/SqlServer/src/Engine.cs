// The database of the stand-in: one SQLite connection, the catalog of tables (with their declared
// SQL Server types) and stored procedures, the T-SQL functions SQLite lacks, and CREATE/DROP.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Microsoft.Data.Sqlite;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn
{
    class Column { public string Name; public SqlType Type; public bool Identity; }
    class Table { public string Name; public List<Column> Cols = new List<Column>(); public bool HasIdentity => Cols.Any(c => c.Identity); }

    class Engine
    {
        public readonly SqliteConnection Conn;
        public readonly Dictionary<string, Table> Tables = new Dictionary<string, Table>();
        public readonly Dictionary<string, ProcedureStatementBody> Procs = new Dictionary<string, ProcedureStatementBody>();
        readonly List<SqlType> types = new List<SqlType>();
        readonly object gate = new object();
        Session owner;   // the session whose transaction is open: the others wait for its end

        public Engine(string file)
        {
            Conn = new SqliteConnection(file == null ? "Data Source=standin;Mode=Memory;Cache=Shared" : "Data Source=" + file);
            Conn.Open();
            Functions();
            Run("CREATE TABLE IF NOT EXISTS __standin_ddl (seq INTEGER PRIMARY KEY, name TEXT, sql TEXT)");
            // A file kept from an earlier run: its tables and procedures come back into the catalog.
            using var cmd = Conn.CreateCommand();
            cmd.CommandText = "SELECT sql FROM __standin_ddl ORDER BY seq";
            var ddl = new List<string>();
            using (var r = cmd.ExecuteReader()) while (r.Read()) ddl.Add(r.GetString(0));
            foreach (var text in ddl)
                foreach (var st in Parse(text).Batches.SelectMany(b => b.Statements))
                    if (st is CreateTableStatement ct) Register(ct);
                    else if (st is ProcedureStatementBody pb) Procs[Name(pb.ProcedureReference.Name)] = pb;
        }

        public static string Name(SchemaObjectName n) => n.BaseIdentifier.Value.ToLowerInvariant();

        public static TSqlScript Parse(string sql)
        {
            var script = (TSqlScript)new TSql160Parser(true).Parse(new System.IO.StringReader(sql), out var errors);
            if (errors.Count > 0)
                throw new TsqlException(102, $"Incorrect syntax near line {errors[0].Line}: {errors[0].Message}", 15);
            return script;
        }

        public void Run(string sql)
        {
            using var cmd = Conn.CreateCommand();
            cmd.CommandText = sql;
            cmd.ExecuteNonQuery();
        }

        public int TypeIndex(SqlType t) { lock (types) { types.Add(t); return types.Count - 1; } }

        /// <summary>Runs one request of a session; while another session has a transaction open, waits for its end.</summary>
        public void Serve(Session s, Action work)
        {
            lock (gate)
            {
                var until = DateTime.UtcNow.AddSeconds(30);
                while (owner != null && owner != s)
                    if (!Monitor.Wait(gate, until - DateTime.UtcNow > TimeSpan.Zero ? until - DateTime.UtcNow : TimeSpan.Zero))
                        throw new TsqlException(1222, "Lock request time out period exceeded.");
                try { work(); }
                finally
                {
                    owner = s.TranCount > 0 ? s : null;
                    Monitor.PulseAll(gate);
                }
            }
        }

        // ---------------- T-SQL functions ----------------
        static object N(object v) => v is DBNull ? null : v;

        /// <summary>The T-SQL error that a function raised inside SQLite (SQLite only passes its text on).</summary>
        [ThreadStatic] public static TsqlException UdfError;
        static T G<T>(Func<T> f) { try { return f(); } catch (TsqlException e) { UdfError = e; throw; } }

        void Functions()
        {
            Conn.CreateFunction("getdate", () => SqlType.FormatDate(SqlType.Round300(DateTime.Now)), false);
            Conn.CreateFunction("getutcdate", () => SqlType.FormatDate(SqlType.Round300(DateTime.UtcNow)), false);
            Conn.CreateFunction("newid", () => Guid.NewGuid().ToString("D").ToUpperInvariant(), false);
            Conn.CreateFunction("upper", (object s) => N(s) is string str ? str.ToUpperInvariant() : N(s), true);
            Conn.CreateFunction("lower", (object s) => N(s) is string str ? str.ToLowerInvariant() : N(s), true);
            Conn.CreateFunction("tsql_add", (object a, object b) => G(() => Add(N(a), N(b))), true);
            Conn.CreateFunction("tsql_div", (object a, object b) => G(() => Div(N(a), N(b))), true);
            Conn.CreateFunction("tsql_cast", (object v, long t, object style, long fromDate) => G(() => Cast(N(v), types[(int)t], N(style), fromDate != 0)), true);
            Conn.CreateFunction("right", (object s, object n) => N(s) is string str && N(n) != null ? str.Substring(Math.Max(0, str.Length - (int)Math.Max(0, Convert.ToInt64(n)))) : null, true);
            Conn.CreateFunction("replicate", (object s, object n) => N(s) is string str && N(n) != null ? string.Concat(Enumerable.Repeat(str, (int)Math.Max(0, Convert.ToInt64(n)))) : null, true);
            Conn.CreateFunction("space", (object n) => N(n) != null ? new string(' ', (int)Convert.ToInt64(n)) : null, true);
            Conn.CreateFunction("charindex", (object[] a) =>
            {
                if (N(a[0]) == null || N(a[1]) == null) return (object)null;
                int start = a.Length > 2 && N(a[2]) != null ? Math.Max(1, (int)Convert.ToInt64(a[2])) : 1;
                string s = Convert.ToString(a[1], CultureInfo.InvariantCulture);
                return start > s.Length ? 0L : (long)(s.IndexOf(Convert.ToString(a[0], CultureInfo.InvariantCulture), start - 1, StringComparison.OrdinalIgnoreCase) + 1);
            }, true);
            Conn.CreateFunction("year", (object d) => G(() => N(d) == null ? null : (object)(long)Date(d).Year), true);
            Conn.CreateFunction("month", (object d) => G(() => N(d) == null ? null : (object)(long)Date(d).Month), true);
            Conn.CreateFunction("day", (object d) => G(() => N(d) == null ? null : (object)(long)Date(d).Day), true);
            Conn.CreateFunction("dateadd", (string part, object n, object d) => G(() => N(n) == null || N(d) == null ? null : SqlType.FormatDate(DateAdd(part, Convert.ToDouble(n), Date(d)))), true);
            Conn.CreateFunction("datediff", (string part, object a, object b) => G(() => N(a) == null || N(b) == null ? null : (object)DateDiff(part, Date(a), Date(b))), true);
            Conn.CreateFunction("datepart", (string part, object d) => G(() => N(d) == null ? null : (object)DatePart(part, Date(d))), true);
            Conn.CreateFunction("object_id", (object[] a) =>
            {
                string n = Convert.ToString(N(a[0]))?.Split('.').Last().Trim('[', ']').ToLowerInvariant();
                return n != null && (Tables.ContainsKey(n) || Procs.ContainsKey(n)) ? (object)(long)(n.GetHashCode() & 0x3fffffff) : null;
            }, false);
        }

        static DateTime Date(object v) => v is string s ? SqlType.ParseDate(s) : new DateTime(1900, 1, 1).AddDays(Convert.ToDouble(v));

        static object Add(object a, object b)
        {
            if (a == null || b == null) return null;
            if (a is string sa && b is string sb) return sa + sb;
            if (a is byte[] ba && b is byte[] bb) return ba.Concat(bb).ToArray();
            a = Num(a); b = Num(b);
            if (a is long la && b is long lb) return la + lb;
            return Convert.ToDouble(a) + Convert.ToDouble(b);
        }

        static object Div(object a, object b)
        {
            if (a == null || b == null) return null;
            a = Num(a); b = Num(b);
            if (Convert.ToDouble(b) == 0) throw new TsqlException(8134, "Divide by zero error encountered.");
            if (a is long la && b is long lb) return la / lb;
            return Convert.ToDouble(a) / Convert.ToDouble(b);
        }

        static object Num(object v)
        {
            if (v is long || v is double) return v;
            string s = Convert.ToString(v, CultureInfo.InvariantCulture).Trim();
            if (long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out var l)) return l;
            if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var d)) return d;
            throw new TsqlException(245, $"Conversion failed when converting the nvarchar value '{s}' to data type int.");
        }

        static readonly Dictionary<long, string> DateStyles = new Dictionary<long, string>
        {
            [23] = "yyyy-MM-dd", [120] = "yyyy-MM-dd HH:mm:ss", [20] = "yyyy-MM-dd HH:mm:ss", [121] = "yyyy-MM-dd HH:mm:ss.fff", [21] = "yyyy-MM-dd HH:mm:ss.fff",
            [126] = "yyyy-MM-ddTHH:mm:ss.fff", [112] = "yyyyMMdd", [104] = "dd.MM.yyyy", [103] = "dd/MM/yyyy", [108] = "HH:mm:ss", [111] = "yyyy/MM/dd",
            [102] = "yyyy.MM.dd", [105] = "dd-MM-yyyy", [101] = "MM/dd/yyyy", [0] = "MMM d yyyy h:mmtt", [100] = "MMM d yyyy h:mmtt",
        };

        static object Cast(object v, SqlType t, object style, bool fromDate)
        {
            if (v == null) return null;
            long st = style == null ? 0 : Convert.ToInt64(style);
            if (t.IsString && fromDate && v is string ds)
                return t.Coerce(SqlType.ParseDate(ds).ToString(DateStyles.TryGetValue(st, out var f) ? f : DateStyles[0], CultureInfo.InvariantCulture));
            if (t.IsDate && v is string s && st != 0 && DateStyles.TryGetValue(st, out var pf)
                && DateTime.TryParseExact(s.Trim(), pf, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d))
                return t.Coerce(d);
            return t.Coerce(v);
        }

        static string Part(string p) => p switch
        {
            "yy" or "yyyy" => "year", "qq" or "q" => "quarter", "mm" or "m" => "month", "dy" or "y" => "dayofyear", "dd" or "d" => "day",
            "wk" or "ww" => "week", "dw" or "w" => "weekday", "hh" => "hour", "mi" or "n" => "minute", "ss" or "s" => "second", "ms" => "millisecond", _ => p
        };

        static DateTime DateAdd(string part, double n, DateTime d)
        {
            int i = (int)n;
            return Part(part) switch
            {
                "year" => d.AddYears(i), "quarter" => d.AddMonths(3 * i), "month" => d.AddMonths(i), "dayofyear" or "day" or "weekday" => d.AddDays(i),
                "week" => d.AddDays(7 * i), "hour" => d.AddHours(i), "minute" => d.AddMinutes(i), "second" => d.AddSeconds(i),
                "millisecond" => d.AddMilliseconds(i), _ => throw new TsqlException(155, $"'{part}' is not a recognized dateadd option.")
            };
        }

        static long DateDiff(string part, DateTime a, DateTime b)
        {
            DateTime T(DateTime x, long ticks) => new DateTime(x.Ticks - x.Ticks % ticks);
            return Part(part) switch
            {
                "year" => b.Year - a.Year, "quarter" => (b.Year - a.Year) * 4 + (b.Month - 1) / 3 - (a.Month - 1) / 3,
                "month" => (b.Year - a.Year) * 12 + b.Month - a.Month, "dayofyear" or "day" or "weekday" => (long)(b.Date - a.Date).TotalDays,
                "week" => (long)((b.Date.AddDays(-(int)b.DayOfWeek) - a.Date.AddDays(-(int)a.DayOfWeek)).TotalDays / 7),
                "hour" => (long)(T(b, TimeSpan.TicksPerHour) - T(a, TimeSpan.TicksPerHour)).TotalHours,
                "minute" => (long)(T(b, TimeSpan.TicksPerMinute) - T(a, TimeSpan.TicksPerMinute)).TotalMinutes,
                "second" => (long)(T(b, TimeSpan.TicksPerSecond) - T(a, TimeSpan.TicksPerSecond)).TotalSeconds,
                "millisecond" => (long)(T(b, TimeSpan.TicksPerMillisecond) - T(a, TimeSpan.TicksPerMillisecond)).TotalMilliseconds,
                _ => throw new TsqlException(155, $"'{part}' is not a recognized datediff option.")
            };
        }

        static long DatePart(string part, DateTime d) => Part(part) switch
        {
            "year" => d.Year, "quarter" => (d.Month - 1) / 3 + 1, "month" => d.Month, "dayofyear" => d.DayOfYear, "day" => d.Day,
            "week" => CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(d, CalendarWeekRule.FirstDay, DayOfWeek.Sunday),
            "weekday" => (int)d.DayOfWeek + 1, "hour" => d.Hour, "minute" => d.Minute, "second" => d.Second, "millisecond" => d.Millisecond,
            _ => throw new TsqlException(155, $"'{part}' is not a recognized datepart option.")
        };

        // ---------------- DDL ----------------
        void Log(string name, string sql)
        {
            using var cmd = Conn.CreateCommand();
            cmd.CommandText = "INSERT INTO __standin_ddl (name, sql) VALUES ($n, $s)";
            cmd.Parameters.AddWithValue("$n", name);
            cmd.Parameters.AddWithValue("$s", sql);
            cmd.ExecuteNonQuery();
        }

        void Unlog(string name)
        {
            using var cmd = Conn.CreateCommand();
            cmd.CommandText = "DELETE FROM __standin_ddl WHERE name = $n";
            cmd.Parameters.AddWithValue("$n", name);
            cmd.ExecuteNonQuery();
        }

        static TsqlException Exists(string name) => new TsqlException(2714, $"There is already an object named '{name}' in the database.");

        Table Register(CreateTableStatement ct)
        {
            var t = new Table { Name = ct.SchemaObjectName.BaseIdentifier.Value };
            foreach (var c in ct.Definition.ColumnDefinitions)
            {
                if (c.ComputedColumnExpression != null) throw new NotSupportedException("computed column " + c.ColumnIdentifier.Value);
                t.Cols.Add(new Column { Name = c.ColumnIdentifier.Value, Type = SqlType.From(c.DataType), Identity = c.IdentityOptions != null });
            }
            Tables[t.Name.ToLowerInvariant()] = t;
            return t;
        }

        public void CreateTable(CreateTableStatement ct)
        {
            string name = ct.SchemaObjectName.BaseIdentifier.Value;
            if (Tables.ContainsKey(name.ToLowerInvariant())) throw Exists(name);
            var tr = new Translator(this);
            var pk = new List<string>(); var parts = new List<string>(); var extra = new List<string>();
            foreach (var tc in ct.Definition.TableConstraints.OfType<UniqueConstraintDefinition>())
            {
                var cols = tc.Columns.Select(c => c.Column.MultiPartIdentifier.Identifiers.Last().Value).ToList();
                if (tc.IsPrimaryKey) pk.AddRange(cols); else extra.Add("UNIQUE (" + string.Join(", ", cols.Select(Translator.Q)) + ")");
            }
            foreach (var c in ct.Definition.ColumnDefinitions)
                foreach (var u in c.Constraints.OfType<UniqueConstraintDefinition>())
                    if (u.IsPrimaryKey) pk.Add(c.ColumnIdentifier.Value);
            var defaults = ct.Definition.TableConstraints.OfType<DefaultConstraintDefinition>().ToDictionary(d => d.Column.Value.ToLowerInvariant(), d => d.Expression);
            string identityTrigger = null;
            foreach (var c in ct.Definition.ColumnDefinitions)
            {
                var type = SqlType.From(c.DataType);
                string col = c.ColumnIdentifier.Value;
                bool notNull = c.Constraints.OfType<NullableConstraintDefinition>().Any(n => !n.Nullable) || pk.Contains(col);
                string def = Translator.Q(col) + " ";
                if (c.IdentityOptions != null && pk.Count == 1 && pk[0] == col && type.IsInteger)
                {
                    def += "INTEGER PRIMARY KEY AUTOINCREMENT";
                    pk.Clear();
                }
                else if (c.IdentityOptions != null)
                {
                    // an identity column that is not the key: it takes the row's rowid, which only grows
                    def += type.SqliteDeclType;
                    notNull = false;
                    identityTrigger = $"CREATE TRIGGER {Translator.Q(name + "_identity")} AFTER INSERT ON {Translator.Q(name)} WHEN NEW.{Translator.Q(col)} IS NULL "
                        + $"BEGIN UPDATE {Translator.Q(name)} SET {Translator.Q(col)} = NEW.rowid WHERE rowid = NEW.rowid; END";
                }
                else def += type.SqliteDeclType;
                if (notNull) def += " NOT NULL";
                if (c.Constraints.OfType<UniqueConstraintDefinition>().Any(u => !u.IsPrimaryKey)) def += " UNIQUE";
                var dflt = c.DefaultConstraint?.Expression ?? (defaults.TryGetValue(col.ToLowerInvariant(), out var d) ? d : null);
                if (dflt != null) def += " DEFAULT (" + tr.Expr(dflt) + ")";
                if (type.IsString || type.Name == "uniqueidentifier") def += " COLLATE NOCASE";
                parts.Add(def);
            }
            if (pk.Count > 0) parts.Add("PRIMARY KEY (" + string.Join(", ", pk.Select(Translator.Q)) + ")");
            parts.AddRange(extra);
            bool temp = name.StartsWith("#");
            Run($"CREATE {(temp ? "TEMP " : "")}TABLE {Translator.Q(name)} (\n  {string.Join(",\n  ", parts)}\n)");
            if (identityTrigger != null) Run(identityTrigger);
            var seed = ct.Definition.ColumnDefinitions.FirstOrDefault(c => c.IdentityOptions?.IdentitySeed != null)?.IdentityOptions.IdentitySeed;
            if (seed != null && !temp) Run($"INSERT INTO sqlite_sequence (name, seq) VALUES ({Translator.Lit(name)}, {long.Parse(Translator.Text(seed).Trim('(', ')', ' ')) - 1})");
            Register(ct);
            if (!temp) Log(name.ToLowerInvariant(), Translator.Text(ct));
        }

        public void CreateIndex(CreateIndexStatement ci)
        {
            string table = ci.OnName.BaseIdentifier.Value;
            Run($"CREATE {(ci.Unique ? "UNIQUE " : "")}INDEX {Translator.Q(table + "_" + ci.Name.Value)} ON {Translator.Q(table)} ("
                + string.Join(", ", ci.Columns.Select(c => Translator.Q(c.Column.MultiPartIdentifier.Identifiers.Last().Value) + (c.SortOrder == SortOrder.Descending ? " DESC" : ""))) + ")");
        }

        public void CreateProc(ProcedureStatementBody p)
        {
            string name = Name(p.ProcedureReference.Name);
            if (p is CreateProcedureStatement && Procs.ContainsKey(name)) throw Exists(p.ProcedureReference.Name.BaseIdentifier.Value);
            if (p is AlterProcedureStatement && !Procs.ContainsKey(name))
                throw new TsqlException(208, $"Invalid object name '{p.ProcedureReference.Name.BaseIdentifier.Value}'.");
            Procs[name] = p;
            Unlog(name);
            Log(name, "CREATE PROCEDURE" + Translator.Text(p).Substring(Translator.Text(p).IndexOf(' ', Translator.Text(p).IndexOf("PROC", StringComparison.OrdinalIgnoreCase))));
        }

        public void Drop(DropObjectsStatement d)
        {
            foreach (var o in d.Objects)
            {
                string name = Name(o);
                bool found = d is DropTableStatement ? Tables.Remove(name) : Procs.Remove(name);
                if (!found && !d.IsIfExists)
                    throw new TsqlException(3701, $"Cannot drop the {(d is DropTableStatement ? "table" : "procedure")} '{o.BaseIdentifier.Value}', because it does not exist or you do not have permission.");
                if (found && d is DropTableStatement) Run("DROP TABLE " + Translator.Q(o.BaseIdentifier.Value));
                if (found) Unlog(name);
            }
        }
    }
}
