using System.Collections.Generic;

namespace PubAutoPosLib.MODEL.Data
{
    /// <summary>
    /// 结果表结构(空表时据此建列)
    /// </summary>
    public class DataTableInfo
    {
        /// <summary>
        /// 表名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 是否无数据行
        /// </summary>
        public bool IsEmpty { get; set; }

        /// <summary>
        /// 列
        /// </summary>
        public List<DataColumnInfo> Columns { get; set; } = new List<DataColumnInfo>();
    }

    /// <summary>
    /// 列结构
    /// </summary>
    public class DataColumnInfo
    {
        /// <summary>
        /// 列名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 列类型全名(如 System.String)
        /// </summary>
        public string TypeName { get; set; }

        /// <summary>
        /// 是否允许空
        /// </summary>
        public bool Nullable { get; set; }
    }

    /// <summary>
    /// 结果集结构
    /// </summary>
    public class DataSetInfo
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 各表结构(Data 中按表名取数据)
        /// </summary>
        public List<DataTableInfo> Tables { get; set; } = new List<DataTableInfo>();
    }
}
