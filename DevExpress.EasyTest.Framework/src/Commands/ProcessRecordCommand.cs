/*
 * Performs a named grid action on a row and column through IGridAct; the main parameter is
 * required.
 */
namespace DevExpress.EasyTest.Framework.Commands {
	public class ProcessRecordCommand : GridActionCommandBase {
		protected override void Act(string actionName, int rowIndex, IGridColumn actionColumn, ITestControl testTable) {
			testTable.GetInterface<IGridAct>().GridAct(actionName, rowIndex, actionColumn);
		}
		public ProcessRecordCommand() {
			HasMainParameter = true;
		}
	}
}
