/*
 * Loads the C-Net master through ZalmeRex and checks how its slaves' channels are listed, how
 * digital and analog outputs appear on the matching inputs, what ring reset, device reset and
 * unload do, and how reloads and failing calls are logged. Load starts every test from
 * Machine.Reset with exactly one loaded device. Blocks renders a channel list as name, offset and
 * count, so whole lists compare as strings. Channels are reached either through the ChInfo objects
 * in the device's lists or through ZalmeRex calls by device index and absolute channel number, and
 * the tests expect both views to agree.
 */
using System.Collections.Generic;
using System.Linq;
using ElvaVia.IO;
using Xunit;

namespace ElvaVia.Tests
{
    /// <summary>
    /// C-Net through the CNet stand-in (stubs/cnet): one LX412 master, ring 0 with a 32-DI, a 32-DO and
    /// a 16/16 DIO slave, ring 1 with an 8-AI, a 4-AO and a serial slave. DO channel n drives DI channel
    /// n, AO channel n feeds AI channel n (clamped to its range); an AO current of I mA drives I/4 V.
    /// </summary>
    public class CNetTests
    {
        static Info_Dev Load()
        {
            Machine.Reset();
            // Single() fails the test unless exactly one device was registered.
            Assert.True(ZalmeRex.DeviceLoad(DevType.CNet));
            return ZalmeRex.Devices.Single();
        }

        static string[] Blocks(List<DevInfo_IO> list) => list.Select(x => $"{x.Name} {x.chOffset}+{x.chCount}").ToArray();

        [Fact]
        public void LoadRegistersTheMasterWithTheIoOfItsSlaves()
        {
            var dev = Load();
            Assert.Equal(("[0] WELREDEX-LX412b (C-Net)", DevType.CNet), (dev.Name, dev.DeviceType));
            // The loaded master also becomes the selected device.
            Assert.Same(dev, ZalmeRex.Device);
            // The DIO slave's 16 inputs continue the DI numbering at offset 32, after the 32-DI
            // slave, and its outputs likewise follow the 32-DO slave in the DO list.
            Assert.Equal(new[] { "[0] 32-00 (DI) 0+32", "[2] 16-16 (DIO) 32+16" }, Blocks(dev.diList));
            Assert.Equal(new[] { "[1] 00-32 (DO) 0+32", "[2] 16-16 (DIO) 32+16" }, Blocks(dev.doList));
            // Only the analog slaves of ring 1 appear; the serial slave gets no block in any list.
            Assert.Equal(new[] { "[64] AI08A 0+8" }, Blocks(dev.aiList));
            Assert.Equal(new[] { "[65] AO04V 0+4" }, Blocks(dev.aoList));
        }

        [Fact]
        public void DigitalOutputsDriveTheInputsThroughTheirLogic()
        {
            var dev = Load();
            int err = 0;
            Assert.True(ZalmeRex.DoPutOne(dev.Index, 5, true, ref err));
            Assert.True(ZalmeRex.DoGetOne(dev.Index, 5, ref err));
            Assert.True(ZalmeRex.DiGetOne(dev.Index, 5, ref err));

            ZalmeRex.DoPutMulti(dev.Index, 32, 16, 0xBEEF, ref err);             // the DIO slave
            var dout = (ChInfo_DO)dev.doList[1].chList[0];                        // DO 32
            var din = (ChInfo_DI)dev.diList[1].chList[0];                         // DI 32
            // Clearing DO 32, bit 0 of the block, turns 0xBEEF into 0xBEEE on the outputs and on
            // the inputs they drive.
            dout.State = false;
            Assert.Equal(0xBEEEUL, ZalmeRex.DoGetMulti(dev.Index, 32, 16, ref err));
            Assert.Equal(0xBEEEUL, ZalmeRex.DiGetMulti(dev.Index, 32, 16, ref err));

            dout.Logic = true;                                                    // the output drives the inverse
            Assert.True(din.State);
            Assert.False(dout.State);
            din.Logic = true;                                                     // and the input reads the inverse
            Assert.False(din.State);
            // Both logic flags read back through the per-channel calls, while DI 33 keeps its
            // default.
            Assert.True(ZalmeRex.DoGetLogicOne(dev.Index, 32, ref err) && ZalmeRex.DiGetLogicOne(dev.Index, 32, ref err));
            Assert.False(ZalmeRex.DiGetLogicOne(dev.Index, 33, ref err));
            Assert.Equal(0, err);
        }

