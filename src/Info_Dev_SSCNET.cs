/*
 * Adapts an SSCNET3 device on top of Info_Dev_NEMO, passing the device ID to native calls for
 * emergency, resets, firmware update, servo parameters and list motion. Most wrappers store the
 * driver code in the inherited errorCode field and log it. They then return either that code or a
 * bool that is true only for zero. Firmware reset is a pulse: assert, wait one second, release.
 * The firmware-update helpers return raw codes and leave the order of update mode, frame download,
 * verify and boot flag to the caller. The list-motion helpers log exceptions and swallow them.
 */
using System;

namespace ElvaVia
{
    using ElvaVia.SSCNET3;

    public sealed class Info_Dev_SSCNET : Info_Dev_NEMO, iFwControl, iLibLog, iParamControl, iListMotionEx, iListMotionItem
    {
        public Info_Dev_SSCNET(string deviceName, DevType deviceType, int deviceID) : base(deviceName, deviceType, deviceID)
        {
        }

        protected override void SetSupportedFunction()
        {
            // Advertises initialization in addition to both resets.
            supportDevFunction = SupportDevFunction.Initialize | SupportDevFunction.DeviceReset | SupportDevFunction.CommReset;   //supportDevFunction
        }

        protected override void ReadFwVersionInfo(ref int fwVerMs, ref int fwVerLs)
        {
            // The driver fills fwVerMs and fwVerLs through the refs; the result code lands in
            // errorCode and is not logged here.
            errorCode = SafeNativeMethods.AdvFwGetVersion(ID, ref fwVerMs, ref fwVerLs);
        }

        public override bool Emergency   //Emergency 상태 확인
        {
            get
            {
                // The decel-stop flag is read back into isDecelStop along with the state, and the
                // setter sends that field. Reading the property therefore changes what a later set
                // sends. Unlike the CMM device, every poll is logged.
                errorCode = SafeNativeMethods.GnGetEmergencyAll(ref isDecelStop, ref tempEmergency);
                Log.Add(new LogInfo(Name, "GnGetEmergencyAll", string.Format("isDecelStop = {0}. state = {1}", isDecelStop, tempEmergency), errorCode, LogLevel.ALL));

                deviceEmergency = tempEmergency == 1;
                return deviceEmergency;
            }
            set
            {
                // The cached state follows the new value only when the driver returns zero.
                errorCode = SafeNativeMethods.GnSetEmergencyAll(isDecelStop, value ? 1 : 0);
                Log.Add(new LogInfo(Name, "GnSetEmergencyAll", string.Format("isDecelStop = {0}. enable = {1}", isDecelStop, value), errorCode, LogLevel.CMD));

                if (errorCode == 0) deviceEmergency = value;
            }
        }

        public override bool ResetDevice()   //Device 리셋
        {
            // Passes reset mask 255, which has all eight low bits set.
            errorCode = SafeNativeMethods.GnResetDevice(ID, 255);
            Log.Add(new LogInfo(Name, "GnResetDevice", string.Format("deviceID = {0}. resetMask = 0xFF", ID), errorCode, LogLevel.CMD));

            return (errorCode == 0);
        }

        public override bool ResetComm()   //통신 리셋
        {
            errorCode = SafeNativeMethods.GnResetComm(ID);
            Log.Add(new LogInfo(Name, "GnResetComm", string.Format("deviceID = {0}", ID), errorCode, LogLevel.CMD));

            return (errorCode == 0);
        }

        public override bool ResetFW()   //FW 리셋
        {
            // Asserts reset first; if that fails the method returns without sending the release
            // step.
            errorCode = SafeNativeMethods.AdvFwSystemReset(ID, 1);
            Log.Add(new LogInfo(Name, "AdvFwSystemReset", string.Format("deviceID = {0}. isReset = 1", ID), errorCode, LogLevel.CMD));

            if (errorCode != 0) return false;

            // Blocks the calling thread for one second between assert and release.
            System.Threading.Thread.Sleep(1000);

            // Only the release step's code decides the result.
            errorCode = SafeNativeMethods.AdvFwSystemReset(ID, 0);
            Log.Add(new LogInfo(Name, "AdvFwSystemReset", string.Format("deviceID = {0}. isReset = 0", ID), errorCode, LogLevel.CMD));

            return (errorCode == 0);
        }

