using Quant.Common.Models;
using Quant.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;

namespace Quant.Services
{
    /// <summary>
    /// The servers the client uses and their connection state.
    /// </summary>
    public static class ServerManager
    {
        public static bool IsMarketServerConnected { get; set; }

        // ---- trade, update and history servers (EvdeRo)

        /// <summary>
        /// The trade gateway of the current session.
        /// </summary>
        public static ServerInfo CurrentNORTAVELServer { get; set; }

        /// <summary>
        /// Logged in to the trade gateway.
        /// </summary>
        public static bool IsTradeServerConnected { get; set; }

        /// <summary>
        /// WM (AGW) trade gateways, setting AgwServers.
        /// </summary>
        public static IEnumerable<ServerInfo> AgwServers { get; set; } = ReadServers("AgwServers");

        /// <summary>
        /// HT (APEX) trade gateways, setting ApexServers.
        /// </summary>
        public static IEnumerable<ServerInfo> ApexServers { get; set; } = ReadServers("ApexServers");

        /// <summary>
        /// Update servers (Url), setting UpdateServers.
        /// </summary>
        public static IEnumerable<ServerInfo> UpdateServers { get; set; } = ReadServers("UpdateServers");

        /// <summary>
        /// The history market-data server, settings HistoryMarketServer, HistoryMarketUser and
        /// HistoryMarketSecret.
        /// </summary>
        public static ServerInfo HistoryMarketServer { get; set; } = ReadHistoryServer();

        /// <summary>
        /// Whether a TCP connection to host:port opens within timeout milliseconds.
        /// </summary>
        public static bool IsServerAlive(string host, int port, int timeout)
        {
            if (string.IsNullOrEmpty(host) || port <= 0)
            {
                return false;
            }
            try
            {
                using (var client = new TcpClient())
                {
                    var connect = client.ConnectAsync(host, port);
                    return connect.Wait(timeout) && client.Connected;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The first server of the list; with checkAlive, the first that accepts a connection
        /// within timeout milliseconds. Null when there is none.
        /// </summary>
        public static ServerInfo SelectBestServer(IEnumerable<ServerInfo> servers, bool checkAlive = false, int timeout = 1000)
        {
            if (servers == null)
            {
                return null;
            }
            foreach (var server in servers)
            {
                if (!checkAlive || IsServerAlive(server.Host, server.Port, timeout))
                {
                    return server;
                }
            }
            return null;
        }

        /// <summary>
        /// The servers a setting lists, separated by ';': host:port, or a URL scheme://host:port
        /// (kept as Url, with its host and port).
        /// </summary>
        internal static List<ServerInfo> ReadServers(string key)
        {
            var list = new List<ServerInfo>();
            foreach (string text in AppSettings.Get(key).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(p => p.Trim()))
            {
                Uri uri;
                if (text.Contains("://") && Uri.TryCreate(text, UriKind.Absolute, out uri))
                {
                    list.Add(new ServerInfo { Url = text, Host = uri.Host, Port = uri.Port });
                    continue;
                }
                int index = text.LastIndexOf(':');
                int port;
                if (index > 0 && int.TryParse(text.Substring(index + 1), out port))
                {
                    list.Add(new ServerInfo { Host = text.Substring(0, index), Port = port });
                }
                else
                {
                    LogHelper.Error(string.Format("服务器配置{0}无效：{1}", key, text));
                }
            }
            return list;
        }

        private static ServerInfo ReadHistoryServer()
        {
            var server = ReadServers("HistoryMarketServer").FirstOrDefault() ?? new ServerInfo();
            server.Username = AppSettings.Get("HistoryMarketUser");
            server.Secret = AppSettings.Get("HistoryMarketSecret");
            return server;
        }
    }
}
