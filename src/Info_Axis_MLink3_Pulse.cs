/*
 * Drives one pulse-output axis on a network node through native motion calls. Every call is
 * addressed by the device ID from motInfo, the node ID from info and this object's ID, and the
 * results are mirrored in cached fields. Most settings use two-slot arrays. A getter copies slot 0
 * into slot 1, lets the native call write the fresh value into slot 0, and logs at SETUPCHANGE
 * level only when the two differ. A setter sends the new value, logs it at CMD level, and updates
 * slot 0 only when the call returns 0. Several settings share one native call (soft limits, home
 * configuration, ring counter, input mode, speed pattern), so each such setter resends its
 * siblings' cached values, and those caches must be current first.
 */
using ElvaVia.MLink3;
using System;
using System.ComponentModel;
using System.Text;
using System.Threading;

namespace ElvaVia
{
    /// <summary>
    /// Each instance stands for one axis. The device, node and axis numbers lead every native call
    /// below. Values read from the device go into two-slot arrays, with slot 0 current and slot 1
    /// the previous reading, so a getter can log only a transition rather than every poll. Most
    /// accessors catch and log exceptions; the motion commands, IsServoOn and ResetAlarm do not, so
    /// exceptions there reach the caller.
    /// </summary>
    public class Info_Axis_MLink3_Pulse : Info_Axis_PulseBase
    {
        /// <summary>
        /// Adds nothing to the base construction. motInfo and info must already identify the device
        /// and node, because every member below reads motInfo.ID and info.nodeID with no null
        /// check.
        /// </summary>
        public Info_Axis_MLink3_Pulse(Info_Mot motInfo, AInfo info) : base(motInfo, info)
        {
            
        }
        protected override void Init()
        {
           
        }
        
