/*
 * Wraps a motion device's SSCNET3 native functions (SafeNativeMethods) as an Info_Mot
 * implementation. The constructor reads the device's axis bitmask and builds one Info_Axis_SSCNET
 * per set bit. Each override forwards one multi-axis (Mx) or map-based (Ix) command to the native
 * layer for devInfo.ID, logs the call with its result code, catches and logs any exception, and
 * reports success as a zero result code. Mx methods and the two single-argument speed pattern
 * overloads store the result in the errorCode field. The other Ix methods write it to the caller's
 * ref errorCode. The single-argument speed pattern overloads read and write the cached IxSpeed
 * entry for a map index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ElvaVia.SSCNET3;

namespace ElvaVia
{
    /// <summary>
    /// Motion device driven through the SSCNET3 native calls. devInfo, axisList, axisToIndex,
    /// errorCode, IxSpeed and the mx/ix text fields are not declared here and hold the state these
    /// methods read and write.
    /// </summary>
    public class Info_Mot_SSCNET : Info_Mot
    {
        /// <summary>
        /// Runs the base constructor first, then discovers the axes from the device's bitmask, so
        /// axisList and axisToIndex are filled before any command method is used.
        /// </summary>
        public Info_Mot_SSCNET(Info_Dev info, int axisCount, int axisOffset = 0, string name = "", int nodeID = 0)
            : base(info, axisCount, axisOffset, name, nodeID)
        {
            // Each set bit of axisMap marks one axis number. The call's result code lands in
            // errorCode, and the loop below runs on whatever axisMap then holds.
            int axisMap = 0;
            errorCode = SafeNativeMethods.GnGetAxisMap(devInfo.ID, ref axisMap);

            int i = 0;
            // Walks bit positions upward until the mask built in MonitorAxis.prvAxisMask is no
            // longer below axisMap. With prvAxisMask starting at 0 and axisMap = 11 (binary 1011):
            // bit 0 adds 1 (index 0), bit 1 adds 2 (index 1), bit 2 is skipped, and bit 3 adds 8
            // (index 2). The mask then equals 11 and the loop ends. If axisMap is 0 and the mask
            // is not negative, no axes are added.
            while (MonitorAxis.prvAxisMask < axisMap)
            {
                // Clear bits have no axis, so the loop only moves on to the next position.
                if (((axisMap >> i) & 1) == 0)
                {
                    i++;
                    continue;
                }

                // The bit is added to a mask reached through the MonitorAxis type rather than this
                // instance, so its value carries over between constructions and affects when later
                // loops stop.
                MonitorAxis.prvAxisMask += 1 << i;
                // Records hardware bit number to list position before the Add below, so
                // axisList.Count is exactly the index the new axis will get.
                this.axisToIndex.Add(i, this.axisList.Count);
                // axisIndex is also read before the Add, so it matches the value just stored in
                // axisToIndex, and axisID keeps the raw bit number. The servo type is a cast of
                // devInfo.DeviceType.
                this.axisList.Add(new Info_Axis_SSCNET(this, new AInfo { axisIndex = axisList.Count, axisID = i, servoType = (Item.ServoType)devInfo.DeviceType }));
                i++;
            }
            // BitArray built from a single int holds 32 bits, taken low bit first from the
            // constant's binary form.
            mioItem = new BitArray(new int[] { 1905 });
            // Setting Length to the number of IoST_S names truncates the 32 bits or pads the extra
            // positions with false.
            mioItem.Length = Enum.GetNames(typeof(NEMO_Def.SafeNativeMethods.IoST_S)).Length;
        }
        #region Function
        /// <summary>
        /// Starts a move on the listed axes with one distance per axis. Returns false on any
        /// exception, otherwise true only when the native result code is 0.
        /// </summary>
        public override bool MxMoveStart(int numAxes, int[] axesList, double[] distList)
        {
            try
            {
                // GetMapInfo runs before the native call, and the log line prints the mxAxesList
                // and mxParamList fields rather than the raw argument arrays.
                GetMapInfo(numAxes, axesList, distList);
                errorCode = SafeNativeMethods.MxMoveStart(devInfo.ID, numAxes, axesList, distList);
                Log.Add(new LogInfo(devInfo.Name, "MxMoveStart", string.Format("deviceIndex = {0}. numAxes = {1}. axesList = {2}. distList = {3}", devInfo.ID,
                    numAxes, mxAxesList, mxParamList), errorCode, LogLevel.CMD));
            }
            catch (Exception a)
            {
                // Logged under Name rather than devInfo.Name. The method returns false here
                // without looking at errorCode.
                Log.Add(new LogInfo(Name, "MxMoveStart", a));
                return false;
            }
            return errorCode == 0;
        }
        /// <summary>
        /// Same sequence as MxMoveStart, but passes target positions instead of distances to the
        /// native call.
        /// </summary>
        public override bool MxMoveToStart(int numAxes, int[] axesList, double[] posList)
        {
            try
            {
                // Fills the mx text fields that the log line below prints.
                GetMapInfo(numAxes, axesList, posList);
                errorCode = SafeNativeMethods.MxMoveToStart(devInfo.ID, numAxes, axesList, posList);
                Log.Add(new LogInfo(devInfo.Name, "MxMoveToStart", string.Format("deviceIndex = {0}. numAxes = {1}. axesList = {2}. posList = {3}", devInfo.ID,
                    numAxes, mxAxesList, mxParamList), errorCode, LogLevel.CMD));
            }
            catch (Exception a)
            {
                Log.Add(new LogInfo(Name, "MxMoveToStart", a));
                return false;
            }
            return errorCode == 0;
        }
        /// <summary>
        /// Same sequence as MxMoveStart, with one direction value per axis passed as ints to the
        /// velocity-move call.
        /// </summary>
        public override bool MxVMoveStart(int numAxes, int[] axesList, int[] dirList)
        {
            try
            {
                GetMapInfo(numAxes, axesList, dirList);
                errorCode = SafeNativeMethods.MxVMoveStart(devInfo.ID, numAxes, axesList, dirList);
                Log.Add(new LogInfo(devInfo.Name, "MxVMoveStart", string.Format("deviceIndex = {0}. numAxes = {1}. axesList = {2}. dirList = {3}", devInfo.ID,
                    numAxes, mxAxesList, mxParamList), errorCode, LogLevel.CMD));
            }
            catch (Exception a)
            {
                Log.Add(new LogInfo(Name, "MxVMoveStart", a));
                return false;
            }
            return errorCode == 0;
        }
        /// <summary>
        /// Stops the listed axes. The catch does not return, so after an exception the result
        /// reflects errorCode as last assigned, possibly by an earlier call.
        /// </summary>
        public override bool MxStop(int numAxes, int[] axesList)
        {
            try
            {
                // GetMapMask is given only axesList here, and the log prints mxAxesList
                // afterwards.
                GetMapMask(axesList);
                errorCode = SafeNativeMethods.MxStop(devInfo.ID, numAxes, axesList);
                Log.Add(new LogInfo(devInfo.Name, "MxStop", string.Format("deviceIndex = {0}. numAxes = {1}. axesList = {2}", devInfo.ID,
                    numAxes, mxAxesList), errorCode, LogLevel.CMD));
            }
            catch (Exception a)
            {
                Log.Add(new LogInfo(Name, "MxStop", a));
            }
            return errorCode == 0;
        }
        /// <summary>
        /// Same shape as MxStop, calling the emergency stop. An exception likewise leaves the
        /// result to the previous errorCode.
        /// </summary>
        public override bool MxStopEmg(int numAxes, int[] axesList)
        {
            try
            {
                GetMapMask(axesList);
                errorCode = SafeNativeMethods.MxStopEmg(devInfo.ID, numAxes, axesList);
                Log.Add(new LogInfo(devInfo.Name, "MxStopEmg", string.Format("deviceIndex = {0}. numAxes = {1}. axesList = {2}", devInfo.ID,
                    numAxes, mxAxesList), errorCode, LogLevel.CMD));
            }
            catch (Exception a)
            {
                Log.Add(new LogInfo(Name, "MxStopEmg", a));
            }
            return errorCode == 0;
        }
        /// <summary>
        /// Reports busy as true when the native done flag mxIsDone is 0. The result ignores
        /// errorCode, so a failed query returns whatever mxIsDone already held.
        /// </summary>
        public override bool MxIsBusy(int numAxes, int[] axesList)
        {
            try
            {
                GetMapMask(axesList);
                errorCode = SafeNativeMethods.MxIsDone(devInfo.ID, numAxes, axesList, ref mxIsDone);
                // Logged at LogLevel.ALL rather than CMD, like the other status and speed queries
                // in this class.
                Log.Add(new LogInfo(devInfo.Name, "MxIsDone", string.Format("deviceIndex = {0}. numAxes = {1}. axesList = {2}. isDone = {3}", devInfo.ID,
                    numAxes, mxAxesList, mxIsDone), errorCode, LogLevel.ALL));
            }
            catch (Exception a)
            {
                Log.Add(new LogInfo(Name, "MxIsDone", a));
            }
            return mxIsDone == 0;
        }
        /// <summary>
        /// The ref errorCode parameter hides the errorCode field, so this method and the other Ix
        /// methods that take it write the caller's variable and leave the field unchanged.
        /// </summary>
        public override bool IxMapAxes(int mapIndex, int mapMask, int ixMode, ref int errorCode)
        {
            try
            {
                List<int> list = new List<int>();
                // Builds readable axis numbers for the log only. For example, mapMask = 5 gives
                // "0,2". Bits at or above devInfo.maxAxisCount are left out of the text, but the
                // full mapMask still goes to the native call unchanged.
                for (int i = 0; i < devInfo.maxAxisCount; i++)
                {
                    if (((mapMask >> i) & 1) == 1)
                        list.Add(i);
                }
                ixAxes = string.Join(",", list);
                errorCode = SafeNativeMethods.IxMapAxes(devInfo.ID, mapIndex, mapMask, ixMode);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxMapAxes", string.Format("deviceIndex = {0}. mapMask = {1} ({2}). ixMode = {3}", devInfo.ID, mapMask,
                    ixAxes, ixMode), errorCode, LogLevel.CMD));
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxMapAxes", e));
            }
            return errorCode == 0;
        }
        /// <summary>
        /// Releases the axis binding for mapIndex. Success is a zero code written to the caller's
        /// errorCode.
        /// </summary>
        public override bool IxUnMapAxes(int mapIndex, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.IxUnMapAxes(devInfo.ID, mapIndex);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxUnMapAxes", string.Format("deviceIndex = {0}. mapIndex = {1}", devInfo.ID, mapIndex), errorCode, LogLevel.CMD));
            }
            catch (Exception a)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "cemIxUnMap", a));
            }
            return errorCode == 0;
        }
        /// <summary>
        /// Line move by distances on the mapped axes. The literal 1 in the last argument is the
        /// blocking flag the log line reports.
        /// </summary>
        public override bool IxLine(int mapIndex, double[] distList, ref int errorCode)
        {
            try
            {
                // ixDist keeps the joined distances for the log and is overwritten by each line
                // method.
                ixDist = string.Join(",", distList);
                errorCode = SafeNativeMethods.IxLine(devInfo.ID, mapIndex, distList, 1);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxLine", string.Format("deviceList = {0}. distList = {1}. isBlocking = 1", devInfo.ID,
                    ixDist), errorCode, LogLevel.CMD));
            }
            catch (Exception a)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxLine", a));
            }
            return errorCode == 0;
        }
        /// <summary>
        /// Non-blocking counterpart of IxLine: the native start call takes no blocking argument.
        /// </summary>
        public override bool IxLineStart(int mapIndex, double[] distList, ref int errorCode)
        {
            try
            {
                ixDist = string.Join(",", distList);
                errorCode = SafeNativeMethods.IxLineStart(devInfo.ID, mapIndex, distList);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxLineStart", string.Format("deviceIndex = {0}. distList = {1}", devInfo.ID,
                    ixDist), errorCode, LogLevel.CMD));
            }
            catch (Exception a)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxLineStart", a));
            }
            return errorCode == 0;
        }
        /// <summary>
        /// Line move to absolute positions, always passing 1 as the blocking flag.
        /// </summary>
        public override bool IxLineTo(int mapIndex, double[] positionList, ref int errorCode)
        {
            try
            {
                ixDist = string.Join(",", positionList);
                errorCode = SafeNativeMethods.IxLineTo(devInfo.ID, mapIndex, positionList, 1);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxLineTo", string.Format("deviceList = {0}. posList = {1}. isBlocking = 1", devInfo.ID,
                    ixDist), errorCode, LogLevel.CMD));
            }
            catch (Exception a)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxLineTo", a));
            }
            return errorCode == 0;
        }
        /// <summary>
        /// Start-only form of IxLineTo, with no blocking argument.
        /// </summary>
        public override bool IxLineToStart(int mapIndex, double[] positionList, ref int errorCode)
        {
            try
            {
                ixDist = string.Join(",", positionList);
                errorCode = SafeNativeMethods.IxLineToStart(devInfo.ID, mapIndex, positionList);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxLineToStart", string.Format("deviceIndex = {0}. posList = {1}", devInfo.ID,
                    ixDist), errorCode, LogLevel.CMD));
            }
            catch (Exception a)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxLineToStart", a));
            }
            return errorCode == 0;
        }
        /// <summary>
        /// Arc given by center offsets and end angle. The blocking argument comes from the
        /// isBlocking field, so its effect depends on that field's current value, which is also
        /// logged.
        /// </summary>
        public override bool IxArcA(int mapIndex, double XCentOffset, double YCentOffset, double endAngle, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.IxArcA(devInfo.ID, mapIndex, XCentOffset, YCentOffset, endAngle, isBlocking);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArcA", string.Format("deviceIndex = {0}. XCentOffset = {1}. YCentOffset = {2}. endAngle = {3}. isblocking = {4}", devInfo.ID,
                    XCentOffset, YCentOffset, endAngle, isBlocking), errorCode, LogLevel.CMD));
            }
            catch (Exception a)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArcA", a));
            }
            return errorCode == 0;
        }

        /// <summary>
        /// Start-only arc by center offset and end angle, with no blocking argument.
        /// </summary>
        public override bool IxArcAStart(int mapIndex, double XCentOffset, double YCentOffset, double endAngle, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.IxArcAStart(devInfo.ID, mapIndex, XCentOffset, YCentOffset, endAngle);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArcAStart", string.Format("deviceIndex = {0}. XCentOffset = {1}. YCentOffset = {2}. endAngle = {3}", devInfo.ID,
                    XCentOffset, YCentOffset, endAngle), errorCode, LogLevel.CMD));
            }
            catch (Exception a)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcAStart", a));
            }
            return errorCode == 0;
        }
        /// <summary>
        /// Arc around an absolute center position. Like IxArcA, it passes the isBlocking field as
        /// the blocking argument.
        /// </summary>
        public override bool IxArcATo(int mapIndex, double XCentPosition, double YCentPosition, double endAngle, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.IxArcATo(devInfo.ID, mapIndex, XCentPosition, YCentPosition, endAngle, isBlocking);
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcATo", string.Format("deviceI = {0}. XCentPosition = {1}. YCentPosition = {2}. endAngle = {3}. isBlocking = 1", devInfo.ID,
                    XCentPosition, YCentPosition, endAngle), errorCode, LogLevel.CMD));
            }
            catch (Exception a)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcATo", a));
            }
            return errorCode == 0;
        }
        /// <summary>
        /// Start-only form of IxArcATo, with no blocking argument.
        /// </summary>
        public override bool IxArcAToStart(int mapIndex, double XCentPosition, double YCentPosition, double endAngle, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.IxArcAToStart(devInfo.ID, mapIndex, XCentPosition, YCentPosition, endAngle);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArcAToStart", string.Format("deviceIndex = {0}. XCentPosition = {1}. YCentPosition = {2}. endAngle = {3}", devInfo.ID,
                    XCentPosition, YCentPosition, endAngle), errorCode, LogLevel.CMD));
            }
            catch (Exception a)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArcAToStart", a));
            }
            return errorCode == 0;
        }
        /// <summary>
        /// Arc given by center offset and end point distance, with direction passed through
        /// unchanged and a literal 1 as the blocking flag.
        /// </summary>
        public override bool IxArcP(int mapIndex, double XCentOffset, double YCentOffset, double XEndPointDist, double YEndPointDist, int direction, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.IxArcP(devInfo.ID, mapIndex, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction, 1);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArcP", string.Format("deviceIndex = {0}. XCentPosition = {1}. YCentPosition = {2}. XEndPointDist = {3}. YEndPointDist = {4}. direction = {5}. isBlocking = 1", devInfo.ID,
                    XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction), errorCode, LogLevel.CMD));
            }
            catch (Exception a)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcP", a));
            }
            return errorCode == 0;
        }
        /// <summary>
        /// Start-only form of IxArcP, with no blocking argument.
        /// </summary>
        public override bool IxArcPStart(int mapIndex, double XCentOffset, double YCentOffset, double XEndPointDist, double YEndPointDist, int direction, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.IxArcPStart(devInfo.ID, mapIndex, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArcPStart", string.Format("deviceIndex = {0}. XCentOffset = {1}. YCentOffset = {2}. XEndPointDist = {3}. YEndPointDist = {4}. direction = {5}", devInfo.ID,
                    XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction), errorCode, LogLevel.CMD));
            }
            catch (Exception a)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcPStart", a));
            }
            return errorCode == 0;
        }
        /// <summary>
        /// Arc by absolute center and end positions, always passing 1 as the blocking flag.
        /// </summary>
        public override bool IxArcPTo(int mapIndex, double XCentPositoin, double YCentPosition, double XEndPosition, double YEndPosition, int direction, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.IxArcPTo(devInfo.ID, mapIndex, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction, 1);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArcPTo", string.Format("deviceIndex = {0}. XCentPositoin = {1}. YCentPosition = {2}. XEndPosition = {3}. YEndPosition = {4}. direction = {5}. isBlocking = 1", devInfo.ID,
                    XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction), errorCode, LogLevel.CMD));
            }
            catch (Exception a)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcPTo", a));
            }
            return errorCode == 0;
        }
        /// <summary>
        /// Start-only form of IxArcPTo, with no blocking argument.
        /// </summary>
        public override bool IxArcPToStart(int mapIndex, double XCentPositoin, double YCentPosition, double XEndPosition, double YEndPosition, int direction, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.IxArcPToStart(devInfo.ID, mapIndex, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArcPToStart", string.Format("deviceIndex = {0}. XCentPositoin = {1}. YCentPosition = {2}. XEndPosition = {3}. YEndPosition = {4}. direction = {5}", devInfo.ID,
                    XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction), errorCode, LogLevel.CMD));
            }
            catch (Exception a)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcPToStart", a));
            }
            return errorCode == 0;
        }
        /// <summary>
        /// Three-point arc using the isBlocking field. The log reads P2[0], P2[1], P3[0] and P3[1].
        /// Arrays with fewer than two elements make the log throw after the native call, so the
        /// exception is logged but the return still reflects the native result code.
        /// </summary>
        public override bool IxArc3P(int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.IxArc3P(devInfo.ID, mapIndex, P2, P3, endAngle, isBlocking);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArc3P", string.Format("deviceIndex = {0}. P2_X = {1}. P2_Y = {2}. P3_X  = {3}. P3_Y = {4}. endAngle = {5}. isBlocking = 1", devInfo.ID,
                    P2[0], P2[1], P3[0], P3[1], endAngle), errorCode, LogLevel.CMD));
            }
            catch (Exception a)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArc3P", a));
            }
            return errorCode == 0;
        }
        /// <summary>
        /// Start-only three-point arc. Its log has the same two-element need on P2 and P3 as
        /// IxArc3P.
        /// </summary>
        public override bool IxArc3PStart(int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.IxArc3PStart(devInfo.ID, mapIndex, P2, P3, endAngle);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArc3PStart", string.Format("deviceIndex = {0}. P2_X = {1}. P2_Y = {2}. P3_X = {3}. P3_Y = {4}. endAngle = {5}", devInfo.ID,
                    P2[0], P2[1], P3[0], P3[1], endAngle), errorCode, LogLevel.CMD));
            }
            catch (Exception a)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArc3PStart", a));
            }
            return errorCode == 0;
        }
        /// <summary>
        /// Three-point arc form that calls IxArc3PTo, again taking the blocking argument from the
        /// isBlocking field.
        /// </summary>
        public override bool IxArc3PTo(int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.IxArc3PTo(devInfo.ID, mapIndex, P2, P3, endAngle, isBlocking);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArc3PTo", string.Format("deviceIndex = {0}. P2_X = {1}. P2_Y = {2}. P3_X = {3}. P3_Y = {4}. endAngle = {5}. isBlocking = 1", devInfo.ID,
                    P2[0], P2[1], P3[0], P3[1], endAngle), errorCode, LogLevel.CMD));
            }
            catch (Exception a)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArc3PTo", a));
            }
            return errorCode == 0;
        }
        /// <summary>
        /// Start-only form of IxArc3PTo, with no blocking argument.
        /// </summary>
        public override bool IxArc3PToStart(int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.IxArc3PToStart(devInfo.ID, mapIndex, P2, P3, endAngle);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArc3PToStart", string.Format("deviceIndex = {0}. P2_X = {1}. P2_Y = {2}. P3_X = {3}. P3_Y = {4}. endAngle = {5}", devInfo.ID,
                    P2[0], P2[1], P3[0], P3[1], endAngle), errorCode, LogLevel.CMD));
            }
            catch (Exception a)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "cemIxArc3PToStart", a));
            }
            return errorCode == 0;
        }
        /// <summary>
        /// Returns true while the native done flag is 0. isDone starts at 0, so if the call throws,
        /// the map is reported busy.
        /// </summary>
        public override bool IxIsBusy(int mapIndex, ref int errorCode)
        {
            int isDone = 0;
            try
            {
                errorCode = SafeNativeMethods.IxIsDone(devInfo.ID, mapIndex, ref isDone);
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxIsDone", string.Format("deviceIndex = {0}. isDone = {1}", devInfo.ID, isDone), errorCode, LogLevel.ALL));
            }
            catch (Exception a)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxIsDone", a));
            }
            return isDone == 0;
        }
        /// <summary>
        /// isWaitComplete is passed through unchanged, and 1 is always sent as the blocking flag.
        /// </summary>
        public override bool IxStop(int mapIndex, int isWaitComplete, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.IxStop(devInfo.ID, mapIndex, isWaitComplete, 1);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxStop", string.Format("deviceIndex = {0}. isWaitComplet = {1}. isBlocking = 1", devInfo.ID,
                    isWaitComplete), errorCode, LogLevel.CMD));
            }
            catch (Exception a)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxStop", a));
            }
            return errorCode == 0;
        }
        /// <summary>
        /// Emergency stop for the map. Only the device index goes in the log text.
        /// </summary>
        public override bool IxStopEmg(int mapIndex, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.IxStopEmg(devInfo.ID, mapIndex);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxStopEmg", string.Format("deviceIndex = {0}", devInfo.ID), errorCode, LogLevel.CMD));
            }
            catch (Exception a)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxStopEmg", a));
            }
            return errorCode == 0;
        }
        /// <summary>
        /// Reads the map's speed pattern into the caller's ref variables and leaves IxSpeed
        /// untouched. mapIndex is also used to index IxSpeed in the log, so an index outside that
        /// array throws there and is caught after the read completed.
        /// </summary>
        public override bool IxGetSpeedPattern(int mapIndex, ref int isVectorSpeed, ref int speedMode, ref double workSpeed, ref double accel, ref double decel, ref double init, ref double end, ref int errorCode)
        {
            try
            {
                // The native order is workSpeed, accel, decel, init, end, which differs from the
                // order of this method's parameters.
                errorCode = SafeNativeMethods.IxGetSpeedPattern(devInfo.ID, mapIndex, ref isVectorSpeed, ref speedMode, ref workSpeed, ref accel, ref decel, ref init, ref end);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxGetSpeedPattern", string.Format("isVectorSpeed = {0}. speedMode = {1}. init = {2}, end = {3}, workSpeed = {4}. accel = {5}. decel = {6}", IxSpeed[mapIndex].isVectorSpeed,
                    IxSpeed[mapIndex].speedMode, IxSpeed[mapIndex].Init, IxSpeed[mapIndex].end, IxSpeed[mapIndex].workSpeed, IxSpeed[mapIndex].accel, IxSpeed[mapIndex].decel), errorCode, LogLevel.ALL));
            }
            catch (Exception a)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxGetSpeedPattern", a));
            }
            return errorCode == 0;
        }
        /// <summary>
        /// Sends the caller's speed values to the native layer without storing them in IxSpeed.
        /// </summary>
        public override bool IxSetSpeedPattern(int mapIndex, int isVectorSpeed, int speedMode, double workSpeed, double accel, double decel, double init, double end, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.IxSetSpeedPattern(devInfo.ID, mapIndex, isVectorSpeed, speedMode, workSpeed, accel, decel, init, end);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxSetSpeedPattern", string.Format("isVectorSpeed = {0}. speedMode = {1}. init = {2}, end = {3}, workSpeed = {4}. accel = {5}. decel = {6}", IxSpeed[mapIndex].isVectorSpeed,
                    IxSpeed[mapIndex].speedMode, IxSpeed[mapIndex].Init, IxSpeed[mapIndex].end, IxSpeed[mapIndex].workSpeed, IxSpeed[mapIndex].accel, IxSpeed[mapIndex].decel), errorCode, LogLevel.ALL));
            }
            catch (Exception a)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxSetSpeedPattern", a));
            }
            return errorCode == 0;
        }
        /// <summary>
        /// Passes refs to the fields of IxSpeed[mapIndex], so the native call updates that cached
        /// entry in place. The result goes to the errorCode field, since this overload has no
        /// errorCode parameter.
        /// </summary>
        public override bool IxGetSpeedPattern(int mapIndex)
        {
            try
            {
                errorCode = SafeNativeMethods.IxGetSpeedPattern(devInfo.ID, mapIndex, ref IxSpeed[mapIndex].isVectorSpeed, ref IxSpeed[mapIndex].speedMode, ref IxSpeed[mapIndex].workSpeed, ref IxSpeed[mapIndex].accel, ref IxSpeed[mapIndex].decel, ref IxSpeed[mapIndex].Init, ref IxSpeed[mapIndex].end);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxGetSpeedPattern", string.Format("isVectorSpeed = {0}. speedMode = {1}. init = {2}, end = {3}, workSpeed = {4}. accel = {5}. decel = {6}", IxSpeed[mapIndex].isVectorSpeed,
                    IxSpeed[mapIndex].speedMode, IxSpeed[mapIndex].Init, IxSpeed[mapIndex].end, IxSpeed[mapIndex].workSpeed, IxSpeed[mapIndex].accel, IxSpeed[mapIndex].decel), errorCode, LogLevel.ALL));
            }
            catch (Exception a)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxGetSpeedPattern", a));
            }
            return errorCode == 0;
        }
        /// <summary>
        /// Sends the cached IxSpeed[mapIndex] values. Calling the single-argument IxGetSpeedPattern
        /// first, editing the entry, then calling this sends the device's values with only the
        /// edited fields changed.
        /// </summary>
        public override bool IxSetSpeedPattern(int mapIndex)
        {
            try
            {
                errorCode = SafeNativeMethods.IxSetSpeedPattern(devInfo.ID, mapIndex, IxSpeed[mapIndex].isVectorSpeed, IxSpeed[mapIndex].speedMode, IxSpeed[mapIndex].workSpeed, IxSpeed[mapIndex].accel, IxSpeed[mapIndex].decel, IxSpeed[mapIndex].Init, IxSpeed[mapIndex].end);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxSetSpeedPattern", string.Format("isVectorSpeed = {0}. speedMode = {1}. init = {2}, end = {3}, workSpeed = {4}. accel = {5}. decel = {6}", IxSpeed[mapIndex].isVectorSpeed,
                    IxSpeed[mapIndex].speedMode, IxSpeed[mapIndex].Init, IxSpeed[mapIndex].end, IxSpeed[mapIndex].workSpeed, IxSpeed[mapIndex].accel, IxSpeed[mapIndex].decel), errorCode, LogLevel.ALL));
            }
            catch (Exception a)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxSetSpeedPattern", a));
            }
            return errorCode == 0;
        }
        #endregion Function
    }
}