        /// <summary>
        /// These firmware-update wrappers return the driver code; on an exception they return the
        /// last stored errorCode, which may belong to an earlier call (AdvFwSetFwuBit and AdvFwDnFrame
        /// rethrow instead).
        /// </summary>
        public int AdvFwSetFwuBit(int isAnswer, int value)
        {
            try
            {
                errorCode = SafeNativeMethods.AdvFwSetFwuBit(ID, isAnswer, value);
                Log.Add(new LogInfo(Name, "AdvFwSetFwuBit", string.Format("deviceID : {0}. isAnswer : {1}. Value : {2}", ID, isAnswer, value), errorCode, LogLevel.CMD));

                return errorCode;
            }
            catch
            {
                throw;
            }
        }

        public int AdvFwGetFwuBit(int isAnswer, ref int value)
        {
            try
            {
                // The driver writes value before the log line runs, so the log shows the value
                // that was read.
                errorCode = SafeNativeMethods.AdvFwGetFwuBit(ID, isAnswer, ref value);
                // Reads are logged at level ALL and commands at level CMD, the same split used
                // across this class.
                Log.Add(new LogInfo(Name, "AdvFwGetFwuBit", string.Format("deviceID : {0}. isAnswer : {1}. Value : {2}", ID, isAnswer, value), errorCode, LogLevel.ALL));

                return errorCode;
            }
            catch
            {
                return errorCode;
            }
        }

        public int AdvFwSetBootFlag(int value)
        {
            try
            {
                errorCode = SafeNativeMethods.AdvFwSetBootFlag(ID, value);
                Log.Add(new LogInfo(Name, "AdvFwSetBootFlag", string.Format("deviceID : {0}. Value : {1}", ID, value), errorCode, LogLevel.CMD));

                return errorCode;
            }
            catch
            {
                return errorCode;
            }
        }

        public int AdvFwGetBootFlag(ref int value)
        {
            try
            {
                errorCode = SafeNativeMethods.AdvFwGetBootFlag(ID, ref value);
                Log.Add(new LogInfo(Name, "AdvFwGetBootFlag", string.Format("deviceID : {0}. Value : {1}", ID, value), errorCode, LogLevel.ALL));

                return errorCode;
            }
            catch
            {
                return errorCode;
            }
        }

        public int AdvFwUpdateMode(int isEnable)
        {
            try
            {
                errorCode = SafeNativeMethods.AdvFwUpdateMode(ID, isEnable);
                Log.Add(new LogInfo(Name, "AdvFwUpdateMode", string.Format("deviceID : {0}. isEnable : {1}", ID, isEnable), errorCode, LogLevel.CMD));

                return errorCode;
            }
            catch
            {
                return errorCode;
            }
        }

        public int AdvFwDnFrame(int frameType, uint[] frameData, int frameSize)
        {
            try
            {
                errorCode = SafeNativeMethods.AdvFwDnFrame(ID, frameType, frameData, frameSize);
                Log.Add(new LogInfo(Name, "AdvFwDnFrame", string.Format("deviceID : {0}. frameType : {1}, frameSize : {2}", ID, frameType, frameSize), errorCode, LogLevel.CMD));

                return errorCode;
            }
            catch (Exception err)
            {
                // Unlike most wrappers here, it logs the exception and then rethrows it, so the
                // caller sees a failed frame download.
                Log.Add(new LogInfo(Name, "AdvFwDnFrame", err));
                throw;
            }
        }

        public int AdvFwDnFrameVerify(int frameType, uint[] frameData, int frameSize)
        {
            try
            {
                errorCode = SafeNativeMethods.AdvFwDnFrameVerify(ID, frameType, frameData, frameSize);
                Log.Add(new LogInfo(Name, "AdvFwDnFrameVerify", string.Format("deviceID : {0}. frameType : {1}, frameSize : {2}", ID, frameType, frameSize), errorCode, LogLevel.CMD));

                return errorCode;
            }
            catch
            {
                return errorCode;
            }
        }

        public int AdvFwGetSystemState(ref int state)
        {
            try
            {
                errorCode = SafeNativeMethods.AdvFwGetSystemState(ID, ref state);
                // The state filled in by the driver is logged after the call.
                Log.Add(new LogInfo(Name, "AdvFwGetSystemState", string.Format("deviceID : {0}. state : {1}", ID, state), errorCode, LogLevel.ALL));

                return errorCode;
            }
            catch
            {
                return errorCode;
            }
        }

        public int GetParam(int axisID, int paramID, ref int paramData)
        {
            // The same paramID and the same ref paramData fill both argument pairs. The driver
            // code is returned directly and is not stored in errorCode or logged.
            return SafeNativeMethods.GnGetParam(ID, axisID, paramID, ref paramData, paramID, ref paramData);
        }

