/*
 * Drives a contactless card reader through a native library to keep a card number, an encrypted
 * balance and a password in blocks 8, 9 and 10 of a card, authenticating against sector 2. Init
 * checks the port once and stores the port, baud rate and a six-byte device key. Every later
 * public operation opens its own session through PrepareRwCard, which finds the card and
 * authenticates, then reads or writes and closes the session in its finally block. The session
 * handle lives in the shared _hDev field, so an instance can hold only one session at a time, and
 * Init must succeed before any card call.
 */
namespace fendeVel.EVipManager.Device
{
    using fendeVel.Infrastructure;
    using System;
    using System.Runtime.InteropServices;
    using System.Text;

    public class RW_X86_LF_M1 : IReadWriter
    {
        /// <summary>
        /// Nothing in the class assigns this field, so it stays 0 and that mode is passed to every
        /// key load and authentication.
        /// </summary>
        private readonly byte _LoadMode;
        /// <summary>
        /// Handle of the open reader session, or -1 when none is open; every public method checks
        /// it is at least 0 before it beeps or exits, and resets it to -1 in finally.
        /// </summary>
        private short _hDev = -1;
        /// <summary>
        /// Six 0xff bytes, used as the first key tried in PrepareRwCard and as one of the keys
        /// passed to lf_changeb3Ex in MakCard and BlankOut.
        /// </summary>
        private readonly byte[] _KeyPassNull = new byte[] { 0xff, 0xff, 0xff, 0xff, 0xff, 0xff };
        /// <summary>
        /// Port number from 1 to 4 once Init succeeds; -1 means not initialised, which makes
        /// PrepareRwCard throw.
        /// </summary>
        private short _PortNum = -1;
        /// <summary>
        /// Six-byte key built in Init from the first six characters of devRwPass, with 0xff filling
        /// any unused bytes.
        /// </summary>
        private byte[] _DevRwPass;
        private int _BaudRate = 0x1c200;
        /// <summary>
        /// Some managed names bind to native entry points with an rf_ prefix. Callers below treat a
        /// return of 0 as success; lf_init instead returns a handle, which is negative on failure.
        /// </summary>
        [DllImport("lf_pos_dll.dll", EntryPoint="rf_authentication")]
        private static extern short lf_authentication(short icdev, byte mode, byte sec);
        [DllImport("lf_pos_dll.dll", EntryPoint="lf_beep")]
        private static extern short lf_beep(short icdev, ushort p_time);
        [DllImport("lf_pos_dll.dll", EntryPoint="lf_card")]
        private static extern short lf_card(short icdev, byte mode, ref uint Snr);
        [DllImport("lf_pos_dll.dll", EntryPoint="rf_changeb3")]
        private static extern short lf_changeb3(short icdev, byte set, byte[] keyA, byte b0, byte b1, byte b2, byte b3, byte bk, byte[] keyB);
        [DllImport("lf_pos_dll.dll", EntryPoint="lf_changeb3Ex")]
        private static extern short lf_changeb3Ex(short icdev, byte set, byte[] keyA, byte b0, byte b1, byte b2, byte b3, byte bk, byte[] keyB);
        [DllImport("lf_pos_dll.dll", EntryPoint="lf_exit")]
        private static extern short lf_exit(short icdev);
        [DllImport("lf_pos_dll.dll", EntryPoint="lf_init")]
        private static extern short lf_init(short port, int baud);
        [DllImport("lf_pos_dll.dll", EntryPoint="rf_load_key")]
        private static extern short lf_load_key(short icdev, byte mode, byte sec, byte[] nKey);
        [DllImport("lf_pos_dll.dll", EntryPoint="rf_load_key_hex")]
        private static extern short lf_load_key_hex(short icdev, byte mode, byte sec, byte[] nKey);
        /// <summary>
        /// The marshaller copies 16 bytes back into the caller's array, so callers always pass a
        /// 16-byte buffer.
        /// </summary>
        [DllImport("lf_pos_dll.dll", EntryPoint="lf_read")]
        private static extern short lf_read(short icdev, byte adr, [MarshalAs(UnmanagedType.LPArray, SizeConst=0x10), Out] byte[] data);
        [DllImport("lf_pos_dll.dll", EntryPoint="lf_write")]
        private static extern short lf_write(short icdev, byte adr, byte[] data);
        /// <summary>
        /// Session order matters: a first PrepareRwCard proves the card authenticates and is closed
        /// again because GetCardId opens and closes its own session. After the card number matches,
        /// a fresh session rewrites the sector 2 keys and zero-fills blocks 8, 9 and 10.
        /// </summary>
        public void BlankOut(string cardId)
        {
            try
            {
                short num = -1;
                byte[] buffer = new byte[0x10];
                string str = null;
                this.PrepareRwCard();
                lf_exit(this._hDev);
                this._hDev = -1;
                str = this.GetCardId();
                if (!str.Equals(cardId.Trim(), StringComparison.InvariantCultureIgnoreCase))
                {
                    throw new ApplicationException("要写的卡号与卡的卡号不一致，不能修改!");
                }
                this.PrepareRwCard();
                // Same call shape as MakCard, but with the two keys swapped: the 0xff key goes
                // first and the device key last.
                num = lf_changeb3Ex(this._hDev, 2, this._KeyPassNull, 0, 0, 0, 1, 0, this._DevRwPass);
                if (num != 0)
                {
                    throw new ApplicationException("还原出厂读写密码失败!");
                }
                buffer = new byte[0x10];
                // The status of these three writes is not checked, so only a failed key change
                // stops the method.
                num = lf_write(this._hDev, 8, buffer);
                num = lf_write(this._hDev, 9, buffer);
                num = lf_write(this._hDev, 10, buffer);
                lf_beep(this._hDev, (ushort)10);
            }
            catch (Exception exception)
            {
                if (this._hDev >= 0)
                {
                    lf_beep(this._hDev, (ushort)50);
                }
                throw exception;
            }
            finally
            {
                if (this._hDev >= 0)
                {
                    lf_exit(this._hDev);
                }
                this._hDev = -1;
            }
        }

