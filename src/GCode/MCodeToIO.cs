/*
 * Serializable link from an M-code word to an output channel and state.
 */
namespace ElvaVia.GCode {
    using System;

    [Serializable()]
    public class MCodeToIO {
        public Word mCode;
        public int channel;
        public bool State;
    }
}
