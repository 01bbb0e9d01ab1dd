/*
 * Declares the P/Invoke entry points of RTEX.dll, grouped by name prefix: firmware, analog and
 * digital I/O, axis configuration, general board control, homing, interpolation, list motion,
 * master/slave, multi-axis and single-axis motion, status, and Pm* functions that reach a pulse
 * module through an extra nodeID. No state is held on the managed side; each call goes straight to
 * the native library, which is loaded by name on the first call, so a missing RTEX.dll shows up as
 * DllNotFoundException at that call and not at startup. The board IDs that GnLoadDevice writes
 * into its vidList buffer are the deviceID values every other board call takes. Scalar ref
 * parameters are passed by address and overwritten in place; arrays go as a pointer to their first
 * element with no length, so the driver learns a count only from another argument. GnGetNodeInfo
 * reuses the SlaveInfo layout declared in NEMO_Def.
 */
using System;
using System.Runtime.InteropServices;

namespace ElvaVia.RTEX
{
    /// <summary>
    /// RTEX API = RTEX.dll
    /// Every function returns an int error code (0 = success). The first argument is the board ID;
    /// outputs come back through ref.
    /// </summary>
    public static class SafeNativeMethods
    {
        // ---- Firmware (AdvFw) ----
        [DllImport("RTEX.dll")]
        public static extern int AdvFwDnFrame(int deviceID, int frameType, uint[] frameData, int frameSize);
        /// <summary>
        /// Takes the same four arguments as AdvFwDnFrame above. The uint[] crosses as a pointer to
        /// element 0 with no length attached, so frameSize is the only size information the driver
        /// receives for frameData.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int AdvFwDnFrameVerify(int deviceID, int frameType, uint[] frameData, int frameSize);
        /// <summary>
        /// Get and Set functions here come in pairs: the getter takes as ref the value parameters
        /// that the setter takes by value. Here bootFlag is an int in both AdvFwGetBootFlag and
        /// AdvFwSetBootFlag, and the getter writes into the caller's variable.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int AdvFwGetBootFlag(int deviceID, ref int bootFlag);
        /// <summary>
        /// isAnswer is an input in both AdvFwGetFwuBit and AdvFwSetFwuBit and selects which bit is
        /// addressed. Only value is an output, and only in the getter.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int AdvFwGetFwuBit(int deviceID, int isAnswer, ref int value);
        [DllImport("RTEX.dll")]
        public static extern int AdvFwGetSystemState(int deviceID, ref int state);
        /// <summary>
        /// The version arrives split across two ints, fwVerMs and fwVerLs, through separate refs. A
        /// caller comparing or showing versions has to read both.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int AdvFwGetVersion(int deviceID, ref int fwVerMs, ref int fwVerLs);
        [DllImport("RTEX.dll")]
        public static extern int AdvFwSetBootFlag(int deviceID, int bootFlag);
        [DllImport("RTEX.dll")]
        public static extern int AdvFwSetFwuBit(int deviceID, int isAnswer, int value);
        /// <summary>
        /// resetType is passed through as a plain int. This class declares no constants for it, so
        /// the caller supplies the value the driver expects.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int AdvFwSystemReset(int deviceID, int resetType);
        /// <summary>
        /// Flags named is... are declared int rather than bool throughout this class, so no bool
        /// marshaling applies. The caller passes the integer that the driver expects.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int AdvFwUpdateMode(int deviceID, int isEnable);

        // ---- Analog input (Ai) ----
        [DllImport("RTEX.dll")]
        public static extern int AiGetCurrent(int deviceID, int nodeID, int channel, ref double current);
        /// <summary>
        /// Analog input is addressed by deviceID, nodeID and channel, not by axis. The three reads
        /// give the same channel as a raw int digit, as a current (double) or as a voltage
        /// (double).
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int AiGetDigit(int deviceID, int nodeID, int channel, ref int digit);
        [DllImport("RTEX.dll")]
        public static extern int AiGetVolt(int deviceID, int nodeID, int channel, ref double volt);
        /// <summary>
        /// The range mode is read and written per channel. AiSetVoltRangeMode below takes the same
        /// int by value.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int AiGetVoltRangeMode(int deviceID, int nodeID, int channel, ref int rangeMode);
        [DllImport("RTEX.dll")]
        public static extern int AiSetVoltRangeMode(int deviceID, int nodeID, int channel, int rangeMode);

        // ---- Analog output (Ao) ----
        [DllImport("RTEX.dll")]
        public static extern int AoOutCurrent(int deviceID, int nodeID, int channel, double current);
        /// <summary>
        /// The output forms mirror the Ai reads: a raw int digit, a current or a voltage, each
        /// passed by value to the same node and channel address.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int AoOutDigit(int deviceID, int nodeID, int channel, int digit);
        [DllImport("RTEX.dll")]
        public static extern int AoOutVolt(int deviceID, int nodeID, int channel, double volt);

