// Small replacement for the patched iTextSharp build used by Bramero.Messenger.Lib, written for this
// suite with only the members the suite calls. The HTML parsing is done by the served
// iTextSharp.LGPLv2.Core package (its class HtmlWorker, extern alias itextlgpl).
extern alias itextlgpl;

using System.IO;

namespace iTextSharp.text.html.simpleparser
{
    /// <summary>
    /// Parses simple HTML and adds the resulting elements to a Document.
    /// </summary>
    public class HTMLWorker
    {
        readonly itextlgpl::iTextSharp.text.html.simpleparser.HtmlWorker inner;

        public HTMLWorker(Document document)
        {
            inner = new itextlgpl::iTextSharp.text.html.simpleparser.HtmlWorker(document.Inner);
        }

        /// <summary>
        /// Reads the HTML from reader and adds it to the document, which must be open.
        /// </summary>
        public void Parse(TextReader reader)
        {
            inner.Parse(reader);
        }
    }
}
