/*
 * Represents one digital input channel. Its state, logic and display name are read through
 * ZalmeRex calls keyed by the parent block's device index, axis and channel number. The base
 * ChInfo_DIO holds the channel numbers, the custom name and the shared error code.
 */
using System;
using System.Windows.Forms;
using ElvaVia.cEIP;
using ElvaVia.CPSD;
using ElvaVia.DX;
using ElvaVia.EtherCAT;
using ElvaVia.LX;

namespace ElvaVia.IO
{
    public class ChInfo_DI : ChInfo_DIO
    {
        private int diLogic = 0;

        public ChInfo_DI(DevInfo_IO info, int channel) : base(info, channel) { name = $"DI {channel}"; }
        /// <summary>
        /// State addresses the input by axis and global channel; State_L addresses it by the
        /// block's physAddr and local channel. Neither caches the result.
        /// </summary>
        public override bool State => ZalmeRex.DiGetOne(info.devInfo.Index, info.axisID, globalCh, ref errorCode, info.devType);
        public override bool State_L => ZalmeRex.DiGetOne_L(info.devInfo.Index, info.physAddr, localCh, ref errorCode);

        public override bool Logic
        {
            get => ZalmeRex.DiGetLogicOne(info.devInfo.Index, info.axisID, globalCh, ref errorCode);
            set
            {
                ZalmeRex.DiSetLogicOne(info.devInfo.Index, info.axisID, globalCh, value, ref errorCode);
                // diLogic is updated only when the driver call leaves errorCode at zero, while the
                // getter always queries the driver.
                if (errorCode == 0) diLogic = value ? 1 : 0;
            }
        }
        /// <summary>
        /// For example, with startChNo 100 and local channel 3, Dec_CustomCh gives "DI 103";
        /// Hex_Global on channel 26 gives "DI 1A". The setter stores a name that is shown only in
        /// Custom mode.
        /// </summary>
        public override string Name
        {
            get
            {
                switch (info.displayType)
                {
                    case Item.IoChannelDisplayType.Custom:
                        return name;
                    case Item.IoChannelDisplayType.Dec_Global:
                        return $"DI {globalCh}";
                    case Item.IoChannelDisplayType.Dec_Local:
                        return $"DI {localCh}";
                    case Item.IoChannelDisplayType.Hex_Global:
                        return $"DI {globalCh:X}";
                    case Item.IoChannelDisplayType.Hex_Local:
                        return $"DI {localCh:X}";
                    case Item.IoChannelDisplayType.Dec_CustomCh:
                        return $"DI {info.startChNo + localCh}";
                    case Item.IoChannelDisplayType.Hex_CustomCh:
                        return $"DI {info.startChNo + localCh:X}";
                    default:
                        return $"DI {globalCh}";
                }
            }
            set => name = value;

        }
        /// <summary>
        /// Builds the name line, a line break, then "Logic B" when Logic is true or "Logic A"
        /// otherwise, reading Logic from the driver on each call.
        /// </summary>
        public override string GetLogic()
        {
            switch (info.displayType)
            {
                case Item.IoChannelDisplayType.Custom:
                    return $"{name}\r\n{(Logic ? "Logic B" : "Logic A")}";
                case Item.IoChannelDisplayType.Dec_Global:
                    return $"DI {globalCh}\r\n{(Logic ? "Logic B" : "Logic A")}";
                case Item.IoChannelDisplayType.Dec_Local:
                    return $"DI {localCh}\r\n{(Logic ? "Logic B" : "Logic A")}";
                case Item.IoChannelDisplayType.Hex_Global:
                    return $"DI {globalCh:X}\r\n{(Logic ? "Logic B" : "Logic A")}";
                case Item.IoChannelDisplayType.Hex_Local:
                    return $"DI {localCh:X}\r\n{(Logic ? "Logic B" : "Logic A")}";
                case Item.IoChannelDisplayType.Dec_CustomCh:
                    return $"DI {info.startChNo + localCh}\r\n{(Logic ? "Logic B" : "Logic A")}";
                case Item.IoChannelDisplayType.Hex_CustomCh:
                    return $"DI {info.startChNo + localCh:X}\r\n{(Logic ? "Logic B" : "Logic A")}";

                default:
                    return $"DI {globalCh}\r\n{(Logic ? "Logic B" : "Logic A")}";
            }
        }
    }
}
