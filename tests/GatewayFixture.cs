/*
 * GatewayFixture is shared by the EvdeRo collection. It writes one account data file, starts a
 * gateway process for each login type on first use ("apex" mode for HT, "agw" otherwise), points
 * GlobalSetting at it, and logs in through NORTAVELManager.TryNORTAVELServer. It subscribes once
 * to the client's order, trade, log and fund-refresh events and collects them in thread-safe
 * queues, which are emptied at each new login. GatewayProcess runs GatewayServer.dll with dotnet,
 * reads its port from the first output line, keeps every output line for Count, and takes "drop"
 * and "quit" on standard input.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Quant.Common;
using Quant.Common.Events;
using Quant.Common.Models;
using Quant.EvdeRo;
using Quant.Framework;
using Quant.Services;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// One fixture instance serves every class in the "EvdeRo" collection, and xUnit runs that
    /// collection's tests one after another, which the shared static client state depends on.
    /// </summary>
    [CollectionDefinition("EvdeRo")]
    public class EvdeRoCollection : ICollectionFixture<GatewayFixture>
    {
    }

    /// <summary>
    /// Runs the gateway stand-in (stubs/GatewayServer, built with the solution) once per login type,
    /// on a free port with its own data file, logs the client in through NORTAVELManager as the shell
    /// would, and records the events the client publishes.
    /// </summary>
    public sealed class GatewayFixture : IDisposable
    {
        public const string FundId = "880001";
        public const string Secret = "123456";

        /// <summary>
        /// A unique folder per fixture for the data file; Dispose deletes it.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "gwtest-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// One process per login type, started lazily by Server.
        /// </summary>
        private readonly Dictionary<LoginTypeEnum, GatewayProcess> _servers = new Dictionary<LoginTypeEnum, GatewayProcess>();
        /// <summary>
        /// Null means no known good session; it is set only after a successful login.
        /// </summary>
        private AccountInfo _account;

        public ConcurrentQueue<OrderStatusParameter> Orders { get; } = new ConcurrentQueue<OrderStatusParameter>();
        public ConcurrentQueue<TradeReturnParameter> Trades { get; } = new ConcurrentQueue<TradeReturnParameter>();
        public ConcurrentQueue<StockLog> Logs { get; } = new ConcurrentQueue<StockLog>();
        /// <summary>
        /// This is a field rather than a property because Interlocked.Increment needs a ref to it.
        /// </summary>
        public int FundRefreshes;

        public GatewayFixture()
        {
            Directory.CreateDirectory(_dir);
            File.WriteAllText(Path.Combine(_dir, "accounts.json"), DataFile());
            // These subscriptions last for the fixture's lifetime. The handlers only enqueue or
            // count, and tests read the results after WaitFor.
            ServiceProvider.GetEvent<NORTAVELOrderEvent>().Subscribe(p => Orders.Enqueue(p));
            ServiceProvider.GetEvent<NORTAVELTradeReturnEvent>().Subscribe(p => Trades.Enqueue(p));
            ServiceProvider.GetEvent<StockLogEvent>().Subscribe(p => Logs.Enqueue(p));
            ServiceProvider.GetEvent<NORTAVELFundRefreshEvent>().Subscribe(p => Interlocked.Increment(ref FundRefreshes));
        }

        public GatewayProcess Server(LoginTypeEnum type)
        {
            // The first call for a type starts its process; later calls reuse it. Both types read
            // the same accounts.json.
            if (!_servers.TryGetValue(type, out var server))
            {
                server = new GatewayProcess(Path.Combine(_dir, "accounts.json"), type == LoginTypeEnum.HT ? "apex" : "agw");
                _servers[type] = server;
            }
            return server;
        }

        /// <summary>
        /// Points the settings at the stand-in of the login type and tries to connect and log in.
        /// </summary>
        public DataResult TryLogIn(LoginTypeEnum type, string fundId, string secret, out AccountInfo account)
        {
            var server = Server(type);
            _account = null;
            // The old session is closed before the login type and server settings change.
            EvdeRo.Disconnect();
            // a new session: both stand-ins number orders from the same start, so drop the last session's pushes
            Orders.Clear();
            Trades.Clear();
            Logs.Clear();
            // The login type and the matching server setting are both in place before
            // TryNORTAVELServer runs.
            GlobalCache.CurrentLoginType = type;
            var info = new ServerInfo { Host = "127.0.0.1", Port = server.Port };
            if (type == LoginTypeEnum.HT)
            {
                GlobalSetting.ApexServer = info;
            }
            else
            {
                GlobalSetting.AgwServer = info;
            }
            account = new AccountInfo { Account = fundId, Secret = secret };
            var result = NORTAVELManager.TryNORTAVELServer(account, 10);
            if (result.IsSuccess)
            {
                // Only a successful login is remembered, so LogIn will not reuse a failed one.
                _account = account;
            }
            return result;
        }

        /// <summary>
        /// The logged-in session of the login type, logging in again only when another test left a
        /// different one.
        /// </summary>
        public AccountInfo LogIn(LoginTypeEnum type)
        {
            // Reuse needs all four conditions: a remembered account, the same login type, that
            // account still current in AccountManager, and a live connection. Otherwise LogIn logs
            // in again and fails the test with the gateway's error.
            if (_account != null && GlobalCache.CurrentLoginType == type && AccountManager.Account == _account && EvdeRo.IsConnected())
            {
                return _account;
            }
            var result = TryLogIn(type, FundId, Secret, out var account);
            Assert.True(result.IsSuccess, result.Error);
            return account;
        }

        /// <summary>
        /// The condition is checked first, so a condition that is already true returns at once.
        /// Otherwise it polls every 20 ms and fails once the elapsed time reaches the limit, which
        /// defaults to 5000 ms.
        /// </summary>
        public static void WaitFor(Func<bool> condition, int milliseconds = 5000)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.ElapsedMilliseconds < milliseconds, "condition not met in time");
                Thread.Sleep(20);
            }
        }

        public void Dispose()
        {
            // The client disconnects before the processes stop, and the folder is deleted last.
            EvdeRo.Disconnect();
            foreach (var server in _servers.Values)
            {
                server.Dispose();
            }
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// Account 880001 holds four securities with quotes plus 130 filler lines (603000-603129),
        /// so a WM position query needs two pages of 100.
        /// </summary>
        private static string DataFile()
        {
            // JSON is built by hand: the four fixed entries end without a comma, and each filler
            // adds its own leading comma. That gives 4 + 130 = 134 positions, codes 603000 to
            // 603129.
            var positions = new StringBuilder();
            positions.Append("{\"market\":1,\"code\":\"600000\",\"volume\":1000,\"cost\":9.5},");
            positions.Append("{\"market\":2,\"code\":\"000002\",\"volume\":2000,\"cost\":15.2},");
            positions.Append("{\"market\":1,\"code\":\"510300\",\"volume\":10000,\"cost\":4},");
            positions.Append("{\"market\":1,\"code\":\"688111\",\"volume\":500,\"cost\":45}");
            for (int i = 0; i < 130; i++)
            {
                positions.AppendFormat(",{{\"market\":1,\"code\":\"{0}\",\"volume\":100,\"cost\":1}}", 603000 + i);
            }
            // The quotas (SH 5000, STIB 2000, SZ 4000, SZ STIB 0) and the two IPO entries are what
            // the HT quota and new-stock tests assert.
            return "{\"accounts\":[{\"fundId\":\"" + FundId + "\",\"password\":\"" + Secret + "\",\"custId\":\"C880001\","
                + "\"shAccount\":\"A880001001\",\"szAccount\":\"0880001001\",\"cash\":1000000,\"bankCash\":50000,"
                + "\"shQuota\":5000,\"szQuota\":4000,\"shStibQuota\":2000,\"szStibQuota\":0,\"positions\":[" + positions + "]}],"
                + "\"quotes\":[{\"market\":1,\"code\":\"600000\",\"name\":\"浦发银行\",\"price\":10},"
                + "{\"market\":2,\"code\":\"000002\",\"name\":\"万科A\",\"price\":15},"
                + "{\"market\":1,\"code\":\"510300\",\"name\":\"沪深300ETF\",\"price\":4.1},"
                + "{\"market\":1,\"code\":\"688111\",\"name\":\"金山办公\",\"price\":50}],"
                + "\"ipos\":[{\"market\":1,\"code\":\"732001\",\"name\":\"示例新股\",\"price\":12.34,\"minVolume\":1000,\"maxVolume\":10000},"
                + "{\"market\":2,\"code\":\"301001\",\"name\":\"示例创业\",\"price\":20,\"minVolume\":500,\"maxVolume\":5000}]}";
        }
    }

    /// <summary>
    /// The built gateway stand-in run with dotnet; port 0 lets it pick a free port, which it
    /// prints first.
    /// </summary>
    public sealed class GatewayProcess : IDisposable
    {
        private readonly Process _process;
        /// <summary>
        /// Output arrives on another thread, so every access to this list takes a lock on it.
        /// </summary>
        private readonly List<string> _lines = new List<string>();

        public int Port { get; }

        public GatewayProcess(string dataFile, string mode)
        {
            var info = new ProcessStartInfo("dotnet")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false
            };
            // Arguments: the server dll, port "0", the data file and the mode.
            info.ArgumentList.Add(ServerDll());
            info.ArgumentList.Add("0");
            info.ArgumentList.Add(dataFile);
            info.ArgumentList.Add(mode);
            _process = Process.Start(info);
            // Signalled by the first output line; the constructor waits up to 10 seconds for it.
            var started = new ManualResetEventSlim();
            _process.OutputDataReceived += (s, e) =>
            {
                if (e.Data != null)
                {
                    lock (_lines)
                    {
                        _lines.Add(e.Data);
                    }
                    started.Set();
                }
            };
            _process.BeginOutputReadLine();
            string first = null;
            if (started.Wait(10000))
            {
                lock (_lines)
                {
                    first = _lines[0];
                }
            }
            // first is null when nothing was printed in time. Either way, the process is killed
            // and the test fails unless the line has the expected prefix.
            if (first == null || !first.StartsWith("listening on 127.0.0.1:"))
            {
                _process.Kill();
                Assert.Fail("gateway stand-in did not start: " + first);
            }
            Port = int.Parse(first.Substring("listening on 127.0.0.1:".Length).Split(' ')[0]);
        }

        /// <summary>
        /// Lines the server has written since it started listening, e.g. "login 880001 ok".
        /// </summary>
        public int Count(string line)
        {
            lock (_lines)
            {
                // Counts only exact whole-line matches.
                return _lines.Count(p => p == line);
            }
        }

        /// <summary>
        /// Closes every client connection, as a gateway restart or network fault would.
        /// </summary>
        public void Drop()
        {
            _process.StandardInput.WriteLine("drop");
        }

        public void Dispose()
        {
            if (!_process.HasExited)
            {
                // It asks the process to quit first and kills it only if it has not exited within
                // 3 seconds.
                _process.StandardInput.WriteLine("quit");
                if (!_process.WaitForExit(3000))
                {
                    _process.Kill();
                }
            }
            _process.Dispose();
        }

        /// <summary>
        /// stubs/GatewayServer/bin/{configuration}/net10.0/GatewayServer.dll, built with the same
        /// configuration as these tests.
        /// </summary>
        private static string ServerDll()
        {
            // TrimEnd removes the trailing separator so that Name is the last folder (the
            // framework folder) and its parent is the configuration folder.
            var output = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            string framework = output.Name;
            string configuration = output.Parent.Name;
            var root = output;
            // Walks up from the test output until a folder holding BackEnd.sln is found, which it
            // takes as the solution root.
            while (root != null && !File.Exists(Path.Combine(root.FullName, "BackEnd.sln")))
            {
                root = root.Parent;
            }
            Assert.True(root != null, "BackEnd.sln not found above " + output.FullName);
            // Uses the same configuration and framework folder names as the test build.
            string dll = Path.Combine(root.FullName, "stubs", "GatewayServer", "bin", configuration, framework, "GatewayServer.dll");
            Assert.True(File.Exists(dll), "build the solution first: " + dll);
            return dll;
        }
    }
}
