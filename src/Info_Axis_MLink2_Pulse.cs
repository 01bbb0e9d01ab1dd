/*
 * Binds one pulse-output axis on a field-bus slave node to the MLink2 native library. Each
 * property and method forwards to a SafeNativeMethods call keyed by board ID (motInfo.ID), node
 * (info.nodeID) and axis ID, stores the return code in the shared errorCode field where it keeps
 * one, and writes a Log entry. Configuration getters keep a two-slot cache: slot 0 moves to slot 1
 * before the device is read into slot 0, so a SETUPCHANGE entry is written only when the device
 * value differs from the last read. Setters write to the device first and update slot 0 only when
 * the call returns 0. Soft limits, ring counter, home config and input mode travel in combined
 * calls, so each setter resends the other fields from caches that must already hold device values.
 * The speed routines move data between the axisSpeed work array, the appSpeed copy and the Axes
 * notification hooks.
 */
using ElvaVia.MLink2;
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;


namespace ElvaVia
{
    /// <summary>
    /// 필드 버스 모드에서 Pulse 모션 보드의 축 정보를 제어할 클래스입니다.
    /// </summary>
    public class Info_Axis_MLink2_Pulse : Info_Axis_PulseBase
    {
        /// <summary>
        /// 해당 인스턴스를 초기화합니다.
        /// </summary>
        /// <param name="motInfo">모션 보드의 정보 (DeviceID, NodeID)를 갖는 인스턴스</param>
        /// <param name="info">축 정보</param>
        public Info_Axis_MLink2_Pulse(Info_Mot motInfo, AInfo info) : base(motInfo, info)
        {
        }


        /// <summary>
        /// 해당 인스턴스를 초기화 합니다.
        /// </summary>
        protected override void Init()
        {

        }

        // Axis ID는 부모에서 상속.


        /// <summary>
        /// 축의 ID
        /// </summary>
        [CategoryAttribute("\t\t\t\t\t\t\t\t\tAxis Info"), DisplayName("Node ID"), DescriptionAttribute("SlaveNode의 ID를 의미합니다."),
        ReadOnly(false), Browsable(true)]
        public int NodeID { get { return info.nodeID; } }

        /// <summary>
        /// 축의 구동 Speed 패턴을 Get 합니다.
        /// </summary>
        public override void GetSpeedPattern()
        {
            // Every failure inside this block, native or arithmetic, is caught and only logged.
            // The caller gets no return value, so axisSpeed may be left partly refreshed, for
            // example with slot 3 new and slots 0 to 2 old.
            try
            {
                // Reads the node axis's pattern into the shared arrays: slots 0 to 3 hold work
                // speed, accel, decel and init speed. The pattern call gives times (time = speed /
                // rate).
                errorCode = SafeNativeMethods.PmSxGetOptIniSpeed(motInfo.ID, info.nodeID, ID, ref axisSpeed[3]);
                // This call's return code replaces the one from the init-speed read above, so the
                // errorCode passed to the log below describes only the pattern read. Slots 0, 1
                // and 2 are filled by reference straight from the device.
                errorCode = SafeNativeMethods.PmCfgGetSpeedPattern_T(motInfo.ID, info.nodeID, ID, ref axisSpeedMode,
                    ref axisSpeed[0], ref axisSpeed[1], ref axisSpeed[2]);
                // Division runs after the device call, so slot 1 changes from the accel value the
                // device returned into work speed per that value. For example, work speed 10000
                // over 0.5 gives 20000. A 0 in slot 1 yields double infinity, not an exception.
                // After this line slots 1 and 2 hold rates, the form SetSpeedPattern converts
                // back.
                axisSpeed[1] = axisSpeed[0] / axisSpeed[1];
                // Same conversion for the decel slot. It divides by the unchanged slot 0, so it
                // does not depend on the line above: work speed 10000 over 0.25 gives 40000.
                axisSpeed[2] = axisSpeed[0] / axisSpeed[2];

                // The accel and decel values in this entry are the converted rates, not the values
                // the device sent back. The entry is logged at CMD level even though this method
                // only reads.
                Log.Add(new LogInfo(axisName, "PmCfgGetSpeedPattern_T", string.Format(
                    "deviceID = {0}. nodeID = {1}. speedMode = {2}. workSpeed = {3}. accel = {4}. decel = {5}. init = {6}",
                    motInfo.ID, info.nodeID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2], axisSpeed[3]),
                    errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                // Exceptions are logged under the tag SpeedPattern_Get. Because they are
                // swallowed, axisSpeed and axisSpeedMode keep whatever the native calls wrote
                // before the throw.
                Log.Add(new LogInfo(axisName, "SpeedPattern_Get", ex));
            }
        }

        /// <summary>
        /// 축의 구동 Speed 패턴을 Apply 합니다.
        /// </summary>
        public override void SetSpeedPattern()
        {
            // This method expects slots 1 and 2 to hold rates, the form GetSpeedPattern leaves,
            // and turns them back into device values by dividing work speed by them. Feeding it
            // the raw values left by GetSpeedPattern_T would send a different quantity.
            try
            {
                // The init speed in slot 3 is written before the pattern. Its return code is
                // overwritten by the next call before anything looks at it.
                errorCode = SafeNativeMethods.PmSxSetOptIniSpeed(motInfo.ID, info.nodeID, ID, axisSpeed[3]);
                // Work speed over rate gives what the device takes: work speed 10000 with accel
                // rate 20000 sends 0.5, and decel rate 40000 sends 0.25. The cached slots stay as
                // rates, so a later GetSpeedPattern reproduces the same numbers. A rate of 0 sends
                // double infinity.
                errorCode = SafeNativeMethods.PmCfgSetSpeedPattern_T(motInfo.ID, info.nodeID, ID, axisSpeedMode,
                    axisSpeed[0], axisSpeed[0] / axisSpeed[1], axisSpeed[0] / axisSpeed[2]);

                // Logged after both writes, with the cached rates rather than the converted values
                // actually sent, and with the pattern call's return code only.
                Log.Add(new LogInfo(axisName, "PmCfgSetSpeedPattern_T", string.Format(
                    "deviceID = {0}. nodeID = {1}. speedMode = {2}. workSpeed = {3}. accel = {4}. decel = {5}. init = {6}",
                    motInfo.ID, info.nodeID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2], axisSpeed[3]),
                    errorCode, LogLevel.CMD));

                // The app-side mode is updated even when the native calls returned non-zero,
                // because no step in this method tests errorCode.
                appSpeedMode = axisSpeedMode;

                // Copies six slots, 0 to 5, so both arrays need at least six elements. Slots 4 and
                // 5 are copied as they stand even though this method neither reads nor writes them
                // on the device.
                for (int i = 0; i < 6; i++)
                {
                    appSpeed[i] = axisSpeed[i];
                }

                // Axes is notified only when Axes.Axis is set. Without the check, AxisSpeedChange
                // would be reached before the axis collection exists. SetSpeedPattern_T calls it
                // without this guard.
                if (Axes.Axis != null)
                    Axes.AxisSpeedChange();
            }
            catch (Exception ex)
            {
                // An exception in any step skips the later ones, so appSpeed may stay at its old
                // values or be only partly copied, and Axes is not notified.
                Log.Add(new LogInfo(axisName, "SpeedPattern_Set", ex));
            }
        }

        /// <summary>
        /// Speed를 Ratio 비율로 비례 감소 시킵니다.(MLink II 전용)
        /// </summary>
        /// <param name="ratio"></param>
        public override void SetSpeedRatio(double ratio)
        {
            // Scales the device speed by ratio, passing the current axisSpeedMode. The two 100
            // arguments are fixed. The axisSpeed cache is not changed, so the stored pattern still
            // shows the unscaled speeds.
            try
            {
                // No range check is applied to ratio here. Whatever the caller passes goes to the
                // native call, whose return code is only logged.
                errorCode = SafeNativeMethods.PmSxSetSpeedRatio(motInfo.ID, info.nodeID, ID, axisSpeedMode,
                    ratio, 100, 100);

                // The ratio is logged at CMD level, so speed scaling shows up in the same log
                // stream as pattern writes.
                Log.Add(new LogInfo(axisName, "PmSxSetSpeedRatio", string.Format(
                    "deviceID = {0}. nodeID = {1}. speedMode = {2}. ratio = {3}",
                    motInfo.ID, ID, axisSpeedMode, ratio), errorCode, LogLevel.CMD));

                // The mode copied here is the cached one. The ratio call changes no cached value,
                // so the app copy receives the same mode it may already hold.
                appSpeedMode = axisSpeedMode;

                // Same six-slot copy as SetSpeedPattern. Because the ratio call leaves axisSpeed
                // untouched, appSpeed ends up holding the unscaled pattern.
                for (int i = 0; i < 6; i++)
                {
                    appSpeed[i] = axisSpeed[i];
                }

                // Same guarded notification as SetSpeedPattern, made even when the ratio call
                // failed.
                if (Axes.Axis != null)
                    Axes.AxisSpeedChange();
            }
            catch (Exception ex)
            {
                // Uses the tag SpeedPattern_Set, the same one SetSpeedPattern uses, so its entries
                // can be told apart only by the exception text.
                Log.Add(new LogInfo(axisName, "SpeedPattern_Set", ex));
            }
        }

        /// <summary>
        /// 축의 구동 Speed 패턴을 Get 합니다.(SlaveNode Type 전용)
        /// </summary>
        public override void GetSpeedPattern_T()
        {
            // Reads the pattern in raw device form. Unlike GetSpeedPattern, slots 1 and 2 are not
            // converted, and slot 4 is also refreshed with the maximum speed. Each of the three
            // reads writes its own ALL-level log entry.
            try
            {
                // Init speed goes into slot 3, the same slot GetSpeedPattern and both setters use
                // for it.
                errorCode = SafeNativeMethods.PmSxGetOptIniSpeed(motInfo.ID, info.nodeID, ID, ref axisSpeed[3]);
                // Logged at ALL level, which marks routine reads, unlike the CMD entry
                // GetSpeedPattern writes for the same data.
                Log.Add(new LogInfo(axisName, "PmSxGetOptIniSpeed", string.Format(
                    "deviceID = {0}. nodeID = {1}. initSpeed = {2}",
                    motInfo.ID, ID, axisSpeed[3]),
                    errorCode, LogLevel.ALL));

                // Work speed, accel and decel fill slots 0 to 2 with no conversion. After this
                // method, slots 1 and 2 hold the device's own values, which SetSpeedPattern_T
                // expects and SetSpeedPattern does not.
                errorCode = SafeNativeMethods.PmCfgGetSpeedPattern_T(motInfo.ID, info.nodeID, ID, ref axisSpeedMode,
                    ref axisSpeed[0], ref axisSpeed[1], ref axisSpeed[2]);

                // The labels call slots 1 and 2 accelTime and decelTime, matching the unconverted
                // values now stored there.
                Log.Add(new LogInfo(axisName, "CfgGetSpeedPattern_T", string.Format(
                    "deviceID = {0}. nodeID = {1}. speedMode = {2}. workSpeed = {3}. accelTime = {4}. decelTime = {5}",
                    motInfo.ID, info.nodeID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2]),
                    errorCode, LogLevel.ALL));

                // The speed range comes back as an int through the shared tempInt scratch field.
                // MaxSpeed, Input_Ratio and the home getters use the same field, so its value
                // means something only right after each call.
                errorCode = SafeNativeMethods.PmCfgGetSpeedRange(motInfo.ID, info.nodeID, ID, ref tempInt);
                // Widening int to double is exact, so slot 4 holds a whole number after this read.
                axisSpeed[4] = tempInt;

                // Logged under the label maxPPS, the same name MaxSpeed uses for slot 4.
                Log.Add(new LogInfo(axisName, "PmCfgGetSpeedRange", string.Format(
                    "deviceID = {0}. nodeID = {1}. maxPPS = {2}",
                    motInfo.ID, info.nodeID, axisSpeed[4]), errorCode, LogLevel.ALL));
            }
            catch (Exception ex)
            {
                // Tagged GetSpeedPattern_T. A throw in the first read leaves slots 0 to 2 and 4
                // with their previous contents.
                Log.Add(new LogInfo(axisName, "GetSpeedPattern_T", ex));
            }
        }

        /// <summary>
        /// 축의 구동 Speed 패턴을 Apply 합니다.(SlaveNode Type 전용)
        /// </summary>
        public override void SetSpeedPattern_T()
        {
            // Counterpart of GetSpeedPattern_T: slots 1 and 2 go to the device exactly as cached,
            // with no rate conversion, and slot 4 is written as the speed range. All three writes
            // run in a fixed order: init speed, pattern, range.
            try
            {
                // Init speed from slot 3 is written first. Its return code is logged in the next
                // entry before being replaced.
                errorCode = SafeNativeMethods.PmSxSetOptIniSpeed(motInfo.ID, info.nodeID, ID, axisSpeed[3]);
                // Logged at CMD level with the init speed alone, so each of the three writes has
                // its own trace line.
                Log.Add(new LogInfo(axisName, "PmSxSetOptIniSpeed", string.Format(
                    "deviceID = {0}. nodeID = {1}. initSpeed = {2}",
                    motInfo.ID, ID, axisSpeed[3]), errorCode, LogLevel.CMD));

                // Values go out unchanged: work speed 10000 with 0.5 and 0.25 in slots 1 and 2
                // sends exactly those numbers.
                errorCode = SafeNativeMethods.PmCfgSetSpeedPattern_T(motInfo.ID, info.nodeID, ID,
                    axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2]);

                // The pattern write is logged with the unconverted slot values, which here are
                // also the values sent.
                Log.Add(new LogInfo(axisName, "PmCfgSetSpeedPattern", string.Format(
                    "deviceID = {0}. nodeID = {1}. speedMode = {2}. workSpeed = {3}. accelTime = {4}. decelTime = {5}",
                    motInfo.ID, info.nodeID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2]),
                    errorCode, LogLevel.CMD));

                // Slot 4 is truncated toward zero for the int range argument: 50000.9 is sent as
                // 50000. The cached slot keeps its fractional part.
                errorCode = SafeNativeMethods.PmCfgSetSpeedRange(motInfo.ID, info.nodeID, ID, (int)axisSpeed[4]);
                // Only the last return code, from the range write, is held in errorCode after this
                // entry.
                Log.Add(new LogInfo(axisName, "PmCfgSetSpeedRange", string.Format(
                    "deviceID = {0}. nodeID = {1}. maxPPS = {2}",
                    motInfo.ID, info.nodeID, axisSpeed[4]), errorCode, LogLevel.CMD));

                // As in the other speed setters, the app mode is copied whatever the three return
                // codes were.
                appSpeedMode = axisSpeedMode;

                // Six slots copied, 0 to 5, including slot 4, which this method has just written
                // to the device as the range.
                for (int i = 0; i < 6; i++)
                {
                    appSpeed[i] = axisSpeed[i];
                }

