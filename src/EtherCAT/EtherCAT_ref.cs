/*
 * Wraps the native EtherCAT slave-access calls for CoE SDO objects, EEPROM bytes and low-level
 * registers, and logs each call. Every public method passes its arguments unchanged to one
 * SafeNativeMethods entry point. It then builds a LogInfo from the inputs and from the values the
 * native call left in its ref outputs, adds it through Log.Add, and returns the native result as
 * is. Overloads with the same name differ only in the C# type of the data buffer, and that type
 * picks the native variant: int gives the base one, long _L, float _F, byte[] _Array and IntPtr
 * _Ptr. Names ending in _A take an int station index; the others take a ushort physical address.
 * No method keeps state, checks its arguments or turns a failed call into an exception, so callers
 * must test the returned value and errorCode themselves.
 */
using System;

namespace ElvaVia.EtherCAT
{
    /// <summary>
    /// Ethercat函数引用的C#转换库
    /// </summary>
    public static class EtherCAT_ref
    {
        #region 8.2  伺服存取
        /// <summary>
        /// 异步读取伺服电机的COE目录SDO。
        /// </summary>
        /// <param name="netID">(输入)目标网络ID</param>
        /// <param name="slaveIndex">(输入)从端站号</param>
        /// <param name="Index">(输入)索引内容，可参考A.CoE目录表</param>
        /// <param name="subIndex">(输入)子索引内容，可参考A.CoE目录表</param>
        /// <param name="isComptAccess">(输入)存取方式：0:子索引寻址; 1:总存取寻址(CompleteAccess)</param>
        /// <param name="dataSize">(输入)读取数据的byte数</param>
        /// <param name="pBuf">(输出)串I存取的指针</param>
        /// <param name="errorCode">(输出)错误代码，若无错误则为0</param>
        public static int ecSlv_ReadCoeSdo_A(int netID, int slaveIndex, int Index, int subIndex, int isComptAccess, int dataSize, ref int pBuf, ref int errorCode, LogLevel logLevel = LogLevel.CMD)
        {
            // An int variable selects the plain native read. C# overload resolution on the ref
            // type of pBuf picks the path, so passing a long or float variable reaches a different
            // native function. Nothing here compares dataSize with the 4 bytes an int holds.
            int res = SafeNativeMethods.ecSlv_ReadCoeSdo_A(netID, slaveIndex, Index, subIndex, isComptAccess, dataSize, ref pBuf, ref errorCode);
            // The log entry is built after the call, so pBuf and errorCode show what the native
            // side left in them. With X4, an Index of 0x6041 prints as 6041 and a subIndex of 1
            // prints as 01. X sets only a minimum width, so a pBuf of -1 prints as FFFFFFFF.
            Log.Add(new LogInfo("EhterCAT", "ecSlv_ReadCoeSdo_A", $"netID = {netID}. slaveIndex = {slaveIndex}. Index = 0x{Index:X4}. SubIndex = 0x{subIndex:X2}. IsComptAccess = {isComptAccess}. dataSize = {dataSize}. pBuf = 0x{pBuf:X4}", errorCode, logLevel));
            // The native status comes back unchanged. This wrapper does not turn a failure into an
            // exception, so the caller must check this value and errorCode.
            return res;
        }
        /// <summary>
        /// 异步读取伺服电机的COE目录SDO。
        /// </summary>
        /// <param name="netID">(输入)目标网络ID</param>
        /// <param name="slaveIndex">(输入)从端站号</param>
        /// <param name="Index">(输入)索引内容，可参考A.CoE目录表</param>
        /// <param name="subIndex">(输入)子索引内容，可参考A.CoE目录表</param>
        /// <param name="isComptAccess">(输入)存取方式：0:子索引寻址; 1:总存取寻址(CompleteAccess)</param>
        /// <param name="dataSize">(输入)读取数据的byte数</param>
        /// <param name="pBuf">(输出)串I存取的指针</param>
        /// <param name="errorCode">(输出)错误代码，若无错误则为0</param>
        public static int ecSlv_ReadCoeSdo_A(int netID, int slaveIndex, int Index, int subIndex, int isComptAccess, int dataSize, ref long pBuf, ref int errorCode, LogLevel logLevel = LogLevel.CMD)
        {
            // A long variable routes to the _L native variant. dataSize travels separately from
            // the 8-byte long, and the wrapper does not check that it stays within those 8 bytes.
            int res = SafeNativeMethods.ecSlv_ReadCoeSdo_A_L(netID, slaveIndex, Index, subIndex, isComptAccess, dataSize, ref pBuf, ref errorCode);
            // This entry uses the same method name as the int overload, so the name alone does not
            // tell the overloads apart. For a long, X4 keeps every significant digit: 0x100000000
            // prints as 100000000.
            Log.Add(new LogInfo("EhterCAT", "ecSlv_ReadCoeSdo_A", $"netID = {netID}. slaveIndex = {slaveIndex}. Index = 0x{Index:X4}. SubIndex = 0x{subIndex:X2}. IsComptAccess = {isComptAccess}. dataSize = {dataSize}. pBuf = 0x{pBuf:X4}", errorCode, logLevel));
            // Returns the native status exactly as received.
            return res;
        }
        /// <summary>
        /// 异步读取伺服电机的COE目录SDO。
        /// </summary>
        /// <param name="netID">(输入)目标网络ID</param>
        /// <param name="slaveIndex">(输入)从端站号</param>
        /// <param name="Index">(输入)索引内容，可参考A.CoE目录表</param>
        /// <param name="subIndex">(输入)子索引内容，可参考A.CoE目录表</param>
        /// <param name="isComptAccess">(输入)存取方式：0:子索引寻址; 1:总存取寻址(CompleteAccess)</param>
        /// <param name="dataSize">(输入)读取数据的byte数</param>
        /// <param name="pBuf">(输出)串I存取的指针</param>
        /// <param name="errorCode">(输出)错误代码，若无错误则为0</param>
        public static int ecSlv_ReadCoeSdo_A(int netID, int slaveIndex, int Index, int subIndex, int isComptAccess, int dataSize, ref float pBuf, ref int errorCode, LogLevel logLevel = LogLevel.CMD)
        {
            // A float variable selects the _F native variant. The float is passed by ref, so the
            // call can overwrite the caller's variable directly.
            int res = SafeNativeMethods.ecSlv_ReadCoeSdo_A_F(netID, slaveIndex, Index, subIndex, isComptAccess, dataSize, ref pBuf, ref errorCode);
            // pBuf is interpolated here without a format specifier, so the float appears in its
            // default text form after the 0x label.
            Log.Add(new LogInfo("EhterCAT", "ecSlv_ReadCoeSdo_A", $"netID = {netID}. slaveIndex = {slaveIndex}. Index = 0x{Index:X4}. SubIndex = 0x{subIndex:X2}. IsComptAccess = {isComptAccess}. dataSize = {dataSize}. pBuf = 0x{pBuf}", errorCode, logLevel));
            return res;
        }
        /// <summary>
        /// 异步读取伺服电机的COE目录SDO。
        /// </summary>
        /// <param name="netID">(输入)目标网络ID</param>
        /// <param name="slaveIndex">(输入)从端站号</param>
        /// <param name="Index">(输入)索引内容，可参考A.CoE目录表</param>
        /// <param name="subIndex">(输入)子索引内容，可参考A.CoE目录表</param>
        /// <param name="isComptAccess">(输入)存取方式：0:子索引寻址; 1:总存取寻址(CompleteAccess)</param>
        /// <param name="dataSize">(输入)读取数据的byte数</param>
        /// <param name="pBuf">(输出)串I存取的指针</param>
        /// <param name="errorCode">(输出)错误代码，若无错误则为0</param>
        public static int ecSlv_ReadCoeSdo_A(int netID, int slaveIndex, int Index, int subIndex, int isComptAccess, int dataSize, byte[] pBuf, ref int errorCode, LogLevel logLevel = LogLevel.CMD)
        {
            // The array is passed without ref, so the call cannot replace the reference itself.
            // The array length is neither passed nor compared with dataSize, so the caller must
            // size pBuf to at least dataSize bytes.
            int res = SafeNativeMethods.ecSlv_ReadCoeSdo_A_Array(netID, slaveIndex, Index, subIndex, isComptAccess, dataSize, pBuf, ref errorCode);
            // Interpolating a byte array writes its type text, not its contents. The entry
            // therefore identifies the read by Index, subIndex and dataSize rather than by the
            // bytes returned.
            Log.Add(new LogInfo("EhterCAT", "ecSlv_ReadCoeSdo_A", $"netID = {netID}. slaveIndex = {slaveIndex}. Index = 0x{Index:X4}. SubIndex = 0x{subIndex:X2}. IsComptAccess = {isComptAccess}. dataSize = {dataSize}. pBuf = 0x{pBuf:X4}", errorCode, logLevel));
            return res;
        }

