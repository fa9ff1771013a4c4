using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace TestShared
{
    /// <summary>
    /// Test helper: a private SQL Server stand-in (stubs/SqlServer, built by test.sh) for one test
    /// assembly, on a free loopback port, with every part's sql/*.sql (016 first). The data layer
    /// (Configure.ConnectionStringMSSQL) and the program's Settings.cfm point at it.
    /// </summary>
    public static class SqlStandIn
    {
        static Process server;
        public static string ConnectionString;
        public static string Root;

        public static void Start()
        {
            server = Launch(out ConnectionString);
            Bramero.Base.Configuration.Configure.ConnectionStringMSSQL = ConnectionString;
            File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Settings.cfm"),
                "Debug=1\nSQLServerName=" + new SqlConnectionStringBuilder(ConnectionString).DataSource + "\nSQLDatabase=Bramero\nSQLUsername=sa\nSQLPassword=sa\n");
        }

        /// <summary>
        /// Starts one more private stand-in with the same scripts (a fresh database, e.g. where an exported
        /// script is run) and gives its connection string; the caller kills the process.
        /// </summary>
        public static Process Launch(out string connectionString)
        {
            DirectoryInfo root = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(root.FullName, "Bramero.slnx"))) root = root.Parent;
            Root = root.FullName;
            string dll = new[] { "Release", "Debug" }.Select(c => Path.Combine(Root, "stubs", "SqlServer", "bin", c, "SqlServer.dll")).FirstOrDefault(File.Exists);
            if (dll == null) throw new FileNotFoundException("build stubs/SqlServer first");
            string scripts = string.Join(" ", Directory.GetDirectories(Root, "0??_*")
                .OrderBy(d => d.EndsWith("016_BrameroBase") ? "" : d, StringComparer.Ordinal)
                .Where(d => Directory.Exists(Path.Combine(d, "sql")))
                .SelectMany(d => Directory.GetFiles(Path.Combine(d, "sql"), "*.sql").OrderBy(f => f, StringComparer.Ordinal))
                .Select(f => "\"" + f + "\""));
            int port = FreePort();
            Process p = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" " + port + " :memory: " + scripts) { UseShellExecute = false, RedirectStandardOutput = true });
            for (string line = ""; line != "ready"; line = p.StandardOutput.ReadLine())
                if (line == null) throw new InvalidOperationException("the SQL stand-in did not start");
            connectionString = "Data Source=127.0.0.1," + port + ";Initial Catalog=Bramero;User ID=sa;Password=sa;";
            return p;
        }

        /// <summary>A free TCP port on loopback, for a server a test starts.</summary>
        public static int FreePort()
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            return port;
        }

        public static void Stop()
        {
            if (server != null && !server.HasExited) server.Kill();
        }

        /// <summary>Runs one parameterised statement (@p0, @p1, ...).</summary>
        public static void Sql(string sql, params object[] values)
        {
            using (SqlConnection c = new SqlConnection(ConnectionString))
            using (SqlCommand cmd = new SqlCommand(sql, c))
            {
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
                c.Open();
                cmd.ExecuteNonQuery();
            }
        }
    }
}
