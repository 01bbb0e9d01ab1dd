using System;
using System.Text;
using System.Windows;
using System.ComponentModel;


using ElvaVia.CMM;


namespace ElvaVia
{
    public class Info_Axis_PulseBase : Info_Axis, iFilter, iSD, iRingCounter, iMasterSlave, iSoftLimit, iPulseMio, iPulseMode
    {
        /// <summary>
        /// All state is held in auto-properties or the base class. No board settings are read or
        /// written on construction.
        /// </summary>
        public Info_Axis_PulseBase(Info_Mot motInfo, AInfo info) : base(motInfo, info)
        {
        }

        /// <summary>
        /// Left empty, so creating this axis sends nothing to the board.
        /// </summary>
        protected override void Init()
        {
        }

        /// <summary>
        /// cmmGnGetSpeedPattern
        /// </summary>
        public override void GetSpeedPattern()
        {
        }

        /// <summary>
        /// cmmGnSetSpeedPattern
        /// </summary>
        public override void SetSpeedPattern()
        {
        }

        /// <summary>
        /// cmmGnSetSpeedRatio
        /// </summary>
        public override void SetSpeedRatio(double ratio)
        {
        }

        /// <summary>
        /// cmmGnGetSpeedPattern_t
        /// </summary>
        public override void GetSpeedPattern_T()
        {
        }

        /// <summary>
        /// cmmGnSetSpeedPattern_t
        /// </summary>
        public override void SetSpeedPattern_T()
        {
        }

        /// <summary>
        /// Hidden from the property editor. The value is only stored and is not used by this class.
        /// </summary>
        [Browsable(false)]
        public override double InitSpeed { get; set; }

        [Browsable(false)]
        public override double End { get; set; }

        /// <summary>
        /// Plain stored value. Nothing here checks it against MinSpeed.
        /// </summary>
        public override double MaxSpeed { get; set; }

