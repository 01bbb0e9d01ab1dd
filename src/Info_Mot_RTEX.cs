/*
 * Wraps one RTEX motion device behind Info_Mot by forwarding each call to the matching native
 * function in SafeNativeMethods, keyed by devInfo.ID. The constructor reads the device's axis bit
 * map and builds one Info_Axis_RTEX per set bit, recording which list position each hardware axis
 * number gets. Each command method calls its native function, logs a LogInfo entry with the
 * arguments and the returned code, and catches and logs any exception; most report success as that
 * code equalling ERROR_NONE. Mx methods keep the code in the errorCode field, while Ix methods
 * with a ref errorCode hand it back to the caller.
 */
namespace ElvaVia
{
    using System;
    using System.Collections.Generic;
    using System.Collections;
    using RTEX;

    /// <summary>
    /// errorCode, mxAxesList, mxParamList, mxIsDone, ixAxes, ixDist, isBlocking, IxSpeed, axisList,
    /// axisToIndex and devInfo are not declared here, so they are inherited, and the overrides read
    /// and write them as shared state of this device object.
    /// </summary>
    public class Info_Mot_RTEX : Info_Mot
    {
        /// <summary>
        /// The optional arguments go straight to the base constructor, and the body uses devInfo,
        /// axisList, axisToIndex and MonitorAxis at once, so the base must leave them usable before
        /// this body runs.
        /// </summary>
        public Info_Mot_RTEX(Info_Dev info, int axisCount, int axisOffset = 0, string name = "", int nodeID = 0) : base(info, axisCount, axisOffset, name, nodeID)
        {
            // mask starts at 0 and is passed by ref, so if the native call fails without writing
            // it the loop below adds no axes; the failure code is left only in the errorCode
            // field, which the constructor does not test.
            int mask = 0;
            errorCode = SafeNativeMethods.GnGetAxisMap(devInfo.ID, ref mask);
            // shift is both the bit position under test and the hardware axis number given to the
            // axis built for that bit.
            int shift = 0;
            // The scan walks bit positions upward and adds each set bit of mask to
            // MonitorAxis.prvAxisMask, so the loop ends once the accumulated mask reaches mask or
            // axisCount axes are made (node bits above the plain axes add none).
            // For example, mask 11 (binary 1011) adds axes at shifts 0, 1 and 3, and the total
            // goes 1, 3, 11. A mask of 0 adds no axes.
            while (this.MonitorAxis.prvAxisMask < mask && axisList.Count < axisCount)
            {
                // >> binds tighter than &, so this tests bit number shift of mask. For mask 11 and
                // shift 2, 11 >> 2 is 2 and 2 & 1 is 0, so no axis is made for position 2.
                if ((mask >> shift & 1) != 0)
                {
                    // This running total is what the loop condition compares with mask, so it is
                    // the step that ends the scan when mask holds fewer set bits than axisCount.
                    MonitorAxis.prvAxisMask += 1 << shift;
                    // axisToIndex turns a hardware axis number back into a position in axisList;
                    // for mask 11 it ends up holding 0 to 0, 1 to 1 and 3 to 2.
                    axisToIndex.Add(shift, axisList.Count);
                    // axisIndex reads axisList.Count before this Add runs, so it equals the
                    // position the new axis takes in the list; servoType is the device type cast
                    // straight to Item.ServoType.
                    axisList.Add(new Info_Axis_RTEX(this, new AInfo()
                    {
                        axisIndex = axisList.Count,
                        axisID = shift,
                        servoType = (Item.ServoType)devInfo.DeviceType
                    }));
                }
                // shift advances on every pass whether or not the bit was set, so each bit
                // position is tested once.
                shift++;
            }

            // A BitArray built from one int starts with 32 entries, element 0 being the lowest bit
            // of the int; the next line resizes it.
            mioItem = new BitArray(new int[] { 0x771 });
            // Setting Length to the number of IoST_S names drops the entries past that count, or
            // appends false entries if the enum has more than 32 names, leaving one entry per
            // IoST_S name.
            mioItem.Length = Enum.GetNames(typeof(ElvaVia.NEMO_Def.SafeNativeMethods.IoST_S)).Length;
        }

