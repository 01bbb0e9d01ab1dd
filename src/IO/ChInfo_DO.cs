/*
 * Represents one digital output channel and picks its access path by the block's device type. For
 * EtherCAT_CMC blocks, hDevice points at a state word that is read and written directly by
 * marshalling. For EtherCAT blocks flagged DriverDO, the drive's own outputs are reached with
 * axis-based calls. All other types go through ZalmeRex. Logic and name follow the same
 * display-type rules as the input class, and a successful write updates the cached doState.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ElvaVia.cEIP;
using ElvaVia.CPSD;
using ElvaVia.DX;
using ElvaVia.EtherCAT;
using ElvaVia.LX;

namespace ElvaVia.IO
{
    /// <summary>
    /// 이름, 채널,타입 은 할당 후 편집이 가능하다. 보임 여부는 편집이 가능하며, 처리 역시 해 주어야 한다.
    /// 채널은 읽기 전용이다. 
    /// 타입과, 값들과, 로직들은 모두 계속 허용된다.
    /// 타입은 할당 시 정해진다.
    /// </summary>
    public class ChInfo_DO : ChInfo_DIO
    {
        private int doState = 0;
        private int doLogic = 0;
        private DioState_CMC dioState_CMC = new DioState_CMC();

        public ChInfo_DO(DevInfo_IO info, int channel) : base(info, channel) { name = $"DO {channel}"; }

        public override bool State
        {
            get
            {
                // Switches on info.devType, the type of this channel block.
                switch (info.devType)
                {
                    case DevType.EtherCAT_CMC:
                        // hDevice is treated as a pointer to a DioState_CMC, and every read
                        // marshals a fresh copy of the whole word.
                        dioState_CMC = (DioState_CMC)Marshal.PtrToStructure(info.hDevice, typeof(DioState_CMC));
                        // For example, state 0x0005 on local channel 2 gives 1. The bit is
                        // selected by the channel within this device's word.
                        doState = (dioState_CMC.state >> localCh) & 0x01;
                        Log.Add(new LogInfo(name, "ecdoGetMulti", $"netID = {info.devInfo.ID}. iniChannel = {globalCh}. numChannel = 1. state = {doState}", errorCode, LogLevel.ALL));
                        return doState == 1 ? true : false;
                    case DevType.EtherCAT when info.ioProperty.HasFlag(IoProperty.DriverDO):
                        // A drive's own outputs by axis: ZalmeRex.DoGetOne takes node 0 as the net's DO.
                        return EtherCAT.SafeNativeMethods.ecmSxDO_GetOne(info.devInfo.ID, info.axisID, globalCh, ref errorCode);
                    default:
                        return ZalmeRex.DoGetOne(info.devInfo.Index, info.axisID, globalCh, ref errorCode, info.devType);
                }
            }
            set
            {
                switch (info.devType)
                {
                    case DevType.EtherCAT_CMC:
                        // The mask is selected by the channel within this device's ushort word.
                        dioState_CMC = (DioState_CMC)Marshal.PtrToStructure(info.hDevice, typeof(DioState_CMC));
                        // For example, word 0x0005 with local channel 1 set to true becomes
                        // 0x0007; setting local channel 2 to false instead gives 0x0001.
                        if (value) dioState_CMC.state |= (ushort)(1 << localCh);
                        else dioState_CMC.state &= (ushort)~(1 << localCh);
                        // Writes the whole word back. Other channels' bits come from a fresh read
                        // just before the change.
                        Marshal.StructureToPtr(dioState_CMC, info.hDevice, false);
                        Log.Add(new LogInfo(name, "ecdoPutOne", $"netID = {info.devInfo.ID}. channel = {globalCh}. state = {value}", errorCode, LogLevel.ALL));
                        break;
                    case DevType.EtherCAT when info.ioProperty.HasFlag(IoProperty.DriverDO):
                        EtherCAT.SafeNativeMethods.ecmSxDO_PutOne(info.devInfo.ID, info.axisID, globalCh, value, ref errorCode);
                        break;
                    default:
                        ZalmeRex.DoPutOne(info.devInfo.Index, info.axisID, globalCh, value, ref errorCode, info.devType);
                        break;
                }
                // doState is cached only when errorCode is zero after the switch; the getter never
                // returns it without reading the device first.
                if (errorCode == 0) doState = value ? 1 : 0;
            }
        }
        public override bool State_L
        {
            // Addresses the output by the block's physAddr and local channel instead of axis and
            // global channel.
            get => ZalmeRex.DoGetOne_L(info.devInfo.Index, info.physAddr, localCh, ref errorCode);
            set
            {
                ZalmeRex.DoPutOne_L(info.devInfo.Index, info.physAddr, localCh, value, ref errorCode);
                if (errorCode == 0) doState = value ? 1 : 0;
            }
        }

        public override bool Logic
        {
            // doLogic is updated only on success, while the getter always queries the driver.
            get => ZalmeRex.DoGetLogicOne(info.devInfo.Index, info.axisID, globalCh, ref errorCode);
            set
            {
                ZalmeRex.DoSetLogicOne(info.devInfo.Index, info.axisID, globalCh, value, ref errorCode);
                if (errorCode == 0) doLogic = value ? 1 : 0;
            }
        }

        public override string Name
        {
            get
            {
                switch (info.displayType)
                {
                    case Item.IoChannelDisplayType.Custom:
                        return name;
                    case Item.IoChannelDisplayType.Dec_Global:
                        return $"DO {globalCh}";
                    case Item.IoChannelDisplayType.Dec_Local:
                        return $"DO {localCh}";
                    case Item.IoChannelDisplayType.Hex_Global:
                        return $"DO {globalCh:X}";
                    case Item.IoChannelDisplayType.Hex_Local:
                        return $"DO {localCh:X}";
                    case Item.IoChannelDisplayType.Dec_CustomCh:
                        return $"DO {info.startChNo + localCh}";
                    case Item.IoChannelDisplayType.Hex_CustomCh:
                        return $"DO {info.startChNo + localCh:X}";
                    default:
                        // Unlike the input class, an unknown display type falls back to the custom
                        // name rather than the global number.
                        return name;
                }
            }
            set => name = value;

        }

        public override string GetLogic()
        {
            // DriverDO blocks return just "Bit n" with the global channel and no logic line, so
            // Logic is not read from the driver for them.
            if (info.ioProperty.HasFlag(IoProperty.DriverDO))
            {
                return $"Bit {globalCh}";
            }
            else
            {
                switch (info.displayType)
                {
                    case Item.IoChannelDisplayType.Custom:
                        return $"{name}\r\n{(Logic ? "Logic B" : "Logic A")}";
                    case Item.IoChannelDisplayType.Dec_Global:
                        return $"DO {globalCh}\r\n{(Logic ? "Logic B" : "Logic A")}";
                    case Item.IoChannelDisplayType.Dec_Local:
                        return $"DO {localCh}\r\n{(Logic ? "Logic B" : "Logic A")}";
                    case Item.IoChannelDisplayType.Hex_Global:
                        return $"DO {globalCh:X}\r\n{(Logic ? "Logic B" : "Logic A")}";
                    case Item.IoChannelDisplayType.Hex_Local:
                        return $"DO {localCh:X}\r\n{(Logic ? "Logic B" : "Logic A")}";
                    case Item.IoChannelDisplayType.Dec_CustomCh:
                        return $"DO {info.startChNo + localCh}\r\n{(Logic ? "Logic B" : "Logic A")}";
                    case Item.IoChannelDisplayType.Hex_CustomCh:
                        return $"DO {info.startChNo + localCh:X}\r\n{(Logic ? "Logic B" : "Logic A")}";

                    default:
                        return $"{name}\r\n{(Logic ? "Logic B" : "Logic A")}";
                }
            }
        }
    }
}
