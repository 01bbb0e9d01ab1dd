/*
 * Wraps one axis of a motion controller driven through the MLink3 native bindings, turning each
 * property get, property set and method into a native call that passes the device ID from motInfo
 * together with this axis ID. Most reads pull a value from the controller into a cached field, or
 * into slot 0 of a two-element array, and return it. In that case slot 1 keeps the previous
 * reading, so a change can be logged at SETUPCHANGE level while unchanged polls stay quiet. Writes
 * send the value first and update the cache only when the returned code is zero, logging at CMD
 * level. Most calls leave their result in the shared errorCode field, and exceptions are caught
 * and logged, except in the motion methods, ResetAlarm, CommState and the master-axis setter.
 */
using System;
using System.ComponentModel;

namespace ElvaVia
{
    /// <summary>
    /// Axis implementation for MLink3 devices that also implements iPosition_PreCorr through the
    /// four pre-correction getters further down. Every member reaches the controller with the pair
    /// motInfo.ID and ID, so both must already identify a live device and axis before any property
    /// is touched.
    /// </summary>
    public class Info_Axis_MLink3 : Info_Axis_NemoBase, iPosition_PreCorr
    {
       #region Constructor

        /// <summary>
        /// All shared state (caches, speed arrays, errorCode, axisName) lives in the base class, so
        /// construction only forwards both info objects. Init is overridden with an empty body, so
        /// no extra setup runs for this axis type when it is called.
        /// </summary>
        public Info_Axis_MLink3(Info_Mot motInfo, AInfo info)
            : base(motInfo, info)
        {

        }

        protected override void Init()
        {
            
        }

        #endregion

        /// <summary>
        /// Fills axisSpeedMode and axisSpeed[0..4] from the controller by ref. Going by the log
        /// text, the order is work speed, acceleration, deceleration, initial speed and end speed.
        /// Unlike SetSpeedPattern_T, nothing is copied into the app values and Axes is not
        /// notified.
        /// </summary>
        public override void GetSpeedPattern()
        {
            try
            {
                // Passing array elements by ref lets the native call write straight into the
                // cached fields, so axisSpeed must have at least five elements or indexing throws
                // before the call is made.
                this.errorCode = MLink3.SafeNativeMethods.CfgGetSpeedPattern(this.motInfo.ID, this.ID, ref this.axisSpeedMode, ref this.axisSpeed[0], ref this.axisSpeed[1], ref this.axisSpeed[2], ref this.axisSpeed[3], ref this.axisSpeed[4]);
                
                // Logged at ALL rather than SETUPCHANGE, so every poll is recorded whether or not
                // the pattern changed.
                Log.Add(new LogInfo(this.axisName, "CfgGetSpeedPattern",
                string.Format("deviceID : {0}. axisID : {1}. speedMode : {2}. workSpeed : {3}. accel : {4}. decel : {5}. initSpeed : {6}. endSpeed : {7}",
                motInfo.ID, this.ID, this.axisSpeedMode, this.axisSpeed[0], this.axisSpeed[1], this.axisSpeed[2], this.axisSpeed[3], this.axisSpeed[4]), this.errorCode, LogLevel.ALL));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(this.axisName, "SpeedPattern_Get", ex));
            }
        }

        /// <summary>
        /// Sends whatever currently sits in axisSpeedMode and axisSpeed[0..4], so callers edit
        /// those fields first, for example after a GetSpeedPattern. On a nonzero code the local
        /// fields keep the edited values even though the controller did not take them.
        /// </summary>
        public override void SetSpeedPattern()
        {
            try
            {
                // The five speeds go out positionally in the same order GetSpeedPattern reads
                // them. Swapping slots here would make the controller treat acceleration as
                // deceleration and so on.
                this.errorCode = MLink3.SafeNativeMethods.CfgSetSpeedPattern(this.motInfo.ID, this.ID, this.axisSpeedMode, this.axisSpeed[0], this.axisSpeed[1], this.axisSpeed[2], this.axisSpeed[3], this.axisSpeed[4]);

                Log.Add(new LogInfo(this.axisName, "CfgSetSpeedPattern",
                    string.Format("deviceID = {0}. speedMode = {1}. workSpeed = {2}. accel = {3}. decel = {4}. init = {5}. end = {6}",
                    motInfo.ID, this.axisSpeedMode, this.axisSpeed[0], this.axisSpeed[1], this.axisSpeed[2], this.axisSpeed[3], this.axisSpeed[4]), this.errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(this.axisName, "SpeedPattern_Set", ex));
            }
        }

        /// <summary>
        /// Same slot layout as GetSpeedPattern, but the log labels slots 1 and 2 as acceleration
        /// and deceleration times instead of rates. Both variants write into the same axisSpeed
        /// array, so whichever ran last decides what the array means.
        /// </summary>
        public override void GetSpeedPattern_T()
        {
            try
            {
                this.errorCode = MLink3.SafeNativeMethods.CfgGetSpeedPattern_T(this.motInfo.ID, this.ID, ref this.axisSpeedMode, ref this.axisSpeed[0], ref this.axisSpeed[1], ref this.axisSpeed[2], ref this.axisSpeed[3], ref this.axisSpeed[4]);

                Log.Add(new LogInfo(this.axisName, "CfgGetSpeedPattern_T",
                string.Format("deviceID = {0}. speedMode = {1}. workSpeed = {2}. accelTime = {3}. decelTime = {4}. init = {5}. end = {6}",
                motInfo.ID, this.axisSpeedMode, this.axisSpeed[0], this.axisSpeed[1], this.axisSpeed[2], this.axisSpeed[3], this.axisSpeed[4]), this.errorCode, LogLevel.ALL));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(this.axisName, "GetSpeedPattern_T", ex));
            }
        }

