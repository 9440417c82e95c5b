/*
 * Holds the sensor reader's data as DataItems: the static data (names and sizes, collected once)
 * and the run data (live readings, one item per DataType, replaced on every poll). A DataItem is a
 * list of dictionaries, one per device or sensor, and travels between service and client as
 * {"DataType":n,"Data":[{...},...]}.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace MIVEVOHelpLib
{
    public class HardwareDataInfo
    {
        /// <summary>
        /// 数据类型。The files name the same data in several ways; names for the same data share
        /// one value so that producer and reader meet.
        /// </summary>
        public enum DataType
        {
            CPU = 0,
            CPU_Run = CPU,
            GPU = 1,
            GPU_Run = GPU,
            图形控制器 = GPU,
            Memory = 2,
            RAM = Memory,
            内存 = Memory,
            DiskDrive = 3,
            硬盘 = DiskDrive,
            Fan = 4,
            FanSpeed = Fan,
            Motherboard = 5,
            Board = Motherboard,
            MEM = 6
        }

        public class DataItem : IEnumerable<Dictionary<string, object>>
        {
            private readonly List<Dictionary<string, object>> _items;

            public DataItem(DataType dataType, List<Dictionary<string, object>> items)
            {
                DataType = dataType;
                _items = items ?? new List<Dictionary<string, object>>();
            }

            public DataType DataType { get; private set; }

            public int Size
            {
                get { return _items.Count; }
            }

            public Dictionary<string, object> this[int index]
            {
                get { return _items[index]; }
            }

            public IEnumerator<Dictionary<string, object>> GetEnumerator()
            {
                return _items.GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            public JObject ToJson()
            {
                JArray data = new JArray();
                foreach (Dictionary<string, object> item in _items)
                {
                    data.Add(JObject.FromObject(item));
                }
                return new JObject { { "DataType", (int)DataType }, { "Data", data } };
            }

            public static DataItem ToHardwareDataItem(string json)
            {
                JObject jo = JObject.Parse(json);
                List<Dictionary<string, object>> items = new List<Dictionary<string, object>>();
                foreach (JObject data in jo["Data"])
                {
                    items.Add(data.Properties().ToDictionary(p => p.Name, p => ((JValue)p.Value).Value));
                }
                return new DataItem((DataType)(int)jo["DataType"], items);
            }
        }

        private readonly List<DataItem> _runData = new List<DataItem>();
        private readonly List<DataItem> _staticData = new List<DataItem>();

        /// <summary>
        /// 更新运行数据，替换同类型的旧数据
        /// </summary>
        public void AddSystemRunData(DataItem item)
        {
            lock (_runData)
            {
                _runData.RemoveAll(d => d.DataType == item.DataType);
                _runData.Add(item);
            }
        }

        /// <summary>
        /// A copy, so callers can walk it while the reader replaces items.
        /// </summary>
        public List<DataItem> GetSystemRunData()
        {
            lock (_runData)
            {
                return new List<DataItem>(_runData);
            }
        }

        internal void AddSystemData(DataItem item)
        {
            lock (_staticData)
            {
                _staticData.Add(item);
            }
        }

        public List<DataItem> GetSystemData()
        {
            lock (_staticData)
            {
                return new List<DataItem>(_staticData);
            }
        }

        /// <summary>
        /// Never null: a type with no data gives an empty item.
        /// </summary>
        public DataItem GetSystemData(DataType dataType)
        {
            lock (_staticData)
            {
                return _staticData.FirstOrDefault(d => d.DataType == dataType) ?? new DataItem(dataType, null);
            }
        }
    }
}
