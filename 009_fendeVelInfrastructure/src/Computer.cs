/*
 * Gathers a snapshot of machine details from WMI and the environment, and offers static helpers
 * that hide or restore the taskbar shell windows through user32 calls. A single Computer instance,
 * created on first access to Instance, runs every private Get method once in its constructor, so
 * the properties keep the values read at that moment. The instance-level readers take the first
 * matching WMI object and return the literal "unknow" when anything throws. DisableWindowsFunc
 * changes window visibility, screen-saver system parameters and task-key blocking together, and
 * logs failures instead of rethrowing them.
 */
using System;
using System.Management;
using System.Runtime.InteropServices;

namespace fendeVel.Infrastructure
{
    /// <summary>
    /// 计算机信息类
    /// </summary>
    public class Computer
    {
        /// <summary>
        /// ShowWindow command values: 0 hides a window and 5 restores it.
        /// </summary>
        private const int SW_HIDE = 0x0;
        private const int SW_RESTORE = 0x5;

        [DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
        public static extern IntPtr GetForegroundWindow();

        /// <summary>
        /// ANSI variant that takes a class name and a window title.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr FindWindowA(string lp1, string lp2);

        [DllImport("user32.dll")]
        public static extern IntPtr ShowWindow(IntPtr hWnd, int nCmdShow);

        /// <summary>
        /// Searches the children of hWnd1, starting after the child hWnd2; passing 0 starts from
        /// the first child.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr FindWindowExA(IntPtr hWnd1, int hWnd2, string lpsz1, string lpsz2);
        [DllImport("user32.dll")]
        private static extern ulong SystemParametersInfoA(int uAction, int uParam, int lpvParam, int fuWinIni);

        /// <summary>
        /// Native export that turns task-key blocking on or off, with an optional beep; only its
        /// signature is visible here.
        /// </summary>
        [DllImport("TaskKeyDll.dll")]
        private static extern bool DisableTaskKeys(bool bDisable, bool bBeep);

        [DllImport("User32.dll")]
        private static extern int FindWindow(string ClassName, string WindowName);

        /// <summary>
        /// Overload of ShowWindow chosen when the handle is an int, such as the result of the
        /// FindWindow declared above; IntPtr handles bind to the other declaration.
        /// </summary>
        [DllImport("User32.dll")]
        private static extern int ShowWindow(int handle, int cmdShow);

        /// <summary>
        /// These properties are assigned only in the private constructor, so callers see them as
        /// read-only.
        /// </summary>
        public string CPU_ID { private set; get; }
        public string MacAddress { private set; get; }
        public string Disk_ID { private set; get; }
        public string IpAddress { private set; get; }
        public string LoginOperationUserName { private set; get; }
        public string ComputerName { private set; get; }
        public string SystemType { private set; get; }
        public string TotalPhysicalMemory { private set; get; }

        private static Computer _instance = null;
        private static object _locker = new object();
        public static Computer Instance
        {
            get
            {
                // Every read takes _locker, so only one thread can create the instance; the first
                // caller pays for all the WMI queries the constructor runs.
                lock (_locker)
                {
                    if (_instance == null)
                    {
                        lock (_locker)
                        {
                            _instance = new Computer();
                        }
                    }
                }

                return _instance;
            }
        }


        /// <summary>
        /// Each reader catches its own exceptions, so a failing WMI query yields "unknow" for that
        /// property and never aborts construction.
        /// </summary>
        private Computer()
        {
            CPU_ID = GetCpuID();
            MacAddress = GetMacAddress();
            Disk_ID = GetDisk_ID();
            IpAddress = GetIpAddress();
            LoginOperationUserName = GetOperationSystemLoginUserName();
            SystemType = GetSystemType();
            TotalPhysicalMemory = GetTotalPhysicalMemory();
            ComputerName = GetComputerName();
        }

        // 不起任何作用
        public void Refresh()
        {

        }

        /// <summary> 　 
        /// 获取CPU序列号 　 
        /// </summary> 　 
        /// <returns>string</returns> 
        string GetCpuID()
        {
            try
            {
                string cpuInfo = "";//cpu序列号 　　
                using (ManagementClass mc = new ManagementClass("Win32_Processor"))
                {
                    ManagementObjectCollection moc = mc.GetInstances();
                    foreach (ManagementObject mo in moc)
                    {
                        // Only the first processor is read. A null ProcessorId makes ToString
                        // throw, and the catch turns that into "unknow".
                        cpuInfo = mo.Properties["ProcessorId"].Value.ToString();
                        break;
                    }
                    moc.Dispose();
                }
                return cpuInfo;
            }
            catch (Exception)
            {
                return "unknow";
            }
        }

        /// <summary> 　　
        /// 获取网卡硬件地址 　　
        /// </summary> 　　
        /// <returns>string</returns> 
        string GetMacAddress()
        {
            string mac = "";
            try
            {
                using (ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration"))
                {
                    ManagementObjectCollection moc = mc.GetInstances();
                    foreach (ManagementObject mo in moc)
                    {
                        // Adapters without IP enabled are skipped. A null IPEnabled value makes
                        // the cast throw, which yields "unknow".
                        if ((bool)mo["IPEnabled"] == true)
                        {
                            mac = mo["MacAddress"].ToString();
                            break;
                        }
                    }
                    moc.Dispose();
                }
            }
            catch (Exception)
            {
                mac = "unknow";
            }

            return mac;
        }

        /// <summary>
        /// 获取IP地址
        /// </summary>
        string GetIpAddress()
        {
            string st = "";
            try
            {
                using (ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration"))
                {
                    ManagementObjectCollection moc = mc.GetInstances();
                    foreach (ManagementObject mo in moc)
                    {
                        if ((bool)mo["IPEnabled"] == true)
                        {
                            Array ar;
                            // IpAddress is an array that can hold several addresses, for example
                            // both IPv4 and IPv6; only element 0 is returned. A null array makes
                            // GetValue throw, which yields "unknow".
                            ar = (System.Array)(mo.Properties["IpAddress"].Value);
                            st = ar.GetValue(0).ToString();
                            break;
                        }
                    }
                    moc.Dispose();
                }
            }
            catch (Exception)
            {
                st = "unknow";
            }
            return st;
        }

        /// <summary> 　　
        /// 获取硬盘ID 　　
        /// </summary> 　　
        /// <returns>string</returns> 
        string GetDisk_ID()
        {
            string HDid = "";
            try
            {
                using (ManagementClass mc = new ManagementClass("Win32_DiskDrive"))
                {
                    ManagementObjectCollection moc = mc.GetInstances();
                    foreach (ManagementObject mo in moc)
                    {
                        // This is a direct cast rather than ToString, so a null SerialNumber makes
                        // the method return null rather than "unknow". With no disk instances it
                        // returns the initial empty string.
                        HDid = (string)mo.Properties["SerialNumber"].Value;
                        break;
                    }
                    moc.Dispose();
                }
            }
            catch (Exception)
            {
                HDid = "unknow";
            }
            return HDid;
        }
       
        /// <summary>
        /// 获取操作系统的登录用户名
        /// </summary>
        /// <returns>string</returns>
        string GetOperationSystemLoginUserName()
        {
            try
            {
                string username = "";
                using (ManagementClass mc = new ManagementClass("Win32_ComputerSystem"))
                {
                    ManagementObjectCollection moc = mc.GetInstances();
                    foreach (ManagementObject mo in moc)
                    {
                        // UserName can be null, for example when nobody is logged on
                        // interactively; ToString then throws and the catch returns "unknow".
                        username = mo["UserName"].ToString();
                        break;
                    }
                    moc.Dispose();
                }
                return username;
            }
            catch (Exception)
            {
                return "unknow";
            }
        }

        /// <summary>
        /// 获取操作系统类型
        /// </summary>
        string GetSystemType()
        {
            string st = "";
            try
            {
                using (ManagementClass mc = new ManagementClass("Win32_ComputerSystem"))
                {
                    ManagementObjectCollection moc = mc.GetInstances();
                    foreach (ManagementObject mo in moc)
                    {
                        st = mo["SystemType"].ToString();
                        break;
                    }
                    moc.Dispose();
                }
            }
            catch (Exception)
            {
                st = "unknow";
            }
            return st;
        }

        /// <summary>
        /// 获取物理内存
        /// </summary>
        string GetTotalPhysicalMemory()
        {
            try
            {
                string st = "";
                using (ManagementClass mc = new ManagementClass("Win32_ComputerSystem"))
                {
                    ManagementObjectCollection moc = mc.GetInstances();
                    foreach (ManagementObject mo in moc)
                    {
                        // The value is the memory size in bytes as a decimal string; for example,
                        // 8 GiB gives "8589934592".
                        st = mo["TotalPhysicalMemory"].ToString();
                        break;
                    }
                    moc.Dispose();
                }
                return st;
            }
            catch (Exception)
            {
                return ("unknow");
            }
        }

        
        /// <summary>
        /// 获取计算机名
        /// </summary>
        string GetComputerName()
        {
            try
            {
                // GetEnvironmentVariable returns null when the variable is not set, so this can
                // yield null rather than "unknow".
                return System.Environment.GetEnvironmentVariable("ComputerName");
            }
            catch (Exception)
            {
                return "unknow";
            }
        }

        /// <summary>
        /// 获取操作系统位数
        /// </summary>
        public static string GetOperationSystemBit()
        {
            // Unlike the instance readers, this is static and returns an empty string on failure
            // or when there are no rows.
            try
            {
                string Address = string.Empty;
                ConnectionOptions op = new ConnectionOptions();
                ManagementScope ms = new ManagementScope(@"\\localhost", op);
                ObjectQuery oq = new ObjectQuery("select AddressWidth from Win32_Processor");
                ManagementObjectSearcher mos = new ManagementObjectSearcher(ms, oq);
                ManagementObjectCollection moc = mos.Get();
                foreach (ManagementObject mo in moc)
                {
                    // The loop does not break, so on a machine with several processors the last
                    // row's AddressWidth wins, for example "64".
                    Address = mo["AddressWidth"].ToString();
                }

                return Address;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 禁用windows功能
        /// </summary>
        public static void DisableWindowsFunc(bool isDisable)
        {
            // isDisable true hides the tray and its button and blocks task keys; false reverses
            // each step. Both branches make the same calls in the same order and differ only in
            // the show command, the uParam values and the DisableTaskKeys flags.
            try
            {
                IntPtr handle;
                IntPtr edit;

                string shellClass = "Shell_TrayWnd";
                string buttonClass = "Button";
                int SW_HIDE = 0;
                int SW_RESTORE = 5;
                int SPI_SETSCREENSAVETIMEOUT = 36;
                int SPI_SETSCREENSAVERRUNNING = 97;//锁屏
                /*SW_HIDE：隐藏SW_SHOW:显示*/
                if (!isDisable)
                {
                    /*如果参数为假*/
                    handle = FindWindowA(shellClass, string.Empty);
                    ShowWindow(handle, SW_RESTORE);
                    handle = FindWindowA(shellClass, string.Empty);
                    // Looks up the Button child inside the tray window found above. That handle is
                    // looked up a second time just before this call instead of reusing the first
                    // result.
                    edit = FindWindowExA(handle, 0, buttonClass, string.Empty);
                    ShowWindow(edit, SW_RESTORE);
                    // FindWindow with a null title matches any title, whereas FindWindowA above
                    // passes an empty title. FindWindow searches only top-level windows, so the
                    // next line looks for a top-level Button window, not the tray's child.
                    ShowWindow(FindWindow("Shell_TrayWnd", null), 5);/*SW_SHOW=5,显示任务栏 */
                    ShowWindow(FindWindow("Button", null), 5);/*SW_SHOW=5,显示任务栏上的Start按钮 */
                    // uParam is 0 here and 1 in the disabling branch. fuWinIni 0 means the change
                    // is not written to the user profile.
                    SystemParametersInfoA(SPI_SETSCREENSAVERRUNNING, 0, 1, 0);
                    SystemParametersInfoA(SPI_SETSCREENSAVETIMEOUT, 0, 1, 0);
                    // DisableTaskKeys runs last, so if the native library cannot be loaded, the
                    // window and system-parameter changes have already been applied before the
                    // exception reaches the catch.
                    DisableTaskKeys(false, false);
                }
                else
                {
                    /*如果参数为真*/
                    handle = FindWindowA(shellClass, string.Empty);
                    ShowWindow(handle, SW_HIDE);
                    handle = FindWindowA(shellClass, string.Empty);
                    edit = FindWindowExA(handle, 0, buttonClass, string.Empty);
                    ShowWindow(edit, SW_HIDE);
                    ShowWindow(FindWindow("Shell_TrayWnd", null), 0);/*SW_HIDE=0,隐藏任务栏 */
                    ShowWindow(FindWindow("Button", null), 0);/*SW_HIDE=0,隐藏任务栏上的开始按钮 */
                    SystemParametersInfoA(SPI_SETSCREENSAVERRUNNING, 1, 1, 0);
                    SystemParametersInfoA(SPI_SETSCREENSAVETIMEOUT, 1, 1, 0);
                    DisableTaskKeys(true, true);
                }
            }
            catch (System.Exception ex)
            {
                // Any failure, including a missing native library, is only logged through the
                // "Main" logger; callers get no signal that the call failed.
                LogHelper.GetLogger("Main").Error("屏蔽Windows功能出错" + ex.Message);
            }
        }

        /// <summary>
        /// Hides the tray and the top-level Button window through the null-title FindWindow path
        /// only, without touching screen-saver settings or task keys.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            ShowWindow(FindWindow("Shell_TrayWnd", null), 0);/*SW_HIDE=0,隐藏任务栏 */
            ShowWindow(FindWindow("Button", null), 0);/*SW_HIDE=0,隐藏任务栏上的开始按钮 */
        }

        /// <summary>
        /// Shows the same two windows again with command 5, again leaving screen-saver settings and
        /// task keys alone.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            ShowWindow(FindWindow("Shell_TrayWnd", null), 5);/*SW_SHOW=5,显示任务栏 */
            ShowWindow(FindWindow("Button", null), 5);/*SW_SHOW=5,显示任务栏上的Start按钮 */
        }
    }
}
