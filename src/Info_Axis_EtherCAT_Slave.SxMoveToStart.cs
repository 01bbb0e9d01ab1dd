/*
 * Moves an EtherCAT servo slave to a position: it switches the drive to operation mode 1 if
 * needed, writes the target with control bit 0x10 cleared, then sets 0x10 after 2 ms so the drive
 * sees a rising edge.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace ElvaVia
{
    public partial class Info_Axis_EtherCAT_Slave : Info_Axis_PulseBase
    {
        #region 方法/// <summary>/// 平滑移动至某个位置/// </summary>/// <param name="position">指定位置</param>

        /// <returns>发送成功或失败</returns>
        public override bool SxMoveToStart(double position)
        {
            if (connectState == 0) { errorCode = (int)ErrorCode.SLAVE_NOT_CONNECNT; return false; }
            if (motInfo.IsSlaveIxMode == 1) motInfo.SetEcatSlaveIxMode(false);
            if (inPDO.Modes_of_Operation_Display != 1)
            {
                outPDO.Modes_of_Operation = 1;
                WriteOutPDO();
            }
            // Clearing 0x10 here lets the later set form the edge; 0x40 and 0x100 also go cleared
            // with the target.
            outPDO.Control_Word &= ~0x10;
            outPDO.Control_Word &= ~0x40;
            outPDO.Control_Word &= ~0x100;
            // ETS_MC02P takes a float target; other types get the position truncated to int, so
            // 12.7 becomes 12.
            if (info.servoType == Item.ServoType.ETS_MC02P)
                outPDO.Target_Position = (Single)position;
            else
                outPDO.Target_Position = (int)position;
            WriteOutPDO();
            Thread.Sleep(2);
            outPDO.Control_Word |= 0x10;
            WriteOutPDO();
            // Returns true once the writes are issued, without checking the drive's response.
            return true;
        }
        #endregion
    }
}
