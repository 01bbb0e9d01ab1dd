/*
 * Defines the NEMO device base class and the MLink2 device built on it. Info_Dev_NEMO supplies
 * false-returning or empty defaults for resets, unload and emergency, keeps library log settings
 * in plain properties, and turns two packed firmware words into ver_Fw, tempVer_FW and curVer_FW.
 * ReadFwVersion first calls the virtual ReadFwVersionInfo, then queries the library chosen by
 * DeviceType. Info_Dev_MLink2 follows the same pattern against MLink2.SafeNativeMethods: call the
 * library, mostly with the device ID, store errorCode, log a LogInfo, and treat errorCode 0 as
 * success.
 */
#region Using namespace
using System;
#endregion

namespace ElvaVia
{
    #region [Info_Dev_NEMO]
    /// <summary>
    /// Default members return false or do nothing, so a subclass that does not override one reports
    /// that operation as failed.
    /// </summary>
    public class Info_Dev_NEMO : Info_Dev, iLibLog
    {
        /// <summary>
        /// Caches of the library log level and mode; Info_Dev_MLink3 reads and writes them through
        /// its LibLogLevel and LibLogMode overrides. Both start at 0.
        /// </summary>
        protected int libLogLevel;
        protected int libLogMode;

        /// <summary>
        /// The Info_Dev constructor runs first, then the device is marked as NEMO.
        /// </summary>
        public Info_Dev_NEMO(string deviceName, DevType deviceType, int deviceID)
            : base(deviceName, deviceType, deviceID)
        {
            deviceProperty = DeviceProperty.NEMO;
        }

        #region [Set Spec]
        /// <summary>
        /// Empty default: the supported-function flags stay as Info_Dev leaves them unless a
        /// subclass assigns them.
        /// </summary>
        protected override void SetSupportedFunction()
        {
        }
        #endregion

        #region [USB Control]
        /// <summary>
        /// Version comparison here consists only of reading and parsing the firmware version.
        /// </summary>
        protected override void CompareVersion()
        {
            ReadFwVersion();
        }
        public void ReadFwVersion()
        {
            int fwVerMs = 0;
            int fwVerLs = 0;
            // Lets the subclass fill fwVerMs and fwVerLs first; for device types in the switch the
            // words are read again from that type's library, and that second read's values and
            // errorCode are what get parsed and logged.
            ReadFwVersionInfo(ref fwVerMs, ref fwVerLs);

            switch (DeviceType)
            {
                case DevType.RTEX:
                    errorCode = RTEX.SafeNativeMethods.AdvFwGetVersion(ID, ref fwVerMs, ref fwVerLs);
                    break;
                case DevType.MLink3:
                    errorCode = MLink3.SafeNativeMethods.AdvFwGetVersion(ID, ref fwVerMs, ref fwVerLs);
                    break;

                case DevType.SSCNET3:
                    errorCode = SSCNET3.SafeNativeMethods.AdvFwGetVersion(ID, ref fwVerMs, ref fwVerLs);
                    break;
                case DevType.MLink2:
                    errorCode = MLink2.SafeNativeMethods.AdvFwGetVersion(ID, ref fwVerMs, ref fwVerLs);
                    break;
                // Other device types return before formatting, so ver_Fw, tempVer_FW and curVer_FW
                // keep their earlier values and nothing is logged.
                default:
                    return;
            }

            ver_Fw = string.Format("{0}.{1}.{2}.{3}", fwVerMs & 0xFFFF, fwVerMs >> 16 & 0xFFFF, fwVerLs & 0xFFFF, fwVerLs >> 16 & 0xFFFF);
            tempVer_FW = string.Format("{0:00}.{1:00}.{2:00}.{3:00}", fwVerMs & 0xFFFF, fwVerMs >> 16 & 0xFFFF, fwVerLs & 0xFFFF, fwVerLs >> 16 & 0xFFFF);

            Log.Add(new LogInfo(Name, "AdvFwGetVersion", string.Format("deviceID = {0}. fwVerMs = {1}. fwVerLs = {2}"
                                , ID, fwVerMs, fwVerLs), errorCode, LogLevel.CMD));

            // Removing the dots gives "01020304", parsed as 1020304; on a parse failure or int
            // overflow TryParse sets curVer_FW to 0.
            int.TryParse(tempVer_FW.Replace(".", ""), out curVer_FW);
        }

        /// <summary>
        /// The empty default leaves both words at 0 for the DeviceType switch that follows.
        /// </summary>
        protected virtual void ReadFwVersionInfo(ref int fwVerMs, ref int fwVerLs)
        {
        }
        #endregion

