namespace ElvaVia
{
    /// <summary>
    /// 정상 또는 실패 코드 등의 정보 제공을 위한 ErrorCode Enum
    /// </summary>
    public enum ErrorCode
    {
        /// <summary>
        /// 로그 정보
        /// </summary>
        INFO = 120,

        /// <summary>
        /// 로그 메시지
        /// </summary>
        MESSAGE = 110,

        /// <summary>
        /// 에러 없음
        /// </summary>
        ERROR_NONE = 0,

        /// <summary>
        /// 예외 발생함
        /// </summary>
        EXCEPTION = -80000,

        /// <summary>
        /// 초기화 실패 또는 초기화되지 않은 경우
        /// </summary>
        GET_INSTALLED_DEVICE_LIST_FAILED = -80001,

        /// <summary>
        /// 슬레이브가 연결되지 않았음
        /// </summary>
        SLAVE_NOT_CONNECNT = -80100,

        /// <summary>
        /// 기타 에러
        /// </summary>
        ETC_ERROR = -80002,

        /// <summary>
        /// 타입 일치하지 않음
        /// </summary>
        TYPE_NOT_SAME = -81000,

        /// <summary>
        /// 모듈 종류 다름
        /// </summary>
        MODULE_NOT_SAME = -81000,

        /// <summary>
        /// 잘못된 파일
        /// </summary>
        INVALID_FILE = -90000,

        /// <summary>
        /// 빈 프로그램 파일
        /// </summary>
        EMPTY_FILE = -90001,

        /// <summary>
        /// 빈 블록 데이터
        /// </summary>
        EMPTY_BLOCK = -90002,

        /// <summary>
        /// G-Code 파일 컴파일 에러
        /// </summary>
        COMPILE_ERROR = -90003,

        /// <summary>
        /// 불명확한 코드 입력
        /// </summary>
        UNKNOWN_GCODE = -90004,

        /// <summary>
        /// 프로그램에 프로그램이 여러개 있는 경우
        /// </summary>
        TOO_MANY_MAIN = -90005,

        /// <summary>
        /// 잘못된 매개변수
        /// </summary>
        INVALID_PARAM = -90010,

        /// <summary>
        /// 매개변수 범위 오류
        /// </summary>
        INVALID_PARAM_RANGE = -90011,

        /// <summary>
        /// 잘못된 축 번호
        /// </summary>
        INVALID_AXIS = -90012,

        /// <summary>
        /// 평면 선택 오류
        /// </summary>
        INVALID_PLANE = -90013,

        /// <summary>
        /// 구문 파싱 오류
        /// </summary>
        PARSING_FAILED = -90020,

        /// <summary>
        /// 코드 파싱 오류
        /// </summary>
        PARSING_FAILED_TO_CODE = -90021,

        /// <summary>
        /// value 단어 파싱 오류
        /// </summary>
        PARSING_FAILED_TO_WORD_VALUE = -90022,

        /// <summary>
        /// int형 파싱 오류
        /// </summary>
        PARSING_FAILED_TO_INT = -90023,

        /// <summary>
        /// double 파싱 오류
        /// </summary>
        PARSING_FAILED_TO_DOUBLE = -90024,

        /// <summary>
        /// 잘못된 명령에 너무 많은 매개변수 사용
        /// </summary>
        WORDS_TOO_MUCH = -90030,

        /// <summary>
        /// G 코드에 따른 문장 인수 개수 맞지 않음
        /// </summary>
        WORDS_COUNT_NOT_MATCH = -90031,

        /// <summary>
        /// 잘못된 속도 값
        /// </summary>
        WORK_SPEED_ZERO = -90060,

        /// <summary>
        /// 가속도가 0임
        /// </summary>
        ACCEL_ZERO = -90061,

        /// <summary>
        /// 감속도가 0임
        /// </summary>
        DECEL_ZERO = -90062,

        /// <summary>
        /// 다른 작업이 실행 중
        /// </summary>
        TASK_BUSY = -90100,

        /// <summary>
        /// 비어 있는 작업
        /// </summary>
        EMPTY_SOURCE = -90101,
    }

