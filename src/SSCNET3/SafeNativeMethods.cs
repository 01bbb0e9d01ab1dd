/*
 * Declares the native entry points of SSCNET3.dll as static extern methods, grouped by name prefix
 * into firmware, axis configuration, general, homing, interpolation, list motion, master/slave,
 * multi-axis, override, status and single-axis calls, plus two ID enums used with the config
 * calls. Each declaration uses default DllImport settings, so the entry point is looked up by the
 * method's own name and the library is loaded on the first call. Ints and doubles pass by value,
 * ref parameters pass as pointers to the caller's variable, and int or double arrays are pinned
 * and passed as a pointer to their first element. Flags such as isBlocking and isEnable are plain
 * ints, not bools.
 */
using System;
using System.Runtime.InteropServices;

namespace ElvaVia.SSCNET3
{
    /// <summary>
    /// SSCNET3 API = SSCNET3.dll
    /// Every function returns an int error code (0 = success). The first argument is the board ID;
    /// outputs come back through ref.
    /// </summary>
    public static class SafeNativeMethods
    {
        // ---- Firmware (AdvFw) ----
        [DllImport("SSCNET3.dll")]
        public static extern int AdvFwDnFrame(int deviceID, int frameType, uint[] frameData, int frameSize);
        /// <summary>
        /// Takes the same arguments as AdvFwDnFrame above. The marshaller passes frameData only as
        /// a pointer, so frameSize is the only length the driver sees, and nothing on the managed
        /// side checks it against frameData.Length.
        /// </summary>
        [DllImport("SSCNET3.dll")]
        public static extern int AdvFwDnFrameVerify(int deviceID, int frameType, uint[] frameData, int frameSize);
        /// <summary>
        /// bootFlag is passed as a pointer to the caller's int and filled by the driver;
        /// AdvFwSetBootFlag below takes the same value by value.
        /// </summary>
        [DllImport("SSCNET3.dll")]
        public static extern int AdvFwGetBootFlag(int deviceID, ref int bootFlag);
        /// <summary>
        /// isAnswer is an int selector shared with AdvFwSetFwuBit, so a getter and setter with the
        /// same isAnswer address the same bit.
        /// </summary>
        [DllImport("SSCNET3.dll")]
        public static extern int AdvFwGetFwuBit(int deviceID, int isAnswer, ref int value);
        [DllImport("SSCNET3.dll")]
        public static extern int AdvFwGetSystemState(int deviceID, ref int state);
        /// <summary>
        /// The version comes back split across two ints, fwVerMs and fwVerLs; joining or formatting
        /// them is left to the caller.
        /// </summary>
        [DllImport("SSCNET3.dll")]
        public static extern int AdvFwGetVersion(int deviceID, ref int fwVerMs, ref int fwVerLs);
        [DllImport("SSCNET3.dll")]
        public static extern int AdvFwSetBootFlag(int deviceID, int bootFlag);
        [DllImport("SSCNET3.dll")]
        public static extern int AdvFwSetFwuBit(int deviceID, int isAnswer, int value);
        /// <summary>
        /// resetType is passed through unchanged as an int.
        /// </summary>
        [DllImport("SSCNET3.dll")]
        public static extern int AdvFwSystemReset(int deviceID, int resetType);
        [DllImport("SSCNET3.dll")]
        public static extern int AdvFwUpdateMode(int deviceID, int isEnable);