        // Motion
        public override bool MxMoveStart(int numAxes, int[] axesList, double[] distList)
        {
            try
            {
                // GetMapInfo receives the same numAxes, axesList and distList before the native
                // call, and the log line below reports mxAxesList and mxParamList rather than the
                // raw arrays.
                GetMapInfo(numAxes, axesList, distList);

                // The code lands in the errorCode field, which the return compares with ERROR_NONE
                // and which the next command on this object overwrites.
                errorCode = SafeNativeMethods.MxMoveStart(devInfo.ID, numAxes, axesList, distList);

                // The success path logs under devInfo.Name at LogLevel.CMD, while the catch logs
                // under Name.
                Log.Add(new LogInfo(devInfo.Name, "MxMoveStart",
                    string.Format("deviceIndex = {0}. numAxes = {1}. axesList = {2}. distList = {3}",
                        devInfo.ID, numAxes, mxAxesList, mxParamList),
                    errorCode, LogLevel.CMD));
            }
            catch (Exception e) { Log.Add(new LogInfo(Name, "MxMoveStart", e)); return false; }

            // If an exception is thrown before the native call returns, the result is false.
            return (errorCode == (int)ErrorCode.ERROR_NONE);
        }

        /// <summary>
        /// Same sequence as MxMoveStart, with posList in the slot distList takes there, both for
        /// GetMapInfo and for the native call.
        /// </summary>
        public override bool MxMoveToStart(int numAxes, int[] axesList, double[] posList)
        {
            try
            {
                GetMapInfo(numAxes, axesList, posList);

                errorCode = SafeNativeMethods.MxMoveToStart(devInfo.ID, numAxes, axesList, posList);

                Log.Add(new LogInfo(devInfo.Name, "MxMoveToStart",
                    string.Format("deviceIndex = {0}. numAxes = {1}. axesList = {2}. posList = {3}",
                        devInfo.ID, numAxes, mxAxesList, mxParamList),
                    errorCode, LogLevel.CMD));
            }
            catch (Exception e) { Log.Add(new LogInfo(Name, "MxMoveToStart", e)); return false; }

            // As in MxMoveStart, a caught exception returns false before this comparison is
            // reached.
            return (errorCode == (int)ErrorCode.ERROR_NONE);
        }

        /// <summary>
        /// dirList is an int array, unlike the double arrays of the other two move starts, and it
        /// goes to GetMapInfo in the same parameter slot.
        /// </summary>
        public override bool MxVMoveStart(int numAxes, int[] axesList, int[] dirList)
        {
            try
            {
                GetMapInfo(numAxes, axesList, dirList);

                errorCode = SafeNativeMethods.MxVMoveStart(devInfo.ID, numAxes, axesList, dirList);

                Log.Add(new LogInfo(devInfo.Name, "MxVMoveStart",
                    string.Format("deviceIndex = {0}. numAxes = {1}. axesList = {2}. dirList = {3}",
                        devInfo.ID, numAxes, mxAxesList, mxParamList),
                    errorCode, LogLevel.CMD));
            }
            catch (Exception e) { Log.Add(new LogInfo(Name, "MxVMoveStart", e)); return false; }

            return (errorCode == (int)ErrorCode.ERROR_NONE);
        }

        /// <summary>
        /// Only axesList reaches GetMapMask; numAxes goes to the native call and the log as given
        /// and is not compared with axesList.Length here.
        /// </summary>
        public override bool MxStop(int numAxes, int[] axesList)
        {
            try
            {
                GetMapMask(axesList);

                errorCode = SafeNativeMethods.MxStop(devInfo.ID, numAxes, axesList);

                Log.Add(new LogInfo(devInfo.Name, "MxStop",
                    string.Format("deviceIndex = {0}. numAxes = {1}. axesList = {2}",
                        devInfo.ID, numAxes, mxAxesList),
                    errorCode, LogLevel.CMD));
            }
            catch (Exception e) { Log.Add(new LogInfo(Name, "MxStop", e)); }

            // The catch in this method does not return, so after an exception the result is this
            // comparison on whatever value the errorCode field then holds.
            return (errorCode == (int)ErrorCode.ERROR_NONE);
        }