        public int SetParam(int axisID, int paramID, int paramData)
        {
            // Uses the same pairing as GetParam, with the value repeated, and also skips errorCode
            // and the log.
            return SafeNativeMethods.GnSetParam(ID, axisID, paramID, paramData, paramID, paramData);
        }

        public void LmxStart(int lmIndex, int lmAxisMask)
        {
            try
            {
                // Start mode is fixed at 0. List-motion logs are tagged with the list index rather
                // than the device name.
                errorCode = SafeNativeMethods.LmxStart(ID, lmIndex, 0, lmAxisMask);
                Log.Add(new LogInfo(lmIndex.ToString(), "LmxStart", string.Format("deviceIndex = {0}. lmStartMode = {1}. axisMask = {2}", ID, 0, lmAxisMask), errorCode, LogLevel.CMD));
            }
            catch (Exception err)
            {
                // The exception is logged and swallowed, so a caller must check errorCode. After
                // an exception it still holds the previous call's code.
                Log.Add(new LogInfo(lmIndex.ToString(), "LmxStart", err));
            }
        }

        public void LmxEnd(int lmIndex)
        {
            try
            {
                errorCode = SafeNativeMethods.LmxEnd(ID, lmIndex);
                Log.Add(new LogInfo(lmIndex.ToString(), "LmxEnd", string.Format("deviceIndex = {0}", ID), errorCode, LogLevel.CMD));
            }
            catch (Exception err)
            {
                Log.Add(new LogInfo(lmIndex.ToString(), "LmxEnd", err));
            }
        }

        public void LmxGetStates(int lmIndex, int lmStatesID, ref int lmStatesVal)
        {
            try
            {
                errorCode = SafeNativeMethods.LmxGetStates(ID, lmIndex, lmStatesID, ref lmStatesVal);
                // lmStatesVal is logged after the driver has written it.
                Log.Add(new LogInfo(lmIndex.ToString(), "LmxGetStates", string.Format("deviceIndex = {0}. lmStatesId = {1}. lmStatesVal = {2}", ID, lmStatesID, lmStatesVal), errorCode, LogLevel.ALL));
            }
            catch (Exception err)
            {
                Log.Add(new LogInfo(lmIndex.ToString(), "LmxGetStates", err));
            }
        }

        public void LmxSetNextItemId(int lmIndex, int seqID)
        {
            try
            {
                errorCode = SafeNativeMethods.LmxSetNextItemId(ID, lmIndex, seqID);
                Log.Add(new LogInfo(lmIndex.ToString(), "LmxSetNextItemId", string.Format("deviceIndex = {0}. seqID = {1}", ID, seqID), errorCode, LogLevel.CMD));
            }
            catch (Exception err)
            {
                Log.Add(new LogInfo(lmIndex.ToString(), "LmxSetNextItemId", err));
            }
        }

        public void LmPause(int lmIndex)
        {
            try
            {
                // Suspends with mode 1; LmResume resumes with the same mode value.
                errorCode = SafeNativeMethods.LmxSuspend(ID, lmIndex, 1);
                Log.Add(new LogInfo(lmIndex.ToString(), "LmxSuspend", "SuspendMode = 1", errorCode, LogLevel.CMD));
            }
            catch (Exception err)
            {
                Log.Add(new LogInfo(lmIndex.ToString(), "ListMotion Pause", err));
            }
        }

        public void LmResume(int lmIndex)
        {
            try
            {
                errorCode = SafeNativeMethods.LmxResume(ID, lmIndex, 1);
                Log.Add(new LogInfo(lmIndex.ToString(), "LmxResume", "ResumeMode = 1", errorCode, LogLevel.CMD));
            }
            catch (Exception err)
            {
                Log.Add(new LogInfo(lmIndex.ToString(), "ListMotion Pause", err));
            }
        }

        public override bool UnloadDevice()
        {
            try
            {
                // A normal unload, whether it succeeds or fails, writes no log entry. If the call
                // throws, the result follows the errorCode left by the previous call.
                errorCode = SafeNativeMethods.GnUnloadDevice();
            }
            catch (Exception err)
            {
                Log.Add(new LogInfo(Name, "UnloadDevice", err));
                Log.Add(new LogInfo(Name, "UnloadDevice", string.Format("DeviceType : {0}", DeviceType), errorCode, LogLevel.CMD));
            }

            return errorCode == 0;
        }
    }
}
