/*
 * Reads and writes an SLE4442 memory card through the native Mwic_32.dll reader library for the
 * IReadWriter contract, storing a card number, password, balance and count. Card operations open
 * the reader with auto_init using the port and baud stored by Init, check the card's marker and
 * security code, read or write one fixed-offset field and release the handle with ic_exit. Fields
 * sit at 0x20 (number), 0x40 (password), 0x60 (balance) and 0x87 (count), with a 7-byte marker at
 * 0x80. Values are padded to 31 characters plus '/' and passed to Gfunc.Encrypt before writing; on
 * reading they are cut at the first NUL, passed to Gfunc.Decrypt and lose their last character.
 * Init must run first, otherwise the port stays -1 and operations throw; SetUserInfos supplies the
 * yes/no prompt callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Windows.Forms;

using System.Runtime.InteropServices;


namespace fendeVel.EVipManager.Device
{
    /// <summary>
    /// Keeps no reader handle between calls: each operation gets its own icdev from auto_init and
    /// passes it to the native functions until ic_exit.
    /// </summary>
    public class RW_SLE4442 : IReadWriter
    {
        public RW_SLE4442()
        { 
        }

        /// <summary>
        /// 当前操作人的信息
        /// </summary>
        private SetUserInfo mCurrentInfo;


        #region 读卡器接口函数


        //调用auto_init 初使化设备 用于初使化设备, 之后的动态库调用都以此返回值作为第一参数

        ///<summary>
        ///auto_init 初使化设备
        ///return < 0 失败
        ///</summary>
        [DllImport("Mwic_32.dll", EntryPoint = "auto_init", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int auto_init(int port, int baud);

        ///<summary>
        ///srd_4442	读数据
        /// return=0   成功
        /// return!=0  失败
        ///</summary>
        [DllImport("Mwic_32.dll")]
        public static extern Int32 srd_4442(Int32 icdev, short offset, short len, StringBuilder r_string);

        [DllImport("Mwic_32.dll", EntryPoint = "setsc_md", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int setsc_md(
            int icdev,
            int mode);

        [DllImport("Mwic_32.dll", EntryPoint = "get_status", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern short get_status(
            int icdev,
            ref int state);

        /// <summary>
        /// Releases a handle from auto_init. Callers run it before throwing and before returning,
        /// so a failed operation does not leave the port held.
        /// </summary>
        [DllImport("Mwic_32.dll", EntryPoint = "ic_exit", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int ic_exit(
            int icdev);

        /// <summary>
        /// Sounds the reader; this class always passes 20 and calls it just before reporting most
        /// card errors.
        /// </summary>
        [DllImport("Mwic_32.dll", EntryPoint = "dv_beep", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int dv_beep(
            int icdev,
            int time);

        /// <summary>
        /// Writes len bytes from data starting at the card offset. Callers treat any non-zero
        /// return as failure.
        /// </summary>
        [DllImport("Mwic_32.dll", EntryPoint = "swr_4442", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int swr_4442(
            int icdev,
            int offset,
            int len,
            Byte[] data);

        ///<summary>
        ///csc_4442	效验密码
        /// return=0   成功
        /// return!=0  失败
        ///</summary>
        [DllImport("Mwic_32.dll", EntryPoint = "csc_4442", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern Int16 csc_4442(Int32 icdev, Int32 len, [MarshalAs(UnmanagedType.LPArray)] Byte[] p_string);

        ///<summary>
        ///asc_hex	将ASCII字符串转换为十六进制数据
        ///asc:源字符串
        ///hex:返回值
        ///len:字符串长度
        /// return=0   成功
        /// return!=0  失败
        ///</summary>
        [DllImport("Mwic_32.dll", EntryPoint = "asc_hex", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern Int16 asc_hex(StringBuilder asc, StringBuilder hex, Int64 le);

        ///<summary>
        ///rsct_4442	读密码计数器
        ///counter    卡剩余验证次数
        /// return=0   成功
        /// return!=0  失败
        ///</summary>
        [DllImport("Mwic_32.dll", EntryPoint = "rsct_4442", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 rsct_4442(Int32 icdev, out Int32 counter);

        /// <summary>
        /// 更改当前密码
        /// </summary>
        /// <param name="icdev"></param>
        /// <param name="len"></param>
        /// <param name="w_string"></param>
        /// <returns></returns>
        [DllImport("Mwic_32.dll", EntryPoint = "wsc_4442", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 wsc_4442(Int32 icdev,
                       Int32 len,
                       [MarshalAs(UnmanagedType.LPArray)] Byte[] w_string);

        /// <summary>
        /// Second binding to the same swr_4442 export, differing only in member name, marshalling
        /// attribute and parameter types.
        /// </summary>
        [DllImport("Mwic_32.dll", EntryPoint = "swr_4442", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 Swr_4442(Int32 icdev,
                       Int32 offset,
                       Int32 len,
                       [MarshalAs(UnmanagedType.LPArray)] Byte[] w_string);
        #endregion

        /// <summary>
        /// 对读写器进行操作时的标识
        /// </summary>
        private const long INVALID_HANDLE_VALUE = -1;

        /// <summary>
        /// 读卡器句柄
        /// </summary>
        private IntPtr _hDev = new IntPtr(INVALID_HANDLE_VALUE);

        /// <summary>
        /// -1 means no usable port. Init stores the port here as a zero-based number, so "COM1"
        /// becomes 0.
        /// </summary>
        private short _PortNum = -1;

        /// <summary>
        /// Used by auto_init. The value stays 9600 until Init reaches the point where it assigns
        /// baudrate.
        /// </summary>
        private int _BaudRate = 9600;

        /// <summary>
        /// 0:IC卡读写模式
        /// 1:USB接口加密狗模式
        /// </summary>
        private readonly byte _LoadMode = 0;

        /// <summary>
        /// Bytes of the devRwPass string given to Init. SetCardAmt and SetIcrwPass turn them back
        /// into a string with the same Default encoding.
        /// </summary>
        private Byte[] _DevRwPass = null;

        /// <summary>
        /// 没有读写器的验证密码
        /// </summary>
        private readonly byte[] _KeyPassNull = { 0xff, 0xff, 0xff, 0xff, 0xff, 0xff };

        #region 接口函数

        /// <summary>
        /// 设置当前的操作用户的信息。方便需要的时候提示用户做相应的操作。
        /// </summary>
        /// <param name="CurrentInfo"></param>
        public void SetUserInfos(SetUserInfo CurrentInfo)
        {
            // A null callback suppresses every prompt: counter warnings are skipped, and unmarked
            // cards go straight to code verification without being offered conversion.
            this.mCurrentInfo = CurrentInfo;
        }

        /// <summary>
        /// 初始化操作读写器的相关参数
        /// </summary>
        /// <param name="port"></param>
        /// <param name="baudrate"></param>
        ///<param name="devRwPass"></param>
        public void Init(string port, int baudrate, string devRwPass)
        {
            // Any exception below resets the port to -1 and is rethrown as an ApplicationException
            // whose text carries the original message.
            try
            {
                // An empty value or "NONE" disables the reader and returns early, leaving the baud
                // rate and password untouched.
                if ((string.IsNullOrEmpty(port))
                    || (port.Equals("NONE", StringComparison.InvariantCultureIgnoreCase)))
                {
                    this._PortNum = -1;
                    return;
                }

                //检查端口是否有效
                if (!short.TryParse(port.Substring(3), out this._PortNum))
                {
                    this._PortNum = -1;
                    return;
                }

                // Substring(3) drops the first three characters, so "COM3" parses to 3. A string
                // shorter than three characters throws, and the catch turns that into port -1.
                // Numbers outside 1..4 also disable the reader.
                if ((this._PortNum < 1) || (this._PortNum > 4))
                {
                    this._PortNum = -1;
                    return;
                }
                // Converts to the zero-based number passed to auto_init: "COM3" ends up as 2.
                this._PortNum -= 1;

                this._BaudRate = baudrate;

                // A null devRwPass makes GetBytes throw, which the catch reports as a failed Init.
                this._DevRwPass = System.Text.Encoding.Default.GetBytes(devRwPass);
                // Overwrites up to the first six bytes with the low byte of each character. Bytes
                // after the sixth keep their Default-encoded value, so "12345678" still gives 8
                // bytes.
                if (!string.IsNullOrEmpty(devRwPass))
                {
                    char[] pwd = devRwPass.ToCharArray();
                    for (int i = 0; i < pwd.Length; i++)
                    {
                        if (i >= 6) break;
                        this._DevRwPass[i] = (byte)pwd[i];
                    }
                }
            }
            catch (Exception ex)
            {
                this._PortNum = -1;
                throw new ApplicationException("读卡器参数初始失败!\r\n\r\n" + ex.Message);
            }
        }

        /// <summary>
        /// 初始化卡并设置卡号
        /// </summary>
        public void MakCard(string cardId)
        {

        }

        /// <summary>
        /// 读取卡号
        /// </summary>
        /// <returns></returns>
        public string GetCardId()
        {
            // Returns an open, verified handle or throws, so this method owns the handle and must
            // release it.
            Int32 icDev = this.getcardInfo();

            #region 读卡号
            // Capacity 33 leaves room for the 32 bytes read plus a terminator.
            StringBuilder readMsg = new StringBuilder(33);
            //读取卡号信息
            if (srd_4442(icDev, 0x20, 32, readMsg) != 0)
            {
                // The message carries the handle value, not the library's return code.
                dv_beep(icDev, 20);
                string err = icDev + ",读卡号失败!不能写卡!";
                ic_exit(icDev);
                throw new ApplicationException(err);
            }
            #endregion


            #region 验证是否是新卡
            // A read that contains the fixed 0xFF run, or that starts with the marker text, is
            // cleared to empty before decoding, so a blank or freshly marked card yields no
            // number.
            string retMsg = readMsg.ToString();

            //check for not initialized mem card
            if ((retMsg.IndexOf(ASCIIEncoding.Default.GetString(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF })) >= 0) || (retMsg.IndexOf("ISSSOFT") == 0))
            {
                retMsg = "";
            }
            #endregion

            #region 将读出的卡中数据以得到数据,再转成卡号数据
            {
                // The cut happens only when pos > 0, so a NUL at index 0 is kept here. TrimEnd
                // then removes trailing NULs only.
                int pos = retMsg.IndexOf('\x0');
                if (pos > 0)
                {
                    retMsg = retMsg.Substring(0, pos);
                }
                retMsg = retMsg.TrimEnd(new char[] { (char)0});
                if (retMsg.Length > 32)
                {
                    retMsg = retMsg.Substring(0, 32);
                }
                // The cap to 32 characters comes before decoding, because the encrypted field
                // occupies 32 bytes on the card.
                retMsg = fendeVel.Infrastructure.Gfunc.Decrypt(retMsg).Trim();
            }

            //由于充值采用的加密方式中倒数第二位与卡号对应,卡号的第32位为多余,因此末尾去除1位.
            if (retMsg.Length > 0)
            {
                // SetCardId adds '/' as the 32nd character before encrypting; this drops the last
                // character of the decoded text.
                retMsg = retMsg.Remove(retMsg.Length - 1);
            }
            // Short results are left-padded and the padding is trimmed away again. Longer results
            // keep their first 32 characters.
            retMsg = retMsg.PadLeft(32).Substring(0, 32).Trim(); ;
            #endregion

            // The handle is released only after all string work, so a throw inside Decrypt would
            // leave it open.
            ic_exit(icDev);

            //返回32位卡号
            return retMsg;

        }

        /// <summary>
        /// 获取当前读写器
        /// </summary>
        /// <returns></returns>
        private Int32 getcardInfo()
        {
            // A port below zero means Init was not run or disabled the reader.
            if (_PortNum < 0)
            {
                throw new ApplicationException("读写器参数未初始!");
            }

            int icdev = -1;
            icdev = auto_init(_PortNum, _BaudRate);
            if (icdev < 0)
            {
                // Released even when the init result is negative; the error code is put in the
                // message.
                ic_exit(icdev);
                string message = icdev + ",初始读写器失败!";
                throw new ApplicationException(message);
            }

            // A false result means the operator declined. It is turned into an exception, so
            // callers of this method never get a handle for an unverified card.
            if (!of_check_icrw_pass(icdev))
            {
                ic_exit(icdev);
                string err = icdev + ",初始读写器失败!";
                throw new ApplicationException(err);
            }

            // The caller now owns the handle and must call ic_exit.
            return icdev;
        }

        /// <summary>
        /// 检查卡对应的读写器密码是否与当前读写器密码相同
        /// </summary>
        /// <param name="icdev"></param>
        /// <returns></returns>
        private bool of_check_icrw_pass(int icdev)
        {
            #region 读数据
            // Reads 7 bytes at 0x80, the area where the conversion steps write the marker.
            StringBuilder readMsg = new StringBuilder();
            //读取卡处理标记信息
            if (srd_4442(icdev, 0x80, 7, readMsg) != 0)
            {
                ic_exit(icdev);
                throw new ApplicationException("读卡数据失败!不能写卡!");
            }
            #endregion

            #region 验证卡的验证密码
            string retMsg = readMsg.ToString();
            // Only the first 7 characters are compared, so trailing data after the marker does not
            // matter.
            if (retMsg.Length > 7)
            {
                retMsg = retMsg.Substring(0, 7);
            }

            //如果不是当前系统发放的卡，则进行转换处理
            if (retMsg != "ISSSOFT" && mCurrentInfo != null)
            {
                // This runs only when a callback is set. Answering No releases the handle and
                // returns false. Any other answer hands over to of_convert_icrw_pass, which
                // verifies, changes the code and returns its own result.
                DialogResult res = this.mCurrentInfo("你的IC卡是新卡或是老版本系统发放的，如是老卡请确认是否将其转为当前系统发放的卡？~n注意：一经转换将不能再在原系统中使用，否则可能导致IC卡报废。~n是否继续？");
                if (res == System.Windows.Forms.DialogResult.No)
                {
                    ic_exit(icdev);
                    return false;
                }

                //检查卡密码情况
                return of_convert_icrw_pass(icdev);
            }

            //取卡校验次数
            Int32 counter = 0;
            // counter receives the number of verification attempts left on the card; a negative
            // return code counts as a read failure.
            if (rsct_4442(icdev, out counter) < 0)
            {
                ic_exit(icdev);
                throw new ApplicationException("读密码计数器失败!");
            }
            // Fewer than 3 remaining attempts triggers a warning. Declining releases the handle
            // and returns false.
            if (counter < 3 && mCurrentInfo != null)
            {
                DialogResult res = mCurrentInfo("你的IC卡操作密码尝试次数只有" + counter.ToString() + "次,少于正常的3次。可能是在其它设备上被错误读写。多次尝试不正确的密码可能导致IC卡报废。是否继续？");
                if (res == System.Windows.Forms.DialogResult.No)
                {
                    ic_exit(icdev);
                    return false;
                }
            }

            //如果是当前系统发放的卡，则验证读卡器密码
            StringBuilder passRw = new StringBuilder();
            // The six-character literal goes through asc_hex with length 3. The text it produces
            // is re-encoded into the bytes presented to csc_4442.
            passRw.Append("362438");
            StringBuilder hexRwPass = new StringBuilder();
            asc_hex(passRw, hexRwPass, 3);

            byte[] rwPass = System.Text.ASCIIEncoding.Default.GetBytes(hexRwPass.ToString());

            // A non-zero result means the card rejected the code. Each failed check uses up one of
            // the attempts counted above.
            if (csc_4442(icdev, (3), rwPass) != 0)
            {
				ic_exit(icdev);
                throw new ApplicationException("密码校验失败! 非法卡!");
            }
            #endregion	

            // The handle stays open for the caller on success.
            return true;
        }


        /// <summary>
        /// 在卡中设置卡号
        /// </summary>
        /// <param name="cardId"></param>
        public void SetCardId(string cardId)
        {
            Int32 icdev = this.getcardInfo();


            #region 写卡号
            // Pads to 31 characters and appends '/': "AB" becomes "AB", 29 spaces and "/", 32
            // characters in all. An id longer than 31 characters stays longer.
            string cardNum = cardId.PadRight(31) + "/";
            cardNum = fendeVel.Infrastructure.Gfunc.Encrypt(cardNum);
            // The encrypted text is encoded with Default, and 32 bytes are written from it at
            // 0x20, the offset GetCardId reads.
            byte[] bsetMem = ASCIIEncoding.Default.GetBytes(cardNum);

            //写卡号信息
            int retValue = swr_4442(icdev, 0x20, 32, bsetMem);
            if (retValue != 0)
            {
                dv_beep(icdev, 20);
                // Only the native return code goes into the message.
                string err = retValue + ",";
                ic_exit(icdev);
                throw new ApplicationException(err);
            }
            #endregion			

            ic_exit(icdev);
        }

        /// <summary>
        /// 读取卡密码
        /// </summary>
        /// <returns></returns>
        public string GetCardPass()
        {
            Int32 icdev = this.getcardInfo();

            #region 读卡密码
            StringBuilder readMsg = new StringBuilder(33);

            // Reads the 32-byte password field at 0x40 (64), which SetCardPass writes. Unlike
            // GetCardId, there is no blank-card check and no re-padding.
            if (srd_4442(icdev, 0x40, 32, readMsg) != 0)
            {
                dv_beep(icdev, 20);
                ic_exit(icdev);
                throw new ApplicationException("读密码失败!");
            }
            #endregion

            #region 将读出的卡中数据以得到数据,再转成卡密码数据
            string retMsg = readMsg.ToString();
            {
                int pos = retMsg.IndexOf('\x0');
                if (pos > 0)
                {
                    retMsg = retMsg.Substring(0, pos);
                }
                retMsg = retMsg.TrimEnd(new char[] { (char)0 });
                if (retMsg.Length > 32)
                {
                    retMsg = retMsg.Substring(0, 32);
                }
                retMsg = fendeVel.Infrastructure.Gfunc.Decrypt(retMsg).Trim();
            }

            //由于充值采用的加密方式中倒数第二位与卡号对应,卡号的第32位为多余,因此末尾去除1位.
            if (retMsg.Length > 0)
            {
                // Removes the trailing character added at write time, then trims the padding
                // spaces.
                retMsg = retMsg.Remove(retMsg.Length - 1).Trim();
            }
            #endregion	

            ic_exit(icdev);
            return retMsg;
        }

        /// <summary>
        /// 设置卡密码
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="password"></param>
        public void SetCardPass(string cardId, string password)
        {
            // The handle is taken before try, so finally releases it on every path once it exists,
            // including the thrown mismatches.
            Int32 icdev = this.getcardInfo();
            try
            {
                #region 读卡号
                StringBuilder readMsg = new StringBuilder(33);
                string sKey;
                //读取卡号信息
                if (srd_4442(icdev, 0x20, 32, readMsg) != 0)
                {
                    dv_beep(icdev, 20);
                    throw new ApplicationException("读卡号失败!不能写卡!");
                }
                #endregion
                #region 将读出的卡中数据以得到数据,再转成卡号数据
                sKey = readMsg.ToString();
                // Caps to 32 before the NUL cut as well as after it. The extra cap only changes
                // the result when the read returns more than 32 characters.
                if (sKey.Length >= 32)
                {
                    sKey = sKey.Substring(0, 32);
                }
                {
                    int pos = sKey.IndexOf('\x0');
                    if (pos > 0)
                    {
                        sKey = sKey.Substring(0, pos);
                    }
                    sKey = sKey.TrimEnd(new char[] { (char)0 });
                    if (sKey.Length > 32)
                    {
                        sKey = sKey.Substring(0, 32);
                    }
                    sKey = fendeVel.Infrastructure.Gfunc.Decrypt(sKey).Trim();

                }

                //由于充值采用的加密方式中倒数第二位与卡号对应,卡号的第32位为多余,因此末尾去除1位.
                if (sKey.Length > 0)
                {
                    sKey = sKey.Remove(sKey.Length - 1).Trim();
                }
                // The decoded card number must match cardId exactly, so the password is written
                // only to the intended card. The mismatch message carries the number read after
                // '|'.
                if (sKey != cardId)
                {
                    dv_beep(icdev, 20);
                    throw new ApplicationException("读出的卡号和当前充值的卡号不一致,不能写卡!|" + sKey);
                }
                #endregion

                #region 写密码
                // Same 31-plus-'/' layout as the other fields.
                string cashAmt = password.PadRight(31) + "/";
                cashAmt = fendeVel.Infrastructure.Gfunc.Encrypt(cashAmt);
                // Unlike the other writers, the encrypted text is trimmed before it is encoded.
                byte[] bsetMem = ASCIIEncoding.Default.GetBytes(cashAmt.Trim());

                //写卡密码
                int retValue = swr_4442(icdev, 64, 32, bsetMem);
                // The native code is the whole message; finally still releases the handle.
                if (retValue != 0)
                {
                    dv_beep(icdev, 20);
                    string err = retValue + ",";
                    throw new ApplicationException(err);
                }
            }
            #endregion
            
            catch (Exception ex)
            {
                throw ex;
            }

            finally
            {
                ic_exit(icdev);
            }
        }

        /// <summary>
        /// 读取卡余额
        /// </summary>
        /// <returns></returns>
        public Decimal GetCardAmt()
        {
            Int32 icDev = this.getcardInfo();

            #region 读余额
            StringBuilder readMsg = new StringBuilder(33);

            //读取卡余额
            if (srd_4442(icDev, 0x60, 32, readMsg) != 0)
            {
                dv_beep(icDev, 20);
                string err = icDev + ",读卡余额失败!";
                ic_exit(icDev);
                throw new ApplicationException(err);
            }
            #endregion


            #region 将读出的卡中数据以得到数据,再转成用户余额数据
            string retMsg = readMsg.ToString();
            {
                int pos = retMsg.IndexOf('\x0');
                if (pos > 0)
                {
                    retMsg = retMsg.Substring(0, pos);
                }
                retMsg = retMsg.TrimEnd(new char[] { (char)0 });
                if (retMsg.Length > 32)
                {
                    retMsg = retMsg.Substring(0, 32);
                }
                retMsg = fendeVel.Infrastructure.Gfunc.Decrypt(retMsg).Trim();
            }

            //由于充值采用的加密方式中倒数第二位与卡号对应,卡号的第32位为多余,因此末尾去除1位.
            if (retMsg.Length > 0)
            {
                retMsg = retMsg.Remove(retMsg.Length - 1).Trim();
            }
            #endregion	

            // TryParse leaves 0 on failure, so a blank or unreadable balance returns 0 instead of
            // throwing. Parsing uses the current culture, like the ToString in SetCardAmt.
            Decimal retDe = 0;
            decimal.TryParse(retMsg, out retDe);

            ic_exit(icDev);
            return retDe;
        }


        /// <summary>
        /// 充值接口
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="amount"></param>
        public void SetCardAmt(string cardId, Decimal amount)
        {
            string sKey, sKeyText;
            // sKey is filled from the device password here but is replaced by the card number read
            // below before any comparison.
            decimal curAmount = amount;

            sKeyText = cardId;
            sKey = ASCIIEncoding.Default.GetString(_DevRwPass);

            // Repeats the checks of getcardInfo, but a declined prompt in of_check_icrw_pass
            // returns silently here instead of throwing.
            if (_PortNum < 0)
            {
                throw new ApplicationException("读写器参数不正确,请先设置读卡器的接口数据!");
            }

            int icdev = auto_init(_PortNum, _BaudRate);
            if (icdev < 0)
            {
                ic_exit(icdev);
                string message = icdev + ",初始读写器失败!";
                throw new ApplicationException(message);
            }

            // Declining leaves the balance unchanged and reports nothing to the caller.
            if (!of_check_icrw_pass(icdev))
            {
                ic_exit(icdev);
                return;
            }

            #region 读卡号
            StringBuilder readMsg = new StringBuilder(33);

            //读取卡号信息
            if (srd_4442(icdev, 0x20, 32, readMsg) != 0)
            {
                dv_beep(icdev, 20);
                ic_exit(icdev);
                throw new ApplicationException("读卡号失败!不能写卡!");
            }
            #endregion

            #region 将读出的卡中数据以得到数据,再转成卡号数据
            sKey = readMsg.ToString();
            {
                int pos = sKey.IndexOf('\x0');
                if (pos > 0)
                {
                    sKey = sKey.Substring(0, pos);
                }
                sKey = sKey.TrimEnd(new char[] { (char)0 });
                if (sKey.Length > 32)
                {
                    sKey = sKey.Substring(0, 32);
                }
                sKey = fendeVel.Infrastructure.Gfunc.Decrypt(sKey).Trim();

            }

            //由于充值采用的加密方式中倒数第二位与卡号对应,卡号的第32位为多余,因此末尾去除1位.
            if (sKey.Length > 0)
            {
                sKey = sKey.Remove(sKey.Length - 1).Trim();
            }

            // The decoded card number must equal cardId before the balance is written.
            if (sKey != sKeyText)
            {
                dv_beep(icdev, 20);

                ic_exit(icdev);
                throw new ApplicationException("读出的卡号和当前充值的卡号不一致,不能写卡!|" + sKey);
            }
            #endregion

            #region 写余额
            string sCashAmt;
            // The amount replaces the stored balance and nothing is added to it; 12.50m is stored
            // as "12.50" padded to 31 plus '/'.
            sCashAmt = curAmount.ToString();
            sCashAmt = sCashAmt.PadRight(31) + "/";
            sCashAmt = fendeVel.Infrastructure.Gfunc.Encrypt(sCashAmt);

            // The result is written as 32 bytes at 0x60, the offset GetCardAmt reads.
            byte[] bsetMem = ASCIIEncoding.Default.GetBytes(sCashAmt);

            //写卡内余额
            if (swr_4442(icdev, 0x60, 32, bsetMem) != 0)
            {
                dv_beep(icdev, 20);

                ic_exit(icdev);
                throw new ApplicationException("写卡余额失败!");
            }
            #endregion	

            ic_exit(icdev);
        }

        /// <summary>
        /// 作废卡(不支持)
        /// </summary>
        /// <param name="cardId"></param>
        public void BlankOut(string cardId)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// 转换卡密码与读写器一致
        /// </summary>
        /// <param name="icdev"></param>
        /// <returns></returns>
        private bool of_convert_icrw_pass(int icdev)
        {
            #region 判断新卡
            // Rereads the marker at 0x80 so the conversion cannot run on a card that is already
            // marked.
            StringBuilder readMsg = new StringBuilder();

            //读取卡处理标记信息
            if (srd_4442(icdev, 0x80, 7, readMsg) != 0)
            {
                dv_beep(icdev, 20);
                ic_exit(icdev);
                throw new ApplicationException("读卡数据失败!不能写卡!");
            }

            String retMsg = readMsg.ToString();
            if (retMsg.Length > 7)
            {
                retMsg = retMsg.Substring(0, 7);
            }

            //如果是当前系统发放的卡
            if (retMsg == "ISSSOFT")
            {
                // An already marked card is rejected; the handle is released before the throw.
                dv_beep(icdev, 20);
                ic_exit(icdev);
                throw new ApplicationException("这已经是当前系统发放的卡，无需转换，请换卡！");
            }
            #endregion

            #region 判断合法卡
            // Clears the builder and reads the first 7 bytes of the number area at 0x20.
            readMsg.Remove(0, readMsg.Length);
            //读取卡内标记信息
            if (srd_4442(icdev, 0x20, 7, readMsg) != 0)
            {
                dv_beep(icdev, 20);
                ic_exit(icdev);
                throw new ApplicationException("读卡数据失败!不能写卡!");
            }

            String middleMsg = readMsg.ToString();
            if (middleMsg.Length > 7)
            {
                middleMsg = middleMsg.Substring(0, 7);
            }

            // A number area holding the 0xFF run, or starting with the marker, counts as blank and
            // cannot be converted.
            byte[] testbyte = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
            if ((middleMsg.ToString().IndexOf(ASCIIEncoding.Default.GetString(testbyte)) >= 0) || (middleMsg.ToString().IndexOf("ISSSOFT") == 0))
            {
                dv_beep(icdev, 20);
                ic_exit(icdev);
                throw new ApplicationException("空卡不能转换，请换卡！");
            }
            #endregion

            #region 读密码计数器
            Int32 counter = 0;
            if (rsct_4442(icdev, out counter) < 0)
            {
                ic_exit(icdev);
                throw new ApplicationException("读密码计数器失败!");
            }
            if (counter < 3 && mCurrentInfo != null)
            {
                DialogResult res = mCurrentInfo("你的IC卡操作密码尝试次数只有" + counter.ToString() + "次,少于正常的3次。可能是在其它设备上被错误读写。多次尝试不正确的密码可能导致IC卡报废。是否继续？");
                if (res == System.Windows.Forms.DialogResult.No)
                {
                    ic_exit(icdev);
                    return false;
                }
            }
            #endregion

            #region 验证新卡密码
            String s1 = "FFFFFF";
            StringBuilder passRw = new StringBuilder();
            passRw.Append(s1);
            StringBuilder hexRwPass = new StringBuilder();
            asc_hex(passRw, hexRwPass, 3);
            // These three 0xFF bytes, not the asc_hex output, are presented as the card's current
            // code.
            byte[] rwPass = new byte[] { 0xFF, 0xFF, 0xFF };

            //校验密码
            if (csc_4442(icdev, (3), rwPass) != 0)
            {
                ic_exit(icdev);
                throw new ApplicationException("密码校验失败! 请确认后台数据库中的IC卡标识设置正确!");
            }
            #endregion

            #region 修改卡密码
            // The code is changed only after verification succeeds, because wsc_4442 needs a
            // verified card. It uses the same literal and conversion as of_check_icrw_pass, so
            // later checks match.
            passRw.Remove(0, passRw.Length);
            passRw.Append("362438");

            hexRwPass.Remove(0, hexRwPass.Length);
            asc_hex(passRw, hexRwPass, 3);

            byte[] bWRP = System.Text.ASCIIEncoding.Default.GetBytes(hexRwPass.ToString());

            //更密码
            if (wsc_4442(icdev, 3, bWRP) != 0)
            {
                ic_exit(icdev);
                throw new ApplicationException("改密码失败!");
            }
            #endregion

            #region 写卡标记
            // The marker is written last, so a failure when changing the code leaves the card
            // unmarked and it can be tried again.
            readMsg.Remove(0, readMsg.Length);
            readMsg.Append("ISSSOFT");

            byte[] setlabel = System.Text.ASCIIEncoding.Default.GetBytes(readMsg.ToString());

            //写卡标记
            if (swr_4442(icdev, 0x80, 7, setlabel) != 0)
            {
                ic_exit(icdev);
                throw new ApplicationException("写卡失败!");
            }
            #endregion

            return true;
        }

        /// <summary>
        /// 验证IC卡主控密码是否与后台设置的主控密码一致
        /// </summary>
        /// <returns></returns>
        public bool SetIcrwPass()
        {
            // The stored device password is decoded as text here and decrypted further below; it
            // is used as the card's expected current code.
            string sKey = ASCIIEncoding.Default.GetString(_DevRwPass);

            if (_PortNum < 0)
            {
                throw new ApplicationException("读写器参数不正确,请先设置读卡器的接口数据!");
            }

            int icdev = auto_init(_PortNum, _BaudRate);
            try
            {
                if (icdev < 0)
                {
                    throw new ApplicationException("初始化读卡器接口失败!");
                }

                // A null string becomes empty so that Decrypt and the length tests below work.
                sKey = sKey == null ? "" : sKey;
                sKey = fendeVel.Infrastructure.Gfunc.Decrypt(sKey);

                #region 读数据
                Int32 counter = 0;
                // This read comes from 0x20 (the number area), while the marker written below goes
                // to 0x80.
                StringBuilder readMsg = new StringBuilder();
                //读取卡内标记信息
                if (srd_4442(icdev, 0x20, 7, readMsg) != 0)
                {
                    throw new ApplicationException("读卡数据失败!不能写卡!");
                }
                #endregion

                #region 验证卡的验证密码
                string retMsg = readMsg.ToString();
                if (retMsg.Length > 7)
                {
                    retMsg = retMsg.Substring(0, 7);
                }

                //如果不是当前系统发放的卡，则进行转换处理
                byte[] tm = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
                // The card is accepted only in two cases. In the first, the 0xFF run is present
                // and the key is "" or "FFFFFF". In the second, the text equals the marker and the
                // key has exactly 6 characters. Every other mix throws.
                if (((retMsg.ToString().IndexOf(System.Text.ASCIIEncoding.Default.GetString(tm)) < 0) || (sKey != "" && sKey != "FFFFFF")) //空卡
                    && ((retMsg.ToString() != "ISSSOFT") || (sKey.Length != 6))      //格式化过的卡
                    )
                {
                    // A marked card combined with an empty key gets its own message asking for the
                    // key to be set.
                    if ((retMsg.ToString() == "ISSSOFT") && (sKey.Length == 0)) //格式化过且保密码为默认值【FFFFFF】的卡
                    {
                        throw new ApplicationException("未在后台数据库中设置IC卡标识，请设置后再继续！");
                    }
                    throw new ApplicationException("已发卡或是不合法卡，请换卡！");
                }

                //检查卡密码次数
                if (rsct_4442(icdev, out counter) < 0)
                {
                    throw new ApplicationException("读密码计数器失败!不能写卡!");
                }
                if (counter < 3 && mCurrentInfo != null)
                {
                    DialogResult res = mCurrentInfo("你的IC卡操作密码尝试次数只有" + counter.ToString() + "次,少于正常的3次。可能是在其它设备上被错误读写。多次尝试不正确的密码可能导致IC卡报废。是否继续？");
                    if (res == System.Windows.Forms.DialogResult.No)
                    {
                        ic_exit(icdev);
                        return false;
                    }
                }

                //如果是当前系统发放的卡，则验证读卡器密码
                if (sKey.Length == 0) //格式化过且保密码为默认值【FFFFFF】的卡
                {
                    // An empty key becomes "FFFFFF", which then goes through the same asc_hex path
                    // as a key that was set.
                    sKey = "FFFFFF";
                }

                StringBuilder passRw = new StringBuilder();
                passRw.Append(sKey);

                StringBuilder hexRwPass = new StringBuilder();
                // The key goes through the same asc_hex conversion used for the fixed code, with
                // length 3, before it is verified.
                asc_hex(passRw, hexRwPass, 3);

                byte[] rwPass = System.Text.ASCIIEncoding.Default.GetBytes(hexRwPass.ToString());

                if (csc_4442(icdev, (3), rwPass) != 0)
                {
                    throw new ApplicationException("密码校验失败! 请确认后台数据库中的IC卡标识设置正确");
                }
                #endregion

                #region 修改卡密码
                passRw.Remove(0, passRw.Length);
                passRw.Append("362438");

                hexRwPass.Remove(0, hexRwPass.Length);
                asc_hex(passRw, hexRwPass, 3);

                byte[] bWRP = System.Text.ASCIIEncoding.Default.GetBytes(hexRwPass.ToString());

                //更密码
                if (wsc_4442(icdev, 3, bWRP) != 0)
                {
                    throw new ApplicationException("改密码失败!");
                }
                #endregion

                #region 写卡标记
                readMsg.Remove(0, readMsg.Length);
                readMsg.Append("ISSSOFT");

                byte[] setlabel = System.Text.ASCIIEncoding.Default.GetBytes(readMsg.ToString());

                //写卡标记
                if (swr_4442(icdev, 0x80, 7, setlabel) != 0)
                {
                    throw new ApplicationException("写卡失败!");
                }
                #endregion

                // Code changed and marker written; finally releases the handle.
                return true;
            }
            catch (Exception ex)
            {
                dv_beep(icdev, 20);
                ic_exit(icdev);
                throw ex;
            }
            finally
            {
                ic_exit(icdev);
            }
        }

        #endregion

        /// <summary>
        /// 写入卡次数
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="cardNum"></param>
        /// <returns></returns>
        public bool SetCardNumber(string cardId, Int32 cardNum)
        {
            // Returns false instead of throwing for most failures; only a missing port
            // configuration and errors raised by of_check_icrw_pass reach the caller.
            string sKeyText = cardId;

            if (_PortNum < 0)
            {
                throw new ApplicationException("读写器参数不正确,请先设置读卡器的接口数据!");
            }

            // Opened before try, so finally releases the handle and beeps even when init failed.
            int icdev = auto_init(_PortNum, _BaudRate);
            try
            {
                if (icdev < 0)
                {
                    throw new ApplicationException("初始化读卡器接口失败!");
                }

                // A declined prompt returns false without writing.
                if (!of_check_icrw_pass(icdev))
                {
                    ic_exit(icdev);
                    return false;
                }

                #region 读卡内卡号，用于验证操作卡与卡内信息是否一致
                StringBuilder readMsg = new StringBuilder(33);
                //读取卡号信息
                if (srd_4442(icdev, 0x20, 32, readMsg) != 0)
                {
                    throw new ApplicationException("读卡号失败!不能写卡!");
                }

                //将读出的卡中数据以得到数据,再转成卡号数据
                string sKey = readMsg.ToString();

                {
                    int pos = sKey.IndexOf('\x0');
                    if (pos > 0)
                    {
                        sKey = sKey.Substring(0, pos);
                    }
                    sKey = sKey.TrimEnd(new char[] { (char)(0) });
                    if (sKey.Length > 32)
                    {
                        sKey = sKey.Substring(0, 32);
                    }
                    sKey = fendeVel.Infrastructure.Gfunc.Decrypt(sKey).Trim();

                }

                //由于充值采用的加密方式中倒数第二位与卡号对应,卡号的第32位为多余,因此末尾去除1位.
                if (sKey.Length > 0)
                {
                    sKey = sKey.Remove(sKey.Length - 1).Trim();
                }

                //将操作的卡与读取的卡信息进行比较，如果不一致，则抛出异常。
                if (sKey != sKeyText)
                {
                    dv_beep(icdev, 20);
                    ic_exit(icdev);
                    throw new ApplicationException("读出的卡号和当前充值的卡号不一致,不能写卡!|" + sKey);
                }
                #endregion

                #region 写次数
                string sCashAmt;
                sCashAmt = cardNum.ToString();
                sCashAmt = sCashAmt.PadRight(31) + "/";
                sCashAmt = fendeVel.Infrastructure.Gfunc.Encrypt(sCashAmt);

                // The bytes are written as 32 bytes at 0x87, just after the 7-byte marker at 0x80
                // (0x80 + 7 = 0x87), covering 0x87 to 0xA6.
                byte[] bsetMem = ASCIIEncoding.Default.GetBytes(sCashAmt);

                //写卡内次数
                if (swr_4442(icdev, 0x87, 32, bsetMem) != 0)
                {
                    return false;
                }
                #endregion
            }
            catch (Exception)
            {
                // Every exception becomes false, including the card-number mismatch thrown above,
                // so its message is lost.
                return false;
            }
            finally
            {
                // Beeps on every outcome, success included, and then releases the handle.
                dv_beep(icdev, 20);
                ic_exit(icdev);
            }
            return true;
        }

        /// <summary>
        /// Returns the card type label, not any state of the reader.
        /// </summary>
        public override string ToString()
        {
            return "SLE4442";
        }
    }
}
