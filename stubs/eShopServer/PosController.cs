// Part of the web-API stand-in (stubs/eShopServer): the "Pos" controller, the server side of
// 009 WebApi/WebApiBLL.cs (RetailGlobal.ServerBll) and of 008 BLL/WebApiBLL.cs.
// Query-parameter names are those the clients send. DataTable actions answer the table itself (the Dispatcher
// writes it as 003's client reads it); the others answer 001's ResponseDto<T>.
using System;
using System.Data;
using System.Text;
using fendeVel.Infrastructure;
using JalviNo.eShop.PosModel;
using JalviNo.eShop.PosModel.common;
using JalviNo.eShop.PosModel.Rtm;
using Newtonsoft.Json.Linq;
using t_rm_vip_info = fendeVel.Infrastructure.Model.t_rm_vip_info;

namespace eShopServer
{
    public class PosController
    {
        /// <summary>会员资料列(008 VipInfoBLL.GetListByTableView 读取的列 + 会员类型的列).</summary>
        const string VipColumns = @"v.card_id, v.card_no, v.card_type, v.vip_name, v.vip_sex, v.vip_add, v.vip_zip, v.vip_tel,
            v.vip_email, v.vip_tax, v.card_status, v.oper_id, v.oper_date, v.vip_start_date, v.vip_end_date,
            v.use_num, v.birthday, v.social_id, v.save_amt, v.residual_amt, v.consum_amt, v.consum_count,
            v.company, v.duty, v.degree, v.mobile, v.homeplace, v.reg_place, v.live_place, v.marriage, v.salary_level,
            v.nation, v.height, v.weight, v.blood_type, v.favor, isnull(v.acc_num,0) - isnull(v.dec_num,0) as now_acc_num, v.acc_num, v.dec_num, v.pass, v.modify_date,
            v.com_flag, v.photo, v.memo, v.father_card, v.item_amt, v.branch_no, v.sav_start_date, v.sav_end_date,
            v.source_card_id, v.vip_add1, v.vip_add2, v.annex_property1, v.annex_property2, v.annex_property3,
            v.annex_property4, v.annex_property5, v.annex_property6, v.annex_property7, v.annex_property8,
            v.annex_property9, v.annex_property10, v.picture_type, v.vip_spec_date1, v.vip_spec_date2,
            v.vip_spec_date3, v.bth_flag, v.vip_credentials, v.vip_work, v.vip_intent,
            case when v.com_flag = '1' then '是' else '否' end as comflag,
            v.pass as card_pass, t.type_name, t.discount, t.acc_flag, t.saving_flag";

        static ResponseDto<T> Ok<T>(T result)
        {
            return new ResponseDto<T> { Result = result };
        }

        static ResponseDto<T> Fail<T>(string message)
        {
            return new ResponseDto<T> { success = false, message = message };
        }

        static decimal Dec(object value)
        {
            return value == null || value == DBNull.Value ? 0m : Convert.ToDecimal(value);
        }

        #region 系统
        public bool TestConnection()
        {
            Db.Scalar("select 1");
            return true;
        }

        public DataTable GetSystemData()
        {
            return Db.Query("t_sys_system", "select sys_var_id, sys_var_name, sys_var_value from t_sys_system order by sys_var_id");
        }

        public ResponseDto<string> GetDBSystemValue(string sys_var_id, string defValue)
        {
            object value = Db.Scalar("select top 1 sys_var_value from t_sys_system where sys_var_id = @id", "@id", sys_var_id ?? "");
            return Ok(value == null ? defValue : value.ToString());
        }

        /// <summary>数据库连接串(ASCII 的 Base64)：本服务自己配置的连接串.</summary>
        public ResponseDto<string> GetDBConnection()
        {
            return Ok(Convert.ToBase64String(Encoding.ASCII.GetBytes(Db.ConnectionString)));
        }

        public DataTable GetBranchByOperId(string branch_clsno, string operId)
        {
            return Db.Query("t_bd_branch_info",
                "select branch_no, branch_name, branch_clsno from t_bd_branch_info where @cls = '' or branch_clsno like @cls + '%' order by branch_no",
                "@cls", branch_clsno ?? "");
        }