        // ---- Axis configuration (Cfg) ----
        [DllImport("RTEX.dll")]
        public static extern int CfgGetMioProperty(int deviceID, int axisID, int propID, ref int propVal);
        /// <summary>
        /// Three outputs come from one call: an int enable flag and the two limits, named N and P,
        /// as doubles. CfgSetSoftLimit takes the same three in the same order.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int CfgGetSoftLimit(int deviceID, int axisID, ref int softLimitEnable, ref double softLimitN, ref double softLimitP);
        [DllImport("RTEX.dll")]
        public static extern int CfgGetSpeedPattern(int deviceID, int axisID, ref int speedMode, ref double workSpeed, ref double accel, ref double decel, ref double initSpeed, ref double endSpeed);
        /// <summary>
        /// Same shape as CfgGetSpeedPattern, with six outputs. Only the fourth and fifth are named
        /// as times, accelTime and decelTime, where the plain form names them accel and decel.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int CfgGetSpeedPattern_T(int deviceID, int axisID, ref int speedMode, ref double workSpeed, ref double accelTime, ref double decelTime, ref double initSpeed, ref double endSpeed);
        [DllImport("RTEX.dll")]
        public static extern int CfgGetUnitDist(int deviceID, int axisID, ref double unitDist);
        /// <summary>
        /// Unit distance and unit speed are separate per-axis doubles, each with its own getter and
        /// setter.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int CfgGetUnitSpeed(int deviceID, int axisID, ref double unitSpeed);
        /// <summary>
        /// propID picks which MIO property is written, and a single int value goes with it per
        /// call. CfgGetMioProperty reads one property back by the same propID.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int CfgSetMioProperty(int deviceID, int axisID, int propID, int propVal);
        [DllImport("RTEX.dll")]
        public static extern int CfgSetSoftLimit(int deviceID, int axisID, int softLimitEnable, double softLimitN, double softLimitP);
        /// <summary>
        /// Takes by value the six settings that CfgGetSpeedPattern returns, in the same order. Only
        /// the return code reports failure.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int CfgSetSpeedPattern(int deviceID, int axisID, int speedMode, double workSpeed, double accel, double decel, double initSpeed, double endSpeed);
        [DllImport("RTEX.dll")]
        public static extern int CfgSetSpeedPattern_T(int deviceID, int axisID, int speedMode, double workSpeed, double accelTime, double decelTime, double initSpeed, double endSpeed);
        [DllImport("RTEX.dll")]
        public static extern int CfgSetUnitDist(int deviceID, int axisID, double unitDist);
        [DllImport("RTEX.dll")]
        public static extern int CfgSetUnitSpeed(int deviceID, int axisID, double unitSpeed);

        // ---- Digital I/O (Dio) ----
        [DllImport("RTEX.dll")]
        public static extern int DioGetIomode(int deviceID, int nodeID, int channel, ref int ioMode);
        /// <summary>
        /// Digital I/O is addressed per node and channel. DioGetIomode, DioGetLogic and DioGetOne
        /// each read one int for one channel.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int DioGetLogic(int deviceID, int nodeID, int channel, ref int logic);
        /// <summary>
        /// Reads chCount channels starting at chOffset. All of their states come back through a
        /// single int rather than through an array.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int DioGetMulti(int deviceID, int nodeID, int chOffset, int chCount, ref int states);
        [DllImport("RTEX.dll")]
        public static extern int DioGetOne(int deviceID, int nodeID, int channel, ref int state);
        /// <summary>
        /// Same offset and count scheme as DioGetMulti: the states for chCount channels from
        /// chOffset are written from a single int.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int DioPutMulti(int deviceID, int nodeID, int chOffset, int chCount, int states);
        [DllImport("RTEX.dll")]
        public static extern int DioPutOne(int deviceID, int nodeID, int channel, int state);
        [DllImport("RTEX.dll")]
        public static extern int DioSetIomode(int deviceID, int nodeID, int channel, int ioMode);
        [DllImport("RTEX.dll")]
        public static extern int DioSetLogic(int deviceID, int nodeID, int channel, int logic);

