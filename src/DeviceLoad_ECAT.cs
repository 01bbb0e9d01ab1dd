/*
 * Finds EtherCAT master boards through the native SDK and registers each net they expose in
 * ZalmeRex.devices, together with that net's I/O channels and axes. DeviceLoad loads the SDK and
 * walks the boards. For each net, AddDevice builds a device entry, GetNetInfo caches the net's
 * channel maps, and GetSlaveInfo walks the configured slaves and dispatches each one on its
 * AxisType. The per-slave builders read instance fields set earlier in the chain (DevInfo,
 * slaveCfg, currentDevice, module, funcCount, isMultiFunction, axisCount and hasStep), so they
 * must run in that order for the slave just read. Global indexes are sums over every registered
 * device, so the order in which entries are added fixes their numbering.
 */
using ElvaVia.EtherCAT;
using ElvaVia.IO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using static ElvaVia.AppState;
using static ElvaVia.Item;

namespace ElvaVia
{
    public class DeviceLoad_ECAT
    {
        /// <summary>
        /// Lazy in its default mode builds the single instance on the first access of T, and builds
        /// it once even if several threads race for it.
        /// </summary>
        private static readonly Lazy<DeviceLoad_ECAT> instance = new Lazy<DeviceLoad_ECAT>(() => new DeviceLoad_ECAT());
        public static DeviceLoad_ECAT T { get { return instance.Value; } }

        /// <summary>
        /// ecGn_GetDevInfo overwrites this for each board. AddDevice reads ProdId from it again, so
        /// it must still hold the board being registered.
        /// </summary>
        private SafeNativeMethods.TEcDevInfo DevInfo = new SafeNativeMethods.TEcDevInfo();
        /// <summary>
        /// Holds the slave just read by GetSlaveInfo. Every per-slave builder takes PhysAddr,
        /// ProdCode, VendId and AxisCount from here rather than from a parameter.
        /// </summary>
        private SafeNativeMethods.TEcSlaveCfg slaveCfg = new SafeNativeMethods.TEcSlaveCfg();
        private Info_Dev currentDevice;

        /// <summary>
        /// Running axis total for the current net. The step, drive and etc builders add to it, and
        /// the end of GetSlaveInfo turns it into one motion entry.
        /// </summary>
        private int axisCount = 0;
        /// <summary>
        /// Set in DeviceLoad before AddDevice. GetSlaveInfo_AxisType_0, the step builder and the
        /// CMC branches read this field, not their netID parameter, so it must match the net being
        /// scanned.
        /// </summary>
        private int netID;
        /// <summary>
        /// True when the current slave has channels of more than one kind among DI, DO, AI and AO.
        /// It switches channel names to per-kind labels grouped under the slave name.
        /// </summary>
        private bool isMultiFunction;
        private int errorCode = 0;
        /// <summary>
        /// While this stays false, GetSlaveInfo replaces the summed axisCount with the count
        /// returned by ecmGn_GetAxisList. Drive slaves and some GetEtcInfo cases set it, which
        /// keeps the summed count.
        /// </summary>
        bool hasStep = false;

        /// <summary>
        /// Number of I/O kinds the current slave exposes. GetEtcInfo builds an entry only when this
        /// is zero.
        /// </summary>
        int funcCount = 0;

        /// <summary>
        /// Channel maps of the current net only. GetNetInfo refills them, and the builders filter
        /// them per slave by SlvIdx.
        /// </summary>
        List<SafeNativeMethods.TEcDioChanMap> diMapList = new List<SafeNativeMethods.TEcDioChanMap>();
        List<SafeNativeMethods.TEcDioChanMap> doMapList = new List<SafeNativeMethods.TEcDioChanMap>();
        /// <summary>
        /// The analog maps carry GlobalCh, SlotIndex and IsSlot, which GetAiInfo and GetAoInfo use
        /// to group and flag channels.
        /// </summary>
        List<SafeNativeMethods.TEcAioChanMap> aiMapList = new List<SafeNativeMethods.TEcAioChanMap>();
        List<SafeNativeMethods.TEcAioChanMap> aoMapList = new List<SafeNativeMethods.TEcAioChanMap>();

        /// <summary>
        /// Module table row that matches the current slave. Index 1 holds its display name and
        /// index 3 a channel count, which GetEtcInfo parses.
        /// </summary>
        string[] module;

