/*
 * Drives an M1 card reader through the native dcrf32.dll to read and write a card's number in
 * block 8, its stored amount in block 9 and its password in block 10. Init checks the port and
 * baud rate, builds the six-byte reader key and opens the device once to test it. Each card read
 * or write here calls PrepareRwCard first, which opens the device into _hDev, polls for a card and
 * authenticates sector 2. The caller then releases the handle in its finally block, so _hDev holds
 * a live handle only during one call. The amount is stored as a scaled integer passed through the
 * reversible Encrypt/Decrypt character shift.
 */
using System;
using System.Linq;
using System.Text;
using JalviNo.eShop.PosModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace fendeVel.EVipManager.Device
{
    public class D3_M1 : IReadWriter
    {
        /// <summary>
        /// Device handle returned by dc_init; -1 when nothing is open, which the finally blocks
        /// check before resetting and exiting the device.
        /// </summary>
        private int _hDev = -1;
        /// <summary>
        /// Port number given to dc_init: 1 to 4 for a serial port, 100 for USB, and -1 until Init
        /// accepts a port; at -1 PrepareRwCard refuses to run.
        /// </summary>
        private short _PortNum = -1;
        private int _BaudRate = 9600;
        /// <summary>
        /// MakCard uses these bytes both to open a fresh card and as key B written back into sector
        /// 2.
        /// </summary>
        private readonly byte[] _KeyPassNull = new byte[] { 255, 255, 255, 255, 255, 255 };
        /// <summary>
        /// While true, PrepareRwCard authenticates with the hex text of twelve f characters instead
        /// of _DevRwPass. Init sets it false once a reader password is given, and nothing in this
        /// class sets it back to true.
        /// </summary>
        public bool _isNullPass = true;
        private SetUserInfo mCurrentInfo;
        /// <summary>
        /// Six-byte key built by Init from the configured reader password; null until Init reaches
        /// that step.
        /// </summary>
        private byte[] _DevRwPass = null;

        #region M1卡读写器API函数（dcrf32.dll）声明
        /// <summary>
        /// The status calls below count 0 as success, while dc_init returns a device handle that is
        /// negative on failure.
        /// </summary>
        [DllImport("dcrf32.dll")]
        public static extern int dc_init(short port, int baud);

        [DllImport("dcrf32.dll")]
        public static extern short dc_exit(int icdev);

        [DllImport("dcrf32.dll")]
        public static extern short dc_card_double(int icdev, byte model, [Out] StringBuilder snr);

        [DllImport("dcrf32.dll")]
        public static extern short dc_load_key(int icdev, int mode, int secnr, byte[] nkey);

        [DllImport("dcrf32.dll")]
        public static extern int dc_authentication(int icdev, int _Mode, int _SecNr);

        [DllImport("dcrf32.dll")]
        public static extern int dc_read(int icdev, int adr, [Out] StringBuilder sdata);

        [DllImport("dcrf32.dll")]
        public static extern int dc_write(int icdev, int adr, [In] StringBuilder sdata);

        [DllImport("dcrf32.dll")]
        public static extern int dc_load_key_hex(int icdev, int mode, int secnr, StringBuilder nkey);

        [DllImport("dcrf32.dll")]
        public static extern int dc_authentication_pass_hex(int icdev, int _Mode, int _SecNr, StringBuilder nkey);


        [DllImport("dcrf32.dll")]
        public static extern int dc_changeb3(int icdev, int secnr, [In] byte[] keyA, int b0, int b1, int b2, int b3, int bk, [In] byte[] keyb);
        
        [DllImport("dcrf32.dll")]
        public static extern short dc_beep(int icdev, uint _Msec);
 
        [DllImport("dcrf32.dll")]
        public static extern short dc_reset(int icdev, uint sec);
        #endregion

        #region 配置初始信息
        public void SetUserInfos(SetUserInfo CurrentInfo)
        {
            mCurrentInfo = CurrentInfo;
        }


        #endregion
       /// <summary>
        /// 加密
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static string Encrypt(string source)
        {
            // An empty input returns empty; a null input throws at Length.
            if (source.Length == 0)
            {
                return "";
            }
            char[] c = source.ToCharArray();
            int I;
            // Reverses the array in place: only indices in the first half swap with their mirror,
            // so with an odd length the middle character stays where it is.
            for (I = 0; I < c.Length; I++)
            {
                if (I <= c.Length / 2 - 1)
                {
                    char ch = c[I];
                    c[I] = c[c.Length - 1 - I];
                    c[c.Length - 1 - I] = ch;
                }
            }
            StringBuilder sb = new StringBuilder();
            for (int n = 0; n < c.Length; n++)
            {

                // Shifts each character by (length - n - 3) * 2, so earlier characters move
                // further up and the last two move down by 2 and 4. For "12", the reversed "21"
                // becomes "0-" (50-2=48, 49-4=45). A code pushed outside the char range makes
                // Convert.ToChar throw.
                char BBBB = Convert.ToChar(Convert.ToInt32(c[n]) + (c.Length - (n + 1) - 2) * 2);
                sb.Append(BBBB);
            }

            return sb.ToString();
        }
        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static string Decrypt(string source)
        {
            if (source.Length == 0)
            {
                return "";
            }

            char[] c = source.ToCharArray();
            int length = c.Length;

            StringBuilder sb = new StringBuilder();

            for (int n = 0; n < length; n++)
            {

                // Removes Encrypt's shift with the same offset, which depends only on position and
                // length, so the string must have the length Encrypt produced. "0-" becomes "21"
                // here.
                char BBBB = Convert.ToChar(Convert.ToInt32(c[n]) - (length - (n + 1) - 2) * 2);
                sb.Append(BBBB);
            }
            c = sb.ToString().ToCharArray();

            // The reversal runs after the unshift, the mirror of Encrypt's order, so "21" returns
            // to "12".
            for (int I = 0; I < c.Length; I++)
            {
                if (I <= c.Length / 2 - 1)
                {
                    char ch = c[I];
                    c[I] = c[c.Length - 1 - I];
                    c[c.Length - 1 - I] = ch;
                }
            }
            string csorce = new string(c);
            return csorce;
        }
        #region IReadWrite 成员


        public void Init(string port, int baudrate, string devRwPass)
        {
                int result = -1;
            try
            {
                // An empty port or "NONE" means no reader is configured. The method returns with
                // _PortNum unchanged.
                if ((string.IsNullOrEmpty(port)) || port.Equals("NONE", StringComparison.InvariantCultureIgnoreCase))
                {
                    MessageBox.Show("请先设置读卡器的接口数据!");
                    return;
                }

                if (port != "USB")
                {
                    // The port number is read from the fourth character onward, e.g. a value like
                    // "COM3" gives 3. The "USB" comparison above is case-sensitive. A value
                    // shorter than three characters makes Substring throw, and the catch turns
                    // that into an ApplicationException.
                    if (!short.TryParse(port.Substring(3), out _PortNum))
                    {
                        _PortNum = -1;
                        return;
                    }

                    // Numbers outside 1 to 4 are rejected without a message, leaving _PortNum at
                    // -1.
                    if (_PortNum < 1 || _PortNum > 4)
                    {
                        _PortNum = -1;
                        return;
                    }
                }
                else
                {
                    _PortNum = 100;
                }
                _BaudRate = baudrate;

                // Starts from six 0xFF bytes, so a password shorter than six characters keeps 0xFF
                // in the remaining places. Each character is cast to a byte, keeping its low eight
                // bits, and characters after the sixth are ignored. For example, "abc" gives
                // 'a','b','c' followed by three 0xFF.
                _DevRwPass = new byte[] { 0xff, 0xff, 0xff, 0xff, 0xff, 0xff };

                if (!string.IsNullOrEmpty(devRwPass))
                {
                    char[] chs = devRwPass.ToCharArray();
                    for (int i = 0; i < chs.Length && i < 6; i++)
                    {
                        _DevRwPass[i] = (byte)chs[i];
                    }
                    _isNullPass = false;
                }

                // The device is opened only as a connectivity test and is closed at once;
                // PrepareRwCard opens it again for each operation. A negative result shows a
                // message and returns with _PortNum still set.
                result = dc_init(_PortNum, _BaudRate);
                if (result < 0)
                {
                    MessageBox.Show("初始化读卡器接口失败!");
                    return;
                }

                dc_exit(result);
            }
            catch (Exception ex)
            {
                // Resetting the port makes every later card call fail in PrepareRwCard with the
                // not-initialised error.
                _PortNum = -1;
                throw new ApplicationException("读卡器参数初始失败" + "\r\n" + "\r\n" + ex.Message );
            }



        }

        private uint PrepareRwCard()
        {
            return PrepareRwCard(null);
        }

        /// <summary>
        /// Leaves _hDev open both when it succeeds and when it throws after dc_init, so every
        /// caller must reset and exit the device in finally. keyPass replaces _DevRwPass only when
        /// a reader password is in use; in null-password mode it is ignored.
        /// </summary>
        private uint PrepareRwCard(byte[] keyPass)
        {
            int result = -1;
            uint cardId = 0;

            if (_PortNum < 0)
            {
                throw new ApplicationException("读写器参数未初始!");
            }
            _hDev = dc_init(_PortNum, _BaudRate);
            if (_hDev < 0)
            {
                throw new ApplicationException("初始读写器失败!");
            }

            bool foundCard = false;
            StringBuilder snr = new StringBuilder();

            // Polls up to 100 times with no delay between attempts. The last result code goes into
            // the error message.
            for (int i = 0; i < 100; i++)
            {
                result = dc_card_double(_hDev, 0, snr);
                if (result == 0)
                {
                    foundCard = true;
                    break;
                }
            }
            if (!foundCard)
            {
                throw new ApplicationException(string.Format("寻卡失败，请将卡放置到刷卡区域{0}", result));
            }


            // Authenticating sector 2 covers blocks 8, 9 and 10, which the callers read and write,
            // since an M1 card groups four blocks per sector.
            if (_isNullPass)
            {
                if (dc_load_key_hex(_hDev, 0, 1, new StringBuilder("ffffffffffff")) != 0)
                {
                    throw new ApplicationException("载入密码失败");
                }

                //验证卡密码
                if (dc_authentication_pass_hex(_hDev, 0, 2, new StringBuilder("ffffffffffff")) != 0)
                {
                    throw new ApplicationException("卡验证密码失败");
                }
            }
            else
            {
                // The key is first loaded into the reader for sector 2, and dc_authentication then
                // checks the card against that loaded key.
                if (dc_load_key(_hDev, 0, 2, keyPass ?? _DevRwPass) != 0)
                {
                    throw new ApplicationException("载入密码失败");
                }

                //验证卡密码
                if (dc_authentication(_hDev, 0, 2) != 0)
                {
                    throw new ApplicationException("卡验证密码失败");
                }
            }

            return cardId;
        }

        /// <summary>
        /// 在制卡时用来修改读写密码用(通过设备参数默认密码进入,密码为 FFFFFFFFFFFF)
        /// 通过默认的密码，将卡的读写密码全修改成_DevRwPass
        /// </summary>
        /// <param name="cardId"></param>
        public void MakCard(string cardId)
        {
            try
            {
               
                int result = -1;

                // Both branches of PrepareRwCard end up authenticating with six 0xFF bytes here,
                // so the card must still carry that key before this call.
                PrepareRwCard(_KeyPassNull);

                // Rewrites sector 2's key settings. Key A becomes _DevRwPass and key B becomes
                // _KeyPassNull, and the values 0,0,0,1 and 0 are passed through as given.
                result = dc_changeb3(_hDev, 2,
                                    _DevRwPass,
                                    0, 0, 0, 1,0,
                                    _KeyPassNull);
              

                if (result != 0)
                {
                    throw new ApplicationException("制卡更改读写密码失败!");
                }
                dc_beep(_hDev, 10);
                 
            }
            catch (Exception ex)
            {
               // The longer beep value (50) marks failure, against 10 on success, before the
               // exception is rethrown.
               dc_beep(_hDev, 50);
                throw ex;
            }
            finally
            {
                // Releases the device and marks the handle closed, so the next operation opens a
                // fresh one.
                dc_reset(_hDev, 10);
                dc_exit(_hDev);
                _hDev = -1;
            }
        }
        public string GetCardId()
        { 
            try
            {
                int result = -1;
                PrepareRwCard();

                //          读卡号
                StringBuilder sdata = new StringBuilder(64);

                // 读取绝对块地址8的数据，卡号
                result = dc_read(_hDev, 8, sdata);

                if (result != 0)
                {
                    throw new ApplicationException("读卡号失败!");
                }
                dc_beep(_hDev, 10);

                // The block text is returned as dc_read filled the buffer, without trimming;
                // SetCardAmt trims its own read before comparing.
                string retCardId = sdata.ToString();
                return retCardId;
            }
            catch (Exception ex)
            {
                // _hDev is negative when dc_init failed, so there is no device to beep or close.
                if (_hDev >= 0)
                {
                    dc_beep(_hDev, 50);
                }

                throw ex;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    dc_reset(_hDev, 10);
                    dc_exit(_hDev);
                }
                _hDev = -1;
            }
        }


 public void SetCardId(string cardId)
        {
            int result = -1;
            try
            {
                PrepareRwCard();
                // The card number is written into block 8 exactly as given, with no length or
                // format check.
                result = dc_write(_hDev, 8, new System.Text.StringBuilder(cardId));
                if (result != 0)
                {
                    throw new ApplicationException("写卡号失败!");
                }
                if (result != 0)
                {
                    throw new ApplicationException("验证写卡数据失败!");
                }

                dc_beep(_hDev, 10);
            }
            catch (Exception ex)
            {
                if (_hDev >= 0)
                {
                    dc_beep(_hDev, 50);
                }
                throw ex;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    dc_reset(_hDev, 10);
                    dc_exit(_hDev);
                }
                _hDev = -1;
            }
        }

        public string GetCardPass()
        {
            try
            {
                int result = -1;
                PrepareRwCard();

                StringBuilder sbuf = new StringBuilder(64);
                // 读取绝对块地址10的数据，卡密码
                result = dc_read(_hDev, 10, sbuf);
                // Block 10 is returned as read, without the Decrypt step that the amount block
                // gets.
                string Pass = sbuf.ToString();

                if (result != 0)
                {
                    throw new ApplicationException("读卡密码失败!");
                }
                dc_beep(_hDev, 10);

                return Pass;
            }
            catch (Exception ex)
            {
                if (_hDev >= 0)
                {
                    dc_beep(_hDev, 50);
                }

                throw ex;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    dc_reset(_hDev, 10);
                    dc_exit(_hDev);
                }
                _hDev = -1;
            }
        }

        public void SetCardPass(string cardId, string password)
        {
        }


        public decimal GetCardAmt()
        {
            try
            {
                int result = -1;
                PrepareRwCard();

                StringBuilder sbuf = new StringBuilder(64);
                // 读取绝对块地址9的数据，金额
                result = dc_read(_hDev, 9, sbuf);
                string sdata = sbuf.ToString();

                if (result != 0)
                {
                    throw new ApplicationException("读卡金额失败!");
                }
                dc_beep(_hDev, 10);

                // The block holds the Encrypt output of the amount times 10000. If the decrypted
                // text does not parse as an int, iamount stays 0, so unreadable data yields 0
                // rather than an error. For example, "125000" gives 12.5.
                string amount = Decrypt(sdata);
                int iamount = 0;
                int.TryParse(amount,out iamount);
                decimal damount = (decimal)iamount/10000;
                return damount;
            }
            catch (Exception ex)
            {
                if (_hDev >= 0)
                {
                    dc_beep(_hDev, 50);
                }

                throw ex;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    dc_reset(_hDev, 10);
                    dc_exit(_hDev);
                }
                _hDev = -1;
            }
        }
        public void SetCardAmt(string cardId, decimal amount)
        {
            int result = -1;
            try
            {
                string amountData = null;
                PrepareRwCard();

                StringBuilder sbuf = new StringBuilder(64);
                // 读取绝对块地址8的数据，卡号
                result = dc_read(_hDev, 8, sbuf);
                // The stored number is trimmed and compared case-insensitively with the trimmed
                // cardId, so an amount is written only onto the card the caller names. A null
                // cardId throws at Trim.
                string cars = sbuf.ToString().Trim();

                if (result != 0)
                {
                    throw new ApplicationException("读卡号失败!");
                }
    
                if (!cars.Equals(cardId.Trim(), StringComparison.InvariantCultureIgnoreCase))
                {
                    throw new ApplicationException("要写的卡号与卡的卡号不一致，不能修改余额!");
                }

                // Scales to four decimal places and truncates toward zero: 12.34567 becomes
                // 123456. A scaled value beyond int range makes the cast throw OverflowException
                // before anything is written.
                amountData = Encrypt(((int)(amount * 10000)).ToString());

                // 写入绝对块地址9的数据，金额
                result = dc_write(_hDev, 9, new StringBuilder(amountData));

                if (result != 0)
                {
                    throw new ApplicationException("写卡金额失败!");
                }

                if (result != 0)
                {
                    throw new ApplicationException("验证写卡数据失败!");
                }

                dc_beep(_hDev, 10);
            }
            catch (Exception ex)
            {
                if (_hDev >= 0)
                {
                    dc_beep(_hDev, 50);
                }
                throw ex;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    dc_reset(_hDev, 10);
                    dc_exit(_hDev);
                }
                _hDev = -1;
            }
        }



        public bool SetCardNumber(string cardId, int cardNum)
        {
            try
            {
                return true;
            }
            catch (Exception ex)
            {
                    throw ex;
            }
        }

        public bool SetIcrwPass()
        {
            return true;
        }

        #endregion                     

        #region IReadWriter 成员


        public void BlankOut(string cardId)
        {
        }
        #endregion
    }
}
