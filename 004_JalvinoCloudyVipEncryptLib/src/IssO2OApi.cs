/*
 * Wraps a native encryption library, called through platform invoke with ANSI string marshalling,
 * and offers string-in, string-out helpers for amounts, phone numbers, card numbers and buyer
 * passwords. Most helpers size a StringBuilder output buffer from the input, pass it with the
 * server address and database name to the matching native export, and strip trailing NUL
 * characters from what comes back. InitPosApi_ESXN must succeed first. It stores the server,
 * database name and logger in static fields that MoneyEncrypt, MoneyDecrypt and PhoneDecrypt read,
 * and it sets the flag those methods check. Log lines go to the registered callback, or to a daily
 * text file under the application's log folder when no callback is set.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;

namespace Jalvino.CloudyVipEncryptLib
{
    /// <summary>
    /// All members are static, so the initialization flag, the stored server and database names and
    /// the logger below are shared by every caller in the process.
    /// </summary>
    public class IssO2OApi
    {
        /// <summary>
        /// 加密dll初始化
        /// </summary>
        /// <param name="lpszProductcode"></param>
        /// <param name="lpszTitle"></param>
        /// <param name="lpszServer"></param>
        /// <param name="lpszDbName"></param>
        /// <param name="lpszUid"></param>
        /// <param name="lpszPwd"></param>
        /// <param name="spid"></param>
        /// <returns>Return=0，符合授权，无需验证方式。>0,符合授权加密验证方式=它项加密狗信息为真字段。
        /// -1 语句授权过期 -2 所装系统不符合授权 -3 公司资料不符合授权 -4 服务器地址不符合授权 -5 数据库名不符合授权 -6 不允许修改公司资料 -7 不存在指定的语句 -8 语句缺乏直接授权 -9 通讯密码错误（确认产品代码与通讯密码是否匹配当前授权方式） -10 语句授权次数用完 -11 语句授权语句错误 -12 语句授权码不正确 -13 定制语句使用期已到 -14 非指定环境不能使用本语句（最常出现是仅允许指定客户端使用）
        /// 
        /// 网络加密 errcode小于0
        /// 0/正常；
        /// -5:'网络加密:服务器地址不符合授权！';
        /// -6: '网络加密:不允许修改公司资料！';
        /// -9: '通讯密码错误！';
        /// -20: '网络加密:该加密狗不支持本操作!';
        /// -21: '网络加密:未检测到加密狗段(升级问题)!';
        /// -22: '网络加密:操作系统错误（看看是不是每次可以正常打开，但是偶尔出现连接网络错误，这种情况就是操作系统问题，但是辨认的话:远本地打开看看，是否支持网络加密！)（要看是不是权限问题！）不要看加密狗没有被边缘化处理并且能检测到加密狗，不能使用加密功能!';
        /// -36: '本程序不支持从服务器端加密!';
        /// -100:'没有发现加密狗哦，请插入加密狗！';
        /// -101:'加密狗已损坏，请更换加密狗或联系技术支持！';
        /// -102:'网络加密:未检测到加密狗段(升级问题);如果您是云端版的用户请先升级云端路由程序才能使用加密功能!';
        /// the following are diff between new-version(IssO2O.dll) with old-version(dongleexo.dll):
        /// old           new
        /// 97            -100
        /// 98            -101
        /// 99            -102
        /// --            etc.
        /// --            other errorcode
        /// </returns>
        [DllImport("IssO2O.dll", CharSet = CharSet.Ansi)]
        public static extern int InitPos(string lpszProductcode, string lpszTitle, string lpszServer, string lpszDbName, string lpszUid, string lpszPwd, int spid);

        /// <summary>
        /// 获取加密狗信息
        /// </summary>
        /// <param name="lpszServer"></param>
        /// <param name="dbName"></param>
        /// <param name="sbInfo"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        [DllImport("IssO2O.dll", CharSet = CharSet.Ansi)]
        public static extern bool GetDongleInfo(string lpszServer, string dbName, StringBuilder sbInfo, int size);

        [DllImport("IssO2O.dll", CharSet = CharSet.Ansi)]
        public static extern bool IsDemo(string lpszServer, string dbName);

        [DllImport("IssO2O.dll", CharSet = CharSet.Ansi)]
        public static extern bool IsDemoDongle(string lpszServer, string dbName);
      
        /// <summary>
        /// 买家密码加密（仅有密码加密动能的）
        /// </summary>
        /// <param name="lpszServer"></param>
        /// <param name="dbName"></param>
        /// <param name="sb"></param>
        [DllImport("IssO2O.dll", CharSet = CharSet.Ansi)]
        private static extern void pbEncrypt(string lpszServer, string dbName, StringBuilder sb);
       
        /// <summary>
        /// 买家密码解密
        /// </summary>
        /// <param name="lpszServer"></param>
        /// <param name="dbName"></param>
        /// <param name="sb"></param>
        [DllImport("IssO2O.dll", CharSet = CharSet.Ansi)]
        private static extern void pbDecrypt(string lpszServer, string dbName, StringBuilder sb);

        /// <summary>
        /// 新买家密码加密
        /// </summary>
        /// <param name="lpszServer"></param>
        /// <param name="dbName"></param>
        /// <param name="sb"></param>
        [DllImport("IssO2O.dll", CharSet = CharSet.Ansi)]
        static extern void pbNewEncrypt(string lpszServer, string dbName, StringBuilder sb);

        /// <summary>
        /// 新买家密码解密
        /// </summary>
        /// <param name="lpszServer"></param>
        /// <param name="dbName"></param>
        /// <param name="sb"></param>
        [DllImport("IssO2O.dll", CharSet = CharSet.Ansi)]
        static extern void pbNewDecrypt(string lpszServer, string dbName, StringBuilder sb);

        /// <summary>
        /// 简版: 卡号加密
        /// </summary>
        /// <param name="lpszServer"></param>
        /// <param name="dbName"></param>
        /// <param name="source"></param>
        /// <param name="sbBuffer"></param>
        /// <param name="size"></param>
        /// <returns>0 成功</returns>
        [DllImport("IssO2O.dll", CharSet = CharSet.Ansi)]
        public static extern bool desEncrypt(string lpszServer, string dbName, string source, StringBuilder sbBuffer, int size);

        /// <summary>
        /// 简版:卡号解密
        /// </summary>
        /// <param name="lpszServer"></param>
        /// <param name="dbName"></param>
        /// <param name="source"></param>
        /// <param name="sbBuffer"></param>
        /// <param name="size"></param>
        /// <returns>0 成功</returns>
        [DllImport("IssO2O.dll", CharSet = CharSet.Ansi)]
        public static extern bool desDecrypt(string lpszServer, string dbName, string source, StringBuilder sbBuffer, int size);

        /// <summary>
        /// 卡号加密
        /// </summary>
        /// <param name="source">要加密的字符串</param>
        /// <param name="sbBuffer">加密后输出</param>
        /// <param name="size"></param>
        /// <returns></returns>
        [DllImport("IssO2O.dll", CharSet = CharSet.Ansi)]
        public static extern bool desEnStr(string source, StringBuilder sbBuffer, int size);

        /// <summary>
        /// 卡号解密
        /// </summary>
        /// <param name="source">要解密的字符串</param>
        /// <param name="sbBuffer">解密后输出</param>
        /// <param name="size">缓存大小</param>
        /// <returns>true 成功</returns>
        [DllImport("IssO2O.dll", CharSet = CharSet.Ansi)]
        public static extern bool desDeStr(string source, StringBuilder sbBuffer, int size);

        /// <summary>
        /// 21位
        /// </summary>
        /// <param name="lpszServer"></param>
        /// <param name="dbName"></param>
        /// <param name="source"></param>
        /// <param name="sbBuffer"></param>
        /// <param name="size"></param>
        [DllImport("IssO2O.dll", CharSet = CharSet.Ansi)]
        static extern int of_2015encrypt(string lpszServer, string dbName, string source, StringBuilder sbBuffer, int size);

        /// <summary>
        /// 21位
        /// </summary>
        /// <param name="lpszServer"></param>
        /// <param name="dbName"></param>
        /// <param name="source"></param>
        /// <param name="sbBuffer"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        [DllImport("IssO2O.dll", CharSet = CharSet.Ansi)]
        static extern int of_2015decrypt(string lpszServer, string dbName, string source, StringBuilder sbBuffer, int size);


        /// <summary>
        /// 44位
        /// </summary>
        /// <param name="lpszServer"></param>
        /// <param name="dbName"></param>
        /// <param name="source"></param>
        /// <param name="sbBuffer"></param>
        /// <param name="size"></param>
        [DllImport("IssO2O.dll", CharSet = CharSet.Ansi)]
        static extern int of_2019encrypt(string lpszServer, string dbName, string source, StringBuilder sbBuffer, int size);

        /// <summary>
        /// 44位
        /// </summary>
        /// <param name="lpszServer"></param>
        /// <param name="dbName"></param>
        /// <param name="source"></param>
        /// <param name="sbBuffer"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        [DllImport("IssO2O.dll", CharSet = CharSet.Ansi)]
        static extern  int of_2019decrypt(string lpszServer, string dbName, string source, StringBuilder sbBuffer, int size);

        /// <summary>
        /// 短编码
        /// </summary>
        /// <param name="lpszServer"></param>
        /// <param name="dbName"></param>
        /// <param name="source"></param>
        /// <param name="sbBuffer"></param>
        /// <param name="size"></param>
        [DllImport("IssO2O.dll", CharSet = CharSet.Ansi)]
        static extern int of_2020encrypt(string lpszServer, string dbName, string source, StringBuilder sbBuffer, int size);

        /// <summary>
        /// 短编码
        /// </summary>
        /// <param name="lpszServer"></param>
        /// <param name="dbName"></param>
        /// <param name="source"></param>
        /// <param name="sbBuffer"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        [DllImport("IssO2O.dll", CharSet = CharSet.Ansi)]
        static extern int of_2020decrypt(string lpszServer, string dbName, string source, StringBuilder sbBuffer, int size);

        /// <summary>
        /// 24位
        /// </summary>
        /// <param name="lpszServer"></param>
        /// <param name="dbName"></param>
        /// <param name="source"></param>
        /// <param name="sbBuffer"></param>
        /// <param name="size"></param>
        [DllImport("IssO2O.dll", CharSet = CharSet.Ansi)]
        static extern int of_2021encrypt(string lpszServer, string dbName, string source, StringBuilder sbBuffer, int size);

        /// <summary>
        /// 24位
        /// </summary>
        /// <param name="lpszServer"></param>
        /// <param name="dbName"></param>
        /// <param name="source"></param>
        /// <param name="sbBuffer"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        [DllImport("IssO2O.dll", CharSet = CharSet.Ansi)]
        static extern int of_2021decrypt(string lpszServer, string dbName, string source, StringBuilder sbBuffer, int size);


        /// <summary>
        /// 手机号加密
        /// </summary>
        /// <param name="lpszServer"></param>
        /// <param name="dbName"></param>
        /// <param name="source"></param>
        /// <param name="sbBuffer"></param>
        /// <param name="size"></param>
        /// <returns>0 成功</returns>
        [DllImport("IssO2O.dll", CharSet = CharSet.Ansi)]
        static extern int of_encryptphoneno(string lpszServer, string dbName, string source, StringBuilder sbBuffer, int size);

        /// <summary>
        /// 手机号解密
        /// </summary>
        /// <param name="lpszServer"></param>
        /// <param name="dbName"></param>
        /// <param name="source"></param>
        /// <param name="sbBuffer"></param>
        /// <param name="size"></param>
        /// <returns>0 成功</returns>
        [DllImport("IssO2O.dll", CharSet = CharSet.Ansi)]
        static extern int of_decryptphoneno(string lpszServer, string dbName, string source, StringBuilder sbBuffer, int size);
        

        /// <summary>
        /// 金额加密
        /// </summary>
        /// <param name="lpszServer"></param>
        /// <param name="dbName"></param>
        /// <param name="amt"></param>
        /// <param name="sbBuffer"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        [DllImport("IssO2O.dll", CharSet = CharSet.Ansi)]
        static extern int of_amt_encrypt(string lpszServer, string dbName, double amt, StringBuilder sbBuffer, int size);
        /// <summary>
        /// 金额解密
        /// </summary>
        /// <param name="lpszServer"></param>
        /// <param name="dbName"></param>
        /// <param name="str"></param>
        /// <returns></returns>
        [DllImport("IssO2O.dll", CharSet = CharSet.Ansi)]
        static extern double of_amt_decrypt(string lpszServer, string dbName, string str);

        /// <summary>
        /// 卡密通道授权解密
        /// </summary>
        /// <param name="lpszServer"></param>
        /// <param name="dbName"></param>
        /// <param name="lpszData"></param>
        /// <param name="sbBuffer"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        [DllImport("IssO2O.dll", CharSet = CharSet.Ansi)]
        static extern bool of_Hb9Decrypt(string lpszServer, string dbName, string lpszData, StringBuilder sbBuffer, int size);

        /// <summary>
        /// The managed method of the same name below resolves its call to this extern, because the
        /// extern is the overload that takes the double amount and the output buffer.
        /// </summary>
        [DllImport("IssO2O.dll", CharSet = CharSet.Ansi)]
        static extern int of_data_encrypt(string lpszServer, string dbName, string no, string time, double amt, StringBuilder sbBuffer, int size);

        /// <summary>
        /// The decimal amount is converted to double because the native export takes a double.
        /// Output goes into a fixed 128-character buffer, and the native int result is discarded,
        /// so the caller only sees whatever text the buffer ends up holding.
        /// </summary>
        public static string of_data_encrypt(string dbServer, string dbname, string no, string time, decimal amt)
        {
            StringBuilder sbBuffer = new StringBuilder(128);
            double dAmt = (double)amt;
            of_data_encrypt(dbServer, dbname, no, time, dAmt, sbBuffer, 128);
            return sbBuffer.ToString().TrimEnd('\0');
        }

        /// <summary>
        /// 21位
        /// </summary>
        /// <param name="dbServer"></param>
        /// <param name="dbname"></param>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string of_2015encrypt(string dbServer, string dbname, string str)
        {
            // This counts bytes in GB2312, matching the ANSI marshalling, rather than UTF-16
            // characters, so each Chinese character adds two to the count.
            int size = Encoding.GetEncoding("GB2312").GetByteCount(str);
            // Rounds the byte count up to a multiple of 8, doubles it and adds one for the
            // terminator. For example, 10 bytes gives (10+7)/8 = 2, then 2*8 = 16, then 16*2 = 32,
            // and 32+1 = 33 characters.
            size = (size + 7) / 8 * 8 * 2 + 1;
            StringBuilder sbBuffer = new StringBuilder(size);
            // The native int result is dropped. If nothing is written, the empty builder yields an
            // empty string.
            of_2015encrypt(dbServer, dbname, str, sbBuffer, size);
            return sbBuffer.ToString().TrimEnd('\0');
        }
        /// <summary>
        /// 21位
        /// </summary>
        /// <param name="dbServer"></param>
        /// <param name="dbname"></param>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string of_2015decrypt(string dbServer, string dbname, string str)
        {
            // The plaintext buffer gets a capacity equal to the ciphertext's GB2312 byte count,
            // and that same number is passed to the native call as the size limit.
            int size = Encoding.GetEncoding("GB2312").GetByteCount(str);
            StringBuilder sbBuffer = new StringBuilder(size);
            of_2015decrypt(dbServer, dbname, str, sbBuffer, size);
            return sbBuffer.ToString().TrimEnd('\0');
        }


        /// <summary>
        /// 44位
        /// </summary>
        /// <param name="dbServer"></param>
        /// <param name="dbname"></param>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string of_2019encrypt(string dbServer, string dbname, string str)
        {
            // Uses the same sizing rule as of_2015encrypt. For example, a 1-byte input rounds up
            // to 8, doubles to 16 and becomes 17 with the terminator.
            int size = Encoding.GetEncoding("GB2312").GetByteCount(str);
            size = (size + 7) / 8 * 8 * 2 + 1;
            StringBuilder sbBuffer = new StringBuilder(size);
            of_2019encrypt(dbServer, dbname, str, sbBuffer, size);
            return sbBuffer.ToString().TrimEnd('\0');
        }

        /// <summary>
        /// 44位
        /// </summary>
        /// <param name="dbServer"></param>
        /// <param name="dbname"></param>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string of_2019decrypt(string dbServer, string dbname, string str)
        {
            // The buffer is sized from the ciphertext's byte count, as in the other decrypt
            // wrappers, and the native return code is ignored.
            int size = Encoding.GetEncoding("GB2312").GetByteCount(str);
            StringBuilder sbBuffer = new StringBuilder(size);
            of_2019decrypt(dbServer, dbname, str, sbBuffer, size);
            return sbBuffer.ToString().TrimEnd('\0');
        }

        /// <summary>
        /// 短编码
        /// </summary>
        /// <param name="dbServer"></param>
        /// <param name="dbname"></param>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string of_2020encrypt(string dbServer, string dbname, string str)
        {
            int size = Encoding.GetEncoding("GB2312").GetByteCount(str);
            // Allows four output characters for every started group of three input bytes, plus
            // one. For example, 6 bytes gives 6/3*4+1 = 9, and 5 bytes also gives (5/3+1)*4+1 = 9.
            if (size % 3 == 0)
                size = size / 3 * 4 + 1;
            else
                size = (size / 3 + 1) * 4 + 1;
            StringBuilder sbBuffer = new StringBuilder(size);
            of_2020encrypt(dbServer, dbname, str, sbBuffer, size);
            return sbBuffer.ToString().TrimEnd('\0');
        }

        /// <summary>
        /// 短编码
        /// </summary>
        /// <param name="dbServer"></param>
        /// <param name="dbname"></param>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string of_2020decrypt(string dbServer, string dbname, string str)
        {
            // The buffer capacity and the size argument are both the ciphertext's GB2312 byte
            // count.
            int size = Encoding.GetEncoding("GB2312").GetByteCount(str);
            StringBuilder sbBuffer = new StringBuilder(size);
            of_2020decrypt(dbServer, dbname, str, sbBuffer, size);
            return sbBuffer.ToString().TrimEnd('\0');
        }

        /// <summary>
        /// 24位
        /// </summary>
        /// <param name="dbServer"></param>
        /// <param name="dbname"></param>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string of_2021encrypt(string dbServer, string dbname, string str)
        {
            // Unlike the other encrypt wrappers, this one uses a fixed 256-character buffer
            // whatever the input length. MoneyEncrypt relies on this method.
            StringBuilder sbBuffer = new StringBuilder(256);
            of_2021encrypt(dbServer, dbname, str, sbBuffer, 256);
            return sbBuffer.ToString().TrimEnd('\0');
        }

        /// <summary>
        /// 24位
        /// </summary>
        /// <param name="dbServer"></param>
        /// <param name="dbname"></param>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string of_2021decrypt(string dbServer, string dbname, string str)
        {
            // MoneyDecrypt calls this method. It sizes the plaintext buffer to the ciphertext's
            // byte count and discards the native int result.
            int size = Encoding.GetEncoding("GB2312").GetByteCount(str);
            StringBuilder sbBuffer = new StringBuilder(size);
            of_2021decrypt(dbServer, dbname, str, sbBuffer, size);
            return sbBuffer.ToString().TrimEnd('\0');
        }

        /// <summary>
        /// 手机号加密
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string of_encryptphoneno(string str)
        {
            // Passes empty server and database names, so this call never uses the values stored by
            // InitPosApi_ESXN. The buffer is fixed at 128 characters.
            StringBuilder sbBuffer = new StringBuilder(128);
            of_encryptphoneno("", "", str, sbBuffer, 128);
            return sbBuffer.ToString().TrimEnd('\0');
        }

        public static string of_decryptphoneno(string dbServer, string dbname, string str)
        {
            // PhoneDecrypt reaches this method with the stored server and database names. The
            // buffer is sized from the ciphertext's GB2312 byte count.
            int size = Encoding.GetEncoding("GB2312").GetByteCount(str);
            StringBuilder sbBuffer = new StringBuilder(size);
            of_decryptphoneno(dbServer, dbname, str, sbBuffer, size);
            return sbBuffer.ToString().TrimEnd('\0');
        }

        public static string of_Hb9Decrypt(string dbServer, string dbname, string str)
        {
            // The native bool result is discarded, so a failed decryption shows up only as an
            // empty or partial string.
            int size = Encoding.GetEncoding("GB2312").GetByteCount(str);
            StringBuilder sbBuffer = new StringBuilder(size);
            of_Hb9Decrypt(dbServer, dbname, str, sbBuffer, size);
            return sbBuffer.ToString().TrimEnd('\0');
        }
        public static string AmountEncrypt(string dbServer, string dbname, decimal amt)
        {
            // The capacity is fixed at 33 characters and does not depend on the size of the
            // amount.
            int size = 33;
            StringBuilder sbBuffer = new StringBuilder(size);
            double dAmt=(double)amt;
            of_amt_encrypt(dbServer, dbname, dAmt, sbBuffer, size);
            return sbBuffer.ToString().TrimEnd('\0');
        }

        public static decimal AmountDecrypt(string dbServer, string dbname, string str)
        {
            double num = of_amt_decrypt(dbServer, dbname, str);
            // The native double is rounded to four decimal places before conversion to decimal.
            // Math.Round defaults to rounding half to even, so, for example, 1417.50000001 becomes
            // 1417.5.
            return (decimal)Math.Round(num, 4);
        }

        public static string GetDongleInfo(string dbServer, string dbName)
        {
            // A 1024-character buffer receives the text, and the native bool result is not
            // checked.
            StringBuilder str = new StringBuilder(1024);
            GetDongleInfo(dbServer, dbName, str, 1024);
            return str.ToString().TrimEnd('\0');
        }

        public static string pbStrEncrypt(string dbServer, string dbName, string str)
        {
            // The builder is seeded with the plaintext, and the native function writes its result
            // back into that same builder. That is why no separate output buffer or size is
            // passed.
            StringBuilder sb = new StringBuilder(str);
            pbEncrypt(dbServer, dbName, sb);
            return sb.ToString().TrimEnd('\0');
        }

        public static string pbStrDecrypt(string dbServer, string dbName, string str)
        {
            // Works like pbStrEncrypt: the builder carries the input in and the decrypted text
            // out.
            StringBuilder sb = new StringBuilder(str);
            pbDecrypt(dbServer, dbName, sb);
            return sb.ToString().TrimEnd('\0');
        }
        /// <summary>
        /// 加密
        /// </summary>
        /// <param name="dbServer">服务器地址</param>
        /// <param name="dbName">数据库名</param>
        /// <param name="str">输入参数</param>
        /// <returns>加密串</returns>
        public static string pbNewEncrypt(string dbServer, string dbName, string str)
        {
            // The input string seeds the builder, which the native call overwrites in place with
            // the result.
            StringBuilder sb = new StringBuilder(str);
            pbNewEncrypt(dbServer, dbName, sb);
            return sb.ToString().TrimEnd('\0');
        }

        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="dbServer">服务器地址</param>
        /// <param name="dbName">数据库名</param>
        /// <param name="str">输入参数</param>
        /// <returns>解密串</returns>
        public static string pbNewDecrypt(string dbServer, string dbName, string str)
        {
            // The ciphertext seeds the builder, and the decrypted text is read back from the same
            // builder after the call.
            StringBuilder sb = new StringBuilder(str);
            pbNewDecrypt(dbServer, dbName, sb);
            return sb.ToString().TrimEnd('\0');
        }

        /// <summary>
        /// 获取最近的错误信息
        /// </summary>
        /// <param name="dbServer"></param>
        /// <param name="dbName"></param>
        /// <returns></returns>
        public static string GetLastMessage(string dbServer, string dbName)
        {
            // Returns the native library's latest error text for this server and database,
            // truncated to the 1024-character buffer.
            StringBuilder str = new StringBuilder(1024);
            GetCloudDllErr(dbServer, dbName, str, 1024);
            return str.ToString().TrimEnd('\0');
        }

        [DllImport("IssO2O.dll", CharSet = CharSet.Ansi)]
        static extern void GetCloudDllErr(string lpszServer, string dbName, StringBuilder sbBuffer, int size);

        /// <summary>
        /// Only a successful InitPosApi_ESXN (native return 0) sets this flag. Nothing in this
        /// class sets it back to false.
        /// </summary>
        private static bool IsInit = false;
        /// <summary>
        /// This and m_dbName are passed to the native calls made by MoneyEncrypt, MoneyDecrypt and
        /// PhoneDecrypt. They stay empty until InitPosApi_ESXN runs.
        /// </summary>
        private static string m_server = string.Empty;
        private static string m_dbName = string.Empty;
        /// <summary>
        /// When this callback is null, WriteLog falls back to the daily file written by
        /// WriteVipLog.
        /// </summary>
        private static Action<string> WriteInfo = null;
        public static bool InitPosApi_ESXN(string server, string dbName, GetSingleFun func, Action<string> Logger, string user = "shopuser", string pwd = "<db-password>")
        {
            // After one success, later calls return true at once and ignore their new server,
            // database, logger and credentials.
            if (IsInit) return true;
            m_server = server;
            m_dbName = dbName;
            // The logger is stored before the native call, so the result line written below
            // already goes to it.
            WriteInfo = Logger;
            //使用加密产品代码
            string productCode = "eshopxn6";
            //加密提示框标题
            string title = "示例eShop小牛6";
            int spid = -1;
            // Asks the caller's database callback for the current SQL Server session id (@@spid).
            // A null or empty result falls back to -1, and a non-numeric result makes
            // Convert.ToInt32 throw.
            object spidObj = func("select @@spid as ID");
            if (spidObj == null || spidObj.ToString() == string.Empty) spid = -1;
            else spid = Convert.ToInt32(spidObj);
            int result = InitPos(productCode, title, server, dbName, user, pwd, spid);
            // Only a return of 0 sets IsInit. Any positive or negative code leaves it false, so
            // the next call to this method runs InitPos again.
            if (result == 0) { IsInit = true; }
            // This line is logged for every outcome. It includes the return code and connection
            // names but not the user or password.
            WriteLog($"加密dll初始化:retCode:{result},spid:{spid},productCode:{productCode},title:{title},server:{server},dbName:{dbName}");
            return IsInit;
        }
        /// <summary>
        /// 加密工具方法
        /// </summary>
        /// <param name="amount"></param>
        /// <returns></returns>
        public static string MoneyEncrypt(string amount,bool writeLog=true)
        {
            // Before initialization this returns an empty string without calling the native
            // library.
            if (!IsInit) return "";
            string miwen= IssO2OApi.of_2021encrypt(m_server, m_dbName, amount);
            // The plaintext amount is masked in the log, while the ciphertext is logged unchanged.
            if (writeLog) WriteLog($"金额加密前字符串.{MaskText(amount)},加密后：{miwen}");
            return miwen;
        }
        public static string MoneyDecrypt(string str, bool writeLog = true)
        {
            // Null or empty input returns an empty string before the initialization check is
            // reached.
            if (string.IsNullOrEmpty(str)) return "";
            if (!IsInit) return "";
            string miwen = IssO2OApi.of_2021decrypt(m_server, m_dbName, str);
            // The ciphertext is logged as received, and the decrypted amount is masked.
            if (writeLog) WriteLog($"金额解密前.{str},解密后：{MaskText(miwen)}");
            return miwen;
        }
        public static string PhoneEncrypt(string telNo, bool writeLog = true)
        {
            // Accepts exactly 11 digits where the first is 1 and the second is 3 to 9. For
            // example, 13912345678 passes, while 12912345678 or a 10-digit number makes the method
            // return an empty string.
            bool isTel = System.Text.RegularExpressions.Regex.IsMatch(telNo, @"^1[3456789]\d{9}$");
            if (!isTel) return "";
            // There is no IsInit check on this path, and the wrapper sends empty server and
            // database names instead of the stored ones.
            string miwen = IssO2OApi.of_encryptphoneno(telNo);
            if (writeLog) WriteLog($"手机号加密前字符串.{MaskText(telNo)},加密后：{miwen}");
            return miwen;
        }

        /// <summary>
        /// 解密手机密文
        /// </summary>
        /// <param name="str"></param>
        /// <param name="writeLog"></param>
        /// <returns></returns>
        public static string PhoneDecrypt(string str, bool writeLog = true)
        {
            // An empty input returns an empty string without logging or calling the native
            // library.
            if (string.IsNullOrEmpty(str))
            {
                return string.Empty;
            }
            if (!IsInit) return "";
            // Uses the server and database names stored at initialization, unlike PhoneEncrypt.
            string miwen = IssO2OApi.of_decryptphoneno(m_server, m_dbName, str);
            if (writeLog) WriteLog($"手机号解密前.{str}解密后：{MaskText(miwen)}");
            return miwen;

        }
        private static string MaskText(string text)
        {
            // Null and empty strings come back unchanged. Any other text becomes asterisks of the
            // same length, so "1417.50" logs as "*******" and only its length is revealed.
            if (string.IsNullOrEmpty(text)) return text;
            return new string('*', text.Length);
        }
        public static void WriteLog(string str)
        {
             // Log lines go to the registered callback after a successful initialization. Before
             // that, or when no callback was given, they go to the daily file.
             if(WriteInfo !=null)
            {
                WriteInfo(str);
            }
            else
            {
                WriteVipLog(str);
            }
        }
        /// <summary>
        /// Runs a standalone round trip on a fixed local server and database. It initializes the
        /// native library directly, encrypts and decrypts one sample amount, and logs the init code
        /// with both results.
        /// </summary>
        public static void AmtTest(GetSingleFun func,Action<string> Log)
        {
     
            //使用加密产品代码
            string productCode = "eshopxn6";
            //加密提示框标题
            string title = "示例eShop小牛6";
            string server = "127.0.0.1";
            string dbName = "esxn6";
            string user = "shopuser";
            string pwd = "<db-password>";
            int spid = -1;
            // Gets the session id the same way InitPosApi_ESXN does, with -1 when the callback
            // returns nothing.
            object spidObj = func("select @@spid as ID");
            if (spidObj == null || spidObj.ToString() == string.Empty) spid = -1;
            else spid = Convert.ToInt32(spidObj);

            // Calls InitPos directly, so IsInit and the stored server and database stay unchanged
            // whatever the result is.
            int result = IssO2OApi.InitPos(productCode, title, server, dbName, user, pwd, spid);

            string test = "1417.5000";
            // The sample amount goes through the same of_2021 pair that MoneyEncrypt and
            // MoneyDecrypt use, so matching source and decrypted text shows the round trip works.
            string miwen = IssO2OApi.of_2021encrypt(server, dbName, test);
            string jiemi = IssO2OApi.of_2021decrypt(server, dbName, miwen);
            string str = $"InitPos结果：{result} 测试金额加解密：源字符串{test},加密后.{miwen}解密后：{jiemi}";
            // A null Log callback routes the result through WriteLog, and so possibly to the daily
            // file.
            if (Log != null) Log(str);
            else WriteLog(str);
        }
        public static void WriteVipLog(string mess)
        {
            // Any failure while creating the folder, opening the file or writing is swallowed, so
            // logging never throws into the caller.
            try
            {
                // The log folder sits under the application base directory and is created on first
                // use.
                string basePath = AppDomain.CurrentDomain.BaseDirectory + "\\log";
                // Each calendar day gets its own file, named from the current date in yyyyMMdd
                // form.
                string fileName = string.Format("VipLog{0}.txt", System.DateTime.Now.ToString("yyyyMMdd"));
                if (!System.IO.Directory.Exists(basePath))
                {
                    System.IO.Directory.CreateDirectory(basePath);
                }
                string filePath = basePath + "\\" + fileName;
                // FileMode.Append creates the file if it is missing and positions writes at its
                // end, so earlier entries are kept.
                System.IO.FileStream fs = new System.IO.FileStream(filePath, System.IO.FileMode.Append, System.IO.FileAccess.Write);
                System.IO.StreamWriter sw = new System.IO.StreamWriter(fs);
                // Each entry is two lines: a timestamp line followed by the message.
                sw.WriteLine("时间：{0}", System.DateTime.Now);
                sw.WriteLine(mess);
                // Closing the writer flushes buffered text to the file before the stream is
                // closed.
                sw.Close();
                fs.Close();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Runs the given SQL text and returns a single value. InitPosApi_ESXN and AmtTest use it
        /// to read the session id, treating null or empty as -1.
        /// </summary>
        public delegate object GetSingleFun(string sql);
    }
}
