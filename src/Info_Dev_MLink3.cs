/*
 * Wraps the MLink3 native library for one device: each member calls an MLink3.SafeNativeMethods
 * function, mostly with the device ID, stores the code in the inherited errorCode field, and adds
 * a LogInfo entry. Info_Dev_NEMO.ReadFwVersion fills tempVer_FW, which SetSupportedFunction parses
 * to decide which motion functions to advertise. Failure shows as a nonzero errorCode, which
 * methods return directly, turn into a bool, or simply leave in the field. The library log level
 * and mode are cached in libLogLevel and libLogMode, and the setters compare against those caches
 * before calling the library.
 */
#region Using Namepsace
using System;
#endregion

namespace ElvaVia
{
    /// <summary>
    /// Sealed, so these overrides are final; unlike Info_Dev_MLink2 it also implements
    /// iParamControl through GetParam and SetParam.
    /// </summary>
    public sealed class Info_Dev_MLink3 : Info_Dev_NEMO, iFwControl, iLibLog, iParamControl, iListMotionEx, iListMotionItem, iNodeInfo
    {
        /// <summary>
        /// No MLink3-specific setup happens here; the base chain marks the device as NEMO.
        /// </summary>
        public Info_Dev_MLink3(string deviceName, DevType deviceType, int deviceID)
            : base(deviceName, deviceType, deviceID)
        {
        }
        #region [Set Spec - Override]
        /// <summary>
        /// Device functions are assigned outright, while the motion flags below are ORed into
        /// whatever supportMotionFunction already holds.
        /// </summary>
        protected override void SetSupportedFunction()
        {
            supportDevFunction = SupportDevFunction.FwReset | SupportDevFunction.CommReset | SupportDevFunction.Emergency;

            int.TryParse(tempVer_FW.Replace(".", ""), out curVer_FW);
            if (curVer_FW > 10000000) return;
            supportMotionFunction |= SupportMotionFunction.Corr_2d | SupportMotionFunction.MasterSlave;
        }
        #endregion

        #region [GnLibrary] - Override
        /// <summary>
        /// Called by Info_Dev_NEMO.ReadFwVersion before its DeviceType switch; it fills the two
        /// packed version words and sets errorCode from the MLink3 library.
        /// </summary>
        protected override void ReadFwVersionInfo(ref int fwVerMs, ref int fwVerLs)
        {
            errorCode = MLink3.SafeNativeMethods.AdvFwGetVersion(ID, ref fwVerMs, ref fwVerLs);
        }

        public override bool Emergency
        {
            get
            {
                // The call takes no device ID and fills the inherited isDecelStop and
                // tempEmergency fields; this read is logged at LogLevel.ALL, unlike the CMD-level
                // commands.
                errorCode = MLink3.SafeNativeMethods.GnGetEmergencyAll(ref isDecelStop, ref tempEmergency);
                Log.Add(new LogInfo(Name, "GnGetEmergencyAll", string.Format("isDecelStop = {0}. state = {1}"
                                    , isDecelStop, tempEmergency), errorCode, LogLevel.ALL));
                // Only a state of exactly 1 counts as emergency; any other value yields false. The
                // cached deviceEmergency is updated here whatever errorCode is.
                deviceEmergency = (tempEmergency == 1) ? true : false;
                return deviceEmergency;
            }
            set
            {
                // Sends the current isDecelStop along with the flag converted to 1 or 0.
                errorCode = MLink3.SafeNativeMethods.GnSetEmergencyAll(isDecelStop, value ? 1 : 0);
                Log.Add(new LogInfo(Name, "GnSetEmergencyAll", string.Format("isDecelStop = {0}. enable = {1}"
                                    , isDecelStop, value), errorCode, LogLevel.CMD));

                // The cache changes only on success, so a rejected request leaves the previous
                // value in deviceEmergency.
                if (errorCode == 0)
                    deviceEmergency = value;
            }
        }

