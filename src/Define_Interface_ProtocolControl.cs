namespace ElvaVia
{
    /// <summary>
    /// interface 설명
    /// </summary>
    public interface iParamControl
    {
        /// <summary>
        /// 파라미터 세팅
        /// </summary>
        /// <param name="axisID"></param>
        /// <param name="paramID"></param>
        /// <param name="paramData"></param>
        /// <returns></returns>
        int SetParam(int axisID, int paramID, int paramData);

        /// <summary>
        /// 파라미터 읽기
        /// </summary>
        /// <param name="axisID"></param>
        /// <param name="paramID"></param>
        /// <param name="paramData"></param>
        /// <returns></returns>
        int GetParam(int axisID, int paramID, ref int paramData);
    }

    /// <summary>
    /// 펌웨어 업데이트 제어
    /// </summary>
    public interface iFwControl
    {
        /// <summary>
        /// FWU 비트 쓰기
        /// </summary>
        int AdvFwSetFwuBit(int isAnswer, int value);

        /// <summary>
        /// FWU 비트 읽기
        /// </summary>
        int AdvFwGetFwuBit(int isAnswer, ref int value);

        /// <summary>
        /// 부트 플래그 쓰기
        /// </summary>
        int AdvFwSetBootFlag(int value);

        /// <summary>
        /// 부트 플래그 읽기
        /// </summary>
        int AdvFwGetBootFlag(ref int value);

        /// <summary>
        /// 업데이트 모드 설정
        /// </summary>
        int AdvFwUpdateMode(int isEnable);

        /// <summary>
        /// 펌웨어 프레임 다운로드
        /// </summary>
        int AdvFwDnFrame(int frameType, uint[] frameData, int frameSize);

        /// <summary>
        /// 다운로드한 펌웨어 프레임 검증
        /// </summary>
        int AdvFwDnFrameVerify(int frameType, uint[] frameData, int frameSize);

        /// <summary>
        /// 시스템 상태 읽기
        /// </summary>
        int AdvFwGetSystemState(ref int state);
    }
}
