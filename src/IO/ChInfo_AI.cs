/*
 * Reads and sets one analog input channel on several families of motion and data-acquisition
 * hardware, picking the native driver call by the owning device's type. AiRangeMode and AiValue
 * each switch on info.devType and, for most families, on the channel's aioMode, then log every
 * driver call with its error code under the channel's Name. The input range is shared state:
 * vMin/vMax, rangeMode and the graphMin_AD/graphMax_AD bounds are filled in by the range getter
 * and setter. AiValue uses aioMode, and on EtherCAT valueType, to choose the read call, and it
 * caches the result in aiValue. Exceptions from any driver call are caught and logged, and the
 * property then returns the last stored value.
 */
namespace ElvaVia.IO
{
    using System;

    /// <summary>
    /// Adds range and value access for an analog input to the base channel, which supplies info,
    /// nodeID, globalCh, localCh, aioMode, errorCode and Name. Neither property keeps a device
    /// session of its own: each access builds its driver call from info (device ID, hDevice,
    /// physAddr or SlaveIndex) and the channel numbers.
    /// </summary>
    public class ChInfo_AI : ChInfo_AIO
    {
        /// <summary>
        /// The last reading taken by AiValue, in the unit of the mode read. A failed call, an
        /// unsupported mode or an unknown device type leaves it unchanged, so AiValue then returns
        /// the previous reading.
        /// </summary>
        private double aiValue;
        public ChInfo_AO agingTargetChannel;
        /// <summary>
        /// Receives integer readings in Digit mode before they are widened to double into aiValue.
        /// </summary>
        private int aiDigit = 0;
        public bool isFormulaUsing = false;
        public EnableItem agingEnable = EnableItem.Disable;
        public double agingOffset = 10.0;
        public DevInfo_IO agingTargetModule;
        /// <summary>
        /// The graph bounds below default to -10 and 10. On EtherCAT and Soft_EtherCAT both the
        /// range getter and the setter overwrite graphMin_AD and graphMax_AD from the range code,
        /// with values in the thousands.
        /// </summary>
        public Item.AiGraphSource graphSource = Item.AiGraphSource.AD;
        public double graphMin_AD = -10.0;
        public double graphMax_AD = 10.0;
        public double graphMin_F = 0.0;
        public double graphMax_F = 0.0;

        /// <summary>
        /// The voltage pair that stands for the range on DAQ_CP, DAQ_SD and the DAQ_LX models. The
        /// setter writes it from a code and the getter turns it back into one. With the defaults of
        /// -10 and 10 the getter gives code 3 on DAQ_CP and DAQ_LX2 and code 7 on DAQ_SD and
        /// DAQ_LX1. The exact float comparisons hold because these whole numbers are represented
        /// exactly.
        /// </summary>
        public float vMin = -10;
        public float vMax = 10;
        /// <summary>
        /// Used only by AiValue on EtherCAT and Soft_EtherCAT: INT selects the integer read call,
        /// and any other value selects the floating-point one.
        /// </summary>
        public Item.GetValueType valueType = Item.GetValueType.INT;
        public int scanFreq = 100000;
        public string formula = "";

        /// <summary>
        /// Passes the device, channel number and mode to the base class, then names the channel
        /// after its number, for example channel 3 gives "AI_3". That name becomes the source of
        /// every log entry this class writes.
        /// </summary>
        public ChInfo_AI(DevInfo_IO info, int channel, Item.AioMode aioMode)
            : base(info, channel, aioMode)
        {
            this.Name = string.Format("AI_{0}", channel);
        }

