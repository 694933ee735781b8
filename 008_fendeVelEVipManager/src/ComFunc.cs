/*
 * Shared helpers: a native check-string routine, a reversible character-shift encoding for money
 * amounts, and routines that drive IC and magnetic-stripe card readers. Each reader routine first
 * resolves its settings through CheckICParm or CheckMagParm. Those prefer the local config value
 * and fall back to a database system value through GetSysParm. The routine then picks a Device
 * implementation by card and reader type, calls Init and performs its operation. Most routines
 * report failure through the ref msg string and a false return; WriteCardNoToIC and MakCard show
 * the exception text in a message box instead.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using fendeVel.Infrastructure;
using fendeVel.EVipManager.MOD;
namespace fendeVel.EVipManager
{
    public class ComFunc
    {
        /// <summary>
        /// Native routine that fills sbBuffer; size tells it the buffer's capacity.
        /// </summary>
        [DllImport(@"posQcloud.dll", EntryPoint = "of_data_encrypt", CharSet = CharSet.Ansi)]
        private static extern int of_data_encrypt(
            string no,
            string time,
            double amt,
            StringBuilder sbBuffer,
            int size
            );


        /// <summary>
        /// 生成加密串
        /// </summary>
        /// <param name="billno">单据编号</param>
        /// <param name="operdate">当前时间</param>
        /// <param name="deci_Payamt">信用卡的支付金额，如果不是该类型，则传 0</param>
        /// <returns></returns>
        public static string Of_data_encrypt(string billno, DateTime operdate, decimal deci_Payamt)
        {
            // A capacity of 128 matches the size argument passed below, so the native routine is
            // told the real buffer length.
            StringBuilder sbChippedStr = new StringBuilder(128);
            double dbPayamt = 0;
            try
            {
                dbPayamt = Convert.ToDouble(deci_Payamt);
                // The time is passed as a 14-digit yyyyMMddHHmmss string and the amount as a
                // double.
                of_data_encrypt(billno, operdate.ToString("yyyyMMddHHmmss"), dbPayamt, sbChippedStr, 128);
            }
            catch { }
            // Trailing NUL characters left in the buffer by the native call are stripped.
            return sbChippedStr.ToString().TrimEnd('\0');
        }

        /// <summary>
        /// 加密金额，先乘以100进制，再转成字符
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static string EncryptMoney(string source)
        {
            // Empty or non-numeric input yields an empty string rather than an exception. source
            // must not be null, because Trim runs before the empty check.
            decimal decSource = 0;
            source = source.Trim();
            if (string.IsNullOrEmpty(source))
            {
                return "";
            }
            if (!decimal.TryParse(source, out decSource))
            {
                return "";
            }
            // Scales by 10000 so up to four decimal places become integer digits, e.g. 12 becomes
            // 120000. A fractional input keeps its decimal scale, so 1.5 becomes "15000.0" and the
            // point is encoded too.
            decSource = decSource * 10000;
            source = decSource.ToString().Trim();
            #region 颠倒字符串

            char[] chArray = source.ToCharArray();
            // Swaps only while i is in the first half, so the array is reversed exactly once. An
            // odd length leaves the middle character in place.
            for (int i = 0; i < chArray.Length; i++)
            {
                if (i <= chArray.Length / 2 - 1)
                {
                    char temp = chArray[i];
                    chArray[i] = chArray[chArray.Length - 1 - i];
                    chArray[chArray.Length - 1 - i] = temp;
                }
            }

            #endregion
            StringBuilder sbRet = new StringBuilder();
            for (int i = 0; i < chArray.Length; i++)
            {
                // Each character is shifted by (length - i - 3) * 2. For "000021" (length 6) the
                // shifts are 6, 4, 2, 0, -2, -4, giving "64200-". Longer strings push the first
                // shifts higher, and the last shifts are always negative.
                char ch = Convert.ToChar(Convert.ToInt16(chArray[i]) + (chArray.Length - (i + 1) - 2) * 2);
                sbRet.Append(ch);
            }

            return sbRet.ToString();
        }

        /// <summary>
        /// 解密金额
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static decimal DecryptMoney(string source)
        {
            // Empty input or "0" returns 0 without decoding. A null source throws at Trim.
            source = source.Trim();
            if (string.IsNullOrEmpty(source) || source == "0")
            {
                return 0;
            }
            char[] chArray = source.ToCharArray();
            int len = chArray.Length;
            StringBuilder sbRet = new StringBuilder();
            for (int i = 0; i < len; i++)
            {
                // Subtracts the same length-based offsets that EncryptMoney added, so "64200-"
                // becomes "000021". This only round-trips if the encoded string keeps its original
                // length.
                char ch = Convert.ToChar(Convert.ToInt16(chArray[i]) - (len - (i + 1) - 2) * 2);
                sbRet.Append(ch);
            }
            #region 颠倒字符串

            // The shift is undone first and the reversal second, the exact reverse of
            // EncryptMoney's order.
            chArray = sbRet.ToString().ToCharArray();
            for (int i = 0; i < chArray.Length; i++)
            {
                if (i <= chArray.Length / 2 - 1)
                {
                    char temp = chArray[i];
                    chArray[i] = chArray[chArray.Length - 1 - i];
                    chArray[chArray.Length - 1 - i] = temp;
                }
            }

            #endregion
            decimal ret = 0;
            // If the decoded text does not parse, TryParse leaves ret at 0 and the method returns
            // 0. Otherwise "120000" becomes 12 after the division by 10000.
            decimal.TryParse(new string(chArray), out ret);
            ret = ret / 10000;
            return ret;
        }

        /// <summary>
        /// 读取IC卡参数
        /// </summary>
        /// <returns></returns>
        public static bool CheckICParm(ref string icType, ref string rdType, ref int rdbaud, ref string rdcom, ref string msg)
        {
            string svar = string.Empty;
            // A non-empty local config value wins; otherwise the database system value is used,
            // with "NONE" marking it as unset.
            string surlVar = Gfunc.GetConfigValue("pos_save_ictype", "").Trim();
            if (surlVar.Length > 0)
            {
                svar = surlVar;
            }
            else
            {
                svar = GetSysParm("pos_save_ictype", "NONE").Trim();
            }

            if (svar == "NONE")
            {
                msg = "IC卡类型不能为空，请至[会员发卡]中进行[读卡器设置]！";
                return false;
            }
            // The ref outputs are assigned as each setting passes its check, so if a later setting
            // fails, the earlier outputs have already been overwritten.
            icType = svar;
            surlVar = Gfunc.GetConfigValue("pos_save_Read_type", "").Trim();
            if (surlVar.Length > 0)
            {
                svar = surlVar;
            }
            else
            {
                svar = GetSysParm("pos_save_Read_type", "NONE").Trim();
            }
            if (svar == "NONE")
            {
                msg = "读卡器类型不能为空，请至[会员发卡]中进行[读卡器设置]！";
                return false;
            }
            rdType = svar;
            surlVar = Gfunc.GetConfigValue("pos_save_Read_s", "");
            int outVal;
            // A config baud rate is used only if it parses as an integer. Otherwise the database
            // value, defaulting to "9600", is taken and validated again below.
            if (surlVar.Length > 0 && int.TryParse(surlVar, out outVal))
            {
                svar = surlVar;
            }
            else
            {
                svar = GetSysParm("pos_save_Read_s", "9600").Trim();
            }
            if (string.IsNullOrEmpty(svar))
            {
                msg = "IC卡波特率不能为空，请至[会员发卡]中进行[读卡器设置]！";
                return false;
            }
            if (!int.TryParse(svar, out rdbaud))
            {
                msg = "IC卡波特率须为整数，请至[会员发卡]中进行[读卡器设置]！";
                return false;
            }

            // Unlike the type settings, the port value read from config is not trimmed before use.
            surlVar = Gfunc.GetConfigValue("pos_save_Read_Coe", "");
            if (surlVar.Length > 0)
            {
                svar = surlVar;
            }
            else
            {
                svar = GetSysParm("pos_save_Read_Coe", "NONE").Trim();
            }
            if (svar == "NONE")
            {
                msg = "读卡器接口不能为空，请至[会员发卡]中进行[读卡器设置]！";
                return false;
            }
            rdcom = svar;

            return true;
        }


        /// <summary>
        /// 卡号写入IC
        /// </summary>
        /// <param name="cardNo">卡号</param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static bool WriteCardNoToIC(ref string cardNo, ref string msg)
        {
            string icType = string.Empty;
            string rdType = string.Empty;
            string rdcom = string.Empty;
            string M1 = string.Empty;
            int rdBaud = 0;
            if (!CheckICParm(ref icType, ref rdType, ref rdBaud, ref rdcom, ref msg))
            {
                return false;
            }
            // Only M1 cards use the M1 system value; other card types pass an empty string to
            // Init.
            if (icType == "M1")
            {
                M1 = GetSysParm("M1", "").Trim();
            }
            try
            {
                Device.IReadWriter card = null;
                if (icType == "M1")
                {
                    // Starts with the RF35LT M1 reader. The first if swaps it for one named model,
                    // then the separate else-if chain may replace it for the other models. A
                    // reader name matching none of them keeps the default.
                    card = new Device.RW_X86_MW_RF35LT_M1();
                    if (rdType == "龙飞RF-01")
                    {
                        card = new Device.RW_X86_LF_M1();
                    }
                    if (rdType == "德卡D3")
                    {
                        card = new Device.D3_M1();
                    }
                    else if (rdType == "汇卡GH-130Z-CALVIVAN" || rdType == "汇卡GH-230Z-CALVIVAN")
                    {
                        card = new Device.HC_RF_GH_CALVIVAN();
                    }
                    else if (rdType == "明华RF-EYE-U010-WH")
                    {
                        card = new Device.RF_EYE_U010_WH();
                    }
                }
                else if (icType == "SLE4442")
                {
                    card = new Device.RW_SLE4442();
                }
                else if (icType == "SLE4428")
                {
                    card = new Device.RW_SLE4428();
                }
                // Calls Init, then MakCard, then SetCardId with the same cardNo. An icType other
                // than the three handled leaves card null, so Init throws. Any failure is shown in
                // a message box and returns false, leaving msg untouched.
                card.Init(rdcom, rdBaud, M1);
                card.MakCard(cardNo);
                card.SetCardId(cardNo);
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message, RetailGlobal.AppName);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 卡号写入IC
        /// </summary>
        /// <param name="cardId">卡号</param>
        public static void MakCard(string cardId)
        {
            string icType = string.Empty;
            string rdType = string.Empty;
            string rdcom = string.Empty;
            string M1 = string.Empty;
            int rdBaud = 0;

            M1 = GetSysParm("M1", "").Trim();
            try
            {
                Device.IReadWriter card = new Device.RW_X86_MW_RF35LT_M1();
                if (icType == "龙飞RF-01")
                {
                    card = new Device.RW_X86_LF_M1();
                }
                card.Init(rdcom, rdBaud, M1);
                card.MakCard(cardId);
            }
            catch (Exception ee)
            {
                // Exceptions are shown in a message box and not rethrown.
                MessageBox.Show(ee.Message, RetailGlobal.AppName);
            }
        }

        /// <summary>
        /// 读取磁卡参数
        /// </summary>
        /// <returns></returns>
        public static bool CheckMagParm(ref string rdType, ref int rdbaud, ref string rdcom, ref string msg)
        {
            string svar = string.Empty;
            // Uses the same lookup order and the same "NONE" and "9600" defaults as CheckICParm,
            // without the IC card type step.
            string surlVar = Gfunc.GetConfigValue("pos_save_Read_type", "").Trim();
            if (surlVar.Length > 0)
            {
                svar = surlVar;
            }
            else
            {
                svar = GetSysParm("pos_save_Read_type", "NONE").Trim();
            }
            if (svar == "NONE")
            {
                msg = "读卡器类型不能为空，请至[会员发卡]中进行[读卡器设置]！";
                return false;
            }
            rdType = svar;
            surlVar = Gfunc.GetConfigValue("pos_save_Read_s", "");
            int outVal;
            if (surlVar.Length > 0 && int.TryParse(surlVar, out outVal))
            {
                svar = surlVar;
            }
            else
            {
                svar = GetSysParm("pos_save_Read_s", "9600").Trim();
            }
            if (string.IsNullOrEmpty(svar))
            {
                msg = "波特率不能为空，请至[会员发卡]中进行[读卡器设置]！";
                return false;
            }
            if (!int.TryParse(svar, out rdbaud))
            {
                msg = "波特率须为整数，请至[会员发卡]中进行[读卡器设置]！";
                return false;
            }

            surlVar = Gfunc.GetConfigValue("pos_save_Read_Coe", "");
            if (surlVar.Length > 0)
            {
                svar = surlVar;
            }
            else
            {
                svar = GetSysParm("pos_save_Read_Coe", "NONE").Trim();
            }
            if (svar == "NONE")
            {
                msg = "读卡器接口不能为空，请至[会员发卡]中进行[读卡器设置]！";
                return false;
            }
            rdcom = svar;

            return true;
        }

        /// <summary>
        /// 从磁条卡中读取卡号
        /// </summary>
        /// <param name="cardNo">卡号</param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static bool GetCardNoFromMag(ref string cardNo, ref string msg)
        {
            string rdType = string.Empty;
            string rdcom = string.Empty;
            int rdBaud = 0;
            if (!CheckMagParm(ref rdType, ref rdBaud, ref rdcom, ref msg))
            {
                return false;
            }
            Device.MagReadWriter magCard = null;
            long iModuleType = 2;
            try
            {
                // Open return codes differ by model: the first two models count 0 as success,
                // while the third counts 1.
                if (rdType == "HCE-300U")
                {
                    magCard = new Device.HCE_300U();
                    magCard.InitMag(rdcom, rdBaud.TryInt());
                    if (magCard.OpenMag() != 0)
                    {
                        msg = "打开磁卡读写器失败！";
                        return false;
                    }
                }
                else if (rdType == "SJE353HU")
                {
                    magCard = new Device.SJE353HU();
                    magCard.InitMag(rdcom, rdBaud.TryInt());
                    if (magCard.OpenMag() != 0)
                    {
                        msg = "打开磁卡读写器失败！";
                        return false;
                    }
                }
                else if (rdType == "SLE-302HU")
                {
                    magCard = new Device.SLE_302HU();
                    magCard.InitMag(rdcom, rdBaud.TryInt());
                    if (magCard.OpenMag() != 1)
                    {
                        msg = "打开磁卡读写器失败！";
                        return false;
                    }
                }

                // A reader type matching none of the three models leaves magCard null, so this
                // call throws and the catch puts the exception text in msg.
                long result = magCard.ReadMag(iModuleType, ref cardNo);
                // Only a negative result counts as failure. The card number arrives through the
                // ref argument.
                if (result < 0)
                {
                    msg = "读磁卡失败！";
                    return false;
                }
                return true;
            }
            catch (Exception ee)
            {
                msg = ee.Message;
                return false;
            }
            finally
            {
                // Closes the reader on every exit once it has been created, including the early
                // returns when opening fails.
                if (magCard != null)
                {
                    magCard.CloseMag();
                }
            }
        }

        /// <summary>
        /// 卡号写入磁条卡
        /// </summary>
        /// <param name="cardNo">卡号</param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static bool WriteCardNoToMag(ref string cardNo, ref string msg)
        {
            string rdType = string.Empty;
            string rdcom = string.Empty;
            int rdBaud = 0;
            if (!CheckMagParm(ref rdType, ref rdBaud, ref rdcom, ref msg))
            {
                return false;
            }
            Device.MagReadWriter magCard = null;
            long iModuleType = 2;
            try
            {
                // Model selection and open-code checks mirror GetCardNoFromMag.
                if (rdType == "HCE-300U")
                {
                    magCard = new Device.HCE_300U();
                    magCard.InitMag(rdcom, rdBaud.TryInt());
                    if (magCard.OpenMag() != 0)
                    {
                        msg = "打开磁卡读写器失败！";
                        return false;
                    }
                }
                else if (rdType == "SJE353HU")
                {
                    magCard = new Device.SJE353HU();
                    magCard.InitMag(rdcom, rdBaud.TryInt());
                    if (magCard.OpenMag() != 0)
                    {
                        msg = "打开磁卡读写器失败！";
                        return false;
                    }
                }
                else if (rdType == "SLE-302HU")
                {
                    magCard = new Device.SLE_302HU();
                    magCard.InitMag(rdcom, rdBaud.TryInt());
                    if (magCard.OpenMag() != 1)
                    {
                        msg = "打开磁卡读写器失败！";
                        return false;
                    }
                }
                // Writes cardNo with the same module type and the same negative-result failure
                // rule as the read path.
                long result = magCard.WriteMag(iModuleType, cardNo);
                if (result < 0)
                {
                    msg = "写磁卡失败！";
                    return false;
                }
                return true;
            }
            catch (Exception ee)
            {
                msg = ee.Message;
                return false;
            }
            finally
            {
                if (magCard != null)
                {
                    magCard.CloseMag();
                }
            }
        }
        /// <summary>
        /// 从IC中读取卡号
        /// </summary>
        /// <param name="cardNo">卡号</param>
        /// <param name="msg"></param>
        /// <param name="pwd">输入的卡密码</param>
        /// <param name="isRedORWrite">读写标志</param>
        /// <returns></returns>
        public static bool GetCardNoFromIC(ref string cardNo, ref string msg, string pwd, string isRedORWrite)
        {
            string icType = string.Empty;
            string rdType = string.Empty;
            string rdcom = string.Empty;
            string M1 = string.Empty;
            int rdBaud = 0;
            if (!CheckICParm(ref icType, ref rdType, ref rdBaud, ref rdcom, ref msg))
            {
                return false;
            }
            try
            {
                Device.IReadWriter card = null;
                if (icType == "M1")
                {
                    M1 = GetSysParm("M1", "").Trim();
                    card = new Device.RW_X86_MW_RF35LT_M1();
                    if (rdType == "龙飞RF-01")
                    {
                        card = new Device.RW_X86_LF_M1();
                    }
                    else if (rdType == "德卡D3")
                    {
                        card = new Device.D3_M1();
                    }
                    else if (rdType == "汇卡GH-130Z-CALVIVAN" || rdType == "汇卡GH-230Z-CALVIVAN")
                    {
                        card = new Device.HC_RF_GH_CALVIVAN();
                    }
                    else if (rdType == "明华RF-EYE-U010-WH")
                    {
                        card = new Device.RF_EYE_U010_WH();
                    }
                    card.Init(rdcom, rdBaud, M1);
                    // The password check fails only when the M1 system value and pwd are both
                    // non-empty and differ. An empty value on either side skips the check.
                    if (M1.Trim() != "" && pwd.Trim() != "" && M1.Trim() != pwd.Trim())
                    {
                        msg = "后台设置卡密码和输入的卡密码不符合！";
                        return false;
                    }
                }
                else if (icType == "SLE4442")
                {
                    card = new Device.RW_SLE4442();
                    card.Init(rdcom, rdBaud, M1);
                    // For SLE cards, "Write" first sets the reader password. The exception whose
                    // message equals the already-issued text is tolerated so the card ID can still
                    // be read; any other error aborts.
                    if (isRedORWrite == "Write")
                    {
                        try
                        {
                            if (!card.SetIcrwPass())
                            {
                                msg = "写卡失败！";
                                return false;
                            }
                        }
                        catch (Exception ee)
                        {
                            if (ee.Message.Equals("已发卡或是不合法卡，请换卡！"))
                            {

                            }
                            else
                            {
                                msg = ee.Message;
                                return false;
                            }
                        }
                    }
                }
                else if (icType == "SLE4428")
                {
                    card = new Device.RW_SLE4428();
                    card.Init(rdcom, rdBaud, M1);
                    if (isRedORWrite == "Write")
                    {
                        try
                        {
                            if (!card.SetIcrwPass())
                            {
                                msg = "写卡失败！";
                                return false;
                            }
                        }
                        catch (Exception ee)
                        {
                            if (ee.Message.Equals("已发卡或是不合法卡，请换卡！"))
                            {

                            }
                            else
                            {
                                msg = ee.Message;
                                return false;
                            }
                        }
                    }
                }

                // Reached for every card type that passed setup. An unhandled icType leaves card
                // null, so this throws into the outer catch.
                cardNo = card.GetCardId();
            }
            catch (Exception ee)
            {
                msg = ee.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// 功能说明：校验成功清除后台配置的密码
        /// </summary>
        /// <param name="cardNo">卡号</param>
        /// <param name="msg">错误消息</param>
        /// <returns></returns>
        public static bool BlankOut(string cardNo, ref string msg)
        {
            string icType = string.Empty;
            string rdType = string.Empty;
            string rdcom = string.Empty;
            string M1 = string.Empty;
            int rdBaud = 0; ;
            if (!CheckICParm(ref icType, ref rdType, ref rdBaud, ref rdcom, ref msg))
            {
                return false;
            }

            //获取所配置卡密码
            M1 = GetSysParm("M1", "").Trim();
            try
            {
                // The reader is chosen from rdType among the M1-family devices only, whatever
                // icType was resolved.
                Device.IReadWriter card = new Device.RW_X86_MW_RF35LT_M1();
                if (rdType == "龙飞RF-01")
                {
                    card = new Device.RW_X86_LF_M1();
                }
                else if (rdType == "明华RF-EYE-U010-WH")
                {
                    card = new Device.RF_EYE_U010_WH();
                }
                card.Init(rdcom, rdBaud, M1);
                // cardNo is passed as given. An exception from Init or BlankOut becomes msg and a
                // false return.
                card.BlankOut(cardNo);
            }
            catch (Exception ee)
            {
                msg = ee.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// 取参数
        /// </summary>
        /// <param name="sysVarId"></param>
        /// <returns></returns>
        public static string GetSysParm(string sysVarId, string defaultStr)
        {
            string parmVal = defaultStr;
            // The default is only passed through; the result is whatever GetDBSystemValue returns.
            parmVal = RetailGlobal.ServerBll.GetDBSystemValue(sysVarId, defaultStr);
            return parmVal;
        }

        /// <summary>
        /// 功能说明:从IC读取密码
        /// </summary>
        /// <param name="cardpwd">卡密码</param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static bool GetCardPwd(ref string cardpwd, ref string msg)
        {
            string icType = string.Empty;
            string rdType = string.Empty;
            string rdcom = string.Empty;
            string M1 = string.Empty;
            int rdBaud = 0;
            if (!CheckICParm(ref icType, ref rdType, ref rdBaud, ref rdcom, ref msg))
            {
                return false;
            }
            // SLE card types return success without reading anything, leaving cardpwd as the
            // caller passed it.
            if (icType == "SLE4442" || icType == "SLE4428")
            {
                return true;
            }
            M1 = GetSysParm("M1", "").Trim();
            try
            {
                Device.IReadWriter card = new Device.RW_X86_MW_RF35LT_M1();
                if (rdType == "龙飞RF-01")
                {
                    card = new Device.RW_X86_LF_M1();
                }
                else if (rdType == "明华RF-EYE-U010-WH")
                {
                    card = new Device.RF_EYE_U010_WH();
                }
                card.Init(rdcom, rdBaud, M1);
                // The password comes from the card itself. Init has already received the
                // configured M1 value.
                cardpwd = card.GetCardPass();
            }
            catch (Exception ee)
            {
                msg = ee.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// 功能说明：输入不正确的卡密码时固定次数后锁卡
        /// </summary>
        /// <param name="cardId">卡号</param>
        /// <param name="msg">返回消息</param>
        /// <returns></returns>
        public static bool outpwd(ref string cardId, ref string msg, string pwd)
        {
            string icType = string.Empty;
            string rdType = string.Empty;
            string rdcom = string.Empty;
            string M1 = string.Empty;
            int rdBaud = 0;
            if (!CheckICParm(ref icType, ref rdType, ref rdBaud, ref rdcom, ref msg))
            {
                return false;
            }
            if (icType == "SLE4442" || icType == "SLE4428")
            {
                msg = "SLE4442、SLE4428类型卡不支持此功能！";
                return false;
            }
            M1 = GetSysParm("M1", "").Trim();
            // Stricter than GetCardNoFromIC: if either the system value or pwd is non-empty, both
            // must match. For example, an empty system value with pwd "123" fails here.
            if (M1.Trim() != "" || pwd.Trim() != "")
            {
                if (M1.Trim() != pwd.Trim())
                {
                    msg = "后台设置卡密码和输入的卡密码不符合！";
                    return false;
                }
            }
            try
            {
                if (rdType == "龙飞RF-01")
                {
                    Device.IReadWriter card = null;
                    card = new Device.RW_X86_LF_M1();
                    card.Init(rdcom, rdBaud, M1);
                    card.BlankOut(cardId);
                }
                else if (rdType == "明华RF-EYE-U010-WH")
                {
                    Device.IReadWriter card1 = null;
                    card1 = new Device.RF_EYE_U010_WH();
                    card1.Init(rdcom, rdBaud, M1);
                    card1.BlankOut(cardId);
                }
                else
                {
                    // Any other reader type uses the concrete RF35LT class directly so that its
                    // BlankOutM1 method, rather than the interface's BlankOut, can be called.
                    Device.RW_X86_MW_RF35LT_M1 card = new Device.RW_X86_MW_RF35LT_M1();
                    card.Init(rdcom, rdBaud, M1);
                    card.BlankOutM1(cardId);
                }
            }
            catch (Exception ee)
            {
                msg = ee.Message;
                return false;
            }
            return true;
        }
    }
}
