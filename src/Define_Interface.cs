namespace ElvaVia
{
    /// <summary>
    /// ID
    /// </summary>
    public interface ID
    {
        /// <summary>
        /// ID
        /// </summary>
        int ID
        {
            // Read-only through this interface. An implementer may add a setter, but callers
            // holding an ID cannot set the value.
            get;
        }

        /// <summary>
        /// Index
        /// </summary>
        int Index
        {
            // Index is a separate value from ID, and the interface does not tie the two together.
            get;
        }
    }

    /// <summary>
    /// 라이브러리 로그 설정
    /// </summary>
    public interface iLibLog
    {
        /// <summary>
        /// 로그 레벨
        /// </summary>
        int LibLogLevel { get; set; }

        /// <summary>
        /// 로그 모드
        /// </summary>
        int LibLogMode { get; set; }
    }

    /// <summary>
    /// 노드 정보 읽기
    /// </summary>
    public interface iNodeInfo
    {
        /// <summary>
        /// 축의 노드 정보 읽기
        /// </summary>
        /// <param name="axisID"></param>
        /// <param name="slaveInfo"></param>
        /// <returns></returns>
        int GnGetNodeInfo(int axisID, ref NEMO_Def.SafeNativeMethods.SlaveInfo slaveInfo);
    }
}
