/*
 * Tests the pulse-card path of ZalmeRex from end to end. Each test resets the machine, loads the
 * PCI_Pulse devices, and then checks one area: device and axis selection, axis settings, single-
 * and multi-axis motion, homing, list motion, digital I/O, emergency and unload, or error logging.
 * The tests share static state through ZalmeRex, Axes, Machine and Log. So every test begins with
 * Load, and any test that changes a shared option or subscribes to a shared event undoes it in a
 * finally block. Values written through one axis object are often read back through device 1's
 * object for the same axis.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using ElvaVia.IO;
using Xunit;

namespace ElvaVia.Tests
{
    /// <summary>
    /// PCI_Pulse through the Cmmsdk stand-in (stubs/cmm): an LX508 (8 axes, DI/DO 0-31 on board)
    /// and an SD404 DIO board (DI/DO 32-63), each DO looped back to the DI of the same number.
    /// Devices after the load: [0] the LX508, [1] "Pulse_ALL" (the same 8 axes), [2] the SD404.
    /// </summary>
    public class PulseTests
    {
        static void Load()
        {
            // Reset runs before every load, so each test starts from the same machine state
            // whatever the previous test left behind.
            Machine.Reset();
            Assert.True(ZalmeRex.DeviceLoad(DevType.PCI_Pulse));
        }

        /// <summary>
        /// Casts to Info_Axis_Pulse so the pulse-only properties are reachable. dev 0 is the LX508
        /// card and dev 1 is Pulse_ALL, which has the same axis IDs.
        /// </summary>
        static Info_Axis_Pulse Axis(int dev, int i) => (Info_Axis_Pulse)ZalmeRex.Devices[dev].Motion[i];

        [Fact]
        public void LoadRegistersCardsWithAxesAndIoLists()
        {
            Load();
            var d = ZalmeRex.Devices;
            // Only the first card's name carries the "[0]" prefix. The SD404 board is listed after
            // Pulse_ALL.
            Assert.Equal(new[] { "[0] WELREDEX-LX508", "Pulse_ALL", "WELREDEX-SD404" }, d.Select(x => x.Name));
            Assert.Equal(new[] { DevType.PCI_Pulse, DevType.PCI_Pulse_ALL, DevType.PCI_Pulse }, d.Select(x => x.DeviceType).ToArray());
            Assert.Equal(Enumerable.Range(0, 8), d[0].Motion.axisList.Select(a => a.ID));
            Assert.Equal(Enumerable.Range(0, 8), d[1].Motion.axisList.Select(a => a.ID));
            // On the motion card, DI and DO both start at channel 0 and each has 32 channels. The
            // SD404 lists below start at offset 32, which matches its DI/DO 32-63.
            Assert.Equal(("WELREDEX-TM403", 32, 0), (d[0].diList[0].Name, d[0].diList[0].chCount, d[0].diList[0].chOffset));
            Assert.Equal(("WELREDEX-TM402", 32, 0), (d[0].doList[0].Name, d[0].doList[0].chCount, d[0].doList[0].chOffset));
            Assert.Equal(("[0] Digital In", 32), (d[2].diList[0].Name, d[2].diList[0].chOffset));
            Assert.Equal(("[0] Digital Out", 32), (d[2].doList[0].Name, d[2].doList[0].chOffset));
            Assert.False(d[2].HasMotion);
            Assert.True(ZalmeRex.DeviceLoadOption.isDioLoaded);
            // After a load, the current device is the first one in the list.
            Assert.Same(d[0], ZalmeRex.Device);

            Assert.Equal(0, d[0].GetVersion());
            Assert.True(d[0].supportMotionFunction.HasFlag(SupportMotionFunction.MasterSlave));
            Assert.EndsWith("Cmmsdk.dll", d[0].libPath);
        }

        [Fact]
        public void WithoutDioOnPulseOnlyTheMotionCardsLoad()
        {
            // DeviceLoadOption is reached through the ZalmeRex type, so the change is seen by
            // every later test. The finally block puts back true, the value the other tests load
            // with.
            ZalmeRex.DeviceLoadOption.isDioDevLoadOnPulse = false;
            try
            {
                Load();
                Assert.Equal(new[] { "[0] WELREDEX-LX508", "Pulse_ALL" }, ZalmeRex.Devices.Select(x => x.Name));
            }
            finally { ZalmeRex.DeviceLoadOption.isDioDevLoadOnPulse = true; }
        }

        [Fact]
        public void SelectingDeviceAndAxisRaisesTheirEvents()
        {
            Load();
            int devEvents = 0, axisEvents = 0;
            // Each handler only counts how often it is called. The asserts below expect exactly
            // one call per assignment.
            EventHandler onDev = (s, e) => devEvents++, onAxis = (s, e) => axisEvents++;
            ZalmeRex.deviceNumberChangeEvent += onDev;
            Axes.axisIndexChangeEvent += onAxis;
            try
            {
                // Selecting a device is expected to switch ZalmeRex.Motion to that device's motion
                // object and Axes.Axis to its axis 0, all while raising the device event once.
                ZalmeRex.Device = ZalmeRex.Devices[1];
                Assert.Equal(1, devEvents);
                Assert.Same(ZalmeRex.Devices[1].Motion, ZalmeRex.Motion);
                Assert.Same(ZalmeRex.Devices[1].Motion[0], Axes.Axis);
                // Setting the current axis raises only the axis event, so devEvents stays at 1.
                Axes.Axis = ZalmeRex.Motion[3];
                Assert.Equal(1, axisEvents);
                Assert.Equal(3, Axes.Axis.ID);
            }
            finally
            {
                // The events are reached through their types and outlive the test. Without
                // removing the handlers, later tests would keep invoking these lambdas.
                ZalmeRex.deviceNumberChangeEvent -= onDev;
                Axes.axisIndexChangeEvent -= onAxis;
            }
        }

        [Fact]
        public void AxisSettingsReachTheDriverAndReadBack()
        {
            Load();
            // The same axis 2 through the card and through Pulse_ALL: the second object holds
            // nothing of the first one's writes, so it reads them from the driver.
            Info_Axis_Pulse a = Axis(0, 2), b = Axis(1, 2);
            // Each value's boxed type must match the property's type: 2 for an int property, 2.0
            // for a double. The boxed Equals call at the read-back compares types as well as
            // values.
            var settings = new (string name, object value)[]
            {
                ("UnitDistance", 0.5), ("UnitSpeed", 2.0), ("MaxSpeed", 100000.0), ("SpeedMode", 2),
                ("WorkSpeed", 20000.0), ("Accel", 200000.0), ("Decel", 400000.0), ("RdpOffset", 12.5),
                ("Output_Mode", 4), ("Input_Mode", 3), ("Input_IsReverse", 1), ("Input_Ratio", 2.0), ("Mode_Control", 1),
                ("Input_SpeedCheckInterval", 20), ("Input_IsSpeedCheck", 0),
                ("Filter_Enable", 1), ("Filter_Enable_Enc", 1), ("Filter_Enable_PAPB", 1),
                ("Alarm_Logic", 1), ("Alarm_StopMode", 1), ("CMP_Logic", 1), ("DR_Logic", 1), ("EL_N_Logic", 1), ("EL_StopMode", 1),
                ("ERC_Logic", 1), ("ERC_Out", 1), ("EZ_Logic", 1), ("Inposition_Enable", 1), ("Inposition_Logic", 1),
                ("LTC_Logic", 1), ("LTC2_Source", 2), ("ORG_Logic", 1), ("STA_Mode", 1), ("STA_Trigger", 1), ("STP_Mode", 1),
                ("CLR_Counter", 3), ("CLR_SigType", 2), ("CMP_PWidth", 5), ("ERC_OnTime", 4), ("SVON_Logic", 1),
                ("SD_Enable", 1), ("SD_Logic", 1), ("SD_Latch", 1), ("SD_Mode", 1),
                ("SoftLimit_N", -500.0), ("SoftLimit_P", 500.0), ("SoftLimit_Enable", 1),
                ("RingCounter_Max", 5000), ("RingCounter_Enable", 1),
                ("Sync_Type", 2), ("Sync_RefAxis", 5), ("Sync_Method", 1), ("IsServoOn", true),
            };
            // GetProperty looks each name up by reflection. A misspelt name gives null here and
            // the test fails with a NullReferenceException.
            foreach (var (name, value) in settings) typeof(Info_Axis_Pulse).GetProperty(name).SetValue(a, value);

            // Reads the speed pattern into b before the loop compares, so the speed properties
            // reflect the driver and not b's initial values.
            b.GetSpeedPattern();
            foreach (var (name, value) in settings)
                Assert.True(value.Equals(typeof(Info_Axis_Pulse).GetProperty(name).GetValue(b)), name);
            // The settings list sets EL_N_Logic only, yet the test expects EL_P_Logic on the other
            // object to read 1 as well.
            Assert.Equal(1, b.EL_P_Logic);
            // The minimum speed follows from MaxSpeed: 100000 / 65535 ≈ 1.5259, compared to 9
            // decimal places.
            Assert.Equal(100000.0 / 65535, b.MinSpeed, 9);
            b.GetSpeedPattern_T();
            // Converts the rates into times: 20000 / 200000 = 0.1 s = 100 ms to accelerate, and
            // 20000 / 400000 = 0.05 s = 50 ms to decelerate.
            Assert.Equal(new[] { 20000.0, 100, 50 }, b.axisSpeed.Take(3));  // accel/decel as times in ms
        }

        [Fact]
        public void SingleAxisMovesStopsAndReportsItsState()
        {
            Load();
            var a = Axis(0, 0);
            Assert.True(a.SxMove(1000, 1));
            // With 1 as the second argument, the move has finished when SxMove returns, so command
            // and feedback already read 1000.
            Assert.Equal((1000.0, 1000.0, 1000), (a.CommandPosition, a.FeedbackPosition, a.CommandCount));
            a.UnitDistance = 0.5;
            // Position 1000 at 0.5 units per count is 1000 / 0.5 = 2000 counts.
            Assert.Equal(2000, a.FeedbackCount);
            Assert.True(a.SxMoveTo(250, 1));
            Assert.Equal(250, a.CommandPosition);

            Assert.True(a.SxMoveStart(5000));
            Assert.True(a.SxIsBusy());
            Assert.Equal(1, a.MotorState);
            // The start runs at 10000. After SetSpeedRatio(50), the same base gives 5000, and
            // WorkSpeed 40000 at 50% gives 20000.
            Assert.Equal(10000, a.CommandSpeed);
            Assert.True(a.SxStop(0));
            Assert.False(a.SxIsBusy());
            Assert.Equal(0, a.MotorState);
            double p = a.CommandPosition;
            // The jog started at 250 towards 250 + 5000, so the immediate stop must land between
            // those two points.
            Assert.InRange(p, 250.0, 5250.0);
            Thread.Sleep(20);
            // Reading the same position 20 ms later shows the axis really stopped and did not
            // coast.
            Assert.Equal(p, a.CommandPosition);

            a.SetSpeedRatio(50);
            Assert.True(a.SxMoveToStart(-2000));
            Assert.Equal(5000, a.CommandSpeed);
            a.WorkSpeed = 40000;
            Assert.True(a.OverrideSpeed());
            Assert.Equal(20000, a.CommandSpeed);
            // WaitUntil polls the condition until the move ends. The target is absolute, so the
            // axis ends at -2000 whatever the speed change did.
            Machine.WaitUntil(() => !a.SxIsBusy());
            Assert.Equal(-2000, a.CommandPosition);

            // A velocity move with direction 0 keeps running until it is stopped. The emergency
            // stop leaves it somewhere below -2000, hence p < 0.
            Assert.True(a.SxVMoveStart(0));
            Thread.Sleep(30);
            Assert.True(a.SxIsBusy());
            Assert.True(a.SxStopEmg());
            p = a.CommandPosition;
            Assert.True(p < 0);

            a.CommandPosition = 100;    // the feedback counter keeps its value
            Assert.Equal((100.0, p), (a.CommandPosition, a.FeedbackPosition));
            a.IsServoOn = true;
            // Switching the servo on sets bit 13 of MioState (value 8192), and the test expects no
            // other bit to be set.
            Assert.Equal(1 << 13, a.MioState);
        }

        [Fact]
        public void HomingUsesItsSettingsAndClearsThePosition()
        {
            Load();
            Info_Axis_Pulse a = Axis(0, 1), b = Axis(1, 1);
            // The home settings are written through a and read back through b, the Pulse_ALL
            // object for the same axis 1.
            a.Home_Mode = 1; a.Home_EzCount = 2; a.Home_EscapeDistance = 5; a.Home_Offset = 10; a.Home_PosClrMode = 1;
            a.axisHomeWorkSpeed[0] = 2000;
            // SetHomeSpeed sends the home speed array, and GetHomeSpeed fills b's array from the
            // driver.
            a.SetHomeSpeed();
            b.GetHomeSpeed();
            Assert.Equal((1, 2, 5.0, 10.0, 1), (b.Home_Mode, b.Home_EzCount, b.Home_EscapeDistance, b.Home_Offset, b.Home_PosClrMode));
            Assert.Equal(2000, b.axisHomeWorkSpeed[0]);

            Assert.True(a.SxMove(400, 1));
            // HomeMoveStart returns at once: homing is still busy and not yet successful, so the
            // test waits for HomeIsBusy to drop to 0.
            a.HomeMoveStart(0);
            Assert.Equal((1, 0), (a.HomeIsBusy, a.HomeSuccess));
            Machine.WaitUntil(() => a.HomeIsBusy == 0);
            // Clear mode 1 clears the command position only; the feedback keeps the offset.
            Assert.Equal((1, 0.0, 10.0), (a.HomeSuccess, a.CommandPosition, a.FeedbackPosition));

            // Clears the success flag so the next assert proves that the second homing sets it
            // again.
            a.HomeSuccess = 0;
            a.Home_PosClrMode = 0;
            a.SxMove(300, 1);
            // HomeMove blocks until homing ends. With clear mode 0, both command and feedback read
            // 0 afterwards.
            a.HomeMove(1, 1);
            Assert.Equal((1, 0.0, 0.0), (a.HomeSuccess, a.CommandPosition, a.FeedbackPosition));
        }

        [Fact]
        public void MultiAxisInterpolatedAndMasterSlaveMotion()
        {
            Load();
            var m = ZalmeRex.Motion;
            int err = 0;
            int[] xy = { 0, 1 };
            // MxMoveStart takes an axis count, the axis IDs and a relative distance for each axis,
            // and returns before the motion ends.
            Assert.True(m.MxMoveStart(2, xy, new[] { 100.0, 200.0 }));
            Assert.True(m.MxIsBusy(2, xy));
            Machine.WaitUntil(() => !m.MxIsBusy(2, xy));
            Assert.Equal((100.0, 200.0), (m[0].CommandPosition, m[1].CommandPosition));
            Assert.True(m.MxMoveToStart(2, xy, new[] { 0.0, 0.0 }));
            Machine.WaitUntil(() => !m.MxIsBusy(2, xy));
            // Direction 1 and 0 drive axis 0 positive and axis 1 negative, as the position check
            // after MxStop shows.
            Assert.True(m.MxVMoveStart(2, xy, new[] { 1, 0 }));
            Thread.Sleep(20);
            Assert.True(m.MxStop(2, xy));
            Assert.True(m[0].CommandPosition > 0 && m[1].CommandPosition < 0);
            Assert.True(m.MxVMoveStart(2, xy, new[] { 1, 0 }) && m.MxStopEmg(2, xy) && !m.MxIsBusy(2, xy));

            // Mask 0b11 maps axes 0 and 1 into interpolation group 0.
            Assert.True(m.IxMapAxes(0, 0b11, 0, ref err));
            Assert.True(m.IxLineTo(0, new[] { 0.0, 0.0 }, ref err));
            // Sets group 0 to a work speed of 20000 with an acceleration and deceleration of
            // 100000. The read-back below checks the first three of those values.
            Assert.True(m.IxSetSpeedPattern(0, 1, 0, 20000, 100000, 100000, 0, 0, ref err));
            int vec = 0, mode = -1; double work = 0, acc = 0, dec = 0, ini = 0, end = 0;
            Assert.True(m.IxGetSpeedPattern(0, ref vec, ref mode, ref work, ref acc, ref dec, ref ini, ref end, ref err));
            Assert.Equal((1, 0, 20000.0), (vec, mode, work));
            var sw = Stopwatch.StartNew();
            // Length sqrt(300² + 400²) = 500 at 20000/s takes 25 ms, plus ramps, so IxLine must
            // block for at least 20 ms.
            Assert.True(m.IxLine(0, new[] { 300.0, 400.0 }, ref err));      // 500 at 20000/s
            Assert.InRange(sw.ElapsedMilliseconds, 20, 1000);
            Assert.Equal((300.0, 400.0), (m[0].CommandPosition, m[1].CommandPosition));
            Assert.True(m.IxLineTo(0, new[] { 0.0, 0.0 }, ref err));
            // From (0,0) about the centre (100,0) to (200,0) is a radius-100 half circle, so x
            // ends at 200.
            Assert.True(m.IxArcPTo(0, 100, 0, 200, 0, 1, ref err));         // half circle CCW to (200, 0)
            Assert.Equal(200, m[0].CommandPosition, 6);
            // The centre is given relative to (200,0), which puts it at (100,0). A 90°
            // counter-clockwise turn from angle 0 ends at (100,100).
            Assert.True(m.IxArcA(0, -100, 0, 90, ref err));                  // quarter CCW around (100, 0)
            Assert.Equal((100, 100), (Math.Round(m[0].CommandPosition, 6), Math.Round(m[1].CommandPosition, 6)));
            // (100,100), (0,0) and (100,-100) all lie on the circle of radius 100 about (100,0).
            // The arc through (0,0) therefore ends at (100,-100).
            Assert.True(m.IxArc3PTo(0, new[] { 0.0, 0.0 }, new[] { 100.0, -100.0 }, 0, ref err));
            Assert.Equal((100, -100), (Math.Round(m[0].CommandPosition, 6), Math.Round(m[1].CommandPosition, 6)));
            Assert.True(m.IxLineStart(0, new[] { 1000.0, 0.0 }, ref err));
            Assert.True(m.IxIsBusy(0, ref err));
            // IxStop on a long line started with IxLineStart stops it at once, so the group no
            // longer reads busy.
            Assert.True(m.IxStop(0, 0, ref err));
            Assert.False(m.IxIsBusy(0, ref err));
            // On the pulse card, unmapping a group throws NotSupportedException. The RTEX test
            // expects the same call to succeed.
            Assert.Throws<NotSupportedException>(() => m.IxUnMapAxes(0, ref err));

            // Axis 4 follows its master, axis 3, in reverse once registered as its slave.
            var master = (Info_Axis_Pulse)m[3]; var slave = (Info_Axis_Pulse)m[4];
            // Output mode 4 on the master is what lets axis 4 register as its slave. Axis 0 lacks
            // it in the failure test and is refused.
            master.Output_Mode = 4;
            slave.MasterSlave_IsInverse = 1;
            slave.MasterSlave_Enable = 1;
            // Once enabled, the slave reports its master's ID 3 and a MotorState of 3.
            Assert.Equal((1, 3, 3), (slave.MasterSlave_Enable, slave.MasterSlave_MasterAxisID, slave.MotorState));
            master.SxMove(100, 1);
            Assert.Equal(-100, slave.CommandPosition);
            slave.MasterSlave_Enable = 0;
            master.SxMove(100, 1);
            // After the slave is disabled, it keeps its last position -100 while the master moves
            // on.
            Assert.Equal((0, -100.0), (slave.MasterSlave_Enable, slave.CommandPosition));
        }

        [Fact]
        public void ListMotionQueuesMovesUntilStarted()
        {
            Load();
            var dev = (Info_Dev_Pulse)ZalmeRex.Device;
            Info_Axis_Pulse a = Axis(0, 0), b = Axis(0, 1);
            // Mask 0b1 records moves for axis 0 only. The calls up to LmEndList are queued and do
            // not move the axis.
            dev.LmBeginList(0, 0b1);
            Assert.True(a.SxMove(100, 1));
            Assert.True(a.SxMoveStart(50));
            dev.LmEndList(0);
            Assert.Equal(0, a.CommandPosition);
            dev.LmStart(0);
            // The two queued moves run in turn from 0: 100 + 50 = 150.
            Machine.WaitUntil(() => a.CommandPosition == 150 && !a.SxIsBusy());

            int v = -1;
            // List 1 uses the Lmx calls and mask 0b10, so it holds axis 1 (b). Starting it before
            // the move lets the move run straight away.
            dev.LmxStart(1, 0b10);
            dev.LmxSetNextItemId(1, 7);
            Assert.True(b.SxMoveStart(30));
            // Polls with selector 1 until the list reports 7, the item ID set before the move.
            Machine.WaitUntil(() => { dev.LmxGetStates(1, 1, ref v); return v == 7; });
            dev.LmxEnd(1);
            // After LmxEnd, polls with selector 0 until it reads 0. No error is expected, and b
            // ends at its move distance of 30.
            Machine.WaitUntil(() => { dev.LmxGetStates(1, 0, ref v); return v == 0; });
            Assert.Equal((0, 30.0), (dev.errorCode, b.CommandPosition));

            dev.LmBeginList(0, 0b1);
            a.SxMoveStart(5000);
            dev.LmEndList(0);
            dev.LmStart(0);
            Machine.WaitUntil(() => a.SxIsBusy());
            // The axis starts from 150 towards 5150. Stopping the list stops the move too, so the
            // axis rests short of 5150.
            dev.LmStop(0);
            Assert.False(a.SxIsBusy());
            Assert.True(a.CommandPosition < 5150);
        }

        [Fact]
        public void BoardIoThroughZalmeRexAndChannels()
        {
            Load();
            int err = 0;
            var d = ZalmeRex.Devices[0];
            // Board DO 3 is looped back to DI 3, so both the output and the input read on.
            Assert.True(ZalmeRex.DoPutOne(0, 3, true, ref err));
            Assert.True(ZalmeRex.DoGetOne(0, 3, ref err) && ZalmeRex.DiGetOne(0, 3, ref err));

            // chList index 5 is channel 5 on both lists because both offsets are 0.
            var dout = (ChInfo_DO)d.doList[0].chList[5];
            var din = (ChInfo_DI)d.diList[0].chList[5];
            dout.State = true;
            Assert.True(din.State);
            dout.Logic = true;      // the output level turns over, the output state stays on
            Assert.True(dout.Logic && dout.State && !din.State);
            // Inverting the input as well turns the low level back into an on state.
            din.Logic = true;
            Assert.True(din.Logic && din.State);

            Assert.True(ZalmeRex.DoPutMulti(0, 0, 16, 0xA5A5, ref err));
            Assert.Equal(0xA5A5UL, ZalmeRex.DoGetMulti(0, 0, 16, ref err));
            // DI channel 5 still reads 1 because its two inversions cancel. The XOR with 0x20
            // clears that bit, leaving 0xA585.
            Assert.Equal(0xA585UL, ZalmeRex.DiGetMulti(0, 0, 16, ref err) ^ 0x20);  // channel 5 inverted twice
            Assert.Equal(0, err);
            // The motion card lists no analog or counter channels.
            Assert.Empty(d.aiList.Concat(d.aoList).Concat(d.cntList));
        }

        [Fact]
        public void DioBoardSingleMultiAndLogic()
        {
            Load();
            int err = 0;
            // Device 2 is the SD404, and its channel 40 loops back to DI 40.
            Assert.True(ZalmeRex.DoPutOne(2, 40, true, ref err));
            Assert.True(ZalmeRex.DiGetOne(2, 40, ref err));
            // With DO logic inverted, the output state stays on but the input reads off until the
            // DI logic is inverted too.
            Assert.True(ZalmeRex.DoSetLogicOne(2, 40, true, ref err) && ZalmeRex.DoGetLogicOne(2, 40, ref err));
            Assert.False(ZalmeRex.DiGetOne(2, 40, ref err));
            Assert.True(ZalmeRex.DiSetLogicOne(2, 40, true, ref err) && ZalmeRex.DiGetLogicOne(2, 40, ref err));
            Assert.True(ZalmeRex.DiGetOne(2, 40, ref err));

            // Writes channels 32-63. 0x80000001 sets the first and last of them, 32 and 63.
            Assert.True(ZalmeRex.DoPutMulti(2, 32, 32, 0x80000001, ref err));
            Assert.Equal(0x80000001UL, ZalmeRex.DoGetMulti(2, 32, 32, ref err));
            Assert.Equal(0x80000001UL, ZalmeRex.DiGetMulti(2, 32, 32, ref err));
            // 64 channels span both boards and go out as two 32-channel writes.
            Assert.True(ZalmeRex.DoPutMulti(2, 0, 64, 0x0000000300000005, ref err));
            Assert.Equal(0x0000000300000005UL, ZalmeRex.DoGetMulti(2, 0, 64, ref err));
            Assert.Equal(0, err);
            // The SD404's DI list starts at offset 32, so chList[1] is DI 33, which was set by the
            // high word above.
            Assert.True(((ChInfo_DI)ZalmeRex.Devices[2].diList[0].chList[1]).State);   // DI 33
        }

        [Fact]
        public void EmergencyResetAndUnload()
        {
            Load();
            var dev = ZalmeRex.Device;
            var a = Axis(0, 0);
            // A velocity move in direction 1 keeps running, so only the emergency can end it.
            Assert.True(a.SxVMoveStart(1));
            dev.Emergency = true;
            Assert.True(dev.Emergency);
            Assert.False(a.SxIsBusy());
            Assert.Equal(4, a.MotorState);                  // stopped abnormally
            // While the axis is in this stopped state, new moves are refused, and errorCode names
            // the software emergency.
            Assert.False(a.SxMove(10, 1));
            Assert.Equal("Abnormally stopped by software emergency setting", Log.GetErrorString(a.errorCode));
            dev.Emergency = false;
            // Clearing Emergency alone is not enough: ResetAlarm is needed before MotorState
            // returns to 0 and moves are accepted.
            a.ResetAlarm();
            Assert.Equal(0, a.MotorState);
            Assert.True(a.SxMove(10, 1));

            a.UnitDistance = 0.25;
            Assert.True(dev.ResetDevice());
            // ResetDevice zeroes the position and restores UnitDistance to 1.0, undoing the 0.25
            // set just before.
            Assert.Equal((0.0, 1.0), (a.CommandPosition, a.UnitDistance));
            Assert.Throws<NotSupportedException>(() => dev.ResetFW());
            Assert.Throws<NotSupportedException>(() => dev.ResetComm());

            Assert.True(dev.UnloadDevice());
            // After unload, the axis object still exists, but its driver calls fail with the
            // invalid-handle error.
            Assert.False(a.SxMove(10, 1));
            Assert.Equal("Invalid Handle", Log.GetErrorString(a.errorCode));
        }

        [Fact]
        public void FailedDriverCallsLogTheirErrorAndKeepTheCache()
        {
            Load();
            var a = Axis(0, 0);
            a.UnitDistance = 0.5;
            // The driver rejects 0 with -400, Log records the function and code, and the property
            // keeps the cached 0.5.
            a.UnitDistance = 0;
            Assert.Equal(-400, a.errorCode);
            Assert.Equal(("cmmCfgSetUnitDist", -400), (Log.lastErrorLog.function, Log.lastErrorLog.errorCode));
            Assert.Equal("Cause divide by zero error", Log.GetErrorString(-400, DevType.PCI_Pulse));
            Assert.Equal(0.5, a.UnitDistance);
            a.MaxSpeed = -1;
            // Setting -1 leaves MaxSpeed reading 6553500, not -1.
            Assert.Equal(6553500, a.MaxSpeed);

            // The master axis 0 does not put out CW/CCW pulses, so axis 1 cannot become its slave.
            var s = Axis(0, 1);
            s.MasterSlave_Enable = 1;
            // The failed registration leaves MasterSlave_Enable at 0 and logs cmmMsRegisterSlave
            // with -5110.
            Assert.Equal(("cmmMsRegisterSlave", -5110, 0), (Log.lastErrorLog.function, s.errorCode, s.MasterSlave_Enable));

            // A soft limit ends the move early as an abnormal stop; a second start is refused.
            a.SoftLimit_P = 100;
            a.SoftLimit_Enable = 1;
            // The move targets 500, stops at the positive soft limit 100 and returns false.
            Assert.False(a.SxMove(500, 1));
            Assert.Equal("Abnormally stopped by positive soft limit", Log.GetErrorString(a.errorCode));
            Assert.Equal(100, a.CommandPosition);
            // A move back away from the limit starts, but a second start during it fails with
            // -5170.
            Assert.True(a.SxMoveStart(-5000));
            Assert.False(a.SxMoveStart(-5000));
            Assert.Equal(-5170, a.errorCode);
            // An open alarm input under logic B stands for an alarm and refuses motion.
            var c = Axis(0, 2);
            c.Alarm_Logic = 1;
            // Bit 0 of MioState is set as soon as the alarm logic is inverted, before any move is
            // tried.
            Assert.Equal(1, c.MioState & 1);
            Assert.False(c.SxMove(10, 1));
            Assert.Equal(-5009, c.errorCode);
        }
    }
}
