/*
 * Drives the table commands. InternalExecute opens the table named by the main parameter, or the
 * default table when that parameter is absent. It resolves the Columns parameter to grid columns,
 * then for each Row or Row[n] parameter finds the matching row and hands the result to ProcessRow.
 * Subclasses hook in through three methods: OnExecuting runs after the grid helper exists but
 * before any row is read, ProcessRow receives -1 for an unmatched row, and FreeResources runs in
 * the finally block along with the table's disposal. One cell cache is shared by all row
 * parameters, so cells already read are reused by later rows' searches.
 */
using System;
using System.Collections.Generic;

namespace DevExpress.EasyTest.Framework.Commands {
	public class BaseTableCommand : Command {
		protected GridControlHelper gridHelper;
		protected ICommandAdapter adapter;
		protected ITestControl table;
		/// <summary>
		/// Defaults to false; the CheckOnlyVisibleColumns script parameter, when given, overrides
		/// it before columns are resolved.
		/// </summary>
		bool checkOnlyVisibleColumns;
		public BaseTableCommand() {
			HasMainParameter = true;
			checkOnlyVisibleColumns = false;
		}
		public bool CheckOnlyVisibleColumns {
			get { return checkOnlyVisibleColumns; }
			set { checkOnlyVisibleColumns = value; }
		}
		#region Private methods
		/// <summary>
		/// Columns may be left out only when the table has no rows, since there is then nothing to
		/// match against.
		/// </summary>
		void CheckColumns() {
			if(Parameters["Columns"] == null && table.GetInterface<IGridBase>().GetRowCount() > 0)
				throw new ParserException("The 'Columns' parameter isn't specified");
		}
		void SetCheckOnlyVisibleColumnsProperty() {
			if(Parameters["CheckOnlyVisibleColumns"] != null) {
				// Only the first parsed value is used; Boolean.Parse accepts True or False in any
				// case, and anything else becomes a ParserException.
				string[] value = Parameters["CheckOnlyVisibleColumns"].ParseValue();
				try {
					CheckOnlyVisibleColumns = Boolean.Parse(value[0]);
				} catch {
					throw new ParserException("The 'CheckOnlyVisibleColumns' parameter's value must be Boolean");
				}
			}
		}
		#endregion
		#region Methods that are intended to be overridden
		protected virtual void OnExecuting() {
		}
		protected virtual void FreeResources() {
		}
		/// <summary>
		/// Default handling: an unmatched row (-1) fails with the expected values and the trace of
		/// rows that were checked.
		/// </summary>
		protected virtual void ProcessRow(int rowNumber, Parameter parameter, List<IGridColumn> columnIndexes, string[] cellValues, string tableValues) {
			if(rowNumber == -1)
				throw new AdapterOperationException(string.Format("The specified row was not found in the table:\n{0}\nChecked rows:\n{1}", parameter.Value, tableValues.TrimEnd('\n')));
		}
		#endregion Methods that are intended to be overridden
		protected bool IsParameterNameValid(string name) {
			switch(name) {
				case "Columns":
				case "CheckOnlyVisibleColumns":
					return true;
				default:
					return IsRowParameter(name);
			}
		}
		/// <summary>
		/// Plain Row and names beginning Row[ both count as row parameters; whether a fixed row is
		/// addressed is decided by IsArray in InternalExecute.
		/// </summary>
		protected bool IsRowParameter(string name) {
			if(name.StartsWith("Row[") || name == "Row")
				return true;
			return false;
		}
		protected void CheckTableExists(ICommandAdapter adapter, string tableName) {
			if(!adapter.IsControlExist(TestControlType.Table, tableName)) {
				// An empty name means no main parameter was given, so the message refers to the
				// default table.
				if(tableName == string.Empty)
					throw new TestException("Cannot find the default table");
				else
					throw new TestException(string.Format("Cannot find the {0} table", tableName));
			}
		}
		void CheckParameterValid(Parameter parameter) {
			if(!IsParameterNameValid(parameter.Name)) {
				throw new CommandException(string.Format("The '{0}' parameter name in the CheckTableCommand isn't recognized", parameter.Name), parameter.PositionInScript);
			}
		}
		protected override void InternalExecute(ICommandAdapter adapter) {
			string tableName = Parameters.MainParameter != null ? Parameters.MainParameter.Value : string.Empty;
			CheckTableExists(adapter, tableName);
			table = adapter.CreateTestControl(TestControlType.Table, tableName);
			try {
				gridHelper = new GridControlHelper(table);
				OnExecuting();
				int rowCount = table.GetInterface<IGridBase>().GetRowCount();
				// A count of -1 stops the command here, while a count of 0 goes on to the column
				// and row checks.
				if(rowCount == -1)
					throw new TestException("The table is empty");
				SetCheckOnlyVisibleColumnsProperty();
				CheckColumns();
				List<IGridColumn> columns = gridHelper.GetColumnIndexes(Parameters["Columns"], CheckOnlyVisibleColumns);
				// Filled lazily by the helper, sized by the row count and the number of values,
				// and stays null until the first row parameter is checked.
				string[,] cachedValues = null;
				for(int i = 0; i < Parameters.Count; i++) {
					CheckParameterValid(Parameters[i]);
					if(IsRowParameter(Parameters[i].Name)) {
						string[] values = Parameters[i].ParseValue();
						string valuesStr = "'" + string.Join("', '", values) + "'";
						int rowIndex = -1;
						if(Parameters[i].IsArray) {
							// Index is taken as one-based: Index 1 checks row 0, and with 5 rows
							// Index 6 or Index 0 is rejected.
							rowIndex = Parameters[i].Index - 1;
							if(rowIndex > rowCount - 1 || rowIndex < 0)
								throw new TestException(string.Format("The \"{0}\" row was not found in the table", valuesStr));
						}
						if(columns.Count != values.Length) {
							throw new TestException(string.Format("The number of columns is not equal to the number of values in the row: \"{0}\"", Parameters[i].Value));
						}
						int successfulCheckRowNumber = -1;
						// Without a fixed index the first matching row from the top is used; with
						// one, only that row is compared.
						if(rowIndex == -1) {
							successfulCheckRowNumber = gridHelper.SearchRowIndex(columns, values, rowCount, ref cachedValues);
						} else if(gridHelper.IsSuitableRow(columns, values, rowIndex, ref cachedValues))
							successfulCheckRowNumber = rowIndex;
						// Formatted after every row parameter so ProcessRow can show all cells
						// read so far.
						string formattedTableValues = GridControlHelper.GetFormatTableValues(cachedValues);
						ProcessRow(successfulCheckRowNumber, Parameters[i], columns, values, formattedTableValues);
					}
				}
			} finally {
				// Runs even when a table or row check throws.
				FreeResources();
				table.Dispose();
			}
		}
	}
}
