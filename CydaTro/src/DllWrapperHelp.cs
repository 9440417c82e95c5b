/*
 * Runs a background control service for attached cooler devices. Init reads config.ini, opens the
 * USB devices, starts a hardware monitor, binds a UDP port and starts one worker thread; Release
 * takes these down again. Each UDP command reaches Recv_Command_Click, which mostly turns the same
 * command object into a Response and sends it back to its sender, passing device work to
 * DeviceHelp. Display requests are queued in waitUploadList, and the worker thread sends them to
 * the devices one at a time, woken by resetEvent. The two productCoolers slots are matched against
 * the device info at start and on every USB plug event.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using MIVEVOHelpLib;
using System.IO;
using System.Reflection;
using System.Security.AccessControl;

namespace CydaTro
{
    /// <summary>
    /// All state is static, so every caller in the process shares one service instance, and Init
    /// and Release act on the same fields.
    /// </summary>
    public static class DllWrapperHelp
    {
        #region 通用方法
        /// <summary>
        /// Float arithmetic, so fractions are kept: 100 °C gives 100 * 9 / 5 + 32 = 212.
        /// </summary>
        public static float CelsiusToFahrenheit(float celsius)
        {
            return celsius * 9 / 5 + 32;
        }
        /// <summary>
        /// Inverse of CelsiusToFahrenheit: 212 °F gives (212 - 32) * 5 / 9 = 100.
        /// </summary>
        public static float FahrenheitToCelsius(float fahrenheit)
        {
            return (fahrenheit - 32) * 5 / 9;
        }
        /// <summary>
        /// Loads settings into the static fields and Log, then grants the Users group write access
        /// to config.ini and the config and Animation_* folders. It runs first in Init, so the port
        /// and delays used later come from the file.
        /// </summary>
        public static void ReadConfig()
        {
            // On first run the file is created from the current field values, so the reads below
            // find the built-in defaults.
            if (!File.Exists(ReadWriteINI.DefaultPath))
            {
                ReadWriteINI.WriteIniData("config", "IsLog", Log.IsLog.ToString(), ReadWriteINI.DefaultPath);
                ReadWriteINI.WriteIniData("config", "localPort", localPort.ToString(), ReadWriteINI.DefaultPath);
                ReadWriteINI.WriteIniData("config", "LogPath", "", ReadWriteINI.DefaultPath);
                ReadWriteINI.WriteIniData("config", "readHardwareDelay", readHardwaredelay.ToString(), ReadWriteINI.DefaultPath);
                ReadWriteINI.WriteIniData("config", "SetFandDelay", DelayFanSpeed.ToString(), ReadWriteINI.DefaultPath);
                ReadWriteINI.WriteIniData("config", "TemperatureMode", temperatureMode.ToString(), ReadWriteINI.DefaultPath);
            }

            // Each read falls back to the field's current value when the key is missing. A value
            // that is present but fails TryParse sets the field to 0, or to false for IsLog.
            int.TryParse(ReadWriteINI.ReadIniData("config", "TemperatureMode", temperatureMode.ToString(), ReadWriteINI.DefaultPath), out temperatureMode);
            bool.TryParse(ReadWriteINI.ReadIniData("config", "IsLog", Log.IsLog.ToString(), ReadWriteINI.DefaultPath), out Log.IsLog);
            int.TryParse(ReadWriteINI.ReadIniData("config", "localPort", localPort.ToString(), ReadWriteINI.DefaultPath), out localPort);
            int.TryParse(ReadWriteINI.ReadIniData("config", "readHardwareDelay", readHardwaredelay.ToString(), ReadWriteINI.DefaultPath), out readHardwaredelay);
            int.TryParse(ReadWriteINI.ReadIniData("config", "SetFandDelay", DelayFanSpeed.ToString(), ReadWriteINI.DefaultPath), out DelayFanSpeed);
            // Any failure to create a configured log folder falls through to the catch, so logging
            // still goes to log.txt in the program folder.
            try
            {
                Log.LogPath = AppDomain.CurrentDomain.BaseDirectory;
                string path = ReadWriteINI.ReadIniData("config", "LogPath", Log.LogPath, ReadWriteINI.DefaultPath);
                if (string.IsNullOrEmpty(path))
                {
                    Log.LogPath = AppDomain.CurrentDomain.BaseDirectory;
                }
                else
                {
                    Log.LogPath = path;
                    if (!CreatDirectory(Log.LogPath))
                        throw new System.Exception();
                }
                // LogPath holds a folder until here and the full file path from here on.
                Log.LogPath = Path.Combine(Log.LogPath, "log.txt");
            }
            catch
            {
                Log.LogPath = AppDomain.CurrentDomain.BaseDirectory + "log.txt";
            }

            // 普通用户只可改写配置与动画(config.ini、config 及动画文件夹), 不可改写程序文件
            string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // SetAccess returns false instead of throwing, so a missing config folder does not
            // stop the rest of ReadConfig.
            CreatDirectory(Path.Combine(baseDirectory, "config"));
            SetAccess("Users", Path.Combine(baseDirectory, "config"));
            // Only Animation_* folders that already exist get the rule; folders made later inherit
            // nothing from these calls.
            foreach (string folder in Directory.GetDirectories(baseDirectory, "Animation_*"))
            {
                SetAccess("Users", folder);
            }
            // These ACL changes can fail without admin rights. The empty catch ignores that, and
            // the service still starts.
            try
            {
                // 新尺寸的动画文件夹由客户端创建: 程序文件夹本身只许普通用户新建子文件夹
                DirectorySecurity folderSecurity = Directory.GetAccessControl(baseDirectory);
                // Adds only CreateDirectories on the program folder itself, so users can add
                // subfolders without being able to modify the files in it.
                folderSecurity.AddAccessRule(new FileSystemAccessRule("Users", FileSystemRights.CreateDirectories, AccessControlType.Allow));
                Directory.SetAccessControl(baseDirectory, folderSecurity);
                FileSecurity security = File.GetAccessControl(ReadWriteINI.DefaultPath);
                security.AddAccessRule(new FileSystemAccessRule("Users", FileSystemRights.Modify, AccessControlType.Allow));
                File.SetAccessControl(ReadWriteINI.DefaultPath, security);
            }
            catch
            {
            }
        }

        #region 动画下载线程
        /// <summary>
        /// Starts the single download worker. A non-null threadUpload means it is already running,
        /// so repeated calls start no second thread.
        /// </summary>
        private static bool InitUploadTask()
        {
            try
            {
                if (threadUpload != null)
                    return true;
                // The flag is set before Start, so the new thread's loop condition is already true
                // when it first runs.
                threadUploadFlag = true;
                threadUpload = new Thread(Thread_Upload);
                threadUpload.Start();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Order matters: the flag is cleared first, then the event is set, so the waiting worker
        /// wakes, sees false and leaves its loop. Join then blocks until any DownloadResources call
        /// in progress has finished.
        /// </summary>
        private static void ReleaseUploadTask()
        {
            try
            {
                if (threadUploadFlag)
                {
                    threadUploadFlag = false;
                }
                if (threadUpload != null)
                {
                    resetEvent.Set();
                    threadUpload.Join();
                    threadUpload = null;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Worker loop. It takes the oldest task under the list lock and processes it outside the
        /// lock, so the UDP handler can keep queueing while devices are being written.
        /// </summary>
        private static void Thread_Upload()
        {
            JObject task = null;
            while (threadUploadFlag)
            {
                lock (waitUploadList)
                {
                    if (waitUploadList.Count > 0)
                    {
                        task = waitUploadList[0];
                        waitUploadList.RemoveAt(0);
                    }
                }
                // AutoResetEvent stays signalled if Set came while the worker was busy. A task
                // queued during a download is therefore picked up without an extra wake.
                if (task == null)
                {
                    resetEvent.WaitOne();
                }
                else
                {
                    DownloadResources(task);
                    // Reset so the next pass waits unless a new task was dequeued.
                    task = null;
                }
            }
        }
        /// <summary>
        /// Two tasks match when the channel values built from their products' No fields are equal.
        /// Any missing key or bad number returns false, so such tasks are never merged.
        /// </summary>
        private static bool CompareChannel(JObject json1, JObject json2)
        {
            try
            {
                uint channel1 = 0;
                uint channel2 = 0;
                foreach (JObject products1 in json1["products"])
                {
                    DeviceHelp.AddChannel(ref channel1, int.Parse(products1["No"].ToString()));
                }
                foreach (JObject products2 in json2["products"])
                {
                    DeviceHelp.AddChannel(ref channel2, int.Parse(products2["No"].ToString()));
                }
                return (channel1 == channel2);
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Queues a display task. A queued task with the same channel set is replaced in place, so
        /// only the newest request for those channels is sent and it keeps the older one's queue
        /// position.
        /// </summary>
        public static void AddDownloadResourcesTask(JObject json)
        {
            lock (waitUploadList)
            {
                bool has = false;
                // The list lock is held across CompareChannel, so the worker cannot dequeue the
                // entry being replaced.
                for (int i = 0; i < waitUploadList.Count; i++)
                {
                    if (CompareChannel(json, waitUploadList[i]))
                    {
                        waitUploadList[i] = json;
                        // The early return skips the Set after the lock, so the event is set here
                        // too.
                        resetEvent.Set();
                        return;
                    }
                }
                if (!has)
                {
                    waitUploadList.Add(json);
                }
            }
            resetEvent.Set();
        }
        #endregion

        /// <summary>
        /// Runs on the worker thread. It groups the task's products by RotationAngle and sends one
        /// command per group with that group's combined channel. Any exception is logged and the
        /// task is dropped; products already written keep their new settings.
        /// </summary>
        private static void DownloadResources(JObject json)
        {
            try
            {
                uint channel;
                int mode = int.Parse(json["mode"].ToString());

                Dictionary<int, List<JObject>> JObjectItems = new Dictionary<int, List<JObject>>();
                // Four buckets keyed 0 to 3. Products whose RotationAngle is outside 0..3 go into
                // no bucket and get no command. A non-numeric angle throws and aborts the whole
                // task.
                for (int i = 0; i < 4; i++)
                {
                    JObjectItems.Add(i, new List<JObject>());
                    foreach (JObject products in json["products"])
                    {
                        int rotationAngle = int.Parse(products["RotationAngle"].ToString());
                        if (rotationAngle == i)
                        {
                            JObjectItems[i].Add(products);
                        }
                    }
                }
                List<JObject> tempItem;
                // Mode 1 plays a stored animation in three passes, each over every non-empty
                // bucket: stop, download, then play once.
                if (mode == 1)
                {
                    /*
                     1、停止播放
                     2、下载动画
                     3、播放动画
                     */
                    AnimationFrame frame = AnimationFrame.LoadFile(json["animationName"].ToString());
                    if (frame == null)
                    {
                        throw new Exception("动画文件不存在");
                    }
                    byte[] bytes = new byte[10];
                    // Scales brightness from 0..255 to 0..15 with truncation: light 200 gives 200
                    // / 255 * 15 ≈ 11.76, stored as 11. Values at or above 15 are held at 15.
                    bytes[0] = (byte)((frame.light / 255.0f) * 15);
                    if (bytes[0] < 0)
                        bytes[0] = 0;
                    else if (bytes[0] >= 15)
                        bytes[0] = 15;
                    // Speed is divided by 20, so a speed of 100 is sent as 5.
                    bytes[1] = (byte)(frame.speed / 20);
                    bytes[3] = 0x7;
                    bytes[4] = 0;//播放模式，0-循环播放 1-单次播放 2-停止播放
                    bytes[5] = 0;

                    //停止播放
                    foreach (int item in JObjectItems.Keys)
                    {
                        tempItem = JObjectItems[item];
                        if (tempItem.Count >= 1)
                        {
                            // bytes[2] carries the bucket's rotation angle in this pass only; the
                            // play pass overwrites it.
                            bytes[2] = (byte)item;
                            // channel is rebuilt from zero for each bucket, so each command
                            // addresses only that bucket's products.
                            channel = 0;
                            foreach (JObject products in tempItem)
                            {
                                DeviceHelp.AddChannel(ref channel, int.Parse(products["No"].ToString()));
                            }
                            DeviceHelp.Instance.SetDisplayInfo(channel, bytes);
                            // The Sleep calls space out consecutive commands to the devices: 10 ms
                            // between buckets and 1 s or 2 s between passes. The whole task
                            // therefore takes at least about 3 s.
                            Thread.Sleep(10);
                        }
                    }


                    Thread.Sleep(1000);
                    //下载动画
                    foreach (int item in JObjectItems.Keys)
                    {
                        tempItem = JObjectItems[item];
                        if (tempItem.Count >= 1)
                        {
                            channel = 0;
                            foreach (JObject products in tempItem)
                            {
                                DeviceHelp.AddChannel(ref channel, int.Parse(products["No"].ToString()));
                            }
                            //下载动画
                            DeviceHelp.Instance.DownloadResources(channel, frame, item);
                            Thread.Sleep(10);
                        }
                    }

                    Thread.Sleep(2000);
                    //播放动画
                    bytes[4] = 1;//播放一次
                    // Same bytes as the stop pass, except for the play-mode byte and bytes[2].
                    bytes[2] = 255;
                    foreach (int item in JObjectItems.Keys)
                    {
                        tempItem = JObjectItems[item];
                        if (tempItem.Count >= 1)
                        {
                            channel = 0;
                            foreach (JObject products in tempItem)
                            {
                                DeviceHelp.AddChannel(ref channel, int.Parse(products["No"].ToString()));
                            }
                            DeviceHelp.Instance.SetDisplayInfo(channel, bytes);
                            Thread.Sleep(10);
                        }
                    }

                }
                else
                {

                    // Other modes send the client's values directly. An int cast to byte keeps
                    // only the low 8 bits, so 300 is sent as 44.
                    byte[] bytes = new byte[10];
                    bytes[0] = (byte)int.Parse(json["light"].ToString());
                    bytes[1] = (byte)int.Parse(json["speed"].ToString());
                    bytes[3] = (byte)int.Parse(json["color"].ToString());
                    // The request's mode number goes into the play-mode byte as it is.
                    bytes[4] = (byte)mode;
                    bytes[5] = 0;//运行时长,暂时不使用

                    //设置设备显示参数
                    foreach (int item in JObjectItems.Keys)
                    {
                        tempItem = JObjectItems[item];
                        if (tempItem.Count >= 1)
                        {
                            bytes[2] = (byte)item;
                            channel = 0;
                            foreach (JObject products in tempItem)
                            {
                                DeviceHelp.AddChannel(ref channel, int.Parse(products["No"].ToString()));
                            }
                            DeviceHelp.Instance.SetDisplayInfo(channel, bytes);
                            Thread.Sleep(50);
                        }
                    }
                }
                // Runs after both branches. It is skipped when an earlier step threw.
                DeviceHelp.Instance.SetDisplayRestart(0xffff);
            }
            catch (Exception ex)
            {
                Log.WriteLog(string.Format("{0}.{1}:\r\n\t{2}", MethodBase.GetCurrentMethod().DeclaringType.FullName, MethodBase.GetCurrentMethod().Name, ex.Message));
            }
        }

        /// <summary>
        /// UDP command dispatcher. Most branches reply on the same command object. For set-style
        /// commands the reply data is one byte: 0 for success, 1 for failure. IF_PRODUCT_UPDATE
        /// sends a reply only when its JSON is missing a key.
        /// </summary>
        private static void Recv_Command_Click(ICombination command)
        {
            if (command.Cmd == CommandNo.IF_SYSTEM_SUB_RUN_DATA_READ)
            {
                //单项数据表有的数据
                command.cmdType = CommandDirection.Response;
                if (hardware != null)
                {
                    // Locks the SystemData object, so the list is not changed by the hardware
                    // refresh while it is serialised.
                    HardwareDataInfo dataInfo = hardware.SystemData;
                    lock (dataInfo)
                    {
                        List<HardwareDataInfo.DataItem> sensors = hardware.SystemData.GetSystemRunData();
                        if (sensors != null)
                        {
                            JArray jArray = new JArray();
                            foreach (HardwareDataInfo.DataItem item in sensors)
                            {
                                jArray.Add(item.ToJson());
                            }
                            string json = jArray.ToString(Formatting.None);
                            // The reply is a compact UTF-8 JSON array with one element per data
                            // item.
                            command.Data = Encoding.UTF8.GetBytes(json);
                        }
                    }
                }
                else
                {
                    // With no hardware service, a null payload tells the client there is no data.
                    command.Data = null;
                }
                UdpUtil.Singleton.Send(command, command.remoteEP);
            }
            else if (command.Cmd == CommandNo.IF_SYSTEM_SENSOR_DATA_READ)
            {
                //单项数据表没有的数据
                command.cmdType = CommandDirection.Response;
                if (hardware != null)
                {
                    // Same locking and JSON format as the run-data branch, but built from
                    // GetSystemData.
                    HardwareDataInfo dataInfo = hardware.SystemData;
                    lock (dataInfo)
                    {
                        List<HardwareDataInfo.DataItem> sensors = hardware.SystemData.GetSystemData();
                        if (sensors != null)
                        {
                            JArray jArray = new JArray();
                            foreach (HardwareDataInfo.DataItem item in sensors)
                            {
                                jArray.Add(item.ToJson());
                            }
                            string json = jArray.ToString(Formatting.None);
                            command.Data = Encoding.UTF8.GetBytes(json);
                        }
                    }
                }
                else
                {
                    command.Data = null;
                }
                UdpUtil.Singleton.Send(command, command.remoteEP);
            }
            //服务响应指令
            else if (command.Cmd == CommandNo.IF_DEVICE_INFO_READ)
            {
                command.cmdType = CommandDirection.Response;
                // Replies with the device info bytes held by DeviceHelp.
                command.Data = DeviceHelp.Instance.deviceInfo;
                UdpUtil.Singleton.Send(command, command.remoteEP);
            }
            else if (command.Cmd == CommandNo.IF_REFRESH_TIME_WRITE)
            {
                command.cmdType = CommandDirection.Response;
                // The request payload is the channel number as decimal text, for example "3".
                uint channel = uint.Parse(Encoding.UTF8.GetString(command.Data));
                if (DeviceHelp.Instance.SelectDevice(channel))//正在刷新通道的资源
                {
                    command.Data = new byte[1];
                }
                else
                {
                    command.Data = new byte[1] { 0x01 };
                }
                UdpUtil.Singleton.Send(command, command.remoteEP);
            }
            else if (command.Cmd == CommandNo.IF_DEVICE_START_WRITE)
            {//刷新指定通道设备显示参数，刷新指定通道对应灯带上的动画显示
                command.cmdType = CommandDirection.Response;
                // The payload is the channel as decimal text; the reply is 0 when
                // SetDisplayRestart reports success.
                if (DeviceHelp.Instance.SetDisplayRestart(uint.Parse(Encoding.UTF8.GetString(command.Data))))
                {
                    command.Data = new byte[1];
                }
                else
                {
                    command.Data = new byte[1] { 0x01 };
                }
                UdpUtil.Singleton.Send(command, command.remoteEP);
            }
            else if (command.Cmd == CommandNo.IF_FANPRO_CURVE_WRITE)
            {//设置fanPro产品风扇控制曲线
                command.cmdType = CommandDirection.Response;
                try
                {
                    // Payload format "channels|values". For example "1,2|1,30,40,70,100" sets
                    // FanMode 1, Temperature0 30, FanSpeed0 40, Temperature1 70 and FanSpeed1 100
                    // on products 1 and 2.
                    string[] cs = Encoding.UTF8.GetString(command.Data).Split('|');
                    int fanmode = 0;
                    int temperature0 = 0;
                    int temperature1 = 0;
                    int speed0 = 0;
                    int speed1 = 0;
                    if (cs.Length < 2)
                    {
                        throw new Exception("参数错误");
                    }
                    string[] channels = cs[0].Split(',');
                    string[] values = cs[1].Split(',');
                    fanmode = int.Parse(values[0]);
                    temperature0 = int.Parse(values[1]);
                    speed0 = int.Parse(values[2]);
                    temperature1 = int.Parse(values[3]);
                    // Fewer than five values throws IndexOutOfRangeException, which the catch
                    // below turns into reply byte 1.
                    speed1 = int.Parse(values[4]);

                    for (int i = 0; i < channels.Length; i++)
                    {
                        // Channels with no matching product are skipped, and the reply is still 0.
                        ProductInfo product = ProductInfo.Find(int.Parse(channels[i]));
                        if (product != null)
                        {
                            product.FanMode = fanmode;
                            product.FanSpeed0 = speed0;
                            product.FanSpeed1 = speed1;
                            product.Temperature0 = temperature0;
                            product.Temperature1 = temperature1;
                        }
                    }
                    command.Data = new byte[1];
                }
                catch
                {
                    command.Data = new byte[1] { 0x01 };
                }
                UdpUtil.Singleton.Send(command, command.remoteEP);
            }
            else if (command.Cmd == CommandNo.IF_DEVIE_LEDRING_MODE_WRITE)
            {//设置通道灯圈颜色
                command.cmdType = CommandDirection.Response;
                // Payload is "channel,base64", split at the first comma. The decoded bytes go to
                // SetLedMode unchanged.
                string cs = Encoding.UTF8.GetString(command.Data);
                int index = cs.IndexOf(',');
                uint channel = uint.Parse(cs.Substring(0, index));
                byte[] bytes = Convert.FromBase64String(cs.Substring(index + 1));
                if (DeviceHelp.Instance.SetLedMode(channel, bytes))
                {
                    command.Data = new byte[1];
                }
                else
                {
                    command.Data = new byte[1] { 0x01 };
                }
                UdpUtil.Singleton.Send(command, command.remoteEP);
            }
            else if (command.Cmd == CommandNo.IF_SET_ALL_CHANNEL_INFO_READ)
            {//获取指定产品(一种产品可能对应多个设备(通道))状态
                command.cmdType = CommandDirection.Response;
                // Reply data is whatever GetChannelInfo returns for that channel.
                uint channel = uint.Parse(Encoding.UTF8.GetString(command.Data));
                command.Data = DeviceHelp.Instance.GetChannelInfo(channel);
                UdpUtil.Singleton.Send(command, command.remoteEP);
            }
            else if (command.Cmd == CommandNo.IF_SET_ALL_CHANNEL_CONNECT_OR_DISCONNECT)
            {//设置水冷通道是否连接
                command.cmdType = CommandDirection.Response;
                // Payload is "connect,index": the first field is the flag, the second the bit
                // position.
                string[] cs = Encoding.UTF8.GetString(command.Data).Split(',');
                int index = int.Parse(cs[1]);
                int connect = int.Parse(cs[0]);
                // The connection flags are byte 2 of the device info. For example, with flow
                // 0b0101, disconnecting index 2 gives 0b0001 and connecting index 1 gives 0b0111.
                int flow = DeviceHelp.Instance.deviceInfo[2];
                if (connect == 0)//断开
                {
                    flow &= ~(1 << index);
                }
                else//连接
                {
                    flow |= (1 << index);
                }
                if (DeviceHelp.Instance.SetFlowMode((uint)flow))
                {
                    command.Data = new byte[1];
                }
                else
                {
                    command.Data = new byte[1] { 0x01 };
                }
                UdpUtil.Singleton.Send(command, command.remoteEP);
            }
            else if (command.Cmd == CommandNo.IF_DEVIE_SET_ALL_DISPLAY_INFO)
            {//设置通道显示信息
                command.cmdType = CommandDirection.Response;
                // Same "channel,base64" format as the LED ring branch, passed to SetDisplayInfo.
                string cs = Encoding.UTF8.GetString(command.Data);
                int index = cs.IndexOf(',');
                uint channel = uint.Parse(cs.Substring(0, index));
                byte[] bytes = Convert.FromBase64String(cs.Substring(index + 1));
                if (DeviceHelp.Instance.SetDisplayInfo(channel, bytes))
                {
                    command.Data = new byte[1];
                }
                else
                {
                    command.Data = new byte[1] { 0x01 };
                }
                UdpUtil.Singleton.Send(command, command.remoteEP);
            }
            else if (command.Cmd == CommandNo.IF_CPU_SCREEN_INFO_WRITE)
            {//设置设备
                // Malformed JSON throws out of this branch before any reply is built.
                JObject json = JObject.Parse(Encoding.UTF8.GetString(command.Data));
                // All six keys must be present, even though a given mode uses only some of them.
                if (!json.ContainsKey("products") || !json.ContainsKey("mode") || !json.ContainsKey("animationName") || !json.ContainsKey("light") || !json.ContainsKey("speed") || !json.ContainsKey("color"))
                {
                    byte[] errorBytes = System.Text.Encoding.UTF8.GetBytes("数据错误");
                    command.Data = new byte[errorBytes.Length];
                    // The reply buffer is sized to the UTF-8 error text, but only its first byte
                    // is set (to 1); the text itself is not copied in.
                    command.Data[0] = 0x1;
                    command.cmdType = CommandDirection.Response;
                    UdpUtil.Singleton.Send(command, command.remoteEP);
                    return;
                }
                // Work is only queued, so the reply of 0 means accepted, not applied to the
                // devices.
                AddDownloadResourcesTask(json);
                command.Data = new byte[1];
                command.cmdType = CommandDirection.Response;
                UdpUtil.Singleton.Send(command, command.remoteEP);
            }
            else if (command.Cmd == CommandNo.IF_CPU_SCREEN_TEMPERATURE_WRITE)
            {//设置温度
                // The first payload byte becomes the mode, one of the values described on
                // temperatureMode. It is not written back to config.ini.
                temperatureMode = command.Data[0];
                command.Data = new byte[1];
                command.cmdType = CommandDirection.Response;
                UdpUtil.Singleton.Send(command, command.remoteEP);
            }
            else if (command.Cmd == CommandNo.IF_DEVICE_STATUS_READ)
            {
                //设备状态读取
                command.cmdType = CommandDirection.Response;
                // A fixed "true" reply lets a client check that the service is answering.
                command.Data = Encoding.UTF8.GetBytes("true");
                UdpUtil.Singleton.Send(command, command.remoteEP);
            }
            else if (command.Cmd == CommandNo.IF_DEVICE_INFO_READ_2)
            {
                //水冷参数
                command.cmdType = CommandDirection.Response;
                // GetDeviceInfo(false) here, unlike the true used for online checks in Init and
                // the USB callback.
                command.Data = DeviceHelp.Instance.GetDeviceInfo(false);
                UdpUtil.Singleton.Send(command, command.remoteEP);
            }
            //通知指令
            else if (command.Cmd == CommandNo.IF_PRODUCT_UPDATE)
            {
                // The client sends settings for one product by name. The matching cooler is
                // updated, and playback restarts only when what is shown would change.
                JObject json = JObject.Parse(Encoding.UTF8.GetString(command.Data));
                Log.WriteLog("收到更新请求:" + json.ToString());
                if (!json.ContainsKey("name") || !json.ContainsKey("AnimationName") || !json.ContainsKey("Mode") || !json.ContainsKey("RotationAngle") || !json.ContainsKey("LedColor"))
                {
                    byte[] errorBytes = System.Text.Encoding.UTF8.GetBytes("数据错误");
                    command.Data = new byte[errorBytes.Length];
                    command.Data[0] = 0x1;
                    command.cmdType = CommandDirection.Response;
                    UdpUtil.Singleton.Send(command, command.remoteEP);
                    Log.WriteLog("数据错误");
                    return;
                }
                int ledColor = int.Parse(json["LedColor"].ToString());
                int Mode = int.Parse(json["Mode"].ToString());
                int rotationAngle = int.Parse(json["RotationAngle"].ToString());
                string animationName;
                string productName = json["name"].ToString();
                animationName = json["AnimationName"].ToString();
                ProductCooler productCooler = null;
                // The cooler is picked by screen size: the first non-null slot of 100 by 8 for
                // "fanPro", of 24 by 24 for "waterPro". Any other name finds nothing and is only
                // logged.
                if (productName == "fanPro")
                {
                    foreach (ProductCooler item in productCoolers)
                    {
                        if (item == null) continue;
                        if (item.Width == 100 && item.Height == 8)
                        {
                            productCooler = item;
                            break;
                        }
                    }
                }
                else if (productName == "waterPro")
                {
                    foreach (ProductCooler item in productCoolers)
                    {
                        if (item == null) continue;
                        if (item.Width == 24 && item.Height == 24)
                        {
                            productCooler = item;
                            break;
                        }
                    }
                }
                if (productCooler != null)
                {
                    Log.WriteLog(string.Format("{0},{1} 设备请求更新", productCooler.Height, productCooler.Width));
                    bool update = false;
                    // A restart is needed when the mode changes. In mode 1 it is also needed when
                    // the animation name differs ignoring case; in any other mode, when the LED
                    // colour differs. A change of RotationAngle alone stores the value without
                    // restarting.
                    if (Mode != productCooler.Mode)
                    {
                        update = true;
                    }
                    else
                    {
                        if (Mode == 1)
                        {
                            if (animationName.ToLower() != productCooler.AnimationName.ToLower())
                            {
                                update = true;
                            }
                        }
                        else
                        {
                            if (productCooler.LedColor != ledColor)
                            {
                                update = true;
                            }
                        }
                    }
                    // All four fields are stored even without a restart, so the next StartPlay
                    // uses them.
                    productCooler.LedColor = ledColor;
                    productCooler.RotationAngle = rotationAngle;
                    productCooler.AnimationName = animationName;
                    productCooler.Mode = Mode;
                    if (update)
                    {
                        productCooler.StartPlay();
                    }
                }
                else
                {
                    Log.WriteLog("未找到设备");
                }
            }
            else if (command.Cmd == CommandNo.IF_ANIMATION_UPDATE)
            {//点击动画预览
                // The payload is an animation name. Every mode-1 cooler whose FullAnimationName
                // matches ignoring case restarts, and the reply is 0 even when none matched.
                string name = Encoding.UTF8.GetString(command.Data);
                foreach (ProductCooler item in productCoolers)
                {
                    if (item == null) continue;
                    if (item.Mode == 1 && item.FullAnimationName.ToLower() == name.ToLower())
                    {
                        item.StartPlay();
                    }
                }
                command.Data = new byte[1];
                command.cmdType = CommandDirection.Response;
                UdpUtil.Singleton.Send(command, command.remoteEP);
            }
        }
        /// <summary>
        /// 检测设备在线
        /// </summary>
        private static void CheckProductCooler(byte[] bytes)
        {
            // Reconciles the two cooler slots with device info. Slot i holds a cooler only while
            // GetScreenPixel reports a screen for i. A size change disposes the old cooler and
            // starts a new one; the same size keeps the existing one even if the uuid differs.
            try
            {
                // Locked so a USB callback and Init cannot rebuild the slots at the same time.
                lock (productCoolers)
                {
                    for (int i = 0; i < productCoolers.Length; i++)
                    {
                        if (DeviceInfoHelp.GetScreenPixel(bytes, i, out int devType, out int width, out int height, out byte[] uuid))
                        {
                            if (productCoolers[i] == null)
                            {
                                productCoolers[i] = new ProductCooler(width, height, uuid);
                                productCoolers[i].StartPlay();
                            }
                            else
                            {
                                if (productCoolers[i].Width != width || productCoolers[i].Height != height)
                                {
                                    productCoolers[i].Dispose();
                                    productCoolers[i] = null;
                                    productCoolers[i] = new ProductCooler(width, height, uuid);
                                    productCoolers[i].StartPlay();
                                }
                            }
                            // Index is set on every pass, so it always matches the slot the cooler
                            // sits in.
                            productCoolers[i].Index = i;
                        }
                        else
                        {
                            if (productCoolers[i] != null)
                            {
                                productCoolers[i].Dispose();
                                productCoolers[i] = null;
                            }
                        }
                    }
                    if (Log.IsLog)
                    {
                        for (int i = 0; i < productCoolers.Length; i++)
                        {
                            if (productCoolers[i] != null)
                            {
                                Log.WriteLog(string.Format("{0}_{1},设备在线", productCoolers[i].Height, productCoolers[i].Width));
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// USB插拔设备检测回调函数
        /// </summary>
        private static void UsbNotification_CallBack()
        {
            // Runs on each USB plug event. It repeats the device steps of Init so the cooler slots
            // follow the devices now connected. Exceptions are swallowed so a failed refresh does
            // not escape into the notification code.
            try
            {
                DeviceHelp.Instance.DeviceOpen();
                DeviceHelp.Instance.CheckOnlineDevice();
                //获取设备信息
                CheckProductCooler(DeviceHelp.Instance.GetDeviceInfo(true));
            }
            catch
            {
            }
        }
        #endregion

        #region 公共方法
        /// <summary>
        /// Gives the user full control of the folder and, by inheritance, of everything created in
        /// it. Returns false when either rule change is rejected or any exception occurs.
        /// </summary>
        public static bool SetAccess(string user, string folder)
        {
            try
            {
                System.Security.AccessControl.FileSystemAccessRule rule = new FileSystemAccessRule(user
                     , FileSystemRights.FullControl   //所给权限(完全控制)
                     , InheritanceFlags.None   //目录(空)
                     , PropagationFlags.NoPropagateInherit   //传播的方式
                     , AccessControlType.Allow);   //允许
                DirectoryInfo info = new DirectoryInfo(folder);
                DirectorySecurity security = info.GetAccessControl(AccessControlSections.Access);
                // Set replaces the user's existing allow rules on this folder with one that covers
                // the folder itself only.
                security.ModifyAccessRule(AccessControlModification.Set, rule, out bool result);

                if (!result) return false;

                // Adds an inherit-only rule, so subfolders and files get full control while this
                // folder keeps the rule set above.
                rule = new FileSystemAccessRule(user, FileSystemRights.FullControl
                    , InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit
                    , PropagationFlags.InheritOnly, AccessControlType.Allow);
                security.ModifyAccessRule(AccessControlModification.Add, rule, out result);

                if (!result) return false;
                // Nothing reaches the disk until here, so an early return leaves the folder
                // unchanged.
                info.SetAccessControl(security);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 初始化控制中心服务
        /// </summary>
        /// <returns>初始化成功返回true, 否则返回false</returns>
        public static bool Init(string name = "CPUID")
        {
            // The steps run in dependency order: settings first, so localPort and the delays are
            // loaded, then USB devices and cooler slots, the hardware monitor, the device timer,
            // UDP and the worker. The first failure throws, is logged and calls Release, so a
            // failed Init leaves nothing running.
            try
            {
                ReadConfig();

                DeviceHelp.Instance.DeviceOpen();

                DeviceHelp.Instance.CheckOnlineDevice();

                //获取设备信息
                CheckProductCooler(DeviceHelp.Instance.GetDeviceInfo(true));

                // Both accepted names create the same JalriRen service; any other name fails Init.
                if (name == "MIVEVO")
                {
                    hardware = new JalriRen();
                }
                else if (name == "CPUID")
                {
                    hardware = new JalriRen();
                }
                else
                {
                    throw new Exception("无效服务名称");
                }
                //初始化硬件监听服务
                if (!hardware.Init())
                {
                    throw new Exception("硬件服务初始化失败");
                }

                if (!hardware.OpenRefresh(readHardwaredelay))
                {
                    throw new Exception("硬件自动刷新服务初始化失败");
                }
                // The fan delay must be set before Start, so the device timer starts with the
                // value from config.
                DeviceTime.Instance.DelayFanSpeed = DelayFanSpeed;

                //设备下载引擎初始化
                if (!DeviceTime.Instance.Start())
                {
                    throw new Exception("USB 设备启动失败");
                }

                //打开UDP监听
                if (!UdpUtil.Singleton.Bind(localPort))
                {
                    throw new Exception($"通信端口被占用,端口号:{localPort}");
                }

                // The handler is attached before BeginReceive, so the first command received is
                // already dispatched.
                UdpUtil.Singleton.Command_Recv += new UdpUtil.ActiveEvent(Recv_Command_Click);
                UdpUtil.Singleton.BeginReceive();

                // The USB notification helper is created once; Release leaves it in place, so a
                // later Init reuses it.
                if (usbHelp == null)
                {
                    usbHelp = new UsbNotificationHelp(UsbNotification_CallBack);
                }

                if (!InitUploadTask())//动画下载线程
                    throw new Exception("动画下载线程初始化失败");
                Log.WriteLog("服务启动成功");
                return true;
            }
            catch (Exception ex)
            {
                Log.WriteLog(string.Format("{0}.{1}:\r\n\t{2}", MethodBase.GetCurrentMethod().DeclaringType.FullName, MethodBase.GetCurrentMethod().Name, ex.Message));
                Release();
                return false;
            }
        }
        /// <summary>
        /// 释放内存
        /// </summary>
        public static void Release()
        {
            // Stops the services in roughly the reverse order of Init. One try block covers every
            // step, so an exception skips the steps after it and is only logged. Safe to call
            // after a partial Init, because each service is checked or closed on its own.
            try
            {
                if (hardware != null)
                {
                    hardware.Dispose();
                    hardware = null;
                }
                //释放控制端数据
                DeviceTime.Instance.Stop();
                UdpUtil.Singleton.Close();
                DeviceHelp.Instance.DeviceClose();

                // The worker is joined after the device is closed, so Release blocks until any
                // task in progress returns.
                ReleaseUploadTask();//动画下载线程
                for (int i = 0; i < productCoolers.Length; i++)
                {
                    if (productCoolers[i] != null)
                    {
                        productCoolers[i].Dispose();
                        productCoolers[i] = null;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteLog(string.Format("{0}.{1}:\r\n\t{2}", MethodBase.GetCurrentMethod().DeclaringType.FullName, MethodBase.GetCurrentMethod().Name, ex.Message));
            }
        }

        /// <summary>
        /// Flattens JSON objects into "key=value" text. One object gives "a=1,b=2" with no line
        /// end. Several give one line per object, each ending in "\r\n", such as "a=1\r\na=2\r\n".
        /// An empty array gives "". A non-object element makes the cast throw, which is logged and
        /// returns null.
        /// </summary>
        public static string ListToString(JArray jArray)
        {
            try
            {
                string res = "";
                if (jArray.Count == 1)
                {
                    foreach (JToken jToken in jArray)
                    {
                        JObject jObject = (JObject)jToken;
                        foreach (KeyValuePair<string, JToken> keyValue in jObject)
                        {
                            res += string.Format("{0}={1},", keyValue.Key, keyValue.Value);
                        }
                    }
                    res = res.TrimEnd(',');
                }
                else if (jArray.Count > 1)
                {
                    foreach (JObject jObject in jArray)
                    {
                        string res2 = "";
                        foreach (KeyValuePair<string, JToken> keyValue in jObject)
                        {
                            res2 += string.Format("{0}={1},", keyValue.Key, keyValue.Value);
                        }
                        res2 = res2.TrimEnd(',');
                        res += res2 + "\r\n";
                    }
                }
                return res;
            }
            catch (Exception ex)
            {
                Log.WriteLog(string.Format("{0}.{1}:\r\n\t{2}", MethodBase.GetCurrentMethod().DeclaringType.FullName, MethodBase.GetCurrentMethod().Name, ex.Message));
                return null;
            }
        }
        /// <summary>
        /// Same output format as the JArray overload, using each value's ToString. A null value
        /// throws, which is logged and returns null.
        /// </summary>
        public static string ListToString(List<Dictionary<string, object>> list)
        {
            try
            {
                string res = "";
                if (list.Count == 1)
                {
                    foreach (string key in list[0].Keys)
                    {
                        res += string.Format("{0}={1},", key, list[0][key].ToString());
                    }
                    res = res.TrimEnd(',');
                }
                else if (list.Count > 1)
                {
                    string res2;
                    for (int i = 0; i < list.Count; i++)
                    {
                        res2 = "";
                        foreach (string key in list[i].Keys)
                        {
                            res2 += string.Format("{0}={1},", key, list[i][key].ToString());
                        }
                        res2 = res2.TrimEnd(',');
                        res += res2 + "\r\n";
                    }
                }
                return res;
            }
            catch (Exception ex)
            {
                Log.WriteLog(string.Format("{0}.{1}:\r\n\t{2}", MethodBase.GetCurrentMethod().DeclaringType.FullName, MethodBase.GetCurrentMethod().Name, ex.Message));
                return null;
            }
        }
        /// <summary>
        /// Extension that stores the list as a JSON array under name, replacing any existing
        /// property. Every value becomes a string, so 5 is stored as "5". The property is written
        /// only after the array is fully built, so an exception leaves json unchanged.
        /// </summary>
        public static void Add(this JObject json, string name, List<Dictionary<string, object>> list)
        {
            try
            {
                JArray jArray = new JArray();
                JObject keyValuePairs;
                foreach (Dictionary<string, object> item in list)
                {
                    keyValuePairs = new JObject();
                    foreach (string key in item.Keys)
                    {
                        keyValuePairs.Add(key, item[key].ToString());
                    }
                    jArray.Add(keyValuePairs);
                }
                if (json.ContainsKey(name))
                {
                    json[name] = jArray;
                }
                else
                {
                    json.Add(name, jArray);
                }
            }
            catch (Exception ex)
            {
                Log.WriteLog(string.Format("{0}.{1}:\r\n\t{2}", MethodBase.GetCurrentMethod().DeclaringType.FullName, MethodBase.GetCurrentMethod().Name, ex.Message));
            }
        }
        /// <summary>
        /// 如果有多级文件夹会循环创建
        /// </summary>
        public static bool CreatDirectory(string path)
        {
            // Creates missing parent folders first by recursing up the path, then the folder
            // itself. An existing folder returns true at once; any exception returns false instead
            // of throwing.
            bool success;
            try
            {
                if (Directory.Exists(path))
                {
                    success = true;
                }
                else
                {
                    string parentPath = Path.GetDirectoryName(path);
                    if (!Directory.Exists(parentPath))
                    {
                        CreatDirectory(parentPath);
                    }
                    Directory.CreateDirectory(path);
                    success = true;
                }
            }
            catch (Exception)
            {
                success = false;
            }
            return success;
        }
        /// <summary>
        /// UDP监听端口
        /// </summary>
        public static int localPort = 27891;
        /// <summary>
        /// 多少毫秒刷新一次硬件监听数据
        /// </summary>
        static int readHardwaredelay = 500;
        /// <summary>
        /// 多少毫秒发送一次风扇转速
        /// </summary>
        static int DelayFanSpeed = 1000;
        /// <summary>
        /// 0摄氏度，显示0度，使用摄氏度
        /// 1摄氏度，显示0度，使用华氏度
        /// 2摄氏度，显示32度，使用摄氏度
        /// 3摄氏度，显示32度，使用华氏度
        /// 4摄氏度，显示0度，计算后的摄氏度（华氏度转摄氏度后计算0度对应值后再转回显示的摄氏度）
        /// 5摄氏度，显示0度，计算后的华氏度（华氏度转摄氏度后计算0度对应值后再转回显示的华氏度）
        /// </summary>
        public static int temperatureMode = 0;
        /// <summary>
        /// 服务对象
        /// </summary>
        public static HardwareInterface hardware = null;
        /// <summary>
        /// 风扇/水冷
        /// </summary>
        static ProductCooler[] productCoolers = new ProductCooler[2];

        /// <summary>
        /// Pending display tasks in arrival order, oldest at index 0. The list also serves as the
        /// lock for every access to it.
        /// </summary>
        static List<JObject> waitUploadList = new List<JObject>();//等待下载列表

        /// <summary>
        /// Null means no worker is running; InitUploadTask and ReleaseUploadTask use this to decide
        /// what to do.
        /// </summary>
        static Thread threadUpload = null;
        /// <summary>
        /// Loop condition of the worker. It is cleared before the event is set so the worker leaves
        /// after its current task.
        /// </summary>
        static bool threadUploadFlag = false;
        /// <summary>
        /// Starts unsignalled. Each Set lets one WaitOne through, and a signal is kept if no one is
        /// waiting.
        /// </summary>
        static AutoResetEvent resetEvent = new AutoResetEvent(false);//通知下载线程

        /// <summary>
        /// Kept after it is created so it is not made again on a repeated Init.
        /// </summary>
        static UsbNotificationHelp usbHelp = null;
        #endregion
    }
}
