namespace ElvaVia
{
    /// <summary>
    /// Process-wide state of the library: what is being loaded, and the axis naming settings.
    /// </summary>
    public static class AppState
    {
        /// <summary>
        /// The device type the running loader is loading; logs and error strings use it while no
        /// device is selected.
        /// </summary>
        public static DevType loadingDeviceType = DevType.NONE;

        /// <summary>
        /// True while devices are loaded or switched; selection events are held back meanwhile.
        /// </summary>
        public static bool IsLoading = false;

        /// <summary>
        /// The isComptAccess argument of the CoE SDO calls.
        /// </summary>
        public static int isComptAccess = 0;

        /// <summary>
        /// Position of the axis being created among the axes of the same EtherCAT slave.
        /// </summary>
        public static int duplicatedIndexCount = 0;

        public static bool isAxisNameDecID = true;
        public static bool isAxisNameHexaID = false;
        public static Item.AxisNameType axisNameType = Item.AxisNameType.Custom;
    }

    /// <summary>
    /// One failure of a platform load, kept in ZalmeRex.devLoadErrorList.
    /// </summary>
    public class DeviceLoadError
    {
        public string typeName;
        public DevLoadErrorEnum error;
        public string detail;
        public string devName;

        public DeviceLoadError(string typeName, DevLoadErrorEnum error, string detail = "")
        {
            this.typeName = typeName;
            this.error = error;
            this.detail = detail;
        }
    }

    /// <summary>
    /// One parameter of an axis.
    /// </summary>
    public class ParamData
    {
    }
}
