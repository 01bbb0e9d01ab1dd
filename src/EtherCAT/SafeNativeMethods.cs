/*
 * Binds WelredexEcatSdk.dll's EtherCAT functions as static extern methods and declares the structs
 * and enums they exchange. A board is loaded with ecGn_LoadDeviceEx or ecGn_LoadDevice. Each later
 * call names a network by netId and then, depending on the group, one of these: a slave (ushort
 * physAddr, or int slvIdx in the _A forms), a global or local I/O channel, an axis, an
 * interpolation map or a list-motion map. The ecCfg_ reads fill the structs below, which describe
 * the slaves and channel maps present, and callers walk them before touching I/O. Results come
 * back either as return values or through ref parameters filled in place.
 */
using System;
using System.Runtime.InteropServices;

namespace ElvaVia.EtherCAT
{
    /// <summary>
    /// EtherCAT API = WelredexEcatSdk.dll
    /// </summary>
    /// <remarks>
    /// Every function takes the error code as its last parameter. The ecao* functions declare it
    /// `out` because their callers pass it that way; all others use `ref`. Where a caller ignores
    /// the result, the return type is int. Structs are sequential with blittable members; inline
    /// array sizes are given in SizeConst and must be mirrored by the stand-in.
    /// </remarks>
    public static class SafeNativeMethods
    {
        // ---- General (devices) ----
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecGn_GetDevInfo(int devIndex, ref TEcDevInfo devInfo, ref int errCode);
        /// <summary>
        /// The count is the return value, and the status goes only to errCode.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecGn_GetNumDevices(ref int errCode);
        /// <summary>
        /// Binding is lazy: a missing export raises EntryPointNotFoundException only on the first
        /// call of that method, which is what lets ecGn_LoadDeviceEx be tried and caught before
        /// this one.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecGn_LoadDevice(ref int errCode);
        /// <summary>Tried first; DeviceLoad_ECAT falls back to ecGn_LoadDevice on EntryPointNotFoundException.</summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecGn_LoadDeviceEx(ref int errCode);

        // ---- Network ----
        [DllImport("WelredexEcatSdk.dll")]
        public static extern bool ecNet_FwReset(int netId, ref int errCode);
        /// <summary>
        /// Returns the configured slave count as uint, while ecCfg_GetSlaveConfig and the _A calls
        /// take slvIdx as int, so a loop that feeds slvIdx from it needs a cast.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern uint ecNet_GetCfgSlaveCount(int netId, ref int errCode);
        /// <summary>
        /// All three info structs are blittable, so each ref passes the caller's variable and it is
        /// filled in place: 8 bytes for the SDK result, 4 for the WDM result and 16 for the
        /// firmware version.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern bool ecNet_GetVerInfo(int netId, ref TEcFileVerInfo_SDK sdkInfo, ref TEcFileVerInfo_WDM wdmInfo, ref TEcFileVerInfo_FW fwInfo, ref int errCode);

        // ---- Network configuration ----
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecCfg_GetChanMap(int netId, int mapType, int mapIndex, IntPtr buf, int bufSize, ref int errCode);
        /// <summary>
        /// Fills the four int counts of TEcNetConfig (16 bytes) in place; each count pairs with one
        /// mapType of ecCfg_GetChanMap.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecCfg_GetNetConfig(int netId, ref TEcNetConfig netConfig, ref int errCode);
        /// <summary>
        /// TEcSlaveCfg holds a ByValArray and so is not blittable: the marshaler builds a 48-byte
        /// native copy, passes its address, and copies the result back into the caller's struct
        /// after the call.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecCfg_GetSlaveConfig(int netId, int slvIdx, ref TEcSlaveCfg slaveCfg, ref int errCode);

