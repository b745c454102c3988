// Stand-in of the game's in-house ad server: "AdServer [--port N]" serves until stdin closes or Ctrl+C.
using System;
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
            Thread stdin = new Thread(delegate () { while (Console.In.ReadLine() != null) { } done.Set(); });
            stdin.IsBackground = true;
            stdin.Start();

            done.WaitOne();
            server.Stop();
            return 0;
        }
    }
}