        /// <summary>
        /// Reads block 8 and turns it into text with the system default encoding. For example, the
        /// bytes "A001" followed by twelve zero bytes give "A001".
        /// </summary>
        public string GetCardId()
        {
            try
            {
                int num = -1;
                this.PrepareRwCard();
                byte[] data = new byte[0x10];
                num = lf_read(this._hDev, 8, data);
                if (num != 0)
                {
                    throw new ApplicationException("读卡号失败!");
                }
                lf_beep(this._hDev, (ushort)10);
                string str = Encoding.Default.GetString(data);
                // IndexOf returns 0 when the first byte is zero; the cut is then skipped, and
                // TrimEnd still strips trailing zeros, so an all-zero block yields an empty
                // string.
                int length = str.IndexOf('\0');
                if (length > 0)
                {
                    str = str.Substring(0, length);
                }
                return str.TrimEnd(new char[1]);
            }
            catch (Exception exception)
            {
                if (this._hDev >= 0)
                {
                    lf_beep(this._hDev, (ushort)50);
                }
                throw exception;
            }
            finally
            {
                if (this._hDev >= 0)
                {
                    lf_exit(this._hDev);
                }
                this._hDev = -1;
            }
        }

        /// <summary>
        /// Block 9 holds the amount in ten-thousandths as text encrypted by Gfunc. Decrypted text
        /// "1234500" gives 123.45.
        /// </summary>
        public decimal GetCardAmt()
        {
            try
            {
                int num = -1;
                this.PrepareRwCard();
                byte[] data = new byte[0x10];
                num = lf_read(this._hDev, 9, data);
                if (num != 0)
                {
                    throw new ApplicationException("读卡金额失败!");
                }
                lf_beep(this._hDev, (ushort)10);
                string str = Encoding.Default.GetString(data);
                int length = str.IndexOf('\0');
                if (length > 0)
                {
                    str = str.Substring(0, length);
                }
                str = Gfunc.Decrypt(str.TrimEnd(new char[1])).Trim();
                int num3 = 0;
                // If parsing fails, num3 is set to 0, so an unreadable balance comes back as 0
                // rather than throwing.
                int.TryParse(str, out num3);
                return (num3 / 10000M);
            }
            catch (Exception exception)
            {
                if (this._hDev >= 0)
                {
                    lf_beep(this._hDev, (ushort)50);
                }
                throw exception;
            }
            finally
            {
                if (this._hDev >= 0)
                {
                    lf_exit(this._hDev);
                }
                this._hDev = -1;
            }
        }

