using System;
using System.Threading;
using Bramero.Messenger.Lib;

namespace Bramero.Messenger.Man
{
    /// <summary>
    /// Start usługi: tworzy Starter, uruchamia go i czeka na Ctrl+C, koniec wejścia lub SIGTERM, potem go zatrzymuje.
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            Starter starter = new Starter();
            starter.Start();

            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            new Thread(() => { Mono.Unix.UnixSignal.WaitAny(new[] { new Mono.Unix.UnixSignal(Mono.Unix.Native.Signum.SIGTERM) }); stop.Set(); }) { IsBackground = true }.Start();
            new Thread(() => { while (Console.In.ReadLine() != null) { } stop.Set(); }) { IsBackground = true }.Start();
            stop.WaitOne();

            starter.Stop();
            return 0;
        }
    }
}
