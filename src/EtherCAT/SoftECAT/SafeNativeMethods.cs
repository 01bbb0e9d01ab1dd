/*
 * Binds the soft EtherCAT SDK's exports to static C# methods through P/Invoke, grouped into
 * network, slave, CoE SDO, digital I/O and analog I/O calls. Each call takes a network ID and
 * returns the SDK's status or value, and the SDK writes its error code back through a ref or out
 * int. The SDO overloads reach one native export through EntryPoint, so the native side receives
 * only a pointer and a byte count.
 */
using System;
using System.Runtime.InteropServices;

namespace ElvaVia.EtherCAT.SoftECAT
{
    /// <summary>
    /// Soft EtherCAT API = WelredexSWEcatSdk.dll
    /// </summary>
    public static class SafeNativeMethods
    {
        // General / network
        [DllImport("WelredexSWEcatSdk.dll")]
        public static extern int ecGn_LoadDevices(ref int errorCode);
        /// <summary>
        /// errorCode is a ref parameter here and in the slave, SDO and digital calls, so C#
        /// requires the caller to initialize it before the call.
        /// </summary>
        [DllImport("WelredexSWEcatSdk.dll")]
        public static extern uint ecNet_ScanSlaves_ff(int netID, ref int errorCode);

        // Slave
        [DllImport("WelredexSWEcatSdk.dll")]
        public static extern int ecSlv_GetProdInfo_A(int netID, int slaveIndex, ref TEcSlvProdInfoEx prodInfo, ref int errorCode);

        // CoE SDO: the overloads share one native entry point and differ only in how pBuf is marshalled.
        [DllImport("WelredexSWEcatSdk.dll", EntryPoint = "ecSlv_ReadCoeSdo_A")]
        public static extern int ecSlv_ReadCoeSdo_A(int netID, int slaveIndex, int index, int subIndex, int isComptAccess, int dataSize, ref int pBuf, ref int errorCode);
        /// <summary>
        /// dataSize must match the buffer: 4 for int and float, 8 for long, and no more than the
        /// array length for byte[]. The native side reads or writes up to that many bytes through
        /// the pointer.
        /// </summary>
        [DllImport("WelredexSWEcatSdk.dll", EntryPoint = "ecSlv_ReadCoeSdo_A")]
        public static extern int ecSlv_ReadCoeSdo_A(int netID, int slaveIndex, int index, int subIndex, int isComptAccess, int dataSize, ref long pBuf, ref int errorCode);
        [DllImport("WelredexSWEcatSdk.dll", EntryPoint = "ecSlv_ReadCoeSdo_A")]
        public static extern int ecSlv_ReadCoeSdo_A(int netID, int slaveIndex, int index, int subIndex, int isComptAccess, int dataSize, ref float pBuf, ref int errorCode);
        /// <summary>
        /// A byte[] has a blittable element type, so it is pinned for the call, and bytes the SDK
        /// writes land directly in the caller's array.
        /// </summary>
        [DllImport("WelredexSWEcatSdk.dll", EntryPoint = "ecSlv_ReadCoeSdo_A")]
        public static extern int ecSlv_ReadCoeSdo_A(int netID, int slaveIndex, int index, int subIndex, int isComptAccess, int dataSize, byte[] pBuf, ref int errorCode);
        /// <summary>
        /// The ref int overload returns bool (4-byte BOOL, i.e. the same int result as the others,
        /// nonzero = true) because SoftEcat_ref.WriteCoeSdo_A.cs assigns it to a bool.
        /// </summary>
        [DllImport("WelredexSWEcatSdk.dll", EntryPoint = "ecSlv_WriteCoeSdo_A")]
        public static extern bool ecSlv_WriteCoeSdo_A(int netID, int slaveIndex, int index, int subIndex, int isComptAccess, int dataSize, ref int pBuf, ref int errorCode);
        [DllImport("WelredexSWEcatSdk.dll", EntryPoint = "ecSlv_WriteCoeSdo_A")]
        public static extern int ecSlv_WriteCoeSdo_A(int netID, int slaveIndex, int index, int subIndex, int isComptAccess, int dataSize, ref long pBuf, ref int errorCode);
        [DllImport("WelredexSWEcatSdk.dll", EntryPoint = "ecSlv_WriteCoeSdo_A")]
        public static extern int ecSlv_WriteCoeSdo_A(int netID, int slaveIndex, int index, int subIndex, int isComptAccess, int dataSize, ref float pBuf, ref int errorCode);
        [DllImport("WelredexSWEcatSdk.dll", EntryPoint = "ecSlv_WriteCoeSdo_A")]
        public static extern int ecSlv_WriteCoeSdo_A(int netID, int slaveIndex, int index, int subIndex, int isComptAccess, int dataSize, byte[] pBuf, ref int errorCode);