        /// <summary>
        /// Unlike the other reads, this one does not cut the text at the first zero byte; only
        /// trailing zero characters are trimmed.
        /// </summary>
        public string GetCardPass()
        {
            try
            {
                int num = -1;
                this.PrepareRwCard();
                byte[] data = new byte[0x10];
                num = lf_read(this._hDev, 10, data);
                if (num != 0)
                {
                    throw new ApplicationException("读卡密码失败!");
                }
                lf_beep(this._hDev, (ushort)10);
                string str = Encoding.Default.GetString(data);
                return str.TrimEnd(new char[1]);
            }
            catch (Exception exception)
            {
                if (this._hDev >= 0)
                {
                    lf_beep(this._hDev, (ushort)50);
                }
                throw exception;
            }
            finally
            {
                if (this._hDev >= 0)
                {
                    lf_exit(this._hDev);
                }
                this._hDev = -1;
            }
        }

        /// <summary>
        /// Only the part of port after its first three characters is parsed, for example "COM3"
        /// gives 3, which opens native port 2 and is stored back as 3. Any failure, including a
        /// port shorter than three characters, becomes an ApplicationException with the inner
        /// message appended, and _PortNum is reset to -1.
        /// </summary>
        public void Init(string port, int baudrate, string devRwPass)
        {
            short num = 0;
            try
            {
                if (string.IsNullOrEmpty(port) || port.Equals("NONE", StringComparison.InvariantCultureIgnoreCase))
                {
                    this._PortNum = -1;
                    throw new ApplicationException("请先设置读卡器的接口数据!");
                }
                if (!short.TryParse(port.Substring(3), out this._PortNum))
                {
                    this._PortNum = -1;
                }
                // An out-of-range number such as 7 becomes -1, then port2 becomes -2 and is
                // clamped to 0. The probe therefore opens native port 0, and _PortNum ends up as 1
                // instead of failing.
                if ((this._PortNum < 1) || (this._PortNum > 4))
                {
                    this._PortNum = -1;
                }
                short port2 = Convert.ToInt16((int) (this._PortNum - 1));
                if (port2 < 0)
                {
                    port2 = 0;
                }
                // This probe uses the baud rate held before the call (115200 on first use); the
                // caller's baudrate is stored only after the probe succeeds and applies to later
                // sessions.
                num = lf_init(port2, this._BaudRate);
                if (num < 0)
                {
                    lf_exit(num);
                    throw new ApplicationException("初始化读卡器接口失败!");
                }
                this._PortNum = Convert.ToInt16((int) (port2 + 1));
                this._BaudRate = baudrate;
                // Each character is cast straight to a byte, keeping only its low 8 bits. For
                // example "1234" gives 0x31 0x32 0x33 0x34 0xff 0xff; characters past the sixth
                // are ignored.
                this._DevRwPass = new byte[] { 0xff, 0xff, 0xff, 0xff, 0xff, 0xff };
                if (!string.IsNullOrEmpty(devRwPass))
                {
                    char[] chArray = devRwPass.ToCharArray();
                    int index = 0;
                    while ((index < chArray.Length) && (index < 6))
                    {
                        this._DevRwPass[index] = (byte) chArray[index];
                        index++;
                    }
                }
            }
            catch (Exception exception)
            {
                this._PortNum = -1;
                throw new ApplicationException("读卡器参数初始失败\r\n\r\n" + exception.Message);
            }
            finally
            {
                // On success, num is the probe handle, so it is closed here; the reader stays
                // closed until PrepareRwCard reopens it.
                if (num >= 0)
                {
                    lf_exit(num);
                }
            }
        }

