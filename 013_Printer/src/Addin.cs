/*
 * Prints the PDF attachments of a queued message item to a Windows printer, as an IAMAddin plugin.
 * The constructor builds the control configuration from an embedded resource, and the host must
 * set Settings before calling doSend. doSend reads the printer name and the print method from that
 * profile, then checks the printer. For each attachment it loads the file bytes from the database
 * and prints them one of three ways: raw spooler bytes, an external reader process, or Spire.Pdf.
 * Results go into the item's F_ErrorMessage. The item is marked Sended only when at least one file
 * printed.
 */
using Bramero.Base.Data;
using Bramero.Messenger.Data;
using Bramero.Messenger.Interface;
using Bramero.Tools.DataBase;
using Bramero.Tools.Messaging;
using Bramero.Tools.Settings;
using Microsoft.Win32;
using PdfSharp.Pdf.IO;
using PrinterBase;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using static PrinterBase.Shareds;

namespace Printer
{
    public class Addin : IAMAddin
    {
        /// <summary>
        /// Mail profile supplied by the host; doSend dereferences it immediately, so it must be
        /// non-null before the first send.
        /// </summary>
        private dtNL_MailsProfiles pSettings;
        private ControlCollection pConfig;
        private ConfigSettingsDatabase pGlobalSettings;
        /// <summary>
        /// Empty until the host sets ProfileID; ToLog puts it in square brackets at the start of
        /// every log line.
        /// </summary>
        private string pProfileID = "";
        private string _PrinterName = string.Empty;
        /// <summary>
        /// Only an initial value: doSend overwrites it on every call from F_POP3Server, falling
        /// back to "SPR".
        /// </summary>
        private string _PDFmethod = "ACR";
        /// <summary>
        /// Messages.MyAssembly is set before the configuration loads, ahead of any logging. If the
        /// resource cannot be read, the failure is logged and an empty collection is built, so
        /// Configure is never left null.
        /// </summary>
        public Addin()
        {
            Messages.MyAssembly = Assembly.GetEntryAssembly();
            try
            {
                loadConfig("Printer.Interface.Printer.txt");
            }
            catch (Exception ex)
            {
                ToLog(string.Format("Błąd ładowania Interface dla VC\r\n{0}", ex), eMsgType.eException);
                pConfig = new ControlCollection(this);
            }
        }

        public ControlCollection Configure { get => pConfig; set => pConfig = value; }
        public string ProfileID { get => pProfileID; set => pProfileID = value; }
        public dtNL_MailsProfiles Settings { get => pSettings; set => pSettings = value; }
        public ConfigSettingsDatabase GlobalSettings { get => pGlobalSettings; set => pGlobalSettings = value; }

        /// <summary>
        /// Only sending is handled by this add-in; fetching and status queries throw.
        /// </summary>
        public void doGet(ref dtNL_Mails item)
        {
            throw new NotImplementedException();
        }

        public void doStatus(ref dtNL_Mails item)
        {
            throw new NotImplementedException();
        }

