// Small replacement for the patched iTextSharp build used by Bramero.Messenger.Lib, written for this
// suite with only the members the suite calls. The PDF work is done by the served
// iTextSharp.LGPLv2.Core package (extern alias itextlgpl).
extern alias itextlgpl;

using System.IO;

namespace iTextSharp.text.pdf
{
    /// <summary>
    /// Writes a Document as PDF to a stream.
    /// </summary>
    public class PdfWriter
    {
        readonly itextlgpl::iTextSharp.text.pdf.PdfWriter inner;

        PdfWriter(itextlgpl::iTextSharp.text.pdf.PdfWriter inner)
        {
            this.inner = inner;
        }

        /// <summary>
        /// Attaches a writer to the document: what is added to the document after Open is written
        /// to os, and the PDF is finished by Document.Close.
        /// </summary>
        public static PdfWriter GetInstance(Document document, Stream os)
        {
            return new PdfWriter(itextlgpl::iTextSharp.text.pdf.PdfWriter.GetInstance(document.Inner, os));
        }
    }
}
