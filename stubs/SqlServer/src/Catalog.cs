// The catalog of the stand-in: the INFORMATION_SCHEMA views that the project's procedures read, kept
// as SQLite tables named "<SCHEMA>.<VIEW>" and filled from the stand-in's own table definitions
// (the declared SQL Server types) whenever a table is created; and OBJECT_ID / COLUMNPROPERTY
// ('IsIdentity') over them.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn
{
    class Catalog
    {
        /// <summary>Schemas whose objects are catalog views (a reference "schema.name" keeps its schema).</summary>
        public static bool IsCatalogSchema(string schema) => schema != null && schema.Equals("INFORMATION_SCHEMA", StringComparison.OrdinalIgnoreCase);

        static readonly SqlType Name128 = new SqlType("nvarchar", 128);

        static readonly (string view, (string col, SqlType type)[] cols)[] Views =
        {
            ("INFORMATION_SCHEMA.COLUMNS", new[] { ("TABLE_SCHEMA", Name128), ("TABLE_NAME", Name128), ("COLUMN_NAME", Name128), ("ORDINAL_POSITION", SqlType.Int),
                ("IS_NULLABLE", new SqlType("varchar", 3)), ("DATA_TYPE", Name128), ("CHARACTER_MAXIMUM_LENGTH", SqlType.Int),
                ("NUMERIC_PRECISION", new SqlType("tinyint")), ("NUMERIC_SCALE", SqlType.Int) }),
            ("INFORMATION_SCHEMA.TABLE_CONSTRAINTS", new[] { ("CONSTRAINT_SCHEMA", Name128), ("CONSTRAINT_NAME", Name128), ("TABLE_SCHEMA", Name128),
                ("TABLE_NAME", Name128), ("CONSTRAINT_TYPE", new SqlType("varchar", 11)) }),
            ("INFORMATION_SCHEMA.KEY_COLUMN_USAGE", new[] { ("CONSTRAINT_SCHEMA", Name128), ("CONSTRAINT_NAME", Name128), ("TABLE_SCHEMA", Name128),
                ("TABLE_NAME", Name128), ("COLUMN_NAME", Name128), ("ORDINAL_POSITION", SqlType.Int) }),
        };

        readonly Engine eng;
        readonly Dictionary<string, int> ids = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);   // table -> object_id
        readonly Dictionary<int, Table> byId = new Dictionary<int, Table>();

        public Catalog(Engine eng)
        {
            this.eng = eng;
            foreach (var (view, cols) in Views)
            {
                eng.Run($"CREATE TABLE IF NOT EXISTS {Translator.Q(view)} ({string.Join(", ", cols.Select(c => Translator.Q(c.col) + " " + c.type.SqliteDeclType + (c.type.IsString ? " COLLATE NOCASE" : "")))})");
                var t = new Table { Name = view };
                foreach (var (col, type) in cols) t.Cols.Add(new Column { Name = col, Type = type });
                eng.Tables[view.ToLowerInvariant()] = t;
            }
            eng.Conn.CreateFunction("object_id", (string name) => ObjectId(name), false);
            eng.Conn.CreateFunction("columnproperty", (object id, string column, string property) => ColumnProperty(id, column, property), false);
        }

        int? ObjectId(string name)
        {
            if (name == null) return null;
            string n = name.Split('.').Last().Trim().Trim('[', ']');   // [dbo].[T], dbo.T, T
            return ids.TryGetValue(n, out int id) ? id : (int?)null;
        }

        long? ColumnProperty(object id, string column, string property)
        {
            if (id == null || id is DBNull || column == null || !byId.TryGetValue(Convert.ToInt32(id), out var t)) return null;
            var c = t.Cols.FirstOrDefault(x => x.Name.Equals(column, StringComparison.OrdinalIgnoreCase));
            if (c == null) return null;
            if ("IsIdentity".Equals(property, StringComparison.OrdinalIgnoreCase)) return c.Identity ? 1 : 0;
            return null;
        }

        /// <summary>A created table: its columns, primary key and unique constraints go into the views.</summary>
        public void Add(CreateTableStatement ct, Table t)
        {
            if (!ids.ContainsKey(t.Name)) { ids[t.Name] = 1000 + ids.Count; }
            byId[ids[t.Name]] = t;
            foreach (var (view, _) in Views) Exec($"DELETE FROM {Translator.Q(view)} WHERE TABLE_NAME = $t", ("$t", t.Name));

            var keys = new List<(string name, string type, List<string> cols)>();
            foreach (var u in ct.Definition.TableConstraints.OfType<UniqueConstraintDefinition>())
                keys.Add((u.ConstraintIdentifier?.Value, u.IsPrimaryKey ? "PRIMARY KEY" : "UNIQUE", u.Columns.Select(c => c.Column.MultiPartIdentifier.Identifiers.Last().Value).ToList()));
            foreach (var c in ct.Definition.ColumnDefinitions)
                foreach (var u in c.Constraints.OfType<UniqueConstraintDefinition>())
                    keys.Add((u.ConstraintIdentifier?.Value, u.IsPrimaryKey ? "PRIMARY KEY" : "UNIQUE", new List<string> { c.ColumnIdentifier.Value }));
            var pk = keys.Where(k => k.type == "PRIMARY KEY").SelectMany(k => k.cols).ToList();

            for (int i = 0; i < ct.Definition.ColumnDefinitions.Count; i++)
            {
                var cd = ct.Definition.ColumnDefinitions[i];
                var ty = t.Cols[i].Type;
                bool notNull = cd.Constraints.OfType<NullableConstraintDefinition>().Any(n => !n.Nullable) || cd.IdentityOptions != null
                    || pk.Contains(cd.ColumnIdentifier.Value, StringComparer.OrdinalIgnoreCase);
                object length = ty.IsString || ty.Name is "binary" or "varbinary" or "image"
                    ? (object)(ty.Name is "text" or "image" ? int.MaxValue : ty.Name == "ntext" ? int.MaxValue / 2 : ty.Length) : null;
                (int? prec, int? scale) = ty.Name switch
                {
                    "tinyint" => (3, 0), "smallint" => (5, 0), "int" => (10, 0), "bigint" => (19, 0), "float" => (53, null), "real" => (24, null),
                    "money" => (19, 4), "smallmoney" => (10, 4), "decimal" or "numeric" => (ty.Precision, ty.Scale), _ => ((int?)null, (int?)null)
                };
                Exec($"INSERT INTO {Translator.Q(Views[0].view)} VALUES ('dbo', $t, $c, $o, $n, $d, $l, $p, $s)",
                    ("$t", t.Name), ("$c", cd.ColumnIdentifier.Value), ("$o", i + 1), ("$n", notNull ? "NO" : "YES"), ("$d", ty.Name == "rowversion" ? "timestamp" : ty.Name), ("$l", length), ("$p", prec), ("$s", scale));
            }
            foreach (var (name, type, cols) in keys)
            {
                string cname = name ?? (type == "PRIMARY KEY" ? "PK__" + t.Name : "UQ__" + t.Name + "__" + string.Join("_", cols));
                Exec($"INSERT INTO {Translator.Q(Views[1].view)} VALUES ('dbo', $n, 'dbo', $t, $y)", ("$n", cname), ("$t", t.Name), ("$y", type));
                for (int i = 0; i < cols.Count; i++)
                    Exec($"INSERT INTO {Translator.Q(Views[2].view)} VALUES ('dbo', $n, 'dbo', $t, $c, $o)", ("$n", cname), ("$t", t.Name), ("$c", cols[i]), ("$o", i + 1));
            }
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
