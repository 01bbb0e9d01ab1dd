namespace ElvaVia.ADLib
{
    /// <summary>
    /// ADLIB: SplRunSts
    /// </summary>
    enum ESplRunSts
    {
        /// <summary>
        /// 사용 불가
        /// </summary>
        SPLRUN_STS_DISABLED,

        /// <summary>
        /// 일시 정지 상태
        /// </summary>
        SPLRUN_STS_PAUSED,

        /// <summary>
        /// 유휴 상태
        /// </summary>
        SPLRUN_STS_RUN_IDLE,

        /// <summary>
        /// 구동 중
        /// </summary>
        SPLRUN_STS_RUN_BUSY,

        /// <summary>
        /// 구동 완료
        /// </summary>
        SPLRUN_STS_RUN_COMPT,

        /// <summary>
        /// 잘못된 구동
        /// </summary>
        SPLRUN_STS_INVALID,
    }
}
