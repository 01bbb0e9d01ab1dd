/*
 * Wraps an RTEX master board on top of the shared NEMO device base. Each operation is forwarded to
 * a native ElvaVia.RTEX call, and the result is kept in the inherited errorCode field. Besides
 * emergency stop and three kinds of reset, it exposes firmware-update primitives (update bit, boot
 * flag, update mode, frame download and verify, system state), raw parameter access, extended
 * list-motion control and node queries. Most wrappers log the call and return errorCode or a
 * success flag. On an exception, each method either logs it, rethrows it, or returns the last
 * stored errorCode.
 */
using System;
using System.Threading;
using System.Collections.Generic;

using ElvaVia.RTEX;

namespace ElvaVia
{
    /// <summary>
    /// Device Info for RTEX Master 
    /// </summary>
    public sealed class Info_Dev_RTEX : Info_Dev_NEMO, iFwControl, iLibLog, iParamControl, iListMotionEx, iListMotionItem, iNodeInfo
    {
        /// <summary>
        /// All setup is done by the Info_Dev_NEMO base constructor.
        /// </summary>
        public Info_Dev_RTEX(string deviceName, DevType deviceType, int deviceID) : base(deviceName, deviceType, deviceID) { }

        /// <summary>
        /// Set Function List
        /// </summary>
        protected override void SetSupportedFunction()
        {
            // Assigns a fixed set of device functions with no version checks, replacing any flags
            // set before.
            supportDevFunction = SupportDevFunction.MultiCoreCPU // FW Ver 1.00.00 부터 지원
                               | SupportDevFunction.SystemReset
                               | SupportDevFunction.Support_FWUpdate;
        }
        #region FW version
        /// <summary>
        /// Fills fwVerMs and fwVerLs by reference and keeps the native status in errorCode.
        /// </summary>
        protected override void ReadFwVersionInfo(ref int fwVerMs, ref int fwVerLs)
        {
            errorCode = SafeNativeMethods.AdvFwGetVersion(ID, ref fwVerMs, ref fwVerLs);
        }
        #endregion
        #region Emergency
        public override bool Emergency
        {
            get
            {
                // One call, which takes no device ID, reads the stop mode into isDecelStop and the
                // emergency state into tempEmergency.
                errorCode = SafeNativeMethods.GnGetEmergencyAll(ref isDecelStop, ref tempEmergency);
                Log.Add(new LogInfo(Name, "GnGetEmergencyAll", string.Format("isDecelStop = {0}. state = {1}", isDecelStop, tempEmergency), errorCode, LogLevel.ALL));

                // Only 1 counts as active; any other value reads as false. The result is cached in
                // deviceEmergency.
                deviceEmergency = tempEmergency == 1 ? true : false;
                return deviceEmergency;
            }
            set
            {
                // Sends the current isDecelStop together with the state as 1 or 0. Like the
                // getter, this call takes no device ID.
                errorCode = SafeNativeMethods.GnSetEmergencyAll(isDecelStop, (value == true ? 1 : 0));
                Log.Add(new LogInfo(Name, "GnSetEmergencyAll", string.Format("isDecelStop = {0}. enable = {1}", isDecelStop, value), errorCode, LogLevel.CMD));
                if (errorCode == 0)
                    deviceEmergency = value;
            }
        }
        #endregion
        #region Reset
        public override bool ResetDevice()
        {
            // Passes 255 (logged as 0xFF) as the reset mask; returns true only when the native
            // code is 0.
            errorCode = SafeNativeMethods.GnResetDevice(ID, 255);
            Log.Add(new LogInfo(Name, "GnResetDevice", string.Format("deviceID = {0}. resetMask = 0xFF", ID), errorCode, LogLevel.CMD));

            return (errorCode == 0);
        }
        public override bool ResetComm()
        {
            // Returns true only when the native call reports 0.
            errorCode = SafeNativeMethods.GnResetComm(ID);
            Log.Add(new LogInfo(Name, "GnResetComm", string.Format("deviceID = {0}", ID), errorCode, LogLevel.CMD));
            return (errorCode == 0);
        }
        public override bool ResetFW()
        {
            // Firmware reset is a two-step pulse: assert with 1, then release with 0. If asserting
            // fails, the method returns false without sending the release.
            errorCode = SafeNativeMethods.AdvFwSystemReset(ID, 1);
            Log.Add(new LogInfo(Name, "AdvFwSystemReset", string.Format("deviceID = {0}. isReset = 1", ID), errorCode, LogLevel.CMD));
            if (errorCode != 0)
                return false;

            // Blocks the calling thread for one second between assert and release.
            System.Threading.Thread.Sleep(1000);
            errorCode = SafeNativeMethods.AdvFwSystemReset(ID, 0);
            Log.Add(new LogInfo(Name, "AdvFwSystemReset", string.Format("deviceID = {0}. isReset = 0", ID), errorCode, LogLevel.CMD));

            return (errorCode == 0);
        }
        #endregion
        #region FW Update
        /// <summary>
        /// AdvFwSetFwuBit
        /// </summary>
        /// <param name="isAnswer"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public int AdvFwSetFwuBit(int isAnswer, int value)
        {
            try
            {
                // Forwards isAnswer and value unchanged. Unlike most wrappers here, an exception
                // reaches the caller.
                errorCode = SafeNativeMethods.AdvFwSetFwuBit(ID, isAnswer, value);

                Log.Add(new LogInfo(Name, "AdvFwSetFwuBit", string.Format("deviceID : {0}. isAnswer : {1}. Value : {2}",ID, isAnswer, value), errorCode, LogLevel.CMD));

                return errorCode;
            }
            catch
            {
                // If the native call throws, the exception goes on to the caller.
                throw;
            }

        }
        /// <summary>
        /// AdvfwGetFwuBit
        /// </summary>
        /// <param name="isAnswer"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public int AdvFwGetFwuBit(int isAnswer, ref int value)
        {
            try
            {
                // value is filled by reference and then logged. If the call throws, the exception
                // is swallowed and the returned errorCode is whatever an earlier call left.
                errorCode = SafeNativeMethods.AdvFwGetFwuBit(ID, isAnswer, ref value);

                Log.Add(new LogInfo(Name, "AdvFwGetFwuBit", string.Format("deviceID : {0}. isAnswer : {1}. Value : {2}", ID, isAnswer, value), errorCode, LogLevel.ALL));

                return errorCode;
            }
            catch
            {
                return errorCode;
            }
        }
        /// <summary>
        /// AdvFwSetBootFlag
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public int AdvFwSetBootFlag(int value)
        {
            try
            {
                // Writes the boot flag. If an exception occurs, the previously stored errorCode is
                // returned instead.
                errorCode = SafeNativeMethods.AdvFwSetBootFlag(ID, value);

                Log.Add(new LogInfo(Name, "AdvFwSetBootFlag", string.Format("deviceID : {0}. Value : {1}", ID, value), errorCode, LogLevel.CMD));

                return errorCode;

            }
            catch
            {
                return errorCode;
            }
        }
        /// <summary>
        /// AdvFwGetBootFlag
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public int AdvFwGetBootFlag(ref int value)
        {
            try
            {
                // value receives the boot flag by reference; an exception yields the previously
                // stored errorCode.
                errorCode = SafeNativeMethods.AdvFwGetBootFlag(ID, ref value);

                Log.Add(new LogInfo(Name, "AdvFwGetBootFlag", string.Format("deviceID : {0}. Value : {1}", ID, value), errorCode, LogLevel.ALL));

                return errorCode;
            }
            catch 
            {
                return errorCode;
            }
        }
        /// <summary>
        /// AdvFwUpdateMode
        /// </summary>
        /// <param name="isEnable"></param>
        /// <returns></returns>
        public int AdvFwUpdateMode(int isEnable)
        {
            try
            {
                // isEnable is passed unchanged to switch update mode; an exception yields the last
                // stored errorCode.
                errorCode = SafeNativeMethods.AdvFwUpdateMode(ID, isEnable);

                Log.Add(new LogInfo(Name, "AdvFwUpdateMode", string.Format("deviceID : {0}. isEnable : {1}", ID, isEnable), errorCode, LogLevel.CMD));

                return errorCode;
            }
            catch
            {
                return errorCode;

            }
        }
        /// <summary>
        /// AdvFwDnFrame
        /// </summary>
        /// <param name="frameType"></param>
        /// <param name="frameData"></param>
        /// <param name="frameSize"></param>
        /// <returns></returns>
        public int AdvFwDnFrame(int frameType, uint[] frameData, int frameSize)
        {
            try
            {
                // frameSize is passed as given next to the array, and only the type and size are
                // logged, not the data. Exceptions are rethrown to the caller.
                errorCode = SafeNativeMethods.AdvFwDnFrame(ID, frameType, frameData, frameSize);

                Log.Add(new LogInfo(Name, "AdvFwDnFrame", string.Format("deviceID : {0}. frameType : {1}, frameSize : {2}", ID, frameType, frameSize), errorCode, LogLevel.CMD));

                return errorCode;
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// AdvFwDnFrameVerify
        /// </summary>
        /// <param name="frameType"></param>
        /// <param name="frameData"></param>
        /// <param name="frameSize"></param>
        /// <returns></returns>
        public int AdvFwDnFrameVerify(int frameType, uint[] frameData, int frameSize)
        {
            try
            {

                // Takes the same arguments as AdvFwDnFrame, but an exception is swallowed and the
                // last errorCode is returned.
                errorCode = SafeNativeMethods.AdvFwDnFrameVerify(ID, frameType, frameData, frameSize);

                Log.Add(new LogInfo(Name, "AdvFwDnFrameVerify", string.Format("deviceID : {0}. frameType : {1}, frameSize : {2}", ID, frameType, frameSize), errorCode, LogLevel.CMD));

                return errorCode;

            }
            catch
            {
                return errorCode;
            }

        }
        /// <summary>
        /// AdvFwGetSystemState
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public int AdvFwGetSystemState(ref int state)
        {
            try
            {
                // state is filled by reference and logged; an exception yields the last stored
                // errorCode.
                errorCode = SafeNativeMethods.AdvFwGetSystemState(ID, ref state);

                Log.Add(new LogInfo(Name, "AdvFwGetSystemState", string.Format("deviceID : {0}. state : {1}", ID, state), errorCode, LogLevel.ALL));

                return errorCode;
            }
            catch
            {
                return errorCode;
            }
        }
        #endregion

        #region Parameter
        public int GetParam(int axisID, int paramID, ref int paramData)
        {
            // Unlike the other wrappers, the native result is returned directly, with no logging
            // and no change to errorCode. paramID is passed for both ID arguments and paramData by
            // reference for both data arguments, so paramData ends with whatever the call writes
            // last.
            int ret = SafeNativeMethods.GnGetParam(ID, axisID, paramID, ref paramData, paramID, ref paramData);
            return ret;
        }
        public int SetParam(int axisID, int paramID, int paramData)
        {
            // paramID and paramData are likewise given for both argument pairs; the result is
            // returned without logging.
            int ret = SafeNativeMethods.GnSetParam(ID, axisID, paramID, paramData, paramID, paramData);
            return ret;
        }
        #endregion

        #region iListMotionEx
        /// <summary>
        /// ListMotion Start
        /// </summary>
        /// <param name="lmIndex"></param>
        /// <param name="lmAxisMask"></param>
        public void LmxStart(int lmIndex, int lmAxisMask)
        {
            try
            {
                // The start mode is fixed at 0, and the axis mask goes unchanged to the native
                // call.
                errorCode = SafeNativeMethods.LmxStart(ID, lmIndex, 0, lmAxisMask); 
                Log.Add(new LogInfo(lmIndex.ToString(), "LmxStart", string.Format("deviceIndex = {0}. lmStartMode = 0. axisMask = {1}", ID, lmAxisMask), errorCode, LogLevel.CMD));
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
                // Ends the list started by LmxStart for the same index; exceptions are logged, not
                // thrown.
                errorCode = SafeNativeMethods.LmxEnd(ID, lmIndex);
                Log.Add(new LogInfo(lmIndex.ToString(), "LmxEnd", string.Format("deviceIndex = {0}", ID), errorCode, LogLevel.CMD));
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
                // lmStatesID selects which state to read, and the value comes back through
                // lmStatesVal.
                errorCode = SafeNativeMethods.LmxGetStates(ID, lmIndex, lmStatesID, ref lmStatesVal);
                Log.Add(new LogInfo(lmIndex.ToString(), "LmxGetStates", string.Format("deviceIndex = {0}. lmStatesId = {1}. lmStatesVal = {2}", ID, lmStatesID, lmStatesVal), errorCode, LogLevel.ALL));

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
                // Unlike the EtherCAT class, this calls a dedicated list-motion function and logs
                // at CMD level.
                errorCode = SafeNativeMethods.LmxSetNextItemId(ID, lmIndex, seqID);
                Log.Add(new LogInfo(lmIndex.ToString(), "LmxSetNextItemId", string.Format("deviceIndex = {0}. seqID = {1}", ID, seqID), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(lmIndex.ToString(), "LmxSetNextItemId", ex));
            }
        }
        #endregion

        #region iListMotion
        public void LmPause(int lmIndex)
        {
            try
            {
                // Suspends with mode 1; LmResume uses the matching resume mode 1.
                errorCode = SafeNativeMethods.LmxSuspend(ID, lmIndex, 1);
                Log.Add(new LogInfo(lmIndex.ToString(), "LmxSuspend", "SuspendMode = 1", errorCode, LogLevel.CMD));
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
                // Resumes the suspended list with mode 1; exceptions are logged, not thrown.
                errorCode = SafeNativeMethods.LmxResume(ID, lmIndex, 1);
                Log.Add(new LogInfo(lmIndex.ToString(), "LmxResume", "ResumeMode = 1", errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(lmIndex.ToString(), "ListMotion Pause", ex));
            }
        }
        #endregion

        #region Library - General
        public override bool UnloadDevice()
        {
            try
            {
                // The unload call takes no device ID. If it throws, the return value depends on
                // whatever errorCode held before.
                errorCode = SafeNativeMethods.GnUnloadDevice();
                Log.Add(new LogInfo(Name, "UnloadDevice", string.Format("DeviceType : {0}", DeviceType),errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Name, "UnloadDevice", ex));
            }
            return errorCode == 0;
        }
        public int GnGetNodeInfo(int axisID, ref NEMO_Def.SafeNativeMethods.SlaveInfo slaveInfo)
        {
            try
            {
                // slaveInfo is filled by reference, and its module count and slave type are
                // logged.
                errorCode = SafeNativeMethods.GnGetNodeInfo(ID, axisID, ref slaveInfo);
                Log.Add(new LogInfo(Name, "GnGetNodeInfo",
                                    string.Format("deviceID = {0}. axisID = {1}. slaveInfo.nNumModule = {2}. slaveInfo.nSlaveType = {3}", ID, axisID, slaveInfo.nNumModule, slaveInfo.nSlaveType), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Name, "GnGetNodeInfo", ex));
            }
            return errorCode;
        }
        #endregion
    }
}
