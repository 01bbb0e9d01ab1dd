/*
 * Checks the catalogue that PlatformInfo.t loads from the shipped file and how child device types
 * relate to it.
 */
using System.Linq;
using Xunit;

namespace ElvaVia.Tests
{
    public class PlatformInfoTests
    {
        [Fact]
        public void ShippedCatalogueFillsDicPlatform()
        {
            var info = PlatformInfo.t;
            Assert.NotNull(info);
            foreach (var type in new[] { DevType.PCI_Pulse, DevType.EtherCAT, DevType.Soft_EtherCAT, DevType.cEIP,
                                         DevType.MLink2, DevType.MLink3, DevType.RTEX, DevType.SSCNET3, DevType.CNet,
                                         DevType.DAQ_SD, DevType.DAQ_LX, DevType.DAQ_DX })
            {
                Assert.True(info.dicPlatform.ContainsKey(type), type.ToString());
                Assert.Equal(type.ToString(), info.dicPlatform[type].Name);
                Assert.NotEmpty(info.dicPlatform[type].Drivers.Driver);
            }
            Assert.Equal("WelredexEcatSdk.dll", info.dicPlatform[DevType.EtherCAT].DLL);
            // Equal counts show that each list entry has its own dictionary key.
            Assert.Equal(info.Platforms.List.Count, info.dicPlatform.Count);
        }

        [Fact]
        public void ChildTypesShareTheirPlatform()
        {
            // Each child type is its platform's value plus 20.
            Assert.Equal((int)DevType.PCI_Pulse + 20, (int)DevType.PCI_Pulse_ALL);
            Assert.Equal((int)DevType.cEIP + 20, (int)DevType.ceCM01A);
            Assert.Equal((int)DevType.RTEX + 20, (int)DevType.RTEX_Slave);
            // No dictionary key is above 20, so child types have no entry of their own.
            Assert.True(PlatformInfo.t.dicPlatform.Keys.All(k => (int)k <= 20));
        }
    }
}
