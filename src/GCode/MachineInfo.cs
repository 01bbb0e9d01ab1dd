namespace ElvaVia.GCode {
    using Enums;
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// Machine and G-code dialect settings stored in the project. Each Word holds a code that is
    /// matched by its letter and number.
    /// </summary>
    [Serializable]
    public class MachineInfo {
        #region Compile

        #region Compile 관련
        /// <summary>
        /// 검색할 문자열
        /// 
        /// 문자열 앞에 G01, G0 등이 포함되야 추가해야합니다.
        /// </summary>
        public string searchString;
        #endregion

        /// <summary>
        /// When true, Init homes every axis after setup succeeds.
        /// </summary>
        public bool isHomingOnInit = false;
        public int homingTimeOut = 10000;
        public double homeWorkSpeed = 100;
        public double homeReverseSpeed = 10;
        public int homeMode = 114;
        #region General (일반 명령)
        #region Moving Group
        /// <summary>
        /// A Word compares by letter and numeric value, so "G00" and "G0" both match as G with
        /// value 0.
        /// </summary>
        public Word rapid = new Word("G00");	    // 급이송
        public Word linear = new Word("G01");	    // 직선 절삭 보간
        public Word cWArc = new Word("G02");	    // 시계 방향 원호 보간
        public Word cCArc = new Word("G03");    	// 반시계 방향 원호 보간
        #endregion

        #region Abstract Group
        public Word dwell = new Word("G04");     // Time Delay
        #endregion

        #region Work Group
        public Word XYplane = new Word("G17");	// X-Y 평면
        public Word XZplane = new Word("G18");  // Z-X 평면
        public Word YZplane = new Word("G19");  // Y-Z 평면
        #endregion

        #region Scale Group
        public Word scale = new Word("G51");		    // 축척 가공 설정
        public Word scaleCancel = new Word("G50");	// 축척 가공 해제
        #endregion

        #region Space Group
        public Word localSpace = new Word("G52");             // 로컬 좌표계 이동
        public Word mechanicalSpace = new Word("G53");        // 기계 좌표계 이동
        /// <summary>
        /// Six entries, matching the six spaces that GProject.Create makes.
        /// </summary>
        public List<Word> workSpaceiList = new List<Word> {   // 워크 좌표계
				new Word("G54"), new Word("G55"), new Word("G56"), new Word("G57"), new Word("G58"), new Word("G59") };
        #endregion

        #region Rotate Group
        public Word rotate = new Word("G68");             // 회전 가공
        public Word rotateCancel = new Word("G69");             // 회전 가공 해제
        #endregion

        #region Drill Group
        public List<Word> drills = new List<Word> {				// 명령코드
				new Word("G81"), new Word("G82"), new Word("G83"), new Word("G84") };
        public List<Word> returnLevel = new List<Word> {
				new Word("G98"), new Word("G99") };				// 리턴 레벨

        #endregion
        #endregion

        #region Absolute Group
        public Word absolute = new Word("G90");              // 절대 좌표 모드
        public Word incremental = new Word("G91");             // 상대 좌표 모드
        #endregion

        #region Program Group
        public Word endMain = new Word("M02");  // 프로그램 종료
        public Word subCall = new Word("M98");  // Sub Program
        public Word subReturn = new Word("M99");  // Main Program
        #endregion

        #region Rotary Group


        public Word rotary = new Word("A00");	// A축 이동
        #endregion

        #endregion

        #region Machine Info
        /// <summary>
        /// Machine Name
        /// </summary>
        public string name = "Machine";
        /// <summary>
        /// Machine Description
        /// </summary>
        public string desc = "Sample";

        /// <summary>
        /// ProgramNO 표현방법
        /// 프로그램번호_O숫자 (O0001, O0002...)
        /// </summary>
        public Code programId = Code.O;

        /// <summary>
        /// Sub Macro repeat 횟수
        /// [L]숫자
        /// </summary>
        public Code subRepeats = Code.L;

        /// <summary>
        /// Block Skip
        /// </summary>
        public string blockSkip = "/*";

        /// <summary>
        /// Comments
        /// </summary>
        public string comments = "//";
        /// <summary>
        /// Machine setup
        /// </summary>
        public MachineType machineType = MachineType.MILL;

        /// <summary>
        /// Rotary Direction (CW/CCW)
        /// </summary>
        public RotaryDirection rotaryDir = RotaryDirection.CW;

        /// <summary>
        /// Rotary Axis (X/Y/Z)
        /// </summary>
        public Axis rotaryAxis = Axis.X;
        /// <summary>
        /// 회전축 모드
        /// </summary>
        public RotaryMotionType rotaryType = RotaryMotionType.BMC;

        /// <summary>
        /// Gcode Unit (Inch: True, MM: False)
        /// </summary>
        public bool usingInch = false;
        /// <summary>
        /// Order matters: GInterpreter.Init pairs entry n with the n-th set bit of its mapMask, not
        /// with axisID.
        /// </summary>
        public GCodeDataType.MotionData[] axisSetup = new GCodeDataType.MotionData[] { new GCodeDataType.MotionData("X", 0), new GCodeDataType.MotionData("Y", 1), new GCodeDataType.MotionData("Z", 2), new GCodeDataType.MotionData("Spindle", 3) };
        /// <summary>
        /// Ten tools, each with length and radius 0 by default.
        /// </summary>
        public GCodeDataType.ToolData[] toolSetup = new GCodeDataType.ToolData[10] { new GCodeDataType.ToolData(), new GCodeDataType.ToolData(), new GCodeDataType.ToolData(), new GCodeDataType.ToolData(), new GCodeDataType.ToolData(), new GCodeDataType.ToolData(), new GCodeDataType.ToolData(), new GCodeDataType.ToolData(), new GCodeDataType.ToolData(), new GCodeDataType.ToolData() };
        #endregion
    }
}