        // ---- Slave access (SDO, EEPROM, registers, PDO) ----
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecSlv_GetTypeInfo_A(int netId, int slvIdx, ref TEcSlvTypeInfo typeInfo, ref int errCode);
        /// <summary>
        /// The result is an unmanaged pointer, read with Marshal methods; the marshaler copies
        /// nothing behind it, so each read sees the bytes as they are at that moment.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern IntPtr ecSlv_InPDO_GetBufPtr(int netId, ushort physAddr, int pdoIndex, ref int errCode);
        /// <summary>
        /// Same form as the input-buffer call; writes through this pointer go straight to the
        /// library's memory with no marshaling step.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern IntPtr ecSlv_OutPDO_GetBufPtr(int netId, ushort physAddr, int pdoIndex, ref int errCode);
        /// <summary>
        /// Converts the ushort physAddr taken by the non-_A slave calls into the int slvIdx taken
        /// by the _A calls.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecSlv_PhysAddr2SlvIdx(int netId, ushort physAddr, ref int errCode);
        /// <summary>
        /// pBuf is a single 4-byte int passed by reference, and dataSize travels separately with no
        /// tie to that buffer. The buffer is therefore 4 bytes whatever dataSize says; the _L form
        /// gives 8 and the _Array forms the array's length.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecSlv_ReadCoeSdo(int netId, ushort physAddr, int index, int subIndex, int isComptAccess, int dataSize, ref int pBuf, ref int errCode);
        /// <summary>
        /// Same read, but the slave is chosen by slvIdx instead of physAddr.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecSlv_ReadCoeSdo_A(int netId, int slvIdx, int index, int subIndex, int isComptAccess, int dataSize, ref int pBuf, ref int errCode);
        /// <summary>
        /// A byte[] is a blittable array, so it is pinned and passed as a bare pointer; native
        /// writes land directly in the caller's array. Only dataSize is passed, never the array
        /// length.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecSlv_ReadCoeSdo_A_Array(int netId, int slvIdx, int index, int subIndex, int isComptAccess, int dataSize, byte[] pBuf, ref int errCode);
        /// <summary>
        /// ref float gives a 4-byte buffer whose bytes are read back as a float, not converted from
        /// an integer.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecSlv_ReadCoeSdo_A_F(int netId, int slvIdx, int index, int subIndex, int isComptAccess, int dataSize, ref float pBuf, ref int errCode);
        /// <summary>
        /// ref long gives an 8-byte buffer, the widest scalar among these overloads.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecSlv_ReadCoeSdo_A_L(int netId, int slvIdx, int index, int subIndex, int isComptAccess, int dataSize, ref long pBuf, ref int errCode);
        /// <summary>
        /// pBuf is pointer-sized: 4 bytes in a 32-bit process and 8 in a 64-bit one, so how much
        /// fits depends on the process bitness.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecSlv_ReadCoeSdo_A_Ptr(int netId, int slvIdx, int index, int subIndex, int isComptAccess, int dataSize, ref IntPtr pBuf, ref int errCode);
        /// <summary>
        /// The physAddr counterparts of the _A_Array and _A_F reads; they take ushort physAddr
        /// where those take int slvIdx.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecSlv_ReadCoeSdo_Array(int netId, ushort physAddr, int index, int subIndex, int isComptAccess, int dataSize, byte[] pBuf, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecSlv_ReadCoeSdo_F(int netId, ushort physAddr, int index, int subIndex, int isComptAccess, int dataSize, ref float pBuf, ref int errCode);
        /// <summary>
        /// As with the SDO reads, the managed buffer behind pData is one 4-byte int whatever
        /// dataSize is.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecSlv_ReadEEPR(int netId, ushort physAddr, int eeprAddr, int dataSize, ref int pData, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecSlv_ReadEEPR_A(int netId, int slvIdx, int eeprAddr, int dataSize, ref int pData, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecSlv_ReadReg(int netId, ushort physAddr, int register, int size, ref int pData, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecSlv_ReadReg_A(int netId, int slvIdx, int register, int size, ref int pData, ref int errCode);
        /// <summary>
        /// ref still passes an address even for a write, so the value to send must sit in a
        /// variable; a literal cannot be passed.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecSlv_WriteCoeSdo(int netId, ushort physAddr, int index, int subIndex, int isComptAccess, int dataSize, ref int pBuf, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecSlv_WriteCoeSdo_A(int netId, int slvIdx, int index, int subIndex, int isComptAccess, int dataSize, ref int pBuf, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecSlv_WriteCoeSdo_A_Array(int netId, int slvIdx, int index, int subIndex, int isComptAccess, int dataSize, byte[] pBuf, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecSlv_WriteCoeSdo_A_F(int netId, int slvIdx, int index, int subIndex, int isComptAccess, int dataSize, ref float pBuf, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecSlv_WriteCoeSdo_A_L(int netId, int slvIdx, int index, int subIndex, int isComptAccess, int dataSize, ref long pBuf, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecSlv_WriteCoeSdo_Array(int netId, ushort physAddr, int index, int subIndex, int isComptAccess, int dataSize, byte[] pBuf, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecSlv_WriteCoeSdo_F(int netId, ushort physAddr, int index, int subIndex, int isComptAccess, int dataSize, ref float pBuf, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecSlv_WriteEEPR(int netId, ushort physAddr, int eeprAddr, int dataSize, ref int pData, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecSlv_WriteEEPR_A(int netId, int slvIdx, int eeprAddr, int dataSize, ref int pData, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecSlv_WriteReg(int netId, ushort physAddr, int register, int size, ref int pData, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecSlv_WriteReg_A(int netId, int slvIdx, int register, int size, ref int pData, ref int errCode);

        // ---- Digital input ----
        [DllImport("WelredexEcatSdk.dll")]
        public static extern uint ecdiGetLogicAddr(int netId, uint globalCh, ref int errCode);
        /// <summary>
        /// chOffset is a global channel number and chCount a byte (0–255); all states come back in
        /// one 32-bit uint.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern uint ecdiGetMulti(int netId, uint chOffset, byte chCount, ref int errCode);
        /// <summary>
        /// The _L form takes physAddr, so chOffset here counts within that slave rather than across
        /// the network.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern uint ecdiGetMulti_L(int netId, ushort physAddr, uint chOffset, byte chCount, ref int errCode);
        /// <summary>
        /// globalCh is int here but uint in ecdoGetOne, so one variable passed to both needs a
        /// cast.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern bool ecdiGetOne(int netId, int globalCh, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern bool ecdiGetOne_L(int netId, ushort physAddr, int localCh, ref int errCode);
        /// <summary>
        /// Produces the uint logic-bit address that ecmSxSD_SetInputEnv takes; the next entry
        /// converts in the other direction.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern uint ecdiLogBitAddr_FromGlobalChannel(int netId, int globalCh, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecdiLogBitAddr_ToGlobalChannel(int netId, uint logicBitAddr, ref int errCode);