        /// <summary>
        /// 异步读取伺服电机的COE目录SDO。
        /// </summary>
        /// <param name="netID">(输入)目标网络ID</param>
        /// <param name="slaveIndex">(输入)从端站号</param>
        /// <param name="Index">(输入)索引内容，可参考A.CoE目录表</param>
        /// <param name="subIndex">(输入)子索引内容，可参考A.CoE目录表</param>
        /// <param name="isComptAccess">(输入)存取方式：0:子索引寻址; 1:总存取寻址(CompleteAccess)</param>
        /// <param name="dataSize">(输入)读取数据的byte数</param>
        /// <param name="pBuf">(输出)串I存取的指针</param>
        /// <param name="errorCode">(输出)错误代码，若无错误则为0</param>
        public static int ecSlv_ReadCoeSdo_A(int netID, int slaveIndex, int Index, int subIndex, int isComptAccess, int dataSize, ref IntPtr pBuf, ref int errorCode, LogLevel logLevel = LogLevel.CMD)
        {
            // Set to 0 at first, but the native result on the next line always replaces it.
            int res = 0;
            // The IntPtr is passed by ref, so the call can replace the pointer value itself. This
            // wrapper neither allocates nor frees any memory behind that pointer.
            res = SafeNativeMethods.ecSlv_ReadCoeSdo_A_Ptr(netID, slaveIndex, Index, subIndex, isComptAccess, dataSize, ref pBuf, ref errorCode);
            // Unlike the other read overloads, this one logs under its own _Ptr name, so
            // pointer-based reads can be picked out of the log.
            Log.Add(new LogInfo("EhterCAT", "ecSlv_ReadCoeSdo_A_Ptr", $"netID = {netID}. slaveIndex = {slaveIndex}. Index = 0x{Index:X4}. SubIndex = 0x{subIndex:X2}. IsComptAccess = {isComptAccess}. dataSize = {dataSize}. pBuf = 0x{pBuf:X4}", errorCode, logLevel));
            // Returns the native status without inspecting the pointer it produced.
            return res;
        }