        /// <summary>
        /// Loads the SDK, counts the boards and registers one device per net. A load failure is
        /// recorded in ZalmeRex.devLoadErrorList and ends the scan with no device registered.
        /// </summary>
        internal void DeviceLoad()
        {
            // Set first because every log entry and error record below reads loadingDeviceType.
            AppState.loadingDeviceType = DevType.EtherCAT;

            errorCode = 0;
            try
            {
                // The extended loader is tried first. If the DLL lacks that export, the
                // EntryPointNotFoundException branch falls back to ecGn_LoadDevice with the same
                // errorCode.
                SafeNativeMethods.ecGn_LoadDeviceEx(ref errorCode);
                Log.Add(new LogInfo(loadingDeviceType, "ecGn_LoadDeviceEx", "", errorCode, LogLevel.CMD));
            }
            catch (EntryPointNotFoundException)
            {
                SafeNativeMethods.ecGn_LoadDevice(ref errorCode);
                Log.Add(new LogInfo(loadingDeviceType, "ecGn_LoadDevice", "", errorCode, LogLevel.CMD));
            }
            catch (BadImageFormatException)
            {
                // DLL 포맷 에러
                ZalmeRex.devLoadErrorList.Add(new DeviceLoadError(loadingDeviceType.ToString(), DevLoadErrorEnum.OS_NOT_MATCH, ""));
                return;
            }
            catch (DllNotFoundException)
            {
                // Only this error record sets devName, and its detail is the DLL file name the
                // loader looked for.
                ZalmeRex.devLoadErrorList.Add(new DeviceLoadError(loadingDeviceType.ToString(), DevLoadErrorEnum.DLL_NOT_FOUND, "WelredexEcatSdk.dll") { devName = loadingDeviceType.ToString() });
                return;
            }
            catch (Exception ex)
            {
                ZalmeRex.devLoadErrorList.Add(new DeviceLoadError(loadingDeviceType.ToString(), DevLoadErrorEnum.EXCEPTION, ex.ToString()));
                return;
            }

            // Besides 0, the code -12 is let through, so loading continues when the SDK returns
            // it.
            if (errorCode != 0 && errorCode != -12)
            {
                return;
            }

            int devCount = 0;
            // The boards are then read by index from 0 to devCount-1.
            devCount = SafeNativeMethods.ecGn_GetNumDevices(ref errorCode);
            Log.Add(new LogInfo(loadingDeviceType, "ecGn_GetNumDevices", string.Format("devCount = {0}", devCount), errorCode, LogLevel.CMD));

            // A nonzero error or a count of zero or less ends the scan; only the log entry above
            // records it.
            if (errorCode != 0 || devCount <= 0)
            {
                return;
            }

            for (int i = 0; i < devCount; i++)
            {
                string name = string.Empty;
                // Overwrites DevInfo, which both the switch below and AddDevice read.
                SafeNativeMethods.ecGn_GetDevInfo(i, ref DevInfo, ref errorCode);
                // Maps the product ID to a display name prefixed with PhysId; for example, PhysId
                // 2 gives a name starting "[2] ". An unknown ID only logs a message and leaves
                // name empty, but the board is still registered below.
                switch (DevInfo.ProdId)
                {
                    case 0xA55F:
                        name = string.Format("[{0}] WELREDEX-LX550", DevInfo.PhysId);
                        break;
                    case 0xA550:
                        name = string.Format("[{0}] WELREDEX-LX551", DevInfo.PhysId);
                        break;
                    case 0xA551:
                        name = string.Format("[{0}] WELREDEX-LX552", DevInfo.PhysId);
                        break;
                    case 0xA552:
                        name = string.Format("[{0}] WELREDEX-LX554", DevInfo.PhysId);
                        break;
                    case 0xA558:
                        name = string.Format("[{0}] StandAlone EtherCAT", DevInfo.PhysId);
                        break;
                    default:
                        Log.Add(new LogInfo(loadingDeviceType, "ECAT_Load", "Undefined EhterCAT device is installed"));
                        break;
                }
                // The first net's ID is the board's PhysId. The field is set before AddDevice
                // because later builders read it.
                netID = DevInfo.PhysId;

                AddDevice(netID, name);

                // WELREDEX-LX554의 경우 ProdId가 0xA552인 모듈 1개당 2개의 Net을 가지고 있다.
                if (DevInfo.ProdId == 0xA552) // WELREDEX-LX554
                {
                    // The second net takes the next ID, so a board with PhysId 0 registers nets 0
                    // and 1, and the second name shows the incremented ID.
                    netID++;
                    name = name = string.Format("[{0}] WELREDEX-LX554", netID);
                    AddDevice(netID, name);
                }
            }
        }

        /// <summary>
        /// The device is added to ZalmeRex.devices before its I/O is read. This matters because
        /// the global indexOnIoType sums include the current device's lists. axisCount and hasStep
        /// are reset here so each net counts its axes separately.
        /// </summary>
        private void AddDevice(int netID, string name)
        {
            // A fresh entry per net. maxAxisCount is chosen from DevInfo.ProdId, so both nets of a
            // 0xA552 board get 32; IDs without a listed value leave it unset here.
            currentDevice = new Info_Dev_EtherCAT(name, AppState.loadingDeviceType, netID);
            switch (DevInfo.ProdId)
            {
                case 0xa55f:
                    currentDevice.maxAxisCount = 8;
                    break;
                case 0xa550:
                    currentDevice.maxAxisCount = 16;
                    break;
                case 0xa551:
                    currentDevice.maxAxisCount = 32;
                    break;
                case 0xa552:
                    currentDevice.maxAxisCount = 32;
                    break;
                case 0xa553:
                    currentDevice.maxAxisCount = 48;
                    break;
                case 0xa558:
                    currentDevice.maxAxisCount = 32;
                    break;
                case 0xa554:
                    break;
                case 0xa555:
                    break;
                case 0xa556:
                    break;
                case 0xa557:
                    break;
            }
            ZalmeRex.devices.Add(currentDevice);

            currentDevice.GetVersion();
            
            axisCount = 0;
            hasStep = false;

            // GetNetInfo must run first, because the DI, DO, AI and AO builders only look up the
            // channel maps it caches.
            GetNetInfo(netID);
            GetSlaveInfo(netID);
        }

