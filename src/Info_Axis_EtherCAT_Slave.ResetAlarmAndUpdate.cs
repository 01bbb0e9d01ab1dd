/*
 * Resets a drive alarm and polls one axis channel's motion and setup parameters from an EtherCAT
 * slave by CoE SDO reads, storing them in the class's cached fields. ResetAlarm pulses a bit in
 * the output PDO control word, and only for the ETS_MC02P servo type. UpdateEcatSlaveInfo reads a
 * fixed sequence of object-dictionary entries, each shifted by the channel index. ETS_MC02P gets
 * float reads and a longer list that includes vendor settings; every other type gets integer
 * reads. Many cached settings are two-slot arrays: slot 0 takes the new reading and is compared
 * with slot 1 to log a change. Error -5020 from any read sets connectState to 0, which ends the
 * poll, and later polls return at once until connectState is set non-zero again.
 */
using System;
using System.Threading;

using ElvaVia.EtherCAT;

namespace ElvaVia
{
    public partial class Info_Axis_EtherCAT_Slave : Info_Axis_PulseBase
    {
        /// <summary>
        /// Pulses bit 7 (0x80) of the output control word. In the CiA 402 drive profile, whose
        /// object indices this class reads, that bit is fault reset and takes effect on its 0-to-1
        /// transition, so the bit is set, written, and then cleared and written again.
        /// </summary>
        public override void ResetAlarm()
        {
            // Only ETS_MC02P is handled; for any other servo type the call returns without
            // touching the control word.
            if (info.servoType != Item.ServoType.ETS_MC02P) return;

            // OR sets bit 7 and leaves the other control bits as they are, so the rest of the
            // command state goes out unchanged with the pulse.
            outPDO.Control_Word |= 0x80;
            WriteOutPDO();
            // Holds the set state for about 2 ms so it is written separately from the cleared
            // state; without the sleep the two writes run back to back.
            Thread.Sleep(2);
            // Clears only bit 7, because ~0x80 has every other bit set; for example, a control
            // word of 0x8F becomes 0x0F. If the bit stayed set, a later ResetAlarm would produce
            // no new 0-to-1 edge.
            outPDO.Control_Word &= ~0x80;
            WriteOutPDO();
        }