        /// <summary>支付方式：where 为调用方(008 FrmStorage)给出的条件与排序文本，按约定接在 where 之后.</summary>
        public DataTable GetPaymentInfo(string where)
        {
            string sql = "select pay_way, pay_flag, pay_name, rate, pay_memo from t_bd_payment_info";
            if (!string.IsNullOrWhiteSpace(where)) sql += " where " + where;
            return Db.Query("t_bd_payment_info", sql);
        }

        /// <summary>单据号：类型+机构+yyMMdd+4位流水(t_sys_sheetno_flow 按日重置，跳过收款流水中已用的号).</summary>
        public ResponseDto<string> GetSheetNo(string trans, string branchNo)
        {
            return Ok(NextSheetNo(trans ?? "", branchNo ?? ""));
        }

        internal static string NextSheetNo(string trans, string branchNo)
        {
            return Db.InTransaction(tx =>
            {
                string prefix = trans + branchNo + DateTime.Now.ToString("yyMMdd");
                object last = tx.Scalar("select convert(char(10), last_time, 121) from t_sys_sheetno_flow where sheet_id = @id and branch_no = @branch", "@id", trans, "@branch", branchNo);
                int seq = 1;
                if (last == null)
                    tx.Execute("insert into t_sys_sheetno_flow(sheet_id, branch_no, sheet_value, temp_value, last_time) values(@id, @branch, '1', '0', getdate())", "@id", trans, "@branch", branchNo);
                else
                {
                    if (last.ToString().Trim() == DateTime.Now.ToString("yyyy-MM-dd"))
                    {
                        object value = tx.Scalar("select sheet_value from t_sys_sheetno_flow where sheet_id = @id and branch_no = @branch", "@id", trans, "@branch", branchNo);
                        int current;
                        int.TryParse(value == null ? "" : value.ToString().Trim(), out current);
                        seq = current < 1 || current >= 9999 ? 1 : current + 1;
                    }
                }
                object used = tx.Scalar("select max(flow_no) from t_rm_payflow where flow_no like @p + '%'", "@p", prefix);
                if (used != null && used.ToString().Trim().Length > prefix.Length)
                {
                    int usedSeq;
                    if (int.TryParse(used.ToString().Trim().Substring(prefix.Length), out usedSeq) && usedSeq >= seq) seq = usedSeq + 1;
                }
                tx.Execute("update t_sys_sheetno_flow set sheet_value = @v, last_time = getdate() where sheet_id = @id and branch_no = @branch",
                    "@v", seq.ToString(), "@id", trans, "@branch", branchNo);
                return prefix + seq.ToString().PadLeft(4, '0');
            });
        }
        #endregion

        #region 会员
        public DataTable GetVipType()
        {
            return Db.Query("t_rm_vip_type", "select * from t_rm_vip_type order by type_id");
        }

        /// <summary>按类型(LIKE)、上传标志(ALL/1/0)、卡号范围、关键字查会员.</summary>
        public DataTable GetVipInfoByType(string typeId, string comFlag, string maxId, string minId, string keyWord)
        {
            string sql = "select " + VipColumns + " from t_rm_vip_info v left join t_rm_vip_type t on t.type_id = v.card_type where v.card_type like @type";
            if (!string.IsNullOrEmpty(comFlag) && !comFlag.Equals("ALL", StringComparison.OrdinalIgnoreCase))
                sql += " and isnull(v.com_flag, '0') = @comFlag";
            if (!string.IsNullOrEmpty(minId)) sql += " and v.card_id >= @minId";
            if (!string.IsNullOrEmpty(maxId)) sql += " and v.card_id <= @maxId";
            if (!string.IsNullOrEmpty(keyWord))
                sql += " and (v.card_id like @key or v.card_no like @key or v.vip_name like @key or v.vip_tel like @key or v.mobile like @key or v.social_id like @key)";
            sql += " order by v.card_id";
            return Db.Query("t_rm_vip_info", sql, "@type", string.IsNullOrEmpty(typeId) ? "%" : typeId, "@comFlag", comFlag ?? "",
                "@minId", minId ?? "", "@maxId", maxId ?? "", "@key", "%" + keyWord + "%");
        }

