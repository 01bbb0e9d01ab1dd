/*
 * Holds board capabilities as single bits of a long, so a set of supported functions is one value
 * built with bitwise OR and tested by masking.
 */
using System;

namespace ElvaVia
{
    /// <summary>
    /// Flags makes ToString name each set bit, so Rdp | Torque prints "Rdp, Torque".
    /// </summary>
    [Flags]
    public enum SupportedFunction : long
    {
        /// <summary>
        /// Masking any value with zero gives zero, so test for no functions by equality.
        /// </summary>
        NONE            = 0x00000000,
        ExtStop         = 0x00000001,
        ExtStopOffset   = 0x00000002,   //ExtStopOffset기능 지원하는 보드
        Rdp             = 0x00000004,
        RingCounterAbs  = 0x00000008,
        SxSd            = 0x00000020,
        IxSd            = 0x00000040,
        GetSvOn         = 0x00000080,
        MastInp         = 0x00000100,
        Colla           = 0x00000200,
        Zvis            = 0x00000400,
        CmpOne_Handler  = 0x00000800,
        Corr_1d         = 0x00001000,
        Corr_2d         = 0x00002000,
        DiLatch         = 0x00004000,
        DcDelayCheck    = 0x00008000,
        MisConnectCheck = 0x00010000,
        MemoryLog       = 0x00020000,
        SpeedOverride   = 0x00040000,
        Redundancy      = 0x00080000,
        Helical         = 0x00100000,
        HelicalEx       = 0x00200000,
        PtMotion        = 0x00400000,
        Torque          = 0x00800000,
        PositionLatch   = 0x01000000,
        CMP             = 0x02000000,
        Spline          = 0x04000000,
        MPG             = 0x08000000,
        DR              = 0x10000000,
        MasterSlave     = 0x20000000,
        MPR2X           = 0x40000000,
        /// <summary>
        /// As a long this is negative, with bit 31 and every higher bit set, not just bit 31.
        /// </summary>
        IxVia           = -0x80000000L
    }
}
