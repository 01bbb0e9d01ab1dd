/*
 * Tests the RTEX board path of ZalmeRex. Each test loads the RTEX devices into a reset machine and
 * checks one area: the device list, servo axes on the board and on slave nodes, settings, motion,
 * homing, list motion, node I/O, resets, firmware and parameter access, or error logging. Helpers
 * find the board as device 0, a node by its RTEX_Slave type and "[slot]" name prefix, and a board
 * servo by axis ID, switching the servo on where motion needs it. Several tests pass the loaded
 * objects to NemoJobs, so those checks run in shared test code.
 */
using System;
using System.Linq;
using System.Threading;
using ElvaVia.IO;
using Xunit;
using Nemo = ElvaVia.NEMO_Def.SafeNativeMethods;

namespace ElvaVia.Tests
{
    /// <summary>
    /// The RTEX jobs on the stand-in LX520 board (stubs/nemo/rtex.c): board ID 0 with servo axes
    /// 0-3, slave servo nodes at slot 4 (a servo module) and slot 5 (a servo module and DI 0-31),
    /// an I/O node at slot 6 (DI 0-31 wired to DO 32-63) and one at slot 7 (DIO pins 0-15, AI 0-7
    /// reading AO 0-3).
    /// </summary>
    public class RTEXTests
    {
        /// <summary>
        /// Resets, loads RTEX and returns device 0, the board, so tests can reach its board-only
        /// members.
        /// </summary>
        static Info_Dev_RTEX Load()
        {
            Machine.Reset();
            Assert.True(ZalmeRex.DeviceLoad(DevType.RTEX));
            return (Info_Dev_RTEX)ZalmeRex.Devices[0];
        }

        /// <summary>
        /// Single throws unless exactly one slave node's name starts with the slot number in
        /// brackets, so a missing or repeated slot fails the test.
        /// </summary>
        static Info_Dev Node(int slot) => ZalmeRex.Devices.Single(d => d.DeviceType == DevType.RTEX_Slave && d.Name.StartsWith($"[{slot}]"));
        static Info_Axis_RTEX Servo(int id) => (Info_Axis_RTEX)ZalmeRex.Devices[0].Motion[id];

        /// <summary>
        /// RTEX servo axes refuse motion while the servo is off, as the failure test shows with
        /// -62, so moving tests switch it on first.
        /// </summary>
        static Info_Axis_RTEX ServoOn(int id)
        {
            var axis = Servo(id);
            axis.IsServoOn = true;
            return axis;
        }

        [Fact]
        public void LoadListsTheBoardItsNodesAxesAndIoAndReadsTheVersion()
        {
            var dev = Load();

            // the loader names the board after the first RTEX row of the module list
            Assert.Equal(new[] { "[0] WELREDEX-LX521 (RTEX)", "[4] RTEX_NM", "[5] RTEX_NM", "[6] RTEX_NM", "[7] RTEX_NM" }, ZalmeRex.Devices.Select(d => d.Name));
            Assert.Equal(0, dev.ID);
            Assert.Same(dev, ZalmeRex.Device);
            Assert.IsType<Info_Mot_RTEX>(dev.Motion);
            Assert.Equal(new[] { 0, 1, 2, 3 }, dev.Motion.axisList.Select(a => a.ID));
            Assert.Equal(4, dev.Motion.AxisCount);
            // Loading also makes the board's axis 0 the current axis.
            Assert.Same(dev.Motion[0], Axes.Axis);

            var servoNode = Node(5);
            // A slave node keeps a parent reference to the board object that loaded it.
            Assert.Same(dev, ((Info_Dev_NEMO)servoNode).parent);
            Assert.IsType<Info_Mot_RTEX_Pulse>(servoNode.Motion);
            Assert.Equal(("[0] Servo", 2), (servoNode.Motion.Name, servoNode.Motion.axisList.Count));
            Assert.Equal((32, 0), (servoNode.diList.Single().chCount, servoNode.diList[0].chOffset));
            var io = Node(6);
            Assert.False(io.HasMotion);
            // On the I/O node, DO starts at offset 32, matching DO 32-63. DI starts at 0.
            Assert.Equal((32, 0, 32, 32), (io.diList.Single().chCount, io.diList[0].chOffset, io.doList.Single().chCount, io.doList[0].chOffset));
            var mixed = Node(7);
            Assert.Equal((16, 16, 8, 4), (mixed.diList.Single().chCount, mixed.doList.Single().chCount, mixed.aiList.Single().chCount, mixed.aoList.Single().chCount));

            Assert.Equal("2.1.0.0", dev.ver_Fw);
            Assert.Equal(SupportDevFunction.MultiCoreCPU | SupportDevFunction.SystemReset | SupportDevFunction.Support_FWUpdate, dev.supportDevFunction);
        }