        /// <summary>
        /// Reads every channel map of the net into the four lists, one kind per list. Judging by
        /// the list each loop fills, the second argument of ecCfg_GetChanMap selects the kind: 0
        /// for DI, 1 for DO, 2 for AI and 3 for AO.
        /// </summary>
        private void GetNetInfo(int netID)
        {
            // Cleared so that maps from the previous net cannot match this net's slave indexes.
            diMapList.Clear();
            doMapList.Clear();
            aiMapList.Clear();
            aoMapList.Clear();

            SafeNativeMethods.TEcNetConfig netConfig = new SafeNativeMethods.TEcNetConfig();
            SafeNativeMethods.TEcDioChanMap ecDioChanMap = new SafeNativeMethods.TEcDioChanMap();
            SafeNativeMethods.TEcAioChanMap ecAioChanMap = new SafeNativeMethods.TEcAioChanMap();

            // Each buffer is sized from the managed struct layout, so one native call writes
            // exactly one map into it.
            int ecDioChanMapSize = Marshal.SizeOf(ecDioChanMap);
            int ecAioChanMapSize = Marshal.SizeOf(ecAioChanMap);

            // One unmanaged buffer per map layout is reused for every read. Each PtrToStructure
            // turns the buffer's current contents into the value stored in the list before the
            // next call overwrites it.
            IntPtr ecDioChanMapPtr = Marshal.AllocHGlobal(ecDioChanMapSize);
            IntPtr ecAioChanMapPtr = Marshal.AllocHGlobal(ecAioChanMapSize);

            // The NumDiChanMaps, NumDoChanMaps, NumAiChanMaps and NumAoChanMaps counts returned
            // here bound the four loops; a count of zero leaves that list empty.
            SafeNativeMethods.ecCfg_GetNetConfig(netID, ref netConfig, ref errorCode);

            for (int i = 0; i < netConfig.NumDiChanMaps; i++)
            {
                SafeNativeMethods.ecCfg_GetChanMap(netID, 0, i, ecDioChanMapPtr, ecDioChanMapSize, ref errorCode);
                ecDioChanMap = (SafeNativeMethods.TEcDioChanMap)Marshal.PtrToStructure(ecDioChanMapPtr, typeof(SafeNativeMethods.TEcDioChanMap));
                diMapList.Add(ecDioChanMap);
            }

            for (int i = 0; i < netConfig.NumDoChanMaps; i++)
            {
                SafeNativeMethods.ecCfg_GetChanMap(netID, 1, i, ecDioChanMapPtr, ecDioChanMapSize, ref errorCode);
                ecDioChanMap = (SafeNativeMethods.TEcDioChanMap)Marshal.PtrToStructure(ecDioChanMapPtr, typeof(SafeNativeMethods.TEcDioChanMap));
                doMapList.Add(ecDioChanMap);
            }

            for (int i = 0; i < netConfig.NumAiChanMaps; i++)
            {
                SafeNativeMethods.ecCfg_GetChanMap(netID, 2, i, ecAioChanMapPtr, ecAioChanMapSize, ref errorCode);
                ecAioChanMap = (SafeNativeMethods.TEcAioChanMap)Marshal.PtrToStructure(ecAioChanMapPtr, typeof(SafeNativeMethods.TEcAioChanMap));
                aiMapList.Add(ecAioChanMap);
            }

            for (int i = 0; i < netConfig.NumAoChanMaps; i++)
            {
                SafeNativeMethods.ecCfg_GetChanMap(netID, 3, i, ecAioChanMapPtr, ecAioChanMapSize, ref errorCode);
                ecAioChanMap = (SafeNativeMethods.TEcAioChanMap)Marshal.PtrToStructure(ecAioChanMapPtr, typeof(SafeNativeMethods.TEcAioChanMap));
                aoMapList.Add(ecAioChanMap);
            }

            // Freed only after all four loops, since each buffer serves every loop of its layout.
            Marshal.FreeHGlobal(ecDioChanMapPtr);
            Marshal.FreeHGlobal(ecAioChanMapPtr);
        }

        /// <summary>
        /// Walks the net's configured slaves in index order and dispatches each on AxisType. It
        /// then turns the gathered axis count into the device's first motion entry.
        /// </summary>
        private void GetSlaveInfo(int netID)
        {
            uint slaveCount = SafeNativeMethods.ecNet_GetCfgSlaveCount(netID, ref errorCode);
            Log.Add(new LogInfo(loadingDeviceType, "ecNet_GetCfgSlaveCount", string.Format("slaveCount = {0}", slaveCount), errorCode, LogLevel.CMD));

            // If reading the count fails, the scan stops here, and the device keeps no slave I/O
            // and no motion entry.
            if (errorCode != 0)
                return;

            // slaveID runs from 0 to slaveCount-1. This is the same index the channel maps store
            // in SlvIdx.
            for (ushort slaveID = 0; slaveID < slaveCount; slaveID++)
            {
                SafeNativeMethods.ecCfg_GetSlaveConfig(netID, slaveID, ref slaveCfg, ref errorCode);
                Log.Add(new LogInfo(loadingDeviceType, "ecCfg_GetSlaveConfig", string.Format("netID : {0}. slaveIndex : {1}, AxisType : {2}, VendorID : 0x{3:X}. ProdCode : 0x{4:X}.", netID, slaveID, slaveCfg.AxisType, slaveCfg.VendId, slaveCfg.ProdCode), errorCode, LogLevel.CMD));

                // Axis-type slaves become I/O entries. Step types add axes and a driver DO, and
                // drive and sim types add axes. Any other AxisType value adds nothing.
                switch (slaveCfg.AxisType)
                {                    
                    case (byte)SafeNativeMethods.TEcModDevType.cAxAxis:
                        GetSlaveInfo_AxisType_0(slaveID);
                        break;
                    case (byte)SafeNativeMethods.TEcModDevType.cAxStep:
                        GetSlaveInfo_AxisType_1(slaveID);
                        break;
                    case (byte)SafeNativeMethods.TEcModDevType.cAxDrive:
                    case (byte)SafeNativeMethods.TEcModDevType.cAxSim:
                        GetSlaveInfo_AxisType_2(slaveID);
                        break;
                }
            }

            // Example: three drive slaves of two axes each set hasStep and leave axisCount at 6.
            // With only step slaves, hasStep stays false, and the count from ecmGn_GetAxisList,
            // read into a 64-byte list, replaces the sum.
            if (axisCount > 0)
            {
                if (!hasStep)
                {
                    Byte[] axisList = new byte[64];
                    axisCount = SafeNativeMethods.ecmGn_GetAxisList(netID, axisList, 64, ref errorCode);
                }

                // Axis Group 첫번째 요소 추가.
                currentDevice.motionList.Add(new Info_Mot_EtherCAT(currentDevice, axisCount, 0, "", 0));
            }

            Log.Add(new LogInfo(loadingDeviceType, "EtherCAT Load", "End", LogLevel.CMD));
        }

