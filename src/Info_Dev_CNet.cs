/*
 * Adapts a CNet device to the Info_Dev base through native driver calls on ring 0. Each reset call
 * stores the driver's code in errorCode, logs it, and reports success only when that code is zero.
 * Emergency is a plain stored flag that never calls the driver, and firmware reset throws.
 */
using System;

namespace ElvaVia
{
    using ElvaVia.CNet;

    public sealed class Info_Dev_CNet : Info_Dev
    {
        public Info_Dev_CNet(string deviceName, DevType deviceType, int deviceID) : base(deviceName, deviceType, deviceID)
        {
        }

        protected override void SetSupportedFunction()
        {
            // Only device and communication reset are advertised, and ResetFW throws to match.
            supportDevFunction = SupportDevFunction.DeviceReset | SupportDevFunction.CommReset;   //supportDevFunction
        }

        protected override void CompareVersion()
        {
        }

        public override bool Emergency
        {
            get;
            set;
        }

        public override bool ResetFW()   //FW 리셋
        {
            throw new NotSupportedException();
        }

        public override bool ResetComm()   //통신 리셋
        {
            errorCode = SafeNativeMethods.cmnGnResetRing(ID, 0);
            Log.Add(new LogInfo(Name, "cmnGnResetRing", string.Format("DeviceID : {0}, RingNo : 0", ID), errorCode, LogLevel.CMD));

            return errorCode == 0;
        }

        public override bool ResetDevice()   //Device 리셋
        {
            errorCode = SafeNativeMethods.cmnGnResetDevice(ID, 0);
            Log.Add(new LogInfo(Name, "cmnGnResetDevice", string.Format("DeviceID : {0}, RingNo : 0", ID), errorCode, LogLevel.CMD));

            return errorCode == 0;
        }

        public override bool UnloadDevice()
        {
            try
            {
                // If this call throws, errorCode keeps the code from whatever call last set it,
                // and the return value follows that stale code.
                errorCode = SafeNativeMethods.cmnGnUnloadDevice();
                Log.Add(new LogInfo(Name, "UnloadDevice", string.Format("DeviceType : {0}", DeviceType), errorCode, LogLevel.CMD));
            }
            catch (Exception err)
            {
                Log.Add(new LogInfo(Name, "UnloadDevice", err));
            }

            return errorCode == 0;
        }
    }
}
