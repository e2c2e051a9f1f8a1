/*
 * Carries the script lines and the index of a command's first line into ParseCommand. The
 * three-argument constructor also supplies the TestParameters that precondition commands fill
 * while parsing. The two-argument constructor leaves TestParameters null, so those commands need
 * the three-argument form.
 */
namespace DevExpress.EasyTest.Framework
{
    public class CommandCreationParam {
        private TestParameters testParameters;
        private ScriptStringList scriptLines;
        private int lineIndex;

        public CommandCreationParam(ScriptStringList scriptLines, int lineIndex) {
            this.scriptLines = scriptLines;
            this.lineIndex = lineIndex;
        }

        public CommandCreationParam(ScriptStringList scriptLines, int lineIndex, TestParameters testParameters) {
            this.scriptLines = scriptLines;
            this.lineIndex = lineIndex;
            this.testParameters = testParameters;
        }
        public ScriptStringList ScriptLines {
            get { return scriptLines; }
        }
        public int LineIndex {
            get { return lineIndex; }
        }
        public TestParameters TestParameters {
            get { return testParameters; }
        }
    }


}
