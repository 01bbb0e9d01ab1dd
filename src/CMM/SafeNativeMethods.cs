/*
 * Declares the Cmmsdk.dll entry points as static P/Invoke methods grouped by region: device load,
 * servo and emergency; per-axis configuration; homing; single-axis moves; multi-axis moves;
 * interpolation through a map index; list motion; master/slave; status; and digital I/O.
 * Single-axis calls name the axis by an int index, multi-axis calls take a count with parallel
 * arrays, and interpolation and list motion take an index set up by cmmIxMapAxes or cmmLmMapAxes
 * with a mask. Values come back through ref parameters while the int return carries the error
 * code. The nested structs and the enums describe the enumeration buffers, status bits and
 * property IDs these calls exchange.
 */
using System;
using System.Runtime.InteropServices;

namespace ElvaVia.CMM
{
    /// <summary>
    /// CMM (PCI pulse motion) API = Cmmsdk.dll
    /// Every function returns an int error code (0 = success).
    /// </summary>
    public static class SafeNativeMethods
    {
        #region General

        /// <summary>
        /// Flags named is... are plain int parameters, not bool, so no bool marshalling applies;
        /// numAxes is written back through the reference.
        /// </summary>
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmGnDeviceLoad(int isReset, ref int numAxes);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmGnDeviceReset();
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmGnDeviceUnload();
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmGnGetEmergency(ref int isEmergency);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmGnSetEmergency(int isEnable, int isDecStop);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmGnGetServoOn(int axis, ref int isOn);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmGnSetServoOn(int axis, int isOn);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmGnSetAlarmRes(int axis, int isOn);
        /// <summary>
        /// The argument is an error code returned by the other calls; the reason also comes back as
        /// an int, not as text.
        /// </summary>
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmErrParseReason(int errorCode);

        /// <summary>
        /// The struct is passed by reference, so the marshaller copies the native buffer back into
        /// its 16-entry inline array after the call.
        /// </summary>
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmAdvEnumMotDevices(ref TMotDevEnum devList);
        /// <summary>
        /// The DIO list uses a larger buffer than the motion list; see the entry sizes on
        /// TDioDevInfo.
        /// </summary>
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmAdvEnumDioDevices(ref TDioDevEnum devList);

        #endregion
        #region Configuration

        [DllImport("Cmmsdk.dll")]
        public static extern int cmmCfgGetActSpdCheck(ref int isEnable, ref int interval);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmCfgSetActSpdCheck(int isEnable, int interval);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmCfgGetCtrlMode(int axis, ref int ctrlMode);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmCfgSetCtrlMode(int axis, int ctrlMode);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmCfgGetFilter(int axis, ref int isEnable);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmCfgSetFilter(int axis, int isEnable);
        /// <summary>
        /// Unlike cmmCfgGetFilter, the AB variant takes an extra target selector, so one axis can
        /// hold more than one filter setting.
        /// </summary>
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmCfgGetFilterAB(int axis, int target, ref int isEnable);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmCfgSetFilterAB(int axis, int target, int isEnable);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmCfgGetInMode(int axis, ref int inputMode, ref int isReverse);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmCfgSetInMode(int axis, int inputMode, int isReverse);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmCfgGetOutMode(int axis, ref int outputMode);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmCfgSetOutMode(int axis, int outputMode);
        /// <summary>
        /// The ratio is a double, so fractional values pass unchanged in both directions.
        /// </summary>
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmCfgGetInOutRatio(int axis, ref double ratio);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmCfgSetInOutRatio(int axis, double ratio);
        /// <summary>propId: a cmMioProp value cast to int.</summary>
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmCfgGetMioProperty(int axis, int propId, ref int propVal);
        /// <summary>propId: a cmMioProp value cast to int.</summary>
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmCfgSetMioProperty(int axis, int propId, int propVal);
        /// <summary>
        /// The target selector picks which counter the ring setting applies to; maxCount is a
        /// double, not an int.
        /// </summary>
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmCfgGetRingCntr(int axis, int target, ref int isEnable, ref double maxCount);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmCfgSetRingCntr(int axis, int target, int isEnable, double maxCount);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmCfgGetSoftLimit(int axis, ref int isEnable, ref double limitN, ref double limitP);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmCfgSetSoftLimit(int axis, int isEnable, double limitN, double limitP);
        /// <summary>
        /// The plain pair takes accel and decel, while the _T pair below takes accelTime and
        /// decelTime in the same positions, so mixing the two pairs swaps rates for times.
        /// </summary>
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmCfgGetSpeedPattern(int axis, ref int speedMode, ref double workSpeed, ref double accel, ref double decel);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmCfgSetSpeedPattern(int axis, int speedMode, double workSpeed, double accel, double decel);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmCfgGetSpeedPattern_T(int axis, ref int speedMode, ref double workSpeed, ref double accelTime, ref double decelTime);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmCfgSetSpeedPattern_T(int axis, int speedMode, double workSpeed, double accelTime, double decelTime);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmCfgGetSpeedRange(int axis, ref double minSpeed, ref double maxSpeed);
        /// <summary>
        /// The setter takes only maxSpeed; the minSpeed that the getter returns cannot be set here.
        /// </summary>
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmCfgSetSpeedRange(int axis, double maxSpeed);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmCfgGetUnitDist(int axis, ref double unitDist);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmCfgSetUnitDist(int axis, double unitDist);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmCfgGetUnitSpeed(int axis, ref double unitSpeed);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmCfgSetUnitSpeed(int axis, double unitSpeed);

