using System;
using System.Collections.Generic;
using System.Linq;
using ElvaVia.EtherCAT;
using ElvaVia.IO;
using Xunit;

namespace ElvaVia.Tests
{
    /// <summary>
    /// Soft EtherCAT through the WelredexSWEcatSdk stand-in (stubs/softecat): one net of I/O slaves
    /// (coupler, DI16, DO16, AI4, AO4, DIO8, AIO 4/2, serial, one slave without catalogue row), each
    /// DO wired back to the DI of the same number and each AO to the AI of the same number.
    /// </summary>
    public class SoftEtherCATTests
    {
        /// <summary>Loads the platform while its daemon runs (the scan marks it installed then).</summary>
        static Info_Dev Load()
        {
            var daemon = Machine.StartDaemon("WelredexSWEcatDaemon");
            // The finally stops the daemon even when DeviceLoad fails, so no daemon process
            // outlives the test.
            try { Assert.True(ZalmeRex.DeviceLoad(DevType.Soft_EtherCAT)); }
            finally { Machine.Stop(daemon); }
            // Single throws unless the load produced exactly one device.
            return ZalmeRex.Devices.Single();
        }

        static string[] Blocks(List<DevInfo_IO> list) =>
            list.Select(x => $"{x.Name} #{x.SlaveIndex} @{x.physAddr} {x.chOffset}+{x.chList.Count}").ToArray();

        [Fact]
        public void LoadRegistersTheSlavesWithChannelsAndSkipsTheOthers()
        {
            Machine.Reset();
            var logged = new List<LogInfo>();
            // The handler is removed in the finally so later tests do not keep appending to this
            // list.
            Log.LogEventHandler onLog = logged.Add;
            Log.LogAdded += onLog;
            Info_Dev dev;
            try { dev = Load(); }
            finally { Log.LogAdded -= onLog; }

            Assert.Equal("[0] Soft EtherCAT", dev.Name);
            Assert.Equal(DevType.Soft_EtherCAT, dev.DeviceType);
            // All nine slaves are counted, including the coupler, serial and uncatalogued ones,
            // though only four slaves get I/O blocks.
            Assert.Equal(9, dev.slaveCount);
            Assert.False(dev.HasMotion);
            Assert.True(dev.supportMotionFunction.HasFlag(SupportMotionFunction.Rdp));   // set by GetVersion
            Assert.Equal(new[] { "[01]  SE-DI16 #2 @1002 0+16", "[05]  SE-DIO8 #6 @1006 16+8" }, Blocks(dev.diList));
            Assert.Equal(new[] { "[02]  SE-DO16 #3 @1003 0+16", "[05]  SE-DIO8 #6 @1006 16+8" }, Blocks(dev.doList));
            Assert.Equal(new[] { "[03]  SE-AI4 #4 @1004 0+4", "[06]  SE-AIO42 #7 @1007 4+4" }, Blocks(dev.aiList));
            // The AIO 4/2 slave adds 4 inputs and 2 outputs, both at offset 4 after the
            // four-channel AI4 and AO4 slaves.
            Assert.Equal(new[] { "[04]  SE-AO4 #5 @1005 0+4", "[06]  SE-AIO42 #7 @1007 4+2" }, Blocks(dev.aoList));
            // The slave without a catalogue row is logged and skipped.
            Assert.Contains(logged, e => e.function == "Load" && e.message == "Undefinded module : 5EC0FFFF");
        }

        [Fact]
        public void LoadSelectsTheNetOnceWithoutAxes()
        {
            Machine.Reset();
            int changes = 0;
            EventHandler onChange = (s, e) => changes++;
            ZalmeRex.deviceNumberChangeEvent += onChange;
            try
            {
                var dev = Load();
                ZalmeRex.Device = dev;
                Assert.Same(dev, ZalmeRex.Device);
                // One event counts the load and the assignment together.
                Assert.Equal(1, changes);
                // The net has no motion, so Motion stays null and Axis falls back to emptyAxis.
                Assert.Null(ZalmeRex.Motion);
                Assert.Same(Axes.emptyAxis, Axes.Axis);
            }
            finally { ZalmeRex.deviceNumberChangeEvent -= onChange; }
        }

        [Fact]
        public void DigitalOutputsReadBackAndDriveTheWiredInputs()
        {
            Machine.Reset();
            var dev = Load();
            int err = 0;
            ZalmeRex.DoPutOne(dev.Index, 3, true, ref err);
            Assert.True(ZalmeRex.DoGetOne(dev.Index, 3, ref err));
            // DO 3 is wired to DI 3, so the input follows the output. DI 4 stays off, showing that
            // only the matching input changes.
            Assert.True(ZalmeRex.DiGetOne(dev.Index, 3, ref err));
            Assert.False(ZalmeRex.DiGetOne(dev.Index, 4, ref err));

            ZalmeRex.DoPutMulti(dev.Index, 16, 8, 0xA5, ref err);
            ((ChInfo_DO)dev.doList[1].chList[2]).State = false;                     // DO 18 on the DIO slave
            Assert.False(((ChInfo_DI)dev.diList[1].chList[2]).State);
            Assert.True(((ChInfo_DI)dev.diList[1].chList[0]).State);
            // 0xA5 is 1010 0101 on DO 16 to 23. Clearing DO 18 (bit 2) leaves 1010 0001, which is
            // 0xA1. The wired inputs match bit for bit, so DI 16 (bit 0) is still on.
            Assert.Equal(0xA1UL, ZalmeRex.DoGetMulti(dev.Index, 16, 8, ref err));
            Assert.Equal(0xA1UL, ZalmeRex.DiGetMulti(dev.Index, 16, 8, ref err));
            Assert.Equal(0, err);
        }

