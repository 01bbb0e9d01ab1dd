/*
 * Reads servo-on from status-word bit 2 and sets it by editing the control word and writing the
 * output PDO; when connectState is 0, both record a not-connected error instead.
 */
namespace ElvaVia
{
public partial class Info_Axis_EtherCAT_Slave : Info_Axis_PulseBase{

	public override bool IsServoOn	{
		get
		{
			if (this.connectState == 0)
			{
                this.errorCode = (int)ErrorCode.SLAVE_NOT_CONNECNT;
				return false;
			}
			else
			{
                // Example: status 0x27 shifted right by 2 is 9, and 9 AND 1 is 1, so true.
                bool flag = ((inPDO.Status_Word >> 2) & 1) == 1;
                return flag;
			}
		}
		set
		{
			if (this.connectState == 0)
			{
                this.errorCode = (int)ErrorCode.SLAVE_NOT_CONNECNT;
			}
			else
			{
				outPDO.Target_Position = inPDO.Position_Actual_Value;
				outPDO.Control_Word |= 256;
				if (value)
				{
					outPDO.Control_Word |= 1;
					outPDO.Control_Word |= 8;
				}
				else
				{
					// -9 is ~8, so this clears only bit 3 and leaves bits 0 and 8 set.
					outPDO.Control_Word &= -9;
				}
                this.WriteOutPDO();
                Log.Add(new LogInfo(axisName, "SetSvon", string.Format("netID : {0}. axisID : {1}. isOn : {2}", motInfo.ID, ID, value), errorCode, LogLevel.CMD));
			}
		}
	}
}    
}
