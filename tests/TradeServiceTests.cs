/*
 * Exercises TradeService's connect, login and trade calls, checking both each return code and the
 * text written into a caller-supplied StringBuilder. Every test opens a server handle through
 * Connect, uses it, then disconnects it. Calls made after a disconnect, or with a zero handle,
 * must come back as negative codes rather than exceptions.
 */
using System;
using System.Text;
using Quant.UnifiedApi;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// TradeService over the trade SDK stand-in.
    /// </summary>
    public class TradeServiceTests
    {
        /// <summary>
        /// Fails the test unless the connect call returns 0 and fills in a non-zero handle. The
        /// caller owns that handle and must later pass it to DisconnectServer.
        /// </summary>
        private static IntPtr Connect()
        {
            IntPtr handle = IntPtr.Zero;
            Assert.Equal(0, TradeService.ConnectServer(ref handle, new StringBuilder(256), 256, "127.0.0.1", 9100, "task", "key"));
            Assert.NotEqual(IntPtr.Zero, handle);
            return handle;
        }

        [Fact]
        public void ConnectGatewayAndServer_ThenDisconnect()
        {
            var error = new StringBuilder(256);
            Assert.Equal(0, TradeService.ConnectGateway(error, 256, "127.0.0.1", 9000, "task", "key"));

            IntPtr handle = Connect();
            var reply = new StringBuilder(256);
            Assert.Equal(0, TradeService.DoTrade(handle, "119010", "stkcode=600000", reply, 256));
            TradeService.DisconnectServer(handle);
            // After DisconnectServer the same handle value is no longer recognised, so DoTrade
            // returns -1 instead of 0.
            Assert.Equal(-1, TradeService.DoTrade(handle, "119010", "stkcode=600000", reply, 256));
        }

        [Fact]
        public void LoginAndLoginByToken()
        {
            IntPtr handle = Connect();
            var reply = new StringBuilder(512);

            Assert.Equal(0, TradeService.Login(handle, "1", "1", "880012345", "pwd", "4", reply, 512, "0101", "5"));
            // The reply echoes each login argument and adds user=task, the task name given to
            // ConnectServer, so the handle keeps its connection details.
            Assert.Equal("code=0;msg=login ok;orgid=1;type=1;account=880012345;netaddr=4;operateorgid=0101;operway=5;user=task", reply.ToString());

            Assert.Equal(0, TradeService.LoginByToken(handle, "1", "1", "880012345", "pwd", "123456", "2", "4", reply, 512));
            // Token login leaves operateorgid and operway empty and appends tokenkind=2. The same
            // StringBuilder is overwritten, not appended to.
            Assert.Equal("code=0;msg=login ok;orgid=1;type=1;account=880012345;netaddr=4;operateorgid=;operway=;user=task;tokenkind=2", reply.ToString());

            TradeService.DisconnectServer(handle);
        }

        [Fact]
        public void TradeRequests_AndFailureCodes()
        {
            IntPtr handle = Connect();
            var reply = new StringBuilder(512);

            Assert.Equal(0, TradeService.DoTrade(handle, "119010", "stkcode=600000&qty=100", reply, 512, "1", "880012345"));
            // The optional trailing arguments supply orgid and account, and server reports the
            // address and port that Connect used.
            Assert.Equal("code=0;funcid=119010;orgid=1;account=880012345;server=127.0.0.1:9100;parameter=stkcode=600000&qty=100", reply.ToString());

            Assert.Equal(0, TradeService.DoTradeWithFixedParameter(handle, "119011", "188001234567", "qty=200", reply, 512));
            // The combined account string is split: its first character becomes accounttype=1 and
            // the rest, 88001234567, becomes the account.
            Assert.Equal("code=0;funcid=119011;accounttype=1;account=88001234567;server=127.0.0.1:9100;parameter=qty=200", reply.ToString());

            TradeService.DisconnectServer(handle);
            // the SDK throws on a handle it does not know: -1; native code faults on a zero handle: -2
            Assert.Equal(-1, TradeService.DoTradeWithFixedParameter(handle, "119011", "188001234567", "qty=200", reply, 512));
            Assert.Equal(-2, TradeService.DoTrade(IntPtr.Zero, "119010", "", reply, 512));
            Assert.Equal(-2, TradeService.DoTradeWithFixedParameter(IntPtr.Zero, "119011", "188001234567", "", reply, 512));
        }
    }
}
