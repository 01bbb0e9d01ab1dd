/*
 * Serializable record for one source file, holding its path, a G-code flag that defaults to true,
 * a main-file flag, line and length counters, and an int-to-int lineEndIndex map.
 */
namespace ElvaVia.GCode {
    using System;
    using System.Collections.Generic;

    [Serializable()]
    public class GFileInfo {
        public GFileInfo(string filePath, bool isGCode = true) {
            this.filePath = filePath;
            this.isGCode = isGCode;
        }

        public string filePath;
        internal int LineCount { get; set; }
        internal int Length { get; set; }
        public Dictionary<int, int> lineEndIndex = new Dictionary<int, int>();
        internal bool isMain = false;
        public bool isGCode = true;
    }
}
