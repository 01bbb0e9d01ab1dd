/*
 * Drives one MLink2 pulse node as a group of axes. Multi-axis moves, stops and busy checks, and
 * interpolation-group commands are passed to SafeNativeMethods using devInfo.ID and the node ID
 * stored at construction. The constructor creates one axis object per axis and records each axis's
 * global number (local index plus axisOffset) in MonitorAxis.prvAxisMask and axisToIndex.
 * Multi-axis methods turn the caller's axis list into a driver bit mask and keep the driver status
 * in the errorCode field, while interpolation methods return the status through the caller's ref
 * errorCode. Every driver call is followed by a log entry, and each method's result compares the
 * status with CConst.Success, except the busy checks, which read a done flag.
 */
using System;
using System.Collections.Generic;
using ElvaVia.MLink2;
using System.Linq;

namespace ElvaVia
{
    public class Info_Mot_MLink2_Pulse : Info_Mot
    {
        /// <summary>
        /// Only nodeID is kept from the last two arguments: the base constructor gets an empty name
        /// and 0. Each axis has a local index a from 0 to axisCount-1 and a global number a +
        /// axisOffset.
        /// </summary>
        public Info_Mot_MLink2_Pulse(Info_Dev info, int axisCount, int axisOffset, string name, int nodeID)
            : base(info, axisCount, axisOffset, "", 0)
        {
            // Set before the loop because every AInfo built below copies this.nodeID, and every
            // driver call in this class addresses the node by it.
            this.nodeID = nodeID;

            for (int a = 0; a < this.axisCount; a++)
            {
                // Each axis object gets both numberings: axisIndex is the local position, and
                // axisID is the global number used by the masks below.
                axisList.Add(new Info_Axis_MLink2_Pulse(this, new AInfo { axisIndex = a, nodeID = this.nodeID, axisID = a + axisOffset, axisOffset = axisOffset }));

                // Adds one bit per axis at its global position. For example, axisCount 2 and
                // axisOffset 4 add 1<<4 = 16 and 1<<5 = 32, so the mask grows by 48.
                MonitorAxis.prvAxisMask += (1 << (a + axisOffset));
                // Maps a global axis number back to its local index. With offset 4, key 4 maps to
                // 0 and key 5 maps to 1, so a global number can be turned into a position in
                // axisList.
                axisToIndex.Add(a + axisOffset, a);
            }
        }

        #region Multi-Axes Function

        /// <summary>
        /// Relative multi-axis move. distList is passed to the driver unchanged, in the order of
        /// axesList. Returns true only when the driver returns Success; an exception is logged and
        /// returns false.
        /// </summary>
        public override bool MxMoveStart(int numAxes, int[] axesList, double[] distList)
        {
            try
            {
                // GetMapInfo builds the driver's axis mask from axesList. numAxes, axesList and
                // distList are expected to describe the same axes in the same order.
                int axisMask = GetMapInfo(numAxes, axesList, distList);
                // errorCode here is the class field, not a parameter. The driver status stays
                // readable on the object after the call, and the return value below is derived
                // from it.
                errorCode = SafeNativeMethods.PmMxMoveStart(devInfo.ID, nodeID, numAxes, axisMask, distList);

                // Logged after the driver call so the entry carries the driver's status. The
                // source is devInfo.Name and the level is CMD.
                Log.Add(new LogInfo(devInfo.Name, "PmMxMoveStart", string.Format("deviceIndex = {0}. nodeID = {1} numAxes = {2}. axisMask = {3}. distList = {4}",
                    devInfo.ID, nodeID, numAxes, axisMask, mxParamList), errorCode, LogLevel.CMD));
            }
            catch (Exception err)
            {
                // Exceptions from the mask helper or the driver call are logged under Name and
                // turned into a false result without touching errorCode.
                Log.Add(new LogInfo(Name, "MxMoveStart", err));
                return false;
            }

            return errorCode == CConst.Success;
        }

