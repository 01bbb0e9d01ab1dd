/*
 * Wraps one native motion library for a motion device: the constructor reads which axes the device
 * reports and builds one axis object per present axis. The methods then forward single-axis (Mx)
 * and interpolation (Ix) commands to matching native functions, log each call and return true when
 * the native code is zero. The Mx methods and the parameterless Ix speed overloads store the
 * result in the errorCode field. The other Ix methods write the caller's ref errorCode. The
 * IxSpeed array carries speed settings between the parameterless get and set overloads.
 */
using System;

namespace ElvaVia
{    
    /// <summary>
    /// Every public method catches any exception and logs it, so only the constructor can let an
    /// exception reach the caller.
    /// </summary>
    public class Info_Mot_MLink2 : Info_Mot
    {
        /// <summary>
        /// Axis discovery runs after the base constructor, so the base must already have set
        /// devInfo, axisList, axisToIndex and MonitorAxis. axisCount caps how many axis objects are
        /// built, whatever the device mask holds.
        /// </summary>
        public Info_Mot_MLink2(Info_Dev info, int axisCount, int axisOffset = 0, string name = "", int nodeID = 0)
            : base(info, axisCount, axisOffset, name, nodeID)
        {
            // The native call fills this mask. Bit n set means axis or node n is present.
            int mask = 0;
            // The native result is kept in errorCode, but construction goes on even when it is
            // non-zero, using whatever mask then holds.
            this.errorCode = ElvaVia.MLink2.SafeNativeMethods.GnGetAxisMap(this.devInfo.ID, ref mask);
            
            // The loop ends once the accumulated mask reaches the device mask or axisCount axes
            // are made, so node bits above the plain axes add none. With mask 0 it never runs and
            // no axes are added. Example: mask 0b1011 gives axis IDs 0, 1 and 3 with list indexes
            // 0, 1 and 2.
            for (int axisIndex = 0; this.MonitorAxis.prvAxisMask < mask && this.axisList.Count < axisCount; axisIndex++)
            {
                // Clear bits are skipped, so axis IDs may have gaps while list indexes stay dense.
                if(((mask >> axisIndex & 1) != 1)) continue;

                // Each bit is added at most once because axisIndex only grows, so this sum equals
                // a bitwise OR. That lets the loop test compare it against the device mask.
                this.MonitorAxis.prvAxisMask += 1 << axisIndex;
                // Maps the hardware axis ID to its position in axisList, so later lookups by ID
                // find the right axis object.
                this.axisToIndex.Add(axisIndex, this.axisList.Count);
                // axisIndex in AInfo is read from axisList.Count before Add runs, so it matches
                // the key stored in axisToIndex just above.
                this.axisList.Add(new Info_Axis_MLink2(this, new AInfo
                {
                    axisIndex = this.axisList.Count,
                    axisID = axisIndex,
                    servoType = (Item.ServoType)this.devInfo.DeviceType
                }));
            }

            // A BitArray built from one int holds that int's 32 bits, lowest bit first.
            this.mioItem = new System.Collections.BitArray(new[] { 0x771 });
            // Setting Length to the IoST_S name count drops the higher bits or pads with false.
            // This leaves one flag per enum name.
            this.mioItem.Length = Enum.GetNames(typeof(ElvaVia.NEMO_Def.SafeNativeMethods.IoST_S)).Length;
        }

