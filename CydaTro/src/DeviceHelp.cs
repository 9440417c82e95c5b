/*
 * Wraps the DllWrapper device calls in one shared instance that tracks the connection and the
 * online-device buffer. CheckOnlineDevice fills that buffer, and every later command passes it to
 * DllWrapper. So CheckOnlineDevice must run first, and again after units are plugged in or
 * removed. Most commands take a shared mutex and check IsConn and the buffer. A zero result from
 * DllWrapper clears IsConn, so the next DeviceOpen reopens the device. Command methods keep
 * exceptions in LastError and return false or null. Static helpers build channel bit masks and the
 * 11-byte LED mode block.
 */
using System;
using System.Drawing;
using System.Threading;
using MIVEVOHelpLib;
using JalriRen;

namespace CydaTro
{
    /// <summary>
    /// 设备帮助类
    /// </summary>
    public class DeviceHelp
    {
        /// <summary>
        /// Lazy creation builds the single instance thread-safely on first access; the private
        /// constructor keeps it the only one.
        /// </summary>
        private static readonly Lazy<DeviceHelp> lazy = new Lazy<DeviceHelp>(() => new DeviceHelp());

        private bool _isConn = false;
        private Exception _lastError = null;
        /// <summary>
        /// Set by CheckOnlineDevice and passed to every command; its first two bytes are the online
        /// mask read by GetDeviceState.
        /// </summary>
        private byte[] _deviceInfo;

        public static UInt32 ToChannels(params int[] channel)
        {
            // Each channel number sets its own bit; e.g. ToChannels(0, 3) gives 0b1001 = 9. No
            // arguments give 0, and a repeated number sets the same bit once.
            UInt32 channels = 0;
            foreach (var c in channel)
            {
                // C# masks a uint shift count to its low five bits, so channel 32 lands on bit 0.
                channels |= ((UInt32)1 << c);
            }

            return channels;
        }

        public static void AddChannel(ref uint channels, int channel)
        {
            // Setting a bit that is already set leaves channels unchanged.
            channels = (channels) | ((UInt32)1 << channel);
        }

        public static void RemoveChannel(ref uint channels, int channel)
        {
            // The int parameter is reused to hold the inverted mask; e.g. channels 9 and channel 3
            // give ~8, which leaves 1.
            channel = ~(1 << channel);
            channels = channels & (UInt32)channel;
        }

        public static byte[] GetLedMode(byte mode, byte light, byte speed, byte orientation, Color color1, Color color2)
        {
            // The layout is mode, light, speed, color1 RGB, color2 RGB, orientation, then one byte
            // that is always 0. The alpha of both colours is ignored.
            byte[] rs = new byte[11];
            int offset = 0;

            rs[offset++] = mode;
            rs[offset++] = light;
            rs[offset++] = speed;
            rs[offset++] = color1.R;
            rs[offset++] = color1.G;
            rs[offset++] = color1.B;
            rs[offset++] = color2.R;
            rs[offset++] = color2.G;
            rs[offset++] = color2.B;
            rs[offset++] = orientation;
            rs[offset++] = 0;

            return rs;
        }

        /// <summary>
        /// Serialises DllWrapper commands between the caller's thread and the DeviceTime threads;
        /// each locked method releases it in finally.
        /// </summary>
        private Mutex _mutex = new Mutex();

        public static DeviceHelp Instance { get { return lazy.Value; } }

        private DeviceHelp()
        {
        }

        /// <summary>
        /// 是否已经连接设备
        /// </summary>
        public bool IsConn { get { return _isConn; } }

        /// <summary>
        /// 操作失败最后一次异常信息
        /// </summary>
        public Exception LastError { get { return _lastError; } }
        /// <summary>
        /// The client sets it (and pDeviceInfo) from the service's IF_DEVICE_INFO_READ answers.
        /// </summary>
        public byte[] deviceInfo { get { return _deviceInfo; } set { _deviceInfo = value; } }

        /// <summary>
        /// A reused 100-byte buffer that GetDeviceInfo fills in place and returns, so every caller
        /// holds the same array and sees later refreshes.
        /// </summary>
        private byte[] _pDeviceInfo = new byte[100];
        public byte[] pDeviceInfo { get { return _pDeviceInfo; } set { _pDeviceInfo = value; } }

        /// <summary>
        /// 屏幕行数（高）与列数（宽），读自在线设备信息
        /// </summary>
        public int GetScreenRow(int no)
        {
            return _deviceInfo.GetDeviceHeight(no);
        }
        public int GetScreenCol(int no)
        {
            return _deviceInfo.GetDeviceWidth(no);
        }
        public int GetDeviceWidth(int no)
        {
            return _deviceInfo.GetDeviceWidth(no);
        }
        public int GetDeviceHeight(int no)
        {
            return _deviceInfo.GetDeviceHeight(no);
        }

