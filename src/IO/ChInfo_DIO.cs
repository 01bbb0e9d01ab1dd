using System;
using System.Windows.Forms;
using ElvaVia.cEIP;
using ElvaVia.CPSD;
using ElvaVia.DX;
using ElvaVia.EtherCAT;
using ElvaVia.LX;

namespace ElvaVia.IO
{
    /// <summary>
    /// 이름, 채널،타입 은 할당 후 편집이 가능하다. 보임 여부는 편집이 가능하며, 처리 역시 해 주어야 한다.
    /// 채널은 읽기 전용이다. 
    /// 타입과, 값들과, 로직들은 모두 계속 허용된다.
    /// 타입은 할당 시 정해진다.
    /// </summary>
    public class ChInfo_DIO : iChInfo
    {
        /// <summary>
        /// Base for DI and DO. The virtual members are plain auto-properties until a subclass
        /// overrides them with driver calls.
        /// </summary>
        protected DevInfo_IO info;
        protected readonly int globalCh = 0;	// Channel Number on global (for display)
        protected readonly int localCh = 0;		// Channel Number on local
        protected int errorCode = 0;
        protected string name;
        private int dioMode;

        public virtual string Name { get; set; }
        public int Channel => globalCh;
        public bool IsVisible { get; set; }
        public Item.IoType IoType { get; set; }
        public virtual bool State { get; set; }
        public virtual bool State_L { get; set; }

        public virtual bool Logic { get; set; }

        public int DioMode
        {
            get
            {
                dioMode = ZalmeRex.GetDioMode(info.devInfo.Index, info.axisID, globalCh, ref errorCode);
                return dioMode;
            }
            set
            {
                // Reads the current mode from the device before comparing.
                if (DioMode == value) return;
                dioMode = value;
                ZalmeRex.SetDioMode(info.devInfo.Index, info.axisID, globalCh, dioMode, ref errorCode);
            }
        }

        public ChInfo_DIO(DevInfo_IO info, int channel)
        {
            this.info = info;
            globalCh = channel;
            localCh = channel - info.chOffset;
            IoType = info.ioType;
        }

        /// <summary>
        /// Uses the name field, which stays null unless a subclass constructor or the Name setter
        /// fills it.
        /// </summary>
        public virtual string GetLogic() { return $"{name}\r\n{(Logic ? "Logic B" : "Logic A")}"; }
    }
}
