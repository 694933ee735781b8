// Part of the web-API stand-in (stubs/eShopServer): stands in for the outside goods-information service that 007's
// item entry (FrmItemInput.txtItemNo_Leave) posts to, "POST /GetGoodsInfo.ashx" with the JSON of
// t_item_code_query_info (itemcode = the typed code). It answers from the seed items: the code is looked up as a
// barcode (t_bd_item_barcode) and then as an item number (t_bd_item_info). Found → the GetResult JSON 007 reads
// (Id, Code, Name, Unit, Brand, Manufacturer, Spec, Price, Image, Memo, UsageRate); not found → {"error":true,...},
// which 007 ignores.
using System;
using System.Data;
using System.Globalization;
using System.Net;
using Newtonsoft.Json.Linq;

namespace eShopServer
{
    public class GoodsInfoController
    {
        public static void RegisterPaths()
        {
            Dispatcher.MapPath("/GetGoodsInfo.ashx", GetGoodsInfo);
        }

        const string Columns = @"i.item_no, i.item_name, i.unit_no, i.item_size, i.sale_price, i.product_area, i.memo, br.item_brandname";

        static object GetGoodsInfo(HttpListenerContext context, string body)
        {
            string code = "";
            try { code = (string)JObject.Parse(body)["itemcode"] ?? ""; } catch (Exception) { }
            code = code.Trim();
            DataTable dt = Db.Query("goods", "select top 1 " + Columns + @", b.item_barcode as code from t_bd_item_barcode b
                join t_bd_item_info i on i.item_no = b.item_no left join t_bd_item_brand br on br.item_brand = i.item_brand
                where b.item_barcode = @code", "@code", code);
            if (dt.Rows.Count == 0)
                dt = Db.Query("goods", "select top 1 " + Columns + @", i.item_no as code from t_bd_item_info i
                    left join t_bd_item_brand br on br.item_brand = i.item_brand where i.item_no = @code", "@code", code);
            if (code.Length == 0 || dt.Rows.Count == 0)
                return new RawReply("{\"error\":true,\"value\":\"not found\"}");
            DataRow r = dt.Rows[0];
            Func<string, string> s = c => r[c] == DBNull.Value ? "" : Convert.ToString(r[c], CultureInfo.InvariantCulture).Trim();
            return new
            {
                Id = s("item_no"),
                Code = s("code"),
                Name = s("item_name"),
                Unit = s("unit_no"),
                Brand = s("item_brandname"),
                Manufacturer = s("product_area"),
                Spec = s("item_size"),
                Price = s("sale_price"),
                Image = "",
                Memo = s("memo"),
                UsageRate = ""
            };
        }
    }
}
