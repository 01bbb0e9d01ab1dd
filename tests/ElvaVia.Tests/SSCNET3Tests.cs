/*
 * Exercises the SSCNET3 device layer through the static ZalmeRex, Axes, Machine and Log entry
 * points. It covers loading two boards, switching the selected board and axis, axis settings,
 * single-axis, multi-axis, interpolated and master-slave motion, homing, motion I/O bits,
 * emergency and reset handling, firmware and parameter calls, and error logging. Each test calls
 * Machine.Reset before DeviceLoad, because the device list, the selected device and axis, and the
 * last logged error are shared static state that an earlier test would otherwise leave behind.
 * Busy motion is awaited through Machine.WaitWhile, and velocity jobs use short sleeps so that
 * motion runs before it is stopped.
 */
using System;
using System.Linq;
using System.Threading;
using Xunit;
using Nemo = ElvaVia.NEMO_Def.SafeNativeMethods;

namespace ElvaVia.Tests
{
    /// <summary>
    /// The SSCNET3 jobs on the stand-in boards (stubs/nemo/sscnet3.c): LX540 board 0 with servo axes
    /// 0-7, board 1 with servo axes 0, 1, 3 and an I/O node at slot 4. An SSCNET3 board's I/O are
    /// its axes' motion I/O.
    /// </summary>
    public class SSCNET3Tests
    {
        /// <summary>
        /// Resets shared state, loads SSCNET3 and fails the test at once if loading returns false.
        /// It returns board 0, which the later casts and the ZalmeRex.Devices[1] lookups expect to
        /// be an Info_Dev_SSCNET at index 0.
        /// </summary>
        static Info_Dev_SSCNET Load()
        {
            Machine.Reset();
            Assert.True(ZalmeRex.DeviceLoad(DevType.SSCNET3));
            return (Info_Dev_SSCNET)ZalmeRex.Devices[0];
        }

        /// <summary>
        /// Looks the axis up by list index in the board's Motion, not by driver axis ID; on board
        /// 1, index 2 is driver axis 3, as the second test shows.
        /// </summary>
        static Info_Axis_SSCNET Servo(int id, int board = 0) => (Info_Axis_SSCNET)ZalmeRex.Devices[board].Motion[id];

        /// <summary>
        /// Always uses board 0. Motion calls on an axis with servo off fail, so the motion tests
        /// switch servo on through here first.
        /// </summary>
        static Info_Axis_SSCNET ServoOn(int id)
        {
            var axis = Servo(id);
            axis.IsServoOn = true;
            return axis;
        }

        [Fact]
        public void LoadListsBothBoardsWithTheirAxesAndReadsTheVersions()
        {
            var dev = Load();
            var second = (Info_Dev_SSCNET)ZalmeRex.Devices[1];

            // Names carry the list index in brackets, so the two boards show the same model text
            // with different prefixes.
            Assert.Equal(new[] { "[0] WELREDEX-LX540 (SSCNET3)", "[1] WELREDEX-LX540 (SSCNET3)" }, ZalmeRex.Devices.Select(d => d.Name));
            Assert.Equal((0, 1), (dev.ID, second.ID));
            // Loading selects board 0 as the current device and its first axis as Axes.Axis.
            Assert.Same(dev, ZalmeRex.Device);
            Assert.IsType<Info_Mot_SSCNET>(dev.Motion);
            Assert.Equal(Enumerable.Range(0, 8), dev.Motion.axisList.Select(a => a.ID));
            // Board 1 lists IDs 0, 1, 3 and the node at 4, so list index and ID part ways after
            // index 1; axisToIndex maps ID 3 back to index 2.
            Assert.Equal(new[] { 0, 1, 3, 4 }, second.Motion.axisList.Select(a => a.ID));
            Assert.Equal(2, second.Motion.axisToIndex[3]);
            Assert.Same(dev.Motion[0], Axes.Axis);
            // The boards expose no DI, DO, AI or AO lists; their I/O lives in mioItem, with one
            // entry per IoST_S name.
            Assert.All(ZalmeRex.Devices, d => Assert.Empty(d.diList.Concat(d.doList).Concat(d.aiList).Concat(d.aoList)));
            Assert.Equal(Enum.GetNames(typeof(Nemo.IoST_S)).Length, dev.Motion.mioItem.Length);

            Assert.Equal(("1.0.3.0", "1.2.4.0"), (dev.ver_Fw, second.ver_Fw));
            // Only these three device functions are flagged as supported for the board.
            Assert.Equal(SupportDevFunction.Initialize | SupportDevFunction.DeviceReset | SupportDevFunction.CommReset, dev.supportDevFunction);
        }

