/*
 * Runs the cEIP path end to end through the library's public API. Each test starts with
 * Machine.Reset, loads cEIP devices through ZalmeRex.DeviceLoad, then drives devices, axes,
 * digital and analog channels, counters and interpolation groups, and asserts the values the
 * driver returns. Most tests go through OnCeip. It starts the ceSDKDaemon process before the load,
 * because GetInstalledDeviceList marks cEIP installed only when that process is running. The
 * remaining test loads with DevType.ALL, which reaches the cEIP loader without that check.
 * Devices, the selected device, the current axis and the log are static, so tests read them right
 * after their own load.
 */
using System;
using System.Linq;
using System.Threading;
using ElvaVia.IO;
using Xunit;

namespace ElvaVia.Tests
{
    /// <summary>
    /// cEIP nodes through the ceSDK stand-in (stubs/ceip): node 1 with motion, DIO, AI, AO, counter
    /// modules and a CNet master, node 3 with a 2-axis module and a DO module.
    /// </summary>
    public class CeipTests
    {
        /// <summary>Loads the cEIP platform while the ceSDKDaemon stand-in runs, then runs the body.</summary>
        static void OnCeip(Action body)
        {
            Machine.Reset();
            // The daemon must be running before DeviceLoad. Otherwise cEIP is not marked
            // installed, DeviceLoad(DevType.cEIP) records DAEMON_NOT_RUNNING and returns false,
            // and the Assert below fails before the body runs.
            var daemon = Machine.StartDaemon("ceSDKDaemon");
            // The finally stops the daemon even when an assertion in the body throws, so a failing
            // test does not leave the process running for the next one.
            try
            {
                // After loading, DeviceLoad selects Devices[0] through the Device setter. The
                // bodies rely on this when they read ZalmeRex.Device and ZalmeRex.Motion without
                // selecting a device first.
                Assert.True(ZalmeRex.DeviceLoad(DevType.cEIP));
                body();
            }
            finally { Machine.Stop(daemon); }
        }

        /// <summary>
        /// Formats an I/O module as name, offset and channel count. For example, a module named
        /// "[00] ceDI32N(P)" at offset 0 with 16 channels gives "[00] ceDI32N(P) 0+16".
        /// </summary>
        static string Io(DevInfo_IO io) => $"{io.Name} {io.chOffset}+{io.chCount}";

