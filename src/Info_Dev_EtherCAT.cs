/*
 * Wraps an EtherCAT master board behind the common Info_Dev device model. Each operation is
 * forwarded to a native ecNet/ecm call with the device ID, and the native error code is stored in
 * the shared errorCode field and logged. CompareVersion queries the firmware, driver and library
 * versions and fills the padded firmware string that SetSupportedFunction later parses, so the
 * firmware gates there depend on CompareVersion having run first. The Emergency property pairs a
 * stop-mode setting with the stop state and halts the axes of the first motion list when
 * activated. The list-motion methods drive native list sequences by index: begin, end, run, pause,
 * resume, stop, queue handling and delays.
 */
using System;
using System.Collections.Generic;

using ElvaVia.EtherCAT;

namespace ElvaVia
{
    /// <summary>
    /// Device Info for EtherCAT Master 
    /// </summary>
    public sealed class Info_Dev_EtherCAT : Info_Dev, iListMotion, iListMotionItem
    {
        #region Constructor
        /// <summary>
        /// Device Info for EtherCAT Master
        /// </summary>
        /// <param name="deviceName">Custom Device Name</param>
        /// <param name="deviceType">Device Type Name</param>
        /// <param name="deviceID"></param>
        public Info_Dev_EtherCAT(string deviceName, DevType deviceType, int deviceID) : base(deviceName, deviceType, deviceID) 
        {
            // Marks the device as EtherCAT and caches the configured slave count; the native query
            // reports its status through errorCode.
            deviceProperty = DeviceProperty.ETHERCAT;
            slaveCount = (int)SafeNativeMethods.ecNet_GetCfgSlaveCount(deviceID, ref errorCode);
        }
        #endregion