        [Fact]
        public void SelectingTheSecondBoardAndAnAxisSwitchesAndRaisesTheEvents()
        {
            var first = Load();
            var second = ZalmeRex.Devices[1];
            int deviceEvents = 0, axisEvents = 0;
            EventHandler onDevice = (s, e) => deviceEvents++, onAxis = (s, e) => axisEvents++;
            ZalmeRex.deviceNumberChangeEvent += onDevice;
            Axes.axisIndexChangeEvent += onAxis;
            try
            {
                // Assigning the already selected board a second time must not raise
                // deviceNumberChangeEvent again, so the count stays 1 after two assignments.
                ZalmeRex.Device = second;
                ZalmeRex.Device = second;
                Assert.Equal(1, deviceEvents);
                Assert.Same(first, ZalmeRex.Device_prv);
                // Switching the board also switches ZalmeRex.Motion and resets Axes.Axis to the
                // new board's first axis.
                Assert.Same(second.Motion, ZalmeRex.Motion);
                Assert.Same(second.Motion[0], Axes.Axis);

                Axes.Axis = second.Motion[2];
                Assert.Equal((1, 3), (axisEvents, Axes.Axis.ID));
                Axes.Axis.IsServoOn = true;
                Assert.True(Axes.Axis.SxMove(50, 1));       // list index 2 moves driver axis 3 of board 1
                // Only board 1 axis ID 3 moved, while board 1 index 1 and board 0 index 2 stay at
                // 0. This shows the list index was routed to the right board and driver ID.
                Assert.Equal((50.0, 0.0, 0.0), (Axes.Axis.CommandPosition, Servo(1, 1).CommandPosition, Servo(2).CommandPosition));
            }
            finally
            {
                // The events are static, so the handlers are removed even when an assertion fails;
                // otherwise they would stay attached during later tests.
                ZalmeRex.deviceNumberChangeEvent -= onDevice;
                Axes.axisIndexChangeEvent -= onAxis;
            }
        }