        [Fact]
        public void LoadListsNodesWithModulesAxesAndIo()
        {
            OnCeip(() =>
            {
                var devs = ZalmeRex.Devices;
                // Device order is node 1, then the CNet master attached to node 1, then node 3.
                // The master is a device of its own, with type ceCM01A.
                Assert.Equal(new[] { "[01] ceNM_SE", "[08] ceCM01A", "[03] aNM_SE" }, devs.Select(d => d.Name));
                Assert.Equal(new[] { DevType.cEIP, DevType.ceCM01A, DevType.cEIP }, devs.Select(d => d.DeviceType).ToArray());
                Info_Dev n1 = devs[0], cm = devs[1], n3 = devs[2];

                // Each node's first motion entry is an unnamed summary over all of its axes,
                // followed by one entry per module at consecutive offsets. On node 1 the summary
                // holds 6 axes, made of 4 axes at offset 0 and 2 at offset 4. Node 3 continues the
                // numbering at 6.
                Assert.Equal(new[] { " 0+6", "[01] ceMC04P 0+4", "[02] ceMC02P 4+2" }, n1.motionList.Select(m => $"{m.Name} {m.AxisOffset}+{m.AxisCount}"));
                Assert.Equal(new[] { " 6+2", "[01] aNS-MC02P 6+2" }, n3.motionList.Select(m => $"{m.Name} {m.AxisOffset}+{m.AxisCount}"));
                // Axis IDs are global indexes, so node 1's axes are 0 to 5 and node 3's are 6 and
                // 7.
                Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, n1.Motion.axisList.Select(a => a.ID));
                Assert.All(n3.Motion.axisList, a => Assert.IsType<Info_Axis_cEIP>(a));
                Assert.IsType<Info_Mot_cEIP>(n3.Motion);

                // DI and DO share one channel numbering per node. The DI module holds 0 to 15 and
                // the DO module 16 to 31. The switchable module at 32 to 47 appears in both lists.
                Assert.Equal(new[] { "[02] Digital In 0+6", "[00] ceDI32N(P) 0+16", "[04] ceD16CM 32+16" }, n1.diList.Select(Io));
                Assert.Equal(new[] { "[02] Digital Out 0+6", "[03] ceDO32N(P) 16+16", "[04] ceD16CM 32+16" }, n1.doList.Select(Io));
                Assert.Equal(new[] { "[05] ceAI08A 0+8" }, n1.aiList.Select(Io));
                Assert.Equal(new[] { "[06] ceAO04V(I) 0+4" }, n1.aoList.Select(Io));
                Assert.Equal(new[] { "[07] ceCN02E 0+2" }, n1.cntList.Select(Io));
                // Node 3's motion I/O continues at 6, after node 1's 0 to 5, and its DO module
                // starts at 48, after node 1's last channel 47.
                Assert.Equal(new[] { "[01] Digital In 6+6" }, n3.diList.Select(Io));
                Assert.Equal(new[] { "[01] Digital Out 6+6", "[00] aNS-DO32N(P) 48+8" }, n3.doList.Select(Io));
                // the switchable module appears in both lists, each channel marked by its mode:
                // inputs 32..39, outputs 40..47
                var dirs = Enumerable.Repeat(Item.IoType.DI, 8).Concat(Enumerable.Repeat(Item.IoType.DO, 8));
                // Both lists hold the same 16 channels of the switchable module, so the
                // per-channel direction must match in each.
                Assert.Equal(dirs, n1.diList[2].chList.Select(c => c.IoType));
                Assert.Equal(dirs, n1.doList[2].chList.Select(c => c.IoType));

                // the CNet master: its DI, DIO and DO slaves, the DIO's 32 channels half in, half out;
                // the analog slaves add no DI/DO but the local AI/AO
                Assert.Same(n1, cm.parent);
                // The master numbers its slaves' channels from 0. In the DI list the DI slave
                // holds 0 to 15 and the DIO slave 16 to 31. In the DO list the DIO slave holds 0
                // to 15 and the DO slave 16 to 31.
                Assert.Equal(new[] { "[00] 16-00 (DI) 0+16", "[01] 16-16 (DIO) 16+16" }, cm.diList.Select(Io));
                Assert.Equal(new[] { "[01] 16-16 (DIO) 0+16", "[02] 00-16 (DO) 16+16" }, cm.doList.Select(Io));
                // Local analog modules carry "[--]" in place of a slot number.
                Assert.Equal(new[] { "[--] cnAI08A 0+8" }, cm.aiList.Select(Io));
                Assert.Equal(new[] { "[--] cnAO04V 0+4" }, cm.aoList.Select(Io));
                Assert.False(cm.HasMotion);

                // GetVersion of each node: the firmware version from the node, the supported functions
                Assert.Equal(("1.23.0.0", "2.10.0.0"), (n1.ver_Fw, n3.ver_Fw));
                Assert.All(new[] { n1, n3 }, d => Assert.Equal(SupportDevFunction.DeviceReset, d.supportDevFunction));
                // Both flags must be set together, because Assert.Equal compares the combined enum
                // value.
                Assert.All(new[] { n1, n3 }, d => Assert.Equal(SupportMotionFunction.MPG | SupportMotionFunction.MasterSlave, d.supportMotionFunction));
                // Node 1 is the selection because DeviceLoad picks Devices[0].
                Assert.Same(n1, ZalmeRex.Device);
            });
        }

        [Fact]
        public void LoadAllLoadsCeipWithoutTheDaemonCheck()
        {
            Machine.Reset();
            // No daemon is started here. Instead the device list holds an installed ceEip system
            // driver, so loading with ALL has to succeed without the daemon.
            Machine.UseDeviceList("Win32_SystemDriver | Name=ceEip");
            try
            {
                // For ALL, DeviceLoad calls the cEIP loader without checking IsInstalled, so the
                // same three cEIP devices appear among any others.
                Assert.True(ZalmeRex.DeviceLoad(DevType.ALL));
                Assert.Equal(new[] { "[01] ceNM_SE", "[08] ceCM01A", "[03] aNM_SE" },
                             ZalmeRex.Devices.Where(d => d is Info_Dev_cEIP).Select(d => d.Name));
                // DAEMON_NOT_RUNNING is added only on the single-type path, so an ALL load leaves
                // no cEIP entry in the error list.
                Assert.DoesNotContain(ZalmeRex.devLoadErrorList, e => e.typeName == "cEIP");
            }
            finally { Machine.UseDeviceList(null); }
        }

