namespace ElvaVia
{
    /// <summary>
    /// Every member picks its list by lmIndex, so several lists can be handled through one
    /// implementation. lmAxisMask is passed through as a plain int.
    /// </summary>
    public interface iListMotion
    {
        void LmBeginList(int lmIndex, int lmAxisMask);

        void LmEndList(int lmIndex);

        void LmStart(int lmIndex);

        void LmStop(int lmIndex);
    }

    /// <summary>
    /// By the encoding documented on LmxSetNextItemId, a 500 µs delay before the next command is
    /// sent as -1000 - 500 = -1500.
    /// </summary>
    public interface iListMotionItem
    {
        /// <summary>
        /// Pause
        /// </summary>
        /// <param name="lmIndex">Template Num</param>
        void LmPause(int lmIndex);

        /// <summary>
        /// Resume
        /// </summary>
        /// <param name="lmIndex">Template Num</param>
        void LmResume(int lmIndex);

        /// <summary>
        /// 템플릿의 다음 순서 설정
        /// </summary>
        /// <param name="lmIndex">Template Num</param>
        /// <param name="seqID"></param>
        /// 0 ~    : Wait time in micorsecond
        /// < 0    : Next command immediately executable.
        /// -1000  : continue command as soon as next command is executable.
        /// -1001  : terminate the current template.
        /// -1002  : terminate all templates. 
        /// -1000~ : execute command after delay.Here = -1000 - delay in microsecond
        void LmxSetNextItemId(int lmIndex, int seqID);
    }

    /// <summary>
    /// LmxStart takes an int axisMask like LmBeginList, and LmxGetStates returns its value through
    /// the ref argument rather than as a result.
    /// </summary>
    public interface iListMotionEx
    {
        /// <summary>
        /// ListMotion Start
        /// </summary>
        /// <param name="lmIndex">ListMotion Index</param>
        /// <param name="axisMask">AxisArray</param>
        void LmxStart(int lmIndex, int axisMask);

        /// <summary>
        /// Template Command List 생성 종료
        /// </summary>
        /// <param name="LmIndex">index of template from 0</param>
        void LmxEnd(int lmIndex);

        /// <summary>
        /// List의 상태값 획득
        /// </summary>
        /// <param name="lmIndex">index of template</param>
        /// <param name="lmStatesId">status read code</param>
        /// <param name="lmStatesVal">read status</param>
        void LmxGetStates(int lmIndex, int lmStatesId, ref int lmStatesVal);
    }
}
