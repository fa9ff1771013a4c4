using System;
using System.Data;
using System.Data.SqlClient;
using Bramero.Base.Configuration;

namespace Bramero.Base.Data
{
    /// <summary>
    /// Runs stored procedures on Configure.ConnectionStringMSSQL; rows come back as the caller's
    /// data classes, built through their (DataRow) constructors.
    /// </summary>
    public static partial class DataReader
    {
        static SqlCommand NewCommand(SqlConnection conn, string proc, SqlParameter[] p)
        {
            SqlCommand cmd = new SqlCommand(proc, conn);
            cmd.CommandType = CommandType.StoredProcedure;
            if (p != null) cmd.Parameters.AddRange(p);
            return cmd;
        }

        static DataTable Fill(string proc, SqlParameter[] p)
        {
            using (SqlConnection conn = new SqlConnection(Configure.ConnectionStringMSSQL))
            using (SqlCommand cmd = NewCommand(conn, proc, p))
            using (SqlDataAdapter da = new SqlDataAdapter(cmd))
            {
                DataTable dt = new DataTable();
                da.Fill(dt);
                cmd.Parameters.Clear();
                return dt;
            }
        }

        /// <summary>All rows as an array of t (empty when there are none).</summary>
        public static object MSSQL_DB_Get(Type t, string proc, params SqlParameter[] p)
        {
            DataTable dt = Fill(proc, p);
            Array result = Array.CreateInstance(t, dt.Rows.Count);
            for (int i = 0; i < dt.Rows.Count; i++)
                result.SetValue(Activator.CreateInstance(t, dt.Rows[i]), i);
            return result;
        }

        /// <summary>The first row as t, or null.</summary>
        public static object MSSQL_DB_GetRow(Type t, string proc, params SqlParameter[] p)
        {
            DataTable dt = Fill(proc, p);
            return dt.Rows.Count == 0 ? null : Activator.CreateInstance(t, dt.Rows[0]);
        }

        /// <summary>Runs the procedure; the caller's parameters come back with their output values.</summary>
        public static SqlParameterCollection MSSQL_DB_Update(string proc, params SqlParameter[] p)
        {
            using (SqlConnection conn = new SqlConnection(Configure.ConnectionStringMSSQL))
            {
                SqlCommand cmd = NewCommand(conn, proc, p);
                conn.Open();
                cmd.ExecuteNonQuery();
                return cmd.Parameters;
            }
        }

        public static void MSSQL_DB_Remove(string proc, params SqlParameter[] p)
        {
            MSSQL_DB_Update(proc, p);
        }
    }
}