        public override bool MxMoveToStart(int numAxes, int[] axesList, double[] posList)
        {
            try
            {
                // Absolute form of MxMoveStart: posList holds target positions rather than
                // distances, in the order of axesList.
                int axisMask = GetMapInfo(numAxes, axesList, posList);
                errorCode = SafeNativeMethods.PmMxMoveToStart(devInfo.ID, nodeID, numAxes, axisMask, posList);

                Log.Add(new LogInfo(devInfo.Name, "PmMxMoveToStart", string.Format("deviceIndex = {0}. nodeID = {1} numAxes = {2}. axisMask = {3}. posList = {4}",
                    devInfo.ID, nodeID, numAxes, axisMask, mxParamList), errorCode, LogLevel.CMD));
            }
            catch (Exception err)
            {
                Log.Add(new LogInfo(Name, "MxMoveToStart", err));
                return false;
            }

            return errorCode == CConst.Success;
        }


        /// <summary>
        /// Velocity move: no distance or target is given. Each listed axis runs in the direction
        /// taken from its entry in dirList.
        /// </summary>
        public override bool MxVMoveStart(int numAxes, int[] axesList, int[] dirList)
        {
            int axisMask, dirMask;

            try
            {
                // The axis mask comes from the same mapping helper as the position moves, with
                // dirList passed in place of a distance list.
                axisMask = GetMapInfo(numAxes, axesList, dirList);
                // Directions are folded into a second bit mask, so the driver receives them as one
                // int next to axisMask.
                dirMask = GetDirMask(numAxes, axesList, dirList);

                errorCode = SafeNativeMethods.PmMxVMoveStart(devInfo.ID, nodeID, numAxes, axisMask, dirMask);

                Log.Add(new LogInfo(devInfo.Name, "PmMxVMoveStart", string.Format("deviceIndex = {0}. nodeID = {1} numAxes = {2}. axisMask = {3}. dirMask = {4}",
                    devInfo.ID, nodeID, numAxes, axisMask, mxParamList), errorCode, LogLevel.CMD));
            }
            catch (Exception err)
            {
                Log.Add(new LogInfo(Name, "MxVMoveStart", err));
                return false;
            }

            return errorCode == CConst.Success;
        }

        public override bool MxStop(int numAxes, int[] axesList)
        {
            try
            {
                // Stopping needs only the axes, so the mask is built from axesList alone. numAxes
                // is passed to the driver as given and is not compared with axesList.Length here.
                int axisMask = GetMapMask(axesList);
                // Whether the stop waits for completion comes from the isWaitCompt field on the
                // object, not from the caller.
                errorCode = SafeNativeMethods.PmMxStop(devInfo.ID, nodeID, numAxes, axisMask, isWaitCompt);

                Log.Add(new LogInfo(devInfo.Name, "PmMxStop", string.Format("deviceIndex = {0}. nodeID = {1} numAxes = {2}. axisMask = {3}. isWaitComplete = {4}",
                    devInfo.ID, nodeID, numAxes, axisMask, isWaitCompt), errorCode, LogLevel.CMD));
            }
            catch (Exception err)
            {
                // Unlike the move methods, there is no early return here. After an exception the
                // result is computed from whatever errorCode already held.
                Log.Add(new LogInfo(Name, "MxStop", err));
            }

            return errorCode == CConst.Success;
        }

        public override bool MxStopEmg(int numAxes, int[] axesList)
        {
            try
            {
                int axisMask = GetMapMask(axesList);
                // Emergency stop of the masked axes. No wait flag is sent.
                errorCode = SafeNativeMethods.PmMxStopEmg(devInfo.ID, nodeID, numAxes, axisMask);

                Log.Add(new LogInfo(devInfo.Name, "PmMxStopEmg", string.Format("deviceIndex = {0}. nodeID = {1} numAxes = {2}. axisMask = {3}",
                    devInfo.ID, nodeID, numAxes, axisMask), errorCode, LogLevel.CMD));
            }
            catch (Exception err)
            {
                Log.Add(new LogInfo(Name, "MxStopEmg", err));
            }

            // Same rule as MxStop: if the call threw, the result reflects errorCode's earlier
            // value.
            return errorCode == CConst.Success;
        }


