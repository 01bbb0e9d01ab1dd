using System;
using System.Collections.Generic;
using System.Linq;
using ElvaVia.RTEX;
using System.Runtime.InteropServices;

namespace ElvaVia
{
    public class Info_Mot_RTEX_Pulse : Info_Mot
    {
        /// <summary>
        /// Registers one axis object per module axis. Global axis numbers run from axisOffset to
        /// axisOffset + axisCount - 1, while local indices start at 0.
        /// </summary>
        public Info_Mot_RTEX_Pulse(Info_Dev info, int axisCount, int axisOffset, string name, int nodeID)
            : base(info, axisCount, axisOffset, name, nodeID)
        {
            // Must be set before the loop, because every AInfo created below copies nodeID.
            this.nodeID = nodeID;

            for (int a = 0; a < AxisCount; a++)
            {
                axisList.Add(new Info_Axis_RTEX_Pulse(this, new AInfo() { axisIndex = a, nodeID = nodeID, axisID = a + axisOffset, axisOffset = axisOffset }));
                // Each axis owns the bit at its global number. For example, with axisOffset = 4
                // and axisCount = 2, bits 4 and 5 are added, giving 16 + 32 = 48.
                MonitorAxis.prvAxisMask += 1 << (a + axisOffset);
                // Maps a global axis number back to its local index in axisList. With axisOffset =
                // 4, key 5 maps to value 1.
                axisToIndex.Add(a + axisOffset, a);
            }
        }
        #region Multi Axis_Motion Implementation Methods
        /// <summary>Multi-axes start immediately motion. Not Supported Axes._ 독립 운영 금지됨.</summary>
        /// <param name="numAxes">Number of axis to control.</param>
        /// <param name="axesList">start axis List</param>
        /// <param name="distList">start distance List unit [mm] or [pulse]</param>
        public override bool MxMoveStart(int numAxes, int[] axesList, double[] distList)
        {
            try
            {
                // Builds the controller bit mask from the requested axes. Any exception here or in
                // the native call is logged, and the result is then false.
                int axisMask = GetMapInfo(numAxes, axesList, distList);
                errorCode = SafeNativeMethods.PmMxMoveStart(devInfo.ID, nodeID, numAxes, axisMask, distList);
                Log.Add(new LogInfo(devInfo.Name, "PmMxMoveStart", $"deviceIndex = {devInfo.ID}. nodeID = {nodeID} numAxes = {numAxes}. axisMask = {axisMask}. distList = {mxParamList}", errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Name, nameof(MxMoveStart), ex));
                return false;
            }
            // Success means the controller returned 0.
            return errorCode == 0;
        }
        /// <summary>Multi-axes start immediately motion. Not Supported Axes._독립 운영 금지됨.</summary>
        /// <param name="numAxes">Number of axis to control.</param>
        /// <param name="axesList">start axis List</param>
        /// <param name="distList">start position[Absolute distance] List</param>
        public override bool MxMoveToStart(int numAxes, int[] axesList, double[] posList)
        {
            try
            {
                // posList holds absolute targets, whereas MxMoveStart takes relative distances.
                // Both go through the same mask mapping.
                int axisMask = GetMapInfo(numAxes, axesList, posList);
                errorCode = SafeNativeMethods.PmMxMoveToStart(devInfo.ID, nodeID, numAxes, axisMask, posList);
                Log.Add(new LogInfo(devInfo.Name, "PmMxMoveToStart", $"deviceIndex = {devInfo.ID}. nodeID = {nodeID} numAxes = {numAxes}. axisMask = {axisMask}. posList = {mxParamList}", errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Name, nameof(MxMoveToStart), ex));
                return false;
            }
            return errorCode == 0;
        }
        /// <summary>Lets multi-axes start jog motion. Not Supported Axes._독립 운영 금지됨.</summary>
        /// <param name="numAxes">number of axes to control</param>
        /// <param name="axesList">Axis List_list of axes to control.</param>
        /// <param name="dirList">Direction List _ Whether Vel is negative or positive_Positive_Negative</param>
        public override bool MxVMoveStart(int numAxes, int[] axesList, int[] dirList)
        {
            int axisMask, dirMask;
            try
            {
                axisMask = GetMapInfo(numAxes, axesList, dirList);
                dirMask = GetDirMask(numAxes, axesList, dirList);
                errorCode = SafeNativeMethods.PmMxVMoveStart(devInfo.ID, nodeID, numAxes, axisMask, dirMask);
                Log.Add(new LogInfo(devInfo.Name, "PmMxVMoveStart", $"deviceIndex = {devInfo.ID}. nodeID = {nodeID} numAxes = {numAxes}. axisMask = {axisMask}. dirMask = {mxParamList}", errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Name, nameof(MxVMoveStart), ex));
                return false;
            }
            return errorCode == 0;
        }
        /// <summary>Lets multi-axes stop the motion decelerated. Not Supported Axes._독립 운영 금지됨.</summary>
        /// <param name="numAxes">Number of axis to control.</param>
        /// <param name="axesList">Axis List_list of axes to stop.</param>
        public override bool MxStop(int numAxes, int[] axesList)
        {
            try
            {
                // Only the axis list is needed to build the mask, because stopping carries no
                // per-axis values.
                int axisMask = GetMapMask(axesList);
                // isWaitCompt is a field, so callers cannot choose per call whether to wait for
                // the stop to finish.
                errorCode = SafeNativeMethods.PmMxStop(devInfo.ID, nodeID, numAxes, axisMask, isWaitCompt);
                Log.Add(new LogInfo(devInfo.Name, "PmMxStop", $"deviceIndex = {devInfo.ID}. nodeID = {nodeID} numAxes = {numAxes}. axisMask = {axisMask}. isWaitComplete = {isWaitCompt}", errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Name, nameof(MxStop), ex));
            }
            return errorCode == 0;
        }
        /// <summary>Lets multi-axes stop the motion immediately. Not Supported Axes._독립 운영 금지됨.</summary>
        /// <param name="numAxes">Number of axis to control.</param>
        /// <param name="axesList">Axis List_list of axes to stop.</param>
        public override bool MxStopEmg(int numAxes, int[] axesList)
        {
            try
            {
                int axisMask = GetMapMask(axesList);
                // Stops immediately with no deceleration and no wait flag, unlike MxStop.
                errorCode = SafeNativeMethods.PmMxStopEmg(devInfo.ID, nodeID, numAxes, axisMask);
                Log.Add(new LogInfo(devInfo.Name, "PmMxStopEmg", $"deviceIndex = {devInfo.ID}. nodeID = {nodeID} numAxes = {numAxes}. axisMask = {axisMask}", errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Name, nameof(MxStopEmg), ex));
            }
            return errorCode == 0;
        }
        /// <summary>Checks whether the multi-axes motion is still running. Not Supported Axes._독립 운영 금지됨.</summary>
        /// <param name="numAxes">Number of axis to control.</param>
        /// <param name="axesList">Axis List_list of axes to check.</param>
        public override bool MxIsBusy(int numAxes, int[] axesList)
        {
            try
            {
                int axisMask = GetMapMask(axesList);
                // The controller writes its done flag into the mxIsDone field through the ref
                // argument.
                errorCode = SafeNativeMethods.PmMxIsDone(devInfo.ID, nodeID, numAxes, axisMask, ref mxIsDone);
                Log.Add(new LogInfo(devInfo.Name, "PmMxIsDone", $"deviceIndex = {devInfo.ID}. nodeID = {nodeID} numAxes = {numAxes}. axisMask = {axisMask}, isDone = {mxIsDone}", errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Name, "MxIsDone", ex));
            }
            // Busy is the inverse of done: a flag of 0 reads as still running. If the native call
            // throws, the flag from the previous poll is returned.
            return mxIsDone == 0;
        }
        #endregion
        #region Interpolation Motion
        #region Linear Interpolation

