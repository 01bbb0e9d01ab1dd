/*
 * Declares the managed signatures for the native functions in ceSDK.dll, together with the
 * sequential structs that receive the node map. The functions span device search and node reset,
 * analog, counter, digital and CNET I/O, and motion configuration, homing, status and single-axis,
 * multi-axis, interpolated, list and master/slave moves. The class holds no state: every member is
 * a static extern, so each call goes straight into the native library and any state lives there.
 * Scalar results come back through ref parameters. Arrays cross as pointers, with separate counts
 * where a signature has one. The marshaler copies the structs in and out with fixed-size inline
 * arrays.
 */
using System;
using System.Runtime.InteropServices;

namespace ElvaVia.cEIP
{
    /// <summary>
    /// cEIP API = ceSDK.dll
    /// Every function returns an int error code (0 = success).
    /// </summary>
    public static class SafeNativeMethods
    {
        #region General

        /// <summary>
        /// DllImport resolves ceSDK.dll lazily, so a missing or unloadable library surfaces as a
        /// DllNotFoundException at the first call to any member here, not when the class is
        /// touched. With no CallingConvention or CharSet given, every declaration uses the platform
        /// default, which is stdcall on 32-bit Windows.
        /// </summary>
        [DllImport("ceSDK.dll")]
        public static extern int ceGnLoad();
        /// <summary>
        /// Every ref int or ref double here is passed as a pointer to the caller's variable, so the
        /// caller must declare and initialize it before the call and read the result from it
        /// afterwards.
        /// </summary>
        [DllImport("ceSDK.dll")]
        public static extern int ceGnIsSearchedDevice(ref int isSearched);
        /// <summary>
        /// timeout is a uint, unlike the int arguments around it, so it accepts values above
        /// int.MaxValue. resultNode is written back through the pointer.
        /// </summary>
        [DllImport("ceSDK.dll")]
        public static extern int ceGnSearchDevice(int nodeCount, uint timeout, int isBlocking, ref int resultNode);
        /// <summary>
        /// Has the same signature as ceGnSearchDevice, so a call site can swap between the two
        /// without changing its arguments.
        /// </summary>
        [DllImport("ceSDK.dll")]
        public static extern int ceGnReSearchDevice(int nodeCount, uint timeout, int isBlocking, ref int resultNode);
        [DllImport("ceSDK.dll")]
        public static extern int ceGnResetNode(int nodeId, int resetMode);
        [DllImport("ceSDK.dll")]
        public static extern int ceGnModuleCount_Dio(int nodeId, ref int moduleCount);
        /// <summary>
        /// The emergency flag is read back through a ref int and written by value in
        /// ceGnEmergency_Set. Both calls address it by nodeId alone.
        /// </summary>
        [DllImport("ceSDK.dll")]
        public static extern int ceGnEmergency_Get(int nodeId, ref int isEmergency);
        [DllImport("ceSDK.dll")]
        public static extern int ceGnEmergency_Set(int nodeId, int isEmergency);

        #endregion
        #region Analog input / output

        /// <summary>
        /// These analog calls address a channel by number alone, unlike the cecnetLocalAi and
        /// cecnetLocalAo calls, which take a nodeId before the channel. Current and volt are
        /// doubles and digit is an int, so one channel has three readings of different types.
        /// </summary>
        [DllImport("ceSDK.dll")]
        public static extern int ceaiCurrent_Get(int channel, ref double current);
        [DllImport("ceSDK.dll")]
        public static extern int ceaiDigit_Get(int channel, ref int digit);
        [DllImport("ceSDK.dll")]
        public static extern int ceaiVolt_Get(int channel, ref double volt);
        [DllImport("ceSDK.dll")]
        public static extern int ceaiVoltRangeMode_Get(int channel, ref int rangeMode);
        /// <summary>
        /// The range mode is a plain int, written by value and read back by ceaiVoltRangeMode_Get
        /// through a ref int.
        /// </summary>
        [DllImport("ceSDK.dll")]
        public static extern int ceaiVoltRangeMode_Set(int channel, int rangeMode);
        /// <summary>
        /// The analog outputs take their value by value and return nothing but the error code, so
        /// reading an output back has to go through some other call.
        /// </summary>
        [DllImport("ceSDK.dll")]
        public static extern int ceaoCurrent_Out(int channel, double current);
        [DllImport("ceSDK.dll")]
        public static extern int ceaoDigit_Out(int channel, int digit);
        [DllImport("ceSDK.dll")]
        public static extern int ceaoVolt_Out(int channel, double volt);