        public override bool MxIsBusy(int numAxes, int[] axesList)
        {
            try
            {
                int axisMask = GetMapMask(axesList);
                // mxIsDone is a field filled by reference. If the call throws, it keeps its
                // previous value, and the result depends only on it, not on errorCode.
                errorCode = SafeNativeMethods.PmMxIsDone(devInfo.ID, nodeID, numAxes, axisMask, ref mxIsDone);

                Log.Add(new LogInfo(devInfo.Name, "PmMxIsDone", string.Format("deviceIndex = {0}. nodeID = {1} numAxes = {2}. axisMask = {3}, isDone = {4}",
                    devInfo.ID, nodeID, numAxes, axisMask, mxIsDone), errorCode, LogLevel.CMD));
            }
            catch (Exception err)
            {
                Log.Add(new LogInfo(Name, "MxIsDone", err));
            }

            // Busy is the inverse of the driver's done flag. A done value equal to CConst.FALSE
            // gives true, and any other value gives false.
            return mxIsDone == CConst.FALSE;
        }

        #endregion

        #region Interpolation Function

        public override bool IxMapAxes(int mapIndex, int mapMask, int ixMode, ref int errorCode)
        {
            try
            {
                // The list of axis bits is built only to make the log line readable; the driver
                // receives mapMask itself.
                List<int> axisIndex = new List<int>();

                int i = 0;
                // Only bits below AxisCount are listed. For example, mapMask 5 (binary 101) with
                // AxisCount 4 gives axisIndex [0, 2] and ixAxes "0,2". A bit at position 4 or
                // higher would still reach the driver but would not appear in the text.
                while (i < AxisCount)
                {
                    if (((mapMask >> i) & 0x01) == 1)
                        axisIndex.Add(i);
                    i++;
                }

                ixAxes = string.Join(",", axisIndex);
                // errorCode is the ref parameter here, which hides the field of the same name. The
                // status goes back to the caller and the object's errorCode field is left
                // unchanged. This holds for every method below that takes ref errorCode.
                errorCode = SafeNativeMethods.PmIxMapAxes(devInfo.ID, nodeID, mapIndex, mapMask);

                // Interpolation log entries use the map index as their source text, so entries for
                // one group can be found together.
                Log.Add(new LogInfo($"{mapIndex}", "PmIxMapAxes", $"deviceIndex = {devInfo.ID}. nodeID = {nodeID}. mapMask = {mapMask} ({ixAxes})."
                        , errorCode, LogLevel.CMD));
            }
            catch (Exception err)
            {
                // On an exception the caller's errorCode keeps the value it had on entry, and the
                // result is computed from that.
                Log.Add(new LogInfo($"{mapIndex}", "IxMapAxes", err));
            }

            return errorCode == CConst.Success;
        }

        public override bool IxUnMapAxes(int mapIndex, ref int errorCode)
        {
            try
            {
                // Releases the axis group registered under mapIndex by IxMapAxes.
                errorCode = SafeNativeMethods.PmIxUnMapAxes(devInfo.ID, nodeID, mapIndex);

                Log.Add(new LogInfo($"{mapIndex}", "PmIxUnMapAxes",
                    $"deviceIndex = {devInfo.ID}. nodeID = {nodeID}. mapIndex = {mapIndex}", errorCode, LogLevel.CMD));
            }
            catch (Exception err)
            {
                Log.Add(new LogInfo($"{mapIndex}", "cemIxUnMap", err));
            }

            return errorCode == CConst.Success;
        }

        public override bool IxLine(int mapIndex, double[] distList, ref int errorCode)
        {
            // Only the Start forms of the line and arc commands are implemented in this class. The
            // plain names throw NotSupportedException, so a caller starts a path and then polls
            // IxIsBusy.
            throw new NotSupportedException();
        }