        [Fact]
        public void SelectSwitchesDeviceAndAxisWithEvents()
        {
            OnCeip(() =>
            {
                int devEvents = 0, axisEvents = 0;
                EventHandler onDev = (s, e) => devEvents++, onAxis = (s, e) => axisEvents++;
                ZalmeRex.deviceNumberChangeEvent += onDev;
                Axes.axisIndexChangeEvent += onAxis;
                try
                {
                    var n3 = ZalmeRex.Devices[2];
                    // Selecting a different device makes node 1 the previous device and raises
                    // deviceNumberChangeEvent once. It also resets the axis to n3.Motion[0], whose
                    // global ID is 6.
                    ZalmeRex.Device = n3;
                    Assert.Equal(1, devEvents);
                    Assert.Same(ZalmeRex.Devices[0], ZalmeRex.Device_prv);
                    Assert.Same(n3.Motion, ZalmeRex.Motion);
                    Assert.Equal(6, Axes.Axis.ID);

                    // Motion[1] of node 3 is global axis 7. The Device setter left Axis_prv null,
                    // so this assignment makes axis 6 the previous axis.
                    Axes.Axis = ZalmeRex.Motion[1];
                    // The axis handler was subscribed before the device change. One event over
                    // both the setter's axis reset and this assignment is what is asserted.
                    Assert.Equal(1, axisEvents);
                    Assert.Equal(7, Axes.Axis.ID);
                    Assert.Equal(6, Axes.Axis_prv.ID);
                }
                finally
                {
                    // The handlers are static, so they are removed in finally to keep them from
                    // counting events in later tests.
                    ZalmeRex.deviceNumberChangeEvent -= onDev;
                    Axes.axisIndexChangeEvent -= onAxis;
                }
            });
        }

        [Fact]
        public void AxisSettingsAreWrittenToTheDriverAndReadBack()
        {
            OnCeip(() =>
            {
                // the same axis 4 through the node's summary module and through its own module
                var a = (Info_Axis_cEIP)ZalmeRex.Motion[4];
                // Settings are written through a and read through b, so the assertions check that
                // both views report the same driver values.
                var b = (Info_Axis_cEIP)ZalmeRex.Device.motionList[2][0];
                Assert.Equal(4, b.ID);

                a.UnitDistance = 0.5;
                a.UnitSpeed = 2;
                a.SpeedMode = 2;
                a.WorkSpeed = 2000;
                a.Accel = 30000;
                a.Decel = 40000;
                a.MaxSpeed = 250000;
                a.Input_Ratio = 2.5;
                a.SoftLimit_N = -100;
                a.SoftLimit_P = 200;
                a.SoftLimit_Enable = 1;
                a.IsServoOn = true;
                // There are 39 integer settings, given by property name.
                var ints = new (string name, int value)[] {
                    ("Output_Mode", 4), ("Input_Mode", 3), ("Input_IsReverse", 1), ("Mode_Control", 2),
                    ("Filter_Enable", 1), ("Filter_Enable_Enc", 1), ("Filter_Enable_PAPB", 1),
                    ("Alarm_Logic", 1), ("Alarm_StopMode", 1), ("CMP_Logic", 1), ("DR_Logic", 1), ("EL_N_Logic", 1),
                    ("EL_StopMode", 1), ("ERC_Logic", 1), ("ERC_Out", 2), ("EZ_Logic", 1), ("Inposition_Enable", 1),
                    ("Inposition_Logic", 1), ("LTC_Logic", 1), ("LTC2_Source", 3), ("ORG_Logic", 1), ("SD_Enable", 1),
                    ("SD_Logic", 1), ("SD_Latch", 1), ("SD_Mode", 1), ("STA_Mode", 1), ("STA_Trigger", 1), ("STP_Mode", 1),
                    ("CLR_Counter", 5), ("CLR_SigType", 2), ("CMP_PWidth", 20), ("ERC_OnTime", 7), ("SVON_Logic", 1),
                    ("Input_IsSpeedCheck", 0), ("Input_SpeedCheckInterval", 80), ("RingCounter_Max", 3600), ("RingCounter_Enable", 1),
                    ("MasterSlave_IsInverse", 1), ("MasterSlave_Enable", 1) };
                // GetProperty returns null for a misspelled name, and SetValue on null then
                // throws, so each name must match a property of Info_Axis_cEIP exactly.
                foreach (var (name, value) in ints) typeof(Info_Axis_cEIP).GetProperty(name).SetValue(a, value);

                // The speed fields of b are refreshed from the driver here, before the comparisons
                // below.
                b.GetSpeedPattern();
                Assert.Equal((2, 2000.0, 30000.0, 40000.0), (b.SpeedMode, b.WorkSpeed, b.Accel, b.Decel));
                // MinSpeed is derived from MaxSpeed: 250000 / 65535 ≈ 3.815.
                Assert.Equal((250000.0, 250000.0 / 65535), (b.MaxSpeed, b.MinSpeed));
                Assert.Equal((0.5, 2.0, 2.5), (b.UnitDistance, b.UnitSpeed, b.Input_Ratio));
                Assert.Equal((1, -100.0, 200.0), (b.SoftLimit_Enable, b.SoftLimit_N, b.SoftLimit_P));
                Assert.True(b.IsServoOn);
                // MasterSlave_IsInverse is left out of the read-back, so 38 of the 39 names are
                // compared.
                foreach (var (name, value) in ints.Where(s => s.name != "MasterSlave_IsInverse"))
                    Assert.True(value == (int)typeof(Info_Axis_cEIP).GetProperty(name).GetValue(b), name);
                // EL_P_Logic was not in the list, yet it reads 1 once EL_N_Logic has been set to
                // 1. MasterSlave_MasterAxisID reads 5 after master-slave was enabled on axis 4.
                Assert.Equal(1, b.EL_P_Logic);
                Assert.Equal(5, b.MasterSlave_MasterAxisID);
            });
        }