        // ---- Axis configuration (Cfg) ----
        [DllImport("SSCNET3.dll")]
        public static extern int CfgGetMioProperty(int deviceID, int axisID, int propID, ref int propVal);
        /// <summary>
        /// One call returns three outputs, each through its own pointer: the enable flag as int and
        /// the negative and positive limits as doubles. CfgSetSoftLimit takes the same three by
        /// value in the same order.
        /// </summary>
        [DllImport("SSCNET3.dll")]
        public static extern int CfgGetSoftLimit(int deviceID, int axisID, ref int softLimitEnable, ref double softLimitN, ref double softLimitP);
        /// <summary>
        /// CfgGetSpeedPattern_T below has the identical layout but names two slots accelTime and
        /// decelTime. Native arguments bind by position, not by name, so the two getters differ
        /// only in the entry point they call.
        /// </summary>
        [DllImport("SSCNET3.dll")]
        public static extern int CfgGetSpeedPattern(int deviceID, int axisID, ref int speedMode, ref double workSpeed, ref double accel, ref double decel, ref double initSpeed, ref double endSpeed);
        [DllImport("SSCNET3.dll")]
        public static extern int CfgGetSpeedPattern_T(int deviceID, int axisID, ref int speedMode, ref double workSpeed, ref double accelTime, ref double decelTime, ref double initSpeed, ref double endSpeed);
        /// <summary>
        /// Unit distance and unit speed are each one double per axis, with a matching setter
        /// further down.
        /// </summary>
        [DllImport("SSCNET3.dll")]
        public static extern int CfgGetUnitDist(int deviceID, int axisID, ref double unitDist);
        [DllImport("SSCNET3.dll")]
        public static extern int CfgGetUnitSpeed(int deviceID, int axisID, ref double unitSpeed);
        /// <summary>
        /// propID is a plain int; callers cast an emMioProperty member, e.g.
        /// (int)emMioProperty.INP_EN passes 4.
        /// </summary>
        [DllImport("SSCNET3.dll")]
        public static extern int CfgSetMioProperty(int deviceID, int axisID, int propID, int propVal);
        [DllImport("SSCNET3.dll")]
        public static extern int CfgSetSoftLimit(int deviceID, int axisID, int softLimitEnable, double softLimitN, double softLimitP);
        /// <summary>
        /// The setter's argument order matches CfgGetSpeedPattern's outputs, so values read from
        /// one can be passed straight back to the other.
        /// </summary>
        [DllImport("SSCNET3.dll")]
        public static extern int CfgSetSpeedPattern(int deviceID, int axisID, int speedMode, double workSpeed, double accel, double decel, double initSpeed, double endSpeed);
        [DllImport("SSCNET3.dll")]
        public static extern int CfgSetSpeedPattern_T(int deviceID, int axisID, int speedMode, double workSpeed, double accelTime, double decelTime, double initSpeed, double endSpeed);
        [DllImport("SSCNET3.dll")]
        public static extern int CfgSetUnitDist(int deviceID, int axisID, double unitDist);
        [DllImport("SSCNET3.dll")]
        public static extern int CfgSetUnitSpeed(int deviceID, int axisID, double unitSpeed);

        // ---- General (Gn) ----
        [DllImport("SSCNET3.dll")]
        public static extern int GnGetABSMode(int deviceID, int axisID, ref int absMode);
        /// <summary>
        /// axisMask comes back as a single int mask for the whole board, so there is no axisID
        /// argument.
        /// </summary>
        [DllImport("SSCNET3.dll")]
        public static extern int GnGetAxisMap(int deviceID, ref int axisMask);
        /// <summary>
        /// stateID picks which value commState receives; one call reads one state.
        /// </summary>
        [DllImport("SSCNET3.dll")]
        public static extern int GnGetCommStates(int deviceID, int axisID, int stateID, ref int commState);
        [DllImport("SSCNET3.dll")]
        public static extern int GnGetControlMode(int deviceID, int axisID, ref int controlMode);
        /// <summary>
        /// GnGetEmergencyAll takes no deviceID, so its two flags are not tied to any board ID;
        /// GnSetEmergencyAll has the same shape.
        /// </summary>
        [DllImport("SSCNET3.dll")]
        public static extern int GnGetEmergencyAll(ref int isDecelStop, ref int isEmergency);
        /// <summary>
        /// Two parameters travel in one call: paramID1 pairs with paramData1 and paramID2 with
        /// paramData2, each output through its own pointer. GnSetParam mirrors this with both data
        /// values passed in.
        /// </summary>
        [DllImport("SSCNET3.dll")]
        public static extern int GnGetParam(int deviceID, int axisID, int paramID1, ref int paramData1, int paramID2, ref int paramData2);
        [DllImport("SSCNET3.dll")]
        public static extern int GnGetPositionTorqueMode(int deviceID, int axisID, ref int isEnable);
        [DllImport("SSCNET3.dll")]
        public static extern int GnGetServoOn(int deviceID, int axisID, ref int isOn);
        /// <summary>
        /// vidList is the first element of an int buffer (callers pass ref vidList[0] of new int[6]);
        /// the driver writes numDevices board IDs there (at most 6).
        /// </summary>
        [DllImport("SSCNET3.dll")]
        public static extern int GnLoadDevice(ref int numDevices, ref int vidList, ref int numAxes);
        [DllImport("SSCNET3.dll")]
        public static extern int GnResetComm(int deviceID);
        /// <summary>
        /// resetMask is an int mask passed through unchanged.
        /// </summary>
        [DllImport("SSCNET3.dll")]
        public static extern int GnResetDevice(int deviceID, int resetMask);
        /// <summary>
        /// Takes only board and axis; there is no position argument.
        /// </summary>
        [DllImport("SSCNET3.dll")]
        public static extern int GnSetABSHome(int deviceID, int axisID);
        [DllImport("SSCNET3.dll")]
        public static extern int GnSetABSMode(int deviceID, int axisID, int absMode);
        [DllImport("SSCNET3.dll")]
        public static extern int GnSetAlarmRes(int deviceID, int axisID);
        [DllImport("SSCNET3.dll")]
        public static extern int GnSetControlMode(int deviceID, int axisID, int controlMode);
        [DllImport("SSCNET3.dll")]
        public static extern int GnSetEmergencyAll(int isDecelStop, int isEmergency);
        [DllImport("SSCNET3.dll")]
        public static extern int GnSetParam(int deviceID, int axisID, int paramID1, int paramData1, int paramID2, int paramData2);
        [DllImport("SSCNET3.dll")]
        public static extern int GnSetPositionTorqueMode(int deviceID, int axisID, int isEnable);
        [DllImport("SSCNET3.dll")]
        public static extern int GnSetServoOn(int deviceID, int axisID, int isOn);
        /// <summary>
        /// Takes no arguments at all, unlike GnLoadDevice, which fills the device count, board ID
        /// buffer and axis count.
        /// </summary>
        [DllImport("SSCNET3.dll")]
        public static extern int GnUnloadDevice();

