// Stand-in of the game's in-house ad server: "AdServer [--port N]" serves until Ctrl+C or kill (SIGTERM), so it can run in the background.
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace AdServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 8089;
            if (args.Length == 2 && args[0] == "--port" && int.TryParse(args[1], out port)) { }
            else if (args.Length != 0)
            {
                Console.Error.WriteLine("usage: AdServer [--port N]");
                return 2;
            }

            Server server = new Server(port);
            server.Start();
            Console.WriteLine("ad server on 127.0.0.1:" + server.Port);

            ManualResetEvent done = new ManualResetEvent(false);
            Console.CancelKeyPress += delegate (object sender, ConsoleCancelEventArgs e) { e.Cancel = true; done.Set(); };
            using PosixSignalRegistration term = PosixSignalRegistration.Create(PosixSignal.SIGTERM, delegate (PosixSignalContext c) { c.Cancel = true; done.Set(); });

            done.WaitOne();
            server.Stop();
            return 0;
        }
    }
}
