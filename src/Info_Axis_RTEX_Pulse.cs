/*
 * Maps one device axis, addressed through RTEX.SafeNativeMethods by motInfo.ID, info.nodeID and
 * the axis ID, onto the members of Info_Axis_PulseBase. Most getters query the device, then cache
 * and log the answer. Most setters write to the device and update the cache only when the native
 * call returns 0. Two-slot caches hold the current value in [0] and the value from before the
 * latest read in [1], so their getters log only when a value changes. Settings that the native API
 * reads and writes together (speed pattern, soft limits, ring counter, input mode, home
 * configuration) are written back from sibling caches, so read those caches before setting one
 * member.
 */
using System;
using System.Threading;
using System.ComponentModel;

namespace ElvaVia
{
    /// <summary>
    /// None of the fields used here (errorCode, tempInt, axisSpeed, appSpeed and the two-slot
    /// caches) are declared in this class; they come from the base type. Most native calls
    /// overwrite errorCode, so it reports only the most recent call. tempInt is a shared int
    /// scratch that several getters pass by ref. Each of those getters copies tempInt into its own
    /// cache immediately after the call, because the next getter reuses it.
    /// </summary>
    public class Info_Axis_RTEX_Pulse : Info_Axis_PulseBase
    {
        #region Constructor
        /// <summary>
        /// Both objects go straight to the base. In every native call below, motInfo.ID is the
        /// first argument and info.nodeID is the second, reached directly or through NodeID. The
        /// axis is identified only by the trio of device ID, node ID and this.ID.
        /// </summary>
        public Info_Axis_RTEX_Pulse(Info_Mot motInfo, AInfo info) : base(motInfo, info) { }

        /// <summary>
        /// Performs no device reads or writes when this override runs. Until a getter queries the
        /// device, every cache holds whatever value the base type gave it.
        /// </summary>
        protected override void Init()
        {
        }
        #endregion

        #region Getter/Setter Info
        /// <summary>
        /// Exposes info.nodeID read-only, since only a getter is defined. The leading tab
        /// characters in the category name are invisible in a property grid, but they sort before
        /// printable characters, which moves this category ahead of others with plain names.
        /// </summary>
        [CategoryAttribute("\t\t\t\t\t\t\t\t\tAxis Info")]
        [DisplayName("Node ID")]
        [DescriptionAttribute("SlaveNode의 ID를 의미합니다.")]
        [ReadOnlyAttribute(false)]
        [BrowsableAttribute(true)]
        public int NodeID
        {
            get
            {
                return info.nodeID;
            }
        }
        #endregion

        #region Speed Property
        /// <summary>
        /// Rate-based reader. It fills axisSpeed[3] with the initial speed and axisSpeed[0..2] with
        /// the work speed and the accel and decel values, and it sets axisSpeedMode. It then
        /// rewrites the two returned times as rates. So after this method axisSpeed[1] and [2] hold
        /// rates, while the _T pair of methods keeps them as times. The two conventions must not be
        /// mixed between a read and the following write.
        /// </summary>
        public override void GetSpeedPattern()
        {
            try
            {
                // The node's own axis; its pattern call gives times (time = speed / rate).
                errorCode = RTEX.SafeNativeMethods.PmSxGetOptIniSpeed(this.motInfo.ID, this.info.nodeID, this.ID, ref axisSpeed[3]);
                errorCode = RTEX.SafeNativeMethods.PmCfgGetSpeedPattern_T(this.motInfo.ID, this.info.nodeID, this.ID,
                ref axisSpeedMode, ref axisSpeed[0], ref axisSpeed[1], ref axisSpeed[2]);
                // Converts the accel time into a rate by dividing it into the work speed. Example:
                // a work speed of 1000 with an accel time of 0.5 gives 2000. These are double
                // divisions, so a zero time produces Infinity (or NaN for 0/0) instead of
                // throwing, and that value stays in axisSpeed.
                axisSpeed[1] = axisSpeed[0] / axisSpeed[1];
                // Converts the decel time the same way. Example: a work speed of 1000 with a decel
                // time of 0.25 stores 4000 in axisSpeed[2].
                axisSpeed[2] = axisSpeed[0] / axisSpeed[2];

                // The entry is written after the conversion, so its accel and decel fields show
                // rates, not the times the device returned. This reader logs at CMD level, while
                // GetSpeedPattern_T logs its reads at ALL.
                Log.Add(new LogInfo(axisName, "PmCfgGetSpeedPattern_T", String.Format("deviceID = {0}. nodeID = {1}. speedMode = {2}. workSpeed = {3}. accel = {4}. decel = {5}. init = {6}",
                    this.motInfo.ID, this.info.nodeID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2], axisSpeed[3]), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                // An exception from either native call is logged here and swallowed. axisSpeed
                // keeps whatever the calls had already written, so a partial refresh is possible.
                Log.Add(new LogInfo(axisName, "SpeedPattern_Get", ex));
            }
        }

        /// <summary>
        /// Writer matching GetSpeedPattern. It expects axisSpeed[1] and [2] to be rates and
        /// converts them back to times as speed / rate when calling the native API. axisSpeed
        /// itself is left unchanged. Example: a work speed of 1000 with an accel rate of 2000 sends
        /// an accel time of 0.5. The round trip restores the value read by GetSpeedPattern.
        /// </summary>
        public override void SetSpeedPattern()
        {
            try
            {
                // The initial speed goes out first. The pattern call overwrites its return code,
                // so errorCode and the log entry reflect only the pattern write.
                errorCode = RTEX.SafeNativeMethods.PmSxSetOptIniSpeed(this.motInfo.ID, this.info.nodeID, this.ID, axisSpeed[3]);
                // The divisions happen only in the arguments. A zero rate becomes an infinite time
                // (0/0 becomes NaN), which is passed to the native call unchanged.
                errorCode = RTEX.SafeNativeMethods.PmCfgSetSpeedPattern_T(this.motInfo.ID, this.info.nodeID, this.ID,
                axisSpeedMode, axisSpeed[0], axisSpeed[0] / axisSpeed[1], axisSpeed[0] / axisSpeed[2]);

                // The entry prints axisSpeed[1] and [2] as they are held, which are rates, not the
                // times actually sent.
                Log.Add(new LogInfo(axisName, "PmCfgSetSpeedPattern_T", String.Format("deviceID = {0}. nodeID = {1}. speedMode = {2}. workSpeed = {3}. accel = {4}. decel = {5}. init = {6}",
                    this.motInfo.ID, this.info.nodeID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2], axisSpeed[3]), errorCode, LogLevel.CMD));

                // appSpeedMode and appSpeed take the axis values whatever errorCode holds. No
                // branch on the write result comes before this copy.
                appSpeedMode = axisSpeedMode;
                // Copies six entries, so axisSpeed and appSpeed must each have at least six. A
                // shorter array throws IndexOutOfRangeException part way through the copy, and the
                // catch below logs it.
                for (int i = 0; i < 6; i++)
                {
                    appSpeed[i] = axisSpeed[i];
                }

                // Other axes are told about the change only when Axes.Axis is set. Otherwise the
                // copy into appSpeed happens silently.
                if (Axes.Axis != null)
                    Axes.AxisSpeedChange();
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(axisName, "SpeedPattern_Set", ex));
            }
        }