        // Digital input
        [DllImport("WelredexSWEcatSdk.dll")]
        public static extern bool ecdiGetOne(int netID, uint channel, ref int errorCode);
        [DllImport("WelredexSWEcatSdk.dll")]
        public static extern uint ecdiGetMulti(int netID, uint channel, byte count, ref int errorCode);

        // Digital output
        [DllImport("WelredexSWEcatSdk.dll")]
        public static extern bool ecdoGetOne(int netID, uint channel, ref int errorCode);
        /// <summary>
        /// The bool return and the bool state parameter of ecdoPutOne are marshalled as a 4-byte
        /// BOOL by default, and any nonzero value reads as true.
        /// </summary>
        [DllImport("WelredexSWEcatSdk.dll")]
        public static extern int ecdoPutOne(int netID, uint channel, bool state, ref int errorCode);
        [DllImport("WelredexSWEcatSdk.dll")]
        public static extern uint ecdoGetMulti(int netID, uint channel, byte count, ref int errorCode);
        /// <summary>
        /// The multi-channel calls take count as a byte, but they read the states back in one uint
        /// and write them from one uint, so all the states of one call travel in 32 bits.
        /// </summary>
        [DllImport("WelredexSWEcatSdk.dll")]
        public static extern int ecdoPutMulti(int netID, uint channel, byte count, uint states, ref int errorCode);

        // Analog input
        [DllImport("WelredexSWEcatSdk.dll")]
        public static extern double ecaiGetChanVal_I(int netID, uint channel, ref int errorCode);
        [DllImport("WelredexSWEcatSdk.dll")]
        public static extern double ecaiGetChanVal_F(int netID, uint channel, ref int errorCode);

        // Analog output
        [DllImport("WelredexSWEcatSdk.dll")]
        public static extern int ecaoSetChanVal_I(int netID, uint channel, int value, out int errorCode);
        /// <summary>
        /// The analog output calls take errorCode as out, so callers need not initialize it, unlike
        /// the ref parameters above.
        /// </summary>
        [DllImport("WelredexSWEcatSdk.dll")]
        public static extern int ecaoSetChanVal_F(int netID, uint channel, double value, out int errorCode);
        /// <summary>
        /// The output value is the whole return value, int here and double in the float version, so
        /// errors show only through errorCode.
        /// </summary>
        [DllImport("WelredexSWEcatSdk.dll")]
        public static extern int ecaoGetOutValue_I(int netID, uint channel, out int errorCode);
        [DllImport("WelredexSWEcatSdk.dll")]
        public static extern double ecaoGetOutValue_F(int netID, uint channel, out int errorCode);

        /// <summary>Slave product info: ushort configadr (station address), uint eep_rev (EEPROM revision); 8 bytes with padding.</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TEcSlvProdInfoEx
        {
            public ushort configadr;
            /// <summary>
            /// Under the default sequential layout a uint aligns to 4 bytes, so this field sits at
            /// offset 4. ref passes a pointer to the struct, which the SDK fills.
            /// </summary>
            public uint eep_rev;
        }
    }
}
