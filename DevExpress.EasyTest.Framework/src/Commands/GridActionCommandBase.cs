using System.Collections.Generic;

namespace DevExpress.EasyTest.Framework.Commands {
	/// <summary>
	/// Runs an action on a table row. The leading parameter lines name the row, one "Caption =
	/// value" line per cell; the lines after them name the action:
	///   *ProcessRecord Contacts
	///    Name = John
	///    Action = Edit
	/// Without cell lines the row index is -1 and the action is for the table itself. The action
	/// goes to the cell of the last named column.
	/// </summary>
	public abstract class GridActionCommandBase : ExceptionableCommand {
		protected abstract void Act(string actionName, int rowIndex, IGridColumn column, ITestControl table);
		/// <summary>
		/// Parameters.Count less this is the index of the last cell line: 2 when an Action line
		/// follows the cells, 1 when the cells are the last lines.
		/// </summary>
		protected virtual int GetParamCountModifier(Parameter actionParam) {
			return actionParam != null ? 2 : 1;
		}
		public virtual void ProcessRecord(ICommandAdapter adapter, string tableName, string actionName, string[] columnCaptions, string[] cellValues) {
			ITestControl table = adapter.CreateTestControl(TestControlType.Table, tableName);
			int rowIndex = -1;
			IGridColumn column = null;
			if(columnCaptions.Length > 0) {
				GridControlHelper gridHelper = new GridControlHelper(table);
				List<IGridColumn> columns = gridHelper.GetColumnIndexes(columnCaptions, true);
				string[,] cachedValues = null;
				rowIndex = gridHelper.SearchRowIndex(columns, cellValues, table.GetInterface<IGridBase>().GetRowCount(), ref cachedValues);
				if(rowIndex == -1)
					throw new AdapterOperationException(string.Format("The specified row was not found in the table:\n'{0}'\nChecked rows:\n{1}", string.Join("', '", cellValues), GridControlHelper.GetFormatTableValues(cachedValues)));
				column = columns[columns.Count - 1];
			}
			CheckControlEnabled(table);
			Act(actionName, rowIndex, column, table);
			table.Dispose();
		}
		protected override void InternalExecute(ICommandAdapter adapter) {
			Parameter actionParam = Parameters["Action"];
			int cellCount = Parameters.Count - GetParamCountModifier(actionParam) + 1;
			string[] columnCaptions = new string[cellCount];
			string[] cellValues = new string[cellCount];
			for(int i = 0; i < cellCount; i++) {
				columnCaptions[i] = Parameters[i].Name;
				cellValues[i] = Parameters[i].Value;
			}
			ProcessRecord(adapter, Parameters.MainParameter.Value, actionParam != null ? actionParam.Value : null, columnCaptions, cellValues);
		}
	}
}
