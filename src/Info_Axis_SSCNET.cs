/*
 * Wraps one servo axis driven through the SSCNET3 native API, exposing the axis abstraction of
 * Info_Axis_NemoBase as properties and commands. Each member calls a SafeNativeMethods function
 * with the device number motInfo.ID and the axis number ID, keeps the returned code in the shared
 * errorCode field and writes a LogInfo entry through Log.Add. Setting readers keep the previous
 * value in slot 1 and the fresh value in slot 0 of a two-element array, so a change can be logged
 * once at SETUPCHANGE level. Writers send the value first and update the cached slot 0 only when
 * the call returns 0. The speed and home-speed writers also copy the sent values into the app*
 * arrays and notify Axes.
 */
using System;
using ElvaVia.SSCNET3;
using System.ComponentModel;
using System.Windows.Forms;

namespace ElvaVia
{
    /// <summary>
    /// SSCNET3 implementation of the Nemo axis base class; it adds no fields of its own and works
    /// entirely on the caches, speed arrays and errorCode inherited from the base.
    /// </summary>
    public class Info_Axis_SSCNET : Info_Axis_NemoBase
    {
        /// <summary>
        /// Hands the motion-controller description and the axis description straight to the base
        /// constructor; no native call is made until a member is used.
        /// </summary>
        public Info_Axis_SSCNET(Info_Mot motInfo, AInfo info)
            : base(motInfo, info)
        {
        }
        /// <summary>
        /// Intentionally does nothing, so constructing this axis leaves every cache at whatever the
        /// base set up until the first read.
        /// </summary>
        protected override void Init()
        {

        }
        #region 속도 패턴
        /// <summary>
        /// Reads the acceleration-based speed pattern from the controller into axisSpeedMode and
        /// axisSpeed[0..4], overwriting the local arrays in place through ref arguments.
        /// </summary>
        public override void GetSpeedPattern()
        {
            try
            {
                // All five speed slots are passed by ref, so after this call the array holds
                // whatever the controller reported, even if errorCode is nonzero.
                errorCode = SafeNativeMethods.CfgGetSpeedPattern(motInfo.ID, ID,
                ref axisSpeedMode, ref axisSpeed[0], ref axisSpeed[1], ref axisSpeed[2], ref axisSpeed[3]/*가속도*/, ref axisSpeed[4]/*감속도*/);
                // Logged at ALL level because this read is routine; the message repeats deviceID
                // and axisID so entries from several axes can be told apart.
                Log.Add(new LogInfo(axisName, "CfgGetSpeedPattern", string.Format("deviceID : {0}. axisID : {1}. speedMode : {2}. workSpeed : {3}. accel : {4}. decel : {5}. initSpeed : {6}. endSpeed : {7}",
                    motInfo.ID, ID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2], axisSpeed[3], axisSpeed[4]), errorCode, LogLevel.ALL));
            }
            catch (Exception ex)
            {
                // Any exception is swallowed after logging; the caller gets no result, and
                // errorCode keeps the value of the previous call.
                Log.Add(new LogInfo(axisName, "SpeedPattern_Get", ex));
            }
        }
        /// <summary>
        /// Pushes axisSpeedMode and axisSpeed[0..4] to the controller as an acceleration-based
        /// pattern; callers must fill the arrays before calling.
        /// </summary>
        public override void SetSpeedPattern()
        {
            try
            {
                // Values are sent by value, so the local arrays stay untouched and errorCode alone
                // reports whether the controller accepted them.
                errorCode = SafeNativeMethods.CfgSetSpeedPattern(motInfo.ID, ID,
                axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2], axisSpeed[3]/*가속도*/, axisSpeed[4]/*감속도*/);
                // Logged at CMD level whatever errorCode is; unlike SetSpeedPattern_T, no copy to
                // the app arrays and no speed-change event follows.
                Log.Add(new LogInfo(axisName, "CfgSetSpeedPattern", string.Format("deviceID = {0}. speedMode = {1}. workSpeed = {2}. accel = {3}. decel = {4}. init = {5}. end = {6}",
                    motInfo.ID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2], axisSpeed[3], axisSpeed[4]), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(axisName, "SpeedPattern_Set", ex));
            }
        }

        /// <summary>
        /// Time-based counterpart of GetSpeedPattern; it fills the same axisSpeedMode and axisSpeed
        /// slots, so the two readers overwrite each other's results.
        /// </summary>
        public override void GetSpeedPattern_T()
        {
            try
            {
                // The controller writes the mode and five values back through ref; the log text
                // labels slots 3 and 4 as accelTime and decelTime for this variant.
                errorCode = SafeNativeMethods.CfgGetSpeedPattern_T(motInfo.ID, ID,
                    ref axisSpeedMode,
                    ref axisSpeed[0],
                    ref axisSpeed[1],
                    ref axisSpeed[2],
                    ref axisSpeed[3],
                    ref axisSpeed[4]);

                Log.Add(new LogInfo(axisName, "CfgGetSpeedPattern_T", string.Format("deviceID = {0}. speedMode = {1}. workSpeed = {2}. accelTime = {3}. decelTime = {4}. init = {5}. end = {6}",
                    motInfo.ID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2], axisSpeed[3], axisSpeed[4]), errorCode, LogLevel.ALL));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(axisName, "GetSpeedPattern_T", ex));
            }
        }
        /// <summary>
        /// Sends the time-based pattern, then mirrors it into appSpeedMode and appSpeed and raises
        /// the axis speed-change notification.
        /// </summary>
        public override void SetSpeedPattern_T()
        {
            try
            {
                // The return code is stored but not checked below, so the mirroring and the event
                // happen even when the controller rejects the pattern.
                errorCode = SafeNativeMethods.CfgSetSpeedPattern_T(motInfo.ID, ID, axisSpeedMode,
                    axisSpeed[0],
                    axisSpeed[1], axisSpeed[2],
                    axisSpeed[3]/*가속도*/, axisSpeed[4]/*감속도*/);
                Log.Add(new LogInfo(axisName, "CfgSetSpeedPattern_T",string.Format("deviceID = {0}. speedMode = {1}. workSpeed = {2}. accelTime = {3}. decelTime = {4}. init = {5}. end = {6}",
                    motInfo.ID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2], axisSpeed[3], axisSpeed[4]), errorCode, LogLevel.CMD));

                // The app copies let the rest of the program see the values last sent to this axis
                // without another native read.
                appSpeedMode = axisSpeedMode;
                // Copies indices 0 through 5, so both axisSpeed and appSpeed need at least six
                // elements or this loop throws, which the catch then logs.
                for (int i = 0; i < 6; i++) appSpeed[i] = axisSpeed[i];

                // Raised last so listeners reading appSpeed already see the new values.
                Axes.AxisSpeedChange();//스도변화 이벤트 배포.
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(axisName, "SetSpeedPattern_T", ex));
            }
        }
        #endregion
        #region 축 상태관련
        /// <summary>
        /// 서보 On 여부
        /// </summary>
        public override bool IsServoOn
        {
            // Reads the servo state on every access, shifting the last known state into slot 1
            // first so a transition can be detected.
            get
            {
                // Slot 1 must take the old value before the native call overwrites slot 0;
                // swapping these lines would make every read look unchanged.
                servoOnState[1] = servoOnState[0];
                // No try/catch here, so an exception from the native layer reaches the caller of
                // the property.
                errorCode = ElvaVia.SSCNET3.SafeNativeMethods.GnGetServoOn(motInfo.ID, ID, ref tempServoOn);
                // Only a reported value of exactly 1 counts as on; 0 or any other number reads as
                // off. The return code is not consulted, so a failed call yields whatever
                // tempServoOn held.
                servoOnState[0] = tempServoOn == 1;
                // Logs only on a transition, e.g. false → true, at SETUPCHANGE level, so polling
                // this property does not flood the log.
                if (servoOnState[0] != servoOnState[1])
                    Log.Add(new LogInfo(axisName, "GnGetServoOn", string.Format("deviceID : {0}. axisID : {1}. isOn : {2} → {3}",
                        motInfo.ID, ID, servoOnState[1], servoOnState[0]), errorCode, LogLevel.SETUPCHANGE));
                return servoOnState[0];
            }
            // Writes 1 for true and 0 for false; like the getter it has no try/catch.
            set
            {
                errorCode = SafeNativeMethods.GnSetServoOn(motInfo.ID, ID, value ? 1 : 0);
                Log.Add(new LogInfo(axisName, "GnSetServoOn", string.Format("deviceID : {0}. axisID : {1}. isOn : {2}",
                    motInfo.ID, ID, value), errorCode, LogLevel.CMD));
                // The cached state moves only on success, keeping slot 1 as the state before this
                // command for the next comparison.
                if (errorCode == 0)//성공.
                {
                    servoOnState[1] = servoOnState[0];
                    servoOnState[0] = value;
                }
            }
        }
        /// <summary>
        /// 각종입력신호 상태
        /// </summary>
        public override int MioState
        {
            // Polls the packed input-signal word for this axis into the mioState field.
            get
            {
                try
                {
                    // The result goes into a local, so errorCode is not updated by this read and
                    // still reflects the previous call.
                    int returnedValue = 0;
                    returnedValue = ElvaVia.SSCNET3.SafeNativeMethods.StReadMioStatuses(motInfo.ID, ID, ref mioState);
                    Log.Add(new LogInfo(axisName, "StReadMioStatuses", string.Format("deviceID = {0}. mioState = {1}",
                        motInfo.ID, mioState), returnedValue, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get", ex));
                }

                // On exception the last successfully read word is returned, since mioState is only
                // changed by the native call.
                return mioState;
            }
        }
        /// <summary>
        /// 축 구동 상태.
        /// </summary>
        public override int MotorState
        {
            // Reads the motion state into slot 1 of motorState; this property does not touch slot
            // 0.
            get
            {
                try
                {
                    // Logged at ALL level on every read, so frequent polling produces one entry
                    // per call.
                    errorCode = SafeNativeMethods.StSxReadMotionState(motInfo.ID, ID, ref motorState[1]);
                    Log.Add(new LogInfo(axisName, "StSxReadMotionState", string.Format("deviceID = {0}. motorState = {1}",
                        motInfo.ID, motorState[1]), errorCode, LogLevel.ALL));
                    // A nonzero return code replaces the state word, so callers receive the error
                    // code itself instead of a status value; e.g. a return of -5 makes the
                    // property yield -5.
                    if (errorCode != 0)
                        motorState[1] = errorCode;        //motionState 가 Statatus값이외의 에러코드값으로 리턴할 때 
                }
                catch (Exception ex)
                {
                    // The exception label reads MioState_Get even though this is the motion-state
                    // read, so search the log under that name.
                    Log.Add(new LogInfo(axisName, "MioState_Get", ex));
                }
                return motorState[1];
            }
        }
        #endregion
        #region 축 설정관련
        /// <summary>
        /// 단위 거리
        /// </summary>
        public override double UnitDistance
        {
            // Reads the distance unit and logs only when it differs from the previous read.
            get
            {
                try
                {
                    int returnedValue = 0;
                    // Saving the old value first is what allows the change test two lines down.
                    unitDistance[1] = unitDistance[0];
                    // Uses a local for the result, so errorCode is unchanged by this read; the log
                    // entry carries returnedValue instead.
                    returnedValue = ElvaVia.SSCNET3.SafeNativeMethods.CfgGetUnitDist(motInfo.ID, ID, ref unitDistance[0]);
                    if (unitDistance[1] != unitDistance[0])
                        Log.Add(new LogInfo(axisName, "CfgGetUnitDist", string.Format("deviceID = {0}. unitDistance = {1} → {2}",
                            motInfo.ID, unitDistance[1], unitDistance[0]), returnedValue, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "UnitDistance_Get", ex));
                }
                return unitDistance[0];
            }
            // Sends the new distance unit; the cache takes the value only when the controller
            // returns 0.
            set
            {
                try
                {
                    errorCode = SafeNativeMethods.CfgSetUnitDist(motInfo.ID, ID, value);
                    Log.Add(new LogInfo(axisName, "CfgSetUnitDist", string.Format("deviceID = {0}. unitDistance = {1}",
                        motInfo.ID, value), errorCode, LogLevel.CMD));
                    // On failure slot 0 keeps the older value, so the next getter compares against
                    // what the controller last held.
                    if (errorCode == 0)//성공.
                        unitDistance[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "UnitDistance_Set", ex));
                }
            }
        }
        /// <summary>
        /// 이동 단위속도
        /// </summary>
        public override double UnitSpeed
        {
            // Same read-and-compare pattern as UnitDistance, but this one stores the result in
            // errorCode.
            get
            {
                try
                {
                    unitSpeed[1] = unitSpeed[0];
                    // Slot 0 is overwritten in place through ref; slot 1 already holds the
                    // previous value for the change check.
                    errorCode = SafeNativeMethods.CfgGetUnitSpeed(motInfo.ID, ID, ref unitSpeed[0]);
                    if (unitSpeed[1] != unitSpeed[0])
                        Log.Add(new LogInfo(axisName, "CfgGetUnitSpeed", string.Format("deviceID = {0}. unitSpeed = {1} → {2}",
                            motInfo.ID, unitSpeed[1], unitSpeed[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "UniSpeed_Get", ex));
                }
                return unitSpeed[0];
            }
            // Sends the speed unit and updates the cache only on a 0 return.
            set
            {
                try
                {
                    errorCode = SafeNativeMethods.CfgSetUnitSpeed(motInfo.ID, ID, value);
                    Log.Add(new LogInfo(axisName, "CfgSetUnitSpeed", string.Format("deviceID = {0}. unitSpeed = {1}",
                        motInfo.ID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        unitSpeed[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "UniSpeed_Set", ex));
                }
            }
        }
        #endregion
        #region 위치 속도 및 상태관련
        /// <summary>
        /// 지령 위치
        /// </summary>
        public override double CommandPosition
        {
            // Source 0 selects the command position in StGetPosition; FeedbackPosition uses source
            // 1 with the same call.
            get
            {
                try
                {
                    // The value lands directly in the commandPosition field, which is also what
                    // gets returned if the call throws.
                    errorCode = SafeNativeMethods.StGetPosition(motInfo.ID, ID, 0, ref commandPosition);
                    Log.Add(new LogInfo(axisName, "StGetPosition", string.Format("deviceID = {0}. source : 0. commandPosition = {1}",
                        motInfo.ID, commandPosition), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "commandPosition_Get", ex));
                }
                return commandPosition;
            }
            // Writes the command position through StSetPosition with source 0; the field is
            // updated only on success.
            set
            {
                try
                {
                    errorCode = SafeNativeMethods.StSetPosition(motInfo.ID, ID, 0, value);
                    Log.Add(new LogInfo(axisName, "StSetPosition", string.Format("deviceID = {0}. source : 0. commandPosition = {1}",
                        motInfo.ID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        commandPosition = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "commandPosition_Set", ex));
                }
            }
        }
        /// <summary>
        /// 피드백위치(엔코더 위치)
        /// </summary>
        public override double FeedbackPosition
        {
            // Reads source 1 of StGetPosition into feedbackPosition and logs every read at ALL
            // level.
            get
            {
                try
                {
                    errorCode = SafeNativeMethods.StGetPosition(motInfo.ID, ID, 1, ref feedbackPosition);
                    Log.Add(new LogInfo(axisName, "StGetPosition", string.Format("deviceID = {0}. source : 1. feedbackPosition = {1}",
                        motInfo.ID, feedbackPosition), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "feedbackPosition_Get", ex));
                }
                return feedbackPosition;
            }
            // Writes source 1 with StSetPosition; on a nonzero return feedbackPosition keeps its
            // last read value.
            set
            {
                try
                {
                    errorCode = SafeNativeMethods.StSetPosition(motInfo.ID, ID, 1, value);
                    Log.Add(new LogInfo(axisName, "StGetPosition", string.Format("deviceID = {0}. source : 1. feedbackPosition = {1}",
                        motInfo.ID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        feedbackPosition = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "feedbackPosition_Set", ex));
                }
            }
        }
        /// <summary>
        /// 위치카운터(지령위치카운트)
        /// 값이 Set하는 시점에 바로바뀌는게 아니라 약간 딜레이가 생김.
        /// </summary>
        public override int CommandCount
        {
            // Reads source 0 of StGetCount into commandCount; the summary notes a delay after
            // setting, so an immediate read may still show the old count.
            get
            {
                try
                {
                    errorCode = SafeNativeMethods.StGetCount(motInfo.ID, ID, 0, ref commandCount);
                    Log.Add(new LogInfo(axisName, "StGetCount", string.Format("deviceID = {0}. source : 0. commandCount = {1}",
                        motInfo.ID, commandCount), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "commandCount_Get", ex));
                }
                return commandCount;
            }
            set
            {
                // Writes source 0 of StSetCount and caches the value on a 0 return, so the cache
                // can run ahead of what the controller reports until that delay passes.
                try
                {
                    errorCode = SafeNativeMethods.StSetCount(motInfo.ID, ID, 0, value);
                    Log.Add(new LogInfo(axisName, "StSetCount", string.Format("deviceID = {0}. source : 0. commandCount = {1}",
                        motInfo.ID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        commandCount = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "commandCount_Set", ex));
                }
            }
        }
        /// <summary>
        /// 실제 위치카운터(엔코더카운트로 보여줌)
        /// </summary>
        public override int FeedbackCount
        {
            // Reads source 1 of StGetCount into feedbackCount on each access.
            get
            {
                try
                {
                    errorCode = SafeNativeMethods.StGetCount(motInfo.ID, ID, 1, ref feedbackCount);
                    Log.Add(new LogInfo(axisName, "cemStCount_Get", string.Format("deviceID = {0}. source : 1. feedbackCount = {1}",
                        motInfo.ID, feedbackCount), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "feedbackCount_Get", ex));
                }
                return feedbackCount;
            }
            set
            {
                // Writes source 1 with StSetCount and updates the cached count only on success.
                try
                {
                    errorCode = SafeNativeMethods.StSetCount(motInfo.ID, ID, 1, value);
                    Log.Add(new LogInfo(axisName, "cemStCount_Set", string.Format("deviceID = {0}. source : 1. feedbackCount = {1}",
                        motInfo.ID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        feedbackCount = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "feedbackCount_Set", ex));
                }
            }
        }
        /// <summary>
        /// 지령속도
        /// </summary>
        public override double CommandSpeed
        {
            // Read-only; source 0 of StGetSpeed fills commandSpeed and the field is returned even
            // after an exception.
            get
            {
                try
                {
                    errorCode = SafeNativeMethods.StGetSpeed(motInfo.ID, ID, 0, ref commandSpeed);
                    Log.Add(new LogInfo(axisName, "StGetSpeed", string.Format("deviceID = {0}. source : 0. commandSpeed = {1}",
                        motInfo.ID, commandSpeed), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "commandSpeed_Get", ex));
                }
                return commandSpeed;
            }
        }
        /// <summary>
        /// 실속도-> 이상하다(엔코더?)
        /// </summary>
        public override double FeedbackSpeed
        {
            // Read-only; source 1 of StGetSpeed fills feedbackSpeed.
            get
            {
                try
                {
                    errorCode = SafeNativeMethods.StGetSpeed(motInfo.ID, ID, 1, ref feedbackSpeed);
                    Log.Add(new LogInfo(axisName, "StGetSpeed", string.Format("deviceID = {0}. source : 1. feedbackSpeed = {1}",
                        motInfo.ID, feedbackSpeed), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "feedbackSpeed_Get", ex));
                }
                return feedbackSpeed;
            }
        }
        #endregion
        #region EL관련
        /// <summary>
        /// EL Input Active Level 설정값.
        /// </summary>
        public override int EL_N_Logic
        {
            // Reads the NEL_LOGIC MIO property and logs only when it changed since the last read.
            get
            {
                try
                {
                    int returnedValue = 0;
                    logic_NEL[1] = logic_NEL[0];
                    // The property id is the emMioProperty value cast to int; the result code goes
                    // to a local, leaving errorCode as it was.
                    returnedValue = ElvaVia.SSCNET3.SafeNativeMethods.CfgGetMioProperty(motInfo.ID, ID, (int)emMioProperty.NEL_LOGIC, ref logic_NEL[0]);
                    if (logic_NEL[1] != logic_NEL[0])
                        Log.Add(new LogInfo(axisName, "CfgGetMioProperty", string.Format("deviceID = {0}. propID = NEL_LOGIC. propVal = {1} → {2}",
                            motInfo.ID, logic_NEL[1], logic_NEL[0]), returnedValue, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(NEL_LOGIC)", ex));
                }

                return logic_NEL[0];
            }
            // Writes NEL_LOGIC only; the positive-limit property is not sent to the controller
            // here.
            set
            {
                try
                {
                    errorCode = ElvaVia.SSCNET3.SafeNativeMethods.CfgSetMioProperty(motInfo.ID, ID, (int)emMioProperty.NEL_LOGIC, value);
                    Log.Add(new LogInfo(axisName, "CfgSetMioProperty", string.Format("deviceID = {0}. propID = NEL_LOGIC. propVal = {1}",
                        motInfo.ID, value), errorCode, LogLevel.CMD));
                    // On success both the negative and positive limit caches take the same value,
                    // so EL_P_Logic's next read compares against this value.
                    if (errorCode == 0)//성공.
                    {
                        logic_NEL[0] = value;
                        logic_PEL[0] = logic_NEL[0];
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(NEL_LOGIC)", ex));
                }
            }
        }
        /// <summary>
        /// Mirror of EL_N_Logic for the PEL_LOGIC property, with the same change logging through a
        /// local result code.
        /// </summary>
        public override int EL_P_Logic
        {
            get
            {
                try
                {
                    int returnedValue = 0;
                    logic_PEL[1] = logic_PEL[0];
                    returnedValue = ElvaVia.SSCNET3.SafeNativeMethods.CfgGetMioProperty(motInfo.ID, ID, (int)emMioProperty.PEL_LOGIC, ref logic_PEL[0]);
                    if (logic_PEL[1] != logic_PEL[0])
                        Log.Add(new LogInfo(axisName, "CfgGetMioProperty", string.Format("deviceID = {0}. propID = PEL_LOGIC. propVal = {1} → {2}",
                            motInfo.ID, logic_PEL[1], logic_PEL[0]), returnedValue, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(PEL_LOGIC)", ex));
                }

                return logic_PEL[0];
            }
            // Writes PEL_LOGIC only, then copies the value into the negative-limit cache as well.
            set
            {
                try
                {
                    errorCode = ElvaVia.SSCNET3.SafeNativeMethods.CfgSetMioProperty(motInfo.ID, ID, (int)emMioProperty.PEL_LOGIC, value);
                    Log.Add(new LogInfo(axisName, "CfgSetMioProperty", string.Format("deviceID = {0}. propID = PEL_LOGIC. propVal = {1}",
                        motInfo.ID, value), errorCode, LogLevel.CMD));

                    // Both caches move together only on a 0 return; on failure neither is touched.
                    if (errorCode == 0)//성공.
                    {
                        logic_PEL[0] = value;
                        logic_NEL[0] = logic_PEL[0];
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(PEL_LOGIC)", ex));
                }
            }
        }
        /// <summary>
        /// EL Stop Mode 설정
        /// </summary>
        public override int EL_StopMode
        {
            // Reads the EL_MODE property, the stop mode used when a limit input trips, with the
            // usual slot-shift and change log.
            get
            {
                try
                {
                    int returnedValue = 0;
                    mode_EL[1] = mode_EL[0];
                    returnedValue = ElvaVia.SSCNET3.SafeNativeMethods.CfgGetMioProperty(motInfo.ID, ID, (int)emMioProperty.EL_MODE, ref mode_EL[0]);
                    if (mode_EL[1] != mode_EL[0])
                        Log.Add(new LogInfo(axisName, "CfgGetMioProperty", string.Format("deviceID = {0}. propID = EL_MODE. propVal = {1} → {2}",
                            motInfo.ID, mode_EL[1], mode_EL[0]), returnedValue, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(EL_MODE)", ex));
                }

                return mode_EL[0];
            }
            // Sends EL_MODE and caches it in mode_EL[0] only on success.
            set
            {
                try
                {
                    errorCode = ElvaVia.SSCNET3.SafeNativeMethods.CfgSetMioProperty(motInfo.ID, ID, (int)emMioProperty.EL_MODE, value);
                    Log.Add(new LogInfo(axisName, "CfgSetMioProperty", string.Format("deviceID = {0}. propID = EL_MODE. propVal = {1}",
                        motInfo.ID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)//성공.
                        mode_EL[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(EL_MODE)", ex));
                }
            }
        }
        #endregion
        #region INP관련
        /// <summary>
        /// Inposition Input Enable.
        /// </summary>
        public override int Inposition_Enable
        {
            // Reads the INP_EN MIO property into enable_INP[0], logging only a change.
            get
            {
                try
                {
                    int returnedValue = 0;
                    enable_INP[1] = enable_INP[0];
                    returnedValue = ElvaVia.SSCNET3.SafeNativeMethods.CfgGetMioProperty(motInfo.ID, ID, (int)emMioProperty.INP_EN, ref enable_INP[0]);
                    if (enable_INP[1] != enable_INP[0])
                        Log.Add(new LogInfo(axisName, "CfgGetMioProperty", string.Format("deviceID = {0}. propID = INP_EN. propVal = {1} → {2}",
                            motInfo.ID, enable_INP[1], enable_INP[0]), returnedValue, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(INP_Enable)", ex));
                }

                return enable_INP[0];
            }
            // Writes INP_EN; a failed write leaves the cached flag unchanged.
            set
            {
                try
                {
                    errorCode = ElvaVia.SSCNET3.SafeNativeMethods.CfgSetMioProperty(motInfo.ID, ID, (int)emMioProperty.INP_EN, value);
                    Log.Add(new LogInfo(axisName, "CfgSetMioProperty", string.Format("deviceID = {0}. propID = INP_EN. propVal = {1}",
                        motInfo.ID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)//성공.
                        enable_INP[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(INP_Enable)", ex));
                }
            }
        }
        #endregion
        #region ORG관련
        /// <summary>
        /// original input Active level
        /// </summary>
        public override int ORG_Logic
        {
            // Reads the ORG_LOGIC MIO property, the active level of the origin input.
            get
            {
                try
                {
                    int returnedValue = 0;
                    logic_ORG[1] = logic_ORG[0];
                    returnedValue = ElvaVia.SSCNET3.SafeNativeMethods.CfgGetMioProperty(motInfo.ID, ID, (int)emMioProperty.ORG_LOGIC, ref logic_ORG[0]);
                    if (logic_ORG[1] != logic_ORG[0])
                        Log.Add(new LogInfo(axisName, "CfgGetMioProperty", string.Format("deviceID = {0}. propID = ORG_LOGIC. propVal = {1} → {2}",
                            motInfo.ID, logic_ORG[1], logic_ORG[0]), returnedValue, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(ORG_Logic)", ex));
                }

                return logic_ORG[0];
            }
            // Sends ORG_LOGIC and caches it on a 0 return.
            set
            {
                try
                {
                    errorCode = ElvaVia.SSCNET3.SafeNativeMethods.CfgSetMioProperty(motInfo.ID, ID, (int)emMioProperty.ORG_LOGIC, value);
                    Log.Add(new LogInfo(axisName, "CfgSetMioProperty", string.Format("deviceID = {0}. propID = ORG_LOGIC. propVal = {1}",
                        motInfo.ID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)//성공.
                        logic_ORG[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(ORG_Logic)", ex));
                }
            }
        }
        #endregion
        #region SoftLimit관련
        /// <summary>
        /// Soft Limit Enable 여부.
        /// 1 : 리미트체크.
        /// 2 : 리미트체크 + 오버라이드.
        /// </summary>
        public override int SoftLimit_Enable
        {
            // CfgGetSoftLimit returns enable, negative and positive limits together, so any of the
            // three soft-limit getters refreshes all three caches.
            get
            {
                try
                {
                    int returnedValue = 0;
                    softLimit_Enable[1] = softLimit_Enable[0];
                    // Only the enable slot is shifted before the call, so only a change in the
                    // enable flag is logged here even though the limits are refreshed too.
                    returnedValue = ElvaVia.SSCNET3.SafeNativeMethods.CfgGetSoftLimit(motInfo.ID, ID, ref softLimit_Enable[0], ref softLimit_N[0], ref softLimit_P[0]);
                    if (softLimit_Enable[1] != softLimit_Enable[0])
                        Log.Add(new LogInfo(axisName, "CfgGetSoftLimit", string.Format("deviceID = {0}. softLimitEnable = {1} → {2}. softLimitN = {3}, softLimitP = {4}",
                            motInfo.ID, softLimit_Enable[1], softLimit_Enable[0], softLimit_N[0], softLimit_P[0]), returnedValue, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "SoftLimitEnable_Get", ex));
                }

                return softLimit_Enable[0];
            }
            // The limit positions are sent from the cache, so read SoftLimit_N and SoftLimit_P
            // first or the controller receives stale positions along with the new flag.
            set
            {
                try
                {
                    // With cached limits -10 and 100, setting 2 sends (2, -10, 100), which the
                    // summary describes as limit check plus override.
                    errorCode = ElvaVia.SSCNET3.SafeNativeMethods.CfgSetSoftLimit(motInfo.ID, ID, value, softLimit_N[0], softLimit_P[0]);
                    Log.Add(new LogInfo(axisName, "CfgSetSoftLimit", string.Format("deviceID = {0}. softLimitEnable = {1}. softLimitN = {2}, softLimitP = {3}",
                        motInfo.ID, value, softLimit_N[0], softLimit_P[0]), errorCode, LogLevel.CMD));
                    if (errorCode == 0)//성공.
                        softLimit_Enable[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "SoftLimitEnable_Set", ex));
                }
            }
        }
        /// <summary>
        /// Setfoft Limit Negative direction limit 위치
        /// </summary>
        public override double SoftLimit_N
        {
            // Same combined read as SoftLimit_Enable, but the change test and log look only at the
            // negative position.
            get
            {
                try
                {
                    int returnedValue = 0;
                    softLimit_N[1] = softLimit_N[0];
                    returnedValue = ElvaVia.SSCNET3.SafeNativeMethods.CfgGetSoftLimit(motInfo.ID, ID, ref softLimit_Enable[0], ref softLimit_N[0], ref softLimit_P[0]);
                    if (softLimit_N[1] != softLimit_N[0])
                        Log.Add(new LogInfo(axisName, "CfgGetSoftLimit", string.Format("deviceID = {0}. softLimitEnable = {1}. softLimitN = {2}  → {3}, softLimitP = {4}",
                            motInfo.ID, softLimit_Enable[0], softLimit_N[1], softLimit_N[0], softLimit_P[0]), returnedValue, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "SoftLimitN_Get", ex));
                }

                return softLimit_N[0];
            }
            set
            {
                try
                {
                    // Sends the cached enable flag and positive limit with the new negative limit;
                    // e.g. enable 1, P 100 and value -10 send (1, -10, 100).
                    errorCode = ElvaVia.SSCNET3.SafeNativeMethods.CfgSetSoftLimit(motInfo.ID, ID, softLimit_Enable[0], value, softLimit_P[0]);
                    Log.Add(new LogInfo(axisName, "CfgSetSoftLimit", string.Format("deviceID = {0}. softLimitEnable = {1}. softLimitN = {2}, softLimitP = {3}",
                        motInfo.ID, softLimit_Enable[0], value, softLimit_P[0]), errorCode, LogLevel.CMD));
                    if (errorCode == 0)//성공.
                        softLimit_N[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "SoftLimitN_Set", ex));
                }
            }
        }
        /// <summary>
        /// Setfoft Limit Positive direction limit 위치
        /// </summary>
        public override double SoftLimit_P
        {
            // Same combined read again, this time logging only a change in the positive position.
            get
            {
                try
                {
                    int returnedValue = 0;
                    softLimit_P[1] = softLimit_P[0];
                    returnedValue = ElvaVia.SSCNET3.SafeNativeMethods.CfgGetSoftLimit(motInfo.ID, ID, ref softLimit_Enable[0], ref softLimit_N[0], ref softLimit_P[0]);
                    if (softLimit_P[1] != softLimit_P[0])
                        Log.Add(new LogInfo(axisName, "CfgGetSoftLimit", string.Format("deviceID = {0}. softLimitEnable = {1}. softLimitN = {2}, softLimitP = {3} → {4}",
                            motInfo.ID, softLimit_Enable[0], softLimit_N[0], softLimit_P[1], softLimit_P[0]), returnedValue, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "SoftLimitP_Get", ex));
                }

                return softLimit_P[0];
            }
            set
            {
                try
                {
                    // Sends the cached enable flag and negative limit with the new positive limit;
                    // on success only the positive cache changes.
                    errorCode = ElvaVia.SSCNET3.SafeNativeMethods.CfgSetSoftLimit(motInfo.ID, ID, softLimit_Enable[0], softLimit_N[0], value);
                    Log.Add(new LogInfo(axisName, "CfgSetSoftLimit", string.Format("deviceID = {0}. softLimitEnable = {1}. softLimitN = {2}, softLimitP = {3}",
                        motInfo.ID, softLimit_Enable[0], softLimit_N[0], value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)//성공.
                        softLimit_P[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "SoftLimitP_Set", ex));
                }
            }
        }
        #endregion
        #region RingCounter관련. SSCNET드라이버에서는 빠짐.
        /// <summary>
        /// Ring-counter settings are plain auto-properties with no native call, hidden from a
        /// PropertyGrid by Browsable(false); they only hold what callers assign.
        /// </summary>
        [Browsable(false)]
        public override int RingCounter_Enable { get; set; }
        [Browsable(false)]
        public override int RingCounter_Max { get; set; }
        [Browsable(false)]
        public override int RingCounter_Min { get; set; }
        #endregion
        #region Drag/press
        #endregion
        #region Control Mode관련
        public override int Mode_Control
        {
            // Reads the control mode into mode_Control[0]; Torque_VelocityLimit's setter depends
            // on this cached value.
            get
            {
                try
                {
                    mode_Control[1] = mode_Control[0];
                    // A read here is what refreshes the cache; without one since a change made
                    // elsewhere, the cache can lag the controller.
                    errorCode = SafeNativeMethods.GnGetControlMode(motInfo.ID, ID, ref mode_Control[0]);
                    if (mode_Control[1] != mode_Control[0])
                        Log.Add(new LogInfo(axisName, "GnGetControlMode", string.Format("deviceID = {0}. controlMode = {1} → {2}",
                            motInfo.ID, mode_Control[1], mode_Control[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "controlMode_Get", ex));
                }
                return mode_Control[0];
            }
            // Sends the control mode and caches it only when the controller returns 0.
            set
            {
                try
                {
                    errorCode = SafeNativeMethods.GnSetControlMode(motInfo.ID, ID, value);
                    Log.Add(new LogInfo(axisName, "GnSetControlMode", string.Format("deviceID = {0}. controlMode = {1}",
                        motInfo.ID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                    {
                        mode_Control[0] = value;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "controlMode_Set", ex));
                }
            }
        }
        #endregion
        #region Absolute/Incremental
        /// <summary>
        /// Absolute거리 설정모드
        /// 0 : 증가형
        /// 1 : Linear
        /// 2 : Round
        /// </summary>
        public override int Mode_Absolute
        {
            // Reads the absolute-distance mode, which the summary lists as 0 incremental, 1 linear
            // and 2 round.
            get
            {
                try
                {
                    mode_Absolute[1] = mode_Absolute[0];
                    errorCode = SafeNativeMethods.GnGetABSMode(motInfo.ID, ID, ref mode_Absolute[0]);
                    if (mode_Absolute[1] != mode_Absolute[0])
                        Log.Add(new LogInfo(axisName, "GnGetABSMode", string.Format("deviceID = {0}. absMode = {1} → {2}",
                            motInfo.ID, mode_Absolute[1], mode_Absolute[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "absMode_Get", ex));
                }
                return mode_Absolute[0];
            }
            // Writes the absolute mode and updates mode_Absolute[0] on success.
            set
            {
                try
                {
                    errorCode = SafeNativeMethods.GnSetABSMode(motInfo.ID, ID, value);
                    Log.Add(new LogInfo(axisName, "GnSetABSMode", string.Format("deviceID = {0}. absMode = {1}",
                        motInfo.ID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                    {
                        mode_Absolute[0] = value;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "absMode_Set", ex));
                }
            }
        }
        /// <summary>
        /// Issues GnSetABSHome for this axis and logs it; no cached position is updated, so read
        /// CommandPosition or FeedbackPosition afterwards to see the result.
        /// </summary>
        public override void SetABSHome()
        {
            try
            {
                errorCode = SafeNativeMethods.GnSetABSHome(motInfo.ID, ID);
                Log.Add(new LogInfo(axisName, "GnSetABSHome", string.Format("deviceID = {0}",
                        motInfo.ID), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(axisName, "SetAbsHome", ex));
            }
        }
        #endregion
        #region Home Search관련
        /// <summary>
        /// Home Search시 사용되는 Mode.
        /// </summary>
        public override int Home_Mode
        {
            // Reads the homing mode item through HomeGetConfig; the item number comes from
            // emHomeConfigItem.Mode.
            get
            {
                try
                {
                    int returnedValue = 0;
                    home_Mode[1] = home_Mode[0];
                    returnedValue = ElvaVia.SSCNET3.SafeNativeMethods.HomeGetConfig(motInfo.ID, ID, (int)SafeNativeMethods.emHomeConfigItem.Mode/*TYPE*/, ref home_Mode[0]);
                    if (home_Mode[1] != home_Mode[0])
                        Log.Add(new LogInfo(axisName, "HomeGetConfig", string.Format("deviceID = {0}. homeMode = {1} → {2}",
                            motInfo.ID, home_Mode[1], home_Mode[0]), returnedValue, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeMode_Get", ex));
                }

                return home_Mode[0];
            }
            // Writes the homing mode item; the cache changes only on a 0 return.
            set
            {
                try
                {
                    errorCode = ElvaVia.SSCNET3.SafeNativeMethods.HomeSetConfig(motInfo.ID, ID, (int)SafeNativeMethods.emHomeConfigItem.Mode/*TYPE*/, value);
                    Log.Add(new LogInfo(axisName, "HomeSetConfig", string.Format("deviceID = {0}. homeMode = {1}",
                        motInfo.ID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        home_Mode[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeMode_Set", ex));
                }
            }
        }
        /// <summary>
        /// Home Direction
        /// </summary>
        public override int Home_Direction
        {
            // Reads the homing direction item with the same HomeGetConfig call and slot-shift
            // logging.
            get
            {
                try
                {
                    int returnedValue = 0;
                    home_Direction[1] = home_Direction[0];
                    returnedValue = ElvaVia.SSCNET3.SafeNativeMethods.HomeGetConfig(motInfo.ID, ID, (int)SafeNativeMethods.emHomeConfigItem.Direction/*DIR*/, ref home_Direction[0]);
                    if (home_Direction[1] != home_Direction[0])
                        Log.Add(new LogInfo(axisName, "HomeGetConfig", string.Format("deviceID = {0}. homeDir = {1} → {2}",
                            motInfo.ID, home_Direction[1], home_Direction[0]), returnedValue, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeDirection_Get", ex));
                }

                return home_Direction[0];
            }
            // Sends the homing direction and caches it on success.
            set
            {
                try
                {
                    errorCode = ElvaVia.SSCNET3.SafeNativeMethods.HomeSetConfig(motInfo.ID, ID, (int)SafeNativeMethods.emHomeConfigItem.Direction/*DIR*/, value);
                    Log.Add(new LogInfo(axisName, "HomeSetConfig", string.Format("deviceID = {0}. homeDir = {1}",
                        motInfo.ID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        home_Direction[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeDirection_Set", ex));
                }
            }
        }
        /// <summary>
        /// Home EZ Count
        /// </summary>
        public override int Home_EzCount
        {
            // Reads the EZ count item used in homing; unlike the mode and direction readers, the
            // result lands in errorCode.
            get
            {
                try
                {
                    home_EzCount[1] = home_EzCount[0];
                    errorCode = ElvaVia.SSCNET3.SafeNativeMethods.HomeGetConfig(motInfo.ID, ID, (int)SafeNativeMethods.emHomeConfigItem.EZCount, ref home_EzCount[0]);
                    if (home_EzCount[1] != home_EzCount[0])
                        Log.Add(new LogInfo(axisName, "HomeGetConfig", string.Format("deviceID = {0}. homeEzCount = {1} → {2}",
                            motInfo.ID, home_EzCount[1], home_EzCount[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeEzCount_Get", ex));
                }

                return home_EzCount[0];
            }
            // Writes the EZ count item and caches it on a 0 return.
            set
            {
                try
                {
                    errorCode = ElvaVia.SSCNET3.SafeNativeMethods.HomeSetConfig(motInfo.ID, ID, (int)SafeNativeMethods.emHomeConfigItem.EZCount, value);
                    Log.Add(new LogInfo(axisName, "HomeSetConfig", string.Format("deviceID = {0}. homeEzCount = {1}",
                        motInfo.ID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        home_EzCount[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeEzCount_Set", ex));
                }
            }
        }
        /// <summary>
        /// Home Offset
        /// </summary>
        public override double Home_Offset
        {
            // Reads the homing offset through its own HomeGetOffset call, not HomeGetConfig, and
            // logs a change.
            get
            {
                try
                {
                    home_Offset[1] = home_Offset[0];
                    errorCode = ElvaVia.SSCNET3.SafeNativeMethods.HomeGetOffset(motInfo.ID, ID, ref home_Offset[0]);
                    if (home_Offset[1] != home_Offset[0])
                        Log.Add(new LogInfo(axisName, "HomeGetOffset", string.Format("deviceID = {0}. homeOffset = {1} → {2}",
                            motInfo.ID, home_Offset[1], home_Offset[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeOffset_Get", ex));
                }

                return home_Offset[0];
            }
            // Writes the homing offset with HomeSetOffset and updates the cache on success.
            set
            {
                try
                {
                    errorCode = ElvaVia.SSCNET3.SafeNativeMethods.HomeSetOffset(motInfo.ID, ID, value);
                    Log.Add(new LogInfo(axisName, "HomeSetOffset", string.Format("deviceID = {0}. homeOffset = {1}",
                        motInfo.ID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        home_Offset[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeOffset_Set", ex));
                }
            }
        }
        /// <summary>
        /// 호밍 작동중 확인용.
        /// 0 : not busy
        /// 1 : search 1 active
        /// 2 : Search 2 active
        /// 3 : Search 3 active
        /// 4 : Search 4 active
        /// 5 : Search 5 active
        /// 6 : Search auto configured active (driver calculating this)
        /// </summary>
        public override int HomeIsBusy
        {
            // Polls the homing phase into homeIsBusy; per the summary 0 means idle and 1 to 6 name
            // the active search step.
            get
            {
                try
                {
                    errorCode = ElvaVia.SSCNET3.SafeNativeMethods.HomeIsBusy(motInfo.ID, ID, ref homeIsBusy);
                    Log.Add(new LogInfo(axisName, "HomeIsBusy", string.Format("deviceID = {0}. homeIsBusy = {1}.",
                        motInfo.ID, homeIsBusy), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeIsBusy_Get", ex));
                }
                return homeIsBusy;
            }
        }
        /// <summary>
        /// 호밍 성공여부 체크. OR INITIALIZE용으로 쓰임. Default를 False로 만들어 놓으면 버튼으로 인해 OR로 바뀐경우만
        /// True로 바뀌겠지.
        /// </summary>
        public override int HomeSuccess
        {
            // Reads the homing success flag on every access and logs it at ALL level.
            get
            {
                try
                {
                    errorCode = ElvaVia.SSCNET3.SafeNativeMethods.HomeGetSuccess(motInfo.ID, ID, ref homeSuccess);
                    Log.Add(new LogInfo(axisName, "HomeGetSuccess", string.Format("deviceID = {0}. homeSuccess = {1}.",
                        motInfo.ID, homeSuccess), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeSuccess_Get", ex));
                }
                return homeSuccess;
            }
            // Lets the program set the success flag itself, e.g. to mark an axis as initialized;
            // the field follows only a 0 return.
            set
            {
                try
                {
                    errorCode = ElvaVia.SSCNET3.SafeNativeMethods.HomeSetSuccess(motInfo.ID, ID, value);
                    Log.Add(new LogInfo(axisName, "HomeSetSuccess", string.Format("deviceID = {0}. homeSuccess = {1}.",
                        motInfo.ID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        homeSuccess = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeSuccess_Set", ex));
                }
            }
        }
        #endregion
        #region Home Search 속도관련
        /// <summary>
        /// Reads the three homing phase speed patterns, indices 0 to 2, into the axisHome* arrays.
        /// </summary>
        public override void GetHomeSpeed()
        {
            try
            {
                // Each phase is read and logged separately, so after the loop errorCode holds only
                // the result for phase 2.
                for (int i = 0; i < 3; i++)
                {
                    errorCode = ElvaVia.SSCNET3.SafeNativeMethods.HomeGetSpeedPattern(motInfo.ID, ID, i/*phaseID*/, ref axisHomeSpeedMode[i],
                        ref axisHomeWorkSpeed[i], ref axisHomeAccSpeed[i], ref axisHomeDecSpeed[i]);
                    Log.Add(new LogInfo(axisName, "HomeGetSpeedPattern", string.Format("deviceID = {0}. phaseID = {1}. speedMode = {2}. workSpeed = {3}. accel = {4}. decel = {5}",
                        motInfo.ID, i, axisHomeSpeedMode[i], axisHomeWorkSpeed[i], axisHomeAccSpeed[i], axisHomeDecSpeed[i]), errorCode, LogLevel.ALL));
                }
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(axisName, "HomeSpeed_Get", ex));
            }
        }
        /// <summary>
        /// Writes all three phase speed patterns, copies them to the appHome* arrays and notifies
        /// Axes.
        /// </summary>
        public override void SetHomeSpeed()
        {
            try
            {
                // The flag is raised for the whole update so other code reading it can tell the
                // home speeds are being rewritten.
                isHomeSpeedChanging = true;
                for (int i = 0; i < 3; i++)
                {
                    errorCode = ElvaVia.SSCNET3.SafeNativeMethods.HomeSetSpeedPattern(motInfo.ID, ID, i, axisHomeSpeedMode[i], axisHomeWorkSpeed[i],
                        axisHomeAccSpeed[i], axisHomeDecSpeed[i]);
                    Log.Add(new LogInfo(axisName, "HomeSetSpeedPattern", string.Format("deviceID = {0}. phaseID = {1}. speedMode = {2}. workSpeed = {3}. accel = {4}. decel = {5}",
                        motInfo.ID, i, axisHomeSpeedMode[i], axisHomeWorkSpeed[i], axisHomeAccSpeed[i], axisHomeDecSpeed[i]), errorCode, LogLevel.CMD));
                }
                // Only the last phase's result is tested here; earlier failures do not stop the
                // copy when phase 2 succeeds.
                if (errorCode == 0)//성공.
                {
                    for (int i = 0; i < 3; i++)
                    {
                        appHomeSpeedMode[i] = axisHomeSpeedMode[i];
                        appHomeWorkSpeed[i] = axisHomeWorkSpeed[i];
                        appHomeAccSpeed[i] = axisHomeAccSpeed[i];
                        appHomeDecSpeed[i] = axisHomeDecSpeed[i];
                    }
                }
                // Raised outside the success check, so listeners are notified even when the copy
                // was skipped.
                Axes.AxisHomeSpeedChange();//속도변화 이벤트 배포.
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(axisName, "HomeSpeed_Set", ex));
            }
            // Placed after the catch, so the flag is cleared whether the update finished or threw.
            isHomeSpeedChanging = false;
        }
        #endregion
        #region 호밍 무브먼트 관련
        /// <summary>
        /// Starts a homing move through HomeMove with the isBlocking flag passed through; the
        /// direction argument is not sent.
        /// </summary>
        public override void HomeMove(int direction, int isBlocking)
        {
            try
            {
                errorCode = ElvaVia.SSCNET3.SafeNativeMethods.HomeMove(motInfo.ID, ID, isBlocking);
                Log.Add(new LogInfo(axisName, "HomeMove", string.Format("deviceID = {0}. isBlocking = {1}",
                        motInfo.ID, isBlocking), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(axisName, "HomeMove", ex));
            }
        }
        /// <summary>
        /// Non-Blocking Home 모션.
        /// </summary>
        /// <param name="direction"></param>
        public override void HomeMoveStart(int direction)
        {
            // Non-blocking homing start; completion must be followed with HomeIsBusy or
            // HomeSuccess.
            try
            {
                errorCode = ElvaVia.SSCNET3.SafeNativeMethods.HomeMoveStart(motInfo.ID, ID);
                Log.Add(new LogInfo(axisName, "HomeMoveStart", string.Format("deviceID = {0}",
                      motInfo.ID), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(axisName, "HomeMoveStart", ex));
            }
        }
        #endregion

        #region Master/slave관련.
        /// <summary>
        /// Derives the slave-enable flag from the registered master axis, so enable and
        /// MasterSlave_MasterAxisID share one native read.
        /// </summary>
        public override int MasterSlave_Enable
        {
            get
            {
                try
                {
                    masterSlave_Enable[1] = masterSlave_Enable[0];
                    // Writes the master id straight into slot 0 without shifting slot 1, so
                    // MasterSlave_MasterAxisID's own change log is unaffected by this read.
                    errorCode = SafeNativeMethods.MsGetMasterAxis(motInfo.ID, ID, ref masterSlave_MasterAxisID[0]);
                    // A master id of -1 means no master and gives 0; any other id, e.g. 3, gives
                    // 1.
                    masterSlave_Enable[0] = masterSlave_MasterAxisID[0] == -1 ? 0 : 1;
                    if (masterSlave_Enable[1] != masterSlave_Enable[0])
                        Log.Add(new LogInfo(axisName, "MsGetMasterAxis", string.Format("deviceID = {0}. masterSlaveEnable = {1} → {2}",
                            motInfo.ID, masterSlave_Enable[1], masterSlave_Enable[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "masterSlaveEnable_Get", ex));
                }
                return masterSlave_Enable[0];
            }
            // Any value other than 1 unregisters the slave, so 2 or -1 act like 0.
            set
            {
                try
                {
                    if (value == 1)
                    {
                        // Registers with the cached master id; set MasterSlave_MasterAxisID or
                        // read it first so the cache holds the intended master.
                        errorCode = SafeNativeMethods.MsRegisterSlave(motInfo.ID, ID, masterSlave_MasterAxisID[0]);
                        Log.Add(new LogInfo(axisName, "MsRegisterSlave", string.Format("deviceID = {0}. masterAxis = {1}.",
                            motInfo.ID, masterSlave_MasterAxisID[0]), errorCode, LogLevel.CMD));
                        if (errorCode == 0)
                            masterSlave_Enable[0] = 1;
                    }
                    else
                    {
                        // Unregistering takes no master id; on success the cached flag drops to 0
                        // and the cached master id stays as it was.
                        errorCode = SafeNativeMethods.MsUnregisterSlave(motInfo.ID, ID);
                        Log.Add(new LogInfo(axisName, "MsUnregisterSlave", string.Format("deviceID = {0}",
                            motInfo.ID), errorCode, LogLevel.CMD));

                        if (errorCode == 0)
                            masterSlave_Enable[0] = 0;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "masterSlaveEnable_Set", ex));
                }
            }
        }
        /// <summary>
        /// Reads the master axis id for this slave; -1 is the value MasterSlave_Enable treats as
        /// not linked.
        /// </summary>
        public override int MasterSlave_MasterAxisID
        {
            get
            {
                try
                {
                    masterSlave_MasterAxisID[1] = masterSlave_MasterAxisID[0];
                    errorCode = ElvaVia.SSCNET3.SafeNativeMethods.MsGetMasterAxis(motInfo.ID, ID, ref masterSlave_MasterAxisID[0]);
                    if (masterSlave_MasterAxisID[1] != masterSlave_MasterAxisID[0])
                        Log.Add(new LogInfo(axisName, "MsGetMasterAxis", string.Format("deviceID = {0}. masterAxis = {1} → {2}",
                            motInfo.ID, masterSlave_MasterAxisID[1], masterSlave_MasterAxisID[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "masterAxis_Get", ex));
                }

                return masterSlave_MasterAxisID[0];
            }
            // Setting a master id registers the slave immediately; there is no try/catch, so a
            // native exception reaches the caller.
            set
            {
                errorCode = SafeNativeMethods.MsRegisterSlave(motInfo.ID, ID, value);
                Log.Add(new LogInfo(axisName, "MsRegisterSlave", string.Format("deviceID = {0}. masterAxis = {1}.",
                    motInfo.ID, value), errorCode, LogLevel.CMD));
                if (errorCode == 0)
                    masterSlave_MasterAxisID[0] = value;
            }
        }
        #endregion

        #region Torque LimitSetting.
        /// <summary>
        /// transient torque limit.
        /// </summary>
        public override int Torque_Limit_Enable
        {
            // Reads the position torque mode flag, exposed as the transient torque-limit enable.
            get
            {
                try
                {
                    torque_Limit_Enable[1] = torque_Limit_Enable[0];
                    errorCode = SafeNativeMethods.GnGetPositionTorqueMode(motInfo.ID, ID, ref torque_Limit_Enable[0]);
                    if (torque_Limit_Enable[1] != torque_Limit_Enable[0])
                        Log.Add(new LogInfo(axisName, "GnGetPositionTorqueMode", string.Format("deviceID = {0}. isEnable = {1} → {2}",
                            motInfo.ID, torque_Limit_Enable[1], torque_Limit_Enable[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "positionTorqueLimitEnable_Get", ex));
                }
                return torque_Limit_Enable[0];
            }
            // Sends the torque-limit mode and caches it when the controller returns 0.
            set
            {
                try
                {
                    errorCode = SafeNativeMethods.GnSetPositionTorqueMode(motInfo.ID, ID, value);
                    Log.Add(new LogInfo(axisName, "GnSetPositionTorqueMode", string.Format("deviceID = {0}. isEnable = {1}",
                        motInfo.ID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        torque_Limit_Enable[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "positionTorqueLimitEnable_Set", ex));
                }
            }
        }
        /// <summary>
        /// Transient limit N.
        /// </summary>
        public override int Torque_Limit_N
        {
            // Direction 0 of StGetTorqueLimit gives the negative limit; its result is kept in a
            // local, leaving errorCode untouched.
            get
            {
                try
                {
                    int returnedValue = 0;
                    torque_LimitN[1] = torque_LimitN[0];
                    returnedValue = SafeNativeMethods.StGetTorqueLimit(motInfo.ID, ID, 0, ref torque_LimitN[0]);
                    if (torque_LimitN[1] != torque_LimitN[0])
                        Log.Add(new LogInfo(axisName, "StGetTorqueLimit", string.Format("deviceID = {0}. dir = 0.  torqueLimitN = {1} → {2}",
                            motInfo.ID, torque_LimitN[1], torque_LimitN[0]), returnedValue, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "torqueLimitN_Get", ex));
                }
                return torque_LimitN[0];
            }
            // Writes the negative-direction limit with direction 0 and caches it on success.
            set
            {
                try
                {
                    errorCode = SafeNativeMethods.StSetTorqueLimit(motInfo.ID, ID, 0, value);
                    Log.Add(new LogInfo(axisName, "StSetTorqueLimit", string.Format("deviceID = {0}. dir = 0.  torqueLimitN = {1}",
                        motInfo.ID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        torque_LimitN[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "torqueLimitN_Set", ex));
                }
            }
        }
        /// <summary>
        /// Transient limit P.
        /// </summary>
        public override int Torque_Limit_P
        {
            // Direction 1 of StGetTorqueLimit gives the positive limit, stored through errorCode
            // this time.
            get
            {
                try
                {
                    torque_LimitP[1] = torque_LimitP[0];
                    errorCode = SafeNativeMethods.StGetTorqueLimit(motInfo.ID, ID, 1, ref torque_LimitP[0]);
                    if (torque_LimitP[1] != torque_LimitP[0])
                        Log.Add(new LogInfo(axisName, "StGetTorqueLimit", string.Format("deviceID = {0}. dir = 1.  torqueLimitP = {1} → {2}",
                            motInfo.ID, torque_LimitP[1], torque_LimitP[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "torqueLimitP_Get", ex));
                }
                return torque_LimitP[0];
            }
            // Writes the positive-direction limit with direction 1 and caches it on success.
            set
            {
                try
                {
                    errorCode = SafeNativeMethods.StSetTorqueLimit(motInfo.ID, ID, 1, value);
                    Log.Add(new LogInfo(axisName, "StSetTorqueLimit", string.Format("deviceID = {0}. dir = 1.  torqueLimitP = {1}",
                        motInfo.ID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                        torque_LimitP[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "torqueLimitP_Set", ex));
                }
            }
        }
        /// <summary>
        /// Ramping 운전시 Velocity Limit.
        /// </summary>
        public override int Torque_VelocityLimit
        {
            // Reads the velocity limit used while ramping and logs a change at SETUPCHANGE level.
            get
            {
                try
                {
                    torque_VelocityLimit[1] = torque_VelocityLimit[0];
                    errorCode = SafeNativeMethods.StGetTorqueVelLimit(motInfo.ID, ID, ref torque_VelocityLimit[0]);
                    if (torque_VelocityLimit[1] != torque_VelocityLimit[0])
                        Log.Add(new LogInfo(axisName, "StGetTorqueVelLimit", string.Format("deviceID = {0}. torqueVelocityLimit = {1} → {2}",
                            motInfo.ID, torque_VelocityLimit[1], torque_VelocityLimit[0]), errorCode, LogLevel.SETUPCHANGE));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "torqueVelocityLimit_Get", ex));
                }
                return torque_VelocityLimit[0];
            }
            set
            {
                try
                {
                    int returnedValue = 0;
                    // Tests the cached control mode, not a fresh read, so the Mode_Control getter
                    // or setter must have run for this check to match the controller.
                    if (mode_Control[0] == 2) //Ramping Mode일경우. 나머지는 TorqueLimit. Velocity Limit.
                    {
                        returnedValue = SafeNativeMethods.StSetTorqueVelLimit(motInfo.ID, ID, value);
                        Log.Add(new LogInfo(axisName, "StSetTorqueVelLimit", string.Format("deviceID = {0}. torqueVelocityLimit = {1}",
                            motInfo.ID, value), returnedValue, LogLevel.CMD));
                    }
                    // Outside control mode 2 returnedValue stays 0, so only the local cache takes
                    // the value and nothing is sent.
                    if (returnedValue == 0)
                        torque_VelocityLimit[0] = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "torqueVelocityLimit_Set", ex));
                }
            }
        }
        #endregion
        #region Torque/Velocity관련-> ControlMode가 다른경우는 쓰지 못하게 막아야함.
        /// <summary>
        /// -32768 ~ 32767, 모터에서 출력되는 토르크(TorqueDataFormat파일 참고) (read/write)
        /// </summary>
        public override double Torque
        {
            // Reads the motor torque into tempInt, then publishes it through the torque field.
            get
            {
                try
                {
                    errorCode = SafeNativeMethods.StGetTorque(motInfo.ID, ID, ref tempInt);
                    Log.Add(new LogInfo(axisName, "StGetTorque", string.Format("deviceID = {0}. torque = {1}",
                        motInfo.ID, torque), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "torque_Get", ex));
                }
                // Runs after the catch, so if the read throws, the property still returns whatever
                // tempInt last held.
                torque = tempInt;   //thread가동중 바뀔수 있기 때문에 미리 복사하는걸로 대체함. 
                return torque;
            }
            set
            {
                try
                {
                    // The double is cast to int before sending, which truncates toward zero: 12.7
                    // sends 12 and -3.9 sends -3, while the caches store the untruncated value.
                    errorCode = SafeNativeMethods.StSetTorque(motInfo.ID, ID, (int)value);
                    Log.Add(new LogInfo(axisName, "StSetTorque", string.Format("deviceID = {0}. torque = {1}",
                        motInfo.ID, value), errorCode, LogLevel.CMD));
                    if (errorCode == 0)
                    {
                        // On success both the current and the target torque take the requested
                        // value.
                        torque = value;
                        targetTorque = value;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "torque_Set", ex));
                }
            }
        }
        /// <summary>
        /// Hidden from a PropertyGrid; reads and writes the velocity command through StGetVelocity
        /// and StSetVelocity.
        /// </summary>
        [Browsable(false)]
        public override int Velocity
        {
            get
            {
                try
                {
                    errorCode = SafeNativeMethods.StGetVelocity(motInfo.ID, ID, ref velocity);
                    Log.Add(new LogInfo(axisName, "StGetVelocity", string.Format("deviceID = {0}. velocity = {1}",
                        motInfo.ID, velocity), errorCode, LogLevel.ALL));
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "velocity_Get", ex));
                }
                return velocity;
            }
            set
            {
                try
                {
                    errorCode = SafeNativeMethods.StSetVelocity(motInfo.ID, ID, value);
                    Log.Add(new LogInfo(axisName, "StSetVelocity", string.Format("deviceID = {0}. velocity = {1}",
                        motInfo.ID, value), errorCode, LogLevel.CMD));
                    // On success both velocity and targetVelocity are set to the commanded value.
                    if (errorCode == 0)
                    {
                        velocity = value;
                        targetVelocity = value;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "velocity_Set", ex));
                }
            }
        }
        #endregion

        #region 모션함수.
        /// <summary>
        /// Relative move by distance; true means the native call returned 0. No try/catch, so
        /// native exceptions reach the caller.
        /// </summary>
        public override bool SxMove(double distance, int isBlocking)
        {
            errorCode = SafeNativeMethods.SxMove(motInfo.ID, ID, distance, isBlocking);
            Log.Add(new LogInfo(axisName, "SxMove", string.Format("deviceID : {0}. axisID : {1}. distance : {2}. isBlocking : {3}",
                                    motInfo.ID, ID, distance, isBlocking), errorCode, LogLevel.CMD));
            return errorCode == 0;
        }
        /// <summary>
        /// Non-blocking relative move; a true result only means the start was accepted, so
        /// completion must be polled with SxIsBusy.
        /// </summary>
        public override bool SxMoveStart(double distance)
        {
            errorCode = SafeNativeMethods.SxMoveStart(motInfo.ID, ID, distance);
            Log.Add(new LogInfo(axisName, "SxMoveStart", string.Format("deviceID : {0}. axisID : {1}. distance : {2}",
                                    motInfo.ID, ID, distance), errorCode, LogLevel.CMD));
            return errorCode == 0;
        }
        /// <summary>
        /// Absolute move to position, blocking or not according to isBlocking; success is a 0
        /// return code.
        /// </summary>
        public override bool SxMoveTo(double position, int isBlocking)
        {
            errorCode = SafeNativeMethods.SxMoveTo(motInfo.ID, ID, position, isBlocking);
            Log.Add(new LogInfo(axisName, "SxMoveTo", string.Format("deviceID : {0}. axisID : {1}. position : {2}. isBlocking : {3}",
                                    motInfo.ID, ID, position, isBlocking), errorCode, LogLevel.CMD));
            return errorCode == 0;
        }
        /// <summary>
        /// Non-blocking absolute move; poll SxIsBusy to learn when it ends.
        /// </summary>
        public override bool SxMoveToStart(double position)
        {
            errorCode = SafeNativeMethods.SxMoveToStart(motInfo.ID, ID, position);
            Log.Add(new LogInfo(axisName, "SxMoveToStart", string.Format("deviceID : {0}. axisID : {1}. Position : {2}",
                                    motInfo.ID, ID, position), errorCode, LogLevel.CMD));
            return errorCode == 0;
        }
        /// <summary>
        /// 축 구동작동시킴. ControlMode가 0,1 에서만 사용가능.
        /// </summary>
        /// <param name="direction"></param>
        /// <returns></returns>
        public override bool SxVMoveStart(int direction)
        {
            // Starts continuous motion in the given direction; per the summary it is usable only
            // in control modes 0 and 1.
            errorCode = SafeNativeMethods.SxVMoveStart(motInfo.ID, ID, direction);
            Log.Add(new LogInfo(axisName, "SxVMoveStart", string.Format("deviceID : {0}. axisID : {1}. direction : {2}",
                                    motInfo.ID, ID, direction), errorCode, LogLevel.CMD));
            return errorCode == 0;
        }
        /// <summary>
        /// Ramp Stop기능만 제공함. pulse는 Ramp Stop기능 없음.
        /// 일반 Lenze와 틀림.
        /// </summary>
        /// <param name="isWaitComplete"></param>
        public override bool SxStop(int isWaitComplete)
        {
            // Sends a ramp stop for this axis; isWaitComplete is not passed on, so the call does
            // not wait for the axis to halt.
            errorCode = SafeNativeMethods.SxStop(motInfo.ID, ID);
            Log.Add(new LogInfo(axisName, "SxStop", string.Format("deviceID : {0}. axisID : {1}",
                                    motInfo.ID, ID), errorCode, LogLevel.CMD));
            return errorCode == 0;
        }
        public override bool SxStopEmg()
        {
            // Sends an emergency stop and reports success as a 0 return code.
            errorCode = SafeNativeMethods.SxStopEmg(motInfo.ID, ID);
            Log.Add(new LogInfo(axisName, "SxStopEmg", string.Format("deviceID : {0}, axisID : {1}",
                                    motInfo.ID, ID), errorCode, LogLevel.CMD));
            return errorCode == 0;
        }
        /// <summary>
        /// Asks the controller whether motion is done and inverts the answer, so isDone 0 means
        /// busy.
        /// </summary>
        public override bool SxIsBusy()
        {
            errorCode = SafeNativeMethods.SxIsDone(motInfo.ID, ID, ref isDone);
            Log.Add(new LogInfo(axisName, "SxIsDone", string.Format("deviceID : {0}. axisID : {1}. isDone : {2}",
                                    motInfo.ID, ID, isDone), errorCode, LogLevel.ALL));
            // The return code is ignored here; if the call fails, the answer is based on whatever
            // isDone already held.
            return isDone == 0;
        }
        /// <summary>
        /// Issues OverrideSpeedSet with no speed argument, so the new speed has to be in place on
        /// the controller beforehand, for example through SetSpeedPattern_T.
        /// </summary>
        public override bool OverrideSpeed()
        {
            errorCode = SafeNativeMethods.OverrideSpeedSet(motInfo.ID, ID);
            Log.Add(new LogInfo(axisName, "OverrideSpeedSet", string.Format("deviceID : {0}. axisID : {1}",
                                    motInfo.ID, ID), errorCode, LogLevel.CMD));
            return errorCode == 0;
        }

        /// <summary>
        /// Sends an alarm reset for this axis; the result is left in errorCode and not returned.
        /// </summary>
        public override void ResetAlarm()
        {
            errorCode = SafeNativeMethods.GnSetAlarmRes(motInfo.ID, ID);
            Log.Add(new LogInfo(axisName, "GnSetAlarmRes", string.Format("deviceID : {0}. axisID : {1}",
                                    motInfo.ID, ID), errorCode, LogLevel.CMD));
        }

        /// <summary>
        /// 통신 상태 체크
        /// -1 : 모션컨트롤러 연결이 str 되지 않은 상태
        /// 0 : 모션컨트롤러와 통신하는 도중 오류 발생
        /// 1 : 통신 중
        /// </summary>
        public override int CommState
        {
            // Returns commState as the native call left it; per the summary -1 is not connected, 0
            // a communication error and 1 communicating.
            get
            {
                // The return code of this call is discarded and errorCode is not updated, so only
                // commState reports the outcome.
                ElvaVia.SSCNET3.SafeNativeMethods.GnGetCommStates(motInfo.ID, ID, 0, ref commState);
                return commState;
            }
        }
        #endregion
    }
}
