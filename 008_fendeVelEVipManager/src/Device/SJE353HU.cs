/*
 * Drives a magnetic card reader through the native ICcard_dll.dll, passing track data as strings
 * by reference. InitMag stores the port and baud rate, OpenMag turns them into a settings string
 * for Init_com, and CloseMag calls close_com.
 */
using System;
using System.Runtime.InteropServices;

namespace fendeVel.EVipManager.Device
{
    public class SJE353HU:MagReadWriter
    {
        private string _port;
        private int _baudrate;

        [DllImport("ICcard_dll.dll")]
        public static extern int Init_com(string sett);

        [DllImport("ICcard_dll.dll")]
        public static extern int Wcard(ref string wdata, int track);

        [DllImport("ICcard_dll.dll")]
        public static extern int Rcard(ref string rdata, int track);

        [DllImport("ICcard_dll.dll")]
        public static extern void close_com();

        public Int64 InitMag(string port, int baudrate)
        {
            _port = port;
            _baudrate = baudrate;
            return 1;
        }

        public Int64 OpenMag()
        {
            Int64 lngstat = 0;
            string sett = "";

            // Uses only the final character of the port name, so "COM3" at 9600 baud gives
            // "3,9600,N,8,1".
            sett += _port.Substring(_port.Length - 1, 1) + ',' + fendeVel.Infrastructure.SIString.TryStr(_baudrate) + ",N,8,1";
            lngstat = Init_com(sett);
            return lngstat;
        }

        /// <summary>
        /// Passes any track number to Rcard without a range check. If the native call throws, the
        /// exception is logged and 1, the starting value, is returned.
        /// </summary>
        public Int64 ReadMag(Int64 track, ref string data)
        {
            Int64 lngstat = 1;
            try
            {
                lngstat = Rcard(ref data, fendeVel.Infrastructure.SIString.TryInt(track));
            }
            catch (Exception ex)
            {
                fendeVel.Infrastructure.Gfunc.WriteErrorLog(ex.ToString());
            }
            return lngstat;
        }

        /// <summary>
        /// Rejects tracks outside 1–5 with -1 before any native call; a native exception is logged
        /// and 1 is returned.
        /// </summary>
        public Int64 WriteMag(Int64 track, string data)
        {
            Int64 lngstat = 1;
            if (track > 5 || track < 1) return -1;
            try
            {
                lngstat = Wcard(ref data, fendeVel.Infrastructure.SIString.TryInt(track));
            }
            catch (Exception ex)
            {
                fendeVel.Infrastructure.Gfunc.WriteErrorLog(ex.ToString());
            }
            return lngstat;
        }

        /// <summary>
        /// Calls close_com to release the serial port opened by Init_com.
        /// </summary>
        public Int64 CloseMag()
        {
            Int64 lngstat = 1;
            close_com();
            return lngstat;
        }
         
    }
}