    /// <summary>
    /// DevLoadErrorEnum
    /// </summary>
    public enum DevLoadErrorEnum
    {
        /// <summary>
        /// Only NONE has an explicit value. The rest number on from it: OS_NOT_MATCH = 1,
        /// DRV_NOT_INSTALLED = 2, INVALID_DRV_INFO = 3, DLL_NOT_FOUND = 4, DAEMON_NOT_RUNNING = 5,
        /// DAEMON_NOT_MATCH = 6, API_ERROR = 7, EXCEPTION = 8.
        /// </summary>
        NONE = 0,
        /// <summary>
        /// Inserting, removing or reordering a member shifts every value after it. Any stored or
        /// compared numeric value would then name a different reason, so add new members at the
        /// end.
        /// </summary>
        OS_NOT_MATCH,
        DRV_NOT_INSTALLED,
        INVALID_DRV_INFO,
        /// <summary>
        /// These values are small positive sequence numbers, not bit flags, so they cannot be
        /// combined. They also do not overlap the negative ErrorCode range.
        /// </summary>
        DLL_NOT_FOUND,
        DAEMON_NOT_RUNNING,
        DAEMON_NOT_MATCH,
        API_ERROR,
        /// <summary>
        /// This member is 8, unrelated to ErrorCode.EXCEPTION (-80000). Casting between the two
        /// enums does not map one onto the other.
        /// </summary>
        EXCEPTION,
    }

    /// <summary>
    /// IoProperty
    /// </summary>
    [System.Flags]
    public enum IoProperty : long
    {
        /// <summary>
        /// 없음
        /// </summary>
        NONE = 0x00000000,

        /// <summary>
        /// DioMode 관련
        /// </summary>
        DioMode = 0x00000001,

        /// <summary>
        /// DioUsage 관련
        /// </summary>
        DioUsage = 0x00000002,

        /// <summary>
        /// DiLatch 관련
        /// </summary>
        DiLatch = 0x00000004,

        /// <summary>
        /// DriverDo 관련
        /// </summary>
        DriverDO = 0x00000008,

        /// <summary>
        /// Digital IO Polarity
        /// </summary>
        DioLogic = 0x00000010,

        /// <summary>
        /// 8254타입 카운터
        /// </summary>
        Counter_8254 = 0x00000020,

        /// <summary>
        /// 32Bit 8254 카운터
        /// </summary>
        Counter_32bit = 0x00000040,

        /// <summary>
        /// Encder Counter
        /// </summary>
        Counter_Enc = 0x00000080,

        /// <summary>
        /// Pulse Generator
        /// </summary>
        PG = 0x00000100,

        /// <summary>
        /// AioMode 관련
        /// </summary>
        AioMode = 0x00000200,

        /// <summary>
        /// AioRange 관련
        /// </summary>
        AioRange = 0x00000400,

        /// <summary>
        /// AioValueType 관련
        /// </summary>
        AioValueType = 0x00000800,

        /// <summary>
        /// AioScan 관련
        /// </summary>
        AioScan = 0x00001000,

        /// <summary>
        /// 디지탈 A/D용
        /// </summary>
        AioDigit = 0x00002000,

        /// <summary>
        /// 볼트
        /// </summary>
        AioVolt = 0x00004000,

        /// <summary>
        /// AI 전류 용
        /// </summary>
        AioCurrent = 0x00008000,

        /// <summary>
        /// 부모 Device가 있음
        /// </summary>
        HasParent = 0x00010000,

        /// <summary>
        /// Slot Device
        /// </summary>
        IsSlot = 0x00020000,

        /// <summary>
        /// Pulse
        /// </summary>
        IsPulse = 0x00040000,

        /// <summary>
        /// EIP
        /// </summary>
        IsEIP = 0x00080000,

        /// <summary>
        /// CP
        /// </summary>
        IsCP = 0x00100000,

        /// <summary>
        /// SD
        /// </summary>
        IsSD = 0x00200000,

        /// <summary>
        /// LX1
        /// </summary>
        IsLX1 = 0x00400000,

        /// <summary>
        /// LX2
        /// </summary>
        IsLX2 = 0x00800000,

        /// <summary>
        /// DX
        /// </summary>
        IsDX = 0x01000000,

        /// <summary>
        /// ECAT_ETS
        /// </summary>
        IsECAT_ETS = 0x02000000,

        /// <summary>
        /// ECAT_ECS
        /// </summary>
        IsECAT_ECS = 0x04000000,

        /// <summary>
        /// IsNEMO
        /// </summary>
        IsNEMO = 0x08000000,

