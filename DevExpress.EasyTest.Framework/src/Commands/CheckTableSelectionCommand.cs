/*
 * Checks that each row given by a Row parameter is selected when compared with IsEqual and not
 * selected otherwise.
 */
using System.Collections.Generic;

namespace DevExpress.EasyTest.Framework.Commands {
	public class CheckTableSelectionCommand : BaseTableCommand {
		protected override void ProcessRow(int rowNumber, Parameter parameter, List<IGridColumn> columnIndexes, string[] cellValues, string searchTrace) {
			// The base call throws for an unmatched row, so IsRowSelected below only sees a found
			// index.
			base.ProcessRow(rowNumber, parameter, columnIndexes, cellValues, searchTrace);
			IGridRowsSelection gridRowsSelection = table.GetInterface<IGridRowsSelection>();
			bool isRowSelected = gridRowsSelection.IsRowSelected(rowNumber);
			if(!isRowSelected && parameter.IsEqual)
				throw new TestException(string.Format("The row [{0}] is not selected", parameter.Value));
			if(isRowSelected && !parameter.IsEqual)
				throw new TestException(string.Format("The row [{0}] is selected", parameter.Value));
		}
	}
}
