using System.Data;
using System.Data.SqlClient;

namespace Bramero.Base.Data
{
    public static partial class DataReader
    {
        /// <summary>The first result set of the procedure, as a table (empty when it has no rows).</summary>
        public static DataTable MSSQL_DBDT_Get(string proc, params SqlParameter[] p)
        {
            return Fill(proc, p);
        }
    }
}
