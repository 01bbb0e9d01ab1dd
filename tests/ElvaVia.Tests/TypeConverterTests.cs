/*
 * Checks the converters that turn stored integer keys into display text and back, the converters
 * the property grid picks for two Info_Axis_Pulse settings, and the KeyNotFoundException thrown
 * for a key a converter lacks.
 */
using System.ComponentModel;
using Xunit;

namespace ElvaVia.Tests
{
    public class TypeConverterTests
    {
        [Fact]
        public void KeyAndTextRoundTrip()
        {
            var logic = new LogicConverter();
            // The enum value is converted to its name and back to the same integer, with no
            // context or culture passed.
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
        public void PulseAxisEnableSettingsShowEnableAndDisableInAPropertyGrid()
        {
            var grid = TypeDescriptor.GetProperties(typeof(Info_Axis_Pulse));
            foreach (var name in new[] { "Input_IsReverse", "Input_IsSpeedCheck" })
            {
                // The converter is taken from the property descriptor, so it is the one a property
                // grid would use for that setting; 1 shows as Enable and 0 as Disable.
                var converter = grid[name].Converter;
                Assert.Equal(("Enable", "Disable"), (converter.ConvertToString(1), converter.ConvertToString(0)));
                Assert.True(converter.GetStandardValuesSupported());
            }
        }

        [Fact]
        public void UnknownKeyThrows()
        {
            // 99 is not a key of PulseHomeModeConverter, so ConvertTo throws instead of returning
            // text.
            Assert.Throws<System.Collections.Generic.KeyNotFoundException>(
                () => new PulseHomeModeConverter().ConvertTo(null, null, 99, typeof(string)));
        }
    }
}
