/*
 * Loads the C-Net converter boards through native calls and builds the in-memory model of each
 * board and its I/O slave blocks. DeviceLoad first sets the global loading type, then loads the
 * devices (reloading them on -10000) to get a board count. A failed load or a caught exception
 * ends the method before any board is added; exceptions are also recorded in the shared error
 * list. For each board it adds a device to the shared device list, reads all slave info and turns
 * each handled slave type into DI, DO, AI or AO blocks. It then starts the rings on all boards.
 */
using System;
using System.Linq;
using ElvaVia.CNet;
using ElvaVia.IO;

namespace ElvaVia
{
    /// <summary> Welredex-LX412b (C-Net) 시리얼 컨버터 </summary>
    public class DeviceLoad_CNet
    {
        #region singletone
        public static DeviceLoad_CNet T { get { return instance.Value; } }
        /// <summary>
        /// Lazy creation keeps a single shared loader, and its construction is thread-safe.
        /// </summary>
        static readonly Lazy<DeviceLoad_CNet> instance = new Lazy<DeviceLoad_CNet>(() => new DeviceLoad_CNet());
        #endregion

        #region 1.필드 ========================================================
        /// <summary>
        /// Holds the return code of the latest native call; logs and branches read it right after
        /// each call.
        /// </summary>
        int errorCode = 0;
        #endregion========================================================

