/*
 * Turns the project's motion block list into a queued list motion on the device and drives its
 * execution. Init checks the mapped axes, sets each one's unit distance and speed pattern, opens
 * the list and sizes its queue; it must succeed before Start or Resume do anything. Setting IsRun
 * to true starts the list and two background tasks. Run walks the blocks, waits while steps
 * remain, honors breakpoints and step requests through debugInfo, and queues a speed pattern plus
 * a delay, line or arc item per block. StateCheck polls the device's run step state and remaining
 * step count into fields that Run reads, and clears IsRun once building is done and the queue is
 * empty.
 */
namespace ElvaVia.GCode
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Enums;
    using EtherCAT;
    using EtherCAT.Library;

    public class GInterpreter
    {
        /// <summary>
        /// Holds the debug flags that Run polls and Start changes, and records in nextMotionBlock
        /// the block about to be queued.
        /// </summary>
        public GDubugInfo debugInfo;
        private GProject project;
        private const int MAX_AXIS_COUNT = 8;
        /// <summary>
        /// Axis numbers whose bits are set in mapMask, in ascending order; for example, a mask of
        /// 0b101 gives {0, 2}.
        /// </summary>
        private int[] axisList;
        /// <summary>
        /// Never reassigned, so every device call addresses list 0.
        /// </summary>
        private int index = 0;
        private int mapMask = 0;
        /// <summary>
        /// Shared out-parameter for device calls; Init checks it after each setup call.
        /// </summary>
        private int errorCode = 0;
        /// <summary>
        /// Reused X, Y, Z target buffer for line moves; it has three entries whatever the number of
        /// mapped axes.
        /// </summary>
        private double[] targetPos = new double[3];
        private List<GMotionBlock> motionBlockList;
        /// <summary>
        /// Human-readable errors; Init clears it first, and exceptions in Init or Run are appended
        /// as text.
        /// </summary>
        public List<string> errorList = new List<string>();
        /// <summary>
        /// Multiplier from Feed to device speed; Init sets it to unitDistance / 60, so with 1000
        /// pulses per unit a Feed of 600 becomes about 10000.
        /// </summary>
        private float speedScale = 60f;
        private bool isRun = false;
        /// <summary>
        /// Set by Start to release the block waiting at a break; Run resets it right after that
        /// block leaves its wait loop, so only one block passes.
        /// </summary>
        private bool runWithBreak = false;
        /// <summary>
        /// Written by StateCheck; Run reports a paused line only when it is 3, and StateCheck ends
        /// the run on 3 once nothing remains.
        /// </summary>
        private int runStepState = 0;
        /// <summary>
        /// Run raises it with lineNo -1 when no line is current: at start, after a step, and at the
        /// end.
        /// </summary>
        public delegate void OnDebugLineChangeHandler(string editorName, int lineNo);

        public event OnDebugLineChangeHandler DebugLineChangeEvent;

        /// <summary>
        /// Reassigned for each axis in Init, so the last mapped axis's limit is the one left here.
        /// </summary>
        private double maxSpeed = 100000;
        /// <summary>
        /// Lines already reported during the current pause, so the event fires once per line
        /// instead of on every 50 ms poll.
        /// </summary>
        private List<int> debugStepLineList = new List<int>();


        /// <summary>
        /// The block list is the project's own list instance, not a copy, and debugInfo is built
        /// from the same project.
        /// </summary>
        public GInterpreter(GProject project, int mapMask)
        {
            this.mapMask = mapMask;
            this.project = project;
            this.motionBlockList = project.motionBlockList;
            this.debugInfo = new GDubugInfo(project);

            var indexList = new List<int>();
            // Scans all 32 bits of the mask; for example, 0x07 maps axes 0, 1 and 2.
            for (int a = 0; a < 0x20; a++)
            {
                if ((((mapMask >> a) & 1)) == 1)
                {
                    indexList.Add(a);
                }
            }
            this.axisList = indexList.ToArray();
        }

        /// <summary>
        /// True only when Init passed every check; Start and Resume return at once without it.
        /// </summary>
        private bool IsInitCompt { get; set; }
        public bool disposed;
        /// <summary>
        /// Results of HomeMoveStart's polling task, read after it finishes.
        /// </summary>
        bool isTimeOut = false;
        bool isCompt = false;
        public bool IsRun
        {
            get { return isRun; }
            set
            {
                // Assigning the same value again returns here, so the tasks start only once per
                // run.
                if (isRun == value) return;
                isRun = value;

                if (isRun)
                {
                    (ZalmeRex.Device as iListMotion).LmStart(index);
                    // Set before either task starts, so StateCheck cannot see an idle builder and
                    // an empty queue and end the run before Run has queued anything.
                    IsBuildRunning = true;
                    Task.Factory.StartNew(() => Run());
                    Task.Factory.StartNew(() => StateCheck());
                }
                else
                {
                    // Clearing IsRun also makes the Run and StateCheck loops exit at their next
                    // check.
                    debugInfo.IsDebugMode = false;
                }
            }
        }

        private bool IsBuildRunning { get; set; }

        /// <summary>
        /// Returns false with the reasons in errorList; a missing-axis count alone does not stop
        /// it, but an empty block list does.
        /// </summary>
        public bool Init()
        {
            try
            {
                this.IsInitCompt = false;
                errorList.Clear();

                // 축추가 갯수, 추가되지않은 축이 있는지 검사
                if (ZalmeRex.Device.Motion.AxisCount < axisList.Count())
                    errorList.Add("Not Enough Axis");
                if (motionBlockList.Count == 0)
                {
                    errorList.Add("There are no moveable blocks");
                    return false;
                }

                // Every mapped axis must exist on the device; all missing axes are listed before
                // returning.
                foreach (var it in this.axisList)
                    if (!ZalmeRex.Device.Motion.axisList.Exists(x => x.ID.Equals(it)))
                        errorList.Add(string.Format("\tAxis {0:00} is empty", it));
                if (errorList.Count != 0) return false;

                // 축 설정
                for (int a = 0; a < axisList.Length; a++)
                {
                    // The a-th mapped axis takes the a-th axisSetup entry by position, so a mask
                    // of 0b110 gives axis 1 the first entry; mapping more axes than there are
                    // entries throws, and the catch reports it.
                    var axisIndex = ZalmeRex.Motion.axisToIndex[axisList[a]];
                    ZalmeRex.Motion[axisIndex].IsServoOn = true;
                    double unitDistance = project.machineInfo.usingInch ? project.machineInfo.axisSetup[a].unitDist_inch : project.machineInfo.axisSetup[a].unitDist_mm;
                    ZalmeRex.Motion[axisIndex].UnitDistance = unitDistance;
                    // Speed uses the same unit as distance, so speeds are set per minute in pulses
                    // per unit.
                    ZalmeRex.Motion[axisIndex].UnitSpeed = unitDistance;      // mm/min
                    // Reassigned on each pass, so the last mapped axis decides the Feed scale used
                    // by ChangeSpeed.
                    this.speedScale = (float)(unitDistance / 60); // mm/min -> mm/m
                    this.maxSpeed = project.machineInfo.axisSetup[a].maxSpeed;

                    // Accel, Decel and End all take the axis limit and start speed is zero, all
                    // applied by SetSpeedPattern.
                    ZalmeRex.Motion[axisIndex].axisSpeedMode = AXIS_SPEED_MODE.VBLEND;
                    ZalmeRex.Motion[axisIndex].WorkSpeed = this.maxSpeed;	// 정상 속도
                    ZalmeRex.Motion[axisIndex].Accel = this.maxSpeed;	// 가속 속도
                    ZalmeRex.Motion[axisIndex].Decel = this.maxSpeed;	// 감속 속도
                    ZalmeRex.Motion[axisIndex].InitSpeed = 0;	    // 시작 속도
                    ZalmeRex.Motion[axisIndex].End = this.maxSpeed;		// 종료 속도

                    ZalmeRex.Motion[axisIndex].SetSpeedPattern();
                }
                (ZalmeRex.Device as iListMotion).LmBeginList(this.index, this.mapMask);
                // The LmBeginList result is read from the device's own errorCode.
                if (ZalmeRex.Device.errorCode != 0)
                {
                    errorList.Add(string.Format("LmBeginList failed : {0} ({1})", errorCode, Log.GetErrorString(errorCode, DevType.NONE)));
                    return false;
                }
                errorCode = ((ZalmeRex.Device as Info_Dev_EtherCAT).LmClearQueue(this.index));
                if (errorCode != 0)
                {
                    errorList.Add(string.Format("LmClearQueue failed : {0} ({1})", errorCode, Log.GetErrorString(errorCode, DevType.NONE)));
                    return false;
                }

                // Queue depth is four entries per block; for example, 50 blocks give 200.
                errorCode = (ZalmeRex.Device as Info_Dev_EtherCAT).LmSetQueDepth(this.index, (this.motionBlockList.Count * 4));
                if (errorCode != 0)
                {
                    errorList.Add(string.Format("LmSetQueDepth failed : {0} ({1})", errorCode, Log.GetErrorString(errorCode, DevType.NONE)));
                    return false;
                }
                if (!ZalmeRex.Motion.IxMapAxes(this.index, this.mapMask, 0, ref errorCode))
                {
                    errorList.Add(string.Format("IxMapAxes failed : {0} ({1})", errorCode, Log.GetErrorString(errorCode, DevType.NONE)));
                    return false;
                }

                // Still needed after the count check, because a non-empty list may hold no IsMove
                // blocks.
                var firstIndex = motionBlockList.FindIndex(x => x.IsMove);
                var lastIndex = motionBlockList.FindLastIndex(x => x.IsMove);
                if (firstIndex < 0 || lastIndex < 0)
                {
                    errorList.Add("There are no moveable blocks");
                    return false;
                }

                this.IsInitCompt = true;

                if (project.machineInfo.isHomingOnInit)
                {
                    // Homes every axis in the device's axis list, not only those in mapMask.
                    ZalmeRex.Motion.axisList.ForEach(x => x.HomeMove(0, 1));
                }
            }
            catch (Exception e)
            {
                errorList.Add(e.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Item id for the next queued item; Run resets it to 0 and advances it only after a delay,
        /// line or arc call.
        /// </summary>
        public int RegistNo { get; set; }
        /// <summary>
        /// Written by StateCheck from the device's remaining step count; Run waits while it is
        /// above 0.
        /// </summary>
        public int RemainCount { get; set; }

        /// <summary>
        /// Queues one block at a time, waiting until no steps remain before each block, so the
        /// device holds at most the current block.
        /// </summary>
        private void Run()
        {
            this.IsBuildRunning = true;
            this.RegistNo = 0;
            debugStepLineList.Clear();

            // Index 0 is valid because Start only runs after Init has rejected an empty list.
            if (DebugLineChangeEvent != null) this.DebugLineChangeEvent(motionBlockList[0].sourceName, -1);

            try
            {
                foreach (var it in motionBlockList)
                {
                    if (!IsRun) return;
                    if (!it.IsMove) continue;   // 모션 실행 타입이 아님

                    // 버퍼달력이 비어있지 않으면 대기
                    while (RemainCount > 0)
                    {
                        if (!IsRun) return;

                        // IsRunForce lets the debugger skip the wait once; it is cleared so the
                        // next block waits again.
                        if (debugInfo.IsRunForce)
                        {
                            debugInfo.IsRunForce = false;
                            break;
                        }

                        Thread.Sleep(10);
                    }

                    // Recorded before the break wait, so the debugger sees the block that is about
                    // to be queued.
                    debugInfo.nextMotionBlock = it;
                    
                    // Once a break is hit, IsDebugMode stays set, so every later block also waits
                    // until a step request, Start or Stop releases it.
                    while (it.IsBreak || debugInfo.IsDebugMode)
                    {
                        if (!IsRun) return;
                        if (runWithBreak) break;

                        // A step request releases exactly this block and is cleared, so the next
                        // block waits again.
                        if (debugInfo.IsRunByStep)
                        {
                            debugStepLineList.Remove(it.LineIndex);
                            DebugLineChangeEvent(it.sourceName, -1);
                            debugInfo.IsRunByStep = false;
                            break;
                        }

                        // Reported at most once per pause, and only when the device state is 3.
                        if (DebugLineChangeEvent != null && !debugStepLineList.Contains(it.LineIndex))
                        {
                            if (this.runStepState == 3)
                            {
                                debugStepLineList.Add(it.LineIndex);
                                this.DebugLineChangeEvent(it.sourceName, it.LineIndex);
                            }
                        }
                        debugInfo.IsDebugMode = true;
                        Thread.Sleep(50);
                    }
                    runWithBreak = false;

                    // IoAfterMotion false sets the output before the motion is queued; true sets
                    // it after the motion call returns.
                    if (it.HasIOControl && !it.IoAfterMotion) ZalmeRex.DoPutOne(it.IoChannel, it.IoState, ref this.errorCode);
                    // NONE blocks get their before-motion IO but no speed pattern, item id or
                    // after-motion IO.
                    if (it.MotionType == MotionType.NONE)
                    {
                        continue;
                    }

                    // The speed pattern and item id are sent before the motion so they apply to
                    // it.
                    this.ChangeSpeed(it);
                    Debug.WriteLine(string.Format("SetItemID : {0}", RegistNo));
                    (ZalmeRex.Device as iListMotionItem).LmxSetNextItemId(this.index, RegistNo);

                    switch (it.MotionType)
                    {
                        // Dwell is in milliseconds.
                        case MotionType.DWELL:
                            (ZalmeRex.Device as Info_Dev_EtherCAT).LmDelay(index, it.Dwell);
                            break;
                        case MotionType.RAPID:
                        case MotionType.LINE:
                        // Rapid, line and homing blocks all queue the same line move to the
                        // block's X, Y, Z.
                        case MotionType.HOMING:
                            this.targetPos[0] = it.space.X.Pos;
                            this.targetPos[1] = it.space.Y.Pos;
                            this.targetPos[2] = it.space.Z.Pos;
                            ZalmeRex.Motion.IxLineTo(this.index, targetPos, ref this.errorCode);
                            Debug.WriteLine(string.Format("IxLine : {0}, {1}", targetPos[0], targetPos[1]));
                            break;
                        case MotionType.CW:
                            // WorkPlane 0 uses X-Y, 1 uses X-Z and 2 uses Y-Z; the last argument
                            // is 0 for CW and 1 for CCW; any other WorkPlane queues no arc, yet
                            // RegistNo still advances.
                            switch (it.WorkPlane)
                            {
                                case 0:
                                    ZalmeRex.Motion.IxArcPTo(this.index, it.space.X.Pos_Center, it.space.Y.Pos_Center, it.space.X.Pos, it.space.Y.Pos, 0, ref this.errorCode);
                                    break;
                                case 1:
                                    ZalmeRex.Motion.IxArcPTo(this.index, it.space.X.Pos_Center, it.space.Z.Pos_Center, it.space.X.Pos, it.space.Z.Pos, 0, ref this.errorCode);
                                    break;
                                case 2:
                                    ZalmeRex.Motion.IxArcPTo(this.index, it.space.Y.Pos_Center, it.space.Z.Pos_Center, it.space.Y.Pos, it.space.Z.Pos, 0, ref this.errorCode);
                                    break;
                            }
                            Debug.WriteLine(string.Format("CW : {0}, {1}", it.space.X.Pos_Center, it.space.Y.Pos_Center));
                            break;
                        case MotionType.CCW:
                            switch (it.WorkPlane)
                            {
                                case 0:
                                    ZalmeRex.Motion.IxArcPTo(this.index, it.space.X.Pos_Center, it.space.Y.Pos_Center, it.space.X.Pos, it.space.Y.Pos, 1, ref this.errorCode);
                                    break;
                                case 1:
                                    ZalmeRex.Motion.IxArcPTo(this.index, it.space.X.Pos_Center, it.space.Z.Pos_Center, it.space.X.Pos, it.space.Z.Pos, 1, ref this.errorCode);
                                    break;
                                case 2:
                                    ZalmeRex.Motion.IxArcPTo(this.index, it.space.Y.Pos_Center, it.space.Z.Pos_Center, it.space.Y.Pos, it.space.Z.Pos, 1, ref this.errorCode);
                                    break;
                            }
                            Debug.WriteLine(string.Format("CCW : {0}, {1}", it.space.X.Pos_Center, it.space.Y.Pos_Center));
                            break;
                        // Other types skip RegistNo and after-motion IO, though speed and item id
                        // were already sent.
                        default:
                            Debug.WriteLine(string.Format("NoneRegist : {0}", it.MotionType));
                            continue;
                    }

                    RegistNo++;
                    if (it.HasIOControl && it.IoAfterMotion) ZalmeRex.DoPutOne(it.IoChannel, it.IoState, ref this.errorCode);
                    Thread.Sleep(10);
                }
            }
            catch (Exception e)
            {
                // Exceptions are recorded without clearing IsRun; StateCheck still ends the run
                // once the queue empties in state 3.
                errorList.Add(e.ToString());
            }
            finally
            {
                // With IsBuildRunning false, StateCheck may end the run once the queue is empty;
                // the null check covers a list cleared by Dispose.
                IsBuildRunning = false;
                debugInfo.IsDebugMode = false;
                debugStepLineList.Clear();
                if (motionBlockList != null && DebugLineChangeEvent != null) this.DebugLineChangeEvent(motionBlockList[motionBlockList.Count - 1].sourceName, -1);
            }
        }

        /// <summary>
        /// Scaled Feed sets the speed; the cases differ only in which trailing speed arguments are
        /// 0: first and last (t, t, t, 0, 0), first (t, t, 0, 0, t), last (t, 0, t, t, 0), speed
        /// changed (t, t, t, previous, t), otherwise (t, 0, 0, t, t).
        /// </summary>
        private void ChangeSpeed(GMotionBlock m)
        {
            double targetSpeed = m.Feed * speedScale;
            // A Feed of 0 would give speed 0, so 10 is used instead.
            if (targetSpeed == 0) targetSpeed = 10;

            // 시작 블록
            if (m.IsFirst)
            {
                if (m.IsLast)
                    ZalmeRex.Motion.IxSetSpeedPattern(index, 1, AXIS_SPEED_MODE.VBLEND, targetSpeed, targetSpeed, targetSpeed, 0, 0, ref this.errorCode);
                else
                    ZalmeRex.Motion.IxSetSpeedPattern(index, 1, AXIS_SPEED_MODE.VBLEND, targetSpeed, targetSpeed, 0, 0, targetSpeed, ref this.errorCode);
            }
            else if (m.IsLast)
            {
                ZalmeRex.Motion.IxSetSpeedPattern(index, 1, AXIS_SPEED_MODE.VBLEND, targetSpeed, 0, targetSpeed, targetSpeed, 0, ref this.errorCode);
            }
            else if (m.IsSpeedChanged)
            {
                // The previous Feed is scaled the same way; for example, 300 with a scale of 16.67
                // gives about 5000.
                var prvSpeed = m.Feed_prv * speedScale;
                ZalmeRex.Motion.IxSetSpeedPattern(index, 1, AXIS_SPEED_MODE.VBLEND, targetSpeed, targetSpeed, targetSpeed, prvSpeed, targetSpeed, ref this.errorCode);
            }
            else
                ZalmeRex.Motion.IxSetSpeedPattern(index, 1, AXIS_SPEED_MODE.VBLEND, targetSpeed, 0, 0, targetSpeed, targetSpeed, ref this.errorCode);
        }

        /// <summary>
        /// Sets homing mode and speed on each device axis whose ID bit is in mapMask, starts all
        /// mapped axes with zero offsets, then blocks polling every 100 ms; it returns true only
        /// with no timeout and bit 2 (value 4) set in every axis's flags.
        /// </summary>
        public bool HomeMoveStart(int mode, double workSpeed, double reverseSpeed, int timeOut_ms)
        {
            int netID = ZalmeRex.Device.ID;
            // Accel and decel are ten times the work speed; for example, 100 gives 1000.
            double accel = workSpeed * 10, decel = workSpeed * 10;
            var offsetList = new List<int>();
            foreach (var it in axisList) offsetList.Add(0);

            for (int a = 0; a < ZalmeRex.Motion.AxisCount; a++)
            {
                var axisID = ZalmeRex.Motion[a].ID;
                if ((((mapMask >> axisID) & 1)) == 1)
                {
                    SafeNativeMethods.ecmHomeCfg_SetMode(netID, axisID, mode, ref this.errorCode);
                    SafeNativeMethods.ecmHomeCfg_SetSpeedPatt(netID, axisID, AXIS_SPEED_MODE.VBLEND, workSpeed, accel, decel, reverseSpeed, ref this.errorCode);
                }
            }
            SafeNativeMethods.ecmHomeMot_MoveStartAll(netID, this.axisList.Length, axisList, offsetList.ToArray(), ref this.errorCode);

            // isCompt starts true and is cleared by the first axis whose flag bit is not set.
            isTimeOut = false;
            isCompt = true;
            // Wait makes the call synchronous, taking up to timeOut_ms plus one 100 ms poll.
            Task.Factory.StartNew(() =>
            {
                Stopwatch timer = new Stopwatch();
                timer.Start();
                bool isBusy = false;
                while (true)
                {
                    if (timer.ElapsedMilliseconds > timeOut_ms)
                    {
                        isTimeOut = true;
                        break;
                    }

                    for (int a = 0; a < this.axisList.Length; a++)
                    {
                        isBusy = SafeNativeMethods.ecmHomeSt_IsBusy(netID, this.axisList[a], ref this.errorCode);
                        // One busy axis is enough to poll again.
                        if (isBusy) break;
                    }
                    if (isBusy)
                    {
                        System.Threading.Thread.Sleep(100);
                        continue;
                    }
                    else
                    {
                        var flag = new SafeNativeMethods.TEcmHomeSt_Flags();
                        var isComt = true;
                        for (int a = 0; a < this.axisList.Length; a++)
                        {
                            flag.word = SafeNativeMethods.ecmHomeSt_GetFlags(netID, this.axisList[a], ref this.errorCode);
                            isComt = ((flag.word >> 2) & 1) == 1;
                            if (!isComt)
                            {
                                isCompt = false;
                                break;
                            }
                        }
                        // Leaves after a single flag pass, whatever its result.
                        break;
                    }
                }

            }).Wait();
            return !isTimeOut && isCompt;
        }

        /// <summary>
        /// If already running, it only acts in debug mode: it releases the waiting block and clears
        /// reported lines; the IsRun assignment then changes nothing.
        /// </summary>
        public void Start()
        {
            if (!IsInitCompt) return;
            if(IsRun)
            {
                if (!debugInfo.IsDebugMode) return;
                debugInfo.IsDebugMode = false;
                this.runWithBreak = true;
                debugStepLineList.Clear();
                this.DebugLineChangeEvent(motionBlockList[0].sourceName, -1);
            }
            
            IsRun = true;
            // On a fresh start with debug mode already on, this leaves one pending step request
            // and debug mode off.
            debugInfo.IsRunByStep = debugInfo.IsDebugMode;
            debugInfo.IsDebugMode = false;
         }

        public void Resume()
        {
            if (!IsInitCompt) return;
            // Only allowed after Pause has run at least once.
            if (!isPausing) return;

            (ZalmeRex.Device as iListMotion).LmStart(index);
        }

        /// <summary>
        /// Loops while IsRun, reading runStepState and RemainCount for Run; after building ends
        /// with nothing remaining in state 3 it clears IsRun, and then ends the list.
        /// </summary>
        private void StateCheck()
        {
            int retCOmmand = 0;
            int retParam = 0;
            while (IsRun)
            {
                // 현재 모션 상태 취ㄱ
                SafeNativeMethods.ecmLmSt_GetRunStepInfo(ZalmeRex.Device.ID, this.index, ref retCOmmand, ref retParam, ref this.runStepState, ref this.errorCode);
                
                // 남은 데이터 카운트
                RemainCount = SafeNativeMethods.ecmLmSt_GetRemStepCount(ZalmeRex.Device.ID, this.index, ref this.errorCode);
                if(!IsBuildRunning)
                {
                    if (RemainCount == 0)
                    {
                        switch (this.runStepState)
                        {
                            case 3:
                                IsRun = false;
                                break;
                        }
                    }
                }
                
                // Sleep(0) only yields, so polling has no fixed delay.
                Thread.Sleep(0);
            }

            (ZalmeRex.Device as iListMotion).LmEndList(index);
        }

        // 정지
        bool isPausing = false;
        public void Pause()
        {
            (ZalmeRex.Device as iListMotionItem).LmPause(index);
            // Marks pausing so Resume will restart the list.
            isPausing = true;
        }

        public void Stop()
        {
            // Clearing IsRun first lets Run and StateCheck leave their loops; StateCheck then
            // calls LmEndList.
            IsRun = false;
            (ZalmeRex.Device as iListMotion).LmStop(index);
        }

        ~GInterpreter()
        {
            // Called with false, which only marks the object disposed.
            Dispose(false);
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing true it stops the run and drops the block list; it runs only once,
        /// guarded by disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed) return;

            if (disposing)
            {
                this.IsRun = false;

                this.motionBlockList = null;
            }

            disposed = true;
        }
    }
}
