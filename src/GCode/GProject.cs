/*
 * Holds a G-code project's settings (name, type, folder, per-axis unit distances, work spaces,
 * program and M-code lists) and writes or reads the whole object with BinaryFormatter. Setting
 * ProjectPath derives the output paths and rebuilds the file list. ProjectName should therefore be
 * set first, as Create does, so that the output file name includes it. Axis methods check an ID
 * against ZalmeRex.Motion.axisList and map it to an index into machineInfo.axisSetup. Load reads
 * through a binder that rejects any type outside a fixed set.
 */
namespace ElvaVia.GCode {
    using System;
    using System.IO;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;
    using Enums;
    using System.Xml.Serialization;

    [Serializable()]
    public class GProject : IProjectInfo {
        /// <summary>
        /// Backing field for ProjectPath, whose setter also updates the output paths and
        /// fileInfoList.
        /// </summary>
        private string projectPath;

        #region Property
        public string ProjectName { get; set; }

        public ProjectType ProjectType { get; set; }

        public string ProjectPath {
            get { return projectPath; }
            // With path "C:\P" and name "Job", this gives "C:\P\bin\" and "C:\P\bin\Job.gpf". The
            // paths are assigned and the list cleared before GetFiles runs, so if the folder is
            // missing the exception leaves those changes in place. fileInfoList must already
            // exist, which Create ensures.
            set {
                this.projectPath = value;
                this.OutputDirPath = string.Format(@"{0}\bin\", ProjectPath, ProjectName);
                this.OutputFilePath = string.Format(@"{0}\bin\{1}.gpf", ProjectPath, ProjectName);
                this.fileInfoList.Clear();
                var files = Directory.GetFiles(projectPath);
                foreach (var it in files) this.fileInfoList.Add(new GFileInfo(it));
            }
        }

        public string OutputDirPath { get; set; }
        public string OutputFilePath { get; set; }

        #endregion

        #region FromWelredexVision

        #region BackupData
        internal List<GProgram> programList;
        public List<GFileInfo> fileInfoList;
        public MachineInfo machineInfo;
        public Space[] workSpace;
        #endregion

        /// <summary>
        /// These two are static, so every GProject instance shares them. -1 means no rotary axis
        /// has been chosen.
        /// </summary>
        internal static int rotaryID = -1;
        internal static int[] aList = null;
        public List<MCodeToIO> mCodeList;

        #region Axis (자주사용되는 함수는 인자간소화를 위해)
        /// <summary>
        /// All or nothing: one unknown ID returns false and leaves aList as it was. An empty array
        /// passes, and the caller's array itself is kept.
        /// </summary>
        public bool SetAxisList(int[] axisList) {
            foreach (var axisID in axisList) {
                if (ZalmeRex.Motion.axisList.Find(x => x.ID == axisID) == null) return false;
            }
            aList = axisList;
            return true;
        }

        /// <summary>
        /// An unknown ID returns false and keeps the previous rotaryID.
        /// </summary>
        public bool SetRotaryAxis(int axisID) {
            var targetAxis = ZalmeRex.Motion.axisList.Find(x => x.ID == axisID);
            if (targetAxis != null) rotaryID = targetAxis.ID;
            return targetAxis != null;
        }

        /// <summary>
        /// The index into axisSetup is the axis's info.axisIndex, not its ID or its position in
        /// axisList.
        /// </summary>
        public bool SetUnit_mm(int axisID, double unit) {
            if (!IsAxisValid(axisID)) return false;
            machineInfo.axisSetup[GetAxisIndex(axisID)].unitDist_mm = unit;
            return true;
        }
        /// <summary>
        /// On an unknown ID this writes -90012 and returns 0. On success errorCode is left
        /// untouched, so callers should initialise it first.
        /// </summary>
        public double GetUnit_mm(int axisID, ref int errorCode) {
            if (!IsAxisValid(axisID)) {
                errorCode = -90012;
                return 0;
            }
            return machineInfo.axisSetup[GetAxisIndex(axisID)].unitDist_mm;
        }

        public bool SetUnit_inch(int axisID, double unit) {
            if (!IsAxisValid(axisID)) return false;
            machineInfo.axisSetup[GetAxisIndex(axisID)].unitDist_inch = unit;
            return true;
        }
        public double GetUnit_inch(int axisID, ref int errorCode) {
            if (!IsAxisValid(axisID)) {
                errorCode = -90012;
                return 0;
            }
            return machineInfo.axisSetup[GetAxisIndex(axisID)].unitDist_inch;
        }

        /// <summary>
        /// Returns -1 for an unknown ID. The public callers check IsAxisValid first, so -1 never
        /// reaches the array.
        /// </summary>
        private int GetAxisIndex(int axisID) {
            var axisCombo = ZalmeRex.Motion.axisList.Find(x => x.ID.Equals(axisID));
            return axisCombo == null ? -1 : axisCombo.info.axisIndex;
        }
        private bool IsAxisValid(int axisID) {
            return ZalmeRex.Motion.axisList.Exists(x => x.ID.Equals(axisID));
        }
        #endregion
        #endregion

        public List<GMotionBlock> motionBlockList = new List<GMotionBlock>();

        public GProject() {
        }
        public GProject(string name) {
            Create(name);
        }

        #region FromWelredexVsion
        /// <summary>
        /// Replaces every collection and fills six fresh work spaces. The shared aList is refilled
        /// with all motion axis IDs, in list order, only when Device and Motion both exist;
        /// otherwise it keeps its old value.
        /// </summary>
        public GProject Create(string name) {
            this.ProjectName = name;
            this.fileInfoList = new List<GFileInfo>();
            programList = new List<GProgram>();
            machineInfo = new MachineInfo();
            this.workSpace = new Space[6];
            mCodeList = new List<MCodeToIO>();
            for (int a = 0; a < workSpace.Length; a++) workSpace[a] = new Space();
            if (ZalmeRex.Device != null && ZalmeRex.Motion != null) {
                aList = new int[ZalmeRex.Motion.AxisCount];
                for (int a = 0; a < aList.Length; a++) aList[a] = ZalmeRex.Motion.axisList[a].ID;
            }
            return this;
        }

        #endregion
        /// <summary>
        /// FileMode.Create overwrites an existing file. The static rotaryID and aList are not part
        /// of the saved data.
        /// </summary>
        public void Save(string filePath) {
            try {
                BinaryFormatter formatter = new BinaryFormatter();
                using (Stream stream = new FileStream(filePath, FileMode.Create)) {
                    formatter.Serialize(stream, this);
                }
            } catch {
                throw;
            }
        }

        /// <summary>
        /// Returns a new instance and leaves this one unchanged, so the caller must use the
        /// returned value.
        /// </summary>
        public GProject Load(string filePath) {
            BinaryFormatter formatter = new BinaryFormatter { Binder = new ProjectBinder() };

            using (Stream stream = new FileStream(filePath, FileMode.Open)) {
                return (GProject)formatter.Deserialize(stream);
            }
        }

        /// <summary>
        /// Lets a project file name only the types a project is made of: this library's, the
        /// generic collections and arrays of them, primitives, strings, enums and colours.
        /// </summary>
        private sealed class ProjectBinder : SerializationBinder {
            /// <summary>
            /// A name that cannot be resolved gives null and is refused the same way as a
            /// disallowed type.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName) {
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type == null || !IsProjectType(type)) throw new SerializationException("Not a project type: " + typeName);
                return type;
            }

            private static bool IsProjectType(Type type) {
                // A GMotionBlock[] is judged by GMotionBlock. A List<GProgram> passes because it
                // is a core-library generic from System.Collections.Generic whose argument passes.
                if (type.IsArray) return IsProjectType(type.GetElementType());
                if (type.IsGenericType) return type.Assembly == typeof(List<>).Assembly && type.Namespace == "System.Collections.Generic" && Array.TrueForAll(type.GetGenericArguments(), IsProjectType);
                // Enums pass whatever their assembly. Types such as decimal or DateTime are
                // neither primitive nor listed here, so they are refused.
                return type.Assembly == typeof(GProject).Assembly || type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(Color);
            }
        }
    }
}