        /// <summary>
        /// The (object, EventArgs) signature lets this be attached directly to an event. Each call
        /// reads the channel's objects in a fixed order and stops at the first read that reports a
        /// disconnect.
        /// </summary>
        public void UpdateEcatSlaveInfo(object sender, EventArgs e)
        {
            // connectState 0 marks the slave as lost. This method only ever sets it to 0 and never
            // back, so polling stays off until other code sets it non-zero.
            if (connectState == 0) return;

            // Scratch buffers for the reads: value for 4-byte float reads, iBuf_4 for 4-byte
            // integer reads and iBuf_2 for the one 2-byte read.
            int iBuf_4 = 0;
            float value = 0;
            Item.ServoType servoType = info.servoType;
            int iBuf_2 = 0;
            switch (servoType)
            {
                case Item.ServoType.ETS_MC02P:
                    {
                        #region AxisState
                        // Object index = base index + indexOnSlave * pdoEntryOffset, which gives
                        // each channel of a multi-axis slave its own block. For example, if
                        // pdoEntryOffset were 0x800, channel 1 would read 0x6881 instead of
                        // 0x6081. The 4 is the byte count read into value.
                        EtherCAT_ref.ecSlv_ReadCoeSdo(motInfo.ID, info.physAddr, 0x6081 + (indexOnSlave * pdoEntryOffset), 0, AppState.isComptAccess, 4, ref value, ref errorCode, LogLevel.ALL); 
                        // -5020 is the only code treated as a lost connection; any other error
                        // falls through, and the buffer is still stored. Returning here skips
                        // every later read, so fields further down keep their values from the
                        // previous poll.
                        if (errorCode == -5020)
                        {
                            connectState = 0; return;; 
                        }
                        // This method writes axisSpeed slots 0, 1, 2 and 4, from 0x6081, 0x6083,
                        // 0x6084 and 0x607F; it never writes slot 3.
                        axisSpeed[0] = (float)value;
                        EtherCAT_ref.ecSlv_ReadCoeSdo(motInfo.ID, info.physAddr, 0x6083 + (indexOnSlave * pdoEntryOffset), 0, AppState.isComptAccess, 4, ref value, ref errorCode, LogLevel.ALL); 
                        if (errorCode == -5020)
                        {
                            connectState = 0; return;; 
                        }
                        axisSpeed[1] = (float)value;
                        EtherCAT_ref.ecSlv_ReadCoeSdo(motInfo.ID, info.physAddr, 0x6084 + (indexOnSlave * pdoEntryOffset), 0, AppState.isComptAccess, 4, ref value, ref errorCode, LogLevel.ALL);
                        if (errorCode == -5020)
                        {
                            connectState = 0; return;; 
                        }
                        axisSpeed[2] = (float)value;

                        // iBuf_2 is zeroed first, so a read that leaves it unwritten gives mode 0
                        // rather than an old buffer value. Here, and for axisSpeed[4] below, the
                        // field is assigned before the -5020 check.
                        iBuf_2 = 0;
                        EtherCAT_ref.ecSlv_ReadCoeSdo(motInfo.ID, info.physAddr, 0x6086 + (indexOnSlave * pdoEntryOffset), 0, AppState.isComptAccess, 2, ref iBuf_2, ref errorCode, LogLevel.ALL);
                        axisSpeedMode = iBuf_2;
                        if (errorCode == -5020)
                        {
                            connectState = 0; return;
                        }

                        // value is cleared before each float read from here on, so a read that
                        // does not write it stores 0 rather than the previous object's reading.
                        value = 0.0f;
                        EtherCAT_ref.ecSlv_ReadCoeSdo(motInfo.ID, info.physAddr, 0x607F + (indexOnSlave * pdoEntryOffset), 0, AppState.isComptAccess, 4, ref value, ref errorCode,LogLevel.SETUPCHANGE);
                        axisSpeed[4] = value;
                        if (errorCode == -5020)
                        {
                            connectState = 0; return;; 
                        }
                        #endregion
                        #region Get Unit
                        // Thread.Sleep(0) gives the rest of the time slice to any other ready
                        // thread between SDO reads, without adding a fixed delay.
                        Thread.Sleep(0);
                        value = 0.0f;
                        // Vendor objects 0x2000 and 0x2001 are shifted per channel by
                        // pdoIndexOffset, a different stride from the pdoEntryOffset used for the
                        // 0x60xx objects. Subindex 1 of 0x2001 fills unitDistance and subindex 2
                        // fills unitSpeed.
                        EtherCAT_ref.ecSlv_ReadCoeSdo(motInfo.ID, info.physAddr, 0x2001 + (indexOnSlave * pdoIndexOffset), 0x1, AppState.isComptAccess, 4, ref value, ref errorCode,LogLevel.SETUPCHANGE);
                        unitDistance[0] = (float)value;
                        // Slot 1 is the comparison value and slot 0 the fresh reading; when they
                        // differ, the log shows "old → new". This method writes only slot 0, so
                        // the message repeats on each poll for as long as the two slots differ.
                        if (unitDistance[1] != unitDistance[0])
                            Log.Add(new LogInfo(axisName, "GetUnitDistance", string.Format("netID = {0}. physAddr : {1}. channel = {2}, unitDistance[0] = {3} → {4}", motInfo.ID, info.physAddr, indexOnSlave, unitDistance[1], unitDistance[0]), errorCode, LogLevel.SETUPCHANGE));
                        if (errorCode == -5020)
                        {
                            connectState = 0; return;; ;
                        }

                        Thread.Sleep(0);
                        value = 0.0f;
                        EtherCAT_ref.ecSlv_ReadCoeSdo(motInfo.ID, info.physAddr, 0x2001 + (indexOnSlave * pdoIndexOffset), 0x2, AppState.isComptAccess, 4, ref value, ref errorCode,LogLevel.SETUPCHANGE);
                        unitSpeed[0] = (float)value;
                        if (unitSpeed[1] != unitSpeed[0])
                            Log.Add(new LogInfo(axisName, "GetUnitSpeed", string.Format("netID = {0}. physAddr : {1}. channel = {2}, unitSpeed[0] : {3} → {4}", motInfo.ID, info.physAddr, indexOnSlave, unitSpeed[1], unitSpeed[0]), errorCode, LogLevel.SETUPCHANGE));
                        if (errorCode == -5020)
                        {
                            connectState = 0; return;; ;
                        }

                        Thread.Sleep(0);
                        // 1-byte reads like this one go straight into the field's slot 0 with no
                        // scratch buffer and no clearing beforehand.
                        EtherCAT_ref.ecSlv_ReadCoeSdo(motInfo.ID, info.physAddr, 0x2000 + (indexOnSlave * pdoIndexOffset), 0x1, AppState.isComptAccess, 1, ref logic_Alarm[0], ref errorCode,LogLevel.SETUPCHANGE);
                        if (logic_Alarm[1] != logic_Alarm[0])
                            Log.Add(new LogInfo(axisName, "Alarm_Logic", string.Format("netID = {0}. physAddr : {1}. channel = {2}, Alarm_Logic = {3} → {4}", motInfo.ID, info.physAddr, indexOnSlave, logic_Alarm[1], logic_Alarm[0]), errorCode, LogLevel.SETUPCHANGE));
                        if (errorCode == -5020)
                        {
                            connectState = 0; return;; 
                        }

                        Thread.Sleep(0);
                        EtherCAT_ref.ecSlv_ReadCoeSdo(motInfo.ID, info.physAddr, 0x2000 + (indexOnSlave * pdoIndexOffset), 0x2, AppState.isComptAccess, 1, ref logic_NEL[0], ref errorCode,LogLevel.SETUPCHANGE);
                        if (logic_NEL[1] != logic_NEL[0])
                            Log.Add(new LogInfo(axisName, "EL_Logic", string.Format("netID = {0}. physAddr : {1}. channel = {2}, EL_Logic = {3} → {4}", motInfo.ID, info.physAddr, indexOnSlave, logic_NEL[1], logic_NEL[0]), errorCode, LogLevel.SETUPCHANGE));
                        if (errorCode == -5020)
                        {
                            connectState = 0; return;; 
                        }

                        Thread.Sleep(0);
                        // Subindex order differs from field order here: 0x4 fills logic_EZ, and
                        // 0x3, read next, fills logic_ORG.
                        EtherCAT_ref.ecSlv_ReadCoeSdo(motInfo.ID, info.physAddr, 0x2000 + (indexOnSlave * pdoIndexOffset), 0x4, AppState.isComptAccess, 1, ref logic_EZ[0], ref errorCode,LogLevel.SETUPCHANGE);
                        if (logic_EZ[1] != logic_EZ[0])
                            Log.Add(new LogInfo(axisName, "EZ_Logic", string.Format("netID = {0}. physAddr : {1}. channel = {2}, EZ_Logic = {3} → {4}", motInfo.ID, info.physAddr, indexOnSlave, logic_EZ[1], logic_EZ[0]), errorCode, LogLevel.SETUPCHANGE));
                        if (errorCode == -5020)
                        {
                            connectState = 0; return;; 
                        }

                        Thread.Sleep(0);
                        EtherCAT_ref.ecSlv_ReadCoeSdo(motInfo.ID, info.physAddr, 0x2000 + (indexOnSlave * pdoIndexOffset), 0x3, AppState.isComptAccess, 1, ref logic_ORG[0], ref errorCode,LogLevel.SETUPCHANGE);
                        if (logic_ORG[1] != logic_ORG[0])
                            Log.Add(new LogInfo(axisName, "ecSlv_ReadCoeSdo", string.Format("netID = {0}. physAddr : {1}. channel = {2}, ORG_Logic = {3} → {4}", motInfo.ID, info.physAddr, indexOnSlave, logic_ORG[1], logic_ORG[0]), errorCode, LogLevel.SETUPCHANGE));
                        if (errorCode == -5020)
                        {
                            connectState = 0; return;; 
                        }
                        Thread.Sleep(0);
                        EtherCAT_ref.ecSlv_ReadCoeSdo(motInfo.ID, info.physAddr, 0x2000 + (indexOnSlave * pdoIndexOffset), 0xA, AppState.isComptAccess, 1, ref softLimit_Enable[0], ref errorCode,LogLevel.SETUPCHANGE);
                        // Keeps only the low byte, since the 1-byte read lands in an int that may
                        // already hold higher bits; for example, 0x00000301 becomes 0x01 before
                        // the change check.
                        softLimit_Enable[0] = softLimit_Enable[0] & 0x000000FF;
                        if (softLimit_Enable[1] != softLimit_Enable[0])
                            Log.Add(new LogInfo(axisName, "ecSlv_ReadCoeSdo", string.Format("netID = {0}. physAddr : {1}. channel = {2}, softLimit_Enable[0] = {3} → {4}", motInfo.ID, info.physAddr, indexOnSlave, softLimit_Enable[1], softLimit_Enable[0]), errorCode, LogLevel.SETUPCHANGE));
                        if (errorCode == -5020)
                        {
                            connectState = 0; return;; 
                        }

                        value = 0.0f;
                        // Subindex 1 of 0x607D fills softLimit_N and subindex 2 fills softLimit_P.
                        EtherCAT_ref.ecSlv_ReadCoeSdo(motInfo.ID, info.physAddr, 0x607D + (indexOnSlave * pdoEntryOffset), 1, AppState.isComptAccess, 4, ref value, ref errorCode,LogLevel.SETUPCHANGE);
                        softLimit_N[0] = (float)value;
                        // The softLimitP printed here is the one from the previous poll, because
                        // subindex 2 is read only after this log.
                        if (softLimit_N[1] != softLimit_N[0])
                            Log.Add(new LogInfo(axisName, "GetSoftLimit", string.Format("netID = {0}. info.physAddr = {1}. softLimitN = {2} → {3}, softLimitP = {4}",
                                motInfo.ID, info.physAddr, softLimit_N[1], softLimit_N[0], softLimit_P[0]), errorCode, LogLevel.SETUPCHANGE));
                        if (errorCode == -5020)
                        {
                            connectState = 0; return;; ;
                        }

                        Thread.Sleep(0);
                        value = 0.0f;
                        EtherCAT_ref.ecSlv_ReadCoeSdo(motInfo.ID, info.physAddr, 0x607D + (indexOnSlave * pdoEntryOffset), 2, AppState.isComptAccess, 4, ref value, ref errorCode,LogLevel.SETUPCHANGE);
                        softLimit_P[0] = (float)value;
                        if (softLimit_P[1] != softLimit_P[0])
                            Log.Add(new LogInfo(axisName, "GetSoftLimit", string.Format("netID = {0}. info.physAddr = {1}. indexOnSlave : {2}. softLimitN = {3}, softLimitP = {4} → {5}",
                                motInfo.ID, info.physAddr, indexOnSlave, softLimit_N[0], softLimit_P[1], softLimit_P[0]), errorCode, LogLevel.SETUPCHANGE));
                        if (errorCode == -5020)
                        {
                            connectState = 0; return;; 
                        }

                        Thread.Sleep(0);
                        value = 0.0f;
                        // Homing speeds come from 0x6099 subindexes 1 and 2 into axisHomeWorkSpeed
                        // slots 0 and 1; unlike the settings above, they are not checked for
                        // change or logged.
                        EtherCAT_ref.ecSlv_ReadCoeSdo(motInfo.ID, info.physAddr, 0x6099 + (indexOnSlave * pdoEntryOffset), 1, AppState.isComptAccess, 4, ref value, ref errorCode,LogLevel.SETUPCHANGE);
                        axisHomeWorkSpeed[0] = value;
                        if (errorCode == -5020)
                        {
                            connectState = 0; return;; ;
                        }
                        Thread.Sleep(0);
                        value = 0.0f;
                        EtherCAT_ref.ecSlv_ReadCoeSdo(motInfo.ID, info.physAddr, 0x6099 + (indexOnSlave * pdoEntryOffset), 2, AppState.isComptAccess, 4, ref value, ref errorCode,LogLevel.SETUPCHANGE);
                        axisHomeWorkSpeed[1] = value;
                        if (errorCode == -5020)
                        {
                            connectState = 0; return;; ;
                        }
                        Thread.Sleep(0);
                        value = 0.0f;
                        // One 0x609A reading sets both the homing acceleration and the homing
                        // deceleration fields.
                        EtherCAT_ref.ecSlv_ReadCoeSdo(motInfo.ID, info.physAddr, 0x609A + (indexOnSlave * pdoEntryOffset), 0, AppState.isComptAccess, 4, ref value, ref errorCode,LogLevel.SETUPCHANGE);
                        axisHomeAccSpeed[0] = value;
                        axisHomeDecSpeed[0] = value;
                        if (errorCode == -5020)
                        {
                            connectState = 0; return;; ;
                        }

                        Thread.Sleep(0);
                        // The read gets LogLevel.NONE, but a change in mode_Input is still logged
                        // below at SETUPCHANGE. isReverse (subindex 0x9) and mode_Output (subindex
                        // 0x6) follow the same pattern.
                        EtherCAT_ref.ecSlv_ReadCoeSdo(motInfo.ID, info.physAddr, 0x2000 + (indexOnSlave * pdoIndexOffset), 0x7, AppState.isComptAccess, 1, ref mode_Input[0], ref errorCode, LogLevel.NONE);
                        if (mode_Input[1] != mode_Input[0])
                            Log.Add(new LogInfo(axisName, "ecSlv_ReadCoeSdo", string.Format("netID = {0}. physAddr : {1}. channel = {2}. inMode = {3} → {4}", motInfo.ID, info.physAddr, indexOnSlave, mode_Input[1], mode_Input[0]), errorCode, LogLevel.SETUPCHANGE));
                        if (errorCode == -5020)
                        {
                            connectState = 0; return;; 
                        }

                        Thread.Sleep(0);
                        EtherCAT_ref.ecSlv_ReadCoeSdo(motInfo.ID, info.physAddr, 0x2000 + (indexOnSlave * pdoIndexOffset), 0x9, AppState.isComptAccess, 1, ref isReverse[0], ref errorCode, LogLevel.NONE);
                        if (isReverse[1] != isReverse[0])
                            Log.Add(new LogInfo(axisName, "ecSlv_ReadCoeSdo", string.Format("netID = {0}. physAddr : {1}. channel = {2}, isReverse = {3} → {4}", motInfo.ID, info.physAddr, indexOnSlave, isReverse[1], isReverse[0]), errorCode, LogLevel.SETUPCHANGE));
                        if (errorCode == -5020)
                        {
                            connectState = 0; return;; 
                        }

                        Thread.Sleep(0);
                        EtherCAT_ref.ecSlv_ReadCoeSdo(motInfo.ID, info.physAddr, 0x2000 + (indexOnSlave * pdoIndexOffset), 0x6, AppState.isComptAccess, 1, ref mode_Output[0], ref errorCode, LogLevel.NONE);
                        if (mode_Output[1] != mode_Output[0])
                            Log.Add(new LogInfo(axisName, "ecSlv_ReadCoeSdo", string.Format("netID = {0}. physAddr : {1}. channel = {2}, outMode = {3} → {4}", motInfo.ID, info.physAddr, indexOnSlave, mode_Output[1], mode_Output[0]), errorCode, LogLevel.SETUPCHANGE));
                        if (errorCode == -5020)
                        {
                            connectState = 0; return;; 
                        }
                        Thread.Sleep(0);
                        // Homing method 0x6098 is a 1-byte read into home_Mode[0]. The default
                        // branch reads it the same way.
                        EtherCAT_ref.ecSlv_ReadCoeSdo(motInfo.ID, info.physAddr, 0x6098 + (indexOnSlave * pdoEntryOffset), 0, AppState.isComptAccess, 1, ref home_Mode[0], ref errorCode,LogLevel.SETUPCHANGE);
                        if (home_Mode[1] != home_Mode[0])
                            Log.Add(new LogInfo(axisName, "ecSlv_ReadCoeSdo", string.Format("netID = {0}. physAddr : {1}. channel = {2}, home_Mode = {3} → {4}", motInfo.ID, info.physAddr, indexOnSlave, home_Mode[1], home_Mode[0]), errorCode, LogLevel.SETUPCHANGE));
                        if (errorCode == -5020)
                        {
                            connectState = 0; return;; 
                        }
                        Thread.Sleep(0);
                        value = 0.0f;
                        // Home offset 0x607C is read as a float; it is read only in this branch.
                        EtherCAT_ref.ecSlv_ReadCoeSdo(motInfo.ID, info.physAddr, 0x607C + (indexOnSlave * pdoEntryOffset), 0, AppState.isComptAccess, 4, ref value, ref errorCode,LogLevel.SETUPCHANGE);
                        home_Offset[0] = (float)value;
                        if (home_Offset[1] != home_Offset[0])
                            Log.Add(new LogInfo(axisName, "ecSlv_ReadCoeSdo", string.Format("netID = {0}. physAddr : {1}. channel = {2}, home_Offset[0] = {3} → {4}", motInfo.ID, info.physAddr, indexOnSlave, home_Offset[1], home_Offset[0]), errorCode, LogLevel.SETUPCHANGE));
                        if (errorCode == -5020)
                        {
                            connectState = 0; return;; 
                        }

                        #endregion
                    }
                    break;
                default:
                    {
                        // Other servo types read the 0x60xx objects as 4-byte integers into iBuf_4
                        // and store the buffer directly. They skip 0x6086, 0x607F, 0x607C and all
                        // the 0x2000/0x2001 vendor settings. iBuf_4 is zeroed here and then
                        // reused, without clearing, for the next three reads; the later reads
                        // clear it first.
                        iBuf_4 = 0;
                        EtherCAT_ref.ecSlv_ReadCoeSdo(motInfo.ID, info.physAddr, 0x6081 + (indexOnSlave * pdoEntryOffset), 0, AppState.isComptAccess, 4, ref iBuf_4, ref errorCode, LogLevel.ALL);
                        if (errorCode == -5020)
                        {
                            connectState = 0; return;; 
                        }
                        axisSpeed[0] = iBuf_4;
                        EtherCAT_ref.ecSlv_ReadCoeSdo(motInfo.ID, info.physAddr, 0x6083 + (indexOnSlave * pdoEntryOffset), 0, AppState.isComptAccess, 4, ref iBuf_4, ref errorCode, LogLevel.ALL);
                        if (errorCode == -5020)
                        {
                            connectState = 0; return;; 
                        }
                        axisSpeed[1] = iBuf_4;
                        EtherCAT_ref.ecSlv_ReadCoeSdo(motInfo.ID, info.physAddr, 0x6084 + (indexOnSlave * pdoEntryOffset), 0, AppState.isComptAccess, 4, ref iBuf_4, ref errorCode, LogLevel.ALL);
                        if (errorCode == -5020)
                        {
                            connectState = 0; return;; 
                        }
                        axisSpeed[2] = iBuf_4;

                        EtherCAT_ref.ecSlv_ReadCoeSdo(motInfo.ID, info.physAddr, 0x607D + (indexOnSlave * pdoEntryOffset), 1, AppState.isComptAccess, 4, ref iBuf_4, ref errorCode,LogLevel.SETUPCHANGE);
                        // The negative-limit log again shows softLimit_P[0] from the previous
                        // poll, because subindex 2 is read next.
                        softLimit_N[0] = iBuf_4;
                        if (softLimit_N[1] != softLimit_N[0])
                            Log.Add(new LogInfo(axisName, "GetSoftLimit", string.Format("netID = {0}. info.physAddr = {1}. softLimitN = {2} → {3}, softLimitP = {4}",
                                motInfo.ID, info.physAddr, softLimit_N[1], softLimit_N[0], softLimit_P[0]), errorCode, LogLevel.SETUPCHANGE));
                        if (errorCode == -5020)
                        {
                            connectState = 0; return;; 
                        }

                        Thread.Sleep(0);
                        iBuf_4 = 0;
                        EtherCAT_ref.ecSlv_ReadCoeSdo(motInfo.ID, info.physAddr, 0x607D + (indexOnSlave * pdoEntryOffset), 2, AppState.isComptAccess, 4, ref iBuf_4, ref errorCode,LogLevel.SETUPCHANGE);
                        softLimit_P[0] = iBuf_4;
                        if (softLimit_P[1] != softLimit_P[0])
                            Log.Add(new LogInfo(axisName, "GetSoftLimit", string.Format("netID = {0}. info.physAddr = {1}. indexOnSlave : {2}. softLimitN = {3}, softLimitP = {4} → {5}",
                                motInfo.ID, info.physAddr, indexOnSlave, softLimit_N[0], softLimit_P[1], softLimit_P[0]), errorCode, LogLevel.SETUPCHANGE));
                        if (errorCode == -5020)
                        {
                            connectState = 0; return;; 
                        }

                        Thread.Sleep(0);
                        iBuf_4 = 0;
                        EtherCAT_ref.ecSlv_ReadCoeSdo(motInfo.ID, info.physAddr, 0x6099 + (indexOnSlave * pdoEntryOffset), 1, AppState.isComptAccess, 4, ref iBuf_4, ref errorCode,LogLevel.SETUPCHANGE);
                        axisHomeWorkSpeed[0] = iBuf_4;
                        if (errorCode == -5020)
                        {
                            connectState = 0; return;; ;
                        }
                        Thread.Sleep(0);
                        iBuf_4 = 0;
                        EtherCAT_ref.ecSlv_ReadCoeSdo(motInfo.ID, info.physAddr, 0x6099 + (indexOnSlave * pdoEntryOffset), 2, AppState.isComptAccess, 4, ref iBuf_4, ref errorCode,LogLevel.SETUPCHANGE);
                        axisHomeWorkSpeed[1] = iBuf_4;
                        if (errorCode == -5020)
                        {
                            connectState = 0; return;; ;
                        }
                        Thread.Sleep(0);
                        iBuf_4 = 0;
                        EtherCAT_ref.ecSlv_ReadCoeSdo(motInfo.ID, info.physAddr, 0x609A + (indexOnSlave * pdoEntryOffset), 0, AppState.isComptAccess, 4, ref iBuf_4, ref errorCode,LogLevel.SETUPCHANGE);
                        // In this branch only axisHomeAccSpeed is set from 0x609A;
                        // axisHomeDecSpeed keeps whatever value it already had.
                        axisHomeAccSpeed[0] = iBuf_4;
                        if (errorCode == -5020)
                        {
                            connectState = 0; return;; ;
                        }
                        Thread.Sleep(0);
                        // The homing method is the last object read for these types. A -5020 here
                        // still sets connectState to 0, though no reads remain to skip.
                        EtherCAT_ref.ecSlv_ReadCoeSdo(motInfo.ID, info.physAddr, 0x6098 + (indexOnSlave * pdoEntryOffset), 0, AppState.isComptAccess, 1, ref home_Mode[0], ref errorCode,LogLevel.SETUPCHANGE);
                        if (home_Mode[1] != home_Mode[0])
                            Log.Add(new LogInfo(axisName, "ecSlv_ReadCoeSdo", string.Format("netID = {0}. physAddr : {1}. channel = {2}, home_Mode = {3} → {4}", motInfo.ID, info.physAddr, indexOnSlave, home_Mode[1], home_Mode[0]), errorCode, LogLevel.SETUPCHANGE));
                        if (errorCode == -5020)
                        {
                            connectState = 0; return;; 
                        }
                    }
                    break;
            }
        }
    }
}
