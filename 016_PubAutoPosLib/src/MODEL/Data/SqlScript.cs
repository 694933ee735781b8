using System.Collections.Generic;

namespace PubAutoPosLib.MODEL.Data
{
    /// <summary>
    /// 服务端执行的SQL脚本
    /// </summary>
    public class SqlScript
    {
        /// <summary>
        /// SQL语句(值通过参数传递)
        /// </summary>
        public string Sql { get; set; }

        /// <summary>
        /// 返回类型全名(System.Data.DataTable、System.Data.DataSet 或单值类型)，由 DataService 填写
        /// </summary>
        public string ResultType { get; set; }

        /// <summary>
        /// 参数
        /// </summary>
        public List<ScriptParameter> Parameters { get; set; } = new List<ScriptParameter>();
    }

    /// <summary>
    /// SQL参数
    /// </summary>
    public class ScriptParameter
    {
        /// <summary>
        /// 参数名(如 @branch_no)
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 参数值
        /// </summary>
        public object Value { get; set; }
    }
}
