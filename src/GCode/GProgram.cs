namespace ElvaVia.GCode {
    using System;

    /// <summary>
    /// Serialized with the project; fileInfo refers to the GFileInfo of its source file.
    /// </summary>
    [Serializable()]
    public class GProgram {
        public string title;    // 파일명 (확장자 제외)
        public int programNo;
        public int index;       // 프로그램이 위치한 라인번호
        public string source;   // 현재 빌드된 프로그램 내용
        public bool isMain = false;
        internal GFileInfo fileInfo;
        public int calledCount = 0;
    }
}
