/*
 * The service side of the command wire (packet layout in Combination.cs): one UDP socket on
 * 127.0.0.1, a background loop that raises Command_Recv for every request, and Send for the
 * replies.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace MIVEVOHelpLib
{
    /// <summary>
    /// Keeps one loopback UDP socket for the whole process behind the lazy singleton. Bind replaces
    /// any earlier socket, and it must run before BeginReceive, because BeginReceive starts a
    /// background thread on whatever socket the field holds at that moment. That thread passes each
    /// datagram that Combination.Parse accepts to Command_Recv. Send writes through the same socket
    /// to the endpoint its caller gives. Close clears the field, and clearing it is what ends the
    /// loop.
    /// </summary>
    public class UdpUtil
    {
        public delegate void ActiveEvent(ICombination command);

        private static readonly Lazy<UdpUtil> lazy = new Lazy<UdpUtil>(() => new UdpUtil());
        private Socket _socket;

        public static UdpUtil Singleton { get { return lazy.Value; } }

        public event ActiveEvent Command_Recv;

        private UdpUtil()
        {
        }

        /// <summary>
        /// 绑定本地端口,端口被占用返回 false
        /// </summary>
        public bool Bind(int port)
        {
            try
            {
                // Any earlier socket is closed first, so its receive loop stops blocking, sees the
                // field change and ends.
                Close();
                _socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                // Mono shares a port between sockets unless told otherwise.
                _socket.ExclusiveAddressUse = true;
                _socket.Bind(new IPEndPoint(IPAddress.Loopback, port));
                return true;
            }
            catch (Exception)
            {
                Close();
                return false;
            }
        }

        public void BeginReceive()
        {
            // The thread is given the socket captured here, not the field, so replacing or
            // clearing the field is what tells an old loop to stop.
            Socket socket = _socket;
            Thread thread = new Thread(() => ReceiveLoop(socket));
            thread.IsBackground = true;
            thread.Start();
        }

        private void ReceiveLoop(Socket socket)
        {
            byte[] buffer = new byte[65536];
            while (socket == _socket)
            {
                try
                {
                    EndPoint remoteEP = new IPEndPoint(IPAddress.Any, 0);
                    // This blocks until a datagram arrives. Closing the socket makes it throw, and
                    // the catch lets the loop recheck its condition and exit.
                    int count = socket.ReceiveFrom(buffer, ref remoteEP);
                    Combination command = Combination.Parse(buffer, count, remoteEP);
                    if (command != null && Command_Recv != null)
                    {
                        // Handlers run on the receive thread, so no further datagram is read until
                        // every handler has returned.
                        Command_Recv(command);
                    }
                }
                catch (Exception)
                {
                    //处理出错(或对端已关闭)不结束监听; Close 后退出
                }
            }
        }

        public void Send(ICombination command, EndPoint remoteEP)
        {
            byte[] bytes = Combination.ToBytes(command);
            _socket.SendTo(bytes, remoteEP);
        }

        public void Close()
        {
            Socket socket = _socket;
            _socket = null;
            if (socket != null)
            {
                socket.Close();
            }
        }
    }
}
