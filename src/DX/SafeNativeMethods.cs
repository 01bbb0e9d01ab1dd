/*
 * Binds DX.dll's exported functions as static extern methods. Every call returns an int, and each
 * reading comes back through a ref parameter, so the caller declares the local first, as in int
 * states = 0; DX_DiGetAll(h, ref states). DX_GnLoadDevice yields the board count and the handle
 * that all later calls take as hDevice.
 */
using System;
using System.Runtime.InteropServices;
using ElvaVia.Daq;

namespace ElvaVia.DX
{
    /// <summary>
    /// DX API = DX.dll
    /// </summary>
    public static class SafeNativeMethods
    {
        // Device: one handle for all boards; DX_GnGetDevInfo fills the next board's info on each call.
        [DllImport("DX.dll")]
        public static extern int DX_GnLoadDevice(ref int numDevices, ref IntPtr hDevice);
        /// <summary>
        /// DaqDevInfo is blittable, so ref passes the address of the caller's variable and the
        /// native side writes its 16 bytes in place.
        /// </summary>
        [DllImport("DX.dll")]
        public static extern int DX_GnGetDevInfo(IntPtr hDevice, ref DaqDevInfo devInfo);

        // Digital I/O
        [DllImport("DX.dll")]
        public static extern int DX_DioGetUsage(IntPtr hDevice, ref int usage);
        [DllImport("DX.dll")]
        public static extern int DX_DiGetAll(IntPtr hDevice, ref int states);
        [DllImport("DX.dll")]
        public static extern int DX_DiGetOne(IntPtr hDevice, int channel, ref int state);
        [DllImport("DX.dll")]
        public static extern int DX_DoGetAll(IntPtr hDevice, ref int states);
        [DllImport("DX.dll")]
        public static extern int DX_DoGetOne(IntPtr hDevice, int channel, ref int state);
        [DllImport("DX.dll")]
        public static extern int DX_DoPutAll(IntPtr hDevice, int states);
        [DllImport("DX.dll")]
        public static extern int DX_DoPutOne(IntPtr hDevice, int channel, int state);

        // Analog I/O
        [DllImport("DX.dll")]
        public static extern int DX_AdGetRange(IntPtr hDevice, ref int rangeMode);
        /// <summary>
        /// The range is set with no channel argument, unlike the per-channel WELREDEX_AD_SetRange;
        /// rangeMode is the same int type that DX_AdGetRange reads back.
        /// </summary>
        [DllImport("DX.dll")]
        public static extern int DX_AdSetRange(IntPtr hDevice, int rangeMode);
        [DllImport("DX.dll")]
        public static extern int DX_AdGetVolt(IntPtr hDevice, int channel, ref double volt);
        [DllImport("DX.dll")]
        public static extern int DX_AdGetDigit(IntPtr hDevice, int channel, ref int digit);
        /// <summary>
        /// volt is a double here, where WELREDEX_DA_Out takes a float.
        /// </summary>
        [DllImport("DX.dll")]
        public static extern int DX_DaOut(IntPtr hDevice, int channel, double volt);

        // Counter
        [DllImport("DX.dll")]
        public static extern int DX_CntGetCount(IntPtr hDevice, int channel, ref int count);
        [DllImport("DX.dll")]
        public static extern int DX_CntClear(IntPtr hDevice, int channel);
        [DllImport("DX.dll")]
        public static extern int DX_CntGetFilter(IntPtr hDevice, int channel, ref int filterFreq);
        [DllImport("DX.dll")]
        public static extern int DX_CntSetFilter(IntPtr hDevice, int channel, int filterFreq);

        // Pulse generator
        [DllImport("DX.dll")]
        public static extern int DX_PgGetConfig(IntPtr hDevice, int channel, ref double frequency, ref int duty, ref int number);
        [DllImport("DX.dll")]
        public static extern int DX_PgGetInverse(IntPtr hDevice, int channel, ref int inverse);
        [DllImport("DX.dll")]
        public static extern int DX_PgSetInverse(IntPtr hDevice, int channel, int inverse);
        /// <summary>
        /// Returns an int and also writes an int through status, so the two values are separate and
        /// must not be swapped.
        /// </summary>
        [DllImport("DX.dll")]
        public static extern int DX_PgIsActive(IntPtr hDevice, int channel, ref int status);
    }
}
