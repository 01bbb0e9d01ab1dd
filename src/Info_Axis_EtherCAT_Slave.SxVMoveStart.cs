using Microsoft.CSharp.RuntimeBinder;
using System;
using System.Runtime.CompilerServices;
namespace ElvaVia
{
    /// <summary>
    /// 레거시 펄스부 에 대한 클래스
    /// </summary>
    public partial class Info_Axis_EtherCAT_Slave : Info_Axis_PulseBase
    {

        ///SxV모드 이동 시작 수신모드
        public override bool SxVMoveStart(int direction)
        {
            // Without a connection nothing is sent; the call fails with errorCode -80100 and
            // leaves the PDO untouched.
            if (connectState == 0)
            {
                errorCode = (int)ErrorCode.SLAVE_NOT_CONNECNT; //컨넥트 안되어 있음
                return false;
            }
            if (motInfo.IsSlaveIxMode == 1) motInfo.SetEcatSlaveIxMode(false);

            // Mode 1 is requested only when the drive does not already report it.
            if (inPDO.Modes_of_Operation_Display != 1)
            {
                outPDO.Modes_of_Operation = 1;//v 모드
                WriteOutPDO();
            }

            //상태 리셋 
            outPDO.Control_Word &= ~(1 << 4);//운전 명령 bit4를 disable
            outPDO.Control_Word &= ~(1 << 6);//bit6를 disable (절대 위치 명령)
            outPDO.Control_Word &= ~(1 << 8);//halt 명령 bit8를 disable
            switch (info.servoType)
            {
                case Item.ServoType.ETS_MC02P: outPDO.Target_Position = (float)(direction == 1 ? (1147483467.0 / unitDistance[0]) : (-1147483647.0 / unitDistance[0])); break;//목표 속도값 설정
                // A far-off target keeps the move running until it is stopped; the negative side
                // uses MinValue + 1 so its size matches MaxValue.
                default: outPDO.Target_Position = (direction == 1 ? Int32.MaxValue : Int32.MinValue + 1); break;
            }

            WriteOutPDO();
            // The target is written and given a short pause before bit 4 is set, so the start
            // command does not reach the drive before the target does.
            System.Threading.Thread.Sleep(2);

            //명령 시작
            outPDO.Control_Word |= (1 << 4);//운전 명령비트를 enble 시킨다.
            WriteOutPDO();


            return true;
        }
    }
}
