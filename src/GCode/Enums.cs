/*
 * Holds the G-code address letters, a per-axis coordinate record and the debug flags for an
 * interpreter run, with the motion, correction, machine, axis and rotary enums in a nested Enums
 * namespace. A Position fixes its axis when it is constructed. Its four doubles start at 0 and
 * IsChanged starts at false until callers set them.
 */
namespace ElvaVia.GCode
{
    using System;

    /// <summary>
    /// G-code address letters
    /// </summary>
    public enum Code { A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

    /// <summary>
    /// Coordinate of one axis in a Space
    /// </summary>
    [Serializable()]
    public class Position
    {
        /// <summary>
        /// This property is get-only, so a Position cannot be moved to another axis after
        /// construction.
        /// </summary>
        public Enums.Axis Axis { get; }
        public double Pos { get; set; }
        public double Pos_Center { get; set; }
        public double Offset_LocalSpace { get; set; }
        public double Offset_WorkSpace { get; set; }
        public bool IsChanged { get; set; }

        public Position(Enums.Axis axis)
        {
            Axis = axis;
        }
    }

    public interface IProjectInfo
    {
    }

    /// <summary>
    /// Debug state of a GInterpreter run: break, step and forced run.
    /// </summary>
    public class GDubugInfo
    {
        private readonly GProject project;

        public bool IsDebugMode { get; set; }
        public bool IsRunForce { get; set; }
        public bool IsRunByStep { get; set; }
        /// <summary>
        /// This is a public field rather than a property, and it starts as null.
        /// </summary>
        public GMotionBlock nextMotionBlock;

        public GDubugInfo(GProject project)
        {
            this.project = project;
        }
    }
}

namespace ElvaVia.GCode.Enums
{
    public enum MotionType { NONE, DWELL, RAPID, LINE, HOMING, CW, CCW }
    public enum CorrectionMode { NONE, LEFT, RIGHT }
    public enum ProjectType { GCode }
    public enum MachineType { MILL, LATHE }
    public enum RotaryDirection { CW, CCW }
    public enum Axis { X, Y, Z }
    public enum RotaryMotionType { BMC, Indexer }
}
