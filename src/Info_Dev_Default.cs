/*
 * Adapts a device on the CMM native driver, whose calls take no device ID, to the Info_Dev base.
 * Emergency reads and writes go through global driver calls and are cached in deviceEmergency. A
 * read is logged only when the cached state changes. Device reset is the only working reset,
 * UnloadDevice never calls the driver, and the constructor sets only motion features.
 */
using System;

namespace ElvaVia
{
    using ElvaVia.CMM;

    public sealed class Info_Dev_Default : Info_Dev
    {
        public Info_Dev_Default(string deviceName, DevType deviceType, int deviceID) : base(deviceName, deviceType, deviceID)
        {
            deviceProperty = ElvaVia.DeviceProperty.NONE;     //DeviceProperty
        }

        protected override void SetSupportedFunction()
        {
            supportMotionFunction = SupportMotionFunction.NONE;
            supportMotionFunction |= SupportMotionFunction.Rdp | SupportMotionFunction.SxSd | SupportMotionFunction.IxSpeedOverride | SupportMotionFunction.Helical | SupportMotionFunction.PtMotion | SupportMotionFunction.CMP | SupportMotionFunction.Spline | SupportMotionFunction.MPG | SupportMotionFunction.DR | SupportMotionFunction.MasterSlave;
        }

        protected override void CompareVersion()
        {
        }

        public override bool Emergency   //Emergency 상태 확인
        {
            get
            {
                errorCode = SafeNativeMethods.cmmGnGetEmergency(ref tempEmergency);
                // The comparison parses as (tempEmergency == 1) != deviceEmergency, so a poll is
                // logged only when the state flips. For example, cached false and a driver value
                // of 1 logs once, and later polls that still return 1 stay silent.
                if (tempEmergency == 1 != deviceEmergency) Log.Add(new LogInfo(Name, "cmmGnGetEmergency", string.Format("state = {0}", tempEmergency), errorCode, LogLevel.ALL));

                deviceEmergency = tempEmergency == 1;
                return deviceEmergency;
            }
            set
            {
                // The second argument 1 is the decel-stop choice, as the log text records.
                errorCode = SafeNativeMethods.cmmGnSetEmergency(value ? 1 : 0, 1);
                Log.Add(new LogInfo(Name, "cmmGnSetEmergency", string.Format("enable = {0}. isDecelStop = 1", value), errorCode, LogLevel.CMD));

                // The cache changes only when the driver accepts the command, so a failed set
                // leaves the last known state in place.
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
            errorCode = SafeNativeMethods.cmmGnDeviceReset();
            Log.Add(new LogInfo(Name, "cmmGnDeviceReset", "", errorCode, LogLevel.CMD));

            return (errorCode == 0);
        }

        public override bool UnloadDevice()
        {
            // Reports failure without calling the driver.
            return false;
        }
    }
}
