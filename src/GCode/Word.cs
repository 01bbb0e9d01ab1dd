/*
 * Parses a code string such as "G01": setting StringValue upper-cases its first character into
 * Label, which parses that into codeType, and the remainder becomes Value.
 */
namespace ElvaVia.GCode {
    using System;

    /// <summary>
    /// 읽어들인 명령을 분석하기 위핢 구조체
    /// </summary>
    [Serializable()]
    public class Word {
        #region Construction
        private char label;
        private string stringValue;
        public float Value;
        public Code codeType;
        public bool IsWord;
        public Word(string word) {
            this.StringValue = word;
        }
        public char Label {
            get { return label; }
            set {
                label = value;
                // Enum.Parse throws if the letter is not a Code name.
                codeType = (Code)Enum.Parse(typeof(Code), label.ToString());
            }
        }
        public string StringValue {
            get { return stringValue; }
            set {
                stringValue = value;
                // An empty string throws here, since there is no first character.
                Label = char.ToUpper(StringValue[0]);

                // A non-numeric or empty remainder, as in "G", sets IsWord false and Value to -1.
                if (float.TryParse(StringValue.Substring(1), out Value)) {
                    IsWord = true;
                } else {
                    IsWord = false;
                    Value = -1;
                }
            }
        }

        #endregion
        #region Utilities
        /// <summary>
        /// Compares only letter and number, so "G1" matches "G01".
        /// </summary>
        public bool Matches(Word a) {
            return (a.codeType == this.codeType && a.Value == Value);
        }
        #endregion
    }
}