        /// <summary>按卡号(card_id，或卡面号 card_no)查可储值的正常会员卡.</summary>
        public DataTable GetVipInfoByCardNo(string cardNo)
        {
            return Db.Query("t_rm_vip_info",
                "select " + VipColumns + " from t_rm_vip_info v left join t_rm_vip_type t on t.type_id = v.card_type " +
                "where (rtrim(v.card_id) = @card or rtrim(v.card_no) = @card) and t.saving_flag = '1' and v.card_status = '0'",
                "@card", (cardNo ?? "").Trim());
        }

        public ResponseDto<bool> UpdateComFlag(string cardId)
        {
            return Ok(Db.Execute("update t_rm_vip_info set com_flag = '1' where card_id = @card", "@card", cardId ?? "") > 0);
        }

        public ResponseDto<string> GetOneVipComflag(string cardId)
        {
            DataTable dt = Db.Query("t_rm_vip_info", "select top 1 com_flag from t_rm_vip_info where card_id = @card", "@card", cardId ?? "");
            if (dt.Rows.Count == 0) return Ok("");
            object flag = dt.Rows[0]["com_flag"];
            return Ok(flag == DBNull.Value ? "0" : flag.ToString().Trim());
        }

        /// <summary>积分折扣：会员类型的折扣 acc_disc(库中会员类型只有一档折扣 t_rm_vip_type.discount).</summary>
        public DataTable GetVipTypeDiscountByCardNo(string cardType, string now_acc_num, string acc_num, string vipAccDctType)
        {
            return Db.Query("t_rm_vip_type", "select type_id, discount as acc_disc from t_rm_vip_type where type_id = @type", "@type", cardType ?? "");
        }
        #endregion

        #region 储值
        /// <summary>满赠档位(t_rm_vip_amt_set：low_amt ≤ 金额 ≤ high_amt)，无档位时返回 null.</summary>
        static DataRow AmtBand(decimal amount)
        {
            DataTable dt = Db.Query("t_rm_vip_amt_set", "select top 1 * from t_rm_vip_amt_set where low_amt <= @amt and high_amt >= @amt order by low_amt desc", "@amt", amount);
            return dt.Rows.Count == 0 ? null : dt.Rows[0];
        }

        static decimal BandValue(decimal amount, string column)
        {
            DataRow band = AmtBand(amount);
            return band == null || !band.Table.Columns.Contains(column) ? 0m : Dec(band[column]);
        }

        /// <summary>赠送金额(系统参数 vip_sav_favouramt 为 "0" 时不赠送).</summary>
        public ResponseDto<decimal> GetSendAmt(decimal storeMoney, string branchNo, string cardId, string cardType)
        {
            object flag = Db.Scalar("select top 1 sys_var_value from t_sys_system where sys_var_id = 'vip_sav_favouramt'");
            if (flag != null && flag.ToString().Trim() == "0") return Ok(0m);
            return Ok(BandValue(storeMoney, "favourable_amt"));
        }

        /// <summary>赠送积分.</summary>
        public ResponseDto<decimal> GetRechargeSentAcc(decimal rechargeAmt, decimal sendAmt, string branchNo)
        {
            return Ok(BandValue(rechargeAmt, "send_acc"));
        }

        /// <summary>赠送积分(按赠送方式：send_acc_type 为 "1" 时按充值金额+赠送金额的比例 send_acc 计，否则为固定积分 send_acc).</summary>
        public ResponseDto<decimal> GetRechargeSentAccType(decimal rechargeAmt, decimal sendAmt, string branchNo)
        {
            DataRow band = AmtBand(rechargeAmt);
            if (band == null || !band.Table.Columns.Contains("send_acc")) return Ok(0m);
            decimal acc = Dec(band["send_acc"]);
            bool byRate = band.Table.Columns.Contains("send_acc_type") && band["send_acc_type"].ToString().Trim() == "1";
            return Ok(byRate ? Math.Round((rechargeAmt + sendAmt) * acc, 2) : acc);
        }

        /// <summary>赠送期数(至少 1).</summary>
        public ResponseDto<decimal> GetRechargeSendCnt(decimal rechargeAmt, decimal sendAmt, string branchNo)
        {
            decimal cnt = BandValue(rechargeAmt, "send_cnt");
            return Ok(cnt < 1 ? 1m : cnt);
        }