        /// <summary>
        /// Always 0 and read-only, so the editor shows it but cannot change it.
        /// </summary>
        [ReadOnly(true)]
        public override double MinSpeed
        {
            // No setter, so assignments to MinSpeed through the base type are not possible here.
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Stored only. Setting it sends no servo command from this class.
        /// </summary>
        public override bool IsServoOn { get; set; }
        /// <summary>
        /// Always reports 0. There is no live I/O state read here.
        /// </summary>
        public override int MioState { get { return 0; } }
        public override int MotorState { get { return 0; } }

        /// <summary>
        /// 실측이송거리 = 설정거리(펄스) x 단위거리 
        /// </summary>
        public override double UnitDistance { get; set; }

        /// <summary>
        /// 실측속도 = 설정속도(펄스) x 단위속도
        /// </summary>
        public override double UnitSpeed { get; set; }

        /// <summary>
        /// These positions and counts are stored values. They are not read from the board by this
        /// class.
        /// </summary>
        public override double CommandPosition { get; set; }
        public override double FeedbackPosition { get; set; }
        public override int CommandCount { get; set; }
        public override int FeedbackCount { get; set; }
        /// <summary>
        /// The speed readbacks always return 0.
        /// </summary>
        public override double CommandSpeed { get { return 0; } }
        public override double FeedbackSpeed { get { return 0;  } }



        // Filter
        /// <summary>
        /// 필터 사용 여부
        /// </summary>
        [Category("\tFilter"), DisplayName("Filter Enable"), Description("I/O 신호의 필터 적용 여부를 설정합니다."), TypeConverter(typeof(EnableConverter)), ReadOnly(false), Browsable(true)]
        public virtual int Filter_Enable { get; set; }

        /// <summary>
        /// Encoder 신호 필터 사용 여부
        /// </summary>
        [Category("\tFilter"), DisplayName("Encoder Filter Enable"), Description("Encoder 신호의 필터 적용 여부를 설정합니다."), TypeConverter(typeof(EnableConverter)), ReadOnly(false), Browsable(true)]
        public virtual int Filter_Enable_Enc { get; set; }

        /// <summary>
        /// PA/PB 신호 필터 사용 여부
        /// </summary>
        [Category("\tFilter"), DisplayName("FilterPAPB Enable"), Description("PA/PB 신호의 필터 적용 여부를 설정합니다."), TypeConverter(typeof(EnableConverter)), ReadOnly(false), Browsable(true)]
        public virtual int Filter_Enable_PAPB { get; set; }


        // Signal 1
        /// <summary>
        /// ALM신호 : 드라이버에서 모터의 이상을 감지하여 출력하는 신호
        /// </summary>
        [Category("\t\t\t\t\t\t\tSignal 1"), DisplayName("Alarm Logic"), Description("Alarm Logic을 설정합니다"), TypeConverter(typeof(LogicConverter)), ReadOnly(false), Browsable(true)]
        public virtual int Alarm_Logic { get; set; }

        /// <summary>
        /// 알람 발생시의 모터정지 방식
        /// </summary>
        [Category("\t\t\t\t\t\t\tSignal 1")]
        public override int Alarm_StopMode { get; set; }


        /// <summary>
        /// Hidden from the editor and not applied by any command shown.
        /// </summary>
        [Browsable(false)]
        public override int ServoOffMoveMode { get; set; }

        // Signal 2

        /// <summary>
        /// CMP 출력의 논리방식
        /// </summary>
        [Category("\t\t\t\t\t\t\tSignal 2"), DisplayName("CMP Logic"), Description("CMP Logic을 설정합니다.\r\n - Logic_A : Normal Low (\r\n - Logic_B : Normal High"), TypeConverter(typeof(LogicConverter)), ReadOnly(false), Browsable(true)]
        public virtual int CMP_Logic { get; set; }

        /// <summary>
        /// DR 입력신호의 논리방식
        /// </summary>
        [Category("\t\t\t\t\t\t\tSignal 2"), DisplayName("DR Logic"), Description("DR Logic을 설정합니다"), TypeConverter(typeof(LogicConverter)), ReadOnly(false), Browsable(true)]
        public virtual int DR_Logic { get; set; }

        /// <summary>
        /// EL- 신호의 논리 방식
        /// </summary>
        [Category("\t\t\t\t\t\t\tSignal 1"), DisplayName("EL Logic"), Description("External Limit의 Logic을 설정합니다"), TypeConverter(typeof(LogicConverter)), ReadOnly(false), Browsable(true)]
        public override int EL_N_Logic { get; set; }

        /// <summary>
        /// Hidden because the single EL Logic setting above is the only limit logic exposed for
        /// editing.
        /// </summary>
        [Browsable(false)]
        public override int EL_P_Logic { get; set; }

        /// <summary>
        /// Shown under Signal 1 next to EL Logic. The category string's leading tabs set the group
        /// order in the PropertyGrid.
        /// </summary>
        [Category("\t\t\t\t\t\t\tSignal 1")]
        public override int EL_StopMode { get; set; }

        /// <summary>
        /// ERC 출력신호의 논리방식
        /// </summary>
        [Category("\t\t\t\t\t\t\tSignal 2"), DisplayName("ERC Logic"), Description("ERC Logic을 설정합니다"), TypeConverter(typeof(LogicConverter)), ReadOnly(false), Browsable(true)]
        public virtual int ERC_Logic { get; set; }

        /// <summary>
        /// ERC 출력신호의 사용여부
        /// </summary>
        [Category("\t\t\t\t\t\t\tSignal 2"), DisplayName("Output ERC"), Description("원점복귀 완료시의 ERC 출력 여부를 설정합니다"), TypeConverter(typeof(EnableConverter)), ReadOnly(false), Browsable(true)]
        public virtual int ERC_Out { get; set; }

        /// <summary>
        /// EZ 입력신호의 논리 방식
        /// </summary>
        [Category("\t\t\t\t\t\t\tSignal 2"), DisplayName("EZ Logic"), Description("EZ Logic을 설정합니다"), TypeConverter(typeof(LogicConverter)), ReadOnly(false), Browsable(true)]
        public virtual int EZ_Logic { get; set; }

        /// <summary>
        /// INP 신호 사용 여부
        /// </summary>
        [Category("\t\t\t\t\t\t\tSignal 1")]
        public override int Inposition_Enable { get; set; }

        /// <summary>
        /// INP 신호의 논리 방식
        /// </summary>
        [Category("\t\t\t\t\t\t\tSignal 1"), DisplayName("Inposition Logic"), Description("Inposition Logic을 설정합니다"), TypeConverter(typeof(LogicConverter)), ReadOnly(false), Browsable(true)]
        public virtual int Inposition_Logic { get; set; }

        //LTC
        [Category("\t\t\t\t\t\t\tSignal 2"), DisplayName("LTC Logic"), Description("LTC Logic을 설정합니다"), TypeConverter(typeof(LogicConverter)), ReadOnly(false), Browsable(true)]
        public virtual int LTC_Logic { get; set; }

        /// <summary>
        /// The value is chosen through LTC2SourceConverter, not entered as a raw number.
        /// </summary>
        [Category("\t\t\t\t\t\t\tSignal 2"), DisplayName("LTC2 Source"), Description("LTC2 Source을 설정합니다"), TypeConverter(typeof(LTC2SourceConverter)), ReadOnly(false), Browsable(true)]
        public virtual int LTC2_Source { get; set; }

        /// <summary>
        /// ORG/HmSNR신호 : 지정핀에 입력된다.
        /// </summary>
        public override int ORG_Logic { get; set; }

        /// <summary>
        /// STA 신호 사용시의 이송 동작 방식
        /// </summary>
        [Category("\t\t\t\t\t\t\tSignal 2"), DisplayName("STA Mode"), Description("STA 신호에 따른 동작모드를 설정합니다.\r\n Enable : 동작명령 후 STA신호가 ON이 되면 이송 시작\r\n Disable : 이송 명령 시 이송 시작"), TypeConverter(typeof(EnableConverter)), ReadOnly(false), Browsable(true)]
        public virtual int STA_Mode { get; set; }

        /// <summary>
        /// STA 신호의 트리거 설정
        /// </summary>
        [Category("\t\t\t\t\t\t\tSignal 2"), DisplayName("STA Trigger"), Description("STA 신호가 On이 되는 형태를 설정합니다."), TypeConverter(typeof(StaTriggerConverter)), ReadOnly(false), Browsable(true)]
        public virtual int STA_Trigger { get; set; }

        /// <summary>
        /// STP 신호 사용시의 급정지 방식
        /// </summary>
        [Category("\t\t\t\t\t\t\tSignal 2"), DisplayName("STP Mode"), Description("STP 신호에 따른 동작모드를 설정합니다."), TypeConverter(typeof(StpModeConverter)), ReadOnly(false), Browsable(true)]
        public virtual int STP_Mode { get; set; }

        /// <summary>
        /// CLR 신호사용시 리셋할 카운터 설정
        /// Bit 0 -> Command Counter
        /// Bit 1 -> Feedback Count
        /// Bit 2 -> Deviation Counter
        /// Bit 3 -> General Counter
        /// </summary>
        [Category("\t\t\t\t\t\t\tSignal 2"), DisplayName("CLR Counter"), Description("CLR 신호가 입력되었을 때 Clear할 Counter를 선택합니다.\r\n Bit 0 : Command Counter\r\n Bit 1 : Feedback Count\r\n Bit 2 : Deviation Counter\r\n Bit 3 : General Counter"), TypeConverter(typeof(CmpSourceConverter)), ReadOnly(false), Browsable(true)]
        public virtual int CLR_Counter { get; set; }

        /// <summary>
        /// CLR 입력의 Type 설정
        /// </summary>
        [Category("\t\t\t\t\t\t\tSignal 2"), DisplayName("CLR SignalType"), Description("CLR 신호 형태를 설정합니다."), TypeConverter(typeof(ClearSignalConverter)), ReadOnly(false), Browsable(true)]
        public virtual int CLR_SigType { get; set; }

        /// <summary>
        /// CMP 출력의 펄스폭
        /// </summary>
        [Category("\t\t\t\t\t\t\tSignal 2"), DisplayName("CMP PulseWidth"), Description("CMP 출력의 Pulse 폭을 설정합니다.\r\n 0 : same as command pulse width\r\n 1~ : 1.5us * value"), ReadOnly(false), Browsable(true)]
        public virtual int CMP_PWidth { get; set; }

        /// <summary>
        /// ERC 출력신호의 펄스폭
        /// </summary>
        [Category("\t\t\t\t\t\t\tSignal 2"), DisplayName("ERC OnTime"), Description("ERC 출력 Pulse의 폭을 설정합니다.\r\n 0 : 12us / 1 : 102us / 2 : 409us / 3 : 1.6ms / 4 : 13ms / 5 : 52ms / 6 : 104ms / 7 : Logic Level Output"), ReadOnly(false), Browsable(true)]
        public virtual int ERC_OnTime { get; set; }

        /// <summary>
        /// SVON 출력신호의 논리 방식
        /// </summary>
        [Category("\t\t\t\t\t\t\tSignal 2"), DisplayName("SVON Logic"), Description("Servo-ON 신호의 출력 Logic을 설정합니다"), TypeConverter(typeof(LogicConverter)), ReadOnly(false), Browsable(true)]
        public virtual int SVON_Logic { get; set; }

        /// <summary>
        /// SoftLimit 사용여부  
        /// </summary>
        public override int SoftLimit_Enable { get; set; }

        /// <summary>
        /// Soft Limit -
        /// </summary>
        public override double SoftLimit_N { get; set; }

        /// <summary>
        /// Soft Limit +
        /// </summary>
        public override double SoftLimit_P { get; set; }

        /// <summary>
        /// Soft Limit 검출시의 모터 정지방식
        /// </summary>
        [Browsable(false)]
        public override int SoftLimit_StopMode { get; set; }


        /// <summary>
        /// RingCounter 사용여부
        /// </summary>
        public override int RingCounter_Enable { get; set; }

        /// <summary>
        /// Position displayed as current position(always command position)
        /// </summary>
        [Browsable(false)]
        public override bool RingCounter_AbsMode { get; set; }

        /// <summary>
        /// Ring Counter 모드
        /// </summary>
        [Browsable(false)]
        public override int RingCounter_Direction { get; set; }

        /// <summary>
        /// Ring Counter 해당 위치
        /// </summary>
        public override int RingCounter_Target { get; set; }

        /// <summary>
        /// Ring Counter 최대 갯수
        /// </summary>
        public override int RingCounter_Max { get; set; }

        /// <summary>
        /// Ring Counter 최소 갯수
        /// </summary>
        [Browsable(false)]
        public override int RingCounter_Min { get; set; }

        /// <summary>
        /// cmmHmGetSpeedPattern
        /// </summary>
        public override void GetHomeSpeed()
        {
        }

        /// <summary>
        /// cmmHmSetSpeed
        /// </summary>
        public override void SetHomeSpeed()
        {
        }


        /// <summary>
        /// Encoder(cmmGnSetEncodeMode Method), Interpolation(cmmGnSetInterlockMode Method), 
        /// Feedback(cmmGnSetPosFbkMode Method), Connect(cmmGnSetConnectMode Method)
        /// 제어 모드 
        /// </summary>
        [Category("\t\t\t\t\t\t\t\tMode"), DisplayName("Control Mode"), Description("제어모드를 설정합니다.\r\nOpen : 이송 목표 좌표 기준이 Commandr\nSemiClose : 이송 목표 좌표 기준이 Feedback"), TypeConverter(typeof(PulseControlModeConverter)), ReadOnly(false), Browsable(true)]
        public override int Mode_Control { get; set; }

        /// <summary>
        /// InputRatio
        /// </summary>
        [Category("\t\t\t\t\t\t\t\tMode"), DisplayName("In/Out Ratio"), Description("Input/Output 의 분해능을 설정합니다"), ReadOnly(false), Browsable(true)]
        public virtual double Input_Ratio { get; set; }

        /// <summary>
        /// Encoder Input Mode : A/B Phase, Dir./Pulse
        /// </summary>
        [Category("\t\t\t\t\t\t\t\tMode"), DisplayName("Encoder Input Mode"), Description("Encoder Input Mode를 변경합니다."), TypeConverter(typeof(InputModeConverter)), ReadOnly(false), Browsable(true)]
        public virtual int Input_Mode { get; set; }

        /// <summary>
        /// Inverse 적용여부
        /// </summary>
        [Category("\t\t\t\t\t\t\t\tMode"), DisplayName("Feedback Inverse"), Description("Feedback Positioin의 입력방향을 설정합니다. \r\n   Enable : Inverse 적용"), TypeConverter(typeof(EnableConverter)), ReadOnly(false), Browsable(true)]
        public virtual int Input_IsReverse { get; set; }

        /// <summary>
        /// cmmGnSetPulseMode
        /// </summary>
        [Category("\t\t\t\t\t\t\t\tMode"), DisplayName("Pulse Output Mode"), Description("Pulse Output Mode를 변경합니다."), TypeConverter(typeof(OutputModeConverter)), ReadOnly(false), Browsable(true)]
        public virtual int Output_Mode { get; set; }

        /// <summary>
        /// Encoder에서 실제 모터의 Speed 확인 여부. Servo 에서는 Disable, Pulse에서는 Enable
        /// cmmGnSetVelocityMode
        /// </summary>
        [Category("\t\t\t\t\t\t\t\tMode"), DisplayName("Feedback Speed Check"), Description("실제 모션의 속도를 확인하는 기능 사용 여부를 설정합니다."), TypeConverter(typeof(EnableConverter)), ReadOnly(false), Browsable(true)]
        public virtual int Input_IsSpeedCheck { get; set; }

        /// <summary>
        /// Shown without a TypeConverter, so it is edited as a plain integer with no range check.
        /// </summary>
        [Category("\t\t\t\t\t\t\t\tMode"), DisplayName("Feedback Speed Check Interval"), Description("실제 모션 속도의 확인 주기를 설정합니다."), ReadOnly(false), Browsable(true)]
        public virtual int Input_SpeedCheckInterval { get; set; }

        /// <summary>
        /// 현재 지원 안됨
        /// </summary>
        [Browsable(false)]
        public override int TouchProbe_Edge { get; set; }

        /// <summary>
        /// cmmHmSetOriginMode
        /// </summary>
        [TypeConverter(typeof(PulseHomeModeConverter))]
        public override int Home_Mode { get; set; }

        /// <summary>
        /// GetOriginMode
        /// </summary>
        public override int Home_Direction { get; set; }

        /// <summary>
        /// cmmHmSetOriginMode
        /// </summary>
        public override int Home_EzCount { get; set; }

        /// <summary>
        /// cmmHmSetOriginMode
        /// </summary>
        public override double Home_EscapeDistance { get; set; }

        /// <summary>
        /// GetOriginMode
        /// </summary>
        public override double Home_Offset { get; set; }

        /// <summary>
        /// cmmHmSetOriginMode
        /// </summary>
        public override int Home_PosClrMode { get; set; }

        /// <summary>
        /// cmmHmGetResult
        /// result : SLIDE_HOME_BUSY	= 8
        /// </summary>
        public override int HomeIsBusy { get { return 0; } }

        /// <summary>
        /// 원점 복귀 상태
        /// </summary>
        public override int HomeSuccess { get; set; }


        /// <summary>
        ///  Slave 축으로 동작 설정
        ///  조건 : 모터가 정지인 상태
        /// </summary>
        public override int MasterSlave_Enable { get; set; }

        /// <summary>
        /// MasterAxisID를 설정함
        /// 조건 : GearEnable = 1, 모터가 정지인 상태
        /// </summary>
        public override int MasterSlave_MasterAxisID { get; set; }

        /// <summary>
        /// 반전 여부
        /// </summary>
        public override int MasterSlave_IsInverse { get; set; }

        /// <summary>
        /// 1:N의 비율을 설정함
        /// </summary>
        [Browsable(false)]
        public override double MasterSlave_Ratio { get; set; }



        /// <summary>
        /// torque command vlaue = max torque x 현재값 /1000 (>0)
        /// </summary>
        [Browsable(false)]
        public override int Torque_VelocityLimit { get; set; }

        /// <summary>
        /// torque command vlaue = max torque x 현재값 /1000 (>0)
        /// </summary>
        [Browsable(false)]
        public override double Torque { get; set; }


        /// <summary>
        /// 속도제어시에만 유효
        /// </summary>
        [Browsable(false)]
        public override int Velocity { get; set; }



        // SD
        /// <summary>
        /// Slow Down 사용 여부
        /// </summary>
        [Category("\t\tSD"), DisplayName("SD Enable"), Description("Slow Down 기능의 사용 여부를 설정합니다.\r\nSlowDown : 신호 입력시 정해진 속도로 변속합니다."), TypeConverter(typeof(EnableConverter)), ReadOnly(false), Browsable(true)]
        public virtual int SD_Enable { get; set; }

        /// <summary>
        /// 입력 신호의 논리
        /// </summary>
        [Category("\t\tSD"), DisplayName("SD Logic"), Description("SD 신호의 Logic을 설정합니다"), TypeConverter(typeof(LogicConverter)), ReadOnly(false), Browsable(true)]
        public virtual int SD_Logic { get; set; }

        /// <summary>
        /// 신호가 끝난 후의 기능
        /// </summary>
        [Category("\t\tSD"), DisplayName("SD LatchMode"), Description("신호 입력이 끝난 후 동작 모드를 설정합니다. \r\n  Enable : 현재 속도 유지.\r\n  Disable : 기존 속도로 복귀"), TypeConverter(typeof(EnableConverter)), ReadOnly(false), Browsable(true)]
        public virtual int SD_Latch { get; set; }

        /// <summary>
        /// 신호 ON 후 모션 Mode
        /// </summary>
        [Category("\t\tSD"), DisplayName("SD Mode"), Description("SD 신호에 따른 동작모드를 설정합니다.\r\n Enable : 감속 후 정지\r\n Disable : 초기속도까지 감속"), TypeConverter(typeof(StopModeConverter)), ReadOnly(false), Browsable(true)]
        public virtual int SD_Mode { get; set; }

        /// <summary>
        /// 입력 채널
        /// </summary>
        [Browsable(false)]
        public virtual int SD_Channel { get; set; }

        /// <summary>
        /// 논리 상태. Normal ON 고정
        /// </summary>
        [Browsable(false)]
        public virtual int SD_InvertLogic { get; set; }

        /// <summary>
        /// 신호 Filtering 상태 여부
        /// </summary>
        [Browsable(false)]
        public int SD_FilterCount { get; set; }

        /// <summary>
        /// SD 사용시 적용되는 속도
        /// </summary>
        [Browsable(false)]
        public double SD_Speed { get; set; }

        /// <summary>
        /// Offset Type
        /// </summary>
        [Browsable(false)]
        public int SD_OffsetType { get; set; }

        /// <summary>
        /// Offset Type
        /// </summary>
        [Browsable(false)]
        public double SD_Offset { get; set; }
        /// <summary>
        /// Plain stored value with no editor attributes beyond what the base class sets.
        /// </summary>
        public override double RdpOffset { get; set; }

        //Method
        #region Method

        #region Command

        /// <summary>
        /// cmmSxMove
        /// </summary>
        /// <param name="distance">이동할 상대 위치</param>
        /// <param name="isBlocking"> Blocking(1) or Overlap(0)</param>
        /// <returns>Error Code</returns>
        public override bool SxMove(double distance, int isBlocking)
        {
            // Relative move by distance from the current position. A non-zero isBlocking waits for
            // the move to finish before returning. Every command method stores the board's result
            // in the shared errorCode field and reports success only when it is 0, so a later call
            // overwrites the earlier result.
            errorCode = SafeNativeMethods.cmmSxMove(this.ID, distance, isBlocking);
            Log.Add(new LogInfo(axisName, "cmmSxMove", string.Format("ID : {0}, distance : {1}. isBlocking : {2}", this.ID, distance, isBlocking), errorCode, LogLevel.CMD));
            return errorCode == 0;
        }

        public override bool SxMoveStart(double distance)
        {
            // Starts a relative move and returns at once without waiting. Use SxIsBusy to find out
            // when the move has finished.
            errorCode = SafeNativeMethods.cmmSxMoveStart(this.ID, distance);
            Log.Add(new LogInfo(axisName, "cmmSxMoveStart", string.Format("ID : {0}. distance : {1}", this.ID, distance), errorCode, LogLevel.CMD));
            return errorCode == 0;
        }

        public override bool SxMoveTo(double position, int isBlocking)
        {
            // Absolute move to position, in contrast to the relative SxMove. isBlocking has the
            // same meaning as in SxMove.
            errorCode = SafeNativeMethods.cmmSxMoveTo(this.ID, position, isBlocking);
            Log.Add(new LogInfo(axisName, "cmmSxMoveTo", string.Format("ID : {0}. position : {1}. isBlocking : {2}", this.ID, position, isBlocking), errorCode, LogLevel.CMD));
            return errorCode == 0;
        }

        public override bool SxMoveToStart(double position)
        {
            // Starts an absolute move and returns immediately, without waiting for it to complete.
            errorCode = SafeNativeMethods.cmmSxMoveToStart(this.ID, position);
            Log.Add(new LogInfo(axisName, "cmmSxMoveToStart", string.Format("ID : {0}. Position : {1}", this.ID, position), errorCode, LogLevel.CMD));
            return errorCode == 0;
        }

        public override bool SxVMoveStart(int direction)
        {
            // Starts a continuous move in the given direction. It runs until SxStop or SxStopEmg
            // is called, or until a limit or alarm stops the axis.
            errorCode = SafeNativeMethods.cmmSxVMoveStart(this.ID, direction);
            Log.Add(new LogInfo(axisName, "cmmSxVMoveStart", string.Format("ID : {0}. direction : {1}", this.ID, direction), errorCode, LogLevel.CMD));
            return errorCode == 0;
        }

        public override bool SxStop(int isWaitComplete)
        {
            // The third argument is always 0, so the stop never blocks on its own. Waiting depends
            // only on isWaitComplete, and the log text records the fixed 0.
            errorCode = SafeNativeMethods.cmmSxStop(this.ID, isWaitComplete, 0);
            Log.Add(new LogInfo(axisName, "cmmSxStop", string.Format("ID : {0}. waitCompt : {1}. isBlocking : 0", this.ID, isWaitComplete), errorCode, LogLevel.CMD));
            return errorCode == 0;
        }

        public override bool SxStopEmg()
        {
            // Emergency stop with no wait argument. Unlike SxStop, it takes no completion or
            // blocking options.
            errorCode = SafeNativeMethods.cmmSxStopEmg(this.ID);
            Log.Add(new LogInfo(axisName, "cmmSxStopEmg", string.Format("ID : {0}", this.ID), errorCode, LogLevel.CMD));
            return errorCode == 0;
        }

        public override bool SxIsBusy()
        {
            // isDone is filled by the board through the ref argument. The method returns true
            // while isDone is 0, so "busy" means "not done". The return value ignores errorCode:
            // if the call fails, the result rests on whatever isDone already held.
            errorCode = SafeNativeMethods.cmmSxIsDone(this.ID, ref isDone);
            // This poll is logged at LogLevel.ALL, not CMD, because it is typically called
            // repeatedly in wait loops and would otherwise flood the command log.
            Log.Add(new LogInfo(axisName, "cmmSxIsDone", string.Format("ID : {0}. isDone : {1}", this.ID, isDone), errorCode, LogLevel.ALL));
            return isDone == 0;
        }

        #endregion
        #region ESP100
        /// <summary>
        /// cmmOverrideSpeedSet
        /// </summary>
        public override bool OverrideSpeed()
        {
            // Only the axis ID is passed. The new speed is taken from whatever speed setting the
            // board currently holds. The log entry uses the overload without a separate
            // function-name argument, so the text is built into one string.
            errorCode = SafeNativeMethods.cmmOverrideSpeedSet(this.ID);
            Log.Add(new LogInfo(axisName, string.Format("ID : {0}. cemOverrideSpeedSet", this.ID), errorCode, LogLevel.CMD));
            return errorCode == 0;
        }
        #endregion
        #region Error Handling
        /// <summary>
        /// cmmGnSetAlarmRes
        /// </summary>
        public override void ResetAlarm()
        {
            // Pulses the alarm-reset output: the line is driven active (1), held for 100 ms, then
            // released (0). The drive reads the reset from this pulse, so the hold and the release
            // must both run in this order. Leaving out the second call keeps the reset line
            // asserted. Only the error code of the release call is kept in errorCode, so a failure
            // of the first call is logged but not returned.
            errorCode = SafeNativeMethods.cmmGnSetAlarmRes(this.ID, 1);
            Log.Add(new LogInfo(axisName, "cmmGnSetAlarmRes", string.Format("ID : {0}. isReset : 1", this.ID), errorCode, LogLevel.CMD));
            // Blocks the calling thread for 100 ms so the reset signal stays active long enough to
            // be seen. Calling this from the UI thread freezes the form for that time.
            System.Threading.Thread.Sleep(100);
            errorCode = SafeNativeMethods.cmmGnSetAlarmRes(this.ID, 0);
            Log.Add(new LogInfo(axisName, "cmmGnSetAlarmRes", string.Format("ID : {0}. isReset : 0", this.ID), errorCode, LogLevel.CMD));
        }
        #endregion



        #region Home

        public override void HomeMove(int direction, int isBlocking)
        {
            // Homing failures that throw are caught and logged only, and the return type is void.
            // Callers cannot tell from this method whether homing started. They must check
            // HomeSuccess or the log.
            try
            {
                // Unlike the Sx commands, the ID is not written into the log text. The axis is
                // identified only by axisName.
                errorCode = SafeNativeMethods.cmmHomeMove(ID, direction, isBlocking);
                Log.Add(new LogInfo(axisName, "cmmHomeMove", string.Format("direction = {0}. isBlocking = {1}", direction, isBlocking), errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(axisName, "HomeMove", e));
            }
        }
        public override void HomeMoveStart(int direction)
        {
            try
            {
                // Uses a local error code, so the shared errorCode field keeps the result of the
                // previous command.
                int _errorCode = 0;
                _errorCode = SafeNativeMethods.cmmHomeMoveStart(ID, direction);
                Log.Add(new LogInfo(axisName, "cmmHomeMoveStart", string.Format("direction = {0}", direction), _errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(axisName, "HomeMoveStart", e));
            }
        }
        #endregion
        #endregion

    }
}
