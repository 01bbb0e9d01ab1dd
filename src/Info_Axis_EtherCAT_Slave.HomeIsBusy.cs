/*
 * Reports whether homing is still in progress by reading the drive's status word while connected,
 * and otherwise returns the last stored value.
 */
using System;
using System.Xml.Serialization;

namespace ElvaVia
{
    public partial class Info_Axis_EtherCAT_Slave : Info_Axis_PulseBase
    {
        public override int HomeIsBusy
        {
            get
            {
                try
                {

                    // When disconnected the field is not refreshed; when connected, a status word
                    // of 0x0400 (bit 10 set) yields 0, while 0x0000 yields 1.
                    if (connectState != 0)
                    {
                        //http://www.element14.com/community/servlet/JiveServlet/previewBody/73950-102-10-339300/pos-index.pdf
                        //bit12 - Target Position Ignored              
                        //bit13 - Homing Error              

                        //bit10 - Target Reached              

                        homeIsBusy =
                            ((inPDO.Status_Word >> 13) & 1) == 1 ||
                            ((inPDO.Status_Word >> 12) & 1) == 1 ||
                            ((inPDO.Status_Word >> 10) & 1) == 1
                                ? 0 : 1;
                    }
                }
                catch (Exception ex)
                {
                    // A failure is logged and leaves homeIsBusy at its previous value.
                    Log.Add(new LogInfo(axisName, "homeIsBusy_Get", ex));
                }

                // 1 means still busy; 0 means homing has finished or stopped.
                return this.homeIsBusy;
            }
        }
    }
}