        /// <summary>
        /// Applies ratio through PmSxSetSpeedRatio with the current axisSpeedMode and two fixed
        /// arguments of 100. axisSpeed is not modified. The same copy into appSpeed and the same
        /// change notice as after a pattern write still follow, so the application values are
        /// refreshed from unchanged axis values.
        /// </summary>
        public override void SetSpeedRatio(double ratio)
        {
            try
            {
                // The ratio is passed through without range checks. Its return code is the only
                // one this method records.
                errorCode = RTEX.SafeNativeMethods.PmSxSetSpeedRatio(this.motInfo.ID, this.info.nodeID, this.ID, this.axisSpeedMode, ratio, 100, 100);
                Log.Add(new LogInfo(axisName, "PmSxSetSpeedRatio", String.Format("deviceID = {0}. nodeID = {1}. speedMode = {2}. ratio = {3}",
                    this.motInfo.ID, this.ID, this.axisSpeedMode, ratio), errorCode, LogLevel.CMD));

                // As in SetSpeedPattern, the application copy runs regardless of errorCode. It
                // also needs at least six entries in both arrays.
                appSpeedMode = axisSpeedMode;
                for (int i = 0; i < 6; i++)
                {
                    appSpeed[i] = axisSpeed[i];
                }
                // The change notice has the same Axes.Axis guard as in SetSpeedPattern.
                if (Axes.Axis != null)
                    Axes.AxisSpeedChange();
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(axisName, "SpeedPattern_Set", ex));
            }
        }

        /// <summary>
        /// Time-based reader. axisSpeed[3] gets the initial speed, and axisSpeed[0..2] get the
        /// mode-specific work speed plus the raw accel and decel times without conversion.
        /// axisSpeed[4] gets the max PPS from the speed-range call. Each call is logged on its own
        /// before the next one overwrites errorCode, so all three return codes reach the log.
        /// </summary>
        public override void GetSpeedPattern_T()
        {
            try
            {
                // Read first, so the initial speed is in place even if a later call throws.
                this.errorCode = RTEX.SafeNativeMethods.PmSxGetOptIniSpeed(this.motInfo.ID, this.info.nodeID, this.ID, ref axisSpeed[3]);
                Log.Add(new LogInfo(axisName, "PmSxGetOptIniSpeed", String.Format("deviceID = {0}. nodeID = {1}. initSpeed = {2}",
                    this.motInfo.ID, this.ID, axisSpeed[3]), errorCode, LogLevel.ALL));

                // axisSpeed[1] and [2] are left as the device returned them, so after this method
                // they hold times. Only SetSpeedPattern_T sends them back in that form.
                this.errorCode = RTEX.SafeNativeMethods.PmCfgGetSpeedPattern_T(this.motInfo.ID, this.info.nodeID, this.ID,
                    ref axisSpeedMode, ref axisSpeed[0], ref axisSpeed[1], ref axisSpeed[2]);
                Log.Add(new LogInfo(axisName, "CfgGetSpeedPattern_T", String.Format("deviceID = {0}. nodeID = {1}. speedMode = {2}. workSpeed = {3}. accelTime = {4}. decelTime = {5}",
                    this.motInfo.ID, this.info.nodeID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2]), errorCode, LogLevel.ALL));

                // The speed range arrives as an int in tempInt and is widened into axisSpeed[4]
                // right away. This keeps the value safe before any other getter reuses tempInt.
                this.errorCode = RTEX.SafeNativeMethods.PmCfgGetSpeedRange(this.motInfo.ID, this.info.nodeID, this.ID, ref this.tempInt);
                axisSpeed[4] = tempInt;
                Log.Add(new LogInfo(axisName, "PmCfgGetSpeedRange", String.Format("deviceID = {0}. nodeID = {1}. maxPPS = {2}",
                    this.motInfo.ID, this.info.nodeID, axisSpeed[4]), errorCode, LogLevel.ALL));
            }
            catch (Exception ex)
            {
                // Values already read remain in axisSpeed when a later call throws.
                Log.Add(new LogInfo(axisName, "GetSpeedPattern_T", ex));
            }
        }

        /// <summary>
        /// Time-based writer. It sends the initial speed, then the pattern with axisSpeed[1] and
        /// [2] taken as times without conversion, then the max PPS, and logs each call with its own
        /// code. The times should come from GetSpeedPattern_T or be set as times: after
        /// GetSpeedPattern, rates would be sent where times are expected.
        /// </summary>
        public override void SetSpeedPattern_T()
        {
            try
            {
                // Its return code is logged before the pattern call overwrites errorCode.
                this.errorCode = RTEX.SafeNativeMethods.PmSxSetOptIniSpeed(this.motInfo.ID, this.info.nodeID, this.ID, axisSpeed[3]);
                Log.Add(new LogInfo(axisName, "PmSxSetOptIniSpeed", String.Format("deviceID = {0}. nodeID = {1}. initSpeed = {2}",
                    this.motInfo.ID, this.ID, axisSpeed[3]), errorCode, LogLevel.CMD));

                // No division happens here, unlike SetSpeedPattern. A time of 0 is sent as 0.
                this.errorCode = RTEX.SafeNativeMethods.PmCfgSetSpeedPattern_T(this.motInfo.ID, this.info.nodeID, this.ID,
                    axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2]);
                Log.Add(new LogInfo(axisName, "PmCfgSetSpeedPattern", String.Format("deviceID = {0}. nodeID = {1}. speedMode = {2}. workSpeed = {3}. accelTime = {4}. decelTime = {5}",
                    this.motInfo.ID, this.info.nodeID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2]), errorCode, LogLevel.CMD));

                // The cast truncates toward zero. Example: 1500.9 is sent as 1500, while
                // axisSpeed[4] keeps 1500.9 until the next read replaces it with 1500.
                this.errorCode = RTEX.SafeNativeMethods.PmCfgSetSpeedRange(this.motInfo.ID, this.info.nodeID, this.ID, (int)axisSpeed[4]);
                Log.Add(new LogInfo(axisName, "PmCfgSetSpeedRange", String.Format("deviceID = {0}. nodeID = {1}. maxPPS = {2}",
                    this.motInfo.ID, this.info.nodeID, axisSpeed[4]), errorCode, LogLevel.CMD));

                // Copies the axis values into the application arrays whatever the three return
                // codes were. The arrays need the same six-entry length as in SetSpeedPattern.
                appSpeedMode = axisSpeedMode;
                for (int i = 0; i < 6; i++)
                {
                    appSpeed[i] = axisSpeed[i];
                }
                // The change notice goes out after the copy, so listeners see the new appSpeed
                // values.
                Axes.AxisSpeedChange();
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(axisName, "SetSpeedPattern_T", ex));
            }
        }

        /// <summary>
        /// The getter refreshes axisSpeed[4] from the device's speed range and returns it. The same
        /// slot is shared with the _T speed methods, so reading MaxSpeed also updates what
        /// SetSpeedPattern_T would send.
        /// </summary>
        public override double MaxSpeed
        {
            get
            {
                try
                {
                    // The range comes back through the shared tempInt and is copied into
                    // axisSpeed[4] immediately afterwards.
                    errorCode = RTEX.SafeNativeMethods.PmCfgGetSpeedRange(this.motInfo.ID, this.info.nodeID, this.ID, ref tempInt);
                    axisSpeed[4] = tempInt;
                    Log.Add(new LogInfo(axisName, "PmCfgGetSpeedRange", String.Format("deviceID = {0}. nodeID = {1}. maxPPS = {2}",
                        this.motInfo.ID, this.info.nodeID, axisSpeed[4]), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MaxSpeed_Get", ex));
                }
                // After a throw, this still returns the previously cached axisSpeed[4].
                return axisSpeed[4];
            }

            // Sends the value truncated to int and caches the double only when the call returns 0.
            set
            {
                try
                {
                    // Example: 999.7 is sent as 999, and after success axisSpeed[4] holds 999.7.
                    // The next get reads back 999 and replaces the cached value.
                    errorCode = RTEX.SafeNativeMethods.PmCfgSetSpeedRange(this.motInfo.ID, info.nodeID, this.ID, (int)value);
                    Log.Add(new LogInfo(axisName, "PmCfgGetSpeedRange", String.Format("deviceID = {0}. nodeID = {1}. maxPPS = {2}",
                        this.motInfo.ID, this.info.nodeID, value), errorCode, LogLevel.CMD));
                    // A rejected write leaves axisSpeed[4] at its previous value.
                    if (errorCode == 0)
                        axisSpeed[4] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MaxSpeed_Set", ex));
                }
            }
        }

        /// <summary>
        /// Hidden from property grids, and get-only with no initializer or constructor assignment
        /// in this class. It therefore always returns 0 and never queries the device.
        /// </summary>
        [BrowsableAttribute(false)]
        public override double MinSpeed
        {
            get;
        }
        #endregion

        #region Servo Property
        /// <summary>
        /// The getter polls the device on every read. The setter sends the command and shifts the
        /// two-slot cache only when the device accepts it, so servoOnState[0] tracks the last known
        /// state and servoOnState[1] the state before it.
        /// </summary>
        public override bool IsServoOn
        {
            get
            {
                // Snapshots the previous state before polling, so the log entry can show it as old
                // → new.
                this.servoOnState[1] = this.servoOnState[0];
                // errorCode is not consulted before the comparison below. The cache is updated
                // from tempServoOn whatever the call returned.
                errorCode = RTEX.SafeNativeMethods.PmGnGetServoOn(this.motInfo.ID, NodeID, ID, ref tempServoOn);
                if (servoOnState[0] != (tempServoOn == 1))
                    Log.Add(new LogInfo(axisName, "PmGnGetServoOn", String.Format("deviceID : {0}. nodeID : {1}. axisID : {2}. isOn : {3} → {4}",
                        this.motInfo.ID, NodeID, this.ID, this.servoOnState[1], tempServoOn == 1), errorCode, LogLevel.ALL));
                // Only a raw value of 1 counts as on. Example: if the cache is false and
                // tempServoOn is 1, the entry logs "False → True" and true is stored. A raw value
                // of 2 would be stored as false.
                servoOnState[0] = tempServoOn == 1;
                return servoOnState[0];
            }

            set
            {
                // The bool is sent as 1 or 0, matching the getter's rule that only 1 means on.
                errorCode = RTEX.SafeNativeMethods.PmGnSetServoOn(this.motInfo.ID, NodeID, ID, value ? 1 : 0);
                Log.Add(new LogInfo(axisName, "PmGnSetServoOn", String.Format("deviceID : {0}. nodeID : {1} axisID : {2}. isOn : {3}",
                    this.motInfo.ID, NodeID, this.ID, value), errorCode, LogLevel.CMD));
                // On success, the old state shifts into slot 1 before the new one is stored,
                // mirroring the getter's snapshot order. A failed command leaves both slots
                // unchanged.
                if (errorCode == 0)
                {
                    servoOnState[1] = servoOnState[0];
                    servoOnState[0] = value;
                }
            }
        }
        #endregion

        #region State Proeprty
        /// <summary>
        /// Reads the raw MIO status word on every access and logs it at ALL level each time,
        /// changed or not. No previous-value slot is kept.
        /// </summary>
        public override int MioState
        {
            get
            {
                try
                {
                    // The word is stored directly in mioState through ref, so the field changes
                    // even if the returned code is nonzero.
                    errorCode = RTEX.SafeNativeMethods.PmStReadMIOStatus(this.motInfo.ID, this.info.nodeID, this.ID, ref mioState);
                    Log.Add(new LogInfo(axisName, "PmStReadMIOStatus", String.Format("deviceID = {0}. nodeID = {1}. mioState = {2}",
                        this.motInfo.ID, this.info.nodeID, this.mioState), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get", ex));
                }
                // After a throw, the last stored word is returned unchanged.
                return mioState;
            }
        }

        /// <summary>
        /// Reads the motion state into slot 1 of motorState; slot 0 is not touched by this
        /// property. When the call returns a nonzero code, the code itself is stored and returned
        /// in place of the state. The result is therefore a state value on success and the error
        /// code on failure.
        /// </summary>
        public override int MotorState
        {
            get
            {
                try
                {
                    // The state is written through ref into motorState[1] before the error check
                    // runs.
                    errorCode = RTEX.SafeNativeMethods.PmStReadMotionState(this.motInfo.ID, this.info.nodeID, this.ID, ref motorState[1]);
                    Log.Add(new LogInfo(axisName, "PmStReadMIOStatus", String.Format("deviceID = {0}. nodeID = {1}. motorState = {2}",
                        this.motInfo.ID, this.info.nodeID, this.motorState[1]), errorCode, LogLevel.ALL));
                    // Example: a failing call that returns 7 makes this property return 7,
                    // whatever state value the ref argument held.
                    if (errorCode != 0) motorState[1] = errorCode;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get", ex));
                }
                // After a throw, the value from the previous successful or failed read is
                // returned.
                return motorState[1];
            }
        }

        /// <summary>
        /// The getter snapshots unitDistance[0] into [1], reads the device value into [0], and logs
        /// old → new at SETUPCHANGE only when they differ. The setter updates [0] only on a zero
        /// return, so the next get compares the device value against the value just written.
        /// </summary>
        public override double UnitDistance
        {
            get
            {
                try
                {
                    // The return code goes into a local, so reading UnitDistance leaves errorCode
                    // as the previous call set it. The log entry carries this local value.
                    int err = 0;
                    // The snapshot must come before the read. If taken after, both slots would
                    // match and no change would ever be logged.
                    unitDistance[1] = unitDistance[0];
                    err = RTEX.SafeNativeMethods.PmCfgGetUnitDist(motInfo.ID, this.info.nodeID, ID, ref unitDistance[0]);
                    // Unlike the status reads, an unchanged value produces no log entry, which
                    // keeps polling from flooding the log.
                    if (unitDistance[1] != unitDistance[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetUnitDist", String.Format("deviceID = {0}. nodeID = {1}. unitDistance[0] = {2} → {3}",
                            this.motInfo.ID, this.info.nodeID, this.unitDistance[1], this.unitDistance[0]), err, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "UnitDistance_Get", ex));
                }
                return unitDistance[0];
            }

            set
            {
                try
                {
                    // The double goes to the device unchanged. No conversion happens, unlike the
                    // int-based settings.
                    errorCode = RTEX.SafeNativeMethods.PmCfgSetUnitDist(motInfo.ID, info.nodeID, ID, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetUnitDist", String.Format("deviceID = {0}. nodeID = {1}. unitDistance[0] = {2}",
                        this.motInfo.ID, this.info.nodeID, value), errorCode, LogLevel.CMD));
                    // A rejected write leaves the cache at the last read value.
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
        /// Same read, compare and log-on-change shape as UnitDistance, but this getter stores its
        /// return code in errorCode. The setter updates unitSpeed[0] only on success.
        /// </summary>
        public override double UnitSpeed
        {
            get
            {
                try
                {
                    // Snapshot before the read. The comparison after the read depends on it.
                    unitSpeed[1] = unitSpeed[0];
                    errorCode = RTEX.SafeNativeMethods.PmCfgGetUnitSpeed(motInfo.ID, this.info.nodeID, ID, ref unitSpeed[0]);
                    if (unitSpeed[1] != unitSpeed[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetUnitSpeed", String.Format("deviceID = {0}. nodeID = {1}. unitSpeed[0] = {2} → {3}",
                            this.motInfo.ID, this.info.nodeID, this.unitSpeed[1], this.unitSpeed[0]), errorCode, LogLevel.SETUPCHANGE));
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
                    errorCode = RTEX.SafeNativeMethods.PmCfgSetUnitSpeed(this.motInfo.ID, this.info.nodeID, ID, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetUnitSpeed", String.Format("deviceID = {0}. nodeID = {1}. unitSpeed[0] = {2}",
                        this.motInfo.ID, this.info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        unitSpeed[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "UniSpeed_Set", ex));
                }
            }
        }

        /// <summary>
        /// Position access through PmStGetPosition and PmStSetPosition with source 0.
        /// FeedbackPosition uses the same pair with source 1, so the two properties differ only in
        /// that selector and in the field they cache into.
        /// </summary>
        public override double CommandPosition
        {
            get
            {
                try
                {
                    // Reads into commandPosition through ref and logs every read at ALL level,
                    // with no change filter.
                    errorCode = RTEX.SafeNativeMethods.PmStGetPosition(motInfo.ID, this.info.nodeID, ID, 0, ref commandPosition);
                    Log.Add(new LogInfo(axisName, "StGetPosition", String.Format("deviceID = {0}. axisID = {1}. source : 0. commandPosition = {2}",
                        this.motInfo.ID, this.info.nodeID, this.commandPosition), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "commandPosition_Get", ex));
                }
                // After a throw, the previously cached position is returned.
                return commandPosition;
            }

            // Writes the position register for source 0, for example when a coordinate is
            // re-zeroed, and caches it only on success.
            set
            {
                try
                {
                    errorCode = RTEX.SafeNativeMethods.PmStSetPosition(motInfo.ID, info.nodeID, ID, 0, value);
                    Log.Add(new LogInfo(axisName, "PmStSetPosition", String.Format("deviceID = {0}. nodeID = {1}. source : 0. commandPosition = {2}",
                        this.motInfo.ID, this.info.nodeID, value), errorCode, LogLevel.CMD));
                    // A rejected write keeps the last read position in commandPosition.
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
        /// Source 1 counterpart of CommandPosition, with identical cache and log handling.
        /// </summary>
        public override double FeedbackPosition
        {
            get
            {
                try
                {
                    // Source 1 is the only argument that distinguishes this read from the command
                    // read.
                    errorCode = RTEX.SafeNativeMethods.PmStGetPosition(motInfo.ID, info.nodeID, ID, 1, ref feedbackPosition);
                    Log.Add(new LogInfo(axisName, "StGetPosition", String.Format("deviceID = {0}. nodeID = {1}. source : 1. feedbackPosition = {2}",
                        this.motInfo.ID, this.info.nodeID, this.feedbackPosition), errorCode, LogLevel.ALL));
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
                    errorCode = RTEX.SafeNativeMethods.PmStSetPosition(motInfo.ID, info.nodeID, ID, 1, value);
                    Log.Add(new LogInfo(axisName, "PmStSetPosition", String.Format("deviceID = {0}. nodeID = {1}. source : 1. feedbackPosition = {2}",
                        this.motInfo.ID, this.info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        feedbackPosition = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "feedbackPosition_Set", ex));
                }
            }
        }

        /// <summary>
        /// Integer counts through PmStGetCount and PmStSetCount with source 0. FeedbackCount
        /// mirrors it with source 1. No conversion happens between the device value and the
        /// property.
        /// </summary>
        public override int CommandCount
        {
            get
            {
                try
                {
                    // Every read is logged at ALL level, and the count is stored straight into
                    // commandCount.
                    errorCode = RTEX.SafeNativeMethods.PmStGetCount(motInfo.ID, info.nodeID, ID, 0, ref commandCount);
                    Log.Add(new LogInfo(axisName, "PmStGetCount", String.Format("deviceID = {0}. nodeID = {1}. source : 0. commandCount = {2}",
                        this.motInfo.ID, this.info.nodeID, this.commandCount), errorCode, LogLevel.ALL));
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
                    // The count is written to the device first and cached only if the call returns
                    // 0.
                    errorCode = RTEX.SafeNativeMethods.PmStSetCount(motInfo.ID, info.nodeID, ID, 0, value);
                    Log.Add(new LogInfo(axisName, "PmStSetCount", String.Format("deviceID = {0}. nodeID = {1}. source : 0. commandCount = {2}",
                        this.motInfo.ID, this.info.nodeID, value), errorCode, LogLevel.CMD));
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
        /// Source 1 counterpart of CommandCount, with the same cache-on-success setter.
        /// </summary>
        public override int FeedbackCount
        {
            get
            {
                try
                {
                    errorCode = RTEX.SafeNativeMethods.PmStGetCount(motInfo.ID, info.nodeID, ID, 1, ref feedbackCount);
                    Log.Add(new LogInfo(axisName, "PmStGetCount", String.Format("deviceID = {0}. nodeID = {1}. source : 1. feedbackCount = {2}",
                        this.motInfo.ID, this.info.nodeID, this.feedbackCount), errorCode, LogLevel.ALL));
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
                    errorCode = RTEX.SafeNativeMethods.PmStSetCount(motInfo.ID, info.nodeID, ID, 1, value);
                    Log.Add(new LogInfo(axisName, "PmStSetCount", String.Format("deviceID = {0}. nodeID = {1}. source : 1. feedbackCount = {2}",
                        this.motInfo.ID, this.info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        feedbackCount = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "feedbackCount_Set", ex));
                }
            }
        }

        /// <summary>
        /// Read-only. Each access queries PmStGetSpeed with source 0 and logs at ALL level. After a
        /// throw, the last read value is returned.
        /// </summary>
        public override double CommandSpeed
        {
            get
            {
                try
                {
                    errorCode = RTEX.SafeNativeMethods.PmStGetSpeed(motInfo.ID, info.nodeID, ID, 0, ref commandSpeed);
                    Log.Add(new LogInfo(axisName, "PmStGetSpeed", String.Format("deviceID = {0}. nodeID = {1}. source : 0. commandSpeed = {2}",
                        this.motInfo.ID, this.info.nodeID, this.commandSpeed), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "commandSpeed_Get", ex));
                }
                return commandSpeed;
            }
        }

        /// <summary>
        /// Source 1 counterpart of CommandSpeed, read on every access without a change filter.
        /// </summary>
        public override double FeedbackSpeed
        {
            get
            {
                try
                {
                    errorCode = RTEX.SafeNativeMethods.PmStGetSpeed(motInfo.ID, info.nodeID, ID, 1, ref feedbackSpeed);
                    Log.Add(new LogInfo(axisName, "PmStGetSpeed", String.Format("deviceID = {0}. nodeID = {1}. source : 1. feedbackSpeed = {2}",
                        this.motInfo.ID, this.info.nodeID, this.feedbackSpeed), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "feedbackSpeed_Get", ex));
                }
                return feedbackSpeed;
            }
        }

        /// <summary>
        /// Filter enable through PmCfgGetFilter and PmCfgSetFilter. The getter logs only a change,
        /// and the setter caches only on success.
        /// </summary>
        public override int Filter_Enable
        {
            get
            {
                try
                {
                    // The snapshot taken before the read lets a single poll detect a change made
                    // on the device.
                    filter_Enable[1] = filter_Enable[0];
                    errorCode = RTEX.SafeNativeMethods.PmCfgGetFilter(motInfo.ID, this.info.nodeID, ID, ref filter_Enable[0]);
                    if (filter_Enable[1] != filter_Enable[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetFilter", String.Format("deviceID = {0}. nodeID = {1}. enable = {2} → {3}",
                            this.motInfo.ID, this.info.nodeID, this.filter_Enable[1], this.filter_Enable[0]), errorCode, LogLevel.SETUPCHANGE));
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
                    // A rejected write leaves filter_Enable[0] at the last read value.
                    errorCode = RTEX.SafeNativeMethods.PmCfgSetFilter(motInfo.ID, this.info.nodeID, ID, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetFilter", String.Format("deviceID = {0}. nodeID = {1}. enable = {2}",
                        this.motInfo.ID, this.info.nodeID, value), errorCode, LogLevel.CMD));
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
        /// Uses PmCfgGetFilterAB and PmCfgSetFilterAB with selector 0. Filter_Enable_PAPB uses
        /// selector 1 of the same calls, each with its own two-slot cache, so the two settings
        /// never overwrite each other's cache.
        /// </summary>
        public override int Filter_Enable_Enc
        {
            get
            {
                try
                {
                    filter_Enable_Enc[1] = filter_Enable_Enc[0];
                    // Selector 0 is the only difference from the PAPB read.
                    errorCode = RTEX.SafeNativeMethods.PmCfgGetFilterAB(motInfo.ID, this.info.nodeID, ID, 0, ref filter_Enable_Enc[0]);
                    if (filter_Enable_Enc[1] != filter_Enable_Enc[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetFilterAB", String.Format("deviceID = {0}. nodeID = {1}. enable = {2} → {3}",
                            this.motInfo.ID, this.info.nodeID, this.filter_Enable_Enc[1], this.filter_Enable_Enc[0]), errorCode, LogLevel.SETUPCHANGE));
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
                    errorCode = RTEX.SafeNativeMethods.PmCfgSetFilterAB(motInfo.ID, this.info.nodeID, ID, 0, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetFilterAB", String.Format("deviceID = {0}. nodeID = {1}. enable = {2}",
                        this.motInfo.ID, this.info.nodeID, value), errorCode, LogLevel.CMD));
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
        /// Selector 1 of the FilterAB pair, with the same cache, change-log and success rules as
        /// Filter_Enable_Enc.
        /// </summary>
        public override int Filter_Enable_PAPB
        {
            get
            {
                try
                {
                    filter_Enable_PAPB[1] = filter_Enable_PAPB[0];
                    // The read goes through ref into slot 0, after the snapshot into slot 1.
                    errorCode = RTEX.SafeNativeMethods.PmCfgGetFilterAB(motInfo.ID, this.info.nodeID, ID, 1, ref filter_Enable_PAPB[0]);
                    if (filter_Enable_PAPB[1] != filter_Enable_PAPB[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetFilterAB", String.Format("deviceID = {0}. nodeID = {1}. enable = {2} → {3}",
                            this.motInfo.ID, this.info.nodeID, this.filter_Enable_PAPB[1], this.filter_Enable_PAPB[0]), errorCode, LogLevel.SETUPCHANGE));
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
                    errorCode = RTEX.SafeNativeMethods.PmCfgSetFilterAB(motInfo.ID, this.info.nodeID, ID, 1, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetFilterAB", String.Format("deviceID = {0}. nodeID = {1}. enable = {2}",
                        this.motInfo.ID, this.info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        filter_Enable_PAPB[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "PAPB Filter Set", ex));
                }
            }
        }

        /// <summary>
        /// The first of many MIO property wrappers. Each passes a fixed property index to
        /// PmCfgGetMioProperty and PmCfgSetMioProperty, here 0, which the log labels PM_ALM_LOGIC,
        /// and keeps its own two-slot cache. The index alone decides which device setting is read
        /// and written, so it must match in the getter and the setter.
        /// </summary>
        public override int Alarm_Logic
        {
            get
            {
                try
                {
                    // Copying [0] to [1] before the read lets the comparison detect a change. If
                    // done after the read, both slots would match and nothing would be logged.
                    logic_Alarm[1] = logic_Alarm[0];
                    errorCode = RTEX.SafeNativeMethods.PmCfgGetMioProperty(this.motInfo.ID, this.info.nodeID, this.ID, 0, ref this.logic_Alarm[0]);
                    if (logic_Alarm[1] != logic_Alarm[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_ALM_LOGIC. propVal = {2} → {3}",
                            this.motInfo.ID, this.info.nodeID, this.logic_Alarm[1], this.logic_Alarm[0]), errorCode, LogLevel.SETUPCHANGE));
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
                    // The value is sent without range checks. The native layer decides whether it
                    // is valid and reports that through errorCode.
                    errorCode = RTEX.SafeNativeMethods.PmCfgSetMioProperty(this.motInfo.ID, this.info.nodeID, this.ID, 0, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_ALM_LOGIC. propVal = {2}",
                        this.motInfo.ID, this.info.nodeID, value), errorCode, LogLevel.CMD));
                    // Only slot 0 is updated. Slot 1 still holds the value from before the last
                    // read, so the next get compares the device value with the value just written
                    // and logs only if the device differs.
                    if (errorCode == 0)
                        this.logic_Alarm[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(Alarm_Logic)", ex));
                }
            }
        }

        /// <summary>
        /// Index 1, labelled PM_ALM_MODE. The getter keeps its return code in a local, so a read
        /// leaves errorCode unchanged. The setter, like all the MIO setters, stores its code in
        /// errorCode.
        /// </summary>
        public override int Alarm_StopMode
        {
            get
            {
                try
                {
                    // The local err both feeds the log entry and keeps errorCode from being
                    // overwritten by this read.
                    int err = 0;
                    mode_Alarm[1] = mode_Alarm[0];
                    err = RTEX.SafeNativeMethods.PmCfgGetMioProperty(this.motInfo.ID, this.info.nodeID, this.ID, 1, ref this.mode_Alarm[0]);
                    if (mode_Alarm[1] != mode_Alarm[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_ALM_MODE. propVal = {2} → {3}",
                            this.motInfo.ID, this.info.nodeID, this.mode_Alarm[1], this.mode_Alarm[0]), err, LogLevel.SETUPCHANGE));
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
                    errorCode = RTEX.SafeNativeMethods.PmCfgSetMioProperty(this.motInfo.ID, this.info.nodeID, this.ID, 1, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_ALM_MODE. propVal = {2}",
                        this.motInfo.ID, this.info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        this.mode_Alarm[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(ALM_MODE)", ex));
                }
            }
        }

        /// <summary>
        /// Index 2, labelled PM_CMP_LOGIC. Like Alarm_StopMode, its getter uses a local return
        /// code, and its setter caches only on success.
        /// </summary>
        public override int CMP_Logic
        {
            get
            {
                try
                {
                    int err = 0;
                    logic_CMP[1] = logic_CMP[0];
                    err = RTEX.SafeNativeMethods.PmCfgGetMioProperty(this.motInfo.ID, this.info.nodeID, this.ID, 2, ref this.logic_CMP[0]);
                    if (logic_CMP[1] != logic_CMP[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_CMP_LOGIC. propVal = {2} → {3}",
                            this.motInfo.ID, this.info.nodeID, this.logic_CMP[1], this.logic_CMP[0]), err, LogLevel.SETUPCHANGE));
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
                    errorCode = RTEX.SafeNativeMethods.PmCfgSetMioProperty(this.motInfo.ID, this.info.nodeID, this.ID, 2, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_CMP_LOGIC. propVal = {2}",
                        this.motInfo.ID, this.info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        this.logic_CMP[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(cmCMP_LOGIC)", ex));
                }
            }
        }

        /// <summary>
        /// Index 3, labelled PM_DR_LOGIC, with the same local-code getter and cache-on-success
        /// setter.
        /// </summary>
        public override int DR_Logic
        {
            get
            {
                try
                {
                    int err = 0;
                    logic_DR[1] = logic_DR[0];
                    err = RTEX.SafeNativeMethods.PmCfgGetMioProperty(this.motInfo.ID, this.info.nodeID, this.ID, 3, ref this.logic_DR[0]);
                    if (logic_DR[1] != logic_DR[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_DR_LOGIC. propVal = {2} → {3}",
                            this.motInfo.ID, this.info.nodeID, this.logic_DR[1], this.logic_DR[0]), err, LogLevel.SETUPCHANGE));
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
                    errorCode = RTEX.SafeNativeMethods.PmCfgSetMioProperty(this.motInfo.ID, this.info.nodeID, this.ID, 3, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_DR_LOGIC. propVal = {2}",
                        this.motInfo.ID, this.info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        this.logic_DR[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(cmDR_LOGIC)", ex));
                }
            }
        }

        /// <summary>
        /// Shares index 4 with EL_P_Logic, so both properties read and write one device setting.
        /// The getter fills logic_NEL. The setter also mirrors the accepted value into logic_PEL,
        /// so the two caches agree without a re-read.
        /// </summary>
        public override int EL_N_Logic
        {
            get
            {
                try
                {
                    // The getter stores its return code in errorCode, unlike EL_P_Logic's getter,
                    // which uses a local.
                    logic_NEL[1] = logic_NEL[0];
                    errorCode = RTEX.SafeNativeMethods.PmCfgGetMioProperty(this.motInfo.ID, this.info.nodeID, this.ID, 4, ref this.logic_NEL[0]);
                    if (logic_NEL[1] != logic_NEL[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_EL_LOGIC. propVal = {2} → {3}",
                            this.motInfo.ID, this.info.nodeID, this.logic_NEL[1], this.logic_NEL[0]), errorCode, LogLevel.SETUPCHANGE));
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
                    // Index 4 is the same one EL_P_Logic writes, so this call changes the value
                    // that property reports as well.
                    errorCode = RTEX.SafeNativeMethods.PmCfgSetMioProperty(this.motInfo.ID, this.info.nodeID, this.ID, 4, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = NEL_LOGIC. propVal = {2}",
                        this.motInfo.ID, this.info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                    {
                        this.logic_NEL[0] = value;
                        // Without this mirror, logic_PEL would keep its old value until EL_P_Logic
                        // is read, and that read would then log a change that this setter caused.
                        this.logic_PEL[0] = this.logic_NEL[0];
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(NEL_LOGIC)", ex));
                }
            }
        }

        /// <summary>
        /// Reads the same index 4 into logic_PEL. Reading this property after setting EL_N_Logic
        /// returns the value just set, because both address one device setting.
        /// </summary>
        public override int EL_P_Logic
        {
            get
            {
                try
                {
                    int err = 0;
                    logic_PEL[1] = logic_PEL[0];
                    // The local err keeps this read from overwriting errorCode.
                    err = RTEX.SafeNativeMethods.PmCfgGetMioProperty(this.motInfo.ID, this.info.nodeID, this.ID, 4, ref this.logic_PEL[0]);
                    if (logic_PEL[1] != logic_PEL[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_EL_LOGIC. propVal = {2} → {3}",
                            this.motInfo.ID, this.info.nodeID, this.logic_PEL[1], this.logic_PEL[0]), err, LogLevel.SETUPCHANGE));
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
                    errorCode = RTEX.SafeNativeMethods.PmCfgSetMioProperty(this.motInfo.ID, this.info.nodeID, this.ID, 4, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_EL_LOGIC. propVal = {2}",
                        this.motInfo.ID, this.info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                    {
                        this.logic_PEL[0] = value;
                        // Mirrors into logic_NEL for the same reason EL_N_Logic mirrors into
                        // logic_PEL.
                        this.logic_NEL[0] = this.logic_PEL[0];
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(PEL_LOGIC)", ex));
                }
            }
        }

        /// <summary>
        /// Index 5, labelled PM_EL_MODE. It is separate from the shared index 4, so setting it
        /// leaves both EL logic caches untouched.
        /// </summary>
        public override int EL_StopMode
        {
            get
            {
                try
                {
                    int err = 0;
                    mode_EL[1] = mode_EL[0];
                    err = RTEX.SafeNativeMethods.PmCfgGetMioProperty(this.motInfo.ID, this.info.nodeID, this.ID, 5, ref this.mode_EL[0]);
                    if (mode_EL[1] != mode_EL[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_EL_MODE. propVal = {2} → {3}",
                            this.motInfo.ID, this.info.nodeID, this.mode_EL[1], this.mode_EL[0]), err, LogLevel.SETUPCHANGE));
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
                    errorCode = RTEX.SafeNativeMethods.PmCfgSetMioProperty(this.motInfo.ID, this.info.nodeID, this.ID, 5, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_EL_MODE. propVal = {2}",
                        this.motInfo.ID, this.info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        this.mode_EL[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(EL_MODE)", ex));
                }
            }
        }

        /// <summary>
        /// Index 6, labelled PM_ERC_LOGIC. The getter uses a local return code, and the setter
        /// caches on success.
        /// </summary>
        public override int ERC_Logic
        {
            get
            {
                try
                {
                    int err = 0;
                    logic_ERC[1] = logic_ERC[0];
                    err = RTEX.SafeNativeMethods.PmCfgGetMioProperty(this.motInfo.ID, this.info.nodeID, this.ID, 6, ref this.logic_ERC[0]);
                    if (logic_ERC[1] != logic_ERC[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_ERC_LOGIC. propVal = {2} → {3}",
                            this.motInfo.ID, this.info.nodeID, this.logic_ERC[1], this.logic_ERC[0]), err, LogLevel.SETUPCHANGE));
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
                    errorCode = RTEX.SafeNativeMethods.PmCfgSetMioProperty(this.motInfo.ID, this.info.nodeID, this.ID, 6, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_ERC_LOGIC. propVal = {2}",
                        this.motInfo.ID, this.info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        this.logic_ERC[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(cmERC_LOGIC)", ex));
                }
            }
        }

        /// <summary>
        /// Index 7, labelled PM_ERC_OUT, with the same getter and setter pattern as ERC_Logic.
        /// </summary>
        public override int ERC_Out
        {
            get
            {
                try
                {
                    int err = 0;
                    out_ERC[1] = out_ERC[0];
                    err = RTEX.SafeNativeMethods.PmCfgGetMioProperty(this.motInfo.ID, this.info.nodeID, this.ID, 7, ref this.out_ERC[0]);
                    if (out_ERC[1] != out_ERC[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_ERC_OUT. propVal = {2} → {3}",
                            this.motInfo.ID, this.info.nodeID, this.out_ERC[1], this.out_ERC[0]), err, LogLevel.SETUPCHANGE));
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
                    errorCode = RTEX.SafeNativeMethods.PmCfgSetMioProperty(this.motInfo.ID, this.info.nodeID, this.ID, 7, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_ERC_OUT. propVal = {2}",
                        this.motInfo.ID, this.info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        this.out_ERC[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(ERC_OUT)", ex));
                }
            }
        }

        /// <summary>
        /// Index 8, labelled PM_EZ_LOGIC. The getter leaves errorCode unchanged by using a local.
        /// </summary>
        public override int EZ_Logic
        {
            get
            {
                try
                {
                    int err = 0;
                    logic_EZ[1] = logic_EZ[0];
                    err = RTEX.SafeNativeMethods.PmCfgGetMioProperty(this.motInfo.ID, this.info.nodeID, this.ID, 8, ref this.logic_EZ[0]);
                    if (logic_EZ[1] != logic_EZ[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_EZ_LOGIC. propVal = {2} → {3}",
                            this.motInfo.ID, this.info.nodeID, this.logic_EZ[1], this.logic_EZ[0]), err, LogLevel.SETUPCHANGE));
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
                    errorCode = RTEX.SafeNativeMethods.PmCfgSetMioProperty(this.motInfo.ID, this.info.nodeID, this.ID, 8, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_EZ_LOGIC. propVal = {2}",
                        this.motInfo.ID, this.info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        this.logic_EZ[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(cmEZ_LOGIC)", ex));
                }
            }
        }

        /// <summary>
        /// Index 9, labelled as the in-position enable. The getter uses a local return code.
        /// </summary>
        public override int Inposition_Enable
        {
            get
            {
                try
                {
                    int err = 0;
                    enable_INP[1] = enable_INP[0];
                    err = RTEX.SafeNativeMethods.PmCfgGetMioProperty(this.motInfo.ID, this.info.nodeID, this.ID, 9, ref this.enable_INP[0]);
                    if (enable_INP[1] != enable_INP[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = INP_EN. propVal = {2} → {3}",
                            this.motInfo.ID, this.info.nodeID, this.enable_INP[1], this.enable_INP[0]), err, LogLevel.SETUPCHANGE));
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
                    errorCode = RTEX.SafeNativeMethods.PmCfgSetMioProperty(this.motInfo.ID, this.info.nodeID, this.ID, 9, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_INP_EN. propVal = {2}",
                        this.motInfo.ID, this.info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        this.enable_INP[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(INP_Enable)", ex));
                }
            }
        }

        /// <summary>
        /// Index 10, labelled PM_INP_LOGIC. The getter uses a local code, and the setter caches
        /// only on a zero return.
        /// </summary>
        public override int Inposition_Logic
        {
            get
            {
                try
                {
                    int err = 0;
                    logic_INP[1] = logic_INP[0];
                    err = RTEX.SafeNativeMethods.PmCfgGetMioProperty(this.motInfo.ID, this.info.nodeID, this.ID, 10, ref this.logic_INP[0]);
                    if (logic_INP[1] != logic_INP[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_INP_LOGIC. propVal = {2} → {3}",
                            this.motInfo.ID, this.info.nodeID, this.logic_INP[1], this.logic_INP[0]), err, LogLevel.SETUPCHANGE));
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
                    // Same arguments as the other MIO setters, written without the this. prefix.
                    // motInfo, info and ID refer to the same members either way.
                    errorCode = RTEX.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 10, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_INP_LOGIC. propVal = {2}",
                        motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        logic_INP[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(INP_LOGIC)", ex));
                }
            }
        }

        /// <summary>
        /// Index 11, labelled PM_LTC_LOGIC. The getter uses a local return code.
        /// </summary>
        public override int LTC_Logic
        {
            get
            {
                try
                {
                    int err = 0;
                    logic_LTC[1] = logic_LTC[0];
                    err = RTEX.SafeNativeMethods.PmCfgGetMioProperty(this.motInfo.ID, this.info.nodeID, this.ID, 11, ref this.logic_LTC[0]);
                    if (logic_LTC[1] != logic_LTC[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_LTC_LOGIC. propVal = {2} → {3}",
                            this.motInfo.ID, this.info.nodeID, this.logic_LTC[1], this.logic_LTC[0]), err, LogLevel.SETUPCHANGE));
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
                    errorCode = RTEX.SafeNativeMethods.PmCfgSetMioProperty(this.motInfo.ID, this.info.nodeID, this.ID, 11, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_LTC_LOGIC. propVal = {2}",
                        this.motInfo.ID, this.info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        this.logic_LTC[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(LTC_LOGIC)", ex));
                }
            }
        }

        /// <summary>
        /// Index 12, labelled PM_LTC_LTC2SRC. From here through SVON_Logic, the getters store their
        /// return codes in errorCode rather than in a local.
        /// </summary>
        public override int LTC2_Source
        {
            get
            {
                try
                {
                    source_LTC2[1] = source_LTC2[0];
                    errorCode = RTEX.SafeNativeMethods.PmCfgGetMioProperty(this.motInfo.ID, this.info.nodeID, this.ID, 12, ref this.source_LTC2[0]);
                    if (source_LTC2[1] != source_LTC2[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_LTC_LTC2SRC. propVal = {2} → {3}",
                            this.motInfo.ID, this.info.nodeID, this.source_LTC2[1], this.source_LTC2[0]), errorCode, LogLevel.SETUPCHANGE));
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
                    errorCode = RTEX.SafeNativeMethods.PmCfgSetMioProperty(this.motInfo.ID, this.info.nodeID, this.ID, 12, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_LTC_LTC2SRC. propVal = {2}",
                        this.motInfo.ID, this.info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        this.source_LTC2[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(LTC2SRC)", ex));
                }
            }
        }

        /// <summary>
        /// Index 13, labelled PM_ORG_LOGIC. The getter updates errorCode.
        /// </summary>
        public override int ORG_Logic
        {
            get
            {
                try
                {
                    logic_ORG[1] = logic_ORG[0];
                    errorCode = RTEX.SafeNativeMethods.PmCfgGetMioProperty(this.motInfo.ID, this.info.nodeID, this.ID, 13, ref this.logic_ORG[0]);
                    if (logic_ORG[1] != logic_ORG[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_ORG_LOGIC. propVal = {2} → {3}",
                            this.motInfo.ID, this.info.nodeID, this.logic_ORG[1], this.logic_ORG[0]), errorCode, LogLevel.SETUPCHANGE));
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
                    errorCode = RTEX.SafeNativeMethods.PmCfgSetMioProperty(this.motInfo.ID, this.info.nodeID, this.ID, 13, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_ORG_LOGIC. propVal = {2}",
                        this.motInfo.ID, this.info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        this.logic_ORG[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(ORG_Logic)", ex));
                }
            }
        }

        /// <summary>
        /// Index 18, labelled PM_STA_MODE. No property in this class uses indexes 14 to 17.
        /// </summary>
        public override int STA_Mode
        {
            get
            {
                try
                {
                    mode_STA[1] = mode_STA[0];
                    errorCode = RTEX.SafeNativeMethods.PmCfgGetMioProperty(this.motInfo.ID, this.info.nodeID, this.ID, 18, ref this.mode_STA[0]);
                    if (mode_STA[1] != mode_STA[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_STA_MODE. propVal = {2} → {3}",
                            this.motInfo.ID, this.info.nodeID, this.mode_STA[1], this.mode_STA[0]), errorCode, LogLevel.SETUPCHANGE));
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
                    errorCode = RTEX.SafeNativeMethods.PmCfgSetMioProperty(this.motInfo.ID, this.info.nodeID, this.ID, 18, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_STA_MODE. propVal = {2}",
                        this.motInfo.ID, this.info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        this.mode_STA[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(PM_STA_MODE)", ex));
                }
            }
        }

        /// <summary>
        /// Index 19, labelled PM_STA_TRG, with the same cache and change-log handling.
        /// </summary>
        public override int STA_Trigger
        {
            get
            {
                try
                {
                    trigger_STA[1] = trigger_STA[0];
                    errorCode = RTEX.SafeNativeMethods.PmCfgGetMioProperty(this.motInfo.ID, this.info.nodeID, this.ID, 19, ref this.trigger_STA[0]);
                    if (trigger_STA[1] != trigger_STA[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_STA_TRG. propVal = {2} → {3}",
                            this.motInfo.ID, this.info.nodeID, this.trigger_STA[1], this.trigger_STA[0]), errorCode, LogLevel.SETUPCHANGE));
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
                    errorCode = RTEX.SafeNativeMethods.PmCfgSetMioProperty(this.motInfo.ID, this.info.nodeID, this.ID, 19, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_STA_TRG. propVal = {2}",
                        this.motInfo.ID, this.info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        this.trigger_STA[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(STA_TRG)", ex));
                }
            }
        }

        /// <summary>
        /// Index 20, labelled PM_STP_MODE.
        /// </summary>
        public override int STP_Mode
        {
            get
            {
                try
                {
                    mode_STP[1] = mode_STP[0];
                    errorCode = RTEX.SafeNativeMethods.PmCfgGetMioProperty(this.motInfo.ID, this.info.nodeID, this.ID, 20, ref this.mode_STP[0]);
                    if (mode_STP[1] != mode_STP[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_STP_MODE. propVal = {2} → {3}",
                            this.motInfo.ID, this.info.nodeID, this.mode_STP[1], this.mode_STP[0]), errorCode, LogLevel.SETUPCHANGE));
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
                    errorCode = RTEX.SafeNativeMethods.PmCfgSetMioProperty(this.motInfo.ID, this.info.nodeID, this.ID, 20, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_STP_MODE. propVal = {2}",
                        this.motInfo.ID, this.info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        this.mode_STP[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(PM_STP_MODE)", ex));
                }
            }
        }

        /// <summary>
        /// Index 21, labelled PM_CLR_CNTR. The getter logs only when the stored value changes
        /// between reads.
        /// </summary>
        public override int CLR_Counter
        {
            get
            {
                try
                {
                    counter_CLR[1] = counter_CLR[0];
                    errorCode = RTEX.SafeNativeMethods.PmCfgGetMioProperty(this.motInfo.ID, this.info.nodeID, this.ID, 21, ref this.counter_CLR[0]);
                    if (counter_CLR[1] != counter_CLR[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_CLR_CNTR. propVal = {2} → {3}",
                            this.motInfo.ID, this.info.nodeID, this.counter_CLR[1], this.counter_CLR[0]), errorCode, LogLevel.SETUPCHANGE));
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
                    errorCode = RTEX.SafeNativeMethods.PmCfgSetMioProperty(this.motInfo.ID, this.info.nodeID, this.ID, 21, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_CLR_CNTR. propVal = {2}",
                        this.motInfo.ID, this.info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        this.counter_CLR[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(CLR_CNTR)", ex));
                }
            }
        }

        /// <summary>
        /// Index 22, labelled PM_CLR_SIGTYPE.
        /// </summary>
        public override int CLR_SigType
        {
            get
            {
                try
                {
                    sigType_CLR[1] = sigType_CLR[0];
                    errorCode = RTEX.SafeNativeMethods.PmCfgGetMioProperty(this.motInfo.ID, this.info.nodeID, this.ID, 22, ref this.sigType_CLR[0]);
                    if (sigType_CLR[1] != sigType_CLR[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_CLR_SIGTYPE. propVal = {2} → {3}",
                            this.motInfo.ID, this.info.nodeID, this.sigType_CLR[1], this.sigType_CLR[0]), errorCode, LogLevel.SETUPCHANGE));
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
                    errorCode = RTEX.SafeNativeMethods.PmCfgSetMioProperty(this.motInfo.ID, this.info.nodeID, this.ID, 22, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_CLR_SIGTYPE. propVal = {2}",
                        this.motInfo.ID, this.info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        this.sigType_CLR[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(CLR_SIGTYPE)", ex));
                }
            }
        }

        /// <summary>
        /// Index 23, labelled PM_CMP_PWIDTH. The width is an int passed through unchanged.
        /// </summary>
        public override int CMP_PWidth
        {
            get
            {
                try
                {
                    pWidth_CMP[1] = pWidth_CMP[0];
                    errorCode = RTEX.SafeNativeMethods.PmCfgGetMioProperty(this.motInfo.ID, this.info.nodeID, this.ID, 23, ref this.pWidth_CMP[0]);
                    if (pWidth_CMP[1] != pWidth_CMP[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_CMP_PWIDTH. propVal = {2} → {3}",
                            this.motInfo.ID, this.info.nodeID, this.pWidth_CMP[1], this.pWidth_CMP[0]), errorCode, LogLevel.SETUPCHANGE));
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
                    errorCode = RTEX.SafeNativeMethods.PmCfgSetMioProperty(this.motInfo.ID, this.info.nodeID, this.ID, 23, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_CMP_PWIDTH. propVal = {2}",
                        this.motInfo.ID, this.info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        this.pWidth_CMP[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(cmCMP_PWIDTH)", ex));
                }
            }
        }

        /// <summary>
        /// Index 24, labelled PM_ERC_ONTIME, with the same setter rule: cache only on a zero
        /// return.
        /// </summary>
        public override int ERC_OnTime
        {
            get
            {
                try
                {
                    onTime_ERC[1] = onTime_ERC[0];
                    errorCode = RTEX.SafeNativeMethods.PmCfgGetMioProperty(this.motInfo.ID, this.info.nodeID, this.ID, 24, ref this.onTime_ERC[0]);
                    if (onTime_ERC[1] != onTime_ERC[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_ERC_ONTIME. propVal = {2} → {3}",
                            this.motInfo.ID, this.info.nodeID, this.onTime_ERC[1], this.onTime_ERC[0]), errorCode, LogLevel.SETUPCHANGE));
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
                    errorCode = RTEX.SafeNativeMethods.PmCfgSetMioProperty(this.motInfo.ID, this.info.nodeID, this.ID, 24, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_ERC_ONTIME. propVal = {2}",
                        this.motInfo.ID, this.info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        this.onTime_ERC[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(cmERC_ONTIME)", ex));
                }
            }
        }

        /// <summary>
        /// Index 25, labelled PM_SVON_LOGIC, the highest index used here.
        /// </summary>
        public override int SVON_Logic
        {
            get
            {
                try
                {
                    logic_SVON[1] = logic_SVON[0];
                    errorCode = RTEX.SafeNativeMethods.PmCfgGetMioProperty(this.motInfo.ID, this.info.nodeID, this.ID, 25, ref this.logic_SVON[0]);
                    if (logic_SVON[1] != logic_SVON[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_SVON_LOGIC. propVal = {2} → {3}",
                            this.motInfo.ID, this.info.nodeID, this.logic_SVON[1], this.logic_SVON[0]), errorCode, LogLevel.SETUPCHANGE));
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
                    errorCode = RTEX.SafeNativeMethods.PmCfgSetMioProperty(this.motInfo.ID, this.info.nodeID, this.ID, 25, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_SVON_LOGIC. propVal = {2}",
                        this.motInfo.ID, this.info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        this.logic_SVON[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(SVON_LOGIC)", ex));
                }
            }
        }

        /// <summary>
        /// PmCfgGetSoftLimit returns the enable flag and both limits in one call, so this getter
        /// refreshes all three caches but logs only an enable change. The setter sends the new flag
        /// together with the cached softLimit_N[0] and softLimit_P[0], so those caches must be
        /// current or stale limits go back to the device.
        /// </summary>
        public override int SoftLimit_Enable
        {
            get
            {
                try
                {
                    softLimit_Enable[1] = softLimit_Enable[0];
                    // The N and P caches change here too, without their slot-1 snapshots moving. A
                    // later SoftLimit_N or SoftLimit_P read compares against its own older
                    // snapshot.
                    errorCode = RTEX.SafeNativeMethods.PmCfgGetSoftLimit(this.motInfo.ID, this.info.nodeID, this.ID, ref this.softLimit_Enable[0], ref this.softLimit_N[0], ref this.softLimit_P[0]);
                    if (softLimit_Enable[1] != softLimit_Enable[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetSoftLimit", String.Format("deviceID = {0}. nodeID = {1}. softLimitEnable = {2} → {3}. softLimitN = {4}, softLimitP = {5}",
                            motInfo.ID, this.info.nodeID, softLimit_Enable[1], softLimit_Enable[0], softLimit_N[0], softLimit_P[0]), errorCode, LogLevel.SETUPCHANGE));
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
                    // Example: with cached N = -10 and P = 200, setting enable to 1 sends (1, -10,
                    // 200). If the device limits had been changed elsewhere to -5 and 150 without
                    // a read, this write would restore -10 and 200.
                    errorCode = RTEX.SafeNativeMethods.PmCfgSetSoftLimit(this.motInfo.ID, this.info.nodeID, this.ID, value, this.softLimit_N[0], this.softLimit_P[0]);
                    Log.Add(new LogInfo(axisName, "PmCfgSetSoftLimit", String.Format("deviceID = {0}. nodeID = {1}. softLimitEnable = {2}. softLimitN = {3}, softLimitP = {4}",
                        this.motInfo.ID, this.info.nodeID, value, this.softLimit_N[0], this.softLimit_P[0]), errorCode, LogLevel.CMD));
                    // Only the enable cache is updated on success. The limit caches already held
                    // the values that were sent.
                    if (errorCode == 0)
                        this.softLimit_Enable[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "SoftLimitEnable_Set", ex));
                }
            }
        }

        /// <summary>
        /// Same three-value read, logging only a change in N. The setter sends the cached enable
        /// flag and P with the new N, so read SoftLimit_P first if it may have changed on the
        /// device.
        /// </summary>
        public override double SoftLimit_N
        {
            get
            {
                try
                {
                    softLimit_N[1] = softLimit_N[0];
                    errorCode = RTEX.SafeNativeMethods.PmCfgGetSoftLimit(this.motInfo.ID, this.info.nodeID, this.ID, ref this.softLimit_Enable[0], ref this.softLimit_N[0], ref this.softLimit_P[0]);
                    if (softLimit_N[1] != softLimit_N[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetSoftLimit", String.Format("deviceID = {0}. nodeID = {1}. softLimitEnable = {2}. softLimitN = {3} → {4}, softLimitP = {5}",
                            this.motInfo.ID, this.info.nodeID, this.softLimit_Enable[0], this.softLimit_N[1], this.softLimit_N[0], this.softLimit_P[0]), errorCode, LogLevel.SETUPCHANGE));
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
                    // Example: with cached enable 1 and P = 200, setting N to -20 sends (1, -20,
                    // 200).
                    errorCode = RTEX.SafeNativeMethods.PmCfgSetSoftLimit(this.motInfo.ID, this.info.nodeID, this.ID, this.softLimit_Enable[0], value, this.softLimit_P[0]);
                    Log.Add(new LogInfo(axisName, "PmCfgSetSoftLimit", String.Format("deviceID = {0}. nodeID = {1}. softLimitEnable = {2}. softLimitN = {3}, softLimitP = {4}",
                        this.motInfo.ID, this.info.nodeID, this.softLimit_Enable[0], value, this.softLimit_P[0]), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        this.softLimit_N[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "SoftLimitN_Set", ex));
                }
            }
        }

        /// <summary>
        /// Mirror of SoftLimit_N for the positive limit. The read refreshes all three caches, and
        /// the write reuses cached enable and N.
        /// </summary>
        public override double SoftLimit_P
        {
            get
            {
                try
                {
                    softLimit_P[1] = softLimit_P[0];
                    errorCode = RTEX.SafeNativeMethods.PmCfgGetSoftLimit(this.motInfo.ID, this.info.nodeID, this.ID, ref this.softLimit_Enable[0], ref this.softLimit_N[0], ref this.softLimit_P[0]);
                    if (softLimit_P[1] != softLimit_P[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetSoftLimit", String.Format("deviceID = {0}. nodeID = {1}. softLimitEnable = {2}. softLimitN = {3}. softLimitP = {4} → {5}",
                            this.motInfo.ID, this.info.nodeID, this.softLimit_Enable[0], this.softLimit_N[0], this.softLimit_P[1], this.softLimit_P[0]), errorCode, LogLevel.SETUPCHANGE));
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
                    // The value is sent as the third limit argument. The cached enable flag and N
                    // travel with it unchanged.
                    errorCode = RTEX.SafeNativeMethods.PmCfgSetSoftLimit(this.motInfo.ID, this.info.nodeID, this.ID, this.softLimit_Enable[0], this.softLimit_N[0], value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetSoftLimit", String.Format("deviceID = {0}. nodeID = {1}. softLimitEnable = {2}. softLimitN = {3}, softLimitP = {4}",
                        this.motInfo.ID, this.info.nodeID, this.softLimit_Enable[0], this.softLimit_N[0], value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        this.softLimit_P[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "SoftLimitP_Set", ex));
                }
            }
        }

        /// <summary>
        /// PmCfgGetRingCntr takes the cached ringCounter_Target as an input and fills the enable
        /// flag and the maximum together, and the getter logs only an enable change. The setter
        /// resends the cached target and maximum with the new flag, so those caches must hold the
        /// intended values.
        /// </summary>
        public override int RingCounter_Enable
        {
            get
            {
                try
                {
                    this.ringCounter_Enable[1] = this.ringCounter_Enable[0];
                    // The target goes in by value, so this read cannot refresh ringCounter_Target.
                    // It must already name the counter to query.
                    this.errorCode = RTEX.SafeNativeMethods.PmCfgGetRingCntr(this.motInfo.ID, this.info.nodeID, this.ID, this.ringCounter_Target, ref this.ringCounter_Enable[0], ref this.ringCounter_Max[0]);
                    if (ringCounter_Enable[1] != ringCounter_Enable[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetRingCntr", String.Format("deviceID = {0}. nodeID = {1}. ringTarget = {2}. ringEnable = {3} → {4}. ringMax = {5}",
                            this.motInfo.ID, this.info.nodeID, this.ringCounter_Target, this.ringCounter_Enable[1], this.ringCounter_Enable[0], this.ringCounter_Max[0]), errorCode, LogLevel.SETUPCHANGE));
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
                    // Example: with target 0 and cached max 3600, setting enable to 1 sends (0, 1,
                    // 3600).
                    errorCode = RTEX.SafeNativeMethods.PmCfgSetRingCntr(this.motInfo.ID, this.info.nodeID, this.ID, this.ringCounter_Target, value, this.ringCounter_Max[0]);
                    Log.Add(new LogInfo(axisName, "PmCfgSetRingCntr", String.Format("deviceID = {0}. nodeID = {1}. ringTarget = {2}. ringEnable = {3}. ringMax = {4}",
                        this.motInfo.ID, this.info.nodeID, this.ringCounter_Target, value, this.ringCounter_Max[0]), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        this.ringCounter_Enable[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "RingEnable_Set", ex));
                }
            }
        }

        /// <summary>
        /// RingCounter_AbsMode, RingCounter_Direction and RingCounter_Min are plain
        /// auto-properties. They hold values in memory only, and this class never passes them to a
        /// native call.
        /// </summary>
        public override bool RingCounter_AbsMode
        {
            get;
            set;
        }

        public override int RingCounter_Direction
        {
            get;
            set;
        }

        /// <summary>
        /// The getter returns the cached scalar with no device query, because the native
        /// ring-counter read takes the target as a by-value input and does not return it. The
        /// setter sends the new target with the cached enable flag and maximum, and stores it only
        /// on success. The enable and max getters then query the new target.
        /// </summary>
        public override int RingCounter_Target
        {
            get
            {
                // Starts from whatever value the base gives the field, until a successful set
                // changes it.
                return this.ringCounter_Target;
            }

            set
            {
                try
                {
                    // The new target and the cached flag and maximum go out together. A failed
                    // write leaves the old target, and later reads keep using it.
                    errorCode = RTEX.SafeNativeMethods.PmCfgSetRingCntr(this.motInfo.ID, this.info.nodeID, this.ID, value, this.ringCounter_Enable[0], this.ringCounter_Max[0]);
                    Log.Add(new LogInfo(axisName, "PmCfgSetRingCntr", String.Format("deviceID = {0}. nodeID = {1}. ringTarget = {2}. ringEnable = {3}. ringMax = {4}",
                        this.motInfo.ID, this.info.nodeID, value, this.ringCounter_Enable[0], this.ringCounter_Max[0]), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        this.ringCounter_Target = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "RingTarget_Set", ex));
                }
            }
        }

        /// <summary>
        /// Read and written with the cached target and enable flag. The getter logs only a change
        /// in the maximum.
        /// </summary>
        public override int RingCounter_Max
        {
            get
            {
                try
                {
                    this.ringCounter_Max[1] = this.ringCounter_Max[0];
                    // This read also overwrites ringCounter_Enable[0] without moving its snapshot
                    // slot, just as the enable getter overwrites the maximum.
                    this.errorCode = RTEX.SafeNativeMethods.PmCfgGetRingCntr(this.motInfo.ID, this.info.nodeID, this.ID, this.ringCounter_Target, ref this.ringCounter_Enable[0], ref this.ringCounter_Max[0]);
                    if (ringCounter_Max[1] != ringCounter_Max[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetRingCntr", String.Format("deviceID = {0}. nodeID = {1}. ringTarget = {2}. ringEnable = {3}. ringMax = {4} → {5}",
                            this.motInfo.ID, this.info.nodeID, this.ringCounter_Target, this.ringCounter_Enable[0], this.ringCounter_Max[1], this.ringCounter_Max[0]), errorCode, LogLevel.SETUPCHANGE));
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
                    // Example: with target 0 and enable 1, setting max to 7200 sends (0, 1, 7200).
                    errorCode = RTEX.SafeNativeMethods.PmCfgSetRingCntr(this.motInfo.ID, this.info.nodeID, this.ID, this.ringCounter_Target, this.ringCounter_Enable[0], value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetRingCntr", String.Format("deviceID = {0}. nodeID = {1}. ringTarget = {2}. ringEnable = {3}. ringMax = {4}",
                        this.motInfo.ID, this.info.nodeID, this.ringCounter_Target, this.ringCounter_Enable[0], value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        this.ringCounter_Max[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "RingMax_Set", ex));
                }
            }
        }

        /// <summary>
        /// Also in memory only. None of the ring-counter native calls here take a minimum.
        /// </summary>
        public override int RingCounter_Min
        {
            get;
            set;
        }

        /// <summary>
        /// Control mode through PmCfgGetCtrlMode and PmCfgSetCtrlMode, using the same snapshot,
        /// change-log and cache-on-success pattern as the MIO properties.
        /// </summary>
        public override int Mode_Control
        {
            get
            {
                try
                {
                    mode_Control[1] = mode_Control[0];
                    errorCode = RTEX.SafeNativeMethods.PmCfgGetCtrlMode(this.motInfo.ID, this.info.nodeID, this.ID, ref this.mode_Control[0]);
                    if (mode_Control[1] != mode_Control[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetCtrlMode", String.Format("deviceID = {0}. nodeID = {1}. controlMode = {2} → {3}",
                            this.motInfo.ID, this.info.nodeID, this.mode_Control[1], this.mode_Control[0]), errorCode, LogLevel.SETUPCHANGE));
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
                    errorCode = RTEX.SafeNativeMethods.PmCfgSetCtrlMode(this.motInfo.ID, this.info.nodeID, this.ID, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetCtrlMode", String.Format("deviceID = {0}. nodeID = {1}. controlMode = {2}",
                        this.motInfo.ID, this.info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        this.mode_Control[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "controlMode_Set", ex));
                }
            }
        }

        /// <summary>
        /// The ratio travels as an int and is cached as a double. The getter widens tempInt, and
        /// the setter truncates with a cast. Example: setting 2.9 sends 2, and on success caches
        /// 2.9. The next read then stores 2 and logs "2.9 → 2".
        /// </summary>
        public override double Input_Ratio
        {
            get
            {
                try
                {
                    inoutRatio[1] = inoutRatio[0];
                    // Read through the shared tempInt, then copied into inoutRatio[0] on the next
                    // statement.
                    errorCode = RTEX.SafeNativeMethods.PmCfgGetInOutRatio(this.motInfo.ID, this.info.nodeID, this.ID, ref this.tempInt);
                    inoutRatio[0] = tempInt;
                    if (inoutRatio[1] != inoutRatio[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetInOutRatio", String.Format("deviceID = {0}. nodeID = {1}. inoutRatio = {2} → {3}",
                            this.motInfo.ID, this.info.nodeID, this.inoutRatio[1], this.inoutRatio[0]), errorCode, LogLevel.SETUPCHANGE));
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
                    // The cast drops the fraction, and values outside the int range are not
                    // checked before the cast.
                    errorCode = RTEX.SafeNativeMethods.PmCfgSetInOutRatio(this.motInfo.ID, this.info.nodeID, this.ID, (int)value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetInOutRatio", String.Format("deviceID = {0}. nodeID = {1}. inoutRatio = {2}",
                        this.motInfo.ID, this.info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        this.inoutRatio[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "inoutRatio_Set", ex));
                }
            }
        }

        /// <summary>
        /// PmCfgGetInMode returns the mode and the reverse flag together, so Input_Mode and
        /// Input_IsReverse each refresh both caches. Each setter sends its new value with the other
        /// one's cache, so read the other property first to avoid writing back a stale value.
        /// </summary>
        public override int Input_Mode
        {
            get
            {
                try
                {
                    mode_Input[1] = mode_Input[0];
                    // isReverse[0] is overwritten here without its slot 1 moving.
                    errorCode = RTEX.SafeNativeMethods.PmCfgGetInMode(this.motInfo.ID, this.info.nodeID, this.ID, ref this.mode_Input[0], ref this.isReverse[0]);
                    if (mode_Input[1] != mode_Input[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetInMode", String.Format("deviceID = {0}. nodeID = {1}. inMode = {2} → {3}. isReverse = {4}",
                            this.motInfo.ID, this.info.nodeID, this.mode_Input[1], this.mode_Input[0], this.isReverse[0]), errorCode, LogLevel.SETUPCHANGE));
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
                    // Example: with cached isReverse 1, setting mode 2 sends (2, 1).
                    errorCode = RTEX.SafeNativeMethods.PmCfgSetInMode(this.motInfo.ID, this.info.nodeID, this.ID, value, this.isReverse[0]);
                    Log.Add(new LogInfo(axisName, "PmCfgSetInMode", String.Format("deviceID = {0}. nodeID = {1}. inMode = {2}. isReverse = {3}",
                        this.motInfo.ID, this.info.nodeID, value, this.isReverse[0]), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        this.mode_Input[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "inMode_Set", ex));
                }
            }
        }

        /// <summary>
        /// Counterpart of Input_Mode for the reverse flag. It uses the same read and sends the
        /// cached mode along with the new flag.
        /// </summary>
        public override int Input_IsReverse
        {
            get
            {
                try
                {
                    isReverse[1] = isReverse[0];
                    errorCode = RTEX.SafeNativeMethods.PmCfgGetInMode(this.motInfo.ID, this.info.nodeID, this.ID, ref this.mode_Input[0], ref this.isReverse[0]);
                    if (isReverse[1] != isReverse[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetInMode", String.Format("deviceID = {0}. nodeID = {1}. inMode = {2}. isReverse[0] = {3} → {4}",
                            this.motInfo.ID, this.info.nodeID, this.mode_Input[0], this.isReverse[1], this.isReverse[0]), errorCode, LogLevel.SETUPCHANGE));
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
                    // The cached mode_Input[0] is resent unchanged alongside the new flag.
                    errorCode = RTEX.SafeNativeMethods.PmCfgSetInMode(this.motInfo.ID, this.info.nodeID, this.ID, this.mode_Input[0], value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetInMode", String.Format("deviceID = {0}. nodeID = {1}. inMode = {2}. isReverse[0] = {3}",
                        this.motInfo.ID, this.info.nodeID, this.mode_Input[0], value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        this.isReverse[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "isReverse_Set", ex));
                }
            }
        }

        /// <summary>
        /// Single-value output mode through PmCfgGetOutMode and PmCfgSetOutMode, with the usual
        /// two-slot cache and cache-on-success setter.
        /// </summary>
        public override int Output_Mode
        {
            get
            {
                try
                {
                    mode_Output[1] = mode_Output[0];
                    errorCode = RTEX.SafeNativeMethods.PmCfgGetOutMode(this.motInfo.ID, this.info.nodeID, this.ID, ref this.mode_Output[0]);
                    if (mode_Output[1] != mode_Output[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetOutMode", String.Format("deviceID = {0}. nodeID = {1}. outMode = {2} → {3}",
                            this.motInfo.ID, this.info.nodeID, this.mode_Output[1], this.mode_Output[0]), errorCode, LogLevel.SETUPCHANGE));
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
                    errorCode = RTEX.SafeNativeMethods.PmCfgSetOutMode(this.motInfo.ID, this.info.nodeID, this.ID, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetInMode", String.Format("deviceID = {0}. nodeID = {1}. outMode = {2}",
                        this.motInfo.ID, this.info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        this.mode_Output[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "outMode_Set", ex));
                }
            }
        }

        /// <summary>
        /// Input_IsSpeedCheck and Input_SpeedCheckInterval are hidden in-memory auto-properties.
        /// This class sends neither to the device.
        /// </summary>
        [BrowsableAttribute(false)]
        public override int Input_IsSpeedCheck
        {
            get;
            set;
        }

        [BrowsableAttribute(false)]
        public override int Input_SpeedCheckInterval
        {
            get;
            set;
        }

        // HOME
        public override int Home_Mode
        {
            // Logs only when the mode changed, even though the same read may change the other four
            // home caches silently.
            get
            {
                try
                {
                    home_Mode[1] = home_Mode[0];
                    // PmHomeGetConfig returns all five home settings at once, so every home getter
                    // refreshes the mode, direction, Ez count and offset caches. The escape
                    // distance comes back as an int in tempInt, and every home getter copies it
                    // into home_EscapeDistance[0].
                    errorCode = RTEX.SafeNativeMethods.PmHomeGetConfig(this.motInfo.ID, this.info.nodeID, this.ID,
                        ref this.home_Mode[0], ref this.home_Direction[0], ref this.home_EzCount[0], ref this.tempInt, ref this.home_Offset[0]);
                    this.home_EscapeDistance[0] = this.tempInt;
                    // The entry prints tempInt as the escape distance, which is the int value just
                    // copied into the cache.
                    if (home_Mode[1] != home_Mode[0])
                        Log.Add(new LogInfo(axisName, "PmHomeGetConfig", String.Format("deviceID = {0}. nodeID = {1}. homeMode = {2} → {3}. homeDir = {4}. homeEzCount = {5}. homeEscapeDistance = {6}. homeOffset = {7}",
                            this.motInfo.ID, this.info.nodeID, this.home_Mode[1], this.home_Mode[0], this.home_Direction[0], this.home_EzCount[0], this.tempInt, this.home_Offset[0]), errorCode, LogLevel.SETUPCHANGE));

                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeMode_Get", ex));
                }
                return this.home_Mode[0];
            }

            // PmHomeSetConfig needs all five settings, so each home setter sends its new value
            // together with the cached other four, with the escape distance truncated to int.
            // Example: with cached direction 1, Ez count 0, escape 12.6 and offset 5, setting mode
            // 3 sends (3, 1, 0, 12, 5).
            set
            {
                try
                {
                    // Read any home property first so the caches hold the device's values.
                    // Otherwise this write restores whatever the caches held.
                    errorCode = RTEX.SafeNativeMethods.PmHomeSetConfig(motInfo.ID, info.nodeID, this.ID,
                        value, this.home_Direction[0], this.home_EzCount[0], (int)this.home_EscapeDistance[0], this.home_Offset[0]);
                    Log.Add(new LogInfo(axisName, "PmHomeSetConfig", String.Format("deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3}. homeEzCount = {4}. homeEscapeDistance = {5}. homeOffset = {6}",
                        this.motInfo.ID, this.info.nodeID, value, this.home_Direction[0], this.home_EzCount[0], this.home_EscapeDistance[0], this.home_Offset[0]), errorCode, LogLevel.CMD));
                    // Only the mode cache changes on success. The other four caches already held
                    // the values that were sent.
                    if (errorCode == 0)
                        this.home_Mode[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeMode_Set", ex));
                }
            }
        }

        /// <summary>
        /// Uses the same five-value read and write as Home_Mode, comparing and logging only the
        /// direction.
        /// </summary>
        public override int Home_Direction
        {
            get
            {
                try
                {
                    home_Direction[1] = home_Direction[0];
                    errorCode = RTEX.SafeNativeMethods.PmHomeGetConfig(this.motInfo.ID, this.info.nodeID, this.ID,
                        ref this.home_Mode[0], ref this.home_Direction[0], ref this.home_EzCount[0], ref this.tempInt, ref this.home_Offset[0]);
                    this.home_EscapeDistance[0] = this.tempInt;
                    if (home_Direction[1] != home_Direction[0])
                        Log.Add(new LogInfo(axisName, "PmHomeGetConfig", String.Format("deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3} → {4}. homeEzCount = {5}. homeEscapeDistance = {6}. homeOffset = {7}",
                            this.motInfo.ID, this.info.nodeID, this.home_Mode[0], this.home_Direction[1], this.home_Direction[0], this.home_EzCount[0], this.tempInt, this.home_Offset[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeDirection_Get", ex));
                }
                return this.home_Direction[0];
            }

            set
            {
                try
                {
                    errorCode = RTEX.SafeNativeMethods.PmHomeSetConfig(this.motInfo.ID, this.info.nodeID, this.ID,
                        this.home_Mode[0], value, this.home_EzCount[0], (int)this.home_EscapeDistance[0], this.home_Offset[0]);
                    Log.Add(new LogInfo(axisName, "PmHomeSetConfig", String.Format("deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3}. homeEzCount = {4}. homeEscapeDistance = {5}. homeOffset = {6}",
                        this.motInfo.ID, this.info.nodeID, this.home_Mode[0], value, this.home_EzCount[0], this.home_EscapeDistance[0], this.home_Offset[0]), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        this.home_Direction[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeDirection_Set", ex));
                }
            }
        }

        /// <summary>
        /// Uses the same five-value read and write, logging only an Ez count change.
        /// </summary>
        public override int Home_EzCount
        {
            get
            {
                try
                {
                    home_EzCount[1] = home_EzCount[0];
                    errorCode = RTEX.SafeNativeMethods.PmHomeGetConfig(this.motInfo.ID, this.info.nodeID, this.ID,
                        ref this.home_Mode[0], ref this.home_Direction[0], ref this.home_EzCount[0], ref this.tempInt, ref this.home_Offset[0]);
                    this.home_EscapeDistance[0] = this.tempInt;
                    if (home_EzCount[1] != home_EzCount[0])
                    {
                        Log.Add(new LogInfo(axisName, "PmHomeGetConfig", String.Format("deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3}. homeEzCount = {4} → {5}. homeEscapeDistance = {6}. homeOffset = {7}",
                            this.motInfo.ID, this.info.nodeID, this.home_Mode[0], this.home_Direction[0], this.home_EzCount[1], this.home_EzCount[0], this.tempInt, this.home_Offset[0]), errorCode, LogLevel.SETUPCHANGE));
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeEzCount_Get", ex));
                }
                return this.home_EzCount[0];
            }

            set
            {
                try
                {
                    errorCode = RTEX.SafeNativeMethods.PmHomeSetConfig(this.motInfo.ID, this.info.nodeID, this.ID,
                        this.home_Mode[0], this.home_Direction[0], value, (int)this.home_EscapeDistance[0], this.home_Offset[0]);
                    Log.Add(new LogInfo(axisName, "PmHomeSetConfig", String.Format("deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3}. homeEzCount = {4}. homeEscapeDistance = {5}. homeOffset = {6}",
                        this.motInfo.ID, this.info.nodeID, this.home_Mode[0], this.home_Direction[0], value, this.home_EscapeDistance[0], this.home_Offset[0]), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        this.home_EzCount[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeEzCount_Set", ex));
                }
            }
        }

        /// <summary>
        /// The one home setting that is converted between int and double. The getter widens
        /// tempInt, and the setter truncates with a cast but caches the untruncated double on
        /// success. Example: 7.5 is sent as 7, cached as 7.5, and the next read logs "7.5 → 7".
        /// </summary>
        public override double Home_EscapeDistance
        {
            get
            {
                try
                {
                    home_EscapeDistance[1] = home_EscapeDistance[0];
                    errorCode = RTEX.SafeNativeMethods.PmHomeGetConfig(this.motInfo.ID, this.info.nodeID, this.ID,
                        ref this.home_Mode[0], ref this.home_Direction[0], ref this.home_EzCount[0], ref this.tempInt, ref this.home_Offset[0]);

                    // Copies the int from tempInt into the double cache that is compared against
                    // the snapshot taken just before the read.
                    home_EscapeDistance[0] = tempInt;
                    if (home_EscapeDistance[1] != home_EscapeDistance[0])
                        Log.Add(new LogInfo(axisName, "PmHomeGetConfig", String.Format("deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3}. homeEzCount = {4}. homeEscapeDistance = {5} → {6}. homeOffset = {7}",
                           this.motInfo.ID, this.info.nodeID, this.home_Mode[0], this.home_Direction[0], this.home_EzCount[0], this.home_EscapeDistance[1], this.home_EscapeDistance[0], this.home_Offset[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeEscapeDistance_Get", ex));
                }
                return this.home_EscapeDistance[0];
            }

            set
            {
                try
                {
                    // The other four values come from their caches. Only the distance is
                    // truncated.
                    errorCode = RTEX.SafeNativeMethods.PmHomeSetConfig(this.motInfo.ID, this.info.nodeID, this.ID,
                        this.home_Mode[0], this.home_Direction[0], this.home_EzCount[0], (int)value, this.home_Offset[0]);
                    Log.Add(new LogInfo(axisName, "PmHomeSetConfig", String.Format("deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3}. homeEzCount = {4}. homeEscapeDistance = {5}. homeOffset = {6}",
                        this.motInfo.ID, this.info.nodeID, this.home_Mode[0], this.home_Direction[0], this.home_EzCount[0], value, this.home_Offset[0]), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        this.home_EscapeDistance[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeEscapeDistance_Set", ex));
                }
            }
        }

        /// <summary>
        /// Uses the same five-value read and write. The offset travels as a double with no
        /// conversion.
        /// </summary>
        public override double Home_Offset
        {
            get
            {
                try
                {
                    home_Offset[1] = home_Offset[0];
                    errorCode = RTEX.SafeNativeMethods.PmHomeGetConfig(this.motInfo.ID, this.info.nodeID, this.ID,
                        ref this.home_Mode[0], ref this.home_Direction[0], ref this.home_EzCount[0], ref this.tempInt, ref this.home_Offset[0]);
                    this.home_EscapeDistance[0] = this.tempInt;
                    if (home_Offset[1] != home_Offset[0])
                        Log.Add(new LogInfo(axisName, "PmHomeGetConfig", String.Format("deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3}. homeEzCount = {4}. homeEscapeDistance = {5}. homeOffset = {6} → {7}",
                            this.motInfo.ID, this.info.nodeID, this.home_Mode[0], this.home_Direction[0], this.home_EzCount[0], this.home_EscapeDistance[0], this.home_Offset[1], this.home_Offset[0]), errorCode, LogLevel.SETUPCHANGE));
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
                    // The escape distance is truncated here as in every home setter, even though
                    // only the offset is being changed.
                    errorCode = RTEX.SafeNativeMethods.PmHomeSetConfig(this.motInfo.ID, this.info.nodeID, this.ID,
                        this.home_Mode[0], this.home_Direction[0], this.home_EzCount[0], (int)this.home_EscapeDistance[0], value);
                    Log.Add(new LogInfo(axisName, "PmHomeSetConfig", String.Format("deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3}. homeEzCount = {4}. homeEscapeDistance = {5}. homeOffset = {6}",
                        this.motInfo.ID, this.info.nodeID, this.home_Mode[0], this.home_Direction[0], this.home_EzCount[0], this.home_EscapeDistance[0], value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        this.home_Offset[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeOffset_Set", ex));
                }
            }
        }

        /// <summary>
        /// Position-clear mode uses its own call pair, outside the five-value home configuration,
        /// so setting it sends no other home values.
        /// </summary>
        public override int Home_PosClrMode
        {
            get
            {
                try
                {
                    home_PosClrMode[1] = home_PosClrMode[0];
                    errorCode = RTEX.SafeNativeMethods.PmHomeGetPosClrMode(this.motInfo.ID, this.info.nodeID, this.ID, ref this.home_PosClrMode[0]);
                    if (home_PosClrMode[1] != home_PosClrMode[0])
                        Log.Add(new LogInfo(axisName, "PmHomeGetPosClrMode", String.Format("deviceID = {0}. nodeID = {1}. homePosClrMode = {2} → {3}",
                            this.motInfo.ID, this.info.nodeID, this.home_PosClrMode[1], this.home_PosClrMode[0]), errorCode, LogLevel.SETUPCHANGE));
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
                    errorCode = RTEX.SafeNativeMethods.PmHomeSetPosClrMode(this.motInfo.ID, this.info.nodeID, this.ID, value);
                    Log.Add(new LogInfo(axisName, "PmHomeSetPosClrMode", String.Format("deviceID = {0}. nodeID = {1}. homePosClrMode = {2}",
                        this.motInfo.ID, this.info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        this.home_PosClrMode[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homePosClrMode_Set", ex));
                }
            }
        }

        /// <summary>
        /// PmSxIsDone reports done, and this getter inverts it into a busy flag: a done value of 0
        /// becomes 1, and any nonzero value becomes 0. The log shows the raw done value before the
        /// inversion. After a throw, the previous homeIsBusy is returned.
        /// </summary>
        public override int HomeIsBusy
        {
            get
            {
                try
                {
                    // The same done query as SxIsBusy. This property returns it as an int rather
                    // than a bool.
                    errorCode = RTEX.SafeNativeMethods.PmSxIsDone(this.motInfo.ID, this.info.nodeID, this.ID, ref homeIsBusy);
                    Log.Add(new LogInfo(axisName, "PmSxIsDone", String.Format("deviceID = {0}. nodeID = {1}. isDone = {2}",
                        this.motInfo.ID, this.info.nodeID, this.homeIsBusy), errorCode, LogLevel.ALL));
                    // Example: a raw done value of 1 yields 0 (not busy). A raw value of 0 yields
                    // 1.
                    this.homeIsBusy = this.homeIsBusy == 0 ? 1 : 0;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeIsBusy_Get", ex));
                }
                return homeIsBusy;
            }
        }

        /// <summary>
        /// The getter reads the success flag on every access and logs at ALL level. The setter
        /// writes the flag and caches it only on a zero return.
        /// </summary>
        public override int HomeSuccess
        {
            get
            {
                try
                {
                    errorCode = RTEX.SafeNativeMethods.PmHomeGetSuccess(this.motInfo.ID, this.info.nodeID, this.ID, ref homeSuccess);
                    Log.Add(new LogInfo(axisName, "PmHomeGetSuccess", String.Format("deviceID = {0}. nodeID = {1}. homeSuccess = {2}",
                        this.motInfo.ID, this.info.nodeID, this.homeSuccess), errorCode, LogLevel.ALL));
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
                    // Any int is passed through. Only the native layer's return code decides
                    // whether the cache changes.
                    errorCode = RTEX.SafeNativeMethods.PmHomeSetSuccess(this.motInfo.ID, this.info.nodeID, ID, value);
                    Log.Add(new LogInfo(axisName, "HomeSetSuccess", String.Format("deviceID = {0}. nodeID = {1}. homeSuccess = {2}",
                        this.motInfo.ID, this.info.nodeID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        this.homeSuccess = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeSuccess_Set", ex));
                }
            }
        }

        /// <summary>
        /// Fills slot 0 of the home mode, work, accel and decel arrays and puts the value the log
        /// calls the reverse speed into axisHomeWorkSpeed[1]. Other slots are untouched, and
        /// nothing is copied to the application arrays here.
        /// </summary>
        public override void GetHomeSpeed()
        {
            try
            {
                // The fifth argument writes into slot 1 of the work-speed array, not a separate
                // field. SetHomeSpeed reads it back from there.
                errorCode = RTEX.SafeNativeMethods.PmHomeGetSpeedPattern(this.motInfo.ID, this.info.nodeID, ID, ref axisHomeSpeedMode[0],
                    ref axisHomeWorkSpeed[0], ref axisHomeAccSpeed[0], ref axisHomeDecSpeed[0], ref axisHomeWorkSpeed[1]);
                Log.Add(new LogInfo(axisName, "PmHomeGetSpeedPattern", String.Format("deviceID = {0}. nodeID = {1}. speedMode = {2}. workSpeed = {3}. accel = {4}. decel = {5}. reverseSpeed = {6}",
                    this.motInfo.ID, this.info.nodeID, axisHomeSpeedMode[0], axisHomeWorkSpeed[0], axisHomeAccSpeed[0], axisHomeDecSpeed[0], axisHomeWorkSpeed[1]), errorCode, LogLevel.ALL));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(axisName, "HomeSpeed_Get", ex));
            }
        }

        /// <summary>
        /// Writes the home speed pattern from the same slots GetHomeSpeed fills, with
        /// isHomeSpeedChanging set for the duration. The flag is cleared after the try/catch, so it
        /// returns to false even when the native call throws, because the catch swallows the
        /// exception.
        /// </summary>
        public override void SetHomeSpeed()
        {
            try
            {
                // Set before the native call so the flag is already true while the write and the
                // copy run.
                isHomeSpeedChanging = true;
                errorCode = RTEX.SafeNativeMethods.PmHomeSetSpeedPattern(this.motInfo.ID, this.info.nodeID, this.ID, axisHomeSpeedMode[0],
                    axisHomeWorkSpeed[0], axisHomeAccSpeed[0], axisHomeDecSpeed[0], axisHomeWorkSpeed[1]);
                Log.Add(new LogInfo(axisName, "PmHomeSetSpeedPattern", String.Format("deviceID = {0}. nodeID = {1}. speedMode = {2}. workSpeed = {3}. accel = {4}. decel = {5}. reverseSpeed = {6}",
                    this.motInfo.ID, this.info.nodeID, axisHomeSpeedMode[0], axisHomeWorkSpeed[0], axisHomeAccSpeed[0], axisHomeDecSpeed[0], axisHomeWorkSpeed[1]), errorCode, LogLevel.CMD));
                if (errorCode == 0)
                {
                    // Three slots per array are copied, so all eight home speed arrays need at
                    // least three entries. The copy happens only when the device accepted the
                    // pattern.
                    for (int i = 0; i < 3; i++)
                    {
                        this.appHomeSpeedMode[i] = this.axisHomeSpeedMode[i];
                        this.appHomeWorkSpeed[i] = this.axisHomeWorkSpeed[i];
                        this.appHomeAccSpeed[i] = this.axisHomeAccSpeed[i];
                        this.appHomeDecSpeed[i] = this.axisHomeDecSpeed[i];
                    }
                }
                // Runs whether or not the write succeeded, unlike the copy above.
                Axes.AxisHomeSpeedChange();
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(axisName, "HomeSpeed_Set", ex));
            }
            // Placed after the catch rather than inside the try, so both the success path and the
            // exception path reach it.
            this.isHomeSpeedChanging = false;
        }

        /// <summary>
        /// Empty and hidden from property grids. A blocking home move does nothing for this axis
        /// type, and HomeMoveStart is the member that starts homing here.
        /// </summary>
        [BrowsableAttribute(false)]
        public override void HomeMove(int direction, int isBlocking)
        {
        }

        /// <summary>
        /// Starts homing with only the device, node and axis IDs. The direction argument is not
        /// used here.
        /// </summary>
        public override void HomeMoveStart(int direction)
        {
            try
            {
                // The return code stays in errorCode for callers to inspect. This method returns
                // nothing.
                errorCode = RTEX.SafeNativeMethods.PmHomeMoveStart(motInfo.ID, this.info.nodeID, this.ID);
                Log.Add(new LogInfo(axisName, "PmHomeMoveStart", String.Format("deviceID = {0}. info.nodeID = {1}",
                    this.motInfo.ID, this.info.nodeID), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(axisName, "HomeMoveStart", ex));
            }
        }

        #region Master Slave
        /// <summary>
        /// The master/slave settings and RdpOffset are hidden in-memory auto-properties. This class
        /// sends none of them to the device.
        /// </summary>
        [BrowsableAttribute(false)]
        public override int MasterSlave_Enable
        {
            get;
            set;
        }

        [BrowsableAttribute(false)]
        public override int MasterSlave_MasterAxisID
        {
            get;
            set;
        }

        [BrowsableAttribute(false)]
        public override int MasterSlave_IsInverse
        {
            get;
            set;
        }

        [BrowsableAttribute(false)]
        public override double RdpOffset
        {
            get;
            set;
        }
        #endregion
        #endregion

        #region AxRsNavi
        /// <summary>
        /// Relative move by distance, with isBlocking forwarded unchanged. Like every Sx method
        /// here, it has no try/catch, so an exception from the native layer reaches the caller,
        /// unlike the properties, which log and swallow exceptions.
        /// </summary>
        public override bool SxMove(double distance, int isBlocking)
        {
            this.errorCode = RTEX.SafeNativeMethods.PmSxMove(motInfo.ID, NodeID, this.ID, distance, isBlocking);
            Log.Add(new LogInfo(axisName, "PmSxMove", String.Format("deviceID : {0}. nodeID : {1}. axisID : {2}. distance : {3}. isBlocking : {4}",
                this.motInfo.ID, NodeID, this.ID, distance, isBlocking), this.errorCode, LogLevel.CMD));
            // Success is judged only by a zero native code. The move's outcome after it starts is
            // not checked.
            return this.errorCode == 0;
        }

        /// <summary>
        /// Relative move with no blocking argument. The result reports only whether the start
        /// command returned 0.
        /// </summary>
        public override bool SxMoveStart(double distance)
        {
            this.errorCode = RTEX.SafeNativeMethods.PmSxMoveStart(motInfo.ID, NodeID, this.ID, distance);
            Log.Add(new LogInfo(axisName, "PmSxMoveStart", String.Format("deviceID : {0}. nodeID : {1}. axisID : {2}. distance : {3}",
                this.motInfo.ID, NodeID, this.ID, distance), this.errorCode, LogLevel.CMD));
            return this.errorCode == 0;
        }

        /// <summary>
        /// Absolute move to position, with isBlocking forwarded. It returns true when the native
        /// code is 0.
        /// </summary>
        public override bool SxMoveTo(double position, int isBlocking)
        {
            this.errorCode = RTEX.SafeNativeMethods.PmSxMoveTo(motInfo.ID, NodeID, this.ID, position, isBlocking);
            Log.Add(new LogInfo(axisName, "PmSxMoveTo", String.Format("deviceID : {0}. nodeID : {1}. axisID : {2}. distance : {3}",
                this.motInfo.ID, NodeID, this.ID, position), this.errorCode, LogLevel.CMD));
            return this.errorCode == 0;
        }

        /// <summary>
        /// Absolute move start with no blocking argument. It uses the same zero-code return rule.
        /// </summary>
        public override bool SxMoveToStart(double position)
        {
            this.errorCode = RTEX.SafeNativeMethods.PmSxMoveToStart(motInfo.ID, NodeID, this.ID, position);
            Log.Add(new LogInfo(axisName, "PmSxMoveToStart", String.Format("deviceID : {0}. nodeID : {1}. axisID : {2}. position : {3}",
                this.motInfo.ID, NodeID, this.ID, position), this.errorCode, LogLevel.CMD));
            return this.errorCode == 0;
        }

        /// <summary>
        /// Velocity move start. The direction int is forwarded unchanged and its values are defined
        /// by the native layer.
        /// </summary>
        public override bool SxVMoveStart(int direction)
        {
            this.errorCode = RTEX.SafeNativeMethods.PmSxVMoveStart(motInfo.ID, NodeID, this.ID, direction);
            Log.Add(new LogInfo(axisName, "PmSxVMoveStart", String.Format("deviceID : {0}. nodeID : {1}. axisID : {2}. direction : {3}",
                this.motInfo.ID, NodeID, this.ID, direction), this.errorCode, LogLevel.CMD));
            return this.errorCode == 0;
        }

        /// <summary>
        /// Stop command with isWaitComplete forwarded unchanged. It returns true on a zero code.
        /// </summary>
        public override bool SxStop(int isWaitComplete)
        {
            this.errorCode = RTEX.SafeNativeMethods.PmSxStop(motInfo.ID, NodeID, this.ID, isWaitComplete);
            Log.Add(new LogInfo(axisName, "PmSxStop", String.Format("deviceID : {0}. nodeID : {1}. axisID : {2}. isWaitComplete : {3}",
                this.motInfo.ID, NodeID, this.ID, isWaitComplete), this.errorCode, LogLevel.CMD));
            return this.errorCode == 0;
        }

        /// <summary>
        /// Emergency stop takes only the IDs. Its result follows the same zero-code rule.
        /// </summary>
        public override bool SxStopEmg()
        {
            this.errorCode = RTEX.SafeNativeMethods.PmSxStopEmg(motInfo.ID, NodeID, this.ID);
            Log.Add(new LogInfo(axisName, "PmSxStopEmg", String.Format("deviceID : {0}. nodeID : {1}, axisID : {2}", this.motInfo.ID, NodeID, this.ID), errorCode, LogLevel.CMD));
            return this.errorCode == 0;
        }

        /// <summary>
        /// Busy is computed as isDone == 0, the same inversion HomeIsBusy applies. errorCode is
        /// recorded but not tested, so the result always comes from whatever isDone holds after the
        /// call.
        /// </summary>
        public override bool SxIsBusy()
        {
            this.errorCode = RTEX.SafeNativeMethods.PmSxIsDone(motInfo.ID, NodeID, this.ID, ref this.isDone);
            Log.Add(new LogInfo(axisName, "PmSxIsDone", String.Format("deviceID : {0}. nodeID : {1}. axisID : {2}. isDone : {3}",
                this.motInfo.ID, NodeID, this.ID, isDone), this.errorCode, LogLevel.ALL));
            // Example: a done value of 0 returns true (busy), and any nonzero value returns false.
            return this.isDone == 0;
        }

        /// <summary>
        /// Takes no speed argument and returns true on a zero code from PmOverrideSpeedSet.
        /// </summary>
        public override bool OverrideSpeed()
        {
            this.errorCode = RTEX.SafeNativeMethods.PmOverrideSpeedSet(this.motInfo.ID, NodeID, this.ID);
            Log.Add(new LogInfo(axisName, "PmOverrideSpeedSet", String.Format("deviceID : {0}. nodeID : {1}. axisID : {2}", this.motInfo.ID, NodeID, this.ID), errorCode, LogLevel.CMD));
            return this.errorCode == 0;
        }

        /// <summary>
        /// Writes 1 and then 0 as the alarm-reset value, with a pause between. Nothing is caught,
        /// so an exception from the second write or the logging propagates and can leave the value
        /// at 1.
        /// </summary>
        public override void ResetAlarm()
        {
            // The native return values of both writes are not stored in errorCode.
            RTEX.SafeNativeMethods.PmGnAlarmReset(motInfo.ID, NodeID, this.ID, 1);
            Log.Add(new LogInfo(axisName, "PmGnAlarmReset", String.Format("deviceID : {0}, nodeID : {1}, axisID : {2} value : 1",
                this.motInfo.ID, NodeID, this.ID), this.errorCode, LogLevel.CMD));
            // Blocks the calling thread for 100 ms, so the value 1 stays applied for at least that
            // long before it is cleared.
            Thread.Sleep(100);
            // Writes 0 to end the reset started by the first write.
            RTEX.SafeNativeMethods.PmGnAlarmReset(motInfo.ID, NodeID, this.ID, 0);
            Log.Add(new LogInfo(axisName, "PmGnAlarmReset", String.Format("deviceID : {0}, nodeID : {1}, axisID : {2} value : 0",
                this.motInfo.ID, NodeID, ID), errorCode, LogLevel.CMD));
        }
        #endregion
    }
}
