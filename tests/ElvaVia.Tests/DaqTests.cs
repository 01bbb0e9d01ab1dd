/*
 * Loads each DAQ driver type through ZalmeRex and checks the boards it registers, their digital,
 * analog, counter, encoder and pulse-generator channels, the DIO port usage of LX boards, and how
 * unload and failing calls behave. Load resets and loads one type, then returns the registered
 * boards in order, so an index picks a board. Lists sums each IO list into one line per board. Ai,
 * Pulse and the ZalmeRex calls drive outputs and read inputs, and the assertions rely on each
 * output feeding the input or counter with the same number.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ElvaVia.IO;
using Xunit;

namespace ElvaVia.Tests
{
    /// <summary>
    /// The DAQ boards through the CPSD, LX and DX stand-ins (stubs/daq): CPSD has a CP101, an SD101 and
    /// an SD501 (encoder), LX an LX101 and an LX201 (DIO boards with usage) beside the pulse board LX508
    /// and the C-Net master LX412a, DX one DX101. DO channel n drives DI channel n, AO channel n feeds AI
    /// channel n (clamped to the AI range), counter channel c counts the rising edges of DO channel c.
    /// </summary>
    public class DaqTests
    {
        static Info_Dev[] Load(DevType type)
        {
            Machine.Reset();
            Assert.True(ZalmeRex.DeviceLoad(type));
            // The array keeps registration order, the order of the lines in the load test, which
            // the other tests index by.
            return ZalmeRex.Devices.ToArray();
        }

        /// <summary>
        /// Prints '-' for an empty list; otherwise the first block's type and the channel total
        /// over all blocks, in DI, DO, AI, AO, counter order.
        /// </summary>
        static string Lists(Info_Dev d) => $"{d.Name} {d.DeviceType}:" + string.Concat(
            new[] { d.diList, d.doList, d.aiList, d.aoList, d.cntList }.Select(l => l.Count == 0 ? " -" : $" {l[0].devType}/{l.Sum(x => x.chList.Count)}"));

        /// <summary>Sets the range of AI 0, puts the volts on AO 0 and reads back the range and AI 0.</summary>
        static (int, double) Ai(Info_Dev d, int range, double volt)
        {
            var ai = (ChInfo_AI)d.aiList[0].chList[0];
            ai.AiRangeMode = range;
            ((ChInfo_AO)d.aoList[0].chList[0]).AoVolt = volt;
            // Reading the range back shows it was accepted; AI 0 shows the AO volts clamped to
            // that range.
            return (ai.AiRangeMode, ai.AiValue);
        }

        /// <summary>
        /// Each round sets and then clears the DO, so a counter on that channel sees one rising
        /// edge per round.
        /// </summary>
        static void Pulse(Info_Dev d, int ch, int times)
        {
            int err = 0;
            for (int i = 0; i < times; i++)
            {
                ZalmeRex.DoPutOne(d.Index, ch, true, ref err);
                ZalmeRex.DoPutOne(d.Index, ch, false, ref err);
            }
        }

        [Fact]
        public void LoadRegistersEachBoardWithItsIoLists()
        {
            // Five lists per board: the first DAQ_SD board has 8 DI, 8 DO, 4 AI, 2 AO and 3
            // counters, while the third has no analog IO.
            Assert.Equal(new[] {
                "[0] WELREDEX-CP101 DAQ_SD: DAQ_CP/8 DAQ_CP/8 DAQ_CP/4 DAQ_CP/2 DAQ_CP/3",
                "[0] WELREDEX-SD101 DAQ_SD: DAQ_SD/16 DAQ_SD/16 DAQ_SD/8 DAQ_SD/2 DAQ_SD/2",
                "[0] WELREDEX-SD501 DAQ_SD: DAQ_SD/8 DAQ_SD/8 - - DAQ_SD/2" }, Load(DevType.DAQ_SD).Select(Lists));
            // The first board loaded becomes the selected device.
            Assert.Same(ZalmeRex.Devices[0], ZalmeRex.Device);
            // The pulse board and the C-Net master the LX driver also lists are left to their loaders;
            // a DIO board with usage gets all its pins in both the DI and the DO list.
            Assert.Equal(new[] {
                "[0] WELREDEX-LX101 DAQ_LX: DAQ_LX1/32 DAQ_LX1/32 DAQ_LX1/8 DAQ_LX1/2 DAQ_LX1/2",
                "[0] WELREDEX-LX201 DAQ_LX: DAQ_LX2/32 DAQ_LX2/32 DAQ_LX2/4 DAQ_LX2/2 DAQ_LX2/2" }, Load(DevType.DAQ_LX).Select(Lists));
            Assert.Equal(new[] {
                "[0] WELREDEX-DX101 DAQ_DX: DAQ_DX/16 DAQ_DX/16 DAQ_DX/4 DAQ_DX/2 DAQ_DX/2" }, Load(DevType.DAQ_DX).Select(Lists));
        }

        [Fact]
        public void DigitalOutputsReadBackAndDriveTheInputs()
        {
            // The same checks run on the second DAQ_SD board and on the DX board.
            foreach (var (type, board) in new[] { (DevType.DAQ_SD, 1), (DevType.DAQ_DX, 0) })
            {
                var dev = Load(type)[board];
                int err = 0;
                Assert.True(ZalmeRex.DoPutOne(dev.Index, 5, true, ref err));
                Assert.True(ZalmeRex.DoGetOne(dev.Index, 5, ref err));
                Assert.True(ZalmeRex.DiGetOne(dev.Index, 5, ref err));
                Assert.False(ZalmeRex.DiGetOne(dev.Index, 4, ref err));

                ZalmeRex.DoPutMulti(dev.Index, 0, 16, 0xA5A5, ref err);
                ((ChInfo_DO)dev.doList[0].chList[2]).State = false;
                Assert.False(((ChInfo_DI)dev.diList[0].chList[2]).State);
                Assert.True(((ChInfo_DO)dev.doList[0].chList[15]).State);
                Assert.Equal(0xA5A1UL, ZalmeRex.DoGetMulti(dev.Index, 0, 16, ref err));
                Assert.Equal(0xA5A1UL, ZalmeRex.DiGetMulti(dev.Index, 0, 16, ref err));
                Assert.Equal(0, err);
            }
        }

        [Fact]
        public void DioUsageTurnsThePortsOfAnLxBoardToOutputs()
        {
            var lx = Load(DevType.DAQ_LX)[0];
            var io = lx.doList[0];
            int err = 0;
            ZalmeRex.DoPutMulti(lx.Index, 0, 32, 0x100008, ref err);             // DO 3 and DO 20
            Assert.True(ZalmeRex.DoGetOne(lx.Index, 3, ref err));
            Assert.Equal(0xC, io.DioUsage);                                       // ports 2 and 3 (DO 16-31) drive their pins
            Assert.Equal(0x100008UL, ZalmeRex.DoGetMulti(lx.Index, 0, 32, ref err));
            // DI 3 stays low because port 0 does not drive its pins, while DI 20 in port 2 follows
            // its output.
            Assert.Equal(0x100000UL, ZalmeRex.DiGetMulti(lx.Index, 0, 32, ref err));

            io.DioUsage = 0x5;                                                    // ports 0 and 2
            Assert.Equal(0x5, ZalmeRex.GetDioUsage(lx.Index));
            // Once port 0 drives, the DO 3 value set earlier reaches DI 3.
            Assert.True(((ChInfo_DI)lx.diList[0].chList[3]).State);
            Assert.True(ZalmeRex.DiGetOne(lx.Index, 20, ref err));
            ((ChInfo_DO)io.chList[20]).State = false;
            // Clearing DO 20 through its channel object drops both the output and the pin.
            Assert.False(ZalmeRex.DiGetOne(lx.Index, 20, ref err));
            Assert.False(ZalmeRex.DoGetOne(lx.Index, 20, ref err));

            // Load resets, so the second board comes from a fresh load.
            var lx201 = Load(DevType.DAQ_LX)[1];
            lx201.doList[0].DioUsage = 0;                                         // a fresh list: every port an input
            Assert.Equal(0, ZalmeRex.GetDioUsage(lx201.Index));
        }

        [Fact]
        public void AnalogInputsReadTheOutputsWithinTheRangeSet()
        {
            var sd = Load(DevType.DAQ_SD);
            Assert.Equal((6, -5.0), Ai(sd[1], 6, -7));                              // SD101 range 6: -5..5 V
            Assert.Equal((3, 0.0), Ai(sd[1], 3, -7));                               // 0..10 V
            Assert.Equal((1, -2.0), Ai(sd[0], 1, -3));                              // CP101 range 1: -2..2 V
            int err = 0;
            // 2.5 V lies inside 0..5 V, so range, AI and AO all read back as set.
            ZalmeRex.SetAoVolt(sd[1].Index, 1, 2.5, ref err);
            ZalmeRex.SetAiRangeMode(sd[1].Index, 1, 2);                             // 0..5 V
            Assert.Equal((2, 2.5, 2.5), (ZalmeRex.GetAiRangeMode(sd[1].Index, 1), ZalmeRex.GetAiValue(sd[1].Index, 1), ZalmeRex.GetAoVolt(sd[1].Index, 1, ref err)));

            var lx = Load(DevType.DAQ_LX);
            Assert.Equal((0, 1.0), Ai(lx[0], 0, 5));                                // LX101 range 0: 0..1 V
            Assert.Equal((2, -5.0), Ai(lx[1], 2, -7));                              // LX201 range 2: -5..5 V
            Assert.Equal((1, 5.0), Ai(Load(DevType.DAQ_DX)[0], 1, 7));              // DX101 range 1: -5..5 V
        }

        [Fact]
        public void CountersCountTheEdgesOfTheirOutputAndClear()
        {
            foreach (var (type, board) in new[] { (DevType.DAQ_SD, 1), (DevType.DAQ_LX, 0), (DevType.DAQ_DX, 0) })
            {
                var dev = Load(type)[board];
                var cnt = (ChInfo_CNT)dev.cntList[0].chList[1];
                // Three rounds on DO 1 give 3 rising edges for counter 1, and the edge on DO 0
                // must not reach it.
                Pulse(dev, 1, 3);
                Pulse(dev, 0, 1);
                Assert.Equal(3u, cnt.CntValue);
                // Writing 0 clears the count, and one more edge gives 1.
                cnt.CntValue = 0;
                Assert.Equal(0u, cnt.CntValue);
                Pulse(dev, 1, 1);
                Assert.Equal(1u, cnt.CntValue);
            }
            // The loop's last load is DX, so Devices[0] is now the DX board.
            var dx = (ChInfo_CNT)ZalmeRex.Devices[0].cntList[0].chList[0];
            dx.FilterFreq = 1000;
            Assert.Equal(1000, dx.FilterFreq);

            var cp = Load(DevType.DAQ_SD)[0];
            var c8254 = (ChInfo_CNT)cp.cntList[0].chList[0];
            // After 0 is written, counter 0 of the first DAQ_SD board counts the edges on DO 0.
            c8254.CntValue = 0;                                                     // programs the 8254 count
            Pulse(cp, 0, 4);
            Assert.Equal(4u, c8254.CntValue);
        }

        [Fact]
        public void TheDxPulseGeneratorsAreListedAndTheirChannelsReachTheBoard()
        {
            // Single() requires the DX board to list exactly one pulse-generator block.
            var pg = Load(DevType.DAQ_DX)[0].pgList.Single();
            var ch = pg.chList[1];
            Assert.Equal((2, Item.IoType.PG), (pg.chCount, ch.IoType));
            var grid = TypeDescriptor.GetProperties(ch);                            // as a property grid shows it
            // Channel 1 starts with setup and actual frequency 1000, duty 50, number 0, and
            // inactive.
            Assert.Equal(new object[] { 1000.0, 50, 0, 1000.0, false },
                new[] { "SetupFrequency", "Duty", "Number", "ActualFrequency", "IsActive" }.Select(n => grid[n].GetValue(ch)));
            // Setting Inverse through the descriptor reaches the board: the native getter returns
            // 0 and reads inverse 1.
            grid["Inverse"].SetValue(ch, 1);
            int inverse = 0;
            Assert.Equal(0, DX.SafeNativeMethods.DX_PgGetInverse(pg.hDevice, 1, ref inverse));
            Assert.Equal(1, inverse);
        }

        [Fact]
        public void EncoderCountsByItsInputModeAndLoadsZ()
        {
            var sd501 = Load(DevType.DAQ_SD)[2];
            var enc = (ChInfo_CNT)sd501.cntList[0].chList[0];                    // A = DO 0, B = DO 1, Z = DO 2
            int err = 0;
            // In 4X mode every A/B edge counts, and the states 01, 11, 10, 00 on DO 0-1 make four
            // transitions, so 4.
            enc.InputMode = (int)Item.EncInputMode_501.Phase_4X;
            // Each write sets all eight DO bits, so Z on DO 2 stays low.
            foreach (ulong ab in new ulong[] { 1, 3, 2, 0 }) ZalmeRex.DoPutMulti(sd501.Index, 0, 8, ab, ref err);
            Assert.Equal(4u, enc.CntValue);
            enc.InputMode = (int)Item.EncInputMode_501.CW_CCW;
            Pulse(sd501, 1, 1);                                                     // B counts down
            Assert.Equal(3u, enc.CntValue);

            // Z loads ZValue only when reset by Z is on: the first Z pulse leaves 3, and the
            // second, with IsResetByZ 1, sets 100.
            enc.ZValue = 100;
            Assert.Equal(100, enc.ZValue);
            Pulse(sd501, 2, 1);
            Assert.Equal(3u, enc.CntValue);
            enc.IsResetByZ = 1;
            Pulse(sd501, 2, 1);
            Assert.Equal(100u, enc.CntValue);
            // The count can also be set directly.
            enc.CntValue = 7;
            Assert.Equal(7u, enc.CntValue);
        }

        [Fact]
        public void UnloadIsNotOfferedAndLeavesTheBoardWorking()
        {
            var dev = Load(DevType.DAQ_DX)[0];
            var logged = new List<LogInfo>();
            Log.LogEventHandler onLog = logged.Add;
            Log.LogAdded += onLog;
            // DAQ_DX unload returns false, and the empty log shows that no driver call was made.
            try { Assert.False(dev.UnloadDevice()); }
            finally { Log.LogAdded -= onLog; }
            Assert.Empty(logged);                                                   // nothing reached another driver
            int err = 0;
            ZalmeRex.DoPutOne(dev.Index, 1, true, ref err);
            Assert.True(ZalmeRex.DiGetOne(dev.Index, 1, ref err));
        }

        [Fact]
        public void FailingCallsLogTheirErrorAndKeepTheLastValue()
        {
            var dev = Load(DevType.DAQ_DX)[0];
            var cnt = (ChInfo_CNT)dev.cntList[0].chList[0];
            cnt.FilterFreq = 1000;
            // A negative filter is refused and logged as DX_CntSetFilter −3, and the property
            // keeps 1000.
            cnt.FilterFreq = -5;
            Assert.Equal(("DX_CntSetFilter", -3), (Log.lastErrorLog.function, Log.lastErrorLog.errorCode));
            Assert.Equal(1000, cnt.FilterFreq);

            var ao = (ChInfo_AO)dev.aoList[0].chList[1];
            ao.AoVolt = 3;
            ao.AoVolt = 12;                                                         // beyond the 10 V output
            Assert.Equal(("DX_DaOut", -3), (Log.lastErrorLog.function, Log.lastErrorLog.errorCode));
            Assert.Equal(3, ao.AoVolt);
            // AO 1 kept 3 V, so AI 1 still reads 3.
            Assert.Equal(3, ((ChInfo_AI)dev.aiList[0].chList[1]).AiValue);

            int err = 0;
            Assert.False(ZalmeRex.DoPutOne(dev.Index, 16, true, ref err));          // past the last DO
            // The logged function names the failing call, and err carries its code.
            Assert.Equal(("DX_DoPutOne", -2), (Log.lastErrorLog.function, err));
        }
    }
}