        #endregion
        #region Home

        /// <summary>
        /// escDist and offset are doubles, while homeMode and ezCount are ints.
        /// </summary>
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmHomeGetConfig(int axis, ref int homeMode, ref int ezCount, ref double escDist, ref double offset);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmHomeSetConfig(int axis, int homeMode, int ezCount, double escDist, double offset);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmHomeGetPosClrMode(int axis, ref int posClrMode);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmHomeSetPosClrMode(int axis, int posClrMode);
        /// <summary>
        /// The homing speed pattern has one more value than the axis pattern, revSpeed, which comes
        /// last in both the getter and the setter.
        /// </summary>
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmHomeGetSpeedPattern(int axis, ref int speedMode, ref double workSpeed, ref double accel, ref double decel, ref double revSpeed);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmHomeSetSpeedPattern(int axis, int speedMode, double workSpeed, double accel, double decel, double revSpeed);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmHomeGetSuccess(int axis, ref int isSuccess);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmHomeSetSuccess(int axis, int isSuccess);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmHomeIsBusy(int axis, ref int isBusy);
        /// <summary>
        /// Each function named ...Start takes no isBlocking argument, while its counterpart without
        /// the suffix (HomeMove, SxMove, SxMoveTo, the cmmIx line and arc calls) takes one as its
        /// last parameter.
        /// </summary>
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmHomeMove(int axis, int direction, int isBlocking);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmHomeMoveStart(int axis, int direction);

        #endregion
        #region Single axis

        [DllImport("Cmmsdk.dll")]
        public static extern int cmmSxIsDone(int axis, ref int isDone);
        /// <summary>
        /// cmmSxMove takes a distance and cmmSxMoveTo a position; both are doubles in the axis's
        /// configured units.
        /// </summary>
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmSxMove(int axis, double distance, int isBlocking);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmSxMoveStart(int axis, double distance);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmSxMoveTo(int axis, double position, int isBlocking);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmSxMoveToStart(int axis, double position);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmSxVMoveStart(int axis, int direction);
        /// <summary>
        /// cmmSxStop takes two flags, while cmmSxStopEmg takes only the axis.
        /// </summary>
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmSxStop(int axis, int isWaitComplete, int isBlocking);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmSxStopEmg(int axis);
        /// <summary>
        /// Only velRatio is a double; accRatio and decRatio are ints, so fractional acceleration
        /// ratios cannot be passed.
        /// </summary>
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmSxSetSpeedRatio(int axis, int speedMode, double velRatio, int accRatio, int decRatio);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmSxOptGetIniSpeed(int axis, ref double iniSpeed);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmSxOptSetIniSpeed(int axis, double iniSpeed);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmSxOptGetRdpOffset(int axis, ref double offset);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmSxOptSetRdpOffset(int axis, double offset);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmSxOptGetSyncMode(int axis, ref int mode, ref int refAxis, ref int condition);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmSxOptSetSyncMode(int axis, int mode, int refAxis, int condition);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmOverrideSpeedSet(int axis);

        #endregion
        #region Multi axis

        /// <summary>
        /// Default array marshalling passes only a pointer to the first element, so numAxes is the
        /// only length the native side gets; keep it no larger than axisList and the matching
        /// distList, posList or dirList.
        /// </summary>
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmMxIsDone(int numAxes, int[] axisList, ref int isDone);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmMxMoveStart(int numAxes, int[] axisList, double[] distList);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmMxMoveToStart(int numAxes, int[] axisList, double[] posList);
        /// <summary>
        /// dirList is an int array with one entry per axis in axisList, at the same position.
        /// </summary>
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmMxVMoveStart(int numAxes, int[] axisList, int[] dirList);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmMxStop(int numAxes, int[] axisList, int isWaitComplete, int isBlocking);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmMxStopEmg(int numAxes, int[] axisList);

        #endregion
        #region Interpolation

