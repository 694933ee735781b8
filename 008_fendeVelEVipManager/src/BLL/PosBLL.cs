/*
 * Turns the payment-method table returned by the server layer into a list of t_bd_payment_info
 * models, trimming the text columns and normalising the rate. A null or empty table yields an
 * empty list, not null.
 */
using System.Collections.Generic;
using System.Data;
using fendeVel.Infrastructure;
using fendeVel.EVipManager.MOD;

namespace fendeVel.EVipManager.BLL
{
    public class PosBLL
    {
        /// <summary>
        /// 查询支付方式(现金1 禁用2 换证4 找零现金8 电子现金r  信用卡C  代金卡D  银行卡T 储值卡V)
        /// </summary>
        /// <returns></returns>
        public List<t_bd_payment_info> GetPaymentInfo(string where)
        {
            DataTable dt = RetailGlobal.ServerBll.GetPaymentInfo(where);

            List<t_bd_payment_info> list = new List<t_bd_payment_info>();
            object objrate = null;
            if (dt != null && dt.Rows.Count > 0)
            {
                t_bd_payment_info model;
                foreach (DataRow row in dt.Rows)
                {
                    model = new t_bd_payment_info();
                    model.pay_way = row["pay_way"].ToString().Trim();
                    // Convert.ToChar on a string needs exactly one character, so a blank or
                    // multi-character pay_flag throws and aborts the whole conversion.
                    model.pay_flag = System.Convert.ToChar(row["pay_flag"].ToString().Trim());
                    model.pay_name = row["pay_name"].ToString().Trim();
                    objrate = row["rate"];
                    // A missing or DBNull rate defaults to 1.
                    if (object.Equals(objrate, null) || object.Equals(objrate, System.DBNull.Value))
                    {
                        model.rate = 1;
                    }
                    else
                    {
                        model.rate = System.Convert.ToDecimal(objrate);
                    }
                    // Zero or negative rates are also forced to 1, so every returned model has a
                    // positive rate. For example, a stored 0 becomes 1, while a stored 0.95 stays
                    // 0.95.
                    if (model.rate <= 0)
                    {
                        model.rate = 1;
                    }
                    list.Add(model);
                }
            }
            return list;
        }
    }
}
