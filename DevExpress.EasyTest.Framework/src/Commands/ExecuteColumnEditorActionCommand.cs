/*
 * Runs a named action on a column's in-place editor. ParseCommand requires both Column and Action,
 * then InternalExecute resolves the column among visible columns only, creates its editor and
 * passes the Action text to it.
 */
using System;

namespace DevExpress.EasyTest.Framework.Commands {
	public class ExecuteColumnEditorActionCommand : ExceptionableCommand {
		public override void ParseCommand(CommandCreationParam commandCreationParam) {
			base.ParseCommand(commandCreationParam);
			if(Parameters["Column"] == null)
				throw new ParserException("The 'Column' parameter is undefined.", StartPosition);
			if(Parameters["Action"] == null)
				throw new ParserException("The 'Action' parameter is undefined.", StartPosition);
		}
		protected override void InternalExecute(ICommandAdapter adapter) {
			string tableName = Parameters.MainParameter.Value;
			ITestControl table = adapter.CreateTestControl(TestControlType.Table, tableName);
			try {
				GridControlHelper gridHelper = new GridControlHelper(table);
				// Unknown or hidden captions throw inside GetColumnIndexes, so index 0 is present
				// whenever this line returns.
				IGridColumn gridColumn = gridHelper.GetColumnIndexes(new string[] { Parameters["Column"].Value }, true)[0];
				// Row -1 is passed here instead of a data row index.
				ITestControl columnControl = table.GetInterface<IGridCellControlCreation>().CreateCellControl(-1, gridColumn);
				if(columnControl == null) {
					throw new AdapterOperationException(string.Format("Cannot create inplace editors for the '{0}' column", gridColumn));
				}
				try {
					CheckControlEnabled(columnControl);
					if(columnControl != null) {
						columnControl.GetInterface<IControlAct>().Act(Parameters["Action"].Value);
					}
				} finally {
					// The editor is disposed before the table, which the outer finally releases.
					columnControl.Dispose();
				}
			} finally {
				table.Dispose();
			}
		}
	}
}