        /// <summary>
        /// Builds the I/O entries of one slave. It finds the slave's module row and counts its I/O
        /// kinds, then runs the four channel builders and GetEtcInfo, which all read module,
        /// funcCount and isMultiFunction as set here.
        /// </summary>
        private void GetSlaveInfo_AxisType_0(int slaveID)
        {
            string name = "UnKnown";
            // x is a string array, so Contains is the LINQ element test: a row matches only if one
            // field equals ProdCode in uppercase hex without leading zeros (for example, 0x302
            // gives "302"). If several rows match, the last one wins.
            module = List.moduleList.FindLast(x => x.Contains(slaveCfg.ProdCode.ToString("X")));
            if (module == null)
            {
                Log.Add(new LogInfo(loadingDeviceType, "Load", string.Format("Undefinded module. VendorID : 0x{0:X}. ProductCode : 0x{1:X}.", slaveCfg.VendId, slaveCfg.ProdCode), LogLevel.ERROR));
                // The fallback row keeps four fields because later code reads index 1 as the name
                // and index 3 as a channel count, here 0.
                module = new string[] { slaveCfg.ProdCode.ToString("X"), "Undefinded module", "ETC", "0" };
            }
            // PhysAddr is padded to four hex digits; for example, 0x100 gives "[0100]", followed
            // by two spaces and the module name.
            name = string.Format("[{0:X4}]  {1}", slaveCfg.PhysAddr, module[1]);

            SafeNativeMethods.TEcSlvTypeInfo ecSlvTypeInfo = new SafeNativeMethods.TEcSlvTypeInfo();
            // The per-kind channel counts returned here decide funcCount below. The channel
            // entries themselves come from the cached maps.
            SafeNativeMethods.ecSlv_GetTypeInfo_A(netID, slaveID, ref ecSlvTypeInfo, ref errorCode);
            Log.Add(new LogInfo(loadingDeviceType, "ecSlv_GetTypeInfo", string.Format("netID : {0}. slaveIndex : {1}. PhysAddr : 0x{2}", netID, slaveID, slaveCfg.PhysAddr), errorCode, LogLevel.CMD));

            // Example: a slave with 16 DI and 16 DO channels and no analog channels counts 2, so
            // isMultiFunction is true. A slave with no channels counts 0 and is left to
            // GetEtcInfo.
            funcCount = 0;
            funcCount += ecSlvTypeInfo.DiInfo.NumChannels > 0 ? 1 : 0;
            funcCount += ecSlvTypeInfo.DoInfo.NumChannels > 0 ? 1 : 0;
            funcCount += ecSlvTypeInfo.aiInfo.NumChannels > 0 ? 1 : 0;
            funcCount += ecSlvTypeInfo.aoInfo.NumChannels > 0 ? 1 : 0;

            isMultiFunction = funcCount > 1;

            GetDiInfo(slaveID, name);
            GetDoInfo(slaveID, name);
            GetAiInfo(slaveID, name);
            GetAoInfo(slaveID, name);

            GetEtcInfo(slaveID, name);
        }

        private void GetDiInfo(int slaveID, string name)
        {
            // Only this slave's maps are taken, in map order, and each becomes one DI entry.
            List<SafeNativeMethods.TEcDioChanMap> ecDiMaps = diMapList.FindAll(x => x.SlvIdx == slaveID);
            int ecDiMapsIndex = 0;
            foreach (var ecDiMap in ecDiMaps)
            {
                // Sums DI entries over every registered device, the current one included, which
                // gives the next global DI index. For example, 16 entries on earlier devices and 2
                // on this one give 18.
                int index = ZalmeRex.devices.Sum(x => x.diList.Count);
                // With several maps, each entry is numbered, for example "[0100] Digital In [0]"
                // and "[0100] Digital In [1]". With one map, a multi-function slave gets "[0100]
                // Digital In", and a DI-only slave keeps the slave name with an empty parentName.
                // indexOnSlaveIoType counts this device's earlier DI entries that share physAddr.
                DevInfo_IO di = new DevInfo_IO(currentDevice, ecDiMap.NumChans, ecDiMap.StaGlobChan, IoType.DI, 0, AioMode.Volt)
                {
                    indexOnIoType = index,
                    indexOnDeviceIoType = currentDevice.diList.Count,
                    indexOnSlaveIoType = currentDevice.diList.Count(x => x.physAddr.Equals(slaveCfg.PhysAddr)),
                    Name = ecDiMaps.Count > 1 ? string.Format("[{0:X4}] Digital In [{1}]", slaveCfg.PhysAddr, ecDiMapsIndex++) : isMultiFunction ? string.Format("[{0:X4}] Digital In", slaveCfg.PhysAddr) : name,
                    parentName = (isMultiFunction || ecDiMaps.Count > 1) ? name : string.Empty,
                    physAddr = slaveCfg.PhysAddr,
                    SlaveIndex = slaveID,
                    ioProperty = IoProperty.IsECAT_ETS | IoProperty.UsingLocalCh,
                };

                // DiSplit marks a slave whose DI is spread over more than one map. DiLatch is
                // added only when the device reports that motion function.
                di.ioProperty |= ecDiMaps.Count > 1 ? IoProperty.DiSplit : 0;
                if (currentDevice.supportMotionFunction.HasFlag(SupportMotionFunction.DiLatch))
                    di.ioProperty |= IoProperty.DiLatch;

                currentDevice.diList.Add(di);                
            }
        }

