namespace ElvaVia.IO
{
    /// <summary>
    /// Base for AI and AO, as ChInfo_DIO is for DI and DO. The subclasses make the driver calls.
    /// </summary>
    public abstract class ChInfo_AIO : iChInfo
    {
        protected DevInfo_IO info;
        protected readonly int globalCh = 0;	// Channel Number on global (for display)
        protected readonly int localCh = 0;		// Channel Number on local
        protected readonly int nodeID = 0;		// Node (axis) number of the group on the NEMO buses
        protected int errorCode = 0;
        protected bool isSuccess;
        protected Item.AioMode aioMode;

        public virtual string Name { get; set; }
        public int Channel => globalCh;
        public bool IsVisible { get; set; }
        public Item.IoType IoType { get; set; }

        public ChInfo_AIO(DevInfo_IO info, int channel, Item.AioMode aioMode)
        {
            this.info = info;
            this.aioMode = aioMode;
            globalCh = channel;
            localCh = channel - info.chOffset;
            nodeID = info.axisID;
            IoType = info.ioType;
        }
    }
}