        /// <summary>
        /// It defines axis list to participate in interpolation motion by setting the number of interpolation control axis index and defining the number of axis to be operated and the start axis. 
        /// 보간제어축 인덱스 설정으로 보간 동작에 참여할 축리스트를 정의합니다.</summary>
        /// <param name="mapIndex">Index of interpolation control azis(0~3)</param>
        /// <param name="mapMask">Axis list to participate in interpolation motion. The 0th Axis and the first bit setting are valid.</param>
        /// <param name="ixMode">Feedrate 관련 동작모드 – 미사용(extend For Manual)</param>
        /// <param name="errorCode">Error Code</param>
        public override bool IxMapAxes(int mapIndex, int mapMask, int ixMode, ref int errorCode)
        {
            try
            {
                // Collects the local axis indices whose bits are set, for the log text only. Bits
                // at or above AxisCount are not listed but are still sent in mapMask. For example,
                // mapMask = 5 gives "0,2".
                var prvMask = new List<int>();
                int index = 0;
                while (index < AxisCount)
                {
                    if (((mapMask >> index) & 1) == 1)
                        prvMask.Add(index);
                    index++;
                }
                // Kept in a field so the mapped axes stay visible after this call returns.
                ixAxes = String.Join(",", prvMask);
                // mapMask goes to the controller unchanged; the list built above does not affect
                // it.
                errorCode = SafeNativeMethods.PmIxMapAxes(devInfo.ID, nodeID, mapIndex, mapMask);
                Log.Add(new LogInfo(mapIndex.ToString(), "PmIxMapAxes", $"deviceIndex = {devInfo.ID}. nodeID = {nodeID}. mapMask = {mapMask} ({ixAxes}).", errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), nameof(IxMapAxes), ex));
            }
            return errorCode == 0;
        }

