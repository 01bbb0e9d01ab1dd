using System;
using System.Collections.Generic;
using System.Linq;

using ElvaVia.MLink3;

namespace ElvaVia
{
    /// <summary>
    /// Work Motion을 통해 MLink 보드 하나를 관리하는 객체
    /// </summary>
	public class Info_Mot_MLink3_Pulse : Info_Mot
    {
        /// <summary>
        /// <paramref name="info"/>에 정보가 주어진 신규 Work Motion을 생성한다.
        /// </summary>
        /// <param name="info">신규 Work Motion에 부여될 기본정보</param>
        /// <param name="axisCount">Work Motion을 구성하는 축 수(보드의 모든 축을 구성하는 것이 아님에 주의)</param>
        /// <param name="axisOffset">보드내 첫 번째 축의 축번호(오프셋)</param>
        /// <param name="name">신규 Work Motion의 이름</param>
        /// <param name="nodeID">보드 번호</param>
		public Info_Mot_MLink3_Pulse(Info_Dev info, int axisCount, int axisOffset, string name, int nodeID) : base(info, axisCount, axisOffset, name, nodeID)
		{
            // nodeID is stored before the loop because every axis info built below copies
            // this.nodeID.
            this.nodeID = nodeID;

            // Work Motion을 구성하는 AxesInfo 생성 및 AxesIndex 생성
            for (int i = 0; i < this.axisCount; i++)
			{
				// axisIndex is the position within this Work Motion, while axisID is the actual
				// board axis number. The two differ by axisOffset.
				this.axisList.Add(new Info_Axis_MLink3_Pulse(this, new AInfo() { axisIndex = i, nodeID = this.nodeID, axisID = i + axisOffset, axisOffset = axisOffset }));
                // Bit (i + axisOffset) is set for each axis of this Work Motion. Example:
                // axisCount 3 and axisOffset 4 give 16 + 32 + 64 = 112. Because the bits are
                // added, the mask is only correct while no bit is already set and offset plus
                // count stays below 31.
                this.MonitorAxis.prvAxisMask += 1 << (i + axisOffset);
                // This maps the board axis number back to its index in axisList. Dictionary.Add
                // throws on a duplicate key, so each axis number may be registered only once per
                // object.
                axisToIndex.Add(i + axisOffset, i);
			}
		}
		
        /// <summary>
        /// MxMoveStart 명령을 PmMxMoveStart 명령으로 변환해 실행. <br />
        /// 실행 전 프로그램 내부에 정의된 intPropMxMoveStart, xIntPropMxMoveStart, currPropMxMoveStart, xCurrPropMxMoveStart를 참조하여 
        /// 모터의 이동방법, 속도 프로파일을 지정.
        /// </summary>
        /// <param name="numAxes">이동을 수행할 축 수</param>
        /// <param name="axesList">이동을 수행할 축의 실제 번호 배열</param>
        /// <param name="distList">각 축별 이동 거리</param>
        /// <returns>명령 수행 성공 여부</returns>
        public override bool MxMoveStart(int numAxes, int[] axesList, double[] distList)
        {
            try{
                // GetMapInfo turns the actual axis numbers into the axis mask passed to the
                // driver. distList goes to the driver in the caller's order, so it must line up
                // with axesList.
                int axisMask = GetMapInfo(numAxes, axesList, distList);

                // errorCode is a field, not a local. If GetMapInfo throws, the driver is not
                // called and the method returns false.
                errorCode       = SafeNativeMethods.PmMxMoveStart(devInfo.ID, this.nodeID, numAxes, axisMask, distList);
                Log.Add(new LogInfo(devInfo.Name, "PmMxMoveStart", string.Format("deviceIndex = {0}. nodeID = {1} numAxes = {2}. axisMask = {3}. distList = {4}", devInfo.ID, nodeID, numAxes, axisMask, mxParamList), errorCode, LogLevel.CMD));
            }
            catch (Exception e) { Log.Add(new LogInfo(this.Name, "MxMoveStart", e)); return false; }

            // Success means only that the driver accepted the start command, not that the move has
            // finished. Use MxIsBusy to wait for completion.
            return errorCode == 0;
        }