        [Fact]
        public void AxisSettingsAreWrittenAndReadBack()
        {
            Load();
            var axis = Servo(5);

            axis.UnitDistance = 0.5;
            axis.UnitSpeed = 2;
            axis.SpeedMode = 2; axis.WorkSpeed = 2000; axis.Accel = 8000; axis.Decel = 4000; axis.InitSpeed = 10; axis.End = 5;
            // Clearing the first five entries first proves that GetSpeedPattern fills axisSpeed
            // from the axis rather than leaving the values already there.
            Array.Clear(axis.axisSpeed, 0, 5);
            axis.GetSpeedPattern();
            Assert.Equal(new[] { 2000.0, 8000, 4000, 10, 5 }, axis.axisSpeed.Take(5));
            axis.GetSpeedPattern_T();   // the same pattern with acceleration times
            // The times come from speed over rate: 2000 / 8000 = 0.25 for acceleration and 2000 /
            // 4000 = 0.5 for deceleration, while entries 0, 3 and 4 are unchanged.
            Assert.Equal(new[] { 2000.0, 0.25, 0.5, 10, 5 }, axis.axisSpeed.Take(5));
            // Writing a time of 0.1 turns back into a rate, 2000 / 0.1 = 20000, which
            // GetSpeedPattern then reports as Accel.
            axis.axisSpeed[1] = 0.1;
            axis.SetSpeedPattern_T();
            axis.GetSpeedPattern();
            Assert.Equal(20000, axis.Accel);

            axis.EL_N_Logic = 1; axis.EL_P_Logic = 1; axis.ORG_Logic = 1; axis.EL_StopMode = 1; axis.Inposition_Enable = 1;
            axis.SoftLimit_N = -100; axis.SoftLimit_P = 500; axis.SoftLimit_Enable = 1;
            axis.IsServoOn = true;
            axis.Mode_Control = 2; axis.Torque_VelocityLimit = 300; axis.Torque_Limit_N = 50; axis.Torque_Limit_P = 60;
            axis.Torque_Limit_Enable = 1; axis.Mode_Absolute = 1; axis.Torque = 40; axis.Velocity = 123;

            Assert.Equal((0.5, 2.0, 2), (axis.UnitDistance, axis.UnitSpeed, axis.SpeedMode));
            Assert.Equal((1, 1, 1, 1, 1), (axis.EL_N_Logic, axis.EL_P_Logic, axis.ORG_Logic, axis.EL_StopMode, axis.Inposition_Enable));
            Assert.Equal((-100.0, 500.0, 1), (axis.SoftLimit_N, axis.SoftLimit_P, axis.SoftLimit_Enable));
            Assert.True(axis.IsServoOn);
            Assert.Equal((2, 300, 50, 60), (axis.Mode_Control, axis.Torque_VelocityLimit, axis.Torque_Limit_N, axis.Torque_Limit_P));
            Assert.Equal((1, 1, 40.0, 123), (axis.Torque_Limit_Enable, axis.Mode_Absolute, axis.Torque, axis.Velocity));
            // CommState reads 1 for a loaded servo axis; the node test sees the same value.
            Assert.Equal(1, axis.CommState);
        }

        [Fact]
        public void SingleAxisMovesJogAndStopUpdatePositionsAndState()
        {
            Load();
            var axis = ServoOn(0);

            // SxMoveStart returns at once with the axis busy and MotorState 1. SxIsBusy is then
            // passed as the wait predicate until the move ends.
            Assert.True(axis.SxMoveStart(1000));
            Assert.Equal((true, 1), (axis.SxIsBusy(), axis.MotorState));
            Machine.WaitWhile(axis.SxIsBusy);
            Assert.Equal((1000.0, 1000.0, 0), (axis.CommandPosition, axis.FeedbackPosition, axis.MotorState));
            // Counts are position divided by UnitDistance: 1000 / 0.5 = 2000 for both command and
            // feedback.
            axis.UnitDistance = 0.5;
            Assert.Equal((2000, 2000), (axis.CommandCount, axis.FeedbackCount));

            // With 1 as the second argument, SxMove and SxMoveTo return with the move done, so
            // positions are asserted without waiting: 1000 - 250 = 750, then the absolute target
            // 100.
            Assert.True(axis.SxMove(-250, 1));
            Assert.Equal(750, axis.CommandPosition);
            Assert.True(axis.SxMoveTo(100, 1));
            Assert.Equal(100, axis.CommandPosition);
            Assert.True(axis.SxMoveToStart(300));
            Machine.WaitWhile(axis.SxIsBusy);
            Assert.Equal(300, axis.CommandPosition);

            // Direction 0 runs negative, giving MotorState 2 and CommandSpeed -10000, so after 30
            // ms the position must be below the 300 it started from.
            Assert.True(axis.SxVMoveStart(0));
            Assert.Equal((true, 2, -10000.0), (axis.SxIsBusy(), axis.MotorState, axis.CommandSpeed));
            Thread.Sleep(30);
            Assert.True(axis.SxStop(0));
            // The position after the stop is recorded and read again 20 ms later, to show the axis
            // has halted and not only that SxStop returned.
            double stopped = axis.CommandPosition;
            Thread.Sleep(20);
            Assert.True(stopped < 300);
            Assert.Equal((stopped, false, 0.0), (axis.CommandPosition, axis.SxIsBusy(), axis.CommandSpeed));

            axis.WorkSpeed = 1000;
            // The long move starts at WorkSpeed 1000. OverrideSpeed then applies the new WorkSpeed
            // 4000 to the running move, and the feedback speed is compared to six decimals.
            Assert.True(axis.SxMoveStart(100000));
            Assert.Equal(1000, axis.CommandSpeed);
            axis.WorkSpeed = 4000;
            Assert.True(axis.OverrideSpeed());
            Assert.Equal(4000, axis.FeedbackSpeed, 6);
            Assert.True(axis.SxStopEmg());
            Assert.False(axis.SxIsBusy());

            // Positions can be written directly. Counts written afterwards turn into positions
            // through UnitDistance 0.5: 10 * 0.5 = 5 and 30 * 0.5 = 15.
            axis.CommandPosition = 3;
            axis.FeedbackPosition = 7;
            Assert.Equal((3.0, 7.0), (axis.CommandPosition, axis.FeedbackPosition));
            axis.CommandCount = 10;
            axis.FeedbackCount = 30;
            Assert.Equal((5.0, 15.0), (axis.CommandPosition, axis.FeedbackPosition));
        }

