namespace ElvaVia.GCode {
    using System;

    public class GCodeDataType {
        #region Tool
        [Serializable]
        public class ToolData {
            public int length = 0;
            public int radius = 0;
        }
        #endregion

        #region Motion
        /// <summary>
        /// Per-axis setup. GInterpreter.Init pairs these entries with mask axes by array position,
        /// not by axisID.
        /// </summary>
        [Serializable]
        public class MotionData {
            public int axisID; // 현재 캔버스에서 사용되는 숫자인지 확인하기위함
            public string name;
            public double unitDist_inch = 1000;	// 인치 한바퀴에 대하여 몇펄스 이동할지
            public double unitDist_mm = 1000;		// 밀리미터 한바퀴에 대하여 몇펄스 이동할지
            /// <summary>
            /// Init copies this into work speed, accel, decel and end speed.
            /// </summary>
            public double maxSpeed = 100000;	    // 모션 축 별 최대 속도 제한

            public MotionData(string name, int axisID) {
                this.name = name;
                this.axisID = axisID;
            }
        }
        #endregion
    }
}