        // ---- General (Gn) ----
        [DllImport("RTEX.dll")]
        public static extern int GnGetABSMode(int deviceID, int axisID, ref int absMode);
        /// <summary>
        /// The axis map for a whole board comes back as one int, axisMask. No axisID is involved.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int GnGetAxisMap(int deviceID, ref int axisMask);
        [DllImport("RTEX.dll")]
        public static extern int GnGetCommStates(int deviceID, int axisID, int stateID, ref int commState);
        /// <summary>
        /// Control mode is one int per axis. GnSetControlMode writes the same int.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int GnGetControlMode(int deviceID, int axisID, ref int controlMode);
        /// <summary>
        /// Unlike the board functions around it, this call and GnSetEmergencyAll take no deviceID.
        /// Both flags come back through ref in a single call.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int GnGetEmergencyAll(ref int isDecelStop, ref int isEmergency);
        /// <summary>
        /// SlaveInfo contains a ByValArray, so it is not blittable. Through ref, the marshaler
        /// copies its 68 bytes to native memory and back, and on return ModuleType holds 32 ushort
        /// entries, whatever nNumModule says.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int GnGetNodeInfo(int deviceID, int axisID, ref NEMO_Def.SafeNativeMethods.SlaveInfo slaveInfo);
        /// <summary>
        /// Reads two parameters in one call. paramID1 selects the value written to paramData1 and
        /// paramID2 the value written to paramData2. GnSetParam uses the same paired layout by
        /// value.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int GnGetParam(int deviceID, int axisID, int paramID1, ref int paramData1, int paramID2, ref int paramData2);
        [DllImport("RTEX.dll")]
        public static extern int GnGetPositionTorqueMode(int deviceID, int axisID, ref int isEnable);
        /// <summary>
        /// Servo state is an int written through ref. GnSetServoOn takes the same int by value.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int GnGetServoOn(int deviceID, int axisID, ref int isOn);
        /// <summary>
        /// vidList is the first element of an int buffer (callers pass ref vidList[0] of new int[6]);
        /// the driver writes numDevices board IDs there (at most 6).
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int GnLoadDevice(ref int numDevices, ref int vidList, ref int numAxes);
        /// <summary>
        /// Takes only a board ID, so it acts on the whole board and not on a single axis.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int GnResetComm(int deviceID);
        /// <summary>
        /// resetMask is a single int passed by value. Which bits mean what is not defined in this
        /// class.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int GnResetDevice(int deviceID, int resetMask);
        /// <summary>
        /// Passes only the board and axis; no position value goes with it.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int GnSetABSHome(int deviceID, int axisID);
        [DllImport("RTEX.dll")]
        public static extern int GnSetABSMode(int deviceID, int axisID, int absMode);
        /// <summary>
        /// Per-axis alarm reset with no flag argument, unlike PmGnAlarmReset further down, which
        /// adds isReset.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int GnSetAlarmRes(int deviceID, int axisID);
        [DllImport("RTEX.dll")]
        public static extern int GnSetControlMode(int deviceID, int axisID, int controlMode);
        /// <summary>
        /// Counterpart of GnGetEmergencyAll. It sets both flags in one call without a board ID.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int GnSetEmergencyAll(int isDecelStop, int isEmergency);
        /// <summary>
        /// Writes two parameters per call, paramData1 under paramID1 and paramData2 under paramID2,
        /// matching the GnGetParam layout.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int GnSetParam(int deviceID, int axisID, int paramID1, int paramData1, int paramID2, int paramData2);
        [DllImport("RTEX.dll")]
        public static extern int GnSetPositionTorqueMode(int deviceID, int axisID, int isEnable);
        [DllImport("RTEX.dll")]
        public static extern int GnSetServoOn(int deviceID, int axisID, int isOn);
        /// <summary>
        /// Takes no arguments at all. Board IDs from GnLoadDevice are not passed back to it.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int GnUnloadDevice();

        // ---- Homing (Home) ----
        [DllImport("RTEX.dll")]
        public static extern int HomeGetConfig(int deviceID, int axisID, int configID, ref int configVal);
        /// <summary>
        /// The homing offset is a single per-axis double. HomeSetOffset writes it.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int HomeGetOffset(int deviceID, int axisID, ref double offset);
        /// <summary>
        /// phaseID selects which homing phase's pattern is read. Unlike CfgGetSpeedPattern, this
        /// call returns no initSpeed or endSpeed, only four outputs.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int HomeGetSpeedPattern(int deviceID, int axisID, int phaseID, ref int speedMode, ref double workSpeed, ref double accel, ref double decel);
        [DllImport("RTEX.dll")]
        public static extern int HomeGetSuccess(int deviceID, int axisID, ref int isSuccess);
        /// <summary>
        /// HomeIsBusy and HomeGetSuccess each report one int for an axis. HomeSetSuccess below
        /// writes the success flag directly.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int HomeIsBusy(int deviceID, int axisID, ref int isBusy);
        /// <summary>
        /// HomeMove carries an isBlocking flag, while HomeMoveStart below has none. The same
        /// Move/MoveStart split recurs in the Ix, Sx and PmSx groups.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int HomeMove(int deviceID, int axisID, int isBlocking);
        [DllImport("RTEX.dll")]
        public static extern int HomeMoveStart(int deviceID, int axisID);
        /// <summary>
        /// Configuration is one int per configID. HomeGetConfig reads the same configID back.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int HomeSetConfig(int deviceID, int axisID, int configID, int configVal);
        [DllImport("RTEX.dll")]
        public static extern int HomeSetOffset(int deviceID, int axisID, double offset);
        [DllImport("RTEX.dll")]
        public static extern int HomeSetSpeedPattern(int deviceID, int axisID, int phaseID, int speedMode, double workSpeed, double accel, double decel);
        [DllImport("RTEX.dll")]
        public static extern int HomeSetSuccess(int deviceID, int axisID, int isSuccess);

