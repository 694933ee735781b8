/*
 * Turns member-card data fetched from the server into t_rm_vip_info models, and passes card
 * top-ups and reward queries on to back-end services. Reads go through RetailGlobal.ServerBll or a
 * lazily created IVipOperation chosen by Config.isXnProduct(). GetListByTableView maps a table row
 * by row; for the XN product, GetVipInfoByCardNo_XN maps only the first row and may take balances
 * from WebApiBLL instead. Two events report progress: ShowVipInfoCountHandle receives the whole
 * table before mapping, and ListByTableViewHandle fires once per row. Top-up methods build a
 * request object and return the service's success flag, error text and flow number.
 */
using System;
using System.Collections.Generic;
using fendeVel.Infrastructure;
using fendeVel.EVipManager.MOD;
using System.Data;
using JalviNo.eShop.PosModel.Rtm;
using JalviNo.eShop.PosModel;
using fendeVel.EVipManager.DAL;
using t_rm_vip_info = fendeVel.EVipManager.MOD.t_rm_vip_info;

namespace fendeVel.EVipManager.BLL
{
    /// <summary>
    /// Instances hold only the cached operator and the event subscribers, so two instances may each
    /// create their own IVipOperation. Both events are raised synchronously on the calling thread,
    /// between server calls and row conversion.
    /// </summary>
    public class VipInfoBLL
    {
        /// <summary>
        /// Stays null until the vipOperator property is first read; every use in this class goes
        /// through that property, never through this field directly.
        /// </summary>
        private IVipOperation _vipOperator;

        /// <summary>
        /// IVipOperation，首次使用时初始化（构造时不访问后台：插件扫描只读 PluginName）
        /// </summary>
        private IVipOperation vipOperator
        {
            get
            {
                // The implementation is chosen once per instance, on first use.
                if (_vipOperator == null)
                {
                    // XNVipOperation serves the XN product and VipOperation serves all others.
                    // Both are used here through IVipOperation for card lookup, money and mobile
                    // decryption, discount lookup and comflag updates.
                    if (Config.isXnProduct()) this._vipOperator = new XNVipOperation();
                    else _vipOperator = new VipOperation();
                }
                return _vipOperator;
            }
        }

        /// <summary>
        /// 获取信息提示
        /// </summary>
        public delegate void ShowVipInfoCount(DataTable dt);
        /// <summary>
        /// 获取信息提示事件
        /// </summary>
        public event ShowVipInfoCount ShowVipInfoCountHandle;

        /// <summary>
        /// 将本区会员信息下载到本地
        /// </summary>
        /// <param name="typeID"></param>
        /// <param name="comFlag"></param>
        /// <returns></returns>
        public List<t_rm_vip_info> GetVipInfoByType(string typeID, string comFlag)
        {
            // The three trailing empty strings make this overload the five-argument one with
            // maxId, minId and keyWord left blank. This call and the row count below run outside
            // the try, so a server exception or a null table reaches the caller instead of being
            // logged.
            DataTable dt = RetailGlobal.ServerBll.GetVipInfoByType(typeID, comFlag, "", "", "");
            LogHelper.GetLogger("Vip").Debug(string.Format("dt.Rows.Count={0}", dt.Rows.Count));
            List<t_rm_vip_info> list = new List<t_rm_vip_info>();
            try
            {
                // The subscriber receives the raw table before any row is converted, so it can
                // show a count up front. An exception thrown by the subscriber is caught below,
                // and the method then returns the still-empty list.
                if (ShowVipInfoCountHandle != null)
                {
                    ShowVipInfoCountHandle(dt);
                }
                // GetListByTableView logs a row conversion error and returns an empty list,
                // never a partial one.
                list = GetListByTableView(dt);
            }
            catch (Exception ex)
            {
                // GetListByTableView handles its own errors, so what lands here comes from the
                // ShowVipInfoCountHandle subscriber; nothing has been added to list at that point.
                LogHelper.GetLogger("Vip").Error(ex);
            }

            // Returns an empty list when the table has no rows, when conversion fails, or when the
            // subscriber throws.
            return list;
        }
        /// <summary>
        /// 将区域会员信息下载到本地
        /// </summary>
        /// <param name="typeID"></param>
        /// <param name="comflag"></param>
        /// <param name="maxId"></param>
        /// <param name="minId"></param>
        /// <param name="keyWord"></param>
        /// <returns></returns>
        public List<t_rm_vip_info> GetVipInfoByType(string typeID, string comFlag, string maxId, string minId, string keyWord)
        {
            // Unlike the two-argument overload this one does not log the row count. Its server
            // call also sits outside the try, so server errors propagate to the caller.
            DataTable dt = RetailGlobal.ServerBll.GetVipInfoByType(typeID, comFlag, maxId, minId, keyWord);
            List<t_rm_vip_info> list = new List<t_rm_vip_info>();
            try
            {
                if (ShowVipInfoCountHandle != null)
                {
                    ShowVipInfoCountHandle(dt);
                }
                // The mapped list is returned straight from here. The empty list below is only
                // reached when the ShowVipInfoCountHandle subscriber throws.
                return GetListByTableView(dt);
            }
            catch (Exception ex)
            {
                LogHelper.GetLogger("Vip").Error(ex);
            }
            return list;
        }