        [Fact]
        public void SelectingANodeAndAnAxisSwitchesAndRaisesTheEvents()
        {
            // Hands the loaded board and the slot 4 node to the shared NemoJobs check.
            NemoJobs.SelectNodeAndAxis(Load(), Node(4));
        }

        [Fact]
        public void NodeServoAxesMoveTheirNodesAxesAndNotTheBoards()
        {
            Load();
            Info_Axis axis4 = Node(4).Motion[0], axis5 = Node(5).Motion[1];
            axis4.IsServoOn = axis5.IsServoOn = true;
            Assert.True(axis4.SxMove(700, 1));
            Assert.True(axis5.SxMoveTo(-333, 1));
            double position = 0;
            // Queries the driver directly for board 0, slot 4, axis 0, bypassing the axis objects,
            // to show where each move actually went.
            Assert.Equal(0, RTEX.SafeNativeMethods.PmStGetPosition(0, 4, 0, 0, ref position));
            Assert.Equal(700, position);
            Assert.Equal(0, RTEX.SafeNativeMethods.PmStGetPosition(0, 5, 1, 0, ref position));
            Assert.Equal(-333, position);
            // The board's own servos 0 and 1 stay at 0, so node axes do not drive the board axes
            // with the same number.
            Assert.Equal((0.0, 0.0), (Servo(0).CommandPosition, Servo(1).CommandPosition));
            NemoJobs.PulseWorkSpeedIsItsOwn(Node(4).Motion[1], Servo(1));
        }

        [Fact]
        public void APulseNodeJogsAndKeepsItsHomeSetup()
        {
            Load();
            // The lambda lets the shared job set the home escape value on board 0, slot 4 through
            // the native call.
            NemoJobs.PulseNodeJogsAndKeepsItsHomeSetup(Node(4).Motion, esc => RTEX.SafeNativeMethods.PmHomeSetConfig(0, 4, 1, 0, 0, 0, esc, 0));
        }