        // ---- Interpolation (Ix) ----
        [DllImport("RTEX.dll")]
        public static extern int IxArc3P(int deviceID, int mapIndex, double[] p2, double[] p3, double endAngle, int isBlocking);
        /// <summary>
        /// p2 and p3 are double[] passed as pointers to element 0 with no length. PmIxArc3PStart
        /// instead takes the same points as four separate doubles.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int IxArc3PStart(int deviceID, int mapIndex, double[] p2, double[] p3, double endAngle);
        [DllImport("RTEX.dll")]
        public static extern int IxArc3PTo(int deviceID, int mapIndex, double[] p2, double[] p3, double endAngle, int isBlocking);
        [DllImport("RTEX.dll")]
        public static extern int IxArc3PToStart(int deviceID, int mapIndex, double[] p2, double[] p3, double endAngle);
        /// <summary>
        /// The non-To arc forms take centre offsets (xCentOffset, yCentOffset), while the To forms
        /// take centre positions (xCentPos, yCentPos). Both end on an endAngle double.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int IxArcA(int deviceID, int mapIndex, double xCentOffset, double yCentOffset, double endAngle, int isBlocking);
        [DllImport("RTEX.dll")]
        public static extern int IxArcAStart(int deviceID, int mapIndex, double xCentOffset, double yCentOffset, double endAngle);
        [DllImport("RTEX.dll")]
        public static extern int IxArcATo(int deviceID, int mapIndex, double xCentPos, double yCentPos, double endAngle, int isBlocking);
        [DllImport("RTEX.dll")]
        public static extern int IxArcAToStart(int deviceID, int mapIndex, double xCentPos, double yCentPos, double endAngle);
        /// <summary>
        /// This arc form is given by centre and end point plus an int direction instead of an end
        /// angle; as before, the To variant names its doubles as positions and this one as offsets
        /// and distances.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int IxArcP(int deviceID, int mapIndex, double xCentOffset, double yCentOffset, double xEndPointDist, double yEndPointDist, int direction, int isBlocking);
        [DllImport("RTEX.dll")]
        public static extern int IxArcPStart(int deviceID, int mapIndex, double xCentOffset, double yCentOffset, double xEndPointDist, double yEndPointDist, int direction);
        [DllImport("RTEX.dll")]
        public static extern int IxArcPTo(int deviceID, int mapIndex, double xCentPos, double yCentPos, double xEndPos, double yEndPos, int direction, int isBlocking);
        [DllImport("RTEX.dll")]
        public static extern int IxArcPToStart(int deviceID, int mapIndex, double xCentPos, double yCentPos, double xEndPos, double yEndPos, int direction);
        /// <summary>
        /// Returns seven values, including isVectorSpeed, initSpeed and endSpeed.
        /// PmIxGetSpeedPattern returns only five, without initSpeed and endSpeed.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int IxGetSpeedPattern(int deviceID, int mapIndex, ref int isVectorSpeed, ref int speedMode, ref double workSpeed, ref double accel, ref double decel, ref double initSpeed, ref double endSpeed);
        /// <summary>
        /// mapIndex, not an axis, identifies the target of every Ix call. This reads one done flag
        /// for that map.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int IxIsDone(int deviceID, int mapIndex, ref int isDone);
        /// <summary>
        /// distList is passed without a length, so the only count the driver sees comes from
        /// elsewhere, not from distList.Length.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int IxLine(int deviceID, int mapIndex, double[] distList, int isBlocking);
        [DllImport("RTEX.dll")]
        public static extern int IxLineStart(int deviceID, int mapIndex, double[] distList);
        /// <summary>
        /// Same as IxLine, except the array is named posList. IxLineToStart is the non-blocking
        /// counterpart without isBlocking.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int IxLineTo(int deviceID, int mapIndex, double[] posList, int isBlocking);
        [DllImport("RTEX.dll")]
        public static extern int IxLineToStart(int deviceID, int mapIndex, double[] posList);
        /// <summary>
        /// Binds a mapIndex to an int axis mask and an ixMode. The other Ix calls name the map only
        /// by mapIndex, and IxUnMapAxes releases it.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int IxMapAxes(int deviceID, int mapIndex, int mapMask, int ixMode);
        [DllImport("RTEX.dll")]
        public static extern int IxSetSpeedPattern(int deviceID, int mapIndex, int isVectorSpeed, int speedMode, double workSpeed, double accel, double decel, double initSpeed, double endSpeed);
        /// <summary>
        /// Takes both isWaitComplete and isBlocking, whereas IxStopEmg below takes neither.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int IxStop(int deviceID, int mapIndex, int isWaitComplete, int isBlocking);
        [DllImport("RTEX.dll")]
        public static extern int IxStopEmg(int deviceID, int mapIndex);
        /// <summary>
        /// Takes only the board and mapIndex, mirroring IxMapAxes without its mask and mode.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int IxUnMapAxes(int deviceID, int mapIndex);

        // ---- List motion (Lmx) ----
        [DllImport("RTEX.dll")]
        public static extern int LmxEnd(int deviceID, int lmIndex);
        /// <summary>
        /// statesID selects which state is read into the single int statesVal.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int LmxGetStates(int deviceID, int lmIndex, int statesID, ref int statesVal);
        [DllImport("RTEX.dll")]
        public static extern int LmxResume(int deviceID, int lmIndex, int mode);
        [DllImport("RTEX.dll")]
        public static extern int LmxSetNextItemId(int deviceID, int lmIndex, int seqID);
        /// <summary>
        /// lmIndex names the list. lmMode and an int axisMask are given only here at start; LmxEnd
        /// takes just the board and lmIndex.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int LmxStart(int deviceID, int lmIndex, int lmMode, int axisMask);
        /// <summary>
        /// Suspend and resume each take a mode int together with the same lmIndex.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int LmxSuspend(int deviceID, int lmIndex, int mode);