        public override bool ResetDevice()
        {
            // The log text below spells out 0xFF literally, so it has to be edited together with
            // this constant.
            const int MASK_RESETALL = 0xFF;

            errorCode = MLink3.SafeNativeMethods.GnResetDevice(ID, MASK_RESETALL);
            Log.Add(new LogInfo(Name, "GnResetDevice", string.Format("deviceID = {0}. resetMask = 0xFF"
                                , ID), errorCode, LogLevel.CMD));

            return errorCode == 0;
        }

        public override bool ResetComm()
        {
            errorCode = MLink3.SafeNativeMethods.GnResetComm(ID);
            Log.Add(new LogInfo(Name, "GnResetComm", string.Format("deviceID = {0}"
                                , ID), errorCode, LogLevel.CMD));

            return errorCode == 0;
        }

        public override bool ResetFW()
        {
            const int RESET = 1;
            const int NOT_RESET = 0;

            // Firmware reset is a two-step pulse: assert with 1, wait, then release with 0.
            errorCode = MLink3.SafeNativeMethods.AdvFwSystemReset(ID, RESET);
            Log.Add(new LogInfo(Name, "AdvFwSystemReset", string.Format("deviceID = {0}. isReset = 1"
                                , ID), errorCode, LogLevel.CMD));

            // If asserting fails, the release call is skipped and errorCode keeps that first
            // failure.
            if (errorCode != 0)
                return false;

            // Blocks the calling thread for one second between assert and release.
            System.Threading.Thread.Sleep(1000);

            errorCode = MLink3.SafeNativeMethods.AdvFwSystemReset(ID, NOT_RESET);
            Log.Add(new LogInfo(Name, "AdvFwSystemReset", string.Format("deviceID = {0}. isReset = 0"
                                , ID), errorCode, LogLevel.CMD));

            // The result reflects only the release call.
            return errorCode == 0;
        }

        /// <summary>
        /// The firmware-update helpers below return the native error code; if the native call
        /// throws, most return the errorCode left from the previous call, while AdvFwSetFwuBit
        /// and AdvFwDnFrame pass the exception on to the caller.
        /// </summary>
        public int AdvFwSetFwuBit(int isAnswer, int value)
        {
            try
            {
                errorCode = MLink3.SafeNativeMethods.AdvFwSetFwuBit(ID, isAnswer, value);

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
                errorCode = MLink3.SafeNativeMethods.AdvFwGetFwuBit(ID, isAnswer, ref value);

                // The value is logged after the call, so the entry shows what the library wrote
                // back; reads log at LogLevel.ALL and writes at CMD.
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
                errorCode = MLink3.SafeNativeMethods.AdvFwSetBootFlag(ID, value);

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
                errorCode = MLink3.SafeNativeMethods.AdvFwGetBootFlag(ID, ref value);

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
                errorCode = MLink3.SafeNativeMethods.AdvFwUpdateMode(ID, isEnable);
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
                // frameSize is passed as given, apart from frameData.Length, so the caller keeps
                // the two consistent.
                errorCode = MLink3.SafeNativeMethods.AdvFwDnFrame(ID, frameType, frameData, frameSize);
                Log.Add(new LogInfo(Name, "AdvFwDnFrame", string.Format("deviceID : {0}. frameType : {1}, frameSize : {2}", ID, frameType, frameSize), errorCode, LogLevel.CMD));
                return errorCode;
            }
            catch
            {
                throw;
            }
        }

        public int AdvFwDnFrameVerify(int frameType, uint[] frameData, int frameSize)
        {
            try
            {
                errorCode = MLink3.SafeNativeMethods.AdvFwDnFrameVerify(ID, frameType, frameData, frameSize);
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
                errorCode = MLink3.SafeNativeMethods.AdvFwGetSystemState(ID, ref state);
                Log.Add(new LogInfo(Name, "AdvFwGetSystemState", string.Format("deviceID : {0}. state : {1}", ID, state), errorCode, LogLevel.ALL));
                return errorCode;
            }
            catch
            {
                return errorCode;
            }
        }