        [Fact]
        public void ServoAxisSettingsAreWrittenAndReadBack()
        {
            Load();
            var axis = Servo(1);

            axis.UnitDistance = 0.5;
            axis.UnitSpeed = 2;
            axis.SpeedMode = 2; axis.WorkSpeed = 2000; axis.Accel = 8000; axis.Decel = 4000; axis.InitSpeed = 10; axis.End = 5;
            // Zeroing the first five entries ensures the values below come from GetSpeedPattern
            // and not from the setters.
            Array.Clear(axis.axisSpeed, 0, 5);
            axis.GetSpeedPattern();
            Assert.Equal(new[] { 2000.0, 8000, 4000, 10, 5 }, axis.axisSpeed.Take(5));
            axis.GetSpeedPattern_T();   // the same pattern with acceleration times
            // Here the times are in seconds: 2000 / 8000 = 0.25 s to accelerate and 2000 / 4000 =
            // 0.5 s to decelerate.
            Assert.Equal(new[] { 2000.0, 0.25, 0.5, 10, 5 }, axis.axisSpeed.Take(5));

            axis.EL_N_Logic = 1; axis.ORG_Logic = 1; axis.EL_StopMode = 1; axis.Inposition_Enable = 1;
            axis.SoftLimit_N = -100; axis.SoftLimit_P = 500; axis.SoftLimit_Enable = 1;
            axis.IsServoOn = true;
            axis.Mode_Control = 2; axis.Torque_VelocityLimit = 300; axis.Torque_Limit_N = 50; axis.Torque_Limit_P = 60;
            axis.Torque_Limit_Enable = 1; axis.Mode_Absolute = 1; axis.Velocity = 123;
            axis.Torque = 12.9;                         // sent as 12, read back as a double

            Assert.Equal((0.5, 2.0, 2), (axis.UnitDistance, axis.UnitSpeed, axis.SpeedMode));
            Assert.Equal((1, 1, 1, 1), (axis.EL_N_Logic, axis.ORG_Logic, axis.EL_StopMode, axis.Inposition_Enable));
            Assert.Equal((-100.0, 500.0, 1), (axis.SoftLimit_N, axis.SoftLimit_P, axis.SoftLimit_Enable));
            Assert.True(axis.IsServoOn);
            // Switching the servo on sets the bit at Nemo.IoST_S.SVON in MioState.
            Assert.NotEqual(0, axis.MioState & 1 << (int)Nemo.IoST_S.SVON);
            Assert.Equal((2, 300, 50, 60), (axis.Mode_Control, axis.Torque_VelocityLimit, axis.Torque_Limit_N, axis.Torque_Limit_P));
            // CommState is expected to read 1 once the servo is on.
            Assert.Equal((1, 1, 12.0, 123, 1), (axis.Torque_Limit_Enable, axis.Mode_Absolute, axis.Torque, axis.Velocity, axis.CommState));

            axis.SxMove(100, 1);
            axis.SetABSHome();
            // SetABSHome makes the current position the zero, so the 100 just moved reads back as
            // 0.
            Assert.Equal(0, axis.CommandPosition);
        }

        [Fact]
        public void SingleAxisMovesJogAndStopUpdatePositionsAndState()
        {
            Load();
            var axis = ServoOn(0);

            Assert.True(axis.SxMoveStart(1000));
            // WaitWhile takes SxIsBusy as a method group and polls until the move ends.
            Machine.WaitWhile(axis.SxIsBusy);
            Assert.Equal((1000.0, 1000.0, 0), (axis.CommandPosition, axis.FeedbackPosition, axis.MotorState));
            axis.UnitDistance = 0.5;
            // 1000 units at 0.5 units per count is 2000 counts.
            Assert.Equal(2000, axis.CommandCount);

            Assert.True(axis.SxMove(-250, 1));
            // SxMove is relative and SxMoveTo is absolute: 1000 - 250 = 750, then straight to 100.
            Assert.Equal(750, axis.CommandPosition);
            Assert.True(axis.SxMoveTo(100, 1));
            Assert.Equal(100, axis.CommandPosition);
            Assert.True(axis.SxMoveToStart(300));
            Machine.WaitWhile(axis.SxIsBusy);
            Assert.Equal(300, axis.CommandPosition);

            Assert.True(axis.SxVMoveStart(-1));         // -1: minus
            // The jog runs minus at the default speed, so CommandSpeed reads -10000 and MotorState
            // 2.
            Assert.Equal((true, 2, -10000.0), (axis.SxIsBusy(), axis.MotorState, axis.CommandSpeed));
            Thread.Sleep(30);
            Assert.True(axis.SxStop(0));
            double stopped = axis.CommandPosition;
            Thread.Sleep(20);
            // The jog ran negative from 300 for 30 ms, so it stopped below 300. It holds still
            // over the next 20 ms.
            Assert.True(stopped < 300);
            Assert.Equal((stopped, false), (axis.CommandPosition, axis.SxIsBusy()));

            axis.WorkSpeed = 1000;
            Assert.True(axis.SxMoveStart(100000));
            // A running move reports MotorState 1 and the current WorkSpeed. Changing WorkSpeed
            // takes effect only through OverrideSpeed.
            Assert.Equal((1, 1000.0), (axis.MotorState, axis.CommandSpeed));
            axis.WorkSpeed = 4000;
            Assert.True(axis.OverrideSpeed());
            Assert.Equal(4000, axis.CommandSpeed, 6);
            Assert.True(axis.SxStopEmg());
            Assert.False(axis.SxIsBusy());

            axis.CommandPosition = 3;
            axis.FeedbackPosition = 7;
            // Feedback 7 at UnitDistance 0.5 is 7 / 0.5 = 14 counts, set separately from the
            // command position 3.
            Assert.Equal((3.0, 7.0, 14), (axis.CommandPosition, axis.FeedbackPosition, axis.FeedbackCount));
        }