        /// <summary>
        /// MxMoveToStart 명령을 PmMxMoveToStart 명령으로 변환해 실행. <br />
        /// 실행 전 프로그램 내부에 정의된 intPropMxMoveToStart, xIntPropMxMoveToStart, currPropMxMoveToStart, xCurrPropMxMoveToStart를 참조하여 
        /// 모터의 이동방법, 속도 프로파일을 지정.
        /// </summary>
        /// <param name="numAxes">이동을 수행할 축 수</param>
        /// <param name="axesList">이동을 수행할 축의 실제 번호 배열</param>
        /// <param name="posList">각 축별 이동 좌표</param>
        /// <returns>명령 수행 성공 여부</returns>
        public override bool MxMoveToStart(int numAxes, int[] axesList, double[] posList)
        {
            try
            {
                int axisMask = GetMapInfo(numAxes, axesList, posList);

                // Positions are absolute coordinates, unlike the distances passed to MxMoveStart.
                // They are sent in the order of axesList.
                errorCode       = SafeNativeMethods.PmMxMoveToStart(devInfo.ID, this.nodeID, numAxes, axisMask, posList);
                Log.Add(new LogInfo(devInfo.Name, "PmMxMoveToStart", string.Format("deviceIndex = {0}. nodeID = {1} numAxes = {2}. axisMask = {3}. posList = {4}", devInfo.ID, nodeID, numAxes, axisMask, mxParamList), errorCode, LogLevel.CMD));
            }
            catch (Exception e) { Log.Add(new LogInfo(this.Name, "MxMoveToStart", e)); return false; }

            // As with MxMoveStart, an exception returns false.
            return errorCode == 0;
        }

        /// <summary>
        /// MxVMoveStart 명령을 PmMxVMoveStart 명령으로 변환해 실행. <br />
        /// 실행 전 프로그램 내부에 정의된 xPropMxVMoveStart, xCurrPropMxVMoveStart를 참조하여 
        /// 모터의 이동방법, 속도 프로파일을 지정.
        /// </summary>
        /// <param name="numAxes">이동을 수행할 축 수</param>
        /// <param name="axesList">이동을 수행할 축의 실제 번호 배열</param>
        /// <param name="dirList">각 축별 이동 방향</param>
        /// <returns>명령 수행 성공 여부</returns>
        public override bool MxVMoveStart(int numAxes, int[] axesList, int[] dirList)
        {
            try
            {
                int axisMask        = GetMapInfo(numAxes, axesList, dirList);
                int dirMask         = GetDirMask(numAxes, axesList, dirList);
                errorCode           = SafeNativeMethods.PmMxVMoveStart(devInfo.ID, this.nodeID, numAxes, axisMask, dirMask);
                Log.Add(new LogInfo(devInfo.Name, "PmMxVMoveStart", string.Format("deviceIndex = {0}. nodeID = {1} numAxes = {2}. axisMask = {3}. dirMask = {4}", devInfo.ID, nodeID, numAxes, axisMask, mxParamList), errorCode, LogLevel.CMD));
            }
            catch (Exception e) { Log.Add(new LogInfo(this.Name, "MxVMoveStart", e)); return false; }

            return errorCode == 0;
        }

        /// <summary>
        /// 지정된 축에 MxStop 명령을 PmMxStop 명령으로 변환해 실행 
        /// </summary>
        /// <param name="numAxes">이동을 수행할 축 수</param>
        /// <param name="axesList">정지할 축의 실제 번호 배열</param>
        /// <returns>명령 수행 성공 여부</returns>
        public override bool MxStop(int numAxes, int[] axesList)
        {
            try
            {
                // GetMapMask builds the mask from axesList alone. numAxes is passed to the driver
                // separately and should match the length of axesList.
                int axisMask = GetMapMask(axesList);

                // isWaitCompt is a field, so whether the stop waits for completion is decided by
                // the object's state and not by the caller.
                errorCode = SafeNativeMethods.PmMxStop(devInfo.ID, this.nodeID, numAxes, axisMask, isWaitCompt);
                Log.Add(new LogInfo(devInfo.Name, "PmMxStop", string.Format("deviceIndex = {0}. nodeID = {1} numAxes = {2}. axisMask = {3}. isWaitComplete = {4}", devInfo.ID, nodeID, numAxes, axisMask, isWaitCompt), errorCode, LogLevel.CMD));
            }
            catch (Exception e) { Log.Add(new LogInfo(this.Name, "MxStop", e)); }

            return errorCode == 0;
        }