        [Fact]
        public void SingleAxisMovesStopsAndReportsItsState()
        {
            OnCeip(() =>
            {
                var ax = ZalmeRex.Motion[0];
                ax.IsServoOn = true;
                // The command count is position divided by unit distance: 1000 / 0.5 = 2000, and
                // later 7 / 0.5 = 14.
                ax.UnitDistance = 0.5;
                // SxMove returns after the move, so the positions are already final. The Start
                // variants return while the axis is still busy.
                Assert.True(ax.SxMove(1000, 1));
                Assert.Equal((1000.0, 1000.0, 2000), (ax.CommandPosition, ax.FeedbackPosition, ax.CommandCount));
                Assert.True(ax.SxMoveTo(-500, 1));
                Assert.Equal(-500, ax.CommandPosition);

                ax.WorkSpeed = 5000;
                // This relative move of 1000, starting from -500, ends at 500.
                Assert.True(ax.SxMoveStart(1000));
                Assert.True(ax.SxIsBusy());
                // MotorState reads 1 during a move, 2 while jogging and 3 while homing, and 0 once
                // the axis stops.
                Assert.Equal(1, ax.MotorState);
                Assert.True(ax.CommandSpeed > 0);
                Machine.WaitWhile(ax.SxIsBusy);
                Assert.Equal((500.0, 0), (ax.CommandPosition, ax.MotorState));
                Assert.True(ax.SxMoveToStart(0));
                Machine.WaitWhile(ax.SxIsBusy);
                Assert.Equal(0, ax.FeedbackPosition);

                Assert.True(ax.SxVMoveStart(1));                       // jog in the minus direction
                Thread.Sleep(50);
                Assert.Equal(2, ax.MotorState);
                // The position does not change 20 ms after SxStop(0), which shows the jog has
                // ended rather than only slowed.
                Assert.True(ax.SxStop(0));
                double stopped = ax.CommandPosition;
                Assert.True(stopped < 0);
                Thread.Sleep(20);
                Assert.Equal(stopped, ax.CommandPosition);
                Assert.False(ax.SxIsBusy());

                Assert.True(ax.SxMoveStart(100000));
                // The emergency stop ends the motion at once, far short of the 100000 target.
                Assert.True(ax.SxStopEmg());
                Assert.False(ax.SxIsBusy());
                Assert.True(ax.CommandPosition < stopped + 100000);

                // with the servo off the command counts on, the encoder stays
                ax.IsServoOn = false;
                double fb = ax.FeedbackPosition;
                Assert.True(ax.SxMove(300, 1));
                Assert.Equal(fb, ax.FeedbackPosition);
                Assert.Equal(0, ax.MioState & 0b110);                  // no SVON, no INP
                ax.CommandPosition = 7;
                Assert.Equal(14, ax.CommandCount);
            });
        }