        public bool GetDeviceState(int index)
        {
            try
            {
                // Before any buffer has been read, the extension receives null and reports false.
                return _deviceInfo.GetDeviceState(index);
            }
            catch (Exception e)
            {
                _lastError = e;
                return false;
            }
        }

        /// <summary>
        /// Starts two seconds in the past so that the first unforced GetDeviceInfo call already
        /// refreshes.
        /// </summary>
        private int lastGetDeviceInfo = Environment.TickCount - 2000;

        /// <summary>
        /// With force true the buffer is always refreshed; otherwise it is refreshed at most once
        /// per second, and calls inside that window return the previous contents. Exceptions from
        /// DllWrapper are not caught here.
        /// </summary>
        public byte[] GetDeviceInfo(bool force = false)
        {
            if (force)
            {
                DllWrapper.GetDevices(_pDeviceInfo);
                lastGetDeviceInfo = Environment.TickCount;
            }
            else if(Environment.TickCount - lastGetDeviceInfo >= 1000)
            {
                DllWrapper.GetDevices(_pDeviceInfo);
                lastGetDeviceInfo = Environment.TickCount;
            }

            return _pDeviceInfo;
        }

        /// <summary>
        /// 打开设备连接
        /// </summary>
        /// <returns>true:成功 false:失败</returns>
        public bool DeviceOpen()
        {
            try
            {
                // An open connection is reported without calling DllWrapper again.
                if (_isConn)
                {
                    return _isConn;
                }
                // A nonzero result means the device opened.
                UInt32 ret = DllWrapper.DeviceOpen();
                if (ret != 0)
                {
                    _isConn = true;
                }
                else
                {
                    _isConn = false;
                }
            }
            catch (Exception e)
            {
                _isConn = false;
                _lastError = e;
            }

            return _isConn;
        }

        /// <summary>
        /// 设备连接关闭
        /// </summary>
        public void DeviceClose()
        {
            try
            {
                // DllWrapper is only called while connected, so a second close does nothing.
                if (_isConn)
                {
                    DllWrapper.DeviceClose();
                    _isConn = false;
                }
            }
            catch (Exception e)
            {
                _lastError = e;
            }
        }

