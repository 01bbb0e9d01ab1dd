/*
 * Builds the axis table for one EtherCAT motion device and then forwards single-group (Mx) and
 * interpolation (Ix) motion commands to native EtherCAT calls. The constructor fills the inherited
 * axisList and axisToIndex. It also adds each axis ID's bit to the static MonitorAxis.prvAxisMask
 * and sets the inherited mioItem bit array. Every command method then uses devInfo.ID as the
 * device handle, calls one native function, and logs the call with its errorCode. Each returns
 * true only when errorCode is zero, and most catch and log exceptions instead of throwing them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElvaVia
{
    /// <summary>
    /// Mx methods use the inherited errorCode field, while Ix methods take errorCode by reference,
    /// so their result depends on the caller's variable.
    /// </summary>
    public class Info_Mot_EtherCAT : Info_Mot
    {
        /// <summary>
        /// The axis list comes from one of two paths. When the native axis count matches the
        /// requested axisCount, the native list is used as it is. Otherwise this.axisCount is reset
        /// and rebuilt from each slave's configuration.
        /// </summary>
        public Info_Mot_EtherCAT(Info_Dev info, int axisCount, int axisOffset = 0, string name = "", int nodeID = 0): base(info, axisCount, axisOffset, name, nodeID)
        {
            // The native call writes up to 64 axis IDs into this buffer and returns how many it
            // wrote. The Resize below trims the buffer to that count, so later indexing into axes
            // stays within the returned entries.
            byte[] axes = new byte[64];

            int axisCnt = this.axisCount;
            // The native return value replaces the copy of this.axisCount taken on the line above,
            // and the comparison further down decides which build path runs.
            axisCnt = EtherCAT.SafeNativeMethods.ecmGn_GetAxisList(ID, axes, 64, ref errorCode);

            System.Array.Resize(ref axes, axisCnt);

            List<byte> axesList = new List<byte>(axes);

            // The log entry is labelled with the constructor's name argument, because the base
            // constructor has only just run.
            Log.Add(new LogInfo(name, "ecmGn_GetAxisList", string.Format("axisCount = {0}", axisCnt), errorCode, LogLevel.CMD));

            try
            {                
                int slaveIndex = 0;

                EtherCAT.SafeNativeMethods.TEcSlaveCfg cfgInfo = new EtherCAT.SafeNativeMethods.TEcSlaveCfg();

                // This static counter is shared, so it is reset here. Each axis built below writes
                // its position within its slave into it first.
                AppState.duplicatedIndexCount = 0;

                // For example, with axisCount 4 and four IDs returned, the first path builds four
                // axes in native order. With 3 returned, the second path runs and counts axes
                // itself.
                if (axisCnt == this.axisCount)
                {
                    for (int i = 0; i < this.axisCount; i++)
                    {
                        #region port ID 체크용 - 2025-10-30
                        // The slave config is read only to copy VendId and PhysAddr into AInfo. In
                        // this path cfgInfo is not reset between iterations.
                        slaveIndex = EtherCAT.SafeNativeMethods.ecmGn_AxisToSlaveIndex(ID, axes[i], ref errorCode);

                        EtherCAT.SafeNativeMethods.ecCfg_GetSlaveConfig(ID, slaveIndex, ref cfgInfo, ref errorCode);
                        #endregion

                        // When an ID repeats, the first axisList index is kept in the map, but a
                        // new axis entry is still appended.
                        if (!axisToIndex.ContainsKey(axes[i]))
                            axisToIndex.Add(axes[i], axisList.Count);

                        axisList.Add(new Info_Axis_EtherCAT(this, new AInfo { axisIndex = axisList.Count, axisID = axes[i], servoType = (Item.ServoType)cfgInfo.VendId, physAddr = cfgInfo.PhysAddr }));
                        // Each axis adds 1 << ID to the static mask shared through MonitorAxis.
                        // For example, IDs 0 and 2 add 1 and 4, giving 5.
                        MonitorAxis.prvAxisMask += 1 << (axisList[i].ID);
                    }
                }
                else
                {
                    // This path counts axes from zero. accumulator tracks how many entries of the
                    // native axes array have been consumed by slave-typed devices.
                    uint slaves = EtherCAT.SafeNativeMethods.ecNet_GetCfgSlaveCount(ID, ref errorCode);
                    this.axisCount = 0;
                    int accumulator = 0;

                    // The loop starts at slave 1, so slave 0 is never examined and adds no axes.
                    for (int i = 1; i < slaves; i++)
                    {                       
                        // A fresh struct per slave means a failed config read leaves zero fields
                        // rather than the previous slave's values.
                        cfgInfo = new EtherCAT.SafeNativeMethods.TEcSlaveCfg();

                        int tSlportNum = 0;

                        #region port ID 체크용
                        EtherCAT.SafeNativeMethods.ecCfg_GetSlaveConfig(ID, i, ref cfgInfo, ref errorCode);
                        #endregion

                        // 1 = slave 
                        // 0 = master
                        if (cfgInfo.AxisType == 1)
                        {
                            // deviceID is filled from the slave by the EEPROM read in the first
                            // case. The other cases leave it at 0.
                            int deviceID = 0;
                            string deviceID_hex;

                            switch (cfgInfo.VendId)
                            {
                                // For this VendId, the axis count is read from the slave instead
                                // of being fixed. The EEPROM read is called with the arguments 12
                                // and 4 for slave i.
                                case 0x000002BE: // 702. DX 565
                                    deviceID = 0;
                                    EtherCAT.SafeNativeMethods.ecSlv_ReadEEPR_A(ID, i, 12, 4, ref deviceID, ref errorCode);
                                    // The hex string has no leading zeros, so its length depends
                                    // on the value. The next step relies on at least four hex
                                    // digits being present.
                                    deviceID_hex = deviceID.ToString("X");

                                    // 디바이스 ID의 드라이버 대수 체크
                                    tSlportNum = (deviceID_hex.Substring(0, deviceID_hex.Length - 4).Replace("0", "")).Length;
                                    // For example, hex "11002345" becomes "1100" once the last
                                    // four digits are dropped, then "11" once zeros are removed,
                                    // giving 2 axes. A value with fewer than four hex digits makes
                                    // Substring throw ArgumentOutOfRangeException, and the catch
                                    // below rethrows it as ArgumentException.
                                    this.axisCount += tSlportNum;
                                    accumulator += tSlportNum;

                                    // Axis IDs are consecutive from AliasILValue - 1. For example,
                                    // alias 5 with two axes gives IDs 4 and 5.
                                    for (int k = 0; k < tSlportNum; k++)
                                    {
                                        if (!axisToIndex.ContainsKey(cfgInfo.AliasILValue - 1 + k))
                                            axisToIndex.Add(cfgInfo.AliasILValue - 1 + k, axisList.Count);

                                        AppState.duplicatedIndexCount = k;
                                        // servoType is the VendId cast to Item.ServoType, so every
                                        // axis of one slave gets the same type.
                                        axisList.Add(new Info_Axis_EtherCAT(this, new AInfo { axisIndex = axisList.Count, axisID = cfgInfo.AliasILValue - 1 + k, servoType = (Item.ServoType)cfgInfo.VendId, physAddr = cfgInfo.PhysAddr }));
                                        MonitorAxis.prvAxisMask += 1 << (cfgInfo.AliasILValue - 1 + k);
                                    }
                                    break;

                                case 0x00000302: // 770. DS 402 device(multi-axis)                                                                       
                                    // This VendId always counts as two axes, whatever the slave
                                    // reports, and its IDs follow from the alias as in the case
                                    // above.
                                    tSlportNum = 2;

                                    this.axisCount += tSlportNum;
                                    accumulator += tSlportNum;

                                    for (int k = 0; k < tSlportNum; k++)
                                    {
                                        if (!axisToIndex.ContainsKey(cfgInfo.AliasILValue - 1 + k))
                                            axisToIndex.Add(cfgInfo.AliasILValue - 1 + k, axisList.Count);

                                        AppState.duplicatedIndexCount = k;
                                        axisList.Add(new Info_Axis_EtherCAT(this, new AInfo { axisIndex = axisList.Count, axisID = cfgInfo.AliasILValue - 1 + k, servoType = (Item.ServoType)cfgInfo.VendId, physAddr = cfgInfo.PhysAddr }));
                                        MonitorAxis.prvAxisMask += 1 << (cfgInfo.AliasILValue - 1 + k);
                                    }
                                    break;

                                case 0x00000303:
                                    // Fixed at three axes, using the same alias-based IDs as the
                                    // two cases above.
                                    tSlportNum = 3;
                                    this.axisCount += tSlportNum;
                                    accumulator += tSlportNum;

                                    for (int k = 0; k < tSlportNum; k++)
                                    {
                                        if (!axisToIndex.ContainsKey(cfgInfo.AliasILValue - 1 + k))
                                            axisToIndex.Add(cfgInfo.AliasILValue - 1 + k, axisList.Count);

                                        AppState.duplicatedIndexCount = k;
                                        axisList.Add(new Info_Axis_EtherCAT(this, new AInfo { axisIndex = axisList.Count, axisID = cfgInfo.AliasILValue - 1 + k, servoType = (Item.ServoType)cfgInfo.VendId, physAddr = cfgInfo.PhysAddr }));
                                        MonitorAxis.prvAxisMask += 1 << (cfgInfo.AliasILValue - 1 + k);
                                    }
                                    break;
                                default:
                                    // Other vendors take their ID from the native list, in slave
                                    // order. accumulator includes axes from the alias-based cases
                                    // above. If it reaches the length of axes,
                                    // IndexOutOfRangeException is thrown, which the
                                    // ArgumentException catch does not handle.
                                    byte axisId = axes[accumulator];

                                    if (!axisToIndex.ContainsKey(axisId))
                                        axisToIndex.Add(axisId, axisList.Count);

                                    axisList.Add(new Info_Axis_EtherCAT(this, new AInfo { axisIndex = axisList.Count, axisID = axisId, servoType = (Item.ServoType)cfgInfo.VendId, physAddr = cfgInfo.PhysAddr }));
                                    MonitorAxis.prvAxisMask += 1 << (axisId);
                                    // A slave with an unlisted VendId always counts as exactly one
                                    // axis.
                                    this.axisCount += 1;
                                    accumulator += 1;
                                    break;
                            }

                        }
                        else // 0: master
                        {
                            // 축 수가 실제적으로 1인 제품
                            // 슬롯 수가 다수인 제품. Slot 또는 Module
                            switch (cfgInfo.ProdCode)
                            {
                                // Only the listed ProdCode values add axes, with the slot count
                                // set per code. Any other code reaches continue and the slave is
                                // skipped entirely.
                                case 0x50324762: // 1345472354
                                    tSlportNum = 2;
                                    break;
                                case 0x5032D752: // 1345509202
                                    tSlportNum = 2;
                                    break;
                                case 0x50323766: // 1345468262
                                    tSlportNum = 6;
                                    break;
                                case 0x5032B761: // 1345501025
                                    tSlportNum = 1;
                                    break;
                                default:
                                    continue;
                            }
                            // accumulator is not advanced here, so these axes don't shift which
                            // native axes entry the default slave case reads.
                            this.axisCount += tSlportNum;

                            int _axisId = 0;

                            for (int k = 0; k < tSlportNum; k++)
                            {
                                _axisId = cfgInfo.AliasILValue - 1 + k; // ..., 510, 511 ,512, 513...
                                // IDs above 512 wrap down by 512. For example, alias 514 with k =
                                // 0 gives 513 and then 1, while alias 513 gives 512, which is
                                // kept.
                                _axisId = _axisId > 512 ? _axisId - 512 : _axisId;

                                if (!axisToIndex.ContainsKey(_axisId))
                                    axisToIndex.Add(_axisId, axisList.Count);

                                AppState.duplicatedIndexCount = k;
                                // These axes use the _Slave axis class, and their servoType is
                                // cast from ProdCode rather than VendId.
                                axisList.Add(new Info_Axis_EtherCAT_Slave(this, new AInfo { axisIndex = axisList.Count, axisID = _axisId, servoType = (Item.ServoType)cfgInfo.ProdCode, physAddr = cfgInfo.PhysAddr }));
                                MonitorAxis.prvAxisMask += 1 << (_axisId);
                            }
                        }
                    }
                }
            }
            catch (System.ArgumentException)
            {
                // The new exception carries neither the original message nor an inner exception,
                // so the detail of which argument failed is lost to the caller.
                throw new ArgumentException();
            }
            finally
            {
                // This runs even when the constructor throws. The bit array is built from one
                // 32-bit int, low bit first, and then resized to the number of MioState_S_Ecat
                // names, so it drops extra bits or pads with false ones.
                mioItem = new System.Collections.BitArray(new Int32[] { 491657 });
                mioItem.Length = Enum.GetNames(typeof(Item.MioState_S_Ecat)).Length;
            }
        }

        /// <summary>
        /// Starts a relative multi-axis move. The result is true only when the native call left
        /// errorCode at zero. An exception is logged, not thrown, and the result is then false.
        /// </summary>
        public override bool MxMoveStart(int numAxes, int[] axesList, double[] distList)
        {
            try
            {
                // GetMapInfo runs before the native call, and its exceptions are caught below. The
                // log line prints the fields mxAxesList and mxParamList, not the raw arrays.
                GetMapInfo(numAxes, axesList, distList);

                EtherCAT.SafeNativeMethods.ecmMxMot_MoveStart(devInfo.ID, numAxes, axesList, distList, ref errorCode);
                // The log always runs after the native call, so a failed move is still recorded,
                // together with its errorCode.
                Log.Add(new LogInfo(devInfo.Name, "MxMoveStart", string.Format("netID = {0}. numAxes = {1}. axesList = {2}. distList = {3}", devInfo.ID, numAxes, mxAxesList, mxParamList), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Name, "MxMoveStart", ex));
                return false;
            }

            return errorCode == 0;
        }

        /// <summary>
        /// Same pattern as MxMoveStart but with target positions. The result is false on an
        /// exception, and otherwise true only when the native call leaves errorCode at zero.
        /// </summary>
        public override bool MxMoveToStart(int numAxes, int[] axesList, double[] posList)
        {
            try
            {
                // If GetMapInfo throws, the native move is skipped and the exception is logged
                // under MxMoveToStart.
                GetMapInfo(numAxes, axesList, posList);

                EtherCAT.SafeNativeMethods.ecmMxMot_MoveToStart(devInfo.ID, numAxes, axesList, posList, ref errorCode);
                Log.Add(new LogInfo(devInfo.Name, "ecmMxMot_MoveToStart", string.Format("netID = {0}. numAxes = {1}. axesList = {2}. posList = {3}", devInfo.ID, numAxes, mxAxesList, mxParamList), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Name, "MxMoveToStart", ex));
                return false;
            }
            return errorCode == 0;
        }

        /// <summary>
        /// Like the other Mx moves, but it sends an integer direction per axis instead of distances
        /// or positions.
        /// </summary>
        public override bool MxVMoveStart(int numAxes, int[] axesList, int[] dirList)
        {
            try
            {
                GetMapInfo(numAxes, axesList, dirList);

                // dirList is passed through unchanged. The log shows mxParamList instead of
                // dirList.
                EtherCAT.SafeNativeMethods.ecmMxMot_VMoveStart(devInfo.ID, numAxes, axesList, dirList, ref errorCode);

                Log.Add(new LogInfo(devInfo.Name, "ecmMxMot_VMoveStart", string.Format("netID = {0}. numAxes = {1}. axesList = {2}. dirList = {3}", devInfo.ID, numAxes, mxAxesList, mxParamList), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Name, "MxVMoveStart", ex));
                return false;
            }
            return errorCode == 0;
        }

        /// <summary>
        /// The result reads the errorCode field even when an exception skipped the native call, so
        /// it then reflects the last stored code rather than false.
        /// </summary>
        public override bool MxStop(int numAxes, int[] axesList)
        {
            try
            {
                GetMapMask(axesList);
                // The fourth argument is 1, which the log labels isDecelStop. The wait flag comes
                // from the inherited isWaitCompt field.
                EtherCAT.SafeNativeMethods.ecmMxMot_Stop(devInfo.ID, numAxes, axesList, 1, isWaitCompt, ref errorCode);

                Log.Add(new LogInfo(devInfo.Name, "ecmMxMot_Stop", string.Format("deviceIndex = {0}. numAxes = {1}. axesList = {2}. isDecelStop = 1. isWaitCompt = {3}", devInfo.ID, numAxes, mxAxesList, isWaitCompt), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Name, "MxStop", ex));
            }
            return errorCode == 0;
        }
        /// <summary>
        /// It differs from MxStop only in passing 0 for both flags. As in MxStop, an exception
        /// leaves the result based on the previous errorCode.
        /// </summary>
        public override bool MxStopEmg(int numAxes, int[] axesList)
        {
            try
            {
                GetMapMask(axesList);
                // The log records both flags as literal zeros to match this call.
                EtherCAT.SafeNativeMethods.ecmMxMot_Stop(devInfo.ID, numAxes, axesList, 0, 0, ref errorCode);

                Log.Add(new LogInfo(devInfo.Name, "ecmMxMot_Stop", string.Format("deviceIndex = {0}. numAxes = {1}. axesList = {2}. isDecelStop = 0. isWaitCompt = 0", devInfo.ID, numAxes, mxAxesList), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Name, "MxStopEmg", ex));
            }
            return errorCode == 0;
        }

        /// <summary>
        /// The result is the native busy flag, or false when an exception occurs. It is not based
        /// on errorCode.
        /// </summary>
        public override bool MxIsBusy(int numAxes, int[] axesList)
        {
            bool isBusy = false;

            try
            {
                GetMapMask(axesList);

                isBusy = EtherCAT.SafeNativeMethods.ecmMxSt_IsBusy(devInfo.ID, numAxes, axesList, ref errorCode);

                // Polling calls log at LogLevel.ALL, unlike the CMD level used by motion commands.
                Log.Add(new LogInfo(devInfo.Name, "ecmMxSt_IsBusy", string.Format("netID = {0}. numAxes = {1}. axesList = {2}. isBusy = {3}", devInfo.ID, numAxes, mxAxesList, !isBusy), errorCode, LogLevel.ALL));
            }
            catch (Exception ex)
            {
                // Exceptions from this method are logged under the name MxIsDone.
                Log.Add(new LogInfo(Name, "MxIsDone", ex));
            }
            return isBusy;
        }

        /// <summary>
        /// Maps the axes whose bits are set in mapMask to interpolation group mapIndex. Only bits 0
        /// up to the ID of the last axis in axisList, and at most bit 31, are checked. With mapMask = 0b101 and a last
        /// ID of 3, axes 0 and 2 are mapped. An empty axisList throws, and the exception is logged.
        /// </summary>
        public override bool IxMapAxes(int mapIndex, int mapMask, int ixMode, ref int errorCode)
        {
            // The errorCode used in this method is the caller's ref argument, which hides the
            // field of the same name.
            try
            {
                // 매핑된 축 아이디를 return하기 위해 리스트 사용
                List<int> axesList = new List<int>();

                // 최대 채널 수(이미 선언된 axisList에서 해당 장치에 마지막 축 AxisId를 가져옴)
                int lastChanl = axisList.Last().ID;

                // mapMask는 해당 MapIndex에 매핑될 축 정보가 비트로 나열되는 int 값임.
                // 해당 장치에 최대 채널 수보다 클 경우 반복문 종료
                // 비트마스킹을 통해 매핑되는 축 아이디 확인
                for (int i = 0; !(i > lastChanl) && i < 32; i++)
                    if ((mapMask >> i & 0x01) == 0x01)
                        axesList.Add(i);

                // 해당 IP의 축 리스트
                ixAxes = string.Join(",", axesList);

                // IxMapAxes Paramete
                int numAxes = axesList.Count;
                // Bit positions are passed as axis IDs. numAxes and the array length always match
                // because both come from the same list.
                int[] axesID = axesList.ToArray();

                // An empty mask still calls the native map, with zero axes.
                EtherCAT.SafeNativeMethods.ecmIxCfg_MapAxes(devInfo.ID, mapIndex, numAxes, axesID, ref errorCode);
                Log.Add(new LogInfo(mapIndex.ToString(), "ecmIxCfg_MapAxes", string.Format("netID = {0}. numAxes = {1}. axisList = {2}", devInfo.ID, numAxes, ixAxes), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxMapAxes", ex));
            }

            return errorCode == 0;
        }

        /// <summary>
        /// Releases the axes mapped to mapIndex. The caller's errorCode decides the result, and it
        /// is left untouched if the native call is never reached.
        /// </summary>
        public override bool IxUnMapAxes(int mapIndex, ref int errorCode)
        {
            try
            {
                // This makes no change to ixAxes, so it still holds the list from the last
                // successful IxMapAxes call.
                EtherCAT.SafeNativeMethods.ecmIxCfg_UnmapAxes(devInfo.ID, mapIndex, ref errorCode);
                Log.Add(new LogInfo(mapIndex.ToString(), "ecmIxCfg_UnmapAxes", string.Format("netID = {0}. mapIndex = {1}", devInfo.ID, mapIndex), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxUnMapAxes", ex));
            }
            return errorCode == 0;
        }

        /// <summary>
        /// Each Ix line call joins its list into ixDist before the native call. A null list makes
        /// string.Join throw ArgumentNullException, so the native call is skipped and the caller's
        /// errorCode value decides the result.
        /// </summary>
        public override bool IxLine(int mapIndex, double[] distList, ref int errorCode)
        {
            try
            {
                ixDist = string.Join(",", distList);
                // Only the array is passed, so its length must match the axis count mapped to
                // mapIndex by IxMapAxes.
                EtherCAT.SafeNativeMethods.ecmIxMot_Line(devInfo.ID, mapIndex, distList, ref errorCode);
                Log.Add(new LogInfo(mapIndex.ToString(), "ecmIxMot_Line", string.Format("netID = {0}. distList = {1}", devInfo.ID, ixDist), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxLine", ex));
            }
            return errorCode == 0;
        }

        /// <summary>
        /// Same as IxLine but calls the _Start variant of the native line function.
        /// </summary>
        public override bool IxLineStart(int mapIndex, double[] distList, ref int errorCode)
        {
            try
            {
                ixDist = string.Join(",", distList);
                EtherCAT.SafeNativeMethods.ecmIxMot_LineStart(devInfo.ID, mapIndex, distList, ref errorCode);
                Log.Add(new LogInfo(mapIndex.ToString(), "ecmIxMot_LineStart", string.Format("netID = {0}. distList = {1}", devInfo.ID, ixDist), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxLineStart", ex));
            }
            return errorCode == 0;
        }

        /// <summary>
        /// The LineTo variants send positions but reuse the ixDist field to hold them for the log.
        /// </summary>
        public override bool IxLineTo(int mapIndex, double[] positionList, ref int errorCode)
        {
            try
            {
                ixDist = string.Join(",", positionList);
                EtherCAT.SafeNativeMethods.ecmIxMot_LineTo(devInfo.ID, mapIndex, positionList, ref errorCode);
                Log.Add(new LogInfo(mapIndex.ToString(), "ecmIxMot_LineTo", string.Format("netID = {0}. posList = {1}", devInfo.ID, ixDist), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxLineTo", ex));
            }
            return errorCode == 0;
        }

        /// <summary>
        /// Same as IxLineTo but calls ecmIxMot_LineToStart. ixDist is overwritten on every call.
        /// </summary>
        public override bool IxLineToStart(int mapIndex, double[] positionList, ref int errorCode)
        {
            try
            {
                ixDist = string.Join(",", positionList);
                EtherCAT.SafeNativeMethods.ecmIxMot_LineToStart(devInfo.ID, mapIndex, positionList, ref errorCode);

                Log.Add(new LogInfo(mapIndex.ToString(), "ecmIxMot_LineToStart", string.Format("netID = {0}. posList = {1}", devInfo.ID, ixDist), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxLineToStart", ex));
            }
            return errorCode == 0;
        }

        /// <summary>
        /// Arc calls map as follows: names without "To" use the _R_ native functions, and names
        /// with "To" use _A_. Names ending in Start use _Start, and the others use _NB.
        /// </summary>
        public override bool IxArcA(int mapIndex, double XCentOffset, double YCentOffset, double endAngle, ref int errorCode)
        {
            try
            {
                // The centre is given as X and Y offsets plus an end angle. Nothing is checked on
                // the managed side before the call.
                EtherCAT.SafeNativeMethods.ecmIxMot_ArcAng_R_NB(devInfo.ID, mapIndex, XCentOffset, YCentOffset, endAngle, ref errorCode);
                Log.Add(new LogInfo(mapIndex.ToString(), "ecmIxMot_ArcAng_R_NB", string.Format("netID = {0}. XCentOffset = {1}. YCentOffset = {2}. endAngle = {3}", devInfo.ID, XCentOffset, YCentOffset, endAngle), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArcA", ex));
            }
            return errorCode == 0;
        }

        /// <summary>
        /// Same arguments as IxArcA, passed to the _R_Start native variant.
        /// </summary>
        public override bool IxArcAStart(int mapIndex, double XCentOffset, double YCentOffset, double endAngle, ref int errorCode)
        {
            try
            {
                EtherCAT.SafeNativeMethods.ecmIxMot_ArcAng_R_Start(devInfo.ID, mapIndex, XCentOffset, YCentOffset, endAngle, ref errorCode);
                Log.Add(new LogInfo(mapIndex.ToString(), "ecmIxMot_ArcAng_R_Start", string.Format("netID = {0}. XCentOffset = {1}. YCentOffset = {2}. endAngle = {3}", devInfo.ID, XCentOffset, YCentOffset, endAngle), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArcAStart", ex));
            }
            return errorCode == 0;
        }

        /// <summary>
        /// The "To" form passes centre positions instead of offsets to the _A_NB native function.
        /// </summary>
        public override bool IxArcATo(int mapIndex, double XCentPosition, double YCentPosition, double endAngle, ref int errorCode)
        {
            try
            {
                EtherCAT.SafeNativeMethods.ecmIxMot_ArcAng_A_NB(devInfo.ID, mapIndex, XCentPosition, YCentPosition, endAngle, ref errorCode);
                Log.Add(new LogInfo(mapIndex.ToString(), "ecmIxMot_ArcAng_A_NB", string.Format("netID = {0}. XCentPosition = {1}. YCentPosition = {2}. endAngle = {3}", devInfo.ID, XCentPosition, YCentPosition, endAngle), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArcATo", ex));
            }
            return errorCode == 0;
        }

        /// <summary>
        /// Same arguments as IxArcATo, passed to ecmIxMot_ArcAng_A_Start.
        /// </summary>
        public override bool IxArcAToStart(int mapIndex, double XCentPosition, double YCentPosition, double endAngle, ref int errorCode)
        {
            try
            {
                EtherCAT.SafeNativeMethods.ecmIxMot_ArcAng_A_Start(devInfo.ID, mapIndex, XCentPosition, YCentPosition, endAngle, ref errorCode);
                Log.Add(new LogInfo(mapIndex.ToString(), "ecmIxMot_ArcAng_A_Start", string.Format("netID = {0}. XCentPosition = {1}. YCentPosition = {2}. endAngle = {3}", devInfo.ID, XCentPosition, YCentPosition, endAngle), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArcAToStart", ex));
            }
            return errorCode == 0;
        }

        /// <summary>
        /// The arc is given by its centre and end point plus an integer direction, all passed
        /// straight through.
        /// </summary>
        public override bool IxArcP(int mapIndex, double XCentOffset, double YCentOffset, double XEndPointDist, double YEndPointDist, int direction, ref int errorCode)
        {
            try
            {
                EtherCAT.SafeNativeMethods.ecmIxMot_ArcPos_R_NB(devInfo.ID, mapIndex, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction, ref errorCode);

                // The log labels the offsets as XCentPosition and YCentPosition, although the
                // offset arguments are the ones logged.
                Log.Add(new LogInfo(mapIndex.ToString(), "ecmIxMot_ArcPos_R_NB", string.Format("deviceIndex = {0}. XCentPosition = {1}. YCentPosition = {2}. XEndPointDist = {3}. YEndPointDist = {4}. direction = {5}", devInfo.ID, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArcP", ex));
            }
            return errorCode == 0;
        }

        /// <summary>
        /// Same arguments as IxArcP, passed to ecmIxMot_ArcPos_R_Start.
        /// </summary>
        public override bool IxArcPStart(int mapIndex, double XCentOffset, double YCentOffset, double XEndPointDist, double YEndPointDist, int direction, ref int errorCode)
        {
            try
            {
                EtherCAT.SafeNativeMethods.ecmIxMot_ArcPos_R_Start(devInfo.ID, mapIndex, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction, ref errorCode);
                Log.Add(new LogInfo(mapIndex.ToString(), "ecmIxMot_ArcPos_R_Start", string.Format("deviceIndex = {0}. XCentOffset = {1}. YCentOffset = {2}. XEndPointDist = {3}. YEndPointDist = {4}. direction = {5}", devInfo.ID, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArcPStart", ex));
            }
            return errorCode == 0;
        }

        /// <summary>
        /// Absolute centre and end positions go to ecmIxMot_ArcPos_A_NB. The int direction is
        /// forwarded unchanged.
        /// </summary>
        public override bool IxArcPTo(int mapIndex, double XCentPositoin, double YCentPosition, double XEndPosition, double YEndPosition, int direction, ref int errorCode)
        {
            try
            {
                EtherCAT.SafeNativeMethods.ecmIxMot_ArcPos_A_NB(devInfo.ID, mapIndex, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction, ref errorCode);
                Log.Add(new LogInfo(mapIndex.ToString(), "ecmIxMot_ArcPos_A_NB", string.Format("deviceIndex = {0}. XCentPositoin = {1}. YCentPosition = {2}. XEndPosition = {3}. YEndPosition = {4}. direction = {5}", devInfo.ID, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArcPTo", ex));
            }
            return errorCode == 0;
        }

        /// <summary>
        /// Same arguments as IxArcPTo, passed to the _A_Start native variant.
        /// </summary>
        public override bool IxArcPToStart(int mapIndex, double XCentPositoin, double YCentPosition, double XEndPosition, double YEndPosition, int direction, ref int errorCode)
        {
            try
            {
                EtherCAT.SafeNativeMethods.ecmIxMot_ArcPos_A_Start(devInfo.ID, mapIndex, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction, ref errorCode);
                Log.Add(new LogInfo(mapIndex.ToString(), "ecmIxMot_ArcPos_A_Start", string.Format("netID = {0}. XCentPositoin = {1}. YCentPosition = {2}. XEndPosition = {3}. YEndPosition = {4}. direction = {5}", devInfo.ID, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArcPToStart", ex));
            }
            return errorCode == 0;
        }

        /// <summary>
        /// Only elements 0 and 1 of P2 and P3 are read. A shorter or null array throws before the
        /// native call, the exception is logged, and the caller's errorCode decides the result.
        /// </summary>
        public override bool IxArc3P(int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode)
        {
            try
            {
                EtherCAT.SafeNativeMethods.ecmIxMot_Arc3P_R_NB(devInfo.ID, mapIndex, P2[0], P2[1], P3[0], P3[1], endAngle, ref errorCode);

                Log.Add(new LogInfo(mapIndex.ToString(), "ecmIxMot_Arc3P_R_NB", string.Format("netID = {0}. P2_X = {1}. P2_Y = {2}. P3_X= {3}. P3_Y = {4}. endAngle = {5}", devInfo.ID, P2[0], P2[1], P3[0], P3[1], endAngle), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArc3P", ex));
            }
            return errorCode == 0;
        }

        /// <summary>
        /// Same point handling as IxArc3P, sent to ecmIxMot_Arc3P_R_Start.
        /// </summary>
        public override bool IxArc3PStart(int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode)
        {
            try
            {
                EtherCAT.SafeNativeMethods.ecmIxMot_Arc3P_R_Start(devInfo.ID, mapIndex, P2[0], P2[1], P3[0], P3[1], endAngle, ref errorCode);
                Log.Add(new LogInfo(mapIndex.ToString(), "ecmIxMot_Arc3P_R_Start", string.Format("netID = {0}. P2_X = {1}. P2_Y = {2}. P3_X = {3}. P3_Y = {4}. endAngle = {5}", devInfo.ID, P2[0], P2[1], P3[0], P3[1], endAngle), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArc3PStart", ex));
            }
            return errorCode == 0;
        }

        /// <summary>
        /// Absolute form of IxArc3P. P2 and P3 must each have at least two elements.
        /// </summary>
        public override bool IxArc3PTo(int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode)
        {
            try
            {
                EtherCAT.SafeNativeMethods.ecmIxMot_Arc3P_A_NB(devInfo.ID, mapIndex, P2[0], P2[1], P3[0], P3[1], endAngle, ref errorCode);
                Log.Add(new LogInfo(mapIndex.ToString(), "ecmIxMot_Arc3P_A_NB", string.Format("deviceIndex = {0}. P2_X = {1}. P2_Y = {2}. P3_X = {3}. P3_Y = {4}. endAngle = {5}", devInfo.ID, P2[0], P2[1], P3[0], P3[1], endAngle), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArc3PTo", ex));
            }
            return errorCode == 0;
        }

        /// <summary>
        /// Same arguments as IxArc3PTo, passed to ecmIxMot_Arc3P_A_Start.
        /// </summary>
        public override bool IxArc3PToStart(int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode)
        {
            try
            {
                EtherCAT.SafeNativeMethods.ecmIxMot_Arc3P_A_Start(devInfo.ID, mapIndex, P2[0], P2[1], P3[0], P3[1], endAngle, ref errorCode);
                Log.Add(new LogInfo(mapIndex.ToString(), "ecmIxMot_Arc3P_A_Start", string.Format("netID = {0}. P2_X = {1}. P2_Y = {2}. P3_X = {3}. P3_Y = {4}. endAngle = {5}", devInfo.ID, P2[0], P2[1], P3[0], P3[1], endAngle), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArc3PToStart", ex));
            }
            return errorCode == 0;
        }

        /// <summary>
        /// Returns the native busy flag for the group, or false on an exception. errorCode is
        /// written for the caller but does not affect the result.
        /// </summary>
        public override bool IxIsBusy(int mapIndex, ref int errorCode)
        {
            bool isBusy = false;

            try
            {
                isBusy = EtherCAT.SafeNativeMethods.ecmIxSt_IsBusy(devInfo.ID, mapIndex, ref errorCode);
                Log.Add(new LogInfo(mapIndex.ToString(), "ecmIxSt_IsBusy", string.Format("netID = {0}. isBusy = {1}", devInfo.ID, isBusy), errorCode, LogLevel.ALL));
            }
            catch (Exception ex)
            {
                // Exceptions here are logged under the name IxIsDone.
                Log.Add(new LogInfo(mapIndex.ToString(), "IxIsDone", ex));
            }
            return isBusy;
        }

        /// <summary>
        /// Passes 1 as the fourth native argument, and the caller chooses isWaitComplete.
        /// </summary>
        public override bool IxStop(int mapIndex, int isWaitComplete, ref int errorCode)
        {
            try
            {
                EtherCAT.SafeNativeMethods.ecmIxMot_Stop(devInfo.ID, mapIndex, 1, isWaitComplete, ref errorCode);
                Log.Add(new LogInfo(mapIndex.ToString(), "ecmIxMot_Stop", string.Format("netID = {0}. isDecelStop = 1. isWaitComplet = {1}", devInfo.ID, isWaitComplete), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxStop", ex));
            }
            return errorCode == 0;
        }

        /// <summary>
        /// Both flags are 0, in the same way as MxStopEmg for single groups.
        /// </summary>
        public override bool IxStopEmg(int mapIndex, ref int errorCode)
        {
            try
            {
                EtherCAT.SafeNativeMethods.ecmIxMot_Stop(devInfo.ID, mapIndex, 0, 0, ref errorCode);
                Log.Add(new LogInfo(mapIndex.ToString(), "ecmIxMot_Stop", string.Format("netID = {0}. isDecelStop = 0. isWaitCompt = 0", devInfo.ID), errorCode, LogLevel.CMD));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxStopEmg", ex));
            }
            return errorCode == 0;
        }

        /// <summary>
        /// The caller's refs go straight to the native call, so its outputs land in the caller's
        /// variables. The native order is init, end, workSpeed, accel, decel, which differs from
        /// this method's parameter order.
        /// </summary>
        public override bool IxGetSpeedPattern(int mapIndex, ref int isVectorSpeed, ref int speedMode, ref double workSpeed, ref double accel, ref double decel, ref double init, ref double end, ref int errorCode)
        {
            try
            {
                EtherCAT.SafeNativeMethods.ecmIxCfg_GetSpeedPatt(devInfo.ID, mapIndex, ref isVectorSpeed, ref speedMode, ref init, ref end, ref workSpeed, ref accel, ref decel, ref errorCode);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxGetSpeedPattern", string.Format("isVectorSpeed = {0}. speedMode = {1}. init = {2}, end = {3}, workSpeed = {4}. accel = {5}. decel = {6}", isVectorSpeed, speedMode, init, end, workSpeed, accel, decel), errorCode, LogLevel.ALL));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxGetSpeedPattern", ex));
            }
            return errorCode == 0;
        }

        public override bool IxSetSpeedPattern(int mapIndex, int isVectorSpeed, int speedMode, double workSpeed, double accel, double decel, double init, double end, ref int errorCode)
        {
            try
            {
                // The arguments are reordered to the native order, with init and end placed before
                // workSpeed, accel and decel.
                EtherCAT.SafeNativeMethods.ecmIxCfg_SetSpeedPatt(devInfo.ID, mapIndex, isVectorSpeed, speedMode, init, end, workSpeed, accel, decel, ref errorCode);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxSetSpeedPattern", string.Format("isVectorSpeed = {0}. speedMode = {1}. init = {2}, end = {3}, workSpeed = {4}. accel = {5}. decel = {6}", isVectorSpeed, speedMode, init, end, workSpeed, accel, decel), errorCode, LogLevel.ALL));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxSetSpeedPattern", ex));
            }
            return errorCode == 0;
        }

        /// <summary>
        /// This overload reads the pattern into IxSpeed[mapIndex] and uses the errorCode field. A
        /// mapIndex outside IxSpeed throws, the exception is logged, and the previous field value
        /// decides the result.
        /// </summary>
        public override bool IxGetSpeedPattern(int mapIndex)
        {
            try
            {
                EtherCAT.SafeNativeMethods.ecmIxCfg_GetSpeedPatt(devInfo.ID, mapIndex, ref IxSpeed[mapIndex].isVectorSpeed, ref IxSpeed[mapIndex].speedMode, ref IxSpeed[mapIndex].Init, ref IxSpeed[mapIndex].end, ref IxSpeed[mapIndex].workSpeed, ref IxSpeed[mapIndex].accel, ref IxSpeed[mapIndex].decel, ref errorCode);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxGetSpeedPattern", string.Format("isVectorSpeed = {0}. speedMode = {1}. init = {2}, end = {3}, workSpeed = {4}. accel = {5}. decel = {6}", IxSpeed[mapIndex].isVectorSpeed, IxSpeed[mapIndex].speedMode, IxSpeed[mapIndex].Init, IxSpeed[mapIndex].end, IxSpeed[mapIndex].workSpeed, IxSpeed[mapIndex].accel, IxSpeed[mapIndex].decel), errorCode, LogLevel.ALL));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxGetSpeedPattern", ex));
            }
            return errorCode == 0;
        }

        public override bool IxSetSpeedPattern(int mapIndex)
        {
            try
            {
                // The values sent are whatever is stored in IxSpeed[mapIndex], so callers fill
                // that entry before calling this method.
                EtherCAT.SafeNativeMethods.ecmIxCfg_SetSpeedPatt(devInfo.ID, mapIndex, IxSpeed[mapIndex].isVectorSpeed, IxSpeed[mapIndex].speedMode, IxSpeed[mapIndex].Init, IxSpeed[mapIndex].end, IxSpeed[mapIndex].workSpeed, IxSpeed[mapIndex].accel, IxSpeed[mapIndex].decel, ref errorCode);
                Log.Add(new LogInfo(mapIndex.ToString(), "IxSetSpeedPattern", string.Format("isVectorSpeed = {0}. speedMode = {1}. init = {2}, end = {3}, workSpeed = {4}. accel = {5}. decel = {6}", IxSpeed[mapIndex].isVectorSpeed, IxSpeed[mapIndex].speedMode, IxSpeed[mapIndex].Init, IxSpeed[mapIndex].end, IxSpeed[mapIndex].workSpeed, IxSpeed[mapIndex].accel, IxSpeed[mapIndex].decel), errorCode, LogLevel.ALL));
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxSetSpeedPattern", ex));
            }
            return errorCode == 0;
        }
    }
}
