/*
 * Exercises the ADLib wrapper SafeNativeMethods end to end: path optimisation over a point list,
 * the spline reference and motion tables with their run states, trigger compare driven by a spline
 * run, release of the native object on Dispose, and the error codes for bad indices and unknown
 * slaves. Spline builds a shared four-point reference path and its motion table, and the spline
 * and trigger tests start from it. Each test calls Machine.Reset first and makes its own
 * SafeNativeMethods instance. Arguments passed as ref to an array's first element hand over the
 * array's start, so a whole coordinate pair or point list travels in one call.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using ElvaVia.ADLib;
using Xunit;

namespace ElvaVia.Tests
{
    /// <summary>
    /// ADLib through ElvaVia.ADLib.SafeNativeMethods on the ADLibrary_x64 stand-in (stubs/adlib):
    /// error codes 2 index outside the table, 3 not ready, 5 no such net/slave/channel.
    /// </summary>
    public class ADLibTests
    {
        /// <summary>
        /// The three error codes named in the class summary, and the slave address the trigger
        /// tests initialise; another address, such as 0x2000 below, is unknown and gives ErrNoDev.
        /// </summary>
        const int ErrIndex = 2, ErrState = 3, ErrNoDev = 5, Slave = 0x1001;

        /// <summary>
        /// Looks up the run-status enum by name in the library's assembly and turns a member name
        /// into its integer, so the result compares with the ints that Spl_GetRunSts and
        /// Spl_GetRunStepSts return.
        /// </summary>
        static int Sts(string name) => (int)Enum.Parse(typeof(SafeNativeMethods).Assembly.GetType("ElvaVia.ADLib.ESplRunSts"), name);

        /// <summary>
        /// Axes 0 and 1 at 20 units/s: reference points (0,0) trigger, (5,0), (10,0), (10,10) trigger,
        /// made with add, insert and edit; the motion table is built every 10 ms (0.2 units an item).
        /// </summary>
        static SafeNativeMethods Spline()
        {
            var ad = new SafeNativeMethods();
            int err = 0;
            // Axes come first: adding a reference point before any axes are set fails with
            // ErrState, as the error-code test shows.
            Assert.True(ad.Spl_SetAxes(2, new[] { 0, 1 }, ref err));
            // Type 1, mode 0, speed 20, acceleration 200 and deceleration 300; Spl_GetSpeedPatt
            // later reads all five back unchanged.
            Assert.True(ad.Spl_SetSpeedPatt(1, 0, 20, 200, 300, ref err));
            Assert.True(ad.Spl_RefTable_AddItem(new[] { 0.0, 0 }, true, ref err));
            Assert.True(ad.Spl_RefTable_AddItem(new[] { 10.0, 0 }, false, ref err));
            Assert.True(ad.Spl_RefTable_AddItem(new[] { 10.0, 10 }, true, ref err));
            var p = new[] { 5.0, 5 };
            // Inserting at index 1 puts (5,5) with a trigger between (0,0) and (10,0); both
            // coordinates are read from the array start.
            Assert.True(ad.Spl_RefTable_InsertItem(1, ref p[0], true, ref err));
            p[1] = 0;
            // With y now 0, the edit leaves point 1 at (5,0) without a trigger, which
            // Spl_RefTable_GetItemData later reads back.
            Assert.True(ad.Spl_RefTable_EditItem(1, ref p[0], false, ref err));
            // The path is 5+5+10 = 20 units long; at 20 units/s a 10 ms step moves 0.2 units, so
            // there are 20/0.2 = 100 steps and 101 items.
            Assert.True(ad.Spl_MotTable_Build(10, ref err));
            return ad;
        }

        /// <summary>
        /// Optimises a five-point path, checks the lengths before and after and the reordered
        /// output, then round-trips the points through CSV.
        /// </summary>
        [Fact]
        public void PathOptimisationShortensThePathAndWritesIt()
        {
            Machine.Reset();
            var ad = new SafeNativeMethods();
            // Flat x,y pairs (0,0),(10,0),(1,0),(9,0),(2,0); taken in this order the legs are
            // 10+9+8+7 = 34.
            var pts = new[] { 0.0, 0, 10, 0, 1, 0, 9, 0, 2, 0 };
            ad.Opt_Input(ref pts[0], pts.Length);
            // Option 3 is set only so the test can check that it reads back as 2.5.
            ad.Opt_SetOption(3, 2.5);
            ad.Opt_Run(0);
            Assert.Equal(34, ad.Opt_GetInPathLength());
            // Visiting the points in the order 0,1,2,9,10 gives legs of 1+1+7+1 = 10.
            Assert.Equal(10, ad.Opt_GetOutPathLength());
            Assert.Equal(2.5, ad.Opt_GetOption(3));
            Assert.True(ad.Opt_GetOptExecTime() >= 0);
            var outp = new double[20];
            // n goes in as the buffer's capacity in doubles and comes back as the count written,
            // 10 for five points, so only the first n values are compared.
            int n = outp.Length;
            ad.Opt_Output(ref outp[0], ref n);
            Assert.Equal(new[] { 0.0, 0, 1, 0, 2, 0, 9, 0, 10, 0 }, new ArraySegment<double>(outp, 0, n));

            string file = Path.Combine(Path.GetTempPath(), "adlib-path.csv");
            // The CSV holds one x,y line per point in the optimised order.
            ad.Opt_SaveCSV(file);
            Assert.Equal(new[] { "0,0", "1,0", "2,0", "9,0", "10,0" }, File.ReadAllLines(file));
            // A header line is written first; the length below shows it is not read as a point,
            // which leaves (0,0),(3,4),(0,1).
            File.WriteAllLines(file, new[] { "x,y", "0,0", "3,4", "0,1" });
            ad.Opt_LoadCSV(file);
            // In file order the legs are 5 and √(9+9) = √18, about 9.243 in all; the last argument
            // compares to 9 decimal places.
            Assert.Equal(5 + Math.Sqrt(18), ad.Opt_GetInPathLength(), 9);
            ad.Opt_Run(0);
            // Going to (0,1) first and then to (3,4) gives 1 + √18.
            Assert.Equal(1 + Math.Sqrt(18), ad.Opt_GetOutPathLength(), 9);
        }

        /// <summary>
        /// Reads back the settings and tables Spline built, runs the motion table through hold,
        /// resume, completion and stop, then edits and clears the tables.
        /// </summary>
        [Fact]
        public unsafe void SplineTablesAndRunFollowTheSettings()
        {
            Machine.Reset();
            var ad = Spline();
            int err = 0, type = 0, mode = 0, run = 0, rem = 0;
            double vel = 0, acc = 0, dec = 0;
            Assert.True(ad.Spl_GetSpeedPatt(ref type, ref mode, ref vel, ref acc, ref dec, ref err));
            Assert.Equal((1, 0, 20.0, 200.0, 300.0), (type, mode, vel, acc, dec));
            Assert.Equal(1, ad.Spl_GetAxisAt(1, ref err));
            // By the scale of the trigger test, where -50000 is 50 ms, -2000 sets triggers 2 ms
            // early.
            Assert.True(ad.Spl_SetMinTrgIntv(15, ref err) && ad.Spl_SetTrgOfsTime(-2000, ref err));
            Assert.Equal((2, 15, -2000), (ad.Spl_GetNumAxes(ref err), ad.Spl_GetMinTrgIntv(ref err), ad.Spl_GetTrgOfsTime(ref err)));

            var buf = new double[2];
            bool trg = true;
            Assert.Equal(4, ad.Spl_RefTable_GetSize(ref err));
            // trg starts true, so reading false shows the call wrote it; passing it by pointer is
            // why the method is unsafe.
            Assert.True(ad.Spl_RefTable_GetItemData(1, ref buf[0], &trg, ref err));
            Assert.Equal((5.0, 0.0, false), (buf[0], buf[1], trg));

            // 20 units of path at 0.2 units an item; the reference points are items, the rest lie between
            Assert.Equal(101, ad.Spl_MotTable_GetSize(ref err));
            // Reference point 1 lies 5 units along the path, 5/0.2 = item 25; point 3 is the end
            // of the path, 20/0.2 = item 100.
            Assert.Equal(25, ad.Spl_MotTable_GetItemIdxOfRefp(1, ref err));
            Assert.Equal(100, ad.Spl_MotTable_GetItemIdxOfRefp(3, ref err));
            Assert.Equal(5, ad.Spl_MotTable_GetAxisPosAt(25, 0, ref err));
            // Item 12 is nominally 12 × 0.2 = 2.4 units along the first straight, so x is only
            // checked to lie between 2 and 3.
            Assert.InRange(ad.Spl_MotTable_GetAxisPosAt(12, 0, ref err), 2, 3);

            Assert.Equal(Sts("SPLRUN_STS_RUN_IDLE"), ad.Spl_GetRunSts(ref run, ref rem, ref err));
            // Starting from item 0 turns the idle run busy, and holding it pauses it at once.
            Assert.True(ad.Spl_Move_Start(0, ref err));
            Assert.Equal(Sts("SPLRUN_STS_RUN_BUSY"), ad.Spl_GetRunSts(ref run, ref rem, ref err));
            Assert.True(ad.Spl_Move_SetHold(true, ref err));
            Assert.Equal(Sts("SPLRUN_STS_PAUSED"), ad.Spl_GetRunSts(ref run, ref rem, ref err));
            Thread.Sleep(50);
            // After 50 ms on hold the step count must not have moved, and done plus remaining
            // still covers all 100 steps.
            int held = run;
            Assert.Equal(Sts("SPLRUN_STS_PAUSED"), ad.Spl_GetRunStepSts(ref run, ref err));
            Assert.Equal((held, 100), (run, run + rem));
            Assert.True(ad.Spl_Move_SetHold(false, ref err));
            // Polls every 10 ms for at most 300 rounds, about 3 s, while the run stays busy; 100
            // steps of 10 ms need about 1 s.
            for (int i = 0; i < 300 && ad.Spl_GetRunSts(ref run, ref rem, ref err) == Sts("SPLRUN_STS_RUN_BUSY"); i++) Thread.Sleep(10);
            Assert.Equal(Sts("SPLRUN_STS_RUN_COMPT"), ad.Spl_GetRunSts(ref run, ref rem, ref err));
            // On completion all 100 steps are done and none remain.
            Assert.Equal((100, 0), (run, rem));

            // Starting at item 50 leaves 100 − 50 = 50 steps; the stop returns the run to idle and
            // keeps that total.
            Assert.True(ad.Spl_Move_Start(50, ref err));
            Assert.True(ad.Spl_Move_Stop(ref err));
            Assert.Equal(Sts("SPLRUN_STS_RUN_IDLE"), ad.Spl_GetRunSts(ref run, ref rem, ref err));
            Assert.Equal(50, run + rem);

            var p = new[] { 7.0, 7 };
            // Inserting an item at 0 shifts every later item up by one, so reference point 3 moves
            // from item 100 to item 101; the delete below moves it back.
            Assert.True(ad.Spl_MotTable_InsertItem(0, ref p[0], ref err));
            Assert.Equal(101, ad.Spl_MotTable_GetItemIdxOfRefp(3, ref err));
            // Item 60 is overwritten with (7,7), and axis 1 reads 7 there.
            Assert.True(ad.Spl_MotTable_DeleteItem(0, ref err) && ad.Spl_MotTable_EditItem(60, ref p[0], ref err));
            Assert.Equal((100, 7.0), (ad.Spl_MotTable_GetItemIdxOfRefp(3, ref err), ad.Spl_MotTable_GetAxisPosAt(60, 1, ref err)));
            Assert.True(ad.Spl_RefTable_Clear(ref err) && ad.Spl_MotTable_Clear(ref err));
            Assert.Equal((0, 0), (ad.Spl_RefTable_GetSize(ref err), ad.Spl_MotTable_GetSize(ref err)));
            // With both tables empty, the run reports disabled rather than idle.
            Assert.Equal(Sts("SPLRUN_STS_DISABLED"), ad.Spl_GetRunSts(ref run, ref rem, ref err));
        }

        /// <summary>
        /// Runs the spline with trigger compare on net 1, using two points taken from the path and
        /// one off it, and checks the fired, fault and manual-output counts.
        /// </summary>
        [Fact]
        public void TriggerCompareFiresAlongTheSplineAndByHand()
        {
            Machine.Reset();
            var ad = Spline();
            int err = 0, x = 0, y = 0, pos = 0, cnt = 0, faults = 0, run = 0, rem = 0;
            Assert.True(ad.SetEcatNet(1));
            Assert.Equal(1, ad.GetEcatNet());
            Assert.True(ad.Trg_InitCmp(1, Slave, ref err));
            // Both encoder counts start at 1000, so a path coordinate c is compared as encoder
            // value 1000 + c.
            Assert.True(ad.Trg_SetEnc(1, Slave, 0, 0, 1000, ref err));
            Assert.True(ad.Trg_GetEncStatus(1, Slave, 0, ref x, ref y, ref err));
            Assert.Equal((1000, 1000), (x, y));

            // each trigger point fires 50 ms before the run reaches it: 5 items of 10 ms
            Assert.True(ad.Spl_SetTrgOfsTime(-50000, ref err));
            var t0 = new double[2];
            var t3 = new double[2];
            // A trigger position is where the run stands when the trigger fires: point 0, at the
            // start, stays (0,0), while point 3 is taken 5 items before its item 100, at item 95.
            Assert.True(ad.Spl_RefTable_GetTrggerPosOf(0, ref t0[0], ref err));
            Assert.True(ad.Spl_RefTable_GetTrggerPosOf(3, ref t3[0], ref err));
            Assert.Equal((0.0, 0.0), (t0[0], t0[1]));
            Assert.Equal((ad.Spl_MotTable_GetAxisPosAt(95, 0, ref err), ad.Spl_MotTable_GetAxisPosAt(95, 1, ref err)), (t3[0], t3[1]));

            // the second entry lies off the path: passed over, it becomes a fault
            var table = new[] { 1000 + (int)Math.Round(t0[0]), 1000 + (int)Math.Round(t0[1]), 500, 500 };
            // The table is flat x,y pairs, so four ints make two entries; SetCmpData then writes
            // point 3's trigger position as entry 2, and the count of 3 below makes the compare
            // use all three.
            Assert.True(ad.Trg_SetCmpTable(1, Slave, 0, ref table[0], table.Length, ref err));
            Assert.True(ad.Trg_SetCmpData(1, Slave, 0, 2, 1000 + (int)Math.Round(t3[0]), 1000 + (int)Math.Round(t3[1]), ref err));
            Assert.True(ad.Trg_SetCmpNum(1, Slave, 0, 3, ref err));
            Assert.True(ad.Trg_SetCmp(1, Slave, 0, 0, 10, 1, ref err));
            // Encoder and compare are switched on only after the table is complete and before the
            // run starts.
            Assert.True(ad.Trg_SetEncEnable(1, Slave, 0, 1, ref err) && ad.Trg_SetCmpEnable(1, Slave, 0, 1, ref err));

            Assert.True(ad.Spl_Move_Start(0, ref err));
            for (int i = 0; i < 300 && ad.Spl_GetRunSts(ref run, ref rem, ref err) == Sts("SPLRUN_STS_RUN_BUSY"); i++) Thread.Sleep(10);
            Assert.True(ad.Trg_GetCmpStatus(1, Slave, 0, ref pos, ref cnt, ref faults, ref err));
            // Position 3 means every entry was passed: 2 fired, and the off-path (500,500) counts
            // as the single fault.
            Assert.Equal((3, 2, 1), (pos, cnt, faults));
            Assert.True(ad.Trg_GetCmpFaultData(1, Slave, 0, 0, ref x, ref y, ref err));
            Assert.Equal((500, 500), (x, y));
            Assert.True(ad.Trg_GetEncStatus(1, Slave, 0, ref x, ref y, ref err));
            // The encoders end at 1000 + (10,10), the last point of the path.
            Assert.Equal((1010, 1010), (x, y));

            Assert.True(ad.Trg_ManualOut(1, Slave, 0, ref err));
            Assert.True(ad.Trg_GetCmpStatus(1, Slave, 0, ref pos, ref cnt, ref faults, ref err));
            // A manual output adds one to the fired count, 2 → 3, without any path point.
            Assert.Equal(3, cnt);
        }

        /// <summary>
        /// Reads the private field p by reflection and takes an IUnknown pointer to it, which adds
        /// a COM reference the caller must Release; NoInlining keeps the field value in this frame,
        /// so the test's own frame holds no reference to it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static IntPtr NativeObject(SafeNativeMethods ad)
        {
            return Marshal.GetIUnknownForObject(typeof(SafeNativeMethods).GetField("p", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ad));
        }

        [Fact]
        public void DisposeReleasesTheNativeObject()
        {
            Machine.Reset();
            var ad = new SafeNativeMethods();
            IntPtr unk = NativeObject(ad);
            ad.Dispose();
            // After Dispose the wrapper has dropped its object, so any call fails with
            // NullReferenceException.
            Assert.Throws<NullReferenceException>(() => ad.Opt_GetOption(0));
            // Two collect-and-finalize rounds let the runtime release anything it still holds on
            // the object.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Assert.Equal(0, Marshal.Release(unk));   // only the reference taken here was left
            // Keeps ad reachable up to here, so the count reflects Dispose and not a finalizer run
            // on the wrapper.
            GC.KeepAlive(ad);
        }

        /// <summary>
        /// Each failing call returns false, or -1 or 0 for value getters, and sets err to one of
        /// the codes in the class summary.
        /// </summary>
        [Fact]
        public unsafe void IndicesOutsideTheTablesAndUnknownSlavesGiveErrorCodes()
        {
            Machine.Reset();
            var ad = new SafeNativeMethods();
            int err = 0, x = 0, y = 0;
            var buf = new double[2];
            bool trg = false;
            // No axes are set yet, so adding a point is refused as not ready.
            Assert.False(ad.Spl_RefTable_AddItem(new[] { 1.0, 2 }, false, ref err));
            Assert.Equal(ErrState, err);
            // After this, two axes and one point are set, so 0 is the only valid reference index.
            Assert.True(ad.Spl_SetAxes(2, new[] { 3, 4 }, ref err) && ad.Spl_RefTable_AddItem(new[] { 1.0, 2 }, false, ref err));
            Assert.False(ad.Spl_RefTable_GetItemData(1, ref buf[0], &trg, ref err));
            Assert.Equal(ErrIndex, err);
            Assert.False(ad.Spl_RefTable_EditItem(-1, ref buf[0], true, ref err));
            Assert.Equal(ErrIndex, err);
            // The axis positions are 0 and 1, so 2 is outside the range and the call returns -1.
            Assert.Equal(-1, ad.Spl_GetAxisAt(2, ref err));
            Assert.Equal(ErrIndex, err);
            // One point is too few to build a path, so the motion table stays empty.
            Assert.False(ad.Spl_MotTable_Build(10, ref err));   // one point makes no path
            Assert.Equal(ErrState, err);
            // The motion table is empty, so item 0 is outside it and the getter returns 0.
            Assert.Equal(0, ad.Spl_MotTable_GetAxisPosAt(0, 0, ref err));
            Assert.Equal(ErrIndex, err);
            Assert.False(ad.Spl_Move_Start(0, ref err));
            Assert.Equal(ErrState, err);
            // With no motion table, the step status reports disabled.
            Assert.Equal(Sts("SPLRUN_STS_DISABLED"), ad.Spl_GetRunStepSts(ref x, ref err));

            // Net 7 is refused and the selected net stays 0.
            Assert.False(ad.SetEcatNet(7));
            Assert.Equal(0, ad.GetEcatNet());
            Assert.False(ad.Trg_InitCmp(0, 0x2000, ref err));
            Assert.Equal(ErrNoDev, err);
            Assert.False(ad.Trg_ManualOut(0, Slave, 0, ref err));   // not initialised
            Assert.Equal(ErrState, err);
            Assert.True(ad.Trg_InitCmp(0, Slave, ref err));
            // Channel 2 on a known slave is refused with the no-device code, not the index code.
            Assert.False(ad.Trg_ManualOut(0, Slave, 2, ref err));
            Assert.Equal(ErrNoDev, err);
            // Compare entry 999 lies past the table.
            Assert.False(ad.Trg_SetCmpData(0, Slave, 0, 999, 1, 1, ref err));
            Assert.Equal(ErrIndex, err);
            // No run has produced faults, so fault index 0 is outside the empty list.
            Assert.False(ad.Trg_GetCmpFaultData(0, Slave, 0, 0, ref x, ref y, ref err));
            Assert.Equal(ErrIndex, err);
        }
    }
}
