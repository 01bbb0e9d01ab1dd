/*
 * Drives the MLink3 device classes end to end. Each test calls Load to reset Machine and load
 * board 1 with its three nodes, then acts on servo axes, pulse axes or I/O channels through
 * properties and ZalmeRex calls and reads the results back. Node and Servo look things up in
 * ZalmeRex.Devices and only work after Load; pulse axes are reached through Node(4).Motion.
 * Besides the shared motion and I/O checks, this board is tested for 1D and 2D position
 * correction, parameters and library logging. The device list that Machine reports is swapped only
 * in the last test, and finally undoes it.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using ElvaVia.IO;
using Xunit;
using Nemo = ElvaVia.NEMO_Def.SafeNativeMethods;

namespace ElvaVia.Tests
{
    /// <summary>
    /// The MLink3 jobs on the stand-in LX530 board (stubs/nemo): board ID 1 with servo axes 0-3, a
    /// pulse node at slot 4 (pulse axes 0, 1), an I/O node at slot 5 (DO 0-31, DI 32-63 wired to
    /// DO 0-31) and one at slot 6 (DIO pins 0-15, an indexer, AI 0-7 reading AO 0-3).
    /// </summary>
    public class MLink3Tests
    {
        /// <summary>
        /// Resetting before each load keeps the tests independent of one another. The board comes
        /// first in Devices, ahead of its nodes.
        /// </summary>
        static Info_Dev_MLink3 Load()
        {
            Machine.Reset();
            Assert.True(ZalmeRex.DeviceLoad(DevType.MLink3));
            return (Info_Dev_MLink3)ZalmeRex.Devices[0];
        }

        /// <summary>
        /// The "[slot]" prefix of Name picks the node; Single throws when no node or more than one
        /// node matches.
        /// </summary>
        static Info_Dev Node(int slot) => ZalmeRex.Devices.Single(d => d.DeviceType == DevType.MLink3_Slave && d.Name.StartsWith($"[{slot}]"));
        static Info_Axis_MLink3 Servo(int id) => (Info_Axis_MLink3)ZalmeRex.Devices[0].Motion[id];

        /// <summary>
        /// Moves need the servo on; with it off, SxMove fails, as the failing-call test shows.
        /// </summary>
        static Info_Axis_MLink3 ServoOn(int id)
        {
            var axis = Servo(id);
            axis.IsServoOn = true;
            return axis;
        }

        [Fact]
        public void LoadListsTheBoardItsNodesAxesAndIoAndReadsTheVersion()
        {
            var dev = Load();

            // This board carries ID 1, so its name begins "[1]" and the native calls below pass 1
            // as the board.
            Assert.Equal(new[] { "[1] WELREDEX-LX530 (MLink3)", "[4] MLink3_NM", "[5] MLink3_NM", "[6] MLink3_NM" }, ZalmeRex.Devices.Select(d => d.Name));
            Assert.Equal(1, dev.ID);
            // Loading makes the board the current device and its axis 0 the current axis.
            Assert.Same(dev, ZalmeRex.Device);
            Assert.Equal(new[] { 0, 1, 2, 3 }, dev.Motion.axisList.Select(a => a.ID));
            Assert.Equal(4, dev.Motion.AxisCount);
            Assert.Same(dev.Motion[0], Axes.Axis);

            var pulse = Node(4).Motion;
            Assert.IsType<Info_Mot_MLink3_Pulse>(pulse);
            Assert.Equal(new[] { 0, 1 }, pulse.axisList.Select(a => a.ID));
            // Each pulse axis knows its node's slot.
            Assert.All(pulse.axisList, a => Assert.Equal(4, ((Info_Axis_MLink3_Pulse)a).NodeID));

            var io = Node(5);
            // Outputs start at channel 0 and inputs at 32, in line with DI 32-63.
            Assert.Equal((32, 0, 32, 32), (io.doList.Single().chCount, io.doList[0].chOffset, io.diList.Single().chCount, io.diList[0].chOffset));
            var mixed = Node(6);   // the indexer between the DIO and the AIN takes no channels
            // The 16 DIO pins are listed as both inputs and outputs.
            Assert.Equal((16, 16, 8, 4), (mixed.diList.Single().chCount, mixed.doList.Single().chCount, mixed.aiList.Single().chCount, mixed.aoList.Single().chCount));

            Assert.Equal("1.2.3.4", dev.ver_Fw);
            // Unlike MLink2, whose motion functions are Torque alone, this board must report at
            // least 2D correction and master-slave.
            Assert.True(dev.supportMotionFunction.HasFlag(SupportMotionFunction.Corr_2d | SupportMotionFunction.MasterSlave));
            Assert.True(dev.supportDevFunction.HasFlag(SupportDevFunction.FwReset | SupportDevFunction.CommReset | SupportDevFunction.Emergency));
        }

        [Fact]
        public void SelectingANodeAndAnAxisSwitchesAndRaisesTheEvents()
        {
            NemoJobs.SelectNodeAndAxis(Load(), Node(4));
        }

        [Fact]
        public void APulseAxisWorkSpeedIsItsOwn()
        {
            Load();
            NemoJobs.PulseWorkSpeedIsItsOwn(Node(4).Motion[1], Servo(1));
        }

        [Fact]
        public void APulseNodeJogsAndKeepsItsHomeSetup()
        {
            Load();
            // The lambda writes the esc value into node 4's home configuration through the native
            // call, here on board 1.
            NemoJobs.PulseNodeJogsAndKeepsItsHomeSetup(Node(4).Motion, esc => MLink3.SafeNativeMethods.PmHomeSetConfig(1, 4, 1, 0, 0, 0, esc, 0));
        }

        [Fact]
        public void ServoAxisSettingsAreWrittenAndReadBack()
        {
            Load();
            var axis = Servo(1);

            axis.UnitDistance = 0.5;
            axis.UnitSpeed = 2;
            axis.SpeedMode = 2; axis.WorkSpeed = 2000; axis.Accel = 8000; axis.Decel = 4000; axis.InitSpeed = 10; axis.End = 5;
            // Clearing first proves that GetSpeedPattern refills the array from the axis.
            Array.Clear(axis.axisSpeed, 0, 5);
            axis.GetSpeedPattern();
            Assert.Equal(new[] { 2000.0, 8000, 4000, 10, 5 }, axis.axisSpeed.Take(5));
            axis.GetSpeedPattern_T();   // the same pattern with acceleration times
            // 2000 / 8000 = 0.25 s and 2000 / 4000 = 0.5 s; the initial speed and end value pass
            // through.
            Assert.Equal(new[] { 2000.0, 0.25, 0.5, 10, 5 }, axis.axisSpeed.Take(5));

            axis.EL_N_Logic = 1; axis.ORG_Logic = 1; axis.EL_StopMode = 1; axis.Inposition_Enable = 1;
            axis.SoftLimit_N = -100; axis.SoftLimit_P = 500; axis.SoftLimit_Enable = 1;
            axis.IsServoOn = true;
            // Mode_Control 2 goes with the torque settings: a velocity limit, negative and
            // positive torque limits and their enable, then a torque of 40.
            axis.Mode_Control = 2; axis.Torque_VelocityLimit = 300; axis.Torque_Limit_N = 50; axis.Torque_Limit_P = 60;
            axis.Torque_Limit_Enable = 1; axis.Mode_Absolute = 1; axis.Torque = 40; axis.Velocity = 123;

            Assert.Equal((0.5, 2.0, 2), (axis.UnitDistance, axis.UnitSpeed, axis.SpeedMode));
            Assert.Equal((1, 1, 1, 1), (axis.EL_N_Logic, axis.ORG_Logic, axis.EL_StopMode, axis.Inposition_Enable));
            Assert.Equal((-100.0, 500.0, 1), (axis.SoftLimit_N, axis.SoftLimit_P, axis.SoftLimit_Enable));
            Assert.True(axis.IsServoOn);
            // The servo-on state shows as the SVON bit of MioState.
            Assert.NotEqual(0, axis.MioState & 1 << (int)Nemo.IoST_S.SVON);
            Assert.Equal((2, 300, 50, 60), (axis.Mode_Control, axis.Torque_VelocityLimit, axis.Torque_Limit_N, axis.Torque_Limit_P));
            Assert.Equal((1, 1, 40.0, 123), (axis.Torque_Limit_Enable, axis.Mode_Absolute, axis.Torque, axis.Velocity));
        }

        [Fact]
        public void SingleAxisMovesJogAndStopUpdatePositionsAndState()
        {
            Load();
            var axis = ServoOn(0);

            // SxMoveStart returns at once, so the test waits on SxIsBusy. Afterwards command and
            // feedback agree and MotorState is 0.
            Assert.True(axis.SxMoveStart(1000));
            Machine.WaitWhile(axis.SxIsBusy);
            Assert.Equal((1000.0, 1000.0, 0), (axis.CommandPosition, axis.FeedbackPosition, axis.MotorState));
            // Halving UnitDistance doubles the counts for the same position: 1000 / 0.5 = 2000.
            axis.UnitDistance = 0.5;
            Assert.Equal(2000, axis.CommandCount);

            // These blocking forms finish before returning: relative 1000 - 250 = 750, then
            // absolute 100, then the Start form to 300 followed by a wait.
            Assert.True(axis.SxMove(-250, 1));
            Assert.Equal(750, axis.CommandPosition);
            Assert.True(axis.SxMoveTo(100, 1));
            Assert.Equal(100, axis.CommandPosition);
            Assert.True(axis.SxMoveToStart(300));
            Machine.WaitWhile(axis.SxIsBusy);
            Assert.Equal(300, axis.CommandPosition);

            // Jogging in direction 1 runs at 10000 and sets MotorState 2.
            Assert.True(axis.SxVMoveStart(1));
            Assert.Equal((true, 2, 10000.0), (axis.SxIsBusy(), axis.MotorState, axis.CommandSpeed));
            Thread.Sleep(30);
            Assert.True(axis.SxStop(0));
            // The position read after the stop is read again 20 ms later to show that the axis
            // came to rest.
            double stopped = axis.CommandPosition;
            Thread.Sleep(20);
            Assert.True(stopped > 300);
            Assert.Equal((stopped, false), (axis.CommandPosition, axis.SxIsBusy()));

            axis.WorkSpeed = 1000;
            // A far target keeps the axis moving at 1000 with MotorState 1 until OverrideSpeed
            // applies the new WorkSpeed of 4000. SxStopEmg ends the move at once.
            Assert.True(axis.SxMoveStart(100000));
            Assert.Equal((1, 1000.0), (axis.MotorState, axis.CommandSpeed));
            axis.WorkSpeed = 4000;
            Assert.True(axis.OverrideSpeed());
            Assert.Equal(4000, axis.CommandSpeed, 6);
            Assert.True(axis.SxStopEmg());
            Assert.False(axis.SxIsBusy());

            // Command and feedback positions can be overwritten independently.
            axis.CommandPosition = 3;
            axis.FeedbackPosition = 7;
            Assert.Equal((3.0, 7.0), (axis.CommandPosition, axis.FeedbackPosition));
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
            // Axes 0 and 1 are used for the pair and the group, and 2 and 3 for master and slave,
            // so all four are switched on.
            for (int i = 0; i < 4; i++) ServoOn(i);
            var pair = new[] { 0, 1 };
            // Positions are rounded to 6 places so floating-point error from the arcs does not
            // break equality.
            Func<(double, double)> xy = () => (Math.Round(Servo(0).CommandPosition, 6), Math.Round(Servo(1).CommandPosition, 6));

            Assert.True(mot.MxMoveStart(2, pair, new[] { 1000.0, -2000 }));
            Assert.True(mot.MxIsBusy(2, pair));
            Machine.WaitWhile(() => mot.MxIsBusy(2, pair));
            Assert.Equal((1000, -2000), xy());
            Assert.True(mot.MxMoveToStart(2, pair, new[] { 0.0, 0 }));
            Machine.WaitWhile(() => mot.MxIsBusy(2, pair));
            // Direction 1 for axis 0 and 0 for axis 1 make them part in opposite directions, as
            // the sign check shows.
            Assert.True(mot.MxVMoveStart(2, pair, new[] { 1, 0 }));
            Thread.Sleep(20);
            Assert.True(mot.MxStop(2, pair));
            Assert.False(mot.MxIsBusy(2, pair));
            Assert.True(Servo(0).CommandPosition > 0 && Servo(1).CommandPosition < 0);

            int e = 0;
            // Group 0 gets axes 0 and 1 from mask 0b11. The speed pattern sets a vector speed of
            // 5000 for the group.
            Assert.True(mot.IxMapAxes(0, 0b11, 0, ref e));
            Assert.True(mot.IxSetSpeedPattern(0, 1, 1, 5000, 50000, 50000, 0, 0, ref e));
            // The To forms are absolute; IxLine and IxArcA move relative to the current point.
            Assert.True(mot.IxLineToStart(0, new[] { 600.0, 800 }, ref e));
            Assert.True(mot.IxIsBusy(0, ref e));
            Machine.WaitWhile(() => { int x = 0; return mot.IxIsBusy(0, ref x); });
            Assert.Equal((600, 800), xy());
            Assert.True(mot.IxLineTo(0, new[] { 0.0, 0 }, ref e));
            Assert.True(mot.IxLine(0, new[] { 300.0, 400 }, ref e));
            Assert.Equal((300, 400), xy());
            Assert.True(mot.IxArcA(0, -300, 0, -90, ref e));                // a clockwise quarter turn about (0, 400)
            // Seen from (0, 400), the start (300, 400) lies at (300, 0). Turning it -90 degrees
            // gives (0, -300), so the axes end at (0, 100).
            Assert.Equal((0, 100), xy());
            Assert.True(mot.IxArcPTo(0, 0, 0, 100, 0, 0, ref e));           // clockwise about (0, 0) to (100, 0)
            Assert.Equal((100, 0), xy());
            // The three-point arc goes from (100, 0) through (0, 100) to (-100, 0), half a circle
            // of radius 100.
            Assert.True(mot.IxArc3PTo(0, new[] { 0.0, 100 }, new[] { -100.0, 0 }, 0, ref e));
            Assert.Equal((-100, 0), xy());
            // After unmapping, an Ix call on group 0 fails.
            Assert.True(mot.IxUnMapAxes(0, ref e));
            Assert.False(mot.IxLine(0, new[] { 1.0, 1 }, ref e));

            var slave = Servo(3);
            // Naming the master also turns MasterSlave_Enable on.
            slave.MasterSlave_MasterAxisID = 2;
            Assert.Equal((1, 2), (slave.MasterSlave_Enable, slave.MasterSlave_MasterAxisID));
            Servo(2).SxMove(250, 1);
            // While linked, the slave takes the master's 250 move. After it is unlinked, the
            // master's -250 move leaves the slave at 250.
            Assert.Equal(250, slave.CommandPosition);
            slave.MasterSlave_Enable = 0;
            Servo(2).SxMove(-250, 1);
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
            NemoJobs.ListMotionRunsInTurn(Load(), ServoOn(0), 0b1);
        }

        [Fact]
        public void NodeIoThroughTheChannelsAndZalmeRex()
        {
            Load();
            int e = 0;
            var outs = Node(5);
            // Index 3 is DO 3 in the output list and DI 35 in the input list, wired together.
            var do3 = (ChInfo_DO)outs.doList[0].chList[3];
            var di35 = (ChInfo_DI)outs.diList[0].chList[3];
            do3.State = true;
            Assert.Equal((true, true), (do3.State, di35.State));
            // Logic true inverts DI 35, so it reads false while DO 3 stays on.
            di35.Logic = true;
            Assert.Equal((true, false), (di35.Logic, di35.State));
            Assert.True(ZalmeRex.DoPutOne(outs.Index, 5, 4, true, ref e));
            Assert.True(ZalmeRex.DiGetOne(outs.Index, 5, 36, ref e));
            // Writing 0b1010 to DO 8-11 sets 9 and 11, and DI 40-43 return the same pattern.
            Assert.True(ZalmeRex.DoPutMulti(outs.Index, 5, 8, 4, 0b1010, ref e));
            Assert.Equal((0b1010UL, 0b1010UL), (ZalmeRex.DoGetMulti(outs.Index, 5, 8, 4, ref e), ZalmeRex.DiGetMulti(outs.Index, 5, 40, 4, ref e)));

            var mixed = Node(6);
            var pin0 = (ChInfo_DO)mixed.doList[0].chList[0];
            // DIO pins load in mode 0, in which a put fails; mode 1 makes pin 0 drivable.
            Assert.Equal(0, pin0.DioMode);
            pin0.DioMode = 1;
            pin0.State = true;
            Assert.Equal((1, true), (pin0.DioMode, pin0.State));
            Assert.True(((ChInfo_DI)mixed.diList[0].chList[8]).State);    // pin 8 reads pin 0

            var ao1 = (ChInfo_AO)mixed.aoList[0].chList[1];
            var ai1 = (ChInfo_AI)mixed.aiList[0].chList[1];
            // AO channel 1 drives AI channel 1, so 3.25 V reads back as 3.25.
            ao1.AoVolt = 3.25;
            Assert.Equal(3.25, ai1.AiValue, 6);
            ai1.AiRangeMode = 3;                        // 0-5 V
            // 7 V exceeds the 0-5 V range, so the input reads 5.
            ao1.AoVolt = 7;
            Assert.Equal((3, 5.0), (ai1.AiRangeMode, ai1.AiValue));
        }

        [Fact]
        public void PositionCorrection1DAnd2DIsSetReadBackAndEnabled()
        {
            Load();
            int e = 0;
            double cmd = 0, motor = 0;
            var x0 = ServoOn(0);
            string file = Path.Combine(Path.GetTempPath(), "elvavia-mlink3-corr.txt");

            // Axis 0 gets a two-point table, 0 to 0 and 100 to 101, which is enabled and read
            // back. Reading it back checks the size, the second point and the enable flag.
            Assert.True(ZalmeRex.PosCorr_SetTableSize(0, 0, 2, ref e));
            Assert.True(ZalmeRex.SxCfg_PosCorr_SetTableData(0, 0, 0, 0, 0, ref e));
            Assert.True(ZalmeRex.SxCfg_PosCorr_SetTableData(0, 0, 1, 100, 101, ref e));
            Assert.True(ZalmeRex.SxCfg_PosCorr_SetEnable(0, 0, true, ref e));
            Assert.True(ZalmeRex.SxCfg_PosCorr_GetTableData(0, 0, 1, ref cmd, ref motor, ref e));
            Assert.Equal((2, 100.0, 101.0, true), (ZalmeRex.SxCfg_PosCorr_GetTableSize(0, 0, ref e), cmd, motor, ZalmeRex.SxCfg_PosCorr_GetEnable(0, 0, ref e)));
            x0.SxMoveTo(50, 1);
            // At 50 the table interpolates 50 + 50 × (101 - 100) / 100 = 50.5, while
            // CommandPosition_preCorr keeps the requested 50.
            Assert.Equal((50.5, 50.0), (x0.CommandPosition, x0.CommandPosition_preCorr));
            // The file holds a '#' line and then one command-motor pair per line. The point 100 to
            // 102 makes the same 50 read 51 without a new move.
            File.WriteAllText(file, "# command motor\n0 0\n100 102\n");
            Assert.True(ZalmeRex.SxCfg_PosCorr_SetTableFromFile(0, 0, file, ref e));
            Assert.Equal(51, x0.CommandPosition);
            // Clearing the table empties it, disables it and returns the position to the
            // uncorrected 50.
            Assert.True(ZalmeRex.SxCfg_PosCorr_ClearTable(0, 0, ref e));
            Assert.Equal((0, false, 50.0), (ZalmeRex.SxCfg_PosCorr_GetTableSize(0, 0, ref e), ZalmeRex.SxCfg_PosCorr_GetEnable(0, 0, ref e), x0.CommandPosition));

            // axis 2 is corrected by the cell that the positions of axes 0 (column) and 1 (row) pick
            var header = new Nemo.TEcmPC2DHeader { AxisX = 0, AxisY = 1, NumRows = 2, NumCols = 2, PitchX = 100, PitchY = 100 };
            // The header is compared as a whole struct after a write and read-back.
            var back = new Nemo.TEcmPC2DHeader();
            Assert.True(ZalmeRex.SxCfg_PosCorr2D_SetTableHeader(0, 2, header, ref e));
            Assert.True(ZalmeRex.SxCfg_PosCorr2D_GetTableHeader(0, 2, ref back, ref e));
            Assert.Equal(header, back);
            // The cell at row 1, column 0 gets an offset of 0.25.
            Assert.True(ZalmeRex.SxCfg_PosCorr2D_SetTableData(0, 2, 1, 0, 0.25f, ref e));
            Assert.Equal(0.25f, ZalmeRex.SxCfg_PosCorr2D_GetTableData(0, 2, 1, 0, ref e));
            Assert.True(ZalmeRex.SxCfg_PosCorr2D_SetEnable(0, 2, true, ref e));
            Assert.True(ZalmeRex.SxCfg_PosCorr2D_GetEnable(0, 2, ref e));
            // Axis 0 at 0 picks column 0 and axis 1 at 100 picks row 1 with a pitch of 100. So
            // axis 2, itself at 0, reads 0.25.
            x0.SxMoveTo(0, 1);
            ServoOn(1).SxMoveTo(100, 1);
            Assert.Equal(0.25, Servo(2).CommandPosition);
            // The first line is the header, followed by one line per row. Row "0.5 0" puts 0.5 in
            // the same cell, and the table is enabled again after the load.
            File.WriteAllText(file, "0 1 2 2 0 0 100 100\n0 0\n0.5 0\n");
            Assert.True(ZalmeRex.SxCfg_PosCorr2D_SetTableFromFile(0, 2, file, ref e));
            Assert.True(ZalmeRex.SxCfg_PosCorr2D_SetEnable(0, 2, true, ref e));
            Assert.Equal(0.5, Servo(2).CommandPosition);
            // Resetting the 2D table disables it, and axis 2 returns to 0.
            Assert.True(ZalmeRex.SxCfg_PosCorr2D_Reset(0, 2, ref e));
            Assert.Equal((false, 0.0), (ZalmeRex.SxCfg_PosCorr2D_GetEnable(0, 2, ref e), Servo(2).CommandPosition));
        }

        [Fact]
        public void EmergencyResetsAndUnloadControlTheBoard()
        {
            var dev = Load();
            var axis = ServoOn(0);
            var out0 = (ChInfo_DO)Node(5).doList[0].chList[0];

            Assert.True(axis.SxMoveStart(100000));
            // The long move is still running when Emergency is raised, which stops it and trips
            // the drive.
            dev.Emergency = true;
            Assert.True(dev.Emergency);
            Assert.False(axis.SxIsBusy());
            Assert.Equal((1, false), (axis.MioState & 1, axis.IsServoOn));     // the drive tripped
            dev.Emergency = false;
            Assert.False(dev.Emergency);
            // The alarm must be reset and the servo switched on again before the axis will move.
            axis.ResetAlarm();
            axis.IsServoOn = true;
            Assert.Equal(0, axis.MioState & 1);
            Assert.True(axis.SxMove(10, 1));

            // ResetDevice zeroes positions, ResetComm clears outputs and ResetFW turns the servo
            // off. After UnloadDevice, moves fail.
            Assert.True(dev.ResetDevice());
            Assert.Equal(0, axis.CommandPosition);
            out0.State = true;
            Assert.True(dev.ResetComm());
            Assert.False(out0.State);
            axis.IsServoOn = true;
            Assert.True(dev.ResetFW());
            Assert.False(axis.IsServoOn);
            Assert.True(dev.UnloadDevice());
            Assert.False(axis.SxMove(10, 1));
        }

        [Fact]
        public void FirmwareParametersLibraryLogAndNodeInfo()
        {
            var dev = Load();
            iFwControl fw = dev;
            int value = 0;
            var frame = new uint[] { 1, 2, 3, 4 };

            // Firmware calls return 0 on success.
            Assert.Equal(0, fw.AdvFwUpdateMode(1));
            Assert.Equal(0, fw.AdvFwGetSystemState(ref value));
            Assert.Equal(1, value);
            Assert.Equal(0, fw.AdvFwDnFrame(0, frame, 4));
            Assert.Equal(0, fw.AdvFwDnFrameVerify(0, frame, 4));
            // A frame whose last word differs fails verification.
            Assert.NotEqual(0, fw.AdvFwDnFrameVerify(0, new uint[] { 1, 2, 3, 5 }, 4));
            Assert.Equal(0, fw.AdvFwSetFwuBit(0, 1));
            Assert.Equal(0, fw.AdvFwGetFwuBit(1, ref value));
            Assert.Equal(1, value);                     // the board answers the request
            fw.AdvFwSetBootFlag(3);
            fw.AdvFwGetBootFlag(ref value);
            Assert.Equal(3, value);

            // A parameter written to 2, 17 is read back unchanged.
            iParamControl param = dev;
            Assert.Equal(0, param.SetParam(2, 17, 1234));
            Assert.Equal(0, param.GetParam(2, 17, ref value));
            Assert.Equal(1234, value);

            // The library log level and mode are read back as written.
            dev.LibLogLevel = 3;
            dev.LibLogMode = 2;
            Assert.Equal((3, 2), (dev.LibLogLevel, dev.LibLogMode));

            var info = new Nemo.SlaveInfo();
            // Compared with MLink2's 2, 3, 4, this node's module list has an extra 6 in second
            // place, which the load test's indexer note ties to no channels.
            Assert.Equal(0, dev.GnGetNodeInfo(6, ref info));
            Assert.Equal((1, 3), ((int)info.nSlaveType, (int)info.nNumModule));
            Assert.Equal(new ushort[] { 2, 6, 3, 4 }, info.ModuleType.Take(4));
            // An axis on the board itself reports node type 0.
            Assert.Equal(0, Servo(1).GnGetNodeInfo(ref info));
            Assert.Equal(0, info.nSlaveType);
        }

        [Fact]
        public void PulseAxisSettingsAreWrittenAndReadBack()
        {
            Load();
            // Pulse axes come from node 4's Motion and are cast to the pulse type.
            var axis = (Info_Axis_MLink3_Pulse)Node(4).Motion[1];

            axis.UnitDistance = 0.1; axis.UnitSpeed = 3; axis.MaxSpeed = 50000;
            axis.Filter_Enable = 1; axis.Filter_Enable_Enc = 1; axis.Filter_Enable_PAPB = 1;
            axis.Alarm_Logic = 1; axis.Alarm_StopMode = 1; axis.EL_N_Logic = 1; axis.ORG_Logic = 1; axis.SVON_Logic = 1;
            axis.SoftLimit_N = -5; axis.SoftLimit_P = 5; axis.SoftLimit_Enable = 1;
            axis.RingCounter_Max = 360; axis.RingCounter_Enable = 1;
            axis.Mode_Control = 1; axis.Input_Mode = 2; axis.Input_IsReverse = 1; axis.Output_Mode = 3; axis.Input_Ratio = 4;
            axis.Home_Mode = 2; axis.Home_Direction = 1; axis.Home_EzCount = 1; axis.Home_EscapeDistance = 20; axis.Home_Offset = 1.5;
            axis.Home_PosClrMode = 2;
            // The speed mode is set before the pattern, then the times are written, cleared and
            // read back.
            axis.axisSpeedMode = 1;
            new[] { 800.0, 0.2, 0.4, 10, 90000 }.CopyTo(axis.axisSpeed, 0);
            axis.SetSpeedPattern_T();
            Array.Clear(axis.axisSpeed, 0, 5);
            axis.GetSpeedPattern_T();

            // MaxSpeed is expected to read back 90000, the fifth pattern value written after it,
            // not the 50000 set first.
            Assert.Equal(new[] { 800.0, 0.2, 0.4, 10, 90000 }, axis.axisSpeed.Take(5));
            Assert.Equal((0.1, 3.0, 90000.0), (axis.UnitDistance, axis.UnitSpeed, axis.MaxSpeed));
            Assert.Equal((1, 1, 1), (axis.Filter_Enable, axis.Filter_Enable_Enc, axis.Filter_Enable_PAPB));
            // EL_P_Logic is never set here yet is expected as 1, so writing EL_N_Logic sets both
            // limit logics.
            Assert.Equal((1, 1, 1, 1, 1, 1), (axis.Alarm_Logic, axis.Alarm_StopMode, axis.EL_N_Logic, axis.EL_P_Logic, axis.ORG_Logic, axis.SVON_Logic));
            Assert.Equal((-5.0, 5.0, 1), (axis.SoftLimit_N, axis.SoftLimit_P, axis.SoftLimit_Enable));
            Assert.Equal((360, 1), (axis.RingCounter_Max, axis.RingCounter_Enable));
            Assert.Equal((1, 2, 1, 3, 4.0), (axis.Mode_Control, axis.Input_Mode, axis.Input_IsReverse, axis.Output_Mode, axis.Input_Ratio));
            Assert.Equal((2, 1, 1, 20.0, 1.5, 2), (axis.Home_Mode, axis.Home_Direction, axis.Home_EzCount, axis.Home_EscapeDistance, axis.Home_Offset, axis.Home_PosClrMode));
        }

        [Fact]
        public void PulseAxesMoveHomeAndInterpolate()
        {
            Load();
            var mot = Node(4).Motion;
            var axis = (Info_Axis_MLink3_Pulse)mot[0];
            axis.IsServoOn = true;
            mot[1].IsServoOn = true;
            Assert.True(axis.IsServoOn);

            Assert.True(axis.SxMove(2000, 1));
            Assert.Equal(2000, axis.CommandPosition);
            axis.UnitDistance = 0.5;
            Assert.Equal(4000, axis.CommandCount);
            Assert.True(axis.SxMoveToStart(0));
            Assert.True(axis.SxIsBusy());
            Machine.WaitWhile(axis.SxIsBusy);
            Assert.Equal(0, axis.CommandPosition);
            // Direction 0 jogs negative, so the stopped position is below 0.
            Assert.True(axis.SxVMoveStart(0));
            Thread.Sleep(20);
            Assert.True(axis.SxStop(0));
            Assert.True(axis.CommandPosition < 0);

            // The home speed is written through SetHomeSpeed. HomeIsBusy stays 1 until homing ends
            // with success and position 0.
            axis.axisHomeWorkSpeed[0] = 1000;
            axis.SetHomeSpeed();
            axis.HomeMoveStart(0);
            Assert.Equal(1, axis.HomeIsBusy);
            Machine.WaitWhile(() => axis.HomeIsBusy == 1);
            Assert.Equal((1, 0.0), (axis.HomeSuccess, axis.CommandPosition));

            var both = new[] { 0, 1 };
            // Both pulse axes reach (10, 20) together.
            Assert.True(mot.MxMoveStart(2, both, new[] { 10.0, 20 }));
            Machine.WaitWhile(() => mot.MxIsBusy(2, both));
            Assert.Equal((10.0, 20.0), (mot[0].CommandPosition, mot[1].CommandPosition));
            int e = 0;
            Assert.True(mot.IxMapAxes(0, 0b11, 0, ref e));
            Assert.True(mot.IxSetSpeedPattern(0, 1, 1, 1000, 10000, 10000, 0, 0, ref e));
            // From (10, 20) to (40, 60) is a line of length 50 at a vector speed of 1000.
            Assert.True(mot.IxLineToStart(0, new[] { 40.0, 60 }, ref e));
            Machine.WaitWhile(() => { int x = 0; return mot.IxIsBusy(0, ref x); });
            Assert.Equal((40.0, 60.0), (mot[0].CommandPosition, mot[1].CommandPosition));
        }

        [Fact]
        public void AFailingDriverCallIsLoggedAndLeavesTheCachedValue()
        {
            var dev = Load();
            var axis = Servo(0);
            int e = 0;

            // The move fails with the servo off and is logged with its code and function name,
            // while the cached position stays 0.
            Assert.False(axis.SxMove(100, 1));                              // servo off
            Assert.Equal((-62, "SxMove", 0.0), (Log.lastErrorLog.errorCode, Log.lastErrorLog.function, axis.CommandPosition));
            var node = Node(6);
            Assert.False(ZalmeRex.DoPutOne(node.Index, 6, 2, true, ref e));  // DIO pin 2 is an input
            // The tuple evaluates e before DoGetOne reuses it, and the pin's output stays false.
            Assert.Equal((-1050, "DioPutOne", false), (e, Log.lastErrorLog.function, ZalmeRex.DoGetOne(node.Index, 6, 2, ref e)));

            axis.UnitDistance = 2.5;
            // After unload, writing UnitDistance fails in the driver and is logged, and the cached
            // 2.5 stays.
            Assert.True(dev.UnloadDevice());
            axis.UnitDistance = 7;
            Assert.Equal((-1168, "CfgSetUnitDist"), (Log.lastErrorLog.errorCode, Log.lastErrorLog.function));
            Assert.Equal(2.5, axis.UnitDistance);
        }

        [Fact]
        public void MLink3LoadsOnlyWhenItsBoardIsListedAndSkipsUnknownBoards()
        {
            const string unknown = @"Win32_PnPEntity | DeviceID=PCI\VEN_5032&DEV_0599&SUBSYS_A5995032&REV_01\4&1A2B3C4D&0&0060 | Description=Unknown board";
            const string lx530 = @"Win32_PnPEntity | DeviceID=PCI\VEN_5032&DEV_0530&SUBSYS_A5305032&REV_01\4&1A2B3C4D&0&0020 | Description=WELREDEX LX530";
            const string driver = "Win32_SystemDriver | Name=MLink3 | State=Running";
            try
            {
                // With only an unknown board and the driver listed, the load fails and Devices
                // stays empty.
                Machine.UseDeviceList(unknown, driver);
                Machine.Reset();
                Assert.False(ZalmeRex.DeviceLoad(DevType.MLink3));
                Assert.Empty(ZalmeRex.Devices);

                // Listing this board lets the load find it with its three nodes and record the
                // driver as installed.
                Machine.UseDeviceList(unknown, lx530, driver);
                Machine.Reset();
                Assert.True(ZalmeRex.DeviceLoad(DevType.MLink3));
                Assert.Equal(4, ZalmeRex.Devices.Count);
                Assert.True(PlatformInfo.t.dicPlatform[DevType.MLink3].IsDriverInstalled);
            }
            finally
            {
                // Runs in finally so the list set here does not outlast the test, even when an
                // assert throws.
                Machine.UseDeviceList(null);
            }
        }
    }
}
