using System;
using System.Runtime.InteropServices;

namespace ElvaVia.Daq
{
    /// <summary>
    /// One DAQ board (SD/CP, LX, DX): 8 x ushort, 16 bytes, no padding.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct DaqDevInfo
    {
        public ushort wSubSysID;
        public ushort nInstance;
        public ushort nNumDiChan;
        public ushort nNumDoChan;
        public ushort nNumAdChan;
        public ushort nNumDaChan;
        public ushort nNumCntrChan;
        public ushort nNumPgChan;
    }

    /// <summary>
    /// Board list filled by WELREDEX_/COMILX_GetAvailDevList: ushort nNumDev + DaqDevInfo[32], 2 + 32*16 = 514 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct DaqDevList
    {
        public ushort nNumDev;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public DaqDevInfo[] DevInfo;
    }
}