        [Fact]
        public void HomingFindsTheOriginAndClearsThePosition()
        {
            OnCeip(() =>
            {
                var ax = ZalmeRex.Motion[1];
                // Index 1 of the first module is global axis 1, the same axis as ax.
                var other = ZalmeRex.Device.motionList[1][1];
                ax.Home_Mode = 2;
                ax.Home_Direction = 0;
                ax.Home_EzCount = 1;
                ax.Home_EscapeDistance = 5;
                ax.Home_Offset = 3;
                ax.Home_PosClrMode = 0;
                ax.axisHomeWorkSpeed[0] = 2000;
                // The home fields set above are sent to the driver here, and other reads them back
                // through GetHomeSpeed.
                ax.SetHomeSpeed();
                other.GetHomeSpeed();
                Assert.Equal((2, 0, 1, 5.0, 3.0, 0), (other.Home_Mode, other.Home_Direction, other.Home_EzCount, other.Home_EscapeDistance, other.Home_Offset, other.Home_PosClrMode));
                Assert.Equal(2000, other.axisHomeWorkSpeed[0]);

                ax.IsServoOn = true;
                Assert.True(ax.SxMove(300, 1));
                // HomeMoveStart returns while homing runs. HomeIsBusy is an int flag that stays 1
                // until homing ends.
                ax.HomeMoveStart(0);
                Assert.Equal(1, ax.HomeIsBusy);
                Assert.Equal(3, ax.MotorState);
                Machine.WaitWhile(() => ax.HomeIsBusy == 1);
                // With Home_PosClrMode 0, a successful homing leaves both command and feedback at
                // 0.
                Assert.Equal((1, 0.0, 0.0), (ax.HomeSuccess, ax.CommandPosition, ax.FeedbackPosition));

                // with the servo off the axis never reaches the origin sensor
                Assert.True(ax.SxMove(100, 1));
                ax.IsServoOn = false;
                // HomeMove returns after the homing attempt, so HomeSuccess can be checked at
                // once.
                ax.HomeMove(0, 1);
                Assert.Equal(0, ax.HomeSuccess);
                // HomeSuccess can be written, and the write is visible through the other view of
                // axis 1.
                ax.HomeSuccess = 1;
                Assert.Equal(1, other.HomeSuccess);
            });
        }

        [Fact]
        public void MultiAxisAndInterpolatedMotion()
        {
            OnCeip(() =>
            {
                var m = ZalmeRex.Motion;
                int[] xy = { 0, 1 };
                int err = 0;
                Assert.True(m.MxMoveStart(2, xy, new[] { 300.0, -200.0 }));
                Assert.True(m.MxIsBusy(2, xy));
                Machine.WaitWhile(() => m.MxIsBusy(2, xy));
                Assert.Equal((300.0, -200.0), (m[0].CommandPosition, m[1].CommandPosition));
                Assert.True(m.MxMoveToStart(2, xy, new[] { 0.0, 0.0 }));
                Machine.WaitWhile(() => m.MxIsBusy(2, xy));
                // Direction 0 moves plus and 1 moves minus, which the sign check after the stop
                // confirms.
                Assert.True(m.MxVMoveStart(2, xy, new[] { 0, 1 }));
                Thread.Sleep(30);
                Assert.True(m.MxStop(2, xy));
                Assert.False(m.MxIsBusy(2, xy));
                Assert.True(m[0].CommandPosition > 0 && m[1].CommandPosition < 0);
                m[0].CommandPosition = m[1].CommandPosition = 0;

                // Interpolation index 0 takes axes 0 and 1, given as mask 0b11.
                Assert.True(m.IxMapAxes(0, 0b11, 0, ref err));
                Assert.True(m.IxSetSpeedPattern(0, 1, 1, 20000, 1e5, 1e5, 0, 0, ref err));
                Assert.True(m.IxGetSpeedPattern(0));
                Assert.Equal(20000, m.IxSpeed[0].workSpeed);
                // Positions are compared to 6 decimal places, because arc end points are computed
                // in floating point.
                void At(double x, double y) { Assert.Equal(x, m[0].CommandPosition, 6); Assert.Equal(y, m[1].CommandPosition, 6); }
                Assert.True(m.IxLine(0, new[] { 300.0, 400.0 }, ref err));
                At(300, 400);
                // Here the arc centre is given relative to the current point (300, 400), which
                // puts it at (0, 0). Turning 90° counter-clockwise maps (x, y) to (-y, x), which
                // gives (-400, 300).
                Assert.True(m.IxArcA(0, -300, -400, 90, ref err));              // centre (0,0), 90° counter-clockwise
                At(-400, 300);
                // Here the centre (0, 0) is absolute. From (-400, 300) to (400, -300) is a half
                // circle of radius 500.
                Assert.True(m.IxArcPTo(0, 0, 0, 400, -300, 0, ref err));         // clockwise to (400,-300)
                At(400, -300);
                // The arc runs from (400, -300) through (300, 400) to (-500, 0), and all three
                // points lie on the radius-500 circle.
                Assert.True(m.IxArc3PTo(0, new[] { 300.0, 400.0 }, new[] { -500.0, 0 }, 0, ref err));
                At(-500, 0);
                // Line targets are relative, so (500, 0) added to (-500, 0) ends at (0, 0).
                Assert.True(m.IxLineStart(0, new[] { 500.0, 0 }, ref err));
                Assert.True(m.IxIsBusy(0, ref err));
                Machine.WaitWhile(() => m.IxIsBusy(0, ref err));
                At(0, 0);
                // A very long line is stopped at once, so it ends well short of 1e6.
                Assert.True(m.IxLineStart(0, new[] { 1e6, 1e6 }, ref err));
                Assert.True(m.IxStop(0, 0, ref err));
                Assert.False(m.IxIsBusy(0, ref err));
                Assert.True(m[0].CommandPosition < 1e6);
                Assert.True(m.IxUnMapAxes(0, ref err));
            });
        }

