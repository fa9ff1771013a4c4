// Stand-in for SAP Crystal Reports .NET: the export of a ReportDocument (see ReportDocument.cs).
// Each format gets the document's lines in its simplest form: PDF through PDFsharp (DejaVu Sans),
// Excel as a SpreadsheetML 2003 workbook, Word as a WordprocessingML 2003 document, and RTF.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using CrystalDecisions.Shared;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace CrystalDecisions.CrystalReports.Engine
{
    internal static class Export
    {
        internal static Stream Write(ReportDocument report, ExportFormatType formatType)
        {
            List<string> lines = report.Lines();
            MemoryStream output = new MemoryStream();
            // A format without a case here gives an empty stream in this stub. Crystal Reports
            // exports further formats, such as plain text and comma-separated values.
            switch (formatType)
            {
                case ExportFormatType.PortableDocFormat:
                    WritePdf(lines, output);
                    break;
                case ExportFormatType.Excel:
                    WriteExcel(lines, output);
                    break;
                case ExportFormatType.WordForWindows:
                    WriteWord(lines, output);
                    break;
                case ExportFormatType.RichText:
                    WriteRtf(lines, output);
                    break;
            }
            output.Position = 0;
            return output;
        }

        private static void WritePdf(List<string> lines, Stream output)
        {
            if (GlobalFontSettings.FontResolver == null)
                GlobalFontSettings.FontResolver = new DejaVuFontResolver();
            PdfDocument document = new PdfDocument();
            XFont font = new XFont("DejaVu Sans", 11);
            XGraphics page = null;
            double y = 0;
            foreach (string line in lines)
            {
                if (page == null || y > 800)
                {
                    page?.Dispose();
                    page = XGraphics.FromPdfPage(document.AddPage());
                    y = 50;
                }
                page.DrawString(line, font, XBrushes.Black, 50, y);
                y += 16;
            }
            page?.Dispose();
            document.Save(output, false);
        }

        private static void WriteExcel(List<string> lines, Stream output)
        {
            const string ss = "urn:schemas-microsoft-com:office:spreadsheet";
            using (XmlWriter xml = NewXml(output, "Excel.Sheet"))
            {
                xml.WriteStartElement("ss", "Workbook", ss);
                xml.WriteStartElement("ss", "Worksheet", ss);
                xml.WriteAttributeString("ss", "Name", ss, "Report");
                xml.WriteStartElement("ss", "Table", ss);
                foreach (string line in lines)
                {
                    xml.WriteStartElement("ss", "Row", ss);
                    xml.WriteStartElement("ss", "Cell", ss);
                    xml.WriteStartElement("ss", "Data", ss);
                    xml.WriteAttributeString("ss", "Type", ss, "String");
                    xml.WriteString(line);
                    xml.WriteEndElement();
                    xml.WriteEndElement();
                    xml.WriteEndElement();
                }
                xml.WriteEndDocument();
            }
        }

        private static void WriteWord(List<string> lines, Stream output)
        {
            const string w = "http://schemas.microsoft.com/office/word/2003/wordml";
            using (XmlWriter xml = NewXml(output, "Word.Document"))
            {
                xml.WriteStartElement("w", "wordDocument", w);
                xml.WriteStartElement("w", "body", w);
                foreach (string line in lines)
                {
                    xml.WriteStartElement("w", "p", w);
                    xml.WriteStartElement("w", "r", w);
                    xml.WriteElementString("w", "t", w, line);
                    xml.WriteEndElement();
                    xml.WriteEndElement();
                }
                xml.WriteEndDocument();
            }
        }

        private static XmlWriter NewXml(Stream output, string progId)
        {
            XmlWriter xml = XmlWriter.Create(output, new XmlWriterSettings { Encoding = new UTF8Encoding(false), CloseOutput = false });
            xml.WriteStartDocument(true);
            xml.WriteProcessingInstruction("mso-application", "progid=\"" + progId + "\"");
            return xml;
        }

        private static void WriteRtf(List<string> lines, Stream output)
        {
            StringBuilder rtf = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}\f0\fs22 ");
            foreach (string line in lines)
            {
                foreach (char c in line)
                {
                    if (c == '\\' || c == '{' || c == '}')
                        rtf.Append('\\').Append(c);
                    else if (c > 127)
                        rtf.Append(@"\u").Append((short)c).Append('?');
                    else
                        rtf.Append(c);
                }
                rtf.Append(@"\par ");
            }
            rtf.Append('}');
            byte[] bytes = Encoding.ASCII.GetBytes(rtf.ToString());
            output.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// PDFsharp finds no fonts by itself outside Windows: every face is DejaVu Sans from the
        /// system's font folder.
        /// </summary>
        private class DejaVuFontResolver : IFontResolver
        {
            public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
            {
                return new FontResolverInfo("DejaVuSans");
            }

            public byte[] GetFont(string faceName)
            {
                return File.ReadAllBytes("/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf");
            }
        }
    }
}
