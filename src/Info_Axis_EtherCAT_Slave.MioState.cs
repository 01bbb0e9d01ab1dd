/*
 * Builds the axis MIO status word from the EtherCAT slave's digital-input PDO by moving selected
 * input bits to new positions.
 */
using System;

namespace ElvaVia
{
    public partial class Info_Axis_EtherCAT_Slave : Info_Axis_PulseBase
    {
        #region 읽기전용 프로퍼티(13) : MioState
        public override int MioState
        {
            get
            {
                try
                {
                    // For CMC servos, or when connectState is zero, the last mioState is returned
                    // unchanged.
                    if (info.servoType != Item.ServoType.CMC && connectState != 0)
                    {
                        // Cleared first so bits from the previous read don't linger.
                        mioState = 0;

                        mioState |= (int)(inPDO.Digital_Input & 1);
                        // Example: Digital_Input 0x10002 sets bits 3 and 2, giving 12.
                        mioState |= (int)(((inPDO.Digital_Input >> 1) & 1) << 3);
                        mioState |= (int)(((inPDO.Digital_Input >> 2) & 1) << 15);
                        mioState |= (int)(((inPDO.Digital_Input >> 3) & 1) << 16);
                        mioState |= (int)(((inPDO.Digital_Input >> 4) & 1) << 17);
                        mioState |= (int)(((inPDO.Digital_Input >> 9) & 1) << 18);
                        mioState |= (int)(((inPDO.Digital_Input >> 16) & 1) << 2);
                    }
                }
                catch (Exception ex)
                {
                    // On failure the exception is logged and mioState's current value is returned.
                    Log.Add(new LogInfo(axisName, "MioState_Get", ex));
                }

                return mioState;
            }
        }
        #endregion
    }
}