        /// <summary>
        /// 지정된 축에 MxStopEmg 명령을 PmMxStopEmg 명령으로 변환해 실행 
        /// </summary>
        /// <param name="numAxes">이동을 수행할 축 수</param>
        /// <param name="axesList">정지할 축의 실제 번호 배열</param>
        /// <returns>명령 수행 성공 여부</returns>
        public override bool MxStopEmg(int numAxes, int[] axesList)
        {
            try
            {
                int axisMask = GetMapMask(axesList);

                // The emergency stop takes no wait flag, unlike MxStop.
                errorCode = SafeNativeMethods.PmMxStopEmg(devInfo.ID, this.nodeID, numAxes, axisMask);
                Log.Add(new LogInfo(devInfo.Name, "PmMxStopEmg", string.Format("deviceIndex = {0}. nodeID = {1} numAxes = {2}. axisMask = {3}", devInfo.ID, nodeID, numAxes, axisMask), errorCode, LogLevel.CMD));
            }
            catch (Exception e) { Log.Add(new LogInfo(this.Name, "MxStopEmg", e)); }

            return errorCode == 0;
        }

        /// <summary>
        /// 지정된 축의 상태 확인 
        /// </summary>
        /// <param name="numAxes">확인할 축 수</param>
        /// <param name="axesList">확인할 축의 실제 번호 배열</param>
        /// <returns>구동이 완료되지 않은 축이 있을 경우 true, 그 외는 false</returns>
        public override bool MxIsBusy(int numAxes, int[] axesList)
        {
            try
            {
                // The same mask construction is used for stop and status, so the axes given here
                // must be those used to start the move.
                int axisMask = GetMapMask(axesList);

                errorCode = SafeNativeMethods.PmMxIsDone(devInfo.ID, this.nodeID, numAxes, axisMask, ref mxIsDone);
                Log.Add(new LogInfo(devInfo.Name, "PmMxIsDone", string.Format("deviceIndex = {0}. nodeID = {1} numAxes = {2}. axisMask = {3}, isDone = {4}", devInfo.ID, nodeID, numAxes, axisMask, mxIsDone), errorCode, LogLevel.CMD));
            }
            catch (Exception e) { Log.Add(new LogInfo(this.Name, "MxIsDone", e)); }

            // The result depends only on mxIsDone, not on errorCode. If the driver call fails or
            // throws, the value left in mxIsDone by an earlier call decides whether the axes count
            // as busy.
            return mxIsDone == 0;
        }

        /// <summary>
        /// IxMap 명령 해석, 실행
        /// </summary>
        public override bool IxMapAxes(int mapIndex, int mapMask, int ixMode, ref int errorCode)
        {
            try
            {
                // ixAxes 갱신(비트마스킹을 숫자로 변경)
                List<int> axisList = new List<int>();
                // Only bits 0 to AxisCount-1 of mapMask are listed. Bits are read from 0, not from
                // the axis offset, so higher bits appear in the mask but not in ixAxes. ixAxes is
                // used only for logging, and the full mapMask is what goes to the driver.
                for (int i = 0; i < AxisCount; ++i)
                    if ((mapMask >> i & 0x1) == 1) axisList.Add(i);
                // The result is a comma-separated list of bit positions, e.g. mapMask 5 gives
                // "0,2". An empty mask gives an empty string.
                ixAxes = string.Join(",", axisList);

                // mapMask goes to the driver unchanged. ixMode is not used in this call.
                errorCode        = SafeNativeMethods.PmIxMapAxes(devInfo.ID, this.nodeID, mapIndex, mapMask);
                Log.Add(new LogInfo(mapIndex.ToString(), "PmIxMapAxes", string.Format("deviceIndex = {0}. nodeID = {1}. mapMask = {2} ({3}).", devInfo.ID, nodeID, mapMask, ixAxes), errorCode, LogLevel.CMD));
            }
            catch (Exception e) { Log.Add(new LogInfo(mapIndex.ToString(), "IxMapAxes", e)); }

            return errorCode == 0;
        }

