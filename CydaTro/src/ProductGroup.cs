/*
 * Manages a fixed pool of 14 group slots with ids 0 to 13, each loaded from its own section of the
 * shared product INI file. A Sort of -1 marks a free slot. The static methods forward to one
 * lazily created Groups list, which keeps used groups first in Sort order and free slots after
 * them. Adding fills the first free slot, and removing renumbers the later groups and moves the
 * slot to the end. SetSort moves a group and renumbers by position.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CydaTro
{
    public class ProductGroup
    {
        /// <summary>
        /// 新建分组的默认名称；Program 从语言文件设置。
        /// </summary>
        public static string groupName = "新建分组";
        /// <summary>
        /// Section names are built from the id; for example, id 3 reads section group3.
        /// </summary>
        public static string GetSection(int id)
        {
            return string.Format("group{0}", id);
        }
        public static ProductGroup AddGroup(string groupName)
        {
            return Groups.Singleton.AddGroup(groupName);
        }
        public static void Remove(int id)
        {
            Groups.Singleton.Remove(id);
        }
        public static ProductGroup FindGroup(int id)
        {
            return Groups.Singleton.FindGroup(id);
        }
        public static ProductGroup[] GetAllGroup()
        {
            return Groups.Singleton.GetAllGroup();
        }
        private class Groups
        {
            /// <summary>
            /// Lazy creates the list once, on first access, and that first access reads all 14
            /// slots from the file.
            /// </summary>
            public static Groups Singleton { get { return lazy.Value; } }
            List<ProductGroup> groups = new List<ProductGroup>();
            Groups()
            {
                InitGroup();
            }

            /// <summary>
            /// Insertion-sorts the slots. A used slot goes before the first free slot or the first
            /// slot with a larger Sort, and a free slot goes to the end. For example, ids 0, 1 and
            /// 2 with Sort -1, 1 and 0 end up in the order 2, 1, 0.
            /// </summary>
            private void InitGroup()
            {
                ProductGroup group;
                bool inserted;
                for (int i = 0; i < 14; i++)
                {
                    group = new ProductGroup(i);
                    if (group.IsUse == false)
                    {
                        groups.Add(group);
                        continue;
                    }
                    inserted = false;
                    for (int j = 0; j < groups.Count; j++)
                    {
                        if (groups[j].IsUse == false || group.Sort < groups[j].Sort)
                        {
                            groups.Insert(j, group);
                            inserted = true;
                            break;
                        }
                    }
                    if (inserted == false)
                    {
                        groups.Add(group);
                    }
                }
            }

            /// <summary>
            /// Takes the first free slot, which sits right after the used ones, and gives it a Sort
            /// equal to the current used count, so its Sort matches its list position. For example,
            /// with three used groups the new one gets Sort 3. Returns null when all 14 slots are
            /// used.
            /// </summary>
            public ProductGroup AddGroup(string groupName)
            {
                ProductGroup group = null;
                for (int i = 0; i < groups.Count; i++)
                {
                    if (groups[i].IsUse == false)
                    {
                        groups[i].Name = groupName;
                        groups[i].Sort = GetUseGroupCount();
                        group = groups[i];
                        break;
                    }
                }
                return group;
            }
            public void Remove(int id)
            {
                // FindGroup ignores free slots, so an unknown or free id leaves everything
                // unchanged.
                Remove(FindGroup(id));
            }
            public void Remove(ProductGroup group)
            {
                if (group == null)
                {
                    return;
                }
                // Closes the gap in the numbering. For example, removing Sort 1 from 0, 1, 2 turns
                // the last group's Sort into 1.
                foreach (ProductGroup item in groups)
                {
                    if (item.Sort > group.Sort)
                    {
                        item.Sort--;
                    }
                }
                group.Sort = -1;
                group.Name = "";
                groups.Remove(group);
                // Moving the freed slot to the end keeps all used groups ahead of free ones.
                groups.Add(group);
            }
            /// <summary>
            /// Returns only used groups, so a free slot with a matching id gives null.
            /// </summary>
            public ProductGroup FindGroup(int id)
            {
                foreach (ProductGroup item in groups)
                {
                    if (item.Id == id && item.IsUse)
                    {
                        return item;
                    }
                }
                return null;
            }

            /// <summary>
            /// This method and GetUseGroupCount both stop at the first free slot, so they depend on
            /// used groups coming first in the list.
            /// </summary>
            public ProductGroup[] GetAllGroup()
            {
                List<ProductGroup> lstGroups = new List<ProductGroup>();
                foreach (var item in groups)
                {
                    if (item.IsUse == false)
                    {
                        break;
                    }
                    lstGroups.Add(item);
                }
                return lstGroups.ToArray();
            }

            public int GetUseGroupCount()
            {
                int count = 0;
                foreach (var item in groups)
                {
                    if (item.IsUse == false)
                    {
                        break;
                    }
                    count++;
                }
                return count;
            }
            /// <summary>
            /// Clamps sort to 0 at the low end and to the last used position when it exceeds the
            /// used count; a value equal to the count is kept only for a free group, as a used one
            /// counts itself. The group is then reinserted at that
            /// index. Every used group, plus the moved one, gets its list index as Sort, and the
            /// rest get -1. For example, moving C to 0 in A, B, C gives C, A, B with Sorts 0, 1, 2.
            /// </summary>
            public void SetSort(ProductGroup group, int sort)
            {
                int useGroupCount = GetUseGroupCount();
                if (sort < 0)
                {
                    sort = 0;
                }
                else if (sort > useGroupCount || (sort == useGroupCount && group.IsUse))
                {
                    if (useGroupCount > 0)
                    {
                        sort = useGroupCount - 1;
                    }
                    else
                    {
                        sort = useGroupCount;
                    }
                }
                if (group.Sort == sort && group.IsUse)
                {
                    return;
                }
                // Nothing changes when the group is not in the list.
                if (groups.Remove(group))
                {
                    group.Sort = sort;
                    groups.Insert(sort, group);
                    for (int i = 0; i < groups.Count; i++)
                    {
                        if (groups[i].IsUse || groups[i] == group)
                        {
                            groups[i].Sort = i;
                        }
                        else
                        {
                            groups[i].Sort = -1;
                        }
                    }
                }
            }
            static readonly Lazy<Groups> lazy = new Lazy<Groups>(() => new Groups());
        }
        int _id = -1;
        string _name = "";
        int _sort = -1;//-1 表示未使用
        ProductGroup(int id)
        {
            _id = id;
            ReadConfig();
        }
        /// <summary>
        /// A missing section leaves Name empty and Sort -1, so the slot starts free. A non-numeric
        /// Sort parses to 0, which makes the slot count as used.
        /// </summary>
        void ReadConfig()
        {
            _name = ReadWriteINI.ReadIniData(GetSection(_id), "Name", "", ProductInfo.DefaultPath);
            int.TryParse(ReadWriteINI.ReadIniData(GetSection(_id), "Sort", "-1", ProductInfo.DefaultPath), out _sort);
        }
        public void Save()
        {
            try
            {
                ReadWriteINI.WriteIniData(GetSection(_id), "Name", _name, ProductInfo.DefaultPath);
                ReadWriteINI.WriteIniData(GetSection(_id), "Sort", _sort.ToString(), ProductInfo.DefaultPath);
            }
            catch (Exception ex)
            {
            }
        }
        public void SetSort(int sort)
        {
            Groups.Singleton.SetSort(this, sort);
        }
        public void Remove()
        {
            Groups.Singleton.Remove(this);
        }
        /// <summary>
        /// Scans every product and keeps those whose Group is this same object. If an error occurs,
        /// it returns the products found so far.
        /// </summary>
        public ProductInfo[] GetAllProduct()
        {
            List<ProductInfo> products = new List<ProductInfo>();
            try
            {

                foreach (ProductInfo item in ProductInfo.GetAllProduct())
                {
                    if (item.Group == this)
                    {
                        products.Add(item);
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return products.ToArray();
        }
        #region 属性
        public int Id
        {
            get
            {
                return _id;
            }
        }
        /// <summary>
        /// 是否已经使用
        /// </summary>
        public bool IsUse
        {
            get
            {
                return _sort >= 0;
            }
        }
        /// <summary>
        /// 排序
        /// </summary>
        public int Sort
        {
            get
            {
                return _sort;
            }
            set
            {
                if (_sort == value)
                {
                    return;
                }
                _sort = value;
                Save();
            }
        }
        /// <summary>
        /// 组名称
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                if (_name == value)
                {
                    return;
                }
                _name = value;
            }
        }
        #endregion
    }
}