        /// <summary>
        /// count is the total number of rows and idx is the one-based position of the row about to
        /// be converted.
        /// </summary>
        public delegate void DelegateListByTableView(int count, int idx);
        public event DelegateListByTableView ListByTableViewHandle;
        /// <summary>
        /// 根据DataTable对象转为List中对象
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        private List<t_rm_vip_info> GetListByTableView(DataTable dt, bool writeLog = false)
        {
            List<fendeVel.EVipManager.MOD.t_rm_vip_info> list = new List<fendeVel.EVipManager.MOD.t_rm_vip_info>();
            try
            {
                // A null table throws here. The outer catch turns that into an empty list, the
                // same as a table with zero rows.
                int rowscount = dt.Rows.Count;
                if (rowscount > 0)
                {
                    LogHelper.GetLogger("Vip").DebugFormat("rowsCount:{0}", rowscount);
                    for (int index = 0; index < rowscount; index++)
                    {
                        // Logs the number of rows still to go, counting down: for 3 rows it writes
                        // 3, 2, 1.
                        LogHelper.GetLogger("Vip").DebugFormat("rowsCount:{0} => {1} ", rowscount, rowscount - index);
                        if (ListByTableViewHandle != null)
                        {
                            // Raised before the row is converted. For 3 rows the calls are (3,1),
                            // (3,2), (3,3), so the last call does not yet mean all rows are
                            // finished.
                            ListByTableViewHandle(rowscount, index + 1);
                        }                        
                        #region 

                        fendeVel.EVipManager.MOD.t_rm_vip_info TRMVipInfo = new fendeVel.EVipManager.MOD.t_rm_vip_info();
                        // Every column follows the same rule: copied only when the cell is
                        // non-null and its text is non-empty. DBNull.ToString() gives "", so
                        // database nulls leave the property at its default. Each named column must
                        // exist in the table, because the DataRow indexer throws ArgumentException
                        // for an unknown name.
                        if (dt.Rows[index]["card_id"] != null && dt.Rows[index]["card_id"].ToString() != "")
                        {
                            TRMVipInfo.card_id = dt.Rows[index]["card_id"].ToString();
                        }
                        if (dt.Rows[index]["card_no"] != null && dt.Rows[index]["card_no"].ToString() != "")
                        {
                            TRMVipInfo.card_no = dt.Rows[index]["card_no"].ToString();
                        }
                        if (dt.Rows[index]["card_type"] != null && dt.Rows[index]["card_type"].ToString() != "")
                        {
                            TRMVipInfo.card_type = dt.Rows[index]["card_type"].ToString();
                        }
                        if (dt.Rows[index]["vip_name"] != null && dt.Rows[index]["vip_name"].ToString() != "")
                        {
                            TRMVipInfo.vip_name = dt.Rows[index]["vip_name"].ToString();
                        }
                        if (dt.Rows[index]["vip_sex"] != null && dt.Rows[index]["vip_sex"].ToString() != "")
                        {
                            TRMVipInfo.vip_sex = dt.Rows[index]["vip_sex"].ToString();
                        }
                        if (dt.Rows[index]["vip_add"] != null && dt.Rows[index]["vip_add"].ToString() != "")
                        {
                            TRMVipInfo.vip_add = dt.Rows[index]["vip_add"].ToString();
                        }
                        if (dt.Rows[index]["vip_zip"] != null && dt.Rows[index]["vip_zip"].ToString() != "")
                        {
                            TRMVipInfo.vip_zip = dt.Rows[index]["vip_zip"].ToString();
                        }
                        if (dt.Rows[index]["vip_tel"] != null && dt.Rows[index]["vip_tel"].ToString() != "")
                        {
                            TRMVipInfo.vip_tel = dt.Rows[index]["vip_tel"].ToString();
                        }
                        if (dt.Rows[index]["vip_email"] != null && dt.Rows[index]["vip_email"].ToString() != "")
                        {
                            TRMVipInfo.vip_email = dt.Rows[index]["vip_email"].ToString();
                        }
                        if (dt.Rows[index]["vip_tax"] != null && dt.Rows[index]["vip_tax"].ToString() != "")
                        {
                            // decimal.Parse uses the current culture. Text such as "abc", or a
                            // decimal separator that culture does not expect, throws
                            // FormatException, which is handled by the outer catch.
                            TRMVipInfo.vip_tax = decimal.Parse(dt.Rows[index]["vip_tax"].ToString());
                        }
                        if (dt.Rows[index]["card_status"] != null && dt.Rows[index]["card_status"].ToString() != "")
                        {
                            TRMVipInfo.card_status = dt.Rows[index]["card_status"].ToString();
                        }
                        if (dt.Rows[index]["oper_id"] != null && dt.Rows[index]["oper_id"].ToString() != "")
                        {
                            TRMVipInfo.oper_id = dt.Rows[index]["oper_id"].ToString();
                        }
                        if (dt.Rows[index]["oper_date"] != null && dt.Rows[index]["oper_date"].ToString() != "")
                        {
                            // For the XN product without vip isolation, oper_date is forced to
                            // null whatever the server sent. Any other setup parses it with
                            // DateTime.Parse in the current culture.
                            if (Config.isXnProduct() && !Config.isXNVipIsolate())
                            {
                                TRMVipInfo.oper_date = null;
                            }
                            else
                            {
                                TRMVipInfo.oper_date = DateTime.Parse(dt.Rows[index]["oper_date"].ToString());
                            }

                        }
                        if (dt.Rows[index]["vip_start_date"] != null && dt.Rows[index]["vip_start_date"].ToString() != "")
                        {
                            // vip_start_date, vip_end_date, birthday, modify_date and the other
                            // dates below are all parsed with DateTime.Parse. Text it cannot read
                            // throws and ends conversion for the whole table.
                            TRMVipInfo.vip_start_date = DateTime.Parse(dt.Rows[index]["vip_start_date"].ToString());
                        }
                        if (dt.Rows[index]["vip_end_date"] != null && dt.Rows[index]["vip_end_date"].ToString() != "")
                        {
                            TRMVipInfo.vip_end_date = DateTime.Parse(dt.Rows[index]["vip_end_date"].ToString());
                        }
                        if (dt.Rows[index]["use_num"] != null && dt.Rows[index]["use_num"].ToString() != "")
                        {
                            // int.Parse accepts only integer text, so a value like "3.0" for
                            // use_num throws rather than truncating.
                            TRMVipInfo.use_num = int.Parse(dt.Rows[index]["use_num"].ToString());
                        }
                        if (dt.Rows[index]["birthday"] != null && dt.Rows[index]["birthday"].ToString() != "")
                        {
                            TRMVipInfo.birthday = DateTime.Parse(dt.Rows[index]["birthday"].ToString());
                        }
                        if (dt.Rows[index]["social_id"] != null && dt.Rows[index]["social_id"].ToString() != "")
                        {
                            TRMVipInfo.social_id = dt.Rows[index]["social_id"].ToString();
                        }
                        if (dt.Rows[index]["save_amt"] != null && dt.Rows[index]["save_amt"].ToString() != "")
                        {
                            TRMVipInfo.save_amt = decimal.Parse(dt.Rows[index]["save_amt"].ToString());
                        }
                        if (dt.Rows[index]["residual_amt"] != null && dt.Rows[index]["residual_amt"].ToString() != "")
                        {
                            // This inner try keeps a decryption failure local. residual_amt is
                            // left unset for this row and the row is still added, unlike a failed
                            // numeric or date parse.
                            try
                            {
                                // The second argument is true only when the table holds exactly
                                // one row, so a single-card lookup and a bulk download call
                                // DecryptMoney differently. The decrypted value is turned into
                                // text before it is stored.
                                string str_residual_amt = vipOperator.DecryptMoney(dt.Rows[index]["residual_amt"].ToString(), rowscount == 1).ToString();
                                // A decrypted result of "-1" is stored as an empty string; any
                                // other result, e.g. "120.5", is stored as is.
                                TRMVipInfo.residual_amt = ((str_residual_amt == "-1") ? "" : str_residual_amt);
                            }
                            catch (Exception ex)
                            {
                                LogHelper.GetLogger("Vip").Error(ex);
                            }
                            finally
                            {
                                // Runs whether decryption succeeded or not, so each row with a
                                // balance leaves one residual_amt debug line.
                                LogHelper.GetLogger("Vip").DebugFormat("rowsCount:{0} => {1} residual_amt", rowscount, rowscount - index);
                            }

                        }
                        if (dt.Rows[index]["consum_amt"] != null && dt.Rows[index]["consum_amt"].ToString() != "")
                        {
                            TRMVipInfo.consum_amt = decimal.Parse(dt.Rows[index]["consum_amt"].ToString());
                        }
                        if (dt.Rows[index]["consum_count"] != null && dt.Rows[index]["consum_count"].ToString() != "")
                        {
                            TRMVipInfo.consum_count = int.Parse(dt.Rows[index]["consum_count"].ToString());
                        }
                        if (dt.Rows[index]["company"] != null && dt.Rows[index]["company"].ToString() != "")
                        {
                            TRMVipInfo.company = dt.Rows[index]["company"].ToString();
                        }
                        if (dt.Rows[index]["duty"] != null && dt.Rows[index]["duty"].ToString() != "")
                        {
                            TRMVipInfo.duty = dt.Rows[index]["duty"].ToString();
                        }
                        if (dt.Rows[index]["degree"] != null && dt.Rows[index]["degree"].ToString() != "")
                        {
                            TRMVipInfo.degree = dt.Rows[index]["degree"].ToString();
                        }
                        if (dt.Rows[index]["mobile"] != null && dt.Rows[index]["mobile"].ToString() != "")
                        {
                            try
                            {
                                // Decrypted with false as the second argument regardless of row
                                // count. On failure mobile stays unset and the row continues like
                                // the balance case.
                                TRMVipInfo.mobile = vipOperator.DecryptMobile(dt.Rows[index]["mobile"].ToString(), false);
                            }
                            catch (Exception ex)
                            {
                                LogHelper.GetLogger("Vip").Error(ex);
                            }
                            finally
                            {
                                // Written in every case, paired with the balance log above, to
                                // trace per-row progress through the decryption steps.
                                LogHelper.GetLogger("Vip").DebugFormat("rowsCount:{0} => {1} mobile", rowscount, rowscount - index);
                            }
                        }
                        if (dt.Rows[index]["homeplace"] != null && dt.Rows[index]["homeplace"].ToString() != "")
                        {
                            TRMVipInfo.homeplace = dt.Rows[index]["homeplace"].ToString();
                        }
                        if (dt.Rows[index]["reg_place"] != null && dt.Rows[index]["reg_place"].ToString() != "")
                        {
                            TRMVipInfo.reg_place = dt.Rows[index]["reg_place"].ToString();
                        }
                        if (dt.Rows[index]["live_place"] != null && dt.Rows[index]["live_place"].ToString() != "")
                        {
                            TRMVipInfo.live_place = dt.Rows[index]["live_place"].ToString();
                        }
                        if (dt.Rows[index]["marriage"] != null && dt.Rows[index]["marriage"].ToString() != "")
                        {
                            TRMVipInfo.marriage = dt.Rows[index]["marriage"].ToString();
                        }
                        if (dt.Rows[index]["salary_level"] != null && dt.Rows[index]["salary_level"].ToString() != "")
                        {
                            TRMVipInfo.salary_level = dt.Rows[index]["salary_level"].ToString();
                        }
                        if (dt.Rows[index]["nation"] != null && dt.Rows[index]["nation"].ToString() != "")
                        {
                            TRMVipInfo.nation = dt.Rows[index]["nation"].ToString();
                        }
                        if (dt.Rows[index]["height"] != null && dt.Rows[index]["height"].ToString() != "")
                        {
                            TRMVipInfo.height = decimal.Parse(dt.Rows[index]["height"].ToString());
                        }
                        if (dt.Rows[index]["weight"] != null && dt.Rows[index]["weight"].ToString() != "")
                        {
                            TRMVipInfo.weight = decimal.Parse(dt.Rows[index]["weight"].ToString());
                        }
                        if (dt.Rows[index]["blood_type"] != null && dt.Rows[index]["blood_type"].ToString() != "")
                        {
                            TRMVipInfo.blood_type = dt.Rows[index]["blood_type"].ToString();
                        }
                        if (dt.Rows[index]["favor"] != null && dt.Rows[index]["favor"].ToString() != "")
                        {
                            TRMVipInfo.favor = dt.Rows[index]["favor"].ToString();
                        }
                        if (dt.Rows[index]["now_acc_num"] != null && dt.Rows[index]["now_acc_num"].ToString() != "")
                        {
                            // now_acc_num, acc_num and dec_num are parsed as decimals here.
                            // GetVipInfoByCardNo_XN later uses acc_num minus dec_num as the
                            // available points.
                            TRMVipInfo.now_acc_num = decimal.Parse(dt.Rows[index]["now_acc_num"].ToString());
                        }
                        if (dt.Rows[index]["acc_num"] != null && dt.Rows[index]["acc_num"].ToString() != "")
                        {
                            TRMVipInfo.acc_num = decimal.Parse(dt.Rows[index]["acc_num"].ToString());
                        }
                        if (dt.Rows[index]["dec_num"] != null && dt.Rows[index]["dec_num"].ToString() != "")
                        {
                            TRMVipInfo.dec_num = decimal.Parse(dt.Rows[index]["dec_num"].ToString());
                        }
                        if (dt.Rows[index]["pass"] != null && dt.Rows[index]["pass"].ToString() != "")
                        {
                            // pass is copied as stored text, without the decryption applied to
                            // residual_amt and mobile.
                            TRMVipInfo.pass = dt.Rows[index]["pass"].ToString();
                        }
                        if (dt.Rows[index]["modify_date"] != null && dt.Rows[index]["modify_date"].ToString() != "")
                        {
                            TRMVipInfo.modify_date = DateTime.Parse(dt.Rows[index]["modify_date"].ToString());
                        }
                        if (dt.Rows[index]["com_flag"] != null && dt.Rows[index]["com_flag"].ToString() != "")
                        {
                            TRMVipInfo.com_flag = dt.Rows[index]["com_flag"].ToString();
                        }
                        if (dt.Rows[index]["photo"] != null && dt.Rows[index]["photo"].ToString() != "")
                        {
                            TRMVipInfo.photo = dt.Rows[index]["photo"].ToString();
                        }
                        if (dt.Rows[index]["memo"] != null && dt.Rows[index]["memo"].ToString() != "")
                        {
                            TRMVipInfo.memo = dt.Rows[index]["memo"].ToString();
                        }
                        if (dt.Rows[index]["father_card"] != null && dt.Rows[index]["father_card"].ToString() != "")
                        {
                            TRMVipInfo.father_card = dt.Rows[index]["father_card"].ToString();
                        }
                        if (dt.Rows[index]["item_amt"] != null && dt.Rows[index]["item_amt"].ToString() != "")
                        {
                            TRMVipInfo.item_amt = decimal.Parse(dt.Rows[index]["item_amt"].ToString());
                        }
                        if (dt.Rows[index]["branch_no"] != null && dt.Rows[index]["branch_no"].ToString() != "")
                        {
                            TRMVipInfo.branch_no = dt.Rows[index]["branch_no"].ToString();
                        }
                        if (dt.Rows[index]["sav_start_date"] != null && dt.Rows[index]["sav_start_date"].ToString() != "")
                        {
                            TRMVipInfo.sav_start_date = DateTime.Parse(dt.Rows[index]["sav_start_date"].ToString());
                        }
                        if (dt.Rows[index]["sav_end_date"] != null && dt.Rows[index]["sav_end_date"].ToString() != "")
                        {
                            TRMVipInfo.sav_end_date = DateTime.Parse(dt.Rows[index]["sav_end_date"].ToString());
                        }
                        if (dt.Rows[index]["source_card_id"] != null && dt.Rows[index]["source_card_id"].ToString() != "")
                        {
                            TRMVipInfo.source_card_id = dt.Rows[index]["source_card_id"].ToString();
                        }
                        if (dt.Rows[index]["vip_add1"] != null && dt.Rows[index]["vip_add1"].ToString() != "")
                        {
                            TRMVipInfo.vip_add1 = dt.Rows[index]["vip_add1"].ToString();
                        }
                        if (dt.Rows[index]["vip_add2"] != null && dt.Rows[index]["vip_add2"].ToString() != "")
                        {
                            TRMVipInfo.vip_add2 = dt.Rows[index]["vip_add2"].ToString();
                        }
                        if (dt.Rows[index]["annex_property1"] != null && dt.Rows[index]["annex_property1"].ToString() != "")
                        {
                            TRMVipInfo.annex_property1 = dt.Rows[index]["annex_property1"].ToString();
                        }
                        if (dt.Rows[index]["annex_property2"] != null && dt.Rows[index]["annex_property2"].ToString() != "")
                        {
                            TRMVipInfo.annex_property2 = dt.Rows[index]["annex_property2"].ToString();
                        }
                        if (dt.Rows[index]["annex_property3"] != null && dt.Rows[index]["annex_property3"].ToString() != "")
                        {
                            TRMVipInfo.annex_property3 = dt.Rows[index]["annex_property3"].ToString();
                        }
                        if (dt.Rows[index]["annex_property4"] != null && dt.Rows[index]["annex_property4"].ToString() != "")
                        {
                            TRMVipInfo.annex_property4 = dt.Rows[index]["annex_property4"].ToString();
                        }
                        if (dt.Rows[index]["annex_property5"] != null && dt.Rows[index]["annex_property5"].ToString() != "")
                        {
                            TRMVipInfo.annex_property5 = dt.Rows[index]["annex_property5"].ToString();
                        }
                        if (dt.Rows[index]["annex_property6"] != null && dt.Rows[index]["annex_property6"].ToString() != "")
                        {
                            TRMVipInfo.annex_property6 = dt.Rows[index]["annex_property6"].ToString();
                        }
                        if (dt.Rows[index]["annex_property7"] != null && dt.Rows[index]["annex_property7"].ToString() != "")
                        {
                            TRMVipInfo.annex_property7 = dt.Rows[index]["annex_property7"].ToString();
                        }
                        if (dt.Rows[index]["annex_property8"] != null && dt.Rows[index]["annex_property8"].ToString() != "")
                        {
                            TRMVipInfo.annex_property8 = dt.Rows[index]["annex_property8"].ToString();
                        }
                        if (dt.Rows[index]["annex_property9"] != null && dt.Rows[index]["annex_property9"].ToString() != "")
                        {
                            TRMVipInfo.annex_property9 = dt.Rows[index]["annex_property9"].ToString();
                        }
                        if (dt.Rows[index]["annex_property10"] != null && dt.Rows[index]["annex_property10"].ToString() != "")
                        {
                            TRMVipInfo.annex_property10 = dt.Rows[index]["annex_property10"].ToString();
                        }
                        if (dt.Rows[index]["picture_type"] != null && dt.Rows[index]["picture_type"].ToString() != "")
                        {
                            TRMVipInfo.picture_type = dt.Rows[index]["picture_type"].ToString();
                        }
                        if (dt.Rows[index]["vip_spec_date1"] != null && dt.Rows[index]["vip_spec_date1"].ToString() != "")
                        {
                            TRMVipInfo.vip_spec_date1 = DateTime.Parse(dt.Rows[index]["vip_spec_date1"].ToString());
                        }
                        if (dt.Rows[index]["vip_spec_date2"] != null && dt.Rows[index]["vip_spec_date2"].ToString() != "")
                        {
                            TRMVipInfo.vip_spec_date2 = DateTime.Parse(dt.Rows[index]["vip_spec_date2"].ToString());
                        }
                        if (dt.Rows[index]["vip_spec_date3"] != null && dt.Rows[index]["vip_spec_date3"].ToString() != "")
                        {
                            TRMVipInfo.vip_spec_date3 = DateTime.Parse(dt.Rows[index]["vip_spec_date3"].ToString());
                        }
                        if (dt.Rows[index]["bth_flag"] != null && dt.Rows[index]["bth_flag"].ToString() != "")
                        {
                            TRMVipInfo.bth_flag = dt.Rows[index]["bth_flag"].ToString();
                        }
                        if (dt.Rows[index]["vip_credentials"] != null && dt.Rows[index]["vip_credentials"].ToString() != "")
                        {
                            TRMVipInfo.vip_credentials = dt.Rows[index]["vip_credentials"].ToString();
                        }
                        if (dt.Rows[index]["vip_work"] != null && dt.Rows[index]["vip_work"].ToString() != "")
                        {
                            TRMVipInfo.vip_work = dt.Rows[index]["vip_work"].ToString();
                        }
                        if (dt.Rows[index]["vip_intent"] != null && dt.Rows[index]["vip_intent"].ToString() != "")
                        {
                            TRMVipInfo.vip_intent = dt.Rows[index]["vip_intent"].ToString();
                        }
                        // Both com_flag and comflag are read into separate properties, so the
                        // table must contain both columns for any row to convert.
                        if (dt.Rows[index]["comflag"] != null && dt.Rows[index]["comflag"].ToString() != "")
                        {
                            TRMVipInfo.comflag = dt.Rows[index]["comflag"].ToString();
                        }
                        // A row is added only after all of its columns have been processed, so a
                        // failure partway through a row never adds that row.
                        list.Add(TRMVipInfo);
                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.GetLogger("Vip").Error(ex);
                list.Clear();
            }
            return list;
        }

        /// <summary>
        /// 根据会员卡号获取卡数据
        /// </summary>
        /// <param name="cardNo">会员卡号</param>
        /// <returns>DataTable对象</returns>
        public t_rm_vip_info GetVipInfoByCardNo(string cardNo)
        {
            // The table comes from the cached operator. The product check below then decides
            // whether the XN single-row mapper or the general list mapper reads it.
            DataTable dt = vipOperator.GetVipInfoByCardNo(cardNo);
            if (Config.isXnProduct())
            {
                // The XN path skips GetListByTableView entirely, so its rules apply: first row
                // only, no money decryption, and balances possibly taken from the web API.
                return GetVipInfoByCardNo_XN(dt);
            }
            else
            {
 
                // Only the first converted row is used and later rows are ignored. When conversion
                // yields nothing, including after an error, the method returns null.
                List<t_rm_vip_info> list = GetListByTableView(dt, true);
                if (list.Count > 0)
                {
                    return list[0];
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// 获取会员卡信息
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public t_rm_vip_info GetVipInfoByCardNo_XN(DataTable dt)
        {
            // Stays null, and is returned as null, when the table is null or has no rows.
            t_rm_vip_info model = null;

            if (dt != null && dt.Rows.Count > 0)
            {
                model = new t_rm_vip_info();
                // Unlike GetListByTableView, columns here are read unconditionally: DBNull becomes
                // "" through ToString(). There is no try, so a missing column throws to the
                // caller.
                model.card_id = dt.Rows[0]["card_id"].ToString();
                model.card_no = dt.Rows[0]["card_no"].ToString();
                // With vip isolation, points, count and balance come from the local table.
                // Otherwise they come from a web API call keyed by card_id.
                if (Config.isXNVipIsolate())
                {
                    // The second argument 0 is passed to TryDec and TryInt as the fallback value
                    // for acc_num, dec_num and consum_count.
                    model.acc_num = SIString.TryDec(dt.Rows[0]["acc_num"].ToString(), 0);
                    model.dec_num = SIString.TryDec(dt.Rows[0]["dec_num"].ToString(), 0);
                    model.consum_count = SIString.TryInt(dt.Rows[0]["consum_count"].ToString(), 0);
                    // The balance text is copied raw here, without the DecryptMoney step that the
                    // list mapper applies.
                    model.residual_amt = dt.Rows[0]["residual_amt"].ToString();
                }
                else
                {
                    // The lookup passes model.card_id, set from the first row above, so card_id
                    // must be read before this call.
                    VipAccSavResultDto VipAccSavResultDto = WebApiBLL.GetAccSavByCardNo(model.card_id);
                    if (VipAccSavResultDto != null)
                    {
                        model.acc_num = SIString.TryDec(VipAccSavResultDto.accruedScore, 0);
                        model.dec_num = SIString.TryDec(VipAccSavResultDto.haveUsedScore, 0);
                        model.consum_count = SIString.TryInt(VipAccSavResultDto.consumeQuantity, 0);
                        model.consum_amt = SIString.TryDec(VipAccSavResultDto.consumeAmount);
                        model.residual_amt = VipAccSavResultDto.balance;
                    }
                    else
                    {
                        // With no API result, points and counts are zeroed and the balance is left
                        // as an empty string rather than null.
                        model.acc_num = 0;
                        model.dec_num = 0;
                        model.consum_count = 0;
                        model.consum_amt = 0;
                        model.residual_amt = "";
                    }
                }
                // card_flowno receives the same card_no column value as card_no.
                model.card_flowno = dt.Rows[0]["card_no"].ToString();
                model.card_type = dt.Rows[0]["card_type"].ToString();

                model.type_name = dt.Rows[0]["type_name"].ToString();
                model.sale_way = dt.Rows[0]["sale_way"].ToString();
                model.price_type = dt.Rows[0]["price_type"].ToString();
                model.saving_flag = dt.Rows[0]["saving_flag"].ToString();

                // The table's discount is only a starting value. It is sent with the card type and
                // point totals to GetVipTypeDiscountByCardNo, and the returned text replaces it on
                // the next lines.
                model.discount = SIString.TryDec(dt.Rows[0]["discount"].ToString());
                // Available points are acc_num minus dec_num, e.g. 500 accrued and 120 used pass
                // "380", with "500" as the accrued total. That is why this step must follow the
                // branch that fills both fields.
                string discountStr = vipOperator.GetVipTypeDiscountByCardNo(model.card_type, model.discount.ToString(), (model.acc_num - model.dec_num).ToString(), model.acc_num.ToString(), "");
                model.discount = SIString.TryDec(discountStr);
                // Convert.ToInt32 throws InvalidCastException on DBNull, so a null use_num makes
                // the lookup fail for the caller.
                model.use_num = Convert.ToInt32(dt.Rows[0]["use_num"]);

                model.vip_name = dt.Rows[0]["vip_name"].ToString();
                model.card_status = Convert.ToString(dt.Rows[0]["card_status"]);
                if (!string.IsNullOrEmpty(dt.Rows[0]["birthday"].ToString()))
                {
                    model.birthday = this.IsDateTime(dt.Rows[0]["birthday"].ToString()) ? Convert.ToDateTime(dt.Rows[0]["birthday"]) : SIString.TryDateTime("1901-01-01").Value;
                }
                if (!string.IsNullOrEmpty(dt.Rows[0]["vip_end_date"].ToString()))
                {
                    // An empty end date is replaced below by 2050-01-01, so callers of the XN path
                    // always get a vip_end_date value.
                    model.vip_end_date = Convert.ToDateTime(dt.Rows[0]["vip_end_date"]);
                }
                else
                {
                    model.vip_end_date = SIString.TryDateTime("2050-01-01").Value;
                }
                model.bth_flag = dt.Rows[0]["bth_flag"].ToString();
                model.vip_tel = dt.Rows[0]["vip_tel"].ToString();
                model.mobile = dt.Rows[0]["mobile"].ToString();
                model.HomePlace = dt.Rows[0]["homeplace"].ToString();//籍贯
                model.vip_add = dt.Rows[0]["vip_add"].ToString();//联系地址
                model.RegPlace = dt.Rows[0]["reg_place"].ToString();//户籍地址
                model.LivePlace = dt.Rows[0]["live_place"].ToString();//居住地址
                model.company = dt.Rows[0]["company"].ToString();
                // card_pass, memo and item_flag are trimmed; social_id and the other text columns
                // keep any padding.
                model.card_pass = SIString.TryStr(dt.Rows[0]["card_pass"]).Trim(); ;//会员卡密码 
                model.memo = SIString.TryStr(dt.Rows[0]["memo"]).Trim(); ;//备注
                model.social_id = SIString.TryStr(dt.Rows[0]["social_id"]); //身份证号码
                // change_amt is parsed from text, so an empty cell goes through TryDec rather than
                // a direct decimal conversion.
                model.change_amt = SIString.TryDec(dt.Rows[0]["change_amt"].ToString());//该卡可用储值金额标志 
                model.item_flag = SIString.TryStr(dt.Rows[0]["item_flag"]).Trim(); ;//积次换物标志
                // The stored-value start and end dates stay unset when their cells are empty;
                // there is no default as for vip_end_date.
                if (!string.IsNullOrEmpty(dt.Rows[0]["sav_start_date"].ToString()))
                    model.sav_start_date = Convert.ToDateTime(dt.Rows[0]["sav_start_date"]);
                if (!string.IsNullOrEmpty(dt.Rows[0]["sav_end_date"].ToString()))
                    model.sav_end_date = Convert.ToDateTime(dt.Rows[0]["sav_end_date"]);

                // Only branch_no and acc_flag are guarded by Columns.Contains, so tables without
                // them still map; every other column read in this method must exist.
                if (dt.Columns.Contains("branch_no"))
                {
                    model.branch_no = SIString.TryStr(dt.Rows[0]["branch_no"]);
                }
                if (dt.Columns.Contains("acc_flag"))
                {
                    model.acc_flag = SIString.TryStr(dt.Rows[0]["acc_flag"]);
                }
            }
            return model;
        }
        /// <summary>
        /// 会员储值
        /// </summary>
        /// <param name="model">会员卡对象</param>
        /// <param name="saveMoney">储值金额</param>
        /// <returns>正确或错误，错误时返回错误信息</returns>
        public bool SaveMoney(t_rm_vip_info model, decimal saveMoney,decimal realAmt, string payType, decimal sendAcc, out string errMsg, out string retFlowNO, decimal sendCnt, decimal sendAmt)
        {            
            // Copies the card into the model type ServerBll expects. The .Value reads need
            // consum_count, acc_num and dec_num to be set, and card_status[0] needs a non-empty
            // string; otherwise this throws before any server call.
            fendeVel.Infrastructure.Model.t_rm_vip_info vipModel = new fendeVel.Infrastructure.Model.t_rm_vip_info()
            {
                card_id = model.card_id,
                card_no = model.card_no,
                card_type = model.card_type,
                vip_name = model.vip_name,
                use_num = model.use_num,
                consum_count = model.consum_count.Value,
                acc_num = model.acc_num.Value,
                dec_num = model.dec_num.Value,
                social_id = model.social_id,
                residual_amt = model.residual_amt,
                card_status = model.card_status[0],
                card_pass = model.card_pass,
                birthday = model.birthday,
                bth_flag = model.bth_flag,
                vip_tel = model.vip_tel,
                company = model.company,
                memo = model.memo,
                mobile = model.mobile,
                type_name = model.type_name,
                sale_way = model.sale_way,
                discount= model.discount,
                price_type=model.price_type,
                acc_flag=model.acc_flag,
                saving_flag = model.saving_flag,
                vip_start_date=model.vip_start_date,
                vip_end_date=model.vip_end_date,
                consum_amt=model.consum_amt,
                favor=model.favor
            };
            // Success, errMsg and retFlowNO all come from ServerBll.SaveMoneyNew; this method adds
            // no checks of its own.
            return RetailGlobal.ServerBll.SaveMoneyNew(vipModel, saveMoney,realAmt, payType, sendAcc, out errMsg, out retFlowNO, sendCnt, sendAmt);
        }

        /// <summary>
        /// 会员储值仙牛
        /// </summary>
        /// <param name="model">会员卡对象</param>
        /// <param name="saveMoney">储值金额</param>
        /// <returns>正确或错误，错误时返回错误信息</returns>
        public bool SaveMoneyIfXN(t_rm_vip_info model, decimal saveMoney, decimal realAmt, string payType, decimal sendAcc, out string errMsg, out string retFlowNO, decimal sendCnt, decimal sendAmt)
        {
            // Cleared first because errMsg is an out parameter; the web API call below overwrites
            // it.
            errMsg = string.Empty;
            decimal residual_amt = 0;
            string resMoney = string.Empty;

            // TryParse leaves residual_amt at 0 for empty or unparseable text, so a blank balance
            // makes the new total equal to saveMoney alone.
            Decimal.TryParse(model.residual_amt, out residual_amt);
            if (!string.IsNullOrEmpty(errMsg))
            {
                retFlowNO = "";
                return false;
            }
            // The new balance is computed from the cached model, not re-read from the server, e.g.
            // "80.00" plus 20 gives "100.00".
            resMoney = (residual_amt + saveMoney).ToString();
            string value = string.Empty;
            string enMoney = string.Empty;
            // The new total goes through WebApiBLL.VipEnc, and the first array element is sent as
            // remainAmt. A null or empty result leaves remainAmt empty.
            string[] array = WebApiBLL.VipEnc("3", resMoney, ref value);
            if (array != null && array.Length > 0)
            {
                enMoney = array[0];
            }
            // The sheet number is fetched for the current branch before the top-up is sent, so the
            // caller receives it through retFlowNO whether or not the top-up succeeds.
            retFlowNO = RetailGlobal.ServerBll.GetSheetNo("PT", RetailGlobal.BranchNo);
            string memoType = "0" + "#" + "";
            string senddCode = "";
            int sendGiftQty = 0;
            int sendGiftCnt = 0;
            string strCertBagId = string.Empty;
            int sendCertBagCnt = 0;
            int sendCertBagPerQty = 0;
            // Gift, certificate-bag and special-point fields are sent as zero, false or empty.
            // cashierNO and saleId both carry the current OperId. The (int) cast truncates
            // sendCnt, e.g. 2.9 becomes 2. shift_date is local time as yyyy-MM-dd HH:mm:ss.
            fendeVel.EVipManager.MOD.SavCardAddAmtDTO dto = new fendeVel.EVipManager.MOD.SavCardAddAmtDTO()
            {
                branchNo = RetailGlobal.BranchNo,
                cashierNO = RetailGlobal.OperId,
                shiftNumber = "",
                flowNO = retFlowNO,
                cardId = model.card_id,
                cardNo = model.card_no,
                addAmt = saveMoney,
                addAcc = sendAcc,
                remainAmt = enMoney,
                payAmt = realAmt,
                payType = payType,
                sendCnt = (int)sendCnt,
                sendAmt = sendAmt,
                memoType = memoType,
                senddCode = senddCode,
                sendGiftQty = sendGiftQty,
                sendGiftCnt = sendGiftCnt,
                saleId = RetailGlobal.OperId,
                isSpecSav = false,
                specAccNum = 0,
                specCheckFlag = "",
                specCheckItems = "",
                isSpecSavSend = false,
                specAccNumSend = 0,
                specCheckFlagSend = "",
                specCheckItemsSend = "",
                strMemoNew = "",
                sendCertBagId = strCertBagId,
                sendCertBagCnt = sendCertBagCnt,
                sendCertBagPerQty = sendCertBagPerQty,
                shift_date = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
            };
            // The returned flag and errMsg come straight from WebApiBLL.SavCardAddAmtByParam.
            bool isSuccessInsert = WebApiBLL.SavCardAddAmtByParam(dto, out errMsg);

            return isSuccessInsert;
        }
        private bool IsDateTime(string StrSource)
        {
            return true;
        }

        /// <summary>
        /// 获取赠送金额
        /// </summary>
        /// <param name="storeMoney">储值金额</param>
        /// <returns></returns>
        public decimal getSendAmt(decimal storeMoney, string branch_no, string card_id)
        {
            // card_id is trimmed for the lookup but passed untrimmed to GetSendAmt below. The
            // lookup runs GetVipInfoByCardNo, so it takes the XN or list path like any other card
            // query.
            t_rm_vip_info model = GetVipInfoByCardNo(card_id.Trim());

            string cardType = string.Empty;
            // cardType stays empty when the card is not found or when RetailGlobal.ProductType is
            // 6; otherwise the card's trimmed type is sent.
            if (model != null && RetailGlobal.ProductType != 6)
            {
                cardType = model.card_type.Trim();
            }
            return RetailGlobal.ServerBll.GetSendAmt(storeMoney, branch_no, card_id, cardType);
        }

        /// <summary>
        /// 获取储值赠送
        /// </summary>
        /// <param name="rechareAmt"></param>
        /// <param name="sendAmt"></param>
        /// <param name="branchNo"></param>
        /// <returns></returns>
        public decimal GetRechargeSentAcc(decimal rechareAmt, decimal sendAmt, string branchNo)
        {
            // Passes the recharge and gift amounts through to ServerBll unchanged, with no local
            // adjustment.
            return RetailGlobal.ServerBll.GetRechargeSentAcc(rechareAmt, sendAmt, branchNo);
        }
        /// <summary>
        /// 获取赠送方式
        /// </summary>
        /// <param name="rechareAmt"></param>
        /// <param name="sendAmt"></param>
        /// <param name="branchNo"></param>
        /// <returns></returns>
        public decimal GetRechargeSentAccType(decimal rechareAmt, decimal sendAmt, string branchNo)
        {
            // Same arguments as GetRechargeSentAcc, sent to a separate ServerBll query; the result
            // is returned as a decimal.
            return RetailGlobal.ServerBll.GetRechargeSentAccType(rechareAmt, sendAmt, branchNo);
        }
        public decimal GetRechargeSendCnt(decimal RechareAmt, decimal SendAmt, string BranchNo)
        {
            // Returns ServerBll's send count as a decimal. Callers pass it to the top-up methods
            // as sendCnt, where SaveMoneyIfXN truncates it to an int.
            return RetailGlobal.ServerBll.GetRechargeSendCnt(RechareAmt, SendAmt, BranchNo);
        }
        /// <summary>
        /// 更新会员到第二区域
        /// </summary>
        /// <param name="cardID">会员ID</param>
        /// <param name="errorMsg">错误信息</param>
        /// <returns>执行结果</returns>
        public bool UpdateComFlag(string cardID, ref string errorMsg)
        {
            // Goes through the cached IVipOperation, so the XN or standard implementation decides
            // the result.
            return vipOperator.UpdateComFlag(cardID);
        }

        /// <summary>
        /// 获取其中一个会员的Comflag
        /// </summary>
        /// <param name="cardId">会员ID</param>
        /// <returns>执行结果</returns>
        public string GetOneVipComflag(string cardId)
        {
            // Always asks ServerBll directly, bypassing IVipOperation, whatever
            // Config.isXnProduct() returns.
            return RetailGlobal.ServerBll.GetOneVipComflag(cardId);
        }
    }
}