        /// <summary>
        /// 储值充值：一个事务内更新会员余额(residual_amt 以 009 Gfunc.EncryptMoney 的形式存放)、储值累计与赠送积分，
        /// 写储值记录 t_rm_vip_savelist 与收款流水 t_rm_payflow. 结果为流水号.
        /// </summary>
        public ResponseDto<string> SaveMoneyNew(t_rm_vip_info vipInfo, decimal saveMoney, decimal realAmt, string payType, decimal sendAcc,
            decimal sendCnt, decimal sendAmt, string branchNo, string operId)
        {
            if (vipInfo == null || string.IsNullOrEmpty(vipInfo.card_id)) return Fail<string>("充值会员卡为空");
            branchNo = branchNo ?? "";
            object stored = Db.Scalar("select residual_amt from t_rm_vip_info where card_id = @card", "@card", vipInfo.card_id);
            if (stored == null && Db.Scalar("select count(1) from t_rm_vip_info where card_id = @card", "@card", vipInfo.card_id).ToString() == "0")
                return Fail<string>("读取充值卡余额失败！");
            decimal balance = Gfunc.DecryptMoney(stored == null ? "" : stored.ToString()) + saveMoney;
            string flowNo = NextSheetNo("PT", branchNo);
            DateTime now = DateTime.Now;
            return Db.InTransaction(tx =>
            {
                int n = tx.Execute("update t_rm_vip_info set save_amt = isnull(save_amt,0) + @save, residual_amt = @residual, acc_num = isnull(acc_num,0) + @acc where card_id = @card",
                    "@save", saveMoney, "@residual", Gfunc.EncryptMoney(balance.ToString()), "@acc", sendAcc, "@card", vipInfo.card_id);
                if (n == 0) throw new Exception("更新会员余额失败");
                tx.Execute(@"insert into t_rm_vip_savelist(card_id, card_no, card_type, branch_no, flow_no, db_flag, consum_amt, remain_amt, oper_des, oper_type, oper_id, ope_date, real_amt, fav_amt, memo)
                    values(@card_id, @card_no, @card_type, @branch_no, @flow_no, @db_flag, @consum_amt, @remain_amt, @oper_des, @oper_type, @oper_id, @oper_date, @real_amt, @fav_amt, @memo)",
                    "@card_id", vipInfo.card_id, "@card_no", vipInfo.card_no, "@card_type", vipInfo.card_type, "@branch_no", branchNo, "@flow_no", flowNo,
                    "@db_flag", "1", "@consum_amt", saveMoney, "@remain_amt", balance, "@oper_des", "储值卡充值", "@oper_type", "4", "@oper_id", operId ?? "",
                    "@oper_date", now, "@real_amt", realAmt, "@fav_amt", sendAmt, "@memo", vipInfo.memo ?? "");
                tx.Execute(@"insert into t_rm_payflow(flow_id, flow_no, sale_amount, branch_no, pay_way, sell_way, card_no, coin_no, coin_rate, pay_amount, oper_id, oper_date, memo, voucher_no, shift_no)
                    values(@flow_id, @flow_no, @sale_amount, @branch_no, @pay_way, @sell_way, @card_no, @coin_no, @coin_rate, @pay_amount, @oper_id, @oper_date, @memo, @voucher_no, @shift_no)",
                    "@flow_id", 1, "@flow_no", flowNo, "@sale_amount", saveMoney, "@branch_no", branchNo, "@pay_way", string.IsNullOrEmpty(payType) ? "RMB" : payType,
                    "@sell_way", "A", "@card_no", vipInfo.card_id, "@coin_no", "RMB", "@coin_rate", 1m, "@pay_amount", realAmt, "@oper_id", operId ?? "",
                    "@oper_date", now, "@memo", "储值卡充值", "@voucher_no", "", "@shift_no", "");
                return new ResponseDto<string> { Result = flowNo, message = "充值成功" };
            });
        }
        #endregion

