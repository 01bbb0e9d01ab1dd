namespace ElvaVia
{
    /// <summary>
    /// The enums and display tables shared by the device, axis and I/O classes. The display tables
    /// are shown by the type converters of Item.cs and TypeConverter.cs.
    /// </summary>
    public static class Item
    {
        #region Enums
        /// <summary>
        /// Drive or module kind of an axis: the NEMO buses store their DevType, EtherCAT drives
        /// their vendor ID, EtherCAT I/O-module slots their product code.
        /// </summary>
        public enum ServoType
        {
            NONE = 0,
            RTEX = DevType.RTEX,
            MLink2 = DevType.MLink2,
            MLink3 = DevType.MLink3,
            SSCNET3 = DevType.SSCNET3,
            RTEX_Slave = DevType.RTEX_Slave,
            MLink2_Slave = DevType.MLink2_Slave,
            MLink3_Slave = DevType.MLink3_Slave,
            OMRON = 0x00000083,
            ETS_MC02P = 0x50324762,
            ETS_OHT = 0x5032D752,
            CMC = 0x50323766,
            EMS = 0x5032B761,
        }

        public enum IoType { DI, DO, AI, AO, COUNTER, PG, SERIAL, ETC }

        public enum AioMode { Volt = 0, Current = 1, Curr = Current, Digit = 2 }

        public enum GetValueType { INT, FLOAT }

        public enum IoChannelDisplayType { Custom, Dec_Global, Dec_Local, Hex_Global, Hex_Local, Dec_CustomCh, Hex_CustomCh }

        public enum AxisNameType { Custom, Base_0, Base_1 }

        public enum Edge { Falling, Rising }

        public enum AiGraphSource { AD, Formula }

        public enum WaveFormType { NONE, Sine, Square, Triangle }

        /// <summary>
        /// Master of a node: cEIP node masters, and the NEMO slave nodes at their DevType value
        /// (+ 20 for the all-net names).
        /// </summary>
        public enum NodeMaster
        {
            NONE = 0,
            RTEX_NM = DevType.RTEX,
            MLink2_NM = DevType.MLink2,
            MLink3_NM = DevType.MLink3,
            SSCNET3_NM = DevType.SSCNET3,
            RTEX_NM_EN = DevType.RTEX + 20,
            MLink2_NM_EN = DevType.MLink2 + 20,
            MLink3_NM_EN = DevType.MLink3 + 20,
            SSCNET3_NM_EN = DevType.SSCNET3 + 20,
            ceNM_EN = 100,
            ceNM_MF,
            ceNM_SE,
            aNM_SE,
        }

        /// <summary>
        /// Module type of a NEMO slave node; + 10 gives the all-net names.
        /// </summary>
        public enum SlaveNodeType_NEMO
        {
            DOUT = 0, DIN, DIO, AIN, AOUT, Servo, Indexer,
            DOUT_EN = 10, DIN_EN, DIO_EN, AIN_EN, AOUT_EN, Servo_EN, Indexer_EN,
        }

        /// <summary>
        /// Log level of a driver library
        /// </summary>
        public enum LogLevel { NONE, ERROR, WARNING, INFO, DEBUG }

        /// <summary>
        /// Log mode of a driver library
        /// </summary>
        public enum LogMode { NONE, FILE, MEMORY, FILE_MEMORY }

        public enum EncInputMode_501 { CW_CCW, Step_Direction, Phase_1X, Phase_2X, Phase_4X }

        public enum SpeedChageSource { Work, Accel, Decel, InitialSpeed, End }

        /// <summary>
        /// Mechanical I/O state bits of an EtherCAT axis
        /// </summary>
        public enum MioState_S_Ecat
        {
            ALM, INP, SVON, RDY, ELP, ELN, ORG, EZ, SD, STP, EMG, HOME_DONE, BUSY,
            SWLP, SWLN, TRQ_LIMIT, PROBE1, PROBE2, EXT_STOP,
        }

        public enum ExtStopOffsetMode { Disable, Enable }
        public enum ExtStopOffsetType { Time, Distance }
        public enum ExtStopSource { ExternalDI, TouchProbe }
        public enum StopMode { EmergencyStop, DecelStop }
        public enum RingCounterDirection { Near, Far }
        public enum SdOffsetType { Time, Distance }
        public enum Direction { Negative, Positive }
        public enum StaTrg { Level, Edge }
        public enum StpMode { EmergencyStop, DecelStop }
        public enum CmpSource { Command, Feedback, Deviation, General }
        public enum ClrSigType { Level_Low, Level_High, Edge_Falling, Edge_Rising }
        public enum PulseControlMode { Open, SemiClose }
        public enum SpeedMode { Constant, Trapezoidal, S_Curve }
        /// <summary>
        /// Logic_A: normal low, Logic_B: normal high
        /// </summary>
        public enum Logic { Logic_A, Logic_B }
        public enum TargetType { Command, Feedback }
        public enum ControlMode { Position, Velocity, Torque }
        #endregion

        #region Display tables
        public static string[] pelSignal = { "PEL", "DI 0", "DI 1", "DI 2", "DI 3" };
        public static string[] nelSignal = { "NEL", "DI 0", "DI 1", "DI 2", "DI 3" };

        public static string[] syncType_E = { "Disable", "Master", "Slave" };
        public static string[] syncType_P = { "Disable", "Master", "Slave" };
        public static string[] syncMethod_E = { "Position", "Speed" };
        public static string[] syncMethod_P = { "Command", "Feedback" };

        public static string[] LTC2Source = { "LTC", "ORG", "EZ", "SD" };
        public static string[] outputMode = { "OneHighLowHigh", "OneHighHighLow", "OneLowLowHigh", "OneLowHighLow", "TwoCcwCwHigh", "TwoCcwCwLow", "TwoCwCcwHigh", "TwoCwCcwLow", "TwoPhase", "TwoPhaseReverse" };
        public static string[] inputMode = { "ABPhase1", "ABPhase2", "ABPhase4", "CwCcw", "Step" };

        /// <summary>
        /// Each entry is "number:text".
        /// </summary>
        public static string[] homeMode_P = { "0:ORG", "1:ORG + EZ", "2:ORG + Reverse EZ", "3:EL", "4:EL + Reverse EZ", "5:EZ" };
        public static string[] homeMode_N = { "0:ORG", "1:ORG + EZ", "2:EL", "3:EL + EZ", "4:EZ" };
        public static string[] homeMode_E = { "17:Negative limit", "18:Positive limit", "19:Home switch positive", "21:Home switch negative", "33:Index pulse negative", "34:Index pulse positive", "35:Current position" };

        public static string[] HomePosClrMode = { "Clear command and feedback", "Clear command", "Clear feedback", "No clear" };

        /// <summary>
        /// The tables of the selected device; ZalmeRex.Device sets them.
        /// </summary>
        public static string[] syncType = syncType_P;
        public static string[] syncMethod = syncMethod_P;
        public static string[] homeMode = homeMode_P;
        public static string[] axisIndex = new string[0];
        #endregion
    }
}
