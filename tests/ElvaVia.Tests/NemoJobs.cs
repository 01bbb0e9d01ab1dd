using System;
using Xunit;

namespace ElvaVia.Tests
{
    /// <summary>
    /// Checks that the four NEMO buses (MLink2, MLink3, RTEX, SSCNET3) share: each bus's test runs
    /// them on its own device, motion and axis classes.
    /// </summary>
    static class NemoJobs
    {
        /// <summary>
        /// The IxSpeed cache overloads agree with the explicit ones.
        /// </summary>
        public static void IxSpeedCacheAgrees(Info_Mot mot)
        {
            int e = 0, vector = 0, mode = 0;
            double work = 0, accel = 0, decel = 0, init = 0, end = 0;
            Assert.True(mot.IxSetSpeedPattern(3, 1, 2, 5000, 40000, 30000, 100, 50, ref e));
            Assert.True(mot.IxGetSpeedPattern(3));
            var cache = mot.IxSpeed[3];
            Assert.Equal(new[] { 5000.0, 40000, 30000, 100, 50 }, new[] { cache.workSpeed, cache.accel, cache.decel, cache.Init, cache.end });

            cache.workSpeed = 7000;
            Assert.True(mot.IxSetSpeedPattern(3));
            Assert.True(mot.IxGetSpeedPattern(3, ref vector, ref mode, ref work, ref accel, ref decel, ref init, ref end, ref e));
            Assert.Equal(new[] { 7000.0, 40000, 30000, 100, 50 }, new[] { work, accel, decel, init, end });
        }

        /// <summary>
        /// Selecting a node device of the loaded board, then one of its axes, switches
        /// ZalmeRex.Device, ZalmeRex.Motion and Axes.Axis and raises each change event once.
        /// </summary>
        public static void SelectNodeAndAxis(Info_Dev board, Info_Dev node)
        {
            int deviceEvents = 0, axisEvents = 0;
            EventHandler onDevice = (s, e) => deviceEvents++, onAxis = (s, e) => axisEvents++;
            ZalmeRex.deviceNumberChangeEvent += onDevice;
            Axes.axisIndexChangeEvent += onAxis;
            try
            {
                ZalmeRex.Device = node;
                ZalmeRex.Device = node;
                Assert.Equal(1, deviceEvents);
                Assert.Same(board, ZalmeRex.Device_prv);
                Assert.Same(node.Motion, ZalmeRex.Motion);
                Assert.Same(node.Motion[0], Axes.Axis);

                Axes.Axis = node.Motion[1];
                Assert.Equal(1, axisEvents);
                Assert.Same(node.Motion[1], Axes.Axis);
            }
            finally
            {
                ZalmeRex.deviceNumberChangeEvent -= onDevice;
                Axes.axisIndexChangeEvent -= onAxis;
            }
        }

        /// <summary>
        /// The home settings and home speed of a servo-on axis read back; homing, started and
        /// blocking, ends at position 0 with success.
        /// </summary>
        public static void HomingEndsAtZero(Info_Axis axis)
        {
            axis.Home_Mode = 3; axis.Home_Direction = 1; axis.Home_EzCount = 2; axis.Home_Offset = 5.5;
            Assert.Equal((3, 1, 2, 5.5), (axis.Home_Mode, axis.Home_Direction, axis.Home_EzCount, axis.Home_Offset));
            axis.axisHomeWorkSpeed[0] = 8000;
            axis.SetHomeSpeed();
            axis.axisHomeWorkSpeed[0] = 0;
            axis.GetHomeSpeed();
            Assert.Equal(8000, axis.axisHomeWorkSpeed[0]);

            axis.SxMove(2000, 1);
            axis.FeedbackPosition = 2010;
            axis.HomeMoveStart(0);
            Assert.Equal((1, 0), (axis.HomeIsBusy, axis.HomeSuccess));
            Machine.WaitWhile(() => axis.HomeIsBusy == 1);
            Assert.Equal((1, 0.0, 0.0), (axis.HomeSuccess, axis.CommandPosition, axis.FeedbackPosition));

            axis.HomeSuccess = 0;
            Assert.Equal(0, axis.HomeSuccess);
            axis.SxMove(100, 1);
            axis.HomeMove(0, 1);
            Assert.Equal((1, 0.0), (axis.HomeSuccess, axis.CommandPosition));
        }

        /// <summary>
        /// Moves of a servo-on axis made between LmxStart and LmxEnd are queued and run in turn;
        /// the list reports the running, done and queued items.
        /// </summary>
        public static void ListMotionRunsInTurn(Info_Dev dev, Info_Axis axis, int axisMask)
        {
            var list = (iListMotionEx)dev;
            var item = (iListMotionItem)dev;
            int state = 0, done = 0, queued = 0;

            list.LmxStart(0, axisMask);
            Assert.True(axis.SxMoveStart(100));
            item.LmxSetNextItemId(0, -1000 - 300000);    // the next move waits 300 ms
            Assert.True(axis.SxMoveStart(200));
            item.LmPause(0);
            list.LmxGetStates(0, 0, ref state);
            Assert.Equal(2, state);
            item.LmResume(0);
            list.LmxEnd(0);

            Machine.WaitWhile(() => { list.LmxGetStates(0, 1, ref done); return done == 0; });
            list.LmxGetStates(0, 2, ref queued);
            Assert.Equal((1, 100.0), (queued, axis.CommandPosition));
            Machine.WaitWhile(() => { list.LmxGetStates(0, 0, ref state); return state != 0; });
            list.LmxGetStates(0, 1, ref done);
            Assert.Equal((2, 300.0), (done, axis.CommandPosition));

            Assert.True(axis.SxMoveStart(10000));
            Assert.False(axis.SxMoveStart(10));         // outside a list a running axis refuses the next move
        }

        /// <summary>
        /// A node's pulse axis moves at the WorkSpeed it was given; the board's servo axis of the
        /// same number keeps its speed pattern.
        /// </summary>
        public static void PulseWorkSpeedIsItsOwn(Info_Axis pulse, Info_Axis servo)
        {
            servo.GetSpeedPattern();
            double servoSpeed = servo.WorkSpeed;
            pulse.IsServoOn = true;
            pulse.WorkSpeed = 555;
            pulse.GetSpeedPattern();
            Assert.Equal(555, pulse.WorkSpeed, 6);
            Assert.True(pulse.SxMoveStart(1000));
            Assert.Equal(555, pulse.CommandSpeed, 6);
            pulse.SxStop(0);
            servo.GetSpeedPattern();
            Assert.Equal(servoSpeed, servo.WorkSpeed);
        }

        /// <summary>
        /// A node's two pulse axes jog each its own way. A home setting made after reading the
        /// others keeps the escape distance that the drive holds (set here by setDriveEscape).
        /// </summary>
        public static void PulseNodeJogsAndKeepsItsHomeSetup(Info_Mot pulse, Action<int> setDriveEscape)
        {
            Info_Axis a0 = pulse[0], a1 = pulse[1];
            a0.IsServoOn = a1.IsServoOn = true;
            Assert.True(pulse.MxVMoveStart(2, new[] { 0, 1 }, new[] { 0, 1 }));    // axis 0 minus, axis 1 plus
            Machine.WaitUntil(() => a0.CommandPosition < 0 && a1.CommandPosition > 0);
            Assert.True(pulse.MxStop(2, new[] { 0, 1 }));

            setDriveEscape(30);
            Assert.Equal(0, a1.Home_Mode);
            a1.Home_Mode = 2;
            Assert.Equal(30, a1.Home_EscapeDistance);
        }
    }
}