        #region [GnLibrary] - virtual
        /// <summary>
        /// Auto-property: it only stores the flag and makes no device call.
        /// </summary>
        public override bool Emergency { get; set; }
        /// <summary>
        /// Returns false, meaning no reset was carried out, unless overridden.
        /// </summary>
        public override bool ResetDevice()
        {
            return false;
        }
        public override bool ResetComm()
        {
            return false;
        }
        public override bool ResetFW()
        {
            return false;
        }

        /// <summary>
        /// Plain stored values here; Info_Dev_MLink2 does not override them, so for MLink2 devices
        /// they never reach the library.
        /// </summary>
        public virtual int LibLogLevel { get; set; }
        public virtual int LibLogMode { get; set; }
        #endregion

        #region [UnLoad Device]
        public override bool UnloadDevice()
        {
            return false;
        }
        #endregion
    }
    #endregion

    #region [M-LINK800(Type2) Device]
    /// <summary>
    /// Unlike Info_Dev_MLink3 it does not implement iParamControl, and it keeps the base
    /// LibLogLevel and LibLogMode.
    /// </summary>
    public sealed class Info_Dev_MLink2 : Info_Dev_NEMO, iFwControl, iLibLog, iListMotionEx, iListMotionItem, iNodeInfo
    {
        public Info_Dev_MLink2(string deviceName, DevType deviceType, int deviceID)
            : base(deviceName, deviceType, deviceID)
        {
        }
        #region [Set Spec - Override]
        protected override void SetSupportedFunction()
        {
            supportDevFunction = SupportDevFunction.FwReset | SupportDevFunction.CommReset | SupportDevFunction.Emergency;
            // Assigns the motion flags outright, replacing any earlier value, and does not depend
            // on the firmware version.
            supportMotionFunction = SupportMotionFunction.Torque;
        }
        #endregion

        #region [GnLibrary] - Override
        /// <summary>
        /// Supplies the first read in ReadFwVersion; for an MLink2 DeviceType the switch then reads
        /// the same library again.
        /// </summary>
        protected override void ReadFwVersionInfo(ref int fwVerMs, ref int fwVerLs)
        {
            errorCode = MLink2.SafeNativeMethods.AdvFwGetVersion(ID, ref fwVerMs, ref fwVerLs);
        }

        public override bool Emergency
        {
            get
            {
                // Takes no device ID and fills isDecelStop and tempEmergency; any state other than
                // 1 reads as no emergency.
                errorCode = MLink2.SafeNativeMethods.GnGetEmergencyAll(ref isDecelStop, ref tempEmergency);
                Log.Add(new LogInfo(Name, "GnGetEmergencyAll", string.Format("isDecelStop = {0}. state = {1}"
                                    , isDecelStop, tempEmergency), errorCode, LogLevel.ALL));
                deviceEmergency = (tempEmergency == 1) ? true : false;
                return deviceEmergency;
            }
            set
            {
                // Passes the current isDecelStop and the flag as 1 or 0; deviceEmergency is
                // updated only when the library returns 0.
                errorCode = MLink2.SafeNativeMethods.GnSetEmergencyAll(isDecelStop, value ? 1 : 0);
                Log.Add(new LogInfo(Name, "GnSetEmergencyAll", string.Format("isDecelStop = {0}. enable = {1}"
                                    , isDecelStop, value), errorCode, LogLevel.CMD));

                if (errorCode == 0)
                    deviceEmergency = value;
            }
        }

        public override bool ResetDevice()
        {
            const int MASK_RESETALL = 0xFF;

            // The 0xFF mask is also written literally into the log text below.
            errorCode = MLink2.SafeNativeMethods.GnResetDevice(ID, MASK_RESETALL);
            Log.Add(new LogInfo(Name, "GnResetDevice", string.Format("deviceID = {0}. resetMask = 0xFF"
                                , ID), errorCode, LogLevel.CMD));

            return errorCode == 0;
        }

        public override bool ResetComm()
        {
            errorCode = MLink2.SafeNativeMethods.GnResetComm(ID);
            Log.Add(new LogInfo(Name, "GnResetComm", string.Format("deviceID = {0}"
                                , ID), errorCode, LogLevel.CMD));

            return errorCode == 0;
        }

        public override bool ResetFW()
        {
            const int RESET = 1;
            const int NOT_RESET = 0;

            // Asserts reset with 1, waits one second on the calling thread, then releases with 0;
            // a failed assert returns false without the release.
            errorCode = MLink2.SafeNativeMethods.AdvFwSystemReset(ID, RESET);
            Log.Add(new LogInfo(Name, "AdvFwSystemReset", string.Format("deviceID = {0}. isReset = 1"
                                , ID), errorCode, LogLevel.CMD));
            if (errorCode != 0)
                return false;

            System.Threading.Thread.Sleep(1000);

            errorCode = MLink2.SafeNativeMethods.AdvFwSystemReset(ID, NOT_RESET);
            Log.Add(new LogInfo(Name, "AdvFwSystemReset", string.Format("deviceID = {0}. isReset = 0"
                                , ID), errorCode, LogLevel.CMD));

            // Success reflects only the release call.
            return errorCode == 0;
        }

