namespace Quant.Common.Models
{
    /// <summary>
    /// A server the client can use: host and port (trade gateway, history server), a URL
    /// (update server) and the user and secret the history server takes.
    /// </summary>
    public class ServerInfo
    {
        public string Host { get; set; }
        public int Port { get; set; }
        public string Url { get; set; }
        public string Username { get; set; }
        public string Secret { get; set; }
    }
}
