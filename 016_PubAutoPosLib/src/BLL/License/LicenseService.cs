/*
 * Talks to a license service over HTTP for a POS client. Login, Online, Logout, TestConn,
 * GrantInfo and KZFun17Check each call an address built by HttpHelper.GetApiUrl and report back
 * through a bool and, mostly, a ref message. Login, Online and Logout build a JSON request that
 * differs only in its type and dynamicKey fields. They AES-encrypt it with the fixed key and IV,
 * then unwrap the XML reply and AES-decrypt it. Login and Online pass the decrypted reply to
 * CHECKLOGIN or CHECKONLINE, which verify an RSA SHA1 signature, decrypt the signed content, and
 * check its timestamp, branch, operator and product id. Login yields the dynamic key that Online
 * then requires for decryption, so Online only works after a successful Login.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Web.Script.Serialization;
using PubAutoPosLib.Helper;
using PubAutoPosLib.Helper.License;
using PubAutoPosLib.InterFace;
using PubAutoPosLib.MODEL;
using PubAutoPosLib.MODEL.License;

namespace PubAutoPosLib.BLL.License
{
    public  class LicenseService : ILicenseService
    {
        /// <summary>
        /// The public key handed to SignatureTool.RSACheckContent for every reply signature check
        /// in CHECKLOGIN and CHECKONLINE.
        /// </summary>
        private const string _pubKeyPem = "MIGfMA0GCSqGSIb3DQEBAQUAA4GNADCBiQKBgQDfQAa/oZekBwCjjUMtx8EP/Xrx17EV5hfc4MooWa7v+TFGf12qhAJxA+CAZ9eHXXqpUSHdiveB2o+mBm3LI1sVPVBNR7rXs5eBbtUwORg+c4mpLh6CsQ0c9c33I7kp+5g7PxbzbyrhWbyDn82WY4Uhc+8Rvj8ph7DJl7FJQz5MHQIDAQAB";
        /// <summary>
        /// This key and the IV below encrypt every request and decrypt the replies. Online's signed
        /// content is the exception: it is decrypted with the dynamic key from Login, while still
        /// using this IV.
        /// </summary>
        private const string BS_AESKEY = "YOUR_AES_KEY_16B";
        private const string BS_AESVOR = "YOUR_AES_IV_16BY";

        /// <summary>
        /// Product ids that CHECKLOGIN and CHECKONLINE compare with the id field in the server's
        /// content.
        /// </summary>
        private class ProductConst
        {
            public const int PROCUDTID_ESHOPXN6 = 65;
            public const int PROCUDTID_ESHOPMY6 = 59;
            public const int PROCUDTID_ESHOPFS5 = 80;
            public const int PROCUDTID_ESHOPFS4 = 82;
            public const int PROCUDTID_ESHOP4 = 83;
            public const int PROCUDTID_BEAUTY5 = 86;
            public const int PROCUDTID_ESHOP5 = 87;
            public const int PROCUDTID_WEIGHT5 = 88;
            public const int PROCUDTID_WEBHBPOSEPRO = 49;
        }

        /// <summary>
        /// 获得产品ID   
        /// </summary>
        private static int GetProductId(string tradeVersion)
        {
            try
            {
                // Matching uses IndexOf, so the upper-cased tradeVersion only has to be a
                // substring of a code string. "m" or "3" gives 87, "a" gives 88, "B" gives 86, "Y"
                // gives 59, "F" gives 80 and "S" gives 65. An empty string matches the first test
                // and gives 87. A multi-character value such as "12" also matches the first test.
                string BSERP_HB_VR = "12345678M";
                string BSERP_XH_VR = "A";
                string BSERP_FS_VR = "B";
                string BSERP_ERPMY_VR = "Y";
                string BSERP_ESHOPFS_VR = "F";
                string BSERP_ESHOP4_VR = "S";
                tradeVersion = tradeVersion.ToUpper();
                if (BSERP_HB_VR.IndexOf(tradeVersion) > -1)
                    return ProductConst.PROCUDTID_ESHOP5;
                else if (BSERP_XH_VR.IndexOf(tradeVersion) > -1)
                    return ProductConst.PROCUDTID_WEIGHT5;
                else if (BSERP_FS_VR.IndexOf(tradeVersion) > -1)
                    return ProductConst.PROCUDTID_BEAUTY5;
                else if (BSERP_ERPMY_VR.IndexOf(tradeVersion) > -1)
                    return ProductConst.PROCUDTID_ESHOPMY6;
                else if (BSERP_ESHOPFS_VR.IndexOf(tradeVersion) > -1)
                    return ProductConst.PROCUDTID_ESHOPFS5;
                else if (BSERP_ESHOP4_VR.IndexOf(tradeVersion) > -1)
                    return ProductConst.PROCUDTID_ESHOPXN6;
                // Any value not found above also maps to 87. A null tradeVersion throws at
                // ToUpper, and the catch below likewise returns 87.
                return ProductConst.PROCUDTID_ESHOP5;
            }
            catch (Exception)
            {
                return ProductConst.PROCUDTID_ESHOP5;
            }
        }

        /// <summary>
        /// 拉取登录数据
        /// </summary>
        /// <param name="url">服务地址</param> 
        /// <param name="guid">客户端GUID</param>
        /// <param name="branchNo">门店</param>
        /// <param name="operId">操作工号</param>
        /// <param name="tradeV">锁类型</param>
        /// <param name="retMsg"></param> 
        /// <param name="timeout"></param>
        /// <param name="dyKey"></param>
        /// <returns></returns>
        public  bool Login(string url, string guid, string branchNo, string operId, string tradeV, ref string retMsg, ref string dyKey, int timeout = 100000)
        {
            try
            {
                ///UAC接口地址
                url = HttpHelper.GetApiUrl(HttpHelper.ApiAddresses.LockRegisterV2, url);
                // The form body carries a single field, jsonStr, holding the encrypted request.
                Dictionary<string, string> rDic = new Dictionary<string, string>();

                // dynamicKey is sent empty here. The key arrives in the reply and is written to
                // dyKey by CHECKLOGIN.
                string sjson = "{\"type\":\"LOGIN\",\"sysGuid\":\"" + guid + "\",\"branchNo\":\"" + branchNo + "\"," +
                                  "\"operId\":\"" + operId + "\",\"tradeV\":\"" + tradeV + "\",\"dynamicKey\":\"" + ""
                                  + "\"}";

                // The JSON is encoded as GB2312 before encryption with the fixed key and IV. The
                // server must decrypt with the same settings.
                string e_sjson = SignatureTool.AESEncrypt(sjson, "GB2312", BS_AESKEY, BS_AESVOR);

                rDic.Add("jsonStr", e_sjson);

                // A null result means the helper got no response. The request and response text
                // are treated as UTF-8.
                string mc_str = HttpHelper.Helper.GetResponseString(url, ERequestMode.Post, rDic, Encoding.UTF8, Encoding.UTF8, timeout);

                if (mc_str == null)
                {
                    retMsg = "登录失败！";
                    return false;
                }

                // The reply is XML wrapping the encrypted text, so it is unwrapped first and then
                // decrypted.
                retMsg = XmlHelper.ParserXML(mc_str);
                retMsg = SignatureTool.AESDecrypt(retMsg, "GB2312", BS_AESKEY, BS_AESVOR);

                if (!string.IsNullOrEmpty(retMsg))
                {
                    // Returns true whenever the decrypted reply is non-empty, even if CHECKLOGIN
                    // rejects it. Callers must read retMsg: it starts with "Y\t" on success and
                    // "N\t" on a failed check, or holds the server's own message unchanged.
                    retMsg = CHECKLOGIN(retMsg, guid, branchNo, operId, GetProductId(tradeV), ref dyKey);

                    return true;
                }
                else
                {
                    retMsg = "登录失败！服务器返回信息为空.";
                    return false;
                }
            }
            catch (Exception exc)
            {
                // Any exception, including a failed decryption or a bad URL, ends here as false
                // with the exception text.
                retMsg = "登录失败！错误:" + exc.Message;
                return false;
            }
        }

        /// <summary>
        /// 拉取在线状态更新数据
        /// </summary> 
        /// <param name="dynamicKey">登录密钥</param>
        /// <param name="url">服务地址</param> 
        /// <param name="guid">客户端GUID</param>
        /// <param name="branchNo">门店</param>
        /// <param name="operId">操作工号</param>
        /// <param name="tradeV">锁类型</param> 
        /// <param name="retMsg"></param> 
        /// <param name="timeout"></param>
        /// <returns></returns>
        public  bool Online(string dynamicKey, string url, string guid, string branchNo, string operId, string tradeV, ref string retMsg, int timeout = 100000)
        {
            try
            {
                if (string.IsNullOrEmpty(url))
                {
                    retMsg = "webService地址不能为空！";
                    return false;
                }
                // The key is mandatory because CHECKONLINE uses it to decrypt the signed content.
                if (string.IsNullOrEmpty(dynamicKey))
                {
                    retMsg = "dynamicKey不能为空！";
                    return false;
                }
                ///UAC接口地址
                url = HttpHelper.GetApiUrl(HttpHelper.ApiAddresses.LockRegisterV2, url);
                Dictionary<string, string> rDic = new Dictionary<string, string>();

                // Unlike Login and Logout, this request carries the dynamic key obtained at login.
                string sjson = "{\"type\":\"ONLINE\",\"sysGuid\":\"" + guid + "\",\"branchNo\":\"" + branchNo + "\"," +
                                  "\"operId\":\"" + operId + "\",\"tradeV\":\"" + tradeV + "\",\"dynamicKey\":\"" + dynamicKey
                                  + "\"}";

                string e_sjson = SignatureTool.AESEncrypt(sjson, "GB2312", BS_AESKEY, BS_AESVOR);

                rDic.Add("jsonStr", e_sjson);

                string mc_str = HttpHelper.Helper.GetResponseString(url, ERequestMode.Post, rDic, Encoding.UTF8, Encoding.UTF8, timeout);

                if (mc_str == null)
                {
                    // Online's failure messages start with "N\t", the same prefix CHECKLOGIN uses
                    // for failures.
                    retMsg = "N\t在线更新失败！";
                    return false;
                }

                retMsg = XmlHelper.ParserXML(mc_str);
                retMsg = SignatureTool.AESDecrypt(retMsg, "GB2312", BS_AESKEY, BS_AESVOR);

                if (!string.IsNullOrEmpty(retMsg))
                {
                    // The bool comes only from CHECKONLINE. retMsg is left holding the decrypted
                    // reply text.
                    return CHECKONLINE(retMsg, guid, branchNo, operId, GetProductId(tradeV), dynamicKey);
                }
                else
                {
                    retMsg = "N\t刷新失败！服务器返回信息为空.";
                    return false;
                }
            }
            catch (Exception exc)
            {
                retMsg = "N\t在线更新失败！错误:" + exc.Message;
                return false;
            }
        }

        /// <summary>
        ///客户端退出授权
        /// </summary>
        /// <param name="url">服务地址</param> 
        /// <param name="guid">客户端GUID</param>
        /// <param name="branchNo">门店</param>
        /// <param name="operId">操作工号</param>
        /// <param name="tradeV">锁类型</param> 
        /// <param name="retMsg"></param> 
        /// <PARAM name="timeout"></PARAM>
        /// <RETURNS></RETURNS>
        public  bool Logout(string url, string guid, string branchNo, string operId, string tradeV, ref string retMsg, int timeout = 100000)
        {
            try
            {
                if (string.IsNullOrEmpty(url))
                {
                    retMsg = "webService地址不能为空！";
                    return false;
                }
                ///UAC接口地址
                url = HttpHelper.GetApiUrl(HttpHelper.ApiAddresses.LockRegisterV2, url);
                Dictionary<string, string> rDic = new Dictionary<string, string>();

                // Same request shape as Login, with type LOGOUT and an empty dynamicKey.
                string sjson = "{\"type\":\"LOGOUT\",\"sysGuid\":\"" + guid + "\",\"branchNo\":\"" + branchNo + "\"," +
                                  "\"operId\":\"" + operId + "\",\"tradeV\":\"" + tradeV + "\",\"dynamicKey\":\"" + ""
                                  + "\"}";
                //加密
                string e_sjson = SignatureTool.AESEncrypt(sjson, "GB2312", BS_AESKEY, BS_AESVOR);
                rDic.Add("jsonStr", e_sjson);

                string mc_str = HttpHelper.Helper.GetResponseString(url, ERequestMode.Post, rDic, Encoding.UTF8, Encoding.UTF8, timeout);

                if (mc_str == null)
                {
                    retMsg = "退出失败！";
                    return false;
                }

                retMsg = XmlHelper.ParserXML(mc_str);
                retMsg = SignatureTool.AESDecrypt(retMsg, "GB2312", BS_AESKEY, BS_AESVOR);
                // Returns true whenever a reply arrived and decrypted without throwing. Its
                // content is not inspected, and retMsg holds the decrypted text.
                return true;
            }
            catch (Exception ex)
            {
                retMsg = "退出失败！错误:" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 测试客户端时候已授权
        /// </summary>
        /// <param name="url">授权服务url</param>
        /// <param name="timeout">超时时间</param>
        /// <returns></returns>
        public  bool TestConn(string url, int timeout = 100000)
        {
            try
            {
                if (string.IsNullOrEmpty(url))
                {
                    return false;
                }

                Dictionary<string, string> rDic = new Dictionary<string, string>();
                // A GET with an empty parameter dictionary to the TestConnection address. No
                // encryption is involved.
                url = HttpHelper.GetApiUrl(HttpHelper.ApiAddresses.TestConnection, url);

                string S = HttpHelper.Helper.GetResponseString(url, ERequestMode.Get, rDic, Encoding.UTF8, Encoding.UTF8, timeout);

                if (S == null)
                {
                    return false;
                }

                string s = XmlHelper.ParserBoolXML(S);

                if (string.IsNullOrEmpty(s))
                {
                    return false;
                }

                // Upper-casing makes the comparison case-insensitive: "true" and "True" both give
                // true, and any other text gives false.
                return s.ToUpper() == "TRUE";
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 获取授权信息
        /// </summary>
        /// <param name="url">服务地址</param>
        /// <param name="branchNo">门店</param>
        /// <param name="operId">操作工号</param>
        /// <param name="tradeV">产品代码</param>
        /// <param name="retMsg"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public  bool GrantInfo(string url, string branchNo, string operId, string tradeV, ref string retMsg, int timeout = 100000)
        {
            try
            {
                if (string.IsNullOrEmpty(url))
                {
                    retMsg = "webService地址不能为空！";
                    return false;
                }

                url = HttpHelper.GetApiUrl(HttpHelper.ApiAddresses.GetGrantInfoSoftV2, url);
                // The fields are sent as plain form values, without the AES layer that Login,
                // Online and Logout use.
                Dictionary<string, string> rDic = new Dictionary<string, string>();
                rDic.Add("branchNo", branchNo);
                rDic.Add("operId", operId);
                rDic.Add("tradeV", tradeV);

                string mc_str = HttpHelper.Helper.GetResponseString(url, ERequestMode.Post, rDic, Encoding.UTF8, Encoding.UTF8, timeout);

                if (mc_str == null)
                {
                    retMsg = "获取授权信息失败！";
                    return false;
                }

                string S = XmlHelper.ParserXML(mc_str);

                if (!string.IsNullOrEmpty(S))
                {
                    JavaScriptSerializer js = new JavaScriptSerializer();
                    // The reply is plain JSON after XML unwrapping, with no decryption or
                    // signature check.
                    LockOperResult<LockGrantResultData> loResult = js.Deserialize<LockOperResult<LockGrantResultData>>(S);

                    if (loResult != null && loResult.Code == ErrorCode.Success)
                    {
                        // On success, retMsg joins the lock number and serial number with "#". For
                        // example, lock "L01" and serial "S99" give "L01#S99".
                        retMsg = loResult.Data.LockNo + "#" + loResult.Data.SerialNo;
                        return true;
                    }
                    else
                    {
                        retMsg = "获取授权信息失败！";
                        return false;
                    }
                }
                else
                {
                    retMsg = "获取授权信息失败，服务器反馈信息为空.";
                    return false;
                }
            }
            catch (Exception exc)
            {
                // Unlike Login, the exception text is returned without a prefix.
                retMsg = exc.Message;
                return false;
            }
        }

        /// <summary>
        /// 客至验证
        /// </summary>
        /// <param name="url"></param>
        /// <param name="branchNo"></param>
        /// <param name="operId"></param>
        /// <param name="retMsg"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public  bool KZFun17Check(string url, string branchNo, string operId, ref string retMsg, int timeout = 100000)
        {
            try
            {
                if (string.IsNullOrEmpty(url))
                {
                    retMsg = "webService地址不能为空！";
                    return false;
                }

                url = HttpHelper.GetApiUrl(HttpHelper.ApiAddresses.KZFunCheck, url);
                Dictionary<string, string> rDic = new Dictionary<string, string>();
                rDic.Add("branchNo", branchNo);
                rDic.Add("operId", operId);

                string mc_str = HttpHelper.Helper.GetResponseString(url, ERequestMode.Post, rDic, Encoding.UTF8, Encoding.UTF8, timeout);

                if (mc_str == null)
                {
                    retMsg = "客至检测失败！";
                    return false;
                }

                string s = XmlHelper.ParserBoolXML(mc_str);

                if (string.IsNullOrEmpty(s))
                {
                    // An empty parsed value returns false without touching retMsg, so the caller's
                    // previous message stays in place.
                    return false;
                }

                return s.ToUpper() == "TRUE";
            }
            catch (Exception exc)
            {
                retMsg = exc.Message;
                return false;
            }
        }

        /// <summary>
        /// 验签解析登录数据
        /// </summary>
        /// <param name="serverMsg"></param>
        /// <param name="guid"></param>
        /// <param name="branchNo"></param>
        /// <param name="operId"></param>
        /// <param name="productId"></param>
        /// <param name="key"></param>
        /// <returns>返回未注册信息或验签成功的Authorizer回调</returns>
        private static string CHECKLOGIN(string serverMsg, string guid, string branchNo, string operId, int productId, ref string key)
        {
            try
            {
                //No response!因旧版机况部分客户端会返回xml包装的字符,为兼容就先判断是否返回标准Json
                if (!string.IsNullOrEmpty(serverMsg) && (serverMsg.IndexOf("\"Code\"") < 0 || serverMsg.IndexOf("\"Data\"") < 0))
                {
                    return serverMsg;
                }
                JavaScriptSerializer js = new JavaScriptSerializer();
                LockOperResult<LockLoginResultData> loResult = js.Deserialize<LockOperResult<LockLoginResultData>>(serverMsg);
                // A non-success code returns the server's message without the "N\t" prefix.
                if (loResult.Code != ErrorCode.Success)
                {
                    return string.Format("{0}", loResult.Message);
                }
                // The signature is accepted if it matches either the bare content or the content
                // joined with branch, operator and guid by newlines, for example
                // "C\nB01\n1001\n{guid}". Only when both checks fail is the reply rejected.
                string data_Sign = loResult.Data.Content + "\n" + branchNo + "\n" + operId + "\n" + guid;

                if (!SignatureTool.RSACheckContent(loResult.Data.Content, loResult.Data.Sign, _pubKeyPem.ToString(), "GB2312", "SHA1", false)
                    && !SignatureTool.RSACheckContent(data_Sign, loResult.Data.Sign, _pubKeyPem.ToString(), "GB2312", "SHA1", false))
                {
                    return string.Format("N\t{0}", "服务返回的登录数据验签失败");
                }
                //=======开始解析验签通过在登录数据===========
                //验签通过继续解析
                loResult.Data.Content = SignatureTool.AESDecrypt(loResult.Data.Content, "GB2312", BS_AESKEY, BS_AESVOR);
                Response<string> tResult = js.Deserialize<Response<string>>(loResult.Data.Content);

                if (tResult.Code != 0)
                {
                    // A non-zero inner code is thrown and caught below, so it becomes "N\t"
                    // followed by the message.
                    throw new Exception(tResult.Message);
                }
                string[] slg = tResult.Data.Split(new char[]
                {
                    '\t'
                });

                //返回时间和客户端时间比较（时间差45分钟）
                DateTime dateTime_1 = DateTime.ParseExact(slg[0], "yyyy-MM-dd HH:mm:ss", CultureInfo.CurrentCulture);
                // The first field must match the exact timestamp format. A gap of more than 45
                // minutes in either direction rejects the reply: server 10:00 against local 10:50
                // is 50 minutes and rejected, while local 10:30 is accepted.
                TimeSpan timeSpan = DateTime.Now - dateTime_1;

                if (Math.Abs(timeSpan.TotalMinutes) > 45)
                {
                    return string.Format("N\t{0}", "服务返回的登录数据超时无效");
                }

                int num;
                string text = slg[1];
                string str = slg[2];
                // Fields 1 to 3 must equal the branch, operator and product id. The names are
                // compared ignoring case. A product field that fails to parse becomes 0, which
                // never equals an id from GetProductId.
                int.TryParse(slg[3], out num);
                if (!text.Equals(branchNo, StringComparison.CurrentCultureIgnoreCase) || !str.Equals(operId, StringComparison.CurrentCultureIgnoreCase) || num != productId)
                {
                    return string.Format("N\t{0}", "服务返回的登录数据异常");
                }

                string text2 = slg[4];
                // The dynamic key in field 4 is written to the ref parameter before the remaining
                // fields are parsed. If a later parse throws, dyKey is already set even though the
                // message starts with "N".
                key = text2;
                // Fields 5 and 6 must be integers. A parse failure throws and is returned as an
                // "N\t" message.
                LockState lockState = (LockState)int.Parse(slg[5]);
                LockType lockType = (LockType)int.Parse(slg[6]);
                string text3 = slg[7];
                string text4 = slg[8];
                string text5 = slg[9];
                string text6 = slg[10];
                string text7 = slg[11];
                // Reading index 13 requires at least 14 fields. A shorter record throws and ends
                // as an "N\t" message.
                string text8 = slg[13];

                // The success string is "Y" followed by the registered flag, the demo flag, fields
                // 7 and 8, the inner Response message, fields 10, 13 and 11, and finally the
                // dynamic key.
                return string.Format("Y\t{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\t{8}", new object[]
                {
                    (lockState == LockState.Registered) ? "Y" : "N",
                    (lockType == LockType.Demo) ? "Y" : "N",
                    text3,
                    text4,
                    tResult.Message,
                    text6,
                    text8,
                    text7,
                    text2
                });
            }
            catch (Exception exc)
            {
                return string.Format("N\t{0}", exc.Message);
            }
        }

        /// <summary>
        /// 验签解析在线状态数据
        /// </summary>
        /// <param name="serverMsg"></param>
        /// <param name="guid"></param>
        /// <param name="branchNo"></param>
        /// <param name="operId"></param>
        /// <param name="productId"></param>
        /// <param name="localDynamicKey"></param>
        /// <returns>返回解析结果</returns>
        private static bool CHECKONLINE(string serverMsg, string guid, string branchNo, string operId, int productId, string localDynamicKey)
        {
            try
            {
                //No response!因旧版机况部分客户端会返回xml包装的字符,为兼容就先判断是否返回标准Json
                if (!string.IsNullOrEmpty(serverMsg) && (serverMsg.IndexOf("\"Code\"") < 0 || serverMsg.IndexOf("\"Data\"") < 0))
                {
                    return false;
                }
                JavaScriptSerializer js = new JavaScriptSerializer();
                LockOperResult<LockRefreshResultData> tResult = js.Deserialize<LockOperResult<LockRefreshResultData>>(serverMsg);

                if (tResult.Code != ErrorCode.Success)
                {
                    return false;
                }
                string data_Sign = tResult.Data.Content + "\n" + branchNo + "\n" + operId + "\n" + guid;

                // The same either-or signature rule as in CHECKLOGIN applies. A failure throws
                // into the catch, so the caller only sees false, like any other failure.
                if (!SignatureTool.RSACheckContent(tResult.Data.Content, tResult.Data.Sign, _pubKeyPem.ToString(), "GB2312", "SHA1", false)
                    && !SignatureTool.RSACheckContent(data_Sign, tResult.Data.Sign, _pubKeyPem.ToString(), "GB2312", "SHA1", false))
                {
                    throw new Exception("服务返回的在线状态数据验签失败");
                }
                //验签通过继续解析
                tResult.Data.Content = SignatureTool.AESDecrypt(tResult.Data.Content, "GB2312", localDynamicKey, BS_AESVOR);

                Response<string> tData = js.Deserialize<Response<string>>(tResult.Data.Content);
                string[] result = tData.Data.Split(new char[]
                {
                    '\t'
                });
                //返回时间和客户端时间比较（时间差45分钟）
                DateTime timeSpt = DateTime.ParseExact(result[0], "yyyy-MM-dd HH:mm:ss", CultureInfo.CurrentCulture);
                TimeSpan span = DateTime.Now - timeSpt;
                // The same 45-minute rule as CHECKLOGIN applies, but here a stale reply throws and
                // so returns false.
                if (Math.Abs(span.TotalMinutes) > 45)
                {
                    throw new Exception("服务返回的在线状态数据超时无效");
                }
                int num;
                string text = result[1];
                string str = result[2];
                int.TryParse(result[3], out num);
                // True only when branch and operator match ignoring case, the product id matches,
                // and field 4 is exactly "Y" (case-sensitive).
                bool flag = text.Equals(branchNo, StringComparison.CurrentCultureIgnoreCase)
                    && str.Equals(operId, StringComparison.CurrentCultureIgnoreCase)
                    && num == productId
                    && result[4].Equals("Y");
                return flag;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
