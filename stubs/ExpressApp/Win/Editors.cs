// Stand-in for DevExpress.ExpressApp.Win.Editors: GridListEditor, the list editor showing a grid with one column
// per visible member of the list view's model, and its XafGridColumn.
using System;
using DevExpress.ExpressApp.Editors;
using DevExpress.ExpressApp.Model;
using DevExpress.Persistent.Base;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.ExpressApp.Win.Editors {
	public class XafGridColumn : GridColumn {
		public XafGridColumn(IModelColumn model) {
			PropertyName = model.PropertyName;
			Caption = model.Caption;
		}
		public string PropertyName { get; }
	}
	public class GridListEditor : DevExpress.ExpressApp.Editors.ListEditor, ISupportConditionalFormatting {
		public GridListEditor(IModelListView model) : base(model) { }
		public GridControl Grid { get; private set; }
		public GridView GridView { get; private set; }
		public override object CreateControls() {
			if(Grid == null) {
				GridView = new GridView();
				Grid = new GridControl(GridView);
				foreach(IModelColumn column in Model.Columns) GridView.Columns.Add(new XafGridColumn(column));
				Control = Grid;
			}
			return Control;
		}
		public event EventHandler<ObjectConditionalFormattingEventArgs> ObjectConditionalFormatting;
		/// <summary>The colours the grid draws a row object in (propertyName empty) or one of its cells in; null when none are given.</summary>
		public ColorSet GetAppearance(object obj, string propertyName) {
			ObjectConditionalFormattingEventArgs args = new ObjectConditionalFormattingEventArgs(obj, propertyName);
			if(ObjectConditionalFormatting != null) ObjectConditionalFormatting(this, args);
			return args.ColorSet;
		}
		public string FindColumnPropertyName(GridColumn column) {
			XafGridColumn xafColumn = column as XafGridColumn;
			return xafColumn == null ? null : xafColumn.PropertyName;
		}
	}
}