        public override bool IxLineStart(int mapIndex, double[] distList, ref int errorCode)
        {
            try
            {
                // ixDist keeps the comma-joined values for the log; for example, {10, -5} becomes
                // "10,-5". distList is sent to the driver unchanged.
                ixDist = string.Join(",", distList);
                errorCode = SafeNativeMethods.PmIxLineStart(devInfo.ID, nodeID, mapIndex, distList);

                Log.Add(new LogInfo($"{mapIndex}", "PmIxLineStart",
                    $"deviceIndex = {devInfo.ID}. nodeID = {nodeID}. distList = {ixDist}", errorCode, LogLevel.CMD));
            }
            catch (Exception err)
            {
                Log.Add(new LogInfo($"{mapIndex}", "IxLineStart", err));
            }

            return errorCode == CConst.Success;
        }

        public override bool IxLineTo(int mapIndex, double[] positionList, ref int errorCode)
        {
            throw new NotSupportedException();
        }

        public override bool IxLineToStart(int mapIndex, double[] positionList, ref int errorCode)
        {
            try
            {
                // Reuses ixDist for target positions, so after this call the field holds positions
                // rather than distances.
                ixDist = string.Join(",", positionList);
                errorCode = SafeNativeMethods.PmIxLineToStart(devInfo.ID, nodeID, mapIndex, positionList);

                Log.Add(new LogInfo($"{mapIndex}", "PmIxLineToStart",
                    $"deviceIndex = {devInfo.ID}. nodeID = {nodeID}. posList = {ixDist}", errorCode, LogLevel.CMD));
            }
            catch (Exception err)
            {
                Log.Add(new LogInfo($"{mapIndex}", "IxLineToStart", err));
            }

            return errorCode == CConst.Success;
        }

        public override bool IxArcA(int mapIndex, double XCentOffset, double YCentOffset, double endAngle, ref int errorCode)
        {
            throw new NotSupportedException();
        }

        public override bool IxArcAStart(int mapIndex, double XCentOffset, double YCentOffset, double endAngle, ref int errorCode)
        {
            try
            {
                // Arc given by a centre offset from the current point and an end angle, run on the
                // axes mapped to mapIndex.
                errorCode = SafeNativeMethods.PmIxArcAStart(devInfo.ID, nodeID, mapIndex, XCentOffset, YCentOffset, endAngle);

                Log.Add(new LogInfo($"{mapIndex}", "PmIxArcAStart", $"deviceIndex = {devInfo.ID}. nodeID = {nodeID}. XCentOffset = {XCentOffset}. " +
                    $"YCentOffset = {YCentOffset}. endAngle = {endAngle}", errorCode, LogLevel.CMD));
            }
            catch (Exception err)
            {
                Log.Add(new LogInfo($"{mapIndex}", "IxArcAStart", err));
            }

            return errorCode == CConst.Success;
        }

        public override bool IxArcATo(int mapIndex, double XCentPosition, double YCentPosition, double endAngle, ref int errorCode)
        {
            throw new NotSupportedException();
        }

        public override bool IxArcAToStart(int mapIndex, double XCentPosition, double YCentPosition, double endAngle, ref int errorCode)
        {
            try
            {
                // Same arc as IxArcAStart, but the centre is given as an absolute position instead
                // of an offset.
                errorCode = SafeNativeMethods.PmIxArcAToStart(devInfo.ID, nodeID, mapIndex, XCentPosition, YCentPosition, endAngle);

                Log.Add(new LogInfo($"{mapIndex}", "PmIxArcAToStart", $"deviceIndex = {devInfo.ID}. nodeID = {nodeID}. XCentPosition = {XCentPosition}. " +
                    $"YCentPosition = {YCentPosition}. endAngle = {endAngle}", errorCode, LogLevel.CMD));
            }
            catch (Exception err)
            {
                Log.Add(new LogInfo($"{mapIndex}", "IxArcAToStart", err));
            }

            return errorCode == CConst.Success;
        }

        public override bool IxArcP(int mapIndex, double XCentOffset, double YCentOffset, double XEndPointDist, double YEndPointDist, int direction, ref int errorCode)
        {
            throw new NotSupportedException();
        }