        private void GetAiInfo(int slaveID, string name)
        {
            // Groups this slave's AI maps by SlotIndex, so each slot becomes one entry. The
            // entry's channel count is the group size and its start channel is the first map's
            // GlobalCh; for example, maps in slots 0, 0 and 1 yield entries of 2 and 1 channels.
            var ecAiMaps = aiMapList.Where(d => d.SlvIdx.Equals(slaveID)).GroupBy(d => d.SlotIndex).Select(g => new { Ch = g.ToList() }).ToList();
            int ecAiMapsIndex = 0;
            foreach (var ecAiMap in ecAiMaps)
            {
                int index = ZalmeRex.devices.Sum(x => x.aiList.Count);
                DevInfo_IO ai = new DevInfo_IO(currentDevice, ecAiMap.Ch.Count(), (ushort)ecAiMap.Ch[0].GlobalCh, IoType.AI, 0, AioMode.Volt)
                {
                    indexOnIoType = index,
                    indexOnDeviceIoType = currentDevice.aiList.Count,
                    indexOnSlaveIoType = currentDevice.aiList.Count(x => x.physAddr.Equals(slaveCfg.PhysAddr)),
                    Name = ecAiMaps.Count > 1 ? string.Format("[{0:X4}] Analog In [{1}]", slaveCfg.PhysAddr, ecAiMapsIndex++) : isMultiFunction ? string.Format("[{0:X4}] Analog In", slaveCfg.PhysAddr) : name,
                    parentName = (isMultiFunction || ecAiMaps.Count > 1) ? name : string.Empty,
                    physAddr = slaveCfg.PhysAddr,
                    SlaveIndex = slaveID,
                };
                ai.ioProperty |= IoProperty.AioValueType;
                // IsSlot of the group's first map sets the slot flag for the whole entry.
                ai.ioProperty |= ecAiMap.Ch[0].IsSlot == 1 ? IoProperty.IsDramerix : 0;
                ai.SlotIndex = (int)ecAiMap.Ch[0].SlotIndex;

                // Only for VendId 0xAAAAAAAA is the mode chosen from the module name; any other
                // vendor gets voltage only.
                if (slaveCfg.VendId == 0xAAAAAAAA)
                {
                    ai.ioProperty |= IoProperty.IsDramerix;
                    // ECS or ETS is chosen by whether the slave name contains "ECS".
                    ai.ioProperty |= name.Contains("ECS") ? IoProperty.IsECAT_ECS : IoProperty.IsECAT_ETS;

                    // The Length check guarantees a character at index 8. 'V' gives voltage and
                    // 'I' gives current. Any other character adds range plus both modes, and so
                    // does a name of 8 characters or fewer.
                    if (module[1].Length > 8)
                    {
                        switch (module[1].Substring(8)[0])
                        {
                            case 'V':
                                ai.ioProperty |= IoProperty.AioVolt;
                                break;
                            case 'I':
                                ai.ioProperty |= IoProperty.AioCurrent;
                                break;
                            default:
                                ai.ioProperty |= IoProperty.AioRange | IoProperty.AioVolt | IoProperty.AioCurrent;
                                break;
                        }
                    }
                    else
                    {
                        ai.ioProperty |= IoProperty.AioRange | IoProperty.AioVolt | IoProperty.AioCurrent;
                    }
                }
                else
                    ai.ioProperty |= IoProperty.AioVolt;

                currentDevice.aiList.Add(ai);
            }
        }

        private void GetAoInfo(int slaveID, string name)
        {
            // Uses the same slot grouping, indexing and naming as GetAiInfo, applied to the AO
            // maps.
            var ecAoMaps = aoMapList.Where(d => d.SlvIdx.Equals(slaveID)).GroupBy(d => d.SlotIndex).Select(g => new { Ch = g.ToList() }).ToList();
            int ecAoMapsIndex = 0;
            foreach (var ecAoMap in ecAoMaps)
            {
                int index = ZalmeRex.devices.Sum(x => x.aoList.Count);
                DevInfo_IO ao = new DevInfo_IO(currentDevice, ecAoMap.Ch.Count(), (ushort)ecAoMap.Ch[0].GlobalCh, IoType.AO, 0, AioMode.Volt)
                {
                    indexOnIoType = index,
                    indexOnDeviceIoType = currentDevice.aoList.Count,
                    indexOnSlaveIoType = currentDevice.aoList.Count(x => x.physAddr.Equals(slaveCfg.PhysAddr)),
                    Name = ecAoMaps.Count > 1 ? string.Format("[{0:X4}] Analog Out [{1}]", slaveCfg.PhysAddr, ecAoMapsIndex++) : isMultiFunction ? string.Format("[{0:X4}] Analog Out", slaveCfg.PhysAddr) : name,
                    parentName = (isMultiFunction || ecAoMaps.Count > 1) ? name : string.Empty,
                    physAddr = slaveCfg.PhysAddr,
                    SlaveIndex = slaveID,
                };
                ao.ioProperty |= IoProperty.AioValueType;
                ao.ioProperty |= ecAoMap.Ch[0].IsSlot == 1 ? IoProperty.IsDramerix : 0;
                ao.SlotIndex = (int)ecAoMap.Ch[0].SlotIndex;

                if (slaveCfg.VendId == 0xAAAAAAAA)
                {
                    ao.ioProperty |= IoProperty.IsDramerix;

                    // Here the character read is the one at index 6, behind a Length check of more
                    // than 7. 'V' or 'I' selects one mode, while any other letter or a shorter
                    // name gets both.
                    if (module[1].Length > 7)
                    {
                        switch (module[1].Substring(6, 1))
                        {
                            case "V":
                                ao.ioProperty |= IoProperty.AioVolt;
                                break;
                            case "I":
                                ao.ioProperty |= IoProperty.AioCurrent;
                                break;
                            default:
                                ao.ioProperty |= IoProperty.AioVolt | IoProperty.AioCurrent;
                                break;
                        }
                    }
                    else
                        ao.ioProperty |= IoProperty.AioVolt | IoProperty.AioCurrent;

                    // For slave names containing "ETS", AioRange is added unless ProdCode is
                    // 0x5032D406.
                    if (name.Contains("ETS"))
                    {
                        ao.ioProperty |= slaveCfg.ProdCode == 0x5032D406 ? 0 : IoProperty.AioRange;
                    }
                }
                else
                {
                    ao.ioProperty |= IoProperty.AioVolt;
                }


                currentDevice.aoList.Add(ao);
            }
        }

