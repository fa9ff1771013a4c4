// Stand-in for Spire.PDF's PdfDocument, with only what the Printer add-in (013) calls: LoadFromFile,
// PrinterName and PrintDocument. The pages of the loaded PDF are rasterised by Ghostscript (gs, from
// Debian) and the PrintDocument draws one page image per printed page, so PrintDocument.Print() goes
// the way Mono prints (libgdiplus PostScript to the CUPS queue). Mono keeps its printers and the spool
// file of the job under way in static state, so the document is created, its printer named and printed
// under one lock, shared with PrinterBase through the object typeof(PrinterSettings).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Threading;

namespace Spire.Pdf
{
    public enum FileFormat
    {
        PDF
    }

    public class PdfDocument
    {
        const int Dpi = 100;
        readonly List<Image> pages = new List<Image>();
        static readonly object printingLock = typeof(PrinterSettings);
        readonly PrintDocument printDocument;
        int nextPage;

        public PdfDocument()
        {
            lock (printingLock)
                printDocument = new PrintDocument { PrintController = new OneAtATimePrintController() };
            printDocument.BeginPrint += (s, e) => nextPage = 0;
            printDocument.PrintPage += PrintPage;
        }

        /// <summary>Reads the PDF's pages (as images at 100 dpi); throws when the file is not a readable PDF.</summary>
        public void LoadFromFile(string filename, FileFormat fileFormat)
        {
            string dir = Path.Combine(Path.GetTempPath(), "spire_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                ProcessStartInfo info = new ProcessStartInfo("gs", string.Format("-q -dNOPAUSE -dBATCH -dSAFER -sDEVICE=png16m -r{0} -sOutputFile=\"{1}\" \"{2}\"",
                    Dpi, Path.Combine(dir, "page%04d.png"), filename))
                { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
                using (Process gs = Process.Start(info))
                {
                    string output = gs.StandardOutput.ReadToEnd() + gs.StandardError.ReadToEnd();
                    gs.WaitForExit();
                    string[] files = Directory.GetFiles(dir, "page*.png");
                    if (gs.ExitCode != 0 || files.Length == 0)
                        throw new IOException(string.Format("Cannot load the PDF file '{0}': {1}", filename, output.Trim()));
                    Array.Sort(files, StringComparer.Ordinal);
                    pages.Clear();
                    foreach (string file in files)
                        pages.Add(new Bitmap(new MemoryStream(File.ReadAllBytes(file))));
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        public string PrinterName
        {
            get { return printDocument.PrinterSettings.PrinterName; }
            set { lock (printingLock) printDocument.PrinterSettings.PrinterName = value; }
        }

        public PrintDocument PrintDocument
        {
            get { return printDocument; }
        }

        // Each page image at its own size (the graphics unit is 1/100 inch).
        void PrintPage(object sender, PrintPageEventArgs e)
        {
            OneAtATimePrintController.Step(() =>
            {
                Image page = pages[nextPage++];
                e.Graphics.DrawImage(page, 0, 0, page.Width * 100 / Dpi, page.Height * 100 / Dpi);
                e.HasMorePages = nextPage < pages.Count;
            });
        }

        /// <summary>
        /// Mono's StandardPrintController with the lock held from the start of the print to its end: a step
        /// that throws gives the lock back, so that the other threads go on printing.
        /// </summary>
        class OneAtATimePrintController : PrintController
        {
            readonly PrintController standard = new StandardPrintController();

            public override void OnStartPrint(PrintDocument document, PrintEventArgs e)
            {
                Monitor.Enter(printingLock);
                Step(() => standard.OnStartPrint(document, e));
            }

            public override Graphics OnStartPage(PrintDocument document, PrintPageEventArgs e)
            {
                Graphics graphics = null;
                Step(() => graphics = standard.OnStartPage(document, e));
                return graphics;
            }

            public override void OnEndPage(PrintDocument document, PrintPageEventArgs e)
            {
                Step(() => standard.OnEndPage(document, e));
            }

            public override void OnEndPrint(PrintDocument document, PrintEventArgs e)
            {
                try
                {
                    standard.OnEndPrint(document, e);
                }
                finally
                {
                    Monitor.Exit(printingLock);
                }
            }

            internal static void Step(Action step)
            {
                try
                {
                    step();
                }
                catch
                {
                    Monitor.Exit(printingLock);
                    throw;
                }
            }
        }
    }
}
