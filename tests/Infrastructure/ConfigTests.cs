using fendeVel.Infrastructure;
using Xunit;

namespace fendeVel.Tests.Infrastructure
{
    public class ConfigTests
    {
        [Fact]
        public void DesRoundTrip()
        {
            string enc = Gfunc.DESEncrypt("sa-password");
            Assert.NotEqual("sa-password", enc);
            Assert.Equal("sa-password", Gfunc.DESDecrypt(enc));
        }
    }
}
