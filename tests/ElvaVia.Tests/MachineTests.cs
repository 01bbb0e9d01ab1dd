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
            // Clearing IsRunDeviceScan makes the DeviceLoad below scan this list instead of
            // reusing an earlier scan.
            Machine.Reset();
            // The only Win32_SystemDriver row names MLink3, so only MLink3 should get
            // IsDriverInstalled and a Driver, while SSCNET3 is marked installed from its PnP row
            // alone.
            Machine.UseDeviceList(
                @"Win32_PnPEntity | DeviceID=PCI\VEN_5032&DEV_0530&SUBSYS_A5305032&REV_01\4&0&0020",
                @"Win32_PnPEntity | DeviceID=PCI\VEN_5032&DEV_0540&SUBSYS_A5405032&REV_01\4&0&0030",
                @"Win32_PnPEntity | DeviceID=PCI\VEN_8086&DEV_10D3&SUBSYS_0000E000&REV_00\3&0&C8",
                @"Win32_PnPEntity | DeviceID=PCI\VEN_1000&DEV_0001&SUBSYS_5EC01016&REV_00\3&0&D0",   // a module-list row of no platform
                "Win32_SystemDriver | Name=MLink3");
            // StartDaemon sleeps 100 ms so the process is up before the scan; it is killed in
            // finally so that later tests do not see it.
            var daemon = Machine.StartDaemon("ceSDKDaemon");
            try
            {
                // Soft_EtherCAT's daemon does not run, so this scans and loads nothing.
                Assert.False(ZalmeRex.DeviceLoad(DevType.Soft_EtherCAT));
                // DeviceLoad returned false, yet the scan still marked platforms. OrderBy on the
                // enum sorts by numeric value, so the expected array is written in DevType order.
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

        /// <summary>
        /// The board scan called first in a fresh AppDomain, as a program may call it before any
        /// DeviceLoad: the installed platforms, then a DeviceLoad after it.
        /// </summary>
        public class ScanFirst : MarshalByRefObject
        {
            /// <summary>
            /// ScanFirst is a MarshalByRefObject, so Run executes in the new domain, and only the
            /// string array crosses back.
            /// </summary>
            public string[] Run()
            {
                // Called before any DeviceLoad in this domain.
                bool scanned = ZalmeRex.GetInstalledDeviceList();
                var installed = PlatformInfo.t.Platforms.List.Where(p => p.IsInstalled).Select(p => p.Type.ToString()).OrderBy(t => t).ToArray();
                bool loaded = ZalmeRex.DeviceLoad(DevType.MLink3);
                // The installed names are followed by "scan <result>" and then "MLink3 <loaded>
                // <any device>".
                return installed.Concat(new[] { $"scan {scanned}", $"MLink3 {loaded} {ZalmeRex.Devices.Count > 0}" }).ToArray();
            }
        }

        [Fact]
        public void TheScanOnItsOwnMarksTheShippedMachinesPlatforms()
        {
            // ApplicationBase points the domain at the test output folder, where the library and
            // the stubs live. Environment variables belong to the process, so it reads the shipped
            // list only if no test has left ELVAVIA_MACHINE set.
            var domain = AppDomain.CreateDomain("ScanFirst", null, new AppDomainSetup { ApplicationBase = Machine.Dir });
            try
            {
                var scan = (ScanFirst)domain.CreateInstanceAndUnwrap(typeof(ScanFirst).Assembly.FullName, typeof(ScanFirst).FullName);
                // Both sides are sorted by the same string OrderBy, so their orders match.
                var platforms = new[] { DevType.CNet, DevType.DAQ_DX, DevType.DAQ_LX, DevType.DAQ_SD, DevType.EtherCAT, DevType.MLink2,
                                        DevType.MLink3, DevType.PCI_Pulse, DevType.RTEX, DevType.SSCNET3 }.Select(t => t.ToString()).OrderBy(t => t);
                Assert.Equal(platforms.Concat(new[] { "scan True", "MLink3 True True" }), scan.Run());
            }
            finally { AppDomain.Unload(domain); }
        }

        [Fact]
        public void PlatformNotInstalledIsNotLoaded()
        {
            Machine.Reset();
            // RTEX has a driver row but no board row, so it is not installed and its load fails
            // without an error entry.
            Machine.UseDeviceList("Win32_SystemDriver | Name=RTEX");
            try
            {
                Assert.False(ZalmeRex.DeviceLoad(DevType.RTEX));
                Assert.Empty(ZalmeRex.devLoadErrorList);
                Assert.False(ZalmeRex.DeviceLoad(DevType.Soft_EtherCAT));
                // Single also checks that RTEX added no entry.
                Assert.Equal(DevLoadErrorEnum.DAEMON_NOT_RUNNING, ZalmeRex.devLoadErrorList.Single().error);
            }
            finally { Machine.UseDeviceList(null); }
        }

        [Fact]
        public void SaveWritesThePlatformFileThatLoadReadsOnlyWhereItExists()
        {
            string file = Path.Combine(Machine.Dir, "Data", "PlatformInfo.xml");
            string shipped = File.ReadAllText(file);
            try
            {
                // With the file gone, Save writes nothing; with an empty file present, Save fills
                // it with the catalogue.
                File.Delete(file);
                PlatformInfo.t.Save();
                Assert.False(File.Exists(file));

                File.WriteAllText(file, "");
                PlatformInfo.t.Save();
                Assert.Contains("WelredexEcatSdk.dll", File.ReadAllText(file));
            }
            finally { File.WriteAllText(file, shipped); }
        }

        [Fact]
        public void IniValuesAreWrittenAndReadBack()
        {
            string path = Path.Combine(Path.GetTempPath(), "elvavia-test.ini");
            // A missing key reads back as an empty string.
            File.WriteAllText(path, "[Axis]\nSpeed = 100\n");
            var ini = new Ini(path);
            Assert.Equal("100", ini.GetIniValue("Axis", "Speed"));
            Assert.Equal("", ini.GetIniValue("Axis", "Accel"));

            // Changes an existing key, adds a key to an existing section and creates a new
            // section. A second Ini on the same path then reads Home, so the values reached the
            // file.
            ini.SetIniValue("Axis", "Accel", "250");
            ini.SetIniValue("Axis", "Speed", "120");
            ini.SetIniValue("Home", "Mode", "2");
            Assert.Equal("120", ini.GetIniValue("Axis", "Speed"));
            Assert.Equal(new[] { "Speed=120", "Accel=250" }, ini.GetIniValueMulti("Axis").Where(x => x != "").ToArray());
            Assert.Equal("2", new Ini(path).GetIniValue("Home", "Mode"));
        }
    }
}
