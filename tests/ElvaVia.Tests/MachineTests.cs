using System;
using System.IO;
using System.Linq;
using Xunit;

namespace ElvaVia.Tests
{
    public class MachineTests
    {
        [Fact]
        public void ScanMarksListedBoardsAndDaemons()
        {
            Machine.Reset();
            Machine.UseDeviceList(
                @"Win32_PnPEntity | DeviceID=PCI\VEN_5032&DEV_0530&SUBSYS_A5305032&REV_01\4&0&0020",
                @"Win32_PnPEntity | DeviceID=PCI\VEN_5032&DEV_0540&SUBSYS_A5405032&REV_01\4&0&0030",
                @"Win32_PnPEntity | DeviceID=PCI\VEN_8086&DEV_10D3&SUBSYS_0000E000&REV_00\3&0&C8",
                "Win32_SystemDriver | Name=MLink3");
            var daemon = Machine.StartDaemon("ceSDKDaemon");
            try
            {
                // Soft_EtherCAT's daemon does not run, so this scans and loads nothing.
                Assert.False(ZalmeRex.DeviceLoad(DevType.Soft_EtherCAT));
                var installed = PlatformInfo.t.Platforms.List.Where(p => p.IsInstalled).Select(p => p.Type).OrderBy(t => t);
                Assert.Equal(new[] { DevType.cEIP, DevType.MLink3, DevType.SSCNET3 }, installed.ToArray());
                Assert.True(PlatformInfo.t.dicPlatform[DevType.MLink3].IsDriverInstalled);
                Assert.Equal("MLink3", PlatformInfo.t.dicPlatform[DevType.MLink3].Driver);
                Assert.False(PlatformInfo.t.dicPlatform[DevType.SSCNET3].IsDriverInstalled);
            }
            finally
            {
                Machine.Stop(daemon);
                Machine.UseDeviceList(null);
            }
        }

        [Fact]
        public void PlatformNotInstalledIsNotLoaded()
        {
            Machine.Reset();
            Machine.UseDeviceList("Win32_SystemDriver | Name=RTEX");
            try
            {
                Assert.False(ZalmeRex.DeviceLoad(DevType.RTEX));
                Assert.Empty(ZalmeRex.devLoadErrorList);
                Assert.False(ZalmeRex.DeviceLoad(DevType.Soft_EtherCAT));
                Assert.Equal(DevLoadErrorEnum.DAEMON_NOT_RUNNING, ZalmeRex.devLoadErrorList.Single().error);
            }
            finally { Machine.UseDeviceList(null); }
        }

        [Fact]
        public void SaveWritesEquipConfigOnlyWhereItExists()
        {
            string equip = Path.Combine(Machine.Dir, "Data", "EquipConfig.xml");
            File.Delete(equip);
            PlatformInfo.t.Save();
            Assert.False(File.Exists(equip));

            File.WriteAllText(equip, "");
            try
            {
                PlatformInfo.t.Save();
                Assert.Contains("WelredexEcatSdk.dll", File.ReadAllText(equip));
            }
            finally { File.Delete(equip); }
        }

        [Fact]
        public void IniValuesAreWrittenAndReadBack()
        {
            string path = Path.Combine(Path.GetTempPath(), "elvavia-test.ini");
            File.WriteAllText(path, "[Axis]\nSpeed = 100\n");
            var ini = new Ini(path);
            Assert.Equal("100", ini.GetIniValue("Axis", "Speed"));
            Assert.Equal("", ini.GetIniValue("Axis", "Accel"));

            ini.SetIniValue("Axis", "Accel", "250");
            ini.SetIniValue("Axis", "Speed", "120");
            ini.SetIniValue("Home", "Mode", "2");
            Assert.Equal("120", ini.GetIniValue("Axis", "Speed"));
            Assert.Equal(new[] { "Speed=120", "Accel=250" }, ini.GetIniValueMulti("Axis").Where(x => x != "").ToArray());
            Assert.Equal("2", new Ini(path).GetIniValue("Home", "Mode"));
        }
    }
}
