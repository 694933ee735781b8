using System.Collections.Generic;
using Newtonsoft.Json;

namespace PubAutoPosLib.MODEL.Data
{
    /// <summary>
    /// 数据透传响应
    /// </summary>
    public class DataTransResponseDTO
    {
        /// <summary>
        /// 是否成功
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// 执行结果(DatabaseInvokeResult 的JSON)
        /// </summary>
        public string Data { get; set; }

        /// <summary>
        /// 取执行结果
        /// </summary>
        public T GetResponseData<T>()
        {
            return string.IsNullOrEmpty(Data) ? default(T) : JsonConvert.DeserializeObject<T>(Data);
        }
    }

    /// <summary>
    /// SQL执行结果
    /// </summary>
    public class DatabaseInvokeResult
    {
        /// <summary>
        /// 数据：DataTable 为行数组，DataSet 为 表名→行数组，其它为单值(PutSecureString 为影响行数)
        /// </summary>
        public object Data { get; set; }

        /// <summary>
        /// 结构：DataTable 为 DataTableInfo，DataSet 为 DataSetInfo
        /// </summary>
        public object Info { get; set; }

        /// <summary>
        /// 输出参数
        /// </summary>
        public List<ScriptParameter> OutParameters { get; set; }
    }
}
