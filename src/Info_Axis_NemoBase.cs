/*
 * Represents one Nemostar motor axis for the ElvaVia motion layer, with its settings as properties
 * and its motion commands as methods. The motion, stop, busy, alarm and homing methods each call a
 * native cmm function in SafeNativeMethods with the axis ID. Most of them keep the return code in
 * the inherited errorCode field and add a LogInfo entry for the call. The speed-pattern and
 * home-speed methods have empty bodies, and the properties are auto-properties whose values stay
 * in this object. System.ComponentModel attributes decide how the properties appear in a property
 * grid.
 */
using System;
using ElvaVia.CMM;

namespace ElvaVia
{
    /// <summary>
    /// Nemostar Motor Class 비정형 제어기 모터축 정보
    /// </summary>
    public class Info_Axis_NemoBase : Info_Axis, iRingCounter, iMasterSlave, iSoftLimit, iTorqueLimit, iAbsMode, iCommState
    {
        protected int commState;

        /// <summary>
        /// Both arguments go to Info_Axis unchanged; no axis-specific setup happens here or in
        /// Init.
        /// </summary>
        public Info_Axis_NemoBase(Info_Mot motInfo, AInfo info) : base(motInfo, info)
        {
            
        }

        #region A_Info implenment

        protected override void Init()
        {
            
        }

        /// <summary>
        /// These speed-pattern overrides, their _T forms and SetSpeedRatio have empty bodies, so
        /// calling them does nothing here.
        /// </summary>
        public override void GetSpeedPattern()
        {
        }

        public override void SetSpeedPattern()
        {
        }

        [System.ComponentModel.Browsable(false)]
        public override void SetSpeedRatio(double ratio)
        {
        }

        public override void GetSpeedPattern_T()
        {
        }

        public override void SetSpeedPattern_T()
        {
        }

        /// <summary>
        /// Browsable(false) keeps MaxSpeed out of any property grid bound to this object, but code
        /// can still read and write it normally.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public override double MaxSpeed
        {
            get;
            set;
        }

        /// <summary>
        /// ReadOnly(true) shows MinSpeed greyed out in a property grid; it has only a getter in any
        /// case.
        /// </summary>
        [System.ComponentModel.ReadOnly(true)]
        public override double MinSpeed
        {
            get;
        }

        public override bool IsServoOn
        {
            get;
            set;
        }

        public override int MioState
        {
            get;
        }

        public override int MotorState
        {
            get;
        }

        public override double UnitDistance
        {
            get;
            set;
        }

        public override double UnitSpeed
        {
            get;
            set;
        }

        public override double CommandPosition
        {
            get;
            set;
        }

        public override double FeedbackPosition
        {
            get;
            set;
        }

        public override int CommandCount
        {
            get;
            set;
        }

        public override int FeedbackCount
        {
            get;
            set;
        }
        public override double CommandSpeed
        {
            get;
        }

        public override double FeedbackSpeed
        {
            get;
        }

        [System.ComponentModel.Browsable(false)]
        public override int Alarm_StopMode
        {
            get;
            set;
        }

        [System.ComponentModel.Browsable(false)]
        public override int ServoOffMoveMode
        {
            get;
            set;
        }

        public override int EL_N_Logic
        {
            get;
            set;
        }

        [System.ComponentModel.Browsable(false)]
        public override int EL_P_Logic
        {
            get;
            set;
        }

        public override int EL_StopMode
        {
            get;
            set;
        }

        public override int Inposition_Enable
        {
            get;
            set;
        }

        public override int ORG_Logic
        {
            get;
            set;
        }

        public override int SoftLimit_Enable
        {
            get;
            set;
        }

        public override double SoftLimit_N
        {
            get;
            set;
        }

        public override double SoftLimit_P
        {
            get;
            set;
        }

        [System.ComponentModel.Browsable(false)]
        public override int SoftLimit_StopMode
        {
            get;
            set;
        }

        #region Ring Counter, Absolute Mode

        public override int RingCounter_Enable
        {
            get;
            set;
        }

        /// <summary>
        /// These three ring-counter settings are hidden from a property grid with Browsable(false),
        /// while RingCounter_Enable, Max and Min stay visible.
        /// </summary>
        [System.ComponentModel.Browsable(false)] public override bool RingCounter_AbsMode { get; set; }

        [System.ComponentModel.Browsable(false)] public override int RingCounter_Direction { get; set; }

        [System.ComponentModel.Browsable(false)] public override int RingCounter_Target { get; set; }

        public override int RingCounter_Max
        {
            get;
            set;
        }

        public override int RingCounter_Min
        {
            get;
            set;
        }

        #endregion Ring Counter, Absolute Mode

        /// <summary>
        /// Both home-speed overrides have empty bodies; homing speed is not sent to the controller
        /// from this class.
        /// </summary>
        public override void GetHomeSpeed()
        {
        }

        public override void SetHomeSpeed()
        {
        }

        #region Mode Control, ABS

        public override int Mode_Control { get; set; }

        /// <summary>
        /// Mode_Absolute and SetABSHome are declared virtual here rather than overriding a base
        /// member, so subclasses can supply behaviour for them.
        /// </summary>
        public virtual int Mode_Absolute { get; set; }