        // ---- Digital output ----
        [DllImport("WelredexEcatSdk.dll")]
        public static extern uint ecdoGetMulti(int netId, uint chOffset, byte chCount, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern uint ecdoGetMulti_L(int netId, ushort physAddr, uint chOffset, byte chCount, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern bool ecdoGetOne(int netId, uint globalCh, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern bool ecdoGetOne_L(int netId, ushort physAddr, int localCh, ref int errCode);
        /// <summary>
        /// chCount is a byte, so one call covers at most 255 channels, while putMask is 32 bits
        /// wide.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecdoPutMulti(int netId, uint chOffset, byte chCount, uint putMask, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecdoPutMulti_L(int netId, ushort physAddr, uint chOffset, byte chCount, uint putMask, ref int errCode);
        /// <summary>
        /// doState is a C# bool, sent by default as a 4-byte BOOL of 0 or 1.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecdoPutOne(int netId, uint globalCh, bool doState, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecdoPutOne_L(int netId, ushort physAddr, int localCh, bool doState, ref int errCode);

        // ---- Analog input ----
        [DllImport("WelredexEcatSdk.dll")]
        public static extern double ecaiGetChanVal_F(int netId, uint globalCh, ref int errCode);
        /// <summary>
        /// Declared with a double result, the same return type as ecaiGetChanVal_F.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern double ecaiGetChanVal_I(int netId, uint globalCh, ref int errCode);

        // ---- Analog output ----
        [DllImport("WelredexEcatSdk.dll")]
        public static extern double ecaoGetOutValue_F(int netId, uint globalCh, out int errCode);
        /// <summary>
        /// out and ref both hand the native side a pointer to the int; out only spares the caller
        /// from assigning errCode before the call.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecaoGetOutValue_I(int netId, uint globalCh, out int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecaoSetChanVal_F(int netId, uint globalCh, double value, out int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecaoSetChanVal_I(int netId, uint globalCh, int value, out int errCode);

        // ---- Motion: general ----
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmGn_AxisToSlaveIndex(int netId, int axis, ref int errCode);
        /// <summary>
        /// axisList is a pinned byte[], so each entry is one byte; listSize is passed on its own
        /// and is not checked against the array length.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmGn_GetAxisList(int netId, byte[] axisList, int listSize, ref int errCode);
        /// <summary>
        /// The reverse of ecmGn_AxisToSlaveIndex: takes slvIdx and returns an axis number.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmGn_SlaveIndexToAxis(int netId, int slvIdx, ref int errCode);

        // ---- Motion: software emergency stop ----
        [DllImport("WelredexEcatSdk.dll")]
        public static extern bool ecmSEMG_GetState(int netId, ref int errCode);
        /// <summary>
        /// Returns bool, the same type as the isDecelStop flag taken by ecmSEMG_SetStopMode.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern bool ecmSEMG_GetStopMode(int netId, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSEMG_SetState(int netId, bool isOn, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSEMG_SetStopMode(int netId, bool isDecelStop, ref int errCode);

        // ---- Motion: single-axis configuration ----
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_AutoTorq_SetEnable(int netId, int axis, bool isEnable, bool isOneShot, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern bool ecmSxCfg_ExtStop_GetEnable(int netId, int axis, ref int errCode);
        /// <summary>
        /// TEcLogicAddr is a blittable 4-byte struct, so ref lets the native side fill it in place
        /// along with edge and offsetTime.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_ExtStop_GetEnv(int netId, int axis, ref TEcLogicAddr sigAddr, ref int edge, ref int offsetTime, ref int errCode);
        /// <summary>
        /// Same shape as GetEnv, but the third output is a double distance instead of an int
        /// offsetTime.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_ExtStop_GetEnv2(int netId, int axis, ref TEcLogicAddr sigAddr, ref int edge, ref double distance, ref int errCode);
        /// <summary>
        /// The signal is given as a single byte channel instead of a TEcLogicAddr.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_ExtStop_GetEnv3(int netId, int axis, ref byte channel, ref int edge, ref double distance, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern bool ecmSxCfg_ExtStop_GetOfsDistMode(int netId, int axis, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_ExtStop_SetEnable(int netId, int axis, bool isEnable, ref int errCode);
        /// <summary>
        /// sigAddr goes by value: its 4 bytes are copied onto the call, and nothing the native side
        /// does to them reaches the caller.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_ExtStop_SetEnv(int netId, int axis, TEcLogicAddr sigAddr, int edge, int offsetTime, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_ExtStop_SetEnv2(int netId, int axis, TEcLogicAddr sigAddr, int edge, double distance, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_ExtStop_SetEnv3(int netId, int axis, byte channel, int edge, double distance, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_ExtStop_SetOfsDistMode(int netId, int axis, bool isDistMode, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern double ecmSxCfg_GetJerkRatio(int netId, int axis, ref int errCode);
        /// <summary>
        /// ref bool is marshaled as a 4-byte BOOL and copied back after the call, so isEnable holds
        /// the native value once the call returns.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_GetMastInp(int netId, int axis, ref bool isEnable, ref double range, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_GetMaxProfSpdOfCT(int netId, int axis, ref int errCode);
        /// <summary>
        /// Returns uint while ecmSxCfg_GetMaxProfSpdOfCT returns int; each Set counterpart takes
        /// the same type as its getter.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern uint ecmSxCfg_GetMaxSpdOfCT(int netId, int axis, ref int errCode);
        /// <summary>
        /// propId is an EEcmMioPropId and is marshaled as its underlying int; the int result is the
        /// same type ecmSxCfg_SetMioProp accepts.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_GetMioProp(int netId, int axis, EEcmMioPropId propId, ref int errCode);
        /// <summary>
        /// Returns the raw int, compared with (int)EEcmOperMode values; for example, 9 matches
        /// ecmOPMODE_CSV.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_GetOperMode(int netId, int axis, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern double ecmSxCfg_GetRdpOffset(int netId, int axis, ref int errCode);
        /// <summary>
        /// isEnable comes back as int through ref int, unlike the ref bool outputs elsewhere;
        /// stopMode is also a plain int.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_GetSoftLimit(int netId, int axis, ref int isEnable, ref double limitN, ref double limitP, ref int stopMode, ref int errCode);
        /// <summary>
        /// Writes speedMode and five doubles in place; the _Time form below returns accTime and
        /// decTime in place of accel and decel.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_GetSpeedPatt(int netId, int axis, ref int speedMode, ref double iniSpeed, ref double endSpeed, ref double workSpeed, ref double accel, ref double decel, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_GetSpeedPatt_Time(int netId, int axis, ref int speedMode, ref double iniSpeed, ref double endSpeed, ref double workSpeed, ref double accTime, ref double decTime, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern double ecmSxCfg_GetSpeedRatio(int netId, int axis, ref int errCode);
        /// <summary>
        /// Both flags are ref bool, each marshaled as a 4-byte BOOL and copied back after the call.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_GetSyncOtherEnable(int netId, int axis, ref bool isEnable, ref bool isOneShot, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_GetSyncOtherEnv(int netId, int axis, ref int refAxis, ref int syncType, ref int syncMethod, ref double syncPos, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern double ecmSxCfg_GetUnitDist(int netId, int axis, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern double ecmSxCfg_GetUnitSpeed(int netId, int axis, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern bool ecmSxCfg_PosCorr2D_GetEnable(int netId, int axis, ref int errCode);
        /// <summary>
        /// Returns one float cell at (row, col); the table's extent is in TEcmPC2DHeader.NumRows
        /// and NumCols.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern float ecmSxCfg_PosCorr2D_GetTableData(int netId, int axis, int row, int col, ref int errCode);
        /// <summary>
        /// The 48-byte header is blittable, so ref fills the caller's variable in place.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_PosCorr2D_GetTableHeader(int netId, int axis, ref TEcmPC2DHeader header, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_PosCorr2D_Reset(int netId, int axis, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_PosCorr2D_SetEnable(int netId, int axis, bool isEnable, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_PosCorr2D_SetTableData(int netId, int axis, int row, int col, float corrOfs, ref int errCode);
        /// <summary>
        /// fileName is marshaled by default as an ANSI, null-terminated string, so characters
        /// outside the system code page do not pass through intact.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_PosCorr2D_SetTableFromFile(int netId, int axis, string fileName, ref int errCode);
        /// <summary>
        /// The header goes by value, so all 48 bytes are copied onto the call.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_PosCorr2D_SetTableHeader(int netId, int axis, TEcmPC2DHeader header, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_PosCorr_ClearTable(int netId, int axis, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern bool ecmSxCfg_PosCorr_GetEnable(int netId, int axis, ref int errCode);
        /// <summary>
        /// Each tableIndex yields a pair of doubles, refCmdPos and actMotorPos, written through
        /// ref.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_PosCorr_GetTableData(int netId, int axis, int tableIndex, ref double refCmdPos, ref double actMotorPos, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_PosCorr_GetTableSize(int netId, int axis, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_PosCorr_SetEnable(int netId, int axis, bool isEnable, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_PosCorr_SetTableData(int netId, int axis, int tableIndex, double refCmdPos, double actMotorPos, ref int errCode);
        /// <summary>
        /// Same default ANSI string marshaling as the 2-D table loader.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_PosCorr_SetTableFromFile(int netId, int axis, string fileName, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_PosCorr_SetTableSize(int netId, int axis, int tableSize, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_Ring_GetDirMode(int netId, int axis, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern bool ecmSxCfg_Ring_GetEnable(int netId, int axis, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_Ring_GetPosRange(int netId, int axis, ref int errCode);
        /// <summary>
        /// Returns the range as int and writes isAbsMode through a 4-byte BOOL.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_Ring_GetPosRangeEx(int netId, int axis, ref bool isAbsMode, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_Ring_SetDirMode(int netId, int axis, int dirMode, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_Ring_SetEnable(int netId, int axis, bool isEnable, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_Ring_SetPosRange(int netId, int axis, int range, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_Ring_SetPosRangeEx(int netId, int axis, int range, bool isAbsMode, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_SetJerkRatio(int netId, int axis, double ratio, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_SetMastInp(int netId, int axis, bool isEnable, double range, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_SetMaxProfSpdOfCT(int netId, int axis, int maxSpeed, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_SetMaxSpdOfCT(int netId, int axis, uint maxSpeed, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_SetMioProp(int netId, int axis, EEcmMioPropId propId, int propValue, ref int errCode);
        /// <summary>
        /// Takes the enum and sends its int value, so 8, 9 or 10 for the declared members, while
        /// ecmSxCfg_GetOperMode returns a plain int.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_SetOperMode(int netId, int axis, EEcmOperMode operMode, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_SetRdpOffset(int netId, int axis, double offset, ref int errCode);
        /// <summary>
        /// isEnable is an int here, so callers pass 0 or 1 rather than a bool.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_SetSoftLimit(int netId, int axis, int isEnable, double limitN, double limitP, int stopMode, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_SetSpeedPatt(int netId, int axis, int speedMode, double iniSpeed, double endSpeed, double workSpeed, double accel, double decel, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_SetSpeedPatt_Time(int netId, int axis, int speedMode, double iniSpeed, double endSpeed, double workSpeed, double accTime, double decTime, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_SetSpeedRatio(int netId, int axis, double ratio, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_SetSyncOtherEnable(int netId, int axis, bool isEnable, bool isOneShot, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_SetSyncOtherEnv(int netId, int axis, int refAxis, int syncType, int syncMethod, double syncPos, ref int errCode);
        /// <summary>
        /// func is a byte: EEcmTProbFunc members combine with |, e.g. ecmTPF_ENABLE |
        /// ecmTPF_RECOVER_IDX_PTN_EDGE = 0x03, and are then cast to byte.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_SetTouchProbeFunc(int netId, int axis, byte channel, byte func, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_SetUnitDist(int netId, int axis, double unitDist, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCfg_SetUnitSpeed(int netId, int axis, double unitSpeed, ref int errCode);

        // ---- Motion: single-axis control ----
        [DllImport("WelredexEcatSdk.dll")]
        public static extern bool ecmSxCtl_GetSvon(int netId, int axis, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCtl_ResetAlm(int netId, int axis, ref int errCode);
        /// <summary>
        /// isOn is an int while ecmSxCtl_GetSvon returns bool, so writing back a value read there
        /// needs a conversion.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxCtl_SetSvon(int netId, int axis, int isOn, ref int errCode);

        // ---- Motion: single-axis moves ----
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxMot_GetTargVel(int netId, int axis, ref int errCode);
        /// <summary>
        /// Move, Move_NB and MoveStart share one signature and differ only in entry point; all take
        /// a distance.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxMot_Move(int netId, int axis, double distance, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxMot_Move_NB(int netId, int axis, double distance, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxMot_MoveStart(int netId, int axis, double distance, ref int errCode);
        /// <summary>
        /// The MoveTo family takes a position where the Move family takes a distance.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxMot_MoveTo(int netId, int axis, double position, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxMot_MoveTo_NB(int netId, int axis, double position, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxMot_MoveToStart(int netId, int axis, double position, ref int errCode);
        /// <summary>
        /// No speed value is passed in this call.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxMot_OverrideSpeed(int netId, int axis, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxMot_SetTargTorq(int netId, int axis, int torque, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxMot_SetTargVel(int netId, int axis, int velocity, ref int errCode);
        /// <summary>
        /// isDecelStop and isWaitComplete are ints, passed as 0 or 1.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxMot_Stop(int netId, int axis, int isDecelStop, int isWaitComplete, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxMot_VMoveStart(int netId, int axis, int direction, ref int errCode);

        // ---- Motion: single-axis status ----
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxSt_GetCount(int netId, int axis, int source, ref int errCode);
        /// <summary>
        /// source is the same int selector taken by ecmSxSt_GetCount and ecmSxSt_GetPosition.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern double ecmSxSt_GetCurSpeed(int netId, int axis, int source, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern double ecmSxSt_GetCurTorque(int netId, int axis, ref int errCode);
        /// <summary>
        /// The ushort result fits TEcmSxSt_DI.word directly.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern ushort ecmSxSt_GetDI(int netId, int axis, ref int errCode);
        /// <summary>
        /// The ushort result fits TEcmSxSt_Flags.word directly.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern ushort ecmSxSt_GetFlags(int netId, int axis, ref int errCode);
        /// <summary>
        /// The int result is cast to EEcmMotionState.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxSt_GetMotState(int netId, int axis, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern double ecmSxSt_GetPosition(int netId, int axis, int source, ref int errCode);
        /// <summary>
        /// Returns int, while ecmHomeSt_IsBusy and ecmMxSt_IsBusy return bool.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxSt_IsBusy(int netId, int axis, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxSt_SetCount(int netId, int axis, int count, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxSt_SetPosition(int netId, int axis, double position, ref int errCode);

        // ---- Motion: slow-down input ----
        [DllImport("WelredexEcatSdk.dll")]
        public static extern bool ecmSxSD_GetEnable(int netId, int axis, ref int errCode);
        /// <summary>
        /// logicBitAddr comes back as uint, isInvert as a 4-byte BOOL and filterCount as int, each
        /// written through ref.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxSD_GetInputEnv(int netId, int axis, ref uint logicBitAddr, ref bool isInvert, ref int filterCount, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern bool ecmSxSD_GetLatchMode(int netId, int axis, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxSD_GetOffset(int netId, int axis, ref int offsetType, ref double offset, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern double ecmSxSD_GetSpeed(int netId, int axis, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxSD_SetEnable(int netId, int axis, bool isEnable, ref int errCode);
        /// <summary>
        /// logicBitAddr takes the uint form produced by ecdiLogBitAddr_FromGlobalChannel.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxSD_SetInputEnv(int netId, int axis, uint logicBitAddr, bool isInvert, int filterCount, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxSD_SetLatchMode(int netId, int axis, bool isLatch, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxSD_SetOffset(int netId, int axis, int offsetType, double offset, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxSD_SetSpeed(int netId, int axis, double speed, ref int errCode);

        // ---- Motion: driver digital output (entry points may be absent) ----
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxDO_GetBitMask(int netId, int axis, ref bool isEnable, ref int bitMask, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxDO_GetMulti(int netId, int axis, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern bool ecmSxDO_GetOne(int netId, int axis, int channel, ref int errCode);
        /// <summary>
        /// putMask is int here, where ecdoPutMulti takes uint.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxDO_PutMulti(int netId, int axis, int putMask, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxDO_PutOne(int netId, int axis, int channel, bool doState, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmSxDO_SetBitMask(int netId, int axis, bool isEnable, int bitMask, ref int errCode);

        // ---- Motion: homing ----
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmHomeCfg_GetMode(int netId, int axis, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern double ecmHomeCfg_GetOffset(int netId, int axis, ref int errCode);
        /// <summary>
        /// optId is an EEcmHomeOptID passed as its int value; the only declared member is 0.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmHomeCfg_GetOption(int netId, int axis, EEcmHomeOptID optId, ref int errCode);
        /// <summary>
        /// Writes speedMode and four doubles, the last being revSpeed.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmHomeCfg_GetSpeedPatt(int netId, int axis, ref int speedMode, ref double workSpeed, ref double accel, ref double decel, ref double revSpeed, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmHomeCfg_SetMode(int netId, int axis, int mode, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmHomeCfg_SetOffset(int netId, int axis, double offset, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmHomeCfg_SetOption(int netId, int axis, EEcmHomeOptID optId, int optValue, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmHomeCfg_SetSpeedPatt(int netId, int axis, int speedMode, double workSpeed, double accel, double decel, double revSpeed, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmHomeMot_Move(int netId, int axis, int direction, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmHomeMot_MoveStart(int netId, int axis, int direction, ref int errCode);
        /// <summary>
        /// axisList and offsetList are pinned int arrays; numAxes is passed separately and the
        /// marshaler never checks it against their lengths.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmHomeMot_MoveStartAll(int netId, int numAxes, int[] axisList, int[] offsetList, ref int errCode);
        /// <summary>
        /// The ushort result fits TEcmHomeSt_Flags.word, where bit 2 is tested.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern ushort ecmHomeSt_GetFlags(int netId, int axis, ref int errCode);
        /// <summary>
        /// Returns bool where ecmSxSt_IsBusy returns int.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern bool ecmHomeSt_IsBusy(int netId, int axis, ref int errCode);

        // ---- Motion: master/slave ----
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmMsCfg_GetSlvEnv(int netId, int axis, ref int masterAxis, ref double ratio, ref int errCode);
        /// <summary>
        /// Links axis to masterAxis with a double ratio; ecmMsCfg_GetSlvEnv reads both back.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmMsCfg_SetSlvEnv(int netId, int axis, int masterAxis, double ratio, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmMsCtl_StartSlv(int netId, int axis, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmMsCtl_StopSlv(int netId, int axis, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern bool ecmMsSt_IsSlvStarted(int netId, int axis, ref int errCode);

        // ---- Motion: multi-axis ----
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmMxMot_MoveStart(int netId, int numAxes, int[] axisList, double[] distList, ref int errCode);
        /// <summary>
        /// axisList and posList go as pinned pointers of numAxes entries; nothing checks that the
        /// two arrays have equal length.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmMxMot_MoveToStart(int netId, int numAxes, int[] axisList, double[] posList, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmMxMot_Stop(int netId, int numAxes, int[] axisList, int isDecelStop, int isWaitComplete, ref int errCode);
        /// <summary>
        /// dirList is an int array holding one entry for each axis in axisList.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmMxMot_VMoveStart(int netId, int numAxes, int[] axisList, int[] dirList, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern bool ecmMxSt_IsBusy(int netId, int numAxes, int[] axisList, ref int errCode);

        // ---- Motion: interpolation ----
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmIxCfg_GetSpeedPatt(int netId, int ixMap, ref int isVectorSpeed, ref int speedMode, ref double iniSpeed, ref double endSpeed, ref double workSpeed, ref double accel, ref double decel, ref int errCode);
        /// <summary>
        /// Binds the axes in axisList to the map number ixMap that the ecmIxMot_ calls take.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmIxCfg_MapAxes(int netId, int ixMap, int numAxes, int[] axisList, ref int errCode);
        /// <summary>
        /// isVectorSpeed and speedMode are ints here; the getter returns both through ref int.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmIxCfg_SetSpeedPatt(int netId, int ixMap, int isVectorSpeed, int speedMode, double iniSpeed, double endSpeed, double workSpeed, double accel, double decel, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmIxCfg_UnmapAxes(int netId, int ixMap, ref int errCode);
        /// <summary>
        /// The Arc3P forms take two further points (p2, p3) and an endAngle; the _A and _R suffixes
        /// mark the two coordinate forms.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmIxMot_Arc3P_A_NB(int netId, int ixMap, double p2x, double p2y, double p3x, double p3y, double endAngle, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmIxMot_Arc3P_A_Start(int netId, int ixMap, double p2x, double p2y, double p3x, double p3y, double endAngle, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmIxMot_Arc3P_R_NB(int netId, int ixMap, double p2x, double p2y, double p3x, double p3y, double endAngle, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmIxMot_Arc3P_R_Start(int netId, int ixMap, double p2x, double p2y, double p3x, double p3y, double endAngle, ref int errCode);
        /// <summary>
        /// The _A arc forms take centre positions (xCentPos), and the _R forms take centre offsets
        /// (xCentOffset).
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmIxMot_ArcAng_A_NB(int netId, int ixMap, double xCentPos, double yCentPos, double endAngle, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmIxMot_ArcAng_A_Start(int netId, int ixMap, double xCentPos, double yCentPos, double endAngle, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmIxMot_ArcAng_R_NB(int netId, int ixMap, double xCentOffset, double yCentOffset, double endAngle, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmIxMot_ArcAng_R_Start(int netId, int ixMap, double xCentOffset, double yCentOffset, double endAngle, ref int errCode);
        /// <summary>
        /// ArcPos takes an end point and an int direction in place of an end angle.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmIxMot_ArcPos_A_NB(int netId, int ixMap, double xCentPos, double yCentPos, double xEndPos, double yEndPos, int direction, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmIxMot_ArcPos_A_Start(int netId, int ixMap, double xCentPos, double yCentPos, double xEndPos, double yEndPos, int direction, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmIxMot_ArcPos_R_NB(int netId, int ixMap, double xCentOffset, double yCentOffset, double xEndPointDist, double yEndPointDist, int direction, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmIxMot_ArcPos_R_Start(int netId, int ixMap, double xCentOffset, double yCentOffset, double xEndPointDist, double yEndPointDist, int direction, ref int errCode);
        /// <summary>
        /// distList goes as a bare pointer with no count argument.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmIxMot_Line(int netId, int ixMap, double[] distList, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmIxMot_LineStart(int netId, int ixMap, double[] distList, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmIxMot_LineTo(int netId, int ixMap, double[] positionList, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmIxMot_LineToStart(int netId, int ixMap, double[] positionList, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmIxMot_Stop(int netId, int ixMap, int isDecelStop, int isWaitComplete, ref int errCode);
        /// <summary>
        /// Returns bool for the whole map, like ecmMxSt_IsBusy does for an axis list.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern bool ecmIxSt_IsBusy(int netId, int ixMap, ref int errCode);

        // ---- Motion: list motion ----
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmLmCfg_SetQueDepth(int netId, int lmMap, int queDepth, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmLmCfg_SetStepId(int netId, int lmMap, int stepId, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmLmCmd_Delay(int netId, int lmMap, int delayMs, ref int errCode);
        /// <summary>
        /// mapMask1 is uint and mapMask2 is int, so a bit-31 value in the second needs an unchecked
        /// cast.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmLmCtl_Begin(int netId, int lmMap, uint mapMask1, int mapMask2, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmLmCtl_ClearQue(int netId, int lmMap, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmLmCtl_End(int netId, int lmMap, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmLmCtl_Run(int netId, int lmMap, ref int errCode);
        /// <summary>
        /// isComptCurStep is sent as a 4-byte BOOL and decelTime as a plain int.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmLmCtl_Stop(int netId, int lmMap, bool isComptCurStep, int decelTime, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmLmResetAll(int netId, ref int errCode);
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmLmSt_GetRemStepCount(int netId, int lmMap, ref int errCode);
        /// <summary>
        /// command, param and state are three ints written through ref in one call.
        /// </summary>
        [DllImport("WelredexEcatSdk.dll")]
        public static extern int ecmLmSt_GetRunStepInfo(int netId, int lmMap, ref int command, ref int param, ref int state, ref int errCode);

        // ================= Structs =================

        /// <summary>Board info from ecGn_GetDevInfo. ProdId: 0xA55F LX550, 0xA550 LX551, 0xA551 LX552, 0xA552 LX554 (two nets), 0xA558 stand-alone.</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TEcDevInfo
        {
            /// <summary>
            /// Two ints, 8 bytes, filled in place by ecGn_GetDevInfo.
            /// </summary>
            public int PhysId;
            public int ProdId;
        }

        /// <summary>Net configuration from ecCfg_GetNetConfig: number of channel maps per kind (ecCfg_GetChanMap type 0 DI, 1 DO, 2 AI, 3 AO).</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TEcNetConfig
        {
            /// <summary>
            /// Four ints at offsets 0, 4, 8 and 12, 16 bytes in all.
            /// </summary>
            public int NumDiChanMaps;
            public int NumDoChanMaps;
            public int NumAiChanMaps;
            public int NumAoChanMaps;
        }

        /// <summary>One FMMU entry of TEcSlaveCfg.FMMU; Len &gt; 0 means the FMMU is in use.</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TEcFmmuCfg
        {
            /// <summary>
            /// Each entry is 2 bytes, so the 16 entries take 32 bytes.
            /// </summary>
            public ushort Len;
        }

        /// <summary>Slave configuration from ecCfg_GetSlaveConfig. FMMU: 16 entries.</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TEcSlaveCfg
        {
            /// <summary>
            /// PhysAddr is the ushort taken by the non-_A slave calls and by ecSlv_PhysAddr2SlvIdx.
            /// </summary>
            public ushort PhysAddr;
            public ushort AliasILValue;
            public uint VendId;
            public uint ProdCode;
            /// <summary>TEcModDevType value.</summary>
            public byte AxisType;
            public byte AxisCount;
            /// <summary>
            /// Layout: PhysAddr 0, AliasILValue 2, VendId 4, ProdCode 8, AxisType 12, AxisCount 13
            /// and FMMU 14–45, padded to 48 for the uint alignment.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public TEcFmmuCfg[] FMMU;
        }

        /// <summary>Channel count of one I/O kind inside TEcSlvTypeInfo.</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TEcSlvChanInfo
        {
            /// <summary>
            /// The single int makes each entry 4 bytes.
            /// </summary>
            public int NumChannels;
        }

        /// <summary>Slave I/O type info from ecSlv_GetTypeInfo_A.</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TEcSlvTypeInfo
        {
            /// <summary>
            /// The four entries sit at offsets 0, 4, 8 and 12; the analog pair use lowercase names.
            /// </summary>
            public TEcSlvChanInfo DiInfo;
            public TEcSlvChanInfo DoInfo;
            public TEcSlvChanInfo aiInfo;
            public TEcSlvChanInfo aoInfo;
        }

        /// <summary>Digital channel map (ecCfg_GetChanMap type 0/1, read with Marshal.PtrToStructure).</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TEcDioChanMap
        {
            /// <summary>
            /// Marshal.SizeOf gives 12 here, so the buf given to ecCfg_GetChanMap must hold at
            /// least 12 bytes for PtrToStructure to read.
            /// </summary>
            public int SlvIdx;
            public int NumChans;
            public int StaGlobChan;
        }

        /// <summary>Analog channel map, one per channel (ecCfg_GetChanMap type 2/3, read with Marshal.PtrToStructure). SlvIdx must stay int (callers use SlvIdx.Equals(int)).</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TEcAioChanMap
        {
            /// <summary>
            /// Marshal.SizeOf gives 16 here, so a buf read as this map needs at least 16 bytes.
            /// </summary>
            public int SlvIdx;
            public int SlotIndex;
            public int IsSlot;
            public int GlobalCh;
        }

        /// <summary>Axis status flags (ecmSxSt_GetFlags), bits 0-14.</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TEcmSxSt_Flags
        {
            /// <summary>
            /// Test bit n with (word &amp; (1 &lt;&lt; n)) != 0; for example, 0x0005 has bits 0 and
            /// 2 set.
            /// </summary>
            public ushort word;
        }

        /// <summary>Axis drive inputs (ecmSxSt_GetDI), bits 0-7.</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TEcmSxSt_DI
        {
            public ushort word;
        }

        /// <summary>Homing status flags (ecmHomeSt_GetFlags); bit 2 = homing complete.</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TEcmHomeSt_Flags
        {
            /// <summary>
            /// For example, word 0x0006 has bit 2 set, so homing is complete; 0x0003 does not.
            /// </summary>
            public ushort word;
        }

        /// <summary>Logical address of an input bit: byte offset and bit index.</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TEcLogicAddr
        {
            /// <summary>
            /// Two ushorts, 4 bytes; passed by value to the ExtStop SetEnv calls and by ref to the
            /// GetEnv calls.
            /// </summary>
            public ushort AddrOfs;
            public ushort BitIdx;
        }

        /// <summary>SDK file compatibility result (ecNet_GetVerInfo): 1, -1, -2.</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TEcFileVerInfo_SDK
        {
            /// <summary>
            /// Two ints, 8 bytes, kept as raw ints with no enum over them.
            /// </summary>
            public int nFwCompResult;
            public int nWdmCompResult;
        }

        /// <summary>Driver (WDM) file compatibility result (ecNet_GetVerInfo): 1, -1, -2.</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TEcFileVerInfo_WDM
        {
            public int nFwCompResult;
        }

        /// <summary>Four-part version number (Major.Minor.Build.Rev).</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TEcVerInfo
        {
            /// <summary>
            /// Four ints, 16 bytes.
            /// </summary>
            public int MajorVer;
            public int MinorVer;
            public int BuildNo;
            public int RevNo;
        }

        /// <summary>Firmware version (ecNet_GetVerInfo).</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TEcFileVerInfo_FW
        {
            /// <summary>
            /// The only field, so this struct is also 16 bytes.
            /// </summary>
            public TEcVerInfo CurVer;
        }

        /// <summary>
        /// 2-D position correction table header (ecmSxCfg_PosCorr2D_Set/GetTableHeader). The code
        /// only passes it through; 48 bytes: 4 int, then 4 double (same layout as
        /// NEMO_Def.SafeNativeMethods.TEcmPC2DHeader, but a distinct type).
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TEcmPC2DHeader
        {
            public int AxisX;
            public int AxisY;
            public int NumRows;
            public int NumCols;
            /// <summary>
            /// The doubles start at offset 16, after the four ints, so OriginX sits at 16 and
            /// PitchY at 40.
            /// </summary>
            public double OriginX;
            public double OriginY;
            public double PitchX;
            public double PitchY;
        }

        // ================= Enums =================

        /// <summary>TEcSlaveCfg.AxisType.</summary>
        public enum TEcModDevType
        {
            /// <summary>
            /// AxisType is a byte, so (TEcModDevType)cfg.AxisType widens it; values outside 0–3
            /// still cast without error.
            /// </summary>
            cAxAxis = 0,
            cAxStep = 1,
            cAxDrive = 2,
            cAxSim = 3,
        }

        /// <summary>Property id of ecmSxCfg_GetMioProp / ecmSxCfg_SetMioProp.</summary>
        public enum EEcmMioPropId
        {
            /// <summary>
            /// The ints 0–7 are what ecmSxCfg_GetMioProp and ecmSxCfg_SetMioProp receive.
            /// </summary>
            ecmMPID_ALM_STOP_MODE = 0,
            ecmMPID_SVOFF_MOVE_MODE = 1,
            ecmMPID_EL_STOP_MODE = 2,
            ecmMPID_IGNORE_ELN = 3,
            ecmMPID_IGNORE_ELP = 4,
            ecmMPID_ELN_INPUT_SEL = 5,
            ecmMPID_ELP_INPUT_SEL = 6,
            ecmMPID_SWL_STOP_MODE = 7,
        }

        /// <summary>Option id of ecmHomeCfg_GetOption / ecmHomeCfg_SetOption.</summary>
        public enum EEcmHomeOptID
        {
            ecmHOID_TPROB_EDGE_SEL = 0,
        }

        /// <summary>Touch-probe function bits (ecmSxCfg_SetTouchProbeFunc, passed as a byte).</summary>
        [Flags]
        public enum EEcmTProbFunc
        {
            /// <summary>
            /// ecmTPF_ENABLE | ecmTPF_RECOVER_IDX_PTN_EDGE gives 0x03, which fits the byte func.
            /// </summary>
            ecmTPF_ENABLE = 0x01,
            ecmTPF_RECOVER_IDX_PTN_EDGE = 0x02,
        }

        /// <summary>Drive operation mode (ecmSxCfg_SetOperMode; ecmSxCfg_GetOperMode returns the same numbers). The axis property is this value minus 8.</summary>
        public enum EEcmOperMode
        {
            /// <summary>
            /// With the minus-8 rule, CSP 8 gives 0, CSV 9 gives 1 and CST 10 gives 2.
            /// </summary>
            ecmOPMODE_CSP = 8,
            ecmOPMODE_CSV = 9,
            ecmOPMODE_CST = 10,
        }

        /// <summary>Motion state from ecmSxSt_GetMotState. 0 is left for the idle state.</summary>
        public enum EEcmMotionState
        {
            /// <summary>
            /// ecmSxSt_GetMotState returns int: 2 casts to ecmMSTS_JOG, while a value with no
            /// member, such as 0, casts without a name.
            /// </summary>
            ecmMSTS_POS_CORR = 1,
            ecmMSTS_JOG = 2,
        }
    }
}
