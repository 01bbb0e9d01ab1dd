/*
 * Tests the first board's EtherCAT platform through ZalmeRex, the axis and channel objects, and
 * the raw EtherCAT_ref and SafeNativeMethods calls. Load resets Machine and loads the default
 * device list, which must hold exactly one board. LoadMotion also turns the servo on and sets a
 * work speed on each axis. Many checks use the wiring in the class summary: a value written
 * through one output or API is read back through the wired input or another API. The current
 * device, the selected axis, the static events and the Log queue are shared between tests, so each
 * test starts with Load or Machine.Reset.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using ElvaVia.EtherCAT;
using ElvaVia.IO;
using Xunit;

namespace ElvaVia.Tests
{
    /// <summary>
    /// The EtherCAT platform on the stand-in machine: one LX550 board (net 0) whose EtherCAT net
    /// holds a 16-channel DI (slave 0), a 16-channel DO (1), a 4-channel AI (2), a 4-channel AO (3)
    /// and a 3-channel counter module (4), and three servo drives (axes 0 to 2), in stubs/ecat.
    /// DI n is wired to DO n, AI n to AO n, and counter n counts the rising edges of DO n.
    /// </summary>
    public class EtherCATTests
    {
        /// <summary>
        /// Slave addresses for the calls that name a slave by address instead of by index.
        /// </summary>
        const ushort DiAddr = 0x3E9, DoAddr = 0x3EA;

        static Info_Dev_EtherCAT Load()
        {
            Machine.Reset();
            Assert.True(ZalmeRex.DeviceLoad(DevType.EtherCAT));
            // Single throws if the default list loads more than one device.
            return (Info_Dev_EtherCAT)ZalmeRex.Devices.Single();
        }

        /// <summary>Loads the board and readies the axes: servo on, fast moves.</summary>
        static Info_Mot LoadMotion(double workSpeed = 100000)
        {
            // Axes need the servo on before moves are accepted, as the servo-off case in the
            // failing-call test shows.
            var mot = Load().Motion;
            foreach (var ax in mot.axisList)
            {
                ax.IsServoOn = true;
                ax.WorkSpeed = workSpeed;
            }
            return mot;
        }

        [Fact]
        public void LoadNamesTheBoardWithItsAxesAndIoModules()
        {
            var dev = Load();
            Assert.Equal("[0] WELREDEX-LX550", dev.Name);
            // Eight slaves: five I/O modules and three drives.
            Assert.Equal(8, dev.MaxAxisCount);
            Assert.Equal(8, dev.slaveCount);
            Assert.Equal(new[] { 0, 1, 2 }, dev.Motion.axisList.Select(a => a.ID));
            Assert.All(dev.Motion.axisList, a => Assert.IsType<Info_Axis_EtherCAT>(a));
            Assert.Equal(Item.ServoType.OMRON, dev.Motion[1].info.servoType);
            Assert.Equal(new ushort[] { 0x3EE, 0x3EF, 0x3F0 }, dev.Motion.axisList.Select(a => a.info.physAddr));
            // Index counts slaves across the net: modules 0 to 4, then the drives at 5, 6 and 7,
            // so axis 1 is slave 6.
            Assert.Equal(6, dev.Motion[1].Index);

            Assert.Equal("[03E9]  ETS-DI16", dev.diList.Single().Name);
            Assert.Equal(16, dev.diList[0].chCount);
            // The DO list starts with the net's 16-channel module, followed by one 32-channel
            // driver-output group per axis, with axisID 0, 1 and 2.
            Assert.Equal(new[] { "[03EA]  ETS-DO16", "Digital Out", "Digital Out", "Digital Out" }, dev.doList.Select(d => d.Name));
            Assert.Equal(new[] { 16, 32, 32, 32 }, dev.doList.Select(d => d.chCount));
            Assert.Equal(new[] { 0, 0, 1, 2 }, dev.doList.Select(d => d.axisID));
            Assert.True(dev.doList[3].ioProperty.HasFlag(IoProperty.DriverDO));
            Assert.Equal("[03EB]  ETS-AI04V", dev.aiList.Single().Name);
            Assert.True(dev.aiList[0].ioProperty.HasFlag(IoProperty.AioVolt | IoProperty.IsECAT_ETS));
            Assert.Equal("[03EC]  ETS-AO04", dev.aoList.Single().Name);
            Assert.Equal(4, dev.aoList[0].chCount);
            Assert.True(dev.aoList[0].ioProperty.HasFlag(IoProperty.AioRange));
            Assert.Equal("[03ED]  ETS-CNT03", dev.cntList.Single().Name);
            Assert.Equal(3, dev.cntList[0].chCount);

            Assert.Equal("2.50.0.0", dev.ver_Fw);
            Assert.Equal(2500000, dev.curVer_FW);
            Assert.True(dev.IsVersionMatch);
            Assert.Equal(new[] { "OK", "OK", "OK" }, new[] { dev.comp_Fw_Lib, dev.comp_Fw_Drv, dev.comp_Drv_Lib });
            // HasFlag with combined flags holds only when every one of them is set.
            Assert.True(dev.supportMotionFunction.HasFlag(SupportMotionFunction.PtMotion | SupportMotionFunction.Torque
                                                          | SupportMotionFunction.Spline | SupportMotionFunction.MasterSlave));
        }

        [Fact]
        public void SelectingTheDeviceAndAnAxisRaisesTheirEvents()
        {
            int devEvents = 0, axisEvents = 0;
            EventHandler onDev = (s, e) => devEvents++, onAxis = (s, e) => axisEvents++;
            // The handlers are added before Load so that the load's device selection is counted.
            // They are removed in finally because the events are static.
            ZalmeRex.deviceNumberChangeEvent += onDev;
            Axes.axisIndexChangeEvent += onAxis;
            try
            {
                var dev = Load();
                // A load raises the device event once and selects axis 0 without raising the axis
                // event.
                Assert.Equal(1, devEvents);
                Assert.Same(dev, ZalmeRex.Device);
                Assert.Same(dev.Motion, ZalmeRex.Motion);
                Assert.Same(dev.Motion[0], Axes.Axis);
                Assert.Equal(dev.Motion.axisList.Select(a => a.ToString()), Item.axisIndex);
                Assert.Equal(0, axisEvents);

                Axes.Axis = dev.Motion[2];
                Assert.Equal(1, axisEvents);
                Assert.Same(dev.Motion[2], Axes.Axis);
                // Axis_prv keeps the axis that was selected before.
                Assert.Same(dev.Motion[0], Axes.Axis_prv);

                // Assigning the device that is already current raises no event.
                ZalmeRex.Device = dev;
                Assert.Equal(1, devEvents);
            }
            finally
            {
                ZalmeRex.deviceNumberChangeEvent -= onDev;
                Axes.axisIndexChangeEvent -= onAxis;
            }
        }

        [Fact]
        public void AxisSettingsAreWrittenToTheDriverAndReadBack()
        {
            var mot = Load().Motion;
            var ax = (Info_Axis_EtherCAT)mot[0];
            var omron = (Info_Axis_EtherCAT)mot[1];

            ax.UnitDistance = 0.5; ax.UnitSpeed = 2;
            Assert.Equal(new[] { 0.5, 2 }, new[] { ax.UnitDistance, ax.UnitSpeed });
            // UnitDistance is set back to 1 before the speed checks.
            ax.UnitDistance = 1;

            ax.SpeedMode = 2; ax.InitSpeed = 10; ax.End = 20; ax.WorkSpeed = 3000; ax.Accel = 30000; ax.Decel = 40000;
            ax.axisSpeed[(int)eSpeed.JERKRATE] = 0.3;
            ax.SetSpeedPattern();
            // The speed ratio is stored apart from the pattern and is read back through
            // speedRatio[0].
            ax.SetSpeedRatio(0.5);
            Array.Clear(ax.axisSpeed, 0, ax.axisSpeed.Length);
            ax.axisSpeedMode = 0;
            ax.GetSpeedPattern();
            // After the arrays are cleared, GetSpeedPattern refills them from the driver in the
            // order work, accel, decel, init, end, jerk.
            Assert.Equal(new[] { 3000, 30000, 40000, 10, 20, 0.3 }, ax.axisSpeed);
            Assert.Equal(2, ax.SpeedMode);
            Assert.Equal(0.5, ax.speedRatio[0]);
            ax.axisSpeed[(int)eSpeed.ACCEL] = 0.1;      // the time form takes times
            ax.SetSpeedPattern_T();
            ax.GetSpeedPattern();
            // SetSpeedPattern_T takes 0.1 as an acceleration time. Read back as a rate it becomes
            // (3000 - 10) / 0.1 = 29900.
            Assert.Equal((3000 - 10) / 0.1, ax.Accel, 6);
            ax.GetSpeedPattern_T();
            Assert.Equal(0.1, ax.Accel, 9);

            ax.IsServoOn = true;
            Assert.True(ax.IsServoOn);
            ax.Alarm_StopMode = 1; ax.ServoOffMoveMode = 1; ax.EL_StopMode = 1; ax.EL_N_Ignore = 1; ax.EL_P_Ignore = 1;
            ax.EL_N_SignalType = 2; ax.EL_P_SignalType = 3; ax.SoftLimit_StopMode = 0;
            Assert.Equal(new[] { 1, 1, 1, 1, 1, 2, 3, 0 }, new[] { ax.Alarm_StopMode, ax.ServoOffMoveMode, ax.EL_StopMode,
                ax.EL_N_Ignore, ax.EL_P_Ignore, ax.EL_N_SignalType, ax.EL_P_SignalType, ax.SoftLimit_StopMode });

            // The soft limits start at plus and minus 1e9.
            Assert.Equal(new[] { -1e9, 1e9 }, new[] { ax.SoftLimit_N, ax.SoftLimit_P });
            ax.SoftLimit_N = -500; ax.SoftLimit_P = 500; ax.SoftLimit_Enable = 1;
            Assert.Equal(1, ax.SoftLimit_Enable);
            Assert.Equal(new[] { -500.0, 500 }, new[] { ax.SoftLimit_N, ax.SoftLimit_P });
            ax.SxMoveTo(800, 1);
            // With the limits enabled, the target of 800 stops at 500, and the SWLP bit of
            // MioState is set.
            Assert.Equal(500, ax.CommandPosition);                   // stopped at the limit
            Assert.Equal(1, ax.MioState >> (int)Item.MioState_S_Ecat.SWLP & 1);

            ax.RingCounter_Max = 3600; ax.RingCounter_AbsMode = true; ax.RingCounter_Direction = 1; ax.RingCounter_Enable = 1;
            Assert.Equal(new[] { 3600, 1, 1 }, new[] { ax.RingCounter_Max, ax.RingCounter_Direction, ax.RingCounter_Enable });
            Assert.True(ax.RingCounter_AbsMode);

            ax.MasterInposition_Range = 3.5; ax.MasterInposition_Enable = true;
            Assert.True(ax.MasterInposition_Enable);
            Assert.Equal(3.5, ax.MasterInposition_Range);
            ax.Sync_Enable = true; ax.Sync_RefAxis = 2; ax.Sync_Type = 1; ax.Sync_Method = 1; ax.Sync_Position = 12.5;
            Assert.True(ax.Sync_Enable);
            Assert.Equal(new[] { 2, 1, 1 }, new[] { ax.Sync_RefAxis, ax.Sync_Type, ax.Sync_Method });
            Assert.Equal(12.5, ax.Sync_Position);
            ax.TouchProbe_Edge = 1; ax.RdpOffset = 7.5;
            Assert.Equal(1, ax.TouchProbe_Edge);
            Assert.Equal(7.5, ax.RdpOffset);

            ax.ExtStop_Channel = 5; ax.ExtStop_Edge = 1; ax.ExtStop_Distance = 2.5; ax.ExtStop_OffsetTime = 30; ax.ExtStop_Enable = 1; ax.ExtStop_OffsetMode = 1;
            Assert.Equal(5u, ax.ExtStop_Channel);
            Assert.Equal(new[] { 1, 30, 1, 1 }, new[] { ax.ExtStop_Edge, ax.ExtStop_OffsetTime, ax.ExtStop_Enable, ax.ExtStop_OffsetMode });
            Assert.Equal(2.5, ax.ExtStop_Distance);
            ax.ExtStopSourceType = 1;                              // touch probe of the drive
            ax.ExtStop_Channel = 1;
            ax.ExtStop_Edge = 0;
            Assert.Equal(1u, ax.ExtStop_Channel);
            // After the source switch to the drive's touch probe, channel 1 with edge 0 shows as
            // the PROBE2 bit.
            Assert.Equal(1, ax.MioState >> (int)Item.MioState_S_Ecat.PROBE2 & 1);

            ax.SD_Enable = 1; ax.SD_Channel = 3; ax.SD_InvertLogic = 1; ax.SD_FilterCount = 4; ax.SD_Latch = 1;
            ax.SD_Speed = 250; ax.SD_OffsetType = 1; ax.SD_Offset = 12.5;
            Assert.Equal(new[] { 1, 3, 1, 4, 1, 1 }, new[] { ax.SD_Enable, ax.SD_Channel, ax.SD_InvertLogic, ax.SD_FilterCount, ax.SD_Latch, ax.SD_OffsetType });
            Assert.Equal(new[] { 250, 12.5 }, new[] { ax.SD_Speed, ax.SD_Offset });

            ax.Torque = 12.7; ax.Velocity = 500;
            // A Torque of 12.7 reads back as 12, so the fractional part is dropped.
            Assert.Equal(12, ax.Torque);
            Assert.Equal(500, ax.Velocity);

            // The speed limit of torque mode reaches the driver only in that mode (2, sent as 10).
            foreach (var a in new[] { ax, omron })
            {
                // For each of the first two axes, which have different servo types: a limit set in
                // mode 2 is kept, writing 100 in mode 0 does not replace it, and mode 2 reads 3000
                // again.
                a.Mode_Control = 2;
                Assert.Equal(2, a.Mode_Control);
                a.Torque_VelocityLimit = 3000;
                a.Mode_Control = 0;
                a.Torque_VelocityLimit = 100;
                Assert.Equal(0, a.Mode_Control);
                a.Mode_Control = 2;
                Assert.Equal(3000, a.Torque_VelocityLimit);
            }
        }

        [Fact]
        public void SingleAxisMovesJogsAndStopsWithTheirStatus()
        {
            var ax = LoadMotion()[0];
            Assert.True(ax.SxMove(1000, 1));
            Assert.Equal(new[] { 1000.0, 1000 }, new[] { ax.CommandPosition, ax.FeedbackPosition });
            // At UnitDistance 1 the count equals the position. At 0.5 the same count of 1000 reads
            // as position 500, so position is count times UnitDistance.
            Assert.Equal(1000, ax.CommandCount);
            ax.UnitDistance = 0.5;
            Assert.Equal(500, ax.CommandPosition);
            Assert.Equal(1000, ax.FeedbackCount);
            ax.UnitDistance = 1;
            Assert.True(ax.SxMoveTo(-250, 1));
            Assert.Equal(-250, ax.CommandPosition);

            ax.WorkSpeed = 5000;
            Assert.True(ax.SxMoveStart(2000));
            Assert.True(ax.SxIsBusy());
            // MotorState is 3 while the move runs and 0 after it ends. The relative 2000 from -250
            // ends at 1750.
            Assert.Equal(3, ax.MotorState);
            Assert.Equal(1, ax.MioState >> (int)Item.MioState_S_Ecat.BUSY & 1);
            Assert.Equal(5000, ax.CommandSpeed);
            Machine.WaitUntil(() => !ax.SxIsBusy());
            Assert.Equal(1750, ax.CommandPosition);
            Assert.Equal(0, ax.MotorState);
            Assert.Equal(1, ax.MioState >> (int)Item.MioState_S_Ecat.INP & 1);
            Assert.True(ax.SxMoveToStart(0));
            Machine.WaitUntil(() => !ax.SxIsBusy());
            Assert.Equal(0, ax.CommandPosition);
            Assert.True(ax.SxMove(1000, 0));                     // not blocking
            Assert.True(ax.SxIsBusy());
            Machine.WaitUntil(() => !ax.SxIsBusy());

            Assert.True(ax.SxVMoveStart(1));
            Machine.WaitUntil(() => ax.CommandPosition > 200);
            Assert.True(ax.SxIsBusy());
            // SxStop returns with the busy flag already cleared, so no polling is needed here.
            Assert.True(ax.SxStop(0));
            Assert.False(ax.SxIsBusy());
            double stopped = ax.CommandPosition;
            System.Threading.Thread.Sleep(20);
            Assert.Equal(stopped, ax.CommandPosition);
            // Direction 0 runs toward lower positions, hence the wait on a position 200 below the
            // stop.
            Assert.True(ax.SxVMoveStart(0));
            Machine.WaitUntil(() => ax.CommandPosition < stopped - 200);
            Assert.True(ax.SxStopEmg());
            Assert.False(ax.SxIsBusy());

            ax.CommandPosition = 40;
            // Writing CommandPosition sets the feedback to the same value.
            Assert.Equal(new[] { 40.0, 40 }, new[] { ax.CommandPosition, ax.FeedbackPosition });
        }

        [Fact]
        public void HomingRunsToTheHomeSensorAndSetsPositionZero()
        {
            var ax = LoadMotion()[2];
            ax.Home_Mode = 3; ax.Home_Offset = 5;
            Assert.Equal(3, ax.Home_Mode);
            Assert.Equal(5, ax.Home_Offset);
            ax.axisHomeSpeedMode[0] = 2; ax.axisHomeWorkSpeed[0] = 50000; ax.axisHomeAccSpeed[0] = 500000;
            ax.axisHomeDecSpeed[0] = 400000; ax.axisHomeWorkSpeed[1] = 5000;
            ax.SetHomeSpeed();
            Assert.Equal(50000, ax.appHomeWorkSpeed[0]);
            Array.Clear(ax.axisHomeWorkSpeed, 0, 3);
            ax.GetHomeSpeed();
            // GetHomeSpeed refills the arrays, and entries that were never set read back as 0.
            Assert.Equal(new[] { 50000.0, 5000, 0 }, ax.axisHomeWorkSpeed);
            Assert.Equal(new[] { 2, 0, 0 }, ax.axisHomeSpeedMode);
            Assert.Equal(new[] { 500000.0, 400000 }, new[] { ax.axisHomeAccSpeed[0], ax.axisHomeDecSpeed[0] });

            ax.SxMove(200, 1);
            Assert.Equal(0, ax.HomeSuccess);
            // Busy is set as soon as the non-blocking homing starts.
            ax.HomeMoveStart(0);
            Assert.Equal(1, ax.HomeIsBusy);
            Assert.True(ax.SxIsBusy());
            Machine.WaitUntil(() => ax.HomeIsBusy == 0);
            Assert.Equal(1, ax.HomeSuccess);
            // After homing, the position is 0 and the HOME_DONE bit is set.
            Assert.Equal(0, ax.CommandPosition);
            Assert.Equal(1, ax.MioState >> (int)Item.MioState_S_Ecat.HOME_DONE & 1);

            ax.SxMove(300, 1);
            // The blocking HomeMove returns already done.
            ax.HomeMove(0, 1);
            Assert.Equal(0, ax.HomeIsBusy);
            Assert.Equal(1, ax.HomeSuccess);
            Assert.Equal(0, ax.CommandPosition);
        }

        [Fact]
        public void MultiAxisMasterSlaveAndInterpolatedMotionReachTheirTargets()
        {
            // A lower work speed keeps the non-blocking multi-axis moves busy at the first check.
            var mot = LoadMotion(10000);
            int err = 0;
            Assert.True(mot.MxMoveStart(2, new[] { 0, 2 }, new[] { 1000.0, 2000 }));
            Assert.True(mot.MxIsBusy(2, new[] { 0, 2 }));
            Machine.WaitUntil(() => !mot.MxIsBusy(2, new[] { 0, 2 }));
            // Only axes 0 and 2 move; axis 1 stays at 0.
            Assert.Equal(new[] { 1000.0, 0, 2000 }, mot.axisList.Select(a => a.CommandPosition));
            Assert.True(mot.MxMoveToStart(2, new[] { 0, 2 }, new[] { 0.0, 0 }));
            Machine.WaitUntil(() => !mot.MxIsBusy(2, new[] { 0, 2 }));
            // Directions 1 and 0 send axis 0 upward and axis 1 downward, as checked after the
            // stop.
            Assert.True(mot.MxVMoveStart(2, new[] { 0, 1 }, new[] { 1, 0 }));
            Machine.WaitUntil(() => mot[0].CommandPosition > 100);
            Assert.True(mot.MxStop(2, new[] { 0, 1 }));
            Assert.False(mot.MxIsBusy(2, new[] { 0, 1 }));
            Assert.True(mot[0].CommandPosition > 0 && mot[1].CommandPosition < 0);

            var slave = mot[1];
            double slaveStart = slave.CommandPosition, masterStart = mot[0].CommandPosition;
            slave.MasterSlave_MasterAxisID = 0; slave.MasterSlave_Ratio = 2; slave.MasterSlave_Enable = 1;
            Assert.Equal(new[] { 0.0, 2, 1 }, new double[] { slave.MasterSlave_MasterAxisID, slave.MasterSlave_Ratio, slave.MasterSlave_Enable });
            mot[0].SxMove(100, 1);
            // With a ratio of 2, a master move of 100 moves the slave by 200.
            Assert.Equal(slaveStart + 200, slave.CommandPosition, 6);
            slave.MasterSlave_Enable = 0;
            Assert.Equal(0, slave.MasterSlave_Enable);
            // The link is off, so this master move leaves the slave where it is.
            mot[0].SxMoveTo(0, 1);

            // Mask 0b101 sets bits 0 and 2, which map axes 0 and 2 to the first interpolation map.
            Assert.True(mot.IxMapAxes(0, 0b101, 0, ref err));      // axes 0 and 2
            // The arguments read back in the order vector, mode, work, acc, dec, init, end.
            Assert.True(mot.IxSetSpeedPattern(0, 1, 1, 50000, 500000, 400000, 10, 20, ref err));
            int vec = 0, mode = 0; double work = 0, acc = 0, dec = 0, ini = 0, end = 0;
            Assert.True(mot.IxGetSpeedPattern(0, ref vec, ref mode, ref work, ref acc, ref dec, ref ini, ref end, ref err));
            Assert.Equal(new[] { 1.0, 1, 50000, 500000, 400000, 10, 20 }, new[] { vec, mode, work, acc, dec, ini, end });
            Assert.True(mot.IxLine(0, new[] { 100.0, 0 }, ref err));
            Assert.Equal(new[] { 100.0, 0 }, new[] { mot[0].CommandPosition, mot[2].CommandPosition });
            // IxLine is relative and IxLineTo absolute: from (100, 0) to (0, 100).
            Assert.True(mot.IxLineTo(0, new[] { 0.0, 100 }, ref err));
            Assert.Equal(new[] { 0.0, 100 }, new[] { mot[0].CommandPosition, mot[2].CommandPosition });

            // A slow pattern, so the arc is still busy when its midway point is checked.
            mot.IxSetSpeedPattern(0, 1, 1, 1000, 10000, 10000, 0, 0, ref err);
            Assert.True(mot.IxArcPTo(0, 0, 0, 100, 0, 0, ref err));  // clockwise quarter circle around (0, 0)
            Assert.True(mot.IxIsBusy(0, ref err));
            double x = mot[0].CommandPosition, y = mot[2].CommandPosition;
            Assert.Equal(100, Math.Sqrt(x * x + y * y), 1);          // on the circle, not the chord
            Machine.WaitUntil(() => !mot.IxIsBusy(0, ref err));
            Assert.Equal(100, mot[0].CommandPosition, 6);
            Assert.Equal(0, mot[2].CommandPosition, 6);

            mot.IxSetSpeedPattern(0, 1, 1, 100000, 1000000, 1000000, 0, 0, ref err);
            // From (100, 0), a center offset of -100 puts the center at (0, 0); turning 90 degrees
            // counter-clockwise ends at (0, 100).
            Assert.True(mot.IxArcA(0, -100, 0, 90, ref err));      // center 100 to the left, 90 degrees counter-clockwise
            Machine.WaitUntil(() => !mot.IxIsBusy(0, ref err));
            Assert.Equal(0, mot[0].CommandPosition, 6);
            Assert.Equal(100, mot[2].CommandPosition, 6);
            // From (0, 100), the arc passes through (70.7, 70.7) and ends at (100, 0).
            Assert.True(mot.IxArc3PTo(0, new[] { 100 / Math.Sqrt(2), 100 / Math.Sqrt(2) }, new[] { 100.0, 0 }, 0, ref err));
            Machine.WaitUntil(() => !mot.IxIsBusy(0, ref err));
            Assert.Equal(100, mot[0].CommandPosition, 6);
            Assert.Equal(0, mot[2].CommandPosition, 6);

            mot.IxSetSpeedPattern(0, 1, 1, 1000, 10000, 10000, 0, 0, ref err);
            Assert.True(mot.IxLineStart(0, new[] { 500.0, 500 }, ref err));
            Assert.True(mot.IxIsBusy(0, ref err));
            // Stopping the map also stops its axes, so the single axis is not busy either.
            Assert.True(mot.IxStop(0, 0, ref err));
            Assert.False(mot.IxIsBusy(0, ref err));
            Assert.False(mot[0].SxIsBusy());
            Assert.True(mot.IxUnMapAxes(0, ref err));
            // After unmapping, an interpolated move on map 0 fails.
            Assert.False(mot.IxLine(0, new[] { 1.0, 1 }, ref err));
        }

        [Fact]
        public void DigitalOutputsReadBackAndDriveTheWiredInputs()
        {
            var dev = Load();
            int err = 0;
            Assert.True(ZalmeRex.DoPutOne(0, 0, 3, true, ref err));
            Assert.True(ZalmeRex.DoGetOne(0, 0, 3, ref err));
            Assert.True(ZalmeRex.DiGetOne(0, 0, 3, ref err));
            Assert.True(ZalmeRex.DoPutMulti(0, 0, 8, 8, 0xA5, ref err));
            // DO 3 gives 0x08, and 0xA5 in bits 8 to 15 gives 0xA500, so the word reads 0xA508.
            // The DI reads the same through the wiring.
            Assert.Equal(0xA508UL, ZalmeRex.DoGetMulti(0, 0, 0, 16, ref err));
            Assert.Equal(0xA508UL, ZalmeRex.DiGetMulti(0, 0, 0, 16, ref err));

            Assert.True(ZalmeRex.DoPutOne_L(0, DoAddr, 3, false, ref err));
            Assert.False(ZalmeRex.DiGetOne_L(0, DiAddr, 3, ref err));
            Assert.True(ZalmeRex.DoPutMulti_L(0, DoAddr, 8, 8, 0x3C, ref err));
            // 0x3C in channels 8 to 15 sets bits 2 to 5 of that byte, which is why channel 10
            // reads on below.
            Assert.Equal(0x3CUL, ZalmeRex.DoGetMulti_L(0, DoAddr, 8, 8, ref err));
            Assert.Equal(0x3CUL, ZalmeRex.DiGetMulti_L(0, DiAddr, 8, 8, ref err));
            Assert.True(ZalmeRex.DoGetOne_L(0, DoAddr, 10, ref err));

            var doCh = (ChInfo_DO)dev.doList[0].chList[7];
            var diCh = (ChInfo_DI)dev.diList[0].chList[7];
            Assert.False(diCh.State);
            doCh.State = true;
            Assert.True(doCh.State);
            Assert.True(diCh.State && diCh.State_L);
            doCh.State_L = false;
            // Turning the DO off through State_L also clears the wired DI.
            Assert.False(diCh.State);
            Assert.Equal(0, err);

            var drvCh = (ChInfo_DO)dev.doList[2].chList[4];       // driver output 4 of axis 1
            drvCh.State = true;
            Assert.True(drvCh.State);
            // Driver output 4 shows as bit 4 of that 32-bit read, while net DO channel 4 stays
            // off.
            Assert.Equal(1UL << 4, ZalmeRex.DoGetMulti(0, 1, 0, 32, ref err));
            Assert.False(ZalmeRex.DoGetOne(0, 0, 4, ref err));
            drvCh.Logic = true;
            Assert.True(drvCh.Logic);
            Assert.False(ZalmeRex.DoGetLogicOne(0, 2, 4, ref err));
            Assert.True(ZalmeRex.DoPutMulti(0, 2, 0, 32, 0x81, ref err));
            Assert.Equal(0x81UL, ZalmeRex.DoGetMulti(0, 2, 0, 32, ref err));
        }

        [Fact]
        public void TheDriveOutputsOfAxisZeroReachThatDriveAndNotTheNetOutputs()
        {
            var dev = Load();
            int err = 0;
            var drvCh = (ChInfo_DO)dev.doList[1].chList[2];       // driver output 2 of axis 0
            drvCh.State = true;
            Assert.True(drvCh.State);
            // The driver output is read back through the axis-level call on axis 0, channel 2,
            // while net DO channel 2 stays off.
            Assert.True(SafeNativeMethods.ecmSxDO_GetOne(0, 0, 2, ref err));
            Assert.False(ZalmeRex.DoGetOne(0, 0, 2, ref err));
            Assert.Equal(0, err);
        }

        [Fact]
        public void AnalogOutputsFeedTheInputsAndCountersCountOutputEdges()
        {
            var dev = Load();
            var ao = (ChInfo_AO)dev.aoList[0].chList[1];
            var ai = (ChInfo_AI)dev.aiList[0].chList[1];
            ao.AoDigit = -1200;
            Assert.Equal(-1200, ao.AoDigit);
            // The raw value of -1200 reaches the wired AI unchanged. In FLOAT form it reads -1.2.
            Assert.Equal(-1200, ai.AiValue);
            Assert.Equal(-1200, ZalmeRex.GetAiValue(0, 1));
            ai.valueType = Item.GetValueType.FLOAT;
            Assert.Equal(-1.2, ai.AiValue, 9);
            ao.valueType = Item.GetValueType.FLOAT;
            ao.AoVolt = 3.25;
            Assert.Equal(3.25, ao.AoVolt, 9);
            Assert.Equal(3.25, ai.AiValue, 9);
            ao.AoCurrent = 4.5;
            Assert.Equal(4.5, ao.AoCurrent, 9);
            // Channel 2 was never written and still reads 0.
            Assert.Equal(0, ((ChInfo_AI)dev.aiList[0].chList[2]).AiValue);

            ai.AiRangeMode = 6;
            Assert.Equal(6, ai.AiRangeMode);
            // Range mode 6 sets the graph maximum to 25000, and channel 0 keeps mode 0.
            Assert.Equal(25000, ai.graphMax_AD);
            Assert.Equal(0, ((ChInfo_AI)dev.aiList[0].chList[0]).AiRangeMode);
            dev.aiList[0].ioProperty &= ~IoProperty.IsECAT_ETS;                 // as a plain module: the range in subindex 1
            ai.AiRangeMode = 2;
            Assert.Equal(2, ai.AiRangeMode);
            ao.AoRangeMode = 2;
            Assert.Equal(2, ao.AoRangeMode);

            var cnt = (ChInfo_CNT)dev.cntList[0].chList[1];
            int err = 0;
            for (int i = 0; i < 3; i++)
            {
                ZalmeRex.DoPutOne(0, 0, 1, true, ref err);
                ZalmeRex.DoPutOne(0, 0, 1, false, ref err);
            }
            // Three on-off pulses on DO 1 give three counts on counter 1. Counter 0 stays at 0
            // because DO 0 was never switched.
            Assert.Equal(3u, cnt.CntValue);
            Assert.Equal(0u, ((ChInfo_CNT)dev.cntList[0].chList[0]).CntValue);
            Assert.False(cnt.IsAlarm);
        }

        [Fact]
        public void PositionCorrection1DIsSetReadBackAndShiftsTheMotorPosition()
        {
            var ax = (Info_Axis_EtherCAT)LoadMotion()[1];
            int err = 0;
            Assert.True(ZalmeRex.PosCorr_SetTableSize(0, 1, 3, ref err));
            Assert.Equal(3, ZalmeRex.PosCorr_GetTableSize(1, ref err));
            for (int i = 0; i < 3; i++)
                Assert.True(ZalmeRex.SxCfg_PosCorr_SetTableData(0, 1, i, i * 100, i * 100 + (i > 0 ? 2 : 0), ref err));
            double r = 0, a = 0;
            Assert.True(ZalmeRex.SxCfg_PosCorr_GetTableData(0, 1, 2, ref r, ref a, ref err));
            Assert.Equal(new[] { 200.0, 202 }, new[] { r, a });
            Assert.False(ZalmeRex.SxCfg_PosCorr_GetEnable(0, 1, ref err));
            Assert.True(ZalmeRex.SxCfg_PosCorr_SetEnable(0, 1, true, ref err));
            Assert.True(ZalmeRex.SxCfg_PosCorr_GetEnable(0, 1, ref err));
            Assert.Equal(1, ax.PosCorr_Enable);

            ax.SxMoveTo(50, 1);
            Assert.Equal(50, ax.CommandPosition_preCorr);
            // At 50, halfway between (0, 0) and (100, 102), the motor position is 51; with
            // correction off it is 50.
            Assert.Equal(51, ax.CommandPosition_Motor, 9);
            Assert.Equal(51, ax.FeedbackPosition_Motor, 9);
            ax.PosCorr_Enable = 0;
            Assert.Equal(50, ax.CommandPosition_Motor, 9);

            Assert.True(ZalmeRex.SxCfg_PosCorr_ClearTable(0, 1, ref err));
            Assert.Equal(0, ZalmeRex.SxCfg_PosCorr_GetTableSize(0, 1, ref err));
            string file = Path.Combine(Path.GetTempPath(), "elvavia-ecat-corr1d.txt");
            // Each line holds a reference and an actual value separated by a comma.
            File.WriteAllLines(file, new[] { "0, 0", "100, 110" });
            Assert.True(ZalmeRex.SxCfg_PosCorr_SetTableFromFile(0, 1, file, ref err));
            Assert.Equal(2, ZalmeRex.SxCfg_PosCorr_GetTableSize(0, 1, ref err));
            Assert.True(ZalmeRex.SxCfg_PosCorr_GetTableData(0, 1, 1, ref r, ref a, ref err));
            Assert.Equal(new[] { 100.0, 110 }, new[] { r, a });
            ax.PosCorr_Enable = 1;
            // At 50, halfway between (0, 0) and (100, 110), the motor position becomes 55.
            Assert.Equal(55, ax.CommandPosition_Motor, 9);
        }

        [Fact]
        public void PositionCorrection2DIsSetReadBackAndFollowsTheTwoAxes()
        {
            var mot = LoadMotion();
            var ax = (Info_Axis_EtherCAT)mot[1];
            int err = 0;
            // The table uses axes 0 and 2 as X and Y over a 2 by 2 grid with a pitch of 100.
            var h = new SafeNativeMethods.TEcmPC2DHeader { AxisX = 0, AxisY = 2, NumRows = 2, NumCols = 2, PitchX = 100, PitchY = 100 };
            Assert.True(ZalmeRex.SxCfg_PosCorr2D_SetTableHeader(0, 1, h, ref err));
            var back = new SafeNativeMethods.TEcmPC2DHeader();
            Assert.True(ZalmeRex.SxCfg_PosCorr2D_GetTableHeader(0, 1, ref back, ref err));
            Assert.Equal(h, back);
            float[,] table = { { 0, 1 }, { 2, 3 } };
            for (int row = 0; row < 2; row++)
                for (int col = 0; col < 2; col++)
                    Assert.True(ZalmeRex.SxCfg_PosCorr2D_SetTableData(0, 1, row, col, table[row, col], ref err));
            Assert.Equal(3f, ZalmeRex.SxCfg_PosCorr2D_GetTableData(0, 1, 1, 1, ref err));
            Assert.True(ZalmeRex.SxCfg_PosCorr2D_SetEnable(0, 1, true, ref err));
            Assert.True(ZalmeRex.SxCfg_PosCorr2D_GetEnable(0, 1, ref err));

            mot[0].SxMoveTo(50, 1);
            mot[2].SxMoveTo(100, 1);
            // X = 50 and Y = 100 fall on row 1 halfway between 2 and 3, giving 2.5.
            Assert.Equal(2.5, ax.CommandPosition_Motor, 6);         // row 1 between columns 0 and 1

            string file = Path.Combine(Path.GetTempPath(), "elvavia-ecat-corr2d.txt");
            File.WriteAllLines(file, new[] { "1, 2, 3", "4, 5, 6" });
            Assert.True(ZalmeRex.SxCfg_PosCorr2D_SetTableFromFile(0, 1, file, ref err));
            Assert.True(ZalmeRex.SxCfg_PosCorr2D_GetTableHeader(0, 1, ref back, ref err));
            // Loading from the file sets the grid to 2 rows by 3 columns from the lines.
            Assert.Equal(new[] { 2, 3 }, new[] { back.NumRows, back.NumCols });
            Assert.Equal(6f, ZalmeRex.SxCfg_PosCorr2D_GetTableData(0, 1, 1, 2, ref err));
            // The same point now lies halfway between 4 and 5 on row 1, giving 4.5.
            Assert.Equal(4.5, ax.CommandPosition_Motor, 6);

            Assert.True(ZalmeRex.SxCfg_PosCorr2D_Reset(0, 1, ref err));
            Assert.False(ZalmeRex.SxCfg_PosCorr2D_GetEnable(0, 1, ref err));
            // Axis 1 never moved, so with correction reset its motor position is 0.
            Assert.Equal(0, ax.CommandPosition_Motor);
        }

        [Fact]
        public void EmergencyStopsTheAxesAndResetsAreHandledByTheBoard()
        {
            var dev = Load();
            var ax = dev.Motion[0];
            ax.IsServoOn = true;
            Assert.False(dev.Emergency);
            Assert.True(ax.SxVMoveStart(1));
            dev.Emergency = true;
            Assert.True(dev.Emergency);
            // The emergency state stops the jog at once, sets the EMG bit and rejects new moves
            // until it is cleared.
            Assert.False(ax.SxIsBusy());
            Assert.Equal(1, ax.MioState >> (int)Item.MioState_S_Ecat.EMG & 1);
            Assert.False(ax.SxMoveStart(10));
            dev.Emergency = false;
            Assert.False(dev.Emergency);
            Assert.True(ax.SxMove(10, 1));

            Assert.True(dev.ResetFW());
            // ResetFW turns the servo off. ResetComm and ResetDevice throw NotSupportedException
            // on this board.
            Assert.False(ax.IsServoOn);
            Assert.Throws<NotSupportedException>(() => dev.ResetComm());
            Assert.Throws<NotSupportedException>(() => dev.ResetDevice());
            Assert.True(dev.UnloadDevice());
        }

        [Fact]
        public void SlaveAccessReturnsWhatWasWritten()
        {
            Load();
            int err = 0, i = 0x12345678, iBack = 0;
            // CoE SDO round trips of 4, 8, 4 and 10 bytes on slave index 1, using int, long,
            // IntPtr, float and byte-array forms.
            EtherCAT_ref.ecSlv_WriteCoeSdo_A(0, 1, 0x2000, 1, 0, 4, ref i, ref err);
            EtherCAT_ref.ecSlv_ReadCoeSdo_A(0, 1, 0x2000, 1, 0, 4, ref iBack, ref err);
            Assert.Equal(i, iBack);
            long l = 0x0102030405060708, lBack = 0;
            EtherCAT_ref.ecSlv_WriteCoeSdo_A(0, 1, 0x2000, 2, 0, 8, ref l, ref err);
            EtherCAT_ref.ecSlv_ReadCoeSdo_A(0, 1, 0x2000, 2, 0, 8, ref lBack, ref err);
            Assert.Equal(l, lBack);
            IntPtr p = IntPtr.Zero;
            EtherCAT_ref.ecSlv_ReadCoeSdo_A(0, 1, 0x2000, 2, 0, 8, ref p, ref err);
            Assert.Equal(l, p.ToInt64());
            float f = 1.5f, fBack = 0;
            EtherCAT_ref.ecSlv_WriteCoeSdo_A(0, 1, 0x2000, 3, 0, 4, ref f, ref err);
            EtherCAT_ref.ecSlv_ReadCoeSdo_A(0, 1, 0x2000, 3, 0, 4, ref fBack, ref err);
            Assert.Equal(f, fBack);
            byte[] bytes = Enumerable.Range(1, 10).Select(x => (byte)x).ToArray(), bBack = new byte[10];
            EtherCAT_ref.ecSlv_WriteCoeSdo_A(0, 1, 0x2000, 4, 0, 10, bytes, ref err);
            EtherCAT_ref.ecSlv_ReadCoeSdo_A(0, 1, 0x2000, 4, 0, 10, bBack, ref err);
            Assert.Equal(bytes, bBack);
            Assert.Equal(0, err);

            int j = 0x4321, jBack = 0;
            // Written by address and read by index 1: both name the DO module.
            EtherCAT_ref.ecSlv_WriteCoeSdo(0, DoAddr, 0x2001, 0, 0, 2, ref j, ref err);
            EtherCAT_ref.ecSlv_ReadCoeSdo_A(0, 1, 0x2001, 0, 0, 2, ref jBack, ref err);
            Assert.Equal(j, jBack);
            EtherCAT_ref.ecSlv_WriteCoeSdo(0, DoAddr, 0x2001, 1, 0, 4, ref f, ref err);
            EtherCAT_ref.ecSlv_ReadCoeSdo(0, DoAddr, 0x2001, 1, 0, 4, ref fBack, ref err);
            Assert.Equal(f, fBack);
            EtherCAT_ref.ecSlv_WriteCoeSdo(0, DoAddr, 0x2001, 2, 0, 3, bytes, ref err);
            var b3 = new byte[3];
            EtherCAT_ref.ecSlv_ReadCoeSdo(0, DoAddr, 0x2001, 2, 0, 3, b3, ref err);
            Assert.Equal(bytes.Take(3), b3);
            // Object 0x1018 is the CoE identity object, and subindex 2 reads back a fixed value.
            EtherCAT_ref.ecSlv_ReadCoeSdo(0, DoAddr, 0x1018, 2, 0, 4, ref jBack, ref err);
            Assert.Equal(0x5032E116, jBack);

            // EEPROM and register round trips mix the index form and the address form on the same
            // slave.
            EtherCAT_ref.ecSlv_WriteEEPR_A(0, 1, 0x40, 4, ref i, ref err);
            EtherCAT_ref.ecSlv_ReadEEPR(0, DoAddr, 0x40, 4, ref iBack, ref err);
            Assert.Equal(i, iBack);
            EtherCAT_ref.ecSlv_WriteEEPR(0, DoAddr, 0x44, 2, ref j, ref err);
            EtherCAT_ref.ecSlv_ReadEEPR_A(0, 1, 0x44, 2, ref jBack, ref err);
            Assert.Equal(j, jBack);
            EtherCAT_ref.ecSlv_WriteReg_A(0, 1, 0xF80, 2, ref j, ref err);
            EtherCAT_ref.ecSlv_ReadReg(0, DoAddr, 0xF80, 2, ref jBack, ref err);
            Assert.Equal(j, jBack);
            EtherCAT_ref.ecSlv_WriteReg(0, DoAddr, 0xF84, 4, ref i, ref err);
            EtherCAT_ref.ecSlv_ReadReg_A(0, 1, 0xF84, 4, ref iBack, ref err);
            Assert.Equal(i, iBack);
            EtherCAT_ref.ecSlv_ReadReg_A(0, 1, 0x10, 2, ref jBack, ref err);
            // Register 0x10 holds the slave's configured station address, which is DoAddr.
            Assert.Equal(DoAddr, jBack);
            Assert.Equal(0, err);

            // The process data: DO 9 shows in the DO slave's OutPDO, and writing that buffer
            // drives the output and, through the wiring, the DI slave's InPDO.
            ZalmeRex.DoPutOne(0, 0, 9, true, ref err);
            IntPtr outPdo = SafeNativeMethods.ecSlv_OutPDO_GetBufPtr(0, DoAddr, 0, ref err);
            // DO 9 appears as bit 9, 0x0200. Writing 0x0011 sets DO 0 and DO 4, and the wired DI's
            // InPDO shows 0x0011.
            Assert.Equal(0x0200, Marshal.ReadInt16(outPdo));
            Marshal.WriteInt16(outPdo, 0x0011);
            Assert.True(ZalmeRex.DoGetOne(0, 0, 4, ref err));
            IntPtr inPdo = SafeNativeMethods.ecSlv_InPDO_GetBufPtr(0, DiAddr, 0, ref err);
            Assert.Equal(0x0011, Marshal.ReadInt16(inPdo));
            Assert.Equal(0, err);
        }

        [Fact]
        public void FailingDriverCallsLogTheirErrorAndKeepTheLastValue()
        {
            var ax = Load().Motion[0];
            ax.UnitDistance = 0.5;
            // A UnitDistance of 0 fails with -21010. The failing function is logged and the
            // previous 0.5 is kept.
            ax.UnitDistance = 0;
            Assert.Equal(-21010, ax.errorCode);
            Assert.Contains(Log.LogQ.ToArray(), e => e.function == "ecmSxCfg_SetUnitDist" && e.errorCode == -21010);
            Assert.Equal(0.5, ax.UnitDistance);

            ax.Mode_Control = 5;                                   // no such operation mode
            Assert.Equal(-60, ax.errorCode);
            Assert.Equal(0, ax.Mode_Control);

            Assert.False(ax.SxMoveStart(10));                      // servo is off
            Assert.Equal(-21057, ax.errorCode);
            Assert.Equal(-21057, Log.lastErrorLog.errorCode);
            // The rejected move leaves the position at 0.
            Assert.Equal(0, ax.CommandPosition);

            int err = 0, v = 7;
            Assert.False(ZalmeRex.DoPutOne(0, 0, 16, true, ref err));  // the DO module has 16 channels
            Assert.Equal(-30, err);
            EtherCAT_ref.ecSlv_ReadCoeSdo_A(0, 1, 0x2FFF, 0, 0, 4, ref v, ref err);   // no such object
            Assert.Equal(-10660, err);
            // The failed read leaves v at its prior value of 7.
            Assert.Equal(7, v);
        }

        [Fact]
        public void AnUnknownBoardBesideTheLX550IsSkipped()
        {
            Machine.Reset();
            Machine.UseDeviceList(
                "Win32_PnPEntity | DeviceID=PCI\\VEN_5032&DEV_05FF&SUBSYS_A5FF5032&REV_01\\4&1A2B3C4D&0&0008 | Description=WELREDEX LX5FF",
                "Win32_PnPEntity | DeviceID=PCI\\VEN_5032&DEV_055F&SUBSYS_A55F5032&REV_01\\4&1A2B3C4D&0&0010 | Description=WELREDEX LX550",
                "Win32_SystemDriver | Name=EcatMaster | State=Running");
            try
            {
                // The board of unknown type is skipped without adding to devLoadErrorList, and
                // only the known board loads.
                Assert.True(ZalmeRex.DeviceLoad(DevType.EtherCAT));
                Assert.Equal(new[] { "[0] WELREDEX-LX550" }, ZalmeRex.Devices.Select(d => d.Name));
                Assert.Empty(ZalmeRex.devLoadErrorList);
            }
            finally
            {
                // The list and Machine are reset in finally, so later tests do not see this device
                // list.
                Machine.UseDeviceList(null);
                Machine.Reset();
            }
        }
    }
}