        [Fact]
        public void HomingUsesItsSettingsAndEndsAtZeroWithSuccess()
        {
            Load();
            var axis = ServoOn(2);
            axis.Home_Mode = 3; axis.Home_Direction = 1; axis.Home_EzCount = 2; axis.Home_Offset = 5.5;
            Assert.Equal((3, 1, 2, 5.5), (axis.Home_Mode, axis.Home_Direction, axis.Home_EzCount, axis.Home_Offset));
            // One entry of each speed array is set, and the arrays are cleared after SetHomeSpeed,
            // so GetHomeSpeed must refill them from the axis for the assert to pass.
            axis.axisHomeWorkSpeed[0] = 8000; axis.axisHomeAccSpeed[1] = 7000; axis.axisHomeDecSpeed[2] = 6000;
            axis.SetHomeSpeed();
            Array.Clear(axis.axisHomeWorkSpeed, 0, 3);
            Array.Clear(axis.axisHomeAccSpeed, 0, 3);
            Array.Clear(axis.axisHomeDecSpeed, 0, 3);
            axis.GetHomeSpeed();
            Assert.Equal((8000.0, 7000.0, 6000.0), (axis.axisHomeWorkSpeed[0], axis.axisHomeAccSpeed[1], axis.axisHomeDecSpeed[2]));

            axis.SxMove(2000, 1);
            // Feedback is set apart from the command position, so homing must zero both positions
            // and not only the command.
            axis.FeedbackPosition = 2010;
            axis.HomeMoveStart(0);
            // While homing runs, HomeIsBusy is 1, HomeSuccess 0 and MotorState 3.
            Assert.Equal((1, 0, 3), (axis.HomeIsBusy, axis.HomeSuccess, axis.MotorState));
            Machine.WaitWhile(() => axis.HomeIsBusy == 1);
            Assert.Equal((1, 0.0, 0.0), (axis.HomeSuccess, axis.CommandPosition, axis.FeedbackPosition));

            // HomeSuccess can be cleared directly, so the blocking HomeMove below is seen to set
            // it to 1 again.
            axis.HomeSuccess = 0;
            Assert.Equal(0, axis.HomeSuccess);
            axis.SxMove(100, 1);
            axis.HomeMove(0, 1);
            Assert.Equal((1, 0.0), (axis.HomeSuccess, axis.CommandPosition));

            axis.SxMove(40, 1);
            axis.SetABSHome();      // the absolute home takes the current position as 0
            Assert.Equal((0.0, 0.0), (axis.CommandPosition, axis.FeedbackPosition));
        }