        /// <summary>
        /// IxUnMap 명령 해석, 실행
        /// </summary>
        public override bool IxUnMapAxes(int mapIndex, ref int errorCode)
        {
            try
            {
                // Unmapping only frees mapIndex on the board. IxSpeed[mapIndex] and ixAxes are
                // left unchanged.
                errorCode        = SafeNativeMethods.PmIxUnMapAxes(devInfo.ID, this.nodeID, mapIndex);
                Log.Add(new LogInfo(mapIndex.ToString(), "PmIxUnMapAxes", string.Format("deviceIndex = {0}. nodeID = {1}. mapIndex = {2}", devInfo.ID, nodeID, mapIndex), errorCode, LogLevel.CMD));
            }
            catch (Exception e) { Log.Add(new LogInfo(mapIndex.ToString(), "cemIxUnMap", e)); }

            return errorCode == 0;
        }

        /// <summary>
        /// IxLine 명령 해석, 실행(현재는 지원 안 함)
        /// </summary>
        public override bool IxLine(int mapIndex, double[] distList, ref int errorCode)
        {
            // Unsupported command(exception)
            throw new NotSupportedException();
        }

        /// <summary>
        /// IxLineStart 명령 해석, 실행
        /// </summary>
        public override bool IxLineStart(int mapIndex, double[] distList, ref int errorCode)
        {
            try
            {
                // ixDist is a field overwritten by each line command and then used in the log
                // message. It is built before the driver call, so it holds the values even when
                // the call fails.
                ixDist           = string.Join(",", distList);
                errorCode        = SafeNativeMethods.PmIxLineStart(devInfo.ID, this.nodeID, mapIndex, distList);
                Log.Add(new LogInfo(mapIndex.ToString(), "PmIxLineStart", string.Format("deviceIndex = {0}. nodeID = {1}. distList = {2}", devInfo.ID, nodeID, ixDist), errorCode, LogLevel.CMD));
            }
            catch (Exception e) { Log.Add(new LogInfo(mapIndex.ToString(), "IxLineStart", e)); }

            return errorCode == 0;
        }

        /// <summary>
        /// IxLineTo 명령 해석, 실행(현재는 지원 안 함)
        /// </summary>
        public override bool IxLineTo(int mapIndex, double[] positionList, ref int errorCode)
        {
            // Unsupported command(exception)
            throw new NotSupportedException();
        }

        /// <summary>
        /// IxLineToStart 명령 해석, 실행
        /// </summary>
        public override bool IxLineToStart(int mapIndex, double[] positionList, ref int errorCode)
        {
            try
            {
                // The absolute positions are stored in ixDist, the same field used for relative
                // distances.
                ixDist           = string.Join(",", positionList);
                errorCode        = SafeNativeMethods.PmIxLineToStart(devInfo.ID, this.nodeID, mapIndex, positionList);
                Log.Add(new LogInfo(mapIndex.ToString(), "PmIxLineToStart", string.Format("deviceIndex = {0}. nodeID = {1}. posList = {2}", devInfo.ID, nodeID, ixDist), errorCode, LogLevel.CMD));
            }
            catch (Exception e) { Log.Add(new LogInfo(mapIndex.ToString(), "IxLineToStart", e)); }

            return errorCode == 0;
        }

