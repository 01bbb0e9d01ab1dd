namespace ElvaVia
{
    /// <summary>
    /// 디바이스 타입 분류용 코드.
    /// Platform types stay at or below 20 (each has a Platform entry in Data\PlatformInfo.xml); a
    /// child device of a platform is that platform's value + 20. Motion types below EtherCAT name
    /// their axes "Axis", the others "Channel".
    /// </summary>
    public enum DevType
    {
        NONE = 0,
        PCI_Pulse = 1,
        cEIP = 2,
        RTEX = 3,
        MLink2 = 4,
        MLink3 = 5,
        SSCNET3 = 6,
        RTEX_A6 = 7,
        MLink3_A = 8,
        SSCNET3_H = 9,
        EtherCAT = 10,
        Soft_EtherCAT = 11,
        CNet = 12,
        DAQ_SD = 13,
        DAQ_LX = 14,
        DAQ_DX = 15,
        DAQ_CP = 16,
        DAQ_LX1 = 17,
        DAQ_LX2 = 18,
        EtherCAT_CMC = 19,
        cEIP_MDIO = 20,

        PCI_Pulse_ALL = PCI_Pulse + 20,
        ceCM01A = cEIP + 20,
        RTEX_Slave = RTEX + 20,
        MLink2_Slave = MLink2 + 20,
        MLink3_Slave = MLink3 + 20,

        ALL = 100,
    }

    /// <summary>
    /// cEIP 모듈 타입 코드
    /// </summary>
    public enum functionType
    {
        DI = 0,
        DO = 1,
        MC = 2,
        AI = 3,
        AO = 4,
        DIO = 5,
        CNT = 6,
        SC = 7,
    }

    /// <summary>
    /// Index of a speed setting in axisSpeed
    /// </summary>
    public enum SpdMds_S
    {
        WorkSpeed = 0,
        Accel = 1,
        Decel = 2,
        InitialSpeed = 3,
        End = 4,
    }

    /// <summary>
    /// Index of a speed setting in the EtherCAT axisSpeed; End is the slot count
    /// </summary>
    public enum eSpeed
    {
        Work = 0,
        ACCEL = 1,
        DECEL = 2,
        INIT = 3,
        END = 4,
        JERKRATE = 5,
        End = 6,
    }

    public enum Mode_Absolute
    {
        Relative = 0,
        Absolute = 1,
    }

    /// <summary>
    /// Values of Info_Axis.connectState
    /// </summary>
    public static class ConnectState
    {
        public const int DISCONNECTED = 0;
        public const int INITIALIZED = 1;
    }

    /// <summary>
    /// CiA 402 control word bits
    /// </summary>
    public enum ECS_CONTROLWORD
    {
        NEW_SET_POINT = 0x10,
        ABS_IN = 0x40,
        HALT = 0x100,
    }
}
