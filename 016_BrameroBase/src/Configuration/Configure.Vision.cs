namespace Bramero.Base.Configuration
{
    public static partial class Configure
    {
        /// <summary>
        /// Lists of forms that allow paging are paged by the SQL server (ROW_NUMBER between
        /// @_PAGEFROM and @_PAGETO) instead of being loaded whole (Bramero.Vision.Lib.myObject).
        /// </summary>
        public static bool AllowSQLPaging { get; set; }

        /// <summary>
        /// The paged list carries its total row count in a COUNT(*) OVER() column instead of a second
        /// count query (Bramero.Vision.Lib.myObject).
        /// </summary>
        public static bool Adv_RowCount { get; set; }
    }
}
