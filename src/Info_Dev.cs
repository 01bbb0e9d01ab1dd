/*
 * Holds the common state of one motion device: its identity, its axis and I/O channel lists, and
 * the driver, library and firmware version data. The constructor fixes the name, type, ID and
 * index, and picks the platform entry that supplies the driver and DLL names. GetVersion reads the
 * file versions through ReadVersion, then calls the subclass's CompareVersion and
 * SetSupportedFunction in that order, so subclasses already see ver_Drv, ver_Lib, curVer_Drv and
 * curVer_Lib filled in. Hardware actions such as emergency, resets and unloading are left to
 * subclasses.
 */
using ElvaVia.IO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace ElvaVia
{
    [XmlRoot("Device")]
    public abstract class Info_Dev : ID
    {
        private string name = "Unknown Device";
        /// <summary>
        /// Type, ID and index are readonly and set only by the constructor, so the defaults NONE
        /// and -1 never survive construction.
        /// </summary>
        private readonly DevType deviceType = DevType.NONE;
        private readonly int deviceID = -1;
        internal IntPtr deviceHandle = IntPtr.Zero;
        private readonly int deviceIndex = -1;
        public DeviceProperty deviceProperty = DeviceProperty.NONE;
        public SupportMotionFunction supportMotionFunction = SupportMotionFunction.NONE;
        public SupportDevFunction supportDevFunction = SupportDevFunction.NONE;
        protected bool isVersionMatch = false;
        /// <summary>
        /// The index is the device count at construction time, so a device's index depends on being
        /// built before it is added to ZalmeRex.Devices.
        /// </summary>
        public string deviceCode = string.Empty;
        public int slaveCount = 0;
        protected internal int maxAxisCount = 0;
        /// <summary>
        /// Subclasses use this as scratch space for emergency reads, while deviceEmergency holds
        /// the last state they accepted.
        /// </summary>
        protected int tempEmergency = -1;
        protected bool deviceEmergency;
        protected int isDecelStop;
        public List<Info_Mot> motionList = new List<Info_Mot>();
        public List<DevInfo_IO> diList = new List<DevInfo_IO>();
        public List<DevInfo_IO> doList = new List<DevInfo_IO>();
        public List<DevInfo_IO> aiList = new List<DevInfo_IO>();
        public List<DevInfo_IO> aoList = new List<DevInfo_IO>();
        public List<DevInfo_IO> cntList = new List<DevInfo_IO>();
        public List<DevInfo_IO> pgList = new List<DevInfo_IO>();
        public List<DevInfo_IO> serialList = new List<DevInfo_IO>();
        public List<DevInfo_IO> etcList = new List<DevInfo_IO>();
        public int errorCode = 0;
        public bool canLoad = true;

        public Platform platform;

        public Info_Dev parent = null;

        /// <summary>
        /// Versions packed into integers by ReadVersion; each stays 0 until a version string has
        /// been parsed.
        /// </summary>
        protected int curVer_Lib = 0;
        protected int curVer_Drv = 0;
        public int curVer_FW = 0;


        protected abstract void SetSupportedFunction();
        protected abstract void CompareVersion();



        public abstract bool Emergency { get; set; }       
        public abstract bool ResetFW();
        public abstract bool ResetComm();
        public abstract bool ResetDevice();
        public abstract bool UnloadDevice();

        public string tempVer_FW = string.Empty;

        #region Version
        [XmlIgnore]
        public string ver_Fw = string.Empty;
        [XmlIgnore]
        public string ver_Drv = string.Empty;
        [XmlIgnore]
        public string ver_Lib = string.Empty;
        /// <summary>
        /// The comparison texts keep "Not compared" unless a subclass's CompareVersion overwrites
        /// them; XmlIgnore keeps all the version text out of serialized XML.
        /// </summary>
        [XmlIgnore]
        public string comp_Fw_Drv = "Not compared";
        [XmlIgnore]
        public string comp_Fw_Lib = "Not compared";
        [XmlIgnore]
        public string comp_Drv_Lib = "Not compared";

        [XmlIgnore]
        public string ver_Corr_Drv = "Not compared";

        [XmlIgnore]
        public string ver_Corr_Lib = "Not compared";
        #endregion                                 

        public bool IsVersionCompared { get; protected set; }

        #region property
        public int MaxAxisCount { get { return maxAxisCount; } }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        [XmlAttribute("Type")]
        public DevType DeviceType { get { return deviceType; } }

        public IntPtr DeviceHandle { get { return deviceHandle; } }
        public int Index => deviceIndex;

        public DeviceProperty DeviceProperty { get { return deviceProperty; } }

        [XmlAttribute("ID")]
        public int ID => deviceID;

        public bool IsVersionMatch { get { return isVersionMatch; } }

        public bool HasMotion { get { return motionList.Count > 0; } }
        /// <summary>
        /// Returns the first axis entry, or null when motionList is empty.
        /// </summary>
        public Info_Mot Motion { get { return HasMotion ? motionList[0] : null; } }

        /// <summary>
        /// These defaults are the texts shown when no file is found; ReadVersion overwrites
        /// drvPath, infPath and libPath.
        /// </summary>
        public string drvPath = "File not found";
        public string infPath = "File not found";
        public string libPath = "File not found";

        public bool SyncAxisEnable = true;
        #endregion

        public Info_Dev(string deviceName, DevType deviceType, int deviceID)
        {
            this.name           = deviceName;
            this.deviceType     = deviceType;
            this.deviceID       = deviceID;
            this.deviceIndex    = ZalmeRex.Devices.Count;

            // Types above 20 share the platform of their type minus 20, for example type 31 uses
            // the entry for 11, while types up to 20 look up their own entry.
            if ((int)deviceType > 20) this.platform = PlatformInfo.t.dicPlatform[(DevType)((int)deviceType - 20)];
            else this.platform = PlatformInfo.t.dicPlatform[deviceType];
        }


        /// <summary>
        /// Only motionList, diList and doList are released here; the analog, counter, serial and
        /// other lists keep their contents.
        /// </summary>
        public void Dispose()
        {
            motionList = null;
            diList = null;
            doList = null;
        }

        /// <summary>
        /// Returns 0 when all three steps finish and -1 when any of them throws, for example on a
        /// version string with fewer than four parts; the exception is logged and the remaining
        /// steps are skipped.
        /// </summary>
        public int GetVersion()
        {
            try
            {
                ReadVersion();
                CompareVersion();
                SetSupportedFunction();
                Log.Add(new LogInfo(Name, "CheckVersion", 
                    $"FW : {ver_Fw}. Drv: {ver_Drv}. Lib : {ver_Lib}. Func : {supportMotionFunction}", 
                    LogLevel.CMD));
            }
            catch(Exception ex)
            {
                Log.Add(new LogInfo(Name, "GetVersion", ex));
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// 해당 버전인 디바이스가 CMP 프로젝트(@\cmmLS_03.09.00.06)상에서 정의된 종류의 타입인지 확인
        /// </summary>
        private int CheckDeviceType()
        {
            // Example: type 13 becomes 9, type 31 becomes 1, and any type not listed passes
            // through unchanged.
            int tempType = (int)DeviceType;
            if (tempType == 12) tempType = 8;  // CMP Z7 == CMP B1Z7
            if (tempType == 13 || tempType == 14) tempType = 9; // CMP R2W6_1 or CMP R2W6_2 == CMP B1R2W6
            if (tempType == 31) tempType = 1; // CLF-300 == cAFR12500        
            
            return tempType;
        }

        private void ReadVersion()
        {
            int devType = CheckDeviceType();

            // If platform.Driver is null, drvPath becomes null and the whole driver block is
            // skipped; otherwise it becomes the full .sys path under the system drivers folder.
            drvPath = platform.Driver;
            if (!string.IsNullOrEmpty(platform.Driver)) drvPath = $@"{Environment.SystemDirectory}\drivers\{platform.Driver}.sys";
            libPath = $@"{Environment.SystemDirectory}\{platform.DLL}";
            // The system directory is tried first; if the DLL is not there, libPath holds the
            // application folder path whether or not the file exists there.
            if (!File.Exists(libPath)) libPath = $@"{Application.StartupPath}\{platform.DLL}";

            if (null != drvPath)
            {
                // The .inf path is derived only by swapping the extension and is never checked for
                // existence.
                infPath = drvPath.Replace(".sys", ".inf");
                if (File.Exists(drvPath)) ver_Drv = Func.fileVersionInfo(drvPath).Replace(",", ".").Replace(" ", "");
                if (!string.IsNullOrEmpty(ver_Drv))
                {
                    string[] ver_Corr_Arr = ver_Drv.Split('.');
                    string ver = $"{int.Parse(ver_Corr_Arr[0]):00}{int.Parse(ver_Corr_Arr[1]):00}{int.Parse(ver_Corr_Arr[2]):00}{int.Parse(ver_Corr_Arr[3]):00}";
                    int.TryParse(ver, out curVer_Drv);
                }
            }

            // The library version is packed the same way as the driver version, with the same
            // four-part requirement.
            if (File.Exists(libPath)) ver_Lib = Func.fileVersionInfo(libPath).Replace(",", ".").Replace(" ", "");
            if (!string.IsNullOrEmpty(ver_Lib))
            {
                string[] ver_Corr_Arr = ver_Lib.Split('.');
                string ver = $"{int.Parse(ver_Corr_Arr[0]):00}{int.Parse(ver_Corr_Arr[1]):00}{int.Parse(ver_Corr_Arr[2]):00}{int.Parse(ver_Corr_Arr[3]):00}";
                int.TryParse(ver, out curVer_Lib);
            }            
        }

    }
}
