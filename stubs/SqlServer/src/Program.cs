// Stand-in for SQL Server, for this suite's tests and runs (SQL Server cannot be had here).
// It speaks the subset of TDS 7.4 that System.Data.SqlClient (Mono) uses: PRELOGIN without
// encryption, LOGIN7, SQL batches, RPC of stored procedures and sp_executesql, transactions,
// attention; it reads T-SQL with ScriptDom and keeps the data in SQLite (Microsoft.Data.Sqlite).
// Usage: SqlServer <port> [<sqlite file>|:memory:] [<script.sql> ...]
//   The scripts run at start, split at lines that are just GO. "ready" is printed when it listens.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;

namespace SqlServerStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 1 || !int.TryParse(args[0], out int port))
            {
                Console.Error.WriteLine("usage: SqlServer <port> [<sqlite file>|:memory:] [<script.sql> ...]");
                return 2;
            }
            var rest = args.Skip(1).ToList();
            string file = null;
            if (rest.Count > 0 && !rest[0].EndsWith(".sql", StringComparison.OrdinalIgnoreCase))
            {
                file = rest[0] == ":memory:" ? null : rest[0];
                rest.RemoveAt(0);
            }
            var eng = new Engine(file);
            var loader = new Session();
            foreach (var script in rest)
            {
                int n = 0;
                foreach (var batch in Regex.Split(File.ReadAllText(script), @"^\s*GO\s*;?\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                {
                    n++;
                    if (batch.Trim().Length == 0) continue;
                    var resp = new Response();
                    eng.Serve(loader, () => new Executor(eng, loader, resp).Batch(batch));
                    if (resp.Errors.Count > 0)
                    {
                        Console.Error.WriteLine($"{script}: batch {n}: {string.Join("; ", resp.Errors)}");
                        return 1;
                    }
                }
                Console.WriteLine("loaded " + script);
            }
            var listener = new TcpListener(IPAddress.Loopback, port);
            try { listener.Start(); }
            catch (SocketException e)
            {
                Console.Error.WriteLine($"cannot listen on 127.0.0.1:{port}: {e.Message}");
                return 1;
            }
            Console.WriteLine("ready");
            Console.Out.Flush();
            while (true)
            {
                var client = listener.AcceptTcpClient();
                client.NoDelay = true;
                new Thread(() => new TdsSession(client, eng).Run()) { IsBackground = true }.Start();
            }
        }
    }
}