        #region 4.메소드 ========================================================
        /// <summary> 주된 장치 로드 메서드 </summary>
        public void DeviceLoad()
        {
            // Set first because every log entry and error record below reads
            // AppState.loadingDeviceType.
            AppState.loadingDeviceType = DevType.CNet;
            // These counts are filled by the native calls through ref; totalDeviceCount sets how
            // many boards the loop below visits.
            Int32 totalDeviceCount      = 0;
            Int32 ring0SlaveCount       = 0;
            Int32 ring1SlaveCount       = 0;

            #region 디바이스 로드
            try
            {
                errorCode = SafeNativeMethods.cmnGnLoadDevice(ZalmeRex.DeviceLoadOption.isDeviceReset, ref totalDeviceCount);
                Log.Add(new LogInfo(AppState.loadingDeviceType, "cmnGnLoadDevice", string.Format("isResetDevice = {0}. totalMasterDeviceCount = {1}", ZalmeRex.DeviceLoadOption.isDeviceReset, totalDeviceCount), errorCode, LogLevel.CMD));

                if (errorCode == -10000)
                {
                    //장비가 Load 되지 않은 상태입니다. 다시 로드하십시오. (cmnGnReloadDevice() 사용)
                    errorCode = SafeNativeMethods.cmnGnReloadDevice(0, ref totalDeviceCount);
                    Log.Add(new LogInfo(AppState.loadingDeviceType, "cmnGnReloadDevice", string.Format("isResetDevice = {0}. totalMasterDeviceCount = {1}", ZalmeRex.DeviceLoadOption.isDeviceReset, totalDeviceCount), errorCode, LogLevel.CMD));
                }
                else if (errorCode != 0)
                {
                    // Any other nonzero code ends the load with only the log entry above and no
                    // record in devLoadErrorList.
                    return;
                }
            }
            catch (BadImageFormatException)
            {
                // The runtime raises BadImageFormatException when the native library's bitness
                // does not match the process, so it is recorded as an OS mismatch.
                ZalmeRex.devLoadErrorList.Add(new DeviceLoadError(AppState.loadingDeviceType.ToString(), DevLoadErrorEnum.OS_NOT_MATCH, ""));
                return;
            }
            catch (DllNotFoundException)
            {
                // The platform name is looked up only to name the missing library in the error
                // record.
                Platform platform = PlatformInfo.t.dicPlatform[AppState.loadingDeviceType];
                ZalmeRex.devLoadErrorList.Add(new DeviceLoadError(AppState.loadingDeviceType.ToString(), DevLoadErrorEnum.DLL_NOT_FOUND, platform.Name) { devName = AppState.loadingDeviceType.ToString() });
                return;
            }
            catch (Exception ex)
            {
                // Any other failure stores the full exception text so the error list keeps the
                // stack trace.
                ZalmeRex.devLoadErrorList.Add(new DeviceLoadError(AppState.loadingDeviceType.ToString(), DevLoadErrorEnum.EXCEPTION, ex.ToString()));
                return;
            }
            #endregion 디바이스 로드

            #region 장치
            // With a board count of zero no device is added, but the rings are still started
            // below.
            for (int deviceNo = 0; deviceNo < totalDeviceCount; deviceNo++)
            {
                //
                // 슬레이브 추가.
                //
                string devName = string.Format("[{0}] WELREDEX-LX412b (C-Net)", deviceNo);
                Info_Dev_CNet device = new Info_Dev_CNet(devName, AppState.loadingDeviceType, deviceNo);
                ZalmeRex.devices.Add(device);
                // The device is added to ZalmeRex.devices before its slaves are read, so the
                // global index sums below already count this device.
                device.GetVersion();

                // Filled by cmnGnGetSlaveInfoAll with every slave on this board; nTotalDevNumber
                // bounds the loop below.
                var deviceList = new SafeNativeMethods.TCMNDevInfo();
                errorCode = SafeNativeMethods.cmnGnGetSlaveInfoAll(deviceNo, ref deviceList, ref ring0SlaveCount, ref ring1SlaveCount);
                Log.Add(new LogInfo(AppState.loadingDeviceType, "cmnGnGetSlaveInfoAll", string.Format("deviceNo = {0}. ring0SlaveCount = {1}. ring1SlaveCount = {2}", deviceNo, ring0SlaveCount, ring1SlaveCount), errorCode, LogLevel.CMD));
                // diCnt, doCnt, aiCnt and aoCnt are channel offsets that restart at 0 for each
                // board; anaCh holds the channel count of the current block.
                for (int devPos = 0, diCnt = 0, doCnt = 0, aiCnt = 0, aoCnt = 0, anaCh = 0; devPos < deviceList.nTotalDevNumber; devPos++)
                {
                    // Bits 1 to 6 of nDevInfo give the type code, with a range of 0 to 63. For
                    // example, nDevInfo 0x09 gives (9 >> 1) & 0x3F = 4, which is "32-00 (DI)".
                    var isExpensionExistCnet = deviceList.SlaveInfo[devPos].nDevInfo >> 1 & 0x3F;
                    // A code outside the CNetSlaveType table throws here, and this loop is outside
                    // the try block, so the exception leaves DeviceLoad.
                    var slaveDevName = CNetSlaveType.T[isExpensionExistCnet];
                    devName = string.Format("[{0}] {1}", deviceList.SlaveInfo[devPos].nDevNumber.ToString(), slaveDevName);
                    // Names with no case here (such as DEV_DATA, AIRTD, AITC or the SC04 types)
                    // add no I/O block.
                    switch (slaveDevName)
                    {
                        case "32-00 (DI)":
                        case "16-00 (DI)":
                            {
                                anaCh = slaveDevName.Contains("32") ? 32 : 16;
                                // The block's first channel is diCnt on this board. indexOnIoType
                                // sums DI blocks over all devices, this one included, so if board
                                // 0 has 2 DI blocks, board 1's first DI block gets indexOnIoType 2
                                // and indexOnDeviceIoType 0.
                                var io = new DevInfo_IO(device, anaCh, diCnt, Item.IoType.DI)
                                {
                                    indexOnIoType = ZalmeRex.devices.Sum(x => x.diList.Count),
                                    indexOnDeviceIoType = device.diList.Count,
                                    Name = devName,
                                    ioProperty = IoProperty.IsCnet
                                };
                                device.diList.Add(io);
                                // Example: a 32-00 slave then a 16-00 slave get offsets 0 and 32,
                                // leaving diCnt at 48.
                                diCnt += anaCh;
                                break;
                            }
                        case "00-32 (DO)":
                        case "00-16 (DO)":
                        case "00-24 (DO)":
                            {
                                // "00-32" gives 32 and "00-24" gives 24; "00-16" contains neither,
                                // so it falls through to 16.
                                anaCh = slaveDevName.Contains("32") ? 32 : slaveDevName.Contains("24") ? 24 : 16;
                                var io = new DevInfo_IO(device, anaCh, doCnt, Item.IoType.DO)
                                {
                                    indexOnIoType = ZalmeRex.devices.Sum(x => x.doList.Count),
                                    indexOnDeviceIoType = device.doList.Count,
                                    Name = devName,
                                    ioProperty = IoProperty.IsCnet
                                };
                                device.doList.Add(io);
                                doCnt += anaCh;
                                break;
                            }
                        case "16-16 (DIO)":
                        case "08-08 (DIO)":
                            {
                                // "16-16 (DIO)" gives 16; "08-08 (DIO)" has no "16", so it gets 8.
                                anaCh = slaveDevName.Contains("16") ? 16 : 8;
                                // A DIO slave yields two blocks with the same channel count: this
                                // input half at the DI offset, then an output half at the DO
                                // offset.
                                var io = new DevInfo_IO(device, anaCh, diCnt, Item.IoType.DI)
                                {
                                    indexOnIoType = ZalmeRex.devices.Sum(x => x.diList.Count),
                                    indexOnDeviceIoType = device.diList.Count,
                                    Name = devName,
                                    ioProperty = IoProperty.IsCnet
                                };
                                device.diList.Add(io);
                                diCnt += anaCh;

                                // The output half gets the same ioProperty as every other
                                // block.
                                io = new DevInfo_IO(device, anaCh, doCnt, Item.IoType.DO)
                                {
                                    indexOnIoType = ZalmeRex.devices.Sum(x => x.doList.Count),
                                    indexOnDeviceIoType = device.doList.Count,
                                    Name = devName,
                                    ioProperty = IoProperty.IsCnet
                                };
                                device.doList.Add(io);
                                // Both offsets advance, so a 16-16 slave after a 32-00 DI slave
                                // starts its inputs at 32 and its outputs at 0.
                                doCnt += anaCh;
                                break;
                            }
                        case "AI08A":
                            {
                                // Analog blocks set no indexOnDeviceIoType, unlike the digital
                                // blocks, and carry digit, volt and current flags besides IsCnet.
                                var io = new DevInfo_IO(device, 8, aiCnt, Item.IoType.AI)
                                {
                                    indexOnIoType = ZalmeRex.devices.Sum(x => x.aiList.Count),
                                    Name = devName,
                                    ioProperty = IoProperty.AioDigit | IoProperty.AioVolt | IoProperty.AioCurrent | IoProperty.IsCnet
                                };
                                device.aiList.Add(io);
                                // The AI offset grows by 8 per AI08A slave, so the second one
                                // starts at channel 8.
                                aiCnt += 8;
                                break;
                            }
                        case "AO04V":
                            {
                                var io = new DevInfo_IO(device, 4, aoCnt, Item.IoType.AO)
                                {
                                    indexOnIoType = ZalmeRex.devices.Sum(x => x.aoList.Count),
                                    Name = devName,
                                    ioProperty = IoProperty.AioDigit | IoProperty.AioVolt | IoProperty.AioCurrent | IoProperty.IsCnet
                                };
                                device.aoList.Add(io);
                                // The AO offset grows by 4 per AO04V slave.
                                aoCnt += 4;
                                break;
                            }
                    }
                }
            }
            #endregion 장치

            #region 모듈 정보
            // Logged once after every board and slave block has been built.
            Log.Add(new LogInfo(AppState.loadingDeviceType, "DeviceLoad", LogLevel.CMD));

            // Starts the rings only after all boards are modelled; its result is only logged.
            errorCode = SafeNativeMethods.cmnGnStartRingAll();
            Log.Add(new LogInfo(AppState.loadingDeviceType, "cmnGnStartRingAll", errorCode, LogLevel.CMD));
            #endregion
        }
        #endregion========================================================
    }
}