        public override bool MxStopEmg(int numAxes, int[] axesList)
        {
            try
            {
                GetMapMask(axesList);
                errorCode = SafeNativeMethods.MxStopEmg(devInfo.ID, numAxes, axesList);

                Log.Add(new LogInfo(devInfo.Name, "MxStopEmg",
                    string.Format("deviceIndex = {0}. numAxes = {1}. axesList = {2}",
                        devInfo.ID, numAxes, mxAxesList),
                    errorCode, LogLevel.CMD));
            }
            catch (Exception e) { Log.Add(new LogInfo(Name, "MxStopEmg", e)); }

            // As in MxStop, an exception falls through to this comparison rather than returning
            // false.
            return (errorCode == (int)ErrorCode.ERROR_NONE);
        }

        /// <summary>
        /// Returns true when the done value the driver writes into the mxIsDone field equals
        /// ERROR_NONE; the native call's own errorCode is logged but takes no part in the result.
        /// </summary>
        public override bool MxIsBusy(int numAxes, int[] axesList)
        {
            try
            {
                GetMapMask(axesList);
                // mxIsDone is a field passed by ref, so if the call fails or throws without
                // writing it, the value left by the previous poll decides the result.
                errorCode = SafeNativeMethods.MxIsDone(devInfo.ID, numAxes, axesList, ref mxIsDone);

                // Logged at LogLevel.ALL rather than CMD, the same level the map-index status and
                // speed-pattern queries below use.
                Log.Add(new LogInfo(devInfo.Name, "MxIsDone",
                    string.Format("deviceIndex = {0}. numAxes = {1}. axesList = {2}. isDone = {3}",
                        devInfo.ID, numAxes, mxAxesList, mxIsDone),
                    errorCode, LogLevel.ALL));
            }
            catch (Exception e) { Log.Add(new LogInfo(Name, "MxIsDone", e)); }

            return (mxIsDone == (int)ErrorCode.ERROR_NONE);
        }


        // Interpolation
        public override bool IxMapAxes(int mapIndex, int mapMask, int ixMode, ref int errorCode)
        {
            try
            {
                // This loop only builds the log text: it lists each set bit of mapMask below
                // devInfo.maxAxisCount, so mapMask 5 (binary 101) gives axes 0 and 2 and ixAxes
                // "0,2". Bits at or above maxAxisCount are left out of the text, but the whole
                // mapMask still goes to the driver.
                List<int> axes = new List<int>();
                for (int i = 0; i < devInfo.maxAxisCount; i++)
                {
                    if ((mapMask >> i & 1) == 1)
                        axes.Add(i);
                }
                ixAxes = string.Join(",", axes);

                // errorCode here is the ref parameter, which hides the field of the same name, so
                // the code goes back to the caller and the field is untouched; every Ix method
                // with a ref errorCode works the same way.
                errorCode = SafeNativeMethods.IxMapAxes(devInfo.ID, mapIndex, mapMask, ixMode);
                // Ix log entries take the map index as their source name instead of the device
                // name.
                Log.Add(new LogInfo(mapIndex.ToString(), "IxMapAxes",
                    string.Format("deviceIndex = {0}. mapMask = {1} ({2}). ixMode = {3}",
                        devInfo.ID, mapMask, ixAxes, ixMode),
                    errorCode, LogLevel.CMD));
            }
            catch (Exception e) { Log.Add(new LogInfo(mapIndex.ToString(), "IxMapAxes", e)); }

            // If the native call throws, nothing is written to errorCode, so this comparison reads
            // whatever value the caller passed in.
            return (errorCode == (int)ErrorCode.ERROR_NONE);
        }

        public override bool IxUnMapAxes(int mapIndex, ref int errorCode)
        {
            try
            {
                // Only devInfo.ID and mapIndex go to the driver; ixAxes and any other local record
                // of the mapped axes are not cleared here.
                errorCode = SafeNativeMethods.IxUnMapAxes(devInfo.ID, mapIndex);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxUnMapAxes",
                    string.Format("deviceIndex = {0}. mapIndex = {1}",
                        devInfo.ID, mapIndex),
                    errorCode, LogLevel.CMD));
            }
            catch (Exception e) { Log.Add(new LogInfo(mapIndex.ToString(), "cemIxUnMap", e)); }

