/*
 * Drives a card reader through the mwrf32.dll rf_* functions to keep three 16-byte text blocks in
 * sector 2 of a card: the card number in block 8, the encrypted amount in block 9 and the password
 * in block 10. Init only checks the port and stores the settings. Every public operation then
 * opens the device, finds the card and authenticates sector 2 in PrepareRwCard, does its block
 * work, and releases the device in a finally through Close. Init must run first, otherwise
 * PrepareRwCard throws. The open handle is kept in _hDev and is shared by every step of one
 * operation.
 */
using System;
using System.Runtime.InteropServices;

namespace fendeVel.EVipManager.Device
{
    /// <summary>
    /// 明华RF35LT读写器（M1卡，默认读写器），mwrf32.dll 的 rf_* 接口，与 RF_EYE_U010_WH 同一接口族.
    /// 卡号存第2扇区块8，金额块9，密码块10.
    /// </summary>
    public class RW_X86_MW_RF35LT_M1 : IReadWriter
    {
        [DllImport("mwrf32.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int rf_init(short port, int baud);
        [DllImport("mwrf32.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern short rf_exit(int icdev);
        [DllImport("mwrf32.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern short rf_beep(int icdev, int msec);
        [DllImport("mwrf32.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern short rf_reset(int icdev, int msec);
        [DllImport("mwrf32.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern short rf_load_key(int icdev, int mode, int secnr, byte[] keybuff);
        [DllImport("mwrf32.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern short rf_card(int icdev, int mode, byte[] snr);
        [DllImport("mwrf32.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern short rf_authentication(int icdev, int mode, int secnr);
        [DllImport("mwrf32.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern short rf_read(int icdev, int blocknr, byte[] databuff);
        [DllImport("mwrf32.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern short rf_write(int icdev, int blocknr, byte[] databuff);
        [DllImport("mwrf32.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern short rf_changeb3(int icdev, int sector, byte[] keya, int B0, int B1, int B2, int B3, int Bk, byte[] keyb);

        /// <summary>
        /// The sector whose key is loaded and authenticated; blocks 8 to 10 are read and written
        /// under it.
        /// </summary>
        private const int Sector = 2;
        /// <summary>
        /// -1 means no device is open; PrepareRwCard sets it and Close resets it.
        /// </summary>
        private int _hDev = -1;
        /// <summary>
        /// Holds the 1-based port number; it stays -1 until Init succeeds, and PrepareRwCard
        /// refuses to run while it is negative.
        /// </summary>
        private short _PortNum = -1;
        private int _BaudRate = 9600;
        private readonly byte _LoadMode = 0;
        private byte[] _DevRwPass = null;//访问IC卡的密码
        //出厂的IC读写密码
        private readonly byte[] _KeyPassNull = new byte[] { 0xff, 0xff, 0xff, 0xff, 0xff, 0xff };

        /// <summary>
        /// 初始化读写器：接口 COM1-COM4 或 USB，设备密码取前6个字符
        /// </summary>
        public void Init(string port, int baudrate, string devRwPass)
        {
            // Cleared first, so a failed Init leaves the reader unusable instead of keeping the
            // earlier settings.
            _PortNum = -1;
            if (string.IsNullOrEmpty(port) || port.Equals("NONE", StringComparison.InvariantCultureIgnoreCase))
            {
                throw new ApplicationException("请先设置读卡器的接口数据!");
            }
            short portNum = 1;
            // Anything other than exactly "USB" must have a number from 1 to 4 after its first
            // three characters. For example, "COM3" gives 3 and later rf_init port 2, while "USB"
            // keeps portNum 1 and so uses port 0.
            if (port != "USB" && (port.Length <= 3 || !short.TryParse(port.Substring(3), out portNum) || portNum < 1 || portNum > 4))
            {
                throw new ApplicationException("读卡器接口不正确：" + port);
            }
            // Opens the port only to prove it works and closes it at once; real sessions are
            // opened per operation.
            int nResult = rf_init(Convert.ToInt16(portNum - 1), baudrate);
            if (nResult < 0)
            {
                throw new ApplicationException("初始化读卡器接口失败!");
            }
            rf_exit(nResult);
            _PortNum = portNum;
            _BaudRate = baudrate;
            // Starts from the factory key, then overwrites up to the first six bytes with the
            // password's characters, each cut to its low 8 bits. For example, a 3-character
            // password replaces bytes 0 to 2 and leaves bytes 3 to 5 at the factory value.
            _DevRwPass = new byte[] { 0xff, 0xff, 0xff, 0xff, 0xff, 0xff };
            if (!string.IsNullOrEmpty(devRwPass))
            {
                char[] chs = devRwPass.ToCharArray();
                for (int i = 0; i < chs.Length && i < 6; i++)
                {
                    _DevRwPass[i] = (byte)chs[i];
                }
            }
        }

        /// <summary>
        /// 打开读写器、寻卡并验证第2扇区：先用 keyPass，不符时用 otherPass（未制的卡仍是出厂密码）；失败时抛出异常
        /// </summary>
        private void PrepareRwCard(byte[] keyPass, byte[] otherPass)
        {
            if (_PortNum < 0)
            {
                throw new ApplicationException("读写器参数未初始!");
            }
            _hDev = rf_init(Convert.ToInt16(_PortNum - 1), _BaudRate);
            if (_hDev < 0)
            {
                throw new ApplicationException("初始读写器失败!");
            }
            // Each try reloads the key and searches for the card again before authenticating. A
            // load or search failure throws at once without trying the second key; only a failed
            // authentication moves on to the next key.
            foreach (byte[] key in new byte[][] { keyPass, otherPass })
            {
                if (rf_load_key(_hDev, _LoadMode, Sector, key) != 0)
                {
                    throw new ApplicationException("载入密码失败!");
                }
                short nResult = rf_card(_hDev, 0, new byte[5]);
                if (nResult != 0)
                {
                    throw new ApplicationException(string.Format("寻卡失败，请将卡放置到刷卡区域{0}", nResult));
                }
                if (rf_authentication(_hDev, _LoadMode, Sector) == 0)
                {
                    // Leaves the device open on success, so the caller's Close must release it.
                    return;
                }
            }
            throw new ApplicationException("验证卡密码失败!");
        }

        private void PrepareRwCard()
        {
            PrepareRwCard(_DevRwPass, _KeyPassNull);
        }

        private void Close(bool ok)
        {
            if (_hDev >= 0)
            {
                // A shorter beep signals success and a longer one failure.
                rf_beep(_hDev, ok ? 10 : 50);
                rf_reset(_hDev, 10);
                rf_exit(_hDev);
            }
            _hDev = -1;
        }

        private byte[] ReadBlock(int block, string errMsg)
        {
            byte[] data = new byte[16];
            if (rf_read(_hDev, block, data) != 0)
            {
                throw new ApplicationException(errMsg);
            }
            return data;
        }

        private void WriteBlock(int block, string text, string errMsg)
        {
            byte[] data = new byte[16];
            // Trims the text and encodes it with Encoding.Default. Bytes beyond 16 are dropped and
            // the rest of the block stays zero, so an empty string writes a block of zeros.
            byte[] bs = System.Text.Encoding.Default.GetBytes(text.Trim());
            Array.Copy(bs, data, Math.Min(bs.Length, 16));
            if (rf_write(_hDev, block, data) != 0)
            {
                throw new ApplicationException(errMsg);
            }
        }

        private static string BlockText(byte[] data)
        {
            string str = System.Text.Encoding.Default.GetString(data);
            // Stops at the first NUL so WriteBlock's zero padding is dropped; a block filled to
            // all 16 bytes has no NUL and is returned whole.
            int n = str.IndexOf('\0');
            return n >= 0 ? str.Substring(0, n) : str;
        }

        /// <summary>
        /// 制卡：把出厂密码改为设备密码；已制过的卡（设备密码可验证）保持不变
        /// </summary>
        public void MakCard(string cardId)
        {
            bool ok = false;
            try
            {
                // Tries the factory key first and then the device key, so both new cards and cards
                // already made authenticate.
                PrepareRwCard(_KeyPassNull, _DevRwPass);
                // Rewrites sector 2's trailer with the device password as key A and the factory
                // key as key B; the other numbers are passed to the reader as given.
                if (rf_changeb3(_hDev, Sector, _DevRwPass, 0x00, 0x00, 0x00, 0x1, 0x00, _KeyPassNull) != 0)
                {
                    throw new ApplicationException("制卡更改读写密码失败!");
                }
                ok = true;
            }
            finally
            {
                Close(ok);
            }
        }

        //读取卡号
        public string GetCardId()
        {
            bool ok = false;
            try
            {
                PrepareRwCard();
                string cardId = BlockText(ReadBlock(8, "读卡号失败!"));
                ok = true;
                return cardId;
            }
            finally
            {
                Close(ok);
            }
        }

        //写卡号
        public void SetCardId(string cardId)
        {
            bool ok = false;
            try
            {
                PrepareRwCard();
                WriteBlock(8, cardId, "写卡号失败!");
                ok = true;
            }
            finally
            {
                Close(ok);
            }
        }

        //读取卡密码
        public string GetCardPass()
        {
            bool ok = false;
            try
            {
                PrepareRwCard();
                string pass = BlockText(ReadBlock(10, "读卡密码失败!"));
                ok = true;
                return pass;
            }
            finally
            {
                Close(ok);
            }
        }

        //写卡密码
        public void SetCardPass(string cardId, string password)
        {
            bool ok = false;
            try
            {
                PrepareRwCard();
                WriteBlock(10, password, "写卡密码失败!");
                ok = true;
            }
            finally
            {
                Close(ok);
            }
        }

        //读取卡余额（块9存加密后的 金额*10000）
        public decimal GetCardAmt()
        {
            bool ok = false;
            try
            {
                PrepareRwCard();
                // Block 9 holds encrypted text; after decrypting, a value that does not parse
                // counts as 0. For example, "125000" gives 125000 / 10000 = 12.5.
                string strAmt = Infrastructure.Gfunc.Decrypt(BlockText(ReadBlock(9, "读卡金额失败!"))).Trim();
                int intAmt = 0;
                int.TryParse(strAmt, out intAmt);
                ok = true;
                return (decimal)intAmt / 10000;
            }
            finally
            {
                Close(ok);
            }
        }

        //写卡余额：卡上的卡号须与 cardId 相同
        public void SetCardAmt(string cardId, decimal amount)
        {
            bool ok = false;
            try
            {
                PrepareRwCard();
                CheckCardId(cardId, "要写的卡号与卡的卡号不一致，不能修改余额!");
                // The cast truncates past four decimals, so 12.34567 becomes 123456. An amount too
                // large for int makes the decimal conversion throw an OverflowException before
                // anything is written.
                WriteBlock(9, Infrastructure.Gfunc.Encrypt(((int)(amount * 10000)).ToString()), "写卡金额失败!");
                ok = true;
            }
            finally
            {
                Close(ok);
            }
        }

        private void CheckCardId(string cardId, string errMsg)
        {
            string carId = BlockText(ReadBlock(8, "读卡号失败!"));
            // Compares the trimmed cardId with the text in block 8, ignoring case.
            if (!carId.Equals(cardId.Trim(), StringComparison.InvariantCultureIgnoreCase))
            {
                throw new ApplicationException(errMsg);
            }
        }

        /// <summary>
        /// 还原：卡号相符时清空块8-10，并还原出厂读写密码
        /// </summary>
        public void BlankOut(string cardId)
        {
            bool ok = false;
            try
            {
                PrepareRwCard();
                CheckCardId(cardId, "要写的卡号与卡的卡号不一致，不能修改!");
                // The blocks are cleared before the key is restored, so if the key change fails
                // the card keeps the device key with empty blocks.
                WriteBlock(8, "", "清除卡数据失败!");
                WriteBlock(9, "", "清除卡数据失败!");
                WriteBlock(10, "", "清除卡数据失败!");
                // Puts the factory key back as key A, so later operations on this card still
                // authenticate through PrepareRwCard's second key.
                if (rf_changeb3(_hDev, Sector, _KeyPassNull, 0x00, 0x00, 0x00, 0x1, 0x00, _KeyPassNull) != 0)
                {
                    throw new ApplicationException("还原出厂读写密码失败!");
                }
                ok = true;
            }
            finally
            {
                Close(ok);
            }
        }

        /// <summary>
        /// M1卡还原（锁卡时调用），同 BlankOut
        /// </summary>
        public void BlankOutM1(string cardId)
        {
            BlankOut(cardId);
        }

        public bool SetIcrwPass()
        {
            // Does nothing with the device and always reports success.
            return true;
        }
    }
}