        #endregion
        #region Counter

        /// <summary>
        /// The count is a uint. A reading above int.MaxValue, such as 3000000000, arrives intact
        /// but turns into -1294967296 if a caller casts it to int.
        /// </summary>
        [DllImport("ceSDK.dll")]
        public static extern int cec_Get(int channel, ref uint count);
        [DllImport("ceSDK.dll")]
        public static extern int cecClearOne(int channel);
        [DllImport("ceSDK.dll")]
        public static extern int cecEdgeOne_Get(int channel, ref uint edgeMode);
        /// <summary>
        /// edgeMode is a uint here and in cecEdgeOne_Get, while filterFreq in the two calls that
        /// follow is an int, so the two settings need different variable types.
        /// </summary>
        [DllImport("ceSDK.dll")]
        public static extern int cecEdgeOne_Set(int channel, uint edgeMode);
        [DllImport("ceSDK.dll")]
        public static extern int cecFilterFreq_Get(int channel, ref int filterFreq);
        [DllImport("ceSDK.dll")]
        public static extern int cecFilterFreq_Set(int channel, int filterFreq);
        /// <summary>
        /// The overflow flag is read and cleared with separate per-channel calls. Both take only
        /// the channel.
        /// </summary>
        [DllImport("ceSDK.dll")]
        public static extern int cecOverflowFlagGetOne(int channel, ref uint overflowFlag);
        [DllImport("ceSDK.dll")]
        public static extern int cecOverflowFlagClearOne(int channel);

        #endregion
        #region Serial net (CNET master)

        [DllImport("ceSDK.dll")]
        public static extern int cecnetDIOne_Get(int channel, ref int state);
        /// <summary>
        /// The multi-channel calls pack the states of numChan channels, counted from iniChan, into
        /// one 32-bit uint, so a single call cannot carry more than 32 one-bit states.
        /// </summary>
        [DllImport("ceSDK.dll")]
        public static extern int cecnetDIMulti_Get(int iniChan, int numChan, ref uint states);
        [DllImport("ceSDK.dll")]
        public static extern int cecnetDOOne_Get(int channel, ref int state);
        [DllImport("ceSDK.dll")]
        public static extern int cecnetDOMulti_Get(int iniChan, int numChan, ref uint states);
        /// <summary>
        /// The CNET outputs are written only as a block through this call: there is a per-channel
        /// output read, but no per-channel put.
        /// </summary>
        [DllImport("ceSDK.dll")]
        public static extern int cecnetMulti_Put(int iniChan, int numChan, uint states);
        [DllImport("ceSDK.dll")]
        public static extern int cecnetLogicOne_Get(int channel, ref int logic);
        [DllImport("ceSDK.dll")]
        public static extern int cecnetLogicOne_Set(int channel, int logic);
        /// <summary>
        /// The cecnetLocal calls address a node first and a channel second. The NumChannels getters
        /// return how many channels that node reports for analog input and analog output.
        /// </summary>
        [DllImport("ceSDK.dll")]
        public static extern int cecnetLocalAiNumChannels_Get(int nodeId, ref int numChannels);
        [DllImport("ceSDK.dll")]
        public static extern int cecnetLocalAiCurrent_Get(int nodeId, int channel, ref double current);
        [DllImport("ceSDK.dll")]
        public static extern int cecnetLocalAiDigit_Get(int nodeId, int channel, ref int digit);
        [DllImport("ceSDK.dll")]
        public static extern int cecnetLocalAiVolt_Get(int nodeId, int channel, ref double volt);
        [DllImport("ceSDK.dll")]
        public static extern int cecnetLocalAiVoltRangeMode_Get(int nodeId, int channel, ref int rangeMode);
        [DllImport("ceSDK.dll")]
        public static extern int cecnetLocalAiVoltRangeMode_Set(int nodeId, int channel, int rangeMode);
        [DllImport("ceSDK.dll")]
        public static extern int cecnetLocalAoNumChannels_Get(int nodeId, ref int numChannels);
        [DllImport("ceSDK.dll")]
        public static extern int cecnetLocalAoCurrent_Set(int nodeId, int channel, double current);
        [DllImport("ceSDK.dll")]
        public static extern int cecnetLocalAoDigit_Set(int nodeId, int channel, int digit);
        [DllImport("ceSDK.dll")]
        public static extern int cecnetLocalAoVolt_Set(int nodeId, int channel, double volt);

