/*
 * Routes digital I/O, analog channel and position-correction calls from a device index to the
 * native driver of that device's bus type. Each full method looks up Devices[deviceIndex],
 * switches on its DeviceType (or on blockType for cEIP_MDIO blocks), calls the matching
 * SafeNativeMethods alias and logs the call with Log.Add. Shorter overloads fill in device 0 and
 * node 0 and forward to the full method. errorCode is passed by ref: drivers either return it or
 * write it, types without a case leave it as the caller passed it, and most setters return
 * errorCode == 0. The analog methods only read and write channel objects held in aiList and
 * aoList.
 */
using System;
using System.Management;
using System.Runtime.InteropServices;

using ElvaVia.cEIP;
using ElvaVia.EtherCAT;
using ElvaVia.MLink2;
using ElvaVia.MLink3;
using STD_cEIP = ElvaVia.cEIP.SafeNativeMethods;
using STD_ECAT = ElvaVia.EtherCAT.SafeNativeMethods;
using STD_softECAT = ElvaVia.EtherCAT.SoftECAT.SafeNativeMethods;
using STD_MLink2 = ElvaVia.MLink2.SafeNativeMethods;
using STD_MLink3 = ElvaVia.MLink3.SafeNativeMethods;
using STD_NEMO = ElvaVia.NEMO_Def.SafeNativeMethods;
using STD_RTEX = ElvaVia.RTEX.SafeNativeMethods;
using STD_CMM = ElvaVia.CMM.SafeNativeMethods;
using STD_CPSD = ElvaVia.CPSD.SafeNativeMethods;
using STD_LX = ElvaVia.LX.SafeNativeMethods;
using STD_CNet = ElvaVia.CNet.SafeNativeMethods;
using STD_DX = ElvaVia.DX.SafeNativeMethods;
namespace ElvaVia
{
    public static partial class ZalmeRex
    {
        /// <summary>
        /// Finds the AI block whose range, chOffset to chOffset + chCount - 1, holds globalCh, and
        /// returns that channel's cached value. With two eight-channel blocks at offsets 0 and 8,
        /// globalCh 10 selects the second block and chList index 10 - 8 = 2. globalCh must fall
        /// inside a block and the entry must be a ChInfo_AI, or a null dereference throws, and
        /// nothing catches it.
        /// </summary>
        public static double GetAiValue(int deviceIndex, int globalCh)
        {
            IO.DevInfo_IO dev_IO = Devices[deviceIndex].aiList.Find(x => x.chOffset<=globalCh && x.chOffset+x.chCount > globalCh); // 해당하는 device IO 찾기
            return (dev_IO.chList[globalCh - dev_IO.chOffset] as IO.ChInfo_AI).AiValue;                                                    // 해당 Device IO에 해당하는 AI 값 리턴
        }

        /// <summary>
        /// Uses the same range lookup as GetAiValue and returns the channel's AiRangeMode. No
        /// driver is called here.
        /// </summary>
        public static int GetAiRangeMode(int deviceIndex, int globalCh)
        {
            IO.DevInfo_IO dev_IO = Devices[deviceIndex].aiList.Find(x => x.chOffset <= globalCh && x.chOffset + x.chCount > globalCh); // 해당하는 device IO 찾기
            return (dev_IO.chList[globalCh - dev_IO.chOffset] as IO.ChInfo_AI).AiRangeMode;                                            // 해당 Device IO에 해당하는 Ai Range Mode 리턴
        }

        /// <summary>
        /// Stores rangeMode on the channel object found by the same lookup. A globalCh outside
        /// every AI block throws NullReferenceException.
        /// </summary>
        public static void SetAiRangeMode(int deviceIndex, int globalCh, int rangeMode)
        {
            IO.DevInfo_IO dev_IO = Devices[deviceIndex].aiList.Find(x => x.chOffset <= globalCh && x.chOffset + x.chCount > globalCh);
            (dev_IO.chList[globalCh- dev_IO.chOffset] as IO.ChInfo_AI).AiRangeMode = rangeMode;
        }

        /// <summary>
        /// AO channels are found in aoList with the same range test. No AO accessor here assigns
        /// errorCode, so it keeps the caller's value, and failures show only as exceptions.
        /// </summary>
        public static int GetAoDigit(int deviceIndex, int globalCh, ref int errorCode)
        {
            IO.DevInfo_IO dev_IO = Devices[deviceIndex].aoList.Find(x => x.chOffset <= globalCh && x.chOffset + x.chCount > globalCh); // 해당하는 device IO 찾기
            return (dev_IO.chList[globalCh - dev_IO.chOffset] as IO.ChInfo_AO).AoDigit;                                                    // 해당 Device IO에 해당하는 AO 값 리턴
        }

        /// <summary>
        /// Writes AoDigit on the ChInfo_AO whose block covers globalCh. A channel outside every AO
        /// block, or an entry of another type, throws.
        /// </summary>
        public static void SetAoDigit(int deviceIndex, int globalCh, int aoDigit, ref int errorCode)
        {
            IO.DevInfo_IO dev_IO = Devices[deviceIndex].aoList.Find(x => x.chOffset <= globalCh && x.chOffset + x.chCount > globalCh);
            (dev_IO.chList[globalCh - dev_IO.chOffset] as IO.ChInfo_AO).AoDigit = aoDigit;
        }

        /// <summary>
        /// Returns AoVolt from the cached channel object of the AO block that holds globalCh.
        /// </summary>
        public static double GetAoVolt(int deviceIndex, int globalCh, ref int errorCode)
        {
            IO.DevInfo_IO dev_IO = Devices[deviceIndex].aoList.Find(x => x.chOffset <= globalCh && x.chOffset + x.chCount > globalCh); // 해당하는 device IO 찾기
            return (dev_IO.chList[globalCh - dev_IO.chOffset] as IO.ChInfo_AO).AoVolt;                                                    // 해당 Device IO에 해당하는 AO 값 리턴
        }

        /// <summary>
        /// Writes AoVolt on the channel object that GetAoVolt reads, using the identical lookup.
        /// </summary>
        public static void SetAoVolt(int deviceIndex, int globalCh, double aoVolt, ref int errorCode)
        {
            IO.DevInfo_IO dev_IO = Devices[deviceIndex].aoList.Find(x => x.chOffset <= globalCh && x.chOffset + x.chCount > globalCh);
            (dev_IO.chList[globalCh - dev_IO.chOffset] as IO.ChInfo_AO).AoVolt = aoVolt;
        }

        /// <summary>
        /// Returns AoCurrent from the same channel object; errorCode is not touched.
        /// </summary>
        public static double GetAoCurrent(int deviceIndex, int globalCh, ref int errorCode)
        {
            IO.DevInfo_IO dev_IO = Devices[deviceIndex].aoList.Find(x => x.chOffset <= globalCh && x.chOffset + x.chCount > globalCh); // 해당하는 device IO 찾기
            return (dev_IO.chList[globalCh - dev_IO.chOffset] as IO.ChInfo_AO).AoCurrent;                                                    // 해당 Device IO에 해당하는 AO 값 리턴
        }

        /// <summary>
        /// Writes AoCurrent on the matching ChInfo_AO.
        /// </summary>
        public static void SetAoCurrent(int deviceIndex, int globalCh, double aoCurrent, ref int errorCode)
        {
            IO.DevInfo_IO dev_IO = Devices[deviceIndex].aoList.Find(x => x.chOffset <= globalCh && x.chOffset + x.chCount > globalCh);
            (dev_IO.chList[globalCh - dev_IO.chOffset] as IO.ChInfo_AO).AoCurrent = aoCurrent;
        }

        /// <summary>
        /// Returns the AO range mode held on the channel object.
        /// </summary>
        public static int GetAoRangeMode(int deviceIndex, int globalCh, ref int errorCode)
        {
            IO.DevInfo_IO dev_IO = Devices[deviceIndex].aoList.Find(x => x.chOffset <= globalCh && x.chOffset + x.chCount > globalCh); // 해당하는 device IO 찾기
            return (dev_IO.chList[globalCh - dev_IO.chOffset] as IO.ChInfo_AO).AoRangeMode;                                                    // 해당 Device IO에 해당하는 AO Range 값 리턴
        }

        /// <summary>
        /// Writes AoRangeMode on the matching channel; an unmatched globalCh throws.
        /// </summary>
        public static void SetAoRangeMode(int deviceIndex, int globalCh, int aoRangeMode, ref int errorCode)
        {
            IO.DevInfo_IO dev_IO = Devices[deviceIndex].aoList.Find(x => x.chOffset <= globalCh && x.chOffset + x.chCount > globalCh);
            (dev_IO.chList[globalCh - dev_IO.chOffset] as IO.ChInfo_AO).AoRangeMode = aoRangeMode;
        }

        /// <summary>
        /// Table-size overload for device 0. Its first argument is axisID, whereas the
        /// four-argument overload takes deviceIndex first.
        /// </summary>
        public static bool PosCorr_SetTableSize(int axisID, int TableSize, ref int errorCode)
        {
            return PosCorr_SetTableSize(0, axisID, TableSize, ref errorCode);
        }

        /// <summary>
        /// Sets the number of 1D correction entries for one axis. Only MLink3 and EtherCAT reach a
        /// driver. The listed types, and any type not listed, skip the call, so the result then
        /// reflects the errorCode the caller passed in: passing 0 returns true.
        /// </summary>
        public static bool PosCorr_SetTableSize(int deviceIndex, int axisID, int tableSize, ref int errorCode)
        {
            try
            {
                // deviceIndex must be valid. The catch block indexes Devices as well, so an
                // out-of-range index leaves the method as an exception instead of returning false.
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.PCI_Pulse:
                    case DevType.RTEX:
                    case DevType.cEIP:
                    case DevType.MLink2:
                    case DevType.SSCNET3:
                        break;
                    case DevType.MLink3:
                        // MLink3 entry points return the error code, so it is assigned here. The
                        // EtherCAT wrappers write errorCode through ref instead. This split recurs
                        // in every position-correction method below.
                        errorCode = STD_MLink3.SxCfg_PosCorr_SetTableSize(Devices[deviceIndex].ID, axisID, tableSize);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxCfg_PosCorr_SetTableSize", string.Format("deviceID : {0}. axisID : {1}. TableSize : {2}", Devices[deviceIndex].ID, axisID, tableSize), errorCode, LogLevel.CMD));
                        break;
                    case DevType.EtherCAT:
                        STD_ECAT.ecmSxCfg_PosCorr_SetTableSize(Devices[deviceIndex].ID, axisID, tableSize, ref errorCode);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecmSxCfg_PosCorr_SetTableSize", string.Format("deviceID : {0}. axisID : {1}. TableSize : {2}", Devices[deviceIndex].ID, axisID, tableSize), errorCode, LogLevel.CMD));
                        break;
                }
                // Success is judged by errorCode alone.
                return errorCode == 0;
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxCfg_PosCorr_SetTableSize", ex));
                return false;
            }
        }
        /// <summary>
        /// Forwards to SxCfg_PosCorr_GetTableSize for device 0.
        /// </summary>
        public static int PosCorr_GetTableSize(int axisID, ref int errorCode)
        {
            return SxCfg_PosCorr_GetTableSize(0, axisID, ref errorCode);
        }