        public override bool IxArcPStart(int mapIndex, double XCentOffset, double YCentOffset, double XEndPointDist, double YEndPointDist, int direction, ref int errorCode)
        {
            try
            {
                // Arc given by a centre offset, an end-point distance and a direction value, all
                // passed straight to the driver.
                errorCode = SafeNativeMethods.PmIxArcPStart(devInfo.ID, nodeID, mapIndex, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction);

                Log.Add(new LogInfo($"{mapIndex}", "PmIxArcPStart", $"deviceIndex = {devInfo.ID}. nodeID = {nodeID}. XCentOffset = {XCentOffset}. " + $"YCentOffset = {YCentOffset}. XEndPointDist = {XEndPointDist}. YEndPointDist = {YEndPointDist}. direction = {direction}", errorCode, LogLevel.CMD));
            }
            catch (Exception err)
            {
                Log.Add(new LogInfo($"{mapIndex}", "IxArcPStart", err));
            }

            return errorCode == CConst.Success;
        }

        public override bool IxArcPTo(int mapIndex, double XCentPositoin, double YCentPosition, double XEndPosition, double YEndPosition, int direction, ref int errorCode)
        {
            throw new NotSupportedException();
        }

        public override bool IxArcPToStart(int mapIndex, double XCentPositoin, double YCentPosition, double XEndPosition, double YEndPosition, int direction, ref int errorCode)
        {
            try
            {
                // Absolute form of IxArcPStart: the centre and end point are positions, and the
                // direction value is passed through.
                errorCode = SafeNativeMethods.PmIxArcPToStart(devInfo.ID, nodeID, mapIndex, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction);

                Log.Add(new LogInfo($"{mapIndex}", "PmIxArcPToStart", $"deviceIndex = {devInfo.ID}. nodeID = {nodeID}. XCentPositoin = {XCentPositoin}. " +
                    $"YCentPosition = {YCentPosition}. XEndPosition = {XEndPosition}. YEndPosition = {YEndPosition}. direction = {direction}", errorCode, LogLevel.CMD));
            }
            catch (Exception err)
            {
                Log.Add(new LogInfo($"{mapIndex}", "IxArcPToStart", err));
            }

            return errorCode == CConst.Success;
        }

        public override bool IxArc3P(int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode)
        {
            throw new NotSupportedException();
        }

        public override bool IxArc3PStart(int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode)
        {
            try
            {
                // P2 and P3 must each hold at least two elements, with X at index 0 and Y at index
                // 1. Shorter arrays throw IndexOutOfRangeException before the driver is called; it
                // is caught and logged, and the caller's errorCode is unchanged.
                errorCode = SafeNativeMethods.PmIxArc3PStart(ID, nodeID, mapIndex, P2[0], P2[1], P3[0], P3[1], endAngle);

                Log.Add(new LogInfo($"{mapIndex}", "PmIxArc3PStart", $"deviceIndex = {ID}. nodeID = {nodeID}. P2_X = {P2[0]}. P2_Y = {P2[1]}. " +
                    $"P3_X = {P3[0]}. P3_Y = {P3[1]}. endAngle = {endAngle}", errorCode, LogLevel.CMD));
            }
            catch (Exception err)
            {
                Log.Add(new LogInfo($"{mapIndex}", "IxArc3PStart", err));
            }

            return errorCode == CConst.Success;
        }

        public override bool IxArc3PTo(int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode)
        {
            throw new NotSupportedException();
        }

        public override bool IxArc3PToStart(int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode)
        {
            try
            {
                // Absolute form of the three-point arc, with the same two-element requirement on
                // P2 and P3.
                errorCode = SafeNativeMethods.PmIxArc3PToStart(devInfo.ID, nodeID, mapIndex, P2[0], P2[1], P3[0], P3[1], endAngle);

                Log.Add(new LogInfo($"{mapIndex}", "PmIxArc3PToStart", $"deviceIndex = {devInfo.ID}. nodeID = {nodeID}. P2_X = {P2[0]}. P2_Y = {P2[1]}. " +
                    $"P3_X = {P3[0]}. P3_Y = {P3[1]}. endAngle = {endAngle}", errorCode, LogLevel.CMD));
            }
            catch (Exception err)
            {
                Log.Add(new LogInfo($"{mapIndex}", "IxArc3PToStart", err));
            }

            return errorCode == CConst.Success;
        }

