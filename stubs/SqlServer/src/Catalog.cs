// The catalog of the stand-in: the catalog views that the project's procedures and 004's ObjectExport
// read (INFORMATION_SCHEMA, sys.columns / sys.extended_properties and the compatibility views sysobjects,
// syscolumns, syscomments, sysconstraints, systypes), kept as SQLite tables named "<SCHEMA>.<VIEW>" or
// "<view>" and filled from the stand-in's own table definitions (the declared SQL Server types, keys and
// default constraints) whenever a table or procedure is created or dropped; and OBJECT_ID, OBJECT_NAME,
// OBJECTPROPERTY (IsUserTable, IsProcedure, IsMsShipped) and COLUMNPROPERTY ('IsIdentity') over them.
// sysobjects lists tables (U), procedures (P) and default constraints (D); sysconstraints the defaults.
// The stand-in keeps no extended properties, so sys.extended_properties stays empty; temporary tables
// (#name) have an object id but, living in tempdb, no rows in these views.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn
{
    /// <summary>
    /// Answers catalog queries from SQLite tables that fill as tables and procedures are created,
    /// and maps object names to ids in memory. Unlike SQL Server, every row here reports the schema
    /// dbo. Names are matched on their last part only, so a schema or database qualifier never
    /// picks a different object.
    /// </summary>
    class Catalog
    {
        /// <summary>Schemas whose objects are catalog views (a reference "schema.name" keeps its schema).</summary>
        public static bool IsCatalogSchema(string schema) => schema != null
            && (schema.Equals("INFORMATION_SCHEMA", StringComparison.OrdinalIgnoreCase) || schema.Equals("sys", StringComparison.OrdinalIgnoreCase));

        static readonly SqlType Name128 = new SqlType("nvarchar", 128);
        static readonly SqlType SmallInt = new SqlType("smallint"), TinyInt = new SqlType("tinyint");

        /// <summary>
        /// Each view has only the columns listed here, in this order. SQL Server's
        /// INFORMATION_SCHEMA views also carry TABLE_CATALOG and further columns, so SELECT * and
        /// column positions differ from the server's.
        /// </summary>
        static readonly (string view, (string col, SqlType type)[] cols)[] Views =
        {
            ("INFORMATION_SCHEMA.COLUMNS", new[] { ("TABLE_SCHEMA", Name128), ("TABLE_NAME", Name128), ("COLUMN_NAME", Name128), ("ORDINAL_POSITION", SqlType.Int),
                ("IS_NULLABLE", new SqlType("varchar", 3)), ("DATA_TYPE", Name128), ("CHARACTER_MAXIMUM_LENGTH", SqlType.Int),
                ("NUMERIC_PRECISION", TinyInt), ("NUMERIC_SCALE", SqlType.Int), ("COLUMN_DEFAULT", new SqlType("nvarchar", 4000)) }),
            ("INFORMATION_SCHEMA.TABLE_CONSTRAINTS", new[] { ("CONSTRAINT_SCHEMA", Name128), ("CONSTRAINT_NAME", Name128), ("TABLE_SCHEMA", Name128),
                ("TABLE_NAME", Name128), ("CONSTRAINT_TYPE", new SqlType("varchar", 11)) }),
            ("INFORMATION_SCHEMA.KEY_COLUMN_USAGE", new[] { ("CONSTRAINT_SCHEMA", Name128), ("CONSTRAINT_NAME", Name128), ("TABLE_SCHEMA", Name128),
                ("TABLE_NAME", Name128), ("COLUMN_NAME", Name128), ("ORDINAL_POSITION", SqlType.Int) }),
            ("INFORMATION_SCHEMA.CONSTRAINT_COLUMN_USAGE", new[] { ("TABLE_SCHEMA", Name128), ("TABLE_NAME", Name128), ("COLUMN_NAME", Name128),
                ("CONSTRAINT_SCHEMA", Name128), ("CONSTRAINT_NAME", Name128) }),
            ("sys.columns", new[] { ("object_id", SqlType.Int), ("name", Name128), ("column_id", SqlType.Int) }),
            ("sys.extended_properties", new[] { ("major_id", SqlType.Int), ("minor_id", SqlType.Int), ("name", Name128), ("value", new SqlType("nvarchar", 4000)) }),
            ("sysobjects", new[] { ("name", Name128), ("id", SqlType.Int), ("xtype", new SqlType("char", 2)), ("parent_obj", SqlType.Int), ("info", SmallInt) }),
            ("syscolumns", new[] { ("name", Name128), ("id", SqlType.Int), ("xtype", TinyInt), ("colid", SmallInt), ("cdefault", SqlType.Int), ("prec", SmallInt), ("scale", SqlType.Int) }),
            ("syscomments", new[] { ("id", SqlType.Int), ("text", new SqlType("nvarchar", 4000)), ("encrypted", SqlType.Bit) }),
            ("sysconstraints", new[] { ("constid", SqlType.Int), ("id", SqlType.Int), ("colid", SmallInt) }),
            ("systypes", new[] { ("name", Name128), ("xtype", TinyInt) }),
        };

        /// <summary>SQL Server's type numbers (systypes.xtype, syscolumns.xtype).</summary>
        static readonly Dictionary<string, int> TypeIds = new Dictionary<string, int>
        {
            ["image"] = 34, ["text"] = 35, ["uniqueidentifier"] = 36, ["date"] = 40, ["time"] = 41, ["datetime2"] = 42, ["datetimeoffset"] = 43,
            ["tinyint"] = 48, ["smallint"] = 52, ["int"] = 56, ["smalldatetime"] = 58, ["real"] = 59, ["money"] = 60, ["datetime"] = 61,
            ["float"] = 62, ["sql_variant"] = 98, ["ntext"] = 99, ["bit"] = 104, ["decimal"] = 106, ["numeric"] = 108, ["smallmoney"] = 122,
            ["bigint"] = 127, ["varbinary"] = 165, ["varchar"] = 167, ["binary"] = 173, ["char"] = 175, ["timestamp"] = 189, ["nvarchar"] = 231,
            ["nchar"] = 239, ["xml"] = 241,
        };

        readonly Engine eng;
        readonly Dictionary<string, int> ids = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);   // object name -> object_id
        readonly Dictionary<int, (string name, string xtype)> objects = new Dictionary<int, (string, string)>();
        readonly Dictionary<int, Table> byId = new Dictionary<int, Table>();
        int nextId = 1000;

        public Catalog(Engine eng)
        {
            this.eng = eng;
            foreach (var (view, cols) in Views)
            {
                eng.Run($"CREATE TABLE IF NOT EXISTS {Translator.Q(view)} ({string.Join(", ", cols.Select(c => Translator.Q(c.col) + " " + c.type.SqliteDeclType + (c.type.IsString ? " COLLATE NOCASE" : "")))})");
                var t = new Table { Name = view };
                foreach (var (col, type) in cols) t.Cols.Add(new Column { Name = col, Type = type });
                eng.Tables[view.ToLowerInvariant()] = t;
                Exec($"DELETE FROM {Translator.Q(view)}");   // a kept file: the rows come back as its tables and procedures are registered again
            }
            foreach (var ty in TypeIds) Exec("INSERT INTO systypes VALUES ($n, $x)", ("$n", ty.Key), ("$x", ty.Value));
            eng.Conn.CreateFunction("object_id", (string name) => ObjectId(name), false);
            eng.Conn.CreateFunction("object_name", (object id) => id == null || id is DBNull || !objects.TryGetValue(Convert.ToInt32(id), out var o) ? null : o.name, false);
            eng.Conn.CreateFunction("objectproperty", (object id, string property) => ObjectProperty(id, property), false);
            eng.Conn.CreateFunction("columnproperty", (object id, string column, string property) => ColumnProperty(id, column, property), false);
        }

        int? ObjectId(string name)
        {
            if (name == null) return null;
            // Every qualifier is dropped, so OBJECT_ID('other.T') finds the table T here. SQL
            // Server returns NULL unless schema other holds a T.
            string n = name.Split('.').Last().Trim().Trim('[', ']');   // [dbo].[T], dbo.T, T, tempdb..#T
            return ids.TryGetValue(n, out int id) ? id : (int?)null;
        }

        long? ObjectProperty(object id, string property)
        {
            if (id == null || id is DBNull || property == null || !objects.TryGetValue(Convert.ToInt32(id), out var o)) return null;
            switch (property.ToLowerInvariant())
            {
                case "isusertable": return o.xtype == "U" ? 1 : 0;
                case "isprocedure": return o.xtype == "P" ? 1 : 0;
                case "ismsshipped": return 0;
            }
            return null;
        }

        long? ColumnProperty(object id, string column, string property)
        {
            if (id == null || id is DBNull || column == null || !byId.TryGetValue(Convert.ToInt32(id), out var t)) return null;
            var c = t.Cols.FirstOrDefault(x => x.Name.Equals(column, StringComparison.OrdinalIgnoreCase));
            if (c == null) return null;
            // Only 'IsIdentity' is answered; any other property, such as AllowsNull or Precision,
            // gives null here. SQL Server returns values for those.
            if ("IsIdentity".Equals(property, StringComparison.OrdinalIgnoreCase)) return c.Identity ? 1 : 0;
            return null;
        }

        int NewObject(string name, string xtype, int parent = 0, int info = 0, bool inViews = true)
        {
            int id = nextId++;
            ids[name] = id;
            objects[id] = (name, xtype);
            if (inViews) Exec("INSERT INTO sysobjects VALUES ($n, $i, $x, $p, $f)", ("$n", name), ("$i", id), ("$x", xtype), ("$p", parent), ("$f", info));
            return id;
        }

        /// <summary>A dropped table or procedure: its rows and those of its constraints leave the views.</summary>
        public void Remove(string name)
        {
            if (!ids.TryGetValue(name, out int id)) return;
            var owned = new List<int>();
            using (var cmd = eng.Conn.CreateCommand())
            {
                cmd.CommandText = "SELECT id FROM sysobjects WHERE parent_obj = $p";
                cmd.Parameters.AddWithValue("$p", id);
                using var r = cmd.ExecuteReader();
                while (r.Read()) owned.Add(r.GetInt32(0));
            }
            foreach (var cid in owned.Append(id)) { ids.Remove(objects[cid].name); objects.Remove(cid); Exec("DELETE FROM syscomments WHERE id = $i", ("$i", cid)); }
            byId.Remove(id);
            foreach (var sql in new[] { "DELETE FROM sysobjects WHERE id = $i OR parent_obj = $i", "DELETE FROM syscolumns WHERE id = $i",
                "DELETE FROM sysconstraints WHERE id = $i", "DELETE FROM [sys.columns] WHERE object_id = $i" })
                Exec(sql, ("$i", id));
            foreach (var view in Views.Select(v => v.view).Where(v => v.StartsWith("INFORMATION_SCHEMA.")))
                Exec($"DELETE FROM {Translator.Q(view)} WHERE TABLE_NAME = $t", ("$t", name));
        }

        /// <summary>A created procedure: an object (xtype P) whose text is in syscomments, in rows of 4000 characters (in order).</summary>
        public void AddProc(string name, string text)
        {
            Remove(name);
            int id = NewObject(name, "P");
            for (int i = 0; i * 4000 < text.Length; i++)
                Exec("INSERT INTO syscomments VALUES ($i, $t, 0)", ("$i", id), ("$t", text.Substring(i * 4000, Math.Min(4000, text.Length - i * 4000))));
        }

        /// <summary>SQL Server keeps a default's text in parentheses, a number in two: DEFAULT 0 -> ((0)), DEFAULT '' -> ('').</summary>
        static string DefaultText(ScalarExpression e)
        {
            while (e is ParenthesisExpression p) e = p.Expression;
            string text = Translator.Text(e);
            return e is IntegerLiteral || e is NumericLiteral || e is RealLiteral || (e is UnaryExpression u && u.Expression is IntegerLiteral or NumericLiteral)
                ? "((" + text + "))" : "(" + text + ")";
        }

        /// <summary>A created table: its columns, primary key, unique and default constraints go into the views.</summary>
        public void Add(CreateTableStatement ct, Table t)
        {
            Remove(t.Name);
            bool temp = t.Name.StartsWith("#");
            int tid = NewObject(t.Name, "U", inViews: !temp);
            byId[tid] = t;
            if (temp) return;

            var keys = new List<(string name, string type, List<string> cols)>();
            foreach (var u in ct.Definition.TableConstraints.OfType<UniqueConstraintDefinition>())
                keys.Add((u.ConstraintIdentifier?.Value, u.IsPrimaryKey ? "PRIMARY KEY" : "UNIQUE", u.Columns.Select(c => c.Column.MultiPartIdentifier.Identifiers.Last().Value).ToList()));
            foreach (var c in ct.Definition.ColumnDefinitions)
                foreach (var u in c.Constraints.OfType<UniqueConstraintDefinition>())
                    keys.Add((u.ConstraintIdentifier?.Value, u.IsPrimaryKey ? "PRIMARY KEY" : "UNIQUE", new List<string> { c.ColumnIdentifier.Value }));
            var pk = keys.Where(k => k.type == "PRIMARY KEY").SelectMany(k => k.cols).ToList();
            var tableDefaults = ct.Definition.TableConstraints.OfType<DefaultConstraintDefinition>().ToList();

            for (int i = 0; i < ct.Definition.ColumnDefinitions.Count; i++)
            {
                var cd = ct.Definition.ColumnDefinitions[i];
                var ty = t.Cols[i].Type;
                string col = cd.ColumnIdentifier.Value;
                bool notNull = cd.Constraints.OfType<NullableConstraintDefinition>().Any(n => !n.Nullable) || cd.IdentityOptions != null
                    || pk.Contains(col, StringComparer.OrdinalIgnoreCase);
                object length = ty.IsString || ty.Name is "binary" or "varbinary" or "image"
                    ? (object)(ty.Name is "text" or "image" ? int.MaxValue : ty.Name == "ntext" ? int.MaxValue / 2 : ty.Length) : null;
                (int? prec, int? scale) = ty.Name switch
                {
                    "tinyint" => (3, 0), "smallint" => (5, 0), "int" => (10, 0), "bigint" => (19, 0), "float" => (53, null), "real" => (24, null),
                    "money" => (19, 4), "smallmoney" => (10, 4), "decimal" or "numeric" => (ty.Precision, ty.Scale), _ => ((int?)null, (int?)null)
                };
                string dataType = ty.Name == "rowversion" ? "timestamp" : ty.Name;
                string defName = cd.DefaultConstraint?.ConstraintIdentifier?.Value, defText = null;
                var dflt = cd.DefaultConstraint?.Expression;
                var td = tableDefaults.FirstOrDefault(d => d.Column.Value.Equals(col, StringComparison.OrdinalIgnoreCase));
                if (dflt == null && td != null) { dflt = td.Expression; defName = td.ConstraintIdentifier?.Value; }
                int defId = 0;
                if (dflt != null)
                {
                    defText = DefaultText(dflt);
                    // A default without a name gets DF__<table>__<column>. SQL Server makes up its
                    // own name with a generated hexadecimal suffix, so the names differ.
                    defId = NewObject(defName ?? $"DF__{t.Name}__{col}", "D", tid, i + 1);
                    Exec("INSERT INTO syscomments VALUES ($i, $t, 0)", ("$i", defId), ("$t", defText));
                    Exec("INSERT INTO sysconstraints VALUES ($i, $p, $c)", ("$i", defId), ("$p", tid), ("$c", i + 1));
                }
                Exec("INSERT INTO [INFORMATION_SCHEMA.COLUMNS] VALUES ('dbo', $t, $c, $o, $n, $d, $l, $p, $s, $f)",
                    ("$t", t.Name), ("$c", col), ("$o", i + 1), ("$n", notNull ? "NO" : "YES"), ("$d", dataType), ("$l", length), ("$p", prec), ("$s", scale), ("$f", defText));
                Exec("INSERT INTO syscolumns VALUES ($c, $i, $x, $o, $f, $p, $s)",
                    ("$c", col), ("$i", tid), ("$x", TypeIds.TryGetValue(dataType, out int x) ? x : null), ("$o", i + 1), ("$f", defId), ("$p", prec), ("$s", scale));
                Exec("INSERT INTO [sys.columns] VALUES ($i, $c, $o)", ("$i", tid), ("$c", col), ("$o", i + 1));
            }
            foreach (var (name, type, cols) in keys)
            {
                // Unnamed keys get PK__<table> or UQ__<table>__<columns>, without the generated
                // hexadecimal suffix that SQL Server adds to the names it makes up.
                string cname = name ?? (type == "PRIMARY KEY" ? "PK__" + t.Name : "UQ__" + t.Name + "__" + string.Join("_", cols));
                Exec("INSERT INTO [INFORMATION_SCHEMA.TABLE_CONSTRAINTS] VALUES ('dbo', $n, 'dbo', $t, $y)", ("$n", cname), ("$t", t.Name), ("$y", type));
                for (int i = 0; i < cols.Count; i++)
                {
                    Exec("INSERT INTO [INFORMATION_SCHEMA.KEY_COLUMN_USAGE] VALUES ('dbo', $n, 'dbo', $t, $c, $o)", ("$n", cname), ("$t", t.Name), ("$c", cols[i]), ("$o", i + 1));
                    Exec("INSERT INTO [INFORMATION_SCHEMA.CONSTRAINT_COLUMN_USAGE] VALUES ('dbo', $t, $c, 'dbo', $n)", ("$t", t.Name), ("$c", cols[i]), ("$n", cname));
                }
            }
        }

        /// <summary>What browse mode (SET NO_BROWSETABLE ON) reports of a table's column: part of the primary key, NOT NULL.</summary>
        public (bool key, bool notNull) ColumnInfo(string table, string column)
        {
            bool key = Scalar("SELECT COUNT(*) FROM [INFORMATION_SCHEMA.KEY_COLUMN_USAGE] k JOIN [INFORMATION_SCHEMA.TABLE_CONSTRAINTS] c ON c.CONSTRAINT_NAME = k.CONSTRAINT_NAME "
                + "AND c.TABLE_NAME = k.TABLE_NAME WHERE k.TABLE_NAME = $t AND k.COLUMN_NAME = $c AND c.CONSTRAINT_TYPE = 'PRIMARY KEY'", ("$t", table), ("$c", column)) > 0;
            bool notNull = Scalar("SELECT COUNT(*) FROM [INFORMATION_SCHEMA.COLUMNS] WHERE TABLE_NAME = $t AND COLUMN_NAME = $c AND IS_NULLABLE = 'NO'", ("$t", table), ("$c", column)) > 0;
            return (key, notNull);
        }

        long Scalar(string sql, params (string name, object value)[] ps)
        {
            using var cmd = eng.Conn.CreateCommand();
            cmd.CommandText = sql;
            foreach (var (name, value) in ps) cmd.Parameters.AddWithValue(name, value ?? DBNull.Value);
            return (long)cmd.ExecuteScalar();
        }

        void Exec(string sql, params (string name, object value)[] ps)
        {
            using var cmd = eng.Conn.CreateCommand();
            cmd.CommandText = sql;
            foreach (var (name, value) in ps) cmd.Parameters.AddWithValue(name, value ?? DBNull.Value);
            cmd.ExecuteNonQuery();
        }
    }
}