        [Fact]
        public void ListMotionRunsTheRecordedCommandsInTurn()
        {
            OnCeip(() =>
            {
                var dev = (Info_Dev_cEIP)ZalmeRex.Device;
                var m = ZalmeRex.Motion;
                int err = 0;
                Assert.True(m.IxMapAxes(1, 0b11, 0, ref err));
                // While list 0 is open for axes 0 and 1, commands are recorded rather than
                // executed. That is why both positions are still 0 at the end of the list.
                dev.LmBeginList(0, 0b11);
                Assert.True(m[0].SxMoveStart(100));
                Assert.True(m.IxLineStart(1, new[] { 100.0, 200.0 }, ref err));
                Assert.True(m[1].SxMoveToStart(-50));
                dev.LmEndList(0);
                Assert.Equal((0.0, 0.0), (m[0].CommandPosition, m[1].CommandPosition));

                // The recorded steps run in order: axis 0 moves +100, the line adds (100, 200),
                // and axis 1 then moves to -50. This gives (200, -50).
                dev.LmStart(0);
                // LmStart returns while the list is still running.
                Assert.True(m[1].SxIsBusy());
                Machine.WaitWhile(() => m[0].SxIsBusy() || m[1].SxIsBusy());
                Assert.Equal((200.0, -50.0), (m[0].CommandPosition, m[1].CommandPosition));

                // A second run starts from (200, -50) and would take axis 0 to 400. Stopping at
                // once leaves it below 300, short of even the first step.
                dev.LmStart(0);
                dev.LmStop(0);
                Assert.False(m[0].SxIsBusy() || m[1].SxIsBusy());
                Assert.True(m[0].CommandPosition < 300);
            });
        }

        [Fact]
        public void DigitalIoThroughZalmeRexAndChannels()
        {
            OnCeip(() =>
            {
                int err = 0;
                var n1 = ZalmeRex.Devices[0];
                // doList[1] is the DO module at offset 16, so its channel 3 is output 19. In the
                // same way, diList[1] channel 3 is input 3.
                var out19 = (ChInfo_DO)n1.doList[1].chList[3];
                var in3 = (ChInfo_DI)n1.diList[1].chList[3];
                out19.State = true;                                    // output 3 of the node feeds input 3
                Assert.True(out19.State && in3.State);
                Assert.True(ZalmeRex.DiGetOne(0, 3, ref err));
                // Writing 0x00F0 to outputs 16 to 31 turns on outputs 20 to 23. These feed inputs
                // 4 to 7, so reading inputs 0 to 15 gives 0x00F0.
                Assert.True(ZalmeRex.DoPutMulti(0, 16, 16, 0x00F0, ref err));
                Assert.Equal(0x00F0UL, ZalmeRex.DiGetMulti(0, 0, 16, ref err));
                Assert.Equal(0x00F0UL, ZalmeRex.DoGetMulti(0, 16, 16, ref err));

                in3.Logic = false;
                ((ChInfo_DI)n1.diList[1].chList[4]).Logic = true;          // input 4 reads inverted
                // Input 4 is still driven by output 20, yet DiGetOne reports false once the
                // channel's Logic is set, while DiGetLogicOne reports true.
                Assert.False(ZalmeRex.DiGetOne(0, 4, ref err));
                Assert.True(ZalmeRex.DiGetLogicOne(0, 4, ref err));
                Assert.True(ZalmeRex.DoSetLogicOne(0, 16, true, ref err));
                Assert.True(ZalmeRex.DoPutOne(0, 16, true, ref err));       // logic B: the line stays low
                Assert.True(ZalmeRex.DoGetOne(0, 16, ref err) && ZalmeRex.DoGetLogicOne(0, 16, ref err));
                // Output 16 is on under inverted logic, so its line and the input 0 it feeds stay
                // low.
                Assert.False(ZalmeRex.DiGetOne(0, 0, ref err));

                // a switchable channel turned to output (mode 1)
                int modeEvents = 0;
                DioModeChangeHandler onMode = (s, e) => modeEvents++;
                ZalmeRex.DioModeChangeEvent += onMode;
                try
                {
                    var sw = (ChInfo_DI)n1.diList[2].chList[0];
                    Assert.Equal(0, sw.DioMode);
                    // Channel 32 starts in input mode (0), so writing it as an output fails.
                    Assert.False(ZalmeRex.DoPutOne(0, 32, true, ref err));
                    sw.DioMode = 1;
                    // The mode change is raised as one DioModeChangeEvent, and GetDioMode reads
                    // the new mode back.
                    Assert.Equal((1, 1), (ZalmeRex.GetDioMode(0, 32, ref err), modeEvents));
                    Assert.True(ZalmeRex.DoPutOne(0, 32, true, ref err) && ZalmeRex.DoGetOne(0, 32, ref err));
                }
                finally { ZalmeRex.DioModeChangeEvent -= onMode; }

                // the CNet master: the DO slave's channel 5 (output 21) feeds the DIO slave's input 21
                var cm = ZalmeRex.Devices[1];
                ((ChInfo_DO)cm.doList[1].chList[5]).State = true;
                Assert.True(((ChInfo_DO)cm.doList[1].chList[5]).State);
                Assert.True(((ChInfo_DI)cm.diList[1].chList[5]).State);
                // Device index 1 is the CNet master. Outputs 0 to 3 written as 0b1010 read back
                // unchanged on inputs 0 to 3.
                Assert.True(ZalmeRex.DoPutMulti(1, 0, 4, 0b1010, ref err));
                Assert.Equal(0b1010UL, ZalmeRex.DiGetMulti(1, 0, 4, ref err));

                // the 2-axis motion modules' own DO k feeds their DI k: node 1 channels 0-5, node 3 6-11
                var mdo1 = (ChInfo_DO)n1.doList[0].chList[1];
                // Channel 0 of node 3's motion DI is global channel 6.
                var mdi6 = (ChInfo_DI)ZalmeRex.Devices[2].diList[0].chList[0];
                mdo1.State = true;
                Assert.True(mdo1.State && ((ChInfo_DI)n1.diList[0].chList[1]).State);
                Assert.False(mdi6.State);                              // the module's, not node 1's DI 6, which is on
                ((ChInfo_DO)ZalmeRex.Devices[2].doList[0].chList[0]).State = true;
                Assert.True(mdi6.State);
            });
        }