        /// <summary>
        /// IxArcA 명령 해석, 실행(현재는 지원 안 함)
        /// </summary>
        public override bool IxArcA(int mapIndex, double XCentOffset, double YCentOffset, double endAngle, ref int errorCode)
        {
            // Unsupported command(exception)
            throw new NotSupportedException();
        }

        /// <summary>
        /// IxArcAStart 명령 해석, 실행
        /// </summary>
        public override bool IxArcAStart(int mapIndex, double XCentOffset, double YCentOffset, double endAngle, ref int errorCode)
        {
            try
            {
                errorCode        = SafeNativeMethods.PmIxArcAStart(devInfo.ID, this.nodeID, mapIndex, XCentOffset, YCentOffset, endAngle);
                Log.Add(new LogInfo(mapIndex.ToString(), "PmIxArcAStart", string.Format("deviceIndex = {0}. nodeID = {1}. XCentOffset = {2}. YCentOffset = {3}. endAngle = {4}", devInfo.ID, nodeID, XCentOffset, YCentOffset, endAngle), errorCode, LogLevel.CMD));
            }
            catch (Exception e) { Log.Add(new LogInfo(mapIndex.ToString(), "IxArcAStart", e)); }

            return errorCode == 0;
        }

        /// <summary>
        /// IxArcATo 명령 해석, 실행(현재는 지원 안 함)
        /// </summary>
        public override bool IxArcATo(int mapIndex, double XCentPosition, double YCentPosition, double endAngle, ref int errorCode)
        {
            // Unsupported command(exception)
            throw new NotSupportedException();
        }

        /// <summary>
        /// IxArcAToStart 명령 해석, 실행
        /// </summary>
        public override bool IxArcAToStart(int mapIndex, double XCentPosition, double YCentPosition, double endAngle, ref int errorCode)
        {
            try
            {
                errorCode        = SafeNativeMethods.PmIxArcAToStart(devInfo.ID, this.nodeID, mapIndex, XCentPosition, YCentPosition, endAngle);
                Log.Add(new LogInfo(mapIndex.ToString(), "PmIxArcAToStart", string.Format("deviceIndex = {0}. nodeID = {1}. XCentPosition = {2}. YCentPosition = {3}. endAngle = {4}", devInfo.ID, nodeID, XCentPosition, YCentPosition, endAngle), errorCode, LogLevel.CMD));
            }
            catch (Exception e) { Log.Add(new LogInfo(mapIndex.ToString(), "IxArcAToStart", e)); }

            return errorCode == 0;
        }

        /// <summary>
        /// IxArcP 명령 해석, 실행(현재는 지원 안 함)
        /// </summary>
        public override bool IxArcP(int mapIndex, double XCentOffset, double YCentOffset, double XEndPointDist, double YEndPointDist, int direction, ref int errorCode)
        {
            // Unsupported command(exception)
            throw new NotSupportedException();
        }

        /// <summary>
        /// IxArcPStart 명령 해석, 실행
        /// </summary>
        public override bool IxArcPStart(int mapIndex, double XCentOffset, double YCentOffset, double XEndPointDist, double YEndPointDist, int direction, ref int errorCode)
        {
            try
            {
                errorCode        = SafeNativeMethods.PmIxArcPStart(devInfo.ID, this.nodeID, mapIndex, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction);
                Log.Add(new LogInfo(mapIndex.ToString(), "PmIxArcPStart", string.Format("deviceIndex = {0}. nodeID = {1}. XCentOffset = {2}. YCentOffset = {3}. XEndPointDist = {4}. YEndPointDist = {5}. direction = {6}", devInfo.ID, nodeID, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction), errorCode, LogLevel.CMD));
            }
            catch (Exception e) { Log.Add(new LogInfo(mapIndex.ToString(), "IxArcPStart", e)); }

            return errorCode == 0;
        }

        /// <summary>
        /// IxArcPTo 명령 해석, 실행(현재는 지원 안 함)
        /// </summary>
        public override bool IxArcPTo(int mapIndex, double XCentPositoin, double YCentPosition, double XEndPosition, double YEndPosition, int direction, ref int errorCode)
        {
            // Unsupported command(exception)
            throw new NotSupportedException();
        }

