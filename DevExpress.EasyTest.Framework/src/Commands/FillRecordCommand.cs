/*
 * Writes values into grid cells through in-place editors. InternalExecute first checks the
 * parameter order and, when IdentityColumns and IdentityRow are given, finds the target row. It
 * then resolves the Columns to fill and sets each cell's text between BeginEdit and EndEdit.
 * Subclasses change only how editing begins and ends, and EndEdit runs even when filling throws.
 */
using System.Collections.Generic;

namespace DevExpress.EasyTest.Framework.Commands {
	public class FillRecordCommand : ExceptionableCommand {
		public FillRecordCommand() : base() {
			HasMainParameter = true;
			PrefixTypes = PrefixType.ExceptionalCommand;
		}
		void CheckParameterNames() {
			// Two layouts are accepted, checked by position: IdentityColumns, IdentityRow,
			// Columns, Values; or Columns, Values.
			if(Parameters[0].Name == "IdentityColumns") {
				if(Parameters[1].Name != "IdentityRow")
					throw new CommandException(string.Format("Incorrect parameter name: {0}, expected: {1}", Parameters[1].Name, "IdentityRow"), Parameters[1].PositionInScript);
				if(Parameters[2].Name == "Columns") {
					if(Parameters[3].Name != "Values")
						throw new CommandException(string.Format("Incorrect parameter name: {0}, expected: {1}", Parameters[3].Name, "Values"), Parameters[3].PositionInScript);
				} else
					throw new CommandException(string.Format("Incorrect parameter name: {0}, expected: {1}", Parameters[2].Name, "Columns"), Parameters[2].PositionInScript);
			} else if(Parameters[0].Name == "Columns") {
				if(Parameters[1].Name != "Values")
					throw new CommandException(string.Format("Incorrect parameter name: {0}, expected: {1}", Parameters[1].Name, "Values"), Parameters[1].PositionInScript);
			} else
				throw new CommandException(string.Format("Incorrect parameter name: {0}, expected: {1}", Parameters[0].Name, "IdentityColumns or Columns"), Parameters[0].PositionInScript);
		}
		protected virtual void BeginEdit(IGridCellControlCreation cellControlCreation, int rowIndex) {
			cellControlCreation.BeginEdit(rowIndex);
		}
		protected virtual void EndEdit(IGridCellControlCreation cellControlCreation) {
		}
		protected override void InternalExecute(ICommandAdapter adapter) {
			CheckParameterNames();
			ITestControl tableControl = adapter.CreateTestControl(TestControlType.Table, Parameters.MainParameter.Value);
			try {
				GridControlHelper gridHelper = new GridControlHelper(tableControl);
				// Returns an empty list when IdentityColumns is absent; only visible columns are
				// accepted.
				List<IGridColumn> identityColumnIndexes = gridHelper.GetColumnIndexes(Parameters["IdentityColumns"], true);
				int rowCount = tableControl.FindInterface<IGridBase>().GetRowCount();
				string[,] cachedValues = null;
				Parameter identityRowParameter = Parameters["IdentityRow"];
				// Stays -1 when no IdentityRow is given, and -1 is then passed to BeginEdit and
				// CreateCellControl.
				int identityRowIndex = -1;
				if(identityRowParameter != null) {
					identityRowIndex = gridHelper.SearchRowIndex(identityColumnIndexes, identityRowParameter.ParseValue(), rowCount, ref cachedValues);
					if(identityRowIndex == -1)
						throw new TestException(string.Format("The specified identity row was not found in the table:\n{0}\nChecked rows:\n{1}", identityRowParameter.Value, GridControlHelper.GetFormatTableValues(cachedValues)));
				}
				List<IGridColumn> columnIndexes = gridHelper.GetColumnIndexes(Parameters["Columns"], true);
				string[] values = Parameters["Values"].ParseValue();
				if(columnIndexes.Count != values.Length) {
					throw new TestException(string.Format("The number of columns isn't equal to the number of values. Values: \"{0}\".", Parameters["Values"].Value));
				}
				// valueIndex walks Values in step with columnIndexes, which the check above keeps the same
				// length.
				int valueIndex = 0;
				BeginEdit(tableControl.GetInterface<IGridCellControlCreation>(), identityRowIndex);
				try {
					ITestControl cellControl;
					foreach(IGridColumn column in columnIndexes) {
						cellControl = tableControl.GetInterface<IGridCellControlCreation>().CreateCellControl(identityRowIndex, column);
						if(cellControl == null) {
							throw new AdapterOperationException(string.Format("Cannot create inplace editors for the '{0}' column", column.Caption));
						}
						CheckControlEnabled(cellControl);
						// Each editor gets the value at the same position, e.g. Columns 'Name,
						// Age' with Values 'Ann, 30' writes Ann and then 30.
						cellControl.GetInterface<IControlText>().Text = values[valueIndex];
						valueIndex++;
						// Reaching here with ExpectException set means writing the first cell
						// raised nothing, so the command fails with
						// ExpectedExceptionCommandException without filling further columns.
						if(ExpectException) {
							throw new ExpectedExceptionCommandException(StartPosition);
						}
					}
				} finally {
					EndEdit(tableControl.GetInterface<IGridCellControlCreation>());
				}
			} finally {
				tableControl.Dispose();
			}
		}
	}
}
