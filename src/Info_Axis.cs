/*
 * Holds the shared state and property surface of one motion axis, with device-specific reading and
 * writing left to abstract members that subclasses implement. The constructor records the device
 * type, builds a default display name from the axis ID, calls the subclass's Init, and for any ID
 * other than -1 reads the speed and home-speed patterns from the device and copies them into the
 * app-side arrays. Most settings are kept in two-element arrays, and browsable properties expose
 * them in a property grid under tab-prefixed categories. Speed property setters store one slot of
 * axisSpeed and then push the whole pattern back through SetSpeedPattern.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using ElvaVia;
using System.ComponentModel;

namespace ElvaVia
{
  /// <summary>
  /// Abstract base for one axis: subclasses supply Init, the speed and home-speed transfer methods,
  /// every abstract property and the motion commands, and may override DisposeItem to release their
  /// own resources.
  /// </summary>
  [Serializable]
  public abstract class Info_Axis : IDisposable, iSoftLimit, iMasterSlave, iRingCounter, ID
  {
    #region Device Type & Init
    /// <summary>
    /// Read-only after construction; it is copied from motInfo.devInfo.DeviceType in the
    /// constructor and chooses the name prefix and how Index is resolved.
    /// </summary>
    protected readonly DevType deviceType;
    /// <summary>
    /// Called from the base constructor, so it runs after derived field initializers but before any
    /// derived constructor body; an override can only rely on state set by initializers or by this
    /// constructor.
    /// </summary>
    protected abstract void Init();
    #endregion

    protected string axisName;
    /// <summary>
    /// Passed by ref to the native slave-index lookup in Index, so reading Index on an EtherCAT
    /// axis can overwrite this value.
    /// </summary>
    public int errorCode = 0;
    protected int mioState = 0;
    public int connectState = 0;

    /// <summary>
    /// Two-slot arrays used throughout the class; the constants cur = 0 and prv = 1 below name
    /// those two indices.
    /// </summary>
    public bool[] servoOnState = new bool[2];
    public int[] motorState = new int[2];

    public bool isRepeat = false;
    public int repeatInterval = 500;
    public int repeatCount = 0;
    public bool isTimeMode = false;
    public int isDone;

    #region Speed Parameter
    public int appSpeedMode;
    public int axisSpeedMode;
    /// <summary>
    /// axisSpeed holds the values the speed properties read and write, while appSpeed is a separate
    /// six-slot copy taken from axisSpeed in the constructor; changing one later does not change
    /// the other.
    /// </summary>
    public double[] appSpeed = new double[6];
    public double[] axisSpeed = new double[6];
    public int[] originSpeed = new int[3];
    /// <summary>
    /// Both slots start at 1.0; isApplyRatioChange starts true and isSpeedChanging starts false.
    /// </summary>
    public double[] speedRatio = new double[2] { 1.0, 1.0 };
    public bool isApplyRatioChange = true;
    public bool isSpeedChanging = false;
    /// <summary>
    /// Transfer methods implemented per device; the constructor calls GetSpeedPattern and then
    /// reads axisSpeedMode and axisSpeed, so an override must fill those fields.
    /// </summary>
    public abstract void GetSpeedPattern();
    public abstract void SetSpeedPattern();
    public abstract void SetSpeedRatio(double ratio);
    public abstract void GetSpeedPattern_T();
    public abstract void SetSpeedPattern_T();
    #endregion

    #region Home Parameter
    protected int velocity = 0;
    protected int homeIsBusy = 0;
    public int targetVelocity = 0;

    protected int homeSuccess = 0;

    /// <summary>
    /// Three-slot home speed sets: the axis* arrays are filled by GetHomeSpeed, and the app* arrays
    /// receive a copy of them, slot by slot, in the constructor.
    /// </summary>
    public int[] axisHomeSpeedMode = new int[3];
    public double[] axisHomeWorkSpeed = new double[3];
    public double[] axisHomeAccSpeed = new double[3];
    public double[] axisHomeDecSpeed = new double[3];

    public int[] appHomeSpeedMode = new int[3];
    public double[] appHomeWorkSpeed = new double[3];
    public double[] appHomeAccSpeed = new double[3];
    public double[] appHomeDecSpeed = new double[3];

    public int[] originHomeSpeed = new int[4];
    public double[] homeSpeedRatio = new double[2] { 1.0, 1.0 };
    public bool isApplyHomeRatioChange = true;
    public bool isHomeSpeedChanging = false;
    public abstract void GetHomeSpeed();
    public abstract void SetHomeSpeed();

    protected int[] home_Mode = new int[2];
    protected int[] home_PosClrMode = new int[2];
    protected int[] home_Direction = new int[2];
    protected int[] home_EzCount = new int[2];
    protected double[] home_Offset = new double[2];
    protected double[] home_EscapeDistance = new double[2];

    protected int[] touchProbeEdge = new int[2];
    public byte[] touchProbeValue = new byte[2];
    #endregion

    #region Position
    protected double commandPosition = 0.0;
    protected double feedbackPosition = 0.0;

    protected double commandPosition_Motor = 0.0;
    protected double feedbackPosition_Motor = 0.0;
    protected double commandPosition_preCorr = 0.0;
    protected double feedbackPosition_preCorr = 0.0;

    protected int commandCount = 0;
    protected int feedbackCount = 0;

    protected int commandCount_Motor = 0;
    protected int feedbackCount_Motor = 0;
    protected int commandCount_preCorr = 0;
    protected int feedbackCount_preCorr = 0;
    #endregion

    #region Speed
    protected double commandSpeed = 0.0;
    protected double feedbackSpeed = 0.0;
    #endregion

    #region Torque
    protected double torque = 0.0;
    public double targetTorque = 0.0;

    #endregion

    #region Misc - Mode
    /// <summary>
    /// Both slots start as Mode_Absolute.Relative, stored as its integer value.
    /// </summary>
    protected int[] mode_Absolute = new int[2] { (int)Mode_Absolute.Relative, (int)Mode_Absolute.Relative };
    protected int[] mode_Control = new int[2];

    protected int[] torque_Limit_Enable = new int[2] { 0, 0 };
    protected int[] torque_LimitN = new int[2];
    protected int[] torque_LimitP = new int[2];
    protected int[] torque_VelocityLimit = new int[2];

    protected int[] mode_Input = new int[2];
    protected int[] mode_Output = new int[2];
    protected double[] inoutRatio = new double[2] { 1.0, 1.0 };
    protected int[] isReverse = new int[2] { 0, 0 };
    /// <summary>
    /// Both slots start with the check set to 1 and an interval of 50.
    /// </summary>
    protected int[] isFeedbackSpeedCheck = new int[2] { 1, 1 };
    protected int[] feedbackSpeedCheckInterval = new int[2] { 50, 50 };
    #endregion

    #region IOItem
    #region RingCounter
    protected int ringCounter_Target;
    #endregion
    #region MasterSlave
    protected int masterSlave_IsInverse = 0;
    #endregion
    #endregion

    public int interruptMask = 0;
    public int interruptMaskSetup = 0;

    #region OutPDO & InPDO
    public dynamic outPDO;
    public dynamic inPDO;
    #endregion

    #region Parameter List
    public List<ParamData> paramList;
    #endregion

    /// <summary>
    /// Names for index 1 and index 0; every two-element array in this class has exactly those two
    /// slots.
    /// </summary>
    protected const int prv = 1;
    protected const int cur = 0;

    #region Unit & Range
    #region Distance & Position
    /// <summary>
    /// Defaults: distance range -100000 to 100000, position0 at 0, position1 and position2 at
    /// 100000; the properties below read and write these fields directly with no checks.
    /// </summary>
    protected double distance0 = -100000.0;
    protected double distance1 = 100000.0;
    protected double position0 = 0;
    protected double position1 = 100000;
    protected double position2 = 100000;
    [Browsable(false)]
    public List<double> OrgPosList = new List<double>() { 0.0, 0.0, 0.0, 0.0 };
    [Browsable(false)]
    public double Distance0
    {
      get { return distance0; }
      set { distance0 = value; }
    }
    [Browsable(false)]
    public double Distance1
    {
      get { return distance1; }
      set { distance1 = value; }
    }
    [Browsable(false)]
    public double Position0
    {
      get { return position0; }
      set { position0 = value; }
    }
    [Browsable(false)]
    public double Position1
    {
      get { return position1; }
      set { position1 = value; }
    }
    [Browsable(false)]
    public double Position2
    {
      get { return position2; }
      set { position2 = value; }
    }
    protected double[] unitDistance = new double[2] { 1.0, 1.0 };
    protected double[] unitSpeed = new double[2] { 1.0, 1.0 };
    #endregion

    protected int[] softLimit_Enable = new int[2];
    protected int[] softLimit_StopMode = new int[2];
    /// <summary>
    /// Both limits start at int.MinValue, widened to double.
    /// </summary>
    protected double[] softLimit_N = new double[2] { int.MinValue, int.MinValue };
    protected double[] softLimit_P = new double[2] { int.MinValue, int.MinValue };

    protected int[] ringCounter_Enable = new int[2];
    protected int[] ringCounter_Min = new int[2];
    /// <summary>
    /// Ring counter range starts at 0 to 100000 in both slots.
    /// </summary>
    protected int[] ringCounter_Max = new int[2] { 100000, 100000 };
    protected int[] ringCounter_Direction = new int[2];
    protected bool[] ringCounter_AbsMode = new bool[2];
    #region Misc - Logic & Mode
    protected int[] logic_Alarm = new int[2];
    protected int[] mode_Alarm = new int[2];

    protected int[] mode_ServoOffMove = new int[2];

    protected int[] logic_CMP = new int[2];

    protected int[] logic_DR = new int[2];

    protected int[] logic_NEL = new int[2];
    protected int[] logic_PEL = new int[2];
    protected int[] mode_EL = new int[2];

    protected int[] logic_ERC = new int[2];
    protected int[] out_ERC = new int[2];

    protected int[] logic_EZ = new int[2];

    protected int[] enable_INP = new int[2];
    protected int[] logic_INP = new int[2];

    protected int[] logic_LTC = new int[2];
    protected int[] source_LTC2 = new int[2];

    protected int[] logic_ORG = new int[2];
    #endregion
    #region Misc - Sensor
    protected int[] sd_Enable = new int[2];
    protected int[] sd_Logic = new int[2];
    protected int[] sd_Latch = new int[2];
    protected int[] sd_Mode = new int[2];
    #endregion
    #region Misc - Common & Normal
    protected int[] mode_STA = new int[2];
    protected int[] trigger_STA = new int[2];
    protected int[] mode_STP = new int[2];

    protected int[] counter_CLR = new int[2];
    protected int[] sigType_CLR = new int[2];

    protected int[] pWidth_CMP = new int[2];

    protected int[] onTime_ERC = new int[2];

    protected int[] logic_SVON = new int[2];
    #endregion
    #region Misc - Mode Detail
    protected int[] filter_Enable = new int[2];
    protected int[] filter_Enable_Enc = new int[2];
    protected int[] filter_Enable_PAPB = new int[2];

    protected int[] ignore_NEL = new int[2];
    protected int[] ignore_PEL = new int[2];
    protected int[] type_NEL = new int[2] { 0, 0 };
    protected int[] type_PEL = new int[2] { 0, 0 };
    #endregion

    #region Misc - Inposition & Positioncorrection & LoopCounter
    protected bool[] masterInposition_Enable = new bool[2];
    protected double[] masterInposition_Range = new double[2];
    protected bool[] enable_PosCorrection = new bool[2];
    #endregion
    #region Misc - MasterSlave
    protected int[] masterSlave_Enable = new int[2];
    public int[] masterSlave_MasterAxisID = new int[2];
    protected double[] masterSlave_Ratio = new double[2];
    #endregion
    #region Misc - Synchonization
    /// <summary>
    /// Slot 0 starts with sync disabled and zero values, slot 1 with sync enabled and -1 in the
    /// reference axis, type, method and position.
    /// </summary>
    protected bool[] sync_Enable = new bool[2] { false, true };

    protected int[] sync_RefAxis = new int[2] { 0, -1 };
    protected int[] sync_Type = new int[2] { 0, -1 };
    protected int[] sync_Method = new int[2] { 0, -1 };

    protected double[] sync_Position = new double[2] { 0.0, -1 };
    #endregion
    #region Misc - Rdp
    /// <summary>
    /// Slot 0 starts at 0.0 and slot 1 at -1.0.
    /// </summary>
    protected double[] rdpOffset = new double[2] { 0.0, -1.0 };
    #endregion
    #endregion

    public bool canInPdo = false;
    public bool canOutPdo = false;

    public bool isParamRead = false;
    public bool isParamLoad = false;
    protected int tempInt = 0;
    protected int tempServoOn;

    private bool isVisible = true;
    public bool isSelected = false;
    public bool isLmInclude = false;

    /// <summary>
    /// info supplies axisID, axisIndex and axisOffset, and motInfo supplies the device type and the
    /// ID passed to the EtherCAT lookup; both are set in the constructor and are not null-checked
    /// anywhere in this class.
    /// </summary>
    public AInfo info;
    public Info_Mot motInfo;
    /// <summary>
    /// Order matters: info must be stored before the ID getter is used, and Init must run before
    /// the speed reads so the subclass is ready to talk to the device.
    /// </summary>
    public Info_Axis(Info_Mot motInfo, AInfo info)
    {
      deviceType = motInfo.devInfo.DeviceType;
      this.motInfo = motInfo;
      this.info = info;

      string id = string.Empty;
      // With decimal IDs on and the hex option also on, ID 26 gives "26 (1A)"; with decimal off it
      // gives "1A" alone.
      if (AppState.isAxisNameDecID)
      {
        id = string.Format("{0}", ID);
        if (AppState.isAxisNameHexaID) id += string.Format(" ({0:X})", ID);
      }
      else
      {
        id = string.Format("{0:X}", ID);
      }
      // Relies on the DevType declaration order: any device type that sorts below EtherCAT gets
      // the "Axis" prefix, and EtherCAT and later types get "Channel". Going through the AxisName
      // setter also raises NameChangeEvent, which has no subscribers yet at this point.
      AxisName = string.Format("{0} {1}", (int)deviceType < (int)DevType.EtherCAT ? "Axis " : "Channel ", id);
      
      Init();
      // An ID of -1 skips every device read, so the speed and home-speed arrays keep their zero
      // defaults.
      if (ID != -1)
      {
        GetSpeedPattern();
        appSpeedMode = axisSpeedMode;
        // Copies element by element, so appSpeed remains a separate array from axisSpeed.
        for (int ii = 0; ii < axisSpeed.Length; ii++) appSpeed[ii] = axisSpeed[ii];

        GetHomeSpeed();
        // The fixed bound of 3 matches the length of all eight home speed arrays.
        for (int ii = 0; ii < 3; ii++)
        {
          appHomeSpeedMode[ii] = axisHomeSpeedMode[ii];

          appHomeWorkSpeed[ii] = axisHomeWorkSpeed[ii];
          appHomeAccSpeed[ii] = axisHomeAccSpeed[ii];
          appHomeDecSpeed[ii] = axisHomeDecSpeed[ii];
        }
      }
    }
    #region IDisposable Members
    /// <summary>
    /// Finalizer path: passes false, so DisposeItem is skipped and only the disposed flag is set.
    /// </summary>
    ~Info_Axis()
    {
      Dispose(false);
    }
    public void Dispose()
    {
      Dispose(true);
      // Once disposed explicitly, the finalizer is not run, so DisposeItem cannot run a second
      // time from it.
      GC.SuppressFinalize(this);
    }
    protected void Dispose(bool disposing)
    {
      // Repeated calls return here, so DisposeItem runs at most once per instance.
      if (disposed) return;

      if (disposing)
      {
        DisposeItem();
      }
      disposed = true;
    }
    /// <summary>
    /// Empty by default; subclasses override it to release what they own, and it is called only
    /// from Dispose().
    /// </summary>
    protected virtual void DisposeItem() { }
    private bool disposed = false;
    #endregion
    #region Speed
    /// <summary>
    /// Each leading tab sorts before letters, so categories with more tabs appear earlier when the
    /// grid orders categories by name; the Korean descriptions are the tooltip text shown in the
    /// grid.
    /// </summary>
    [Category("\tSpeed")]
    [DisplayName("SpeedMode")]
    [Description("SpeedMode를 설정합니다.")]
    [TypeConverter(typeof(SpeedModeConverter))]
    [ReadOnly(false), Browsable(true)]
    public int SpeedMode
    {
      get { return axisSpeedMode; }
      // Every speed setter changes only its own field or slot and then sends the full pattern
      // through SetSpeedPattern, so one edit writes all six values back to the device.
      set { axisSpeedMode = value; SetSpeedPattern(); }
    }

    [Category("\tSpeed")]
    [DisplayName("WorkSpeed")]
    [Description("정속구간의 속도를 설정합니다.")]
    [ReadOnly(false), Browsable(true)]
    public double WorkSpeed
    {
      // Getters return the cached axisSpeed slot chosen by the SpdMds_S value; they do not read
      // the device, so they only reflect the last GetSpeedPattern or local set.
      get { return axisSpeed[(int)SpdMds_S.WorkSpeed]; }
      set { axisSpeed[(int)SpdMds_S.WorkSpeed] = value; SetSpeedPattern(); }
    }

    [Category("\tSpeed")]
    [DisplayName("Accel")]
    [Description("가속도를 설정합니다.")]
    [ReadOnly(false), Browsable(true)]
    public double Accel
    {
      get { return axisSpeed[(int)SpdMds_S.Accel]; }
      set { axisSpeed[(int)SpdMds_S.Accel] = value; SetSpeedPattern(); }
    }

    [Category("\tSpeed")]
    [DisplayName("Decel")]
    [Description("감속도를 설정합니다.")]
    [ReadOnly(false), Browsable(true)]
    public double Decel
    {
      get { return axisSpeed[(int)SpdMds_S.Decel]; }
      set { axisSpeed[(int)SpdMds_S.Decel] = value; SetSpeedPattern(); }
    }

    [Category("\tSpeed")]
    [DisplayName("InitSpeed")]
    [Description("초기속도를 설정합니다.")]
    [ReadOnly(false), Browsable(true)]
    public virtual double InitSpeed
    {
      // Virtual, so a device type can change how the initial and end speed slots are reached.
      get { return axisSpeed[(int)SpdMds_S.InitialSpeed]; }
      set { axisSpeed[(int)SpdMds_S.InitialSpeed] = value; SetSpeedPattern(); }
    }

    [Category("\tSpeed")]
    [DisplayName("EndSpeed")]
    [Description("종료속도를 설정합니다.")]
    public virtual double End
    {
      get { return axisSpeed[(int)SpdMds_S.End]; }
      set { axisSpeed[(int)SpdMds_S.End] = value; SetSpeedPattern(); }
    }

    [Category("\tSpeed")]
    [DisplayName("MaxSpeed")]
    [Description("최대속도를 설정합니다.")]
    [ReadOnly(false), Browsable(true)]
    public abstract double MaxSpeed { get; set; }

    [Category("\tSpeed")]
    [DisplayName("MinSpeed")]
    [Description("최저속도를 설정합니다.")]
    [ReadOnly(false), Browsable(true)]
    public abstract double MinSpeed { get; }

    #endregion



    #region Axis
    #region Status
    /// <summary>
    /// Hidden from the grid; these status members are live state, not settings.
    /// </summary>
    [Browsable(false)]
    public abstract bool IsServoOn { get; set; }

    [Browsable(false)]
    public abstract int MioState { get; }
    [Browsable(false)]
    public abstract int MotorState { get; }
    #endregion
    #region Units
    /// <summary>
    /// Unit values take part in XML serialization as elements, while the Browsable(false) position
    /// and status members are only hidden from the property grid.
    /// </summary>
    [Category("\t\t\t\t\t\t\t\t\tUnit")]
    [DisplayName("Unit Distance")]
    [Description("단위당 이송량을 설정합니다.")]
    [ReadOnly(false), Browsable(true)]
    [System.Xml.Serialization.XmlElement()]
    public abstract double UnitDistance { get; set; }

    [Category("\t\t\t\t\t\t\t\t\tUnit")]
    [DisplayName("Unit Speed")]
    [Description("단위당 속도를 설정합니다.")]
    [ReadOnly(false), Browsable(true)]
    [System.Xml.Serialization.XmlElement()]
    public abstract double UnitSpeed { get; set; }
    #endregion
    #region Position & Speed
    [Browsable(false)]
    public abstract double CommandPosition { get; set; }
    [Browsable(false)]
    public abstract double FeedbackPosition { get; set; }
    [Browsable(false)]
    public abstract int CommandCount { get; set; }
    [Browsable(false)]
    public abstract int FeedbackCount { get; set; }

    [Browsable(false)]
    public abstract double CommandSpeed { get; }
    [Browsable(false)]
    public abstract double FeedbackSpeed { get; }
    #endregion
    #region MotionIO
    /// <summary>
    /// The Converter types control how these integer settings are shown and chosen in the grid.
    /// </summary>
    [Category("\t\t\t\t\t\t\tMotionIO")]
    [DisplayName("EL(-) Logic")]
    [Description("External Limit(Negative)의 Logic을 설정합니다")]
    [TypeConverter(typeof(LogicConverter))]
    [ReadOnly(false), Browsable(true)]
    public abstract int EL_N_Logic { get; set; }

    [Category("\t\t\t\t\t\t\tMotionIO")]
    [DisplayName("EL(+) Logic")]
    [Description("External Limit(Positive)의 Logic을 설정합니다")]
    [TypeConverter(typeof(LogicConverter))]
    [ReadOnly(false), Browsable(true)]
    public abstract int EL_P_Logic { get; set; }

    [Category("\t\t\t\t\t\t\tMotionIO")]
    [DisplayName("Origin Logic")]
    [Description("Origin 센서의 Logic을 설정합니다")]
    [TypeConverter(typeof(LogicConverter))]
    [ReadOnly(false), Browsable(true)]
    public abstract int ORG_Logic { get; set; }
    #endregion
    #region SoftLimit
    [Category("\t\t\t\t\t\tSoftLimit")]
    [DisplayName("SoftLimit Enable")]
    [Description("SoftLimit 사용 여부를 설정합니다.")]
    [TypeConverter(typeof(EnableConverter))]
    [ReadOnly(false), Browsable(true)]
    public abstract int SoftLimit_Enable { get; set; }

    [Category("\t\t\t\t\t\tSoftLimit")]
    [DisplayName("SoftLimit StopMode")]
    [Description("Software Limit 감지 시 정지모드를 설정합니다.")]
    [ReadOnly(false), Browsable(true)]
    public abstract int SoftLimit_StopMode { get; set; }

    [Category("\t\t\t\t\t\tSoftLimit")]
    [DisplayName("SoftLimit Value(-)")]
    [Description("SoftLimit 사용시 Limit(Negative) 값을 설정합니다.")]
    [ReadOnly(false), Browsable(true)]
    public abstract double SoftLimit_N { get; set; }

    [Category("\t\t\t\t\t\tSoftLimit")]
    [DisplayName("SoftLimit Value(+)")]
    [Description("SoftLimit 사용시 Limit(Positive) 값을 설정합니다.")]
    [ReadOnly(false), Browsable(true)]
    public abstract double SoftLimit_P { get; set; }
    #endregion
    #region RingCounter
    [Category("\t\t\t\t\tRingCounter")]
    [DisplayName("RingCounter Enable")]
    [Description("RingCounter 사용 여부를 설정합니다.")]
    [TypeConverter(typeof(EnableConverter))]
    [ReadOnly(false), Browsable(true)]
    public abstract int RingCounter_Enable { get; set; }

    [Category("\t\t\t\t\tRingCounter")]
    [DisplayName("RingCounter AbsoluteMode")]
    [Description("엔코더가 절대치 모터이며, 자체적으로 Feedback Position을 클리어 하는 타입인 경우 AbsoluteMode로 설정합니다.")]
    [ReadOnly(false), Browsable(true)]
    public abstract bool RingCounter_AbsMode { get; set; }

    [Category("\t\t\t\t\tRingCounter")]
    [DisplayName("RingCounter Direction")]
    [Description(
      "RingCounter 적용 중 이송 명령시 이송 방향을 설정합니다.\r\n" +
      "   Near : 목표위치와 가까운 방향으로 이송합니다.\r\n" +
      "   Far : 목표위치와 먼 방향으로 이송합니다.")]
    [TypeConverter(typeof(RingDirConverter))]
    [ReadOnly(false), Browsable(true)]
    public abstract int RingCounter_Direction { get; set; }

    [Category("\t\t\t\t\tRingCounter")]
    [DisplayName("RingCounter Target")]
    [Description("RingCounter 대상 카운터를 설정합니다..")]
    [TypeConverter(typeof(TargetConverter))]
    [ReadOnly(false), Browsable(true)]
    public abstract int RingCounter_Target { get; set; }

    [Category("\t\t\t\t\tRingCounter")]
    [DisplayName("RingCounter Maximum")]
    [Description("RingCounter 최대값을 설정합니다.")]
    [ReadOnly(false), Browsable(true)]
    public abstract int RingCounter_Max { get; set; }

    [Category("\t\t\t\t\tRingCounter")]
    [DisplayName("RingCounter Minimum")]
    [Description("RingCounter 최소값을 설정합니다.")]
    [ReadOnly(false), Browsable(true)]
    public abstract int RingCounter_Min { get; set; }
    #endregion
    #region Mode
    [Category("\t\t\t\t\tMode")]
    [DisplayName("Alarm Stop Mode")]
    [Description("알람 감지 시 정지모드를 설정합니다.")]
    [TypeConverter(typeof(StopModeConverter))]
    [ReadOnly(false), Browsable(true)]
    public abstract int Alarm_StopMode { get; set; }

    [Category("\t\t\t\t\tMode")]
    [DisplayName("ServoOFF Move Mode")]
    [Description("서보 OFF 상태에서의 이송 허용 모드.")]
    [TypeConverter(typeof(EnableConverter))]
    [ReadOnly(false), Browsable(true)]
    public abstract int ServoOffMoveMode { get; set; }

    [Category("\t\t\t\t\tMode")]
    [DisplayName("EL Stop Mode")]
    [Description("EL 감지시 정지모드를 설정합니다.")]
    [TypeConverter(typeof(StopModeConverter))]
    [ReadOnly(false), Browsable(true)]
    public abstract int EL_StopMode { get; set; }

    [Category("\t\t\t\t\tMode")]
    [DisplayName("Inposition Enable")]
    [Description("Inposition의 사용 여부를 설정합니다")]
    [TypeConverter(typeof(EnableConverter))]
    [ReadOnly(false), Browsable(true)]
    public abstract int Inposition_Enable { get; set; }

    [Category("\t\t\t\t\tMode")]
    [DisplayName("Control Mode")]
    [Description("제어 모드를 설정합니다.")]
    [TypeConverter(typeof(ControlModeConverter))]
    [ReadOnly(false), Browsable(true)]
    public abstract int Mode_Control { get; set; }

    #endregion
    #region HomeReturn
    [Category("HomeReturn")]
    [DisplayName("HomeMode")]
    [Description("홈복귀 모드를 설정합니다.")]
    [ReadOnly(false), Browsable(true)]
    public abstract int Home_Mode { get; set; }

    [Category("HomeReturn")]
    [DisplayName("HomeDirection")]
    [Description("홈복귀 방향을 설정합니다.")]
    [TypeConverter(typeof(DirectionConverter))]
    [ReadOnly(false), Browsable(true)]
    public abstract int Home_Direction { get; set; }

    [Category("HomeReturn")]
    [DisplayName("EZ Count")]
    [Description("EZ Count 를 설정합니다.")]
    [ReadOnly(false), Browsable(true)]
    public abstract int Home_EzCount { get; set; }

    [Category("HomeReturn")]
    [DisplayName("EscapeDistance")]
    [Description("홈복귀 시작 시 원점 신호가 들어와 있는 경우 적용되는 탈출 거리를 설정합니다..")]
    [ReadOnly(false), Browsable(true)]
    public abstract double Home_EscapeDistance { get; set; }

    [Category("HomeReturn")]
    [DisplayName("OffsetDistance")]
    [Description("홈복귀 완료 후 적용되는 추가 이송 거리를 설정합니다.")]
    [ReadOnly(false), Browsable(true)]
    public abstract double Home_Offset { get; set; }

    [Category("HomeReturn")]
    [DisplayName("PositionClearMode")]
    [Description("홈복귀 완료 시 실행되는 위치 초기화 모드를 설정합니다.")]
    [TypeConverter(typeof(HomePosClrModeConverter))]
    [ReadOnly(false), Browsable(true)]
    public abstract int Home_PosClrMode { get; set; }

    [Category("HomeReturn")]
    [DisplayName("TouchProbeEdge")]
    [Description("TouchProbeEdge를 설정합니다.")]
    [TypeConverter(typeof(EdgeConverter))]
    [ReadOnly(false), Browsable(true)]
    public abstract int TouchProbe_Edge { get; set; }

    /// <summary>
    /// Only a getter, because the home-busy state is reported by the device and not set by the
    /// user.
    /// </summary>
    [Browsable(false)]
    public abstract int HomeIsBusy { get; }
    [Browsable(false)]
    public abstract int HomeSuccess { get; set; }
    #endregion
    #region MasterSlave
    [Category("\t\t\t\tMasterSlave")]
    [DisplayName("MasterSlave Enable")]
    [Description("MasterSlave 사용 여부를 설정합니다.")]
    [TypeConverter(typeof(EnableConverter))]
    [ReadOnly(false), Browsable(true)]
    public abstract int MasterSlave_Enable { get; set; }

    [Category("\t\t\t\tMasterSlave")]
    [DisplayName("Master Axis")]
    [Description("MasterAxis 를 확인합니다.")]
    [TypeConverter(typeof(AxisIndexConverter))]
    [ReadOnly(false), Browsable(true)]
    public abstract int MasterSlave_MasterAxisID { get; set; }

    [Category("\t\t\t\tMasterSlave")]
    [DisplayName("IsInverse")]
    [Description("slave 축의 구동방향을 설정합니다.")]
    [TypeConverter(typeof(EnableConverter))]
    [ReadOnly(false), Browsable(true)]
    public abstract int MasterSlave_IsInverse { get; set; }

    [Category("\t\t\t\tMasterSlave")]
    [DisplayName("Ratio")]
    [Description("Master 축과 slave 축의 이송 비율을 설정합니다.")]
    [ReadOnly(false), Browsable(true)]
    public abstract double MasterSlave_Ratio { get; set; }
    #endregion
    #region Torque
    [Category("\t\t\t\t\tMode")]
    [DisplayName("TorqueVelocityLimit")]
    [Description("토크모드 사용 시 속도제한값을 설정합니다.")]
    [ReadOnly(false), Browsable(true)]
    public abstract int Torque_VelocityLimit { get; set; }

    [Browsable(false)]
    public abstract double Torque { get; set; }

    [Browsable(false)]
    public abstract int Velocity { get; set; }
    #endregion
    #region ETC
    [Category("ETC")]
    [DisplayName("RDP Offset")]
    [Description("Ramping Down Point(감속 시작 시점)를 Offset으로 설정합니다.\r\n 0으로 설정시 Disable 됩니다.")]
    [ReadOnly(false), Browsable(true)]
    public abstract double RdpOffset { get; set; }
    #endregion
    #endregion

    #region Member:Public Motion Function
    /// <summary>
    /// Blocking is an int flag rather than a bool; the Start variants take no flag, and the
    /// direction arguments are also ints.
    /// </summary>
    public abstract bool SxMove(double distance, int isBlocking);
    public abstract bool SxMoveStart(double distance);
    public abstract bool SxMoveTo(double position, int isBlocking);
    public abstract bool SxMoveToStart(double position);
    public abstract bool SxVMoveStart(int direction);
    public abstract bool SxStop(int isWaitComplete);
    public abstract bool SxStopEmg();
    public abstract bool SxIsBusy();
    public abstract bool OverrideSpeed();
    public abstract void ResetAlarm();
    public abstract void HomeMove(int direction, int isBlocking);
    public abstract void HomeMoveStart(int direction);
    #endregion

    #region Parameter
    /// <summary>
    /// The display name starts with a tab character, which sorts it ahead of the other Axis Info
    /// entries when the grid sorts by name.
    /// </summary>
    [Category("\t\t\t\t\t\t\t\t\tAxis Info")]
    [DisplayName("	IsVisible")]
    [Description("Axis 표시 여부를 설정합니다.")]
    [ReadOnly(false)]
    public bool IsVisible { get { return isVisible; } set { isVisible = value; } }

    [Browsable(false)]
    public int AxisNumber { get { return info.axisIndex + info.axisOffset; } }

    /// <summary>
    /// Shows the ID in brackets before the current display name, as in "[3] " followed by AxisName.
    /// </summary>
    public override string ToString() { return string.Format("[{0}] {1}", ID, AxisName); }

    /// <summary>
    /// Raised on every AxisName set, with the name produced by the getter.
    /// </summary>
    public event EventHandler<NameChangeEventArgs> NameChangeEvent;
    #endregion
    #region Axis Info
    [Category("\t\t\t\t\t\t\t\t\tAxis Info")]
    [DisplayName("Axis ID")]
    [ReadOnly(false)]
    [Browsable(true)]
    [System.Xml.Serialization.XmlAttribute()]
    public int ID { get { return info.axisID; } }

    [System.Xml.Serialization.XmlIgnore()]
    [Browsable(false)]
    public int Index
    {
      get
      {
        // EtherCAT axes ask the native library for the slave index from the device ID and axis ID,
        // which may also update errorCode; every other device type returns the axis ID unchanged.
        if (deviceType == DevType.EtherCAT)
          return EtherCAT.SafeNativeMethods.ecmGn_AxisToSlaveIndex(motInfo.ID, ID, ref errorCode);
        else
          return info.axisID;
      }
    }

    [Category("\t\t\t\t\t\t\t\t\tAxis Info")]
    [DisplayName("Axis Name")]
    [Description("Axis 의 이름을 변경합니다.")]
    [ReadOnly(false), Browsable(true)]
    [System.Xml.Serialization.XmlElement()]
    public string AxisName
    {
      get
      {
        string axName = string.Empty;

        // The display name depends on the global AppState settings, so the same axis can show a
        // different name after those settings change; any naming type outside the three cases
        // returns an empty string.
        switch (AppState.axisNameType)
        {
          // Only the Custom type returns the stored name; the other types ignore it but keep it
          // for later.
          case Item.AxisNameType.Custom: axName = axisName; break;
          case Item.AxisNameType.Base_0:
            if (AppState.isAxisNameDecID)
            {
              axName = string.Format("Axis {0}", ID);
              if (AppState.isAxisNameHexaID) axName += string.Format(" ({0:X})", ID);
            }
            else
            {
              axName = string.Format("Axis {0:X}", ID);
            }
            break;
          // One-based numbering: ID 9 with both decimal and hex on gives "Axis 10 (A)".
          case Item.AxisNameType.Base_1:
            if (AppState.isAxisNameDecID)
            {
              axName = string.Format("Axis {0}", ID + 1);
              if (AppState.isAxisNameHexaID) axName += string.Format(" ({0:X})", ID + 1);
            }
            else
            {
              axName = string.Format("Axis {0:X}", ID + 1);
            }
            break;
        }
        return axName;
      }
      set
      {
        // A null or empty value leaves the stored name as it is, but the event below is still
        // raised.
        if (!String.IsNullOrEmpty(value)) axisName = value;
        // The event carries the getter result, not the value passed in, so under the Base_0 or
        // Base_1 naming types listeners receive the generated name.
        NameChangeEvent?.Invoke(this, new NameChangeEventArgs(AxisName));
      }
    }
    #endregion
    #region Sensor
    #region Extstop
    /// <summary>
    /// External-stop settings, two slots each; extStopSourceType is a single public value starting
    /// at 0.
    /// </summary>
    protected int[] extStop_Enable = new int[2];
    protected int[] extStop_Edge = new int[2];
    protected int[] extStop_OffsetMode = new int[2];
    protected double[] extStop_Distance = new double[2];
    protected int[] extStop_OffsetTime = new int[2];
    protected uint[] extStop_Channel = new uint[2];
    public int extStopSourceType = 0;
    #endregion
    #region StopDec
    /// <summary>
    /// Two-slot stop-deceleration settings that sit alongside the sd_Enable, sd_Logic, sd_Latch and
    /// sd_Mode arrays above.
    /// </summary>
    protected int[] sd_Channel = new int[2];
    protected bool[] sd_InvertLogic = new bool[2];
    protected int[] sd_FilterCount = new int[2];
    protected double[] sd_Speed = new double[2];
    protected int[] sd_OffsetType = new int[2];
    protected double[] sd_Offset = new double[2];
    #endregion

    protected uint sd_logicBitAddr = 0;
    protected int indexOnSlave = 0;
    [Browsable(false)]
    public int IndexOnSlave { get { return indexOnSlave; } }
    #endregion
  }
}
