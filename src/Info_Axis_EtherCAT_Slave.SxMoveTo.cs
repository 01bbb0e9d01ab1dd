/*
 * Sends an EtherCAT servo slave to a target position: it checks the connection, sets operation
 * mode 1, writes the target, then pulses control word bit 4, waits according to isBlocking and
 * logs the command.
 */
using System;
using System.Linq;
using System.Threading;
using System.Runtime;

namespace ElvaVia
{
    public partial class Info_Axis_EtherCAT_Slave : Info_Axis_PulseBase
    {              
        #region MOTOR FUNTION
        public override bool SxMoveTo(double position, int isBlocking)
        {
            // Returns false before any PDO write when unconnected, leaving errorCode to explain
            // why.
            if (connectState == 0) { errorCode = (int)ErrorCode.SLAVE_NOT_CONNECNT; return false; }

            if (motInfo.IsSlaveIxMode == 1) motInfo.SetEcatSlaveIxMode(false);

            if (inPDO.Modes_of_Operation_Display != 1)
            {
                outPDO.Modes_of_Operation = 1;
                WriteOutPDO();
            }

            // ETS_MC02P takes a float target; other drives get an int cast that truncates, so
            // 100.7 becomes 100.
            if (info.servoType == Item.ServoType.ETS_MC02P)
                outPDO.Target_Position = (float)position;
            else
                outPDO.Target_Position = (int)position;
            // Bits 4, 6 and 8 are cleared and sent first, so setting bit 4 after the 2 ms pause is
            // a fresh rising edge.
            outPDO.Control_Word &= ~(1 << 4);
            outPDO.Control_Word &= ~(1 << 6);
            outPDO.Control_Word &= ~(1 << 8);
            WriteOutPDO();
            Thread.Sleep(2);
            outPDO.Control_Word |= (1 << 4);
            WriteOutPDO();
            WaitMoveDone(isBlocking);

            Log.Add(new LogInfo(axisName, "ecmSxMot_MoveTo", string.Format("netID : {0}. axisID : {1}. position : {2}", motInfo.devInfo.Index, ID, position), errorCode, LogLevel.CMD));
            // Returns true whatever WaitMoveDone did.
            return true;
        }
        #endregion
    }
}
