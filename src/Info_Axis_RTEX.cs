/*
 * Connects one motion axis of an RTEX device to the Info_Axis_NemoBase contract. Each property and
 * command is forwarded to SafeNativeMethods with the device ID from motInfo and this axis's ID.
 * Configuration getters keep two-slot caches: slot 0 holds the latest value and slot 1 the value
 * from before the read, and a SETUPCHANGE entry is logged only when the two differ. Setters write
 * to the device and update slot 0 only when the native call returns 0. Polled status reads log at
 * ALL and commands at CMD, while the shared errorCode field keeps the latest native result except
 * where a getter uses a local code.
 */
using System;

using ElvaVia.RTEX;


namespace ElvaVia
{
    /// <summary>
    /// Declares no fields of its own. Every cache array, errorCode, axisName and the app* copies it
    /// reads and writes are inherited, so their sizes and starting values come from the base class.
    /// </summary>
    public class Info_Axis_RTEX : Info_Axis_NemoBase
    {
        /// <summary>
        /// Passes both arguments straight to the base class and does nothing else. motInfo.ID then
        /// serves as the device ID in every native call below, paired with this axis's ID.
        /// </summary>
        public Info_Axis_RTEX(Info_Mot motInfo, AInfo info) : base(motInfo, info)
        {
        }

        /// <summary>
        /// Left empty, so constructing the axis sends nothing to the device. Each cache keeps its
        /// inherited starting value until the first get of that property refreshes it.
        /// </summary>
        protected override void Init()
        {
        }
        #region SpeedPattern
        /// <summary>
        /// Get SpeedPattern
        /// </summary>
        public override void GetSpeedPattern()
        {
            try
            {
                // Fills axisSpeedMode and the first five axisSpeed entries by ref, in the order
                // the log labels them: work speed, accel, decel, init speed, end speed.
                // SetSpeedPattern sends these same fields back, so a caller can read the pattern,
                // change one entry and then set it.
                errorCode = SafeNativeMethods.CfgGetSpeedPattern(motInfo.ID, ID, ref axisSpeedMode, 
                                                                                    ref axisSpeed[0], 
                                                                                    ref axisSpeed[1], 
                                                                                    ref axisSpeed[2], 
                                                                                    ref axisSpeed[3], 
                                                                                    ref axisSpeed[4]);
                // Logs at ALL on every call, because this is a plain read with no change
                // detection. The config getters further down log only when a value differs from
                // the previous poll.
                Log.Add(new LogInfo(axisName, "CfgGetSpeedPattern",
                        string.Format("deviceID : {0}. axisID : {1}. speedMode : {2}. workSpeed : {3}. accel : {4}. decel : {5}. initSpeed : {6}. endSpeed : {7}",
                                        motInfo.ID, ID, 
                                        axisSpeedMode,
                                        axisSpeed[0],
                                        axisSpeed[1],
                                        axisSpeed[2],
                                        axisSpeed[3],
                                        axisSpeed[4]),
                                        errorCode,
                                        LogLevel.ALL));
            }
            catch (Exception e)
            {
                // The exception is logged and swallowed, so the caller gets no return signal. The
                // speed fields keep whatever the native call had written before the failure, if
                // anything.
                Log.Add(new LogInfo(axisName, "SpeedPattern_Get", e));
            }
        }

        /// <summary>
        /// Set SpeedPattern
        /// </summary>
        public override void SetSpeedPattern()
        {
            try
            {
                // Sends the mode and the five speed entries exactly as they stand in the fields,
                // with no range checks here. On a nonzero result the fields still hold the
                // attempted values; only errorCode and the log record the refusal.
                errorCode = SafeNativeMethods.CfgSetSpeedPattern(motInfo.ID, ID, axisSpeedMode,
                                                                                 axisSpeed[0],
                                                                                 axisSpeed[1],
                                                                                 axisSpeed[2],
                                                                                 axisSpeed[3],
                                                                                 axisSpeed[4]);

                // This path does not copy the pattern into appSpeedMode and appSpeed, and it does
                // not call Axes.AxisSpeedChange. Only SetSpeedPattern_T does both, so code that
                // relies on that notification sees only time-based writes.
                Log.Add(new LogInfo(axisName, "CfgSetSpeedPattern",
                        string.Format("deviceID = {0}. speedMode = {1}. workSpeed = {2}. accel = {3}. decel = {4}. init = {5}. end = {6}",
                                        motInfo.ID,
                                        axisSpeedMode,
                                        axisSpeed[0],
                                        axisSpeed[1],
                                        axisSpeed[2],
                                        axisSpeed[3],
                                        axisSpeed[4]),
                                        errorCode,
                                        LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(axisName, "SpeedPattern_Set", e));
            }
        }

        /// <summary>
        /// Get SpeedPattern_T
        /// </summary>
        public override void GetSpeedPattern_T()
        {
            try
            {
                // Uses the same fields as GetSpeedPattern. In this time-based form, the log labels
                // entries 1 and 2 as accel and decel times rather than rates, so the two getters
                // overwrite each other's meaning for those slots.
                errorCode = SafeNativeMethods.CfgGetSpeedPattern_T(motInfo.ID, ID, ref axisSpeedMode,
                                                                                    ref axisSpeed[0],
                                                                                    ref axisSpeed[1],
                                                                                    ref axisSpeed[2],
                                                                                    ref axisSpeed[3],
                                                                                    ref axisSpeed[4]);


                // Logged at ALL like the other getter. The output labels let the log show which
                // interpretation of entries 1 and 2 was in effect when the read happened.
                Log.Add(new LogInfo(axisName, "CfgGetSpeedPattern_T",
                        string.Format("deviceID = {0}. speedMode = {1}. workSpeed = {2}. accelTime = {3}. decelTime = {4}. init = {5}. end = {6}",
                                        motInfo.ID,
                                        axisSpeedMode,
                                        axisSpeed[0],
                                        axisSpeed[1],
                                        axisSpeed[2],
                                        axisSpeed[3],
                                        axisSpeed[4]),
                                        errorCode,
                                        LogLevel.ALL));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(axisName, "GetSpeedPattern_T", e));
            }
        }

        /// <summary>
        /// Set SpeedPattern_T
        /// </summary>
        public override void SetSpeedPattern_T()
        {
            try
            {
                // Writes the time-based pattern from the same shared fields. Call
                // GetSpeedPattern_T first, or fill all five entries, so that no stale rate values
                // from the other pattern form are sent.
                errorCode = SafeNativeMethods.CfgSetSpeedPattern_T(motInfo.ID, ID, axisSpeedMode,
                                                                                 axisSpeed[0],
                                                                                 axisSpeed[1],
                                                                                 axisSpeed[2],
                                                                                 axisSpeed[3],
                                                                                 axisSpeed[4]);


                // Logged at CMD because it changes device setup. The logged values are the ones
                // sent, not a read-back from the device.
                Log.Add(new LogInfo(axisName, "CfgSetSpeedPattern_T",
                        string.Format("deviceID = {0}. speedMode = {1}. workSpeed = {2}. accelTime = {3}. decelTime = {4}. init = {5}. end = {6}",
                                        motInfo.ID,
                                        axisSpeedMode,
                                        axisSpeed[0],
                                        axisSpeed[1],
                                        axisSpeed[2],
                                        axisSpeed[3],
                                        axisSpeed[4]),
                                        errorCode,
                                        LogLevel.CMD));

                // Nothing checks errorCode before this step. The app copies and the notification
                // therefore run for any native result, for example a result of 3, and only an
                // exception skips them.
                appSpeedMode = axisSpeedMode;
                // Copies six entries, indices 0 through 5, although the native call used only
                // indices 0 through 4. Both arrays must therefore have at least six slots, or the
                // loop throws into the catch below.
                for (int i = 0; i < 6; i++)
                    appSpeed[i] = axisSpeed[i];

                // Runs after the copies, so whatever Axes.AxisSpeedChange triggers already sees
                // the new appSpeedMode and appSpeed values.
                Axes.AxisSpeedChange();
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(axisName, "SetSpeedPattern_T", e));
            }
        }
        #endregion

