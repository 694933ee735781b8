/*
 * Drives a magnetic card reader/writer through the native HCE300_API.dll. InitMag only stores the
 * port and baud rate, and OpenMag must follow it. OpenMag takes a port number from the stored
 * name, opens the device and forces track 2 density and record format to 0; the stored baud rate
 * is never passed on. ReadMag and WriteMag accept tracks 1 to 5 and return the native status
 * unchanged, and CloseMag closes the device.
 */
using System;
using System.Runtime.InteropServices;

namespace fendeVel.EVipManager.Device
{
    /// <summary>
    /// 磁卡读写器
    /// </summary>
    public class HCE_300U:MagReadWriter
    {
        private string _port;
        private int _baudrate;

        [DllImport("HCE300_API.dll")]
        public static extern Int64 HCE300_Open(Int64 ComPort);

        [DllImport("HCE300_API.dll")]
        public static extern Int64 HCE300_Close();

        [DllImport("HCE300_API.dll")]
        public static extern Int64 HCE300_Reset(Int64 ResetWay);

        [DllImport("HCE300_API.dll")]
        public static extern Int64 HCE300_Read(Int64 InTrackNo, ref string InReadBuf);

        [DllImport("HCE300_API.dll")]
        public static extern Int64 HCE300_Write(Int64 InTrackNo, ref string InWriteData);

        [DllImport("HCE300_API.dll")]
        public static extern Int64 HCE300_GetLastStatus();

        [DllImport("HCE300_API.dll")]
        public static extern Int64 HCE300_SetTrack2Density(Int64 InBPI);

        [DllImport("HCE300_API.dll")]
        public static extern Int64 HCE300_SetRecordFormat(Int64 InFormat);

        [DllImport("HCE300_API.dll")]
        public static extern Int64 HCE300_SetShowDialog(Int64 InFlag);

        [DllImport("HCE300_API.dll")]
        public static extern Int64 HCE300_SetDeviceType(Int64 InType);

        [DllImport("HCE300_API.dll")]
        public static extern Int64 HCE300_GetDeviceType();

        [DllImport("HCE300_API.dll")]
        public static extern Int64 HCE300_GetTrack2Density();

        [DllImport("HCE300_API.dll")]
        public static extern Int64 HCE300_GetRecordFormat();

        /// <summary>
        /// Stores settings only and always returns 1; nothing touches the device until OpenMag.
        /// </summary>
        public Int64 InitMag(string port, int baudrate)
        {
            _port = port;
            _baudrate = baudrate;
            return 1;
        }

        public Int64 OpenMag()
        {
            Int64 lngstat = 0;
            int port = 0;
            // The name must start with "COM" and the rest must convert to a number from 1 to 9.
            // For example, "COM3" opens port 3, while "COM10" gives 10 and returns -1 without
            // calling the device.
            if (_port.Substring(0, 3) != "COM")
            {
                return -1;
            }
            port = fendeVel.Infrastructure.SIString.TryInt(_port.Substring(3));
            if (port < 1 || port>9) 
            {
                return -1;
            }
            try
            {
                // Each step returns at once on a nonzero status, so 0 means the open and both
                // settings succeeded; the SetShowDialog result is not checked.
                lngstat = HCE300_Open(port);
                if (lngstat != 0) return lngstat;
                lngstat = HCE300_SetTrack2Density(0);       //打开串口后，强制使用密度0，防止意外错误
                if (lngstat != 0) return lngstat;
                lngstat = HCE300_SetRecordFormat(0);        //打开串口后，强制使用标准记录，防止意外错误
                if (lngstat != 0) return lngstat;
                HCE300_SetShowDialog(1);
            }
            catch(Exception )
            {
                lngstat = -1;
            }
            // A native exception is reported as -1; otherwise the last status is returned.
            return lngstat;
        }

        public Int64 ReadMag(Int64 track, ref string data)
        {
            Int64 lngstat = 1;
            string strBuffer = "";
            // Tracks outside 1–5 return -1 and leave data unchanged.
            if (track > 5 || track < 1) return -1;
            // Makes the string passed by reference 512 characters long; the Trim below removes any
            // padding spaces left around the returned data.
            strBuffer = strBuffer.PadLeft(512, ' ');
            lngstat = HCE300_Read(track, ref strBuffer);
            
            //返回数据
            data = strBuffer.Trim();
            return lngstat;

        }

        /// <summary>
        /// Uses the same 1–5 track range as ReadMag and returns the native write status.
        /// </summary>
        public Int64 WriteMag(Int64 trace, string data)
        {
            Int64 lngstat = 1;
            if (trace > 5 || trace < 1) return -1;
            return lngstat = HCE300_Write(trace, ref data);
        }

        public Int64 CloseMag()
        {
            Int64 lngstat = 1;
            //关闭串口
            return lngstat = HCE300_Close();
        }
 
    }
}