        /// <summary>
        /// 내부에서는 사용금지
        /// </summary>
        IsCnet = 0x10000000,

        /// <summary>
        /// APCN2-111-08-1H
        /// </summary>
        IsDramerix = 0x20000000,

        /// <summary>
        /// OSD Driver
        /// </summary>
        IsDriver = unchecked((int)0x40000000),

        /// <summary>
        /// 스코프에서 찾는게 아니라 최상위Device에서 찾아서 리턴(핫플러그드 지원)
        /// </summary>
        UsingLocalCh = 0x80000000,

        DiSplit = 0x100000000,

        DoSplit = 0x200000000,
    }

    /// <summary>
    /// DeviceProperty
    /// </summary>
    [System.Flags]
    public enum DeviceProperty
    {
        /// <summary>
        /// NONE
        /// </summary>
        NONE = 0x00000000,

        /// <summary>
        /// PULSE
        /// </summary>
        PULSE = 0x00000001,

        /// <summary>
        /// NEMO
        /// </summary>
        NEMO = 0x00000002,

        /// <summary>
        /// ETHERCAT
        /// </summary>
        ETHERCAT = 0x00000004,

        /// <summary>
        /// NODE
        /// </summary>
        NODE = 0x00000008,

        /// <summary>
        /// SLAVE
        /// </summary>
        SLAVE = 0x00000010,

        /// <summary>
        /// NEMO2
        /// </summary>
        NEMO2 = 0x00000020,
    }

    /// <summary>
    /// Enable Setting
    /// </summary>
    public enum EnableItem
    {
        /// <summary>
        /// 기능 off
        /// </summary>
        Disable,

        /// <summary>
        /// 기능 On
        /// </summary>
        Enable,
    }

    /// <summary>
    /// LogLevel
    /// </summary>
    public enum LogLevel
    {
        /// <summary>
        /// no logging
        /// </summary>
        NONE,

        /// <summary>
        /// error logging
        /// </summary>
        ERROR,

        /// <summary>
        /// info logging
        /// </summary>
        INFO,

        /// <summary>
        /// only lib command issue logging
        /// </summary>
        CMD,

        /// <summary>
        /// only setup change logging
        /// </summary>
        SETUPCHANGE,

        /// <summary>
        /// all logging
        /// </summary>
        ALL,
    }

    /// <summary>
    /// SupportDevFunction
    /// </summary>
    public enum SupportDevFunction
    {
        /// <summary>
        /// 없음
        /// </summary>
        NONE = 0x00000000,

        /// <summary>
        /// FwReset
        /// </summary>
        FwReset = 0x00000001,

        /// <summary>
        /// CommReset
        /// </summary>
        CommReset = 0x00000002,

        /// <summary>
        /// 장치리셋
        /// </summary>
        DeviceReset = 0x00000004,

        /// <summary>
        /// 메모리 로그 사용
        /// </summary>
        MemoryLog = 0x00000400,

        /// <summary>
        /// Dc Delay Check 사용, 내부적으로 사용해서는 안됨
        /// </summary>
        DcDelayCheck = 0x00100000,

        /// <summary>
        /// Mis Connect Check 사용, 내부적으로 사용해서는 안됨
        /// </summary>
        MisConnectCheck = 0x00200000,

        /// <summary>
        /// Redundancy 지원
        /// </summary>
        Redundancy = 0x00800000,

        /// <summary>
        /// DcOffset값이 리딩 되어짐
        /// </summary>
        GetInfo_DcOffset = 0x01000000,

        /// <summary>
        /// 슬레이브 연결 끊어짐 관찰
        /// </summary>
        DisconnectCheck = 0x02000000,

        /// <summary>
        /// 축 별 RAW PDO
        /// </summary>
        AxisRawPDO = 0x04000000,

        /// <summary>
        /// Slave Reset
        /// </summary>
        SlaveReset = 0x08000000,

        /// <summary>
        /// Get DL Latch Configurations
        /// </summary>
        GetDlLatch = 0x10000000,

        Emergency = 0x00000008,

        Initialize = 0x00000010,

        MultiCoreCPU = 0x00000020,

        SystemReset = 0x00000040,

        Support_FWUpdate = 0x00000080,

        IN_Filter = 0x00000100,

        Support_MechanicalSignal = 0x00000200,

