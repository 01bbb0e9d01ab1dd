/*
 * Binds CPSD.dll's exported functions as static extern methods for the DAQ boards it serves.
 * WELREDEX_GetAvailDevList fills a DaqDevList. Because that struct holds a ByValArray, the
 * marshaler copies it into a 514-byte native block and back. WELREDEX_LoadDevice then turns one
 * entry's wSubSysID and nInstance into the IntPtr that every other method takes as hDevice, so
 * loading comes before any I/O, counter or encoder call. After that no call uses ref: readings
 * come back as return values.
 */
using System;
using System.Runtime.InteropServices;
using ElvaVia.Daq;

namespace ElvaVia.CPSD
{
    /// <summary>
    /// CPSD API = CPSD.dll
    /// </summary>
    public static class SafeNativeMethods
    {
        // Device
        [DllImport("CPSD.dll")]
        public static extern int WELREDEX_GetAvailDevList(ref DaqDevList devList);
        /// <summary>
        /// nInstance is a ushort in DaqDevInfo and widens to int here without loss.
        /// </summary>
        [DllImport("CPSD.dll")]
        public static extern IntPtr WELREDEX_LoadDevice(ushort subSysID, int instance);

        // Digital I/O
        [DllImport("CPSD.dll")]
        public static extern int WELREDEX_DIO_GetUsage(IntPtr hDevice);
        [DllImport("CPSD.dll")]
        public static extern int WELREDEX_DIO_SetUsage(IntPtr hDevice, int usage);
        /// <summary>
        /// All inputs come back in one 32-bit uint; the Ex form below adds a groupIdx argument.
        /// </summary>
        [DllImport("CPSD.dll")]
        public static extern uint WELREDEX_DI_GetAll(IntPtr hDevice);
        [DllImport("CPSD.dll")]
        public static extern int WELREDEX_DI_GetOne(IntPtr hDevice, int channel);
        [DllImport("CPSD.dll")]
        public static extern uint WELREDEX_DO_GetAll(IntPtr hDevice);
        [DllImport("CPSD.dll")]
        public static extern int WELREDEX_DO_GetOne(IntPtr hDevice, int channel);
        [DllImport("CPSD.dll")]
        public static extern int WELREDEX_DO_PutAll(IntPtr hDevice, uint states);
        [DllImport("CPSD.dll")]
        public static extern int WELREDEX_DO_PutOne(IntPtr hDevice, int channel, int state);
        [DllImport("CPSD.dll")]
        public static extern uint WELREDEX_DI_GetAllEx(IntPtr hDevice, int groupIdx);
        [DllImport("CPSD.dll")]
        public static extern uint WELREDEX_DO_GetAllEx(IntPtr hDevice, int groupIdx);
        /// <summary>
        /// states is int here but uint in WELREDEX_DO_PutAll, so a mask with bit 31 set, such as
        /// 0x80000000, has to be passed as unchecked((int)0x80000000).
        /// </summary>
        [DllImport("CPSD.dll")]
        public static extern int WELREDEX_DO_PutAllEx(IntPtr hDevice, int groupIdx, int states);

        // Analog I/O
        [DllImport("CPSD.dll")]
        public static extern int WELREDEX_AD_SetRange(IntPtr hDevice, int channel, float vMin, float vMax);
        [DllImport("CPSD.dll")]
        public static extern double WELREDEX_AD_GetVolt(IntPtr hDevice, int channel);
        [DllImport("CPSD.dll")]
        public static extern int WELREDEX_AD_GetDigit(IntPtr hDevice, int channel);
        /// <summary>
        /// The bool result is read as a 4-byte Win32 BOOL, and any nonzero value becomes true; volt
        /// is a float, so a double must be narrowed by the caller.
        /// </summary>
        [DllImport("CPSD.dll")]
        public static extern bool WELREDEX_DA_Out(IntPtr hDevice, int channel, float volt);

        // 16-bit counter (8254)
        [DllImport("CPSD.dll")]
        public static extern int WELREDEX_SetCounter(IntPtr hDevice, int channel, int mode, int option1, int option2, int count);
        [DllImport("CPSD.dll")]
        public static extern int WELREDEX_LoadCount(IntPtr hDevice, int channel, int value);
        /// <summary>
        /// Returns uint while WELREDEX_LoadCount takes int, so writing back a value read here needs
        /// a cast.
        /// </summary>
        [DllImport("CPSD.dll")]
        public static extern uint WELREDEX_ReadCount(IntPtr hDevice, int channel);

        // 32-bit counter
        [DllImport("CPSD.dll")]
        public static extern uint WELREDEX_ReadCounter32(IntPtr hDevice, int channel);
        [DllImport("CPSD.dll")]
        public static extern int WELREDEX_ClearCounter32(IntPtr hDevice, int channel);

        // Encoder counter
        [DllImport("CPSD.dll")]
        public static extern int WELREDEX_ENC_Config(IntPtr hDevice, int channel, int inputMode, int isResetByZ);
        [DllImport("CPSD.dll")]
        public static extern int WELREDEX_ENC_Read(IntPtr hDevice, int channel);
        [DllImport("CPSD.dll")]
        public static extern int WELREDEX_ENC_Load(IntPtr hDevice, int channel, int value);
        [DllImport("CPSD.dll")]
        public static extern int WELREDEX_ENC_ReadZ(IntPtr hDevice, int channel);
        [DllImport("CPSD.dll")]
        public static extern int WELREDEX_ENC_LoadZ(IntPtr hDevice, int channel, int value);
    }
}
