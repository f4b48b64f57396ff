// Stand-in for the update server that serves the exchanges' new-stock files over HTTP
// (NORTAVELHelper.DownloadNewStockFile), which cannot be had. Written from its caller: the client
// uses the server's URL both as the HTTP proxy and as the file URL, so a request line may carry the
// absolute URI (proxy form, "GET http://host:port/newstock/x HTTP/1.1") or only the path. Either
// way the path is looked up in the served folder (e.g. /newstock/fjy20240105.txt is
// <folder>/newstock/fjy20240105.txt); a file that is not there gives 404. Tests start it in-process
// on a free 127.0.0.1 port and dispose it.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UpdateServerStandIn
{
    public sealed class UpdateServer : IDisposable
    {
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly string _folder;

        public UpdateServer(string folder)
        {
            _folder = Path.GetFullPath(folder);
            _listener.Start();
            Task.Run(AcceptLoop);
        }

        /// <summary>
        /// The server's URL, http://127.0.0.1:port
        /// </summary>
        public string Url
        {
            get { return "http://127.0.0.1:" + ((IPEndPoint)_listener.LocalEndpoint).Port; }
        }

        /// <summary>
        /// Number of files served.
        /// </summary>
        public int Served;

        public void Dispose()
        {
            _listener.Stop();
        }

        private async Task AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await _listener.AcceptTcpClientAsync();
                }
                catch (Exception)
                {
                    return;
                }
                _ = Task.Run(() => Serve(client));
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                var reader = new StreamReader(stream, Encoding.ASCII, false, 1024, true);
                string requestLine = reader.ReadLine();
                while (!string.IsNullOrEmpty(reader.ReadLine()))
                {
                    // headers are not needed
                }
                string[] parts = (requestLine ?? string.Empty).Split(' ');
                string target = parts.Length > 1 ? parts[1] : "/";
                Uri absolute;
                string path = Uri.TryCreate(target, UriKind.Absolute, out absolute) && absolute.Scheme.StartsWith("http") ? absolute.AbsolutePath : target;
                string file = Path.GetFullPath(Path.Combine(_folder, Uri.UnescapeDataString(path).TrimStart('/')));
                byte[] body;
                string status;
                if (parts[0] == "GET" && file.StartsWith(_folder + Path.DirectorySeparatorChar) && File.Exists(file))
                {
                    body = File.ReadAllBytes(file);
                    status = "200 OK";
                    Interlocked.Increment(ref Served);
                }
                else
                {
                    body = Encoding.ASCII.GetBytes("not found");
                    status = "404 Not Found";
                }
                byte[] head = Encoding.ASCII.GetBytes(string.Format("HTTP/1.1 {0}\r\nContent-Type: application/octet-stream\r\nContent-Length: {1}\r\nConnection: close\r\n\r\n", status, body.Length));
                stream.Write(head, 0, head.Length);
                stream.Write(body, 0, body.Length);
            }
        }
    }
}
