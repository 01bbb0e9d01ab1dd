using System;
using System.Runtime.InteropServices;

namespace ElvaVia.NEMO_Def
{
    /// <summary>
    /// Types shared by the NEMO-family buses (MLink2.dll, MLink3.dll, RTEX.dll, SSCNET3.dll).
    /// No function is called through this class.
    /// </summary>
    public static class SafeNativeMethods
    {
        /// <summary>
        /// Node information returned by GnGetNodeInfo. 68 bytes: two ushort fields followed by
        /// ModuleType[32] (ushort). nSlaveType: 0 or 65535 = plain axis, 1 = node with modules.
        /// ModuleType values: 0 DOUT, 1 DIN, 2 DIO, 3 AIN, 4 AOUT, 5 servo, 6 indexer (skipped, so
        /// the slots used may run past nNumModule).
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SlaveInfo
        {
            public ushort nSlaveType;
            public ushort nNumModule;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public ushort[] ModuleType;
        }

        /// <summary>
        /// 2-D position-correction table header (MLink3 SxCfg_PosCorr2D_Get/SetTableHeader). The
        /// library only passes it through; 48 bytes: 4 int, then 4 double.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TEcmPC2DHeader
        {
            public int AxisX;
            public int AxisY;
            public int NumRows;
            public int NumCols;
            public double OriginX;
            public double OriginY;
            public double PitchX;
            public double PitchY;
        }

        /// <summary>
        /// MIO status bits of a NEMO axis. Only the member count (11, bits 0-10) is used by the
        /// library, to size the displayed MIO bit set.
        /// </summary>
        public enum IoST_S
        {
            ALM,
            PEL,
            NEL,
            ORG,
            EZ,
            INP,
            SVON,
            RDY,
            SD,
            EMG,
            ERC
        }
    }
}
