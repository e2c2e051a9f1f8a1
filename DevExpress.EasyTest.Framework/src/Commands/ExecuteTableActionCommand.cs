/*
 * Runs an extended action whose name and arguments both come from the last script parameter: its
 * name replaces the action name and its parsed values are passed as arguments.
 */
namespace DevExpress.EasyTest.Framework.Commands {
	public class ExecuteTableActionCommand : GridActionCommandBase {
		protected override void Act(string actionName, int rowIndex, IGridColumn actionColumn, ITestControl testTable) {
			Parameter ExArgs = Parameters[Parameters.Count - 1];
			actionName = ExArgs.Name;
			// Row -1 sends the action to the whole table; any other index targets that row and
			// column.
			if(rowIndex == -1) {
				testTable.GetInterface<IControlExtendableAct>().ActEx(actionName, ExArgs.ParseValue());
			} else {
				testTable.GetInterface<IGridControlAct>().GridActEx(actionName, rowIndex, actionColumn, ExArgs.ParseValue());
			}
		}
		public override void ProcessRecord(ICommandAdapter adapter, string tableName, string actionName, string[] columnCaptions, string[] cellValues) {
			Parameter ExArgs = Parameters[Parameters.Count - 1];
			actionName = ExArgs.Name;
			base.ProcessRecord(adapter, tableName, actionName, columnCaptions, cellValues);
		}
		protected override int GetParamCountModifier(Parameter actionParam) {
			return 2;
		}
	}
}
