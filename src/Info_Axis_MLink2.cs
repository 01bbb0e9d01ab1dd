/*
 * Connects one motion axis of the base axis model to native motion calls in SafeNativeMethods,
 * addressing each call by the device ID from motInfo and this axis's ID. Most configuration
 * properties follow one pattern: the getter moves slot 0 of a two-slot cache into slot 1, reads
 * the device into slot 0, and logs only when the two differ. The setter writes to the device, logs
 * the command, and updates slot 0 only when the native call returns 0. Status reads and motion
 * commands log every call, and most members leave the latest native result in the shared errorCode
 * field. Some speed setters also copy values into app-side fields and notify Axes.
 */
using ElvaVia.MLink2;
using System;
namespace ElvaVia {
	/// <summary>
	/// Axis backed by the ElvaVia.MLink2 native calls. The ring counter, control mode and torque
	/// limit members are plain in-memory auto-properties; every other member makes a device round
	/// trip.
	/// </summary>
	public class Info_Axis_MLink2 : Info_Axis_NemoBase {
		/// <summary>
		/// Passes both info objects to the base unchanged. motInfo supplies the device ID used by
		/// every native call in this class, and Init below adds no setup of its own.
		/// </summary>
		public Info_Axis_MLink2(Info_Mot motInfo, AInfo info)
			: base(motInfo, info) {
		}
		/****************************************************************************
		 * 공용 함수
		 * ***************************************************************************/
		protected override void Init() {
		}

