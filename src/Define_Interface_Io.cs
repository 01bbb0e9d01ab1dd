namespace ElvaVia
{
    /// <summary>
    /// DioMode 변경 이벤트 핸들러
    /// </summary>
    public delegate void DioModeChangeHandler(object sender, DioModeChangeEventArgs e);

    /// <summary>
    /// DioUsage 변경 이벤트 핸들러
    /// </summary>
    public delegate void DioUsageChangeHandler(object sender, DioUsageChangeEventArgs e);

    /// <summary>
    /// interface 설명
    /// </summary>
    public interface iDioMode
    {
        /// <summary>
        /// GetDioMode
        /// </summary>
        /// <param name="deviceIndex"></param>
        /// <param name="axisID"></param>
        /// <param name="globalCh"></param>
        /// <param name="errorCode"></param>
        /// <returns></returns>
        int GetDioMode(int deviceIndex, int axisID, int globalCh, ref int errorCode);

        /// <summary>
        /// SetDioMode
        /// </summary>
        /// <param name="deviceIndex"></param>
        /// <param name="axisID"></param>
        /// <param name="globalCh"></param>
        /// <param name="dioMode"></param>
        /// <param name="errorCode"></param>
        /// <returns></returns>
        bool SetDioMode(int deviceIndex, int axisID, int globalCh, int dioMode, ref int errorCode);
    }

    /// <summary>
    /// interface 설명
    /// </summary>
    public interface iDioUsage
    {
        /// <summary>
        /// SetDioUsage
        /// </summary>
        /// <param name="deviceIndex"></param>
        /// <param name="dioUsage"></param>
        void SetDioUsage(int deviceIndex, int dioUsage);

        /// <summary>
        /// GetDioUsage
        /// </summary>
        /// <param name="deviceIndex"></param>
        /// <returns></returns>
        int GetDioUsage(int deviceIndex);
    }

    /// <summary>
    /// These signatures match iDioLogic's Do methods exactly. A class implementing both interfaces
    /// can satisfy those with one public method each.
    /// </summary>
    public interface iDioLogicLocal
    {
        /// <summary>
        /// This Di overload takes nodeID, while iDioLogic's does not. A class implementing both
        /// needs two DiGetLogicOne overloads.
        /// </summary>
        bool DiGetLogicOne(int deviceIndex, int nodeID, int globalCh, ref int errorCode);

        bool DiSetLogicOne(int deviceIndex, int nodeID, int globalCh, bool logic, ref int errorCode);

        bool DoGetLogicOne(int deviceIndex, int nodeID, int globalCh, ref int errorCode);

        bool DoSetLogicOne(int deviceIndex, int nodeID, int globalCh, bool logic, ref int errorCode);
    }

    /// <summary>
    /// Here only the Do methods take nodeID, and the Di methods address a channel by deviceIndex
    /// and globalCh alone.
    /// </summary>
    public interface iDioLogic
    {
        bool DiGetLogicOne(int deviceIndex, int globalCh, ref int errorCode);

        bool DiSetLogicOne(int deviceIndex, int globalCh, bool logic, ref int errorCode);

        bool DoGetLogicOne(int deviceIndex, int nodeID, int globalCh, ref int errorCode);

        bool DoSetLogicOne(int deviceIndex, int nodeID, int globalCh, bool logic, ref int errorCode);
    }

    /// <summary>
    /// These methods address a device by a ushort slaveAddr. The multi-channel calls pass and
    /// return a ulong mask for chCount channels starting at chOffset. Each method returns its
    /// result and sets errorCode through ref.
    /// </summary>
    public interface iDioLocal
    {
        /// <summary>
        /// 로컬 함수들 추가
        /// </summary>
        ulong DiGetMulti_L(int deviceIndex, ushort slaveAddr, int chOffset, int chCount, ref int errorCode);

        /// <summary>
        /// 로컬 함수들 추가
        /// </summary>
        bool DoPutMulti_L(int deviceIndex, ushort slaveAddr, int chOffset, int chCount, ulong putMask, ref int errorCode);

        /// <summary>
        /// 로컬 함수들 추가
        /// </summary>
        ulong DoGetMulti_L(int deviceIndex, ushort slaveAddr, int chOffset, int chCount, ref int errorCode);

        /// <summary>
        ///  로컬 Dio 함수
        /// </summary>
        bool DiGetOne_L(int deviceIndex, ushort slaveAddr, int localCh, ref int errorCode);

        /// <summary>
        ///  로컬 Dio 함수
        /// </summary>
        bool DoGetOne_L(int deviceIndex, ushort slaveAddr, int globalCh, ref int errorCode);

        /// <summary>
        ///  로컬 Dio 함수
        /// </summary>
        bool DoPutOne_L(int deviceIndex, ushort slaveAddr, int globalCh, bool doState, ref int errorCode);
    }
}