        [Fact]
        public void MultiAxisInterpolatedAndMasterSlaveMotion()
        {
            var mot = Load().Motion;
            // Axes 0 to 3 of board 0 are switched on: 0 and 1 for the pair and the interpolation
            // group, 2 and 3 for master and slave.
            for (int i = 0; i < 4; i++) ServoOn(i);
            var pair = new[] { 0, 1 };
            // Positions are rounded to six decimals because the arc moves end on computed points.
            Func<(double, double)> xy = () => (Math.Round(Servo(0).CommandPosition, 6), Math.Round(Servo(1).CommandPosition, 6));

            // MxMoveStart moves the pair by relative distances and MxMoveToStart to absolute
            // targets. Both return at once, and the pair is polled with MxIsBusy.
            Assert.True(mot.MxMoveStart(2, pair, new[] { 1000.0, -2000 }));
            Assert.True(mot.MxIsBusy(2, pair));
            Machine.WaitWhile(() => mot.MxIsBusy(2, pair));
            Assert.Equal((1000, -2000), xy());
            Assert.True(mot.MxMoveToStart(2, pair, new[] { 0.0, 0 }));
            Machine.WaitWhile(() => mot.MxIsBusy(2, pair));
            Assert.Equal((0, 0), xy());
            // Velocity with directions 1 and 0 drives axis 0 positive and axis 1 negative, as the
            // sign check after MxStop shows.
            Assert.True(mot.MxVMoveStart(2, pair, new[] { 1, 0 }));
            Thread.Sleep(20);
            Assert.True(mot.MxStop(2, pair));
            Assert.False(mot.MxIsBusy(2, pair));
            Assert.True(Servo(0).CommandPosition > 0 && Servo(1).CommandPosition < 0);
            Assert.True(mot.MxVMoveStart(2, pair, new[] { 1, 1 }));
            Assert.True(mot.MxStopEmg(2, pair));
            Assert.False(mot.MxIsBusy(2, pair));

            int e = 0;
            // Maps axes 0 and 1 (mask 0b11) into group 0; every Ix call below names that group and
            // reports errors through e.
            Assert.True(mot.IxMapAxes(0, 0b11, 0, ref e));
            Assert.True(mot.IxSetSpeedPattern(0, 1, 1, 5000, 50000, 50000, 0, 0, ref e));
            // The absolute line to (600, 800) starts without waiting, and the group is then polled
            // until it is idle.
            Assert.True(mot.IxLineToStart(0, new[] { 600.0, 800 }, ref e));
            Assert.True(mot.IxIsBusy(0, ref e));
            Machine.WaitWhile(() => { int x = 0; return mot.IxIsBusy(0, ref x); });
            Assert.Equal((600, 800), xy());
            // IxLineTo returns to (0, 0) and IxLine moves relatively by (300, 400); both are
            // finished when they return.
            Assert.True(mot.IxLineTo(0, new[] { 0.0, 0 }, ref e));
            Assert.True(mot.IxLine(0, new[] { 300.0, 400 }, ref e));
            Assert.Equal((300, 400), xy());
            Assert.True(mot.IxArcA(0, -300, 0, -90, ref e));                // a clockwise quarter turn about (0, 400)
            // The center is (300 - 300, 400 + 0) = (0, 400) with radius 300, and turning -90
            // degrees from the start ends straight below the center at (0, 100).
            Assert.Equal((0, 100), xy());
            Assert.True(mot.IxArcPTo(0, 0, 0, 100, 0, 0, ref e));           // clockwise about (0, 0) to (100, 0)
            Assert.Equal((100, 0), xy());
            // The three-point arc runs from (100, 0) through (0, 100) to (-100, 0), a half circle
            // of radius 100 about the origin.
            Assert.True(mot.IxArc3PTo(0, new[] { 0.0, 100 }, new[] { -100.0, 0 }, 0, ref e));
            Assert.Equal((-100, 0), xy());
            Assert.True(mot.IxArcAToStart(0, 0, 0, 90, ref e));
            Assert.True(mot.IxStop(0, 0, ref e));
            Assert.False(mot.IxIsBusy(0, ref e));
            // After IxUnMapAxes the group has no axes, so a further IxLine returns false.
            Assert.True(mot.IxUnMapAxes(0, ref e));
            Assert.False(mot.IxLine(0, new[] { 1.0, 1 }, ref e));

            var slave = Servo(3);
            // Setting a master ID alone turns MasterSlave_Enable on, as the next assert shows.
            slave.MasterSlave_MasterAxisID = 2;
            Assert.Equal((1, 2), (slave.MasterSlave_Enable, slave.MasterSlave_MasterAxisID));
            Servo(2).SxMove(250, 1);
            // With the link on, the 250 move of axis 2 is copied to the slave; after disabling,
            // the -250 move leaves the slave at 250.
            Assert.Equal(250, slave.CommandPosition);
            slave.MasterSlave_Enable = 0;
            Servo(2).SxMove(-250, 1);
            Assert.Equal((0, 250.0), (slave.MasterSlave_Enable, slave.CommandPosition));
        }

