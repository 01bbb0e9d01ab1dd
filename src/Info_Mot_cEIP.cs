/*
 * Wraps one multi-axis motion device and forwards every motion request to the cem* functions of
 * SafeNativeMethods. The constructor builds one axis object per axis, records each axis in a bit
 * mask and a global-to-local index map, and switches on a speed check for each axis. Mx methods
 * move or stop a given list of axes, while Ix methods drive an interpolation group chosen by
 * mapIndex. That group must first be bound to axes with IxMapAxes, then its speed pattern may be
 * set, and then line or arc moves run and are polled or stopped. Each method logs its call and
 * result through Log.Add, catches and logs exceptions, and reports success as a bool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using ElvaVia.cEIP;

namespace ElvaVia
{
    /// <summary>
    /// Mx methods and the parameterless speed-pattern overloads keep the native result in the
    /// inherited errorCode field. The other Ix methods write it to the caller's ref errorCode, so
    /// the caller's variable holds the last native result.
    /// </summary>
    public class Info_Mot_cEIP : Info_Mot
    {
        /// <summary>
        /// Runs the base constructor first, then fills the per-axis collections, so axisList,
        /// axisToIndex and the monitor mask end up with one entry or bit per axis in the range
        /// axisOffset to axisOffset + axisCount - 1.
        /// </summary>
        public Info_Mot_cEIP(Info_Dev info, int axisCount, int axisOffset = 0, string name = "", int nodeID = 0)
            : base(info, axisCount, axisOffset, name, nodeID)
        {
            // The nodeID argument has already gone to the base constructor, but here the field is
            // overwritten with info.ID, so the device's ID wins.
            this.nodeID = info.ID;
            this.devInfo = info;
            for (int a = 0; a < axisCount; a++)
            {
                // Each axis object gets its local index a and its global ID a + axisOffset. For
                // example, with axisOffset = 4 the first axis has axisIndex 0 and axisID 4.
                this.axisList.Add(new Info_Axis_cEIP(this, new AInfo() { axisIndex = a, axisID = a + axisOffset, axisOffset = axisOffset }));
                // Shift binds looser than addition, so this is 1 << (a + axisOffset). With
                // axisCount = 3 and axisOffset = 4, it adds 16, 32 and 64, for a total of 112.
                this.MonitorAxis.prvAxisMask += 1 << a + axisOffset;
                // Maps the global axis ID back to its local position, for example 4 -> 0, 5 -> 1
                // and 6 -> 2 when axisOffset is 4. A duplicate global ID would make
                // Dictionary-style Add throw.
                this.axisToIndex.Add(a + axisOffset, a);
                // Turns the speed check on for each global axis with interval 50. errorCode is
                // overwritten on every pass, so after the loop it only holds the result for the
                // last axis.
                this.errorCode = SafeNativeMethods.cemCfgActSpdCheck_Set(a + axisOffset, 1, 50);
                Log.Add(new LogInfo(this.devInfo.Name, "cemCfgActSpdCheck_Set", string.Format("isEnable = 1. interval = 50"), this.errorCode, LogLevel.CMD));
            }
            // The bits of the single integer seed the initial flag values. Setting Length to the
            // number of MioState names then cuts off higher bits, or pads with false bits, so
            // there is exactly one flag per enum member.
            this.mioItem = new BitArray(new int[] { 543 });
            this.mioItem.Length = Enum.GetNames(typeof(SafeNativeMethods.MioState)).Length;
        }
        // 다축이동명령
        public override bool MxMoveStart(int numAxes, int[] axesList, double[] distList)
        {
            try
            {
                // The log line below prints the mxAxesList and mxParamList fields rather than the
                // raw arrays, so the logged text shows whatever those fields hold once GetMapInfo
                // has run with these arguments.
                GetMapInfo(numAxes, axesList, distList);
                this.errorCode = SafeNativeMethods.cemMxMoveStart(numAxes, axesList, distList);
                Log.Add(new LogInfo(this.devInfo.Name, "cemMxMoveStart", string.Format("numAxes = {0}. axesList = {1}. distList = {2}", numAxes, mxAxesList, mxParamList), this.errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(this.Name, "MxMoveStart", ex));
                // Unlike the stop methods, an exception here gives false directly, so a stale
                // errorCode from an earlier call cannot turn a failed start into success.
                return false;
            }
            // The result comes from the field errorCode. If an exception is thrown, false is
            // returned instead.
            return this.errorCode == 0;
        }
        /// <summary>
        /// Follows the same steps as MxMoveStart: map info first, then the native call, then the
        /// log. The difference is that posList goes to cemMxMoveToStart, and on an exception it
        /// returns false.
        /// </summary>
        public override bool MxMoveToStart(int numAxes, int[] axesList, double[] posList)
        {
            try
            {
                GetMapInfo(numAxes, axesList, posList);
                this.errorCode = SafeNativeMethods.cemMxMoveToStart(numAxes, axesList, posList);
                Log.Add(new LogInfo(this.devInfo.Name, "cemMxMoveToStart", string.Format("numAxes = {0}. axesList = {1}. posList = {2}", numAxes, mxAxesList, mxParamList), this.errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(this.Name, "MxMoveToStart", ex));
                return false;
            }
            return this.errorCode == 0;
        }
        /// <summary>
        /// dirList holds one integer per axis and takes the place of a distance list. The same
        /// GetMapInfo preparation and false-on-exception rule apply as in the other Mx starts.
        /// </summary>
        public override bool MxVMoveStart(int numAxes, int[] axesList, int[] dirList)
        {
            try
            {
                GetMapInfo(numAxes, axesList, dirList);
                this.errorCode = SafeNativeMethods.cemMxVMoveStart(numAxes, axesList, dirList);
                Log.Add(new LogInfo(this.devInfo.Name, "cemMxVMoveStart", string.Format("numAxes = {0}. axesList = {1}. dirList = {2}", numAxes, mxAxesList, mxParamList), this.errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(this.Name, "MxVMoveStart", ex));
                return false;
            }
            return this.errorCode == 0;
        }
        /// <summary>
        /// The catch block does not return. If an exception is thrown before the native call
        /// assigns errorCode, the result reflects whatever errorCode held from an earlier call.
        /// </summary>
        public override bool MxStop(int numAxes, int[] axesList)
        {
            try
            {
                GetMapMask(axesList);
                // Passes the isWaitCompt field as the wait flag and a literal 0 as the last
                // argument, which the log text labels isBlocking.
                this.errorCode = SafeNativeMethods.cemMxStop(numAxes, axesList, this.isWaitCompt, 0);
                Log.Add(new LogInfo(this.devInfo.Name, "cemMxStop", string.Format("numAxes = {0}. axesList = {1}. isWaitCompt = {2}. isBlocking = 0", numAxes, mxAxesList, this.isWaitCompt), this.errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(this.Name, "MxStop", ex));
            }
            return this.errorCode == 0;
        }
        /// <summary>
        /// Sends the immediate-stop command for the listed axes. As in MxStop, an exception leaves
        /// errorCode untouched, and the return value then comes from the previous call.
        /// </summary>
        public override bool MxStopEmg(int numAxes, int[] axesList)
        {
            try
            {
                GetMapMask(axesList);
                this.errorCode = SafeNativeMethods.cemMxStopEmg(numAxes, axesList);
                Log.Add(new LogInfo(this.devInfo.Name, "cemMxStopEmg", string.Format("numAxes = {0}. axesList = {1}", numAxes, mxAxesList), this.errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(this.Name, "MxStopEmg", ex));
            }
            return this.errorCode == 0;
        }
        /// <summary>
        /// Polls completion for the listed axes into the mxIsDone field. The log level is ALL
        /// rather than CMD, which keeps these frequent polls apart from command entries.
        /// </summary>
        public override bool MxIsBusy(int numAxes, int[] axesList)
        {
            try
            {
                GetMapMask(axesList);
                this.errorCode = SafeNativeMethods.cemMxIsDone(numAxes, axesList, ref this.mxIsDone);
                Log.Add(new LogInfo(this.devInfo.Name, "cemMxIsDone", string.Format("numAxes = {0}. axesList = {1}. isDone = {2}", numAxes, mxAxesList, this.mxIsDone), this.errorCode, LogLevel.ALL));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(this.Name, "MxIsDone", ex));
            }
            // The result depends only on the isDone flag, not on errorCode. It is true, meaning
            // busy, while the native side reports 0. If the call throws, the flag from the
            // previous poll decides.
            return this.mxIsDone == 0;
        }
        /// <summary>
        /// Binds the interpolation group mapIndex to the axes whose bits are set in mapMask. If an
        /// entry already exists, it unmaps and retries once. The caller's errorCode ends up holding
        /// the last native result.
        /// </summary>
        public override bool IxMapAxes(int mapIndex, int mapMask, int ixMode, ref int errorCode)
        {
            try
            {
                List<int> mapaxis = new List<int>();
                int a = 0;
                // Shift binds tighter than &, so this tests bit a of mapMask. For example, mapMask
                // = 5 with AxisCount = 4 gives [0, 2] and ixAxes "0,2". Bits at or above AxisCount
                // are still sent to the native call but are left out of the list.
                while (a < this.AxisCount) { if ((mapMask >> a & 1) == 1) mapaxis.Add(a); a++; }
                this.ixAxes = string.Join(",", mapaxis);
                // The second mask argument is always 0 here, and the node ID comes from this.ID.
                errorCode = SafeNativeMethods.cemIxMapAxes(mapIndex, this.ID, mapMask, 0);
                Log.Add(new LogInfo(mapIndex.ToString(), "cemIxMapAxes", string.Format("nodeID = {0}. mapMask1 = {1} ({2}). mapMask2 = 0", this.ID, mapMask, this.ixAxes), errorCode));
                // Unmapping overwrites errorCode, and its result is not checked. Only the retried
                // mapping result counts, and there is no second retry if it fails again.
                if (errorCode == -81000) // already mapping entry exist
                {
                    this.IxUnMapAxes(mapIndex, ref errorCode);
                    errorCode = SafeNativeMethods.cemIxMapAxes(mapIndex, this.ID, mapMask, 0);
                    Log.Add(new LogInfo(mapIndex.ToString(), "cemIxMapAxes", string.Format("nodeID = {0}. mapMask1 = {1} ({2}). mapMask2 = 0", this.ID, mapMask, this.ixAxes), errorCode));
                }
            }
            catch (Exception ex) { Log.Add(new LogInfo(mapIndex.ToString(), "IxMapAxes", ex)); }
            // Reads the ref parameter. If the first cemIxMapAxes call throws, the caller's
            // incoming errorCode value decides the result.
            return errorCode == 0;
        }
        /// <summary>
        /// Releases the group mapIndex. IxMapAxes also calls this when the native side reports that
        /// a mapping already exists.
        /// </summary>
        public override bool IxUnMapAxes(int mapIndex, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.cemIxUnMap(mapIndex);
                Log.Add(new LogInfo(mapIndex.ToString(), "cemIxUnMap", string.Format("mapIndex = {0}", mapIndex), errorCode));
            }
            catch (Exception ex) { Log.Add(new LogInfo(mapIndex.ToString(), "cemIxUnMap", ex)); }

            return errorCode == 0;
        }
        /// <summary>
        /// The blocking version of a relative line move: it passes a literal 1 as the last
        /// argument, which the log text calls isBlocking. IxLineStart uses the same distances with
        /// no blocking argument.
        /// </summary>
        public override bool IxLine(int mapIndex, double[] distList, ref int errorCode)
        {
            try
            {
                // ixDist only holds the comma-joined values for the log text. For example, {10,
                // -2.5} becomes "10,-2.5".
                this.ixDist = string.Join(",", distList);
                errorCode = SafeNativeMethods.cemIxLine(mapIndex, distList, 1);
                Log.Add(new LogInfo(mapIndex.ToString(), "cemIxLine", string.Format("distList = {0}. isBlocking = 1", this.ixDist), errorCode));
            }
            catch (Exception ex) { Log.Add(new LogInfo(mapIndex.ToString(), "IxLine", ex)); }
            return errorCode == 0;
        }
        /// <summary>
        /// Same as IxLine, but calls cemIxLineStart, which takes no blocking argument.
        /// </summary>
        public override bool IxLineStart(int mapIndex, double[] distList, ref int errorCode)
        {
            try
            {
                this.ixDist = string.Join(",", distList);
                errorCode = SafeNativeMethods.cemIxLineStart(mapIndex, distList);
                Log.Add(new LogInfo(mapIndex.ToString(), "cemIxLineStart", string.Format("distList = {0}", this.ixDist), errorCode));
            }
            catch (Exception ex) { Log.Add(new LogInfo(mapIndex.ToString(), "IxLineStart", ex)); }
            return errorCode == 0;
        }
        /// <summary>
        /// Passes positionList, not distances, with a literal 1 as the blocking argument. ixDist is
        /// reused for the log text even though it now holds positions.
        /// </summary>
        public override bool IxLineTo(int mapIndex, double[] positionList, ref int errorCode)
        {
            try
            {
                this.ixDist = string.Join(",", positionList);
                errorCode = SafeNativeMethods.cemIxLineTo(mapIndex, positionList, 1);
                Log.Add(new LogInfo(mapIndex.ToString(), "cemIxLineTo", string.Format("posList = {0}. isBlocking = 1", this.ixDist), errorCode));
            }
            catch (Exception ex) { Log.Add(new LogInfo(mapIndex.ToString(), "IxLineTo", ex)); }
            return errorCode == 0;
        }
        /// <summary>
        /// The non-blocking partner of IxLineTo, with the same positionList and log handling.
        /// </summary>
        public override bool IxLineToStart(int mapIndex, double[] positionList, ref int errorCode)
        {
            try
            {
                this.ixDist = string.Join(",", positionList);
                errorCode = SafeNativeMethods.cemIxLineToStart(mapIndex, positionList);
                Log.Add(new LogInfo(mapIndex.ToString(), "cemIxLineToStart", string.Format("posList = {0}", this.ixDist), errorCode));
            }
            catch (Exception ex) { Log.Add(new LogInfo(mapIndex.ToString(), "IxLineToStart", ex)); }
            return errorCode == 0;
        }
        /// <summary>
        /// Unlike the line methods, this passes the isBlocking field instead of a literal to
        /// cemIxArcA, so its value at call time decides the last argument.
        /// </summary>
        public override bool IxArcA(int mapIndex, double XCentOffset, double YCentOffset, double endAngle, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.cemIxArcA(mapIndex, XCentOffset, YCentOffset, endAngle, this.isBlocking);
                Log.Add(new LogInfo(mapIndex.ToString(), "cemIxArcA", string.Format("XCentOffset = {0}. YCentOffset = {1}. endAngle = {2}. isblocking = 1", XCentOffset, YCentOffset, endAngle), errorCode));
            }
            catch (Exception ex) { Log.Add(new LogInfo(mapIndex.ToString(), "IxArcA", ex)); }
            return errorCode == 0;
        }
        /// <summary>
        /// The Start partner of IxArcA, taking the same three values without a blocking argument.
        /// </summary>
        public override bool IxArcAStart(int mapIndex, double XCentOffset, double YCentOffset, double endAngle, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.cemIxArcAStart(mapIndex, XCentOffset, YCentOffset, endAngle);
                Log.Add(new LogInfo(mapIndex.ToString(), "cemIxArcAStart", string.Format("XCentOffset = {0}. YCentOffset = {1}. endAngle = {2}", XCentOffset, YCentOffset, endAngle), errorCode));
            }
            catch (Exception ex) { Log.Add(new LogInfo(mapIndex.ToString(), "IxArcAStart", ex)); }
            return errorCode == 0;
        }
        /// <summary>
        /// Takes the centre as a position rather than an offset, and passes the isBlocking field as
        /// the last argument, like IxArcA.
        /// </summary>
        public override bool IxArcATo(int mapIndex, double XCentPosition, double YCentPosition, double endAngle, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.cemIxArcATo(mapIndex, XCentPosition, YCentPosition, endAngle, this.isBlocking);
                Log.Add(new LogInfo(mapIndex.ToString(), "cemIxArcATo", string.Format("XCentPosition = {0}. YCentPosition = {1}. endAngle = {2}. isblocking = 1", XCentPosition, YCentPosition, endAngle), errorCode));
            }
            catch (Exception ex) { Log.Add(new LogInfo(mapIndex.ToString(), "IxArcATo", ex)); }
            return errorCode == 0;
        }
        /// <summary>
        /// The Start partner of IxArcATo, with no blocking argument.
        /// </summary>
        public override bool IxArcAToStart(int mapIndex, double XCentPosition, double YCentPosition, double endAngle, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.cemIxArcAToStart(mapIndex, XCentPosition, YCentPosition, endAngle);
                Log.Add(new LogInfo(mapIndex.ToString(), "cemIxArcAToStart", string.Format("XCentPosition = {0}. YCentPosition = {1}. endAngle = {2}", XCentPosition, YCentPosition, endAngle), errorCode));
            }
            catch (Exception ex) { Log.Add(new LogInfo(mapIndex.ToString(), "IxArcAToStart", ex)); }
            return errorCode == 0;
        }
        /// <summary>
        /// Describes the arc by its centre offset, its end-point distance and an integer direction.
        /// It passes a literal 1 as the last argument.
        /// </summary>
        public override bool IxArcP(int mapIndex, double XCentOffset, double YCentOffset, double XEndPointDist, double YEndPointDist, int direction, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.cemIxArcP(mapIndex, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction, 1);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArcAToStart", string.Format("XCentOffset = {0}. YCentOffset = {1}. XEndPointDist = {2}. YEndPointDist = {3}. direction = {4}. isBlocking = 1", XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction), errorCode));
            }
            catch (Exception ex) { Log.Add(new LogInfo(mapIndex.ToString(), "IxArcP", ex)); }
            return errorCode == 0;
        }
        /// <summary>
        /// The Start partner of IxArcP, forwarding the same five values with no blocking argument.
        /// </summary>
        public override bool IxArcPStart(int mapIndex, double XCentOffset, double YCentOffset, double XEndPointDist, double YEndPointDist, int direction, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.cemIxArcPStart(mapIndex, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction);
                Log.Add(new LogInfo(mapIndex.ToString(), "cemIxArcPStart", string.Format("XCentOffset = {0}. YCentOffset = {1}. XEndPointDist = {2}. YEndPointDist = {3}. direction = {4}", XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction), errorCode));
            }
            catch (Exception ex) { Log.Add(new LogInfo(mapIndex.ToString(), "IxArcPStart", ex)); }
            return errorCode == 0;
        }
        /// <summary>
        /// Uses centre and end positions instead of offsets, with a literal 1 as the last argument.
        /// </summary>
        public override bool IxArcPTo(int mapIndex, double XCentPositoin, double YCentPosition, double XEndPosition, double YEndPosition, int direction, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.cemIxArcPTo(mapIndex, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction, 1);
                Log.Add(new LogInfo(mapIndex.ToString(), "cemIxArcPTo", string.Format("XCentPositoin = {0}. YCentPosition = {1}. XEndPosition = {2}. YEndPosition = {3}. direction = {4}. isBlocking = 1", XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction), errorCode));
            }
            catch (Exception ex) { Log.Add(new LogInfo(mapIndex.ToString(), "IxArcPTo", ex)); }
            return errorCode == 0;
        }
        /// <summary>
        /// The Start partner of IxArcPTo, forwarding the same five values with no blocking
        /// argument.
        /// </summary>
        public override bool IxArcPToStart(int mapIndex, double XCentPositoin, double YCentPosition, double XEndPosition, double YEndPosition, int direction, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.cemIxArcPToStart(mapIndex, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction);
                Log.Add(new LogInfo(mapIndex.ToString(), "cemIxArcPToStart", string.Format("XCentPositoin = {0}. YCentPosition = {1}. XEndPosition = {2}. YEndPosition = {3}. direction = {4}", XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction), errorCode));
            }
            catch (Exception ex) { Log.Add(new LogInfo(mapIndex.ToString(), "IxArcPToStart", ex)); }
            return errorCode == 0;
        }
        /// <summary>
        /// P2 and P3 must each have at least two elements, with index 0 as X and index 1 as Y. A
        /// shorter array throws inside the try before errorCode is assigned, so the result then
        /// depends on the caller's incoming errorCode. The last argument is the isBlocking field.
        /// </summary>
        public override bool IxArc3P(int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.cemIxArc3P(mapIndex, P2[0], P2[1], P3[0], P3[1], endAngle, this.isBlocking);
                Log.Add(new LogInfo(mapIndex.ToString(), "cemIxArc3P", string.Format("P2_X = {0}. P2_Y = {1}. P3_X= {2}. P3_Y = {3}. endAngle = {4}. isBlocking = 1", P2[0], P2[1], P3[0], P3[1], endAngle), errorCode));
            }
            catch (Exception ex) { Log.Add(new LogInfo(mapIndex.ToString(), "IxArc3P", ex)); }
            return errorCode == 0;
        }
        /// <summary>
        /// Same array rules as IxArc3P: P2 and P3 each need an X at index 0 and a Y at index 1.
        /// </summary>
        public override bool IxArc3PStart(int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.cemIxArc3PStart(mapIndex, P2[0], P2[1], P3[0], P3[1], endAngle);
                Log.Add(new LogInfo(mapIndex.ToString(), "cemIxArc3PStart", string.Format("P2_X = {0}. P2_Y = {1}. P3_X= {2}. P3_Y = {3}. endAngle = {4}", P2[0], P2[1], P3[0], P3[1], endAngle), errorCode));
            } catch (Exception ex) { Log.Add(new LogInfo(mapIndex.ToString(), "IxArc3PStart", ex)); }
            return errorCode == 0;
        }
        /// <summary>
        /// The P2 and P3 index rules match IxArc3P, and the isBlocking field is again the last
        /// argument.
        /// </summary>
        public override bool IxArc3PTo(int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.cemIxArc3PTo(mapIndex, P2[0], P2[1], P3[0], P3[1], endAngle, this.isBlocking);
                Log.Add(new LogInfo(mapIndex.ToString(), "cemIxArc3PTo", string.Format("P2_X = {0}. P2_Y = {1}. P3_X= {2}. P3_Y = {3}. endAngle = {4}, isBlocking = 1", P2[0], P2[1], P3[0], P3[1], endAngle), errorCode));
            }
            catch (Exception ex) { Log.Add(new LogInfo(mapIndex.ToString(), "IxArc3PTo", ex)); }
            return errorCode == 0;
        }
        /// <summary>
        /// The Start partner of IxArc3PTo, with no blocking argument.
        /// </summary>
        public override bool IxArc3PToStart(int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.cemIxArc3PToStart(mapIndex, P2[0], P2[1], P3[0], P3[1], endAngle);
                Log.Add(new LogInfo(mapIndex.ToString(), "cemIxArc3PToStart", string.Format("P2_X = {0}. P2_Y = {1}. P3_X= {2}. P3_Y = {3}. endAngle = {4}", P2[0], P2[1], P3[0], P3[1], endAngle), errorCode));
            }
            catch (Exception ex) { Log.Add(new LogInfo(mapIndex.ToString(), "IxArc3PToStart", ex)); }
            return errorCode == 0;
        }
        /// <summary>
        /// Returns true while the group is still moving, meaning the native call reported isDone =
        /// 0. The native errorCode goes to the caller but does not change the bool result.
        /// </summary>
        public override bool IxIsBusy(int mapIndex, ref int errorCode)
        {
            // Starts at 0, so if the native call throws before writing isDone, the method reports
            // the group as busy.
            int isDone = 0;
            try
            {
                errorCode = SafeNativeMethods.cemIxIsDone(mapIndex, ref isDone);
                Log.Add(new LogInfo(mapIndex.ToString(), "cemIxIsDone", string.Format("isDone = {0}", isDone), errorCode, LogLevel.ALL));
            }
            catch (Exception ex) { Log.Add(new LogInfo(mapIndex.ToString(), "IxIsDone", ex)); }
            return isDone == 0;
        }
        /// <summary>
        /// Sends only mapIndex to cemIxStop, so isWaitComplete has no effect on the native call in
        /// this method.
        /// </summary>
        public override bool IxStop(int mapIndex, int isWaitComplete, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.cemIxStop(mapIndex);
                Log.Add(new LogInfo(mapIndex.ToString(), "cemIxStop", "", errorCode, LogLevel.CMD));
            }
            catch (Exception ex) { Log.Add(new LogInfo(mapIndex.ToString(), "IxStop", ex)); }
            return errorCode == 0;
        }
        /// <summary>
        /// Issues the immediate stop for the group and logs it at CMD level, like IxStop.
        /// </summary>
        public override bool IxStopEmg(int mapIndex, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.cemIxStopEmg(mapIndex);
                Log.Add(new LogInfo(mapIndex.ToString(), "cemIxStopEmg", "", errorCode, LogLevel.CMD));
            }
            catch (Exception ex) { Log.Add(new LogInfo(mapIndex.ToString(), "IxStopEmg", ex)); }
            return errorCode == 0;
        }
        /// <summary>
        /// Only isVectorSpeed, speedMode, workSpeed, accel and decel are filled by the native call.
        /// init and end are passed back to the caller unchanged.
        /// </summary>
        public override bool IxGetSpeedPattern(int mapIndex, ref int isVectorSpeed, ref int speedMode, ref double workSpeed, ref double accel, ref double decel, ref double init, ref double end, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.cemIxSpeedPattern_Get(mapIndex, ref isVectorSpeed, ref speedMode, ref workSpeed, ref accel, ref decel);
                Log.Add(new LogInfo(mapIndex.ToString(), "cemIxSpeedPattern_Get", string.Format("isVectorSpeed = {0}. speedMode = {1}. workSpeed = {2}. accel = {3}. decel = {4}", isVectorSpeed, speedMode, workSpeed, accel, decel), errorCode, LogLevel.ALL));
            }
            catch (Exception ex) { Log.Add(new LogInfo(mapIndex.ToString(), "IxGetSpeedPattern", ex)); }
            return errorCode == 0;
        }
        /// <summary>
        /// Sends five of the values to cemIxSpeedPattern_Set. init and end are accepted but not
        /// forwarded.
        /// </summary>
        public override bool IxSetSpeedPattern(int mapIndex, int isVectorSpeed, int speedMode, double workSpeed, double accel, double decel, double init, double end, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.cemIxSpeedPattern_Set(mapIndex, isVectorSpeed, speedMode, workSpeed, accel, decel);
                Log.Add(new LogInfo(mapIndex.ToString(), "cemIxSpeedPattern_Set", string.Format("isVectorSpeed = {0}. speedMode = {1}. workSpeed = {2}. accel = {3}. decel = {4}", isVectorSpeed, speedMode, workSpeed, accel, decel), errorCode, LogLevel.CMD));
            }
            catch (Exception ex) { Log.Add(new LogInfo(mapIndex.ToString(), "IxSetSpeedPattern", ex)); }
            return errorCode == 0;
        }
        /// <summary>
        /// Reads the group's speed pattern straight into the fields of IxSpeed[mapIndex], so that
        /// entry acts as the local copy. mapIndex must be a valid index into IxSpeed, or the access
        /// throws and is logged. This overload stores its result in the errorCode field rather than
        /// a ref parameter.
        /// </summary>
        public override bool IxGetSpeedPattern(int mapIndex)
        {
            try
            {
                errorCode = SafeNativeMethods.cemIxSpeedPattern_Get(mapIndex,
                    ref this.IxSpeed[mapIndex].isVectorSpeed,
                    ref this.IxSpeed[mapIndex].speedMode,
                    ref this.IxSpeed[mapIndex].workSpeed,
                    ref this.IxSpeed[mapIndex].accel,
                    ref this.IxSpeed[mapIndex].decel);
                Log.Add(new LogInfo(mapIndex.ToString(), "cemIxSpeedPattern_Get",
                    string.Format("isVectorSpeed = {0}. speedMode = {1}. workSpeed = {2}. accel = {3}. decel = {4}",
                        this.IxSpeed[mapIndex].isVectorSpeed,
                        this.IxSpeed[mapIndex].speedMode,
                        this.IxSpeed[mapIndex].workSpeed,
                        this.IxSpeed[mapIndex].accel,
                        this.IxSpeed[mapIndex].decel), errorCode, LogLevel.ALL));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxGetSpeedPattern", ex));
            }
            return errorCode == 0;
        }
        /// <summary>
        /// Sends the values currently stored in IxSpeed[mapIndex]. A safe order is to call
        /// IxGetSpeedPattern(mapIndex) first, change the fields, then call this, so untouched
        /// fields keep the device's values.
        /// </summary>
        public override bool IxSetSpeedPattern(int mapIndex)
        {
            try
            {
                errorCode = SafeNativeMethods.cemIxSpeedPattern_Set(mapIndex,
                this.IxSpeed[mapIndex].isVectorSpeed,
                this.IxSpeed[mapIndex].speedMode,
                this.IxSpeed[mapIndex].workSpeed,
                this.IxSpeed[mapIndex].accel,
                this.IxSpeed[mapIndex].decel);
                Log.Add(new LogInfo(mapIndex.ToString(), "cemIxSpeedPattern_Set",
                    string.Format("isVectorSpeed = {0}. speedMode = {1}. workSpeed = {2}. accel = {3}. decel = {4}",
                        this.IxSpeed[mapIndex].isVectorSpeed,
                        this.IxSpeed[mapIndex].speedMode,
                        this.IxSpeed[mapIndex].workSpeed,
                        this.IxSpeed[mapIndex].accel,
                        this.IxSpeed[mapIndex].decel), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxSetSpeedPattern", ex));
            }
            return errorCode == 0;
        }
    }
}