        /// <summary>
        /// 同步读取伺服电机的COE目录SDO。
        /// </summary>
        /// <param name="netID">(输入)目标网络ID</param>
        /// <param name="slavePhysAddr">(输入)从端实地址</param>
        /// <param name="Index">(输入)索引内容，可参考A.CoE目录表</param>
        /// <param name="subIndex">(输入)子索引内容，可参考A.CoE目录表</param>
        /// <param name="isComptAccess">(输入)存取方式：0:子索引寻址; 1:总存取寻址(CompleteAccess)</param>
        /// <param name="dataSize">(输入)读取数据的byte数</param>
        /// <param name="pBuf">(输出)串I存取的指针</param>
        /// <param name="errorCode">(输出)错误代码，若无错误则为0</param>
        public static int ecSlv_ReadCoeSdo(int netID, ushort slavePhysAddr, int Index, int subIndex, int isComptAccess, int dataSize, ref int pBuf, ref int errorCode, LogLevel logLevel = LogLevel.CMD)
        {
            // This read addresses the slave by a ushort physical address rather than an int
            // station index. The int buffer again selects the plain native function.
            int res = SafeNativeMethods.ecSlv_ReadCoeSdo(netID, slavePhysAddr, Index, subIndex, isComptAccess, dataSize, ref pBuf, ref errorCode);
            // The physical address uses X4 after a 0x label: 0x1001 prints as 1001 and 5 prints as
            // 0005. A ushort can never need more than four digits.
            Log.Add(new LogInfo("EtherCAT", "ecSlv_ReadCoeSdo_A", $"netID = {netID}. slavePhysAddr = 0x{slavePhysAddr:X4}. Index = 0x{Index:X4}. SubIndex = 0x{subIndex:X2}. IsComptAccess = {isComptAccess}. dataSize = {dataSize}. pBuf = 0x{pBuf:X4}", errorCode, logLevel));
            // As with the index-based reads, the native status is passed straight back.
            return res;
        }
        /// <summary>
        /// 同步读取伺服电机的COE目录SDO。
        /// </summary>
        /// <param name="netID">(输入)目标网络ID</param>
        /// <param name="slavePhysAddr">(输入)从端实地址</param>
        /// <param name="Index">(输入)索引内容，可参考A.CoE目录表</param>
        /// <param name="subIndex">(输入)子索引内容，可参考A.CoE目录表</param>
        /// <param name="isComptAccess">(输入)存取方式：0:子索引寻址; 1:总存取寻址(CompleteAccess)</param>
        /// <param name="dataSize">(输入)读取数据的byte数</param>
        /// <param name="pBuf">(输出)串I存取的指针</param>
        /// <param name="errorCode">(输出)错误代码，若无错误则为0</param>
        public static int ecSlv_ReadCoeSdo(int netID, ushort slavePhysAddr, int Index, int subIndex, int isComptAccess, int dataSize, ref float pBuf, ref int errorCode, LogLevel logLevel = LogLevel.CMD)
        {
            // A float buffer routes this physical-address read to ecSlv_ReadCoeSdo_F. Because pBuf
            // is passed by ref, the result can land directly in the caller's float.
            int res = SafeNativeMethods.ecSlv_ReadCoeSdo_F(netID, slavePhysAddr, Index, subIndex, isComptAccess, dataSize, ref pBuf, ref errorCode);
            // pBuf is written in its plain float text form, with no hex specifier and no 0x label.
            Log.Add(new LogInfo("EtherCAT", "ecSlv_ReadCoeSdo_A", $"netID = {netID}. slavePhysAddr = 0x{slavePhysAddr:X4}. Index = 0x{Index:X4}. SubIndex = 0x{subIndex:X2}. IsComptAccess = {isComptAccess}. dataSize = {dataSize}. pBuf = {pBuf}", errorCode, logLevel));
            return res;
        }
        /// <summary>
        /// 同步读取伺服电机的COE目录SDO。
        /// </summary>
        /// <param name="netID">(输入)目标网络ID</param>
        /// <param name="slavePhysAddr">(输入)从端实地址</param>
        /// <param name="Index">(输入)索引内容，可参考A.CoE目录表</param>
        /// <param name="subIndex">(输入)子索引内容，可参考A.CoE目录表</param>
        /// <param name="isComptAccess">(输入)存取方式：0:子索引寻址; 1:总存取寻址(CompleteAccess)</param>
        /// <param name="dataSize">(输入)读取数据的byte数</param>
        /// <param name="pBuf">(输出)串I存取的指针</param>
        /// <param name="errorCode">(输出)错误代码，若无错误则为0</param>
        public static int ecSlv_ReadCoeSdo(int netID, ushort slavePhysAddr, int Index, int subIndex, int isComptAccess, int dataSize, byte[] pBuf, ref int errorCode, LogLevel logLevel = LogLevel.CMD)
        {
            // This is the array form of the physical-address read. Only the array goes across, not
            // its length, so dataSize must not exceed pBuf.Length.
            int res = SafeNativeMethods.ecSlv_ReadCoeSdo_Array(netID, slavePhysAddr, Index, subIndex, isComptAccess, dataSize, pBuf, ref errorCode);
            // The array is interpolated without a format, so the entry shows its type text rather
            // than the bytes read.
            Log.Add(new LogInfo("EtherCAT", "ecSlv_ReadCoeSdo_A", $"netID = {netID}. slavePhysAddr = 0x{slavePhysAddr:X4}. Index = 0x{Index:X4}. SubIndex = 0x{subIndex:X2}. IsComptAccess = {isComptAccess}. dataSize = {dataSize}. pBuf = {pBuf}", errorCode, logLevel));
            // Returns the native status unchanged.
            return res;
        }

