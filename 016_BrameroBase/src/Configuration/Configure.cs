namespace Bramero.Base.Configuration
{
    /// <summary>
    /// Process-wide settings of the data layer; the host sets the connection string before any data call.
    /// </summary>
    public static partial class Configure
    {
        public static string ConnectionStringMSSQL { get; set; }
    }
}
