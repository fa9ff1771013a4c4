using System.Data.SqlClient;

namespace Bramero.Tools.DataAccess
{
    public static partial class DataAccess
    {
        /// <summary>
        /// Sets on a just-opened connection the session option that SqlClient leaves off and SQL Server's
        /// own tools turn on (ARITHABORT), so that commands run as they do where they were written. It is
        /// set after every Open because a pooled connection comes back reset.
        /// </summary>
        public static void ReconfigureConnection(SqlConnection connection)
        {
            using (SqlCommand command = new SqlCommand("SET ARITHABORT ON", connection))
            {
                command.ExecuteNonQuery();
            }
        }
    }
}