        #endregion
        #region Digital I/O (DIO modules)

        [DllImport("ceSDK.dll")]
        public static extern int cedioOne_Get(int channel, ref int state);
        /// <summary>
        /// The DIO calls cover both directions with one channel numbering. A single state is an
        /// int; a multi-channel block is the same uint word as in the CNET calls.
        /// </summary>
        [DllImport("ceSDK.dll")]
        public static extern int cedioOne_Put(int channel, int state);
        [DllImport("ceSDK.dll")]
        public static extern int cedioMulti_Get(int iniChan, int numChan, ref uint states);
        [DllImport("ceSDK.dll")]
        public static extern int cedioMulti_Put(int iniChan, int numChan, uint states);
        [DllImport("ceSDK.dll")]
        public static extern int cedioLogicOne_Get(int channel, ref int logic);
        [DllImport("ceSDK.dll")]
        public static extern int cedioLogicOne_Set(int channel, int logic);
        /// <summary>
        /// Channel mode and logic are per-channel int settings, each with a Get and a Set.
        /// </summary>
        [DllImport("ceSDK.dll")]
        public static extern int cedioMode_Get(int channel, ref int mode);
        [DllImport("ceSDK.dll")]
        public static extern int cedioMode_Set(int channel, int mode);

        #endregion
        #region Motion module digital I/O

        /// <summary>
        /// On the motion module, inputs can only be read, while outputs can be read back and
        /// written both singly and as a block.
        /// </summary>
        [DllImport("ceSDK.dll")]
        public static extern int cemDiOne_Get(int channel, ref int state);
        [DllImport("ceSDK.dll")]
        public static extern int cemDiMulti_Get(int iniChan, int numChan, ref uint states);
        [DllImport("ceSDK.dll")]
        public static extern int cemDoOne_Get(int channel, ref int state);
        [DllImport("ceSDK.dll")]
        public static extern int cemDoOne_Put(int channel, int state);
        [DllImport("ceSDK.dll")]
        public static extern int cemDoMulti_Get(int iniChan, int numChan, ref uint states);
        [DllImport("ceSDK.dll")]
        public static extern int cemDoMulti_Put(int iniChan, int numChan, uint states);

        #endregion
        #region Motion: advanced / general

        /// <summary>
        /// TNodeInformation holds inline arrays, so it is not blittable. For this ref call the
        /// marshaler allocates an unmanaged copy of 40896 bytes (16 nodes of 2556 bytes), copies
        /// the struct in, and copies the native result back into the caller's struct after the
        /// call.
        /// </summary>
        [DllImport("ceSDK.dll")]
        public static extern int cemAdvGetAllNodeInformation(ref TNodeInformation nodeInfo);
        /// <summary>reqValues / ansValues: callers pass 10-element buffers; reqNum / ansNum give the used counts.</summary>
        [DllImport("ceSDK.dll")]
        public static extern int cemAdvManualPacket(int nodeId, int opCode, double[] reqValues, int reqNum, double[] ansValues, int ansNum, int isWaitAnswer, int timeout);
        /// <summary>
        /// Servo state and alarm reset are addressed by axis number alone. The alarm reset takes
        /// its own int flag rather than acting unconditionally.
        /// </summary>
        [DllImport("ceSDK.dll")]
        public static extern int cemGnServoOn_Get(int axis, ref int isOn);
        [DllImport("ceSDK.dll")]
        public static extern int cemGnServoOn_Set(int axis, int isOn);
        [DllImport("ceSDK.dll")]
        public static extern int cemGnAlarmReset(int axis, int isReset);
        /// <summary>
        /// Takes only the axis and carries no speed value.
        /// </summary>
        [DllImport("ceSDK.dll")]
        public static extern int cemOverrideSpeedSet(int axis);

        #endregion
        #region Motion: configuration