        // ---- Homing (Home) ----
        [DllImport("SSCNET3.dll")]
        public static extern int HomeGetConfig(int deviceID, int axisID, int configID, ref int configVal);
        [DllImport("SSCNET3.dll")]
        public static extern int HomeGetOffset(int deviceID, int axisID, ref double offset);
        /// <summary>
        /// phaseID adds a selector that the Cfg speed pattern lacks, and there are no initSpeed or
        /// endSpeed outputs, so the two pattern layouts cannot be swapped.
        /// </summary>
        [DllImport("SSCNET3.dll")]
        public static extern int HomeGetSpeedPattern(int deviceID, int axisID, int phaseID, ref int speedMode, ref double workSpeed, ref double accel, ref double decel);
        [DllImport("SSCNET3.dll")]
        public static extern int HomeGetSuccess(int deviceID, int axisID, ref int isSuccess);
        /// <summary>
        /// HomeIsBusy reports through isBusy, which lets a caller poll after HomeMoveStart instead
        /// of blocking.
        /// </summary>
        [DllImport("SSCNET3.dll")]
        public static extern int HomeIsBusy(int deviceID, int axisID, ref int isBusy);
        /// <summary>
        /// HomeMove carries an isBlocking flag, while HomeMoveStart below drops it. The same
        /// pairing recurs in the Sx and Ix calls: a form that takes isBlocking and a ...Start form
        /// without it.
        /// </summary>
        [DllImport("SSCNET3.dll")]
        public static extern int HomeMove(int deviceID, int axisID, int isBlocking);
        [DllImport("SSCNET3.dll")]
        public static extern int HomeMoveStart(int deviceID, int axisID);
        [DllImport("SSCNET3.dll")]
        public static extern int HomeSetConfig(int deviceID, int axisID, int configID, int configVal);
        [DllImport("SSCNET3.dll")]
        public static extern int HomeSetOffset(int deviceID, int axisID, double offset);
        [DllImport("SSCNET3.dll")]
        public static extern int HomeSetSpeedPattern(int deviceID, int axisID, int phaseID, int speedMode, double workSpeed, double accel, double decel);
        /// <summary>
        /// isSuccess is written as an int, so a caller can set the flag that HomeGetSuccess reads
        /// back.
        /// </summary>
        [DllImport("SSCNET3.dll")]
        public static extern int HomeSetSuccess(int deviceID, int axisID, int isSuccess);

