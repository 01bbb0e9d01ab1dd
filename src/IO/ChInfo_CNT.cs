/*
 * Exposes one counter channel of an I/O block and turns each property read or write into a call to
 * the native library for the block's device type, caching the result and logging the call.
 * DevInfo_IO builds one instance per channel of a COUNTER block and passes itself in as info. Each
 * instance keeps a global channel number and a local index (global minus the block's offset). Most
 * driver calls use the global number, while EtherCAT buffer and SDO addressing use the local one.
 * Reading CntValue on a three-channel EtherCAT block also refreshes the record behind IsAlarm, and
 * most setters update their cache only when errorCode is zero afterwards.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using ElvaVia.cEIP;
using ElvaVia.CPSD;
using ElvaVia.DX;
using ElvaVia.EtherCAT;
using ElvaVia.LX;
using ElvaVia.IO;
using static ElvaVia.EtherCAT.SafeNativeMethods;
using ElvaVia;

namespace ElvaVia.IO
{
    /// <summary>
    /// 이름, 채널،타입, 보임 여부는 할당 후 편집이 가능하다. 
    /// 할당 후 편집이 가능한 값 혹은 편집하기 적합한 값은 편집이 가능하다.
    /// 채널은 읽기 전용이다. 
    /// 보임 여부는 편집이 가능하며, 처리 역시 해 주어야 한다.
    /// 타입은 할당 시 정해진다.
    /// </summary>
    public class ChInfo_CNT : IDisposable, iChInfo
    {
        /// <summary>
        /// The parent block, shared by all its channels; its devType, hDevice, ioProperty, chCount
        /// and devInfo decide which native call each property makes and with what handle.
        /// </summary>
        public DevInfo_IO info;

        protected readonly int globalCh = 0;	// Channel Number on global (for display)
        protected readonly int localCh = 0;		// Channel Number on local
        protected uint cntValue = 0;			// Counter Value
        protected int zValue = 0;				// Z-Phase Load Value
        protected int filterFreq = 0;			// Input Filter Frequency (DX1240E Only)
        protected Item.Edge edgeMode = Item.Edge.Falling;      // EDGE Mode Value (CEP-D Only)
        protected uint overflowFlag = 0;		// Overflow Flag (CEP-D Only)
        protected int inputMode = 0;			// Input Mode (SD-501 Encorder)
        protected int isResetByZ = 0;			// Reset by Z Flag (SD-501 Encorder)

        /// <summary>
        /// Pointer into the input PDO buffer, taken on the last CntValue read of a three-channel
        /// EtherCAT block; Dispose only sets it back to zero.
        /// </summary>
        private IntPtr pBuf = IntPtr.Zero;  // cECAT용
        protected int errorCode = 0;
        /// <summary>
        /// Scratch integer filled by the DX count read and the CSE-EC8 SDO read before it is cast
        /// into cntValue.
        /// </summary>
        private int tempCount = 0;
        /// <summary>
        /// Record last marshalled from the PDO buffer; IsAlarm reads its alarm byte, so it is only
        /// as fresh as the last CntValue read.
        /// </summary>
        private RPMData rpmSingleData = new RPMData();

        public string Name { get; set; }

        public int Channel => globalCh;
        public bool IsVisible { get; set; }
        public Item.IoType IoType { get; set; }

        /// <summary>
        /// Reading asks the device for the current count and caches it; writing clears the counter.
        /// A device type, chCount or ioProperty with no matching branch makes no call and returns
        /// or keeps the cached value.
        /// </summary>
        public uint CntValue
        {
            get
            {
                switch (info.devType)
                {
                    case DevType.cEIP:
                        // cEIP calls take only the global channel, with no device handle.
                        errorCode = ElvaVia.cEIP.SafeNativeMethods.cec_Get(globalCh, ref cntValue);
                        Log.Add(new LogInfo(Name, "cec_Get", $"channel = {globalCh}. cntValue = {cntValue}", errorCode, LogLevel.ALL));
                        break;
                    case DevType.DAQ_CP:
                        // The 65535 loaded here is the same constant the next line subtracts from.
                        // Keep it in step with the 65535 used by WELREDEX_SetCounter in the setter.
                        ElvaVia.CPSD.SafeNativeMethods.WELREDEX_LoadCount(info.hDevice, globalCh, 65535);
                        // After the load, a raw read of 65000 gives 65535 − 65000 + 1 = 536, and a
                        // raw read of 65535 gives 1.
                        cntValue = 65535 - ElvaVia.CPSD.SafeNativeMethods.WELREDEX_ReadCount(info.hDevice, globalCh) + 1;
                        Log.Add(new LogInfo(Name, "WELREDEX_ReadCount", $"channel = {globalCh}. cntValue = {cntValue}", errorCode, LogLevel.ALL));
                        break;
                    case DevType.DAQ_SD:
                        // Counter_32bit is checked first, so a block flagged with both uses the
                        // 32-bit read; with neither flag the cached count is returned unchanged.
                        if (info.ioProperty.HasFlag(IoProperty.Counter_32bit))
                        {
                            cntValue = ElvaVia.CPSD.SafeNativeMethods.WELREDEX_ReadCounter32(info.hDevice, globalCh);
                            Log.Add(new LogInfo(Name, "WELREDEX_ReadCounter32", $"channel = {globalCh}. cntValue = {cntValue}", errorCode, LogLevel.ALL));
                        }
                        else if (info.ioProperty.HasFlag(IoProperty.Counter_Enc))
                        {
                            // The encoder read is cast to uint, so a negative position such as −1
                            // reads back as 4294967295.
                            cntValue = (uint)(ElvaVia.CPSD.SafeNativeMethods.WELREDEX_ENC_Read(info.hDevice, globalCh));
                            Log.Add(new LogInfo(Name, "WELREDEX_ENC_Read", $"channel = {globalCh}. cntValue = {cntValue}", errorCode, LogLevel.ALL));
                        }
                        break;
                    case DevType.DAQ_LX:
                    case DevType.DAQ_LX1:     // 2021-07-09 신규 LX 표준화 작업
                    case DevType.DAQ_LX2:
                        cntValue = ElvaVia.LX.SafeNativeMethods.COMILX_ReadCounter32(info.hDevice, globalCh);
                        Log.Add(new LogInfo(Name, "COMILX_ReadCounter32", $"channel = {globalCh}. cntValue = {cntValue}", errorCode, LogLevel.ALL));

                        break;
                    // Soft_EtherCAT and CNet make no call and return the cached count.
                    case DevType.DAQ_DX:
                        errorCode = ElvaVia.DX.SafeNativeMethods.DX_CntGetCount(info.hDevice, globalCh, ref tempCount);
                        // Same cast as the encoder branch: a DX count of −1 becomes 4294967295.
                        // This branch writes no log entry.
                        cntValue = (uint)tempCount;
                        break;
                    case DevType.EtherCAT:
                        // The EtherCAT layout is picked by the block's channel count: 3 reads the
                        // PDO buffer, 12 reads the SDO object, and any other count keeps the
                        // cached value.
                        switch (info.chCount)
                        {
                            case 3: // CSE-ECE (after 2020.04.27. based on Firmware Upgrade)
                                pBuf = ElvaVia.EtherCAT.SafeNativeMethods.ecSlv_InPDO_GetBufPtr(info.devInfo.ID, info.physAddr, 0, ref errorCode);
                                // cntValue and rpmSingleData change only on a zero error code; on
                                // failure the previous count is returned and IsAlarm keeps the
                                // last record.
                                if (errorCode == 0)
                                {
                                    // Each channel's record starts localCh * 3 bytes into input
                                    // PDO 0, so local channel 2 starts at byte 6.
                                    rpmSingleData = (RPMData)Marshal.PtrToStructure(pBuf + (localCh * 3), rpmSingleData.GetType());
                                    cntValue = rpmSingleData.rpmValue;
                                }
                                Log.Add(new LogInfo(Name, "ecSlv_InPDO_GetBufPtr", $"netID = {info.devInfo.ID}. slavePhysAddr = {info.physAddr}. pdoIndex = 0. pBuf = {pBuf}. cntValue = {cntValue}", errorCode, LogLevel.ALL));
                                break;
                            case 12: // CSE-EC8
                                // Subindex is localCh + 1, so local channel 0 reads subindex 1 of
                                // object 0x2020, 4 bytes wide.
                                EtherCAT_ref.ecSlv_ReadCoeSdo(info.devInfo.ID, info.physAddr, 0x2020, localCh + 1, AppState.isComptAccess, 4, ref tempCount, ref errorCode, LogLevel.ALL);
                                if (errorCode == 0) cntValue = (uint)tempCount;
                                break;
                        }
                        break;
                    case DevType.Soft_EtherCAT:
                        break;

                    case DevType.CNet:
                        break;
                }
                return cntValue;
            }
            // Any write clears the hardware counter; only the DAQ_SD encoder branch uses value,
            // loading it as the new position. CP reprograms the counter with the same 65535 the
            // getter loads. EtherCAT and Soft_EtherCAT make no call.
            set
            {
                switch (info.devType)
                {
                    case DevType.cEIP:
                        errorCode = ElvaVia.cEIP.SafeNativeMethods.cecClearOne(globalCh);
                        Log.Add(new LogInfo(Name, "cecClearOne", $"channel = {globalCh}", errorCode, LogLevel.CMD));
                        break;
                    case DevType.DAQ_CP:
                        ElvaVia.CPSD.SafeNativeMethods.WELREDEX_SetCounter(info.hDevice, globalCh, 3, 0, 1, 65535);
                        Log.Add(new LogInfo(Name, "WELREDEX_SetCounter", $"channel = {globalCh}. 3, 0, 1, 65535", errorCode, LogLevel.CMD));
                        break;

                    case DevType.DAQ_SD:
                        if (info.ioProperty.HasFlag(IoProperty.Counter_32bit))
                        {
                            ElvaVia.CPSD.SafeNativeMethods.WELREDEX_ClearCounter32(info.hDevice, globalCh);
                            Log.Add(new LogInfo(Name, "WELREDEX_ClearCounter32", $"channel = {globalCh}.", errorCode, LogLevel.CMD));
                        }
                        else if (info.ioProperty.HasFlag(IoProperty.Counter_Enc))
                        {
                            cntValue = value;
                            ElvaVia.CPSD.SafeNativeMethods.WELREDEX_ENC_Load(info.hDevice, globalCh, (int)cntValue);
                            Log.Add(new LogInfo(Name, "WELREDEX_ENC_Load", $"channel = {globalCh}. cntValue = {cntValue}", errorCode, LogLevel.CMD));
                        }
                        break;
                    case DevType.DAQ_LX:
                    case DevType.DAQ_LX1:    // 2021-07-09 LX 표준화 작업
                    case DevType.DAQ_LX2:
                        ElvaVia.LX.SafeNativeMethods.COMILX_ClearCounter32(info.hDevice, globalCh);
                        Log.Add(new LogInfo(Name, "COMILX_ClearCounter32", $"channel = {globalCh}.", errorCode, LogLevel.CMD));

                        break;
                    case DevType.DAQ_DX:
                        errorCode = ElvaVia.DX.SafeNativeMethods.DX_CntClear(info.hDevice, globalCh);
                        Log.Add(new LogInfo(Name, "DX_CntClear", $"channel = {globalCh}", errorCode, LogLevel.CMD));
                        break;
                    case DevType.CNet:
                        break;
                }
                // The cache is zeroed whenever errorCode is zero after the switch, whichever
                // branch ran.
                if (errorCode == 0) cntValue = 0;
            }
        }

        /// <summary>
        /// Z-phase load value, handled only for DAQ_SD encoder blocks; every other type reads and
        /// writes just the cached field.
        /// </summary>
        public int ZValue
        {
            get
            {
                // This property and the ones below switch on info.devInfo.DeviceType rather than
                // info.devType as CntValue does; DevInfo_IO copies one into the other when it is
                // built, but devType is a public field.
                switch (info.devInfo.DeviceType)
                {
                    case DevType.DAQ_SD:
                        if (info.ioProperty.HasFlag(IoProperty.Counter_Enc))
                        {
                            zValue = ElvaVia.CPSD.SafeNativeMethods.WELREDEX_ENC_ReadZ(info.hDevice, globalCh);
                            Log.Add(new LogInfo(Name, "WELREDEX_ENC_ReadZ", $"channel = {globalCh}. zValue = {zValue}", errorCode, LogLevel.ALL));
                        }
                        break;
                }
                return zValue;
            }
            set
            {
                switch (info.devInfo.DeviceType)
                {
                    case DevType.DAQ_SD:
                        if (info.ioProperty.HasFlag(IoProperty.Counter_Enc))
                        {
                            // The cache is set before the load call, so it holds the requested
                            // value even if the device rejects it.
                            zValue = value;
                            ElvaVia.CPSD.SafeNativeMethods.WELREDEX_ENC_LoadZ(info.hDevice, globalCh, zValue);
                            Log.Add(new LogInfo(Name, "WELREDEX_ENC_LoadZ", $"channel = {globalCh}. zValue = {zValue}", errorCode, LogLevel.CMD));
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// Input filter frequency, handled for cEIP and DAQ_DX; the setter keeps the old cached
        /// value unless errorCode is zero afterwards.
        /// </summary>
        public int FilterFreq
        {
            get
            {
                switch (info.devInfo.DeviceType)
                {
                    case DevType.cEIP:
                        errorCode = ElvaVia.cEIP.SafeNativeMethods.cecFilterFreq_Get(globalCh, ref filterFreq);
                        Log.Add(new LogInfo(Name, "cecFilterFreq_Get", $"channel = {globalCh}. filterFreq = {filterFreq}", errorCode, LogLevel.CMD));
                        break;
                    case DevType.DAQ_DX:
                        errorCode = ElvaVia.DX.SafeNativeMethods.DX_CntGetFilter(info.hDevice, globalCh, ref filterFreq);
                        Log.Add(new LogInfo(Name, "DX_CntGetFilter", $"channel = {globalCh}. filterFreq = {filterFreq}", errorCode, LogLevel.CMD));
                        break;
                }
                return filterFreq;
            }
            set
            {
                switch (info.devInfo.DeviceType)
                {
                    case DevType.cEIP:
                        errorCode = ElvaVia.cEIP.SafeNativeMethods.cecFilterFreq_Set(globalCh, value);
                        Log.Add(new LogInfo(Name, "cecFilterFreq_Get", $"channel = {globalCh}. filterFreq = {value}", errorCode, LogLevel.CMD));
                        break;
                    case DevType.DAQ_DX:
                        errorCode = ElvaVia.DX.SafeNativeMethods.DX_CntSetFilter(info.hDevice, globalCh, value);
                        Log.Add(new LogInfo(Name, "DX_CntSetFilter", $"channel = {globalCh}. filterFreq = {value}", errorCode, LogLevel.CMD));
                        break;
                }
                if (errorCode == 0) filterFreq = value;
            }
        }
        public Item.Edge EdgeMode
        {
            get
            {
                switch (info.devInfo.DeviceType)
                {
                    case DevType.cEIP:
                        uint edgeMode_ = 0;
                        errorCode = ElvaVia.cEIP.SafeNativeMethods.cecEdgeOne_Get(globalCh, ref edgeMode_);
                        // The driver's uint is cast through int to Item.Edge, so the driver's
                        // numbers must line up with the enum's values.
                        edgeMode = (Item.Edge)(int)edgeMode_;
                        Log.Add(new LogInfo(Name, "cecEdgeOne_Get", $"channel = {globalCh}. edgeMode = {edgeMode}", errorCode, LogLevel.CMD));
                        break;
                }
                return edgeMode;
            }
            set
            {
                switch (info.devInfo.DeviceType)
                {
                    case DevType.cEIP:
                        errorCode = ElvaVia.cEIP.SafeNativeMethods.cecEdgeOne_Set(globalCh, (uint)value);
                        Log.Add(new LogInfo(Name, "cecEdgeOne_Set", $"channel = {globalCh}. edgeMode = {value}", errorCode, LogLevel.CMD));
                        break;
                }
                if (errorCode == 0) edgeMode = value;
            }
        }
        /// <summary>
        /// Reading fetches the cEIP overflow flag; writing any value clears it, and on success the
        /// cache becomes 0 rather than the written value.
        /// </summary>
        public uint OverflowFlag
        {
            get
            {
                switch (info.devInfo.DeviceType)
                {
                    case DevType.cEIP:
                        errorCode = ElvaVia.cEIP.SafeNativeMethods.cecOverflowFlagGetOne(globalCh, ref overflowFlag);
                        Log.Add(new LogInfo(Name, "cecOverflowFlagGetOne", $"channel = {globalCh}. overflowFlag = {overflowFlag}", errorCode, LogLevel.CMD));
                        break;
                }
                return overflowFlag;
            }
            set
            {
                switch (info.devInfo.DeviceType)
                {
                    case DevType.cEIP:
                        errorCode = ElvaVia.cEIP.SafeNativeMethods.cecOverflowFlagClearOne(globalCh);
                        Log.Add(new LogInfo(Name, "cecOverflowFlagClearOne", $"channel = {globalCh}", errorCode, LogLevel.CMD));
                        break;
                }
                if (errorCode == 0) overflowFlag = 0;
            }

        }

        /// <summary>
        /// CSE-ECE 전용. SERVO DI/DO ERROR 상태를 확인한다.
        /// </summary>
        public bool IsAlarm
        {
            get
            {
                // Only a three-channel EtherCAT block reports an alarm, and the flag comes from
                // the record cached by CntValue, not from a new read.
                if (info.devInfo.DeviceType == DevType.EtherCAT && info.chCount == 3)
                    return rpmSingleData.isAlarm == 1;
                else
                    return false;
            }
        }
        /// <summary>
        /// Both encoder settings go to WELREDEX_ENC_Config together, so setting one resends the current
        /// value of the other. The call is made for any device type, and the cache is updated
        /// before it.
        /// </summary>
        public int InputMode
        {
            get => inputMode;
            set
            {
                inputMode = value;
                ElvaVia.CPSD.SafeNativeMethods.WELREDEX_ENC_Config(info.hDevice, globalCh, inputMode, isResetByZ);
                // inputMode is cast to Item.EncInputMode_501 only so the log shows a name.
                Log.Add(new LogInfo(Name, "WELREDEX_ENC_Config", $"channel : {globalCh}, inputMode : {(Item.EncInputMode_501)inputMode}. bResetByZ : {isResetByZ}", errorCode, LogLevel.CMD));
                }
        }
        public int IsResetByZ
        {
            get => isResetByZ;
            set
            {
                isResetByZ = value;
                ElvaVia.CPSD.SafeNativeMethods.WELREDEX_ENC_Config(info.hDevice, globalCh, inputMode, isResetByZ);
                Log.Add(new LogInfo(Name, "WELREDEX_ENC_Config", $"channel : {globalCh}, inputMode : {(Item.EncInputMode_501)inputMode}. bResetByZ : {isResetByZ}", errorCode, LogLevel.CMD));
            }
        }
        
        /// <summary>
        /// localCh is the channel's index within its block: with chOffset 16, channel 18 gets local
        /// index 2 and the name "Ch 18".
        /// </summary>
        public ChInfo_CNT(DevInfo_IO info, int channel)
        {
            this.info = info;
            globalCh = channel;
            localCh = channel - info.chOffset;
            IoType = info.ioType;
            Name = $"Ch {channel}";
        }

        /// <summary>
        /// Dispose makes no native call; it only drops the buffer pointer, and the finalizer does
        /// the same.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            pBuf = IntPtr.Zero;
        }

        ~ChInfo_CNT()
        {
            Dispose(false);
        }
    }
}
