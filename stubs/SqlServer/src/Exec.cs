// Runs T-SQL: batches, stored procedures and sp_executesql, statement by statement, with variables,
// control flow and transactions; queries and data changes go to SQLite, results to the client.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Microsoft.Data.Sqlite;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn
{
    /// <summary>
    /// Runs parsed T-SQL one statement at a time: variables, IF, TRY/CATCH, RETURN, EXEC and
    /// transactions are handled here, while queries and data changes are translated to SQLite
    /// commands that run on the engine's connection. Results, row counts, errors and transaction
    /// changes are written to the Response. Session holds the per-connection state: transaction
    /// count, identity, row count and SET flags. Scope holds the variables, return value and caught
    /// error of one batch or procedure call. Parsed scripts are cached by SQL text and translations
    /// by parse tree.
    /// </summary>
    class Var { public SqlType Type; public object Value; }

    class Session
    {
        public int TranCount; public long TranId, NextTranId = 1;
        public object Identity; public long RowCount; public bool NoCount;
        public bool FmtOnly; public string BulkTable;   // SET FMTONLY ON: SELECTs give their columns only; the table of the last INSERT BULK
        public bool Browse;                             // SET NO_BROWSETABLE ON: results name their base tables and key columns
    }

    class Scope
    {
        public readonly Dictionary<string, Var> Vars = new Dictionary<string, Var>(StringComparer.OrdinalIgnoreCase);
        public object ScopeIdentity; public int ReturnValue; public string Proc;
        public TsqlException Caught; public int CaughtLine;   // the error a CATCH block handles, and its line
    }

    /// <summary>An argument of a procedure call (RPC or EXEC).</summary>
    class Arg { public string Name; public object Value; public SqlType Type; public bool Output, Default; public object Result; }

    enum Flow { Next, Return }

    class Executor
    {
        readonly Engine eng; readonly Session s; readonly Response output;
        static readonly ConditionalWeakTable<TSqlFragment, Translated> cache = new ConditionalWeakTable<TSqlFragment, Translated>();
        static readonly Dictionary<string, TSqlScript> parsed = new Dictionary<string, TSqlScript>();
        int line;
        int tryDepth;   // TRY blocks open in this request: an error (RAISERROR too) goes to the CATCH block

        public Executor(Engine eng, Session s, Response output) { this.eng = eng; this.s = s; this.output = output; Functions(eng); }

        // ---------------- entry points ----------------
        /// <summary>A SQL batch: its errors go to the client as ERROR tokens and end the batch.</summary>
        public void Batch(string sql)
        {
            var sc = new Scope();
            // Any error ends the whole batch here and the statements after it never run. SQL
            // Server ends only the failing statement for many errors, such as a constraint
            // violation, and goes on with the next one.
            try { foreach (var b in Parse(sql).Batches) Block(b.Statements, sc, false); }
            catch (Exception e) { Error(e, sc); output.Done(false, 0, null, error: true); }
        }

        /// <summary>An RPC of a stored procedure; the output arguments get their values (Arg.Result).</summary>
        public int Rpc(string proc, List<Arg> args)
        {
            var sc = new Scope { Proc = proc };
            try { return Proc(proc, args, sc); }
            catch (Exception e) { Error(e, sc); return -6; }
        }

        /// <summary>sp_executesql: the statement runs with the arguments as its variables.</summary>
        public void ExecuteSql(string sql, List<Arg> args)
        {
            var sc = new Scope();
            foreach (var a in args)
                sc.Vars[a.Name.TrimStart('@')] = new Var { Type = a.Type, Value = a.Type.Coerce(a.Value) };
            try { foreach (var b in Parse(sql).Batches) Block(b.Statements, sc, true); }
            catch (Exception e) { Error(e, sc); }
            foreach (var a in args) if (a.Output) a.Result = sc.Vars[a.Name.TrimStart('@')].Value;
        }

        void Error(Exception e, Scope sc)
        {
            var te = Tsql(e);
            output.Error(te.Number, te.Class, te.Message, sc.Proc, line);
        }

        static TsqlException Tsql(Exception e) => e switch
        {
            TsqlException t => t,
            SqliteException q when q.Message.Contains("UNIQUE constraint") => new TsqlException(2627, "Violation of PRIMARY KEY or UNIQUE KEY constraint. " + q.Message, 14),
            SqliteException q when q.Message.Contains("NOT NULL constraint") => new TsqlException(515, "Cannot insert the value NULL into column; column does not allow nulls. " + q.Message),
            SqliteException q when q.Message.Contains("no such table") => new TsqlException(208, "Invalid object name. " + q.Message),
            SqliteException q => new TsqlException(50000, q.Message),
            NotSupportedException n => new TsqlException(50000, n.Message),
            _ => new TsqlException(50000, "SQL Server stand-in: " + e.GetType().Name + ": " + e.Message)
        };

        static TSqlScript Parse(string sql)
        {
            lock (parsed)
            {
                if (parsed.TryGetValue(sql, out var script)) return script;
                if (parsed.Count > 2000) parsed.Clear();
                return parsed[sql] = Engine.Parse(sql);
            }
        }

        // ---------------- procedures ----------------
        int Proc(string name, List<Arg> args, Scope caller)
        {
            string key = name.Split('.').Last().Trim('[', ']').ToLowerInvariant();
            if (key == "sp_tablecollations_100") { BulkCopy.TableCollations(eng, args, output); return 0; }
            if (key == "xp_msver") { MsVer(args); return 0; }
            if (!eng.Procs.TryGetValue(key, out var p)) throw new TsqlException(2812, $"Could not find stored procedure '{name}'.");
            var sc = new Scope { Proc = p.ProcedureReference.Name.BaseIdentifier.Value };
            var used = new HashSet<Arg>();
            for (int i = 0; i < p.Parameters.Count; i++)
            {
                var pp = p.Parameters[i];
                string pn = pp.VariableName.Value;
                var a = args.FirstOrDefault(x => x.Name != null && x.Name.Equals(pn, StringComparison.OrdinalIgnoreCase))
                    ?? (i < args.Count && args[i].Name == null ? args[i] : null);
                var type = SqlType.From(pp.DataType);
                object v;
                if (a != null && !a.Default) v = type.Coerce(a.Value);
                else if (pp.Value != null) v = type.Coerce(Eval(pp.Value, new Scope()));
                else throw new TsqlException(201, $"Procedure or function '{sc.Proc}' expects parameter '{pn}', which was not supplied.");
                if (a != null) used.Add(a);
                sc.Vars[pn.TrimStart('@')] = new Var { Type = type, Value = v };
            }
            var extra = args.FirstOrDefault(a => !used.Contains(a));
            if (extra != null)
                throw new TsqlException(8145, $"{extra.Name ?? "An argument"} is not a parameter for procedure {sc.Proc}.");
            Block(p.StatementList.Statements, sc, true);
            foreach (var pp in p.Parameters)
            {
                var a = args.FirstOrDefault(x => used.Contains(x) && x.Output && (x.Name == null || x.Name.Equals(pp.VariableName.Value, StringComparison.OrdinalIgnoreCase)));
                if (a == null) continue;
                a.Type = SqlType.From(pp.DataType);
                a.Result = pp.Modifier == ParameterModifier.Output ? sc.Vars[pp.VariableName.Value.TrimStart('@')].Value : a.Type.Coerce(a.Value);
            }
            return sc.ReturnValue;
        }

        // ---------------- statements ----------------
        Flow Block(IEnumerable<TSqlStatement> list, Scope sc, bool inProc)
        {
            foreach (var st in list)
            {
                var f = Exec(st, sc, inProc);
                if (f != Flow.Next) return f;
            }
            return Flow.Next;
        }

        Flow Exec(TSqlStatement st, Scope sc, bool inProc)
        {
            line = st.StartLine;
            switch (st)
            {
                case SelectStatement sel: Select(sel, sc, inProc); break;
                case InsertStatement ie when ie.InsertSpecification.InsertSource is ExecuteInsertSource src: InsertExec(ie.InsertSpecification, src, sc, inProc); break;
                case InsertStatement ins:
                    string table = (ins.InsertSpecification.Target as NamedTableReference)?.SchemaObject.BaseIdentifier.Value.ToLowerInvariant();
                    Change(InsertSql(ins), sc, inProc, 0xC3,
                        table != null && eng.Tables.TryGetValue(table, out var tt) && tt.HasIdentity);
                    break;
                case UpdateStatement up: Change(UpdateSql(up), sc, inProc, 0xC5, false); break;
                case DeleteStatement del: Change(DeleteSql(del), sc, inProc, 0xC4, false); break;
                case DeclareVariableStatement d:
                    foreach (var v in d.Declarations)
                    {
                        var type = SqlType.From(v.DataType);
                        sc.Vars[v.VariableName.Value.TrimStart('@')] = new Var { Type = type, Value = v.Value != null ? type.Coerce(Eval(v.Value, sc)) : null };
                    }
                    break;
                case SetVariableStatement set:
                    if (set.Expression == null) throw NotSup(st);
                    Assign(set.Variable, set.AssignmentKind, Eval(set.Expression, sc), sc);
                    s.RowCount = 1;
                    break;
                case IfStatement i:
                    if (True(i.Predicate, sc)) return Exec(i.ThenStatement, sc, inProc);
                    if (i.ElseStatement != null) return Exec(i.ElseStatement, sc, inProc);
                    break;
                case BeginEndBlockStatement b: return Block(b.StatementList.Statements, sc, inProc);
                case ReturnStatement r:
                    sc.ReturnValue = r.Expression != null ? (int)(long)(SqlType.Int.Coerce(Eval(r.Expression, sc)) ?? 0L) : 0;
                    return Flow.Return;
                case ExecuteStatement e: Execute(e.ExecuteSpecification, sc); break;
                case RaiseErrorStatement re: RaiseError(re, sc); break;
                case TryCatchStatement tc:
                    tryDepth++;
                    try { return Block(tc.TryStatements.Statements, sc, inProc); }
                    catch (Exception ex) when (!(ex is TsqlException te0 && te0.Class >= 20))
                    {
                        tryDepth--;
                        var prev = (sc.Caught, sc.CaughtLine);
                        sc.Caught = Tsql(ex); sc.CaughtLine = line;
                        try { return Block(tc.CatchStatements.Statements, sc, inProc); }
                        finally { (sc.Caught, sc.CaughtLine) = prev; tryDepth++; }
                    }
                    finally { tryDepth--; }
                case BeginTransactionStatement: Begin(); break;
                case CommitTransactionStatement: Commit(); break;
                case RollbackTransactionStatement: Rollback(); break;
                case PredicateSetStatement ps:
                    if ((ps.Options & SetOptions.NoCount) != 0) s.NoCount = ps.IsOn;
                    if ((ps.Options & SetOptions.FmtOnly) != 0) s.FmtOnly = ps.IsOn;
                    if ((ps.Options & SetOptions.NoBrowsetable) != 0) s.Browse = ps.IsOn;
                    break;
                // These SET options and USE are accepted but change nothing here. SQL Server
                // applies them, for example switching the database on USE or changing the
                // isolation level.
                case SetOnOffStatement: case SetCommandStatement: case SetTransactionIsolationLevelStatement: case UseStatement:
                    break;
                case InsertBulkStatement ib: s.BulkTable = ib.To.BaseIdentifier.Value; output.Done(inProc, 0, null); break;
                case CreateTableStatement ct: eng.CreateTable(ct); RowVersion(ct); break;
                case DropTableStatement dt:
                    foreach (var o in dt.Objects) if (!dt.IsIfExists || eng.Tables.ContainsKey(o.BaseIdentifier.Value.ToLowerInvariant())) eng.DropTable(o);
                    break;
                case DropProcedureStatement dp:
                    foreach (var o in dp.Objects) if (!dp.IsIfExists || eng.Procs.ContainsKey(Engine.Name(o))) eng.DropProc(o);
                    break;
                case ProcedureStatementBody pb:
                    foreach (var pp in pb.Parameters) { SqlType.From(pp.DataType); if (pp.Value != null) ExprSql(pp.Value); }
                    Check(pb.StatementList.Statements);
                    line = st.StartLine;
                    eng.CreateProc(pb);
                    break;
                default: throw NotSup(st);
            }
            return Flow.Next;
        }

        static NotSupportedException NotSup(TSqlFragment f) =>
            new NotSupportedException("Not supported by the SQL Server stand-in: " + f.GetType().Name + " '" + Translator.Text(f) + "'");

        void Assign(VariableReference v, AssignmentKind kind, object value, Scope sc)
        {
            if (!sc.Vars.TryGetValue(v.Name.TrimStart('@'), out var var)) throw Undeclared(v.Name);
            if (kind != AssignmentKind.Equals)
            {
                string op = kind switch
                {
                    AssignmentKind.AddEquals => "tsql_add($a, $b)", AssignmentKind.SubtractEquals => "$a - $b", AssignmentKind.MultiplyEquals => "$a * $b",
                    AssignmentKind.DivideEquals => "tsql_div($a, $b)", AssignmentKind.ModEquals => "$a % $b", _ => throw NotSup(v)
                };
                using var cmd = eng.Conn.CreateCommand();
                cmd.CommandText = "SELECT " + op;
                cmd.Parameters.AddWithValue("$a", var.Value ?? DBNull.Value);
                cmd.Parameters.AddWithValue("$b", value ?? DBNull.Value);
                value = Run(() => cmd.ExecuteScalar());
            }
            var.Value = var.Type.Coerce(value is DBNull ? null : value);
        }

        static TsqlException Undeclared(string name) => new TsqlException(137, $"Must declare the scalar variable \"{name}\".", 15);

        // ---------------- SQLite ----------------
        Translated Sql(TSqlFragment f, Func<Translator, string> make)
        {
            if (cache.TryGetValue(f, out var t)) return t;
            var tr = new Translator(eng);
            t = tr.Done(make(tr));
            cache.AddOrUpdate(f, t);
            return t;
        }

        Translated ExprSql(ScalarExpression e) => Sql(e, t => "SELECT " + t.Expr(e));
        Translated BoolSql(BooleanExpression b) => Sql(b, t => "SELECT CASE WHEN " + t.Bool(b) + " THEN 1 ELSE 0 END");
        Translated InsertSql(InsertStatement ins) => Sql(ins, t => t.Insert(ins.InsertSpecification));
        Translated UpdateSql(UpdateStatement up) => Sql(up, t => t.Update(up.UpdateSpecification));
        Translated DeleteSql(DeleteStatement del) => Sql(del, t => t.Delete(del.DeleteSpecification));

        Translated SelectSql(SelectStatement sel) => Sql(sel, tr =>
        {
            if (sel.Into != null) throw NotSup(sel);
            string with = "";
            if (sel.WithCtesAndXmlNamespaces != null)
                with = "WITH " + string.Join(", ", sel.WithCtesAndXmlNamespaces.CommonTableExpressions.Select(c =>
                    Translator.Q(c.ExpressionName.Value) + (c.Columns.Count > 0 ? " (" + string.Join(", ", c.Columns.Select(x => Translator.Q(x.Value))) + ")" : "")
                    + " AS (" + tr.Query(c.QueryExpression) + ")")) + " ";
            return with + tr.Query(sel.QueryExpression);
        });

        /// <summary>Translates a procedure's statements when it is created, so that what the stand-in lacks shows at once.</summary>
        void Check(IEnumerable<TSqlStatement> list)
        {
            foreach (var st in list)
            {
                line = st.StartLine;
                switch (st)
                {
                    case SelectStatement sel: SelectSql(sel); break;
                    case InsertStatement ins: InsertSql(ins); break;
                    case UpdateStatement up: UpdateSql(up); break;
                    case DeleteStatement del: DeleteSql(del); break;
                    case DeclareVariableStatement d: foreach (var v in d.Declarations) { SqlType.From(v.DataType); if (v.Value != null) ExprSql(v.Value); } break;
                    case SetVariableStatement set: if (set.Expression == null) throw NotSup(st); ExprSql(set.Expression); break;
                    case IfStatement i: BoolSql(i.Predicate); Check(new[] { i.ThenStatement }); if (i.ElseStatement != null) Check(new[] { i.ElseStatement }); break;
                    case BeginEndBlockStatement b: Check(b.StatementList.Statements); break;
                    case TryCatchStatement tc: Check(tc.TryStatements.Statements); Check(tc.CatchStatements.Statements); break;
                    case ReturnStatement r: if (r.Expression != null) ExprSql(r.Expression); break;
                    case ExecuteStatement e:
                        var pr = e.ExecuteSpecification.ExecutableEntity as ExecutableProcedureReference ?? throw NotSup(st);
                        foreach (var p in pr.Parameters) if (!(p.ParameterValue is DefaultLiteral)) ExprSql(p.ParameterValue);
                        break;
                    case RaiseErrorStatement re: foreach (var p in new[] { re.FirstParameter, re.SecondParameter, re.ThirdParameter }.Concat(re.OptionalParameters)) if (p != null) ExprSql(p); break;
                    case BeginTransactionStatement: case CommitTransactionStatement: case RollbackTransactionStatement: case SetOnOffStatement:
                    case SetCommandStatement: case SetTransactionIsolationLevelStatement: case CreateTableStatement:
                        break;
                    default: throw NotSup(st);
                }
            }
        }

        SqliteCommand Command(Translated t, Scope sc)
        {
            var cmd = eng.Conn.CreateCommand();
            cmd.CommandText = t.Sql;
            foreach (var p in t.Params) cmd.Parameters.AddWithValue(p, Bind(p, sc) ?? DBNull.Value);
            return cmd;
        }

        object Bind(string p, Scope sc)
        {
            if (p.StartsWith("@v_"))
                return sc.Vars.TryGetValue(p.Substring(3), out var v) ? v.Value : throw Undeclared("@" + p.Substring(3));
            var te = sc.Caught;
            // ERROR_STATE gives 1 for every caught error here, while SQL Server gives the state
            // the error was raised with.
            return p.Substring(3) switch
            {
                "rowcount" => s.RowCount, "identity" => s.Identity, "scope_identity" => sc.ScopeIdentity, "trancount" => (long)s.TranCount,
                "error_message" => te?.Message, "error_number" => (object)(long?)te?.Number, "error_severity" => (object)(long?)te?.Class,
                "error_state" => te == null ? null : 1L, "error_line" => te == null ? null : (long)sc.CaughtLine, "error_procedure" => te == null ? null : sc.Proc,
                _ => throw new TsqlException(137, $"Must declare the scalar variable \"@@{p.Substring(3)}\".", 15)
            };
        }

        static T Run<T>(Func<T> f)
        {
            try { return f(); }
            catch (SqliteException) when (Engine.UdfError != null) { var te = Engine.UdfError; Engine.UdfError = null; throw te; }
        }

        object Eval(ScalarExpression e, Scope sc)
        {
            switch (e)
            {
                case NullLiteral: return null;
                case IntegerLiteral i: return long.Parse(i.Value);
                case StringLiteral str: return str.Value;
                case VariableReference v: return sc.Vars.TryGetValue(v.Name.TrimStart('@'), out var var) ? var.Value : throw Undeclared(v.Name);
            }
            using var cmd = Command(ExprSql(e), sc);
            var r = Run(() => cmd.ExecuteScalar());
            return r is DBNull ? null : r;
        }

        bool True(BooleanExpression b, Scope sc)
        {
            using var cmd = Command(BoolSql(b), sc);
            return (long)Run(() => cmd.ExecuteScalar()) == 1;
        }

        void Change(Translated t, Scope sc, bool inProc, ushort curCmd, bool identity)
        {
            using var cmd = Command(t, sc);
            long n = Run(() => cmd.ExecuteNonQuery());
            s.RowCount = n;
            if (identity && n > 0)
            {
                using var id = eng.Conn.CreateCommand();
                id.CommandText = "SELECT last_insert_rowid()";
                sc.ScopeIdentity = s.Identity = id.ExecuteScalar();
            }
            output.Done(inProc, curCmd, s.NoCount ? (long?)null : n);
        }

        void Select(SelectStatement sel, Scope sc, bool inProc)
        {
            using var cmd = Command(SelectSql(sel), sc);
            var rows = new List<object[]>();
            var names = new List<string>(); var types = new List<SqlType>();
            List<(string table, string column, bool key, bool notNull)> browse = null;
            Run(() =>
            {
                using var r = cmd.ExecuteReader();
                while (r.Read())
                {
                    var row = new object[r.FieldCount];
                    r.GetValues(row);
                    for (int i = 0; i < row.Length; i++) if (row[i] is DBNull) row[i] = null;
                    rows.Add(row);
                }
                var statics = new Translator(eng, n => sc.Vars.TryGetValue(n.TrimStart('@'), out var v) ? v.Type : null).SelectTypes(sel.QueryExpression);
                System.Data.DataTable schema = null;
                for (int i = 0; i < r.FieldCount; i++)
                {
                    names.Add(r.GetName(i).StartsWith("__noname") ? "" : r.GetName(i));
                    var type = statics != null && i < statics.Count ? statics[i] : null;
                    if (type == null)
                    {
                        schema ??= r.GetSchemaTable();
                        string bt = schema.Rows[i]["BaseTableName"] as string, bc = schema.Rows[i]["BaseColumnName"] as string;
                        if (bt != null && bc != null && eng.Tables.TryGetValue(bt.ToLowerInvariant(), out var tab))
                            type = tab.Cols.FirstOrDefault(c => c.Name.Equals(bc, StringComparison.OrdinalIgnoreCase))?.Type;
                    }
                    types.Add(type ?? FromValues(rows, i));
                }
                if (s.Browse)
                {
                    schema ??= r.GetSchemaTable();
                    browse = new List<(string, string, bool, bool)>();
                    for (int i = 0; i < r.FieldCount; i++)
                    {
                        string bt = schema.Rows[i]["BaseTableName"] as string, bc = schema.Rows[i]["BaseColumnName"] as string;
                        var col = bt != null && bc != null && eng.Tables.TryGetValue(bt.ToLowerInvariant(), out var tab)
                            ? tab.Cols.FirstOrDefault(c => c.Name.Equals(bc, StringComparison.OrdinalIgnoreCase)) : null;
                        if (col == null) { browse.Add((null, null, false, false)); continue; }
                        var (key, notNull) = eng.Catalog.ColumnInfo(eng.Tables[bt.ToLowerInvariant()].Name, col.Name);
                        browse.Add((eng.Tables[bt.ToLowerInvariant()].Name, col.Name, key, notNull));
                    }
                }
                return 0;
            });
            // With FMTONLY on, the query still runs here and only its rows are dropped, and
            // INSERT, UPDATE and DELETE still change data. Under SET FMTONLY ON, SQL Server
            // executes nothing and returns metadata only.
            if (s.FmtOnly) rows.Clear();
            s.RowCount = rows.Count;
            if (sel.QueryExpression is QuerySpecification qs && qs.SelectElements.Any(e => e is SelectSetVariable))
            {
                if (rows.Count == 0) return;
                var last = rows[rows.Count - 1];
                for (int i = 0; i < qs.SelectElements.Count; i++)
                    if (qs.SelectElements[i] is SelectSetVariable sv) Assign(sv.Variable, sv.AssignmentKind, last[i], sc);
                return;
            }
            for (int i = 0; i < types.Count; i++)   // a stored string longer than its declared size still goes out whole
                if (types[i].IsString && types[i].Length > 0 && rows.Any(r => r[i] is string x && x.Length > types[i].Length)) types[i] = SqlType.NVarCharMax;
            output.Rows(names, types, rows, browse);
            output.Done(inProc, 0xC1, s.NoCount ? (long?)null : rows.Count);
        }

        /// <summary>INSERT [INTO] t [(columns)] EXEC ...: the rows of the procedure's result sets go into t.</summary>
        void InsertExec(InsertSpecification ins, ExecuteInsertSource src, Scope sc, bool inProc)
        {
            var target = ins.Target as NamedTableReference ?? throw NotSup(ins.Target);
            string table = Translator.TableName(target.SchemaObject);
            if (!eng.Tables.TryGetValue(table.ToLowerInvariant(), out var t)) throw new TsqlException(208, $"Invalid object name '{table}'.");
            var cols = ins.Columns.Count == 0 ? t.Cols.Where(c => !c.Identity).ToList() : ins.Columns.Select(c => t.Cols.FirstOrDefault(x =>
                x.Name.Equals(c.MultiPartIdentifier.Identifiers.Last().Value, StringComparison.OrdinalIgnoreCase)) ?? throw new TsqlException(207, $"Invalid column name '{c.MultiPartIdentifier.Identifiers.Last().Value}'.")).ToList();
            var capture = new Response { Captured = new List<object[]>() };
            new Executor(eng, s, capture).Execute(src.Execute, sc);
            // A procedure error is raised again here as number 50000 with the first message. SQL
            // Server keeps the error's own number.
            if (capture.Errors.Count > 0) throw new TsqlException(50000, capture.Errors[0]);
            foreach (var row in capture.Captured)
            {
                if (row.Length != cols.Count) throw new TsqlException(213, "Column name or number of supplied values does not match table definition.");
                using var cmd = eng.Conn.CreateCommand();
                cmd.CommandText = $"INSERT INTO {Translator.Q(t.Name)} ({string.Join(", ", cols.Select(c => Translator.Q(c.Name)))}) VALUES ({string.Join(", ", cols.Select((c, i) => "$p" + i))})";
                for (int i = 0; i < cols.Count; i++) cmd.Parameters.AddWithValue("$p" + i, cols[i].Type.Coerce(row[i]) ?? DBNull.Value);
                Run(() => cmd.ExecuteNonQuery());
            }
            s.RowCount = capture.Captured.Count;
            output.Done(inProc, 0xC3, s.NoCount ? (long?)null : capture.Captured.Count);
        }

        /// <summary>master.dbo.xp_msver: the server's version (as LOGINACK gives it), when no argument or ProductVersion is asked for.</summary>
        void MsVer(List<Arg> args)
        {
            // Only the ProductVersion row exists here. SQL Server's xp_msver lists many more
            // attributes, such as platform, processor count and memory, and accepts those names as
            // arguments.
            var all = new List<object[]> { new object[] { 2L, "ProductVersion", 12L << 16, "12.0.2000.0" } };
            var wanted = args.Select(a => Convert.ToString(a.Value)).ToList();
            var rows = all.Where(r => wanted.Count == 0 || wanted.Any(w => w.Equals((string)r[1], StringComparison.OrdinalIgnoreCase))).ToList();
            output.Rows(new List<string> { "Index", "Name", "Internal_Value", "Character_Value" },
                new List<SqlType> { SqlType.Int, new SqlType("nvarchar", 128), SqlType.Int, new SqlType("nvarchar", 255) }, rows);
            output.Done(true, 0xC1, rows.Count);
        }

        static SqlType FromValues(List<object[]> rows, int i)
        {
            var v = rows.Select(r => r[i]).FirstOrDefault(x => x != null);
            return v switch
            {
                long => rows.All(r => r[i] == null || (long)r[i] is >= int.MinValue and <= int.MaxValue) ? SqlType.Int : SqlType.BigInt,
                double => SqlType.Float,
                string => SqlType.NVarChar,
                byte[] => SqlType.VarBinaryMax,
                _ => SqlType.Int
            };
        }

        // ---------------- rowversion, DATEADD ----------------
        /// <summary>
        /// A rowversion (timestamp) column gets a new database-wide number on every insert and update of its
        /// row (triggers over a counter kept in SQLite); it goes to the client as binary(8).
        /// </summary>
        void RowVersion(CreateTableStatement ct)
        {
            string table = ct.SchemaObjectName.BaseIdentifier.Value;
            foreach (var c in eng.Tables[table.ToLowerInvariant()].Cols.Where(c => c.Type.Name is "timestamp" or "rowversion"))
            {
                c.Type.Length = 8;
                eng.Run("CREATE TABLE IF NOT EXISTS __standin_rowversion (v INTEGER NOT NULL)");
                eng.Run("INSERT INTO __standin_rowversion (v) SELECT 0 WHERE NOT EXISTS (SELECT 1 FROM __standin_rowversion)");
                string set = $"BEGIN UPDATE __standin_rowversion SET v = v + 1; UPDATE {Translator.Q(table)} SET {Translator.Q(c.Name)} = (SELECT v FROM __standin_rowversion) WHERE rowid = NEW.rowid; END";
                eng.Run($"CREATE TRIGGER {Translator.Q(table + "_" + c.Name + "_ins")} AFTER INSERT ON {Translator.Q(table)} {set}");
                eng.Run($"CREATE TRIGGER {Translator.Q(table + "_" + c.Name + "_upd")} AFTER UPDATE ON {Translator.Q(table)} {set}");
            }
        }

        static readonly ConditionalWeakTable<Engine, object> withFunctions = new ConditionalWeakTable<Engine, object>();

        /// <summary>The T-SQL functions the translation calls that the engine does not register itself (DATEADD).</summary>
        static void Functions(Engine eng)
        {
            lock (withFunctions)
            {
                if (withFunctions.TryGetValue(eng, out _)) return;
                withFunctions.Add(eng, new object());
            }
            eng.Conn.CreateFunction("tsql_dateadd", (string part, object n, object d) =>
            {
                if (n == null || n is DBNull || d == null || d is DBNull) return null;
                var t = d is string ds ? SqlType.ParseDate(ds) : new DateTime(1900, 1, 1).AddDays(Convert.ToDouble(d));
                int i = Convert.ToInt32(n);
                t = part switch
                {
                    "year" or "yy" or "yyyy" => t.AddYears(i), "quarter" or "qq" or "q" => t.AddMonths(3 * i), "month" or "mm" or "m" => t.AddMonths(i),
                    "day" or "dd" or "d" or "dayofyear" or "dy" or "y" or "weekday" or "dw" or "w" => t.AddDays(i), "week" or "wk" or "ww" => t.AddDays(7 * i),
                    "hour" or "hh" => t.AddHours(i), "minute" or "mi" or "n" => t.AddMinutes(i), "second" or "ss" or "s" => t.AddSeconds(i),
                    "millisecond" or "ms" => t.AddMilliseconds(i),
                    _ => throw new TsqlException(155, $"'{part}' is not a recognized dateadd option.")
                };
                return SqlType.FormatDate(t);
            }, true);
        }

        // ---------------- EXEC, RAISERROR ----------------
        void Execute(ExecuteSpecification spec, Scope sc)
        {
            var pr = spec.ExecutableEntity as ExecutableProcedureReference ?? throw NotSup(spec);
            if (pr.ProcedureReference.ProcedureReference == null) throw NotSup(spec);
            var args = pr.Parameters.Select(p => new Arg
            {
                Name = p.Variable?.Name,
                Default = p.ParameterValue is DefaultLiteral,
                Value = p.ParameterValue is DefaultLiteral ? null : Eval(p.ParameterValue, sc),
                Output = p.IsOutput
            }).ToList();
            int rc = Proc(Translator.Text(pr.ProcedureReference.ProcedureReference.Name), args, sc);
            for (int i = 0; i < args.Count; i++)
                if (args[i].Output && pr.Parameters[i].ParameterValue is VariableReference target)
                    Assign(target, AssignmentKind.Equals, args[i].Result, sc);
            if (spec.Variable != null) Assign(spec.Variable, AssignmentKind.Equals, (long)rc, sc);
        }

        void RaiseError(RaiseErrorStatement re, Scope sc)
        {
            object first = Eval(re.FirstParameter, sc);
            int severity = (int)(long)SqlType.Int.Coerce(Eval(re.SecondParameter, sc));
            var args = re.OptionalParameters.Select(p => Eval(p, sc)).ToList();
            // A numeric message id gives this fixed text here. SQL Server uses the message stored
            // for that id in sys.messages.
            string msg = first is long id ? $"Error {id} raised." : Format(Convert.ToString(first), args);
            int number = first is long n2 ? (int)n2 : 50000;
            if (severity > 10 && tryDepth > 0) throw new TsqlException(number, msg, (byte)Math.Min(severity, 25));
            output.Error(number, (byte)Math.Min(severity, 25), msg, sc.Proc, line);
        }

        static string Format(string fmt, List<object> args)
        {
            int k = 0;
            // Flags, width and precision in a placeholder are matched but ignored, so each
            // placeholder becomes the argument's plain text. SQL Server's RAISERROR pads and
            // truncates by them, and a * there takes the width from an argument.
            return System.Text.RegularExpressions.Regex.Replace(fmt, @"%(%|[-+ 0#]*(\d+|\*)?(\.\d+)?(h|l|I64)?[sdiuoxX])", m =>
            {
                if (m.Value == "%%") return "%";
                return k < args.Count ? Convert.ToString(args[k++] ?? "(null)", System.Globalization.CultureInfo.InvariantCulture) : "(null)";
            });
        }

        // ---------------- transactions ----------------
        public void Begin()
        {
            if (s.TranCount++ > 0) return;
            eng.Run("BEGIN");
            s.TranId = s.NextTranId++;
            output.EnvChange(8, BitConverter.GetBytes(s.TranId), new byte[0]);
        }

        public void Commit()
        {
            if (s.TranCount == 0) throw new TsqlException(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            if (--s.TranCount > 0) return;
            eng.Run("COMMIT");
            output.EnvChange(9, new byte[0], BitConverter.GetBytes(s.TranId));
        }

        public void Rollback()
        {
            if (s.TranCount == 0) throw new TsqlException(3903, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            eng.Run("ROLLBACK");
            s.TranCount = 0;
            output.EnvChange(10, new byte[0], BitConverter.GetBytes(s.TranId));
        }
    }
}
