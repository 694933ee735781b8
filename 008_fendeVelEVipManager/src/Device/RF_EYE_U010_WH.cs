/*
 * Drives a card reader through native functions in mwrf32_U010.dll to keep a card id, a password
 * and an encrypted balance in blocks 8, 10 and 9 of a card. Init only checks and stores the port,
 * baud rate and a six-byte key; it opens the reader once to test it and closes it again. Each
 * public operation then opens its own handle into _hDev through PrepareRwCard, which loads a key,
 * waits for a card and authenticates sector 2. The operation then does its reads or writes, beeps
 * briefly on success or longer on failure, and resets and closes any open handle in finally.
 * MakCard swaps the card's keys from the all-0xFF buffer to the configured key and BlankOut swaps
 * them back, so the key a card answers to depends on which of the two ran last.
 */
using System;

namespace fendeVel.EVipManager.Device
{

    /// <summary>
    /// Works with one reader at a time; the handle lives in _hDev from PrepareRwCard until the
    /// calling operation's finally block, so calls on one instance are meant to run one after
    /// another.
    /// </summary>
    public class RF_EYE_U010_WH : IReadWriter
    {
        /// <summary>
        /// Opens the reader on a zero-based port index; the class treats a negative result as
        /// failure and otherwise passes the value as icdev to the other calls until rf_exit.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("mwrf32_U010.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern int rf_init(short port, int baud);

