// Small replacement for the patched iTextSharp build used by Bramero.Messenger.Lib, written for this
// suite with only the members the suite calls. The PDF work is done by the served
// iTextSharp.LGPLv2.Core package (extern alias itextlgpl).
extern alias itextlgpl;

namespace iTextSharp.text
{
    /// <summary>
    /// A PDF document: Open, Close, and the static connection string that the callers set before
    /// they create a document.
    /// </summary>
    public class Document
    {
        /// <summary>
        /// The SQL Server connection string of the suite's base library; the callers set it to
        /// Bramero.Base.Configuration.Configure.ConnectionStringMSSQL before each document.
        /// </summary>
        public static string BrameroBaseConnectionString { get; set; }

        internal readonly itextlgpl::iTextSharp.text.Document Inner = new itextlgpl::iTextSharp.text.Document();

        public void Open()
        {
            Inner.Open();
        }

        public void Close()
        {
            Inner.Close();
        }
    }
}