        /// <summary>
        /// 异步更新伺服电机的COE目录SDO(所有伺服皆使用总存取寻址)。
        /// </summary>
        /// <param name="netID">(输入)目标网络ID</param>
        /// <param name="slaveIndex">(输入)从端站号</param>
        /// <param name="Index">(输入)索引内容，可参考A.CoE目录表</param>
        /// <param name="subIndex">(输入)子索引内容，可参考A.CoE目录表</param>
        /// <param name="isComptAccess">(输入)存取方式：0:子索引寻址; 1:总存取寻址(CompleteAccess)</param>
        /// <param name="dataSize">(输入)数据指针串I的byte数</param>
        /// <param name="pBuf">(输入)输入欲更新的值</param>
        /// <param name="errorCode">(输出)错误代码，若无错误则为0</param>
        public static int ecSlv_WriteCoeSdo_A(int netID, int slaveIndex, int Index, int subIndex, int isComptAccess, int dataSize, ref int pBuf, ref int errorCode, LogLevel logLevel = LogLevel.CMD)
        {
            // A write starts from the value the caller put in pBuf. Because the value is still
            // passed by ref, the log line after the call shows pBuf as it stands on return.
            int res = SafeNativeMethods.ecSlv_WriteCoeSdo_A(netID, slaveIndex, Index, subIndex, isComptAccess, dataSize, ref pBuf, ref errorCode);
            // Entries from here on carry the EtherCAT source tag. A pBuf of 0x0F is logged as
            // 000F.
            Log.Add(new LogInfo("EtherCAT", "ecSlv_WriteCoeSdo_A", $"netID = {netID}. slaveIndex = {slaveIndex}. Index = 0x{Index:X4}. SubIndex = 0x{subIndex:X2}. IsComptAccess = {isComptAccess}. dataSize = {dataSize}. pBuf = 0x{pBuf:X4}", errorCode, logLevel));
            // The native status is returned unchanged; a write failure appears only here and in
            // errorCode.
            return res;
        }
        /// <summary>
        /// 异步更新伺服电机的COE目录SDO(所有伺服皆使用总存取寻址)。
        /// </summary>
        /// <param name="netID">(输入)目标网络ID</param>
        /// <param name="slaveIndex">(输入)从端站号</param>
        /// <param name="Index">(输入)索引内容，可参考A.CoE目录表</param>
        /// <param name="subIndex">(输入)子索引内容，可参考A.CoE目录表</param>
        /// <param name="isComptAccess">(输入)存取方式：0:子索引寻址; 1:总存取寻址(CompleteAccess)</param>
        /// <param name="dataSize">(输入)数据指针串I的byte数</param>
        /// <param name="pBuf">(输入)输入欲更新的值</param>
        /// <param name="errorCode">(输出)错误代码，若无错误则为0</param>
        public static int ecSlv_WriteCoeSdo_A(int netID, int slaveIndex, int Index, int subIndex, int isComptAccess, int dataSize, ref long pBuf, ref int errorCode, LogLevel logLevel = LogLevel.CMD)
        {
            // A long value goes to ecSlv_WriteCoeSdo_A_L. The wrapper does not check that dataSize
            // lies within the 8 bytes the long provides.
            int res = SafeNativeMethods.ecSlv_WriteCoeSdo_A_L(netID, slaveIndex, Index, subIndex, isComptAccess, dataSize, ref pBuf, ref errorCode);
            // Hex formatting of a long keeps all digits, so a value of -1 logs as
            // FFFFFFFFFFFFFFFF.
            Log.Add(new LogInfo("EtherCAT", "ecSlv_WriteCoeSdo_A", $"netID = {netID}. slaveIndex = {slaveIndex}. Index = 0x{Index:X4}. SubIndex = 0x{subIndex:X2}. IsComptAccess = {isComptAccess}. dataSize = {dataSize}. pBuf = 0x{pBuf:X4}", errorCode, logLevel));
            // Returns the native status exactly as received.
            return res;
        }
        /// <summary>
        /// 异步更新伺服电机的COE目录SDO(所有伺服皆使用总存取寻址)。
        /// </summary>
        /// <param name="netID">(输入)目标网络ID</param>
        /// <param name="slaveIndex">(输入)从端站号</param>
        /// <param name="Index">(输入)索引内容，可参考A.CoE目录表</param>
        /// <param name="subIndex">(输入)子索引内容，可参考A.CoE目录表</param>
        /// <param name="isComptAccess">(输入)存取方式：0:子索引寻址; 1:总存取寻址(CompleteAccess)</param>
        /// <param name="dataSize">(输入)数据指针串I的byte数</param>
        /// <param name="pBuf">(输入)输入欲更新的值</param>
        /// <param name="errorCode">(输出)错误代码，若无错误则为0</param>
        public static int ecSlv_WriteCoeSdo_A(int netID, int slaveIndex, int Index, int subIndex, int isComptAccess, int dataSize, ref float pBuf, ref int errorCode, LogLevel logLevel = LogLevel.CMD)
        {
            // A float write goes to the _F variant. The float is handed over by ref and is not
            // converted to an integer in this wrapper.
            int res = SafeNativeMethods.ecSlv_WriteCoeSdo_A_F(netID, slaveIndex, Index, subIndex, isComptAccess, dataSize, ref pBuf, ref errorCode);
            // The float appears in its default text form after the 0x label, since no format
            // specifier is given.
            Log.Add(new LogInfo("EtherCAT", "ecSlv_WriteCoeSdo_A", $"netID = {netID}. slaveIndex = {slaveIndex}. Index = 0x{Index:X4}. SubIndex = 0x{subIndex:X2}. IsComptAccess = {isComptAccess}. dataSize = {dataSize}. pBuf = 0x{pBuf}", errorCode, logLevel));
            return res;
        }
        /// <summary>
        /// 异步更新伺服电机的COE目录SDO(所有伺服皆使用总存取寻址)。
        /// </summary>
        /// <param name="netID">(输入)目标网络ID</param>
        /// <param name="slaveIndex">(输入)从端站号</param>
        /// <param name="Index">(输入)索引内容，可参考A.CoE目录表</param>
        /// <param name="subIndex">(输入)子索引内容，可参考A.CoE目录表</param>
        /// <param name="isComptAccess">(输入)存取方式：0:子索引寻址; 1:总存取寻址(CompleteAccess)</param>
        /// <param name="dataSize">(输入)数据指针串I的byte数</param>
        /// <param name="pBuf">(输入)输入欲更新的值</param>
        /// <param name="errorCode">(输出)错误代码，若无错误则为0</param>
        public static int ecSlv_WriteCoeSdo_A(int netID, int slaveIndex, int Index, int subIndex, int isComptAccess, int dataSize, byte[] pBuf, ref int errorCode, LogLevel logLevel = LogLevel.CMD)
        {
            // This is the array form of the station-index write. The caller fills pBuf before the
            // call and must supply at least dataSize bytes, because the array length is neither
            // passed nor checked.
            int res = SafeNativeMethods.ecSlv_WriteCoeSdo_A_Array(netID, slaveIndex, Index, subIndex, isComptAccess, dataSize, pBuf, ref errorCode);
            // The logged pBuf shows the array's type text, not the bytes written. Index, subIndex
            // and dataSize are what identify the write in the log.
            Log.Add(new LogInfo("EtherCAT", "ecSlv_WriteCoeSdo_A", $"netID = {netID}. slaveIndex = {slaveIndex}. Index = 0x{Index:X4}. SubIndex = 0x{subIndex:X2}. IsComptAccess = {isComptAccess}. dataSize = {dataSize}. pBuf = 0x{pBuf:X4}", errorCode, logLevel));
            // Returns the native status unchanged.
            return res;
        }



