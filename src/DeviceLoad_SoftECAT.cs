/*
 * Loads the software EtherCAT master and registers one network device with its digital and analog
 * I/O blocks. After the library reports success, slaves are scanned and each slave's product info
 * is matched to a module-list row by its revision in hexadecimal. The row's kind and size advance
 * running per-type offsets. Whenever an offset moves, the new span becomes one I/O channel block
 * on the device. A non-zero error code from the load or scan ends the method without the closing
 * log line.
 */
namespace ElvaVia
{
    using ElvaVia.EtherCAT.SoftECAT;
    using ElvaVia.IO;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    ///     Soft ECAT 장치 및 모듈 정보를 로드한다.
    /// </summary>
    public class DeviceLoad_SoftECAT
    {
        private static readonly Lazy<DeviceLoad_SoftECAT> instance = new Lazy<DeviceLoad_SoftECAT>(() => new DeviceLoad_SoftECAT());

        public static DeviceLoad_SoftECAT T { get { return instance.Value; } }

        /// <summary>
        /// Return code filled by reference by each native call; it is reset at the start of every
        /// load.
        /// </summary>
        int errorCode = 0;

        public void DeviceLoad()
        {
            AppState.loadingDeviceType = DevType.Soft_EtherCAT;
            errorCode = 0;
            // Fixed at 1, so only network 0 is scanned.
            int numDevices = 1;

            try
            {
                // The error code comes back through the reference; any non-zero value stops the
                // load before a device is created.
                SafeNativeMethods.ecGn_LoadDevices(ref errorCode);
                Log.Add(new LogInfo(AppState.loadingDeviceType, "ecGn_LoadDevices", "", errorCode, LogLevel.CMD));
                if (errorCode != 0)
                    return;
            }
            catch (BadImageFormatException)
            {
                ZalmeRex.devLoadErrorList.Add(new DeviceLoadError(AppState.loadingDeviceType.ToString(), DevLoadErrorEnum.OS_NOT_MATCH));
                return;
            }
            catch (DllNotFoundException)
            {
                // The library file name is fixed here rather than taken from the platform table.
                ZalmeRex.devLoadErrorList.Add(new DeviceLoadError(AppState.loadingDeviceType.ToString(), DevLoadErrorEnum.DLL_NOT_FOUND, "WelredexSWEcatSdk.dll") { devName = AppState.loadingDeviceType.ToString() });
                return;
            }
            catch (Exception e)
            {
                ZalmeRex.devLoadErrorList.Add(new DeviceLoadError(AppState.loadingDeviceType.ToString(), DevLoadErrorEnum.EXCEPTION, $"{e.ToString()}"));
                return;
            }

            for (int netID = 0; netID < numDevices; netID++)
            {
                UInt32 slaveCount = 0;
                // A scan error returns at once, before the device for this network is created.
                slaveCount = SafeNativeMethods.ecNet_ScanSlaves_ff(netID, ref errorCode);
                Log.Add(new LogInfo(AppState.loadingDeviceType, "ecNet_ScanSlaves", $"netID = {netID}. slaveCount = {slaveCount}", errorCode, LogLevel.CMD));
                if (errorCode != 0)
                    return;

                string name = $"[{netID}] Soft EtherCAT";
                Info_Dev dev = new Info_Dev_Pulse(name, AppState.loadingDeviceType, netID);
                ZalmeRex.devices.Add(dev);
                // The device is added to ZalmeRex.devices before its channels, so the Sum over
                // devices used for indexOnIoType counts only channels registered earlier.
                dev.GetVersion();
                dev.slaveCount = (int)slaveCount;

                int idxDi = 0, lenDiPrev = 0;    // Slave DI IO 버퍼포인터 & 버퍼길이
                int idxDo = 0, lenDoPrev = 0;    // Slave DO IO 버퍼포인터 & 버퍼길이

                int idxAi = 0, lenAiPrev = 0;    // Slave AI IO 버퍼포인터 & 버퍼길이
                int idxAo = 0, lenAoPrev = 0;    // Slave AO IO 버퍼포인터 & 버퍼길이
                // Set from the row's size for SERIAL modules and cleared again for every other
                // slave that has a size.
                int nVirtBaseAxis = 0;

                // Checkpoint slave
                for (UInt16 slave = 0; slave < slaveCount; slave++)
                {
                    var prodInfo = new SafeNativeMethods.TEcSlvProdInfoEx();
                    // Slaves are addressed from 1 here, matching the SlaveIndex stored on each
                    // channel block.
                    SafeNativeMethods.ecSlv_GetProdInfo_A(netID, slave + 1, ref prodInfo, ref errorCode);
                    Log.Add(new LogInfo(AppState.loadingDeviceType, "ecSlv_GetProdInfo_A", $"netID = {netID}", errorCode, LogLevel.CMD));    // 애스키

                    // Matches a row with any column equal to the uppercase hex revision, for
                    // example eep_rev 0x1A2 becomes "1A2". Columns 1, 2 and 3 hold name, kind and
                    // size. An unknown revision is logged and its slave adds no channels.
                    string[] fprSlave = List.moduleList.Find(x => x.Contains(prodInfo.eep_rev.ToString("X")));
                    if (fprSlave == null)
					{
                        Log.Add(new LogInfo(AppState.loadingDeviceType, "Load", $"Undefinded module : {prodInfo.eep_rev.ToString("X")}", LogLevel.ERROR));
                        continue;
					}

                    name = $"[{slave:00}]  {fprSlave[1]}";
                    // Rows with size "0" are skipped; an unparsable size reads as 0 and moves no
                    // offset.
                    switch (fprSlave[3])
                    {
                        case "0": 
                            continue;
                        default:
                            nVirtBaseAxis = 0;
                            int.TryParse(fprSlave[3], out int size);
                            switch (fprSlave[2])
                            {
                                case "DI":  // 디지털 입력 DI
                                    idxDi += size;
                                    break;
                                case "DO":  // 디지털 출력 DO
                                    idxDo += size;
                                    break;
                                case "AI":  // 아날로그 입력 AI
                                    idxAi += size;
                                    break;
                                case "AO":  // 아날로그 출력 AO
                                    idxAo += size;
                                    break;

                                // ET모듈은 Config 주소에 의해 I/O 오염이 있을 경우 & BETTER에 IO 사용시, 최대 I/O 중첩 사용 되는 이슈 가 있어서 
                                // 최대로 가능한 값만 체크되도록 수정
                                case "DIO": // 디지털 입력/출력 DIO
                                    idxDi += size;
                                    idxDo += size;
                                    break;
                                case "AIO": // 아날로그 입력/출력 AIO
                                    // AIO ignores the row size and always adds 4 analog inputs and
                                    // 2 analog outputs.
                                    idxAi += 4;
                                    idxAo += 2;
                                    break;
                                case "SERIAL": // Serial
                                    // SERIAL moves no offset, so no channel block follows for it.
                                    int.TryParse(fprSlave[3], out nVirtBaseAxis);
                                    break;
                            }

                            // Each offset is compared with where the previous block ended; a
                            // change creates a block of the difference starting at the old end.
                            // Example: a 16-point DI slave then an 8-point DIO slave give a DI
                            // block of 16 at 0, then a DI block of 8 at 16 and a DO block of 8 at
                            // 0.
                            if (idxDi != lenDiPrev)
                            {
                                var di = new DevInfo_IO(dev, idxDi - lenDiPrev, lenDiPrev, Item.IoType.DI, 0, Item.AioMode.Volt)
                                {
                                    indexOnIoType = ZalmeRex.devices.Sum(x => x.diList.Count),
                                    indexOnDeviceIoType = dev.diList.Count,
                                    physAddr = prodInfo.configadr,
                                    SlaveIndex = slave + 1,  // 소프트 EhterCAT은 마스터포함 Node 0 부터 읽어서 +1 해줌.
                                    Name = name,
                                    ioProperty = IoProperty.IsECAT_ETS | IoProperty.IsDramerix
                                };
                                dev.diList.Add(di);
                                lenDiPrev = idxDi;
                            }
                            if (idxDo != lenDoPrev)
                            {
                                var @do = new DevInfo_IO(dev, idxDo - lenDoPrev, lenDoPrev, Item.IoType.DO, 0, Item.AioMode.Volt)
                                {
                                    indexOnIoType = ZalmeRex.devices.Sum(x => x.doList.Count),
                                    indexOnDeviceIoType = dev.doList.Count,
                                    physAddr = prodInfo.configadr,
                                    SlaveIndex = slave + 1,  // 소프트 EhterCAT은 마스터포함 Node 0 부터 읽어서 +1 해줌.
                                    Name = name,
                                    ioProperty = IoProperty.IsECAT_ETS | IoProperty.IsDramerix
                                };
                                dev.doList.Add(@do);

                                lenDoPrev = idxDo;
                            }
                            if (idxAi != lenAiPrev)
                            {
                                var ai = new DevInfo_IO(dev, idxAi - lenAiPrev, lenAiPrev, Item.IoType.AI, 0, Item.AioMode.Volt)
                                {
                                    indexOnIoType = ZalmeRex.devices.Sum(x => x.aiList.Count),
                                    physAddr = prodInfo.configadr,
                                    SlaveIndex = slave + 1,  // 소프트 EhterCAT은 마스터포함 Node 0 부터 읽어서 +1 해줌.
                                    Name = name,
                                    ioProperty = IoProperty.IsECAT_ETS
                                };
                                // Only names containing "ETS" get the range, value-type and
                                // Dramerix properties on analog channels.
                                if (name.Contains("ETS"))
                                    ai.ioProperty |= IoProperty.AioRange | IoProperty.AioValueType | IoProperty.IsDramerix;
                                dev.aiList.Add(ai);
                                lenAiPrev = idxAi;
                            }
                            if (idxAo != lenAoPrev)
                            {
                                var ao = new DevInfo_IO(dev, idxAo - lenAoPrev, lenAoPrev, Item.IoType.AO, 0, name.Contains("I") ? Item.AioMode.Curr : Item.AioMode.Volt)
                                {
                                    indexOnIoType = ZalmeRex.devices.Sum(x => x.aoList.Count),
                                    physAddr = prodInfo.configadr,
                                    SlaveIndex = slave + 1,  // 소프트 EhterCAT은 마스터포함 Node 0 부터 읽어서 +1 해줌.
                                    Name = name,
                                    ioProperty = IoProperty.IsECAT_ETS
                                };
                                if (name.Contains("ETS"))
                                    ao.ioProperty |= IoProperty.AioRange | IoProperty.AioValueType | IoProperty.IsDramerix;
                                dev.aoList.Add(ao);
                                lenAoPrev = idxAo;
                            }

                            break;
                    }
                }
            }
            // Logged once after all slaves, and only when neither the load nor the scan returned
            // early.
            Log.Add(new LogInfo(AppState.loadingDeviceType, "DeviceLoad", LogLevel.CMD));
        }
    }
}