        public override int LibLogLevel
        {
            get
            {
                // Library exceptions are logged and swallowed here, so the getter then returns the
                // cached libLogLevel unchanged.
                try
                {

                    errorCode = MLink3.SafeNativeMethods.GnGetLogLevel(ref libLogLevel);
                    // The cast to Item.LogLevel only labels the number in the log text.
                    Log.Add(new LogInfo(Name, "GnGetLogLevel", string.Format("LogLevel : {0} ({1})", libLogLevel, (Item.LogLevel)libLogLevel), errorCode, LogLevel.CMD));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(Name, "GnGetLogLevel", ex));
                }
                return libLogLevel;
            }
            set
            {
                // An equal value skips the library call entirely, so this check trusts the cache;
                // reading the property first refreshes it.
                if (value == libLogLevel)
                    return;

                // Unlike the getter, the setter has no try, so an exception from the library
                // reaches the caller and the cache stays as it was.
                errorCode = MLink3.SafeNativeMethods.GnSetLogLevel(value);
                Log.Add(new LogInfo(Name, "GnSetLogMode", string.Format("LogLevel : {0} ({1})", value, (Item.LogLevel)value), errorCode, LogLevel.CMD));

                // The cache changes only when the library returns 0, so setting the same value
                // after a failure tries again.
                if (errorCode == 0)
                    libLogLevel = value;
            }
        }
        public override int LibLogMode
        {
            get
            {
                try
                {
                    errorCode = MLink3.SafeNativeMethods.GnGetLogMode(ref libLogMode);
                    Log.Add(new LogInfo(Name, "GnGetLogMode", string.Format("LogMode : {0} ({1})", libLogMode, (Item.LogMode)libLogMode), errorCode, LogLevel.CMD));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(Name, "GnGetLogMode", ex));
                }
                return libLogMode;
            }
            set
            {
                // Same cache rule as LibLogLevel: an equal value returns early, and libLogMode
                // changes only when the library returns 0.
                if (value == libLogMode)
                    return;

                errorCode = MLink3.SafeNativeMethods.GnSetLogMode(value);
                Log.Add(new LogInfo(Name, "GnSetLogMode", string.Format("LogMode : {0} ({1})", value, (Item.LogMode)value), errorCode, LogLevel.CMD));

                if (errorCode == 0)
                    libLogMode = value;
            }
        }
        #endregion

        #region [ParameterControl]
        /// <summary>
        /// Neither parameter method logs or touches errorCode; the native code is returned
        /// directly, and the same paramID and paramData reference go into both argument pairs.
        /// </summary>
        public int GetParam(int axisID, int paramID, ref int paramData)
        {
            return MLink3.SafeNativeMethods.GnGetParam(ID, axisID, paramID, ref paramData, paramID, ref paramData);
        }

        public int SetParam(int axisID, int paramID, int paramData)
        {
            return MLink3.SafeNativeMethods.GnSetParam(ID, axisID, paramID, paramData, paramID, paramData);
        }
        #endregion

        #region [ListMotion Ex]
        /// <summary>
        /// The list-motion methods return nothing, so callers read the outcome from errorCode;
        /// exceptions are logged under the list index rather than the device Name.
        /// </summary>
        public void LmxStart(int lmIndex, int lmAxisMask)
        {
            try
            {
                // The start mode is always passed as 0.
                errorCode = MLink3.SafeNativeMethods.LmxStart(ID, lmIndex, 0, lmAxisMask);
                Log.Add(new LogInfo(lmIndex.ToString(), "LmxStart", string.Format("deviceIndex = {0}. lmStartMode = 0. axisMask = {1}"
                                    , ID, lmAxisMask), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(lmIndex.ToString(), "LmxStart", ex));
            }
        }
        public void LmxEnd(int lmIndex)
        {
            try
            {
                errorCode = MLink3.SafeNativeMethods.LmxEnd(ID, lmIndex);
                Log.Add(new LogInfo(lmIndex.ToString(), "LmxEnd", string.Format("deviceIndex = {0}"
                                    , ID), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(lmIndex.ToString(), "LmxEnd", ex));
            }
        }
        public void LmxGetStates(int lmIndex, int lmStatesID, ref int lmStatesVal)
        {
            try
            {
                // lmStatesVal is logged after the call, so the entry shows the value returned.
                errorCode = MLink3.SafeNativeMethods.LmxGetStates(ID, lmIndex, lmStatesID, ref lmStatesVal);
                Log.Add(new LogInfo(lmIndex.ToString(), "LmxGetStates", string.Format("deviceIndex = {0}. lmStatesId = {1}. lmStatesVal = {2}"
                                    , ID, lmStatesID, lmStatesVal), errorCode, LogLevel.ALL));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(lmIndex.ToString(), "LmxGetStates", ex));
            }
        }
        public void LmxSetNextItemId(int lmIndex, int seqID)
        {
            try
            {
                errorCode = MLink3.SafeNativeMethods.LmxSetNextItemId(ID, lmIndex, seqID);
                Log.Add(new LogInfo(lmIndex.ToString(), "LmxSetNextItemId", string.Format("deviceIndex = {0}. seqID = {1}"
                                    , ID, seqID), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(lmIndex.ToString(), "LmxSetNextItemId", ex));
            }
        }

        public void LmPause(int lmIndex)
        {
            try
            {
                // Pause and resume both pass mode 1.
                const int SUSPEND_MODE = 1;
                errorCode = MLink3.SafeNativeMethods.LmxSuspend(ID, lmIndex, SUSPEND_MODE);
                Log.Add(new LogInfo(lmIndex.ToString(), "LmxSuspend", string.Format("SuspendMode = {0}"
                                    , SUSPEND_MODE), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(lmIndex.ToString(), "ListMotion Pause", ex));
            }
        }
        public void LmResume(int lmIndex)
        {
            try
            {
                const int SUSPEND_MODE = 1;
                errorCode = MLink3.SafeNativeMethods.LmxResume(ID, lmIndex, SUSPEND_MODE);
                Log.Add(new LogInfo(lmIndex.ToString(), "LmxResume", string.Format("ResumeMode = {0}"
                                    , SUSPEND_MODE), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(lmIndex.ToString(), "ListMotion Pause", ex));
            }
        }
        #endregion

        #region [UnLoad Device]
        public override bool UnloadDevice()
        {
            try
            {
                // The unload call takes no device ID.
                errorCode = MLink3.SafeNativeMethods.GnUnloadDevice();
                Log.Add(new LogInfo(Name, "UnloadDevice", string.Format("DeviceType : {0}", DeviceType), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Name, "UnloadDevice", ex));
            }

            // If the call throws, errorCode still holds the previous call's code, so the result
            // reflects that earlier call.
            return errorCode == 0 ? true : false;
        }
        #endregion

        #region [NodeInfo]
        public int GnGetNodeInfo(int axisID, ref NEMO_Def.SafeNativeMethods.SlaveInfo slaveInfo)
        {
            try
            {
                // slaveInfo uses the NEMO_Def struct type shared with Info_Dev_MLink2; its fields
                // are logged after the call fills them.
                errorCode = MLink3.SafeNativeMethods.GnGetNodeInfo(ID, axisID, ref slaveInfo);
                Log.Add(new LogInfo(Name, "GnGetNodeInfo", string.Format("deviceID = {0}. axisID = {1}. slaveInfo.nNumModule = {2}. slaveInfo.nSlaveType = {3}"
                        , ID, axisID, slaveInfo.nNumModule, slaveInfo.nSlaveType), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Name, "GnGetNodeInfo", ex));
            }

            // After an exception, the returned code is whatever errorCode held before.
            return errorCode;
        }
        #endregion
    }
}