        /// <summary>
        /// 更新伺服电机的COE目录SDO(所有伺服皆使用总存取寻址)。
        /// </summary>
        /// <param name="netID">(输入)目标网络ID</param>
        /// <param name="slavePhysAddr">(输入)从端实地址</param>
        /// <param name="Index">(输入)索引内容，可参考A.CoE目录表</param>
        /// <param name="subIndex">(输入)子索引内容，可参考A.CoE目录表</param>
        /// <param name="isComptAccess">(输入)存取方式：0:子索引寻址; 1:总存取寻址(CompleteAccess)</param>
        /// <param name="dataSize">(输入)数据指针串I的byte数</param>
        /// <param name="pBuf">(输入)输入欲更新的值</param>
        /// <param name="errorCode">(输出)错误代码，若无错误则为0</param>
        public static int ecSlv_WriteCoeSdo(int netID, ushort slavePhysAddr, int Index, int subIndex, int isComptAccess, int dataSize, ref int pBuf, ref int errorCode, LogLevel logLevel = LogLevel.CMD)
        {
            // This write addresses the slave by physical address with an int value. The ushort
            // parameter limits the address to 0 through 0xFFFF, so a caller holding an int address
            // must cast it first.
            int res = SafeNativeMethods.ecSlv_WriteCoeSdo(netID, slavePhysAddr, Index, subIndex, isComptAccess, dataSize, ref pBuf, ref errorCode);
            // The entry uses the name ecSlv_WriteCoeSdo without the _A suffix, which separates
            // physical-address writes from station-index writes in the log.
            Log.Add(new LogInfo("EtherCAT", "ecSlv_WriteCoeSdo", $"netID = {netID}. slavePhysAddr = 0x{slavePhysAddr:X4}. Index = 0x{Index:X4}. SubIndex = 0x{subIndex:X2}. IsComptAccess = {isComptAccess}. dataSize = {dataSize}. pBuf = 0x{pBuf:X4}", errorCode, logLevel));
            // Returns the native status as is.
            return res;
        }
        /// <summary>
        /// 更新伺服电机的COE目录SDO(所有伺服皆使用总存取寻址)。
        /// </summary>
        /// <param name="netID">(输入)目标网络ID</param>
        /// <param name="slavePhysAddr">(输入)从端实地址</param>
        /// <param name="Index">(输入)索引内容，可参考A.CoE目录表</param>
        /// <param name="subIndex">(输入)子索引内容，可参考A.CoE目录表</param>
        /// <param name="isComptAccess">(输入)存取方式：0:子索引寻址; 1:总存取寻址(CompleteAccess)</param>
        /// <param name="dataSize">(输入)数据指针串I的byte数</param>
        /// <param name="pBuf">(输入)输入欲更新的值</param>
        /// <param name="errorCode">(输出)错误代码，若无错误则为0</param>
        public static int ecSlv_WriteCoeSdo(int netID, ushort slavePhysAddr, int Index, int subIndex, int isComptAccess, int dataSize, ref float pBuf, ref int errorCode, LogLevel logLevel = LogLevel.CMD)
        {
            // A float value written by physical address routes to ecSlv_WriteCoeSdo_F. The float
            // is passed by ref like the other scalar buffers.
            int res = SafeNativeMethods.ecSlv_WriteCoeSdo_F(netID, slavePhysAddr, Index, subIndex, isComptAccess, dataSize, ref pBuf, ref errorCode);
            // The float is interpolated with no format specifier; the address and Index keep their
            // X4 hex form.
            Log.Add(new LogInfo("EtherCAT", "ecSlv_WriteCoeSdo", $"netID = {netID}. slavePhysAddr = 0x{slavePhysAddr:X4}. Index = 0x{Index:X4}. SubIndex = 0x{subIndex:X2}. IsComptAccess = {isComptAccess}. dataSize = {dataSize}. pBuf = 0x{pBuf}", errorCode, logLevel));
            return res;
        }
        /// <summary>
        /// 更新伺服电机的COE目录SDO(所有伺服皆使用总存取寻址)。
        /// </summary>
        /// <param name="netID">(输入)目标网络ID</param>
        /// <param name="slavePhysAddr">(输入)从端实地址</param>
        /// <param name="Index">(输入)索引内容，可参考A.CoE目录表</param>
        /// <param name="subIndex">(输入)子索引内容，可参考A.CoE目录表</param>
        /// <param name="isComptAccess">(输入)存取方式：0:子索引寻址; 1:总存取寻址(CompleteAccess)</param>
        /// <param name="dataSize">(输入)数据指针串I的byte数</param>
        /// <param name="pBuf">(输入)输入欲更新的值</param>
        /// <param name="errorCode">(输出)错误代码，若无错误则为0</param>
        public static int ecSlv_WriteCoeSdo(int netID, ushort slavePhysAddr, int Index, int subIndex, int isComptAccess, int dataSize, byte[] pBuf, ref int errorCode, LogLevel logLevel = LogLevel.CMD)
        {
            // This is the array write by physical address. The same sizing rule applies:
            // pBuf.Length must be at least dataSize, because only the array goes across.
            int res = SafeNativeMethods.ecSlv_WriteCoeSdo_Array(netID, slavePhysAddr, Index, subIndex, isComptAccess, dataSize, pBuf, ref errorCode);
            // As in the other array overloads, the array's contents are not written into the log
            // message.
            Log.Add(new LogInfo("EtherCAT", "ecSlv_WriteCoeSdo", $"netID = {netID}. slavePhysAddr = 0x{slavePhysAddr:X4}. Index = 0x{Index:X4}. SubIndex = 0x{subIndex:X2}. IsComptAccess = {isComptAccess}. dataSize = {dataSize}. pBuf = 0x{pBuf:X4}", errorCode, logLevel));
            // Returns the native status unchanged.
            return res;
        }

