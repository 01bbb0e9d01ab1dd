/*
 * Drives one pulse-output motion axis through native driver calls in SafeNativeMethods, turning
 * speed, position, counter, I/O-signal, limit, homing, master-slave and sync settings into
 * overridable properties and methods. Most getters copy slot [0] of a two-element cache into slot
 * [1], read the driver value into slot [0], and log only when the two differ. Most setters call
 * the driver and update slot [0] only when the returned errorCode is 0. Several driver calls carry
 * more than one value, so setters resend the cached sibling values, which should be refreshed by a
 * getter first. Speed-pattern setters copy axisSpeed into appSpeed and notify Axes.
 */
using System;
using System.Text;
using System.Threading;
using System.ComponentModel;

using ElvaVia.CMM;
using System.Windows.Forms;

namespace ElvaVia
{
    /// <summary>
    /// 펄스 타입 모터 정보를 보유하는 클래스입니다.
    /// </summary>
    public class Info_Axis_Pulse : Info_Axis_PulseBase, iSyncMotion
    {
        /// <summary>
        /// Hands both arguments straight to the base constructor and adds nothing. All cached state
        /// this class reads comes from the base or from later property reads.
        /// </summary>
        public Info_Axis_Pulse(Info_Mot motInfo, AInfo info)
            : base(motInfo, info) { }

        /// <summary>
        /// Does nothing, so any start-up work for this axis type comes from the base class rather
        /// than from here.
        /// </summary>
        protected override void Init() { }

        /// <summary>
        /// Receives the ring-counter maximum, which cmmCfgGetRingCntr returns as a double.
        /// RingCounter_Enable and RingCounter_Max both read into it and then truncate it into
        /// ringCounter_Max[0]. It starts at 0, and because it is shared, reading either property
        /// refreshes it for both.
        /// </summary>
        private double ringCounter_Max_double = 0;

        #region ▣ 속도 관련 (Speed-Common)
        /// <summary>
        /// Refreshes axisSpeed from the driver using the index layout that the log lines show: [0]
        /// work speed, [1] accel, [2] decel, [3] initial speed, [4] max, [5] min. axisSpeedMode is
        /// read in the same pass. Each call overwrites errorCode, so afterwards the field holds
        /// only the speed-range result, and an earlier failure appears only in the log. appSpeed is
        /// not touched here.
        /// </summary>
        public override void GetSpeedPattern()
        {
            try
            {
                errorCode = SafeNativeMethods.cmmSxOptGetIniSpeed(ID, ref axisSpeed[3]);
                Log.Add(new LogInfo(axisName, "cmmSxOptGetIniSpeed", string.Format("initSpeed = {0}", axisSpeed[3]), errorCode, LogLevel.ALL));

                errorCode = SafeNativeMethods.cmmCfgGetSpeedPattern(ID, ref axisSpeedMode, ref axisSpeed[0], ref axisSpeed[1], ref axisSpeed[2]);
                Log.Add(new LogInfo(axisName, "cmmCfgGetSpeedPattern", string.Format("speedMode = {0}. workSpeed = {1}. accel = {2}. decel = {3}", axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2]), errorCode, LogLevel.ALL));

                // The range call fills the min slot [5] before the max slot [4]. MaxSpeed,
                // MinSpeed and the log text rely on that order.
                errorCode = SafeNativeMethods.cmmCfgGetSpeedRange(ID, ref axisSpeed[5], ref axisSpeed[4]);
                Log.Add(new LogInfo(axisName, "cmmCfgGetSpeedRange", string.Format("minSpeed = {0}. maxSpeed = {1}", axisSpeed[5], axisSpeed[4]), errorCode, LogLevel.ALL));
            }
            catch (Exception ex)
            {
                // A thrown exception ends the method after logging. Slots filled before the throw
                // keep their new values, and the later slots keep their old ones.
                Log.Add(new LogInfo(axisName, "SpeedPattern_Get", ex));
            }
        }
        /// <summary>
        /// Writes whatever the caller has already placed in axisSpeed and axisSpeedMode, so those
        /// must be filled before the call. Only axisSpeed[4] goes to the range call. The minimum in
        /// axisSpeed[5] is not sent to the driver by this method.
        /// </summary>
        public override void SetSpeedPattern()
        {
            try
            {
                errorCode = SafeNativeMethods.cmmSxOptSetIniSpeed(ID, axisSpeed[3]);
                Log.Add(new LogInfo(axisName, "cmmSxOptSetIniSpeed", string.Format("initSpeed = {0}", axisSpeed[3]), errorCode, LogLevel.CMD));

                errorCode = SafeNativeMethods.cmmCfgSetSpeedPattern(ID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2]);
                Log.Add(new LogInfo(axisName, "cmmCfgSetSpeedPattern", string.Format("speedMode = {0}. workSpeed = {1}. accel = {2}. decel = {3}", axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2]), errorCode, LogLevel.CMD));

                errorCode = SafeNativeMethods.cmmCfgSetSpeedRange(ID, axisSpeed[4]);
                Log.Add(new LogInfo(axisName, "cmmCfgSetSpeedRange", string.Format("maxSpeed = {0}", axisSpeed[4]), errorCode, LogLevel.CMD));

                // The copy to appSpeed runs whatever errorCode the three writes returned. appSpeed
                // therefore mirrors the requested values, not necessarily the ones the driver
                // accepted. The loop bound of 6 needs both arrays to hold at least six entries.
                appSpeedMode = axisSpeedMode;
                for (int i = 0; i < 6; i++)
                    appSpeed[i] = axisSpeed[i];

