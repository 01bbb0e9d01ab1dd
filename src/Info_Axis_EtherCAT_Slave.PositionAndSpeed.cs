/*
 * Exposes an EtherCAT axis's scaling, position, count and speed values by mapping them onto the
 * process data images and CoE SDO writes. Scaling setters write a parameter in the axis's object
 * block and cache it only when errorCode ends at 0; a -5020 result sets connectState to 0, after
 * which scaling writes and position reads stop touching the bus. Position and speed getters
 * refresh cached fields from inPDO or outPDO and fall back to the last cached value when skipped
 * or when an exception is logged. Position setters pulse a control-word bit through WriteOutPDO,
 * while counts are held only locally.
 */
using ElvaVia.EtherCAT;
using System;
using System.ComponentModel;

namespace ElvaVia
{
    public partial class Info_Axis_EtherCAT_Slave : Info_Axis_PulseBase
    {
        /// <summary>
        /// Hidden from property grids and reports a constant 0 whatever the drive is doing.
        /// </summary>
        [Browsable(false)]
        public override int MotorState
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// The getter returns the cached first element of unitDistance, not a value read back from
        /// the drive.
        /// </summary>
        public override double UnitDistance
        {
            get
            {
                return unitDistance[0];
            }
            set
            {
                try
                {
                    // While disconnected the setter neither writes nor caches, so the getter keeps
                    // the old value.
                    if (connectState == 0) return;

                    // ETS_MC02P receives the parameter as a 4-byte float, every other servo type
                    // as a 4-byte int. Example: 12.7 reaches an int drive as 12, yet
                    // unitDistance[0] stores 12.7 when errorCode is 0.
                    switch (info.servoType)
                    {
                        case Item.ServoType.ETS_MC02P:
                            float d = (float)value;
                            // The object index is 0x2001 shifted by indexOnSlave times
                            // pdoIndexOffset, so axes sharing one slave address separate blocks;
                            // subindex 0x01 carries distance, 0x02 speed.
                            EtherCAT_ref.ecSlv_WriteCoeSdo(motInfo.ID, info.physAddr, 0x2001 + indexOnSlave * pdoIndexOffset, 0x01, 0, 0x04, ref d, ref errorCode, LogLevel.CMD);
                            // A -5020 result returns before caching, so later scaling setters do
                            // nothing while connectState stays 0.
                            if (errorCode == -5020) { connectState = 0; return; }
                            break;

                        default:
                            int i = (int)value;
                            EtherCAT_ref.ecSlv_WriteCoeSdo(motInfo.ID, info.physAddr, 0x2001 + (indexOnSlave * pdoIndexOffset), 0x01, 0, 0x04, ref i, ref errorCode, LogLevel.CMD);
                            if (errorCode == -5020) { connectState = 0; return; }
                            break;
                    }
                    // Any other nonzero errorCode also leaves the cache untouched.
                    if (errorCode == 0) unitDistance[0] = value;
                }
                catch (Exception err)
                {
                    Log.Add(new LogInfo(axisName, "UnitDistance_Set", err));
                }
            }
        }

        /// <summary>
        /// Same sequence as UnitDistance, but it writes subindex 0x02 and caches into unitSpeed[0].
        /// </summary>
        public override double UnitSpeed
        {
            get
            {
                return unitSpeed[0];
            }
            set
            {
                try
                {
                    if (connectState == 0) return;

                    switch (info.servoType)
                    {
                        case Item.ServoType.ETS_MC02P:
                            float d = (float)value;
                            EtherCAT_ref.ecSlv_WriteCoeSdo(motInfo.ID, info.physAddr, 0x2001 + indexOnSlave * pdoIndexOffset, 0x02, 0, 0x04, ref d, ref errorCode, LogLevel.CMD);
                            if (errorCode == -5020) { connectState = 0; return; }
                            break;

                        default:
                            int i = (int)value;
                            EtherCAT_ref.ecSlv_WriteCoeSdo(motInfo.ID, info.physAddr, 0x2001 + indexOnSlave * pdoIndexOffset, 0x02, 0, 0x04, ref i, ref errorCode, LogLevel.CMD);
                            if (errorCode == -5020) { connectState = 0; return; }
                            break;
                    }
                    if (errorCode == 0) unitSpeed[0] = value;
                }
                catch (Exception err)
                {
                    Log.Add(new LogInfo(axisName, "UniSpeed_Set", err));
                }
            }
        }

