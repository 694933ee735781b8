using Newtonsoft.Json;

namespace fendeVel.Infrastructure.Model
{
     /// <summary>
     /// Operator profile after login. The grant fields are code strings this code does not
     /// interpret. is_area_manage is false when the field is absent.
     /// </summary>
     public class PricePrintLoginDTO
    {
       /// <summary>
       /// 操作人
       /// </summary>
        public string oper_id { get; set; }
       /// <summary>
       /// 操作人名称
       /// </summary>
        public string oper_name { get; set; }
       /// <summary>
       /// 门店编号
       /// </summary>
        public string branch_no { get; set; }

       /// <summary>
       /// 操作员门店权限 
       /// </summary>
        public string oper_area { get; set; }

       /// <summary>
       /// 操作员权限
       /// </summary>
        public string price_grant { get; set; }

       /// <summary>
       /// 操作员限价验证权限2008-1-16
       /// </summary>
        public string role_grant { get; set; }

       /// <summary>
       /// 是否分区经理
       /// </summary>
        public bool is_area_manage { get; set; }
    }
}
