/*
 * Reads home completion from the drive's status word and writes homing speeds and acceleration to
 * an EtherCAT slave axis over CoE SDO. HomeSuccess decodes the live status word while connected;
 * otherwise it returns the last cached result. SetHomeSpeed writes both speed subindices and the
 * acceleration. It copies the axis values into the app-side arrays only when errorCode is zero
 * afterwards, then notifies Axes. HomeMove passes only the direction on to HomeMoveStart.
 */
using System;
using System.Threading;
using System.ComponentModel;
using ElvaVia.EtherCAT;

#region Axis Class
namespace ElvaVia
{
	public partial class Info_Axis_EtherCAT_Slave : Info_Axis_PulseBase
	{
		#region HOME 관련 메서드
		public override int HomeSuccess
		{
			get
			{
				try
				{
					if (connectState != 0)
					{
						// Success needs bit 13 clear and bits 12 and 10 set: status 0x1400 gives
						// 1, 0x3400 gives 0.
						bool Mem = ((inPDO.Status_Word >> 13) & 1) == 1;
						bool HomeFirst_Pedge = ((inPDO.Status_Word >> 12) & 1) == 1;
						bool HomeProc_Edge = ((inPDO.Status_Word >> 10) & 1) == 1;
						homeSuccess = ((!Mem && HomeFirst_Pedge && HomeProc_Edge) ? 1 : 0);
					}
				}
				catch (Exception e)
				{
					Log.Add(new LogInfo(axisName, "homeSuccess_Get", e));
				}

				return homeSuccess;
			}

			set
			{

			}
		}

        [Browsable(false)]
		public override void GetHomeSpeed()
		{
			
		}
		
		
		public override void SetHomeSpeed()
		{
			try
			{
				// This flag is cleared on the early return and after the catch, so it cannot stay
				// set.
				isHomeSpeedChanging = true;

				if (connectState == 0) { isHomeSpeedChanging = false; return; }

				// The ETS_MC02P type receives 4-byte floats. Other types receive the same values
				// truncated to int.
				if (info.servoType == Item.ServoType.ETS_MC02P)
				{
					float workSpeedTemp_1 = (float)axisHomeWorkSpeed[0];
					// Each slave axis adds 0x800 to the index, so indexOnSlave 1 writes 0x6899.
					// Subindices 1 and 2 take the two homing speeds.
					EtherCAT_ref.ecSlv_WriteCoeSdo(motInfo.ID, info.physAddr, (int)(0x6099 + (indexOnSlave << 11)), 1, (byte)0x00, (byte)4, ref workSpeedTemp_1, ref errorCode, LogLevel.CMD);

					Thread.Sleep(1);
					float workSpeedTemp_2 = (float)axisHomeWorkSpeed[1];
					EtherCAT_ref.ecSlv_WriteCoeSdo(motInfo.ID, info.physAddr, (int)(0x6099 + (indexOnSlave << 11)), 2, (byte)0x00, (byte)4, ref workSpeedTemp_2, ref errorCode, LogLevel.CMD);
					
					Thread.Sleep(1);
					float accSpeed = (float)axisHomeAccSpeed[0];
					// Only one acceleration object is written, so deceleration slot 0 mirrors it.
					axisHomeDecSpeed[0] = axisHomeAccSpeed[0];
                    EtherCAT_ref.ecSlv_WriteCoeSdo(motInfo.ID, info.physAddr, (int)(0x609A + (indexOnSlave << 11)), (byte)0, (byte)0, 4, ref accSpeed, ref errorCode, LogLevel.CMD);
				}
				else
				{
					int workSpeedTemp_1 = (int)axisHomeWorkSpeed[0];
                    EtherCAT_ref.ecSlv_WriteCoeSdo(motInfo.ID, info.physAddr, (int)(0x6099 + (indexOnSlave << 11)), 1, (byte)0x00, (byte)4, ref workSpeedTemp_1, ref errorCode, LogLevel.CMD);
					
					Thread.Sleep(1);
					int workSpeedTemp_2 = (int)axisHomeWorkSpeed[1];
                    EtherCAT_ref.ecSlv_WriteCoeSdo(motInfo.ID, info.physAddr, (int)(0x6099 + (indexOnSlave << 11)), 2, (byte)0x00, (byte)4, ref workSpeedTemp_2, ref errorCode, LogLevel.CMD);
					
					Thread.Sleep(1);
					int accSpeed = (int)axisHomeAccSpeed[0];
					axisHomeDecSpeed[0] = axisHomeAccSpeed[0];
                    EtherCAT_ref.ecSlv_WriteCoeSdo(motInfo.ID, info.physAddr, (int)(0x609A + (indexOnSlave << 11)), (byte)0, (byte)0, 4, ref accSpeed, ref errorCode, LogLevel.CMD);
				}
				if (errorCode == 0)
				{
					for (int i = 0; i < 3; ++i)
					{
						appHomeSpeedMode[i] = axisHomeSpeedMode[i];
						appHomeWorkSpeed[i] = axisHomeWorkSpeed[i];
						appHomeAccSpeed[i] = axisHomeAccSpeed[i];
						appHomeDecSpeed[i] = axisHomeDecSpeed[i];
					}
				}
				// Runs whether or not the writes succeeded.
				Axes.AxisHomeSpeedChange();
			}
			catch (Exception e)
			{
				Log.Add(new LogInfo(axisName, "HomeSpeed_Set", e));
			}

			isHomeSpeedChanging = false;
		}

        public override void HomeMove(int direction, int isBlocking)
        {
            HomeMoveStart(direction);
        }
		#endregion
	}
}
#endregion
