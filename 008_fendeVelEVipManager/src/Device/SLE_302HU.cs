/*
 * Drives a magnetic card reader through ICcard_dll.dll, exchanging track data through
 * StringBuilder buffers rather than ref strings. InitMag stores the port and baud rate for
 * OpenMag. OpenMag builds the Init_com settings string from the last character of the port name,
 * the baud rate and the fixed "N,8,1" suffix, so "COM2" at 9600 gives "2,9600,N,8,1". CloseMag
 * calls close_com and always returns 1.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace fendeVel.EVipManager.Device
{
    public class SLE_302HU:MagReadWriter
    {
        private string _port;
        private int _baudrate;

        [DllImport("ICcard_dll.dll")]
        public static extern int Init_com(string sett);

        [DllImport("ICcard_dll.dll")]
        public static extern int Wcard(StringBuilder wdata, int track);

        [DllImport("ICcard_dll.dll")]
        public static extern int Rcard(StringBuilder rdata, int track);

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
            string sett = "";
            sett += _port.Substring(_port.Length - 1, 1) + ',' + fendeVel.Infrastructure.SIString.TryStr(_baudrate) + ",N,8,1";
            Int64 lngstat = Init_com(sett);
            return lngstat;
        }

        /// <summary>
        /// Accepts any track number. On a native exception the error is logged, data keeps its
        /// previous value and 1 is returned.
        /// </summary>
        public Int64 ReadMag(Int64 track, ref string data)
        {
            Int64 lngstat = 1;
            try
            {
                // The builder is given a capacity that bounds how much track data
                // the driver can return through it.
                StringBuilder rdata = new StringBuilder(1024);
                lngstat = Rcard(rdata, fendeVel.Infrastructure.SIString.TryInt(track));
                data = rdata.ToString();
            }
            catch (Exception ex)
            {
                fendeVel.Infrastructure.Gfunc.WriteErrorLog(ex.ToString());
            }
            return lngstat;
        }

        /// <summary>
        /// Tracks outside 1–5 return -1 before any native call; otherwise the data is copied into a
        /// StringBuilder for Wcard, and a native exception is logged with 1 returned.
        /// </summary>
        public Int64 WriteMag(Int64 track, string data)
        {
            Int64 lngstat = 1; 
            if (track > 5 || track < 1) return -1;
            try
            {
                StringBuilder wdata = new StringBuilder(data);
                lngstat = Wcard(wdata, fendeVel.Infrastructure.SIString.TryInt(track));
            }
            catch (Exception ex)
            {
                fendeVel.Infrastructure.Gfunc.WriteErrorLog(ex.ToString());
            }
            return lngstat;
        }

        public Int64 CloseMag()
        {
            close_com();
            return 1;
        }
         

    }
}