        /// <summary>
        /// Passing the 0xff key makes both authentication attempts in PrepareRwCard use it. The
        /// sector 2 keys are then rewritten with the device key first and the 0xff key last.
        /// </summary>
        public void MakCard(string cardId)
        {
            try
            {
                int num = -1;
                this.PrepareRwCard(this._KeyPassNull);
                num = lf_changeb3Ex(this._hDev, 2, this._DevRwPass, 0, 0, 0, 1, 0, this._KeyPassNull);
                if (num != 0)
                {
                    throw new ApplicationException("制卡更改读写密码失败!");
                }
                lf_beep(this._hDev, (ushort)10);
            }
            catch (Exception exception)
            {
                if (this._hDev >= 0)
                {
                    lf_beep(this._hDev, (ushort)50);
                }
                throw exception;
            }
            finally
            {
                if (this._hDev >= 0)
                {
                    lf_exit(this._hDev);
                }
                this._hDev = -1;
            }
        }

        private uint PrepareRwCard()
        {
            return this.PrepareRwCard(null);
        }

        /// <summary>
        /// Leaves _hDev open on success, so each caller must close it with lf_exit and reset it. It
        /// polls for a card up to 100 times, then loads the 0xff key and authenticates. If that
        /// fails, it selects the card again and retries with keyPass, or with the device key when
        /// keyPass is null. It returns the serial number from lf_card, which the callers shown here
        /// ignore.
        /// </summary>
        private uint PrepareRwCard(byte[] keyPass)
        {
            short num = -1;
            uint snr = 0;
            if (this._PortNum < 0)
            {
                throw new ApplicationException("读写器参数未初始!");
            }
            short port = Convert.ToInt16((int) (this._PortNum - 1));
            if (port < 0)
            {
                port = 0;
            }
            this._hDev = lf_init(port, this._BaudRate);
            if (this._hDev < 0)
            {
                throw new ApplicationException("初始读写器失败!");
            }
            bool flag = false;
            for (int i = 0; i < 100; i++)
            {
                num = lf_card(this._hDev, 0, ref snr);
                if (num == 0)
                {
                    flag = true;
                    break;
                }
            }
            if (!flag)
            {
                // The last status code from lf_card is appended to the message to help diagnose
                // why no card was found.
                throw new ApplicationException(string.Format("寻卡失败，请将卡放置到刷卡区域{0}", num));
            }
            num = lf_load_key(this._hDev, this._LoadMode, 2, this._KeyPassNull);
            if (num != 0)
            {
                throw new ApplicationException("载入密码失败!");
            }
            num = lf_authentication(this._hDev, this._LoadMode, 2);
            if (num != 0)
            {
                flag = false;
                for (int j = 0; j < 100; j++)
                {
                    num = lf_card(this._hDev, 0, ref snr);
                    if (num == 0)
                    {
                        flag = true;
                        break;
                    }
                }
                if (!flag)
                {
                    throw new ApplicationException(string.Format("寻卡失败，请将卡放置到刷卡区域{0}", num));
                }
                if (keyPass != null)
                {
                    num = lf_load_key(this._hDev, this._LoadMode, 2, keyPass);
                }
                else
                {
                    num = lf_load_key(this._hDev, this._LoadMode, 2, this._DevRwPass);
                }
                if (num != 0)
                {
                    throw new ApplicationException("载入密码失败!");
                }
                num = lf_authentication(this._hDev, this._LoadMode, 2);
                if (num != 0)
                {
                    throw new ApplicationException("验证卡密码失败!");
                }
            }
            return snr;
        }