        public override bool IxIsBusy(int mapIndex, ref int errorCode)
        {
            // isDone starts at CConst.FALSE, so if the driver call throws, the method reports the
            // group as busy rather than finished.
            int isDone = CConst.FALSE;

            try
            {
                errorCode = SafeNativeMethods.PmIxIsDone(devInfo.ID, nodeID, mapIndex, ref isDone);

                // This poll is logged at level ALL, like the speed-pattern calls, instead of CMD.
                Log.Add(new LogInfo($"{mapIndex}", "PmIxIsDone", $"deviceIndex = {devInfo.ID}. nodeID = {nodeID}. isDone = {isDone}", errorCode, LogLevel.ALL));
            }
            catch (Exception err)
            {
                Log.Add(new LogInfo($"{mapIndex}", "IxIsBusy", err));
            }

            return isDone == CConst.FALSE;
        }

        public override bool IxStop(int mapIndex, int isWaitComplete, ref int errorCode)
        {
            try
            {
                // Only the device, node and map index are sent to the driver.
                errorCode = SafeNativeMethods.PmIxStop(devInfo.ID, nodeID, mapIndex);

                Log.Add(new LogInfo($"{mapIndex}", "PmIxStop", $"deviceIndex = {devInfo.ID}. nodeID = {nodeID}", errorCode, LogLevel.CMD));
            }
            catch (Exception err)
            {
                Log.Add(new LogInfo($"{mapIndex}", "IxStop", err));
            }

            return errorCode == CConst.Success;
        }

        public override bool IxStopEmg(int mapIndex, ref int errorCode)
        {
            try
            {
                // Emergency stop for the whole group at mapIndex.
                errorCode = SafeNativeMethods.PmIxStopEmg(devInfo.ID, nodeID, mapIndex);

                Log.Add(new LogInfo($"{mapIndex}", "PmIxStopEmg", $"deviceIndex = {devInfo.ID}. nodeID = {nodeID}", errorCode, LogLevel.CMD));
            }
            catch (Exception err)
            {
                Log.Add(new LogInfo($"{mapIndex}", "IxStopEmg", err));
            }

            return errorCode == CConst.Success;
        }

        public override bool IxGetSpeedPattern(int mapIndex, ref int isVectorSpeed, ref int speedMode, ref double workSpeed, ref double accel, ref double decel, ref double init, ref double end, ref int errorCode)
        {
            try
            {
                // This overload writes the driver's values straight into the caller's ref
                // variables and leaves the IxSpeed cache unchanged. Only the device ID and map
                // index are passed; no node ID is sent.
                errorCode = SafeNativeMethods.IxGetSpeedPattern(devInfo.ID, mapIndex, ref isVectorSpeed, ref speedMode, ref workSpeed, ref accel, ref decel, ref init, ref end);

                Log.Add(new LogInfo($"{mapIndex}", "IxGetSpeedPattern",
                    $"isVectorSpeed = {IxSpeed[mapIndex].isVectorSpeed}. speedMode = {IxSpeed[mapIndex].speedMode}. init = {IxSpeed[mapIndex].Init}, end = {IxSpeed[mapIndex].end}, " +
                    $"workSpeed = {IxSpeed[mapIndex].workSpeed}. accel = {IxSpeed[mapIndex].accel}. decel = {IxSpeed[mapIndex].decel}"
                    , errorCode, LogLevel.ALL));
            }
            catch (Exception err)
            {
                Log.Add(new LogInfo($"{mapIndex}", "IxGetSpeedPattern", err));
            }

            return errorCode == CConst.Success;
        }