        #region Sets
        /// <summary>
        /// Set Function List
        /// </summary>
        protected override void SetSupportedFunction()
        {
            supportMotionFunction = SupportMotionFunction.NONE;

            int.TryParse(tempVer_FW.Replace(".", ""), out curVer_FW);

            supportMotionFunction =   SupportMotionFunction.PtMotion
                                    | SupportMotionFunction.Torque
                                    | SupportMotionFunction.Spline
                                    | SupportMotionFunction.MasterSlave
                                    | ( (curVer_Lib >= 1_03_00_01 && curVer_FW >= 1_43_00_00) ? SupportMotionFunction.Motion_InPosition : 0) // FW Ver 1.43.00 부터 지원
                                    | ( (curVer_Lib >= 1_04_03_00 && curVer_FW >= 1_45_00_00) ? SupportMotionFunction.Motion_TargetPosition : 0) // FW Ver 1.45.00 부터 지원
                                    | ( (curVer_Lib >= 1_04_03_00 && curVer_FW >= 1_45_00_00) ? SupportMotionFunction.Motion_BoardBusy : 0) // FW Ver 1.45.00 부터 지원
                                    | ( (curVer_Lib >= 1_04_03_00 && curVer_FW >= 1_59_00_00) ? SupportMotionFunction.Motion_AxisDone : 0) // FW Ver 1.59.00 부터 지원
                                    | ( (curVer_Lib >= 1_04_03_02 && curVer_FW >= 1_48_00_00) ? SupportMotionFunction.Motion_AmpEnable : 0) // FW Ver 1.48.00 부터 지원
                                    | ( (curVer_Lib >= 1_04_03_02 && curVer_FW >= 1_61_00_00) ? SupportMotionFunction.Motion_AxisHomeDone : 0) // FW Ver 1.61.00 부터 지원
                                    | ( (curVer_Lib >= 1_04_03_02 && curVer_FW >= 1_63_00_00) ? SupportMotionFunction.Motion_AxisStop : 0) // FW Ver 1.63.00 부터 지원
                                    | ( (curVer_Lib >= 1_04_03_04 && curVer_FW >= 1_66_00_00) ? SupportMotionFunction.Motion_PushStop : 0) // FW Ver 1.66.00 부터 지원
                                    | ( (curVer_Lib >= 1_04_03_06 && curVer_FW >= 1_45_00_00) ? SupportMotionFunction.Motion_FastDecel : 0) // FW Ver 1.45.00 부터 지원
                                    | ( (curVer_Lib >= 1_04_03_06 && curVer_FW >= 1_45_00_00) ? SupportMotionFunction.Software_HW_Positive : 0) // FW Ver 1.45.00 부터 지원
                                    | ( (curVer_Lib >= 1_04_03_06 && curVer_FW >= 1_45_00_00) ? SupportMotionFunction.Software_HW_Negative : 0) // FW Ver 1.45.00 부터 지원
                                    | ( (curVer_Lib >= 1_05_00_03 && curVer_FW >= 1_71_00_00) ? SupportMotionFunction.Motion_Emergency : 0) // FW Ver 1.71.00 부터 지원
                                    | ( (curVer_Lib >= 1_05_01_03 && curVer_FW >= 1_82_00_00) ? SupportMotionFunction.Motion_MechanicalSignal : 0) // FW Ver 1.82.00 부터 지원
                                    | ( (curVer_Lib >= 1_05_01_05 && curVer_FW >= 1_84_00_00) ? SupportMotionFunction.Motion_Command_CurrentPosition : 0) // FW Ver 1.84.00 부터 지원
                                    | ( (curVer_Lib >= 1_05_01_05 && curVer_FW >= 1_84_00_00) ? SupportMotionFunction.Motion_ReadIO : 0) // FW Ver 1.84.00 부터 지원
                                    | ( (curVer_Lib >= 2_00_01_00 && curVer_FW >= 2_05_00_00) ? SupportMotionFunction.Motion_GroupStatus : 0) // FW Ver 2.05.00 부터 지원
                                    | ( (curVer_Lib >= 2_00_01_00 && curVer_FW >= 2_05_00_00) ? SupportMotionFunction.Motion_GroupCoordinate : 0); // FW Ver 2.05.00 부터 지원

            // ORs onto the current supportDevFunction value, so flags already set elsewhere are
            // kept; each gated term contributes NONE when either version is too low.
            supportDevFunction = supportDevFunction
                               | ( (curVer_Lib >= 1_05_00_03 && curVer_FW >= 1_71_00_00) ? SupportDevFunction.IN_Filter : SupportDevFunction.NONE ) // FW Ver 1.71.00 부터 지원
                               | ( (curVer_Lib >= 1_05_01_05 && curVer_FW >= 1_84_00_00) ? SupportDevFunction.Support_MechanicalSignal : SupportDevFunction.NONE ) // FW Ver 1.84.00 부터 지원
                               | ( (curVer_Lib >= 1_05_02_00 && curVer_FW >= 1_89_00_00) ? SupportDevFunction.Support_ConfigOut : SupportDevFunction.NONE ) // FW Ver 1.89.00 부터 지원
                               | ( (curVer_Lib >= 1_05_03_01 && curVer_FW >= 1_91_00_00) ? SupportDevFunction.Support_SigLimitConf : SupportDevFunction.NONE ) // FW Ver 1.91.00 부터 지원
                               | ( (curVer_Lib >= 2_00_01_08 && curVer_FW >= 2_18_00_00) ? SupportDevFunction.EncUSE : SupportDevFunction.NONE ) // FW Ver 2.18.00 부터 지원
                               | ( (curVer_Lib >= 2_00_01_09 && curVer_FW >= 2_19_00_00) ? SupportDevFunction.Support_VirtualInput : SupportDevFunction.NONE ) // FW Ver 2.19.00 부터 지원
                               | ( (curVer_Lib >= 2_00_01_09 && curVer_FW >= 2_19_00_00) ? SupportDevFunction.Support_VirtualOutput : SupportDevFunction.NONE ) // FW Ver 2.19.00 부터 지원
                               | ( (curVer_Lib >= 2_00_01_05 && curVer_FW >= 2_13_00_00) ? SupportDevFunction.HOME_SWITCH_USE : SupportDevFunction.NONE ) // FW Ver 2.13.00 부터 지원
                               | ( (curVer_Lib >= 2_00_01_07 && curVer_FW >= 2_15_00_00) ? SupportDevFunction.DIGITAL_IO_SELECT : SupportDevFunction.NONE ) // FW Ver 2.15.00 부터 지원
                               | ( (curVer_Lib >= 2_04_04_00 && curVer_FW >= 2_47_00_00) ? SupportDevFunction.Support_AxisMotionMode : SupportDevFunction.NONE ); // FW Ver 2.47.00부터 지원
        }
        /// <summary>
        /// Compare version information of Firmware, EtherCAT Driver and Library and save the result.
        /// </summary>
        protected override void CompareVersion()
        {
            // Set before any native call, so the flag reads true even if the query below fails.
            IsVersionCompared = true;

            // The three structs are filled together by reference in one native call.
            SafeNativeMethods.TEcFileVerInfo_SDK compInfo_SDK = new SafeNativeMethods.TEcFileVerInfo_SDK();    //SDK
            SafeNativeMethods.TEcFileVerInfo_WDM compInfo_WDM = new SafeNativeMethods.TEcFileVerInfo_WDM();    //Driver
            SafeNativeMethods.TEcFileVerInfo_FW compInfo_FW = new SafeNativeMethods.TEcFileVerInfo_FW();       //Firmware

            // The native return value becomes isVersionMatch, while the per-pair comparison codes
            // come back inside the structs.
            isVersionMatch = SafeNativeMethods.ecNet_GetVerInfo(ID, ref compInfo_SDK, ref compInfo_WDM, ref compInfo_FW, ref errorCode);
            Log.Add(new LogInfo(ID.ToString(), "ecNet_GetVerInfo", errorCode, LogLevel.CMD));
            ver_Fw = string.Format("{0}.{1}.{2}.{3}", compInfo_FW.CurVer.MajorVer, compInfo_FW.CurVer.MinorVer, compInfo_FW.CurVer.BuildNo, compInfo_FW.CurVer.RevNo);
            tempVer_FW = string.Format("{0:00}.{1:00}.{2:00}.{3:00}", compInfo_FW.CurVer.MajorVer, compInfo_FW.CurVer.MinorVer, compInfo_FW.CurVer.BuildNo, compInfo_FW.CurVer.RevNo);

            //FW Lib version compare
            switch (compInfo_SDK.nFwCompResult)
            {
                // Result codes: 1 means the versions match, -1 and -2 say which side is newer, and
                // any other value falls to the invalid-version text.
                case -1:
                    comp_Fw_Lib = "Library version is higher than the Firmware";
                    break;

                case -2:
                    comp_Fw_Lib = "Library version is lower than the Firmware";
                    break;

                case 1:
                    comp_Fw_Lib = "OK";
                    break;

                default:
                    comp_Fw_Lib = "Firmware Version is invalid";
                    break;
            }

            //FW Driver version compare
            switch (compInfo_WDM.nFwCompResult)
            {
                case -1:
                    comp_Fw_Drv = "Driver version is higher than the Firmware";
                    break;

                case -2:
                    comp_Fw_Drv = "Driver version is lower than the Firmware";
                    break;

                case 1:
                    comp_Fw_Drv = "OK";
                    break;

                default:
                    comp_Fw_Drv = "Firmware Version is invalid";
                    break;
            }

            //Device Driver version compare
            switch (compInfo_SDK.nWdmCompResult)
            {
                case -1:
                    comp_Drv_Lib = "Driver version is lower than the Library";
                    break;

                case -2:
                    comp_Drv_Lib = "Library version is lower than the Driver";
                    break;

                case 1:
                    comp_Drv_Lib = "OK";
                    break;

                // Any code other than -1, -2 or 1 is reported as an invalid driver version.
                default:
                    comp_Drv_Lib = "Driver Version is invalid";
                    break;
            }
        }
        #endregion