        // ---- Interpolation (Ix) ----
        [DllImport("SSCNET3.dll")]
        public static extern int IxArc3P(int deviceID, int mapIndex, double[] p2, double[] p3, double endAngle, int isBlocking);
        /// <summary>
        /// p2 and p3 are double arrays passed as pointers with no length argument, so the driver
        /// alone decides how many elements it reads from each.
        /// </summary>
        [DllImport("SSCNET3.dll")]
        public static extern int IxArc3PStart(int deviceID, int mapIndex, double[] p2, double[] p3, double endAngle);
        [DllImport("SSCNET3.dll")]
        public static extern int IxArc3PTo(int deviceID, int mapIndex, double[] p2, double[] p3, double endAngle, int isBlocking);
        [DllImport("SSCNET3.dll")]
        public static extern int IxArc3PToStart(int deviceID, int mapIndex, double[] p2, double[] p3, double endAngle);
        /// <summary>
        /// The non-To arc calls name their center as xCentOffset/yCentOffset, while the To forms
        /// name it xCentPos/yCentPos; both give the arc's end as endAngle.
        /// </summary>
        [DllImport("SSCNET3.dll")]
        public static extern int IxArcA(int deviceID, int mapIndex, double xCentOffset, double yCentOffset, double endAngle, int isBlocking);
        [DllImport("SSCNET3.dll")]
        public static extern int IxArcAStart(int deviceID, int mapIndex, double xCentOffset, double yCentOffset, double endAngle);
        [DllImport("SSCNET3.dll")]
        public static extern int IxArcATo(int deviceID, int mapIndex, double xCentPos, double yCentPos, double endAngle, int isBlocking);
        [DllImport("SSCNET3.dll")]
        public static extern int IxArcAToStart(int deviceID, int mapIndex, double xCentPos, double yCentPos, double endAngle);
        /// <summary>
        /// IxArcP gives the end as a point plus an int direction instead of an angle; the To form
        /// swaps the distance names for xEndPos/yEndPos.
        /// </summary>
        [DllImport("SSCNET3.dll")]
        public static extern int IxArcP(int deviceID, int mapIndex, double xCentOffset, double yCentOffset, double xEndPointDist, double yEndPointDist, int direction, int isBlocking);
        [DllImport("SSCNET3.dll")]
        public static extern int IxArcPStart(int deviceID, int mapIndex, double xCentOffset, double yCentOffset, double xEndPointDist, double yEndPointDist, int direction);
        [DllImport("SSCNET3.dll")]
        public static extern int IxArcPTo(int deviceID, int mapIndex, double xCentPos, double yCentPos, double xEndPos, double yEndPos, int direction, int isBlocking);
        [DllImport("SSCNET3.dll")]
        public static extern int IxArcPToStart(int deviceID, int mapIndex, double xCentPos, double yCentPos, double xEndPos, double yEndPos, int direction);
        /// <summary>
        /// isVectorSpeed is the one extra output compared with CfgGetSpeedPattern; the other six
        /// follow that layout.
        /// </summary>
        [DllImport("SSCNET3.dll")]
        public static extern int IxGetSpeedPattern(int deviceID, int mapIndex, ref int isVectorSpeed, ref int speedMode, ref double workSpeed, ref double accel, ref double decel, ref double initSpeed, ref double endSpeed);
        [DllImport("SSCNET3.dll")]
        public static extern int IxIsDone(int deviceID, int mapIndex, ref int isDone);
        /// <summary>
        /// distList and posList carry no count, so their length must cover what the driver reads
        /// for the map selected by mapIndex.
        /// </summary>
        [DllImport("SSCNET3.dll")]
        public static extern int IxLine(int deviceID, int mapIndex, double[] distList, int isBlocking);
        [DllImport("SSCNET3.dll")]
        public static extern int IxLineStart(int deviceID, int mapIndex, double[] distList);
        [DllImport("SSCNET3.dll")]
        public static extern int IxLineTo(int deviceID, int mapIndex, double[] posList, int isBlocking);
        [DllImport("SSCNET3.dll")]
        public static extern int IxLineToStart(int deviceID, int mapIndex, double[] posList);
        /// <summary>
        /// Every other Ix call takes mapIndex rather than an axisID, so they name the group set up
        /// here with mapMask and ixMode; IxUnMapAxes takes the same index without a mask.
        /// </summary>
        [DllImport("SSCNET3.dll")]
        public static extern int IxMapAxes(int deviceID, int mapIndex, int mapMask, int ixMode);
        [DllImport("SSCNET3.dll")]
        public static extern int IxSetSpeedPattern(int deviceID, int mapIndex, int isVectorSpeed, int speedMode, double workSpeed, double accel, double decel, double initSpeed, double endSpeed);
        /// <summary>
        /// IxStop takes two int flags, isWaitComplete and isBlocking, while IxStopEmg below takes
        /// neither.
        /// </summary>
        [DllImport("SSCNET3.dll")]
        public static extern int IxStop(int deviceID, int mapIndex, int isWaitComplete, int isBlocking);
        [DllImport("SSCNET3.dll")]
        public static extern int IxStopEmg(int deviceID, int mapIndex);
        [DllImport("SSCNET3.dll")]
        public static extern int IxUnMapAxes(int deviceID, int mapIndex);

