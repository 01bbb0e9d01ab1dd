using System;
using static ElvaVia.Item;
using System.Threading;

namespace ElvaVia
{
    //EtherCAT 제어
    public partial class Info_Axis_EtherCAT_Slave : Info_Axis_PulseBase
    {    
        /// <summary>
        /// 지정한 위치로 구동을 시작한다.
        /// </summary>
        /// <param name="distance">이송할 거리(펄스)</param>
        /// <returns>성공여부</returns>
        public override bool SxMoveStart(double distance)
        {
            // An unlinked drive sets SLAVE_NOT_CONNECNT and writes nothing.
            if (connectState == 0)
            {
                errorCode = (int)ErrorCode.SLAVE_NOT_CONNECNT;

                return false;
            }

            if (motInfo.IsSlaveIxMode == 1)
                motInfo.SetEcatSlaveIxMode(false);

            // InPDO 읽기
            ReadInPDO();

            // Switch to mode 1 only when the drive does not already report it.
            if (inPDO.Modes_of_Operation_Display != 1)
            {
                outPDO.Modes_of_Operation = 1;  

                // OutPDO 쓰기
                WriteOutPDO();
            }
            // NEW_SET_POINT is cleared first because the move is triggered by its rising edge;
            // ABS_IN is set and HALT cleared.
            outPDO.Control_Word &= ~((Int32)ECS_CONTROLWORD.NEW_SET_POINT);    //Int16 (4 bit)에 해당.
            outPDO.Control_Word |= ((Int32)ECS_CONTROLWORD.ABS_IN);    //Int16 (6 bit)에 해당.
            outPDO.Control_Word &= ~((Int32)ECS_CONTROLWORD.HALT);    //Int16 (8 bit)에 해당.

            // Target_Position is written as float only for ETS_MC02P; every other servo type gets
            // the distance truncated to int.
            switch (((ServoType)info.servoType))
            {
                case ServoType.ETS_MC02P:
                    outPDO.Target_Position = (float)distance;
                    break;
                default:
                    outPDO.Target_Position = (int)distance;
                    break;
            }
               WriteOutPDO();

            // The sleep gives the drive a cycle to latch the target while NEW_SET_POINT is clear,
            // so the later rising edge starts the move.
            Thread.Sleep(2);
        
            outPDO.Control_Word |= ((Int32)ECS_CONTROLWORD.NEW_SET_POINT);    //Int16 (4 bit)에 해당.

            // OutPDO 쓰기
            WriteOutPDO();
            return true;
        }
    }
}