        // ---- Master/slave (Ms) ----
        [DllImport("RTEX.dll")]
        public static extern int MsGetMasterAxis(int deviceID, int axisID, ref int masterAxisID);
        /// <summary>
        /// Links axisID to masterAxisID on the same board. MsGetMasterAxis reads the link back, and
        /// MsUnregisterSlave removes it by axisID alone.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int MsRegisterSlave(int deviceID, int axisID, int masterAxisID);
        /// <summary>
        /// Needs no master argument; the slave axis alone identifies the link to remove.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int MsUnregisterSlave(int deviceID, int axisID);

        // ---- Multi-axis motion (Mx) ----
        [DllImport("RTEX.dll")]
        public static extern int MxIsDone(int deviceID, int numAxes, int[] axisList, ref int isDone);
        /// <summary>
        /// numAxes is the only count passed for both arrays, so axisList and distList each need at
        /// least numAxes entries. For example, numAxes 2 with axisList {0, 1} and distList {10.0,
        /// -5.0} pairs axis 0 with 10.0 and axis 1 with -5.0.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int MxMoveStart(int deviceID, int numAxes, int[] axisList, double[] distList);
        /// <summary>
        /// Same pairing as MxMoveStart, with posList in place of distList; entry i of posList goes
        /// with axisList[i].
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int MxMoveToStart(int deviceID, int numAxes, int[] axisList, double[] posList);
        /// <summary>
        /// Stops the axes listed in the first numAxes entries of axisList. MxStopEmg takes the same
        /// arguments.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int MxStop(int deviceID, int numAxes, int[] axisList);
        [DllImport("RTEX.dll")]
        public static extern int MxStopEmg(int deviceID, int numAxes, int[] axisList);
        /// <summary>
        /// dirList is an int[] paired index by index with axisList, again over numAxes entries.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int MxVMoveStart(int deviceID, int numAxes, int[] axisList, int[] dirList);

        // ---- Override ----
        [DllImport("RTEX.dll")]
        public static extern int OverrideSpeedSet(int deviceID, int axisID);

