/*
 * Checks that JGPFHelper's static wrappers hand their arguments to the native platform-frame
 * library intact. Every call must return 0, and the native side appends one line per call
 * describing what it decoded into a log file. The tests read that file back and compare it line by
 * line with the expected text, so both field values and call order count. The constructor and
 * Dispose delete the log so each test sees only its own calls. The "JGPF" collection keeps tests
 * from running in parallel on the same file.
 */
using System;
using System.IO;
using CSJGPFApi;
using Xunit;
using S = CSJGPFApi.JGPFStructDef;

namespace BackEnd.Tests
{
    /// <summary>
    /// JGPFHelper against the platform-frame stand-in, which logs what it decoded.
    /// </summary>
    [Collection("JGPF")]
    public class JGPFHelperTests : IDisposable
    {
        // The stand-in reads JGPF_LOG from the process environment (a managed change would not reach it).
        private static readonly string LogFile = Environment.GetEnvironmentVariable("JGPF_LOG") is string p && p.Length > 0
            ? p : Path.Combine(AppContext.BaseDirectory, "JG_PlatFrameApi.log");

        /// <summary>
        /// Starts every test with no log, so earlier tests' lines cannot leak into the comparison.
        /// File.Delete does nothing when the file is missing.
        /// </summary>
        public JGPFHelperTests()
        {
            File.Delete(LogFile);
        }

        public void Dispose()
        {
            // Removes the log again so it does not outlive the test run.
            File.Delete(LogFile);
        }

        private static string[] Logged()
        {
            // No file means nothing was logged. An empty array lets the assertions compare against
            // that instead of throwing.
            return File.Exists(LogFile) ? File.ReadAllLines(LogFile) : new string[0];
        }

        [Fact]
        public void InitAndUnInit()
        {
            Assert.Equal(0, JGPFHelper.JGPF_Init());
            Assert.Equal(0, JGPFHelper.JGPF_UnInit());
            // Init and UnInit each write exactly one line, in call order.
            Assert.Equal(new[] { "Init", "UnInit" }, Logged());
        }

        [Fact]
        public void TradeAndMarketServers_DirectAndProxy()
        {
            // Two entries covering both address modes and two trade types, so each enum is checked
            // with more than one value.
            var trade = new[]
            {
                new S.STJGTradeServerInfo { szServerIP = "127.0.0.1", nServerPort = 7001, szName = "trader", szPassWord = "pw1",
                    SvrMode = S.JGSVRADDR_TYPE.JGSVR_IP, nTradeType = S.JGDCTRADESVR_TYPE.JGDCTRADE_TYPE_STOCK },
                new S.STJGTradeServerInfo { szServerIP = "localhost", nServerPort = 7002, szName = "trader2", szPassWord = "pw2",
                    SvrMode = S.JGSVRADDR_TYPE.JGSVR_DOMAIN, nTradeType = S.JGDCTRADESVR_TYPE.JGDCTRADE_TYPE_OPTION },
            };
            var market = new[]
            {
                new S.STJGMarketServerInfo { szServerIP = "127.0.0.1", nServerPort = 8001, szName = "md", szPassWord = "mp1",
                    SvrMode = S.JGSVRADDR_TYPE.JGSVR_IP, nMarketType = S.JGDCMARKETSVR_TYPE.JGDCMARKET_TYPE_STOCK },
                new S.STJGMarketServerInfo { szServerIP = "localhost", nServerPort = 8002, szName = "md2", szPassWord = "mp2",
                    SvrMode = S.JGSVRADDR_TYPE.JGSVR_DOMAIN, nMarketType = S.JGDCMARKETSVR_TYPE.JGDCMARKET_TYPE_HKSTOCK },
            };

            Assert.Equal(0, JGPFHelper.JGPF_SetTDSerCfg(trade, 2));
            // The extra true argument selects the proxy configuration. The native side logs it
            // under a different config type and label, with the same entries.
            Assert.Equal(0, JGPFHelper.JGPF_SetTDSerCfg(trade, 2, true));
            Assert.Equal(0, JGPFHelper.JGPF_SetMDSerCfg(market, 2));
            Assert.Equal(0, JGPFHelper.JGPF_SetMDSerCfg(market, 2, true));

            // Expected entry text, shared by the direct and proxy calls because only the header
            // differs. addr is the numeric value of SvrMode, 0 for IP and 1 for domain.
            const string td = " count=2 | ip=127.0.0.1 port=7001 name=trader pwd=pw1 addr=0 svr=10111"
                + " | ip=localhost port=7002 name=trader2 pwd=pw2 addr=1 svr=10114";
            const string md = " count=2 | ip=127.0.0.1 port=8001 name=md pwd=mp1 addr=0 svr=10211"
                + " | ip=localhost port=8002 name=md2 pwd=mp2 addr=1 svr=10214";
            // One line per call, in the order the four calls were made.
            Assert.Equal(new[]
            {
                "SetCfg type=1 td-server" + td,
                "SetCfg type=3 td-proxy" + td,
                "SetCfg type=0 md-server" + md,
                "SetCfg type=2 md-proxy" + md,
            }, Logged());
        }

