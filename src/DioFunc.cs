/*
 * Declares the digital read and write operations that a device-specific class must implement.
 * Multi-channel calls take a channel offset and count and pass the states as a ulong, while
 * single-channel calls take a global channel and a bool. Every call reports its status through the
 * ref errorCode.
 */
namespace ElvaVia
{
    /// <summary> 디지털 읽고 쓰기 기초 클래스 </summary>
    public abstract class DioFunc
    {
        #region 1.필드 ========================================================
        #endregion========================================================

        #region 2.속성========================================================
        #endregion========================================================

        #region 4.메소드 ========================================================
        /// <summary>
        /// The channel range is chOffset up to chCount channels on the device selected by
        /// deviceIndex.
        /// </summary>
        public abstract ulong DiGetMulti (int deviceIndex, int chOffset, int chCount, ref int errorCode);
        public abstract bool  DoPutMulti (int deviceIndex, int chOffset, int chCount, ulong putMask, ref int errorCode);
        public abstract ulong DoGetMulti (int deviceIndex, int chOffset, int chCount, ref int errorCode);
        /// <summary>
        /// Single-channel calls take a global channel number, not an offset plus count.
        /// </summary>
        public abstract bool  DiGetOne   (int deviceIndex, int globalCh, ref int errorCode);
        public abstract bool  DoGetOne   (int deviceIndex, int globalCh, ref int errorCode);
        public abstract bool  DoPutOne   (int deviceIndex, int globalCh, bool doState, ref int errorCode);
        #endregion========================================================
    }
}
