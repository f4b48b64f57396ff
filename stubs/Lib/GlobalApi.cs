// Stand-in for the native trade SDK ("unified API") that TradeService calls through GlobalApi: it keeps
// a table of connections per handle, writes errors and replies into the caller's StringBuilder (at
// most msgSize - 1 characters, as into a native buffer of msgSize bytes; 0 means no limit), and
// answers logins and trade requests with a reply that carries the request back. It opens no network
// connection. An unknown handle throws InvalidOperationException; a zero handle throws
// AccessViolationException, as the native library would fault on it.
using System;
using System.Collections.Generic;
using System.Text;

namespace Quant.UnifiedApi
{
    public static class GlobalApi
    {
        private class Connection
        {
            public string Address;
            public int Port;
            public string Username;
            public bool Open;
        }

        private static readonly object _lock = new object();
        private static readonly Dictionary<IntPtr, Connection> _connections = new Dictionary<IntPtr, Connection>();
        private static long _lastHandle = 0x1000;

        public static int ConnectGateway(StringBuilder errorMsg, int msgSize, string address, int port, string username, string secret, int timeout)
        {
            string error = CheckAddress(address, port);
            if (error != null)
            {
                Write(errorMsg, msgSize, error);
                return 1;
            }
            return 0;
        }

        public static int ConnectServer(ref IntPtr handle, StringBuilder errorMsg, int msgSize, string address, int port, string username, string secret, string requestQueue, string answerQueue, int protocal, int timeout, string proxy, int useSsl)
        {
            string error = CheckAddress(address, port);
            if (error == null && protocal != 0 && protocal != 1 && protocal != 3 && protocal != 4)
                error = "invalid protocol " + protocal;
            if (error == null && useSsl != 0)
                error = "SSL is not supported";
            if (error != null)
            {
                Write(errorMsg, msgSize, error);
                return 1;
            }
            lock (_lock)
            {
                handle = new IntPtr(++_lastHandle);
                _connections[handle] = new Connection { Address = address, Port = port, Username = username, Open = true };
            }
            return 0;
        }

        public static void DisconnectServer(IntPtr handle, bool freeMem)
        {
            lock (_lock)
            {
                Connection connection = Find(handle);
                // without freeMem the entry stays, so the same handle can log in again
                if (freeMem)
                    _connections.Remove(handle);
                connection.Open = false;
            }
        }

        public static int LoginSFJY(IntPtr handle, string loginOrgid, string loginType, string loginAccount, string loginPassword, string loginNetaddr, StringBuilder retMsg, int msgSize, string operateOrgid, string operway)
        {
            return Login(handle, loginOrgid, loginType, loginAccount, loginPassword, loginNetaddr, retMsg, msgSize, operateOrgid, operway, "");
        }

        public static int LoginSFJYByToken(IntPtr handle, string loginOrgid, string loginType, string loginAccount, string loginPassword, string dynamicpwd, string tokenkind, string loginNetaddr, StringBuilder retMsg, int msgSize, string operateOrgid, string operway)
        {
            if (string.IsNullOrEmpty(dynamicpwd))
            {
                Find(handle);
                Write(retMsg, msgSize, "code=1;msg=dynamic password is empty;account=" + loginAccount);
                return 1;
            }
            return Login(handle, loginOrgid, loginType, loginAccount, loginPassword, loginNetaddr, retMsg, msgSize, operateOrgid, operway, ";tokenkind=" + tokenkind);
        }

        public static int DoTrade(IntPtr handle, string funcID, string parameter, StringBuilder retMsg, int msgSize, string loginOrgid, string loginAccount)
        {
            Connection connection = FindOpen(handle);
            Write(retMsg, msgSize, string.Format("code=0;funcid={0};orgid={1};account={2};server={3}:{4};parameter={5}",
                funcID, loginOrgid, loginAccount, connection.Address, connection.Port, parameter));
            return 0;
        }

        public static int DoTradeWithFixedParameter(IntPtr handle, string funcID, string fixedParameter, string parameter, StringBuilder retMsg, int msgSize)
        {
            Connection connection = FindOpen(handle);
            // 1 character of account type, then an 11-character account number
            if (fixedParameter == null || fixedParameter.Length != 12)
            {
                Write(retMsg, msgSize, "code=1;msg=fixed parameter must be 12 characters;funcid=" + funcID);
                return -1;
            }
            Write(retMsg, msgSize, string.Format("code=0;funcid={0};accounttype={1};account={2};server={3}:{4};parameter={5}",
                funcID, fixedParameter.Substring(0, 1), fixedParameter.Substring(1), connection.Address, connection.Port, parameter));
            return 0;
        }

        private static int Login(IntPtr handle, string loginOrgid, string loginType, string loginAccount, string loginPassword, string loginNetaddr, StringBuilder retMsg, int msgSize, string operateOrgid, string operway, string extra)
        {
            lock (_lock)
            {
                Connection connection = Find(handle);
                if (string.IsNullOrEmpty(loginAccount) || string.IsNullOrEmpty(loginPassword))
                {
                    Write(retMsg, msgSize, "code=1;msg=account or password is empty;account=" + loginAccount);
                    return 1;
                }
                connection.Open = true;
                Write(retMsg, msgSize, string.Format("code=0;msg=login ok;orgid={0};type={1};account={2};netaddr={3};operateorgid={4};operway={5};user={6}{7}",
                    loginOrgid, loginType, loginAccount, loginNetaddr, operateOrgid, operway, connection.Username, extra));
                return 0;
            }
        }

        private static string CheckAddress(string address, int port)
        {
            if (string.IsNullOrWhiteSpace(address))
                return "address is empty";
            if (port <= 0 || port > 65535)
                return "invalid port " + port;
            return null;
        }

        private static Connection Find(IntPtr handle)
        {
            if (handle == IntPtr.Zero)
                throw new AccessViolationException("handle is null");
            lock (_lock)
            {
                Connection connection;
                if (!_connections.TryGetValue(handle, out connection))
                    throw new InvalidOperationException("unknown handle " + handle);
                return connection;
            }
        }

        private static Connection FindOpen(IntPtr handle)
        {
            Connection connection = Find(handle);
            if (!connection.Open)
                throw new InvalidOperationException("connection " + handle + " is closed");
            return connection;
        }

        private static void Write(StringBuilder buffer, int msgSize, string text)
        {
            buffer.Clear();
            buffer.Append(msgSize > 0 && text.Length >= msgSize ? text.Substring(0, msgSize - 1) : text);
        }
    }
}
