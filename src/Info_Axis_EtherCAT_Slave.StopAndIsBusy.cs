using System;
using ElvaVia.EtherCAT;

namespace ElvaVia
{
    public partial class Info_Axis_EtherCAT_Slave : Info_Axis_PulseBase
    {
        /// <summary>
        /// SxStop::Axis가 Jog 구동, 단축 구동, 속도 구동 중일 때 정지. cctt384 baord의 a-contact 기능 같은거
        /// </summary>
        /// <param name="isWaitComplete">[in]대기 여부 (로그에만 기록)</param>
        /// <returns>TRUE=Success FALSE=Failure</returns>
        public override bool SxStop(int isWaitComplete)
        {
            if (connectState == 0)
            {
                errorCode = (int)ErrorCode.SLAVE_NOT_CONNECNT; //서보 전원이 꺼짐
                return false;
            }

            if (motInfo.IsSlaveIxMode == 1)
                motInfo.SetEcatSlaveIxMode(false);

            if (inPDO.Modes_of_Operation_Display != 1)
            {
                outPDO.Modes_of_Operation = 1;
                WriteOutPDO();
            }

            // Bit 8 of the control word is the halt bit; it stays set until SxIsBusy sees the move
            // finished.
            outPDO.Control_Word |= 0x0100;
            WriteOutPDO();

            Log.Add(new LogInfo(axisName, "SxStop", string.Format("netID : {0}. axisID : {1}. isDecelStop = 1. isWaitComplete : {2}", motInfo.devInfo.Index, ID, isWaitComplete), errorCode, LogLevel.CMD));

            return true;
        }

        /// <summary>
        /// 비상 정지.
        /// </summary>
        /// <returns>TRUE=Success FALSE=Failure</returns>
        public override bool SxStopEmg()
        {
            if (connectState == 0)
            {
                errorCode = (int)ErrorCode.SLAVE_NOT_CONNECNT; //서보 전원이 꺼짐
                return false;
            }

            if (motInfo.IsSlaveIxMode == 1)
                motInfo.SetEcatSlaveIxMode(false);

            int input = 0x0002;
            // Object 0x605D is the CiA 402 halt option code; it is set to 2 for this halt and put
            // back to 1 at the end, so later SxStop calls keep the value 1.
            EtherCAT_ref.ecSlv_WriteCoeSdo(motInfo.ID, info.physAddr, 0x605D, 0x00, 0x00, 2, ref input, ref errorCode, LogLevel.CMD);

            if (inPDO.Modes_of_Operation_Display != 1)
            {
                outPDO.Modes_of_Operation = 1;
                WriteOutPDO();
            }

            // The 1 ms pauses give the drive a cycle to take the mode change before the halt bit
            // and the restored halt option.
            System.Threading.Thread.Sleep(1);

            outPDO.Control_Word = outPDO.Control_Word | 0x0100;
            WriteOutPDO();

            System.Threading.Thread.Sleep(1);

            int input2 = 0x0001;
            EtherCAT_ref.ecSlv_WriteCoeSdo(motInfo.ID, info.physAddr, 0x605D, 0x00, 0x00, 2, ref input2, ref errorCode, LogLevel.CMD);
            // Only the last SDO write's result decides success; a failure of the first write is
            // overwritten.
            return (errorCode == 0);
        }

        /// <summary>
        /// SxIsStop::Constant Velocity Move 명령의 구동 완료 확인
        /// </summary>
        /// <returns>TRUE=Success FALSE=Failure</returns>
        public override bool SxIsBusy()
        {
            if (connectState == 0)
            {
                errorCode = (int)ErrorCode.SLAVE_NOT_CONNECNT; //서보 전원이 꺼짐
                return false;
            }

            // Status word bit 10 is target reached.
            isDone = (inPDO.Status_Word >> 10) & 1;

            if (isDone == 1)
            {
                // Writing 0x000F clears the halt bit, but it only reaches the drive with the next
                // WriteOutPDO.
                outPDO.Control_Word = 0x000F;
            }

            //'0'일때 true...
            return (isDone == 0);
        }

        /// <summary>
        /// With a non-zero isBlocking, waits until the drive has taken the new set point (status
        /// word bit 12) and reached it (bit 10), or has left operation enabled.
        /// </summary>
        private void WaitMoveDone(int isBlocking)
        {
            if (isBlocking == 0) return;
            do
            {
                System.Threading.Thread.Sleep(1);
                ReadInPDO();
            } while (connectState != 0 && (inPDO.Status_Word & 0x6F) == 0x27 && (((inPDO.Status_Word >> 12) & 1) == 0 || SxIsBusy()));
        }

        /// <summary>
        /// 속도 지령을 변경하는 함수
        /// </summary>
        public override bool OverrideSpeed()
        {
            return false;
        }
    }
}
