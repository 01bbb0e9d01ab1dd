/*
 * Declares fixed byte layouts for the input and output process-data records of four drive kinds,
 * so each record can be copied field by field to or from a raw PDO buffer. Pack = 1 removes all
 * padding, which makes a record's size the plain sum of its fields and lets records sit back to
 * back.
 */
using System.Runtime.InteropServices;

namespace ElvaVia.EtherCAT.Slave
{
    /// <summary>
    /// Process data of one axis of the EtherCAT I/O-module drives (Info_Axis_EtherCAT_Slave). The
    /// records of the axes of one slave follow each other in the slave's PDO buffer.
    /// </summary>
    public static class ETS_OHT
    {
        /// <summary>
        /// With Pack = 1 this record is 2 + 1 + 4 + 4 = 11 bytes, so with records laid end to end
        /// the axis at index 2 starts at byte 22.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct InPDO
        {
            public ushort Status_Word;
            public sbyte Modes_of_Operation_Display;
            public int Position_Actual_Value;
            public uint Digital_Input;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct OutPDO
        {
            /// <summary>
            /// Control_Word is an int here, so it takes 4 bytes and the out record is 4 + 1 + 4 = 9
            /// bytes; changing any field's type moves every field after it.
            /// </summary>
            public int Control_Word;
            public sbyte Modes_of_Operation;
            public int Target_Position;
        }
    }

    public static class ETS_MC02P
    {
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct InPDO
        {
            public ushort Status_Word;
            public sbyte Modes_of_Operation_Display;
            public int Position_Actual_Value;
            public int Velocity_Actual_Value;
            public uint Digital_Input;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct OutPDO
        {
            public int Control_Word;
            public sbyte Modes_of_Operation;
            /// <summary>
            /// Among the out records, Target_Position is a float only here; it is still 4 bytes, so
            /// the record stays 9 bytes but is read as IEEE single precision.
            /// </summary>
            public float Target_Position;
        }
    }

    public static class EMS
    {
        /// <summary>
        /// This is the same byte layout as ETS_MC02P.InPDO (15 bytes); the two out records differ
        /// only in the type of Target_Position.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct InPDO
        {
            public ushort Status_Word;
            public sbyte Modes_of_Operation_Display;
            public int Position_Actual_Value;
            public int Velocity_Actual_Value;
            public uint Digital_Input;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct OutPDO
        {
            public int Control_Word;
            public sbyte Modes_of_Operation;
            public int Target_Position;
        }
    }

    /// <summary>
    /// The in record has no Digital_Input (11 bytes), and the out record adds Target_Velocity after
    /// Target_Position, giving 13 bytes.
    /// </summary>
    public static class CMC
    {
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct InPDO
        {
            public ushort Status_Word;
            public sbyte Modes_of_Operation_Display;
            public int Position_Actual_Value;
            public int Velocity_Actual_Value;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct OutPDO
        {
            public int Control_Word;
            public sbyte Modes_of_Operation;
            public int Target_Position;
            public int Target_Velocity;
        }
    }
}

namespace ElvaVia.EtherCAT.Library
{
    /// <summary>
    /// Speed modes of the EtherCAT motion library
    /// </summary>
    public static class AXIS_SPEED_MODE
    {
        public const int VBLEND = 3;
    }
}
