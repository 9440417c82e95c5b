/*
 * Reads processor, graphics, memory, disk and fan readings from a sensor library's Computer object
 * and hands each group to SystemData as a list of dictionaries keyed by name. Start opens the
 * Computer, enables every hardware group, refreshes the whole tree once with UpdateVisitor and
 * waits for CPU readings to appear, while Stop closes it. ReadRunData is the per-poll entry point:
 * under a lock on SystemData it starts the Computer on first use, then calls each Get method. Each
 * Get method refreshes only its own hardware and returns null when it finds nothing usable or
 * fails. Only a failed start and the CPU result make ReadRunData report failure.
 */
using System;
using System.Management;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Reflection;
using System.Threading;
using MIVEVOHelpLib;

namespace CydaTro
{
    public class JalriRen : Hardware, HardwareInterface
    {
 
        /// <summary>
        /// Visitor that refreshes every hardware node. VisitComputer walks the top-level hardware,
        /// and VisitHardware updates a node before recursing into its sub-hardware, so nested
        /// controllers are refreshed too. Sensors and parameters are left untouched.
        /// </summary>
        public class UpdateVisitor : global::JalriRen.Hardware.IVisitor
        {
            public void VisitComputer(global::JalriRen.Hardware.IComputer computer)
            {
                computer.Traverse(this);
            }
            public void VisitHardware(global::JalriRen.Hardware.IHardware hardware)
            {
                hardware.Update();
                foreach (global::JalriRen.Hardware.IHardware subHardware in
                    hardware.SubHardware) subHardware.Accept(this);
            }
            public void VisitSensor(global::JalriRen.Hardware.ISensor sensor) { }
            public void VisitParameter(global::JalriRen.Hardware.IParameter parameter) { }
        }
        /// <summary>
        /// Null whenever the reader is stopped. Every Get method dereferences it, so while it is
        /// null they throw inside their own try and return null, and GetCpuRunInfo also logs the
        /// failure.
        /// </summary>
        private global::JalriRen.Hardware.Computer computer;
        public JalriRen() : base(null, 1048576)
        {

        }
        public override bool Start()
        {
            try
            {
                // Closing any earlier Computer first lets Start be called again, as ReadRunData
                // does, without leaving a second instance open.
                Stop();
                computer = new global::JalriRen.Hardware.Computer();
                computer.Open();
                computer.CPUEnabled = true;
                computer.GPUEnabled = true;
                computer.RAMEnabled = true;
                computer.HDDEnabled = true;
                computer.MainboardEnabled = true;
                computer.FanControllerEnabled = true;
               // One pass of UpdateVisitor refreshes every hardware node and its sub-hardware
               // before the first read.
               computer.Accept(new UpdateVisitor());

                // Polls for CPU readings up to three times and sleeps one second after each miss,
                // so Start can block for about three seconds. The result is not checked after the
                // loop, so Start still returns true when CPU data never appears.
                for (int i = 0; i < 3; i++)
                {
                    if (GetCpuRunInfo() != null)
                        break;
                    System.Threading.Thread.Sleep(1000);
                }
                return true;
            }
            catch (Exception ex)
            {
                // A failure while opening or configuring leaves no half-open Computer behind, and
                // the caller sees false.
                Stop();
                return false;
            }
        }