        public virtual void SetABSHome()
        {
        }

        #endregion Mode Control, ABS

        [System.ComponentModel.Browsable(false)]
        public override int TouchProbe_Edge { get; set; }        

        /// <summary>
        /// NemoHomeModeConverter controls how the integer home mode is shown and edited in a
        /// property grid.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(NemoHomeModeConverter))]
        public override int Home_Mode { get; set; }

        public override int Home_Direction
        {
            get;
            set;
        }

        public override int Home_EzCount
        {
            get;
            set;
        }

        [System.ComponentModel.Browsable(false)]
        public override double Home_EscapeDistance
        {
            get;
            set;
        }

        public override double Home_Offset
        {
            get;
            set;
        }

        [System.ComponentModel.Browsable(false)]
        public override int Home_PosClrMode
        {
            get;
            set;
        }

        public override int HomeIsBusy
        {
            get;
        }

        public override int HomeSuccess
        {
            get;
            set;
        }

        public override int MasterSlave_Enable
        {
            get;
            set;
        }

        public override int MasterSlave_MasterAxisID
        {
            get;
            set;
        }

        [System.ComponentModel.Browsable(false)]
        public override int MasterSlave_IsInverse
        {
            get;
            set;
        }

        [System.ComponentModel.Browsable(false)]
        public override double MasterSlave_Ratio
        {
            get;
            set;
        }

        #region Torque Limit

        /// <summary>
        /// The leading tab characters in the category name make "Mode" sort ahead of the other
        /// categories, because a property grid orders categories by name. EnableConverter shows the
        /// integer as an enable choice. The description reads: sets whether torque is limited
        /// during position moves.
        /// </summary>
        [System.ComponentModel.Category("\t\t\t\t\tMode")]
        [System.ComponentModel.DisplayName("PositionTorqueLimit Enable")]
        [System.ComponentModel.Description("위치이송 시 토크제한 여부를 설정합니다.")]
        [System.ComponentModel.TypeConverter(typeof(EnableConverter))]
        [System.ComponentModel.Browsable(true)]        
        [System.ComponentModel.ReadOnly(false)]
        public virtual int Torque_Limit_Enable { get; set; }

