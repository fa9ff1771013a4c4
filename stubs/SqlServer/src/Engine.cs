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
    /// <summary>
    /// Keeps the whole database in one SQLite connection, with tables and procedures keyed by their
    /// lowercased base name. Unlike SQL Server, two schemas therefore cannot hold objects of the
    /// same name. DDL is logged so that a kept file rebuilds the same catalog.
    /// </summary>
    class Column { public string Name; public SqlType Type; public bool Identity; }
    class Table { public string Name; public List<Column> Cols = new List<Column>(); public bool HasIdentity => Cols.Any(c => c.Identity); }

    class Engine
    {
        public readonly SqliteConnection Conn;
        public readonly Dictionary<string, Table> Tables = new Dictionary<string, Table>();
        public readonly Dictionary<string, ProcedureStatementBody> Procs = new Dictionary<string, ProcedureStatementBody>();
        public readonly Catalog Catalog;
        readonly List<SqlType> types = new List<SqlType>();
        readonly object gate = new object();
        Session owner;   // the session whose transaction is open: the others wait for its end

        public Engine(string file)
        {
            Conn = new SqliteConnection(file == null ? "Data Source=standin;Mode=Memory;Cache=Shared" : "Data Source=" + file);
            Conn.Open();
            Functions();
            Catalog = new Catalog(this);
            Run("CREATE TABLE IF NOT EXISTS __standin_ddl (seq INTEGER PRIMARY KEY, name TEXT, sql TEXT)");
            // A file kept from an earlier run: its tables and procedures come back into the catalog.
            using var cmd = Conn.CreateCommand();
            cmd.CommandText = "SELECT sql FROM __standin_ddl ORDER BY seq";
            var ddl = new List<string>();
            using (var r = cmd.ExecuteReader()) while (r.Read()) ddl.Add(r.GetString(0));
            foreach (var text in ddl)
                foreach (var st in Parse(text).Batches.SelectMany(b => b.Statements))
                    if (st is CreateTableStatement ct) Register(ct);
                    else if (st is ProcedureStatementBody pb) { Procs[Name(pb.ProcedureReference.Name)] = pb; Catalog.AddProc(pb.ProcedureReference.Name.BaseIdentifier.Value, text); }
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

        public int TypeIndex(SqlType t)
        {
            lock (types)
            {
                int i = types.FindIndex(x => x.ToString() == t.ToString());
                if (i >= 0) return i;
                types.Add(t);
                return types.Count - 1;
            }
        }

        /// <summary>Runs one request of a session; while another session has a transaction open, waits for its end.</summary>
        public void Serve(Session s, Action work)
        {
            lock (gate)
            {
                // All sessions share this one gate, so an open transaction blocks every other
                // session's requests, not just those touching the same rows. The wait gives up
                // with error 1222 after 30 seconds, while SQL Server by default (LOCK_TIMEOUT -1)
                // waits without limit.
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
            Conn.CreateFunction("newid", () => Guid.NewGuid().ToString("D").ToUpperInvariant(), false);
            Conn.CreateFunction("tsql_add", (object a, object b) => G(() => Add(N(a), N(b))), true);
            Conn.CreateFunction("tsql_cast", (object v, long t, object style, long fromDate) => G(() => Cast(N(v), types[(int)t], N(style), fromDate != 0)), true);
        }

        static object Add(object a, object b)
        {
            if (a == null || b == null) return null;
            if (a is string sa && b is string sb) return sa + sb;
            if (a is byte[] ba && b is byte[] bb) return ba.Concat(bb).ToArray();
            a = Num(a); b = Num(b);
            if (a is long la && b is long lb) return la + lb;
            return Convert.ToDouble(a) + Convert.ToDouble(b);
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
                // Computed columns are rejected with NotSupportedException, while SQL Server
                // accepts them.
                if (c.ComputedColumnExpression != null) throw new NotSupportedException("computed column " + c.ColumnIdentifier.Value);
                t.Cols.Add(new Column { Name = c.ColumnIdentifier.Value, Type = SqlType.From(c.DataType), Identity = c.IdentityOptions != null });
            }
            Tables[t.Name.ToLowerInvariant()] = t;
            Catalog.Add(ct, t);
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
            Run($"CREATE TABLE {Translator.Q(name)} (\n  {string.Join(",\n  ", parts)}\n)");
            if (identityTrigger != null) Run(identityTrigger);
            // a date column keeps the day only (SQL Server drops the time of a datetime stored in it)
            foreach (var c in ct.Definition.ColumnDefinitions.Where(c => SqlType.From(c.DataType).Name == "date"))
                foreach (var (suffix, ev) in new[] { ("date_ins", "INSERT"), ("date_upd", "UPDATE OF " + Translator.Q(c.ColumnIdentifier.Value)) })
                    Run($"CREATE TRIGGER {Translator.Q(name + "_" + c.ColumnIdentifier.Value + "_" + suffix)} AFTER {ev} ON {Translator.Q(name)} BEGIN UPDATE {Translator.Q(name)} "
                        + $"SET {Translator.Q(c.ColumnIdentifier.Value)} = substr(NEW.{Translator.Q(c.ColumnIdentifier.Value)}, 1, 10) WHERE rowid = NEW.rowid; END");
            var seed = ct.Definition.ColumnDefinitions.FirstOrDefault(c => c.IdentityOptions?.IdentitySeed != null)?.IdentityOptions.IdentitySeed;
            // Only the identity seed is used and the increment is never read, so IDENTITY(1,5)
            // counts by one here, where SQL Server adds 5 each time.
            if (seed != null) Run($"INSERT INTO sqlite_sequence (name, seq) VALUES ({Translator.Lit(name)}, {long.Parse(Translator.Text(seed).Trim('(', ')', ' ')) - 1})");
            Register(ct);
            if (!name.StartsWith("#")) Log(name.ToLowerInvariant(), Translator.Text(ct));   // a temporary table does not outlive the stand-in
        }

        /// <summary>DROP TABLE: the table, its triggers and its rows in the catalog views.</summary>
        public void DropTable(SchemaObjectName n)
        {
            string name = n.BaseIdentifier.Value;
            if (!Tables.TryGetValue(name.ToLowerInvariant(), out var t) || Catalog.IsCatalogSchema(n.SchemaIdentifier?.Value))
                throw new TsqlException(3701, $"Cannot drop the table '{name}', because it does not exist or you do not have permission.", 11);
            Run($"DROP TABLE {Translator.Q(t.Name)}");
            Tables.Remove(name.ToLowerInvariant());
            Catalog.Remove(t.Name);
            Unlog(name.ToLowerInvariant());
        }

        /// <summary>DROP PROCEDURE.</summary>
        public void DropProc(SchemaObjectName n)
        {
            string name = Name(n);
            if (!Procs.TryGetValue(name, out var p))
                throw new TsqlException(3701, $"Cannot drop the procedure '{n.BaseIdentifier.Value}', because it does not exist or you do not have permission.", 11);
            Procs.Remove(name);
            Catalog.Remove(p.ProcedureReference.Name.BaseIdentifier.Value);
            Unlog(name);
        }

        public void CreateProc(ProcedureStatementBody p)
        {
            string name = Name(p.ProcedureReference.Name);
            if (p is CreateProcedureStatement && Procs.ContainsKey(name)) throw Exists(p.ProcedureReference.Name.BaseIdentifier.Value);
            if (p is AlterProcedureStatement && !Procs.ContainsKey(name))
                throw new TsqlException(208, $"Invalid object name '{p.ProcedureReference.Name.BaseIdentifier.Value}'.");
            Procs[name] = p;
            Unlog(name);
            // The stored text always begins with CREATE PROCEDURE, even for a statement written
            // CREATE PROC. SQL Server keeps the keyword as it was submitted.
            string text = "CREATE PROCEDURE" + Translator.Text(p).Substring(Translator.Text(p).IndexOf(' ', Translator.Text(p).IndexOf("PROC", StringComparison.OrdinalIgnoreCase)));
            Log(name, text);
            Catalog.AddProc(p.ProcedureReference.Name.BaseIdentifier.Value, text);
        }
    }
}
