/*
 * Starts homing on an EtherCAT slave axis. It switches the drive to mode 6 if the displayed mode
 * differs, then writes control word bit 4 off and back on to give an edge. Exceptions are logged,
 * not rethrown.
 */
using System;

namespace ElvaVia
{
	public partial class Info_Axis_EtherCAT_Slave : Info_Axis_PulseBase
	{
		/// <summary>
		/// 原点復帰運転開始
		/// </summary>
		/// <param name="direction"></param>
		public override void HomeMoveStart(int direction)
		{
			try
			{
				if (motInfo.IsSlaveIxMode == 1)
					motInfo.SetEcatSlaveIxMode(false);

				#region 開始するにあたって初期化
				if (inPDO.Modes_of_Operation_Display != 6)
				{
					outPDO.Modes_of_Operation = 6;
					WriteOutPDO();
				}

				outPDO.Control_Word &= ~0x0010;							//	ビット4:Home command Off 
				outPDO.Control_Word &= ~0x0100;							//	ビット8:Off

				WriteOutPDO();
				// The pause lets the cleared bits reach the drive before bit 4 is set again.
				System.Threading.Thread.Sleep(3);

				outPDO.Control_Word |= 0x0010;							//	ビット4:Home command On 

				WriteOutPDO();
				#endregion
			}
			catch (Exception ex)
			{
				Log.Add(new LogInfo(axisName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex));
			}
		}
	}
}