        #region Firmware Emergency Stop
        /// <summary>
        /// If the emergency stop is disable, axes are stopped immediately.
        /// </summary>
        public override bool Emergency
        {
            get
            {
                // Reading the property refreshes isDecelStop from the device (1 when decel-stop
                // mode is on). The setter writes this cached value back.
                bool isStopEnable = SafeNativeMethods.ecmSEMG_GetStopMode(ID, ref errorCode);
                isDecelStop = isStopEnable == true ? 1 : 0;
                Log.Add(new LogInfo(Name, "ecmSEMG_GetStopMode", string.Format("isDecelStop = {0}", isDecelStop), errorCode, LogLevel.ALL));

                // Returns the live device state; deviceEmergency is not updated by the getter.
                bool stopState = SafeNativeMethods.ecmSEMG_GetState(ID, ref errorCode);
                Log.Add(new LogInfo(Name, "ecmSEMG_GetState", string.Format("state = {0}", stopState), errorCode, LogLevel.ALL));
                return stopState;
            }
            set
            {
                // The setter cannot choose a stop mode itself; it reapplies isDecelStop as last
                // read or set.
                SafeNativeMethods.ecmSEMG_SetStopMode(ID, isDecelStop == 1 ? true : false, ref errorCode);
                Log.Add(new LogInfo(Name, "ecmSEMG_SetStopMode", string.Format("isDecelStop = {0}", isDecelStop), errorCode, LogLevel.CMD));

                // The state is changed and cached in deviceEmergency only when the stop-mode write
                // returned 0.
                if (errorCode == 0)
                {
                    SafeNativeMethods.ecmSEMG_SetState(ID, value, ref errorCode);
                    Log.Add(new LogInfo(Name, "ecmSEMG_SetStopMode", string.Format("state = {0}", value), errorCode, LogLevel.CMD));

                    deviceEmergency = value;
                }

                // On activation, each axis of the first motion list is also stopped with
                // SxStop(0), whether or not the native state change succeeded. motionList must
                // hold at least one entry.
                if (value)
                    for (int i = 0; i < motionList[0].AxisCount; i++)
                        motionList[0].axisList[i].SxStop(0);   // EC-Master에서만 사용
            }
        }
        #endregion

