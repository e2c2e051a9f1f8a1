using System;
using System.Collections.Generic;

namespace DevExpress.EasyTest.Framework {
    /// <summary>
    /// A line of a script file. Its text is appended to exception messages, so it starts with a
    /// space: " (line 3 of 'Test.ets')".
    /// </summary>
    [Serializable]
    public class PositionInScript {
        private int lineNumber;
        private string scriptFileName;
        public PositionInScript(int lineNumber, string scriptFileName) {
            this.lineNumber = lineNumber;
            this.scriptFileName = scriptFileName;
        }
        public int LineNumber {
            get { return lineNumber; }
        }
        public override string ToString() {
            return String.Format(" (line {0} of '{1}')", lineNumber, scriptFileName);
        }
    }
    /// <summary>
    /// The lines of one script, in order.
    /// </summary>
    public class ScriptStringList : List<ScriptLine> {
    }
}