        [Fact]
        public void AnalogIoThroughChannels()
        {
            OnCeip(() =>
            {
                var n1 = ZalmeRex.Devices[0];
                var ao = (ChInfo_AO)n1.aoList[0].chList[1];
                var ai = (ChInfo_AI)n1.aiList[0].chList[1];                // AO 1 feeds AI 1
                ao.AoVolt = 3.5;
                // Analog values are compared to 6 decimal places.
                Assert.Equal(3.5, ai.AiValue, 6);
                Assert.Equal(3.5, ZalmeRex.GetAiValue(0, 1), 6);
                ai.AiRangeMode = 3;                                         // 0..5 V
                Assert.Equal(3, ai.AiRangeMode);
                ao.AoVolt = 7;
                // A 7 V output reads back as 5 V, the top of the 0..5 V range.
                Assert.Equal(5, ai.AiValue, 6);
                ao.AoCurrent = 8;                                           // 8 mA gives 4 V
                Assert.Equal((8.0, 4.0), (ao.AoCurrent, Math.Round(ai.AiValue, 6)));
                ao.AoDigit = 0;                                             // digit 0 is -10 V
                Assert.Equal((0, 0.0), (ao.AoDigit, ai.AiValue));

                var cm = ZalmeRex.Devices[1];
                var lao = (ChInfo_AO)cm.aoList[0].chList[2];
                var lai = (ChInfo_AI)cm.aiList[0].chList[2];
                lao.AoVolt = -2.5;
                Assert.Equal(-2.5, lai.AiValue, 6);
                lai.AiRangeMode = 2;                                        // 0..10 V
                // -2.5 V lies below the 0..10 V range, so it reads 0.
                Assert.Equal((2, 0.0), (lai.AiRangeMode, lai.AiValue));
            });
        }

        [Fact]
        public void CountersCountTheEdgesOfTheirOutput()
        {
            OnCeip(() =>
            {
                int err = 0;
                var c0 = (ChInfo_CNT)ZalmeRex.Devices[0].cntList[0].chList[0];    // counts output 0 (channel 16)
                // Three on-off pulses give three rising edges, so the count is 3.
                c0.EdgeMode = Item.Edge.Rising;
                c0.FilterFreq = 1000;
                Assert.Equal((Item.Edge.Rising, 1000), (c0.EdgeMode, c0.FilterFreq));
                for (int i = 0; i < 3; i++) { ZalmeRex.DoPutOne(0, 16, true, ref err); ZalmeRex.DoPutOne(0, 16, false, ref err); }
                Assert.Equal(3u, c0.CntValue);
                c0.EdgeMode = Item.Edge.Falling;
                ZalmeRex.DoPutOne(0, 16, true, ref err);
                // Under falling-edge mode the rising write adds nothing, and the falling write
                // then raises the count to 4.
                Assert.Equal(3u, c0.CntValue);
                ZalmeRex.DoPutOne(0, 16, false, ref err);
                Assert.Equal(4u, c0.CntValue);
                // Writing 0 clears both the count and the overflow flag.
                c0.CntValue = 0;
                Assert.Equal((0u, 0u), (c0.CntValue, c0.OverflowFlag));
            });
        }

