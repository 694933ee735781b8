/*
 * Reads and writes a contactless card through the native hcrf32.dll, keeping the card number in
 * block 8 and reading a password from block 10. Init only parses and stores the port, baud rate
 * and a six-byte reader key; nothing touches the device until a card operation runs. GetCardId,
 * SetCardId, GetCardPass and BlankOut each call PrepareRwCard, which opens the device into _hDev,
 * loads the key, waits for a card and authenticates sector 2. Each then does its block work and,
 * in a finally block, resets the reader, exits and sets _hDev back to INVALID_HANDLE_VALUE. The
 * handle lives only for one operation, and concurrent calls on one instance would share that
 * field.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace fendeVel.EVipManager.Device
{
    /// <summary>
    /// 制卡写卡器（6位密码+卡号）
    /// </summary>
    public class HC_RF_GH_CALVIVAN : IReadWriter
    {
        /// <summary>
        /// Passed as the mode to both rf_load_key and rf_authentication, so the key that is loaded
        /// and the key that is checked use the same mode.
        /// </summary>
        private readonly byte _LoadMode;  //装载密码方式=0--共用的装载密码方式 =4--另外一台区分的装载密码方式

        /// <summary>
        /// Every device call takes the handle returned by hc_init, and the class treats a status of
        /// 0 as success.
        /// </summary>
        [DllImport("hcrf32.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern System.IntPtr hc_init(System.Int16 port, System.Int32 baud);
        [DllImport("hcrf32.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern System.Int16 hc_exit(System.IntPtr icdev);
        [DllImport("hcrf32.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern System.Int16 rf_beep(System.IntPtr icdev, System.Int32 msec);
        [DllImport("hcrf32.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern System.Int16 rf_get_status(System.IntPtr icdev, Byte[] state);
        [DllImport("hcrf32.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern System.Int16 rf_load_key(System.IntPtr icdev, Byte mode, Byte secnr, Byte[] keybuff);
        [DllImport("hcrf32.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern System.Int16 rf_load_key_hex(System.IntPtr icdev, Byte mode, Byte secnr, Byte[] keybuff);
        [DllImport("hcrf32.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern System.Int16 a_hex(Byte[] asc, Byte[] hex, System.Int16 len);
        [DllImport("hcrf32.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern System.Int16 hex_a(Byte[] hex, Byte[] asc, System.Int16 len);
        [DllImport("hcrf32.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern System.Int16 rf_reset(System.IntPtr icdev, System.Int16 msec);
        [DllImport("hcrf32.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern System.Int16 rf_request(System.IntPtr icdev, Byte mode, out UInt16 tagtype);
        [DllImport("hcrf32.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern System.Int16 rf_anticoll(System.IntPtr icdev, Byte bcnt, out System.UInt32 snr);
        [DllImport("hcrf32.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern System.Int16 rf_select(System.IntPtr icdev, System.UInt32 snr, out byte size);
        [DllImport("hcrf32.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern System.Int16 rf_card(System.IntPtr icdev, Byte mode, Byte[] snr);
        [DllImport("hcrf32.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern System.Int16 rf_authentication(System.IntPtr icdev, Byte mode, Byte secnr);
        [DllImport("hcrf32.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern System.Int16 rf_authentication_2(System.IntPtr icdev, Byte mode, Byte keynr, Byte blocknr);
        [DllImport("hcrf32.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern System.Int16 rf_read(System.IntPtr icdev, Byte blocknr, Byte[] databuff);
        [DllImport("hcrf32.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern System.Int16 rf_read_hex(System.IntPtr icdev, Byte blocknr, Byte[] databuff);
        [DllImport("hcrf32.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern System.Int16 rf_write_hex(System.IntPtr icdev, System.Int32 blocknr, Byte[] databuff);
        [DllImport("hcrf32.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern System.Int16 rf_write(System.IntPtr icdev, Byte blocknr, Byte[] databuff);
        [DllImport("hcrf32.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern System.Int16 rf_halt(System.IntPtr icdev);
        [DllImport("hcrf32.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern System.Int16 rf_changeb3(System.IntPtr icdev, Byte sector, Byte[] keya, Byte B0, Byte B1, Byte B2, Byte B3, Byte Bk, Byte[] keyb);
        [DllImport("hcrf32.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern System.Int16 rf_pro_rst(System.IntPtr icdev, byte[] _Data);
        [DllImport("hcrf32.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern System.Int16 rf_pro_trn(System.IntPtr icdev, byte[] problock, byte[] recv);
        [DllImport("hcrf32.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern System.Int16 rf_ctl_mode(System.IntPtr icdev, Byte mode);
        [DllImport("hcrf32.dll")]
        public static extern System.Int16 rf_setbright(System.IntPtr icdev, System.Byte bright);
        [DllImport("hcrf32.dll")]
        public static extern System.Int16 rf_disp_mode(System.IntPtr icdev, System.Byte mode);
        [DllImport("hcrf32.dll")]
        public static extern System.Int16 rf_settime(System.IntPtr icdev, System.Byte[] time);
        [DllImport("hcrf32.dll", EntryPoint = "rf_ctl_mode", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern System.Int16 rf_settimehex(System.IntPtr icdev, string time);
        [DllImport("hcrf32.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern System.Int16 rf_CtlBackLight(System.IntPtr icdev, System.Byte cOpenFlag);
        [DllImport("hcrf32.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern System.Int16 rf_LcdClrScrn(System.IntPtr icdev, System.Byte cLine);
        [DllImport("hcrf32.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern System.Int16 rf_DispMainMenu(System.IntPtr icdev);
        [DllImport("hcrf32.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern System.Int16 rf_DispLcd(System.IntPtr icdev, System.Byte line, System.Byte type);
        [DllImport("hcrf32.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern System.Int16 rf_DispInfo(System.IntPtr icdev, System.Byte line, System.Byte offset, System.Byte[] data);
        [DllImport("hcrf32.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern System.Int16 rf_disp8(System.IntPtr icdev, System.Int16 disp_len, System.Byte[] disp_str);
        [DllImport("hcrf32.dll")]
        public static extern System.Int16 hc_initval(System.IntPtr icdev, System.Byte _Adr, System.UInt32 _Value);
        [DllImport("hcrf32.dll")]
        public static extern System.Int16 rf_readval(System.IntPtr icdev, System.Byte _Adr, out System.UInt32 _Value);
        [DllImport("hcrf32.dll")]
        public static extern System.Int16 rf_increment(System.IntPtr icdev, System.Byte _Adr, System.UInt32 _Value);
        [DllImport("hcrf32.dll")]
        public static extern System.Int16 rf_decrement(System.IntPtr icdev, System.Byte _Adr, System.UInt32 _Value);

        /// <summary>
        /// Holds the open device only for the length of one card operation; INVALID_HANDLE_VALUE
        /// means no device is open. Static fields are initialized before instance fields, so this
        /// initializer sees -1 even though the static field is declared below it.
        /// </summary>
        System.IntPtr _hDev = INVALID_HANDLE_VALUE;
        static readonly System.IntPtr INVALID_HANDLE_VALUE = new System.IntPtr(-1);
        /// <summary>
        /// -1 means the reader is not configured and makes PrepareRwCard throw; Init stores 0–3 for
        /// COM1–COM4 and 100 for USB.
        /// </summary>
        short _PortNum = -1;
        int _BaudRate = 9600;
        /// <summary>
        /// Six key bytes that PrepareRwCard loads into the reader when no other key is given, and
        /// that BlankOut writes as the second key of sector 2.
        /// </summary>
        byte[] _DevRwPass;
        /// <summary>
        /// Six 0xff bytes, written by BlankOut as the first key of sector 2.
        /// </summary>
        readonly byte[] _KeyPassNull = { 0xff, 0xff, 0xff, 0xff, 0xff, 0xff };

        /// <summary>
        /// An empty port or "NONE" leaves the reader unconfigured without error, and so does an
        /// unparsable or out-of-range COM port. In those cases the baud rate and key from any
        /// earlier call are kept.
        /// </summary>
        public void Init(string port, int baudrate, string devRwPass)
        {
            try
            {
                if (string.IsNullOrEmpty(port) || port.Equals("NONE", StringComparison.InvariantCultureIgnoreCase))
                {
                    _PortNum = -1;
                    return;
                }
                // "USB" in any letter case skips the COM parsing below and stores 100 as the port.
                if (!port.ToUpper().Equals("USB"))
                {
                    // Skips the first three characters, whatever they are, and parses the rest:
                    // "COM3" gives 3, while letters after the prefix make TryParse fail.
                    if (!short.TryParse(port.Substring(3), out _PortNum))
                    {
                        _PortNum = -1;
                        return;
                    }
                    if (_PortNum < 1 || _PortNum > 4)
                    {
                        _PortNum = -1;
                        return;
                    }
                    // Converts to the zero-based number handed to hc_init, so COM1 becomes 0 and
                    // COM4 becomes 3.
                    _PortNum--;
                }
                else
                {
                    _PortNum = 100;
                }
                _BaudRate = baudrate;
                // The key restarts as six 0xff bytes on each successful configuration, and up to
                // six password characters overwrite it from the left. For example, "1234" yields
                // 0x31 0x32 0x33 0x34 0xff 0xff. Each char is cast to byte, keeping only its low 8
                // bits, and characters past the sixth are ignored.
                _DevRwPass = new byte[] { 0xff, 0xff, 0xff, 0xff, 0xff, 0xff };
                if (!string.IsNullOrEmpty(devRwPass))
                {
                    var password = devRwPass.ToCharArray();
                    for (int i = 0; i < password.Length && i < 6; i++)
                    {
                        _DevRwPass[i] = (byte)password[i];
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure during parsing leaves the reader unconfigured before the error is
                // rethrown as an ApplicationException carrying the original message.
                _PortNum = -1;
                throw new ApplicationException("读卡器参数初始失败!\r\n\r\n" + ex.Message);
            }
        }

        /// <summary>
        /// Uses the key stored by Init.
        /// </summary>
        private uint PrepareRwCard()
        {
            return PrepareRwCard(null);
        }

        /// <summary>
        /// Opens the device, loads the key for sector 2, waits for a card and authenticates it,
        /// throwing an ApplicationException at the first failing step. On success _hDev holds the
        /// open handle and the return value is always 0. Closing the handle is left to the caller's
        /// finally block, which also runs when this method throws.
        /// </summary>
        private uint PrepareRwCard(byte[] keyPass)
        {
            short stat = -1;
            uint result = 0;
            byte[] nType = new byte[5];

            if (_PortNum < 0)
            {
                throw new ApplicationException("读写器参数未初始!");
            }
            _hDev = hc_init(_PortNum, _BaudRate);
            // A handle of 0 or below counts as failure and is replaced by INVALID_HANDLE_VALUE, so
            // _hDev never keeps a failed handle.
            if (_hDev.ToInt64() <= 0)
            {
                _hDev = INVALID_HANDLE_VALUE;
                throw new ApplicationException("读写器初始化失败!");
            }
            // A caller-supplied key replaces the stored one for this operation only; _DevRwPass
            // itself is not changed.
            if (keyPass != null)
            {
                stat = rf_load_key(_hDev, _LoadMode, 2, keyPass); //装载卡验证密钥
            }
            else
            {
                stat = rf_load_key(_hDev, _LoadMode, 2, _DevRwPass); //装载卡验证密钥
            }
            if (stat != 0)
            {
                throw new ApplicationException("载入密码失败!");
            }
            var isOk = false;
            // Polls up to 100 times with no delay between attempts; if no card answers, the status
            // of the last attempt goes into the error message.
            for (var i = 0; i < 100; i++)
            {
                stat = rf_card(_hDev, 0, nType); //寻卡
                if (stat == 0)
                {
                    isOk = true;
                    break;
                }
            }
            if (!isOk)
            {
                throw new ApplicationException(string.Format("寻卡失败，请将卡放置到刷卡区域{0}", stat));
            }
            // Authenticates sector 2 with the key loaded above, and the block reads and writes
            // that follow depend on this succeeding.
            stat = rf_authentication(_hDev, _LoadMode, 2); //密码校验
            if (stat != 0)
            {
                throw new ApplicationException("验证卡密码失败!");
            }
            return result;
        }

        public void MakCard(string cardId)
        {
        }

        /// <summary>
        /// Reads block 8 and returns the text before the first NUL, decoded with the system's
        /// default code page. A block holding "A123" and twelve zero bytes gives "A123", and
        /// sixteen zeros give an empty string. Success beeps for 10 ms; a failure beeps for 50 ms
        /// and rethrows.
        /// </summary>
        public string GetCardId()
        {
            string sCardId = null;
            int stat = -1;

            try
            {
                PrepareRwCard();
                //读卡号数据
                var block8 = new byte[16];
                stat = rf_read(_hDev, 8, block8);
                if (stat != 0)
                {
                    throw new ApplicationException("读卡号失败!");
                }
                rf_beep(_hDev, 10);
                sCardId = System.Text.Encoding.Default.GetString(block8);
                // When idx is 0 the block starts with NUL and no cut is made; TrimEnd then removes
                // trailing NULs, which leaves an empty string only if every byte was zero.
                int idx = sCardId.IndexOf('\0');
                if (idx > 0) { sCardId = sCardId.Substring(0, idx); }
                return sCardId.TrimEnd('\0');
            }
            catch (Exception ex)
            {
                rf_beep(_hDev, 50);
                throw ex;
            }
            finally
            {
                // Runs after success and failure alike, including when PrepareRwCard failed before
                // a device was opened, and returns the instance to its no-device state.
                rf_reset(_hDev, 10);
                hc_exit(_hDev);
                _hDev = INVALID_HANDLE_VALUE;
            }
        }

        public bool SetCardNumber(string cardId, int cardNum)
        {
            return true;
        }

        public bool SetIcrwPass()
        {
            return true;
        }

        public string GetCardIdByPassNULL()
        {
            return string.Empty;
        }

        /// <summary>
        /// Writes the trimmed card number to block 8 as default-code-page bytes, cut to 16 bytes or
        /// zero-padded to 16. For example, "A123" becomes four character bytes followed by twelve
        /// zeros. A null cardId throws inside the try, so it gets the failure beep like any other
        /// error.
        /// </summary>
        public void SetCardId(string cardId)
        {
            try
            {
                int stat = -1;
                PrepareRwCard();
                //读卡号数据
                var block8 = new byte[16];
                var cardbys = System.Text.Encoding.Default.GetBytes(cardId.Trim());
                if (cardbys.Length > 16)
                {
                    Array.Copy(cardbys, block8, 16);
                }
                else
                {
                    Array.Copy(cardbys, block8, cardbys.Length);
                }
                stat = rf_write(_hDev, 8, block8);
                if (stat != 0)
                {
                    throw new ApplicationException("写卡号失败!");
                }
                rf_beep(_hDev, 10);
            }
            catch (Exception ex)
            {
                rf_beep(_hDev, 50);
                throw ex;
            }
            finally
            {
                rf_reset(_hDev, 10);
                hc_exit(_hDev);
                _hDev = INVALID_HANDLE_VALUE;
            }
        }

        /// <summary>
        /// Reads block 10 and decodes all 16 bytes with the default code page, removing only
        /// trailing NULs. Unlike GetCardId, it does not cut at an embedded NUL.
        /// </summary>
        public string GetCardPass()
        {
            int stat = -1;

            try
            {
                PrepareRwCard();
                //读卡密码
                var block9 = new byte[16];
                stat = rf_read(_hDev, 10, block9);
                if (stat != 0)
                {
                    throw new ApplicationException("读卡密码失败!");
                }
                rf_beep(_hDev, 10);
                string cardpass = System.Text.Encoding.Default.GetString(block9);
                return cardpass.TrimEnd('\0');
            }
            catch (Exception ex)
            {
                rf_beep(_hDev, 50);
                throw ex;
            }
            finally
            {
                rf_reset(_hDev, 10);
                hc_exit(_hDev);
                _hDev = INVALID_HANDLE_VALUE;
            }
        }

        public void SetCardPass(string cardId, string password)
        {
        }

        public decimal GetCardAmt()
        {
            return 0;
        }

        public void SetCardAmt(string cardId, decimal amount)
        {
        }

        /// <summary>
        /// 格式化卡
        /// </summary>
        /// <param name="cardId">要格式化的卡号</param>
        public void BlankOut(string cardId)
        {
            // The card must already hold cardId in block 8; otherwise the method throws before
            // anything on the card is changed.
            try
            {
                int stat = -1;
                byte[] block8 = new byte[16];
                string curCard = null;
                //读取卡号
                PrepareRwCard();
                stat = rf_read(_hDev, 8, block8);
                if (stat != 0)
                {
                    throw new ApplicationException("读卡号失败!");
                }
                curCard = System.Text.Encoding.Default.GetString(block8);
                curCard = curCard.TrimEnd('\0');
                // Compares after removing trailing NULs from the card value and surrounding spaces
                // from the argument, ignoring case, so " a123 " matches a card holding "A123".
                if (!curCard.Equals(cardId.Trim(), StringComparison.InvariantCultureIgnoreCase))
                {
                    throw new ApplicationException("写的卡号与卡的卡号不一致，不能修改!");
                }
                //改写扇区2的密码为出厂密码
                stat = rf_changeb3(_hDev, 2, _KeyPassNull, 0, 0, 0, 1, 0, _DevRwPass);
                if (stat != 0)
                {
                    throw new ApplicationException("还原出厂读写密码失败!");
                }
                //重置存储区数据
                block8 = new byte[16];
                // Blocks 8, 9 and 10 are each overwritten with 16 zero bytes, clearing the card
                // number read by GetCardId and the value read by GetCardPass.
                stat = rf_write(_hDev, 8, block8);
                stat = rf_write(_hDev, 9, block8);
                stat = rf_write(_hDev, 10, block8);
                rf_beep(_hDev, 10);
            }
            catch (Exception ex)
            {
                rf_beep(_hDev, 50);
                throw ex;
            }
            finally
            {
                rf_reset(_hDev, 10);
                hc_exit(_hDev);
                _hDev = INVALID_HANDLE_VALUE;
            }
        }
    }
}
