/*
 * Builds axis objects for a motion board from the axis bitmask the board reports, then carries out
 * multi-axis and interpolation commands through the SafeNativeMethods wrappers. Multi-axis (Mx)
 * methods first pass their arrays to GetMapInfo or GetMapMask, then call the native function and
 * keep its result in the errorCode field. Interpolation (Ix) methods pass the mapIndex straight
 * through and return the native result through their own ref errorCode parameter. Most methods log
 * each call and return true when the native result is zero. The parameterless speed-pattern
 * overloads instead read and write the IxSpeed entry for the given mapIndex.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ElvaVia.MLink3;

namespace ElvaVia
{
    /// <summary>
    /// Declares no fields of its own; devInfo, axisList, axisToIndex, errorCode, mxIsDone, mioItem,
    /// IxSpeed, ixAxes, ixDist and isBlocking all come from its base classes, so every method here
    /// shares state with the rest of that hierarchy.
    /// </summary>
    public class Info_Mot_MLink3 : Info_Mot
    {
        /// <summary>
        /// Mlink-3 기준 모션 인스턴스 생성자.
        /// </summary>
        /// <param name="info">장비 정보</param>
        /// <param name="axisCount">축 개수</param>
        /// <param name="axisOffset">축 번호 시작</param>
        /// <param name="name">장비 이름</param>
        /// <param name="nodeID">사용 Update Node ID</param>
        public Info_Mot_MLink3(Info_Dev info, int axisCount, int axisOffset = 0, string name = "", int nodeID = 0) : base(info, axisCount, axisOffset, name, nodeID)
        {
            // GnGetAxisMap fills this bitmask, where each set bit is an axis or node the board has.
            // The loop below turns set bits into axes.
            int tempAxisMap = 0;
            // The result code lands in errorCode, but the loop below runs whatever it is. If the
            // map stays 0 and prvAxisMask starts at 0, the condition 0 < 0 fails at once and the
            // instance has no axes.
            errorCode = SafeNativeMethods.GnGetAxisMap(devInfo.ID, ref tempAxisMap);

            // int_i is both the bit position being tested and the hardware axis ID given to the
            // axis built from that bit.
            int int_i = 0;
            // The loop stops once the accumulated mask reaches the board mask or axisCount axes
            // are made, so node bits above the plain axes add none. Clear bits only advance the
            // bit position. For example, a map of 0b1011 gives axis IDs 0, 1 and 3 at list
            // indexes 0, 1 and 2.
            while (MonitorAxis.prvAxisMask < tempAxisMap && axisList.Count < axisCount)
            {
                // Tests only the bit at position int_i. A clear bit makes no axis and takes no
                // slot in axisList.
                if (((tempAxisMap >> int_i) & 0x01) == 0)
                {
                    // The clear-bit branch advances the position itself and skips the shared
                    // increment below, so each pass moves exactly one bit.
                    int_i++;
                    continue;
                }
                else
                {
                    // Adding each used bit makes the mask equal to the board map right after its
                    // highest set bit, and that ends the loop. With a map of 0b0110, the mask
                    // becomes 2 after bit 1 (2 < 6, so the loop goes on) and then 6 after bit 2,
                    // which stops it.
                    MonitorAxis.prvAxisMask += (1 << int_i);
                    // Records hardware axis ID to list position, the reverse of axisList. This
                    // lets later code go from an ID such as 3 back to list slot 2.
                    axisToIndex.Add(int_i, axisList.Count);
                    // axisList.Count is read before the Add, so axisIndex equals the slot the new
                    // axis takes. servoType is the device type cast to the servo enum, so all axes
                    // of one board share it.
                    axisList.Add(new Info_Axis_MLink3(this, new AInfo { axisIndex = axisList.Count, axisID = int_i, servoType = (Item.ServoType)devInfo.DeviceType }));
                }
                // Shared increment for the set-bit branch, so the next pass tests the next higher
                // bit.
                int_i++;
            }
            // A BitArray built from one int holds 32 bits with that constant's binary pattern, bit
            // 0 first.
            mioItem = new BitArray(new int[] { 1905 });
            // Resizing keeps the low bits and drops the rest when the enum has fewer than 32
            // names, or pads with false bits when it has more. The result is one bit per IoST_S
            // name.
            mioItem.Length = Enum.GetNames(typeof(NEMO_Def.SafeNativeMethods.IoST_S)).Length;
        }

        #region MultiAxis
        /// <summary>
        /// Mlink3 보드 기반 \ref MxMoveStart<br/>
        /// 입력된 축 번호를 실제 축 번호로 번환해준다.
        /// </summary>
        public override bool MxMoveStart(int numAxes, int[] axesList, double[] distList)
        {
            // Any exception is logged, not rethrown, and the return value is then false.
            try
            {
                // 다축 intput 번호에 대응하는 실제 동작하는 축 번호로 변환
                GetMapInfo(numAxes, axesList, distList);

                // axesList and distList are array references, so the board receives them exactly
                // as GetMapInfo left them. The result goes into the errorCode field, where it
                // stays until the next command that writes it.
                errorCode = SafeNativeMethods.MxMoveStart(devInfo.ID, numAxes, axesList, distList);
                // Logged at CMD level. The message uses the mxAxesList and mxParamList fields
                // rather than the arrays passed in.
                Log.Add(new LogInfo(devInfo.Name, "MxMoveStart", $"deviceIndex = {devInfo.ID}. numAxes = {numAxes}. axesList = {mxAxesList}. distList = {mxParamList}", errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(Name, "MxMoveStart", e));
                // Unlike MxStop, MxStopEmg and MxIsBusy, this method returns false at once on an
                // exception, so a stale errorCode from an earlier call cannot turn into a true
                // result.
                return false;
            }

            // Zero from the native call is the only success value; any other code gives false.
            return errorCode == 0;
        }

        /// <summary>
        /// Mlink3 보드 기반 \ref MxMoveToStart<br/>
        /// 입력된 축 번호를 실제 축 번호로 번환해준다.
        /// </summary>
        public override bool MxMoveToStart(int numAxes, int[] axesList, double[] posList)
        {
            // Same flow as MxMoveStart, with posList as the per-axis values and MxMoveToStart as
            // the native call. An exception also returns false here.
            try
            {
                // 다축 intput 번호에 대응하는 실제 동작하는 축 번호로 변환
                GetMapInfo(numAxes, axesList, posList);

                // The arrays are sent after GetMapInfo has had them, as in MxMoveStart.
                errorCode = SafeNativeMethods.MxMoveToStart(devInfo.ID, numAxes, axesList, posList);
                Log.Add(new LogInfo(devInfo.Name, "MxMoveToStart", $"deviceIndex = {devInfo.ID}. numAxes = {numAxes}. axesList = {mxAxesList}. posList = {mxParamList}", errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(Name, "MxMoveToStart", e));
                return false;
            }
            return errorCode == 0;
        }

        /// <summary>
        /// Mlink3 보드 기반 \ref MxVMoveStart<br/>
        /// 입력된 축 번호를 실제 축 번호로 번환해준다.
        /// </summary>
        public override bool MxVMoveStart(int numAxes, int[] axesList, int[] dirList)
        {
            // Same flow as MxMoveStart, with an int direction per axis instead of a distance.
            // GetMapInfo receives the int array here.
            try
            {
                // 다축 intput 번호에 대응하는 실제 동작하는 축 번호로 변환
                GetMapInfo(numAxes, axesList, dirList);
                // dirList is passed as it stands after GetMapInfo. Its values are not checked in
                // this method.
                errorCode = SafeNativeMethods.MxVMoveStart(devInfo.ID, numAxes, axesList, dirList);
                Log.Add(new LogInfo(devInfo.Name, "MxVMoveStart", $"deviceIndex = {devInfo.ID}. numAxes = {numAxes}. axesList = {mxAxesList}. dirList = {mxParamList}", errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(Name, "MxVMoveStart", e));
                return false;
            }
            return errorCode == 0;
        }

        /// <summary>
        /// Mlink3 보드 기반 \ref MxStop<br/>
        /// 입력된 축 번호를 실제 축 번호로 번환해준다.
        /// </summary>
        public override bool MxStop(int numAxes, int[] axesList)
        {
            // Only the axis list is involved here, so GetMapMask is used instead of GetMapInfo.
            try
            {
                // 다축 intput 번호에 대응하는 실제 동작하는 축 번호로 변환
                GetMapMask(axesList);

                // The result is written to the shared errorCode field.
                errorCode = SafeNativeMethods.MxStop(devInfo.ID, numAxes, axesList);
                Log.Add(new LogInfo(devInfo.Name, "MxStop", $"deviceIndex = {devInfo.ID}. numAxes = {numAxes}. axesList = {mxAxesList}", errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                // No early return. After an exception the result below comes from errorCode as it
                // was last set, which is an earlier call's code if the throw came before the
                // native call.
                Log.Add(new LogInfo(Name, "MxStop", e));
            }
            // True only when errorCode is zero.
            return errorCode == 0;
        }

        /// <summary>
        /// Mlink3 보드 기반 \ref MxStopEmg<br/>
        /// 입력된 축 번호를 실제 축 번호로 번환해준다.
        /// </summary>
        public override bool MxStopEmg(int numAxes, int[] axesList)
        {
            // Same flow and exception handling as MxStop, with the emergency-stop native call.
            try
            {
                // 다축 intput 번호에 대응하는 실제 동작하는 축 번호로 변환
                GetMapMask(axesList);

                // Result goes to the shared errorCode field, as in MxStop.
                errorCode = SafeNativeMethods.MxStopEmg(devInfo.ID, numAxes, axesList);
                Log.Add(new LogInfo(devInfo.Name, "MxStopEmg", $"deviceIndex = {devInfo.ID}. numAxes = {numAxes}. axesList = {mxAxesList}", errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                // Falls through to the errorCode check, so the result after an exception depends
                // on the field's last value.
                Log.Add(new LogInfo(Name, "MxStopEmg", e));
            }
            return errorCode == 0;
        }

        /// <summary>
        /// Mlink3 보드 기반 \ref MxIsBusy<br/>
        /// 입력된 축 번호를 실제 축 번호로 번환해준다.
        /// </summary>
        public override bool MxIsBusy(int numAxes, int[] axesList)
        {
            // Polls completion for a group of axes after the same GetMapMask step.
            try
            {
                // 다축 intput 번호에 대응하는 실제 동작하는 축 번호로 변환
                GetMapMask(axesList);
                // The board writes its done flag into the mxIsDone field through the ref argument.
                // The field keeps the value after the method returns.
                errorCode = SafeNativeMethods.MxIsDone(devInfo.ID, numAxes, axesList, ref mxIsDone);
                // Logged at ALL level rather than CMD, since this is a status read that callers
                // may repeat while waiting.
                Log.Add(new LogInfo(devInfo.Name, "MxIsDone", $"deviceIndex = {devInfo.ID}. numAxes = {numAxes}. axesList = {mxAxesList}. isDone = {mxIsDone}", errorCode, LogLevel.ALL));
            }
            catch (Exception e)
            {
                // After an exception, the return below uses mxIsDone as left by the last call that
                // completed.
                Log.Add(new LogInfo(Name, "MxIsDone", e));
            }
            // The done flag is inverted: 0 gives true (still busy) and any nonzero flag gives
            // false. The native errorCode does not affect this result.
            return mxIsDone == 0;
        }
        #endregion
        #region InterpolationMotion
        /// <summary>
        /// Mlink3 보드 기반 \ref IxMapAxes
        /// </summary>
        public override bool IxMapAxes(int mapIndex, int mapMask, int ixMode, ref int errorCode)
        {
            // Here and in every Ix method below, errorCode is the ref parameter, which hides the
            // field. The native result goes to the caller's variable and the field is not touched.
            try
            {
                // Collects the positions of set bits for the log only; the mask sent to the board
                // is not changed by this loop.
                var ixBitLocation = new List<int>();
                // Only bits below devInfo.maxAxisCount are listed. For example, mapMask 13
                // (0b1101) with 8 axes lists "0,2,3", while bits at or above the limit are left
                // out of the text but still sent.
                for (var i = 0; i < devInfo.maxAxisCount; i++)
                {
                    if (((mapMask >> i) & 0x1) == 1)
                        ixBitLocation.Add(i);
                }
                // ixAxes is shared with other methods and is overwritten on every call.
                ixAxes = string.Join(",", ixBitLocation);

                // mapIndex picks the group that later Ix calls name, and mapMask selects its axes
                // by hardware bit.
                errorCode = SafeNativeMethods.IxMapAxes(devInfo.ID, mapIndex, mapMask, ixMode);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxMapAxes", $"deviceIndex = {devInfo.ID}. mapMask = {mapMask} ({ixAxes}). ixMode = {ixMode}", errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                // After an exception, errorCode still holds whatever the caller passed in, so the
                // return value depends on that input.
                Log.Add(new LogInfo(mapIndex.ToString(), "IxMapAxes", e));
            }
            return errorCode == 0;
        }

        /// <summary>
        /// Mlink3 보드 기반 \ref IxUnMapAxes
        /// </summary>
        public override bool IxUnMapAxes(int mapIndex, ref int errorCode)
        {
            try
            {
                // Sends only the device and the map index; the bitmask from IxMapAxes is not
                // needed here.
                errorCode = SafeNativeMethods.IxUnMapAxes(devInfo.ID, mapIndex);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxUnMapAxes", $"deviceIndex = {devInfo.ID}. mapIndex = {mapIndex}", errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "cemIxUnMap", e));
            }
            return errorCode == 0;
        }

        /// <summary>
        /// Mlink3 보드 기반 \ref IxLine
        /// </summary>
        public override bool IxLine(int mapIndex, double[] distList, ref int errorCode)
        {
            try
            {
                // Joins the values for the log, for example {10.5, -3} becomes "10.5,-3". ixDist
                // is shared and overwritten by each line call.
                ixDist = string.Join(",", distList);
                // The last argument is fixed at 1, matching the isBlocking = 1 the log records, so
                // this call does not use the isBlocking field.
                errorCode = SafeNativeMethods.IxLine(devInfo.ID, mapIndex, distList, 1);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxLine", $"deviceList = {devInfo.ID}. distList = {ixDist}. isBlocking = 1", errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxLine", e));
            }
            return errorCode == 0;
        }

        /// <summary>
        /// Mlink3 보드 기반 \ref IxLineStart
        /// </summary>
        public override bool IxLineStart(int mapIndex, double[] distList, ref int errorCode)
        {
            try
            {
                ixDist = string.Join(",", distList);
                // Same data as IxLine, but the native call takes no blocking argument.
                errorCode = SafeNativeMethods.IxLineStart(devInfo.ID, mapIndex, distList);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxLineStart", $"deviceIndex = {devInfo.ID}. distList = {ixDist}", errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxLineStart", e));
            }
            return errorCode == 0;
        }

        /// <summary>
        /// Mlink3 보드 기반 \ref IxLineTo
        /// </summary>
        public override bool IxLineTo(int mapIndex, double[] positionList, ref int errorCode)
        {
            try
            {
                // Reuses ixDist for positions, so the field holds whichever list was logged last.
                ixDist = string.Join(",", positionList);
                // Fixed blocking argument of 1, as in IxLine.
                errorCode = SafeNativeMethods.IxLineTo(devInfo.ID, mapIndex, positionList, 1);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxLineTo", $"deviceList = {devInfo.ID}. posList = {ixDist}. isBlocking = 1", errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxLineTo", e));
            }
            return errorCode == 0;
        }

        /// <summary>
        /// Mlink3 보드 기반 \ref IxLineToStart
        /// </summary>
        public override bool IxLineToStart(int mapIndex, double[] positionList, ref int errorCode)
        {
            try
            {
                ixDist = string.Join(",", positionList);
                // Position list with no blocking argument, like IxLineStart.
                errorCode = SafeNativeMethods.IxLineToStart(devInfo.ID, mapIndex, positionList);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxLineToStart", $"deviceIndex = {devInfo.ID}. posList = {ixDist}", errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxLineToStart", e));
            }
            return errorCode == 0;
        }

        /// <summary>
        /// Mlink3 보드 기반 \ref IxArcA
        /// </summary>
        public override bool IxArcA(int mapIndex, double XCentOffset, double YCentOffset, double endAngle, ref int errorCode)
        {
            try
            {
                // Unlike IxLine and IxArcP, the blocking argument comes from the isBlocking field.
                // Its current value is passed and logged.
                errorCode = SafeNativeMethods.IxArcA(devInfo.ID, mapIndex, XCentOffset, YCentOffset, endAngle, isBlocking);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArcA", $"deviceIndex = {devInfo.ID}. XCentOffset = {XCentOffset}. YCentOffset = {YCentOffset}. endAngle = {endAngle}. isblocking = {isBlocking}", errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArcA", e));
            }
            return errorCode == 0;
        }

        /// <summary>
        /// Mlink3 보드 기반 \ref IxArcAStart
        /// </summary>
        public override bool IxArcAStart(int mapIndex, double XCentOffset, double YCentOffset, double endAngle, ref int errorCode)
        {
            try
            {
                // No blocking argument. The two offsets and the end angle go to the board
                // unchanged.
                errorCode = SafeNativeMethods.IxArcAStart(devInfo.ID, mapIndex, XCentOffset, YCentOffset, endAngle);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArcAStart", $"deviceIndex = {devInfo.ID}. XCentOffset = {XCentOffset}. YCentOffset = {YCentOffset}. endAngle = {endAngle}", errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcAStart", e));
            }
            return errorCode == 0;
        }

        /// <summary>
        /// Mlink3 보드 기반 \ref IxArcATo
        /// </summary>
        public override bool IxArcATo(int mapIndex, double XCentPosition, double YCentPosition, double endAngle, ref int errorCode)
        {
            try
            {
                // Passes the isBlocking field to the board. The log text records isBlocking = 1
                // regardless of the field.
                errorCode = SafeNativeMethods.IxArcATo(devInfo.ID, mapIndex, XCentPosition, YCentPosition, endAngle, isBlocking);
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcATo", $"deviceI = {devInfo.ID}. XCentPosition = {XCentPosition}. YCentPosition = {YCentPosition}. endAngle = {endAngle}. isBlocking = 1", errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcATo", e));
            }
            return errorCode == 0;
        }

        /// <summary>
        /// Mlink3 보드 기반 \ref IxArcAToStart
        /// </summary>
        public override bool IxArcAToStart(int mapIndex, double XCentPosition, double YCentPosition, double endAngle, ref int errorCode)
        {
            try
            {
                // Centre position and end angle with no blocking argument.
                errorCode = SafeNativeMethods.IxArcAToStart(devInfo.ID, mapIndex, XCentPosition, YCentPosition, endAngle);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArcAToStart", $"deviceIndex = {devInfo.ID}. XCentPosition = {XCentPosition}. YCentPosition = {YCentPosition}. endAngle = {endAngle}", errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArcAToStart", e));
            }
            return errorCode == 0;
        }

        /// <summary>
        /// Mlink3 보드 기반 \ref IxArcP
        /// </summary>
        public override bool IxArcP(int mapIndex, double XCentOffset, double YCentOffset, double XEndPointDist, double YEndPointDist, int direction, ref int errorCode)
        {
            try
            {
                // direction is passed as an int without checking, and blocking is fixed at 1.
                errorCode = SafeNativeMethods.IxArcP(devInfo.ID, mapIndex, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction, 1);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArcP", $"deviceIndex = {devInfo.ID}. XCentPosition = {XCentOffset}. YCentPosition = {YCentOffset}. XEndPointDist = {XEndPointDist}. YEndPointDist = {YEndPointDist}. direction = {direction}. isBlocking = 1", errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcP", e));
            }
            return errorCode == 0;
        }

        /// <summary>
        /// Mlink3 보드 기반 \ref IxArcPStart
        /// </summary>
        public override bool IxArcPStart(int mapIndex, double XCentOffset, double YCentOffset, double XEndPointDist, double YEndPointDist, int direction, ref int errorCode)
        {
            try
            {
                // Same values as IxArcP but without a blocking argument.
                errorCode = SafeNativeMethods.IxArcPStart(devInfo.ID, mapIndex, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArcPStart", $"deviceIndex = {devInfo.ID}. XCentOffset = {XCentOffset}. YCentOffset = {YCentOffset}. XEndPointDist = {XEndPointDist}. YEndPointDist = {YEndPointDist}. direction = {direction}", errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcPStart", e));
            }
            return errorCode == 0;
        }

        /// <summary>
        /// Mlink3 보드 기반 \ref IxArcPTo
        /// </summary>
        public override bool IxArcPTo(int mapIndex, double XCentPositoin, double YCentPosition, double XEndPosition, double YEndPosition, int direction, ref int errorCode)
        {
            try
            {
                // Fixed blocking argument of 1; centre and end are positions rather than offsets.
                errorCode = SafeNativeMethods.IxArcPTo(devInfo.ID, mapIndex, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction, 1);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArcPTo", $"deviceIndex = {devInfo.ID}. XCentPositoin = {XCentPositoin}. YCentPosition = {YCentPosition}. XEndPosition = {XEndPosition}. YEndPosition = {YEndPosition}. direction = {direction}. isBlocking = 1", errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcPTo", e));
            }
            return errorCode == 0;
        }

        /// <summary>
        /// Mlink3 보드 기반 \ref IxArcPToStart
        /// </summary>
        public override bool IxArcPToStart(int mapIndex, double XCentPositoin, double YCentPosition, double XEndPosition, double YEndPosition, int direction, ref int errorCode)
        {
            try
            {
                // Same values as IxArcPTo but without a blocking argument.
                errorCode = SafeNativeMethods.IxArcPToStart(devInfo.ID, mapIndex, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArcPToStart", $"deviceIndex = {devInfo.ID}. XCentPositoin = {XCentPositoin}. YCentPosition = {YCentPosition}. XEndPosition = {XEndPosition}. YEndPosition = {YEndPosition}. direction = {direction}", errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcPToStart", e));
            }
            return errorCode == 0;
        }

        /// <summary>
        /// Mlink3 보드 기반 \ref IxArc3P
        /// </summary>
        public override bool IxArc3P(int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode)
        {
            try
            {
                // Blocking comes from the isBlocking field, as in IxArcA.
                errorCode = SafeNativeMethods.IxArc3P(devInfo.ID, mapIndex, P2, P3, endAngle, isBlocking);
                // Reads P2[0], P2[1], P3[0] and P3[1]. An array shorter than two throws here after
                // the native call has run; the catch logs it and the return still reflects the
                // native code.
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArc3P", $"deviceIndex = {devInfo.ID}. P2_X = {P2[0]}. P2_Y = {P2[1]}. P3_X  = {P3[0]}. P3_Y = {P3[1]}. endAngle = {endAngle}. isBlocking = 1", errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArc3P", e));
            }
            return errorCode == 0;
        }

        /// <summary>
        /// Mlink3 보드 기반 \ref IxArc3PStart
        /// </summary>
        public override bool IxArc3PStart(int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode)
        {
            try
            {
                // P2 and P3 are passed as arrays; only their first two elements appear in the log.
                errorCode = SafeNativeMethods.IxArc3PStart(devInfo.ID, mapIndex, P2, P3, endAngle);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArc3PStart", $"deviceIndex = {devInfo.ID}. P2_X = {P2[0]}. P2_Y = {P2[1]}. P3_X = {P3[0]}. P3_Y = {P3[1]}. endAngle = {endAngle}", errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArc3PStart", e));
            }
            return errorCode == 0;
        }

        /// <summary>
        /// Mlink3 보드 기반 \ref IxArc3PTo
        /// </summary>
        public override bool IxArc3PTo(int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode)
        {
            try
            {
                // Blocking comes from the isBlocking field, while the log text shows 1.
                errorCode = SafeNativeMethods.IxArc3PTo(devInfo.ID, mapIndex, P2, P3, endAngle, isBlocking);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArc3PTo", $"deviceIndex = {devInfo.ID}. P2_X = {P2[0]}. P2_Y = {P2[1]}. P3_X = {P3[0]}. P3_Y = {P3[1]}. endAngle = {endAngle}. isBlocking = 1", errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArc3PTo", e));
            }
            return errorCode == 0;
        }

        /// <summary>
        /// Mlink3 보드 기반 \ref IxArc3PToStart
        /// </summary>
        public override bool IxArc3PToStart(int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode)
        {
            try
            {
                // No blocking argument; the log reads the same four elements as IxArc3P.
                errorCode = SafeNativeMethods.IxArc3PToStart(devInfo.ID, mapIndex, P2, P3, endAngle);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArc3PToStart", $"deviceIndex = {devInfo.ID}. P2_X = {P2[0]}. P2_Y = {P2[1]}. P3_X = {P3[0]}. P3_Y = {P3[1]}. endAngle = {endAngle}", errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "cemIxArc3PToStart", e));
            }
            return errorCode == 0;
        }

        /// <summary>
        /// Mlink3 보드 기반 \ref IxIsBusy
        /// </summary>
        public override bool IxIsBusy(int mapIndex, ref int errorCode)
        {
            // Starts at 0 so that, if the native call throws before writing it, the method reports
            // busy (true) rather than done.
            int isDone = 0;
            try
            {
                // The board writes its done flag into the local through the ref argument.
                errorCode = SafeNativeMethods.IxIsDone(devInfo.ID, mapIndex, ref isDone);
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxIsDone", $"deviceIndex = {devInfo.ID}. isDone = {isDone}", errorCode, LogLevel.ALL));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxIsDone", e));
            }
            // Inverted as in MxIsBusy: flag 0 gives true (busy) and any nonzero flag gives false.
            // errorCode does not affect the result.
            return isDone == 0;
        }

        /// <summary>
        /// Mlink3 보드 기반 \ref IxStop
        /// </summary>
        public override bool IxStop(int mapIndex, int isWaitComplete, ref int errorCode)
        {
            try
            {
                // isWaitComplete is passed through unchanged, and blocking is fixed at 1.
                errorCode = SafeNativeMethods.IxStop(devInfo.ID, mapIndex, isWaitComplete, 1);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxStop", $"deviceIndex = {devInfo.ID}. isWaitComplet = {isWaitComplete}. isBlocking = 1", errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxStop", e));
            }
            return errorCode == 0;
        }

        /// <summary>
        /// Mlink3 보드 기반 \ref IxStopEmg
        /// </summary>
        public override bool IxStopEmg(int mapIndex, ref int errorCode)
        {
            try
            {
                // Takes only the device and map index, with no wait or blocking options.
                errorCode = SafeNativeMethods.IxStopEmg(devInfo.ID, mapIndex);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxStopEmg", $"deviceIndex = {devInfo.ID}", errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxStopEmg", e));
            }
            return errorCode == 0;
        }

        /// <summary>
        /// Mlink3 보드 기반 \ref IxGetSpeedPattern
        /// </summary>
        public override bool IxGetSpeedPattern(int mapIndex, ref int isVectorSpeed, ref int speedMode, ref double workSpeed, ref double accel, ref double decel, ref double init, ref double end, ref int errorCode)
        {
            try
            {
                // The seven values are written into the caller's variables. IxSpeed is not updated
                // by this overload.
                errorCode = SafeNativeMethods.IxGetSpeedPattern(devInfo.ID, mapIndex, ref isVectorSpeed, ref speedMode, ref workSpeed, ref accel, ref decel, ref init, ref end);
                // Reads IxSpeed[mapIndex]. A mapIndex outside IxSpeed throws here after the native
                // call; the catch logs it and the return still reflects the native code.
                Log.Add(new LogInfo(mapIndex.ToString(), "IxGetSpeedPattern", $"isVectorSpeed = {IxSpeed[mapIndex].isVectorSpeed}. speedMode = {IxSpeed[mapIndex].speedMode}. init = {IxSpeed[mapIndex].Init}, end = {IxSpeed[mapIndex].end}, workSpeed = {IxSpeed[mapIndex].workSpeed}. accel = {IxSpeed[mapIndex].accel}. decel = {IxSpeed[mapIndex].decel}", errorCode, LogLevel.ALL));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxGetSpeedPattern", e));
            }
            return errorCode == 0;
        }

        /// <summary>
        /// Mlink3 보드 기반 \ref IxSetSpeedPattern
        /// </summary>
        public override bool IxSetSpeedPattern(int mapIndex, int isVectorSpeed, int speedMode, double workSpeed, double accel, double decel, double init, double end, ref int errorCode)
        {
            try
            {
                // Sends the caller's values directly. The IxSpeed cache is not updated.
                errorCode = SafeNativeMethods.IxSetSpeedPattern(devInfo.ID, mapIndex, isVectorSpeed, speedMode, workSpeed, accel, decel, init, end);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxSetSpeedPattern", $"isVectorSpeed = {IxSpeed[mapIndex].isVectorSpeed}. speedMode = {IxSpeed[mapIndex].speedMode}. init = {IxSpeed[mapIndex].Init}, end = {IxSpeed[mapIndex].end}, workSpeed = {IxSpeed[mapIndex].workSpeed}. accel = {IxSpeed[mapIndex].accel}. decel = {IxSpeed[mapIndex].decel}", errorCode, LogLevel.ALL));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxSetSpeedPattern", e));
            }
            return errorCode == 0;
        }

        /// <summary>
        /// Mlink3 보드 기반 \ref IxGetSpeedPattern
        /// </summary>
        public override bool IxGetSpeedPattern(int mapIndex)
        {
            try
            {
                // Each field of the cached IxSpeed entry is passed by ref, so the board writes
                // straight into it. A mapIndex outside IxSpeed throws before the call, and the
                // return then uses the errorCode field's previous value. This overload uses the
                // errorCode field, not a parameter.
                errorCode = SafeNativeMethods.IxGetSpeedPattern(devInfo.ID, mapIndex, ref IxSpeed[mapIndex].isVectorSpeed, ref IxSpeed[mapIndex].speedMode, ref IxSpeed[mapIndex].workSpeed, ref IxSpeed[mapIndex].accel, ref IxSpeed[mapIndex].decel, ref IxSpeed[mapIndex].Init, ref IxSpeed[mapIndex].end);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxGetSpeedPattern", $"isVectorSpeed = {IxSpeed[mapIndex].isVectorSpeed}. speedMode = {IxSpeed[mapIndex].speedMode}. init = {IxSpeed[mapIndex].Init}, end = {IxSpeed[mapIndex].end}, workSpeed = {IxSpeed[mapIndex].workSpeed}. accel = {IxSpeed[mapIndex].accel}. decel = {IxSpeed[mapIndex].decel}", errorCode, LogLevel.ALL));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxGetSpeedPattern", e));
            }
            return errorCode == 0;
        }

        /// <summary>
        /// Mlink3 보드 기반 \ref IxSetSpeedPattern
        /// </summary>
        public override bool IxSetSpeedPattern(int mapIndex)
        {
            try
            {
                // Sends whatever the IxSpeed entry holds. Calling IxGetSpeedPattern(mapIndex)
                // first and then changing single fields lets a caller update part of the pattern
                // and keep the rest.
                errorCode = SafeNativeMethods.IxSetSpeedPattern(devInfo.ID, mapIndex, IxSpeed[mapIndex].isVectorSpeed, IxSpeed[mapIndex].speedMode, IxSpeed[mapIndex].workSpeed, IxSpeed[mapIndex].accel, IxSpeed[mapIndex].decel, IxSpeed[mapIndex].Init, IxSpeed[mapIndex].end);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxSetSpeedPattern", $"isVectorSpeed = {IxSpeed[mapIndex].isVectorSpeed}. speedMode = {IxSpeed[mapIndex].speedMode}. init = {IxSpeed[mapIndex].Init}, end = {IxSpeed[mapIndex].end}, workSpeed = {IxSpeed[mapIndex].workSpeed}. accel = {IxSpeed[mapIndex].accel}. decel = {IxSpeed[mapIndex].decel}", errorCode, LogLevel.ALL));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxSetSpeedPattern", e));
            }
            return errorCode == 0;
        }
        #endregion
    }
}