        public override bool IxSetSpeedPattern(int mapIndex, int isVectorSpeed, int speedMode, double workSpeed, double accel, double decel, double init, double end, ref int errorCode)
        {
            try
            {
                // Sends the caller's values directly. The IxSpeed cache is not updated by this
                // overload.
                errorCode = SafeNativeMethods.IxSetSpeedPattern(devInfo.ID, mapIndex, isVectorSpeed, speedMode, workSpeed, accel, decel, init, end);

                Log.Add(new LogInfo($"{mapIndex}", "IxSetSpeedPattern",
                    $"isVectorSpeed = {IxSpeed[mapIndex].isVectorSpeed}. speedMode = {IxSpeed[mapIndex].speedMode}. init = {IxSpeed[mapIndex].Init}, end = {IxSpeed[mapIndex].end}, " +
                    $"workSpeed = {IxSpeed[mapIndex].workSpeed}. accel = {IxSpeed[mapIndex].accel}. decel = {IxSpeed[mapIndex].decel}"
                    , errorCode, LogLevel.ALL));
            }
            catch (Exception err)
            {
                Log.Add(new LogInfo($"{mapIndex}", "IxSetSpeedPattern", err));
            }

            return errorCode == CConst.Success;
        }

        public override bool IxGetSpeedPattern(int mapIndex)
        {
            try
            {
                // Fills the IxSpeed[mapIndex] cache in place through ref arguments. mapIndex must
                // be a valid index into IxSpeed, or the access throws and is logged. Status goes
                // to the errorCode field because this overload has no ref errorCode.
                errorCode = SafeNativeMethods.IxGetSpeedPattern(devInfo.ID, mapIndex, ref IxSpeed[mapIndex].isVectorSpeed, ref IxSpeed[mapIndex].speedMode,
                    ref IxSpeed[mapIndex].workSpeed, ref IxSpeed[mapIndex].accel, ref IxSpeed[mapIndex].decel, ref IxSpeed[mapIndex].Init, ref IxSpeed[mapIndex].end);

                Log.Add(new LogInfo($"{mapIndex}", "IxGetSpeedPattern",
                    $"isVectorSpeed = {IxSpeed[mapIndex].isVectorSpeed}. speedMode = {IxSpeed[mapIndex].speedMode}. init = {IxSpeed[mapIndex].Init}, end = {IxSpeed[mapIndex].end}, " +
                    $"workSpeed = {IxSpeed[mapIndex].workSpeed}. accel = {IxSpeed[mapIndex].accel}. decel = {IxSpeed[mapIndex].decel}"
                    , errorCode, LogLevel.ALL));
            }
            catch (Exception err)
            {
                Log.Add(new LogInfo($"{mapIndex}", "IxGetSpeedPattern", err));
            }

            return errorCode == CConst.Success;
        }

        public override bool IxSetSpeedPattern(int mapIndex)
        {
            try
            {
                // Sends the cached IxSpeed[mapIndex] values. A caller can call
                // IxGetSpeedPattern(mapIndex), change some fields of that entry, then call this to
                // write the whole pattern back without restating the rest.
                errorCode = SafeNativeMethods.IxSetSpeedPattern(devInfo.ID, mapIndex, IxSpeed[mapIndex].isVectorSpeed, IxSpeed[mapIndex].speedMode,
                    IxSpeed[mapIndex].workSpeed, IxSpeed[mapIndex].accel, IxSpeed[mapIndex].decel, IxSpeed[mapIndex].Init, IxSpeed[mapIndex].end);

                Log.Add(new LogInfo($"{mapIndex}", "IxSetSpeedPattern",
                    $"isVectorSpeed = {IxSpeed[mapIndex].isVectorSpeed}. speedMode = {IxSpeed[mapIndex].speedMode}. init = {IxSpeed[mapIndex].Init}, end = {IxSpeed[mapIndex].end}, " +
                    $"workSpeed = {IxSpeed[mapIndex].workSpeed}. accel = {IxSpeed[mapIndex].accel}. decel = {IxSpeed[mapIndex].decel}"
                    , errorCode, LogLevel.ALL));
            }
            catch (Exception err)
            {
                Log.Add(new LogInfo($"{mapIndex}", "IxSetSpeedPattern", err));
            }

            return errorCode == CConst.Success;
        }

        #endregion
    }
}