        /// <summary>
        /// It removes axis list to participate in interpolation motion at once by unmapping axes related to interpolation control axis index. 
        /// 보간제어축 인덱스 설정으로 보간 동작에 참여하는 축을 Unmap(설정 제거)합니다.</summary>
        /// <param name="mapIndex">Index of interpolation control azis(0~3)</param>
        /// <param name="errorCode">Error Code</param>
        public override bool IxUnMapAxes(int mapIndex, ref int errorCode)
        {
            try
            {
                // Clears every axis bound to mapIndex in one call, so no mask is needed.
                errorCode = SafeNativeMethods.PmIxUnMapAxes(devInfo.ID, nodeID, mapIndex);
                Log.Add(new LogInfo(mapIndex.ToString(), "PmIxUnMapAxes", $"deviceIndex = {devInfo.ID}. nodeID = {nodeID}. mapIndex = {mapIndex}", errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "cemIxUnMap", ex));
            }
            return errorCode == 0;
        }

        /// <summary>Blocking linear interpolation is not supported by this module.</summary>
        public override bool IxLine(int mapIndex, double[] distList, ref int errorCode)
        {
            // Only the non-blocking Start variants are available on this module, and callers get
            // an exception rather than a false result.
            throw new NotSupportedException();
        }
        /// <summary>
        /// It moves to the relative distance from the current position by linear interpolation in the speed pattern table used in PmIxSetSpeedPattern or PmIxSetSettlingFeedrate. If you want to Disable motion, select Reset. See PmIxSettlingFeedRate.
        /// 속도패턴테이블(설정에서 사용된)에 정해진 인덕스에 속도패턴에서 지정해준 비율로 일정시간동안 상대적(현재 위치 기준)인 목표 위치로 인터폴레이션 방식으로 이동시킵니다. 인터폴레이션 방식이란 직선이동을 말합니다. Disable 동작을 원하는 경우에는 Reset 옵션을 선택하고 지정된 타임동안 Disable 동작하며, “Non blocking Function”입니다 (PmIxSettlingFeedRate 참조).</summary>
        /// <param name="mapIndex">Index of interpolation control azis(0~3)</param>
        /// <param name="distList">Distance List while motion. [unit(pulse)]</param>
        /// <param name="errorCode">Error Code</param>
        public override bool IxLineStart(int mapIndex, double[] distList, ref int errorCode)
        {
            try
            {
                // Stored in a field so the last commanded distances can be read after the call.
                // The values are in pulses.
                ixDist = String.Join(",", distList);
                // Non-blocking: returns once the move is issued. Completion must be polled with
                // IxIsBusy.
                errorCode = SafeNativeMethods.PmIxLineStart(devInfo.ID, nodeID, mapIndex, distList);
                Log.Add(new LogInfo(mapIndex.ToString(), "PmIxLineStart", $"deviceIndex = {devInfo.ID}. nodeID = {nodeID}. distList = {ixDist}", errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), nameof(IxLineStart), ex));
            }
            return errorCode == 0;
        }
        /// <summary>Blocking absolute linear interpolation is not supported by this module.</summary>
        public override bool IxLineTo(int mapIndex, double[] positionList, ref int errorCode)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Absolute distance from previous position to target position at speed pattern rate or speed pattern rate specified in the speed pattern table used in settings and specified in the speed pattern table of the speed pattern table used in the settings and specified in the index Moves to an interpolated path. Interpolation means a straight line. See PmIxSettlingFeedRate for more details on PmIxParam setting.
        /// 속도패턴테이블(설정에서 사용된)에 정해진 인덕스에 속도패턴에서 지정해준 비율로 일정시간동안 절대적(원점 기준)인 목표 위치로 인터폴레이션 방식으로 이동시킵니다. 인터폴레이션 방식이라 함은 직선이동을 말합니다. Disable 동작을 원하는 경우에는 Reset 옵션을 선택하고 지정된 타임동안 Disable 동작하며, “Non blocking Function”입니다 (PmIxSettlingFeedRate 참조).</summary>
        /// <param name="mapIndex">Index of interpolation control azis(0~3)</param>
        /// <param name="positionList">Distance List while motion. [unit(pulse)]</param>
        /// <param name="errorCode">Error Code</param>
        public override bool IxLineToStart(int mapIndex, double[] positionList, ref int errorCode)
        {
            try
            {
                // Reuses the same field as the relative line move, so it holds whichever line
                // command ran last.
                ixDist = String.Join(",", positionList);
                errorCode = SafeNativeMethods.PmIxLineToStart(devInfo.ID, nodeID, mapIndex, positionList);
                Log.Add(new LogInfo(mapIndex.ToString(), "PmIxLineToStart", $"deviceIndex = {devInfo.ID}. nodeID = {nodeID}. posList = {ixDist}", errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), nameof(IxLineToStart), ex));
            }
            return errorCode == 0;
        }
        #endregion
        #region Circular Interpolation
        /// <summary>Blocking arc interpolation is not supported by this module.</summary>
        public override bool IxArcA(int mapIndex, double XCentOffset, double YCentOffset, double endAngle, ref int errorCode)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// A-method arc interpolation motion. It moves from the current position at the pattern speed and pattern-to-speed rates specified in the speed pattern table to the relative end angle as the relative starting angle from the current position in speed pattern table.
        /// 속도패턴테이블(설정에서 사용된)에 정해진 인덕스에 속도패턴에서 지정해준 비율로 일정시간동안 현재 위치를 기준으로 지정된 각도까지 원호 보간 묘션합니다. 이때 지정된 원호를 따라 동작합니다. PmIxSetArcRadDir, PmIxSetSpeedPattern or PmIxSetFeedrate 함수를 참조 하세요.</summary>
        /// <param name="mapIndex">Index of interpolation control azis(0~3)</param>
        /// <param name="XCentOffset">Amount to increase center position to X coordinate relative to current position. [Unit : ]</param>
        /// <param name="YCentOffset">Amount to increase center position to Y coordinate relative to current position. [Unit : ]</param>
        /// <param name="endAngle">It's the end angle. The reference for setting the angle is the positive direction of the x-axis. And the positive rotation direction is the counterclockwise direction. If the settings are valid from 0 to 2pi, set arcDir to CN and 0 to – 2pi.</param>
        /// <param name="errorCode">Error Code</param>
        public override bool IxArcAStart(int mapIndex, double XCentOffset, double YCentOffset, double endAngle, ref int errorCode)
        {
            try
            {
                // The center is given relative to the current position, and the end angle is in
                // radians measured counterclockwise from +X.
                errorCode = SafeNativeMethods.PmIxArcAStart(devInfo.ID, nodeID, mapIndex, XCentOffset, YCentOffset, endAngle);
                Log.Add(new LogInfo(mapIndex.ToString(), "PmIxArcAStart", $"deviceIndex = {devInfo.ID}. nodeID = {nodeID}. XCentOffset = {XCentOffset}. YCentOffset = {YCentOffset}. endAngle = {endAngle}", errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), nameof(IxArcAStart), ex));
            }
            return errorCode == 0;
        }
        /// <summary>Blocking absolute arc interpolation is not supported by this module.</summary>
        public override bool IxArcATo(int mapIndex, double XCentPosition, double YCentPosition, double endAngle, ref int errorCode)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// It moves from the current position at the pattern speed and pattern-to-speed rates specified in the speed pattern table to the end angle around the absolute center position.
        /// 속도패턴테이블(설정에서 사용된)에 정해진 인덕스에 속도패턴에서 지정해준 비율로 일정시간동안 지정된 각도까지 원호 보간 묘션합니다. 이때 지정된 원호를 따라 동작합니다.</summary>
        /// <param name="mapIndex">Index of interpolation control azis(0~3)</param>
        /// <param name="XCentPosition">Distance(absolute position) from origin to center of X coordinate. [Unit : ]</param>
        /// <param name="YCentPosition">Distance(absolute position) to the Y coordinate center from the origin (absolutely). [Unit : ]</param>
        /// <param name="endAngle">It's the end angle. The reference for setting the angle is the positive direction of the x-axis. And the positive rotation direction is the counterclockwise direction. If the settings are valid from 0 to 2pi, set arcDir to CN and 0 to – 2pi.</param>
        /// <param name="errorCode">Error Code</param>
        public override bool IxArcAToStart(int mapIndex, double XCentPosition, double YCentPosition, double endAngle, ref int errorCode)
        {
            try
            {
                // Same as IxArcAStart, except that the center is an absolute position.
                errorCode = SafeNativeMethods.PmIxArcAToStart(devInfo.ID, nodeID, mapIndex, XCentPosition, YCentPosition, endAngle);
                Log.Add(new LogInfo(mapIndex.ToString(), "PmIxArcAToStart", $"deviceIndex = {devInfo.ID}. nodeID = {nodeID}. XCentPosition = {XCentPosition}. YCentPosition = {YCentPosition}. endAngle = {endAngle}", errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), nameof(IxArcAToStart), ex));
            }
            return errorCode == 0;
        }
        /// <summary>Blocking arc interpolation by end point is not supported by this module.</summary>
        public override bool IxArcP(int mapIndex, double XCentOffset, double YCentOffset, double XEndPointDist, double YEndPointDist, int direction, ref int errorCode)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// It moves at the pattern speed and pattern-to-speed rates specified in the speed pattern table as the relative distance from the current position to the end point position and moves along the specified arc. An arc defines a trajectory through three points that are separated, center point, starting point, and end point.
        /// 지정된 방향으로 속도패턴테이블(설정에서 사용된)에 정해진 인덕스에 속도패턴에서 지정해준 비율로 일정시간동안 현재 위치를 기준으로 상대적으로 지정된 목표 위치까지 원호 보간 묘션합니다.</summary>
        /// <param name="mapIndex">Index of interpolation control azis(0~3)</param>
        /// <param name="XCentOffset">Amount to increase center position to X coordinate relative to current position. [Unit : ]</param>
        /// <param name="YCentOffset">Amount to increase center position to Y coordinate relative to current position. [Unit : ]</param>
        /// <param name="XEndPointDist">Amount by which to increase end point relative to x-coordinate. [Unit : ]</param>
        /// <param name="YEndPointDist">Amount by which end point is added to y-coordinate relatively. [Unit : ]</param>
        /// <param name="direction">Direction of rotation of arc. [Clockwise, Counter Clockwise]</param>
        /// <param name="errorCode">Error Code</param>
        public override bool IxArcPStart(int mapIndex, double XCentOffset, double YCentOffset, double XEndPointDist, double YEndPointDist, int direction, ref int errorCode)
        {
            try
            {
                // The end point is relative to the current position. direction selects the
                // rotation sense, which the A variants take from the arc setup instead.
                errorCode = SafeNativeMethods.PmIxArcPStart(devInfo.ID, nodeID, mapIndex, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction);
                Log.Add(new LogInfo(mapIndex.ToString(), "PmIxArcPStart", $"deviceIndex = {devInfo.ID}. nodeID = {nodeID}. XCentOffset = {XCentOffset}. YCentOffset = {YCentOffset}. XEndPointDist = {XEndPointDist}. YEndPointDist = {YEndPointDist}. direction = {direction}", errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), nameof(IxArcPStart), ex));
            }
            return errorCode == 0;
        }
        /// <summary>Blocking absolute arc interpolation by end point is not supported by this module.</summary>
        public override bool IxArcPTo(int mapIndex, double XCentPositoin, double YCentPosition, double XEndPosition, double YEndPosition, int direction, ref int errorCode)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// It moves by the speed pattern rate or speed pattern value specified in the speed pattern table to the absolute target position from the current position and moves it along the specified arc. An arc defines a trajectory through three points that are separated, center point, starting point, and end point.
        /// 지정된 방향으로 속도패턴테이블(설정에서 사용된)에 정해진 인덕스에 속도패턴에서 지정해준 비율로 일정시간동안 절대적(원점 기준)인 목표 위치로 원호 보간 묘션합니다.</summary>
        /// <param name="mapIndex">Index of interpolation control azis(0~3)</param>
        /// <param name="XCentPositoin">Distance(absolute position) from origin to center of X coordinate. [Unit : ]</param>
        /// <param name="YCentPosition">Distance(absolute position) to the Y coordinate center from the origin (absolutely). [Unit : ]</param>
        /// <param name="XEndPosition">Distance (absolute distance) on the x-coordinate where the end point is. [Unit : ]</param>
        /// <param name="YEndPosition">Distance (absolute distance) on the y coordinate where the end point is. [Unit : ]</param>
        /// <param name="direction">Direction of rotation of arc. [Clockwise, Counter Clockwise]</param>
        /// <param name="errorCode">Error Code</param>
        public override bool IxArcPToStart(int mapIndex, double XCentPositoin, double YCentPosition, double XEndPosition, double YEndPosition, int direction, ref int errorCode)
        {
            try
            {
                // Center and end point are both absolute positions.
                errorCode = SafeNativeMethods.PmIxArcPToStart(devInfo.ID, nodeID, mapIndex, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction);
                Log.Add(new LogInfo(mapIndex.ToString(), "PmIxArcPToStart", $"deviceIndex = {devInfo.ID}. nodeID = {nodeID}. XCentPositoin = {XCentPositoin}. YCentPosition = {YCentPosition}. XEndPosition = {XEndPosition}. YEndPosition = {YEndPosition}. direction = {direction}", errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), nameof(IxArcPToStart), ex));
            }
            return errorCode == 0;
        }
        /// <summary>Blocking three-point arc interpolation is not supported by this module.</summary>
        public override bool IxArc3P(int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// It moves on the trajectory by using three points. It moves at the pattern speed and pattern-to-speed rates specified in the speed pattern table to the relative end angle as the relative starting angle from the current position. See PmIxSetArcRadDir or PmIxSetSpeed-Pattern function for more details on the PmIxParam setting.
        /// 속도패턴테이블(설정에서 사용된)에 정해진 인덕스에 속도패턴에서 지정해준 비율로 일정시간동안 현재 위치를 기준으로 지정된 각도까지 원호 보간 묘션합니다. 이때 지정된 원호를 따라 동작합니다. PmIxSetArcRadDir, PmIxSetSpeed-Pattern or PmIxSetFeedrate 함수를 참조 하세요.</summary>
        /// <param name="mapIndex">Index of interpolation control azis(0~3)</param>
        /// <param name="P2">Two points. (units : mm)</param>
        /// <param name="P3">Three points. (units : mm)</param>
        /// <param name="endAngle">It's the end angle. The reference for setting the angle is the positive direction of the x-axis. And the positive rotation direction is the counterclockwise direction. If the settings are valid from 0 to 2pi, set arcDir to CN and 0 to – 2pi.</param>
        /// <param name="errorCode">Error Code</param>
        public override bool IxArc3PStart(int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode)
        {
            try
            {
                // Only elements 0 and 1 of P2 and P3 are read, as X and Y. Arrays shorter than two
                // elements throw, and the exception is logged. This call passes ID, whereas the
                // other commands pass devInfo.ID.
                errorCode = SafeNativeMethods.PmIxArc3PStart(ID, nodeID, mapIndex, P2[0], P2[1], P3[0], P3[1], endAngle);
                Log.Add(new LogInfo(mapIndex.ToString(), "PmIxArc3PStart", $"deviceIndex = {ID}. nodeID = {nodeID}. P2_X = {P2[0]}. P2_Y = {P2[1]}. P3_X = {P3[0]}. P3_Y = {P3[1]}. endAngle = {endAngle}", errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), nameof(IxArc3PStart), ex));
            }
            return errorCode == 0;
        }
        /// <summary>Blocking absolute three-point arc interpolation is not supported by this module.</summary>
        public override bool IxArc3PTo(int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// It moves on the trajectory by using three points. It moves by the speed pattern rate or speed pattern value specified in the speed pattern table to the absolute target position from the current position. A defines a trajectory through three points that are separated. See PmIxSetArcRadDir or PmIxSetSpeedPattern or PmIxSetFeedrate function for more details on the PmIxParam setting.
        /// 속도패턴테이블(설정에서 사용된)에 정해진 인덕스에 속도패턴에서 지정해준 비율로 일정시간동안 절대적(원점 기준)인 목표 위치로 원호 보간 묘션합니다. PmIxSetArcRadDir, PmIxSetSpeedPattern or PmIxSetFeedrate 함수를 참조 하세요.</summary>
        /// <param name="mapIndex">Index of interpolation control azis(0~3)</param>
        /// <param name="P2">Two points. (units : mm)</param>
        /// <param name="P3">Three points. (units : mm)</param>
        /// <param name="endAngle">It's the end angle. The reference for setting the angle is the positive direction of the x-axis. And the positive rotation direction is the counterclockwise direction. If the settings are valid from 0 to 2pi, set arcDir to CN and 0 to – 2pi.</param>
        /// <param name="errorCode">Error Code</param>
        public override bool IxArc3PToStart(int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode)
        {
            try
            {
                // Uses the same point layout as IxArc3PStart: index 0 is X and index 1 is Y.
                errorCode = SafeNativeMethods.PmIxArc3PToStart(devInfo.ID, nodeID, mapIndex, P2[0], P2[1], P3[0], P3[1], endAngle);
                Log.Add(new LogInfo(mapIndex.ToString(), "PmIxArc3PToStart", $"deviceIndex = {devInfo.ID}. nodeID = {nodeID}. P2_X = {P2[0]}. P2_Y = {P2[1]}. P3_X = {P3[0]}. P3_Y = {P3[1]}. endAngle = {endAngle}", errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), nameof(IxArc3PToStart), ex));
            }
            return errorCode == 0;
        }
        #endregion
        /// <summary>
        /// Returns whether the interpolation operation is still running.
        /// 보간 동작이 끝났는지 확인합니다.</summary>
        /// <param name="mapIndex">Index of interpolation control azis(0~3)</param>
        /// <param name="errorCode">Error Code</param>
        public override bool IxIsBusy(int mapIndex, ref int errorCode)
        {
            // Starts at 0, so if the native call throws, the method reports the map as still busy.
            int isDone = 0;
            try
            {
                errorCode = SafeNativeMethods.PmIxIsDone(devInfo.ID, nodeID, mapIndex, ref isDone);
                // Logged at ALL rather than CMD because this status check is typically polled
                // repeatedly.
                Log.Add(new LogInfo(mapIndex.ToString(), "PmIxIsDone", $"deviceIndex = {devInfo.ID}. nodeID = {nodeID}. isDone = {isDone}", errorCode, LogLevel.ALL));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), nameof(IxIsBusy), ex));
            }
            // A done flag of 0 means the interpolation is still running.
            return isDone == 0;
        }
        /// <summary>
        /// Stops the interpolation operation.
        /// 보간 동작을 정지합니다.</summary>
        /// <param name="mapIndex">Index of interpolation control azis(0~3)</param>
        /// <param name="isWaitComplete">operation completed ? TRUE(Yes) or FALSE(No)</param>
        /// <param name="errorCode">Error Code</param>
        public override bool IxStop(int mapIndex, int isWaitComplete, ref int errorCode)
        {
            try
            {
                // Only the map index reaches the controller. isWaitComplete is not passed on.
                errorCode = SafeNativeMethods.PmIxStop(devInfo.ID, nodeID, mapIndex);
                Log.Add(new LogInfo(mapIndex.ToString(), "PmIxStop", $"deviceIndex = {devInfo.ID}. nodeID = {nodeID}", errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), nameof(IxStop), ex));
            }
            return errorCode == 0;
        }
        /// <summary>
        /// Stops the interpolation operation immediately(Emergency Stop).
        /// 보간 동작을 즉시(Emergency Stop) 정지합니다.</summary>
        /// <param name="mapIndex">Index of interpolation control azis(0~3)</param>
        /// <param name="errorCode">Error Code</param>
        public override bool IxStopEmg(int mapIndex, ref int errorCode)
        {
            try
            {
                // Immediate stop for every axis bound to mapIndex.
                errorCode = SafeNativeMethods.PmIxStopEmg(devInfo.ID, nodeID, mapIndex);
                Log.Add(new LogInfo(mapIndex.ToString(), "PmIxStopEmg", $"deviceIndex = {devInfo.ID}. nodeID = {nodeID}", errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), nameof(IxStopEmg), ex));
            }
            return errorCode == 0;
        }
        /// <summary>
        /// Returns the speed pattern table value for the interpolation control axis.
        /// 보간 제어축을 위한 속도패턴 테이블 값을 반환합니다.</summary>
        /// <param name="mapIndex">Index of interpolation control azis(0~3)</param>
        /// <param name="isVectorSpeed">Using Method. [Axis specific speed : 0 , Vector speed : 1]</param>
        /// <param name="speedMode">Speed pattern table size. [Max 16, Min 4].</param>
        /// <param name="workSpeed">Working speed of the operation in the speed pattern.</param>
        /// <param name="accel">Acceleration for the operation in the speed pattern.</param>
        /// <param name="decel">Deceleration for the operation in the speed pattern.</param>
        /// <param name="init">Initial Speed</param>
        /// <param name="end">End Speed</param>
        /// <param name="errorCode">Error Code</param>
        public override bool IxGetSpeedPattern(int mapIndex, ref int isVectorSpeed, ref int speedMode, ref double workSpeed, ref double accel, ref double decel, ref double init, ref double end, ref int errorCode)
        {
            try
            {
                // Only the five values the controller returns are filled. The init and end
                // arguments keep whatever the caller passed in.
                errorCode = SafeNativeMethods.PmIxGetSpeedPattern(ID, nodeID, mapIndex, ref isVectorSpeed, ref speedMode, ref workSpeed, ref accel, ref decel);
                Log.Add(new LogInfo(mapIndex.ToString(), "PmIxGetSpeedPattern", $"deviceIndex = {ID}. nodeID = {nodeID}. isVectorSpeed = {isVectorSpeed}. speedMode = {speedMode}. workSpeed = {workSpeed}. accel = {accel}. decel = {decel}", errorCode, LogLevel.ALL));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), nameof(IxGetSpeedPattern), ex));
            }
            return errorCode == 0;
        }
        /// <summary>
        /// Writes one map's speed pattern to the controller. The init and end arguments are not
        /// sent, so only the vector mode, speed mode, work speed, acceleration and deceleration
        /// take effect.
        /// </summary>
        public override bool IxSetSpeedPattern(int mapIndex, int isVectorSpeed, int speedMode, double workSpeed, double accel, double decel, double init, double end, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.PmIxSetSpeedPattern(ID, nodeID, mapIndex, isVectorSpeed, speedMode, workSpeed, accel, decel);
                Log.Add(new LogInfo(mapIndex.ToString(), "PmIxGetSpeedPattern", $"deviceIndex = {ID}. nodeID = {nodeID}. isVectorSpeed = {isVectorSpeed}. speedMode = {speedMode}. workSpeed = {workSpeed}. accel = {accel}. decel = {decel}", errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), nameof(IxSetSpeedPattern), ex));
            }
            return errorCode == 0;
        }
        /// <summary>
        /// Returns the speed pattern table value for the interpolation control axis.
        /// 보간 제어축을 위한 속도패턴 테이블 값을 반환합니다.</summary>
        /// <param name="mapIndex">Index of interpolation control azis(0~3)</param>
        public override bool IxGetSpeedPattern(int mapIndex)
        {
            try
            {
                // Fills the cached IxSpeed entry for this map directly through ref. A mapIndex
                // outside IxSpeed throws IndexOutOfRangeException, which is caught and logged, and
                // the entry is left unchanged.
                errorCode = SafeNativeMethods.PmIxGetSpeedPattern(ID, nodeID, mapIndex, ref IxSpeed[mapIndex].isVectorSpeed,  ref IxSpeed[mapIndex].speedMode, ref IxSpeed[mapIndex].workSpeed, ref IxSpeed[mapIndex].accel, ref IxSpeed[mapIndex].decel);
                Log.Add(new LogInfo(mapIndex.ToString(), "PmIxGetSpeedPattern", $"deviceIndex = {ID}. nodeID = {nodeID}. isVectorSpeed = {IxSpeed[mapIndex].isVectorSpeed}. speedMode = {IxSpeed[mapIndex].speedMode}. workSpeed = {IxSpeed[mapIndex].workSpeed}. accel = {IxSpeed[mapIndex].accel}. decel = {IxSpeed[mapIndex].decel}", errorCode, LogLevel.ALL));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), nameof(IxGetSpeedPattern), ex));
            }
            return errorCode == 0;
        }
        /// <summary>
        /// Pushes the cached IxSpeed entry for mapIndex to the controller. Edit that entry before
        /// calling, because this overload takes no values of its own.
        /// </summary>
        public override bool IxSetSpeedPattern(int mapIndex)
        {
            try
            {
                // Sends the cached values as they stand. Any IxSpeed entry never read or set still
                // holds its default field values.
                errorCode = SafeNativeMethods.PmIxSetSpeedPattern(ID, nodeID, mapIndex, IxSpeed[mapIndex].isVectorSpeed, IxSpeed[mapIndex].speedMode, IxSpeed[mapIndex].workSpeed, IxSpeed[mapIndex].accel, IxSpeed[mapIndex].decel);
                Log.Add(new LogInfo(mapIndex.ToString(), "PmIxGetSpeedPattern", $"deviceIndex = {ID}. nodeID = {nodeID}. isVectorSpeed = {IxSpeed[mapIndex].isVectorSpeed}. speedMode = {IxSpeed[mapIndex].speedMode}. workSpeed = {IxSpeed[mapIndex].workSpeed}. accel = {IxSpeed[mapIndex].accel}. decel = {IxSpeed[mapIndex].decel}", errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), nameof(IxSetSpeedPattern), ex));
            }
            return errorCode == 0;
        }
        #endregion
    }
}
