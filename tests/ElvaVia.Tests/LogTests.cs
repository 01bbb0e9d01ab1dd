/*
 * Checks the static Log class: which entries its level filter lets into LogQ, how lastErrorLog
 * follows errors even when nothing is queued, how an exception becomes an entry, and how
 * GetErrorString picks a message table by device type. LogLevel is shared static state, so the
 * first test saves it and puts it back in finally.
 */
using System.Linq;
using Xunit;

namespace ElvaVia.Tests
{
    public class LogTests
    {
        [Fact]
        public void LevelFilterKeepsErrorsAndDropsHigherLevels()
        {
            var saved = Log.LogLevel;
            try
            {
                Log.LogLevel = LogLevel.ERROR;
                int before = Log.LogQ.Count;
                // An entry with code 0 at level CMD is filtered out while the level is ERROR.
                Log.Add(new LogInfo("LogTests", "cmd", "dropped", 0, LogLevel.CMD));
                Assert.Equal(before, Log.LogQ.Count);

                // A negative code is queued under ERROR even though the entry's own level is CMD,
                // and that entry becomes lastErrorLog.
                Log.Add(new LogInfo("LogTests", "fail", "kept", -7, LogLevel.CMD));
                Assert.Equal(before + 1, Log.LogQ.Count);
                Assert.Equal(-7, Log.lastErrorLog.errorCode);

                // At NONE the error is kept out of LogQ, yet lastErrorLog still moves on to it.
                Log.LogLevel = LogLevel.NONE;
                Log.Add(new LogInfo("LogTests", "fail", "not queued", -8, LogLevel.ERROR));
                Assert.Equal(before + 1, Log.LogQ.Count);
                Assert.Equal(-8, Log.lastErrorLog.errorCode);
            }
            finally { Log.LogLevel = saved; }
        }

        [Fact]
        public void RepeatedAllLevelEntryOfLastErrorIsDropped()
        {
            Log.LogLevel = LogLevel.ALL;
            Log.Add(new LogInfo("LogTests", "fail", "first", -9, LogLevel.ERROR));
            int count = Log.LogQ.Count;
            // A second entry with the last error's code is dropped even at level ALL.
            Log.Add(new LogInfo("LogTests", "fail", "repeat", -9, LogLevel.ALL));
            Assert.Equal(count, Log.LogQ.Count);
            Log.LogLevel = LogLevel.ERROR;
        }

        [Fact]
        public void ExceptionEntryIsAnError()
        {
            var e = new LogInfo(DevType.EtherCAT, "Load", new System.InvalidOperationException("boom"));
            Assert.True(e.errorCode < 0);
            Assert.Equal("EtherCAT", e.sender);
            Assert.Contains("boom", e.message);
        }

        [Fact]
        public void ErrorStringDependsOnDeviceType()
        {
            string cEip = Log.GetErrorString(-50001, DevType.cEIP);
            string ecat = Log.GetErrorString(-50001, DevType.EtherCAT);
            Assert.NotEqual(cEip, ecat);
            // EtherCAT and Soft_EtherCAT give the same string for a code, while cEIP gives
            // another; DAQ_DX has no table at all.
            Assert.Equal(ecat, Log.GetErrorString(-50001, DevType.Soft_EtherCAT));
            Assert.Equal("UnDefined Device", Log.GetErrorString(-1, DevType.DAQ_DX));
        }
    }
}
