namespace ElvaVia
{
    /// <summary>
    /// interface 설명
    /// </summary>
    public interface iMasterSlave
    {
        /// <summary>
        /// MasterSlave_Enable
        /// </summary>
        int MasterSlave_Enable { get; set; }

        /// <summary>
        /// 마스터 축 ID, 같은 모듈에 있는 축만 사용 가능합니다.
        /// </summary>
        int MasterSlave_MasterAxisID { get; set; }

        /// <summary>
        /// 마스터 축 방향을 반전 할지를 결정합니다.
        /// </summary>
        int MasterSlave_IsInverse { get; set; }

        /// <summary>
        /// 비율
        /// </summary>
        double MasterSlave_Ratio { get; set; }
    }
}