        [Fact]
        public void HomingUsesItsSettingsAndEndsAtZeroWithSuccess()
        {
            Load();
            NemoJobs.HomingEndsAtZero(ServoOn(2));
        }

        [Fact]
        public void MultiAxisInterpolatedAndMasterSlaveMotion()
        {
            var mot = Load().Motion;
            for (int i = 0; i < 4; i++) ServoOn(i);
            var pair = new[] { 0, 1 };
            // Rounds to 6 decimals so positions reached along arcs compare exactly with whole
            // numbers.
            Func<(double, double)> xy = () => (Math.Round(Servo(0).CommandPosition, 6), Math.Round(Servo(1).CommandPosition, 6));

            // Axis 1 moves -2000 while axis 0 moves +1000. The move to (0,0) below brings both
            // back before the jogs.
            Assert.True(mot.MxMoveStart(2, pair, new[] { 1000.0, -2000 }));
            Assert.True(mot.MxIsBusy(2, pair));
            Machine.WaitWhile(() => mot.MxIsBusy(2, pair));
            Assert.Equal((1000, -2000), xy());
            Assert.True(mot.MxMoveToStart(2, pair, new[] { 0.0, 0 }));
            Machine.WaitWhile(() => mot.MxIsBusy(2, pair));
            Assert.True(mot.MxVMoveStart(2, pair, new[] { 1, -1 }));
            Thread.Sleep(20);
            Assert.True(mot.MxStop(2, pair));
            Assert.False(mot.MxIsBusy(2, pair));
            Assert.True(Servo(0).CommandPosition > 0 && Servo(1).CommandPosition < 0);

            int e = 0;
            Assert.True(mot.IxMapAxes(0, 0b11, 0, ref e));
            // Unlike the pulse test, this passes 1 as the third argument, with work speed 5000 and
            // rates of 50000.
            Assert.True(mot.IxSetSpeedPattern(0, 1, 1, 5000, 50000, 50000, 0, 0, ref e));
            Assert.True(mot.IxLineToStart(0, new[] { 600.0, 800 }, ref e));
            Assert.True(mot.IxIsBusy(0, ref e));
            // The lambda uses its own error variable x, so polling does not overwrite e.
            Machine.WaitWhile(() => { int x = 0; return mot.IxIsBusy(0, ref x); });
            Assert.Equal((600, 800), xy());
            Assert.True(mot.IxLineTo(0, new[] { 0.0, 0 }, ref e));
            Assert.True(mot.IxLine(0, new[] { 300.0, 400 }, ref e));
            Assert.Equal((300, 400), xy());
            // The centre is offset (-300,0) from (300,400), which puts it at (0,400). A clockwise
            // 90° turn from angle 0 ends at (0,100).
            Assert.True(mot.IxArcA(0, -300, 0, -90, ref e));                // a clockwise quarter turn about (0, 400)
            Assert.Equal((0, 100), xy());
            Assert.True(mot.IxArcPTo(0, 0, 0, 100, 0, 0, ref e));           // clockwise about (0, 0) to (100, 0)
            Assert.Equal((100, 0), xy());
            // From (100,0) through (0,100) to (-100,0) is the upper half of the radius-100 circle
            // about (0,0).
            Assert.True(mot.IxArc3PTo(0, new[] { 0.0, 100 }, new[] { -100.0, 0 }, 0, ref e));
            Assert.Equal((-100, 0), xy());
            Assert.True(mot.IxArcPStart(0, 100, 0, 200, 0, 1, ref e));      // half a turn back to (100, 0)
            // The emergency stop ends the arc before it finishes, so the group is idle at once.
            Assert.True(mot.IxStopEmg(0, ref e));
            Assert.False(mot.IxIsBusy(0, ref e));
            Assert.True(mot.IxUnMapAxes(0, ref e));
            // Once group 0 is unmapped, interpolated moves on it fail.
            Assert.False(mot.IxLine(0, new[] { 1.0, 1 }, ref e));

            var slave = Servo(3);
            // Setting the master ID alone makes Enable read 1. The slave follows in the same
            // direction, 250 for 250.
            slave.MasterSlave_MasterAxisID = 2;
            Assert.Equal((1, 2), (slave.MasterSlave_Enable, slave.MasterSlave_MasterAxisID));
            Servo(2).SxMove(250, 1);
            Assert.Equal(250, slave.CommandPosition);
            slave.MasterSlave_Enable = 0;
            Servo(2).SxMove(-250, 1);
            // With the slave disabled, the master's -250 leaves the slave at 250.
            Assert.Equal((0, 250.0), (slave.MasterSlave_Enable, slave.CommandPosition));
        }

