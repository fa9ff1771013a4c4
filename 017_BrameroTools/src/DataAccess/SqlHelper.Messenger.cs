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
            using (SqlCommand command = new SqlCommand(commandText, connection))
            {
                command.CommandType = commandType;
                if (commandParameters != null) command.Parameters.AddRange(commandParameters);
                connection.Open();
                object result = command.ExecuteScalar();
                // the parameters can then be added to another command
                command.Parameters.Clear();
                return result;
            }
        }

        /// <summary>The number of rows affected.</summary>
        public static int ExecuteNonQuery(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand command = new SqlCommand(commandText, connection))
            {
                command.CommandType = commandType;
                if (commandParameters != null) command.Parameters.AddRange(commandParameters);
                connection.Open();
                int result = command.ExecuteNonQuery();
                command.Parameters.Clear();
                return result;
            }
        }
    }
}