        // ---- Pulse module on a node (Pm*: deviceID, nodeID, axis or map index, ...) ----
        [DllImport("RTEX.dll")]
        public static extern int PmCfgGetCtrlMode(int deviceID, int nodeID, int axisID, ref int ctrlMode);
        /// <summary>
        /// Every Pm function inserts nodeID after deviceID and before the axis or map index. Many
        /// of them have a counterpart without the prefix.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int PmCfgGetFilter(int deviceID, int nodeID, int axisID, ref int isEnable);
        /// <summary>
        /// target selects which filter is read, within the same nodeID and axisID address.
        /// PmCfgSetFilterAB writes it.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int PmCfgGetFilterAB(int deviceID, int nodeID, int axisID, int target, ref int isEnable);
        [DllImport("RTEX.dll")]
        public static extern int PmCfgGetInMode(int deviceID, int nodeID, int axisID, ref int inMode, ref int isReverse);
        [DllImport("RTEX.dll")]
        public static extern int PmCfgGetInOutRatio(int deviceID, int nodeID, int axisID, ref int ratio);
        [DllImport("RTEX.dll")]
        public static extern int PmCfgGetMioProperty(int deviceID, int nodeID, int axisID, int propID, ref int propVal);
        [DllImport("RTEX.dll")]
        public static extern int PmCfgGetOutMode(int deviceID, int nodeID, int axisID, ref int outMode);
        /// <summary>
        /// target selects the counter. One call returns both its enable flag and maxCount, and
        /// PmCfgSetRingCntr takes the same pair.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int PmCfgGetRingCntr(int deviceID, int nodeID, int axisID, int target, ref int isEnable, ref int maxCount);
        [DllImport("RTEX.dll")]
        public static extern int PmCfgGetSoftLimit(int deviceID, int nodeID, int axisID, ref int softLimitEnable, ref double softLimitN, ref double softLimitP);
        /// <summary>
        /// Returns four values, without the initSpeed and endSpeed that CfgGetSpeedPattern_T also
        /// reports. No non-_T pattern form exists under PmCfg.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int PmCfgGetSpeedPattern_T(int deviceID, int nodeID, int axisID, ref int speedMode, ref double workSpeed, ref double accelTime, ref double decelTime);
        /// <summary>
        /// The speed range is a single int, maxPps, unlike the double speeds used elsewhere.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int PmCfgGetSpeedRange(int deviceID, int nodeID, int axisID, ref int maxPps);
        [DllImport("RTEX.dll")]
        public static extern int PmCfgGetUnitDist(int deviceID, int nodeID, int axisID, ref double unitDist);
        [DllImport("RTEX.dll")]
        public static extern int PmCfgGetUnitSpeed(int deviceID, int nodeID, int axisID, ref double unitSpeed);
        [DllImport("RTEX.dll")]
        public static extern int PmCfgSetCtrlMode(int deviceID, int nodeID, int axisID, int ctrlMode);
        [DllImport("RTEX.dll")]
        public static extern int PmCfgSetFilter(int deviceID, int nodeID, int axisID, int isEnable);
        [DllImport("RTEX.dll")]
        public static extern int PmCfgSetFilterAB(int deviceID, int nodeID, int axisID, int target, int isEnable);
        [DllImport("RTEX.dll")]
        public static extern int PmCfgSetInMode(int deviceID, int nodeID, int axisID, int inMode, int isReverse);
        /// <summary>
        /// ratio is a single int per node axis. PmCfgGetInOutRatio reads it back.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int PmCfgSetInOutRatio(int deviceID, int nodeID, int axisID, int ratio);
        [DllImport("RTEX.dll")]
        public static extern int PmCfgSetMioProperty(int deviceID, int nodeID, int axisID, int propID, int propVal);
        [DllImport("RTEX.dll")]
        public static extern int PmCfgSetOutMode(int deviceID, int nodeID, int axisID, int outMode);
        [DllImport("RTEX.dll")]
        public static extern int PmCfgSetRingCntr(int deviceID, int nodeID, int axisID, int target, int isEnable, int maxCount);
        [DllImport("RTEX.dll")]
        public static extern int PmCfgSetSoftLimit(int deviceID, int nodeID, int axisID, int softLimitEnable, double softLimitN, double softLimitP);
        [DllImport("RTEX.dll")]
        public static extern int PmCfgSetSpeedPattern_T(int deviceID, int nodeID, int axisID, int speedMode, double workSpeed, double accelTime, double decelTime);
        [DllImport("RTEX.dll")]
        public static extern int PmCfgSetSpeedRange(int deviceID, int nodeID, int axisID, int maxPps);
        [DllImport("RTEX.dll")]
        public static extern int PmCfgSetUnitDist(int deviceID, int nodeID, int axisID, double unitDist);
        [DllImport("RTEX.dll")]
        public static extern int PmCfgSetUnitSpeed(int deviceID, int nodeID, int axisID, double unitSpeed);
        /// <summary>
        /// Adds an int isReset flag, which GnSetAlarmRes does not have.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int PmGnAlarmReset(int deviceID, int nodeID, int axisID, int isReset);
        [DllImport("RTEX.dll")]
        public static extern int PmGnGetServoOn(int deviceID, int nodeID, int axisID, ref int isOn);
        [DllImport("RTEX.dll")]
        public static extern int PmGnSetServoOn(int deviceID, int nodeID, int axisID, int isOn);
        /// <summary>
        /// Returns the whole homing setup in one call: homeMode, direction, ezCount, escapeDist and
        /// offset. HomeGetConfig instead reads one value per configID.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int PmHomeGetConfig(int deviceID, int nodeID, int axisID, ref int homeMode, ref int direction, ref int ezCount, ref int escapeDist, ref double offset);
        [DllImport("RTEX.dll")]
        public static extern int PmHomeGetPosClrMode(int deviceID, int nodeID, int axisID, ref int posClrMode);
        /// <summary>
        /// Has no phaseID and adds revSpeed, unlike HomeGetSpeedPattern.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int PmHomeGetSpeedPattern(int deviceID, int nodeID, int axisID, ref int speedMode, ref double workSpeed, ref double accel, ref double decel, ref double revSpeed);
        [DllImport("RTEX.dll")]
        public static extern int PmHomeGetSuccess(int deviceID, int nodeID, int axisID, ref int isSuccess);
        [DllImport("RTEX.dll")]
        public static extern int PmHomeMoveStart(int deviceID, int nodeID, int axisID);
        [DllImport("RTEX.dll")]
        public static extern int PmHomeSetConfig(int deviceID, int nodeID, int axisID, int homeMode, int direction, int ezCount, int escapeDist, double offset);
        [DllImport("RTEX.dll")]
        public static extern int PmHomeSetPosClrMode(int deviceID, int nodeID, int axisID, int posClrMode);
        [DllImport("RTEX.dll")]
        public static extern int PmHomeSetSpeedPattern(int deviceID, int nodeID, int axisID, int speedMode, double workSpeed, double accel, double decel, double revSpeed);
        [DllImport("RTEX.dll")]
        public static extern int PmHomeSetSuccess(int deviceID, int nodeID, int axisID, int isSuccess);
        /// <summary>
        /// The points travel as four scalar doubles (p2x, p2y, p3x, p3y), so no array pointer is
        /// involved, unlike IxArc3PStart.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int PmIxArc3PStart(int deviceID, int nodeID, int mapIndex, double p2x, double p2y, double p3x, double p3y, double endAngle);
        [DllImport("RTEX.dll")]
        public static extern int PmIxArc3PToStart(int deviceID, int nodeID, int mapIndex, double p2x, double p2y, double p3x, double p3y, double endAngle);
        [DllImport("RTEX.dll")]
        public static extern int PmIxArcAStart(int deviceID, int nodeID, int mapIndex, double xCentOffset, double yCentOffset, double endAngle);
        [DllImport("RTEX.dll")]
        public static extern int PmIxArcAToStart(int deviceID, int nodeID, int mapIndex, double xCentPos, double yCentPos, double endAngle);
        [DllImport("RTEX.dll")]
        public static extern int PmIxArcPStart(int deviceID, int nodeID, int mapIndex, double xCentOffset, double yCentOffset, double xEndPointDist, double yEndPointDist, int direction);
        [DllImport("RTEX.dll")]
        public static extern int PmIxArcPToStart(int deviceID, int nodeID, int mapIndex, double xCentPos, double yCentPos, double xEndPos, double yEndPos, int direction);
        [DllImport("RTEX.dll")]
        public static extern int PmIxGetSpeedPattern(int deviceID, int nodeID, int mapIndex, ref int isVectorSpeed, ref int speedMode, ref double workSpeed, ref double accel, ref double decel);
        [DllImport("RTEX.dll")]
        public static extern int PmIxIsDone(int deviceID, int nodeID, int mapIndex, ref int isDone);
        /// <summary>
        /// As with IxLineStart, distList carries no length across the call.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int PmIxLineStart(int deviceID, int nodeID, int mapIndex, double[] distList);
        [DllImport("RTEX.dll")]
        public static extern int PmIxLineToStart(int deviceID, int nodeID, int mapIndex, double[] posList);
        /// <summary>
        /// Takes only mapMask, without the ixMode that IxMapAxes requires.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int PmIxMapAxes(int deviceID, int nodeID, int mapIndex, int mapMask);
        [DllImport("RTEX.dll")]
        public static extern int PmIxSetSpeedPattern(int deviceID, int nodeID, int mapIndex, int isVectorSpeed, int speedMode, double workSpeed, double accel, double decel);
        [DllImport("RTEX.dll")]
        public static extern int PmIxStop(int deviceID, int nodeID, int mapIndex);
        [DllImport("RTEX.dll")]
        public static extern int PmIxStopEmg(int deviceID, int nodeID, int mapIndex);
        [DllImport("RTEX.dll")]
        public static extern int PmIxUnMapAxes(int deviceID, int nodeID, int mapIndex);
        /// <summary>
        /// Axes are chosen by an int axisMask together with numAxes, instead of the int[] axisList
        /// used by MxIsDone.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int PmMxIsDone(int deviceID, int nodeID, int numAxes, int axisMask, ref int isDone);
        /// <summary>
        /// Axes are a mask but the distances are still a double[]. numAxes is the only count the
        /// driver receives.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int PmMxMoveStart(int deviceID, int nodeID, int numAxes, int axisMask, double[] distList);
        [DllImport("RTEX.dll")]
        public static extern int PmMxMoveToStart(int deviceID, int nodeID, int numAxes, int axisMask, double[] posList);
        [DllImport("RTEX.dll")]
        public static extern int PmMxStop(int deviceID, int nodeID, int numAxes, int axisMask, int isWaitComplete);
        [DllImport("RTEX.dll")]
        public static extern int PmMxStopEmg(int deviceID, int nodeID, int numAxes, int axisMask);
        /// <summary>
        /// Directions are an int dirMask rather than the int[] dirList of MxVMoveStart.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int PmMxVMoveStart(int deviceID, int nodeID, int numAxes, int axisMask, int dirMask);
        [DllImport("RTEX.dll")]
        public static extern int PmOverrideSpeedSet(int deviceID, int nodeID, int axisID);
        /// <summary>
        /// source selects which counter is read. The count is an int, while PmStGetPosition returns
        /// a double for the same source.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int PmStGetCount(int deviceID, int nodeID, int axisID, int source, ref int count);
        [DllImport("RTEX.dll")]
        public static extern int PmStGetPosition(int deviceID, int nodeID, int axisID, int source, ref double position);
        [DllImport("RTEX.dll")]
        public static extern int PmStGetSpeed(int deviceID, int nodeID, int axisID, int source, ref double speed);
        /// <summary>
        /// The MIO status comes back as one int. The IoST_S enum in NEMO_Def has 11 members, bits 0
        /// to 10.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int PmStReadMIOStatus(int deviceID, int nodeID, int axisID, ref int status);
        [DllImport("RTEX.dll")]
        public static extern int PmStReadMotionState(int deviceID, int nodeID, int axisID, ref int state);
        [DllImport("RTEX.dll")]
        public static extern int PmStSetCount(int deviceID, int nodeID, int axisID, int source, int count);
        [DllImport("RTEX.dll")]
        public static extern int PmStSetPosition(int deviceID, int nodeID, int axisID, int source, double position);
        /// <summary>
        /// The optional initial speed is a per-axis double. PmSxSetOptIniSpeed writes it.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int PmSxGetOptIniSpeed(int deviceID, int nodeID, int axisID, ref double initSpeed);
        [DllImport("RTEX.dll")]
        public static extern int PmSxIsDone(int deviceID, int nodeID, int axisID, ref int isDone);
        [DllImport("RTEX.dll")]
        public static extern int PmSxMove(int deviceID, int nodeID, int axisID, double distance, int isBlocking);
        [DllImport("RTEX.dll")]
        public static extern int PmSxMoveStart(int deviceID, int nodeID, int axisID, double distance);
        [DllImport("RTEX.dll")]
        public static extern int PmSxMoveTo(int deviceID, int nodeID, int axisID, double position, int isBlocking);
        [DllImport("RTEX.dll")]
        public static extern int PmSxMoveToStart(int deviceID, int nodeID, int axisID, double position);
        [DllImport("RTEX.dll")]
        public static extern int PmSxSetOptIniSpeed(int deviceID, int nodeID, int axisID, double initSpeed);
        /// <summary>
        /// velRatio is a double, while accRatio and decRatio are ints.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int PmSxSetSpeedRatio(int deviceID, int nodeID, int axisID, int speedMode, double velRatio, int accRatio, int decRatio);
        /// <summary>
        /// Takes isWaitComplete, which SxStop does not.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int PmSxStop(int deviceID, int nodeID, int axisID, int isWaitComplete);
        [DllImport("RTEX.dll")]
        public static extern int PmSxStopEmg(int deviceID, int nodeID, int axisID);
        [DllImport("RTEX.dll")]
        public static extern int PmSxVMoveStart(int deviceID, int nodeID, int axisID, int direction);

