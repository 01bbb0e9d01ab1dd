/*
 * Drives one analog output channel across many motion-network and data-acquisition back ends. Each
 * property switches on the owning device's type, calls that back end's native function, logs the
 * call with its error code, and keeps the value in a backing field. Setters store the new value
 * only when errorCode is 0 after the call. For device types with no read call, getters therefore
 * return the last value a setter stored, or zero before any succeeded. On EtherCAT and soft
 * EtherCAT, valueType (set in the constructor) picks the integer or float variant of each read and
 * write. AoRangeMode reads and writes slave parameters at an address derived from the local
 * channel, and each write is followed by a fixed two-step sequence.
 */
using System;
using ElvaVia;

namespace ElvaVia.IO
{
    /// <summary>
    /// Adds output-specific values to ChInfo_AIO. The members info, globalCh, localCh, nodeID,
    /// errorCode and isSuccess are not declared here, so they come from the base class.
    /// </summary>
    public class ChInfo_AO : ChInfo_AIO
    {
        #region ::::: 宣告(Declaration) :::::::::::::::::::::::::::::::::::::::::::::::::
        /// <summary>
        /// Last digit read from EtherCAT or accepted by a successful write. The getter returns it
        /// unchanged for every other device type.
        /// </summary>
        protected Int32 aoDigit;
        /// <summary>
        /// Last voltage read back on EtherCAT or soft EtherCAT, or written with errorCode 0. In INT
        /// mode it holds a raw integer count, not volts.
        /// </summary>
        protected Double aoVolt;
        /// <summary>
        /// Last current read back on EtherCAT or soft EtherCAT, or written with errorCode 0. Like
        /// aoVolt, it holds a raw integer count in INT mode.
        /// </summary>
        protected Double aoCurrent;
        /// <summary>
        /// Backing store for AoRangeMode. It is passed by ref to the parameter calls, so it serves
        /// as both the read target and the write source.
        /// </summary>
        protected int rangeMode;
        /// <summary>
        /// Selects the _I or _F native variants on the EtherCAT and soft EtherCAT paths. It is a
        /// public field, so a change takes effect on the next get or set.
        /// </summary>
        public Item.GetValueType valueType;
        #endregion // ::::: 宣告(Declaration) :::::::::::::::::::::::::::::::::::::::::::

        public Item.WaveFormType waveFormType = Item.WaveFormType.NONE;
        public float waveFormAmplitude = 1.0f;
        public float waveFormOffset = 0.0f;
        public float waveFormFrequency = 1.0f;

        /// <summary>
        /// Names the channel from its number, so channel 3 becomes AO_3. valueType is INT when the
        /// device carries the ETHERCAT property flag, otherwise FLOAT.
        /// </summary>
        public ChInfo_AO(DevInfo_IO info, int channel, Item.AioMode aioMode)
            : base(info, channel, aioMode)
        {
            Name = String.Format("AO_{0}", channel);

            // HasFlag tests only the ETHERCAT bit, so a device with several properties that
            // include ETHERCAT still gets INT.
            valueType = (info.devInfo.DeviceProperty.HasFlag(DeviceProperty.ETHERCAT)) 
                ? Item.GetValueType.INT : Item.GetValueType.FLOAT;
        }