        [Fact]
        public void IxSpeedCacheOverloadsAgreeWithTheExplicitOnes()
        {
            NemoJobs.IxSpeedCacheAgrees(Load().Motion);
        }

        [Fact]
        public void ListMotionQueuesTheListsMovesAndRunsThemInTurn()
        {
            // Mask 0b1 puts board axis 0, already switched on, into the list.
            NemoJobs.ListMotionRunsInTurn(Load(), ServoOn(0), 0b1);
        }

        [Fact]
        public void NodeIoThroughTheChannelsAndZalmeRex()
        {
            Load();
            int e = 0;
            var io = Node(6);
            // DO list offset 32, so chList[3] is DO 35, which is wired to DI 3.
            var do35 = (ChInfo_DO)io.doList[0].chList[3];
            var di3 = (ChInfo_DI)io.diList[0].chList[3];
            do35.State = true;
            Assert.Equal((true, true), (do35.State, di3.State));
            di3.Logic = true;
            // Inverting the DI logic makes the still-high input read false.
            Assert.Equal((true, false), (di3.Logic, di3.State));
            // DO 36 is wired to DI 4 by the same 32-channel shift.
            Assert.True(ZalmeRex.DoPutOne(io.Index, 6, 36, true, ref e));
            Assert.True(ZalmeRex.DiGetOne(io.Index, 6, 4, ref e));
            // Four channels from DO 40 land on DI 8-11, so the pattern 0b1010 reads back on both
            // sides.
            Assert.True(ZalmeRex.DoPutMulti(io.Index, 6, 40, 4, 0b1010, ref e));
            Assert.Equal((0b1010UL, 0b1010UL), (ZalmeRex.DoGetMulti(io.Index, 6, 40, 4, ref e), ZalmeRex.DiGetMulti(io.Index, 6, 8, 4, ref e)));

            var mixed = Node(7);
            var pin0 = (ChInfo_DO)mixed.doList[0].chList[0];
            Assert.Equal(0, pin0.DioMode);
            // Pin 0 starts in DioMode 0. Setting 1 lets it drive an output, and pin 8 then reads
            // it.
            pin0.DioMode = 1;
            pin0.State = true;
            Assert.Equal((1, true), (pin0.DioMode, pin0.State));
            Assert.True(((ChInfo_DI)mixed.diList[0].chList[8]).State);    // pin 8 reads pin 0

            var ao1 = (ChInfo_AO)mixed.aoList[0].chList[1];
            var ai1 = (ChInfo_AI)mixed.aiList[0].chList[1];
            ao1.AoVolt = 3.25;
            // AO 1 feeds AI 1, so the volts written read back to 6 decimals. AO 2 and AI 2 below
            // pair the same way.
            Assert.Equal(3.25, ai1.AiValue, 6);
            ZalmeRex.SetAoVolt(mixed.Index, 2, -1.5, ref e);
            Assert.Equal(-1.5, ZalmeRex.GetAiValue(mixed.Index, 2), 6);
            ao1.AoDigit = 65535;                        // full scale: +10 V
            Assert.Equal(10, ai1.AiValue, 6);
            ai1.AiRangeMode = 3;                        // 0-5 V
            // With range mode 3, the same full-scale input reads 5.0, the top of the range.
            Assert.Equal((3, 5.0), (ai1.AiRangeMode, ai1.AiValue));
        }