        /// <summary>
        /// 获取设备连接状态以及详细信息,特别需要注意：设备插拔后，需要重新调用该函数，否则后续函数会报错！
        /// </summary>
        /// <returns>设备信息</returns>
        public byte[] CheckOnlineDevice()
        {
            try
            {
                _mutex.WaitOne();
                // A fresh 115-byte buffer is used on each call, so a successful read never changes
                // an array that callers already hold.
                byte[] deviceInfo = new byte[115];

                // A zero result keeps the previous buffer but clears its online mask, so
                // GetDeviceState then reports every unit offline, and IsConn becomes false.
                if (DllWrapper.CheckOnlineDevice(deviceInfo) == 0)
                {
                    if (_deviceInfo == null)
                    {
                        // If no read has ever succeeded, a zeroed buffer is created so that
                        // callers still get an array.
                        _deviceInfo = new byte[115];
                    }
                    _deviceInfo[0] = 0;
                    _deviceInfo[1] = 0;
                    _isConn = false;
                }
                else
                {
                    // The new array replaces the reference; the deviceInfo property returns this
                    // same array.
                    _deviceInfo = deviceInfo;
                    _isConn = true;
                }
                return _deviceInfo;
            }
            catch (Exception e)
            {
                _lastError = e;
                return null;
            }
            finally
            {
                _mutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// 通道选择，用于选择所有联机的通道：第n位对应第n号通道。
        /// </summary>
        /// <param name="channels">所有的通道</param>
        /// <returns>True:成功  False:失败</returns>
        public bool SelectDevice(UInt32 channels)
        {
            try
            {
                // Every locked command has this shape: refuse when disconnected or when there is
                // no online buffer, pass the buffer to DllWrapper, and treat a zero result as a
                // lost connection.
                _mutex.WaitOne();
                if (!IsConn || deviceInfo == null)
                {
                    return false;
                }
                // channels has bit n set for channel n, as built by ToChannels.
                if (DllWrapper.SelectDevice(channels, deviceInfo) == 0)
                {
                    _isConn = false;
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                _lastError = e;
                return false;
            }
            finally
            {
                _mutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// 设置通道重启，用于重启n（n=0～7）通道。执行该命令后，设备显示清空并读取flash中保存的动画。
        /// </summary>
        /// <param name="channels">需要重启的通道</param>
        /// <returns>True:成功  False:失败</returns>
        public bool SetDisplayRestart(UInt32 channels)
        {
            try
            {
                _mutex.WaitOne();
                if (!IsConn || deviceInfo == null)
                {
                    return false;
                }
                if (DllWrapper.SetDisplayRestart(channels, deviceInfo) == 0)
                {
                    _isConn = false;
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                _lastError = e;
                return false;
            }
            finally
            {
                _mutex.ReleaseMutex();
            }
        }

        /// <summary>
        ///  通道信息获取,用于获取第n（n=0～7）通道信息，该函数必须先调用SelectDevice()
        /// </summary>
        /// <param name="channelNumber">需要获取的通道</param>
        /// <returns>牵一发而动全身  建议并不破坏原函数 使用pDeviceInfo获取值</returns>
        public byte[] GetChannelInfo(UInt32 channelNumber)
        {
            try
            {
                _mutex.WaitOne();
                byte[] pDeviceInfo = new byte[21];
                // Returns null when disconnected or before CheckOnlineDevice has stored a buffer.
                if (!IsConn || deviceInfo == null)
                {
                    return null;
                }

                if (DllWrapper.GetChannelInfo(channelNumber, pDeviceInfo) == 0)
                {
                    _isConn = false;
                    return null;
                }

                return pDeviceInfo;
            }
            catch (Exception e)
            {
                _lastError = e;
                return null;
            }
            finally
            {
                _mutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// 设置输出灯光模式,用于设置灯光模式等，该函数必须先调用SelectDevice()
        /// </summary>
        /// <param name="channels">需要设置的灯设备</param>
        /// <param name="ledMode">器件灯光 结合ConcreteLed类做使用</param>
        /// <returns>True:成功  False:失败</returns>
        public bool SetLedMode(UInt32 channels, byte[] ledMode)
        {
            try
            {
                _mutex.WaitOne();

                if (!IsConn || deviceInfo == null)
                {
                    return false;
                }

                // ledMode is passed to DllWrapper unchanged; GetLedMode is the helper here that
                // builds such a block.
                if (DllWrapper.SetLedMode(channels, ledMode, deviceInfo) == 0)
                {
                    _isConn = false;
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                _lastError = e;
                return false;
            }
            finally
            {
                _mutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// 设置转速,支持组包 计算下位机转速并下发
        /// </summary>
        /// <param name="channels">通道Mask</param>
        /// <param name="percent">转速信息</param>
        /// <returns>True:成功  False:失败</returns>
        public bool SetFanSpeed(UInt32 channels, UInt32 percent)
        {
            try
            {
                _mutex.WaitOne();

                if (!IsConn || deviceInfo == null)
                {
                    return false;
                }

                // percent is passed on unchanged; DeviceTime calls this once per online product
                // with a single-channel mask.
                if (DllWrapper.SetFanSpeed(channels, percent, deviceInfo) == 0)
                {
                    _isConn = false;
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                _lastError = e;
                return false;
            }
            finally
            {
                _mutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// 设置时间温度信息：用于散热器的控制器设置时间和cpu温度，gpu温度
        /// </summary>
        /// <param name="fanSpeed">风扇转速</param>
        /// <param name="cpuTemp">cpu温度</param>
        /// <param name="gpuTemp">gpu温度</param>
        /// <returns>True:成功  False:失败</returns>
        public bool SetTimeTempInfo(UInt32 fanSpeed, int cpuTemp, int gpuTemp)
        {
            try
            {
                _mutex.WaitOne();

                if (!IsConn || deviceInfo == null)
                {
                    return false;
                }

                // A temperatureMode of 1 converts both readings to Fahrenheit before they are
                // packed; any other value sends them as given.
                int mode = DllWrapperHelp.temperatureMode;
                if (mode == 1)
                {
                    // The converted value is truncated to an int.
                    cpuTemp = (int)DllWrapperHelp.CelsiusToFahrenheit(cpuTemp);
                    gpuTemp = (int)DllWrapperHelp.CelsiusToFahrenheit(gpuTemp);
                }

                // Uses the local time at the moment of the call; the year is reduced to two digits
                // below.
                DateTime dt = DateTime.Now;

                // The ten bytes are: two-digit year, month, day, hour, minute, second, CPU
                // temperature, GPU temperature, then fanSpeed big-endian in two bytes.
                byte[] timeTempBuff = new byte[10];

                int offset = 0;
                timeTempBuff[offset++] = (byte)(dt.Year % 100);
                timeTempBuff[offset++] = (byte)(dt.Month);
                timeTempBuff[offset++] = (byte)(dt.Day);

                timeTempBuff[offset++] = (byte)(dt.Hour);
                timeTempBuff[offset++] = (byte)(dt.Minute);
                timeTempBuff[offset++] = (byte)(dt.Second);

                //temp
                timeTempBuff[offset++] = (byte)cpuTemp;
                // Each temperature keeps only its low eight bits, so negative values or values
                // above 255 wrap; e.g. 300 is sent as 44.
                timeTempBuff[offset++] = (byte)gpuTemp;

                //fan
                timeTempBuff[offset++] = (byte)(fanSpeed >> 8);
                // Only the low 16 bits of fanSpeed survive; e.g. 1500 becomes 0x05, 0xDC.
                timeTempBuff[offset++] = (byte)(fanSpeed);

                if (DllWrapper.SetTimeTempInfo(timeTempBuff, deviceInfo) == 0)
                {
                    _isConn = false;
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                _lastError = e;
                return false;
            }
            finally
            {
                _mutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// 设置风扇模式 控制风扇全速运转标志清除和全速运转
        /// </summary>
        /// <returns></returns>
        public bool SetFlowMode(UInt32 mode)
        {
            try
            {
                _mutex.WaitOne();
                if (!IsConn || deviceInfo == null)
                {
                    return false;
                }
                if (DllWrapper.SetFlowMode(mode, deviceInfo) == 0)
                {
                    _isConn = false;
                    return false;
                }
                // Runs only after DllWrapper accepts the mode. Bit 0 set stops DeviceTime from
                // sending fan speeds, and bit 0 clear resumes them. Reading DeviceTime.Instance
                // creates that object if needed but does not start its threads.
                if ((mode & 0x01) == 0x01)
                {
                    DeviceTime.Instance.IsSendFanSpeed = false;
                }
                else
                {
                    DeviceTime.Instance.IsSendFanSpeed = true;
                }
                return true;
            }
            catch (Exception e)
            {
                _lastError = e;
                return false;
            }
            finally
            {
                _mutex.ReleaseMutex();
            }
        }
        /// <summary>
        /// 设置显示控制，用于r、s、v等进行设置。
        /// </summary>
        /// <param name="channels">需要操作的显卡</param>
        /// <param name="displayInfo"><see cref="DisplayModeInfoStructure"/>g转换后的数据</param>
        /// <returns></returns>
        public bool SetDisplayInfo(UInt32 channels, byte[] displayInfo)
        {
            try
            {
                _mutex.WaitOne();

                if (!IsConn || deviceInfo == null)
                {
                    return false;
                }
                // displayInfo is passed on unchanged.
                if (DllWrapper.SetDisplayInfo(channels, displayInfo, deviceInfo) == 0)
                {
                    _isConn = false;
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                _lastError = e;
                return false;
            }
            finally
            {
                _mutex.ReleaseMutex();
            }
        }
        /// <summary>
        /// 下载资源
        /// </summary>
        /// <param name="channels">通道(可多选)  </param>
        /// <param name="width">资源宽</param>
        /// <param name="high">资源高</param>
        /// <param name="pResource">资源指针</param>
        /// <returns></returns>
        public bool DownloadResources(UInt32 channels, UInt32 width, UInt32 high, byte[] pResource)
        {
            try
            {
                _mutex.WaitOne();
                if (!IsConn || deviceInfo == null)
                {
                    return false;
                }
                // The size passed is the array length, so a null pResource throws, the exception
                // is stored in LastError, and the method returns false.
                if (DllWrapper.DownloadResources(channels, width, high, pResource, (uint)pResource.Length) == 0)
                {
                    _isConn = false;
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                _lastError = e;
                return false;
            }
            finally
            {
                _mutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// 下载资源
        /// </summary>
        /// <param name="channels">通道</param>
        /// <param name="animation">动画帧</param>
        /// <param name="angle">角度[0,270],顺时针旋转</param>
        /// <returns></returns>
        public bool DownloadResources(UInt32 channels, AnimationFrame animation, int angle)
        {
            try
            {
                // A null animation returns false without touching LastError.
                if (animation == null)
                {
                    return false;
                }

                byte[] pResource;
                // The angle is handed to GetDownloadData, and the width and height are taken from
                // the animation as they stand.
                pResource = animation.GetDownloadData(angle);

                // Connection checks and error handling are those of the raw-buffer overload.
                return DownloadResources(channels, (UInt32)animation.width, (UInt32)animation.height, pResource);
            }
            catch (Exception e)
            {
                _lastError = e;
                return false;
            }
        }
    }
}