        /// <summary>
        /// Backing store for AiRangeMode and the last known range code. The getter overwrites it
        /// through ref arguments on driver-backed devices, and on DAQ devices it keeps its old
        /// value when vMin/vMax match no known pair.
        /// </summary>
        private int rangeMode;
        /// <summary>
        /// Range code for this channel. Its meaning depends on the device family: driver codes on
        /// MLink, RTEX, cEIP, ceCM01A, DX and CNet, a vMin/vMax table on the DAQ boards, and a CoE
        /// object value on EtherCAT. The getter re-reads or re-derives the code on every access.
        /// The setter applies the code to the hardware and keeps rangeMode in line with it.
        /// </summary>
        public int AiRangeMode
        {
            get
            {
                try
                {
                    // Device types with no case here, and exceptions, fall through to returning
                    // the stored rangeMode unchanged.
                    switch (this.info.devType)
                    {
                        case ElvaVia.DevType.MLink2:
                        case ElvaVia.DevType.MLink2_Slave:
                            // MLink2, MLink3 and RTEX share one pattern: device ID, node ID and
                            // the global channel go to the driver, which writes the code straight
                            // into rangeMode through ref. The call is then logged at SETUPCHANGE
                            // level.
                            errorCode = MLink2.SafeNativeMethods.AiGetVoltRangeMode(info.devInfo.ID, nodeID, globalCh, ref rangeMode);
                            Log.Add(new LogInfo((object)this.Name, "AiGetVoltRangeMode", string.Format("deviceID = {0}. axisID = {1}. channel = {2}. aiRangeMode = {3}", info.devInfo.ID, nodeID, globalCh, rangeMode), errorCode, LogLevel.SETUPCHANGE));
                            break;

                        case ElvaVia.DevType.MLink3:
                        case ElvaVia.DevType.MLink3_Slave:
                            errorCode = MLink3.SafeNativeMethods.AiGetVoltRangeMode(info.devInfo.ID, nodeID, globalCh, ref rangeMode);
                            Log.Add(new LogInfo((object)this.Name, "AiGetVoltRangeMode", string.Format("deviceID = {0}. axisID = {1}. channel = {2}. aiRangeMode = {3}", info.devInfo.ID, nodeID, globalCh, rangeMode), errorCode, LogLevel.SETUPCHANGE));
                            break;

                        case ElvaVia.DevType.RTEX:
                        case ElvaVia.DevType.RTEX_Slave:
                            errorCode = RTEX.SafeNativeMethods.AiGetVoltRangeMode(info.devInfo.ID, nodeID, globalCh, ref rangeMode);
                            Log.Add(new LogInfo((object)this.Name, "AiGetVoltRangeMode", string.Format("deviceID = {0}. axisID = {1}. channel = {2}. aiRangeMode = {3}", info.devInfo.ID, nodeID, globalCh, rangeMode), errorCode, LogLevel.SETUPCHANGE));
                            break;

                        case ElvaVia.DevType.cEIP:
                            // cEIP addresses the channel by its global number alone. ceCM01A below
                            // also passes the device ID, which identifies the node.
                            errorCode = cEIP.SafeNativeMethods.ceaiVoltRangeMode_Get(this.globalCh, ref rangeMode);
                            Log.Add(new LogInfo((object)this.Name, "ceaiVoltRangeMode_Get", string.Format("channel = {0}. aiRangeMode = {1}", this.globalCh, rangeMode), errorCode, LogLevel.SETUPCHANGE));
                            break;

                        case ElvaVia.DevType.ceCM01A:
                            errorCode = cEIP.SafeNativeMethods.cecnetLocalAiVoltRangeMode_Get(info.devInfo.ID, this.globalCh, ref rangeMode);
                            Log.Add(new LogInfo((object)this.Name, "cecnetLocalAiVoltRangeMode_Get", string.Format("channel = {0}. aiRangeMode = {1}", this.globalCh, rangeMode), errorCode, LogLevel.SETUPCHANGE));
                            break;

                        case ElvaVia.DevType.DAQ_CP:
                            // The DAQ_CP range is not asked of the driver. It is derived from the
                            // pair that the setter last sent: (-1,1) gives 0, (-2,2) gives 1,
                            // (-5,5) gives 2 and (-10,10) gives 3. Any other pair leaves rangeMode
                            // as it was.
                            if ((vMin == -1)&&(vMax == 1))
                            {
                                this.rangeMode = 0;
                            }
                            else if ((vMin == -2) && (vMax == 2))
                            {
                                this.rangeMode = 1;
                            }
                            else if ((vMin == -5) && (vMax == 5))
                            {
                                this.rangeMode = 2;
                            }
                            else if ((vMin == -10) && (vMax == 10))
                            {
                                this.rangeMode = 3;
                            }
                            break;
                        // DAQ_SD and DAQ_LX1 have eight codes: the unipolar ranges 0 to 1, 2, 5
                        // and 10 V give 0 to 3, and the bipolar ones give 4 to 7. For example,
                        // vMin 0 and vMax 5 give 2. A pair outside the table keeps the previous
                        // code.
                        case ElvaVia.DevType.DAQ_SD:
                        case ElvaVia.DevType.DAQ_LX1:
                            // The same pair-to-code table as the setter.
                            if ((vMin == 0)&&(vMax == 1))
                            {
                                this.rangeMode = 0;
                            }
                            else if ((vMin == 0) && (vMax == 2))
                            {
                                this.rangeMode = 1;
                            }
                            else if ((vMin == 0) && (vMax == 5))
                            {
                                this.rangeMode = 2;
                            }
                            else if ((vMin == 0) && (vMax == 10))
                            {
                                this.rangeMode = 3;
                            }
                            else if ((vMin == -1) && (vMax == 1))
                            {
                                this.rangeMode = 4;
                            }
                            else if ((vMin == -2) && (vMax == 2))
                            {
                                this.rangeMode = 5;
                            }
                            else if ((vMin == -5) && (vMax == 5))
                            {
                                this.rangeMode = 6;
                            }
                            else if ((vMin == -10) && (vMax == 10))
                            {
                                this.rangeMode = 7;
                            }
                            break;
                        // DAQ_LX2 has only the four bipolar codes, the same as DAQ_CP, and it also
                        // leaves rangeMode unchanged on an unmatched pair.
                        case ElvaVia.DevType.DAQ_LX2:
                            if ((vMin == -1) && (vMax == 1))
                            {
                                this.rangeMode = 0;
                            }
                            else if ((vMin == -2) && (vMax == 2))
                            {
                                this.rangeMode = 1;
                            }
                            else if ((vMin == -5) && (vMax == 5))
                            {
                                this.rangeMode = 2;
                            }
                            else if ((vMin == -10) && (vMax == 10))
                            {
                                this.rangeMode = 3;
                            }
                            break;
                        case ElvaVia.DevType.DAQ_DX:
                            // The DX range call takes only the device handle, not a channel, so
                            // every channel on a DX board reports the same code.
                            errorCode = DX.SafeNativeMethods.DX_AdGetRange(info.hDevice, ref this.rangeMode);
                            Log.Add(new LogInfo((object)this.Name, "DX_AdGetRange", string.Format("aiRangeMode = {0}", rangeMode), errorCode, LogLevel.SETUPCHANGE));
                            break;

                        case ElvaVia.DevType.CNet:
                            errorCode = CNet.SafeNativeMethods.cmnAiGetVoltRangeMode(globalCh, ref rangeMode);
                            Log.Add(new LogInfo((object)this.Name, "DX_AdGetRange", string.Format("channel = {0}. aiRangeMode = {1}", this.globalCh, rangeMode), errorCode, LogLevel.SETUPCHANGE));
                            break;

                        case ElvaVia.DevType.EtherCAT:
                            // EtherCAT terminals are read through CoE SDO uploads. The object
                            // index is 0x8000 plus 16 per local channel, so localCh 0 reads 0x8000
                            // and localCh 2 reads 0x8020, and the subindex chooses the entry.
                            int flg = 0;
                            if (info.ioProperty.HasFlag(ElvaVia.IoProperty.IsECAT_ETS))
                            {
                                // On terminals flagged IsECAT_ETS, subindex 0x03 holds the signal
                                // type. It is read first so that aioMode is up to date before
                                // subindex 0x09 gives the range code.
                                EtherCAT.EtherCAT_ref.ecSlv_ReadCoeSdo(info.devInfo.ID, info.physAddr, 0x8000 + localCh * 16, 0x03, AppState.isComptAccess, 0x01, ref flg, ref errorCode, LogLevel.SETUPCHANGE);
                                // A zero flag means voltage and any other value means current.
                                // This changes how AiValue reads the channel on device families
                                // that branch on aioMode.
                                aioMode = flg == 0 ? Item.AioMode.Volt : Item.AioMode.Current;
                                EtherCAT.EtherCAT_ref.ecSlv_ReadCoeSdo(info.devInfo.ID, info.physAddr, 0x8000 + localCh * 16, 0x09, AppState.isComptAccess, 0x01, ref rangeMode, ref errorCode, LogLevel.SETUPCHANGE);
                            }
                            else
                            {
                                // Terminals without the ETS flag keep the range code in subindex
                                // 0x01 and have no separate signal-type entry, so aioMode is left
                                // as it is.
                                EtherCAT.EtherCAT_ref.ecSlv_ReadCoeSdo(info.devInfo.ID, info.physAddr, 0x8000 + localCh * 16, 0x01, AppState.isComptAccess, 0x01, ref rangeMode, ref errorCode, LogLevel.SETUPCHANGE);
                            }
                            // Turns the range code into graph bounds. Codes 0 to 2 are symmetric,
                            // for example code 1 gives -6000 to 6000. Codes 3 and 4 start at
                            // -1000, and codes 5 to 7 share -1000 to 25000. Any other code leaves
                            // the previous bounds in place.
                            switch (rangeMode)
                            {
                                case 0:
                                    graphMin_AD = -11000;
                                    graphMax_AD = 11000;
                                    break;
                                case 1:
                                    graphMin_AD = -6000;
                                    graphMax_AD = 6000;
                                    break;
                                case 2:
                                    graphMin_AD = -3000;
                                    graphMax_AD = 3000;
                                    break;
                                case 3:
                                    graphMin_AD = -1000;
                                    graphMax_AD = 11000;
                                    break;
                                case 4:
                                    graphMin_AD = -1000;
                                    graphMax_AD = 6000;
                                    break;
                                case 5:
                                case 6:
                                case 7:
                                    graphMin_AD = -1000;
                                    graphMax_AD = 25000;
                                    break;
                            }
                            break;

                        case ElvaVia.DevType.Soft_EtherCAT:
                            int flg_A = 0;
                            // Soft_EtherCAT follows the EtherCAT steps but goes through the
                            // SoftEcat interface and addresses the slave by info.SlaveIndex
                            // instead of its physical address.
                            if (info.ioProperty.HasFlag(ElvaVia.IoProperty.IsECAT_ETS))
                            {
                                EtherCAT.SoftEcat_ref.ecSlv_ReadCoeSdo_A(info.devInfo.ID, info.SlaveIndex, 0x8000 + localCh * 16, 0x03, AppState.isComptAccess, 0x01, ref flg_A, ref errorCode, LogLevel.SETUPCHANGE);
                                aioMode = flg_A == 0 ? Item.AioMode.Volt : Item.AioMode.Current;
                                EtherCAT.SoftEcat_ref.ecSlv_ReadCoeSdo_A(info.devInfo.ID, info.SlaveIndex, 0x8000 + localCh * 16, 0x09, AppState.isComptAccess, 0x01, ref rangeMode, ref errorCode, LogLevel.SETUPCHANGE);
                            }
                            else
                            {
                                EtherCAT.SoftEcat_ref.ecSlv_ReadCoeSdo_A(info.devInfo.ID, info.SlaveIndex, 0x8000 + localCh * 16, 0x01, AppState.isComptAccess, 0x01, ref rangeMode, ref errorCode, LogLevel.SETUPCHANGE);
                            }
                            // The same code-to-bounds table as the EtherCAT branch, so both stacks
                            // give a graph the same scale for the same code.
                            switch (rangeMode)
                            {
                                case 0:
                                    graphMin_AD = -11000;
                                    graphMax_AD = 11000;
                                    break;
                                case 1:
                                    graphMin_AD = -6000;
                                    graphMax_AD = 6000;
                                    break;
                                case 2:
                                    graphMin_AD = -3000;
                                    graphMax_AD = 3000;
                                    break;
                                case 3:
                                    graphMin_AD = -1000;
                                    graphMax_AD = 11000;
                                    break;
                                case 4:
                                    graphMin_AD = -1000;
                                    graphMax_AD = 6000;
                                    break;
                                case 5:
                                case 6:
                                case 7:
                                    graphMin_AD = -1000;
                                    graphMax_AD = 25000;
                                    break;
                            }
                            break;
                    }
                }
                catch (Exception e)
                {
                    // A failing driver call is logged under "AiRangeMode_Get" and not rethrown.
                    // The caller then gets whatever rangeMode held, which may be partly updated.
                    Log.Add(new LogInfo(Name, "AiRangeMode_Get", e));
                }
                // The DAQ branches do no I/O, so on those devices this is just the code derived
                // from vMin/vMax.
                return this.rangeMode;
            }
            set
            {
                try
                {
                    // The setter sends the code to the driver for each family. After the switch it
                    // stores the code only if errorCode is zero.
                    switch (info.devType)
                    {
                        case ElvaVia.DevType.MLink2:
                        case ElvaVia.DevType.MLink2_Slave:
                            // On MLink, RTEX, cEIP, ceCM01A, DX and CNet the code goes to the
                            // driver unchanged. Its valid range is whatever the driver accepts.
                            errorCode = MLink2.SafeNativeMethods.AiSetVoltRangeMode(info.devInfo.ID, nodeID, globalCh, value);
                            Log.Add(new LogInfo((object)this.Name, "AiSetVoltRangeMode", string.Format("deviceID = {0}. axisID = {1}. channel = {2}. aiRangeMode = {3}", info.devInfo.ID, nodeID, globalCh, value), errorCode, LogLevel.CMD));
                            break;
                        case ElvaVia.DevType.MLink3:
                        case ElvaVia.DevType.MLink3_Slave:
                            errorCode = MLink3.SafeNativeMethods.AiSetVoltRangeMode(info.devInfo.ID, nodeID, globalCh, value);
                            Log.Add(new LogInfo((object)this.Name, "AiSetVoltRangeMode", string.Format("deviceID = {0}. axisID = {1}. channel = {2}. aiRangeMode = {3}", info.devInfo.ID, nodeID, globalCh, value), errorCode, LogLevel.CMD));
                            break;
                        case ElvaVia.DevType.RTEX:
                        case ElvaVia.DevType.RTEX_Slave:
                            errorCode = RTEX.SafeNativeMethods.AiSetVoltRangeMode(info.devInfo.ID, nodeID, globalCh, value);
                            Log.Add(new LogInfo((object)this.Name, "AiSetVoltRangeMode", string.Format("deviceID = {0}. axisID = {1}. channel = {2}. aiRangeMode = {3}", info.devInfo.ID, nodeID, globalCh, value), errorCode, LogLevel.CMD));
                            break;
                        case ElvaVia.DevType.cEIP:
                            errorCode = cEIP.SafeNativeMethods.ceaiVoltRangeMode_Set(globalCh, value);
                            Log.Add(new LogInfo((object)this.Name, "ceaiVoltRangeMode_Set", string.Format("channel = {0}. aiRangeMode = {1}", this.globalCh, value), errorCode, LogLevel.CMD));
                            break;
                        case ElvaVia.DevType.ceCM01A:
                            errorCode = cEIP.SafeNativeMethods.cecnetLocalAiVoltRangeMode_Set(info.devInfo.ID, this.globalCh, value);
                            Log.Add(new LogInfo((object)this.Name, "ceaiVoltRangeMode_Set", string.Format("nodeID = {0}. channel = {1}. aiRangeMode = {2}", info.devInfo.ID, this.globalCh, value), errorCode, LogLevel.CMD));
                            break;
                        case ElvaVia.DevType.DAQ_CP:
                            // Turns the code into a voltage pair before calling the driver, which
                            // takes limits and not a code. For example, 2 gives -5 and 5. A code
                            // outside 0 to 3 matches no case, so the current vMin/vMax are sent
                            // again unchanged.
                            switch(value){
                                case 0 :
                                    vMin = -1;
                                    vMax = 1;
                                    break;
                                case 1 :
                                    vMin = -2;
                                    vMax = 2;
                                    break;
                                case 2 :
                                    vMin = -5;
                                    vMax = 5;
                                    break;
                                case 3 :
                                    vMin = -10;
                                    vMax = 10;
                                    break;
                            }
                            // The CPSD driver call and its log entry use the pair just chosen. Its
                            // error code decides, after the switch, whether rangeMode takes the
                            // new code.
                            errorCode = CPSD.SafeNativeMethods.WELREDEX_AD_SetRange(info.hDevice, this.globalCh, vMin, vMax);
                            Log.Add(new LogInfo((object)this.Name, "WELREDEX_AD_SetRange", string.Format("channel = {0}. vMin = {1}. vMax = {2}", globalCh, vMin, vMax), errorCode, LogLevel.CMD));
                            break;
                        case ElvaVia.DevType.DAQ_SD:
                            // This setter numbering starts at 0 for 0 to 1 V, as the getter's.
                            switch (value)
                            {
                                case 0:
                                    vMin = 0;
                                    vMax = 1;
                                    break;
                                case 1:
                                    vMin = 0;
                                    vMax = 2; 
                                    break;
                                case 2:
                                    vMin = 0;
                                    vMax = 5; 
                                    break;
                                case 3:
                                    vMin = 0;
                                    vMax = 10; 
                                    break;
                                case 4:
                                    vMin = -1;
                                    vMax = 1; 
                                    break;
                                case 5:
                                    vMin = -2;
                                    vMax = 2; 
                                    break;
                                case 6:
                                    vMin = -5;
                                    vMax = 5; 
                                    break;
                                case 7:
                                    vMin = -10;
                                    vMax = 10; 
                                    break;
                            }
                            // DAQ_SD sends its pair through the same CPSD range call as DAQ_CP.
                            errorCode = CPSD.SafeNativeMethods.WELREDEX_AD_SetRange(info.hDevice, this.globalCh, vMin, vMax);
                            Log.Add(new LogInfo((object)this.Name, "WELREDEX_AD_SetRange", string.Format("channel = {0}. vMin = {1}. vMax = {2}", globalCh, vMin, vMax), errorCode, LogLevel.CMD));
                            break;
                        case ElvaVia.DevType.DAQ_LX1:
                            // The same codes as DAQ_SD.
                            switch (value)
                            {
                                case 0:
                                    vMin = 0;
                                    vMax = 1;
                                    break;
                                case 1:
                                    vMin = 0;
                                    vMax = 2;
                                    break;
                                case 2:
                                    vMin = 0;
                                    vMax = 5;
                                    break;
                                case 3:
                                    vMin = 0;
                                    vMax = 10;
                                    break;
                                case 4:
                                    vMin = -1;
                                    vMax = 1;
                                    break;
                                case 5:
                                    vMin = -2;
                                    vMax = 2;
                                    break;
                                case 6:
                                    vMin = -5;
                                    vMax = 5;
                                    break;
                                case 7:
                                    vMin = -10;
                                    vMax = 10;
                                    break;
                            }
                            // DAQ_LX1 uses the LX driver's range call with the pair chosen above.
                            // No log entry is written for this branch.
                            errorCode = LX.SafeNativeMethods.COMILX_AD_SetRange(info.hDevice, this.globalCh, vMin, vMax);
                            break;
                        case ElvaVia.DevType.DAQ_LX2:
                            // DAQ_LX2 accepts only the four bipolar codes 0 to 3, mapped as on
                            // DAQ_CP, and sends them through the LX driver.
                            switch (value)
                            {
                                case 0:
                                    vMin = -1;
                                    vMax = 1;
                                    break;
                                case 1:
                                    vMin = -2;
                                    vMax = 2;
                                    break;
                                case 2:
                                    vMin = -5;
                                    vMax = 5;
                                    break;
                                case 3:
                                    vMin = -10;
                                    vMax = 10;
                                    break;
                            }
                            errorCode = LX.SafeNativeMethods.COMILX_AD_SetRange(info.hDevice, this.globalCh, vMin, vMax);
                            break;
                        case ElvaVia.DevType.DAQ_DX:
                            // DX takes the code with the device handle only, so it applies to the
                            // whole board and not to this one channel.
                            errorCode = DX.SafeNativeMethods.DX_AdSetRange(info.hDevice, value);
                            Log.Add(new LogInfo((object)this.Name, "ceaiVoltRangeMode_Set", string.Format("aiRangeMode = {0}", value), errorCode, LogLevel.CMD));
                            break;
                        case ElvaVia.DevType.CNet:
                            errorCode = CNet.SafeNativeMethods.cmnAiSetVoltRangeMode(globalCh, value);
                            Log.Add(new LogInfo((object)this.Name, "cmnAiSetVoltRangeMode", string.Format("channel = {0}. aiRangeMode = {1}", this.globalCh, value), errorCode, LogLevel.CMD));
                            break;
                        case ElvaVia.DevType.EtherCAT:
                            // The code is copied into rangeMode before the SDO write because that
                            // call takes the value by reference. So on EtherCAT rangeMode holds
                            // the request even if the write then fails.
                            rangeMode = value;
                            if (info.ioProperty.HasFlag(ElvaVia.IoProperty.IsECAT_ETS))
                            {
                                // On ETS terminals the range code is written to subindex 0x09 of
                                // the channel's 0x8000 + 16 × localCh object. The signal type in
                                // subindex 0x03 is then written to match.
                                EtherCAT.EtherCAT_ref.ecSlv_WriteCoeSdo(info.devInfo.ID, info.physAddr, 0x8000 + localCh * 16, 0x09, 0x00, 0x01, ref rangeMode, ref errorCode, LogLevel.CMD);
                                // Codes below 5 are voltage ranges and 5 and up are current
                                // ranges. For example, code 4 selects Volt and code 5 selects
                                // Current, so aioMode follows the range just written.
                                aioMode = rangeMode < 5 ? Item.AioMode.Volt : Item.AioMode.Current;
                                // The enum's integer value is written as the signal-type flag. The
                                // getter reads this same subindex back as zero for Volt and
                                // anything else for Current.
                                int flg = (int)aioMode;
                                EtherCAT.EtherCAT_ref.ecSlv_WriteCoeSdo(info.devInfo.ID, info.physAddr, 0x8000 + localCh * 16, 0x03, 0x00, 0x01, ref flg, ref errorCode, LogLevel.CMD);
                                // Each write is separated from the next by a 2 ms pause, so the
                                // writes to the terminal are spaced in time and not sent back to
                                // back.
                                System.Threading.Thread.Sleep(2);
                                // Two-byte writes of 0 and then 1 to object 0xF001, subindex 0,
                                // with a 2 ms pause between them. Both branches end their range
                                // change with this 0-to-1 sequence.
                                int clr = 0x0;
                                EtherCAT.EtherCAT_ref.ecSlv_WriteCoeSdo(info.devInfo.ID, info.physAddr, 0xF001, 0x00, 0x00, 0x02, ref clr, ref errorCode, LogLevel.CMD);
                                System.Threading.Thread.Sleep(2);
                                clr = 0x01;
                                EtherCAT.EtherCAT_ref.ecSlv_WriteCoeSdo(info.devInfo.ID, info.physAddr, 0xF001, 0x00, 0x00, 0x02, ref clr, ref errorCode, LogLevel.CMD);
                            }
                            else
                            {
                                // Terminals without the ETS flag get the code in subindex 0x01,
                                // and their signal type is not changed.
                                EtherCAT.EtherCAT_ref.ecSlv_WriteCoeSdo(info.devInfo.ID, info.physAddr, 0x8000 + localCh * 16, 0x01, 0x00, 0x01, ref rangeMode, ref errorCode, LogLevel.CMD);
                                int clr = 0x0;
                                EtherCAT.EtherCAT_ref.ecSlv_WriteCoeSdo(info.devInfo.ID, info.physAddr, 0xF001, 0x00, 0x00, 0x02, ref clr, ref errorCode, LogLevel.CMD);
                                System.Threading.Thread.Sleep(2);
                                clr = 0x01;
                                EtherCAT.EtherCAT_ref.ecSlv_WriteCoeSdo(info.devInfo.ID, info.physAddr, 0xF001, 0x00, 0x00, 0x02, ref clr, ref errorCode, LogLevel.CMD);
                            }
                            // Refreshes the graph bounds from the new code with the same table as
                            // the getter. For example, code 3 gives -1000 to 11000. A code outside
                            // 0 to 7 leaves the bounds as they were.
                            switch (rangeMode)
                            {
                                case 0:
                                    graphMin_AD = -11000;
                                    graphMax_AD = 11000;
                                    break;
                                case 1:
                                    graphMin_AD = -6000;
                                    graphMax_AD = 6000;
                                    break;
                                case 2:
                                    graphMin_AD = -3000;
                                    graphMax_AD = 3000;
                                    break;
                                case 3:
                                    graphMin_AD = -1000;
                                    graphMax_AD = 11000;
                                    break;
                                case 4:
                                    graphMin_AD = -1000;
                                    graphMax_AD = 6000;
                                    break;
                                case 5:
                                case 6:
                                case 7:
                                    graphMin_AD = -1000;
                                    graphMax_AD = 25000;
                                    break;
                            }
                            break;
                        case ElvaVia.DevType.Soft_EtherCAT:
                            // Soft_EtherCAT repeats the EtherCAT write sequence through the
                            // SoftEcat interface and addresses the slave by SlaveIndex.
                            rangeMode = value;
                            if (info.ioProperty.HasFlag(ElvaVia.IoProperty.IsECAT_ETS))
                            {
                                EtherCAT.SoftEcat_ref.ecSlv_WriteCoeSdo_A(info.devInfo.ID, info.SlaveIndex, 0x8000 + localCh * 16, 0x09, 0x00, 0x01, ref rangeMode, ref errorCode, LogLevel.CMD);
                                aioMode = rangeMode < 5 ? Item.AioMode.Volt : Item.AioMode.Current;
                                int flg_A = (int)aioMode;
                                EtherCAT.SoftEcat_ref.ecSlv_WriteCoeSdo_A(info.devInfo.ID, info.SlaveIndex, 0x8000 + localCh * 16, 0x03, 0x00, 0x01, ref flg_A, ref errorCode, LogLevel.CMD);
                                System.Threading.Thread.Sleep(2);
                                int clr_A = 0x0;
                                EtherCAT.SoftEcat_ref.ecSlv_WriteCoeSdo_A(info.devInfo.ID, info.SlaveIndex, 0xF001, 0x00, 0x00, 0x02, ref clr_A, ref errorCode, LogLevel.CMD);
                                System.Threading.Thread.Sleep(2);
                                clr_A = 0x01;
                                EtherCAT.SoftEcat_ref.ecSlv_WriteCoeSdo_A(info.devInfo.ID, info.SlaveIndex, 0xF001, 0x00, 0x00, 0x02, ref clr_A, ref errorCode, LogLevel.CMD);
                            }
                            else
                            {
                                EtherCAT.SoftEcat_ref.ecSlv_WriteCoeSdo_A(info.devInfo.ID, info.SlaveIndex, 0x8000 + localCh * 16, 0x01, 0x00, 0x01, ref rangeMode, ref errorCode, LogLevel.CMD);
                                int clr_A = 0x0;
                                EtherCAT.SoftEcat_ref.ecSlv_WriteCoeSdo_A(info.devInfo.ID, info.SlaveIndex, 0xF001, 0x00, 0x00, 0x02, ref clr_A, ref errorCode, LogLevel.CMD);
                                System.Threading.Thread.Sleep(2);
                                clr_A = 0x01;
                                EtherCAT.SoftEcat_ref.ecSlv_WriteCoeSdo_A(info.devInfo.ID, info.SlaveIndex, 0xF001, 0x00, 0x00, 0x02, ref clr_A, ref errorCode, LogLevel.CMD);
                            }
                            // The same bounds table as the EtherCAT branch.
                            switch (rangeMode)
                            {
                                case 0:
                                    graphMin_AD = -11000;
                                    graphMax_AD = 11000;
                                    break;
                                case 1:
                                    graphMin_AD = -6000;
                                    graphMax_AD = 6000;
                                    break;
                                case 2:
                                    graphMin_AD = -3000;
                                    graphMax_AD = 3000;
                                    break;
                                case 3:
                                    graphMin_AD = -1000;
                                    graphMax_AD = 11000;
                                    break;
                                case 4:
                                    graphMin_AD = -1000;
                                    graphMax_AD = 6000;
                                    break;
                                case 5:
                                case 6:
                                case 7:
                                    graphMin_AD = -1000;
                                    graphMax_AD = 25000;
                                    break;
                            }
                            break;
                    }
                    // Only a successful call commits the requested code to rangeMode. The DAQ_CP,
                    // DAQ_SD and DAQ_LX branches set vMin/vMax before their driver call, whatever
                    // its result.
                    if (errorCode == 0)
                    {
                        this.rangeMode = value;
                    }
                }
                catch (Exception e)
                {
                    // Exceptions are logged under "AiRangeMode_Set" and not rethrown. Settings
                    // made before the throw, such as vMin/vMax or a partly written EtherCAT
                    // sequence, stay in effect.
                    Log.Add(new LogInfo(Name, "AiRangeMode_Set", e));
                }
            }
        }