        #region :::::: 設定與取得 (Setting And Read) ::::::::::::::::::::::::::::::::::::::
        /// <summary> AO 數位值 | Analog Output Digit </summary>
        public Int32 AoDigit
        {
            // Only the EtherCAT case reads the digit back from hardware. Every other type,
            // Soft_EtherCAT included, returns the cached aoDigit.
            get
            {
                try
                {
                    switch (info.devType)
                    {
                        case DevType.EtherCAT:
                            // globalCh is cast to UInt32 here. The read result overwrites the
                            // cache even when errorCode reports a failure.
                            aoDigit = EtherCAT.SafeNativeMethods.ecaoGetOutValue_I(info.devInfo.ID, (UInt32)globalCh, out errorCode);
                            // Reads log at LogLevel.ALL, while the setters log at CMD or
                            // SETUPCHANGE.
                            Log.Add(new LogInfo(Name, "ecaoGetOutValue_I", string.Format("netID = {0}. channel = {1}. outValue = {2}", info.devInfo.ID, (UInt32)globalCh, aoDigit), errorCode, LogLevel.ALL));
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // An exception from the native read is logged, not rethrown, and the getter
                    // then returns whatever aoDigit holds.
                    Log.Add(new LogInfo(Name, "AoDigit_Get", ex));
                }

                return aoDigit;
            }
            // Every case passes the raw digit unchanged. MLink and RTEX calls address device ID,
            // node and channel; cEIP and CNet take only the channel; ceCM01A and EtherCAT take the
            // device ID and channel.
            set
            {
                try
                {
                    switch (info.devType)
                    {
                        // A master and its slave variant share one native call, because the case
                        // labels fall through together.
                        case DevType.MLink2:
                        case DevType.MLink2_Slave:
                            errorCode = MLink2.SafeNativeMethods.AoOutDigit(info.devInfo.ID, nodeID, globalCh, value);
                            Log.Add(new LogInfo(Name, "AoOutDigit", string.Format("deviceID = {0}. nodeID = {1}. channel = {2}. digit = {3}", info.devInfo.ID, nodeID, globalCh, value), errorCode, LogLevel.CMD));
                            break;
                        case DevType.MLink3:
                        case DevType.MLink3_Slave:
                            errorCode = MLink3.SafeNativeMethods.AoOutDigit(info.devInfo.ID, nodeID, globalCh, value);
                            Log.Add(new LogInfo(Name, "AoOutDigit", string.Format("deviceID = {0}. nodeID = {1}. channel = {2}. digit = {3}", info.devInfo.ID, nodeID, globalCh, value), errorCode, LogLevel.CMD));
                            break;
                        case DevType.RTEX:
                        case DevType.RTEX_Slave:
                            errorCode = RTEX.SafeNativeMethods.AoOutDigit(info.devInfo.ID, nodeID, globalCh, value);
                            Log.Add(new LogInfo(Name, "AoOutDigit", string.Format("deviceID = {0}. nodeID = {1}. channel = {2}. digit = {3}", info.devInfo.ID, nodeID, globalCh, value), errorCode, LogLevel.CMD));
                            break;
                        case DevType.cEIP:
                            errorCode = cEIP.SafeNativeMethods.ceaoDigit_Out(globalCh, value);
                            Log.Add(new LogInfo(Name, "ceaoDigit_Out", string.Format("channel = {0}. digit = {1}", globalCh, value), errorCode, LogLevel.CMD));
                            break;
                        case DevType.ceCM01A:
                            errorCode = cEIP.SafeNativeMethods.cecnetLocalAoDigit_Set(info.devInfo.ID, globalCh, value);
                            Log.Add(new LogInfo(Name, "cecnetLocalAoDigit_Set", string.Format("nodeID = {0}. channel = {1}. digit = {2}", info.devInfo.ID, globalCh, value), errorCode, LogLevel.CMD));
                            break;
                        case DevType.EtherCAT:
                            // The EtherCAT calls report status through an out parameter instead of
                            // a return value, but both styles end up in errorCode for the check
                            // below.
                            EtherCAT.SafeNativeMethods.ecaoSetChanVal_I(info.devInfo.ID, (UInt32)globalCh, value, out errorCode);
                            Log.Add(new LogInfo(Name, "ecaoSetChanVal_I", string.Format("channel = {0}. digit = {1}", globalCh, value), errorCode, LogLevel.CMD));
                            break;
                        case DevType.Soft_EtherCAT:
                            // Soft EtherCAT mirrors the EtherCAT case, using the SoftECAT bindings
                            // with the same arguments.
                            EtherCAT.SoftECAT.SafeNativeMethods.ecaoSetChanVal_I(info.devInfo.ID, (UInt32)globalCh, value, out errorCode);
                            Log.Add(new LogInfo(Name, "ecaoSetChanVal_I", string.Format("channel = {0}. digit = {1}", globalCh, value), errorCode, LogLevel.CMD));
                            break;
                        case DevType.CNet:
                            errorCode = CNet.SafeNativeMethods.cmnAoSetDigit(globalCh, value);
                            Log.Add(new LogInfo(Name, "cmnAoSetDigit", string.Format("channel = {0}. digit = {1}", globalCh, value), errorCode, LogLevel.CMD));
                            break;
                    }

                    // The cache changes only on success. errorCode is a member, so a device type
                    // with no case above leaves it as an earlier call set it.
                    if (errorCode == 0)
                        aoDigit = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(Name, "AoDigit_Set}", ex));
                }
            }
        }

