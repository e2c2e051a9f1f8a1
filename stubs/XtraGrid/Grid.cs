// Stand-in for DevExpress.XtraGrid: the grid control (a real Windows Forms control), its grid view with columns and
// the focused column, and GridColumn with its options.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid {
	public class GridControl : Control {
		public GridControl(GridView mainView) {
			mainView.GridControl = this;
		}
	}
}
namespace DevExpress.XtraGrid.Columns {
	public class OptionsColumn {
		public bool ShowInCustomizationForm { get; set; } = true;
	}
	public class GridColumn {
		public string Caption { get; set; }
		public bool Visible { get; set; } = true;
		public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
	}
}
namespace DevExpress.XtraGrid.Views.Grid {
	public class GridView {
		public GridControl GridControl { get; internal set; }
		public List<GridColumn> Columns { get; } = new List<GridColumn>();
		public GridColumn FocusedColumn { get; set; }
		public event CancelEventHandler ShowingEditor;
		/// <summary>Opens the focused cell's editor unless a ShowingEditor handler cancels.</summary>
		public bool ShowEditor() {
			CancelEventArgs args = new CancelEventArgs();
			if(ShowingEditor != null) ShowingEditor(this, args);
			return !args.Cancel;
		}
		public void BeginUpdate() { GridControl.SuspendLayout(); }
		public void EndUpdate() { GridControl.ResumeLayout(); }
	}
}