        #region Basic
        /// <summary>
        /// Get or Set servoOn State. 
        /// </summary>
        public override bool IsServoOn
        {
            // This accessor has no try block. An exception from the native call reaches the caller
            // instead of being logged here.
            get
            {
                // Moves the last known state into slot 1 before polling. The comparison below then
                // detects a transition since the previous read or successful set.
                servoOnState[1] = servoOnState[0];

                // The raw int lands in tempServoOn, and errorCode is overwritten on every poll.
                // Reading IsServoOn therefore replaces the result of the last command.
                errorCode = SafeNativeMethods.GnGetServoOn(motInfo.ID, ID, ref tempServoOn);
                // Only an exact 1 counts as on. A reading of 0, or any other value such as 2, is
                // reported as false.
                servoOnState[0] = (tempServoOn == 1);

                // Logs only on a transition, for example False → True, so steady polling of a
                // servo that stays on adds nothing to the log.
                if (servoOnState[0] != servoOnState[1])
                    Log.Add(new LogInfo(axisName,
                        "GnGetServoOn",
                        string.Format("deviceID : {0}. axisID : {1}. isOn : {2} → {3}", motInfo.ID, ID, servoOnState[1], servoOnState[0]),
                        errorCode,
                        LogLevel.SETUPCHANGE));

                return servoOnState[0];
            }
            set
            {
                // The bool is mapped to 1 for on and 0 for off before the call.
                errorCode = SafeNativeMethods.GnSetServoOn(motInfo.ID, ID, value ? 1 : 0);
                Log.Add(new LogInfo(axisName,
                    "GnSetServoOn",
                    string.Format("deviceID : {0}. axisID : {1}. isOn : {2}", motInfo.ID, ID, value),
                    errorCode,
                    LogLevel.CMD));

                // Both slots stay unchanged on failure, so the next get compares against the real
                // previous state. On success, setting true after false gives [0]=true and
                // [1]=false. The next get then shifts true into [1], reads 1 and logs nothing.
                if (errorCode == 0)
                {
                    servoOnState[1] = servoOnState[0];
                    servoOnState[0] = value;
                }
            }
        }

        /// <summary>
        /// Get mio state.
        /// </summary>
        public override int MioState
        {
            get
            {
                try
                {
                    // A local code is used here, so polling MioState leaves the shared errorCode
                    // from the last command untouched.
                    int tempErrorCode = 0;

                    // Fills the mioState field by ref. The field is returned even after an
                    // exception, so the caller then sees the previous reading.
                    tempErrorCode = SafeNativeMethods.StReadMioStatuses(motInfo.ID, ID, ref mioState);

                    // Logged at ALL on every poll, with the raw status value and no decoding of
                    // its bits here.
                    Log.Add(new LogInfo(axisName,
                    "StReadMioStatuses",
                        string.Format("deviceID = {0}. mioState = {1}", motInfo.ID, mioState),
                        tempErrorCode, LogLevel.ALL));
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get", e));
                }
                return mioState;
            }
        }

        /// <summary>
        /// Get motor status.
        /// </summary>
        public override int MotorState
        {
            get
            {
                try
                {
                    // Reads into slot 1 of motorState, and this accessor never touches slot 0.
                    errorCode = SafeNativeMethods.StSxReadMotionState(motInfo.ID, ID, ref motorState[1]);

                    Log.Add(new LogInfo(axisName, "StSxReadMotionState",
                        string.Format("deviceID = {0}. motorState = {1}", motInfo.ID, motorState[1]),
                        errorCode, LogLevel.ALL));

                    // A nonzero native result replaces the state, so the caller receives the error
                    // code as the MotorState value. For example, a result of 7 makes this getter
                    // return 7.
                    if (errorCode != 0)
                        motorState[1] = errorCode;
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get", e));
                }
                return motorState[1];
            }
        }
        #endregion

