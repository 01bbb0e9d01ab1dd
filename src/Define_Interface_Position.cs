namespace ElvaVia
{
    /// <summary>
    /// interface 설명
    /// </summary>
    public interface iPosition_Motor
    {
        /// <summary>
        /// 명령 위치 Motor 단위
        /// </summary>
        double CommandPosition_Motor { get; }

        /// <summary>
        /// 피드백 위치 Motor 단
        /// </summary>
        double FeedbackPosition_Motor { get; }

        /// <summary>
        /// 명령 위치 Count 단위
        /// </summary>
        int CommandCount_Motor { get; }

        /// <summary>
        /// 피드백 위치 Count
        /// </summary>
        int FeedbackCount_Motor { get; }

    }

    /// <summary>
    ///interface 설명
    /// </summary>
    public interface iPosition_PreCorr
    {
        /// <summary>
        /// 명령 위치 보정 전 Motor 단위
        /// </summary>
        double CommandPosition_preCorr { get; }

        /// <summary>
        /// 피드백 위치 보정 전 Motor 단위
        /// </summary>
        double FeedbackPosition_preCorr { get; }

        /// <summary>
        /// 명령 위치 보정 전 Count 단위
        /// </summary>
        int CommandCount_preCorr { get; }

        /// <summary>
        /// 피드백 위치 보정 전 Count 단위
        /// </summary>
        int FeedbackCount_preCorr { get; }
    }
}
