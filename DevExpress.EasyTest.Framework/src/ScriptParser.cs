using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using DevExpress.EasyTest.Framework.Commands;

namespace DevExpress.EasyTest.Framework {
    /// <summary>
    /// Turns a script into its commands. A line starting with '*', '!' or '#' begins a command
    /// named by the word after the prefix; the parameter lines after it belong to that command.
    /// Blank lines and comment lines (starting with ';') are left out.
    /// </summary>
    public class ScriptParser {
        public const string CommentPrefix = ";";
        static Dictionary<string, Type> commandTypes = new Dictionary<string, Type> {
            { "Application", typeof(ApplicationTestParameter) }, { "Timeout", typeof(TimeoutTestParameter) },
            { "DBToRestore", typeof(DBToRestoreTestParameter) }, { "DropDB", typeof(DropDBTestParameter) },
            { "Precondition", typeof(PrecondiotionParameter) },
            { "Action", typeof(ActionCommand) }, { "ActionVisible", typeof(ActionVisibleCommand) },
            { "ActionAvailable", typeof(ActionAvailableCommand) }, { "CheckActionValue", typeof(CheckActionValueCommand) },
            { "CheckActionsHint", typeof(CheckActionsHintCommand) }, { "ExecuteEditorAction", typeof(ExecuteEditorActionCommand) },
            { "FieldVisible", typeof(FieldVisibleCommand) }, { "FillForm", typeof(FillFormCommand) },
            { "CheckFieldValues", typeof(CheckFieldValuesCommand) }, { "CheckTable", typeof(CheckTableCommand) },
            { "CheckTableSelection", typeof(CheckTableSelectionCommand) }, { "SelectRecords", typeof(SelectRecordsCommand) },
            { "UnselectRecords", typeof(UnselectRecordsCommand) }, { "ClearSelection", typeof(ClearSelectionCommand) },
            { "ProcessRecord", typeof(ProcessRecordCommand) }, { "ExecuteTableAction", typeof(ExecuteTableActionCommand) },
            { "FillRecord", typeof(FillRecordCommand) }, { "EditRecord", typeof(EditRecordCommand) },
            { "ExecuteColumnEditorAction", typeof(ExecuteColumnEditorActionCommand) }, { "HandleDialog", typeof(HandleDialogCommand) },
            { "Sleep", typeof(SleepCommand) }, { SetActiveWindowSizeCommand.Signature, typeof(SetActiveWindowSizeCommand) },
            { CompareScreenshotCommand.Signature, typeof(CompareScreenshotCommand) }, { "ReopenApplication", typeof(ReopenApplicationCommand) },
        };
        /// <summary>
        /// Keeps each line's number in the file, so positions stay right with the skipped lines
        /// left out.
        /// </summary>
        public static ScriptStringList ReadScript(string fileName) {
            ScriptStringList scriptLines = new ScriptStringList();
            string[] lines = File.ReadAllLines(fileName);
            for(int i = 0; i < lines.Length; i++) {
                string line = lines[i].Trim();
                if(line.Length > 0 && !line.StartsWith(CommentPrefix))
                    scriptLines.Add(new ScriptLine(lines[i], new PositionInScript(i + 1, Path.GetFileName(fileName))));
            }
            return scriptLines;
        }
        /// <summary>
        /// Preconditions fill testParameters as they are parsed; scriptPath is the folder that
        /// CompareScreenshot looks for its Images in.
        /// </summary>
        public static CommandCollection Parse(ScriptStringList scriptLines, TestParameters testParameters, string scriptPath) {
            CommandCollection commands = new CommandCollection();
            for(int i = 0; i < scriptLines.Count; i++) {
                Match m = Regex.Match(scriptLines[i].Line, @"^[*!#](\w+)");
                if(!m.Success)
                    throw new ParserException("Invalid script line: '" + scriptLines[i].Line.Trim() + "'", scriptLines[i].Position);
                Type commandType;
                if(!commandTypes.TryGetValue(m.Groups[1].Value, out commandType))
                    throw new ParserException("Unknown command: '" + m.Groups[1].Value + "'", scriptLines[i].Position);
                Command command = (Command)Activator.CreateInstance(commandType);
                if(command is CompareScreenshotCommand)
                    ((CompareScreenshotCommand)command).ScriptPath = scriptPath;
                command.ParseCommand(new CommandCreationParam(scriptLines, i, testParameters));
                commands.Add(command);
                i = command.EndLineIndex;
            }
            return commands;
        }
    }
}