        Support_ConfigOut = 0x00000800,

        Support_SigLimitConf = 0x00001000,

        EncUSE = 0x00002000,

        Support_VirtualInput = 0x00004000,

        Support_VirtualOutput = 0x00008000,

        HOME_SWITCH_USE = 0x00010000,

        DIGITAL_IO_SELECT = 0x00020000,

        Support_AxisMotionMode = 0x00040000,
    }

    /// <summary>
    /// SupportMotionFunction
    /// </summary>
    [System.Flags]
    public enum SupportMotionFunction : long
    {
        /// <summary>
        /// 없음
        /// </summary>
        NONE = 0x00000000,

        /// <summary>
        /// ExtStop 관련
        /// </summary>
        ExtStop = 0x00000001,

        /// <summary>
        /// ExtStop Offset 관련
        /// </summary>
        ExtStopOffset = 0x00000002,

        /// <summary>
        /// Rdp 관련
        /// </summary>
        Rdp = 0x00000004,

        /// <summary>
        /// Ring Counter Abs mode
        /// </summary>
        RingCounterAbs = 0x00000008,

        /// <summary>
        /// Sx Sudden Deceleration
        /// </summary>
        SxSd = 0x00000010,

        /// <summary>
        /// Ix Sudden Deceleration
        /// </summary>
        IxSd = 0x00000020,

        /// <summary>
        /// Sv 상태 읽기
        /// </summary>
        GetSvOn = 0x00000040,

        /// <summary>
        /// 마스터 인포지션
        /// </summary>
        MastInp = 0x00000080,

        /// <summary>
        /// 콜레브래이션
        /// </summary>
        Colla = 0x00000100,

        /// <summary>
        /// 어드밴스트 정지 기능
        /// </summary>
        Zvis = 0x00000200,

        /// <summary>
        /// 비교기 핸들러 기능
        /// </summary>
        CmpOne_Handler = 0x00000400,

        /// <summary>
        /// 1차원 보정
        /// </summary>
        Corr_1d = 0x00000800,

        /// <summary>
        /// 2차원 보정
        /// </summary>
        Corr_2d = 0x00001000,

        /// <summary>
        /// LATCH 기능
        /// </summary>
        DiLatch = 0x00002000,

        /// <summary>
        /// Ix 기능 Pause시에 CompleteList의 콜백을 호출하지 않는다
        /// </summary>
        IxSpeedOverride = 0x00020000,

        /// <summary>
        /// Helical Interpolation
        /// </summary>
        Helical = 0x00080000,

        /// <summary>
        /// Helical Interpolation
        /// </summary>
        HelicalEx = 0x00100000,

        /// <summary>
        /// PtMotion
        /// </summary>
        PtMotion = 0x00200000,

        /// <summary>
        /// 토크리밋
        /// </summary>
        Torque = 0x00400000,

        /// <summary>
        /// 포지션 래치
        /// </summary>
        PositionLatch = 0x00800000,

        /// <summary>
        /// Comparator
        /// </summary>
        CMP = 0x01000000,

        /// <summary>
        /// Spline
        /// </summary>
        Spline = 0x02000000,

        /// <summary>
        /// MPG
        /// </summary>
        MPG = 0x04000000,

        /// <summary>
        /// DR
        /// </summary>
        DR = 0x08000000,

        /// <summary>
        /// MasterSlave
        /// </summary>
        MasterSlave = 0x10000000,

        Motion_InPosition = 0x100000000,

        Motion_TargetPosition = 0x200000000,

        Motion_BoardBusy = 0x400000000,

        Motion_AxisDone = 0x800000000,

        Motion_AmpEnable = 0x1000000000,

        Motion_AxisHomeDone = 0x2000000000,

        Motion_AxisStop = 0x4000000000,

        Motion_PushStop = 0x8000000000,

        Motion_FastDecel = 0x10000000000,

        Software_HW_Positive = 0x20000000000,

        Software_HW_Negative = 0x40000000000,

        Motion_Emergency = 0x80000000000,

        Motion_MechanicalSignal = 0x100000000000,

        Motion_Command_CurrentPosition = 0x200000000000,

        Motion_ReadIO = 0x400000000000,

        Motion_GroupStatus = 0x800000000000,

        Motion_GroupCoordinate = 0x1000000000000,
    }
}