        /// <summary>
        /// Every later cmmIx function takes the same mapIndex; reserved is passed through
        /// unchanged.
        /// </summary>
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmIxMapAxes(int mapIndex, int mapMask, int reserved);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmIxGetSpeedPattern(int mapIndex, ref int isVectorSpeed, ref int speedMode, ref double workSpeed, ref double accel, ref double decel);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmIxSetSpeedPattern(int mapIndex, int isVectorSpeed, int speedMode, double workSpeed, double accel, double decel);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmIxIsDone(int mapIndex, ref int isDone);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmIxStop(int mapIndex, int isWaitComplete, int isBlocking);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmIxStopEmg(int mapIndex);
        /// <summary>
        /// distList and posList carry no count at all, only a pointer, so their length must match
        /// the axes held by the map.
        /// </summary>
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmIxLine(int mapIndex, double[] distList, int isBlocking);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmIxLineStart(int mapIndex, double[] distList);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmIxLineTo(int mapIndex, double[] posList, int isBlocking);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmIxLineToStart(int mapIndex, double[] posList);
        /// <summary>
        /// ArcA takes centre offsets while ArcATo takes centre coordinates; both take endAngle
        /// instead of an end point.
        /// </summary>
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmIxArcA(int mapIndex, double xCentOffset, double yCentOffset, double endAngle, int isBlocking);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmIxArcAStart(int mapIndex, double xCentOffset, double yCentOffset, double endAngle);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmIxArcATo(int mapIndex, double xCent, double yCent, double endAngle, int isBlocking);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmIxArcAToStart(int mapIndex, double xCent, double yCent, double endAngle);
        /// <summary>
        /// The ArcP forms give the end as a point and add an int direction, since a centre and end
        /// point alone fit two arcs.
        /// </summary>
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmIxArcP(int mapIndex, double xCentOffset, double yCentOffset, double xEndPointDist, double yEndPointDist, int direction, int isBlocking);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmIxArcPStart(int mapIndex, double xCentOffset, double yCentOffset, double xEndPointDist, double yEndPointDist, int direction);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmIxArcPTo(int mapIndex, double xCent, double yCent, double xEnd, double yEnd, int direction, int isBlocking);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmIxArcPToStart(int mapIndex, double xCent, double yCent, double xEnd, double yEnd, int direction);
        /// <summary>
        /// The Arc3P forms take two further points, p2 and p3, plus endAngle, with identical
        /// parameter lists for the relative and To variants.
        /// </summary>
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmIxArc3P(int mapIndex, double p2x, double p2y, double p3x, double p3y, double endAngle, int isBlocking);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmIxArc3PStart(int mapIndex, double p2x, double p2y, double p3x, double p3y, double endAngle);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmIxArc3PTo(int mapIndex, double p2x, double p2y, double p3x, double p3y, double endAngle, int isBlocking);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmIxArc3PToStart(int mapIndex, double p2x, double p2y, double p3x, double p3y, double endAngle);

        #endregion
        #region List motion

        /// <summary>
        /// List motion has its own lmIndex and mask, separate from the interpolation mapIndex.
        /// </summary>
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmLmMapAxes(int lmIndex, int mapMask, int reserved);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmLmBeginList(int lmIndex);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmLmEndList(int lmIndex);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmLmStartMotion(int lmIndex);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmLmAbortMotion(int lmIndex);
        /// <summary>
        /// cmmLmxStart takes the mask and reserved values in the same order as cmmLmMapAxes.
        /// </summary>
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmLmxStart(int lmIndex, int mapMask, int reserved);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmLmxEnd(int lmIndex);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmLmxSetNextItemId(int lmIndex, int itemId);
        /// <summary>
        /// stsId selects which status value is read into stsVal.
        /// </summary>
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmLmxGetSts(int lmIndex, int stsId, ref int stsVal);

        #endregion
        #region Master/slave

        /// <summary>
        /// Registration takes a slave axis with maxSpeed and an int isInverse flag; unregistering
        /// needs only the axis.
        /// </summary>
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmMsRegisterSlave(int axis, double maxSpeed, int isInverse);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmMsUnregisterSlave(int axis);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmMsCheckSlaveState(int axis, ref int slaveState);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmMsGetMasterAxis(int axis, ref int masterAxis);

        #endregion
        #region Status

        /// <summary>
        /// The source selector picks which counter is read; counts are ints while positions and
        /// speeds are doubles.
        /// </summary>
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmStGetCount(int axis, int source, ref int count);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmStSetCount(int axis, int target, int count);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmStGetPosition(int axis, int source, ref double position);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmStSetPosition(int axis, int target, double position);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmStGetSpeed(int axis, int source, ref double speed);
        /// <summary>
        /// The word holds one flag per TCmMioState member: for example, mioStates = 5 has bits 0
        /// and 2 set, matching cmIOST_BIT00 and cmIOST_BIT02, and with 14 members the bits in use
        /// fit mask 0x3FFF.
        /// </summary>
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmStReadMioStatuses(int axis, ref int mioStates);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmStReadMotionState(int axis, ref int motionState);

