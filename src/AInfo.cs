/*
 * Holds one axis's mapping values; axisIndex and axisID start at -1, the others at zero.
 */
namespace ElvaVia
{
    public class AInfo
    {
        public Item.ServoType servoType;
        public int axisIndex = -1;                  //AxisIndex
        public int axisID = -1;
        public int axisOffset = 0;
        public ushort physAddr = 0;
        public int nodeID = 0;
    }
}
