/*
 * Declares the LX.dll entry points for listing and loading a device, digital I/O, analog I/O and a
 * 32-bit counter. COMILX_LoadDevice returns an IntPtr handle, and each later call takes that
 * handle as its first argument. Only COMILX_GetAvailDevList works without a handle; it fills a
 * DaqDevList passed by reference.
 */
using System;
using System.Runtime.InteropServices;
using ElvaVia.Daq;

namespace ElvaVia.LX
{
    /// <summary>
    /// LX API = LX.dll
    /// </summary>
    public static class SafeNativeMethods
    {
        // Device
        [DllImport("LX.dll")]
        public static extern int COMILX_GetAvailDevList(ref DaqDevList devList);
        [DllImport("LX.dll")]
        public static extern IntPtr COMILX_LoadDevice(ushort subSysID, int instance);

        // Digital I/O
        [DllImport("LX.dll")]
        public static extern int COMILX_DIO_GetUsage(IntPtr hDevice);
        [DllImport("LX.dll")]
        public static extern int COMILX_DIO_SetUsage(IntPtr hDevice, int usage);
        /// <summary>
        /// The GetAll and PutAll calls carry the DI and DO states of all channels as one uint. The
        /// GetOne and PutOne calls use an int per channel.
        /// </summary>
        [DllImport("LX.dll")]
        public static extern uint COMILX_DI_GetAll(IntPtr hDevice);
        [DllImport("LX.dll")]
        public static extern int COMILX_DI_GetOne(IntPtr hDevice, int channel);
        [DllImport("LX.dll")]
        public static extern uint COMILX_DO_GetAll(IntPtr hDevice);
        [DllImport("LX.dll")]
        public static extern int COMILX_DO_GetOne(IntPtr hDevice, int channel);
        [DllImport("LX.dll")]
        public static extern int COMILX_DO_PutAll(IntPtr hDevice, uint states);
        [DllImport("LX.dll")]
        public static extern int COMILX_DO_PutOne(IntPtr hDevice, int channel, int state);

        // Analog I/O
        [DllImport("LX.dll")]
        public static extern int COMILX_AD_SetRange(IntPtr hDevice, int channel, float vMin, float vMax);
        /// <summary>
        /// Returns the voltage itself as a double, with no separate error code, while
        /// COMILX_AD_SetRange takes its limits as float.
        /// </summary>
        [DllImport("LX.dll")]
        public static extern double COMILX_AD_GetVolt(IntPtr hDevice, int channel);
        [DllImport("LX.dll")]
        public static extern int COMILX_AD_GetDigit(IntPtr hDevice, int channel);
        /// <summary>
        /// By default the bool result is marshalled from a 4-byte Win32 BOOL.
        /// </summary>
        [DllImport("LX.dll")]
        public static extern bool COMILX_DA_Out(IntPtr hDevice, int channel, float volt);

        // 32-bit counter
        [DllImport("LX.dll")]
        public static extern uint COMILX_ReadCounter32(IntPtr hDevice, int channel);
        [DllImport("LX.dll")]
        public static extern int COMILX_ClearCounter32(IntPtr hDevice, int channel);
    }
}