        public override double CommandPosition
        {
            get
            {
                try
                {
                    // When disconnected, or when the read throws, the last cached commandPosition
                    // is returned.
                    if (connectState != 0)
                    {
                        switch (info.servoType)
                        {
                            // For CMC and ETS_OHT the command position mirrors the measured
                            // position from inPDO; other types report the target last placed in
                            // outPDO.
                            case Item.ServoType.CMC:
                            case Item.ServoType.ETS_OHT:
                                commandPosition = (double)inPDO.Position_Actual_Value;
                                break;

                            default:
                                commandPosition = (double)outPDO.Target_Position;
                                break;
                        }
                    }
                }
                catch (Exception err)
                {
                    Log.Add(new LogInfo(axisName, "commandPosition_Get", err));
                }
                return commandPosition;
            }
            set
            {
                try
                {
                    // Command position is reset by writing a zero target with bit 0x0800 pulsed
                    // low then high; the passed value is stored locally only when errorCode is 0
                    // afterwards.
                    outPDO.Target_Position = 0;
                    // Clearing the bit first makes sure the drive sees a low-to-high edge even if
                    // the bit was already set.
                    outPDO.Control_Word &= ~0x0800;
                    WriteOutPDO();
                    // Holds the cleared bit on the output for about 3 ms before raising it again.
                    System.Threading.Thread.Sleep(3);
                    outPDO.Control_Word |= 0x0800;
                    WriteOutPDO();
                    if (errorCode == 0) commandPosition = value;
                }
                catch (Exception err)
                {
                    Log.Add(new LogInfo(axisName, "commandPosition_Set", err));
                }
            }
        }

        /// <summary>
        /// Unlike CommandPosition, the read ignores servo type and always uses the measured
        /// position when connected.
        /// </summary>
        public override double FeedbackPosition
        {
            get
            {
                try
                {
                    if (connectState != 0)
                    {
                        feedbackPosition = (double)inPDO.Position_Actual_Value;
                    }
                }
                catch (Exception err)
                {
                    Log.Add(new LogInfo(axisName, "feedbackPosition_Get", err));
                }
                return feedbackPosition;
            }
            set
            {
                try
                {
                    // Same bit pulse as the CommandPosition setter, but Target_Position is left
                    // unchanged, and the passed value is not sent to the drive, only cached when
                    // errorCode is 0. Neither position setter checks connectState.
                    outPDO.Control_Word &= ~0x0800;
                    WriteOutPDO();
                    System.Threading.Thread.Sleep(3);
                    outPDO.Control_Word |= 0x0800;
                    WriteOutPDO();
                    if (errorCode == 0) feedbackPosition = value;
                }
                catch (Exception err)
                {
                    Log.Add(new LogInfo(axisName, "feedbackPosition_Set", err));
                }
            }
        }

        public override int CommandCount
        {
            get
            {
                return commandCount;
            }
            set
            {
                try
                {
                    // The count is kept locally; the assignment is gated only by the current
                    // errorCode.
                    if (errorCode == 0) commandCount = value;
                }
                catch (Exception err)
                {
                    Log.Add(new LogInfo(axisName, "commandCount_Set", err));
                }
            }
        }

        public override int FeedbackCount
        {
            get
            {
                return feedbackCount;
            }
            set
            {
                try
                {
                    // Stored without any errorCode check, unlike CommandCount.
                    feedbackCount = value;
                }
                catch (Exception err)
                {
                    Log.Add(new LogInfo(axisName, "feedbackCount_Set", err));
                }
            }
        }

        public override double CommandSpeed
        {
            get
            {
                try
                {
                    // Mode_Control 0 reports the measured velocity and 1 the commanded target; any
                    // other value returns the previously cached commandSpeed. No connectState
                    // check is made here.
                    if (Mode_Control == 0)
                    {
                        commandSpeed = inPDO.Velocity_Actual_Value;
                    }
                    else if (Mode_Control == 1)
                    {
                        commandSpeed = outPDO.Target_Velocity;
                    }
                }
                catch (Exception err)
                {
                    Log.Add(new LogInfo(axisName, "commandSpeed_Get", err));
                }
                return commandSpeed;
            }
        }

        public override double FeedbackSpeed
        {
            get
            {
                try
                {
                    // For ETS_OHT feedbackSpeed is never refreshed, so it returns whatever the
                    // field already holds.
                    if (info.servoType != Item.ServoType.ETS_OHT)
                    {
                        feedbackSpeed = inPDO.Velocity_Actual_Value;
                    }
                }
                catch (Exception err)
                {
                    Log.Add(new LogInfo(axisName, "feedbackSpeed_Get", err));
                }
                return feedbackSpeed;
            }
        }
    }
}