        /// <summary>
        /// 异步写入EEPR的信息。
        /// </summary>
        /// <param name="netID">(输入)目标网络ID</param>
        /// <param name="slaveIndex">(输入)从端站号</param>
        /// <param name="eeprAddr">(输入)EEPROM的byte地址(0~0xFFFC)</param>
        /// <param name="dataSize">(输入)数据指针串I的byte数</param>
        /// <param name="pData">(输入)在串I中等待被写入EEPROM的byte</param>
        /// <param name="errorCode">(输出)错误代码，若无错误则为0</param>
        public static int ecSlv_WriteEEPR_A(int netID, int slaveIndex, int eeprAddr, int dataSize, ref int pData, ref int errorCode, LogLevel logLevel = LogLevel.CMD)
        {
            // This is the EEPROM write by station index. eeprAddr is passed as given; nothing here
            // holds it to the documented 0 to 0xFFFC range or checks that dataSize fits in the
            // 4-byte int pData.
            int res = SafeNativeMethods.ecSlv_WriteEEPR_A(netID, slaveIndex, eeprAddr, dataSize, ref pData, ref errorCode);
            // eeprAddr prints as at least four hex digits, so 0x0100 appears as 0100.
            Log.Add(new LogInfo("EtherCAT", "ecSlv_WriteEEPR_A", $"netID = {netID}. slaveIndex = {slaveIndex}. eeprAddr = 0x{eeprAddr:X4}. dataSize = {dataSize}. pData = 0x{pData:X4}", errorCode, logLevel));
            // Returns the native status unchanged.
            return res;
        }
        /// <summary>
        /// 异步写入EEPR的信息。
        /// </summary>
        /// <param name="netID">(输入)目标网络ID</param>
        /// <param name="slavePhysAddr">(输入)从端实地址</param>
        /// <param name="eeprAddr">(输入)EEPROM的byte地址(0~0xFFFC)</param>
        /// <param name="dataSize">(输入)数据指针串I的byte数</param>
        /// <param name="pData">(输入)在串I中等待被写入EEPROM的byte</param>
        /// <param name="errorCode">(输出)错误代码，若无错误则为0</param>
        public static int ecSlv_WriteEEPR(int netID, ushort slavePhysAddr, int eeprAddr, int dataSize, ref int pData, ref int errorCode, LogLevel logLevel = LogLevel.CMD)
        {
            // This EEPROM write addresses the slave by a ushort physical address. The value to
            // write comes from pData, which is still passed by ref.
            int res = SafeNativeMethods.ecSlv_WriteEEPR(netID, slavePhysAddr, eeprAddr, dataSize, ref pData, ref errorCode);
            // Both the physical address and eeprAddr are logged in X4 hex with a 0x label.
            Log.Add(new LogInfo("EtherCAT", "ecSlv_WriteEEPR", $"netID = {netID}. slavePhysAddr = 0x{slavePhysAddr:X4}. eeprAddr = 0x{eeprAddr:X4}. dataSize = {dataSize}. pData = 0x{pData:X4}", errorCode, logLevel));
            // Returns the native status as is.
            return res;
        }

