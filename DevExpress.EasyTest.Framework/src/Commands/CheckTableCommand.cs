/*
 * Verifies table contents: each Row parameter compared with IsEqual must be found and any other
 * Row parameter must not be, while OnExecuting first checks that the table's emptiness fits what
 * the parameters imply.
 */
using System;
using System.Collections.Generic;

namespace DevExpress.EasyTest.Framework.Commands {
	public class CheckTableCommand : BaseTableCommand {
		protected override void ProcessRow(int rowNumber, Parameter parameter, List<IGridColumn> columnIndexes, string[] cellValues, string searchTrace) {
			if(parameter.IsEqual) {
				if(rowNumber == -1)
					throw new TestException(string.Format("The specified row was not found in the table:\n{0}\nChecked rows:\n{1}", parameter.Value, searchTrace.TrimEnd('\n')));
			} else {
				if(rowNumber != -1)
					throw new TestException(string.Format("The specified row was found in the table:\n{0}", parameter.Value));
			}
		}
		protected override void OnExecuting() {
			int rowCount = table.GetInterface<IGridBase>().GetRowCount();
			bool forced = false;
			bool isRowParameter = false;
			foreach(Parameter parameter in Parameters) {
				if(parameter.Name == "Row")
					isRowParameter = true;
				if(parameter.Name == "Row" && parameter.IsEqual) {
					forced = true;
					break;
				}
			}
			// Since forced implies a Row parameter, this holds whenever no parameter is named
			// exactly Row, or there are none, and the table must then have no rows; Row[n] names
			// do not count here.
			if(!forced && !isRowParameter || Parameters.Count == 0) {
				if(rowCount > 0)
					throw new TestException("The table is not empty");
			}
			if(forced && rowCount <= 0)
				throw new TestException("The table is empty");
		}
	}
}
