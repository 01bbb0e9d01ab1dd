/*
 * Represents one pulse-generator channel. Only DAQ_DX blocks make native calls: the constructor
 * loads the configured frequency, duty and count, and the ActualFrequency, Inverse and IsActive
 * getters query the driver each time. Other device types return the cached fields. The three
 * getters share isErrorNone, which starts false and becomes true after a successful read. A
 * failure is logged only when it follows a success, and later failures stay silent until a read
 * succeeds again.
 */
using ElvaVia.DX;

namespace ElvaVia.IO
{
    class ChInfo_PG : iChInfo
    {
        public DevInfo_IO info;
        protected readonly int globalCh = 0;	// Channel Number on global (for display)
        protected readonly int localCh = 0;		// Channel Number on local
        protected int errorCode = 0;
        protected double setupFrequency = 0;
        protected double actualFrequency = 0;
        protected int duty = 0;
        protected int inverse = 0;
        protected int number = 0;
        private bool isActive = false;

        /// <summary>
        /// Both flags are set true by any successful read in the getters below.
        /// </summary>
        protected bool canRead;
        protected bool isErrorNone;


        /// <summary>
        /// With chOffset 4 and channel 5, localCh is 1 and the name is "PG_5".
        /// </summary>
        public ChInfo_PG(DevInfo_IO info, int channel)
        {
            this.info = info;
            globalCh = channel;
            localCh = channel - info.chOffset;
            IoType = info.ioType;
            Name = $"PG_{channel}";

            switch (info.devType)
            {
                case DevType.DAQ_DX:
                    // Runs inside the DevInfo_IO constructor, before the block's hDevice is
                    // assigned, so the device's handle is used.
                    ElvaVia.DX.SafeNativeMethods.DX_PgGetConfig(info.devInfo.deviceHandle, channel, ref setupFrequency, ref duty, ref number);
                    break;
                default:
                    break;
            }
        }
        public string Name { get; set; }
        public int Channel => globalCh;
        public bool IsVisible { get; set; }
        public Item.IoType IoType { get; set; }

        /// <summary>
        /// These setters change only the cached fields and make no device call.
        /// </summary>
        public double SetupFrequency { get => setupFrequency; set => setupFrequency = value; }
        public int Duty { get => duty; set => duty = value; }
        public int Number { get => number; set => number = value; }

        public double ActualFrequency
        {
            get
            {
                switch (info.devType)
                {
                    case DevType.DAQ_DX:
                        // The same call also overwrites the cached duty and number, so reading
                        // ActualFrequency replaces values set through Duty or Number.
                        errorCode = ElvaVia.DX.SafeNativeMethods.DX_PgGetConfig(info.hDevice, globalCh, ref actualFrequency, ref duty, ref number);
                        break;
                    default:
                        break;
                }

                if (errorCode == 0)
                {
                    canRead = true;
                    isErrorNone = true;
                }
                else
                {
                    if (isErrorNone)
                    {
                        isErrorNone = false;
                        Log.Add(new LogInfo(Name, "Frequency Read", errorCode, LogLevel.ALL));
                    }
                }
                return actualFrequency;
            }
        }
        public int Inverse
        {
            get
            {
                switch (info.devType)
                {
                    case DevType.DAQ_DX:
                        errorCode = ElvaVia.DX.SafeNativeMethods.DX_PgGetInverse(info.hDevice, globalCh, ref inverse);
                        break;
                    default:
                        break;
                }

                if (errorCode == 0)
                {
                    canRead = true;
                    isErrorNone = true;
                }
                else
                {
                    if (isErrorNone)
                    {
                        isErrorNone = false;
                        Log.Add(new LogInfo(Name, "Inverse Read", errorCode, LogLevel.CMD));
                    }
                }
                return inverse;
            }
            set
            {
                switch (info.devType)
                {
                    case DevType.DAQ_DX:
                        errorCode = ElvaVia.DX.SafeNativeMethods.DX_PgSetInverse(info.hDevice, globalCh, value);
                        break;
                    default:
                        break;
                }
                // The log shows the old cached value and the new one, for example "0 → 1", before
                // the cache takes the new value.
                Log.Add(new LogInfo(Name, $"Inverse Changed : {inverse} → {value}  - ", errorCode, LogLevel.CMD));
                inverse = value;
            }
        }

        public bool IsActive
        {
            get
            {
                int status = 0;
                switch (info.devType)
                {
                    case DevType.DAQ_DX:
                        errorCode = ElvaVia.DX.SafeNativeMethods.DX_PgIsActive(info.hDevice, globalCh, ref status);
                        break;
                    default:
                        break;
                }

                if (errorCode == 0)
                {
                    // A status of 1 means active and any other value means inactive; on a failed
                    // read isActive keeps its previous value.
                    isActive = status == 1 ? true : false;
                    canRead = true;
                    isErrorNone = true;
                }
                else
                {
                    if (isErrorNone)
                    {
                        isErrorNone = false;
                        Log.Add(new LogInfo(Name, "IsActive Read", errorCode, LogLevel.ALL));
                    }
                }
                return isActive;
            }
        }
    }

}
