/*
 * Selects every row matched by a Row parameter, after the base check has thrown for any row that
 * was not found.
 */
using System.Collections.Generic;

namespace DevExpress.EasyTest.Framework.Commands {
	public class SelectRecordsCommand : BaseTableCommand {
		protected override void ProcessRow(int rowNumber, Parameter parameter, List<IGridColumn> columnIndexes, string[] cellValues, string searchTrace) {
			base.ProcessRow(rowNumber, parameter, columnIndexes, cellValues, searchTrace);
			table.GetInterface<IGridRowsSelection>().SelectRow(rowNumber);
		}
		public SelectRecordsCommand() {
			HasMainParameter = true;
		}
	}
}
