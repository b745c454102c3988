// Stand-in of the game's in-house ad server: a tiny HTTP/1.1 server for proxy-form and origin-form GETs on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace AdServer
{
    public class Server
    {
        // The four ads: click URL, then image URL (or shown URL + "mmittag" + download URL).
        static readonly string[,] Ads =
        {
            { "http://www.ads.example/UC.ASPX?type=7_elnonor", "http://www.ads.example/ads/banner.png" },
            { "5550100_call", "http://www.ads.example/ads/banner.png" },
            { "5550100#_#Hello_SMS", "http://www.ads.example/ads/banner.gif" },
            { "http://www.ads.example/UC.ASPX?type=9", "http://www.ads.example/ads/banner.pngmmittaghttp://www.ads.example/ads/banner.png" },
        };

        readonly int requestedPort;
        int adsAnswered;
        TcpListener listener;
        Thread acceptThread;
        volatile bool running;

        public List<string> Requests = new List<string>();
        public int Port { get; private set; }

        public Server(int port)
        {
            requestedPort = port;
        }

        public void Start()
        {
            listener = new TcpListener(IPAddress.Loopback, requestedPort);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            running = true;
            acceptThread = new Thread(AcceptLoop);
            acceptThread.IsBackground = true;
            acceptThread.Start();
        }

        public void Stop()
        {
            running = false;
            if (listener != null) listener.Stop();
            if (acceptThread != null) acceptThread.Join();
        }

        void AcceptLoop()
        {
            while (running)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (Exception) { break; }
                ThreadPool.QueueUserWorkItem(delegate { Handle(client); });
            }
        }

        void Handle(TcpClient client)
        {
            try
            {
                using (client)
                {
                    NetworkStream stream = client.GetStream();
                    stream.ReadTimeout = 5000;
                    string head = ReadHead(stream);
                    string[] parts = head.Split('\r', '\n')[0].Split(' ');
                    if (parts.Length < 2) return;
                    string target = parts[1];
                    lock (Requests) Requests.Add(target);
                    Console.WriteLine("[ad server] " + parts[0] + " " + target);
                    Answer(stream, target);
                }
            }
            catch (Exception) { }
        }

        static string ReadHead(NetworkStream stream)
        {
            StringBuilder head = new StringBuilder();
            int b;
            while (head.Length < 16384 && (b = stream.ReadByte()) >= 0)
            {
                head.Append((char)b);
                if (head.Length >= 4 && head.ToString(head.Length - 4, 4) == "\r\n\r\n") break;
            }
            return head.ToString();
        }

        void Answer(NetworkStream stream, string target)
        {
            // Proxy form "http://host/path?query" or origin form "/path?query".
            string path = target;
            int scheme = path.IndexOf("://");
            if (scheme >= 0)
            {
                int slash = path.IndexOf('/', scheme + 3);
                path = slash >= 0 ? path.Substring(slash) : "/";
            }
            int mark = path.IndexOf('?');
            if (mark >= 0) path = path.Substring(0, mark);

            if (path == "/adsserver/android/get_largebanner_android.aspx")
            {
                // The ads in turn, by the number of ad requests answered so far.
                int ad = (Interlocked.Increment(ref adsAnswered) - 1) % 4;
                Send(stream, 200, "OK", "text/plain", Encoding.ASCII.GetBytes(Ads[ad, 0] + "<br/>" + Ads[ad, 1]));
            }
            else if (path == "/ads/banner.png" || path == "/ads/banner.gif")
            {
                string file = Path.Combine(AppContext.BaseDirectory, "ads", path.Substring(5));
                Send(stream, 200, "OK", path.EndsWith(".png") ? "image/png" : "image/gif", File.ReadAllBytes(file));
            }
            else
            {
                Send(stream, 404, "Not Found", "text/plain", Encoding.ASCII.GetBytes("not found: " + path));
            }
        }

        static void Send(NetworkStream stream, int code, string reason, string type, byte[] body)
        {
            string head = "HTTP/1.1 " + code + " " + reason + "\r\nContent-Type: " + type
                + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
            byte[] headBytes = Encoding.ASCII.GetBytes(head);
            stream.Write(headBytes, 0, headBytes.Length);
            stream.Write(body, 0, body.Length);
            stream.Flush();
        }
    }
}
