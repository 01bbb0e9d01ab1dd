/*
 * Keeps the shared device state of the partial class ZalmeRex and loads devices into it.
 * DeviceLoad first calls GetInstalledDeviceList, which walks the Windows Plug and Play entries
 * through WMI and matches the eight characters after SUBSYS_ in each device ID against column 0 of
 * List.moduleList. A match marks the named Platform as installed, and CheckDriverInstall picks its
 * driver; processes of the software platforms are checked after that. DeviceLoad then calls the
 * per-type loader singletons and makes Devices[0] current through the Device setter, which
 * rebuilds the Item tables and raises deviceNumberChangeEvent. IsRunDeviceScan keeps the scan to a
 * single run until a caller resets it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Management;

namespace ElvaVia
{
    public static partial class ZalmeRex
    {
        /// <summary>
        /// Backing field of Device. It stays null until a device is assigned, and Motion
        /// dereferences it directly, so Motion must not be read before then.
        /// </summary>
        static Info_Dev currentDevice;
        /// <summary>
        /// The device that was current before the latest change. Only the Device setter records it,
        /// and Device_prv exposes it read-only.
        /// </summary>
        static Info_Dev prvDevice;

        /// <summary>
        /// Raised by the Device setter with a null sender and null arguments after every real
        /// change of device, even when the device list is empty. Handlers read Device and
        /// Device_prv themselves.
        /// </summary>
        public static event EventHandler deviceNumberChangeEvent;
        public static Info_Dev Device_prv { get { return prvDevice; } }
        /// <summary>
        /// Set true only after a scan finishes without an exception. While it stays true,
        /// GetInstalledDeviceList returns at once without querying WMI. Setting it false from
        /// outside forces the next call to rescan.
        /// </summary>
        public static bool IsRunDeviceScan { get; set; } = false;

        /// <summary>
        /// Positions in this list are the deviceIndex values that every I/O method of the class
        /// uses. The Device setter skips all reconfiguration while the list is empty.
        /// </summary>
        internal static List<Info_Dev> devices = new List<Info_Dev>();

        /// <summary>
        /// Raised only while the Device setter reconfigures a non-empty device list. It is cleared
        /// after deviceNumberChangeEvent has run, so handlers still see it as true.
        /// </summary>
        public static bool isDevNumberChanging = false;

        /// <summary>
        /// Cleared only when a real scan starts, not when a cached result is reused.
        /// CheckDriverInstall and DeviceLoad append platform and daemon problems to it.
        /// </summary>
        public static List<DeviceLoadError> devLoadErrorList = new List<DeviceLoadError>();

        public static List<Info_Dev> Devices
        {
            get { return devices; }
        }

        /// <summary>
        /// Assigning a different device saves the old one as Device_prv and points Axes and the
        /// Item tables at the new device. It then raises deviceNumberChangeEvent and writes the
        /// elapsed time to the debug output.
        /// </summary>
        public static Info_Dev Device
        {
            get { return currentDevice; }
            set
            {
                Stopwatch stopwatch = new Stopwatch();
                stopwatch.Start();
                // Assigning the device that is already current does nothing: no flag changes, no
                // table rebuild and no event.
                if (currentDevice == value) return;
                // This must run before currentDevice is overwritten, or the previous device would
                // be lost.
                prvDevice = currentDevice;
                currentDevice = value;

                // With an empty list the value is still stored and the event still fires. Only the
                // flags and the Item tables are left alone.
                if (devices.Count != 0)     // 디바이스를 로딩하지 않은 상황에서 디바이스 변경 방지
                {
                    // Both flags go up before the motion tables change. They come down together at
                    // the end of the setter, whichever branch ran.
                    AppState.IsLoading = true;
                    ZalmeRex.isDevNumberChanging = true;
                    // Blocks the calling thread for 20 ms after the flags go up and before any
                    // motion data is touched.
                    System.Threading.Thread.Sleep(20);
                    // Once devices are loaded, only a non-null device may be assigned, because a
                    // null value fails on this dereference.
                    if (currentDevice.HasMotion)    // 디바이스에 모션 모듈 유무
                    {
                        if (currentDevice.Motion.AxisCount > 0)                    // 모션 모듈을 가지고 있을 시 0번 축으로 초기화
                        {
                            Axes.Axis = currentDevice.Motion[0];   // 모션 모듈의 축이 하나라도 존재할 시 0번 축으로 초기화
                            // Clears the previous axis so that no axis of the old device survives
                            // the switch.
                            Axes.Axis_prv = null;
                        }
                        // NEMO replaces only homeMode and keeps syncType and syncMethod from the
                        // device that was current before. Any DeviceProperty that is not listed
                        // leaves all three untouched.
                        switch (currentDevice.DeviceProperty)   // 매 번 리스트 갱신 방식을 찾지 못하여 동작 시 마다 리프레쉬하는 방식으로 수정
                        {
                            case DeviceProperty.PULSE:
                                Item.syncType = Item.syncType_P;
                                Item.syncMethod = Item.syncMethod_P;
                                Item.homeMode = Item.homeMode_P;
                                break;
                            case DeviceProperty.NEMO:
                                Item.homeMode = Item.homeMode_N;
                                break;
                            case DeviceProperty.ETHERCAT:
                                Item.syncType = Item.syncType_E;
                                Item.syncMethod = Item.syncMethod_E;
                                Item.homeMode = Item.homeMode_E;
                                break;
                        }
                        // The array is sized from AxisCount but filled from axisList, so axisList
                        // may hold at most AxisCount entries. More entries throw
                        // IndexOutOfRangeException, and fewer leave trailing nulls.
                        Item.axisIndex = new string[currentDevice.Motion.AxisCount];
                        int temp = 0;
                        // The lambda captures temp, which advances once per axis. Three axes fill
                        // positions 0, 1 and 2, in axisList order, with the ToString text of each
                        // axis.
                        currentDevice.Motion.axisList.ForEach(x => { Item.axisIndex[temp++] = x.ToString(); });
                    }
                }

                // Runs for every real change, even with an empty device list, and always before
                // the flags are cleared.
                deviceNumberChangeEvent?.Invoke(null, null);

                ZalmeRex.isDevNumberChanging = false;
                AppState.IsLoading = false;
                // Debug.WriteLine is compiled only into DEBUG builds, so release builds record no
                // timing.
                Debug.WriteLine(string.Format("Device Change Time : {0}", stopwatch.ElapsedMilliseconds));
            }
        }

        /// <summary>
        /// Shortcut to the motion module of the current device. It throws NullReferenceException
        /// when no device is assigned.
        /// </summary>
        public static Info_Mot Motion
        {
            get
            {
                return currentDevice.Motion;
            }
        }

        static void CreateMemoryMap()
        {
        }
        static void ReadMemoryMap()
        {
        }
        /// <summary>
        /// Returns true when the scan completes or an earlier scan is reused, and false when any
        /// step throws. Results are not returned: they are recorded on the platform objects as
        /// IsInstalled, IsDriverInstalled and Driver.
        /// </summary>
        public static bool GetInstalledDeviceList()
        {
            // Builds moduleList once by splitting each row of moduleListData on commas. Column 0
            // is compared with the SUBSYS_ code, column 1 is the device name used in error
            // entries, and column 2 is the platform name.
            if (List.moduleList.Count == 0)
            {
                foreach (string str in List.moduleListData) List.moduleList.Add(str.Split(','));
            }
            // Sits after the moduleList build, so the table is ready even when the scan itself is
            // skipped.
            if (IsRunDeviceScan) return true;
            devLoadErrorList.Clear();
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_PnPEntity");

            try
            {
                string deviceId = string.Empty;
                string devType = string.Empty;
                foreach (ManagementObject queryObj in searcher.Get())
                {
                    // A null DeviceID makes ToString throw. That ends the whole scan in the catch
                    // block, which returns false.
                    deviceId = queryObj["DeviceID"].ToString();
                    if (!deviceId.Contains("SUBSYS_")) continue;
                    // 최소한 SUBSYS_00000000의 형태이다.
                    if (deviceId.Length - deviceId.IndexOf("SUBSYS_") < 15) continue;
                    // Skips the seven characters of SUBSYS_ and takes the next eight; the length
                    // check above guarantees 7 + 8 = 15 characters. An ID containing
                    // SUBSYS_12345678&REV_01 gives the code 12345678.
                    devType = deviceId.Substring(deviceId.IndexOf("SUBSYS_") + 7, 8);
                    // String.Equals compares ordinally and case-sensitively, and Find returns the
                    // first matching row, so duplicate codes resolve to the earliest row. IDs with
                    // no matching row are ignored.
                    string[] tempDevType = List.moduleList.Find(x => x[0].Equals(devType));
                    if (tempDevType != null)
                    {
                        // The third column of the moduleList entry names the platform. If no
                        // platform has that name, the device is skipped and the scan goes on.
                        Platform p = PlatformInfo.t.Platforms.List.Find(x => x.Name.Equals(tempDevType[2]));
                        if (p == null) continue;
                        // The scan only ever sets this flag to true. Platforms that were not seen
                        // keep whatever state they already had.
                        p.IsInstalled = true;
                        p.IsDriverInstalled = CheckDriverInstall(tempDevType);
                    }
                }
                // Runs after the Plug and Play loop, so software platforms found by their
                // processes are marked installed even without matching hardware. The returned
                // flags are discarded.
                GetDaemon_cEIP();
                GetDaemon_SoftECat();
                GetDaemon_StandAloneEtherCAT();
                Log.Add(new LogInfo("DeviceManager", "GetInstalledDeviceList", LogLevel.CMD));
                // Only a successful scan is cached. The catch path leaves the flag false, so the
                // next call scans again.
                IsRunDeviceScan = true;
                return true;
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo("DeviceManager", "GetInstalledDeviceList", ex));
                IsRunDeviceScan = false;
                return false;
            }
            finally
            {
                searcher = null;
            }
        }
        /// <summary>
        /// Finds the platform by column 2, then tries its candidate driver names in list order,
        /// with one Win32_SystemDriver query each. The first name that exists becomes p.Driver and
        /// the method returns true. An unknown platform records INVALID_DRV_INFO with column 1 as
        /// devName. A platform with none of its drivers present returns false without an error
        /// entry.
        /// </summary>
        static bool CheckDriverInstall(string[] devInfo)
        {
            SelectQuery queryService = new SelectQuery("Win32_SystemDriver");
            Platform p = PlatformInfo.t.Platforms.List.Find(x => x.Name.Equals(devInfo[2]));
            if (p == null)
            {
                devLoadErrorList.Add(new DeviceLoadError(devInfo[2], DevLoadErrorEnum.INVALID_DRV_INFO, "") { devName = devInfo[1] });
                return false;
            }
            for (int i = 0; i < p.Drivers.Driver.Count; i++)
            {
                // Escapes backslashes and single quotes for the WQL string literal, so a name like
                // a'b becomes a\'b and cannot end the literal early.
                string driverName = string.Format("{0}", p.Drivers.Driver[i]).Replace("\\", "\\\\").Replace("'", "\\'");
                queryService.Condition = string.Format("Name = '{0}'", driverName);
                ManagementObjectSearcher searcherService = new ManagementObjectSearcher(queryService);
                ManagementObjectCollection procColl = searcherService.Get();
                if (procColl.Count > 0)
                {
                    // Records which candidate matched, so the order of Drivers.Driver sets the
                    // preference.
                    p.Driver = p.Drivers.Driver[i];
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Marks the cEIP platform installed when at least one process with this name is running.
        /// The platform list must then contain an entry named cEIP: if Find returns null, the
        /// dereference throws and the caller's catch fails the whole scan.
        /// </summary>
        static bool GetDaemon_cEIP()
        {
            Process[] thisDeviceProcess = Process.GetProcessesByName("ceSDKDaemon");
            if (thisDeviceProcess.Length != 0) PlatformInfo.t.Platforms.List.Find(x => x.Name.Equals("cEIP")).IsInstalled = true;
            return thisDeviceProcess.Length != 0;
        }

        /// <summary>
        /// The same check for the software EtherCAT process, marking the Soft_EtherCAT platform. An
        /// entry of that name must exist in the same way.
        /// </summary>
        static bool GetDaemon_SoftECat()
        {
            Process[] thisDeviceProcess = Process.GetProcessesByName("WelredexSWEcatDaemon");
            if (thisDeviceProcess.Length != 0) PlatformInfo.t.Platforms.List.Find(x => x.Name.Equals("Soft_EtherCAT")).IsInstalled = true;
            return thisDeviceProcess.Length != 0;
        }
        /// <summary>
        /// Marks the platform named EtherCAT, the same entry the Plug and Play scan may already
        /// have marked, when its process is running. Unlike the other two checks, it returns
        /// nothing.
        /// </summary>
        static void GetDaemon_StandAloneEtherCAT()
        {
            Process[] thisDeviceProcess = Process.GetProcessesByName("WelredexSAEcatDaemon");
            if (thisDeviceProcess.Length != 0) PlatformInfo.t.Platforms.List.Find(x => x.Name.Equals("EtherCAT")).IsInstalled = true;
        }

        public static class DeviceLoadOption
        {
            public static int isDeviceReset = 0;
            public static int nodeCountForScan = 2;
            public static uint nodeScanTimeOut = 80;
            public static bool isAllNet = false;
            public static bool isDioDevLoadOnPulse = true;
            public static bool motionIoVisible = false;
            public static bool isDioLoaded = false;
            public static bool driverCheck = true;
        }

        /// <summary>
        /// Scans or reuses the scan, then loads one platform type, or every installed one for ALL,
        /// and finally makes the first loaded device current. It returns false only when a single
        /// requested type is not installed, and it returns true even when no device was loaded.
        /// </summary>
        public static bool DeviceLoad(DevType deviceType = DevType.ALL)
        {
            // The result is ignored. A failed scan leaves the platforms unmarked, so the installed
            // checks below fail instead.
            GetInstalledDeviceList();

            // Builds a folder path under the user's roaming application data. CreateDirectory also
            // creates any missing parent folders.
            string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\DRAMERIX\\WelredexIDE";
            if (!System.IO.Directory.Exists(path))
                System.IO.Directory.CreateDirectory(path);

            // For ALL, Find may return null, but the && below stops before tempPf is read. Any
            // other type must have a platform entry, or the check throws.
            Platform tempPf = PlatformInfo.t.Platforms.List.Find(x => x.Type.Equals(deviceType));
            if (deviceType != DevType.ALL && !tempPf.IsInstalled)
            {
                // Only the two types found by process name record DAEMON_NOT_RUNNING. Other
                // uninstalled types just return false.
                if (deviceType == DevType.cEIP || deviceType == DevType.Soft_EtherCAT)
                    devLoadErrorList.Add(new DeviceLoadError(deviceType.ToString(), DevLoadErrorEnum.DAEMON_NOT_RUNNING, ""));
                return false;
            }
            // One loader singleton serves several bus types, and each call names the type to load.
            // The Nemo loader takes MLink2, MLink3, RTEX and SSCNET3; the Daq loader takes the
            // three DAQ types.
            switch (deviceType)
            {
                case DevType.PCI_Pulse:
                    DeviceLoad_Pulse.T.DeviceLoad();
                    break;
                case DevType.EtherCAT:
                    DeviceLoad_ECAT.T.DeviceLoad();
                    break;
                case DevType.MLink2:
                    DeviceLoad_Nemo.T.DeviceLoad(DevType.MLink2);
                    break;
                case DevType.MLink3:
                    DeviceLoad_Nemo.T.DeviceLoad(DevType.MLink3);
                    break;
                case DevType.RTEX:
                    DeviceLoad_Nemo.T.DeviceLoad(DevType.RTEX);
                    break;
                case DevType.SSCNET3:
                    DeviceLoad_Nemo.T.DeviceLoad(DevType.SSCNET3);
                    break;
                case DevType.DAQ_LX:
                    DeviceLoad_Daq.T.DeviceLoad(DevType.DAQ_LX);
                    break;
                case DevType.DAQ_SD:
                    DeviceLoad_Daq.T.DeviceLoad(DevType.DAQ_SD);
                    break;
                case DevType.DAQ_DX:
                    DeviceLoad_Daq.T.DeviceLoad(DevType.DAQ_DX);
                    break;
                case DevType.CNet:
                    DeviceLoad_CNet.T.DeviceLoad();
                    break;
                case DevType.cEIP:
                    DeviceLoad_Ceip.T.DeviceLoad(false);
                    break;
                case DevType.Soft_EtherCAT:
                    DeviceLoad_SoftECAT.T.DeviceLoad();
                    break;
                case DevType.ALL:
                    // Hardware platforms load only when the scan marked them installed. The flag
                    // is read through dicPlatform, not through the list searched above.
                    if (PlatformInfo.t.dicPlatform[DevType.PCI_Pulse].IsInstalled)      DeviceLoad_Pulse.T.DeviceLoad();
                    if (PlatformInfo.t.dicPlatform[DevType.EtherCAT].IsInstalled)       DeviceLoad_ECAT.T.DeviceLoad();
                    if (PlatformInfo.t.dicPlatform[DevType.MLink2].IsInstalled)         DeviceLoad_Nemo.T.DeviceLoad(DevType.MLink2);
                    if (PlatformInfo.t.dicPlatform[DevType.MLink3].IsInstalled)         DeviceLoad_Nemo.T.DeviceLoad(DevType.MLink3);
                    if (PlatformInfo.t.dicPlatform[DevType.RTEX].IsInstalled)           DeviceLoad_Nemo.T.DeviceLoad(DevType.RTEX);
                    if (PlatformInfo.t.dicPlatform[DevType.SSCNET3].IsInstalled)        DeviceLoad_Nemo.T.DeviceLoad(DevType.SSCNET3);
                    if (PlatformInfo.t.dicPlatform[DevType.DAQ_LX].IsInstalled)         DeviceLoad_Daq.T.DeviceLoad(DevType.DAQ_LX);
                    if (PlatformInfo.t.dicPlatform[DevType.DAQ_SD].IsInstalled)         DeviceLoad_Daq.T.DeviceLoad(DevType.DAQ_SD);
                    if (PlatformInfo.t.dicPlatform[DevType.DAQ_DX].IsInstalled)         DeviceLoad_Daq.T.DeviceLoad(DevType.DAQ_DX);
                    if (PlatformInfo.t.dicPlatform[DevType.CNet].IsInstalled)           DeviceLoad_CNet.T.DeviceLoad();
                                                                                     
                                                                                     // Under ALL, the cEIP and Soft_EtherCAT loaders run
                                                                                     // every time, whatever the scan found.
                                                                                     DeviceLoad_Ceip.T.DeviceLoad(false);
                                                                                     DeviceLoad_SoftECAT.T.DeviceLoad();
                    break;
            }
            // Goes through the Device setter, so the Item tables and deviceNumberChangeEvent
            // update. If Devices[0] is already current, the setter returns early and raises
            // nothing.
            if (Devices.Count > 0) Device = Devices[0];
            return true;
        }
    }
}
