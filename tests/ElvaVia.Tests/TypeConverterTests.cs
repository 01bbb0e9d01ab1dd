using Xunit;

namespace ElvaVia.Tests
{
    public class TypeConverterTests
    {
        [Fact]
        public void KeyAndTextRoundTrip()
        {
            var logic = new LogicConverter();
            string text = (string)logic.ConvertTo(null, null, (int)Item.Logic.Logic_B, typeof(string));
            Assert.Equal("Logic_B", text);
            Assert.Equal((int)Item.Logic.Logic_B, logic.ConvertFrom(null, null, text));

            // The EtherCAT home modes are keyed by the number before ':'.
            var home = new EcatHomeModeConverter();
            string mode = (string)home.ConvertTo(null, null, 35, typeof(string));
            Assert.StartsWith("35:", mode);
            Assert.Equal(35, home.ConvertFrom(null, null, mode));
        }

        [Fact]
        public void UnknownKeyThrows()
        {
            Assert.Throws<System.Collections.Generic.KeyNotFoundException>(
                () => new PulseHomeModeConverter().ConvertTo(null, null, 99, typeof(string)));
        }
    }
}