                // Called with no check on Axes.Axis, unlike SetSpeedPattern and SetSpeedRatio. If
                // that collection is not ready, the exception is caught and logged below.
                Axes.AxisSpeedChange();
            }
            catch (Exception ex)
            {
                // Tagged SetSpeedPattern_T. A throw from the notification happens after appSpeed
                // was fully copied.
                Log.Add(new LogInfo(axisName, "SetSpeedPattern_T", ex));
            }
        }

        // SpeedMode, WorkSpeed, AccelTime, DecelTime, InitSpeed 및 EndSpeed (총 6개)는 부모로 부터 상속받습니다.

        /// <summary>
        /// 축의 최대 Speed (Hz Unit)
        /// </summary>
        public override double MaxSpeed
        {
            // Reads the range from the device on every access. There is no change detection, so
            // each read writes an ALL-level entry.
            get
            {
                try
                {
                    // Goes through tempInt because the native call returns an int while slot 4 is
                    // a double.
                    errorCode = SafeNativeMethods.PmCfgGetSpeedRange(motInfo.ID, info.nodeID, ID, ref tempInt);
                    // Slot 4 is the same slot GetSpeedPattern_T and SetSpeedPattern_T use for the
                    // range, so this getter keeps them in step.
                    axisSpeed[4] = tempInt;

                    Log.Add(new LogInfo(axisName, "PmCfgGetSpeedRange", string.Format(
                        "deviceID = {0}. nodeID = {1}. maxPPS = {2}",
                        motInfo.ID, info.nodeID, axisSpeed[4]), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    // After an exception the getter still returns slot 4, which then holds the
                    // last value read or set.
                    Log.Add(new LogInfo(axisName, "MaxSpeed_Get", ex));
                }

                // Returns the cached slot, not tempInt, so the result is the widened int from the
                // read, or the cache when the read threw.
                return axisSpeed[4];
            }
            // The device gets the value truncated to int, while the cache keeps the full double on
            // success. Setting 1500.6 sends 1500 and stores 1500.6 until the next read replaces it
            // with 1500.
            set
            {
                try
                {
                    // A cast from double outside int range does not throw in unchecked C#; the
                    // result is then unspecified.
                    errorCode = SafeNativeMethods.PmCfgSetSpeedRange(motInfo.ID, info.nodeID, ID, (int)value);
                    // The entry is labelled with the getter's call name although it follows the
                    // set call; its errorCode is the set result.
                    Log.Add(new LogInfo(axisName, "PmCfgGetSpeedRange", string.Format(
                        "deviceID = {0}. nodeID = {1}. maxPPS = {2}",
                        motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));
                        
                    // Slot 4 changes only when the device accepted the range, so a rejected value
                    // never reaches the cache.
                    if (errorCode == 0)
                        axisSpeed[4] = value;
                }
                catch (Exception ex)
                {
                    // Tagged MaxSpeed_Set. The cache is untouched when the native call throws.
                    Log.Add(new LogInfo(axisName, "MaxSpeed_Set", ex));
                }
            }
        }

        /// <summary>
        /// 축의 최소 Speed (Hz Unit)
        /// </summary>
        [Browsable(false)]
        public override double MinSpeed
        {
            // No field or device call backs this getter, and the empty constructor does not assign
            // it, so it always returns the double default 0.
            get;
        }

        /// <summary>
        /// ServoOn State를 Get 합니다.
        /// </summary>
        public override bool IsServoOn
        {
            // Polls the servo-on state on every read and keeps the previous state in slot 1 for
            // the change log.
            get
            {
                // Slot 1 takes the old state before the read, so the log line below can print old
                // and new.
                servoOnState[1] = servoOnState[0];
                // Uses NodeID, which returns info.nodeID, the same node the configuration calls
                // use. The device reports 1 for on; any other value counts as off.
                errorCode = SafeNativeMethods.PmGnGetServoOn(motInfo.ID, NodeID, ID, ref tempServoOn);


                // Logs only when the read differs from the cache, so steady polling adds nothing
                // to the log. The entry is written before the cache check below, so a failed read
                // that returned a different value is still logged.
                if (servoOnState[0] != (tempServoOn == 1))
                    Log.Add(new LogInfo(axisName, "PmGnGetServoOn", string.Format(
                        "deviceID : {0}. nodeID : {1}. axisID : {2}. isOn : {3} → {4}",
                        motInfo.ID, NodeID, ID, servoOnState[1], tempServoOn == 1),
                        errorCode, LogLevel.ALL));

                // On a non-zero code the cache keeps its last state, so a failed read returns the
                // previous value rather than false.
                if (errorCode == 0)
                    servoOnState[0] = tempServoOn == 1;
                // Callers therefore always get the last successfully read or written state, which
                // is false before any success.
                return servoOnState[0];
            }
            // Sends 1 for true and 0 for false. There is no try/catch here, so an exception from
            // the native call or Log.Add reaches the caller.
            set
            {
                // The return code is stored in the shared field before logging, so the entry
                // carries this write's result.
                errorCode = SafeNativeMethods.PmGnSetServoOn(motInfo.ID, NodeID, ID, (value ? 1 : 0));
                // Logged at CMD level on every write, whatever the outcome, with the requested
                // state.
                Log.Add(new LogInfo(axisName, "PmGnSetServoOn", string.Format(
                    "deviceID : {0}. nodeID : {1} axisID : {2}. isOn : {3}",
                    motInfo.ID, NodeID, ID, value),
                    errorCode, LogLevel.CMD));

                // History shifts only on success: slot 1 gets the old state and slot 0 the
                // requested one. A rejected write leaves both unchanged.
                if (errorCode == 0)
                {
                    // Saving the old state first keeps slot 1 as the value before the latest
                    // accepted change, the same meaning the getter gives it.
                    servoOnState[1] = servoOnState[0];
                    servoOnState[0] = value;
                }
            }
        }

        /// <summary>
        /// MIO 상태 정보를 Get 합니다.
        /// </summary>
        public override int MioState
        {
            // Returns the raw MIO status word from the device. No bits are decoded here, and every
            // read writes an ALL-level entry.
            get
            {
                try
                {
                    // The axis ID is cast to int for this call. The result lands directly in the
                    // mioState field.
                    errorCode = SafeNativeMethods.PmStReadMIOStatus(motInfo.ID, info.nodeID, (int)ID, ref mioState);
                    Log.Add(new LogInfo(axisName, "PmStReadMIOStatus", string.Format(
                        "deviceID = {0}. nodeID = {1}. mioState = {2}",
                        motInfo.ID, info.nodeID, mioState), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    // After an exception the getter returns the previous mioState.
                    Log.Add(new LogInfo(axisName, "MioState_Get", ex));
                }

                // The returned value is whatever the last read left in mioState.
                return mioState;
            }
        }

        /// <summary>
        /// 모터의 상태 정보를 Get 합니다.
        /// </summary>
        public override int MotorState
        {
            // Reads the motion state into slot 1 of motorState. Slot 0 is not touched by this
            // getter.
            get
            {
                try
                {
                    // The state is written by reference into slot 1 before the code is checked
                    // below.
                    errorCode = SafeNativeMethods.PmStReadMotionState(motInfo.ID, info.nodeID, (int)ID, ref motorState[1]);
                    // Logged at ALL level on every poll with the value read, before any error
                    // substitution.
                    Log.Add(new LogInfo(axisName, "PmStReadMIOStatus", string.Format(
                        "deviceID = {0}. nodeID = {1}. motorState = {2}",
                        motInfo.ID, info.nodeID, motorState[1]), errorCode, LogLevel.ALL));

                    // On a failed read the return code itself is stored and returned, so the
                    // caller receives the error code in place of a state value. The log line above
                    // still shows the value read before this substitution.
                    if (errorCode != 0)
                        motorState[1] = errorCode;
                }
                catch (Exception ex)
                {
                    // Exceptions are logged and the getter falls through to return slot 1 as it
                    // stands.
                    Log.Add(new LogInfo(axisName, "MioState_Get", ex));
                }

                // The result is either the device state or, after a failed call, that call's
                // return code.
                return motorState[1];
            }
        }

        /// <summary>
        /// 축의 단위 거리를 Get or Set (pulse/)
        /// </summary>
        public override double UnitDistance
        {
            // Same change-detecting read as the other config getters, applied to the unit
            // distance.
            get
            {
                try
                {
                    // A local holds the return code, so the shared errorCode field keeps the
                    // result of whatever call ran before.
                    int errorcode = 0;

                    // The old value moves to slot 1 so the comparison below can detect a change
                    // made outside this object.
                    unitDistance[1] = unitDistance[0];
                    // The device writes the current distance straight into slot 0 by reference.
                    errorcode = SafeNativeMethods.PmCfgGetUnitDist(motInfo.ID, info.nodeID, ID, ref unitDistance[0]);

                    // A SETUPCHANGE entry is written only when the value moved since the last
                    // read. For example, 0.01 then 0.02 logs one line; repeated 0.02 logs nothing.
                    if (unitDistance[1] != unitDistance[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetUnitDist", string.Format(
                            "deviceID = {0}. nodeID = {1}. unitDistance[0] = {2} → {3}",
                            motInfo.ID, info.nodeID, unitDistance[1], unitDistance[0]), errorcode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    // Tagged UnitDistance_Get. Slot 0 keeps whatever the call wrote before the
                    // throw.
                    Log.Add(new LogInfo(axisName, "UnitDistance_Get", ex));
                }

                // Returns slot 0, the device value after a successful read.
                return unitDistance[0];
            }
            // Writes the distance and caches it only if the device accepts it.
            set
            {
                try
                {
                    // The value goes out as a double, with no truncation, unlike MaxSpeed.
                    errorCode = SafeNativeMethods.PmCfgSetUnitDist(motInfo.ID, info.nodeID, ID, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetUnitDist", string.Format(
                        "deviceID = {0}. nodeID = {1}. unitDistance[0] = {2}",
                        motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));

                    // A non-zero code leaves the cached distance unchanged; the next get reads the
                    // device again in any case.
                    if (errorCode == 0)
                        unitDistance[0] = value;
                }
                catch (Exception ex)
                {
                    // Tagged UnitDistance_Set. The cache is not updated after an exception.
                    Log.Add(new LogInfo(axisName, "UnitDistance_Set", ex));
                }
            }
        }

        /// <summary>
        /// 축의 단위량 속도를 Get or Set (pulse/sec)
        /// </summary>
        public override double UnitSpeed
        {
            // Change-detecting read of the unit speed, stored in the two-slot unitSpeed cache.
            get
            {
                try
                {
                    // Slot 1 keeps the previous read so only real changes are logged.
                    unitSpeed[1] = unitSpeed[0];

                    // Unlike UnitDistance, this getter stores its return code in the shared
                    // errorCode field.
                    errorCode = SafeNativeMethods.PmCfgGetUnitSpeed(motInfo.ID, info.nodeID, ID, ref unitSpeed[0]);

                    // The old and new values are printed with an arrow, for example 1000 → 2000,
                    // only when they differ.
                    if (unitSpeed[1] != unitSpeed[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetUnitSpeed", string.Format(
                            "deviceID = {0}. nodeID = {1}. unitSpeed[0] = {2} → {3}",
                            motInfo.ID, info.nodeID, unitSpeed[1], unitSpeed[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    // The tag reads UniSpeed_Get, which is the text to search for in the log.
                    Log.Add(new LogInfo(axisName, "UniSpeed_Get", ex));
                }

                // Returns slot 0 whether the read succeeded or not.
                return unitSpeed[0];
            }
            // Writes the unit speed and updates the cache only on success.
            set
            {
                try
                {
                    // The value is sent as a double, as given.
                    errorCode = SafeNativeMethods.PmCfgSetUnitSpeed(motInfo.ID, info.nodeID, ID, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetUnitSpeed", string.Format(
                        "deviceID = {0}. nodeID = {1}. unitSpeed[0] = {2}",
                        motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));

                    // Slot 0 follows the device only on code 0.
                    if (errorCode == 0) 
                        unitSpeed[0] = value;
                }
                catch (Exception ex)
                {
                    // Tagged UniSpeed_Set, matching the getter's tag spelling.
                    Log.Add(new LogInfo(axisName, "UniSpeed_Set", ex));
                }
            }
        }

        /// <summary>
        /// 축의 Command Posiiton 정보를 Get or Set 합니다.
        /// </summary>
        public override double CommandPosition
        {
            // Source 0 selects the command position. FeedbackPosition uses source 1 with the same
            // call pair.
            get
            {
                try
                {
                    // The position is written directly into the commandPosition field by
                    // reference.
                    errorCode = SafeNativeMethods.PmStGetPosition(motInfo.ID, info.nodeID, ID, 0,
                        ref commandPosition);

                    // Logged at ALL level on every read, so frequent polling produces one entry
                    // per call.
                    Log.Add(new LogInfo(axisName, "StGetPosition", string.Format(
                        "deviceID = {0}. axisID = {1}. source : 0. commandPosition = {2}",
                        motInfo.ID, info.nodeID, commandPosition), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    // After an exception the last cached position is returned.
                    Log.Add(new LogInfo(axisName, "commandPosition_Get", ex));
                }

                // No change detection: the returned value is simply the latest read.
                return commandPosition;
            }
            // Writes a new command position for source 0 and caches it only on success.
            set
            {
                try
                {
                    // Source 0 again selects command, so this leaves the feedback position
                    // untouched.
                    errorCode = SafeNativeMethods.PmStSetPosition(motInfo.ID, info.nodeID, ID, 0, value);
                    Log.Add(new LogInfo(axisName, "PmStSetPosition", string.Format(
                        "deviceID = {0}. nodeID = {1}. source : 0. commandPosition = {2}",
                        motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));

                    // The cached field follows only on code 0, and the next get replaces it with
                    // the device value anyway.
                    if (errorCode == 0)
                        commandPosition = value;
                }
                catch (Exception ex)
                {
                    // Tagged commandPosition_Set. The cache is unchanged after a throw.
                    Log.Add(new LogInfo(axisName, "commandPosition_Set", ex));
                }
            }
        }

        /// <summary>
        /// 축의 FeedBack Posiiton 정보를 Get or Set 합니다.
        /// </summary>
        public override double FeedbackPosition
        {
            // Reads source 1, the feedback position, through the same call CommandPosition uses
            // with source 0.
            get
            {
                try
                {
                    // The result lands directly in the feedbackPosition field.
                    errorCode = SafeNativeMethods.PmStGetPosition(motInfo.ID, info.nodeID, ID, 1,
                        ref feedbackPosition);

                    Log.Add(new LogInfo(axisName, "StGetPosition", string.Format(
                        "deviceID = {0}. nodeID = {1}. source : 1. feedbackPosition = {2}",
                        motInfo.ID, info.nodeID, feedbackPosition), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    // An exception leaves feedbackPosition at its last value, which is then
                    // returned.
                    Log.Add(new LogInfo(axisName, "feedbackPosition_Get", ex));
                }

                // Returns the latest read, or the cached value after a failure.
                return feedbackPosition;
            }
            // Writes the feedback position for source 1 and caches it only when accepted.
            set
            {
                try
                {
                    // Only source 1 is affected. The command position is a separate value set
                    // through CommandPosition.
                    errorCode = SafeNativeMethods.PmStSetPosition(motInfo.ID, info.nodeID, ID, 1, value);
                    Log.Add(new LogInfo(axisName, "PmStSetPosition", string.Format(
                        "deviceID = {0}. nodeID = {1}. source : 1. feedbackPosition = {2}",
                        motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));

                    // A rejected write leaves the cached feedback position as it was.
                    if (errorCode == 0)
                        feedbackPosition = value;
                }
                catch (Exception ex)
                {
                    // Tagged feedbackPosition_Set.
                    Log.Add(new LogInfo(axisName, "feedbackPosition_Set", ex));
                }
            }
        }

        /// <summary>
        /// 축의 Command Counter 정보를 Get or Set 합니다.
        /// </summary>
        public override int CommandCount
        {
            // Source 0 selects the command counter, an int. The positions above use doubles from a
            // separate call pair.
            get
            {
                try
                {
                    // The node ID is cast to int for this call; the count is written by reference
                    // into commandCount.
                    errorCode = SafeNativeMethods.PmStGetCount(motInfo.ID, (int)info.nodeID, ID, 0, ref commandCount);
                    Log.Add(new LogInfo(axisName, "PmStGetCount", string.Format(
                        "deviceID = {0}. nodeID = {1}. source : 0. commandCount = {2}",
                        motInfo.ID, info.nodeID, commandCount), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    // After a throw, the last cached count is returned.
                    Log.Add(new LogInfo(axisName, "commandCount_Get", ex));
                }

                // Returns the count as last read or accepted.
                return commandCount;
            }
            // Sets the command counter for source 0 and caches the value on success.
            set
            {
                try
                {
                    // Source 0 is passed, so the feedback counter is untouched.
                    errorCode = SafeNativeMethods.PmStSetCount(motInfo.ID, (int)info.nodeID, ID, 0, value);
                    Log.Add(new LogInfo(axisName, "PmStSetCount", string.Format(
                        "deviceID = {0}. nodeID = {1}. source : 0. commandCount = {2}",
                        motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));

                    // The cached count follows only a successful write.
                    if (errorCode == 0)
                        commandCount = value;
                }
                catch (Exception ex)
                {
                    // Tagged commandCount_Set.
                    Log.Add(new LogInfo(axisName, "commandCount_Set", ex));
                }
            }
        }

        /// <summary>
        /// 축의 FeedBack Counter 정보를 Get or Set 합니다.
        /// </summary>
        public override int FeedbackCount
        {
            // Source 1 selects the feedback counter on the same call pair CommandCount uses.
            get
            {
                try
                {
                    // The feedback count lands directly in the feedbackCount field.
                    errorCode = SafeNativeMethods.PmStGetCount(motInfo.ID, (int)info.nodeID, ID, 1, ref feedbackCount);
                    Log.Add(new LogInfo(axisName, "PmStGetCount", string.Format(
                        "deviceID = {0}. nodeID = {1}. source : 1. feedbackCount = {2}",
                        motInfo.ID, info.nodeID, feedbackCount), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "feedbackCount_Get", ex));
                }

                // Returns the latest read, or the old value when the read threw.
                return feedbackCount;
            }
            // Writes the feedback counter for source 1, caching it on success.
            set
            {
                try
                {
                    // Only the feedback counter is changed by this source number.
                    errorCode = SafeNativeMethods.PmStSetCount(motInfo.ID, (int)info.nodeID, ID, 1, value);
                    Log.Add(new LogInfo(axisName, "PmStSetCount", string.Format(
                        "deviceID = {0}. nodeID = {1}. source : 1. feedbackCount = {2}",
                        motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));

                    // A rejected value is not cached.
                    if (errorCode == 0)
                        feedbackCount = value;
                }
                catch (Exception ex)
                {
                    // Tagged feedbackCount_Set.
                    Log.Add(new LogInfo(axisName, "feedbackCount_Set", ex));
                }
            }
        }

        /// <summary>
        /// 축의 Command Speed 정보를 Get 합니다. (unit : unit/sec)
        /// </summary>
        public override double CommandSpeed
        {
            // Read-only: the command speed for source 0, read fresh on each access.
            get
            {
                try
                {
                    // The speed is written into the commandSpeed field by reference.
                    errorCode = SafeNativeMethods.PmStGetSpeed(motInfo.ID, info.nodeID, ID, 0, ref commandSpeed);
                    Log.Add(new LogInfo(axisName, "PmStGetSpeed", string.Format(
                        "deviceID = {0}. nodeID = {1}. source : 0. commandSpeed = {2}",
                        motInfo.ID, info.nodeID, commandSpeed), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    // Exceptions leave the previous speed in place, and that value is returned.
                    Log.Add(new LogInfo(axisName, "commandSpeed_Get", ex));
                }

                // No change detection, so each call writes an ALL-level entry.
                return commandSpeed;
            }
        }

        /// <summary>
        /// 축의 FeedBack Speed 정보를 Get 합니다. (unit : unit/sec)
        /// </summary>
        public override double FeedbackSpeed
        {
            // Read-only feedback speed, source 1 on the same call CommandSpeed uses.
            get
            {
                try
                {
                    // The feedbackSpeed field receives the device value directly.
                    errorCode = SafeNativeMethods.PmStGetSpeed(motInfo.ID, info.nodeID, ID, 1, ref feedbackSpeed);
                    Log.Add(new LogInfo(axisName, "PmStGetSpeed", string.Format(
                        "deviceID = {0}. nodeID = {1}. source : 1. feedbackSpeed = {2}",
                        motInfo.ID, info.nodeID, feedbackSpeed), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "feedbackSpeed_Get", ex));
                }

                // Returns the last read, or the previous value after a throw.
                return feedbackSpeed;
            }
        }

        /// <summary>
        /// 축의 필터 적용 설정 값을 Get or Set 합니다.
        /// </summary>
        public override int Filter_Enable
        {
            // Change-detecting read of the filter setting, using the two-slot filter_Enable cache.
            get
            {
                try
                {
                    // Slot 1 saves the old setting so a change can be reported.
                    filter_Enable[1] = filter_Enable[0];
                    // The device writes the current setting into slot 0 by reference.
                    errorCode = SafeNativeMethods.PmCfgGetFilter(motInfo.ID, info.nodeID, ID, ref filter_Enable[0]);

                    // Logs at SETUPCHANGE only when the setting differs from the previous read.
                    if (filter_Enable[1] != filter_Enable[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetFilter", string.Format(
                            "deviceID = {0}. nodeID = {1}. enable = {2} → {3}",
                            motInfo.ID, info.nodeID, filter_Enable[1], filter_Enable[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "FilterEnable_Get", ex));
                }

                // Slot 0 is returned whether or not the read succeeded.
                return filter_Enable[0];
            }
            // Writes the filter setting and caches it when the device accepts it.
            set
            {
                try
                {
                    // The int value is passed as given; the accepted range is decided by the
                    // native call.
                    errorCode = SafeNativeMethods.PmCfgSetFilter(motInfo.ID, info.nodeID, ID, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetFilter", string.Format(
                        "deviceID = {0}. nodeID = {1}. enable = {2}",
                        motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));

                    // The cache changes only on code 0.
                    if (errorCode == 0)
                        filter_Enable[0] = value;
                }
                catch (Exception ex)
                {
                    // Tagged FilterEnable_Set.
                    Log.Add(new LogInfo(axisName, "FilterEnable_Set", ex));
                }
            }
        }

        /// <summary>
        /// Encoder side의 AB 필터 적용 설정 값을 Get or Set 합니다.
        /// </summary>
        public override int Filter_Enable_Enc
        {
            // Selector 0 on PmCfgGetFilterAB picks the encoder side. Filter_Enable_PAPB uses
            // selector 1 on the same call pair.
            get
            {
                try
                {
                    // The previous encoder filter value moves to slot 1 before the read.
                    filter_Enable_Enc[1] = filter_Enable_Enc[0];
                    // The device writes the encoder-side setting into slot 0.
                    errorCode = SafeNativeMethods.PmCfgGetFilterAB(motInfo.ID, info.nodeID, ID, 0, ref filter_Enable_Enc[0]);

                    // A SETUPCHANGE entry is written only on an actual change.
                    if (filter_Enable_Enc[1] != filter_Enable_Enc[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetFilterAB", string.Format(
                            "deviceID = {0}. nodeID = {1}. enable = {2} → {3}",
                            motInfo.ID, info.nodeID, filter_Enable_Enc[1], filter_Enable_Enc[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "Encoder Filter Get", ex));
                }

                // Returns slot 0, possibly stale if the call threw.
                return filter_Enable_Enc[0];
            }
            // Writes the encoder-side filter via selector 0 and caches it on success.
            set
            {
                try
                {
                    // Selector 0 must match the getter's selector, or the two would address
                    // different filters.
                    errorCode = SafeNativeMethods.PmCfgSetFilterAB(motInfo.ID, info.nodeID, ID, 0, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetFilterAB", string.Format(
                        "deviceID = {0}. nodeID = {1}. enable = {2}",
                        motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));

                    // A non-zero code keeps the old cached setting.
                    if (errorCode == 0)
                        filter_Enable_Enc[0] = value;
                }
                catch (Exception ex)
                {
                    // Tagged Encoder Filter Set.
                    Log.Add(new LogInfo(axisName, "Encoder Filter Set", ex));
                }
            }
        }

        /// <summary>
        /// Pulse side의 AB 필터 적용 설정 값을 Get or Set 합니다.
        /// </summary>
        public override int Filter_Enable_PAPB
        {
            // Selector 1 on the AB filter call pair picks the pulse side.
            get
            {
                try
                {
                    // The previous pulse-side value moves to slot 1.
                    filter_Enable_PAPB[1] = filter_Enable_PAPB[0];
                    // The read fills slot 0 of filter_Enable_PAPB.
                    errorCode = SafeNativeMethods.PmCfgGetFilterAB(motInfo.ID, info.nodeID, ID, 1, ref filter_Enable_PAPB[0]);

                    // Logs only when the pulse-side setting changed since the last read.
                    if (filter_Enable_PAPB[1] != filter_Enable_PAPB[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetFilterAB", string.Format(
                            "deviceID = {0}. nodeID = {1}. enable = {2} → {3}",
                            motInfo.ID, info.nodeID, filter_Enable_PAPB[1], filter_Enable_PAPB[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "PAPB Filter Get", ex));
                }

                // Returns the cached slot 0.
                return filter_Enable_PAPB[0];
            }
            // Writes the pulse-side filter with selector 1 and caches it on success.
            set
            {
                try
                {
                    // Same call as the encoder setter with selector 1.
                    errorCode = SafeNativeMethods.PmCfgSetFilterAB(motInfo.ID, info.nodeID, ID, 1, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetFilterAB", string.Format(
                        "deviceID = {0}. nodeID = {1}. enable = {2}",
                        motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));

                    // The cache follows only an accepted write.
                    if (errorCode == 0)
                        filter_Enable_PAPB[0] = value;
                }
                catch (Exception ex)
                {
                    // Tagged PAPB Filter Set.
                    Log.Add(new LogInfo(axisName, "PAPB Filter Set", ex));
                }
            }
        }

        /// <summary>
        /// ALARM 신호의 레벨을 선택합니다. (상수 참고)
        /// </summary>
        public override int Alarm_Logic
        {
            // MIO property 0, labelled PM_ALM_LOGIC in the log. The MIO-backed properties below
            // share this pattern and differ only in property number and cache array.
            get
            {
                try
                {
                    // Slot 1 keeps the previous alarm logic for the change check.
                    logic_Alarm[1] = logic_Alarm[0];
                    // Reads property 0 into slot 0 and stores the code in the shared errorCode.
                    errorCode = SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 0, ref logic_Alarm[0]);

                    // The change entry prints the property label with old → new values.
                    if (logic_Alarm[1] != logic_Alarm[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format(
                            "deviceID = {0}. nodeID = {1}. propID = PM_ALM_LOGIC. propVal = {2} → {3}",
                            motInfo.ID, info.nodeID, logic_Alarm[1], logic_Alarm[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch(Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(Alarm_Logic)", ex));
                }

                // Returns slot 0 after success or failure alike.
                return logic_Alarm[0];
            }
            // Writes property 0 and updates the cache only when accepted.
            set
            {
                try
                {
                    // The number 0 must match the getter's property number so that both address
                    // the same setting.
                    errorCode = SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 0, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format(
                        "deviceID = {0}. nodeID = {1}. propID = PM_ALM_LOGIC. propVal = {2}",
                        motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));

                    // A rejected write leaves slot 0 unchanged.
                    if (errorCode == 0)
                        logic_Alarm[0] = value;
                }
                catch(Exception ex)
                {
                    // Tagged MioState_Set(Alarm_Logic).
                    Log.Add(new LogInfo(axisName, "MioState_Set(Alarm_Logic)", ex));
                }
            }
        }

        /// <summary>
        /// ALARM 신호가 입력되었을때 모터의 동작 설정 값을 Get or Set 합니다.
        /// </summary>
        public override int Alarm_StopMode
        {
            // MIO property 1, labelled PM_ALM_MODE.
            get
            {
                try
                {
                    // A local receives the code, so errorCode is not changed by this getter.
                    int errorcode = 0;
                    // The previous alarm mode moves to slot 1 before the read.
                    mode_Alarm[1] = mode_Alarm[0];
                    // Property 1 is read into slot 0 of mode_Alarm.
                    errorcode = SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 1, ref mode_Alarm[0]);

                    // Logs only on a change, with the local return code.
                    if (mode_Alarm[1] != mode_Alarm[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format(
                            "deviceID = {0}. nodeID = {1}. propID = PM_ALM_MODE. propVal = {2} → {3}",
                            motInfo.ID, info.nodeID, mode_Alarm[1], mode_Alarm[0]), errorcode, LogLevel.SETUPCHANGE));
                }
                catch(Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(ALM_MODE)", ex));
                }

                // Returns slot 0.
                return mode_Alarm[0];
            }
            // Writes property 1 and caches it on success.
            set
            {
                try
                {
                    // This write stores its code in the shared field, unlike the getter.
                    errorCode = SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 1, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format(
                        "deviceID = {0}. nodeID = {1}. propID = PM_ALM_MODE. propVal = {2}",
                        motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));

                    // The cache changes only on code 0.
                    if (errorCode == 0)
                        mode_Alarm[0] = value;
                }
                catch (Exception ex)
                {
                    // Tagged MioState_Set(ALM_MODE).
                    Log.Add(new LogInfo(axisName, "MioState_Set(ALM_MODE)", ex));
                }
            }
        }
        /// <summary>
        /// CMP 신호의 레벨을 선택합니다. (상수 참고)
        /// </summary>
        public override int CMP_Logic
        {
            // MIO property 2, labelled PM_CMP_LOGIC.
            get
            {
                try
                {
                    // Local return code; the shared errorCode field is left as it was.
                    int errorcode = 0;
                    // Slot 1 holds the previous CMP logic.
                    logic_CMP[1] = logic_CMP[0];
                    // Reads property 2 into slot 0.
                    errorcode = SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 2, ref logic_CMP[0]);

                    // Change entry only when old and new differ.
                    if (logic_CMP[1] != logic_CMP[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format(
                            "deviceID = {0}. nodeID = {1}. propID = PM_CMP_LOGIC. propVal = {2} → {3}",
                            motInfo.ID, info.nodeID, logic_CMP[1], logic_CMP[0]), errorcode, LogLevel.SETUPCHANGE));
                }
                catch(Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(CMP_Logic)", ex));
                }

                // Returns the cached slot 0.
                return logic_CMP[0];
            }
            // Writes property 2, caching on success.
            set
            {
                try
                {
                    // Property number 2 matches the getter.
                    errorCode = SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 2, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format(
                        "deviceID = {0}. nodeID = {1}. propID = PM_CMP_LOGIC. propVal = {2}",
                        motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));

                    // Rejected values are not cached.
                    if (errorCode == 0)
                        logic_CMP[0] = value;
                }
                catch(Exception ex)
                {
                    // Tagged MioState_Set(cmCMP_LOGIC).
                    Log.Add(new LogInfo(axisName, "MioState_Set(cmCMP_LOGIC)", ex));
                }
            }
        }

        /// <summary>
        /// DRIVE READY 신호의 레벨을 선택합니다. (상수 참고)
        /// </summary>
        public override int DR_Logic
        {
            // MIO property 3, labelled PM_DR_LOGIC.
            get
            {
                try
                {
                    // The local code leaves errorCode untouched.
                    int errorcode = 0;
                    // The previous drive-ready logic moves to slot 1.
                    logic_DR[1] = logic_DR[0];
                    // Reads property 3 into slot 0.
                    errorcode = SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 3, ref logic_DR[0]);

                    // A SETUPCHANGE entry only on change.
                    if (logic_DR[1] != logic_DR[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format(
                            "deviceID = {0}. nodeID = {1}. propID = PM_DR_LOGIC. propVal = {2} → {3}",
                            motInfo.ID, info.nodeID, logic_DR[1], logic_DR[0]), errorcode, LogLevel.SETUPCHANGE));
                }
                catch(Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(DR_Logic)", ex));
                }

                // Returns slot 0.
                return logic_DR[0];
            }
            // Writes property 3 and caches it when accepted.
            set
            {
                
                try
                {
                    // Property 3, matching the getter.
                    errorCode = SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 3, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format(
                        "deviceID = {0}. nodeID = {1}. propID = PM_DR_LOGIC. propVal = {2}",
                        motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));

                    // The cache changes only on code 0.
                    if (errorCode == 0)
                        logic_DR[0] = value;
                }
                catch(Exception ex)
                {
                    // Tagged MioState_Set(cmDR_LOGIC).
                    Log.Add(new LogInfo(axisName, "MioState_Set(cmDR_LOGIC)", ex));
                }
            }
        }

        /// <summary>
        /// NEL(Negative End Limit)신호의 레벨을 선택합니다. (상수 참고)
        /// </summary>
        public override int EL_N_Logic
        {
            // MIO property 4, shared with EL_P_Logic: both limit logics read and write the same
            // number, so they always report the same device value.
            get
            {
                try
                {
                    // Slot 1 of the negative-limit cache keeps the previous value.
                    logic_NEL[1] = logic_NEL[0];
                    // Property 4 is read into logic_NEL only; logic_PEL is refreshed only by its
                    // own getter.
                    errorCode = SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 4, ref logic_NEL[0]);

                    // The log label is PM_EL_LOGIC, the same label EL_P_Logic uses.
                    if (logic_NEL[1] != logic_NEL[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format(
                            "deviceID = {0}. nodeID = {1}. propID = PM_EL_LOGIC. propVal = {2} → {3}",
                            motInfo.ID, info.nodeID, logic_NEL[1], logic_NEL[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch(Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(NEL_LOGIC)", ex));
                }

                // Returns slot 0 of the negative-limit cache.
                return logic_NEL[0];
            }
            // Writes property 4, which also changes the positive limit logic on the device.
            set
            {
                try
                {
                    // The entry below labels it NEL_LOGIC, while the getter's label is
                    // PM_EL_LOGIC.
                    errorCode = SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 4, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format(
                        "deviceID = {0}. nodeID = {1}. propID = NEL_LOGIC. propVal = {2}",
                        motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));

                    // On success both caches take the value, because property 4 covers both
                    // limits. Without the second assignment EL_P_Logic's cache would lag until its
                    // next read.
                    if (errorCode == 0)
                    {
                        logic_NEL[0] = value;
                        logic_PEL[0] = logic_NEL[0]; //상하한 Limit Logic을 동일하게 한다.
                    }
                }
                catch(Exception ex)
                {
                    // Tagged MioState_Set(NEL_LOGIC); neither cache changes after a throw.
                    Log.Add(new LogInfo(axisName, "MioState_Set(NEL_LOGIC)", ex));
                }
            }
        }

        /// <summary>
        /// PEL(Positive End Limit)신호의 레벨을 선택합니다. (상수 참고)
        /// </summary>
        public override int EL_P_Logic
        {
            // Reads the same property 4 as EL_N_Logic, into the positive-limit cache.
            get
            {
                try
                {
                    // Local return code; errorCode is not updated here.
                    int errorcode = 0;
                    // Slot 1 keeps the previous positive-limit logic.
                    logic_PEL[1] = logic_PEL[0];
                    // Property 4 fills logic_PEL slot 0 only.
                    errorcode = SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 4, ref logic_PEL[0]);

                    // Logs a change only for the positive cache, so the same device change can be
                    // logged once by each getter.
                    if (logic_PEL[1] != logic_PEL[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format(
                            "deviceID = {0}. nodeID = {1}. propID = PM_EL_LOGIC. propVal = {2} → {3}",
                            motInfo.ID, info.nodeID, logic_PEL[1], logic_PEL[0]), errorcode, LogLevel.SETUPCHANGE));
                }
                catch(Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(PEL_LOGIC)", ex));
                }

                // Returns slot 0.
                return logic_PEL[0];
            }
            // Writes the shared property 4, keeping both caches in step on success.
            set
            {
                try
                {
                    // Same property as the negative setter.
                    errorCode = SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 4, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format(
                        "deviceID = {0}. nodeID = {1}. propID = PM_EL_LOGIC. propVal = {2}",
                        motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));

                    // Both caches change together, mirroring EL_N_Logic's setter.
                    if (errorCode == 0)
                    {
                        logic_PEL[0] = value;
                        logic_NEL[0] = logic_PEL[0]; //상하한 Limit Logic을 동일하게 한다.
                    }
                }
                catch(Exception ex)
                {
                    // Tagged MioState_Set(PEL_LOGIC).
                    Log.Add(new LogInfo(axisName, "MioState_Set(PEL_LOGIC)", ex));
                }
            }
        }

        /// <summary>
        /// NEL, PEL 신호 ON일때 동작 모드를 선택합니다.
        /// </summary>
        public override int EL_StopMode
        {
            // MIO property 5, labelled PM_EL_MODE, covering both limit inputs.
            get
            {
                try
                {
                    // The local code keeps the shared errorCode unchanged.
                    int errorcode = 0;
                    // The previous stop mode moves to slot 1.
                    mode_EL[1] = mode_EL[0];
                    // Property 5 is read into slot 0.
                    errorcode = SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 5, ref mode_EL[0]);

                    // Change entry only when the mode moved.
                    if (mode_EL[1] != mode_EL[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format(
                            "deviceID = {0}. nodeID = {1}. propID = PM_EL_MODE. propVal = {2} → {3}",
                            motInfo.ID, info.nodeID, mode_EL[1], mode_EL[0]), errorcode, LogLevel.SETUPCHANGE));

                    // Returns from inside the try on the normal path. The return after the catch
                    // serves only the exception path.
                    return mode_EL[0];
                }
                catch(Exception ex)
                {
                    // Tagged MioState_Get(EL_MODE).
                    Log.Add(new LogInfo(axisName, "MioState_Get(EL_MODE)", ex));
                }

                // Reached only after a throw, returning whatever slot 0 holds.
                return mode_EL[0];
            }
            // Writes property 5 and caches it on success.
            set
            {
                try
                {
                    // Property 5, matching the getter.
                    errorCode = SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 5, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format(
                        "deviceID = {0}. nodeID = {1}. propID = PM_EL_MODE. propVal = {2}",
                        motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));

                    // A rejected mode is not cached.
                    if (errorCode == 0)
                        mode_EL[0] = value;
                }
                catch(Exception ex)
                {
                    // Tagged MioState_Set(EL_MODE).
                    Log.Add(new LogInfo(axisName, "MioState_Set(EL_MODE)", ex));
                }
            }
        }

        /// <summary>
        /// ERC 신호의 레벨을 선택합니다. (상수 참고)
        /// </summary>
        public override int ERC_Logic
        {
            // MIO property 6, labelled PM_ERC_LOGIC.
            get
            {
                try
                {
                    // The code goes to a local, not the shared field.
                    int errorcode = 0;
                    // Slot 1 keeps the previous ERC logic.
                    logic_ERC[1] = logic_ERC[0];
                    // Reads property 6 into slot 0.
                    errorcode = SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 6, ref logic_ERC[0]);

                    // Logs only a change.
                    if (logic_ERC[1] != logic_ERC[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format(
                            "deviceID = {0}. nodeID = {1}. propID = PM_ERC_LOGIC. propVal = {2} → {3}",
                            motInfo.ID, info.nodeID, logic_ERC[1], logic_ERC[0]), errorcode, LogLevel.SETUPCHANGE));
                }
                catch(Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(ERC_Logic)", ex));
                }

                // Returns slot 0.
                return logic_ERC[0];
            }
            // Writes property 6 and caches it on success.
            set
            {
                try
                {
                    // Property 6, matching the getter.
                    errorCode = SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 6, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format(
                        "deviceID = {0}. nodeID = {1}. propID = PM_ERC_LOGIC. propVal = {2}",
                        motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));

                    // The cache follows only code 0.
                    if (errorCode == 0)
                        logic_ERC[0] = value;
                }
                catch(Exception ex)
                {
                    // Tagged MioState_Set(cmERC_LOGIC).
                    Log.Add(new LogInfo(axisName, "MioState_Set(cmERC_LOGIC)", ex));
                }
            }
        }

        /// <summary>
        /// ERC 출력의 방향을 선택합니다. (상수 참고)
        /// </summary>
        public override int ERC_Out
        {
            // MIO property 7, labelled PM_ERC_OUT.
            get
            {
                try
                {
                    // Local return code.
                    int errorcode = 0;
                    // Slot 1 holds the previous ERC output setting.
                    out_ERC[1] = out_ERC[0];
                    // Reads property 7 into slot 0.
                    errorcode = SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 7, ref out_ERC[0]);

                    // A SETUPCHANGE entry only on change.
                    if (out_ERC[1] != out_ERC[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format(
                            "deviceID = {0}. nodeID = {1}. propID = PM_ERC_OUT. propVal = {2} → {3}",
                            motInfo.ID, info.nodeID, out_ERC[1], out_ERC[0]), errorcode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(ERC_OUT)", ex));
                }

                // Returns slot 0; the second semicolon is an empty statement.
                return out_ERC[0]; ;
            }
            // Writes property 7 and caches it when accepted.
            set
            {
                try
                {
                    // Property 7, matching the getter.
                    errorCode = SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 7, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format(
                        "deviceID = {0}. nodeID = {1}. propID = PM_ERC_OUT. propVal = {2}",
                        motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));

                    // Rejected values leave the cache as it was.
                    if (errorCode == 0)
                        out_ERC[0] = value;
                }
                catch (Exception ex)
                {
                    // Tagged MioState_Set(ERC_OUT).
                    Log.Add(new LogInfo(axisName, "MioState_Set(ERC_OUT)", ex));
                }
            }
        }

        /// <summary>
        /// EZ 입력 신호의 레벨을 선택합니다. (상수 참고)
        /// </summary>
        public override int EZ_Logic
        {
            // MIO property 8, labelled PM_EZ_LOGIC.
            get
            {
                try
                {
                    // Local return code.
                    int errorcode = 0;
                    // Slot 1 keeps the previous EZ logic.
                    logic_EZ[1] = logic_EZ[0];
                    // Reads property 8 into slot 0.
                    errorcode = SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 8, ref logic_EZ[0]);

                    // Logs only when the logic changed.
                    if (logic_EZ[1] != logic_EZ[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format(
                            "deviceID = {0}. nodeID = {1}. propID = PM_EZ_LOGIC. propVal = {2} → {3}",
                            motInfo.ID, info.nodeID, logic_EZ[1], logic_EZ[0]), errorcode, LogLevel.SETUPCHANGE));
                }
                catch(Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(EZ_Logic)", ex));
                }

                // Returns slot 0.
                return logic_EZ[0];
            }
            // Writes property 8, caching it on success.
            set
            {
                try
                {
                    // Property 8, matching the getter.
                    errorCode = SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 8, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format(
                        "deviceID = {0}. nodeID = {1}. propID = PM_EZ_LOGIC. propVal = {2}",
                        motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));

                    // The cache changes only on code 0.
                    if (errorCode == 0)
                        logic_EZ[0] = value;
                }
                catch(Exception ex)
                {
                    // Tagged MioState_Set(cmEZ_LOGIC).
                    Log.Add(new LogInfo(axisName, "MioState_Set(cmEZ_LOGIC)", ex));
                }
            }
        }

        /// <summary>
        /// INP 검출 기능을 설정 합니다. (Enable / Disable)
        /// </summary>
        public override int Inposition_Enable
        {
            // MIO property 9, the INP detection enable.
            get
            {
                try
                {
                    // Local return code.
                    int errorcode = 0;
                    // Slot 1 keeps the previous enable state.
                    enable_INP[1] = enable_INP[0];
                    // Reads property 9 into slot 0.
                    errorcode = SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 9, ref enable_INP[0]);

                    // The getter's label is INP_EN, while the setter logs PM_INP_EN; search for
                    // both.
                    if (enable_INP[1] != enable_INP[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format(
                            "deviceID = {0}. nodeID = {1}. propID = INP_EN. propVal = {2} → {3}",
                            motInfo.ID, info.nodeID, enable_INP[1], enable_INP[0]), errorcode, LogLevel.SETUPCHANGE));
                }
                catch(Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(INP_Enable)", ex));
                }

                // Returns slot 0.
                return enable_INP[0];
            }
            // Writes property 9 and caches it on success.
            set
            {
                try
                {
                    // Property 9, matching the getter.
                    errorCode = SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 9, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format(
                        "deviceID = {0}. nodeID = {1}. propID = PM_INP_EN. propVal = {2}",
                        motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));

                    // A rejected enable is not cached.
                    if (errorCode == 0)
                       enable_INP[0] = value;
                }
                catch(Exception ex)
                {
                    // Tagged MioState_Set(INP_Enable).
                    Log.Add(new LogInfo(axisName, "MioState_Set(INP_Enable)", ex));
                }
            }
        }

        /// <summary>
        /// INP 검출 신호의 레벨을 선택합니다. (상수 참고)
        /// </summary>
        public override int Inposition_Logic
        {
            // MIO property 10, labelled PM_INP_LOGIC.
            get
            {
                try
                {
                    // Local return code.
                    int errorcode = 0;
                    // Slot 1 holds the previous INP logic.
                    logic_INP[1] = logic_INP[0];
                    // Reads property 10 into slot 0.
                    errorcode = SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 10, ref logic_INP[0]);

                    // Logs only on change.
                    if (logic_INP[1] != logic_INP[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format(
                            "deviceID = {0}. nodeID = {1}. propID = PM_INP_LOGIC. propVal = {2} → {3}",
                            motInfo.ID, info.nodeID, logic_INP[1], logic_INP[0]), errorcode, LogLevel.SETUPCHANGE));
                }
                catch(Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(INP_LOGIC)", ex));
                }

                // Returns slot 0.
                return logic_INP[0];
            }
            // Writes property 10, caching on success.
            set
            {
                try
                {
                    // Property 10, matching the getter.
                    errorCode = SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 10, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format(
                        "deviceID = {0}. nodeID = {1}. propID = PM_INP_LOGIC. propVal = {2}",
                        motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));

                    // The cache follows only code 0.
                    if (errorCode == 0)
                        logic_INP[0] = value;
                }
                catch(Exception ex)
                {
                    // Tagged MioState_Set(INP_LOGIC).
                    Log.Add(new LogInfo(axisName, "MioState_Set(INP_LOGIC)", ex));
                }
            }
        }

        /// <summary>
        /// LTC 신호의 레벨을 선택합니다. (상수 참고)
        /// </summary>
        public override int LTC_Logic
        {
            // MIO property 11, labelled PM_LTC_LOGIC.
            get
            {
                try
                {
                    // Local return code.
                    int errorcode = 0;
                    // Slot 1 keeps the previous LTC logic.
                    logic_LTC[1] = logic_LTC[0];
                    // Reads property 11 into slot 0.
                    errorcode = SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 11, ref logic_LTC[0]);

                    // Logs only a change.
                    if (logic_LTC[1] != logic_LTC[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format(
                            "deviceID = {0}. nodeID = {1}. propID = PM_LTC_LOGIC. propVal = {2} → {3}",
                            motInfo.ID, info.nodeID, logic_LTC[1], logic_LTC[0]), errorcode, LogLevel.SETUPCHANGE));
                }
                catch(Exception ex)
                {
                    // The exception tag reads MioState_Get(Inp_Logic), so LTC read failures appear
                    // under that text.
                    Log.Add(new LogInfo(axisName, "MioState_Get(Inp_Logic)", ex));
                }

                // Returns slot 0.
                return logic_LTC[0];
            }
            // Writes property 11 and caches it on success.
            set
            {
                try
                {
                    // Property 11, matching the getter.
                    errorCode = SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 11, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format(
                        "deviceID = {0}. nodeID = {1}. propID = PM_LTC_LOGIC. propVal = {2}",
                        motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));

                    // The cache changes only on code 0.
                    if (errorCode == 0)
                        logic_LTC[0] = value;
                }
                catch(Exception ex)
                {
                    // Tagged MioState_Set(LTC_LOGIC).
                    Log.Add(new LogInfo(axisName, "MioState_Set(LTC_LOGIC)", ex));
                }
            }
        }

        /// <summary>
        /// LTC2 신호의 소스를 선택합니다. (상수 참고)
        /// </summary>
        public override int LTC2_Source
        {
            // MIO property 12, labelled PM_LTC_LTC2SRC.
            get
            {
                try
                {
                    // Slot 1 keeps the previous source.
                    source_LTC2[1] = source_LTC2[0];
                    // Reads property 12 into slot 0, storing the code in the shared field.
                    errorCode = SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 12, ref source_LTC2[0]);

                    // Logs only a change.
                    if (source_LTC2[1] != source_LTC2[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format(
                            "deviceID = {0}. nodeID = {1}. propID = PM_LTC_LTC2SRC. propVal = {2} → {3}",
                            motInfo.ID, info.nodeID, source_LTC2[1], source_LTC2[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch(Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(cmLTC_LTC2SRC)", ex));
                }

                // Returns slot 0.
                return source_LTC2[0];
            }
            // Writes property 12 and caches it on success.
            set
            {
                try
                {
                    // Property 12, matching the getter.
                    errorCode = SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 12, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format(
                        "deviceID = {0}. nodeID = {1}. propID = PM_LTC_LTC2SRC. propVal = {2}",
                        motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));

                    // A rejected source is not cached.
                    if (errorCode == 0)
                        source_LTC2[0] = value;
                }
                catch(Exception ex)
                {
                    // Tagged MioState_Set(LTC2SRC).
                    Log.Add(new LogInfo(axisName, "MioState_Set(LTC2SRC)", ex));
                }
            }
        }

        /// <summary>
        /// ORG 신호의 레벨을 선택합니다. (상수 참고)
        /// </summary>
        public override int ORG_Logic
        {
            // MIO property 13, labelled PM_ORG_LOGIC.
            get
            {
                try
                {
                    // Slot 1 keeps the previous ORG logic.
                    logic_ORG[1] = logic_ORG[0];
                    // Reads property 13 into slot 0.
                    errorCode = SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 13, ref logic_ORG[0]);

                    // Logs only on change.
                    if (logic_ORG[1] != logic_ORG[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format(
                            "deviceID = {0}. nodeID = {1}. propID = PM_ORG_LOGIC. propVal = {2} → {3}",
                            motInfo.ID, info.nodeID, logic_ORG[1], logic_ORG[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch(Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(ORG_Logic)", ex));
                }

                // Returns slot 0.
                return logic_ORG[0];
            }
            // Writes property 13, caching on success.
            set
            {
                try
                {
                    // Property 13, matching the getter.
                    errorCode = SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 13, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format(
                        "deviceID = {0}. nodeID = {1}. propID = PM_ORG_LOGIC. propVal = {2}",
                        motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));

                    // The cache follows only code 0.
                    if (errorCode == 0)
                        logic_ORG[0] = value;
                }
                catch(Exception ex)
                {
                    // Tagged MioState_Set(ORG_Logic).
                    Log.Add(new LogInfo(axisName, "MioState_Set(ORG_Logic)", ex));
                }
            }
        }

        /// <summary>
        /// STA 구동 개시 모드를 선택합니다. (상수 참고)
        /// </summary>
        public override int STA_Mode
        {
            // MIO property 18, labelled PM_STA_MODE.
            get
            {
                try
                {
                    // Slot 1 keeps the previous STA mode.
                    mode_STA[1] = mode_STA[0];
                    // Reads property 18 into slot 0.
                    errorCode = SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 18, ref mode_STA[0]);

                    // Logs only a change.
                    if (mode_STA[1] != mode_STA[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format(
                            "deviceID = {0}. nodeID = {1}. propID = PM_STA_MODE. propVal = {2} → {3}",
                            motInfo.ID, info.nodeID, mode_STA[1], mode_STA[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch(Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(PM_STA_MODE)", ex));
                }

                // Returns slot 0.
                return mode_STA[0];
            }
            // Writes property 18 and caches it on success.
            set
            {
                try
                {
                    // Property 18, matching the getter.
                    errorCode = SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 18, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format(
                        "deviceID = {0}. nodeID = {1}. propID = PM_STA_MODE. propVal = {2}",
                        motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));

                    // Rejected values are not cached.
                    if (errorCode == 0)
                        mode_STA[0] = value;
                }
                catch(Exception ex)
                {
                    // Tagged MioState_Set(PM_STA_MODE).
                    Log.Add(new LogInfo(axisName, "MioState_Set(PM_STA_MODE)", ex));
                }
            }
        }

        /// <summary>
        /// STA 신호의 레벨을 선택합니다. (상수 참고)
        /// </summary>
        public override int STA_Trigger
        {
            // MIO property 19, labelled PM_STA_TRG.
            get
            {
                try
                {
                    // Slot 1 holds the previous trigger setting.
                    trigger_STA[1] = trigger_STA[0];
                    // Reads property 19 into slot 0.
                    errorCode = SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 19, ref trigger_STA[0]);

                    // Logs only on change.
                    if (trigger_STA[1] != trigger_STA[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format(
                            "deviceID = {0}. nodeID = {1}. propID = PM_STA_TRG. propVal = {2} → {3}",
                            motInfo.ID, info.nodeID, trigger_STA[1], trigger_STA[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch(Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(STA_TRG)", ex));
                }

                // Returns slot 0.
                return trigger_STA[0];
            }
            // Writes property 19, caching on success.
            set
            {
                try
                {
                    // Property 19, matching the getter.
                    errorCode = SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 19, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format(
                        "deviceID = {0}. nodeID = {1}. propID = PM_STA_TRG. propVal = {2}",
                        motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));

                    // The cache changes only on code 0.
                    if (errorCode == 0)
                        trigger_STA[0] = value;
                }
                catch(Exception ex)
                {
                    // Tagged MioState_Set(STA_TRG).
                    Log.Add(new LogInfo(axisName, "MioState_Set(STA_TRG)", ex));
                }
            }
        }

        /// <summary>
        /// STP 정지 모드를 선택합니다. (상수 참고)
        /// </summary>
        public override int STP_Mode
        {
            // MIO property 20, labelled PM_STP_MODE.
            get
            {
                try
                {
                    // Slot 1 keeps the previous STP mode.
                    mode_STP[1] = mode_STP[0];
                    // Reads property 20 into slot 0.
                    errorCode = SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 20, ref mode_STP[0]);

                    // Logs only a change.
                    if (mode_STP[1] != mode_STP[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format(
                            "deviceID = {0}. nodeID = {1}. propID = PM_STP_MODE. propVal = {2} → {3}",
                            motInfo.ID, info.nodeID, mode_STP[1], mode_STP[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch(Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(PM_STP_MODE)", ex));
                }

                // Returns slot 0.
                return mode_STP[0];
            }
            // Writes property 20 and caches it when accepted.
            set
            {
                try
                {
                    // Property 20, matching the getter.
                    errorCode = SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 20, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format(
                        "deviceID = {0}. nodeID = {1}. propID = PM_STP_MODE. propVal = {2}",
                        motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));

                    // A rejected mode is not cached.
                    if (errorCode == 0)
                        mode_STP[0] = value;
                }
                catch(Exception ex)
                {
                    // Tagged MioState_Set(PM_STP_MODE).
                    Log.Add(new LogInfo(axisName, "MioState_Set(PM_STP_MODE)", ex));
                }
            }
        }

        /// <summary>
        /// CLR는 Counter Clear 기능을 할 설정을 하는 것입니다.
        /// (상수 참고)
        /// </summary>
        public override int CLR_Counter
        {
            // MIO property 21, labelled PM_CLR_CNTR.
            get
            {
                try
                {
                    // Slot 1 keeps the previous counter-clear setting.
                    counter_CLR[1] = counter_CLR[0];
                    // Reads property 21 into slot 0.
                    errorCode = SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 21, ref counter_CLR[0]);

                    // Logs only on change.
                    if (counter_CLR[1] != counter_CLR[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format(
                            "deviceID = {0}. nodeID = {1}. propID = PM_CLR_CNTR. propVal = {2} → {3}",
                            motInfo.ID, info.nodeID, counter_CLR[1], counter_CLR[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch(Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(CLR_CNTR)", ex));
                }

                // Returns slot 0.
                return counter_CLR[0];
            }
            // Writes property 21, caching on success.
            set
            {
                try
                {
                    // Property 21, matching the getter.
                    errorCode = SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID,info.nodeID, ID, 21, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format(
                        "deviceID = {0}. nodeID = {1}. propID = PM_CLR_CNTR. propVal = {2}",
                        motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));

                    // The cache follows only code 0.
                    if (errorCode == 0)
                        counter_CLR[0] = value;
                }
                catch(Exception ex)
                {
                    // Tagged MioState_Set(CLR_CNTR).
                    Log.Add(new LogInfo(axisName, "MioState_Set(CLR_CNTR)", ex));
                }
            }
        }

        /// <summary>
        /// CLR 출력의 신호 방식을 선택합니다. (상수 참고)
        /// </summary>
        public override int CLR_SigType
        {
            // MIO property 22, labelled PM_CLR_SIGTYPE.
            get
            {
                try
                {

                    // Slot 1 keeps the previous signal type.
                    sigType_CLR[1] = sigType_CLR[0];
                    // Reads property 22 into slot 0.
                    errorCode = SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 22, ref sigType_CLR[0]);

                    // Logs only a change.
                    if (sigType_CLR[1] != sigType_CLR[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format(
                            "deviceID = {0}. nodeID = {1}. propID = PM_CLR_SIGTYPE. propVal = {2} → {3}",
                            motInfo.ID, info.nodeID, sigType_CLR[1], sigType_CLR[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch(Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(CLR_SIGTYPE)", ex));
                }

                // Returns slot 0.
                return sigType_CLR[0];
            }
            // Writes property 22 and caches it on success.
            set
            {
                try
                {
                    // Property 22, matching the getter.
                    errorCode = SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 22, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format(
                        "deviceID = {0}. nodeID = {1}. propID = PM_CLR_SIGTYPE. propVal = {2}",
                        motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));

                    // A rejected type is not cached.
                    if (errorCode == 0)
                        sigType_CLR[0] = value;
                }
                catch(Exception ex)
                {
                    // Tagged MioState_Set(CLR_SIGTYPE).
                    Log.Add(new LogInfo(axisName, "MioState_Set(CLR_SIGTYPE)", ex));
                }
            }
        }

        /// <summary>
        /// CMP Level 출력 방식의 Level Pulse Width를 설정 합니다.
        /// </summary>
        public override int CMP_PWidth
        {
            // MIO property 23, labelled PM_CMP_PWIDTH. The value is an int passed to the device as
            // given.
            get
            {
                try
                {
                    // Slot 1 keeps the previous width.
                    pWidth_CMP[1] = pWidth_CMP[0];
                    // Reads property 23 into slot 0.
                    errorCode = SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 23, ref pWidth_CMP[0]);

                    // Logs only on change.
                    if (pWidth_CMP[1] != pWidth_CMP[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format(
                            "deviceID = {0}. nodeID = {1}. propID = PM_CMP_PWIDTH. propVal = {2} → {3}",
                            motInfo.ID, info.nodeID, pWidth_CMP[1], pWidth_CMP[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch(Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(CMP_PWidth)", ex));
                }

                // Returns slot 0.
                return pWidth_CMP[0];
            }
            // Writes property 23, caching on success.
            set
            {
                try
                {
                    // Property 23, matching the getter.
                    errorCode = SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 23, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format(
                        "deviceID = {0}. nodeID = {1}. propID = PM_CMP_PWIDTH. propVal = {2}",
                        motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));

                    // The cache changes only on code 0.
                    if(errorCode == 0)
                        pWidth_CMP[0] = value;
                }
                catch(Exception ex)
                {
                    // Tagged MioState_Set(cmCMP_PWIDTH).
                    Log.Add(new LogInfo(axisName, "MioState_Set(cmCMP_PWIDTH)", ex));
                }
            }
        }

        /// <summary>
        /// ERC (Error Register Clear) On 펄스 폭 을 설정합니다.
        /// </summary>
        public override int ERC_OnTime
        {
            // MIO property 24, labelled PM_ERC_ONTIME.
            get
            {
                try
                {
                    // Slot 1 keeps the previous on-time.
                    onTime_ERC[1] = onTime_ERC[0];
                    // Reads property 24 into slot 0.
                    errorCode = SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 24, ref onTime_ERC[0]);

                    // Logs only a change.
                    if (onTime_ERC[1] != onTime_ERC[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format(
                            "deviceID = {0}. nodeID = {1}. propID = PM_ERC_ONTIME. propVal = {2} → {3}",
                            motInfo.ID, info.nodeID, onTime_ERC[1], onTime_ERC[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch(Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(ERC_OnTime)", ex));
                }

                // Returns slot 0.
                return onTime_ERC[0];
            }
            // Writes property 24 and caches it when accepted.
            set
            {
                try
                {
                    // Property 24, matching the getter.
                    errorCode = SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 24, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format(
                        "deviceID = {0}. nodeID = {1}. propID = PM_ERC_ONTIME. propVal = {2}",
                        motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));

                    // A rejected value is not cached.
                    if (errorCode == 0)
                        onTime_ERC[0] = value;
                }
                catch(Exception ex)
                {
                    // Tagged MioState_Set(cmERC_ONTIME).
                    Log.Add(new LogInfo(axisName, "MioState_Set(cmERC_ONTIME)", ex));
                }
            }
        }

        /// <summary>
        /// SVON 신호의 레벨을 선택합니다. (상수 참고)
        /// </summary>
        public override int SVON_Logic
        {
            // MIO property 25, labelled PM_SVON_LOGIC. It is separate from IsServoOn, which
            // switches the servo itself.
            get
            {
                try
                {
                    // Slot 1 keeps the previous SVON logic.
                    logic_SVON[1] = logic_SVON[0];
                    // Reads property 25 into slot 0.
                    errorCode = SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 25, ref logic_SVON[0]);

                    // Logs only on change.
                    if (logic_SVON[1] != logic_SVON[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format(
                            "deviceID = {0}. nodeID = {1}. propID = PM_SVON_LOGIC. propVal = {2} → {3}",
                            motInfo.ID, info.nodeID, logic_SVON[1], logic_SVON[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch(Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(SVON_LOGIC)", ex));
                }

                // Returns slot 0.
                return logic_SVON[0];
            }
            // Writes property 25, caching on success.
            set
            {
                try
                {
                    // Property 25, matching the getter.
                    errorCode = SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 25, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format(
                        "deviceID = {0}. nodeID = {1}. propID = PM_SVON_LOGIC. propVal = {2}",
                        motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));

                    // The cache follows only code 0.
                    if (errorCode == 0)
                        logic_SVON[0] = value;
                }
                catch(Exception ex)
                {
                    // Tagged MioState_Set(SVON_LOGIC).
                    Log.Add(new LogInfo(axisName, "MioState_Set(SVON_LOGIC)", ex));
                }
            }
        }

        /// <summary>
        /// 축의 SoftLimit Enable을 Get or Set 합니다.
        /// </summary>
        public override int SoftLimit_Enable
        {
            // One soft-limit read returns enable, negative and positive limits together. This
            // getter refreshes all three caches but reports a change only for the enable flag.
            get
            {
                try
                {
                    // Only the enable history is shifted; the limit caches are overwritten without
                    // keeping their old values.
                    softLimit_Enable[1] = softLimit_Enable[0];
                    // All three slot-0 caches are filled by this single call, so reading any
                    // soft-limit property refreshes the other two as well.
                    errorCode = SafeNativeMethods.PmCfgGetSoftLimit(motInfo.ID, info.nodeID, ID, ref softLimit_Enable[0],
                        ref softLimit_N[0], ref softLimit_P[0]);

                    // The entry shows the enable transition plus the current limits for context.
                    if (softLimit_Enable[1] != softLimit_Enable[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetSoftLimit", string.Format(
                            "deviceID = {0}. nodeID = {1}. softLimitEnable = {2} → {3}. softLimitN = {4}, softLimitP = {5}",
                            motInfo.ID, info.nodeID, softLimit_Enable[1], softLimit_Enable[0], softLimit_N[0], softLimit_P[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "SoftLimitEnable_Get", ex));
                }

                // Returns the enable flag from slot 0.
                return softLimit_Enable[0];
            }
            // The set call needs all three values, so the two limits are taken from their caches.
            // Read SoftLimit_N and SoftLimit_P first if those caches may not hold the device
            // values yet.
            set
            {
                try
                {
                    // For example, with cached limits -100 and 500, setting enable to 1 sends 1,
                    // -100, 500.
                    errorCode = SafeNativeMethods.PmCfgSetSoftLimit(motInfo.ID, info.nodeID, ID, value, softLimit_N[0], softLimit_P[0]);
                    Log.Add(new LogInfo(axisName, "PmCfgSetSoftLimit", string.Format(
                        "deviceID = {0}. nodeID = {1}. softLimitEnable = {2}. softLimitN = {3}, softLimitP = {4}",
                        motInfo.ID, info.nodeID, value, softLimit_N[0], softLimit_P[0]), errorCode, LogLevel.CMD));

                    // Only the enable cache is updated. The limit caches already hold what was
                    // sent.
                    if (errorCode == 0)
                        softLimit_Enable[0] = value;
                }
                catch (Exception ex)
                {
                    // Tagged SoftLimitEnable_Set.
                    Log.Add(new LogInfo(axisName, "SoftLimitEnable_Set", ex));
                }
            }
        }

        /// <summary>
        /// 축의 SoftLimit - 를 Get or Set 합니다.
        /// </summary>
        public override double SoftLimit_N
        {
            // Same combined read as SoftLimit_Enable, reporting a change only for the negative
            // limit.
            get
            {
                try
                {
                    // Only the negative-limit history is shifted.
                    softLimit_N[1] = softLimit_N[0];
                    // The enable and positive-limit caches are refreshed as a side effect.
                    errorCode = SafeNativeMethods.PmCfgGetSoftLimit(motInfo.ID, info.nodeID, ID, ref softLimit_Enable[0],
                        ref softLimit_N[0], ref softLimit_P[0]);

                    // The entry shows the negative limit's old → new values with the other two as
                    // they now stand.
                    if (softLimit_N[1] != softLimit_N[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetSoftLimit", string.Format(
                            "deviceID = {0}. nodeID = {1}. softLimitEnable = {2}. softLimitN = {3} → {4}, softLimitP = {5}",
                            motInfo.ID, info.nodeID, softLimit_Enable[0], softLimit_N[1], softLimit_N[0], softLimit_P[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "SoftLimitN_Get", ex));
                }

                // Returns the negative limit from slot 0.
                return softLimit_N[0];
            }
            // Sends the cached enable flag and positive limit with the new negative limit, so
            // those caches must be current.
            set
            {
                try
                {
                    // With cached enable 1 and positive limit 500, setting -200 sends 1, -200,
                    // 500.
                    errorCode = SafeNativeMethods.PmCfgSetSoftLimit(motInfo.ID, info.nodeID, ID, softLimit_Enable[0], value, softLimit_P[0]);
                    Log.Add(new LogInfo(axisName, "PmCfgSetSoftLimit", string.Format(
                        "deviceID = {0}. nodeID = {1}. softLimitEnable = {2}. softLimitN = {3}, softLimitP = {4}",
                        motInfo.ID, info.nodeID, softLimit_Enable[0], value, softLimit_P[0]), errorCode, LogLevel.CMD));

                    // Only the negative-limit cache changes, and only on success.
                    if (errorCode == 0)
                        softLimit_N[0] = value;
                }
                catch (Exception ex)
                {
                    // Tagged SoftLimitN_Set.
                    Log.Add(new LogInfo(axisName, "SoftLimitN_Set", ex));
                }
            }
        }

        /// <summary>
        /// 축의 SoftLimit + 를 Get or Set 합니다.
        /// </summary>
        public override double SoftLimit_P
        {
            // Same combined read, reporting a change only for the positive limit.
            get
            {
                try
                {
                    // Only the positive-limit history is shifted.
                    softLimit_P[1] = softLimit_P[0];
                    // Refreshes the enable and negative-limit caches as well.
                    errorCode = SafeNativeMethods.PmCfgGetSoftLimit(motInfo.ID, info.nodeID, ID, ref softLimit_Enable[0],
                        ref softLimit_N[0], ref softLimit_P[0]);

                    // The entry shows the positive limit's transition with the other two values
                    // alongside.
                    if (softLimit_P[1] != softLimit_P[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetSoftLimit", string.Format(
                            "deviceID = {0}. nodeID = {1}. softLimitEnable = {2}. softLimitN = {3}. softLimitP = {4} → {5}",
                            motInfo.ID, info.nodeID, softLimit_Enable[0], softLimit_N[0], softLimit_P[1], softLimit_P[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "SoftLimitP_Get", ex));
                }

                // Returns the positive limit from slot 0.
                return softLimit_P[0];
            }
            // Resends the cached enable flag and negative limit with the new positive limit, so
            // those caches must be current.
            set
            {
                try
                {
                    // With cached enable 1 and negative limit -200, setting 800 sends 1, -200,
                    // 800.
                    errorCode = SafeNativeMethods.PmCfgSetSoftLimit(motInfo.ID, info.nodeID, ID, softLimit_Enable[0], softLimit_N[0], value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetSoftLimit", string.Format(
                        "deviceID = {0}. nodeID = {1}. softLimitEnable = {2}. softLimitN = {3}, softLimitP = {4}",
                        motInfo.ID, info.nodeID, softLimit_Enable[0], softLimit_N[0], value), errorCode, LogLevel.CMD));

                    // Only the positive-limit cache follows a successful write.
                    if (errorCode == 0)
                        softLimit_P[0] = value;
                }
                catch (Exception ex)
                {
                    // Tagged SoftLimitP_Set.
                    Log.Add(new LogInfo(axisName, "SoftLimitP_Set", ex));
                }
            }
        }

        /// <summary>
        /// Ring Counter Enable 값을 Get or Set 합니다.
        /// </summary>
        public override int RingCounter_Enable
        {
            // Reads the ring counter for the cached target. The target is an input to the call, so
            // RingCounter_Target must be set first for this to address the intended counter.
            get
            {
                try
                {
                    // Only the enable history is shifted.
                    ringCounter_Enable[1] = ringCounter_Enable[0];
                    // Enable and max for the given target both come back; the max cache is
                    // refreshed too.
                    errorCode = SafeNativeMethods.PmCfgGetRingCntr(motInfo.ID, info.nodeID, ID, ringCounter_Target,
                        ref ringCounter_Enable[0], ref ringCounter_Max[0]);

                    // The entry shows the target, the enable transition and the current max.
                    if (ringCounter_Enable[1] != ringCounter_Enable[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetRingCntr", string.Format(
                            "deviceID = {0}. nodeID = {1}. ringTarget = {2}. ringEnable = {3} → {4}. ringMax = {5}",
                            motInfo.ID, info.nodeID, ringCounter_Target, ringCounter_Enable[1], ringCounter_Enable[0], ringCounter_Max[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "RingEnable_Get", ex));
                }

                // Returns the enable flag from slot 0.
                return ringCounter_Enable[0];
            }
            // Resends the cached target and max with the new enable, so read RingCounter_Max first
            // if that cache may be stale.
            set
            {
                try
                {
                    // With target t and cached max 3600, enabling sends t, 1, 3600.
                    errorCode = SafeNativeMethods.PmCfgSetRingCntr(motInfo.ID, info.nodeID, ID, ringCounter_Target,
                        value, ringCounter_Max[0]);
                    Log.Add(new LogInfo(axisName, "PmCfgSetRingCntr", string.Format(
                        "deviceID = {0}. nodeID = {1}. ringTarget = {2}. ringEnable = {3}. ringMax = {4}",
                        motInfo.ID, info.nodeID, ringCounter_Target, value, ringCounter_Max[0]), errorCode, LogLevel.CMD));

                    // Only the enable cache changes on success.
                    if (errorCode == 0)
                        ringCounter_Enable[0] = value;
                }
                catch (Exception ex)
                {
                    // Tagged RingEnable_Set.
                    Log.Add(new LogInfo(axisName, "RingEnable_Set", ex));
                }
            }
        }

        // Motion Board의 Ring Counter는 Abs/Inc모드가 설정되지 않아 AbsMode는 지원하지 않으므로 이를 위한 정의 코드 없음.
        /// <summary>
        /// Ring Counter의 모드를 Abs 설정 여부를 Get or Set 합니다.
        /// </summary>
        public override bool RingCounter_AbsMode
        {
            // A plain auto-property: the value lives only in this object and no device call reads
            // or writes it.
            get;
            set;
        }

        // Motion Board의 Field Bus Mode에선 Ring Counter의 Direction을 지원하지 않아 이를 위한 코드가 없음.
        /// <summary>
        /// Ring Counter의 카운팅 방향 설정 값(Positive/Negative)을 Get or Set 합니다.
        /// </summary>
        public override int RingCounter_Direction
        {
            // Also a plain auto-property; setting it changes nothing on the device.
            get;
            set;
        }

        /// <summary>
        /// Ring Counter Target을 Get or Set 합니다. (상수 참고)
        /// </summary>
        public override int RingCounter_Target
        {
            // Returns the cached target without a device read, because the target is what the ring
            // counter read takes as input, not something it returns.
            get
            {
                // Starts at the field's initial value, defined outside this class, until a
                // successful set.
                return ringCounter_Target;
            }
            // Writes the cached enable and max against the new target, so those caches must hold
            // the values intended for that target.
            set
            {
                try
                {
                    // The new target is sent together with enable and max from their caches.
                    errorCode = SafeNativeMethods.PmCfgSetRingCntr(motInfo.ID, info.nodeID, ID, value,
                        ringCounter_Enable[0], ringCounter_Max[0]);
                    Log.Add(new LogInfo(axisName, "PmCfgSetRingCntr", string.Format(
                        "deviceID = {0}. nodeID = {1}. ringTarget = {2}. ringEnable = {3}. ringMax = {4}",
                        motInfo.ID, info.nodeID, value, ringCounter_Enable[0], ringCounter_Max[0]), errorCode, LogLevel.CMD));

                    // The cached target changes only on success, so the Enable and Max getters
                    // keep addressing the old target after a rejected write.
                    if (errorCode == 0)
                        ringCounter_Target = value;

                }
                catch (Exception ex)
                {
                    // Tagged RingTarget_Set.
                    Log.Add(new LogInfo(axisName, "RingTarget_Set", ex));
                }
            }
        }

        /// <summary>
        /// Ring Counter의 MAX 값을 Get or Set 합니다.
        /// </summary>
        public override int RingCounter_Max
        {
            // Same combined read as RingCounter_Enable for the cached target, reporting a change
            // only for the max.
            get
            {
                try
                {
                    // Only the max history is shifted.
                    ringCounter_Max[1] = ringCounter_Max[0];
                    // The enable cache is refreshed by the same call.
                    errorCode = SafeNativeMethods.PmCfgGetRingCntr(motInfo.ID, info.nodeID, ID, ringCounter_Target,
                        ref ringCounter_Enable[0], ref ringCounter_Max[0]);

                    // The entry shows the target, the enable flag and the max transition.
                    if (ringCounter_Max[1] != ringCounter_Max[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetRingCntr", string.Format(
                        "deviceID = {0}. nodeID = {1}. ringTarget = {2}. ringEnable = {3}. ringMax = {4} → {5}",
                        motInfo.ID, info.nodeID, ringCounter_Target, ringCounter_Enable[0], ringCounter_Max[1], ringCounter_Max[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "RingMax_Get", ex));
                }

                // Returns the max from slot 0.
                return ringCounter_Max[0];
            }
            // Resends the cached target and enable with the new max.
            set
            {
                try
                {
                    // With cached target t and enable 1, setting 7200 sends t, 1, 7200.
                    errorCode = SafeNativeMethods.PmCfgSetRingCntr(motInfo.ID, info.nodeID, ID, ringCounter_Target,
                        ringCounter_Enable[0], value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetRingCntr", string.Format(
                        "deviceID = {0}. nodeID = {1}. ringTarget = {2}. ringEnable = {3}. ringMax = {4}",
                        motInfo.ID, info.nodeID, ringCounter_Target, ringCounter_Enable[0], value), errorCode, LogLevel.CMD));

                    // Only the max cache follows a successful write.
                    if (errorCode == 0)
                        ringCounter_Max[0] = value;
                }
                catch (Exception ex)
                {
                    // Tagged RingMax_Set.
                    Log.Add(new LogInfo(axisName, "RingMax_Set", ex));
                }
            }
        }

        // Min값과 관련된 기능이 구현되었으나, MotionBoard의 Field Bus Mode에서는 구현되어 있지 않아 이를 위한 코드 X.
        /// <summary>
        /// Ring Counter의 MIN 값을 Get or Set 합니다.
        /// </summary>
        public override int RingCounter_Min
        {
            // A plain auto-property with no device call behind it.
            get;
            set;
        }

        /// <summary>
        /// 축의 Position Control 제어 방법을 Get or Set 합니다.
        /// </summary>
        public override int Mode_Control
        {
            // Change-detecting read of the control mode, using the two-slot mode_Control cache.
            get
            {
                try
                {
                    // Slot 1 keeps the previous mode.
                    mode_Control[1] = mode_Control[0];
                    // Reads the mode directly into slot 0.
                    errorCode = SafeNativeMethods.PmCfgGetCtrlMode(motInfo.ID, info.nodeID, ID, ref mode_Control[0]);

                    // Logs only on change.
                    if (mode_Control[1] != mode_Control[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetCtrlMode", string.Format(
                            "deviceID = {0}. nodeID = {1}. controlMode = {2} → {3}",
                            motInfo.ID, info.nodeID, mode_Control[1], mode_Control[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "controlMode_Get", ex));
                }

                // Returns slot 0.
                return mode_Control[0];
            }
            // Writes the control mode and caches it on success.
            set
            {
                try
                {
                    // The int value is passed as given.
                    errorCode = SafeNativeMethods.PmCfgSetCtrlMode(motInfo.ID, info.nodeID, ID, value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetCtrlMode", string.Format(
                        "deviceID = {0}. nodeID = {1}. controlMode = {2}",
                        motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));

                    // A rejected mode is not cached.
                    if (errorCode == 0)
                        mode_Control[0] = value;
                }
                catch (Exception ex)
                {
                    // Tagged controlMode_Set.
                    Log.Add(new LogInfo(axisName, "controlMode_Set", ex));
                }
            }
        }

        /// <summary>
        /// 축의 입출력 Out / In의 비율을 Get or Set 합니다.
        /// OutRatio / InRatio 비율
        /// </summary>
        public override double Input_Ratio
        {
            // The device holds the ratio as an int. It passes through tempInt and is widened into
            // the double cache, so a read always yields a whole number.
            get
            {
                try
                {
                    // Slot 1 keeps the previous ratio.
                    inoutRatio[1] = inoutRatio[0];
                    // The shared tempInt scratch field receives the device value.
                    errorCode = SafeNativeMethods.PmCfgGetInOutRatio(motInfo.ID, info.nodeID, ID, ref tempInt);
                    // The widening copy happens even when the read failed, so slot 0 then takes
                    // whatever tempInt held.
                    inoutRatio[0] = tempInt;

                    // Logs only when the ratio changed.
                    if (inoutRatio[1] != inoutRatio[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetInOutRatio", string.Format(
                            "deviceID = {0}. nodeID = {1}. inoutRatio = {2} → {3}",
                            motInfo.ID, info.nodeID, inoutRatio[1], inoutRatio[0]), errorCode, LogLevel.SETUPCHANGE));


                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "inoutRatio_Get", ex));
                }

                // Returns slot 0.
                return inoutRatio[0];
            }
            // Truncates to int for the device while caching the full double: setting 2.7 sends 2
            // and caches 2.7 until the next read returns 2.
            set
            {
                try
                {
                    // The cast truncates toward zero, so -1.5 goes out as -1.
                    errorCode = SafeNativeMethods.PmCfgSetInOutRatio(motInfo.ID, info.nodeID, ID, (int)value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetInOutRatio", string.Format(
                        "deviceID = {0}. nodeID = {1}. inoutRatio = {2}",
                        motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));

                    // The double is cached only on success.
                    if (errorCode == 0)
                        inoutRatio[0] = value;
                }
                catch (Exception ex)
                {
                    // Tagged inoutRatio_Set.
                    Log.Add(new LogInfo(axisName, "inoutRatio_Set", ex));
                }
            }
        }

        /// <summary>
        /// 축의 입력 신호 신호 모드 Get or Set 합니다. (상수 참고)
        /// </summary>
        public override int Input_Mode
        {
            // One call returns both the input mode and the reverse flag. This getter refreshes
            // both caches but reports a change only for the mode.
            get
            {
                try
                {
                    // Only the mode history is shifted.
                    mode_Input[1] = mode_Input[0];
                    // isReverse slot 0 is overwritten by the same call.
                    errorCode = SafeNativeMethods.PmCfgGetInMode(motInfo.ID, info.nodeID, ID, ref mode_Input[0],
                        ref isReverse[0]);

                    // The entry shows the mode transition and the current reverse flag.
                    if (mode_Input[1] != mode_Input[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetInMode", string.Format(
                            "deviceID = {0}. nodeID = {1}. inMode = {2} → {3}. isReverse = {4}",
                            motInfo.ID, info.nodeID, mode_Input[1], mode_Input[0], isReverse[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "inMode_Get", ex));
                }

                // Returns slot 0 of mode_Input.
                return mode_Input[0];
            }
            // The set call needs both values, so the cached reverse flag is resent. Read
            // Input_IsReverse first if that cache may be stale.
            set
            {
                try
                {
                    // With cached reverse 0, setting mode m sends m, 0.
                    errorCode = SafeNativeMethods.PmCfgSetInMode(motInfo.ID, info.nodeID, ID, value, isReverse[0]);
                    Log.Add(new LogInfo(axisName, "PmCfgSetInMode", string.Format(
                        "deviceID = {0}. nodeID = {1}. inMode = {2}. isReverse = {3}",
                        motInfo.ID, info.nodeID, value, isReverse[0]), errorCode, LogLevel.CMD));

                    // Only the mode cache changes on success.
                    if (errorCode == 0)
                        mode_Input[0] = value;

                }
                catch (Exception ex)
                {
                    // Tagged inMode_Set.
                    Log.Add(new LogInfo(axisName, "inMode_Set", ex));
                }
            }
        }

        /// <summary>
        /// 축의 입력 신호 Direction을 Get or Set 합니다.
        /// 0 정회전방향 입력, !0 역회전 방향입력
        /// 1펄스 모드인 경우 : Dir=0일때 P+ 입력, !0일때 P- 입력
        /// 2펄스 모드인 경우 : P+ NoramlInput : 정회전 방향입력, P+ Reverse Input : 역회전 방향입력
        ///                     P- Normal Input : 역회전 방향입력, P- Reverse Input : 정회전 방향입력
        /// 3펄스 모드인 경우 : Dir=0일때 P+ 입력.
        /// 90A 모드인 경우   : Dir=0일때 90A 정방향 입력, 0이 아닐때 90A 역방향 입력
        /// 90B 모드인 경우   : Dir=0일때 90B 정방향 입력, 0이 아닐때 90B 역방향 입력
        /// </summary>
        public override int Input_IsReverse
        {
            // Same combined read as Input_Mode, reporting a change only for the reverse flag.
            get
            {
                try
                {
                    // Only the reverse-flag history is shifted.
                    isReverse[1] = isReverse[0];
                    // The mode cache is refreshed as a side effect.
                    errorCode = SafeNativeMethods.PmCfgGetInMode(motInfo.ID, info.nodeID, ID, ref mode_Input[0],
                        ref isReverse[0]);

                    // The entry shows the current mode and the reverse transition.
                    if (isReverse[1] != isReverse[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetInMode", string.Format(
                            "deviceID = {0}. nodeID = {1}. inMode = {2}. isReverse[0] = {3} → {4}",
                            motInfo.ID, info.nodeID, mode_Input[0], isReverse[1], isReverse[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "isReverse_Get", ex));
                }

                // Returns the reverse flag from slot 0.
                return isReverse[0];
            }
            // Resends the cached mode with the new reverse flag, so the mode cache must be
            // current.
            set
            {
                try
                {
                    // With cached mode m, setting 1 sends m, 1.
                    errorCode = SafeNativeMethods.PmCfgSetInMode(motInfo.ID, info.nodeID, ID, mode_Input[0],
                        value);
                    Log.Add(new LogInfo(axisName, "PmCfgSetInMode", string.Format(
                        "deviceID = {0}. nodeID = {1}. inMode = {2}. isReverse[0] = {3}",
                        motInfo.ID, info.nodeID, mode_Input[0], value), errorCode, LogLevel.CMD));

                    // Only the reverse cache follows a successful write.
                    if (errorCode == 0)
                        isReverse[0] = value;
                }
                catch (Exception ex)
                {
                    // Tagged isReverse_Set.
                    Log.Add(new LogInfo(axisName, "isReverse_Set", ex));
                }
            }
        }

        /// <summary>
        /// 축의 출력 신호 모드 Get or Set 합니다. (상수 참고)
        /// </summary>
        public override int Output_Mode
        {
            // Change-detecting read of the output mode, using its own call pair with no companion
            // values.
            get
            {
                try
                {
                    // Slot 1 keeps the previous mode.
                    mode_Output[1] = mode_Output[0];
                    // Reads the output mode into slot 0.
                    errorCode = SafeNativeMethods.PmCfgGetOutMode(motInfo.ID, info.nodeID, ID, ref mode_Output[0]);

                    // Logs only on change.
                    if (mode_Output[1] != mode_Output[0])
                        Log.Add(new LogInfo(axisName, "PmCfgGetOutMode", string.Format(
                            "deviceID = {0}. nodeID = {1}. outMode = {2} → {3}",
                            motInfo.ID, info.nodeID, mode_Output[1], mode_Output[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "outMode_Get", ex));
                }

                // Returns slot 0.
                return mode_Output[0];
            }
            // Writes the output mode and caches it on success.
            set
            {
                try
                {
                    // The int mode is passed as given.
                    errorCode = SafeNativeMethods.PmCfgSetOutMode(motInfo.ID, info.nodeID, ID, value);
                    // The entry is labelled with the input-mode call name although it follows the
                    // output-mode call.
                    Log.Add(new LogInfo(axisName, "PmCfgSetInMode", string.Format(
                        "deviceID = {0}. nodeID = {1}. outMode = {2}",
                        motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));

                    // A rejected mode is not cached.
                    if (errorCode == 0)
                        mode_Output[0] = value;
                }
                catch (Exception ex)
                {
                    // Tagged outMode_Set.
                    Log.Add(new LogInfo(axisName, "outMode_Set", ex));
                }
            }
        }

        /// <summary>
        /// 구동 시 속도 체크 여부 [N/A]
        /// </summary>
        [Browsable(false)]
        public override int Input_IsSpeedCheck
        {
            // A plain auto-property hidden from the property grid; nothing here reads or writes it
            // on the device.
            get;
            set;
        }

        /// <summary>
        /// 구동 시 속도 체크 간격 [N/A]
        /// </summary>
        [Browsable(false)]
        public override int Input_SpeedCheckInterval
        {
            // Likewise stored only in this object and hidden from the grid.
            get;
            set;
        }

        /// <summary>
        /// 축의 Home Mode을 Get or Set 합니다. (상수 참고)
        /// </summary>
        public override int Home_Mode
        {
            // One home-config read returns mode, direction, EZ count, escape distance and offset.
            // Every home getter refreshes all five caches and reports a change only for its own
            // field.
            get
            {
                try
                {
                    // Only the mode history is shifted.
                    home_Mode[1] = home_Mode[0];
                    // The escape distance returned by this read lands in tempInt, and every home
                    // getter copies it into home_EscapeDistance.
                    errorCode = SafeNativeMethods.PmHomeGetConfig(motInfo.ID, info.nodeID, ID,
                        ref home_Mode[0], ref home_Direction[0], ref home_EzCount[0], ref tempInt, ref home_Offset[0]);
                    // Widening int to double means the cached escape distance always holds a whole
                    // number after any home read.
                    home_EscapeDistance[0] = tempInt;

                    // The entry shows the mode transition and the other four current values.
                    if (home_Mode[1] != home_Mode[0])
                        Log.Add(new LogInfo(axisName, "PmHomeGetConfig", string.Format(
                            "deviceID = {0}. nodeID = {1}. homeMode = {2} → {3}. homeDir = {4}. homeEzCount = {5}. homeEscapeDistance = {6}. homeOffset = {7}",
                            motInfo.ID, info.nodeID, home_Mode[1], home_Mode[0], home_Direction[0], home_EzCount[0], tempInt, home_Offset[0]),
                            errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeMode_Get", ex));
                }

                // Returns the home mode from slot 0.
                return home_Mode[0];
            }
            // The home set call needs all five fields, so the other four come from caches. Read
            // any home getter first so they match the device.
            set
            {
                try
                {
                    // The escape distance is truncated to int: 12.8 goes out as 12. The offset
                    // stays a double.
                    errorCode = SafeNativeMethods.PmHomeSetConfig(motInfo.ID,
                        info.nodeID, ID, value, home_Direction[0], home_EzCount[0], (int)home_EscapeDistance[0], home_Offset[0]);
                    // Logged at CMD level with the full five-value set that was sent.
                    Log.Add(new LogInfo(axisName, "PmHomeSetConfig", string.Format(
                        "deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3}. homeEzCount = {4}. homeEscapeDistance = {5}. homeOffset = {6}",
                        motInfo.ID, info.nodeID, value, home_Direction[0], home_EzCount[0], home_EscapeDistance[0], home_Offset[0]), errorCode, LogLevel.CMD));

                    // Only the mode cache changes on success.
                    if (errorCode == 0)
                        home_Mode[0] = value;
                }
                catch (Exception ex)
                {
                    // Tagged homeMode_Set.
                    Log.Add(new LogInfo(axisName, "homeMode_Set", ex));
                }
            }
        }

        /// <summary>
        /// 축의 Home Direction 설정 값(0 : positive / negative)을 Get or Set 합니다.
        /// </summary>
        public override int Home_Direction
        {
            // Same five-field read, reporting a change only for the direction.
            get
            {
                try
                {
                    // Only the direction history is shifted.
                    home_Direction[1] = home_Direction[0];
                    // Mode, EZ count, escape distance and offset caches are all refreshed too.
                    errorCode = SafeNativeMethods.PmHomeGetConfig(motInfo.ID, info.nodeID, ID,
                        ref home_Mode[0], ref home_Direction[0], ref home_EzCount[0], ref tempInt, ref home_Offset[0]);
                    // The escape distance is copied from tempInt as in every home getter.
                    home_EscapeDistance[0] = tempInt;

                    // The entry shows the direction transition with the other fields.
                    if (home_Direction[1] != home_Direction[0])
                        Log.Add(new LogInfo(axisName, "PmHomeGetConfig", string.Format(
                            "deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3} → {4}. homeEzCount = {5}. homeEscapeDistance = {6}. homeOffset = {7}",
                            motInfo.ID, info.nodeID, home_Mode[0], home_Direction[1], home_Direction[0], home_EzCount[0], tempInt, home_Offset[0])
                            , errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeDirection_Get", ex));
                }

                // Returns the direction from slot 0.
                return home_Direction[0];
            }
            // Resends the four cached home fields with the new direction.
            set
            {
                try
                {
                    // With mode m, EZ count 1, escape 10 and offset 0.5 cached, setting direction
                    // 1 sends m, 1, 1, 10, 0.5.
                    errorCode = SafeNativeMethods.PmHomeSetConfig(motInfo.ID, info.nodeID, ID,
                         home_Mode[0], value, home_EzCount[0], (int)home_EscapeDistance[0], home_Offset[0]);
                    Log.Add(new LogInfo(axisName, "PmHomeSetConfig", string.Format(
                        "deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3}. homeEzCount = {4}. homeEscapeDistance = {5}. homeOffset = {6}",
                        motInfo.ID, info.nodeID, home_Mode[0], value, home_EzCount[0], home_EscapeDistance[0], home_Offset[0]), errorCode, LogLevel.CMD));

                    // Only the direction cache changes on success.
                    if (errorCode == 0)
                        home_Direction[0] = value;
                }
                catch (Exception ex)
                {
                    // Tagged homeDirection_Set.
                    Log.Add(new LogInfo(axisName, "homeDirection_Set", ex));
                }
            }
        }

        /// <summary>
        /// 축의 Home Ez의 개수를 Get or Set 합니다.
        /// </summary>
        public override int Home_EzCount
        {
            // Same five-field read, reporting a change only for the EZ count.
            get
            {
                try
                {
                    // Only the EZ count history is shifted.
                    home_EzCount[1] = home_EzCount[0];
                    // All five caches are refreshed by this call.
                    errorCode = SafeNativeMethods.PmHomeGetConfig(motInfo.ID, info.nodeID, ID, ref home_Mode[0],
                        ref home_Direction[0], ref home_EzCount[0], ref tempInt, ref home_Offset[0]);
                    // Escape distance again taken from tempInt.
                    home_EscapeDistance[0] = tempInt;

                    // The entry shows the EZ count transition with the other fields.
                    if (home_EzCount[1] != home_EzCount[0])
                        Log.Add(new LogInfo(axisName, "PmHomeGetConfig", string.Format(
                            "deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3}. homeEzCount = {4} → {5}. homeEscapeDistance = {6}. homeOffset = {7}",
                            motInfo.ID, info.nodeID, home_Mode[0], home_Direction[0], home_EzCount[1], home_EzCount[0], tempInt, home_Offset[0]),
                            errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeEzCount_Get", ex));
                }

                // Returns the EZ count from slot 0.
                return home_EzCount[0];
            }
            // Resends the cached mode, direction, escape distance and offset with the new EZ
            // count.
            set
            {
                try
                {
                    // The escape distance cache is truncated to int on the way out.
                    errorCode = SafeNativeMethods.PmHomeSetConfig(motInfo.ID, info.nodeID, ID, home_Mode[0],
                        home_Direction[0], value, (int)home_EscapeDistance[0], home_Offset[0]);
                    Log.Add(new LogInfo(axisName, "PmHomeSetConfig", string.Format(
                        "deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3}. homeEzCount = {4}. homeEscapeDistance = {5}. homeOffset = {6}",
                        motInfo.ID, info.nodeID, home_Mode[0], home_Direction[0], value, home_EscapeDistance[0], home_Offset[0]), errorCode, LogLevel.CMD));

                    // Only the EZ count cache follows a successful write.
                    if (errorCode == 0)
                        home_EzCount[0] = value;
                }
                catch (Exception ex)
                {
                    // Tagged homeEzCount_Set.
                    Log.Add(new LogInfo(axisName, "homeEzCount_Set", ex));
                }
            }
        }

        /// <summary>
        /// 축의 Home Escape Distance 설정 값을 Get or Set 합니다.
        /// </summary>
        public override double Home_EscapeDistance
        {
            // Same five-field read, reporting a change only for the escape distance.
            get
            {
                try
                {
                    // The previous escape distance moves to slot 1 before tempInt replaces slot 0.
                    home_EscapeDistance[1] = home_EscapeDistance[0];
                    // The escape distance arrives in tempInt as an int.
                    errorCode = SafeNativeMethods.PmHomeGetConfig(motInfo.ID, info.nodeID, ID,
                        ref home_Mode[0], ref home_Direction[0], ref home_EzCount[0], ref tempInt, ref home_Offset[0]);
                    // Widened into slot 0, so a device value of 12 reads back as 12.0.
                    home_EscapeDistance[0] = tempInt;

                    // Logs only when the widened value differs from the previous one.
                    if (home_EscapeDistance[1] != home_EscapeDistance[0])
                        Log.Add(new LogInfo(axisName, "PmHomeGetConfig", string.Format(
                            "deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3}. homeEzCount = {4}. homeEscapeDistance = {5} → {6}. homeOffset = {7}",
                            motInfo.ID, info.nodeID, home_Mode[0], home_Direction[0], home_EzCount[0], home_EscapeDistance[1], home_EscapeDistance[0], home_Offset[0]),
                            errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeEscapeDistance_Get", ex));
                }

                // Returns slot 0.
                return home_EscapeDistance[0];
            }
            // Truncates the new distance to int for the device but caches the double on success:
            // 12.8 sends 12 and caches 12.8 until the next home read replaces it with 12.
            set
            {
                try
                {
                    // The four other fields come from caches.
                    errorCode = SafeNativeMethods.PmHomeSetConfig(motInfo.ID, info.nodeID, ID, home_Mode[0],
                        home_Direction[0], home_EzCount[0], (int)value, home_Offset[0]);
                    Log.Add(new LogInfo(axisName, "PmHomeSetConfig", string.Format(
                        "deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3}. homeEzCount = {4}. homeEscapeDistance = {5}. homeOffset = {6}",
                        motInfo.ID, info.nodeID, home_Mode[0], home_Direction[0], home_EzCount[0], value, home_Offset[0]), errorCode, LogLevel.CMD));

                    // The double, not the truncated int, is cached.
                    if (errorCode == 0)
                        home_EscapeDistance[0] = value;
                }
                catch (Exception ex)
                {
                    // Tagged homeEscapeDistance_Set.
                    Log.Add(new LogInfo(axisName, "homeEscapeDistance_Set", ex));
                }
            }
        }

        /// <summary>
        /// 축의 Home Offset 설정 값을 Get or Set 합니다.
        /// </summary>
        public override double Home_Offset
        {
            // Same five-field read, reporting a change only for the offset.
            get
            {
                try
                {
                    // Only the offset history is shifted.
                    home_Offset[1] = home_Offset[0];
                    // All home caches are refreshed by this call.
                    errorCode = SafeNativeMethods.PmHomeGetConfig(motInfo.ID, info.nodeID, ID,
                        ref home_Mode[0], ref home_Direction[0], ref home_EzCount[0], ref tempInt, ref home_Offset[0]);
                    // Escape distance copied from tempInt as in the other home getters.
                    home_EscapeDistance[0] = tempInt;

                    // The entry shows the offset transition with the other fields.
                    if (home_Offset[1] != home_Offset[0])
                        Log.Add(new LogInfo(axisName, "PmHomeGetConfig", string.Format(
                            "deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3}. homeEzCount = {4}. homeEscapeDistance = {5}. homeOffset = {6} → {7}",
                            motInfo.ID, info.nodeID, home_Mode[0], home_Direction[0], home_EzCount[0], home_EscapeDistance[0], home_Offset[1], home_Offset[0]),
                            errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeOffset_Get", ex));
                }

                // Returns the offset from slot 0.
                return home_Offset[0];
            }
            // Resends the four cached fields with the new offset, which goes out as a double.
            set
            {
                try
                {
                    // The cached escape distance is truncated to int here as in every home setter.
                    errorCode = SafeNativeMethods.PmHomeSetConfig(motInfo.ID, info.nodeID, ID,
                        home_Mode[0], home_Direction[0], home_EzCount[0], (int)home_EscapeDistance[0], value);
                    Log.Add(new LogInfo(axisName, "PmHomeSetConfig", string.Format(
                        "deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3}. homeEzCount = {4}. homeEscapeDistance = {5}. homeOffset = {6}",
                        motInfo.ID, info.nodeID, home_Mode[0], home_Direction[0], home_EzCount[0], home_EscapeDistance[0], value), errorCode, LogLevel.CMD));

                    // Only the offset cache follows a successful write.
                    if (errorCode == 0)
                        home_Offset[0] = value;
                }
                catch (Exception ex)
                {
                    // Tagged homeOffset_Set.
                    Log.Add(new LogInfo(axisName, "homeOffset_Set", ex));
                }
            }
        }

        /// <summary>
        /// Reads and writes the home position-clear mode through its own call pair, separate from
        /// the combined home config, so its setter needs no companion caches.
        /// </summary>
        public override int Home_PosClrMode
        {
            get
            {
                try
                {
                    // Slot 1 keeps the previous clear mode.
                    home_PosClrMode[1] = home_PosClrMode[0];
                    // Reads the mode into slot 0.
                    errorCode = SafeNativeMethods.PmHomeGetPosClrMode(motInfo.ID, info.nodeID, ID, ref home_PosClrMode[0]);

                    // Logs only on change.
                    if (home_PosClrMode[1] != home_PosClrMode[0])
                        Log.Add(new LogInfo(axisName, "PmHomeGetPosClrMode", string.Format(
                            "deviceID = {0}. nodeID = {1}. homePosClrMode = {2} → {3}",
                            motInfo.ID, info.nodeID, home_PosClrMode[1], home_PosClrMode[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homePosClrMode_Get", ex));
                }

                // Returns slot 0.
                return home_PosClrMode[0];
            }
            // Writes the clear mode and caches it on success.
            set
            {
                try
                {
                    // The int value is passed as given.
                    errorCode = SafeNativeMethods.PmHomeSetPosClrMode(motInfo.ID, info.nodeID, ID, value);
                    Log.Add(new LogInfo(axisName, "PmHomeSetPosClrMode", string.Format(
                        "deviceID = {0}. nodeID = {1}. homePosClrMode = {2}",
                        motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));

                    // A rejected mode is not cached.
                    if (errorCode == 0)
                        home_PosClrMode[0] = value;
                }
                catch (Exception ex)
                {
                    // Tagged homePosClrMode_Set.
                    Log.Add(new LogInfo(axisName, "homePosClrMode_Set", ex));
                }
            }
        }

        /// <summary>
        /// Home 동기 완료 혹은 대기 상태를 Get 합니다.
        /// 0 : done
        /// 1 : busy
        /// </summary>
        public override int HomeIsBusy
        {
            // Uses the same done query as SxIsBusy, but returns an int with the meaning inverted
            // to 1 for busy and 0 for done.
            get
            {
                try
                {
                    // The done flag is first written into homeIsBusy by reference, so for a moment
                    // the field holds the opposite of its name.
                    errorCode = SafeNativeMethods.PmSxIsDone(motInfo.ID, info.nodeID, ID, ref homeIsBusy);
                    // The logged value is the raw done flag, before inversion.
                    Log.Add(new LogInfo(axisName, "PmSxIsDone", string.Format(
                        "deviceID = {0}. nodeID = {1}. isDone = {2}",
                        motInfo.ID, info.nodeID, homeIsBusy), errorCode, LogLevel.ALL));

                    // 0 from the device means not done, so it becomes 1 (busy); any non-zero value
                    // becomes 0 (done). The return code is not checked first.
                    homeIsBusy = (homeIsBusy == 0) ? 1 : 0;
                }
                catch (Exception ex)
                {
                    // If the query throws, homeIsBusy keeps the value from the previous call,
                    // already inverted.
                    Log.Add(new LogInfo(axisName, "homeIsBusy_Get", ex));
                }


                // Returns the inverted flag.
                return homeIsBusy;
            }
        }

        /// <summary>
        /// 축의 Home 완료 정보를 Get or Set 합니다.
        /// (true : 완료 / false : 미완료)
        /// </summary>
        public override int HomeSuccess
        {
            // Reads the home-success flag fresh on each access and returns it unchanged.
            get
            {
                try
                {
                    // The flag is written directly into homeSuccess.
                    errorCode = SafeNativeMethods.PmHomeGetSuccess(motInfo.ID, info.nodeID, ID, ref homeSuccess);
                    Log.Add(new LogInfo(axisName, "PmHomeGetSuccess", string.Format(
                        "deviceID = {0}. nodeID = {1}. homeSuccess = {2}",
                        motInfo.ID, info.nodeID, homeSuccess), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeSuccess_Get", ex));
                }

                // Returns the latest read, or the previous value after a throw.
                return homeSuccess;
            }
            // Writes the success flag, for example to clear it before homing, and caches it on
            // success.
            set
            {
                try
                {
                    // The int value is passed as given.
                    errorCode = SafeNativeMethods.PmHomeSetSuccess(motInfo.ID, info.nodeID, ID, value);
                    Log.Add(new LogInfo(axisName, "HomeSetSuccess", string.Format(
                        "deviceID = {0}. nodeID = {1}. homeSuccess = {2}",
                        motInfo.ID, info.nodeID, value), errorCode, LogLevel.CMD));

                    // The cache follows only code 0.
                    if (errorCode == 0)
                        homeSuccess = value;
                }
                catch (Exception ex)
                {
                    // Tagged homeSuccess_Set.
                    Log.Add(new LogInfo(axisName, "homeSuccess_Set", ex));
                }
            }
        }

        /// <summary>
        /// 축의 Home 구동 Speed 패턴을 Get 합니다.
        /// </summary>
        public override void GetHomeSpeed()
        {
            // Fills slot 0 of the four home speed arrays. The fifth value, logged as reverseSpeed,
            // lands in slot 1 of axisHomeWorkSpeed, so that slot is not a second work speed.
            try
            {
                // All five values are written by reference in one call.
                errorCode = SafeNativeMethods.PmHomeGetSpeedPattern(motInfo.ID, info.nodeID, ID,
                    ref axisHomeSpeedMode[0], ref axisHomeWorkSpeed[0], ref axisHomeAccSpeed[0],
                    ref axisHomeDecSpeed[0], ref axisHomeWorkSpeed[1]);

                // Logged at ALL level, like the other routine reads.
                Log.Add(new LogInfo(axisName, "PmHomeGetSpeedPattern", string.Format(
                    "deviceID = {0}. nodeID = {1}. speedMode = {2}. workSpeed = {3}. accel = {4}. decel = {5}. reverseSpeed = {6}",
                    motInfo.ID, info.nodeID, axisHomeSpeedMode[0], axisHomeWorkSpeed[0], axisHomeAccSpeed[0], axisHomeDecSpeed[0],
                    axisHomeWorkSpeed[1]), errorCode, LogLevel.ALL));
            }
            catch (Exception ex)
            {
                // Tagged HomeSpeed_Get. A throw leaves the arrays with their previous contents.
                Log.Add(new LogInfo(axisName, "HomeSpeed_Get", ex));
            }
        }

        /// <summary>
        /// 축의 Home 구동 Speed 패턴을 Apply 합니다.
        /// </summary>
        public override void SetHomeSpeed()
        {
            // Raised for the whole write. It is lowered after the try/catch, so it is cleared
            // again even when an exception is caught.
            isHomeSpeedChanging = true;

            try
            {
                // Sends slot 0 of each array, plus the reverse speed from slot 1 of the work speed
                // array.
                errorCode = SafeNativeMethods.PmHomeSetSpeedPattern(motInfo.ID, info.nodeID, ID, axisHomeSpeedMode[0],
                        axisHomeWorkSpeed[0], axisHomeAccSpeed[0], axisHomeDecSpeed[0], axisHomeWorkSpeed[1]);

                // Logged at CMD level with the values sent.
                Log.Add(new LogInfo(axisName, "PmHomeSetSpeedPattern", string.Format(
                    "deviceID = {0}. nodeID = {1}. speedMode = {2}. workSpeed = {3}. accel = {4}. decel = {5}. reverseSpeed = {6}",
                    motInfo.ID, info.nodeID, axisHomeSpeedMode[0], axisHomeWorkSpeed[0], axisHomeAccSpeed[0], axisHomeDecSpeed[0],
                    axisHomeWorkSpeed[1]), errorCode, LogLevel.CMD));

                // The app copies are updated only when the device accepted the pattern.
                if (errorCode == 0)
                {
                    // Copies slots 0 to 2 of each of the four arrays, so each needs at least three
                    // elements. Slot 1 of the work speed copy carries the reverse speed.
                    for (int i = 0; i < 3; i++)
                    {
                        appHomeSpeedMode[i] = axisHomeSpeedMode[i];
                        appHomeWorkSpeed[i] = axisHomeWorkSpeed[i];
                        appHomeAccSpeed[i] = axisHomeAccSpeed[i];
                        appHomeDecSpeed[i] = axisHomeDecSpeed[i];
                    }
                }

                // Axes is notified whether or not the write succeeded, and without a check on
                // Axes.Axis.
                Axes.AxisHomeSpeedChange();
            }
            catch (Exception ex)
            {
                // Tagged HomeSpeed_Set. The flag is still cleared after this.
                Log.Add(new LogInfo(axisName, "HomeSpeed_Set", ex));
            }

            // Lowered on every path that returns normally, so observers see it set only while this
            // method runs.
            isHomeSpeedChanging = false;
        }

        /// <summary>
        /// 해당 기능은 MotionBoard에서 지원하지 않습니다.
        /// </summary>
        /// <param name="direction"></param>
        /// <param name="isBlocking"></param>
        [Browsable(false)]
        public override void HomeMove(int direction, int isBlocking)
        {
        }

        /// <summary>
        /// 축의 Home 검출 동작을 시작합니다.
        /// </summary>
        /// <param name="direction"></param>
        public override void HomeMoveStart(int direction)
        {
            // Starts homing with the node's stored home config and home speed pattern. The home
            // setters and SetHomeSpeed must have run first for new values to apply; progress is
            // read through HomeIsBusy and HomeSuccess.
            try
            {
                // Only the board, node and axis IDs are passed.
                errorCode = SafeNativeMethods.PmHomeMoveStart(motInfo.ID, info.nodeID, ID);
                Log.Add(new LogInfo(axisName, "PmHomeMoveStart", string.Format(
                    "deviceID = {0}. info.nodeID = {1}", 
                    motInfo.ID, info.nodeID), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                // Tagged HomeMoveStart; exceptions are swallowed, so failure shows only in the log
                // and errorCode.
                Log.Add(new LogInfo(axisName, "HomeMoveStart", ex));
            }
        }

        /// <summary>
        /// MasterSlave Mode를 Get or Set 합니다.(미사용)
        /// </summary>
        [Browsable(false)]
        public override int MasterSlave_Enable
        {
            // A plain auto-property hidden from the grid; no device call reads or writes it.
            get;
            set;
        }

        /// <summary>
        /// MasterSlave Mode에서 보낼 Master 축의 ID값을 Get or Set 합니다.(미사용)
        /// </summary>
        [Browsable(false)]
        public override int MasterSlave_MasterAxisID
        {
            // Likewise stored only in this object.
            get;
            set;
        }

        /// <summary>
        /// MasterSlave Mode에서 Master 축의 방향에 따른 Slave 축의 Count 증감여부를 설정할 값qmf Get or Set 합니다. (미사용)
        /// </summary>
        [Browsable(false)]
        public override int MasterSlave_IsInverse
        {
            // Stored only in this object, hidden from the grid.
            get;
            set;
        }

        /// <summary>
        /// Master 축 기준으로 Slave축의 지령 offset을 Get or Set 합니다.
        /// 단위 : 펄스 Count
        /// </summary>
        [Browsable(false)]
        public override double RdpOffset
        {
            // Stored only in this object; no device call reads or writes it.
            get;
            set;
        }

        /// <summary>
        /// 축의 Move 동작을 시작합니다. (동기)
        /// </summary>
        /// <param name="distance"></param>
        public override bool SxMove(double distance, int isBlocking)
        {
            // Relative move by distance. isBlocking is passed straight to the native call. There
            // is no try/catch, so exceptions reach the caller.
            errorCode = SafeNativeMethods.PmSxMove(motInfo.ID, NodeID, ID, distance, isBlocking);
            // Logged at CMD level with the distance and blocking flag before the result is turned
            // into a bool.
            Log.Add(new LogInfo(axisName, "PmSxMove", string.Format(
                "deviceID : {0}. nodeID : {1}. axisID : {2}. distance : {3}. isBlocking : {4}",
                motInfo.ID, NodeID, ID, distance, isBlocking), errorCode, LogLevel.CMD));

            // True only for code 0. Any non-zero code, whatever its meaning, gives false.
            return (errorCode == 0) ? true : false;
        }

        /// <summary>
        /// 축의 Move 동작을 시작합니다. (비동기)
        /// </summary>
        /// <param name="distance"></param>
        public override bool SxMoveStart(double distance)
        {
            // Non-blocking relative move. No isBlocking argument is sent, so the call takes only
            // the distance.
            errorCode = MLink2.SafeNativeMethods.PmSxMoveStart(motInfo.ID, NodeID, ID, distance); 
            // Logged at CMD level with board, node, axis and distance.
            Log.Add(new LogInfo(axisName, "PmSxMoveStart", string.Format(                                 
                "deviceID : {0}. nodeID : {1}. axisID : {2}. distance : {3}",                              
                motInfo.ID, NodeID, ID, distance), errorCode, LogLevel.CMD));                              
                                                                                                           
            // True only on code 0.
            return (errorCode == 0) ? true : false;                                                     
        }
        
        /// <summary>
        /// 축의 MoveTo 동작을 시작 합니다. (동기)
        /// </summary>
        /// <param name="position"></param>
        public override bool SxMoveTo(double position, int isBlocking)
        {
            // Absolute move to position, with the blocking flag passed through unchanged.
            errorCode = MLink2.SafeNativeMethods.PmSxMoveTo(motInfo.ID, NodeID, ID, position, isBlocking);                                      
            // The position value is printed under the label distance.
            Log.Add(new LogInfo(axisName, "PmSxMoveTo", string.Format(                                      
                "deviceID : {0}. nodeID : {1}. axisID : {2}. distance : {3}",                               
                motInfo.ID, NodeID, ID, position), errorCode, LogLevel.CMD));                               
                                                                                                            
            // True only on code 0.
            return (errorCode == 0) ? true : false;                                                      
        }

        /// <summary>
        /// 축의 MoveTo 동작을 시작 합니다. (비동기)
        /// </summary>
        /// <param name="position"></param>
        public override bool SxMoveToStart(double position)
        {
            // Non-blocking absolute move to position.
            errorCode = MLink2.SafeNativeMethods.PmSxMoveToStart(motInfo.ID, NodeID, ID, position);                                      
            // Logged with the target position.
            Log.Add(new LogInfo(axisName, "PmSxMoveToStart", string.Format(                                      
                "deviceID : {0}. nodeID : {1}. axisID : {2}. position : {3}",                               
                motInfo.ID, NodeID, ID, position), errorCode, LogLevel.CMD));
                                                                                                            
            // True only on code 0.
            return (errorCode == 0) ? true : false;                                                      
        }
        
        /// <summary>
        /// 축의 VMove 동작을 시작 합니다. (비동기)
        /// </summary>
        /// <param name="direction"></param>
        public override bool SxVMoveStart(int direction)
        {
            // Continuous move in the given direction until a stop call. The direction int goes out
            // as given.
            errorCode = SafeNativeMethods.PmSxVMoveStart(motInfo.ID, NodeID, ID, direction);
            // Logged at CMD level with the direction.
            Log.Add(new LogInfo(axisName, "PmSxVMoveStart", string.Format(
                "deviceID : {0}. nodeID : {1}. axisID : {2}. direction : {3}",
                motInfo.ID, NodeID, ID, direction), errorCode, LogLevel.CMD));
            // True only on code 0.
            return (errorCode == 0) ? true : false;
        }

        /// <summary>
        /// 축의 Stop 동작을 시작 합니다.
        /// </summary>
        /// <param name="isWaitComplete"></param>
        public override bool SxStop(int isWaitComplete)
        {
            // Normal stop. isWaitComplete is passed through, so whether this waits for the stop to
            // finish is decided by the native call.
            errorCode = SafeNativeMethods.PmSxStop(motInfo.ID, NodeID, ID, isWaitComplete);
            // Logged at CMD level with the wait flag.
            Log.Add(new LogInfo(axisName, "PmSxStop", string.Format(                                    
                "deviceID : {0}. nodeID : {1}. axisID : {2}. isWaitComplete : {3}",                     
                motInfo.ID, NodeID, ID, isWaitComplete), errorCode, LogLevel.CMD));                     
                                                                                                     
            // True only on code 0.
            return (errorCode == 0) ? true : false;                                               
        } 

        /// <summary>
        /// 축의 Stop Emg 동작을 시작 합니다.
        /// </summary>
        public override bool SxStopEmg()
        {
            // Emergency stop with no options. Like the other motion calls, it has no try/catch.
            errorCode = SafeNativeMethods.PmSxStopEmg(motInfo.ID, NodeID, ID);
            // Logged at CMD level for every call.
            Log.Add(new LogInfo(axisName, "PmSxStopEmg", string.Format(
                "deviceID : {0}. nodeID : {1}, axisID : {2}",
                motInfo.ID, NodeID, ID), errorCode, LogLevel.CMD));
            // True only on code 0.
            return (errorCode == 0) ? true : false;
        }

        /// <summary>
        /// 축이 구동중인지 상태를 확인합니다.
        /// (true : 구동중 / false : 구동완료)
        /// </summary>
        public override bool SxIsBusy()
        {
            // The done flag is read into the shared isDone field.
            errorCode = MLink2.SafeNativeMethods.PmSxIsDone(motInfo.ID, NodeID, ID, ref isDone);
            // Logged at ALL level, so busy-wait loops write one entry per poll.
            Log.Add(new LogInfo(axisName, "PmSxIsDone", string.Format(
                "deviceID : {0}. nodeID : {1}. axisID : {2}. isDone : {3}",
                motInfo.ID, NodeID, ID, isDone), errorCode, LogLevel.ALL));
            // isDone 0 means still moving, which returns true. The return code is not checked, so
            // after a failed query the result depends on whatever isDone already held.
            return (isDone == 0) ? true : false;
        }

        /// <summary>
        /// 축의 속도 Override를 적용합니다.
        /// </summary>
        public override bool OverrideSpeed()
        {
            // Applies the speed override for this axis. No speed value is passed, so the device
            // uses what is already configured for it.
            errorCode = MLink2.SafeNativeMethods.PmOverrideSpeedSet(motInfo.ID, NodeID, ID);
            // Logged at CMD level.
            Log.Add(new LogInfo(axisName, "PmOverrideSpeedSet", string.Format(
                "deviceID : {0}. nodeID : {1}. axisID : {2}",
                motInfo.ID, NodeID, ID), errorCode, LogLevel.CMD));

            // True only on code 0.
            return (errorCode == 0) ? true : false;
        }

        /// <summary>
        /// 축의 Alarm 를 초기화 합니다.
        /// </summary>
        public override void ResetAlarm()
        {
            // Starts an alarm-reset pulse: write 1, wait, then write 0. The return value of this
            // call is not stored.
            MLink2.SafeNativeMethods.PmGnAlarmReset(motInfo.ID, NodeID, ID, 1);
            // The errorCode printed in this entry is the one left by an earlier call, since the
            // reset's own result is not assigned to it.
            Log.Add(new LogInfo(axisName, "PmGnAlarmReset", string.Format(
                "deviceID : {0}, nodeID : {1}, axisID : {2} value : 1",
                motInfo.ID, NodeID, ID), errorCode, LogLevel.CMD));

            // Blocks the calling thread for 100 ms between the two writes. Called from the UI
            // thread, it freezes the UI for that time.
            System.Threading.Thread.Sleep(100);

            // Drops the reset input back to 0, ending the pulse started above.
            MLink2.SafeNativeMethods.PmGnAlarmReset(motInfo.ID, NodeID, ID, 0);
            // Logged at CMD level, again with the errorCode left by an earlier call.
            Log.Add(new LogInfo(axisName, "PmGnAlarmReset", string.Format(
                "deviceID : {0}, nodeID : {1}, axisID : {2} value : 0",
                motInfo.ID, NodeID, ID), errorCode, LogLevel.CMD));
        }
    }
}