        // ---- List motion (Lmx) ----
        [DllImport("SSCNET3.dll")]
        public static extern int LmxEnd(int deviceID, int lmIndex);
        /// <summary>
        /// statesID picks which value statesVal receives for the list given by lmIndex.
        /// </summary>
        [DllImport("SSCNET3.dll")]
        public static extern int LmxGetStates(int deviceID, int lmIndex, int statesID, ref int statesVal);
        /// <summary>
        /// LmxResume and LmxSuspend each take an int mode passed through unchanged.
        /// </summary>
        [DllImport("SSCNET3.dll")]
        public static extern int LmxResume(int deviceID, int lmIndex, int mode);
        [DllImport("SSCNET3.dll")]
        public static extern int LmxSetNextItemId(int deviceID, int lmIndex, int seqID);
        /// <summary>
        /// axisMask is an int mask of axes, given together with lmMode when the list at lmIndex is
        /// started.
        /// </summary>
        [DllImport("SSCNET3.dll")]
        public static extern int LmxStart(int deviceID, int lmIndex, int lmMode, int axisMask);
        [DllImport("SSCNET3.dll")]
        public static extern int LmxSuspend(int deviceID, int lmIndex, int mode);

        // ---- Master/slave (Ms) ----
        [DllImport("SSCNET3.dll")]
        public static extern int MsGetMasterAxis(int deviceID, int axisID, ref int masterAxisID);
        /// <summary>
        /// axisID is the axis being registered and masterAxisID the axis it follows;
        /// MsGetMasterAxis reads that pairing back through a pointer.
        /// </summary>
        [DllImport("SSCNET3.dll")]
        public static extern int MsRegisterSlave(int deviceID, int axisID, int masterAxisID);
        [DllImport("SSCNET3.dll")]
        public static extern int MsUnregisterSlave(int deviceID, int axisID);

        // ---- Multi-axis motion (Mx) ----
        [DllImport("SSCNET3.dll")]
        public static extern int MxIsDone(int deviceID, int numAxes, int[] axisList, ref int isDone);
        /// <summary>
        /// numAxes is passed beside axisList and distList. The marshaller does not check it against
        /// either array's Length, so both arrays need at least numAxes elements.
        /// </summary>
        [DllImport("SSCNET3.dll")]
        public static extern int MxMoveStart(int deviceID, int numAxes, int[] axisList, double[] distList);
        [DllImport("SSCNET3.dll")]
        public static extern int MxMoveToStart(int deviceID, int numAxes, int[] axisList, double[] posList);
        /// <summary>
        /// MxStop and MxStopEmg take identical arguments and differ only in entry point.
        /// </summary>
        [DllImport("SSCNET3.dll")]
        public static extern int MxStop(int deviceID, int numAxes, int[] axisList);
        [DllImport("SSCNET3.dll")]
        public static extern int MxStopEmg(int deviceID, int numAxes, int[] axisList);
        /// <summary>
        /// dirList is an int array with one entry per listed axis, and there is no distance array.
        /// </summary>
        [DllImport("SSCNET3.dll")]
        public static extern int MxVMoveStart(int deviceID, int numAxes, int[] axisList, int[] dirList);

        // ---- Override ----
        [DllImport("SSCNET3.dll")]
        public static extern int OverrideSpeedSet(int deviceID, int axisID);