                // Listeners are told about the change only when Axes.Axis is non-null; otherwise
                // the notification is skipped and no exception is raised here.
                if (Axes.Axis != null) Axes.AxisSpeedChange();
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(axisName, "SpeedPattern_Set", ex));
            }
        }
        /// <summary>
        /// Sends the ratio together with the current axisSpeedMode and two fixed arguments of 100.
        /// For example, a ratio of 50 produces the call (ID, axisSpeedMode, 50, 100, 100).
        /// axisSpeed is not changed, so the following copy only resynchronises appSpeed with
        /// whatever axisSpeed already holds.
        /// </summary>
        public override void SetSpeedRatio(double ratio)
        {
            try
            {

                errorCode = SafeNativeMethods.cmmSxSetSpeedRatio(ID, axisSpeedMode, ratio, 100, 100);
                Log.Add(new LogInfo(axisName, "cmmSxSetSpeedRatio", string.Format("sppedMode = {0}, ratio = {1}", axisSpeedMode, ratio), errorCode, LogLevel.CMD));

                appSpeedMode = axisSpeedMode;
                for (int i = 0; i < 6; i++)
                    appSpeed[i] = axisSpeed[i];

                if (Axes.Axis != null) Axes.AxisSpeedChange();
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(axisName, "SpeedPattern_Set", ex));
            }
        }
        #endregion;

        #region ▣ 속도 관련 (Speed-Pulse)
        /// <summary>
        /// Fills the same axisSpeed slots as GetSpeedPattern, but through the _T driver call. Per
        /// its log text, slots [1] and [2] then hold accel and decel times rather than rates.
        /// Values read here should go back through SetSpeedPattern_T, because the same slots carry
        /// different quantities in the two forms.
        /// </summary>
        public override void GetSpeedPattern_T()
        {
            try
            {
                errorCode = SafeNativeMethods.cmmSxOptGetIniSpeed(ID, ref axisSpeed[3]);
                Log.Add(new LogInfo(axisName, "cmmSxOptGetIniSpeed", string.Format("initSpeed = {0}", axisSpeed[3]), errorCode, LogLevel.ALL));

                // axisSpeedMode is refreshed by this call too, so it reflects the time-based
                // pattern after this method runs.
                errorCode = SafeNativeMethods.cmmCfgGetSpeedPattern_T(ID, ref axisSpeedMode, ref axisSpeed[0], ref axisSpeed[1], ref axisSpeed[2]);
                Log.Add(new LogInfo(axisName, "cmmCfgGetSpeedPattern_T", string.Format("speedMode = {0}. workSpeed = {1}. accelTime = {2}. decelTime = {3}", axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2]), errorCode, LogLevel.ALL));

                errorCode = SafeNativeMethods.cmmCfgGetSpeedRange(ID, ref axisSpeed[5], ref axisSpeed[4]);
                Log.Add(new LogInfo(axisName, "cmmCfgGetSpeedRange", string.Format("minSpeed = {0}. maxSpeed = {1}", axisSpeed[5], axisSpeed[4]), errorCode, LogLevel.ALL));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(axisName, "GetSpeedPattern_T", ex));
            }
        }
        /// <summary>
        /// The time-based counterpart of SetSpeedPattern. It sends the initial speed, then the mode
        /// with work speed and the accel/decel times, then the max speed from axisSpeed[4].
        /// errorCode ends up holding only the result of the range call.
        /// </summary>
        public override void SetSpeedPattern_T()
        {
            try
            {
                errorCode = SafeNativeMethods.cmmSxOptSetIniSpeed(ID, axisSpeed[3]);
                Log.Add(new LogInfo(axisName, "cmmSxOptSetIniSpeed", string.Format("initSpeed = {0}", axisSpeed[3]), errorCode, LogLevel.CMD));

                errorCode = SafeNativeMethods.cmmCfgSetSpeedPattern_T(ID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2]);
                Log.Add(new LogInfo(axisName, "cmmCfgSetSpeedPattern_T", string.Format("speedMode = {0}. workSpeed = {1}. accelTime = {2}. decelTime = {3}", axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2]), errorCode, LogLevel.CMD));

                errorCode = SafeNativeMethods.cmmCfgSetSpeedRange(ID, axisSpeed[4]);
                Log.Add(new LogInfo(axisName, "cmmCfgSetSpeedRange", string.Format("maxSpeed = {0}", axisSpeed[4]), errorCode, LogLevel.CMD));

                // As in SetSpeedPattern, appSpeed is overwritten from axisSpeed whether or not the
                // driver accepted the values.
                appSpeedMode = axisSpeedMode;
                for (int i = 0; i < 6; i++)
                    appSpeed[i] = axisSpeed[i];

                // Here Axes is notified without the Axes.Axis null check that SetSpeedPattern and
                // SetSpeedRatio use.
                Axes.AxisSpeedChange();
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(axisName, "SetSpeedPattern_T", ex));
            }
        }
        #endregion;

        #region ▣ 속도 - GETSET - MaxSpeed
        /// <summary>
        /// Reading MaxSpeed refreshes both the min slot [5] and the max slot [4] in one call.
        /// errorCode is logged but not checked, so the getter returns axisSpeed[4] as it stands
        /// after the call, or the earlier cached value if the call throws.
        /// </summary>
        public override double MaxSpeed
        {
            get
            {
                try
                {
                    errorCode = SafeNativeMethods.cmmCfgGetSpeedRange(ID, ref axisSpeed[5], ref axisSpeed[4]);
                    Log.Add(new LogInfo(axisName, "cmmCfgGetSpeedRange", string.Format("minPPS = {0}. maxPPS = {1}", axisSpeed[5], axisSpeed[4]), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MaxSpeed_Get", ex));
                }
                return axisSpeed[4];
            }
            // Only the maximum is sent. The cache slot [4] changes only on success, so a rejected
            // value leaves the previous maximum in place. MasterSlave registration reads this
            // property, so a stale max here flows into the slave registration.
            set
            {
                try
                {

                    errorCode = SafeNativeMethods.cmmCfgSetSpeedRange(ID, value);
                    Log.Add(new LogInfo(axisName, "cmmCfgSetSpeedRange", string.Format("maxPPS = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        axisSpeed[4] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MaxSpeed_Set", ex));
                }
            }
        }
        #endregion
        #region ▣ 속도 - GETSET - MinSpeed
        /// <summary>
        /// Read-only. It refreshes the same min/max pair as MaxSpeed and returns slot [5], so
        /// reading it also updates the cached maximum.
        /// </summary>
        public override double MinSpeed
        {
            get
            {
                try
                {
                    errorCode = SafeNativeMethods.cmmCfgGetSpeedRange(ID, ref axisSpeed[5], ref axisSpeed[4]);
                    Log.Add(new LogInfo(axisName, "cmmCfgGetSpeedRange", string.Format("minPPS = {0}. maxPPS = {1}", axisSpeed[5], axisSpeed[4]), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MinSpeed_Get", ex));
                }
                return axisSpeed[5];
            }
        }
        #endregion

        #region ▣ GETSET for Operation
        /// <summary>
        /// Uses a bool pair: [1] keeps the previous state and [0] the new one. The driver writes an
        /// int into tempServoOn, and only the value 1 counts as on. For example, if [0] was true
        /// and the driver reports 0, the log shows "True → False". There is no try/catch here, so a
        /// thrown exception reaches the caller.
        /// </summary>
        public override bool IsServoOn
        {
            get
            {
                servoOnState[1] = servoOnState[0];
                errorCode = SafeNativeMethods.cmmGnGetServoOn(ID, ref tempServoOn);
                servoOnState[0] = tempServoOn == 1;
                if (servoOnState[0] != servoOnState[1])
                    Log.Add(new LogInfo(axisName, "cmmGnGetServoOn", string.Format("axisID : {0}. isOn : {1} → {2}", ID, servoOnState[1], servoOnState[0]), errorCode, LogLevel.SETUPCHANGE));
                return servoOnState[0];
            }
            // true is sent as 1 and false as 0. The history moves only on success, so the next
            // read compares the driver value against the last accepted request and logs if they
            // differ.
            set
            {
                errorCode = SafeNativeMethods.cmmGnSetServoOn(ID, value ? 1 : 0);
                Log.Add(new LogInfo(axisName, "cmmGnSetServoOn", string.Format("axisID : {0}. isOn : {1}", ID, value), errorCode, LogLevel.CMD));

                if (errorCode == 0)
                {
                    servoOnState[1] = servoOnState[0];
                    servoOnState[0] = value;
                }
            }
        }

        /// <summary>
        /// Returns the raw status word from cmmStReadMioStatuses without decoding it. If the call
        /// throws, the last cached mioState is returned.
        /// </summary>
        public override int MioState
        {
            get
            {
                try
                {
                    errorCode = SafeNativeMethods.cmmStReadMioStatuses(ID, ref mioState);
                    Log.Add(new LogInfo(axisName, "cmmStReadMioStatuses", string.Format("mioState = {0}", mioState), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get", ex));
                }

                return mioState;
            }
        }

        /// <summary>
        /// Unlike most properties, slot [1] is the live slot here. When the read returns a nonzero
        /// errorCode, that code is stored into motorState[1], so the caller receives the error code
        /// in place of a motion state whenever the read fails.
        /// </summary>
        public override int MotorState
        {
            get
            {
                try
                {
                    errorCode = SafeNativeMethods.cmmStReadMotionState(ID, ref motorState[1]);
                    Log.Add(new LogInfo(axisName, "cmmStReadMotionState", string.Format("motorState = {0}", motorState[1]), errorCode, LogLevel.ALL));
                    if (errorCode != 0)
                        motorState[1] = errorCode;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get", ex));
                }
                return motorState[1];
            }
        }

        /// <summary>
        /// The local errorCode hides the inherited member, so after this getter the member still
        /// holds the result of an earlier call. The change log receives the local result. The
        /// distance unit is returned from slot [0], with slot [1] kept only for change detection.
        /// </summary>
        public override double UnitDistance
        {
            get
            {
                try
                {
                    int errorCode = 0;
                    unitDistance[1] = unitDistance[0];
                    errorCode = SafeNativeMethods.cmmCfgGetUnitDist(ID, ref unitDistance[0]);
                    if (unitDistance[1] != unitDistance[0])
                        Log.Add(new LogInfo(axisName, "cmmCfgGetUnitDist", string.Format("unitDistance[0] = {0} → {1}", unitDistance[1], unitDistance[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "UnitDistance_Get", ex));
                }
                return unitDistance[0];
            }
            // Unlike the getter, this setter assigns the member errorCode, so callers can inspect
            // the result after setting.
            set
            {
                try
                {
                    errorCode = SafeNativeMethods.cmmCfgSetUnitDist(ID, value);
                    Log.Add(new LogInfo(axisName, "cmmCfgSetUnitDist", string.Format("unitDistance[0] = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        unitDistance[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "UnitDistance_Set", ex));
                }
            }
        }

        /// <summary>
        /// Same pattern as UnitDistance but without a local errorCode, so the member does reflect
        /// this read. A change is logged only when the refreshed slot [0] differs from the saved
        /// slot [1].
        /// </summary>
        public override double UnitSpeed
        {
            get
            {
                try
                {
                    unitSpeed[1] = unitSpeed[0];
                    errorCode = SafeNativeMethods.cmmCfgGetUnitSpeed(this.ID, ref unitSpeed[0]);
                    if (unitSpeed[1] != unitSpeed[0])
                        Log.Add(new LogInfo(axisName, "cmmCfgGetUnitSpeed", string.Format("unitSpeed[0] = {0} → {1}", unitSpeed[1], unitSpeed[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "UniSpeed_Get", ex));
                }
                return unitSpeed[0];
            }
            set
            {
                try
                {
                    errorCode = SafeNativeMethods.cmmCfgSetUnitSpeed(ID, value);
                    Log.Add(new LogInfo(axisName, "cmmCfgSetUnitSpeed", string.Format("unitSpeed[0] = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        unitSpeed[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "UniSpeed_Set", ex));
                }
            }
        }
        #endregion

        #region ▣ SxRead

        #region ▣ Position
        #region ▣ Position - GETSET
        /// <summary>
        /// Source 0 selects the command position in both the read and the write, and
        /// FeedbackPosition uses source 1. Reads are logged at ALL level on every call, not only on
        /// change. The getter returns the cached commandPosition if the call throws.
        /// </summary>
        public override double CommandPosition
        {
            get
            {
                try
                {
                    errorCode = SafeNativeMethods.cmmStGetPosition(ID, 0, ref commandPosition);
                    Log.Add(new LogInfo(axisName, "cmmStGetPosition", string.Format("source : 0. commandPosition = {0}", commandPosition), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "commandPosition_Get", ex));
                }
                return commandPosition;
            }
            // Writes the command position into the driver, for example to rebase coordinates. The
            // local cache follows only when errorCode is 0.
            set
            {
                try
                {
                    errorCode = SafeNativeMethods.cmmStSetPosition(ID, 0, value);
                    Log.Add(new LogInfo(axisName, "cmmStSetPosition", string.Format("source : 0. commandPosition = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        commandPosition = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "commandPosition_Set", ex));
                }
            }
        }

        /// <summary>
        /// The feedback counterpart of CommandPosition, using source 1 for both reading and
        /// writing.
        /// </summary>
        public override double FeedbackPosition
        {
            get
            {
                try
                {
                    errorCode = SafeNativeMethods.cmmStGetPosition(ID, 1, ref feedbackPosition);
                    Log.Add(new LogInfo(axisName, "cmmStGetPosition", string.Format("source : 1. feedbackPosition = {0}", feedbackPosition), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "feedbackPosition_Get", ex));
                }
                return feedbackPosition;
            }
            set
            {
                try
                {
                    errorCode = SafeNativeMethods.cmmStSetPosition(ID, 1, value);
                    Log.Add(new LogInfo(axisName, "cmmStSetPosition", string.Format("source : 1. feedbackPosition = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        feedbackPosition = value;

                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "feedbackPosition_Set", ex));
                }
            }
        }
        #endregion
        #endregion

        #region ▣ Count
        #region ▣ Count - GETSET
        /// <summary>
        /// Same source 0/1 split as the positions, but through the count calls, with int values
        /// instead of double. The cache updates the same way: every read stores the driver value,
        /// and a write stores only on success.
        /// </summary>
        public override int CommandCount
        {
            get
            {
                try
                {
                    errorCode = SafeNativeMethods.cmmStGetCount(ID, 0, ref commandCount);
                    Log.Add(new LogInfo(axisName, "cmmStGetCount", string.Format("source : 0. commandCount = {0}", commandCount), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "commandCount_Get", ex));
                }
                return commandCount;
            }
            set
            {
                try
                {
                    errorCode = SafeNativeMethods.cmmStSetCount(ID, 0, value);
                    Log.Add(new LogInfo(axisName, "cmmStSetCount", string.Format("source : 0. commandCount = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        commandCount = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "commandCount_Set", ex));
                }
            }
        }

        /// <summary>
        /// Feedback count through source 1. A write that the driver rejects leaves feedbackCount at
        /// its last read or accepted value.
        /// </summary>
        public override int FeedbackCount
        {
            get
            {
                try
                {
                    errorCode = SafeNativeMethods.cmmStGetCount(ID, 1, ref feedbackCount);
                    Log.Add(new LogInfo(axisName, "cmmStGetCount", string.Format("source : 1. feedbackCount = {0}", feedbackCount), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "feedbackCount_Get", ex));
                }
                return feedbackCount;
            }
            set
            {
                try
                {
                    errorCode = SafeNativeMethods.cmmStSetCount(ID, 1, value);
                    Log.Add(new LogInfo(axisName, "cmmStSetCount", string.Format("source : 1. feedbackCount = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        feedbackCount = value;

                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "feedbackCount_Set", ex));
                }
            }
        }
        #endregion
        #endregion

        #region ▣ Speed
        #region ▣ Speed - GETSET
        /// <summary>
        /// Read-only command speed from source 0, logged on every call. It returns the cached
        /// commandSpeed when the call throws.
        /// </summary>
        public override double CommandSpeed
        {
            get
            {
                try
                {
                    errorCode = SafeNativeMethods.cmmStGetSpeed(ID, 0, ref commandSpeed);
                    Log.Add(new LogInfo(axisName, "cmmStGetSpeed", string.Format("source : 0. commandSpeed = {0}", commandSpeed), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "commandSpeed_Get", ex));
                }
                return commandSpeed;
            }
        }

        /// <summary>
        /// Read-only feedback speed from source 1. The value comes straight from the driver and is
        /// not converted here.
        /// </summary>
        public override double FeedbackSpeed
        {
            get
            {
                try
                {
                    errorCode = SafeNativeMethods.cmmStGetSpeed(ID, 1, ref feedbackSpeed);
                    Log.Add(new LogInfo(axisName, "cmmStGetSpeed", string.Format("source : 1. feedbackSpeed = {0}", feedbackSpeed), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "feedbackSpeed_Get", ex));
                }
                return feedbackSpeed;
            }
        }
        #endregion
        #endregion

        #endregion

        #region ▣ Useful Functions

        #region ▣ Filter
        #region ▣ Filter - GETSET 
        /// <summary>
        /// The generic filter flag, cached in a two-slot pair. A difference between the saved value
        /// and the fresh value is logged as a setup change.
        /// </summary>
        public override int Filter_Enable
        {
            get
            {
                try
                {
                    filter_Enable[1] = filter_Enable[0];
                    errorCode = SafeNativeMethods.cmmCfgGetFilter(ID, ref filter_Enable[0]);
                    if (filter_Enable[1] != filter_Enable[0])
                        Log.Add(new LogInfo(axisName, "cmmCfgGetFilter", string.Format("enable = {0} → {1}", filter_Enable[1], filter_Enable[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "FilterEnable_Get", ex));
                }
                return filter_Enable[0];
            }
            // The value goes to the driver unchanged. The cache moves only on success, so a later
            // read will report and log any value the driver holds instead.
            set
            {
                try
                {
                    errorCode = SafeNativeMethods.cmmCfgSetFilter(ID, value);
                    Log.Add(new LogInfo(axisName, "cmmCfgSetFilter", string.Format("enable = {0}.", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        filter_Enable[0] = value;

                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "FilterEnable_Set", ex));
                }
            }
        }

        /// <summary>
        /// Uses the AB filter call with selector 0. Filter_Enable_PAPB uses selector 1 with its own
        /// cache, so the two settings are tracked independently even though they share one driver
        /// function.
        /// </summary>
        public override int Filter_Enable_Enc
        {
            get
            {
                try
                {
                    filter_Enable_Enc[1] = filter_Enable_Enc[0];
                    errorCode = SafeNativeMethods.cmmCfgGetFilterAB(ID, 0, ref filter_Enable_Enc[0]);
                    if (filter_Enable_Enc[1] != filter_Enable_Enc[0])
                        Log.Add(new LogInfo(axisName, "cmmCfgGetFilterAB", string.Format("enable = {0} → {1}", filter_Enable_Enc[1], filter_Enable_Enc[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "Encoder Filter Get", ex));
                }
                return filter_Enable_Enc[0];
            }
            set
            {
                try
                {
                    errorCode = SafeNativeMethods.cmmCfgSetFilterAB(ID, 0, value);
                    Log.Add(new LogInfo(axisName, "cmmCfgSetFilterAB", string.Format("enable = {0}.", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        filter_Enable_Enc[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "Encoder Filter Set", ex));
                }
            }
        }

        /// <summary>
        /// Selector 1 of the AB filter call. Its change detection and cache are separate from the
        /// selector 0 pair above.
        /// </summary>
        public override int Filter_Enable_PAPB
        {
            get
            {
                try
                {
                    filter_Enable_PAPB[1] = filter_Enable_PAPB[0];
                    errorCode = SafeNativeMethods.cmmCfgGetFilterAB(ID, 1, ref filter_Enable_PAPB[0]);
                    if (filter_Enable_PAPB[1] != filter_Enable_PAPB[0])
                        Log.Add(new LogInfo(axisName, "cmmCfgGetFilterAB", string.Format("enable = {0} → {1}", filter_Enable_PAPB[1], filter_Enable_PAPB[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "PAPB Filter Get", ex));
                }
                return filter_Enable_PAPB[0];
            }
            set
            {
                try
                {
                    errorCode = SafeNativeMethods.cmmCfgSetFilterAB(ID, 1, value);
                    Log.Add(new LogInfo(axisName, "cmmCfgSetFilterAB", string.Format("enable = {0}.", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        filter_Enable_PAPB[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "PAPB Filter Set", ex));
                }
            }
        }
        #endregion
        #endregion

        #region ▣ Mio Prperty
        #region ▣ Alarm
        #region ▣ Alarm - GETSET
        /// <summary>
        /// Start of the MIO property block. Each property casts a cmMioProp member to int as the
        /// property ID for cmmCfgGetMioProperty and cmmCfgSetMioProperty. Through SVON_Logic, each
        /// accessor declares a local errorCode that hides the inherited member, so neither getting
        /// nor setting these properties updates the member. Only the log shows the result.
        /// </summary>
        public override int Alarm_Logic
        {
            get
            {
                try
                {
                    int errorCode = 0;
                    logic_Alarm[1] = logic_Alarm[0];
                    errorCode = SafeNativeMethods.cmmCfgGetMioProperty(ID, (int)cmMioProp.ALM_LOGIC, ref logic_Alarm[0]);
                    if (logic_Alarm[1] != logic_Alarm[0])
                        Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = cmALM_LOGIC. propVal = {0} → {1}", logic_Alarm[1], logic_Alarm[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(Alarm_Logic)", ex));
                }
                return logic_Alarm[0];
            }
            set
            {
                try
                {
                    int errorCode = 0;
                    errorCode = SafeNativeMethods.cmmCfgSetMioProperty(ID, (int)cmMioProp.ALM_LOGIC, value);
                    Log.Add(new LogInfo(axisName, "cmmCfgSetMioProperty", string.Format("propID = cmALM_LOGIC. propVal = {0}", value), errorCode, LogLevel.CMD));
                    // The alarm-logic cache changes only when the driver accepts the value. A
                    // rejected value leaves the cache at the earlier reading, which a later get
                    // may then log as unchanged.
                    if (errorCode == 0)
                        logic_Alarm[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(Alarm_Logic)", ex));
                }
            }
        }

        /// <summary>
        /// Alarm stop mode through ALM_MODE, with the same two-slot pattern and local errorCode as
        /// Alarm_Logic.
        /// </summary>
        public override int Alarm_StopMode
        {
            get
            {
                try
                {
                    int errorCode = 0;
                    mode_Alarm[1] = mode_Alarm[0];
                    errorCode = SafeNativeMethods.cmmCfgGetMioProperty(ID, (int)cmMioProp.ALM_MODE, ref mode_Alarm[0]);
                    if (mode_Alarm[1] != mode_Alarm[0])
                        Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = cmALM_MODE. propVal = {0} → {1}", mode_Alarm[1], mode_Alarm[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(ALM_MODE)", ex));
                }
                return mode_Alarm[0];
            }
            set
            {
                try
                {
                    int errorCode = 0;
                    errorCode = SafeNativeMethods.cmmCfgSetMioProperty(ID, (int)cmMioProp.ALM_MODE, value);
                    Log.Add(new LogInfo(axisName, "cmmCfgSetMioProperty", string.Format("propID = cmALM_MODE. propVal = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        mode_Alarm[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(ALM_MODE)", ex));
                }
            }
        }
        #endregion
        #endregion

        #region ▣ CMP
        #region ▣ CMP - GETSET
        /// <summary>
        /// CMP logic through CMP_LOGIC. The setter passes the value through unchanged, and the
        /// cache follows only on success.
        /// </summary>
        public override int CMP_Logic
        {
            get
            {
                try
                {
                    int errorCode = 0;
                    logic_CMP[1] = logic_CMP[0];
                    errorCode = SafeNativeMethods.cmmCfgGetMioProperty(ID, (int)cmMioProp.CMP_LOGIC, ref logic_CMP[0]);
                    if (logic_CMP[1] != logic_CMP[0])
                        Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = cmCMP_LOGIC. propVal = {0} → {1}", logic_CMP[1], logic_CMP[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(CMP_Logic)", ex));
                }
                return logic_CMP[0];
            }
            set
            {
                try
                {
                    int errorCode = 0;
                    errorCode = SafeNativeMethods.cmmCfgSetMioProperty(ID, (int)cmMioProp.CMP_LOGIC, value);
                    Log.Add(new LogInfo(axisName, "cmmCfgSetMioProperty", string.Format("propID = cmCMP_LOGIC. propVal = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        logic_CMP[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(cmCMP_LOGIC)", ex));
                }
            }
        }
        #endregion
        #endregion

        #region ▣ DR
        #region ▣ DR - GETSET
        /// <summary>
        /// DR logic through DR_LOGIC, with the same read-then-compare getter and success-gated
        /// setter.
        /// </summary>
        public override int DR_Logic
        {
            get
            {
                try
                {
                    int errorCode = 0;
                    logic_DR[1] = logic_DR[0];
                    errorCode = SafeNativeMethods.cmmCfgGetMioProperty(ID, (int)cmMioProp.DR_LOGIC, ref logic_DR[0]);
                    if (logic_DR[1] != logic_DR[0])
                        Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = cmDR_LOGIC. propVal = {0} → {1}", logic_DR[1], logic_DR[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(DR_Logic)", ex));
                }
                return logic_DR[0];
            }
            set
            {
                try
                {
                    int errorCode = 0;
                    errorCode = SafeNativeMethods.cmmCfgSetMioProperty(ID, (int)cmMioProp.DR_LOGIC, value);
                    Log.Add(new LogInfo(axisName, "cmmCfgSetMioProperty", string.Format("propID = cmDR_LOGIC. propVal = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        logic_DR[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(cmDR_LOGIC)", ex));
                }
            }
        }
        #endregion
        #endregion

        #region ▣ EL
        #region ▣ EL_N - GETSET
        /// <summary>
        /// EL_N_Logic and EL_P_Logic read and write the same EL_LOGIC property, so there is a
        /// single driver value behind two caches. This getter refreshes only logic_NEL, which means
        /// logic_PEL can stay stale until EL_P_Logic is read.
        /// </summary>
        public override int EL_N_Logic
        {
            get
            {
                try
                {
                    int errorCode = 0;
                    logic_NEL[1] = logic_NEL[0];
                    errorCode = SafeNativeMethods.cmmCfgGetMioProperty(ID, (int)cmMioProp.EL_LOGIC, ref logic_NEL[0]);
                    if (logic_NEL[1] != logic_NEL[0])
                        Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = EL_LOGIC. propVal = {0} → {1}", logic_NEL[1], logic_NEL[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(NEL_LOGIC)", ex));
                }

                return logic_NEL[0];
            }
            set
            {
                try
                {
                    int errorCode = 0;
                    errorCode = SafeNativeMethods.cmmCfgSetMioProperty(ID, (int)cmMioProp.EL_LOGIC, value);
                    Log.Add(new LogInfo(axisName, "cmmCfgSetMioProperty", string.Format("propID = EL_LOGIC. propVal = {0}", value), errorCode, LogLevel.CMD));
                    // On success both caches take the new value. For example, setting EL_N_Logic
                    // to 1 leaves logic_NEL[0] and logic_PEL[0] both at 1, matching the single
                    // hardware setting.
                    if (errorCode == 0)
                    {
                        logic_NEL[0] = value;
                        logic_PEL[0] = logic_NEL[0];
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(NEL_LOGIC)", ex));
                }
            }
        }

        /// <summary>
        /// The mirror of EL_N_Logic. It reads the same EL_LOGIC value into logic_PEL only, and on a
        /// successful write it copies the value into logic_NEL as well.
        /// </summary>
        public override int EL_P_Logic
        {
            get
            {
                try
                {
                    int errorCode = 0;
                    logic_PEL[1] = logic_PEL[0];
                    errorCode = SafeNativeMethods.cmmCfgGetMioProperty(ID, (int)cmMioProp.EL_LOGIC, ref logic_PEL[0]);
                    if (logic_PEL[1] != logic_PEL[0])
                        Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = EL_LOGIC. propVal = {0} → {1}", logic_PEL[1], logic_PEL[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(PEL_LOGIC)", ex));
                }

                return logic_PEL[0];
            }
            set
            {
                try
                {
                    int errorCode = 0;
                    errorCode = SafeNativeMethods.cmmCfgSetMioProperty(ID, (int)cmMioProp.EL_LOGIC, value);
                    Log.Add(new LogInfo(axisName, "cmmCfgSetMioProperty", string.Format("propID = EL_LOGIC. propVal = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                    {
                        logic_PEL[0] = value;
                        logic_NEL[0] = logic_PEL[0];
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(PEL_LOGIC)", ex));
                }
            }
        }

        /// <summary>
        /// EL stop mode through EL_MODE. It is separate from the logic setting above, and each has
        /// its own cache.
        /// </summary>
        public override int EL_StopMode
        {
            get
            {
                try
                {
                    int errorCode = 0;
                    mode_EL[1] = mode_EL[0];
                    errorCode = SafeNativeMethods.cmmCfgGetMioProperty(ID, (int)cmMioProp.EL_MODE, ref mode_EL[0]);
                    if (mode_EL[1] != mode_EL[0])
                        Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = cmEL_MODE. propVal = {0} → {1}", mode_EL[1], mode_EL[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(EL_MODE)", ex));
                }
                return mode_EL[0];
            }
            set
            {
                try
                {
                    int errorCode = 0;
                    errorCode = SafeNativeMethods.cmmCfgSetMioProperty(ID, (int)cmMioProp.EL_MODE, value);
                    Log.Add(new LogInfo(axisName, "cmmCfgSetMioProperty", string.Format("propID = cmEL_MODE. propVal = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        mode_EL[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(EL_MODE)", ex));
                }
            }
        }
        #endregion
        #endregion

        #region ▣ ERC
        #region ▣ ERC - GETSET
        /// <summary>
        /// ERC logic through ERC_LOGIC. The getter logs a setup change only when the refreshed
        /// value differs from the saved one.
        /// </summary>
        public override int ERC_Logic
        {
            get
            {
                try
                {
                    int errorCode = 0;
                    logic_ERC[1] = logic_ERC[0];
                    errorCode = SafeNativeMethods.cmmCfgGetMioProperty(ID, (int)cmMioProp.ERC_LOGIC, ref logic_ERC[0]);
                    if (logic_ERC[1] != logic_ERC[0])
                        Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = cmERC_LOGIC. propVal = {0} → {1}", logic_ERC[1], logic_ERC[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(ERC_Logic)", ex));
                }
                return logic_ERC[0];
            }
            set
            {
                try
                {
                    int errorCode = 0;
                    errorCode = SafeNativeMethods.cmmCfgSetMioProperty(ID, (int)cmMioProp.ERC_LOGIC, value);
                    Log.Add(new LogInfo(axisName, "cmmCfgSetMioProperty", string.Format("propID = cmERC_LOGIC. propVal = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        logic_ERC[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(cmERC_LOGIC)", ex));
                }
            }
        }

        /// <summary>
        /// ERC output setting through ERC_OUT, with its own cache pair and the same success-gated
        /// write.
        /// </summary>
        public override int ERC_Out
        {
            get
            {
                try
                {
                    int errorCode = 0;
                    out_ERC[1] = out_ERC[0];
                    errorCode = SafeNativeMethods.cmmCfgGetMioProperty(ID, (int)cmMioProp.ERC_OUT, ref out_ERC[0]);
                    if (out_ERC[1] != out_ERC[0])
                        Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = cmERC_OUT. propVal = {0} → {1}", out_ERC[1], out_ERC[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(ERC_OUT)", ex));
                }
                return out_ERC[0];
            }
            set
            {
                try
                {
                    int errorCode = 0;
                    errorCode = SafeNativeMethods.cmmCfgSetMioProperty(ID, (int)cmMioProp.ERC_OUT, value);
                    Log.Add(new LogInfo(axisName, "cmmCfgSetMioProperty", string.Format("propID = ERC_OUT. propVal = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        out_ERC[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(ERC_OUT)", ex));
                }
            }
        }
        #endregion
        #endregion

        #region ▣ EZ
        #region ▣ EZ - GETSET
        /// <summary>
        /// EZ logic through EZ_LOGIC, following the same two-slot get and success-gated set.
        /// </summary>
        public override int EZ_Logic
        {
            get
            {
                try
                {
                    int errorCode = 0;
                    logic_EZ[1] = logic_EZ[0];
                    errorCode = SafeNativeMethods.cmmCfgGetMioProperty(ID, (int)cmMioProp.EZ_LOGIC, ref logic_EZ[0]);
                    if (logic_EZ[1] != logic_EZ[0])
                        Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = cmEZ_LOGIC. propVal = {0} → {1}", logic_EZ[1], logic_EZ[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(EZ_Logic)", ex));
                }
                return logic_EZ[0];
            }
            set
            {
                try
                {
                    int errorCode = 0;
                    errorCode = SafeNativeMethods.cmmCfgSetMioProperty(ID, (int)cmMioProp.EZ_LOGIC, value);
                    Log.Add(new LogInfo(axisName, "cmmCfgSetMioProperty", string.Format("propID = cmEZ_LOGIC. propVal = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        logic_EZ[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(cmEZ_LOGIC)", ex));
                }
            }
        }
        #endregion
        #endregion

        #region ▣ Inposition
        #region ▣ Inposition - GETSET
        /// <summary>
        /// In-position enable through INP_EN. Inposition_Logic below is a separate property with
        /// its own cache.
        /// </summary>
        public override int Inposition_Enable
        {
            get
            {
                try
                {
                    int errorCode = 0;
                    enable_INP[1] = enable_INP[0];
                    errorCode = SafeNativeMethods.cmmCfgGetMioProperty(ID, (int)cmMioProp.INP_EN, ref enable_INP[0]);
                    if (enable_INP[1] != enable_INP[0])
                        Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = cmINP_EN. propVal = {0} → {1}", enable_INP[1], enable_INP[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(INP_Enable)", ex));
                }

                return enable_INP[0];
            }
            set
            {
                try
                {
                    int errorCode = 0;
                    errorCode = SafeNativeMethods.cmmCfgSetMioProperty(ID, (int)cmMioProp.INP_EN, value);
                    Log.Add(new LogInfo(axisName, "cmmCfgSetMioProperty", string.Format("propID = cmINP_EN. propVal = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        enable_INP[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(INP_Enable)", ex));
                }
            }
        }

        /// <summary>
        /// In-position logic through INP_LOGIC. This value is read and written independently of the
        /// enable flag.
        /// </summary>
        public override int Inposition_Logic
        {
            get
            {
                try
                {
                    int errorCode = 0;
                    logic_INP[1] = logic_INP[0];
                    errorCode = SafeNativeMethods.cmmCfgGetMioProperty(ID, (int)cmMioProp.INP_LOGIC, ref logic_INP[0]);
                    if (logic_INP[1] != logic_INP[0])
                        Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = cmINP_LOGIC. propVal = {0} → {1}", logic_INP[1], logic_INP[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(INP_LOGIC)", ex));
                }

                return logic_INP[0];
            }
            set
            {
                try
                {
                    int errorCode = 0;
                    errorCode = SafeNativeMethods.cmmCfgSetMioProperty(ID, (int)cmMioProp.INP_LOGIC, value);
                    Log.Add(new LogInfo(axisName, "cmmCfgSetMioProperty", string.Format("propID = cmINP_LOGIC. propVal = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        logic_INP[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(INP_LOGIC)", ex));
                }
            }
        }
        #endregion
        #endregion

        #region ▣ LTC
        #region ▣ LTC - GETSET
        /// <summary>
        /// LTC logic through LTC_LOGIC, with the same pattern and local errorCode as the other MIO
        /// properties.
        /// </summary>
        public override int LTC_Logic
        {
            get
            {
                try
                {
                    int errorCode = 0;
                    logic_LTC[1] = logic_LTC[0];
                    errorCode = SafeNativeMethods.cmmCfgGetMioProperty(ID, (int)cmMioProp.LTC_LOGIC, ref logic_LTC[0]);
                    if (logic_LTC[1] != logic_LTC[0])
                        Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = cmLTC_LOGIC. propVal = {0} → {1}", logic_LTC[1], logic_LTC[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(Inp_Logic)", ex));
                }
                return logic_LTC[0];
            }
            set
            {
                try
                {
                    int errorCode = 0;
                    errorCode = SafeNativeMethods.cmmCfgSetMioProperty(ID, (int)cmMioProp.LTC_LOGIC, value);
                    Log.Add(new LogInfo(axisName, "cmmCfgSetMioProperty", string.Format("propID = cmLTC_LOGIC. propVal = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        logic_LTC[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(LTC_LOGIC)", ex));
                }
            }
        }

        /// <summary>
        /// Second latch source through LTC2SRC. The int passes through unchanged; its meaning is
        /// defined by the driver.
        /// </summary>
        public override int LTC2_Source
        {
            get
            {
                try
                {
                    int errorCode = 0;
                    source_LTC2[1] = source_LTC2[0];
                    errorCode = SafeNativeMethods.cmmCfgGetMioProperty(ID, (int)cmMioProp.LTC2SRC, ref source_LTC2[0]);
                    if (source_LTC2[1] != source_LTC2[0])
                        Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = cmLTC_LTC2SRC. propVal = {0} → {1}", source_LTC2[1], source_LTC2[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(cmLTC_LTC2SRC)", ex));
                }
                return source_LTC2[0];
            }
            set
            {
                try
                {
                    int errorCode = 0;
                    errorCode = SafeNativeMethods.cmmCfgSetMioProperty(ID, (int)cmMioProp.LTC2SRC, value);
                    Log.Add(new LogInfo(axisName, "cmmCfgSetMioProperty", string.Format("propID = cmLTC_LTC2SRC. propVal = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        source_LTC2[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(LTC2SRC)", ex));
                }
            }
        }
        #endregion
        #endregion

        #region ▣ ORG
        #region ▣ ORG - GETSET
        /// <summary>
        /// ORG logic through ORG_LOGIC, cached in logic_ORG with change logging.
        /// </summary>
        public override int ORG_Logic
        {
            get
            {
                try
                {
                    int errorCode = 0;
                    logic_ORG[1] = logic_ORG[0];
                    errorCode = SafeNativeMethods.cmmCfgGetMioProperty(ID, (int)cmMioProp.ORG_LOGIC, ref logic_ORG[0]);
                    if (logic_ORG[1] != logic_ORG[0])
                        Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = cmORG_LOGIC. propVal = {0} → {1}", logic_ORG[1], logic_ORG[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(ORG_Logic)", ex));
                }
                return logic_ORG[0];
            }
            set
            {
                try
                {
                    int errorCode = 0;
                    errorCode = SafeNativeMethods.cmmCfgSetMioProperty(ID, (int)cmMioProp.ORG_LOGIC, value);
                    Log.Add(new LogInfo(axisName, "cmmCfgSetMioProperty", string.Format("propID = cmORG_LOGIC. propVal = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        logic_ORG[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(ORG_Logic)", ex));
                }
            }
        }
        #endregion
        #endregion

        #region ▣ STA / STP
        #region ▣ STA / STP - GETSET
        /// <summary>
        /// STA mode through STA_MODE. STA_Trigger and STP_Mode are separate properties with
        /// separate caches.
        /// </summary>
        public override int STA_Mode
        {
            get
            {
                try
                {
                    int errorCode = 0;
                    mode_STA[1] = mode_STA[0];
                    errorCode = SafeNativeMethods.cmmCfgGetMioProperty(ID, (int)cmMioProp.STA_MODE, ref mode_STA[0]);
                    if (mode_STA[1] != mode_STA[0])
                        Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = cmSTA_MODE. propVal = {0} → {1}", mode_STA[1], mode_STA[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(PM_STA_MODE)", ex));
                }
                return mode_STA[0];
            }
            set
            {
                try
                {
                    int errorCode = 0;
                    errorCode = SafeNativeMethods.cmmCfgSetMioProperty(ID, (int)cmMioProp.STA_MODE, value);
                    Log.Add(new LogInfo(axisName, "cmmCfgSetMioProperty", string.Format("propID = cmSTA_MODE. propVal = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        mode_STA[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(PM_STA_MODE)", ex));
                }
            }
        }

        /// <summary>
        /// STA trigger through STA_TRG. A failed write leaves trigger_STA[0] unchanged.
        /// </summary>
        public override int STA_Trigger
        {
            get
            {
                try
                {
                    int errorCode = 0;
                    trigger_STA[1] = trigger_STA[0];
                    errorCode = SafeNativeMethods.cmmCfgGetMioProperty(ID, (int)cmMioProp.STA_TRG, ref trigger_STA[0]);
                    if (trigger_STA[1] != trigger_STA[0])
                        Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = cmSTA_TRG. propVal = {0} → {1}", trigger_STA[1], trigger_STA[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(STA_TRG)", ex));
                }
                return trigger_STA[0];
            }
            set
            {
                try
                {
                    int errorCode = 0;
                    errorCode = SafeNativeMethods.cmmCfgSetMioProperty(ID, (int)cmMioProp.STA_TRG, value);
                    Log.Add(new LogInfo(axisName, "cmmCfgSetMioProperty", string.Format("propID = cmSTA_TRG. propVal = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        trigger_STA[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(STA_TRG)", ex));
                }
            }
        }

        /// <summary>
        /// STP mode through STP_MODE, with the same success-gated update.
        /// </summary>
        public override int STP_Mode
        {
            get
            {
                try
                {
                    int errorCode = 0;
                    mode_STP[1] = mode_STP[0];
                    errorCode = SafeNativeMethods.cmmCfgGetMioProperty(ID, (int)cmMioProp.STP_MODE, ref mode_STP[0]);
                    if (mode_STP[1] != mode_STP[0])
                        Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = cmSTP_MODE. propVal = {0} → {1}", mode_STP[1], mode_STP[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(PM_STP_MODE)", ex));
                }
                return mode_STP[0];
            }
            set
            {
                try
                {
                    int errorCode = 0;
                    errorCode = SafeNativeMethods.cmmCfgSetMioProperty(ID, (int)cmMioProp.STP_MODE, value);
                    Log.Add(new LogInfo(axisName, "cmmCfgSetMioProperty", string.Format("propID = cmSTP_MODE. propVal = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                    {
                        mode_STP[0] = value;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(PM_STP_MODE)", ex));
                }
            }
        }
        #endregion
        #endregion

        #region ▣ CLR
        #region ▣ CLR - GETSET
        /// <summary>
        /// CLR counter selection through CLR_CNTR. CLR_SigType below is stored separately.
        /// </summary>
        public override int CLR_Counter
        {
            get
            {
                try
                {
                    int errorCode = 0;
                    counter_CLR[1] = counter_CLR[0];
                    errorCode = SafeNativeMethods.cmmCfgGetMioProperty(ID, (int)cmMioProp.CLR_CNTR, ref counter_CLR[0]);
                    if (counter_CLR[1] != counter_CLR[0])
                        Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = cmCLR_CNTR. propVal = {0} → {1}", counter_CLR[1], counter_CLR[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(CLR_CNTR)", ex));
                }
                return counter_CLR[0];
            }
            set
            {
                try
                {
                    int errorCode = 0;
                    errorCode = SafeNativeMethods.cmmCfgSetMioProperty(ID, (int)cmMioProp.CLR_CNTR, value);
                    Log.Add(new LogInfo(axisName, "cmmCfgSetMioProperty", string.Format("propID = cmCLR_CNTR. propVal = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        counter_CLR[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(CLR_CNTR)", ex));
                }
            }
        }

        /// <summary>
        /// CLR signal type through CLR_SIGTYPE, with the same two-slot getter and gated setter.
        /// </summary>
        public override int CLR_SigType
        {
            get
            {
                try
                {
                    int errorCode = 0;
                    sigType_CLR[1] = sigType_CLR[0];
                    errorCode = SafeNativeMethods.cmmCfgGetMioProperty(ID, (int)cmMioProp.CLR_SIGTYPE, ref sigType_CLR[0]);
                    if (sigType_CLR[1] != sigType_CLR[0])
                        Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = cmCLR_SIGTYPE. propVal = {0} → {1}", sigType_CLR[1], sigType_CLR[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(CLR_SIGTYPE)", ex));
                }
                return sigType_CLR[0];
            }
            set
            {
                try
                {
                    int errorCode = 0;
                    errorCode = SafeNativeMethods.cmmCfgSetMioProperty(ID, (int)cmMioProp.CLR_SIGTYPE, value);
                    Log.Add(new LogInfo(axisName, "cmmCfgSetMioProperty", string.Format("propID = cmCLR_SIGTYPE. propVal = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        sigType_CLR[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(CLR_SIGTYPE)", ex));
                }
            }
        }
        #endregion
        #endregion

        #region ▣ CMP PWidth / ERC OnTime / SVON
        /// <summary>
        /// CMP pulse width through CMP_PWIDTH. It is an int sent as given, and no range check is
        /// made here.
        /// </summary>
        public override int CMP_PWidth
        {
            get
            {
                try
                {
                    int errorCode = 0;
                    pWidth_CMP[1] = pWidth_CMP[0];
                    errorCode = SafeNativeMethods.cmmCfgGetMioProperty(ID, (int)cmMioProp.CMP_PWIDTH, ref pWidth_CMP[0]);
                    if (pWidth_CMP[1] != pWidth_CMP[0])
                        Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = cmCMP_PWIDTH. propVal = {0} → {1}", pWidth_CMP[1], pWidth_CMP[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(CMP_PWidth)", ex));
                }
                return pWidth_CMP[0];
            }
            set
            {
                try
                {
                    int errorCode = 0;
                    errorCode = SafeNativeMethods.cmmCfgSetMioProperty(ID, (int)cmMioProp.CMP_PWIDTH, value);
                    Log.Add(new LogInfo(axisName, "cmmCfgSetMioProperty", string.Format("propID = cmCMP_PWIDTH. propVal = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        pWidth_CMP[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(cmCMP_PWIDTH)", ex));
                }
            }
        }

        /// <summary>
        /// ERC on-time through ERC_ONTIME. Its value is not checked here before being sent.
        /// </summary>
        public override int ERC_OnTime
        {
            get
            {
                try
                {
                    int errorCode = 0;
                    onTime_ERC[1] = onTime_ERC[0];
                    errorCode = SafeNativeMethods.cmmCfgGetMioProperty(ID, (int)cmMioProp.ERC_ONTIME, ref onTime_ERC[0]);
                    if (onTime_ERC[1] != onTime_ERC[0])
                        Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = cmERC_ONTIME. propVal = {0} → {1}", onTime_ERC[1], onTime_ERC[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(ERC_OnTime)", ex));
                }
                return onTime_ERC[0];
            }
            set
            {
                try
                {
                    int errorCode = 0;
                    errorCode = SafeNativeMethods.cmmCfgSetMioProperty(ID, (int)cmMioProp.ERC_ONTIME, value);
                    Log.Add(new LogInfo(axisName, "cmmCfgSetMioProperty", string.Format("propID = cmERC_ONTIME. propVal = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        onTime_ERC[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(cmERC_ONTIME)", ex));
                }
            }
        }

        /// <summary>
        /// Servo-on signal logic through SVON_LOGIC. This is separate from IsServoOn, which
        /// switches the servo itself.
        /// </summary>
        public override int SVON_Logic
        {
            get
            {
                try
                {
                    int errorCode = 0;
                    logic_SVON[1] = logic_SVON[0];
                    errorCode = SafeNativeMethods.cmmCfgGetMioProperty(ID, (int)cmMioProp.SVON_LOGIC, ref logic_SVON[0]);
                    if (logic_SVON[1] != logic_SVON[0])
                        Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = cmSVON_LOGIC. propVal = {0} → {1}", logic_SVON[1], logic_SVON[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(SVON_LOGIC)", ex));
                }
                return logic_SVON[0];
            }
            set
            {
                try
                {
                    int errorCode = 0;
                    errorCode = SafeNativeMethods.cmmCfgSetMioProperty(ID, (int)cmMioProp.SVON_LOGIC, value);
                    Log.Add(new LogInfo(axisName, "cmmCfgSetMioProperty", string.Format("propID = cmSVON_LOGIC. propVal = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        logic_SVON[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(SVON_LOGIC)", ex));
                }
            }
        }
        #endregion

        #region ▣ SoftLimit
        /// <summary>
        /// A single call returns the enable flag and both limits. Each of the three soft-limit
        /// getters therefore refreshes all three caches but logs only a change in its own value.
        /// Unlike the MIO block, this section uses a local errorCode only in the enable getter and
        /// setter and in the N and P getters.
        /// </summary>
        public override int SoftLimit_Enable
        {
            get
            {
                try
                {
                    int errorCode = 0;
                    softLimit_Enable[1] = softLimit_Enable[0];
                    errorCode = SafeNativeMethods.cmmCfgGetSoftLimit(ID, ref softLimit_Enable[0], ref softLimit_N[0], ref softLimit_P[0]);
                    if (softLimit_Enable[1] != softLimit_Enable[0])
                        Log.Add(new LogInfo(axisName, "cmmCfgGetSoftLimit", string.Format("softLimitEnable = {0} → {1}. softLimitN = {2}, softLimitP = {3}", softLimit_Enable[1], softLimit_Enable[0], softLimit_N[0], softLimit_P[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "SoftLimitEnable_Get", ex));
                }
                return softLimit_Enable[0];
            }
            set
            {
                try
                {
                    int errorCode = 0;
                    // Sends the new enable flag together with the cached N and P limits. Read
                    // SoftLimit_N and SoftLimit_P first, or the driver receives whatever those
                    // caches hold. For example, with N at -100 and P at 100, enabling sends (ID,
                    // 1, -100, 100).
                    errorCode = SafeNativeMethods.cmmCfgSetSoftLimit(ID, value, softLimit_N[0], softLimit_P[0]);
                    Log.Add(new LogInfo(axisName, "cmmCfgSetSoftLimit", string.Format("deviceID = {0}. softLimitEnable = {1}. softLimitN = {2}, softLimitP = {3}", motInfo.ID, value, softLimit_N[0], softLimit_P[0]), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        softLimit_Enable[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "SoftLimitEnable_Set", ex));
                }
            }
        }

        /// <summary>
        /// Reads the same triple as SoftLimit_Enable but logs only when the negative limit changes.
        /// The returned value comes from slot [0].
        /// </summary>
        public override double SoftLimit_N
        {
            get
            {
                try
                {
                    int errorCode = 0;
                    softLimit_N[1] = softLimit_N[0];
                    errorCode = SafeNativeMethods.cmmCfgGetSoftLimit(ID, ref softLimit_Enable[0], ref softLimit_N[0], ref softLimit_P[0]);
                    if (softLimit_N[1] != softLimit_N[0])
                        Log.Add(new LogInfo(axisName, "cmmCfgGetSoftLimit", string.Format("softLimitEnable = {0}. softLimitN = {1}  → {2}, softLimitP = {3}", softLimit_Enable[0], softLimit_N[1], softLimit_N[0], softLimit_P[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "SoftLimitN_Get", ex));
                }
                return softLimit_N[0];
            }
            set
            {
                try
                {
                    // Resends the cached enable flag and positive limit alongside the new negative
                    // limit, so those caches must already be current.
                    errorCode = SafeNativeMethods.cmmCfgSetSoftLimit(ID, softLimit_Enable[0], value, softLimit_P[0]);
                    Log.Add(new LogInfo(axisName, "cmmCfgSetSoftLimit", string.Format("softLimitEnable = {0}. softLimitN = {1}, softLimitP = {2}", softLimit_Enable[0], value, softLimit_P[0]), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        softLimit_N[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "SoftLimitN_Set", ex));
                }
            }
        }

        /// <summary>
        /// The positive-limit view of the shared soft-limit triple. Reading it also refreshes the
        /// enable flag and the negative limit.
        /// </summary>
        public override double SoftLimit_P
        {
            get
            {
                try
                {
                    int errorCode = 0;
                    softLimit_P[1] = softLimit_P[0];
                    errorCode = SafeNativeMethods.cmmCfgGetSoftLimit(ID, ref softLimit_Enable[0], ref softLimit_N[0], ref softLimit_P[0]);
                    if (softLimit_P[1] != softLimit_P[0])
                        Log.Add(new LogInfo(axisName, "cmmCfgGetSoftLimit", string.Format("softLimitEnable = {0}. softLimitN = {1}, softLimitP = {2} → {3}", softLimit_Enable[0], softLimit_N[0], softLimit_P[1], softLimit_P[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "SoftLimitP_Get", ex));
                }
                return softLimit_P[0];
            }
            set
            {
                try
                {
                    // Resends the cached enable flag and negative limit with the new positive
                    // limit. The cache for P changes only on success.
                    errorCode = SafeNativeMethods.cmmCfgSetSoftLimit(ID, softLimit_Enable[0], softLimit_N[0], value);
                    Log.Add(new LogInfo(axisName, "cmmCfgSetSoftLimit", string.Format("softLimitEnable = {0}. softLimitN = {1}, softLimitP = {2}", softLimit_Enable[0], softLimit_N[0], value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        softLimit_P[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "SoftLimitP_Set", ex));
                }
            }
        }
        #endregion

        #region ▣ RingCounter
        /// <summary>
        /// Reads through the cached ringCounter_Target, so changing the target first changes which
        /// counter is queried. The driver's double maximum lands in ringCounter_Max_double, and its
        /// truncated form lands in ringCounter_Max[0], but only a change in the enable flag is
        /// logged here.
        /// </summary>
        public override int RingCounter_Enable
        {
            get
            {
                try
                {
                    int errorCode = 0;
                    ringCounter_Enable[1] = ringCounter_Enable[0];
                    errorCode = SafeNativeMethods.cmmCfgGetRingCntr(ID, ringCounter_Target, ref ringCounter_Enable[0], ref ringCounter_Max_double);
                    // The cast truncates toward zero. For example, 3600.7 becomes 3600, so any
                    // fractional part of the maximum is dropped from the int cache.
                    ringCounter_Max[0] = (int)ringCounter_Max_double;
                    if (ringCounter_Enable[1] != ringCounter_Enable[0])
                        Log.Add(new LogInfo(axisName, "cmmCfgGetRingCntr", string.Format("TargCntr = {0}. isEnable = {1} → {2}, CntMax = {3}", ringCounter_Target, ringCounter_Enable[1], ringCounter_Enable[0], ringCounter_Max[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "RingEnable_Get", ex));
                }
                return ringCounter_Enable[0];
            }
            set
            {
                try
                {
                    // Sends the new enable flag with the cached target and the cached int maximum.
                    // If RingCounter_Max has not been read, that cached maximum may not match the
                    // driver.
                    errorCode = SafeNativeMethods.cmmCfgSetRingCntr(ID, ringCounter_Target, value, ringCounter_Max[0]);
                    Log.Add(new LogInfo(axisName, "cmmCfgSetRingCntr", string.Format("TargCntr = {0}. isEnable = {1}, CntMax = {2}", ringCounter_Target, value, ringCounter_Max[0]), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        ringCounter_Enable[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "RingEnable_Set", ex));
                }
            }
        }

        /// <summary>
        /// Hidden from the property grid. RingCounter_AbsMode and RingCounter_Direction are plain
        /// stored values and never reach the driver from this class.
        /// </summary>
        [Browsable(false)]
        public override bool RingCounter_AbsMode { get; set; }
        [Browsable(false)]
        public override int RingCounter_Direction { get; set; }

        /// <summary>
        /// The getter returns only the cached target and never queries the driver. The setter
        /// resends the cached enable flag and maximum under the new target, and the target switches
        /// locally only on success. All later ring reads and writes then use that target.
        /// </summary>
        public override int RingCounter_Target
        {
            get
            {
                return ringCounter_Target;
            }
            set
            {
                try
                {
                    int errorCode = 0;
                    errorCode = SafeNativeMethods.cmmCfgSetRingCntr(ID, value, ringCounter_Enable[0], ringCounter_Max[0]);
                    Log.Add(new LogInfo(axisName, "cmmCfgSetRingCntr", string.Format("TargCntr = {0}. isEnable = {1}, CntMax = {2}", value, ringCounter_Enable[0], ringCounter_Max[0]), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        ringCounter_Target = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "RingTarget_Set", ex));
                }
            }
        }

        /// <summary>
        /// Refreshes both enable and maximum for the current target, then logs only when the
        /// truncated int maximum changes.
        /// </summary>
        public override int RingCounter_Max
        {
            get
            {
                try
                {
                    int errorCode = 0;
                    ringCounter_Max[1] = ringCounter_Max[0];
                    errorCode = SafeNativeMethods.cmmCfgGetRingCntr(ID, ringCounter_Target, ref ringCounter_Enable[0], ref ringCounter_Max_double);
                    ringCounter_Max[0] = (int)ringCounter_Max_double;
                    if (ringCounter_Max[1] != ringCounter_Max[0])
                        Log.Add(new LogInfo(axisName, "cmmCfgGetRingCntr", string.Format("TargCntr = {0}. isEnable = {1}. CntMax = {2} → {3}", ringCounter_Target, ringCounter_Enable[0], ringCounter_Max[1], ringCounter_Max[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "RingMax_Get", ex));
                }
                return ringCounter_Max[0];
            }
            set
            {
                try
                {
                    // Sends the new maximum with the cached target and enable flag. On success the
                    // int cache takes the value directly, without passing through the double
                    // field.
                    errorCode = SafeNativeMethods.cmmCfgSetRingCntr(ID, ringCounter_Target, ringCounter_Enable[0], value);
                    Log.Add(new LogInfo(axisName, "cmmCfgSetRingCntr", string.Format("TargCntr = {0}. isEnable = {1}, CntMax = {2}", ringCounter_Target, ringCounter_Enable[0], value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        ringCounter_Max[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "RingMax_Set", ex));
                }
            }
        }

        /// <summary>
        /// Stored only and hidden from the grid. No driver call uses this value here.
        /// </summary>
        [Browsable(false)]
        public override int RingCounter_Min { get; set; }
        #endregion

        #region ▣ SD
        #region ▣ SD - GETSET
        /// <summary>
        /// From the SD block on, accessors assign the member errorCode instead of a local, so the
        /// member does reflect these reads and writes.
        /// </summary>
        public override int SD_Enable
        {
            get
            {
                try
                {
                    sd_Enable[1] = sd_Enable[0];
                    errorCode = SafeNativeMethods.cmmCfgGetMioProperty(ID, (int)cmMioProp.SD_EN, ref sd_Enable[0]);
                    if (sd_Enable[1] != sd_Enable[0])
                        Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = cmSD_EN. propVal = {0} → {1}", sd_Enable[1], sd_Enable[0]), errorCode, LogLevel.SETUPCHANGE));

                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(SD_Enable)", ex));
                }
                return sd_Enable[0];
            }
            // SD enable is written through SD_EN. The cache follows only on success, so a rejected
            // write keeps the last known value.
            set
            {
                try
                {
                    errorCode = SafeNativeMethods.cmmCfgSetMioProperty(ID, (int)cmMioProp.SD_EN, value);
                    Log.Add(new LogInfo(axisName, "cmmCfgSetMioProperty", string.Format("propID = cmSD_EN. propVal = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        sd_Enable[0] = value;

                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(SD_Enable)", ex));
                }
            }
        }

        /// <summary>
        /// SD logic through SD_LOGIC, with the same two-slot getter.
        /// </summary>
        public override int SD_Logic
        {
            get
            {
                try
                {
                    sd_Logic[1] = sd_Logic[0];
                    errorCode = SafeNativeMethods.cmmCfgGetMioProperty(ID, (int)cmMioProp.SD_LOGIC, ref sd_Logic[0]);
                    if (sd_Logic[1] != sd_Logic[0])
                        Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = cmSD_LOGIC. propVal = {0} → {1}", sd_Logic[1], sd_Logic[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(SD_LOGIC)", ex));
                }
                return sd_Logic[0];
            }
            set
            {
                try
                {
                    errorCode = SafeNativeMethods.cmmCfgSetMioProperty(ID, (int)cmMioProp.SD_LOGIC, value);
                    Log.Add(new LogInfo(axisName, "cmmCfgSetMioProperty", string.Format("propID = cmSD_LOGIC. propVal = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        sd_Logic[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(SD_LOGIC)", ex));
                }
            }
        }

        /// <summary>
        /// SD latch through SD_LATCH. The change log compares the value saved in slot [1] with the
        /// fresh read in slot [0].
        /// </summary>
        public override int SD_Latch
        {
            get
            {
                try
                {
                    sd_Latch[1] = sd_Latch[0];

                    errorCode = SafeNativeMethods.cmmCfgGetMioProperty(ID, (int)cmMioProp.SD_LATCH, ref sd_Latch[0]);
                    if (sd_Latch[1] != sd_Latch[0])
                        Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = cmSD_LATCH. propVal = {0} → {1}", sd_Latch[1], sd_Latch[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(SD_LATCH)", ex));
                }
                return sd_Latch[0];
            }
            set
            {
                try
                {
                    errorCode = SafeNativeMethods.cmmCfgSetMioProperty(ID, (int)cmMioProp.SD_LATCH, value);

                    Log.Add(new LogInfo(axisName, "cmmCfgSetMioProperty", string.Format("propID = cmSD_LATCH. propVal = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        sd_Latch[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(SD_Latch)", ex));
                }
            }
        }

        /// <summary>
        /// SD mode through SD_MODE, cached in sd_Mode with change logging.
        /// </summary>
        public override int SD_Mode
        {
            get
            {
                try
                {
                    sd_Mode[1] = sd_Mode[0];
                    errorCode = SafeNativeMethods.cmmCfgGetMioProperty(ID, (int)cmMioProp.SD_MODE, ref sd_Mode[0]);
                    if (sd_Mode[1] != sd_Mode[0])
                        Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = cmSD_MODE. propVal = {0} → {1}", sd_Mode[1], sd_Mode[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(PM_SD_MODE)", ex));
                }
                return sd_Mode[0];
            }
            set
            {
                try
                {
                    errorCode = SafeNativeMethods.cmmCfgSetMioProperty(ID, (int)cmMioProp.SD_MODE, value);
                    Log.Add(new LogInfo(axisName, "cmmCfgSetMioProperty", string.Format("propID = cmSD_MODE. propVal = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        sd_Mode[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(PM_SD_MODE)", ex));
                }
            }
        }
        #endregion
        #endregion

        #region ▣ SxOption
        /// <summary>
        /// Reads the offset as a double into slot [0] after saving the previous value in slot [1].
        /// Only a change is logged. The setter caches the offset only after the driver accepts it.
        /// </summary>
        public override double RdpOffset
        {
            get
            {
                try
                {
                    rdpOffset[1] = rdpOffset[0];
                    errorCode = SafeNativeMethods.cmmSxOptGetRdpOffset(ID, ref rdpOffset[0]);
                    if (rdpOffset[1] != rdpOffset[0])
                        Log.Add(new LogInfo(axisName, "cmmSxOptGetRdpOffset", string.Format("rdpOffset[0] = {0} → {1}", rdpOffset[1], rdpOffset[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "RdpOffset_Get", ex));
                }
                return rdpOffset[0];
            }
            set
            {
                try
                {
                    errorCode = SafeNativeMethods.cmmSxOptSetRdpOffset(ID, value);
                    Log.Add(new LogInfo(axisName, "cmmSxOptSetRdpOffset", string.Format("rdpOffset[0] = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        rdpOffset[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "RdpOffset_Set", ex));
                }
            }
        }
        #endregion

        #region ▣ SxMove
        /// <summary>
        /// Passes the distance and the blocking flag through and returns true only when errorCode
        /// is 0. There is no try/catch, so exceptions reach the caller, and errorCode keeps the
        /// code for inspection after a false return.
        /// </summary>
        public override bool SxMove(double distance, int isBlocking)
        {
            this.errorCode = SafeNativeMethods.cmmSxMove(ID, distance, isBlocking);
            Log.Add(new LogInfo(axisName, "cmmSxMove", string.Format("ID : {0}, distance : {1}. isBlocking : {2}", ID, distance, isBlocking), errorCode, LogLevel.CMD));
            return this.errorCode == 0;
        }

        /// <summary>
        /// Like SxMove but without a blocking argument. It returns true only on a zero errorCode.
        /// </summary>
        public override bool SxMoveStart(double distance)
        {
            this.errorCode = SafeNativeMethods.cmmSxMoveStart(ID, distance);
            Log.Add(new LogInfo(axisName, "cmmSxMoveStart", string.Format("ID : {0}. distance : {1}", ID, distance), errorCode, LogLevel.CMD));
            return this.errorCode == 0;
        }

        /// <summary>
        /// Takes a target position rather than a distance, and passes the blocking flag through. It
        /// reports success the same way as SxMove.
        /// </summary>
        public override bool SxMoveTo(double position, int isBlocking)
        {
            this.errorCode = SafeNativeMethods.cmmSxMoveTo(ID, position, isBlocking);
            Log.Add(new LogInfo(axisName, "cmmSxMoveTo", string.Format("ID : {0}. position : {1}. isBlocking : {2}", ID, position, isBlocking), errorCode, LogLevel.CMD));
            return this.errorCode == 0;
        }

        /// <summary>
        /// Start-only form of SxMoveTo, with no blocking argument. It returns true on a zero
        /// errorCode.
        /// </summary>
        public override bool SxMoveToStart(double position)
        {
            this.errorCode = SafeNativeMethods.cmmSxMoveToStart(ID, position);
            Log.Add(new LogInfo(axisName, "cmmSxMoveToStart", string.Format("ID : {0}. Position : {1}", ID, position), errorCode, LogLevel.CMD));
            return this.errorCode == 0;
        }

        /// <summary>
        /// Starts motion with only a direction and no distance or position. The int direction is
        /// passed through unchanged.
        /// </summary>
        public override bool SxVMoveStart(int direction)
        {
            this.errorCode = SafeNativeMethods.cmmSxVMoveStart(ID, direction);
            Log.Add(new LogInfo(axisName, "cmmSxVMoveStart", string.Format("ID : {0}. direction : {1}", ID, direction), errorCode, LogLevel.CMD));
            return this.errorCode == 0;
        }
        #endregion;

        #region ▣ SxStop
        /// <summary>
        /// The third driver argument is fixed at 0, which the log labels isBlocking. Only
        /// isWaitComplete comes from the caller.
        /// </summary>
        public override bool SxStop(int isWaitComplete)
        {
            this.errorCode = SafeNativeMethods.cmmSxStop(ID, isWaitComplete, 0);
            Log.Add(new LogInfo(axisName, "cmmSxStop", string.Format("ID : {0}. waitCompt : {1}. isBlocking : 0", ID, isWaitComplete), errorCode, LogLevel.CMD));
            return this.errorCode == 0;
        }

        /// <summary>
        /// Takes no arguments beyond the axis ID. It returns true only when the driver reports 0.
        /// </summary>
        public override bool SxStopEmg()
        {
            this.errorCode = SafeNativeMethods.cmmSxStopEmg(ID);
            Log.Add(new LogInfo(axisName, "cmmSxStopEmg", string.Format("ID : {0}", ID), errorCode, LogLevel.CMD));
            return this.errorCode == 0;
        }
        #endregion

        #region ▣ SxIsBusy
        /// <summary>
        /// Returns the inverse of isDone: a driver value of 0 means busy (true), and 1 means not
        /// busy (false). errorCode is not consulted, so on a failed read isDone keeps its previous
        /// value and the answer reflects that earlier value.
        /// </summary>
        public override bool SxIsBusy()
        {
            errorCode = SafeNativeMethods.cmmSxIsDone(ID, ref isDone);
            Log.Add(new LogInfo(axisName, "cmmSxIsDone", string.Format("ID : {0}. isDone : {1}", ID, isDone), errorCode, LogLevel.ALL));
            return isDone == 0;
        }
        #endregion;

        #region ▣ OverrideSpeed
        /// <summary>
        /// Calls the override with only the axis ID. The return value is true when errorCode is 0.
        /// </summary>
        public override bool OverrideSpeed()
        {
            errorCode = SafeNativeMethods.cmmOverrideSpeedSet(ID);
            Log.Add(new LogInfo(axisName, string.Format("ID : {0}. cemOverrideSpeedSet", ID), errorCode, LogLevel.CMD));
            return errorCode == 0;
        }
        #endregion

        #region ▣ Alarm
        /// <summary>
        /// Pulses the reset input by writing 1, waiting 100 ms, then writing 0. The calling thread
        /// is blocked for at least that long. errorCode ends up holding only the result of the
        /// second write, and without a try/catch any exception reaches the caller.
        /// </summary>
        public override void ResetAlarm()
        {
            errorCode = SafeNativeMethods.cmmGnSetAlarmRes(ID, 1);
            Log.Add(new LogInfo(axisName, "cmmGnSetAlarmRes", string.Format("ID : {0}. isReset : 1", ID), errorCode, LogLevel.CMD));
            Thread.Sleep(100);
            errorCode = SafeNativeMethods.cmmGnSetAlarmRes(ID, 0);
            Log.Add(new LogInfo(axisName, "cmmGnSetAlarmRes", string.Format("ID : {0}. isReset : 0", ID), errorCode, LogLevel.CMD));
        }
        #endregion
        #endregion
        #endregion

        #region ▣ Control Mode / In-Out
        /// <summary>
        /// Control mode is read into slot [0], and a change from the saved slot [1] is logged. The
        /// setter caches only on success.
        /// </summary>
        public override int Mode_Control
        {
            get
            {
                try
                {
                    mode_Control[1] = mode_Control[0];
                    errorCode = SafeNativeMethods.cmmCfgGetCtrlMode(ID, ref mode_Control[0]);
                    if (mode_Control[1] != mode_Control[0])
                        Log.Add(new LogInfo(axisName, "cmmCfgGetCtrlMode", string.Format("controlMode = {0} → {1}", mode_Control[1], mode_Control[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "controlMode_Get", ex));
                }
                return mode_Control[0];
            }
            set
            {
                try
                {
                    errorCode = SafeNativeMethods.cmmCfgSetCtrlMode(ID, value);
                    Log.Add(new LogInfo(axisName, "cmmCfgSetCtrlMode", string.Format("controlMode = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        mode_Control[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "controlMode_Set", ex));
                }
            }
        }

        /// <summary>
        /// In/out ratio as a double, using the same read-compare-log getter and success-gated
        /// setter.
        /// </summary>
        public override double Input_Ratio
        {
            get
            {
                try
                {
                    inoutRatio[1] = inoutRatio[0];
                    errorCode = SafeNativeMethods.cmmCfgGetInOutRatio(ID, ref inoutRatio[0]);
                    if (inoutRatio[1] != inoutRatio[0])
                        Log.Add(new LogInfo(axisName, "cmmCfgGetInOutRatio", string.Format("inoutRatio = {0} → {1}", inoutRatio[1], inoutRatio[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "inoutRatio_Get", ex));
                }
                return inoutRatio[0];
            }
            set
            {
                try
                {
                    errorCode = SafeNativeMethods.cmmCfgSetInOutRatio(ID, value);
                    Log.Add(new LogInfo(axisName, "cmmCfgSetInOutRatio", string.Format("inoutRatio = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        inoutRatio[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "inoutRatio_Set", ex));
                }
            }
        }

        /// <summary>
        /// One driver call carries both the input mode and the reverse flag, so this getter also
        /// refreshes isReverse[0]. The setter sends the cached reverse flag with the new mode, so
        /// read Input_IsReverse first if it may have changed on the driver.
        /// </summary>
        public override int Input_Mode
        {
            get
            {
                try
                {
                    int errorCode = 0;
                    mode_Input[1] = mode_Input[0];
                    errorCode = SafeNativeMethods.cmmCfgGetInMode(ID, ref mode_Input[0], ref isReverse[0]);
                    if (mode_Input[1] != mode_Input[0])
                        Log.Add(new LogInfo(axisName, "cmmCfgGetInMode", string.Format("inMode = {0} → {1}. isReverse = {2}", mode_Input[1], mode_Input[0], isReverse), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "inMode_Get", ex));
                }
                return mode_Input[0];
            }
            set
            {
                try
                {
                    int errorCode = 0;
                    errorCode = SafeNativeMethods.cmmCfgSetInMode(ID, value, isReverse[0]);
                    Log.Add(new LogInfo(axisName, "cmmCfgSetInMode", string.Format("inMode = {0}. isReverse = {1}", value, isReverse), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        mode_Input[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "inMode_Set", ex));
                }
            }
        }

        /// <summary>
        /// The reverse-flag view of the same input-mode call. Reading it also refreshes
        /// mode_Input[0], and the setter resends the cached mode.
        /// </summary>
        public override int Input_IsReverse
        {
            get
            {
                try
                {
                    int errorCode = 0;
                    isReverse[1] = isReverse[0];
                    errorCode = SafeNativeMethods.cmmCfgGetInMode(ID, ref mode_Input[0], ref isReverse[0]);
                    if (isReverse[1] != isReverse[0])
                        Log.Add(new LogInfo(axisName, "cmmCfgGetInMode", string.Format("inMode = {0}. isReverse = {1} → {2}", mode_Input, isReverse[1], isReverse[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "isReverse_Get", ex));
                }
                return isReverse[0];
            }
            set
            {
                try
                {
                    int errorCode = 0;
                    errorCode = SafeNativeMethods.cmmCfgSetInMode(ID, mode_Input[0], value);
                    Log.Add(new LogInfo(axisName, "cmmCfgSetInMode", string.Format("inMode = {0}. isReverse = {1}", mode_Input, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        isReverse[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "isReverse_Set", ex));
                }
            }
        }

        /// <summary>
        /// Output mode through its own get/set pair, with a local errorCode in both accessors.
        /// </summary>
        public override int Output_Mode
        {
            get
            {
                try
                {
                    int errorCode = 0;
                    mode_Output[1] = mode_Output[0];
                    errorCode = SafeNativeMethods.cmmCfgGetOutMode(ID, ref mode_Output[0]);
                    if (mode_Output[1] != mode_Output[0])
                        Log.Add(new LogInfo(axisName, "cmmCfgGetOutMode", string.Format("outMode = {0} → {1}", mode_Output[1], mode_Output[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "outMode_Get", ex));
                }
                return mode_Output[0];
            }
            set
            {
                try
                {
                    int errorCode = 0;
                    errorCode = SafeNativeMethods.cmmCfgSetOutMode(ID, value);
                    Log.Add(new LogInfo(axisName, "cmmCfgSetOutMode", string.Format("outMode = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        mode_Output[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "outMode_Set", ex));
                }
            }
        }

        /// <summary>
        /// cmmCfgGetActSpdCheck and cmmCfgSetActSpdCheck take no axis ID, so the flag and interval
        /// they carry are not tied to this axis by the call itself. One call returns both the flag
        /// and the interval, and each getter refreshes both.
        /// </summary>
        public override int Input_IsSpeedCheck
        {
            get
            {
                try
                {
                    int errorCode = 0;
                    isFeedbackSpeedCheck[1] = isFeedbackSpeedCheck[0];
                    errorCode = SafeNativeMethods.cmmCfgGetActSpdCheck(ref isFeedbackSpeedCheck[0], ref feedbackSpeedCheckInterval[0]);
                    if (isFeedbackSpeedCheck[1] != isFeedbackSpeedCheck[0])
                        Log.Add(new LogInfo(axisName, "cmmCfgGetActSpdCheck", string.Format("isFeedbackSpeedCheck = {0} → {1}", isFeedbackSpeedCheck[1], isFeedbackSpeedCheck[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "IsFeedbackSpeedCheck", ex));
                }
                return isFeedbackSpeedCheck[0];
            }
            set
            {
                try
                {
                    int errorCode = 0;
                    // Sends the new flag with the cached interval. Read Input_SpeedCheckInterval
                    // first so the driver does not receive a stale interval.
                    errorCode = SafeNativeMethods.cmmCfgSetActSpdCheck(value, feedbackSpeedCheckInterval[0]);
                    Log.Add(new LogInfo(axisName, "cmmCfgSetActSpdCheck", string.Format("isFeedbackSpeedCheck = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        isFeedbackSpeedCheck[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "IsFeedbackSpeedCheck", ex));
                }
            }
        }

        /// <summary>
        /// The interval view of the shared speed-check call. Its getter uses a local errorCode,
        /// while its setter assigns the member.
        /// </summary>
        public override int Input_SpeedCheckInterval
        {
            get
            {
                try
                {
                    int errorCode = 0;
                    feedbackSpeedCheckInterval[1] = feedbackSpeedCheckInterval[0];
                    errorCode = SafeNativeMethods.cmmCfgGetActSpdCheck(ref isFeedbackSpeedCheck[0], ref feedbackSpeedCheckInterval[0]);
                    if (feedbackSpeedCheckInterval[1] != feedbackSpeedCheckInterval[0])
                        Log.Add(new LogInfo(axisName, "cmmCfgGetActSpdCheck", string.Format("feedbackSpeedCheckInterval = {0} → {1}", feedbackSpeedCheckInterval[1], feedbackSpeedCheckInterval[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "FeedbackSpeedCheckInterval", ex));
                }
                return feedbackSpeedCheckInterval[0];
            }
            set
            {
                try
                {
                    // Resends the cached check flag with the new interval, and caches the interval
                    // only on success.
                    errorCode = SafeNativeMethods.cmmCfgSetActSpdCheck(isFeedbackSpeedCheck[0], value);
                    Log.Add(new LogInfo(axisName, "cmmCfgSetActSpdCheck", string.Format("feedbackSpeedCheckInterval = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        feedbackSpeedCheckInterval[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "feedbackSpeedCheckInterval", ex));
                }
            }
        }
        #endregion

        #region ▣ Home

        #region ▣ Home - Speed
        /// <summary>
        /// Fills slot [0] of the home mode, work, accel and decel arrays. Per the log,
        /// axisHomeWorkSpeed[1] receives the reverse speed, so for that array slot [1] is a second
        /// value rather than a previous value. Failures are only logged.
        /// </summary>
        public override void GetHomeSpeed()
        {
            try
            {
                errorCode = SafeNativeMethods.cmmHomeGetSpeedPattern(ID, ref axisHomeSpeedMode[0], ref axisHomeWorkSpeed[0], ref axisHomeAccSpeed[0], ref axisHomeDecSpeed[0], ref axisHomeWorkSpeed[1]);
                Log.Add(new LogInfo(axisName, "cmmHomeGetSpeedPattern", string.Format("speedMode = {0}. workSpeed = {1}. accel = {2}. decel = {3}. reverseSpeed = {4}", axisHomeSpeedMode[0], axisHomeWorkSpeed[0], axisHomeAccSpeed[0], axisHomeDecSpeed[0], axisHomeWorkSpeed[1]), errorCode, LogLevel.ALL));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(axisName, "HomeSpeed_Get", ex));
            }
        }

        /// <summary>
        /// Sends the home speed values already placed in the axisHome arrays. isHomeSpeedChanging
        /// stays true for the whole attempt and is cleared after the catch, so it is reset even
        /// when an exception is logged.
        /// </summary>
        public override void SetHomeSpeed()
        {
            try
            {
                isHomeSpeedChanging = true;
                errorCode = SafeNativeMethods.cmmHomeSetSpeedPattern(ID, axisHomeSpeedMode[0], axisHomeWorkSpeed[0], axisHomeAccSpeed[0], axisHomeDecSpeed[0], axisHomeWorkSpeed[1]);
                Log.Add(new LogInfo(axisName, "cmmHomeSetSpeedPattern", string.Format("speedMode = {0}. workSpeed = {1}. accel = {2}. decel = {3}. reverseSpeed = {4}", axisHomeSpeedMode[0], axisHomeWorkSpeed[0], axisHomeAccSpeed[0], axisHomeDecSpeed[0], axisHomeWorkSpeed[1]), errorCode, LogLevel.CMD));
                if (errorCode == 0)
                {
                    // On success, the first three entries of each axisHome array are copied into
                    // the matching appHome array. Both sets of arrays must therefore hold at least
                    // three elements.
                    for (int i = 0; i < 3; i++)
                    {
                        appHomeSpeedMode[i] = axisHomeSpeedMode[i];
                        appHomeWorkSpeed[i] = axisHomeWorkSpeed[i];
                        appHomeAccSpeed[i] = axisHomeAccSpeed[i];
                        appHomeDecSpeed[i] = axisHomeDecSpeed[i];
                    }
                }

                // Listeners are notified after every attempt that does not throw, including one
                // the driver rejected.
                Axes.AxisHomeSpeedChange();

            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(axisName, "HomeSpeed_Set", ex));
            }
            isHomeSpeedChanging = false;

        }
        #endregion

        #region ▣ Home - Mode

        #region ▣ Home_Mode
        /// <summary>
        /// One config call carries the home mode, EZ count, escape distance and offset. Each Home_*
        /// getter refreshes all four caches, and each setter resends the cached other three. Read
        /// the related properties before writing one of them so stale values are not sent back.
        /// </summary>
        public override int Home_Mode
        {
            get
            {
                try
                {
                    int errorCode = 0;
                    home_Mode[1] = home_Mode[0];
                    errorCode = SafeNativeMethods.cmmHomeGetConfig(ID, ref home_Mode[0], ref home_EzCount[0], ref home_EscapeDistance[0], ref home_Offset[0]);
                    if (home_Mode[1] != home_Mode[0])
                        Log.Add(new LogInfo(axisName, "cmmHomeGetConfig", string.Format("homeMode = {0} → {1}. homeEzCount = {2}. homeEscapeDistance = {3}. homeOffset = {4}", home_Mode[1], home_Mode[0], home_EzCount[0], home_EscapeDistance[0], home_Offset[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeMode_Get", ex));
                }
                return home_Mode[0];
            }
            set
            {
                try
                {
                    int errorCode = 0;
                    // The EZ count, escape distance and offset here come from the caches, not from
                    // a fresh read.
                    errorCode = SafeNativeMethods.cmmHomeSetConfig(ID, value, home_EzCount[0], home_EscapeDistance[0], home_Offset[0]);
                    Log.Add(new LogInfo(axisName, "cmmHomeSetConfig", string.Format("homeMode = {0}. homeEzCount = {1}. homeEscapeDistance = {2}. homeOffset = {3}", value, home_EzCount[0], home_EscapeDistance[0], home_Offset[0]), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        home_Mode[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeMode_Set", ex));
                }
            }
        }

        /// <summary>
        /// A stored value only. Homing direction is passed explicitly to HomeMove and
        /// HomeMoveStart, not read from this property.
        /// </summary>
        public override int Home_Direction
        {
            get;
            set;
        }
        #endregion
        #region ▣ Home_EzCount
        /// <summary>
        /// The EZ-count view of the shared home config call. It logs only when the count changes.
        /// </summary>
        public override int Home_EzCount
        {
            get
            {
                try
                {
                    home_EzCount[1] = home_EzCount[0];
                    errorCode = SafeNativeMethods.cmmHomeGetConfig(ID, ref home_Mode[0], ref home_EzCount[0], ref home_EscapeDistance[0], ref home_Offset[0]);
                    if (home_EzCount[1] != home_EzCount[0])
                        Log.Add(new LogInfo(axisName, "cmmHomeGetConfig", string.Format("homeMode = {0}. homeEzCount = {1} → {2}. homeEscapeDistance = {3}. homeOffset = {4}", home_Mode, home_EzCount[1], home_EzCount[0], home_EscapeDistance[0], home_Offset[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeEzCount_Get", ex));
                }
                return home_EzCount[0];
            }
            set
            {
                try
                {
                    // Resends the cached mode, escape distance and offset with the new EZ count.
                    errorCode = SafeNativeMethods.cmmHomeSetConfig(ID, home_Mode[0], value, home_EscapeDistance[0], home_Offset[0]);
                    Log.Add(new LogInfo(axisName, "cmmHomeSetConfig", string.Format("homeMode = {0}. homeEzCount = {1}. homeEscapeDistance = {2}. homeOffset = {3}", home_Mode, value, home_EscapeDistance[0], home_Offset[0]), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        home_EzCount[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeEzCount_Set", ex));
                }
            }
        }
        #endregion

        #region ▣ Home_EscapeDistance
        /// <summary>
        /// The escape-distance view of the home config call, a double stored in slot [0].
        /// </summary>
        public override double Home_EscapeDistance
        {
            get
            {
                try
                {
                    home_EscapeDistance[1] = home_EscapeDistance[0];
                    errorCode = SafeNativeMethods.cmmHomeGetConfig(ID, ref home_Mode[0], ref home_EzCount[0], ref home_EscapeDistance[0], ref home_Offset[0]);
                    if (home_EscapeDistance[1] != home_EscapeDistance[0])
                        Log.Add(new LogInfo(axisName, "cmmHomeGetConfig", string.Format("homeMode = {0}. homeEzCount = {1}. homeEscapeDistance = {2} → {3}. homeOffset = {4}", home_Mode, home_EzCount[0], home_EscapeDistance[1], home_EscapeDistance[0], home_Offset[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeEscapeDistance_Get", ex));
                }
                return home_EscapeDistance[0];
            }
            set
            {
                try
                {
                    // Resends the cached mode, EZ count and offset with the new escape distance.
                    errorCode = SafeNativeMethods.cmmHomeSetConfig(ID, home_Mode[0], home_EzCount[0], value, home_Offset[0]);
                    Log.Add(new LogInfo(axisName, "cmmHomeSetConfig", string.Format("homeMode = {0}. homeEzCount = {1}. homeEscapeDistance = {2}. homeOffset = {3}", home_Mode, home_EzCount[0], value, home_Offset[0]), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        home_EscapeDistance[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeEscapeDistance_Set", ex));
                }
            }
        }
        #endregion

        #region ▣ Home_Offset
        /// <summary>
        /// The offset view of the home config call. Reading it refreshes all four home config
        /// caches.
        /// </summary>
        public override double Home_Offset
        {
            get
            {
                try
                {
                    home_Offset[1] = home_Offset[0];
                    errorCode = SafeNativeMethods.cmmHomeGetConfig(ID, ref home_Mode[0], ref home_EzCount[0], ref home_EscapeDistance[0], ref home_Offset[0]);
                    if (home_Offset[1] != home_Offset[0])
                        Log.Add(new LogInfo(axisName, "cmmHomeGetConfig", string.Format("homeMode = {0}. homeEzCount = {1}. homeEscapeDistance = {2}. homeOffset = {3} → {4}", home_Mode, home_EzCount[0], home_EscapeDistance[0], home_Offset[1], home_Offset[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeOffset_Get", ex));
                }
                return home_Offset[0];
            }
            set
            {
                try
                {
                    // Resends the cached mode, EZ count and escape distance with the new offset.
                    // The offset cache updates only on success.
                    errorCode = SafeNativeMethods.cmmHomeSetConfig(ID, home_Mode[0], home_EzCount[0], home_EscapeDistance[0], value);
                    Log.Add(new LogInfo(axisName, "cmmHomeSetConfig", string.Format("homeMode = {0}. homeEzCount = {1}. homeEscapeDistance = {2}. homeOffset = {3}", home_Mode, home_EzCount[0], home_EscapeDistance[0], value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        home_Offset[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeOffset_Set", ex));
                }
            }
        }
        #endregion

        #region ▣ Home_PosClrMode
        /// <summary>
        /// Position-clear mode has its own driver call and is not part of the shared home config
        /// call.
        /// </summary>
        public override int Home_PosClrMode
        {
            get
            {
                try
                {
                    home_PosClrMode[1] = home_PosClrMode[0];
                    errorCode = SafeNativeMethods.cmmHomeGetPosClrMode(ID, ref home_PosClrMode[0]);
                    if (home_PosClrMode[1] != home_PosClrMode[0])
                        Log.Add(new LogInfo(axisName, "cmmHomeGetPosClrMode", string.Format("homePosClrMode = {0} → {1}", home_PosClrMode[1], home_PosClrMode[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homePosClrMode_Get", ex));
                }
                return home_PosClrMode[0];
            }
            set
            {
                try
                {
                    errorCode = SafeNativeMethods.cmmHomeSetPosClrMode(this.ID, value);
                    Log.Add(new LogInfo(axisName, "cmmHomeSetPosClrMode", string.Format("homePosClrMode = {0}.", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        home_PosClrMode[0] = value;

                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homePosClrMode_Set", ex));
                }
            }
        }
        #endregion
        #endregion

        #region ▣ HomeBusy
        /// <summary>
        /// Read-only. It returns the int the driver writes into homeIsBusy, or the previous value
        /// if the call throws.
        /// </summary>
        public override int HomeIsBusy
        {
            get
            {
                try
                {
                    errorCode = SafeNativeMethods.cmmHomeIsBusy(ID, ref homeIsBusy);
                    Log.Add(new LogInfo(axisName, "cmmHomeGetPosClrMode", string.Format("homeIsBusy = {0}.", homeIsBusy), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeIsBusy_Get", ex));
                }
                return homeIsBusy;
            }
        }
        #endregion

        #region ▣ HomeSuccess
        /// <summary>
        /// The getter reads the success flag from the driver, and the setter writes a caller-chosen
        /// value. The local homeSuccess follows only when the write succeeds.
        /// </summary>
        public override int HomeSuccess
        {
            get
            {
                try
                {
                    errorCode = SafeNativeMethods.cmmHomeGetSuccess(ID, ref homeSuccess);
                    Log.Add(new LogInfo(axisName, "cmmHomeGetSuccess", string.Format("homeSuccess = {0}.", homeSuccess), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeSuccess_Get", ex));
                }
                return homeSuccess;
            }
            set
            {
                try
                {
                    this.errorCode = SafeNativeMethods.cmmHomeSetSuccess(ID, value);
                    Log.Add(new LogInfo(axisName, "cmmHomeSetSuccess", string.Format("homeSuccess = {0}.", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        homeSuccess = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeSuccess_Set", ex));
                }
            }
        }
        #endregion

        #region ▣ HomeMove
        /// <summary>
        /// Has no return value. Callers see the outcome only through the member errorCode, which
        /// this method assigns, and through the log.
        /// </summary>
        public override void HomeMove(int direction, int isBlocking)
        {
            try
            {
                errorCode = SafeNativeMethods.cmmHomeMove(ID, direction, isBlocking);
                Log.Add(new LogInfo(axisName, "cmmHomeMove", string.Format("direction = {0}. isBlocking = {1}", direction, isBlocking), errorCode, LogLevel.CMD));

            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(axisName, "HomeMove", ex));
            }
        }

        /// <summary>
        /// The local errorCode hides the member, so the result of the start call is visible only in
        /// the log.
        /// </summary>
        public override void HomeMoveStart(int direction)
        {
            try
            {
                int errorCode = 0;
                errorCode = SafeNativeMethods.cmmHomeMoveStart(ID, direction);
                Log.Add(new LogInfo(axisName, "cmmHomeMoveStart", string.Format("direction = {0}", direction), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(axisName, "HomeMoveStart", ex));
            }
        }
        #endregion

        #endregion

        #region ▣ MasterSlave
        #region ▣ MasterSlave_Enable
        /// <summary>
        /// The getter reads the slave registration state. In the setter, 1 registers this axis as a
        /// slave, and any other value unregisters it.
        /// </summary>
        public override int MasterSlave_Enable
        {
            get
            {
                try
                {
                    masterSlave_Enable[1] = masterSlave_Enable[0];
                    errorCode = CMM.SafeNativeMethods.cmmMsCheckSlaveState(ID, ref masterSlave_Enable[0]);
                    if (masterSlave_Enable[1] != masterSlave_Enable[0])
                        Log.Add(new LogInfo(axisName, "cmmMsCheckSlaveState", string.Format("slaveState = {0} → {1}", masterSlave_Enable[1], masterSlave_Enable[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "masterSlaveEnable_Get", ex));
                }
                return masterSlave_Enable[0];
            }
            set
            {
                try
                {
                    if (value == 1)
                    {
                        // The MaxSpeed getter runs first as an argument. It refreshes axisSpeed[4]
                        // and axisSpeed[5] and sets errorCode before the registration call
                        // replaces errorCode. The registration therefore uses the driver's current
                        // maximum, and the log shows that same refreshed axisSpeed[4].
                        errorCode = SafeNativeMethods.cmmMsRegisterSlave(ID, MaxSpeed, masterSlave_IsInverse);
                        Log.Add(new LogInfo(axisName, "cmmMsRegisterSlave", string.Format("maxSpeed = {0}. isInverse = {1}", axisSpeed[4], masterSlave_IsInverse), errorCode, LogLevel.CMD));
                        if (errorCode == 0)
                            masterSlave_Enable[0] = 1;
                    }
                    else
                    {
                        errorCode = SafeNativeMethods.cmmMsUnregisterSlave(ID);
                        Log.Add(new LogInfo(axisName, "cmmMsUnregisterSlave", "", errorCode, LogLevel.CMD));
                        if (errorCode == 0)
                            masterSlave_Enable[0] = 0;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "masterSlaveEnable_Set", ex));
                }
            }
        }
        #endregion
        #region ▣ MasterSlave_MasterAxisID
        /// <summary>
        /// The getter reads the master axis from the driver. In the setter, registration uses
        /// MaxSpeed and the cached inverse flag; the value itself is not part of the call and is
        /// only stored in the cache when registration succeeds. The setter has no try/catch.
        /// </summary>
        public override int MasterSlave_MasterAxisID
        {
            get
            {
                try
                {
                    masterSlave_MasterAxisID[1] = masterSlave_MasterAxisID[0];
                    errorCode = CMM.SafeNativeMethods.cmmMsGetMasterAxis(ID, ref masterSlave_MasterAxisID[0]);
                    if (masterSlave_MasterAxisID[1] != masterSlave_MasterAxisID[0])
                        Log.Add(new LogInfo(axisName, "cmmMsGetMasterAxis", string.Format("masterAxis = {0}  → {1}", masterSlave_MasterAxisID[1], masterSlave_MasterAxisID[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "masterAxis_Get", ex));
                }
                return masterSlave_MasterAxisID[0];
            }
            set
            {
                errorCode = SafeNativeMethods.cmmMsRegisterSlave(ID, MaxSpeed, masterSlave_IsInverse);
                Log.Add(new LogInfo(axisName, "cmmMsRegisterSlave", string.Format("maxSpeed = {0}. isInverse = {1}", axisSpeed[4], masterSlave_IsInverse), errorCode, LogLevel.CMD));
                if (errorCode == 0)
                    masterSlave_MasterAxisID[0] = value;
            }
        }
        #endregion
        #region ▣ MasterSlave_IsInverse
        /// <summary>
        /// The getter returns the cached flag without a driver read. The setter checks the cached
        /// enable state: if the axis is registered, it re-registers with the new flag and stores
        /// the flag only on success; otherwise it just stores the flag for the next registration.
        /// </summary>
        public override int MasterSlave_IsInverse
        {
            get
            {
                return masterSlave_IsInverse;
            }
            set
            {
                try
                {
                    if (masterSlave_Enable[0] == 1)
                    {
                        errorCode = SafeNativeMethods.cmmMsRegisterSlave(ID, MaxSpeed, value);
                        Log.Add(new LogInfo(axisName, "cmmMsRegisterSlave", string.Format("MaxSpeed = {0}. isInverse = {1}", MaxSpeed, value), errorCode, LogLevel.CMD));
                        if (errorCode == 0)
                            masterSlave_IsInverse = value;
                    }
                    else
                        masterSlave_IsInverse = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "isMasterSlaveInverse_Set", ex));
                }
            }
        }
        #endregion
        #endregion

        #region ▣ Torque, Velocity
        /// <summary>
        /// These three are plain stored values hidden from the grid. None of them reaches the
        /// driver in this class.
        /// </summary>
        [Browsable(false)]
        public override int Torque_VelocityLimit { get; set; }
        [Browsable(false)]
        public override double Torque { get; set; }
        [Browsable(false)]
        public override int Velocity { get; set; }
        #endregion

        #region ▣ SyncMotion.cs
        /// <summary>
        /// Shown in the property grid under the SyncMode category, but only stored locally. No
        /// driver call reads or writes it here.
        /// </summary>
        [DisplayName("Sync Enable")]
        [Description("타축과 동기구동 여부를 설정합니다.")]
        [Category("\t\tSyncMode")]
        [ReadOnly(false), Browsable(true)]
        public bool Sync_Enable { get; set; }
        /// <summary>
        /// One call returns the sync type, reference axis and method together, so reading this
        /// property also refreshes the type and method caches.
        /// </summary>
        [DisplayName("Sync Axis")]
        [Description("동기 대상 축을 설정합니다.")]
        [Category("\t\tSyncMode")]
        [TypeConverter(typeof(AxisIndexConverter))]
        [ReadOnly(false), Browsable(true)]
        public int Sync_RefAxis
        {
            get
            {
                try
                {
                    int errorCode = 0;
                    sync_RefAxis[1] = sync_RefAxis[0];
                    errorCode = SafeNativeMethods.cmmSxOptGetSyncMode(ID, ref sync_Type[0], ref sync_RefAxis[0], ref sync_Method[0]);
                    // If the driver reports an axis outside 0 to AxisCount-1, the cache is
                    // replaced with the previous axis index, wrapping at 0. For example, with
                    // AxisCount 8, axis ID 0 gets 7 and axis ID 3 gets 2. This substitute is not
                    // written back to the driver, and no change is logged for it.
                    if (sync_RefAxis[0] >= 0 && sync_RefAxis[0] < ZalmeRex.Motion.AxisCount)
                    {
                        if (sync_RefAxis[1] != sync_RefAxis[0])
                            Log.Add(new LogInfo(axisName, "cmmSxOptGetSyncMode", string.Format("syncType = {0}. syncAxis = {1} → {2}. syncMethod = {3}", sync_Type[0], sync_RefAxis[1], sync_RefAxis[0], sync_Method[0]), errorCode, LogLevel.SETUPCHANGE));
                    }
                    else
                        sync_RefAxis[0] = this.ID == 0 ? ZalmeRex.Motion.AxisCount - 1 : this.ID - 1;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "syncAxis_Get", ex));
                }

                return sync_RefAxis[0];
            }
            set
            {
                try
                {
                    // Sends the new reference axis with the cached type and method. The value is
                    // not range-checked before the call.
                    errorCode = SafeNativeMethods.cmmSxOptSetSyncMode(ID, sync_Type[0], value, sync_Method[0]);
                    Log.Add(new LogInfo(axisName, "cmmSxOptSetSyncMode", string.Format("syncType = {0}. syncAxis = {1}. syncMethod = {2}", sync_Type[0], value, sync_Method[0]), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        sync_RefAxis[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "syncAxis_Set", ex));
                }
            }
        }
        /// <summary>
        /// The sync-type view of the shared sync-mode call. It logs only a change in the type.
        /// </summary>
        [DisplayName("Sync Type")]
        [Description("타축 동기 방법을 설정합니다.")]
        [Category("\t\tSyncMode")]
        [TypeConverter(typeof(PulseSyncTypeConverter))]
        [ReadOnly(false), Browsable(true)]
        public int Sync_Type
        {
            get
            {
                try
                {
                    sync_Type[1] = sync_Type[0];
                    errorCode = SafeNativeMethods.cmmSxOptGetSyncMode(ID, ref sync_Type[0], ref sync_RefAxis[0], ref sync_Method[0]);
                    if (sync_Type[1] != sync_Type[0])
                        Log.Add(new LogInfo(axisName, "cmmSxOptGetSyncMode", string.Format("syncType = {0} → {1}. syncAxis = {2}. syncMethod = {3}", sync_Type[1], sync_Type[0], sync_RefAxis[0], sync_Method[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "syncType_Get", ex));
                }

                return sync_Type[0];
            }
            set
            {
                try
                {
                    // Resends the cached reference axis and method with the new type.
                    errorCode = SafeNativeMethods.cmmSxOptSetSyncMode(ID, value, sync_RefAxis[0], sync_Method[0]);
                    Log.Add(new LogInfo(axisName, "cmmSxOptSetSyncMode", string.Format("syncType = {0}. syncAxis = {1}. syncMethod = {2}", value, sync_RefAxis[0], sync_Method[0]), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        sync_Type[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "syncType_Set", ex));
                }
            }
        }
        /// <summary>
        /// The method view of the shared sync-mode call. Reading it refreshes the type and
        /// reference axis caches as well.
        /// </summary>
        [DisplayName("Sync Method")]
        [Description("'Sync Type = 1 일때만 유효합니다.")]
        [Category("\t\tSyncMode")]
        [TypeConverter(typeof(PulseSyncMethodConverter))]
        [ReadOnly(false), Browsable(true)]
        public int Sync_Method
        {
            get
            {
                try
                {
                    sync_Method[1] = sync_Method[0];
                    errorCode = SafeNativeMethods.cmmSxOptGetSyncMode(ID, ref sync_Type[0], ref sync_RefAxis[0], ref sync_Method[0]);
                    if (sync_Method[1] != sync_Method[0])
                        Log.Add(new LogInfo(axisName, "cmmSxOptGetSyncMode", string.Format("syncType = {0}. syncAxis = {1}. syncMethod = {2} → {3}", sync_Type[0], sync_RefAxis[0], sync_Method[1], sync_Method[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "syncMethod_Get", ex));
                }

                return sync_Method[0];
            }
            set
            {
                try
                {
                    // Resends the cached type and reference axis with the new method. The method
                    // cache changes only on success.
                    errorCode = SafeNativeMethods.cmmSxOptSetSyncMode(ID, sync_Type[0], sync_RefAxis[0], value);
                    Log.Add(new LogInfo(axisName, "cmmSxOptSetSyncMode", string.Format("syncType = {0}. syncAxis = {1}. syncMethod = {2}", sync_Type[0], sync_RefAxis[0], value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        sync_Method[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "syncMethod_Set", ex));
                }
            }
        }
        /// <summary>
        /// Hidden from the grid and only stored. Nothing in this class passes it to the driver.
        /// </summary>
        [Browsable(false)]
        public double Sync_Position { get; set; }
        #endregion
    }
}
