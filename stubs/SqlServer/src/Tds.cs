// The TDS 7.4 side of the stand-in (MS-TDS): packets, PRELOGIN (no encryption), LOGIN7, SQL batches,
// RPC (stored procedures, sp_executesql), transaction manager requests and attention; results go
// back as TDS tokens.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>The tokens of one response, written as they come.</summary>
    class Response
    {
        readonly MemoryStream ms = new MemoryStream();
        readonly BinaryWriter w;
        long lastDone = -1;    // where the last DONE token's status is, to clear its MORE bit at the end
        public readonly List<string> Errors = new List<string>();
        public List<object[]> Captured;   // INSERT ... EXEC: the rows of the result sets are kept here instead of sent
        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };   // SQL_Latin1_General_CP1_CI_AS

        public Response() { w = new BinaryWriter(ms, Encoding.Unicode); }

        public bool EndsWithDone => lastDone >= 0 && lastDone + 12 == ms.Length;

        public byte[] Finish()
        {
            if (!EndsWithDone) Done(false, 0, null);
            var b = ms.ToArray();
            b[lastDone] &= 0xFE;
            return b;
        }

        void BVarchar(string s) { s ??= ""; w.Write((byte)s.Length); w.Write(Encoding.Unicode.GetBytes(s)); }
        void UsVarchar(string s) { s ??= ""; w.Write((ushort)s.Length); w.Write(Encoding.Unicode.GetBytes(s)); }

        public void Done(bool inProc, ushort curCmd, long? count, bool error = false, byte token = 0)
        {
            w.Write(token != 0 ? token : inProc ? (byte)0xFF : (byte)0xFD);
            lastDone = ms.Position;
            w.Write((ushort)(0x01 | (count != null ? 0x10 : 0) | (error ? 0x02 : 0)));
            w.Write(curCmd);
            w.Write(count ?? 0L);
        }

        public void DoneProc(bool error) => Done(true, 0xE0, null, error, 0xFE);

        public void Error(int number, byte cls, string msg, string proc, int line)
        {
            if (cls > 10) Errors.Add(msg);
            var body = new MemoryStream(); var bw = new BinaryWriter(body);
            bw.Write(number); bw.Write((byte)1); bw.Write(cls);
            bw.Write((ushort)msg.Length); bw.Write(Encoding.Unicode.GetBytes(msg));
            // The server name in every error and info message is this fixed word, not the instance
            // name SQL Server reports.
            foreach (var s in new[] { "standin", proc ?? "" }) { bw.Write((byte)s.Length); bw.Write(Encoding.Unicode.GetBytes(s)); }
            bw.Write(line);
            w.Write(cls > 10 ? (byte)0xAA : (byte)0xAB);
            w.Write((ushort)body.Length);
            w.Write(body.ToArray());
        }

        public void EnvChange(byte type, byte[] newValue, byte[] oldValue)
        {
            w.Write((byte)0xE3); w.Write((ushort)(3 + newValue.Length + oldValue.Length));
            w.Write(type); w.Write((byte)newValue.Length); w.Write(newValue); w.Write((byte)oldValue.Length); w.Write(oldValue);
        }

        public void EnvChange(byte type, string newValue, string oldValue)
        {
            w.Write((byte)0xE3); w.Write((ushort)(3 + 2 * (newValue.Length + oldValue.Length)));
            w.Write(type); BVarchar(newValue); BVarchar(oldValue);
        }

        public void LoginAck()
        {
            const string prog = "Microsoft SQL Server";
            w.Write((byte)0xAD); w.Write((ushort)(1 + 4 + 1 + prog.Length * 2 + 4));
            w.Write((byte)1); w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            BVarchar(prog);
            w.Write(new byte[] { 12, 0, 0x07, 0xD0 });
        }

        public void ReturnStatus(int v) { w.Write((byte)0x79); w.Write(v); }

        public void ReturnValue(int ordinal, string name, SqlType t, object value)
        {
            w.Write((byte)0xAC); w.Write((ushort)ordinal); BVarchar(name); w.Write((byte)1);
            w.Write(0); w.Write((ushort)1);
            TypeInfo(t); Value(t, value);
        }

        /// <summary>A result set; in browse mode (browse given) with the base table and key flag of each column (TABNAME, COLINFO).</summary>
        public void Rows(List<string> names, List<SqlType> types, List<object[]> rows, List<(string table, string column, bool key, bool notNull)> browse = null)
        {
            if (Captured != null) { Captured.AddRange(rows); return; }
            w.Write((byte)0x81); w.Write((ushort)names.Count);
            for (int i = 0; i < names.Count; i++) { w.Write(0); w.Write((ushort)(browse != null && browse[i].notNull ? 0x08 : 0x09)); TypeInfo(types[i]); BVarchar(names[i]); }
            if (browse != null)
            {
                var tables = browse.Where(b => b.table != null).Select(b => b.table).Distinct().ToList();
                var tab = new MemoryStream(); var tw = new BinaryWriter(tab, Encoding.Unicode);
                foreach (var t in tables) { tw.Write((byte)1); tw.Write((ushort)t.Length); tw.Write(Encoding.Unicode.GetBytes(t)); }
                w.Write((byte)0xA4); w.Write((ushort)tab.Length); w.Write(tab.ToArray());
                var info = new MemoryStream(); var iw = new BinaryWriter(info, Encoding.Unicode);
                for (int i = 0; i < browse.Count; i++)
                {
                    var b = browse[i];
                    bool renamed = b.table != null && b.column != names[i];
                    iw.Write((byte)(i + 1)); iw.Write((byte)(b.table == null ? 0 : tables.IndexOf(b.table) + 1));
                    iw.Write((byte)(b.table == null ? 0x04 : (b.key ? 0x08 : 0) | (renamed ? 0x20 : 0)));
                    if (renamed) { iw.Write((byte)b.column.Length); iw.Write(Encoding.Unicode.GetBytes(b.column)); }
                }
                w.Write((byte)0xA5); w.Write((ushort)info.Length); w.Write(info.ToArray());
            }
            foreach (var r in rows)
            {
                w.Write((byte)0xD1);
                for (int i = 0; i < r.Length; i++) Value(types[i], r[i]);
            }
        }

        static bool Plp(SqlType t) => t.Length < 0 || (t.IsString && t.Length > 4000) || (t.IsBinary && t.Length > 8000);
        static byte DecLen(int p) => (byte)(p <= 9 ? 5 : p <= 19 ? 9 : p <= 28 ? 13 : 17);

        void TypeInfo(SqlType t)
        {
            if (t.IsString) { w.Write((byte)0xE7); w.Write((ushort)(Plp(t) ? 0xFFFF : Math.Max(2, t.Length * 2))); w.Write(Collation); return; }
            if (t.IsBinary) { w.Write((byte)0xA5); w.Write((ushort)(Plp(t) ? 0xFFFF : Math.Max(1, t.Length))); return; }
            if (t.IsDate) { w.Write((byte)0x6F); w.Write((byte)8); return; }
            switch (t.Name)
            {
                case "bit": w.Write((byte)0x68); w.Write((byte)1); return;
                case "tinyint": w.Write((byte)0x26); w.Write((byte)1); return;
                case "smallint": w.Write((byte)0x26); w.Write((byte)2); return;
                case "int": w.Write((byte)0x26); w.Write((byte)4); return;
                case "bigint": w.Write((byte)0x26); w.Write((byte)8); return;
                case "float": w.Write((byte)0x6D); w.Write((byte)8); return;
                case "real": w.Write((byte)0x6D); w.Write((byte)4); return;
                case "money": w.Write((byte)0x6E); w.Write((byte)8); return;
                case "smallmoney": w.Write((byte)0x6E); w.Write((byte)4); return;
                case "uniqueidentifier": w.Write((byte)0x24); w.Write((byte)16); return;
                case "decimal": case "numeric":
                    int p = t.Precision == 0 ? 18 : t.Precision;
                    w.Write(t.Name == "decimal" ? (byte)0x6A : (byte)0x6C); w.Write(DecLen(p)); w.Write((byte)p); w.Write(t.Scale); return;
            }
            throw new NotSupportedException("type " + t.Name);
        }

        void Value(SqlType t, object stored)
        {
            object v = t.ToClr(stored);
            if (t.IsString || t.IsBinary)
            {
                byte[] b = v == null ? null : v as byte[] ?? Encoding.Unicode.GetBytes((string)v);
                if (Plp(t))
                {
                    if (b == null) { w.Write(ulong.MaxValue); return; }
                    w.Write((ulong)b.Length);
                    if (b.Length > 0) { w.Write(b.Length); w.Write(b); }
                    w.Write(0);
                }
                else if (b == null) w.Write((ushort)0xFFFF);
                else { w.Write((ushort)b.Length); w.Write(b); }
                return;
            }
            if (v == null) { w.Write((byte)0); return; }
            switch (v)
            {
                case bool x: w.Write((byte)1); w.Write(x ? (byte)1 : (byte)0); return;
                case byte x: w.Write((byte)1); w.Write(x); return;
                case short x: w.Write((byte)2); w.Write(x); return;
                case int x: w.Write((byte)4); w.Write(x); return;
                case long x: w.Write((byte)8); w.Write(x); return;
                case double x: w.Write((byte)8); w.Write(x); return;
                case float x: w.Write((byte)4); w.Write(x); return;
                case Guid g: w.Write((byte)16); w.Write(g.ToByteArray()); return;
                case DateTime d:
                    var day = d.Date;
                    int ticks = (int)Math.Min(25919999, Math.Round((d - day).TotalMilliseconds * 0.3));
                    w.Write((byte)8); w.Write((int)(day - new DateTime(1900, 1, 1)).TotalDays); w.Write(ticks); return;
                case decimal m when t.Name is "money" or "smallmoney":
                    long cents = (long)Math.Round(m * 10000);
                    if (t.Name == "smallmoney") { w.Write((byte)4); w.Write((int)cents); }
                    else { w.Write((byte)8); w.Write((int)(cents >> 32)); w.Write((uint)cents); }
                    return;
                case decimal m:
                    int len = DecLen(t.Precision == 0 ? 18 : t.Precision);
                    var digits = Math.Round(Math.Abs(m), t.Scale).ToString("F" + t.Scale, CultureInfo.InvariantCulture).Replace(".", "");
                    var mant = BigInteger.Parse(digits).ToByteArray();
                    var buf = new byte[len - 1];
                    Array.Copy(mant, buf, Math.Min(mant.Length, buf.Length));
                    w.Write((byte)len); w.Write(m >= 0 ? (byte)1 : (byte)0); w.Write(buf);
                    return;
            }
            throw new NotSupportedException("value " + v.GetType());
        }
    }

    /// <summary>Reads the client's values (little-endian, as TDS sends them).</summary>
    class WireReader
    {
        readonly byte[] b; public int Pos;
        public WireReader(byte[] b, int pos = 0) { this.b = b; Pos = pos; }
        public bool More => Pos < b.Length;
        public byte Byte() => b[Pos++];
        public ushort UShort() { var v = BitConverter.ToUInt16(b, Pos); Pos += 2; return v; }
        public int Int() { var v = BitConverter.ToInt32(b, Pos); Pos += 4; return v; }
        public ulong ULong() { var v = BitConverter.ToUInt64(b, Pos); Pos += 8; return v; }
        public byte[] Bytes(int n) { var v = new byte[n]; Array.Copy(b, Pos, v, 0, n); Pos += n; return v; }
        public string Unicode(int chars) => Encoding.Unicode.GetString(Bytes(chars * 2));
        public void SkipAllHeaders() { int len = BitConverter.ToInt32(b, Pos); Pos += len; }

        static readonly Encoding Ansi = CodePagesEncodingProvider.Instance.GetEncoding(1252);

        long Integer(int n) { long v = 0; for (int i = n - 1; i >= 0; i--) v = (v << 8) | b[Pos + i]; Pos += n; return n == 1 ? v : n == 2 ? (short)v : n == 4 ? (int)v : v; }

        byte[] Plp()
        {
            ulong total = ULong();
            if (total == ulong.MaxValue) return null;
            var ms = new MemoryStream();
            for (int n; (n = Int()) != 0;) ms.Write(Bytes(n));
            return ms.ToArray();
        }

        /// <summary>A parameter's TYPE_INFO and value: its SQL Server type and its .NET value.</summary>
        public (SqlType, object) TypedValue()
        {
            byte type = Byte();
            switch (type)
            {
                case 0x30: return (new SqlType("tinyint"), (long)Byte());
                case 0x32: return (SqlType.Bit, Byte() != 0);
                case 0x34: return (new SqlType("smallint"), Integer(2));
                case 0x38: return (SqlType.Int, Integer(4));
                case 0x7F: return (SqlType.BigInt, Integer(8));
                case 0x3B: return (new SqlType("real"), (double)BitConverter.ToSingle(Bytes(4)));
                case 0x3E: return (SqlType.Float, BitConverter.ToDouble(Bytes(8)));
                case 0x3D: return (SqlType.DateTime, DateTimeValue(8));
                case 0x3A: return (SqlType.DateTime, DateTimeValue(4));
                case 0x3C: return (SqlType.Money, MoneyValue(8));
                case 0x7A: return (new SqlType("smallmoney"), MoneyValue(4));
                case 0x26: { int max = Byte(), n = Byte(); var t = max == 1 ? new SqlType("tinyint") : max == 2 ? new SqlType("smallint") : max == 4 ? SqlType.Int : SqlType.BigInt; return (t, n == 0 ? null : (object)Integer(n)); }
                case 0x68: { Byte(); int n = Byte(); return (SqlType.Bit, n == 0 ? null : (object)(Byte() != 0)); }
                case 0x6D: { int max = Byte(), n = Byte(); return (max == 4 ? new SqlType("real") : SqlType.Float, n == 0 ? null : n == 4 ? (double)BitConverter.ToSingle(Bytes(4)) : (object)BitConverter.ToDouble(Bytes(8))); }
                case 0x6E: { int max = Byte(), n = Byte(); return (max == 4 ? new SqlType("smallmoney") : SqlType.Money, n == 0 ? null : (object)MoneyValue(n)); }
                case 0x6F: { Byte(); int n = Byte(); return (SqlType.DateTime, n == 0 ? null : (object)DateTimeValue(n)); }
                case 0x24: { Byte(); int n = Byte(); return (SqlType.Guid, n == 0 ? null : (object)new Guid(Bytes(16))); }
                case 0x6A: case 0x6C:
                {
                    Byte(); byte prec = Byte(), scale = Byte(); int n = Byte();
                    var t = new SqlType(type == 0x6A ? "decimal" : "numeric", 0, prec, scale);
                    if (n == 0) return (t, null);
                    bool pos = Byte() == 1;
                    var mant = new BigInteger(Bytes(n - 1).Concat(new byte[] { 0 }).ToArray());
                    return (t, (decimal)(pos ? mant : -mant) / (decimal)Math.Pow(10, scale));
                }
                case 0x28: { int n = Byte(); return (new SqlType("date"), n == 0 ? null : (object)DateTime.MinValue.AddDays(Integer3())); }
                case 0x29: case 0x2A: case 0x2B:
                {
                    byte scale = Byte(); int n = Byte();
                    var t = type == 0x29 ? new SqlType("time") : new SqlType("datetime2");
                    if (n == 0) return (t, null);
                    int tl = scale <= 2 ? 3 : scale <= 4 ? 4 : 5;
                    long units = 0; for (int i = tl - 1; i >= 0; i--) units = (units << 8) | b[Pos + i]; Pos += tl;
                    var time = TimeSpan.FromTicks(units * (long)Math.Pow(10, 7 - scale));
                    if (type == 0x29) return (t, time);
                    var d = DateTime.MinValue.AddDays(Integer3()).Add(time);
                    if (type == 0x2B) { short offset = (short)UShort(); d = d.AddMinutes(offset); }
                    return (t, d);
                }
                case 0xA5: case 0xAD: case 0xA7: case 0xAF: case 0xE7: case 0xEF:
                {
                    int max = UShort();
                    bool chars = type is 0xA7 or 0xAF or 0xE7 or 0xEF, wide = type is 0xE7 or 0xEF;
                    if (chars) Bytes(5);
                    byte[] raw;
                    if (max == 0xFFFF) raw = Plp();
                    else { int n = UShort(); raw = n == 0xFFFF ? null : Bytes(n); }
                    var t = new SqlType(chars ? (wide ? "nvarchar" : "varchar") : "varbinary", max == 0xFFFF ? -1 : wide ? max / 2 : max);
                    return (t, raw == null ? null : !chars ? raw : wide ? Encoding.Unicode.GetString(raw) : (object)Ansi.GetString(raw));
                }
                case 0x23: case 0x63: case 0x22:
                {
                    Int(); if (type != 0x22) Bytes(5);
                    int n = Int();
                    byte[] raw = n == -1 ? null : Bytes(n);
                    var t = new SqlType(type == 0x22 ? "varbinary" : "nvarchar", -1);
                    return (t, raw == null ? null : type == 0x22 ? raw : type == 0x63 ? Encoding.Unicode.GetString(raw) : (object)Ansi.GetString(raw));
                }
                case 0xF1: { if (Byte() != 0) throw new NotSupportedException("typed xml"); var raw = Plp(); return (SqlType.NVarCharMax, raw == null ? null : Encoding.Unicode.GetString(raw)); }
            }
            throw new NotSupportedException($"TDS type 0x{type:X2}");
        }

        int Integer3() { int v = b[Pos] | b[Pos + 1] << 8 | b[Pos + 2] << 16; Pos += 3; return v; }

        DateTime DateTimeValue(int n)
        {
            if (n == 4) { int days = UShort(), mins = UShort(); return new DateTime(1900, 1, 1).AddDays(days).AddMinutes(mins); }
            int d = Int(); uint ticks = (uint)Int();
            return new DateTime(1900, 1, 1).AddDays(d).AddMilliseconds(Math.Round(ticks / 0.3));
        }

        decimal MoneyValue(int n)
        {
            if (n == 4) return Int() / 10000m;
            long hi = Int(); uint lo = (uint)Int();
            return ((hi << 32) | lo) / 10000m;
        }
    }

    /// <summary>One client connection.</summary>
    class TdsSession
    {
        readonly NetworkStream ns; readonly Engine eng; readonly Session s = new Session();
        int packetSize = 4096;

        public TdsSession(TcpClient c, Engine eng) { ns = c.GetStream(); this.eng = eng; }

        public void Run()
        {
            try
            {
                while (true)
                {
                    var (type, status, payload) = Read();
                    if (payload == null) break;
                    Handle(type, status, payload);
                }
            }
            catch (IOException) { }
            catch (Exception e) { Console.Error.WriteLine("connection dropped: " + e); }
            finally
            {
                ns.Dispose();
                if (s.TranCount > 0) try { eng.Serve(s, () => new Executor(eng, s, new Response()).Rollback()); } catch (TsqlException) { }
            }
        }

        (byte, byte, byte[]) Read()
        {
            var msg = new MemoryStream(); var head = new byte[8];
            byte type = 0, status = 0, first = 0;
            do
            {
                if (!Fill(head)) return (0, 0, null);
                type = head[0]; status = head[1];
                if (msg.Length == 0) first = status;
                var body = new byte[(head[2] << 8 | head[3]) - 8];
                if (!Fill(body)) return (0, 0, null);
                msg.Write(body);
            } while ((status & 1) == 0);
            return (type, first, msg.ToArray());
        }

        bool Fill(byte[] buf)
        {
            for (int got = 0, n; got < buf.Length; got += n)
                if ((n = ns.Read(buf, got, buf.Length - got)) == 0) return false;
            return true;
        }

        void Send(byte[] data, byte type = 0x04)
        {
            int chunk = packetSize - 8; byte id = 1;
            for (int off = 0; off < data.Length || off == 0; off += chunk)
            {
                int n = Math.Min(chunk, data.Length - off);
                bool last = off + n >= data.Length;
                var p = new byte[n + 8];
                // Every packet carries the same fixed number in its SPID bytes on every
                // connection, whereas SQL Server puts the session's own id there.
                p[0] = type; p[1] = (byte)(last ? 1 : 0); p[2] = (byte)((n + 8) >> 8); p[3] = (byte)(n + 8); p[5] = 51; p[6] = id++;
                Array.Copy(data, off, p, 8, n);
                ns.Write(p, 0, p.Length);
                if (last) break;
            }
        }

        void Handle(byte type, byte status, byte[] payload)
        {
            var resp = new Response();
            if ((status & 0x08) != 0 && type is 0x01 or 0x03 or 0x0E)   // RESETCONNECTION: the pool hands the connection on
            {
                if (s.TranCount > 0) eng.Serve(s, () => new Executor(eng, s, new Response()).Rollback());
                // Only these three settings and an open transaction are reset here, unlike SQL
                // Server's connection reset, which also drops the session's temporary objects and
                // restores its other SET options.
                s.NoCount = false; s.FmtOnly = false; s.Browse = false;
                resp.EnvChange(18, new byte[0], new byte[0]);
            }
            switch (type)
            {
                case 0x12: Send(PreLoginResponse()); return;
                case 0x10: Login(payload); return;
                // Requests run to the end before the next packet is read, so an attention cancels
                // nothing here and only gets back a DONE with the attention bit set; SQL Server
                // stops the request still running.
                case 0x06: resp.Done(false, 0, null); Send(Attention(resp.Finish())); return;
                case 0x01:
                {
                    var r = new WireReader(payload); r.SkipAllHeaders();
                    string sql = Encoding.Unicode.GetString(payload, r.Pos, payload.Length - r.Pos);
                    Guard(resp, () => new Executor(eng, s, resp).Batch(sql), false);
                    break;
                }
                case 0x03: Guard(resp, () => Rpc(payload, resp), true); break;
                case 0x0E: Guard(resp, () => Transaction(payload, resp), false); break;
                case 0x07: Guard(resp, () => BulkCopy.Load(eng, s, payload, resp), false); break;
                default: throw new IOException("unknown TDS packet type " + type);
            }
            Send(resp.Finish());
        }

        static byte[] Attention(byte[] done) { done[1] = 0x20; return done; }

        void Guard(Response resp, Action work, bool rpc)
        {
            try { eng.Serve(s, work); }
            catch (Exception e)
            {
                var te = e as TsqlException ?? new TsqlException(50000, "SQL Server stand-in: " + e.GetType().Name + ": " + e.Message);
                resp.Error(te.Number, te.Class, te.Message, null, 1);
                if (rpc) resp.DoneProc(true); else resp.Done(false, 0, null, true);
            }
        }

        static byte[] PreLoginResponse()
        {
            var ms = new MemoryStream();
            // option headers: token, offset (BE), length (BE); data follows the 0xFF terminator at offset 26
            byte[][] data = { new byte[] { 12, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0 }, new byte[4], new byte[] { 0 } };
            // The answer ignores what the client sent and always says encryption is not supported,
            // so the session goes on in clear text; SQL Server can negotiate TLS at this point
            // instead.
            int off = data.Length * 5 + 1;
            for (int i = 0; i < data.Length; i++)
            {
                ms.WriteByte((byte)i); ms.WriteByte((byte)(off >> 8)); ms.WriteByte((byte)off); ms.WriteByte(0); ms.WriteByte((byte)data[i].Length);
                off += data[i].Length;
            }
            ms.WriteByte(0xFF);
            foreach (var d in data) ms.Write(d);
            return ms.ToArray();
        }

        /// <summary>
        /// The login's user name and password are never read, so any credentials are accepted,
        /// unlike SQL Server, which checks them; only the requested packet size and the database
        /// name are used, and an empty database name falls back to a fixed name rather than the
        /// login's default database.
        /// </summary>
        void Login(byte[] p)
        {
            int requested = BitConverter.ToInt32(p, 8);
            int dbOff = BitConverter.ToUInt16(p, 68), dbLen = BitConverter.ToUInt16(p, 70);
            string db = dbLen > 0 ? Encoding.Unicode.GetString(p, dbOff, dbLen * 2) : "Bramero";
            var resp = new Response();
            resp.EnvChange(1, db, "master");
            resp.Error(5701, 0, $"Changed database context to '{db}'.", null, 1);
            resp.EnvChange(7, Response.Collation, new byte[0]);
            resp.LoginAck();
            int size = requested >= 512 && requested <= 32767 ? requested : 4096;
            resp.EnvChange(4, size.ToString(CultureInfo.InvariantCulture), packetSize.ToString(CultureInfo.InvariantCulture));
            Send(resp.Finish());
            packetSize = size;
        }

        void Rpc(byte[] payload, Response resp)
        {
            var r = new WireReader(payload); r.SkipAllHeaders();
            int nameLen = r.UShort();
            // A procedure given by id instead of by name is accepted only for id 10, read as
            // sp_executesql, while SQL Server also takes its other well-known procedure ids.
            string proc = nameLen == 0xFFFF ? (r.UShort() == 10 ? "sp_executesql" : throw new NotSupportedException("RPC by procedure id")) : r.Unicode(nameLen);
            r.UShort();   // option flags
            var args = new List<Arg>();
            while (r.More)
            {
                string name = r.Unicode(r.Byte());
                byte status = r.Byte();
                var (type, value) = r.TypedValue();
                args.Add(new Arg { Name = name.Length > 0 ? name : null, Type = type, Value = value, Output = (status & 1) != 0, Default = (status & 2) != 0 });
            }
            var ex = new Executor(eng, s, resp);
            int rc = 0;
            int errors = resp.Errors.Count;
            List<Arg> outs;
            if (proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) || proc.EndsWith(".sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                var vars = args.Skip(2).ToList();
                ex.ExecuteSql((string)args[0].Value, vars);
                outs = args;
            }
            else { rc = ex.Rpc(proc, args); outs = args; }
            bool failed = resp.Errors.Count > errors;
            if (!failed)
            {
                resp.ReturnStatus(rc);
                for (int i = 0; i < outs.Count; i++)
                    if (outs[i].Output) resp.ReturnValue(i, outs[i].Name, outs[i].Type, outs[i].Result);
            }
            resp.DoneProc(failed);
        }

        void Transaction(byte[] payload, Response resp)
        {
            var r = new WireReader(payload); r.SkipAllHeaders();
            var ex = new Executor(eng, s, resp);
            switch (r.UShort())
            {
                // SqlClient sends the length of a transaction's name in bytes, not characters
                case 5: r.Byte(); r.Unicode(r.Byte() / 2); ex.Begin(); break;
                case 7: r.Unicode(r.Byte() / 2); ex.Commit(); break;
                case 8: r.Unicode(r.Byte() / 2); ex.Rollback(); break;
                default: throw new TsqlException(50000, "Only BEGIN, COMMIT and ROLLBACK transaction requests are supported by the stand-in.");
            }
            resp.Done(false, 0, null);
        }
    }
}
