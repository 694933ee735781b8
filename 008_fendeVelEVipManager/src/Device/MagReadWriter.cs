/*
 * Track device contract: init, open, read a track into a ref string, write, close; each returns
 * long.
 */
namespace fendeVel.EVipManager.Device
{
    public interface MagReadWriter
    {
        long InitMag(string port, int baudrate);
        long OpenMag();
        long ReadMag(long track, ref string data);
        long WriteMag(long track, string data);
        long CloseMag();
    }
}
