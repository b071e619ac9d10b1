/*
 * Wraps an IPv4 TCP socket for a ClientSocket: it connects, sends a whole byte range and polls for
 * received data without blocking. Received bytes build up in a fixed 16384-byte buffer. After each
 * read the client's OnRead is called repeatedly to consume complete messages from the front, and
 * its return value decides whether bytes are removed, kept for later or the whole buffer is
 * dropped. Errors are caught and reported through the client's OnErrorMessage rather than thrown.
 */
using System;
using System.Net;
using System.Net.Sockets;

public enum ByteOrder
{
    Little,
    Big
};

public class TCPSocketSystem : AbstractSocket
{
    public const int READ_BUF_SIZE = 16384;

    private Socket _socket;
    private ClientSocket _client;

    private byte[] _receiveBuffer;
    private int _receivePosition;

    public TCPSocketSystem(ClientSocket client)
    {
        _client = client;
        _socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
    }

    public override bool IsConnected()
    {
        return _socket.Connected;
    }

    public override bool Connect(string host, int port)
    {
        try
        {
            if (IsConnected())
            {
                _client.OnErrorMessage("TCPSocketSystem: socket already connected.");
                return false;
            }

            // host must be a literal IP address; IPAddress.Parse throws on a host name, which is
            // caught and reported, and the method returns false.
            IPAddress hostIP = IPAddress.Parse(host);
            // Connect blocks until it completes; only afterwards is the socket made non-blocking,
            // which Send and Poll depend on.
            _socket.Connect(hostIP, port);
            _socket.Blocking = false;
            _socket.NoDelay = true;
            return true;
        }
        catch (Exception e)
        {
            _client.OnErrorMessage(string.Format("TCPSocketSystem problem in Connect: {0}", e));
        }

        return false;
    }

    public override void Send(byte[] data, int length)
    {
        try
        {
            int sent = 0;
            while (sent < length)
            {
                SocketError err;
                int n = _socket.Send(data, sent, length - sent, SocketFlags.None, out err);
                // When the send buffer is full, the non-blocking send returns WouldBlock. Poll
                // with -1 then waits without limit until the socket can be written, and the loop
                // retries from the same offset.
                if (err == SocketError.WouldBlock)
                {
                    _socket.Poll(-1, SelectMode.SelectWrite);
                    continue;
                }
                if (err != SocketError.Success)
                {
                    throw new SocketException((int)err);
                }
                sent += n;
            }
            if (!IsConnected())
            {
                _client.OnErrorMessage("TCPSocketSystem: socket is not connected during Send.");
            }
        }
        catch (System.Exception SE)
        {
            _client.OnErrorMessage(string.Format("TCPSocketSystem problem in Send: {0}", SE));
        }
    }

    public override void Poll()
    {
        try
        {
            if (!IsConnected())
            {
                return;
            }

            if (_receiveBuffer == null)
            {
                CreateReceiveBuffer();
            }

            // A zero timeout makes this check return at once, so Poll can be called every frame.
            if (_socket.Poll(0, SelectMode.SelectRead))
            {
                // Reads only into the free space after _receivePosition, so partial messages from
                // earlier reads stay at the front.
                int bytesReceived = _socket.Receive(_receiveBuffer, _receivePosition, (READ_BUF_SIZE - _receivePosition), SocketFlags.None);
                _receivePosition += bytesReceived;

                if (bytesReceived > 0)
                {
                    bool processLoop = false;
                    while (!processLoop)
                    {
                        // onRead("processes" the receiveBuffer. Normally the bytes will be held
                        // until there are enough received bytes to safely "unload" the bytes via DataLengthHeader.
                        int dataLength = _client.OnRead(_receiveBuffer, _receivePosition);

                        // OnRead returns the size of one complete message at the front. A return
                        // of 0 means there are not enough bytes yet, and they are kept; a negative
                        // value, or one larger than what is buffered, replaces the whole buffer.
                        if (dataLength == 0)
                        {
                            processLoop = true;
                            break;
                        }
                        else if (dataLength < 0)
                        {
                            //--防止C#内存越界读写 错误的数据码 丢弃缓冲区
                            processLoop = true;
                            CreateReceiveBuffer();
                            break;
                        }
                        else if (dataLength > _receivePosition)
                        {
                            //--防止C#内存越界读写 长度超出了 丢弃缓冲区
                            processLoop = true;
                            CreateReceiveBuffer();
                            break;
                        }
                        else
                        {
                            // Remove the processed data from the receiveBuffer.
                            Array.Copy(_receiveBuffer, dataLength, _receiveBuffer, 0, (_receivePosition - dataLength));
                            // Example: with 100 bytes buffered and OnRead returning 40, the last
                            // 60 bytes move to index 0, the position becomes 60 and OnRead runs
                            // again.
                            _receivePosition -= dataLength;

                            if (_receivePosition <= 0)
                            {
                                _receivePosition = 0; //防止C#内存越界读写
                                // No more data left to process, exit this loop.
                                processLoop = true;
                                break;
                            }
                        }
                    } // end of processLoop while

                }
                else
                {
                    // A socket that reports readable but returns 0 bytes means the peer has closed
                    // the connection.
                    Disconnect();
                }
            }
        }
        catch (Exception e)
        {
            Disconnect();
            _client.OnErrorMessage(string.Format("TCPSocketSystem problem in Poll: {0}", e));
        }
    }

    public override void Disconnect()
    {
        if (IsConnected())
        {
            try
            {
                // Disconnect(false) leaves this socket unable to connect again.
                _socket.Disconnect(false);
            }
            catch (Exception e)
            {
                _client.OnErrorMessage(string.Format("TCPSocketSystem problem in Disconnect: {0}", e));
            }
        }
    }

    private void CreateReceiveBuffer()
    {
        // A fresh array drops all buffered bytes and resets the write position to 0.
        _receiveBuffer = new byte[READ_BUF_SIZE];
        _receivePosition = 0;
    }
}