        #region Single Axis Motion
        /// <summary>
        /// Starts a relative move on the listed axes: distList gives one distance per entry in
        /// axesList, and numAxes is passed through as the count.
        /// </summary>
        public override bool MxMoveStart(int numAxes, int[] axesList, double[] distList)
        {
            try
            {
                // Runs before the native call. The log line below formats base.mxAxesList and
                // base.mxParamList rather than the raw arrays.
                this.GetMapInfo(numAxes, axesList, distList);

                // The native call gets the original axesList and distList arrays, not the values
                // prepared for the log.
                this.errorCode = ElvaVia.MLink2.SafeNativeMethods.MxMoveStart(this.devInfo.ID, numAxes, axesList, distList);

                Log.Add(new LogInfo(this.devInfo.Name,
                                         "MxMoveStart",
                                         string.Format("deviceIndex = {0}. numAxes = {1}. axesList = {2}. distList = {3}",
                                                        this.devInfo.ID, numAxes, base.mxAxesList, base.mxParamList),
                                         this.errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                // If an exception is thrown, the move did not start and the result is false.
                Log.Add(new LogInfo(this.Name, "MxMoveStart", ex));
                // An exception skips the errorCode test, so a stale zero errorCode from an earlier
                // call cannot turn this into true.
                return false;
            }

            // True only when the native library returned zero.
            return errorCode == 0;
        }

        /// <summary>
        /// Same flow as MxMoveStart, but posList holds target positions, which go to the native
        /// MxMoveToStart function.
        /// </summary>
        public override bool MxMoveToStart(int numAxes, int[] axesList, double[] posList)
        {
            try
            {
                // Prepares the axis and position values that the log line reads from the base
                // fields.
                this.GetMapInfo(numAxes, axesList, posList);

                this.errorCode = ElvaVia.MLink2.SafeNativeMethods.MxMoveToStart(this.devInfo.ID, numAxes, axesList, posList);

                Log.Add(new LogInfo(this.devInfo.Name,
                                         "MxMoveToStart",
                                         string.Format("deviceIndex = {0}. numAxes = {1}. axesList = {2}. posList = {3}",
                                                        this.devInfo.ID, numAxes, base.mxAxesList, base.mxParamList),
                                         this.errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(this.Name, "MxMoveToStart", ex));
                return false;
            }

            return this.errorCode == 0;
        }

        /// <summary>
        /// Starts continuous motion: dirList gives one direction per axis in axesList, and it goes
        /// through GetMapInfo like the distance and position lists.
        /// </summary>
        public override bool MxVMoveStart(int numAxes, int[] axesList, int[] dirList)
        {
            try
            {
                this.GetMapInfo(numAxes, axesList, dirList);

                this.errorCode = ElvaVia.MLink2.SafeNativeMethods.MxVMoveStart(this.devInfo.ID, numAxes, axesList, dirList);

                Log.Add(new LogInfo(this.devInfo.Name,
                                         "MxVMoveStart",
                                         string.Format("deviceIndex = {0}. numAxes = {1}. axesList = {2}. dirList = {3}",
                                                        this.devInfo.ID, numAxes, base.mxAxesList, base.mxParamList),
                                         this.errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(this.Name, "MxVMoveStart", ex));
                return false;
            }

            return this.errorCode == 0;
        }

        /// <summary>
        /// Stops the listed axes. Unlike the move methods, only the axis list is prepared, because
        /// there is no per-axis parameter.
        /// </summary>
        public override bool MxStop(int numAxes, int[] axesList)
        {
            try
            {
                // Prepares base.mxAxesList for the log line.
                this.GetMapMask(axesList);

                this.errorCode = ElvaVia.MLink2.SafeNativeMethods.MxStop(this.devInfo.ID, numAxes, axesList);

                Log.Add(new LogInfo(this.devInfo.Name,
                                         "MxStop",
                                         string.Format("deviceIndex = {0}. numAxes = {1}. axesList = {2}",
                                                        this.devInfo.ID, numAxes, base.mxAxesList),
                                         this.errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(this.Name, "MxStop", ex));
            }

            // No early return follows the catch, so after an exception the result comes from
            // whatever errorCode already held.
            return this.errorCode == 0;
        }

        /// <summary>
        /// Same flow as MxStop but calls the native emergency stop.
        /// </summary>
        public override bool MxStopEmg(int numAxes, int[] axesList)
        {
            try
            {
                this.GetMapMask(axesList);

                this.errorCode = ElvaVia.MLink2.SafeNativeMethods.MxStopEmg(this.devInfo.ID, numAxes, axesList);

                Log.Add(new LogInfo(this.devInfo.Name,
                                         "MxStopEmg",
                                         string.Format("deviceIndex = {0}. numAxes = {1}. axesList = {2}",
                                                        this.devInfo.ID, numAxes, base.mxAxesList),
                                         this.errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(this.Name, "MxStopEmg", ex));
            }

            // As in MxStop, an exception leaves the result to the errorCode field's earlier value.
            return errorCode == 0;
        }

        /// <summary>
        /// Queries the native done flag for the listed axes and turns it into a busy result.
        /// </summary>
        public override bool MxIsBusy(int numAxes, int[] axesList)
        {
            try
            {
                this.GetMapMask(axesList);

                // The done flag is written into the mxIsDone field, so the log line and the return
                // read the same value.
                this.errorCode = ElvaVia.MLink2.SafeNativeMethods.MxIsDone(this.devInfo.ID, numAxes, axesList, ref this.mxIsDone);

                // Logged at LogLevel.ALL rather than CMD, unlike the motion commands above.
                Log.Add(new LogInfo(this.devInfo.Name,
                                    "MxIsDone",
                                    string.Format("deviceIndex = {0}. numAxes = {1}. axesList = {2}. isDone = {3}",
                                                    this.devInfo.ID, numAxes, base.mxAxesList, this.mxIsDone),
                                    this.errorCode, LogLevel.ALL));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(this.Name, "MxIsDone", ex));
            }

            // Returns true when the native done flag is 0. Because the flag is a field, after an
            // exception the result reflects its last stored value.
            return (this.mxIsDone == 0);
        }
        #endregion

        #region Interpolation
        /// <summary>
        /// Sends mapMask unchanged to the native IxMapAxes. The bit scan only builds readable text
        /// for the log.
        /// </summary>
        public override bool IxMapAxes(int mapIndex, int mapMask, int ixMode, ref int errorCode)
        {
            try
            {
                // Collects the indexes of the set bits below devInfo.maxAxisCount.
                System.Collections.Generic.List<int> axesList = new System.Collections.Generic.List<int>();

                // Example: mapMask 5 (binary 101) with maxAxisCount 4 yields indexes 0 and 2. Bits
                // at or above maxAxisCount are left out of the list but still sent in mapMask.
                for (int i = 0; i < devInfo.maxAxisCount; i++)
                {
                    if (((mapMask >> i) & 0x1) == 1)
                        axesList.Add(i);
                }

                // Stored in the ixAxes field as "0,2" for the example above. The log message then
                // shows it beside the raw mask.
                this.ixAxes = string.Join(",", axesList);

                // Writes the caller's ref errorCode, not the errorCode field, so this result never
                // reaches the Mx methods.
                errorCode = ElvaVia.MLink2.SafeNativeMethods.IxMapAxes(this.devInfo.ID, mapIndex, mapMask, ixMode);

                // The map index, not the device name, serves as the log source for all Ix methods.
                Log.Add(new LogInfo(mapIndex.ToString(),
                                    "IxMapAxes",
                                    string.Format("deviceIndex = {0}. mapMask = {1} ({2}). ixMode = {3}",
                                                   this.devInfo.ID, mapMask, this.ixAxes, ixMode),
                                    errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxMapAxes", ex));
            }

            return errorCode == 0;
        }

        /// <summary>
        /// Releases the axis mapping for mapIndex, using the same ref errorCode convention as
        /// IxMapAxes.
        /// </summary>
        public override bool IxUnMapAxes(int mapIndex, ref int errorCode)
        {
            try
            {
                errorCode = ElvaVia.MLink2.SafeNativeMethods.IxUnMapAxes(this.devInfo.ID, mapIndex);

                Log.Add(new LogInfo(mapIndex.ToString(),
                                         "IxUnMapAxes",
                                         string.Format("deviceIndex = {0}. mapIndex = {1}",
                                                        this.devInfo.ID, mapIndex),
                                         errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                // The log label here differs from the native function name used in the success
                // log.
                Log.Add(new LogInfo(mapIndex.ToString(), "cemIxUnMap", ex));
            }

            return errorCode == 0;
        }

        /// <summary>
        /// Relative linear interpolation on the mapped axes. The native call gets a literal 1 as
        /// its last argument, matching the "isBlocking = 1" in the log.
        /// </summary>
        public override bool IxLine(int mapIndex, double[] distList, ref int errorCode)
        {
            try
            {
                // Joins the distances into the ixDist field for the log. A null distList throws
                // here, before any native call, and the exception is caught below.
                this.ixDist = string.Join(",", distList);

                errorCode = ElvaVia.MLink2.SafeNativeMethods.IxLine(this.devInfo.ID, mapIndex, distList, 1);

                Log.Add(new LogInfo(mapIndex.ToString(),
                                         "IxLine",
                                         string.Format("deviceList = {0}. distList = {1}. isBlocking = 1",
                                                        this.devInfo.ID, this.ixDist),
                                         errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxLine", ex));
            }

            return errorCode == 0;
        }

        /// <summary>
        /// The Start variant of IxLine: its native function takes no blocking argument.
        /// </summary>
        public override bool IxLineStart(int mapIndex, double[] distList, ref int errorCode)
        {
            try
            {
                // ixDist is shared by all the line methods, so it holds the list from whichever
                // line call ran last.
                ixDist = string.Join(",", distList);

                errorCode = ElvaVia.MLink2.SafeNativeMethods.IxLineStart(this.devInfo.ID, mapIndex, distList);

                Log.Add(new LogInfo(mapIndex.ToString(),
                                         "IxLineStart",
                                         string.Format("deviceIndex = {0}. distList = {1}",
                                                        this.devInfo.ID, this.ixDist),
                                         errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxLineStart", ex));
            }

            return errorCode == 0;
        }

        /// <summary>
        /// Absolute linear interpolation: positionList holds target positions, and the native call
        /// again gets a literal 1 as its last argument.
        /// </summary>
        public override bool IxLineTo(int mapIndex, double[] positionList, ref int errorCode)
        {
            try
            {
                ixDist = string.Join(",", positionList);

                errorCode = ElvaVia.MLink2.SafeNativeMethods.IxLineTo(this.devInfo.ID, mapIndex, positionList, 1);

                Log.Add(new LogInfo(mapIndex.ToString(), 
                                         "IxLineTo", 
                                         string.Format("deviceList = {0}. posList = {1}. isBlocking = 1",
                                                        this.devInfo.ID, this.ixDist),
                                         errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxLineTo", ex));
            }

            return errorCode == 0;
        }

        /// <summary>
        /// The Start variant of IxLineTo: its native function takes no blocking argument.
        /// </summary>
        public override bool IxLineToStart(int mapIndex, double[] positionList, ref int errorCode)
        {
            try
            {
                // Reuses the ixDist field for positions, so its content depends on which line
                // method ran last.
                ixDist = string.Join(",", positionList);

                errorCode = ElvaVia.MLink2.SafeNativeMethods.IxLineToStart(this.devInfo.ID, mapIndex, positionList);

                Log.Add(new LogInfo(mapIndex.ToString(),
                                    "IxLineToStart",
                                    string.Format("deviceIndex = {0}. posList = {1}",
                                                   this.devInfo.ID, this.ixDist),
                                    errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxLineToStart", ex));
            }

            return errorCode == 0;
        }

        /// <summary>
        /// Arc by relative centre offset and end angle. Unlike IxLine, the last native argument
        /// comes from the isBlocking field rather than a literal.
        /// </summary>
        public override bool IxArcA(int mapIndex, double XCentOffset, double YCentOffset, double endAngle, 
                                        ref int errorCode)
        {
            try
            {
                // The isBlocking value passed here is also written to the log, so the log shows
                // what the native call received.
                errorCode = ElvaVia.MLink2.SafeNativeMethods.IxArcA(this.devInfo.ID, mapIndex, 
                                                                           XCentOffset, YCentOffset, endAngle, 
                                                                           this.isBlocking);

                Log.Add(new LogInfo(mapIndex.ToString(),
                                         "IxArcA", 
                                         string.Format("deviceIndex = {0}. XCentOffset = {1}. YCentOffset = {2}. endAngle = {3}. isblocking = {4}",
                                                        this.devInfo.ID, XCentOffset, YCentOffset, endAngle, this.isBlocking),
                                         errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArcA", ex));
            }

            return errorCode == 0;
        }

        /// <summary>
        /// The Start variant of IxArcA: it passes no blocking argument.
        /// </summary>
        public override bool IxArcAStart(int mapIndex, double XCentOffset, double YCentOffset, double endAngle, 
                                            ref int errorCode)
        {
            try
            {
                errorCode = ElvaVia.MLink2.SafeNativeMethods.IxArcAStart(this.devInfo.ID, mapIndex, 
                                                                                XCentOffset, YCentOffset, endAngle);

                Log.Add(new LogInfo(mapIndex.ToString(),
                                         "IxArcAStart", 
                                         string.Format("deviceIndex = {0}. XCentOffset = {1}. YCentOffset = {2}. endAngle = {3}",
                                                        this.devInfo.ID, XCentOffset, YCentOffset, endAngle),
                                         errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcAStart", ex));
            }

            return errorCode == 0;
        }

        /// <summary>
        /// Arc by absolute centre position and end angle. The native call receives the isBlocking
        /// field.
        /// </summary>
        public override bool IxArcATo(int mapIndex, double XCentPosition, double YCentPosition, double endAngle,
                                        ref int errorCode)
        {
            try
            {
                errorCode = ElvaVia.MLink2.SafeNativeMethods.IxArcATo(this.devInfo.ID, mapIndex,
                                                                             XCentPosition, YCentPosition, endAngle,
                                                                             this.isBlocking);

                // The success log uses the label "cmmIxArcATo" and prints a fixed "isBlocking = 1"
                // text, not the field passed to the native call.
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcATo", 
                                    string.Format("deviceI = {0}. XCentPosition = {1}. YCentPosition = {2}. endAngle = {3}. isBlocking = 1",
                                                    this.devInfo.ID, XCentPosition, YCentPosition, endAngle),
                                    errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcATo", ex));
            }

            return errorCode == 0;
        }

        /// <summary>
        /// The Start variant of IxArcATo: it passes no blocking argument.
        /// </summary>
        public override bool IxArcAToStart(int mapIndex, double XCentPosition, double YCentPosition, double endAngle,
                                            ref int errorCode)
        {
            try
            {
                errorCode = ElvaVia.MLink2.SafeNativeMethods.IxArcAToStart(this.devInfo.ID, mapIndex,
                                                                                 XCentPosition, YCentPosition, endAngle);

                Log.Add(new LogInfo(mapIndex.ToString(), 
                                         "IxArcAToStart", 
                                         string.Format("deviceIndex = {0}. XCentPosition = {1}. YCentPosition = {2}. endAngle = {3}",
                                                        this.devInfo.ID, XCentPosition, YCentPosition, endAngle),
                                         errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArcAToStart", ex));
            }

            return errorCode == 0;
        }

        /// <summary>
        /// Arc by centre offset and end-point distance, with direction passed through unchanged.
        /// The native call gets a literal 1 as its last argument.
        /// </summary>
        public override bool IxArcP(int mapIndex, double XCentOffset, double YCentOffset, double XEndPointDist, double YEndPointDist, int direction,
                                        ref int errorCode)
        {
            try
            {
                errorCode = ElvaVia.MLink2.SafeNativeMethods.IxArcP(this.devInfo.ID, mapIndex, XCentOffset, YCentOffset, 
                                                                            XEndPointDist, YEndPointDist, direction, 1);

                Log.Add(new LogInfo(mapIndex.ToString(), "IxArcP", 
                                    string.Format("deviceIndex = {0}. XCentPosition = {1}. YCentPosition = {2}. XEndPointDist = {3}. YEndPointDist = {4}. direction = {5}. isBlocking = 1",
                                                   this.devInfo.ID, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction),
                                    errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcP", ex));
            }

            return errorCode == 0;
        }

        /// <summary>
        /// The Start variant of IxArcP: it passes direction but no blocking argument.
        /// </summary>
        public override bool IxArcPStart(int mapIndex, double XCentOffset, double YCentOffset, double XEndPointDist, double YEndPointDist, int direction, 
                                            ref int errorCode)
        {
            try
            {
                errorCode = ElvaVia.MLink2.SafeNativeMethods.IxArcPStart(this.devInfo.ID, mapIndex, 
                                                                                XCentOffset, YCentOffset, 
                                                                                XEndPointDist, YEndPointDist, direction);

                Log.Add(new LogInfo(mapIndex.ToString(),
                                         "IxArcPStart", 
                                         string.Format("deviceIndex = {0}. XCentOffset = {1}. YCentOffset = {2}. XEndPointDist = {3}. YEndPointDist = {4}. direction = {5}",
                                                        this.devInfo.ID, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction),
                                         errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcPStart", ex));
            }

            return errorCode == 0;
        }

        /// <summary>
        /// Arc by absolute centre and end positions. The native call gets a literal 1 as its last
        /// argument.
        /// </summary>
        public override bool IxArcPTo(int mapIndex, double XCentPositoin, double YCentPosition, double XEndPosition, double YEndPosition,
                                            int direction, ref int errorCode)
        {
            try
            {
                errorCode = ElvaVia.MLink2.SafeNativeMethods.IxArcPTo(this.devInfo.ID, mapIndex,
                                                                            XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction, 1);

                Log.Add(new LogInfo(mapIndex.ToString(),
                                         "IxArcPTo", 
                                         string.Format("deviceIndex = {0}. XCentPositoin = {1}. YCentPosition = {2}. XEndPosition = {3}. YEndPosition = {4}. direction = {5}. isBlocking = 1",
                                                        this.devInfo.ID, XCentPositoin, YCentPosition, XEndPosition, YEndPosition,direction),
                                         errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcPTo", ex));
            }

            return errorCode == 0;
        }

        /// <summary>
        /// The Start variant of IxArcPTo: it passes no blocking argument.
        /// </summary>
        public override bool IxArcPToStart(int mapIndex, double XCentPositoin, double YCentPosition, double XEndPosition, double YEndPosition, 
                                                int direction, ref int errorCode)
        {
            try
            {
                errorCode = ElvaVia.MLink2.SafeNativeMethods.IxArcPToStart(this.devInfo.ID, mapIndex,
                                                                                  XCentPositoin, YCentPosition, XEndPosition, YEndPosition,
                                                                                  direction);

                Log.Add(new LogInfo(mapIndex.ToString(), 
                                         "IxArcPToStart", 
                                         string.Format("deviceIndex = {0}. XCentPositoin = {1}. YCentPosition = {2}. XEndPosition = {3}. YEndPosition = {4}. direction = {5}",
                                                        this.devInfo.ID, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction),
                                         errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcPToStart", ex));
            }

            return errorCode == 0;
        }

        /// <summary>
        /// Arc through three points, with P2 and P3 given as arrays. The native call receives the
        /// isBlocking field.
        /// </summary>
        public override bool IxArc3P(int mapIndex, double[] P2, double[] P3, double endAngle, 
                                     ref int errorCode)
        {
            try
            {
                // errorCode is set before the log line runs. If P2 or P3 has fewer than two
                // elements, the log's index access throws after the native call, and the return
                // still reflects the native result.
                errorCode = ElvaVia.MLink2.SafeNativeMethods.IxArc3P(this.devInfo.ID, mapIndex, P2, P3, endAngle, this.isBlocking);

                // The log reads only elements 0 and 1 of each point.
                Log.Add(new LogInfo(mapIndex.ToString(),
                                         "IxArc3P",
                                         string.Format("deviceIndex = {0}. P2_X = {1}. P2_Y = {2}. P3_X  = {3}. P3_Y = {4}. endAngle = {5}. isBlocking = 1",
                                                        this.devInfo.ID, P2[0], P2[1], P3[0], P3[1], endAngle),
                                         errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArc3P", ex));
            }

            return errorCode == 0;
        }

        /// <summary>
        /// The Start variant of IxArc3P: it passes no blocking argument. Its log line has the same
        /// two-element requirement on P2 and P3.
        /// </summary>
        public override bool IxArc3PStart(int mapIndex, double[] P2, double[] P3, double endAngle, 
                                            ref int errorCode)
        {
            try
            {
                errorCode = ElvaVia.MLink2.SafeNativeMethods.IxArc3PStart(this.devInfo.ID, mapIndex, P2, P3, endAngle);

                Log.Add(new LogInfo(mapIndex.ToString(), "IxArc3PStart", string.Format("deviceIndex = {0}. P2_X = {1}. P2_Y = {2}. P3_X = {3}. P3_Y = {4}. endAngle = {5}",
                                                                                       this.devInfo.ID, P2[0], P2[1], P3[0], P3[1], endAngle),
                                         errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArc3PStart", ex));
            }

            return errorCode == 0;
        }

        /// <summary>
        /// Three-point arc to absolute points. The native call receives the isBlocking field.
        /// </summary>
        public override bool IxArc3PTo(int mapIndex, double[] P2, double[] P3,  double endAngle, 
                                        ref int errorCode)
        {
            try
            {
                errorCode = ElvaVia.MLink2.SafeNativeMethods.IxArc3PTo(this.devInfo.ID, mapIndex, P2, P3, endAngle, this.isBlocking);

                Log.Add(new LogInfo(mapIndex.ToString(), 
                                         "IxArc3PTo", 
                                         string.Format("deviceIndex = {0}. P2_X = {1}. P2_Y = {2}. P3_X = {3}. P3_Y = {4}. endAngle = {5}. isBlocking = 1",
                                                        this.devInfo.ID, P2[0], P2[1], P3[0], P3[1], endAngle),
                                         errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArc3PTo", ex));
            }

            return errorCode == 0;
        }

        /// <summary>
        /// The Start variant of IxArc3PTo: it passes no blocking argument.
        /// </summary>
        public override bool IxArc3PToStart(int mapIndex, double[] P2, double[] P3, double endAngle, 
                                            ref int errorCode)
        {
            try
            {
                errorCode = ElvaVia.MLink2.SafeNativeMethods.IxArc3PToStart(this.devInfo.ID, mapIndex, P2, P3, endAngle);

                Log.Add(new LogInfo(mapIndex.ToString(), 
                                         "IxArc3PToStart", 
                                         string.Format("deviceIndex = {0}. P2_X = {1}. P2_Y = {2}. P3_X = {3}. P3_Y = {4}. endAngle = {5}",
                                                        this.devInfo.ID, P2[0], P2[1], P3[0], P3[1], endAngle),
                                         errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "cemIxArc3PToStart", ex));
            }

            return errorCode == 0;
        }

        /// <summary>
        /// Busy check for an interpolation map. Unlike MxIsBusy, the done flag is a local variable.
        /// </summary>
        public override bool IxIsBusy(int mapIndex, ref int errorCode)
        {
            // Starts at 0, so if the native call throws, the flag stays 0 and the method returns
            // true.
            int isDone = 0;

            try
            {
                errorCode = ElvaVia.MLink2.SafeNativeMethods.IxIsDone(this.devInfo.ID, mapIndex, ref isDone);

                Log.Add(new LogInfo(mapIndex.ToString(), 
                                    "cmmIxIsDone", 
                                    string.Format("deviceIndex = {0}. isDone = {1}", this.devInfo.ID, isDone),
                                    errorCode, LogLevel.ALL));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxIsDone", ex));
            }

            // Returns true when the native done flag is 0, the same rule as MxIsBusy.
            return isDone == 0;
        }

        /// <summary>
        /// isWaitComplete is passed through unchanged, and the native call gets a literal 1 as its
        /// final argument.
        /// </summary>
        public override bool IxStop(int mapIndex, int isWaitComplete, ref int errorCode)
        {
            try
            {
                errorCode = ElvaVia.MLink2.SafeNativeMethods.IxStop(devInfo.ID, mapIndex, isWaitComplete, 1);

                Log.Add(new LogInfo(mapIndex.ToString(),
                                    "IxStop",
                                    string.Format("deviceIndex = {0}. isWaitComplet = {1}. isBlocking = 1",
                                                   this.devInfo.ID, isWaitComplete),
                                    errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxStop", ex));
            }

            return errorCode == 0;
        }

        /// <summary>
        /// Emergency stop for one map. Its native call takes only the device ID and map index.
        /// </summary>
        public override bool IxStopEmg(int mapIndex, ref int errorCode)
        {
            try
            {
                errorCode = ElvaVia.MLink2.SafeNativeMethods.IxStopEmg(devInfo.ID, mapIndex);

                Log.Add(new LogInfo(mapIndex.ToString(), 
                                         "IxStopEmg", 
                                         string.Format("deviceIndex = {0}", this.devInfo.ID),
                                         errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxStopEmg", ex));
            }

            return errorCode == 0;
        }

        /// <summary>
        /// Reads the speed settings for mapIndex into the caller's ref variables.
        /// </summary>
        public override bool IxGetSpeedPattern(int mapIndex, 
                                                  ref int isVectorSpeed, ref int speedMode, 
                                                  ref double workSpeed, ref double accel, ref double decel,
                                                  ref double init, ref double end, ref int errorCode)
        {
            try
            {
                // The native function fills the caller's variables directly.
                errorCode = ElvaVia.MLink2.SafeNativeMethods.IxGetSpeedPattern(this.devInfo.ID, mapIndex,
                                                      ref isVectorSpeed, ref speedMode,
                                                      ref workSpeed, ref accel, ref decel,
                                                      ref init, ref end);

                // The log formats IxSpeed[mapIndex], not the values just read. A mapIndex outside
                // IxSpeed throws here after errorCode is set, and the exception is caught below.
                Log.Add(new LogInfo(mapIndex.ToString(),
                                    "IxGetSpeedPattern",
                                    string.Format("isVectorSpeed = {0}. speedMode = {1}. init = {2}, end = {3}, workSpeed = {4}. accel = {5}. decel = {6}",
                                                                                this.IxSpeed[mapIndex].isVectorSpeed, this.IxSpeed[mapIndex].speedMode, 
                                                                                this.IxSpeed[mapIndex].Init, this.IxSpeed[mapIndex].end, this.IxSpeed[mapIndex].workSpeed,
                                                                                this.IxSpeed[mapIndex].accel, this.IxSpeed[mapIndex].decel),
                                    errorCode, LogLevel.ALL));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxGetSpeedPattern", ex));
            }

            return errorCode == 0;
        }

        /// <summary>
        /// Sends the caller's speed values for mapIndex to the native library without touching
        /// IxSpeed.
        /// </summary>
        public override bool IxSetSpeedPattern(int mapIndex,
                                               int isVectorSpeed, int speedMode,
                                               double workSpeed, double accel, double decel,
                                               double init, double end, ref int errorCode)
        {
            try
            {
                errorCode = ElvaVia.MLink2.SafeNativeMethods.IxSetSpeedPattern(this.devInfo.ID, mapIndex,
                                                                isVectorSpeed, speedMode,
                                                                workSpeed, accel, decel,
                                                                init, end);

                // As in the getter, the log shows IxSpeed[mapIndex] rather than the arguments
                // sent.
                Log.Add(new LogInfo(mapIndex.ToString(), "IxSetSpeedPattern",
                                    string.Format("isVectorSpeed = {0}. speedMode = {1}. init = {2}, end = {3}, workSpeed = {4}. accel = {5}. decel = {6}",
                                                                                this.IxSpeed[mapIndex].isVectorSpeed, this.IxSpeed[mapIndex].speedMode, 
                                                                                this.IxSpeed[mapIndex].Init, this.IxSpeed[mapIndex].end, this.IxSpeed[mapIndex].workSpeed,
                                                                                this.IxSpeed[mapIndex].accel, this.IxSpeed[mapIndex].decel),
                                    errorCode, LogLevel.ALL));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxSetSpeedPattern", ex));
            }

            return errorCode == 0;
        }

        /// <summary>
        /// Reads the speed settings into IxSpeed[mapIndex], so IxSetSpeedPattern(mapIndex) can
        /// later resend them, possibly after edits.
        /// </summary>
        public override bool IxGetSpeedPattern(int mapIndex)
        {
            try
            {
                // Each field of IxSpeed[mapIndex] is passed by ref, so the native library writes
                // straight into the stored entry. A mapIndex outside IxSpeed throws here, before
                // the native call.
                this.errorCode = ElvaVia.MLink2.SafeNativeMethods.IxGetSpeedPattern(devInfo.ID, mapIndex,
                                                                      ref this.IxSpeed[mapIndex].isVectorSpeed, ref this.IxSpeed[mapIndex].speedMode,
                                                                      ref this.IxSpeed[mapIndex].workSpeed, ref this.IxSpeed[mapIndex].accel, ref this.IxSpeed[mapIndex].decel,
                                                                      ref this.IxSpeed[mapIndex].Init, ref this.IxSpeed[mapIndex].end);
                Log.Add(new LogInfo(mapIndex.ToString(), 
                                    "IxGetSpeedPattern",
                                    string.Format("isVectorSpeed = {0}. speedMode = {1}. init = {2}, end = {3}, workSpeed = {4}. accel = {5}. decel = {6}",
                                                                                this.IxSpeed[mapIndex].isVectorSpeed, this.IxSpeed[mapIndex].speedMode, 
                                                                                this.IxSpeed[mapIndex].Init, this.IxSpeed[mapIndex].end, this.IxSpeed[mapIndex].workSpeed,
                                                                                this.IxSpeed[mapIndex].accel, this.IxSpeed[mapIndex].decel),
                                    this.errorCode, LogLevel.ALL));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxGetSpeedPattern", ex));
            }

            return this.errorCode == 0;
        }

        /// <summary>
        /// Sends whatever IxSpeed[mapIndex] currently holds, so the entry must be filled, for
        /// example by the parameterless getter, before this is called.
        /// </summary>
        public override bool IxSetSpeedPattern(int mapIndex)
        {
            try
            {
                // The result goes to the errorCode field, unlike the overload that takes a ref
                // errorCode.
                this.errorCode = ElvaVia.MLink2.SafeNativeMethods.IxSetSpeedPattern(devInfo.ID, mapIndex,
                                                                       this.IxSpeed[mapIndex].isVectorSpeed, this.IxSpeed[mapIndex].speedMode,
                                                                       this.IxSpeed[mapIndex].workSpeed, this.IxSpeed[mapIndex].accel, this.IxSpeed[mapIndex].decel,
                                                                       this.IxSpeed[mapIndex].Init, this.IxSpeed[mapIndex].end);

                Log.Add(new LogInfo(mapIndex.ToString(), "IxSetSpeedPattern",
                                    string.Format("isVectorSpeed = {0}. speedMode = {1}. init = {2}, end = {3}, workSpeed = {4}. accel = {5}. decel = {6}",
                                                                                this.IxSpeed[mapIndex].isVectorSpeed, this.IxSpeed[mapIndex].speedMode, 
                                                                                this.IxSpeed[mapIndex].Init, this.IxSpeed[mapIndex].end, this.IxSpeed[mapIndex].workSpeed,
                                                                                this.IxSpeed[mapIndex].accel, this.IxSpeed[mapIndex].decel),
                                    this.errorCode, LogLevel.ALL));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxSetSpeedPattern", ex));
            }

            // True only when the native library accepted the stored settings with code zero.
            return this.errorCode == 0;
        }
        #endregion
    }
}
