/*
 * The client side of the command wire (packet layout in Combination.cs). Init opens a local UDP
 * socket and a receive loop that raises callBack, on a pool thread, for every reply of the service
 * at hostIP:hostPort.
 * Each sender's int is how many milliseconds it waits for the reply: 0 only sends, and the reply
 * then arrives through callBack alone.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace MIVEVOHelpLib
{
    public class HardwareData
    {
        private class Waiter
        {
            public CommandNo Cmd;
            public ICombination Reply;
            public ManualResetEvent Done = new ManualResetEvent(false);
        }

        private static readonly Lazy<HardwareData> lazy = new Lazy<HardwareData>(() => new HardwareData());
        private Socket _socket;
        private readonly List<Waiter> _waiters = new List<Waiter>();

        public static HardwareData Instance { get { return lazy.Value; } }

        public string hostIP = "127.0.0.1";
        public int hostPort;
        public event UdpUtil.ActiveEvent callBack;

        private HardwareData()
        {
        }

        /// <param name="localPort">本地端口,0 由系统分配</param>
        public bool Init(int localPort)
        {
            try
            {
                Release();
                Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                _socket = socket;
                socket.Bind(new IPEndPoint(IPAddress.Loopback, localPort));
                Thread thread = new Thread(() => ReceiveLoop(socket));
                thread.IsBackground = true;
                thread.Start();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void Release()
        {
            Socket socket = _socket;
            _socket = null;
            if (socket != null)
            {
                socket.Close();
            }
        }

        private void ReceiveLoop(Socket socket)
        {
            byte[] buffer = new byte[65536];
            while (socket == _socket)
            {
                try
                {
                    EndPoint remoteEP = new IPEndPoint(IPAddress.Any, 0);
                    int count = socket.ReceiveFrom(buffer, ref remoteEP);
                    Combination command = Combination.Parse(buffer, count, remoteEP);
                    if (command == null)
                    {
                        continue;
                    }
                    lock (_waiters)
                    {
                        foreach (Waiter waiter in _waiters)
                        {
                            if (waiter.Cmd == command.Cmd && waiter.Reply == null)
                            {
                                waiter.Reply = command;
                                waiter.Done.Set();
                            }
                        }
                    }
                    // Raised on a pool thread, so that a subscriber that waits (on the UI thread,
                    // say) holds up no reply a request waits for.
                    ThreadPool.QueueUserWorkItem(state => callBack?.Invoke(command));
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Sends a request and waits up to timeout ms for its reply; null when none came (or when
        /// timeout is 0).
        /// </summary>
        private ICombination Request(CommandNo cmd, byte[] data, int timeout)
        {
            Waiter waiter = new Waiter { Cmd = cmd };
            lock (_waiters)
            {
                _waiters.Add(waiter);
            }
            try
            {
                ICombination command = new Combination(cmd, CommandDirection.Request, data);
                _socket.SendTo(Combination.ToBytes(command), new IPEndPoint(IPAddress.Parse(hostIP), hostPort));
                if (timeout > 0 && waiter.Done.WaitOne(timeout))
                {
                    return waiter.Reply;
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                lock (_waiters)
                {
                    _waiters.Remove(waiter);
                }
            }
        }

        /// <summary>
        /// true: 0 only sends; otherwise the reply came in time with 0 in its first byte.
        /// </summary>
        private bool Write(CommandNo cmd, byte[] data, int timeout)
        {
            if (_socket == null)
            {
                return false;
            }
            ICombination reply = Request(cmd, data, timeout);
            if (timeout <= 0)
            {
                return true;
            }
            return reply != null && reply.Data != null && reply.Data.Length > 0 && reply.Data[0] == 0;
        }

        /// <summary>
        /// 服务是否在运行
        /// </summary>
        public bool CheckService(int ms)
        {
            ICombination reply = Request(CommandNo.IF_DEVICE_STATUS_READ, null, ms);
            return reply != null && reply.Data != null && Encoding.UTF8.GetString(reply.Data) == "true";
        }

        /// <summary>
        /// Asks for the data that type names: (int)CommandNo.运行数据 only the run data, anything else
        /// the static data. The reply comes through callBack.
        /// </summary>
        public void GetHardwareData(int type)
        {
            Request(type == (int)CommandNo.运行数据 ? CommandNo.运行数据 : CommandNo.静态数据, null, 0);
        }

        /// <summary>
        /// 运行数据, the reply comes as IF_SYSTEM_SUB_RUN_DATA_READ
        /// </summary>
        public ICombination GetRunData(int timeout)
        {
            return Request(CommandNo.IF_SYSTEM_SUB_RUN_DATA_READ, null, timeout);
        }

        /// <summary>
        /// 设备在线信息 (115 字节), null when the service did not answer
        /// </summary>
        public byte[] GetDeviceInfo(int timeout)
        {
            ICombination reply = Request(CommandNo.IF_DEVICE_INFO_READ, null, timeout);
            return reply == null ? null : reply.Data;
        }

        /// <summary>
        /// 屏幕信息 (100 字节), null when the service did not answer
        /// </summary>
        public byte[] GetDeviceInfo2(int timeout)
        {
            ICombination reply = Request(CommandNo.IF_DEVICE_INFO_READ_2, null, timeout);
            return reply == null ? null : reply.Data;
        }

        public bool SetTemperatureMode(int mode, int timeout)
        {
            return Write(CommandNo.IF_CPU_SCREEN_TEMPERATURE_WRITE, new byte[] { (byte)mode }, timeout);
        }

        /// <summary>
        /// 下载动画或设置预设模式, json as IF_CPU_SCREEN_INFO_WRITE notes
        /// </summary>
        public bool DownloadResources(string json, int timeout = 0)
        {
            return Write(CommandNo.IF_CPU_SCREEN_INFO_WRITE, Encoding.UTF8.GetBytes(json), timeout);
        }

        /// <summary>
        /// 设置风扇控制曲线: 温度0 以下转速0, 温度1 以上转速1, 之间线性
        /// </summary>
        public bool SetFanCurve(int[] channels, int fanMode, int temperature0, int speed0, int temperature1, int speed1, int timeout = 0)
        {
            string data = string.Join(",", channels) + "|" + string.Join(",", fanMode, temperature0, speed0, temperature1, speed1);
            return Write(CommandNo.IF_FANPRO_CURVE_WRITE, Encoding.UTF8.GetBytes(data), timeout);
        }

        /// <summary>
        /// 设置灯圈模式, ledMode from DeviceHelp.GetLedMode
        /// </summary>
        public bool SetLedRingMode(uint channels, byte[] ledMode, int timeout = 0)
        {
            string data = channels + "," + Convert.ToBase64String(ledMode);
            return Write(CommandNo.IF_DEVIE_LEDRING_MODE_WRITE, Encoding.UTF8.GetBytes(data), timeout);
        }

        /// <summary>
        /// 通知服务产品设置已改变 (ProductCooler.ToJson()); the service answers only bad data
        /// </summary>
        public bool ProductUpdate(string json)
        {
            return Write(CommandNo.IF_PRODUCT_UPDATE, Encoding.UTF8.GetBytes(json), 0);
        }
    }
}
