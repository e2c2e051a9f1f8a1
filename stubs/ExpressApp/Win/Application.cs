// Stand-in for DevExpress.ExpressApp.Win: the Windows Forms application, whose list views get a GridListEditor and
// whose detail views get a WinLayoutManager, and DevExpress.ExpressApp.Win.SystemModule's SystemWindowsFormsModule.
using DevExpress.ExpressApp.Editors;
using DevExpress.ExpressApp.Layout;
using DevExpress.ExpressApp.Model;
using DevExpress.ExpressApp.Win.Editors;
using DevExpress.ExpressApp.Win.Layout;

namespace DevExpress.ExpressApp.Win {
	public class WinApplication : XafApplication {
		public WinApplication() {
			// A shown view's control gets its window handle, as it does on a form.
			ViewShown += (s, e) => {
				System.Windows.Forms.Control control = e.TargetFrame.View.Control as System.Windows.Forms.Control;
				if(control != null) control.CreateControl();
			};
		}
		/// <summary>The grid, unless the model names another editor.</summary>
		protected internal override ListEditor CreateListEditor(IModelListView model) {
			return model.EditorType == null ? new GridListEditor(model) : base.CreateListEditor(model);
		}
		protected internal override LayoutManager CreateLayoutManager() {
			return new WinLayoutManager();
		}
	}
}
namespace DevExpress.ExpressApp.Win.SystemModule {
	public class SystemWindowsFormsModule : ModuleBase {
		public SystemWindowsFormsModule() { RequiredModuleTypes.Add(typeof(ExpressApp.SystemModule.SystemModule)); }
	}
}
