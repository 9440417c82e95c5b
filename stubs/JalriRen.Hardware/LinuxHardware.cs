/*
 * Stand-in for the outside sensor library: the hardware nodes and sensors, read from this Linux
 * machine. The processor gives a clock per core from /proc/cpuinfo (or cpufreq), a load per core
 * and in total from /proc/stat between two Updates, and a package temperature from hwmon or
 * /sys/class/thermal when the machine has one. Memory gives its load from /proc/meminfo, each disk
 * its activity from /proc/diskstats, and the mainboard one sub-hardware per hwmon chip with fans.
 * Per-core sensors are named "CPU Core #N", as the reader expects. The environment variable
 * JALRIREN_SYS names a folder read in place of /sys.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;

namespace JalriRen.Hardware
{
    internal class Sensor : ISensor
    {
        public Sensor(IHardware hardware, string name, SensorType sensorType)
        {
            Hardware = hardware;
            Name = name;
            SensorType = sensorType;
        }

        public IHardware Hardware { get; private set; }
        public string Name { get; private set; }
        public SensorType SensorType { get; private set; }
        public float? Value { get; set; }
    }

    internal abstract class HardwareNode : IHardware
    {
        /// <summary>
        /// The folder read in place of /sys: JALRIREN_SYS, so that a made-up hwmon can be given.
        /// </summary>
        protected static readonly string Sys = Environment.GetEnvironmentVariable("JALRIREN_SYS") ?? "/sys";

        protected List<ISensor> _sensors = new List<ISensor>();
        protected List<IHardware> _subHardware = new List<IHardware>();

        protected HardwareNode(string name, HardwareType hardwareType)
        {
            Name = name;
            HardwareType = hardwareType;
        }

        public string Name { get; private set; }
        public HardwareType HardwareType { get; private set; }
        public IHardware[] SubHardware { get { return _subHardware.ToArray(); } }
        public ISensor[] Sensors { get { return _sensors.ToArray(); } }

        public abstract void Update();

        public void Accept(IVisitor visitor)
        {
            visitor.VisitHardware(this);
        }

        protected Sensor AddSensor(string name, SensorType sensorType)
        {
            Sensor sensor = new Sensor(this, name, sensorType);
            _sensors.Add(sensor);
            return sensor;
        }

        /// <summary>
        /// The trimmed text of a file, or null when it can't be read.
        /// </summary>
        protected static string ReadText(string path)
        {
            try
            {
                return File.ReadAllText(path).Trim();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// A sysfs number divided by scale, or null when the file is missing or not a number.
        /// </summary>
        protected static float? ReadNumber(string path, float scale)
        {
            float value;
            string text = ReadText(path);
            if (text == null || !float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                return null;
            }
            return value / scale;
        }

        protected static string[] Directories(string path, string pattern)
        {
            try
            {
                return Directory.GetDirectories(path, pattern).OrderBy(d => d, StringComparer.Ordinal).ToArray();
            }
            catch (Exception)
            {
                return new string[0];
            }
        }
    }

    internal class Cpu : HardwareNode
    {
        private Dictionary<string, Sensor> _loads = new Dictionary<string, Sensor>();
        private Dictionary<string, long[]> _lastTimes = new Dictionary<string, long[]>();
        private List<Sensor> _clocks = new List<Sensor>();
        private Sensor _temperature;
        private string _temperaturePath;

        public Cpu() : base(ReadModelName(), HardwareType.CPU)
        {
            foreach (string cpu in ReadStat().Keys)
            {
                if (cpu == "cpu")
                {
                    _loads[cpu] = AddSensor("CPU Total", SensorType.Load);
                }
                else
                {
                    string name = "CPU Core #" + (int.Parse(cpu.Substring(3)) + 1);
                    _clocks.Add(AddSensor(name, SensorType.Clock));
                    _loads[cpu] = AddSensor(name, SensorType.Load);
                }
            }
            _temperaturePath = FindTemperature();
            if (_temperaturePath != null)
            {
                _temperature = AddSensor("CPU Package", SensorType.Temperature);
            }
        }

        public override void Update()
        {
            // Load is the busy share of the jiffies since the last Update (since boot the first
            // time); with no jiffies elapsed the previous value stays.
            foreach (KeyValuePair<string, long[]> times in ReadStat())
            {
                long[] last;
                Sensor sensor;
                if (!_loads.TryGetValue(times.Key, out sensor))
                {
                    continue;
                }
                if (!_lastTimes.TryGetValue(times.Key, out last))
                {
                    last = new long[2];
                }
                long total = times.Value[0] - last[0];
                long idle = times.Value[1] - last[1];
                if (total > 0)
                {
                    sensor.Value = 100f * (total - idle) / total;
                }
                _lastTimes[times.Key] = times.Value;
            }

            List<float> clocks = ReadClocks();
            for (int i = 0; i < _clocks.Count; i++)
            {
                _clocks[i].Value = i < clocks.Count
                    ? clocks[i]
                    : ReadNumber(Sys + "/devices/system/cpu/cpu" + i + "/cpufreq/scaling_cur_freq", 1000f);
            }

            if (_temperature != null)
            {
                _temperature.Value = ReadNumber(_temperaturePath, 1000f);
            }
        }

        /// <summary>
        /// Busy-plus-idle and idle jiffies for "cpu" (all cores) and each "cpuN" line of /proc/stat.
        /// </summary>
        private static Dictionary<string, long[]> ReadStat()
        {
            Dictionary<string, long[]> stat = new Dictionary<string, long[]>();
            foreach (string line in File.ReadAllLines("/proc/stat"))
            {
                string[] parts = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length < 9 || !parts[0].StartsWith("cpu"))
                {
                    continue;
                }
                // user nice system idle iowait irq softirq steal
                long[] values = parts.Skip(1).Take(8).Select(long.Parse).ToArray();
                stat[parts[0]] = new long[] { values.Sum(), values[3] + values[4] };
            }
            return stat;
        }

        private static List<float> ReadClocks()
        {
            List<float> clocks = new List<float>();
            foreach (string line in File.ReadAllLines("/proc/cpuinfo"))
            {
                if (line.StartsWith("cpu MHz"))
                {
                    clocks.Add(float.Parse(line.Substring(line.IndexOf(':') + 1), CultureInfo.InvariantCulture));
                }
            }
            return clocks;
        }

        private static string ReadModelName()
        {
            foreach (string line in File.ReadAllLines("/proc/cpuinfo"))
            {
                if (line.StartsWith("model name"))
                {
                    return line.Substring(line.IndexOf(':') + 1).Trim();
                }
            }
            return "CPU";
        }

        /// <summary>
        /// The first temperature of a processor hwmon driver, else of the package thermal zone,
        /// else of the first thermal zone; null when the machine exposes none.
        /// </summary>
        private static string FindTemperature()
        {
            string[] drivers = { "coretemp", "k10temp", "zenpower", "cpu_thermal" };
            foreach (string dir in Directories(Sys + "/class/hwmon", "hwmon*"))
            {
                if (drivers.Contains(ReadText(Path.Combine(dir, "name"))) && File.Exists(Path.Combine(dir, "temp1_input")))
                {
                    return Path.Combine(dir, "temp1_input");
                }
            }
            string[] zones = Directories(Sys + "/class/thermal", "thermal_zone*")
                .Where(z => File.Exists(Path.Combine(z, "temp"))).ToArray();
            string zone = zones.FirstOrDefault(z => ReadText(Path.Combine(z, "type")) == "x86_pkg_temp") ?? zones.FirstOrDefault();
            return zone == null ? null : Path.Combine(zone, "temp");
        }
    }

    internal class Memory : HardwareNode
    {
        private Sensor _load;

        public Memory() : base("Generic Memory", HardwareType.RAM)
        {
            _load = AddSensor("Memory", SensorType.Load);
        }

        public override void Update()
        {
            Dictionary<string, float> info = new Dictionary<string, float>();
            foreach (string line in File.ReadAllLines("/proc/meminfo"))
            {
                string[] parts = line.Split(new[] { ' ', ':' }, StringSplitOptions.RemoveEmptyEntries);
                info[parts[0]] = float.Parse(parts[1], CultureInfo.InvariantCulture);
            }
            float total = info["MemTotal"];
            _load.Value = 100f * (total - info["MemAvailable"]) / total;
        }
    }

    internal class Disk : HardwareNode
    {
        private string _device;
        private Sensor _activity;
        private long _lastBusy;
        private Stopwatch _clock = Stopwatch.StartNew();

        private Disk(string device) : base(ReadText(Sys + "/block/" + device + "/device/model") ?? device, HardwareType.HDD)
        {
            _device = device;
            _activity = AddSensor("Activity", SensorType.Load);
            _lastBusy = ReadBusy();
        }

        /// <summary>
        /// One node per block device backed by a real device (loop, ram and zram devices have none).
        /// </summary>
        public static List<IHardware> FindAll()
        {
            return Directories(Sys + "/block", "*")
                .Where(d => Directory.Exists(Path.Combine(d, "device")))
                .Select(d => (IHardware)new Disk(Path.GetFileName(d))).ToList();
        }

        public override void Update()
        {
            // Activity is the share of the time since the last Update that the disk was busy.
            long busy = ReadBusy();
            long elapsed = _clock.ElapsedMilliseconds;
            if (elapsed > 0)
            {
                _activity.Value = Math.Min(100f, 100f * (busy - _lastBusy) / elapsed);
                _lastBusy = busy;
                _clock.Restart();
            }
        }

        /// <summary>
        /// Milliseconds spent doing I/O, the tenth counter after the name in /proc/diskstats.
        /// </summary>
        private long ReadBusy()
        {
            foreach (string line in File.ReadAllLines("/proc/diskstats"))
            {
                string[] parts = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length > 12 && parts[2] == _device)
                {
                    return long.Parse(parts[12]);
                }
            }
            return _lastBusy;
        }
    }

    internal class Mainboard : HardwareNode
    {
        public Mainboard() : base(ReadText(Sys + "/class/dmi/id/board_name") ?? "Mainboard", HardwareType.Mainboard)
        {
            foreach (string dir in Directories(Sys + "/class/hwmon", "hwmon*"))
            {
                FanChip chip = new FanChip(dir);
                if (chip.Sensors.Length > 0)
                {
                    _subHardware.Add(chip);
                }
            }
        }

        public override void Update()
        {
        }
    }

    /// <summary>
    /// A hwmon chip's fans, in revolutions per minute. The library's API has no separate type for
    /// such chips, so it is reported as Mainboard sub-hardware of type Mainboard.
    /// </summary>
    internal class FanChip : HardwareNode
    {
        private Dictionary<Sensor, string> _inputs = new Dictionary<Sensor, string>();

        public FanChip(string dir) : base(ReadText(Path.Combine(dir, "name")) ?? Path.GetFileName(dir), HardwareType.Mainboard)
        {
            for (int i = 1; File.Exists(Path.Combine(dir, "fan" + i + "_input")); i++)
            {
                string label = ReadText(Path.Combine(dir, "fan" + i + "_label")) ?? "Fan #" + i;
                _inputs[AddSensor(label, SensorType.Fan)] = Path.Combine(dir, "fan" + i + "_input");
            }
        }

        public override void Update()
        {
            foreach (KeyValuePair<Sensor, string> input in _inputs)
            {
                input.Key.Value = ReadNumber(input.Value, 1f);
            }
        }
    }
}
