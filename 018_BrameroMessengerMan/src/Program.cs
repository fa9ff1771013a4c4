using System;
using System.Threading;
using System.Windows.Forms;
using Bramero.Messenger.Lib;

namespace Bramero.Messenger.Man
{
    /// <summary>
    /// Start usługi: tworzy Starter, uruchamia go i czeka na Ctrl+C lub SIGTERM (koniec wejścia go nie zatrzymuje, jak usługi), potem go zatrzymuje.
    /// Z przełącznikiem otwiera okno zamiast usługi: /sms (frmSMS) albo /view &lt;ProfileID&gt; (frmViewMsg);
    /// okna same wczytują Settings.cfm (Shareds.MySettings) przy otwarciu.
    /// </summary>
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length == 1 && args[0] == "/sms")
            {
                Application.Run(new frmSMS());
                return 0;
            }
            if (args.Length == 2 && args[0] == "/view")
            {
                Application.Run(new frmViewMsg { Profile = args[1] });
                return 0;
            }

            Starter starter = new Starter();
            starter.Start();

            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            new Thread(() => { Mono.Unix.UnixSignal.WaitAny(new[] { new Mono.Unix.UnixSignal(Mono.Unix.Native.Signum.SIGTERM) }); stop.Set(); }) { IsBackground = true }.Start();
            stop.WaitOne();

            starter.Stop();
            return 0;
        }
    }
}