        /// <summary>
        /// 异步读取EEPR的信息。
        /// </summary>
        /// <param name="netID">(输入)目标网络ID</param>
        /// <param name="slaveIndex">(输入)从端站号</param>
        /// <param name="eeprAddr">(输入)EEPROM的byte地址(0~0xFFFC)</param>
        /// <param name="dataSize">(输入)要读取数据的byte数</param>
        /// <param name="pData">(输出)在串I中等待被读取EEPROM的byte</param>
        /// <param name="errorCode">(输出)错误代码，若无错误则为0</param>
        public static int ecSlv_ReadEEPR_A(int netID, int slaveIndex, int eeprAddr, int dataSize, ref int pData, ref int errorCode, LogLevel logLevel = LogLevel.CMD)
        {
            // This EEPROM read addresses the slave by station index. Because pData is passed by
            // ref, the call can place the read bytes in the caller's int, which holds at most 4
            // bytes.
            int res = SafeNativeMethods.ecSlv_ReadEEPR_A(netID, slaveIndex, eeprAddr, dataSize, ref pData, ref errorCode);
            // The entry is built after the call, so the logged pData is the value on return, not
            // the value passed in.
            Log.Add(new LogInfo("EtherCAT", "ecSlv_ReadEEPR_A", $"netID = {netID}. slaveIndex = {slaveIndex}. eeprAddr = 0x{eeprAddr:X4}. dataSize = {dataSize}. pData = 0x{pData:X4}", errorCode, logLevel));
            // Returns the native status unchanged; errorCode carries the detail.
            return res;
        }
        /// <summary>
        /// 异步读取EEPR的信息。
        /// </summary>
        /// <param name="netID">(输入)目标网络ID</param>
        /// <param name="slavePhysAddr">(输入)从端实地址</param>
        /// <param name="eeprAddr">(输入)EEPROM的byte地址(0~0xFFFC)</param>
        /// <param name="dataSize">(输入)要读取数据的byte数</param>
        /// <param name="pData">(输出)在串I中等待被读取EEPROM的byte</param>
        /// <param name="errorCode">(输出)错误代码，若无错误则为0</param>
        public static int ecSlv_ReadEEPR(int netID, ushort slavePhysAddr, int eeprAddr, int dataSize, ref int pData, ref int errorCode, LogLevel logLevel = LogLevel.CMD)
        {
            // This EEPROM read addresses the slave by physical address. Its argument order and
            // buffer type match the station-index read except for the address parameter.
            int res = SafeNativeMethods.ecSlv_ReadEEPR(netID, slavePhysAddr, eeprAddr, dataSize, ref pData, ref errorCode);
            // Here the physical address is formatted as X4 with no 0x label, so 0x1001 appears as
            // bare 1001 next to the 0x-prefixed eeprAddr and pData.
            Log.Add(new LogInfo("EtherCAT", "ecSlv_ReadEEPR", $"netID = {netID}. slavePhysAddr = {slavePhysAddr:X4}. eeprAddr = 0x{eeprAddr:X4}. dataSize = {dataSize}. pData = 0x{pData:X4}", errorCode, logLevel));
            // Returns the native status as is.
            return res;
        }

