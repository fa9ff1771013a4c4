/*
 * Each public overload builds its command through NewVisionCommand, runs it, and in a finally
 * block detaches the parameters. The connection overloads also close a connection that
 * NewVisionCommand had to open. The transaction overloads run on transaction.Connection and never
 * close it, so the connection stays with whoever owns the transaction. ExecuteReader hands back an
 * open reader, so it disposes and closes nothing. The connection-string FillDataset wraps the
 * connection overload in a connection of its own.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Bramero.Tools.DataAccess
{
    /// <summary>
    /// The overloads on a given connection or transaction, and FillDataset. The caller's own parameter
    /// objects are added to the command (so output values come back on them), input values left null are
    /// sent as DBNull, and the parameters are detached afterwards so that they can be passed again. A
    /// connection that is open stays open; one opened here is closed here.
    /// </summary>
    public static partial class SqlHelper
    {
        /// <summary>
        /// mustCloseConnection is true only when the connection was not Open on entry, so the
        /// caller can return it to that state. The command is enlisted in transaction, or in none
        /// when transaction is null.
        /// </summary>
        static SqlCommand NewVisionCommand(SqlConnection connection, SqlTransaction transaction, CommandType commandType, string commandText, SqlParameter[] commandParameters, out bool mustCloseConnection)
        {
            mustCloseConnection = false;
            if (connection.State != ConnectionState.Open)
            {
                connection.Open();
                mustCloseConnection = true;
            }
            SqlCommand command = new SqlCommand(commandText, connection, transaction);
            command.CommandType = commandType;
            if (commandParameters != null)
            {
                foreach (SqlParameter p in commandParameters)
                {
                    // Null entries in the array are skipped rather than added.
                    if (p == null) continue;
                    // SqlClient treats a parameter whose Value is null as not supplied.
                    // DBNull.Value sends SQL NULL instead. Output and ReturnValue parameters keep
                    // their null.
                    if ((p.Direction == ParameterDirection.Input || p.Direction == ParameterDirection.InputOutput) && p.Value == null)
                        p.Value = DBNull.Value;
                    // SqlClient refuses to add a parameter that is still in another command's
                    // collection. That is why every overload except ExecuteReader clears the
                    // collection when it finishes.
                    command.Parameters.Add(p);
                }
            }
            return command;
        }

        public static int ExecuteNonQuery(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            bool mustCloseConnection;
            using (SqlCommand command = NewVisionCommand(connection, null, commandType, commandText, commandParameters, out mustCloseConnection))
            {
                try
                {
                    return command.ExecuteNonQuery();
                }
                finally
                {
                    // This runs also when the command throws, and before Close, so the caller's
                    // objects are free for the next call. Their output values stay readable.
                    command.Parameters.Clear();
                    if (mustCloseConnection) connection.Close();
                }
            }
        }

        public static int ExecuteNonQuery(SqlTransaction transaction, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            bool mustCloseConnection;
            using (SqlCommand command = NewVisionCommand(transaction.Connection, transaction, commandType, commandText, commandParameters, out mustCloseConnection))
            {
                try
                {
                    return command.ExecuteNonQuery();
                }
                finally
                {
                    // The transaction's connection is left open even if NewVisionCommand opened
                    // it.
                    command.Parameters.Clear();
                }
            }
        }

        /// <summary>
        /// A reader on the transaction's connection; the parameters stay attached while it is open
        /// when some of them return values.
        /// </summary>
        public static SqlDataReader ExecuteReader(SqlTransaction transaction, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            bool mustCloseConnection;
            SqlCommand command = NewVisionCommand(transaction.Connection, transaction, commandType, commandText, commandParameters, out mustCloseConnection);
            SqlDataReader reader = command.ExecuteReader();
            // Output and return values arrive only after the reader is closed. Any non-Input
            // parameter therefore keeps the whole collection attached. With inputs only, the
            // parameters are freed at once.
            bool canClear = true;
            foreach (SqlParameter p in command.Parameters)
            {
                if (p.Direction != ParameterDirection.Input) canClear = false;
            }
            if (canClear) command.Parameters.Clear();
            return reader;
        }

        public static object ExecuteScalar(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            bool mustCloseConnection;
            using (SqlCommand command = NewVisionCommand(connection, null, commandType, commandText, commandParameters, out mustCloseConnection))
            {
                try
                {
                    // A first cell holding SQL NULL comes back as DBNull.Value, not null.
                    return command.ExecuteScalar();
                }
                finally
                {
                    command.Parameters.Clear();
                    if (mustCloseConnection) connection.Close();
                }
            }
        }

        public static object ExecuteScalar(SqlTransaction transaction, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            bool mustCloseConnection;
            using (SqlCommand command = NewVisionCommand(transaction.Connection, transaction, commandType, commandText, commandParameters, out mustCloseConnection))
            {
                try
                {
                    return command.ExecuteScalar();
                }
                finally
                {
                    command.Parameters.Clear();
                }
            }
        }

        /// <summary>
        /// Fills dataSet with the result sets of the command; result set i ("Table", "Table1", ...) goes
        /// into the table named tableNames[i].
        /// </summary>
        public static void FillDataset(SqlConnection connection, CommandType commandType, string commandText, DataSet dataSet, string[] tableNames, params SqlParameter[] commandParameters)
        {
            bool mustCloseConnection;
            using (SqlCommand command = NewVisionCommand(connection, null, commandType, commandText, commandParameters, out mustCloseConnection))
            using (SqlDataAdapter adapter = new SqlDataAdapter(command))
            {
                try
                {
                    // With tableNames {"Orders", "Lines"}, result set "Table" goes to Orders and
                    // "Table1" goes to Lines. A third result set keeps the name "Table2". A null
                    // array leaves every default name.
                    if (tableNames != null)
                    {
                        for (int i = 0; i < tableNames.Length; i++)
                            adapter.TableMappings.Add(i == 0 ? "Table" : "Table" + i, tableNames[i]);
                    }
                    // Rows go into a table already in dataSet under the mapped name, next to the
                    // rows it holds.
                    adapter.Fill(dataSet);
                }
                finally
                {
                    command.Parameters.Clear();
                    if (mustCloseConnection) connection.Close();
                }
            }
        }

        public static void FillDataset(string connectionString, CommandType commandType, string commandText, DataSet dataSet, string[] tableNames, params SqlParameter[] commandParameters)
        {
            // A new connection is closed, so the inner overload opens it and closes it again.
            // using then disposes it.
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                FillDataset(connection, commandType, commandText, dataSet, tableNames, commandParameters);
            }
        }
    }
}
