/*
 * Adapts a cEIP node to the Info_Dev base, reporting pulse output as its device property and
 * advertising only device reset, MPG and master-slave support. Version comparison sends a manual
 * packet, reads one answer value and formats it into ver_Fw. Emergency and node reset go through
 * per-node driver calls keyed by ID. Of the list-motion calls, only cemLmBeginList receives ID
 * along with the list index and axis mask; the later begin/end/start/stop calls pass just lmIndex.
 * Each call except LmStop stores its code in errorCode and logs it.
 */
using System;

namespace ElvaVia
{
    using ElvaVia.cEIP;
    
    public sealed class Info_Dev_cEIP : Info_Dev, iListMotion
    {
        public Info_Dev_cEIP(string deviceName, DevType deviceType, int deviceID) : base(deviceName, deviceType, deviceID)
        {
            deviceProperty = ElvaVia.DeviceProperty.PULSE;
        }

        protected override void SetSupportedFunction()
        {
            supportDevFunction = SupportDevFunction.DeviceReset;
            supportMotionFunction = SupportMotionFunction.MPG | SupportMotionFunction.MasterSlave;
        }

        protected override void CompareVersion()
        {
            ReadFwVersion();
        }

        private void ReadFwVersion()
        {
            int cemOpCode = 36864;
            // Both buffers hold ten values, but reqNum and ansNum ask for one each, and only
            // ansValue[0] is read.
            double[] reqValue = new double[10];
            double[] ansValue = new double[10];
            int reqNum = 1;

            int ansNum = 1;

            errorCode = SafeNativeMethods.cemAdvManualPacket(ID, cemOpCode, reqValue, reqNum, ansValue, ansNum, 0, 0);

            // On failure ver_Fw keeps whatever value it already had.
            if (errorCode == 0)
            {
                string tempStr = ansValue[0].ToString();
                ver_Fw = string.Format("{0}.{1}.0.0", tempStr.Substring(0, 1), tempStr.Substring(1, tempStr.Length - 1));
            }
        }

        public override bool Emergency   //Emergency 상태 확인
        {
            get
            {
                // Every poll is logged, and the cache is overwritten with the driver's answer.
                errorCode = SafeNativeMethods.ceGnEmergency_Get(ID, ref tempEmergency);
                Log.Add(new LogInfo(Name, "ceGnEmergency_Get", string.Format("nodeID = {0}. value = {1}", ID, tempEmergency), errorCode, LogLevel.ALL));

                deviceEmergency = tempEmergency == 1;
                return deviceEmergency;
            }
            set
            {
                errorCode = SafeNativeMethods.ceGnEmergency_Set(ID, value ? 1 : 0);
                Log.Add(new LogInfo(Name, "ceGnEmergency_Set", string.Format("nodeID = {0}. value = {1}", ID, value), errorCode, LogLevel.CMD));

                // The cache follows the requested value only when the driver returns zero.
                if (errorCode == 0) deviceEmergency = value;
            }
        }

        public override bool ResetFW()   //FW 리셋
        {
            throw new NotSupportedException();
        }

        public override bool ResetComm()   //통신 리셋
        {
            throw new NotSupportedException();
        }

        public override bool ResetDevice()   //Device 리셋
        {
            // Resets the node with mode 2; success means a zero driver code.
            errorCode = SafeNativeMethods.ceGnResetNode(ID, 2);
            Log.Add(new LogInfo(Name, "ceGnResetNode", string.Format("nodeID = {0}. resetMode = 2", ID), errorCode, LogLevel.CMD));

            return (errorCode == 0);
        }

        public void LmBeginList(int lmIndex, int lmAxisMask)   //Motion Sequence 시작
        {
            try
            {
                // Argument order is list index, then device ID, then axis mask; this is the only
                // list call that names the device.
                errorCode = SafeNativeMethods.cemLmBeginList(lmIndex, ID, lmAxisMask);
                Log.Add(new LogInfo(lmIndex.ToString(), "cemLmBeginList", string.Format("mapMask = {0}", lmAxisMask), errorCode, LogLevel.CMD));
            }
            catch (Exception err)
            {
                Log.Add(new LogInfo(lmIndex.ToString(), "LmBeginList", err));
            }
        }

        public void LmEndList(int lmIndex)   //Motion Sequence 종료
        {
            try
            {
                errorCode = SafeNativeMethods.cemLmEndList(lmIndex);
                // Exceptions are logged and swallowed, so failure shows only through errorCode.
                Log.Add(new LogInfo(lmIndex.ToString(), "cemLmEndList", errorCode, LogLevel.CMD));
            }
            catch (Exception err)
            {
                Log.Add(new LogInfo(lmIndex.ToString(), "LmEndList", err));
            }
        }

        public void LmStart(int lmIndex)  //Motion Sequence를 시작
        {
            try
            {
                errorCode = SafeNativeMethods.cemLmStart(lmIndex);
                Log.Add(new LogInfo(lmIndex.ToString(), "cemLmStart", errorCode, LogLevel.CMD));
            }
            catch (Exception err)
            {
                Log.Add(new LogInfo(lmIndex.ToString(), "LmStart", err));
            }
        }

        public void LmStop(int lmIndex)  //Motion Sequence를 정지
        {
            // The stop arguments 0, 1, 1 are fixed. The result code is discarded, not stored or
            // logged, and an exception reaches the caller, unlike the other list calls.
            SafeNativeMethods.cemLmStop(lmIndex, 0, 1, 1);
        }

        public override bool UnloadDevice()
        {
            // Reports success without calling the driver.
            return true;
        }
    }
}