        /// <summary>
        /// The speed check is read as a pair of ref values, enable and interval, and set with the
        /// same two values in the same order.
        /// </summary>
        [DllImport("ceSDK.dll")]
        public static extern int cemCfgActSpdCheck_Get(int axis, ref int isEnable, ref int interval);
        [DllImport("ceSDK.dll")]
        public static extern int cemCfgActSpdCheck_Set(int axis, int isEnable, int interval);
        [DllImport("ceSDK.dll")]
        public static extern int cemCfgCtrlMode_Get(int axis, ref int ctrlMode);
        [DllImport("ceSDK.dll")]
        public static extern int cemCfgCtrlMode_Set(int axis, int ctrlMode);
        [DllImport("ceSDK.dll")]
        public static extern int cemCfgFilter_Get(int axis, ref int isEnable);
        [DllImport("ceSDK.dll")]
        public static extern int cemCfgFilter_Set(int axis, int isEnable);
        /// <summary>
        /// The AB filter and ring counter calls add a target selector after the axis, so one axis
        /// has more than one setting of each kind.
        /// </summary>
        [DllImport("ceSDK.dll")]
        public static extern int cemCfgFilterAB_Get(int axis, int target, ref int isEnable);
        [DllImport("ceSDK.dll")]
        public static extern int cemCfgFilterAB_Set(int axis, int target, int isEnable);
        /// <summary>
        /// Input mode and reverse flag travel together in both directions, so changing one means
        /// passing the current value of the other.
        /// </summary>
        [DllImport("ceSDK.dll")]
        public static extern int cemCfgInMode_Get(int axis, ref int inputMode, ref int isReverse);
        [DllImport("ceSDK.dll")]
        public static extern int cemCfgInMode_Set(int axis, int inputMode, int isReverse);
        [DllImport("ceSDK.dll")]
        public static extern int cemCfgOutMode_Get(int axis, ref int outputMode);
        [DllImport("ceSDK.dll")]
        public static extern int cemCfgOutMode_Set(int axis, int outputMode);
        /// <summary>
        /// The in/out ratio is a double, unlike the int mode settings around it.
        /// </summary>
        [DllImport("ceSDK.dll")]
        public static extern int cemCfgInOutRatio_Get(int axis, ref double ratio);
        [DllImport("ceSDK.dll")]
        public static extern int cemCfgInOutRatio_Set(int axis, double ratio);
        /// <summary>propId: MIO property number 0..25 (see the callers in Info_Axis_cEIP.cs).</summary>
        [DllImport("ceSDK.dll")]
        public static extern int cemCfgMioProperty_Get(int axis, int propId, ref int propVal);
        /// <summary>propId: MIO property number 0..25 (see the callers in Info_Axis_cEIP.cs).</summary>
        [DllImport("ceSDK.dll")]
        public static extern int cemCfgMioProperty_Set(int axis, int propId, int propVal);
        [DllImport("ceSDK.dll")]
        public static extern int cemCfgRingCntr_Get(int axis, int target, ref int isEnable, ref double maxCount);
        [DllImport("ceSDK.dll")]
        public static extern int cemCfgRingCntr_Set(int axis, int target, int isEnable, double maxCount);
        /// <summary>
        /// Both limits are doubles, limitN first and limitP second in Get and Set alike. Swapping
        /// them at a call site still compiles, so the order must be kept by hand.
        /// </summary>
        [DllImport("ceSDK.dll")]
        public static extern int cemCfgSoftLimit_Get(int axis, ref int isEnable, ref double limitN, ref double limitP);
        [DllImport("ceSDK.dll")]
        public static extern int cemCfgSoftLimit_Set(int axis, int isEnable, double limitN, double limitP);
        /// <summary>
        /// The speed pattern pairs an int mode with three doubles, workSpeed, accel and decel, in
        /// the same order in Get and Set. A swap of two doubles is not caught by the compiler.
        /// </summary>
        [DllImport("ceSDK.dll")]
        public static extern int cemCfgSpeedPattern_Get(int axis, ref int speedMode, ref double workSpeed, ref double accel, ref double decel);
        [DllImport("ceSDK.dll")]
        public static extern int cemCfgSpeedPattern_Set(int axis, int speedMode, double workSpeed, double accel, double decel);
        /// <summary>
        /// The Get reports both a minimum and a maximum speed, but cemCfgSpeedRange_Set accepts
        /// only the maximum, so the minimum cannot be written through this class.
        /// </summary>
        [DllImport("ceSDK.dll")]
        public static extern int cemCfgSpeedRange_Get(int axis, ref double minSpeed, ref double maxSpeed);
        [DllImport("ceSDK.dll")]
        public static extern int cemCfgSpeedRange_Set(int axis, double maxSpeed);
        /// <summary>
        /// Unit distance and unit speed are separate per-axis doubles, each with its own Get and
        /// Set.
        /// </summary>
        [DllImport("ceSDK.dll")]
        public static extern int cemCfgUnitDist_Get(int axis, ref double unitDist);
        [DllImport("ceSDK.dll")]
        public static extern int cemCfgUnitDist_Set(int axis, double unitDist);
        [DllImport("ceSDK.dll")]
        public static extern int cemCfgUnitSpeed_Get(int axis, ref double unitSpeed);
        [DllImport("ceSDK.dll")]
        public static extern int cemCfgUnitSpeed_Set(int axis, double unitSpeed);

