/*
 * Runs SQL commands and queries against the MSSQL database named by the configured connection
 * string, and builds and reads multi-block SQL batches. The Execute methods either open a fresh
 * connection or use the caller's, and wrap the command in a transaction that is committed on
 * success and rolled back on failure. For batches, createSQLBlock starts the text, and addSQLBlock
 * appends one section per control while recording a "{type}_{ControlName}" key. Fill then names
 * each result set, and getScalar and getDataTable read results back by that same key.
 */
using Bramero.Base.Configuration;
using Bramero.Base.Data;
using Bramero.Base.Databases.MSSQL;
using Bramero.Tools.DataAccess;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace Bramero.Vision.Lib
{
    public static class LocalHelper
    {
        public static void ExecuteNonQuery(string _UserID, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            ExecuteNonQuery(_UserID, commandType, commandText, null, commandParameters);
        }

        /// <summary>
        /// Delegates with noTransaction false, so the command always runs inside a transaction.
        /// </summary>
        public static void ExecuteNonQuery(string _UserID, CommandType commandType, string commandText, SqlConnection connection, params SqlParameter[] commandParameters)
        {
            ExecuteNonQuery(_UserID, commandType, commandText, connection, false, commandParameters);
        }

        /// <summary>
        /// With no connection passed, a new one is opened, used and closed here, and noTransaction
        /// decides whether a transaction is used. A passed connection must already be open, because
        /// BeginTransaction is called on it directly; on that path a transaction is always used and
        /// noTransaction is ignored.
        /// </summary>
        public static void ExecuteNonQuery(string _UserID, CommandType commandType, string commandText, SqlConnection connection, bool noTransaction, params SqlParameter[] commandParameters)
        {
            if (connection == null)
            {
                using (SqlConnection connection_new = new SqlConnection(Base.Configuration.Configure.ConnectionStringMSSQL))
                {
                    SqlTransaction sqlTransaction = null;
                    connection_new.Open();
                    DataAccess.ReconfigureConnection(connection_new);
                    UpdateSPID(connection_new, _UserID);
                    if (!noTransaction)
                    {
                        sqlTransaction = connection_new.BeginTransaction();
                    }
                    try
                    {
                        if (!noTransaction)
                        {
                            SqlHelper.ExecuteNonQuery(sqlTransaction, commandType, commandText, commandParameters);
                            sqlTransaction.Commit();
                        }
                        else
                        {
                            SqlHelper.ExecuteNonQuery(connection_new, commandType, commandText, commandParameters);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure of the rollback itself is swallowed, so the caller receives
                        // the exception from the command rather than one from the rollback.
                        if (!noTransaction)
                        {
                            try
                            {
                                sqlTransaction.Rollback();
                            }
                            catch (Exception)
                            {
                            }
                        }
                        throw ex;
                    }
                    finally
                    {
                        if (!noTransaction)
                        {
                            sqlTransaction.Dispose();
                        }
                        connection_new.Close();
                    }
                }
            }
            else
            {
                // The caller's connection is closed in the finally block, so the caller must
                // reopen it before issuing another command on it.
                UpdateSPID(connection, _UserID);
                using (SqlTransaction sqlTransaction = connection.BeginTransaction())
                {
                    try
                    {
                        SqlHelper.ExecuteNonQuery(sqlTransaction, commandType, commandText, commandParameters);
                        sqlTransaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        sqlTransaction.Rollback();
                        throw ex;
                    }
                    finally
                    {
                        sqlTransaction.Dispose();
                        connection.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same connection and transaction pattern as ExecuteNonQuery, except that both
        /// branches always begin a transaction.
        /// </summary>
        public static SqlDataReader ExecuteReader(string _UserID, CommandType commandType, string commandText, SqlConnection connection, params SqlParameter[] commandParameters)
        {
            SqlDataReader dr = null;
            if (connection == null)
            {
                using (SqlConnection connection_new = new SqlConnection(Base.Configuration.Configure.ConnectionStringMSSQL))
                {
                    connection_new.Open();
                    DataAccess.ReconfigureConnection(connection_new);
                    UpdateSPID(connection_new, _UserID);
                    using (SqlTransaction sqlTransaction = connection_new.BeginTransaction())
                    {
                        try
                        {
                            dr = SqlHelper.ExecuteReader(sqlTransaction, commandType, commandText, commandParameters);
                            sqlTransaction.Commit();
                        }
                        catch (Exception ex)
                        {
                            sqlTransaction.Rollback();
                            throw ex;
                        }
                        finally
                        {
                            sqlTransaction.Dispose();
                            connection_new.Close();
                        }
                    }
                    connection_new.Close();
                }
            }
            else
            {
                UpdateSPID(connection, _UserID);
                using (SqlTransaction sqlTransaction = connection.BeginTransaction())
                {
                    try
                    {
                        dr = SqlHelper.ExecuteReader(sqlTransaction, commandType, commandText, commandParameters);
                        sqlTransaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        sqlTransaction.Rollback();
                        throw ex;
                    }
                    finally
                    {
                        sqlTransaction.Dispose();
                        connection.Close();
                    }
                }
            }
            return dr;
        }

        public static void UpdateSPID(SqlConnection c, string _UserID)
        {
        }

        /// <summary>
        /// Opens its own connection and fills the caller's DataSet from one query that may return
        /// several result sets. Both ds and param must be non-null: AddRange and Fill throw on
        /// null.
        /// </summary>
        public static void Fill(ref DataSet ds, string query, string[] tables, SqlParameter[] param)
        {
            using (SqlConnection cn = new SqlConnection(Base.Configuration.Configure.ConnectionStringMSSQL))
            {
                cn.Open();
                using (SqlCommand cmd = new SqlCommand(query, cn))
                {
                    cmd.Parameters.AddRange(param);
                    using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                    {
                        // The adapter names its result sets "Table", "Table1", "Table2" and so on.
                        // This loop maps them in order onto the given names, so tables {"A","B"}
                        // turns the first result into table "A" and the second into "B". Result
                        // sets beyond the array keep their default names.
                        for (int i = 0; i < tables.Length; i++)
                        {
                            if (i == 0)
                            {
                                da.TableMappings.Add("Table", tables[i]);
                            }
                            else
                            {
                                da.TableMappings.Add(String.Format("Table{0}", i), tables[i]);
                            }
                        }
                        da.Fill(ds);
                    }
                }
                cn.Close();
            }
        }

        public static StringBuilder createSQLBlock(string Title)
        {
            StringBuilder query = new StringBuilder();
            query.AppendLine(String.Format("/* VCCS - {0} */", Title));
            query.AppendLine("DECLARE @_ControlID nvarchar(50)");
            query.AppendLine("");
            return query;
        }

        /// <summary>
        /// The key stored in rControlList is the same "{type}_{ControlName}" string that getScalar
        /// and getDataTable look up. Passing this list, in the order the blocks were added, as the
        /// tables argument of Fill lines each block's result set up with its key. This assumes each
        /// block returns exactly one result set.
        /// </summary>
        public static void addSQLBlock(ref StringBuilder rStringBuilder, ref List<string> rControlList, string ControlName, string SQL, eBlockType type)
        {
            rStringBuilder.Append("/* ").Append(type.ToString()).Append(" ").Append(ControlName).AppendLine("*/");
            rStringBuilder.Append("SET @_ControlID = '").Append(ControlName).AppendLine("'");
            rStringBuilder.AppendLine(SQL).AppendLine("");
            rControlList.Add(String.Format("{0}_{1}", type, ControlName));
        }

        /// <summary>
        /// Returns the first cell of the first row of the table keyed "{type}_{ControlName}". If
        /// the DataSet, table, row or value is missing, it returns null for string and a default
        /// instance for any other type, such as 0 for int.
        /// </summary>
        public static typeTo getScalar<typeTo>(DataSet ds, string ControlName, eBlockType type)
        {
            object o = new object();
            string tableName = String.Format("{0}_{1}", type, ControlName);
            if (ds != null && ds.Tables[tableName] != null && ds.Tables[tableName].Rows.Count > 0 && ds.Tables[tableName].Rows[0][0] != null && ds.Tables[tableName].Rows[0][0] != DBNull.Value)
            {
                o = ds.Tables[tableName].Rows[0][0];
            }
            else if (typeof(typeTo) == System.Type.GetType("System.String"))
            {
                o = null;
            }
            else
            {
                // The true argument allows a non-public parameterless constructor, and value types
                // come back with their zero value.
                o = (typeTo)Activator.CreateInstance(typeof(typeTo), true);
            }
            // Any found cell is converted with ToString when a string is requested, so an int cell
            // holding 5 returns "5".
            if (typeof(typeTo) == System.Type.GetType("System.String") && o != null)
            {
                o = o.ToString();
            }
            // For non-string types, the stored object must be exactly typeTo. An int column read
            // as long fails this unboxing cast.
            return (typeTo)o;
        }

        /// <summary>
        /// Returns null instead of throwing when the DataSet is null or no table has that key.
        /// </summary>
        public static DataTable getDataTable(DataSet ds, string ControlName, eBlockType type)
        {
            string tableName = String.Format("{0}_{1}", type, ControlName);
            if (ds != null && ds.Tables[tableName] != null)
            {
                return ds.Tables[tableName];
            }
            else
            {
                return null;
            }
        }
    }
}