        [Fact]
        public void EmergencyResetAndUnloadOfANode()
        {
            OnCeip(() =>
            {
                int err = 0;
                var node = ZalmeRex.Devices[0];
                var ax = ZalmeRex.Motion[0];
                Assert.True(ax.SxMoveStart(100000));
                // Setting Emergency on the node stops the axis that is moving.
                node.Emergency = true;
                Assert.True(node.Emergency);
                Assert.False(ax.SxIsBusy());
                Assert.Equal(0b10001, ax.MioState & 0b11111);              // ALM and EMG, RDY off
                Assert.False(ax.SxMove(10, 1));
                node.Emergency = false;
                Assert.False(node.Emergency);
                Assert.False(ax.SxMove(10, 1));                             // the alarm stays latched
                // Only ResetAlarm clears the latched alarm so the axis can move again.
                ax.ResetAlarm();
                Assert.True(ax.SxMove(10, 1));

                Assert.True(ZalmeRex.DoPutOne(0, 20, true, ref err));
                // ResetDevice clears axis positions and turns off outputs, such as output 20 set
                // just above.
                Assert.True(node.ResetDevice());
                Assert.Equal(0, ax.CommandPosition);
                Assert.False(ZalmeRex.DoGetOne(0, 20, ref err));
                // cEIP nodes reject firmware and communication resets with NotSupportedException.
                Assert.Throws<NotSupportedException>(() => node.ResetFW());
                Assert.Throws<NotSupportedException>(() => node.ResetComm());
                Assert.True(node.UnloadDevice());
            });
        }

        [Fact]
        public void FailingDriverCallsAreLoggedAndLeaveTheCache()
        {
            OnCeip(() =>
            {
                int err = 0;
                var ao = (ChInfo_AO)ZalmeRex.Devices[0].aoList[0].chList[0];
                ao.AoVolt = 2;
                // The rejected 12 V write leaves AoVolt at 2. Log.lastErrorLog then names the
                // driver function and its error code.
                ao.AoVolt = 12;                                             // out of range
                Assert.Equal(2, ao.AoVolt);
                Assert.Equal(("ceaoVolt_Out", -1111), (Log.lastErrorLog.function, Log.lastErrorLog.errorCode));

                var ax = ZalmeRex.Motion[2];
                // A unit distance of 0 is rejected, and the axis keeps its previous value of 1.
                ax.UnitDistance = 0;
                Assert.Equal(("cemCfgUnitDist_Set", -1101), (Log.lastErrorLog.function, Log.lastErrorLog.errorCode));
                Assert.Equal(1, ax.UnitDistance);

                Assert.False(ZalmeRex.DoPutOne(0, 3, true, ref err));     // channel 3 is an input
                // The driver code is also returned through err.
                Assert.Equal(-1105, err);
                Assert.Equal("cedioOne_Put", Log.lastErrorLog.function);
            });
        }

        [Fact]
        public void MappingATakenIndexUnmapsAndMapsAgain()
        {
            OnCeip(() =>
            {
                var m = ZalmeRex.Motion;
                int err = 0;
                Assert.True(m.IxMapAxes(2, 0b0011, 0, ref err));
                // Mapping an index that is already in use replaces the mapping, so index 2 now
                // drives axes 2 and 3.
                Assert.True(m.IxMapAxes(2, 0b1100, 0, ref err));
                Assert.True(m.IxLine(2, new[] { 10.0, 20.0 }, ref err));
                // Axis 0 stays at 0 because it is no longer in index 2.
                Assert.Equal((0.0, 10.0, 20.0), (m[0].CommandPosition, m[2].CommandPosition, m[3].CommandPosition));
                // Bit 6 selects global axis 6, which belongs to node 3, so mapping it from node 1
                // fails and err receives -81002.
                Assert.False(m.IxMapAxes(3, 0b1000000, 0, ref err));          // node 1 has 6 axes
                Assert.Equal(-81002, err);
            });
        }
    }
}
