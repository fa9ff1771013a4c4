// PrinterBase.Shareds: the members the Printer add-in (013) calls. Printers are reached the way Mono
// reaches them here: System.Drawing.Printing.PrinterSettings, which lists the CUPS queues through
// libcups (on this machine CUPS with a cups-pdf queue).
using Bramero.Tools.Messaging;
using System.Drawing.Printing;

namespace PrinterBase
{
    public static class Shareds
    {
        public enum eMsgType : int
        {
            eInformation,
            eException,
            eWarning,
            eDebug,
            eConfig,
            eDebugTime
        }

        /// <summary>
        /// Wpis do logu programu (Bramero.Tools.Messaging.Messages) z oznaczeniem [I] [E] [W] [D] [C] [T].
        /// </summary>
        public static void ToLog(string vText, eMsgType MsgType)
        {
            string ret = "";
            switch (MsgType)
            {
                case eMsgType.eConfig: ret = "[C]"; break;
                case eMsgType.eDebug: ret = "[D]"; break;
                case eMsgType.eException: ret = "[E]"; break;
                case eMsgType.eInformation: ret = "[I]"; break;
                case eMsgType.eWarning: ret = "[W]"; break;
                case eMsgType.eDebugTime: ret = "[T]"; break;
            }
            Messages.ToLog(string.Format("{0} {1}", ret, vText));
        }

        /// <summary>
        /// Nazwa drukarki domyślnej systemu (pod Mono: domyślna kolejka CUPS).
        /// </summary>
        public static string DefaultPrinterName()
        {
            lock (printingLock)
                return new PrinterSettings().PrinterName;
        }

        /// <summary>
        /// Drukowanie Mono trzyma listę drukarek i plik bufora bieżącego zadania w stanie statycznym, więc
        /// do niego wchodzi jeden wątek naraz. Ten sam obiekt (typ PrinterSettings, widoczny bez wzajemnych
        /// referencji) blokuje też PdfDocument (Spire.Pdf) przy tworzeniu dokumentu, nazwie drukarki i Print().
        /// </summary>
        static readonly object printingLock = typeof(PrinterSettings);

        /// <summary>
        /// Czy drukarka o podanej nazwie jest zainstalowana (jest wśród kolejek, które widzi system).
        /// </summary>
        public static bool PrinterStatus(string printerName)
        {
            lock (printingLock)
                foreach (string installed in PrinterSettings.InstalledPrinters)
                {
                    if (installed == printerName)
                        return true;
                }
            return false;
        }
    }
}