        [Fact]
        public void IxSpeedCacheOverloadsAgreeWithTheExplicitOnes()
        {
            // Runs the shared NemoJobs check against board 0's motion object.
            NemoJobs.IxSpeedCacheAgrees(Load().Motion);
        }

        [Fact]
        public void ListMotionQueuesTheListsMovesAndRunsThemInTurn()
        {
            // Passes board 0, its axis 1 with servo on, and the mask 0b10, whose only set bit is
            // bit 1, matching that axis.
            NemoJobs.ListMotionRunsInTurn(Load(), ServoOn(1), 0b10);
        }

        [Fact]
        public void TheMotionIoBitsFollowTheAxisState()
        {
            var dev = Load();
            var axis = Servo(4);
            // Reads one bit of MioState, shifted by the enum value of the IoST_S member.
            Func<Nemo.IoST_S, bool> bit = b => (axis.MioState >> (int)b & 1) == 1;

            // A freshly loaded axis has ORG, INP and RDY set, and SVON and ALM clear.
            Assert.Equal((false, true, true, true, false), (bit(Nemo.IoST_S.SVON), bit(Nemo.IoST_S.ORG), bit(Nemo.IoST_S.INP), bit(Nemo.IoST_S.RDY), bit(Nemo.IoST_S.ALM)));
            axis.IsServoOn = true;
            // The soft limits are 200 and -10 and the target 500 lies past the positive one, so
            // the move must stop at 200.
            axis.SoftLimit_P = 200; axis.SoftLimit_N = -10; axis.SoftLimit_Enable = 1;
            axis.WorkSpeed = 1000;
            Assert.True(axis.SxMoveStart(500));
            // While the axis moves, SVON is set and INP is clear.
            Assert.Equal((true, false), (bit(Nemo.IoST_S.SVON), bit(Nemo.IoST_S.INP)));
            Machine.WaitWhile(axis.SxIsBusy);
            // At 200, PEL is set and NEL is clear, and ORG is clear away from 0.
            Assert.Equal((200.0, true, false, false), (axis.CommandPosition, bit(Nemo.IoST_S.PEL), bit(Nemo.IoST_S.NEL), bit(Nemo.IoST_S.ORG)));    // stopped at the soft limit
            // Moving to the negative limit -10 swaps the two limit bits.
            Assert.True(axis.SxMoveTo(-10, 1));
            Assert.Equal((false, true), (bit(Nemo.IoST_S.PEL), bit(Nemo.IoST_S.NEL)));

            dev.Emergency = true;
            // The emergency sets EMG and ALM and clears RDY and SVON.
            Assert.Equal((true, true, false, false), (bit(Nemo.IoST_S.EMG), bit(Nemo.IoST_S.ALM), bit(Nemo.IoST_S.RDY), bit(Nemo.IoST_S.SVON)));

            int e = 7;      // the SSCNET3 wrapper has no digital I/O calls: the ZalmeRex calls do nothing on its devices
            Assert.False(ZalmeRex.DoPutOne(dev.Index, 0, 0, true, ref e));
            Assert.False(ZalmeRex.DiGetOne(dev.Index, 0, 0, ref e));
            Assert.Equal(7, e);
        }