		/****************************************************************************
		 * 축 속도
		 * ***************************************************************************/
		public override void GetSpeedPattern() {
			// The speed mode and five values are written by reference directly into axisSpeedMode
			// and axisSpeed, so axisSpeed needs at least five elements. errorCode is logged but
			// not checked, so after a nonzero result the array holds whatever the native call left
			// in it.
			try {
				errorCode = SafeNativeMethods.CfgGetSpeedPattern(motInfo.ID, ID,
																  ref axisSpeedMode,
																  ref axisSpeed[0], ref axisSpeed[1], ref axisSpeed[2], ref axisSpeed[3], ref axisSpeed[4]);
				// Reads are logged at ALL level on every call, not only on change. The labels give
				// the slot layout: 0 work speed, 1 accel, 2 decel, 3 init speed, 4 end speed.
				Log.Add(new LogInfo(axisName,
									"CfgGetSpeedPattern",
									string.Format("deviceID : {0}. axisID : {1}. speedMode : {2}. workSpeed : {3}. accel : {4}. decel : {5}. initSpeed : {6}. endSpeed : {7}", motInfo.ID, ID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2], axisSpeed[3], axisSpeed[4]),
									errorCode,
									ElvaVia.LogLevel.ALL));
			} catch (Exception ex) { Log.Add(new LogInfo(axisName, "SpeedPattern_Get", ex)); }
		}
		/// <summary>
		/// Sends the mode and the five axisSpeed values as they stand, so fill axisSpeed before
		/// calling. Unlike SetSpeedPattern_T, this method does not copy into the app-side fields or
		/// call Axes.AxisSpeedChange.
		/// </summary>
		public override void SetSpeedPattern() {
			try {
				errorCode = SafeNativeMethods.CfgSetSpeedPattern(motInfo.ID, ID,
																 axisSpeedMode,
																 axisSpeed[0], axisSpeed[1], axisSpeed[2], axisSpeed[3], axisSpeed[4]);
				Log.Add(new LogInfo(axisName,
									"CfgSetSpeedPattern",
									string.Format("deviceID = {0}. speedMode = {1}. workSpeed = {2}. accel = {3}. decel = {4}. init = {5}. end = {6}", motInfo.ID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2], axisSpeed[3], axisSpeed[4]),
									errorCode,
									ElvaVia.LogLevel.CMD));

			} catch (Exception ex) { Log.Add(new LogInfo(axisName, "SpeedPattern_Set", ex)); }
		}
		/// <summary>
		/// Time-based counterpart of GetSpeedPattern: it uses the same five slots, but per the log
		/// labels slots 1 and 2 hold acceleration and deceleration times rather than rates.
		/// </summary>
		public override void GetSpeedPattern_T() {
			try {
				errorCode = SafeNativeMethods.CfgGetSpeedPattern_T(motInfo.ID, ID,
																   ref axisSpeedMode,
																   ref axisSpeed[0], ref axisSpeed[1], ref axisSpeed[2], ref axisSpeed[3], ref axisSpeed[4]);
				Log.Add(new LogInfo(axisName,
									"CfgGetSpeedPattern_T",
									string.Format("deviceID = {0}. speedMode = {1}. workSpeed = {2}. accelTime = {3}. decelTime = {4}. init = {5}. end = {6}", motInfo.ID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2], axisSpeed[3], axisSpeed[4]),
									errorCode,
									ElvaVia.LogLevel.ALL));
			} catch (Exception ex) { Log.Add(new LogInfo(axisName, "GetSpeedPattern_T", ex)); }
		}
		/// <summary>
		/// Writes the time-based pattern from axisSpeed, then mirrors it into the app-side fields
		/// and notifies Axes.
		/// </summary>
		public override void SetSpeedPattern_T() {
			try {
				errorCode = SafeNativeMethods.CfgSetSpeedPattern_T(motInfo.ID, ID,
																   axisSpeedMode,
																   axisSpeed[0], axisSpeed[1], axisSpeed[2], axisSpeed[3], axisSpeed[4]);
				Log.Add(new LogInfo(axisName,
									"CfgSetSpeedPattern_T",
									string.Format("deviceID = {0}. speedMode = {1}. workSpeed = {2}. accelTime = {3}. decelTime = {4}. init = {5}. end = {6}", motInfo.ID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2], axisSpeed[3], axisSpeed[4]),
									errorCode,
									ElvaVia.LogLevel.CMD));
				// The copy runs whatever errorCode the native call returned; only an exception
				// thrown before this point skips it.
				appSpeedMode = axisSpeedMode;
				// The loop copies six entries, so both appSpeed and axisSpeed must hold at least
				// six elements, or an IndexOutOfRangeException lands in the catch below after a
				// partial copy.
				for (int i = 0; i < 6; i++)
					appSpeed[i] = axisSpeed[i];
				// Called after the app-side copy so that whatever reacts to the change sees the
				// new values.
				Axes.AxisSpeedChange();
			} catch (Exception ex) { Log.Add(new LogInfo(axisName, "SetSpeedPattern_T", ex)); }
		}

		/****************************************************************************
		 * MIO 상태
		 * ***************************************************************************/
		public override bool IsServoOn {
			// This getter has no try block, so an exception from the native call reaches the
			// caller. The state is on only when tempServoOn is exactly 1; any other value counts
			// as off. For example, if the cache held true and the device reports 0, slot 1 becomes
			// true, slot 0 becomes false, and "True → False" is logged at SETUPCHANGE level.
			get {
				servoOnState[1] = servoOnState[0];
				errorCode = SafeNativeMethods.GnGetServoOn(motInfo.ID, ID, ref tempServoOn);
				servoOnState[0] = (tempServoOn == 1);
				if (servoOnState[0] != servoOnState[1]) Log.Add(new LogInfo(axisName,
																			"GnGetServoOn",
																			string.Format("deviceID : {0}. axisID : {1}. isOn : {2} → {3}", motInfo.ID, ID, servoOnState[1], servoOnState[0]),
																			errorCode,
																			ElvaVia.LogLevel.SETUPCHANGE));
				return servoOnState[0];
			}
			// Also has no try block. The command is always logged, but the cached pair moves only
			// on success.
			set {
				errorCode = SafeNativeMethods.GnSetServoOn(motInfo.ID, ID, value ? 1 : 0);
				Log.Add(new LogInfo(axisName,
									"GnSetServoOn",
									string.Format("deviceID : {0}. axisID : {1}. isOn : {2}", motInfo.ID, ID, value),
									errorCode,
									ElvaVia.LogLevel.CMD));

				// Shifting both slots keeps the change detection in the getter consistent. The
				// next read compares the device against the commanded value, so it logs only if
				// the device disagrees.
				if (errorCode == 0)   {
					servoOnState[1] = servoOnState[0];
					servoOnState[0] = value;
				}				
			}
		}
		/// <summary>
		/// Keeps the native result in the local ret instead of errorCode, so errorCode still holds
		/// the result of whichever member ran before.
		/// </summary>
		public override int MioState {
			get {
				try {
					int ret = 0;
					ret = SafeNativeMethods.StReadMioStatuses(deviceID: motInfo.ID, axisID: ID, status: ref mioState);
					Log.Add(new LogInfo(axisName, "StReadMioStatuses", string.Format("deviceID = {0}. mioState = {1}", motInfo.ID, mioState), ret, ElvaVia.LogLevel.ALL));
				} catch (Exception e) { Log.Add(new LogInfo(axisName, "MioState_Get", e)); }
				// Returns the cached mioState even when the call threw, so after a failure the
				// caller sees the last value that was read.
				return mioState;
			}
		}
		/// <summary>
		/// The native state is read into slot 1 of motorState. Slot 0 is not touched here.
		/// </summary>
		public override int MotorState {			
			get {
				try {
					errorCode = SafeNativeMethods.StSxReadMotionState(deviceID: motInfo.ID, axisID: ID, state: ref motorState[1]);
					Log.Add(new LogInfo(axisName, "StSxReadMotionState", string.Format("deviceID = {0}. motorState = {1}", motInfo.ID, motorState[1]), errorCode, ElvaVia.LogLevel.ALL));
					// A nonzero error code overwrites the state. For example, if the call returns
					// 7, MotorState returns 7 whatever value the call wrote, so state values and
					// error codes share one return channel.
					if (errorCode != 0)
						motorState[1] = errorCode;
				} catch (Exception e) { Log.Add(new LogInfo(axisName, "MioState_Get", e)); }
				return motorState[1];
			}
		}
		/****************************************************************************
		 * 유닛 관련
		 * ***************************************************************************/
		public override double UnitDistance {
			// Follows the change-logging pattern but keeps the result in the local temp, leaving
			// errorCode alone. Example: with slot 0 at 1.0 and the device reporting 0.5, slot 1
			// becomes 1.0, slot 0 becomes 0.5, and "1 → 0.5" is logged.
			get {
				try {
					int temp = 0;
					unitDistance[1] = unitDistance[0];
					temp = SafeNativeMethods.CfgGetUnitDist(deviceID: motInfo.ID, axisID: ID, unitDist: ref unitDistance[0]);
					if (unitDistance[1] != unitDistance[0])
						Log.Add(new LogInfo(axisName, "CfgGetUnitDist", string.Format("deviceID = {0}. unitDistance = {1} → {2}", motInfo.ID, unitDistance[1], unitDistance[0]), temp, ElvaVia.LogLevel.SETUPCHANGE));
				} catch (Exception e) { Log.Add(new LogInfo(axisName, "UnitDistance_Get", e)); }
				return unitDistance[0];
			}
			// The cache changes only on a zero result, so a rejected value is not reported back
			// until the next getter call reads the device again.
			set {
				try {
					errorCode = SafeNativeMethods.CfgSetUnitDist(motInfo.ID, ID, value);
					Log.Add(new LogInfo(axisName, "CfgSetUnitDist", string.Format("deviceID = {0}. unitDistance = {1}", motInfo.ID, value), errorCode, ElvaVia.LogLevel.CMD));
					if (errorCode == 0) unitDistance[0] = value;
				} catch (Exception e) { Log.Add(new LogInfo(axisName, "UnitDistance_Set", e)); }
			}
		}
		/// <summary>
		/// Same pattern as UnitDistance, except that this getter stores the native result in
		/// errorCode.
		/// </summary>
		public override double UnitSpeed {
			get {
				try {
					unitSpeed[1] = unitSpeed[0];
					errorCode = SafeNativeMethods.CfgGetUnitSpeed(motInfo.ID, ID, ref unitSpeed[0]);
					if (unitSpeed[1] != unitSpeed[0])
						Log.Add(new LogInfo(axisName, "CfgGetUnitSpeed", string.Format("deviceID = {0}. unitSpeed = {1} → {2}", motInfo.ID, unitSpeed[1], unitSpeed[0]), errorCode, ElvaVia.LogLevel.SETUPCHANGE));
				} catch (Exception e) { Log.Add(new LogInfo(axisName, "UniSpeed_Get", e)); }
				return unitSpeed[0];
			}
			set {
				try {
					errorCode = SafeNativeMethods.CfgSetUnitSpeed(motInfo.ID, ID, value);
					Log.Add(new LogInfo(axisName, "CfgSetUnitSpeed", string.Format("deviceID = {0}. unitSpeed = {1}", motInfo.ID, value), errorCode, ElvaVia.LogLevel.CMD));
					if (errorCode == 0) unitSpeed[0] = value;
				} catch (Exception e) { Log.Add(new LogInfo(axisName, "UniSpeed_Set", e)); }
			}
		}
		/****************************************************************************
		 * Position 관련
		 * ***************************************************************************/
		/// <summary>
		/// 0 : Command, 1 : 피드백
		/// </summary>
		public override double CommandPosition {
			// Reads source 0 and logs at ALL level on every call rather than only on change,
			// because positions are polled while the axis moves.
			get {
				try {
					errorCode = SafeNativeMethods.StGetPosition(deviceID: motInfo.ID, axisID: ID, source: 0, position: ref commandPosition);
					Log.Add(new LogInfo(axisName, "StGetPosition", string.Format("deviceID = {0}. source : 0. commandPosition = {1}", motInfo.ID, commandPosition), errorCode, ElvaVia.LogLevel.ALL));
				} catch (Exception e) { Log.Add(new LogInfo(axisName, "commandPosition_Get", e)); }
				return commandPosition;
			}
			// Writes the device's position register for source 0 rather than commanding motion.
			// The cached field is updated only when the call returns 0.
			set {
				try {
					errorCode = SafeNativeMethods.StSetPosition(deviceID: motInfo.ID, axisID: ID, source: 0, position: value);
					Log.Add(new LogInfo(axisName, "StSetPosition", string.Format("deviceID = {0}. source : 0. commandPosition = {1}", motInfo.ID, value), errorCode, ElvaVia.LogLevel.CMD));
					if (errorCode == 0) commandPosition = value;
				} catch (Exception e) { Log.Add(new LogInfo(axisName, "commandPosition_Set", e)); }
			}
		}
		/// <summary>
		/// Same as CommandPosition but with source 1, so reads and writes go to the feedback
		/// register.
		/// </summary>
		public override double FeedbackPosition {
			get {
				try {
					errorCode = SafeNativeMethods.StGetPosition(deviceID: motInfo.ID, axisID: ID, source: 1, position: ref feedbackPosition);
					Log.Add(new LogInfo(axisName, "StGetPosition", string.Format("deviceID = {0}. source : 1. feedbackPosition = {1}", motInfo.ID, feedbackPosition), errorCode, ElvaVia.LogLevel.ALL));
				} catch (Exception e) { Log.Add(new LogInfo(axisName, "feedbackPosition_Get", e)); }
				return feedbackPosition;
			}
			set {
				try {
					errorCode = SafeNativeMethods.StSetPosition(deviceID: motInfo.ID, axisID: ID, source: 1, position: value);
					Log.Add(new LogInfo(axisName, "StSetPosition", string.Format("deviceID = {0}. source : 1. feedbackPosition = {1}", motInfo.ID, value), errorCode, ElvaVia.LogLevel.CMD));
					if (errorCode == 0) feedbackPosition = value;
				} catch (Exception e) { Log.Add(new LogInfo(axisName, "feedbackPosition_Set", e)); }
			}
		}
		/// <summary>
		/// Integer counterpart of CommandPosition, using StGetCount and StSetCount with source 0.
		/// </summary>
		public override int CommandCount {
			get {
				try {
					errorCode = SafeNativeMethods.StGetCount(deviceID: motInfo.ID, axisID: ID, source: 0, position: ref commandCount);
					Log.Add(new LogInfo(axisName, "StGetCount", string.Format("deviceID = {0}. source : 0. commandCount = {1}", motInfo.ID, commandCount), errorCode, ElvaVia.LogLevel.ALL));
				} catch (Exception e) { Log.Add(new LogInfo(axisName, "commandCount_Get", e)); }
				return commandCount;
			}
			set {
				try {
					errorCode = SafeNativeMethods.StSetCount(deviceID: motInfo.ID, axisID: ID, source: 0, position: value);
					Log.Add(new LogInfo(axisName, "StSetCount", string.Format("deviceID = {0}. source : 0. commandCount = {1}", motInfo.ID, value), errorCode, ElvaVia.LogLevel.CMD));
					if (errorCode == 0) commandCount = value;
				} catch (Exception e) { Log.Add(new LogInfo(axisName, "commandCount_Set", e)); }
			}
		}
		/// <summary>
		/// Source 1 variant of CommandCount. It follows the same read-always and write-on-success
		/// rules.
		/// </summary>
		public override int FeedbackCount {
			get {
				try {
					errorCode = SafeNativeMethods.StGetCount(deviceID: motInfo.ID, axisID: ID, source: 1, position: ref feedbackCount);
					Log.Add(new LogInfo(axisName, "cemStCount_Get", string.Format("deviceID = {0}. source : 1. feedbackCount = {1}", motInfo.ID, feedbackCount), errorCode, ElvaVia.LogLevel.ALL));
				} catch (Exception e) { Log.Add(new LogInfo(axisName, "feedbackCount_Get", e)); }
				return feedbackCount;
			}
			set {
				try {
					errorCode = SafeNativeMethods.StSetCount(deviceID: motInfo.ID, axisID: ID, source: 1, position: value);
					Log.Add(new LogInfo(axisName, "cemStCount_Set", string.Format("deviceID = {0}. source : 1. feedbackCount = {1}", motInfo.ID, value), errorCode, ElvaVia.LogLevel.CMD));
					if (errorCode == 0) feedbackCount = value;
				} catch (Exception e) { Log.Add(new LogInfo(axisName, "feedbackCount_Set", e)); }
			}
		}
		/// <summary>
		/// Read-only: there is no setter, so the speed can only be observed through source 0.
		/// </summary>
		public override double CommandSpeed {
			get {
				try {
					errorCode = SafeNativeMethods.StGetSpeed(deviceID: motInfo.ID, axisID: ID, source: 0, speed: ref commandSpeed);
					Log.Add(new LogInfo(axisName, "StGetSpeed", string.Format("deviceID = {0}. source : 0. commandSpeed = {1}", motInfo.ID, commandSpeed), errorCode, ElvaVia.LogLevel.ALL));
				} catch (Exception e) { Log.Add(new LogInfo(axisName, "commandSpeed_Get", e)); }
				return commandSpeed;
			}
		}
		/// <summary>
		/// Source 1 speed read. If an exception is thrown, the previous feedbackSpeed value is
		/// returned.
		/// </summary>
		public override double FeedbackSpeed {
			get {
				try {
					errorCode = SafeNativeMethods.StGetSpeed(deviceID: motInfo.ID, axisID: ID, source: 1, speed: ref feedbackSpeed);
					Log.Add(new LogInfo(axisName, "StGetSpeed", string.Format("deviceID = {0}. source : 1. feedbackSpeed = {1}", motInfo.ID, feedbackSpeed), errorCode, ElvaVia.LogLevel.ALL));

				} catch (Exception e) {
					Log.Add(new LogInfo(axisName, "feedbackSpeed_Get", e));
				}
				return feedbackSpeed;
			}
		}
		/******************************************************************
		* EL Input 관련
		********************************************************************/
		public override int EL_N_Logic {
			// Reads property 1 of the MIO properties into logic_NEL. The result stays in the local
			// ret, so errorCode is left as it was.
			get {
				try {
					int ret = 0;
					logic_NEL[1] = logic_NEL[0];
					ret = SafeNativeMethods.CfgGetMioProperty(deviceID: motInfo.ID, axisID: ID, propID: 1, propVal: ref logic_NEL[0]);
					if (logic_NEL[1] != logic_NEL[0])
						Log.Add(new LogInfo(axisName, "CfgGetMioProperty", string.Format("deviceID = {0}. propID = NEL_LOGIC. propVal = {1} → {2}", motInfo.ID, logic_NEL[1], logic_NEL[0]), ret, ElvaVia.LogLevel.SETUPCHANGE));
				} catch (Exception e) { Log.Add(new LogInfo(axisName, "MioState_Get(NEL_LOGIC)", e)); }
				return logic_NEL[0];
			}
			// Writes property 1 and updates the cache only when the call returns 0.
			set {
				try {
					errorCode = SafeNativeMethods.CfgSetMioProperty(deviceID: motInfo.ID, axisID: ID, propID: 1, propVal: value);
					Log.Add(new LogInfo(axisName, "CfgSetMioProperty", string.Format("deviceID = {0}. propID = NEL_LOGIC. propVal = {1}", motInfo.ID, value), errorCode, ElvaVia.LogLevel.CMD));
					// On success the new value is copied into the positive-limit cache as well, so
					// both cached limit logics end up equal. Example: setting 1 here makes
					// logic_PEL[0] equal to 1. If the device still reports 0 for the positive
					// limit, the next EL_P_Logic read logs "1 → 0".
					if (errorCode == 0) {
						logic_NEL[0] = value;
						logic_PEL[0] = logic_NEL[0];
					}
				} catch (Exception e) { Log.Add(new LogInfo(axisName, "MioState_Set(NEL_LOGIC)", e)); }

			}
		}
		/// <summary>
		/// Property 0 of the MIO properties, read with the same change-logging pattern as
		/// EL_N_Logic.
		/// </summary>
		public override int EL_P_Logic {
			get {
				try {
					int ret = 0;
					logic_PEL[1] = logic_PEL[0];
					ret = SafeNativeMethods.CfgGetMioProperty(deviceID: motInfo.ID, axisID: ID, propID: 0, propVal: ref logic_PEL[0]);
					if (logic_PEL[1] != logic_PEL[0])
						Log.Add(new LogInfo(axisName, "CfgGetMioProperty", string.Format("deviceID = {0}. propID = PEL_LOGIC. propVal = {1} → {2}", motInfo.ID, logic_PEL[1], logic_PEL[0]), ret, ElvaVia.LogLevel.SETUPCHANGE));
				} catch (Exception e) { Log.Add(new LogInfo(axisName, "MioState_Get(PEL_LOGIC)", e)); }
				return logic_PEL[0];
			}
			// Mirror of the EL_N_Logic setter: on success the value is also copied into
			// logic_NEL[0].
			set {
				try {
					errorCode = SafeNativeMethods.CfgSetMioProperty(deviceID: motInfo.ID, axisID: ID, propID: 0, propVal: value);
					Log.Add(new LogInfo(axisName, "CfgSetMioProperty", string.Format("deviceID = {0}. propID = PEL_LOGIC. propVal = {1}", motInfo.ID, value), errorCode, ElvaVia.LogLevel.CMD));
					if (errorCode == 0) {
						logic_PEL[0] = value;
						logic_NEL[0] = logic_PEL[0];
					}
				} catch (Exception e) { Log.Add(new LogInfo(axisName, "MioState_Set(PEL_LOGIC)", e)); }
			}
		}
		/// <summary>
		/// Property 3, cached in mode_EL. Change-only logging keeps repeated polls out of the log.
		/// </summary>
		public override int EL_StopMode {
			get {
				try {
					int ret = 0;
					mode_EL[1] = mode_EL[0];
					ret = SafeNativeMethods.CfgGetMioProperty(deviceID: motInfo.ID, axisID: ID, propID: 3, propVal: ref mode_EL[0]);
					if (mode_EL[1] != mode_EL[0])
						Log.Add(new LogInfo(axisName, "CfgGetMioProperty", string.Format("deviceID = {0}. propID = EL_MODE. propVal = {1} → {2}", motInfo.ID, mode_EL[1], mode_EL[0]), ret, ElvaVia.LogLevel.SETUPCHANGE));
				} catch (Exception e) { Log.Add(new LogInfo(axisName, "MioState_Get(EL_MODE)", e)); }
				return mode_EL[0];
			}
			set {
				try {
					errorCode = SafeNativeMethods.CfgSetMioProperty(deviceID: motInfo.ID, axisID: ID, propID: 3, propVal: value);
					Log.Add(new LogInfo(axisName, "CfgSetMioProperty", string.Format("deviceID = {0}. propID = EL_MODE. propVal = {1}", motInfo.ID, value), errorCode, ElvaVia.LogLevel.CMD));
					if (errorCode == 0) mode_EL[0] = value;
				} catch (Exception e) { Log.Add(new LogInfo(axisName, "MioState_Set(EL_MODE)", e)); }
			}
		}
		/// <summary>
		/// Property 4, cached in enable_INP. Like the other MIO getters, it does not update
		/// errorCode.
		/// </summary>
		public override int Inposition_Enable {
			get {
				try {
					int ret = 0;
					enable_INP[1] = enable_INP[0];
					ret = SafeNativeMethods.CfgGetMioProperty(deviceID: motInfo.ID, axisID: ID, propID: 4, propVal: ref enable_INP[0]);
					if (enable_INP[1] != enable_INP[0])
						Log.Add(new LogInfo(axisName, "CfgGetMioProperty", string.Format("deviceID = {0}. propID = INP_EN. propVal = {1} → {2}", motInfo.ID, enable_INP[1], enable_INP[0]), ret, ElvaVia.LogLevel.SETUPCHANGE));
				} catch (Exception e) { Log.Add(new LogInfo(axisName, "MioState_Get(INP_Enable)", e)); }
				return enable_INP[0];
			}
			set {
				try {
					errorCode = SafeNativeMethods.CfgSetMioProperty(deviceID: motInfo.ID, axisID: ID, propID: 4, propVal: value);
					Log.Add(new LogInfo(axisName, "CfgSetMioProperty", string.Format("deviceID = {0}. propID = INP_EN. propVal = {1}", motInfo.ID, value), errorCode, ElvaVia.LogLevel.CMD));
					if (errorCode == 0) enable_INP[0] = value;
				} catch (Exception e) { Log.Add(new LogInfo(axisName, "MioState_Set(INP_Enable)", e)); }
			}
		}
		/******************************************************************
		* ORG Input 관련
		********************************************************************/
		public override int ORG_Logic {
			// Property 2, cached in logic_ORG. The setter below caches the value only when the
			// call returns 0.
			get {
				try {
					int ret = 0;
					logic_ORG[1] = logic_ORG[0];
					ret = SafeNativeMethods.CfgGetMioProperty(deviceID: motInfo.ID, axisID: ID, propID: 2, propVal: ref logic_ORG[0]);
					if (logic_ORG[1] != logic_ORG[0])
						Log.Add(new LogInfo(axisName, "CfgGetMioProperty", string.Format("deviceID = {0}. propID = ORG_LOGIC. propVal = {1} → {2}", motInfo.ID, logic_ORG[1], logic_ORG[0]), ret, ElvaVia.LogLevel.SETUPCHANGE));
				} catch (Exception e) { Log.Add(new LogInfo(axisName, "MioState_Get(ORG_Logic)", e)); }
				return logic_ORG[0];
			}
			set {
				try {
					errorCode = SafeNativeMethods.CfgSetMioProperty(deviceID: motInfo.ID, axisID: ID, propID: 2, propVal: value);
					Log.Add(new LogInfo(axisName, "CfgSetMioProperty", string.Format("deviceID = {0}. propID = ORG_LOGIC. propVal = {1}", motInfo.ID, value), errorCode, ElvaVia.LogLevel.CMD));
					if (errorCode == 0) logic_ORG[0] = value;
				} catch (Exception e) { Log.Add(new LogInfo(axisName, "MioState_Set(ORG_Logic)", e)); }
			}
		}

		/******************************************************************
		* Limit 관련
		********************************************************************/
		public override int SoftLimit_Enable {
			// CfgGetSoftLimit returns the enable flag and both limits together, so this read
			// refreshes slot 0 of all three arrays, but only the enable flag is compared and
			// logged. A limit that changes during this read updates its slot 0 without logging.
			// Its own getter later shifts that new value into slot 1 first, so that change is
			// never logged.
			get {
				try {
					int ret = 0;
					softLimit_Enable[1] = softLimit_Enable[0];
					ret = SafeNativeMethods.CfgGetSoftLimit(deviceID: motInfo.ID, axisID: ID, softLimitEnable: ref softLimit_Enable[0], softLimitN: ref softLimit_N[0], softLimitP: ref softLimit_P[0]);
					if (softLimit_Enable[1] != softLimit_Enable[0])
						Log.Add(new LogInfo(axisName, "CfgGetSoftLimit",
																			  string.Format("deviceID = {0}. softLimitEnable = {1} → {2}. softLimitN = {3}, softLimitP = {4}",
																		   		 motInfo.ID, softLimit_Enable[1], softLimit_Enable[0], softLimit_N[0], softLimit_P[0]), ret, ElvaVia.LogLevel.SETUPCHANGE));
				} catch (Exception e) { Log.Add(new LogInfo(axisName, "SoftLimitEnable_Get", e)); }
				return softLimit_Enable[0];
			}
			// The device takes all three values in one call, so this setter sends the cached
			// limits from softLimit_N[0] and softLimit_P[0]. Read one of the soft-limit getters
			// first, or stale cached limits will be written back along with the new flag.
			set {
				try {
					errorCode = SafeNativeMethods.CfgSetSoftLimit(deviceID: motInfo.ID, axisID: ID, softLimitEnable: value, softLimitN: softLimit_N[0], softLimitP: softLimit_P[0]);
					Log.Add(new LogInfo(axisName, "CfgSetSoftLimit",
																		string.Format("deviceID = {0}. softLimitEnable = {1}. softLimitN = {2}, softLimitP = {3}",
																		   motInfo.ID, value, softLimit_N[0], softLimit_P[0]), errorCode, ElvaVia.LogLevel.CMD));
					if (errorCode == 0) softLimit_Enable[0] = value;
				} catch (Exception e) { Log.Add(new LogInfo(axisName, "SoftLimitEnable_Set", e)); }
			}
		}
		/// <summary>
		/// Refreshes all three cached soft-limit values but logs only when the negative limit
		/// changes.
		/// </summary>
		public override double SoftLimit_N {
			get {
				try {
					int ret = 0;
					softLimit_N[1] = softLimit_N[0];
					ret = SafeNativeMethods.CfgGetSoftLimit(deviceID: motInfo.ID, axisID: ID,
																softLimitEnable: ref softLimit_Enable[0],
																softLimitN: ref softLimit_N[0],
																softLimitP: ref softLimit_P[0]);
					if (softLimit_N[1] != softLimit_N[0])
						Log.Add(new LogInfo(axisName, "CfgGetSoftLimit",
											string.Format("deviceID = {0}. softLimitEnable = {1}. softLimitN = {2}  → {3}, softLimitP = {4}", motInfo.ID, softLimit_Enable[0], softLimit_N[1], softLimit_N[0], softLimit_P[0]), ret, ElvaVia.LogLevel.SETUPCHANGE));
				} catch (Exception e) { Log.Add(new LogInfo(axisName, "SoftLimitN_Get", e)); }
				return softLimit_N[0];
			}
			// Sends the new negative limit together with the cached enable flag and positive
			// limit. Only softLimit_N[0] is updated on success.
			set {
				try {
					errorCode = SafeNativeMethods.CfgSetSoftLimit(deviceID: motInfo.ID, axisID: ID,
																   softLimitEnable: softLimit_Enable[0],
																   softLimitN: value,
																   softLimitP: softLimit_P[0]
																   );
					Log.Add(new LogInfo(axisName, "CfgSetSoftLimit",
														 string.Format("deviceID = {0}. softLimitEnable = {1}. softLimitN = {2}, softLimitP = {3}",
																		motInfo.ID, softLimit_Enable[0], value, softLimit_P[0]), errorCode, ElvaVia.LogLevel.CMD));
					if (errorCode == 0) softLimit_N[0] = value;
				} catch (Exception e) { Log.Add(new LogInfo(axisName, "SoftLimitN_Set", e)); }
			}
		}
		/// <summary>
		/// Refreshes all three cached soft-limit values but logs only when the positive limit
		/// changes.
		/// </summary>
		public override double SoftLimit_P {
			get {
				try {
					int ret = 0;
					softLimit_P[1] = softLimit_P[0];
					ret = SafeNativeMethods.CfgGetSoftLimit(deviceID: motInfo.ID, axisID: ID,
																softLimitEnable: ref softLimit_Enable[0],
																softLimitN: ref softLimit_N[0],
																softLimitP: ref softLimit_P[0]);
					if (softLimit_P[1] != softLimit_P[0])
						Log.Add(new LogInfo(axisName, "CfgGetSoftLimit",
											string.Format("deviceID = {0}. softLimitEnable = {1}. softLimitN = {2}, softLimitP = {3} → {4}", motInfo.ID, softLimit_Enable[0], softLimit_N[0], softLimit_P[1], softLimit_P[0]), ret, ElvaVia.LogLevel.SETUPCHANGE));
				} catch (Exception e) { Log.Add(new LogInfo(axisName, "SoftLimitP_Get", e)); }
				return softLimit_P[0];
			}
			// Sends the new positive limit together with the cached enable flag and negative
			// limit. The same stale-cache rule as the other soft-limit setters applies.
			set {
				try {
					errorCode = SafeNativeMethods.CfgSetSoftLimit(deviceID: motInfo.ID, axisID: ID,
																   softLimitEnable: softLimit_Enable[0],
																   softLimitN: softLimit_N[0],
																   softLimitP: value
																   );
					Log.Add(new LogInfo(axisName, "CfgSetSoftLimit",
														 string.Format("deviceID = {0}. softLimitEnable = {1}. softLimitN = {2}, softLimitP = {3}",
																		motInfo.ID, softLimit_Enable[0], softLimit_N[0], value), errorCode, ElvaVia.LogLevel.CMD));
					if (errorCode == 0) softLimit_P[0] = value;
				} catch (Exception e) { Log.Add(new LogInfo(axisName, "SoftLimitP_Set", e)); }
			}
		}
		/****************************************************************************
		 * Ring Counter
		 ***************************************************************************/
		[System.ComponentModel.Browsable(false)]
		public override int RingCounter_Enable { get; set; }
		/// <summary>
		/// These ring counter members and Mode_Control are auto-properties with no device call.
		/// Browsable(false) hides them from a PropertyGrid, and assigned values live only in this
		/// object.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public override int RingCounter_Max { get; set; }
		[System.ComponentModel.Browsable(false)]
		public override int RingCounter_Min { get; set; }

		/****************************************************************************
		 * Motion On Mode & Absolute Mode
		 * ***************************************************************************/
		[System.ComponentModel.Browsable(false)]
		public override int Mode_Control { get; set; }
		/// <summary>
		/// Absolute mode read with the change-logging pattern. The native result goes to errorCode.
		/// </summary>
		public override int Mode_Absolute {
			get {
				try {
					mode_Absolute[1] = mode_Absolute[0];
					errorCode = SafeNativeMethods.GnGetABSMode(motInfo.ID, ID, ref mode_Absolute[0]);
					if (mode_Absolute[1] != mode_Absolute[0])
						Log.Add(new LogInfo(axisName, "GnGetABSMode", string.Format("deviceID = {0}. absMode = {1} → {2}", motInfo.ID, mode_Absolute[1], mode_Absolute[0]), errorCode, ElvaVia.LogLevel.SETUPCHANGE));

				} catch (Exception e) { Log.Add(new LogInfo(axisName, "absMode_Get", e)); }
				return mode_Absolute[0];
			}
			set {
				try {
					errorCode = SafeNativeMethods.GnSetABSMode(motInfo.ID, ID, value);
					Log.Add(new LogInfo(axisName, "GnSetABSMode", string.Format("deviceID = {0}. absMode = {1}", motInfo.ID, value), errorCode, ElvaVia.LogLevel.CMD));
					if (errorCode == 0) mode_Absolute[0] = value;
				} catch (Exception e) { Log.Add(new LogInfo(axisName, "absMode_Set", e)); }
			}
		}
		/// <summary>
		/// Issues a single command with no arguments beyond the device and axis IDs. Nothing is
		/// cached; the result is only logged and left in errorCode.
		/// </summary>
		public override void SetABSHome() {
			try {
				errorCode = SafeNativeMethods.GnSetABSHome(motInfo.ID, ID);
				Log.Add(new LogInfo(axisName, "GnSetABSHome", string.Format("deviceID = {0}", motInfo.ID), errorCode, ElvaVia.LogLevel.CMD));
			} catch (Exception e) { Log.Add(new LogInfo(axisName, "SetAbsHome", e)); }
		}
		/****************************************************************************
		 * Home Position 관련
		 * ***************************************************************************/
		public override int Home_Mode {
			// HomeGetConfig index 0 holds the home mode. This getter stores the result in the
			// local ret, not errorCode.
			get {
				try {
					int ret = 0;
					home_Mode[1] = home_Mode[0];
					ret = SafeNativeMethods.HomeGetConfig(motInfo.ID, ID, 0, ref home_Mode[0]);
					if (home_Mode[1] != home_Mode[0])
						Log.Add(new LogInfo(axisName, "HomeGetConfig", string.Format("deviceID = {0}. homeMode = {1} → {2}", motInfo.ID, home_Mode[1], home_Mode[0]), ret, ElvaVia.LogLevel.SETUPCHANGE));
				} catch (Exception e) { Log.Add(new LogInfo(axisName, "homeMode_Get", e)); }
				return home_Mode[0];
			}
			set {
				try {
					errorCode = SafeNativeMethods.HomeSetConfig(motInfo.ID, ID, 0, value);
					Log.Add(new LogInfo(axisName, "HomeSetConfig", string.Format("deviceID = {0}. homeMode = {1}", motInfo.ID, value), errorCode, ElvaVia.LogLevel.CMD));
					if (errorCode == 0) home_Mode[0] = value;
				} catch (Exception e) { Log.Add(new LogInfo(axisName, "homeMode_Set", e)); }
			}
		}
		/// <summary>
		/// HomeGetConfig index 1 holds the direction. The same local-ret rule applies.
		/// </summary>
		public override int Home_Direction {
			get {
				try {
					int ret = 0;
					home_Direction[1] = home_Direction[0];
					ret = SafeNativeMethods.HomeGetConfig(motInfo.ID, ID, 1, ref home_Direction[0]);
					if (home_Direction[1] != home_Direction[0])
						Log.Add(new LogInfo(axisName, "HomeGetConfig", string.Format("deviceID = {0}. homeDir = {1} → {2}", motInfo.ID, home_Direction[1], home_Direction[0]), ret, ElvaVia.LogLevel.SETUPCHANGE));
				} catch (Exception e) { Log.Add(new LogInfo(axisName, "homeDirection_Get", e)); }
				return home_Direction[0];
			}
			set {
				try {
					errorCode = SafeNativeMethods.HomeSetConfig(motInfo.ID, ID, 1, value);
					Log.Add(new LogInfo(axisName, "HomeSetConfig", string.Format("deviceID = {0}. homeDir = {1}", motInfo.ID, value), errorCode, ElvaVia.LogLevel.CMD));
					if (errorCode == 0) home_Direction[0] = value;
				} catch (Exception e) { Log.Add(new LogInfo(axisName, "homeDirection_Set", e)); }
			}
		}
		/// <summary>
		/// HomeGetConfig index 3 holds the Ez count. Unlike indexes 0 and 1, this getter writes its
		/// result to errorCode.
		/// </summary>
		public override int Home_EzCount {
			get {
				try {
					home_EzCount[1] = home_EzCount[0];
					errorCode = SafeNativeMethods.HomeGetConfig(motInfo.ID, ID, 3, ref home_EzCount[0]);
					if (home_EzCount[1] != home_EzCount[0])
						Log.Add(new LogInfo(axisName, "HomeGetConfig", string.Format("deviceID = {0}. homeEzCount = {1} → {2}", motInfo.ID, home_EzCount[1], home_EzCount[0]), errorCode, ElvaVia.LogLevel.SETUPCHANGE));
				} catch (Exception e) { Log.Add(new LogInfo(axisName, "homeEzCount_Get", e)); }
				return home_EzCount[0];
			}
			set {
				try {
					errorCode = SafeNativeMethods.HomeSetConfig(motInfo.ID, ID, 3, value);
					Log.Add(new LogInfo(axisName, "HomeSetConfig", string.Format("deviceID = {0}. homeEzCount = {1}", motInfo.ID, value), errorCode, ElvaVia.LogLevel.CMD));
					if (errorCode == 0) home_EzCount[0] = value;
				} catch (Exception e) { Log.Add(new LogInfo(axisName, "homeEzCount_Set", e)); }
			}
		}
		/// <summary>
		/// The offset is a double, read and written through its own native pair rather than
		/// HomeGetConfig.
		/// </summary>
		public override double Home_Offset {
			get {
				try {
					home_Offset[1] = home_Offset[0];
					errorCode = SafeNativeMethods.HomeGetOffset(motInfo.ID, ID, ref home_Offset[0]);
					if (home_Offset[1] != home_Offset[0])
						Log.Add(new LogInfo(axisName, "HomeGetOffset", string.Format("deviceID = {0}. homeOffset = {1} → {2}", motInfo.ID, home_Offset[1], home_Offset[0]), errorCode, ElvaVia.LogLevel.SETUPCHANGE));
				} catch (Exception e) { Log.Add(new LogInfo(axisName, "homeOffset_Get", e)); }
				return home_Offset[0];
			}
			set {
				try {
					errorCode = SafeNativeMethods.HomeSetOffset(motInfo.ID, ID, value);
					Log.Add(new LogInfo(axisName, "HomeSetOffset", string.Format("deviceID = {0}. homeOffset = {1}", motInfo.ID, value), errorCode, ElvaVia.LogLevel.CMD));
					if (errorCode == 0) home_Offset[0] = value;
				} catch (Exception e) { Log.Add(new LogInfo(axisName, "homeOffset_Set", e)); }
			}
		}
		/// <summary>
		/// Read-only polling value, logged on every call. The cached homeIsBusy is returned even if
		/// the call threw.
		/// </summary>
		public override int HomeIsBusy {
			get {
				try {
					errorCode = SafeNativeMethods.HomeIsBusy(motInfo.ID, ID, ref homeIsBusy);
					Log.Add(new LogInfo(axisName, "HomeIsBusy", string.Format("deviceID = {0}. homeIsBusy = {1}.", motInfo.ID, homeIsBusy),errorCode, ElvaVia.LogLevel.ALL));
				} catch (Exception e) { Log.Add(new LogInfo(axisName, "homeIsBusy_Get", e)); }
				return homeIsBusy;
			}
		}
		/// <summary>
		/// The getter logs every read at ALL level. The setter writes the flag to the device and
		/// caches it only on success.
		/// </summary>
		public override int HomeSuccess {
			get {
				try {
					errorCode = SafeNativeMethods.HomeGetSuccess(motInfo.ID, ID, ref homeSuccess);
					Log.Add(new LogInfo(axisName, "HomeGetSuccess", string.Format("deviceID = {0}. homeSuccess = {1}.", motInfo.ID, homeSuccess),errorCode, ElvaVia.LogLevel.ALL));
				} catch (Exception e) { Log.Add(new LogInfo(axisName, "homeSuccess_Get", e)); }
				return homeSuccess;
			}
			set {
				try {
					errorCode = SafeNativeMethods.HomeSetSuccess(motInfo.ID, ID, value);
					Log.Add(new LogInfo(axisName, "HomeSetSuccess", string.Format("deviceID = {0}. homeSuccess = {1}.", motInfo.ID, value),errorCode, ElvaVia.LogLevel.CMD));
					if (errorCode == 0) homeSuccess = value;
				} catch (Exception e) { Log.Add(new LogInfo(axisName, "homeSuccess_Set", e)); }
			}
		}
		/// <summary>
		/// Reads the homing speed pattern once per phase 0, 1 and 2 into the per-phase arrays, so
		/// each of the four arrays needs at least three elements. After the loop, errorCode holds
		/// only the result of phase 2.
		/// </summary>
		public override void GetHomeSpeed() {
			try {
				for (int i = 0; i < 3; i++) {
					errorCode = SafeNativeMethods.HomeGetSpeedPattern(motInfo.ID, ID, i,
																	   ref axisHomeSpeedMode[i],
																	   ref axisHomeWorkSpeed[i],
																	   ref axisHomeAccSpeed[i],
																	   ref axisHomeDecSpeed[i]);
					Log.Add(new LogInfo(axisName,
										"HomeGetSpeedPattern",
										string.Format("deviceID = {0}. phaseID = {1}. speedMode = {2}. workSpeed = {3}. accel = {4}. decel = {5}", motInfo.ID, i, axisHomeSpeedMode[i], axisHomeWorkSpeed[i], axisHomeAccSpeed[i], axisHomeDecSpeed[i]),
										errorCode,
										ElvaVia.LogLevel.ALL));
				}
			} catch (Exception e) { Log.Add(new LogInfo(axisName, "HomeSpeed_Get", e)); }
		}
		/// <summary>
		/// Writes all three phases from the axisHome arrays, then copies them into the app-side
		/// arrays and notifies Axes.
		/// </summary>
		public override void SetHomeSpeed() {
			try {
				// The flag is raised for the whole write sequence. It is cleared after the catch,
				// so it returns to false even if a call throws.
				isHomeSpeedChanging = true;
				for (int i = 0; i < 3; i++) {
					errorCode = SafeNativeMethods.HomeSetSpeedPattern(motInfo.ID, ID, i,
																	   axisHomeSpeedMode[i],
																	   axisHomeWorkSpeed[i],
																	   axisHomeAccSpeed[i],
																	   axisHomeDecSpeed[i]);
					Log.Add(new LogInfo(axisName,
										"HomeSetSpeedPattern",
										string.Format("deviceID = {0}. phaseID = {1}. speedMode = {2}. workSpeed = {3}. accel = {4}. decel = {5}", motInfo.ID, i, axisHomeSpeedMode[i], axisHomeWorkSpeed[i], axisHomeAccSpeed[i], axisHomeDecSpeed[i]),
										errorCode,
										ElvaVia.LogLevel.CMD));
				}
				// At this point errorCode holds the result of the phase 2 call only, so failures
				// in phases 0 or 1 do not stop the copy.
				if (errorCode == 0) {
					for (int i = 0; i < 3; i++) {
						appHomeSpeedMode[i] = axisHomeSpeedMode[i];
						appHomeWorkSpeed[i] = axisHomeWorkSpeed[i];
						appHomeAccSpeed[i] = axisHomeAccSpeed[i];
						appHomeDecSpeed[i] = axisHomeDecSpeed[i];
					}
				}
				// Called whatever errorCode holds, so listeners are notified even when the
				// app-side copy was skipped.
				Axes.AxisHomeSpeedChange();
			} catch (Exception e) { Log.Add(new LogInfo(axisName, "HomeSpeed_Set", e)); }
			isHomeSpeedChanging = false;
		}
		/// <summary>
		/// Forwards isBlocking unchanged to the native homing call. Only errorCode records the
		/// outcome; no value is returned.
		/// </summary>
		public override void HomeMove(int direction, int isBlocking) {
			try {
				errorCode = SafeNativeMethods.HomeMove(motInfo.ID, ID, isBlocking);
				Log.Add(new LogInfo(axisName, "HomeMove", string.Format("deviceID = {0}. isBlocking = {1}", motInfo.ID, isBlocking), errorCode, ElvaVia.LogLevel.CMD));
			} catch (Exception e) { Log.Add(new LogInfo(axisName, "HomeMove", e)); }
		}
		/// <summary>
		/// Starts homing through HomeMoveStart, which takes no blocking argument, and logs the
		/// result.
		/// </summary>
		public override void HomeMoveStart(int direction) {
			try {
				errorCode = SafeNativeMethods.HomeMoveStart(motInfo.ID, ID);
				Log.Add(new LogInfo(axisName, "HomeMoveStart", string.Format("deviceID = {0}", motInfo.ID), errorCode, ElvaVia.LogLevel.CMD));
			} catch (Exception e) { Log.Add(new LogInfo(axisName, "HomeMoveStart", e)); }
		}
		/****************************************************************************
		 * Master/Slave
		 ***************************************************************************/
		public override int MasterSlave_Enable {
			// The slave state is derived from the master axis ID: -1 means no master, giving 0,
			// and any other ID gives 1. Example: if MsGetMasterAxis reports 2, the result is 1.
			// The call also refreshes masterSlave_MasterAxisID[0].
			get {
				try {
					masterSlave_Enable[1] = masterSlave_Enable[0];
					errorCode = SafeNativeMethods.MsGetMasterAxis(motInfo.ID, ID, ref masterSlave_MasterAxisID[0]);
					masterSlave_Enable[0] = (masterSlave_MasterAxisID[0] == -1) ? 0 : 1;
					if (masterSlave_Enable[1] != masterSlave_Enable[0])
						Log.Add(new LogInfo(axisName, "MsGetMasterAxis", string.Format("deviceID = {0}. masterSlaveEnable = {1} → {2}", motInfo.ID, masterSlave_Enable[1], masterSlave_Enable[0]), errorCode, ElvaVia.LogLevel.SETUPCHANGE));
				} catch (Exception e) { Log.Add(new LogInfo(axisName, "masterSlaveEnable_Get", e)); }
				return masterSlave_Enable[0];
			}
			set {
				try {
					// Only a value of exactly 1 registers; any other value, including 2, goes to
					// the unregister branch.
					if (value == 1) {
						// Registers against the cached master ID in masterSlave_MasterAxisID[0],
						// so that cache must hold the intended master before enabling. Reading
						// this property or MasterSlave_MasterAxisID fills it.
						errorCode = SafeNativeMethods.MsRegisterSlave(motInfo.ID, ID, masterSlave_MasterAxisID[0]);
						Log.Add(new LogInfo(axisName, "MsRegisterSlave", string.Format("deviceID = {0}. masterAxis = {1}.", motInfo.ID, masterSlave_MasterAxisID[0]), errorCode, ElvaVia.LogLevel.CMD));
						if (errorCode == 0) masterSlave_Enable[0] = 1;
					} else {
						// Unregistering takes no master ID. On success the cached enable becomes
						// 0, but the cached master ID is left unchanged.
						errorCode = SafeNativeMethods.MsUnregisterSlave(motInfo.ID, ID);
						Log.Add(new LogInfo(axisName, "MsUnregisterSlave", string.Format("deviceID = {0}", motInfo.ID), errorCode, ElvaVia.LogLevel.CMD));
						if (errorCode == 0) masterSlave_Enable[0] = 0;
					}
				} catch (Exception e) { Log.Add(new LogInfo(axisName, "masterSlaveEnable_Set", e)); }
			}
		}
		/// <summary>
		/// Reads the master ID using the change-logging pattern. It does not refresh
		/// masterSlave_Enable.
		/// </summary>
		public override int MasterSlave_MasterAxisID {
			get {
				try {
					masterSlave_MasterAxisID[1] = masterSlave_MasterAxisID[0];
					errorCode = SafeNativeMethods.MsGetMasterAxis(motInfo.ID, ID, ref masterSlave_MasterAxisID[0]);
					if (masterSlave_MasterAxisID[1] != masterSlave_MasterAxisID[0])
						Log.Add(new LogInfo(axisName, "MsGetMasterAxis", string.Format("deviceID = {0}. masterAxis = {1} → {2}", motInfo.ID, masterSlave_MasterAxisID[1], masterSlave_MasterAxisID[0]), errorCode, ElvaVia.LogLevel.SETUPCHANGE));
				} catch (Exception e) { Log.Add(new LogInfo(axisName, "masterAxis_Get", e)); }
				return masterSlave_MasterAxisID[0];
			}
			// Setting a master ID registers this axis as its slave straight away. There is no try
			// block, so native exceptions reach the caller.
			set {
				errorCode = SafeNativeMethods.MsRegisterSlave(motInfo.ID, ID, value);
				Log.Add(new LogInfo(axisName, "MsRegisterSlave", string.Format("deviceID = {0}. masterAxis = {1}.", motInfo.ID, masterSlave_MasterAxisID[0]), errorCode, ElvaVia.LogLevel.CMD));
				if (errorCode == 0) masterSlave_MasterAxisID[0] = value;
			}
		}
		/****************************************************************************
		 * Torque Limit 관련
		 ***************************************************************************/
		[System.ComponentModel.Browsable(false)]
		public override int Torque_Limit_Enable { get; set; }
		/// <summary>
		/// The torque limit members are in-memory auto-properties hidden from a PropertyGrid, and
		/// nothing here sends them to the device.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public override int Torque_Limit_N { get; set; }
		[System.ComponentModel.Browsable(false)]
		public override int Torque_Limit_P { get; set; }
		[System.ComponentModel.Browsable(false)]
		public override int Torque_VelocityLimit { get; set; }
		/****************************************************************************
		 * 모니터링
		 * ***************************************************************************/
		[System.ComponentModel.Browsable(false)]
		public override double Torque {
			// The device reports an integer torque into the shared tempInt field.
			get {
				try {
					errorCode = SafeNativeMethods.StGetTorque(motInfo.ID, ID, ref tempInt);
					Log.Add(new LogInfo(axisName, "StGetTorque", string.Format("deviceID = {0}. torque = {1}", motInfo.ID, tempInt), errorCode, ElvaVia.LogLevel.ALL));
				} catch (Exception e) { Log.Add(new LogInfo(axisName, "torque_Get", e)); }
				// This assignment is outside the try, so after an exception the getter returns
				// whatever tempInt last held, converted to double.
				torque = tempInt;
				return torque;
			}
		}
		[System.ComponentModel.Browsable(false)]
		public override int Velocity {
			// Reads the current velocity value into the velocity field and logs every read.
			get {
				try {
					errorCode = SafeNativeMethods.StGetVelocity(motInfo.ID, ID, ref velocity);
					Log.Add(new LogInfo(axisName, "StGetVelocity", string.Format("deviceID = {0}. velocity = {1}", motInfo.ID, velocity), errorCode, ElvaVia.LogLevel.ALL));
				} catch (Exception e) { Log.Add(new LogInfo(axisName, "velocity_Get", e)); }
				return velocity;
			}
			// Writes the velocity and, on success, updates both velocity and targetVelocity so the
			// cached actual and target values match.
			set {
				try {
					errorCode = SafeNativeMethods.StSetVelocity(motInfo.ID, ID, value);
					Log.Add(new LogInfo(axisName, "StSetVelocity", string.Format("deviceID = {0}. velocity = {1}", motInfo.ID, value), errorCode, ElvaVia.LogLevel.CMD));
					if (errorCode == 0) {
						velocity = value;
						targetVelocity = value;
					}
				} catch (Exception e) { Log.Add(new LogInfo(axisName, "velocity_Set", e)); }
			}
		}
		/****************************************************************************
		 * 모션 명령
		 * ***************************************************************************/
		public override bool SxMove(double distance, int isBlocking) {
			// The motion commands have no try block, so native exceptions reach the caller. Each
			// returns true only when errorCode is 0. This one passes a distance and the blocking
			// flag.
			errorCode = SafeNativeMethods.SxMove(deviceID: motInfo.ID, axisID: ID, distance: distance, isBlocking: isBlocking);
			Log.Add(new LogInfo(axisName,
								"SxMove",
								string.Format("deviceID : {0}. axisID : {1}. distance : {2}. isBlocking : {3}", motInfo.ID, ID, distance, isBlocking),
								errorCode,
								ElvaVia.LogLevel.CMD));
			return (errorCode == 0);
		}
		/// <summary>
		/// Non-blocking counterpart of SxMove: it only starts the move and returns the start
		/// result.
		/// </summary>
		public override bool SxMoveStart(double distance) {
			errorCode = SafeNativeMethods.SxMoveStart(deviceID: motInfo.ID, axisID: ID, distance: distance);
			Log.Add(new LogInfo(axisName,
								"SxMoveStart",
								string.Format("deviceID : {0}. axisID : {1}. distance : {2}", motInfo.ID, ID, distance),
								errorCode,
								ElvaVia.LogLevel.CMD));
			return (errorCode == 0);
		}
		/// <summary>
		/// Takes a position rather than a distance and forwards the blocking flag.
		/// </summary>
		public override bool SxMoveTo(double position, int isBlocking) {
			errorCode = SafeNativeMethods.SxMoveTo(deviceID: motInfo.ID, axisID: ID, position: position, isBlocking: isBlocking);
			Log.Add(new LogInfo(axisName,
								"SxMoveTo",
								string.Format("deviceID : {0}. axisID : {1}. position : {2}. isBlocking : {3}", motInfo.ID, ID, position, isBlocking),
								errorCode,
								ElvaVia.LogLevel.CMD));
			return (errorCode == 0);
		}
		/// <summary>
		/// Non-blocking counterpart of SxMoveTo.
		/// </summary>
		public override bool SxMoveToStart(double position) {
			errorCode = SafeNativeMethods.SxMoveToStart(deviceID: motInfo.ID, axisID: ID, position: position);
			Log.Add(new LogInfo(axisName,
								"SxMoveToStart",
								string.Format("deviceID : {0}. axisID : {1}. Position : {2}", motInfo.ID, ID, position),
								errorCode,
								ElvaVia.LogLevel.CMD));
			return (errorCode == 0);
		}
		/// <summary>
		/// Passes direction through unchanged. The speed it runs at is set by the device, not by
		/// this call.
		/// </summary>
		public override bool SxVMoveStart(int direction) {
			errorCode = SafeNativeMethods.SxVMoveStart(deviceID: motInfo.ID, axisID: ID, direction: direction);
			Log.Add(new LogInfo(axisName,
								"SxVMoveStart",
								string.Format("deviceID : {0}. axisID : {1}. direction : {2}", motInfo.ID, ID, direction),
								errorCode,
								ElvaVia.LogLevel.CMD));
			return (errorCode == 0);
		}
		/// <summary>
		/// Calls SxStop with only the device and axis IDs and returns true on a zero result.
		/// </summary>
		public override bool SxStop(int isWaitComplete) {
			errorCode = SafeNativeMethods.SxStop(deviceID: motInfo.ID, axisID: ID);
			Log.Add(new LogInfo(axisName,
								"SxStop",
								string.Format("deviceID : {0}. axisID : {1}", motInfo.ID, ID),
								errorCode,
								ElvaVia.LogLevel.CMD));
			return (errorCode == 0);
		}
		/// <summary>
		/// Emergency stop through a separate native call. Success is judged the same way.
		/// </summary>
		public override bool SxStopEmg() {
			errorCode = SafeNativeMethods.SxStopEmg(deviceID: motInfo.ID, axisID: ID);
			Log.Add(new LogInfo(axisName,
								"SxStopEmg",
								string.Format("deviceID : {0}, axisID : {1}", motInfo.ID, ID),
								errorCode,
								ElvaVia.LogLevel.CMD));
			return (errorCode == 0);
		}
		/// <summary>
		/// Returns true while isDone is 0; for example, isDone 1 gives false. The result depends
		/// only on isDone, not errorCode, so after a failed call the previous isDone value decides
		/// the answer.
		/// </summary>
		public override bool SxIsBusy() {
			errorCode = SafeNativeMethods.SxIsDone(deviceID: motInfo.ID, axisID: ID, isDone: ref isDone);
			Log.Add(new LogInfo(axisName,
								"SxIsDone",
								string.Format("deviceID : {0}. axisID : {1}. isDone : {2}", motInfo.ID, ID, isDone),
								errorCode, ElvaVia.LogLevel.ALL));
			return (isDone == 0);
		}
		/// <summary>
		/// Sends only the device and axis IDs, so any override values must already be on the
		/// device. Returns true on a zero result.
		/// </summary>
		public override bool OverrideSpeed() {
			errorCode = SafeNativeMethods.OverrideSpeedSet(motInfo.ID, ID);
			Log.Add(new LogInfo(axisName,
								"OverrideSpeedSet",
								string.Format("deviceID : {0}. axisID : {1}", motInfo.ID, ID),
								errorCode,
								ElvaVia.LogLevel.CMD));
			return (errorCode == 0);
		}
		/// <summary>
		/// Not wrapped in try and returns nothing; the outcome is only in errorCode and the log.
		/// </summary>
		public override void ResetAlarm() {
			errorCode = SafeNativeMethods.GnSetAlarmRes(motInfo.ID, ID);
			Log.Add(new LogInfo(axisName,
								"GnSetAlarmRes",
								string.Format("deviceID : {0}. axisID : {1}", motInfo.ID, ID),
								errorCode,
								ElvaVia.LogLevel.CMD));
		}
		/// <summary>
		/// The native return value is discarded and errorCode is not touched. The getter returns
		/// commState as the call left it.
		/// </summary>
		public override int CommState {
			get {
				SafeNativeMethods.GnGetCommStates(motInfo.ID, ID,0, ref commState);
				return commState;
			}
		}
     }
}