        /// <summary>
        /// The description reads: sets the (-) torque limit value for position moves. No converter
        /// is attached, so the grid shows the raw integer.
        /// </summary>
        [System.ComponentModel.Category("\t\t\t\t\tMode")]
        [System.ComponentModel.DisplayName("PositionTorqueLimit_N")]
        [System.ComponentModel.Description("위치이송 시 (-)토크제한 값을 설정합니다.")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        public virtual int Torque_Limit_N { get; set; }

        /// <summary>
        /// The description reads: sets the (+) torque limit value for position moves.
        /// </summary>
        [System.ComponentModel.Category("\t\t\t\t\tMode")]
        [System.ComponentModel.DisplayName("PositionTorqueLimit_P")]
        [System.ComponentModel.Description("위치이송 시 (+)토크제한 값을 설정합니다.")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        public virtual int Torque_Limit_P { get; set; }

        public override int Torque_VelocityLimit
        {
            get;
            set;
        }

        public override double Torque
        {
            get;
            set;
        }

        #endregion Torque Limit

        public override int Velocity
        {
            get;
            set;
        }

        [System.ComponentModel.Browsable(false)]
        public override double RdpOffset
        {
            get;
            set;
        }

        /// <summary>
        /// Relative move by distance, with isBlocking passed through unchanged. The method returns
        /// true only when cmmSxMove returns 0, and the code stays in errorCode. For example, a
        /// return of 3 gives false and is logged at CMD level with the same code.
        /// </summary>
        public override bool SxMove(double distance, int isBlocking)
        {
            errorCode = SafeNativeMethods.cmmSxMove(ID, distance, isBlocking);
            Log.Add(new LogInfo(axisName, "cmmSxMove", string.Format("ID : {0}, distance : {1}. isBlocking : {2}", ID, distance, isBlocking), errorCode, LogLevel.CMD));
            return (errorCode == 0) ? true : false;
        }

        /// <summary>
        /// This is the start form of the relative move, without a blocking flag. The result rules
        /// are the same as SxMove.
        /// </summary>
        public override bool SxMoveStart(double distance)
        {
            errorCode = SafeNativeMethods.cmmSxMoveStart(ID, distance);
            Log.Add(new LogInfo(axisName, "cmmSxMoveStart", string.Format("ID : {0}. distance : {1}", ID, distance), errorCode, LogLevel.CMD));
            return (errorCode == 0) ? true : false;
        }

        /// <summary>
        /// Absolute move to position. It differs from SxMove only in the native call and in the log
        /// text.
        /// </summary>
        public override bool SxMoveTo(double position, int isBlocking)
        {
            errorCode = SafeNativeMethods.cmmSxMoveTo(ID, position, isBlocking);
            Log.Add(new LogInfo(axisName, "cmmSxMoveTo", string.Format("ID : {0}. position : {1}. isBlocking : {2}", ID, position, isBlocking), errorCode, LogLevel.CMD));
            return (errorCode == 0) ? true : false;
        }

        public override bool SxMoveToStart(double position)
        {
            errorCode = SafeNativeMethods.cmmSxMoveToStart(ID, position);
            Log.Add(new LogInfo(axisName, "cmmSxMoveToStart", string.Format("ID : {0}. Position : {1}", ID, position), errorCode, LogLevel.CMD));
            return (errorCode == 0) ? true : false;
        }

        /// <summary>
        /// Only a direction is passed, with no distance or position. Success is reported the same
        /// way as in the other commands.
        /// </summary>
        public override bool SxVMoveStart(int direction)
        {
            errorCode = SafeNativeMethods.cmmSxVMoveStart(ID, direction);
            Log.Add(new LogInfo(axisName, "cmmSxVMoveStart", string.Format("ID : {0}. direction : {1}", ID, direction), errorCode, LogLevel.CMD));
            return (errorCode == 0) ? true : false;
        }

        /// <summary>
        /// The third native argument is fixed at 0, and the log records it as isBlocking : 0. Only
        /// the wait-for-completion flag comes from the caller.
        /// </summary>
        public override bool SxStop(int isWaitComplete)
        {
            errorCode = SafeNativeMethods.cmmSxStop(ID, isWaitComplete, 0);
            Log.Add(new LogInfo(axisName, "cmmSxStop", string.Format("ID : {0}. waitCompt : {1}. isBlocking : 0", ID, isWaitComplete), errorCode, LogLevel.CMD));
            return (errorCode == 0) ? true : false;
        }

        /// <summary>
        /// The emergency stop takes just the axis ID. It is logged and reported like the other
        /// commands.
        /// </summary>
        public override bool SxStopEmg()
        {
            errorCode = SafeNativeMethods.cmmSxStopEmg(ID);
            Log.Add(new LogInfo(axisName, "cmmSxStopEmg", string.Format("ID : {0}", ID), errorCode, LogLevel.CMD));
            return (errorCode == 0) ? true : false;
        }

        /// <summary>
        /// cmmSxIsDone writes the done flag into the inherited isDone field, and the result inverts
        /// it. An isDone of 0 returns true (busy), and any other value returns false. errorCode is
        /// stored but does not affect the result. Each call is logged at LogLevel.ALL, unlike the
        /// command methods, which use CMD.
        /// </summary>
        public override bool SxIsBusy()
        {
            errorCode = SafeNativeMethods.cmmSxIsDone(ID, ref isDone);
            Log.Add(new LogInfo(axisName, "cmmSxIsDone", string.Format("ID : {0}. isDone : {1}", ID, isDone), errorCode, LogLevel.ALL));
            return (isDone == 0) ? true : false;
        }

        /// <summary>
        /// This uses the LogInfo overload without a separate function-name argument, so the call
        /// name appears inside the message text.
        /// </summary>
        public override bool OverrideSpeed()
        {
            errorCode = SafeNativeMethods.cmmOverrideSpeedSet(ID);
            Log.Add(new LogInfo(axisName, string.Format("ID : {0}. cemOverrideSpeedSet", ID), errorCode, LogLevel.CMD));
            return (errorCode == 0) ? true : false;
        }

        /// <summary>
        /// Raises the alarm-reset input, waits about 100 ms on the calling thread, then clears it,
        /// so the drive sees a pulse rather than a held level. Both calls are logged, and
        /// afterwards errorCode holds only the second call's code. No result is returned.
        /// </summary>
        public override void ResetAlarm()
        {
            errorCode = SafeNativeMethods.cmmGnSetAlarmRes(ID, 1);
            Log.Add(new LogInfo(axisName, "cmmGnSetAlarmRes", string.Format("ID : {0}. isReset : 1", ID), errorCode, LogLevel.CMD));
            System.Threading.Thread.Sleep(100);
            errorCode = SafeNativeMethods.cmmGnSetAlarmRes(ID, 0);
            Log.Add(new LogInfo(axisName, "cmmGnSetAlarmRes", string.Format("ID : {0}. isReset : 0", ID), errorCode, LogLevel.CMD));
        }

        /// <summary>
        /// Any exception from the native call is caught and logged, not rethrown, so callers get no
        /// signal from this method. They must check errorCode instead. The log line names the
        /// direction and the blocking flag but not the ID.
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
        /// The native return code is kept in the local tmp and only logged. errorCode is therefore
        /// not updated here and still holds the previous call's result.
        /// </summary>
        public override void HomeMoveStart(int direction)
        {
            try
            {
                int tmp = 0;
                tmp = SafeNativeMethods.cmmHomeMoveStart(ID, direction);
                Log.Add(new LogInfo(axisName, "cmmHomeMoveStart", string.Format("direction = {0}", direction), tmp, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(axisName, "HomeMoveStart", ex));
            }
        }

        /// <summary>
        /// Browsable(true) lists CommState in a property grid, where it shows as read-only because
        /// it has no setter.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public virtual int CommState
        {
            get;
        }

        #endregion A_Info implenment
    }
}
