using System;
using System.Collections.Generic;
using System.Linq;
using ElvaVia.cEIP;
using ElvaVia.CPSD;
using ElvaVia.DX;
using ElvaVia.EtherCAT;
using ElvaVia.LX;

namespace ElvaVia.IO
{
    /// <summary>
    /// One I/O group of a device, with a fixed channel count and offset. It builds its channel
    /// objects once, in the constructor.
    /// </summary>
    public class DevInfo_IO : ID
    {
        public readonly Info_Dev devInfo;               // 디바이스 정보 필드
        public DevType devType;							// 디바이스 타입 분류용 코드 (ElvaVia.Code.cs 참조)
        public int indexOnIoType;						// 타입(iotype)에 따른 인덱스
        public int axisID = 0;							// 논리 축 번호. 이 시스템 전용. 보통은, axisId(allocationID)는 동일할 수 있다.
        public readonly int chCount;					// 채널 총 개수
        public readonly int chOffset;					// I/O 번호 시작 오프셋
        public int startChNo;            				// 채널 번호 표현을 위한 시작 번호. 기본 값은 오프셋. --> 애플리케이션에서 커스텀 설정 가능
        public IntPtr hDevice;							// DLL Handle
        public int indexOnDeviceIoType;					// 디바이스에서 타입(iotype)에 따른 인덱스
        public int indexOnSlaveIoType;					// 슬레이브에서 타입(iotype)에 따른 인덱스

        public Item.IoType ioType;
        public Item.IoChannelDisplayType displayType;
        public Item.AioMode aioMode;

        public string  parentName;
        private string name = string.Empty;
    
        private int dioUsage;						    // 범용 입력(0) 범용 출력(1)
        public ushort physAddr = 0;

        public int SlaveIndex = 0;                     // 0부터 시작. 슬레이브 보드가 없으면 이 개념 자체가 없음.
        public int SlotIndex = 0;                      // 0부터 시작. 슬레이브 보드가 없으면 이 개념 자체가 없음.

        public IoProperty ioProperty = IoProperty.NONE;             // 일반적인 DIO
    
        public List<iChInfo> chList = new List<iChInfo>();
        internal string initName = string.Empty;

        /// <summary>
        /// 입출력장치 정보 객체를 초기화한다.
        /// 대상은....
        /// 00. 마스터 카드 (보드 이름, 보드번호) - EtherCAT, Mechatro, LX
        /// 01. 마스터55 카드 (보드 이름, 보드번호, 슬레이브 번호) - CC-Link, cEIP
        /// 02. 슬레이브카드 (보드 이름, 보드번호, 노드번호, 슬레이브번호, 슬롯번호) - EtherCAT
        /// 03. SD카드 (보드 이름, 보드번호, 스태이션번호, 슬롯번호(0~3)) - SD
        /// 04. CP카드 (보드 이름, 보드번호, 물리번호(ID)) - CP
        /// </summary>
        public DevInfo_IO(Info_Dev devInfo, int chCount, int chOffset, Item.IoType ioType, int axisID = 0, Item.AioMode aioMode = Item.AioMode.Volt)
        {
            this.devInfo = devInfo;
            devType = devInfo.DeviceType;
            this.chCount = chCount;
            this.chOffset = chOffset;
            this.ioType = ioType;
            this.axisID = axisID;
            this.aioMode = aioMode;
            // With startChNo equal to the offset, the CustomCh display matches the global one
            // until the application changes it.
            startChNo = chOffset;

            // Channels run from chOffset to chOffset + chCount - 1, so offset 16 with count 8
            // gives 16..23. A count of 0 or an unlisted ioType leaves the list empty.
            switch (ioType)
            {
                case Item.IoType.DO:
                    // Channel objects are built before hDevice, physAddr and ioProperty are
                    // assigned. They read these fields on every access, so later assignment takes
                    // effect.
                    for (int i = chOffset; i < chOffset + chCount; i++)
                        chList.Add(new ChInfo_DO(this, i));
                    break;
                case Item.IoType.DI:
                    for (int i = chOffset; i < chOffset + chCount; i++)
                        chList.Add(new ChInfo_DI(this, i));
                    break;
                case Item.IoType.AO:
                    for (int i = chOffset; i < chOffset + chCount; i++)
                        chList.Add(new ChInfo_AO(this, i, aioMode));
                    break;
                case Item.IoType.AI:
                    for (int i = chOffset; i < chOffset + chCount; i++)
                        chList.Add(new ChInfo_AI(this, i, aioMode));
                    break;
                case Item.IoType.COUNTER:
                    for (int i = chOffset; i < chOffset + chCount; i++)
                        chList.Add(new ChInfo_CNT(this, i));
                    break;
                case Item.IoType.PG:
                    for (int i = chOffset; i < chOffset + chCount; i++)
                        chList.Add(new ChInfo_PG(this, i));
                    break;
            }
            // Runs after every channel exists, because channel constructors leave IsVisible false.
            chList.ForEach(x => x.IsVisible = true);
        }
        public int ID => physAddr;
        public int Index => SlaveIndex;
        public event EventHandler<NameChangeEventArgs> NameChangeEvent;
        public string Name {
            get => name;
            set
            {
                // Assigning null stores it, and the next assignment then throws on Equals.
                if (name.Equals(value)) return;
                name = value;
                // Raised only when the name actually changes.
                NameChangeEvent?.Invoke(this, new NameChangeEventArgs(name));
            }
        }

        /// <summary>
        /// The getter always asks the driver; the setter sends the value unless the driver already
        /// has it.
        /// </summary>
        public int DioUsage
        {
            get
            {
                return ZalmeRex.GetDioUsage(devInfo.Index);
            }
            set
            {
                if (DioUsage == value) return;
                dioUsage = value;
                ZalmeRex.SetDioUsage(devInfo.Index, dioUsage);
            }
        }

    }
}