        #endregion
        #region Motion: home

        /// <summary>
        /// The home configuration is five values: three ints, then two doubles. Set takes them by
        /// value in the same order that Get writes them back.
        /// </summary>
        [DllImport("ceSDK.dll")]
        public static extern int cemHomeConfig_Get(int axis, ref int homeMode, ref int direction, ref int ezCount, ref double escDist, ref double offset);
        [DllImport("ceSDK.dll")]
        public static extern int cemHomeConfig_Set(int axis, int homeMode, int direction, int ezCount, double escDist, double offset);
        [DllImport("ceSDK.dll")]
        public static extern int cemHomePosClrMode_Get(int axis, ref int posClrMode);
        [DllImport("ceSDK.dll")]
        public static extern int cemHomePosClrMode_Set(int axis, int posClrMode);
        /// <summary>
        /// The home speed pattern has the same first four values as cemCfgSpeedPattern plus a fifth
        /// double, revSpeed.
        /// </summary>
        [DllImport("ceSDK.dll")]
        public static extern int cemHomeSpeedPattern_Get(int axis, ref int speedMode, ref double workSpeed, ref double accel, ref double decel, ref double revSpeed);
        [DllImport("ceSDK.dll")]
        public static extern int cemHomeSpeedPattern_Set(int axis, int speedMode, double workSpeed, double accel, double decel, double revSpeed);
        /// <summary>
        /// The home success flag can be written as well as read, so a caller can set or reset it
        /// without running a home move.
        /// </summary>
        [DllImport("ceSDK.dll")]
        public static extern int cemHomeSuccess_Get(int axis, ref int isSuccess);
        [DllImport("ceSDK.dll")]
        public static extern int cemHomeSuccess_Set(int axis, int isSuccess);
        [DllImport("ceSDK.dll")]
        public static extern int cemHomeIsBusy(int axis, ref int isBusy);
        /// <summary>
        /// The home move comes in two forms: cemHomeMove takes an isBlocking flag, and
        /// cemHomeMoveStart takes the axis only. cemHomeIsBusy reads a busy flag for the axis.
        /// </summary>
        [DllImport("ceSDK.dll")]
        public static extern int cemHomeMove(int axis, int isBlocking);
        [DllImport("ceSDK.dll")]
        public static extern int cemHomeMoveStart(int axis);

        #endregion
        #region Motion: single axis

        /// <summary>
        /// cemSxIsDone reads a per-axis done flag. The single-axis moves below come in the same two
        /// forms, one with an isBlocking argument and a Start variant without it.
        /// </summary>
        [DllImport("ceSDK.dll")]
        public static extern int cemSxIsDone(int axis, ref int isDone);
        /// <summary>
        /// cemSxMove and cemSxMoveStart take a distance, while cemSxMoveTo and cemSxMoveToStart
        /// take a position. Both are plain doubles, so nothing in the types keeps the two apart.
        /// </summary>
        [DllImport("ceSDK.dll")]
        public static extern int cemSxMove(int axis, double distance, int isBlocking);
        [DllImport("ceSDK.dll")]
        public static extern int cemSxMoveStart(int axis, double distance);
        [DllImport("ceSDK.dll")]
        public static extern int cemSxMoveTo(int axis, double position, int isBlocking);
        [DllImport("ceSDK.dll")]
        public static extern int cemSxMoveToStart(int axis, double position);
        /// <summary>
        /// The velocity move takes only an int direction, with no distance or position.
        /// </summary>
        [DllImport("ceSDK.dll")]
        public static extern int cemSxVMoveStart(int axis, int direction);
        /// <summary>
        /// The ordinary stop takes wait and blocking flags, while cemSxStopEmg takes the axis
        /// alone.
        /// </summary>
        [DllImport("ceSDK.dll")]
        public static extern int cemSxStop(int axis, int isWaitComplete, int isBlocking);
        [DllImport("ceSDK.dll")]
        public static extern int cemSxStopEmg(int axis);
        /// <summary>
        /// Three ratios follow the speed mode, in the order velocity, acceleration and
        /// deceleration.
        /// </summary>
        [DllImport("ceSDK.dll")]
        public static extern int cemSxSpeedRatio_Set(int axis, int speedMode, double velRatio, double accRatio, double decRatio);
        [DllImport("ceSDK.dll")]
        public static extern int cemSxOptIniSpeed_Get(int axis, ref double iniSpeed);
        [DllImport("ceSDK.dll")]
        public static extern int cemSxOptIniSpeed_Set(int axis, double iniSpeed);

