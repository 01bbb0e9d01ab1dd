namespace ElvaVia
{
    /// <summary>
    /// interface 설명
    /// </summary>
    public interface iPulseMode
    {
        /// <summary>
        /// Input Multiplier
        /// </summary>
        double Input_Ratio { get; set; }

        /// <summary>
        /// Input Mode
        /// </summary>
        int Input_Mode { get; set; }

        /// <summary>
        /// Input IsReverse
        /// </summary>
        int Input_IsReverse { get; set; }

        /// <summary>
        /// Output Mode
        /// </summary>
        int Output_Mode { get; set; }

        /// <summary>
        /// Input Mode의 속도 체크 기능 사용
        /// </summary>
        int Input_IsSpeedCheck { get; set; }

        /// <summary>
        /// 속도 체크 간격
        /// </summary>
        int Input_SpeedCheckInterval { get; set; }
    }

    /// <summary>
    /// interface 설명
    /// </summary>
    public interface iPulseMio
    {
        /// <summary>
        /// Alame Logic
        /// </summary>
        int Alarm_Logic { get; set; }

        /// <summary>
        /// ERC Logic
        /// </summary>
        int ERC_Logic { get; set; }

        /// <summary>
        /// ERC Out
        /// </summary>
        int ERC_Out { get; set; }

        /// <summary>
        /// EZ Logic
        /// </summary>
        int EZ_Logic { get; set; }

        /// <summary>
        /// CMP Logic
        /// </summary>
        int CMP_Logic { get; set; }

        /// <summary>
        /// DR Logic
        /// </summary>
        int DR_Logic { get; set; }

        /// <summary>
        /// Inposition Logic
        /// </summary>
        int Inposition_Logic { get; set; }

        /// <summary>
        /// LTC Logic, 0:Edge, 1: Level
        /// </summary>
        int LTC_Logic { get; set; }

        /// <summary>
        /// LTC2 Source, 래치카운터의 소스 0:Ltc 1:Inposition 2:SvOn
        /// </summary>
        int LTC2_Source { get; set; }

        /// <summary>
        /// STA Mode 설정
        /// </summary>
        int STA_Mode { get; set; }

        /// <summary>
        /// STA Trigger 설정
        /// </summary>
        int STA_Trigger { get; set; }

        /// <summary>
        /// STP Mode 설정
        /// </summary>
        int STP_Mode { get; set; }

        /// <summary>
        /// Counter 클리어 설정
        /// </summary>
        int CLR_Counter { get; set; }

        /// <summary>
        /// Counter 클리어 시그널 타입
        /// </summary>
        int CLR_SigType { get; set; }

        /// <summary>
        /// CMP 펄스 폭
        /// </summary>
        int CMP_PWidth { get; set; }

        /// <summary>
        /// ERC 펄스 폭
        /// </summary>
        int ERC_OnTime { get; set; }

        /// <summary>
        /// SVON_Logic
        /// </summary>
        int SVON_Logic { get; set; }
    }

    /// <summary>
    /// interface 설명
    /// </summary>
    public interface iExtStop
    {
        /// <summary>
        /// ExtStop_Enable
        /// </summary>
        int ExtStop_Enable { get; set; }

        /// <summary>
        /// ExtStop_Edge
        /// </summary>
        int ExtStop_Edge { get; set; }

        /// <summary>
        /// ExtStop_OffsetType
        /// </summary>
        int ExtStop_OffsetType { get; set; }

        /// <summary>
        /// ExtStop_Distance
        /// </summary>
        double ExtStop_Distance { get; set; }

        /// <summary>
        /// ExtStop_OffsetTime
        /// </summary>
        int ExtStop_OffsetTime { get; set; }

        /// <summary>
        /// ExtStop_Channel
        /// </summary>
        uint ExtStop_Channel { get; set; }

        /// <summary>
        /// ExtStop_OffsetMode
        /// </summary>
        int ExtStop_OffsetMode { get; set; }

        /// <summary>
        /// 0: Immediate Stop, 1 : Level Stop , 2: Edge Stop
        /// </summary>
        int ExtStopSourceType { get; set; }
    }

    /// <summary>
    /// iSoftLimit
    /// </summary>
    public interface iSoftLimit
    {
        /// <summary>
        /// SoftLimit_Enable
        /// </summary>
        int SoftLimit_Enable { get; set; }

        /// <summary>
        /// SoftLimit_StopMode
        /// </summary>
        int SoftLimit_StopMode { get; set; }

        /// <summary>
        /// SoftLimit_N
        /// </summary>
        double SoftLimit_N { get; set; }

        /// <summary>
        /// SoftLimit_P
        /// </summary>
        double SoftLimit_P { get; set; }
    }

    /// <summary>
    /// iRingCounter
    /// </summary>
    public interface iRingCounter
    {
        /// <summary>
        /// RingCounter_Enable
        /// </summary>
        int RingCounter_Enable { get; set; }

        /// <summary>
        /// RingCounter_AbsMode
        /// </summary>
        bool RingCounter_AbsMode { get; set; }

        /// <summary>
        /// RingCounter_Direction
        /// </summary>
        int RingCounter_Direction { get; set; }

        /// <summary>
        /// RingCounter_Target
        /// </summary>
        int RingCounter_Target { get; set; }

        /// <summary>
        /// RingCounter_Max
        /// </summary>
        int RingCounter_Max { get; set; }

        /// <summary>
        /// RingCounter_Min
        /// </summary>
        int RingCounter_Min { get; set; }
    }

    /// <summary>
    /// iSD
    /// </summary>
    public interface iSD
    {
        /// <summary>
        /// SD_Enable
        /// </summary>
        int SD_Enable { get; set; }

        /// <summary>
        /// SD_Logic
        /// </summary>
        int SD_Logic { get; set; }

        /// <summary>
        /// SD_Latch
        /// </summary>
        int SD_Latch { get; set; }

        /// <summary>
        /// SD_Mode
        /// </summary>
        int SD_Mode { get; set; }

        /// <summary>
        /// SD_Channel
        /// </summary>
        int SD_Channel { get; set; }

        /// <summary>
        /// SD_InvertLogic
        /// </summary>
        int SD_InvertLogic { get; set; }

        /// <summary>
        /// SD_FilterCount
        /// </summary>
        int SD_FilterCount { get; set; }

        /// <summary>
        /// SD_Speed
        /// </summary>
        double SD_Speed { get; set; }

        /// <summary>
        /// SD_OffsetType
        /// </summary>
        int SD_OffsetType { get; set; }

        /// <summary>
        /// SD_Offset
        /// </summary>
        double SD_Offset { get; set; }
    }

    /// <summary>
    /// interface 설명
    /// </summary>
    public interface iIxSD
    {
        /// <summary>
        /// IxSdEnable
        /// </summary>
        bool IxSdEnable { get; set; }

        /// <summary>
        /// IxSdMapIndex
        /// </summary>
        int IxSdMapIndex { get; set; }

        /// <summary>
        /// IxSdChannel
        /// </summary>
        int IxSdChannel { get; set; }

        /// <summary>
        /// IxSdInvertLogic
        /// </summary>
        bool IxSdInvertLogic { get; set; }

        /// <summary>
        /// IxSdFilterCount
        /// </summary>
        int IxSdFilterCount { get; set; }

        /// <summary>
        /// IxSdSpeed
        /// </summary>
        double IxSdSpeed { get; set; }

        /// <summary>
        /// IxSdOffsetType
        /// </summary>
        int IxSdOffsetType { get; set; }

        /// <summary>
        /// IxSdOffset
        /// </summary>
        double IxSdOffset { get; set; }

        /// <summary>
        /// IxSdOffsetAxis
        /// </summary>
        int IxSdOffsetAxis { get; set; }

        /// <summary>
        /// IxSdLatchMode
        /// </summary>
        bool IxSdLatchMode { get; set; }
    }

    /// <summary>
    /// interface 설명
    /// </summary>
    public interface iFilter
    {
        /// <summary>
        /// Encoder 필터 사용 여부
        /// </summary>
        int Filter_Enable { get; set; }

        /// <summary>
        /// Encoder 필터 사용 시 Enc 필터 기능 사용 여부
        /// </summary>
        int Filter_Enable_Enc { get; set; }

        /// <summary>
        /// Encoder 필터 사용 시 PA/PB 필터 기능 사용 여부
        /// </summary>
        int Filter_Enable_PAPB { get; set; }
    }

    /// <summary>
    /// interface 설명
    /// </summary>
    public interface iMasterInp
    {
        /// <summary>
        /// MasterInposition 기능 사용 여부
        /// </summary>
        bool MasterInposition_Enable { get; set; }

        /// <summary>
        /// Master 위치와 Inposition 검사중인 Master의 오차 범위
        /// </summary>
        double MasterInposition_Range { get; set; }
    }

    /// <summary>
    /// interface 설명
    /// </summary>
    public interface iElInfo
    {
        /// <summary>
        /// EL_N_Ignore
        /// </summary>
        int EL_N_Ignore { get; set; }

        /// <summary>
        /// EL_P_Ignore
        /// </summary>
        int EL_P_Ignore { get; set; }

        /// <summary>
        /// EL_N_SignalType
        /// </summary>
        int EL_N_SignalType { get; set; }

        /// <summary>
        /// EL_P_SignalType
        /// </summary>
        int EL_P_SignalType { get; set; }
    }
}
