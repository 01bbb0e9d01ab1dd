/*
 * Implements the pulse-type device on top of the shared device class by forwarding each operation
 * to a native cmm call, storing the returned code in errorCode and logging it. The supported
 * function set is a fixed flag list, assigned when GetVersion runs SetSupportedFunction. The Lm
 * and Lmx methods take a list index and wrap list building, starting, stopping and status reads;
 * none of them checks call order, so the caller must sequence begin, end and start. Apart from
 * LmStop, the list wrappers and UnloadDevice catch exceptions and log them instead of rethrowing.
 */
using System;
using ElvaVia.CMM;

namespace ElvaVia
{
    public sealed class Info_Dev_Pulse : Info_Dev, iListMotion, iListMotionEx
    {
        /// <summary>
        /// Define The Pulse Device
        /// </summary>
        public Info_Dev_Pulse(string deviceName, DevType deviceType, int deviceID) : base(deviceName, deviceType, deviceID)
        {
            deviceProperty = DeviceProperty.PULSE;
        }
        protected override void SetSupportedFunction()
        {
            // The flags are cleared first, so repeated GetVersion calls produce exactly this set
            // instead of accumulating earlier flags.
            supportMotionFunction = SupportMotionFunction.NONE;

            supportMotionFunction |= SupportMotionFunction.Rdp
                                  |  SupportMotionFunction.SxSd
                                  |  SupportMotionFunction.IxSpeedOverride
                                  |  SupportMotionFunction.Helical
                                  |  SupportMotionFunction.PtMotion
                                  |  SupportMotionFunction.CMP
                                  |  SupportMotionFunction.Spline                                
                                  |  SupportMotionFunction.MPG
                                  |  SupportMotionFunction.DR
                                  |  SupportMotionFunction.MasterSlave;
        }

        protected override void CompareVersion()
        {

        }

        public override bool Emergency                         
        {
            get
            {
                // A native state of 1 means emergency is active; any other value reads as
                // inactive.
                errorCode = SafeNativeMethods.cmmGnGetEmergency(ref tempEmergency);

                // Logging only on a change keeps frequent polling out of the log. Because
                // deviceEmergency starts false, the first read logs only if the state is 1.
                if ((tempEmergency == 1) != deviceEmergency)
                    Log.Add(new LogInfo(Name, "cmmGnGetEmergency", $"state = {tempEmergency}", errorCode, LogLevel.ALL));

                deviceEmergency = tempEmergency == 1;
                return deviceEmergency;
            }

            set
            {
                // The second argument is always 1, which the log records as isDecelStop.
                errorCode = SafeNativeMethods.cmmGnSetEmergency(value ? 1 : 0, 1);  
                Log.Add(new LogInfo(Name, "cmmGnSetEmergency", $"enable = {value}. isDecelStop = 1", errorCode, LogLevel.CMD));              
                // The cached state changes only on success, so after a failed set the getter still
                // compares against the previous state.
                if (errorCode == 0) deviceEmergency = value;
            }
        }


        public override bool ResetFW()
        {
            // Pulse devices reject firmware and communication resets, so callers of ResetFW and
            // ResetComm must handle NotSupportedException.
            throw new NotSupportedException();
        }

        public override bool ResetComm()
        {
            throw new NotSupportedException();
        }
        public override bool ResetDevice()                                    
        {
            // Unlike the list wrappers, this call has no try/catch, so an exception reaches the
            // caller.
            errorCode = SafeNativeMethods.cmmGnDeviceReset();
            Log.Add(new LogInfo(Name, "cmmGnDeviceReset", "", errorCode, LogLevel.CMD));
            return errorCode == 0;
        }

        public void LmBeginList(int lmIndex, int lmAxisMask)
        {
            try
            {
                // The second mapping mask is fixed at 0, so only axes in lmAxisMask are mapped.
                // errorCode ends up holding the cmmLmBeginList result, and the mapping result
                // survives only in the log.
                errorCode = SafeNativeMethods.cmmLmMapAxes(lmIndex, lmAxisMask, 0);
                Log.Add(new LogInfo(lmIndex.ToString(), "cmmLmMapAxes", $"mapMask1 = {lmAxisMask}. mapMask2 = 0", errorCode, LogLevel.CMD));
                errorCode = SafeNativeMethods.cmmLmBeginList(lmIndex);
                Log.Add(new LogInfo(lmIndex.ToString(), "cmmLmBeginList", errorCode, LogLevel.CMD));                                      
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(lmIndex.ToString(), "LmBeginList", ex));
            }
        }

        public void LmEndList(int lmIndex)
        {
            try
            {
                errorCode = SafeNativeMethods.cmmLmEndList(lmIndex);
                Log.Add(new LogInfo(lmIndex.ToString(), "cmmLmEndList", errorCode, LogLevel.CMD));
                
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(lmIndex.ToString(), "LmEndList", ex));
            }
        }

        public void LmStart(int lmIndex)
        {
            try
            {
                errorCode = SafeNativeMethods.cmmLmStartMotion(lmIndex);
                Log.Add(new LogInfo(lmIndex.ToString(), "cmmLmStartMotion", errorCode, LogLevel.CMD));                
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(lmIndex.ToString(), "LmStart", ex));
            }
        }

        public void LmStop(int lmIndex)
        {
            // Unlike the other list calls, this one writes no log entry and is not wrapped in
            // try/catch.
            errorCode = SafeNativeMethods.cmmLmAbortMotion(lmIndex);            
        }

        public void LmxStart(int lmIndex, int lmAxisMask)
        {
            try
            {
                // As in LmBeginList, the second axis mask is fixed at 0.
                errorCode = SafeNativeMethods.cmmLmxStart(lmIndex, lmAxisMask, 0);
                Log.Add(new LogInfo(lmIndex.ToString(), "cmmLmxStart", $"axisMask1 = {lmAxisMask}. axisMask2 = 0", errorCode, LogLevel.CMD));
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
                errorCode = SafeNativeMethods.cmmLmxEnd(lmIndex);
                Log.Add(new LogInfo(lmIndex.ToString(), "cmmLmxEnd", "", errorCode, LogLevel.CMD));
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
                // The log is written after the call, so the entry shows the value returned through
                // lmStatesVal; it uses level ALL like emergency reads, not CMD.
                errorCode = SafeNativeMethods.cmmLmxGetSts(lmIndex, lmStatesID, ref lmStatesVal);
                Log.Add(new LogInfo(lmIndex.ToString(), "cmmLmxGetSts", $"lmStatesId = {lmStatesID}. lmStatesVal = {lmStatesVal}", errorCode, LogLevel.ALL));                 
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
                errorCode = SafeNativeMethods.cmmLmxSetNextItemId(lmIndex, seqID);
                // The entry is logged under the wrapper name at SETUPCHANGE level rather than
                // under the native function name.
                Log.Add(new LogInfo(lmIndex.ToString(), "LmxSetNextItemId", $"seqID = {seqID}", errorCode, LogLevel.SETUPCHANGE));               
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(lmIndex.ToString(), "LmxSetNextItemId", ex));
            }
        }

        public override bool UnloadDevice()
        {
            try
            {
                errorCode = SafeNativeMethods.cmmGnDeviceUnload();
                Log.Add(new LogInfo(Name, "UnloadDevice", $"DeviceType : {DeviceType}", errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Name, "UnloadDevice", ex));
            }
            // If the call throws, errorCode still holds the code from the previous native call, so
            // the return value reflects that call.
            return errorCode == 0;
        }
    }
}