        #endregion
        #region Motion: multi axis

        /// <summary>
        /// A multi-axis array crosses as a pointer to its first element with no length, so the
        /// native side reads exactly numAxes entries. For example, with numAxes 3, axisList and any
        /// distList, posList or dirList must each hold at least three entries, with the same index
        /// giving the same axis.
        /// </summary>
        [DllImport("ceSDK.dll")]
        public static extern int cemMxIsDone(int numAxes, int[] axisList, ref int isDone);
        [DllImport("ceSDK.dll")]
        public static extern int cemMxMoveStart(int numAxes, int[] axisList, double[] distList);
        [DllImport("ceSDK.dll")]
        public static extern int cemMxMoveToStart(int numAxes, int[] axisList, double[] posList);
        /// <summary>
        /// The directions for a multi-axis velocity move are an int[] parallel to axisList, unlike
        /// the double[] distances and positions.
        /// </summary>
        [DllImport("ceSDK.dll")]
        public static extern int cemMxVMoveStart(int numAxes, int[] axisList, int[] dirList);
        [DllImport("ceSDK.dll")]
        public static extern int cemMxStop(int numAxes, int[] axisList, int isWaitComplete, int isBlocking);
        [DllImport("ceSDK.dll")]
        public static extern int cemMxStopEmg(int numAxes, int[] axisList);

        #endregion
        #region Motion: interpolation

