/*
 * Runs two background loops around the shared DeviceHelp instance. One loop sends the clock, CPU
 * and GPU temperatures and fan speed every DelayFanSpeed milliseconds. While IsSendFanSpeed is
 * true, it also sends a computed fan speed to each online product; DeviceHelp.SetFlowMode flips
 * IsSendFanSpeed. The other loop refreshes the readings in Animation.AnimationRealtime about once
 * a second. Both loops run while isRunning is true. Start creates them, and Stop clears isRunning
 * and aborts them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace CydaTro
{
    /// <summary>
    /// 设备时间心跳包发送接口
    /// </summary>
    public class DeviceTime
    {
        /// <summary>
        /// Lazy creation gives one instance, which DeviceHelp.SetFlowMode also reaches.
        /// </summary>
        private static readonly Lazy<DeviceTime> lazy = new Lazy<DeviceTime>(() => new DeviceTime());
        private Thread thread;
        private Thread thread_ReadRunData;
        /// <summary>
        /// Read by both thread loops on each pass and cleared by Stop.
        /// </summary>
        private bool isRunning;

        public static DeviceTime Instance { get { return lazy.Value; } }

        /// <summary>
        /// Written from other threads and read by _thread_TimeTemp on every pass.
        /// </summary>
        public bool IsSendFanSpeed = true;
        /// <summary>
        /// The interval in milliseconds between sends.
        /// </summary>
        public int DelayFanSpeed = 1000;

        private Dictionary<int, int> lastFanSpeeds = new Dictionary<int, int>();

        private DeviceTime()
        {

        }

        /// <summary>
        /// 启动,发送时间与温度信息
        /// </summary>
        /// <returns></returns>
        public bool Start()
        {
            try
            {
                // The open result is ignored here; SetFanSpeed tries DeviceOpen again on each
                // pass.
                DeviceHelp.Instance.DeviceOpen();
                // Threads are only created when missing, so repeated Start calls do not add loops.
                // isRunning is set before the first thread starts so that its loop runs.
                if (thread == null)
                {
                    isRunning = true;
                    thread = new Thread(_thread_TimeTemp);
                    thread.Start();
                }
                if (thread_ReadRunData == null)
                {
                    thread_ReadRunData = new Thread(_thread_RunData);
                    thread_ReadRunData.Start();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 停止发送时间与温度信息
        /// </summary>
        public void Stop()
        {
            try
            {
                if (thread != null)
                {
                    // isRunning is cleared before Abort, and setting the fields to null
                    // lets a later Start create new threads.
                    isRunning = false;
                    thread.Abort();
                    thread = null;
                }
                if(thread_ReadRunData!=null)
                {
                    isRunning = false;
                    thread_ReadRunData.Abort();
                    thread_ReadRunData = null;
                }
            }
            catch (Exception)
            {

            }
        }

        private void UpdateAnimationRealtimeData()
        {
            // A missing key or failed parse ends the whole pass, so later categories keep their
            // previous values until the next refresh.
            try
            {
                float clock, load, temp;

                // Total memory is summed only once. If no RAM entries are found it stays 0 and is
                // retried on the next pass, and memory usage is not computed meanwhile.
                if (Animation.AnimationRealtime.ramSize == 0)
                {
                    float totalSize = 0;
                    var memories = DllWrapperHelp.hardware.SystemData.GetSystemData(MIVEVOHelpLib.HardwareDataInfo.DataType.RAM);
                    if (memories.Size > 0)
                    {
                        foreach (Dictionary<string, object> item in memories)
                        {
                            totalSize += float.Parse(item["Capacity"].ToString());
                        }
                    }

                    Animation.AnimationRealtime.ramSize = totalSize;
                }

                foreach (var systemItem in DllWrapperHelp.hardware.SystemData.GetSystemRunData())
                {
                    if (systemItem.DataType == MIVEVOHelpLib.HardwareDataInfo.DataType.CPU_Run)
                    {
                        foreach (Dictionary<string, object> item in systemItem)
                        {
                            // Only the CPU entry with exactly this name is used, and the first
                            // match ends the search.
                            if (item["name"].ToString() == "packge")
                            {
                                clock = float.Parse(item["clock"].ToString());
                                load = float.Parse(item["load"].ToString());
                                temp = float.Parse(item["temperature"].ToString());

                                Animation.AnimationRealtime.cpuClock = clock;
                                Animation.AnimationRealtime.cpuLoad = load;
                                Animation.AnimationRealtime.cpuTemp = temp;
                                break;
                            }
                        }
                    }
                    else if (systemItem.DataType == MIVEVOHelpLib.HardwareDataInfo.DataType.GPU_Run)
                    {
                        if (systemItem.Size > 0)
                        {
                            // Only the first GPU entry is read.
                            var item = systemItem[0];

                            clock = float.Parse(item["clock"].ToString());
                            load = float.Parse(item["load"].ToString());
                            temp = float.Parse(item["temperature"].ToString());

                            Animation.AnimationRealtime.gpuClock = clock;
                            Animation.AnimationRealtime.gpuLoad = load;
                            Animation.AnimationRealtime.gpuTemp = temp;
                        }
                    }
                    else if (systemItem.DataType == MIVEVOHelpLib.HardwareDataInfo.DataType.RAM)
                    {
                        if (systemItem.Size > 0 && Animation.AnimationRealtime.ramSize != 0)
                        {
                            var item = systemItem[0];

                            // Memory is taken as a percentage of ramSize; e.g. 40 with a ramSize
                            // of 16 gives 6.4, in the units of the summed Capacity values.
                            load = float.Parse(item["Memory"].ToString());
                            Animation.AnimationRealtime.ramUseSiize = load / 100 * Animation.AnimationRealtime.ramSize;
                        }
                    }
                    else if (systemItem.DataType == MIVEVOHelpLib.HardwareDataInfo.DataType.FanSpeed)
                    {
                        // Reports the highest parsed speed among all fans. Values that do not
                        // parse are skipped, and with no fans the reading becomes 0.
                        float speed = 0;
                        if (systemItem.Size > 0)
                        {
                            foreach (Dictionary<string, object> item in systemItem)
                            {
                                float fanSpeed;
                                if (float.TryParse(item["speed"].ToString(), out fanSpeed))
                                {
                                    speed = Math.Max(fanSpeed, speed);
                                }
                            }
                        }
                        Animation.AnimationRealtime.fanRPM = speed;
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// 读取实时数据线程
        /// </summary>
        private void _thread_RunData()
        {
            // Starting one second back makes the first refresh happen after the first 100 ms sleep
            // rather than a full second later.
            int lastTick = Environment.TickCount - 1000;
            while (isRunning)
            {
                if (Environment.TickCount - lastTick > 1000)
                {
                    UpdateAnimationRealtimeData();
                    lastTick = Environment.TickCount;
                }
                // The short sleep lets a cleared flag end the loop within about 100 ms.
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// 发送时间温度信息线程
        /// </summary>
        private void _thread_TimeTemp()
        {
            // The first send comes only after DelayFanSpeed has passed.
            int lastTick = Environment.TickCount;
            while (isRunning)
            {
                if (Environment.TickCount - lastTick > DelayFanSpeed)
                {
                    // Time and temperature go first; fan speeds follow in the same pass only while
                    // IsSendFanSpeed is true.
                    SetTimeTempInfo();

                    if (IsSendFanSpeed)
                    {
                        SetFanSpeed();
                    }

                    lastTick = Environment.TickCount;
                }

                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// 发送时间与温度信息
        /// </summary>
        private void SetTimeTempInfo()
        {
            try
            {
                // Readings are truncated to whole numbers. When not connected, DeviceHelp refuses
                // the send, and nothing reopens the device here.
                int cpuTemp = (int)DllWrapperHelp.hardware.GetCpuTemperature();
                int gpuTemp = (int)DllWrapperHelp.hardware.GetGpuTemperature();
                UInt32 fanSpeed = (UInt32)DllWrapperHelp.hardware.GetFanSpeed();
                DeviceHelp.Instance.SetTimeTempInfo(fanSpeed, cpuTemp, gpuTemp);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// 计算和发送风扇转速
        /// </summary>
        private void SetFanSpeed()
        {
            try
            {
                // DeviceOpen reconnects here when an earlier command failed and cleared IsConn.
                if (DeviceHelp.Instance.DeviceOpen())
                {
                    int cpuTemp = (int)DllWrapperHelp.hardware.GetCpuTemperature();
                    int fanSpeed;

                    foreach (var productModel in ProductInfo.GetAllProduct())
                    {
                        // Only products whose number is set in the online mask are sent a speed.
                        if (DeviceHelp.Instance.GetDeviceState(productModel.No))
                        {
                            // The speed is computed by the product from the current CPU
                            // temperature.
                            fanSpeed = productModel.GetFanSpeed(cpuTemp);
                            Log.WriteLog(String.Format("发送风扇转速,No:{0} speed:{1}", productModel.No, fanSpeed));
                            // Each product gets its own single-bit channel mask; e.g. No 3 gives
                            // 8.
                            DeviceHelp.Instance.SetFanSpeed(DeviceHelp.ToChannels(productModel.No), (UInt32)fanSpeed);

                            // If SetFlowMode switched sending off meanwhile, the remaining
                            // products are skipped.
                            if(!IsSendFanSpeed)
                            {
                                break;
                            }

                            // Waits 50 ms between products so the commands are spaced out.
                            Thread.Sleep(50);
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        }
    }
}
