/*
 * These xUnit tests drive the EtherCAT device through ZalmeRex, its list-motion calls and the
 * GInterpreter that runs G-code blocks on it. Every test begins with Load, so no test sees
 * another's axes, lists or outputs. Helpers build GMotionBlocks and a GProject with one unit per
 * axis, then read back command positions and list-motion status. Motion runs while the test thread
 * goes on, so each check after a start polls with Machine.WaitUntil before it asserts.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using ElvaVia.EtherCAT;
using ElvaVia.GCode;
using ElvaVia.GCode.Enums;
using Xunit;

namespace ElvaVia.Tests
{
    /// <summary>
    /// List motion of the EtherCAT board and the G-code run on it: the LX550 of the stand-in
    /// machine (stubs/ecat) with its servo axes 0 to 2 and its DO module (DI n reads DO n).
    /// </summary>
    public class GCodeTests
    {
        /// <summary>
        /// Reset must come before DeviceLoad so positions, servo states and lists left by an
        /// earlier test are gone. The cast holds because the device was loaded as EtherCAT.
        /// </summary>
        static Info_Dev_EtherCAT Load()
        {
            Machine.Reset();
            Assert.True(ZalmeRex.DeviceLoad(DevType.EtherCAT));
            return (Info_Dev_EtherCAT)ZalmeRex.Device;
        }

        /// <summary>
        /// Every block is marked as a move, dwells included, and only X, Y and Z are set. IsFirst,
        /// IsLast and the other flags are left for the caller.
        /// </summary>
        static GMotionBlock Block(MotionType type, double x, double y, double z = 0, float feed = 600, int line = 0)
        {
            var b = new GMotionBlock { MotionType = type, IsMove = true, Feed = feed, LineIndex = line, sourceName = "main.nc" };
            b.space.X.Pos = x; b.space.Y.Pos = y; b.space.Z.Pos = z;
            return b;
        }

        /// <summary>
        /// The centre goes into Pos_Center of X and Y only, so every arc built here lies in the XY
        /// plane.
        /// </summary>
        static GMotionBlock Arc(MotionType type, double x, double y, double cx, double cy, double z = 0)
        {
            var b = Block(type, x, y, z);
            b.space.X.Pos_Center = cx; b.space.Y.Pos_Center = cy;
            return b;
        }

        /// <summary>
        /// The same unit is set on axes 0 to 2; Init later copies it to UnitDistance, but only on
        /// the axes in the interpreter's mask. Blocks keep the given order, so the first and last
        /// block must carry IsFirst and IsLast.
        /// </summary>
        static GProject Project(double unit, params GMotionBlock[] blocks)
        {
            var project = new GProject("job");
            for (int id = 0; id < 3; id++) Assert.True(project.SetUnit_mm(id, unit));
            project.motionBlockList.AddRange(blocks);
            return project;
        }

        /// <summary>
        /// Rounding to six places lets arc end points compare exactly with Assert.Equal despite
        /// floating-point error.
        /// </summary>
        static double[] Position() => ZalmeRex.Motion.axisList.Select(a => Math.Round(a.CommandPosition, 6)).ToArray();

        /// <summary>
        /// Reads list 0 only and ignores the error code. Tuple: command kind, id of the running
        /// item, list state and items still queued.
        /// </summary>
        static (int cmd, int step, int state, int left) ListState(Info_Dev dev)
        {
            int cmd = 0, step = 0, state = 0, err = 0;
            SafeNativeMethods.ecmLmSt_GetRunStepInfo(dev.ID, 0, ref cmd, ref step, ref state, ref err);
            return (cmd, step, state, SafeNativeMethods.ecmLmSt_GetRemStepCount(dev.ID, 0, ref err));
        }

        [Fact]
        public void ListMotionQueuesItemsRunsThemAndReportsTheRunningStepAndTheStepsLeft()
        {
            var dev = Load();
            var mot = dev.Motion;
            mot.axisList.ForEach(a => a.IsServoOn = true);
            int err = 0;
            // Mask 0b011 maps axes 0 and 1 to interpolation group 0, so axis 2 never moves in this
            // test.
            Assert.True(mot.IxMapAxes(0, 0b011, 0, ref err));
            Assert.True(mot.IxSetSpeedPattern(0, 1, 1, 10000, 100000, 100000, 0, 0, ref err));

            // Between LmBeginList and LmEndList, the interpolation calls are queued and do not
            // move the axes. Each LmSetNextItemId sets the id the next queued item reports as its
            // step.
            dev.LmBeginList(0, 0b011);
            Assert.Equal(0, dev.LmClearQueue(0));
            Assert.Equal(0, dev.LmSetQueDepth(0, 8));
            dev.LmSetNextItemId(0, 10);
            Assert.True(mot.IxLineTo(0, new[] { 1000.0, 0 }, ref err));              // 0.1 s
            dev.LmSetNextItemId(0, 11);
            Assert.Equal(0, dev.LmDelay(0, 100));
            dev.LmSetNextItemId(0, 12);
            Assert.True(mot.IxArcPTo(0, 1000, 500, 1000, 1000, 1, ref err));        // half circle through (1500, 500)
            dev.LmEndList(0);
            // Before LmStart nothing runs, and all three items are left.
            Assert.Equal((0, 0, 0, 3), ListState(dev));
            Assert.Equal(new[] { 0.0, 0, 0 }, Position());                            // queued, nothing moves yet

            dev.LmStart(0);
            // The asserts tie command kind 1 to the line, 5 to the delay and 3 to the arc; state 2
            // is running, and the count excludes the running item.
            Assert.Equal((1, 10, 2, 2), ListState(dev));
            Machine.WaitUntil(() => ListState(dev).step == 11);
            // The line has ended at X 1000 while the 100 ms delay runs, with one item still
            // queued.
            Assert.Equal((5, 11, 2, 1), ListState(dev));
            Assert.Equal(new[] { 1000.0, 0, 0 }, Position());
            Machine.WaitUntil(() => ListState(dev).step == 12);
            // Waiting for X past 1400 checks mid-arc, before the end point, that no items are
            // left.
            Machine.WaitUntil(() => mot[0].CommandPosition > 1400);
            Assert.Equal((3, 12, 2, 0), ListState(dev));
            // State 3 marks the list as done, and the arc ends at (1000, 1000).
            Machine.WaitUntil(() => ListState(dev).state == 3);
            Assert.Equal(new[] { 1000.0, 1000, 0 }, Position());

            // Ended, the list no longer takes moves: they run at once.
            Assert.True(mot.IxLineTo(0, new[] { 0.0, 1000 }, ref err));
            Assert.Equal(new[] { 0.0, 1000, 0 }, Position());
            dev.LmStop(0);
            // LmStop brings every field of the list status back to zero.
            Assert.Equal((0, 0, 0, 0), ListState(dev));
        }

        [Fact]
        public void AProgramRunsThroughTheListMotionToItsEndPoint()
        {
            Load();
            var line = Block(MotionType.LINE, 10, 20, 5);
            line.HasIOControl = true; line.IoChannel = 3; line.IoState = true;
            var dwell = Block(MotionType.DWELL, 0, 0);
            dwell.Dwell = 50;
            var last = Block(MotionType.LINE, 5, 5, 2);
            last.IsLast = true; last.HasIOControl = true; last.IoChannel = 4; last.IoState = true; last.IoAfterMotion = true;
            var first = Block(MotionType.RAPID, 10, 0, 5);
            first.IsFirst = true;
            // Six blocks: a rapid, a line with output 3, a CW arc, a 50 dwell, a CCW arc and a
            // last line with output 4 set after its motion.
            var project = Project(100, first, line, Arc(MotionType.CW, 30, 20, 20, 20, 5), dwell, Arc(MotionType.CCW, 40, 30, 30, 30, 5), last);

            var run = new GInterpreter(project, 0b111);
            var lines = new List<int>();
            run.DebugLineChangeEvent += (name, no) => { lock (lines) lines.Add(no); };
            // The mask 0b111 maps all three axes, so Init sets their unit to 100 and turns on
            // every servo.
            Assert.True(run.Init());
            Assert.Equal(new[] { 100.0, 100, 100 }, ZalmeRex.Motion.axisList.Select(a => a.UnitDistance));
            Assert.All(ZalmeRex.Motion.axisList, a => Assert.True(a.IsServoOn));
            run.Start();
            Assert.True(run.IsRun);
            // Both conditions are needed: the debug events can still arrive after IsRun drops.
            Machine.WaitUntil(() => !run.IsRun && lines.Count == 2);

            Assert.Empty(run.errorList);
            // RegistNo equals the number of blocks, and none remain.
            Assert.Equal(6, run.RegistNo);
            Assert.Equal(0, run.RemainCount);
            Assert.Equal(new[] { 5.0, 5, 2 }, Position());
            int err = 0;
            Assert.True(ZalmeRex.DiGetOne(3, ref err));                 // M-code outputs, read back through the wiring
            Assert.True(ZalmeRex.DiGetOne(4, ref err));
            // No block is a break point, and both debug events report -1.
            Assert.Equal(new[] { -1, -1 }, lines);
        }

        [Fact]
        public void PauseResumeAndStopControlTheRun()
        {
            Load();
            var first = Block(MotionType.LINE, 100, 0, feed: 6000);          // 100 units/s: 1 s a block
            first.IsFirst = true;
            var second = Block(MotionType.LINE, 100, 100, feed: 6000);
            second.IsLast = true;
            var run = new GInterpreter(Project(1, first, second), 0b111);
            Assert.True(run.Init());
            run.Start();
            Machine.WaitUntil(() => ZalmeRex.Motion[0].CommandPosition > 10);
            // Pause lets the first block reach X 100; the sleep then shows that the second block
            // does not start. The run stays active with one block left.
            run.Pause();                                                // the running block ends, then the run waits
            Machine.WaitUntil(() => ZalmeRex.Motion[0].CommandPosition == 100);
            System.Threading.Thread.Sleep(100);
            Assert.Equal(new[] { 100.0, 0, 0 }, Position());
            Assert.True(run.IsRun);
            Assert.Equal(1, run.RemainCount);

            run.Resume();
            Machine.WaitUntil(() => ZalmeRex.Motion[1].CommandPosition > 10);
            // Stop takes effect at once: IsRun drops, and Y stays put 50 ms later. Its range shows
            // it stopped within the second block.
            run.Stop();
            Assert.False(run.IsRun);
            double y = ZalmeRex.Motion[1].CommandPosition;
            System.Threading.Thread.Sleep(50);
            Assert.Equal(y, ZalmeRex.Motion[1].CommandPosition);
            Assert.InRange(y, 10, 99);
        }

        [Fact]
        public void BreakPointsStopTheRunAndStepsShowTheSpeedProfileOfEachBlock()
        {
            Load();
            var b1 = Block(MotionType.LINE, 10, 0, feed: 1000, line: 1);
            b1.IsFirst = true;
            var b2 = Block(MotionType.LINE, 20, 0, feed: 2000, line: 2);
            b2.IsSpeedChanged = true; b2.Feed_prv = 1000; b2.IsBreak = true;
            var b3 = Block(MotionType.LINE, 30, 0, feed: 2000, line: 3);
            var b4 = Block(MotionType.LINE, 40, 0, feed: 2000, line: 4);
            b4.IsLast = true;
            // Unit 60 makes speed equal to feed, so feeds 1000 and 2000 come back as speeds in the
            // profile.
            var run = new GInterpreter(Project(60, b1, b2, b3, b4), 0b111);      // unit 60: speed = feed
            var lines = new List<int>();
            run.DebugLineChangeEvent += (name, no) => { lock (lines) lines.Add(no); };
            Assert.True(run.Init());

            // (work, accel, decel, init, end) of the interpolation map, as the last block set it.
            Func<double[]> profile = () =>
            {
                int vec = 0, mode = 0, err = 0;
                double work = 0, acc = 0, dec = 0, init = 0, end = 0;
                Assert.True(ZalmeRex.Motion.IxGetSpeedPattern(0, ref vec, ref mode, ref work, ref acc, ref dec, ref init, ref end, ref err));
                return new[] { work, acc, dec, init, end };
            };

            run.Start();
            // The break on b2 holds the run with b1 done at X 10, and debugInfo shows b2 as next.
            Machine.WaitUntil(() => lines.Contains(2));                         // the break point stops before block 2
            Assert.True(run.IsRun);
            Assert.Same(b2, run.debugInfo.nextMotionBlock);
            Assert.Equal(new[] { 10.0, 0, 0 }, Position());
            Assert.Equal(new[] { 1000.0, 1000, 0, 0, 1000 }, profile());   // first: speeds up from 0, no slowing down

            // Setting IsRunByStep lets one block run. The debug event then reports the next
            // block's line before the run waits again.
            run.debugInfo.IsRunByStep = true;
            Machine.WaitUntil(() => lines.Contains(3));                         // one step, then it stops again
            Assert.Equal(new[] { 20.0, 0, 0 }, Position());
            // b2 marks a speed change from Feed_prv 1000: init 1000, and accel and decel at 2000.
            Assert.Equal(new[] { 2000.0, 2000, 2000, 1000, 2000 }, profile());   // changed: starts from the previous feed

            run.debugInfo.IsRunByStep = true;
            Machine.WaitUntil(() => lines.Contains(4));
            Assert.Equal(new[] { 30.0, 0, 0 }, Position());
            Assert.Equal(new[] { 2000.0, 0, 0, 2000, 2000 }, profile());   // steady: no ramps

            // Start again runs from the waiting block to the end without further stops.
            run.Start();                                                // runs on to the end
            Machine.WaitUntil(() => !run.IsRun);
            Assert.Equal(new[] { 40.0, 0, 0 }, Position());
            // The last block ends at speed 0, with decel 2000.
            Assert.Equal(new[] { 2000.0, 0, 2000, 2000, 0 }, profile());   // last: slows down to 0
        }

        [Fact]
        public void InitChecksAxesAndBlocksAndSetsUpTheMappedAxes()
        {
            Load();
            var project = Project(1000);
            var run = new GInterpreter(project, 0b110);
            // With no blocks, Init fails with one message and nothing else.
            Assert.False(run.Init());
            Assert.Equal(new[] { "There are no moveable blocks" }, run.errorList);
            project.motionBlockList.Add(Block(MotionType.LINE, 1, 1));
            // Mask 0b1111 asks for axis 3, which this three-axis machine lacks, so Init lists it
            // as empty.
            run = new GInterpreter(project, 0b1111);
            Assert.False(run.Init());
            Assert.Equal(new[] { "Not Enough Axis", "\tAxis 03 is empty" }, run.errorList);
            // Start after a failed Init does not begin a run.
            run.Start();
            Assert.False(run.IsRun);

            run = new GInterpreter(project, 0b110);
            Assert.True(run.Init());
            Assert.Empty(run.errorList);
            // Only axes 1 and 2 of mask 0b110 take the unit 1000 and servo on; axis 0 keeps unit 1
            // and stays off.
            Assert.Equal(new[] { 1.0, 1000, 1000 }, ZalmeRex.Motion.axisList.Select(a => a.UnitDistance));
            Assert.Equal(new[] { false, true, true }, ZalmeRex.Motion.axisList.Select(a => a.IsServoOn));
        }

        [Fact]
        public void HomeMoveStartHomesTheMappedAxesWithinItsTimeout()
        {
            Load();
            var project = Project(1000, Block(MotionType.LINE, 1, 1));
            project.machineInfo.homingTimeOut = 60000;
            var run = new GInterpreter(project, 0b110);
            Assert.True(run.Init());

            var sw = Stopwatch.StartNew();
            // The timeout argument of 100 ends the call within 3 s, though the project's
            // homingTimeOut is 60000; the call returns false. Axes 1 and 2 are then stopped by
            // hand, since they are still moving toward home.
            Assert.False(run.HomeMoveStart(0, 1e6, 1e5, 100));          // about 10 s to the home sensor
            Assert.InRange(sw.ElapsedMilliseconds, 100, 3000);
            ZalmeRex.Motion[1].SxStop(0);
            ZalmeRex.Motion[2].SxStop(0);

            Assert.True(run.HomeMoveStart(0, 1e9, 1e8, 5000));
            // At the higher speeds homing succeeds, and HomeSuccess is 1 only on the mapped axes 1
            // and 2.
            Assert.Equal(new[] { 0, 1, 1 }, ZalmeRex.Motion.axisList.Select(a => a.HomeSuccess));
        }

        [Fact]
        public void SaveAndLoadRoundTripAProject()
        {
            Load();
            string dir = Path.Combine(Path.GetTempPath(), "elvavia-gproject");
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "main.nc"), "G01 X1");
            var arc = Arc(MotionType.CW, 30, 20, 20, 25);
            arc.IsBreak = true; arc.HasIOControl = true; arc.IoChannel = 3;
            var project = Project(250, arc);
            project.machineInfo.isHomingOnInit = true;
            project.ProjectPath = dir;
            // Save writes into the output folder, so that folder is created first.
            Directory.CreateDirectory(project.OutputDirPath);
            project.Save(project.OutputFilePath);

            // Load on a new GProject returns the project read back, with name, path, file list,
            // machine setup and blocks.
            var back = new GProject().Load(project.OutputFilePath);
            Assert.Equal(("job", dir), (back.ProjectName, back.ProjectPath));
            Assert.Contains(back.fileInfoList, f => f.filePath.EndsWith("main.nc"));
            Assert.Equal(250, back.machineInfo.axisSetup[2].unitDist_mm);
            Assert.True(back.machineInfo.isHomingOnInit);
            var b = back.motionBlockList.Single();
            Assert.Equal((MotionType.CW, 30.0, 20.0, 20.0, 25.0), (b.MotionType, b.space.X.Pos, b.space.Y.Pos, b.space.X.Pos_Center, b.space.Y.Pos_Center));
            Assert.True(b.IsBreak && b.HasIOControl && b.IoChannel == 3);

            string other = Path.GetTempFileName();                     // a file that holds no project
            // The file holds a Version serialized with BinaryFormatter rather than a project. Load
            // throws SerializationException on it.
            using (var s = File.Create(other)) new BinaryFormatter().Serialize(s, new Version(1, 2));
            Assert.Throws<SerializationException>(() => new GProject().Load(other));
        }
    }
}
