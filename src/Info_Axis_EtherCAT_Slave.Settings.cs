/*
 * Pushes per-axis settings for an EtherCAT slave axis to the drive as CoE SDO writes: signal
 * logic, soft limits, input/output modes and homing. Each accepted value is cached in element 0 of
 * a matching array, and the getter returns that cache. Most setters return early when connectState
 * is 0 and call EtherCAT_ref.ecSlv_WriteCoeSdo with the shared errorCode field or a local error_.
 * A -5020 result sets connectState to 0, and the cache changes only on a zero result. Exceptions
 * are logged, not rethrown. Settings this slave does not send are auto-properties, many hidden
 * from property grids with Browsable(false).
 */
using System;
using System.ComponentModel;
using ElvaVia.EtherCAT;

namespace ElvaVia
{
    public partial class Info_Axis_EtherCAT_Slave : Info_Axis_PulseBase
    {
        #region 알람
        /// <summary>
        /// Writes the alarm logic to sub-index 1 of the per-axis vendor object 0x2000 +
        /// indexOnSlave * pdoIndexOffset, with length argument 1.
        /// </summary>
        public override int Alarm_Logic
        {
            get
            {
                return this.logic_Alarm[0];
            }
            set
            {
                try
                {
                    // Skipping while disconnected leaves logic_Alarm untouched, so the getter
                    // keeps reporting the last value the drive accepted.
                    if (connectState == 0) return;
                    int value_ = value;
                    // The value goes through the local value_ because the call takes it by ref.
                    EtherCAT_ref.ecSlv_WriteCoeSdo(motInfo.ID, info.physAddr , 0x2000 + indexOnSlave * pdoIndexOffset, 1, 0, 1,
                        ref value_, ref errorCode, LogLevel.CMD);
                    // -5020 marks the link as lost; returning here is equivalent to falling
                    // through, since a nonzero code never reaches the cache update below.
                    if (errorCode == -5020)
                    {
                        this.connectState = 0;
                        return;
                    }
                    // Caching only on 0 keeps the getter in step with the drive rather than with
                    // whatever the caller last asked for.
                    if (errorCode == 0) logic_Alarm[0] = value;
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(this.axisName, "MioState_Set(Alarm_Logic)", e));
                }
            }
        }

        /// <summary>
        /// Stored only on this object; nothing is written to the drive. Browsable(false) keeps it
        /// out of PropertyGrid-style editors.
        /// </summary>
        [Browsable(false)]
        public override int Alarm_StopMode
        {
            get;
            set;
        }

        [Browsable(false)]
        public override int ServoOffMoveMode
        {
            get;
            set;
        }
        #endregion 알람

