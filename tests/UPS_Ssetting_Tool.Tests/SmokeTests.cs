using Xunit;

namespace UPS_Ssetting_Tool.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void Crc()
        {
            byte[] Frame = { 0xFF, 0x03, 0xE0, 0x90, 0x00, 0x10 };
            Privinix.JbusTool.AddCrc(ref Frame);
            Assert.Equal(new byte[] { 0xFF, 0x03, 0xE0, 0x90, 0x00, 0x10, 0x66, 0x35 }, Frame);
        }
    }
}