        [System.Runtime.InteropServices.DllImport("mwrf32_U010.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern short rf_exit(int icdev);

        [System.Runtime.InteropServices.DllImport("mwrf32_U010.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern short rf_beep(int icdev, int msec);

        [System.Runtime.InteropServices.DllImport("mwrf32_U010.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern short rf_get_status(int icdev, byte[] state);

        /// <summary>
        /// Called with mode _LoadMode and sector 2 to hand the reader the key that
        /// rf_authentication then checks against the card.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("mwrf32_U010.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern short rf_load_key(int icdev, int mode, int secnr, byte[] keybuff);

        [System.Runtime.InteropServices.DllImport("mwrf32_U010.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern short rf_load_key_hex(int icdev, int mode, int secnr, byte[] keybuff);

        [System.Runtime.InteropServices.DllImport("mwrf32_U010.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern short a_hex(byte[] asc, byte[] hex, int len);

        [System.Runtime.InteropServices.DllImport("mwrf32_U010.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern short hex_a(byte[] hex, byte[] asc, int len);

        [System.Runtime.InteropServices.DllImport("mwrf32_U010.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern short rf_reset(int icdev, int msec);

        [System.Runtime.InteropServices.DllImport("mwrf32_U010.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern short rf_request(int icdev, int mode, out ushort tagtype);

        [System.Runtime.InteropServices.DllImport("mwrf32_U010.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern short rf_anticoll(int icdev, int bcnt, out uint snr);

        [System.Runtime.InteropServices.DllImport("mwrf32_U010.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern short rf_select(int icdev, uint snr, out byte size);

        /// <summary>
        /// Polled by PrepareRwCard until it returns 0, which the code takes as a card found; the
        /// buffer passed for snr is five bytes long.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("mwrf32_U010.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern short rf_card(int icdev, int mode, byte[] snr);

        [System.Runtime.InteropServices.DllImport("mwrf32_U010.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern short rf_authentication(int icdev, int mode, int secnr);

        [System.Runtime.InteropServices.DllImport("mwrf32_U010.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern short rf_authentication_2(int icdev, int mode, int keynr, int blocknr);

        /// <summary>
        /// Fills the caller's 16-byte buffer from one block; every caller here treats any non-zero
        /// return as a failed read.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("mwrf32_U010.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern short rf_read(int icdev, int blocknr, byte[] databuff);

        [System.Runtime.InteropServices.DllImport("mwrf32_U010.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern short rf_read_hex(int icdev, int blocknr, byte[] databuff);

        [System.Runtime.InteropServices.DllImport("mwrf32_U010.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern short rf_write_hex(int icdev, int blocknr, byte[] databuff);

        /// <summary>
        /// Writes a 16-byte buffer to one block; callers pad short data with zeros and cut long
        /// data at 16 bytes before calling.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("mwrf32_U010.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern short rf_write(int icdev, int blocknr, byte[] databuff);

        [System.Runtime.InteropServices.DllImport("mwrf32_U010.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern short rf_halt(int icdev);

        /// <summary>
        /// Called with sector 2 to set the card's two keys: MakCard passes the configured key as
        /// keya, BlankOut passes the all-0xFF buffer for both, and the access values between them
        /// are the same in both calls.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("mwrf32_U010.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern short rf_changeb3(int icdev, int sector, byte[] keya, int B0, int B1, int B2, int B3, int Bk, byte[] keyb);

        [System.Runtime.InteropServices.DllImport("mwrf32_U010.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern short rf_pro_rst(int icdev, byte[] _Data);

        [System.Runtime.InteropServices.DllImport("mwrf32_U010.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern short rf_pro_trn(int icdev, byte[] problock, byte[] recv);

        [System.Runtime.InteropServices.DllImport("mwrf32_U010.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern short rf_ctl_mode(int icdev, byte mode);//控制自动寻卡模式:为0时关闭，为1时开启，;默认状态为开启状态

        [System.Runtime.InteropServices.DllImport("mwrf32_U010.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern short rf_CtlBackLight(int icdev, byte cOpenFlag);//设置LCD背光控制，;参数cOpenFlag为0时关闭背光，为1时开启背光

        [System.Runtime.InteropServices.DllImport("mwrf32_U010.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern short rf_LcdClrScrn(int icdev, byte cLine);//LCD前N行清空函数，;参数cLine为需要清空的行数(范围为0~4)。

        [System.Runtime.InteropServices.DllImport("mwrf32_U010.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern short rf_DispMainMenu(int icdev);//设置LCD背光控制为默认的菜单显示格式;无参数

        [System.Runtime.InteropServices.DllImport("mwrf32_U010.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern short rf_DispLcd(int icdev, byte line, byte type);//设置扩展LCD显示格式函数;参数line为显示行号，取值为0～3;参数type为显示类型，取值为0～1，type为0时仅取值为0～3，为1时取值为0～15

        [System.Runtime.InteropServices.DllImport("mwrf32_U010.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern short rf_DispInfo(int icdev, byte line, byte offset, byte[] data);//设置扩展LCD显示数据函数;参数line为显示行号，取值为0～3;offset为显示偏移量，取值为0~15;data为需要显示的数据，长度不限

        [System.Runtime.InteropServices.DllImport("mwrf32_U010.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern short rf_disp8(int icdev, int disp_len, byte[] disp_str);//LCD显示器第二行显示信息，字符格式


        /// <summary>
        /// Handle returned by rf_init for the operation in progress; -1 means no reader is open,
        /// and every operation sets it back to -1 in finally.
        /// </summary>
        private int _hDev = -1;
        /// <summary>
        /// One-based port number set by Init (1 to 4, or 1 for USB); -1 means Init rejected the
        /// port or has not run, which makes PrepareRwCard throw.
        /// </summary>
        private short _PortNum = -1;
        private int _BaudRate = 9600;
        /// <summary>
        /// Mode value passed to rf_load_key; it stays 0 for the life of the object.
        /// </summary>
        private readonly byte _LoadMode = 0;
        /// <summary>
        /// Six-byte key built by Init from the password text and loaded for every operation except
        /// MakCard; it is also the keya that MakCard writes to the card.
        /// </summary>
        private byte[] _DevRwPass = null;//访问IC卡的密码！

        //默认的IC读写密码
        private readonly byte[] _KeyPassNull = new byte[] { 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff };

        /// <summary>
        /// 初始化读写器
        /// </summary>
        public void Init(string port, int baudrate, string devRwPass)
        {
            // Holds the rf_init result so finally can close the test handle; the early returns
            // leave it at 0.
            int nResult = 0;
            try
            {
                // An empty value or NONE in any letter case marks the reader as absent;
                // PrepareRwCard then refuses every operation.
                if (string.IsNullOrEmpty(port) || port.Equals("NONE", StringComparison.InvariantCultureIgnoreCase))
                {
                    _PortNum = -1;
                    return;
                }

                // The comparison is case-sensitive, so only USB exactly takes the else branch; any
                // other text is read as a COM-style name whose number starts at index 3, for
                // example COM3 gives 3, while usb gives an empty string that fails to parse.
                if (port != "USB")
                {
                    // A port text shorter than three characters makes Substring throw, which the
                    // catch turns into an ApplicationException with _PortNum reset to -1.
                    if (!short.TryParse(port.Substring(3), out _PortNum))
                    {
                        _PortNum = -1;
                        return;
                    }
                    // Only ports 1 to 4 are accepted; COM5 is rejected here and leaves the reader
                    // unconfigured without raising an error.
                    if (_PortNum < 1 || _PortNum > 4)
                    {
                        _PortNum = -1;
                        return;
                    }
                }
                else
                    _PortNum = 1;
                // The DLL takes a zero-based index, so COM1 and USB both map to 0 and COM4 maps to
                // 3.
                short nDev = Convert.ToInt16(_PortNum - 1);
                // Opens the reader once only to prove the port and baud rate work; the handle is
                // closed again in finally, and each operation reopens it in PrepareRwCard.
                nResult = rf_init(nDev, baudrate);
                if (nResult < 0)
                {
                    rf_exit(nResult);
                    return;
                }
                // The baud rate is kept only after a successful open.
                _BaudRate = baudrate;
                // Starts from six 0xFF bytes so a short or empty password leaves the remaining
                // positions at 0xFF.
                _DevRwPass = new byte[] { 0xff, 0xff, 0xff, 0xff, 0xff, 0xff };
                if (!string.IsNullOrEmpty(devRwPass))
                {
                    char[] chs = devRwPass.ToCharArray();
                    // Copies at most six characters, each cast to byte, which keeps only the low
                    // eight bits of the char; for example abc gives 0x61 0x62 0x63 followed by
                    // three 0xFF.
                    for (int i = 0; i < chs.Length && i < 6; i++)
                    {
                        _DevRwPass[i] = (byte)chs[i];
                    }
                }

            }
            catch (Exception ex)
            {
                // Any failure, including a parse or interop exception, leaves the reader
                // unconfigured before the error is raised with the original message appended.
                _PortNum = -1;
                throw new ApplicationException("读卡器参数初始失败.\r\n" + ex.Message);
            }
            finally
            {
                // Closes the test handle from rf_init whenever it is 0 or more.
                if (nResult >= 0)
                {
                    rf_exit(nResult);
                }
            }
        }

        /// <summary>
        /// Prepares the card with the configured key that Init built.
        /// </summary>
        private uint PrepareRwCard()
        {
            return PrepareRwCard(null);
        }
        /// <summary>
        /// Opens the reader into _hDev, loads keyPass or else _DevRwPass for sector 2, polls for a
        /// card and authenticates sector 2 so the caller can read and write its blocks. Each
        /// failure throws while leaving _hDev open, so callers close it in their own finally block,
        /// as every public operation here does.
        /// </summary>
        private uint PrepareRwCard(byte[] keyPass)
        {
            short nResult = -1;
            uint nCrad = 0;
            byte[] pTagtype = new byte[5];

            // Init has not configured a port, for example because it saw NONE or an out-of-range
            // number.
            if (_PortNum < 0)
            {
                throw new ApplicationException("读写器参数未初始!");
            }
            short nDev = Convert.ToInt16(_PortNum - 1);
            // The handle is stored in the field, not a local, because the caller needs it for
            // rf_read, rf_write and its own cleanup.
            _hDev = rf_init(nDev, _BaudRate);
            // A negative handle also tells the caller's catch and finally to skip the beep, reset
            // and exit.
            if (_hDev < 0)
            {
                throw new ApplicationException("初始读写器失败!");
            }

            // The override is used only by MakCard, which opens a card with the all-0xFF buffer
            // before giving it the configured key.
            if (keyPass != null)
                nResult = rf_load_key(_hDev, _LoadMode, 2, keyPass);
            else
                nResult = rf_load_key(_hDev, _LoadMode, 2, _DevRwPass);
            if (nResult != 0)
            {
                throw new ApplicationException("载入密码失败!");
            }
            bool bFind = false;
            // Tries rf_card up to 100 times in a row with no delay between tries, so how long a
            // card has to be presented depends only on how fast each call returns.
            for (int i = 0; i < 100; i++)
            {
                nResult = rf_card(_hDev, 0, pTagtype);
                if (nResult == 0)
                {
                    bFind = true;
                    break;
                }
            }

            // After 100 misses the message carries the last rf_card return code.
            if (!bFind)
            {
                throw new ApplicationException(string.Format("寻卡失败，请将卡放置到刷卡区域{0}", nResult));
            }
            byte[] passkey = new byte[6];
            for (int i = 0; i < 6; i++)
            {
                passkey[i] = 0xff;
            }
            //验证卡密码
            nResult = rf_authentication(_hDev, 0, 2);

            // A non-zero result from authentication stops the operation before any block is read
            // or written.
            if (nResult != 0)
            {
                throw new ApplicationException("验证卡密码失败!");
            }
            return nCrad;
        }

        //制卡初始化
        public void MakCard(string cardId)
        {
            // Turns a card that still answers to the all-0xFF buffer into one that answers to the
            // configured key: it authenticates with _KeyPassNull, then rewrites sector 2's keys
            // with _DevRwPass as keya and _KeyPassNull as keyb.
            try
            {
                int nResult = -1;
                PrepareRwCard(_KeyPassNull);

                //更改读写密码
                nResult = rf_changeb3(_hDev, 2, _DevRwPass, 0x00, 0x00, 0x00, 0x1, 0x00, _KeyPassNull);
                // After this succeeds, PrepareRwCard() with the configured key is what opens this
                // card, until BlankOut puts the all-0xFF keys back.
                if (nResult != 0)
                {
                    throw new ApplicationException("制卡更改读写密码失败!");
                }

                // A 10 ms beep marks success; the catch uses 50 ms so failures sound longer.
                rf_beep(_hDev, 10);
            }
            catch (Exception ex)
            {
                // _hDev is still -1 when PrepareRwCard failed at rf_init, so no beep is attempted
                // then.
                if (_hDev >= 0)
                {
                    rf_beep(_hDev, 50);
                }
                throw ex;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    // Reset and exit run on success and failure alike, so the next operation
                    // starts from its own rf_init.
                    rf_reset(_hDev, 10);
                    rf_exit(_hDev);
                }
                // Clearing the field keeps a later failure in PrepareRwCard from beeping on, or
                // closing, a handle that is already closed.
                _hDev = -1;
            }
        }
        //读取卡号
        public String GetCardId()
        {
            // Reads block 8, where SetCardId stores the id, and decodes it with Encoding.Default.
            try
            {
                int nResult = -1;
                PrepareRwCard();
                byte[] data = new byte[16];
                nResult = rf_read(_hDev, 8, data);
                if (nResult != 0)
                {
                    throw new ApplicationException("读卡号失败!");
                }
                else
                {
                    rf_beep(_hDev, 10);
                    string strZh = System.Text.Encoding.Default.GetString(data);
                    // Cuts at the first NUL only when it is not the first byte: A123 followed by
                    // twelve zeros gives A123, an all-zero block gives an empty string after
                    // TrimEnd, and a block starting with NUL but holding later text keeps that
                    // text behind the leading NUL.
                    int n = strZh.IndexOf('\0');
                    if (n > 0)
                    {
                        strZh = strZh.Substring(0, n);
                    }
                    return strZh.TrimEnd(new char[] { '\0' });
                }
            }
            catch (Exception ex)
            {
                if (_hDev >= 0)
                {
                    rf_beep(_hDev, 50);
                }
                throw ex;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    rf_reset(_hDev, 10);
                    rf_exit(_hDev);
                }
                _hDev = -1;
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
        //写卡号
        public void SetCardId(string cardId)
        {
            try
            {
                // Prepares the card before the id is converted, so a null cardId throws inside the
                // try and still gets the failure beep and cleanup.
                int nResult = -1;
                PrepareRwCard();
                byte[] data = new byte[16];
                // Trims the id and encodes it with Encoding.Default, so the byte count depends on
                // the code page rather than the character count.
                byte[] bsCardId = System.Text.Encoding.Default.GetBytes(cardId.Trim());

                // Bytes past 16 are dropped and a shorter id is left-aligned with zero padding,
                // which is what GetCardId's NUL cut relies on; for example A123 fills 4 bytes
                // followed by 12 zeros.
                if (bsCardId.Length > 16)
                {
                    Array.Copy(bsCardId, data, 16);
                }
                else
                {
                    Array.Copy(bsCardId, data, bsCardId.Length);
                }
                // Overwrites all 16 bytes of block 8, so any earlier, longer id is fully replaced.
                nResult = rf_write(_hDev, 8, data);
                if (nResult != 0)
                {
                    throw new ApplicationException("写卡号失败!");
                }
                else
                {
                    if (nResult != 0)
                    {
                        throw new ApplicationException("验证写卡数据失败!");
                    }
                }
                rf_beep(_hDev, 10);
            }
            catch (Exception ex)
            {
                if (_hDev >= 0)
                {
                    rf_beep(_hDev, 50);
                }
                throw ex;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    rf_reset(_hDev, 10);
                    rf_exit(_hDev);
                }
                _hDev = -1;
            }
        }

        //读取卡密码
        public String GetCardPass()
        {
            try
            {
                int nResult = -1;
                PrepareRwCard();
                byte[] data = new byte[16];
                // Reads block 10, where SetCardPass stores the password text.
                nResult = rf_read(_hDev, 10, data);
                if (nResult != 0)
                {
                    throw new ApplicationException("读卡密码失败!");
                }
                else
                {
                    rf_beep(_hDev, 10);
                    string strZh = System.Text.Encoding.Default.GetString(data);
                    // Unlike GetCardId this only strips trailing NULs and does not cut at the
                    // first one, so bytes after an inner NUL are kept.
                    return strZh.TrimEnd(new char[] { '\0' });
                }
            }
            catch (Exception ex)
            {
                if (_hDev >= 0)
                {
                    rf_beep(_hDev, 50);
                }
                throw ex;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    rf_reset(_hDev, 10);
                    rf_exit(_hDev);
                }
                _hDev = -1;
            }
        }
        //写卡密码
        public void SetCardPass(String cardId, string password)
        {
            try
            {
                int nResult = -1;
                byte[] data = new byte[16];
                // The card is prepared before block 10 is read, and the write below happens only
                // if that read succeeds.
                PrepareRwCard();
                //先读取，再写入密码
                nResult = rf_read(_hDev, 10, data);
                if (nResult != 0)
                {
                    throw new ApplicationException("读卡号失败!");
                }
                string strZh = System.Text.Encoding.Default.GetString(data);
                data = new byte[16];
                // Same 16-byte cut and zero padding as SetCardId; a null password throws here
                // after the card was prepared, so the failure beep sounds.
                byte[] bsCardPass = System.Text.Encoding.Default.GetBytes(password.Trim());
                if (bsCardPass.Length > 16)
                {
                    Array.Copy(bsCardPass, data, 16);
                }
                else
                {
                    Array.Copy(bsCardPass, data, bsCardPass.Length);
                }
                // Replaces the whole of block 10 with the padded password bytes.
                nResult = rf_write(_hDev, 10, data);
                if (nResult != 0)
                {
                    throw new ApplicationException("写卡密码失败!");
                }
                else
                {
                    if (nResult != 0)
                    {
                        throw new ApplicationException("验证写卡数据失败!");
                    }

                }
                rf_beep(_hDev, 10);
            }
            catch (Exception ex)
            {
                if (_hDev >= 0)
                {
                    rf_beep(_hDev, 50);
                }
                throw ex;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    rf_reset(_hDev, 10);
                    rf_exit(_hDev);
                }
                _hDev = -1;
            }
        }

        //读取卡余额
        public decimal GetCardAmt()
        {
            try
            {
                int nResult = -1;
                PrepareRwCard();
                byte[] data = new byte[16];
                // Block 9 holds the balance as Gfunc.Encrypt text of the amount in
                // ten-thousandths, in the form SetCardAmt writes it.
                nResult = rf_read(_hDev, 9, data);
                if (nResult != 0)
                {
                    throw new ApplicationException("读卡金额失败!");
                }
                else
                {
                    rf_beep(_hDev, 10);
                    string strAmt = System.Text.Encoding.Default.GetString(data);
                    int n = strAmt.IndexOf('\0');
                    if (n > 0)
                    {
                        strAmt = strAmt.Substring(0, n);
                    }
                    strAmt = strAmt.TrimEnd(new char[] { '\0' });
                    // Decrypt receives the text after the NUL cut and TrimEnd, and its result is
                    // trimmed before parsing.
                    strAmt = Infrastructure.Gfunc.Decrypt(strAmt).Trim();
                    int intAmt = 0;
                    // Text that is not a valid int leaves intAmt at 0, so an unparseable balance
                    // reads as 0 instead of throwing.
                    int.TryParse(strAmt, out intAmt);
                    // Divides in decimal to undo SetCardAmt's scaling: 123450 gives 12.345 and 5
                    // gives 0.0005.
                    decimal amt = (decimal)intAmt / 10000;
                    return amt;
                }
            }
            catch (Exception ex)
            {
                if (_hDev >= 0)
                {
                    rf_beep(_hDev, 50);
                }
                throw ex;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    rf_reset(_hDev, 10);
                    rf_exit(_hDev);
                }
                _hDev = -1;
            }
        }
        //写卡余额
        public void SetCardAmt(String cardId, decimal amount)
        {
            try
            {
                int nResult = -1;
                byte[] data = new byte[16];
                string carId = null;
                // Block 8 is read before anything is written, and the balance is written only if
                // it holds the expected card id, so the balance cannot land on a different card
                // lying on the reader.
                PrepareRwCard();
                //先验证一下账号再写入余额
                nResult = rf_read(_hDev, 8, data);
                if (nResult != 0)
                {
                    throw new ApplicationException("读卡号失败!");
                }
                carId = System.Text.Encoding.Default.GetString(data);
                int n = carId.IndexOf('\0');
                if (n > 0)
                {
                    carId = carId.Substring(0, n);
                }
                carId = carId.TrimEnd(new char[] { '\0' });
                // The compare ignores case, and only the argument is trimmed of spaces, while the
                // card's id is cut at its first NUL; for example a card holding a123 matches an
                // argument of ' A123 '.
                if (!carId.Equals(cardId.Trim(), StringComparison.InvariantCultureIgnoreCase))
                {
                    throw new ApplicationException("要写的卡号与卡的卡号不一致，不能修改余额!");
                }
                else
                {
                    // Scales to ten-thousandths and truncates toward zero: 12.345 gives 123450,
                    // and 1.23456 gives 12345, which reads back as 1.2345; amounts above about
                    // 214748.36 make the decimal-to-int cast throw OverflowException, which takes
                    // the failure path.
                    int intAmt = (int)(amount * 10000);
                    // carId is reused here to hold the encrypted balance text.
                    carId = Infrastructure.Gfunc.Encrypt(intAmt.ToString());
                    data = new byte[16];
                    byte[] amts = System.Text.Encoding.Default.GetBytes(carId);
                    // Encrypted text longer than 16 bytes is cut to 16, and shorter text is
                    // zero-padded so GetCardAmt's NUL cut finds its end.
                    if (amts.Length > 16)
                    {
                        Array.Copy(amts, data, 16);
                    }
                    else
                    {
                        Array.Copy(amts, data, amts.Length);
                    }
                    nResult = rf_write(_hDev, 9, data);
                    if (nResult != 0)
                    {
                        throw new ApplicationException("写卡金额失败!");
                    }
                    else
                    {
                        if (nResult != 0)
                        {
                            throw new ApplicationException("验证写卡数据失败!");
                        }

                    }
                }
                rf_beep(_hDev, 10);
            }
            catch (Exception ex)
            {
                if (_hDev >= 0)
                {
                    rf_beep(_hDev, 50);
                }
                throw ex;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    rf_reset(_hDev, 10);
                    rf_exit(_hDev);
                }
                _hDev = -1;
            }
        }

        /// <summary>
        /// 还原操作，清空卡片的所有数据
        /// </summary>
        public void BlankOut(string cardId)
        {
            try
            {
                int nResult = -1;
                byte[] data = new byte[16];
                string carId = null;
                PrepareRwCard();
                //先验证一下账号再清空数据
                nResult = rf_read(_hDev, 8, data);
                if (nResult != 0)
                {
                    throw new ApplicationException("读卡号失败!");
                }
                // The id check mirrors SetCardAmt, but here the card's id only loses trailing NULs
                // and is not cut at its first NUL.
                carId = System.Text.Encoding.Default.GetString(data);
                carId = carId.TrimEnd(new char[] { '\0' });
                if (!carId.Equals(cardId.Trim(), StringComparison.InvariantCultureIgnoreCase))
                {
                    throw new ApplicationException("要写的卡号与卡的卡号不一致，不能修改!");
                }
                else
                {
                    // Puts the all-0xFF buffer back as both keys of sector 2, which is the key
                    // MakCard loads when it prepares a card.
                    nResult = rf_changeb3(_hDev, 2, _KeyPassNull, 0x00, 0x00, 0x00, 0x1, 0x00, _KeyPassNull);
                    if (nResult != 0)
                    {
                        throw new ApplicationException("还原出厂读写密码失败!");
                    }
                    // A fresh all-zero block is written to blocks 8, 9 and 10 in that order, and
                    // the writes stop at the first failure.
                    data = new byte[16];
                    nResult = rf_write(_hDev, 8, data);
                    if (nResult == 0) nResult = rf_write(_hDev, 9, data);
                    if (nResult == 0) nResult = rf_write(_hDev, 10, data);
                    // A failure here comes after the keys were already reset and possibly after
                    // some blocks were zeroed, so the card may be left partly cleared.
                    if (nResult != 0)
                    {
                        throw new ApplicationException("清空卡数据失败!");
                    }
                }
                rf_beep(_hDev, 10);
            }
            catch (Exception ex)
            {
                if (_hDev >= 0)
                {
                    rf_beep(_hDev, 50);
                }
                throw ex;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    rf_reset(_hDev, 10);
                    rf_exit(_hDev);
                }
                _hDev = -1;
            }
        }
    }
}