        #region 008 自己的调用
        /// <summary>上传会员资料：有则更新资料，无则新增. 结果为影响的行数.</summary>
        public ResponseDto<int> SendVipInfo(JObject body)
        {
            if (body == null) return Fail<int>("会员资料为空");
            Func<string, object> val = name => { var token = body[name]; return token == null || token.Type == JTokenType.Null ? (object)DBNull.Value : token.ToString(); };
            object cardId = val("card_id");
            if (cardId == DBNull.Value || cardId.ToString() == "") return Fail<int>("会员卡号为空");
            int n = Db.Execute(@"update t_rm_vip_info set card_no = isnull(@card_no, card_no), card_type = isnull(@card_type, card_type), vip_name = isnull(@vip_name, vip_name),
                    vip_sex = isnull(@vip_sex, vip_sex), vip_tel = isnull(@vip_tel, vip_tel), mobile = isnull(@mobile, mobile), vip_add = isnull(@vip_add, vip_add),
                    social_id = isnull(@social_id, social_id), memo = isnull(@memo, memo), modify_date = getdate() where card_id = @card_id",
                "@card_no", val("card_no"), "@card_type", val("card_type"), "@vip_name", val("vip_name"), "@vip_sex", val("vip_sex"), "@vip_tel", val("vip_tel"),
                "@mobile", val("mobile"), "@vip_add", val("vip_add"), "@social_id", val("social_id"), "@memo", val("memo"), "@card_id", cardId);
            if (n == 0)
                n = Db.Execute(@"insert into t_rm_vip_info(card_id, card_no, card_type, vip_name, vip_sex, vip_tel, mobile, vip_add, social_id, memo, card_status, com_flag, oper_date, modify_date)
                    values(@card_id, @card_no, @card_type, @vip_name, @vip_sex, @vip_tel, @mobile, @vip_add, @social_id, @memo, '0', '0', getdate(), getdate())",
                    "@card_id", cardId, "@card_no", val("card_no"), "@card_type", val("card_type"), "@vip_name", val("vip_name"), "@vip_sex", val("vip_sex"),
                    "@vip_tel", val("vip_tel"), "@mobile", val("mobile"), "@vip_add", val("vip_add"), "@social_id", val("social_id"), "@memo", val("memo"));
            return Ok(n);
        }

        /// <summary>单卡查询(含会员类型)：vipFlag 2 = 正常卡；cardNo 为 True 时按卡面号，否则按卡号.</summary>
        public DataTable GetSingleAllVipCardOther(string cardId, string isManageByArea, int vipFlag, string vipAccDctType, string branch_no, bool cardNo, bool isTool)
        {
            string sql = "select " + VipColumns + ", null as sale_way, null as price_type, 0 as change_amt, '0' as item_flag from t_rm_vip_info v left join t_rm_vip_type t on t.type_id = v.card_type where "
                + (cardNo ? "rtrim(v.card_no) = @card" : "rtrim(v.card_id) = @card");
            if (vipFlag == 2) sql += " and v.card_status = '0'";
            if (string.Equals(isManageByArea, "True", StringComparison.OrdinalIgnoreCase) && !string.IsNullOrEmpty(branch_no))
                sql += " and v.branch_no = @branch";
            return Db.Query("t_rm_vip_info", sql, "@card", (cardId ?? "").Trim(), "@branch", branch_no ?? "");
        }

        /// <summary>积分与储值账户.</summary>
        public ResponseDto<VipAccSavResultDto> GetScoreSavInfoByCardNo(string cardNo)
        {
            DataTable dt = Db.Query("t_rm_vip_info", "select acc_num, dec_num, consum_count, consum_amt, save_amt, residual_amt from t_rm_vip_info where card_id = @card", "@card", cardNo ?? "");
            if (dt.Rows.Count == 0) return Fail<VipAccSavResultDto>("会员卡不存在");
            DataRow row = dt.Rows[0];
            decimal acc = Dec(row["acc_num"]), dec = Dec(row["dec_num"]);
            string balance = Gfunc.DecryptMoney(row["residual_amt"] == DBNull.Value ? "" : row["residual_amt"].ToString()).ToString();
            var result = new VipAccSavResultDto
            {
                accruedScore = acc.ToString(),
                haveUsedScore = dec.ToString(),
                surplusScore = (acc - dec).ToString(),
                consumeQuantity = Dec(row["consum_count"]).ToString("0"),
                rechargeAmount = Dec(row["save_amt"]).ToString(),
                rechargeBalance = balance,
            };
            SetIfExists(result, "consumeAmount", Dec(row["consum_amt"]).ToString());
            SetIfExists(result, "balance", balance);
            return Ok(result);
        }

        static void SetIfExists(object target, string property, string value)
        {
            var p = target.GetType().GetProperty(property);
            if (p != null && p.PropertyType == typeof(string)) p.SetValue(target, value, null);
        }