        /// <summary> 電壓值 (V) | Voltage (V) </summary>
        public Double AoVolt
        {
            // Unlike the other getters, this one has no try/catch, so an exception from the native
            // read reaches the caller.
            get
            {
                switch (info.devType)
                {
                    case DevType.EtherCAT:
                        if (valueType == Item.GetValueType.INT)
                        {
                            // In INT mode the integer from the _I read is widened to double, so a
                            // reading of 16384 is stored as 16384.0 in aoVolt.
                            int data = EtherCAT.SafeNativeMethods.ecaoGetOutValue_I(info.devInfo.ID, (UInt32)globalCh, out errorCode);
                            aoVolt = data;
                            Log.Add(new LogInfo(Name, "ecaoGetOutValue_I", string.Format("channel = {0}. digit = {1}", globalCh, aoVolt), errorCode, LogLevel.ALL));
                        }
                        else
                        {
                            // In FLOAT mode the _F read's result is assigned directly as the
                            // voltage.
                            aoVolt = EtherCAT.SafeNativeMethods.ecaoGetOutValue_F(info.devInfo.ID, (UInt32)globalCh, out errorCode);
                            Log.Add(new LogInfo(Name, "ecaoGetOutValue_F", string.Format("channel = {0}. digit = {1}", globalCh, aoVolt), errorCode, LogLevel.ALL));
                        }
                        break;
                    // This mirrors the EtherCAT case through the SoftECAT bindings.
                    case DevType.Soft_EtherCAT:
                        if (valueType == Item.GetValueType.INT)
                        {
                            int data = EtherCAT.SoftECAT.SafeNativeMethods.ecaoGetOutValue_I(info.devInfo.ID, (UInt32)globalCh, out errorCode);
                            aoVolt = data;
                            Log.Add(new LogInfo(Name, "ecaoGetOutValue_I", string.Format("channel = {0}. digit = {1}", globalCh, aoVolt), errorCode, LogLevel.ALL));
                        }
                        else
                        {
                            aoVolt = EtherCAT.SoftECAT.SafeNativeMethods.ecaoGetOutValue_F(info.devInfo.ID, (UInt32)globalCh, out errorCode);
                            Log.Add(new LogInfo(Name, "ecaoGetOutValue_F", string.Format("channel = {0}. digit = {1}", globalCh, aoVolt), errorCode, LogLevel.ALL));
                        }
                        break;
                }
                return aoVolt;
            }
            // The value is taken as volts on every back end except EtherCAT and soft EtherCAT in
            // INT mode, where it is truncated to an integer digit.
            set
            {
                try
                {
                    switch (info.devType)
                    {
                        case DevType.MLink2:
                        case DevType.MLink2_Slave:
                            // The log labels nodeID as axisID here, while AoDigit's log calls the
                            // same argument nodeID.
                            errorCode = MLink2.SafeNativeMethods.AoOutVolt(info.devInfo.ID, nodeID, globalCh, value);
                            Log.Add(new LogInfo(Name, "AoOutVolt", string.Format("deviceID = {0}. axisID = {1}. channel = {2}. volt = {3}", info.devInfo.ID, nodeID, globalCh, value), errorCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.MLink3:
                        case DevType.MLink3_Slave:
                            errorCode = MLink3.SafeNativeMethods.AoOutVolt(info.devInfo.ID, nodeID, globalCh, value);
                            Log.Add(new LogInfo(Name, "AoOutVolt", string.Format("deviceID = {0}. axisID = {1}. channel = {2}. volt = {3}", info.devInfo.ID, nodeID, globalCh, value), errorCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.RTEX:
                        case DevType.RTEX_Slave:
                            errorCode = RTEX.SafeNativeMethods.AoOutVolt(info.devInfo.ID, nodeID, globalCh, value);
                            Log.Add(new LogInfo(Name, "AoOutVolt", string.Format("deviceID = {0}. axisID = {1}. channel = {2}. volt = {3}", info.devInfo.ID, nodeID, globalCh, value), errorCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.cEIP:
                            errorCode = cEIP.SafeNativeMethods.ceaoVolt_Out(globalCh, value);
                            Log.Add(new LogInfo(Name, "ceaoVolt_Out", string.Format("channel = {0}. volt = {1}", globalCh, value), errorCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ceCM01A:
                            errorCode = cEIP.SafeNativeMethods.cecnetLocalAoVolt_Set(info.devInfo.ID, globalCh, value);
                            Log.Add(new LogInfo(Name, "cecnetLocalAoVolt_Set", string.Format("channel = {0}. volt = {1}", globalCh, value), errorCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.DAQ_SD:
                        case DevType.DAQ_CP:
                            // The DAQ back ends take a Single, so the double is narrowed before
                            // the call. They return a bool through isSuccess instead of an error
                            // code, and address the board by info.hDevice.
                            isSuccess = CPSD.SafeNativeMethods.WELREDEX_DA_Out(info.hDevice, globalCh, (Single)value);
                            Log.Add(new LogInfo(Name, "WELREDEX_DA_Out", string.Format("channel = {0}. volt = {1}", globalCh, value), errorCode, LogLevel.SETUPCHANGE));
                            // Maps the bool onto the errorCode convention, true to 0 and false to
                            // -1, so the shared success check below can decide whether to cache.
                            errorCode = isSuccess ? 0 : -1;
                            break;
                        case DevType.DAQ_LX1:
                        case DevType.DAQ_LX2:
                            isSuccess = LX.SafeNativeMethods.COMILX_DA_Out(info.hDevice, globalCh, (Single)value);
                            Log.Add(new LogInfo(Name, "COMILX_DA_Out", string.Format("channel = {0}. volt = {1}", globalCh, value), errorCode, LogLevel.SETUPCHANGE));
                            errorCode = isSuccess ? 0 : -1;
                            break;
                        case DevType.DAQ_DX:
                            // DX also addresses by hDevice, but returns its code directly and
                            // passes the double without narrowing.
                            errorCode = DX.SafeNativeMethods.DX_DaOut(info.hDevice, globalCh, value);
                            Log.Add(new LogInfo(Name, "DX_DaOut", string.Format("channel = {0}. volt = {1}", globalCh, value), errorCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.CNet:
                            errorCode = CNet.SafeNativeMethods.cmnAoSetVolt(globalCh, value);
                            Log.Add(new LogInfo(Name, "cmnAoSetVolt", string.Format("channel = {0}. volt = {1}", globalCh, value), errorCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.EtherCAT:
                            // The cast (int)value truncates toward zero, so 3.7 sends 3 and -2.9
                            // sends -2. On success the cached aoVolt keeps the unrounded 3.7.
                            if (valueType == Item.GetValueType.INT)
                            {
                                EtherCAT.SafeNativeMethods.ecaoSetChanVal_I(info.devInfo.ID, (UInt32)globalCh, (int)value, out errorCode);
                                Log.Add(new LogInfo(Name, "ecaoSetChanVal_I", string.Format("channel = {0}. digit = {1}", globalCh, value), errorCode, LogLevel.SETUPCHANGE));

                            }
                            else
                            {
                                // FLOAT mode passes the double unchanged to the _F write.
                                EtherCAT.SafeNativeMethods.ecaoSetChanVal_F(info.devInfo.ID, (UInt32)globalCh, value, out errorCode);
                                Log.Add(new LogInfo(Name, "ecaoSetChanVal_F", string.Format("channel = {0}. digit = {1}", globalCh, value), errorCode, LogLevel.SETUPCHANGE));
                            }
                            break;
                        case DevType.Soft_EtherCAT:
                            if (valueType == Item.GetValueType.INT)
                            {
                                EtherCAT.SoftECAT.SafeNativeMethods.ecaoSetChanVal_I(info.devInfo.ID, (UInt32)globalCh, (int)value, out errorCode);
                                Log.Add(new LogInfo(Name, "ecaoSetChanVal_I", string.Format("channel = {0}. digit = {1}", globalCh, value), errorCode, LogLevel.SETUPCHANGE));

                            }
                            else
                            {
                                EtherCAT.SoftECAT.SafeNativeMethods.ecaoSetChanVal_F(info.devInfo.ID, (UInt32)globalCh, value, out errorCode);
                                Log.Add(new LogInfo(Name, "ecaoSetChanVal_F", string.Format("channel = {0}. digit = {1}", globalCh, value), errorCode, LogLevel.SETUPCHANGE));
                            }
                            break;
                    }

                    // The cache is updated only when the last call left errorCode at 0.
                    if (errorCode == 0)
                        aoVolt = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(Name, "AoVolt_Set}", ex));
                }
            }
        }

        /// <summary> 電流值 | Current </summary>
        public Double AoCurrent
        {
            // Mirrors the AoVolt getter: only EtherCAT and soft EtherCAT read back, and other
            // types return the cached aoCurrent. There is no try/catch here.
            get
            {
                switch (info.devType)
                {
                    case DevType.EtherCAT:
                        if (valueType == Item.GetValueType.INT)
                        {
                            // The int result converts implicitly to double, so in INT mode
                            // aoCurrent holds a raw count.
                            aoCurrent = EtherCAT.SafeNativeMethods.ecaoGetOutValue_I(info.devInfo.ID, (UInt32)globalCh, out errorCode);
                            Log.Add(new LogInfo(Name, "ecaoGetOutValue_I", string.Format("channel = {0}. digit = {1}", globalCh, aoCurrent), errorCode, LogLevel.ALL));
                        }
                        else
                        {
                            aoCurrent = EtherCAT.SafeNativeMethods.ecaoGetOutValue_F(info.devInfo.ID, (UInt32)globalCh, out errorCode);
                            Log.Add(new LogInfo(Name, "ecaoGetOutValue_F", string.Format("channel = {0}. digit = {1}", globalCh, aoCurrent), errorCode, LogLevel.ALL));
                        }
                        break;
                    case DevType.Soft_EtherCAT:
                        if (valueType == Item.GetValueType.INT)
                        {
                            aoCurrent = EtherCAT.SoftECAT.SafeNativeMethods.ecaoGetOutValue_I(info.devInfo.ID, (UInt32)globalCh, out errorCode);
                            Log.Add(new LogInfo(Name, "ecaoGetOutValue_I", string.Format("channel = {0}. digit = {1}", globalCh, aoCurrent), errorCode, LogLevel.ALL));
                        }
                        else
                        {
                            aoCurrent = EtherCAT.SoftECAT.SafeNativeMethods.ecaoGetOutValue_F(info.devInfo.ID, (UInt32)globalCh, out errorCode);
                            Log.Add(new LogInfo(Name, "ecaoGetOutValue_F", string.Format("channel = {0}. digit = {1}", globalCh, aoCurrent), errorCode, LogLevel.ALL));
                        }
                        break;
                }
                
                return aoCurrent;
            }
            // This setter covers fewer back ends than AoVolt. The DAQ board types and DX have no
            // case here.
            set
            {
                try
                {
                    switch (info.devType)
                    {
                        case DevType.MLink2:
                        case DevType.MLink2_Slave:
                            errorCode = MLink2.SafeNativeMethods.AoOutCurrent(info.devInfo.ID, nodeID, globalCh, value);
                            Log.Add(new LogInfo(Name, "AoOutCurrent", string.Format("deviceID = {0}. axisID = {1}. channel = {2}. current = {3}", info.devInfo.ID, nodeID, globalCh, value), errorCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.MLink3:
                        case DevType.MLink3_Slave:
                            errorCode = MLink3.SafeNativeMethods.AoOutCurrent(info.devInfo.ID, nodeID, globalCh, value);
                            Log.Add(new LogInfo(Name, "AoOutCurrent", string.Format("deviceID = {0}. axisID = {1}. channel = {2}. current = {3}", info.devInfo.ID, nodeID, globalCh, value), errorCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.RTEX:
                        case DevType.RTEX_Slave:
                            errorCode = RTEX.SafeNativeMethods.AoOutCurrent(info.devInfo.ID, nodeID, globalCh, value);
                            Log.Add(new LogInfo(Name, "AoOutCurrent", string.Format("deviceID = {0}. axisID = {1}. channel = {2}. current = {3}", info.devInfo.ID, nodeID, globalCh, value), errorCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.cEIP:
                            errorCode = cEIP.SafeNativeMethods.ceaoCurrent_Out(globalCh, value);
                            Log.Add(new LogInfo(Name, "ceaoCurrent_Out", string.Format("channel = {0}. current = {1}", globalCh, value), errorCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ceCM01A:
                            errorCode = cEIP.SafeNativeMethods.cecnetLocalAoCurrent_Set(info.devInfo.ID, globalCh, value);
                            Log.Add(new LogInfo(Name, "cecnetLocalAoCurrent_Set", string.Format("channel = {0}. current = {1}", globalCh, value), errorCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.CNet:
                            errorCode = CNet.SafeNativeMethods.cmnAoSetCurrent(globalCh, value);
                            Log.Add(new LogInfo(Name, "cmnAoSetCurrent", string.Format("channel = {0}. current = {1}", globalCh, value), errorCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.EtherCAT:
                            if (valueType == Item.GetValueType.INT)
                            {
                                // Same truncation as for voltage: 12.9 sends 12, while the cache
                                // stores 12.9 if errorCode is 0.
                                EtherCAT.SafeNativeMethods.ecaoSetChanVal_I(info.devInfo.ID, (UInt32)globalCh, (int)value, out errorCode);
                                Log.Add(new LogInfo(Name, "ecaoSetChanVal_I", string.Format("channel = {0}. digit = {1}", globalCh, value), errorCode, LogLevel.SETUPCHANGE));

                            }
                            else
                            {
                                // FLOAT mode passes the double straight to the _F write.
                                EtherCAT.SafeNativeMethods.ecaoSetChanVal_F(info.devInfo.ID, (UInt32)globalCh, value, out errorCode);
                                Log.Add(new LogInfo(Name, "ecaoSetChanVal_F", string.Format("channel = {0}. digit = {1}", globalCh, value), errorCode, LogLevel.SETUPCHANGE));
                            }
                            break;
                        case DevType.Soft_EtherCAT:
                            if (valueType == Item.GetValueType.INT)
                            {
                                EtherCAT.SoftECAT.SafeNativeMethods.ecaoSetChanVal_I(info.devInfo.ID, (UInt32)globalCh, (int)value, out errorCode);
                                Log.Add(new LogInfo(Name, "ecaoSetChanVal_I", string.Format("channel = {0}. digit = {1}", globalCh, value), errorCode, LogLevel.SETUPCHANGE));

                            }
                            else
                            {
                                EtherCAT.SoftECAT.SafeNativeMethods.ecaoSetChanVal_F(info.devInfo.ID, (UInt32)globalCh, value, out errorCode);
                                Log.Add(new LogInfo(Name, "ecaoSetChanVal_F", string.Format("channel = {0}. digit = {1}", globalCh, value), errorCode, LogLevel.SETUPCHANGE));
                            }
                            break;
                    }

                    // On success the unrounded input is cached, even when an INT-mode write sent a
                    // truncated value.
                    if (errorCode == 0)
                        aoCurrent = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(Name, "AoCurrent_Set}", ex));
                }
            }
        }

        /// <summary> AO 電壓/電流模式 </summary>
        public int AoRangeMode
        {
            // Reads the mode from the slave on EtherCAT and soft EtherCAT only; other types return
            // the stored rangeMode. The address is 0x8000 plus 16 per local channel, with
            // sub-argument 0x01. For example, localCh 0 reads 0x8000 and localCh 2 reads 0x8020.
            get
            {
                try
                {
                    switch (info.devType)
                    {
                        case DevType.EtherCAT:
                            // Uses the master ID from ZalmeRex.Device rather than info.devInfo.ID,
                            // and addresses the slave by physAddr. rangeMode and errorCode are
                            // passed by ref to receive the result.
                            EtherCAT.EtherCAT_ref.ecSlv_ReadCoeSdo(ZalmeRex.Device.ID, info.physAddr, 0x8000 + (localCh * 16), 0x01, AppState.isComptAccess, 2, ref rangeMode, ref errorCode, LogLevel.SETUPCHANGE);
                            break;
                        case DevType.Soft_EtherCAT:
                            // The soft variant addresses the slave by info.SlaveIndex instead of
                            // physAddr. Otherwise the arguments match.
                            EtherCAT.SoftEcat_ref.ecSlv_ReadCoeSdo_A(ZalmeRex.Device.ID, info.SlaveIndex, 0x8000 + (localCh * 16), 0x01, AppState.isComptAccess, 2, ref rangeMode, ref errorCode, LogLevel.SETUPCHANGE);
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(Name, "AoRangeMode_Get", ex));
                }
                return rangeMode;
            }
            // The new mode is stored in rangeMode first because the write takes its source by ref.
            // The write goes to the same address the getter reads, and is followed by 0 and then 1
            // written to 0xF001 with sub-argument 0x00.
            set
            {
                try
                {
                    switch (info.devType)
                    {
                        case DevType.EtherCAT:
                            rangeMode = value;
                            EtherCAT.EtherCAT_ref.ecSlv_WriteCoeSdo(ZalmeRex.Device.ID, info.physAddr, 0x8000 + (localCh * 16), 0x01, 0, 4, ref rangeMode, ref errorCode, LogLevel.CMD);
                            // Each Sleep blocks the calling thread for at least 2 ms. With two of
                            // them, this setter holds its caller for at least 4 ms on the EtherCAT
                            // paths.
                            System.Threading.Thread.Sleep(2);
                            // All sections of a C# switch share one scope, so data is visible in
                            // the Soft_EtherCAT section below, which assigns it without declaring
                            // it. Wrapping this section in braces would hide data from that
                            // section.
                            int data = 0x0000;
                            EtherCAT.EtherCAT_ref.ecSlv_WriteCoeSdo(ZalmeRex.Device.ID, info.physAddr, 0xF001, 0x00, 0, 2, ref data, ref errorCode, LogLevel.CMD);
                            System.Threading.Thread.Sleep(2);
                            data = 0x0001;
                            // The 0 write comes before the 1 write, 2 ms apart, both after the
                            // mode write.
                            EtherCAT.EtherCAT_ref.ecSlv_WriteCoeSdo(ZalmeRex.Device.ID, info.physAddr, 0xF001, 0x00, 0, 2, ref data, ref errorCode, LogLevel.CMD);
                            break;
                        case DevType.Soft_EtherCAT:
                            rangeMode = value;
                            EtherCAT.SoftEcat_ref.ecSlv_WriteCoeSdo_A(ZalmeRex.Device.ID, info.SlaveIndex, 0x8000 + (localCh * 16), 0x01, 0, 4, ref rangeMode, ref errorCode, LogLevel.CMD);
                            System.Threading.Thread.Sleep(2);
                            // This reuses data declared in the EtherCAT section; it is assigned
                            // before use, which C# requires.
                            data = 0x0000;
                            EtherCAT.SoftEcat_ref.ecSlv_WriteCoeSdo_A(ZalmeRex.Device.ID, info.SlaveIndex, 0xF001, 0x00, 0, 2, ref data, ref errorCode, LogLevel.CMD);
                            System.Threading.Thread.Sleep(2);
                            data = 0x0001;
                            EtherCAT.SoftEcat_ref.ecSlv_WriteCoeSdo_A(ZalmeRex.Device.ID, info.SlaveIndex, 0xF001, 0x00, 0, 2, ref data, ref errorCode, LogLevel.CMD);
                            break;
                    }

                    // errorCode is passed by ref to each of the three writes, so at this point it
                    // holds whatever the last write left.
                    if (errorCode == 0)
                        rangeMode = value;
                }
                catch (Exception ex)
                {
                    // A failed write is only logged. rangeMode may already hold the new value,
                    // since it was assigned before the first write.
                    Log.Add(new LogInfo(Name, "AoRangeMode_Set", ex));
                }
            }
        }
        #endregion // :::::: 設定與取得 (Setting And Read) ::::::::::::::::::::::::::::::::::::::

    }
}