        /// <summary>
        /// Groups axes of one node under mapIndex using two mask arguments. All later cemIx calls
        /// identify the group only by that mapIndex.
        /// </summary>
        [DllImport("ceSDK.dll")]
        public static extern int cemIxMapAxes(int mapIndex, int nodeId, int mapMask1, int mapMask2);
        [DllImport("ceSDK.dll")]
        public static extern int cemIxUnMap(int mapIndex);
        /// <summary>
        /// The interpolation speed pattern adds an int isVectorSpeed ahead of the mode and three
        /// doubles of cemCfgSpeedPattern.
        /// </summary>
        [DllImport("ceSDK.dll")]
        public static extern int cemIxSpeedPattern_Get(int mapIndex, ref int isVectorSpeed, ref int speedMode, ref double workSpeed, ref double accel, ref double decel);
        [DllImport("ceSDK.dll")]
        public static extern int cemIxSpeedPattern_Set(int mapIndex, int isVectorSpeed, int speedMode, double workSpeed, double accel, double decel);
        [DllImport("ceSDK.dll")]
        public static extern int cemIxIsDone(int mapIndex, ref int isDone);
        [DllImport("ceSDK.dll")]
        public static extern int cemIxStop(int mapIndex);
        [DllImport("ceSDK.dll")]
        public static extern int cemIxStopEmg(int mapIndex);
        /// <summary>
        /// The line calls pass distList or posList with no count, so the native side takes the
        /// number of entries from the mapped group. The array must therefore hold at least one
        /// entry per axis in that group.
        /// </summary>
        [DllImport("ceSDK.dll")]
        public static extern int cemIxLine(int mapIndex, double[] distList, int isBlocking);
        [DllImport("ceSDK.dll")]
        public static extern int cemIxLineStart(int mapIndex, double[] distList);
        [DllImport("ceSDK.dll")]
        public static extern int cemIxLineTo(int mapIndex, double[] posList, int isBlocking);
        [DllImport("ceSDK.dll")]
        public static extern int cemIxLineToStart(int mapIndex, double[] posList);
        /// <summary>
        /// The ArcA calls give the center as an offset and the ArcATo calls as absolute
        /// coordinates; both end on an angle.
        /// </summary>
        [DllImport("ceSDK.dll")]
        public static extern int cemIxArcA(int mapIndex, double xCentOffset, double yCentOffset, double endAngle, int isBlocking);
        [DllImport("ceSDK.dll")]
        public static extern int cemIxArcAStart(int mapIndex, double xCentOffset, double yCentOffset, double endAngle);
        [DllImport("ceSDK.dll")]
        public static extern int cemIxArcATo(int mapIndex, double xCent, double yCent, double endAngle, int isBlocking);
        [DllImport("ceSDK.dll")]
        public static extern int cemIxArcAToStart(int mapIndex, double xCent, double yCent, double endAngle);
        /// <summary>
        /// The ArcP calls give an end point instead of an angle and add an int direction, again as
        /// offsets or as absolute values in the To forms.
        /// </summary>
        [DllImport("ceSDK.dll")]
        public static extern int cemIxArcP(int mapIndex, double xCentOffset, double yCentOffset, double xEndPointDist, double yEndPointDist, int direction, int isBlocking);
        [DllImport("ceSDK.dll")]
        public static extern int cemIxArcPStart(int mapIndex, double xCentOffset, double yCentOffset, double xEndPointDist, double yEndPointDist, int direction);
        [DllImport("ceSDK.dll")]
        public static extern int cemIxArcPTo(int mapIndex, double xCent, double yCent, double xEnd, double yEnd, int direction, int isBlocking);
        [DllImport("ceSDK.dll")]
        public static extern int cemIxArcPToStart(int mapIndex, double xCent, double yCent, double xEnd, double yEnd, int direction);
        /// <summary>
        /// The Arc3P calls take two points as four doubles plus an end angle. The To and plain
        /// forms share this parameter list exactly.
        /// </summary>
        [DllImport("ceSDK.dll")]
        public static extern int cemIxArc3P(int mapIndex, double p2x, double p2y, double p3x, double p3y, double endAngle, int isBlocking);
        [DllImport("ceSDK.dll")]
        public static extern int cemIxArc3PStart(int mapIndex, double p2x, double p2y, double p3x, double p3y, double endAngle);
        [DllImport("ceSDK.dll")]
        public static extern int cemIxArc3PTo(int mapIndex, double p2x, double p2y, double p3x, double p3y, double endAngle, int isBlocking);
        [DllImport("ceSDK.dll")]
        public static extern int cemIxArc3PToStart(int mapIndex, double p2x, double p2y, double p3x, double p3y, double endAngle);

        #endregion
        #region Motion: list motion

        /// <summary>
        /// List motion is addressed by lmIndex, with one mapMask here instead of the two masks of
        /// cemIxMapAxes.
        /// </summary>
        [DllImport("ceSDK.dll")]
        public static extern int cemLmBeginList(int lmIndex, int nodeId, int mapMask);
        [DllImport("ceSDK.dll")]
        public static extern int cemLmEndList(int lmIndex);
        [DllImport("ceSDK.dll")]
        public static extern int cemLmStart(int lmIndex);
        /// <summary>
        /// Unlike cemLmStart and cemLmEndList, the stop takes a stop mode plus wait and blocking
        /// flags.
        /// </summary>
        [DllImport("ceSDK.dll")]
        public static extern int cemLmStop(int lmIndex, int stopMode, int isWaitComplete, int isBlocking);

        #endregion
        #region Motion: master/slave

        /// <summary>
        /// A slave is registered with a maximum speed and an inverse flag, and unregistered by axis
        /// alone.
        /// </summary>
        [DllImport("ceSDK.dll")]
        public static extern int cemMsRegisterSlave(int axis, double maxSpeed, int isInverse);
        [DllImport("ceSDK.dll")]
        public static extern int cemMsUnregisterSlave(int axis);
        [DllImport("ceSDK.dll")]
        public static extern int cemMsCheckSlaveState(int axis, ref int slaveState);
        /// <summary>
        /// The master axis of a slave is read back through a ref int, and the slave state is read
        /// through cemMsCheckSlaveState.
        /// </summary>
        [DllImport("ceSDK.dll")]
        public static extern int cemMsMasterAxis_Get(int axis, ref int masterAxis);

        #endregion
        #region Motion: status

