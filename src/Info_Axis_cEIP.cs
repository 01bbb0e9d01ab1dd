/*
 * Exposes one motion axis, addressed by this.ID, through overrides of Info_Axis_PulseBase, turning
 * each property access or command into a SafeNativeMethods call plus a Log.Add entry. Most
 * configuration properties keep a two-slot cache: slot 0 holds the latest value and slot 1 the one
 * before it. A getter moves slot 0 into slot 1, re-reads the device and logs at SETUPCHANGE only
 * when the value moved, while a setter updates slot 0 only after a zero return. Several device
 * settings are written as a group (soft limits, ring counter, home configuration, input mode,
 * speed check), so each of their setters resends the cached sibling values, which therefore need
 * to be fresh. Speed and home-speed writes also copy the axis arrays into the app-side arrays and
 * notify Axes. Most property accessors catch and log exceptions and return the cached value, while
 * the Sx commands and the servo switch let exceptions propagate.
 */
using ElvaVia.cEIP;
using System;
using System.Text;

namespace ElvaVia
{
    /// <summary>
    /// Per-axis adapter: every member targets the device through this.ID and logs under axisName.
    /// The caches, the errorCode field and the app-side arrays it uses are not declared in this
    /// non-partial class, so they are inherited and shared by all members shown here.
    /// </summary>
    public class Info_Axis_cEIP : Info_Axis_PulseBase
    {
        /// <summary>
        /// Double-typed landing spot for the ring counter maximum returned by cemCfgRingCntr_Get.
        /// The int cache ringCounter_Max[0] is filled from it by a cast that truncates toward zero,
        /// so 2500.9 becomes 2500 and -3.7 becomes -3.
        /// </summary>
        double ringCounter_Max_double = 0;

        /// <summary>
        /// Hands both arguments straight to the base constructor. Nothing is read from the device
        /// here, so every cache keeps its initial value until the matching getter is first called.
        /// </summary>
        public Info_Axis_cEIP(Info_Mot motInfo, AInfo info)
            : base(motInfo, info)
        {
        }

        /// <summary>
        /// Overrides Init with an empty body, so this axis type adds no setup of its own at that
        /// step.
        /// </summary>
        protected override void Init()
        {
        }

        #region Get / Set Property

        /// <summary>
        /// 속도 정보를 업데이트.
        /// </summary>
        public override void GetSpeedPattern()
        {
            try
            {
                // Fills axisSpeed from three device reads. Going by the log text, slot 3 holds the
                // initial speed, slots 0 to 2 the work speed, acceleration and deceleration, and
                // slots 4 and 5 the maximum and minimum. Each call overwrites errorCode, so once
                // the method returns, the field holds only the speed-range read's result; all
                // three results still appear in the ALL-level log.
                errorCode = SafeNativeMethods.cemSxOptIniSpeed_Get(this.ID, ref axisSpeed[3]);
                Log.Add(new LogInfo(axisName, "cemSxOptIniSpeed_Get", string.Format("initSpeed = {0}", axisSpeed[3]), errorCode, LogLevel.ALL));

                // The speed mode comes back in axisSpeedMode together with the three profile
                // values. errorCode is not checked before the next read, so a failure here shows
                // up only in this log entry.
                errorCode = SafeNativeMethods.cemCfgSpeedPattern_Get(this.ID, ref axisSpeedMode, ref axisSpeed[0], ref axisSpeed[1], ref axisSpeed[2]);
                Log.Add(new LogInfo(axisName, "cemCfgSpeedPattern_Get", string.Format("speedMode = {0}. workSpeed = {1}. accel = {2}. decel = {3}", axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2]), errorCode, LogLevel.ALL));

                // Note the argument order: the minimum lands in slot 5 and the maximum in slot 4,
                // the same mapping that MaxSpeed and MinSpeed rely on.
                errorCode = SafeNativeMethods.cemCfgSpeedRange_Get(this.ID, ref axisSpeed[5], ref axisSpeed[4]);
                Log.Add(new LogInfo(axisName, "cemCfgSpeedRange_Get", string.Format("minSpeed = {0}. maxSpeed = {1}", axisSpeed[5], axisSpeed[4]), errorCode, LogLevel.ALL));
            }
            catch (Exception ex)
            {
                // An exception stops the remaining reads, so later slots keep their previous
                // values. It is logged under SpeedPattern_Get and not rethrown.
                Log.Add(new LogInfo(axisName, "SpeedPattern_Get", ex));
            }
        }

        /// <summary>
        /// 속도 정보를 다시 씀
        /// </summary>
        public override void SetSpeedPattern()
        {
            try
            {
                // Sends whatever axisSpeed currently holds, in the order initial speed, then mode
                // and profile, then range. Slots left untouched since the last GetSpeedPattern are
                // written back unchanged.
                errorCode = SafeNativeMethods.cemSxOptIniSpeed_Set(this.ID, axisSpeed[3]);
                Log.Add(new LogInfo(axisName, "cemSxOptIniSpeed_Set", string.Format("initSpeed = {0}", axisSpeed[3]), errorCode, LogLevel.CMD));

                errorCode = SafeNativeMethods.cemCfgSpeedPattern_Set(this.ID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2]);
                Log.Add(new LogInfo(axisName, "cemCfgSpeedPattern_Set", string.Format("speedMode = {0}. workSpeed = {1}. accel = {2}. decel = {3}", axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2]), errorCode, LogLevel.CMD));

                // Only the maximum from slot 4 is passed to the range setter; slot 5 is not sent
                // by this method.
                errorCode = SafeNativeMethods.cemCfgSpeedRange_Set(this.ID, axisSpeed[4]);
                Log.Add(new LogInfo(axisName, "cemCfgSpeedRange_Set", string.Format("maxSpeed = {0}", axisSpeed[4]), errorCode, LogLevel.CMD));

