// Turns T-SQL expressions, queries and data changes (ScriptDom trees) into SQLite SQL.
// T-SQL variables become SQLite parameters "@v_<name>", @@globals "@g_<name>".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn
{
    class Translated
    {
        public string Sql;
        public List<string> Params = new List<string>();
    }

    class Translator
    {
        readonly Engine eng;
        readonly Func<string, SqlType> varType;          // type of a variable, known only at run time (null while translating)
        readonly List<string> parms = new List<string>();
        readonly List<List<(string alias, string table)>> scopes = new List<List<(string alias, string table)>>();

        public Translator(Engine eng, Func<string, SqlType> varType = null) { this.eng = eng; this.varType = varType; }

        public Translated Done(string sql) { var t = new Translated { Sql = sql }; t.Params.AddRange(parms.Distinct()); return t; }

        static NotSupportedException NotSup(TSqlFragment f) =>
            new NotSupportedException("Not supported by the SQL Server stand-in: " + f.GetType().Name + " '" + Text(f) + "'");

        public static string Text(TSqlFragment f)
        {
            if (f?.ScriptTokenStream == null || f.FirstTokenIndex < 0) return "";
            var sb = new StringBuilder();
            for (int i = f.FirstTokenIndex; i <= f.LastTokenIndex; i++) sb.Append(f.ScriptTokenStream[i].Text);
            return sb.ToString();
        }

        public static string Q(string name) => "[" + name.Replace("]", "]]") + "]";
        public static string Lit(string s) => "'" + s.Replace("'", "''") + "'";
        public static string TableName(SchemaObjectName n) =>
            Catalog.IsCatalogSchema(n.SchemaIdentifier?.Value) ? n.SchemaIdentifier.Value.ToUpperInvariant() + "." + n.BaseIdentifier.Value.ToUpperInvariant() : n.BaseIdentifier.Value;
        public static string VarParam(string varName) => "@v_" + varName.TrimStart('@').ToLowerInvariant();

        string Param(string p) { parms.Add(p); return p; }

        // ---------------- expressions ----------------
        public string Expr(ScalarExpression e)
        {
            switch (e)
            {
                case null: return "NULL";
                case ColumnReferenceExpression c:
                    if (c.ColumnType == ColumnType.Wildcard) return "*";
                    if (c.ColumnType == ColumnType.RowGuidCol || c.ColumnType == ColumnType.IdentityCol) throw NotSup(e);
                    var ids = c.MultiPartIdentifier.Identifiers;
                    return string.Join(".", ids.Skip(Math.Max(0, ids.Count - 2)).Select(i => Q(i.Value)));
                case IntegerLiteral i: return i.Value;
                case NumericLiteral n: return n.Value;
                case RealLiteral r: return r.Value;
                case MoneyLiteral m: return m.Value.TrimStart('$');
                case StringLiteral s: return Lit(s.Value);
                case IdentifierLiteral il: return Lit(il.Value);   // EXEC p ProductVersion: a bare word is a string
                case NullLiteral: return "NULL";
                case BinaryLiteral b: return "X'" + b.Value.Substring(2) + (b.Value.Length % 2 == 1 ? "0" : "") + "'";
                case VariableReference v: return Param(VarParam(v.Name));
                case GlobalVariableExpression g: return Param("@g_" + g.Name.TrimStart('@').ToLowerInvariant());
                case ParenthesisExpression p: return "(" + Expr(p.Expression) + ")";
                case UnaryExpression u:
                    return (u.UnaryExpressionType == UnaryExpressionType.Negative ? "-" : u.UnaryExpressionType == UnaryExpressionType.BitwiseNot ? "~" : "+") + Expr(u.Expression);
                case BinaryExpression b: return Binary(b);
                case FunctionCall f: return Function(f);
                case ParameterlessCall pc when pc.ParameterlessCallType == ParameterlessCallType.CurrentTimestamp: return "getdate()";
                case CastCall cc: return Cast(cc.Parameter, SqlType.From(cc.DataType), null);
                case TryCastCall tc: return Cast(tc.Parameter, SqlType.From(tc.DataType), null);
                case ConvertCall cv: return Cast(cv.Parameter, SqlType.From(cv.DataType), cv.Style);
                case TryConvertCall tv: return Cast(tv.Parameter, SqlType.From(tv.DataType), tv.Style);
                case CoalesceExpression co: return "coalesce(" + string.Join(", ", co.Expressions.Select(Expr)) + ")";
                case NullIfExpression ni: return "nullif(" + Expr(ni.FirstExpression) + ", " + Expr(ni.SecondExpression) + ")";
                case SearchedCaseExpression sc:
                    return "(CASE" + string.Concat(sc.WhenClauses.Select(w => " WHEN " + Bool(w.WhenExpression) + " THEN " + Expr(w.ThenExpression)))
                        + (sc.ElseExpression != null ? " ELSE " + Expr(sc.ElseExpression) : "") + " END)";
                case SimpleCaseExpression sc:
                    return "(CASE " + Expr(sc.InputExpression) + string.Concat(sc.WhenClauses.Select(w => " WHEN " + Expr(w.WhenExpression) + " THEN " + Expr(w.ThenExpression)))
                        + (sc.ElseExpression != null ? " ELSE " + Expr(sc.ElseExpression) : "") + " END)";
                // SQLite takes the first row when the subquery returns several, unlike SQL Server,
                // which raises error 512.
                case ScalarSubquery sq: return "(" + Query(sq.QueryExpression) + ")";
            }
            throw NotSup(e);
        }

        string Binary(BinaryExpression b)
        {
            string l = Expr(b.FirstExpression), r = Expr(b.SecondExpression);
            switch (b.BinaryExpressionType)
            {
                case BinaryExpressionType.Add:
                    var lt = TypeOf(b.FirstExpression); var rt = TypeOf(b.SecondExpression);
                    if (lt != null && rt != null && lt.IsNumeric && rt.IsNumeric) return "(" + l + " + " + r + ")";
                    if (lt != null && rt != null && lt.IsString && rt.IsString) return "(" + l + " || " + r + ")";
                    return "tsql_add(" + l + ", " + r + ")";
                case BinaryExpressionType.Subtract: return "(" + l + " - " + r + ")";
                case BinaryExpressionType.Multiply: return "(" + l + " * " + r + ")";
                // SQLite yields NULL when dividing by zero, and likewise for % on the next line,
                // unlike SQL Server, which raises error 8134.
                case BinaryExpressionType.Divide: return "(" + l + " / " + r + ")";
                case BinaryExpressionType.Modulo: return "(" + l + " % " + r + ")";
                case BinaryExpressionType.BitwiseAnd: return "(" + l + " & " + r + ")";
                case BinaryExpressionType.BitwiseOr: return "(" + l + " | " + r + ")";
            }
            throw NotSup(b);
        }

        string Cast(ScalarExpression arg, SqlType to, ScalarExpression style)
        {
            var from = TypeOf(arg);
            return "tsql_cast(" + Expr(arg) + ", " + eng.TypeIndex(to) + ", " + (style != null ? Expr(style) : "NULL") + ", " + (from != null && from.IsDate ? 1 : 0) + ")";
        }

        string Function(FunctionCall f)
        {
            if (f.CallTarget != null) throw NotSup(f);
            string name = f.FunctionName.Value.ToLowerInvariant();
            var a = f.Parameters;
            if (f.OverClause != null) return Over(f, name);
            if (name == "dateadd" && a.Count == 3 && (a[0] is IdentifierLiteral || a[0] is ColumnReferenceExpression))   // the date part is a keyword
                return "tsql_dateadd(" + Lit((a[0] is IdentifierLiteral il ? il.Value : ((ColumnReferenceExpression)a[0]).MultiPartIdentifier.Identifiers.Last().Value).ToLowerInvariant())
                    + ", " + Expr(a[1]) + ", " + Expr(a[2]) + ")";
            string all = string.Join(", ", a.Select(Expr));
            switch (name)
            {
                case "getdate": return "getdate()";
                case "newid": return "newid()";
                // SQLite's ifnull returns the second value as it is, while SQL Server converts it
                // to the first argument's type, so ISNULL of a NULL varchar(2) with 'abcd' gives
                // 'ab' there and 'abcd' here.
                case "isnull": return "ifnull(" + all + ")";
                case "len": return "length(rtrim(" + all + "))";
                case "scope_identity": return Param("@g_scope_identity");
                // SQLite's lower() folds only ASCII letters, so with accented letters this search
                // stays case-sensitive, unlike SQL Server under a case-insensitive collation.
                case "charindex" when a.Count == 2: return "instr(lower(" + Expr(a[1]) + "), lower(" + Expr(a[0]) + "))";   // the collation ignores case
                // the error a CATCH block handles (NULL outside one)
                case "error_message": case "error_number": case "error_severity": case "error_state": case "error_line": case "error_procedure":
                    return Param("@g_" + name);
            }
            // aggregates and the functions SQLite has under the same name (COUNT, MAX, UPPER, ...)
            return name + "(" + (f.UniqueRowFilter == UniqueRowFilter.Distinct ? "DISTINCT " : "") + all + ")";
        }

        /// <summary>A ranking or aggregate function over a window (ROW_NUMBER() OVER (ORDER BY ...), COUNT(*) OVER ()); SQLite has the same syntax.</summary>
        string Over(FunctionCall f, string name)
        {
            var o = f.OverClause;
            if (o.WindowFrameClause != null || f.UniqueRowFilter == UniqueRowFilter.Distinct) throw NotSup(f);
            var parts = new List<string>();
            if (o.Partitions != null && o.Partitions.Count > 0) parts.Add("PARTITION BY " + string.Join(", ", o.Partitions.Select(Expr)));
            if (o.OrderByClause != null) parts.Add(OrderBy(o.OrderByClause).Trim());
            return name + "(" + string.Join(", ", f.Parameters.Select(Expr)) + ") OVER (" + string.Join(" ", parts) + ")";
        }

        // ---------------- conditions ----------------
        public string Bool(BooleanExpression b)
        {
            switch (b)
            {
                case BooleanComparisonExpression c:
                    string op = c.ComparisonType switch
                    {
                        BooleanComparisonType.Equals => "=", BooleanComparisonType.GreaterThan => ">", BooleanComparisonType.LessThan => "<",
                        BooleanComparisonType.GreaterThanOrEqualTo => ">=", BooleanComparisonType.LessThanOrEqualTo => "<=",
                        BooleanComparisonType.NotEqualToBrackets => "<>", BooleanComparisonType.NotEqualToExclamation => "<>",
                        BooleanComparisonType.NotLessThan => ">=", BooleanComparisonType.NotGreaterThan => "<=", _ => throw NotSup(b)
                    };
                    // COLLATE NOCASE also folds only ASCII letters, and trailing spaces still
                    // count, so 'a' = 'a ' is false here; SQL Server pads the shorter string with
                    // spaces and finds the two equal.
                    return "(" + Expr(c.FirstExpression) + " " + op + " " + Expr(c.SecondExpression) + " COLLATE NOCASE)";
                case BooleanBinaryExpression bb:
                    return "(" + Bool(bb.FirstExpression) + (bb.BinaryExpressionType == BooleanBinaryExpressionType.And ? " AND " : " OR ") + Bool(bb.SecondExpression) + ")";
                case BooleanNotExpression n: return "(NOT " + Bool(n.Expression) + ")";
                case BooleanParenthesisExpression p: return "(" + Bool(p.Expression) + ")";
                case BooleanIsNullExpression isn: return "(" + Expr(isn.Expression) + (isn.IsNot ? " IS NOT NULL)" : " IS NULL)");
                // SQLite's LIKE has no [ ] character classes, so a pattern such as '[ab]%' matches
                // literal brackets here, unlike SQL Server.
                case LikePredicate l:
                    return "(" + Expr(l.FirstExpression) + (l.NotDefined ? " NOT LIKE " : " LIKE ") + Expr(l.SecondExpression)
                        + (l.EscapeExpression != null ? " ESCAPE " + Expr(l.EscapeExpression) : "") + ")";
                case InPredicate i:
                    return "(" + Expr(i.Expression) + " COLLATE NOCASE" + (i.NotDefined ? " NOT IN (" : " IN (")
                        + (i.Subquery != null ? Query(i.Subquery.QueryExpression) : string.Join(", ", i.Values.Select(Expr))) + "))";
                case ExistsPredicate ex: return "EXISTS (" + Query(ex.Subquery.QueryExpression) + ")";
                case BooleanTernaryExpression t:
                    return "(" + Expr(t.FirstExpression) + (t.TernaryExpressionType == BooleanTernaryExpressionType.NotBetween ? " NOT BETWEEN " : " BETWEEN ")
                        + Expr(t.SecondExpression) + " AND " + Expr(t.ThirdExpression) + ")";
            }
            throw NotSup(b);
        }

        // ---------------- queries ----------------
        public string Query(QueryExpression q)
        {
            if (q.OffsetClause != null || q.ForClause != null) throw NotSup(q);
            string order = q.OrderByClause != null ? OrderBy(q.OrderByClause) : "";
            switch (q)
            {
                case QuerySpecification qs:
                    scopes.Add(CollectTables(qs.FromClause));
                    try
                    {
                        var sb = new StringBuilder("SELECT ");
                        if (qs.UniqueRowFilter == UniqueRowFilter.Distinct) sb.Append("DISTINCT ");
                        sb.Append(string.Join(", ", qs.SelectElements.Select((el, i) => SelectElement(el, i))));
                        if (qs.FromClause != null) sb.Append(" FROM ").Append(From(qs.FromClause.TableReferences));
                        if (qs.WhereClause != null) sb.Append(" WHERE ").Append(Where(qs.WhereClause));
                        if (qs.GroupByClause != null)
                            sb.Append(" GROUP BY ").Append(string.Join(", ", qs.GroupByClause.GroupingSpecifications.Select(g =>
                                g is ExpressionGroupingSpecification eg ? Expr(eg.Expression) : throw NotSup(g))));
                        if (qs.HavingClause != null) sb.Append(" HAVING ").Append(Bool(qs.HavingClause.SearchCondition));
                        sb.Append(order);
                        if (qs.TopRowFilter != null)
                        {
                            if (qs.TopRowFilter.Percent) throw NotSup(qs.TopRowFilter);
                            // TOP ... WITH TIES is not looked at, so exactly the LIMIT count comes
                            // back, unlike SQL Server, which also returns the rows tied with the
                            // last one on the ORDER BY.
                            sb.Append(" LIMIT ").Append(Expr(qs.TopRowFilter.Expression));
                        }
                        return sb.ToString();
                    }
                    finally { scopes.RemoveAt(scopes.Count - 1); }
                case BinaryQueryExpression bq:
                    string op = bq.BinaryQueryExpressionType switch
                    {
                        BinaryQueryExpressionType.Union => bq.All ? " UNION ALL " : " UNION ",
                        BinaryQueryExpressionType.Except => " EXCEPT ", _ => " INTERSECT "
                    };
                    return Member(bq.FirstQueryExpression) + op + Member(bq.SecondQueryExpression) + order;
                case QueryParenthesisExpression qp:
                    return "SELECT * FROM (" + Query(qp.QueryExpression) + ")" + order;
            }
            throw NotSup(q);
        }

        string Member(QueryExpression q) => q is QuerySpecification qs && (qs.OrderByClause != null || qs.TopRowFilter != null)
            ? "SELECT * FROM (" + Query(q) + ")" : Query(q);

        string OrderBy(OrderByClause o) => " ORDER BY " + string.Join(", ", o.OrderByElements.Select(e =>
            Expr(e.Expression) + (e.SortOrder == SortOrder.Descending ? " DESC" : e.SortOrder == SortOrder.Ascending ? " ASC" : "")));

        public string Where(WhereClause w) => w.Cursor != null ? throw NotSup(w) : Bool(w.SearchCondition);

        string SelectElement(SelectElement el, int i)
        {
            switch (el)
            {
                case SelectScalarExpression s:
                    string name = s.ColumnName?.Value ?? (s.Expression is ColumnReferenceExpression c && c.ColumnType == ColumnType.Regular
                        ? c.MultiPartIdentifier.Identifiers.Last().Value : "__noname" + i);
                    return Expr(s.Expression) + " AS " + Q(name);
                case SelectStarExpression st:
                    return st.Qualifier != null ? Q(st.Qualifier.Identifiers.Last().Value) + ".*" : "*";
                case SelectSetVariable sv:
                    return Expr(sv.Expression);
            }
            throw NotSup(el);
        }

        public string From(IList<TableReference> refs) => string.Join(", ", refs.Select(TableRef));

        string TableRef(TableReference r)
        {
            switch (r)
            {
                case NamedTableReference n:
                    return Q(TableName(n.SchemaObject)) + (n.Alias != null ? " AS " + Q(n.Alias.Value) : "");
                case QualifiedJoin j:
                    string kind = j.QualifiedJoinType switch
                    {
                        QualifiedJoinType.Inner => " INNER JOIN ", QualifiedJoinType.LeftOuter => " LEFT JOIN ",
                        QualifiedJoinType.RightOuter => " RIGHT JOIN ", _ => " FULL JOIN "
                    };
                    return TableRef(j.FirstTableReference) + kind + TableRef(j.SecondTableReference) + " ON " + Bool(j.SearchCondition);
                case UnqualifiedJoin u when u.UnqualifiedJoinType == UnqualifiedJoinType.CrossJoin:
                    return TableRef(u.FirstTableReference) + " CROSS JOIN " + TableRef(u.SecondTableReference);
                case QueryDerivedTable d:
                    return "(" + Query(d.QueryExpression) + ") AS " + Q(d.Alias.Value);
                case JoinParenthesisTableReference jp:
                    return "(" + TableRef(jp.Join) + ")";
            }
            throw NotSup(r);
        }

        static List<(string alias, string table)> CollectTables(FromClause f)
        {
            var list = new List<(string alias, string table)>();
            void Walk(TableReference r)
            {
                switch (r)
                {
                    case NamedTableReference n: list.Add(((n.Alias?.Value ?? TableName(n.SchemaObject)).ToLowerInvariant(), TableName(n.SchemaObject).ToLowerInvariant())); break;
                    case JoinTableReference j: Walk(j.FirstTableReference); Walk(j.SecondTableReference); break;
                    case JoinParenthesisTableReference jp: Walk(jp.Join); break;
                }
            }
            if (f != null) foreach (var r in f.TableReferences) Walk(r);
            return list;
        }

        // ---------------- data changes ----------------
        public string Insert(InsertSpecification ins)
        {
            var target = ins.Target as NamedTableReference ?? throw NotSup(ins.Target);
            if (ins.OutputClause != null || ins.OutputIntoClause != null) throw NotSup(ins);
            string table = TableName(target.SchemaObject);
            var cols = ins.Columns.Select(c => c.MultiPartIdentifier.Identifiers.Last().Value).ToList();
            if (cols.Count == 0 && eng.Tables.TryGetValue(table.ToLowerInvariant(), out var t))
                cols = t.Cols.Where(c => !c.Identity).Select(c => c.Name).ToList();
            string head = "INSERT INTO " + Q(table) + (cols.Count > 0 ? " (" + string.Join(", ", cols.Select(Q)) + ")" : "");
            switch (ins.InsertSource)
            {
                case ValuesInsertSource v when v.IsDefaultValues: return "INSERT INTO " + Q(table) + " DEFAULT VALUES";
                case ValuesInsertSource v:
                    return head + " VALUES " + string.Join(", ", v.RowValues.Select(rv => "(" + string.Join(", ", rv.ColumnValues.Select(Expr)) + ")"));
                case SelectInsertSource s: return head + " " + Query(s.Select);
            }
            throw NotSup(ins.InsertSource);
        }

        public string Update(UpdateSpecification up)
        {
            var target = up.Target as NamedTableReference ?? throw NotSup(up.Target);
            if (up.OutputClause != null || up.OutputIntoClause != null || up.TopRowFilter != null) throw NotSup(up);
            string tname = TableName(target.SchemaObject);
            string head, from = "", where = up.WhereClause != null ? Where(up.WhereClause) : null;
            if (up.FromClause == null)
            {
                scopes.Add(new List<(string, string)> { (tname.ToLowerInvariant(), tname.ToLowerInvariant()) });
                head = "UPDATE " + Q(tname);
            }
            else
            {
                // UPDATE x SET ... FROM <inner joins>: x (a table or alias in FROM) becomes the target, the rest SQLite's FROM.
                scopes.Add(CollectTables(up.FromClause));
                var tables = new List<NamedTableReference>(); var conds = new List<string>(); var others = new List<TableReference>();
                void Flatten(TableReference r)
                {
                    if (r is QualifiedJoin j && j.QualifiedJoinType == QualifiedJoinType.Inner) { Flatten(j.FirstTableReference); Flatten(j.SecondTableReference); conds.Add(Bool(j.SearchCondition)); }
                    else if (r is NamedTableReference n) tables.Add(n);
                    else others.Add(r);
                }
                foreach (var r in up.FromClause.TableReferences) Flatten(r);
                var tref = tables.FirstOrDefault(n => (n.Alias?.Value ?? TableName(n.SchemaObject)).Equals(tname, StringComparison.OrdinalIgnoreCase))
                    ?? throw NotSup(up);
                head = "UPDATE " + Q(TableName(tref.SchemaObject)) + (tref.Alias != null ? " AS " + Q(tref.Alias.Value) : "");
                var rest = tables.Where(n => n != tref).Cast<TableReference>().Concat(others).Select(TableRef).ToList();
                if (rest.Count > 0) from = " FROM " + string.Join(", ", rest);
                if (where != null) conds.Add(where);
                where = conds.Count > 0 ? string.Join(" AND ", conds) : null;
            }
            try
            {
                var sets = up.SetClauses.Select(sc =>
                {
                    var a = sc as AssignmentSetClause;
                    if (a == null || a.Variable != null || a.Column == null) throw NotSup(sc);
                    string col = Q(a.Column.MultiPartIdentifier.Identifiers.Last().Value), val = Expr(a.NewValue);
                    string op = a.AssignmentKind switch
                    {
                        AssignmentKind.Equals => null, AssignmentKind.AddEquals => "+", AssignmentKind.SubtractEquals => "-",
                        AssignmentKind.MultiplyEquals => "*", AssignmentKind.DivideEquals => "/", _ => throw NotSup(sc)
                    };
                    if (op == "+") return col + " = tsql_add(" + col + ", " + val + ")";
                    return col + " = " + (op == null ? val : "(" + col + " " + op + " " + val + ")");
                }).ToList();
                return head + " SET " + string.Join(", ", sets) + from + (where != null ? " WHERE " + where : "");
            }
            finally { scopes.RemoveAt(scopes.Count - 1); }
        }

        public string Delete(DeleteSpecification del)
        {
            var target = del.Target as NamedTableReference ?? throw NotSup(del.Target);
            if (del.OutputClause != null || del.OutputIntoClause != null || del.TopRowFilter != null) throw NotSup(del);
            string tname = TableName(target.SchemaObject);
            if (del.FromClause == null)
                return "DELETE FROM " + Q(tname) + (del.WhereClause != null ? " WHERE " + Where(del.WhereClause) : "");
            // DELETE x FROM <joins> WHERE ...: the rows of x that the join finds.
            scopes.Add(CollectTables(del.FromClause));
            try
            {
                var tref = CollectTables(del.FromClause).FirstOrDefault(t => t.alias == tname.ToLowerInvariant());
                if (tref.table == null) throw NotSup(del);
                return "DELETE FROM " + Q(tref.table) + " WHERE rowid IN (SELECT " + Q(tname) + ".rowid FROM " + From(del.FromClause.TableReferences)
                    + (del.WhereClause != null ? " WHERE " + Where(del.WhereClause) : "") + ")";
            }
            finally { scopes.RemoveAt(scopes.Count - 1); }
        }

        // ---------------- static types ----------------
        /// <summary>Types of a query's result columns where they can be told from the query (null where not).</summary>
        public List<SqlType> SelectTypes(QueryExpression q)
        {
            while (q is BinaryQueryExpression bq) q = bq.FirstQueryExpression;
            while (q is QueryParenthesisExpression qp) q = qp.QueryExpression;
            if (!(q is QuerySpecification qs) || qs.SelectElements.Any(e => e is SelectStarExpression)) return null;
            scopes.Add(CollectTables(qs.FromClause));
            try { return qs.SelectElements.Select(e => e is SelectScalarExpression s ? TypeOf(s.Expression) : e is SelectSetVariable v ? TypeOf(v.Expression) : null).ToList(); }
            finally { scopes.RemoveAt(scopes.Count - 1); }
        }

        public SqlType TypeOf(ScalarExpression e)
        {
            switch (e)
            {
                // An integer literal beyond int's range is typed bigint here, whereas SQL Server
                // types it as numeric, e.g. 2147483648 as numeric(10,0).
                case IntegerLiteral i: return long.Parse(i.Value) > int.MaxValue ? SqlType.BigInt : SqlType.Int;
                case NumericLiteral n:
                    var digits = n.Value.Replace("-", ""); int dot = digits.IndexOf('.');
                    return new SqlType("numeric", 0, (byte)Math.Max(1, digits.Length - (dot >= 0 ? 1 : 0)), (byte)(dot >= 0 ? digits.Length - dot - 1 : 0));
                case RealLiteral: return SqlType.Float;
                case MoneyLiteral: return SqlType.Money;
                case StringLiteral s: return new SqlType(s.IsNational ? "nvarchar" : "varchar", Math.Max(1, s.Value.Length));
                case BinaryLiteral: return SqlType.VarBinaryMax;
                case VariableReference v: return varType?.Invoke(v.Name);
                case GlobalVariableExpression g:
                    // Every other @@ variable is typed int here, including text ones such as
                    // @@VERSION and @@SERVERNAME, which SQL Server returns as nvarchar.
                    return g.Name.Equals("@@identity", StringComparison.OrdinalIgnoreCase) ? new SqlType("numeric", 0, 38, 0) : SqlType.Int;
                case ColumnReferenceExpression c when c.ColumnType == ColumnType.Regular: return ColumnType_(c);
                case ParenthesisExpression p: return TypeOf(p.Expression);
                case UnaryExpression u: return TypeOf(u.Expression);
                case CastCall cc: return SqlType.From(cc.DataType);
                case ConvertCall cv: return SqlType.From(cv.DataType);
                case TryCastCall tc: return SqlType.From(tc.DataType);
                case TryConvertCall tv: return SqlType.From(tv.DataType);
                // Every parameterless call is typed datetime, which fits CURRENT_TIMESTAMP; SQL
                // Server returns CURRENT_USER and SESSION_USER as text.
                case ParameterlessCall: return SqlType.DateTime;
                // The type is that of the first argument with a known type, as for both CASE forms
                // below, whereas SQL Server gives COALESCE and CASE the argument type of highest
                // precedence, e.g. COALESCE(int, float) is float there and int here.
                case CoalesceExpression co: return co.Expressions.Select(TypeOf).FirstOrDefault(t => t != null);
                case NullIfExpression ni: return TypeOf(ni.FirstExpression);
                case SearchedCaseExpression sc: return sc.WhenClauses.Select(w => TypeOf(w.ThenExpression)).Append(TypeOf(sc.ElseExpression)).FirstOrDefault(t => t != null);
                case SimpleCaseExpression sc: return sc.WhenClauses.Select(w => TypeOf(w.ThenExpression)).Append(TypeOf(sc.ElseExpression)).FirstOrDefault(t => t != null);
                case ScalarSubquery sq: return SelectTypes(sq.QueryExpression)?.FirstOrDefault();
                case BinaryExpression b:
                    var l = TypeOf(b.FirstExpression); var r = TypeOf(b.SecondExpression);
                    if (l == null || r == null) return null;
                    if (b.BinaryExpressionType == BinaryExpressionType.Add && (l.IsString || r.IsString) && !(l.IsNumeric || r.IsNumeric)) return SqlType.NVarCharMax;
                    if (!l.IsNumeric || !r.IsNumeric) return l.IsDate ? l : r.IsDate ? r : null;
                    // Only the operand type with the highest precedence is returned, with its
                    // precision and scale unchanged; SQL Server derives a new precision and scale
                    // for decimal results, e.g. decimal(5,2) * decimal(5,2) is decimal(11,4) there
                    // and decimal(5,2) here.
                    foreach (var n in new[] { "float", "real", "decimal", "numeric", "money", "smallmoney", "bigint", "int", "smallint", "tinyint", "bit" })
                        if (l.Name == n) return l; else if (r.Name == n) return r;
                    return l;
                case FunctionCall f:
                    var a = f.Parameters;
                    SqlType A(int i) => i < a.Count ? TypeOf(a[i]) : null;
                    switch (f.FunctionName.Value.ToLowerInvariant())
                    {
                        case "getdate": return SqlType.DateTime;
                        case "newid": return SqlType.Guid;
                        case "isnull": return A(0) ?? A(1);
                        case "count": case "len": case "error_number": case "error_severity": case "error_state": case "error_line": return SqlType.Int;
                        case "row_number": return SqlType.BigInt;
                        case "error_message": return SqlType.NVarChar;
                        case "error_procedure": return new SqlType("nvarchar", 128);
                        case "dateadd": return A(2);
                        // SUM and AVG keep the argument type here; SQL Server widens it, e.g. SUM
                        // over tinyint or smallint gives int and SUM over decimal(p,s) gives
                        // decimal(38,s).
                        case "sum": case "min": case "max": case "avg": return A(0);
                        case "upper": case "lower": case "ltrim": case "rtrim": case "replace": var st = A(0); return st != null && st.IsString ? st : SqlType.NVarChar;
                        case "scope_identity": return new SqlType("numeric", 0, 38, 0);
                    }
                    return null;
            }
            return null;
        }

        SqlType ColumnType_(ColumnReferenceExpression c)
        {
            var ids = c.MultiPartIdentifier.Identifiers;
            string col = ids.Last().Value.ToLowerInvariant(), qual = ids.Count > 1 ? ids[ids.Count - 2].Value.ToLowerInvariant() : null;
            for (int s = scopes.Count - 1; s >= 0; s--)
                foreach (var (alias, table) in scopes[s])
                    if ((qual == null || qual == alias) && eng.Tables.TryGetValue(table, out var t))
                    {
                        var cd = t.Cols.FirstOrDefault(x => x.Name.Equals(col, StringComparison.OrdinalIgnoreCase));
                        if (cd != null) return cd.Type;
                    }
            return null;
        }
    }
}