        /// <summary>
        /// The leading tab characters in the category name sort this category ahead of others in a
        /// property grid, since tabs order before printable characters. The value comes straight
        /// from info and there is no setter, so the node cannot be changed through this property.
        /// </summary>
        [Category("\t\t\t\t\t\t\t\t\tAxis Info"), DisplayName("Node ID"), Description("SlaveNode의 ID를 의미합니다.")]
        [ReadOnly(false), Browsable(true)]
        public int NodeID
        {
            get { return info.nodeID; }
        }
        /// <summary>
        /// Fills axisSpeed in rate form: slot 3 gets the initial speed, slot 0 the work speed, and
        /// slots 1 and 2 are turned from accel and decel times into rates. Example: a work speed of
        /// 10000 with an accel time of 0.2 gives 10000 / 0.2 = 50000 in slot 1. A zero time gives
        /// infinity in double arithmetic rather than an exception. Pair this method with
        /// SetSpeedPattern, which expects rates in those slots, not with the _T methods, which keep
        /// times there.
        /// </summary>
        public override void GetSpeedPattern()
        {
            try
            {
                // The node's own axis; its pattern call gives times (time = speed / rate).
                errorCode = SafeNativeMethods.PmSxGetOptIniSpeed(motInfo.ID, info.nodeID, ID, ref axisSpeed[3]);
                errorCode = SafeNativeMethods.PmCfgGetSpeedPattern_T(motInfo.ID, info.nodeID, ID, ref axisSpeedMode, ref axisSpeed[0], ref axisSpeed[1], ref axisSpeed[2]);
                // Dividing in place means the log entry below shows rates under the accel and
                // decel labels, not the times the device returned.
                axisSpeed[1] = axisSpeed[0] / axisSpeed[1];
                axisSpeed[2] = axisSpeed[0] / axisSpeed[2];
                Log.Add(new LogInfo(axisName, "PmCfgGetSpeedPattern_T", string.Format("deviceID = {0}. nodeID = {1}. speedMode = {2}. workSpeed = {3}. accel = {4}. decel = {5}. init = {6}", motInfo.ID, info.nodeID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2], axisSpeed[3]), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(axisName, "SpeedPattern_Get", ex));
            }
        }
        /// <summary>
        /// Converts slots 1 and 2 back from rates to times on the way out, without changing the
        /// array. With a work speed of 10000 and an accel rate of 50000, the device receives 10000
        /// / 50000 = 0.2. The mode and the first six axisSpeed slots are then copied into
        /// appSpeedMode and appSpeed, and Axes.AxisSpeedChange runs when Axes.Axis is set.
        /// </summary>
        public override void SetSpeedPattern()
        {
            try
            {
                // The initial speed is sent first as a separate call. Its result code is replaced
                // by the pattern call's code on the next line, so the log entry carries only the
                // second code.
                errorCode = SafeNativeMethods.PmSxSetOptIniSpeed(motInfo.ID, info.nodeID, ID, axisSpeed[3]);
                errorCode = SafeNativeMethods.PmCfgSetSpeedPattern_T(motInfo.ID, info.nodeID, ID, axisSpeedMode, axisSpeed[0], axisSpeed[0] / axisSpeed[1], axisSpeed[0] / axisSpeed[2]);
                Log.Add(new LogInfo(axisName, "PmCfgSetSpeedPattern_T", string.Format("deviceID = {0}. nodeID = {1}. speedMode = {2}. workSpeed = {3}. accel = {4}. decel = {5}. init = {6}", motInfo.ID, info.nodeID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2], axisSpeed[3]), errorCode, LogLevel.CMD));

                // The app copies are refreshed whatever errorCode holds, so they follow what was
                // requested rather than what the device confirmed.
                appSpeedMode = axisSpeedMode;
                // Both arrays must hold at least six elements. Otherwise this loop throws after
                // the pattern has already gone to the device, and the catch below only logs it.
                for (int i = 0; i < 6; i++) appSpeed[i] = axisSpeed[i];
                // Skipped while Axes.Axis is null, so a speed change made before that axis set
                // exists is not passed on.
                if (Axes.Axis != null) { Axes.AxisSpeedChange(); }

            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(axisName, "SpeedPattern_Set", ex));
            }

        }
        /// <summary>
        /// Sends ratio to the device together with the cached speed mode and two further arguments
        /// fixed at 100. axisSpeed is not touched here, so the copy into appSpeed republishes the
        /// last pattern values held in the array rather than anything derived from ratio.
        /// </summary>
        public override void SetSpeedRatio(double ratio) 
        {
            try
            {
                errorCode = SafeNativeMethods.PmSxSetSpeedRatio(motInfo.ID, info.nodeID, ID, axisSpeedMode, ratio, 100, 100);
                Log.Add(new LogInfo(axisName, "PmSxSetSpeedRatio", string.Format("deviceID = {0}. nodeID = {1}. speedMode = {2}. ratio = {3}", motInfo.ID, ID, axisSpeedMode, ratio), errorCode, LogLevel.CMD));

                // As in SetSpeedPattern, the app-side mode and speeds are refreshed even when the
                // ratio call returns a nonzero code.
                appSpeedMode = axisSpeedMode;
                for (int i = 0; i < 6; i++) appSpeed[i] = axisSpeed[i];
                if (Axes.Axis != null) { Axes.AxisSpeedChange(); }

            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(axisName, "SpeedPattern_Set", ex));
            }            
        }
        /// <summary>
        /// Reads the same pattern as GetSpeedPattern but leaves accel and decel as times in slots 1
        /// and 2. It also loads the maximum pulse rate into slot 4. Each of the three calls gets
        /// its own log entry with its own code, at ALL level, so these reads are kept apart from
        /// command entries.
        /// </summary>
        public override void GetSpeedPattern_T()
        {
            try
            {
                errorCode = SafeNativeMethods.PmSxGetOptIniSpeed(motInfo.ID, info.nodeID, ID, ref axisSpeed[3]);
                Log.Add(new LogInfo(axisName, "PmSxGetOptIniSpeed", string.Format("deviceID = {0}. nodeID = {1}. initSpeed = {2}", motInfo.ID, ID, axisSpeed[3]), errorCode, LogLevel.ALL));

                errorCode = SafeNativeMethods.PmCfgGetSpeedPattern_T(motInfo.ID, info.nodeID, ID, ref axisSpeedMode, ref axisSpeed[0], ref axisSpeed[1], ref axisSpeed[2]);
                Log.Add(new LogInfo(axisName, "CfgGetSpeedPattern_T", string.Format("deviceID = {0}. nodeID = {1}. speedMode = {2}. workSpeed = {3}. accelTime = {4}. decelTime = {5}", motInfo.ID, info.nodeID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2]), errorCode, LogLevel.ALL));

                // The range call returns an int, so it passes through the shared tempInt field
                // before being widened into the double slot 4. The assignment happens whatever
                // code the call returns.
                errorCode = SafeNativeMethods.PmCfgGetSpeedRange(motInfo.ID, info.nodeID, ID, ref tempInt);
                axisSpeed[4] = tempInt;
                Log.Add(new LogInfo(axisName, "PmCfgGetSpeedRange", string.Format("deviceID = {0}. nodeID = {1}. maxPPS = {2}", motInfo.ID, info.nodeID, axisSpeed[4]), errorCode, LogLevel.ALL));

            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(axisName, "GetSpeedPattern_T", ex));
            }
        }        
        /// <summary>
        /// Writes the initial speed, the pattern with times taken straight from slots 1 and 2, and
        /// the maximum rate from slot 4, so the array must be in time form here, as
        /// GetSpeedPattern_T leaves it. Example: slots {10000, 0.2, 0.3, 500, 200000} send accel
        /// time 0.2, decel time 0.3, initial speed 500 and maximum 200000. Running GetSpeedPattern
        /// first would put rates such as 50000 in slot 1, and those would be sent as times.
        /// </summary>
        public override void SetSpeedPattern_T()
        {
            try
            {
                errorCode = SafeNativeMethods.PmSxSetOptIniSpeed(motInfo.ID, info.nodeID, ID, axisSpeed[3]);
                Log.Add(new LogInfo(axisName, "PmSxSetOptIniSpeed", string.Format("deviceID = {0}. nodeID = {1}. initSpeed = {2}", motInfo.ID, ID, axisSpeed[3]), errorCode, LogLevel.CMD));

                errorCode = SafeNativeMethods.PmCfgSetSpeedPattern_T(motInfo.ID, info.nodeID, ID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2]);
                Log.Add(new LogInfo(axisName, "PmCfgSetSpeedPattern", string.Format("deviceID = {0}. nodeID = {1}. speedMode = {2}. workSpeed = {3}. accelTime = {4}. decelTime = {5}", motInfo.ID, info.nodeID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2]), errorCode, LogLevel.CMD));

                // The cast truncates toward zero, so a slot 4 holding 150000.9 is sent as 150000.
                errorCode = SafeNativeMethods.PmCfgSetSpeedRange(motInfo.ID, info.nodeID, ID, (int)axisSpeed[4]);
                Log.Add(new LogInfo(axisName, "PmCfgSetSpeedRange", string.Format("deviceID = {0}. nodeID = {1}. maxPPS = {2}", motInfo.ID, info.nodeID, axisSpeed[4]), errorCode, LogLevel.CMD));

                // The app copies and the AxisSpeedChange notification follow all three writes,
                // whatever codes they returned.
                appSpeedMode = axisSpeedMode;
                for (int i = 0; i < 6; i++) appSpeed[i] = axisSpeed[i];
                Axes.AxisSpeedChange();
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(axisName, "SetSpeedPattern_T", ex));
            }
           
        }
        /// <summary>
        /// Every get reads the rate limit from the device into slot 4 of axisSpeed, so this
        /// property shares storage with the _T speed methods. A value read or set here is what
        /// SetSpeedPattern_T sends next.
        /// </summary>
        public override double MaxSpeed
        {
            get
            {
                try
                {
                    errorCode = SafeNativeMethods.PmCfgGetSpeedRange(motInfo.ID, info.nodeID, ID, ref tempInt);
                    Log.Add(new LogInfo(axisName, "PmCfgGetSpeedRange", string.Format("deviceID = {0}. nodeID = {1}. maxPPS = {2}", motInfo.ID, info.nodeID, axisSpeed[4]), errorCode, LogLevel.ALL));
                    // Assigned whatever errorCode holds; only an exception thrown by the call
                    // keeps the previous slot 4, which is then returned.
                    axisSpeed[4] = tempInt;
               }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MaxSpeed_Get", ex));
                }
                return axisSpeed[4];
            }
            // The device gets the value truncated to int while slot 4 keeps the double. Setting
            // 1000.5 sends 1000 and stores 1000.5, and the next get replaces that with the
            // device's 1000. Until then, SetSpeedPattern_T would resend it truncated to 1000.
            set
            {
                try
                {
                    errorCode = SafeNativeMethods.PmCfgSetSpeedRange(motInfo.ID, info.nodeID, ID, (int)value);
                    Log.Add(new LogInfo(axisName, "PmCfgGetSpeedRange", string.Format("deviceID = {0}. nodeID = {1}. maxPPS = {2}", motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));
                    // Slot 4 changes only when the device accepts the limit, so a rejected value
                    // leaves the previous maximum in place for the speed methods.
                    if (errorCode == 0) axisSpeed[4] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MaxSpeed_Set", ex));
                }                
            }
        }
        /// <summary>
        /// Hidden from the property grid and never assigned in this class, so it returns the double
        /// default, 0, for this axis type.
        /// </summary>
        [Browsable(false)]
        public override double MinSpeed { get; }
        #region interlockState
        /// <summary>
        /// Uses NodeID, which returns the same info.nodeID that the other members use directly.
        /// Neither accessor has a try/catch, so an exception from the native call reaches the
        /// caller.
        /// </summary>
        public override bool IsServoOn
        {
            get
            {
                // Slot 1 keeps the previous state only so the transition log below can show the
                // old and new values; slot 0 is what the getter returns.
                servoOnState[1] = servoOnState[0];
                errorCode = SafeNativeMethods.PmGnGetServoOn(motInfo.ID, NodeID, ID, ref tempServoOn);
                // The comparison runs before the error check. A read whose tempServoOn differs
                // from the cache is logged even when errorCode is nonzero, while the cache is
                // updated only on the next line.
                if (servoOnState[0] != (tempServoOn == 1)) Log.Add(new LogInfo(axisName, "PmGnGetServoOn", string.Format("deviceID : {0}. nodeID : {1}. axisID : {2}. isOn : {3} → {4}", motInfo.ID, NodeID, ID, servoOnState[1], tempServoOn == 1), errorCode, LogLevel.ALL));
                // Only a value of exactly 1 counts as on. After a failed read, the last known
                // state is returned: if the cache says true and the call fails, true comes back.
                if (errorCode == 0) servoOnState[0] = tempServoOn == 1;
                return servoOnState[0];
            }
            set
            {
                // true is sent as 1 and false as 0. The cached state and its previous copy move
                // only when the device accepts the command, so a rejected servo-on leaves the
                // getter's fallback value unchanged.
                errorCode = SafeNativeMethods.PmGnSetServoOn(motInfo.ID, NodeID, ID, value ? 1 : 0);
                Log.Add(new LogInfo(axisName, "PmGnSetServoOn", string.Format("deviceID : {0}. nodeID : {1} axisID : {2}. isOn : {3}", motInfo.ID, NodeID, ID, value), errorCode, LogLevel.CMD));

                if (errorCode == 0)
                {
                    servoOnState[1] = servoOnState[0];
                    servoOnState[0] = value;
                }
            }
        }
        /// <summary>
        /// Returns the raw status word, read fresh on each get and logged each time at ALL level.
        /// After an exception, the last stored word is returned. The bits are not broken apart in
        /// this class.
        /// </summary>
        public override int MioState
        {
            get
            {
                try
                {
                    errorCode = SafeNativeMethods.PmStReadMIOStatus(motInfo.ID, info.nodeID, ID, ref mioState);
                    Log.Add(new LogInfo(axisName, "PmStReadMIOStatus", string.Format("deviceID = {0}. nodeID = {1}. mioState = {2}", motInfo.ID, info.nodeID, mioState), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get", ex));
                }

                return mioState;
            }
        }
        /// <summary>
        /// Stores the motion state in slot 1 of motorState and returns that slot; slot 0 is not
        /// used by this getter.
        /// </summary>
        public override int MotorState
        {
            get
            {
                try
                {
                    errorCode = SafeNativeMethods.PmStReadMotionState(motInfo.ID, info.nodeID, ID, ref motorState[1]);
                    Log.Add(new LogInfo(axisName, "PmStReadMIOStatus", string.Format("deviceID = {0}. nodeID = {1}. motorState = {2}", motInfo.ID, info.nodeID, motorState[1]), errorCode, LogLevel.ALL));
                    // On a nonzero code, the code replaces the state. For example, a call
                    // returning 7 makes MotorState return 7, so check errorCode to tell a code
                    // from a state value.
                    if (errorCode != 0) motorState[1] = errorCode;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get", ex));
                }

                return motorState[1];
            }
        }
        #endregion interlockState
        #region moveParam
        /// <summary>
        /// Uses a local code variable, so polling this property leaves the shared errorCode field
        /// as the last command left it. Alarm_StopMode, CMP_Logic, DR_Logic, EL_P_Logic,
        /// EL_StopMode, ERC_Logic, ERC_Out, EZ_Logic, Inposition_Enable, Inposition_Logic and
        /// LTC_Logic do the same.
        /// </summary>
        public override double UnitDistance
        {
            get
            {
                try
                {
                    int _errorCode = 0;
                    unitDistance[1] = unitDistance[0];
                    _errorCode = SafeNativeMethods.PmCfgGetUnitDist(motInfo.ID, info.nodeID, ID, ref unitDistance[0]);
                    // Logged only when the reading differs from the previous one, so repeated
                    // polls of an unchanged setting add nothing. The first read logs whenever the
                    // device value differs from the value the cache started with.
                    if (unitDistance[1] != unitDistance[0]) Log.Add(new LogInfo(axisName, "PmCfgGetUnitDist", string.Format("deviceID = {0}. nodeID = {1}. unitDistance[0] = {2} → {3}", motInfo.ID, info.nodeID, unitDistance[1], unitDistance[0]), _errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "UnitDistance_Get", ex));
                }

                return unitDistance[0];
            }
            // The device call sets errorCode, and the cache follows only on code 0. A rejected
            // value therefore leaves the last confirmed distance as the fallback a failed get
            // would return.
            set
            {
                try
                {
                    errorCode = SafeNativeMethods.PmCfgSetUnitDist(motInfo.ID, info.nodeID, ID, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetUnitDist", string.Format("deviceID = {0}. nodeID = {1}. unitDistance[0] = {2}", motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) unitDistance[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "UnitDistance_Set", ex));
                }
            }
        }
        /// <summary>
        /// Same read-compare-log pattern as UnitDistance, except that the getter writes the shared
        /// errorCode field, so a poll here replaces the code an earlier command left.
        /// </summary>
        public override double UnitSpeed
        {
            get
            {
                try
                {
                    unitSpeed[1] = unitSpeed[0];
                    errorCode = SafeNativeMethods.PmCfgGetUnitSpeed(motInfo.ID, info.nodeID, ID, ref unitSpeed[0]);
                    if (unitSpeed[1] != unitSpeed[0]) Log.Add(new LogInfo(axisName, "PmCfgGetUnitSpeed", string.Format("deviceID = {0}. nodeID = {1}. unitSpeed[0] = {2} → {3}", motInfo.ID, info.nodeID, unitSpeed[1], unitSpeed[0]), errorCode, LogLevel.SETUPCHANGE));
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
                    errorCode = SafeNativeMethods.PmCfgSetUnitSpeed(motInfo.ID, info.nodeID, ID, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetUnitSpeed", string.Format("deviceID = {0}. nodeID = {1}. unitSpeed[0] = {2}", motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) unitSpeed[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "UniSpeed_Set", ex));
                }
            }
        }
        #endregion moveParam
        #region stateInfo
        /// <summary>
        /// Source 0 selects the command side of PmStGetPosition; FeedbackPosition passes 1. Each
        /// writes its own field, so reading one position does not disturb the other's cached value.
        /// Every read is logged at ALL level, not only changes, so frequent polling adds one entry
        /// per call.
        /// </summary>
        public override double CommandPosition
        {
            get
            {
                try
                {
                    errorCode = SafeNativeMethods.PmStGetPosition(motInfo.ID, info.nodeID, ID, 0, ref commandPosition);
                    Log.Add(new LogInfo(axisName, "StGetPosition", string.Format("deviceID = {0}. axisID = {1}. source : 0. commandPosition = {2}", motInfo.ID, info.nodeID, commandPosition), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                   Log.Add(new LogInfo(axisName, "commandPosition_Get", ex));
                }
                return commandPosition;
            }
            // Overwrites the command position held by the device with value. The field follows
            // only when the call returns 0, so after a rejection the getter's fallback is still
            // the old position.
            set
            {
                try
                {
                    errorCode = SafeNativeMethods.PmStSetPosition(motInfo.ID, info.nodeID, ID, 0, value);
                    Log.Add(new LogInfo(axisName, "PmStSetPosition", string.Format("deviceID = {0}. nodeID = {1}. source : 0. commandPosition = {2}", motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) commandPosition = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "commandPosition_Set", ex));
                }
            }
        }
        /// <summary>
        /// Same as CommandPosition with source 1, the feedback side. The two setters can put
        /// different values on the two sides.
        /// </summary>
        public override double FeedbackPosition
        {
            get
            {
                try
                {
                    errorCode = SafeNativeMethods.PmStGetPosition(motInfo.ID, info.nodeID, ID, 1, ref feedbackPosition);
                    Log.Add(new LogInfo(axisName, "StGetPosition", string.Format("deviceID = {0}. nodeID = {1}. source : 1. feedbackPosition = {2}", motInfo.ID, info.nodeID, feedbackPosition), errorCode, LogLevel.ALL));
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
                    errorCode = SafeNativeMethods.PmStSetPosition(motInfo.ID, info.nodeID, ID, 1, value);
                    Log.Add(new LogInfo(axisName, "PmStSetPosition", string.Format("deviceID = {0}. nodeID = {1}. source : 1. feedbackPosition = {2}", motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) feedbackPosition = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "feedbackPosition_Set", ex));
                }
            }
        }
        /// <summary>
        /// Counts are ints read through PmStGetCount, with the same source numbering as the
        /// positions: 0 here and 1 for FeedbackCount. They are kept in fields separate from the
        /// double positions.
        /// </summary>
        public override int CommandCount
        {
            get
            {
                try
                {
                    errorCode = SafeNativeMethods.PmStGetCount(motInfo.ID, info.nodeID, ID, 0, ref commandCount);
                    Log.Add(new LogInfo(axisName, "PmStGetCount", string.Format("deviceID = {0}. nodeID = {1}. source : 0. commandCount = {2}", motInfo.ID, info.nodeID, commandCount), errorCode, LogLevel.ALL));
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
                    errorCode = SafeNativeMethods.PmStSetCount(motInfo.ID, info.nodeID, ID, 0, value);
                    Log.Add(new LogInfo(axisName, "PmStSetCount", string.Format("deviceID = {0}. nodeID = {1}. source : 0. commandCount = {2}", motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));
                    // The count field changes only when the device accepts the new count; an
                    // exception leaves it as it was.
                    if (errorCode == 0) commandCount = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "commandCount_Set", ex));
                }
            }
        }
        /// <summary>
        /// Feedback-side twin of CommandCount, using source 1 for both get and set.
        /// </summary>
        public override int FeedbackCount
        {
            get
            {
                try
                {
                    errorCode = SafeNativeMethods.PmStGetCount(motInfo.ID, info.nodeID, ID, 1, ref feedbackCount);
                    Log.Add(new LogInfo(axisName, "PmStGetCount", string.Format("deviceID = {0}. nodeID = {1}. source : 1. feedbackCount = {2}", motInfo.ID, info.nodeID, feedbackCount), errorCode, LogLevel.ALL));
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
                    errorCode = SafeNativeMethods.PmStSetCount(motInfo.ID, info.nodeID, ID, 1, value);
                    Log.Add(new LogInfo(axisName, "PmStSetCount", string.Format("deviceID = {0}. nodeID = {1}. source : 1. feedbackCount = {2}", motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) feedbackCount = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "feedbackCount_Set", ex));
                }
            }
        }
        /// <summary>
        /// Read-only: speeds are only observed, never written. Source 0 gives the command speed
        /// here and source 1 gives FeedbackSpeed. Each read logs at ALL level.
        /// </summary>
        public override double CommandSpeed
        {
            get
            {
                try
                {
                    errorCode = SafeNativeMethods.PmStGetSpeed(motInfo.ID, info.nodeID, ID, 0, ref commandSpeed);
                    Log.Add(new LogInfo(axisName, "PmStGetSpeed", string.Format("deviceID = {0}. nodeID = {1}. source : 0. commandSpeed = {2}", motInfo.ID, info.nodeID, commandSpeed), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "commandSpeed_Get", ex));
                }
                return commandSpeed;
            }
        }
        /// <summary>
        /// Feedback-side twin of CommandSpeed. After an exception it returns the last stored
        /// feedback speed.
        /// </summary>
        public override double FeedbackSpeed
        {
            get
            {
                try
                {
                    errorCode = SafeNativeMethods.PmStGetSpeed(motInfo.ID, info.nodeID, ID, 1, ref feedbackSpeed);
                    Log.Add(new LogInfo(axisName, "PmStGetSpeed", string.Format("deviceID = {0}. nodeID = {1}. source : 1. feedbackSpeed = {2}", motInfo.ID, info.nodeID, feedbackSpeed), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "feedbackSpeed_Get", ex));
                }
                return feedbackSpeed;
            }
        }
        #endregion stateInfo
        #region filtered
        /// <summary>
        /// Filter on or off as an int from PmCfgGetFilter. The getter logs at SETUPCHANGE only when
        /// the value changes, and the setter caches only accepted values.
        /// </summary>
        public override int Filter_Enable
        {
            get
            {
                try
                {
                    filter_Enable[1] = filter_Enable[0];
                    errorCode = SafeNativeMethods.PmCfgGetFilter(motInfo.ID, info.nodeID, ID, ref filter_Enable[0]);
                    if (filter_Enable[1] != filter_Enable[0]) Log.Add(new LogInfo(axisName, "PmCfgGetFilter", string.Format("deviceID = {0}. nodeID = {1}. enable = {2} → {3}", motInfo.ID, info.nodeID, filter_Enable[1], filter_Enable[0]), errorCode, LogLevel.SETUPCHANGE));
               }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "FilterEnable_Get", ex));
                }
                return filter_Enable[0];
            }
            set
            {
                try
                {
                    errorCode = SafeNativeMethods.PmCfgSetFilter(motInfo.ID, info.nodeID, ID, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetFilter", string.Format("deviceID = {0}. nodeID = {1}. enable = {2}", motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) filter_Enable[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "FilterEnable_Set", ex));
                }
            }
        }
        /// <summary>
        /// Index 0 of the shared PmCfgGetFilterAB/PmCfgSetFilterAB pair. Filter_Enable_PAPB uses
        /// index 1 of the same calls, and the two keep separate caches, so changing one never
        /// refreshes the other.
        /// </summary>
        public override int Filter_Enable_Enc
        {
            get
            {
                try
                {
                    filter_Enable_Enc[1] = filter_Enable_Enc[0];
                    errorCode = SafeNativeMethods.PmCfgGetFilterAB(motInfo.ID, info.nodeID, ID, 0, ref filter_Enable_Enc[0]);
                    if (filter_Enable_Enc[1] != filter_Enable_Enc[0]) Log.Add(new LogInfo(axisName, "PmCfgGetFilterAB", string.Format("deviceID = {0}. nodeID = {1}. enable = {2} → {3}", motInfo.ID, info.nodeID, filter_Enable_Enc[1], filter_Enable_Enc[0]), errorCode, LogLevel.SETUPCHANGE));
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
                    errorCode= SafeNativeMethods.PmCfgSetFilterAB(motInfo.ID, info.nodeID, ID, 0, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetFilterAB", string.Format("deviceID = {0}. nodeID = {1}. enable = {2}", motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) filter_Enable_Enc[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "Encoder Filter Set", ex));
                }
            }
        }
        /// <summary>
        /// Index 1 of the AB filter calls; otherwise identical to Filter_Enable_Enc.
        /// </summary>
        public override int Filter_Enable_PAPB
        {
            get
            {
                try
                {
                    filter_Enable_PAPB[1] = filter_Enable_PAPB[0];
                    errorCode = SafeNativeMethods.PmCfgGetFilterAB(motInfo.ID, info.nodeID, ID, 1, ref filter_Enable_PAPB[0]);
                    if (filter_Enable_PAPB[1] != filter_Enable_PAPB[0]) Log.Add(new LogInfo(axisName, "PmCfgGetFilterAB", string.Format("deviceID = {0}. nodeID = {1}. enable = {2} → {3}", motInfo.ID, info.nodeID, filter_Enable_PAPB[1], filter_Enable_PAPB[0]), errorCode, LogLevel.SETUPCHANGE));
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
                    errorCode = SafeNativeMethods.PmCfgSetFilterAB(motInfo.ID, info.nodeID, ID, 1, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetFilterAB", string.Format("deviceID = {0}. nodeID = {1}. enable = {2}", motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) filter_Enable_PAPB[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "PAPB Filter Set", ex));
                }
            }
        }
        #endregion filtered
        #region mioInfo
        /// <summary>
        /// Property ID 0 of the MIO property calls. Every MIO property below uses one fixed ID for
        /// both get and set and has its own two-slot cache. This getter writes the shared errorCode
        /// field.
        /// </summary>
        public override int Alarm_Logic
        {
            get
            {
                try
                {
                    logic_Alarm[1] = logic_Alarm[0];
                    errorCode = SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 0, ref logic_Alarm[0]);
                    if (logic_Alarm[1] != logic_Alarm[0]) Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_ALM_LOGIC. propVal = {2} → {3}", motInfo.ID, info.nodeID, logic_Alarm[1], logic_Alarm[0]), errorCode, LogLevel.SETUPCHANGE));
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
                    errorCode = SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 0, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_ALM_LOGIC. propVal = {2}", motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) logic_Alarm[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(Alarm_Logic)", ex));
                }

            }
        }

        /// <summary>
        /// MIO property ID 1, which the log labels as the alarm mode. The getter keeps its code
        /// local, so a poll does not overwrite errorCode.
        /// </summary>
        public override int Alarm_StopMode
        {
            get
            {
                try
                {
                    int _errorCode = 0;
                    mode_Alarm[1] = mode_Alarm[0];
                    _errorCode = SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 1, ref mode_Alarm[0]);
                    if (mode_Alarm[1] != mode_Alarm[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_ALM_MODE. propVal = {2} → {3}", motInfo.ID, info.nodeID, mode_Alarm[1], mode_Alarm[0]), _errorCode, LogLevel.SETUPCHANGE));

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
                    errorCode = SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 1, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_ALM_MODE. propVal = {2}", motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) mode_Alarm[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(ALM_MODE)", ex));
                }

            }
        }

        /// <summary>
        /// MIO property ID 2, labelled as the CMP logic in the log.
        /// </summary>
        public override int CMP_Logic
        {
            get
            {
                try
                {
                    int _errorCode = 0;
                    logic_CMP[1] = logic_CMP[0];
                    _errorCode = SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 2, ref logic_CMP[0]);
                    if (logic_CMP[1] != logic_CMP[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_CMP_LOGIC. propVal = {2} → {3}", motInfo.ID, info.nodeID, logic_CMP[1], logic_CMP[0]), _errorCode, LogLevel.SETUPCHANGE));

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
                    errorCode = SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 2, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_CMP_LOGIC. propVal = {2}", motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) logic_CMP[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(cmCMP_LOGIC)", ex));
                }

            }
        }
        /// <summary>
        /// MIO property ID 3, labelled as the DR logic. Like the others, the setter changes
        /// logic_DR only on code 0.
        /// </summary>
        public override int DR_Logic
        {
            get
            {
                try
                {
                    int _errorCode = 0;
                    logic_DR[1] = logic_DR[0];
                    _errorCode = SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 3, ref logic_DR[0]);
                    if (logic_DR[1] != logic_DR[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_DR_LOGIC. propVal = {2} → {3}", motInfo.ID, info.nodeID, logic_DR[1], logic_DR[0]), _errorCode, LogLevel.SETUPCHANGE));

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
                    errorCode = SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 3, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_DR_LOGIC. propVal = {2}", motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) logic_DR[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(cmDR_LOGIC)", ex));
                }

            }
        }
        /// <summary>
        /// ID 4 is shared with EL_P_Logic, so both properties read and write the same device value.
        /// The getter writes errorCode, while EL_P_Logic's getter keeps its code local.
        /// </summary>
        public override int EL_N_Logic
        {
            get
            {
                try
                {
                    logic_NEL[1] = logic_NEL[0];
                    errorCode = SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 4, ref logic_NEL[0]);
                    if (logic_NEL[1] != logic_NEL[0]) Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_EL_LOGIC. propVal = {2} → {3}", motInfo.ID, info.nodeID, logic_NEL[1], logic_NEL[0]), errorCode, LogLevel.SETUPCHANGE));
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
                    errorCode = SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 4, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = NEL_LOGIC. propVal = {2}", motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                    {
                        logic_NEL[0] = value;
                        // Mirrors the shared setting into EL_P_Logic's cache. Without this,
                        // EL_P_Logic's next get would copy the stale value into its slot 1, read
                        // the new one, and log a change. For example, after setting 1 here over a
                        // cached 0, it would log 0 → 1 a second time.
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
        /// Same device setting as EL_N_Logic through ID 4, mirrored the other way in its setter so
        /// the two caches agree after any accepted change.
        /// </summary>
        public override int EL_P_Logic
        {
            get
            {
                try
                {
                    int _errorCode = 0;
                    logic_PEL[1] = logic_PEL[0];
                    _errorCode = SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 4, ref logic_PEL[0]);
                    if (logic_PEL[1] != logic_PEL[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_EL_LOGIC. propVal = {2} → {3}", motInfo.ID, info.nodeID, logic_PEL[1], logic_PEL[0]), _errorCode, LogLevel.SETUPCHANGE));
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
                    errorCode = SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 4, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_EL_LOGIC. propVal = {2}", motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));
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
        /// MIO property ID 5, the stop mode the log labels PM_EL_MODE. It is separate from the
        /// shared logic setting of ID 4.
        /// </summary>
        public override int EL_StopMode
        {
            get
            {
                try
                {
                    int _errorCode = 0;
                    mode_EL[1] = mode_EL[0];
                    _errorCode = SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 5, ref mode_EL[0]);
                    if (mode_EL[1] != mode_EL[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_EL_MODE. propVal = {2} → {3}", motInfo.ID, info.nodeID, mode_EL[1], mode_EL[0]), _errorCode, LogLevel.SETUPCHANGE));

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
                    errorCode = SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 5, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_EL_MODE. propVal = {2}", motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) mode_EL[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(EL_MODE)", ex));
                }

            }
        }

        /// <summary>
        /// MIO property ID 6, the ERC logic. It is read with a local code variable.
        /// </summary>
        public override int ERC_Logic
        {
            get
            {
                try
                {
                    int _errorCode = 0;
                    logic_ERC[1] = logic_ERC[0];
                    _errorCode = SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 6, ref logic_ERC[0]);
                    if (logic_ERC[1] != logic_ERC[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_ERC_LOGIC. propVal = {2} → {3}", motInfo.ID, info.nodeID, logic_ERC[1], logic_ERC[0]), _errorCode, LogLevel.SETUPCHANGE));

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
                    errorCode = SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 6, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_ERC_LOGIC. propVal = {2}", motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) logic_ERC[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(cmERC_LOGIC)", ex));
                }
            }
        }
        /// <summary>
        /// MIO property ID 7, labelled PM_ERC_OUT, cached in out_ERC independently of the ERC logic
        /// in logic_ERC.
        /// </summary>
        public override int ERC_Out
        {
            get
            {
                try
                {
                    int _errorCode = 0;
                    out_ERC[1] = out_ERC[0];
                    _errorCode = SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 7, ref out_ERC[0]);
                    if (out_ERC[1] != out_ERC[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_ERC_OUT. propVal = {2} → {3}", motInfo.ID, info.nodeID, logic_ERC[1], out_ERC[0]), _errorCode, LogLevel.SETUPCHANGE));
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
                    errorCode = SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 7, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_ERC_OUT. propVal = {2}", motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) out_ERC[0] = value;
               }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(ERC_OUT)", ex));
                }
            }
        }
        /// <summary>
        /// MIO property ID 8, labelled as the EZ logic; cached in logic_EZ.
        /// </summary>
        public override int EZ_Logic
        {
            get
            {
                try
                {
                    int _errorCode = 0;
                    logic_EZ[1] = logic_EZ[0];
                    _errorCode = SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 8, ref logic_EZ[0]);
                    if (logic_EZ[1] != logic_EZ[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_EZ_LOGIC. propVal = {2} → {3}", motInfo.ID, info.nodeID, logic_EZ[1], logic_EZ[0]), _errorCode, LogLevel.SETUPCHANGE));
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
                    errorCode = SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 8, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_EZ_LOGIC. propVal = {2}", motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) logic_EZ[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(cmEZ_LOGIC)", ex));
                }
            }
        }
        /// <summary>
        /// MIO property ID 9, the in-position enable flag. It is cached separately from the
        /// in-position logic at ID 10, so changing one leaves the other's cache untouched.
        /// </summary>
        public override int Inposition_Enable
        {
            get
            {
                try
                {
                    int _errorCode = 0;
                    enable_INP[1] = enable_INP[0];
                    _errorCode = SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 9, ref enable_INP[0]);
                    if (enable_INP[1] != enable_INP[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = INP_EN. propVal = {2} → {3}", motInfo.ID, info.nodeID, enable_INP[1], enable_INP[0]), _errorCode, LogLevel.SETUPCHANGE));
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
                    errorCode = SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 9, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_INP_EN. propVal = {2}", motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) enable_INP[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(INP_Enable)", ex));
                }
            }
        }
        /// <summary>
        /// MIO property ID 10, the in-position logic, read with a local code variable.
        /// </summary>
        public override int Inposition_Logic
        {
            get
            {
                try
                {
                    int _errorCode = 0;
                    logic_INP[1] = logic_INP[0];
                    _errorCode = SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 10, ref logic_INP[0]);
                    if (logic_INP[1] != logic_INP[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_INP_LOGIC. propVal = {2} → {3}", motInfo.ID, info.nodeID, logic_INP[1], logic_INP[0]), _errorCode, LogLevel.SETUPCHANGE));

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
                    errorCode = SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 10, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_INP_LOGIC. propVal = {2}", motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) logic_INP[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(INP_LOGIC)", ex));
                }
            }
        }
        /// <summary>
        /// MIO property ID 11, the LTC logic. The caught-exception label on the get side reads
        /// Inp_Logic, so search logs for that text when tracing this property.
        /// </summary>
        public override int LTC_Logic
        {
            get
            {
                try
                {
                    int _errorCode = 0;
                    logic_LTC[1] = logic_LTC[0];
                    _errorCode = SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 11, ref logic_LTC[0]);
                    if (logic_LTC[1] != logic_LTC[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_LTC_LOGIC. propVal = {2} → {3}", motInfo.ID, info.nodeID, logic_LTC[1], logic_LTC[0]), _errorCode, LogLevel.SETUPCHANGE));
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
                    errorCode = SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 11, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_LTC_LOGIC. propVal = {2}", motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) logic_LTC[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(LTC_LOGIC)", ex));
                }
            }
        }
        /// <summary>
        /// MIO property ID 12, the LTC2 source. The getter writes the shared errorCode field.
        /// </summary>
        public override int LTC2_Source
        {
            get
            {
                try
                {
                    source_LTC2[1] = source_LTC2[0];
                    errorCode = SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 12, ref source_LTC2[0]);
                    if (source_LTC2[1] != source_LTC2[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_LTC_LTC2SRC. propVal = {2} → {3}", motInfo.ID, info.nodeID, source_LTC2[1], source_LTC2[0]), errorCode, LogLevel.SETUPCHANGE));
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
                    errorCode = SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 12, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_LTC_LTC2SRC. propVal = {2}", motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) source_LTC2[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(LTC2SRC)", ex));
                }
            }
        }
        /// <summary>
        /// MIO property ID 13, the ORG logic. The next MIO property in this class jumps to ID 18.
        /// </summary>
        public override int ORG_Logic
        {
            get
            {
                try
                {
                    logic_ORG[1] = logic_ORG[0];
                    errorCode = SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 13, ref logic_ORG[0]);
                    if (logic_ORG[1] != logic_ORG[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_ORG_LOGIC. propVal = {2} → {3}", motInfo.ID, info.nodeID, logic_ORG[1], logic_ORG[0]), errorCode, LogLevel.SETUPCHANGE));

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
                    errorCode = SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 13, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_ORG_LOGIC. propVal = {2}", motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) logic_ORG[0] = value;
               }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(ORG_Logic)", ex));
                }
            }
        }
        /// <summary>
        /// MIO property ID 18, the STA mode. It is kept apart from the STA trigger at ID 19
        /// although the names pair them.
        /// </summary>
        public override int STA_Mode
        {
            get
            {
                try
                {
                    mode_STA[1] = mode_STA[0];
                    errorCode = SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 18, ref mode_STA[0]);
                    if (mode_STA[1] != mode_STA[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_STA_MODE. propVal = {2} → {3}", motInfo.ID, info.nodeID, mode_STA[1], mode_STA[0]), errorCode, LogLevel.SETUPCHANGE));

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
                    errorCode = SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 18, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_STA_MODE. propVal = {2}", motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) mode_STA[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(PM_STA_MODE)", ex));
                }
            }
        }
        /// <summary>
        /// MIO property ID 19, the STA trigger; cached in trigger_STA.
        /// </summary>
        public override int STA_Trigger
        {
            get
            {
                try
                {
                    trigger_STA[1] = trigger_STA[0];
                    errorCode = SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 19, ref trigger_STA[0]);
                    if (trigger_STA[1] != trigger_STA[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_STA_TRG. propVal = {2} → {3}", motInfo.ID, info.nodeID, trigger_STA[1], trigger_STA[0]), errorCode, LogLevel.SETUPCHANGE));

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
                    errorCode = SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 19, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_STA_TRG. propVal = {2}", motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) trigger_STA[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(STA_TRG)", ex));
                }
            }
        }
        /// <summary>
        /// MIO property ID 20, the STP mode; cached in mode_STP.
        /// </summary>
        public override int STP_Mode
        {
            get
            {
                try
                {
                    mode_STP[1] = mode_STP[0];
                    errorCode = SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 20, ref mode_STP[0]);
                    if (mode_STP[1] != mode_STP[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_STP_MODE. propVal = {2} → {3}", motInfo.ID, info.nodeID, mode_STP[1], mode_STP[0]), errorCode, LogLevel.SETUPCHANGE));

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
                    errorCode = SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 20, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_STP_MODE. propVal = {2}", motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) mode_STP[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(PM_STP_MODE)", ex));
                }
            }
        }
        /// <summary>
        /// MIO property ID 21, labelled PM_CLR_CNTR. It is kept apart from the CLR signal type at
        /// ID 22.
        /// </summary>
        public override int CLR_Counter
        {
            get
            {
                try
                {
                    counter_CLR[1] = counter_CLR[0];
                    errorCode = SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 21, ref counter_CLR[0]);
                    if (counter_CLR[1] != counter_CLR[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_CLR_CNTR. propVal = {2} → {3}", motInfo.ID, info.nodeID, counter_CLR[1], counter_CLR[0]), errorCode, LogLevel.SETUPCHANGE));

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
                    errorCode = SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 21, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_CLR_CNTR. propVal = {2}", motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) counter_CLR[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(CLR_CNTR)", ex));
                }
            }
        }
        /// <summary>
        /// MIO property ID 22, the CLR signal type; cached in sigType_CLR.
        /// </summary>
        public override int CLR_SigType
        {
            get
            {
                try
                {
                    sigType_CLR[1] = sigType_CLR[0];
                    errorCode = SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 22, ref sigType_CLR[0]);
                    if (sigType_CLR[1] != sigType_CLR[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_CLR_SIGTYPE. propVal = {2} → {3}", motInfo.ID, info.nodeID, sigType_CLR[1], sigType_CLR[0]), errorCode, LogLevel.SETUPCHANGE));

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
                    errorCode = SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 22, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_CLR_SIGTYPE. propVal = {2}", motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) sigType_CLR[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(CLR_SIGTYPE)", ex));
                }
            }
        }        
        /// <summary>
        /// MIO property ID 23, the CMP pulse width, stored as an int like the other MIO values.
        /// </summary>
        public override int CMP_PWidth
        {
            get
            {
                try
                {
                    pWidth_CMP[1] = pWidth_CMP[0];
                    errorCode = SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 23, ref pWidth_CMP[0]);
                    if (pWidth_CMP[1] != pWidth_CMP[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_CMP_PWIDTH. propVal = {2} → {3}", motInfo.ID, info.nodeID, pWidth_CMP[1], pWidth_CMP[0]), errorCode, LogLevel.SETUPCHANGE));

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
                    errorCode = SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 23, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_CMP_PWIDTH. propVal = {2}", motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) pWidth_CMP[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(cmCMP_PWIDTH)", ex));
                }
            }
        }
        /// <summary>
        /// MIO property ID 24, the ERC on-time; cached in onTime_ERC.
        /// </summary>
        public override int ERC_OnTime
        {
            get
            {
                try
                {
                    onTime_ERC[1] = onTime_ERC[0];
                    errorCode = SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 24, ref onTime_ERC[0]);
                    if (onTime_ERC[1] != onTime_ERC[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_ERC_ONTIME. propVal = {2} → {3}", motInfo.ID, info.nodeID, onTime_ERC[1], onTime_ERC[0]), errorCode, LogLevel.SETUPCHANGE));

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
                    errorCode = SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 24, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_ERC_ONTIME. propVal = {2}", motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) onTime_ERC[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(cmERC_ONTIME)", ex));
                }
            }
        }
        /// <summary>
        /// MIO property ID 25, the SVON logic. It is separate from IsServoOn, which switches the
        /// servo itself through another call.
        /// </summary>
        public override int SVON_Logic
        {
            get
            {
                try
                {
                    logic_SVON[1] = logic_SVON[0];
                    errorCode = SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 25, ref logic_SVON[0]);
                    if (logic_SVON[1] != logic_SVON[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_SVON_LOGIC. propVal = {2} → {3}", motInfo.ID, info.nodeID, logic_SVON[1], logic_SVON[0]), errorCode, LogLevel.SETUPCHANGE));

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
                    errorCode = SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 25, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_SVON_LOGIC. propVal = {2}", motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) logic_SVON[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(SVON_LOGIC)", ex));
                }
            }
        }
        #endregion mioInfo
        #region SoftLimit
        /// <summary>
        /// The device keeps enable, negative limit and positive limit as one triple. Each of the
        /// three getters reads all three and refreshes all three caches, but logs only when its own
        /// value changed.
        /// </summary>
        public override int SoftLimit_Enable
        {
            get
            {
                try
                {
                    softLimit_Enable[1] = softLimit_Enable[0];
                    errorCode = SafeNativeMethods.PmCfgGetSoftLimit(motInfo.ID, info.nodeID, ID, ref softLimit_Enable[0], ref softLimit_N[0], ref softLimit_P[0]);
                    if (softLimit_Enable[1] != softLimit_Enable[0]) Log.Add(new LogInfo(axisName, "PmCfgGetSoftLimit", string.Format("deviceID = {0}. nodeID = {1}. softLimitEnable = {2} → {3}. softLimitN = {4}, softLimitP = {5}", motInfo.ID, info.nodeID, softLimit_Enable[1], softLimit_Enable[0], softLimit_N[0], softLimit_P[0]), errorCode, LogLevel.SETUPCHANGE));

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
                    // The two limits are sent from cache. If they were never read or set, whatever
                    // the caches hold goes to the device with the new enable flag, so read or set
                    // SoftLimit_N and SoftLimit_P before toggling this.
                    errorCode=SafeNativeMethods.PmCfgSetSoftLimit(motInfo.ID, info.nodeID, ID, value, softLimit_N[0], softLimit_P[0]);
                    Log.Add(new LogInfo(axisName, "PmCfgSetSoftLimit", string.Format("deviceID = {0}. nodeID = {1}. softLimitEnable = {2}. softLimitN = {3}, softLimitP = {4}", motInfo.ID, info.nodeID, value, softLimit_N[0], softLimit_P[0]), errorCode, LogLevel.CMD));
                    if (errorCode == 0) softLimit_Enable[0] = value; 
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "SoftLimitEnable_Set", ex));
                }
            }
        }
        /// <summary>
        /// Example: with caches {enable 1, N -100, P 500}, setting N to -200 sends (1, -200, 500),
        /// and on success only the N cache becomes -200.
        /// </summary>
        public override double SoftLimit_N
        {
            get
            {
                try
                {
                    softLimit_N[1] = softLimit_N[0];
                    errorCode = SafeNativeMethods.PmCfgGetSoftLimit(motInfo.ID, info.nodeID, ID, ref softLimit_Enable[0], ref softLimit_N[0], ref softLimit_P[0]);
                    if (softLimit_N[1] != softLimit_N[0]) Log.Add(new LogInfo(axisName, "PmCfgGetSoftLimit", string.Format("deviceID = {0}. nodeID = {1}. softLimitEnable = {2}. softLimitN = {3} → {4}, softLimitP = {5}", motInfo.ID, info.nodeID, softLimit_Enable[0], softLimit_N[1], softLimit_N[0], softLimit_P[0]), errorCode, LogLevel.SETUPCHANGE));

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
                    errorCode = SafeNativeMethods.PmCfgSetSoftLimit(motInfo.ID, info.nodeID, ID, softLimit_Enable[0], value, softLimit_P[0]);
                    Log.Add(new LogInfo(axisName, "PmCfgSetSoftLimit", string.Format("deviceID = {0}. nodeID = {1}. softLimitEnable = {2}. softLimitN = {3}, softLimitP = {4}", motInfo.ID, info.nodeID, softLimit_Enable[0], value, softLimit_P[0]), errorCode, LogLevel.CMD));
                    if (errorCode == 0) softLimit_N[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "SoftLimitN_Set", ex));
                }
            }
        }
        /// <summary>
        /// Mirror of SoftLimit_N for the positive side. It resends the cached enable flag and
        /// negative limit alongside the new value.
        /// </summary>
        public override double SoftLimit_P
        {
            get
            {
                try
                {
                    softLimit_P[1] = softLimit_P[0];
                    errorCode = SafeNativeMethods.PmCfgGetSoftLimit(motInfo.ID, info.nodeID, ID, ref softLimit_Enable[0], ref softLimit_N[0], ref softLimit_P[0]);
                    if(softLimit_P[1] != softLimit_P[0]) Log.Add(new LogInfo(axisName, "PmCfgGetSoftLimit", string.Format("deviceID = {0}. nodeID = {1}. softLimitEnable = {2}. softLimitN = {3}. softLimitP = {4} → {5}", motInfo.ID, info.nodeID, softLimit_Enable[0], softLimit_N[0], softLimit_P[1], softLimit_P[0]), errorCode, LogLevel.SETUPCHANGE));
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
                    errorCode = SafeNativeMethods.PmCfgSetSoftLimit(motInfo.ID, info.nodeID, ID, softLimit_Enable[0], softLimit_N[0], value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetSoftLimit", string.Format("deviceID = {0}. nodeID = {1}. softLimitEnable = {2}. softLimitN = {3}, softLimitP = {4}", motInfo.ID, info.nodeID, softLimit_Enable[0], softLimit_N[0], value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) softLimit_P[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "SoftLimitP_Set", ex));
                }
            }
        }
        #endregion SoftLimit
        #region RingCounter
        /// <summary>
        /// The ring counter is addressed by ringCounter_Target, which lives only in this object and
        /// is passed on each get and set. Enable and maximum come back together, so either getter
        /// refreshes both caches.
        /// </summary>
        public override int RingCounter_Enable
        {
            get
            {
                try
                {
                    ringCounter_Enable[1] = ringCounter_Enable[0];
                    errorCode = SafeNativeMethods.PmCfgGetRingCntr(motInfo.ID, info.nodeID, ID, ringCounter_Target, ref ringCounter_Enable[0], ref ringCounter_Max[0]);
                    if (ringCounter_Enable[1] != ringCounter_Enable[0]) Log.Add(new LogInfo(axisName, "PmCfgGetRingCntr", string.Format("deviceID = {0}. nodeID = {1}. ringTarget = {2}. ringEnable = {3} → {4}. ringMax = {5}", motInfo.ID, info.nodeID, ringCounter_Target, ringCounter_Enable[1], ringCounter_Enable[0], ringCounter_Max[0]), errorCode, LogLevel.SETUPCHANGE));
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
                    // The cached maximum goes back with the new enable flag, so read
                    // RingCounter_Max first if the device may hold a different maximum.
                    errorCode = SafeNativeMethods.PmCfgSetRingCntr(motInfo.ID, info.nodeID, ID, ringCounter_Target, value, ringCounter_Max[0]);
                    Log.Add(new LogInfo(axisName, "PmCfgSetRingCntr", string.Format("deviceID = {0}. nodeID = {1}. ringTarget = {2}. ringEnable = {3}. ringMax = {4}", motInfo.ID,info.nodeID, ringCounter_Target, value, ringCounter_Max), errorCode, LogLevel.CMD));
                    if (errorCode == 0) ringCounter_Enable[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "RingEnable_Set", ex));
                }
            }
        }
        /// <summary>
        /// These ring-counter settings, like RingCounter_Min, are held only in this object; no
        /// native call reads or writes them for this axis type.
        /// </summary>
        public override bool RingCounter_AbsMode { get; set; }
        public override int RingCounter_Direction { get; set; }
        /// <summary>
        /// The getter returns the cache without asking the device. The setter resends the cached
        /// enable and maximum under the new target, and the target switches only on success, so
        /// later ring calls address the new target only after the device accepts it.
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
                    errorCode = SafeNativeMethods.PmCfgSetRingCntr(motInfo.ID, info.nodeID, ID, value, ringCounter_Enable[0], ringCounter_Max[0]);
                    Log.Add(new LogInfo(axisName, "PmCfgSetRingCntr", string.Format("deviceID = {0}. nodeID = {1}. ringTarget = {2}. ringEnable = {3}. ringMax = {4}", motInfo.ID, info.nodeID, value, ringCounter_Enable[0], ringCounter_Max[0]), errorCode, LogLevel.CMD));
                    if (errorCode == 0) ringCounter_Target = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "RingTarget_Set", ex));
                }
            }
        }
        /// <summary>
        /// Shares the get and set calls with RingCounter_Enable. A set resends the cached enable
        /// flag under the cached target, so set the target first when both change.
        /// </summary>
        public override int RingCounter_Max
        {
            get
            {
                try
                {
                    ringCounter_Max[1] = ringCounter_Max[0];
                    errorCode = SafeNativeMethods.PmCfgGetRingCntr(motInfo.ID, info.nodeID, ID, ringCounter_Target, ref ringCounter_Enable[0], ref ringCounter_Max[0]);
                    if (ringCounter_Max[1] != ringCounter_Max[0]) Log.Add(new LogInfo(axisName, "PmCfgGetRingCntr", string.Format("deviceID = {0}. nodeID = {1}. ringTarget = {2}. ringEnable = {3}. ringMax = {4} → {5}", motInfo.ID, info.nodeID, ringCounter_Target, ringCounter_Enable[0], ringCounter_Max[1], ringCounter_Max[0]), errorCode, LogLevel.SETUPCHANGE));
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
                    errorCode = SafeNativeMethods.PmCfgSetRingCntr(motInfo.ID, info.nodeID, ID, ringCounter_Target, ringCounter_Enable[0], value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetRingCntr", string.Format("deviceID = {0}. nodeID = {1}. ringTarget = {2}. ringEnable = {3}. ringMax = {4}", motInfo.ID, info.nodeID, ringCounter_Target, ringCounter_Enable[0], value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) ringCounter_Max[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "RingMax_Set", ex));
                }
            }
        }
        /// <summary>
        /// Kept only in this object, like RingCounter_AbsMode and RingCounter_Direction.
        /// </summary>
        public override int RingCounter_Min { get; set; }
        #endregion RingCounter
        #region Control Mode
        /// <summary>
        /// One int per axis. The setter caches only accepted values, and the getter logs
        /// transitions at SETUPCHANGE and falls back to the cache after an exception.
        /// </summary>
        public override int Mode_Control
        { 
            set
            {
                try
                {
                    errorCode = SafeNativeMethods.PmCfgSetCtrlMode(motInfo.ID, info.nodeID, ID, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetCtrlMode", string.Format("deviceID = {0}. nodeID = {1}. controlMode = {2}", motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) mode_Control[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "controlMode_Set", ex));
                }

            }
            get
            {
                try
                {
                    mode_Control[1] = mode_Control[0];
                    errorCode = SafeNativeMethods.PmCfgGetCtrlMode(motInfo.ID, info.nodeID, ID, ref mode_Control[0]);
                    if (mode_Control[1] != mode_Control[0]) Log.Add(new LogInfo(axisName, "PmCfgGetCtrlMode", string.Format("deviceID = {0}. nodeID = {1}. controlMode = {2} → {3}", motInfo.ID, info.nodeID, mode_Control[1], mode_Control[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "controlMode_Get", ex));
                }

                return mode_Control[0];
            }
        }
        /// <summary>
        /// The device holds the ratio as an int, read through the shared tempInt field and widened
        /// into the double cache.
        /// </summary>
        public override double Input_Ratio
        {
            get
            {
                try
                {
                    inoutRatio[1] = inoutRatio[0];
                    errorCode = SafeNativeMethods.PmCfgGetInOutRatio(motInfo.ID, info.nodeID, ID, ref tempInt);
                    // Assigned whatever errorCode holds; only an exception keeps the old cached
                    // ratio.
                    inoutRatio[0] = tempInt;
                    if (inoutRatio[1] != inoutRatio[0]) Log.Add(new LogInfo(axisName, "PmCfgGetInOutRatio", string.Format("deviceID = {0}. nodeID = {1}. inoutRatio = {2} → {3}", motInfo.ID, info.nodeID, inoutRatio[1], inoutRatio[0]), errorCode, LogLevel.SETUPCHANGE));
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
                    // The cast truncates: 2.7 is sent as 2 while the cache keeps 2.7, and the next
                    // get replaces it with 2.
                    errorCode = SafeNativeMethods.PmCfgSetInOutRatio(motInfo.ID, info.nodeID, ID, (int)value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetInOutRatio", string.Format("deviceID = {0}. nodeID = {1}. inoutRatio = {2}", motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) inoutRatio[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "inoutRatio_Set", ex));
                }

            }
        }
        /// <summary>
        /// Input mode and the reverse flag travel together. Each getter refreshes both, and each
        /// setter sends its sibling's cached value, so read Input_IsReverse before changing
        /// Input_Mode, or a stale cached flag is written back.
        /// </summary>
        public override int Input_Mode
        {
            get
            {
                try
                {
                    mode_Input[1] = mode_Input[0];
                    errorCode = SafeNativeMethods.PmCfgGetInMode(motInfo.ID, info.nodeID, ID, ref mode_Input[0], ref isReverse[0]);
                    if (mode_Input[1] != mode_Input[0]) Log.Add(new LogInfo(axisName, "PmCfgGetInMode", string.Format("deviceID = {0}. nodeID = {1}. inMode = {2} → {3}. isReverse = {4}", motInfo.ID, info.nodeID, mode_Input[1], mode_Input[0], isReverse[0]), errorCode, LogLevel.SETUPCHANGE));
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
                    errorCode = SafeNativeMethods.PmCfgSetInMode(motInfo.ID, info.nodeID, ID, value, isReverse[0]);
                    Log.Add(new LogInfo(axisName, "PmCfgSetInMode", string.Format("deviceID = {0}. nodeID = {1}. inMode = {2}. isReverse = {3}", motInfo.ID, info.nodeID, value, isReverse[0]), errorCode, LogLevel.CMD));
                    if (errorCode == 0) mode_Input[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "inMode_Set", ex));
                }

            }
        }
        /// <summary>
        /// Twin of Input_Mode over the same pair of calls. The setter resends the cached mode, so
        /// read Input_Mode first if it may have changed on the device.
        /// </summary>
        public override int Input_IsReverse
        {
            get
            {
                try
                {
                    isReverse[1] = isReverse[0];
                    errorCode = SafeNativeMethods.PmCfgGetInMode(motInfo.ID, info.nodeID, ID, ref mode_Input[0], ref isReverse[0]);
                    if (isReverse[1] != isReverse[0]) Log.Add(new LogInfo(axisName, "PmCfgGetInMode", string.Format("deviceID = {0}. nodeID = {1}. inMode = {2}. isReverse[0] = {3} → {4}", motInfo.ID, info.nodeID, mode_Input[0], isReverse[1], isReverse[0]), errorCode, LogLevel.SETUPCHANGE));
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
                    errorCode = SafeNativeMethods.PmCfgSetInMode(motInfo.ID, info.nodeID, ID, mode_Input[0], value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetInMode", string.Format("deviceID = {0}. nodeID = {1}. inMode = {2}. isReverse[0] = {3}", motInfo.ID, info.nodeID, mode_Input[0], value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) isReverse[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "isReverse_Set", ex));
                }
            }
        }
        /// <summary>
        /// Output mode on its own call. The setter caches only accepted values, and the getter logs
        /// at SETUPCHANGE only on a change.
        /// </summary>
        public override int Output_Mode
        { 
            set
            {
                try
                {
                    errorCode = SafeNativeMethods.PmCfgSetOutMode(motInfo.ID, info.nodeID, ID, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetInMode", string.Format("deviceID = {0}. nodeID = {1}. outMode = {2}", motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) mode_Output[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "outMode_Set", ex));
                }
                
            }
            get
            {
                try
                {
                    mode_Output[1] = mode_Output[0];
                    errorCode = SafeNativeMethods.PmCfgGetOutMode(motInfo.ID, info.nodeID, ID, ref mode_Output[0]);
                    if(mode_Output[1] != mode_Output[0]) Log.Add(new LogInfo(axisName, "PmCfgGetOutMode", string.Format("deviceID = {0}. nodeID = {1}. outMode = {2} → {3}", motInfo.ID, info.nodeID, mode_Output[1], mode_Output[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "outMode_Get", ex));
                }

                return mode_Output[0];
            }
        }
        /// <summary>
        /// This hidden property and Input_SpeedCheckInterval below are kept only in this object; no
        /// device call touches them for this axis type.
        /// </summary>
        [Browsable(false)]
        public override int Input_IsSpeedCheck { get; set; }
        [Browsable(false)]
        public override int Input_SpeedCheckInterval { get; set; }
        #endregion Control Mode
        #region Home
        /// <summary>
        /// Home configuration is five values read and written in one call. Each of the five getters
        /// refreshes all of them and logs only its own change, and each setter resends the other
        /// four from cache, so those caches should hold the device's current values before any
        /// single home setting is changed.
        /// </summary>
        public override int Home_Mode
        {
            get
            {
                try
                {
                    home_Mode[1] = home_Mode[0];
                    // The escape distance comes back in the shared tempInt, and every home getter
                    // stores it in home_EscapeDistance.
                    errorCode = SafeNativeMethods.PmHomeGetConfig(motInfo.ID, info.nodeID, ID, ref home_Mode[0], ref home_Direction[0], ref home_EzCount[0], ref tempInt, ref home_Offset[0]);
                    home_EscapeDistance[0] = tempInt;
                    if (home_Mode[1] != home_Mode[0])
                    {
                        Log.Add(new LogInfo
                            (axisName, "PmHomeGetConfig", string.Format("deviceID = {0}. nodeID = {1}. homeMode = {2} → {3}. homeDir = {4}. homeEzCount = {5}. homeEscapeDistance = {6}. homeOffset = {7}",
                            motInfo.ID, info.nodeID, home_Mode[1], home_Mode[0], home_Direction[0], home_EzCount[0], tempInt, home_Offset[0]), errorCode, LogLevel.SETUPCHANGE));
                    }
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
                    // Escape distance is cast to int for the call while the cache is a double, so
                    // a cached 12.7 is sent as 12.
                    errorCode = SafeNativeMethods.PmHomeSetConfig(motInfo.ID, info.nodeID, ID, value, home_Direction[0], home_EzCount[0], (int)home_EscapeDistance[0], home_Offset[0]);
                    Log.Add(new LogInfo(axisName, "PmHomeSetConfig", string.Format("deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3}. homeEzCount = {4}. homeEscapeDistance = {5}. homeOffset = {6}", motInfo.ID, info.nodeID, value, home_Direction[0], home_EzCount[0], home_EscapeDistance[0], home_Offset[0]), errorCode, LogLevel.CMD));
                    if (errorCode == 0) home_Mode[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeMode_Set", ex));
                }
            }
        }
        /// <summary>
        /// Direction slot of the shared home configuration. Like Home_Mode, the getter overwrites
        /// the escape-distance cache from tempInt on every read.
        /// </summary>
        public override int Home_Direction
        {
            get
            {
                try
                {
                    home_Direction[1] = home_Direction[0];
                    errorCode = SafeNativeMethods.PmHomeGetConfig(motInfo.ID, info.nodeID, ID, ref home_Mode[0], ref home_Direction[0], ref home_EzCount[0], ref tempInt, ref home_Offset[0]);
                    home_EscapeDistance[0] = tempInt;
                    if (home_Direction[1] != home_Direction[0])
                    {
                        Log.Add(new LogInfo
                            (axisName, "PmHomeGetConfig", string.Format("deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3} → {4}. homeEzCount = {5}. homeEscapeDistance = {6}. homeOffset = {7}",
                            motInfo.ID, info.nodeID, home_Mode[0], home_Direction[1], home_Direction[0], home_EzCount[0], tempInt, home_Offset[0]), errorCode, LogLevel.SETUPCHANGE));
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeDirection_Get", ex));
                }

                return home_Direction[0];
            }
            set
            {
                try
                {
                    errorCode = SafeNativeMethods.PmHomeSetConfig(motInfo.ID, info.nodeID, ID, home_Mode[0], value, home_EzCount[0], (int)home_EscapeDistance[0], home_Offset[0]);
                    Log.Add(new LogInfo(axisName, "PmHomeSetConfig", string.Format("deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3}. homeEzCount = {4}. homeEscapeDistance = {5}. homeOffset = {6}", motInfo.ID, info.nodeID, home_Mode[0], value, home_EzCount[0], home_EscapeDistance[0], home_Offset[0]), errorCode, LogLevel.CMD));
                    if (errorCode == 0) home_Direction[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeDirection_Set", ex));
                }
            }
        }
        /// <summary>
        /// EZ count slot of the shared home configuration, resent from cache by the other four home
        /// setters.
        /// </summary>
        public override int Home_EzCount
        {
            get
            {
                try
                {
                    home_EzCount[1] = home_EzCount[0];
                    errorCode = SafeNativeMethods.PmHomeGetConfig(motInfo.ID, info.nodeID, ID, ref home_Mode[0], ref home_Direction[0], ref home_EzCount[0], ref tempInt, ref home_Offset[0]);
                    home_EscapeDistance[0] = tempInt;
                    if (home_EzCount[1] != home_EzCount[0])
                    {
                        Log.Add(new LogInfo
                            (axisName, "PmHomeGetConfig", string.Format("deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3}. homeEzCount = {4} → {5}. homeEscapeDistance = {6}. homeOffset = {7}",
                            motInfo.ID, info.nodeID, home_Mode[0], home_Direction[0], home_EzCount[1], home_EzCount[0], tempInt, home_Offset[0]), errorCode, LogLevel.SETUPCHANGE));
                    }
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
                    errorCode = SafeNativeMethods.PmHomeSetConfig(motInfo.ID, info.nodeID, ID, home_Mode[0], home_Direction[0], value, (int)home_EscapeDistance[0], home_Offset[0]);
                    Log.Add(new LogInfo(axisName, "PmHomeSetConfig", string.Format("deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3}. homeEzCount = {4}. homeEscapeDistance = {5}. homeOffset = {6}", motInfo.ID, info.nodeID, home_Mode[0], home_Direction[0], value, home_EscapeDistance[0], home_Offset[0]), errorCode, LogLevel.CMD));
                    if (errorCode == 0) home_EzCount[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeEzCount_Set", ex));
                }
            }
        }
        /// <summary>
        /// Reads compare the new int distance against the previous double. A cache set to 12.7 and
        /// stored by the device as 12 therefore logs 12.7 → 12 on the next read.
        /// </summary>
        public override double Home_EscapeDistance
        {
            get
            {
                try
                {
                    home_EscapeDistance[1] = home_EscapeDistance[0];
                    errorCode = SafeNativeMethods.PmHomeGetConfig(motInfo.ID, info.nodeID, ID, ref home_Mode[0], ref home_Direction[0], ref home_EzCount[0], ref tempInt, ref home_Offset[0]);
                    home_EscapeDistance[0] = tempInt;
                    if (home_EscapeDistance[1] != home_EscapeDistance[0])
                    {
                        Log.Add(new LogInfo
                            (axisName, "PmHomeGetConfig", string.Format("deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3}. homeEzCount = {4}. homeEscapeDistance = {5} → {6}. homeOffset = {7}",
                            motInfo.ID, info.nodeID, home_Mode[0], home_Direction[0], home_EzCount[0], home_EscapeDistance[1], home_EscapeDistance[0], home_Offset[0]), errorCode, LogLevel.SETUPCHANGE));
                    }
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
                    errorCode = SafeNativeMethods.PmHomeSetConfig(motInfo.ID, info.nodeID, ID, home_Mode[0], home_Direction[0], home_EzCount[0], (int)value, home_Offset[0]);
                    Log.Add(new LogInfo(axisName, "PmHomeSetConfig", string.Format("deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3}. homeEzCount = {4}. homeEscapeDistance = {5}. homeOffset = {6}", motInfo.ID, info.nodeID, home_Mode[0], home_Direction[0], home_EzCount[0], value, home_Offset[0]), errorCode, LogLevel.CMD));
                    // The unrounded value is cached, and any home getter replaces it with the
                    // device's int the next time it runs.
                    if (errorCode == 0) home_EscapeDistance[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeEscapeDistance_Set", ex));
                }
            }
        }
        /// <summary>
        /// Offset travels as a double in both directions, unlike the escape distance, so no
        /// truncation happens for this slot.
        /// </summary>
        public override double Home_Offset
        {
            get
            {
                try
                {
                    home_Offset[1] = home_Offset[0];
                    errorCode = SafeNativeMethods.PmHomeGetConfig(motInfo.ID, info.nodeID, ID, ref home_Mode[0], ref home_Direction[0], ref home_EzCount[0], ref tempInt, ref home_Offset[0]);
                    home_EscapeDistance[0] = tempInt;
                    if (home_Offset[1] != home_Offset[0])
                    {
                        Log.Add(new LogInfo
                            (axisName, "PmHomeGetConfig", string.Format("deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3}. homeEzCount = {4}. homeEscapeDistance = {5}. homeOffset = {6} → {7}",
                            motInfo.ID, info.nodeID, home_Mode[0], home_Direction[0], home_EzCount[0], home_EscapeDistance[0], home_Offset[1], home_Offset[0]), errorCode, LogLevel.SETUPCHANGE));
                    }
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
                    errorCode = SafeNativeMethods.PmHomeSetConfig(motInfo.ID, info.nodeID, ID, home_Mode[0], home_Direction[0], home_EzCount[0], (int)home_EscapeDistance[0], value);
                    Log.Add(new LogInfo(axisName, "PmHomeSetConfig", string.Format("deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3}. homeEzCount = {4}. homeEscapeDistance = {5}. homeOffset = {6}", motInfo.ID, info.nodeID, home_Mode[0], home_Direction[0], home_EzCount[0], home_EscapeDistance[0], value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) home_Offset[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeOffset_Set", ex));
                }
            }
        }
        /// <summary>
        /// Position-clear mode has its own call pair and is not part of the five-value home
        /// configuration.
        /// </summary>
        public override int Home_PosClrMode
        {
            get
            {
                try
                {
                    home_PosClrMode[1] = home_PosClrMode[0];
                    errorCode = SafeNativeMethods.PmHomeGetPosClrMode(motInfo.ID, info.nodeID, ID, ref home_PosClrMode[0]);
                    if (home_PosClrMode[1] != home_PosClrMode[0])
                    Log.Add(new LogInfo(axisName, "PmHomeGetPosClrMode", string.Format("deviceID = {0}. nodeID = {1}. homePosClrMode = {2} → {3}", motInfo.ID, info.nodeID, home_PosClrMode[1], home_PosClrMode[0]), errorCode, LogLevel.SETUPCHANGE));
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
                    errorCode = SafeNativeMethods.PmHomeSetPosClrMode(motInfo.ID, info.nodeID, ID, value);
                    Log.Add(new LogInfo(axisName, "PmHomeSetPosClrMode", string.Format("deviceID = {0}. nodeID = {1}. homePosClrMode = {2}", motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) home_PosClrMode[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homePosClrMode_Set", ex));
                }
            }
        }
        /// <summary>
        /// PmSxIsDone reports done as nonzero, and the value is flipped in place: 0 from the device
        /// becomes 1 (busy), and any nonzero becomes 0. The log shows the raw done flag before the
        /// flip. After an exception, the last flipped value is returned.
        /// </summary>
        public override int HomeIsBusy
        {
            get
            {
                try
                {
                    errorCode = SafeNativeMethods.PmSxIsDone(motInfo.ID, info.nodeID, ID, ref homeIsBusy);
                    Log.Add(new LogInfo(axisName, "PmSxIsDone", string.Format("deviceID = {0}. nodeID = {1}. isDone = {2}", motInfo.ID, info.nodeID, homeIsBusy), errorCode, LogLevel.ALL));
                    homeIsBusy = homeIsBusy != 0 ? 0 : 1;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeIsBusy_Get", ex));
                }

                return homeIsBusy;
            }
        }
        /// <summary>
        /// Each get reads the flag from the device and logs at ALL level. The setter writes an
        /// explicit value, and the field follows only on code 0.
        /// </summary>
        public override int HomeSuccess
        {
            get
            {
                try
                {
                    errorCode = SafeNativeMethods.PmHomeGetSuccess(motInfo.ID, info.nodeID, ID, ref homeSuccess);
                    Log.Add(new LogInfo(axisName, "PmHomeGetSuccess", string.Format("deviceID = {0}. nodeID = {1}. homeSuccess = {2}", motInfo.ID, info.nodeID, homeSuccess), errorCode, LogLevel.ALL));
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
                    errorCode = SafeNativeMethods.PmHomeSetSuccess(motInfo.ID, info.nodeID, ID, value);
                    Log.Add(new LogInfo(axisName, "HomeSetSuccess", string.Format("deviceID = {0}. nodeID = {1}. homeSuccess = {2}", motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) homeSuccess = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeSuccess_Set", ex));
                }

            }
        }
        /// <summary>
        /// Reads the home pattern into slot 0 of each home array, with the reverse speed going to
        /// slot 1 of axisHomeWorkSpeed. No time-to-rate conversion is done, unlike GetSpeedPattern.
        /// </summary>
        public override void GetHomeSpeed()
        {
            try
            {
                errorCode = SafeNativeMethods.PmHomeGetSpeedPattern(motInfo.ID, info.nodeID, ID, ref axisHomeSpeedMode[0], ref axisHomeWorkSpeed[0], ref axisHomeAccSpeed[0], ref axisHomeDecSpeed[0], ref axisHomeWorkSpeed[1]);
                Log.Add(new LogInfo(axisName, "PmHomeGetSpeedPattern", string.Format("deviceID = {0}. nodeID = {1}. speedMode = {2}. workSpeed = {3}. accel = {4}. decel = {5}. reverseSpeed = {6}", motInfo.ID, info.nodeID, axisHomeSpeedMode[0], axisHomeWorkSpeed[0], axisHomeAccSpeed[0], axisHomeDecSpeed[0], axisHomeWorkSpeed[1]), errorCode, LogLevel.ALL));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(axisName, "HomeSpeed_Get", ex));
            }

        }
        /// <summary>
        /// isHomeSpeedChanging is raised for the call and lowered after the try/catch, so it is
        /// cleared on success, on a rejected pattern and on a caught exception alike.
        /// </summary>
        public override void SetHomeSpeed()
        {
            try
            {
                isHomeSpeedChanging = true;
                // Sends slot 0 of the mode and the three speed arrays, plus slot 1 of the
                // work-speed array as the reverse speed.
                errorCode = SafeNativeMethods.PmHomeSetSpeedPattern(motInfo.ID, info.nodeID, ID, axisHomeSpeedMode[0], axisHomeWorkSpeed[0], axisHomeAccSpeed[0], axisHomeDecSpeed[0], axisHomeWorkSpeed[1]);
                Log.Add(new LogInfo(axisName, "PmHomeSetSpeedPattern", string.Format("deviceID = {0}. nodeID = {1}. speedMode = {2}. workSpeed = {3}. accel = {4}. decel = {5}. reverseSpeed = {6}", motInfo.ID, info.nodeID, axisHomeSpeedMode[0], axisHomeWorkSpeed[0], axisHomeAccSpeed[0], axisHomeDecSpeed[0], axisHomeWorkSpeed[1]), errorCode, LogLevel.CMD));
                if (errorCode == 0)
                {
                    // Copies slots 0 to 2 of each home array into its app copy only when the
                    // device accepted the pattern, so all eight arrays need at least three
                    // elements. Slot 1 of the work-speed array is copied this way, carrying the
                    // reverse speed with it.
                    for (int i = 0; i < 3; i++)
                    {
                        appHomeSpeedMode[i] = axisHomeSpeedMode[i];
                        appHomeWorkSpeed[i] = axisHomeWorkSpeed[i];
                        appHomeAccSpeed[i] = axisHomeAccSpeed[i];
                        appHomeDecSpeed[i] = axisHomeDecSpeed[i];
                    }

                }
                // Called whether or not the copy above ran, so after a rejected pattern the app
                // copies it sees are the previous ones.
                Axes.AxisHomeSpeedChange();
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(axisName, "HomeSpeed_Set", ex));
            }
            isHomeSpeedChanging = false;
        }
        [Browsable(false)]
        public override void HomeMove(int direction, int isBlocking)
        { }
        /// <summary>
        /// Starts homing with the configuration and speeds already on the device. The result code
        /// is only stored in errorCode and the log, and is not returned.
        /// </summary>
        public override void HomeMoveStart(int direction)
        {
            try
            {
                errorCode = SafeNativeMethods.PmHomeMoveStart(motInfo.ID, info.nodeID, ID);
                Log.Add(new LogInfo(axisName, "PmHomeMoveStart", string.Format("deviceID = {0}. info.nodeID = {1}", motInfo.ID, info.nodeID), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(axisName, "HomeMoveStart", ex));
            }
        }
        #endregion Home
        #region MasterSlave
        [Browsable(false)]
        public override int MasterSlave_Enable { get; set; }
        [Browsable(false)]
        public override int MasterSlave_MasterAxisID { get; set; }
        [Browsable(false)]
        public override int MasterSlave_IsInverse { get; set; }
        #endregion MasterSlave
        #region refinedParamater
        [Browsable(false)]
        public override double RdpOffset { get; set; }
        #endregion refinedParamater
        #region singleAxisMove
        /// <summary>
        /// Relative move by distance. isBlocking is passed straight through, so whether the call
        /// waits is decided by the native call. Returns true only for code 0, and exceptions are
        /// not caught.
        /// </summary>
        public override bool SxMove(double distance, int isBlocking)
        {          

            errorCode = SafeNativeMethods.PmSxMove(motInfo.ID, NodeID, ID, distance, isBlocking);
            Log.Add(new LogInfo(axisName, "PmSxMove", string.Format("deviceID : {0}. nodeID : {1}. axisID : {2}. distance : {3}. isBlocking : {4}", motInfo.ID, NodeID, ID, distance, isBlocking), errorCode, LogLevel.CMD));

            return (errorCode == 0);
        }
        /// <summary>
        /// Relative move with no isBlocking argument. Success is reported the same way, as code 0
        /// mapped to true.
        /// </summary>
        public override bool SxMoveStart(double distance)
        {          

            errorCode = SafeNativeMethods.PmSxMoveStart(motInfo.ID, NodeID, ID, distance);
            Log.Add(new LogInfo(axisName, "PmSxMoveStart", string.Format("deviceID : {0}. nodeID : {1}. axisID : {2}. distance : {3}", motInfo.ID, NodeID, ID, distance), errorCode, LogLevel.CMD));

            return (errorCode == 0);
        }
        /// <summary>
        /// Absolute move to position, with isBlocking passed through. The log labels the target as
        /// distance.
        /// </summary>
        public override bool SxMoveTo(double position, int isBlocking)
        {
            

            errorCode = SafeNativeMethods.PmSxMoveTo(motInfo.ID, NodeID, ID, position, isBlocking);
            Log.Add(new LogInfo(axisName, "PmSxMoveTo", string.Format("deviceID : {0}. nodeID : {1}. axisID : {2}. distance : {3}", motInfo.ID, NodeID, ID, position), errorCode, LogLevel.CMD));

            return (errorCode == 0);
        }
        /// <summary>
        /// Absolute move with no isBlocking argument; true only for code 0.
        /// </summary>
        public override bool SxMoveToStart(double position)
        {           

            errorCode = SafeNativeMethods.PmSxMoveToStart(motInfo.ID, NodeID, ID, position);
            Log.Add(new LogInfo(axisName, "PmSxMoveToStart", string.Format("deviceID : {0}. nodeID : {1}. axisID : {2}. position : {3}", motInfo.ID, NodeID, ID, position), errorCode, LogLevel.CMD));

            return (errorCode == 0);
        }
        /// <summary>
        /// Starts a move given only a direction, with no distance or target. Returns true when the
        /// start is accepted with code 0.
        /// </summary>
        public override bool SxVMoveStart(int direction)
        {           

            errorCode = SafeNativeMethods.PmSxVMoveStart(motInfo.ID, NodeID, ID, direction);
            Log.Add(new LogInfo(axisName, "PmSxVMoveStart", string.Format("deviceID : {0}. nodeID : {1}. axisID : {2}. direction : {3}", motInfo.ID, NodeID, ID, direction), errorCode, LogLevel.CMD));

            return (errorCode == 0);
        }
        /// <summary>
        /// isWaitComplete is passed through, so whether this returns before the axis stops depends
        /// on that argument and the native call.
        /// </summary>
        public override bool SxStop(int isWaitComplete)
        {          

            errorCode = SafeNativeMethods.PmSxStop(motInfo.ID, NodeID, ID, isWaitComplete);
            Log.Add(new LogInfo(axisName, "PmSxStop", string.Format("deviceID : {0}. nodeID : {1}. axisID : {2}. isWaitComplete : {3}", motInfo.ID, NodeID, ID, isWaitComplete), errorCode, LogLevel.CMD));

            return (errorCode == 0);
        }
        /// <summary>
        /// Stop command with no arguments beyond the axis address. As with the other motion calls,
        /// failure shows only as false and in errorCode.
        /// </summary>
        public override bool SxStopEmg()
        {          

            errorCode = SafeNativeMethods.PmSxStopEmg(motInfo.ID, NodeID, ID);
            Log.Add(new LogInfo(axisName, "PmSxStopEmg", string.Format("deviceID : {0}. nodeID : {1}, axisID : {2}", motInfo.ID, NodeID, ID), errorCode, LogLevel.CMD));

            return (errorCode == 0);
        }
        /// <summary>
        /// True while isDone is 0. The result depends only on isDone; errorCode records whether the
        /// read itself succeeded.
        /// </summary>
        public override bool SxIsBusy()
        {           

            errorCode =SafeNativeMethods.PmSxIsDone(motInfo.ID, NodeID, ID, ref isDone);
            Log.Add(new LogInfo(axisName, "PmSxIsDone", string.Format("deviceID : {0}. nodeID : {1}. axisID : {2}. isDone : {3}", motInfo.ID, NodeID, ID, isDone), errorCode, LogLevel.ALL));

            return (isDone == 0);
        }
        #endregion singleAxisMove
        #region overrideSpeed
        /// <summary>
        /// The override call carries no speed values, only the axis address. It returns true for
        /// code 0.
        /// </summary>
        public override bool OverrideSpeed()
        {           

            errorCode = SafeNativeMethods.PmOverrideSpeedSet(motInfo.ID, NodeID, ID);
            Log.Add(new LogInfo(axisName, "PmOverrideSpeedSet", string.Format("deviceID : {0}. nodeID : {1}. axisID : {2}", motInfo.ID, NodeID, ID), errorCode, LogLevel.CMD));

            return (errorCode == 0);
        }
        #endregion overrideSpeed
        #region alarmClear
        /// <summary>
        /// Drives the reset input to 1, holds it on the calling thread, then drives it to 0, so the
        /// device sees a pulse rather than a level. There is no try/catch, so an exception from
        /// either call reaches the caller.
        /// </summary>
        public override void ResetAlarm()
        {
            ElvaVia.MLink3.SafeNativeMethods.PmGnAlarmReset(motInfo.ID, NodeID, ID, 1);
            Log.Add(new LogInfo(axisName, "PmGnAlarmReset", string.Format("deviceID : {0}, nodeID : {1}, axisID : {2} value : 1", motInfo.ID, NodeID, ID), errorCode, LogLevel.CMD));

            // Keeps the reset value at 1 for at least 100 ms before it is cleared. The calling
            // thread stalls for that time.
            Thread.Sleep(100);
            ElvaVia.MLink3.SafeNativeMethods.PmGnAlarmReset(motInfo.ID, NodeID, ID, 0);
            Log.Add(new LogInfo(axisName, "PmGnAlarmReset", string.Format("deviceID : {0}, nodeID : {1}, axisID : {2} value : 0", motInfo.ID, NodeID, ID), errorCode, LogLevel.CMD));

        }
        #endregion alarmClear
    }
}