        // ---- Status (St) ----
        [DllImport("RTEX.dll")]
        public static extern int StGetCount(int deviceID, int axisID, int source, ref int position);
        /// <summary>
        /// The count form returns an int, while this position form returns a double. Both take the
        /// same source selector.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int StGetPosition(int deviceID, int axisID, int source, ref double position);
        [DllImport("RTEX.dll")]
        public static extern int StGetSpeed(int deviceID, int axisID, int source, ref double speed);
        /// <summary>RTEX reads the torque as double; MLink2/MLink3/SSCNET3 use ref int.</summary>
        [DllImport("RTEX.dll")]
        public static extern int StGetTorque(int deviceID, int axisID, ref double torque);
        /// <summary>
        /// direction selects which torque limit is read. StSetTorqueLimit takes the same direction.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int StGetTorqueLimit(int deviceID, int axisID, int direction, ref int torqueLimit);
        [DllImport("RTEX.dll")]
        public static extern int StGetTorqueVelLimit(int deviceID, int axisID, ref int velLimit);
        /// <summary>
        /// Velocity is read and written as an int. Speed from StGetSpeed is a double.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int StGetVelocity(int deviceID, int axisID, ref int velocity);
        /// <summary>
        /// The MIO statuses come back packed in one int through ref, like PmStReadMIOStatus.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int StReadMioStatuses(int deviceID, int axisID, ref int status);
        /// <summary>
        /// The value parameter is named position but is an int. StSetPosition takes a double
        /// instead.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int StSetCount(int deviceID, int axisID, int source, int position);
        [DllImport("RTEX.dll")]
        public static extern int StSetPosition(int deviceID, int axisID, int source, double position);
        /// <summary>
        /// Writes torque as an int, while StGetTorque reads it as a double.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int StSetTorque(int deviceID, int axisID, int torque);
        [DllImport("RTEX.dll")]
        public static extern int StSetTorqueLimit(int deviceID, int axisID, int direction, int torqueLimit);
        [DllImport("RTEX.dll")]
        public static extern int StSetTorqueVelLimit(int deviceID, int axisID, int velLimit);
        [DllImport("RTEX.dll")]
        public static extern int StSetVelocity(int deviceID, int axisID, int velocity);
        /// <summary>
        /// Reads one motion-state int per axis, like PmStReadMotionState without a nodeID.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int StSxReadMotionState(int deviceID, int axisID, ref int state);