        [Fact]
        public void EmergencyResetsAndUnloadControlTheBoards()
        {
            var dev = Load();
            var axis = ServoOn(0);
            var other = (Info_Axis_SSCNET)ZalmeRex.Devices[1].Motion[0];
            other.IsServoOn = true;

            // A long move is running when the emergency is raised, so the test sees a move being
            // stopped rather than an idle axis.
            Assert.True(axis.SxMoveStart(100000));
            dev.Emergency = true;
            Assert.True(dev.Emergency);
            Assert.True(ZalmeRex.Devices[1].Emergency);                          // one emergency for the whole library
            Assert.False(axis.SxIsBusy());
            Assert.Equal((false, false), (axis.IsServoOn, other.IsServoOn));      // the drives tripped
            // While the emergency is on, motion is refused.
            Assert.False(axis.SxMove(10, 1));
            dev.Emergency = false;
            Assert.False(dev.Emergency);
            // After clearing the emergency, the test resets the alarm and switches servo on again
            // before checking that bit 0 of MioState is clear and that a move succeeds.
            axis.ResetAlarm();
            axis.IsServoOn = true;
            Assert.Equal(0, axis.MioState & 1);
            Assert.True(axis.SxMove(10, 1));

            // ResetDevice zeroes the command position and switches servo off; ResetFW also
            // switches servo off.
            Assert.True(dev.ResetDevice());
            Assert.Equal((0.0, false), (axis.CommandPosition, axis.IsServoOn));
            Assert.True(dev.ResetComm());
            axis.IsServoOn = true;
            Assert.True(dev.ResetFW());
            Assert.False(axis.IsServoOn);
            // After UnloadDevice, a move fails and errorCode holds -1168.
            Assert.True(dev.UnloadDevice());
            Assert.False(axis.SxMove(10, 1));
            Assert.Equal(-1168, axis.errorCode);
        }

        [Fact]
        public void FirmwareParametersAndLibraryLog()
        {
            var dev = Load();
            // The device is used through its iFwControl, iParamControl and iLibLog interfaces, and
            // the firmware calls return 0 on success.
            iFwControl fw = dev;
            int value = 0;
            var frame = new uint[] { 1, 2, 3, 4 };

            Assert.Equal(0, fw.AdvFwUpdateMode(1));
            Assert.Equal(0, fw.AdvFwGetSystemState(ref value));
            Assert.Equal(1, value);
            // A frame written with AdvFwDnFrame verifies against the same data and fails against
            // data that differs in its last word.
            Assert.Equal(0, fw.AdvFwDnFrame(0, frame, 4));
            Assert.Equal(0, fw.AdvFwDnFrameVerify(0, frame, 4));
            Assert.NotEqual(0, fw.AdvFwDnFrameVerify(0, new uint[] { 1, 2, 3, 5 }, 4));
            Assert.Equal(0, fw.AdvFwSetFwuBit(0, 1));
            Assert.Equal(0, fw.AdvFwGetFwuBit(1, ref value));
            Assert.Equal(1, value);                     // the board answers the request
            // The boot flag written is read back unchanged.
            Assert.Equal(0, fw.AdvFwSetBootFlag(3));
            Assert.Equal(0, fw.AdvFwGetBootFlag(ref value));
            Assert.Equal(3, value);

            iParamControl param = dev;
            // 1234 is stored under the pair (6, 17) only, so reading (5, 17) gives 0.
            Assert.Equal(0, param.SetParam(6, 17, 1234));
            Assert.Equal(0, param.GetParam(6, 17, ref value));
            Assert.Equal(1234, value);
            Assert.Equal(0, param.GetParam(5, 17, ref value));
            Assert.Equal(0, value);                     // parameters belong to one axis

            iLibLog log = dev;                          // SSCNET3 has no library-log call: the device keeps the values
            log.LibLogLevel = 3;
            log.LibLogMode = 2;
            Assert.Equal((3, 2), (log.LibLogLevel, log.LibLogMode));
        }