        public void doSend(ref dtNL_Mails item)
        {
            // The profile's F_SMTPServer field holds the printer name here; when it is empty the
            // name from DefaultPrinterName is used.
            _PrinterName = pSettings.F_SMTPServer;
            if (string.IsNullOrEmpty(_PrinterName))
            {
                _PrinterName = DefaultPrinterName();
            }
            _PDFmethod = pSettings.F_POP3Server;
            if (string.IsNullOrEmpty(_PDFmethod))
            {
                _PDFmethod = "SPR";
            }
            // If the printer is unavailable, no attachment is touched: the item gets one error
            // count and a message, and its status is left unchanged.
            if (PrinterStatus(_PrinterName))
            {
                dtNL_MailsAttach[] mailAttaches = dtNL_MailsAttach.DB_GetByMailID(item.F_MailID);
                bool printed = false;
                foreach (dtNL_MailsAttach attach in mailAttaches)
                {
                    dtSYFiles fileInfo = dtSYFiles.DB_GetByID2(attach.F_FileID2);
                    // An attachment whose file record is missing is skipped without logging or an
                    // error message.
                    if (fileInfo != null)
                    {
                        int copies = 0;
                        // The copy count comes from the subject text: "3" gives 3, while "0",
                        // "-2", "abc" or empty all fall back to 1.
                        int.TryParse(item.F_Subject, out copies);
                        if (copies < 1)
                        {
                            copies = 1;
                        }
                        // The upper-casing makes ".pdf" and ".Pdf" both match; any other extension
                        // is reported as unsupported.
                        string ext = Path.GetExtension(fileInfo.F_FileName).ToUpper();
                        if (ext == ".PDF")
                        {
                            ToLog(string.Format("Plik {0}", fileInfo.F_FileName), eMsgType.eDebug);
                            try
                            {
                                // The file ID is written first, so a success adds "Printed" to the
                                // same line and a failure adds its message after the ID.
                                item.F_ErrorMessage += string.Format("FileID2='{0}' ", fileInfo.F_FileID2);
                                // Only the bare file name is kept under the temp folder, so two
                                // attachments with the same name reuse one path; that is why ACR
                                // and SPR delete any existing copy before writing.
                                string tempFile = Path.Combine(Path.GetTempPath(), Path.GetFileName(fileInfo.F_FileName));
                                System.IO.MemoryStream ms;
                                switch (_PDFmethod)
                                {
                                    case "RAW":
                                        IntPtr ptrBytes = new IntPtr(0);
                                        // SendBytesToPrinter takes a pointer, so the bytes are
                                        // copied into unmanaged memory and freed right after the
                                        // call returns.
                                        ptrBytes = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(fileInfo.F_img.Length);
                                        System.Runtime.InteropServices.Marshal.Copy(fileInfo.F_img, 0, ptrBytes, fileInfo.F_img.Length);
                                        bool rawSent = RawPrinterHelper.SendBytesToPrinter(_PrinterName, ptrBytes, fileInfo.F_img.Length);
                                        System.Runtime.InteropServices.Marshal.FreeCoTaskMem(ptrBytes);
                                        // RAW counts as printed only when SendBytesToPrinter
                                        // reports success.
                                        if (rawSent)
                                        {
                                            item.F_ErrorMessage += string.Format("Printed\r\n");
                                            printed = true;
                                        }
                                        break;
                                    case "ACR":
                                        // ACR writes the bytes to the temp file and hands the path
                                        // to PrintPDF, which runs the reader once per copy and
                                        // deletes the file afterwards.
                                        ms = new MemoryStream();
                                        ms.Write(fileInfo.F_img, 0, fileInfo.F_img.Length);
                                        if (File.Exists(tempFile))
                                        {
                                            File.Delete(tempFile);
                                        }
                                        using (FileStream fs = File.OpenWrite(tempFile))
                                        {
                                            ms.WriteTo(fs);
                                            ms.Close();
                                            fs.Flush();
                                            fs.Close();
                                        }
                                        if (File.Exists(tempFile))
                                        {
                                            ToLog(string.Format("Zapisany plik {0}", tempFile), eMsgType.eDebug);
                                        }
                                        if (PrintPDF(tempFile, copies))
                                        {
                                            item.F_ErrorMessage += string.Format("Printed\r\n");
                                            printed = true;
                                        }
                                        break;
                                    case "MIG":
                                        ms = new MemoryStream();
                                        ms.Write(fileInfo.F_img, 0, fileInfo.F_img.Length);
                                        ms.Position = 0;
                                        PdfSharp.Pdf.PdfDocument doc = PdfReader.Open(ms, PdfDocumentOpenMode.Import);
                                        MigraDoc.Rendering.DocumentRenderer renderer = new MigraDoc.Rendering.DocumentRenderer(new MigraDoc.DocumentObjectModel.Document());
                                        break;
                                    case "SPR":
                                        // SPR uses the same temp-file step as ACR, but prints
                                        // in-process through Spire.Pdf and deletes the file in its
                                        // own finally.
                                        ms = new MemoryStream();
                                        ms.Write(fileInfo.F_img, 0, fileInfo.F_img.Length);
                                        if (File.Exists(tempFile))
                                        {
                                            File.Delete(tempFile);
                                        }
                                        using (FileStream fs = File.OpenWrite(tempFile))
                                        {
                                            ms.WriteTo(fs);
                                            ms.Close();
                                            fs.Flush();
                                            fs.Close();
                                        }
                                        if (File.Exists(tempFile))
                                        {
                                            ToLog(string.Format("Zapisany plik {0}", tempFile), eMsgType.eDebug);
                                        }
                                        try
                                        {
                                            Spire.Pdf.PdfDocument pdfFile = new Spire.Pdf.PdfDocument();
                                            pdfFile.LoadFromFile(tempFile, Spire.Pdf.FileFormat.PDF);
                                            pdfFile.PrinterName = _PrinterName;
                                            // Setting DocumentName to the temp path gives the
                                            // print job that name in the Windows print queue.
                                            System.Drawing.Printing.PrintDocument printDoc = pdfFile.PrintDocument;
                                            printDoc.DocumentName = tempFile;
                                            printDoc.Print();
                                            ToLog(string.Format("Plik {0} wysłany do drukarki {1}", tempFile, _PrinterName), eMsgType.eDebug);
                                            // A file counts as printed once Print returns without
                                            // an exception.
                                            printed = true;
                                        }
                                        catch (Exception ex)
                                        {
                                            // Spire errors are tagged so they can be told apart
                                            // from the general per-file failures caught below.
                                            item.F_ErrorMessage += string.Format("[Spire.PDF] FileID2='{0}' {1}\r\n", fileInfo.F_FileID2, ex.Message);
                                            ToLog(string.Format("[Spire.PDF] plik '{0}' {1}\r\n", tempFile, ex.Message), eMsgType.eException);
                                        }
                                        finally
                                        {
                                            File.Delete(tempFile);
                                        }
                                        break;
                                    // An unrecognised method string is reported for every PDF
                                    // attachment, and none of them prints.
                                    default:
                                        ToLog(string.Format("nierozpoznany sposób wydruku PDF [{0}]", _PDFmethod), eMsgType.eWarning);
                                        item.F_ErrorMessage += string.Format("FileID2='{0}' nierozpoznany sposób wydruku PDF [{1}]\r\n", fileInfo.F_FileID2, _PDFmethod);
                                        break;
                                }
                            }
                            catch (Exception ex)
                            {
                                // Any exception from one attachment is recorded here and the loop
                                // moves on to the next file, so one bad file does not stop the
                                // rest.
                                item.F_ErrorMessage += string.Format("FileID2='{0}' {1}\r\n", fileInfo.F_FileID2, ex.Message);
                                ToLog(string.Format("[doSend] FileID2='{0}' {1}\r\n", fileInfo.F_FileID2, ex.Message), eMsgType.eException);
                            }
                        }
                        else
                        {
                            ToLog(string.Format("nie obsługiwane rozszerzenie pliku [{0}]", fileInfo.F_FileName), eMsgType.eWarning);
                            item.F_ErrorMessage += string.Format("FileID2='{0}' {1} niewspierane\r\n", fileInfo.F_FileID2, ext);
                        }
                    }
                }
                // Any single success marks the whole item sent, even if other attachments failed;
                // their errors stay in F_ErrorMessage.
                if (printed)
                {
                    item.F_Status = dtNL_Mails.Status.Sended.ToString();
                }
            }
            else {
                ToLog(string.Format("Drukarka {0} niedostępna", _PrinterName), eMsgType.eWarning);
                  item.F_ErrorCount += 1;
                item.F_ErrorMessage += string.Format("Drukarka {0} niedostępna\r\n", _PrinterName);
            }
        }
        /// <summary>
        /// Builds pConfig from a manifest resource read by its full name. An empty name returns
        /// without assigning pConfig. A missing resource yields a null stream, so the StreamReader
        /// throws and the constructor's catch takes over.
        /// </summary>
        void loadConfig(string resFile)
        {
            if (resFile == null || resFile.Length == 0) return;
            using (Stream file = Assembly.GetExecutingAssembly().GetManifestResourceStream(resFile))
            using (StreamReader reader = new StreamReader(file))
            {
                pConfig = new ControlCollection(reader);
            }
        }
        /// <summary>
        /// Returns true once every copy's process has been started and waited on without an
        /// exception. It always deletes pdfFileName at the end, whether printing succeeded or not.
        /// </summary>
        bool PrintPDF(string pdfFileName, int vCopies)
        {
            Boolean ret = false;
            if (vCopies < 1)
            {
                vCopies = 1;
            }
            // For example, file C:\Temp\a.pdf and printer P1 give: /h /t /o "C:\Temp\a.pdf" "P1".
            String args = string.Format("/h /t /o \"{0}\" \"{1}\"", pdfFileName, _PrinterName);
            // The executable path is the default value of the App Paths key for AcroRd32.exe. This
            // lookup sits before the try, so an exception here goes to doSend's per-file catch
            // rather than this method's.
            string acroReaderPath = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\AcroRd32.exe").GetValue("").ToString();
            try
            {
                // Each copy gets its own process, waited on for up to 5000 ms and killed if still
                // running. For example, 2 copies take at most about 10 seconds.
                for (int p = 0; p < vCopies; p++)
                {
                    ToLog(string.Format("[PrintPDF.cmd] '{0}' {1}", acroReaderPath, args), eMsgType.eDebug);
                    Process process = Process.Start(new ProcessStartInfo(acroReaderPath, args) { UseShellExecute = false, CreateNoWindow = true });
                    process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    if (!process.HasExited)
                    {
                        process.WaitForExit(5000);
                    }
                    ToLog("process.Kill()", eMsgType.eDebug);
                    if (!process.HasExited)
                    {
                        process.Kill();
                    }
                }
                ret = true;
            }
            catch (Exception ex)
            {
                ToLog(string.Format("[PrintPDF] błąd\r\n{0}", ex), eMsgType.eException);
            }
            finally
            {
                File.Delete(pdfFileName);
            }
            return ret;
        }
        /// <summary>
        /// Every message is tagged with the profile ID: profile "P1" and text "x" log as "[P1] x".
        /// </summary>
        void ToLog(string vText, eMsgType MsgType)
        {
            Shareds.ToLog(string.Format("[{0}] {1}", pProfileID, vText), MsgType);
        }
        static System.Text.Encoding encode = System.Text.Encoding.GetEncoding("iso-8859-2");
    }

}
