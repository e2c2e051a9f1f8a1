/*
 * Runs ProcessRecordCommand and ExecuteTableActionCommand against a fake two-row Contacts grid
 * that implements the adapter and grid interfaces itself. Each command is parsed from script lines
 * through ScriptParsingTests.Script and then executed with the fake as its adapter. The fake
 * stores a text form of the last grid or table action it received in Done, which the tests
 * compare.
 */
using System;
using System.Collections.Generic;
using DevExpress.EasyTest.Framework;
using DevExpress.EasyTest.Framework.Commands;
using Xunit;

public class TableActionTests {
    class Column : IGridColumn {
        public string Caption { get; set; }
        public bool Visible { get { return true; } }
    }
    /// <summary>
    /// CreateTestControl returns this for any type and name, so the command reaches the table
    /// without a separate control object.
    /// </summary>
    class Table : ITestControl, ICommandAdapter, IGridBase, IGridAct, IGridControlAct, IControlExtendableAct {
        IGridColumn[] columns = { new Column { Caption = "Name" }, new Column { Caption = "Age" } };
        string[,] cells = { { "Ann", "30" }, { "John", "25" } };
        public string Done;
        public string Name { get { return "Contacts"; } }
        public ITestControl CreateTestControl(string controlType, string name) { return this; }
        public bool IsControlExist(string controlType, string name) { return true; }
        public IEnumerable<IGridColumn> Columns { get { return columns; } }
        public int GetRowCount() { return 2; }
        /// <summary>
        /// A cell is found by the column object's position in columns, so only the two column
        /// instances declared here resolve.
        /// </summary>
        public string GetCellValue(int rowIndex, IGridColumn column) { return cells[rowIndex, Array.IndexOf(columns, column)]; }
        public void GridAct(string actionName, int rowIndex, IGridColumn column) { Done = actionName + " " + rowIndex + " " + column.Caption; }
        /// <summary>
        /// Done joins the action name, row index and column caption, then the values joined by '|';
        /// for example, "SetAge 1 Name 26|x".
        /// </summary>
        public void GridActEx(string actionName, int rowIndex, IGridColumn column, string[] values) { GridAct(actionName, rowIndex, column); Done += " " + string.Join("|", values); }
        public void ActEx(string actionName, string[] values) { Done = actionName + " table " + string.Join("|", values); }
        public void Dispose() { }
    }
    [Theory]
    [InlineData("ProcessRecord", "Edit 1 Name", " Name = John", " Action = Edit")]
    [InlineData("ProcessRecord", " 1 Age", " Name = John", " Age = 25")]
    [InlineData("ExecuteTableAction", "SetAge 1 Name 26|x", " Name = John", " SetAge = 26, x")]
    [InlineData("ExecuteTableAction", "SelectAll table True", " SelectAll = True")]
    public void ActionGoesToTheNamedRow(string kind, string done, params string[] lines) {
        // The expected Done strings show, for each case, which action name, row index and column
        // the command picked. With no row lines, ExecuteTableAction acts on the whole table
        // through ActEx.
        Command command = kind == "ProcessRecord" ? (Command)new ProcessRecordCommand() : new ExecuteTableActionCommand();
        List<string> script = new List<string>(lines);
        script.Insert(0, "*" + kind + " Contacts");
        command.ParseCommand(ScriptParsingTests.Script(null, script.ToArray()));
        Table table = new Table();
        command.Execute(table);
        Assert.Equal(done, table.Done);
    }
    [Fact]
    public void MissingRowFailsTheCommand() {
        ProcessRecordCommand command = new ProcessRecordCommand();
        command.ParseCommand(ScriptParsingTests.Script(null, "*ProcessRecord Contacts", " Name = Bob", " Action = Edit"));
        CommandException e = Assert.Throws<CommandException>(() => command.Execute(new Table()));
        // The message names the missing key and each checked row's Name value; newlines are
        // normalized so the comparison does not depend on the platform's line ending.
        Assert.StartsWith("The specified row was not found in the table:\n'Bob'\nChecked rows:\n'Ann'\n'John'", e.Message.Replace(Environment.NewLine, "\n"));
    }
}
