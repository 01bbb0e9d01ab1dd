using System.Runtime.InteropServices;

namespace ElvaVia.IO
{
    /// <summary>
    /// One RPM record of a counter PDO: 3 bytes per channel.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RPMData
    {
        public ushort rpmValue;
        public byte isAlarm;
    }

    /// <summary>
    /// Output bits of the CMC drive I/O in its PDO, one bit per channel.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct DioState_CMC
    {
        public ushort state;
    }
}