                //속도 설정을 완료 했으므로 application 단계의 속도 정보를 업데이트.
                appSpeedMode = axisSpeedMode;
                // The copy into appSpeedMode and appSpeed runs regardless of the error codes the
                // three writes returned; only an exception skips it. All six slots are copied,
                // including slot 5.
                for (int i = 0; i < 6; i++)
                    appSpeed[i] = axisSpeed[i];
                // The notification is made only when Axes.Axis is set. With no axis registered
                // there, the app-side arrays still change but AxisSpeedChange is not called.
                if (Axes.Axis != null) Axes.AxisSpeedChange();
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(axisName, "SpeedPattern_Set", ex));
            }
        }

        /// <summary>
        /// Ratio (%) 방식의 속도정보를 다시 씀
        /// </summary>
        /// <param name="ratio"></param>
        public override void SetSpeedRatio(double ratio)
        {
            try
            {
                // Passes the current axisSpeedMode and the ratio, with 100 for both remaining
                // arguments. axisSpeed itself is not modified by this method, so the copy below
                // publishes the same slot values that were held before the call.
                errorCode = SafeNativeMethods.cemSxSpeedRatio_Set(this.ID, axisSpeedMode, ratio, 100d, 100d);
                Log.Add(new LogInfo(axisName, "cmmSxSetSpeedRatio", string.Format("sppedMode = {0}, ratio = {1}", axisSpeedMode, ratio), errorCode, LogLevel.CMD));

                //속도 설정을 완료 했으므로 application 단계의 속도 정보를 업데이트.
                appSpeedMode = axisSpeedMode;
                // As in SetSpeedPattern, the app-side copy and the AxisSpeedChange notice happen
                // without checking errorCode; only an exception prevents them.
                for (int i = 0; i < 6; i++)
                    appSpeed[i] = axisSpeed[i];
                if (Axes.Axis != null) Axes.AxisSpeedChange();
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(axisName, "SpeedPattern_Set", ex));
            }
        }

        /// <summary>
        /// 단위 정보를 포함한 속도 정보를 업데이트.
        /// </summary>
        public override void GetSpeedPattern_T()
        {
        }

        /// <summary>
        /// 단위 정보를 포함한 속도 정보를 다시 씀
        /// </summary>
        public override void SetSpeedPattern_T()
        {

        }

        /// <summary>
        /// 최대 속도 설정. Get: 0, Set: 0.
        /// </summary>
        public override double MaxSpeed
        {
            get
            {
                try
                {
                    // Re-reads the whole speed range on every access, so reading MaxSpeed also
                    // refreshes the minimum in slot 5. On an exception, the last cached slot 4 is
                    // returned.
                    errorCode = SafeNativeMethods.cemCfgSpeedRange_Get(this.ID, ref axisSpeed[5], ref axisSpeed[4]);
                    Log.Add(new LogInfo(axisName, "cemCfgSpeedRange_Get", string.Format("minPPS = {0}. maxPPS = {1}", axisSpeed[5], axisSpeed[4]), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MaxSpeed_Get", ex));
                }
                return axisSpeed[4];
            }
            set
            {
                try
                {
                    // Sends only the new maximum. Slot 4 takes the value on a zero return. Since
                    // the getter re-reads the device anyway, this cache mainly matters to code
                    // that reads axisSpeed[4] directly, such as the log text in
                    // MasterSlave_Enable.
                    errorCode = SafeNativeMethods.cemCfgSpeedRange_Set(this.ID, (value));
                    Log.Add(new LogInfo(axisName, "cemCfgSpeedRange_Set", string.Format("maxPPS = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) axisSpeed[4] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MaxSpeed_Set", ex));
                }
            }
        }

        public override double MinSpeed
        {
            get
            {
                try
                {
                    // Same range read as MaxSpeed, but returns slot 5. This property has no
                    // setter, so the minimum cannot be written through it.
                    errorCode = SafeNativeMethods.cemCfgSpeedRange_Get(this.ID, ref axisSpeed[5], ref axisSpeed[4]);
                    Log.Add(new LogInfo(axisName, "cemCfgSpeedRange_Get", string.Format("minPPS = {0}. maxPPS = {1}", axisSpeed[5], axisSpeed[4]), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MinSpeed_Get", ex));
                }
                return axisSpeed[5];
            }
        }

        /// <summary>
        /// IsServO On/Off 확인
        /// </summary>
        public override bool IsServoOn
        {
            get
            {
                // The previous state moves into slot 1 before polling, so the SETUPCHANGE entry
                // fires only on a transition. For example, if slot 0 is false and the device
                // reports 1, the log reads False → True; repeated polls at the same state write
                // nothing.
                servoOnState[1] = servoOnState[0];
                // Unlike most getters here, this accessor has no try/catch, so an exception from
                // the call reaches the caller. A failed read still updates slot 0 from whatever
                // tempServoOn holds afterwards.
                errorCode = SafeNativeMethods.cemGnServoOn_Get(this.ID, ref tempServoOn);
                // Only a reported 1 counts as on; 0 or any other integer maps to false.
                servoOnState[0] = tempServoOn == 1 ? true : false;

                if(servoOnState[0] != servoOnState[1])
                    Log.Add(new LogInfo(axisName, "cemGnServoOn_Get", string.Format("axisID : {0}. isOn : {1} → {2}", this.ID, servoOnState[1], servoOnState[0]), errorCode, LogLevel.SETUPCHANGE));
               
                return servoOnState[0];
            }
            set
            {
                // true is sent as 1 and false as 0. The history rolls only on a zero return, so
                // the next getter compares the device state against the commanded state and logs
                // if they differ.
                errorCode = SafeNativeMethods.cemGnServoOn_Set(this.ID, value == true ? 1 : 0);
                Log.Add(new LogInfo(axisName, "cemGnServoOn_Set", string.Format("axisID : {0}. isOn : {1}", this.ID, value), errorCode, LogLevel.CMD));
                if (errorCode == 0)
                {
                    servoOnState[1] = servoOnState[0];
                    servoOnState[0] = value;
                }
            }
        }

       

        /// <summary>
        /// MIO 신호 상태를 확인
        /// </summary>
        public override int MioState
        {
            get
            {
                try
                {
                    // The status value is returned as the device reports it, with no decoding in
                    // this class. On an exception, the previously read value is returned.
                    errorCode = SafeNativeMethods.cemStReadMioStatuses(this.ID, ref mioState);
                    Log.Add(new LogInfo(axisName, "cemStReadMioStatuses", string.Format("mioState = {0}", mioState), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get", ex));
                }
                return mioState;
            }
        }

        /// <summary>
        /// 현재 모터 구동 상태를 확인
        /// </summary>
        public override int MotorState
        {
            get
            {
                try
                {
                    // Reads into slot 1 of motorState, not slot 0. When the call returns non-zero,
                    // that slot is overwritten with the error code, so callers receive a single
                    // int carrying either the motion state or the failing call's code.
                    errorCode = SafeNativeMethods.cemStReadMotionState(this.ID, ref motorState[1]);
                    Log.Add(new LogInfo(axisName, "cemStReadMotionState", string.Format("motorState = {0}", motorState[1]), errorCode, LogLevel.ALL));
                    //오류 발생 시 상태값에 오류 코드 삽입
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
        /// 축당 이송거리 설정 (단위: mm). Get: 0, Set: 0.
        /// </summary>
        public override double UnitDistance
        {
            get
            {
                try
                {
                    // The result goes to a local errorCode_sub, so this read leaves the shared
                    // errorCode field as the last other call set it; the log entry still carries
                    // the local code.
                    int errorCode_sub = 0;
                    // Slot 1 keeps the pre-read distance so the comparison below detects a change
                    // made outside this class, such as a device-side edit between two reads.
                    unitDistance[1] = unitDistance[0];
                    errorCode_sub = SafeNativeMethods.cemCfgUnitDist_Get(this.ID, ref unitDistance[0]);
                    if (unitDistance[1] != unitDistance[0])
                        Log.Add(new LogInfo(axisName, "cemCfgUnitDist_Get", string.Format("unitDistance[0] = {0} → {1}", unitDistance[1], unitDistance[0]), errorCode_sub, LogLevel.SETUPCHANGE));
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
                    // The setter does write the shared errorCode. Slot 0 follows value only on
                    // success and slot 1 is left alone, so the next get logs a change only if the
                    // device then differs from what was set.
                    errorCode = SafeNativeMethods.cemCfgUnitDist_Set(this.ID, value);
                    Log.Add(new LogInfo(axisName, "cemCfgUnitDist_Set", string.Format("unitDistance[0] = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) unitDistance[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "UnitDistance_Set", ex));
                }
            }
        }
        /// <summary>
        /// 단위 시간 기준 거리 설정 비율 (단위: /sec). Get: 0, Set: 0.
        /// </summary>
        public override double UnitSpeed
        {
            get
            {
                try
                {
                    // Same two-slot pattern as UnitDistance, but the shared errorCode holds the
                    // result. For example, a cached 1.0 and a device value of 60.0 give one
                    // SETUPCHANGE entry 1 → 60, and 60 is returned.
                    unitSpeed[1] = unitSpeed[0];                   
                    errorCode = SafeNativeMethods.cemCfgUnitSpeed_Get(this.ID, ref unitSpeed[0]);
                    if (unitSpeed[1] != unitSpeed[0])
                        Log.Add(new LogInfo(axisName, "cmmCfgUnitSpeed", string.Format("unitSpeed[0] = {0} → {1}", unitSpeed[1], unitSpeed[0]), errorCode , LogLevel.SETUPCHANGE));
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
                    // A rejected value leaves unitSpeed[0] as it was; the code is both logged and
                    // kept in errorCode for the caller to inspect.
                    errorCode = SafeNativeMethods.cemCfgUnitSpeed_Set(this.ID, value);
                    Log.Add(new LogInfo(axisName, "cmmCfgUnitSpeed", string.Format("unitSpeed[0] = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) unitSpeed[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "UniSpeed_Set", ex));
                }
            }
        }

        /// <summary>
        /// 모터 구동 신호를 발생시킨 펄스 개수를 <para>테스트용으로 사용해서는 안되는 프로퍼티. 사용시 반드시 CmdPosition 0로 초기화 해 주어야 함. Get: 0, Set: 0.</para>
        /// </summary>
        public override double CommandPosition
        {
            get
            {
                try
                {
                    // Source index 0 selects the command side of cemStPosition_Get;
                    // FeedbackPosition uses 1. The value is cached in commandPosition and returned
                    // even when the call failed, so failures show only in errorCode and the
                    // ALL-level log.
                    errorCode = SafeNativeMethods.cemStPosition_Get(this.ID, 0, ref commandPosition);
                    Log.Add(new LogInfo(axisName, "cemStPosition_Get", string.Format("source : 0. commandPosition = {0}", commandPosition), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "commandPosition_Get", ex));
                }
                return commandPosition;
            }
            set
            {
                try
                {
                    // Writes the command position for source 0. The cache follows only on a zero
                    // return, so a rejected preset leaves the previously read position in
                    // commandPosition.
                    errorCode = SafeNativeMethods.cemStPosition_Set(this.ID, 0, value);
                    Log.Add(new LogInfo(axisName, "cemStPosition_Set", string.Format("source : 0. commandPosition = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) commandPosition = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "commandPosition_Set", ex));
                }
            }
        }

        /// <summary>
        /// 인코더 입력 펄스 개수를 테스트용으로 사용해서는 안되는 프로퍼티. 사용시 반드시 ActPosition 0으로 초기화해 주어야 함. Get: 0, Set: 0.
        /// </summary>
        public override double FeedbackPosition
        {
            get
            {
                try
                {
                    // Mirror of CommandPosition with source 1, kept in feedbackPosition. The two
                    // caches are separate fields, so presetting one does not change the other's
                    // cached value in this class.
                    errorCode = SafeNativeMethods.cemStPosition_Get(this.ID, 1, ref feedbackPosition);
                    Log.Add(new LogInfo(axisName, "cemStPosition_Get", string.Format("source : 1. feedbackPosition = {0}", feedbackPosition), errorCode, LogLevel.ALL));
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
                    // Presets source 1 only. For example, writing 0 here and getting a zero return
                    // sets feedbackPosition to 0 while commandPosition keeps its last read value.
                    errorCode = SafeNativeMethods.cemStPosition_Set(this.ID, 1, value);
                    Log.Add(new LogInfo(axisName, "cemStPosition_Set", string.Format("source : 1. feedbackPosition = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) feedbackPosition = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "feedbackPosition_Set", ex));
                }
            }
        }

        public override int CommandCount
        {
            get
            {
                try
                {
                    // Integer counterpart of CommandPosition: cemStCount_Get with source 0 fills
                    // commandCount. Positions are doubles and counts are ints, and this class
                    // keeps them in separate fields with no conversion between them.
                    errorCode = SafeNativeMethods.cemStCount_Get(this.ID, 0, ref commandCount);
                    Log.Add(new LogInfo(axisName, "cemStCount_Get", string.Format("source : 0. commandCount = {0}", commandCount), errorCode, LogLevel.ALL));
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
                    // Writes the command count for source 0; commandCount follows only when the
                    // call returns zero.
                    errorCode = SafeNativeMethods.cemStCount_Set(this.ID, 0, value);
                    Log.Add(new LogInfo(axisName, "cemStCount_Set", string.Format("source : 0. commandCount = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) commandCount = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "commandCount_Set", ex));
                }
            }
        }

        public override int FeedbackCount
        {
            get
            {
                try
                {
                    // Source 1 again pairs with the feedback side, matching the convention of the
                    // position and speed readers.
                    errorCode = SafeNativeMethods.cemStCount_Get(this.ID, 1, ref feedbackCount);
                    Log.Add(new LogInfo(axisName, "cemStCount_Get", string.Format("source : 1. feedbackCount = {0}", feedbackCount), errorCode, LogLevel.ALL));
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
                    // Presets the feedback count. A non-zero return is logged at CMD level and
                    // leaves feedbackCount unchanged.
                    errorCode = SafeNativeMethods.cemStCount_Set(this.ID, 1, value);
                    Log.Add(new LogInfo(axisName, "cemStCount_Set", string.Format("source : 1. feedbackCount = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) feedbackCount = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "feedbackCount_Set", ex));
                }
            }
        }

        /// <summary>
        /// 가감속 처리중인 명령 속도를 확인. Get: 0, Set: Null.
        /// </summary>
        public override double CommandSpeed
        {
            get
            {
                try
                {
                    // Read-only property. Each access reads source 0 into commandSpeed and returns
                    // it; if the call throws, the last cached speed is returned.
                    errorCode = SafeNativeMethods.cemStSpeed_Get(this.ID, 0, ref commandSpeed);
                    Log.Add(new LogInfo(axisName, "cemStSpeed_Get", string.Format("source : 0. commandSpeed = {0}", commandSpeed), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "commandSpeed_Get", ex));
                }
                return commandSpeed;
            }
        }

        /// <summary>
        /// 인코더 입력펄스를 변환한 현재 속도를 확인. Get: 0, Set: Null.
        /// </summary>
        public override double FeedbackSpeed
        {
            get
            {
                try
                {
                    // Source 1 reads the feedback speed into feedbackSpeed. There is no change
                    // tracking, so every poll produces an ALL-level log entry.
                    errorCode = SafeNativeMethods.cemStSpeed_Get(this.ID, 1, ref feedbackSpeed);
                    Log.Add(new LogInfo(axisName, "cemStSpeed_Get", string.Format("source : 1. feedbackSpeed = {0}", feedbackSpeed), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "feedbackSpeed_Get", ex));
                }
                return feedbackSpeed;
            }
        }

        /// <summary>
        /// 인코더 입력 펄스 필터 사용 여부 설정. Get: 0, Set: 0.
        /// </summary>
        public override int Filter_Enable
        {
            get
            {
                try
                {
                    // Uses the shared errorCode. The first read after construction compares
                    // against filter_Enable[0]'s initial value, so a device value that differs
                    // from it produces one SETUPCHANGE entry on the first access.
                    filter_Enable[1] = filter_Enable[0];
                    errorCode = SafeNativeMethods.cemCfgFilter_Get(this.ID, ref filter_Enable[0]);
                    if (filter_Enable[1] != filter_Enable[0])
                        Log.Add(new LogInfo(axisName, "cemCfgFilter_Get", string.Format("enable = {0} → {1}", filter_Enable[1], filter_Enable[0]), errorCode
                            , LogLevel.SETUPCHANGE));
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
                    // On success the cached flag takes value. Slot 1 is not rolled here, so a
                    // write never appears as a SETUPCHANGE entry.
                    errorCode = SafeNativeMethods.cemCfgFilter_Set(this.ID, value);
                    Log.Add(new LogInfo(axisName, "cemCfgFilter_Set", string.Format("enable = {0}.", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) filter_Enable[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "FilterEnable_Set", ex));
                }
            }
        }

        /// <summary>
        /// A, B상 인코더 입력 펄스 필터 사용 여부 설정. Get: 0, Set: 0.
        /// </summary>
        public override int Filter_Enable_Enc
        {
            get
            {
                try
                {
                    filter_Enable_Enc[1] = filter_Enable_Enc[0];
                    // Both encoder-filter properties go through cemCfgFilterAB with a selector, 0
                    // here and 1 in Filter_Enable_PAPB, and each keeps its own two-slot cache.
                    errorCode = SafeNativeMethods.cemCfgFilterAB_Get(this.ID, 0, ref filter_Enable_Enc[0]);
                    if (filter_Enable_Enc[1] != filter_Enable_Enc[0])
                        Log.Add(new LogInfo(axisName, "cemCfgFilterAB_Get", string.Format("enable = {0} → {1}", filter_Enable_Enc[1], filter_Enable_Enc[0]), errorCode, LogLevel.SETUPCHANGE));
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
                    // Selector 0 again, matching the getter; sending the wrong selector would
                    // change the other filter's setting instead.
                    errorCode = SafeNativeMethods.cemCfgFilterAB_Set(this.ID, 0, value);
                    Log.Add(new LogInfo(axisName, "cemCfgFilterAB_Set", string.Format("enable = {0}.", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) filter_Enable_Enc[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "Encoder Filter Set", ex));
                }
            }
        }

        /// <summary>
        /// P상, P상, M상, S상 인코더 입력 펄스 필터 사용 여부 설정. Get: 0, Set: 0.
        /// </summary>
        public override int Filter_Enable_PAPB
        {
            get
            {
                try
                {
                    filter_Enable_PAPB[1] = filter_Enable_PAPB[0];
                    // Selector 1 reads the second filter group into filter_Enable_PAPB,
                    // independent of filter_Enable_Enc.
                    errorCode = SafeNativeMethods.cemCfgFilterAB_Get(this.ID, 1, ref filter_Enable_PAPB[0]);
                    if (filter_Enable_PAPB[1] != filter_Enable_PAPB[0])
                        Log.Add(new LogInfo(axisName, "cemCfgFilterAB_Get", string.Format("enable = {0} → {1}", filter_Enable_PAPB[1], filter_Enable_PAPB[0]), errorCode, LogLevel.SETUPCHANGE));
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
                    // Writes selector 1. As with the other setters, the cache moves only on a zero
                    // return.
                    errorCode = SafeNativeMethods.cemCfgFilterAB_Set(this.ID, 1, value);
                    Log.Add(new LogInfo(axisName, "cemCfgFilterAB_Set", string.Format("enable = {0}.", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) filter_Enable_PAPB[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "PAPB Filter Set", ex));
                }
            }
        }

        /// <summary>
        /// 알람 신호 상태 설정 (0: Low, 1: High). Get: 0, Set: 0.
        /// </summary>
        public override int Alarm_Logic
        {
            get
            {
                try
                {
                    // The MIO property accessors from here on call cemCfgMioProperty_Get/Set with
                    // a fixed property index, 0 for this one, counting up to 25 for SVON_Logic.
                    // The index in a getter and in its setter must match, or the pair would read
                    // one property and write another.
                    int errorCode_sub = 0;
                    logic_Alarm[1] = logic_Alarm[0];
                    // Index 0 for the alarm logic level. The code stays local, so the shared
                    // errorCode is not changed by this read.
                    errorCode_sub = SafeNativeMethods.cemCfgMioProperty_Get(this.ID, 0, ref logic_Alarm[0]);
                    if (logic_Alarm[1] != logic_Alarm[0])
                        Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Get", string.Format("propID = cmALM_LOGIC. propVal = {0} → {1}", logic_Alarm[1], logic_Alarm[0]), errorCode_sub, LogLevel.SETUPCHANGE));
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
                    int errorCode_sub = 0;
                    // A local code again. Slot 0 changes only on a zero return, and slot 1 keeps
                    // the value from the last read.
                    errorCode_sub = SafeNativeMethods.cemCfgMioProperty_Set(this.ID, 0, value);
                    Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Set", string.Format("propID = cmALM_LOGIC. propVal = {0}", value), errorCode_sub, LogLevel.CMD));
                    if (errorCode_sub == 0) logic_Alarm[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(Alarm_Logic)", ex));
                }
            }
        }

        /// <summary>
        /// 알람 신호 감지시 정지 방법 설정 (0: 비상 정지, 1:급 정지). Get: 0, Set: 0.
        /// </summary>
        public override int Alarm_StopMode
        {
            get
            {
                try
                {
                    int errorCode_sub = 0;
                    mode_Alarm[1] = mode_Alarm[0];
                    // Index 1. The getter keeps its code local, but the setter below stores it in
                    // the shared errorCode, unlike Alarm_Logic.
                    errorCode_sub = SafeNativeMethods.cemCfgMioProperty_Get(this.ID, 1, ref mode_Alarm[0]);
                    if (mode_Alarm[1] != mode_Alarm[0])
                        Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Get", string.Format("propID = cmALM_MODE. propVal = {0} → {1}", mode_Alarm[1], mode_Alarm[0]), errorCode_sub, LogLevel.SETUPCHANGE));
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
                    // A failed write leaves mode_Alarm[0] unchanged and the code stays in
                    // errorCode for the caller.
                    errorCode = SafeNativeMethods.cemCfgMioProperty_Set(this.ID, 1, value);
                    Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Set", string.Format("propID = cmALM_MODE. propVal = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) mode_Alarm[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(ALM_MODE)", ex));
                }
            }
        }

        /// <summary>
        /// 위치비교 신호 출력 레벨 Low, High (0: Low, 1: High). Get: 0 ,Set: 0.
        /// </summary>
        public override int CMP_Logic
        {
            get
            {
                try
                {
                    int errorCode_sub = 0;
                    logic_CMP[1] = logic_CMP[0];
                    // Index 2 for the position-compare output level, with the same local-code
                    // handling as Alarm_Logic.
                    errorCode_sub = SafeNativeMethods.cemCfgMioProperty_Get(this.ID, 2, ref logic_CMP[0]);
                    if (logic_CMP[1] != logic_CMP[0])
                        Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Get", string.Format("propID = cmCMP_LOGIC. propVal = {0} → {1}", logic_CMP[1], logic_CMP[0]), errorCode_sub, LogLevel.SETUPCHANGE));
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
                    int errorCode_sub = 0;
                    // Writes index 2. A non-zero code is logged at CMD level and the cache keeps
                    // its previous level.
                    errorCode_sub = SafeNativeMethods.cemCfgMioProperty_Set(this.ID, 2, value);
                    Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Set", string.Format("propID = cmCMP_LOGIC. propVal = {0}", value), errorCode_sub, LogLevel.CMD));
                    if (errorCode_sub == 0) logic_CMP[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(cmCMP_LOGIC)", ex));
                }
            }
        }

        /// <summary>
        /// DR 신호의 입력 레벨(0: Low, 1: High. Get: 0 ,Set: 0.
        /// </summary>
        public override int DR_Logic
        {
            get
            {
                try
                {
                    int errorCode_sub = 0;
                    logic_DR[1] = logic_DR[0];
                    // Index 3 for the DR input level. For example, a cached 0 and a device value
                    // of 1 log 0 → 1 once; later reads at 1 stay silent.
                    errorCode_sub = SafeNativeMethods.cemCfgMioProperty_Get(this.ID, 3, ref logic_DR[0]);
                    if (logic_DR[1] != logic_DR[0])
                        Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Get", string.Format("propID = cmDR_LOGIC. propVal = {0} → {1}", logic_DR[1], logic_DR[0]), errorCode_sub, LogLevel.SETUPCHANGE));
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
                    int errorCode_sub = 0;
                    errorCode_sub = SafeNativeMethods.cemCfgMioProperty_Set(this.ID, 3, value);
                    Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Set", string.Format("propID = cmDR_LOGIC. propVal = {0}", value), errorCode_sub, LogLevel.CMD));
                    if (errorCode_sub == 0) logic_DR[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(cmDR_LOGIC)", ex));
                }
            }
        }

        /// <summary>
        /// 역방향 리미트 입력 레벨(0: Low, 1: High). Get: 0, Set:0.
        /// </summary>
        public override int EL_N_Logic
        {
            get
            {
                try
                {
                    int errorCode_sub = 0;
                    logic_NEL[1] = logic_NEL[0];
                    // Index 4 is shared with EL_P_Logic, so both getters read the same device
                    // value into different caches. After EL_P_Logic picks up a change, EL_N_Logic
                    // logs the same change again on its own next read.
                    errorCode_sub = SafeNativeMethods.cemCfgMioProperty_Get(this.ID, 4, ref logic_NEL[0]);
                    if (logic_NEL[1] != logic_NEL[0])
                        Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Get", string.Format("propID = EL_LOGIC. propVal = {0} → {1}", logic_NEL[1], logic_NEL[0]), errorCode_sub, LogLevel.SETUPCHANGE));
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
                    int errorCode_sub = 0;
                    errorCode_sub = SafeNativeMethods.cemCfgMioProperty_Set(this.ID, 4, value);
                    Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Set", string.Format("propID = EL_LOGIC. propVal = {0}", value), errorCode_sub, LogLevel.CMD));
                    // On success both caches take the value, because the pair shares one device
                    // property. For example, setting 1 here leaves logic_NEL[0] and logic_PEL[0]
                    // both at 1. Slot 1 of each is left alone, so neither getter logs the write as
                    // a change.
                    if (errorCode_sub == 0)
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
        /// 정방향 리미트 입력 레벨(0: Low, 1: High). Get: 0, Set:0.
        /// </summary>
        public override int EL_P_Logic
        {
            get
            {
                try
                {
                    int errorCode_sub = 0;
                    logic_PEL[1] = logic_PEL[0];
                    // Same index 4 as EL_N_Logic, but tracked in logic_PEL, so this getter's
                    // change detection is independent of the negative-side cache.
                    errorCode_sub = SafeNativeMethods.cemCfgMioProperty_Get(this.ID, 4, ref logic_PEL[0]);
                    if (logic_PEL[1] != logic_PEL[0])
                        Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Get", string.Format("propID = EL_LOGIC. propVal = {0} → {1}", logic_PEL[1], logic_PEL[0]), errorCode_sub, LogLevel.SETUPCHANGE));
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
                    int errorCode_sub = 0;
                    errorCode_sub = SafeNativeMethods.cemCfgMioProperty_Set(this.ID, 4, value);
                    Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Set", string.Format("propID = EL_LOGIC. propVal = {0}", value), errorCode_sub, LogLevel.CMD));
                    // The mirror of the EL_N_Logic setter: a successful write updates both limit
                    // caches to keep them consistent with the single device setting.
                    if (errorCode_sub == 0)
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
        /// 리밋 신호 감지시 정지 방법 선택. Get: 0, Set: 0.
        /// </summary>
        public override int EL_StopMode
        {
            get
            {
                try
                {
                    int errorCode_sub = 0;
                    mode_EL[1] = mode_EL[0];
                    // Index 5 for the limit stop mode, stored in mode_EL with the usual two-slot
                    // history.
                    errorCode_sub = SafeNativeMethods.cemCfgMioProperty_Get(this.ID, 5, ref mode_EL[0]);
                    if (mode_EL[1] != mode_EL[0])
                        Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Get", string.Format("propID = cmEL_MODE. propVal = {0} → {1}", mode_EL[1], mode_EL[0]), errorCode_sub, LogLevel.SETUPCHANGE));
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
                    int errorCode_sub = 0;
                    errorCode_sub = SafeNativeMethods.cemCfgMioProperty_Set(this.ID, 5, value);
                    Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Set", string.Format("propID = cmEL_MODE. propVal = {0}", value), errorCode_sub, LogLevel.CMD));
                    if (errorCode_sub == 0) mode_EL[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(EL_MODE)", ex));
                }
            }
        }

        /// <summary>
        /// ERC 신호 출력 레벨(0: Low, 1: High). Get: 0 ,Set: 0.
        /// </summary>
        public override int ERC_Logic
        {
            get
            {
                try
                {
                    int errorCode_sub = 0;
                    logic_ERC[1] = logic_ERC[0];
                    // Index 6 for the ERC output level, tracked in logic_ERC.
                    errorCode_sub = SafeNativeMethods.cemCfgMioProperty_Get(this.ID, 6, ref logic_ERC[0]);
                    if (logic_ERC[1] != logic_ERC[0])
                        Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Get", string.Format("propID = cmERC_LOGIC. propVal = {0} → {1}", logic_ERC[1], logic_ERC[0]), errorCode_sub, LogLevel.SETUPCHANGE));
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
                    int errorCode_sub = 0;
                    errorCode_sub = SafeNativeMethods.cemCfgMioProperty_Set(this.ID, 6, value);
                    Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Set", string.Format("propID = cmERC_LOGIC. propVal = {0}", value), errorCode_sub, LogLevel.CMD));
                    if (errorCode_sub == 0) logic_ERC[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(cmERC_LOGIC)", ex));
                }
            }
        }

        /// <summary>
        /// ERC 신호 출력 방법 설정(0: H/W Out Only, 1: On/Off Mode, 2: Fixed Pulse). Get: 0, Set: 0.
        /// </summary>
        public override int ERC_Out
        {
            get
            {
                try
                {
                    int errorCode_sub = 0;
                    out_ERC[1] = out_ERC[0];
                    // Index 7 for the ERC output method, tracked in out_ERC. No range check is
                    // made in this class before the value is sent or after it is read.
                    errorCode_sub = SafeNativeMethods.cemCfgMioProperty_Get(this.ID, 7, ref out_ERC[0]);
                    if (out_ERC[1] != out_ERC[0])
                        Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Get", string.Format("propID = cmERC_OUT. propVal = {0} → {1}", out_ERC[1], out_ERC[0]), errorCode_sub, LogLevel.SETUPCHANGE));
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
                    int errorCode_sub = 0;
                    errorCode_sub = SafeNativeMethods.cemCfgMioProperty_Set(this.ID, 7, value);
                    Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Set", string.Format("propID = ERC_OUT. propVal = {0}", value), errorCode_sub, LogLevel.CMD));
                    if (errorCode_sub == 0) out_ERC[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(ERC_OUT)", ex));
                }
            }
        }

        /// <summary>
        /// EZ 신호의 입력 레벨(0: Low, 1: High). Get: 0, Set: 0.
        /// </summary>
        public override int EZ_Logic
        {
            get
            {
                try
                {
                    int errorCode_sub = 0;
                    logic_EZ[1] = logic_EZ[0];
                    // Index 8 for the EZ input level.
                    errorCode_sub = SafeNativeMethods.cemCfgMioProperty_Get(this.ID, 8, ref logic_EZ[0]);
                    if (logic_EZ[1] != logic_EZ[0])
                        Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Get", string.Format("propID = cmEZ_LOGIC. propVal = {0} → {1}", logic_EZ[1], logic_EZ[0]), errorCode_sub, LogLevel.SETUPCHANGE));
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
                    int errorCode_sub = 0;
                    errorCode_sub = SafeNativeMethods.cemCfgMioProperty_Set(this.ID, 8, value);
                    Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Set", string.Format("propID = cmEZ_LOGIC. propVal = {0}", value), errorCode_sub, LogLevel.CMD));
                    if (errorCode_sub == 0) logic_EZ[0] = value;

                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(cmEZ_LOGIC)", ex));
                }
            }
        }

        /// <summary>
        /// INPOSITION 신호 출력 사용 여부(0: Disable, 1: Enable). Get: 0, Set: 0.
        /// </summary>
        public override int Inposition_Enable
        {
            get
            {
                try
                {
                    int errorCode_sub = 0;
                    enable_INP[1] = enable_INP[0];
                    // Index 9 for the in-position enable flag; index 10 for its input level
                    // follows in Inposition_Logic.
                    errorCode_sub = SafeNativeMethods.cemCfgMioProperty_Get(this.ID, 9, ref enable_INP[0]);
                    if (enable_INP[1] != enable_INP[0])
                        Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Get", string.Format("propID = cmINP_EN. propVal = {0} → {1}", enable_INP[1], enable_INP[0]), errorCode_sub, LogLevel.SETUPCHANGE));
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
                    int errorCode_sub = 0;
                    errorCode_sub = SafeNativeMethods.cemCfgMioProperty_Set(this.ID, 9, value);
                    Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Set", string.Format("propID = cmINP_EN. propVal = {0}", value), errorCode_sub, LogLevel.CMD));
                    if (errorCode_sub == 0) enable_INP[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(INP_Enable)", ex));
                }
            }
        }

        /// <summary>
        /// INPOSITION 신호 입력 레벨(0: Low, 1: High). Get: 0, Set: 0.
        /// </summary>
        public override int Inposition_Logic
        {
            get
            {
                try
                {
                    int errorCode_sub = 0;
                    logic_INP[1] = logic_INP[0];
                    // Index 10, tracked separately in logic_INP, so the enable flag and the level
                    // each report their own changes.
                    errorCode_sub = SafeNativeMethods.cemCfgMioProperty_Get(this.ID, 10, ref logic_INP[0]);
                    if (logic_INP[1] != logic_INP[0])
                        Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Get", string.Format("propID = cmINP_LOGIC. propVal = {0} → {1}", logic_INP[1], logic_INP[0]), errorCode_sub, LogLevel.SETUPCHANGE));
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
                    int errorCode_sub = 0;
                    errorCode_sub = SafeNativeMethods.cemCfgMioProperty_Set(this.ID, 10, value);
                    Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Set", string.Format("propID = cmINP_LOGIC. propVal = {0}", value), errorCode_sub, LogLevel.CMD));
                    if (errorCode_sub == 0) logic_INP[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(INP_LOGIC)", ex));
                }
            }
        }

        /// <summary>
        /// 위치결정 후 위치 Latch 레벨(0: Low, 1: High). Get: 0, Set: 0.
        /// </summary>
        public override int LTC_Logic
        {
            get
            {
                try
                {
                    int errorCode_sub = 0;
                    logic_LTC[1] = logic_LTC[0];
                    // Index 11 for the latch level, tracked in logic_LTC.
                    errorCode_sub = SafeNativeMethods.cemCfgMioProperty_Get(this.ID, 11, ref logic_LTC[0]);
                    if (logic_LTC[1] != logic_LTC[0])
                        Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Get", string.Format("propID = cmLTC_LOGIC. propVal = {0} → {1}", logic_LTC[1], logic_LTC[0]), errorCode_sub, LogLevel.SETUPCHANGE));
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
                    int errorCode_sub = 0;
                    errorCode_sub = SafeNativeMethods.cemCfgMioProperty_Set(this.ID, 11, value);
                    Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Set", string.Format("propID = cmLTC_LOGIC. propVal = {0}", value), errorCode_sub, LogLevel.CMD));
                    if (errorCode_sub == 0) logic_LTC[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(LTC_LOGIC)", ex));
                }
            }
        }

        /// <summary>
        /// 위치결정 후 인코더 Latch 여부(0: Disable, 1: Enable). Get: 0, Set: 0.
        /// </summary>
        public override int LTC2_Source
        {
            get
            {
                try
                {
                    int errorCode_sub = 0;
                    source_LTC2[1] = source_LTC2[0];
                    // Index 12 for the second latch source, tracked in source_LTC2.
                    errorCode_sub = SafeNativeMethods.cemCfgMioProperty_Get(this.ID, 12, ref source_LTC2[0]);
                    if (source_LTC2[1] != source_LTC2[0])
                        Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Get", string.Format("propID = cmLTC_LTC2SRC. propVal = {0} → {1}", source_LTC2[1], source_LTC2[0]), errorCode_sub, LogLevel.SETUPCHANGE));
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
                    int errorCode_sub = 0;
                    errorCode_sub = SafeNativeMethods.cemCfgMioProperty_Set(this.ID, 12, value);
                    Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Set", string.Format("propID = cmLTC_LTC2SRC. propVal = {0}", value), errorCode_sub, LogLevel.CMD));
                    if (errorCode_sub == 0) source_LTC2[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(LTC2SRC)", ex));
                }
            }
        }

        /// <summary>
        /// 원점 입력 레벨(0: Low, 1: High). Get: 0, Set: 0.
        /// </summary>
        public override int ORG_Logic
        {
            get
            {
                try
                {
                    int errorCode_sub = 0;
                    logic_ORG[1] = logic_ORG[0];
                    // Index 13 for the origin input level.
                    errorCode_sub = SafeNativeMethods.cemCfgMioProperty_Get(this.ID, 13, ref logic_ORG[0]);
                    if (logic_ORG[1] != logic_ORG[0])
                        Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Get", string.Format("propID = cmORG_LOGIC. propVal = {0} → {1}", logic_ORG[1], logic_ORG[0]), errorCode_sub, LogLevel.SETUPCHANGE));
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
                    int errorCode_sub = 0;
                    errorCode_sub = SafeNativeMethods.cemCfgMioProperty_Set(this.ID, 13, value);
                    Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Set", string.Format("propID = cmORG_LOGIC. propVal = {0}", value), errorCode_sub, LogLevel.CMD));
                    if (errorCode_sub == 0) logic_ORG[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(ORG_Logic)", ex));
                }
            }
        }

        /// <summary>
        /// SD 신호 사용 여부(0: Disable, 1: Enable). Get: 0, Set: 0.
        /// </summary>
        public override int SD_Enable
        {
            get
            {
                try
                {
                    sd_Enable[1] = sd_Enable[0];
                    // Index 14. The SD accessors store their code in the shared errorCode for both
                    // get and set, unlike most neighbouring MIO properties, which use a local.
                    errorCode = SafeNativeMethods.cemCfgMioProperty_Get(this.ID, 14, ref sd_Enable[0]);
                    if (sd_Enable[1] != sd_Enable[0])
                        Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Get", string.Format("propID = cmSD_EN. propVal = {0} → {1}", sd_Enable[1], sd_Enable[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(SD_Enable)", ex));
                }
                return sd_Enable[0];
            }
            set
            {
                try
                {
                    errorCode = SafeNativeMethods.cemCfgMioProperty_Set(this.ID, 14, value);
                    Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Set", string.Format("propID = cmSD_EN. propVal = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) sd_Enable[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(SD_Enable)", ex));
                }
            }
        }

        /// <summary>
        /// SD 신호 입력 레벨(0: Low, 1: High). Get: 0, Set: 0.
        /// </summary>
        public override int SD_Logic
        {
            get
            {
                try
                {
                    sd_Logic[1] = sd_Logic[0];
                    // Index 15 for the SD input level, tracked in sd_Logic.
                    errorCode = SafeNativeMethods.cemCfgMioProperty_Get(this.ID, 15, ref sd_Logic[0]);
                    if (sd_Logic[1] != sd_Logic[0])
                        Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Get", string.Format("propID = cmSD_LOGIC. propVal = {0} → {1}", sd_Logic[1], sd_Logic[0]), errorCode, LogLevel.SETUPCHANGE));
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
                    errorCode = SafeNativeMethods.cemCfgMioProperty_Set(this.ID, 15, value);
                    Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Set", string.Format("propID = cmSD_LOGIC. propVal = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) sd_Logic[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(SD_LOGIC)", ex));
                }
            }
        }

        /// <summary>
        /// SD 신호 감지시 인코더 Latch 여부(0: Disable, 1: Enable). Get: 0, Set: 0.
        /// </summary>
        public override int SD_Latch
        {
            get
            {
                try
                {
                    sd_Latch[1] = sd_Latch[0];
                    // Index 16 for the SD latch flag, tracked in sd_Latch.
                    errorCode = SafeNativeMethods.cemCfgMioProperty_Get(this.ID, 16, ref sd_Latch[0]);
                    if (sd_Latch[1] != sd_Latch[0])
                        Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Get", string.Format("propID = cmSD_LATCH. propVal = {0} → {1}", sd_Latch[1], sd_Latch[0]), errorCode, LogLevel.SETUPCHANGE));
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
                    errorCode = SafeNativeMethods.cemCfgMioProperty_Set(this.ID, 16, value);
                    Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Set", string.Format("propID = cmSD_LATCH. propVal = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) sd_Latch[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(SD_Latch)", ex));
                }
            }
        }

        /// <summary>
        /// SD 신호 감지 후 정지 방법(0: 비상 정지, 1: 감속 정지). Get: 0, Set: 0.
        /// </summary>
        public override int SD_Mode
        {
            get
            {
                try
                {
                    sd_Mode[1] = sd_Mode[0];
                    // Index 17 for the SD stop method, tracked in sd_Mode.
                    errorCode = SafeNativeMethods.cemCfgMioProperty_Get(this.ID, 17, ref sd_Mode[0]);
                    if (sd_Mode[1] != sd_Mode[0])
                        Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Get", string.Format("propID = cmSD_MODE. propVal = {0} → {1}", sd_Mode[1], sd_Mode[0]), errorCode, LogLevel.SETUPCHANGE));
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
                    errorCode = SafeNativeMethods.cemCfgMioProperty_Set(this.ID, 17, value);
                    Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Set", string.Format("propID = cmSD_MODE. propVal = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) sd_Mode[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(PM_SD_MODE)", ex));
                }
            }
        }

        /// <summary>
        /// 다음 위치 예약 방식(0: Manual, 1: External Low, 2: External High). Get: 0, Set: 0.
        /// </summary>
        public override int STA_Mode
        {
            get
            {
                try
                {
                    int errorCode_sub = 0;
                    mode_STA[1] = mode_STA[0];
                    // Index 18 for the next-position reservation mode, kept in mode_STA with a
                    // local error code.
                    errorCode_sub = SafeNativeMethods.cemCfgMioProperty_Get(this.ID, 18, ref mode_STA[0]);
                    if (mode_STA[1] != mode_STA[0])
                        Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Get", string.Format("propID = cmSTA_MODE. propVal = {0} → {1}", mode_STA[1], mode_STA[0]), errorCode_sub, LogLevel.SETUPCHANGE));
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
                    int errorCode_sub = 0;
                    errorCode_sub = SafeNativeMethods.cemCfgMioProperty_Set(this.ID, 18, value);
                    Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Set", string.Format("propID = cmSTA_MODE. propVal = {0}", value), errorCode_sub, LogLevel.CMD));
                    if (errorCode_sub == 0) mode_STA[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(PM_STA_MODE)", ex));
                }
            }
        }

        /// <summary>
        ///  다음 위치 예약 신호 입력 레벨(0: 기본, 1:반전). Get: 0, Set: 0.
        /// </summary>
        public override int STA_Trigger
        {
            get
            {
                try
                {
                    int errorCode_sub = 0;
                    trigger_STA[1] = trigger_STA[0];
                    // Index 19 for the reservation trigger level, kept in trigger_STA.
                    errorCode_sub = SafeNativeMethods.cemCfgMioProperty_Get(this.ID, 19, ref trigger_STA[0]);
                    if (trigger_STA[1] != trigger_STA[0])
                        Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Get", string.Format("propID = cmSTA_TRG. propVal = {0} → {1}", trigger_STA[1], trigger_STA[0]), errorCode_sub, LogLevel.SETUPCHANGE));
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
                    int errorCode_sub = 0;
                    errorCode_sub = SafeNativeMethods.cemCfgMioProperty_Set(this.ID, 19, value);
                    Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Set", string.Format("propID = cmSTA_TRG. propVal = {0}", value), errorCode_sub, LogLevel.CMD));
                    if (errorCode_sub == 0) trigger_STA[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(STA_TRG)", ex));
                }
            }
        }

        /// <summary>
        /// 다음 구동 취소 예약 신호 입력 방식(0: Low, 1: High). Get: 0, Set: 0.
        /// </summary>
        public override int STP_Mode
        {
            get
            {
                try
                {
                    int errorCode_sub = 0;
                    mode_STP[1] = mode_STP[0];
                    // Index 20, tracked in mode_STP.
                    errorCode_sub = SafeNativeMethods.cemCfgMioProperty_Get(this.ID, 20, ref mode_STP[0]);
                    if (mode_STP[1] != mode_STP[0])
                        Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Get", string.Format("propID = cmSTP_MODE. propVal = {0} → {1}", mode_STP[1], mode_STP[0]), errorCode_sub, LogLevel.SETUPCHANGE));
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
                    int errorCode_sub = 0;
                    errorCode_sub = SafeNativeMethods.cemCfgMioProperty_Set(this.ID, 20, value);
                    Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Set", string.Format("propID = cmSTP_MODE. propVal = {0}", value), errorCode_sub, LogLevel.CMD));
                    if (errorCode_sub == 0)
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

        /// <summary>
        /// Command Counter를 0으로 초기화시는 방식(0: Triggered, 1: Always). Get: 0, Set: 0.
        /// </summary>
        public override int CLR_Counter
        {
            get
            {
                try
                {
                    int errorCode_sub = 0;
                    counter_CLR[1] = counter_CLR[0];
                    // Index 21 for the counter clear mode, kept in counter_CLR.
                    errorCode_sub = SafeNativeMethods.cemCfgMioProperty_Get(this.ID, 21, ref counter_CLR[0]);
                    if (counter_CLR[1] != counter_CLR[0])
                        Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Get", string.Format("propID = cmCLR_CNTR. propVal = {0} → {1}", counter_CLR[1], counter_CLR[0]), errorCode_sub, LogLevel.SETUPCHANGE));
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
                    int errorCode_sub = 0;
                    errorCode_sub = SafeNativeMethods.cemCfgMioProperty_Set(this.ID, 21, value);
                    Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Set", string.Format("propID = cmCLR_CNTR. propVal = {0}", value), errorCode_sub, LogLevel.CMD));
                    if (errorCode_sub == 0) counter_CLR[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(CLR_CNTR)", ex));
                }
            }
        }

        /// <summary>
        /// Comand Couter Clear신호의 Source Type 설정하는 방식(0: Off, 1: Position Command Compared, 2: Input Pulse Counter Value). Get: 0, Set: 0.
        /// </summary>
        public override int CLR_SigType
        {
            get
            {
                try
                {
                    int errorCode_sub = 0;
                    sigType_CLR[1] = sigType_CLR[0];
                    // Index 22 for the clear signal source, kept in sigType_CLR.
                    errorCode_sub = SafeNativeMethods.cemCfgMioProperty_Get(this.ID, 22, ref sigType_CLR[0]);
                    if (sigType_CLR[1] != sigType_CLR[0])
                        Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Get", string.Format("propID = cmCLR_SIGTYPE. propVal = {0} → {1}", sigType_CLR[1], sigType_CLR[0]), errorCode_sub, LogLevel.SETUPCHANGE));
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
                    int errorCode_sub = 0;
                    errorCode_sub = SafeNativeMethods.cemCfgMioProperty_Set(this.ID, 22, value);
                    Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Set", string.Format("propID = cmCLR_SIGTYPE. propVal = {0}", value), errorCode_sub, LogLevel.CMD));
                    if (errorCode_sub == 0) sigType_CLR[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(CLR_SIGTYPE)", ex));
                }
            }
        }

        /// <summary>
        /// 위치비교 출력시 펄스 폭을 설정(0: 1msec ~ 255: 255msec). 단, 값이 0인 경우 Level로 출력. Get: 0, Set: 0.
        /// </summary>
        public override int CMP_PWidth
        {
            get
            {
                try
                {
                    int errorCode_sub = 0;
                    pWidth_CMP[1] = pWidth_CMP[0];
                    // Index 23. For example, a cached 0 and a device value of 10 log 0 → 10. The
                    // value passes through this class unchecked in both directions, with no range
                    // enforcement here.
                    errorCode_sub = SafeNativeMethods.cemCfgMioProperty_Get(this.ID, 23, ref pWidth_CMP[0]);
                    if (pWidth_CMP[1] != pWidth_CMP[0])
                        Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Get", string.Format("propID = cmCMP_PWIDTH. propVal = {0} → {1}", pWidth_CMP[1], pWidth_CMP[0]), errorCode_sub, LogLevel.SETUPCHANGE));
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
                    int errorCode_sub = 0;
                    errorCode_sub = SafeNativeMethods.cemCfgMioProperty_Set(this.ID, 23, value);
                    Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Set", string.Format("propID = cmCMP_PWIDTH. propVal = {0}", value), errorCode_sub, LogLevel.CMD));
                    if (errorCode_sub == 0) pWidth_CMP[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(cmCMP_PWIDTH)", ex));
                }
            }
        }

        /// <summary>
        /// ERC 시그널이 On 되는 동안의 시간을 설정(1msec ~ 10000msec). Get: 0 Set: 0.
        /// </summary>
        public override int ERC_OnTime
        {
            get
            {
                try
                {
                    int errorCode_sub = 0;
                    onTime_ERC[1] = onTime_ERC[0];
                    // Index 24 for the ERC on-time, again with no range check in this class before
                    // sending.
                    errorCode_sub = SafeNativeMethods.cemCfgMioProperty_Get(this.ID, 24, ref onTime_ERC[0]);
                    if (onTime_ERC[1] != onTime_ERC[0])
                        Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Get", string.Format("propID = cmERC_ONTIME. propVal = {0} → {1}", onTime_ERC[1], onTime_ERC[0]), errorCode_sub, LogLevel.SETUPCHANGE));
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
                    int errorCode_sub = 0;
                    errorCode_sub = SafeNativeMethods.cemCfgMioProperty_Set(this.ID, 24, value);
                    Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Set", string.Format("propID = cmERC_ONTIME. propVal = {0}", value), errorCode_sub, LogLevel.CMD));
                    if (errorCode_sub == 0) onTime_ERC[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(cmERC_ONTIME)", ex));
                }
            }
        }

        /// <summary>
        /// SVON 신호 출력 레벨(0: Low, 1: High). Get: 0, Set: 0. 
        /// </summary>
        public override int SVON_Logic
        {
            get
            {
                try
                {
                    int errorCode_sub = 0;
                    logic_SVON[1] = logic_SVON[0];
                    // Index 25, the last property index used by this class, for the servo-on
                    // output level.
                    errorCode_sub = SafeNativeMethods.cemCfgMioProperty_Get(this.ID, 25, ref logic_SVON[0]);
                    if (logic_SVON[1] != logic_SVON[0])
                        Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Get", string.Format("propID = cmSVON_LOGIC. propVal = {0} → {1}", logic_SVON[1], logic_SVON[0]), errorCode_sub, LogLevel.SETUPCHANGE));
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
                    int errorCode_sub = 0;
                    errorCode_sub = SafeNativeMethods.cemCfgMioProperty_Set(this.ID, 25, value);
                    Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Set", string.Format("propID = cmSVON_LOGIC. propVal = {0}", value), errorCode_sub, LogLevel.CMD));
                    if (errorCode_sub == 0) logic_SVON[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(SVON_LOGIC)", ex));
                }
            }
        }

        /// <summary>
        /// Software Limit 설정(0: Disable, 1: Enable). Get: 0, Set: 0.
        /// </summary>
        public override int SoftLimit_Enable
        {
            get
            {
                try
                {
                    int errorCode_sub = 0;
                    softLimit_Enable[1] = softLimit_Enable[0];
                    // One read refreshes all three soft-limit caches, but only the enable flag is
                    // compared here. A limit change picked up by this getter updates
                    // softLimit_N[0] or softLimit_P[0] without rolling their slot 1, so
                    // SoftLimit_N and SoftLimit_P will not report it as a change later.
                    errorCode_sub = SafeNativeMethods.cemCfgSoftLimit_Get(this.ID, ref softLimit_Enable[0], ref softLimit_N[0], ref softLimit_P[0]);
                    if (softLimit_Enable[1] != softLimit_Enable[0])
                        Log.Add(new LogInfo(axisName, "cemCfgSoftLimit_Get", string.Format("softLimitEnable = {0} → {1}. softLimitN = {2}, softLimitP = {3}", softLimit_Enable[1], softLimit_Enable[0], softLimit_N[0], softLimit_P[0]), errorCode_sub, LogLevel.SETUPCHANGE));
                }
                catch(Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "SoftLimitEnable_Get", ex));
                }
                return softLimit_Enable[0];
            }
            set
            {
                try
                {
                    
                    // The set call must carry all three values, so the cached limits in slot 0 are
                    // resent. If they have not been read since construction, whatever they hold is
                    // written along with the new flag.
                    errorCode = SafeNativeMethods.cemCfgSoftLimit_Set(this.ID, value, softLimit_N[0], softLimit_P[0]);
                    Log.Add(new LogInfo(axisName, "cemCfgSoftLimit_Set", string.Format("deviceID = {0}. softLimitEnable = {1}. softLimitN = {2}, softLimitP = {3}", motInfo.ID, value, softLimit_N[0], softLimit_P[0]), errorCode, LogLevel.CMD));

                    if (errorCode == 0) softLimit_Enable[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "SoftLimitEnable_Set", ex));
                }
            }
        }

        /// <summary>
        /// Software Negative Limit 설정. Get: 0, Set: 0.
        /// </summary>
        public override double SoftLimit_N
        {
            get
            {
                try
                {
                    int errorCode_sub = 0;
                    softLimit_N[1] = softLimit_N[0];
                    // Same triple read as SoftLimit_Enable, but change detection here covers only
                    // the negative limit.
                    errorCode_sub = SafeNativeMethods.cemCfgSoftLimit_Get(this.ID, ref softLimit_Enable[0], ref softLimit_N[0], ref softLimit_P[0]);
                    if (softLimit_N[1] != softLimit_N[0])
                        Log.Add(new LogInfo(axisName, "cemCfgSoftLimit_Get", string.Format("softLimitEnable = {0}. softLimitN = {1}  → {2}, softLimitP = {3}", softLimit_Enable[0], softLimit_N[1], softLimit_N[0], softLimit_P[0]), errorCode_sub, LogLevel.SETUPCHANGE));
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
                    // Resends the cached enable flag and positive limit together with the new
                    // negative one. For example, with enable 1 and P 500 cached, setting -200
                    // sends (1, -200, 500).
                    errorCode = SafeNativeMethods.cemCfgSoftLimit_Set(this.ID, softLimit_Enable[0], value, softLimit_P[0]);
                    Log.Add(new LogInfo(axisName, "cemCfgSoftLimit_Set", string.Format("softLimitEnable = {0}. softLimitN = {1}, softLimitP = {2}", softLimit_Enable[0], value, softLimit_P[0]), errorCode, LogLevel.CMD));
                    if (errorCode == 0) softLimit_N[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "SoftLimitN_Set", ex));
                }
            }
        }

        /// <summary>
        /// Software Positive Limit 설정. Get: 0, Set: 0.
        /// </summary>
        public override double SoftLimit_P
        {
            get
            {
                try
                {
                    int errorCode_sub = 0;
                    softLimit_P[1] = softLimit_P[0];
                    // Same triple read; only the positive limit's history is rolled and compared.
                    errorCode_sub = SafeNativeMethods.cemCfgSoftLimit_Get(this.ID, ref softLimit_Enable[0], ref softLimit_N[0], ref softLimit_P[0]);
                    if (softLimit_P[1] != softLimit_P[0])
                        Log.Add(new LogInfo(axisName, "cemCfgSoftLimit_Get", string.Format("softLimitEnable = {0}. softLimitN = {1}, softLimitP = {2} → {3}", softLimit_Enable[0], softLimit_N[0], softLimit_P[1], softLimit_P[0]), errorCode_sub, LogLevel.SETUPCHANGE));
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
                    // For example, with enable 1 and N -200 cached, setting 800 sends (1, -200,
                    // 800); softLimit_P[0] becomes 800 only on a zero return.
                    errorCode = SafeNativeMethods.cemCfgSoftLimit_Set(this.ID, softLimit_Enable[0], softLimit_N[0], value);
                    Log.Add(new LogInfo(axisName, "cemCfgSoftLimit_Set", string.Format("softLimitEnable = {0}. softLimitN = {1}, softLimitP = {2}", softLimit_Enable[0], softLimit_N[0], value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) softLimit_P[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "SoftLimitP_Set", ex));
                }
            }
        }

        /// <summary>
        /// Ring Counter 사용 유무 설정, Get: 0, Set: 0.
        /// </summary>
        public override int RingCounter_Enable
        {
            get
            {
                try
                {
                    int errorCode_sub = 0;
                    ringCounter_Enable[1] = ringCounter_Enable[0];
                    // ringCounter_Target picks which counter is queried. The maximum arrives as a
                    // double and is truncated into ringCounter_Max[0] without rolling
                    // ringCounter_Max[1], so a maximum change picked up here is not logged later
                    // by RingCounter_Max.
                    errorCode_sub = SafeNativeMethods.cemCfgRingCntr_Get(this.ID, ringCounter_Target, ref ringCounter_Enable[0], ref ringCounter_Max_double);
                    ringCounter_Max[0] = (int)ringCounter_Max_double;
                    if (ringCounter_Enable[1] != ringCounter_Enable[0])
                        Log.Add(new LogInfo(axisName, "cemCfgRingCntr_Get", string.Format("TargCntr = {0}. isEnable = {1} → {2}, CntMax = {3}", ringCounter_Target, ringCounter_Enable[1], ringCounter_Enable[0], ringCounter_Max[0]), errorCode_sub, LogLevel.SETUPCHANGE));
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
                    // Resends the cached target and maximum with the new enable flag, so the
                    // maximum should be read or set first. Otherwise its initial cached value is
                    // written along with the flag.
                    errorCode = SafeNativeMethods.cemCfgRingCntr_Set(this.ID, ringCounter_Target, value, ringCounter_Max[0]);
                    Log.Add(new LogInfo(axisName, "cemCfgRingCntr_Set", string.Format("TargCntr = {0}. isEnable = {1}, CntMax = {2}", ringCounter_Target, value, ringCounter_Max[0]), errorCode, LogLevel.CMD));
                    if (errorCode == 0) ringCounter_Enable[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "RingEnable_Set", ex));
                }
            }
        }

        /// <summary>
        /// Ring COunter 대상 선택. Get: 0, Set: 0.
        /// </summary>
        public override int RingCounter_Target
        {
            get
            {
                // Returns the cache without a device read. The value changes only through the
                // setter below after a zero return.
                return ringCounter_Target;
            }
            set
            {
                try
                {
                    // Writes the cached enable flag and maximum against the new target. The other
                    // ring counter getters use ringCounter_Target for their reads, so after a
                    // successful change they query the newly selected counter.
                    errorCode = SafeNativeMethods.cemCfgRingCntr_Set(this.ID, value, ringCounter_Enable[0], ringCounter_Max[0]);
                    Log.Add(new LogInfo(axisName, "cemCfgRingCntr_Get", string.Format("TargCntr = {0}. isEnable = {1}, CntMax = {2}", value, ringCounter_Enable[0], ringCounter_Max[0]), errorCode, LogLevel.CMD));
                    if (errorCode == 0) ringCounter_Target = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "RingTarget_Set", ex));
                }
            }
        }

        /// <summary>
        /// Ring Counter의 최대 값 설정. Get: 0, Set: 0.
        /// </summary>
        public override int RingCounter_Max
        {
            get
            {
                try
                {
                    int errorCode_sub = 0;
                    ringCounter_Max[1] = ringCounter_Max[0];
                    // Same read as RingCounter_Enable. Here the maximum's history is rolled and
                    // compared after truncation; for example, cached 1000 and a read of 2000.0 log
                    // 1000 → 2000.
                    errorCode_sub = SafeNativeMethods.cemCfgRingCntr_Get(this.ID, ringCounter_Target, ref ringCounter_Enable[0], ref ringCounter_Max_double);
                    ringCounter_Max[0] = (int)ringCounter_Max_double;
                    if (ringCounter_Max[1] != ringCounter_Max[0])
                        Log.Add(new LogInfo(axisName, "cemCfgRingCntr_Get", string.Format("TargCntr = {0}. isEnable = {1}. CntMax = {2} → {3}", ringCounter_Target, ringCounter_Enable[0], ringCounter_Max[1], ringCounter_Max[0]), errorCode_sub, LogLevel.SETUPCHANGE));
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
                    // For example, target 0 and enable 1 cached with a new maximum of 3600 sends
                    // (0, 1, 3600); the int cache takes 3600 only on a zero return.
                    errorCode = SafeNativeMethods.cemCfgRingCntr_Set(this.ID, ringCounter_Target, ringCounter_Enable[0], value);
                    Log.Add(new LogInfo(axisName, "cemCfgRingCntr_Set", string.Format("TargCntr = {0}. isEnable = {1}, CntMax = {2}", ringCounter_Target, ringCounter_Enable[0], value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) ringCounter_Max[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "RingMax_Set", ex));
                }
            }
        }

        /// <summary>
        /// 원점 복귀 동작 속도 정보. Get: 0.
        /// </summary>
        public override void GetHomeSpeed()
        {
            try
            {
                // One read fills slot 0 of the mode, work, accel and decel arrays, plus slot 1 of
                // axisHomeWorkSpeed, which the log labels the reverse speed. No other slots are
                // touched.
                errorCode = SafeNativeMethods.cemHomeSpeedPattern_Get(this.ID, ref axisHomeSpeedMode[0],
                                                                                    ref axisHomeWorkSpeed[0], ref axisHomeAccSpeed[0],
                                                                                    ref axisHomeDecSpeed[0], ref axisHomeWorkSpeed[1]);
                Log.Add(new LogInfo(axisName, "cemHomeSpeedPattern_Get", 
                          string.Format("speedMode = {0}. workSpeed = {1}. accel = {2}. decel = {3}. reverseSpeed = {4}", axisHomeSpeedMode[0], 
                          axisHomeWorkSpeed[0], axisHomeAccSpeed[0], axisHomeDecSpeed[0], axisHomeWorkSpeed[1]), errorCode, LogLevel.ALL));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(axisName, "HomeSpeed_Get", ex));
            }
        }

        /// <summary>
        /// 원점 속도 설정. Set: 0.
        /// </summary>
        public override void SetHomeSpeed()
        {
            try
            {
                //SetHomeSpeed하는 동안 MoveStart_Home을 실행 하지 못 하도록 bool을 ON시켜 놓는다.
                isHomeSpeedChanging = true;
                // Sends the same five cached values that GetHomeSpeed reads, so any edits made to
                // those slots since the last read are what reach the device.
                errorCode = SafeNativeMethods.cemHomeSpeedPattern_Set(this.ID, axisHomeSpeedMode[0],
                                                                                   axisHomeWorkSpeed[0], axisHomeAccSpeed[0],
                                                                                   axisHomeDecSpeed[0], axisHomeWorkSpeed[1]);
                Log.Add(new LogInfo(axisName, "cemHomeSpeedPattern_Set",
                          string.Format("speedMode = {0}. workSpeed = {1}. accel = {2}. decel = {3}. reverseSpeed = {4}", axisHomeSpeedMode[0],
                          axisHomeWorkSpeed[0], axisHomeAccSpeed[0], axisHomeDecSpeed[0], axisHomeWorkSpeed[1]), errorCode, LogLevel.CMD));

                // Only on success are the axis arrays copied into the app-side ones. The loop
                // covers slots 0 to 2 of each array, so the reverse speed in axisHomeWorkSpeed[1]
                // also reaches appHomeWorkSpeed[1].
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
                // Called whether or not the write succeeded, and without the Axes.Axis check used
                // in SetSpeedPattern; an exception here is caught below.
                Axes.AxisHomeSpeedChange();

            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(axisName, "HomeSpeed_Set", ex));
            }
            // Cleared after the try/catch, so the flag returns to false even when the write or the
            // notification threw.
            isHomeSpeedChanging = false;
        }

        /// <summary>
        /// 모터 제어 방식 설정(0:Step Dir 1:CW/CCW 2:A/B Phase MODE1 3:A/B Phase MODE2 4:A/B Phase MODE3(EIP전용)). Get: 0, Set: 0.
        /// </summary>
        public override int Mode_Control
        {
            get
            {
                try
                {
                    
                    mode_Control[1] = mode_Control[0];
                    // Shared errorCode. For example, a control mode change from 0 to 2 between
                    // reads is logged once as 0 → 2, and 2 is returned.
                    errorCode = SafeNativeMethods.cemCfgCtrlMode_Get(this.ID, ref mode_Control[0]);
                    if (mode_Control[1] != mode_Control[0])
                        Log.Add(new LogInfo(axisName, "cemCfgCtrlMode_Get", string.Format("controlMode = {0} → {1}", mode_Control[1], mode_Control[0]), errorCode, LogLevel.SETUPCHANGE));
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
                    // The new mode is cached only on a zero return; a rejected mode leaves
                    // mode_Control[0] at the last value read or set.
                    errorCode = SafeNativeMethods.cemCfgCtrlMode_Set(this.ID, value);
                    Log.Add(new LogInfo(axisName, "cemCfgCtrlMode_Set", string.Format("controlMode = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) mode_Control[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "controlMode_Set", ex));
                }
            }
        }

        /// <summary>
        /// 입력 펄스에 대한 출력 펄스 비율을 설정. Get: 0, Set: 0.
        /// </summary>
        public override double Input_Ratio
        {
            get
            {
                try
                {
                    
                    inoutRatio[1] = inoutRatio[0];
                    // A double ratio compared with exact inequality, so any difference, even in
                    // the last bit, counts as a change and is logged.
                    errorCode = SafeNativeMethods.cemCfgInOutRatio_Get(this.ID, ref inoutRatio[0]);
                    if (inoutRatio[1] != inoutRatio[0])
                        Log.Add(new LogInfo(axisName, "cemCfgInOutRatio_Get", string.Format("inoutRatio = {0} → {1}", inoutRatio[1], inoutRatio[0]), errorCode, LogLevel.SETUPCHANGE));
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
                    // Writes the ratio. inoutRatio[0] follows on success, and slot 1 stays as the
                    // pre-read value for the getter's next comparison.
                    errorCode = SafeNativeMethods.cemCfgInOutRatio_Set(this.ID, value);
                    Log.Add(new LogInfo(axisName, "cemCfgInOutRatio_Set", string.Format("inoutRatio = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) inoutRatio[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "inoutRatio_Set", ex));
                }
            }
        }

        /// <summary>
        /// 입력 펄스의 종류를 설정. Get: 0, Set: 0.
        /// </summary>
        public override int Input_Mode
        {
            get
            {
                try
                {
                    int errorCode_sub = 0;
                    mode_Input[1] = mode_Input[0];
                    // One read returns both the input mode and the reverse flag. Only mode changes
                    // are logged here, and isReverse[0] is refreshed without rolling its slot 1.
                    errorCode_sub = SafeNativeMethods.cemCfgInMode_Get(this.ID, ref mode_Input[0], ref isReverse[0]);
                    if (mode_Input[1] != mode_Input[0])
                        Log.Add(new LogInfo(axisName, "cemCfgInMode_Get", string.Format("inMode = {0} → {1}. isReverse = {2}", mode_Input[1], mode_Input[0], isReverse[0]), errorCode_sub, LogLevel.SETUPCHANGE));                    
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
                    int errorCode_sub = 0;
                    // The reverse flag is resent from the cache, so it should match the device
                    // before this write. For example, a cached reverse of 1 and a new mode of 3
                    // send (3, 1).
                    errorCode_sub = SafeNativeMethods.cemCfgInMode_Set(this.ID, value, isReverse[0]);
                    Log.Add(new LogInfo(axisName, "cemCfgInMode_Set", string.Format("inMode = {0}. isReverse = {1}", value, isReverse[0]), errorCode_sub, LogLevel.CMD));
                    if (errorCode_sub == 0) mode_Input[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "inMode_Set", ex));
                }
            }
        }

        /// <summary>
        /// 역방향 펄스 입력을 설정 (0: Forward, 1: Reverse). Get: 0, Set: 0.
        /// </summary>
        public override int Input_IsReverse
        {
            get
            {
                try
                {
                    int errorCode_sub = 0;
                    isReverse[1] = isReverse[0];
                    // Same paired read; here the reverse flag's history is compared while
                    // mode_Input[0] is refreshed silently.
                    errorCode_sub = SafeNativeMethods.cemCfgInMode_Get(this.ID, ref mode_Input[0], ref isReverse[0]);
                    if (isReverse[1] != isReverse[0])
                        Log.Add(new LogInfo(axisName, "cemCfgInMode_Get", string.Format("inMode = {0}. isReverse = {1} → {2}", mode_Input[0], isReverse[1], isReverse[0]), errorCode_sub, LogLevel.SETUPCHANGE));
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
                    int errorCode_sub = 0;
                    // Resends the cached input mode with the new reverse flag; for example, a
                    // cached mode of 3 and value 0 send (3, 0).
                    errorCode_sub = SafeNativeMethods.cemCfgInMode_Set(this.ID, mode_Input[0], value);
                    Log.Add(new LogInfo(axisName, "cemCfgInMode_Set", string.Format("inMode = {0}. isReverse = {1}", mode_Input[0], value), errorCode_sub, LogLevel.CMD));
                    if (errorCode_sub == 0) isReverse[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "isReverse_Set", ex));
                }
            }
        }

        /// <summary>
        /// 출력 펄스 Phase 형태 설정(0: CW-CCW Mode, 1: A/B Phase Mode). Get: 0, Set: 0.
        /// </summary>
        public override int Output_Mode
        {
            get
            {
                try
                {
                    int errorCode_sub = 0;
                    mode_Output[1] = mode_Output[0];
                    // Output mode read with a local error code, so the shared errorCode is left as
                    // it was.
                    errorCode_sub = SafeNativeMethods.cemCfgOutMode_Get(this.ID, ref mode_Output[0]);
                    if (mode_Output[1] != mode_Output[0])
                        Log.Add(new LogInfo(axisName, "cemCfgOutMode_Get", string.Format("outMode = {0} → {1}", mode_Output[1], mode_Output[0]), errorCode_sub, LogLevel.SETUPCHANGE));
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
                    int errorCode_sub = 0;
                    // On a zero return mode_Output[0] takes value; otherwise the cache keeps the
                    // last mode read.
                    errorCode_sub = SafeNativeMethods.cemCfgOutMode_Set(this.ID, value);
                    Log.Add(new LogInfo(axisName, "cemCfgOutMode_Set", string.Format("outMode = {0}", value), errorCode_sub, LogLevel.CMD));
                    if (errorCode_sub == 0) mode_Output[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "outMode_Set", ex));
                }
            }
        }

        /// <summary>
        /// Command Speed와 Feed back Speed Check 활성화 Get: 0, Set:0.
        /// </summary>
        public override int Input_IsSpeedCheck
        {
            get
            {
                try
                {
                    int errorCode_sub = 0;
                    isFeedbackSpeedCheck[1] = isFeedbackSpeedCheck[0];
                    // One call returns both the speed-check flag and its interval. Only the flag
                    // is compared, and the interval cache updates silently.
                    errorCode_sub = SafeNativeMethods.cemCfgActSpdCheck_Get(this.ID, ref isFeedbackSpeedCheck[0], ref feedbackSpeedCheckInterval[0]);
                    if (isFeedbackSpeedCheck[1] != isFeedbackSpeedCheck[0])
                        Log.Add(new LogInfo(axisName, "cemCfgActSpdCheck_Get", string.Format("isFeedbackSpeedCheck = {0} → {1}", isFeedbackSpeedCheck[1], isFeedbackSpeedCheck[0]), errorCode_sub, LogLevel.SETUPCHANGE));                    
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "cemCfgActSpdCheck_Get", ex));
                }
                return isFeedbackSpeedCheck[0];
            }
            set
            {
                try
                {
                    int errorCode_sub = 0;
                    // Resends the cached interval with the new flag, so a never-read interval goes
                    // out at its initial cached value.
                    errorCode_sub = SafeNativeMethods.cemCfgActSpdCheck_Set(this.ID, value, feedbackSpeedCheckInterval[0]);
                    Log.Add(new LogInfo(axisName, "cemCfgActSpdCheck_Set", string.Format("isFeedbackSpeedCheck = {0}", value), errorCode_sub, LogLevel.CMD));
                    if (errorCode_sub == 0) isFeedbackSpeedCheck[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "IsFeedbackSpeedCheck", ex));
                }
            }
        }

        /// <summary>
        /// Command Speed와 Feed back Speed간의 check interval 설정. Get: 0, Set:0.
        /// </summary>
        public override int Input_SpeedCheckInterval
        {
            get
            {
                try
                {
                    int errorCode_sub = 0;
                    feedbackSpeedCheckInterval[1] = feedbackSpeedCheckInterval[0];
                    // Same paired read, comparing the interval this time while refreshing the
                    // flag.
                    errorCode_sub = SafeNativeMethods.cemCfgActSpdCheck_Get(this.ID, ref isFeedbackSpeedCheck[0], ref feedbackSpeedCheckInterval[0]);
                    if (feedbackSpeedCheckInterval[1] != feedbackSpeedCheckInterval[0])
                        Log.Add(new LogInfo(axisName, "cemCfgActSpdCheck_Get", string.Format("feedbackSpeedCheckInterval = {0} → {1}", feedbackSpeedCheckInterval[1], feedbackSpeedCheckInterval[0]), errorCode_sub, LogLevel.SETUPCHANGE));
                    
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
                    // This setter stores its code in the shared errorCode, unlike the flag's
                    // setter, and resends the cached flag with the new interval.
                    errorCode = SafeNativeMethods.cemCfgActSpdCheck_Set(this.ID, isFeedbackSpeedCheck[0], value);
                    Log.Add(new LogInfo(axisName, "cemCfgActSpdCheck_Set", string.Format("feedbackSpeedCheckInterval = {0}", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) feedbackSpeedCheckInterval[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "feedbackSpeedCheckInterval", ex));
                }
            }
        }

        /// <summary>
        /// 원점 복귀 방식를 설정. Get: 0, Set: 0.
        /// </summary>
        public override int Home_Mode
        {
            get
            {
                try
                {
                    int errorCode_sub = 0;
                    home_Mode[1] = home_Mode[0];
                    // All five home-config values come back in one read. Only the mode is
                    // compared, while the direction, EZ count, escape distance and offset caches
                    // change silently in slot 0.
                    errorCode_sub = SafeNativeMethods.cemHomeConfig_Get(this.ID, ref home_Mode[0], ref home_Direction[0], ref home_EzCount[0],
                                                                                                ref home_EscapeDistance[0], ref home_Offset[0]);
                    if (home_Mode[1] != home_Mode[0])
                        Log.Add(new LogInfo(axisName, "cemHomeConfig_Get", string.Format("homeMode = {0} → {1}. homeDir = {2}. homeEzCount = {3}. homeEscapeDistance = {4}. homeOffset = {5}",
                            home_Mode[1], home_Mode[0], home_Direction[0], home_EzCount[0], home_EscapeDistance[0], home_Offset[0]), errorCode_sub, LogLevel.SETUPCHANGE));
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
                    int errorCode_sub = 0;
                    // Every home-config setter sends the full five-value tuple, taking the four
                    // values it does not own from slot 0. For example, a cached direction 1, EZ
                    // count 0, escape 5.0 and offset 0.0 with a new mode of 3 send (3, 1, 0, 5.0,
                    // 0.0).
                    errorCode_sub = SafeNativeMethods.cemHomeConfig_Set(this.ID, value, home_Direction[0], home_EzCount[0], home_EscapeDistance[0], home_Offset[0]);
                    Log.Add(new LogInfo(axisName, "cemHomeConfig_Set", string.Format("homeMode = {0}. homeDir = {1}. homeEzCount = {2}. homeEscapeDistance = {3}. homeOffset = {4}",
                        value, home_Direction[0], home_EzCount[0], home_EscapeDistance[0], home_Offset[0]), errorCode_sub, LogLevel.CMD));
                    if (errorCode_sub == 0) home_Mode[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeMode_Set", ex));
                }
            }
        }

        /// <summary>
        /// 원점 복귀 방향 설정. Get: 0, Set: 0.
        /// </summary>
        public override int Home_Direction
        {
            get
            {
                try
                {
                    int errorCode_sub = 0;
                    home_Direction[1] = home_Direction[0];
                    // Same five-value read; here the direction's history is rolled and compared.
                    errorCode_sub = SafeNativeMethods.cemHomeConfig_Get(this.ID, ref home_Mode[0], ref home_Direction[0], ref home_EzCount[0],
                                                                                                ref home_EscapeDistance[0], ref home_Offset[0]);
                    if (home_Direction[1] != home_Direction[0])
                        Log.Add(new LogInfo(axisName, "cemHomeConfig_Get", string.Format("homeMode = {0}. homeDir = {1} → {2}. homeEzCount = {3}. homeEscapeDistance = {4}. homeOffset = {5}",
                            home_Mode[0], home_Direction[1], home_Direction[0], home_EzCount[0], home_EscapeDistance[0], home_Offset[0]), errorCode_sub, LogLevel.SETUPCHANGE));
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
                    // Sends the cached mode, EZ count, escape distance and offset with the new
                    // direction, storing the code in the shared errorCode.
                    errorCode = SafeNativeMethods.cemHomeConfig_Set(this.ID, home_Mode[0], value, home_EzCount[0], home_EscapeDistance[0], home_Offset[0]);
                    Log.Add(new LogInfo(axisName, "cemHomeConfig_Get", string.Format("homeMode = {0}. homeDir = {1}. homeEzCount = {2}. homeEscapeDistance = {3}. homeOffset = {4}",
                        home_Mode[0], value, home_EzCount[0], home_EscapeDistance[0], home_Offset[0]), errorCode, LogLevel.CMD));

                    if (errorCode == 0) home_Direction[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeDirection_Set", ex));
                }
            }
        }

        /// <summary>
        /// 원점 검색시에 (0)Encoder Z상 <-> (1)Home 입력 스위치 중 사용할 대상 설정. Get: 0, Set: 0.
        /// </summary>
        public override int Home_EzCount
        {
            get
            {
                try
                {

                    home_EzCount[1] = home_EzCount[0];
                    // Same read, comparing the EZ count. The shared errorCode is used here, unlike
                    // Home_Mode's getter.
                    errorCode = SafeNativeMethods.cemHomeConfig_Get(this.ID, ref home_Mode[0], ref home_Direction[0], ref home_EzCount[0],
                                                                                                ref home_EscapeDistance[0], ref home_Offset[0]);
                    if (home_EzCount[1] != home_EzCount[0])
                        Log.Add(new LogInfo(axisName, "cemHomeConfig_Get", string.Format("homeMode = {0}. homeDir = {1}. homeEzCount = {2} → {3}. homeEscapeDistance = {4}. homeOffset = {5}",
                            home_Mode[0], home_Direction[0], home_EzCount[1], home_EzCount[0], home_EscapeDistance[0], home_Offset[0]), errorCode, LogLevel.SETUPCHANGE));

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
                    // Replaces only the third tuple member; home_EzCount[0] follows on a zero
                    // return.
                    errorCode = SafeNativeMethods.cemHomeConfig_Set(this.ID, home_Mode[0], home_Direction[0], value, home_EscapeDistance[0], home_Offset[0]);
                    Log.Add(new LogInfo(axisName, "cemHomeConfig_Get", string.Format("homeMode = {0}. homeDir = {1}. homeEzCount = {2}. homeEscapeDistance = {3}. homeOffset = {4}",
                        home_Mode[0], home_Direction[0], value, home_EscapeDistance[0], home_Offset[0]), errorCode, LogLevel.CMD));

                    if (errorCode == 0) home_EzCount[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeEzCount_Set", ex));
                }
            }
        }

        /// <summary>
        /// 원점 검색 완료 후 위치 설정 시 또는 보정 시 이판한 이동량 만큼 이동(위치 보정 후 보정 값 만큼 이동할 필요가 있을 경우). Get: 0, Set 0.
        /// </summary>
        public override double Home_EscapeDistance
        {
            get
            {
                try
                {

                    home_EscapeDistance[1] = home_EscapeDistance[0];
                    // Same read, comparing the escape distance. As a double it is compared
                    // exactly, so any bit difference is logged.
                    errorCode = SafeNativeMethods.cemHomeConfig_Get(this.ID, ref home_Mode[0], ref home_Direction[0], ref home_EzCount[0],
                                                                                                                ref home_EscapeDistance[0], ref home_Offset[0]);
                    if (home_EscapeDistance[1] != home_EscapeDistance[0])
                        Log.Add(new LogInfo(axisName, "cemHomeConfig_Get", string.Format("homeMode = {0}. homeDir = {1}. homeEzCount = {2}. homeEscapeDistance = {3} → {4}. homeOffset = {5}",
                            home_Mode[0], home_Direction[0], home_EzCount[0], home_EscapeDistance[1], home_EscapeDistance[0], home_Offset[0]), errorCode, LogLevel.SETUPCHANGE));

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
                    // Replaces only the fourth tuple member; the other four come from slot 0 of
                    // their caches.
                    errorCode = SafeNativeMethods.cemHomeConfig_Set(this.ID, home_Mode[0], home_Direction[0], home_EzCount[0], value, home_Offset[0]);
                    Log.Add(new LogInfo(axisName, "cemHomeConfig_Get", string.Format("homeMode = {0}. homeDir = {1}. homeEzCount = {2}. homeEscapeDistance = {3}. homeOffset = {4}",
                        home_Mode[0], home_Direction[0], home_EzCount[0], value, home_Offset[0]), errorCode, LogLevel.CMD));

                    if (errorCode == 0) home_EscapeDistance[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeEscapeDistance_Set", ex));
                }
            }
        }

        /// <summary>
        /// 원점 offset. Get: 0, Set: 0.
        /// </summary>
        public override double Home_Offset
        {
            get
            {
                try
                {

                    home_Offset[1] = home_Offset[0];
                    // Same read, comparing the offset in the fifth position of the tuple.
                    errorCode = SafeNativeMethods.cemHomeConfig_Get(this.ID, ref home_Mode[0], ref home_Direction[0], ref home_EzCount[0],
                                                                                                            ref home_EscapeDistance[0], ref home_Offset[0]);
                    if (home_Offset[1] != home_Offset[0])
                        Log.Add(new LogInfo(axisName, "cemHomeConfig_Get", string.Format("homeMode = {0}. homeDir = {1}. homeEzCount = {2}. homeEscapeDistance = {3}. homeOffset = {4} → {5}",
                            home_Mode[0], home_Direction[0], home_EzCount[0], home_EscapeDistance[0], home_Offset[1], home_Offset[0]), errorCode, LogLevel.SETUPCHANGE));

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
                    // For example, a cached (mode 3, direction 1, EZ count 0, escape 5.0) with a
                    // new offset of 1.5 sends (3, 1, 0, 5.0, 1.5).
                    errorCode = SafeNativeMethods.cemHomeConfig_Set(this.ID, home_Mode[0], home_Direction[0], home_EzCount[0], home_EscapeDistance[0], value);
                    Log.Add(new LogInfo(axisName, "cemHomeConfig_Get", string.Format("homeMode = {0}. homeDir = {1}. homeEzCount = {2}. homeEscapeDistance = {3}. homeOffset = {4}",
                        home_Mode[0], home_Direction[0], home_EzCount[0], home_EscapeDistance[0], value), errorCode, LogLevel.CMD));

                    if (errorCode == 0) home_Offset[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeOffset_Set", ex));
                }
            }
        }

        /// <summary>
        /// Home 검색 후 실제 위치 설정 방법. Get: 0, Set: 0.
        /// </summary>
        public override int Home_PosClrMode
        {
            get
            {
                try
                {
                    
                    home_PosClrMode[1] = home_PosClrMode[0];
                    // A standalone home setting with its own call, so it does not take part in the
                    // five-value tuple.
                    errorCode = SafeNativeMethods.cemHomePosClrMode_Get(this.ID, ref home_PosClrMode[0]);
                    if (home_PosClrMode[1] != home_PosClrMode[0])
                        Log.Add(new LogInfo(axisName, "cemHomePosClrMode_Get", string.Format("homePosClrMode = {0} → {1}.", home_PosClrMode[1], home_PosClrMode[0]), errorCode, LogLevel.SETUPCHANGE));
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
                    errorCode = SafeNativeMethods.cemHomePosClrMode_Set(this.ID, value);
                    Log.Add(new LogInfo(axisName, "cemHomePosClrMode_Set", string.Format("homePosClrMode = {0}.", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) home_PosClrMode[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homePosClrMode_Set", ex));
                }
            }
        }

        /// <summary>
        /// Home 복귀 반복가능 여부 확인. Get: 0.
        /// </summary>
        public override int HomeIsBusy
        {
            get
            {
                try
                {
                    // Polled read with no history. The value left in homeIsBusy is returned even
                    // when the call fails, so errorCode needs checking alongside it.
                    errorCode = SafeNativeMethods.cemHomeIsBusy(this.ID, ref homeIsBusy);
                    Log.Add(new LogInfo(axisName, "cmmHomeGetPosClrMode", 
                                string.Format("homeIsBusy = {0}.", homeIsBusy), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeIsBusy_Get", ex));
                }
                return homeIsBusy;
            }
        }

        /// <summary>
        /// Home 복귀 성공 여부 확인. Get: 0,Set: 0;
        /// </summary>
        public override int HomeSuccess
        {
            get
            {
                try
                {
                    // Reads the homing result into homeSuccess on each access and logs it at ALL
                    // level.
                    errorCode = SafeNativeMethods.cemHomeSuccess_Get(this.ID, ref homeSuccess);
                    Log.Add(new LogInfo(axisName, "cemHomeSuccess_Get", string.Format("homeSuccess = {0}.", homeSuccess), errorCode, LogLevel.ALL));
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
                    // Writes the success flag; homeSuccess follows only on a zero return.
                    errorCode = SafeNativeMethods.cemHomeSuccess_Set(this.ID, value);
                    Log.Add(new LogInfo(axisName, "cemHomeSuccess_Set", string.Format("homeSuccess = {0}.", value), errorCode, LogLevel.CMD));
                    if (errorCode == 0) homeSuccess = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeSuccess_Set", ex));
                }
            }
        }

        /// <summary>
        /// MasterSlave 기능 사용 여부 확인 (0: Disable, 1: Enable). Get: 1, Set: 0.
        /// </summary>
        public override int MasterSlave_Enable
        {
            get
            {
                try
                {
                    masterSlave_Enable[1] = masterSlave_Enable[0];
                    // The enabled state comes from cemMsCheckSlaveState, so it tracks the device,
                    // not only this class's own register and unregister calls.
                    errorCode = SafeNativeMethods.cemMsCheckSlaveState(this.ID, ref masterSlave_Enable[0]);
                    if (masterSlave_Enable[1] != masterSlave_Enable[0])
                        Log.Add(new LogInfo(axisName, "cemMsCheckSlaveState", string.Format("slaveState = {0} → {1}", masterSlave_Enable[1], masterSlave_Enable[0]), errorCode, LogLevel.SETUPCHANGE));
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
                    // Exactly 1 registers the slave; any other value, such as 0 or 2, unregisters
                    // it.
                    if (value == 1)
                    {
                        // Reading MaxSpeed here re-queries the device's speed range and refreshes
                        // axisSpeed[4], so the log, which prints axisSpeed[4], shows the same
                        // maximum just passed. The inversion flag comes from the cache kept by
                        // MasterSlave_IsInverse.
                        errorCode = SafeNativeMethods.cemMsRegisterSlave(this.ID, MaxSpeed, masterSlave_IsInverse);
                        Log.Add(new LogInfo(axisName, "cemMsRegisterSlave", string.Format("maxSpeed = {0}. isInverse = {1}", axisSpeed[4], masterSlave_IsInverse), errorCode, LogLevel.CMD));
                        if (errorCode == 0) masterSlave_Enable[0] = 1;
                    }
                    else
                    {
                        // Slot 0 goes to 0 only on success, so after a failed unregister the cache
                        // still records the axis as registered.
                        errorCode = SafeNativeMethods.cemMsUnregisterSlave(this.ID);
                        Log.Add(new LogInfo(axisName, "cmmMsUnregisterSlave", "", errorCode, LogLevel.CMD));
                        if (errorCode == 0) masterSlave_Enable[0] = 0;
                    }                        
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "masterSlaveEnable_Set", ex));
                }
            }
        }

        /// <summary>
        /// Slave 축이 연동할 Master 축의 ID. Get: 0, Set: 0.
        /// </summary>
        public override int MasterSlave_MasterAxisID
        {
            get
            {
                try
                {
                    masterSlave_MasterAxisID[1] = masterSlave_MasterAxisID[0];
                    // Reads the master axis ID into slot 0, logging only when it differs from the
                    // previous read.
                    errorCode = SafeNativeMethods.cemMsMasterAxis_Get(this.ID, ref masterSlave_MasterAxisID[0]);
                    if (masterSlave_MasterAxisID[1] != masterSlave_MasterAxisID[0])
                        Log.Add(new LogInfo(axisName, "cemMsMasterAxis_Get", string.Format("masterAxis = {0}  → {1}", masterSlave_MasterAxisID[1], masterSlave_MasterAxisID[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "masterAxis_Get", ex));
                }
                return masterSlave_MasterAxisID[0];
            }
            set
            {
                // Registers again with the current maximum speed and cached inversion, and records
                // value as the master ID on a zero return. This setter has no try/catch: an
                // exception inside MaxSpeed is caught there, but one from the register call
                // reaches the caller.
                errorCode = SafeNativeMethods.cemMsRegisterSlave(this.ID, MaxSpeed, masterSlave_IsInverse);
                Log.Add(new LogInfo(axisName, "cemMsRegisterSlave", string.Format("maxSpeed = {0}. isInverse = {1}", axisSpeed[4], masterSlave_IsInverse), errorCode, LogLevel.CMD));
                if (errorCode == 0) masterSlave_MasterAxisID[0] = value;
            }
        }

        /// <summary>
        /// Slave 축이 Master 축과 연동 방향 (0: 정방향, 1: 역방향). Get: 0, Set: 0.
        /// </summary>
        public override int MasterSlave_IsInverse
        {
            get
            {
                // Returns the cache without a device read.
                return masterSlave_IsInverse;
            }
            set
            {
                try
                {
                    // While the axis is registered as a slave, the new direction has to reach the
                    // device, so the axis registers again and keeps the value only on success.
                    // Otherwise the value is just stored and takes effect at the next registration
                    // through MasterSlave_Enable.
                    if (masterSlave_Enable[0] == 1)
                    {
                        errorCode = SafeNativeMethods.cemMsRegisterSlave(this.ID, MaxSpeed, value);
                        Log.Add(new LogInfo(axisName, "cemMsRegisterSlave", string.Format("MaxSpeed = {0}. isInverse = {1}", MaxSpeed, value), errorCode, LogLevel.CMD));
                        if (errorCode == 0) masterSlave_IsInverse = value;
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

        #region AxCommand

        /// <summary>
        /// 지정한 축에 속도 프로파일에 지정한 상대위치까지 이동 명령. distance 단위: mm, pulse, Blocking 여부 선택 가능.
        /// </summary>
        public override bool SxMove(double distance, int isBlocking)
        {
            // Relative move command; success means a zero return. There is no try/catch, so
            // exceptions propagate, and the shared errorCode keeps the code for later inspection.
            errorCode = SafeNativeMethods.cemSxMove(this.ID, distance, isBlocking);
            Log.Add(new LogInfo(axisName, "cemSxMove", string.Format("ID : {0}, distance : {1}. isBlocking : {2}", this.ID, distance, isBlocking), errorCode, LogLevel.CMD));
            return errorCode == 0;
        }

        /// <summary>
        /// 지정한 축에 속도 프로파일에 지정한 상대위치까지 Blocking 없이 이동 명령. 단위: mm, pulse.
        /// </summary>
        public override bool SxMoveStart(double distance)
        {
            // Non-blocking relative move with no isBlocking argument; completion can be checked
            // afterwards with SxIsBusy.
            errorCode = SafeNativeMethods.cemSxMoveStart(this.ID, distance);
            Log.Add(new LogInfo(axisName, "cemSxMoveStart", string.Format("ID : {0}. distance : {1}", this.ID, distance), errorCode, LogLevel.CMD));
            return errorCode == 0;
        }

        /// <summary>
        /// 지정한 축에 속도 프로파일에 지정한 절대위치까지 이동 명령. Position 단위: mm, pulse, Blocking 여부 선택 가능.
        /// </summary>
        public override bool SxMoveTo(double position, int isBlocking)
        {
            // Absolute counterpart of SxMove. The position is passed as given, with no soft-limit
            // check in this class.
            errorCode = SafeNativeMethods.cemSxMoveTo(this.ID, position, isBlocking);
            Log.Add(new LogInfo(axisName, "cemSxMoveTo", string.Format("ID : {0}. position : {1}. isBlocking : {2}", this.ID, position, isBlocking), errorCode, LogLevel.CMD));
            return errorCode == 0;
        }

        /// <summary>
        /// 지정한 축에 속도 프로파일에 지정한 절대위치까지 Blocking 없이 구동 명령. Position 단위: mm, pulse.
        /// </summary>
        public override bool SxMoveToStart(double position)
        {
            // Non-blocking absolute move. The result again reflects only whether the start call
            // returned zero.
            errorCode = SafeNativeMethods.cemSxMoveToStart(this.ID, position);
            Log.Add(new LogInfo(axisName, "cemSxMoveToStart", string.Format("ID : {0}. Position : {1}", this.ID, position), errorCode, LogLevel.CMD));
            return errorCode == 0;
        }

        /// <summary>
        /// 지정한 축에 속도 프로파일에 지정받은 방향으로 무한 진행(Blocking하지 않음).
        /// </summary>
        public override bool SxVMoveStart(int direction)
        {
            // The direction is passed through unchecked and the motion continues until a stop
            // command such as SxStop or SxStopEmg.
            errorCode = SafeNativeMethods.cemSxVMoveStart(this.ID, direction);
            Log.Add(new LogInfo(axisName, "cemSxVMoveStart", string.Format("ID : {0}. direction : {1}", this.ID, direction), errorCode, LogLevel.CMD));
            return errorCode == 0;
        }

        /// <summary>
        /// 지정한 축에 정지 명령.
        /// </summary>
        public override bool SxStop(int isWaitComplete)
        {
            // The third argument is fixed at 0, which the log labels isBlocking. Only the
            // wait-for-completion flag comes from the caller.
            errorCode = SafeNativeMethods.cemSxStop(this.ID, isWaitComplete, 0);
            Log.Add(new LogInfo(axisName, "cemSxStop", string.Format("ID : {0}. waitCompt : {1}. isBlocking : 0", this.ID, isWaitComplete), errorCode, LogLevel.CMD));
            return errorCode == 0;
        }

        /// <summary>
        /// 지정한 축에 비상 정지 명령.
        /// </summary>
        public override bool SxStopEmg()
        {
            // Emergency stop with no options. The boolean result only reports whether the call
            // returned zero.
            errorCode = SafeNativeMethods.cemSxStopEmg(this.ID);
            Log.Add(new LogInfo(axisName, "cemSxStopEmg", string.Format("ID : {0}", this.ID), errorCode, LogLevel.CMD));
            return errorCode == 0;
        }

        /// <summary>
        /// 지정한 축의 Blocking 함수 동작 완료 여부 확인.
        /// </summary>
        public override bool SxIsBusy()
        {
            // Returns true while isDone reads 0, so busy means not done, and any non-zero isDone
            // counts as finished. If the call fails, the result comes from whatever isDone holds,
            // so errorCode should be checked alongside it.
            errorCode = SafeNativeMethods.cemSxIsDone(this.ID, ref isDone);
            Log.Add(new LogInfo(axisName, "cemSxIsDone", string.Format("ID : {0}. isDone : {1}", this.ID, isDone), errorCode, LogLevel.ALL));
            return isDone == 0;
        }

        /// <summary>
        /// manual에서 Preset Speed Override는 0%로 설정돼있기 때문에 이 명령어를 마지막에 실행해 줘야 Speed가 제대로 반영된다.
        /// </summary>
        public override bool OverrideSpeed()
        {
            // Takes no speed argument; the values it applies are whatever the device already holds
            // from the speed-pattern writes.
            errorCode = SafeNativeMethods.cemOverrideSpeedSet(this.ID);
            Log.Add(new LogInfo(axisName, string.Format("ID : {0}. cemOverrideSpeedSet", this.ID), errorCode, LogLevel.CMD));
            return errorCode == 0;
        }

        /// <summary>
        /// 해당 축에 건 알람을 reset한다.
        /// </summary>
        public override void ResetAlarm()
        {
            // Drives the reset input to 1, waits 100 ms on the calling thread, then drives it back
            // to 0, producing a pulse. The thread is blocked for the whole wait.
            errorCode = SafeNativeMethods.cemGnAlarmReset(this.ID, 1);
            Log.Add(new LogInfo(axisName, "cemGnAlarmReset", string.Format("axisID : {0}. isReset : 1", this.ID), errorCode, LogLevel.CMD));
            System.Threading.Thread.Sleep(100);

            // The second call overwrites errorCode, so after the method only the release step's
            // result remains there; both steps are logged.
            errorCode = SafeNativeMethods.cemGnAlarmReset(this.ID, 0);
            Log.Add(new LogInfo(axisName, "cemGnAlarmReset", string.Format("axisID : {0}. isReset : 0", this.ID), errorCode, LogLevel.CMD));
        }
        #endregion

        #region Homing
        /// <summary>
        /// 원점 복귀 실행(Blocking 옵션 사용 가능).
        /// </summary>
        /// <param name="direction">원점으로 이동하는 방향(0:+Dirction, 1:-Direction)</param>
        /// <param name="isBlocking">원점 복귀 완료까지 대기 여부</param>
        public override void HomeMove(int direction, int isBlocking)
        {
            try
            {
                // Passes only isBlocking; with a blocking value, the calling thread waits until
                // the home move ends. Any exception is logged under HomeMove and not rethrown.
                errorCode = SafeNativeMethods.cemHomeMove(this.ID, isBlocking);
                Log.Add(new LogInfo(axisName, "cemHomeMove", string.Format("isBlocking = {0}", isBlocking), errorCode, LogLevel.CMD));


            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(axisName, "HomeMove", ex));
            }
        }

        /// <summary>
        /// Blocking 옵션이 없는 원점 복귀 명령. 단 Blocking없이 호출된 원점복귀 명령의 상태는 무조건 OFF이므로 원점 복귀 과정 중에 다른 제어 명령, 스레드에서의 연산과 상태확인 작업을 멈춰야 한다.
        /// </summary>
        /// <param name="direction">원점으로 이동하는 방향 (0:+Dirction, 1:-Direction)</param>
        public override void HomeMoveStart(int direction)
        {
            try
            {
                int nErrorCode = 0;
                // The code is kept in a local, so unlike HomeMove this start leaves the shared
                // errorCode unchanged, and its result appears only in the log entry.
                nErrorCode = SafeNativeMethods.cemHomeMoveStart(this.ID);
                Log.Add(new LogInfo(axisName, "cemHomeMoveStart", nErrorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(axisName, "HomeMoveStart", ex));
            }
        }
        #endregion
    }
}
