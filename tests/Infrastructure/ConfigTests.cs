/*
 * Checks two Gfunc helpers. Config values are saved and read back, with a key lookup that ignores
 * case and a default for absent keys. DES and character-shift encryption must each change a string
 * and then restore it exactly.
 */
using fendeVel.Infrastructure;
using Xunit;

namespace fendeVel.Tests.Infrastructure
{
    [Collection("Global")]
    public class ConfigTests
    {
        [Fact]
        public void SettingSavedInExeConfigIsReadBackIgnoringCase()
        {
            Gfunc.SaveConfigValue("probe_setting", "v1");
            Assert.Equal("v1", Gfunc.GetConfigValue("PROBE_SETTING", "default"));
            // Saving the same key again overwrites the value, so the next read returns v2 rather
            // than v1.
            Gfunc.SaveConfigValue("probe_setting", "v2");
            Assert.Equal("v2", Gfunc.GetConfigValue("probe_setting", "default"));
            Assert.Equal("default", Gfunc.GetConfigValue("no_such_setting", "default"));
        }

        [Fact]
        public void DesAndCharShiftRoundTrips()
        {
            string des = Gfunc.DESEncrypt("sa-password");
            Assert.NotEqual("sa-password", des);
            Assert.Equal("sa-password", Gfunc.DESDecrypt(des));
            string shifted = Gfunc.Encrypt("00012345");
            Assert.NotEqual("00012345", shifted);
            Assert.Equal("00012345", Gfunc.Decrypt(shifted));
        }
    }
}
