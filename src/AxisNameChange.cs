namespace ElvaVia
{
    public class AxisNameChange
    {

        /// <summary>
        /// 이벤트 핸들러 선언
        /// </summary>
        /// 축의 이름이 변경된 경우 발생한다.

        public delegate void axisNameChangeHandler(object sender, NameChangeEventArgs e);
        public event axisNameChangeHandler axisNameChangeEvent;

        /// <summary>
        /// Raises the event with the axis index boxed as the sender, not this object. Does nothing
        /// when no handler is attached.
        /// </summary>
        public void Change(int axisIndex, NameChangeEventArgs e)
        {
            if (axisNameChangeEvent != null)
                axisNameChangeEvent(axisIndex, e);
        }

    }
}
