/*
 * Resolves column captions to grid columns and matches expected cell values against rows. The grid
 * interface, its columns and the row count are fetched once and then kept. Matching fills a
 * caller-owned string[,] cache, with one row per table row and one column per expected value.
 * GetFormatTableValues later turns that cache into a trace of the rows that were checked.
 */
using System;
using System.Collections.Generic;
using DevExpress.EasyTest.Framework;

namespace DevExpress.EasyTest.Framework.Commands {
	public class GridControlHelper {
		private ITestControl table;
		private IEnumerable<IGridColumn> columns;
		private IGridBase gridBase;
		/// <summary>
		/// -1 means not yet read; a grid that reports -1 is queried again on each use.
		/// </summary>
		private int tableRowCountCore = -1;
		public GridControlHelper(ITestControl table) {
			this.table = table;
		}
		#region Private properties
		private IEnumerable<IGridColumn> Columns {
			get {
				if(columns == null) {
					columns = GetIGridBase.Columns;
				}
				return columns;
			}
		}
		private IGridBase GetIGridBase {
			get {
				if(gridBase == null) {
					gridBase = table.GetInterface<IGridBase>();
				}
				return gridBase;
			}
		}
		private int RowCount {
			get {
				if(tableRowCountCore == -1)
					tableRowCountCore = GetIGridBase.GetRowCount();
				return tableRowCountCore;
			}
		}
		#endregion Private properties
		#region Private methods
		/// <summary>
		/// When captions repeat, the first column with that caption wins.
		/// </summary>
		private IDictionary<string, IGridColumn> GetColumnsDictionary() {
			Dictionary<string, IGridColumn> colDictionary = new Dictionary<string, IGridColumn>();
			foreach(IGridColumn column in Columns)
				if(!colDictionary.ContainsKey(column.Caption))
					colDictionary.Add(column.Caption, column);
			return colDictionary;
		}
		/// <summary>
		/// Builds the cache only when it is null, so an existing cache is kept as is. For an empty
		/// table it stores a one-cell "Empty table" marker and returns false, so no row is
		/// compared.
		/// </summary>
		private static bool CreateValuesCache(int rowCount, int columnCount, ref string[,] cachedValues) {
			if(cachedValues == null) {
				if(rowCount <= 0 || columnCount <= 0) {
					cachedValues = new string[1, 1] { { "Empty table" } };
					return false;
				}
				cachedValues = new string[rowCount, columnCount];
			}
			return true;
		}
		#endregion Private methods
		#region Methods that are intended for internal use
		public List<IGridColumn> GetColumnIndexes(Parameter columnsParam, bool CheckOnlyVisibleColumns) {
			if(columnsParam != null)
				return GetColumnIndexes(columnsParam.ParseValue(), CheckOnlyVisibleColumns);
			return new List<IGridColumn>();
		}
		public List<IGridColumn> GetColumnIndexes(string[] columnNames, bool CheckOnlyVisibleColumns) {
			List<IGridColumn> columnIndexes = new List<IGridColumn>();
			IDictionary<string, IGridColumn> colDictionary = GetColumnsDictionary();
			// An empty name list on a table with no columns yields an empty list instead.
			if(colDictionary.Count == 0 && columnNames.Length > 0)
				throw new AdapterOperationException("There are no columns in the table.");
			IGridColumn gridColumn;
			foreach(string caption in columnNames) {
				gridColumn = null;
				if(colDictionary.TryGetValue(caption, out gridColumn)) {
					// The result keeps the order of the given captions; with the visible-only flag
					// a hidden column counts as not found.
					if(!CheckOnlyVisibleColumns) {
						columnIndexes.Add(gridColumn);
					} else if(gridColumn.Visible) {
						columnIndexes.Add(gridColumn);
					} else {
						gridColumn = null;
					}
				}
				if(gridColumn == null)
					throw new AdapterOperationException(string.Format("The specified '{0}' column was not found in the table", caption));
			}
			return columnIndexes;
		}
		public bool IsSuitableRow(List<IGridColumn> columnIndexes, string[] cellValues, int rowNumber, ref string[,] cachedValues) {
			bool suitable = CreateValuesCache(RowCount, cellValues.Length, ref cachedValues);
			if(suitable) {
				for(int i = 0; i < columnIndexes.Count; i++) {
					string actualValue = null;
					if(cachedValues[rowNumber, i] != null) {
						actualValue = cachedValues[rowNumber, i];
					} else {
						actualValue = GetIGridBase.GetCellValue(rowNumber, columnIndexes[i]);
						cachedValues[rowNumber, i] = actualValue;
					}
					// An expected empty string also matches a null, empty or '' cell.
					bool isEmptyStr = cellValues[i] == string.Empty &&(string.IsNullOrEmpty(actualValue) || actualValue == "''");
					if(!isEmptyStr && !MultiLineComparisionHelper.MultiCodingStringComparer(cellValues[i], actualValue)) {
						// On a mismatch the rest of the row is read into the cache so the trace
						// shows it whole: expecting A, B, C against A, X, Z compares A and X, then
						// reads Z and returns false.
						for(int j = i + 1; j < columnIndexes.Count; j++) {
							actualValue = GetIGridBase.GetCellValue(rowNumber, columnIndexes[j]);
							cachedValues[rowNumber, j] = actualValue;
						}
						suitable = false;
						break;
					}
				}
			}
			return suitable;
		}
		public int SearchRowIndex(List<IGridColumn> columnIndexes, string[] cellValues, int rowCount, ref string[,] cachedValues) {
			// Returns the first matching row from the top, or -1 when none matches or the table is
			// empty.
			if(CreateValuesCache(rowCount, cellValues.Length, ref cachedValues)) {
				for(int row = 0; row < rowCount; row++) {
					if(IsSuitableRow(columnIndexes, cellValues, row, ref cachedValues)) {
						return row;
					}
				}
			}
			return -1;
		}
		public static string GetFormatTableValues(string[,] tableValues) {
			// Each row becomes quoted values joined by comma and space, with rows separated by
			// newlines and none after the last; a 2x2 cache holding A, B and two unread cells
			// gives 'A', 'B' and then '', ''.
			int rowCount = tableValues.GetUpperBound(0) + 1;
			int columnCount = tableValues.GetUpperBound(1) + 1;
			string result = string.Empty;
			string[] rowValues = new string[columnCount];
			for(int i = 0; i < rowCount; i++) {
				int j;
				for(j = 0; j < columnCount; j++) {
					rowValues[j] = tableValues[i, j];
				}
				result += "'" + string.Join("', '", rowValues) + "'" + (i == rowCount - 1 ? "" : Environment.NewLine);
			}
			return result;
		}
		#endregion Methods that are intended for internal use
	}
}
