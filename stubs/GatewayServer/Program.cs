// Stand-in for the trade gateway server (AGW, used by login type WM; APEX, used by login type HT),
// which cannot be had. It speaks the gateway client SDK framing (Meltatec.NortavelMsg, see
// stubs/Lib/Nortavel.cs) with the Meltatec protobuf contracts, keeps accounts, cash, positions,
// orders, trades and fund transfers in memory, starting from a data file, and answers the 13
// request types the client sends (reply type = request type + 1), plus the order-status (830108)
// and match (830138) pushes. The rules it applies are described in accounts.json and README.md.
//
// Usage: GatewayServer <port> <data file> [agw|apex]
//   port 0 picks a free port; the first line written is "listening on 127.0.0.1:<port> (<mode>)".
//   Lines read from standard input: "drop" closes every client connection (the listener stays),
//   "quit" stops the server; so does the end of a redirected standard input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Meltatec;

namespace GatewayServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2 || !int.TryParse(args[0], out int port))
            {
                Console.Error.WriteLine("usage: GatewayServer <port> <data file> [agw|apex]");
                return 2;
            }
            bool apex = args.Length > 2 && args[2].Equals("apex", StringComparison.OrdinalIgnoreCase);
            var gateway = new Gateway(GatewayData.Load(args[1]), apex);

            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("listening on 127.0.0.1:{0} ({1})", ((IPEndPoint)listener.LocalEndpoint).Port, apex ? "apex" : "agw");

            var connections = new List<Connection>();
            var stdin = new Thread(() =>
            {
                string line;
                while ((line = Console.In.ReadLine()) != null)
                {
                    line = line.Trim();
                    if (line == "drop")
                    {
                        lock (connections)
                        {
                            foreach (var c in connections.ToArray())
                            {
                                c.Close();
                            }
                        }
                        Console.WriteLine("dropped all connections");
                    }
                    else if (line == "quit")
                    {
                        break;
                    }
                }
                // Started with its input redirected (by a test), the end of that input means the
                // starter is gone, so the server stops too.
                if (line != null || Console.IsInputRedirected)
                {
                    listener.Stop();
                }
            });
            stdin.IsBackground = true;
            stdin.Start();

            while (true)
            {
                TcpClient tcp;
                try
                {
                    tcp = listener.AcceptTcpClient();
                }
                catch (SocketException)
                {
                    break;
                }
                catch (ObjectDisposedException)
                {
                    break;
                }
                var connection = new Connection(tcp);
                lock (connections)
                {
                    connections.Add(connection);
                }
                var thread = new Thread(() =>
                {
                    connection.Serve(gateway);
                    lock (connections)
                    {
                        connections.Remove(connection);
                    }
                });
                thread.IsBackground = true;
                thread.Start();
            }
            return 0;
        }
    }

    /// <summary>
    /// One client connection: frames in, replies and pushes out.
    /// </summary>
    public class Connection
    {
        private readonly TcpClient _tcp;
        private readonly Stream _stream;
        private readonly object _sendLock = new object();

        public Connection(TcpClient tcp)
        {
            _tcp = tcp;
            _tcp.NoDelay = true;
            _stream = tcp.GetStream();
        }

        public void Serve(Gateway gateway)
        {
            try
            {
                NortavelMsg msg;
                while ((msg = NortavelMsg.ReadFrom(_stream)) != null)
                {
                    gateway.Handle(this, msg);
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            finally
            {
                gateway.Disconnected(this);
                Close();
            }
        }

        public void Send(NortavelMsg msg)
        {
            try
            {
                lock (_sendLock)
                {
                    msg.WriteTo(_stream);
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        public void Close()
        {
            _tcp.Close();
        }
    }
}
