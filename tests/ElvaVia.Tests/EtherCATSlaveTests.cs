/*
 * Tests the slave axes of the second board in the device list, whose drives are run through their
 * process data and SDOs. Every test starts with Load, which resets Machine, installs a device
 * list, runs ZalmeRex.DeviceLoad and returns the second board, so the shared static state in
 * Machine and ZalmeRex starts from the same point each time. Axis finds a slave axis by its ID.
 * WaitFor polls ReadInPDO until a condition holds, because a drive answers through its InPDO
 * rather than at once. The last test runs the first test again in a child process to check how
 * that process exits.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using ElvaVia.EtherCAT;
using ElvaVia.IO;
using Xunit;
using static ElvaVia.Item;

namespace ElvaVia.Tests
{
    /// <summary>
    /// The CiA 402 slave drives of the EtherCAT stand-in (stubs/ecat): a PC with an LX550 (net 0)
    /// and an LX551 (net 1) whose net holds a DI module and the drives EMS (axis 0), ETS-MC02P
    /// (axes 1, 2), ETS-OHT (axes 3, 4) and CMC (axes 5 to 10). The library runs them through
    /// their process data (control word, mode, target / status word, actual position) and SDOs.
    /// </summary>
    public class EtherCATSlaveTests
    {
        /// <summary>
        /// Each line is a record of the form class | key=value | ...; Load passes these three
        /// records, plus any extra ones, to Machine.UseDeviceList so that DeviceLoad finds both
        /// boards and a running driver.
        /// </summary>
        const string Lx550 = "Win32_PnPEntity | DeviceID=PCI\\VEN_5032&DEV_055F&SUBSYS_A55F5032&REV_01\\4&1A2B3C4D&0&0010 | Description=WELREDEX LX550";
        const string Lx551 = "Win32_PnPEntity | DeviceID=PCI\\VEN_5032&DEV_0550&SUBSYS_A5505032&REV_01\\4&1A2B3C4D&0&0018 | Description=WELREDEX LX551";
        const string EcatDriver = "Win32_SystemDriver | Name=EcatMaster | State=Running";

        /// <summary>Loads the PC with both boards (and any other lines) and returns the LX551.</summary>
        static Info_Dev_EtherCAT Load(DevType type = DevType.EtherCAT, params string[] more)
        {
            // Reset comes before the list is installed, so the load below never mixes with devices
            // or axis state left by an earlier test.
            Machine.Reset();
            Machine.UseDeviceList(new[] { Lx550, Lx551, EcatDriver }.Concat(more).ToArray());
            // The finally block puts the device list back to null even when DeviceLoad fails or
            // the assertion throws. EtherCATTests.Load installs no list of its own and depends on
            // this.
            try { Assert.True(ZalmeRex.DeviceLoad(type)); }
            finally { Machine.UseDeviceList(null); }
            // Single throws if the board is missing or loaded twice, and the cast throws if it was
            // loaded as another device class. The lookup is by name, not by position, because the
            // test at the end of this class shows that position and net number can differ.
            return (Info_Dev_EtherCAT)ZalmeRex.Devices.Single(d => d.Name == "[1] WELREDEX-LX551");
        }

        /// <summary>
        /// The axis is looked up by ID, not by its index in axisList, so a reordered list still
        /// finds the right axis.
        /// </summary>
        static Info_Axis_EtherCAT_Slave Axis(Info_Dev dev, int id) => (Info_Axis_EtherCAT_Slave)dev.Motion.axisList.Single(a => a.ID == id);

        /// <summary>Reads the drive's InPDO until done holds, as a caller's monitor loop does.</summary>
        static void WaitFor(Info_Axis_EtherCAT_Slave ax, Func<bool> done) => Machine.WaitUntil(() => { ax.ReadInPDO(); return done(); });

        /// <summary>
        /// Returns only after the drive reports the servo on. For a slave axis the state comes back
        /// through the drive's InPDO, so the check polls instead of asserting right away.
        /// </summary>
        static Info_Axis_EtherCAT_Slave ServoOn(Info_Dev dev, int id)
        {
            var ax = Axis(dev, id);
            ax.IsServoOn = true;
            WaitFor(ax, () => ax.IsServoOn);
            return ax;
        }

        [Fact]
        public void EachDriveTypeLoadsAsSlaveAxesOfTheSecondBoard()
        {
            var dev = Load();
            Assert.Equal(new[] { "[0] WELREDEX-LX550", "[1] WELREDEX-LX551" }, ZalmeRex.Devices.Select(d => d.Name));
            // The first board keeps its own axes 0 to 2, and the second board's axis IDs start
            // again at 0.
            Assert.Equal(new[] { 0, 1, 2 }, ZalmeRex.Devices[0].Motion.axisList.Select(a => a.ID));
            Assert.Equal(1, dev.ID);
            // Five slaves: the DI module and four drives. The six CMC axes belong to a single
            // drive and count as one slave.
            Assert.Equal(5, dev.slaveCount);

            var axes = dev.Motion.axisList;
            Assert.Equal(Enumerable.Range(0, 11), axes.Select(a => a.ID));
            Assert.All(axes, a => Assert.IsType<Info_Axis_EtherCAT_Slave>(a));
            var t = new[] { ServoType.EMS, ServoType.ETS_MC02P, ServoType.ETS_MC02P, ServoType.ETS_OHT, ServoType.ETS_OHT };
            Assert.Equal(t.Concat(Enumerable.Repeat(ServoType.CMC, 6)), axes.Select(a => a.info.servoType));
            // Every axis of one drive carries that drive's address. For example, axes 1 and 2 both
            // use 0x3EB, and all six ServoType.CMC axes use 0x3ED.
            Assert.Equal(new ushort[] { 0x3EA, 0x3EB, 0x3EB, 0x3EC, 0x3EC }.Concat(Enumerable.Repeat((ushort)0x3ED, 6)), axes.Select(a => a.info.physAddr));
            // IndexOnSlave counts from 0 inside each drive, so axes 5 to 10 of the ServoType.CMC
            // drive become 0 to 5.
            Assert.Equal(new[] { 0, 0, 1, 0, 1, 0, 1, 2, 3, 4, 5 }, axes.Select(a => a.IndexOnSlave));
            // The last DI module in the list belongs to the ServoType.CMC drive and is named after
            // its address and type.
            Assert.Equal("[03ED]  CMC", dev.diList.Last().parentName);

            // Each drive took the start-up control word (shutdown, profile position mode).
            foreach (Info_Axis_EtherCAT_Slave ax in axes)
            {
                // Under CiA 402, a status word masked with 0x6F equal to 0x21 is the
                // ready-to-switch-on state, which shows that the shutdown command took effect.
                WaitFor(ax, () => (ax.inPDO.Status_Word & 0x6F) == 0x21);
                // A mode display of 1 is profile position mode under CiA 402.
                Assert.Equal(1, (int)ax.inPDO.Modes_of_Operation_Display);
                Assert.False(ax.IsServoOn);
            }
        }

        [Fact]
        public void ServoOnMovesStopsAndPositionResetGoThroughEachDrivesProcessData()
        {
            var dev = Load();
            // One axis of each drive type is picked, including axes that are not a drive's first
            // one, so commands must be routed by IndexOnSlave.
            foreach (int id in new[] { 0, 2, 3, 7 })                     // EMS, MC02P (2nd axis), OHT, CMC (3rd axis)
            {
                var ax = ServoOn(dev, id);
                // The SVON bit of MioState is checked only for drive types other than
                // ServoType.CMC.
                if (ax.info.servoType != ServoType.CMC)
                    Assert.Equal(1, ax.MioState >> (int)MioState_S_Ecat.SVON & 1);

                Assert.True(ax.SxMove(1000, 1));
                Assert.Equal(1000, ax.FeedbackPosition);                // a blocking move returns at its target
                // The move returned at its target, but the wait still covers the busy flag
                // clearing in the status word.
                WaitFor(ax, () => ax.FeedbackPosition == 1000 && !ax.SxIsBusy());
                Assert.True(ax.SxMoveTo(-500, 1));
                Assert.Equal(-500, ax.FeedbackPosition);
                WaitFor(ax, () => ax.FeedbackPosition == -500 && !ax.SxIsBusy());
                Assert.Equal(-500, ax.CommandPosition);
                // A relative start: -500 + 200 gives -300. The absolute start on the next step
                // goes to 50.
                Assert.True(ax.SxMoveStart(200));
                WaitFor(ax, () => ax.FeedbackPosition == -300 && !ax.SxIsBusy());
                Assert.True(ax.SxMoveToStart(50));
                WaitFor(ax, () => ax.FeedbackPosition == 50 && !ax.SxIsBusy());

                ax.WorkSpeed = 2000;                                    // profile velocity 0x6081
                Assert.True(ax.SxVMoveStart(1));
                // Waits until motion is seen past the start at 50, so that the stop below halts a
                // moving axis.
                WaitFor(ax, () => ax.SxIsBusy() && ax.FeedbackPosition > 60);
                Assert.True(ax.SxStop(0));
                WaitFor(ax, () => !ax.SxIsBusy());
                // After the stop, the position must not change across a 20 ms pause and a fresh
                // InPDO read.
                double stopped = ax.FeedbackPosition;
                System.Threading.Thread.Sleep(20);
                ax.ReadInPDO();
                Assert.Equal(stopped, ax.FeedbackPosition);

                ax.FeedbackPosition = 0;                                // position reset, bit 11
                WaitFor(ax, () => ax.FeedbackPosition == 0);
                Assert.True(ax.SxMove(100, 1));
                WaitFor(ax, () => ax.FeedbackPosition == 100 && !ax.SxIsBusy());
                // A CommandPosition write also resets the feedback, here from 100 back to 0.
                ax.CommandPosition = 0;                                 // the next reset raises bit 11 again
                WaitFor(ax, () => ax.FeedbackPosition == 0);

                ax.IsServoOn = false;
                WaitFor(ax, () => !ax.IsServoOn);
                // With the servo off, the move's result is ignored; what counts is that the
                // position stays at 0.
                ax.SxMove(100, 1);
                System.Threading.Thread.Sleep(20);
                ax.ReadInPDO();
                Assert.Equal(0, ax.FeedbackPosition);
            }
        }

        [Fact]
        public void HomingRunsToTheHomeSwitchAndReportsDoneOrError()
        {
            var dev = Load();
            var ax = ServoOn(dev, 4);                                   // second axis of the OHT
            Assert.True(ax.SxMove(500, 1));
            WaitFor(ax, () => ax.FeedbackPosition == 500 && !ax.SxIsBusy());

            ax.Home_Mode = 17; ax.Home_Offset = 25;
            ax.axisHomeWorkSpeed[0] = 50000; ax.axisHomeWorkSpeed[1] = 5000; ax.axisHomeAccSpeed[0] = 500000;
            ax.SetHomeSpeed();
            // SetHomeSpeed copies the search speed into appHomeWorkSpeed[0], and the mode and
            // offset read back as set.
            Assert.Equal(new[] { 17.0, 25, 50000 }, new[] { ax.Home_Mode, ax.Home_Offset, ax.appHomeWorkSpeed[0] });
            ax.HomeMoveStart(0);
            // Waits for homing to start first, so the success flag of 0 seen next belongs to the
            // running homing and not to a stale state.
            WaitFor(ax, () => ax.HomeIsBusy == 1);
            Assert.Equal(0, ax.HomeSuccess);
            WaitFor(ax, () => ax.HomeIsBusy == 0);
            Assert.Equal(1, ax.HomeSuccess);
            Assert.Equal(25, ax.FeedbackPosition);                      // the home offset

            Assert.True(ax.SxMove(300, 1));                             // back to profile position mode
            // A relative 300 from the home offset of 25 gives 325.
            WaitFor(ax, () => ax.FeedbackPosition == 325 && !ax.SxIsBusy());
            ax.axisHomeWorkSpeed[0] = 0;                                // no search speed: homing error
            ax.SetHomeSpeed();
            // The blocking HomeMove returns when homing ends, here on an error.
            ax.HomeMove(0, 1);
            // Under CiA 402, mode 6 is homing and status word bit 13 is a homing error. The axis
            // stays at 325 with neither success nor busy set.
            WaitFor(ax, () => ax.inPDO.Modes_of_Operation_Display == 6 && (ax.inPDO.Status_Word >> 13 & 1) == 1);
            Assert.Equal(0, ax.HomeSuccess);
            Assert.Equal(0, ax.HomeIsBusy);
            Assert.Equal(325, ax.FeedbackPosition);
        }

        [Fact]
        public void SlaveInterpolationIsAllowedForTheAxesOfOneMC02P()
        {
            var dev = Load();
            // Makes the second board the current device before the selection checks.
            ZalmeRex.Device = dev;
            int err = 0;
            dev.Motion.GetIxSlaveInfo(ref err);                         // nothing selected
            // With no axis selected, GetIxSlaveInfo reports -81000 and the axes count as not the
            // same type.
            Assert.Equal((-81000, false), (err, dev.Motion.IsSameType));

            err = 0;
            // The chained assignment selects both axes of the one drive.
            Axis(dev, 1).isSelected = Axis(dev, 2).isSelected = true;   // both axes of the MC02P
            dev.Motion.GetIxSlaveInfo(ref err);
            Assert.Equal((0, true, true, true, true), (err, dev.Motion.IsIxSlave, dev.Motion.IsSameType, dev.Motion.IsSameModule, dev.Motion.CanIx));
            Axis(dev, 0).isSelected = true;                             // the EMS is another module
            // err was still 0 from the call above. Adding an axis of another drive brings back
            // -81000 and makes interpolation impossible.
            dev.Motion.GetIxSlaveInfo(ref err);
            Assert.Equal((-81000, false), (err, dev.Motion.CanIx));
        }

        [Fact]
        public void TheCmcOutputsAreSetOneByOneWithoutClearingEachOther()
        {
            // Exactly one DO module of type EtherCAT_CMC exists; Single throws otherwise.
            var outputs = Load().doList.Single(io => io.devType == DevType.EtherCAT_CMC);
            ChInfo_DO out0 = (ChInfo_DO)outputs.chList[0], out1 = (ChInfo_DO)outputs.chList[1];
            Assert.False(out1.State);
            out0.State = true;
            // Setting out1 must keep out0 on. The next step turns out0 off and checks that out1
            // stays on.
            out1.State = true;
            Assert.Equal((true, true), (out0.State, out1.State));
            out0.State = false;
            Assert.Equal((false, true), (out0.State, out1.State));
        }

        [Fact]
        public void SettingsAreKeptByTheDriveAndReadBackOnAxisSelection()
        {
            var dev = Load();
            var mc = ServoOn(dev, 2);                                   // second axis of the float drive MC02P
            var ems = Axis(dev, 0);

            // Selecting an axis reads every slave axis's settings from its drive.
            Axes.Axis = ems;
            // These are the drive's own defaults, read into mc even though the selection was ems.
            Assert.Equal(new[] { 100000.0, 1000000, 1000000, 0, 1000000 }, mc.axisSpeed.Take(5));   // [4]: max profile velocity 0x607F
            Assert.Equal(new[] { -1000000.0, 1000000, 1 }, new[] { mc.SoftLimit_N, mc.SoftLimit_P, mc.UnitDistance });
            Assert.Equal(new[] { 20000.0, 2000, 1000000 }, new[] { mc.axisHomeWorkSpeed[0], mc.axisHomeWorkSpeed[1], mc.axisHomeAccSpeed[0] });
            Assert.Equal(100000.0, ems.axisSpeed[0]);

            mc.UnitDistance = 0.5; mc.UnitSpeed = 2;
            mc.Alarm_Logic = 1; mc.EL_N_Logic = 1; mc.EZ_Logic = 1; mc.ORG_Logic = 1;
            mc.Input_Mode = 2; mc.Input_IsReverse = 1; mc.Output_Mode = 3;
            mc.Home_Mode = 35; mc.Home_Offset = 12.5;
            mc.SoftLimit_N = -300; mc.SoftLimit_P = 800; mc.SoftLimit_Enable = 1;
            mc.axisSpeedMode = 2; mc.axisSpeed[0] = 5000; mc.axisSpeed[1] = 60000; mc.axisSpeed[2] = 70000;
            mc.SetSpeedPattern();
            mc.axisHomeWorkSpeed[0] = 3000; mc.axisHomeWorkSpeed[1] = 300; mc.axisHomeAccSpeed[0] = 30000;
            mc.SetHomeSpeed();
            ems.Home_Mode = 19; ems.axisSpeed[0] = 7000;
            ems.SetSpeedPattern();

            // Clearing the local speed array first shows that the values asserted below are read
            // from the drive, not left over from the writes.
            Array.Clear(mc.axisSpeed, 0, 3);
            // Selecting mc reads all of its settings back. The ems values checked next show that
            // one axis's writes do not reach another drive.
            Axes.Axis = mc;
            Assert.Equal(new[] { 5000.0, 60000, 70000 }, mc.axisSpeed.Take(3));
            Assert.Equal(2, mc.axisSpeedMode);
            Assert.Equal(new[] { 0.5, 2, -300, 800, 12.5 }, new[] { mc.UnitDistance, mc.UnitSpeed, mc.SoftLimit_N, mc.SoftLimit_P, mc.Home_Offset });
            Assert.Equal(new[] { 1, 1, 1, 1, 2, 1, 3, 35, 1 }, new[] { mc.Alarm_Logic, mc.EL_N_Logic, mc.EZ_Logic, mc.ORG_Logic,
                mc.Input_Mode, mc.Input_IsReverse, mc.Output_Mode, mc.Home_Mode, mc.SoftLimit_Enable });
            Assert.Equal(new[] { 3000.0, 300, 30000 }, new[] { mc.axisHomeWorkSpeed[0], mc.axisHomeWorkSpeed[1], mc.axisHomeAccSpeed[0] });
            Assert.Equal(19, ems.Home_Mode);
            Assert.Equal(7000.0, ems.axisSpeed[0]);

            // The drive keeps its target inside the enabled soft limits.
            Assert.True(mc.SxMoveTo(2000, 1));
            // SoftLimit_Enable is 1, so the target of 2000 stops at SoftLimit_P, 800.
            WaitFor(mc, () => mc.FeedbackPosition == 800 && !mc.SxIsBusy());
        }

        [Fact]
        public void EmergencyStopAndAlarmResetWorkBesideOtherPlatformsDevices()
        {
            // Loading every platform puts the pulse boards first, so the LX551's index is not its net.
            var dev = Load(DevType.ALL,
                "Win32_PnPEntity | DeviceID=PCI\\VEN_5032&DEV_0508&SUBSYS_A5085032&REV_01\\4&1A2B3C4D&0&0008 | Description=WELREDEX LX508",
                "Win32_SystemDriver | Name=CmmPulse | State=Running");
            // Guards the condition this test is built on: the board's net number (ID) and its
            // place in Devices (Index) differ.
            Assert.NotEqual(dev.ID, dev.Index);
            var ax = ServoOn(dev, 1);                                   // first axis of the MC02P
            // A high speed, so that the end of travel is reached quickly in the run-away move
            // below.
            ax.WorkSpeed = 10000000;

            Assert.True(ax.SxVMoveStart(1));
            WaitFor(ax, () => ax.SxIsBusy() && ax.FeedbackPosition > 1000);
            Assert.True(ax.SxStopEmg());
            // The emergency stop leaves no error code on the axis.
            Assert.Equal(0, ax.errorCode);
            WaitFor(ax, () => !ax.SxIsBusy());
            double stopped = ax.FeedbackPosition;
            System.Threading.Thread.Sleep(20);
            ax.ReadInPDO();
            Assert.Equal(stopped, ax.FeedbackPosition);

            // Running past the end of travel faults the drive; the alarm reset clears it.
            Assert.True(ax.SxVMoveStart(1));
            WaitFor(ax, () => (ax.MioState >> (int)MioState_S_Ecat.ALM & 1) == 1);
            Assert.False(ax.IsServoOn);
            // The drive stops at 1000000, the same value its positive soft limit reads in the
            // settings test.
            Assert.Equal(1000000, ax.FeedbackPosition);
            ax.ResetAlarm();
            // ResetAlarm clears the ALM bit and also brings the servo back on.
            WaitFor(ax, () => (ax.MioState >> (int)MioState_S_Ecat.ALM & 1) == 0 && ax.IsServoOn);
            Assert.True(ax.SxMove(-5000, 1));
            // A relative move of -5000 from 1000000 gives 995000, which shows the drive moves
            // again after the reset.
            WaitFor(ax, () => ax.FeedbackPosition == 995000 && !ax.SxIsBusy());
        }

        /// <summary>
        /// A process that loaded the LX551 (whose drives a bus thread answers) exits with 0 and
        /// leaves no crash file: here the first test of this class, run on its own in a folder.
        /// </summary>
        [Fact]
        public void AProcessThatLoadedTheLX551ExitsCleanly()
        {
            // A unique folder, so that crash files from other runs cannot match the check at the
            // end.
            string dir = Path.Combine(Path.GetTempPath(), "elvavia-exit-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            // Starts the current host executable again with this test assembly and a -method
            // filter, so it runs only the first test of this class.
            var start = new ProcessStartInfo(Process.GetCurrentProcess().MainModule.FileName,
                $"\"{typeof(Machine).Assembly.Location}\" -method {typeof(EtherCATSlaveTests).FullName}.{nameof(EachDriveTypeLoadsAsSlaveAxesOfTheSecondBoard)}")
            { UseShellExecute = false, WorkingDirectory = dir, RedirectStandardOutput = true };
            using (var p = Process.Start(start))
            {
                // Standard output is read to the end before WaitForExit, so a full pipe cannot
                // block the child process.
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                // This is the runner's summary line for exactly one passing test.
                Assert.Contains("Total: 1, Errors: 0, Failed: 0", output);
                Assert.Equal(0, p.ExitCode);
            }
            Assert.Empty(Directory.GetFiles(dir, "mono_crash.*"));
            // The folder is deleted only when every assertion passed.
            Directory.Delete(dir, true);
        }
    }
}