        /// <summary>
        /// IxArcPToStart 명령 해석, 실행
        /// </summary>
        public override bool IxArcPToStart(int mapIndex, double XCentPositoin, double YCentPosition, double XEndPosition, double YEndPosition, int direction, ref int errorCode)
        {
            try
            {
                errorCode        = SafeNativeMethods.PmIxArcPToStart(devInfo.ID, this.nodeID, mapIndex, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction);
                Log.Add(new LogInfo(mapIndex.ToString(), "PmIxArcPToStart", string.Format("deviceIndex = {0}. nodeID = {1}. XCentPositoin = {2}. YCentPosition = {3}. XEndPosition = {4}. YEndPosition = {5}. direction = {6}", devInfo.ID, nodeID, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction), errorCode, LogLevel.CMD));
            }
            catch (Exception e) { Log.Add(new LogInfo(mapIndex.ToString(), "IxArcPToStart", e)); }

            return errorCode == 0;
        }

        /// <summary>
        /// IxArc3P 명령 해석, 실행(현재는 지원 안 함)
        /// </summary>
        public override bool IxArc3P(int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode)
        {
            // Unsupported command(exception)
            throw new NotSupportedException();
        }

        /// <summary>
        /// IxArc3PStart 명령 해석, 실행
        /// </summary>
        public override bool IxArc3PStart(int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode)
        {
            try
            {
                // The device is taken from this.ID here, while most other calls use devInfo.ID. P2
                // and P3 need at least two elements each (X, Y); shorter arrays throw
                // IndexOutOfRange, which is caught and logged, leaving errorCode unchanged.
                errorCode        = SafeNativeMethods.PmIxArc3PStart(this.ID, this.nodeID, mapIndex, P2[0], P2[1], P3[0], P3[1], endAngle);
                Log.Add(new LogInfo(mapIndex.ToString(), "PmIxArc3PStart", string.Format("deviceIndex = {0}. nodeID = {1}. P2_X = {2}. P2_Y = {3}. P3_X = {4}. P3_Y = {5}. endAngle = {6}", this.ID, nodeID, P2[0], P2[1], P3[0], P3[1], endAngle), errorCode, LogLevel.CMD));
            }
            catch (Exception e) { Log.Add(new LogInfo(mapIndex.ToString(), "IxArc3PStart", e)); }

            return errorCode == 0;
        }

        /// <summary>
        /// IxArc3PTo 명령 해석, 실행(현재는 지원 안 함)
        /// </summary>
        public override bool IxArc3PTo(int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode)
        {
            // Unsupported command(exception)
            throw new NotSupportedException();
        }

        /// <summary>
        /// IxArc3PToStart 명령 해석, 실행
        /// </summary>
        public override bool IxArc3PToStart(int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode)
        {
            try
            {
                // P2 and P3 must each hold at least X and Y. Any elements after index 1 are
                // ignored.
                errorCode        = SafeNativeMethods.PmIxArc3PToStart(devInfo.ID, this.nodeID, mapIndex, P2[0], P2[1], P3[0], P3[1], endAngle);
                Log.Add(new LogInfo(mapIndex.ToString(), "PmIxArc3PToStart", string.Format("deviceIndex = {0}. nodeID = {1}. P2_X = {2}. P2_Y = {3}. P3_X = {4}. P3_Y = {5}. endAngle = {6}", devInfo.ID, nodeID, P2[0], P2[1], P3[0], P3[1], endAngle), errorCode, LogLevel.CMD));
            }
            catch (Exception e) { Log.Add(new LogInfo(mapIndex.ToString(), "IxArc3PToStart", e)); }

            return errorCode == 0;
        }

