// Stand-in for the trade gateway client SDK (NortavelClient, NortavelMsg), which cannot be had.
// Written from its callers (NORTAVELApi, NORTAVELHelper, EvdeRo): a TCP connection that carries
// one frame per message, a receive thread that hands each frame to OnMsg, and, when the connection
// drops while not stopped, a reconnect loop that calls OnReconnect once the link is back.
// Frame layout (little-endian): int32 msgType, int32 fid, uint32 seqNo, int32 cid byte count,
// cid (UTF-8), int32 data length, data. The gateway stand-in (stubs/GatewayServer) uses the same
// framing through NortavelMsg.WriteTo / ReadFrom.
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Meltatec
{
    /// <summary>
    /// The gateway envelope: message type, function id, session id (cid), sequence number and the
    /// protobuf body.
    /// </summary>
    public class NortavelMsg
    {
        /// <summary>
        /// Largest body or cid a frame may announce; anything larger is taken as a broken stream.
        /// </summary>
        private const int MaxLength = 64 * 1024 * 1024;

        private int _msgType;
        private int _fid;
        private uint _seqNo;
        private string _cid = string.Empty;
        private byte[] _data = new byte[0];

        public NortavelMsg()
        {
        }

        public void SetMsgType(int msgType)
        {
            _msgType = msgType;
        }

        public void SetFid(int fid)
        {
            _fid = fid;
        }

        /// <summary>
        /// Copies the first length bytes of data.
        /// </summary>
        public void SetData(byte[] data, int length)
        {
            _data = new byte[length];
            Array.Copy(data, _data, length);
        }

        public void SetCid(string cid)
        {
            _cid = cid ?? string.Empty;
        }

        public void SetSeqNo(uint seqNo)
        {
            _seqNo = seqNo;
        }

        public byte[] Data()
        {
            return _data;
        }

        public int MsgType()
        {
            return _msgType;
        }

        public int Fid()
        {
            return _fid;
        }

        public string Cid()
        {
            return _cid;
        }

        public uint SeqNo()
        {
            return _seqNo;
        }

        /// <summary>
        /// Writes this message as one frame, in a single write.
        /// </summary>
        public void WriteTo(Stream stream)
        {
            byte[] cid = Encoding.UTF8.GetBytes(_cid);
            using (var ms = new MemoryStream(24 + cid.Length + _data.Length))
            using (var writer = new BinaryWriter(ms))
            {
                writer.Write(_msgType);
                writer.Write(_fid);
                writer.Write(_seqNo);
                writer.Write(cid.Length);
                writer.Write(cid);
                writer.Write(_data.Length);
                writer.Write(_data);
                writer.Flush();
                stream.Write(ms.GetBuffer(), 0, (int)ms.Length);
                stream.Flush();
            }
        }

        /// <summary>
        /// Reads one frame. Returns null when the stream ends cleanly before a frame starts; a
        /// stream that ends inside a frame, or a frame with an impossible length, throws IOException.
        /// </summary>
        public static NortavelMsg ReadFrom(Stream stream)
        {
            byte[] head = new byte[12];
            int got = ReadFully(stream, head, 0);
            if (got == 0)
            {
                return null;
            }
            if (got < head.Length)
            {
                throw new EndOfStreamException("gateway frame cut short");
            }
            var msg = new NortavelMsg();
            msg._msgType = BitConverter.ToInt32(head, 0);
            msg._fid = BitConverter.ToInt32(head, 4);
            msg._seqNo = BitConverter.ToUInt32(head, 8);
            msg._cid = Encoding.UTF8.GetString(ReadBlock(stream));
            msg._data = ReadBlock(stream);
            return msg;
        }

        private static byte[] ReadBlock(Stream stream)
        {
            byte[] len = new byte[4];
            if (ReadFully(stream, len, 0) < len.Length)
            {
                throw new EndOfStreamException("gateway frame cut short");
            }
            int length = BitConverter.ToInt32(len, 0);
            if (length < 0 || length > MaxLength)
            {
                throw new IOException("bad gateway frame length " + length);
            }
            byte[] block = new byte[length];
            if (ReadFully(stream, block, 0) < length)
            {
                throw new EndOfStreamException("gateway frame cut short");
            }
            return block;
        }

        private static int ReadFully(Stream stream, byte[] buffer, int offset)
        {
            while (offset < buffer.Length)
            {
                int n = stream.Read(buffer, offset, buffer.Length - offset);
                if (n == 0)
                {
                    break;
                }
                offset += n;
            }
            return offset;
        }
    }

    /// <summary>
    /// Gateway connection. Subclasses override OnMsg for every frame received and OnReconnect
    /// for each time a dropped connection has been re-established.
    /// </summary>
    public class NortavelClient
    {
        /// <summary>
        /// Pause between reconnect attempts.
        /// </summary>
        private const int ReconnectDelayMs = 300;

        private readonly object _sendLock = new object();
        private readonly object _stateLock = new object();
        private TcpClient _tcp;
        private NetworkStream _stream;
        private Thread _receiveThread;
        private volatile bool _stopped = true;
        private string _ip;
        private int _port;

        public NortavelClient()
        {
        }

        /// <summary>
        /// Connects to ip:port and starts the receive thread. Returns 0 on success, -1 when the
        /// connection cannot be made. A second Init first stops the running connection.
        /// </summary>
        public int Init(string ip, int port)
        {
            Stop();
            _ip = ip;
            _port = port;
            if (!Open())
            {
                return -1;
            }
            _stopped = false;
            _receiveThread = new Thread(ReceiveLoop);
            _receiveThread.IsBackground = true;
            _receiveThread.Name = "NortavelClient " + ip + ":" + port;
            _receiveThread.Start();
            return 0;
        }

        public bool Connected()
        {
            lock (_stateLock)
            {
                return !_stopped && _tcp != null && _tcp.Connected;
            }
        }

        /// <summary>
        /// Sends one frame. While the connection is down the message is dropped, as no reply
        /// could come back on it; the receive thread is then already reconnecting.
        /// </summary>
        public void SendMsg(NortavelMsg msg)
        {
            NetworkStream stream;
            lock (_stateLock)
            {
                stream = _stream;
            }
            if (stream == null)
            {
                return;
            }
            try
            {
                lock (_sendLock)
                {
                    msg.WriteTo(stream);
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        /// <summary>
        /// Closes the connection for good: no reconnect follows.
        /// </summary>
        public void Stop()
        {
            _stopped = true;
            Close();
            Thread thread = _receiveThread;
            _receiveThread = null;
            if (thread != null && thread != Thread.CurrentThread)
            {
                thread.Join(2000);
            }
        }

        public virtual void OnMsg(NortavelMsg msg)
        {
        }

        public virtual void OnReconnect()
        {
        }

        private bool Open()
        {
            var tcp = new TcpClient();
            try
            {
                tcp.NoDelay = true;
                tcp.Connect(_ip, _port);
            }
            catch (SocketException)
            {
                tcp.Dispose();
                return false;
            }
            lock (_stateLock)
            {
                _tcp = tcp;
                _stream = tcp.GetStream();
            }
            return true;
        }

        private void Close()
        {
            lock (_stateLock)
            {
                if (_tcp != null)
                {
                    _tcp.Dispose();
                }
                _tcp = null;
                _stream = null;
            }
        }

        private void ReceiveLoop()
        {
            while (!_stopped)
            {
                NortavelMsg msg = null;
                try
                {
                    NetworkStream stream;
                    lock (_stateLock)
                    {
                        stream = _stream;
                    }
                    if (stream != null)
                    {
                        msg = NortavelMsg.ReadFrom(stream);
                    }
                }
                catch (IOException)
                {
                }
                catch (ObjectDisposedException)
                {
                }

                if (msg != null)
                {
                    try
                    {
                        OnMsg(msg);
                    }
                    catch (Exception ex)
                    {
                        // The SDK's thread must survive a failing handler.
                        Trace.WriteLine("NortavelClient.OnMsg: " + ex);
                    }
                    continue;
                }

                // The stream ended or broke: reconnect unless stopped.
                Close();
                while (!_stopped && !Open())
                {
                    Thread.Sleep(ReconnectDelayMs);
                }
                if (_stopped)
                {
                    Close();
                    break;
                }
                try
                {
                    OnReconnect();
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("NortavelClient.OnReconnect: " + ex);
                }
            }
        }
    }
}