        private void GetDoInfo(int slaveID, string name)
        {
            // Mirrors GetDiInfo for DO maps, with DoSplit for a slave spread over several maps and
            // no latch flag.
            List<SafeNativeMethods.TEcDioChanMap> ecDoMaps = doMapList.FindAll(x => x.SlvIdx == slaveID);
            int ecDoMapsIndex = 0;
            foreach (var ecDoMap in ecDoMaps)
            {
                int index = ZalmeRex.devices.Sum(x => x.doList.Count);
                DevInfo_IO @do = new DevInfo_IO(currentDevice, ecDoMap.NumChans, ecDoMap.StaGlobChan, IoType.DO, 0, AioMode.Volt)
                {
                    indexOnIoType = index,
                    indexOnDeviceIoType = currentDevice.doList.Count,
                    indexOnSlaveIoType = currentDevice.doList.Count(x => x.physAddr.Equals(slaveCfg.PhysAddr)),
                    Name = ecDoMaps.Count > 1 ? string.Format("[{0:X4}] Digital Out [{1}]", slaveCfg.PhysAddr, ecDoMapsIndex++) : isMultiFunction ? string.Format("[{0:X4}] Digital Out", slaveCfg.PhysAddr) : name,
                    parentName = (isMultiFunction || ecDoMaps.Count > 1) ? name : string.Empty,
                    physAddr = slaveCfg.PhysAddr,
                    SlaveIndex = slaveID,
                    ioProperty = IoProperty.IsECAT_ETS | IoProperty.UsingLocalCh,
                };

                @do.ioProperty |= ecDoMaps.Count > 1 ? IoProperty.DoSplit : 0;

                currentDevice.doList.Add(@do);                
            }
        }

        /// <summary>
        /// Adds this slave's axes to axisCount, then adds a 32-channel driver DO for the axis the
        /// SDK assigns to the slave.
        /// </summary>
        private void GetSlaveInfo_AxisType_1(int slaveID) //Step Motor
        {
            // A nonzero AxisCount from the slave config is used as is; otherwise the count is
            // derived per vendor below.
            if (slaveCfg.AxisCount != 0)
            {
                axisCount += (int)slaveCfg.AxisCount;
            }
            else
            {

                switch (slaveCfg.VendId)
                {
                    case 0x000002BE:
                        int moduleType = 0;
                        // Reads 4 bytes at EEPROM offset 0xC into moduleType. If the read fails,
                        // the slave adds no axes.
                        SafeNativeMethods.ecSlv_ReadEEPR_A(this.netID, slaveID, 0xC, 4, ref moduleType, ref this.errorCode);
                        if (errorCode == 0)
                        {
                            // Drops the lowest four hex digits and counts the nonzero digits left.
                            // For example, 0x1100ABCD gives "1100ABCD", then "1100", then "11", so
                            // 2 axes. A value of four hex digits or fewer adds 0.
                            string buffer = moduleType.ToString("X");
                            int Axisnum = 0;
                            if (buffer.Length > 4)
                                Axisnum = buffer.Substring(0, buffer.Length - 4).Replace("0", "").Length;
                            axisCount += Axisnum;
                        }
                        break;
                    default:
                        // Other vendors add one axis unless ProdCode is one of the two listed
                        // multi-axis codes.
                        if (slaveCfg.ProdCode == 0x00000302) // SG02-S0200 Minas-Delta
                            axisCount += 2;
                        else if (slaveCfg.ProdCode == 0x00000303) // SG03-S0300 Minas-Delta
                            axisCount += 3;
                        else
                            axisCount++;
                        break;
                }

                
                
            }

            // The axis ID comes from the SDK's slave-to-axis mapping and goes into the driver DO's
            // constructor and parentName.
            int axisID = SafeNativeMethods.ecmGn_SlaveIndexToAxis(netID, slaveID, ref errorCode);
            AddDriverDO(currentDevice, slaveCfg, axisID);
        }