        #region Unit
        /// <summary>
        /// Get or Set unitDistance. PARAM[22]. 
        /// pulse per mm
        /// </summary>
        public override double UnitDistance
        {
            get
            {
                try
                {
                    // Keeps the read result local, so polling UnitDistance does not change the
                    // shared errorCode.
                    int tempErrorCode = 0;

                    // Shifts the current value into slot 1 so the double comparison below can spot
                    // any change. Even a tiny difference, such as 1000 versus 1000.5, triggers a
                    // SETUPCHANGE entry.
                    unitDistance[1] = unitDistance[0];
                    tempErrorCode = SafeNativeMethods.CfgGetUnitDist(motInfo.ID, ID, ref unitDistance[0]);

                    if (unitDistance[1] != unitDistance[0])
                        Log.Add(new LogInfo(axisName,
                            "CfgGetUnitDist",
                            string.Format("deviceID = {0}. unitDistance = {1} → {2}", motInfo.ID, unitDistance[1], unitDistance[0]),
                            tempErrorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "UnitDistance_Get", e));
                }
                return unitDistance[0];
            }
            set
            {
                try
                {
                    // Sends the new value straight to the device. The cache in slot 0 changes only
                    // on success, and slot 1 is left for the next get to shift.
                    errorCode = SafeNativeMethods.CfgSetUnitDist(motInfo.ID, ID, value);
                    Log.Add(new LogInfo(axisName,
                        "CfgSetUnitDist",
                        string.Format("deviceID = {0}. unitDistance = {1}", motInfo.ID, value),
                        errorCode, LogLevel.CMD));

                    if (errorCode == 0)
                        unitDistance[0] = value;
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "UnitDistance_Set", e));
                }
            }
        }  
        
        /// <summary>
        /// Got or Set unitSpeed. PARAM[23]. 
        /// unit per millisecond
        /// </summary>
        public override double UnitSpeed
        {
            get
            {
                try
                {
                    // Unlike UnitDistance, this getter writes the shared errorCode, so reading
                    // UnitSpeed overwrites the result of the last command.
                    unitSpeed[1] = unitSpeed[0];
                    errorCode = SafeNativeMethods.CfgGetUnitSpeed(motInfo.ID, ID, ref unitSpeed[0]);

                    if (unitSpeed[1] != unitSpeed[0])
                        Log.Add(new LogInfo(axisName,
                            "CfgGetUnitSpeed",
                            string.Format("deviceID = {0}. unitSpeed = {1} → {2}", motInfo.ID, unitSpeed[1], unitSpeed[0]),
                            errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "UniSpeed_Get", e));
                }
                return unitSpeed[0];
            }
            set
            {
                try
                {

                    // On a nonzero result, slot 0 keeps the earlier value, so the next get
                    // compares against the last confirmed unit speed.
                    errorCode = SafeNativeMethods.CfgSetUnitSpeed(motInfo.ID, ID, value);
                    Log.Add(new LogInfo(axisName,
                        "CfgSetUnitSpeed",
                        string.Format("deviceID = {0}. unitSpeed = {1}", motInfo.ID, value),
                        errorCode, LogLevel.CMD));

                    if (errorCode == 0)
                        unitSpeed[0] = value;
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "UniSpeed_Set", e));
                }
            }
        }
        #endregion

        #region Position & Speed
        /// <summary>
        /// Get or Set CommandPosition.
        /// </summary>
        public override double CommandPosition
        {
            get
            {
                try
                {
                    // Source index 0 selects the command position here, and FeedbackPosition uses
                    // 1 in the same call. The result goes into commandPosition, which is returned
                    // even after an exception.
                    errorCode = SafeNativeMethods.StGetPosition(motInfo.ID, ID, 0, ref commandPosition);
                    Log.Add(new LogInfo(axisName, "StGetPosition",
                        string.Format("deviceID = {0}. source : 0. commandPosition = {1}", motInfo.ID, commandPosition),
                        errorCode, LogLevel.ALL));
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "commandPosition_Get", e));
                }
                return commandPosition;
            }
            set
            {
                try
                {
                    // Writes the command position with source 0. The cached field changes only on
                    // success, so a refused write leaves the previous reading until the next get.
                    errorCode = SafeNativeMethods.StSetPosition(motInfo.ID, ID, 0, value);
                    Log.Add(new LogInfo(axisName, "StSetPosition",
                        string.Format("deviceID = {0}. source : 0. commandPosition = {1}", motInfo.ID, value),
                        errorCode, LogLevel.CMD));

                    if (errorCode == 0)
                        commandPosition = value;
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "commandPosition_Set", e));
                }
            }
        }

        /// <summary>
        /// Get or Set FeedbackPosition.
        /// </summary>
        public override double FeedbackPosition
        {
            get
            {
                try
                {
                    // Same call as CommandPosition with source 1. This read is logged at ALL on
                    // every poll, so frequent polling grows the log quickly.
                    errorCode = SafeNativeMethods.StGetPosition(motInfo.ID, ID, 1, ref feedbackPosition);
                    Log.Add(new LogInfo(axisName, "StGetPosition",
                        string.Format("deviceID = {0}. source : 1. feedbackPosition = {1}", motInfo.ID, feedbackPosition),
                        errorCode, LogLevel.ALL));
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "feedbackPosition_Get", e));
                }
                return feedbackPosition;
            }
            set
            {
                try
                {
                    // Writes the feedback position with source 1, and the cache follows only on a
                    // 0 result.
                    errorCode = SafeNativeMethods.StSetPosition(motInfo.ID, ID, 1, value);
                    Log.Add(new LogInfo(axisName, "StGetPosition",
                        string.Format("deviceID = {0}. source : 1. feedbackPosition = {1}", motInfo.ID, value),
                        errorCode, LogLevel.CMD));

                    if (errorCode == 0)
                        feedbackPosition = value;
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "feedbackPosition_Set", e));
                }
            }
        }

        /// <summary>
        /// Get or Set CommandCount.
        /// </summary>
        public override int CommandCount
        {
            get
            {
                try
                {
                    // Integer counterpart of the position read, with source 0 selecting the
                    // command count.
                    errorCode = SafeNativeMethods.StGetCount(motInfo.ID, ID, 0, ref commandCount);
                    Log.Add(new LogInfo(axisName, "StGetCount",
                        string.Format("deviceID = {0}. source : 0. commandCount = {1}", motInfo.ID, commandCount),
                        errorCode, LogLevel.ALL));
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "commandCount_Get", e));
                }
                return commandCount;
            }
            set
            {
                try
                {
                    // Sets the command count with source 0. The commandCount field is updated only
                    // when the device accepts the value.
                    errorCode = SafeNativeMethods.StSetCount(motInfo.ID, ID, 0, value);
                    Log.Add(new LogInfo(axisName, "StSetCount",
                        string.Format("deviceID = {0}. source : 0. commandCount = {1}", motInfo.ID, value),
                        errorCode, LogLevel.CMD));

                    if (errorCode == 0)
                        commandCount = value;
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "commandCount_Set", e));
                }
            }
        }

        /// <summary>
        /// Get or Set FeedbackCount.
        /// </summary>
        public override int FeedbackCount
        {
            get
            {
                try
                {
                    // Source 1 selects the feedback count and fills feedbackCount by ref.
                    errorCode = SafeNativeMethods.StGetCount(motInfo.ID, ID, 1, ref feedbackCount);
                    Log.Add(new LogInfo(axisName, "cemStCount_Get",
                        string.Format("deviceID = {0}. source : 1. feedbackCount = {1}", motInfo.ID, feedbackCount),
                        errorCode, LogLevel.ALL));
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "feedbackCount_Get", e));
                }
                return feedbackCount;
            }
            set
            {
                try
                {
                    // Writes the feedback count with source 1. On failure the field keeps its last
                    // read or set value.
                    errorCode = SafeNativeMethods.StSetCount(motInfo.ID, ID, 1, value);
                    Log.Add(new LogInfo(axisName, "cemStCount_Set",
                        string.Format("deviceID = {0}. source : 1. feedbackCount = {1}", motInfo.ID, value),
                        errorCode, LogLevel.CMD));

                    if (errorCode == 0)
                        feedbackCount = value;
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "feedbackCount_Set", e));
                }
            }
        }

        /// <summary>
        /// Get CommandSpeed.
        /// </summary>
        public override double CommandSpeed
        {
            get
            {
                try
                {
                    // Read-only, with no setter. Source 0 gives the command speed, and the value
                    // is returned even when the call threw.
                    errorCode = SafeNativeMethods.StGetSpeed(motInfo.ID, ID, 0, ref commandSpeed);
                    Log.Add(new LogInfo(axisName, "StGetSpeed",
                        string.Format("deviceID = {0}. source : 0. commandSpeed = {1}", motInfo.ID, commandSpeed),
                        errorCode, LogLevel.ALL));
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "commandSpeed_Get", e));
                }
                return commandSpeed;
            }
        }

        /// <summary>
        /// Get FeedbackSpeed.
        /// </summary>
        public override double FeedbackSpeed
        {
            get
            {
                try
                {
                    // Source 1 gives the feedback speed. Each poll overwrites errorCode and adds
                    // an ALL-level log entry.
                    errorCode = SafeNativeMethods.StGetSpeed(motInfo.ID, ID, 1, ref feedbackSpeed);
                    Log.Add(new LogInfo(axisName, "StGetSpeed",
                        string.Format("deviceID = {0}. source : 1. feedbackSpeed = {1}", motInfo.ID, feedbackSpeed),
                        errorCode, LogLevel.ALL));
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "feedbackSpeed_Get", e));
                }
                return feedbackSpeed;
            }
        }
        #endregion

        #region Motion Signals
        /// <summary>
        /// Get or Set EL_N(Plus EL) Logic. PARAM[18].2
        /// </summary>
        public override int EL_N_Logic
        {
            get
            {
                try
                {
                    // A local code keeps the shared errorCode unchanged while polling this logic
                    // setting.
                    int tempErrorCode = 0;

                    logic_NEL[1] = logic_NEL[0];
                    // Property ID 1 is paired with the NEL logic here. The other getters use 0 for
                    // PEL, 2 for ORG logic, 3 for the EL stop mode and 4 for the in-position
                    // enable.
                    tempErrorCode = SafeNativeMethods.CfgGetMioProperty(motInfo.ID, ID, 1, ref logic_NEL[0]);

                    if (logic_NEL[1] != logic_NEL[0])
                        Log.Add(new LogInfo(axisName, "CfgGetMioProperty",
                            string.Format("deviceID = {0}. propID = NEL_LOGIC. propVal = {1} → {2}", motInfo.ID, logic_NEL[1], logic_NEL[0]),
                            tempErrorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(NEL_LOGIC)", e));
                }
                return logic_NEL[0];
            }
            set
            {
                try
                {
                    // Only property 1 is written to the device.
                    errorCode = SafeNativeMethods.CfgSetMioProperty(motInfo.ID, ID, 1, value);
                    Log.Add(new LogInfo(axisName, "CfgSetMioProperty",
                        string.Format("deviceID = {0}. propID = NEL_LOGIC. propVal = {1}", motInfo.ID, value),
                        errorCode, LogLevel.CMD));

                    // On success, both the NEL and PEL caches take the value, although the device
                    // received only property 1. The next EL_P_Logic get compares its fresh reading
                    // of property 0 against this copied value and logs a setup change if the two
                    // differ.
                    if (errorCode == 0)
                    {
                        logic_NEL[0] = value;
                        logic_PEL[0] = logic_NEL[0];
                    }
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(NEL_LOGIC)", e));
                }
            }
        }

        /// <summary>
        /// Get or Set EL_P(Minus EL) Logic. PARAM[18].3
        /// </summary>
        public override int EL_P_Logic
        {
            get
            {
                try
                {
                    int tempErrorCode = 0;

                    logic_PEL[1] = logic_PEL[0];
                    // Property ID 0 is paired with PEL logic, with the same local-code and
                    // change-log pattern as EL_N_Logic.
                    tempErrorCode = SafeNativeMethods.CfgGetMioProperty(motInfo.ID, ID, 0, ref logic_PEL[0]);

                    if (logic_PEL[1] != logic_PEL[0])
                        Log.Add(new LogInfo(axisName, "CfgGetMioProperty",
                            string.Format("deviceID = {0}. propID = PEL_LOGIC. propVal = {1} → {2}", motInfo.ID, logic_PEL[1], logic_PEL[0]),
                            tempErrorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(PEL_LOGIC)", e));
                }
                return logic_PEL[0];
            }
            set
            {
                try
                {
                    // Writes property 0 only, and the result becomes the shared errorCode.
                    errorCode = SafeNativeMethods.CfgSetMioProperty(motInfo.ID, ID, 0, value);
                    Log.Add(new LogInfo(axisName, "CfgSetMioProperty",
                        string.Format("deviceID = {0}. propID = PEL_LOGIC. propVal = {1}", motInfo.ID, value),
                        errorCode, LogLevel.CMD));

                    // Mirrors the EL_N_Logic setter: on success, both logic caches take the value,
                    // so the next EL_N_Logic get logs a change if the device's property 1 differs.
                    if (errorCode == 0)
                    {
                        logic_PEL[0] = value;
                        logic_NEL[0] = logic_PEL[0];
                    }
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(PEL_LOGIC)", e));
                }
            }
        }

        /// <summary>
        /// Get or Set EL Stop mode. PARAM[18].4
        /// <para>1 = decelStop, else = emgStop</para>
        /// </summary>
        public override int EL_StopMode
        {
            get
            {
                try
                {
                    int tempErrorCode = 0;

                    mode_EL[1] = mode_EL[0];
                    // Property 3 holds the EL stop mode. The change is logged only when slot 0
                    // differs from the value before this poll.
                    tempErrorCode = SafeNativeMethods.CfgGetMioProperty(motInfo.ID, ID, 3, ref mode_EL[0]);

                    if (mode_EL[1] != mode_EL[0])
                        Log.Add(new LogInfo(axisName, "CfgGetMioProperty",
                            string.Format("deviceID = {0}. propID = EL_MODE. propVal = {1} → {2}", motInfo.ID, mode_EL[1], mode_EL[0]),
                            tempErrorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(EL_MODE)", e));
                }
                return mode_EL[0];
            }
            set
            {
                try
                {
                    // Writes property 3, with the cache following only a 0 result.
                    errorCode = SafeNativeMethods.CfgSetMioProperty(motInfo.ID, ID, 3, value);
                    Log.Add(new LogInfo(axisName, "CfgSetMioProperty",
                        string.Format("deviceID = {0}. propID = EL_MODE. propVal = {1}", motInfo.ID, value),
                        errorCode, LogLevel.CMD));

                    if (errorCode == 0)
                        mode_EL[0] = value;
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(EL_MODE)", e));
                }
            }
        }

        /// <summary>
        /// Get or Set position is by inposition. PARAM[18].6
        /// </summary>
        public override int Inposition_Enable
        {
            get
            {
                try
                {
                    int tempErrorCode = 0;

                    enable_INP[1] = enable_INP[0];
                    // Property 4 holds the in-position enable, read with a local code so the
                    // shared errorCode is kept.
                    tempErrorCode = SafeNativeMethods.CfgGetMioProperty(motInfo.ID, ID, 4, ref enable_INP[0]);

                    if (enable_INP[1] != enable_INP[0])
                        Log.Add(new LogInfo(axisName, "CfgGetMioProperty",
                            string.Format("deviceID = {0}. propID = INP_EN. propVal = {1} → {2}", motInfo.ID, enable_INP[1], enable_INP[0]),
                            tempErrorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(INP_Enable)", e));
                }
                return enable_INP[0];
            }
            set
            {
                try
                {
                    // Writes property 4. A refused value leaves enable_INP[0] as it was.
                    errorCode = SafeNativeMethods.CfgSetMioProperty(motInfo.ID, ID, 4, value);
                    Log.Add(new LogInfo(axisName, "CfgSetMioProperty",
                        string.Format("deviceID = {0}. propID = INP_EN. propVal = {1}", motInfo.ID, value),
                        errorCode, LogLevel.CMD));

                    if (errorCode == 0)
                        enable_INP[0] = value;
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(INP_Enable)", e));
                }
            }
        }

        /// <summary>
        /// Get or Set Origin Logic. PARAM[18].0
        /// </summary>
        public override int ORG_Logic
        {
            get
            {
                try
                {
                    int tempErrorCode = 0;

                    logic_ORG[1] = logic_ORG[0];
                    // Property 2 holds the origin logic, and a changed reading is logged at
                    // SETUPCHANGE.
                    tempErrorCode = SafeNativeMethods.CfgGetMioProperty(motInfo.ID, ID, 2, ref logic_ORG[0]);

                    if (logic_ORG[1] != logic_ORG[0])
                        Log.Add(new LogInfo(axisName, "CfgGetMioProperty",
                            string.Format("deviceID = {0}. propID = ORG_LOGIC. propVal = {1} → {2}", motInfo.ID, logic_ORG[1], logic_ORG[0]),
                        tempErrorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(ORG_Logic)", e));
                }
                return logic_ORG[0];
            }
            set
            {
                try
                {
                    // Writes property 2 and updates logic_ORG[0] only when the device accepts it.
                    errorCode = SafeNativeMethods.CfgSetMioProperty(motInfo.ID, ID, 2, value);
                    Log.Add(new LogInfo(axisName, "CfgSetMioProperty",
                        string.Format("deviceID = {0}. propID = ORG_LOGIC. propVal = {1}", motInfo.ID, value),
                        errorCode, LogLevel.CMD));

                    if (errorCode == 0)
                        logic_ORG[0] = value;
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(ORG_Logic)", e));
                }
            }
        }
        #endregion

        #region Soft limit
        /// <summary>
        /// Get or Set Soft Limit Enable input.
        /// Overwrite RingCounter enable.
        /// </summary>
        public override int SoftLimit_Enable
        {
            get
            {
                try
                {
                    int tempErrorCode = 0;

                    softLimit_Enable[1] = softLimit_Enable[0];
                    // One native call refreshes all three soft-limit caches, but only the enable
                    // history is shifted. The change log here therefore fires for enable changes
                    // only, even though its text also shows the current N and P limits.
                    tempErrorCode = SafeNativeMethods.CfgGetSoftLimit(motInfo.ID, ID, ref softLimit_Enable[0],
                                                                                      ref softLimit_N[0],
                                                                                      ref softLimit_P[0]);

                    if (softLimit_Enable[1] != softLimit_Enable[0])
                        Log.Add(new LogInfo(axisName, "CfgGetSoftLimit",
                            string.Format("deviceID = {0}. softLimitEnable = {1} → {2}. softLimitN = {3}, softLimitP = {4}",
                            motInfo.ID, softLimit_Enable[1], softLimit_Enable[0], softLimit_N[0], softLimit_P[0]),
                            tempErrorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "SoftLimitEnable_Get", e));
                }
                return softLimit_Enable[0];
            }
            set
            {
                try
                {
                    // Sends the new enable together with whatever slot 0 holds for N and P.
                    // Reading SoftLimit_N and SoftLimit_P first makes the write carry the device's
                    // current limits rather than older cached ones.
                    errorCode = SafeNativeMethods.CfgSetSoftLimit(motInfo.ID, ID, value,
                                                                                  softLimit_N[0],
                                                                                  softLimit_P[0]);

                    Log.Add(new LogInfo(axisName, "CfgSetSoftLimit",
                        string.Format("deviceID = {0}. softLimitEnable = {1}. softLimitN = {2}, softLimitP = {3}",
                        motInfo.ID, value, softLimit_N[0], softLimit_P[0]),
                        errorCode,
                        LogLevel.CMD));

                    if (errorCode == 0)
                        softLimit_Enable[0] = value;
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "SoftLimitEnable_Set", e));
                }
            }

        }

        /// <summary>
        /// Get or Set Soft Limit minus Distance.
        /// </summary>
        public override double SoftLimit_N
        {
            get
            {
                try
                {
                    int tempErrorCode = 0;

                    softLimit_N[1] = softLimit_N[0];
                    // Refreshes enable and P in slot 0 without shifting their slot 1. A change in
                    // those two picked up here is therefore absorbed silently, and their own
                    // getters later see no difference to log.
                    tempErrorCode = SafeNativeMethods.CfgGetSoftLimit(motInfo.ID, ID, ref softLimit_Enable[0],
                                                                                      ref softLimit_N[0],
                                                                                      ref softLimit_P[0]);

                    if (softLimit_N[1] != softLimit_N[0])
                        Log.Add(new LogInfo(axisName, "CfgGetSoftLimit",
                            string.Format("deviceID = {0}. softLimitEnable = {1}. softLimitN = {2}  → {3}, softLimitP = {4}",
                            motInfo.ID, softLimit_Enable[0], softLimit_N[1], softLimit_N[0], softLimit_P[0]),
                            tempErrorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "SoftLimitN_Get", e));
                }
                return softLimit_N[0];
            }
            set
            {
                try
                {
                    // Passes the cached enable and P limit with the new N. For example, setting
                    // -50 sends (cached enable, -50, cached P), and only softLimit_N[0] is updated
                    // on success.
                    errorCode = SafeNativeMethods.CfgSetSoftLimit(motInfo.ID, ID, softLimit_Enable[0],
                                                                                  value,
                                                                                  softLimit_P[0]);

                    Log.Add(new LogInfo(axisName, "CfgSetSoftLimit",
                        string.Format("deviceID = {0}. softLimitEnable = {1}. softLimitN = {2}, softLimitP = {3}",
                        motInfo.ID, softLimit_Enable[0], value, softLimit_P[0]),
                        errorCode,
                        LogLevel.CMD));

                    if (errorCode == 0)
                        softLimit_N[0] = value;
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "SoftLimitN_Set", e));
                }
            }
        }

        /// <summary>
        /// Get or Set Soft Limit plus Distance.
        /// </summary>
        public override double SoftLimit_P
        {
            get
            {
                try
                {
                    int tempErrorCode = 0;

                    softLimit_P[1] = softLimit_P[0];
                    // Same three-value read as the other soft-limit getters. Only the P history is
                    // shifted, so this getter logs P changes alone.
                    tempErrorCode = SafeNativeMethods.CfgGetSoftLimit(motInfo.ID, ID, ref softLimit_Enable[0],
                                                                                      ref softLimit_N[0],
                                                                                      ref softLimit_P[0]);

                    if (softLimit_P[1] != softLimit_P[0])
                        Log.Add(new LogInfo(axisName, "CfgGetSoftLimit",
                            string.Format("deviceID = {0}. softLimitEnable = {1}. softLimitN = {2}, softLimitP = {3} → {4}",
                            motInfo.ID, softLimit_Enable[0], softLimit_N[0], softLimit_P[1], softLimit_P[0]),
                            tempErrorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "SoftLimitP_Get", e));
                }
                return softLimit_P[0];
            }
            set
            {
                try
                {
                    // Sends the cached enable and N limit with the new P, so all three values must
                    // be current for the write to leave the other two unchanged on the device.
                    errorCode = SafeNativeMethods.CfgSetSoftLimit(motInfo.ID, ID, softLimit_Enable[0],
                                                                                  softLimit_N[0],
                                                                                  value);

                    Log.Add(new LogInfo(axisName, "CfgSetSoftLimit",
                        string.Format("deviceID = {0}. softLimitEnable = {1}. softLimitN = {2}, softLimitP = {3}",
                        motInfo.ID, softLimit_Enable[0], softLimit_N[0], value),
                        errorCode,
                        LogLevel.CMD));

                    if (errorCode == 0)
                        softLimit_P[0] = value;
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "SoftLimitP_Set", e));
                }
            }
        }
        #endregion

        #region Ring counter

        /// <summary>
        /// These ring counter settings are plain in-memory auto-properties with no device call
        /// behind them. Browsable(false) hides them from designer property grids.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public override int RingCounter_Enable { get; set; }

        [System.ComponentModel.Browsable(false)]
        public override int RingCounter_Max { get; set; }

        [System.ComponentModel.Browsable(false)]
        public override int RingCounter_Min { get; set; }

        #endregion

        #region Mode
        /// <summary>
        /// Get or Set Control mode PARAM[26]
        /// </summary>
        public override int Mode_Control
        {
            get
            {
                try
                {
                    mode_Control[1] = mode_Control[0];
                    // Uses the shared errorCode. Slot 0 of mode_Control is also read by the
                    // Torque_VelocityLimit setter, so this getter affects whether that setter
                    // contacts the device.
                    errorCode = SafeNativeMethods.GnGetControlMode(motInfo.ID, ID, ref mode_Control[0]);

                    if (mode_Control[1] != mode_Control[0])
                        Log.Add(new LogInfo(axisName, "GnGetControlMode",
                            string.Format("deviceID = {0}. controlMode = {1} → {2}", motInfo.ID, mode_Control[1], mode_Control[0]),
                            errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "controlMode_Get", e));
                }
                return mode_Control[0];
            }
            set
            {
                try
                {
                    // On success, slot 0 takes the new mode, which then decides the branch in the
                    // Torque_VelocityLimit setter without a fresh device read.
                    errorCode = SafeNativeMethods.GnSetControlMode(motInfo.ID, ID, value);
                    Log.Add(new LogInfo(axisName, "GnSetControlMode",
                        string.Format("deviceID = {0}. controlMode = {1}", motInfo.ID, value),
                        errorCode, LogLevel.CMD));

                    if (errorCode == 0)
                        mode_Control[0] = value;
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "controlMode_Set", e));
                }
            }
        }

        /// <summary>
        /// Get or Set Absolute mode. PARAM[20]
        /// </summary>
        public override int Mode_Absolute
        {
            get
            {
                try
                {
                    mode_Absolute[1] = mode_Absolute[0];
                    // Reads the absolute mode into slot 0 after shifting the old value, and logs
                    // only a change.
                    errorCode = SafeNativeMethods.GnGetABSMode(motInfo.ID, ID, ref mode_Absolute[0]);

                    if (mode_Absolute[1] != mode_Absolute[0])
                        Log.Add(new LogInfo(axisName, "GnGetABSMode",
                            string.Format("deviceID = {0}. absMode = {1} → {2}", motInfo.ID, mode_Absolute[1], mode_Absolute[0]),
                            errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "absMode_Get", e));
                }
                return mode_Absolute[0];
            }
            set
            {
                try
                {
                    // Writes the absolute mode. Slot 0 follows only a 0 result.
                    errorCode = SafeNativeMethods.GnSetABSMode(motInfo.ID, ID, value);
                    Log.Add(new LogInfo(axisName, "GnSetABSMode",
                        string.Format("deviceID = {0}. absMode = {1}", motInfo.ID, value),
                        errorCode, LogLevel.CMD));

                    if (errorCode == 0)
                        mode_Absolute[0] = value;
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "absMode_Set", e));
                }
            }
        }

        /// <summary>
        /// Fix the absolute origin of the motor to current position. PARAM{20}
        /// </summary>
        public override void SetABSHome()
        {
            try
            {
                // Sends only the device and axis IDs. None of the position caches or the absolute
                // mode cache are refreshed here, so their getters must be polled to see the
                // effect.
                errorCode = SafeNativeMethods.GnSetABSHome(motInfo.ID, ID);
                Log.Add(new LogInfo(axisName, "GnSetABSHome",
                    string.Format("deviceID = {0}", motInfo.ID),
                    errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(axisName, "SetAbsHome", e));
            }
        }
        #endregion

        #region Home
        /// <summary>
        /// Get or Set Homing type.
        /// </summary>
        public override int Home_Mode
        {
            get
            {
                try
                {
                    int tempErrorCode = 0;

                    home_Mode[1] = home_Mode[0];
                    // Home config index 0 holds the homing mode, 1 the direction and 3 the Ez
                    // count. Index 2 is not used by this class.
                    tempErrorCode = SafeNativeMethods.HomeGetConfig(motInfo.ID, ID, 0, ref home_Mode[0]);

                    if (home_Mode[1] != home_Mode[0])
                        Log.Add(new LogInfo(axisName, "HomeGetConfig",
                            string.Format("deviceID = {0}. homeMode = {1} → {2}", motInfo.ID, home_Mode[1], home_Mode[0]),
                            tempErrorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "homeMode_Get", e));
                }
                return home_Mode[0];
            }
            set
            {
                try
                {
                    // Writes config index 0, and home_Mode[0] follows only on success.
                    errorCode = SafeNativeMethods.HomeSetConfig(motInfo.ID, ID, 0, value);
                    Log.Add(new LogInfo(axisName, "HomeSetConfig",
                        string.Format("deviceID = {0}. homeMode = {1}", motInfo.ID, value),
                        errorCode,
                        LogLevel.CMD));

                    if (errorCode == 0)
                        home_Mode[0] = value;
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "homeMode_Set", e));
                }
            }
        }

        /// <summary>
        /// Get or Set Homing dir.
        /// <para>0 = minusDir, 1 = plusDir</para>
        /// </summary>
        public override int Home_Direction
        {
            get
            {
                try
                {
                    int tempErrorCode = 0;

                    home_Direction[1] = home_Direction[0];
                    // Index 1 holds the direction, and the read uses a local code so errorCode is
                    // unchanged.
                    tempErrorCode = SafeNativeMethods.HomeGetConfig(motInfo.ID, ID, 1, ref home_Direction[0]);

                    if (home_Direction[1] != home_Direction[0])
                        Log.Add(new LogInfo(axisName, "HomeGetConfig",
                            string.Format("deviceID = {0}. homeDir = {1} → {2}", motInfo.ID, home_Direction[1], home_Direction[0]),
                            tempErrorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "homeDirection_Get", e));
                }
                return home_Direction[0];
            }
            set
            {
                try
                {
                    // Writes index 1. Values outside the pair described in the summary are passed
                    // through without checks.
                    errorCode = SafeNativeMethods.HomeSetConfig(motInfo.ID, ID, 1, value);
                    Log.Add(new LogInfo(axisName, "HomeSetConfig",
                        string.Format("deviceID = {0}. homeDir = {1}", motInfo.ID, value),
                        errorCode, LogLevel.CMD));

                    if (errorCode == 0)
                        home_Direction[0] = value;
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "homeDirection_Set", e));
                }
            }
        }

        public override int Home_EzCount
        {
            get
            {
                try
                {
                    home_EzCount[1] = home_EzCount[0];
                    // Unlike the mode and direction getters, this read writes the shared
                    // errorCode.
                    errorCode = SafeNativeMethods.HomeGetConfig(motInfo.ID, ID, 3, ref home_EzCount[0]);

                    if (home_EzCount[1] != home_EzCount[0])
                        Log.Add(new LogInfo(axisName, "HomeGetConfig",
                            string.Format("deviceID = {0}. homeEzCount = {1} → {2}", motInfo.ID, home_EzCount[1], home_EzCount[0]),
                            errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "homeEzCount_Get", e));
                }
                return home_EzCount[0];
            }
            set
            {
                try
                {
                    // Writes config index 3, and home_EzCount[0] is updated only when the device
                    // accepts it.
                    errorCode = SafeNativeMethods.HomeSetConfig(motInfo.ID, ID, 3, value);
                    Log.Add(new LogInfo(axisName, "HomeSetConfig",
                        string.Format("deviceID = {0}. homeEzCount = {1}", motInfo.ID, value),
                        errorCode,
                        LogLevel.CMD));

                    if (errorCode == 0)
                        home_EzCount[0] = value;
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "homeEzCount_Set", e));
                }
            }
        }

        public override double Home_Offset
        {
            get
            {
                try
                {
                    home_Offset[1] = home_Offset[0];
                    // The offset is a double read by its own native call rather than through the
                    // config index table.
                    errorCode = SafeNativeMethods.HomeGetOffset(motInfo.ID, ID, ref home_Offset[0]);

                    if (home_Offset[1] != home_Offset[0])
                        Log.Add(new LogInfo(axisName, "HomeGetOffset",
                            string.Format("deviceID = {0}. homeOffset = {1} → {2}", motInfo.ID, home_Offset[1], home_Offset[0]),
                            errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "homeOffset_Get", e));
                }
                return home_Offset[0];
            }
            set
            {
                try
                {
                    // Sets the home offset, with the cache in slot 0 following only a 0 result.
                    errorCode = SafeNativeMethods.HomeSetOffset(motInfo.ID, ID, value);
                    Log.Add(new LogInfo(axisName, "HomeSetOffset",
                        string.Format("deviceID = {0}. homeOffset = {1}", motInfo.ID, value),
                        errorCode, LogLevel.CMD));

                    if (errorCode == 0)
                        home_Offset[0] = value;
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "homeOffset_Set", e));
                }
            }
        }

        /// <summary>
        /// Get homeIsBusy.
        /// </summary>
        public override int HomeIsBusy
        {
            get
            {
                try
                {
                    // Polled read that logs at ALL each time. The homeIsBusy field is returned
                    // even after an exception.
                    errorCode = SafeNativeMethods.HomeIsBusy(motInfo.ID, ID, ref homeIsBusy);
                    Log.Add(new LogInfo(axisName, "HomeIsBusy",
                        string.Format("deviceID = {0}. homeIsBusy = {1}.", motInfo.ID, homeIsBusy),
                        errorCode, LogLevel.ALL));
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "homeIsBusy_Get", e));
                }

                return homeIsBusy;
            }

        }

        /// <summary>
        /// Get or Set HomeSuccess
        /// <para>0 = Busy, 1 = Success, 2 = Fail</para>
        /// </summary>
        public override int HomeSuccess
        {
            get
            {
                try
                {
                    // Each call overwrites errorCode and homeSuccess. The returned value is the
                    // field, so an exception yields the last reading.
                    errorCode = SafeNativeMethods.HomeGetSuccess(motInfo.ID, ID, ref homeSuccess);
                    Log.Add(new LogInfo(axisName, "HomeGetSuccess",
                        string.Format("deviceID = {0}. homeSuccess = {1}.", motInfo.ID, homeSuccess),
                        errorCode, LogLevel.ALL));
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "homeSuccess_Get", e));
                }

                return homeSuccess;
            }
            set
            {
                try
                {
                    // Writes the success flag to the device, and the local field changes only when
                    // the write is accepted.
                    errorCode = SafeNativeMethods.HomeSetSuccess(motInfo.ID, ID, value);
                    Log.Add(new LogInfo(axisName, "HomeSetSuccess",
                        string.Format("deviceID = {0}. homeSuccess = {1}.", motInfo.ID, value),
                        errorCode, LogLevel.CMD));

                    if (errorCode == 0)
                        homeSuccess = value;
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "homeSuccess_Set", e));
                }
            }
        }
        #endregion

        #region HomeSpeed
        public override void GetHomeSpeed()
        {
            try
            {
                // Homing uses three phases, indices 0 to 2, each with its own mode, work speed,
                // accel and decel. All four arrays must hold at least three entries.
                for (int i = 0; i < 3; i++)
                {
                    // Each phase writes errorCode, so after the loop only the phase 2 result
                    // remains there.
                    errorCode = SafeNativeMethods.HomeGetSpeedPattern(motInfo.ID, ID, i, ref axisHomeSpeedMode[i],
                                                                                          ref axisHomeWorkSpeed[i],
                                                                                          ref axisHomeAccSpeed[i],
                                                                                          ref axisHomeDecSpeed[i]);
                    Log.Add(new LogInfo(axisName, "HomeGetSpeedPattern",
                         string.Format("deviceID = {0}. phaseID = {1}. speedMode = {2}. workSpeed = {3}. accel = {4}. decel = {5}",
                                        motInfo.ID, i,
                                        axisHomeSpeedMode[i],
                                        axisHomeWorkSpeed[i],
                                        axisHomeAccSpeed[i],
                                        axisHomeDecSpeed[i]),
                                        errorCode, LogLevel.ALL));
                }
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(axisName, "HomeSpeed_Get", e));
            }
        }

        public override void SetHomeSpeed()
        {
            try
            {
                // The flag stays true for the whole write. Because it is cleared after the
                // try/catch, an exception still resets it.
                isHomeSpeedChanging = true;

                for (int i = 0; i < 3; i++)
                {
                    // Sends each phase from the axis arrays as they stand. Read them with
                    // GetHomeSpeed first if only some values should change.
                    errorCode = SafeNativeMethods.HomeSetSpeedPattern(motInfo.ID, ID, i, axisHomeSpeedMode[i],
                                                                                          axisHomeWorkSpeed[i],
                                                                                          axisHomeAccSpeed[i],
                                                                                          axisHomeDecSpeed[i]);

                    Log.Add(new LogInfo(axisName, "HomeSetSpeedPattern",
                             string.Format("deviceID = {0}. phaseID = {1}. speedMode = {2}. workSpeed = {3}. accel = {4}. decel = {5}",
                                            motInfo.ID, i,
                                            axisHomeSpeedMode[i],
                                            axisHomeWorkSpeed[i],
                                            axisHomeAccSpeed[i],
                                            axisHomeDecSpeed[i]),
                                            errorCode, LogLevel.CMD));
                }

                // By this point errorCode holds the result of the phase 2 call, so that result
                // alone decides whether the app arrays take the new values.
                if (errorCode == 0)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        appHomeSpeedMode[i] = axisHomeSpeedMode[i];
                        appHomeWorkSpeed[i] = axisHomeWorkSpeed[i];
                        appHomeAccSpeed[i] = axisHomeAccSpeed[i];
                        appHomeDecSpeed[i] = axisHomeDecSpeed[i];
                    }
                }

                // Called whether or not the app arrays were updated above, so a listener may see
                // app values that predate this write.
                Axes.AxisHomeSpeedChange();
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(axisName, "HomeSpeed_Set", e));
            }

            // Runs after both the normal and the exception path, so isHomeSpeedChanging never
            // stays true once this method returns.
            isHomeSpeedChanging = false;
        }
        #endregion 

        #region HomeMove
        /// <summary>
        /// Run homing function. Ensure set all homeParam before.
        /// </summary>
        /// <param name="isBlocking">0 : wait while homing is done, 1 : return right after the home moving command is given</param>
        public override void HomeMove(int direction, int isBlocking)
        {
            try
            {
                // Only isBlocking is passed through to the device. The homing mode, direction, Ez
                // count, offset and speeds come from earlier writes to the device.
                errorCode = SafeNativeMethods.HomeMove(motInfo.ID, ID, isBlocking);
                Log.Add(new LogInfo(axisName, "HomeMove",
                    string.Format("deviceID = {0}. isBlocking = {1}", motInfo.ID, isBlocking),
                    errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(axisName, "HomeMove", e));
            }
        }

        /// <summary>
        /// Run homing function. Return instantly. Ensure set all homeParam before. 
        /// </summary>
        public override void HomeMoveStart(int direction)
        {
            try
            {
                // Passes only the device and axis IDs. The result lands in errorCode and the log,
                // and the method itself returns nothing.
                errorCode = SafeNativeMethods.HomeMoveStart(motInfo.ID, ID);
                Log.Add(new LogInfo(axisName, "HomeMoveStart",
                     string.Format("deviceID = {0}", motInfo.ID),
                     errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(axisName, "HomeMoveStart", e));
            }
        }
        
        #endregion

        #region MasterSlave
        /// <summary>
        /// Get or Set MasterSlaveEnable. masterAxis. PARAM[40,41].
        /// If two axes are registered as each 'master' and 'slave', velocity, torque, and position value of 'master' can be controlled siimultaneously.
        /// 0 : Disable, 1 : Enable
        /// </summary>
        public override int MasterSlave_Enable
        {
            get
            {
                try
                {
                    masterSlave_Enable[1] = masterSlave_Enable[0];
                    // Reads the master ID into slot 0 of masterSlave_MasterAxisID without shifting
                    // its slot 1. The MasterSlave_MasterAxisID getter therefore compares later
                    // readings against an older value.
                    errorCode = SafeNativeMethods.MsGetMasterAxis(motInfo.ID, ID, ref masterSlave_MasterAxisID[0]);

                    // A master ID of -1 means no master and gives 0. Any other ID, such as 2,
                    // gives 1.
                    masterSlave_Enable[0] = masterSlave_MasterAxisID[0] == -1 ? 0 : 1;

                    if (masterSlave_Enable[1] != masterSlave_Enable[0])
                        Log.Add(new LogInfo(axisName, "MsGetMasterAxis",
                            string.Format("deviceID = {0}. masterSlaveEnable = {1} → {2}", motInfo.ID, masterSlave_Enable[1], masterSlave_Enable[0]),
                            errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "masterSlaveEnable_Get", e));
                }

                return masterSlave_Enable[0];
            }
            set
            {
                try
                {
                    // Only the value 1 registers. Any other value, for example 0 or 2, takes the
                    // unregister path.
                    if (value == 1)
                    {
                        // Registers against the cached master ID in slot 0, not against the value
                        // set. Set or read MasterSlave_MasterAxisID before enabling.
                        errorCode = SafeNativeMethods.MsRegisterSlave(motInfo.ID, ID, masterSlave_MasterAxisID[0]);
                        Log.Add(new LogInfo(axisName, "MsRegisterSlave",
                            string.Format("deviceID = {0}. masterAxis = {1}.", motInfo.ID, masterSlave_MasterAxisID[0]), 
                            errorCode, LogLevel.CMD));

                        if (errorCode == 0)
                            masterSlave_Enable[0] = value;
                    }
                    else
                    {
                        errorCode = SafeNativeMethods.MsUnregisterSlave(motInfo.ID, ID);
                        Log.Add(new LogInfo(axisName, "MsUnregisterSlave",
                            string.Format("deviceID = {0}", motInfo.ID), 
                            errorCode, LogLevel.CMD));

                        // Stores 0 rather than the value, so setting 2 and succeeding caches 0.
                        if (errorCode == 0)
                            masterSlave_Enable[0] = 0;
                    }
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "masterSlaveEnable_Set", e));
                }
            }
        }

        /// <summary>
        /// Get or Set MasterAxis ID.
        /// </summary>
        public override int MasterSlave_MasterAxisID
        {
            get
            {
                try
                {
                    masterSlave_MasterAxisID[1] = masterSlave_MasterAxisID[0];
                    errorCode = SafeNativeMethods.MsGetMasterAxis(motInfo.ID, ID, ref masterSlave_MasterAxisID[0]);

                    if (masterSlave_MasterAxisID[1] != masterSlave_MasterAxisID[0])
                        Log.Add(new LogInfo(axisName, "MsGetMasterAxis",
                            string.Format("deviceID = {0}. masterAxis = {1} → {2}", motInfo.ID, masterSlave_MasterAxisID[1], masterSlave_MasterAxisID[0]), 
                            errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "masterAxis_Get", e));
                }

                return masterSlave_MasterAxisID[0];
            }
            set
            {
                // This setter has no try block, so an exception from the native call reaches the
                // caller. Success updates only the master ID cache; the enable state is derived
                // again on the next MasterSlave_Enable get.
                errorCode = SafeNativeMethods.MsRegisterSlave(motInfo.ID, ID, value);
                Log.Add(new LogInfo(axisName, "MsRegisterSlave",
                    string.Format("deviceID = {0}. masterAxis = {1}.", motInfo.ID, masterSlave_MasterAxisID[0]), 
                    errorCode, LogLevel.CMD));

                if (errorCode == 0)
                    masterSlave_MasterAxisID[0] = value;
            }
        }
        #endregion

        #region Control
        #region Torque
        /// <summary>
        /// Get or Set Torum limit enable.
        /// 0 : Disable, 1 : Enable.
        /// </summary>
        public override int Torque_Limit_Enable
        {
            get
            {
                try
                {
                    torque_Limit_Enable[1] = torque_Limit_Enable[0];
                    // Uses the shared errorCode and logs only when the enable flag differs from
                    // the previous poll.
                    errorCode = SafeNativeMethods.GnGetPositionTorqueMode(motInfo.ID, ID, ref torque_Limit_Enable[0]);

                    if (torque_Limit_Enable[1] != torque_Limit_Enable[0])
                        Log.Add(new LogInfo(axisName, "GnGetPositionTorqueMode",
                            string.Format("deviceID = {0}. isEnable = {1} → {2}", motInfo.ID, torque_Limit_Enable[1], torque_Limit_Enable[0]),
                            errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "positionTorqueLimitEnable_Get", e));
                }
                return torque_Limit_Enable[0];
            }
            set
            {
                try
                {
                    // Switches the torque limit mode, with slot 0 following only a 0 result.
                    errorCode = SafeNativeMethods.GnSetPositionTorqueMode(motInfo.ID, ID, value);
                    Log.Add(new LogInfo(axisName, "GnSetPositionTorqueMode",
                        string.Format("deviceID = {0}. isEnable = {1}", motInfo.ID, value),
                        errorCode, LogLevel.CMD));

                    if (errorCode == 0)
                        torque_Limit_Enable[0] = value;
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "positionTorqueLimitEnable_Set", e));
                }
            }

        }

        /// <summary>
        /// Get or Set TorqueLimit Minus Direction.
        /// 0 : Disabled. Unit : 0.1%
        /// </summary>    
        public override int Torque_Limit_N
        {
            get
            {
                try
                {
                    int tempErrorCode = 0;

                    torque_LimitN[1] = torque_LimitN[0];
                    // Direction 0 selects the minus limit. This getter uses a local code, while
                    // the plus-limit getter writes the shared errorCode.
                    tempErrorCode = SafeNativeMethods.StGetTorqueLimit(motInfo.ID, ID, 0, ref torque_LimitN[0]);

                    if (torque_LimitN[1] != torque_LimitN[0])
                        Log.Add(new LogInfo(axisName, "StGetTorqueLimit",
                            string.Format("deviceID = {0}. dir = 0.  torqueLimitN = {1} → {2}", motInfo.ID, torque_LimitN[1], torque_LimitN[0]),
                            tempErrorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "torqueLimitN_Get", e));
                }

                return torque_LimitN[0];
            }
            set
            {
                try
                {
                    // Writes the minus-direction limit with direction 0, and the cache follows
                    // only on success.
                    errorCode = SafeNativeMethods.StSetTorqueLimit(motInfo.ID, ID, 0, value);
                    Log.Add(new LogInfo(axisName, "StSetTorqueLimit",
                        string.Format("deviceID = {0}. dir = 0.  torqueLimitN = {1}", motInfo.ID, value),
                        errorCode, LogLevel.CMD));

                    if (errorCode == 0)
                        torque_LimitN[0] = value;
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "torqueLimitN_Set", e));
                }
            }
        }

        /// <summary>
        /// Get or Set TorqueLimit Plus Direction.
        /// 0 : Disabled. Unit : 0.1%
        /// </summary>
        public override int Torque_Limit_P
        {
            get
            {
                try
                {
                    torque_LimitP[1] = torque_LimitP[0];
                    // Direction 1 selects the plus limit, and the result overwrites errorCode.
                    errorCode = SafeNativeMethods.StGetTorqueLimit(motInfo.ID, ID, 1, ref torque_LimitP[0]);

                    if (torque_LimitP[1] != torque_LimitP[0])
                        Log.Add(new LogInfo(axisName, "StGetTorqueLimit",
                            string.Format("deviceID = {0}. dir = 1.  torqueLimitP = {1} → {2}", motInfo.ID, torque_LimitP[1], torque_LimitP[0]),
                            errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "torqueLimitP_Get", e));
                }

                return torque_LimitP[0];
            }
            set
            {
                try
                {
                    // Writes direction 1, and torque_LimitP[0] changes only when the device
                    // accepts the value.
                    errorCode = SafeNativeMethods.StSetTorqueLimit(motInfo.ID, ID, 1, value);
                    Log.Add(new LogInfo(axisName, "StSetTorqueLimit",
                        string.Format("deviceID = {0}. dir = 1.  torqueLimitP = {1}", motInfo.ID, value),
                        errorCode,
                        LogLevel.CMD));

                    if (errorCode == 0)
                        torque_LimitP[0] = value;
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "torqueLimitP_Set", e));
                }
            }
        }
        #endregion

        #region VelocityLimit
        /// <summary>
        /// Get or Set Torque Velocity Limit
        /// 0 : disabled. Unit : IU(pulse)
        /// </summary>
        public override int Torque_VelocityLimit
        {
            get
            {
                try
                {
                    torque_VelocityLimit[1] = torque_VelocityLimit[0];
                    // Reads the velocity limit, with errorCode overwritten and a change logged at
                    // SETUPCHANGE.
                    errorCode = SafeNativeMethods.StGetTorqueVelLimit(motInfo.ID, ID, ref torque_VelocityLimit[0]);

                    if (torque_VelocityLimit[1] != torque_VelocityLimit[0])
                        Log.Add(new LogInfo(axisName, "StGetTorqueVelLimit",
                            string.Format("deviceID = {0}. torqueVelocityLimit = {1} → {2}", motInfo.ID, torque_VelocityLimit[1], torque_VelocityLimit[0]),
                            errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "torqueVelocityLimit_Get", e));
                }
                return torque_VelocityLimit[0];
            }
            set
            {
                try
                {
                    int tempErrorCode = 0;
                    // The device is contacted only when the cached control mode in slot 0 is 2.
                    // That cache is not re-read here, so it reflects the last Mode_Control get or
                    // set.
                    if (mode_Control[0] == 2)
                    {
                        tempErrorCode = SafeNativeMethods.StSetTorqueVelLimit(motInfo.ID, ID, value);
                        Log.Add(new LogInfo(axisName, "StSetTorqueVelLimit",
                            string.Format("deviceID = {0}. torqueVelocityLimit = {1}", motInfo.ID, value),
                            tempErrorCode,
                            LogLevel.CMD));
                    }

                    // When the mode is not 2, tempErrorCode stays 0 and the cache takes the value
                    // without a device write. For example, in mode 1 setting 500 makes the
                    // getter's next device read the only way to see the device's own value.
                    if (tempErrorCode == 0)
                        torque_VelocityLimit[0] = value;
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "torqueVelocityLimit_Set", e));
                }
            }
        }
        #endregion

        #region Torque
        /// <summary>
        /// Get or Set Position Torque. (Direct Current[Ampare] mode)
        /// </summary>
        public override double Torque
        {
            get
            {
                try
                {
                    // Fills the torque field by ref and logs each poll at ALL.
                    errorCode = SafeNativeMethods.StGetTorque(motInfo.ID, ID, ref torque);
                    Log.Add(new LogInfo(axisName, "StGetTorque",
                        string.Format("deviceID = {0}. torque = {1}", motInfo.ID, torque),
                        errorCode, LogLevel.ALL));
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "torque_Get", e));
                }
                return torque;
            }
            set
            {
                try
                {
                    // The double is cast to int, which truncates toward zero: 12.7 is sent as 12
                    // and -3.9 as -3.
                    errorCode = SafeNativeMethods.StSetTorque(motInfo.ID, ID, (int)value);
                    Log.Add(new LogInfo(axisName, "StSetTorque",
                        string.Format("deviceID = {0}. torque = {1}", motInfo.ID, value),
                        errorCode, LogLevel.CMD));

                    // Both torque and targetTorque take the value as given before the cast, so
                    // they can hold a fraction that the device never received.
                    if (errorCode == 0)
                    {
                        torque = value;
                        targetTorque = value;
                    }
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "torque_Set", e));
                }
            }
        }
        #endregion

        #region Velocity
        /// <summary>
        /// Get or Set velocity(Velocity mode). This is generally 100% speed of operation.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public override int Velocity
        {
            get
            {
                try
                {
                    // Polled read of the velocity into the field, returned even after an
                    // exception.
                    errorCode = SafeNativeMethods.StGetVelocity(motInfo.ID, ID, ref velocity);
                    Log.Add(new LogInfo(axisName, "StGetVelocity",
                        string.Format("deviceID = {0}. velocity = {1}", motInfo.ID, velocity),
                        errorCode, LogLevel.ALL));
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "velocity_Get", e));
                }
                return velocity;
            }
            set
            {
                try
                {
                    errorCode = SafeNativeMethods.StSetVelocity(motInfo.ID, ID, value);
                    Log.Add(new LogInfo(axisName, "StSetVelocity",
                        string.Format("deviceID = {0}. velocity = {1}", motInfo.ID, value),
                        errorCode, LogLevel.CMD));

                    if (errorCode == 0)
                    {
                        // On success, both velocity and targetVelocity take the value, keeping the
                        // target in step with the last accepted command.
                        velocity = value;
                        targetVelocity = value;
                    }
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "velocity_Set", e));
                }
            }
        }
        #endregion
        #endregion
        #region MoveFunctions
        /// <summary>
        /// True move.
        /// <para>After Set speedPattern, executes s-curve move as much as distance entered.</para>
        /// <para>Using Blocking, this function cannot or can wait that trepezoidal move is deceled and axis is stopped</para>
        /// </summary>
        /// <param name="distance">relative move distance</param>
        /// <param name="isBlocking">0 : wait while homing done, 1 : return right after the homing commands is given</param>
        public override bool SxMove(double distance, int isBlocking)
        {
            // The move and stop commands have no try block, so an exception from the native call
            // reaches the caller. The result is true only when the device returns 0.
            errorCode = SafeNativeMethods.SxMove(motInfo.ID, ID, distance, isBlocking);

            Log.Add(new LogInfo(axisName, "SxMove",
                string.Format("deviceID : {0}. axisID : {1}. distance : {2}. isBlocking : {3}", motInfo.ID, ID, distance, isBlocking),
                errorCode, LogLevel.CMD));

            return errorCode == 0;
        }

        /// <summary>
        /// Start trepezoidal absolute move. Ensure run this function after set SpeedPattern. Return instantly.
        /// </summary>
        public override bool SxMoveStart(double distance)
        {
            // Passes the distance unchanged and returns at once. The bool reports only whether the
            // start was accepted, not whether the move finished.
            errorCode = SafeNativeMethods.SxMoveStart(motInfo.ID, ID, distance);
            Log.Add(new LogInfo(axisName, "SxMoveStart",
                string.Format("deviceID : {0}. axisID : {1}. distance : {2}", motInfo.ID, ID, distance),
                errorCode, LogLevel.CMD));

            return errorCode == 0;
        }


        public override bool SxMoveTo(double position, int isBlocking)
        {
            // Sends an absolute target position with the same blocking flag as SxMove, and returns
            // true only for a 0 result.
            errorCode = SafeNativeMethods.SxMoveTo(motInfo.ID, ID, position, isBlocking);
            Log.Add(new LogInfo(axisName, "SxMoveTo",
                string.Format("deviceID : {0}. axisID : {1}. position : {2}. isBlocking : {3}", motInfo.ID, ID, position, isBlocking),
                errorCode, LogLevel.CMD));

            return errorCode == 0;
        }

        public override bool SxMoveToStart(double position)
        {
            // Starts the absolute move and returns once the command result is known. Completion
            // must be polled separately, for example with SxIsBusy.
            errorCode = SafeNativeMethods.SxMoveToStart(motInfo.ID, ID, position);
            Log.Add(new LogInfo(axisName, "SxMoveToStart",
                string.Format("deviceID : {0}. axisID : {1}. Position : {2}", motInfo.ID, ID, position),
                errorCode, LogLevel.CMD));

            return errorCode == 0;
        }
        
        /// <summary>
        /// Start trepezoidal velocity move. Ensure run this function after set SpeedPattern. Return instantly.
        /// </summary>
        /// <param name="direction">-1 : minus, 1 : plus</param>
        public override bool SxVMoveStart(int direction)
        {
            // The direction is forwarded unchecked, so values other than -1 and 1, such as 0,
            // reach the device as given.
            errorCode = SafeNativeMethods.SxVMoveStart(motInfo.ID, ID, direction);

            Log.Add(new LogInfo(axisName, "SxVMoveStart",
                string.Format("deviceID : {0}. axisID : {1}. direction : {2}", motInfo.ID, ID, direction),
                errorCode,
                LogLevel.CMD));

            return errorCode == 0;
        }

        /// <summary>
        /// Decelerating stop.
        /// </summary>
        public override bool SxStop(int isWaitComplete)
        {
            // Sends only the device and axis IDs, and the return value reflects whether the device
            // accepted the stop.
            errorCode = SafeNativeMethods.SxStop(motInfo.ID, ID);
            Log.Add(new LogInfo(axisName, "SxStop",
                string.Format("deviceID : {0}. axisID : {1}", motInfo.ID, ID),
                errorCode,
                LogLevel.CMD));

            return errorCode == 0;
        }

        /// <summary>
        /// Emergency stop.
        /// </summary>
        public override bool SxStopEmg()
        {
            // Same shape as SxStop but calls the emergency variant. Each call is logged at CMD.
            errorCode = SafeNativeMethods.SxStopEmg(motInfo.ID, ID);
            Log.Add(new LogInfo(axisName, "SxStopEmg",
                string.Format("deviceID : {0}, axisID : {1}", motInfo.ID, ID),
                errorCode,
                LogLevel.CMD));

            return errorCode == 0;
        }

        /// <summary>
        /// Get isDone. RoboConstant.BUSY (1) = busy, RoboConstant.DONE (0) = done, RoboConstant.TIMEOUT (2) = timeout
        /// </summary>
        public override bool SxIsBusy()
        {
            // Fills isDone by ref. The returned bool is derived from isDone alone, so the
            // errorCode from this call does not affect the result.
            errorCode = SafeNativeMethods.SxIsDone(motInfo.ID, ID, ref isDone);

            Log.Add(new LogInfo(axisName, "SxIsDone",
                string.Format("deviceID : {0}. axisID : {1}. isDone : {2}", motInfo.ID, ID, isDone),
                errorCode,
                LogLevel.ALL));

            return isDone == 0;
        }
        #endregion

        #region Etc
        public override bool OverrideSpeed()
        {
            // Sends only the device and axis IDs; no speed value passes through this method.
            errorCode = SafeNativeMethods.OverrideSpeedSet(motInfo.ID, ID);
            Log.Add(new LogInfo(axisName, "OverrideSpeedSet",
                string.Format("deviceID : {0}. axisID : {1}", motInfo.ID, ID),
                errorCode,
                LogLevel.CMD));

            return errorCode == 0;
        }
        #endregion

        #region RTEX_GET_SET
        public override void ResetAlarm()
        {
            // Has no try block and no return value. Callers learn the outcome only from errorCode
            // or the CMD log entry.
            errorCode = SafeNativeMethods.GnSetAlarmRes(motInfo.ID, ID);
            Log.Add(new LogInfo(axisName, "GnSetAlarmRes",
                    string.Format("deviceID : {0}. axisID : {1}", motInfo.ID, ID),
                    errorCode,
                    LogLevel.CMD));
        }

        public override int CommState
        {
            get
            {
                // The native return code is discarded, and nothing is logged. Polling CommState
                // therefore leaves the last command's errorCode as it was.
                SafeNativeMethods.GnGetCommStates(motInfo.ID, ID, 0, ref commState);
                return commState;
            }
        }

        /// <summary>
        /// Fills the caller's slaveInfo struct by ref and returns errorCode. On an exception, the
        /// return value is whatever errorCode held from an earlier call.
        /// </summary>
        public int GnGetNodeInfo(ref NEMO_Def.SafeNativeMethods.SlaveInfo slaveInfo)
        {
            try
            {
                errorCode = SafeNativeMethods.GnGetNodeInfo(motInfo.ID, ID, ref slaveInfo);
                // Logs under the AxisName property rather than the axisName field used everywhere
                // else in this class, with the module count and slave type from the filled struct.
                Log.Add(new LogInfo(AxisName, "GnGetNodeInfo",
                        string.Format("deviceID = {0}. slaveInfo.nNumModule = {1}. slaveInfo.nSlaveType = {2}", motInfo.ID, slaveInfo.nNumModule, slaveInfo.nSlaveType),
                        errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(AxisName, "GnGetNodeInfo", e));
            }
            return errorCode;
        }
        #endregion
    }
}
