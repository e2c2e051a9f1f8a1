/*
 * Base class for script commands. ParseCommand reads a command line, and the parameter lines below
 * it, from a ScriptStringList. Execute later runs the subclass's InternalExecute between tracer
 * entry and exit records. Parsing checks the line's first character against the prefixes the
 * subclass allows, sets ExpectException for '!', splits out a main parameter and a bracketed extra
 * parameter, and collects following lines for as long as Parameter.IsValid accepts them. The
 * indices, positions, parameters and text all stay at their defaults until ParseCommand runs.
 */
using System;
using System.Xml.Serialization;
using System.Text.RegularExpressions;
using DevExpress.EasyTest.Framework;

namespace DevExpress.EasyTest.Framework {
    [Serializable]
    public abstract class Command {
        /// <summary>
        /// Bit flags for the line prefixes a command accepts; ExceptionalCommand (value 3) allows
        /// both '*' and '!'.
        /// </summary>
        [Flags]
        protected enum PrefixType { Command = 1, Exceptional = 2, Precondition = 4, ExceptionalCommand = Command | Exceptional }
        private string applicationName;
        /// <summary>
        /// Index of the command's last script line; it equals the start index when no parameter
        /// lines follow.
        /// </summary>
        private int endLineIndex;
        private int startLineIndex;
        protected PositionInScript startPosition;
        private PositionInScript endPosition;
        private ParameterList parameters = new ParameterList();
        protected bool HasMainParameter;
        protected bool HasExtraParameter;
        private string commandText;
        private bool expectException;
        /// <summary>
        /// By default every command accepts '*' and '!'; PreconditionCommand narrows this to '#'.
        /// </summary>
        protected PrefixType PrefixTypes = PrefixType.ExceptionalCommand;
        protected abstract void InternalExecute(ICommandAdapter adapter);
        /// <summary>
        /// Maps '*', '!' and '#' by position to Command, Exceptional and Precondition, and accepts
        /// the character only when its flag is set in PrefixTypes. With PrefixTypes = Precondition
        /// (4), '#' gives 4 &amp; 4 &gt; 0 and passes, while '*' gives 1 &amp; 4 = 0 and fails.
        /// </summary>
        private bool CheckPrefix(char Prefix)  {
            string prefixes = "*!#";
            PrefixType[] prefixTypes = new PrefixType[] { PrefixType.Command, PrefixType.Exceptional, PrefixType.Precondition };
            int i = 0;
            foreach (PrefixType pt in prefixTypes) {
                if(((int)pt & (int)PrefixTypes) > 0 && Prefix == prefixes[i]) return true;
                ++i;
            }
            return false;
        }
        protected string GetMethodParameter(string parameterStr) {
            // Skips the first non-blank run and one whitespace character, then captures up to a
            // '(', '|' or line break, so "*Action Save(x)" yields "Save"; with no match the result
            // is "".
            Regex re = new Regex(@"([^\s]+)\s(?<Parameter>[^\(|\n]+)");
            Match m = re.Match(parameterStr);
            return m.Groups["Parameter"].ToString().Trim();
        }
        protected string GetMethodExtraParameter(string parameterStr) {
            // Takes the text between the first '(' and the last ')', so "Act(a (b))" yields "a
            // (b)". It returns null when there is no closing bracket after the opening one.
            int from = parameterStr.IndexOf('(');
            int to = parameterStr.LastIndexOf(')');
            if(from > -1 && to > from)
                return parameterStr.Substring(from + 1, to - from - 1);
            return null;
        }
        protected void ParseParameters(ScriptStringList scriptLines) {
            Parameters.Clear();
            string parameterString = "";
            int i = startLineIndex + 1;
            for(; i < scriptLines.Count; i++) {
                parameterString = scriptLines[i].Line;
                if(!Parameter.IsValid(parameterString))
                    break;
                Parameters.Add(new Parameter(parameterString, scriptLines[i].Position));
            }
            // i stops one past the last accepted line, so with no parameter lines endLineIndex
            // falls back to startLineIndex and EndPosition to the command line's position.
            endLineIndex = i - 1;
            endPosition = scriptLines[endLineIndex].Position;
        }
        public virtual PositionInScript StartPosition {
            get { return startPosition; }
        }
        public PositionInScript EndPosition {
            get { return endPosition; }
        }
        public string ApplicationName {
            get { return applicationName; }
            set { applicationName = value; }
        }
        public int EndLineIndex {
            get { return endLineIndex; }
        }
        public ParameterList Parameters {
            get { return parameters; }
        }
        public virtual void Execute(ICommandAdapter adapter) {
            EasyTestTracer.Tracer.InProcedure(this.GetType().Name + ".Execute");
            EasyTestTracer.Tracer.LogText(Environment.NewLine + Text);
            InternalExecute(adapter);
            EasyTestTracer.Tracer.OutProcedure(this.GetType().Name + ".Execute");
        }
        public static void CheckControlEnabled(ITestControl testControl) {
            // Controls without IControlEnabled pass unchecked. A disabled control raises
            // AdapterOperationException, which ExceptionableCommand reports or accepts under '!'.
            IControlEnabled testControlEnabled = testControl.FindInterface<IControlEnabled>();
            if (testControlEnabled != null) {
                if (!testControlEnabled.Enabled) throw new AdapterOperationException(String.Format("The '{0}' control is disabled", testControl.Name));
            }
        }
        public virtual void ParseCommand(CommandCreationParam commandCreationParam) {
            startLineIndex = commandCreationParam.LineIndex;
            endLineIndex = startLineIndex;
            startPosition = commandCreationParam.ScriptLines[startLineIndex].Position;
            endPosition = startPosition;
            // A prefix not allowed by PrefixTypes stops parsing with a ParserException at the
            // command's position.
            if (!CheckPrefix(commandCreationParam.ScriptLines[startLineIndex].Line[0]))
                throw new ParserException("Incorrect prefix detected: '" + commandCreationParam.ScriptLines[startLineIndex].Line[0] + "'", startPosition);
            expectException = commandCreationParam.ScriptLines[commandCreationParam.LineIndex].Line[0] == '!';
            string mainParameter = GetMethodParameter(commandCreationParam.ScriptLines[startLineIndex].Line);
            this.parameters.MainParameter = new MainParameter(mainParameter);
            string extraParameter = GetMethodExtraParameter(commandCreationParam.ScriptLines[startLineIndex].Line);
            // Both parameters are always set; the extra one wraps null when the line has no
            // brackets.
            this.parameters.ExtraParameter = new MainParameter(extraParameter);
            ParseParameters(commandCreationParam.ScriptLines);
            // Text joins every line from the command line to the last parameter line, each
            // followed by a newline; Execute writes it to the trace.
            for (int i = startLineIndex; i <= endLineIndex; ++i) {
                commandText += commandCreationParam.ScriptLines[i].Line + Environment.NewLine;
            }
        }
        public string Text {
            get {
                return commandText;
            }
        }
        public bool ExpectException {
            get { return expectException; }
        }
    }
}