        /// <summary>
        /// Reads the current input value on every access. The device family chooses the driver and
        /// aioMode chooses volts, current or raw digits. The result is stored in aiValue before it
        /// is returned.
        /// </summary>
        public double AiValue 
        {
            get
            {
                try
                {
                    // A device type with no case makes no call, and the last reading is returned.
                    switch (info.devType)
                    {
                        case ElvaVia.DevType.MLink2:
                        case ElvaVia.DevType.MLink2_Slave:
                            // MLink2, MLink3, RTEX, cEIP, ceCM01A and CNet support Volt, Current
                            // and Digit. A mode with no case leaves aiValue untouched.
                            switch (aioMode)
                            {
                                case Item.AioMode.Volt:
                                    errorCode = MLink2.SafeNativeMethods.AiGetVolt(info.devInfo.ID, this.nodeID, this.globalCh, ref this.aiValue);
                                    Log.Add(new LogInfo((object)this.Name, "AiGetVolt", string.Format("deviceID = {0}. axisID = {1}. channel = {2}. value = {3}", info.devInfo.ID, nodeID, globalCh, aiValue), errorCode, LogLevel.ALL));
                                    break;
                                case Item.AioMode.Current:
                                    errorCode = MLink2.SafeNativeMethods.AiGetCurrent(info.devInfo.ID, this.nodeID, this.globalCh, ref this.aiValue);
                                    Log.Add(new LogInfo((object)this.Name, "AiGetCurrent", string.Format("deviceID = {0}. axisID = {1}. channel = {2}. value = {3}", info.devInfo.ID, nodeID, globalCh, aiValue), errorCode, LogLevel.ALL));
                                    break;
                                case Item.AioMode.Digit:
                                    // Digit readings arrive as an int through aiDigit and are
                                    // converted to double, so callers always get a double whatever
                                    // the mode.
                                    errorCode = MLink2.SafeNativeMethods.AiGetDigit(info.devInfo.ID, this.nodeID, this.globalCh, ref this.aiDigit);
                                    this.aiValue = Convert.ToDouble(aiDigit);
                                    Log.Add(new LogInfo((object)this.Name, "AiGetDigit", string.Format("deviceID = {0}. axisID = {1}. channel = {2}. value = {3}", info.devInfo.ID, nodeID, globalCh, aiValue), errorCode, LogLevel.ALL));
                                    break;
                            }
                            break;

                        case ElvaVia.DevType.MLink3:
                        case ElvaVia.DevType.MLink3_Slave:
                            switch (aioMode)
                            {
                                case Item.AioMode.Volt:
                                    errorCode = MLink3.SafeNativeMethods.AiGetVolt(info.devInfo.ID, this.nodeID, this.globalCh, ref this.aiValue);
                                    Log.Add(new LogInfo((object)this.Name, "AiGetVolt", string.Format("deviceID = {0}. axisID = {1}. channel = {2}. value = {3}", info.devInfo.ID, nodeID, globalCh, aiValue), errorCode, LogLevel.ALL));
                                    break;
                                case Item.AioMode.Current:
                                    errorCode = MLink3.SafeNativeMethods.AiGetCurrent(info.devInfo.ID, this.nodeID, this.globalCh, ref this.aiValue);
                                    Log.Add(new LogInfo((object)this.Name, "AiGetCurrent", string.Format("deviceID = {0}. axisID = {1}. channel = {2}. value = {3}", info.devInfo.ID, nodeID, globalCh, aiValue), errorCode, LogLevel.ALL));
                                    break;
                                case Item.AioMode.Digit:
                                    errorCode = MLink3.SafeNativeMethods.AiGetDigit(info.devInfo.ID, this.nodeID, this.globalCh, ref this.aiDigit);
                                    this.aiValue = Convert.ToDouble(aiDigit);
                                    Log.Add(new LogInfo((object)this.Name, "AiGetDigit", string.Format("deviceID = {0}. axisID = {1}. channel = {2}. value = {3}", info.devInfo.ID, nodeID, globalCh, aiValue), errorCode, LogLevel.ALL));
                                    break;
                            }
                            break;

                        case ElvaVia.DevType.RTEX:
                        case ElvaVia.DevType.RTEX_Slave:
                            switch (aioMode)
                            {
                                case Item.AioMode.Volt:
                                    errorCode = RTEX.SafeNativeMethods.AiGetVolt(info.devInfo.ID, this.nodeID, this.globalCh, ref this.aiValue);
                                    Log.Add(new LogInfo((object)this.Name, "AiGetVolt", string.Format("deviceID = {0}. axisID = {1}. channel = {2}. value = {3}", info.devInfo.ID, nodeID, globalCh, aiValue), errorCode, LogLevel.ALL));
                                    break;
                                case Item.AioMode.Current:
                                    errorCode = RTEX.SafeNativeMethods.AiGetCurrent(info.devInfo.ID, this.nodeID, this.globalCh, ref this.aiValue);
                                    Log.Add(new LogInfo((object)this.Name, "AiGetCurrent", string.Format("deviceID = {0}. axisID = {1}. channel = {2}. value = {3}", info.devInfo.ID, nodeID, globalCh, aiValue), errorCode, LogLevel.ALL));
                                    break;
                                case Item.AioMode.Digit:
                                    errorCode = RTEX.SafeNativeMethods.AiGetDigit(info.devInfo.ID, this.nodeID, this.globalCh, ref this.aiDigit);
                                    this.aiValue = Convert.ToDouble(aiDigit);
                                    Log.Add(new LogInfo((object)this.Name, "AiGetDigit", string.Format("deviceID = {0}. axisID = {1}. channel = {2}. value = {3}", info.devInfo.ID, nodeID, globalCh, aiValue), errorCode, LogLevel.ALL));
                                    break;
                            }
                            break;

                        case ElvaVia.DevType.cEIP:
                            switch (aioMode)
                            {
                                case Item.AioMode.Volt:
                                    // cEIP reads by global channel only. ceCM01A below adds the
                                    // device ID as the node number.
                                    errorCode = cEIP.SafeNativeMethods.ceaiVolt_Get(this.globalCh, ref this.aiValue);
                                    Log.Add(new LogInfo((object)this.Name, "ceaiVolt_Get", string.Format("channel = {0}. value = {1}", this.globalCh, this.aiValue), errorCode, LogLevel.ALL));
                                    break;
                                case Item.AioMode.Current:
                                    errorCode = cEIP.SafeNativeMethods.ceaiCurrent_Get(this.globalCh, ref this.aiValue);
                                    Log.Add(new LogInfo((object)this.Name, "ceaiCurrent_Get", string.Format("channel = {0}. value = {1}", this.globalCh, this.aiValue), errorCode, LogLevel.ALL));
                                    break;
                                case Item.AioMode.Digit:
                                    errorCode = cEIP.SafeNativeMethods.ceaiDigit_Get(this.globalCh, ref this.aiDigit);
                                    this.aiValue = Convert.ToDouble(aiDigit);
                                    Log.Add(new LogInfo((object)this.Name, "ceaiDigit_Get", string.Format("channel = {0}. value = {1}", this.globalCh, this.aiValue), errorCode, LogLevel.ALL));
                                    break;
                            }
                            break;

                        case ElvaVia.DevType.ceCM01A:
                            switch (aioMode)
                            {
                                case Item.AioMode.Volt:
                                    errorCode = cEIP.SafeNativeMethods.cecnetLocalAiVolt_Get(info.devInfo.ID, this.globalCh, ref this.aiValue);
                                    Log.Add(new LogInfo((object)this.Name, "cecnetLocalAiVolt_Get", string.Format("nodeID = {0}. channel = {1}. value = {2}", info.devInfo.ID, this.globalCh, this.aiValue), errorCode, LogLevel.ALL));
                                    break;
                                case Item.AioMode.Current:
                                    errorCode = cEIP.SafeNativeMethods.cecnetLocalAiCurrent_Get(info.devInfo.ID, this.globalCh, ref this.aiValue);
                                    Log.Add(new LogInfo((object)this.Name, "cecnetLocalAiCurrent_Get", string.Format("nodeID = {0}. channel = {1}. value = {2}", info.devInfo.ID, this.globalCh, this.aiValue), errorCode, LogLevel.ALL));
                                    break;
                                case Item.AioMode.Digit:
                                    errorCode = cEIP.SafeNativeMethods.cecnetLocalAiDigit_Get(info.devInfo.ID, this.globalCh, ref this.aiDigit);
                                    this.aiValue = Convert.ToDouble(aiDigit);
                                    Log.Add(new LogInfo((object)this.Name, "cecnetLocalAiDigit_Get", string.Format("nodeID = {0}. channel = {1}. value = {2}", info.devInfo.ID, this.globalCh, this.aiValue), errorCode, LogLevel.ALL));
                                    break;
                            }
                            break;

                        // DAQ_SD and DAQ_CP have only Volt and Digit cases, so in Current mode no
                        // read is made and the previous aiValue is returned.
                        case ElvaVia.DevType.DAQ_SD:
                        case ElvaVia.DevType.DAQ_CP:
                            switch (aioMode)
                            {
                                case Item.AioMode.Volt:
                                    // These CPSD calls return the reading itself and not an error
                                    // code. errorCode is not assigned here, and the log entry
                                    // records the value it already held.
                                    aiValue = CPSD.SafeNativeMethods.WELREDEX_AD_GetVolt(info.hDevice, globalCh);
                                    Log.Add(new LogInfo((object)this.Name, "WELREDEX_AD_GetVolt", string.Format("channel = {0}. value = {1}", globalCh, aiValue), errorCode, LogLevel.ALL));
                                    break;
                                case Item.AioMode.Digit:
                                    aiDigit = CPSD.SafeNativeMethods.WELREDEX_AD_GetDigit(info.hDevice, globalCh);
                                    aiValue = Convert.ToDouble(aiDigit);
                                    Log.Add(new LogInfo((object)this.Name, "WELREDEX_AD_GetDigit", string.Format("channel = {0}. value = {1}", globalCh, aiValue), errorCode, LogLevel.ALL));
                                    break;
                            }
                            break;
                        // DAQ_LX1 and DAQ_LX2 follow the CPSD pattern through the LX driver: Volt
                        // and Digit only, with the reading as the return value.
                        case ElvaVia.DevType.DAQ_LX1:
                        case ElvaVia.DevType.DAQ_LX2:
                            switch (aioMode)
                            {
                                case Item.AioMode.Volt:
                                    aiValue = LX.SafeNativeMethods.COMILX_AD_GetVolt(info.hDevice, globalCh);
                                    Log.Add(new LogInfo((object)this.Name, "COMILX_AD_GetVolt", string.Format("channel = {0}. value = {1}", globalCh, aiValue), errorCode, LogLevel.ALL));
                                    break;
                                case Item.AioMode.Digit:
                                    aiDigit = LX.SafeNativeMethods.COMILX_AD_GetDigit(info.hDevice, globalCh);
                                    aiValue = Convert.ToDouble(aiDigit);
                                    Log.Add(new LogInfo((object)this.Name, "COMILX_AD_GetDigit", string.Format("channel = {0}. value = {1}", globalCh, aiValue), errorCode, LogLevel.ALL));
                                    break;
                            }
                            break;
                        case ElvaVia.DevType.DAQ_DX:
                            switch (aioMode)
                            {
                                case Item.AioMode.Volt:
                                    // DX returns an error code and writes the reading through ref,
                                    // so a failing call may leave aiValue at its previous value.
                                    errorCode = DX.SafeNativeMethods.DX_AdGetVolt(info.hDevice, globalCh, ref aiValue);
                                    Log.Add(new LogInfo((object)Name, "DX_AdGetVolt", string.Format("channel = {0}. value = {1}", globalCh, aiValue), errorCode, LogLevel.ALL));
                                    break;
                                case Item.AioMode.Digit:
                                    errorCode = DX.SafeNativeMethods.DX_AdGetDigit(info.hDevice, globalCh, ref aiDigit);
                                    aiValue = Convert.ToDouble(aiDigit);
                                    Log.Add(new LogInfo((object)Name, "DX_AdGetDigit", string.Format("channel = {0}. value = {1}", globalCh, aiValue), errorCode, LogLevel.ALL));
                                    break;
                            }
                            break;
                        case ElvaVia.DevType.EtherCAT:
                            // EtherCAT ignores aioMode and chooses the integer or floating-point
                            // read from valueType. Either result is stored as a double, and
                            // errorCode comes back through ref.
                            if (valueType == Item.GetValueType.INT)
                            {
                                // The global channel number is cast to uint for the EtherCAT call.
                                aiValue = EtherCAT.SafeNativeMethods.ecaiGetChanVal_I(info.devInfo.ID, (uint)globalCh, ref errorCode);
                                Log.Add(new LogInfo((object)this.Name, "ecaiGetChanVal_I", string.Format("netID = {0}. channel = {1}. value = {2}", info.devInfo.ID, this.globalCh, aiValue), errorCode, LogLevel.ALL));
                            }
                            else
                            {
                                aiValue = EtherCAT.SafeNativeMethods.ecaiGetChanVal_F(info.devInfo.ID, (uint)globalCh, ref errorCode);
                                Log.Add(new LogInfo((object)this.Name, "ecaiGetChanVal_F", string.Format("netID = {0}. channel = {1}. value = {2}", info.devInfo.ID, this.globalCh, aiValue), errorCode, LogLevel.ALL));
                            }
                            break;
                        case ElvaVia.DevType.Soft_EtherCAT:
                            if (valueType == Item.GetValueType.INT)
                            {
                                // Soft_EtherCAT reads the same way through its own native
                                // interface, keyed by the device ID and the global channel.
                                aiValue = EtherCAT.SoftECAT.SafeNativeMethods.ecaiGetChanVal_I(info.devInfo.ID, (uint)globalCh, ref errorCode);
                                Log.Add(new LogInfo((object)this.Name, "ecaiGetChanVal_I", string.Format("netID = {0}. channel = {1}. value = {2}", info.devInfo.ID, this.globalCh, aiValue), errorCode, LogLevel.ALL));
                            }
                            else
                            {
                                aiValue = EtherCAT.SoftECAT.SafeNativeMethods.ecaiGetChanVal_F(info.devInfo.ID, (uint)globalCh, ref errorCode);
                                Log.Add(new LogInfo((object)this.Name, "ecaiGetChanVal_F", string.Format("netID = {0}. channel = {1}. value = {2}", info.devInfo.ID, this.globalCh, aiValue), errorCode, LogLevel.ALL));
                            }
                            break;
                        case ElvaVia.DevType.CNet:
                            // CNet reads by global channel only, with the same three-mode split as
                            // the MLink families.
                            switch (aioMode)
                            {
                                case Item.AioMode.Volt:
                                    errorCode = CNet.SafeNativeMethods.cmnAiGetVolt(globalCh, ref this.aiValue);
                                    Log.Add(new LogInfo((object)this.Name, "cmnAiGetVolt", string.Format("channel = {0}. value = {1}", globalCh, aiValue), errorCode, LogLevel.ALL));
                                    break;
                                case Item.AioMode.Current:
                                    errorCode = CNet.SafeNativeMethods.cmnAiGetCurrent(globalCh, ref this.aiValue);
                                    Log.Add(new LogInfo((object)this.Name, "cmnAiGetCurrent", string.Format("channel = {0}. value = {1}", globalCh, aiValue), errorCode, LogLevel.ALL));
                                    break;
                                case Item.AioMode.Digit:
                                    errorCode = CNet.SafeNativeMethods.cmnAiGetDigit(globalCh, ref this.aiDigit);
                                    this.aiValue = Convert.ToDouble(aiDigit);
                                    Log.Add(new LogInfo((object)this.Name, "cmnAiGetDigit", string.Format("channel = {0}. value = {1}", globalCh, aiValue), errorCode, LogLevel.ALL));
                                    break;
                            }
                            break;
                    }
                }
                catch (Exception e)
                {
                    // A thrown driver call is logged under "AiValue_Get" and not rethrown. The
                    // getter then returns the last cached reading.
                    Log.Add(new LogInfo(Name, "AiValue_Get", e));
                }
                // Returns the cached field and not a local value, so every failed or skipped path
                // returns the most recent successful reading, or zero if there has never been one.
                return this.aiValue;
            } 
        }
    }
}