        #region Reset
        /// <summary>
        /// Returns the native result directly, and errorCode carries the detail.
        /// </summary>
        public override bool ResetFW()
        {
            bool ret = SafeNativeMethods.ecNet_FwReset(ID, ref errorCode);
            Log.Add(new LogInfo(Name, "ecNet_FwReset", string.Format("netID = {0}", ID), errorCode, LogLevel.CMD));
            return ret;
        }
        /// <summary>
        /// Communication and device resets are not offered for this master and always throw
        /// NotSupportedException.
        /// </summary>
        public override bool ResetComm()
        {
            throw new NotSupportedException();
        }
        public override bool ResetDevice()
        {
            throw new NotSupportedException();
        }
        #endregion

        #region Listmotion Command
        /// <summary>
        /// Opens list recording for lmIndex, with the axis mask as the first map mask and 0 as the
        /// second. Convert.ToUInt32 throws OverflowException for a negative mask; that exception is
        /// caught and logged, so the caller sees no exception and errorCode still holds the
        /// previous call's code.
        /// </summary>
        public void LmBeginList(int lmIndex, int lmAxisMask)
        {
            try
            {
                SafeNativeMethods.ecmLmCtl_Begin(ID, lmIndex, Convert.ToUInt32(lmAxisMask), 0, ref errorCode);
                Log.Add(new LogInfo(lmIndex.ToString(), "ecmLmCtl_Begin", string.Format("netID = {0}. mapMask1 = {1}. mapMask2 = 0", ID, lmAxisMask), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(lmIndex.ToString(), "LmBeginList", ex));
            }
        }
        /// <summary>
        /// Closes recording of the list opened by LmBeginList for the same index.
        /// </summary>
        public void LmEndList(int lmIndex)
        {
            try
            {
                SafeNativeMethods.ecmLmCtl_End(ID, lmIndex, ref errorCode);
                Log.Add(new LogInfo(lmIndex.ToString(), "ecmLmCtl_End", errorCode,  LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(lmIndex.ToString(), "LmEndList", ex));
            }
        }
        /// <summary>
        /// Runs the list; LmResume issues the same native run call.
        /// </summary>
        public void LmStart(int lmIndex)
        {
            try
            {
                SafeNativeMethods.ecmLmCtl_Run(ID, lmIndex, ref errorCode);
                Log.Add(new LogInfo(lmIndex.ToString(), "ecmLmCtl_Run", string.Format("netID = {0}", ID), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(lmIndex.ToString(), "LmStart", ex));
            }
        }
        /// <summary>
        /// Sets the step the list continues from. LmxSetNextItemId makes the same native call but
        /// logs at SETUPCHANGE level.
        /// </summary>
        public void LmSetNextItemId(int lmIndex, int seqID)
        {
            try
            {
                SafeNativeMethods.ecmLmCfg_SetStepId(ID, lmIndex, seqID, ref errorCode);
                Log.Add(new LogInfo(lmIndex.ToString(), "ecmLmCfg_SetStepId", string.Format("deviceIndex = {0}. seqID = {1}", ID, seqID), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(lmIndex.ToString(), "ecmLmCfg_SetStepId", ex));
            }
        }
        /// <summary>
        /// Stops with the flag true and a decel time of 0, which the log records as completing the
        /// current step. Unlike LmStop, the list is neither ended nor reset.
        /// </summary>
        public void LmPause(int lmIndex)
        {
            try
            {
                SafeNativeMethods.ecmLmCtl_Stop(ID, lmIndex, true,  0,  ref errorCode);
                Log.Add(new LogInfo(lmIndex.ToString(), "ecmLmCtl_Stop", string.Format("IsComptCurStep = true, DecelTime = 0"), errorCode, LogLevel.CMD));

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
                SafeNativeMethods.ecmLmCtl_Run(ID, lmIndex, ref errorCode);
                Log.Add(new LogInfo(lmIndex.ToString(), "ecmLmCtl_Run", errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(lmIndex.ToString(), "ListMotion Resume", ex));
            }
        }
        /// <summary>
        /// Full stop: stops with the flag false and a decel time of 100, then ends the list and
        /// resets list motion with a call that takes no list index. Each call overwrites errorCode,
        /// so only the reset's result remains.
        /// </summary>
        public void LmStop(int lmIndex)
        {
            SafeNativeMethods.ecmLmCtl_Stop(ID, lmIndex, false,  100, ref errorCode);
            try
            {
                SafeNativeMethods.ecmLmCtl_End(ID, lmIndex, ref errorCode);
                SafeNativeMethods.ecmLmResetAll(ID, ref errorCode);
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(lmIndex.ToString(), "LmStop Resume", ex));
            }
        }
        #endregion

        #region Listmotion Command for NEMO
        public void LmxSetNextItemId(int lmIndex, int seqID)
        {
            try
            {
                SafeNativeMethods.ecmLmCfg_SetStepId(ID, lmIndex, seqID, ref errorCode);
                Log.Add(new LogInfo(lmIndex.ToString(), "LmxSetNextItemId", string.Format("lmIndex = {0}. seqID = {1}", lmIndex, seqID), errorCode, LogLevel.SETUPCHANGE));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(lmIndex.ToString(), "LmxSetNextItemId", ex));
            }
        }
        /// <summary>
        /// Returns errorCode from the queue clear, where 0 means success as elsewhere in this
        /// class.
        /// </summary>
        public int LmClearQueue(int lmIndex)
        {
            SafeNativeMethods.ecmLmCtl_ClearQue(ID, lmIndex, ref errorCode);
            Log.Add(new LogInfo(Name, "ecmLmCtl_ClearQue", string.Format("netID = {0}. lmIndex = {1}", ID, lmIndex), errorCode, LogLevel.CMD));
            return errorCode;
        }
        /// <summary>
        /// Sets the queue depth of list lmIndex and returns the native error code.
        /// </summary>
        public int LmSetQueDepth(int lmIndex, int queDepth)
        {
            SafeNativeMethods.ecmLmCfg_SetQueDepth(ID, lmIndex, queDepth, ref errorCode);
            Log.Add(new LogInfo(Name, "ecmLmCfg_SetQueDepth", string.Format("netID : {0}. LmMapIndex :{1}, QueDepth : {2}", ID, lmIndex, queDepth), errorCode, LogLevel.CMD));
            return errorCode;
        }
        /// <summary>
        /// Queues a delay of delayTime_ms milliseconds. If an exception is caught, the returned
        /// errorCode is whatever the last native call left.
        /// </summary>
        public int LmDelay(int lmIndex, int delayTime_ms)
        {
            try
            {
                SafeNativeMethods.ecmLmCmd_Delay(ID, lmIndex, delayTime_ms, ref errorCode);
                Log.Add(new LogInfo(Name, "ecmLmCmd_Delay", string.Format("netID : {0}, lmIndex : {1}, delayTime_ms : {2}", ID, lmIndex, delayTime_ms), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Name, "LmStart", ex));
            }
            return errorCode;
        }
        #endregion

        #region Library - General
        /// <summary>
        /// Nothing is released for this device type, so unloading always reports success.
        /// </summary>
        public override bool UnloadDevice()
        {
            return true;
        }
        #endregion
    }
}