        [Fact]
        public void AnalogOutputsFeedTheInputsWithinTheirRange()
        {
            var dev = Load();
            // AO channel 1 feeds AI channel 1.
            var ai = (ChInfo_AI)dev.aiList[0].chList[1];
            var ao = (ChInfo_AO)dev.aoList[0].chList[1];
            ao.AoVolt = 7;
            Assert.Equal((7.0, 7.0), (ai.AiValue, ao.AoVolt));
            ai.AiRangeMode = 1;                                                   // -5..5 V
            // 7 V is clamped to the 5 V top of the new range.
            Assert.Equal((1, 5.0), (ai.AiRangeMode, ai.AiValue));
            ao.AoCurrent = 8;                                                     // 8 mA drives 2 V
            Assert.Equal((8.0, 2.0), (ao.AoCurrent, ai.AiValue));
            ao.AoDigit = -8192;                                                   // 32768 = 10 V
            // −8192 of the 32768 counts that make 10 V is −2.5 V.
            Assert.Equal((-8192, -2.5), (ao.AoDigit, ai.AiValue));

            int err = 0;
            ZalmeRex.SetAoVolt(dev.Index, 3, -1.5, ref err);
            ZalmeRex.SetAiRangeMode(dev.Index, 3, 2);                              // 0..10 V
            // AO 3 at −1.5 V, read in the 0..10 V range, clamps to 0 on AI 3, while the AO still
            // reports −1.5.
            Assert.Equal((2, 0.0, -1.5), (ZalmeRex.GetAiRangeMode(dev.Index, 3), ZalmeRex.GetAiValue(dev.Index, 3), ZalmeRex.GetAoVolt(dev.Index, 3, ref err)));
            Assert.Equal(0.0, ZalmeRex.GetAiValue(dev.Index, 4));                  // no AO feeds AI 4
        }

        [Fact]
        public void ResetsClearTheOutputsOfARingOrOfTheDeviceAndUnloadEndsTheIo()
        {
            var dev = Load();
            var ai = (ChInfo_AI)dev.aiList[0].chList[0];
            int err = 0;
            ZalmeRex.DoPutOne(dev.Index, 40, true, ref err);
            // Inverting DO 41's logic drives DI 41 high without setting the output state.
            ZalmeRex.DoSetLogicOne(dev.Index, 41, true, ref err);
            ((ChInfo_AO)dev.aoList[0].chList[0]).AoVolt = 4;

            Assert.True(dev.ResetComm());                                          // ring 0: the digital slaves
            // DO 40 is cleared, but DI 41 still reads high, so the ring reset keeps the logic
            // setting, and the ring-1 AI still reads 4 V.
            Assert.Equal((false, true, 4.0), (ZalmeRex.DoGetOne(dev.Index, 40, ref err), ZalmeRex.DiGetOne(dev.Index, 41, ref err), ai.AiValue));
            Assert.True(dev.ResetDevice());
            // The device reset also removes the inverted drive on DI 41 and clears the analog
            // output.
            Assert.Equal((false, 0.0), (ZalmeRex.DiGetOne(dev.Index, 41, ref err), ai.AiValue));

            Assert.True(dev.UnloadDevice());
            // After unload, channel calls fail with −10014, and a second unload is refused.
            Assert.False(ZalmeRex.DiGetOne(dev.Index, 0, ref err));
            Assert.Equal(-10014, err);
            Assert.False(dev.UnloadDevice());
        }

        [Fact]
        public void LoadingAgainReloadsAFreshRing()
        {
            var dev = Load();
            int err = 0;
            ZalmeRex.DoPutOne(dev.Index, 7, true, ref err);
            var logged = new List<LogInfo>();
            Log.LogEventHandler onLog = logged.Add;
            // The log handler and level are static, so the finally block restores both for later
            // tests; the CMD level makes the load commands appear in the log.
            Log.LogAdded += onLog;
            var level = Log.LogLevel;
            Log.LogLevel = LogLevel.CMD;
            try { dev = Load(); }
            finally { Log.LogAdded -= onLog; Log.LogLevel = level; }
            // The driver refuses a load while one is in force; the loader then reloads.
            Assert.Equal(new[] { "cmnGnLoadDevice -10000", "cmnGnReloadDevice 0" },
                         logged.Where(e => e.function.EndsWith("oadDevice")).Select(e => $"{e.function} {e.errorCode}"));
            // The reload clears DO 7, which was set before it.
            Assert.False(ZalmeRex.DoGetOne(dev.Index, 7, ref err));
            Assert.Equal(0, err);
        }

        [Fact]
        public void FailingCallsLogTheirErrorAndKeepTheLastValue()
        {
            var dev = Load();
            var ao = (ChInfo_AO)dev.aoList[0].chList[0];
            ao.AoVolt = 3;
            ao.AoVolt = 12;                                                       // beyond the 10 V output
            // Log.lastErrorLog names the failing call and its code.
            Assert.Equal(("cmnAoSetVolt", -10004), (Log.lastErrorLog.function, Log.lastErrorLog.errorCode));
            // The property keeps its last good value, 3, and AI 0 still reads it.
            Assert.Equal(3, ao.AoVolt);
            Assert.Equal(3, ((ChInfo_AI)dev.aiList[0].chList[0]).AiValue);

            int err = 0;
            Assert.False(ZalmeRex.DoPutOne(dev.Index, 48, true, ref err));       // past the last DO
            // The logged function names the failing call, and err carries its code.
            Assert.Equal(("cmnDoPutOne", -10016), (Log.lastErrorLog.function, err));
        }
    }
}
