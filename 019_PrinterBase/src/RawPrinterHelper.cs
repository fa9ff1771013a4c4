// PrinterBase.RawPrinterHelper: sends bytes to a printer unchanged (the spooler's RAW datatype). On
// this machine the printer is a CUPS queue, and the bytes go to it through CUPS's own client:
// `lp -d <queue>`, with the bytes on its standard input; CUPS types them and filters them for the queue.
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using static PrinterBase.Shareds;

namespace PrinterBase
{
    public class RawPrinterHelper
    {
        /// <summary>
        /// Wysyła dwCount bajtów spod pBytes do drukarki szPrinterName bez przetwarzania; true, gdy kolejka przyjęła zadanie.
        /// </summary>
        public static bool SendBytesToPrinter(string szPrinterName, IntPtr pBytes, Int32 dwCount)
        {
            byte[] bytes = new byte[dwCount];
            Marshal.Copy(pBytes, bytes, 0, dwCount);
            ProcessStartInfo info = new ProcessStartInfo("lp", string.Format("-d \"{0}\"", szPrinterName))
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (Process lp = Process.Start(info))
            {
                lp.StandardInput.BaseStream.Write(bytes, 0, dwCount);
                lp.StandardInput.Close();
                string output = lp.StandardOutput.ReadToEnd();
                string error = lp.StandardError.ReadToEnd();
                lp.WaitForExit();
                if (lp.ExitCode != 0)
                {
                    ToLog(string.Format("[SendBytesToPrinter] drukarka {0}: {1}", szPrinterName, error.Trim()), eMsgType.eException);
                    return false;
                }
                ToLog(string.Format("[SendBytesToPrinter] {0}", output.Trim()), eMsgType.eDebug);
                return true;
            }
        }
    }
}
