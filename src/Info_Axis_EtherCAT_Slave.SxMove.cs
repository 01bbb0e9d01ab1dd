/*
 * Starts a relative move on an EtherCAT servo axis: it switches the drive to profile position
 * mode, writes the target, raises the new-set-point bit and then waits according to isBlocking.
 */
namespace ElvaVia
{
    /// <summary>
    ///     EtherCAT从站轴类
    /// </summary>
    public partial class Info_Axis_EtherCAT_Slave : Info_Axis_PulseBase
    {
        /// <summary>
        ///     单轴相对运动
        /// </summary>
        /// <param name="distance">目标位移(cnt)</param>
        /// <param name="isBlocking">是否阻塞 0-不阻塞 非0-阻塞</param>
        /// <returns>是否成功</returns>
        public override bool SxMove(double distance, int isBlocking)
        {
            // If the slave is not connected, the code records an error and returns false before
            // any PDO is written.
            if (this.connectState == 0)
            {
                this.errorCode = (int)ErrorCode.SLAVE_NOT_CONNECNT;
                return false;
            }
            if (this.motInfo.IsSlaveIxMode == 1)this.motInfo.SetEcatSlaveIxMode(false);
            if (this.inPDO.Modes_of_Operation_Display != 1)
            {
                this.outPDO.Modes_of_Operation = 1;
                WriteOutPDO();
            }
            this.outPDO.Control_Word &= -17;
            this.outPDO.Control_Word &= -257;
            this.outPDO.Control_Word |= 64;
            // ETS_MC02P gets the target as a float; other drives truncate it, so 12.7 becomes 12.
            if (this.info.servoType==Item.ServoType.ETS_MC02P)
                this.outPDO.Target_Position = (float)distance;
            else
                this.outPDO.Target_Position = (int)distance;
            WriteOutPDO();
            // The 2 ms pause separates the write with bit 4 clear from the write that sets it.
            System.Threading.Thread.Sleep(2);
            this.outPDO.Control_Word |= 16;
            WriteOutPDO();
            WaitMoveDone(isBlocking);
            return true;
        }
    }
}
