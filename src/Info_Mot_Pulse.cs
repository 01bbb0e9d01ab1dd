/*
 * Wraps native motion-controller calls from SafeNativeMethods behind the Info_Mot overrides: Mx
 * methods act on an explicit axis list, and Ix methods act on an interpolation map chosen by
 * mapIndex. The constructor enables the actual-speed check, builds one Info_Axis_Pulse per axis,
 * registers each global axis ID in the shared monitor mask and the ID-to-index map, and sizes the
 * mio status bits. Most command methods follow one shape: make the native call, log its code at
 * CMD level (status reads at ALL), and return true on a zero code. Apart from IxUnMapAxes,
 * exceptions are caught and logged under the method's name. Mx methods and the mapIndex-only speed
 * overloads write the inherited errorCode field, while the other Ix methods write the caller's ref
 * errorCode instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ElvaVia.CMM;

namespace ElvaVia
{
    /// <summary>
    /// Mx calls log under the device Name, and Ix calls log under the map index as text, so one
    /// map's entries can be told apart from the device's own.
    /// </summary>
    public class Info_Mot_Pulse : Info_Mot
    {
        #region Constructor

        /// <summary>
        /// Creates axisCount axes with global IDs axisOffset to axisOffset + axisCount - 1. For
        /// example, axisCount 4 and axisOffset 8 give IDs 8..11 with local indexes 0..3.
        /// </summary>
        public Info_Mot_Pulse(Info_Dev info, int axisCount, int axisOffset = 0)
            : base(info, axisCount, axisOffset)
        {
            // The speed check is enabled with the values logged as isEnable = 1 and interval = 50.
            // The returned code is only stored and logged, so construction continues whatever it
            // is.
            errorCode = SafeNativeMethods.cmmCfgSetActSpdCheck(1, 50);
            Log.Add(new LogInfo(info.Name, "cmmCfgSetActSpdCheck",
                                "isEnable = 1. interval = 50", errorCode, LogLevel.CMD));

            for (int i = 0; i < axisCount; i++)
            {
				// Each axis receives this device and an AInfo holding its local index i, its
				// global ID i + axisOffset, and the offset itself.
				axisList.Add(new Info_Axis_Pulse(this,
			                   new AInfo() { axisIndex = i,
				                             axisID = i + axisOffset,
				                             axisOffset = axisOffset }));
                // Adds the bit for this axis's global ID to the monitor mask. For example,
                // axisOffset 0 and axisCount 3 add 1 + 2 + 4 = 7. The bit must not already be set,
                // or the sum carries into a neighbouring bit. IDs of 32 or more wrap, because C#
                // masks an int shift count to its low five bits.
                MonitorAxis.prvAxisMask += (1 << (i + axisOffset));
                // Maps each global ID back to its local index in axisList. For example, with
                // axisOffset 8, ID 10 maps to index 2.
                axisToIndex.Add(i + axisOffset, i);
            }

            // BitArray takes the bits of the single int with the least significant bit as index 0,
            // giving 32 bits to start from.
            mioItem = new BitArray(new int[]{8223});
            // Resizes to one bit per TCmMioState name. A shorter length drops the high bits, and a
            // longer one pads with false.
            mioItem.Length = Enum.GetNames(typeof(SafeNativeMethods.TCmMioState)).Length;
        }

        #endregion

        #region Motion

        #region MotionInterpolate

        /// <summary>
        /// Starts a combined relative move of the axes in axesList by the matching entries of
        /// distList. numAxes is passed to the native call unchanged.
        /// </summary>
        public override bool MxMoveStart(int numAxes, int[] axesList, double[] distList)
        {
            // Any exception is logged and swallowed, and the result is then false.
            try
            {
                // GetMapInfo gets the same arguments as the native call because the log line then
                // formats mxAxesList and mxParamList rather than the raw arrays.
                GetMapInfo(numAxes, axesList, distList);
                // errorCode here is the inherited field, so the latest Mx result stays readable by
                // other members after this method returns.
                errorCode = SafeNativeMethods.cmmMxMoveStart(numAxes, axesList, distList);
                Log.Add(new LogInfo(Name, "cmmMxMoveStart",
                                    string.Format("numAxes = {0}. axesList = {1}. distList = {2}",
                                                  numAxes, mxAxesList, mxParamList), errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(Name, "MxMoveStart", e));
                return false;
            }

            // Zero from the controller means success. Any other code gives false and remains in
            // errorCode for inspection.
            return errorCode == 0;
        }

        /// <summary>
        /// Same flow as MxMoveStart, but posList supplies target positions in place of distances.
        /// </summary>
        public override bool MxMoveToStart(int numAxes, int[] axesList, double[] posList)
        {
            try
            {
                GetMapInfo(numAxes, axesList, posList);
                errorCode = SafeNativeMethods.cmmMxMoveToStart(numAxes, axesList, posList);
                Log.Add(new LogInfo(Name, "cmmMxMoveToStart",
                                    string.Format("numAxes = {0}. axesList = {1}. posList = {2}",
                                                  numAxes, mxAxesList, mxParamList), errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(Name, "MxMoveToStart", e));
                return false;
            }

            return errorCode == 0;
        }

		/// <summary>
		/// Same flow as MxMoveStart, with an int per axis from dirList in the slot that carries
		/// distances or positions there.
		/// </summary>
		public override bool MxVMoveStart(int numAxes, int[] axesList, int[] dirList)
        {
            try
            {
                GetMapInfo(numAxes, axesList, dirList);
                errorCode = SafeNativeMethods.cmmMxVMoveStart(numAxes, axesList, dirList);
                Log.Add(new LogInfo(Name, "cmmMxVMoveStart",
                                    string.Format("numAxes = {0}. axesList = {1}. dirList = {2}",
                                                  numAxes, mxAxesList, mxParamList), errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(Name, "MxVMoveStart", e));
                return false;
            }

            return errorCode == 0;
        }

        /// <summary>
        /// Only axesList goes to GetMapMask, since a stop carries no per-axis values to record.
        /// </summary>
        public override bool MxStop(int numAxes, int[] axesList)
        {
            try
            {
                GetMapMask(axesList);
                // The wait flag comes from the inherited isWaitCompt field rather than a
                // parameter, so it must be set before calling. Blocking is the literal 0.
                errorCode = SafeNativeMethods.cmmMxStop(numAxes, axesList, isWaitCompt, 0);
                Log.Add(new LogInfo(Name, "cmmMxStop",
                                    string.Format("numAxes = {0}. axesList = {1}. isWaitCompt = {2}. isBlocking = 0",
                                                  numAxes, mxAxesList, isWaitCompt), errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(Name, "MxStop", e));
            }

            return errorCode == 0;
        }

        /// <summary>
        /// Emergency form of MxStop; the native call takes neither a wait nor a blocking flag.
        /// </summary>
        public override bool MxStopEmg(int numAxes, int[] axesList)
        {
            try
            {
                GetMapMask(axesList);
                errorCode = SafeNativeMethods.cmmMxStopEmg(numAxes, axesList);
                Log.Add(new LogInfo(Name, "cmmMxStopEmg",
                                    string.Format("numAxes = {0}. axesList = {1}", numAxes, mxAxesList), errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(Name, "MxStopEmg", e));
            }

            return errorCode == 0;
        }

        /// <summary>
        /// Answers "busy" by reading the controller's done flag for the axes and inverting it.
        /// </summary>
        public override bool MxIsBusy(int numAxes, int[] axesList)
        {
            try
            {
                GetMapMask(axesList);
                // mxIsDone is an inherited field filled by reference. If the call throws, the
                // value left from the previous poll decides the result.
                errorCode = SafeNativeMethods.cmmMxIsDone(numAxes, axesList, ref mxIsDone);
                // Status reads in this class log at ALL rather than CMD, keeping frequent polls at
                // the more verbose level.
                Log.Add(new LogInfo(Name, "cmmMxIsDone",
                                    string.Format("numAxes = {0}. axesList = {1}. isDone = {2}",
                                                  numAxes, mxAxesList, mxIsDone), errorCode, LogLevel.ALL));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(Name, "MxIsDone", e));
            }

            // Only the done flag decides the result, so a done value of 0 returns true whatever
            // code the native call returned.
            return mxIsDone == 0;
        }

        #endregion

        #region Motion Interpolate

        /// <summary>
        /// Registers mapMask as the axis set of interpolation map mapIndex. The second mask sent is
        /// the literal 0.
        /// </summary>
        public override bool IxMapAxes(int mapIndex, int mapMask, int ixMode,
                                       ref int errorCode)
        {
            try
            {
                // Builds the axis list for the log text only, by testing the low AxisCount bits of
                // mapMask. For example, mapMask 5 (binary 101) with AxisCount 4 yields "0,2". Bits
                // at AxisCount or above are still sent to the controller but do not appear in the
                // text.
                List<int> axesList = new List<int>();
                for (int i = 0; i < AxisCount; i++)
                    if (((mapMask >> i) & 1) == 1)
                        axesList.Add(i);

                ixAxes = string.Join(",", axesList);
                // Assigns the ref parameter, which hides the inherited errorCode field within this
                // method, so the field is left unchanged.
                errorCode = SafeNativeMethods.cmmIxMapAxes(mapIndex, mapMask, 0);
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxMapAxes",
                                    string.Format("mapMask1 = {0} ({1})." +
                                                  " mapMask2 = 0", mapMask, ixAxes),
                                    errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxMapAxes", e));
            }

            return errorCode == 0;
        }

        /// <summary>
        /// Map removal is not offered by this class; callers get NotSupportedException instead of a
        /// false result.
        /// </summary>
        public override bool IxUnMapAxes(int mapIndex, ref int errorCode)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Linear interpolation by distances on the axes of map mapIndex. The trailing 1 is the
        /// blocking flag that the log reports as isBlocking = 1.
        /// </summary>
        public override bool IxLine(int mapIndex, double[] distList, ref int errorCode)
        {
            try
            {
                // ixDist holds the comma-joined values for the log, so {1.5, -2} becomes "1.5,-2".
                // Each double is formatted with the current culture, so the decimal separator can
                // vary.
                ixDist = string.Join(",", distList);
                errorCode = SafeNativeMethods.cmmIxLine(mapIndex, distList, 1);
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxLine",
                                    string.Format("distList = {0}. isBlocking = 1", ixDist),
                                    errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxLine", e));
            }

            return errorCode == 0;
        }

        /// <summary>
        /// Same as IxLine, but the native call takes no blocking argument.
        /// </summary>
        public override bool IxLineStart(int mapIndex, double[] distList, ref int errorCode)
        {
            try
            {
                ixDist = string.Join(",", distList);
                errorCode = SafeNativeMethods.cmmIxLineStart(mapIndex, distList);
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxLineStart",
                                    string.Format("distList = {0}", ixDist),
                                    errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxLineStart", e));
            }

            return errorCode == 0;
        }

        /// <summary>
        /// Target-position form of IxLine. The positions still pass through ixDist but are labelled
        /// posList in the log.
        /// </summary>
        public override bool IxLineTo(int mapIndex, double[] positionList, ref int errorCode)
        {
            try
            {
                ixDist = string.Join(",", positionList);
                errorCode = SafeNativeMethods.cmmIxLineTo(mapIndex, positionList, 1);
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxLineTo",
                                    string.Format("posList = {0}. isBlocking = 1", ixDist),
                                    errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxLineTo", e));
            }

            return errorCode == 0;
        }

        /// <summary>
        /// Same as IxLineTo, but without the blocking argument.
        /// </summary>
        public override bool IxLineToStart(int mapIndex, double[] positionList, ref int errorCode)
        {
            try
            {
                ixDist = string.Join(",", positionList);
                errorCode = SafeNativeMethods.cmmIxLineToStart(mapIndex, positionList);
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxLineToStart",
                                    string.Format("posList = {0}", ixDist),
                                    errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxLineToStart", e));
            }

            return errorCode == 0;
        }

        /// <summary>
        /// Arc from a centre offset and endAngle. The blocking flag is the inherited isBlocking
        /// field rather than a literal, so its current value applies.
        /// </summary>
        public override bool IxArcA(int mapIndex, double XCentOffset, double YCentOffset,
                                    double endAngle, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.cmmIxArcA(mapIndex, XCentOffset, YCentOffset,
                                                        endAngle, isBlocking);
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcA",
                                    string.Format("XCentOffset = {0}. YCentOffset = {1}." +
                                                  " endAngle = {2}. isblocking = 1",
                                                  XCentOffset, YCentOffset, endAngle),
                                    errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArcA", e));
            }

            return errorCode == 0;
        }

        /// <summary>
        /// IxArcA without the blocking argument.
        /// </summary>
        public override bool IxArcAStart(int mapIndex, double XCentOffset, double YCentOffset,
                                         double endAngle, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.cmmIxArcAStart(mapIndex, XCentOffset,
                                                             YCentOffset, endAngle);
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcAStart",
                                    string.Format("XCentOffset = {0}. YCentOffset = {1}." +
                                                  " endAngle = {2}",
                                                  XCentOffset, YCentOffset, endAngle),
                                    errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcAStart", e));
            }

            return errorCode == 0;
        }

        /// <summary>
        /// Same as IxArcA, but with a centre position instead of an offset; blocking again comes
        /// from isBlocking.
        /// </summary>
        public override bool IxArcATo(int mapIndex, double XCentPosition, double YCentPosition,
                                      double endAngle, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.cmmIxArcATo(mapIndex, XCentPosition,
                                                          YCentPosition, endAngle,
                                                          isBlocking);
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcATo",
                                    string.Format("XCentPosition = {0}. YCentPosition = {1}." +
                                                  " endAngle = {2}. isblocking = 1",
                                                  XCentPosition, YCentPosition, endAngle),
                                    errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcATo", e));
            }

            return errorCode == 0;
        }

        /// <summary>
        /// IxArcATo without the blocking argument.
        /// </summary>
        public override bool IxArcAToStart(int mapIndex, double XCentPosition, double YCentPosition,
                                           double endAngle, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.cmmIxArcAToStart(mapIndex, XCentPosition,
                                                               YCentPosition, endAngle);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArcAToStart",
                                    string.Format("XCentPosition = {0}. YCentPosition = {1}." +
                                                  " endAngle = {2}",
                                                  XCentPosition, YCentPosition, endAngle),
                                    errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArcAToStart", e));
            }

            return errorCode == 0;
        }

        /// <summary>
        /// Arc from a centre offset, an end-point distance and a direction int, all forwarded
        /// unchanged. Blocking here is the literal 1, not the isBlocking field used by the IxArcA
        /// family.
        /// </summary>
        public override bool IxArcP(int mapIndex, double XCentOffset, double YCentOffset,
                                    double XEndPointDist, double YEndPointDist,
                                    int direction, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.cmmIxArcP(mapIndex, XCentOffset, YCentOffset,
                                                        XEndPointDist, YEndPointDist,
                                                        direction, 1);
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcP",
                                    string.Format("XCentOffset = {0}. YCentOffset = {1}." +
                                                  " XEndPointDist = {2}. YEndPointDist = {3}." +
                                                  " direction = {4}. isBlocking = 1",
                                                  XCentOffset, YCentOffset,
                                                  XEndPointDist, YEndPointDist, direction),
                                    errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcP", e));
            }

            return errorCode == 0;
        }

        /// <summary>
        /// IxArcP without the blocking argument.
        /// </summary>
        public override bool IxArcPStart(int mapIndex, double XCentOffset, double YCentOffset,
                                         double XEndPointDist, double YEndPointDist,
                                         int direction, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.cmmIxArcPStart(mapIndex, XCentOffset, YCentOffset,
                                                             XEndPointDist, YEndPointDist,
                                                             direction);
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcPStart",
                                    string.Format("XCentOffset = {0}. YCentOffset = {1}." +
                                                  " XEndPointDist = {2}. YEndPointDist = {3}." +
                                                  " direction = {4}",
                                                  XCentOffset, YCentOffset,
                                                  XEndPointDist, YEndPointDist, direction),
                                    errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcPStart", e));
            }

            return errorCode == 0;
        }

        /// <summary>
        /// Same as IxArcP, but centre and end point are positions rather than distances; blocking
        /// is the literal 1.
        /// </summary>
        public override bool IxArcPTo(int mapIndex, double XCentPositoin, double YCentPosition,
                                      double XEndPosition, double YEndPosition,
                                      int direction, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.cmmIxArcPTo(mapIndex, XCentPositoin, YCentPosition,
                                                          XEndPosition, YEndPosition,
                                                          direction, 1);
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcPTo",
                                    string.Format("XCentPositoin = {0}. YCentPosition = {1}." +
                                                  " XEndPosition = {2}. YEndPosition = {3}." +
                                                  " direction = {4}. isBlocking = 1",
                                                  XCentPositoin, YCentPosition,
                                                  XEndPosition, YEndPosition, direction),
                                    errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcPTo", e));
            }

            return errorCode == 0;
        }

        /// <summary>
        /// IxArcPTo without the blocking argument.
        /// </summary>
        public override bool IxArcPToStart(int mapIndex, double XCentPositoin, double YCentPosition,
                                           double XEndPosition, double YEndPosition,
                                           int direction, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.cmmIxArcPToStart(mapIndex, XCentPositoin, YCentPosition,
                                                               XEndPosition, YEndPosition,
                                                               direction);
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcPToStart",
                                    string.Format("XCentPositoin = {0}. YCentPosition = {1}." +
                                                  " XEndPosition = {2}. YEndPosition = {3}." +
                                                  " direction = {4}",
                                                  XCentPositoin, YCentPosition,
                                                  XEndPosition, YEndPosition, direction),
                                    errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcPToStart", e));
            }

            return errorCode == 0;
        }

        /// <summary>
        /// Arc through two further points, with P2 and P3 read as [0] = X and [1] = Y. An array
        /// shorter than two throws IndexOutOfRangeException, which is caught and logged, leaving
        /// errorCode at the caller's incoming value. Blocking comes from isBlocking.
        /// </summary>
        public override bool IxArc3P(int mapIndex, double[] P2, double[] P3,
                                     double endAngle, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.cmmIxArc3P(mapIndex, P2[0], P2[1], P3[0], P3[1],
                                                         endAngle, isBlocking);
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArc3P",
                                    string.Format("P2_X = {0}. P2_Y = {1}. P3_X= {2}." +
                                                  " P3_Y = {3}. endAngle = {4}." +
                                                  " isBlocking = 1", P2[0], P2[1],
                                                  P3[0], P3[1], endAngle),
                                    errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArc3P", e));
            }

            return errorCode == 0;
        }

        /// <summary>
        /// IxArc3P without the blocking argument; the same two-element rule applies to P2 and P3.
        /// </summary>
        public override bool IxArc3PStart(int mapIndex, double[] P2, double[] P3,
                                          double endAngle, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.cmmIxArc3PStart(mapIndex, P2[0], P2[1], P3[0], P3[1],
                                                              endAngle);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArc3PStart",
                                    string.Format("P2_X = {0}. P2_Y = {1}. P3_X= {2}." +
                                                  " P3_Y = {3}. endAngle = {4}",
                                                  P2[0], P2[1], P3[0], P3[1], endAngle),
                                    errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArc3PStart", e));
            }

            return errorCode == 0;
        }

        /// <summary>
        /// Target-position form of IxArc3P, with blocking from isBlocking and the same two-element
        /// rule.
        /// </summary>
        public override bool IxArc3PTo(int mapIndex, double[] P2, double[] P3,
                                       double endAngle, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.cmmIxArc3PTo(mapIndex, P2[0], P2[1], P3[0], P3[1],
                                                           endAngle, isBlocking);
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArc3PTo",
                                    string.Format("P2_X = {0}. P2_Y = {1}. P3_X= {2}." +
                                                  " P3_Y = {3}. endAngle = {4}, isBlocking = 1",
                                                  P2[0], P2[1], P3[0], P3[1], endAngle),
                                    errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArc3PTo", e));
            }

            return errorCode == 0;
        }

        /// <summary>
        /// IxArc3PTo without the blocking argument.
        /// </summary>
        public override bool IxArc3PToStart(int mapIndex, double[] P2, double[] P3,
                                            double endAngle, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.cmmIxArc3PToStart(mapIndex, P2[0], P2[1], P3[0], P3[1],
                                                                endAngle);
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArc3PToStart",
                                    string.Format("P2_X = {0}. P2_Y = {1}. P3_X= {2}." +
                                                  " P3_Y = {3}. endAngle = {4}",
                                                  P2[0], P2[1], P3[0], P3[1], endAngle),
                                    errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "cemIxArc3PToStart", e));
            }

            return errorCode == 0;
        }

        /// <summary>
        /// isDone starts at 0, so if the native call throws, the method reports busy. Otherwise it
        /// returns true exactly when the done flag read back is 0, and errorCode does not affect
        /// the result.
        /// </summary>
        public override bool IxIsBusy(int mapIndex, ref int errorCode)
        {
            int isDone = 0;
            try
            {
                errorCode = SafeNativeMethods.cmmIxIsDone(mapIndex, ref isDone);
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxIsDone",
                                    string.Format("isDone = {0}", isDone), errorCode, LogLevel.ALL));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxIsDone", e));
            }

            return isDone == 0;
        }

        /// <summary>
        /// isWaitComplete comes from the caller, unlike MxStop, which reads a field. Blocking is
        /// the literal 1.
        /// </summary>
        public override bool IxStop(int mapIndex, int isWaitComplete, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.cmmIxStop(mapIndex, isWaitComplete, 1);
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxStop",
                                    string.Format("isWaitComplet = {0}. isBlocking = 1",
                                                  isWaitComplete),
                                    errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxStop", e));
            }

            return errorCode == 0;
        }

        /// <summary>
        /// Emergency stop of map mapIndex with no further arguments, so the log's parameter text is
        /// empty.
        /// </summary>
        public override bool IxStopEmg(int mapIndex, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.cmmIxStopEmg(mapIndex);
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxStopEmg",
                                    "", errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxStopEmg", e));
            }

            return errorCode == 0;
        }

        /// <summary>
        /// Reads the speed pattern of map mapIndex directly into the caller's ref variables and ref
        /// errorCode.
        /// </summary>
        public override bool IxGetSpeedPattern(int mapIndex, ref int isVectorSpeed, ref int speedMode, ref double workSpeed, ref double accel, ref double decel, ref double init, ref double end, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.cmmIxGetSpeedPattern(mapIndex, ref isVectorSpeed, ref speedMode,ref workSpeed, ref accel, ref decel);
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxGetSpeedPattern",
                                    string.Format("isVectorSpeed = {0}. speedMode = {1}."+
                                                  " workSpeed = {2}. accel = {3}. decel = {4}",
                                                  isVectorSpeed, speedMode, workSpeed, accel, decel), errorCode, LogLevel.ALL));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxGetSpeedPattern", e));
            }

            return errorCode == 0;
        }

        /// <summary>
        /// Sends the caller's speed values for map mapIndex and reports the native code through ref
        /// errorCode.
        /// </summary>
        public override bool IxSetSpeedPattern(int mapIndex, int isVectorSpeed, int speedMode, double workSpeed, double accel, double decel, double init, double end, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.cmmIxSetSpeedPattern(mapIndex, isVectorSpeed, speedMode, workSpeed, accel, decel);
                Log.Add(new LogInfo(mapIndex.ToString(), "cemIxSpeedPattern_Set",
                                    string.Format("isVectorSpeed = {0}. speedMode = {1}."+
                                                  " workSpeed = {2}. accel = {3}. decel = {4}",
                                                  isVectorSpeed, speedMode, workSpeed, accel, decel), errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxSetSpeedPattern", e));
            }

            return errorCode == 0;
        }

		/// <summary>
		/// Overload that reads into the inherited IxSpeed[mapIndex] entry and writes the inherited
		/// errorCode field. A mapIndex outside IxSpeed throws inside the try, and the exception is
		/// logged.
		/// </summary>
		public override bool IxGetSpeedPattern(int mapIndex)
        {
            try
            {
                errorCode = SafeNativeMethods.cmmIxGetSpeedPattern(mapIndex, ref IxSpeed[mapIndex].isVectorSpeed, ref IxSpeed[mapIndex].speedMode,
                                                                   ref IxSpeed[mapIndex].workSpeed, ref IxSpeed[mapIndex].accel, ref IxSpeed[mapIndex].decel);
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxGetSpeedPattern",
                                    string.Format("isVectorSpeed = {0}. speedMode = {1}."+
                                                  " workSpeed = {2}. accel = {3}. decel = {4}",
                                                  IxSpeed[mapIndex].isVectorSpeed, IxSpeed[mapIndex].speedMode, IxSpeed[mapIndex].workSpeed,
                                                  IxSpeed[mapIndex].accel, IxSpeed[mapIndex].decel), errorCode, LogLevel.ALL));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxGetSpeedPattern", e));
            }

            return errorCode == 0;
        }

		/// <summary>
		/// Sends IxSpeed[mapIndex] as it stands, so that entry must be filled first, for example by
		/// IxGetSpeedPattern(int) followed by edits to its fields.
		/// </summary>
		public override bool IxSetSpeedPattern(int mapIndex)
        {
            try
            {
                errorCode = SafeNativeMethods.cmmIxSetSpeedPattern(mapIndex, IxSpeed[mapIndex].isVectorSpeed, IxSpeed[mapIndex].speedMode, IxSpeed[mapIndex].workSpeed,
                                                                   IxSpeed[mapIndex].accel, IxSpeed[mapIndex].decel);
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxSetSpeedPattern",
                                    string.Format("isVectorSpeed = {0}. speedMode = {1}."+
                                                  " workSpeed = {2}. accel = {3}. decel = {4}",
                                                  IxSpeed[mapIndex].isVectorSpeed, IxSpeed[mapIndex].speedMode, IxSpeed[mapIndex].workSpeed,
                                                  IxSpeed[mapIndex].accel, IxSpeed[mapIndex].decel), errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxSetSpeedPattern", e));
            }

            return errorCode == 0;
        }

        #endregion

        #endregion
    }
}