        [Fact]
        public void EmergencyResetsAndUnloadControlTheBoard()
        {
            var dev = Load();
            var axis = ServoOn(0);
            var out32 = (ChInfo_DO)Node(6).doList[0].chList[0];

            Assert.True(axis.SxMoveStart(100000));
            dev.Emergency = true;
            Assert.True(dev.Emergency);
            Assert.False(axis.SxIsBusy());
            // The emergency stops the move, sets MioState bit 0 and turns the servo off.
            // ResetAlarm clears bit 0 before the servo is switched on again.
            Assert.Equal((1, false), (axis.MioState & 1, axis.IsServoOn));     // the drive tripped
            dev.Emergency = false;
            Assert.False(dev.Emergency);
            axis.ResetAlarm();
            axis.IsServoOn = true;
            Assert.Equal(0, axis.MioState & 1);
            Assert.True(axis.SxMove(10, 1));

            Assert.True(dev.ResetDevice());
            Assert.Equal(0, axis.CommandPosition);
            out32.State = true;
            Assert.True(dev.ResetComm());
            // ResetComm switches node DO 32 back off.
            Assert.False(out32.State);
            axis.IsServoOn = true;
            Assert.True(dev.ResetFW());
            // ResetFW leaves the servo off again, so it was switched on just before to show the
            // change.
            Assert.False(axis.IsServoOn);
            Assert.True(dev.UnloadDevice());
            Assert.False(axis.SxMove(10, 1));
        }

        [Fact]
        public void FirmwareParametersAndNodeInfo()
        {
            var dev = Load();
            iFwControl fw = dev;
            int value = 0;
            var frame = new uint[] { 1, 2, 3, 4 };

            // iFwControl and iParamControl are reached through the board object itself.
            Assert.Equal(0, fw.AdvFwUpdateMode(1));
            Assert.Equal(0, fw.AdvFwGetSystemState(ref value));
            Assert.Equal(1, value);
            Assert.Equal(0, fw.AdvFwDnFrame(0, frame, 4));
            Assert.Equal(0, fw.AdvFwDnFrameVerify(0, frame, 4));
            // Changing the last frame word makes verification return a non-zero result.
            Assert.NotEqual(0, fw.AdvFwDnFrameVerify(0, new uint[] { 1, 2, 3, 5 }, 4));
            Assert.Equal(0, fw.AdvFwSetFwuBit(0, 1));
            Assert.Equal(0, fw.AdvFwGetFwuBit(1, ref value));
            Assert.Equal(1, value);                     // the board answers the request
            fw.AdvFwSetBootFlag(3);
            fw.AdvFwGetBootFlag(ref value);
            // The boot flag written as 3 reads back as 3.
            Assert.Equal(3, value);

            iParamControl param = dev;
            Assert.Equal(0, param.SetParam(2, 17, 1234));
            Assert.Equal(0, param.GetParam(2, 17, ref value));
            Assert.Equal(1234, value);

            var info = new Nemo.SlaveInfo();
            Assert.Equal(0, dev.GnGetNodeInfo(7, ref info));
            // Node 7 reports slave type 1 with 3 modules. A board servo's own node info reports
            // slave type 0.
            Assert.Equal((1, 3), ((int)info.nSlaveType, (int)info.nNumModule));
            Assert.Equal(new ushort[] { 2, 3, 4 }, info.ModuleType.Take(3));
            Assert.Equal(0, Servo(1).GnGetNodeInfo(ref info));
            Assert.Equal(0, info.nSlaveType);
        }