        /// <summary>
        /// 缴费充值(小牛版)：mod.remainAmt 为充值后的余额(VipEnc "3" 的结果)；checkdata 为调用方由 posQcloud.dll 生成的校验数据，为空则拒绝.
        /// </summary>
        public ResponseDto<bool> SavCardAddAmtByParam(JObject body)
        {
            if (body == null || body["mod"] == null || body["mod"].Type != JTokenType.Object) return Fail<bool>("充值数据为空");
            if (body["checkdata"] == null || string.IsNullOrEmpty(body["checkdata"].ToString())) return Fail<bool>("校验数据为空，拒绝充值");
            JObject mod = (JObject)body["mod"];
            Func<string, string> s = name => mod[name] == null || mod[name].Type == JTokenType.Null ? "" : mod[name].ToString();
            Func<string, decimal> d = name => { decimal v; decimal.TryParse(s(name), out v); return v; };
            string cardId = s("cardId");
            string flowNo = s("flowNO");
            DateTime now = DateTime.Now;
            return Db.InTransaction(tx =>
            {
                int n = tx.Execute("update t_rm_vip_info set save_amt = isnull(save_amt,0) + @save, residual_amt = @residual, acc_num = isnull(acc_num,0) + @acc where card_id = @card",
                    "@save", d("addAmt"), "@residual", s("remainAmt"), "@acc", d("addAcc"), "@card", cardId);
                if (n == 0) return Fail<bool>("会员卡不存在");
                tx.Execute(@"insert into t_rm_vip_savelist(card_id, card_no, card_type, branch_no, flow_no, db_flag, consum_amt, remain_amt, oper_des, oper_type, oper_id, ope_date, real_amt, fav_amt, memo)
                    select card_id, card_no, card_type, @branch_no, @flow_no, '1', @consum_amt, @remain_amt, @oper_des, '4', @oper_id, @oper_date, @real_amt, @fav_amt, @memo from t_rm_vip_info where card_id = @card_id",
                    "@branch_no", s("branchNo"), "@flow_no", flowNo, "@consum_amt", d("addAmt"), "@remain_amt", Gfunc.DecryptMoney(s("remainAmt")),
                    "@oper_des", "储值卡充值", "@oper_id", s("cashierNO"), "@oper_date", now, "@real_amt", d("payAmt"), "@fav_amt", d("sendAmt"), "@memo", s("strMemoNew"), "@card_id", cardId);
                tx.Execute(@"insert into t_rm_payflow(flow_id, flow_no, sale_amount, branch_no, pay_way, sell_way, card_no, coin_no, coin_rate, pay_amount, oper_id, oper_date, memo, voucher_no, shift_no)
                    values(1, @flow_no, @sale_amount, @branch_no, @pay_way, 'A', @card_no, 'RMB', 1, @pay_amount, @oper_id, @oper_date, @memo, '', @shift_no)",
                    "@flow_no", flowNo, "@sale_amount", d("addAmt"), "@branch_no", s("branchNo"), "@pay_way", s("payType") == "" ? "RMB" : s("payType"),
                    "@card_no", cardId, "@pay_amount", d("payAmt"), "@oper_id", s("cashierNO"), "@oper_date", now, "@memo", "储值卡充值", "@shift_no", s("shiftNumber"));
                return Ok(true);
            });
        }

        /// <summary>
        /// 现单加解密：opType "3" 金额加密、"4" 金额解密(与会员表 residual_amt 的存放形式相同，009 Gfunc.EncryptMoney/DecryptMoney)；
        /// "1"/"2" 手机号(库中以明文存放，原样返回).
        /// </summary>
        public ResponseDto<string[]> VipEnc(string opType, string source)
        {
            source = source ?? "";
            switch (opType)
            {
                case "3": return Ok(new[] { Gfunc.EncryptMoney(source) });
                case "4": return Ok(new[] { Gfunc.DecryptMoney(source).ToString() });
                case "1":
                case "2": return Ok(new[] { source });
                default: return Fail<string[]>("不支持的操作类型：" + opType);
            }
        }
        #endregion
    }

    /// <summary>"PubFunc" controller: the connection test the colour-and-size edition (EVesionType.eShopFS5) calls.</summary>
    public class PubFuncController
    {
        public bool TestConnection()
        {
            return new PosController().TestConnection();
        }
    }
}
