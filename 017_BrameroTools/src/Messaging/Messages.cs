using System;
using System.IO;
using System.Reflection;

namespace Bramero.Tools.Messaging
{
    /// <summary>
    /// Log programu: linie "yyyy-MM-dd HH:mm:ss tekst" w pliku "&lt;nazwa MyAssembly&gt;.log" obok programu
    /// (tekst przychodzi już z oznaczeniem [I] [W] [E] [D] [C] [T], jak w RestAPIExe.Shareds); po przekroczeniu
    /// 256000 bajtów plik przechodzi do LogArchive/&lt;nazwa&gt;_yyyy-MM-dd_HHmm.log (jak log komunikatora).
    /// </summary>
    public static partial class Messages
    {
        const string LogTimeFormat = "yyyy-MM-dd HH:mm:ss";
        const long LogMaxSize = 256000;
        static readonly object logLock = new object();

        static Assembly pMyAssembly;

        /// <summary>
        /// Program, którego nazwa nadaje nazwę plikowi logu (zwykle Assembly.GetEntryAssembly()); gdy go nie
        /// ustawiono albo proces nie ma programu wejściowego (np. domena hosta testów), ta biblioteka.
        /// </summary>
        public static Assembly MyAssembly
        {
            get { return pMyAssembly ?? typeof(Messages).Assembly; }
            set { pMyAssembly = value; }
        }

        public static void ToLog(string vText)
        {
            string name = MyAssembly.GetName().Name;
            string line = string.Format("{0} {1}", DateTime.Now.ToString(LogTimeFormat, System.Globalization.CultureInfo.InvariantCulture), vText);
            lock (logLock)
            {
                try
                {
                    string fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name + ".log");
                    using (StreamWriter sw = new StreamWriter(fileName, true))
                        sw.WriteLine(line);

                    if (new FileInfo(fileName).Length > LogMaxSize)
                    {
                        string archive = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LogArchive");
                        Directory.CreateDirectory(archive);
                        File.Move(fileName, Path.Combine(archive, string.Format("{0}_{1}.log", name, DateTime.Now.ToString("yyyy-MM-dd_HHmm"))));
                    }
                }
                catch
                { }
            }
        }

        /// <summary>Wyjątek do logu jako wpis [E] z nazwą i wersją MyAssembly.</summary>
        public static void Error(Exception ex)
        {
            ToLog(string.Format("[E] {0} {1}: {2}", MyAssembly.GetName().Name, MyAssembly.GetName().Version, ex));
        }
    }
}
