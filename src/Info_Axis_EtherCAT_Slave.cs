/*
 * Runs one servo axis on an EtherCAT slave by exchanging process data through native buffers and
 * writing motion settings as CoE SDO objects. Init matches the slave's physical address to a slave
 * config, picks an InPDO/OutPDO structure pair by servo type and finds both buffer pointers. It
 * then writes a first output image and subscribes to axis index changes. WriteOutPDO and ReadInPDO
 * copy the managed structures to and from those buffers, gated by connectState and the
 * canInPdo/canOutPdo flags that Init settles. SetSpeedPattern sends the speed values by SDO, then
 * mirrors them into appSpeed and notifies Axes.
 */
using ElvaVia.EtherCAT;
using ElvaVia.EtherCAT.Slave;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace ElvaVia
{
    public partial class Info_Axis_EtherCAT_Slave : Info_Axis_PulseBase
    {
        /// <summary>
        /// Only forwards both arguments to the base class; buffers, PDO structures and flags are
        /// set up in Init, which must run before any PDO read or write.
        /// </summary>
        public Info_Axis_EtherCAT_Slave(Info_Mot motInfo, AInfo info)
                : base(motInfo, info)
        {
        }

        /// <summary>
        /// Native addresses of this axis's input and output process data, set once in Init; a zero
        /// address clears the matching can flag.
        /// </summary>
        private IntPtr inPdoPtr;
        private IntPtr outPdoPtr;

        private int pdoIndexOffset = 0;
        public int PdoIndexOffset { get { return pdoIndexOffset; } }

        /// <summary>
        /// Per-axis stride for SDO object indexes: with indexOnSlave 1, 0x6081 becomes 0x6081 +
        /// 0x800 = 0x6881.
        /// </summary>
        private int pdoEntryOffset = 0;
        public int PdoEntryOffset { get { return pdoEntryOffset; } }


        protected override void DisposeItem()
        {
            // Detaches the handler Init attached, so a disposed axis stops reacting to axis index
            // changes.
            Axes.axisIndexChangeEvent -= UpdateEcatSlaveInfo;
        }

        protected override void Init()
        {
            paramList = new List<ParamData>();
            // Taken from the shared count at init time; it sets both how far the PDO pointers are
            // shifted and the SDO index offset.
            indexOnSlave = AppState.duplicatedIndexCount;

            SafeNativeMethods.TEcSlaveCfg slaveCfg = new SafeNativeMethods.TEcSlaveCfg();
            // Errors from these two calls only land in errorCode; connectState becomes INITIALIZED
            // whatever it holds.
            int slaveIdx = SafeNativeMethods.ecSlv_PhysAddr2SlvIdx(motInfo.ID, info.physAddr, ref errorCode);
            SafeNativeMethods.ecCfg_GetSlaveConfig(motInfo.ID, slaveIdx, ref slaveCfg, ref errorCode);
            connectState = ConnectState.INITIALIZED;

            // Each supported servo type has its own PDO layout; a type matching no case leaves
            // inPDO, outPDO and both flags as they were.
            switch (info.servoType)
            {
                case Item.ServoType.ETS_OHT:
                    inPDO = new EtherCAT.Slave.ETS_OHT.InPDO();
                    outPDO = new EtherCAT.Slave.ETS_OHT.OutPDO();
                    canInPdo = true;
                    canOutPdo = true;
                    break;
                case Item.ServoType.ETS_MC02P:
                    inPDO = new EtherCAT.Slave.ETS_MC02P.InPDO();
                    outPDO = new EtherCAT.Slave.ETS_MC02P.OutPDO();
                    canInPdo = true;
                    canOutPdo = true;
                    break;
                case Item.ServoType.EMS:
                    inPDO = new EtherCAT.Slave.EMS.InPDO();
                    outPDO = new EtherCAT.Slave.EMS.OutPDO();
                    canInPdo = true;
                    canOutPdo = true;
                    break;
                case Item.ServoType.CMC:
                    inPDO = new EtherCAT.Slave.CMC.InPDO();
                    outPDO = new EtherCAT.Slave.CMC.OutPDO();
                    canInPdo = true;
                    canOutPdo = true;
                    break;
            }

            pdoIndexOffset = 16;
            pdoEntryOffset = 2048;

            // Both pointers start at offset 0 of the slave's buffers before any per-axis shift.
            inPdoPtr = SafeNativeMethods.ecSlv_InPDO_GetBufPtr(motInfo.ID, info.physAddr, 0, ref errorCode);
            outPdoPtr = SafeNativeMethods.ecSlv_OutPDO_GetBufPtr(motInfo.ID, info.physAddr, 0, ref errorCode);


            // Skips indexOnSlave whole structures, using their unmanaged size: an OutPDO of 12
            // bytes with indexOnSlave 2 moves outPdoPtr by 24 bytes. As indexOnSlave equals this
            // count, the test is the same as indexOnSlave > 0.
            if (AppState.duplicatedIndexCount > 0)
            {
                int inPDOLen = Marshal.SizeOf(inPDO) * indexOnSlave;
                inPdoPtr += inPDOLen;

                int outPDOLen = Marshal.SizeOf(outPDO) * indexOnSlave;
                outPdoPtr += outPDOLen;
            }

            // A zero pointer turns the flag off, so later reads and writes log and return instead
            // of touching memory.
            if (canInPdo)
                canInPdo = inPdoPtr != IntPtr.Zero;
            if (canOutPdo)
                canOutPdo = outPdoPtr != IntPtr.Zero;

            // First output image sent at init; in CiA 402 terms mode 1 is profile position and
            // control word 6 is the shutdown command.
            outPDO.Modes_of_Operation = 1;
            outPDO.Control_Word = 6;

            WriteOutPDO();

            // Subscribed last, after the buffers and the first write are in place.
            Axes.axisIndexChangeEvent += UpdateEcatSlaveInfo;
        }

        public void WriteOutPDO()
        {
            try
            {
                // Both guards log and return without writing, so a disconnected axis or a missing
                // output buffer leaves the slave's outputs as they were.
                if (connectState == ConnectState.DISCONNECTED)
                {
                    Log.Add(new LogInfo(axisName, "WriteOutPDO", "ConnectState == 0"));
                    return;
                }

                if (!canOutPdo)
                {
                    Log.Add(new LogInfo(axisName, "WriteOutPDO", "WritePDO impossible"));
                    return;
                }

                // Copies the boxed outPDO into the native buffer; false means the buffer's old
                // contents are not freed first.
                Marshal.StructureToPtr(outPDO, outPdoPtr, false);

                // Logged after the write so the entry shows what was sent; Control_Word is printed
                // in hex, and the CMC entry also shows Target_Velocity.
                switch (info.servoType)
                {
                    case Item.ServoType.ETS_MC02P:
                        EtherCAT.Slave.ETS_MC02P.OutPDO OutPDO_MC02P = (EtherCAT.Slave.ETS_MC02P.OutPDO)outPDO;
                        Log.Add(new LogInfo(axisName, "WriteOutPDO_MC02P",
                            String.Format("Control_Word : {0:X}. Modes_of_Operation : {1}. Target_Position : {2}",
                            OutPDO_MC02P.Control_Word, OutPDO_MC02P.Modes_of_Operation, OutPDO_MC02P.Target_Position), LogLevel.CMD));
                        break;
                    case Item.ServoType.ETS_OHT:
                        EtherCAT.Slave.ETS_OHT.OutPDO OutPDO_OHT = (EtherCAT.Slave.ETS_OHT.OutPDO)outPDO;
                        Log.Add(new LogInfo(axisName, "WriteOutPDO_MC02P",
                            String.Format("Control_Word : {0:X}. Modes_of_Operation : {1}. Target_Position : {2}",
                            OutPDO_OHT.Control_Word, OutPDO_OHT.Modes_of_Operation, OutPDO_OHT.Target_Position), LogLevel.CMD));
                        break;
                    case Item.ServoType.CMC:
                        EtherCAT.Slave.CMC.OutPDO OutPDO_CMC = (EtherCAT.Slave.CMC.OutPDO)outPDO;
                        Log.Add(new LogInfo(axisName, "WriteOutPDO_MC02P",
                            String.Format("Control_Word : {0:X}. Modes_of_Operation : {1}. Target_Position : {2}. Target_Velocity : {3}",
                            OutPDO_CMC.Control_Word, OutPDO_CMC.Modes_of_Operation, OutPDO_CMC.Target_Position, OutPDO_CMC.Target_Velocity), LogLevel.CMD));
                        break;
                    case Item.ServoType.EMS:
                        EtherCAT.Slave.EMS.OutPDO OutPDO_EMS = (EtherCAT.Slave.EMS.OutPDO)outPDO;
                        Log.Add(new LogInfo(axisName, "WriteOutPDO_EMS",
                            String.Format("Control_Word : {0:X}. Modes_of_Operation : {1}. Target_Position : {2}",
                            OutPDO_EMS.Control_Word, OutPDO_EMS.Modes_of_Operation, OutPDO_EMS.Target_Position), LogLevel.CMD));
                        break;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged under the fixed name "Info_Axis" rather than axisName.
                Log.Add(new LogInfo("Info_Axis", "WriteOutPDO", ex));
            }
        }
        /// <summary>
        /// Replaces inPDO with a fresh copy of the native input buffer; there is no try block here,
        /// so exceptions reach the caller.
        /// </summary>
        public void ReadInPDO()
        {
            if (connectState == ConnectState.DISCONNECTED)
            {
                Log.Add(new LogInfo(axisName, "ReadInPDO", "ConnectState == 0"));
                return;
            }

            if (!canInPdo)
            {
                Log.Add(new LogInfo(axisName, "ReadInPDO", "ReadPDO impossible"));
                return;
            }

            // A servo type with no case leaves the previous inPDO unchanged.
            switch (info.servoType)
            {
                case Item.ServoType.ETS_OHT:
                    inPDO = (EtherCAT.Slave.ETS_OHT.InPDO)Marshal.PtrToStructure(inPdoPtr, typeof(EtherCAT.Slave.ETS_OHT.InPDO));
                    break;
                case Item.ServoType.ETS_MC02P:
                    inPDO = (EtherCAT.Slave.ETS_MC02P.InPDO)Marshal.PtrToStructure(inPdoPtr, typeof(EtherCAT.Slave.ETS_MC02P.InPDO));
                    break;
                case Item.ServoType.CMC:
                    inPDO = (EtherCAT.Slave.CMC.InPDO)Marshal.PtrToStructure(inPdoPtr, typeof(EtherCAT.Slave.CMC.InPDO));
                    break;
                case Item.ServoType.EMS:
                    inPDO = (EtherCAT.Slave.EMS.InPDO)Marshal.PtrToStructure(inPdoPtr, typeof(EtherCAT.Slave.EMS.InPDO));
                    break;
            }
        }

        [Browsable(false)]
        public override void GetSpeedPattern() { }
        /// <summary>
        /// Writes speed, acceleration and deceleration (0x6081, 0x6083, 0x6084) from
        /// axisSpeed[0..2], each shifted by indexOnSlave * pdoEntryOffset.
        /// </summary>
        public override void SetSpeedPattern()
        {
            try
            {
                if (connectState == ConnectState.DISCONNECTED)
                    return;

                switch (info.servoType)
                {
                    // MC02P gets 4-byte floats while other types get 4-byte ints truncated from
                    // the same values: 1500.7 goes as 1500.7 here and as 1500 in the default
                    // branch.
                    case Item.ServoType.ETS_MC02P:
                        float val_MC02P;
                        val_MC02P = (float)axisSpeed[0];
                        EtherCAT_ref.ecSlv_WriteCoeSdo(motInfo.ID, info.physAddr, 0x6081 + indexOnSlave * pdoEntryOffset, 0, 0, 4, ref val_MC02P, ref errorCode, LogLevel.CMD);
                        // Error -5020 marks the axis DISCONNECTED, but the following writes are
                        // still attempted; only the speed-mode write returns early.
                        if (errorCode == -5020)
                            connectState = ConnectState.DISCONNECTED;

                        val_MC02P = (float)axisSpeed[1];
                        EtherCAT_ref.ecSlv_WriteCoeSdo(motInfo.ID, info.physAddr, 0x6083 + indexOnSlave * pdoEntryOffset, 0, 0, 4, ref val_MC02P, ref errorCode, LogLevel.CMD);
                        if (errorCode == -5020)
                            connectState = ConnectState.DISCONNECTED;

                        val_MC02P = (float)axisSpeed[2];
                        EtherCAT_ref.ecSlv_WriteCoeSdo(motInfo.ID, info.physAddr, 0x6084 + indexOnSlave * pdoEntryOffset, 0, 0, 4, ref val_MC02P, ref errorCode, LogLevel.CMD);
                        if (errorCode == -5020)
                            connectState = ConnectState.DISCONNECTED;

                        // The speed mode is sent as a 2-byte value (0x6086) after narrowing to
                        // short.
                        int val_s = (short)axisSpeedMode;
                        EtherCAT_ref.ecSlv_WriteCoeSdo(motInfo.ID, info.physAddr, 0x6086 + indexOnSlave * pdoEntryOffset, 0, 0, 2, ref val_s, ref errorCode, LogLevel.CMD);
                        if (errorCode == -5020)
                        {
                            connectState = ConnectState.DISCONNECTED;
                            return;
                        }
                        break;
                    default:
                        int val;
                        val = (int)axisSpeed[0];
                        EtherCAT_ref.ecSlv_WriteCoeSdo(motInfo.ID, info.physAddr, 0x6081 + indexOnSlave * pdoEntryOffset, 0, 0, 4, ref val, ref errorCode, LogLevel.CMD);
                        if (errorCode == -5020)
                            connectState = ConnectState.DISCONNECTED;

                        val = (int)axisSpeed[1];
                        EtherCAT_ref.ecSlv_WriteCoeSdo(motInfo.ID, info.physAddr, 0x6083 + indexOnSlave * pdoEntryOffset, 0, 0, 4, ref val, ref errorCode, LogLevel.CMD);
                        if (errorCode == -5020)
                            connectState = ConnectState.DISCONNECTED;

                        val = (int)axisSpeed[2];
                        EtherCAT_ref.ecSlv_WriteCoeSdo(motInfo.ID, info.physAddr, 0x6084 + indexOnSlave * pdoEntryOffset, 0, 0, 4, ref val, ref errorCode, LogLevel.CMD);
                        if (errorCode == -5020)
                            connectState = ConnectState.DISCONNECTED;
                        break;
                }

                // Copied even when an SDO write failed, so appSpeed shows the requested values;
                // axisSpeed and appSpeed need at least six entries.
                appSpeedMode = axisSpeedMode;
                for (int i = 0; i < 6; i++)
                    appSpeed[i] = axisSpeed[i];

                // Axes is notified only when an axis is set there.
                if (Axes.Axis != null)
                    Axes.AxisSpeedChange();
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(axisName, "SpeedPattern_Set", ex));
            }
        }
        /// <summary>
        /// ratio is not read; no SDO is written, only the stored speed values are copied and Axes
        /// is notified.
        /// </summary>
        public override void SetSpeedRatio(double ratio)
        {
            try
            {
                if (connectState == ConnectState.DISCONNECTED)
                    return;

                appSpeedMode = axisSpeedMode;
                for (int i = 0; i < 6; i++)
                    appSpeed[i] = axisSpeed[i];

                if (Axes.Axis != null)
                    Axes.AxisSpeedChange();
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(axisName, "SpeedPattern_Set", ex));
            }
        }

        /// <summary>
        /// Timed speed-pattern hooks have empty bodies for this axis type and are hidden from
        /// property grids.
        /// </summary>
        [Browsable(false)]
        public override void GetSpeedPattern_T() { }

        [Browsable(false)]
        public override void SetSpeedPattern_T() { }


        /// <summary>
        /// Speed limits are plain overrides hidden from property grids; MinSpeed has no setter in
        /// this part of the class.
        /// </summary>
        [Browsable(false)]
        public override double MaxSpeed { get; set; }
        [Browsable(false)]
        public override double MinSpeed { get; }
    }
}
