/*
 * Runs DeviceLoad(DevType.ALL) in a separate AppDomain whose folder holds only the library, the
 * test assembly, System.Management.dll and machine.txt. It checks that each platform tried reports
 * DLL_NOT_FOUND while the load still returns true with no devices. NoDriverLoader is created
 * inside that domain and returns its results as strings.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace ElvaVia.Tests
{
    public class DeviceLoadTests
    {
        /// <summary>
        /// Loads in an AppDomain whose folder holds the library and the WMI stand-in but no driver
        /// stand-in, as on a PC whose drivers are missing.
        /// </summary>
        public class NoDriverLoader : MarshalByRefObject
        {
            /// <summary>
            /// Each load error becomes a type and error line, and the result and device count
            /// always come last, so the test can split them off.
            /// </summary>
            public string[] LoadAll()
            {
                bool result = ZalmeRex.DeviceLoad(DevType.ALL);
                return ZalmeRex.devLoadErrorList.Select(e => $"{e.typeName} {e.error}")
                       .Concat(new[] { $"result {result}", $"devices {ZalmeRex.Devices.Count}" }).ToArray();
            }
        }

        [Fact]
        public void WithoutDriversEachTriedPlatformReportsDllNotFound()
        {
            string dir = Path.Combine(Path.GetTempPath(), "elvavia-nodriver");
            Directory.CreateDirectory(dir);
            foreach (var file in new[] { "ElvaVia.dll", "ElvaVia.Tests.exe", "System.Management.dll", "machine.txt" })
                File.Copy(Path.Combine(Machine.Dir, file), Path.Combine(dir, file), true);
            // ApplicationBase makes the new domain resolve assemblies from the copied folder.
            var domain = AppDomain.CreateDomain("NoDriver", null, new AppDomainSetup { ApplicationBase = dir });
            try
            {
                // The loader derives from MarshalByRefObject, so the proxy runs LoadAll inside the
                // new domain.
                var loader = (NoDriverLoader)domain.CreateInstanceAndUnwrap(typeof(NoDriverLoader).Assembly.FullName, typeof(NoDriverLoader).FullName);
                var lines = loader.LoadAll();
                Assert.Equal(new[] { "result True", "devices 0" }, lines.Skip(lines.Length - 2));
                var tried = new[] { DevType.PCI_Pulse, DevType.EtherCAT, DevType.MLink2, DevType.MLink3, DevType.RTEX, DevType.SSCNET3,
                                    DevType.DAQ_LX, DevType.DAQ_SD, DevType.DAQ_DX, DevType.CNet, DevType.cEIP, DevType.Soft_EtherCAT };
                // The errors must come in exactly this order of platforms.
                Assert.Equal(tried.Select(t => $"{t} DLL_NOT_FOUND"), lines.Take(lines.Length - 2));
            }
            finally { AppDomain.Unload(domain); }
        }
    }
}