        // ---- Status (St) ----
        [DllImport("SSCNET3.dll")]
        public static extern int StGetCount(int deviceID, int axisID, int source, ref int position);
        /// <summary>
        /// StGetPosition takes the same source selector as StGetCount but returns a double, where
        /// StGetCount returns an int.
        /// </summary>
        [DllImport("SSCNET3.dll")]
        public static extern int StGetPosition(int deviceID, int axisID, int source, ref double position);
        [DllImport("SSCNET3.dll")]
        public static extern int StGetSpeed(int deviceID, int axisID, int source, ref double speed);
        /// <summary>
        /// Torque reads take no source selector, unlike the count, position and speed reads.
        /// </summary>
        [DllImport("SSCNET3.dll")]
        public static extern int StGetTorque(int deviceID, int axisID, ref int torque);
        /// <summary>
        /// direction picks which limit is read; StSetTorqueLimit uses the same selector.
        /// </summary>
        [DllImport("SSCNET3.dll")]
        public static extern int StGetTorqueLimit(int deviceID, int axisID, int direction, ref int torqueLimit);
        [DllImport("SSCNET3.dll")]
        public static extern int StGetTorqueVelLimit(int deviceID, int axisID, ref int velLimit);
        /// <summary>
        /// Velocity comes back as int, while StGetSpeed above returns a double with a source
        /// selector.
        /// </summary>
        [DllImport("SSCNET3.dll")]
        public static extern int StGetVelocity(int deviceID, int axisID, ref int velocity);
        [DllImport("SSCNET3.dll")]
        public static extern int StReadMioStatuses(int deviceID, int axisID, ref int status);
        /// <summary>
        /// Each St setter mirrors its getter's arguments, with the output pointer replaced by a
        /// by-value input.
        /// </summary>
        [DllImport("SSCNET3.dll")]
        public static extern int StSetCount(int deviceID, int axisID, int source, int position);
        [DllImport("SSCNET3.dll")]
        public static extern int StSetPosition(int deviceID, int axisID, int source, double position);
        [DllImport("SSCNET3.dll")]
        public static extern int StSetTorque(int deviceID, int axisID, int torque);
        [DllImport("SSCNET3.dll")]
        public static extern int StSetTorqueLimit(int deviceID, int axisID, int direction, int torqueLimit);
        [DllImport("SSCNET3.dll")]
        public static extern int StSetTorqueVelLimit(int deviceID, int axisID, int velLimit);
        [DllImport("SSCNET3.dll")]
        public static extern int StSetVelocity(int deviceID, int axisID, int velocity);
        [DllImport("SSCNET3.dll")]
        public static extern int StSxReadMotionState(int deviceID, int axisID, ref int state);

        // ---- Single-axis motion (Sx) ----
        [DllImport("SSCNET3.dll")]
        public static extern int SxIsDone(int deviceID, int axisID, ref int isDone);
        /// <summary>
        /// distance is relative by its name, while SxMoveTo below takes a position; each has a
        /// ...Start form without isBlocking.
        /// </summary>
        [DllImport("SSCNET3.dll")]
        public static extern int SxMove(int deviceID, int axisID, double distance, int isBlocking);
        [DllImport("SSCNET3.dll")]
        public static extern int SxMoveStart(int deviceID, int axisID, double distance);
        [DllImport("SSCNET3.dll")]
        public static extern int SxMoveTo(int deviceID, int axisID, double position, int isBlocking);
        [DllImport("SSCNET3.dll")]
        public static extern int SxMoveToStart(int deviceID, int axisID, double position);
        /// <summary>
        /// SxStop and SxStopEmg take the same arguments and differ only in entry point.
        /// </summary>
        [DllImport("SSCNET3.dll")]
        public static extern int SxStop(int deviceID, int axisID);
        [DllImport("SSCNET3.dll")]
        public static extern int SxStopEmg(int deviceID, int axisID);
        /// <summary>
        /// Takes only an int direction and no distance or position.
        /// </summary>
        [DllImport("SSCNET3.dll")]
        public static extern int SxVMoveStart(int deviceID, int axisID, int direction);

        /// <summary>
        /// Item IDs for HomeGetConfig/HomeSetConfig. The values match the literals the
        /// MLink2/MLink3/RTEX callers pass for the same items (0 = mode, 1 = direction, 3 = EZ count).
        /// </summary>
        public enum emHomeConfigItem
        {
            /// <summary>
            /// Nested inside SafeNativeMethods, so outside code writes
            /// SafeNativeMethods.emHomeConfigItem, while emMioProperty below sits at namespace
            /// level. Members are cast to int for configID, e.g. (int)emHomeConfigItem.EZCount
            /// passes 3.
            /// </summary>
            Mode = 0,
            Direction = 1,
            /// <summary>
            /// No member has value 2, so a cast of 2 to this enum compiles but matches no named
            /// item.
            /// </summary>
            EZCount = 3,
        }
    }

    /// <summary>
    /// Property IDs for CfgGetMioProperty/CfgSetMioProperty. The values match the literals the
    /// MLink2/MLink3/RTEX callers pass for the same properties.
    /// </summary>
    public enum emMioProperty
    {
        /// <summary>
        /// The values run contiguously from 0 to 4 on the default int base type, so a cast to int
        /// gives propID directly.
        /// </summary>
        PEL_LOGIC = 0,
        NEL_LOGIC = 1,
        ORG_LOGIC = 2,
        EL_MODE = 3,
        INP_EN = 4,
    }
}