        /// <summary>
        /// If the native call throws, these helpers return the errorCode of the previous call,
        /// while AdvFwSetFwuBit and AdvFwDnFrame pass the exception on to the caller.
        /// </summary>
        public int AdvFwSetFwuBit(int isAnswer, int value)
        {
            try
            {
                errorCode = MLink2.SafeNativeMethods.AdvFwSetFwuBit(ID, isAnswer, value);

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
                // value is logged after the call, so the entry shows what the library returned;
                // reads log at LogLevel.ALL.
                errorCode = MLink2.SafeNativeMethods.AdvFwGetFwuBit(ID, isAnswer, ref value);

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
                errorCode = MLink2.SafeNativeMethods.AdvFwSetBootFlag(ID, value);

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
                errorCode = MLink2.SafeNativeMethods.AdvFwGetBootFlag(ID, ref value);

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
                // isEnable is forwarded unchanged as an int; this wrapper does not limit it to 0
                // or 1.
                errorCode = MLink2.SafeNativeMethods.AdvFwUpdateMode(ID, isEnable);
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
                // frameSize is sent as given, separate from frameData.Length, so callers keep the
                // two consistent.
                errorCode = MLink2.SafeNativeMethods.AdvFwDnFrame(ID, frameType, frameData, frameSize);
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
                errorCode = MLink2.SafeNativeMethods.AdvFwDnFrameVerify(ID, frameType, frameData, frameSize);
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
                // state is logged after the library fills it.
                errorCode = MLink2.SafeNativeMethods.AdvFwGetSystemState(ID, ref state);
                Log.Add(new LogInfo(Name, "AdvFwGetSystemState", string.Format("deviceID : {0}. state : {1}", ID, state), errorCode, LogLevel.ALL));
                return errorCode;
            }
            catch
            {
                return errorCode;
            }
        }
        #endregion

        #region [ListMotion Ex]
        /// <summary>
        /// These list-motion methods return nothing, so the outcome stays in errorCode; exceptions
        /// are logged under the list index rather than Name.
        /// </summary>
        public void LmxStart(int lmIndex, int lmAxisMask)
        {
            try
            {
                // The start mode is fixed at 0.
                errorCode = MLink2.SafeNativeMethods.LmxStart(ID, lmIndex, 0, lmAxisMask);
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
                errorCode = MLink2.SafeNativeMethods.LmxEnd(ID, lmIndex);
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
                // lmStatesVal is logged after the library writes it.
                errorCode = MLink2.SafeNativeMethods.LmxGetStates(ID, lmIndex, lmStatesID, ref lmStatesVal);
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
                errorCode = MLink2.SafeNativeMethods.LmxSetNextItemId(ID, lmIndex, seqID);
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
                // Pause and resume both use mode 1.
                const int SUSPEND_MODE = 1;
                errorCode = MLink2.SafeNativeMethods.LmxSuspend(ID, lmIndex, SUSPEND_MODE);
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
                errorCode = MLink2.SafeNativeMethods.LmxResume(ID, lmIndex, SUSPEND_MODE);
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
                // Takes no device ID; if it throws, errorCode keeps the earlier call's code and
                // the return value reflects that.
                errorCode = MLink2.SafeNativeMethods.GnUnloadDevice();
                Log.Add(new LogInfo(Name, "UnloadDevice", string.Format("DeviceType : {0}", DeviceType), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Name, "UnloadDevice", ex));
            }

            return errorCode == 0 ? true : false;
        }
        #endregion

        #region [NodeInfo]
        public int GnGetNodeInfo(int axisID, ref NEMO_Def.SafeNativeMethods.SlaveInfo slaveInfo)
        {
            try
            {
                // Fills the NEMO_Def.SafeNativeMethods.SlaveInfo struct also used by
                // Info_Dev_MLink3; nNumModule and nSlaveType are logged after the call.
                errorCode = MLink2.SafeNativeMethods.GnGetNodeInfo(ID, axisID, ref slaveInfo);
                Log.Add(new LogInfo(Name, "GnGetNodeInfo", string.Format("deviceID = {0}. axisID = {1}. slaveInfo.nNumModule = {2}. slaveInfo.nSlaveType = {3}"
                        , ID, axisID, slaveInfo.nNumModule, slaveInfo.nSlaveType), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Name, "GnGetNodeInfo", ex));
            }

            // An exception leaves errorCode as it was, so that earlier code is returned.
            return errorCode;
        }
        #endregion
    }
    #endregion
}
