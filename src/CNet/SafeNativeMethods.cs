/*
 * Declares the CNet.dll entry points as static P/Invoke methods: loading, reloading and unloading
 * the devices, starting and resetting rings, reading the slaves of one master, and
 * channel-addressed digital and analog input and output. Each call returns an int and passes any
 * result back through ref parameters. The two structs describe the slave table filled by
 * cmnGnGetSlaveInfoAll.
 */
using System;
using System.Runtime.InteropServices;

namespace ElvaVia.CNet
{
    /// <summary>
    /// CNet API = CNet.dll
    /// </summary>
    public static class SafeNativeMethods
    {
        // General
        [DllImport("CNet.dll")]
        public static extern int cmnGnLoadDevice(int isReset, ref int totalDeviceCount);
        /// <summary>
        /// Reload has the same signature as cmnGnLoadDevice, so callers can use either with the
        /// same arguments.
        /// </summary>
        [DllImport("CNet.dll")]
        public static extern int cmnGnReloadDevice(int isReset, ref int totalDeviceCount);
        [DllImport("CNet.dll")]
        public static extern int cmnGnUnloadDevice();
        [DllImport("CNet.dll")]
        public static extern int cmnGnStartRingAll();
        /// <summary>
        /// A ring is named by deviceNo and ringNo together.
        /// </summary>
        [DllImport("CNet.dll")]
        public static extern int cmnGnResetRing(int deviceNo, int ringNo);
        [DllImport("CNet.dll")]
        public static extern int cmnGnResetDevice(int deviceNo, int option);
        /// <summary>
        /// The slave table comes back in devInfo, and the two counts give how many slaves sit on
        /// each of the two rings.
        /// </summary>
        [DllImport("CNet.dll")]
        public static extern int cmnGnGetSlaveInfoAll(int deviceNo, ref TCMNDevInfo devInfo, ref int ring0SlaveCount, ref int ring1SlaveCount);

        // Digital input
        [DllImport("CNet.dll")]
        public static extern int cmnDiGetOne(int channel, ref int state);
        /// <summary>
        /// The multi-channel reads start at channel and cover count channels, returning states as a
        /// uint.
        /// </summary>
        [DllImport("CNet.dll")]
        public static extern int cmnDiGetMulti(int channel, int count, ref uint states);
        [DllImport("CNet.dll")]
        public static extern int cmnDiGetInputLogic(int channel, ref int logic);
        [DllImport("CNet.dll")]
        public static extern int cmnDiSetInputLogic(int channel, int logic);

        // Digital output
        [DllImport("CNet.dll")]
        public static extern int cmnDoGetOne(int channel, ref int state);
        [DllImport("CNet.dll")]
        public static extern int cmnDoPutOne(int channel, int state);
        [DllImport("CNet.dll")]
        public static extern int cmnDoGetMulti(int channel, int count, ref uint states);
        /// <summary>
        /// The multi-channel write here takes states as uint, the same type the reads return.
        /// </summary>
        [DllImport("CNet.dll")]
        public static extern int cmnDoPutMulti(int channel, int count, uint states);
        [DllImport("CNet.dll")]
        public static extern int cmnDoGetOutputLogic(int channel, ref int logic);
        [DllImport("CNet.dll")]
        public static extern int cmnDoSetOutputLogic(int channel, int logic);

        // Analog input
        [DllImport("CNet.dll")]
        public static extern int cmnAiGetVoltRangeMode(int channel, ref int rangeMode);
        [DllImport("CNet.dll")]
        public static extern int cmnAiSetVoltRangeMode(int channel, int rangeMode);
        /// <summary>
        /// One analog input channel can be read three ways: as a volt or current double, or as a
        /// raw int digit.
        /// </summary>
        [DllImport("CNet.dll")]
        public static extern int cmnAiGetVolt(int channel, ref double volt);
        [DllImport("CNet.dll")]
        public static extern int cmnAiGetCurrent(int channel, ref double current);
        [DllImport("CNet.dll")]
        public static extern int cmnAiGetDigit(int channel, ref int digit);

        // Analog output
        [DllImport("CNet.dll")]
        public static extern int cmnAoSetVolt(int channel, double volt);
        [DllImport("CNet.dll")]
        public static extern int cmnAoSetCurrent(int channel, double current);
        [DllImport("CNet.dll")]
        public static extern int cmnAoSetDigit(int channel, int digit);

        /// <summary>One C-Net slave: 8 bytes (int nDevNumber, int nDevInfo; bits 1..6 of nDevInfo = slave type code).</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TCMNSlaveInfo
        {
            /// <summary>
            /// The 6-bit type code is (nDevInfo &gt;&gt; 1) &amp; 0x3F; for example nDevInfo = 0x0A
            /// gives (10 &gt;&gt; 1) &amp; 63 = 5.
            /// </summary>
            public int nDevNumber;
            public int nDevInfo;
        }

        /// <summary>Slaves of one master board: int nTotalDevNumber + SlaveInfo[128] (both rings), 4 + 128*8 = 1028 bytes.</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TCMNDevInfo
        {
            public int nTotalDevNumber;
            /// <summary>
            /// The 128 entries hold the slaves of both rings in one array; the managed array must
            /// have 128 elements when marshalled in.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
            public TCMNSlaveInfo[] SlaveInfo;
        }
    }
}
