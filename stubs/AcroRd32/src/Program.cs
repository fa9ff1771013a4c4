// Stand-in for the Acrobat reader (AcroRd32.exe) as the Printer add-in (013) starts it:
//   AcroRd32.exe /h /t /o "<file>" "<printer>"
// /t prints <file> on <printer> and exits: the file goes to that CUPS queue with `lp -d <printer> <file>`
// (CUPS converts the PDF for the queue). Other switches (/h hidden, /o no open dialog) change nothing here.
// The add-in finds this program under the registry key
// HKLM\SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\AcroRd32.exe (default value).
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace AcroRd32
{
    static class Program
    {
        static int Main(string[] args)
        {
            bool print = false;
            List<string> names = new List<string>();
            foreach (string arg in args)
            {
                // Switches are a slash and one letter (/t, /h, /o, /p ...); a path here starts with a slash too.
                if (arg.Length == 2 && arg[0] == '/')
                    print |= arg.Equals("/t", StringComparison.OrdinalIgnoreCase);
                else
                    names.Add(arg);
            }
            if (!print || names.Count < 2)
            {
                Console.Error.WriteLine("usage: AcroRd32.exe /t <file> <printer>");
                return 2;
            }
            ProcessStartInfo info = new ProcessStartInfo("lp", string.Format("-d \"{0}\" \"{1}\"", names[1], names[0])) { UseShellExecute = false };
            using (Process lp = Process.Start(info))
            {
                lp.WaitForExit();
                return lp.ExitCode;
            }
        }
    }
}
