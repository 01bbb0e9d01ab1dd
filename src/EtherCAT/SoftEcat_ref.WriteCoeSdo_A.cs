/*
 * Wraps the native CoE SDO write call in four overloads that differ only in how the data buffer is
 * passed: an int, long or float by reference, or a byte array. Each overload passes its arguments
 * unchanged to SafeNativeMethods.ecSlv_WriteCoeSdo_A, then adds one entry to Log, then returns the
 * native result. The log entry is built after the native call, so it shows pBuf and errorCode as
 * they are once the call has returned. If the native call throws, Log.Add is never reached and no
 * entry is written.
 */
using System;
using ElvaVia.EtherCAT.SoftECAT;

namespace ElvaVia.EtherCAT
{
    public static partial class SoftEcat_ref
    {
        /// <summary>
        /// Only this overload returns bool; the long, float and byte[] overloads return the native
        /// int result unchanged.
        /// </summary>
        public static bool ecSlv_WriteCoeSdo_A(int netID, int slaveIndex, int Index, int subIndex, int isComptAccess,
                                                       int dataSize, ref int pBuf, ref int errorCode, LogLevel logLevel = LogLevel.CMD)
        {
            bool _result = false;
            _result = SoftECAT.SafeNativeMethods.ecSlv_WriteCoeSdo_A(netID, slaveIndex, Index, subIndex, isComptAccess,
                                                             dataSize, ref pBuf, ref errorCode);
            // X4 pads to at least four hex digits and X2 to two, so Index 0x6040 with subIndex 0
            // logs as "Index = 0x6040. SubIndex = 0x00". A negative int prints as its
            // two's-complement bits, so -1 logs as FFFFFFFF.
            Log.Add(new LogInfo("EtherCAT", "ecSlv_WriteCoeSdo_A",
                                string.Format(
                                       "netID = {0}. slaveIndex = {1}. Index = 0x{2:X4}. SubIndex = 0x{3:X2}. IsComptAccess = {4}. dataSize = {5}. pBuf = 0x{6:X4}",
                                       netID, slaveIndex, Index, subIndex, isComptAccess,
                                      dataSize, pBuf), errorCode, logLevel));
            return _result;
        }

        /// <summary>
        /// Follows the same call-then-log steps as the int overload but with a 64-bit buffer. X4 on
        /// a long still prints every significant digit, so 0x12345678 logs in full and only values
        /// below 0x1000 get leading zeros.
        /// </summary>
        public static int ecSlv_WriteCoeSdo_A(int netID, int slaveIndex, int Index, int subIndex, int isComptAccess,
                                                       int dataSize, ref long pBuf, ref int errorCode, LogLevel logLevel = LogLevel.CMD)
        {
            int _result = SoftECAT.SafeNativeMethods.ecSlv_WriteCoeSdo_A(netID, slaveIndex, Index, subIndex, isComptAccess,
                                                             dataSize, ref pBuf, ref errorCode);
            Log.Add(new LogInfo("EtherCAT", "ecSlv_WriteCoeSdo_A",
                                string.Format(
                                       "netID = {0}. slaveIndex = {1}. Index = 0x{2:X4}. SubIndex = 0x{3:X2}. IsComptAccess = {4}. dataSize = {5}. pBuf = 0x{6:X4}",
                                       netID, slaveIndex, Index, subIndex, isComptAccess,
                                      dataSize, pBuf), errorCode, logLevel));
            return _result;
        }

        public static int ecSlv_WriteCoeSdo_A(int netID, int slaveIndex, int Index, int subIndex, int isComptAccess,
                                                       int dataSize, ref float pBuf, ref int errorCode, LogLevel logLevel = LogLevel.CMD)
        {
            int _result = SoftECAT.SafeNativeMethods.ecSlv_WriteCoeSdo_A(netID, slaveIndex, Index, subIndex, isComptAccess,
                                                             dataSize, ref pBuf, ref errorCode);
            // Hex format specifiers work only on integral types, so the float is printed as its
            // default text after a literal 0x; 1.5 logs as "0x1.5".
            Log.Add(new LogInfo("EtherCAT", "ecSlv_WriteCoeSdo_A",
                                string.Format(
                                       "netID = {0}. slaveIndex = {1}. Index = 0x{2:X4}. SubIndex = 0x{3:X2}. IsComptAccess = {4}. dataSize = {5}. pBuf = 0x{6}",
                                       netID, slaveIndex, Index, subIndex, isComptAccess,
                                      dataSize, pBuf), errorCode, logLevel));
            return _result;
        }

        /// <summary>
        /// The array is passed without ref. Here it is not checked for null or compared with
        /// dataSize before the native call.
        /// </summary>
        public static int ecSlv_WriteCoeSdo_A(int netID, int slaveIndex, int Index, int subIndex, int isComptAccess,
                                                       int dataSize, byte[] pBuf, ref int errorCode, LogLevel logLevel = LogLevel.CMD)
        {
            int _result = SoftECAT.SafeNativeMethods.ecSlv_WriteCoeSdo_A(netID, slaveIndex, Index, subIndex, isComptAccess,
                                                             dataSize, pBuf, ref errorCode);
            Log.Add(new LogInfo("EtherCAT", "ecSlv_WriteCoeSdo_A",
                                string.Format(
                                       "netID = {0}. slaveIndex = {1}. Index = 0x{2:X4}. SubIndex = 0x{3:X2}. IsComptAccess = {4}. dataSize = {5}. pBuf = 0x{6:X4}",
                                       netID, slaveIndex, Index, subIndex, isComptAccess,
                                      dataSize, pBuf), errorCode, logLevel));
            return _result;
        }
    }
}