        #endregion
        #region Digital I/O

        [DllImport("Cmmsdk.dll")]
        public static extern int cmmDiGetOne(int channel, ref int state);
        /// <summary>
        /// The multi-channel read returns states as a uint, not an int.
        /// </summary>
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmDiGetMulti(int iniChan, int numChan, ref uint states);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmDiGetInputLogic(int channel, ref int logic);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmDiSetInputLogic(int channel, int logic);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmDoGetOne(int channel, ref int state);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmDoPutOne(int channel, int state);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmDoGetMulti(int iniChan, int numChan, ref uint states);
        /// <summary>
        /// cmmDoPutMulti takes states as int while cmmDoGetMulti returns uint, so a value with bit
        /// 31 set needs an unchecked cast: 0x80000000 becomes int.MinValue.
        /// </summary>
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmDoPutMulti(int iniChan, int numChan, int states);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmDoGetOutputLogic(int channel, ref int logic);
        [DllImport("Cmmsdk.dll")]
        public static extern int cmmDoSetOutputLogic(int channel, int logic);

        #endregion
        #region Types

        /// <summary>One motion board as reported by cmmAdvEnumMotDevices.</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TMotDevInfo
        {
            /// <summary>
            /// The three 4-byte fields make each entry 12 bytes, so TMotDevEnum is 4 + 16 * 12 =
            /// 196 bytes.
            /// </summary>
            public uint deviceID;
            public int numAxes;
            public int iniAxis;
        }

        /// <summary>Motion board list; Dev holds 16 entries (SizeConst = 16), numDevs of them valid.</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TMotDevEnum
        {
            public int numDevs;
            /// <summary>
            /// ByValArray embeds all 16 entries inline; the managed array must hold exactly 16
            /// elements when the struct is marshalled in.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public TMotDevInfo[] Dev;
        }

        /// <summary>One DIO entry as reported by cmmAdvEnumDioDevices; bMotionDevice is a 4-byte BOOL.</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TDioDevInfo
        {
            public uint deviceID;
            /// <summary>
            /// With bool marshalled as a 4-byte BOOL, each entry is 24 bytes, so TDioDevEnum is 4 +
            /// 16 * 24 = 388 bytes.
            /// </summary>
            public bool bMotionDevice;
            public int diNum;
            public int diIniChan;
            public int doNum;
            public int doIniChan;
        }

        /// <summary>DIO board list; Dev holds 16 entries (SizeConst = 16), numDevs of them valid.</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TDioDevEnum
        {
            public int numDevs;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public TDioDevInfo[] Dev;
        }

        /// <summary>
        /// Bits of the cmmStReadMioStatuses word, in bit order (member n = bit n). Only the member
        /// count (14) is used by the callers; the names are placeholders.
        /// </summary>
        public enum TCmMioState
        {
            /// <summary>
            /// Declaration order fixes the value: each member's value equals its bit number, from 0
            /// to 13.
            /// </summary>
            cmIOST_BIT00, cmIOST_BIT01, cmIOST_BIT02, cmIOST_BIT03, cmIOST_BIT04,
            cmIOST_BIT05, cmIOST_BIT06, cmIOST_BIT07, cmIOST_BIT08, cmIOST_BIT09,
            cmIOST_BIT10, cmIOST_BIT11, cmIOST_BIT12, cmIOST_BIT13
        }

        #endregion
    }

    /// <summary>
    /// MIO property IDs for cmmCfgGetMioProperty / cmmCfgSetMioProperty (passed as (int)).
    /// Numbering 0..25 as documented at the cEIP callers (Info_Axis_cEIP.cs, Alarm_Logic), which pass
    /// the same properties as literal IDs.
    /// </summary>
    public enum cmMioProp
    {
        /// <summary>
        /// Each ID is given explicitly, so reordering members does not change the values sent to
        /// the native side.
        /// </summary>
        ALM_LOGIC = 0,
        ALM_MODE = 1,
        CMP_LOGIC = 2,
        DR_LOGIC = 3,
        EL_LOGIC = 4,
        EL_MODE = 5,
        ERC_LOGIC = 6,
        ERC_OUT = 7,
        EZ_LOGIC = 8,
        INP_EN = 9,
        INP_LOGIC = 10,
        LTC_LOGIC = 11,
        LTC2SRC = 12,
        ORG_LOGIC = 13,
        SD_EN = 14,
        SD_LOGIC = 15,
        SD_LATCH = 16,
        SD_MODE = 17,
        STA_MODE = 18,
        STA_TRG = 19,
        STP_MODE = 20,
        CLR_CNTR = 21,
        CLR_SIGTYPE = 22,
        CMP_PWIDTH = 23,
        ERC_ONTIME = 24,
        SVON_LOGIC = 25
    }
}
