/*
 * Tests the script parser, from single commands up to whole files. Script builds an in-memory
 * ScriptStringList and wraps it in a CommandCreationParam, which single commands parse directly.
 * ParseFile instead writes the lines to a temporary .ets file and runs ScriptParser.ReadScript and
 * Parse. Parameter lines are checked separately for name, value, index, comparison and list
 * values. Parser errors are checked for their message and script position.
 */
using System;
using System.IO;
using System.Linq;
using DevExpress.EasyTest.Framework;
using DevExpress.EasyTest.Framework.Commands;
using Xunit;

public class ScriptParsingTests {
    internal static CommandCreationParam Script(TestParameters testParameters, params string[] lines) {
        ScriptStringList script = new ScriptStringList();
        // Positions count from one, so list entry i is reported as line i + 1 of "T.ets" in
        // messages.
        for(int i = 0; i < lines.Length; i++)
            script.Add(new ScriptLine(lines[i], new PositionInScript(i + 1, "T.ets")));
        // Index 0 makes the command start parsing at the first line; TableActionTests reuses this
        // helper.
        return new CommandCreationParam(script, 0, testParameters);
    }
    [Fact]
    public void CommandTakesMainExtraAndParameterLines() {
        ActionCommand command = new ActionCommand();
        // The command takes the indented lines after it until the next command line. The text
        // inside the outer parentheses, f(1), becomes the extra parameter even though it contains
        // parentheses itself.
        command.ParseCommand(Script(null, "*Action Run(f(1))", " Name = John", " Row[2] != a, b", "*Action Next"));
        Assert.Equal(new[] { "Run", "f(1)" }, new[] { command.Parameters.MainParameter.Value, command.Parameters.ExtraParameter.Value });
        Assert.Equal(2, command.Parameters.Count);
        // EndLineIndex counts from zero while EndPosition.LineNumber counts from one, so the last
        // parameter line gives 2 and 3.
        Assert.Equal(2, command.EndLineIndex);
        Assert.Equal(3, command.EndPosition.LineNumber);
        Assert.False(command.ExpectException);
        // Text rebuilds only the lines the command took, each followed by a newline; "*Action
        // Next" is not included.
        Assert.Equal("*Action Run(f(1))" + Environment.NewLine + " Name = John" + Environment.NewLine + " Row[2] != a, b" + Environment.NewLine, command.Text);
        command = new ActionCommand();
        // A '!' prefix marks a command that is expected to throw. With no parameter lines, the
        // start and end positions are the same object.
        command.ParseCommand(Script(null, "!Action Save"));
        Assert.True(command.ExpectException);
        Assert.Null(command.Parameters.ExtraParameter.Value);
        Assert.Same(command.StartPosition, command.EndPosition);
    }
    [Fact]
    public void WrongPrefixIsRejected() {
        // Each command accepts only its own prefix: ActionCommand rejects '#', and
        // ApplicationTestParameter rejects '*'.
        ParserException e = Assert.Throws<ParserException>(() => new ActionCommand().ParseCommand(Script(null, "#Action Save")));
        Assert.Equal("Incorrect prefix detected: '#' (line 1 of 'T.ets')", e.Message);
        Assert.Throws<ParserException>(() => new ApplicationTestParameter().ParseCommand(Script(new TestParameters(), "*Application Win")));
    }
    [Theory]
    [InlineData("5", 300)]
    [InlineData("00:00:30", 30)]
    public void PreconditionsFillTestParameters(string timeout, int seconds) {
        TestParameters parameters = new TestParameters();
        new ApplicationTestParameter().ParseCommand(Script(parameters, "#Application Win"));
        // A bare number is read as minutes (5 gives 300 seconds), while hh:mm:ss is read as a time
        // span.
        new TimeoutTestParameter().ParseCommand(Script(parameters, "#Timeout " + timeout));
        Assert.Equal("Win", parameters.ApplicationNames[0]);
        Assert.Equal(TimeSpan.FromSeconds(seconds), parameters.TimeLimit);
    }
    [Theory]
    [InlineData(" Name = John", "Name", "John", true)]
    [InlineData(" Name != John ", "Name", "John", false)]
    [InlineData(" Text = 'a, b'", "Text", "a, b", true)]
    [InlineData(@" Text = 'it\'s \\ done'", "Text", @"it's \ done", true)]
    [InlineData(@" Text = a\r\nb", "Text", "a\r\nb", true)]
    [InlineData(" Row[2] = x", "Row", "x", true)]
    [InlineData(" Row[x] = y", "Row[x]", "y", true)]
    public void ParameterLineGivesNameValueAndComparison(string line, string name, string value, bool isEqual) {
        // Cases cover several rules. Quotes keep commas and are removed, and a backslash escapes a
        // quote or a backslash. A written \r\n becomes a real line break. A numeric [n] becomes
        // Index, while a bracket with other text stays part of the name.
        Parameter parameter = new Parameter(line, null);
        Assert.Equal(new object[] { name, value, isEqual }, new object[] { parameter.Name, parameter.Value, parameter.IsEqual });
        Assert.Equal(name == "Row" ? 2 : 0, parameter.Index);
    }
    [Fact]
    public void ParameterListsAndInvalidLines() {
        // ParseValue splits on commas outside quotes and trims each item, so ",," yields an empty
        // item and the trailing comma one more. Value keeps the raw text trimmed only at its ends.
        Parameter parameter = new Parameter(@" Row = a, 'b, c' ,, 'd\'' , ", null);
        Assert.Equal(new[] { "a", "b, c", "", "d'", "" }, parameter.ParseValue());
        Assert.Equal(@"a, 'b, c' ,, 'd\'' ,", parameter.Value);
        // "Name=John", with no leading space and no spaces around '=', is not a valid parameter
        // line, so IsValid is false and the constructor throws.
        Assert.False(Parameter.IsValid("Name=John"));
        Assert.Throws<ParserException>(() => new Parameter("Name=John", null));
    }
    static CommandCollection ParseFile(TestParameters testParameters, params string[] lines) {
        string fileName = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName, "T.ets");
        File.WriteAllLines(fileName, lines);
        // The third argument is the script folder, which reaches CompareScreenshotCommand as its
        // ScriptPath.
        return ScriptParser.Parse(ScriptParser.ReadScript(fileName), testParameters, "/scripts");
    }
    [Fact]
    public void ScriptFileBecomesItsCommands() {
        TestParameters parameters = new TestParameters();
        // Comment lines, blank lines and indented comments are skipped; the indented comment
        // between FillForm's parameters does not end that command.
        CommandCollection commands = ParseFile(parameters, "; a comment", "#Application Win", "#DropDB Old", "#DBToRestore Db",
            "#Precondition WinOnly", "", "*Action Save", "!FillForm", " Name = John", "  ; inside", " Age != 3", "*CompareScreenshot Main.png");
        Assert.Equal(new[] { typeof(ApplicationTestParameter), typeof(DropDBTestParameter), typeof(DBToRestoreTestParameter), typeof(PrecondiotionParameter),
            typeof(ActionCommand), typeof(FillFormCommand), typeof(CompareScreenshotCommand) }, commands.Cast<Command>().Select(c => c.GetType()));
        Assert.Equal(new[] { 2, 3, 4, 5, 7, 8, 12 }, commands.Cast<Command>().Select(c => c.StartPosition.LineNumber));
        Assert.True(commands[5].ExpectException);
        Assert.Equal(new[] { "Name", "Age" }, commands[5].Parameters.Cast<Parameter>().Select(p => p.Name));
        Assert.Equal(11, commands[5].EndPosition.LineNumber);
        Assert.Equal("/scripts", ((CompareScreenshotCommand)commands[6]).ScriptPath);
        // Each '#' line fills its TestParameters list and still appears among the returned
        // commands.
        Assert.Equal(new[] { "Win", "Old", "Db", "WinOnly" }, new[] { parameters.ApplicationNames[0], parameters.DatabasesToDrop[0], parameters.DatabasesToRestore[0], parameters.ApplicationParameters[0] });
    }
    [Theory]
    [InlineData("Unknown command: 'Frobnicate' (line 3 of 'T.ets')", "*Action Save", "", "*Frobnicate Now")]
    [InlineData("Invalid script line: 'Name=John' (line 3 of 'T.ets')", "*Action Save", " ; note", " Name=John")]
    public void ParserErrorsTellTheirLine(string message, params string[] lines) {
        Assert.Equal(message, Assert.Throws<ParserException>(() => ParseFile(new TestParameters(), lines)).Message);
    }
}