        /// <summary>
        /// Drive and sim slaves set hasStep, so GetSlaveInfo keeps the summed axisCount. Only the
        /// listed ProdCodes add axes; others add none.
        /// </summary>
        private void GetSlaveInfo_AxisType_2(int slaveID) // Drive
        {
            hasStep = true;
            switch (slaveCfg.ProdCode)
            {
                case 0x5032B761: // WELREDEX-DL01-EC05 (Drive 1EA Version)
                    axisCount++;
                    break;
                case 0x50324762:
                case 0x5032D752:
                    axisCount += 2;
                    break;
                case 0x50323766: // CMC-EC04
                    {
                        axisCount += 6;
                        // These CMC entries are not built from channel maps. hDevice holds a raw
                        // pointer into the slave's input PDO buffer, offset by six InPDO sizes,
                        // and the entries are typed EtherCAT_CMC.
                        var inPDOPtr = SafeNativeMethods.ecSlv_InPDO_GetBufPtr(netID, slaveCfg.PhysAddr, 0, ref errorCode);
                        inPDOPtr += Marshal.SizeOf(typeof(EtherCAT.Slave.CMC.InPDO)) * 6; //0~5 : EC1~EC6, 6 : SUM

                        DevInfo_IO di = new DevInfo_IO(currentDevice, 16, 0, IoType.DI, 0, AioMode.Volt)
                        {
                            devType = DevType.EtherCAT_CMC,
                            indexOnIoType = ZalmeRex.devices.Sum(x => x.diList.Count),
                            indexOnDeviceIoType = currentDevice.diList.Count,
                            hDevice = inPDOPtr,
                            Name = string.Format("Digital In"),
                            physAddr = slaveCfg.PhysAddr,
                            SlaveIndex = slaveID,
                            ioProperty = IoProperty.IsECAT_ETS,
                            parentName = string.Format("[{0:X4}]  CMC", slaveCfg.PhysAddr),
                        };
                        currentDevice.diList.Add(di);

                        // The DO entry takes the same kind of pointer from the output PDO buffer,
                        // offset by six OutPDO sizes, and has 12 channels against the DI's 16.
                        var outPDOPtr = SafeNativeMethods.ecSlv_OutPDO_GetBufPtr(netID, slaveCfg.PhysAddr, 0, ref errorCode);
                        outPDOPtr += Marshal.SizeOf(typeof(EtherCAT.Slave.CMC.OutPDO)) * 6; //0~5 : EC1~EC6, 6 : SUM

                        DevInfo_IO @do = new DevInfo_IO(currentDevice, 12, 0, IoType.DO, 0, AioMode.Volt)
                        {
                            devType = DevType.EtherCAT_CMC,
                            indexOnIoType = ZalmeRex.devices.Sum(x => x.doList.Count),
                            indexOnDeviceIoType = currentDevice.doList.Count,
                            hDevice = outPDOPtr,
                            Name = string.Format("Digital Out"),
                            physAddr = slaveCfg.PhysAddr,
                            SlaveIndex = slaveID,
                            ioProperty = IoProperty.IsECAT_ETS,
                            parentName = string.Format("[{0:X4}]  CMC", slaveCfg.PhysAddr),
                        };
                        currentDevice.doList.Add(@do);

                        // The counter has three channels and, unlike the DI and DO, no
                        // indexOnDeviceIoType or hDevice.
                        DevInfo_IO cnt = new DevInfo_IO(currentDevice, 3, 0, IoType.COUNTER, 0, AioMode.Volt)
                        {
                            devType = DevType.EtherCAT_CMC,
                            indexOnIoType = ZalmeRex.devices.Sum(x => x.cntList.Count),                            
                            Name = string.Format("Counter"),
                            physAddr = slaveCfg.PhysAddr,
                            SlaveIndex = slaveID,
                            ioProperty = IoProperty.IsECAT_ETS,
                            parentName = string.Format("[{0:X4}]  CMC", slaveCfg.PhysAddr),
                        };
                        currentDevice.cntList.Add(cnt);
                    }
                    break;
            }
        }