        [Fact]
        public void FundAccountAndLogout()
        {
            var account = new S.STTradeAccountInfo
            {
                nTradeType = S.JGDCTRADESVR_TYPE.JGDCTRADE_TYPE_CREDIT,
                szUser = "880012345678",
                szPwd = "secret",
                szBranchNo = "0101"
            };

            // The account is sent as a one-entry list, hence count=1 in the log.
            Assert.Equal(0, JGPFHelper.JGPF_SetTDAccountCfg(account));
            // Logout sends the full account, and the native side logs the same fields it logged
            // when the account was set.
            Assert.Equal(0, JGPFHelper.JGPF_TDAccountLogout(account));

            Assert.Equal(new[]
            {
                "SetCfg type=4 fund-account count=1 | type=10112 user=880012345678 pwd=secret branch=0101",
                "SetCfg type=10 logout count=1 | type=10112 user=880012345678 pwd=secret branch=0101",
            }, Logged());
        }

        [Fact]
        public void ThemeAndClientInfo()
        {
            Assert.Equal(0, JGPFHelper.JGPF_SetTheme("dark"));
            // The client info string must arrive unchanged, including its '=' and ';' characters.
            Assert.Equal(0, JGPFHelper.JGPF_SetClientInfo("version=1.2;mac=00-11-22"));

            Assert.Equal(new[]
            {
                "SetTheme theme=dark",
                "SetCfg type=5 client-info info=version=1.2;mac=00-11-22",
            }, Logged());
        }

        [Fact]
        public void ModuleWindows()
        {
            // The window handle goes across as a plain integer and the module as its enum's
            // numeric value.
            Assert.Equal(0, JGPFHelper.JGPF_ActiveModule(4660, S.JGMODULE.JGMODULE_ETFTRADE));
            Assert.Equal(0, JGPFHelper.JGPF_UpdateWndSize(S.JGMODULE.JGMODULE_ETFARB, 800, 600));
            Assert.Equal(0, JGPFHelper.JGPF_CloseModuleWnd(S.JGMODULE.JGMODULE_FLASHTRADES));
            Assert.Equal(0, JGPFHelper.JGPF_TabChanged(S.JGMODULE.JGMODULE_DAYOFARB));
            // false hides the main window and true restores it, as the last two log lines show.
            Assert.Equal(0, JGPFHelper.JGPF_MainWndHideOrRestore(false));
            Assert.Equal(0, JGPFHelper.JGPF_MainWndHideOrRestore(true));

            Assert.Equal(new[]
            {
                "ActiveModule hwnd=4660 module=20001",
                "SetCfg type=6 wnd-size module=20002 width=800 height=600",
                "SetCfg type=7 close-module module=10020",
                "SetCfg type=8 tab-changed module=10011",
                "SetCfg type=9 main-wnd hide",
                "SetCfg type=9 main-wnd restore",
            }, Logged());
        }
    }
}