        /// <summary>
        /// IxIsBusy 명령 해석, 실행
        /// </summary>
        public override bool IxIsBusy(int mapIndex, ref int errorCode)
        {
            int isDone = 0;
            try
            {
                errorCode        = SafeNativeMethods.PmIxIsDone(devInfo.ID, this.nodeID, mapIndex, ref isDone);
                // This is logged at ALL rather than CMD because it is a status poll that may be
                // called repeatedly while waiting.
                Log.Add(new LogInfo(mapIndex.ToString(), "PmIxIsDone", string.Format("deviceIndex = {0}. nodeID = {1}. isDone = {2}", devInfo.ID, nodeID, isDone), errorCode, LogLevel.ALL));
            }
            catch (Exception e) { Log.Add(new LogInfo(mapIndex.ToString(), "IxIsBusy", e)); }

            // isDone starts at 0 and is read even when the call fails or throws, so an error is
            // reported as busy (true). A caller cannot tell "still moving" apart from "query
            // failed" without checking errorCode.
            return isDone == 0;
        }

        /// <summary>
        /// IxStop 명령 해석, 실행
        /// </summary>
        public override bool IxStop(int mapIndex, int isWaitComplete, ref int errorCode)
        {
            try
            {
                // Only mapIndex goes to the driver. isWaitComplete is accepted for the interface
                // but not used.
                errorCode        = SafeNativeMethods.PmIxStop(devInfo.ID, this.nodeID, mapIndex);
                Log.Add(new LogInfo(mapIndex.ToString(), "PmIxStop", string.Format("deviceIndex = {0}. nodeID = {1}", devInfo.ID, nodeID), errorCode, LogLevel.CMD));
            }
            catch (Exception e) { Log.Add(new LogInfo(mapIndex.ToString(), "IxStop", e)); }

            return errorCode == 0;
        }

        /// <summary>
        /// IxStopEmg 명령 해석, 실행
        /// </summary>
        public override bool IxStopEmg(int mapIndex, ref int errorCode)
        {
            try
            {
                errorCode        = SafeNativeMethods.PmIxStopEmg(devInfo.ID, this.nodeID, mapIndex);
                Log.Add(new LogInfo(mapIndex.ToString(), "PmIxStopEmg", string.Format("deviceIndex = {0}. nodeID = {1}", devInfo.ID, nodeID), errorCode, LogLevel.CMD));
            }
            catch (Exception e) { Log.Add(new LogInfo(mapIndex.ToString(), "IxStopEmg", e)); }

            return errorCode == 0;
        }

        /// <summary>
        /// IxGetSpeedPattern 명령 해석(MLink 호환 방식), 가져옴
        /// </summary>
        public override bool IxGetSpeedPattern(int mapIndex, ref int isVectorSpeed, ref int speedMode, ref double workSpeed, ref double accel, ref double decel, ref double init, ref double end, ref int errorCode)
        {
            try
            {
                // init and end are not read or written by the driver call. They come back to the
                // caller exactly as passed in.
                errorCode        = SafeNativeMethods.PmIxGetSpeedPattern(this.ID, this.nodeID, mapIndex, ref isVectorSpeed, ref speedMode, ref workSpeed, ref accel, ref decel);
                Log.Add(new LogInfo(mapIndex.ToString(), "PmIxGetSpeedPattern", string.Format("deviceIndex = {0}. nodeID = {1}. isVectorSpeed = {2}. speedMode = {3}. workSpeed = {4}. accel = {5}. decel = {6}", this.ID, nodeID, isVectorSpeed, speedMode, workSpeed, accel, decel), errorCode, LogLevel.ALL));
            }
            catch (Exception e) { Log.Add(new LogInfo(mapIndex.ToString(), "IxGetSpeedPattern", e)); }

            return errorCode == 0;
        }