        /// <summary>
        /// 异步读取LLREGISTER的值。
        /// </summary>
        /// <param name="netID">(输入)目标网络ID</param>
        /// <param name="slaveIndex">(输入)从端站号</param>
        /// <param name="register">(输入)读LLREGISTER的值，reg_Type为0x30</param>
        /// <param name="size">(输入)要读取数据的byte数</param>
        public static int ecSlv_ReadReg_A(int netID, int slaveIndex, int register, int size, ref int pData, ref int errorCode, LogLevel logLevel = LogLevel.CMD)
        {
            // This low-level register read addresses the slave by station index. pData is a single
            // 4-byte int, and the wrapper does not compare size with that width.
            int res = SafeNativeMethods.ecSlv_ReadReg_A(netID, slaveIndex, register, size, ref pData, ref errorCode);
            // The register number prints as four hex digits, so 0x0130 appears as 0130.
            Log.Add(new LogInfo("EtherCAT", "ecSlv_ReadReg_A", $"netID = {netID}. slaveIndex = {slaveIndex}. register = 0x{register:X4}. size = {size}. pData = 0x{pData:X4}", errorCode, logLevel));
            // Returns the native status unchanged.
            return res;
        }
        /// <summary>
        /// 异步读取LLREGISTER的值。
        /// </summary>
        /// <param name="netID">(输入)目标网络ID</param>
        /// <param name="slavePhysAddr">(输入)从端实地址</param>
        /// <param name="register">(输入)读LLREGISTER的值，reg_Type为0x30</param>
        /// <param name="size">(输入)要读取数据的byte数</param>
        public static int ecSlv_ReadReg(int netID, ushort slavePhysAddr, int register, int size, ref int pData, ref int errorCode, LogLevel logLevel = LogLevel.CMD)
        {
            // This register read addresses the slave by physical address. register and size are
            // forwarded exactly as given.
            int res = SafeNativeMethods.ecSlv_ReadReg(netID, slavePhysAddr, register, size, ref pData, ref errorCode);
            // As in the physical-address EEPROM read, the address appears as bare hex digits with
            // no 0x label.
            Log.Add(new LogInfo("EtherCAT", "ecSlv_ReadReg", $"netID = {netID}. slavePhysAddr = {slavePhysAddr:X4}. register = 0x{register:X4}. size = {size}. pData = 0x{pData:X4}", errorCode, logLevel));
            // Returns the native status as is.
            return res;
        }

        /// <summary>
        /// 异步写入LLREGISTER的值。
        /// </summary>
        /// <param name="netID">(输入)目标网络ID</param>
        /// <param name="slaveIndex">(输入)从端站号</param>
        /// <param name="register">(输入)读LLREGISTER的值，reg_Type为0x30</param>
        /// <param name="size">(输入)要读取数据的byte数</param>
        public static int ecSlv_WriteReg_A(int netID, int slaveIndex, int register, int size, ref int pData, ref int errorCode, LogLevel logLevel = LogLevel.CMD)
        {
            // This register write addresses the slave by station index. pData supplies the value
            // to write but is still passed by ref, so it may differ after the call.
            int res = SafeNativeMethods.ecSlv_WriteReg_A(netID, slaveIndex, register, size, ref pData, ref errorCode);
            // The entry is logged after the call, so pData shows its value on return.
            Log.Add(new LogInfo("EtherCAT", "ecSlv_WriteReg_A", $"netID = {netID}. slaveIndex = {slaveIndex}. register = 0x{register:X4}. size = {size}. pData = 0x{pData:X4}", errorCode, logLevel));
            // Returns the native status unchanged.
            return res;
        }
        /// <summary>
        /// 异步写入LLREGISTER的值。
        /// </summary>
        /// <param name="netID">(输入)目标网络ID</param>
        /// <param name="slavePhysAddr">(输入)从端实地址</param>
        /// <param name="register">(输入)读LLREGISTER的值，reg_Type为0x30</param>
        /// <param name="size">(输入)要读取数据的byte数</param>
        public static int ecSlv_WriteReg(int netID, ushort slavePhysAddr, int register, int size, ref int pData, ref int errorCode, LogLevel logLevel = LogLevel.CMD)
        {
            // This register write addresses the slave by physical address. Apart from the address
            // parameter, it mirrors the station-index write.
            int res = SafeNativeMethods.ecSlv_WriteReg(netID, slavePhysAddr, register, size, ref pData, ref errorCode);
            // The entry records the address, register, size and resulting pData together with the
            // errorCode the call produced.
            Log.Add(new LogInfo("EtherCAT", "ecSlv_WriteReg", $"netID = {netID}. slavePhysAddr = {slavePhysAddr:X4}. register = 0x{register:X4}. size = {size}. pData = 0x{pData:X4}", errorCode, logLevel));
            // Like every wrapper in this class, it returns the native status unchanged, so callers
            // decide how to handle a nonzero errorCode.
            return res;
        }
        #endregion
    }
}
