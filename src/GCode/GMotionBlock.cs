namespace ElvaVia.GCode {
    using System;
    using System.Drawing;
    using System.Linq;
    using Enums;

    /// <summary>
    /// One parsed block. GInterpreter reads IsMove, MotionType, space, Feed, Feed_prv, WorkPlane,
    /// Dwell, the I/O fields and the first/last flags.
    /// </summary>
    [Serializable()]
    public class GMotionBlock {
        #region Property
        /// <summary>
        /// Get, Set Command to string
        /// </summary>
        public string CodeString { get; set; }

        /// <summary>
        /// Get, Set MotionType
        /// </summary>
        public MotionType MotionType { get; set; }

        /// <summary>
        /// Get, Set LineIndex from Source Code
        /// </summary>
        public int LineIndex { get; set; }
        /// <summary>
        /// Get, Set EditorName for Debugging
        /// </summary>
        public string EditorName { get; set; }

        /// <summary>
        /// Get, Set rotating angle (LH) if rotate exists
        /// </summary>
        public float Rotate_Angle { get; set; }
        /// <summary>
        /// Get, Set rotating point (RH) if rotate exists
        /// </summary>
        public float Rpoint { get; set; }

        /// <summary>
        /// Get, Set circle radius (CIR, RH)
        /// </summary>
        public float Radius { get; set; }
        /// <summary>
        /// Get, Set circle Degree (CIR, LH)
        /// </summary>
        public float Angle_Start { get; set; }
        /// <summary>
        /// Get, Set circle Degree (CIR, LH)
        /// </summary>
        public float Angle_End { get; set; }

        /// <summary>
        /// Get, Set display color
        /// </summary>
        public Color DrawColor { get; set; }

        /// <summary>
        /// Get,Set Tool
        /// </summary>
        public float Tool { get; set; }
        /// <summary>
        /// Get,Set Speed
        /// </summary>
        public float Speed { get; set; }
        /// <summary>
        /// Get,Set Previous Speed
        /// </summary>
        public float Speed_prv { get; set; }
        /// <summary>
        /// Get,Set Feed
        /// </summary>
        public float Feed { get; set; }
        /// <summary>
        /// Get,Set Previous Feed
        /// </summary>
        public float Feed_prv { get; set; }

        /// <summary>
        /// Get,Set Is_Profile_begin
        /// </summary>
        public bool IsBeginProfile { get; set; }
        /// <summary>
        /// Get,Set IsRotate
        /// </summary>
        public bool Rotate { get; set; }
        /// <summary>
        /// Get,Set RotaryPos_prv
        /// </summary>
        public float RotaryPos_prv { get; set; }
        /// <summary>
        /// Get,Set RotaryPos
        /// </summary>
        public float RotaryPos { get; set; }
        /// <summary>
        /// Get,Set int RotaryDir
        /// </summary>
        public int RotaryDir { get; set; }
        /// <summary>
        /// Get,Set int WorkPlane
        /// </summary>
        public int WorkPlane { get; set; }
        /// <summary>
        /// Get,Set DrillClear
        /// </summary>
        public float DrillClear { get; set; }
        /// <summary>
        /// Get, Set InView result
        /// </summary>
        public bool InView { get; set; }
        /// <summary>        
        /// 지연시간
        /// 단위(msec)
        /// </summary>
        public Int32 Dwell { get; set; }
        /// <summary>
        /// 모따기 여부
        /// </summary>
        public bool HasChamfer { get; set; }
        public bool HasRound { get; set; }
        /// <summary>
        /// 모따기 길이
        /// </summary>
        public float Chamfer { get; set; }
        /// <summary>
        /// 라운딩 반경
        /// </summary>
        public float Round { get; set; }

        /// <summary>
        /// Blocks with IsMove false are skipped by the interpreter, and Init needs at least one
        /// that is true.
        /// </summary>
        public bool IsMove { get; set; }
        /// <summary>
        /// Read only on blocks that are neither first nor last. When true, Feed_prv is also passed
        /// to the speed pattern.
        /// </summary>
        public bool IsSpeedChanged { get; set; }
        public bool IsFeedChanged { get; set; }
        /// <summary>
        /// A breakpoint: the interpreter holds before queuing this block and switches into debug
        /// mode.
        /// </summary>
        public bool IsBreak { get; set; }
        public bool HasIOControl { get; set; }
        /// <summary>
        /// Channel and state are passed to ZalmeRex.DoPutOne only when HasIOControl is set.
        /// </summary>
        public int IoChannel { get; set; }
        public bool IoState { get; set; }
        /// <summary>
        /// True writes the output after the block's item is queued; false writes it before.
        /// </summary>
        public bool IoAfterMotion { get; set; }

        /// <summary>
        /// 소스네임
        /// </summary>
        public string sourceName { get; set; }
        /// <summary>
        /// These choose where the speed pattern has a zero value. A single-block program has both
        /// set.
        /// </summary>
        public bool IsFirst { get; set; }
        public bool IsLast { get; set; }

        /// <summary>
        /// 노드_다음 모션블럭
        /// </summary>
        public GMotionBlock NextMotion { get; set; }
        /// <summary>
        /// 노드_이전 모션블럭
        /// </summary>
        public GMotionBlock prevMotion { get; set; }

        /// <summary>
        /// 모션 좌표
        /// </summary>
        public Space space = new Space();

        /// <summary>
        /// 공구 보정 상태
        /// </summary>
        public CorrectionMode Correction { get; set; }
        #endregion

        public GMotionBlock() {
        }
    }
}