        /// <summary>
        /// IxSetSpeedPattern 명령 해석(MLink 호환 방식), 설정
        /// </summary>
        public override bool IxSetSpeedPattern(int mapIndex, int isVectorSpeed, int speedMode, double workSpeed, double accel, double decel, double init, double end, ref int errorCode)
        {
            try
            {
                // init and end are accepted but not sent to the board.
                errorCode        = SafeNativeMethods.PmIxSetSpeedPattern(this.ID, this.nodeID, mapIndex, isVectorSpeed, speedMode, workSpeed, accel, decel);
                Log.Add(new LogInfo(mapIndex.ToString(), "PmIxGetSpeedPattern", string.Format("deviceIndex = {0}. nodeID = {1}. isVectorSpeed = {2}. speedMode = {3}. workSpeed = {4}. accel = {5}. decel = {6}", this.ID, nodeID, isVectorSpeed, speedMode, workSpeed, accel, decel), errorCode, LogLevel.CMD));
            }
            catch (Exception e) { Log.Add(new LogInfo(mapIndex.ToString(), "IxSetSpeedPattern", e)); }

            return errorCode == 0;
        }

        /// <summary>
        /// IxGetSpeedPattern 명령 해석(MLink 호환 방식), 설정된 값 가져옴
        /// </summary>
        public override bool IxGetSpeedPattern(int mapIndex)
        {
            // Driver errors are returned through errorCode. Only exceptions such as a bad mapIndex
            // are caught and logged here.
            try // 실패했을 때 예외처리 해줌
            {
                // The values are written straight into IxSpeed[mapIndex]. mapIndex must be inside
                // IxSpeed's range, otherwise the exception is caught and logged and errorCode
                // keeps its previous value.
                errorCode        = SafeNativeMethods.PmIxGetSpeedPattern(this.ID, this.nodeID, mapIndex, ref IxSpeed[mapIndex].isVectorSpeed, ref IxSpeed[mapIndex].speedMode, ref IxSpeed[mapIndex].workSpeed, ref IxSpeed[mapIndex].accel, ref IxSpeed[mapIndex].decel);
                Log.Add(new LogInfo(mapIndex.ToString(), "PmIxGetSpeedPattern", string.Format("deviceIndex = {0}. nodeID = {1}. isVectorSpeed = {2}. speedMode = {3}. workSpeed = {4}. accel = {5}. decel = {6}", this.ID, nodeID, IxSpeed[mapIndex].isVectorSpeed, IxSpeed[mapIndex].speedMode, IxSpeed[mapIndex].workSpeed, IxSpeed[mapIndex].accel, IxSpeed[mapIndex].decel), errorCode, LogLevel.ALL));
            }
            catch (Exception e) { Log.Add(new LogInfo(mapIndex.ToString(), "IxGetSpeedPattern", e)); }

            return errorCode == 0;
        }

        /// <summary>
        /// IxSetSpeedPattern 명령 해석(MLink 호환 방식), 설정되어 있는 값 설정 (IxSpeed[mapIndex]에서 관리 중)
        /// </summary>
        public override bool IxSetSpeedPattern(int mapIndex)
        {
            // An exception here means the board was not updated, and the return value is left from
            // the previous call.
            try // 실패했을 때 예외처리 해줌
            {
                // The cached IxSpeed[mapIndex] is sent as it stands. Fill it in, or read it with
                // IxGetSpeedPattern(mapIndex), before calling this.
                errorCode        = SafeNativeMethods.PmIxSetSpeedPattern(this.ID, this.nodeID, mapIndex, IxSpeed[mapIndex].isVectorSpeed, IxSpeed[mapIndex].speedMode, IxSpeed[mapIndex].workSpeed, IxSpeed[mapIndex].accel, IxSpeed[mapIndex].decel);
                Log.Add(new LogInfo(mapIndex.ToString(), "PmIxGetSpeedPattern", string.Format("deviceIndex = {0}. nodeID = {1}. isVectorSpeed = {2}. speedMode = {3}. workSpeed = {4}. accel = {5}. decel = {6}", this.ID, nodeID, IxSpeed[mapIndex].isVectorSpeed, IxSpeed[mapIndex].speedMode, IxSpeed[mapIndex].workSpeed, IxSpeed[mapIndex].accel, IxSpeed[mapIndex].decel), errorCode, LogLevel.CMD));
            }
            catch (Exception e) { Log.Add(new LogInfo(mapIndex.ToString(), "IxSetSpeedPattern", e)); }

            return errorCode == 0;
        }
    }
}