        [Fact]
        public void AFailingDriverCallIsLoggedAndLeavesTheCachedValue()
        {
            var dev = Load();
            var axis = Servo(0);

            Assert.False(axis.SxMove(100, 1));                              // servo off
            // The failure is logged with the driver code and the function name, and the position
            // keeps its cached 0.
            Assert.Equal((-62, "SxMove", 0.0), (Log.lastErrorLog.errorCode, Log.lastErrorLog.function, axis.CommandPosition));
            // A unit distance of 0 is refused; the log names CfgSetUnitDist and the property keeps
            // its value of 1.0.
            axis.UnitDistance = 0;
            Assert.Equal((-1061, "CfgSetUnitDist", 1.0), (Log.lastErrorLog.errorCode, Log.lastErrorLog.function, axis.UnitDistance));

            axis.UnitDistance = 2.5;
            // After unloading, setting UnitDistance fails with -1168, and the property keeps the
            // last accepted 2.5 rather than 7.
            Assert.True(dev.UnloadDevice());
            axis.UnitDistance = 7;
            Assert.Equal((-1168, "CfgSetUnitDist"), (Log.lastErrorLog.errorCode, Log.lastErrorLog.function));
            Assert.Equal(2.5, axis.UnitDistance);
            Assert.Equal(-1168, axis.MotorState);                          // a failed state read returns the error code
        }

        [Fact]
        public void TheNodeOnTheSecondNetIsListedAsAnAxisTheDriverRefuses()
        {
            Load();
            var second = ZalmeRex.Devices[1];
            // Index 3 on board 1 is the node with ID 4.
            var node = (Info_Axis_SSCNET)second.Motion[3];

            Assert.Equal(2, ZalmeRex.Devices.Count);                        // no child device for the node
            // Each motionList entry is non-null, the node's included.
            Assert.All(ZalmeRex.Devices, d => Assert.DoesNotContain(null, d.motionList));
            Assert.Equal((4, 1), (node.ID, node.CommState));
            // The driver refuses servo on for the node with -1000, logged under GnSetServoOn, and
            // IsServoOn stays false.
            node.IsServoOn = true;
            Assert.Equal((-1000, "GnSetServoOn", false), (Log.lastErrorLog.errorCode, Log.lastErrorLog.function, node.IsServoOn));
        }

        [Fact]
        public void SSCNET3LoadsOnlyWhenItsBoardIsListedAndSkipsUnknownBoards()
        {
            // These are entries handed to Machine.UseDeviceList: the first describes a board the
            // loader does not know, the second an LX541, the third the SSCNET3 system driver.
            const string unknown = @"Win32_PnPEntity | DeviceID=PCI\VEN_5032&DEV_0599&SUBSYS_A5995032&REV_01\4&1A2B3C4D&0&0060 | Description=Unknown board";
            const string lx541 = @"Win32_PnPEntity | DeviceID=PCI\VEN_5032&DEV_0541&SUBSYS_A5415032&REV_01\4&1A2B3C4D&0&0030 | Description=WELREDEX LX541";
            const string driver = "Win32_SystemDriver | Name=SSCNET3 | State=Running";
            try
            {
                // With only the unknown board and the driver listed, DeviceLoad returns false and
                // no device is added.
                Machine.UseDeviceList(unknown, driver);
                Machine.Reset();
                Assert.False(ZalmeRex.DeviceLoad(DevType.SSCNET3));
                Assert.Empty(ZalmeRex.Devices);

                Machine.UseDeviceList(unknown, lx541, driver);
                Machine.Reset();
                // Adding the LX541 entry makes loading succeed with two devices, and the driver
                // entry marks SSCNET3 as installed.
                Assert.True(ZalmeRex.DeviceLoad(DevType.SSCNET3));
                Assert.Equal(2, ZalmeRex.Devices.Count);
                Assert.True(PlatformInfo.t.dicPlatform[DevType.SSCNET3].IsDriverInstalled);
            }
            finally
            {
                // Null is passed in finally so that the list set here does not carry into other
                // tests.
                Machine.UseDeviceList(null);
            }
        }
    }
}
