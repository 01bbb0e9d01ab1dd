/*
 * Wraps one axis of an EtherCAT motion device behind the Info_Axis property and method surface.
 * Reads and writes go to SafeNativeMethods calls keyed by motInfo.ID (the network) and ID (the
 * axis). Most settings live in inherited two-slot arrays: a getter copies slot 0 into slot 1,
 * refreshes slot 0 from the device and logs at SETUPCHANGE level only when the two differ, while a
 * setter sends the value and stores it in slot 0 only when the call reports error code 0. Several
 * settings share one native get or set call, so a setter resends the cached values of its
 * siblings, and those caches should be refreshed through their getters before one member is
 * changed. Motion, speed-pattern and homing commands are one-shot calls whose outcome is the error
 * code, and most of them are logged through Log.Add.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ElvaVia.EtherCAT;

namespace ElvaVia
{
    /// <summary>
    /// Implements the EtherCAT form of Info_Axis together with the optional feature interfaces.
    /// Properties marked with Category, DisplayName and Browsable(true) are the ones a
    /// System.ComponentModel property editor shows. Browsable(false) members satisfy the base class
    /// or an interface, and some of them are plain in-memory auto-properties with no device call
    /// behind them.
    /// </summary>
    public class Info_Axis_EtherCAT : Info_Axis, iExtStop, iSyncMotion, iSD, iPosition_Motor, iPosition_PreCorr, iTorqueLimit, iMasterInp, iElInfo
    {
        /// <summary>
        /// Wrapper for the motion flag word. MioState stores the latest word in its word field and
        /// copies bits 0 to 14 of it into mioState.
        /// </summary>
        private SafeNativeMethods.TEcmSxSt_Flags MotFlag;
        /// <summary>
        /// Wrapper for the axis digital-input word. MioState copies its low 8 bits into bits 15 to
        /// 22 of mioState.
        /// </summary>
        private SafeNativeMethods.TEcmSxSt_DI DI;
        /// <summary>
        /// Home status flag word. HomeSuccess reads it and takes bit 2 as the success flag.
        /// </summary>
        private SafeNativeMethods.TEcmHomeSt_Flags homeFlag;
        /// <summary>
        /// Logical address (byte offset plus bit index) of the external stop input when
        /// ExtStopSourceType is 0. The ExtStop getters refresh it from the device and the
        /// ExtStop_Channel setter rebuilds it. Every source-0 ExtStop setter sends it back
        /// unchanged, so it must be loaded before Edge, Distance or OffsetTime are written.
        /// </summary>
        private SafeNativeMethods.TEcLogicAddr sigAddr;
        /// <summary>
        /// Scratch flag shared by several members. HomeIsBusy stores the busy result here,
        /// Sync_Enable stores the one-shot flag returned alongside the enable state, and the
        /// SoftLimit_N log line prints whatever it currently holds.
        /// </summary>
        private bool tempBool = false;      // GetFunction에서만 사용

        /// <summary>
        /// Hands the motor and axis info to Info_Axis. This class does no setup of its own here;
        /// the native wrappers and the parameter list are created in Init.
        /// </summary>
        public Info_Axis_EtherCAT(Info_Mot motInfo, AInfo info) : base(motInfo, info)
        {
            
        }

        /// <summary>
        /// Hides every public property declared on iExtStop when the device lacks the ExtStop bit,
        /// and every iSD property when it lacks the SxSd bit, through PropertyControl.IsVisible.
        /// The names come from reflection over the interface types, so a property added to either
        /// interface is hidden along with the rest without editing this method.
        /// </summary>
        private void CheckFunction()
        {
            // HasFlag treats supportMotionFunction as a bit set, so this block runs only when the
            // ExtStop bit is clear, whatever other bits are set.
            if(!motInfo.devInfo.supportMotionFunction.HasFlag(SupportMotionFunction.ExtStop))
            {
                // GetProperties on an interface type returns only the properties that interface
                // declares itself, not those of interfaces it inherits.
                List<System.Reflection.PropertyInfo> propertys0 = typeof( iExtStop ).GetProperties().ToList();
                propertys0.ForEach( p => PropertyControl.IsVisible( this, p.Name, false ) );
            }

            // Same hiding step for the slow-down members, keyed on the SxSd bit.
            if(!motInfo.devInfo.supportMotionFunction.HasFlag(SupportMotionFunction.SxSd))
            {
                List<System.Reflection.PropertyInfo> propertys0 = typeof( iSD ).GetProperties().ToList();
                propertys0.ForEach( p => PropertyControl.IsVisible( this, p.Name, false ) );
            }
        }

        /// <summary>
        /// Drops the references to touchProbeValue and paramList so they can be collected. Nothing
        /// is sent to the device here, and the native wrappers created in Init are left in place.
        /// </summary>
        protected override void DisposeItem()
        {
            touchProbeValue = null;
            paramList = null;
        }

        /// <summary>
        /// Creates new wrappers for the motion flags, DI word, home flags and ExtStop logic
        /// address, plus an empty parameter list. It takes the current
        /// AppState.duplicatedIndexCount as this axis's indexOnSlave. The wrappers must exist
        /// before MioState, HomeSuccess or the ExtStop members run, because those members write
        /// into their fields.
        /// </summary>
        protected override void Init()
        {
            MotFlag = new SafeNativeMethods.TEcmSxSt_Flags();
            DI = new SafeNativeMethods.TEcmSxSt_DI();
            homeFlag = new SafeNativeMethods.TEcmHomeSt_Flags();
            sigAddr = new SafeNativeMethods.TEcLogicAddr();
            paramList = new List<ParamData>();
            indexOnSlave = AppState.duplicatedIndexCount;
        }

        /// <summary>
        /// Reads the distance-based speed pattern through ref arguments into axisSpeedMode and the
        /// INIT, END, Work, ACCEL and DECEL slots of axisSpeed. It then reads the jerk ratio into
        /// the JERKRATE slot and the speed ratio into speedRatio[0]. Only the axis-side arrays are
        /// filled; appSpeed stays as it was until SetSpeedPattern mirrors it. If a call throws, the
        /// exception is logged and the slots keep whatever was written before it.
        /// </summary>
        public override void GetSpeedPattern()
        {
            try
            {
                SafeNativeMethods.ecmSxCfg_GetSpeedPatt(motInfo.ID, ID, ref axisSpeedMode, ref axisSpeed[(int)eSpeed.INIT], ref axisSpeed[(int)eSpeed.END], ref axisSpeed[(int)eSpeed.Work], ref axisSpeed[(int)eSpeed.ACCEL], ref axisSpeed[(int)eSpeed.DECEL], ref errorCode);
                // Logged at ALL level on every read, so reading the pattern is traced in full. The
                // setup properties, by contrast, log only when a value changed.
                Log.Add(new LogInfo(axisName, "ecmSxCfg_GetSpeedPatt", $"netID = {motInfo.ID}. speedMode = {axisSpeedMode}. init = {axisSpeed[(int)eSpeed.INIT]}. end = {axisSpeed[(int)eSpeed.END]}. workSpeed = {axisSpeed[(int)eSpeed.Work]}. accel = {axisSpeed[(int)eSpeed.ACCEL]}. decel = {axisSpeed[(int)eSpeed.DECEL]}", errorCode, LogLevel.ALL));

                // The jerk ratio comes back as the return value rather than through a ref. It is
                // kept in the JERKRATE slot so SetSpeedPattern can send it back with the rest of
                // the pattern.
                axisSpeed[(int)eSpeed.JERKRATE] = SafeNativeMethods.ecmSxCfg_GetJerkRatio(motInfo.ID, ID, ref errorCode);
                Log.Add(new LogInfo(axisName, "ecmSxCfg_GetJerkRatio", $"netID = {motInfo.ID}. jerkRatio = {axisSpeed[(int)eSpeed.JERKRATE]}", errorCode, LogLevel.ALL));

                // Slot 1 keeps the previous ratio, and the shift happens before the read. After
                // two calls that return 0.5 and then 0.8, the array holds {0.8, 0.5}.
                speedRatio[1] = speedRatio[0];
                speedRatio[0] = SafeNativeMethods.ecmSxCfg_GetSpeedRatio(motInfo.ID, ID, ref errorCode);
                Log.Add(new LogInfo(axisName, "ecmSxCfg_GetSpeedRatio", $"netID = {motInfo.ID}. speedRatio = {speedRatio[0]}", errorCode, LogLevel.ALL));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(axisName, "SpeedPattern_Get", ex));
            }
        }


        /// <summary>
        /// Sends axisSpeedMode and axisSpeed to the device as a distance-based pattern plus jerk
        /// ratio, then mirrors them into appSpeedMode and appSpeed and notifies Axes. The mirror
        /// and the notification run whatever error code the two calls return; only an exception
        /// skips them.
        /// </summary>
        public override void SetSpeedPattern()
        {
            try
            {
                SafeNativeMethods.ecmSxCfg_SetSpeedPatt(motInfo.ID, ID, axisSpeedMode, axisSpeed[(int)eSpeed.INIT], axisSpeed[(int)eSpeed.END], axisSpeed[(int)eSpeed.Work], axisSpeed[(int)eSpeed.ACCEL], axisSpeed[(int)eSpeed.DECEL], ref errorCode);
                Log.Add(new LogInfo(axisName, "ecmSxCfg_SetSpeedPatt", $"netID = {motInfo.ID}. speedMode = {axisSpeedMode}. init = {axisSpeed[(int)eSpeed.INIT]}. end = {axisSpeed[(int)eSpeed.END]}. workSpeed = {axisSpeed[(int)eSpeed.Work]}. accel = {axisSpeed[(int)eSpeed.ACCEL]}. decel = {axisSpeed[(int)eSpeed.DECEL]}", errorCode, LogLevel.CMD));

                // The jerk ratio is written by a separate call after the pattern. errorCode
                // therefore ends up holding the jerk call's result, not the pattern call's.
                SafeNativeMethods.ecmSxCfg_SetJerkRatio(motInfo.ID, ID, axisSpeed[(int)eSpeed.JERKRATE], ref errorCode);
                Log.Add(new LogInfo(axisName, "ecmSxCfg_SetJerkRatio", $"netID = {motInfo.ID}. jerkRatio = {axisSpeed[(int)eSpeed.JERKRATE]}", errorCode, LogLevel.CMD));

                // appSpeedMode and appSpeed are the application-side copy. They are refreshed from
                // axisSpeed here, not read back from the device.
                appSpeedMode = axisSpeedMode;
                // Copies every eSpeed index below eSpeed.End, so both arrays must hold at least
                // that many entries.
                for (int eSpd = 0; eSpd < (int)eSpeed.End; eSpd++)
                {
                    appSpeed[eSpd] = axisSpeed[eSpd];
                }
                if (Axes.Axis != null) Axes.AxisSpeedChange();
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(axisName, "SpeedPattern_Set", ex));
            }
        }

        /// <summary>
        /// Sends the ratio to the device without storing it; speedRatio is refreshed only by
        /// GetSpeedPattern. It then mirrors the current axisSpeed values into appSpeed and notifies
        /// Axes, as SetSpeedPattern does, so axisSpeed should hold the intended pattern when this
        /// runs.
        /// </summary>
        public override void SetSpeedRatio(double ratio)
        {
            try
            {
                SafeNativeMethods.ecmSxCfg_SetSpeedRatio(motInfo.ID, ID, ratio, ref errorCode);
                Log.Add(new LogInfo(axisName, "ecmSxCfg_SetSpeedRatio", $"netID = {motInfo.ID}. speedMode = {axisSpeedMode}. ratio = {ratio}", errorCode, LogLevel.CMD));

                appSpeedMode = axisSpeedMode;
                for (int eSpd = 0; eSpd < (int)eSpeed.End; eSpd++)
                {
                    appSpeed[eSpd] = axisSpeed[eSpd];
                }
                if (Axes.Axis != null) Axes.AxisSpeedChange();
            }

            catch (Exception ex)
            {
                Log.Add(new LogInfo(axisName, "SpeedPattern_Set", ex));
            }
        }


        /// <summary>
        /// Time-based counterpart of GetSpeedPattern. The ACCEL and DECEL slots of axisSpeed
        /// receive times here, as the log labels show, so the meaning of those two slots depends on
        /// which getter filled them last. speedRatio is not read.
        /// </summary>
        public override void GetSpeedPattern_T()
        {
            try
            {
                SafeNativeMethods.ecmSxCfg_GetSpeedPatt_Time(motInfo.ID, ID, ref axisSpeedMode, ref axisSpeed[(int)eSpeed.INIT], ref axisSpeed[(int)eSpeed.END], ref axisSpeed[(int)eSpeed.Work], ref axisSpeed[(int)eSpeed.ACCEL], ref axisSpeed[(int)eSpeed.DECEL], ref errorCode);
                Log.Add(new LogInfo(axisName, "ecmSxCfg_SetSpeedPatt_Time", $"netID = {motInfo.ID}. speedMode = {axisSpeedMode}. init = {axisSpeed[(int)eSpeed.INIT]}. end = {axisSpeed[(int)eSpeed.END]}. workSpeed = {axisSpeed[(int)eSpeed.Work]}. accelTime = {axisSpeed[(int)eSpeed.ACCEL]}. decelTime = {axisSpeed[(int)eSpeed.DECEL]}", errorCode, LogLevel.ALL));

                // The jerk ratio is read the same way as in the distance version and lands in the
                // same JERKRATE slot.
                axisSpeed[(int)eSpeed.JERKRATE] = SafeNativeMethods.ecmSxCfg_GetJerkRatio(motInfo.ID, ID, ref errorCode);
                Log.Add(new LogInfo(axisName, "ecmSxCfg_GetJerkRatio", $"netID = {motInfo.ID}. jerkRatio = {axisSpeed[(int)eSpeed.JERKRATE]}", errorCode, LogLevel.ALL));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(axisName, "GetSpeedPattern_T", ex));
            }
        }

        /// <summary>
        /// Time-based counterpart of SetSpeedPattern. It sends axisSpeed with ACCEL and DECEL read
        /// as times, sets the jerk ratio, mirrors everything into appSpeed and calls
        /// Axes.AxisSpeedChange. As in the distance version, the mirror runs whatever error code
        /// the calls return.
        /// </summary>
        public override void SetSpeedPattern_T()
        {
            try
            {
                SafeNativeMethods.ecmSxCfg_SetSpeedPatt_Time(motInfo.ID, ID, axisSpeedMode, axisSpeed[(int)eSpeed.INIT], axisSpeed[(int)eSpeed.END], axisSpeed[(int)eSpeed.Work], axisSpeed[(int)eSpeed.ACCEL], axisSpeed[(int)eSpeed.DECEL], ref errorCode);
                Log.Add(new LogInfo(axisName, "ecmSxCfg_SetSpeedPatt_Time", $"netID = {motInfo.ID}. speedMode = {axisSpeedMode}. init = {axisSpeed[(int)eSpeed.INIT]}. end = {axisSpeed[(int)eSpeed.END]}. workSpeed = {axisSpeed[(int)eSpeed.Work]}. accelTime = {axisSpeed[(int)eSpeed.ACCEL]}. decelTime = {axisSpeed[(int)eSpeed.DECEL]}", errorCode, LogLevel.CMD));

                SafeNativeMethods.ecmSxCfg_SetJerkRatio(motInfo.ID, ID, axisSpeed[(int)eSpeed.JERKRATE], ref errorCode);
                Log.Add(new LogInfo(axisName, "ecmSxCfg_SetJerkRatio", $"netID = {motInfo.ID}. jerkRatio = {axisSpeed[(int)eSpeed.JERKRATE]}", errorCode, LogLevel.CMD));

                appSpeedMode = axisSpeedMode;
                for (int eSpd = 0; eSpd < (int)eSpeed.End; eSpd++)
                    appSpeed[eSpd] = axisSpeed[eSpd];
                Axes.AxisSpeedChange();
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(axisName, "SetSpeedPattern_T", ex));
            }
        }
        /// <summary>
        /// Hidden from the editor and held only in memory; no device call in this class reads or
        /// writes it.
        /// </summary>
        [Browsable(false)]
        public override double MaxSpeed { get; set; }

        /// <summary>
        /// Get-only and never assigned in this class, so it reads as 0.
        /// </summary>
        [Browsable(false)]
        public override double MinSpeed { get; }

        /// <summary>
        /// Servo-on state. Devices flagged with GetSvOn are asked directly. Others expose the state
        /// as bit 2 of the motion flag word. Both branches write the shared errorCode, and neither
        /// logs the read.
        /// </summary>
        public override bool IsServoOn
        {
            get
            {
                if(motInfo.devInfo.supportMotionFunction.HasFlag(SupportMotionFunction.GetSvOn))
                {
                    return SafeNativeMethods.ecmSxCtl_GetSvon(motInfo.ID, ID, ref errorCode);
                }
                else
                {
                    // Shift binds tighter than &, so this is (mosf >> 2) & 1. A flag word of
                    // 0x0006 gives 1 and counts as on; 0x0003 gives 0 and counts as off.
                    ushort mosf = SafeNativeMethods.ecmSxSt_GetFlags(motInfo.ID, ID, ref errorCode);
                    return (mosf >> 2 & 1) == 1;
                }
            }
            set
            {
                // true is sent as 1 and false as 0. The servo state is not cached, so the getter
                // asks the device on every read.
                SafeNativeMethods.ecmSxCtl_SetSvon(motInfo.ID, ID, (value ? 1 : 0), ref errorCode);
                Log.Add( new LogInfo( axisName, "ecmSxCtl_SetSvon", $"netID : {motInfo.ID}. axisID : {ID}. isOn : {value}", errorCode, LogLevel.CMD ) );
            }
        }

        /// <summary>
        /// Packs the axis status into one int: bits 0 to 14 mirror the motion flag word, and bits
        /// 15 to 22 mirror DI bits 0 to 7. Each bit is set or cleared on its own, so bits above 22
        /// are not touched and keep their earlier values. If a call throws, the bits already
        /// updated stay updated and the rest keep their previous values.
        /// </summary>
        public override int MioState
        {
            get
            {
                try
                {
                    // The word goes into the shared MotFlag wrapper, which still holds the latest
                    // flag word after the getter returns.
                    MotFlag.word = SafeNativeMethods.ecmSxSt_GetFlags(motInfo.ID, ID, ref errorCode);
                    Log.Add(new LogInfo(axisName, "ecmSxSt_GetFlags", $"netID = {motInfo.ID}. MotFlag = {MotFlag.word}", errorCode, LogLevel.ALL));
                    // The loop stops at bit 14 and leaves flag bit 15 out, because position 15 of
                    // mioState receives DI bit 0 below.
                    for (int i = 0; i < 15; i++)
                    {
                        if ((MotFlag.word >> i & 1) == 1)
                        {
                            mioState |= 1 << i;
                        }
                        else
                        {
                            mioState &= ~(1 << i);
                        }
                    }

                    // The DI read overwrites errorCode, so after this getter the shared code
                    // reflects the DI call rather than the flag call.
                    DI.word = SafeNativeMethods.ecmSxSt_GetDI(motInfo.ID, ID, ref errorCode);
                    Log.Add(new LogInfo(axisName, "ecmSxSt_GetDI", $"netID = {motInfo.ID}. DI = {DI.word}", errorCode, LogLevel.ALL));

                    // 1 << i + 15 parses as 1 << (i + 15), since + binds tighter than <<. Flags
                    // 0x0005 and DI 0x03 give bits 0, 2, 15 and 16, that is 1 + 4 + 32768 + 65536
                    // = 98309.
                    for (int i = 0; i < 8; i++)
                    {
                        if ((DI.word >> i & 1) == 1)
                        {
                            mioState |= 1 << i + 15;
                        }
                        else
                        {
                            mioState &= ~(1 << i + 15);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get", ex));
                }
                return mioState;
            }
        }

        /// <summary>
        /// Returns the motion state held in slot 1 of motorState; slot 0 is not touched by this
        /// getter. When the call reports a non-zero error code, that code is stored and returned
        /// instead, so the number returned is either a motion state or the error code.
        /// </summary>
        public override int MotorState
        {
            get
            {
                try
                {
                    motorState[1] = SafeNativeMethods.ecmSxSt_GetMotState(motInfo.ID, ID, ref errorCode);
                    Log.Add(new LogInfo(axisName, "ecmSxSt_GetMotState", $"netID = {motInfo.ID}. motorState = {motorState[1]}", errorCode, LogLevel.ALL));
                    if (errorCode != 0) motorState[1] = errorCode;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get", ex));
                }
                return motorState[1];
            }
        }

        /// <summary>
        /// Reads the unit distance on each access, keeps the previous reading in slot 1 and logs
        /// only when the value changed, so polling does not flood the log. The setter caches the
        /// value in slot 0 only on success. The next get then copies it into slot 1, so a
        /// successful write is not logged a second time as a change.
        /// </summary>
        public override double UnitDistance
        {
            get
            {
                try
                {
                    unitDistance[1] = unitDistance[0];
                    unitDistance[0] = SafeNativeMethods.ecmSxCfg_GetUnitDist(motInfo.ID, ID, ref errorCode);
                    if (unitDistance[1] != unitDistance[0])
                        Log.Add(new LogInfo(axisName, "ecmSxCfg_GetUnitDist", $"netID = {motInfo.ID}. UnitDistance = {unitDistance[1]} → {unitDistance[0]}", errorCode, LogLevel.SETUPCHANGE));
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
                    SafeNativeMethods.ecmSxCfg_SetUnitDist(motInfo.ID, ID, value, ref errorCode);
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_SetUnitDist", $"netID = {motInfo.ID}. UnitDistance = {value}", errorCode, LogLevel.CMD));
                    if (errorCode == 0) unitDistance[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "UnitDistance_Set", ex));
                }
            }
        }

        /// <summary>
        /// Unit speed, using the same read, compare and log scheme as UnitDistance, with the shared
        /// errorCode field.
        /// </summary>
        public override double UnitSpeed
        {
            get
            {
                try
                {
                    unitSpeed[1] = unitSpeed[0];
                    unitSpeed[0] = SafeNativeMethods.ecmSxCfg_GetUnitSpeed(motInfo.ID, ID, ref errorCode);
                    if (unitSpeed[1] != unitSpeed[0])
                        Log.Add(new LogInfo(axisName, "ecmSxCfg_GetUnitSpeed", $"netID = {motInfo.ID}. unitSpeed = {unitSpeed[1]} → {unitSpeed[0]}", errorCode, LogLevel.SETUPCHANGE));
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
                    SafeNativeMethods.ecmSxCfg_SetUnitSpeed(motInfo.ID, ID, value, ref errorCode);
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_SetUnitSpeed", $"netID = {motInfo.ID}. unitSpeed = {value}", errorCode, LogLevel.CMD));
                    if (errorCode == 0) unitSpeed[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "UniSpeed_Set", ex));
                }
            }
        }

        /// <summary>
        /// Command position, read as source 0 of ecmSxSt_GetPosition; the other position properties
        /// use sources 1 to 5 of the same call. The setter calls ecmSxSt_SetPosition, which takes
        /// no source argument, and caches the value only when errorCode comes back 0. If a read
        /// throws, the previously cached position is returned.
        /// </summary>
        public override double CommandPosition
        {
            get
            {
                try
                {
                    commandPosition = SafeNativeMethods.ecmSxSt_GetPosition(motInfo.ID, ID, 0 , ref errorCode);
                    Log.Add(new LogInfo(axisName, "ecmSxSt_GetPosition", $"netID = {motInfo.ID}. source : 0. commandPosition = {commandPosition}", errorCode, LogLevel.ALL));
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
                    SafeNativeMethods.ecmSxSt_SetPosition(motInfo.ID, ID, value, ref errorCode);
                    Log.Add(new LogInfo(axisName, "ecmSxSt_SetPosition", $"netID = {motInfo.ID}. position = {value}", errorCode, LogLevel.CMD));
                    if (errorCode == 0) commandPosition = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "commandPosition_Set", ex));
                }
            }
        }

        /// <summary>
        /// Feedback position, read as source 1 and logged at ALL level on every read. The empty
        /// setter means assignments from the editor are accepted and silently dropped.
        /// </summary>
        public override double FeedbackPosition
        {
            get
            {
                try
                {
                    feedbackPosition = SafeNativeMethods.ecmSxSt_GetPosition(motInfo.ID, ID, 1, ref errorCode);
                    Log.Add(new LogInfo(axisName, "ecmSxSt_GetPosition", $"netID = {motInfo.ID}. source : 1. feedbackPosition = {feedbackPosition}", errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "feedbackPosition_Get", ex));
                }
                return feedbackPosition;
            }
            set
            {
                // Position은 Read Only
            }
        }
        /// <summary>
        /// Motor-side command position (source 4). It uses a local error code, so polling it leaves
        /// the shared errorCode from the last command untouched. If a read throws, the previous
        /// cached value is returned.
        /// </summary>
        [Browsable(false)]
        public double CommandPosition_Motor
        {
            get
            {
                try
                {
                    int ec = 0;
                    commandPosition_Motor = SafeNativeMethods.ecmSxSt_GetPosition(motInfo.ID, ID, 4, ref ec);
                    Log.Add(new LogInfo(axisName, "ecmSxSt_GetPosition", $"netID = {motInfo.ID}. source : 4. commandPosition_Motor = {commandPosition_Motor}", ec, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxSt_GetPosition", ex));
                }
                return commandPosition_Motor;
            }
        }
        /// <summary>
        /// Motor-side feedback position, read as source 5 with the same local error-code handling.
        /// </summary>
        [Browsable(false)]
        public double FeedbackPosition_Motor
        {
            get
            {
                try
                {
                    int ec = 0;
                    feedbackPosition_Motor = SafeNativeMethods.ecmSxSt_GetPosition(motInfo.ID, ID, 5, ref ec);
                    Log.Add(new LogInfo(axisName, "ecmSxSt_GetPosition", $"netID = {motInfo.ID}. source : 5. feedbackPosition_Motor = {feedbackPosition_Motor}", ec, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxSt_GetPosition", ex));
                }
                return feedbackPosition_Motor;
            }
        }
        /// <summary>
        /// Command position before correction, read as source 2; provided for iPosition_PreCorr and
        /// hidden from the editor.
        /// </summary>
        [Browsable(false)]
        public double CommandPosition_preCorr
        {
            get
            {
                try
                {
                    int ec = 0;
                    commandPosition_preCorr = SafeNativeMethods.ecmSxSt_GetPosition(motInfo.ID, ID, 2, ref ec);
                    Log.Add(new LogInfo(axisName, "ecmSxSt_GetPosition", $"netID = {motInfo.ID}. source : 2. commandPosition_preCorr = {commandPosition_preCorr}", ec, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxSt_GetPosition", ex));
                }
                return commandPosition_preCorr;
            }
        }
        /// <summary>
        /// Feedback position before correction, read as source 3.
        /// </summary>
        [Browsable(false)]
        public double FeedbackPosition_preCorr
        {
            get
            {
                try
                {
                    int ec = 0;
                    feedbackPosition_preCorr = SafeNativeMethods.ecmSxSt_GetPosition(motInfo.ID, ID, 3, ref ec);
                    Log.Add(new LogInfo(axisName, "ecmSxSt_GetPosition", $"netID = {motInfo.ID}. source : 3. feedbackPosition_preCorr = {feedbackPosition_preCorr}", ec, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxSt_GetPosition", ex));
                }
                return feedbackPosition_preCorr;
            }
        }

        /// <summary>
        /// Command count, read as source 0 of ecmSxSt_GetCount, which follows the same source
        /// numbering as the position properties. The setter calls ecmSxSt_SetCount, which takes no
        /// source argument, and keeps the new count only on success. Both directions use a local
        /// error code.
        /// </summary>
        public override int CommandCount
        {
            get
            {
                try
                {
                    int ec = 0;
                    commandCount = SafeNativeMethods.ecmSxSt_GetCount(motInfo.ID, ID, 0, ref ec);
                    Log.Add(new LogInfo(axisName, "ecmSxSt_GetCount", $"netID = {motInfo.ID}. source : 0. commandCount = {commandCount}", ec, LogLevel.ALL));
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
                    int ec = 0;
                    SafeNativeMethods.ecmSxSt_SetCount(motInfo.ID, ID, value, ref ec);
                    Log.Add(new LogInfo(axisName, "ecmSxSt_SetCount", $"netID = {motInfo.ID}. count = {value}", ec, LogLevel.CMD));
                    if (ec == 0) commandCount = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "commandCount_Set", ex));
                }
            }
        }

        /// <summary>
        /// Feedback count, read as source 1. Its setter calls the same ecmSxSt_SetCount as
        /// CommandCount.
        /// </summary>
        public override int FeedbackCount
        {
            get
            {
                try
                {
                    int ec = 0;
                    feedbackCount = SafeNativeMethods.ecmSxSt_GetCount(motInfo.ID, ID, 1, ref ec);
                    Log.Add(new LogInfo(axisName, "ecmSxSt_GetCount", $"netID = {motInfo.ID}. source : 1. feedbackCount = {feedbackCount}", ec, LogLevel.ALL));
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
                    int ec = 0;
                    // Here ec is assigned from the call's return value, and that value decides
                    // both the logged code and whether feedbackCount is updated.
                    ec = SafeNativeMethods.ecmSxSt_SetCount(motInfo.ID, ID, value, ref ec);
                    Log.Add(new LogInfo(axisName, "ecmSxSt_SetCount", $"netID = {motInfo.ID}. count = {value}", ec, LogLevel.CMD));
                    if (ec == 0) feedbackCount = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "feedbackCount_Set", ex));
                }
            }
        }
        /// <summary>
        /// Motor-side command count, read as source 4; read-only, hidden, and logged on every read.
        /// </summary>
        [Browsable (false)]
        public int CommandCount_Motor
        {
            get
            {
                try
                {
                    int ec = 0;
                    commandCount_Motor = SafeNativeMethods.ecmSxSt_GetCount(motInfo.ID, ID, 4, ref ec);
                    Log.Add(new LogInfo(axisName, "ecmSxSt_GetCount", $"netID = {motInfo.ID}. source : 4. commandCount_Motor = {commandCount_Motor}", ec, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxSt_GetCount", ex));
                }
                return commandCount_Motor;
            }
        }
        /// <summary>
        /// Motor-side feedback count, read as source 5.
        /// </summary>
        [Browsable(false)]
        public int FeedbackCount_Motor
        {
            get
            {
                try
                {
                    int ec = 0;
                    feedbackCount_Motor = SafeNativeMethods.ecmSxSt_GetCount(motInfo.ID, ID, 5, ref ec);
                    Log.Add(new LogInfo(axisName, "ecmSxSt_GetCount", $"netID = {motInfo.ID}. source : 5. feedbackCount_Motor = {feedbackCount_Motor}", ec, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxSt_GetCount", ex));
                }
                return feedbackCount_Motor;
            }
        }
        /// <summary>
        /// Command count before correction, read as source 2.
        /// </summary>
        [Browsable( false )]
        public int CommandCount_preCorr
        {
            get
            {
                try
                {
                    int ec = 0;
                    commandCount_preCorr = SafeNativeMethods.ecmSxSt_GetCount(motInfo.ID, ID, 2, ref ec);
                    Log.Add(new LogInfo(axisName, "ecmSxSt_GetCount", $"netID = {motInfo.ID}. source : 2. commandCount_preCorr = {commandCount_preCorr}", ec, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxSt_GetCount", ex));
                }
                return commandCount_preCorr;
            }
        }
        /// <summary>
        /// Feedback count before correction, read as source 3.
        /// </summary>
        [Browsable( false )]
        public int FeedbackCount_preCorr
        {
            get
            {
                try
                {
                    int ec = 0;
                    feedbackCount_preCorr = SafeNativeMethods.ecmSxSt_GetCount(motInfo.ID, ID, 3, ref ec);
                    Log.Add(new LogInfo(axisName, "ecmSxSt_GetCount", $"netID = {motInfo.ID}. source : 3. feedbackCount_preCorr = {feedbackCount_preCorr}", ec, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxSt_GetCount", ex));
                }
                return feedbackCount_preCorr;
            }
        }

        /// <summary>
        /// Current command speed, read as source 0 of ecmSxSt_GetCurSpeed. It is hidden from the
        /// editor and logged at ALL level on each read; on an exception the last cached speed is
        /// returned.
        /// </summary>
        [Browsable(false)]
        public override double CommandSpeed
        {
            get
            {
                try
                {
                    int ec = 0;
                    commandSpeed = SafeNativeMethods.ecmSxSt_GetCurSpeed(motInfo.ID, ID, 0, ref ec);
                    Log.Add(new LogInfo(axisName, "ecmSxSt_GetCurSpeed", $"netID = {motInfo.ID}. source : 0. commandSpeed = {commandSpeed}", ec, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "commandSpeed_Get", ex));
                }
                return commandSpeed;
            }
        }

        /// <summary>
        /// Current feedback speed, read as source 1 of the same call.
        /// </summary>
        [Browsable(false)]
        public override double FeedbackSpeed
        {
            get
            {
                try
                {
                    int ec = 0;
                    feedbackSpeed = SafeNativeMethods.ecmSxSt_GetCurSpeed(motInfo.ID, ID, 1, ref ec);
                    Log.Add(new LogInfo(axisName, "ecmSxSt_GetCurSpeed", $"netID = {motInfo.ID}. source : 1. feedbackSpeed = {feedbackSpeed}", ec, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "feedbackSpeed_Get", ex));
                }
                return feedbackSpeed;
            }
        }
        /// <summary>
        /// Enable half of the master in-position pair. ecmSxCfg_GetMastInp returns the enable flag
        /// and the range together, so this getter also refreshes masterInposition_Range[0] but
        /// shifts only the enable pair. The setter sends the cached range along with the new flag,
        /// so MasterInposition_Range should have been read first; otherwise the device receives an
        /// outdated range.
        /// </summary>
        [Category( "\t\t\t\t\t\t\tMaster Inposition" )]
        [DisplayName( "MasterInposition Enable" )]
        [Description( "Master의 Inposition의 사용 여부를 설정합니다" )]
        [ReadOnly( false )]
        [Browsable( true )]
        public bool MasterInposition_Enable
        {
            get
            {
                try
                {
                    int ec = 0;
                    masterInposition_Enable[1] = masterInposition_Enable[0];
                    // Both refs are written by this one call, so the cached range changes here as
                    // well, without its previous value being saved.
                    SafeNativeMethods.ecmSxCfg_GetMastInp(motInfo.ID, ID, ref masterInposition_Enable[0], ref masterInposition_Range[0], ref ec);
                    if (masterInposition_Enable[1] != masterInposition_Enable[0])
                        Log.Add(new LogInfo(axisName, "ecmSxCfg_GetMastInp", $"netID = {motInfo.ID}. axisID = {ID}. masterInpositionEnable = {masterInposition_Enable[1]} → {masterInposition_Enable[0]}. masterInpositionRange = {masterInposition_Range[0]}", ec, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_GetMastInp", ex));
                }
                return masterInposition_Enable[0];
            }
            set
            {
                try
                {
                    int ec = 0;
                    SafeNativeMethods.ecmSxCfg_SetMastInp(motInfo.ID, ID, value, masterInposition_Range[0], ref ec);
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_SetMastInp", $"netID = {motInfo.ID}. axisID = {ID}. masterInpositionEnable = {value} masterInpositionRange = {masterInposition_Range[0]}", ec, LogLevel.CMD));
                    if (ec == 0) masterInposition_Enable[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_SetMastInp", ex));
                }
            }
        }
        /// <summary>
        /// Range half of the same pair. Reading it refreshes the cached enable flag, and writing it
        /// resends masterInposition_Enable[0], so the two properties depend on each other's caches.
        /// </summary>
        [Category("\t\t\t\t\t\t\tMaster Inposition")]
        [DisplayName("MasterInposition Range")]
        [Description("Master가 주관하는 Inposition의 Range를 설정합니다.")]
        [ReadOnly( false )]
        [Browsable( true )]
        public double MasterInposition_Range
        {
            get
            {
                try
                {
                    int ec = 0;
                    masterInposition_Range[1] = masterInposition_Range[0];
                    SafeNativeMethods.ecmSxCfg_GetMastInp(motInfo.ID, ID, ref masterInposition_Enable[0], ref masterInposition_Range[0], ref ec);
                    if (masterInposition_Range[1] != masterInposition_Range[0])
                        Log.Add(new LogInfo(axisName, "ecmSxCfg_GetMastInp", $"netID = {motInfo.ID}. axisID = {ID}. masterInpositionEnable = {masterInposition_Enable}. masterInpositionRange = {masterInposition_Range[1]} → {masterInposition_Range[0]}", ec, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_GetMastInp", ex));
                }
                return masterInposition_Range[0];
            }
            set
            {
                try
                {
                    int ec = 0;
                    SafeNativeMethods.ecmSxCfg_SetMastInp(motInfo.ID, ID, masterInposition_Enable[0], value, ref ec);
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_SetMastInp", $"netID = {motInfo.ID}. axisID = {ID}. masterInpositionEable = {masterInposition_Enable[0]} masterInpositionRange = {value}", ec, LogLevel.CMD));
                    if (ec == 0) masterInposition_Range[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_SetMastInp", ex));
                }
            }
        }
        
        /// <summary>
        /// Alarm stop mode, stored on the device as MIO property ecmMPID_ALM_STOP_MODE. The integer
        /// passes through unchanged, the previous value sits in slot 1, and only changes are
        /// logged.
        /// </summary>
        public override int Alarm_StopMode
        {
            get
            {
                try
                {
                    int ec = 0;
                    mode_Alarm[1] = mode_Alarm[0];
                    mode_Alarm[0] = SafeNativeMethods.ecmSxCfg_GetMioProp(motInfo.ID, ID, SafeNativeMethods.EEcmMioPropId.ecmMPID_ALM_STOP_MODE, ref ec);
                    if (mode_Alarm[1] != mode_Alarm[0])
                        Log.Add(new LogInfo(axisName, "ecmSxCfg_GetMioProp", $"netID = {motInfo.ID}. propID = ecmMPID_ALM_STOP_MODE. propVal = {mode_Alarm[1]} → {mode_Alarm[0]}", ec, LogLevel.SETUPCHANGE));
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
                    int ec = 0;
                    SafeNativeMethods.ecmSxCfg_SetMioProp(motInfo.ID, ID, SafeNativeMethods.EEcmMioPropId.ecmMPID_ALM_STOP_MODE, value, ref ec);
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_SetMioProp", $"netID = {motInfo.ID}. propID = ecmMPID_ALM_STOP_MODE. propVal = {value}", ec, LogLevel.CMD));
                    if (ec == 0) mode_Alarm[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(ALM_MODE)", ex));
                }
            }
        }

        /// <summary>
        /// Servo-off move mode, stored as MIO property ecmMPID_SVOFF_MOVE_MODE. It uses a local
        /// error code, so reading it does not overwrite errorCode.
        /// </summary>
        public override int ServoOffMoveMode
        {
            get
            {
                try
                {
                    int ec = 0;
                    mode_ServoOffMove[1] = mode_ServoOffMove[0];
                    mode_ServoOffMove[0] = SafeNativeMethods.ecmSxCfg_GetMioProp(motInfo.ID, ID, SafeNativeMethods.EEcmMioPropId.ecmMPID_SVOFF_MOVE_MODE, ref ec);
                    if (mode_ServoOffMove[1] != mode_ServoOffMove[0])
                        Log.Add(new LogInfo(axisName, "ecmSxCfg_GetMioProp", $"netID = {motInfo.ID}. propID = ecmMPID_SVOFF_MOVE_MODE. propVal = {mode_ServoOffMove[1]} → {mode_ServoOffMove[0]}", ec, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(ServoOffMoveMode)", ex));
                }
                return mode_ServoOffMove[0];
            }
            set
            {
                try
                {
                    int ec = 0;
                    SafeNativeMethods.ecmSxCfg_SetMioProp(motInfo.ID, ID, SafeNativeMethods.EEcmMioPropId.ecmMPID_SVOFF_MOVE_MODE, value, ref ec);
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_SetMioProp", $"netID = {motInfo.ID}. propID = ecmMPID_SVOFF_MOVE_MODE. propVal = {value}", ec, LogLevel.CMD));
                    if (ec == 0) mode_ServoOffMove[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(ServoOffMoveMode)", ex));
                }
            }
        }

        /// <summary>
        /// These Browsable(false) overrides hold plain in-memory values; nothing in this class
        /// sends them to the device.
        /// </summary>
        [Browsable(false)]
        public override int EL_N_Logic { get; set; }

        [Browsable( false )]
        public override int EL_P_Logic { get; set; }

        /// <summary>
        /// EL stop mode, stored as MIO property ecmMPID_EL_STOP_MODE and listed through
        /// StopModeConverter. The getter refreshes the value and logs only when it changed; the
        /// setter caches it on success.
        /// </summary>
        [Category("\t\t\t\t\tMode")]
        [DisplayName("EL Stop Mode")]
        [Description("EL 감지시 정지모드를 설정합니다.")]
        [TypeConverter(typeof(StopModeConverter))]
        [ReadOnly(false)]
        [Browsable(true)]
        public override int EL_StopMode
        {
            get
            {
                try
                {
                    int ec = 0;
                    mode_EL[1] = mode_EL[0];
                    mode_EL[0] = SafeNativeMethods.ecmSxCfg_GetMioProp(motInfo.ID, ID, SafeNativeMethods.EEcmMioPropId.ecmMPID_EL_STOP_MODE, ref ec);
                    if (mode_EL[1] != mode_EL[0])
                        Log.Add(new LogInfo(axisName, "ecmSxCfg_GetMioProp", $"netID = {motInfo.ID}. propID = ecmMPID_EL_STOP_MODE. propVal = {mode_EL[1]} → {mode_EL[0]}", ec, LogLevel.SETUPCHANGE));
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
                    int ec = 0;
                    SafeNativeMethods.ecmSxCfg_SetMioProp(motInfo.ID, ID, SafeNativeMethods.EEcmMioPropId.ecmMPID_EL_STOP_MODE, value, ref ec);
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_SetMioProp", $"netID = {motInfo.ID}. propID = ecmMPID_EL_STOP_MODE. propVal = {value}", ec, LogLevel.CMD));
                    if (ec == 0) mode_EL[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(EL_MODE)", ex));
                }
            }
        }

        /// <summary>
        /// Inposition enable and ORG logic are in-memory only on this axis.
        /// </summary>
        [Browsable(false)]
        public override int Inposition_Enable { get; set; }

        [Browsable(false)]
        public override int ORG_Logic { get; set; }

        /// <summary>
        /// Ignore flag for the negative limit, MIO property ecmMPID_IGNORE_ELN, shown as an int
        /// through EnableConverter. This pair uses the shared errorCode field rather than a local
        /// code, so reading it replaces the code left by the last motion command.
        /// </summary>
        [Category("\t\t\t\t\tMode")]
        [DisplayName("EL(-) Ignore")]
        [Description("Enable 시 External Limit(Negative) 감지를 무시합니다.")]
        [TypeConverter(typeof(EnableConverter))]
        [ReadOnly(false)]
        [Browsable(true)]
        public int EL_N_Ignore
        {
            get
            {
                try
                {
                    ignore_NEL[1] = ignore_NEL[0];
                    ignore_NEL[0] = SafeNativeMethods.ecmSxCfg_GetMioProp(motInfo.ID, ID, SafeNativeMethods.EEcmMioPropId.ecmMPID_IGNORE_ELN, ref errorCode);
                    if (ignore_NEL[1] != ignore_NEL[0])
                        Log.Add(new LogInfo(axisName, "ecmSxCfg_GetMioProp", $"netID = {motInfo.ID}. propID = ecmMPID_IGNORE_ELN. propVal = {ignore_NEL[1]} → {ignore_NEL[0]}", errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "EL_N_Ignore Get", ex));
                }
                return ignore_NEL[0];
            }
            set
            {
                try
                {
                    SafeNativeMethods.ecmSxCfg_SetMioProp(motInfo.ID, ID, SafeNativeMethods.EEcmMioPropId.ecmMPID_IGNORE_ELN, value, ref errorCode);
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_SetMioProp", $"netID = {motInfo.ID}. propID = ecmMPID_IGNORE_ELN. propVal = {value}", errorCode, LogLevel.CMD));
                    if (errorCode == 0) ignore_NEL[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "EL_N_Ignore Set", ex));
                }
            }
        }

        /// <summary>
        /// Positive-limit counterpart, MIO property ecmMPID_IGNORE_ELP, with the same shared
        /// errorCode use.
        /// </summary>
        [Category("\t\t\t\t\tMode")]
        [DisplayName("EL(+) Ignore")]
        [Description("Enable 시 External Limit(Positive) 감지를 무시합니다.")]
        [TypeConverter(typeof(EnableConverter))]
        [ReadOnly(false)]
        [Browsable(true)]
        public int EL_P_Ignore
        {
            get
            {
                try
                {
                    ignore_PEL[1] = ignore_PEL[0];
                    ignore_PEL[0] = SafeNativeMethods.ecmSxCfg_GetMioProp(motInfo.ID, ID, SafeNativeMethods.EEcmMioPropId.ecmMPID_IGNORE_ELP, ref errorCode);
                    if (ignore_PEL[1] != ignore_PEL[0])
                        Log.Add(new LogInfo(axisName, "ecmSxCfg_GetMioProp", $"netID = {motInfo.ID}. propID = ecmMPID_IGNORE_ELP. propVal = {ignore_PEL[1]} → {ignore_PEL[0]}", errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "EL_P_Ignore Get", ex));
                }
                return ignore_PEL[0];
            }
            set
            {
                try
                {
                    SafeNativeMethods.ecmSxCfg_SetMioProp(motInfo.ID, ID, SafeNativeMethods.EEcmMioPropId.ecmMPID_IGNORE_ELP, value, ref errorCode);
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_SetMioProp", $"netID = {motInfo.ID}. propID = ecmMPID_IGNORE_ELP. propVal = {value}", errorCode, LogLevel.CMD));
                    if (errorCode == 0) ignore_PEL[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "EL_P_Ignore Set", ex));
                }
            }
        }

        /// <summary>
        /// Input pin used as the negative limit, MIO property ecmMPID_ELN_INPUT_SEL.
        /// NelSigTypeConverter supplies the choices shown, and the raw int is sent unchanged.
        /// </summary>
        [Category("\t\t\t\t\tMode")]
        [DisplayName("EL(-) Signal Type")]
        [Description("(-)Limit 신호로 사용할 신호 입력 핀을 설정합니다.")]
        [TypeConverter(typeof(NelSigTypeConverter))]
        [ReadOnly(false)]
        [Browsable(true)]
        public int EL_N_SignalType
        {
            get
            {
                try
                {
                    type_NEL[1] = type_NEL[0];
                    type_NEL[0] = SafeNativeMethods.ecmSxCfg_GetMioProp(motInfo.ID, ID, SafeNativeMethods.EEcmMioPropId.ecmMPID_ELN_INPUT_SEL, ref errorCode);
                    if (type_NEL[1] != type_NEL[0])
                        Log.Add(new LogInfo(axisName, "ecmSxCfg_GetMioProp", $"netID = {motInfo.ID}. propID = ecmMPID_ELN_INPUT_SEL. propVal = {type_NEL[1]} → {type_NEL[0]}", errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(NEL_Type)", ex));
                }
                return type_NEL[0];
            }
            set
            {
                try
                {

                    SafeNativeMethods.ecmSxCfg_SetMioProp(motInfo.ID, ID, SafeNativeMethods.EEcmMioPropId.ecmMPID_ELN_INPUT_SEL, value, ref errorCode);
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_SetMioProp", $"netID = {motInfo.ID}. propID = ecmMPID_ELN_INPUT_SEL. propVal = {value}", errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                    {
                        type_NEL[0] = value;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(NEL_Type)", ex));
                }
            }
        }

        /// <summary>
        /// Input pin used as the positive limit, MIO property ecmMPID_ELP_INPUT_SEL, listed through
        /// PelSigTypeConverter.
        /// </summary>
        [Category( "\t\t\t\t\tMode" )]
        [DisplayName( "EL(+) Signal Type" )]
        [Description( "(+)Limit 신호로 사용할 신호 입력 핀을 설정합니다." )]
        [TypeConverter( typeof( PelSigTypeConverter ) )]
        [ReadOnly( false )]
        [Browsable( true )]
        public int EL_P_SignalType
        {
            get
            {
                try
                {
                    type_PEL[1] = type_PEL[0];
                    type_PEL[0] = SafeNativeMethods.ecmSxCfg_GetMioProp(motInfo.ID, ID, SafeNativeMethods.EEcmMioPropId.ecmMPID_ELP_INPUT_SEL, ref errorCode);
                    if (type_PEL[1] != type_PEL[0])
                        Log.Add(new LogInfo(axisName, "ecmSxCfg_GetMioProp", $"netID = {motInfo.ID}. propID = ecmMPID_ELP_INPUT_SEL. propVal = {type_PEL[1]} → {type_PEL[0]}", errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(PEL_Type)", ex));
                }
                return type_PEL[0];
            }
            set
            {
                try
                {

                    SafeNativeMethods.ecmSxCfg_SetMioProp(motInfo.ID, ID, SafeNativeMethods.EEcmMioPropId.ecmMPID_ELP_INPUT_SEL, value, ref errorCode);
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_SetMioProp", $"netID = {motInfo.ID}. propID = ecmMPID_ELP_INPUT_SEL. propVal = {value}", errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                    {
                        type_PEL[0] = value;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(PEL_Type)", ex));
                }
            }
        }

        /// <summary>
        /// Position-correction map switch. The getter asks the device on every read, with no cache,
        /// log or exception handling, and maps true to 1. The setter treats only 1 as enable, so
        /// any other value, for example 2, turns the map off.
        /// </summary>
        [Category( "\t\t\t\t\t\t\tSignal 1" )]
        [DisplayName( "Position Correction" )]
        [Description( "보정맵 사용 여부를 설정합니다." )]
        [TypeConverter( typeof( EnableConverter ) )]
        [ReadOnly( false )]
        [Browsable( true )]
        public int PosCorr_Enable
        {
            get
            {
                return SafeNativeMethods.ecmSxCfg_PosCorr_GetEnable( motInfo.ID, ID, ref errorCode ) ? 1 : 0;
            }
            set
            {
                try
                {
                    SafeNativeMethods.ecmSxCfg_PosCorr_SetEnable( motInfo.ID, ID, value == 1, ref errorCode );
                    Log.Add( new LogInfo( axisName, nameof( SafeNativeMethods.ecmSxCfg_PosCorr_SetEnable ), $"netID = {motInfo.ID}. enable = {value}", errorCode, LogLevel.CMD ) );
                }
                catch(Exception ex)
                {
                    Log.Add( new LogInfo( axisName, nameof( SafeNativeMethods.ecmSxCfg_PosCorr_SetEnable ), ex ) );
                }
            }
        }

        #region Soft Limit
        /// <summary>
        /// Soft limit enable. ecmSxCfg_GetSoftLimit returns the enable flag, negative limit,
        /// positive limit and stop mode in one call, so this getter refreshes all four caches but
        /// shifts only the enable pair. Each soft limit setter sends the whole set from the caches,
        /// so changing one member reliably requires the other three to have been read first.
        /// </summary>
        public override int SoftLimit_Enable
        {
            get
            {
                try
                {
                    softLimit_Enable[1] = softLimit_Enable[0];
                    SafeNativeMethods.ecmSxCfg_GetSoftLimit(motInfo.ID, ID, ref softLimit_Enable[0], ref softLimit_N[0], ref softLimit_P[0], ref softLimit_StopMode[0], ref errorCode);
                    if (softLimit_Enable[1] != softLimit_Enable[0])
                        Log.Add(new LogInfo(axisName, "ecmSxCfg_GetSoftLimit", $"netID = {motInfo.ID}. isEnable = {softLimit_Enable[1]} → {softLimit_Enable[0]}. softLimitN = {softLimit_N[0]}, softLimitP = {softLimit_P[0]}. isDecelStop = {softLimit_StopMode[0]}", errorCode, LogLevel.SETUPCHANGE));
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
                    // softLimit_StopMode[0] fills the decel-stop position of the call, as the log
                    // label shows.
                    SafeNativeMethods.ecmSxCfg_SetSoftLimit(motInfo.ID, ID, value, softLimit_N[0], softLimit_P[0], softLimit_StopMode[0], ref errorCode);
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_SetSoftLimit", $"netID = {motInfo.ID}. softLimitEnable = {value}. softLimitN = {softLimit_N[0]}, softLimitP = {softLimit_P[0]}, isDecelStop = {softLimit_StopMode[0]}", errorCode, LogLevel.CMD));
                    if (errorCode == 0) softLimit_Enable[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "SoftLimitEnable_Set", ex));
                }
            }
        }

        /// <summary>
        /// Negative soft limit. Its setter resends the cached enable flag, positive limit and stop
        /// mode together with the new value.
        /// </summary>
        public override double SoftLimit_N
        {
            get
            {
                try
                {
                    softLimit_N[1] = softLimit_N[0];
                    SafeNativeMethods.ecmSxCfg_GetSoftLimit(motInfo.ID, ID, ref softLimit_Enable[0], ref softLimit_N[0], ref softLimit_P[0], ref softLimit_StopMode[0], ref errorCode);
                    if (softLimit_N[1] != softLimit_N[0])
                        Log.Add(new LogInfo(axisName, "ecmSxCfg_GetSoftLimit", $"netID = {motInfo.ID}. isEnable = {tempBool}. softLimitN = {softLimit_N[1]} → {softLimit_N[0]}, softLimitP = {softLimit_P[0]}. isDecelStop = {softLimit_StopMode[0]}", errorCode, LogLevel.SETUPCHANGE));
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
                    SafeNativeMethods.ecmSxCfg_SetSoftLimit(motInfo.ID, ID, softLimit_Enable[0], value, softLimit_P[0], softLimit_StopMode[0], ref errorCode);
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_SetSoftLimit", $"netID = {motInfo.ID}. isEnable = {softLimit_Enable[0]}. softLimitN = {value}, softLimitP = {softLimit_P[0]}. isDecelStop = {softLimit_StopMode[0]}", errorCode, LogLevel.CMD));
                    if (errorCode == 0) softLimit_N[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "SoftLimitN_Set", ex));
                }
            }
        }

        /// <summary>
        /// Positive soft limit, the counterpart of SoftLimit_N; writes resend the cached enable
        /// flag, negative limit and stop mode.
        /// </summary>
        public override double SoftLimit_P
        {
            get
            {
                try
                {
                    softLimit_P[1] = softLimit_P[0];
                    SafeNativeMethods.ecmSxCfg_GetSoftLimit(motInfo.ID, ID, ref softLimit_Enable[0], ref softLimit_N[0], ref softLimit_P[0], ref softLimit_StopMode[0], ref errorCode);
                    if (softLimit_P[1] != softLimit_P[0])
                        Log.Add(new LogInfo(axisName, "ecmSxCfg_GetSoftLimit", $"netID = {motInfo.ID}. isEnable = {softLimit_Enable[0]}. softLimitN = {softLimit_N[0]}, softLimitP = {softLimit_P[1]} → {softLimit_P[0]}. isDecelStop = {softLimit_StopMode[0]}", errorCode, LogLevel.SETUPCHANGE));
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
                    SafeNativeMethods.ecmSxCfg_SetSoftLimit(motInfo.ID, ID, softLimit_Enable[0], softLimit_N[0], value, softLimit_StopMode[0], ref errorCode);
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_SetSoftLimit", $"netID = {motInfo.ID}. isEnable = {softLimit_Enable[0]}. softLimitN = {softLimit_N[0]}, softLimitP = {value}. isDecelStop = {softLimit_StopMode[0]}", errorCode, LogLevel.CMD));
                    if (errorCode == 0) softLimit_P[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "SoftLimitP_Set", ex));
                }
            }
        }

        /// <summary>
        /// The stop mode is read and written here as MIO property ecmMPID_SWL_STOP_MODE rather than
        /// through the combined soft-limit call. Both paths store into softLimit_StopMode[0], so
        /// whichever getter ran last decides the value the other soft limit setters resend.
        /// </summary>
        [Category("\t\t\t\t\t\tSoftLimit")]
        [DisplayName("SoftLimit Stop Mode")]
        [Description("Software Limit 감지 시 정지모드를 설정합니다.")]
        [TypeConverter(typeof(StopModeConverter))]
        [ReadOnly(false)]
        [Browsable(true)]
        public override int SoftLimit_StopMode
        {
            get
            {
                try
                {
                    softLimit_StopMode[1] = softLimit_StopMode[0];
                    softLimit_StopMode[0] = SafeNativeMethods.ecmSxCfg_GetMioProp(motInfo.ID, ID, SafeNativeMethods.EEcmMioPropId.ecmMPID_SWL_STOP_MODE, ref errorCode);
                    if (softLimit_StopMode[1] != softLimit_StopMode[0])
                        Log.Add(new LogInfo(axisName, "ecmSxCfg_GetMioProp", $"netID = {motInfo.ID}. propID = ecmMPID_SWL_STOP_MODE. propVal = {softLimit_StopMode[1]} → {softLimit_StopMode[0]}", errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(ecmMPID_SWL_STOP_MODE)", ex));
                }
                return softLimit_StopMode[0];
            }
            set
            {
                try
                {
                    SafeNativeMethods.ecmSxCfg_SetMioProp(motInfo.ID, ID, SafeNativeMethods.EEcmMioPropId.ecmMPID_SWL_STOP_MODE, value, ref errorCode);
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_SetMioProp", $"netID = {motInfo.ID}. propID = ecmMPID_SWL_STOP_MODE. propVal = {value}", errorCode, LogLevel.CMD));
                    if (errorCode == 0) softLimit_StopMode[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(ecmMPID_SWL_STOP_MODE)", ex));
                }
            }
        }
        #endregion

        /// <summary>
        /// Ring counter enable, exposed as 1 or 0. Reading uses a local error code. Writing uses
        /// the shared errorCode and treats only 1 as enable.
        /// </summary>
        public override int RingCounter_Enable
        {
            get
            {
                try
                {
                    int ec = 0;
                    ringCounter_Enable[1] = ringCounter_Enable[0];
                    // The bool result is turned into the 1 or 0 int that the base property
                    // declares.
                    ringCounter_Enable[0] = SafeNativeMethods.ecmSxCfg_Ring_GetEnable(motInfo.ID, ID, ref ec) ? 1 : 0;
                    if (ringCounter_Enable[1] != ringCounter_Enable[0])
                        Log.Add(new LogInfo(axisName, "ecmSxCfg_Ring_GetEnable", $"netID = {motInfo.ID}. isEnable = {ringCounter_Enable[1]}  → {ringCounter_Enable[0]}", ec, LogLevel.SETUPCHANGE));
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
                    SafeNativeMethods.ecmSxCfg_Ring_SetEnable(motInfo.ID, ID, value == 1, ref errorCode);
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_Ring_GetEnable", $"netID = {motInfo.ID}. isEnable = {value}", errorCode, LogLevel.CMD));
                    if (errorCode == 0) ringCounter_Enable[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "RingEnable_Set", ex));
                }
            }
        }

        /// <summary>
        /// Absolute-mode flag of the ring counter. ecmSxCfg_Ring_GetPosRangeEx returns the ring
        /// range and fills the flag through ref, so reading this property also overwrites
        /// ringCounter_Max[0]. The setter resends the cached range with the new flag, so
        /// RingCounter_Max should be current before this is written.
        /// </summary>
        public override bool RingCounter_AbsMode
        {
            get
            {
                try
                {
                    int ec = 0;
                    ringCounter_AbsMode[1] = ringCounter_AbsMode[0];
                    ringCounter_Max[0] = (int)SafeNativeMethods.ecmSxCfg_Ring_GetPosRangeEx(motInfo.ID, ID, ref ringCounter_AbsMode[0], ref ec);
                    if (ringCounter_Max[1] != ringCounter_Max[0])
                        Log.Add(new LogInfo(axisName, "ecmSxCfg_Ring_GetPosRangeEx", $"netID = {motInfo.ID}. posRange = {ringCounter_Max[1]} → {ringCounter_Max[0]}, IsAbsMode = {ringCounter_AbsMode[0]}", ec, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "RingCounter_AbsMode_Get", ex));

                }
                return ringCounter_AbsMode[0];
            }
            set
            {
                try
                {
                    SafeNativeMethods.ecmSxCfg_Ring_SetPosRangeEx(motInfo.ID, ID, ringCounter_Max[0], value, ref errorCode);
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_Ring_SetPosRangeEx", $"netID = {motInfo.ID}. posRange = {ringCounter_Max[0]}, IsAbsMode = {value}", errorCode, LogLevel.CMD));
                    if (errorCode == 0) ringCounter_AbsMode[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ringCounter_AbsMode_Set", ex));
                }
            }
        }

        /// <summary>
        /// Ring direction mode, read and written with local error codes and the usual
        /// previous-value comparison.
        /// </summary>
        public override int RingCounter_Direction
        {
            get
            {
                try
                {
                    int ec = 0;
                    ringCounter_Direction[1] = ringCounter_Direction[0];
                    ringCounter_Direction[0] = SafeNativeMethods.ecmSxCfg_Ring_GetDirMode(motInfo.ID, ID, ref ec);
                    if (ringCounter_Direction[1] != ringCounter_Direction[0])
                        Log.Add(new LogInfo(axisName, "ecmSxCfg_Ring_GetDirMode", $"netID = {motInfo.ID}. ringDirection = {ringCounter_Direction[1]} → {ringCounter_Direction[0]}", ec, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "RingDirection_Get", ex));
                }
                return ringCounter_Direction[0];
            }
            set
            {
                try
                {
                    int ec = 0;
                    SafeNativeMethods.ecmSxCfg_Ring_SetDirMode(motInfo.ID, ID, value, ref ec);
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_Ring_SetDirMode", $"netID = {motInfo.ID}. ringDirection = {value}", ec, LogLevel.CMD));
                    if (ec == 0) ringCounter_Direction[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "RingDirection_Set", ex));
                }
            }
        }

        /// <summary>
        /// Ring target and minimum are in-memory only on this axis.
        /// </summary>
        [Browsable(false)]
        public override int RingCounter_Target { get; set; }

        /// <summary>
        /// Ring range, read through the non-Ex call and cast to int. The setter also uses the
        /// non-Ex call, which carries no absolute-mode flag, and caches the new range only when the
        /// shared errorCode is 0.
        /// </summary>
        public override int RingCounter_Max
        {
            get
            {
                try
                {
                    int ec = 0;
                    ringCounter_Max[1] = ringCounter_Max[0];
                    ringCounter_Max[0] = (int)SafeNativeMethods.ecmSxCfg_Ring_GetPosRange(motInfo.ID, ID, ref ec);
                    if (ringCounter_Max[1] != ringCounter_Max[0])
                        Log.Add(new LogInfo(axisName, "ecmSxCfg_Ring_GetPosRange", $"netID = {motInfo.ID}. posRange = {ringCounter_Max[1]} → {ringCounter_Max[0]}", ec, LogLevel.SETUPCHANGE));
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
                    SafeNativeMethods.ecmSxCfg_Ring_SetPosRange(motInfo.ID, ID, value, ref errorCode);
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_Ring_SetPosRange", $"netID = {motInfo.ID}. posRange = {value}", errorCode, LogLevel.CMD));
                    if (errorCode == 0) ringCounter_Max[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "RingMax_Set", ex));
                }
            }
        }

        [Browsable(false)]
        public override int RingCounter_Min { get; set; }

        #region Information of Homing

        /// <summary>
        /// Reads the homing speed pattern. Mode, working speed, acceleration and deceleration go
        /// into slot 0 of their arrays, and the fifth value, logged as SpecSpeed, goes into
        /// axisHomeWorkSpeed[1]. The app-side home arrays are not updated here.
        /// </summary>
        public override void GetHomeSpeed()
        {
            try
            {
                SafeNativeMethods.ecmHomeCfg_GetSpeedPatt(motInfo.ID, ID, ref axisHomeSpeedMode[0], ref axisHomeWorkSpeed[0], ref axisHomeAccSpeed[0], ref axisHomeDecSpeed[0], ref axisHomeWorkSpeed[1], ref errorCode);
                Log.Add(new LogInfo(axisName, "ecmHomeCfg_GetSpeedPatt", $"netID = {motInfo.ID}. speedMode = {axisHomeSpeedMode[0]}. workSpeed = {axisHomeWorkSpeed[0]}. accel = {axisHomeAccSpeed[0]}. decel = {axisHomeDecSpeed[0]}. SpecSpeed = {axisHomeWorkSpeed[1]}", errorCode, LogLevel.ALL));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(axisName, "HomeSpeed_Get", ex));
            }
        }

        /// <summary>
        /// Writes the homing pattern from the same slots. Only if the call succeeds does it copy
        /// indices 0 to 2 of the four axis arrays into their app arrays, which therefore need at
        /// least three entries each. isHomeSpeedChanging is true while the call, the copy and the
        /// notification run.
        /// </summary>
        public override void SetHomeSpeed()
        {
            try
            {
                isHomeSpeedChanging = true;
                SafeNativeMethods.ecmHomeCfg_SetSpeedPatt(motInfo.ID, ID, axisHomeSpeedMode[0], axisHomeWorkSpeed[0], axisHomeAccSpeed[0], axisHomeDecSpeed[0], axisHomeWorkSpeed[1], ref errorCode);
                Log.Add(new LogInfo(axisName, "ecmHomeCfg_SetSpeedPatt", $"netID = {motInfo.ID}. speedMode = {axisHomeSpeedMode[0]}. workSpeed = {axisHomeWorkSpeed[0]}. accel = {axisHomeAccSpeed[0]}. decel = {axisHomeDecSpeed[0]}. SpecSpeed = {axisHomeWorkSpeed[1]}", errorCode, LogLevel.CMD));
                if (errorCode == 0)
                {
                    for (int eHomeSpd = 0; eHomeSpd < 3; eHomeSpd++)
                    {
                        appHomeSpeedMode[eHomeSpd] = axisHomeSpeedMode[eHomeSpd];
                        appHomeWorkSpeed[eHomeSpd] = axisHomeWorkSpeed[eHomeSpd];
                        appHomeAccSpeed[eHomeSpd] = axisHomeAccSpeed[eHomeSpd];
                        appHomeDecSpeed[eHomeSpd] = axisHomeDecSpeed[eHomeSpd];
                    }
                }
                // Axes is notified even when the device rejected the pattern; only an exception
                // skips this call.
                Axes.AxisHomeSpeedChange();
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(axisName, "HomeSpeed_Set", ex));
            }
            // Placed after the try and catch, so the flag is cleared both on success and after a
            // caught exception.
            isHomeSpeedChanging = false;
        }

        /// <summary>
        /// Control mode, exposed as the device operating mode minus 8; the setter adds 8 back
        /// before casting to EEcmOperMode. A device mode of 10 is shown as 2, and writing 2 sends
        /// 10. Torque_VelocityLimit checks the cached slot 0 of this array, so this property should
        /// be read or written before the velocity limit is used.
        /// </summary>
        public override int Mode_Control
        {
            get
            {
                try
                {
                    int ec = 0;
                    mode_Control[1] = mode_Control[0];
                    // The raw mode passes through the inherited tempInt field before the offset is
                    // removed.
                    tempInt = SafeNativeMethods.ecmSxCfg_GetOperMode(motInfo.ID, ID, ref ec);
                    mode_Control[0] = tempInt - 8;
                    if (mode_Control[1] != mode_Control[0])
                    {
                        // A change is not logged when the read returned -21150; any other code,
                        // including 0, lets the change be logged.
                        if (ec != -21150)
                            Log.Add(new LogInfo(axisName, "ecmSxCfg_GetOperMode", $"netID = {motInfo.ID}. controlMode = {mode_Control[1]}  → {mode_Control[0]}", ec, LogLevel.SETUPCHANGE));
                    }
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
                    SafeNativeMethods.ecmSxCfg_SetOperMode(motInfo.ID, ID, (SafeNativeMethods.EEcmOperMode)(value + 8), ref errorCode);
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_SetOperMode", $"netID = {motInfo.ID}. controlMode = {(SafeNativeMethods.EEcmOperMode)(value + 8)}", errorCode, LogLevel.CMD));
                    if (errorCode == 0) mode_Control[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "controlMode_Set", ex));
                }
            }
        }

        /// <summary>
        /// Touch probe edge selection, kept as home option ecmHOID_TPROB_EDGE_SEL and read and
        /// written with local error codes.
        /// </summary>
        public override int TouchProbe_Edge
        {
            get
            {
                try
                {
                    int ec = 0;
                    touchProbeEdge[1] = touchProbeEdge[0];
                    touchProbeEdge[0] = SafeNativeMethods.ecmHomeCfg_GetOption(motInfo.ID, ID, SafeNativeMethods.EEcmHomeOptID.ecmHOID_TPROB_EDGE_SEL, ref ec);
                    if (touchProbeEdge[1] != touchProbeEdge[0])
                        Log.Add(new LogInfo(axisName, "ecmHomeCfg_GetOption", $"netID = {motInfo.ID}. optionID = ecmHOID_TPROB_EDGE_SEL. touchProbeEdge = {touchProbeEdge[1]} → {touchProbeEdge[0]}", ec, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "touchProbeEdge_Get", ex));
                }
                return touchProbeEdge[0];
            }
            set
            {
                try
                {
                    int ec = 0;
                    SafeNativeMethods.ecmHomeCfg_SetOption(motInfo.ID, ID, SafeNativeMethods.EEcmHomeOptID.ecmHOID_TPROB_EDGE_SEL, value, ref ec);
                    Log.Add(new LogInfo(axisName, "ecmHomeCfg_SetOption", $"netID = {motInfo.ID}. optionID = ecmHOID_TPROB_EDGE_SEL. touchProbeEdge = {value}", ec, LogLevel.CMD));
                    if (ec == 0) touchProbeEdge[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "touchProbeEdge_Set", ex));
                }
            }
        }

        /// <summary>
        /// Home mode value, passed straight to ecmHomeCfg_GetMode and SetMode and listed through
        /// EcatHomeModeConverter. The setter caches it on success and uses the shared errorCode.
        /// </summary>
        [TypeConverter(typeof(EcatHomeModeConverter))]
        public override int Home_Mode
        {
            get
            {
                try
                {
                    home_Mode[0] = SafeNativeMethods.ecmHomeCfg_GetMode(motInfo.ID, ID, ref errorCode);
                    if (home_Mode[1] != home_Mode[0])
                        Log.Add(new LogInfo(axisName, "ecmHomeCfg_GetMode", $"netID = {motInfo.ID}. homeMode = {home_Mode[1]} → {home_Mode[0]}", errorCode, LogLevel.SETUPCHANGE));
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
                    SafeNativeMethods.ecmHomeCfg_SetMode(motInfo.ID, ID, value, ref errorCode);
                    Log.Add(new LogInfo(axisName, "ecmHomeCfg_SetMode", $"netID = {motInfo.ID}. homeMode = {value}", errorCode, LogLevel.CMD));
                    if (errorCode == 0) home_Mode[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeMode_Set", ex));
                }
            }
        }

        /// <summary>
        /// Home direction is kept only in memory; HomeMove and HomeMoveStart take the direction as
        /// an argument instead.
        /// </summary>
        public override int Home_Direction { get; set; }

        [Browsable(false)]
        public override int Home_EzCount { get; set; }

        [Browsable(false)]
        public override double Home_EscapeDistance { get; set; }

        /// <summary>
        /// Home offset, read with the shared errorCode and logged only when it changed. The setter
        /// caches it on success.
        /// </summary>
        public override double Home_Offset
        {
            get
            {
                try
                {
                    home_Offset[1] = home_Offset[0];
                    home_Offset[0] = SafeNativeMethods.ecmHomeCfg_GetOffset(motInfo.ID, ID, ref errorCode);
                    if (home_Offset[1] != home_Offset[0])
                        Log.Add(new LogInfo(axisName, "ecmHomeCfg_GetOffset", $"netID = {motInfo.ID}. homeOffset = {home_Offset[1]} → {home_Offset[0]}", errorCode, LogLevel.SETUPCHANGE));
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
                    SafeNativeMethods.ecmHomeCfg_SetOffset(motInfo.ID, ID, value, ref errorCode);
                    Log.Add(new LogInfo(axisName, "ecmHomeCfg_SetOffset", $"netID = {motInfo.ID}. homeOffset = {value}", errorCode, LogLevel.CMD));
                    if (errorCode == 0) home_Offset[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeOffset_Set", ex));
                }
            }
        }

        [Browsable(false)]
        public override int Home_PosClrMode { get; set; }

        /// <summary>
        /// Busy state of the homing run. The bool passes through tempBool and comes out as 1 or 0;
        /// an exception leaves the previous value.
        /// </summary>
        public override int HomeIsBusy
        {
            get
            {
                try
                {
                    tempBool = SafeNativeMethods.ecmHomeSt_IsBusy(motInfo.ID, ID, ref errorCode);
                    Log.Add(new LogInfo(axisName, "HomeIsBusy", $"netID = {motInfo.ID}. homeIsBusy = {tempBool}.", errorCode, LogLevel.ALL));
                    homeIsBusy = tempBool ? 1 : 0;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeIsBusy_Get", ex));
                }
                return homeIsBusy;
            }
        }

        /// <summary>
        /// Homing success is bit 2 of the home flag word. A word of 0x0004 or 0x0005 gives 1, while
        /// 0x0003 gives 0. If the read throws, the last value is returned.
        /// </summary>
        public override int HomeSuccess
        {
            get
            {
                try
                {
                    homeFlag.word = SafeNativeMethods.ecmHomeSt_GetFlags(motInfo.ID, ID, ref errorCode);
                    homeSuccess = homeFlag.word >> 2 & 1;
                    Log.Add(new LogInfo(axisName, "ecmHomeSt_GetFlags", $"netID = {motInfo.ID}. homeFlag = {homeFlag.word}. homeSuccess = {homeSuccess}.", errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeSuccess_Get", ex));
                }
                return homeSuccess;
            }
            set
            {

            }
        }
        #endregion

        /// <summary>
        /// Master–slave following. The getter reports whether the slave side has been started.
        /// Writing 1 first configures the slave with the cached master axis and ratio and only then
        /// starts it, so MasterSlave_MasterAxisID and MasterSlave_Ratio must be set beforehand. Any
        /// other value stops the slave.
        /// </summary>
        public override int MasterSlave_Enable
        {
            get
            {
                try
                {
                    int ec = 0;
                    masterSlave_Enable[1] = masterSlave_Enable[0];
                    bool isEnable = SafeNativeMethods.ecmMsSt_IsSlvStarted(motInfo.ID, ID, ref ec);
                    masterSlave_Enable[0] = isEnable ? 1 : 0;
                    if (masterSlave_Enable[1] != masterSlave_Enable[0])
                        Log.Add(new LogInfo(axisName, "ecmMsSt_IsSlvStarted", $"netID = {motInfo.ID}. masterSlaveEnable = {masterSlave_Enable[1]} → {isEnable}", ec, LogLevel.SETUPCHANGE));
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
                    int ec = 0;
                    if (value == 1)
                    {
                        SafeNativeMethods.ecmMsCfg_SetSlvEnv(motInfo.ID, ID, masterSlave_MasterAxisID[0], masterSlave_Ratio[0], ref ec);
                        Log.Add(new LogInfo(axisName, "ecmMsCfg_SetSlvEnv", $"netID = {motInfo.ID}. masterAxis = {masterSlave_MasterAxisID[0]}. msRatio = {masterSlave_Ratio[0]}", ec, LogLevel.CMD));
                        // If the configuration call fails, the start is skipped and ec keeps the
                        // configuration error.
                        if (ec == 0)
                        {
                            SafeNativeMethods.ecmMsCtl_StartSlv(motInfo.ID, ID, ref ec);
                            Log.Add(new LogInfo(axisName, "ecmMsCtl_StartSlv", $"netID = {motInfo.ID}", ec, LogLevel.CMD));
                        }
                        // ec is the start call's result when configuration succeeded, and the
                        // configuration error otherwise. The flag becomes 1 only when both steps
                        // succeed.
                        if (ec == 0)
                            masterSlave_Enable[0] = 1;

                    }
                    else
                    {
                        SafeNativeMethods.ecmMsCtl_StopSlv(motInfo.ID, ID, ref ec);
                        Log.Add(new LogInfo(axisName, "ecmMsCtl_StopSlv", $"netID = {motInfo.ID}", ec, LogLevel.CMD));
                        if (ec == 0)
                            masterSlave_Enable[0] = 0;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "masterSlaveEnable_Set", ex));
                }
            }
        }

        /// <summary>
        /// Master axis ID. ecmMsCfg_GetSlvEnv also refreshes masterSlave_Ratio[0]. The setter
        /// resends the cached ratio with the new master and has no try block, so an exception from
        /// the native call reaches the caller.
        /// </summary>
        public override int MasterSlave_MasterAxisID
        {
            get
            {
                try
                {
                    int ec = 0;
                    masterSlave_MasterAxisID[1] = masterSlave_MasterAxisID[0];
                    SafeNativeMethods.ecmMsCfg_GetSlvEnv(motInfo.ID, ID, ref masterSlave_MasterAxisID[0], ref masterSlave_Ratio[0], ref ec);
                    if (masterSlave_MasterAxisID[1] != masterSlave_MasterAxisID[0])
                        Log.Add(new LogInfo(axisName, "ecmMsCfg_GetSlvEnv", $"netID = {motInfo.ID}. masterAxis = {masterSlave_MasterAxisID[1]} → {masterSlave_MasterAxisID[0]}. msRatio = {masterSlave_Ratio[0]}", ec, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "masterAxis_Get", ex));
                }
                return masterSlave_MasterAxisID[0];
            }
            set
            {
                int ec = 0;
                SafeNativeMethods.ecmMsCfg_SetSlvEnv(motInfo.ID, ID, value, masterSlave_Ratio[0], ref ec);
                Log.Add(new LogInfo(axisName, "ecmMsCfg_SetSlvEnv", $"netID = {motInfo.ID}. masterAxis = {masterSlave_MasterAxisID[0]}. msRatio = {masterSlave_Ratio[0]}", ec, LogLevel.CMD));
                if (ec == 0)
                    masterSlave_MasterAxisID[0] = value;
            }
        }

        [Browsable(false)]
        public override int MasterSlave_IsInverse { get; set; }

        /// <summary>
        /// Following ratio. Reading it also refreshes the cached master axis, and writing it
        /// resends that master axis with the new ratio.
        /// </summary>
        public override double MasterSlave_Ratio
        {
            get
            {
                try
                {
                    int ec = 0;
                    masterSlave_Ratio[1] = masterSlave_Ratio[0];
                    SafeNativeMethods.ecmMsCfg_GetSlvEnv(motInfo.ID, ID, ref masterSlave_MasterAxisID[0], ref masterSlave_Ratio[0], ref ec);
                    if (masterSlave_Ratio[1] != masterSlave_Ratio[0])
                        Log.Add(new LogInfo(axisName, "ecmMsCfg_GetSlvEnv", $"netID = {motInfo.ID}. masterAxis = {masterSlave_MasterAxisID[0]}. msRatio = {masterSlave_Ratio[1]} → {masterSlave_Ratio[0]}", ec, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "masterSlaveRatio_Get", ex));
                }
                return masterSlave_Ratio[0];
            }
            set
            {
                try
                {
                    int ec = 0;
                    SafeNativeMethods.ecmMsCfg_SetSlvEnv(motInfo.ID, ID, masterSlave_MasterAxisID[0], value, ref ec);
                    Log.Add(new LogInfo(axisName, "ecmMsCfg_SetSlvEnv", $"netID = {motInfo.ID}. masterAxis = {masterSlave_MasterAxisID[0]}. msRatio = {value}", ec, LogLevel.CMD));
                    if (ec == 0)
                        masterSlave_Ratio[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "masterSlaveRatio_Set", ex));
                }
            }
        }

        /// <summary>
        /// The torque limits are held only in memory; no member of this class sends them to the
        /// device.
        /// </summary>
        [Browsable(false)]
        public int Torque_Limit_N { get; set; }

        [Browsable(false)]
        public int Torque_Limit_P { get; set; }

        [Browsable(false)]
        public int Torque_Limit_Enable { get; set; }

        /// <summary>
        /// Velocity limit for torque control. Reads and writes happen only when the cached control
        /// mode is 2; otherwise the getter returns the cached limit without asking the device.
        /// OMRON servos use the profile-speed variant of the call, and every other servo type uses
        /// the plain one, which takes the value as uint.
        /// </summary>
        public override int Torque_VelocityLimit
        {
            get
            {
                try
                {
                    int ec = 0;
                    if (mode_Control[0] == 2)    // 현재 제어모드가 Cyclic Torque Mode일때만 실행
                    {
                        torque_VelocityLimit[1] = torque_VelocityLimit[0];
                        switch (info.servoType)
                        {
                            case Item.ServoType.OMRON:
                                torque_VelocityLimit[0] = (int)SafeNativeMethods.ecmSxCfg_GetMaxProfSpdOfCT(motInfo.ID, ID, ref ec);
                                if (torque_VelocityLimit[1] != torque_VelocityLimit[0])
                                    Log.Add(new LogInfo(axisName, "ecmSxCfg_GetMaxProfSpdOfCT", $"netID = {motInfo.ID}. Max Motor Speed = {torque_VelocityLimit[1]} → {torque_VelocityLimit[0]}", ec, LogLevel.SETUPCHANGE));
                                break;
                            default:
                                torque_VelocityLimit[0] = (int)SafeNativeMethods.ecmSxCfg_GetMaxSpdOfCT(motInfo.ID, ID, ref ec);
                                if (torque_VelocityLimit[1] != torque_VelocityLimit[0])
                                    Log.Add(new LogInfo(axisName, "ecmSxCfg_GetMaxSpdOfCT", $"netID = {motInfo.ID}. Max Motor Speed = {torque_VelocityLimit[1]} → {torque_VelocityLimit[0]}", ec, LogLevel.SETUPCHANGE));
                                break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "torqueVelocityLimit_Get", ex));
                }
                return torque_VelocityLimit[0];
            }
            set
            {
                try
                {
                    int ec = 0;
                    if (mode_Control[0] == 2)    // 현재 제어모드가 Cyclic Torque Mode일때만 실행
                    {
                        switch (info.servoType)
                        {
                            case Item.ServoType.OMRON:
                                SafeNativeMethods.ecmSxCfg_SetMaxProfSpdOfCT(motInfo.ID, ID, value, ref ec);
                                Log.Add(new LogInfo(axisName, "ecmSxCfg_SetMaxProfSpdOfCT", $"netID = {motInfo.ID}. Max motor speed = {value}", ec, LogLevel.CMD));
                                break;
                            default:
                                SafeNativeMethods.ecmSxCfg_SetMaxSpdOfCT(motInfo.ID, ID, (uint)value, ref ec);
                                Log.Add(new LogInfo(axisName, "ecmSxCfg_SetMaxSpdOfCT", $"netID = {motInfo.ID}. Max motor speed = {value}", ec, LogLevel.CMD));
                                break;
                        }
                    }
                    // When the mode check fails, no call is made, ec keeps its initial 0, and the
                    // cached limit still takes the new value.
                    if (ec == 0) torque_VelocityLimit[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "torqueVelocityLimit_Set", ex));
                }
            }
        }

        /// <summary>
        /// The getter reads the current torque, while the setter sets the target torque. The value
        /// is cast to int before sending, so 12.7 is sent as 12 while torque and targetTorque cache
        /// 12.7.
        /// </summary>
        public override double Torque
        {
            get
            {
                try
                {
                    int ec = 0;
                    torque = SafeNativeMethods.ecmSxSt_GetCurTorque(motInfo.ID, ID, ref ec);
                    Log.Add(new LogInfo(axisName, "StGetTorque", $"deviceID = {motInfo.ID}. torque = {torque}", ec, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "torque_Get", ex));
                }
                return torque;
            }
            set
            {
                try
                {
                    int ec = 0;
                    SafeNativeMethods.ecmSxMot_SetTargTorq(motInfo.ID, ID, (int)value, ref ec);
                    Log.Add(new LogInfo(axisName, "ecmSxMot_SetTargTorq", $"netID = {motInfo.ID}. torque = {value}", ec, LogLevel.CMD));
                    if(ec == 0)
                    {
                        torque = value;
                        targetTorque = value;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "torque_Set", ex));
                }
            }
        }

        /// <summary>
        /// The getter reads back the target velocity rather than a measured speed and casts it to
        /// int. On success the setter records the value in both velocity and targetVelocity.
        /// </summary>
        public override int Velocity
        {
            get
            {
                try
                {
                    int ec = 0;
                    velocity = (int)SafeNativeMethods.ecmSxMot_GetTargVel(motInfo.ID, ID, ref ec);
                    Log.Add(new LogInfo(axisName, "ecmSxMot_GetTargVel", $"netID = {motInfo.ID}. velocity = {velocity}", ec, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "velocity_Get", ex));
                }
                return velocity;
            }
            set
            {
                try
                {
                    int ec = 0;
                    SafeNativeMethods.ecmSxMot_SetTargVel(motInfo.ID, ID, value, ref ec);
                    Log.Add(new LogInfo(axisName, "ecmSxMot_SetTargVel", $"netID = {motInfo.ID}. velocity = {value}", ec, LogLevel.CMD));
                    if(ec == 0)
                    {
                        velocity = value;
                        targetVelocity = value;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "velocity_Set", ex));
                }
            }
        }

        /// <summary>
        /// Enables synchronised motion with another axis. The getter also receives a one-shot flag,
        /// stored in tempBool.
        /// </summary>
        [Category("\t\tSyncMode")]
        [DisplayName("Sync Enable")]
        [Description("타축과 동기구동 여부를 설정합니다.")]
        [ReadOnly(false)]
        [Browsable(true)]
        public bool Sync_Enable
        {
            get
            {
                try
                {
                    int ec = 0;
                    sync_Enable[1] = sync_Enable[0];
                    SafeNativeMethods.ecmSxCfg_GetSyncOtherEnable(motInfo.ID, ID, ref sync_Enable[0], ref tempBool, ref ec);
                    if (sync_Enable[0] != sync_Enable[1])
                        Log.Add(new LogInfo(axisName, "ecmSxCfg_GetSyncOtherEnable", $"netID = {motInfo.ID}. isEnable = {sync_Enable[1]} → {sync_Enable[0]}. isOneShot = {tempBool}", ec, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "syncEnable_Get", ex));
                }
                return sync_Enable[0];
            }
            set
            {
                try
                {
                    int ec = 0;
                    // isOneShot is sent as false on every write, so a write also sets the device's
                    // one-shot flag to false.
                    SafeNativeMethods.ecmSxCfg_SetSyncOtherEnable(motInfo.ID, ID, value, false, ref ec);
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_SetSyncOtherEnable", $"netID = {motInfo.ID}. isEnable = {value}. isOneShot = false", ec, LogLevel.CMD));
                    if (ec == 0) sync_Enable[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "syncEnable_Set", ex));
                }
            }
        }

        /// <summary>
        /// Reference axis for synchronisation. ecmSxCfg_GetSyncOtherEnv returns reference axis,
        /// type, method and position together, so any of the four getters refreshes all four
        /// caches, and each setter resends the other three from those caches.
        /// </summary>
        [Category("\t\tSyncMode")]
        [DisplayName("Sync Axis")]
        [Description("동기 대상 축을 설정합니다.")]
        [TypeConverter(typeof(AxisIndexConverter))]
        [ReadOnly(false)]
        [Browsable(true)]
        public int Sync_RefAxis
        {
            get
            {
                try
                {
                    int ec = 0;
                    sync_RefAxis[1] = sync_RefAxis[0];
                    SafeNativeMethods.ecmSxCfg_GetSyncOtherEnv(motInfo.ID, ID, ref sync_RefAxis[0], ref sync_Type[0], ref sync_Method[0], ref sync_Position[0], ref ec);
                    if (sync_RefAxis[1] != sync_RefAxis[0])
                        Log.Add(new LogInfo(axisName, "ecmSxCfg_GetSyncOtherEnv", $"netID = {motInfo.ID}. syncAxis = {sync_RefAxis[1]} → {sync_RefAxis[0]}. syncType = {sync_Type[0]}. syncMethod = {sync_Method[0]}. syncPosition = {sync_Position[0]}", ec, LogLevel.SETUPCHANGE));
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
                    int ec = 0;
                    SafeNativeMethods.ecmSxCfg_SetSyncOtherEnv(motInfo.ID, ID, value, sync_Type[0], sync_Method[0], sync_Position[0], ref ec);
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_GetSyncOtherEnv", $"netID = {motInfo.ID}. syncAxis = {value}. syncType = {sync_Type[0]}. syncMethod = {sync_Method[0]}. syncPosition = {sync_Position[0]}", ec, LogLevel.CMD));
                    if (ec == 0) sync_RefAxis[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "syncAxis_Set", ex));
                }
            }
        }

        /// <summary>
        /// Sync type, listed through EcatSyncTypeConverter, using the same combined read and write
        /// as Sync_RefAxis.
        /// </summary>
        [Category("\t\tSyncMode")]
        [DisplayName("Sync Type")]
        [Description("타축 동기 방법을 설정합니다.")]
        [TypeConverter(typeof(EcatSyncTypeConverter))]
        [ReadOnly(false)]
        [Browsable(true)]
        public int Sync_Type
        {
            get
            {
                try
                {
                    int ec = 0;
                    sync_Type[1] = sync_Type[0];
                    SafeNativeMethods.ecmSxCfg_GetSyncOtherEnv(motInfo.ID, ID, ref sync_RefAxis[0], ref sync_Type[0], ref sync_Method[0], ref sync_Position[0], ref ec);
                    if (sync_Type[1] != sync_Type[0])
                        Log.Add(new LogInfo(axisName, "ecmSxCfg_GetSyncOtherEnv", $"netID = {motInfo.ID}. syncAxis = {sync_RefAxis[0]}. syncType = {sync_Type[1]} → {sync_Type[0]}. syncMethod = {sync_Method[0]}. syncPosition = {sync_Position[0]}", ec, LogLevel.SETUPCHANGE));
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
                    int ec = 0;
                    SafeNativeMethods.ecmSxCfg_SetSyncOtherEnv(motInfo.ID, ID, sync_RefAxis[0], value, sync_Method[0], sync_Position[0], ref ec);
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_GetSyncOtherEnv", $"netID = {motInfo.ID}. syncAxis = {sync_RefAxis[0]}. syncType = {value}. syncMethod = {sync_Method[0]}. syncPosition = {sync_Position[0]}", ec, LogLevel.CMD));
                    if (ec == 0) sync_Type[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "syncType_Set", ex));
                }
            }
        }

        /// <summary>
        /// Sync method, listed through EcatSyncMethodConverter. Writes resend the cached reference
        /// axis, type and position.
        /// </summary>
        [Category("\t\tSyncMode")]
        [DisplayName("Sync Method")]
        [Description("'Sync Type = SyncAxis : Position'일 경우 동기 조건을 설정합니다.")]
        [TypeConverter(typeof(EcatSyncMethodConverter))]
        [ReadOnly(false)]
        [Browsable(true)]
        public int Sync_Method
        {
            get
            {
                try
                {
                    int ec = 0;
                    sync_Method[1] = sync_Method[0];
                    SafeNativeMethods.ecmSxCfg_GetSyncOtherEnv(motInfo.ID, ID, ref sync_RefAxis[0], ref sync_Type[0], ref sync_Method[0], ref sync_Position[0], ref ec);
                    if (sync_Method[1] != sync_Method[0])
                        Log.Add(new LogInfo(axisName, "ecmSxCfg_GetSyncOtherEnv", $"netID = {motInfo.ID}. syncAxis = {sync_RefAxis[0]}. syncType = {sync_Type[0]}. syncMethod = {sync_Method[1]} → {sync_Method[0]}. syncPosition = {sync_Position[0]}", ec, LogLevel.SETUPCHANGE));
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
                    int ec = 0;
                    SafeNativeMethods.ecmSxCfg_SetSyncOtherEnv(motInfo.ID, ID, sync_RefAxis[0], sync_Type[0], value, sync_Position[0], ref ec);
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_GetSyncOtherEnv", $"netID = {motInfo.ID}. syncAxis = {sync_RefAxis[0]}. syncType = {sync_Type[0]}. syncMethod = {value}. syncPosition = {sync_Position[0]}", ec, LogLevel.CMD));
                    if (ec == 0) sync_Method[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "syncMethod_Set", ex));
                }
            }

        }

        /// <summary>
        /// Sync position, the last of the four values carried by the combined environment call.
        /// Writes resend the other three caches.
        /// </summary>
        [Category("\t\tSyncMode")]
        [DisplayName("Sync Position")]
        [Description("'Sync Type = SyncAxis : Position'일 경우 동기 위치를 설정합니다.")]
        [ReadOnly(false)]
        [Browsable(true)]
        public double Sync_Position
        {
            get
            {
                try
                {
                    int ec = 0;
                    sync_Position[1] = sync_Position[0];
                    SafeNativeMethods.ecmSxCfg_GetSyncOtherEnv(motInfo.ID, ID, ref sync_RefAxis[0], ref sync_Type[0], ref sync_Method[0], ref sync_Position[0], ref ec);
                    if (sync_Position[1] != sync_Position[0])
                        Log.Add(new LogInfo(axisName, "ecmSxCfg_GetSyncOtherEnv", $"netID = {motInfo.ID}. syncAxis = {sync_RefAxis[0]}. syncType = {sync_Type[0]}. syncMethod = {sync_Method[0]}. syncPosition = {sync_Position[1]} → {sync_Position[0]}", ec, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "syncPosition_Get", ex));
                }
                return sync_Position[0];
            }
            set
            {
                try
                {
                    int ec = 0;
                    SafeNativeMethods.ecmSxCfg_SetSyncOtherEnv(motInfo.ID, ID, sync_RefAxis[0], sync_Type[0], sync_Method[0], value, ref ec);
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_GetSyncOtherEnv", $"netID = {motInfo.ID}. syncAxis = {sync_RefAxis[0]}. syncType = {sync_Type[0]}. syncMethod = {sync_Method[0]}. syncPosition = {value}", ec, LogLevel.CMD));
                    if (ec == 0) sync_Position[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "syncPosition_Set", ex));
                }
            }
        }

        #region ExtStop
        /// <summary>
        /// External stop enable, read as a bool and exposed as 1 or 0. Writing treats only 1 as
        /// enable.
        /// </summary>
        [Category("\t\tExtStop")]
        [DisplayName("Enable")]
        [Description("신호입력에 의한 정지기능 사용여부를 설정합니다")]
        [TypeConverter(typeof(EnableConverter))]
        [ReadOnly(false)]
        [Browsable(true)]
        public int ExtStop_Enable
        {
            get
            {
                try
                {
                    int ec = 0;
                    extStop_Enable[1] = extStop_Enable[0];
                    extStop_Enable[0] = SafeNativeMethods.ecmSxCfg_ExtStop_GetEnable(motInfo.ID, ID, ref ec) ? 1 : 0;
                    if (extStop_Enable[0] != extStop_Enable[1])
                        Log.Add(new LogInfo(axisName, "ecmSxCfg_ExtStop_GetEnable", $"netID = {motInfo.ID}. enable = {extStop_Enable}", ec, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_ExtStop_GetEnable", ex));
                }
                return extStop_Enable[0];
            }
            set
            {
                try
                {
                    int ec = 0;
                    SafeNativeMethods.ecmSxCfg_ExtStop_SetEnable(motInfo.ID, ID, value == 1, ref ec);
                    // The change is logged whenever the requested value differs from the cache,
                    // before the device result is checked. The cache itself changes only when ec
                    // is 0.
                    if (extStop_Enable[0] != value)
                        Log.Add(new LogInfo(axisName, "ecmSxCfg_ExtStop_SetEnable", $"netID = {motInfo.ID}. enable = {extStop_Enable} → {value}", ec, LogLevel.SETUPCHANGE));
                    if (ec == 0) extStop_Enable[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_ExtStop_SetEnable", ex));
                }
            }
        }

        [Category("\t\tExtStop")]
        [DisplayName("Edge")]
        [Description("ExtStop 기능에 사용할 DI의 Edge를 설정합니다")]
        [TypeConverter(typeof(EdgeConverter))]
        [ReadOnly(false)]
        [Browsable(true)]
        public int ExtStop_Edge
        {
            // Edge of the external stop input. Source type 0 reads the DI environment into
            // sigAddr, edge and distance. Any other source type reads the touch-probe environment,
            // whose channel byte is copied into extStop_Channel[0]. Either way the distance cache
            // is refreshed too, without its previous value being saved.
            get
            {
                try
                {
                    int ec = 0;
                    extStop_Edge[1] = extStop_Edge[0];
                    byte data = new Byte();
                    // The byte local receives the probe channel on the touch-probe path; on the DI
                    // path it stays unused.
                    if (extStopSourceType == 0)
                        SafeNativeMethods.ecmSxCfg_ExtStop_GetEnv2(motInfo.ID, ID, ref sigAddr, ref extStop_Edge[0], ref extStop_Distance[0], ref ec);
                    else
                    {
                        SafeNativeMethods.ecmSxCfg_ExtStop_GetEnv3(motInfo.ID, ID, ref data, ref extStop_Edge[0], ref extStop_Distance[0], ref ec);
                        extStop_Channel[0] = data;
                    }
                    if (extStop_Edge[0] != extStop_Edge[1])
                        Log.Add(new LogInfo(axisName, "ecmSxCfg_ExtStop_GetEnv", $"netID = {motInfo.ID}. extStopEdge = {extStop_Edge[0]}, extStopDistance = {extStop_Distance}", ec, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_ExtStop_GetEnv", ex));
                }
                return extStop_Edge[0];
            }
            set
            {
                try
                {
                    int ec = 0;
                    // For source type 0, sigAddr is sent back unchanged, so it must already hold
                    // the input's address from a getter or from the ExtStop_Channel setter.
                    if (extStopSourceType == 0)
                        SafeNativeMethods.ecmSxCfg_ExtStop_SetEnv2(motInfo.ID, ID, sigAddr, value, extStop_Distance[0], ref ec);
                    else
                    {
                        // For touch-probe sources, the channel's probe function is first written
                        // as 0 and then as ENABLE combined with RECOVER_IDX_PTN_EDGE, with a 1 ms
                        // pause after each write, before the stop environment is sent. ec is
                        // overwritten by each call, so only the last call's code decides whether
                        // the cache is updated.
                        SafeNativeMethods.ecmSxCfg_SetTouchProbeFunc(motInfo.ID, ID, (byte)extStop_Channel[0], 0, ref ec);
                        System.Threading.Thread.Sleep(1);
                        SafeNativeMethods.ecmSxCfg_SetTouchProbeFunc(motInfo.ID, ID, (byte)extStop_Channel[0], (byte)(SafeNativeMethods.EEcmTProbFunc.ecmTPF_ENABLE | SafeNativeMethods.EEcmTProbFunc.ecmTPF_RECOVER_IDX_PTN_EDGE), ref ec);
                        System.Threading.Thread.Sleep(1);
                        SafeNativeMethods.ecmSxCfg_ExtStop_SetEnv3(motInfo.ID, ID, (byte)extStop_Channel[0], value, extStop_Distance[0], ref ec);
                    }
                    if (extStop_Edge[0] != value)
                        Log.Add(new LogInfo(axisName, "ecmSxCfg_ExtStop_SetEnv", $"netID = {motInfo.ID}. extStopEdge = {extStop_Edge[0]} → {value}, extStopDistance = {extStop_Distance}", ec, LogLevel.SETUPCHANGE));
                    if (ec == 0) extStop_Edge[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_ExtStop_SetEnable", ex));
                }
            }
        }

        /// <summary>
        /// Offset type is held only in memory; no member here sends it to the device.
        /// </summary>
        [Category("\t\tExtStop")]
        [DisplayName("Offset Type")]
        [Description("Offset Type을 설정 합니다.\r\n시간 / 거리로 설정할 수 있습니다.")]
        [TypeConverter(typeof(ExtStopOffsetTypeConverter))]
        [ReadOnly(false)]
        [Browsable(true)]
        public int ExtStop_OffsetType { get; set; }

        /// <summary>
        /// Selects which environment calls the ExtStop members use. Source 0 uses a slave module DI
        /// channel through a logic address; any other value uses the amplifier's touch-probe
        /// channel. Changing it does not reconfigure the device; it only redirects later reads and
        /// writes.
        /// </summary>
        [Category("\t\tExtStop")]
        [DisplayName("SourceType")]
        [Description("입력신호의 종류를 설정합니다.\r\n   ExternalDI : DI Moudle 의 채널.\r\n   TouchProbe : Amp의 TouchProbe")]
        [TypeConverter(typeof(ExtStopSourceTypeConverter))]
        [ReadOnly(false)]
        [Browsable(true)]
        public int ExtStopSourceType { get { return extStopSourceType; } set { extStopSourceType = value; } }

        /// <summary>
        /// Travel distance after the stop input, carried by the same environment call as the edge.
        /// Reading it also refreshes the edge cache and, for touch-probe sources, the channel.
        /// </summary>
        [Category("\t\tExtStop")]
        [DisplayName("Offset Distance")]
        [Description("DI 감지 후 이송거리를 설정합니다")]
        [ReadOnly(false)]
        [Browsable(true)]
        public double ExtStop_Distance
        {
            get
            {
                try
                {
                    int ec = 0;
                    extStop_Distance[1] = extStop_Distance[0];
                    byte data = new Byte();
                    if (extStopSourceType == 0)
                        SafeNativeMethods.ecmSxCfg_ExtStop_GetEnv2(motInfo.ID, ID, ref sigAddr, ref extStop_Edge[0], ref extStop_Distance[0], ref ec);
                    else
                    {
                        SafeNativeMethods.ecmSxCfg_ExtStop_GetEnv3(motInfo.ID, ID, ref data, ref extStop_Edge[0], ref extStop_Distance[0], ref ec);
                        extStop_Channel[0] = data;
                    }
                    if (extStop_Distance[0] != extStop_Distance[1])
                        Log.Add(new LogInfo(axisName, "ecmSxCfg_ExtStop_GetEnv", $"netID = {motInfo.ID}. extStopEdge = {extStop_Edge[0]} , extStopDistance = {extStop_Distance}", ec, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_ExtStop_GetEnv", ex));
                }
                return extStop_Distance[0];
            }
            set
            {
                try
                {
                    int ec = 0;
                    if (extStopSourceType == 0)
                        SafeNativeMethods.ecmSxCfg_ExtStop_SetEnv2(motInfo.ID, ID, sigAddr, extStop_Edge[0], value, ref ec);
                    else
                    {
                        SafeNativeMethods.ecmSxCfg_SetTouchProbeFunc(motInfo.ID, ID, (byte)extStop_Channel[0], 0, ref ec);
                        System.Threading.Thread.Sleep(1);
                        // Same probe disable, enable and environment sequence as in ExtStop_Edge,
                        // with the new distance in place of the new edge and the cached edge
                        // resent.
                        SafeNativeMethods.ecmSxCfg_SetTouchProbeFunc(motInfo.ID, ID, (byte)extStop_Channel[0], (byte)(SafeNativeMethods.EEcmTProbFunc.ecmTPF_ENABLE | SafeNativeMethods.EEcmTProbFunc.ecmTPF_RECOVER_IDX_PTN_EDGE), ref ec);
                        System.Threading.Thread.Sleep(1);
                        SafeNativeMethods.ecmSxCfg_ExtStop_SetEnv3(motInfo.ID, ID, (byte)extStop_Channel[0], extStop_Edge[0], value, ref ec);
                    }
                    if (extStop_Distance[0] != value)
                        Log.Add(new LogInfo(axisName, "ecmSxCfg_ExtStop_SetEnv", $"netID = {motInfo.ID}. extStopEdge = {extStop_Edge[0]}, extStopDistance = {extStop_Distance[0]} → {value}", ec, LogLevel.SETUPCHANGE));
                    if (ec == 0) extStop_Distance[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_ExtStop_SetEnv", ex));
                }
            }
        }

        /// <summary>
        /// Offset time goes through ecmSxCfg_ExtStop_GetEnv and SetEnv, the calls without a suffix,
        /// which carry a time in place of the distance.
        /// </summary>
        [Category("\t\tExtStop")]
        [DisplayName("Offset Time")]
        [Description("OffsetType이 Time인 경우, DI 감지 후의 이송시간을 설정합니다")]
        [ReadOnly(false)]
        [Browsable(true)]
        public int ExtStop_OffsetTime
        {
            get
            {
                try
                {
                    int ec = 0;
                    extStop_OffsetTime[1] = extStop_OffsetTime[0];
                    // For touch-probe sources no call is made, and the cached time is returned
                    // unchanged.
                    if (extStopSourceType == 0)
                        SafeNativeMethods.ecmSxCfg_ExtStop_GetEnv(motInfo.ID, ID, ref sigAddr, ref extStop_Edge[0], ref extStop_OffsetTime[0], ref ec);
                    if (extStop_OffsetTime[0] != extStop_OffsetTime[1])
                        Log.Add(new LogInfo(axisName, "ecmSxCfg_ExtStop_GetEnv", $"netID = {motInfo.ID}. extStopEdge = {extStop_Edge[0]} , extStop_OffsetTime[0] = {extStop_OffsetTime}", ec, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_ExtStop_GetEnv", ex));
                }
                return extStop_OffsetTime[0];
            }
            set
            {
                try
                {
                    int ec = 0;
                    // Likewise, the setter sends nothing for touch-probe sources, though ec stays
                    // 0 and the cache still takes the value.
                    if (extStopSourceType == 0)
                        SafeNativeMethods.ecmSxCfg_ExtStop_SetEnv(motInfo.ID, ID, sigAddr, extStop_Edge[0], value, ref ec);

                    if (extStop_Distance[0] != value)
                        Log.Add(new LogInfo(axisName, "ecmSxCfg_ExtStop_SetEnv", $"netID = {motInfo.ID}. extStopEdge = {extStop_Edge[0]}, extStop_OffsetTime[0] = {extStop_OffsetTime[0]} → {value}", ec, LogLevel.SETUPCHANGE));
                    if (ec == 0) extStop_OffsetTime[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_ExtStop_SetEnv", ex));
                }
            }
        }

        /// <summary>
        /// Input channel of the external stop. For source 0 it is derived from the logic address;
        /// for touch-probe sources it is the probe channel byte.
        /// </summary>
        [ReadOnly(false)]
        [Category("\t\tExtStop")]
        [DisplayName("Channel")]
        [Description("입력신호를 설정합니다.\r\nSourceType이 ExternalDI 인 경우 유효값은 슬레이브 모듈의 Global Channel 수이며, TouchProbe인 경우 0~1입니다.")]
        [Browsable(true)]
        public uint ExtStop_Channel
        {
            get
            {
                try
                {
                    int ec = 0;
                    extStop_Channel[1] = extStop_Channel[0];
                    byte data = new Byte();
                    if (extStopSourceType == 0)
                    {
                        SafeNativeMethods.ecmSxCfg_ExtStop_GetEnv2(motInfo.ID, ID, ref sigAddr, ref extStop_Edge[0], ref extStop_Distance[0], ref ec);
                        // The channel is the byte offset times 8 plus the bit index, so AddrOfs 3
                        // and BitIdx 5 give channel 29.
                        extStop_Channel[0] = (sigAddr.AddrOfs * 8u) + sigAddr.BitIdx;
                    }
                    else
                    {
                        SafeNativeMethods.ecmSxCfg_ExtStop_GetEnv3(motInfo.ID, ID, ref data, ref extStop_Edge[0], ref extStop_Distance[0], ref ec);
                        extStop_Channel[0] = data;
                    }
                    if (extStop_Channel[0] != extStop_Channel[1])
                        Log.Add(new LogInfo(axisName, "ecmSxCfg_ExtStop_GetEnv", $"netID = {motInfo.ID}. source = {extStop_Channel[0]}, extStopEdge = {extStop_Edge[0]} , extStopDistance = {extStop_Distance}", ec, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_ExtStop_GetEnv", ex));
                }
                return extStop_Channel[0];
            }
            set
            {
                try
                {
                    int ec = 0;
                    if (extStopSourceType == 0)
                    {
                        // ecdiGetLogicAddr returns one uint with the byte offset in the low 16
                        // bits and the bit index in the high 16 bits. For example, 0x00050003
                        // splits into AddrOfs 3 and BitIdx 5, which the getter above reports as 3
                        // * 8 + 5 = 29.
                        uint address = SafeNativeMethods.ecdiGetLogicAddr(motInfo.ID, value, ref ec);
                        sigAddr.AddrOfs = (ushort)(address & 0xFFFF);
                        sigAddr.BitIdx = (ushort)((address >> 16) & 0xFFFF);
                        SafeNativeMethods.ecmSxCfg_ExtStop_SetEnv2(motInfo.ID, ID, sigAddr, extStop_Edge[0], extStop_Distance[0], ref ec);
                    }
                    else
                        SafeNativeMethods.ecmSxCfg_ExtStop_SetEnv3(motInfo.ID, ID, (byte)value, extStop_Edge[0], extStop_Distance[0], ref ec);
                    if (extStop_Distance[0] != value)
                        Log.Add(new LogInfo(axisName, "ecmSxCfg_ExtStop_SetEnv", $"netID = {motInfo.ID}. extStopEdge = {extStop_Edge[0]}, extStopDistance = {extStop_Channel[0]} → {value}", ec, LogLevel.SETUPCHANGE));
                    if (ec == 0) extStop_Channel[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_ExtStop_SetEnable", ex));
                }
            }
        }

        /// <summary>
        /// The getter asks the device only when the cached enable flag is 1; otherwise it returns
        /// the cached mode, so ExtStop_Enable should have been read first. The setter sends true
        /// only for value 1.
        /// </summary>
        [Category("\t\tExtStop")]
        [DisplayName("OffsetMode")]
        [Description("남은 이송거리가 Offset보다 작은 경우 Offset거리 보장 여부를 설정합니다.")]
        [TypeConverter(typeof(ExtStopOffsetModeConverter))]
        [ReadOnly(false)]
        [Browsable(true)]
        public int ExtStop_OffsetMode
        {
            get
            {
                try
                {
                    int ec = 0;
                    extStop_OffsetMode[1] = extStop_OffsetMode[0];
                    bool isEnsuring = false;
                    if (extStop_Enable[0] == 1)
                    {
                        isEnsuring = SafeNativeMethods.ecmSxCfg_ExtStop_GetOfsDistMode(motInfo.ID, ID, ref ec);
                        extStop_OffsetMode[0] = isEnsuring ? 1 : 0;
                        if (extStop_OffsetMode[0] != extStop_OffsetMode[1])
                            Log.Add(new LogInfo(axisName, "ecmSxCfg_ExtStop_GetOfsDistMode", $"netID = {motInfo.ID}. isEnsuringOffset = {isEnsuring}", ec, LogLevel.ALL));
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_ExtStop_GetOfsDistMode", ex));
                }
                return extStop_OffsetMode[0];
            }
            set
            {
                try
                {
                    int ec = 0;
                    SafeNativeMethods.ecmSxCfg_ExtStop_SetOfsDistMode(motInfo.ID, ID, (value == 1) ? true : false, ref ec);
                    if (ec == 0) extStop_OffsetMode[0] = value;
                    // This line is logged after the cache update. Slot 1 holds the value from the
                    // last getter call, not necessarily the value before this write.
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_ExtStop_SetOfsDistMode", $"netID = {motInfo.ID}. ExtStopOffsetMode = {(Item.ExtStopOffsetMode)extStop_OffsetMode[1]} → {(Item.ExtStopOffsetMode)extStop_OffsetMode[0]}", ec, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_ExtStop_SetOfsDistMode", ex));
                }
            }
        }

        #endregion

        #region SD
        // Slow Down

        [Category("\t\tSD")]
        [DisplayName("SD Enable")]
        [Description("Slow Down 기능의 사용 여부를 설정합니다.\r\nSlowDown : 신호 입력시 정해진 속도로 변속합니다.")]
        [TypeConverter(typeof(EnableConverter))]
        [ReadOnly(false)]
        [Browsable(true)]
        public int SD_Enable
        {
            // Slow-down enable, read as a bool and exposed as 1 or 0. Writing treats only 1 as
            // enable and uses a local error code.
            get
            {
                try
                {
                    int ec = 0;
                    sd_Enable[1] = sd_Enable[0];
                    sd_Enable[0] = SafeNativeMethods.ecmSxSD_GetEnable(motInfo.ID, ID, ref ec) ? 1 : 0;
                    if (sd_Enable[1] != sd_Enable[0])
                        Log.Add(new LogInfo(axisName, "ecmSxSD_GetEnable", $"devID = {motInfo.ID}. isEnable = {sd_Enable[1]} → {sd_Enable[0]}", ec, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(sd_Enable[0])", ex));
                }
                return sd_Enable[0];
            }
            set
            {
                try
                {
                    int ec = 0;
                    SafeNativeMethods.ecmSxSD_SetEnable(motInfo.ID, ID, value == 1, ref ec);
                    Log.Add(new LogInfo(axisName, "ecmSxSD_SetEnable", $"devID = {motInfo.ID}. isEnable = {value}", ec, LogLevel.CMD));
                    if (ec == 0) sd_Enable[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(sd_Enable[0])", ex));
                }
            }
        }

        /// <summary>
        /// SD_Logic and SD_Mode are held in memory only.
        /// </summary>
        [Browsable(false)]
        public int SD_Logic { get; set; }

        [Category("\t\tSD")]
        [DisplayName("SD LatchMode")]
        [Description("신호 입력이 끝난 후 동작 모드를 설정합니다. \r\n  Enable : 현재 속도 유지.\r\n  Disable : 기존 속도로 복귀")]
        [TypeConverter(typeof(EnableConverter))]
        [ReadOnly(false)]
        [Browsable(true)]
        public int SD_Latch
        {
            // Latch mode of the slow-down, with the same bool-to-int mapping as SD_Enable.
            get
            {
                try
                {
                    int ec = 0;
                    sd_Latch[1] = sd_Latch[0];
                    sd_Latch[0] = SafeNativeMethods.ecmSxSD_GetLatchMode(motInfo.ID, ID, ref ec) ? 1 : 0;
                    if (sd_Latch[1] != sd_Latch[0])
                        Log.Add(new LogInfo(axisName, "ecmSxSD_GetLatchMode", $"netID = {motInfo.ID}. sdLatchMode = {sd_Latch[0]}", ec, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(sd_Latch[0])", ex));
                }
                return sd_Latch[0];
            }
            set
            {
                try
                {
                    int ec = 0;
                    SafeNativeMethods.ecmSxSD_SetLatchMode(motInfo.ID, ID, value == 1, ref ec);
                    Log.Add(new LogInfo(axisName, "ecmSxSD_SetLatchMode", $"netID = {motInfo.ID}. sdLatchMode = {value}", ec, LogLevel.CMD));
                    if (ec == 0) sd_Latch[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(sd_Latch[0])", ex));
                }
            }
        }

        [Browsable(false)]
        public int SD_Mode { get; set; }

        [Category("\t\tSD")]
        [DisplayName("SD Channel")]
        [Description("신호 입력 채널을 설정합니다")]
        [ReadOnly(false)]
        [Browsable(true)]
        public int SD_Channel
        {
            // The device stores the slow-down input as a logic bit address together with the
            // invert flag and the filter count. The getter converts that address into a global DI
            // channel with ecdiLogBitAddr_ToGlobalChannel. The setter converts the other way and
            // writes the whole input environment, resending the cached invert flag and filter
            // count.
            get
            {
                try
                {
                    int ec = 0;
                    sd_Channel[1] = sd_Channel[0];
                    SafeNativeMethods.ecmSxSD_GetInputEnv(motInfo.ID, ID, ref sd_logicBitAddr, ref sd_InvertLogic[0], ref sd_FilterCount[0], ref ec);
                    // ec is overwritten by the conversion, so the logged code is the conversion's
                    // result, not the environment read's.
                    sd_Channel[0] = SafeNativeMethods.ecdiLogBitAddr_ToGlobalChannel(motInfo.ID, sd_logicBitAddr, ref ec);
                    if (sd_Channel[0] != sd_Channel[1])
                        Log.Add(new LogInfo(axisName, "ecmSxSD_GetInputEnv", $"netID = {motInfo.ID}. logicBitAddr = {sd_logicBitAddr}, channel = {sd_Channel[0]}", ec, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxSD_GetInputEnv", ex));
                }
                return sd_Channel[0];
            }
            set
            {
                try
                {
                    int ec = 0;
                    // sd_logicBitAddr takes the converted address before the environment write and
                    // keeps it whatever that write returns. The InvertLogic and FilterCount
                    // setters send this same cached address.
                    sd_logicBitAddr = SafeNativeMethods.ecdiLogBitAddr_FromGlobalChannel(motInfo.ID, value, ref ec);
                    SafeNativeMethods.ecmSxSD_SetInputEnv(motInfo.ID, ID, sd_logicBitAddr, sd_InvertLogic[0], sd_FilterCount[0], ref ec);
                    if (value != sd_Channel[0])
                        Log.Add(new LogInfo(axisName, "ecmSxSD_SetInputEnv", $"netID = {motInfo.ID}. sdChannel = {sd_Channel} → {value}", ec, LogLevel.SETUPCHANGE));
                    if (ec == 0) sd_Channel[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxSD_SetInputEnv", ex));
                }
            }
        }

        [Category("\t\tSD")]
        [DisplayName("SD InvertLogic")]
        [Description("입력 신호의 반전 여부를 설정합니다")]
        [TypeConverter(typeof(EnableConverter))]
        [ReadOnly(false)]
        [Browsable(true)]
        public int SD_InvertLogic
        {
            // Invert flag, cached as a bool and exposed as 1 or 0. Reading it also refreshes
            // sd_logicBitAddr and the filter count.
            get
            {
                try
                {
                    int ec = 0;
                    sd_InvertLogic[1] = sd_InvertLogic[0];
                    SafeNativeMethods.ecmSxSD_GetInputEnv(motInfo.ID, ID, ref sd_logicBitAddr, ref sd_InvertLogic[0], ref sd_FilterCount[0], ref ec);
                    if (sd_InvertLogic[0] != sd_InvertLogic[1])
                        Log.Add(new LogInfo(axisName, "ecmSxSD_GetInputEnv", $"netID = {motInfo.ID}. sdInvertLogic = {sd_InvertLogic[0]}", ec, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxSD_GetInputEnv", ex));
                }
                // The cached bool is turned back into 1 or 0 for the int-typed property.
                return sd_InvertLogic[0] ? 1 : 0;
            }
            set
            {
                try
                {
                    int ec = 0;
                    // Sends true only for value 1, together with the cached logic address and
                    // filter count.
                    SafeNativeMethods.ecmSxSD_SetInputEnv(motInfo.ID, ID, sd_logicBitAddr, value == 1, sd_FilterCount[0], ref ec);
                    if (Convert.ToBoolean(value) != sd_InvertLogic[0])
                        Log.Add(new LogInfo(axisName, "ecmSxSD_SetInputEnv", $"netID = {motInfo.ID}. sdInvertLogic = {sd_InvertLogic[0]} → {value}", ec, LogLevel.SETUPCHANGE));
                    if (ec == 0) sd_InvertLogic[0] = (value == 1) ? true : false;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxSD_SetInputEnv", ex));
                }
            }
        }

        [Category("\t\tSD")]
        [DisplayName("SD FilterCount")]
        [Description("입력 신호를 필터 처리하기 위한 통신 사이클 횟수를 설정합니다.\r\n  0보다 큰 수 입력시 해당 통신 사이클 횟수만큼 신호가 유지되어야 유효한 신호로 인식합니다.")]
        [ReadOnly(false)]
        [Browsable(true)]
        public int SD_FilterCount
        {
            // Filter count, the third member of the input environment. Writing it resends the
            // cached logic address and invert flag; reading it refreshes both.
            get
            {
                try
                {
                    int ec = 0;
                    sd_FilterCount[1] = sd_FilterCount[0];
                    SafeNativeMethods.ecmSxSD_GetInputEnv(motInfo.ID, ID, ref sd_logicBitAddr, ref sd_InvertLogic[0], ref sd_FilterCount[0], ref ec);
                    if (sd_FilterCount[0] != sd_FilterCount[1])
                        Log.Add(new LogInfo(axisName, "ecmSxSD_GetInputEnv", $"netID = {motInfo.ID}. sdFilterCount = {sd_FilterCount[0]}", ec, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxSD_GetInputEnv", ex));
                }
                return sd_FilterCount[0];
            }
            set
            {
                try
                {
                    int ec = 0;
                    SafeNativeMethods.ecmSxSD_SetInputEnv(motInfo.ID, ID, sd_logicBitAddr, sd_InvertLogic[0], value, ref ec);
                    if (value != sd_FilterCount[0])
                        Log.Add(new LogInfo(axisName, "ecmSxSD_SetInputEnv", $"netID = {motInfo.ID}. sdFilterCount = {sd_FilterCount[0]} → {value}", ec, LogLevel.SETUPCHANGE));
                    if (ec == 0) sd_FilterCount[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxSD_SetInputEnv", ex));
                }
            }
        }

        [Category("\t\tSD")]
        [DisplayName("SD Speed")]
        [Description("신호 입력 후 변속할 속도를 설정합니다")]
        [ReadOnly(false)]
        [Browsable(true)]
        public double SD_Speed
        {
            // Slow-down speed, read and written through its own calls and independent of the input
            // environment. It is logged at ALL level on change.
            get
            {
                try
                {
                    int ec = 0;
                    sd_Speed[1] = sd_Speed[0];
                    sd_Speed[0] = SafeNativeMethods.ecmSxSD_GetSpeed(motInfo.ID, ID, ref ec);
                    if (sd_Speed[0] != sd_Speed[1])
                        Log.Add(new LogInfo(axisName, "ecmSxSD_GetSpeed", $"netID = {motInfo.ID}. sdSpeed = {sd_Speed[0]}", ec, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxSD_GetSpeed", ex));
                }
                return sd_Speed[0];
            }
            set
            {
                try
                {
                    int ec = 0;
                    SafeNativeMethods.ecmSxSD_SetSpeed(motInfo.ID, ID, value, ref ec);
                    if (value != sd_Speed[0])
                        Log.Add(new LogInfo(axisName, "ecmSxSD_SetSpeed", $"netID = {motInfo.ID}. sdSpeed = {sd_Speed} → {value}", ec, LogLevel.SETUPCHANGE));
                    if (ec == 0) sd_Speed[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxSD_SetSpeed", ex));
                }
            }
        }

        [Category("\t\tSD")]
        [DisplayName("SD OffsetType")]
        [Description("신호 입력 후 변속 시점까지의 추가 이송 방법을 설정합니다")]
        [TypeConverter(typeof(SdOffsetTypeConverter))]
        [ReadOnly(false)]
        [Browsable(true)]
        public int SD_OffsetType
        {
            // ecmSxSD_GetOffset returns the offset type and amount together. This getter refreshes
            // both, and the setter resends the cached amount with the new type.
            get
            {
                try
                {
                    int ec = 0;
                    sd_OffsetType[1] = sd_OffsetType[0];
                    SafeNativeMethods.ecmSxSD_GetOffset(motInfo.ID, ID, ref sd_OffsetType[0], ref sd_Offset[0], ref ec);
                    if (sd_OffsetType[0] != sd_OffsetType[1])
                        Log.Add(new LogInfo(axisName, "ecmSxSD_GetOffset", $"netID = {motInfo.ID}. sdOffsetType = {sd_OffsetType[0]}", ec, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxSD_GetOffset", ex));
                }
                return sd_OffsetType[0];
            }
            set
            {
                try
                {
                    int ec = 0;
                    SafeNativeMethods.ecmSxSD_SetOffset(motInfo.ID, ID, value, sd_Offset[0], ref ec);
                    if (value != sd_OffsetType[0])
                        Log.Add(new LogInfo(axisName, "ecmSxSD_SetOffset", $"netID = {motInfo.ID}. sdOffsetType = {sd_OffsetType[0]} → {value}", ec, LogLevel.SETUPCHANGE));
                    if (ec == 0) sd_OffsetType[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxSD_SetOffset", ex));
                }
            }
        }

        [Category("\t\tSD")]
        [DisplayName("SD Offset")]
        [Description("신호 입력 후 변속 시점까지의 추가 이송 거리(시간)을 설정합니다")]
        [ReadOnly(false)]
        [Browsable(true)]
        public double SD_Offset
        {
            // Offset amount, taken as a distance or a time according to SD_OffsetType. Writes
            // resend the cached type, so that type should be current first.
            get
            {
                try
                {
                    int ec = 0;
                    sd_Offset[1] = sd_Offset[0];
                    SafeNativeMethods.ecmSxSD_GetOffset(motInfo.ID, ID, ref sd_OffsetType[0], ref sd_Offset[0], ref ec);
                    if (sd_Offset[0] != sd_Offset[1])
                        Log.Add(new LogInfo(axisName, "ecmSxSD_GetOffset", $"netID = {motInfo.ID}. sdOffset = {sd_Offset[0]}", ec, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxSD_GetOffset", ex));
                }
                return sd_Offset[0];
            }
            set
            {
                try
                {
                    int ec = 0;
                    SafeNativeMethods.ecmSxSD_SetOffset(motInfo.ID, ID, sd_OffsetType[0], value, ref ec);
                    if (value != sd_Offset[0])
                        Log.Add(new LogInfo(axisName, "ecmSxSD_SetOffset", $"netID = {motInfo.ID}. sdOffset = {sd_Offset[0]} → {value}", ec, LogLevel.SETUPCHANGE));
                    if (ec == 0) sd_Offset[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxSD_SetOffset", ex));
                }
            }
        }
        #endregion

        /// <summary>
        /// Rdp offset, read with a local error code, compared with the previous value and logged
        /// only on change. The setter caches it on success.
        /// </summary>
        public override double RdpOffset
        {
            get
            {
                try
                {
                    int ec = 0;
                    rdpOffset[1] = rdpOffset[0];
                    rdpOffset[0] = SafeNativeMethods.ecmSxCfg_GetRdpOffset(motInfo.ID, ID, ref ec);
                    if (rdpOffset[1] != rdpOffset[0])
                        Log.Add(new LogInfo(axisName, "ecmSxCfg_GetRdpOffset", $"netID = {motInfo.ID}. rdpOffset[0] = {rdpOffset[1]} → {rdpOffset[0]}", ec, LogLevel.SETUPCHANGE));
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
                    int ec = 0;
                    SafeNativeMethods.ecmSxCfg_SetRdpOffset(motInfo.ID, ID, value, ref ec);
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_SetRdpOffset", $"netID = {motInfo.ID}. rdpOffset[0] = {value}", ec, LogLevel.CMD));
                    if (ec == 0)
                    {
                        rdpOffset[0] = value;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "RdpOffset_Set", ex));
                }
            }
        }

        /// <summary>
        /// Relative move by distance. isBlocking 1 selects ecmSxMot_Move, and any other value
        /// selects the _NB call. The result is errorCode == 0, and the code stays in the shared
        /// field for callers to inspect.
        /// </summary>
        public override bool SxMove(double distance, int isBlocking)
        {
            if (isBlocking == 1)
            {
                SafeNativeMethods.ecmSxMot_Move(motInfo.ID, ID, distance, ref errorCode);
                Log.Add(new LogInfo(axisName, "ecmSxMot_Move", $"netID : {motInfo.ID}. axisID : {ID}. distance : {distance}", errorCode, LogLevel.CMD));
            }
            else
            {
                SafeNativeMethods.ecmSxMot_Move_NB(motInfo.ID, ID, distance, ref errorCode);
                Log.Add(new LogInfo(axisName, "ecmSxMot_Move_NB", $"netID : {motInfo.ID}. axisID : {ID}. distance : {distance}", errorCode, LogLevel.CMD));
            }
            return errorCode == 0;
        }
        /// <summary>
        /// Starts a relative move through ecmSxMot_MoveStart and returns true when errorCode is 0.
        /// </summary>
        public override bool SxMoveStart(double distance)
        {
            SafeNativeMethods.ecmSxMot_MoveStart(motInfo.ID, ID, distance, ref errorCode);
            Log.Add(new LogInfo(axisName, "ecmSxMot_MoveStart", $"netID : {motInfo.ID}. axisID : {ID}. distance : {distance}", errorCode, LogLevel.CMD));

            return errorCode == 0;
        }
        /// <summary>
        /// Absolute move to position, using the same blocking switch as SxMove: 1 blocks, anything
        /// else uses _NB.
        /// </summary>
        public override bool SxMoveTo(double position, int isBlocking)
        {
            if (isBlocking == 1)
            {
                SafeNativeMethods.ecmSxMot_MoveTo(motInfo.ID, ID, position, ref errorCode);
                Log.Add(new LogInfo(axisName, "ecmSxMot_MoveTo", $"netID : {motInfo.ID}. axisID : {ID}. position : {position}", errorCode, LogLevel.CMD));
            }
            else
            {
                SafeNativeMethods.ecmSxMot_MoveTo_NB(motInfo.ID, ID, position, ref errorCode);
                Log.Add(new LogInfo(axisName, "ecmSxMot_MoveTo_NB", $"netID : {motInfo.ID}. axisID : {ID}. position : {position}", errorCode, LogLevel.CMD));
            }
            return errorCode == 0;
        }
        /// <summary>
        /// Starts an absolute move through ecmSxMot_MoveToStart and returns true when errorCode is
        /// 0.
        /// </summary>
        public override bool SxMoveToStart(double position)
        {
            SafeNativeMethods.ecmSxMot_MoveToStart(motInfo.ID, ID, position, ref errorCode);
            Log.Add(new LogInfo(axisName, "SxMoveToStart", $"netID : {motInfo.ID}. axisID : {ID}. distance : {position}", errorCode, LogLevel.CMD));
            return errorCode == 0;
        }
        /// <summary>
        /// Starts a velocity move, passing the direction integer through unchanged.
        /// </summary>
        public override bool SxVMoveStart(int direction)
        {
            SafeNativeMethods.ecmSxMot_VMoveStart(motInfo.ID, ID, direction, ref errorCode);
            Log.Add(new LogInfo(axisName, "SxVMoveStart", $"netID : {motInfo.ID}. axisID : {ID}. direction : {direction}", errorCode, LogLevel.CMD));

            return errorCode == 0;
        }
        /// <summary>
        /// Chooses how to stop from the current motion state. In the POS_CORR state it disables
        /// auto torque instead of sending a stop. In the JOG state nothing is sent, and the result
        /// reflects only the state read. In any other state it sends a decelerating stop, passing
        /// isWaitComplete through.
        /// </summary>
        public override bool SxStop(int isWaitComplete)
        {
            int state = SafeNativeMethods.ecmSxSt_GetMotState(motInfo.ID, ID, ref errorCode);
            if (state == (int)SafeNativeMethods.EEcmMotionState.ecmMSTS_POS_CORR)
            {
                SafeNativeMethods.ecmSxCfg_AutoTorq_SetEnable(motInfo.ID, ID, false, false, ref errorCode);
                Log.Add(new LogInfo(axisName, "ecmSxCfg_AutoTorq_SetEnable", $"netID : {motInfo.ID}. axisID : {ID}. isEnable = false. isOneShot : true", errorCode, LogLevel.CMD));
            }
            else if (state != (int)SafeNativeMethods.EEcmMotionState.ecmMSTS_JOG)
            {
                SafeNativeMethods.ecmSxMot_Stop(motInfo.ID, ID, 1, isWaitComplete, ref errorCode);
                Log.Add(new LogInfo(axisName, "ecmSxMot_Stop", $"netID : {motInfo.ID}. axisID : {ID}. isDecelStop = 1. isWaitComplete : {isWaitComplete}", errorCode, LogLevel.CMD));
            }
            return errorCode == 0;
        }
        /// <summary>
        /// Immediate stop with isDecelStop 0 and no wait. Like SxStop, it sends nothing while the
        /// axis is in the JOG state, and the result then reflects only the state read.
        /// </summary>
        public override bool SxStopEmg()
        {
            int state = SafeNativeMethods.ecmSxSt_GetMotState(motInfo.ID, ID, ref errorCode);
            if (state != (int)SafeNativeMethods.EEcmMotionState.ecmMSTS_JOG)
            {
                SafeNativeMethods.ecmSxMot_Stop(motInfo.ID, ID, 0, 0, ref errorCode);
                Log.Add(new LogInfo(axisName, "ecmSxMot_Stop", $"netID : {motInfo.ID}. axisID : {ID}. isDecelStop = 0. isWaitComplete : 0", errorCode, LogLevel.CMD));
            }
            return errorCode == 0;
        }
        /// <summary>
        /// True only when ecmSxSt_IsBusy returns exactly 1. The error code goes to errorCode
        /// without logging, so this can be polled without filling the log.
        /// </summary>
        public override bool SxIsBusy()
        {
            return SafeNativeMethods.ecmSxSt_IsBusy(motInfo.ID, ID, ref errorCode) == 1;
        }

        /// <summary>
        /// Calls ecmSxMot_OverrideSpeed, which takes no speed argument, and returns true when
        /// errorCode is 0.
        /// </summary>
        public override bool OverrideSpeed()
        {
            SafeNativeMethods.ecmSxMot_OverrideSpeed(motInfo.ID, ID, ref errorCode);
            Log.Add(new LogInfo(axisName, "netID", $"deviceID : {motInfo.ID}. axisID : {ID}", errorCode, LogLevel.CMD));
            return errorCode == 0;
        }

        /// <summary>
        /// Resets the alarm of this axis. The outcome is left in errorCode and in the log rather
        /// than returned.
        /// </summary>
        public override void ResetAlarm()
        {
            SafeNativeMethods.ecmSxCtl_ResetAlm(motInfo.ID, ID, ref errorCode);
            Log.Add(new LogInfo(axisName, "ecmSxCtl_ResetAlm", $"deviceID : {motInfo.ID}. axisID : {ID}", errorCode, LogLevel.CMD));
        }

        /// <summary>
        /// Runs homing in the given direction with ecmHomeMot_Move using a local error code, so
        /// errorCode is not changed. Exceptions are logged and swallowed.
        /// </summary>
        public override void HomeMove(int direction, int isBlocking)
        {
            try
            {
                int ec = 0;
                SafeNativeMethods.ecmHomeMot_Move(motInfo.ID, ID, direction, ref ec);
                Log.Add(new LogInfo(axisName, "ecmHomeMot_Move", $"netID = {motInfo.ID}. direction = {direction}", ec, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(axisName, "HomeMove", ex));
            }
        }

        /// <summary>
        /// Start form of the homing command through ecmHomeMot_MoveStart, with the same local error
        /// code and exception handling as HomeMove.
        /// </summary>
        public override void HomeMoveStart(int direction)
        {
            try
            {
                int ec = 0;
                SafeNativeMethods.ecmHomeMot_MoveStart(motInfo.ID, ID, direction, ref ec);
                Log.Add(new LogInfo(axisName, "ecmHomeMot_MoveStart", $"netID = {motInfo.ID}. direction = {direction}", ec, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(axisName, "HomeMoveStart", ex));
            }
        }
    }
}