            return (errorCode == (int)ErrorCode.ERROR_NONE);
        }

        public override bool IxLine(int mapIndex, double[] distList, ref int errorCode)
        {
            try
            {
                // ixDist holds the comma-joined distances for the log, so a distList of 10 and -5
                // is logged as "10,-5".
                ixDist = string.Join(",", distList);

                // The trailing literal 1 is the value the log reports as isBlocking; IxLineStart
                // calls a native variant that takes no such argument.
                errorCode = SafeNativeMethods.IxLine(devInfo.ID, mapIndex, distList, 1);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxLine",
                    string.Format("deviceList = {0}. distList = {1}. isBlocking = 1",
                        devInfo.ID, ixDist),
                    errorCode, LogLevel.CMD));
            }
            catch (Exception e) { Log.Add(new LogInfo(mapIndex.ToString(), "IxLine", e)); }

            return (errorCode == (int)ErrorCode.ERROR_NONE);
        }

        public override bool IxLineStart(int mapIndex, double[] distList, ref int errorCode)
        {
            try
            {
                ixDist = string.Join(",", distList);

                // No blocking argument is passed here, and the log line carries none.
                errorCode = SafeNativeMethods.IxLineStart(devInfo.ID, mapIndex, distList);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxLineStart",
                    string.Format("deviceIndex = {0}. distList = {1}",
                        devInfo.ID, ixDist),
                    errorCode, LogLevel.CMD));
            }
            catch (Exception e) { Log.Add(new LogInfo(mapIndex.ToString(), "IxLineStart", e)); }

            return (errorCode == (int)ErrorCode.ERROR_NONE);
        }

        public override bool IxLineTo(int mapIndex, double[] positionList, ref int errorCode)
        {
            try
            {
                // positionList is joined into the same ixDist field the distance commands use, so
                // that field holds the list from whichever line command ran last.
                ixDist = string.Join(",", positionList);

                errorCode = SafeNativeMethods.IxLineTo(devInfo.ID, mapIndex, positionList, 1);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxLineTo",
                    string.Format("deviceList = {0}. posList = {1}. isBlocking = 1",
                        devInfo.ID, ixDist),
                    errorCode, LogLevel.CMD));
            }
            catch (Exception e) { Log.Add(new LogInfo(mapIndex.ToString(), "IxLineTo", e)); }

            return (errorCode == (int)ErrorCode.ERROR_NONE);
        }

        public override bool IxLineToStart(int mapIndex, double[] positionList, ref int errorCode)
        {
            try
            {
                ixDist = string.Join(",", positionList);

                // The Start form of IxLineTo: same positions, no blocking argument.
                errorCode = SafeNativeMethods.IxLineToStart(devInfo.ID, mapIndex, positionList);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxLineToStart",
                    string.Format("deviceIndex = {0}. posList = {1}",
                        devInfo.ID, ixDist),
                    errorCode, LogLevel.CMD));
            }
            catch (Exception e) { Log.Add(new LogInfo(mapIndex.ToString(), "IxLineToStart", e)); }

            return (errorCode == (int)ErrorCode.ERROR_NONE);
        }

        public override bool IxArcA(int mapIndex, double XCentOffset, double YCentOffset, double endAngle, ref int errorCode)
        {
            try
            {
                // The blocking flag comes from the inherited isBlocking field's current value
                // rather than the literal 1 used by IxLine, and the log prints that value.
                errorCode = SafeNativeMethods.IxArcA(devInfo.ID, mapIndex, XCentOffset, YCentOffset, endAngle, isBlocking);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArcA",
                    string.Format("deviceIndex = {0}. XCentOffset = {1}. YCentOffset = {2}. endAngle = {3}. isblocking = {4}",
                        devInfo.ID, XCentOffset, YCentOffset, endAngle, isBlocking),
                    errorCode, LogLevel.CMD));
            }
            catch (Exception e) { Log.Add(new LogInfo(mapIndex.ToString(), "IxArcA", e)); }

            return (errorCode == (int)ErrorCode.ERROR_NONE);
        }

        public override bool IxArcAStart(int mapIndex, double XCentOffset, double YCentOffset, double endAngle, ref int errorCode)
        {
            try
            {
                // The Start variant takes no blocking flag; the offsets and end angle are passed
                // as in IxArcA.
                errorCode = SafeNativeMethods.IxArcAStart(devInfo.ID, mapIndex, XCentOffset, YCentOffset, endAngle);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArcAStart",
                    string.Format("deviceIndex = {0}. XCentOffset = {1}. YCentOffset = {2}. endAngle = {3}",
                        devInfo.ID, XCentOffset, YCentOffset, endAngle),
                    errorCode, LogLevel.CMD));
            }
            catch (Exception e) { Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcAStart", e)); }

            return (errorCode == (int)ErrorCode.ERROR_NONE);
        }

        public override bool IxArcATo(int mapIndex, double XCentPosition, double YCentPosition, double endAngle, ref int errorCode)
        {
            try
            {
                // XCentPosition and YCentPosition take the place of IxArcA's offsets; the device,
                // map index, end angle and isBlocking field are passed the same way.
                errorCode = SafeNativeMethods.IxArcATo(devInfo.ID, mapIndex, XCentPosition, YCentPosition, endAngle, isBlocking);
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcATo",
                    string.Format("deviceI = {0}. XCentPosition = {1}. YCentPosition = {2}. endAngle = {3}. isBlocking = 1",
                        devInfo.ID, XCentPosition, YCentPosition, endAngle),
                    errorCode, LogLevel.CMD));
            }
            catch (Exception e) { Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcATo", e)); }

            return (errorCode == (int)ErrorCode.ERROR_NONE);
        }

        public override bool IxArcAToStart(int mapIndex, double XCentPosition, double YCentPosition, double endAngle, ref int errorCode)
        {
            try
            {
                // The Start form of IxArcATo, with the same three values and no blocking argument.
                errorCode = SafeNativeMethods.IxArcAToStart(devInfo.ID, mapIndex, XCentPosition, YCentPosition, endAngle);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArcAToStart",
                    string.Format("deviceIndex = {0}. XCentPosition = {1}. YCentPosition = {2}. endAngle = {3}",
                        devInfo.ID, XCentPosition, YCentPosition, endAngle),
                    errorCode, LogLevel.CMD));
            }
            catch (Exception e) { Log.Add(new LogInfo(mapIndex.ToString(), "IxArcAToStart", e)); }

            return (errorCode == (int)ErrorCode.ERROR_NONE);
        }

        public override bool IxArcP(int mapIndex, double XCentOffset, double YCentOffset, double XEndPointDist, double YEndPointDist, int direction, ref int errorCode)
        {
            try
            {
                // direction goes through as an int unchanged, followed by the literal 1 that the
                // log reports as isBlocking; no argument is checked here before the native call.
                errorCode = SafeNativeMethods.IxArcP(devInfo.ID, mapIndex, XCentOffset, YCentOffset,
                                XEndPointDist, YEndPointDist, direction, 1);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArcP",
                    string.Format("deviceIndex = {0}. XCentPosition = {1}. YCentPosition = {2}. XEndPointDist = {3}. YEndPointDist = {4}. direction = {5}. isBlocking = 1",
                        devInfo.ID, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction),
                    errorCode, LogLevel.CMD));
            }
            catch (Exception e) { Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcP", e)); }

            return (errorCode == (int)ErrorCode.ERROR_NONE);
        }

        public override bool IxArcPStart(int mapIndex, double XCentOffset, double YCentOffset, double XEndPointDist, double YEndPointDist, int direction, ref int errorCode)
        {
            try
            {
                // Same argument order as IxArcP, without the trailing blocking value.
                errorCode = SafeNativeMethods.IxArcPStart(devInfo.ID, mapIndex, XCentOffset, YCentOffset,
                                XEndPointDist, YEndPointDist, direction);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArcPStart",
                    string.Format("deviceIndex = {0}. XCentOffset = {1}. YCentOffset = {2}. XEndPointDist = {3}. YEndPointDist = {4}. direction = {5}",
                        devInfo.ID, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction),
                    errorCode, LogLevel.CMD));
            }
            catch (Exception e) { Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcPStart", e)); }

            return (errorCode == (int)ErrorCode.ERROR_NONE);
        }

        public override bool IxArcPTo(int mapIndex, double XCentPositoin, double YCentPosition, double XEndPosition, double YEndPosition, int direction, ref int errorCode)
        {
            try
            {
                // Same argument order as IxArcP, with XCentPositoin, YCentPosition, XEndPosition
                // and YEndPosition in the offset and distance slots, again closed by the literal
                // 1.
                errorCode = SafeNativeMethods.IxArcPTo(devInfo.ID, mapIndex, XCentPositoin, YCentPosition,
                                XEndPosition, YEndPosition, direction, 1);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArcPTo",
                    string.Format("deviceIndex = {0}. XCentPositoin = {1}. YCentPosition = {2}. XEndPosition = {3}. YEndPosition = {4}. direction = {5}. isBlocking = 1",
                        devInfo.ID, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction),
                    errorCode, LogLevel.CMD));
            }
            catch (Exception e) { Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcPTo", e)); }

            return (errorCode == (int)ErrorCode.ERROR_NONE);
        }

        public override bool IxArcPToStart(int mapIndex, double XCentPositoin, double YCentPosition, double XEndPosition, double YEndPosition, int direction, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.IxArcPToStart(devInfo.ID, mapIndex, XCentPositoin, YCentPosition,
                            XEndPosition, YEndPosition, direction);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArcPToStart",
                    string.Format("deviceIndex = {0}. XCentPositoin = {1}. YCentPosition = {2}. XEndPosition = {3}. YEndPosition = {4}. direction = {5}",
                        devInfo.ID, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction),
                    errorCode, LogLevel.CMD));
            }
            catch (Exception e) { Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcPToStart", e)); }

            return (errorCode == (int)ErrorCode.ERROR_NONE);
        }

        public override bool IxArc3P(int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode)
        {
            try
            {
                // P2 and P3 go to the driver as whole arrays, but the log reads only elements 0
                // and 1 of each, so an array shorter than two throws while logging, after the
                // native call has already set errorCode, and the catch logs that exception.
                errorCode = SafeNativeMethods.IxArc3P(devInfo.ID, mapIndex, P2, P3, endAngle, isBlocking);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArc3P",
                    string.Format("deviceIndex = {0}. P2_X = {1}. P2_Y = {2}. P3_X  = {3}. P3_Y = {4}. endAngle = {5}. isBlocking = 1",
                        devInfo.ID, P2[0], P2[1], P3[0], P3[1], endAngle),
                    errorCode, LogLevel.CMD));
            }
            catch (Exception e) { Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArc3P", e)); }

            return (errorCode == (int)ErrorCode.ERROR_NONE);
        }

        public override bool IxArc3PStart(int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode)
        {
            try
            {
                // Uses the same P2 and P3 logging as IxArc3P, so the log needs at least two
                // elements in each array here too.
                errorCode = SafeNativeMethods.IxArc3PStart(devInfo.ID, mapIndex, P2, P3, endAngle);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArc3PStart",
                    string.Format("deviceIndex = {0}. P2_X = {1}. P2_Y = {2}. P3_X = {3}. P3_Y = {4}. endAngle = {5}",
                        devInfo.ID, P2[0], P2[1], P3[0], P3[1], endAngle),
                    errorCode, LogLevel.CMD));
            }
            catch (Exception e) { Log.Add(new LogInfo(mapIndex.ToString(), "IxArc3PStart", e)); }

            return (errorCode == (int)ErrorCode.ERROR_NONE);
        }

        public override bool IxArc3PTo(int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode)
        {
            try
            {
                // Passes the isBlocking field like IxArc3P, with P2 and P3 read the same way in
                // the log.
                errorCode = SafeNativeMethods.IxArc3PTo(devInfo.ID, mapIndex, P2, P3, endAngle, isBlocking);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArc3PTo",
                    string.Format("deviceIndex = {0}. P2_X = {1}. P2_Y = {2}. P3_X = {3}. P3_Y = {4}. endAngle = {5}. isBlocking = 1",
                        devInfo.ID, P2[0], P2[1], P3[0], P3[1], endAngle),
                    errorCode, LogLevel.CMD));
            }
            catch (Exception e) { Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArc3PTo", e)); }

            return (errorCode == (int)ErrorCode.ERROR_NONE);
        }

        public override bool IxArc3PToStart(int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.IxArc3PToStart(devInfo.ID, mapIndex, P2, P3, endAngle);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArc3PToStart",
                    string.Format("deviceIndex = {0}. P2_X = {1}. P2_Y = {2}. P3_X = {3}. P3_Y = {4}. endAngle = {5}",
                        devInfo.ID, P2[0], P2[1], P3[0], P3[1], endAngle),
                    errorCode, LogLevel.CMD));
            }
            catch (Exception e) { Log.Add(new LogInfo(mapIndex.ToString(), "cemIxArc3PToStart", e)); }

            return (errorCode == (int)ErrorCode.ERROR_NONE);
        }

        public override bool IxIsBusy(int mapIndex, ref int errorCode)
        {
            // ixIsDone starts at ERROR_NONE, so if the native call throws before writing it the
            // method returns true.
            int ixIsDone = (int)ErrorCode.ERROR_NONE;

            try
            {
                errorCode = SafeNativeMethods.IxIsDone(devInfo.ID, mapIndex,  ref ixIsDone);
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxIsDone",
                    string.Format("deviceIndex = {0}. isDone = {1}",
                        devInfo.ID, ixIsDone),
                    errorCode, LogLevel.ALL));
            }
            catch (Exception e) { Log.Add(new LogInfo(mapIndex.ToString(), "IxIsDone", e)); }

            // The result depends only on the done value; errorCode is passed back through the ref
            // parameter and logged but not tested.
            return (ixIsDone == (int)ErrorCode.ERROR_NONE);
        }

        public override bool IxStop(int mapIndex, int isWaitComplete, ref int errorCode)
        {
            try
            {
                // isWaitComplete is forwarded as given, followed by the literal 1 that the log
                // reports as isBlocking.
                errorCode = SafeNativeMethods.IxStop(devInfo.ID, mapIndex, isWaitComplete, 1);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxStop",
                    string.Format("deviceIndex = {0}. isWaitComplet = {1}. isBlocking = 1",
                        devInfo.ID, isWaitComplete),
                    errorCode, LogLevel.CMD));
            }
            catch (Exception e) { Log.Add(new LogInfo(mapIndex.ToString(), "IxStop", e)); }

            return (errorCode == (int)ErrorCode.ERROR_NONE);
        }

        public override bool IxStopEmg(int mapIndex, ref int errorCode)
        {
            try
            {
                // Only the device and map index are sent; the log text holds just the device ID,
                // and mapIndex appears as the entry's source name.
                errorCode = SafeNativeMethods.IxStopEmg(devInfo.ID, mapIndex);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxStopEmg",
                    string.Format("deviceIndex = {0}", devInfo.ID),
                    errorCode, LogLevel.CMD));
            }
            catch (Exception e) { Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxStopEmg", e)); }

            return (errorCode == (int)ErrorCode.ERROR_NONE);
        }

        public override bool IxGetSpeedPattern(int mapIndex, ref int isVectorSpeed, ref int speedMode, ref double workSpeed, ref double accel, ref double decel, ref double init, ref double end, ref int errorCode)
        {
            try
            {
                errorCode = SafeNativeMethods.IxGetSpeedPattern(devInfo.ID, mapIndex,
                            ref isVectorSpeed, ref speedMode, ref workSpeed, ref accel, ref decel, ref init, ref end);
                // The log prints the cached IxSpeed[mapIndex] values, not the ref arguments just
                // read, and this overload does not store what it reads into IxSpeed; a mapIndex
                // outside IxSpeed throws here, after the native call has run.
                Log.Add(new LogInfo(mapIndex.ToString(), "IxGetSpeedPattern",
                    string.Format("isVectorSpeed = {0}. speedMode = {1}. init = {2}, end = {3}, workSpeed = {4}. accel = {5}. decel = {6}",
                        IxSpeed[mapIndex].isVectorSpeed, IxSpeed[mapIndex].speedMode, IxSpeed[mapIndex].Init, IxSpeed[mapIndex].end,
                        IxSpeed[mapIndex].workSpeed, IxSpeed[mapIndex].accel, IxSpeed[mapIndex].decel),
                    errorCode, LogLevel.ALL));
            }
            catch (Exception e) { Log.Add(new LogInfo(mapIndex.ToString(), "IxGetSpeedPattern", e)); }

            return (errorCode == (int)ErrorCode.ERROR_NONE);
        }

        public override bool IxSetSpeedPattern(int mapIndex, int isVectorSpeed, int speedMode, double workSpeed, double accel, double decel, double init, double end, ref int errorCode)
        {
            try
            {
                // The arguments go straight to the driver without being stored in IxSpeed; init
                // and end come last, after decel, which is not the order the log text uses.
                errorCode = SafeNativeMethods.IxSetSpeedPattern(devInfo.ID, mapIndex,
                                isVectorSpeed, speedMode, workSpeed, accel, decel, init, end);

                // As in the ref overload of IxGetSpeedPattern, the log shows IxSpeed[mapIndex]
                // rather than the values just sent.
                Log.Add(new LogInfo(mapIndex.ToString(), "IxSetSpeedPattern",
                    string.Format("isVectorSpeed = {0}. speedMode = {1}. init = {2}, end = {3}, workSpeed = {4}. accel = {5}. decel = {6}",
                        IxSpeed[mapIndex].isVectorSpeed, IxSpeed[mapIndex].speedMode, IxSpeed[mapIndex].Init, IxSpeed[mapIndex].end,
                        IxSpeed[mapIndex].workSpeed, IxSpeed[mapIndex].accel, IxSpeed[mapIndex].decel),
                    errorCode, LogLevel.ALL));
            }
            catch (Exception e) { Log.Add(new LogInfo(mapIndex.ToString(), "IxSetSpeedPattern", e)); }

            return (errorCode == (int)ErrorCode.ERROR_NONE);
        }


        /// <summary>
        /// Reads the driver's speed pattern straight into the IxSpeed[mapIndex] entry through ref
        /// fields and keeps the code in the errorCode field, since this overload has no errorCode
        /// parameter.
        /// </summary>
        public override bool IxGetSpeedPattern(int mapIndex)
        {
            try
            {
                // The fields are passed in the driver's order isVectorSpeed, speedMode, workSpeed,
                // accel, decel, Init, end. Keep this order matched with IxSetSpeedPattern(int) so
                // a read and a write refer to the same slots.
                errorCode = SafeNativeMethods.IxGetSpeedPattern(devInfo.ID, mapIndex,
                            ref IxSpeed[mapIndex].isVectorSpeed, ref IxSpeed[mapIndex].speedMode,
                            ref IxSpeed[mapIndex].workSpeed, ref IxSpeed[mapIndex].accel, ref IxSpeed[mapIndex].decel,
                            ref IxSpeed[mapIndex].Init, ref IxSpeed[mapIndex].end);
                // Here the log does show the values just read, because the driver wrote them into
                // the same IxSpeed entry it prints.
                Log.Add(new LogInfo(mapIndex.ToString(), "IxGetSpeedPattern",
                    string.Format("isVectorSpeed = {0}. speedMode = {1}. init = {2}, end = {3}, workSpeed = {4}. accel = {5}. decel = {6}",
                        IxSpeed[mapIndex].isVectorSpeed, IxSpeed[mapIndex].speedMode, IxSpeed[mapIndex].Init, IxSpeed[mapIndex].end,
                        IxSpeed[mapIndex].workSpeed, IxSpeed[mapIndex].accel, IxSpeed[mapIndex].decel),
                    errorCode, LogLevel.ALL));
            }
            catch (Exception e) { Log.Add(new LogInfo(mapIndex.ToString(), "IxGetSpeedPattern", e)); }

            return (errorCode == (int)ErrorCode.ERROR_NONE);
        }

        /// <summary>
        /// Sends the cached IxSpeed[mapIndex] values, so a caller can read them with
        /// IxGetSpeedPattern(mapIndex), change fields and write them back with this call.
        /// </summary>
        public override bool IxSetSpeedPattern(int mapIndex)
        {
            try
            {
                errorCode = SafeNativeMethods.IxSetSpeedPattern(devInfo.ID, mapIndex,
                            IxSpeed[mapIndex].isVectorSpeed, IxSpeed[mapIndex].speedMode,
                            IxSpeed[mapIndex].workSpeed, IxSpeed[mapIndex].accel, IxSpeed[mapIndex].decel,
                            IxSpeed[mapIndex].Init, IxSpeed[mapIndex].end);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxSetSpeedPattern",
                    string.Format("isVectorSpeed = {0}. speedMode = {1}. init = {2}, end = {3}, workSpeed = {4}. accel = {5}. decel = {6}",
                        IxSpeed[mapIndex].isVectorSpeed, IxSpeed[mapIndex].speedMode, IxSpeed[mapIndex].Init, IxSpeed[mapIndex].end,
                        IxSpeed[mapIndex].workSpeed, IxSpeed[mapIndex].accel, IxSpeed[mapIndex].decel),
                    errorCode, LogLevel.ALL));
            }
            catch (Exception e) { Log.Add(new LogInfo(mapIndex.ToString(), "IxSetSpeedPattern", e)); }

            // If IxSpeed[mapIndex] is out of range the native call never runs, and this comparison
            // reads the errorCode field as an earlier call left it.
            return (errorCode == (int)ErrorCode.ERROR_NONE);
        }
    }
}