        /// <summary>
        /// Counts are ints while positions and speeds are doubles. source and target pick which
        /// counter is read or written.
        /// </summary>
        [DllImport("ceSDK.dll")]
        public static extern int cemStCount_Get(int axis, int source, ref int count);
        [DllImport("ceSDK.dll")]
        public static extern int cemStCount_Set(int axis, int target, int count);
        [DllImport("ceSDK.dll")]
        public static extern int cemStPosition_Get(int axis, int source, ref double position);
        [DllImport("ceSDK.dll")]
        public static extern int cemStPosition_Set(int axis, int target, double position);
        [DllImport("ceSDK.dll")]
        public static extern int cemStSpeed_Get(int axis, int source, ref double speed);
        /// <summary>
        /// mioStates is one int whose low bits are the MioState members, member n being bit n. For
        /// example, ceIOST_BIT03 is set when (mioStates &gt;&gt; 3) &amp; 1 is 1, which is mask 8.
        /// </summary>
        [DllImport("ceSDK.dll")]
        public static extern int cemStReadMioStatuses(int axis, ref int mioStates);
        [DllImport("ceSDK.dll")]
        public static extern int cemStReadMotionState(int axis, ref int motionState);

        #endregion
        #region Types

        /// <summary>Motion module of a node.</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TMotModuleInfo
        {
            /// <summary>
            /// Three sequential ints with no padding, so the struct is 12 bytes. The native layout
            /// must match field for field.
            /// </summary>
            public int nModuleNumber;
            public int nModuleType;
            public int nMotChannelCount;
        }

        /// <summary>I/O module of a node (DIO, AI, AO, CNT) or slave module of a CNET master.</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TModuleInfo
        {
            /// <summary>
            /// Same 12-byte layout as TMotModuleInfo, with a channel count in the last field.
            /// </summary>
            public int nModuleNumber;
            public int nModuleType;
            public int nChannelCount;
        }

        /// <summary>CNET master module; CNetModule holds 32 entries (SizeConst = 32), nTotalCNetModule of them valid.</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TCNetMasterModuleInfo
        {
            /// <summary>
            /// Two ints followed by 32 inline 12-byte TModuleInfo entries gives 8 + 384 = 392 bytes
            /// per CNET master.
            /// </summary>
            public int nModuleNumber;
            public int nTotalCNetModule;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public TModuleInfo[] CNetModule;
        }

        /// <summary>
        /// One node. MotModule, DIOModule, AIModule, AOModule and CNTModule hold 16 entries each
        /// (SizeConst = 16), CNETMasterModule 4 entries (SizeConst = 4); the Total* counts give the
        /// valid entries.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TNodeInfo
        {
            /// <summary>
            /// Seven ints take 28 bytes, five arrays of 16 entries of 12 bytes take 960, and four
            /// 392-byte CNET masters take 1568, giving 2556 bytes per node. Reordering or resizing
            /// any field shifts every offset after it.
            /// </summary>
            public int ID;
            public int TotalMotModule;
            public int TotalDIOModule;
            public int TotalAIModule;
            public int TotalAOModule;
            public int TotalCNTModule;
            public int TotalCNETMasterModule;
            /// <summary>
            /// MotModule starts at byte 28, right after the seven counts.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public TMotModuleInfo[] MotModule;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public TModuleInfo[] DIOModule;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public TModuleInfo[] AIModule;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public TModuleInfo[] AOModule;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public TModuleInfo[] CNTModule;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public TCNetMasterModuleInfo[] CNETMasterModule;
        }

        /// <summary>All nodes found by the last search; Node holds 16 entries (SizeConst = 16), index n &lt; resultNode of ceGnSearchDevice.</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TNodeInformation
        {
            /// <summary>
            /// 16 nodes of 2556 bytes make the whole struct 40896 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public TNodeInfo[] Node;
        }

        /// <summary>
        /// Bits of the cemStReadMioStatuses word, in bit order (member n = bit n). Only the member
        /// count (10) is used by the callers; the names are placeholders.
        /// </summary>
        public enum MioState
        {
            /// <summary>
            /// The members take the default values 0 through 9, so each value is also the bit index
            /// it names.
            /// </summary>
            ceIOST_BIT00, ceIOST_BIT01, ceIOST_BIT02, ceIOST_BIT03, ceIOST_BIT04,
            ceIOST_BIT05, ceIOST_BIT06, ceIOST_BIT07, ceIOST_BIT08, ceIOST_BIT09
        }

        #endregion
    }
}