        /// <summary>
        /// Checks block 8 within its own session, with no second open, before writing the new
        /// balance to block 9.
        /// </summary>
        public void SetCardAmt(string cardId, decimal amount)
        {
            try
            {
                int num = -1;
                string str = null;
                byte[] buffer = new byte[0x10];
                this.PrepareRwCard();
                num = lf_read(this._hDev, 8, buffer);
                if (num != 0)
                {
                    throw new ApplicationException("读卡号失败!");
                }
                str = Encoding.Default.GetString(buffer);
                int length = str.IndexOf('\0');
                if (length > 0)
                {
                    str = str.Substring(0, length);
                }
                str = str.TrimEnd(new char[1]);
                if (!str.Equals(cardId.Trim(), StringComparison.InvariantCultureIgnoreCase))
                {
                    throw new ApplicationException("要写的卡号与卡的卡号不一致，不能修改余额!");
                }
                // The value is scaled to ten-thousandths and the extra digits are dropped toward
                // zero, for example 12.34567 gives 123456. The explicit decimal-to-int conversion
                // throws OverflowException for amounts above int.MaxValue / 10000, about
                // 214748.36.
                int num3 = (int) (amount * 10000M);
                str = Gfunc.Encrypt(num3.ToString());
                buffer = new byte[0x10];
                byte[] bytes = Encoding.Default.GetBytes(str);
                // Only the first 16 bytes fit in a block. Shorter text is followed by zero bytes,
                // which is where the read methods stop.
                if (bytes.Length > 0x10)
                {
                    Array.Copy(bytes, buffer, 0x10);
                }
                else
                {
                    Array.Copy(bytes, buffer, bytes.Length);
                }
                num = lf_write(this._hDev, 9, buffer);
                if (num != 0)
                {
                    throw new ApplicationException("写卡金额失败!");
                }
                lf_beep(this._hDev, (ushort)10);
            }
            catch (Exception exception)
            {
                if (this._hDev >= 0)
                {
                    lf_beep(this._hDev, (ushort)50);
                }
                throw exception;
            }
            finally
            {
                if (this._hDev >= 0)
                {
                    lf_exit(this._hDev);
                }
                this._hDev = -1;
            }
        }

        /// <summary>
        /// Writes the trimmed card number to block 8 without reading or checking the current value
        /// first.
        /// </summary>
        public void SetCardId(string cardId)
        {
            try
            {
                int num = -1;
                this.PrepareRwCard();
                byte[] buffer = new byte[0x10];
                byte[] bytes = Encoding.Default.GetBytes(cardId.Trim());
                if (bytes.Length > 0x10)
                {
                    Array.Copy(bytes, buffer, 0x10);
                }
                else
                {
                    Array.Copy(bytes, buffer, bytes.Length);
                }
                num = lf_write(this._hDev, 8, buffer);
                if (num != 0)
                {
                    throw new ApplicationException("写卡号失败!");
                }
                lf_beep(this._hDev, (ushort)10);
            }
            catch (Exception exception)
            {
                if (this._hDev >= 0)
                {
                    lf_beep(this._hDev, (ushort)50);
                }
                throw exception;
            }
            finally
            {
                if (this._hDev >= 0)
                {
                    lf_exit(this._hDev);
                }
                this._hDev = -1;
            }
        }

        /// <summary>
        /// Returns true without touching the reader.
        /// </summary>
        public bool SetCardNumber(string cardId, int cardNum)
        {
            return true;
        }

        /// <summary>
        /// GetCardId runs and closes its own session first, so the write needs a second session
        /// opened by PrepareRwCard.
        /// </summary>
        public void SetCardPass(string cardId, string password)
        {
            try
            {
                int num = -1;
                byte[] buffer = new byte[0x10];
                string str = this.GetCardId();
                if (!str.Equals(cardId.Trim(), StringComparison.InvariantCultureIgnoreCase))
                {
                    throw new ApplicationException("要写的卡号与卡的卡号不一致，不能修改余额!");
                }
                this.PrepareRwCard();
                // The password is stored as raw default-encoded bytes, cut to 16 and padded with
                // zeros, which GetCardPass reads back with the trailing zeros trimmed.
                byte[] bytes = Encoding.Default.GetBytes(password.Trim());
                if (bytes.Length > 0x10)
                {
                    Array.Copy(bytes, buffer, 0x10);
                }
                else
                {
                    Array.Copy(bytes, buffer, bytes.Length);
                }
                num = lf_write(this._hDev, 10, buffer);
                if (num != 0)
                {
                    throw new ApplicationException("写卡余额失败!");
                }
                lf_beep(this._hDev, (ushort)10);
            }
            catch (Exception exception)
            {
                if (this._hDev >= 0)
                {
                    lf_beep(this._hDev, (ushort)50);
                }
                throw exception;
            }
            finally
            {
                if (this._hDev >= 0)
                {
                    lf_exit(this._hDev);
                }
                this._hDev = -1;
            }
        }

        /// <summary>
        /// Returns true without touching the reader or any stored key.
        /// </summary>
        public bool SetIcrwPass()
        {
            return true;
        }

        public override string ToString()
        {
            return "龙飞RF-01";
        }
    }
}
