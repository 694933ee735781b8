/*
 * Reads and writes an SLE4428 memory card through the MWIC_32 reader library. It stores an id, a
 * password, a balance and a count as encrypted 32-character text fields at fixed card offsets.
 * Init must run first to set a zero-based serial port, a baud rate and an issuing code. Each field
 * getter and setter then opens the reader with auto_init, passes of_check_icrw_pass, reads or
 * writes its field and closes with ic_exit. of_check_icrw_pass verifies cards that carry the
 * CYDEVO marker at 0x80 and offers to convert unmarked ones through of_convert_icrw_pass, while
 * SetIcrwPass issues blank cards the same way. The optional mCurrentInfo callback lets the user
 * cancel risky steps.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using fendeVel.Infrastructure;

namespace fendeVel.EVipManager.Device
{
    /// <summary>
    /// Holds no card state between calls: each public card operation opens and closes its own
    /// reader session, so only the port, baud rate, issuing code and callback persist on the
    /// instance.
    /// </summary>
    public class RW_SLE4428 : IReadWriter
    {
        #region IReadWriter 成员

        /// <summary>
        /// When null, the low-counter warnings are skipped and the operation continues. An unmarked
        /// card is then not offered conversion but goes straight to verification with the fixed
        /// code.
        /// </summary>
        private SetUserInfo mCurrentInfo;
        /// <summary>
        /// The callback is read at each card check, so replacing or clearing it takes effect on the
        /// next card operation.
        /// </summary>
        public void SetUserInfos(SetUserInfo CurrentInfo)
        {
            mCurrentInfo = CurrentInfo;
        }

        /// <summary>
        /// INVALID_HANDLE_VALUE is static, so it is already set when this instance initializer
        /// runs, even though it is declared further down.
        /// </summary>
        private IntPtr _hDev = INVALID_HANDLE_VALUE;

        /// <summary>
        /// Zero-based port index set by Init; -1 means not configured, and every card method checks
        /// it before calling auto_init.
        /// </summary>
        private short _PortNum = -1;
        /// <summary>
        /// Passed to auto_init; stays 9600 until an Init call with a valid port overwrites it.
        /// </summary>
        private int _BaudRate = 9600;

        private readonly byte _LoadMode = 0;
        private readonly byte[] _KeyPassNull = new byte[] { 0xff,0xff,0xff,0xff,0xff,0xff };
        /// <summary>
        /// Issuing code bytes from Init; SetIcrwPass turns them back into text and decrypts them to
        /// get the card's current security code. The field stays null if Init returned before
        /// reaching that step.
        /// </summary>
        private byte[] _DevRwPass;//读写器为卡的密码

        /// <summary>
        /// The code treats a negative result as failure and otherwise uses it as the device handle
        /// for every later call in the same session.
        /// </summary>
        [DllImport("MWIC_32.dll", EntryPoint = "auto_init", CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        public static extern Int32 auto_init(Int32 port, Int32 baud);
        /// <summary>
        /// Reads len bytes starting at offset into the StringBuilder; every caller treats a nonzero
        /// return as a failed read.
        /// </summary>
        [DllImport("MWIC_32.dll")]
        public static extern int srd_4428(int icdev, short offset, short len, System.Text.StringBuilder r_string);

        //extern "C" __declspec(dllexport) int __stdcall setsc_md(int icdev,int mode);
        [DllImport("MWIC_32.dll", EntryPoint = "setsc_md", CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        public static extern Int32 setsc_md(Int32 icdev, Int32 mode);

        ///extern "C" __declspec(dllexport) int __stdcall get_status(int icdev, int *state);
        [DllImport("MWIC_32.dll", EntryPoint = "get_status", CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        public static extern Int16 get_status(Int32 icdev, ref Int32 state);

        //extern "C" __declspec(dllexport) int __stdcall ic_exit(int icdev);
        [DllImport("MWIC_32.dll", EntryPoint = "ic_exit", CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        public static extern Int32 ic_exit(Int32 icdev);
        /// <summary>
        /// Sounds the reader buzzer; callers pass 20 before reporting most card errors.
        /// </summary>
        [DllImport("MWIC_32.dll", EntryPoint = "dv_beep", CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        public static extern Int32 dv_beep(Int32 icdev, Int32 time);

        /// <summary>
        /// Writes len bytes of data at offset; every write in this class passes a byte array and so
        /// binds to this overload.
        /// </summary>
        [DllImport("MWIC_32.dll", EntryPoint = "swr_4428", CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        public static extern int swr_4428(int icdev, int offset, int len, byte[] data);

        /// <summary>
        /// Presents a len-byte security code to the card, and zero means it was accepted; every
        /// call here passes two bytes.
        /// </summary>
        [DllImport("MWIC_32.dll", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern Int16 csc_4428(Int32 icdev, Int32 len, [MarshalAsAttribute(UnmanagedType.LPArray)] byte[] p_string);

        /// <summary>
        /// Callers pass four hex digits in asc and a count of 2, then encode the text left in hex
        /// as the bytes for csc_4428 or wsc_4428.
        /// </summary>
        [DllImport("MWIC_32.dll", EntryPoint = "asc_hex", CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        public static extern Int16 asc_hex(System.Text.StringBuilder asc, System.Text.StringBuilder hex, long le);

        //extern "C" int __stdcall rsct_4428( int icdev,unsigned int *counter );
        [DllImport("MWIC_32.dll", EntryPoint = "rsct_4428", CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        public static extern int rsct_4428(int icdev, out int counter);
        
//extern "C" __declspec(dllexport) int turn_on(int icdev);
        //上电复位	"int32 turn_on(int32 icdev)"	"此函数使卡上电，“反跳”且按协议要求读取 ATR，并进行系列可能的
        //交互以使后续的应用层操作能顺利执行，所以调用 cf_card 前不需要
        //再调用上/下电操作。返回卡的 ATR 或返回码。"	
        [DllImport("MWIC_32.dll", EntryPoint = "turn_on")]
        public static extern Int32 turn_on(Int32 icdev);

        //extern "C" __declspec(dllexport) int turn_off(int icdev);
        [DllImport("MWIC_32.dll", EntryPoint = "turn_off")]
        public static extern Int32 turn_off(Int32 icdev);

//extern "C" __declspec(dllexport) int wsc_4428(int icdev, int len, sint8 w_string[]);
        [DllImport("MWIC_32.dll")]
        public static extern Int32 wsc_4428(Int32 icdev, Int32 len, [MarshalAsAttribute(UnmanagedType.LPArray)] byte[] w_string);

        [DllImport("MWIC_32.dll", EntryPoint = "swr_4428")]
        public static extern int swr_4428(long icdev, int offset, int len, System.Text.StringBuilder w_string);


        /// <summary>
        /// 对读写接口设备进行参数设置
        /// </summary>
        /// <param name="port"></param>
        /// <param name="baudrate"></param>
        public void Init(string port, int baudrate, string devRwPass)
        {
            // Any exception inside, such as one from a port string shorter than three characters
            // or from a null devRwPass, leaves the reader unconfigured and is rethrown as an
            // ApplicationException.
            try
            {
                // An empty port or NONE turns the reader off without an error; later card calls
                // then throw because _PortNum stays -1.
                if (String.IsNullOrEmpty(port) || port.Equals("NONE", StringComparison.InvariantCultureIgnoreCase))
                {
                    _PortNum = -1;
                    return;
                }

                // Skips the first three characters and parses the rest, so COM3 gives 3, while COM
                // or COMX fail to parse and also turn the reader off.
                if (!short.TryParse(port.Substring(3), out _PortNum))
                {
                    _PortNum = -1;
                    return;
                }

                // Only ports 1 to 4 are accepted.
                if (_PortNum < 1 || _PortNum > 4)
                {
                    _PortNum = -1;
                    return;
                }
                // auto_init takes a zero-based port, so COM3 becomes 2.
                _PortNum--;
                _BaudRate = baudrate;
                // The code is stored in the system default encoding, then the bytes at its first
                // six character positions are overwritten with each character's low byte, so an
                // ASCII code ends up unchanged.
                _DevRwPass = System.Text.Encoding.Default.GetBytes(devRwPass);
                if (!string.IsNullOrEmpty(devRwPass))
                {
                    char[] buf = devRwPass.ToCharArray();
                    for (int i = 0; i < buf.Length && i < 6; i++)
                    {
                        _DevRwPass[i] = (byte)buf[i];
                    }
                }
            }
            catch (Exception exp)
            {
                // Reset before rethrowing so the reader counts as unconfigured after any failure.
                _PortNum = -1;
                throw new ApplicationException("读卡器参数初始失败!\r\n\r\n" + exp.Message);
            }
        }

        public void MakCard(string cardId)
        {
        }

        /// <summary>
        /// Reads the id field (32 bytes at 0x20) and closes the reader before returning. A blank
        /// card's raw text is cleared before decoding.
        /// </summary>
        public string GetCardId()
        {
            int icdev = getcardInfo();

            // Capacity 33 leaves room for the 32 field bytes plus a terminator.
            System.Text.StringBuilder buf = new System.Text.StringBuilder(33);

            string msg;
            // Offset and length are both 0x20 (32): the id occupies 32 bytes starting at byte 32.
            if (srd_4428(icdev, Convert.ToInt16("20", 16), Convert.ToInt16("20", 16), buf) != 0)
            {
                dv_beep(icdev, 20);
                msg = icdev.ToString() + ",读卡号失败!不能写卡!";
                ic_exit(icdev);
                throw new ApplicationException(msg);
            }
            string ed_sCardNumber = buf.ToString();

            // Twenty-four 0xFF bytes decoded as text. Finding that run, or the marker text at the
            // start, means the field was never written, and the raw text is emptied.
            byte[] ffBuf = { 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff };
            if (ed_sCardNumber.IndexOf(System.Text.Encoding.Default.GetString(ffBuf)) >= 0 || ed_sCardNumber.IndexOf("CYDEVO") == 0)
            {
                ed_sCardNumber = "";
            }

            // The j > 0 test leaves a NUL at index 0 alone, and the TrimEnd below only removes it
            // if every character is NUL.
            int j = ed_sCardNumber.IndexOf('\0');
            if (j > 0)
                ed_sCardNumber = ed_sCardNumber.Substring(0, j);
            ed_sCardNumber = ed_sCardNumber.TrimEnd(new char[] { '\0' });
            // Caps the ciphertext at the 32-character field width.
            if (ed_sCardNumber.Length >= 32)
            {
                ed_sCardNumber = ed_sCardNumber.Substring(0, 32);
            }
            // Example: SetCardId wrote "A001" padded to 31 with spaces plus "/". Once decrypted
            // back to that text, Trim leaves it as is because it ends in "/", the Remove below
            // drops the "/", and the pad, substring and trim line strips the 27 spaces to give
            // "A001".
            ed_sCardNumber = Gfunc.Decrypt(ed_sCardNumber).Trim();
            if (ed_sCardNumber.Length > 0)
                ed_sCardNumber = ed_sCardNumber.Remove(ed_sCardNumber.Length - 1);
            // Keeps at most the leftmost 32 characters, then trims the padding.
            ed_sCardNumber = ed_sCardNumber.PadLeft(32).Substring(0, 32).Trim();


            ic_exit(icdev);
            return ed_sCardNumber;
        }

        /// <summary>
        /// 打开读卡器并返回串号
        /// </summary>
        /// <returns></returns>
        private int getcardInfo()
        {
            // Init must have set a port first.
            if (_PortNum < 0)
                throw new ApplicationException("读写器参数未初始!");

            int icdev = -1;
            // On success the handle is returned to the caller, which must close it with ic_exit.
            icdev = auto_init(_PortNum, _BaudRate);
            if (icdev < 0)
            {
                ic_exit(icdev);
                string msg = icdev.ToString() + ",初始读写器失败!";
                throw new ApplicationException(msg);
            }
            // A false result means the user answered No to a prompt. Here it becomes the same
            // exception as an open failure, so the getters never see a silent cancel.
            if (!of_check_icrw_pass(icdev))
            {
                ic_exit(icdev);
                string msg = icdev.ToString() + ",初始读写器失败!";
                throw new ApplicationException(msg);

            }

            return icdev;
        }

        /// <summary>
        /// Decides whether the card in the reader may be used: marked cards are verified with the
        /// fixed code, and unmarked ones are offered conversion. Returns false only when the user
        /// answers No, having already closed the reader, and throws on any device failure.
        /// </summary>
        private bool of_check_icrw_pass(int icdev)
        {
            System.Text.StringBuilder stState = new System.Text.StringBuilder();
            // Reads the seven-byte marker area at 0x80.
            if (srd_4428(icdev, Convert.ToInt16("80", 16), Convert.ToInt16("7", 16), stState) != 0)
            {
                ic_exit(icdev);
                throw new ApplicationException("读卡数据失败!不能写卡!");
            }

            string stTestState = stState.ToString();
            if (stTestState.Length > 7)
                stTestState = stTestState.Substring(0, 7);
            // An unmarked card is only offered conversion when a callback exists; without one the
            // code falls through and tries the fixed code directly.
            if (stTestState != "CYDEVO" && mCurrentInfo != null)
            {
                DialogResult loginResult = mCurrentInfo("你的IC卡是新卡或是老版本系统发放的，如是老卡请确认是否将其转为当前系统发放的卡？~n注意：一经转换将不能再在原系统中使用，否则可能导致IC卡报废。~n是否继续？");
                if (loginResult == DialogResult.No)
                {
                    ic_exit(icdev);
                    return false;
                }
                // The conversion result is returned as is. On success the card has just been
                // verified and rewritten, so the counter and code checks below are not repeated.
                return of_convert_icrw_pass(icdev);
            }
            int pwdCntr = 0;
            // A negative return is a failed read; pwdCntr receives the counter that the warning
            // below compares with the normal 8.
            if (rsct_4428(icdev, out pwdCntr) < 0)
            {
                ic_exit(icdev);
                throw new ApplicationException("读密码计数器失败!");
            }
            // Below 8 the user is warned, since the message says more wrong codes may ruin the
            // card; with no callback the code carries on.
            if (pwdCntr < 8)
            {
                if (mCurrentInfo != null)
                {
                    DialogResult loginResult = mCurrentInfo("你的IC卡操作密码尝试次数只有" + pwdCntr.ToString() + "次,少于正常的8次。可能是在其它设备上被错误读写。多次尝试不正确的密码可能导致IC卡报废。是否继续？");
                    if (loginResult == DialogResult.No)
                    {
                        ic_exit(icdev);
                        return false;
                    }
                }
            }
            System.Text.StringBuilder stCmd1 = new System.Text.StringBuilder();
            stCmd1.Append("3624");
            System.Text.StringBuilder stCmd2 = new System.Text.StringBuilder();
            // asc_hex fills stCmd2 from the four hex digits, and that text, encoded with the
            // default encoding, is the two-byte code presented to the card.
            asc_hex(stCmd1, stCmd2, 2);
            byte[] data = System.Text.Encoding.Default.GetBytes(stCmd2.ToString());
            // A nonzero result means the card rejected the code, which is reported as an invalid
            // card.
            if (csc_4428(icdev, 2, data) != 0)
            {
                ic_exit(icdev);
                throw new ApplicationException("密码校验失败! 非法卡!");
            }
            return true;
        }
        /// <summary>
        /// Moves an unmarked card onto this system: it verifies the code FFFF, replaces it with the
        /// fixed code, then writes the marker. Cards already marked and blank cards are refused
        /// with an exception.
        /// </summary>
        private bool of_convert_icrw_pass(int icdev)
        {
            System.Text.StringBuilder stState = new System.Text.StringBuilder();
            if (srd_4428(icdev, Convert.ToInt16("80", 16), Convert.ToInt16("7", 16), stState) != 0)
            {
                dv_beep(icdev, 20);
                ic_exit(icdev);
                throw new ApplicationException("读卡数据失败!不能写卡!");
            }

            string stTestState = stState.ToString();
            // Refuses a card whose marker area already holds CYDEVO, ignoring surrounding
            // whitespace, unlike the exact seven-character compare in of_check_icrw_pass.
            if (stTestState.Trim() == "CYDEVO")
            {
                dv_beep(icdev, 20);
                ic_exit(icdev);
                throw new ApplicationException("这已经是当前系统发放的卡，无需转换，请换卡！");
            }
            // Empties the buffer before it is reused for the next read.
            stState.Remove(0, stState.Length);
            // Reads the first seven bytes of the id field to tell a blank card from one that
            // already holds data.
            if (srd_4428(icdev, Convert.ToInt16("20", 16), Convert.ToInt16("7", 16), stState) != 0)
            {
                dv_beep(icdev, 20);
                ic_exit(icdev);
                throw new ApplicationException("读卡数据失败!不能写卡!");
            }
            // Seven 0xFF bytes as text; their presence, or the marker at the start of the id
            // field, means there is no old card data to convert.
            byte[] ffBuf = { 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff };
            string s = stState.ToString();
            if (s.IndexOf(System.Text.Encoding.Default.GetString(ffBuf)) >= 0 || s.IndexOf("CYDEVO") == 0)
            {
                dv_beep(icdev, 20);
                ic_exit(icdev);
                throw new ApplicationException("空卡不能转换，请换卡！");
            }
            int pwdCntr = 0;
            if (rsct_4428(icdev, out pwdCntr) < 0)
            {
                ic_exit(icdev);
                throw new ApplicationException("读密码计数器失败!");
            }
            if (pwdCntr < 8)
            {
                if (mCurrentInfo != null)
                {
                    DialogResult loginResult = mCurrentInfo("你的IC卡操作密码尝试次数只有" + pwdCntr.ToString() + "次,少于正常的8次。可能是在其它设备上被错误读写。多次尝试不正确的密码可能导致IC卡报废。是否继续？");
                    if (loginResult == DialogResult.No)
                    {
                        ic_exit(icdev);
                        return false;
                    }
                }
            }
            System.Text.StringBuilder stCmd1 = new System.Text.StringBuilder();
            stCmd1.Append("FFFF");
            System.Text.StringBuilder stCmd2 = new System.Text.StringBuilder();
            asc_hex(stCmd1, stCmd2, 2);
            byte[] data = System.Text.Encoding.Default.GetBytes(stCmd2.ToString());
            // The old code is verified first, and the new one is written only after that succeeds.
            if (csc_4428(icdev, 2, data) != 0)
            {
                ic_exit(icdev);
                throw new ApplicationException("密码校验失败! 请确认后台数据库中的IC卡标识设置正确!");
            }

            stCmd1.Remove(0, stCmd1.Length);
            stCmd1.Append("3624");
            stCmd2.Remove(0, stCmd2.Length);
            asc_hex(stCmd1, stCmd2, 2);
            data = System.Text.Encoding.Default.GetBytes(stCmd2.ToString());
            // Writes the same fixed code that of_check_icrw_pass presents, so later sessions
            // verify with it.
            if (wsc_4428(icdev, 2, data) != 0)
            {
                ic_exit(icdev);
                throw new ApplicationException("改密码失败!");
            }

            stState.Remove(0, stState.Length);
            stState.Append("CYDEVO");
            byte[] bufCYDEVO = System.Text.Encoding.Default.GetBytes(stState.ToString());
            // The marker is written last, so a card only carries it after its code has been
            // changed.
            if (swr_4428(icdev, Convert.ToInt16("80", 16), Convert.ToInt16("7", 16), bufCYDEVO) != 0)
            {
                ic_exit(icdev);
                throw new ApplicationException("写卡失败!");
            }
            return true;
        }

        /// <summary>
        /// Writes cardId into the id field at 0x20 without checking what the card already holds,
        /// and closes the reader on success and on failure.
        /// </summary>
        public void SetCardId(string cardId)
        {
            int icdev = getcardInfo();

            // Field format shared by every setter: the value padded with spaces to 31 characters
            // plus a "/" terminator gives 32 characters before encryption, and the getters drop
            // that last character after decrypting.
            string Buf = cardId.PadRight(31) + "/";
            Buf = Gfunc.Encrypt(Buf);
            byte[] data = System.Text.Encoding.Default.GetBytes(Buf);
            int WriteResult = swr_4428(icdev, Convert.ToInt16("20", 16), Convert.ToInt16("20", 16), data);
            if (WriteResult != 0)
            {
                dv_beep(icdev, 20);
                // The exception carries only the driver's return code followed by a comma.
                string msg = WriteResult.ToString() + ",";
                ic_exit(icdev);
                throw new ApplicationException(msg);
            }
            ic_exit(icdev);
        }

        /// <summary>
        /// Reads the password field (32 bytes at 0x40) and decodes it the way GetCardId decodes the
        /// id, but without the blank-card check.
        /// </summary>
        public string GetCardPass()
        {
            int icdev = getcardInfo();
            System.Text.StringBuilder ReadBuf = new System.Text.StringBuilder(33);
            if (srd_4428(icdev, Convert.ToInt16("40", 16), Convert.ToInt16("20", 16), ReadBuf) != 0)
            {
                dv_beep(icdev, 20);
                ic_exit(icdev);
                throw new ApplicationException("读密码失败!");
            }
            string ls_readBuf = ReadBuf.ToString();
            int j = ls_readBuf.IndexOf('\0');
            if (j > 0)
                ls_readBuf = ls_readBuf.Substring(0, j);
            ls_readBuf = ls_readBuf.TrimEnd(new char[] { '\0' });
            if (ls_readBuf.Length > 32)
            {
                ls_readBuf = ls_readBuf.Substring(0, 32);
            }
            ls_readBuf = Gfunc.Decrypt(ls_readBuf).Trim();
            if (ls_readBuf.Length > 0)
                ls_readBuf = ls_readBuf.Remove(ls_readBuf.Length - 1);
            ls_readBuf = ls_readBuf.PadLeft(32).Substring(0, 32).Trim();


            ic_exit(icdev);
            return ls_readBuf;
        }

        /// <summary>
        /// Overwrites the password field only after confirming that the id on the card equals
        /// cardId.
        /// </summary>
        public void SetCardPass(string cardId, string password)
        {
            int icdev = getcardInfo();
            System.Text.StringBuilder stCardId = new System.Text.StringBuilder(33);
            if (srd_4428(icdev, Convert.ToInt16("20", 16), Convert.ToInt16("20", 16), stCardId) != 0)
            {
                dv_beep(icdev, 20);
                ic_exit(icdev);
                throw new ApplicationException("读卡号失败!不能写卡!");
            }
            string sCardNumber = stCardId.ToString();
            // Same decoding as GetCardId without the blank check; the 32-character cap below
            // repeats this one.
            if (sCardNumber.Length >= 32)
            {
                sCardNumber = sCardNumber.Substring(0, 32);
            }
            int j = sCardNumber.IndexOf('\0');
            if (j > 0)
                sCardNumber = sCardNumber.Substring(0, j);
            sCardNumber = sCardNumber.TrimEnd(new char[] { '\0' });
            if (sCardNumber.Length > 32)
            {
                sCardNumber = sCardNumber.Substring(0, 32);
            }
            sCardNumber = Gfunc.Decrypt(sCardNumber).Trim();
            if (sCardNumber.Length > 0)
                sCardNumber = sCardNumber.Remove(sCardNumber.Length - 1);
            sCardNumber = sCardNumber.PadLeft(32).Substring(0, 32).Trim();
            // Exact, case-sensitive comparison; on a mismatch the decoded card id is appended
            // after "p|" in the message.
            if (sCardNumber != cardId)
            {
                dv_beep(icdev, 20);
                ic_exit(icdev);
                throw new ApplicationException("读出的卡号和当前充值的卡号不一致,不能写卡!p|" + sCardNumber);
            }

            string Buf;
            Buf = password.PadRight(31) + "/";
            Buf = Gfunc.Encrypt(Buf);
            byte[] data = System.Text.Encoding.Default.GetBytes(Buf);
            // Writes at 0x40, leaving the id field untouched.
            int WriteResult = swr_4428(icdev, Convert.ToInt16("40", 16), Convert.ToInt16("20", 16), data);
            if (WriteResult != 0)
            {
                dv_beep(icdev, 20);
                string msg = WriteResult.ToString() + ",";
                ic_exit(icdev);
                throw new ApplicationException(msg);
            }
            ic_exit(icdev);
        }

        /// <summary>
        /// Reads the balance field (32 bytes at 0x60) and parses it as a decimal.
        /// </summary>
        public decimal GetCardAmt()
        {
            int icdev = getcardInfo();

            System.Text.StringBuilder ReadBuf = new System.Text.StringBuilder(33);
            if (srd_4428(icdev, Convert.ToInt16("60", 16), Convert.ToInt16("20", 16), ReadBuf) != 0)
            {
                dv_beep(icdev, 20);
                string msg = icdev.ToString() + ",读卡余额失败!";
                ic_exit(icdev);
                throw new ApplicationException(msg);
            }
            string ls_readBuf = ReadBuf.ToString();
            int j = ls_readBuf.IndexOf('\0');
            if (j > 0)
                ls_readBuf = ls_readBuf.Substring(0, j);
            ls_readBuf = ls_readBuf.TrimEnd(new char[] { '\0' });
            if (ls_readBuf.Length > 32)
            {
                ls_readBuf = ls_readBuf.Substring(0, 32);
            }
            ls_readBuf = Gfunc.Decrypt(ls_readBuf).Trim();
            // Unlike the id readers, this drops the terminator and trims in one step, with no
            // 32-character clamp afterwards.
            if (ls_readBuf.Length > 0)
                ls_readBuf = ls_readBuf.Remove(ls_readBuf.Length - 1).Trim();
            decimal ed_dtBal;
            // Parses with the current culture. If the text is empty or not a number, TryParse
            // leaves ed_dtBal at 0, and that is returned without an error. Example: decrypted
            // "125.50" padded to 31 plus "/" gives 125.50.
            decimal.TryParse(ls_readBuf, out ed_dtBal);
            ic_exit(icdev);
            return ed_dtBal;
        }
        /// <summary>
        /// Writes amount as text into the balance field after checking the card id. It opens the
        /// reader itself rather than through getcardInfo, so a declined prompt returns silently
        /// instead of throwing.
        /// </summary>
        public void SetCardAmt(string cardId, decimal amount)
        {
            string sCardID = cardId;
            string keyPass = System.Text.Encoding.Default.GetString(_DevRwPass);

            if (_PortNum < 0)
            {
                throw new ApplicationException("读写器参数不正确,请先设置读卡器的接口数据!");
            }
            int icdev = auto_init(_PortNum, _BaudRate);
            if (icdev < 0)
            {
                ic_exit(icdev);
                string msg = icdev.ToString() + ",初始读写器失败!";
                throw new ApplicationException(msg);
            }
            // Declining a prompt ends the call without writing and without raising an error.
            if (!of_check_icrw_pass(icdev))
            {
                ic_exit(icdev);
                return;
            }

            System.Text.StringBuilder stCardId = new System.Text.StringBuilder(33);
            if (srd_4428(icdev, Convert.ToInt16("20", 16), Convert.ToInt16("20", 16), stCardId) != 0)
            {
                dv_beep(icdev, 20);
                ic_exit(icdev);
                throw new ApplicationException("读卡号失败!不能写卡!");
            }
            string sCardNumber = stCardId.ToString();
            int j = sCardNumber.IndexOf('\0');
            if (j > 0)
                sCardNumber = sCardNumber.Substring(0, j);
            sCardNumber = sCardNumber.TrimEnd(new char[] { '\0' });
            if (sCardNumber.Length >= 32)
            {
                sCardNumber = sCardNumber.Substring(0, 32);
            }
            sCardNumber = Gfunc.Decrypt(sCardNumber).Trim();
            if (sCardNumber.Length > 0)
                sCardNumber = sCardNumber.Remove(sCardNumber.Length - 1).Trim();
            sCardNumber = sCardNumber.PadLeft(32).Substring(0, 32).Trim();
            if (sCardNumber != sCardID)
            {
                dv_beep(icdev, 20);
                ic_exit(icdev);
                throw new ApplicationException("读出的卡号和当前充值的卡号不一致,不能写卡!|" + sCardNumber);
            }

            string Buf;
            // decimal.ToString uses the current culture, the same one GetCardAmt parses with; for
            // example 125.5m is written as "125.5" padded to 31 plus "/".
            Buf = amount.ToString();
            Buf = Buf.PadRight(31) + "/";
            Buf = Gfunc.Encrypt(Buf);
            byte[] data = System.Text.Encoding.Default.GetBytes(Buf);
            // Writes 32 bytes at 0x60; the id field is left as read.
            if (swr_4428(icdev, Convert.ToInt16("60", 16), Convert.ToInt16("20", 16), data) != 0)
            {
                dv_beep(icdev, 20);
                ic_exit(icdev);
                throw new ApplicationException("写卡失败!");
            }
            ic_exit(icdev);
        }

        public void BlankOut(string cardId)
        {
        }

        /// <summary>
        /// Issues a card without going through of_check_icrw_pass. It presents the code from Init
        /// (decrypted, or FFFF when empty) as the card's current code, changes it to the fixed code
        /// and writes the marker at 0x80. Returns true on success and false when the user declines
        /// the low-counter warning, and throws otherwise.
        /// </summary>
        public bool SetIcrwPass()
        {
            string DevRwPass = System.Text.Encoding.Default.GetString(_DevRwPass);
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
                DevRwPass = DevRwPass ?? "";
                // The stored code is decrypted before use, so Init must receive it in encrypted
                // form.
                DevRwPass = Gfunc.Decrypt(DevRwPass);

                // Powers the card before the first read; no other method here calls turn_on.
                if (turn_on(icdev) != 0)
                {
                    throw new ApplicationException("上电失败!");
                }

                System.Text.StringBuilder CardTestState = new System.Text.StringBuilder();
                // Reads seven bytes of the id field at 0x20, not the marker area, to judge whether
                // the card is blank.
                if (srd_4428(icdev, Convert.ToInt16("20", 16), Convert.ToInt16("7", 16), CardTestState) != 0)
                {
                    throw new ApplicationException("读卡数据失败!不能写卡!");
                }
                string sCardTestState = CardTestState.ToString();
                if (sCardTestState.Length > 7)
                    sCardTestState = sCardTestState.Substring(0, 7);

                byte[] ffBuf = { 0xff, 0xff, 0xff, 0xff };
                // Two states are accepted: the id field contains four 0xFF bytes and the code is
                // empty or FFFF, or the id field reads exactly CYDEVO and the code has four
                // characters. Example: a blank card with an empty code skips both inner checks,
                // while a card holding data with an empty code throws the already-issued error.
                if (CardTestState.ToString().IndexOf(System.Text.Encoding.Default.GetString(ffBuf)) < 0
                    || !(DevRwPass == "" || DevRwPass == "FFFF"))
                {
                    if (!(CardTestState.ToString() == "CYDEVO" && DevRwPass.Length == 4))
                    {
                        // A CYDEVO reading with no code configured gets its own message asking for
                        // the code to be set.
                        if (CardTestState.ToString() == "CYDEVO" && DevRwPass.Length == 0)
                        {
                            throw new ApplicationException("未在后台数据库中设置IC卡标识，请设置后再继续！");
                        }
                        throw new ApplicationException("已发卡或是不合法卡！请换卡");
                    }
                }

                int pwdCntr = 0;
                if (rsct_4428(icdev, out pwdCntr) < 0)
                {
                    throw new ApplicationException("读密码计数器失败!不能写卡!");
                }
                if (pwdCntr < 8)
                {
                    if (mCurrentInfo != null)
                    {
                        DialogResult loginResult = mCurrentInfo("你的IC卡操作密码尝试次数只有" + pwdCntr.ToString() + "次,少于正常的8次。可能是在其它设备上被错误读写。多次尝试不正确的密码可能导致IC卡报废。是否继续？");
                        if (loginResult == DialogResult.No)
                        {
                            ic_exit(icdev);
                            return false;
                        }
                    }
                }
                // An empty code is presented to the card as FFFF.
                if (DevRwPass.Length == 0)
                {
                    DevRwPass = "FFFF";
                }
                System.Text.StringBuilder stCmd1 = new System.Text.StringBuilder();
                stCmd1.Append(DevRwPass);
                System.Text.StringBuilder stCmd2 = new System.Text.StringBuilder();
                asc_hex(stCmd1, stCmd2, 2);
                byte[] data = System.Text.Encoding.Default.GetBytes(stCmd2.ToString());
                // The card must accept the configured code before it is replaced.
                if (csc_4428(icdev, 2, data) != 0)
                {
                    throw new ApplicationException("密码校验失败! 请确认后台数据库中的IC卡标识设置正确");
                }

                stCmd1.Remove(0, stCmd1.Length);
                stCmd1.Append("3624");
                stCmd2.Remove(0, stCmd2.Length);
                asc_hex(stCmd1, stCmd2, 2);
                data = System.Text.Encoding.Default.GetBytes(stCmd2.ToString());
                // Replaces the card's code with the fixed one that of_check_icrw_pass presents on
                // every later session.
                if (wsc_4428(icdev, 2, data) != 0)
                {
                    throw new ApplicationException("改密码失败!");
                }

                CardTestState.Remove(0, CardTestState.Length);
                CardTestState.Append("CYDEVO");
                byte[] bufCardTestState = System.Text.Encoding.Default.GetBytes(CardTestState.ToString());
                // The marker is written last, after the code change has succeeded.
                if (swr_4428(icdev, Convert.ToInt16("80", 16), Convert.ToInt16("7", 16), bufCardTestState) != 0)
                {
                    throw new ApplicationException("写卡失败!");
                }
                return true;
            }
            catch (Exception ex)
            {
                // Errors beep, close the reader and rethrow the same exception object; the finally
                // block below also runs ic_exit on every exit path.
                dv_beep(icdev, 20);
                ic_exit(icdev);
                throw ex;
            }
            finally
            {
                ic_exit(icdev);
            }
        }
        /// <summary>
        /// Writes cardNum into the 32-byte field at 0x87, right after the seven-byte marker area,
        /// once the card id matches cardId. Returns false if the user declines a prompt or the
        /// write fails, and throws on other failures. The finally block beeps and closes the reader
        /// on every path, success included.
        /// </summary>
        public bool SetCardNumber(string cardId, int cardNum)
        {
            string sCardID = cardId;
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
                if (!of_check_icrw_pass(icdev))
                {
                    ic_exit(icdev);
                    return false;
                }

                System.Text.StringBuilder stCardId = new System.Text.StringBuilder(33);
                if (srd_4428(icdev, Convert.ToInt16("20", 16), Convert.ToInt16("20", 16), stCardId) != 0)
                {
                    throw new ApplicationException("读卡号失败!不能写卡!");
                }
                string sCardNumber = stCardId.ToString();
                int j = sCardNumber.IndexOf('\0');
                if (j > 0)
                    sCardNumber = sCardNumber.Substring(0, j);
                sCardNumber = sCardNumber.TrimEnd(new char[] { '\0' });
                if (sCardNumber.Length >= 32)
                    sCardNumber = sCardNumber.Substring(0, 32);
                sCardNumber = Gfunc.Decrypt(sCardNumber).Trim();
                if (sCardNumber.Length > 0)
                    sCardNumber = sCardNumber.Remove(sCardNumber.Length - 1);
                sCardNumber = sCardNumber.PadLeft(32).Substring(0, 32).Trim();
                if (sCardNumber != sCardID)
                {
                    dv_beep(icdev, 20);
                    ic_exit(icdev);
                    throw new ApplicationException("读出的卡号和当前充值的卡号不一致,不能写卡!|" + sCardNumber);
                }

                string Buf;
                Buf = cardNum.ToString();
                Buf = Buf.PadRight(31) + "/";
                Buf = Gfunc.Encrypt(Buf);
                byte[] data = System.Text.Encoding.Default.GetBytes(Buf);
                // A failed write returns false instead of throwing, unlike the other setters.
                if (swr_4428(icdev, Convert.ToInt16("87", 16), Convert.ToInt16("20", 16), data) != 0)
                {
                    return false;
                }
            }
            finally
            {
                dv_beep(icdev, 20);
                ic_exit(icdev);
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Static, so it is set before any instance exists and _hDev can be initialised from it.
        /// </summary>
        private static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);

        /// <summary>
        /// 返回当前操作模式
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return "SLE4428";
        }

    }

}