        // ---- Single-axis motion (Sx) ----
        [DllImport("RTEX.dll")]
        public static extern int SxIsDone(int deviceID, int axisID, ref int isDone);
        /// <summary>
        /// Relative move with isBlocking. SxMoveStart takes the same distance without the flag.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int SxMove(int deviceID, int axisID, double distance, int isBlocking);
        [DllImport("RTEX.dll")]
        public static extern int SxMoveStart(int deviceID, int axisID, double distance);
        /// <summary>
        /// Absolute form named by position. SxMoveToStart is the variant without isBlocking.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int SxMoveTo(int deviceID, int axisID, double position, int isBlocking);
        [DllImport("RTEX.dll")]
        public static extern int SxMoveToStart(int deviceID, int axisID, double position);
        /// <summary>
        /// Takes only the board and axis, with no wait or blocking flag.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int SxStop(int deviceID, int axisID);
        /// <summary>
        /// Same arguments as SxStop. The two are separate native entry points.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int SxStopEmg(int deviceID, int axisID);
        /// <summary>
        /// Takes a direction and no distance or position. Speed comes from the axis settings, not
        /// from this call.
        /// </summary>
        [DllImport("RTEX.dll")]
        public static extern int SxVMoveStart(int deviceID, int axisID, int direction);
    }
}
