// SqlBulkCopy as SqlClient sends it: the initial batch ("select @@trancount; SET FMTONLY ON select * from <t>
// SET FMTONLY OFF exec ..sp_tablecollations_100 N'<schema>.<t>'"), the batch "insert bulk <t> (<columns>) ..."
// (the session keeps <t>) and the BULK LOAD message (TDS packet 0x07: COLMETADATA, ROW tokens, DONE), whose
// rows go into <t> in one transaction.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;

namespace SqlServerStandIn
{
    static class BulkCopy
    {
        /// <summary>sp_tablecollations_100: one row per column of the table (colid, name, tds_collation_100, collation_name).</summary>
        public static void TableCollations(Engine eng, List<Arg> args, Response output)
        {
            string name = Convert.ToString(args.FirstOrDefault()?.Value) ?? "";
            string table = name.Substring(name.LastIndexOf('.') + 1).Trim().TrimStart('[').TrimEnd(']').Replace("]]", "]");
            if (!eng.Tables.TryGetValue(table.ToLowerInvariant(), out var t))
                throw new TsqlException(208, $"Invalid object name '{name}'.");
            var rows = t.Cols.Select((c, i) => new object[]
            {
                (long)(i + 1), c.Name, c.Type.IsString ? Response.Collation : null, c.Type.IsString ? "SQL_Latin1_General_CP1_CI_AS" : null
            }).ToList();
            output.Rows(new List<string> { "colid", "name", "tds_collation_100", "collation_name" },
                new List<SqlType> { SqlType.Int, new SqlType("nvarchar", 128), new SqlType("varbinary", 5), new SqlType("nvarchar", 128) }, rows);
            output.Done(true, 0xC1, rows.Count);
        }

        /// <summary>The BULK LOAD message: its rows are inserted into the table named by the session's last "insert bulk".</summary>
        public static void Load(Engine eng, Session s, byte[] payload, Response resp)
        {
            string table = s.BulkTable ?? throw new TsqlException(4804, "BULK LOAD without a preceding INSERT BULK.");
            s.BulkTable = null;
            var r = new WireReader(payload);
            if (r.Byte() != 0x81) throw new NotSupportedException("BULK LOAD without COLMETADATA");
            var names = new List<string>(); var typeInfos = new List<byte[]>();
            for (int n = r.UShort(), i = 0; i < n; i++)
            {
                r.Int(); r.UShort();                       // user type, flags
                byte type = payload[r.Pos];
                int len = type switch
                {
                    0x26 or 0x68 or 0x6D or 0x6E or 0x6F or 0x24 or 0x29 or 0x2A or 0x2B => 2,
                    0x6A or 0x6C => 4,
                    0xA5 or 0xAD => 3,
                    0xA7 or 0xAF or 0xE7 or 0xEF => 8,
                    0x30 or 0x32 or 0x34 or 0x38 or 0x7F or 0x3B or 0x3E or 0x3D or 0x3A or 0x3C or 0x7A or 0x28 => 1,
                    _ => throw new NotSupportedException($"BULK LOAD of TDS type 0x{type:X2}")
                };
                typeInfos.Add(r.Bytes(len));
                names.Add(r.Unicode(r.Byte()));
            }
            var rowsRead = new List<List<Arg>>();
            for (byte token; (token = r.Byte()) == 0xD1;)
            {
                var row = new List<Arg>();
                for (int i = 0; i < names.Count; i++)
                {
                    if (typeInfos[i][0] is 0x6A or 0x6C)
                    {
                        // SqlClient writes a decimal as sign + 16 bytes (TDS 7+), whatever length its COLMETADATA says.
                        byte scale = typeInfos[i][3];
                        object d = null;
                        if (r.Byte() != 0)
                        {
                            bool positive = r.Byte() == 1;
                            var mant = new BigInteger(r.Bytes(16).Concat(new byte[] { 0 }).ToArray());
                            d = (decimal)(positive ? mant : -mant) / (decimal)Math.Pow(10, scale);
                        }
                        row.Add(new Arg { Name = "@p" + i, Type = new SqlType(typeInfos[i][0] == 0x6A ? "decimal" : "numeric", 0, typeInfos[i][2], scale), Value = d });
                        continue;
                    }
                    // The value follows its column's TYPE_INFO, as a parameter's does in an RPC.
                    var one = new byte[typeInfos[i].Length + payload.Length - r.Pos];
                    typeInfos[i].CopyTo(one, 0);
                    Array.Copy(payload, r.Pos, one, typeInfos[i].Length, payload.Length - r.Pos);
                    var w = new WireReader(one);
                    var (t, v) = w.TypedValue();
                    r.Pos += w.Pos - typeInfos[i].Length;
                    row.Add(new Arg { Name = "@p" + i, Type = t, Value = v });
                }
                rowsRead.Add(row);
            }
            string sql = "INSERT INTO " + Translator.Q(table) + " (" + string.Join(", ", names.Select(Translator.Q)) + ") VALUES ("
                + string.Join(", ", names.Select((_, i) => "@p" + i)) + ")";
            var scratch = new Response();
            var ex = new Executor(eng, s, scratch);
            bool own = s.TranCount == 0;
            if (own) ex.Begin();
            try
            {
                foreach (var row in rowsRead)
                {
                    ex.ExecuteSql(sql, row);
                    if (scratch.Errors.Count > 0) throw new TsqlException(4864, "Bulk load failed: " + scratch.Errors[0]);
                }
                if (own) ex.Commit();
            }
            catch
            {
                if (own) ex.Rollback();
                throw;
            }
            resp.Done(false, 0, rowsRead.Count);
        }
    }
}
