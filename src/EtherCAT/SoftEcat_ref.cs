/*
 * Wraps the native CoE SDO read call in four overloads that differ only in the buffer the value is
 * read into: an int, long or float by reference, or a byte array. Each one passes its arguments
 * unchanged to SafeNativeMethods.ecSlv_ReadCoeSdo_A, logs one entry under the source "SoftECat",
 * and returns the native int result. The log level is CMD unless the caller passes another one.
 * Because the message is built after the call, the logged pBuf is the value just read, not the
 * value the caller passed in.
 */
using System;
using ElvaVia.EtherCAT.SoftECAT;

namespace ElvaVia.EtherCAT
{
    public static partial class SoftEcat_ref
    {
        /// <summary>
        /// The starting value of 0 is always replaced by the native result before it is read.
        /// </summary>
        public static int ecSlv_ReadCoeSdo_A(int netID, int slaveIndex, int Index, int subIndex, int isComptAccess,
                                                     int dataSize, ref int pBuf, ref int errorCode,LogLevel logLevel = LogLevel.CMD )
        {
            int _result = 0;
            _result = SoftECAT.SafeNativeMethods.ecSlv_ReadCoeSdo_A( netID,  slaveIndex,  Index,  subIndex,  isComptAccess,
                                                           dataSize, ref  pBuf, ref  errorCode);
            // errorCode goes into LogInfo as its own argument, not into the message text, and it
            // holds whatever value the native call left in it.
            Log.Add(new LogInfo("SoftECat", "ecSlv_ReadCoeSdo_A",
                               string.Format(
                                      "netID = {0}. slaveIndex = {1}. Index = 0x{2:X4}. SubIndex = 0x{3:X2}. IsComptAccess = {4}. dataSize = {5}. pBuf = 0x{6:X4}",
                                      netID,  slaveIndex,  Index,  subIndex,  isComptAccess,
                                     dataSize,  pBuf), errorCode, logLevel));
            return _result;
        }

        /// <summary>
        /// For a 64-bit read the value lands in the long. X4 prints every significant hex digit, so
        /// only values below 0x1000 get leading zeros.
        /// </summary>
        public static int ecSlv_ReadCoeSdo_A(int netID, int slaveIndex, int Index, int subIndex, int isComptAccess,
                                                     int dataSize, ref long pBuf, ref int errorCode, LogLevel logLevel = LogLevel.CMD)
        {
            int _result = SoftECAT.SafeNativeMethods.ecSlv_ReadCoeSdo_A(netID, slaveIndex, Index, subIndex, isComptAccess,
                                                           dataSize, ref pBuf, ref errorCode);
            Log.Add(new LogInfo("SoftECat", "ecSlv_ReadCoeSdo_A",
                               string.Format(
                                      "netID = {0}. slaveIndex = {1}. Index = 0x{2:X4}. SubIndex = 0x{3:X2}. IsComptAccess = {4}. dataSize = {5}. pBuf = 0x{6:X4}",
                                      netID, slaveIndex, Index, subIndex, isComptAccess,
                                     dataSize, pBuf), errorCode, logLevel));
            return _result;
        }

        public static int ecSlv_ReadCoeSdo_A(int netID, int slaveIndex, int Index, int subIndex, int isComptAccess,
                                                     int dataSize, ref float pBuf, ref int errorCode, LogLevel logLevel = LogLevel.CMD)
        {
            int _result = SoftECAT.SafeNativeMethods.ecSlv_ReadCoeSdo_A(netID, slaveIndex, Index, subIndex, isComptAccess,
                                                           dataSize, ref pBuf, ref errorCode);
            // The X specifier does not apply to floating-point values, so the float is printed as
            // its default text after a literal 0x.
            Log.Add(new LogInfo("SoftECat", "ecSlv_ReadCoeSdo_A",
                               string.Format(
                                      "netID = {0}. slaveIndex = {1}. Index = 0x{2:X4}. SubIndex = 0x{3:X2}. IsComptAccess = {4}. dataSize = {5}. pBuf = 0x{6}",
                                      netID, slaveIndex, Index, subIndex, isComptAccess,
                                     dataSize, pBuf), errorCode, logLevel));
            return _result;
        }

        /// <summary>
        /// As in the write overload, the array is not checked for null or compared with dataSize
        /// before the native call.
        /// </summary>
        public static int ecSlv_ReadCoeSdo_A(int netID, int slaveIndex, int Index, int subIndex, int isComptAccess,
                                                     int dataSize, byte[] pBuf, ref int errorCode, LogLevel logLevel = LogLevel.CMD)
        {
            int _result = 0;
            _result = SoftECAT.SafeNativeMethods.ecSlv_ReadCoeSdo_A(netID, slaveIndex, Index, subIndex, isComptAccess,
                                                           dataSize, pBuf, ref errorCode);
            Log.Add(new LogInfo("SoftECat", "ecSlv_ReadCoeSdo_A",
                               string.Format(
                                      "netID = {0}. slaveIndex = {1}. Index = 0x{2:X4}. SubIndex = 0x{3:X2}. IsComptAccess = {4}. dataSize = {5}. pBuf = 0x{6:X4}",
                                      netID, slaveIndex, Index, subIndex, isComptAccess,
                                     dataSize, pBuf), errorCode, logLevel));
            return _result;
        }
    }
}