        /// <summary>
        /// Does nothing when already stopped. After it runs, the Get methods return null until
        /// Start runs again.
        /// </summary>
        public override void Stop()
        {
            if (computer != null)
            {
                computer.Close();
                computer = null;
            }
        }
        public override bool ReadRunData()
        {
            try
            {
                bool ret = true;
                // Serializes ReadRunData calls on the shared SystemData object, so two polls never
                // start the Computer or read from it at the same time.
                lock (SystemData)
                {
                    // Opens the Computer lazily on the first poll or after Stop.
                    if (computer == null)
                    {
                        if (!Start())
                            return false;
                    }

                    // The CPU group is the only one that makes the poll report failure. Missing
                    // GPU, memory, disk or fan data is simply not added.
                    var list = GetCpuRunInfo();
                    if (list == null)
                        ret = false;
                    else
                        SystemData.AddSystemRunData(new HardwareDataInfo.DataItem(HardwareDataInfo.DataType.CPU, list));

                    list = GetGpuRunInfo();
                    if (list != null)
                        SystemData.AddSystemRunData(new HardwareDataInfo.DataItem(HardwareDataInfo.DataType.GPU, list));

                    list = GetRAMRunInfo();
                    if (list != null)
                        SystemData.AddSystemRunData(new HardwareDataInfo.DataItem(HardwareDataInfo.DataType.Memory, list));

                    list = GetDiskDriveRunInfo();
                    if (list != null)
                        SystemData.AddSystemRunData(new HardwareDataInfo.DataItem(HardwareDataInfo.DataType.DiskDrive, list));

                    list = GetFanSpeed();
                    if (list != null)
                        SystemData.AddSystemRunData(new HardwareDataInfo.DataItem(HardwareDataInfo.DataType.Fan, list));

                    return ret;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from Start, makes the poll report failure, and the
                // lock on SystemData is released on the way out.
                return false;
            }
        }
        /// <summary>
        /// Collects temperature and load per sensor name from GpuNvidia hardware, and from GpuAti
        /// hardware only when the first pass yields nothing. Readings are grouped by sensor name in
        /// dicMap, and only names that have both a temperature and a load become entries, each
        /// gaining a name key. For example, a sensor name "GPU Core" with temperature 60 and load
        /// 35 gives {temperature=60, load=35, name="GPU Core"}. Returns null when neither pass
        /// finds a complete entry or when anything throws.
        /// </summary>
        public List<Dictionary<string, object>> GetGpuRunInfo()
        {
            try
            {
                Dictionary<string, object> dicMap = new Dictionary<string, object>();
                Dictionary<string, object> dicInfo = null;
                List<Dictionary<string, object>> ret = new List<Dictionary<string, object>>();
                global::JalriRen.Hardware.HardwareType type = global::JalriRen.Hardware.HardwareType.GpuNvidia;
                while (true)
                {
                    foreach (global::JalriRen.Hardware.IHardware hardware in computer.Hardware)
                    {
                        if (hardware.HardwareType == type)
                        {
                            hardware.Update();
                            foreach (global::JalriRen.Hardware.ISensor sensor in hardware.Sensors)
                            {
                                if (sensor.SensorType == global::JalriRen.Hardware.SensorType.Temperature)
                                {
                                    if (sensor.Value.HasValue)
                                    {
                                        if (dicMap.ContainsKey(sensor.Name))
                                            dicInfo = dicMap[sensor.Name] as Dictionary<string, object>;
                                        else
                                        {
                                            dicInfo = new Dictionary<string, object>();
                                            dicMap.Add(sensor.Name, dicInfo);
                                        }
                                        // Add throws if the same sensor name gives two temperature
                                        // readings, for instance two adapters reporting an
                                        // identically named sensor, and the catch turns that into
                                        // a null result.
                                        dicInfo.Add("temperature", sensor.Value.Value);
                                    }
                                }
                                if (sensor.SensorType == global::JalriRen.Hardware.SensorType.Load)
                                {
                                    if (sensor.Value.HasValue)
                                    {
                                        if (dicMap.ContainsKey(sensor.Name))
                                            dicInfo = dicMap[sensor.Name] as Dictionary<string, object>;
                                        else
                                        {
                                            dicInfo = new Dictionary<string, object>();
                                            dicMap.Add(sensor.Name, dicInfo);
                                        }
                                        dicInfo.Add("load", sensor.Value.Value);
                                    }
                                }
                            }
                        }
                    }
                    foreach (string key in dicMap.Keys)
                    {
                        dicInfo = dicMap[key] as Dictionary<string, object>;
                        if (dicInfo.ContainsKey("temperature") && dicInfo.ContainsKey("load"))
                            dicInfo.Add("name", key);
                        else
                            continue;
                        ret.Add(dicInfo);
                    }
                    // A complete entry from the current pass ends the search. Otherwise the type
                    // moves from GpuNvidia to GpuAti, and after GpuAti the loop stops. dicMap is
                    // not cleared between passes, so partial readings from the first pass stay in
                    // it.
                    if (ret.Count > 0)
                        break;
                    if (type == global::JalriRen.Hardware.HardwareType.GpuNvidia)
                        type = global::JalriRen.Hardware.HardwareType.GpuAti;
                    else if (type == global::JalriRen.Hardware.HardwareType.GpuAti)
                        break;
                }
                if (ret.Count > 0)
                {
                    return ret;
                }
                return null;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// Builds one summary entry named "packge", followed by one entry for each per-core sensor
        /// name, meaning any name containing '#'. Clock readings come only from '#' sensors. A
        /// temperature or load from a sensor without '#' sets the summary value directly; otherwise
        /// the summary value is the mean of the '#' readings, formatted with two decimals. Start
        /// uses a non-null result as its readiness test, and any failure is written to Log and
        /// returns null.
        /// </summary>
        public List<Dictionary<string, object>> GetCpuRunInfo()
        {
            try
            {
                List<Dictionary<string, object>> ret = new List<Dictionary<string, object>>();
                Dictionary<string, object> packageInfo = new Dictionary<string, object>();
                Dictionary<string, object> clockInfo = new Dictionary<string, object>();
                Dictionary<string, object> temperatureInfo = new Dictionary<string, object>();
                Dictionary<string, object> loadInfo = new Dictionary<string, object>();
                List<string> nameList = new List<string>();
                packageInfo.Add("name", "packge");
                foreach (global::JalriRen.Hardware.IHardware hardware in computer.Hardware)
                {
                    if (hardware.HardwareType == global::JalriRen.Hardware.HardwareType.CPU)
                    {
                        hardware.Update();
                        foreach (global::JalriRen.Hardware.ISensor sensor in hardware.Sensors)
                        {
                            // Names containing '#' are treated as per-core sensors. Collecting
                            // them here, trimmed and without duplicates, fixes the order of the
                            // per-core entries, and a name seen under clock, temperature and load
                            // merges into one entry.
                            if (sensor.Name.IndexOf('#')>=0)
                            {
                                if (!nameList.Contains(sensor.Name.Trim()))
                                    nameList.Add(sensor.Name.Trim());
            }

                            if (sensor.SensorType == global::JalriRen.Hardware.SensorType.Clock)
                            {
                                if (sensor.Value.HasValue)
                                {
                                    if(sensor.Name.IndexOf('#')>=0)
                                    {
                                        // A repeated name overwrites the earlier value, so when
                                        // several CPU hardware nodes report the same sensor name,
                                        // the last one read wins.
                                        if (clockInfo.ContainsKey(sensor.Name))
                                            clockInfo[sensor.Name] = sensor.Value.Value;
                                        else
                                            clockInfo.Add(sensor.Name, sensor.Value.Value);
        }
                                }
                            }
                            if (sensor.SensorType == global::JalriRen.Hardware.SensorType.Temperature)
                            {
                                if (sensor.Value.HasValue)
                                {
                                // A temperature without '#' in its name becomes the summary
                                // temperature as a raw number rather than an averaged string; if
                                // there are several, the last one seen wins.
                                if (sensor.Name.IndexOf('#') >= 0)
                                {
                                    if (temperatureInfo.ContainsKey(sensor.Name))
                                        temperatureInfo[sensor.Name] = sensor.Value.Value;
                                    else
                                        temperatureInfo.Add(sensor.Name, sensor.Value.Value);
                                }
                                else
                                    packageInfo["temperature"] = sensor.Value.Value;
                                    
                                }
                            }
                            if (sensor.SensorType == global::JalriRen.Hardware.SensorType.Load)
                            {
                                if (sensor.Value.HasValue)
                                {
                                    if (sensor.Name.IndexOf('#') >= 0)
                                    {
                                        if (loadInfo.ContainsKey(sensor.Name))
                                            loadInfo[sensor.Name] = sensor.Value.Value;
                                        else
                                            loadInfo.Add(sensor.Name, sensor.Value.Value);
                                    }
                                    else
                                        packageInfo["load"] = sensor.Value.Value;
                                }
                            }
                        }
                    }
                }
                // Averages the core clocks: readings of 3600 and 3400 sum to 7000 and give the
                // string "3500.00". With no clock readings at all the method throws, so Start
                // keeps waiting and ReadRunData reports failure.
                float sum = 0;
                if (clockInfo.Values.Count > 0)
                {
                    foreach (var val in clockInfo.Values)
                        sum += float.Parse(val.ToString());
}
                else
                    throw new Exception("CPU clock 信息获取失败,权限不够");
                if (!packageInfo.ContainsKey("clock"))
                    packageInfo.Add("clock", (sum / clockInfo.Values.Count).ToString("0.00"));
                sum = 0;
                // Load is averaged the same way, but a summary load already set from a sensor
                // without '#' keeps the mean from being written. Having no '#' load readings still
                // throws, even when a summary load exists.
                if (loadInfo.Values.Count > 0)
                {
                    foreach (var val in loadInfo.Values)
                        sum += float.Parse(val.ToString());
                }
                else
                    throw new Exception("CPU load 信息获取失败,权限不够");
                if (!packageInfo.ContainsKey("load"))
                    packageInfo.Add("load", (sum / loadInfo.Values.Count).ToString("0.00"));
                sum = 0;
                // Temperature has no throw. With neither core nor summary temperatures, the float
                // division of 0 by a count of 0 gives NaN, and NaN is formatted into the summary
                // entry.
                if (temperatureInfo.Values.Count > 0)
                {
                    foreach (var val in temperatureInfo.Values)
                        sum += float.Parse(val.ToString());
                }
                if (!packageInfo.ContainsKey("temperature"))
                    packageInfo.Add("temperature", (sum / temperatureInfo.Values.Count).ToString("0.00"));

                ret.Add(packageInfo);

                // Each per-core entry takes the raw reading when one exists and the string "0"
                // otherwise, so the same key can hold either a number or a string.
                foreach (string name in nameList)
                {
                    packageInfo = new Dictionary<string, object>();
                    packageInfo.Add("name", name);
                    if (clockInfo.ContainsKey(name))
                        packageInfo.Add("clock", clockInfo[name]);
                    else
                        packageInfo.Add("clock", "0");
                    if (temperatureInfo.ContainsKey(name))
                        packageInfo.Add("temperature", temperatureInfo[name]);
                    else
                        packageInfo.Add("temperature", "0");
                    if (loadInfo.ContainsKey(name))
                        packageInfo.Add("load", loadInfo[name]);
                    else
                        packageInfo.Add("load", "0");
                    ret.Add(packageInfo);
                }
                return ret;

            }
            catch (Exception ex)
            {
                Log.WriteLog(string.Format("{0}.{1}:\r\n\t{2}",
                    MethodInfo.GetCurrentMethod().DeclaringType.FullName,
                    MethodInfo.GetCurrentMethod().Name, ex.ToString()));
                return null;
            }
        }
        /// <summary>
        /// Returns one entry per disk drive, named after the owning hardware, with the value of its
        /// Load sensor under "load". When a drive has several load sensors, the last one read
        /// overwrites the others. Returns null when no drive reports a load or when anything
        /// throws.
        /// </summary>
        public List<Dictionary<string, object>> GetDiskDriveRunInfo()
        {
            try
            {
                List<Dictionary<string, object>> ret = new List<Dictionary<string, object>>();
                Dictionary<string, object> dicInfo;
                foreach (global::JalriRen.Hardware.IHardware hardware in computer.Hardware)
                {
                    if (hardware.HardwareType == global::JalriRen.Hardware.HardwareType.HDD)
                    {
                        hardware.Update();
                        foreach (global::JalriRen.Hardware.ISensor sensor in hardware.Sensors)
                        {
                            if (sensor.SensorType == global::JalriRen.Hardware.SensorType.Load)
                            {
                                if (sensor.Value.HasValue)
                                {
                                    dicInfo = null;
                                    string name = sensor.Hardware.Name;
                                    // Linear search for an entry already made for this drive name,
                                    // so drives that share a name also share one entry.
                                    foreach (var item in ret)
                                    {
                                        dicInfo = item;
                                        if (dicInfo["name"].ToString() == name)
                                            break;
                                        dicInfo = null;
                                    }
                                    if (dicInfo == null)
                                    {
                                        dicInfo = new Dictionary<string, object>();
                                        dicInfo.Add("name", name);
                                        ret.Add(dicInfo);
                                    }
                                    if (dicInfo.ContainsKey("load"))
                                        dicInfo["load"] = sensor.Value.Value;
                                    else
                                        dicInfo.Add("load", sensor.Value.Value);
                                }
                            }
                        }
                    }
                }
                if (ret.Count == 0)
                    return null;
                return ret;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// Reads fan speeds from the sub-hardware of each mainboard, giving one entry per Fan
        /// sensor with its trimmed name and its speed. Finding no fans yields an empty list rather
        /// than null, and ReadRunData still adds it. A fan sensor without a value, such as an
        /// unconnected header, is left out.
        /// </summary>
        public List<Dictionary<string, object>> GetFanSpeed()
        {
            try
            {
                List<Dictionary<string, object>> ret = new List<Dictionary<string, object>>();
                Dictionary<string, object> dicInfo = new Dictionary<string, object>();
                foreach (global::JalriRen.Hardware.IHardware hardware in computer.Hardware)
                {
                    if (hardware.HardwareType == global::JalriRen.Hardware.HardwareType.Mainboard)
                    {
                        // Only the sub-hardware is updated here; the mainboard node itself is not.
                        foreach (global::JalriRen.Hardware.IHardware subHardware in hardware.SubHardware)
                        {
                            subHardware.Update();
                            foreach (global::JalriRen.Hardware.ISensor sensor in subHardware.Sensors)
                            {
                                if (sensor.SensorType == global::JalriRen.Hardware.SensorType.Fan && sensor.Value.HasValue)
                                {
                                    dicInfo = new Dictionary<string, object>();
                                    dicInfo.Add("name", sensor.Name.Trim());
                                    dicInfo.Add("speed", sensor.Value.Value);
                                    ret.Add(dicInfo);
                                }
                            }
                        }
                    }
                }
                return ret;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// Puts every memory sensor that has a value into a single dictionary keyed by sensor name,
        /// always wrapped in a one-element list, even when the dictionary is empty. Two sensors
        /// with the same name make Add throw, and the result is then null.
        /// </summary>
        public List<Dictionary<string, object>> GetRAMRunInfo()
        {
            try
            {
                Dictionary<string, object> dicInfo = new Dictionary<string, object>();
                foreach (global::JalriRen.Hardware.IHardware hardware in computer.Hardware)
                {
                    if (hardware.HardwareType == global::JalriRen.Hardware.HardwareType.RAM)
                    {
                        hardware.Update();
                        foreach (global::JalriRen.Hardware.ISensor sensor in hardware.Sensors)
                        {
                            if (sensor.Value.HasValue)
                            {
                                        dicInfo.Add(sensor.Name, sensor.Value.Value);
                            }
                        }
                    }
                }
                return new List<Dictionary<string, object>>() { dicInfo };
            }
            catch (Exception ex)
            {
                return null;
            }
        }
    }
}
