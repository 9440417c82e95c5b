/*
 * Holds the settings of 14 devices, numbered 0 to 13, each read from its own Product section of
 * the shared product INI file, together with a fan curve that turns a temperature into a fan
 * speed. Instances are created only by the lazily built MyProducts list, which reads every device
 * once and orders them by their stored Sort. The static lookups forward to that list, and SetSort
 * reorders it and renumbers every Sort. Each device resolves its stored group id to a ProductGroup
 * while loading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace CydaTro
{
    public class ProductInfo
    {
        /// <summary>
        /// ProductGroup keeps its group sections in this same file.
        /// </summary>
        public static string DefaultPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config", "product.ini");
        /// <summary>
        /// Sets how many devices InitProduct creates.
        /// </summary>
        public const int productMaxCount = 14;
        /// <summary>
        /// 默认设备名称，ShowName 未保存时用它加序号；Program 从语言文件设置。
        /// </summary>
        public static string defDeviceName = "设备";




        /// <summary>
        /// Fixed at construction; it picks the INI section.
        /// </summary>
        int _no;
        string _productType = "default";
        string _showName = "";
        int _light = 100;
        int _speed = 5;
        int _R1 = 255;
        int _G1;
        int _B1;
        int _R2;
        int _G2 = 100;
        int _B2 = 100;
        int _orientation;
        int _sort;//排序号
        int _rotationAngle = 0;
        string _animationName = "";
        int _animationType;
        int _animationColor;
        Bitmap _image = new Bitmap(168, 107);

        int _fanMode;
        int _temperature0;
        int _temperature1;
        int _fanSpeed0;
        int _fanSpeed1;

        /// <summary>
        /// Uses a two-digit device number; for example, No 3 gives Product03.
        /// </summary>
        string Section
        {
            get
            {
                return string.Format("Product{0:D2}", No);
            }
        }


        void WriteValue(string key, string value)
        {
            try
            {
                ReadWriteINI.WriteIniData(Section, key, value, DefaultPath);
            }
            catch (Exception ex)
            {
            }
        }
        void WriteValue(string key, int value)
        {
            WriteValue(key, value.ToString());
        }
        string ReadValue(string key, string defValue)
        {
            try
            {
                return ReadWriteINI.ReadIniData(Section, key, defValue, DefaultPath);
            }
            catch (Exception ex)
            {
            }
            return defValue;
        }
        /// <summary>
        /// As with the string reader, a read error gives the default. A present but non-numeric
        /// value gives 0 through int.TryParse.
        /// </summary>
        int ReadValue(string key, int defValue)
        {
            try
            {
                int.TryParse(ReadWriteINI.ReadIniData(Section, key, defValue.ToString(), DefaultPath), out  defValue);
                return defValue;
            }
            catch (Exception ex)
            {
            }
            return defValue;
        }

        /// <summary>
        /// Reads straight into the fields, so no setter runs while loading. Sort defaults to No, so
        /// a fresh file keeps devices in number order. The fan curve defaults to 0 to 100 degrees
        /// with speed 60 at both ends, which gives a flat 60.
        /// </summary>
        void ReadConfig()
        {
            try
            {
                _productType = ReadValue("ProductType", _productType);
                // The default display name is numbered from No + 1 with two digits, so No 0 gets a
                // name ending in 01.
                _showName = ReadValue("ShowName", string.Format("{0}{1:D2}", defDeviceName, No + 1));
                _animationName = ReadValue("AnimationName", _animationName);
                _animationType = ReadValue("AnimationType", _animationType);
                _animationColor = ReadValue("AnimationColor", _animationColor);
                _mode = ReadValue("Mode", _mode);
                _light = ReadValue("Light", _light);
                _speed = ReadValue("Speed", _speed);
                _R1 = ReadValue("R1", _R1);
                _G1 = ReadValue("G1", _G1);
                _B1 = ReadValue("B1", _B1);
                _R2 = ReadValue("R2", _R2);
                _G2 = ReadValue("G2", _G2);
                _B2 = ReadValue("B2", _B2);
                _sort = ReadValue("Sort", No);
                _orientation = ReadValue("Orientation", _orientation);
                _rotationAngle = ReadValue("RotationAngle", _rotationAngle);


                _fanMode = ReadValue("FanMode", 0);
                _temperature0 = ReadValue("Temperature0", 0);
                _temperature1 = ReadValue("Temperature1", 100);
                _fanSpeed0 = ReadValue("FanSpeed0", 60);
                _fanSpeed1 = ReadValue("FanSpeed1", 60);

                // A Group of -1, or a missing Group key, means no group. FindGroup also returns
                // null for a free slot, which leaves the device ungrouped. This call creates the
                // group list if it does not exist yet.
                int groupId = ReadValue("Group", -1);
                if (groupId >= 0)
                {
                    _group = ProductGroup.FindGroup(groupId);
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Passes every setting, including the group id, to WriteValue.
        /// </summary>
        public void Save()
        {
            WriteValue("ProductType", _productType);
            WriteValue("ShowName", ShowName);
            WriteValue("AnimationName", AnimationName);
            WriteValue("AnimationType", AnimationType);
            WriteValue("AnimationColor", AnimationColor);
            WriteValue("Mode", Mode);
            WriteValue("Light", Light);
            WriteValue("Speed", Speed);
            WriteValue("R1", R1);
            WriteValue("G1", G1);
            WriteValue("B1", B1);
            WriteValue("R2", R2);
            WriteValue("G2", G2);
            WriteValue("B2", B2);
            WriteValue("Sort", Sort);
            WriteValue("Orientation", Orientation);

            WriteValue("FanMode", FanMode);
            WriteValue("Temperature0", Temperature0);
            WriteValue("Temperature1", Temperature1);
            WriteValue("FanSpeed0", FanSpeed0);
            WriteValue("FanSpeed1", FanSpeed1);

            WriteValue("RotationAngle", _rotationAngle);

            // No group is passed as -1, matching the default that ReadConfig uses.
            int groupId;
            if (Group == null)
            {
                groupId = -1;
            }
            else
            {
                groupId = Group.Id;
            }
            WriteValue("Group", groupId);
        }
        /// <summary>
        /// Owns the one ordered list of all ProductInfo objects. The list order is the display
        /// order.
        /// </summary>
        private class MyProducts
        {
            public static MyProducts Singleton { get { return lazy.Value; } }
            private MyProducts()
            {
                InitProduct();
            }
            /// <summary>
            /// Stable insertion sort by Sort: a device goes before the first one with a strictly
            /// larger Sort, so equal Sorts keep number order. For example, Sorts 2, 0, 1 for
            /// devices 0, 1, 2 give the order 1, 2, 0.
            /// </summary>
            void InitProduct()
            {
                ProductInfo product;
                bool inserted = false;
                for (int i = 0; i < productMaxCount; i++)
                {
                    inserted = false;
                    product = new ProductInfo(i);
                    for (int j = 0; j < _listProduct.Count; j++)
                    {
                        if (product.Sort < _listProduct[j].Sort)
                        {
                            _listProduct.Insert(j, product);
                            inserted = true;
                            break;
                        }
                    }
                    if (inserted == false)
                    {
                        _listProduct.Add(product);
                    }
                }
            }
            List<ProductInfo> _listProduct = new List<ProductInfo>();
            /// <summary>
            /// Clamps sort to the range 0 to Count - 1, so 20 becomes 13 with 14 devices. It then
            /// reinserts the device at that index and sets every Sort to its list index, so after a
            /// move the Sorts run from 0 to Count - 1 without gaps.
            /// </summary>
            public void SetSort(ProductInfo product, int sort)
            {
                if (sort < 0)
                {
                    sort = 0;
                }
                else if (sort >= _listProduct.Count - 1)
                {
                    sort = _listProduct.Count - 1;
                }
                if (product.Sort == sort)
                {
                    return;
                }
                if (_listProduct.Remove(product))
                {
                    _listProduct.Insert(sort, product);
                    for (int k = 0; k < _listProduct.Count; k++)
                    {
                        _listProduct[k].Sort = k;
                    }
                }
            }

            /// <summary>
            /// Searches the list linearly by number and returns null for a number outside 0 to 13.
            /// </summary>
            public ProductInfo FindProduct(int no)
            {
                foreach (var item in _listProduct)
                {
                    if (item.No == no)
                    {
                        return item;
                    }
                }
                return null;
            }

            /// <summary>
            /// ToArray returns a copy in display order, so changing the array does not reorder the
            /// list.
            /// </summary>
            public ProductInfo[] GetAllProduct()
            {
                return _listProduct.ToArray();
            }
            /// <summary>
            /// Compares groups by reference, so passing null lists the ungrouped devices.
            /// </summary>
            public ProductInfo[] GetGroupProduct(ProductGroup group)
            {
                List<ProductInfo> products = new List<ProductInfo>();
                foreach (var item in _listProduct)
                {
                    if (item.Group == group)
                    {
                        products.Add(item);
                    }
                }
                return products.ToArray();
            }
            static readonly Lazy<MyProducts> lazy = new Lazy<MyProducts>(() => new MyProducts());

        }

        /// <summary>
        /// Private, so only MyProducts creates devices; the constructor loads all settings at once.
        /// </summary>
        ProductInfo(int no, string prodectName = "")
        {
            _no = no;
            ReadConfig();
        }

        public int No
        {
            get
            {
                return _no;
            }
        }
        public string ShowName
        {
            get
            {
                return _showName;
            }
            set
            {
                // An unchanged value returns early and is not passed to WriteValue.
                if (value == _showName)
                {
                    return;
                }
                WriteValue("ShowName", value);
                _showName = value;
            }
        }
        ProductGroup _group;
        public ProductGroup Group
        {
            get
            {
                return _group;
            }
            set
            {
                // A null group is written as -1, matching Save and the default of ReadConfig.
                if (_group == value)
                {
                    return;
                }
                _group = value;
                if (_group == null)
                {
                    WriteValue("Group", -1);
                }
                else
                {
                    WriteValue("Group", _group.Id);
                }
            }
        }

        int _mode;
        public int Mode
        {
            get
            {
                return _mode;
            }
            set
            {
                if (_mode == value)
                {
                    return;
                }
                _mode = value;
                WriteValue("Mode", _mode);
            }
        }
        public int Light
        {
            get
            {
                return _light;
            }
            set
            {
                if (_light == value)
                {
                    return;
                }
                _light = value;
                WriteValue("Light", _light);
            }
        }
        public int Speed
        {
            get
            {
                return _speed;
            }
            set
            {
                if (_speed == value)
                {
                    return;
                }
                _speed = value;
                WriteValue("Speed", _speed);
            }
        }
        public int R1
        {
            get
            {
                return _R1;
            }
            set
            {
                if (_R1 == value)
                {
                    return;
                }
                _R1 = value;
                WriteValue("R1", _R1);
            }
        }
        public int G1
        {
            get
            {
                return _G1;
            }
            set
            {
                if (_G1 == value)
                {
                    return;
                }
                _G1 = value;
                WriteValue("G1", _G1);
            }
        }
        public int B1
        {
            get
            {
                return _B1;
            }
            set
            {
                if (_B1 == value)
                {
                    return;
                }
                _B1 = value;
                WriteValue("B1", _B1);
            }
        }
        public int R2
        {
            get
            {
                return _R2;
            }
            set
            {
                if (_R2 == value)
                {
                    return;
                }
                _R2 = value;
                WriteValue("R2", _R2);
            }
        }
        public int G2
        {
            get
            {
                return _G2;
            }
            set
            {
                if (_G2 == value)
                {
                    return;
                }
                _G2 = value;
                WriteValue("G2", _G2);
            }
        }
        public int B2
        {
            get
            {
                return _B2;
            }
            set
            {
                if (_B2 == value)
                {
                    return;
                }
                _B2 = value;
                WriteValue("B2", _B2);
            }
        }
        public string AnimationName
        {
            get
            {
                return _animationName;
            }
            set
            {
                if (_animationName == value)
                {
                    return;
                }
                _animationName = value;
                WriteValue("AnimationName", _animationName);
            }
        }
        public int AnimationType
        {
            get
            {
                return _animationType;
            }
            set
            {
                if (_animationType == value)
                {
                    return;
                }
                _animationType = value;
                WriteValue("AnimationType", _animationType);
            }
        }
        public int AnimationColor
        {
            get
            {
                return _animationColor;
            }
            set
            {
                if (_animationColor == value)
                {
                    return;
                }
                _animationColor = value;
                WriteValue("AnimationColor", _animationColor);
            }
        }
        /// <summary>
        /// 设备图片（缺少美术资源，空白占位图）
        /// </summary>
        public Bitmap Image
        {
            get
            {
                return _image;
            }
        }
        public void SetSort(int sort)
        {
            MyProducts.Singleton.SetSort(this, sort);
        }
        public int Sort
        {
            get
            {
                return _sort;
            }
            // Private, so only MyProducts.SetSort changes the order.
            private set
            {
                if (_sort == value)
                {
                    return;
                }
                _sort = value;
                WriteValue("Sort", _sort);
            }
        }
        public int Orientation
        {
            get
            {
                return _orientation;
            }
            set
            {
                if (_orientation == value)
                {
                    return;
                }
                _orientation = value;
                WriteValue("Orientation", _orientation);
            }
        }
        public int FanSpeed0
        {
            get
            {
                return _fanSpeed0;
            }
            set
            {
                if (_fanSpeed0 == value)
                {
                    return;
                }
                _fanSpeed0 = value;
                WriteValue("FanSpeed0", value);
            }
        }
        public int FanSpeed1
        {
            get
            {
                return _fanSpeed1;
            }
            set
            {
                if (_fanSpeed1 == value)
                {
                    return;
                }
                _fanSpeed1 = value;
                WriteValue("FanSpeed1", value);
            }
        }
        public int Temperature0
        {
            get
            {
                return _temperature0;
            }
            set
            {
                if (_temperature0 == value)
                {
                    return;
                }
                _temperature0 = value;
                WriteValue("Temperature0", value);
            }
        }
        public int Temperature1
        {
            get
            {
                return _temperature1;
            }
            set
            {
                if (_temperature1 == value)
                {
                    return;
                }
                _temperature1 = value;
                WriteValue("Temperature1", value);
            }
        }
        public int FanMode
        {
            get
            {
                return _fanMode;
            }
            set
            {
                if (_fanMode == value)
                {
                    return;
                }
                _fanMode = value;
                WriteValue("FanMode", value);
            }
        }

        public static ProductInfo Find(int no)
        {
            return MyProducts.Singleton.FindProduct(no);
        }

        public static ProductInfo[] GetAllProduct()
        {
            return MyProducts.Singleton.GetAllProduct();
        }
        public static ProductInfo[] GetGroupProduct(ProductGroup group)
        {
            return MyProducts.Singleton.GetGroupProduct(group);
        }
        /// <summary>
        /// Returns the end speeds outside the temperature range and interpolates linearly inside
        /// it, truncating toward zero. For example, Temperature0 30, Temperature1 70, FanSpeed0 40,
        /// FanSpeed1 100 and temperature 50 give ratio 0.5 and speed 70. The division in GetRatio
        /// runs only when Temperature0 &lt; temperature &lt; Temperature1, so equal or reversed
        /// limits never divide by zero.
        /// </summary>
        public int GetFanSpeed(int temperature)
        {
            if (temperature <= Temperature0)
            {
                return FanSpeed0;
            }
            else if (temperature >= Temperature1)
            {
                return FanSpeed1;
            }
            float ratio = GetRatio(Temperature0, Temperature1, temperature);
            return (int)Conversion(FanSpeed0, FanSpeed1, ratio);
        }
        public int RotationAngle
        {
            get
            {
                return _rotationAngle;
            }
            set
            {
                if (_rotationAngle == value)
                {
                    return;
                }
                _rotationAngle = value;
                WriteValue("RotationAngle", value);
            }
        }

        /// <summary>
        /// 取得数值在取值范围中的位置比例
        /// </summary>
        /// <param name="min">取值起始</param>
        /// <param name="max">取值终止</param>
        /// <param name="value">当前值</param>
        /// <returns></returns>
        public static float GetRatio(float min, float max, float value)
        {
            // For example, min 0, max 100 and value 25 give 0.25. Values outside the range give
            // ratios below 0 or above 1. With min equal to max, the float division yields infinity
            // or NaN instead of throwing.
            return (value - min) / (max - min);
        }
        /// <summary>
        /// 根据数值在取值范围中的位置比例换算成实际值
        /// </summary>
        /// <param name="min">取值起始</param>
        /// <param name="max">取值终止</param>
        /// <param name="ratio">比例</param>
        /// <returns></returns>
        public static float Conversion(float min, float max, float ratio)
        {
            // Reverses GetRatio: min 40, max 100 and ratio 0.25 give 55. Ratios outside 0 to 1
            // extrapolate beyond the range.
            return min + (max - min) * ratio;
        }
    }
}
