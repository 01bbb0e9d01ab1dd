/*
 * Holds the X, Y and Z positions of one motion block; Pos lists the same three objects, so
 * ResetPos and ResetOffset clear every axis in one pass.
 */
namespace ElvaVia.GCode {
    using System;
    using System.Collections.Generic;
    using Enums;

    /// <summary>
    /// 컴퓨터내에서 사용되는 가상의 공간
    /// </summary>
    [Serializable()]
    public class Space {
        #region Property
        // Scale
        internal float Scale { get; set; }
        internal void ResetPos() {
            Pos.ForEach(x => x.Pos = 0);
        }
        internal void ResetOffset() {
            Pos.ForEach(x => x.Offset_LocalSpace = 0);
            Pos.ForEach(x => x.Offset_WorkSpace = 0);
        }
        /// <summary>
        /// The getter is true if any axis changed; the setter ignores the assigned value and marks
        /// all three axes changed, so assigning false still sets them.
        /// </summary>
        internal bool IsMoved {
            get {
                return (X.IsChanged || Y.IsChanged || Z.IsChanged ? true : false); 
            }
            set {
                X.IsChanged = true;
                Y.IsChanged = true;
                Z.IsChanged = true;
            }
        }
        #endregion
        #region Construction
        public List<Position> Pos;
        public Position X;
        public Position Y;
        public Position Z;

        public Space() {
            X = new Position(Axis.X);
            Y = new Position(Axis.Y);
            Z = new Position(Axis.Z);

            Pos = new List<Position> { X, Y, Z };
        }
        #endregion
    }
}
