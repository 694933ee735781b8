using System;
using System.Data;
using System.Linq;
using PubAutoPosLib.BLL.Data;
using PubAutoPosLib.BLL.License;
using PubAutoPosLib.MODEL.Data;

namespace PubAutoPosLib.Example
{
    /// <summary>
    /// 示例：通过服务器读取门店表，再向授权服务登录。
    /// 用法：mono PubAutoPosLib.Example.exe [服务器地址，默认 http://127.0.0.1:8088/]
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            string url = args.Length > 0 ? args[0] : "http://127.0.0.1:8088/";

            // 数据透传：SQL 在服务器上执行，值用参数传递
            var dataService = new DataService(url, "1001");
            var script = new SqlScript
            {
                Sql = "select branch_no, branch_name from t_bd_branch_info where branch_no like @branch_no order by branch_no",
            };
            script.Parameters.Add(new ScriptParameter { Name = "@branch_no", Value = "%" });
            DataTable table = dataService.GetSecureString<DataTable>(script);
            Console.WriteLine("t_bd_branch_info ({0} 行):", table.Rows.Count);
            Console.WriteLine(string.Join("\t", table.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
            foreach (DataRow row in table.Rows)
                Console.WriteLine(string.Join("\t", row.ItemArray));

            // 授权登录：登录结果在 retMsg 中，"Y\t…" 为登录成功
            var license = new LicenseService();
            string retMsg = "", dyKey = "";
            bool answered = license.Login(url, Guid.NewGuid().ToString(), "00", "1001", "1", ref retMsg, ref dyKey);
            Console.WriteLine("授权登录: {0}，服务器信息: {1}", answered && retMsg.StartsWith("Y\t") ? "成功" : "被拒绝", retMsg);
            return 0;
        }
    }
}
