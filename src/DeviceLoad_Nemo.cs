/*
 * Discovers boards of one motion-network type through its native library and registers them, their
 * master nodes, axes and I/O modules in ZalmeRex.devices. DeviceLoad first asks the library for
 * the board count and IDs. For each board it then reads an axis bitmask and walks its set bits,
 * sorting each node into a table axis, a master node with child modules, or nothing.
 * AppState.loadingDeviceType is shared state read by logging and passed to device constructors,
 * and it is rewritten when master nodes are found. Exceptions from the first native call go to
 * ZalmeRex.devLoadErrorList and end the load.
 */
namespace ElvaVia
{
    using ElvaVia.IO;
    using System;
    using System.Linq;
    using ElvaVia.NEMO_Def;

    public class DeviceLoad_Nemo
    {
        /// <summary>
        /// Single shared loader, built on the first read of T.
        /// </summary>
        private static readonly Lazy<DeviceLoad_Nemo> instance = new Lazy<DeviceLoad_Nemo>(() => new DeviceLoad_Nemo());

        /// <summary>
        /// Return code of the most recent native call, kept across calls; the checks below treat
        /// zero as success.
        /// </summary>
        int errorCode = 0;

        public static DeviceLoad_Nemo T { get { return instance.Value; } }

        public void DeviceLoad(DevType deviceType)
        {
            // Set before any native call so that log entries name the type being loaded.
            AppState.loadingDeviceType = deviceType;

            int numAxesCount = 0, numDevices = 0;
            // Board IDs are filled by the native call through a reference to the first element.
            // The board loop later reads them by index up to numDevices, so six entries is the
            // room available.
            int[] vidList = new int[6];

            try
            {
                // Only the four listed types call a library; any other type leaves numDevices at
                // 0, so the method logs and returns.
                switch (deviceType)
                {
                    case DevType.RTEX: errorCode = RTEX.SafeNativeMethods.GnLoadDevice(ref numDevices, ref vidList[0], ref numAxesCount); break;
                    case DevType.MLink3: errorCode = MLink3.SafeNativeMethods.GnLoadDevice(ref numDevices, ref vidList[0], ref numAxesCount); break;
                    case DevType.SSCNET3: errorCode = SSCNET3.SafeNativeMethods.GnLoadDevice(ref numDevices, ref vidList[0], ref numAxesCount); break;
                    case DevType.MLink2: errorCode = MLink2.SafeNativeMethods.GnLoadDevice(ref numDevices, ref vidList[0], ref numAxesCount); break;
                }
                Log.Add(new LogInfo(AppState.loadingDeviceType, "DeviceLoad", $"numDevices = {numDevices}, numAxes = {numAxesCount}", errorCode, LogLevel.CMD));
            }
            catch (BadImageFormatException)
            {
                // A library built for another processor architecture raises
                // BadImageFormatException; it is recorded as an OS mismatch and nothing is loaded.
                ZalmeRex.devLoadErrorList.Add(new DeviceLoadError(AppState.loadingDeviceType.ToString(), DevLoadErrorEnum.OS_NOT_MATCH));
                return;
            }
            catch (DllNotFoundException)
            {
                // The platform table supplies the display name of the missing library for the
                // error entry.
                var dto = PlatformInfo.t.dicPlatform[deviceType];
                ZalmeRex.devLoadErrorList.Add(new DeviceLoadError(AppState.loadingDeviceType.ToString(), DevLoadErrorEnum.DLL_NOT_FOUND, dto.Name) { devName = AppState.loadingDeviceType.ToString() });
                return;
            }
            catch (Exception e)
            {
                // Any other exception is recorded with its full text, and no boards are loaded.
                ZalmeRex.devLoadErrorList.Add(new DeviceLoadError(AppState.loadingDeviceType.ToString(), DevLoadErrorEnum.EXCEPTION, $"{e.ToString()}"));
                return;
            }


            if (numDevices == 0)
                return;

            // Module-list row whose third column equals the type name; column 1 gives the display
            // name and column 0 the device code. Example: board ID 3 with display name X on RTEX
            // is named "[3] X (RTEX)".
            var fprDev = List.moduleList.Find(x => x[2].Equals(deviceType.ToString()));

            for (int iDevice = 0; iDevice < numDevices; iDevice++)
            {
                // Reset for each board, because a master node found on an earlier board switches
                // it to deviceType + 20.
                AppState.loadingDeviceType = deviceType;
                int axesMapMask = 0, iAxis = 0, tableAxis = 0, foundMask = 0;

                string name = string.Empty;
                name = $"[{vidList[iDevice]}] {fprDev[1]} ({fprDev[2]})";

                Info_Dev_NEMO dev = null;
                // Each type reads the bitmask of populated axis slots for this board and builds
                // its own device class around the board ID.
                switch (deviceType)
                {
                    case DevType.RTEX:
                        errorCode = RTEX.SafeNativeMethods.GnGetAxisMap(vidList[iDevice], ref axesMapMask);
                        dev = new Info_Dev_RTEX(name, AppState.loadingDeviceType, vidList[iDevice]);
                        break;
                    case DevType.MLink3:
                        errorCode = MLink3.SafeNativeMethods.GnGetAxisMap(vidList[iDevice], ref axesMapMask);
                        dev = new Info_Dev_MLink3(name, AppState.loadingDeviceType, vidList[iDevice]);
                        break;
                    case DevType.SSCNET3:
                        errorCode = SSCNET3.SafeNativeMethods.GnGetAxisMap(vidList[iDevice], ref axesMapMask);
                        dev = new Info_Dev_SSCNET(name, AppState.loadingDeviceType, vidList[iDevice]);
                        break;
                    case DevType.MLink2:
                        errorCode = MLink2.SafeNativeMethods.GnGetAxisMap(vidList[iDevice], ref axesMapMask);
                        dev = new Info_Dev_MLink2(name, AppState.loadingDeviceType, vidList[iDevice]);
                        break;
                }
                Log.Add(new LogInfo(AppState.loadingDeviceType, "GnGetAxisMap", $"deviceID = {vidList[iDevice]} axesMapMask = {axesMapMask}", errorCode, LogLevel.CMD));

                // A failed axis-map read skips the board entirely: it is never added to
                // ZalmeRex.devices.
                if (errorCode != 0)
                    continue;
                dev.deviceCode = fprDev[0];
                ZalmeRex.devices.Add(dev);
                dev.GetVersion();  // IO보다 아래 (ModuleList에서 Version 읽어오기)

                // An empty mask keeps the board registered, with its version read, but gives it no
                // axes or modules.
                if (axesMapMask == 0)
                {
                    Log.Add(new LogInfo(AppState.loadingDeviceType, "GnGetAxisMap", $"deviceID : {vidList[iDevice]}. Axis is nothing"));
                    Log.Add(new LogInfo(AppState.loadingDeviceType, "DeviceLoad", LogLevel.CMD));
                    continue;
                }

                iAxis = 0;
                // Scans bits from 0 upward, adding each set bit to foundMask, and stops once every
                // set bit is found. Example: mask 11 (binary 1011) visits bits 0, 1 and 3, skips
                // bit 2, and ends with foundMask 11.
                while (foundMask < axesMapMask)
                {
                    if (((axesMapMask >> iAxis) & 0x1) != 1)
                    {
                        iAxis++;
                        continue;
                    }

                    var slaveInfo = new SafeNativeMethods.SlaveInfo();

                    // Node details come only from devices that implement iNodeInfo; otherwise
                    // slaveInfo stays as freshly constructed.
                    if (dev is iNodeInfo)
                        (dev as iNodeInfo).GnGetNodeInfo(iAxis, ref slaveInfo);

                    // Types 0 and 65535 are only counted here. After the scan they are gathered
                    // into one axis object on the board rather than one per bit.
                    if (slaveInfo.nSlaveType == 0 || slaveInfo.nSlaveType == 65535)
                    {
                        tableAxis++;
                        foundMask += 1 << iAxis;
                        iAxis++;
                        continue;
                    }

                    //Master 장치 Axis
                    if (slaveInfo.nSlaveType == 1)
                    {
                        // With isAllNet the NodeMaster value is offset by 20, the same offset
                        // applied to loadingDeviceType below.
                        name = $"[{iAxis}] {(Item.NodeMaster)(ZalmeRex.DeviceLoadOption.isAllNet ? deviceType + 20 : deviceType)}";
                        int iDi = 0; int iAi = 0; int iAo = 0;
                        
                        // This changes AppState.loadingDeviceType for the rest of this board,
                        // including the closing log line of this board.
                        AppState.loadingDeviceType = deviceType + 20;
                        // The master node becomes its own entry in ZalmeRex.devices, linked to the
                        // board through parent, and its modules attach to it rather than to the
                        // board.
                        Info_Dev_NEMO devSlave = new Info_Dev_NEMO(name, AppState.loadingDeviceType, vidList[iDevice]) { parent = dev };
                        ZalmeRex.devices.Add(devSlave);

                        #region Child Axis (0x10)
                        int iAxis_Child = 0;
                        int iSlave = 0;
                        int pMask = 0;
                        // iSlave counts only real modules toward nNumModule, while pMask indexes
                        // ModuleType including indexer entries (6), which are skipped without
                        // counting. Example: ModuleType [5, 6, 1] with nNumModule 2 reads the
                        // servo at 0, skips 1 and reads the DIN at 2.
                        while (iSlave < slaveInfo.nNumModule)
                        {
                            if (slaveInfo.ModuleType[pMask] == 6)   // Indexer
                            {
                                pMask++;
                                continue;
                            }

                            int slaveType = slaveInfo.ModuleType[pMask];
                            // isAllNet shifts the enum value by 10 for the name only; the switch
                            // below still uses the raw module type.
                            slaveType = ZalmeRex.DeviceLoadOption.isAllNet ? slaveType + 10 : slaveType;
                            name = $"[{pMask}] {(Item.SlaveNodeType_NEMO)slaveType}";

                            switch (slaveInfo.ModuleType[pMask])
                            {
                                case 5:     // Servo
                                    name = $"[{pMask}] {(Item.SlaveNodeType_NEMO)slaveType}";
                                    Info_Mot axis = null;
                                    // Each network type adds its own axis type to motionList.
                                    switch (deviceType)
                                    {
                                        case DevType.RTEX: axis = new Info_Mot_RTEX_Pulse(devSlave, 2, iAxis_Child, name, iAxis); break;
                                        case DevType.MLink3: axis = new Info_Mot_MLink3_Pulse(devSlave, 2, iAxis_Child, name, iAxis); break;
                                        case DevType.MLink2: axis = new Info_Mot_MLink2_Pulse(devSlave, 2, iAxis_Child, name, iAxis); break;
                                        case DevType.SSCNET3: axis = new Info_Mot_SSCNET(devSlave, 2, iAxis_Child, name, iAxis); break;
                                    }
                                    devSlave.motionList.Add(axis);
                                    // Each servo module takes two child axes, so offsets run 0, 2,
                                    // 4 and so on. The total decides whether the combined axis
                                    // below is created.
                                    iAxis_Child += 2;
                                    break;
                                case 1:     // DIN
                                    // Digital input and output modules share the iDi offset, so a
                                    // DIN followed by a DOUT puts the outputs at offset 32.
                                    // indexOnIoType is the number of channels of that type already
                                    // on all registered devices.
                                    var @in = new DevInfo_IO(devSlave, 32, iDi, Item.IoType.DI, iAxis, Item.AioMode.Volt)
                                    {
                                        indexOnIoType = ZalmeRex.devices.Sum(x => x.diList.Count),
                                        indexOnDeviceIoType = devSlave.diList.Count,
                                        Name = name,
                                        ioProperty = IoProperty.HasParent | IoProperty.IsEIP | IoProperty.IsNEMO
                                    };
                                    devSlave.diList.Add(@in);
                                    iDi += 32;
                                    break;
                                case 0:     // DOUT
                                    var @out = new DevInfo_IO(devSlave, 32, iDi, Item.IoType.DO, iAxis, Item.AioMode.Volt)
                                    {
                                        indexOnIoType = ZalmeRex.devices.Sum(x => x.doList.Count),
                                        indexOnDeviceIoType = devSlave.doList.Count,
                                        Name = name,
                                        ioProperty = IoProperty.HasParent | IoProperty.IsEIP | IoProperty.IsNEMO
                                    };
                                    devSlave.doList.Add(@out);
                                    iDi += 32;
                                    break;
                                case 2:     // DIO
                                    // A DIO module splits into a 16-channel DI block and a
                                    // 16-channel DO block at the same offset, then advances iDi by
                                    // 32 like a full digital module.
                                    var inOut = new DevInfo_IO(devSlave, 16, iDi, Item.IoType.DI, iAxis, Item.AioMode.Volt)
                                    {
                                        indexOnIoType = ZalmeRex.devices.Sum(x => x.diList.Count),
                                        indexOnDeviceIoType = devSlave.diList.Count,
                                        Name = name,
                                        ioProperty = IoProperty.DioMode | IoProperty.HasParent | IoProperty.IsEIP | IoProperty.IsNEMO
                                    };
                                    devSlave.diList.Add(inOut);

                                    inOut = new DevInfo_IO(devSlave, 16, iDi, Item.IoType.DO, iAxis, Item.AioMode.Volt)
                                    {
                                        indexOnIoType = ZalmeRex.devices.Sum(x => x.doList.Count),
                                        indexOnDeviceIoType = devSlave.doList.Count,
                                        Name = name,
                                        ioProperty = IoProperty.DioMode | IoProperty.HasParent | IoProperty.IsEIP | IoProperty.IsNEMO
                                    };
                                    devSlave.doList.Add(inOut);
                                    iDi += 32;
                                    break;
                                case 3:     // AIN
                                    // Analog inputs come in blocks of 8 and analog outputs in
                                    // blocks of 4, each with its own offset counter. Unlike the
                                    // digital blocks, no per-device index is set for them.
                                    var ai = new DevInfo_IO(devSlave, 8, iAi, Item.IoType.AI, iAxis, Item.AioMode.Volt)
                                    {
                                        indexOnIoType = ZalmeRex.devices.Sum(x => x.aiList.Count),
                                        Name = name,
                                        ioProperty = IoProperty.AioMode
                                                    | IoProperty.AioRange
                                                    | IoProperty.AioDigit
                                                    | IoProperty.AioVolt
                                                    | IoProperty.AioCurrent
                                                    | IoProperty.HasParent
                                                    | IoProperty.IsEIP | IoProperty.IsNEMO
                                    };
                                    devSlave.aiList.Add(ai);
                                    iAi += 8;
                                    break;
                                case 4:     // AOUT
                                    var ao = new DevInfo_IO(devSlave, 4, iAo, Item.IoType.AO, iAxis, Item.AioMode.Volt)
                                    {
                                        indexOnIoType = ZalmeRex.devices.Sum(x => x.aoList.Count),
                                        Name = name,
                                        ioProperty = IoProperty.AioDigit
                                                    | IoProperty.AioVolt
                                                    | IoProperty.AioCurrent
                                                    | IoProperty.HasParent
                                                    | IoProperty.IsEIP | IoProperty.IsNEMO
                                    };
                                    devSlave.aoList.Add(ao);
                                    iAo += 4;
                                    break;
                            }
                            // Both indexes advance for every non-indexer module; a ModuleType
                            // outside 0 to 5 still counts toward nNumModule but creates nothing.
                            iSlave++;
                            pMask++;

                        }//while (iSlave < slaveInfo.nNumModule)
                        #endregion

                        // Others (0x10)
                        if (iAxis_Child > 2)
                        {
                            // Reached only with two or more servo modules (iAxis_Child 4 or more).
                            // One axis object spanning all child axes is created; for example,
                            // three servos give a 6-axis entry.
                            Info_Mot axis = null;
                            switch (deviceType)
                            {
                                case DevType.RTEX: axis = new Info_Mot_RTEX(devSlave, iAxis_Child, 0, "MC02P", iAxis); break;
                                case DevType.MLink2: axis = new Info_Mot_MLink2(devSlave, iAxis_Child, 0, "MC02P", iAxis); break;
                                case DevType.MLink3: axis = new Info_Mot_MLink3(devSlave, iAxis_Child, 0, "MC02P", iAxis); break;
                                case DevType.SSCNET3: axis = new Info_Mot_SSCNET(devSlave, iAxis_Child, 0, "MC02P", iAxis); break;
                            }
                            devSlave.motionList.Insert(0, axis);  // 축 상단추가
                        }
                    }

                    // Every set bit is marked found here so the scan can end, including nSlaveType
                    // values that create nothing.
                    foundMask += 1 << iAxis;
                    iAxis++;

                }   /* 특정 Device 정보를 실행하는 loop문 */
                // All table-type nodes of the board share one axis object on the board itself,
                // sized by their count and starting at 0.
                if (tableAxis > 0)
                {
                    Info_Mot axis = null;
                    switch (deviceType)
                    {
                        case DevType.RTEX: axis = new Info_Mot_RTEX(dev, tableAxis, 0, "", 0); break;
                        case DevType.MLink2: axis = new Info_Mot_MLink2(dev, tableAxis, 0, "", 0); break;
                        case DevType.MLink3: axis = new Info_Mot_MLink3(dev, tableAxis, 0, "", 0); break;
                        case DevType.SSCNET3: axis = new Info_Mot_SSCNET(dev, tableAxis, 0, "", 0); break;
                    }
                    dev.motionList.Add(axis);
                }


                Log.Add(new LogInfo(AppState.loadingDeviceType, "DeviceLoad", LogLevel.CMD));
            }
        }
    }
}