        /// <summary>
        /// Returns the correction table size of the axis, or 0 when the type is unsupported or a
        /// call throws. 0 is also a possible size, so errorCode is what tells them apart.
        /// Exceptions are logged and not rethrown, and they leave errorCode unchanged.
        /// </summary>
        public static int SxCfg_PosCorr_GetTableSize(int deviceIndex, int axisID, ref int errorCode)
        {
            int tableSize = 0;
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.PCI_Pulse:
                    case DevType.RTEX:
                    case DevType.cEIP:
                    case DevType.MLink2:
                    case DevType.SSCNET3:
                        break;
                    case DevType.MLink3:
                        // MLink3 fills tableSize through ref before the log line runs, so the log
                        // shows the driver's value.
                        errorCode = STD_MLink3.SxCfg_PosCorr_GetTableSize(Devices[deviceIndex].ID, axisID, ref tableSize);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxCfg_PosCorr_GetTableSize", string.Format("deviceID : {0}. axisID : {1}. TableSize : {2}", Devices[deviceIndex].ID, axisID, tableSize), errorCode, LogLevel.CMD));
                        break;
                    case DevType.EtherCAT:
                        // EtherCAT returns the size directly and reports status through errorCode.
                        tableSize = STD_ECAT.ecmSxCfg_PosCorr_GetTableSize(Devices[deviceIndex].ID, axisID, ref errorCode);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecmSxCfg_PosCorr_GetTableSize", string.Format("deviceID : {0}. axisID : {1}. TableSize : {2}", Devices[deviceIndex].ID, axisID, tableSize), errorCode, LogLevel.CMD));
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxCfg_PosCorr_SetTableSize", ex));
            }
            return tableSize;
        }

        /// <summary>
        /// Device-0 overload. After the missing deviceIndex, its parameters match the full overload
        /// in order.
        /// </summary>
        public static bool SxCfg_PosCorr_SetTableData(int axisID, int tableIndex, double refCmdPos, double actMotorPos, ref int errorCode)
        {
            return SxCfg_PosCorr_SetTableData(0, axisID, tableIndex, refCmdPos, actMotorPos, ref errorCode);
        }

        /// <summary>
        /// Writes one 1D correction point: the entry at tableIndex pairs a reference command
        /// position with the measured motor position. Unsupported types make no call and return
        /// according to the incoming errorCode; exceptions return false.
        /// </summary>
        public static bool SxCfg_PosCorr_SetTableData(int deviceIndex, int axisID, int tableIndex, double refCmdPos, double actMotorPos, ref int errorCode)
        {
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.PCI_Pulse:
                    case DevType.RTEX:
                    case DevType.cEIP:
                    case DevType.MLink2:
                    case DevType.SSCNET3:
                        break;
                    case DevType.MLink3:
                        errorCode = STD_MLink3.SxCfg_PosCorr_SetTableData(Devices[deviceIndex].ID, axisID, tableIndex, refCmdPos, actMotorPos);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxCfg_PosCorr_SetTableData", string.Format("deviceID : {0}. axisID : {1}. tableIndex : {2}, refCodPos : {3}. actMotorPos : {4}", Devices[deviceIndex].ID, axisID, tableIndex, refCmdPos, actMotorPos), errorCode, LogLevel.CMD));
                        break;
                    case DevType.EtherCAT:
                        STD_ECAT.ecmSxCfg_PosCorr_SetTableData(Devices[deviceIndex].ID, axisID, tableIndex, refCmdPos, actMotorPos, ref errorCode);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxCfg_PosCorr_SetTableData", string.Format("deviceID : {0}. axisID : {1}. tableIndex : {2}, refCodPos : {3}. actMotorPos : {4}", Devices[deviceIndex].ID, axisID, tableIndex, refCmdPos, actMotorPos), errorCode, LogLevel.CMD));
                        break;
                }
                return errorCode == 0;
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxCfg_PosCorr_SetTableData", ex));
                return false;
            }
        }

        /// <summary>
        /// Device-0 overload of the point read.
        /// </summary>
        public static bool SxCfg_PosCorr_GetTableData(int axisID, int tableIndex, ref double refCmdPos, ref double actMotorPos, ref int errorCode)
        {
            return SxCfg_PosCorr_GetTableData(0, axisID, tableIndex, ref refCmdPos, ref actMotorPos, ref errorCode);
        }

        /// <summary>
        /// Reads one correction point back through refCmdPos and actMotorPos. For types that make
        /// no call, both keep the values the caller passed in, so a caller that needs a default
        /// must set it before calling.
        /// </summary>
        public static bool SxCfg_PosCorr_GetTableData(int deviceIndex, int axisID, int tableIndex, ref double refCmdPos, ref double actMotorPos, ref int errorCode)
        {
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.PCI_Pulse:
                    case DevType.RTEX:
                    case DevType.cEIP:
                    case DevType.MLink2:
                    case DevType.SSCNET3:
                        break;
                    case DevType.MLink3:
                        // MLink3 fills both positions through ref before they are logged.
                        errorCode = STD_MLink3.SxCfg_PosCorr_GetTableData(Devices[deviceIndex].ID, axisID, tableIndex, ref refCmdPos, ref actMotorPos);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxCfg_PosCorr_GetTableData", string.Format("deviceID : {0}. axisID : {1}. tableIndex : {2}, refCodPos : {3}. actMotorPos : {4}", Devices[deviceIndex].ID, axisID, tableIndex, refCmdPos, actMotorPos), errorCode, LogLevel.CMD));
                        break;
                    case DevType.EtherCAT:
                        STD_ECAT.ecmSxCfg_PosCorr_GetTableData(Devices[deviceIndex].ID, axisID, tableIndex, ref refCmdPos, ref actMotorPos, ref errorCode);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxCfg_PosCorr_GetTableData", string.Format("deviceID : {0}. axisID : {1}. tableIndex : {2}, refCodPos : {3}. actMotorPos : {4}", Devices[deviceIndex].ID, axisID, tableIndex, refCmdPos, actMotorPos), errorCode, LogLevel.CMD));
                        break;
                }
                return errorCode == 0;
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxCfg_PosCorr_GetTableData", ex));
                return false;
            }
        }

        /// <summary>
        /// Device-0 overload of the 1D enable switch.
        /// </summary>
        public static bool SxCfg_PosCorr_SetEnable(int axisID, bool isEnable, ref int errorCode)
        {
            return SxCfg_PosCorr_SetEnable(0, axisID, isEnable, ref errorCode);
        }
        /// <summary>
        /// Switches 1D correction on or off for one axis and returns errorCode == 0.
        /// </summary>
        public static bool SxCfg_PosCorr_SetEnable(int deviceIndex, int axisID, bool IsEnable, ref int errorCode)
        {
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.PCI_Pulse:
                    case DevType.RTEX:
                    case DevType.cEIP:
                    case DevType.MLink2:
                    case DevType.SSCNET3:
                        break;
                    case DevType.MLink3:
                        // Converts the bool to the 1 or 0 that the MLink3 entry point takes; the
                        // EtherCAT wrapper below takes the bool itself.
                        errorCode = STD_MLink3.SxCfg_PosCorr_SetEnable(Devices[deviceIndex].ID, axisID, IsEnable ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxCfg_PosCorr_SetEnable", string.Format("deviceID : {0}. axisID : {1}. IsEnable : {2}", Devices[deviceIndex].ID, axisID, IsEnable), errorCode, LogLevel.CMD));
                        break;
                    case DevType.EtherCAT:
                        STD_ECAT.ecmSxCfg_PosCorr_SetEnable(Devices[deviceIndex].ID, axisID, IsEnable, ref errorCode);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxCfg_PosCorr_SetEnable", string.Format("deviceID : {0}. axisID : {1}. IsEnable : {2}", Devices[deviceIndex].ID, axisID, IsEnable), errorCode, LogLevel.CMD));
                        break;
                }
                return errorCode == 0;
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxCfg_PosCorr_SetEnable", ex));
                return false;
            }
        }

        /// <summary>
        /// Device-0 overload of the enable read.
        /// </summary>
        public static bool SxCfg_PosCorr_GetEnable(int axisID, ref int errorCode)
        {
            return SxCfg_PosCorr_GetEnable(0, axisID, ref errorCode);
        }

        /// <summary>
        /// Returns true only when the driver reports the table as enabled. isEnable starts at 0, so
        /// unsupported types and exceptions give false, and only errorCode separates them from a
        /// real disabled state.
        /// </summary>
        public static bool SxCfg_PosCorr_GetEnable(int deviceIndex, int axisID, ref int errorCode)
        {
            int isEnable = 0;
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.PCI_Pulse:
                    case DevType.RTEX:
                    case DevType.cEIP:
                    case DevType.MLink2:
                    case DevType.SSCNET3:
                        break;
                    case DevType.MLink3:
                        errorCode = STD_MLink3.SxCfg_PosCorr_GetEnable(Devices[deviceIndex].ID, axisID, ref isEnable);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxCfg_PosCorr_GetEnable", string.Format("deviceID : {0}. axisID : {1}. IsEnable : {2}", Devices[deviceIndex].ID, axisID, isEnable), errorCode, LogLevel.CMD));
                        break;
                    case DevType.EtherCAT:
                        // The EtherCAT bool is mapped to 1 or 0, so the single == 1 test below
                        // serves both drivers.
                        isEnable = STD_ECAT.ecmSxCfg_PosCorr_GetEnable(Devices[deviceIndex].ID, axisID, ref errorCode) ? 1 : 0;
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxCfg_PosCorr_GetEnable", string.Format("deviceID : {0}. axisID : {1}. IsEnable : {2}", Devices[deviceIndex].ID, axisID, isEnable), errorCode, LogLevel.CMD));
                        break;

                }
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxCfg_PosCorr_GetEnable", ex));
            }
            return isEnable == 1;
        }

        /// <summary>
        /// Device-0 overload of the table clear.
        /// </summary>
        public static bool SxCfg_PosCorr_ClearTable(int axisID, ref int errorCode)
        {
            return SxCfg_PosCorr_ClearTable(0, axisID, ref errorCode);
        }

        /// <summary>
        /// Clears the whole 1D table of one axis on MLink3 or EtherCAT. Other types make no call,
        /// and the result follows the incoming errorCode.
        /// </summary>
        public static bool SxCfg_PosCorr_ClearTable(int deviceIndex, int axisID, ref int errorCode)
        {
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.PCI_Pulse:
                    case DevType.RTEX:
                    case DevType.cEIP:
                    case DevType.MLink2:
                    case DevType.SSCNET3:
                        break;
                    case DevType.MLink3:
                        errorCode = STD_MLink3.SxCfg_PosCorr_ClearTable(Devices[deviceIndex].ID, axisID);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxCfg_PosCorr_ClearTable", string.Format("deviceID : {0}. axisID : {1}",Devices[deviceIndex].ID, axisID), errorCode, LogLevel.CMD));
                        break;
                    case DevType.EtherCAT:
                        STD_ECAT.ecmSxCfg_PosCorr_ClearTable(Devices[deviceIndex].ID, axisID, ref errorCode);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxCfg_PosCorr_ClearTable", string.Format("deviceID : {0}. axisID : {1}", Devices[deviceIndex].ID, axisID), errorCode, LogLevel.CMD));
                        break;
                }
                return errorCode == 0;
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxCfg_PosCorr_ClearTable", ex));
                return false;
            }
        }

        /// <summary>
        /// Device-0 overload of the file load.
        /// </summary>
        public static bool SxCfg_PosCorr_SetTableFromFile(int axisID, string fileName, ref int errorCode)
        {
            return SxCfg_PosCorr_SetTableFromFile(0, axisID, fileName, ref errorCode);
        }

        /// <summary>
        /// Passes fileName unchanged to the MLink3 or EtherCAT driver, which loads the 1D table
        /// from it. The return follows errorCode, as in the other setters.
        /// </summary>
        public static bool SxCfg_PosCorr_SetTableFromFile(int deviceIndex, int axisID, string fileName, ref int errorCode)
        {
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.PCI_Pulse:
                    case DevType.RTEX:
                    case DevType.cEIP:
                    case DevType.MLink2:
                    case DevType.SSCNET3:
                        break;
                    case DevType.MLink3:
                        errorCode = STD_MLink3.SxCfg_PosCorr_SetTableFromFile(Devices[deviceIndex].ID, axisID, fileName);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxCfg_PosCorr_SetTableFromFile", string.Format("deviceID : {0}. axisID : {1}, fileName : {2}", Devices[deviceIndex].ID, axisID, fileName), errorCode, LogLevel.CMD));
                        break;
                    case DevType.EtherCAT:
                        STD_ECAT.ecmSxCfg_PosCorr_SetTableFromFile(Devices[deviceIndex].ID, axisID, fileName, ref errorCode);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxCfg_PosCorr_SetTableFromFile", string.Format("deviceID : {0}. axisID : {1}, fileName : {2}", Devices[deviceIndex].ID, axisID, fileName), errorCode, LogLevel.CMD));
                        break;
                }
                return errorCode == 0;
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxCfg_PosCorr_SetTableFromFile", ex));
                return false;
            }
        }
        /// <summary>
        /// Device-0 overload of the 2D reset.
        /// </summary>
        public static bool SxCfg_PosCorr2D_Reset(int axisID, ref int errorCode) 
        {
            return SxCfg_PosCorr2D_Reset(0, axisID, ref errorCode);
        }

        /// <summary>
        /// Resets the 2D correction of one axis. MLink3 returns the code, and EtherCAT writes it
        /// through ref.
        /// </summary>
        public static bool SxCfg_PosCorr2D_Reset(int deviceIndex, int axisID,ref int errorCode)
        {
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.PCI_Pulse:
                    case DevType.RTEX:
                    case DevType.cEIP:
                    case DevType.MLink2:
                    case DevType.SSCNET3:
                        break;
                    case DevType.MLink3:
                        errorCode = STD_MLink3.SxCfg_PosCorr2D_Reset(Devices[deviceIndex].ID, axisID);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxCfg_PosCorr2D_Reset", string.Format("deviceID : {0}. axisID : {1}", Devices[deviceIndex].ID, axisID), errorCode, LogLevel.CMD));
                        break;
                    case DevType.EtherCAT:
                        STD_ECAT.ecmSxCfg_PosCorr2D_Reset(Devices[deviceIndex].ID, axisID, ref errorCode);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxCfg_PosCorr2D_Reset", string.Format("deviceID : {0}. axisID : {1}", Devices[deviceIndex].ID, axisID), errorCode, LogLevel.CMD));
                        break;
                }
                return errorCode == 0;
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxCfg_PosCorr2D_Reset", ex));
                return false;
            }
        }

        /// <summary>
        /// Writes the 2D table header to the EtherCAT driver for any device index, with no
        /// DeviceType check. The compiler picks this overload or the next one by the header struct
        /// type: STD_ECAT.TEcmPC2DHeader goes to the EtherCAT driver, and STD_NEMO.TEcmPC2DHeader
        /// goes to the MLink3 driver.
        /// </summary>
        public static bool SxCfg_PosCorr2D_SetTableHeader(int deviceIndex, int axisID, STD_ECAT.TEcmPC2DHeader TEcmPC2DHeader, ref int errorCode)
        {
            try
            {
                STD_ECAT.ecmSxCfg_PosCorr2D_SetTableHeader(Devices[deviceIndex].ID, axisID, TEcmPC2DHeader, ref errorCode);
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxCfg_PosCorr2D_SetTableHeader", string.Format("deviceID : {0}. axisID : {1}", Devices[deviceIndex].ID, axisID), errorCode, LogLevel.CMD));
                return errorCode == 0;
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxCfg_PosCorr2D_SetTableHeader", ex));
                return false;
            }
        }

        /// <summary>
        /// NEMO header variant. It always calls the MLink3 driver, whatever the device's actual
        /// type.
        /// </summary>
        public static bool SxCfg_PosCorr2D_SetTableHeader(int deviceIndex, int axisID, STD_NEMO.TEcmPC2DHeader TEcmPC2DHeader, ref int errorCode)
        {
            try
            {
                errorCode = STD_MLink3.SxCfg_PosCorr2D_SetTableHeader(Devices[deviceIndex].ID, axisID, TEcmPC2DHeader);
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxCfg_PosCorr2D_SetTableHeader", string.Format("deviceID : {0}. axisID : {1}", Devices[deviceIndex].ID, axisID), errorCode, LogLevel.CMD));
                return errorCode == 0;
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxCfg_PosCorr2D_SetTableHeader", ex));
                return false;
            }
        }
        /// <summary>
        /// Fills the caller's EtherCAT header struct through ref. Like the setter, it makes no
        /// DeviceType check, and the return follows errorCode.
        /// </summary>
        public static bool SxCfg_PosCorr2D_GetTableHeader(int deviceIndex, int axisID, ref STD_ECAT.TEcmPC2DHeader TEcmPC2DHeader, ref int errorCode)
        {
            try
            {
                STD_ECAT.ecmSxCfg_PosCorr2D_GetTableHeader(Devices[deviceIndex].ID, axisID, ref TEcmPC2DHeader, ref errorCode);
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxCfg_PosCorr2D_GetTableHeader", string.Format("deviceID : {0}. axisID : {1}", Devices[deviceIndex].ID, axisID), errorCode, LogLevel.CMD));
                return errorCode == 0;
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxCfg_PosCorr2D_GetTableHeader", ex));
                return false;
            }
        }

        /// <summary>
        /// MLink3 counterpart of the header read. It fills the NEMO struct through ref, and the
        /// driver's code becomes errorCode.
        /// </summary>
        public static bool SxCfg_PosCorr2D_GetTableHeader(int deviceIndex, int axisID, ref STD_NEMO.TEcmPC2DHeader TEcmPC2DHeader, ref int errorCode)
        {
            try
            {
                int dataLength = Marshal.SizeOf(TEcmPC2DHeader);
                errorCode = STD_MLink3.SxCfg_PosCorr2D_GetTableHeader(Devices[deviceIndex].ID, axisID, ref TEcmPC2DHeader);
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxCfg_PosCorr2D_GetTableHeader", string.Format("deviceID : {0}. axisID : {1}", Devices[deviceIndex].ID, axisID), errorCode, LogLevel.CMD));
                return errorCode == 0;
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxCfg_PosCorr2D_GetTableHeader", ex));
                return false;
            }
        }
        /// <summary>
        /// Writes one cell of the 2D correction grid, addressed by row and col, with a float
        /// offset. Types other than MLink3 and EtherCAT make no call.
        /// </summary>
        public static bool SxCfg_PosCorr2D_SetTableData(int deviceIndex, int axisID, int row, int col, float CorrOfsData,ref int errorCode)
        {
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.PCI_Pulse:
                    case DevType.RTEX:
                    case DevType.cEIP:
                    case DevType.MLink2:
                    case DevType.SSCNET3:
                        break;
                    case DevType.MLink3:
                        errorCode = STD_MLink3.SxCfg_PosCorr2D_SetTableData(Devices[deviceIndex].ID, axisID, row, col, CorrOfsData);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxCfg_PosCorr2D_SetTableData", string.Format("deviceID : {0}. axisID : {1}, row : {2}, col : {3}, CorrOfsData : {4}", Devices[deviceIndex].ID, axisID, row, col, CorrOfsData), errorCode, LogLevel.CMD));
                        break;
                    case DevType.EtherCAT:
                        STD_ECAT.ecmSxCfg_PosCorr2D_SetTableData(Devices[deviceIndex].ID, axisID, row, col, CorrOfsData, ref errorCode);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxCfg_PosCorr2D_SetTableData", string.Format("deviceID : {0}. axisID : {1}, row : {2}, col : {3}, CorrOfsData : {4}", Devices[deviceIndex].ID, axisID, row, col, CorrOfsData), errorCode, LogLevel.CMD));
                        break;
                }
                return errorCode == 0;
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxCfg_PosCorr2D_SetTableData", ex));
                return false;
            }
        }

        /// <summary>
        /// Returns the offset stored at row and col, or 0 when no call was made or a call threw. 0
        /// is also a valid offset, so errorCode is the only sign of failure.
        /// </summary>
        public static float SxCfg_PosCorr2D_GetTableData(int deviceIndex, int axisID, int row, int col, ref int errorCode)
        {
            float CorrOfsData = 0;
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.PCI_Pulse:
                    case DevType.RTEX:
                    case DevType.cEIP:
                    case DevType.MLink2:
                    case DevType.SSCNET3:
                        break;
                    case DevType.MLink3:
                        errorCode = STD_MLink3.SxCfg_PosCorr2D_GetTableData(Devices[deviceIndex].ID, axisID, row, col, ref CorrOfsData);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxCfg_PosCorr2D_GetTableData", string.Format("deviceID : {0}. axisID : {1}, row : {2}, col : {3}, CorrOfsData : {4}", Devices[deviceIndex].ID, axisID, row, col, CorrOfsData), errorCode, LogLevel.CMD));
                        break;
                    case DevType.EtherCAT:
                        // EtherCAT returns the offset and writes the code through ref; MLink3 does
                        // the reverse.
                        CorrOfsData = STD_ECAT.ecmSxCfg_PosCorr2D_GetTableData(Devices[deviceIndex].ID, axisID, row, col, ref errorCode);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxCfg_PosCorr2D_GetTableData", string.Format("deviceID : {0}. axisID : {1}, row : {2}, col : {3}, CorrOfsData : {4}", Devices[deviceIndex].ID, axisID, row, col, CorrOfsData), errorCode, LogLevel.CMD));
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxCfg_PosCorr2D_GetTableData", ex));
            }
            return CorrOfsData;
        }

        /// <summary>
        /// Loads the 2D table from fileName on MLink3 or EtherCAT. The return follows errorCode.
        /// </summary>
        public static bool SxCfg_PosCorr2D_SetTableFromFile(int deviceIndex,int axisID, string fileName, ref int errorCode)
        {
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.PCI_Pulse:
                    case DevType.RTEX:
                    case DevType.cEIP:
                    case DevType.MLink2:
                    case DevType.SSCNET3:
                        break;
                    case DevType.MLink3:
                        errorCode = STD_MLink3.SxCfg_PosCorr2D_SetTableFromFile(Devices[deviceIndex].ID, axisID, fileName);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxCfg_PosCorr2D_SetTableFromFile", string.Format("deviceID : {0}. axisID : {1}, fileName : {2}", Devices[deviceIndex].ID, axisID,fileName), errorCode, LogLevel.CMD));
                        break;
                    case DevType.EtherCAT:
                        STD_ECAT.ecmSxCfg_PosCorr2D_SetTableFromFile(Devices[deviceIndex].ID, axisID, fileName, ref errorCode);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxCfg_PosCorr2D_SetTableFromFile", string.Format("deviceID : {0}. axisID : {1}, fileName : {2}", Devices[deviceIndex].ID, axisID, fileName), errorCode, LogLevel.CMD));
                        break;
                }
                return errorCode == 0;
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxCfg_PosCorr2D_SetTableFromFile", ex));
                return false;
            }
        }

        /// <summary>
        /// Enables or disables 2D correction; MLink3 receives 1 or 0, and EtherCAT receives the
        /// bool.
        /// </summary>
        public static bool SxCfg_PosCorr2D_SetEnable(int deviceIndex, int axisID, bool IsEnable, ref int errorCode)
        {
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.PCI_Pulse:
                    case DevType.RTEX:
                    case DevType.cEIP:
                    case DevType.MLink2:
                    case DevType.SSCNET3:
                        break;
                    case DevType.MLink3:
                        errorCode = STD_MLink3.SxCfg_PosCorr2D_SetEnable(Devices[deviceIndex].ID, axisID, IsEnable ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxCfg_PosCorr2D_SetEnable", string.Format("deviceID : {0}. axisID : {1}. IsEnable : {2}", Devices[deviceIndex].ID, axisID, IsEnable), errorCode, LogLevel.CMD));
                        break;
                    case DevType.EtherCAT:
                        STD_ECAT.ecmSxCfg_PosCorr2D_SetEnable(Devices[deviceIndex].ID, axisID, IsEnable, ref errorCode);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxCfg_PosCorr2D_SetEnable", string.Format("deviceID : {0}. axisID : {1}. IsEnable : {2}", Devices[deviceIndex].ID, axisID, IsEnable), errorCode, LogLevel.CMD));
                        break;
                }
                return errorCode == 0;
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxCfg_PosCorr2D_SetEnable", ex));
                return false;
            }
        }

        /// <summary>
        /// Same result rules as SxCfg_PosCorr_GetEnable, applied to the 2D table: false for
        /// unsupported types and exceptions, and errorCode distinguishes them.
        /// </summary>
        public static bool SxCfg_PosCorr2D_GetEnable(int deviceIndex, int axisID, ref int errorCode)
        {
            int isEnable = 0;
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.PCI_Pulse:
                    case DevType.RTEX:
                    case DevType.cEIP:
                    case DevType.MLink2:
                    case DevType.SSCNET3:
                        break;
                    case DevType.MLink3:
                        errorCode = STD_MLink3.SxCfg_PosCorr2D_GetEnable(Devices[deviceIndex].ID, axisID, ref isEnable);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxCfg_PosCorr2D_GetEnable", string.Format("deviceID : {0}. axisID : {1}. IsEnable : {2}", Devices[deviceIndex].ID, axisID, isEnable), errorCode, LogLevel.CMD));
                        break;
                    case DevType.EtherCAT:
                        isEnable = STD_ECAT.ecmSxCfg_PosCorr2D_GetEnable(Devices[deviceIndex].ID, axisID, ref errorCode) ? 1 : 0;
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxCfg_PosCorr2D_GetEnable", string.Format("deviceID : {0}. axisID : {1}. IsEnable : {2}", Devices[deviceIndex].ID, axisID, isEnable), errorCode, LogLevel.CMD));
                        break;

                }
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxCfg_PosCorr2D_GetEnable", ex));
            }
            return isEnable == 1;
        }        

        /// <summary>
        /// Raised by SetDioMode, with the device object as sender, only when errorCode is 0 after
        /// the call.
        /// </summary>
        public static event DioModeChangeHandler DioModeChangeEvent;
        
        /// <summary>
        /// Forwards with device 0 and node 0.
        /// </summary>
        public static int GetDioMode(int globalCh, ref int errorCode)
        {
            return GetDioMode(0, 0, globalCh, ref errorCode);
        }
        /// <summary>
        /// Forwards with node 0 on the given device.
        /// </summary>
        public static int GetDioMode(int deviceIndex, int globalCh , ref int errorCode)
        {
            return GetDioMode(deviceIndex, 0, globalCh, ref errorCode);
        }

        /// <summary>
        /// Reads the input or output mode of one DIO channel. dioMode starts at -1, and the method
        /// returns it unchanged for types without a case, leaving errorCode untouched. There is no
        /// try block, so driver exceptions reach the caller.
        /// </summary>
        public static int GetDioMode(int deviceIndex, int axisID, int globalCh, ref int errorCode)
        {
            int dioMode = -1;
            switch (Devices[deviceIndex].DeviceType)
            {
                case DevType.cEIP:
                    // cEIP addresses the channel alone, so here deviceIndex only selects the
                    // driver and names the log entry. The MLink and RTEX drivers also receive the
                    // device ID and axisID, which the logs label nodeID.
                    errorCode = STD_cEIP.cedioMode_Get(globalCh, ref dioMode);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "cedioMode_Get", string.Format("channel : {0}. dioMode : {1}", globalCh, dioMode), errorCode, LogLevel.ALL));
                    break;
                case DevType.MLink3:
                case DevType.MLink3_Slave:
                    errorCode = STD_MLink3.DioGetIomode(Devices[deviceIndex].ID, axisID, globalCh, ref dioMode);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioGetIomode", string.Format("deviceID : {0}, nodeID : {1}. channel : {2}. dioMode : {3}", Devices[deviceIndex].ID, axisID, globalCh, dioMode), errorCode, LogLevel.ALL));
                    break;
                case DevType.MLink2:
                case DevType.MLink2_Slave:
                    errorCode = STD_MLink2.DioGetIomode(Devices[deviceIndex].ID, axisID, globalCh, ref dioMode);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioGetIomode", string.Format("deviceID : {0}, nodeID : {1}. channel : {2}. dioMode : {3}", Devices[deviceIndex].ID, axisID, globalCh, dioMode), errorCode, LogLevel.ALL));
                    break;
                case DevType.RTEX:
                case DevType.RTEX_Slave:
                    errorCode = STD_RTEX.DioGetIomode(Devices[deviceIndex].ID, axisID, globalCh, ref dioMode);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioGetIomode", string.Format("deviceID : {0}, nodeID : {1}. channel : {2}. dioMode : {3}", Devices[deviceIndex].ID, axisID, globalCh, dioMode), errorCode, LogLevel.ALL));
                    break;
            }
            return dioMode;
        }
        
        /// <summary>
        /// Device 0, node 0.
        /// </summary>
        public static bool SetDioMode(int globalCh, int dioMode, ref int errorCode)
        {
            return SetDioMode(0, 0, globalCh, dioMode, ref errorCode);
        }

        /// <summary>
        /// Node 0 on the given device.
        /// </summary>
        public static bool SetDioMode(int deviceIndex, int globalCh, int dioMode, ref int errorCode)
        {
            return SetDioMode(deviceIndex, 0, globalCh, dioMode, ref errorCode);
        }

        /// <summary>
        /// Sets one channel's DIO mode and raises DioModeChangeEvent when errorCode ends at 0.
        /// Types without a case make no call, so an incoming errorCode of 0 still returns true and
        /// fires the event. Like GetDioMode, it has no try block.
        /// </summary>
        public static bool SetDioMode(int deviceIndex, int axisID, int globalCh, int dioMode, ref int errorCode)
        {
            switch (Devices[deviceIndex].DeviceType)
            {
                case DevType.cEIP:
                    errorCode = STD_cEIP.cedioMode_Set(globalCh, dioMode);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "cedioMode_Set", string.Format("channel : {0}. dioMode : {1}", globalCh, dioMode), errorCode, LogLevel.CMD));
                    break;
                case DevType.MLink3:
                case DevType.MLink3_Slave:
                    errorCode = STD_MLink3.DioSetIomode(Devices[deviceIndex].ID, axisID, globalCh, dioMode);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioSetIomode", string.Format("deviceID : {0}, nodeID : {1}. channel : {2}. dioMode : {3}", Devices[deviceIndex].ID, axisID, globalCh, dioMode), errorCode, LogLevel.CMD));
                    break;
                case DevType.MLink2:
                case DevType.MLink2_Slave:
                    errorCode = STD_MLink2.DioSetIomode(Devices[deviceIndex].ID, axisID, globalCh, dioMode);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioSetIomode", string.Format("deviceID : {0}, nodeID : {1}. channel : {2}. dioMode : {3}", Devices[deviceIndex].ID, axisID, globalCh, dioMode), errorCode, LogLevel.CMD));
                    break;
                case DevType.RTEX:
                case DevType.RTEX_Slave:
                    errorCode = STD_RTEX.DioSetIomode(Devices[deviceIndex].ID, axisID, globalCh, dioMode);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioSetIomode", string.Format("deviceID : {0}, nodeID : {1}. channel : {2}. dioMode : {3}", Devices[deviceIndex].ID, axisID, globalCh, dioMode), errorCode, LogLevel.CMD));
                    break;
            }
            if (errorCode == 0)
            {
                // The event arguments carry deviceIndex, globalCh and dioMode, so handlers can
                // refresh only the channel that changed.
                DioModeChangeEvent?.Invoke(Devices[deviceIndex], new DioModeChangeEventArgs(deviceIndex, globalCh, dioMode));
            }
            return errorCode == 0;
        }

        /// <summary>
        /// Raised by SetDioUsage after every call, whatever the type or outcome.
        /// </summary>
        public static event DioUsageChangeHandler DioUsageChangeEvent;

        /// <summary>
        /// Reads the DIO usage setting of DAQ_SD/DAQ_CP boards or the LX family from the driver's
        /// return value. Other types return 0. These drivers give no error code, so the log entries
        /// record 0.
        /// </summary>
        public static int GetDioUsage(int deviceIndex)
        {
            int dioUsage = 0;
            switch (Devices[deviceIndex].DeviceType)
            {
                case DevType.DAQ_SD:
                case DevType.DAQ_CP:
                    dioUsage = STD_CPSD.WELREDEX_DIO_GetUsage(Devices[deviceIndex].deviceHandle);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "WELREDEX_DIO_GetUsage", string.Format("dioUsage : {0}", dioUsage), 0, LogLevel.ALL));
                    break;
                case DevType.DAQ_LX:
                case DevType.DAQ_LX1:
                case DevType.DAQ_LX2:
                    dioUsage = STD_LX.COMILX_DIO_GetUsage(devices[deviceIndex].deviceHandle);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "COMILX_DIO_GetUsage", string.Format("dioUsage : {0}", dioUsage), 0, LogLevel.ALL));
                    break;
            }
            return dioUsage;
        }

        /// <summary>
        /// Writes the usage through the device handle. Driver results are not captured, so there is
        /// no error report, and DioUsageChangeEvent fires even for types that made no call.
        /// </summary>
        public static void SetDioUsage(int deviceIndex, int dioUsage)
        {
            switch (Devices[deviceIndex].DeviceType)
            {
                case DevType.DAQ_SD:
                case DevType.DAQ_CP:
                    STD_CPSD.WELREDEX_DIO_SetUsage(Devices[deviceIndex].deviceHandle, dioUsage);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "WELREDEX_DIO_SetUsage", string.Format("dioUsage : {0}", dioUsage), 0, LogLevel.CMD));
                    break;
                case DevType.DAQ_LX:
                case DevType.DAQ_LX1:
                case DevType.DAQ_LX2:
                    STD_LX.COMILX_DIO_SetUsage(devices[deviceIndex].deviceHandle, dioUsage);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "COMILX_DIO_SetUsage", string.Format("dioUsage : {0}", dioUsage), 0, LogLevel.CMD));
                    break;
            }
            DioUsageChangeEvent?.Invoke(Devices[deviceIndex], new DioUsageChangeEventArgs(deviceIndex, dioUsage));
        }
        
        /// <summary>
        /// Device 0, node 0.
        /// </summary>
        public static UInt64 DiGetMulti(int chOffset, int chCount, ref int errorCode)
        {
            return DiGetMulti(0, 0, chOffset, chCount, ref errorCode);
        }

        /// <summary>
        /// Node 0 on the given device.
        /// </summary>
        public static UInt64 DiGetMulti(int deviceIndex, int chOffset, int chCount, ref int errorCode)
        {
            return DiGetMulti(deviceIndex, 0, chOffset, chCount, ref errorCode);
        }

        /// <summary>
        /// Reads up to 64 input bits for a channel range; for the range-based drivers, bit 0 is
        /// channel chOffset. Most drivers deliver 32 bits that are zero-extended into the UInt64;
        /// only the DAQ_SD/DAQ_CP path above 32 channels fills the upper half. Exceptions are
        /// logged, and the state read so far is returned with errorCode as it was.
        /// </summary>
        public static UInt64 DiGetMulti(int deviceIndex, int nodeID, int chOffset, int chCount, ref int errorCode)
        {
            UInt64 state = 0;
            uint tempState = 0;
            int tempState2 = 0;
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.cEIP:
                        errorCode = STD_cEIP.cedioMulti_Get(chOffset, chCount, ref tempState);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cedioMulti_Get", string.Format("chOffset : {0}. chCount : {1}. state : {2}", chOffset, chCount, tempState), errorCode, LogLevel.ALL));
                        state = tempState;
                        break;
                    case DevType.PCI_Pulse:
                        errorCode = STD_CMM.cmmDiGetMulti(chOffset, chCount, ref tempState);
                        // This driver returns the number of channels read rather than 0 on
                        // success, so a result equal to chCount is mapped to 0. Reading 16
                        // channels returns 16, which becomes 0.
                        if (errorCode == chCount) errorCode = 0;
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmmDiGetMulti", string.Format("chOffset : {0}. chCount : {1}. state : {2}", chOffset, chCount, tempState), errorCode, LogLevel.ALL));
                        state = tempState;
                        break;
                    case DevType.EtherCAT:
                        // chCount is cast to byte and chOffset to UInt32 without a range check, so
                        // chCount must be 0 to 255: 256 would wrap to 0.
                        state = STD_ECAT.ecdiGetMulti(Devices[deviceIndex].ID, (UInt32)chOffset, (byte)chCount, ref errorCode);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecdiGetMulti", string.Format("netID : {0}. chOffset : {1}. chCount : {2}. state : {3}", Devices[deviceIndex].ID, chOffset, chCount, state), errorCode, LogLevel.ALL));
                        break;
                    case DevType.Soft_EtherCAT:
                        // Same call shape on the software EtherCAT driver.
                        state = STD_softECAT.ecdiGetMulti(Devices[deviceIndex].ID, (UInt32)chOffset, (byte)chCount, ref errorCode);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecdiGetMulti", string.Format("netID : {0}. chOffset : {1}. chCount : {2}. state : {3}", Devices[deviceIndex].ID, chOffset, chCount, state), errorCode, LogLevel.ALL));
                        break;
                    case DevType.MLink2:
                    case DevType.MLink2_Slave:
                        errorCode = STD_MLink2.DioGetMulti(Devices[deviceIndex].ID, nodeID, chOffset, chCount, ref tempState2);
                        // The signed driver value is reinterpreted as 32 unsigned bits. -1 becomes
                        // 0xFFFFFFFF, so bit 31 stays channel 31 and bits 32 to 63 stay 0.
                        state = (uint)tempState2;
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioGetMulti", string.Format("deviceID : {0}. nodeID : {1}. chOffset : {2}. chCount : {3}. state : {4}", Devices[deviceIndex].ID, nodeID, chOffset, chCount, state), errorCode, LogLevel.ALL));
                        break;
                    case DevType.MLink3:
                    case DevType.MLink3_Slave:
                        errorCode = STD_MLink3.DioGetMulti(Devices[deviceIndex].ID, nodeID, chOffset, chCount, ref tempState2);
                        state = (uint)tempState2;
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioGetMulti", string.Format("deviceID : {0}. nodeID : {1}. chOffset : {2}. chCount : {3}. state : {4}", Devices[deviceIndex].ID, nodeID, chOffset, chCount, state), errorCode, LogLevel.ALL));
                        break;
                    case DevType.RTEX:
                    case DevType.RTEX_Slave:
                        errorCode = STD_RTEX.DioGetMulti(Devices[deviceIndex].ID, nodeID, chOffset, chCount, ref tempState2);
                        state = (uint)tempState2;
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioGetMulti", string.Format("deviceID : {0}. nodeID : {1}. chOffset : {2}. chCount : {3}. state : {4}", Devices[deviceIndex].ID, nodeID, chOffset, chCount, state), errorCode, LogLevel.ALL));
                        break;
                    case DevType.DAQ_SD:
                    case DevType.DAQ_CP:
                        // Up to 32 channels, one call returns every input of the board, and
                        // chOffset and chCount are ignored. Above 32, group 0 fills bits 0 to 31
                        // and group 1 fills bits 32 to 63: groups reading 0x1 and 0x2 give
                        // 0x0000000200000001. These calls set no errorCode, so the logs show the
                        // caller's value.
                        if (chCount <= 32)
                        {
                            state = STD_CPSD.WELREDEX_DI_GetAll(Devices[deviceIndex].deviceHandle);
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "WELREDEX_DI_GetAll", string.Format("state : {0}", state), errorCode, LogLevel.ALL));
                        }
                        else
                        {
                            state = 0;
                            state = (UInt32)STD_CPSD.WELREDEX_DI_GetAllEx(Devices[deviceIndex].deviceHandle, 0);
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "WELREDEX_DI_GetAllEx", string.Format("groupIdx = 0. state : {0}", state), errorCode, LogLevel.ALL));
                            tempState = (uint)STD_CPSD.WELREDEX_DI_GetAllEx(Devices[deviceIndex].deviceHandle, 1);
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "WELREDEX_DI_GetAllEx", string.Format("groupIdx = 1. state : {0}", tempState), errorCode, LogLevel.ALL));
                            // Shifting the 32-bit group-1 word up by 32 places it entirely in the
                            // upper half; the mask keeps only those bits before the OR.
                            state |= ((UInt64)tempState << 32) & 0xFFFFFFFF00000000;
                        }
                        break;
                    case DevType.DAQ_LX:
                    case DevType.DAQ_LX1:
                    case DevType.DAQ_LX2:
                        // The LX driver returns all inputs at once; chOffset and chCount are
                        // ignored.
                        state = STD_LX.COMILX_DI_GetAll(Devices[deviceIndex].deviceHandle);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "COMILX_DI_GetAll", string.Format("state : {0}", state), errorCode, LogLevel.ALL));
                        break;
                    case DevType.ceCM01A:
                        // ceCM01A and cEIP_MDIO read through their own cEIP entry points, which,
                        // like cEIP, take no device ID.
                        errorCode = STD_cEIP.cecnetDIMulti_Get(chOffset, chCount, ref tempState);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cecnetDIMulti_Get", string.Format("chOffset : {0}. chCount : {1}. state : {2}", chOffset, chCount, tempState), errorCode, LogLevel.ALL));
                        state = tempState;
                        break;
                    case DevType.CNet:
                        errorCode = STD_CNet.cmnDiGetMulti(chOffset, chCount, ref tempState);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmnDiGetMulti", string.Format("chOffset : {0}. chCount : {1}. state : {2}", chOffset, chCount, tempState), errorCode, LogLevel.ALL));
                        state = tempState;
                        break;
                    case DevType.cEIP_MDIO:
                        errorCode = STD_cEIP.cemDiMulti_Get(chOffset, chCount, ref tempState);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cemDiMulti_Get", string.Format("chOffset : {0}. chCount : {1}. state : {2}", chOffset, chCount, tempState), errorCode, LogLevel.ALL));
                        state = tempState;
                        break;
                    case DevType.DAQ_DX:
                        // The DX driver fills a signed int for the whole board, which is converted
                        // as in the MLink cases.
                        errorCode = STD_DX.DX_DiGetAll(Devices[deviceIndex].deviceHandle, ref tempState2);
                        state = (uint)tempState2;
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "DX_DiGetAll", string.Format("state : {0}", state), errorCode, LogLevel.ALL));
                        break;
                        
                }
            }
            catch (Exception ex)
            {
                // On an exception, state holds whatever was assigned before the throw (0 if
                // nothing was), and errorCode is left unchanged.
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "DiGetMulti", ex));
            }
            return state;
        }

        /// <summary>
        /// EtherCAT-only read addressed by slave address, with channel numbers local to that slave.
        /// Other types return 0 without a driver call and without changing errorCode.
        /// </summary>
        public static UInt64 DiGetMulti_L(int deviceIndex, UInt16 slaveAddr, Int32 chOffset, Int32 chCount, ref Int32 errorCode)
        {
            UInt64 state = 0;
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.EtherCAT:
                        state = STD_ECAT.ecdiGetMulti_L(Devices[deviceIndex].ID, slaveAddr, (uint)chOffset, (byte)chCount, ref errorCode);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecdiGetMulti_L", string.Format("netID : {0}. slaveAddr : {1}. chOffset : {2}. chCount : {3}. state : {4}", Devices[deviceIndex].ID, slaveAddr, chOffset, chCount, state), errorCode, LogLevel.ALL));
                        break;


                }
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "DiGetMulti", ex));
            }
            return state;
        }

        /// <summary>
        /// Overload with a device index and node 0. A call with four value arguments picks it, and
        /// a call with three picks the device-0 overload below.
        /// </summary>
        public static bool DoPutMulti(int deviceIndex, int chOffset, int chCount, UInt64 putMask, ref int errorCode)
        {
            return DoPutMulti(deviceIndex, 0, chOffset, chCount, putMask, ref errorCode);
        }

        /// <summary>
        /// Device 0, node 0.
        /// </summary>
        public static bool DoPutMulti(int chOffset, int chCount, UInt64 putMask, ref int errorCode)
        {
            return DoPutMulti(0, 0, chOffset, chCount, putMask, ref errorCode);
        }

        /// <summary>
        /// Writes putMask to a range of outputs, with bit 0 going to channel chOffset, and returns
        /// errorCode == 0. Most drivers take 32 bits, so the (uint) and (int) casts drop bits 32 to
        /// 63; only PCI_Pulse and DAQ_SD/DAQ_CP split wider ranges. Any exception sets errorCode to
        /// -80000, so the result is false.
        /// </summary>
        public static bool DoPutMulti(int deviceIndex, int nodeID, int chOffset, int chCount, UInt64 putMask, ref int errorCode)
        {
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.cEIP:
                        // The cast to uint keeps the low 32 bits of putMask.
                        errorCode = STD_cEIP.cedioMulti_Put(chOffset, chCount, (uint)putMask);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cedioMulti_Put", string.Format("chOffset : {0}. chCount : {1}. state : 0x{2:X}", chOffset, chCount, (uint)putMask), errorCode, LogLevel.CMD));
                        break;
                    case DevType.PCI_Pulse:
                        // Above 32 channels the mask is written in two calls. For chOffset 0 and
                        // chCount 48, channels 0 to 31 get bits 0 to 31, and channels 32 to 47 get
                        // putMask >> 32. Only the second call's errorCode is kept.
                        if (chCount > 32)
                        {
                            errorCode = STD_CMM.cmmDoPutMulti(chOffset, 32, (int)putMask);
                            errorCode = STD_CMM.cmmDoPutMulti(chOffset + 32, chCount - 32, (int)(putMask >> 32));
                        }
                        else
                        {
                            errorCode = STD_CMM.cmmDoPutMulti(chOffset, chCount, (int)putMask);
                        }
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmmDoPutMulti", string.Format("chOffset : {0}. chCount : {1}. state : 0x{2:X}", chOffset, chCount, (int)putMask), errorCode, LogLevel.CMD));
                        break;
                    case DevType.EtherCAT:
                        // nodeID 0 writes network channels from chOffset. Any other nodeID writes
                        // the digital outputs of that axis as one mask, and chOffset and chCount
                        // are not passed.
                        if (nodeID == 0)
                        {
                            STD_ECAT.ecdoPutMulti(Devices[deviceIndex].ID, (UInt32)chOffset, (byte)chCount, (uint)putMask, ref errorCode);
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecdoPutMulti", string.Format("netID : {0}. chOffset : {1}. chCount : {2}. state : 0x{3:X}", Devices[deviceIndex].ID, chOffset, chCount, (uint)putMask), errorCode, LogLevel.CMD));
                        }
                        else
                        {
                            STD_ECAT.ecmSxDO_PutMulti(Devices[deviceIndex].ID, nodeID, (int)putMask, ref errorCode);
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecmSxDO_PutMulti", string.Format("netID : {0}. Axis : {1}. state : 0x{2:X}", Devices[deviceIndex].ID,nodeID, (uint)putMask), errorCode, LogLevel.CMD));

                        }
                        break;
                    case DevType.Soft_EtherCAT:
                        STD_softECAT.ecdoPutMulti(Devices[deviceIndex].ID, (UInt32)chOffset, (byte)chCount, (uint)putMask, ref errorCode);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecdoPutMulti", string.Format("netID : {0}. chOffset : {1}. chCount : {2}. state : 0x{3:X}", Devices[deviceIndex].ID, chOffset, chCount, (uint)putMask), errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink2:
                    case DevType.MLink2_Slave:
                        // The (int) cast keeps the low 32 bits of the mask as a signed value, so
                        // channel 31 becomes the sign bit.
                        errorCode = STD_MLink2.DioPutMulti(Devices[deviceIndex].ID, nodeID, chOffset, chCount, (int)putMask);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioPutMulti", string.Format("deviceID : {0}. nodeID : {1}. chOffset : {2}. chCount : {3}. state : 0x{4:X}", Devices[deviceIndex].ID, nodeID, chOffset, chCount, (int)putMask), errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink3:
                    case DevType.MLink3_Slave:
                        errorCode = STD_MLink3.DioPutMulti(Devices[deviceIndex].ID, nodeID, chOffset, chCount, (int)putMask);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioPutMulti", string.Format("deviceID : {0}. nodeID : {1}. chOffset : {2}. chCount : {3}. state : 0x{4:X}", Devices[deviceIndex].ID, nodeID, chOffset, chCount, (int)putMask), errorCode, LogLevel.CMD));
                        break;
                    case DevType.RTEX:
                    case DevType.RTEX_Slave:
                        errorCode = STD_RTEX.DioPutMulti(Devices[deviceIndex].ID, nodeID, chOffset, chCount, (int)putMask);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioPutMulti", string.Format("deviceID : {0}. nodeID : {1}. chOffset : {2}. chCount : {3}. state : 0x{4:X}", Devices[deviceIndex].ID, nodeID, chOffset, chCount, (int)putMask), errorCode, LogLevel.CMD));
                        break;
                    case DevType.DAQ_SD:
                    case DevType.DAQ_CP:
                        // Up to 32 channels, the whole board is written from the low word and
                        // chOffset is ignored. Above that, the two groups are written separately
                        // and their results are not stored, so errorCode keeps its incoming value
                        // on that path.
                        if (chCount <= 32)
                        {
                            errorCode = STD_CPSD.WELREDEX_DO_PutAll(Devices[deviceIndex].deviceHandle, (uint)putMask);
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "WELREDEX_DO_PutAll", string.Format("state : 0x{0:X}", (uint)putMask), errorCode, LogLevel.CMD));
                        }
                        else
                        {
                            STD_CPSD.WELREDEX_DO_PutAllEx(Devices[deviceIndex].deviceHandle, 0, (int)(putMask & 0xFFFFFFFF));
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "WELREDEX_DO_PutAllEx", string.Format("groupIdx = 0. state : 0x{0:X}", (int)(putMask & 0xFFFFFFFF)), errorCode, LogLevel.CMD));
                            // >> binds tighter than &, so this is (putMask >> 32) & 0xFFFFFFFF:
                            // the upper word, which is then cast to int.
                            STD_CPSD.WELREDEX_DO_PutAllEx(Devices[deviceIndex].deviceHandle, 1, (int)(putMask >> 32 & 0xFFFFFFFF));
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "WELREDEX_DO_PutAllEx", string.Format("groupIdx = 1. state : 0x{0:X}", (int)(putMask >> 32 & 0xFFFFFFFF)), errorCode, LogLevel.CMD));
                        }
                        break;
                    case DevType.DAQ_LX:
                    case DevType.DAQ_LX1:
                    case DevType.DAQ_LX2:
                        // The LX write result is not captured, so the return follows the incoming
                        // errorCode.
                        STD_LX.COMILX_DO_PutAll(Devices[deviceIndex].deviceHandle, (uint)putMask);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "COMILX_DO_PutAll", string.Format("state : {0}", (uint)putMask), errorCode, LogLevel.CMD));
                        break;
                    case DevType.ceCM01A:
                        errorCode = STD_cEIP.cecnetMulti_Put(chOffset, chCount, (uint)putMask);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cecnetMulti_Put", string.Format("chOffset : {0}. chCount : {1}. state : 0x{2:X}", chOffset, chCount, (uint)putMask), errorCode, LogLevel.CMD));
                        break;
                    case DevType.CNet:
                        errorCode = STD_CNet.cmnDoPutMulti(chOffset, chCount, (uint)putMask);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmnDoPutMulti", string.Format("chOffset : {0}. chCount : {1}. state : 0x{2:X}", chOffset, chCount, (uint)putMask), errorCode, LogLevel.CMD));
                        break;
                    case DevType.cEIP_MDIO:
                        errorCode = STD_cEIP.cemDoMulti_Put(chOffset, chCount, (uint)putMask);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cemDoMulti_Put", string.Format("chOffset : {0}. chCount : {1}. state : 0x{2:X}", chOffset, chCount, (uint)putMask), errorCode, LogLevel.CMD));
                        break;
                    case DevType.DAQ_DX:
                        // DX writes the whole board from the low 32 bits of the mask.
                        errorCode = STD_DX.DX_DoPutAll(Devices[deviceIndex].deviceHandle, (int)putMask);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "DX_DoPutAll", string.Format("state : 0x{0:X}", (uint)putMask), errorCode, LogLevel.CMD));
                        break;
                }
            }
            catch (Exception ex)
            {
                // Set in the catch, so the return is false even if a driver had reported 0 before
                // the throw.
                errorCode = -80000;
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "DoPutMulti", ex));
            }
            return errorCode == 0;
        }

        /// <summary>
        /// EtherCAT-only write by slave address with local channel numbers. Other types make no
        /// call and return according to the incoming errorCode. The catch sets -80000, as
        /// DoPutMulti does.
        /// </summary>
        public static bool DoPutMulti_L(int deviceIndex, UInt16 slaveAddr, Int32 chOffset, Int32 chCount, UInt64 putMask, ref Int32 errorCode)
        {
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.EtherCAT:
                        STD_ECAT.ecdoPutMulti_L(Devices[deviceIndex].ID, slaveAddr, (uint)chOffset, (byte)chCount, (uint)putMask, ref errorCode);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecdoPutMulti_L", string.Format("netID : {0}. slaveAddr : {1}. chOffset : {2}. chCount : {3}. state : 0x{4:X}", Devices[deviceIndex].ID, slaveAddr, chOffset, chCount, (uint)putMask), errorCode, LogLevel.CMD));
                        break;
                }
            }
            catch (Exception ex)
            {
                errorCode = -80000;
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "DoPutMulti", ex));
            }
            return errorCode == 0;
        }
        /// <summary>
        /// Node 0 on the given device.
        /// </summary>
        public static UInt64 DoGetMulti(int deviceIndex, int chOffset, int chCount, ref int errorCode)
        {
            return DoGetMulti(deviceIndex, 0, chOffset, chCount, ref errorCode);
        }
        /// <summary>
        /// Device 0, node 0.
        /// </summary>
        public static UInt64 DoGetMulti(int chOffset, int chCount, ref int errorCode)
        {
            return DoGetMulti(0, 0, chOffset, chCount, ref errorCode);
        }
        /// <summary>
        /// Reads back the current state of a range of outputs, zero-extended into a UInt64. The
        /// channel layout and the rules per driver mirror DiGetMulti. Exceptions are logged, and
        /// the state read so far is returned with errorCode unchanged.
        /// </summary>
        public static UInt64 DoGetMulti(int deviceIndex,int nodeID, int chOffset, int chCount,ref int errorCode)
        {
            Int32 tempState2 = 0;
            uint tempState = 0;
            ulong state = 0;
            ulong state2 = 0;
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.cEIP:
                        errorCode = STD_cEIP.cedioMulti_Get(chOffset, chCount, ref tempState);
                        state = tempState;
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cedioMulti_Get", string.Format("chOffset : {0}. chCount : {1}. state : 0x{2:X}", chOffset, chCount, tempState), errorCode, LogLevel.ALL));
                        break;
                    case DevType.PCI_Pulse:
                        if (chCount > 32)
                        {
                            errorCode = STD_CMM.cmmDoGetMulti(chOffset, 32, ref tempState);   // 최대 32개 Output Channel State 읽어오기 함수
                            state = tempState;
                            errorCode = STD_CMM.cmmDoGetMulti(chOffset +32, chCount-32, ref tempState);   // 최대 32개 Output Channel State 읽어오기 함수
                            state2 = tempState;
                            // Joins the two reads: a low word of 0xFFFFFFFF and a high word of 0x1
                            // give 0x00000001FFFFFFFF. state2 is a ulong, so the shift by 32 loses
                            // no bits.
                            state |= state2 << 32;
                        }
                        else
                        {
                            errorCode = STD_CMM.cmmDoGetMulti(chOffset, chCount, ref tempState);   // 최대 32개 Output Channel State 읽어오기 함수
                            state = tempState;
                        }
                        // This driver reports success as the channel count read, which in the
                        // split case is the second read's chCount-32.
                        if (errorCode == (chCount > 32 ? chCount - 32 : chCount)) errorCode = 0;
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmmDoGetMulti", string.Format("chOffset : {0}. chCount : {1}. state : 0x{2:X}", chOffset, chCount, tempState), errorCode, LogLevel.ALL));
                        break;
                    case DevType.EtherCAT:
                        // nodeID 0 reads network channels from chOffset. Another nodeID reads the
                        // output word of that axis and ignores the range.
                        if (nodeID == 0)
                        {
                            tempState = STD_ECAT.ecdoGetMulti(Devices[deviceIndex].ID, (UInt32)chOffset, (byte)chCount, ref errorCode);
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecdoGetMulti", string.Format("netID : {0}. chOffset : {1}. chCount : {2}. state : 0x{3:X}", Devices[deviceIndex].ID, chOffset, chCount, tempState), errorCode, LogLevel.ALL));
                        }
                        else
                        {
                            // The axis result is cast to uint before widening, so its sign bit
                            // lands on bit 31 and never reaches the upper half.
                            tempState = (uint)STD_ECAT.ecmSxDO_GetMulti(Devices[deviceIndex].ID, nodeID, ref errorCode);
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecdoGetMulti", string.Format("netID : {0}. Axis : {1}. state : 0x{2:X}", Devices[deviceIndex].ID, nodeID, tempState), errorCode, LogLevel.ALL));
                        }
                        state = tempState;
                        break;
                    case DevType.Soft_EtherCAT:
                        tempState = STD_softECAT.ecdoGetMulti(Devices[deviceIndex].ID, (UInt32)chOffset, (byte)chCount, ref errorCode);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecdoGetMulti", string.Format("netID : {0}. chOffset : {1}. chCount : {2}. state : 0x{3:X}", Devices[deviceIndex].ID, chOffset, chCount, tempState), errorCode, LogLevel.ALL));
                        state = tempState;
                        break;
                    case DevType.MLink2:
                    case DevType.MLink2_Slave:
                        errorCode = STD_MLink2.DioGetMulti(Devices[deviceIndex].ID, nodeID, chOffset, chCount, ref tempState2);
                        state = (uint)tempState2;
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioGetMulti", string.Format("deviceID : {0}. nodeID : {1}. chOffset : {2}. chCount : {3}. state : 0x{4:X}", Devices[deviceIndex].ID, nodeID, chOffset, chCount, state), errorCode, LogLevel.ALL));
                        break;
                    case DevType.MLink3:
                    case DevType.MLink3_Slave:
                        errorCode = STD_MLink3.DioGetMulti(Devices[deviceIndex].ID, nodeID, chOffset, chCount, ref tempState2);
                        state = (uint)tempState2;
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioGetMulti", string.Format("deviceID : {0}. nodeID : {1}. chOffset : {2}. chCount : {3}. state : 0x{4:X}", Devices[deviceIndex].ID, nodeID, chOffset, chCount, state), errorCode, LogLevel.ALL));
                        break;
                    case DevType.RTEX:
                    case DevType.RTEX_Slave:
                        errorCode = STD_RTEX.DioGetMulti(Devices[deviceIndex].ID, nodeID, chOffset, chCount, ref tempState2);
                        state = (uint)tempState2;
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioGetMulti", string.Format("deviceID : {0}. nodeID : {1}. chOffset : {2}. chCount : {3}. state : 0x{4:X}", Devices[deviceIndex].ID, nodeID, chOffset, chCount, state), errorCode, LogLevel.ALL));
                        break;
                    case DevType.DAQ_SD:
                    case DevType.DAQ_CP:
                        if (chCount <= 32)
                        {
                            // Up to 32 channels, one call returns every output of the board, and
                            // the range is ignored.
                            state=  STD_CPSD.WELREDEX_DO_GetAll(Devices[deviceIndex].deviceHandle);
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "WELREDEX_DO_GetAll", string.Format("state : {0}", state), errorCode, LogLevel.ALL));
                        }
                        else
                        {
                            state = 0;
                            state = (uint)STD_CPSD.WELREDEX_DO_GetAllEx(Devices[deviceIndex].deviceHandle, 0);
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "WELREDEX_DO_GetAllEx", string.Format("groupIdx = 0. state : 0x{0:X}", state), errorCode, LogLevel.ALL));
                            // Keeps group 0 in the low half before group 1 is shifted into the
                            // high half.
                            state &= 0xFFFFFFFF;
                            state2 = (uint)STD_CPSD.WELREDEX_DO_GetAllEx(Devices[deviceIndex].deviceHandle, 1);
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "WELREDEX_DO_GetAllEx", string.Format("groupIdx = 1. state : 0x{0:X}", state2), errorCode, LogLevel.ALL));
                            // Groups reading 0x00000010 and 0x00000001 combine to
                            // 0x0000000100000010.
                            state |= (state2 << 32) & 0xFFFFFFFF00000000;
                        }
                        break;
                    case DevType.DAQ_LX:
                    case DevType.DAQ_LX1:
                    case DevType.DAQ_LX2:
                         // LX returns every output at once; the range parameters are ignored.
                         state = STD_LX.COMILX_DO_GetAll(Devices[deviceIndex].deviceHandle);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "COMILX_DO_GetAll", string.Format("state : 0x{0:X}", state), errorCode, LogLevel.ALL));
                        break;
                    case DevType.ceCM01A:
                        errorCode = STD_cEIP.cecnetDOMulti_Get(chOffset, chCount, ref tempState);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cecnetDOMulti_Get", string.Format("chOffset : {0}. chCount : {1}. state : 0x{2:X}", chOffset, chCount, tempState), errorCode, LogLevel.ALL));
                        state = tempState;
                        break;
                    case DevType.CNet:
                        errorCode = STD_CNet.cmnDoGetMulti(chOffset, chCount, ref tempState);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmnDoGetMulti", string.Format("chOffset : {0}. chCount : {1}. state : 0x{2:X}", chOffset, chCount, tempState), errorCode, LogLevel.ALL));
                        state = tempState;
                        break;
                    case DevType.cEIP_MDIO:
                        errorCode = STD_cEIP.cemDoMulti_Get(chOffset, chCount, ref tempState);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cemDoMulti_Get", string.Format("chOffset : {0}. chCount : {1}. state : 0x{2:X}", chOffset, chCount, tempState), errorCode, LogLevel.ALL));
                        state = tempState;
                        break;
                    case DevType.DAQ_DX:
                        // DX fills a signed int that is reinterpreted as 32 unsigned bits.
                        errorCode = STD_DX.DX_DoGetAll(Devices[deviceIndex].deviceHandle, ref tempState2);
                        state = (uint)tempState2;
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "DX_DoGetAll", string.Format("state : 0x{0:X}", state), errorCode, LogLevel.ALL));
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "DoGetMulti", ex));
            }
            return state;
        }

        /// <summary>
        /// EtherCAT-only read by slave address, from local channel chOffset.
        /// </summary>
        public static UInt64 DoGetMulti_L(int deviceIndex, UInt16 slaveAddr, Int32 chOffset, Int32 chCount, ref Int32 errorCode)
        {
            // Device types other than EtherCAT return 0 and leave errorCode as it was passed.
            UInt64 state = 0;
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.EtherCAT:
                        state = STD_ECAT.ecdoGetMulti_L(Devices[deviceIndex].ID, slaveAddr, (uint)chOffset, (byte)chCount, ref errorCode);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecdoGetMulti_L", string.Format("netID : {0}. slaveAddr : {1} IniLocalChannel : {2}. chCount : {3}. state : 0x{4:X}", Devices[deviceIndex].ID, slaveAddr, chOffset, chCount, state), errorCode, LogLevel.ALL));
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "DoGetMulti_L", ex));
            }
            return state;
        }

        /// <summary>
        /// Node 0 on the given device.
        /// </summary>
        public static bool DiGetOne(int deviceIndex, int globalCh, ref int errorCode)
        {
            return DiGetOne(deviceIndex, 0, globalCh, ref errorCode);
        }

        /// <summary>
        /// Device 0 and node 0. blockType takes its default, so the device's own type picks the
        /// driver.
        /// </summary>
        public static bool DiGetOne(int globalCh, ref int errorCode)
        {
            return DiGetOne(0, 0, globalCh, ref errorCode);
        }

        /// <summary>
        /// Reads one digital input. Returns true only when the driver's value is exactly 1.
        /// Unhandled types and exceptions return false. A channel block of type cEIP_MDIO (a cEIP
        /// motion module's own inputs) passes that type as blockType.
        /// </summary>
        public static bool DiGetOne(int deviceIndex, int nodeID, int globalCh, ref int errorCode, DevType blockType = DevType.NONE)
        {
            int isOn = 0;
            try
            {
                // Only cEIP_MDIO overrides the switch. Any other blockType, including NONE, falls
                // back to the device's own type.
                switch (blockType == DevType.cEIP_MDIO ? blockType : Devices[deviceIndex].DeviceType)
                {
                    case DevType.cEIP:
                        errorCode = STD_cEIP.cedioOne_Get(globalCh, ref isOn);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cedioOne_Get", string.Format("channel : {0}. state : 0x{1:X}", globalCh, isOn), errorCode, LogLevel.ALL));
                        break;
                    case DevType.EtherCAT:
                        // The EtherCAT drivers return a bool, which is mapped to 1 or 0 so it
                        // shares the final == 1 test.
                        isOn = STD_ECAT.ecdiGetOne(Devices[deviceIndex].ID, globalCh, ref errorCode) ? 1 : 0;
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecdiGetOne", string.Format("netID : {0}. channel : {1}. state : 0x{2:X}", Devices[deviceIndex].ID, globalCh, isOn), errorCode, LogLevel.ALL));
                        break;
                    case DevType.Soft_EtherCAT:
                        isOn = STD_softECAT.ecdiGetOne(Devices[deviceIndex].ID, (UInt32)globalCh, ref errorCode) ? 1 : 0;
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecdiGetMulti", string.Format("netID : {0}. iniChannel : {1}. numChannel = 1. state : 0x{2:X}", Devices[deviceIndex].ID, globalCh, isOn), errorCode, LogLevel.ALL));
                        break;
                    case DevType.MLink2:
                    case DevType.MLink2_Slave:
                        errorCode = STD_MLink2.DioGetOne(Devices[deviceIndex].ID, nodeID, globalCh, ref isOn);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioGetOne", string.Format("deviceID : {0}. nodeID : {1}. channel : {2}. state : 0x{3:X}", Devices[deviceIndex].ID, nodeID, globalCh, isOn), errorCode, LogLevel.ALL));
                        break;
                    case DevType.MLink3:
                    case DevType.MLink3_Slave:
                        errorCode = STD_MLink3.DioGetOne(Devices[deviceIndex].ID, nodeID, globalCh, ref isOn);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioGetOne", string.Format("deviceID : {0}. nodeID : {1}. channel : {2}. state : 0x{3:X}", Devices[deviceIndex].ID, nodeID, globalCh, isOn), errorCode, LogLevel.ALL));
                        break;
                    case DevType.RTEX:
                    case DevType.RTEX_Slave:
                        errorCode = STD_RTEX.DioGetOne(Devices[deviceIndex].ID, nodeID, globalCh, ref isOn);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioGetOne", string.Format("deviceID : {0}. nodeID : {1}. channel : {2}. state : 0x{3:X}", Devices[deviceIndex].ID, nodeID, globalCh, isOn), errorCode, LogLevel.ALL));
                        break;
                    case DevType.PCI_Pulse:
                        errorCode = STD_CMM.cmmDiGetOne(globalCh, ref isOn);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmmDiGetOne", string.Format("channel : {0}. state : 0x{1:X}", globalCh, isOn), errorCode, LogLevel.ALL));
                        break;
                    case DevType.DAQ_SD:
                    case DevType.DAQ_CP:
                        // The DAQ_SD/DAQ_CP and LX drivers return the level directly and set no
                        // errorCode.
                        isOn = STD_CPSD.WELREDEX_DI_GetOne(Devices[deviceIndex].deviceHandle, globalCh);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "WELREDEX_DI_GetOne", string.Format("channel : {0}. state : 0x{1:X}", globalCh, isOn), errorCode, LogLevel.ALL));
                        break;
                    case DevType.DAQ_LX:
                    case DevType.DAQ_LX1:
                    case DevType.DAQ_LX2:
                        isOn = STD_LX.COMILX_DI_GetOne(Devices[deviceIndex].deviceHandle, globalCh);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "COMILX_DI_GetOne", string.Format("channel : {0}. state : 0x{1:X}", globalCh, isOn), errorCode, LogLevel.ALL));
                        break;
                    case DevType.ceCM01A:
                        errorCode = STD_cEIP.cecnetDIOne_Get(globalCh,ref isOn);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cecnetDIOne_Get", string.Format("channel : {0}. state : 0x{1:X}", globalCh, isOn), errorCode, LogLevel.ALL));
                        break;
                    case DevType.CNet:
                        errorCode = STD_CNet.cmnDiGetOne(globalCh, ref isOn);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmnDiGetOne", string.Format("channel : {0}. state : 0x{1:X}", globalCh, isOn), errorCode, LogLevel.ALL));
                        break;
                    case DevType.cEIP_MDIO:
                        // Reached through blockType cEIP_MDIO, or for a device whose own type is
                        // cEIP_MDIO. It reads the module's inputs by channel alone.
                        errorCode = STD_cEIP.cemDiOne_Get(globalCh, ref isOn);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cemDiOne_Get", string.Format("channel : {0}. state : 0x{1:X}", globalCh, isOn), errorCode, LogLevel.ALL));
                        break;
                    case DevType.DAQ_DX:
                        errorCode = STD_DX.DX_DiGetOne(Devices[deviceIndex].deviceHandle, globalCh, ref isOn);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "DX_DiGetOne", string.Format("channel : {0}. state : 0x{1:X}", globalCh, isOn), errorCode, LogLevel.ALL));
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "GetDIOne", ex));
            }
            return isOn == 1;
        }

        /// <summary>
        /// EtherCAT-only single-input read by slave address and local channel. Other types return
        /// false without touching errorCode.
        /// </summary>
        public static bool DiGetOne_L(int deviceIndex, UInt16 slaveAddr, int localCh, ref int errorCode)
        {
            int isOn = 0;
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.EtherCAT:
                        isOn = STD_ECAT.ecdiGetOne_L(Devices[deviceIndex].ID, slaveAddr, localCh , ref errorCode) ? 1 : 0;
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecdiGetOne_L", string.Format("netID : {0}. slaveAddr : {1}. localCh : {2}. state : 0x{3:X}", Devices[deviceIndex].ID, slaveAddr, localCh, isOn), errorCode, LogLevel.ALL));
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "GetDIOne_L", ex));
            }
            return isOn == 1;
        }

        /// <summary>
        /// Node 0 on the given device.
        /// </summary>
        public static bool DiGetLogicOne(int deviceIndex, int globalCh, ref int errorCode)
        {
            return DiGetLogicOne(deviceIndex, 0, globalCh, ref errorCode);
        }
        /// <summary>
        /// Device 0, node 0.
        /// </summary>
        public static bool DiGetLogicOne(int globalCh, ref int errorCode)
        {
            return DiGetLogicOne(0, 0, globalCh, ref errorCode);
        }

        /// <summary>
        /// Reads the logic setting of one input channel through each driver's logic getter, not the
        /// input level, and returns true when it is 1. EtherCAT, Soft_EtherCAT and the DAQ types
        /// have no case, so they return false with errorCode untouched.
        /// </summary>
        public static bool DiGetLogicOne(int deviceIndex, int nodeID, int globalCh, ref int errorCode)
        {
            int isOn = 0;
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.cEIP:
                        errorCode = STD_cEIP.cedioLogicOne_Get(globalCh, ref isOn);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cedioLogicOne_Get", string.Format("channel : {0}. logic : {1}", globalCh, isOn), errorCode, LogLevel.ALL));
                        break;
                    case DevType.MLink2:
                    case DevType.MLink2_Slave:
                        errorCode = STD_MLink2.DioGetLogic(Devices[deviceIndex].ID, nodeID, globalCh, ref isOn);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioGetLogic", string.Format("deviceID : {0}. nodeID : {1}. channel : {2}. logic : {3}", Devices[deviceIndex].ID, nodeID, globalCh, isOn), errorCode, LogLevel.ALL));
                        break;
                    case DevType.MLink3:
                    case DevType.MLink3_Slave:
                        errorCode = STD_MLink3.DioGetLogic(Devices[deviceIndex].ID, nodeID, globalCh, ref isOn);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioGetLogic", string.Format("deviceID : {0}. nodeID : {1}. channel : {2}. logic : {3}", Devices[deviceIndex].ID, nodeID, globalCh, isOn), errorCode, LogLevel.ALL));
                        break;
                    case DevType.RTEX:
                    case DevType.RTEX_Slave:
                        errorCode = STD_RTEX.DioGetLogic(Devices[deviceIndex].ID, nodeID, globalCh, ref isOn);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioGetLogic", string.Format("deviceID : {0}. nodeID : {1}. channel : {2}. logic : {3}", Devices[deviceIndex].ID, nodeID, globalCh, isOn), errorCode, LogLevel.ALL));
                        break;
                    case DevType.PCI_Pulse:
                        errorCode = STD_CMM.cmmDiGetInputLogic(globalCh, ref isOn);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmmDiGetInputLogic", string.Format("channel : {0}. logic : {1}", globalCh, isOn), errorCode, LogLevel.ALL));
                        break;
                    case DevType.ceCM01A:
                        errorCode = STD_cEIP.cecnetLogicOne_Get(globalCh, ref isOn);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cecnetLogicOne_Get", string.Format("channel : {0}. logic : {1}", globalCh, isOn), errorCode, LogLevel.ALL));
                        break;
                    case DevType.CNet:
                        errorCode = STD_CNet.cmnDiGetInputLogic(globalCh, ref isOn);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmnDiGetInputLogic", string.Format("channel : {0}. logic : {1}", globalCh, isOn), errorCode, LogLevel.ALL));
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "GetDiLogicOne}", ex));
            }
            return isOn == 1;
        }

        /// <summary>
        /// Node 0 on the given device.
        /// </summary>
        public static bool DiSetLogicOne(int deviceIndex, int globalCh, bool logic, ref int errorCode)
        {
            return DiSetLogicOne(deviceIndex, 0, globalCh, logic, ref errorCode);
        }
        /// <summary>
        /// Device 0, node 0.
        /// </summary>
        public static bool DiSetLogicOne(int globalCh, bool logic, ref int errorCode)
        {
            return DiSetLogicOne(0, 0, globalCh, logic, ref errorCode);
        }

        /// <summary>
        /// Writes the logic setting of one input, converting the bool to 1 or 0 for every driver.
        /// Types without a case make no call and return according to the incoming errorCode;
        /// exceptions set -80000.
        /// </summary>
        public static bool DiSetLogicOne(int deviceIndex, int nodeID, int globalCh, bool logic, ref int errorCode)
        {
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.cEIP:
                        errorCode = STD_cEIP.cedioLogicOne_Set(globalCh, logic?1:0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cedioLogicOne_Set", string.Format("channel : {0}. logic : {1}", globalCh, logic ? 1 : 0), errorCode, LogLevel.CMD));
                        break;
                    case DevType.RTEX:
                    case DevType.RTEX_Slave:
                        errorCode = STD_RTEX.DioSetLogic(Devices[deviceIndex].ID, nodeID, globalCh, logic ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioSetLogic", string.Format("deviceID : {0}. nodeID : {1}. channel : {2}. logic : {3}", Devices[deviceIndex].ID, nodeID, globalCh, logic ? 1 : 0), errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink3:
                    case DevType.MLink3_Slave:
                        errorCode = STD_MLink3.DioSetLogic(Devices[deviceIndex].ID, nodeID, globalCh, logic ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioSetLogic", string.Format("deviceID : {0}. nodeID : {1}. channel : {2}. logic : {3}", Devices[deviceIndex].ID, nodeID, globalCh, logic ? 1 : 0), errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink2:
                    case DevType.MLink2_Slave:
                        errorCode = STD_MLink2.DioSetLogic(Devices[deviceIndex].ID, nodeID, globalCh, logic ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioSetLogic", string.Format("deviceID : {0}. nodeID : {1}. channel : {2}. logic : {3}", Devices[deviceIndex].ID, nodeID, globalCh, logic ? 1 : 0), errorCode, LogLevel.CMD));
                        break;
                    case DevType.PCI_Pulse:
                        errorCode = STD_CMM.cmmDiSetInputLogic(globalCh, logic ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmmDiSetInputLogic", string.Format("channel : {0}. logic : {1}", globalCh, logic ? 1 : 0), errorCode, LogLevel.CMD));
                        break;
                    case DevType.ceCM01A:
                        errorCode = STD_cEIP.cecnetLogicOne_Set(globalCh, logic ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cecnetLogicOne_Set", string.Format("channel : {0}. logic : {1}", globalCh, logic ? 1 : 0), errorCode, LogLevel.CMD));
                        break;
                    case DevType.CNet:
                        errorCode = STD_CNet.cmnDiSetInputLogic(globalCh, logic ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmnDiSetInputLogic", string.Format("channel : {0}. logic : {1}", globalCh, logic ? 1 : 0), errorCode, LogLevel.CMD));
                        break;
                }
            }
            catch (Exception ex)
            {
                errorCode = -80000;
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "SetDiLogicOne", ex));
            }
            return errorCode==0;
        }



        /// <summary>
        /// Node 0 on the given device.
        /// </summary>
        public static bool DoGetOne(int deviceIndex, int globalCh, ref int errorCode)
        {
            return DoGetOne(deviceIndex, 0, globalCh, ref errorCode);
        }

        /// <summary>
        /// Device 0 and node 0, with the default blockType.
        /// </summary>
        public static bool DoGetOne(int globalCh, ref int errorCode)
        {
            return DoGetOne(0, 0, globalCh, ref errorCode);
        }

        /// <summary>
        /// Reads the current state of one digital output; true only when the driver reports 1.
        /// blockType as in DiGetOne.
        /// </summary>
        public static bool DoGetOne(int deviceIndex, int nodeID, int globalCh, ref int errorCode, DevType blockType = DevType.NONE)
        {
            int isOn = 0;
            try
            {
                switch (blockType == DevType.cEIP_MDIO ? blockType : Devices[deviceIndex].DeviceType)
                {
                    case DevType.cEIP:
                        errorCode = STD_cEIP.cedioOne_Get(globalCh, ref isOn);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cedioOne_Get", string.Format("channel : {0}. state : {1}", globalCh, isOn), errorCode, LogLevel.ALL));
                        break;
                    case DevType.MLink3:
                    case DevType.MLink3_Slave:
                        errorCode = STD_MLink3.DioGetOne(Devices[deviceIndex].ID, nodeID, globalCh, ref isOn);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioGetOne", string.Format("deviceID : {0}. nodeID : {1}. channel : {2}. state : {3}", Devices[deviceIndex].ID, nodeID, globalCh, isOn), errorCode, LogLevel.ALL));
                        break;
                    case DevType.MLink2:
                    case DevType.MLink2_Slave:
                        errorCode = STD_MLink2.DioGetOne(Devices[deviceIndex].ID, nodeID, globalCh, ref isOn);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioGetOne", string.Format("deviceID : {0}. nodeID : {1}. channel : {2}. state : {3}", Devices[deviceIndex].ID, nodeID, globalCh, isOn), errorCode, LogLevel.ALL));
                        break;
                    case DevType.RTEX:
                    case DevType.RTEX_Slave:
                        errorCode = STD_RTEX.DioGetOne(Devices[deviceIndex].ID, nodeID, globalCh, ref isOn);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioGetOne", string.Format("deviceID : {0}. nodeID : {1}. channel : {2}. state : {3}", Devices[deviceIndex].ID, nodeID, globalCh, isOn), errorCode, LogLevel.ALL));
                        break;
                    case DevType.EtherCAT:
                        // nodeID 0 reads a network channel. Any other nodeID reads output globalCh
                        // of that axis through ecmSxDO_GetOne, where the channel number is local
                        // to the axis.
                        if (nodeID == 0)
                        {
                            isOn = STD_ECAT.ecdoGetOne(Devices[deviceIndex].ID, (UInt32)globalCh, ref errorCode) ? 1 : 0;
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecdoGetMulti", string.Format("netID : {0}. iniChannel : {1}. numChannel = 1. state : {2}", Devices[deviceIndex].ID, globalCh, isOn), errorCode, LogLevel.ALL));
                        }
                        else                        
                        {
                            isOn = STD_ECAT.ecmSxDO_GetOne(Devices[deviceIndex].ID, nodeID, globalCh, ref errorCode) ? 1 : 0;
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecmSxDO_GetOne", string.Format("netID : {0}. axis : {1}. channel : {2}. state : {3}", Devices[deviceIndex].ID, nodeID, globalCh, isOn), errorCode, LogLevel.ALL));
                        }
                        break;
                    case DevType.Soft_EtherCAT:
                        isOn = STD_softECAT.ecdoGetOne(Devices[deviceIndex].ID, (UInt32)globalCh, ref errorCode) ? 1 : 0;
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecdoGetMulti", string.Format("netID : {0}. iniChannel : {1}. numChannel = 1. state : {2}", Devices[deviceIndex].ID, globalCh, isOn), errorCode, LogLevel.ALL));
                        break;
                    case DevType.PCI_Pulse:
                        errorCode = STD_CMM.cmmDoGetOne(globalCh, ref isOn);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmmDoGetOne", string.Format("channel : {0}. state : {1}", globalCh, isOn), errorCode, LogLevel.ALL));
                        break;
                    case DevType.DAQ_SD:
                    case DevType.DAQ_CP:
                        // The level comes back as the return value; this path sets no errorCode.
                        isOn = STD_CPSD.WELREDEX_DO_GetOne(Devices[deviceIndex].deviceHandle, globalCh);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "WELREDEX_DO_GetOne", string.Format("channel : {0}. state : {1}", globalCh, isOn), errorCode, LogLevel.ALL));
                        break;
                    case DevType.DAQ_LX:
                    case DevType.DAQ_LX1:
                    case DevType.DAQ_LX2:
                        isOn = STD_LX.COMILX_DO_GetOne(Devices[deviceIndex].deviceHandle, globalCh);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "COMILX_DO_GetOne", string.Format("channel : {0}. state : {1}", globalCh, isOn), errorCode, LogLevel.ALL));
                        break;
                    case DevType.ceCM01A:
                        errorCode = STD_cEIP.cecnetDOOne_Get(globalCh, ref isOn);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cecnetDOOne_Get", string.Format("channel : {0}. state : {1}", globalCh, isOn), errorCode, LogLevel.ALL));
                        break;
                    case DevType.CNet:
                        errorCode = STD_CNet.cmnDoGetOne(globalCh, ref isOn);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmnDoGetOne", string.Format("channel : {0}. state : {1}", globalCh, isOn), errorCode, LogLevel.ALL));
                        break;
                    case DevType.cEIP_MDIO:
                        errorCode = STD_cEIP.cemDoOne_Get(globalCh, ref isOn);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cemDoOne_Get", string.Format("channel : {0}. state : {1}", globalCh, isOn), errorCode, LogLevel.ALL));
                        break;
                    case DevType.DAQ_DX:
                        errorCode = STD_DX.DX_DoGetOne(Devices[deviceIndex].deviceHandle, globalCh, ref isOn);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "DX_DoGetOne", string.Format("channel : {0}. state : {1}", globalCh, isOn), errorCode, LogLevel.ALL));
                        break;

                }
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "GetDoOne", ex));
            }
            return isOn == 1;
        }

        /// <summary>
        /// EtherCAT-only output read by slave address, with globalCh passed as the channel on that
        /// slave. Other types return false.
        /// </summary>
        public static bool DoGetOne_L(int deviceIndex, UInt16 slaveAddr, int globalCh, ref int errorCode)
        {
            int isOn = 0;
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.EtherCAT:
                        isOn = STD_ECAT.ecdoGetOne_L(Devices[deviceIndex].ID, slaveAddr, globalCh, ref errorCode) ? 1 : 0;
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecdoGetOne_L", string.Format("netID : {0}. slaveAddr : {1}. ch : {2}. state : {3}", Devices[deviceIndex].ID, slaveAddr, globalCh, isOn), errorCode, LogLevel.ALL));
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "GetDoOne_L", ex));
            }
            return isOn == 1;
        }

        /// <summary>
        /// Node 0 on the given device.
        /// </summary>
        public static bool DoPutOne(int deviceIndex, int globalCh, bool doState, ref int errorCode)
        {
            return DoPutOne(deviceIndex, 0, globalCh, doState, ref errorCode);
        }
        /// <summary>
        /// Device 0, node 0, default blockType.
        /// </summary>
        public static bool DoPutOne(int globalCh, bool doState, ref int errorCode)
        {
            return DoPutOne(0, 0, globalCh, doState, ref errorCode);
        }
        /// <summary>
        /// Drives one digital output on or off. Any exception sets errorCode to -80000 so the
        /// method returns false. blockType as in DiGetOne.
        /// </summary>
        public static bool DoPutOne(int deviceIndex, int nodeID ,int globalCh, bool doState, ref int errorCode, DevType blockType = DevType.NONE)
        {
            try
            {
                switch (blockType == DevType.cEIP_MDIO ? blockType : Devices[deviceIndex].DeviceType)
                {
                    case DevType.cEIP:
                        errorCode = STD_cEIP.cedioOne_Put(globalCh, doState ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cedioOne_Put", string.Format("channel : {0}. state : {1}", globalCh, doState ? 1 : 0), errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink3:
                    case DevType.MLink3_Slave:
                        errorCode = STD_MLink3.DioPutOne(Devices[deviceIndex].ID, nodeID, globalCh, doState ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioPutOne", string.Format("deviceID : {0}. nodeID : {1}. channel : {2}. state : {3}", Devices[deviceIndex].ID, nodeID, globalCh, doState ? 1 : 0), errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink2:
                    case DevType.MLink2_Slave:
                        errorCode = STD_MLink2.DioPutOne(Devices[deviceIndex].ID, nodeID, globalCh, doState ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioPutOne", string.Format("deviceID : {0}. nodeID : {1}. channel : {2}. state : {3}", Devices[deviceIndex].ID, nodeID, globalCh, doState ? 1 : 0), errorCode, LogLevel.CMD));
                        break;
                    case DevType.RTEX:
                    case DevType.RTEX_Slave:
                        errorCode = STD_RTEX.DioPutOne(Devices[deviceIndex].ID, nodeID, globalCh, doState ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioPutOne", string.Format("deviceID : {0}. nodeID : {1}. channel : {2}. state : {3}", Devices[deviceIndex].ID, nodeID, globalCh, doState ? 1 : 0), errorCode, LogLevel.CMD));
                        break;
                    case DevType.EtherCAT:
                        // nodeID 0 writes a network channel; a nonzero nodeID writes output
                        // globalCh of that axis.
                        if (nodeID == 0)
                        {
                            STD_ECAT.ecdoPutOne(Devices[deviceIndex].ID, (UInt32)globalCh, doState, ref errorCode);
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecdoPutOne", string.Format("netID : {0}. channel : {1}. state : {2}", Devices[deviceIndex].ID, globalCh, doState), errorCode, LogLevel.CMD));
                        }
                        else
                        {
                            STD_ECAT.ecmSxDO_PutOne(Devices[deviceIndex].ID,nodeID, globalCh, doState,ref errorCode);
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecdoPutOne", string.Format("netID : {0}. axis : {1} channel : {2}. state : {3}", Devices[deviceIndex].ID, nodeID, globalCh, doState), errorCode, LogLevel.CMD));
                        }
                        break;
                    case DevType.Soft_EtherCAT:
                        STD_softECAT.ecdoPutOne(Devices[deviceIndex].ID, (UInt32)globalCh, doState, ref errorCode);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecdoPutOne", string.Format("netID : {0}. channel : {1}.state : {2}", Devices[deviceIndex].ID, globalCh, doState), errorCode, LogLevel.CMD));
                        break;
                    case DevType.PCI_Pulse:
                        errorCode = STD_CMM.cmmDoPutOne(globalCh, doState ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmmDoPutOne", string.Format("channel : {0}. state : {1}", globalCh, doState ? 1 : 0), errorCode, LogLevel.CMD));
                        break;
                    case DevType.DAQ_SD:
                    case DevType.DAQ_CP:
                        errorCode = STD_CPSD.WELREDEX_DO_PutOne(Devices[deviceIndex].deviceHandle, globalCh, doState ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "WELREDEX_DO_PutOne", string.Format("channel : {0}. state : {1}", globalCh, doState ? 1 : 0), errorCode, LogLevel.CMD));
                        break;
                    case DevType.DAQ_LX:
                    case DevType.DAQ_LX1:
                    case DevType.DAQ_LX2:
                        // The LX write result is not stored, so the return follows the incoming
                        // errorCode.
                        STD_LX.COMILX_DO_PutOne(Devices[deviceIndex].deviceHandle, globalCh, doState ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "COMILX_DO_PutOne", string.Format("channel : {0}. state : {1}", globalCh, doState ? 1 : 0), errorCode, LogLevel.CMD));
                        break;
                    case DevType.ceCM01A:
                        // A one-channel multi-put with the value 1 or 0 writes only globalCh on
                        // ceCM01A.
                        errorCode = STD_cEIP.cecnetMulti_Put(globalCh, 1, doState ? 1u : 0u);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cecnetMulti_Put", string.Format("channel : {0}. state : {1}", globalCh, doState ? 1 : 0), errorCode, LogLevel.CMD));
                        break;
                    case DevType.CNet:
                        errorCode = STD_CNet.cmnDoPutOne(globalCh, doState ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmnDoPutOne", string.Format("channel : {0}. state : {1}", globalCh, doState ? 1 : 0), errorCode, LogLevel.CMD));
                        break;
                    case DevType.cEIP_MDIO:
                        errorCode = STD_cEIP.cemDoOne_Put(globalCh, doState ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cemDoOne_Put", string.Format("channel : {0}. state : {1}", globalCh, doState ? 1 : 0), errorCode, LogLevel.CMD));
                        break;
                    case DevType.DAQ_DX:
                        errorCode = STD_DX.DX_DoPutOne(Devices[deviceIndex].deviceHandle, globalCh, doState ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "DX_DoPutOne", string.Format("channel : {0}. state : {1}", globalCh, doState ? 1 : 0), errorCode, LogLevel.CMD));
                        break;
                }
            }
            catch (Exception ex)
            {
                errorCode = -80000;
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "PutDoOne", ex));
            }
            return errorCode == 0;
        }

        /// <summary>
        /// EtherCAT-only write of one output by slave address. Other types return according to the
        /// incoming errorCode, and exceptions set -80000.
        /// </summary>
        public static bool DoPutOne_L(int deviceIndex, UInt16 slaveAddr, int globalCh, bool doState, ref int errorCode)
        {
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.EtherCAT:
                        STD_ECAT.ecdoPutOne_L(Devices[deviceIndex].ID, slaveAddr, globalCh, doState, ref errorCode);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecdoPutOne_L", string.Format("netID : {0}. slaveAddr : {1}. channel : {2}. state : {3}", Devices[deviceIndex].ID, slaveAddr, globalCh, doState), errorCode, LogLevel.CMD));
                        break;
                }
            }
            catch (Exception ex)
            {
                errorCode = -80000;
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "PutDoOne", ex));
            }
            return errorCode == 0;
        }

        /// <summary>
        /// Node 0 on the given device.
        /// </summary>
        public static bool DoGetLogicOne(int deviceIndex, int globalCh, ref int errorCode)
        {
            return DoGetLogicOne(deviceIndex, 0, globalCh, ref errorCode);
        }

        /// <summary>
        /// Device 0, node 0.
        /// </summary>
        public static bool DoGetLogicOne(int globalCh, ref int errorCode)
        {
            return DoGetLogicOne(0, 0, globalCh, ref errorCode);
        }

        /// <summary>
        /// Reads the logic setting of one output channel and returns true only when it is 1.
        /// EntryPointNotFoundException gets its own log text, other exceptions are logged
        /// generically, and neither changes errorCode.
        /// </summary>
        public static bool DoGetLogicOne(int deviceIndex, int nodeID, int globalCh, ref int errorCode)
        {
            int isLogicOn = 0;
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.cEIP:
                        errorCode = STD_cEIP.cedioLogicOne_Get(globalCh, ref isLogicOn);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cedioLogicOne_Get", string.Format("channel : {0}. logic : {1}", globalCh, isLogicOn), errorCode, LogLevel.ALL));
                        break;
                    case DevType.MLink3:
                    case DevType.MLink3_Slave:
                        errorCode = STD_MLink3.DioGetLogic(Devices[deviceIndex].ID, nodeID, globalCh, ref isLogicOn);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioGetLogic", string.Format("deviceID : {0}. nodeID : {1}. channel : {2}. logic : {3}", Devices[deviceIndex].ID, nodeID, globalCh, isLogicOn), errorCode, LogLevel.ALL));
                        break;
                    case DevType.MLink2:
                    case DevType.MLink2_Slave:
                        errorCode = STD_MLink2.DioGetLogic(Devices[deviceIndex].ID, nodeID, globalCh, ref isLogicOn);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioGetLogic", string.Format("deviceID : {0}. nodeID : {1}. channel : {2}. logic : {3}", Devices[deviceIndex].ID, nodeID, globalCh, isLogicOn), errorCode, LogLevel.ALL));
                        break;
                    case DevType.RTEX:
                    case DevType.RTEX_Slave:
                        errorCode = STD_RTEX.DioGetLogic(Devices[deviceIndex].ID, nodeID, globalCh, ref isLogicOn);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioGetLogic", string.Format("deviceID : {0}. nodeID : {1}. channel : {2}. logic : {3}", Devices[deviceIndex].ID, nodeID, globalCh, isLogicOn), errorCode, LogLevel.ALL));
                        break;
                    case DevType.EtherCAT:
                        int bitMask = 0;
                        bool isEnable = false;
                        // EtherCAT keeps output logic as a bit mask per axis, so the whole mask is
                        // read for nodeID and one bit is picked out.
                        STD_ECAT.ecmSxDO_GetBitMask(Devices[deviceIndex].ID, nodeID, ref isEnable, ref bitMask, ref errorCode);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecmSxDO_GetBitMask", string.Format("deviceID : {0}. nodeID : {1}. isEnable : {2}. bitmask : {3}", Devices[deviceIndex].ID, nodeID, isEnable, bitMask), errorCode, LogLevel.ALL));
                        // >> binds tighter than &, so this is (bitMask >> globalCh) & 1. A mask of
                        // 0b0110 gives 1 for globalCh 2 and 0 for globalCh 0. isEnable plays no
                        // part in the result.
                        isLogicOn = bitMask >> globalCh & 0x01;
                        break;
                    case DevType.PCI_Pulse:
                        errorCode = STD_CMM.cmmDoGetOutputLogic(globalCh, ref isLogicOn);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmmDoGetOutputLogic", string.Format("channel : {0}. logic : {1}", globalCh, isLogicOn), errorCode, LogLevel.ALL));
                        break;
                    case DevType.ceCM01A:
                        errorCode = STD_cEIP.cecnetLogicOne_Get(globalCh, ref isLogicOn);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cecnetLogicOne_Get", string.Format("channel : {0}. logic : {1}", globalCh, isLogicOn), errorCode, LogLevel.ALL));
                        break;
                    case DevType.CNet:
                        errorCode = STD_CNet.cmnDoGetOutputLogic(globalCh, ref isLogicOn);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmnDoGetOutputLogic", string.Format("channel : {0}. logic : {1}", globalCh, isLogicOn), errorCode, LogLevel.ALL));
                        break;
                    // These types are listed but make no call, exactly like an unlisted type, so
                    // the result is false.
                    case DevType.SSCNET3:
                        break;
                    case DevType.Soft_EtherCAT:
                        break;
                    case DevType.DAQ_SD:
                        break;
                    case DevType.DAQ_LX:
                        break;
                    case DevType.DAQ_DX:
                        break;
                }
            }
            catch (EntryPointNotFoundException ex)
            {
                // Reached when the loaded driver lacks the called entry point. The logged message
                // says that the driver version does not support DriverDO.
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "DriverDO", "DriverDO를 지원하지 않는 버전입니다."));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "GetDoLogicOne", ex));
            }
            return isLogicOn == 1;
        }

        /// <summary>
        /// Node 0 on the given device.
        /// </summary>
        public static bool DoSetLogicOne(int deviceIndex, int globalCh, bool logic, ref int errorCode)
        {
            return DoSetLogicOne(deviceIndex, 0, globalCh, logic, ref errorCode);
        }
        /// <summary>
        /// Device 0, node 0.
        /// </summary>
        public static bool DoSetLogicOne(int globalCh, bool logic, ref int errorCode)
        {
            return DoSetLogicOne(0, 0, globalCh, logic, ref errorCode);
        }

        /// <summary>
        /// Sets the logic of one output channel and returns errorCode == 0. The EtherCAT case edits
        /// one bit of the axis's logic mask. The listed no-op types, and types not listed, make no
        /// call and return according to the incoming errorCode.
        /// </summary>
        public static bool DoSetLogicOne(int deviceIndex, int nodeID, int globalCh, bool logic, ref int errorCode)
        {
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.cEIP:
                        errorCode = STD_cEIP.cedioLogicOne_Set(globalCh, logic ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cedioLogicOne_Set", string.Format("channel : {0}. logic : {1}", globalCh, logic ? 1 : 0), errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink3:
                    case DevType.MLink3_Slave:
                        errorCode = STD_MLink3.DioSetLogic(Devices[deviceIndex].ID, nodeID, globalCh, logic ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioSetLogic", string.Format("deviceID : {0}. nodeID : {1}. channel : {2}. logic : {3}", Devices[deviceIndex].ID, nodeID, globalCh, logic ? 1 : 0), errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink2:
                    case DevType.MLink2_Slave:
                        errorCode = STD_MLink2.DioSetLogic(Devices[deviceIndex].ID, nodeID, globalCh, logic ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioSetLogic", string.Format("deviceID : {0}. nodeID : {1}. channel : {2}. logic : {3}", Devices[deviceIndex].ID, nodeID, globalCh, logic ? 1 : 0), errorCode, LogLevel.CMD));
                        break;
                    case DevType.RTEX:
                    case DevType.RTEX_Slave:
                        errorCode = STD_RTEX.DioSetLogic(Devices[deviceIndex].ID, nodeID, globalCh, logic ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioSetLogic", string.Format("deviceID : {0}. nodeID : {1}. channel : {2}. logic : 0x{3:X}", Devices[deviceIndex].ID, nodeID, globalCh, logic ? 1 : 0), errorCode, LogLevel.CMD));
                        break;
                    case DevType.EtherCAT:
                        // EtherCAT needs a motion module with an axis whose ID equals nodeID.
                        // Otherwise the case breaks out with no call and errorCode as it was
                        // passed in.
                        if (Devices[deviceIndex].Motion == null || !Devices[deviceIndex].Motion.axisList.Exists(x => x.ID == nodeID)) break;
                        int bitMask = 0;
                        bool isEnable = false;
                        // Read-modify-write: the current mask and its isEnable flag are read
                        // first, so only bit globalCh changes and isEnable is written back exactly
                        // as read.
                        STD_ECAT.ecmSxDO_GetBitMask(Devices[deviceIndex].ID, nodeID, ref isEnable, ref bitMask, ref errorCode);
                        // A failed read leaves the mask unknown, so nothing is written.
                        if (errorCode != 0) break;
                        // A mask of 0b0101 with globalCh 1 and logic true becomes 0b0111; logic
                        // false on channel 0 gives 0b0100. C# masks an int shift count to its low
                        // five bits, so globalCh must be 0 to 31: 32 would hit bit 0.
                        if (logic) bitMask |= (1 << globalCh);
                        else       bitMask &= ~(1 << globalCh);
                        // The write's errorCode becomes the method's result.
                        STD_ECAT.ecmSxDO_SetBitMask(Devices[deviceIndex].ID, nodeID, isEnable, bitMask, ref errorCode);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecmSxDO_SetBitMask", string.Format("deviceID : {0}. nodeID : {1}. isEnable : {2}. bitmask : {3}", Devices[deviceIndex].ID, nodeID, isEnable, bitMask), errorCode, LogLevel.CMD));
                        break;
                    case DevType.PCI_Pulse:
                        errorCode = STD_CMM.cmmDoSetOutputLogic(globalCh, logic ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmmDoSetOutputLogic", string.Format("channel : {0}. logic : {1}", globalCh, logic ? 1 : 0), errorCode, LogLevel.CMD));
                        break;
                    case DevType.ceCM01A:
                        errorCode = STD_cEIP.cecnetLogicOne_Set(globalCh, logic ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cecnetLogicOne_Set", string.Format("channel : {0}. logic : {1}", globalCh, logic ? 1 : 0), errorCode, LogLevel.CMD));
                        break;
                    case DevType.CNet:
                        errorCode = STD_CNet.cmnDoSetOutputLogic(globalCh, logic ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmnDoSetOutputLogic", string.Format("channel : {0}. logic : {1}", globalCh, logic ? 1 : 0), errorCode, LogLevel.CMD));
                        break;
                    case DevType.SSCNET3:
                        break;
                    case DevType.Soft_EtherCAT:
                        break;
                    case DevType.DAQ_SD:
                        break;
                    case DevType.DAQ_LX:
                        break;
                    case DevType.DAQ_DX:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Set in the catch, so any exception makes the method return false.
                errorCode = -80000;
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "SetDoLogicOne", ex));
            }
            return errorCode == 0;
        }
    }
}
