using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace ElvaVia.Tests
{
    /// <summary>
    /// The stand-in PC of stubs/: its device list (seen through the WMI stand-in), its daemons, and
    /// the library's static state between tests.
    /// </summary>
    static class Machine
    {
        public static readonly string Dir = Path.GetDirectoryName(typeof(Machine).Assembly.Location);

        /// <summary>
        /// Forgets loaded devices, load errors and the last scan, so the next DeviceLoad scans again.
        /// </summary>
        public static void Reset()
        {
            ZalmeRex.Devices.Clear();
            ZalmeRex.devLoadErrorList.Clear();
            ZalmeRex.IsRunDeviceScan = false;
            foreach (var p in PlatformInfo.t.Platforms.List)
            {
                p.IsInstalled = false;
                p.IsDriverInstalled = false;
                p.Driver = null;
            }
        }

        /// <summary>
        /// Makes the WMI stand-in read the given lines as the machine's device list; null restores
        /// the shipped list.
        /// </summary>
        public static void UseDeviceList(params string[] lines)
        {
            if (lines == null)
            {
                Environment.SetEnvironmentVariable("ELVAVIA_MACHINE", null);
                return;
            }
            string path = Path.Combine(Path.GetTempPath(), "elvavia-machine-test.txt");
            File.WriteAllLines(path, lines);
            Environment.SetEnvironmentVariable("ELVAVIA_MACHINE", path);
        }

        public static Process StartDaemon(string name)
        {
            var p = Process.Start(new ProcessStartInfo(Path.Combine(Dir, name)) { UseShellExecute = false });
            System.Threading.Thread.Sleep(100);
            return p;
        }

        public static void Stop(Process p)
        {
            p.Kill();
            p.WaitForExit();
        }

        /// <summary>
        /// Polls until done() holds; fails the test after ms milliseconds.
        /// </summary>
        public static void WaitUntil(Func<bool> done, int ms = 5000)
        {
            var clock = Stopwatch.StartNew();
            while (!done())
            {
                Xunit.Assert.True(clock.ElapsedMilliseconds < ms, "timed out");
                System.Threading.Thread.Sleep(2);
            }
        }

        public static void WaitWhile(Func<bool> busy) => WaitUntil(() => !busy());
    }
}
