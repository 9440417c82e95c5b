/*
 * Base of the sensor readers. Init starts the reader and collects the static data once (on
 * Windows from WMI; where WMI is missing, as on Mono, it stays empty); OpenRefresh then calls
 * ReadRunData every few milliseconds on a background thread, and the temperature and fan getters
 * read the latest run data.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Threading;

namespace MIVEVOHelpLib
{
    /// <summary>
    /// Init must come before the other calls: it runs the subclass's Start and then fills
    /// SystemData with one static item per WMI class, in a fixed order. OpenRefresh adds a single
    /// polling thread that keeps calling ReadRunData. Dispose stops and joins that thread before
    /// Stop, so no read overlaps shutdown. The getters only scan whatever run data SystemData holds
    /// at that moment, so they return 0 until it holds a matching reading.
    /// </summary>
    public interface HardwareInterface
    {
        HardwareDataInfo SystemData { get; }
        bool Init();
        bool OpenRefresh(int ms);
        void Dispose();
        float GetCpuTemperature();
        float GetGpuTemperature();
        float GetFanSpeed();
    }

    /// <summary>
    /// Subclasses supply Start, Stop and ReadRunData. Init calls Start, the refresh thread calls
    /// ReadRunData, and Dispose calls Stop.
    /// </summary>
    public abstract class Hardware : HardwareInterface
    {
        private readonly string _threadName;
        private readonly int _maxStackSize;
        private Thread _refreshThread;
        /// <summary>
        /// This is the loop condition of the refresh thread; Dispose clears it, so the loop ends
        /// once its current read and sleep are done.
        /// </summary>
        private bool _refresh;

        /// <param name="threadName">刷新线程名称,null 不命名</param>
        /// <param name="maxStackSize">刷新线程栈大小(字节)</param>
        protected Hardware(string threadName, int maxStackSize)
        {
            _threadName = threadName;
            _maxStackSize = maxStackSize;
        }

        public HardwareDataInfo SystemData { get; } = new HardwareDataInfo();

        public abstract bool Start();
        public abstract void Stop();
        public abstract bool ReadRunData();

        public bool Init()
        {
            // When Start fails, no static data is read and Init reports false.
            if (!Start())
            {
                return false;
            }
            try
            {
                // The WMI reads run in order, so if one throws, the item types already added stay
                // and the later ones are skipped, while Init still returns true.
                ReadSystemData();
            }
            catch (Exception)
            {
                //WMI 不可用(Mono),静态数据为空
            }
            return true;
        }

        /// <summary>
        /// Kept apart from Init so that a runtime without System.Management fails inside Init's try.
        /// </summary>
        private void ReadSystemData()
        {
            ReadWmi(HardwareDataInfo.DataType.CPU, "Win32_Processor", "Name");
            ReadWmi(HardwareDataInfo.DataType.Board, "Win32_BaseBoard", "Product", "Manufacturer");
            ReadWmi(HardwareDataInfo.DataType.图形控制器, "Win32_VideoController", "Caption");
            ReadWmi(HardwareDataInfo.DataType.硬盘, "Win32_DiskDrive", "Caption", "Size");
            ReadWmi(HardwareDataInfo.DataType.内存, "Win32_PhysicalMemory", "Manufacturer", "Capacity");
        }

        private void ReadWmi(HardwareDataInfo.DataType dataType, string wmiClass, params string[] properties)
        {
            List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
            // The query is built from the arguments, e.g. "SELECT Product,Manufacturer FROM
            // Win32_BaseBoard".
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT " + string.Join(",", properties) + " FROM " + wmiClass))
            {
                foreach (ManagementBaseObject obj in searcher.Get())
                {
                    Dictionary<string, object> item = new Dictionary<string, object>();
                    foreach (string property in properties)
                    {
                        // A null property becomes an empty string; every value is stored as
                        // trimmed text.
                        item.Add(property, (obj[property] ?? "").ToString().Trim());
                    }
                    list.Add(item);
                }
            }
            // An item is added even when WMI returns no objects, holding an empty list.
            SystemData.AddSystemData(new HardwareDataInfo.DataItem(dataType, list));
        }

        public bool OpenRefresh(int ms)
        {
            try
            {
                // A second call starts no new thread and reports success; the interval of the
                // first call stays in force.
                if (_refreshThread != null)
                {
                    return true;
                }
                _refresh = true;
                _refreshThread = new Thread(() =>
                {
                    while (_refresh)
                    {
                        // The result of ReadRunData is ignored. The first read happens at once,
                        // and each later one follows a sleep of ms.
                        ReadRunData();
                        Thread.Sleep(ms);
                    }
                }, _maxStackSize);
                // A background thread does not keep the process alive on exit.
                _refreshThread.IsBackground = true;
                if (_threadName != null)
                {
                    _refreshThread.Name = _threadName;
                }
                _refreshThread.Start();
                return true;
            }
            catch (Exception)
            {
                // The field is reset so that a later call can try again.
                _refreshThread = null;
                return false;
            }
        }

        public void Dispose()
        {
            _refresh = false;
            if (_refreshThread != null)
            {
                // Join waits for the current read and sleep to finish, so Stop below never runs
                // while ReadRunData is still running.
                _refreshThread.Join();
                _refreshThread = null;
            }
            Stop();
        }

        /// <summary>
        /// A reading of the run data's first item of the type that has the key; 0 when there is none.
        /// </summary>
        private float GetRunValue(HardwareDataInfo.DataType dataType, string name, string key)
        {
            foreach (HardwareDataInfo.DataItem item in SystemData.GetSystemRunData())
            {
                if (item.DataType != dataType)
                {
                    continue;
                }
                foreach (Dictionary<string, object> value in item)
                {
                    // A null name matches any entry. Otherwise the entry's "name" must equal it,
                    // e.g. CPU entries with name "packge" for the CPU temperature.
                    if ((name == null || name == value["name"].ToString()) && value.ContainsKey(key))
                    {
                        // The first matching entry ends the search. If its text does not parse,
                        // TryParse leaves f at 0, so 0 is returned.
                        float.TryParse(value[key].ToString(), out float f);
                        return f;
                    }
                }
            }
            return 0;
        }

        public float GetCpuTemperature()
        {
            return GetRunValue(HardwareDataInfo.DataType.CPU, "packge", "temperature");
        }

        public float GetGpuTemperature()
        {
            return GetRunValue(HardwareDataInfo.DataType.GPU, null, "temperature");
        }

        /// <summary>
        /// 最高的风扇转速
        /// </summary>
        public float GetFanSpeed()
        {
            float max = 0;
            foreach (HardwareDataInfo.DataItem item in SystemData.GetSystemRunData())
            {
                if (item.DataType != HardwareDataInfo.DataType.Fan)
                {
                    continue;
                }
                foreach (Dictionary<string, object> value in item)
                {
                    // Speeds that do not parse are skipped. Since max starts at 0, the result is 0
                    // with no fan data and never negative.
                    if (float.TryParse(value["speed"].ToString(), out float speed))
                    {
                        max = Math.Max(max, speed);
                    }
                }
            }
            return max;
        }
    }
}
