using System.Data;
using System.Data.SqlClient;

namespace Bramero.Tools.DataAccess
{
    /// <summary>
    /// Runs one command on its own connection (the connection-string overloads).
    /// </summary>
    public static partial class SqlHelper
    {
        /// <summary>The first column of the first row of the result, or null when there is none.</summary>
        public static object ExecuteScalar(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
                return ExecuteScalar(connection, commandType, commandText, commandParameters);
        }

        /// <summary>The number of rows affected.</summary>
        public static int ExecuteNonQuery(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
                return ExecuteNonQuery(connection, commandType, commandText, commandParameters);
        }
    }
}