        #region 리미트
        /// <summary>
        /// Sub-index 2 holds a single limit-logic value, so a successful write sets both logic_NEL
        /// and logic_PEL and the two limit getters stay equal.
        /// </summary>
        public override int EL_N_Logic
        {
            get
            {
                return logic_NEL[0];
            }
            set
            {
                try
                {
                    if (connectState == 0) return;
                    int value_ = (int)value;
                    EtherCAT_ref.ecSlv_WriteCoeSdo(motInfo.ID, info.physAddr, 0x2000 + indexOnSlave * pdoIndexOffset, 2, 0, 1,
                         ref value_, ref errorCode, LogLevel.CMD);
                    if (errorCode == -5020) connectState = 0;
                    if (errorCode == 0)
                    {
                        logic_NEL[0] = value;
                        logic_PEL[0] = logic_NEL[0];
                    }
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(this.axisName, "MioState_Set(NEL_LOGIC)", e));
                }
            }
        }
        /// <summary>
        /// Sends nothing to the drive and has no connectState check; it only mirrors the value into
        /// both limit caches. After this setter, both getters can report a value the drive never
        /// received, while EL_N_Logic is the path that writes sub-index 2.
        /// </summary>
        public override int EL_P_Logic
        {
            get
            {
                return logic_PEL[0];
            }
            set
            {
                try
                {
                    logic_PEL[0] = value;
                    logic_NEL[0] = logic_PEL[0];
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(this.axisName, "MioState_Set(PEL_LOGIC)", e));
                }
            }
        }

        [Browsable(false)]
        public override int EL_StopMode
        {
            get;
            set;
        }
        #endregion 리미트

        #region EZCount
        /// <summary>
        /// The Z-phase (EZ) logic goes to sub-index 4 of the same vendor object.
        /// </summary>
        public override int EZ_Logic
        {
            get
            {
                return logic_EZ[0];
            }
            set
            {
                try
                {
                    if (connectState == 0) return;
                    int value_ = (int)value;
                    EtherCAT_ref.ecSlv_WriteCoeSdo(motInfo.ID,  info.physAddr , 0x2000 + indexOnSlave * pdoIndexOffset, 4, 0, 1,
                         ref value_, ref errorCode, LogLevel.CMD);
                    if (errorCode == -5020) connectState = 0;
                    if (errorCode == 0) logic_EZ[0] = value;
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(this.axisName, "MioState_Set(cmEZ_LOGIC)", e));
                }
            }
        }
        #endregion

        #region 인포지션
        [Browsable(false)]
        public override int Inposition_Enable
        {
            get;
            set;
        }

        #endregion

        #region 원점
        /// <summary>
        /// The origin logic goes to sub-index 3. Unlike the setters above, this one has no
        /// connectState check, so the write is attempted even while disconnected and errorCode
        /// alone decides the cache update.
        /// </summary>
        public override int ORG_Logic
        {
            get
            {
                return logic_ORG[0];
            }
            set
            {
                try
                {
                    int value_ = (int)value;
                    EtherCAT_ref.ecSlv_WriteCoeSdo(motInfo.ID,  info.physAddr , 0x2000 + indexOnSlave * pdoIndexOffset, 3, 0, 1,
                         ref value_, ref errorCode, LogLevel.CMD);
                    if (errorCode == -5020)
                    {
                        this.connectState = 0;
                        return;
                    }
                    if (errorCode == 0) logic_ORG[0] = value;
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(this.axisName, "MioState_Set(ORG_Logic)", e));
                }
            }
        }
        #endregion

        #region SoftLimit
        /// <summary>
        /// The value is written to sub-index 0x0A only for ETS_MC02P while connected, and every
        /// such write is logged with its address. For other servo types, or while disconnected,
        /// error_ stays 0, so the cache is updated without any drive write.
        /// </summary>
        public override int SoftLimit_Enable
        {
            get
            {
                return this.softLimit_Enable[0];
            }
            set
            {
                try
                {
                    // Starting at 0 is what makes the skipped-write paths count as success at the
                    // check below.
                    int error_ = 0;
                    if (info.servoType == Item.ServoType.ETS_MC02P)
                    {
                        if (connectState != 0)
                        {
                            int value_ = (int)value;
                            // Passes AppState.isComptAccess where the other setters pass 0, and
                            // logs at SETUPCHANGE level.
                            EtherCAT_ref.ecSlv_WriteCoeSdo(motInfo.ID, info.physAddr, 0x2000 + indexOnSlave * pdoIndexOffset, 0x0A, AppState.isComptAccess, 0x01,
                            ref value_, ref error_, LogLevel.SETUPCHANGE);
                            if (error_ == -5020) connectState = 0;
                            Log.Add(new LogInfo(this.axisName, "SetSoftLimitEnable", string.Format("netID : {0}. info.physAddr : {1}. index : {2}. subIndex : {3} enable : {4}", motInfo.ID, info.physAddr, 0x2000 + indexOnSlave * pdoIndexOffset, 0x0A, value_), error_, LogLevel.CMD));
                        }
                    }
                    // A -5020 result also lands here as nonzero, so the cache keeps its old value
                    // when the link drops.
                    if (error_ == 0)
                    {
                        softLimit_Enable[0] = value;
                    }
                    
                }
                catch(Exception e)
                {
                    Log.Add(new LogInfo(axisName, "SoftLimitEnable_Set", e));
                }
            }

        }

        /// <summary>
        /// The negative soft limit is sent as a 4-byte float to sub-index 1 of 0x607D +
        /// indexOnSlave * pdoEntryOffset. This uses a different stride field than the 0x2000
        /// objects.
        /// </summary>
        public override double SoftLimit_N
        {
            get
            {
                return this.softLimit_N[0];
            }
            set
            {
                try
                {
                    int error_ = 0;

                    // When connected but not ETS_MC02P, the switch writes nothing and error_
                    // remains 0, so softLimit_N is updated locally only.
                    if (connectState == 0) return;
                    // The cast to float can round: the drive gets the float while the cache keeps
                    // the original double. For example, 100.0000001 is sent as 100 but read back
                    // as 100.0000001.
                    float value_ = (float)value;
                    switch (info.servoType)
                    {
                        case Item.ServoType.ETS_MC02P:
                            EtherCAT_ref.ecSlv_WriteCoeSdo(motInfo.ID, info.physAddr, 0x607D + indexOnSlave * pdoEntryOffset, 0x01, AppState.isComptAccess, 0x04,
                            ref value_, ref error_, LogLevel.CMD);
                            break;
                    }
                    if (error_ == -5020) connectState = 0;
                    if (error_ == 0)
                    {
                        softLimit_N[0] = value;
                    }
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "SoftLimitN_Set", e));
                }
            }
        }
        /// <summary>
        /// The positive soft limit uses sub-index 2 of the same 0x607D-based object, with the same
        /// float cast and the same servo-type rule as SoftLimit_N.
        /// </summary>
        public override double SoftLimit_P
        {
            get
            {
                return this.softLimit_P[0];
            }
            set
            {
                try
                {
                    int error_ = 0;
                    if (connectState == 0) return;
                    float value_ = (float)value;
                    switch (info.servoType)
                    {
                        case Item.ServoType.ETS_MC02P:
                            EtherCAT_ref.ecSlv_WriteCoeSdo(motInfo.ID, info.physAddr, 0x607D + indexOnSlave * pdoEntryOffset, 0x02, AppState.isComptAccess, 0x04,
                            ref value_, ref error_, LogLevel.CMD);
                            break;
                    }

                    if (error_ == -5020) connectState = 0;
                    // Logs the cached negative limit next to the positive value just sent. The
                    // format uses placeholder {4} for indexOnSlave, so the arguments are not in
                    // placeholder order.
                    Log.Add(new LogInfo(axisName, "SetSoftLimit",
                        string.Format("netID = {0}. info.physAddr = {1}. indexOnSlave : {4}. softLimitN = {2}, softLimitP = {3}", motInfo.ID, info.physAddr, softLimit_N[0], value_, indexOnSlave), error_, LogLevel.CMD));


                    if (error_ == 0) softLimit_P[0] = value;
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "SoftLimitP_Set", e));
                }
            }
        }
        /// <summary>
        /// Local-only like the hidden settings nearby, but left browsable.
        /// </summary>
        public override int SoftLimit_StopMode
        {
            get;
            set;
        }

        /// <summary>
        /// The ring-counter settings are all local auto-properties hidden from editors; none of
        /// them reaches the drive.
        /// </summary>
        [Browsable(false)]
        public override int RingCounter_Enable
        {
            get;
            set;
        }
        [Browsable(false)]
        public override bool RingCounter_AbsMode
        {
            get;
            set;
        }
        [Browsable(false)]
        public override int RingCounter_Direction
        {
            get;
            set;
        }
        [Browsable(false)]
        public override int RingCounter_Target
        {
            get;
            set;
        }
        [Browsable(false)]
        public override int RingCounter_Max
        {
            get;
            set;
        }
        [Browsable(false)]
        public override int RingCounter_Min
        {
            get;
            set;
        }
        #endregion

        #region 입출력

        [Browsable(false)]
        public override int Mode_Control
        {
            get;
            set;
        }


        [Browsable(false)]
        public override double Input_Ratio
        {
            get;
            set;
        }

        /// <summary>
        /// Input mode goes to sub-index 7. Like ORG_Logic, there is no connectState guard before
        /// the write.
        /// </summary>
        public override int Input_Mode
        {
            get
            {
                return this.mode_Input[0];
            }
            set
            {
                try
                {
                    int value_ = (int)value;
                    EtherCAT_ref.ecSlv_WriteCoeSdo(motInfo.ID, info.physAddr, 0x2000 + indexOnSlave * pdoIndexOffset, 7, 0, 1,
                         ref value_, ref errorCode, LogLevel.CMD);
                    if (errorCode == -5020) connectState = 0;
                    if (errorCode == 0) mode_Input[0] = value;
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "inMode_Set", e));
                }
            }
        }
        /// <summary>
        /// Input reversal goes to sub-index 9, also without a connectState guard.
        /// </summary>
        public override int Input_IsReverse
        {
            get
            {
                return this.isReverse[0];
            }
            set
            {
                try
                {
                    int value_ = (int)value;
                    EtherCAT_ref.ecSlv_WriteCoeSdo(motInfo.ID, info.physAddr, 0x2000 + indexOnSlave * pdoIndexOffset, 9, 0, 1,
                         ref value_, ref errorCode, LogLevel.CMD);
                    if (errorCode == -5020) connectState = 0;
                    if (errorCode == 0)
                        isReverse[0] = value;
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "isReverse_Set", e));
                }
            }

        }
        /// <summary>
        /// Output mode goes to sub-index 6. Sub-index 5 and 8 are not used by this class.
        /// </summary>
        public override int Output_Mode
        {
            get
            {
                return this.mode_Output[0];
            }
            set
            {
                try
                {
                    int value_ = (int)value;
                    EtherCAT_ref.ecSlv_WriteCoeSdo(motInfo.ID, info.physAddr, 0x2000 + indexOnSlave * pdoIndexOffset, 6, 0, 1,
                         ref value_, ref errorCode, LogLevel.CMD);
                    if (errorCode == -5020) connectState = 0;
                    if (errorCode == 0) mode_Output[0] = value;
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "outMode_Set", e));
                }
            }
        }
        #endregion

        #region 원점검색

        /// <summary>
        /// Homing mode is written to 0x6098 + 0x800 * indexOnSlave, sub-index 0, length argument 2.
        /// The index steps by 0x800 per axis, so indexOnSlave 2 gives 0x6098 + 0x1000 = 0x7098.
        /// </summary>
        public override int Home_Mode
        {
            get
            {
                return this.home_Mode[0];
            }
            set
            {
                try
                {
                    if (connectState == 0) return;
                    int value_ = (int)value;
                    EtherCAT_ref.ecSlv_WriteCoeSdo(motInfo.ID, info.physAddr, 0x6098 + 0x800 * indexOnSlave, 0, 0, 2,
                         ref value_, ref errorCode, LogLevel.SETUPCHANGE);
                    if (errorCode == -5020) connectState = 0;
                    if (errorCode == 0) home_Mode[0] = value;
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "homeMode_Set", e));
                }
            }

        }
        /// <summary>
        /// Home direction, EZ count and escape distance are stored locally only and never written
        /// to the drive.
        /// </summary>
        public override int Home_Direction
        {
            get;
            set;
        }
        public override int Home_EzCount
        {
            get;
            set;
        }

        public override double Home_EscapeDistance
        {
            get;
            set;
        }

        /// <summary>
        /// The home offset goes to 0x607C + 0x800 * indexOnSlave with length argument 4. Its
        /// encoding depends on the servo type, chosen in the switch below.
        /// </summary>
        public override double Home_Offset
        {
            get
            {
                return home_Offset[0];
            }
            set
            {
                try
                {
                    if (connectState == 0) return;

                    switch (info.servoType)
                    {
                        case Item.ServoType.ETS_MC02P:
                            // ETS_MC02P takes the offset as a float, matching how the soft limits
                            // are sent to that type.
                            float valueF_ = (float)value;
                            EtherCAT_ref.ecSlv_WriteCoeSdo(motInfo.ID, info.physAddr, 0x607C + 0x800 * indexOnSlave, 0, 0, 4,
                                 ref valueF_, ref errorCode, LogLevel.SETUPCHANGE);
                            break;
                        default:
                            // Every other servo type gets an int. The cast truncates toward zero,
                            // so 12.7 is sent as 12 and -12.7 as -12, while home_Offset caches the
                            // unrounded double.
                            int value_ = (int)value;
                            EtherCAT_ref.ecSlv_WriteCoeSdo(motInfo.ID, info.physAddr, 0x607C + 0x800 * indexOnSlave, 0, 0, 4,
                                 ref value_, ref errorCode, LogLevel.SETUPCHANGE);
                            break;
                    }

                    if (errorCode == -5020) connectState = 0;
                    // errorCode is a shared field overwritten by every setter that uses it, so it
                    // must be read right after this object's own write.
                    if (errorCode == 0) home_Offset[0] = value;
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "homeOffset_Set", e));
                }
            }
        }
        /// <summary>
        /// Stored locally only; no SDO write.
        /// </summary>
        public override int Home_PosClrMode
        {
            get;
            set;
        }
        #endregion
    }
}
