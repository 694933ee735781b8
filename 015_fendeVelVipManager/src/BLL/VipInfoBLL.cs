/*
 * Reads member card records from t_rm_vip_info and records top-ups to stored-value cards. Each
 * query method builds one of two SELECT texts, depending on the configured "version" value. It
 * runs the query through DbHelper.Instance and hands the resulting DataTable to
 * GetListByTableView, which turns each row into a t_rm_vip_info model. SaveMoney reads the
 * encrypted balance first, adds the top-up, and then submits three commands together: the balance
 * update, a save-list row and a pay-flow row. The remaining methods read a discount band and read
 * or set a card's com_flag.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using fendeVel.VipManager.MOD;
using fendeVel.Infrastructure;


namespace fendeVel.VipManager.BLL
{
    /// <summary>
    /// 会员资料BLL
    /// </summary>
    public class VipInfoBLL
    {
        #region 查询

        #region 根据会员类型获取会员信息
        /// <summary>
        /// 根据会员类型获取会员信息
        /// </summary>
        /// <param name="typeID"></param>
        /// <returns></returns>
        public List<t_rm_vip_info> GetVipInfoByType(string typeID)
        {
            // Stays empty until one of the two branches below assigns the full query, so every
            // path leaves here with a complete SELECT.
            string strSql = string.Empty;
            // An absent "version" setting gives "", which matches neither literal and falls
            // through to the else branch.
            string version = Gfunc.GetConfigValue("version","");
            // Only these two exact version strings take the first branch; any other value,
            // including different spacing or case, uses the second query.
            if (version == "思迅eShop服装管理系统5" || version == "思迅eShop美丽管家管理系统5.5")
            {
                // For these versions, pur_hobbies, characteristics and num3 are fixed literals
                // rather than table columns, so every row carries the same three values. The
                // aliases still exist so the mapper finds them. now_acc_num is acc_num minus
                // dec_num, e.g. 50 - 20 = 30, or 0 when either is NULL. comflag turns com_flag 1
                // into '是' and any other value into '否'. oper_id is replaced by the result of
                // dbo.fn_get_oper_name.
                strSql = @"select 
		                        card_id, card_no, card_type, vip_name, vip_sex, vip_add, vip_zip, vip_tel, 
		                        vip_email, convert(numeric(20,2),vip_tax) as vip_tax, card_status, dbo.fn_get_oper_name(t_rm_vip_info.oper_id ) as oper_id, oper_date,
                                vip_start_date,vip_end_date,
		                        use_num, birthday, social_id, save_amt, residual_amt, consum_amt, consum_count, 
		                        company, duty, degree, mobile, homeplace, reg_place, live_place, marriage, salary_level,
		                        nation, height, weight, blood_type, favor, now_acc_num=isnull(acc_num-dec_num,0), acc_num, dec_num, pass, modify_date,
		                        com_flag, photo, memo, father_card, item_amt, branch_no, sav_start_date, sav_end_date,
		                        source_card_id, vip_add1, vip_add2, annex_property1, annex_property2, annex_property3,
		                        annex_property4, annex_property5, annex_property6, annex_property7, annex_property8,
		                        annex_property9, annex_property10, picture_type, vip_spec_date1, vip_spec_date2, 
		                        vip_spec_date3, bth_flag, vip_credentials, vip_work, vip_intent, 
		                        '222' pur_hobbies, '333' characteristics,'444' num3,comflag=(case com_flag when 1 then '是' else '否' end)
                        from t_rm_vip_info
                        where card_type like @card_type ";                
            }
            else 
            {
                // Same column list and aliases as the first branch, except that pur_hobbies,
                // characteristics and num3 come from the table itself.
                strSql = @"select 
		                        card_id, card_no, card_type, vip_name, vip_sex, vip_add, vip_zip, vip_tel, 
		                        vip_email, convert(numeric(20,2),vip_tax) as vip_tax, card_status, dbo.fn_get_oper_name(t_rm_vip_info.oper_id ) as oper_id, oper_date,
                                vip_start_date,vip_end_date,
		                        use_num, birthday, social_id, save_amt, residual_amt, consum_amt, consum_count, 
		                        company, duty, degree, mobile, homeplace, reg_place, live_place, marriage, salary_level,
		                        nation, height, weight, blood_type, favor, now_acc_num=isnull(acc_num-dec_num,0), acc_num, dec_num, pass, modify_date,
		                        com_flag, photo, memo, father_card, item_amt, branch_no, sav_start_date, sav_end_date,
		                        source_card_id, vip_add1, vip_add2, annex_property1, annex_property2, annex_property3,
		                        annex_property4, annex_property5, annex_property6, annex_property7, annex_property8,
		                        annex_property9, annex_property10, picture_type, vip_spec_date1, vip_spec_date2, 
		                        vip_spec_date3, bth_flag, vip_credentials, vip_work, vip_intent, 
		                        pur_hobbies, characteristics, num3,comflag=(case com_flag when 1 then '是' else '否' end)
                        from t_rm_vip_info
                        where card_type like @card_type ";
            }

            // The filter is LIKE, so a caller can pass a pattern such as "0%" to match several
            // card types; a plain value without wildcards acts as an exact match.
            DataTable dt = DbHelper.Instance.GetData(strSql, 
                new SqlParameter("@card_type", typeID));
          
            // An empty result becomes an empty list, not null.
            return GetListByTableView(dt);
        }
        #region 根据会员类型获取会员信息
        /// <summary>
        /// 根据会员类型获取会员信息
        /// </summary>
        /// <param name="typeID"></param>
        /// <param name="maxId"></param>
        /// <param name="minId"></param>
        /// <param name="keyWord"></param>
        /// <returns></returns>
        public List<t_rm_vip_info> GetVipInfoByType(string typeID, string maxId, string minId, string keyWord)
        {
            // Extends the single-argument overload with an optional card_id range and a keyword
            // search. oper_id is returned as stored here rather than passed through
            // dbo.fn_get_oper_name.
            string strSql = string.Empty;
            string version = Gfunc.GetConfigValue("version","");
            // Same version rule as the other overload. In this branch the three literal columns
            // use different fixed values; num3 must still parse as an int in the mapper.
            if (version == "思迅eShop服装管理系统5" || version == "思迅eShop美丽管家管理系统5.5") 
            {
                strSql = @"select 
		                card_id, card_no, card_type, vip_name, vip_sex, vip_add, vip_zip, vip_tel, 
		                vip_email,  convert(numeric(20,2),vip_tax) as vip_tax, card_status, oper_id, 
                        oper_date, vip_start_date, vip_end_date,
		                use_num, birthday, social_id, save_amt, residual_amt, consum_amt, consum_count, 
		                company, duty, degree, mobile, homeplace, reg_place, live_place, marriage, salary_level,
		                nation, height, weight, blood_type, favor, now_acc_num=isnull(acc_num-dec_num,0), acc_num, dec_num, pass, modify_date,
		                com_flag, photo, memo, father_card, item_amt, branch_no, sav_start_date, sav_end_date,
		                source_card_id, vip_add1, vip_add2, annex_property1, annex_property2, annex_property3,
		                annex_property4, annex_property5, annex_property6, annex_property7, annex_property8,
		                annex_property9, annex_property10, picture_type, vip_spec_date1, vip_spec_date2, 
		                vip_spec_date3, bth_flag, vip_credentials, vip_work, vip_intent, 
		                '00' pur_hobbies,'00' characteristics,'0'  num3,comflag=(case com_flag when 1 then '是' else '否' end)
                        from t_rm_vip_info
                        where card_type like @card_type ";
            }
            else 
            {
                // Real pur_hobbies, characteristics and num3 columns for every other version.
                strSql = @"select 
		                card_id, card_no, card_type, vip_name, vip_sex, vip_add, vip_zip, vip_tel, 
		                vip_email,  convert(numeric(20,2),vip_tax) as vip_tax, card_status, oper_id, 
                        oper_date, vip_start_date, vip_end_date,
		                use_num, birthday, social_id, save_amt, residual_amt, consum_amt, consum_count, 
		                company, duty, degree, mobile, homeplace, reg_place, live_place, marriage, salary_level,
		                nation, height, weight, blood_type, favor, now_acc_num=isnull(acc_num-dec_num,0), acc_num, dec_num, pass, modify_date,
		                com_flag, photo, memo, father_card, item_amt, branch_no, sav_start_date, sav_end_date,
		                source_card_id, vip_add1, vip_add2, annex_property1, annex_property2, annex_property3,
		                annex_property4, annex_property5, annex_property6, annex_property7, annex_property8,
		                annex_property9, annex_property10, picture_type, vip_spec_date1, vip_spec_date2, 
		                vip_spec_date3, bth_flag, vip_credentials, vip_work, vip_intent, 
		                pur_hobbies, characteristics, num3,comflag=(case com_flag when 1 then '是' else '否' end)
                        from t_rm_vip_info
                        where card_type like @card_type ";
            }
            // Each optional filter is appended only when its argument is non-empty. Null and ""
            // both mean no bound, so the conditions join the base WHERE with AND in the order min,
            // max, keyword.
            if (!string.IsNullOrEmpty(minId)) 
            {
                // Inclusive lower bound on card_id.
                strSql += " and card_id >= @minId ";
            }
            // Inclusive upper bound; with both bounds set, e.g. "1000" and "1999", both ends are
            // kept.
            if (!string.IsNullOrEmpty(maxId))
            {
                strSql += " and card_id <= @maxId ";
            }
            // An empty keyword adds no search clause.
            if (!string.IsNullOrEmpty(keyWord))
            {
                // Wrapping in % turns the keyword into a contains match, e.g. "138" becomes
                // "%138%" and matches any card whose number, name, phone or ID holds "138".
                keyWord = "%" + keyWord + "%";
                // One @key parameter serves all six columns, so a row matches when any one of them
                // contains the text.
                strSql += " and (card_id like @key or card_no like @key or vip_name like @key or vip_tel like @key or mobile like @key or social_id like @key)";
            }
            // All four parameters are always passed, even when the matching clause was not
            // appended; only the ones named in the final text are used by the query.
            DataTable dt = DbHelper.Instance.GetData(strSql,
                new SqlParameter("@card_type", typeID),
                new SqlParameter("@minId", minId), 
                new SqlParameter("@maxId",maxId),
                new SqlParameter("@key",keyWord));
            // Rows map through the same converter as the other queries, so this SELECT must expose
            // the same column names.
            return GetListByTableView(dt);
        }
        #endregion 
        #endregion

        /// <summary>
        /// 将表转换为List
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        private List<t_rm_vip_info> GetListByTableView(DataTable dt)
        {
            // Starts empty and is returned as-is when the table has no rows, so callers never get
            // null from this method.
            List<t_rm_vip_info> mods = new List<t_rm_vip_info>();
            // The row count is read once; the table is only read, never changed, during the loop.
            int count = dt.Rows.Count;
            if (count > 0)
            {
                t_rm_vip_info mod;
                for (int i = 0; i < count; i++)
                {
                    // A fresh model per row; properties whose cells are skipped below keep the
                    // model's default values.
                    mod = new t_rm_vip_info();
                    // Every field uses the same guard. DBNull.ToString() is "", so a NULL or empty
                    // cell is skipped and the property keeps its default. Lookups are by column
                    // name, so each SELECT feeding this method must provide every name read here,
                    // or the indexer throws.
                    if (dt.Rows[i]["card_id"] != null && dt.Rows[i]["card_id"].ToString() != "")
                    {
                        mod.card_id = dt.Rows[i]["card_id"].ToString();
                    }
                    if (dt.Rows[i]["card_no"] != null && dt.Rows[i]["card_no"].ToString() != "")
                    {
                        mod.card_no = dt.Rows[i]["card_no"].ToString();
                    }
                    if (dt.Rows[i]["card_type"] != null && dt.Rows[i]["card_type"].ToString() != "")
                    {
                        mod.card_type = dt.Rows[i]["card_type"].ToString();
                    }
                    if (dt.Rows[i]["vip_name"] != null && dt.Rows[i]["vip_name"].ToString() != "")
                    {
                        mod.vip_name = dt.Rows[i]["vip_name"].ToString();
                    }
                    if (dt.Rows[i]["vip_sex"] != null && dt.Rows[i]["vip_sex"].ToString() != "")
                    {
                        mod.vip_sex = dt.Rows[i]["vip_sex"].ToString();
                    }
                    if (dt.Rows[i]["vip_add"] != null && dt.Rows[i]["vip_add"].ToString() != "")
                    {
                        mod.vip_add = dt.Rows[i]["vip_add"].ToString();
                    }
                    if (dt.Rows[i]["vip_zip"] != null && dt.Rows[i]["vip_zip"].ToString() != "")
                    {
                        mod.vip_zip = dt.Rows[i]["vip_zip"].ToString();
                    }
                    if (dt.Rows[i]["vip_tel"] != null && dt.Rows[i]["vip_tel"].ToString() != "")
                    {
                        mod.vip_tel = dt.Rows[i]["vip_tel"].ToString();
                    }
                    if (dt.Rows[i]["vip_email"] != null && dt.Rows[i]["vip_email"].ToString() != "")
                    {
                        mod.vip_email = dt.Rows[i]["vip_email"].ToString();
                    }
                    // Numeric cells are round-tripped through text, so values such as vip_tax,
                    // already converted to numeric(20,2) in the SQL, parse with decimal.Parse
                    // under the current culture; text that does not parse throws FormatException
                    // and stops the whole conversion.
                    if (dt.Rows[i]["vip_tax"] != null && dt.Rows[i]["vip_tax"].ToString() != "")
                    {
                        mod.vip_tax = decimal.Parse(dt.Rows[i]["vip_tax"].ToString());
                    }
                    if (dt.Rows[i]["card_status"] != null && dt.Rows[i]["card_status"].ToString() != "")
                    {
                        mod.card_status = dt.Rows[i]["card_status"].ToString();
                    }
                    if (dt.Rows[i]["oper_id"] != null && dt.Rows[i]["oper_id"].ToString() != "")
                    {
                        // In GetVipInfoByType(string) this column holds the operator name from
                        // dbo.fn_get_oper_name; in the other queries it holds the raw operator id.
                        mod.oper_id = dt.Rows[i]["oper_id"].ToString();
                    }
                    if (dt.Rows[i]["oper_date"] != null && dt.Rows[i]["oper_date"].ToString() != "")
                    {
                        // Date columns go through DateTime.Parse of their string form, so the
                        // parse depends on the current culture's date format matching what
                        // ToString produced.
                        mod.oper_date = DateTime.Parse(dt.Rows[i]["oper_date"].ToString());
                    }
                    if (dt.Rows[i]["vip_start_date"] != null && dt.Rows[i]["vip_start_date"].ToString() != "")
                    {
                        mod.vip_start_date = DateTime.Parse(dt.Rows[i]["vip_start_date"].ToString());
                    }
                    if (dt.Rows[i]["vip_end_date"] != null && dt.Rows[i]["vip_end_date"].ToString() != "")
                    {
                        mod.vip_end_date = DateTime.Parse(dt.Rows[i]["vip_end_date"].ToString());
                    }
                    if (dt.Rows[i]["use_num"] != null && dt.Rows[i]["use_num"].ToString() != "")
                    {
                        mod.use_num = int.Parse(dt.Rows[i]["use_num"].ToString());
                    }
                    if (dt.Rows[i]["birthday"] != null && dt.Rows[i]["birthday"].ToString() != "")
                    {
                        mod.birthday = DateTime.Parse(dt.Rows[i]["birthday"].ToString());
                    }
                    if (dt.Rows[i]["social_id"] != null && dt.Rows[i]["social_id"].ToString() != "")
                    {
                        mod.social_id = dt.Rows[i]["social_id"].ToString();
                    }
                    if (dt.Rows[i]["save_amt"] != null && dt.Rows[i]["save_amt"].ToString() != "")
                    {
                        mod.save_amt = decimal.Parse(dt.Rows[i]["save_amt"].ToString());
                    }
                    if (dt.Rows[i]["residual_amt"] != null && dt.Rows[i]["residual_amt"].ToString() != "")
                    {
                        // residual_amt is stored encrypted. It is decrypted with
                        // ComFunc.DecryptMoney, and the decimal result is kept as a string on the
                        // model, unlike the other money fields, which are decimals.
                        mod.residual_amt = ComFunc.DecryptMoney(dt.Rows[i]["residual_amt"].ToString()).ToString();
                    }
                    if (dt.Rows[i]["consum_amt"] != null && dt.Rows[i]["consum_amt"].ToString() != "")
                    {
                        mod.consum_amt = decimal.Parse(dt.Rows[i]["consum_amt"].ToString());
                    }
                    if (dt.Rows[i]["consum_count"] != null && dt.Rows[i]["consum_count"].ToString() != "")
                    {
                        mod.consum_count = int.Parse(dt.Rows[i]["consum_count"].ToString());
                    }
                    if (dt.Rows[i]["company"] != null && dt.Rows[i]["company"].ToString() != "")
                    {
                        mod.company = dt.Rows[i]["company"].ToString();
                    }
                    if (dt.Rows[i]["duty"] != null && dt.Rows[i]["duty"].ToString() != "")
                    {
                        mod.duty = dt.Rows[i]["duty"].ToString();
                    }
                    if (dt.Rows[i]["degree"] != null && dt.Rows[i]["degree"].ToString() != "")
                    {
                        mod.degree = dt.Rows[i]["degree"].ToString();
                    }
                    if (dt.Rows[i]["mobile"] != null && dt.Rows[i]["mobile"].ToString() != "")
                    {
                        mod.mobile = dt.Rows[i]["mobile"].ToString();
                    }
                    if (dt.Rows[i]["homeplace"] != null && dt.Rows[i]["homeplace"].ToString() != "")
                    {
                        mod.homeplace = dt.Rows[i]["homeplace"].ToString();
                    }
                    if (dt.Rows[i]["reg_place"] != null && dt.Rows[i]["reg_place"].ToString() != "")
                    {
                        mod.reg_place = dt.Rows[i]["reg_place"].ToString();
                    }
                    if (dt.Rows[i]["live_place"] != null && dt.Rows[i]["live_place"].ToString() != "")
                    {
                        mod.live_place = dt.Rows[i]["live_place"].ToString();
                    }
                    if (dt.Rows[i]["marriage"] != null && dt.Rows[i]["marriage"].ToString() != "")
                    {
                        mod.marriage = dt.Rows[i]["marriage"].ToString();
                    }
                    if (dt.Rows[i]["salary_level"] != null && dt.Rows[i]["salary_level"].ToString() != "")
                    {
                        mod.salary_level = dt.Rows[i]["salary_level"].ToString();
                    }
                    if (dt.Rows[i]["nation"] != null && dt.Rows[i]["nation"].ToString() != "")
                    {
                        mod.nation = dt.Rows[i]["nation"].ToString();
                    }
                    if (dt.Rows[i]["height"] != null && dt.Rows[i]["height"].ToString() != "")
                    {
                        mod.height = decimal.Parse(dt.Rows[i]["height"].ToString());
                    }
                    if (dt.Rows[i]["weight"] != null && dt.Rows[i]["weight"].ToString() != "")
                    {
                        mod.weight = decimal.Parse(dt.Rows[i]["weight"].ToString());
                    }
                    if (dt.Rows[i]["blood_type"] != null && dt.Rows[i]["blood_type"].ToString() != "")
                    {
                        mod.blood_type = dt.Rows[i]["blood_type"].ToString();
                    }
                    if (dt.Rows[i]["favor"] != null && dt.Rows[i]["favor"].ToString() != "")
                    {
                        mod.favor = dt.Rows[i]["favor"].ToString();
                    }
                    // now_acc_num is computed in the SELECT, never read as a stored column, so
                    // every query feeding this method must define it.
                    if (dt.Rows[i]["now_acc_num"] != null && dt.Rows[i]["now_acc_num"].ToString() != "")
                    {
                        mod.now_acc_num = decimal.Parse(dt.Rows[i]["now_acc_num"].ToString());
                    }
                    if (dt.Rows[i]["acc_num"] != null && dt.Rows[i]["acc_num"].ToString() != "")
                    {
                        mod.acc_num = decimal.Parse(dt.Rows[i]["acc_num"].ToString());
                    }
                    if (dt.Rows[i]["dec_num"] != null && dt.Rows[i]["dec_num"].ToString() != "")
                    {
                        mod.dec_num = decimal.Parse(dt.Rows[i]["dec_num"].ToString());
                    }
                    if (dt.Rows[i]["pass"] != null && dt.Rows[i]["pass"].ToString() != "")
                    {
                        mod.pass = dt.Rows[i]["pass"].ToString();
                    }
                    if (dt.Rows[i]["modify_date"] != null && dt.Rows[i]["modify_date"].ToString() != "")
                    {
                        mod.modify_date = DateTime.Parse(dt.Rows[i]["modify_date"].ToString());
                    }
                    if (dt.Rows[i]["com_flag"] != null && dt.Rows[i]["com_flag"].ToString() != "")
                    {
                        mod.com_flag = dt.Rows[i]["com_flag"].ToString();
                    }
                    if (dt.Rows[i]["photo"] != null && dt.Rows[i]["photo"].ToString() != "")
                    {
                        mod.photo = dt.Rows[i]["photo"].ToString();
                    }
                    if (dt.Rows[i]["memo"] != null && dt.Rows[i]["memo"].ToString() != "")
                    {
                        mod.memo = dt.Rows[i]["memo"].ToString();
                    }
                    if (dt.Rows[i]["father_card"] != null && dt.Rows[i]["father_card"].ToString() != "")
                    {
                        mod.father_card = dt.Rows[i]["father_card"].ToString();
                    }
                    if (dt.Rows[i]["item_amt"] != null && dt.Rows[i]["item_amt"].ToString() != "")
                    {
                        mod.item_amt = decimal.Parse(dt.Rows[i]["item_amt"].ToString());
                    }
                    if (dt.Rows[i]["branch_no"] != null && dt.Rows[i]["branch_no"].ToString() != "")
                    {
                        mod.branch_no = dt.Rows[i]["branch_no"].ToString();
                    }
                    if (dt.Rows[i]["sav_start_date"] != null && dt.Rows[i]["sav_start_date"].ToString() != "")
                    {
                        mod.sav_start_date = DateTime.Parse(dt.Rows[i]["sav_start_date"].ToString());
                    }
                    if (dt.Rows[i]["sav_end_date"] != null && dt.Rows[i]["sav_end_date"].ToString() != "")
                    {
                        mod.sav_end_date = DateTime.Parse(dt.Rows[i]["sav_end_date"].ToString());
                    }
                    if (dt.Rows[i]["source_card_id"] != null && dt.Rows[i]["source_card_id"].ToString() != "")
                    {
                        mod.source_card_id = dt.Rows[i]["source_card_id"].ToString();
                    }
                    if (dt.Rows[i]["vip_add1"] != null && dt.Rows[i]["vip_add1"].ToString() != "")
                    {
                        mod.vip_add1 = dt.Rows[i]["vip_add1"].ToString();
                    }
                    if (dt.Rows[i]["vip_add2"] != null && dt.Rows[i]["vip_add2"].ToString() != "")
                    {
                        mod.vip_add2 = dt.Rows[i]["vip_add2"].ToString();
                    }
                    if (dt.Rows[i]["annex_property1"] != null && dt.Rows[i]["annex_property1"].ToString() != "")
                    {
                        mod.annex_property1 = dt.Rows[i]["annex_property1"].ToString();
                    }
                    if (dt.Rows[i]["annex_property2"] != null && dt.Rows[i]["annex_property2"].ToString() != "")
                    {
                        mod.annex_property2 = dt.Rows[i]["annex_property2"].ToString();
                    }
                    if (dt.Rows[i]["annex_property3"] != null && dt.Rows[i]["annex_property3"].ToString() != "")
                    {
                        mod.annex_property3 = dt.Rows[i]["annex_property3"].ToString();
                    }
                    if (dt.Rows[i]["annex_property4"] != null && dt.Rows[i]["annex_property4"].ToString() != "")
                    {
                        mod.annex_property4 = dt.Rows[i]["annex_property4"].ToString();
                    }
                    if (dt.Rows[i]["annex_property5"] != null && dt.Rows[i]["annex_property5"].ToString() != "")
                    {
                        mod.annex_property5 = dt.Rows[i]["annex_property5"].ToString();
                    }
                    if (dt.Rows[i]["annex_property6"] != null && dt.Rows[i]["annex_property6"].ToString() != "")
                    {
                        mod.annex_property6 = dt.Rows[i]["annex_property6"].ToString();
                    }
                    if (dt.Rows[i]["annex_property7"] != null && dt.Rows[i]["annex_property7"].ToString() != "")
                    {
                        mod.annex_property7 = dt.Rows[i]["annex_property7"].ToString();
                    }
                    if (dt.Rows[i]["annex_property8"] != null && dt.Rows[i]["annex_property8"].ToString() != "")
                    {
                        mod.annex_property8 = dt.Rows[i]["annex_property8"].ToString();
                    }
                    if (dt.Rows[i]["annex_property9"] != null && dt.Rows[i]["annex_property9"].ToString() != "")
                    {
                        mod.annex_property9 = dt.Rows[i]["annex_property9"].ToString();
                    }
                    if (dt.Rows[i]["annex_property10"] != null && dt.Rows[i]["annex_property10"].ToString() != "")
                    {
                        mod.annex_property10 = dt.Rows[i]["annex_property10"].ToString();
                    }
                    if (dt.Rows[i]["picture_type"] != null && dt.Rows[i]["picture_type"].ToString() != "")
                    {
                        mod.picture_type = dt.Rows[i]["picture_type"].ToString();
                    }
                    if (dt.Rows[i]["vip_spec_date1"] != null && dt.Rows[i]["vip_spec_date1"].ToString() != "")
                    {
                        mod.vip_spec_date1 = DateTime.Parse(dt.Rows[i]["vip_spec_date1"].ToString());
                    }
                    if (dt.Rows[i]["vip_spec_date2"] != null && dt.Rows[i]["vip_spec_date2"].ToString() != "")
                    {
                        mod.vip_spec_date2 = DateTime.Parse(dt.Rows[i]["vip_spec_date2"].ToString());
                    }
                    if (dt.Rows[i]["vip_spec_date3"] != null && dt.Rows[i]["vip_spec_date3"].ToString() != "")
                    {
                        mod.vip_spec_date3 = DateTime.Parse(dt.Rows[i]["vip_spec_date3"].ToString());
                    }
                    if (dt.Rows[i]["bth_flag"] != null && dt.Rows[i]["bth_flag"].ToString() != "")
                    {
                        mod.bth_flag = dt.Rows[i]["bth_flag"].ToString();
                    }
                    if (dt.Rows[i]["vip_credentials"] != null && dt.Rows[i]["vip_credentials"].ToString() != "")
                    {
                        mod.vip_credentials = dt.Rows[i]["vip_credentials"].ToString();
                    }
                    if (dt.Rows[i]["vip_work"] != null && dt.Rows[i]["vip_work"].ToString() != "")
                    {
                        mod.vip_work = dt.Rows[i]["vip_work"].ToString();
                    }
                    if (dt.Rows[i]["vip_intent"] != null && dt.Rows[i]["vip_intent"].ToString() != "")
                    {
                        mod.vip_intent = dt.Rows[i]["vip_intent"].ToString();
                    }
                    if (dt.Rows[i]["pur_hobbies"] != null && dt.Rows[i]["pur_hobbies"].ToString() != "")
                    {
                        mod.pur_hobbies = dt.Rows[i]["pur_hobbies"].ToString();
                    }
                    if (dt.Rows[i]["characteristics"] != null && dt.Rows[i]["characteristics"].ToString() != "")
                    {
                        mod.characteristics = dt.Rows[i]["characteristics"].ToString();
                    }
                    if (dt.Rows[i]["num3"] != null && dt.Rows[i]["num3"].ToString() != "")
                    {
                        // num3 must be integer text; the literals in the version-specific SELECTs
                        // are chosen to satisfy int.Parse.
                        mod.num3 = int.Parse(dt.Rows[i]["num3"].ToString());
                    }
                    if (dt.Rows[i]["comflag"] != null && dt.Rows[i]["comflag"].ToString() != "")
                    {
                        // comflag is the display text computed by the SELECT's CASE, separate from
                        // the raw com_flag copied above.
                        mod.comflag = dt.Rows[i]["comflag"].ToString();
                    }
                    // Rows are added in the order the query returned them; no sorting happens
                    // here.
                    mods.Add(mod);
                }
            }
            // One model per row, in table order.
            return mods;
        }

        #region 根据卡号查找会员信息
        /// <summary>
        /// 根据卡号查找会员信息
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        public t_rm_vip_info GetVipInfoByCardNo(string cardNo)
        {
            // Looks up one card and returns it only when it is an active stored-value card;
            // otherwise it returns null.
            string strSql = string.Empty;
            string version = Gfunc.GetConfigValue("version","");
            // Same version switch as the list queries; the first branch again replaces the three
            // extra columns with literals.
            if (version == "思迅eShop服装管理系统5" || version == "思迅eShop美丽管家管理系统5.5")
            {
                // vip_add is filled from mobile, falling back to vip_tel when mobile is NULL.
                // Matching uses rtrim(card_id) against the cardNo argument, so trailing blanks in
                // the stored id do not prevent a match. Only cards whose type has saving_flag '1'
                // and whose card_status is '0' are returned.
                strSql = @"select 
		                        card_id, card_no, card_type, vip_name, vip_sex, isnull(mobile,vip_tel) as vip_add, vip_zip,  vip_tel, 
		                        vip_email, vip_tax, card_status, oper_id, oper_date, vip_start_date, vip_end_date,
		                        use_num, birthday, social_id, save_amt, residual_amt, consum_amt, consum_count, 
		                        company, duty, degree, mobile, homeplace, reg_place, live_place, marriage, salary_level,
		                        nation, height, weight, blood_type, favor, now_acc_num=isnull(acc_num-dec_num,0), acc_num, dec_num, pass, modify_date,
		                        com_flag, photo, memo, father_card, item_amt, branch_no, sav_start_date, sav_end_date,
		                        source_card_id, vip_add1, vip_add2, annex_property1, annex_property2, annex_property3,
		                        annex_property4, annex_property5, annex_property6, annex_property7, annex_property8,
		                        annex_property9, annex_property10, picture_type, vip_spec_date1, vip_spec_date2, 
		                        vip_spec_date3, bth_flag, vip_credentials, vip_work, vip_intent, 
		                        '0'   pur_hobbies,  '0' characteristics, '0'  num3,comflag=(case com_flag when 1 then '是' else '否' end)
                        from t_rm_vip_info
                        where rtrim(card_id) = @card_id and card_type in(select type_id from t_rm_vip_type where saving_flag='1') and card_status='0' ";
            }
            else
            {
                // Same filters and vip_add substitution as the first branch, with the real
                // pur_hobbies, characteristics and num3 columns.
                strSql = @"select 
		                        card_id, card_no, card_type, vip_name, vip_sex, isnull(mobile,vip_tel) as vip_add, vip_zip, vip_tel, 
		                        vip_email, vip_tax, card_status, oper_id, oper_date, vip_start_date, vip_end_date,
		                        use_num, birthday, social_id, save_amt, residual_amt, consum_amt, consum_count, 
		                        company, duty, degree, mobile, homeplace, reg_place, live_place, marriage, salary_level,
		                        nation, height, weight, blood_type, favor, now_acc_num=isnull(acc_num-dec_num,0), acc_num, dec_num, pass, modify_date,
		                        com_flag, photo, memo, father_card, item_amt, branch_no, sav_start_date, sav_end_date,
		                        source_card_id, vip_add1, vip_add2, annex_property1, annex_property2, annex_property3,
		                        annex_property4, annex_property5, annex_property6, annex_property7, annex_property8,
		                        annex_property9, annex_property10, picture_type, vip_spec_date1, vip_spec_date2, 
		                        vip_spec_date3, bth_flag, vip_credentials, vip_work, vip_intent, 
		                        pur_hobbies, characteristics, num3,comflag=(case com_flag when 1 then '是' else '否' end)
                        from t_rm_vip_info
                        where rtrim(card_id) = @card_id and card_type in(select type_id from t_rm_vip_type where saving_flag='1') and card_status='0' ";
            }
           

            // The argument is bound to @card_id, so it is compared with card_id, not card_no.
            DataTable dt = DbHelper.Instance.GetData(strSql, 
                new SqlParameter("@card_id", cardNo));

            // Reuses the list converter, so a residual_amt on the result is already decrypted.
            List<t_rm_vip_info> mods = GetListByTableView(dt);

            // If several rows match, the first one returned by the query is used and the rest are
            // ignored.
            if (mods.Count > 0)
            {
                return mods[0];
            }
            else
            {
                // Null covers an unknown card, an inactive card and a card type without the
                // stored-value flag alike.
                return null;
            }
        }
        #endregion

        #region 根据金额查询满赠信息
        /// <summary>
        /// 根据金额查询满赠信息
        /// </summary>
        /// <param name="money"></param>
        /// <param name="favAmt"></param>
        /// <returns></returns>
        public bool GetFavMoney(decimal money,ref decimal favAmt)
        {
            // Returns true and sets favAmt only when a band contains the amount; otherwise favAmt
            // keeps the caller's value and false is returned.
            bool ret = false;

            // Both band limits are inclusive. For example, money 150 with a band of low_amt 100
            // and high_amt 200 yields that band's favourable_amt. With overlapping bands, top 1
            // has no ORDER BY, so which band wins is not fixed by the query.
            string strSql = "select top 1 favourable_amt  from t_rm_vip_amt_set where low_amt <= @money and high_amt >= @money";

            // The using block disposes the reader, even if parsing below throws.
            using (SqlDataReader dr = DbHelper.Instance.GetReader(strSql, 
                new SqlParameter("@money",money)))
            {
                if (dr.Read())
                {
                    // The value is parsed from its string form; a NULL favourable_amt gives "",
                    // and decimal.Parse throws on it.
                    favAmt = decimal.Parse(dr["favourable_amt"].ToString());
                    ret = true;
                }
                dr.Close();
            }
            // False also when the table has no rows.
            return ret;
        }
        #endregion

        #endregion

        #region 储值卡充值
        /// <summary>
        /// 储值卡充值
        /// </summary>
        /// <param name="model"></param>
        /// <param name="saveMoney"></param>
        /// <param name="errMsg"></param>
        /// <param name="retFlowNO"></param>
        /// <returns></returns>
        public bool SaveMoney(t_rm_vip_info model, decimal saveMoney, out string errMsg, out string retFlowNO)
        {
            // Both out values must be set on every path; errMsg stays empty on success or when the
            // final write returns zero.
            errMsg = string.Empty;
            
            // mResidualAmt holds the decrypted balance for arithmetic, and mOldResidualAmt holds
            // the stored encrypted text, which is needed for the guarded UPDATE.
            decimal mResidualAmt = 0;
            string mOldResidualAmt = string.Empty;
            string  mFlowNo=string.Empty;
            // One timestamp is shared by the model and both inserted rows, so the save-list and
            // pay-flow records carry the same time.
            DateTime dt = System.DateTime.Now;
            model.DtMakeTime = dt;

            #region 取出原储值卡余额

            // The current balance is read outside the write batch; the UPDATE below checks that it
            // has not changed since this read.
            string strSql = @"select residual_amt from t_rm_vip_info where  card_id = @card_id ";

            using (SqlDataReader sdr = DbHelper.Instance.GetReader(strSql,
                new SqlParameter("@card_id", model.card_id)))
            {
                // A NULL residual_amt reads as "" through DBNull.ToString(), which matches
                // isnull(residual_amt,'') in the UPDATE guard.
                if (sdr.Read())
                {
                    mOldResidualAmt = sdr["residual_amt"].ToString();
                    mResidualAmt = ComFunc.DecryptMoney(mOldResidualAmt);
                }
                else
                {
                    // An unknown card_id ends the method before any sheet number is generated or
                    // any write is queued.
                    errMsg = "读取充值卡余额失败！";
                }
                sdr.Close();
            }
            #endregion
            
            // The failed read is detected through errMsg, because the reader had to be closed
            // before returning.
            if (!string.IsNullOrEmpty(errMsg)) 
            {
                retFlowNO = "";
                return false;
            }

            // The sheet number is generated before the batch runs and links the save-list row to
            // the pay-flow row.
            mFlowNo = ComFunc.GetSheetNo("PT", AppInfo.BranchNo);
            // retFlowNO is set here, before the batch executes, so the caller receives this number
            // even when ExecuteSqlTran then reports failure.
            retFlowNO = mFlowNo; //返回单号
            List<CommandInfo> cmds = new List<CommandInfo>();

            // Worked example: a stored balance that decrypts to 100 plus a saveMoney of 50 gives
            // 150. That value is written encrypted to the card and in plain form to remain_amt.
            mResidualAmt += saveMoney;
            // The model is updated in memory before the database write, so after a failed call it
            // shows the new balance even though the stored one did not change.
            model.residual_amt = mResidualAmt.ToString();
            
            #region 语句1--更新t_rm_vip_info.save_amt & residual_amt

            // save_amt grows by the top-up, with NULL treated as 0. The WHERE clause also requires
            // the stored encrypted balance to equal the text read earlier; if another writer
            // changed it in between, this statement matches no rows.
            strSql = @"update t_rm_vip_info set save_amt = isnull(save_amt,0) + @save_amt, residual_amt = @residual_amt where card_id = @card_id and isnull(residual_amt,'') = @old_residual_amt ";

            // The new balance is encrypted with ComFunc.EncryptMoney before binding. The old value
            // is bound exactly as read, so the comparison is done on encrypted text.
            CommandInfo cmdUpInfo = new CommandInfo(strSql, new SqlParameter[] {
                new SqlParameter("@save_amt", saveMoney),
                new SqlParameter("@residual_amt", ComFunc.EncryptMoney(mResidualAmt.ToString())),
                new SqlParameter("@old_residual_amt", mOldResidualAmt),
                new SqlParameter("@card_id", model.card_id) },
                EffentNextType.SqlNoClearAndNoExecuteEqualZero);
             
            cmds.Add(cmdUpInfo);
            #endregion

            #region 语句2--插入储值记录 t_rm_vip_savelist

            // Adds the top-up record with db_flag 1, oper_type "4" and the description literal.
            strSql = @"insert into t_rm_vip_savelist
                                    (card_id,card_no,card_type,branch_no,flow_no,db_flag,consum_amt,
                                        remain_amt,oper_des,oper_type, oper_id,ope_date,real_amt,fav_amt,memo) 
                    values(@card_id,@card_no,@card_type,@branch_no,@flow_no,@db_flag,@consum_amt,
                                        @remain_amt,@oper_des,@oper_type,@oper_id,@oper_date,@real_amt,@fav_amt,@memo) ";
            // consum_amt holds the amount added, remain_amt holds the plain balance after the
            // top-up, and real_amt and fav_amt come from the model's RealMoney and FavMoney.
            CommandInfo cmdVipList = new CommandInfo(strSql, new SqlParameter[] {
                new SqlParameter("@card_id", model.card_id),
                new SqlParameter("@card_no", model.card_no),
                new SqlParameter("@card_type", model.card_type),
                new SqlParameter("@branch_no", AppInfo.BranchNo),
                new SqlParameter("@flow_no", mFlowNo),
                new SqlParameter("@db_flag", 1),
                new SqlParameter("@consum_amt", saveMoney),
                new SqlParameter("@remain_amt", mResidualAmt),
                new SqlParameter("@oper_des", "储值卡充值"),
                new SqlParameter("@oper_type", "4"),
                new SqlParameter("@oper_id", AppInfo.OperId),
                new SqlParameter("@oper_date", dt),
                new SqlParameter("@real_amt", model.RealMoney),
                new SqlParameter("@fav_amt", model.FavMoney),
                new SqlParameter("@memo" , model.memo) },
                EffentNextType.SqlNoClearAndNoExecuteEqualZero);

            cmds.Add(cmdVipList);
            #endregion

            #region 语句3--向收款流水表(t_rm_payflow)添加收款信息

            // Records the payment in the pay-flow table under the same flow number as the
            // save-list row.
            strSql = @"insert into t_rm_payflow 
                              (flow_id, flow_no, sale_amount, branch_no, pay_way, sell_way, card_no, coin_no, coin_rate, 
                                        pay_amount,oper_id, oper_date, memo,voucher_no,shift_no)
                     values  (@flow_id, @flow_no, @sale_amount, @branch_no, @pay_way, @sell_way, @card_no, @coin_no, @coin_rate, 
                                        @pay_amount,@oper_id,@oper_date, @memo,@voucher_no,@shift_no) ";
            // sale_amount is the amount credited to the card, while pay_amount is model.RealMoney.
            // The card_no column receives model.card_id, and voucher_no and shift_no are empty
            // strings.
            CommandInfo cmdPayFlow = new CommandInfo(strSql, new SqlParameter[] {
                new SqlParameter("@flow_id", 1),
                new SqlParameter("@flow_no", mFlowNo), 
                new SqlParameter("@sale_amount",saveMoney),
                new SqlParameter("@branch_no", AppInfo.BranchNo), 
                new SqlParameter("@pay_way","RMB"), 
                new SqlParameter("@sell_way","A"), 
                new SqlParameter("@card_no", model.card_id),            
                new SqlParameter("@coin_no", "RMB"), 
                new SqlParameter("@coin_rate", "1"), 
                new SqlParameter("@pay_amount", model.RealMoney),
                new SqlParameter("@oper_id", AppInfo.OperId), 
                new SqlParameter("@oper_date", dt), 
                new SqlParameter("@memo", "储值卡充值"),
                new SqlParameter("@voucher_no",""),
                new SqlParameter("@shift_no","") },
                EffentNextType.SqlNoClearAndNoExecuteEqualZero);
            cmds.Add(cmdPayFlow);
            #endregion
         
            // All three commands are passed in one call, in the order update, save-list, pay-flow.
            // The method returns true only when ExecuteSqlTran returns a positive number.
            return DbHelper.Instance.ExecuteSqlTran(cmds) > 0;
        }
        #endregion

        #region  设置会员消费已成功 update t_rm_vip_info set com_flag   
        /// <summary>
        /// 设置会员消费已成功
        /// </summary>
        /// <param name="cardID"></param>
        /// <returns></returns>
        public bool UpdateComFlag(string cardID)
        {
            // The card id is placed directly into the SQL text with each single quote doubled,
            // e.g. O'1 becomes O''1, and null is treated as "". com_flag is set to '1' whatever
            // its previous value.
            string strSql = "update t_rm_vip_info set com_flag='1' where card_id ='" + (cardID ?? "").Replace("'", "''") + "' ";
            
            // True when at least one row was updated; an unknown card_id returns false.
            return DbHelper.Instance.ExecuteSql(strSql) > 0;
        }
        #endregion

        #region 获取会员是否消费成功 com_flag
        /// <summary>
        /// 获取会员是否消费成功 com_flag
        /// </summary>
        /// <param name="cardId"></param>
        /// <returns></returns>
        public string GetOneVipComflag(string cardId)
        {
            // "" is returned when no row matches, which lets a caller tell an unknown card apart
            // from a NULL flag, which returns "0".
            string ret = "";

            // top 1 limits the result to a single row if card_id is not unique.
            string strSql = "select top 1 com_flag  from t_rm_vip_info  where card_id = @card_id ";

            using (SqlDataReader dr = DbHelper.Instance.GetReader(strSql,
                new SqlParameter("@card_id", cardId)))
            {
                // When no row is read, ret stays "".
                if (dr.Read())
                {
                    // A NULL com_flag arrives as DBNull.Value, so this branch separates stored
                    // values from NULL.
                    if (dr["com_flag"] != null && dr["com_flag"] != DBNull.Value)
                    {
                        ret = dr["com_flag"].ToString();
                    }
                    else
                    {
                        // A NULL flag is reported as "0".
                        ret = "0";
                    }
                }
                dr.Close();
            }
            // Returns the raw com_flag text, "0" for NULL, or "" for no row.
            return ret;
        }
        #endregion
    }
}
