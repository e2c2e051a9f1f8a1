// Stand-in for DevExpress.ExpressApp.Win.Editors: GridListEditor, the list editor showing a grid with one column
// per visible member of the list view's model, and its XafGridColumn.
using System.Linq;
using DevExpress.ExpressApp.Model;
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
	public class GridListEditor : DevExpress.ExpressApp.Editors.ListEditor {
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
		public string FindColumnPropertyName(GridColumn column) {
			XafGridColumn xafColumn = column as XafGridColumn;
			return xafColumn == null ? null : xafColumn.PropertyName;
		}
	}
}