        [Fact]
        public void AFailingDriverCallIsLoggedAndLeavesTheCachedValue()
        {
            var dev = Load();
            var axis = Servo(0);
            int e = 0;

            // With the servo off, the move fails with -62, logged under SxMove, and the position
            // stays 0.
            Assert.False(axis.SxMove(100, 1));                              // servo off
            Assert.Equal((-62, "SxMove", 0.0), (Log.lastErrorLog.errorCode, Log.lastErrorLog.function, axis.CommandPosition));
            var node = Node(7);
            Assert.False(ZalmeRex.DoPutOne(node.Index, 7, 2, true, ref e));  // DIO pin 2 is an input
            // The write to input pin 2 fails with -1050 and leaves the pin reading false.
            Assert.Equal((-1050, "DioPutOne", false), (e, Log.lastErrorLog.function, ZalmeRex.DoGetOne(node.Index, 7, 2, ref e)));

            axis.Torque = 25;
            axis.UnitDistance = 2.5;
            Assert.True(dev.UnloadDevice());
            // After unload, setting the property fails with -1168. UnitDistance and Torque keep
            // the values cached before the unload.
            axis.UnitDistance = 7;
            Assert.Equal((-1168, "CfgSetUnitDist"), (Log.lastErrorLog.errorCode, Log.lastErrorLog.function));
            Assert.Equal((2.5, 25.0), (axis.UnitDistance, axis.Torque));
        }

        [Fact]
        public void RTEXLoadsOnlyWhenItsBoardIsListedAndSkipsUnknownBoards()
        {
            const string unknown = @"Win32_PnPEntity | DeviceID=PCI\VEN_5032&DEV_0599&SUBSYS_A5995032&REV_01\4&1A2B3C4D&0&0060 | Description=Unknown board";
            const string lx520 = @"Win32_PnPEntity | DeviceID=PCI\VEN_5032&DEV_0520&SUBSYS_A5205032&REV_01\4&1A2B3C4D&0&0028 | Description=WELREDEX LX520";
            const string driver = "Win32_SystemDriver | Name=RTEX | State=Running";
            try
            {
                // With only the unknown row and the driver row in the device list, no RTEX board
                // is found, so the load fails and the list stays empty.
                Machine.UseDeviceList(unknown, driver);
                Machine.Reset();
                Assert.False(ZalmeRex.DeviceLoad(DevType.RTEX));
                Assert.Empty(ZalmeRex.Devices);

                // Adding the lx520 row lets the load succeed with the board and its four nodes,
                // and the platform info reports the driver as installed.
                Machine.UseDeviceList(unknown, lx520, driver);
                Machine.Reset();
                Assert.True(ZalmeRex.DeviceLoad(DevType.RTEX));
                Assert.Equal(5, ZalmeRex.Devices.Count);
                Assert.True(PlatformInfo.t.dicPlatform[DevType.RTEX].IsDriverInstalled);
            }
            finally
            {
                // Runs in finally so that the device list is replaced with null even when an
                // assertion above fails.
                Machine.UseDeviceList(null);
            }
        }
    }
}
