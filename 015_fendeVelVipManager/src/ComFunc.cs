/*
 * Provides static helpers for the member-card module: reversible scrambling of money strings, IC
 * card reader operations, system-parameter lookup and daily document numbering. WriteCardNoToIC,
 * GetCardNoFromIC and BlankOut each call CheckICParm first. It resolves card type, baud rate and
 * port from local config, falling back to the t_sys_system table through GetSysParm. Each of these
 * methods then builds the matching Device reader, calls Init and performs one card operation.
 * GetSheetNo relies on GetSheetValue, which advances a per-sheet, per-branch counter in
 * t_sys_sheetno_flow. That counter restarts each day and skips numbers already present in
 * t_rm_payflow.
 */
using System;
using System.Text;
using System.Windows.Forms;

using fendeVel.Infrastructure;
using System.Data.SqlClient;

namespace fendeVel.VipManager
{
    /// <summary>
    /// Holds no state of its own; every member is static and works only through the database,
    /// configuration and card-reader objects it reaches.
    /// </summary>
    public class ComFunc
    {
        /// <summary>
        /// 加密金额，只对金额域进行保密
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static string EncryptMoney(string source)
        {
            decimal m = 0;
            source = source.Trim();

            if (source == null || source == "")
            {
                return "";
            }
            if (!decimal.TryParse(source, out m))
            {
                return "";
            }
            // Scaling by 10000 moves up to four decimal places into the integer part before the
            // text is scrambled. DecryptMoney divides by the same factor. Decimal multiplication
            // keeps the input's scale, so "1.5" becomes "15000.0", not "15000".
            m = m * 10000;
            source = m.ToString().Trim();
            char[] chr = source.ToCharArray();
            // Reverses the array in place by swapping each index in the first half with its
            // mirror. In an odd-length string the middle character stays put. Example: "120000"
            // becomes "000021".
            for (int i = 0; i < chr.Length; i++)
            {
                if (!(i > (chr.Length / 2 - 1)))
                {
                    char temp = chr[i];
                    chr[i] = chr[chr.Length - 1 - i];
                    chr[chr.Length - 1 - i] = temp;
                }
            }
            StringBuilder sb = new StringBuilder();
            // Shifts each character's code by (length - j - 3) * 2, so the first characters move
            // up the most and the last move down by 4. For "000021" (length 6) the shifts are +6,
            // +4, +2, 0, -2, -4, which gives "64200-".
            for (int j = 0; j < chr.Length; j++)
            {
                char c = Convert.ToChar(Convert.ToInt16(chr[j]) + (chr.Length - (j + 1) - 2) * 2);
                sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// 解密金额，只对金额域进行解密
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static decimal DecryptMoney(string source)
        {
            source = source.Trim();

            // A bare "0" short-circuits to 0 without being unscrambled.
            if (string.IsNullOrEmpty(source) || source == "0")
            {
                return 0;
            }
            char[] chr = source.ToCharArray();
            int clen = chr.Length;
            StringBuilder sb = new StringBuilder();
            // The shift per position must match the encrypt loop exactly, since both are computed
            // from the same string length.
            for (int i = 0; i < clen; i++)
            {
                char c = Convert.ToChar(Convert.ToInt16(chr[i]) - (clen - (i + 1) - 2) * 2);
                sb.Append(c);
            }
            chr = sb.ToString().ToCharArray();
            for (int i = 0; i < chr.Length; i++)
            {
                if (!(i > (chr.Length / 2 - 1)))
                {
                    char temp = chr[i];
                    chr[i] = chr[chr.Length - 1 - i];
                    chr[chr.Length - 1 - i] = temp;
                }
            }
            decimal money = 0;
            decimal.TryParse(new string(chr), out money);
            money = money / 10000;
            return money;
        }


        /// <summary>
        /// Checks the four reader settings in a fixed order: card type, reader type, baud rate,
        /// then port. It stops at the first missing or invalid one and puts a user-facing message
        /// in msg. Each out value is assigned only after its own check passes, so on failure the
        /// later refs keep their caller's values.
        /// </summary>
        public static bool CheckICParm(ref string icType, ref string rdType, ref int rdbaud, ref string rdcom, ref string msg)
        {
            string vS;

            // A non-empty local config value takes priority; the database value is consulted only
            // when config is blank. The sentinel default "NONE" marks the setting as absent.
            string conf_sys = Gfunc.GetConfigValue("pos_save_ictype", "").Trim();
            if (conf_sys.Length > 0)
            {
                vS = conf_sys;
            }
            else
            {
                vS = ComFunc.GetSysParm("pos_save_ictype", "NONE").Trim();
            }
            if (vS == "NONE")
            {
                msg = "IC卡类型不能为空，请至[会员发卡]中进行[读卡器设置]！";
                return false;
            }
            else
            {
                icType = vS;
            }

            conf_sys = Gfunc.GetConfigValue("pos_save_Read_type", "").Trim();
            if (conf_sys.Length > 0)
            {
                vS = conf_sys;
            }
            else
            {
                vS = ComFunc.GetSysParm("pos_save_Read_type", "NONE").Trim();
            }
            if (vS == "NONE")
            {
                msg = "读卡器类型不能为空，请至[会员发卡]中进行[读卡器设置]！";
                return false;
            }
            else
            {
                rdType = vS;
            }

            conf_sys = Gfunc.GetConfigValue("pos_save_Read_s", "");
            int rdbaudnew;
            // The config baud rate is used only when it parses as an integer; otherwise the
            // database value applies. The database fallback defaults to 9600, so a missing row
            // does not fail the check.
            if (conf_sys.Length > 0 && int.TryParse(conf_sys, out rdbaudnew))
            {
                vS = conf_sys;
            }
            else
            {
                vS = ComFunc.GetSysParm("pos_save_Read_s", "9600").Trim();
            }
            if (vS == "")
            {
                msg = "IC卡波特率不能为空，请至[会员发卡]中进行[读卡器设置]！";
                return false;
            }
            else
            {
                // rdbaud receives the parsed value directly; a non-numeric value yields the
                // integer error message.
                if (!int.TryParse(vS, out rdbaud))
                {
                    msg = "IC卡波特率须为整数，请至[会员发卡]中进行[读卡器设置]！";
                    return false;
                }
            }

            // Unlike the type settings, the config values for baud and port are not trimmed before
            // use.
            conf_sys = Gfunc.GetConfigValue("pos_save_Read_Coe", "");
            if (conf_sys.Length > 0)
            {
                vS = conf_sys;
            }
            else
            {
                vS = ComFunc.GetSysParm("pos_save_Read_Coe", "NONE").Trim();
            }
            if (vS == "NONE")
            {
                msg = "读卡器接口不能为空，请至[会员发卡]中进行[读卡器设置]！";
                return false;
            }
            else
            {
                rdcom = vS;
            }


            return true;

        }

        //设置卡号
        public static bool WriteCardNoToIC(ref string cardNo, ref string msg)
        {
            string icType = string.Empty;
            string rdType = string.Empty;
            string rdcom = string.Empty;
            string Key = string.Empty;
            int rdbaud = 0;

            //检验读卡器参数
            if (!ComFunc.CheckICParm(ref icType, ref rdType, ref rdbaud, ref rdcom, ref msg))
            {
                return false;
            }


            // Only M1 cards get a key from the "M1" system parameter; the SLE readers are
            // initialised with an empty key.
            if (icType == "M1")
            {
                Key = ComFunc.GetSysParm("M1", "").Trim();
            }
            try
            {
                Device.IReadWriter rw = null;
                // The reader class is chosen by icType. Any other type leaves rw null, so Init
                // throws and the error goes to the catch below.
                if (icType == "M1")
                {
                    rw = new fendeVel.VipManager.Device.RW_X86_MW_RF35LT_M1();
                }
                else if (icType == "SLE4442")
                {
                    rw = new fendeVel.VipManager.Device.RW_SLE4442();
                }
                else if (icType == "SLE4428")
                {
                    rw = new fendeVel.VipManager.Device.RW_SLE4428();
                }

                rw.Init(rdcom, rdbaud, Key);
                rw.SetCardId(cardNo);
            }
            catch (Exception exp)
            {
                // This method reports failures through a message box, not through msg as the other
                // card methods do.
                MessageBox.Show(exp.Message, AppInfo.AppName);
                return false;
            }

            return true;

        }

        //获取卡号
        public static bool GetCardNoFromIC(ref string cardNo, ref string msg, string isRedORWrite)
        {
            string icType = string.Empty;
            string rdType = string.Empty;
            string rdcom = string.Empty;
            string Key = string.Empty;
            int rdbaud = 0;

            if (!ComFunc.CheckICParm(ref icType, ref rdType, ref rdbaud, ref rdcom, ref msg))
            {
                return false;
            }

            try
            {
                Device.IReadWriter rw = null;
                if (icType == "M1")
                {
                    Key = ComFunc.GetSysParm("M1", "").Trim();
                    rw = new fendeVel.VipManager.Device.RW_X86_MW_RF35LT_M1();
                    rw.Init(rdcom, rdbaud, Key);
                }
                else if (icType == "SLE4442")
                {
                    rw = new fendeVel.VipManager.Device.RW_SLE4442();
                    rw.Init(rdcom, rdbaud, Key);

                    //SLE4442写卡密码一定会从密码口1写，所以密码器密码错误为正常现象
                    if (isRedORWrite == "Write")
                    {
                        try
                        {
                            if (!((Device.RW_SLE4442)rw).SetIcrwPass())
                            {
                                msg = "写卡失败！";
                                return false;
                            }
                        }
                        catch (Exception exp)
                        {
                            // One specific exception text from SetIcrwPass is tolerated, and
                            // execution goes on to read the card ID. Any other exception message
                            // is passed back in msg.
                            if (!exp.Message.Equals("已发卡或是不合法卡，请换卡！"))
                            {
                                msg = exp.Message;
                                return false;
                            }
                        }

                    }
                }
                else if (icType == "SLE4428")
                {
                    rw = new fendeVel.VipManager.Device.RW_SLE4428();
                    rw.Init(rdcom, rdbaud, Key);
                    if (isRedORWrite == "Write")
                    {
                        try
                        {
                            if (!((Device.RW_SLE4428)rw).SetIcrwPass())
                            {
                                msg = "写卡失败！";
                                return false;
                            }
                        }
                        catch (Exception exp)
                        {
                            if (!exp.Message.Equals("已发卡或是不合法卡，请换卡！"))
                            {
                                msg = exp.Message;
                                return false;
                            }
                        }
                    }
                }

                // Reached for every card type, after the optional password step; a failure here
                // falls into the generic handler.
                cardNo = rw.GetCardId();
            }
            catch (Exception)
            {
                // Any unexpected exception, including an unrecognised card type leaving rw null,
                // is reported with the same generic failure text.
                msg = "写卡失败！";
                return false;
            }

            return true;

        }

        public static bool BlankOut(string cardNo, ref string msg)
        {
            string icType = string.Empty;
            string rdType = string.Empty;
            string rdcom = string.Empty;
            string Key = string.Empty;
            int rdbaud = 0;

            if (!ComFunc.CheckICParm(ref icType, ref rdType, ref rdbaud, ref rdcom, ref msg))
            {
                return false;
            }

            if (icType == "M1")
            {
                Key = ComFunc.GetSysParm("M1", "").Trim();
            }

            try
            {
                // Defaults to the M1 reader and replaces it only for the two SLE types. Any card
                // type other than these is therefore handled as M1.
                Device.IReadWriter rw = new fendeVel.VipManager.Device.RW_X86_MW_RF35LT_M1();
                if (icType == "SLE4442")
                {
                    rw = new fendeVel.VipManager.Device.RW_SLE4442();
                }
                else if (icType == "SLE4428")
                {
                    rw = new fendeVel.VipManager.Device.RW_SLE4428();
                }
                rw.Init(rdcom, rdbaud, Key);
                rw.BlankOut(cardNo);
            }
            catch (Exception exp)
            {
                msg = exp.Message;
                return false;
            }

            return true;

        }

        /// <summary>
        /// 取系统配置变量值
        /// </summary>
        /// <param name="sysVarId">变量ID</param>
        /// <param name="defaultStr">默认值</param>
        /// <returns>配置值</returns>
        public static string GetSysParm(string sysVarId, string defaultStr)
        {
            string ret = defaultStr;
            string strSql = "select sys_var_value from t_sys_system where sys_var_id=@sys_var_id ";

            // Reads only the first matching row; if no row exists, defaultStr is returned. A
            // database null becomes an empty string through ToString.
            using (SqlDataReader dr = DbHelper.Instance.GetReader(strSql, new SqlParameter("@sys_var_id", sysVarId)))
            {
                if (dr.Read())
                {
                    ret = dr["sys_var_value"].ToString();
                }
                dr.Close();
            }
            return ret;
        }

        /// <summary>
        /// Returns only the new sequence number as text, not the full sheet number, and persists it
        /// as the counter for sheetId and branchID. An empty sheetId skips all work and returns "".
        /// </summary>
        public static string GetSheetValue(string sheetId, string branchID)
        {
            int maxvalue = 1;
            string sheetno = "";
            string strSql = string.Empty;
            StringBuilder strSqlflow = new StringBuilder();
            string seqvaluetemp = "";
            if (sheetId != "")
            {
                strSqlflow.Append(" SELECT sheet_value ");
                strSqlflow.Append(" FROM t_sys_sheetno_flow    ");
                strSqlflow.Append(" WHERE sheet_id ='" + sheetId + "' ");
                strSqlflow.Append(" and branch_no='" + branchID + "' ");

                // No counter row yet: a new one is inserted with value 1 and today's time, and "1"
                // is returned. strSql is cleared so the later update is skipped unless a collision
                // is found.
                if (DbHelper.Instance.GetSingle(strSqlflow.ToString()) == null)
                {
                    strSql = "insert into t_sys_sheetno_flow(sheet_id,branch_no,sheet_value,temp_value,last_time)";
                    strSql += "values('" + sheetId + "','" + branchID + "','1','0',getdate())";
                    DbHelper.Instance.GetSingle(strSql.ToString());
                    strSql = string.Empty;
                    sheetno = sheetId + branchID + DateTime.Now.ToString("yyMMdd") + "0001";
                    seqvaluetemp = "1";
                }
                else
                {
                    seqvaluetemp = DbHelper.Instance.GetSingle(strSqlflow.ToString()).ToString();
                    string nowtime = DateTime.Now.ToString("yyyy-MM-dd");
                    // Style 121 yields "yyyy-mm-dd" in its first ten characters, which matches
                    // nowtime's format. The counter therefore continues only when its last use was
                    // today.
                    string lasttime = DbHelper.Instance.GetSingle("SELECT convert(char(10),last_time,121) FROM t_sys_sheetno_flow  WHERE sheet_id ='" + sheetId + "' and branch_no='" + branchID + "'").ToString();
                    if (nowtime == lasttime)
                    {

                        maxvalue = int.Parse(seqvaluetemp);
                        // A stored 0 is treated as 1, so the next number issued is 2. Example: a
                        // stored 41 updates to 42 and yields suffix "0042".
                        if (maxvalue == 0)
                        {
                            maxvalue = 1;
                        }
                        if (maxvalue < 9999)
                        {

                            strSql = "Update t_sys_sheetno_flow set sheet_value = " + (maxvalue + 1) + ",last_time=getdate()  WHERE sheet_id ='" + sheetId + "'and branch_no='" + branchID + "'";

                            seqvaluetemp = (maxvalue + 1).ToString();

                        }
                        else
                        {
                            // After 9999 the counter wraps to 1 on the same day.
                            strSql = "Update t_sys_sheetno_flow set sheet_value = 1,last_time=getdate() WHERE sheet_id ='" + sheetId + "'and branch_no='" + branchID + "'";

                            seqvaluetemp = "1";
                        }

                        sheetno = sheetId + branchID + DateTime.Now.ToString("yyMMdd") + seqvaluetemp.PadLeft(4, '0');
                    }
                    else
                    {

                        // The first call on a new day restarts at 1 regardless of the stored
                        // value.
                        sheetno = sheetId + branchID + DateTime.Now.ToString("yyMMdd") + "0001";
                        strSql = "Update t_sys_sheetno_flow set sheet_value = 1,last_time=getdate() WHERE sheet_id ='" + sheetId + "'and branch_no='" + branchID + "'";

                        seqvaluetemp = "1";

                    }
                }
                string table = string.Empty;
                string noname = string.Empty;
                table = "t_rm_payflow";
                noname = "flow_no";
                // Guards against reusing a number already present as a flow_no in t_rm_payflow.
                string sqlTemp = "select count(1) from " + table + " where " + noname + "='" + sheetno + "'";
                if (DbHelper.Instance.Exists(sqlTemp))
                {
                    sqlTemp = "select max(" + noname + ") from " + table + " where " + noname + " like'" + sheetId + branchID + DateTime.Now.ToString("yyMMdd") + "%'";
                    string maxvalue_S = DbHelper.Instance.GetSingle(sqlTemp).ToString().Trim();
                    // On a collision, the highest flow_no with today's prefix is found and its
                    // suffix after the prefix is parsed. Numbering continues at that value plus
                    // one, and the counter is overwritten with it. Example: if "0042" exists and
                    // the maximum suffix is 0057, the result is 58.
                    maxvalue = int.Parse(maxvalue_S.Substring((sheetId + branchID + DateTime.Now.ToString("yyMMdd")).Length)) + 1;
                    sheetno = sheetId + branchID + DateTime.Now.ToString("yyMMdd") + maxvalue.ToString().PadLeft(4, '0');
                    strSql = "Update t_sys_sheetno_flow set sheet_value = '" + maxvalue + "',last_time=getdate() WHERE sheet_id ='" + sheetId + "'and branch_no='" + branchID + "'";
                    seqvaluetemp = maxvalue.ToString();
                }

                // The counter is written back only when a branch above set strSql.
                if (strSql != string.Empty)
                {
                    DbHelper.Instance.ExecuteSql(strSql);
                }
            }

            return seqvaluetemp;
        }
        /// <summary>
        /// Builds sheetType + branchID + yyMMdd + a four-digit, zero-padded sequence from
        /// GetSheetValue, which also advances the stored counter. A blank sequence, returned only
        /// for an empty sheetType, falls back to suffix "0001".
        /// </summary>
        public static string GetSheetNo(string sheetType, string branchID)
        {
            string sheetno = sheetType + branchID + DateTime.Now.ToString("yyMMdd") + "0001";
            string maxvalue = GetSheetValue(sheetType, branchID);
            if (maxvalue.Trim() != "")
            {
                sheetno = sheetType + branchID + DateTime.Now.ToString("yyMMdd") + maxvalue.PadLeft(4, '0');
            }
            return sheetno;
        }
    }
}