        /// <summary>
        /// Time-based counterpart of SetSpeedPattern. It sends the cached pattern and then mirrors
        /// it into the application-side copies and tells Axes about the change.
        /// </summary>
        public override void SetSpeedPattern_T()
        {
            try
            {
                this.errorCode = MLink3.SafeNativeMethods.CfgSetSpeedPattern_T(this.motInfo.ID, this.ID, this.axisSpeedMode, this.axisSpeed[0], this.axisSpeed[1], this.axisSpeed[2], this.axisSpeed[3], this.axisSpeed[4]);

                Log.Add(new LogInfo(this.axisName, "CfgSetSpeedPattern_T",
                    string.Format("deviceID = {0}. speedMode = {1}. workSpeed = {2}. accelTime = {3}. decelTime = {4}. init = {5}. end = {6}",
                    motInfo.ID, this.axisSpeedMode, this.axisSpeed[0], this.axisSpeed[1], this.axisSpeed[2], this.axisSpeed[3], this.axisSpeed[4]), this.errorCode, LogLevel.CMD));

                // Runs whether or not the native call returned zero. Only an exception from the
                // call or from logging skips this copy and the Axes notification that follows.
                appSpeedMode = axisSpeedMode;
                // Copies six slots, one more than the native call uses, so both axisSpeed and
                // appSpeed must hold at least six elements.
                for (int i = 0; i < 6; i++) appSpeed[i] = axisSpeed[i];
                // Called after the app copies are updated, so whatever Axes does in response
                // already sees the new appSpeedMode and appSpeed values.
                Axes.AxisSpeedChange();
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(this.axisName, "SetSpeedPattern_T", ex));
            }
        }

        /// <summary>
        /// Servo state is kept as a pair: servoOnState[0] holds the latest value and
        /// servoOnState[1] the one before it. The getter always queries the controller, so it is a
        /// live read and not a cached flag.
        /// </summary>
        public override bool IsServoOn
        {
            get
            {
                // The previous value is saved before the read, because the native call below
                // overwrites tempServoOn and slot 0 is then rebuilt from it.
                this.servoOnState[1] = this.servoOnState[0];

                this.errorCode = MLink3.SafeNativeMethods.GnGetServoOn(this.motInfo.ID, this.ID, ref this.tempServoOn);
                // Only a raw value of exactly 1 counts as on. For example, 0 or any other integer
                // the controller might report both map to false.
                this.servoOnState[0] = this.tempServoOn == 1 ? true : false;

                // Logs only on a transition. For example, with slot 1 true and a raw read of 0,
                // the entry shows "True → False". Repeated identical polls add nothing to the log,
                // and there is no try/catch here, so an exception from the native call propagates
                // to the caller.
                if (this.servoOnState[0] != this.servoOnState[1])
                    Log.Add(new LogInfo(this.axisName, "GnGetServoOn", string.Format("deviceID : {0}. axisID : {1}. isOn : {2} → {3}",
                        this.motInfo.ID, this.ID, servoOnState[1], servoOnState[0]), this.errorCode, LogLevel.SETUPCHANGE));

                return this.servoOnState[0];
            }

            set
            {
                // true is sent as 1 and false as 0, matching the only value the getter treats as
                // on.
                this.errorCode = MLink3.SafeNativeMethods.GnSetServoOn(this.motInfo.ID, this.ID, value == true ? 1 : 0);

                Log.Add(new LogInfo(this.axisName, "GnSetServoOn",
                    string.Format("deviceID : {0}. axisID : {1}. isOn : {2}", this.motInfo.ID, this.ID, value), this.errorCode, LogLevel.CMD));

                // The cached pair is shifted only on success, so a rejected command leaves both
                // slots as they were and the next get still compares against the last confirmed
                // state.
                if (this.errorCode == 0)
                {
                    this.servoOnState[1] = this.servoOnState[0];
                    this.servoOnState[0] = value;
                }
            }
        }

        /// <summary>
        /// Read-only view of the axis I/O status word, refreshed from the controller on every get.
        /// </summary>
        public override int MioState
        {
            get
            {
                try
                {                    
                    // A local errorCode shadows the shared field, so this read never changes
                    // this.errorCode and callers cannot learn from it whether the read failed.
                    int errorCode = 0;
                    errorCode = MLink3.SafeNativeMethods.StReadMioStatuses(this.motInfo.ID, this.ID, ref this.mioState);
                    Log.Add(new LogInfo(this.axisName, "StReadMioStatuses", string.Format("deviceID = {0}. mioState = {1}", this.motInfo.ID, this.mioState), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "MioState_Get", ex));
                }

                // On failure or exception, mioState still holds its previous value (or the default
                // before the first read), and that is what is returned.
                return this.mioState;
            }
        }

        /// <summary>
        /// Reads into slot 1 of motorState, not slot 0 as most other pairs in this class do. Slot 0
        /// is not touched here.
        /// </summary>
        public override int MotorState
        {
            get
            {               
                try
                {                    
                    this.errorCode = MLink3.SafeNativeMethods.StSxReadMotionState(this.motInfo.ID, this.ID, ref this.motorState[1]);
                    Log.Add(new LogInfo(this.axisName, "StSxReadMotionState", string.Format("deviceID = {0}. motorState = {1}", this.motInfo.ID, this.motorState[1]), this.errorCode, LogLevel.ALL));
                    // On failure the returned state is replaced by the error code itself. For
                    // example, a call returning -3 makes MotorState return -3, so callers cannot
                    // tell an error from a motion state with the same number.
                    if (this.errorCode != 0)
                        motorState[1] = this.errorCode;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "MioState_Get", ex));
                }
                return this.motorState[1];
            }
        }

        /// <summary>
        /// Unit distance uses the usual pair: slot 0 current, slot 1 previous. The getter compares
        /// them to log only real changes.
        /// </summary>
        public override double UnitDistance
        {
            get
            {
                try
                {
                    // Local errorCode, so a failed read leaves the shared errorCode field as it
                    // was. The setter below, by contrast, writes the field.
                    int errorCode = 0;

                    unitDistance[1] = unitDistance[0];

                    errorCode = MLink3.SafeNativeMethods.CfgGetUnitDist(this.motInfo.ID, this.ID, ref this.unitDistance[0]);

                    // A double compared with != logs only when the controller value differs bit
                    // for bit from the last read. For example, 0.001 read twice in a row produces
                    // no entry.
                    if (unitDistance[1] != unitDistance[0])
                    Log.Add(new LogInfo(this.axisName, "CfgGetUnitDist", string.Format("deviceID = {0}. unitDistance = {1} → {2}", this.motInfo.ID, unitDistance[1], unitDistance[0]), errorCode, LogLevel.SETUPCHANGE));
                }                
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "UnitDistance_Get", ex));
                }
                return this.unitDistance[0];
            }

            set
            {
                try
                {
                    // The new unit distance is sent first. The cache in slot 0 changes only when
                    // the controller accepted it, and slot 1 is left alone so the next get still
                    // logs from the old value if the two differ.
                    errorCode = MLink3.SafeNativeMethods.CfgSetUnitDist(this.motInfo.ID, this.ID, value);
                    Log.Add(new LogInfo(this.axisName, "CfgSetUnitDist", string.Format("deviceID = {0}. unitDistance = {1}", this.motInfo.ID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) unitDistance[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "UnitDistance_Set", ex));
                }
            }
        }

        /// <summary>
        /// Same read/compare/log pattern as UnitDistance. Here, though, both getter and setter
        /// store their result in the shared errorCode field.
        /// </summary>
        public override double UnitSpeed
        {
            get
            {
                try
                {
                  // Shift before the ref read, otherwise the comparison would always see the new
                  // value on both sides and never log.
                  unitSpeed[1] = unitSpeed[0];
                  errorCode = MLink3.SafeNativeMethods.CfgGetUnitSpeed(this.motInfo.ID, this.ID, ref this.unitSpeed[0]);
                  if (unitSpeed[1] != unitSpeed[0])
                    Log.Add(new LogInfo(this.axisName, "CfgGetUnitSpeed", string.Format("deviceID = {0}. unitSpeed = {1} → {2}", this.motInfo.ID, unitSpeed[1], unitSpeed[0]), errorCode, LogLevel.SETUPCHANGE));
                }              
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "UniSpeed_Get", ex));
                }
                return this.unitSpeed[0];
            }

            set
            {
                try
                {
                    // Cache slot 0 is updated only on a zero code, so after a rejected set the
                    // getter still returns the controller's value.
                    errorCode = MLink3.SafeNativeMethods.CfgSetUnitSpeed(this.motInfo.ID, this.ID, value);
                    Log.Add(new LogInfo(this.axisName, "CfgSetUnitSpeed", string.Format("deviceID = {0}. unitSpeed = {1}", this.motInfo.ID, value), errorCode, LogLevel.CMD));
                    if(errorCode == 0) unitSpeed[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "UniSpeed_Set", ex));
                }
            }
        }

        /// <summary>
        /// Position with source 0, which this class uses for the command side; FeedbackPosition
        /// uses source 1 on the same native functions.
        /// </summary>
        public override double CommandPosition
        {
            get
            {
                try
                {
                    // No change detection here: every read is logged at ALL and the cached
                    // commandPosition is overwritten in place. On failure the previous cached
                    // value is returned.
                    this.errorCode = MLink3.SafeNativeMethods.StGetPosition(this.motInfo.ID, this.ID, 0, ref this.commandPosition);
                    Log.Add(new LogInfo(this.axisName, "StGetPosition", string.Format("deviceID = {0}. source : 0. commandPosition = {1}", this.motInfo.ID, this.commandPosition), this.errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "commandPosition_Get", ex));
                }

                return this.commandPosition;
            }

            set
            {
                try
                {
                    // Writes the value into source 0 on the controller and keeps the local copy in
                    // step only on success.
                    this.errorCode = MLink3.SafeNativeMethods.StSetPosition(this.motInfo.ID, this.ID, 0, value);
                    Log.Add(new LogInfo(this.axisName, "StSetPosition", string.Format("deviceID = {0}. source : 0. commandPosition = {1}", this.motInfo.ID, value), this.errorCode, LogLevel.CMD));
                    if (this.errorCode == 0)  this.commandPosition = value;                        
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "commandPosition_Set", ex));
                }
            }
        }

        /// <summary>
        /// Feedback-side position, source 1 of the same calls CommandPosition uses with source 0.
        /// </summary>
        public override double FeedbackPosition
        {
            get
            {
                try
                {
                   // The shared errorCode field is updated here as well, so after a feedback read
                   // the field reflects this call and not any earlier one.
                   errorCode = MLink3.SafeNativeMethods.StGetPosition(this.motInfo.ID, this.ID, 1, ref this.feedbackPosition);
                   Log.Add(new LogInfo(this.axisName, "StGetPosition", string.Format("deviceID = {0}. source : 1. feedbackPosition = {1}", this.motInfo.ID, feedbackPosition), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "feedbackPosition_Get", ex));
                }
               
                return this.feedbackPosition;
            }

            set
            {
                try
                {
                    // As with the command setter, the cache follows only an accepted write, so a
                    // nonzero code leaves feedbackPosition at its last known value.
                    errorCode = MLink3.SafeNativeMethods.StSetPosition(this.motInfo.ID, this.ID, 1, value);
                    Log.Add(new LogInfo(this.axisName, "StGetPosition", string.Format("deviceID = {0}. source : 1. feedbackPosition = {1}", this.motInfo.ID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) feedbackPosition = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "feedbackPosition_Set", ex));
                }
            }
        }

        /// <summary>
        /// Hidden from property grids through Browsable(false). It exposes the command position
        /// before correction, as required by iPosition_PreCorr.
        /// </summary>
        [Browsable(false)]
        public double CommandPosition_preCorr
        {
            get
            {
                try
                {
                    // The native call is made only when the device's supported-function flags
                    // include Corr_2d. Otherwise the getter returns commandPosition_preCorr
                    // unchanged, which is its default until a supported device has been read once.
                    if (ZalmeRex.Device.supportMotionFunction.HasFlag(SupportMotionFunction.Corr_2d))
                    {
                        errorCode = MLink3.SafeNativeMethods.StGetPosition_Corr(motInfo.ID, ID, 0, ref commandPosition_preCorr);
                        Log.Add(new LogInfo(axisName, "StGetPosition_Corr", string.Format("netID = {0}. source : 0. commandPosition_preCorr = {1}", motInfo.ID, commandPosition_preCorr), errorCode, LogLevel.ALL));
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxSt_GetPosition", ex));
                }
                return commandPosition_preCorr;
            }
        }

        /// <summary>
        /// Feedback counterpart of CommandPosition_preCorr, using source 1 with the same Corr_2d
        /// gate.
        /// </summary>
        [Browsable(false)]
        public double FeedbackPosition_preCorr
        {
            get
            {
                try
                {
                    if (ZalmeRex.Device.supportMotionFunction.HasFlag(SupportMotionFunction.Corr_2d))
                    {
                        // Only this call refreshes feedbackPosition_preCorr. Reading
                        // FeedbackPosition does not touch it, so the two values can differ until
                        // both are polled.
                        errorCode = MLink3.SafeNativeMethods.StGetPosition_Corr(motInfo.ID, ID, 1, ref feedbackPosition_preCorr);
                        Log.Add(new LogInfo(axisName, "StGetPosition_Corr", string.Format("netID = {0}. source : 0. feedbackPosition_preCorr = {1}", motInfo.ID, feedbackPosition_preCorr), errorCode, LogLevel.ALL));
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxSt_GetPosition", ex));
                }
                return feedbackPosition_preCorr;
            }
        }

        /// <summary>
        /// Integer count counterpart of CommandPosition. It uses StGetCount and StSetCount with
        /// source 0 for the command side.
        /// </summary>
        public override int CommandCount
        {
            get
            {
                try
                {                    
                    // Every read overwrites commandCount and is logged at ALL. A failed call
                    // returns the last stored count.
                    this.errorCode = MLink3.SafeNativeMethods.StGetCount(this.motInfo.ID, this.ID, 0, ref this.commandCount);
                    Log.Add(new LogInfo(this.axisName, "StGetCount", string.Format("deviceID = {0}. source : 0. commandCount = {1}", this.motInfo.ID, this.commandCount), this.errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "commandCount_Get", ex));
                }

                return this.commandCount;
            }

            set
            {
                try
                {
                    // Writes the count register for source 0; the cache is changed only on a zero
                    // code.
                    this.errorCode = MLink3.SafeNativeMethods.StSetCount(this.motInfo.ID, this.ID, 0, value);
                    Log.Add(new LogInfo(this.axisName, "StSetCount", string.Format("deviceID = {0}. source : 0. commandCount = {1}", this.motInfo.ID, value), this.errorCode, LogLevel.CMD));
                    if (this.errorCode == 0) this.commandCount = value;                  
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "commandCount_Set", ex));
                }       
            }
        }

        /// <summary>
        /// Feedback count, source 1, with the same read and write pattern as CommandCount.
        /// </summary>
        public override int FeedbackCount
        {
            get
            {
                try
                {
                   errorCode = MLink3.SafeNativeMethods.StGetCount(this.motInfo.ID, this.ID, 1, ref this.feedbackCount);
                   Log.Add(new LogInfo(this.axisName, "cemStCount_Get", string.Format("deviceID = {0}. source : 1. feedbackCount = {1}", this.motInfo.ID, this.feedbackCount), this.errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "feedbackCount_Get", ex));
                }

                return this.feedbackCount;
            }

            set
            {
                try
                {
                    // The shared errorCode field carries this write's result, and the cache
                    // follows only on success.
                    errorCode = MLink3.SafeNativeMethods.StSetCount(this.motInfo.ID, this.ID, 1, value);
                    Log.Add(new LogInfo(this.axisName, "cemStCount_Set", string.Format("deviceID = {0}. source : 1. feedbackCount = {1}", this.motInfo.ID, value), this.errorCode, LogLevel.CMD));
                    if (errorCode == 0) this.feedbackCount = value;                    
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "feedbackCount_Set", ex));
                }
            }
        }

        /// <summary>
        /// Pre-correction command count, hidden from property grids. It is queried only when
        /// Corr_2d is among the supported motion functions and otherwise returns the stored value.
        /// </summary>
        [Browsable(false)]
        public int CommandCount_preCorr
        {
            get
            {
                try
                {
                    if (ZalmeRex.Device.supportMotionFunction.HasFlag(SupportMotionFunction.Corr_2d))
                    {
                        // Writes into commandCount_preCorr by ref, so the field is also what is
                        // returned after a failed or skipped read.
                        errorCode = MLink3.SafeNativeMethods.StGetCount_Corr(motInfo.ID, ID, 0, ref commandCount_preCorr);
                        Log.Add(new LogInfo(axisName, "StGetCount_Corr", string.Format("netID = {0}. source : 0. commandCount_preCorr = {1}", motInfo.ID, commandCount_preCorr), errorCode, LogLevel.ALL));
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxSt_GetCount", ex));
                }
                return commandCount_preCorr;
            }
        }

        /// <summary>
        /// Pre-correction feedback count, source 1, behind the same Corr_2d gate as the other
        /// pre-correction getters.
        /// </summary>
        [Browsable(false)]
        public int FeedbackCount_preCorr
        {
            get
            {
                try
                {
                    if (ZalmeRex.Device.supportMotionFunction.HasFlag(SupportMotionFunction.Corr_2d))
                    {
                        errorCode = MLink3.SafeNativeMethods.StGetCount_Corr(motInfo.ID, ID, 1, ref feedbackCount_preCorr);
                        Log.Add(new LogInfo(axisName, "StGetCount_Corr", string.Format("netID = {0}. source : 0. feedbackCount_preCorr = {1}", motInfo.ID, feedbackCount_preCorr), errorCode, LogLevel.ALL));
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxSt_GetCount", ex));
                }
                return feedbackCount_preCorr;
            }
        }

        /// <summary>
        /// Read-only command speed, source 0. Each get is a fresh controller read logged at ALL.
        /// </summary>
        public override double CommandSpeed
        {
            get
            {
                try
                {                   
                    this.errorCode = MLink3.SafeNativeMethods.StGetSpeed(this.motInfo.ID, this.ID, 0, ref this.commandSpeed);
                    Log.Add(new LogInfo(this.axisName, "StGetSpeed", string.Format("deviceID = {0}. source : 0. commandSpeed = {1}", this.motInfo.ID, this.commandSpeed), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "commandSpeed_Get", ex));
                }

                return this.commandSpeed;
            }
        }

        /// <summary>
        /// Read-only feedback speed, source 1. A failure returns the previously read feedbackSpeed.
        /// </summary>
        public override double FeedbackSpeed
        {
            get
            {
                try
                {                                  
                    this.errorCode = MLink3.SafeNativeMethods.StGetSpeed(this.motInfo.ID, this.ID, 1, ref this.feedbackSpeed);
                    Log.Add(new LogInfo(this.axisName, "StGetSpeed", string.Format("deviceID = {0}. source : 1. feedbackSpeed = {1}", this.motInfo.ID, this.feedbackSpeed), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "feedbackSpeed_Get", ex));
                }
                return this.feedbackSpeed;
            }
        }

        /// <summary>
        /// Negative end-limit input logic, stored on the controller as I/O property ID 1. The
        /// property IDs used in this class are 0 for PEL logic, 1 for NEL logic, 2 for ORG logic, 3
        /// for EL stop mode and 4 for in-position enable.
        /// </summary>
        public override int EL_N_Logic
        {
            get
            {
                try
                {
                    // Local errorCode keeps this read from changing the shared field.
                    int errorCode = 0;
                    logic_NEL[1] = logic_NEL[0];
                    errorCode = MLink3.SafeNativeMethods.CfgGetMioProperty(this.motInfo.ID, this.ID, 1, ref this.logic_NEL[0]);
                    if (logic_NEL[1] != logic_NEL[0])
                    Log.Add(new LogInfo(this.axisName, "CfgGetMioProperty", string.Format("deviceID = {0}. propID = NEL_LOGIC. propVal = {1} → {2}", this.motInfo.ID, logic_NEL[1], logic_NEL[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "MioState_Get(NEL_LOGIC)", ex));
                }

                return this.logic_NEL[0];
            }

            set
            {
                try
                {
                    // Only property ID 1 is sent to the controller here.
                    errorCode = MLink3.SafeNativeMethods.CfgSetMioProperty(this.motInfo.ID, this.ID, 1, value);
                    Log.Add(new LogInfo(this.axisName, "CfgSetMioProperty", string.Format("deviceID = {0}. propID = NEL_LOGIC. propVal = {1}", this.motInfo.ID, value), errorCode, LogLevel.CMD));
                    // On success both the NEL and PEL caches take the new value, so the two limit
                    // logics are treated as one setting locally. For example, setting NEL to 1
                    // while the PEL cache holds 0 leaves the PEL cache at 1. If the controller
                    // still reports 0 for PEL, the next EL_P_Logic get logs "1 → 0".
                    if (errorCode == 0)
                    {
                        this.logic_NEL[0] = value;
                        this.logic_PEL[0] = this.logic_NEL[0];
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "MioState_Set(NEL_LOGIC)", ex));
                }
            }
        }

        /// <summary>
        /// Positive end-limit input logic, property ID 0. It mirrors EL_N_Logic, including the
        /// shared cache update on set.
        /// </summary>
        public override int EL_P_Logic
        {
            get
            {
                try
                {
                    int errorCode = 0;
                    logic_PEL[1] = logic_PEL[0];
                    errorCode = MLink3.SafeNativeMethods.CfgGetMioProperty(this.motInfo.ID, this.ID, 0, ref this.logic_PEL[0]);
                    if (logic_PEL[1] != logic_PEL[0])
                    Log.Add(new LogInfo(this.axisName, "CfgGetMioProperty", string.Format("deviceID = {0}. propID = PEL_LOGIC. propVal = {1} → {2}", this.motInfo.ID, logic_PEL[1], logic_PEL[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "MioState_Get(PEL_LOGIC)", ex));
                }

                return this.logic_PEL[0];
            }

            set
            {
                try
                {
                    // Sends only property ID 0. The NEL cache updated below is not pushed to the
                    // controller by this setter.
                    errorCode = MLink3.SafeNativeMethods.CfgSetMioProperty(this.motInfo.ID, this.ID, 0, value);
                    Log.Add(new LogInfo(this.axisName, "CfgSetMioProperty", string.Format("deviceID = {0}. propID = PEL_LOGIC. propVal = {1}", this.motInfo.ID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                    {
                        this.logic_PEL[0] = value;
                        this.logic_NEL[0] = this.logic_PEL[0];
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "MioState_Set(PEL_LOGIC)", ex));
                }
            }
        }

        /// <summary>
        /// End-limit stop mode, property ID 3. It follows the usual pattern: local errorCode on
        /// read, shared field on write, cache updated only on success.
        /// </summary>
        public override int EL_StopMode
        {
            get
            {
                try
                {
                    int errorCode = 0;
                    this.mode_EL[1] = this.mode_EL[0];
                    errorCode = MLink3.SafeNativeMethods.CfgGetMioProperty(this.motInfo.ID, this.ID, 3, ref this.mode_EL[0]);
                    if (mode_EL[0] != mode_EL[1])
                        Log.Add(new LogInfo(this.axisName, "CfgGetMioProperty", string.Format("deviceID = {0}. propID = EL_MODE. propVal = {1} → {2}", this.motInfo.ID, mode_EL[1], mode_EL[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "MioState_Get(EL_MODE)", ex));
                }

                return this.mode_EL[0];
            }

            set
            {
                try
                {
                    errorCode = MLink3.SafeNativeMethods.CfgSetMioProperty(this.motInfo.ID, this.ID, 3, value);
                    Log.Add(new LogInfo(this.axisName, "CfgSetMioProperty", string.Format("deviceID = {0}. propID = EL_MODE. propVal = {1}", this.motInfo.ID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) this.mode_EL[0] = value;
                    
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "MioState_Set(EL_MODE)", ex));
                }
            }
        }

        /// <summary>
        /// In-position signal enable, property ID 4. A change seen on read is logged at SETUPCHANGE
        /// and an accepted write updates slot 0.
        /// </summary>
        public override int Inposition_Enable
        {
            get
            {
                try
                {
                    int errorCode = 0;
                    enable_INP[1] = enable_INP[0];
                    errorCode = MLink3.SafeNativeMethods.CfgGetMioProperty(this.motInfo.ID, this.ID, 4, ref this.enable_INP[0]);
                    if (enable_INP[1] != enable_INP[0])
                        Log.Add(new LogInfo(this.axisName, "CfgGetMioProperty", string.Format("deviceID = {0}. propID = INP_EN. propVal = {1} → {2}", motInfo.ID, enable_INP[1], enable_INP[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "MioState_Get(INP_Enable)", ex));
                }

                return this.enable_INP[0];
            }

            set
            {
                try
                {
                    errorCode = MLink3.SafeNativeMethods.CfgSetMioProperty(this.motInfo.ID, this.ID, 4, value);
                    Log.Add(new LogInfo(this.axisName, "CfgSetMioProperty", string.Format("deviceID = {0}. propID = INP_EN. propVal = {1}", this.motInfo.ID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) this.enable_INP[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "MioState_Set(INP_Enable)", ex));
                }
            }
        }

        /// <summary>
        /// Origin input logic, property ID 2. Unlike the end-limit pair, setting it affects no
        /// other cache.
        /// </summary>
        public override int ORG_Logic
        {
            get
            {
                try
                {
                    int errorCode = 0;
                    this.logic_ORG[1] = this.logic_ORG[0];
                    errorCode = MLink3.SafeNativeMethods.CfgGetMioProperty(this.motInfo.ID, this.ID, 2, ref this.logic_ORG[0]);
                    if (logic_ORG[1] != logic_ORG[0])
                        Log.Add(new LogInfo(this.axisName, "CfgGetMioProperty", string.Format("deviceID = {0}. propID = ORG_LOGIC. propVal = {1} → {2}", this.motInfo.ID, logic_ORG[1], logic_ORG[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "MioState_Get(ORG_Logic)", ex));
                }

                return this.logic_ORG[0];
            }

            set
            {
                try
                {
                    errorCode = MLink3.SafeNativeMethods.CfgSetMioProperty(this.motInfo.ID, this.ID, 2, value);
                    Log.Add(new LogInfo(this.axisName, "CfgSetMioProperty", string.Format("deviceID = {0}. propID = ORG_LOGIC. propVal = {1}", this.motInfo.ID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) this.logic_ORG[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "MioState_Set(ORG_Logic)", ex));
                }
            }
        }

        /// <summary>
        /// Soft limits are read and written as one triple (enable, negative limit, positive limit),
        /// and all three properties share the same native pair.
        /// </summary>
        public override int SoftLimit_Enable
        {
            get
            {
                try
                {
                    int errorCode = 0;
                    this.softLimit_Enable[1] = this.softLimit_Enable[0];
                    // One read fills all three caches at once, but only the enable change is
                    // logged. A new softLimit_N or softLimit_P picked up here updates slot 0
                    // silently, so a later SoftLimit_N get will not log that change.
                    errorCode = MLink3.SafeNativeMethods.CfgGetSoftLimit(this.motInfo.ID, this.ID, ref this.softLimit_Enable[0], ref this.softLimit_N[0], ref this.softLimit_P[0]);
                    if (this.softLimit_Enable[1] != this.softLimit_Enable[0])
                    Log.Add(new LogInfo(this.axisName, "CfgGetSoftLimit", string.Format("deviceID = {0}. softLimitEnable = {1} → {2}. softLimitN = {3}, softLimitP = {4}",
                        motInfo.ID, softLimit_Enable[1], softLimit_Enable[0], softLimit_N[0], softLimit_P[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "SoftLimitEnable_Get", ex));
                }

                return this.softLimit_Enable[0];
            }

            set
            {
                try
                {
                   // The setter resends the cached negative and positive limits alongside the new
                   // enable flag. If those caches were never read, whatever defaults they hold go
                   // to the controller too, so read the limits first.
                   errorCode = MLink3.SafeNativeMethods.CfgSetSoftLimit(this.motInfo.ID, this.ID, value, this.softLimit_N[0], this.softLimit_P[0]);
                   Log.Add(new LogInfo(this.axisName, "CfgSetSoftLimit", string.Format("deviceID = {0}. softLimitEnable = {1}. softLimitN = {2}, softLimitP = {3}",
                        motInfo.ID, value, softLimit_N[0], softLimit_P[0]), errorCode, LogLevel.CMD));
                   if (errorCode == 0) this.softLimit_Enable[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "SoftLimitEnable_Set", ex));
                }
            }
        }

        /// <summary>
        /// Negative soft limit. The getter refreshes the whole triple and logs only a change in N.
        /// </summary>
        public override double SoftLimit_N
        {
            get
            {
                try
                {
                    int errorCode = 0;
                    this.softLimit_N[1] = this.softLimit_N[0];
                    errorCode = MLink3.SafeNativeMethods.CfgGetSoftLimit(this.motInfo.ID, this.ID, ref this.softLimit_Enable[0], ref this.softLimit_N[0], ref this.softLimit_P[0]);
                    if (softLimit_N[1] != softLimit_N[0])
                   Log.Add(new LogInfo(this.axisName, "CfgGetSoftLimit", string.Format("deviceID = {0}. softLimitEnable = {1}. softLimitN = {2}  → {3}, softLimitP = {4}",
                        motInfo.ID, softLimit_Enable[0], softLimit_N[1], softLimit_N[0], softLimit_P[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "SoftLimitN_Get", ex));
                }

                return this.softLimit_N[0];
            }

            set
            {
                try
                {
                    // Sends the cached enable flag and positive limit unchanged with the new
                    // negative limit. For example, with enable 1 and P 100 cached, setting N to
                    // -50 sends (1, -50, 100).
                    errorCode = MLink3.SafeNativeMethods.CfgSetSoftLimit(this.motInfo.ID, this.ID, this.softLimit_Enable[0], value, this.softLimit_P[0]);
                    Log.Add(new LogInfo(this.axisName, "CfgSetSoftLimit", string.Format("deviceID = {0}. softLimitEnable = {1}. softLimitN = {2}, softLimitP = {3}",
                        motInfo.ID, softLimit_Enable[0], value, softLimit_P[0]), errorCode, LogLevel.CMD));
                    if(errorCode == 0) this.softLimit_N[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "SoftLimitN_Set", ex));
                }
            }
        }

        /// <summary>
        /// Positive soft limit. The getter follows the same whole-triple read, and the setter keeps
        /// the cached enable and negative values.
        /// </summary>
        public override double SoftLimit_P
        {
            get
            {
                try
                {
                 int errorCode = 0;
                 this.softLimit_P[1] = this.softLimit_P[0];
                 errorCode = MLink3.SafeNativeMethods.CfgGetSoftLimit(this.motInfo.ID, this.ID, ref this.softLimit_Enable[0], ref this.softLimit_N[0], ref this.softLimit_P[0]);
                 if (softLimit_P[1] != softLimit_P[0])
                    Log.Add(new LogInfo(this.axisName, "CfgGetSoftLimit", string.Format("deviceID = {0}. softLimitEnable = {1}. softLimitN = {2}, softLimitP = {3} → {4}",
                        motInfo.ID, softLimit_Enable[0], softLimit_N[0], softLimit_P[1], softLimit_P[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "SoftLimitP_Get", ex));
                }

                return this.softLimit_P[0];
            }

            set
            {
                try
                {
                    // Only slot 0 of softLimit_P changes on success; the enable and N caches are
                    // left as they were before the call.
                    this.errorCode = MLink3.SafeNativeMethods.CfgSetSoftLimit(this.motInfo.ID, this.ID, this.softLimit_Enable[0], this.softLimit_N[0], value);
                    Log.Add(new LogInfo(this.axisName, "CfgSetSoftLimit", string.Format("deviceID = {0}. softLimitEnable = {1}. softLimitN = {2}, softLimitP = {3}",
                        motInfo.ID, softLimit_Enable[0], softLimit_N[0], value), errorCode, LogLevel.CMD));
                    if(errorCode == 0) this.softLimit_P[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "SoftLimitP_Set", ex));
                }
            }
        }
 
        #region not suport
        /// <summary>
        /// These three ring-counter properties are plain auto-properties. They keep the value only
        /// in this object and never call the controller, and Browsable(false) hides them from
        /// property grids.
        /// </summary>
        [Browsable(false)]
        public override int RingCounter_Enable { get; set; }
        [Browsable(false)]
        public override int RingCounter_Max { get; set; }
        [Browsable(false)]
        public override int RingCounter_Min { get; set; }
        #endregion not suport

        #region Control Mode
      
        /// <summary>
        /// Control mode for the axis. The cached mode_Control[0] is also what Torque_VelocityLimit
        /// checks before sending a velocity limit, so that setter depends on this getter or setter
        /// having run.
        /// </summary>
        public override int Mode_Control
        {
            get
            {
                try
                {
                    this.mode_Control[1] = this.mode_Control[0];
                    // The result goes into the shared errorCode field. A failed read returns the
                    // previous slot 0 value.
                    this.errorCode = MLink3.SafeNativeMethods.GnGetControlMode(this.motInfo.ID, this.ID, ref this.mode_Control[0]);
                    if (mode_Control[1] != mode_Control[0])
                   Log.Add(new LogInfo(this.axisName, "GnGetControlMode", string.Format("deviceID = {0}. controlMode = {1} → {2}", this.motInfo.ID, mode_Control[1], mode_Control[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "controlMode_Get", ex));
                }

                return this.mode_Control[0];
            }

            set
            {
                try
                {
                    // The cache changes only on success, so Torque_VelocityLimit keeps gating on
                    // the last confirmed mode.
                    errorCode = MLink3.SafeNativeMethods.GnSetControlMode(this.motInfo.ID, this.ID, value);
                    Log.Add(new LogInfo(this.axisName, "GnSetControlMode", string.Format("deviceID = {0}. controlMode = {1}", this.motInfo.ID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) this.mode_Control[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "controlMode_Set", ex));
                }
            }
        }

        /// <summary>
        /// Absolute-mode setting, read and written through the GnGet/GnSetABSMode pair with the
        /// usual slot 0/slot 1 change logging.
        /// </summary>
        public override int Mode_Absolute
        {
            get
            {
                try
                {
                    this.mode_Absolute[1] = this.mode_Absolute[0];
                    this.errorCode = MLink3.SafeNativeMethods.GnGetABSMode(this.motInfo.ID, this.ID, ref this.mode_Absolute[0]);
                    if (mode_Absolute[1] != mode_Absolute[0]) 
                    Log.Add(new LogInfo(this.axisName, "GnGetABSMode", string.Format("deviceID = {0}. absMode = {1} → {2}", this.motInfo.ID, mode_Absolute[1], mode_Absolute[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "absMode_Get", ex));
                }

                return this.mode_Absolute[0];
            }

            set
            {
                try
                {
                    // The setter stores its code in the shared field and updates slot 0 only on
                    // zero.
                    this.errorCode = MLink3.SafeNativeMethods.GnSetABSMode(this.motInfo.ID, this.ID, value);
                    Log.Add(new LogInfo(this.axisName, "GnSetABSMode", string.Format("deviceID = {0}. absMode = {1}", this.motInfo.ID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) this.mode_Absolute[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "absMode_Set", ex));
                }
            }
        }
        
        /// <summary>
        /// Single command with no arguments beyond device and axis. The outcome is left in
        /// errorCode for the caller to inspect.
        /// </summary>
        public override void SetABSHome()
        {
            try
            {
                this.errorCode = MLink3.SafeNativeMethods.GnSetABSHome(this.motInfo.ID, this.ID);
                Log.Add(new LogInfo(this.axisName, "GnSetABSHome", string.Format("deviceID = {0}", this.motInfo.ID), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(this.axisName, "SetAbsHome", ex));
            }
        }
        #endregion

        #region HOME
              
        /// <summary>
        /// Homing configuration item 0, the home mode. Items 1 (direction) and 3 (EZ count) go
        /// through the same HomeGet/SetConfig calls.
        /// </summary>
        public override int Home_Mode
        {
            get
            {
                try
                {
                    // Local errorCode, so a failed read leaves the shared field unchanged.
                    int errorCode = 0;
                    this.home_Mode[1] = this.home_Mode[0];
                    errorCode = MLink3.SafeNativeMethods.HomeGetConfig(this.motInfo.ID, this.ID, 0, ref this.home_Mode[0]);
                    if (home_Mode[1] != home_Mode[0])
                    Log.Add(new LogInfo(this.axisName, "HomeGetConfig", string.Format("deviceID = {0}. homeMode = {1} → {2}", this.motInfo.ID, home_Mode[1], home_Mode[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "homeMode_Get", ex));
                }

                return this.home_Mode[0];
            }

            set
            {
                try
                {
                    // Item index 0 must match the getter's index, or a set and a following get
                    // would address different settings.
                    errorCode = MLink3.SafeNativeMethods.HomeSetConfig(this.motInfo.ID, this.ID, 0, value);
                    Log.Add(new LogInfo(this.axisName, "HomeSetConfig", string.Format("deviceID = {0}. homeMode = {1}", motInfo.ID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) this.home_Mode[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "homeMode_Set", ex));
                }
            }
        }

        /// <summary>
        /// Homing direction, configuration item 1. The getter uses a local error code and the
        /// setter uses the shared field.
        /// </summary>
        public override int Home_Direction
        {
            get
            {
                try
                {
                    int errorCode = 0;
                    home_Direction[1] = home_Direction[0];
                    errorCode = MLink3.SafeNativeMethods.HomeGetConfig(this.motInfo.ID, this.ID, 1, ref this.home_Direction[0]);
                    if (home_Direction[1] != home_Direction[0])
                    Log.Add(new LogInfo(this.axisName, "HomeGetConfig", string.Format("deviceID = {0}. homeDir = {1} → {2}", this.motInfo.ID, home_Direction[1], home_Direction[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "homeDirection_Get", ex));
                }

                return this.home_Direction[0];
            }

            set
            {
                try
                {
                    this.errorCode = MLink3.SafeNativeMethods.HomeSetConfig(this.motInfo.ID, this.ID, 1, value);
                    Log.Add(new LogInfo(this.axisName, "HomeSetConfig", string.Format("deviceID = {0}. homeDir = {1}", motInfo.ID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) this.home_Direction[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "homeDirection_Set", ex));
                }
            }
        }

        /// <summary>
        /// Encoder Z-phase count for homing, configuration item 3. Both getter and setter write the
        /// shared errorCode field.
        /// </summary>
        public override int Home_EzCount
        {
            get
            {
                try
                {    
                    this.home_EzCount[1] = this.home_EzCount[0];
                    this.errorCode = MLink3.SafeNativeMethods.HomeGetConfig(this.motInfo.ID, this.ID, 3, ref this.home_EzCount[0]);
                    if (home_EzCount[1] != home_EzCount[0])
                    Log.Add(new LogInfo(this.axisName, "HomeGetConfig", string.Format("deviceID = {0}. homeEzCount = {1} → {2}", this.motInfo.ID, home_EzCount[1], home_EzCount[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "homeEzCount_Get", ex));
                }

                return this.home_EzCount[0];
            }

            set
            {
                try
                {
                    errorCode = MLink3.SafeNativeMethods.HomeSetConfig(this.motInfo.ID, this.ID, 3, value);
                    Log.Add(new LogInfo(this.axisName, "HomeSetConfig", string.Format("deviceID = {0}. homeEzCount = {1}", this.motInfo.ID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) this.home_EzCount[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "homeEzCount_Set", ex));
                }
            }
        }

        /// <summary>
        /// Home offset as a double, read and written through its own HomeGet/SetOffset pair rather
        /// than the config item calls.
        /// </summary>
        public override double Home_Offset
        {
            get
            {
                try
                {       
                    this.home_Offset[1] = this.home_Offset[0];
                    this.errorCode = MLink3.SafeNativeMethods.HomeGetOffset(this.motInfo.ID, this.ID, ref this.home_Offset[0]);
                    if (home_Offset[1] != home_Offset[0])
                    Log.Add(new LogInfo(this.axisName, "HomeGetOffset", string.Format("deviceID = {0}. homeOffset = {1} → {2}", this.motInfo.ID, home_Offset[1], home_Offset[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "homeOffset_Get", ex));
                }

                return this.home_Offset[0];
            }

            set
            {
                try
                {
                    // The cached offset in slot 0 follows only an accepted write, so a rejected
                    // value never appears in the getter's change log as the old value.
                    errorCode = MLink3.SafeNativeMethods.HomeSetOffset(this.motInfo.ID, this.ID, value);
                    Log.Add(new LogInfo(this.axisName, "HomeSetOffset", string.Format("deviceID = {0}. homeOffset = {1}", this.motInfo.ID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) this.home_Offset[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "homeOffset_Set", ex));
                }
            }
        }

        /// <summary>
        /// Busy flag for homing, read fresh on every get and logged at ALL. It is the polling
        /// counterpart to HomeMoveStart and to HomeMove when it is not blocking.
        /// </summary>
        public override int HomeIsBusy
        {
            get
            {
                try
                {
                    this.errorCode = MLink3.SafeNativeMethods.HomeIsBusy(this.motInfo.ID, this.ID, ref this.homeIsBusy);
                    Log.Add(new LogInfo(this.axisName, "HomeIsBusy", string.Format("deviceID = {0}. homeIsBusy = {1}.", this.motInfo.ID, homeIsBusy), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "homeIsBusy_Get", ex));
                }

                return this.homeIsBusy;
            }
        }

        /// <summary>
        /// Homing success flag. The setter writes the flag on the controller, which lets callers
        /// clear or force it outside a homing run.
        /// </summary>
        public override int HomeSuccess
        {
            get
            {
                try
                {
                    this.errorCode = MLink3.SafeNativeMethods.HomeGetSuccess(this.motInfo.ID, this.ID, ref this.homeSuccess);
                    Log.Add(new LogInfo(this.axisName, "HomeGetSuccess", string.Format("deviceID = {0}. homeSuccess = {1}.", this.motInfo.ID, homeSuccess), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "homeSuccess_Get", ex));
                }

                return this.homeSuccess;
            }

            set
            {
                try
                {
                    errorCode = MLink3.SafeNativeMethods.HomeSetSuccess(this.motInfo.ID, this.ID, value);
                    Log.Add(new LogInfo(this.axisName, "HomeSetSuccess", string.Format("deviceID = {0}. homeSuccess = {1}.", motInfo.ID, value), errorCode, LogLevel.CMD));
                    // The cached homeSuccess changes only when the controller accepted the new
                    // flag.
                    if (errorCode == 0) this.homeSuccess = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "homeSuccess_Set", ex));
                }
            }
        }

        /// <summary>
        /// Homing runs in three phases, 0 to 2, and each phase has its own speed mode, work speed,
        /// acceleration and deceleration, stored at index i of four parallel arrays. Each of those
        /// arrays needs at least three elements.
        /// </summary>
        public override void GetHomeSpeed()
        {
            try
            {
                for (int i = 0; i < 3; i++)
                {
                    // errorCode is overwritten on every pass, so after the loop it holds phase 2's
                    // result. Earlier failures are visible only in the log.
                    errorCode = MLink3.SafeNativeMethods.HomeGetSpeedPattern(motInfo.ID, ID, i, ref axisHomeSpeedMode[i], ref axisHomeWorkSpeed[i], ref axisHomeAccSpeed[i], ref axisHomeDecSpeed[i]);
                    Log.Add(new LogInfo(this.axisName, "HomeGetSpeedPattern", string.Format("deviceID = {0}. phaseID = {1}. speedMode = {2}. workSpeed = {3}. accel = {4}. decel = {5}", motInfo.ID, i, axisHomeSpeedMode[i], axisHomeWorkSpeed[i], axisHomeAccSpeed[i], axisHomeDecSpeed[i]), errorCode, LogLevel.ALL));
                }
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(this.axisName, "HomeSpeed_Get", ex));
            }
        }

        /// <summary>
        /// Sends all three homing phases, copies them into the app-side arrays and notifies Axes.
        /// isHomeSpeedChanging is raised for the whole operation.
        /// </summary>
        public override void SetHomeSpeed()
        {
            try
            {
                // Set before the first native call so other code that checks isHomeSpeedChanging
                // sees the update as in progress for its full length.
                isHomeSpeedChanging = true;
                for (int i = 0; i < 3; i++)
                {
                    errorCode = MLink3.SafeNativeMethods.HomeSetSpeedPattern(motInfo.ID, ID, i, axisHomeSpeedMode[i], axisHomeWorkSpeed[i], axisHomeAccSpeed[i], axisHomeDecSpeed[i]);
                    Log.Add(new LogInfo(this.axisName, "HomeSetSpeedPattern", string.Format("deviceID = {0}. phaseID = {1}. speedMode = {2}. workSpeed = {3}. accel = {4}. decel = {5}", motInfo.ID, i, axisHomeSpeedMode[i], axisHomeWorkSpeed[i], axisHomeAccSpeed[i], axisHomeDecSpeed[i]), errorCode, LogLevel.CMD));
                }

                // Only the code left by the phase 2 call is checked here. A nonzero code from
                // phase 0 or 1 is logged above but does not stop the copy; for example, phase 0
                // failing and phase 2 succeeding still copies all three phases.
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
                 // Called whether or not the copy ran, so Axes is notified even when the app-side
                 // arrays kept their old values.
                 Axes.AxisHomeSpeedChange();
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(this.axisName, "HomeSpeed_Set", ex));
            }
            // Outside the try/catch, so the flag is cleared after an exception too and never stays
            // raised.
            isHomeSpeedChanging = false;
        }

        /// <summary>
        /// Passes isBlocking straight to the controller's homing call. The outcome is left in
        /// errorCode; completion can be checked through HomeIsBusy and HomeSuccess.
        /// </summary>
        public override void HomeMove(int direction, int isBlocking)
        {
            try
            {
                errorCode = MLink3.SafeNativeMethods.HomeMove(motInfo.ID, ID, isBlocking);
                Log.Add(new LogInfo(this.axisName, "HomeMove",  string.Format("deviceID = {0}. isBlocking = {1}", motInfo.ID, isBlocking), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(this.axisName, "HomeMove", ex));
            }
        }

        /// <summary>
        /// Starts homing and returns without a blocking flag. Callers poll HomeIsBusy until it
        /// clears and then read HomeSuccess.
        /// </summary>
        public override void HomeMoveStart(int direction)
        {
            try
            {
                errorCode = MLink3.SafeNativeMethods.HomeMoveStart(motInfo.ID, ID);
                Log.Add(new LogInfo(this.axisName, "HomeMoveStart", string.Format("deviceID = {0}", motInfo.ID), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(this.axisName, "HomeMoveStart", ex));
            }
        }
        #endregion HOME

        #region Master Slave

        /// <summary>
        /// Master-slave enable is not read directly. It is derived from the master axis ID the
        /// controller reports, where -1 means no master.
        /// </summary>
        public override int MasterSlave_Enable
        {
            get
            {
                try
                {
                    this.masterSlave_Enable[1] = this.masterSlave_Enable[0];

                    // This read also refreshes masterSlave_MasterAxisID[0] without shifting its
                    // slot 1. A following MasterSlave_MasterAxisID get therefore sees no
                    // difference and does not log that change.
                    this.errorCode = MLink3.SafeNativeMethods.MsGetMasterAxis(this.motInfo.ID, this.ID, ref this.masterSlave_MasterAxisID[0]);
                   
                    // For example, a reported master of -1 gives 0 and a reported master of 3
                    // gives 1.
                    masterSlave_Enable[0] = masterSlave_MasterAxisID[0] == -1 ? 0 : 1;

                    if (masterSlave_Enable[1] != masterSlave_Enable[0])
                    Log.Add(new LogInfo(this.axisName, "MsGetMasterAxis", string.Format("deviceID = {0}. masterSlaveEnable = {1} → {2}", this.motInfo.ID, masterSlave_Enable[1], masterSlave_Enable[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "masterSlaveEnable_Get", ex));
                }

                return this.masterSlave_Enable[0];
            }

            set
            {
                try
                {
                    // Exactly 1 registers this axis as a slave of the cached master ID, so that ID
                    // must be set or read first. Any other value, such as 0 or 2, unregisters it.
                    if (value == 1)
                    {
                        this.errorCode = MLink3.SafeNativeMethods.MsRegisterSlave(this.motInfo.ID, this.ID, this.masterSlave_MasterAxisID[0]);
                        Log.Add(new LogInfo(this.axisName, "MsRegisterSlave",
                            string.Format("deviceID = {0}. masterAxis = {1}.", this.motInfo.ID, this.masterSlave_MasterAxisID[0]), errorCode, LogLevel.CMD));
                        // Only the enable cache changes here; the master ID cache is already the
                        // value that was sent.
                        if (errorCode == 0) masterSlave_Enable[0] = 1;
                    }
                    else
                    {
                        this.errorCode = MLink3.SafeNativeMethods.MsUnregisterSlave(this.motInfo.ID, this.ID);
                        Log.Add(new LogInfo(this.axisName, "MsUnregisterSlave",
                            string.Format("deviceID = {0}", this.motInfo.ID), errorCode, LogLevel.CMD));
                        if(errorCode == 0) masterSlave_Enable[0] = 0;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "masterSlaveEnable_Set", ex));
                }
            }
        }

        /// <summary>
        /// Master axis ID for this slave axis. The getter uses the shared slot pair to log changes.
        /// </summary>
        public override int MasterSlave_MasterAxisID
        {
            get
            {
                try
                {
                   masterSlave_MasterAxisID[1] = masterSlave_MasterAxisID[0];
                   errorCode = MLink3.SafeNativeMethods.MsGetMasterAxis(this.motInfo.ID, this.ID, ref this.masterSlave_MasterAxisID[0]);
                   if (masterSlave_MasterAxisID[1] != masterSlave_MasterAxisID[0])
                       Log.Add(new LogInfo(this.axisName, "MsGetMasterAxis", string.Format("deviceID = {0}. masterAxis = {1} → {2}", this.motInfo.ID, masterSlave_MasterAxisID[1], masterSlave_MasterAxisID[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "masterAxis_Get", ex));
                }

                return this.masterSlave_MasterAxisID[0];
            }

            set

            {
                // Setting the master ID registers this axis as a slave immediately. This runs
                // outside any try/catch, so exceptions reach the caller. masterSlave_Enable[0] is
                // not touched here; the next MasterSlave_Enable get derives it from the
                // controller.
                errorCode = MLink3.SafeNativeMethods.MsRegisterSlave(this.motInfo.ID, this.ID, value);
                Log.Add(new LogInfo(this.axisName, "MsRegisterSlave", string.Format("deviceID = {0}. masterAxis = {1}.", this.motInfo.ID, this.masterSlave_MasterAxisID[0]), errorCode, LogLevel.CMD));
                if(errorCode == 0) this.masterSlave_MasterAxisID[0] = value;
            }
        }
        #endregion Master Slave
        #region Torque Limit

        /// <summary>
        /// Position-mode torque limit enable, read and written through GnGet/SetPositionTorqueMode
        /// with change logging on read.
        /// </summary>
        public override int Torque_Limit_Enable
        {
            get
            {
                try
                {
                    this.torque_Limit_Enable[1] = this.torque_Limit_Enable[0];
                    errorCode = MLink3.SafeNativeMethods.GnGetPositionTorqueMode(this.motInfo.ID, this.ID, ref this.torque_Limit_Enable[0]);
                    if (torque_Limit_Enable[1] != torque_Limit_Enable[0])
                    Log.Add(new LogInfo(this.axisName, "GnGetPositionTorqueMode", string.Format("deviceID = {0}. isEnable = {1} → {2}", this.motInfo.ID, torque_Limit_Enable[1], torque_Limit_Enable[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "positionTorqueLimitEnable_Get", ex));
                }

                return this.torque_Limit_Enable[0];
            }

            set
            {
                try
                {
                    errorCode = MLink3.SafeNativeMethods.GnSetPositionTorqueMode(this.motInfo.ID, this.ID, value);
                    Log.Add(new LogInfo(this.axisName, "GnSetPositionTorqueMode", string.Format("deviceID = {0}. isEnable = {1}", this.motInfo.ID, value), errorCode, LogLevel.CMD));
                    // The cache follows only an accepted write.
                    if (errorCode == 0)this.torque_Limit_Enable[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "positionTorqueLimitEnable_Set", ex));
                }
            }
        }

        /// <summary>
        /// Negative-direction torque limit, sent as direction 0. Torque_Limit_P uses direction 1 on
        /// the same calls.
        /// </summary>
        public override int Torque_Limit_N
        {
            get
            {
                try
                {
                    // Local errorCode here, while the P getter below writes the shared field, so
                    // which torque read leaves a code in errorCode depends on the direction.
                    int errorCode = 0;
                    this.torque_LimitN[1] = this.torque_LimitN[0];
                    errorCode = MLink3.SafeNativeMethods.StGetTorqueLimit(this.motInfo.ID, this.ID, 0, ref this.torque_LimitN[0]);
                    if (torque_LimitN[1] != torque_LimitN[0])
                    Log.Add(new LogInfo(this.axisName, "StGetTorqueLimit", string.Format("deviceID = {0}. dir = 0.  torqueLimitN = {1} → {2}", this.motInfo.ID, torque_LimitN[1], torque_LimitN[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "torqueLimitN_Get", ex));
                }

                return this.torque_LimitN[0];
            }

            set
            {
                try
                {

                    // Direction 0 must stay paired with the N cache. Swapping it would write the
                    // negative limit into the positive slot on the controller.
                    errorCode = MLink3.SafeNativeMethods.StSetTorqueLimit(this.motInfo.ID, this.ID, 0, value);
                    Log.Add(new LogInfo(this.axisName, "StSetTorqueLimit", string.Format("deviceID = {0}. dir = 0.  torqueLimitN = {1}", this.motInfo.ID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) this.torque_LimitN[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "torqueLimitN_Set", ex));
                }
            }
        }

        /// <summary>
        /// Positive-direction torque limit, direction 1. It keeps its own slot pair, independent of
        /// the negative one.
        /// </summary>
        public override int Torque_Limit_P
        {
            get
            {
                try
                {
                    this.torque_LimitP[1] = this.torque_LimitP[0];
                    errorCode = MLink3.SafeNativeMethods.StGetTorqueLimit(this.motInfo.ID, this.ID, 1, ref this.torque_LimitP[0]);
                    if (torque_LimitP[1] != torque_LimitP[0])
                    Log.Add(new LogInfo(this.axisName, "StGetTorqueLimit", string.Format("deviceID = {0}. dir = 1.  torqueLimitP = {1} → {2}",this.motInfo.ID, torque_LimitP[1], torque_LimitP[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "torqueLimitP_Get", ex));
                }

                return this.torque_LimitP[0];
            }

            set
            {
                try
                {
                    errorCode = MLink3.SafeNativeMethods.StSetTorqueLimit(this.motInfo.ID, this.ID, 1, value);
                    Log.Add(new LogInfo(this.axisName, "StSetTorqueLimit", string.Format("deviceID = {0}. dir = 1.  torqueLimitP = {1}",this.motInfo.ID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) this.torque_LimitP[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "torqueLimitP_Set", ex));
                }
            }
        }

        /// <summary>
        /// Velocity limit used under torque control. The getter always reads from the controller;
        /// the setter sends only under one cached control mode.
        /// </summary>
        public override int Torque_VelocityLimit
        {
            get
            {
                try
                {                   
                    torque_VelocityLimit[1] = torque_VelocityLimit[0];
                    errorCode = MLink3.SafeNativeMethods.StGetTorqueVelLimit(this.motInfo.ID, this.ID, ref this.torque_VelocityLimit[0]);
                    if (torque_VelocityLimit[1] != torque_VelocityLimit[0])
                    Log.Add(new LogInfo(this.axisName, "StGetTorqueVelLimit", string.Format("deviceID = {0}. torqueVelocityLimit = {1} → {2}", this.motInfo.ID, torque_VelocityLimit[1], torque_VelocityLimit[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "torqueVelocityLimit_Get", ex));
                }

                return this.torque_VelocityLimit[0];
            }

            set
            {
                try
                {
                    // The local errorCode starts at 0 and is changed only if the native call runs.
                    int errorCode = 0;
                    // The native call is made only when the cached mode_Control[0] equals 2. In
                    // any other mode nothing is sent, the local code stays 0, and the cache below
                    // still takes the new value.
                    if (mode_Control[0] == 2)
                    {
                        errorCode = MLink3.SafeNativeMethods.StSetTorqueVelLimit(this.motInfo.ID, this.ID, value);
                        Log.Add(new LogInfo(this.axisName, "StSetTorqueVelLimit", string.Format("deviceID = {0}. torqueVelocityLimit = {1}",  this.motInfo.ID, value), errorCode, LogLevel.CMD));
                    }
                    // Because of the gate above, this cache can hold a value the controller never
                    // received. A later get overwrites it with the controller's own value.
                    if(errorCode == 0)  this.torque_VelocityLimit[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "torqueVelocityLimit_Set", ex));
                }
            }
        }
        #endregion Torque Limit

        /// <summary>
        /// Torque is read as an integer and exposed as a double through tempInt and the torque
        /// field.
        /// </summary>
        public override double Torque
        {
            get
            {
                try
                {              
                    this.errorCode = MLink3.SafeNativeMethods.StGetTorque(this.motInfo.ID, this.ID, ref this.tempInt);
                    Log.Add(new LogInfo(this.axisName, "StGetTorque", string.Format("deviceID = {0}. torque = {1}", this.motInfo.ID, torque), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "torque_Get", ex));
                }
                // Assigned outside the try, so after an exception the getter returns whatever
                // tempInt held from the last successful read.
                this.torque = tempInt;
                return this.torque;
            }
            
            set
            {
                try
                {
                    // The cast truncates toward zero before sending. For example, 12.9 is sent as
                    // 12 and -12.9 as -12, while the fields below store the untruncated value.
                    this.errorCode = MLink3.SafeNativeMethods.StSetTorque(this.motInfo.ID, this.ID, (int)value);
                    Log.Add(new LogInfo(this.axisName, "StSetTorque", string.Format("deviceID = {0}. torque = {1}", this.motInfo.ID, value), errorCode, LogLevel.CMD));
                    if(errorCode == 0) 
                    {
                        // torque and targetTorque are updated together and only when the
                        // controller accepted the command.
                        this.torque = value;
                        targetTorque = value;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "torque_Set", ex));
                }
            }
        }

        /// <summary>
        /// Integer velocity, hidden from property grids. The getter reads it live and the setter
        /// keeps targetVelocity in step on success.
        /// </summary>
        [Browsable(false)]
        public override int Velocity
        {
            get
            {
                try
                {
                    this.errorCode = MLink3.SafeNativeMethods.StGetVelocity(this.motInfo.ID, this.ID, ref this.velocity);
                    Log.Add(new LogInfo(this.axisName, "StGetVelocity", string.Format("deviceID = {0}. velocity = {1}", this.motInfo.ID, velocity), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "velocity_Get", ex));
                }
                return this.velocity;
            }

            set
            {
                try
                {
                    this.errorCode = MLink3.SafeNativeMethods.StSetVelocity(this.motInfo.ID, this.ID, value);
                    Log.Add(new LogInfo(this.axisName, "StSetVelocity", string.Format("deviceID = {0}. velocity = {1}", this.motInfo.ID, value), errorCode, LogLevel.CMD));
                    // velocity and targetVelocity move together only after a zero code, so a
                    // rejected command does not change the stored target.
                    if (errorCode == 0)
                    {
                        this.velocity = value;
                        this.targetVelocity = value;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "velocity_Set", ex));
                }
            }
        }

        #region Method

        /// <summary>
        /// 상대 위치로 이동한다.
        /// </summary>
        public override bool SxMove(double distance, int isBlocking)
        {
            // isBlocking is passed through unchanged. The bool result is true only for a zero
            // code, and the code itself stays in errorCode; no try/catch wraps these motion calls.
            errorCode = MLink3.SafeNativeMethods.SxMove(motInfo.ID, ID, distance, isBlocking);
            Log.Add(new LogInfo(this.axisName, "SxMove", string.Format("deviceID : {0}. axisID : {1}. distance : {2}. isBlocking : {3}",
                   this.motInfo.ID, this.ID, distance, isBlocking), this.errorCode, LogLevel.CMD));
            return errorCode == 0;
        }

        /// <summary>
        /// Starts the relative move without a blocking flag and returns once the controller
        /// accepted or rejected it. Completion is checked through SxIsBusy.
        /// </summary>
        public override bool SxMoveStart(double distance)
        {    
            errorCode = MLink3.SafeNativeMethods.SxMoveStart(motInfo.ID, ID, distance);
            Log.Add(new LogInfo(this.axisName, "SxMoveStart", string.Format("deviceID : {0}. axisID : {1}. distance : {2}",
                   this.motInfo.ID, this.ID, distance), this.errorCode, LogLevel.CMD));
            return errorCode == 0;
        }

        /// <summary>
        /// Absolute counterpart of SxMove: the controller moves to position instead of by a
        /// distance.
        /// </summary>
        public override bool SxMoveTo(double position, int isBlocking)
        {
            errorCode = MLink3.SafeNativeMethods.SxMoveTo(motInfo.ID, ID, position, isBlocking);
            Log.Add(new LogInfo(this.axisName, "SxMoveTo", string.Format("deviceID : {0}. axisID : {1}. position : {2}. isBlocking : {3}",
                   this.motInfo.ID, this.ID, position, isBlocking), this.errorCode, LogLevel.CMD));
            return errorCode == 0;
        }

        /// <summary>
        /// Non-blocking absolute move. Returns true when the start command was accepted, not when
        /// the axis arrives.
        /// </summary>
        public override bool SxMoveToStart(double position)
        {
            errorCode = MLink3.SafeNativeMethods.SxMoveToStart(motInfo.ID, ID, position);
            Log.Add(new LogInfo(this.axisName, "SxMoveToStart", string.Format("deviceID : {0}. axisID : {1}. Position : {2}",
                   this.motInfo.ID, this.ID, position), this.errorCode, LogLevel.CMD));
            return errorCode == 0;
        }

        /// <summary>
        /// Starts continuous motion in the given direction using the axis's current speed pattern
        /// on the controller. It runs until a stop command or a limit.
        /// </summary>
        public override bool SxVMoveStart(int direction)
        {
            errorCode = MLink3.SafeNativeMethods.SxVMoveStart(motInfo.ID, ID, direction);
            Log.Add(new LogInfo(this.axisName, "SxVMoveStart", string.Format("deviceID : {0}. axisID : {1}. direction : {2}",
                this.motInfo.ID, this.ID, direction), this.errorCode, LogLevel.CMD));
            return errorCode == 0;
        }

        /// <summary>
        /// Sends only device and axis IDs. True means the stop command was accepted; whether motion
        /// has ended is read through SxIsBusy.
        /// </summary>
        public override bool SxStop(int isWaitComplete)
        {
            errorCode = MLink3.SafeNativeMethods.SxStop(motInfo.ID, ID);
            Log.Add(new LogInfo(this.axisName, "SxStop", string.Format("deviceID : {0}. axisID : {1}",
                this.motInfo.ID, this.ID), this.errorCode, LogLevel.CMD));
            return errorCode == 0;
        }

        /// <summary>
        /// Emergency stop with the same return rule: true only on a zero code.
        /// </summary>
        public override bool SxStopEmg()
        {
            errorCode = MLink3.SafeNativeMethods.SxStopEmg(motInfo.ID, ID);
            Log.Add(new LogInfo(this.axisName, "SxStopEmg", string.Format("deviceID : {0}, axisID : {1}", this.motInfo.ID, this.ID), this.errorCode, LogLevel.CMD));
            return errorCode == 0;
        }

        /// <summary>
        /// Busy is defined as isDone == 0, so any nonzero done flag counts as finished.
        /// </summary>
        public override bool SxIsBusy()
        {
            errorCode = MLink3.SafeNativeMethods.SxIsDone(motInfo.ID, this.ID, ref this.isDone);
            Log.Add(new LogInfo(this.axisName, "SxIsDone", string.Format("deviceID : {0}. axisID : {1}. isDone : {2}",
                this.motInfo.ID, this.ID, isDone), this.errorCode, LogLevel.ALL));
            // errorCode is not part of the answer. If the call fails without writing isDone, the
            // result follows the previously stored flag.
            return this.isDone == 0;
        }

        /// <summary>
        /// Passes only device and axis IDs and no speed values, and reports success as a zero code.
        /// </summary>
        public override bool OverrideSpeed()
        {
            errorCode = MLink3.SafeNativeMethods.OverrideSpeedSet(motInfo.ID, ID);
            Log.Add(new LogInfo(this.axisName, "OverrideSpeedSet", string.Format("deviceID : {0}. axisID : {1}",
                this.motInfo.ID, this.ID), this.errorCode, LogLevel.CMD));
            return errorCode == 0;
        }

        /// <summary>
        /// Returns nothing, so the alarm-reset result is available only through errorCode and the
        /// log.
        /// </summary>
        public override void ResetAlarm()
        {
            errorCode = MLink3.SafeNativeMethods.GnSetAlarmRes(motInfo.ID, ID);
            Log.Add(new LogInfo(this.axisName, "GnSetAlarmRes", string.Format("deviceID : {0}. axisID : {1}", this.motInfo.ID, this.ID), this.errorCode, LogLevel.CMD));
        }

        #endregion

        public override int CommState
        {
            get
            {
                // The return code is discarded and not stored in errorCode, so a failed read
                // returns the previous commState. Index 0 is passed as the third argument.
                MLink3.SafeNativeMethods.GnGetCommStates(motInfo.ID, ID, 0, ref commState);
                return commState;
            }
        }

        /// <summary>
        /// 슬레이브 장치별 정보 획득(타입, 좌표계 수, 슬레이브→마스터 광전송 딜레이)
        /// </summary>
        /// <param name="slaveInfo">슬레이브 장치별 정보 구조체 주소</param>
        public int GnGetNodeInfo(ref NEMO_Def.SafeNativeMethods.SlaveInfo slaveInfo)
        {
            try
            {
                // The controller fills the caller's struct by ref. The log records only its module
                // count and slave type.
                errorCode = MLink3.SafeNativeMethods.GnGetNodeInfo(motInfo.ID, ID, ref slaveInfo);
                Log.Add(new LogInfo(AxisName, "GnGetNodeInfo",
                string.Format("deviceID = {0}. slaveInfo.nNumModule = {1}. slaveInfo.nSlaveType = {2}",
                motInfo.ID, slaveInfo.nNumModule, slaveInfo.nSlaveType),
                    errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(AxisName, "GnGetNodeInfo", ex));
            }

            // Returns the shared errorCode field. After an exception it returns whatever code an
            // earlier call left there, so a zero result does not by itself show that this call
            // succeeded.
            return errorCode;
        }

    }
}
