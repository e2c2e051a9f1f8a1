/*
 * Clears all row selection in the table named by the required main parameter, failing first if the
 * table is disabled, and disposes the control in every case.
 */
namespace DevExpress.EasyTest.Framework.Commands {
	public class ClearSelectionCommand : Command {
		protected override void InternalExecute(ICommandAdapter adapter) {
			ITestControl control = adapter.CreateTestControl(TestControlType.Table, Parameters.MainParameter.Value);
			try {
				CheckControlEnabled(control);
				control.GetInterface<IGridRowsSelection>().ClearSelection();
			} finally {
				control.Dispose();
			}
		}
		public ClearSelectionCommand() {
			HasMainParameter = true;
		}
	}
}
