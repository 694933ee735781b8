/*
 * Sends SQL scripts to a server through WebApiBLL and turns the JSON it returns back into .NET
 * values. The constructor checks the URL and device id, then builds one WebApiBLL that both data
 * calls reuse. GetSecureString tags the script with the requested result type, posts it with this
 * machine's client id, copies any returned output parameters back onto the script, and rebuilds a
 * DataTable, a DataSet, a raw object or another System type from the payload. PutSecureString
 * posts a batch of scripts in one request and returns the server's integer result. GetClientId
 * derives the client id from the MAC address of an active Ethernet adapter.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PubAutoPosLib.Helper.Data;
using PubAutoPosLib.MODEL.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.NetworkInformation;

namespace PubAutoPosLib.BLL.Data
{
    public class DataService
    {
        private string ServerUrl { get; set; }//网络连接
        private string PosId { get; set; }//设备ID
        private bool IsDebug { get; set; }//调试开关
        private int TimeOut { get; set; }//超时时间

        /// <summary>
        /// Public, so callers can replace it after construction; GetSecureString and
        /// PutSecureString both call through it.
        /// </summary>
        public WebApiBLL _apiBll;//数据访问层

        /// <summary>
        /// 服务端数据访问
        /// </summary>
        public DataService() { }

        /// <summary>
        /// 服务端数据访问
        /// </summary>
        /// <param name="_serverUrl">url地址</param>
        /// <param name="_posId">POSID</param>
        /// <param name="_isDebug">日志开关</param>
        /// <param name="_timeOut">超时时间</param>
        public DataService(string _serverUrl, string _posId, bool _isDebug = false, int _timeOut = 30000)
        {
            // Both checks throw before any property is set, so a half-configured instance is never
            // returned.
            if (string.IsNullOrEmpty(_serverUrl))
            {
                throw new ArgumentException("ServerUrl网站地址不能为空");
            }

            if (string.IsNullOrEmpty(_posId))
            {
                throw new ArgumentException("PosId设备ID不能为空");
            }

            this.ServerUrl = _serverUrl;
            this.PosId = _posId;
            this.IsDebug = _isDebug;
            this.TimeOut = _timeOut;

            // In a newly constructed object the field is still null at this point, so this always
            // creates a WebApiBLL carrying the same URL, device id, debug flag and timeout.
            this._apiBll = (_apiBll == null) ? new WebApiBLL(this.ServerUrl, this.PosId, this.IsDebug, this.TimeOut) : this._apiBll;

        }

        /// <summary>
        /// 查询数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="script"></param>
        /// <returns></returns>
        public T GetSecureString<T>(SqlScript script)
        {
            T t = default(T);
            if (script == null)
            {
                throw new ArgumentNullException("参数script不能为NULL");
            }

            // ResultType is written onto the caller's own script object so the server learns the
            // expected type. A FullName such as "System.Int32" or "System.Data.DataTable" passes
            // the prefix test, while "MyApp.Order" is rejected before any network call.
            script.ResultType = typeof(T).FullName;
            if (!script.ResultType.StartsWith("System."))
            {
                throw new InvalidOperationException("只支持.NET原生类型的SQL调用。");
            }

            // The client id is the MAC string from GetClientId. It is an empty string when no
            // adapter qualifies.
            DataRequstGet req = new DataRequstGet { client_id = GetClientId() };
            req.request = script;
            // WebApiBLL returns its own new DTO, not the server's, when the connectivity test
            // fails or the call throws. This check then decides from that DTO's Success value.
            DataTransResponseDTO response = this._apiBll.GetSecureString(req);
            if (response == null || !response.Success)
            {
                throw new InvalidOperationException(string.Format("GetSecureString调用失败：{0},异常信息：{1}", response.Data, response.Message));
            }

            DatabaseInvokeResult invokeResult = response.GetResponseData<DatabaseInvokeResult>();
            // Output parameters are restored before the result is converted. The caller therefore
            // sees the returned values through the same SqlScript instance it passed in.
            RestoreOutputParameter(script, invokeResult.OutParameters);
            if (typeof(T) == typeof(DataTable))
            {
                // Info carries the table schema. When the server flags the table as empty or sends
                // no Data, a column-only table is built, so callers still get the column names and
                // types.
                DataTableInfo dataTableInfo = JsonConvert.DeserializeObject<DataTableInfo>(invokeResult.Info.ToString());
                if (dataTableInfo.IsEmpty || invokeResult.Data == null)
                {
                    t = (T)EmptyDataTable(dataTableInfo);
                }
                else
                {
                    object obj = JsonConvert.DeserializeObject<DataTable>(invokeResult.Data.ToString());
                    t = (T)obj;
                }
            }
            else if (typeof(T) == typeof(DataSet))
            {
                JObject jObject = invokeResult.Data as JObject;
                DataSetInfo dataSetInfo = JsonConvert.DeserializeObject<DataSetInfo>(invokeResult.Info.ToString());
                DataSet dataSet = new DataSet(dataSetInfo.Name);
                // Tables are added in Info.Tables order. Each one is built from its schema when
                // flagged empty, or otherwise read from the Data object under a property named
                // after the table.
                dataSet.Tables.AddRange(dataSetInfo.Tables.Select(tableInfo => tableInfo.IsEmpty ? (DataTable)EmptyDataTable(tableInfo) : jObject[tableInfo.Name].ToObject<DataTable>()).ToArray());
                object obj = dataSet;
                t = (T)obj;
            }
            else
            {
                if (typeof(T) == typeof(object))
                {
                    // For T = object, the payload is returned as the JSON library produced it,
                    // with no conversion.
                    return (T)((object)invokeResult.Data);
                }
                JObject jObject2 = invokeResult.Data as JObject;
                t = jObject2.ToObject<T>();
            }
            return t;
        }

        /// <summary>
        /// 批量数据操作，数据库必须开启事务
        /// </summary>
        /// <param name="scripts"></param>
        /// <returns></returns>
        public int PutSecureString(List<SqlScript> scripts)
        {
            int result = 0;
            // A null list and an empty list are both rejected before any request is made.
            if (scripts == null || scripts.Count == 0)
            {
                throw new ArgumentException("参数scripts不能为NULL");
            }

            // All scripts travel in one request, together with the same MAC-based client id used
            // for queries.
            DataRequstPut req = new DataRequstPut() { request = scripts, client_id = GetClientId() };
            DataTransResponseDTO response = this._apiBll.PutSecureString(req);
            if (response == null || !response.Success)
            {
                throw new InvalidOperationException(string.Format("PutSecureString调用失败：{0},异常信息：{1}", response.Data, response.Message));
            }
            DatabaseInvokeResult invokeResult = response.GetResponseData<DatabaseInvokeResult>();
            // Convert.ToInt32 turns a null Data into 0. A numeric payload of 3 gives 3.
            result = Convert.ToInt32(invokeResult.Data);

            return result;
        }
        /// <summary>
        /// 获取客户端ID
        /// </summary>
        /// <returns></returns>
        public static string GetClientId()
        {
            // Only Ethernet adapters that support IPv4 and have both received and sent bytes
            // qualify, so wireless and idle adapters are skipped. The first name in descending
            // order wins. For example, "Ethernet 2" is picked over "Ethernet".
            NetworkInterface networkInterface = (from i in NetworkInterface.GetAllNetworkInterfaces()
                                                 where i.NetworkInterfaceType == NetworkInterfaceType.Ethernet
                                                 where i.Supports(NetworkInterfaceComponent.IPv4)
                                                 where i.GetIPv4Statistics().BytesReceived > 0L && (long)i.GetIPv4Statistics().BytesSent > 0L
                                                 orderby i.Name descending
                                                 select i).FirstOrDefault();
            if (networkInterface == null)
            {
                return "";
            }
            // PhysicalAddress.ToString yields the hex digits without separators, for example
            // "001A2B3C4D5E".
            return string.Format("{0}", networkInterface.GetPhysicalAddress().ToString());
        }

        /// <summary>
        /// DataTableInfo转换为空结果集
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        private object EmptyDataTable(DataTableInfo info)
        {
            // Each column takes its type from Type.GetType on the server-supplied type name and
            // its null rule from Nullable. The table has no rows. It is returned as object so the
            // caller can cast it to T.
            DataTable dataTable = new DataTable();
            DataColumn[] default_columns = (from c in info.Columns
                                            select new DataColumn(c.Name)
                                            {
                                                DataType = Type.GetType(c.TypeName),
                                                AllowDBNull = c.Nullable
                                            }).ToArray();
            dataTable.Columns.AddRange(default_columns);
            return dataTable;
        }

        /// <summary>
        /// 还原输出参数
        /// </summary>
        /// <param name="script"></param>
        /// <param name="parameters"></param>
        private void RestoreOutputParameter(SqlScript script, List<ScriptParameter> parameters)
        {
            // A null or empty list means the script had no output parameters, and the script is
            // left untouched.
            if (parameters == null || parameters.Count <= 0)
            {
                return;
            }
            foreach (ScriptParameter item in parameters)
            {
                // Names are matched exactly and case-sensitively. Only the first script parameter
                // with a given name is updated, and returned parameters with no match are ignored.
                ScriptParameter scriptParameter = script.Parameters.FirstOrDefault(delegate (ScriptParameter s)
                {
                    return string.Equals(s.Name, item.Name);
                });
                if (scriptParameter != null)
                {
                    scriptParameter.Value = item.Value;
                }
            }
        }
    }
}