        [Fact]
        public void AnalogOutputsReadBackAndFeedTheInputOfTheSameNumber()
        {
            Machine.Reset();
            var dev = Load();
            var ao = (ChInfo_AO)dev.aoList[1].chList[0];                              // AO 4 on the AIO slave
            var ai = (ChInfo_AI)dev.aiList[1].chList[0];                              // AI 4 on the same slave
            ao.AoVolt = 2.5;
            Assert.Equal(2.5, ao.AoVolt);
            // In the INT value type the 2.5 V output is read as 2500.
            Assert.Equal(2500, ai.AiValue);                                           // INT: raw millivolts
            ai.valueType = Item.GetValueType.FLOAT;
            Assert.Equal(2.5, ZalmeRex.GetAiValue(dev.Index, 4));

            ao.AoDigit = -1234;
            // After the FLOAT switch, digit -1234 reads as -1.234 on both the output and its wired
            // input.
            Assert.Equal(-1.234, ao.AoCurrent);
            Assert.Equal(-1.234, ai.AiValue);

            ai.AiRangeMode = 6;
            Assert.Equal(6, ai.AiRangeMode);
            Assert.Equal(25000, ai.graphMax_AD);
            ao.AoRangeMode = 2;
            // Setting the output's range leaves the input's range unchanged, though both are on
            // the same slave.
            Assert.Equal(2, ao.AoRangeMode);
            Assert.Equal(6, ai.AiRangeMode);

            var plain = (ChInfo_AI)dev.aiList[1].chList[1];
            dev.aiList[1].ioProperty &= ~IoProperty.IsECAT_ETS;                       // as a plain module: the range in subindex 1
            plain.AiRangeMode = 2;
            Assert.Equal(2, plain.AiRangeMode);
        }

        [Fact]
        public void SdoWritesOfEachWidthReadBack()
        {
            Machine.Reset();
            var dev = Load();
            int slave = dev.aiList[0].SlaveIndex, err = 0;
            int i = 0x1234; long l = 0x1122334455667788; float f = 1.5f; byte[] b = { 1, 2, 3, 4, 5 };
            // The four writes use widths of 2, 8, 4 and 5 bytes at subindexes 1 to 4 of object
            // 0x2000.
            Assert.True(SoftEcat_ref.ecSlv_WriteCoeSdo_A(dev.ID, slave, 0x2000, 1, 0, 2, ref i, ref err));
            SoftEcat_ref.ecSlv_WriteCoeSdo_A(dev.ID, slave, 0x2000, 2, 0, 8, ref l, ref err);
            SoftEcat_ref.ecSlv_WriteCoeSdo_A(dev.ID, slave, 0x2000, 3, 0, 4, ref f, ref err);
            SoftEcat_ref.ecSlv_WriteCoeSdo_A(dev.ID, slave, 0x2000, 4, 0, 5, b, ref err);

            int ri = 0, rByte = 0; long rl = 0; float rf = 0; var rb = new byte[5];
            SoftEcat_ref.ecSlv_ReadCoeSdo_A(dev.ID, slave, 0x2000, 1, 0, 2, ref ri, ref err);
            // Reading only 1 byte of the 2-byte 0x1234 gives 0x34, the low byte, as the byte order
            // is little-endian.
            SoftEcat_ref.ecSlv_ReadCoeSdo_A(dev.ID, slave, 0x2000, 1, 0, 1, ref rByte, ref err);
            SoftEcat_ref.ecSlv_ReadCoeSdo_A(dev.ID, slave, 0x2000, 2, 0, 8, ref rl, ref err);
            SoftEcat_ref.ecSlv_ReadCoeSdo_A(dev.ID, slave, 0x2000, 3, 0, 4, ref rf, ref err);
            SoftEcat_ref.ecSlv_ReadCoeSdo_A(dev.ID, slave, 0x2000, 4, 0, 5, rb, ref err);
            Assert.Equal((0x1234, 0x34, 0x1122334455667788L, 1.5f), (ri, rByte, rl, rf));
            Assert.Equal(b, rb);
            Assert.Equal(0, err);
        }

        [Fact]
        public void FailingCallsLogTheirErrorAndKeepTheLastValue()
        {
            Machine.Reset();
            var dev = Load();
            var ao = (ChInfo_AO)dev.aoList[0].chList[0];
            ao.AoDigit = 100;
            ao.AoDigit = 40000;                                                       // beyond the 16-bit output
            Assert.Equal(("ecaoSetChanVal_I", -60), (Log.lastErrorLog.function, Log.lastErrorLog.errorCode));
            Assert.Equal(100, ao.AoDigit);
            // The kept 100 digits read back as 0.1 V.
            Assert.Equal(0.1, ao.AoVolt);

            int err = 0;
            // The sum of the DO channel counts is the first index past the last DO.
            ZalmeRex.DoPutOne(dev.Index, dev.doList.Sum(x => x.chCount), true, ref err);   // past the last DO
            Assert.Equal(("ecdoPutOne", -30), (Log.lastErrorLog.function, err));

            int value = 7;
            // A slave index past slaveCount fails: the call returns 0, err becomes -25, and value
            // keeps its 7.
            Assert.Equal(0, SoftEcat_ref.ecSlv_ReadCoeSdo_A(dev.ID, dev.slaveCount + 1, 0x2000, 1, 0, 4, ref value, ref err));
            Assert.Equal(("ecSlv_ReadCoeSdo_A", -25, 7), (Log.lastErrorLog.function, err, value));
        }
    }
}