        /// <summary>
        /// Handles slaves that have no DI, DO, AI or AO channels and chooses an entry from
        /// ProdCode. If any I/O kind was found earlier, it returns at once.
        /// </summary>
        private void GetEtcInfo(int slaveID, string name)
        {
            if (funcCount > 0)
                return;

            // ProdCode 0 only logs an error and adds nothing.
            if (slaveCfg.ProdCode == 0)
            {
                Log.Add(new LogInfo(loadingDeviceType, "ECAT_Load_CNT", "Undefined EtherCAT Module is connected", LogLevel.ERROR));
                return;
            }

            DevInfo_IO item;            

            int ch = 0;

            switch (slaveCfg.ProdCode)
            {
                // This ProdCode returns without adding any entry.
                case 0x5032C100: // WELREDEX-LJ01-EC24
                    return;
                case 0x50323552: // WELREDEX-LD04-EC02
                case 0x5032C558: // WELREDEX-LJ02-LPAS3-EC04
                    // The channel count is module[3] from the module table. If it does not parse,
                    // TryParse leaves ch at 0 and a zero-channel counter is added.
                    int.TryParse(module[3], out ch);
                    item = new DevInfo_IO(currentDevice, ch, 0, IoType.COUNTER, 0, AioMode.Volt)
                    {
                        indexOnIoType = ZalmeRex.devices.Sum(x => x.cntList.Count),
                        Name = name,
                        physAddr = slaveCfg.PhysAddr,
                        SlaveIndex = slaveID,
                        ioProperty = IoProperty.IsECAT_ETS,
                    };
                    currentDevice.cntList.Add(item);
                    return;
                case 0x5032C602: // WELREDEX-LJ02-SCOM232-EC02
                case 0x5032C612: // WELREDEX-LJ02-SCOM422-EC02
                case 0x5032D628: // WELREDEX-LJ02-SCOM232-EC04
                    // Same channel rule for serial entries, which go to serialList with an index
                    // counted over all devices' serial lists.
                    int.TryParse(module[3], out ch);
                    item = new DevInfo_IO(currentDevice, ch, 0, IoType.SERIAL, 0, AioMode.Volt)
                    {
                        indexOnIoType = ZalmeRex.devices.Sum(x => x.serialList.Count),
                        Name = name,
                        physAddr = slaveCfg.PhysAddr,
                        SlaveIndex = slaveID,
                        ioProperty = IoProperty.IsECAT_ETS,
                    };
                    currentDevice.serialList.Add(item);
                    return;
                case 0x50324762: // WELREDEX_DL01-PN2-EC02
                case 0x5032D752: // WELREDEX_DL01-PN2-EC06
                    // Adds two axes and sets hasStep, which keeps GetSlaveInfo from replacing the
                    // count; no I/O entry is added.
                    axisCount += 2;
                    hasStep = true;
                    return;
                case 0x50323766: // CMC-EC04
                    {
                        // Builds the same axes and DI, DO and counter entries as the CMC branch of
                        // GetSlaveInfo_AxisType_2, for a slave of this ProdCode that reaches here
                        // with no I/O kinds.
                        axisCount += 6;
                        hasStep = true;
                        var inPDOPtr = SafeNativeMethods.ecSlv_InPDO_GetBufPtr(netID, slaveCfg.PhysAddr, 0, ref errorCode);
                        inPDOPtr += Marshal.SizeOf(typeof(EtherCAT.Slave.CMC.InPDO)) * 6; //0~5 : EC1~EC6, 6 : SUM

                        DevInfo_IO di = new DevInfo_IO(currentDevice, 16, 0, IoType.DI, 0, AioMode.Volt)
                        {
                            devType = DevType.EtherCAT_CMC,
                            indexOnIoType = ZalmeRex.devices.Sum(x => x.diList.Count),
                            indexOnDeviceIoType = currentDevice.diList.Count,
                            hDevice = inPDOPtr,
                            Name = string.Format("Digital In"),
                            physAddr = slaveCfg.PhysAddr,
                            SlaveIndex = slaveID,
                            ioProperty = IoProperty.IsECAT_ETS,
                            parentName = string.Format("[{0:X4}]  CMC", slaveCfg.PhysAddr),
                        };
                        currentDevice.diList.Add(di);

                        var outPDOPtr = SafeNativeMethods.ecSlv_OutPDO_GetBufPtr(netID, slaveCfg.PhysAddr, 0, ref errorCode);
                        outPDOPtr += Marshal.SizeOf(typeof(EtherCAT.Slave.CMC.OutPDO)) * 6; //0~5 : EC1~EC6, 6 : SUM

                        DevInfo_IO @do = new DevInfo_IO(currentDevice, 12, 0, IoType.DO, 0, AioMode.Volt)
                        {
                            devType = DevType.EtherCAT_CMC,
                            indexOnIoType = ZalmeRex.devices.Sum(x => x.doList.Count),
                            indexOnDeviceIoType = currentDevice.doList.Count,
                            hDevice = outPDOPtr,
                            Name = string.Format("Digital Out"),
                            physAddr = slaveCfg.PhysAddr,
                            SlaveIndex = slaveID,
                            ioProperty = IoProperty.IsECAT_ETS,
                            parentName = string.Format("[{0:X4}]  CMC", slaveCfg.PhysAddr),
                        };
                        currentDevice.doList.Add(@do);

                        DevInfo_IO cnt = new DevInfo_IO(currentDevice, 3, 0, IoType.COUNTER, 0, AioMode.Volt)
                        {
                            devType = DevType.EtherCAT_CMC,
                            indexOnIoType = ZalmeRex.devices.Sum(x => x.cntList.Count),
                            Name = string.Format("Counter"),
                            physAddr = slaveCfg.PhysAddr,
                            SlaveIndex = slaveID,
                            ioProperty = IoProperty.IsECAT_ETS,
                            parentName = string.Format("[{0:X4}]  CMC", slaveCfg.PhysAddr),
                        };
                        currentDevice.cntList.Add(cnt);
                    }
                    break;
                default:
                    // An FMMU entry with nonzero Len gives IoType COUNTER; otherwise the type
                    // combines COUNTER and ETC. Either way the entry has zero channels and goes to
                    // etcList.
                    bool isActiveFmmuCfg = slaveCfg.FMMU.ToList().Exists(x => x.Len > 0);
                    item = new DevInfo_IO(currentDevice, 0, 0, isActiveFmmuCfg ? IoType.COUNTER : IoType.COUNTER | IoType.ETC, 0, AioMode.Volt)
                    {
                        devType = DevType.NONE,
                        Name = name,
                        physAddr = slaveCfg.PhysAddr,
                        SlaveIndex = slaveID,
                    };

                    currentDevice.etcList.Add(item);
                    break;
            }

        }

        /// <summary>
        /// Adds a 32-channel DO flagged as a driver output for one axis. parentName shows the
        /// address and a two-digit axis number; for example, PhysAddr 0x1001 and axis 3 give
        /// "[1001] Axis 03".
        /// </summary>
        private void AddDriverDO(Info_Dev dev, SafeNativeMethods.TEcSlaveCfg slaveCfg, int axisID)
        {
            DevInfo_IO @do = new DevInfo_IO(currentDevice, 32, 0, IoType.DO, axisID, AioMode.Volt)
            {
                devType = DevType.EtherCAT,
                indexOnIoType = ZalmeRex.devices.Sum(x => x.doList.Count),
                indexOnDeviceIoType = currentDevice.doList.Count,
                Name = string.Format("Digital Out"),
                physAddr = slaveCfg.PhysAddr,
                ioProperty = IoProperty.IsECAT_ETS | IoProperty.IsDriver,
                parentName = string.Format("[{0:X4}] Axis {1:00}", slaveCfg.PhysAddr, axisID),
            };

            @do.ioProperty |= IoProperty.DriverDO;
            @do.ioProperty |= IoProperty.IsECAT_ETS;

            dev.doList.Add(@do);
        }
    }
}
