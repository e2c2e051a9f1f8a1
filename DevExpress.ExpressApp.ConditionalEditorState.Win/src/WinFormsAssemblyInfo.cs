using System;
namespace DevExpress.ExpressApp.Utils {
	internal class Consts {
		public const string FileVersion = "10.1.8.0";
	}
}
namespace DevExpress.ExpressApp.ConditionalEditorState.Win {
	public class EditorStateCustomizationListViewController : EditorStateCustomizationListViewControllerBase {
		protected override void UpdateControllerActivity(DevExpress.ExpressApp.View view) {
			base.UpdateControllerActivity(view);
			var listView = view as DevExpress.ExpressApp.ListView;
			if (listView != null) {
				base.Active["ListEditorSupportsConditionalEditorStateRules"] = (listView.Editor is DevExpress.ExpressApp.Win.Editors.GridListEditor);
			}
		}
		public DevExpress.ExpressApp.Win.Editors.GridListEditor ListEditor { get { return base.ListEditor as DevExpress.ExpressApp.Win.Editors.GridListEditor; } }
		public override void ForceCustomization(string context) {
			if (IsReady) {
				try {
					ListEditor.GridView.BeginUpdate();
					base.ForceCustomization(context);
				}
				finally {
					ListEditor.GridView.EndUpdate();
				}
			}
		}
		protected override void OnViewControlsCreated() {
			base.OnViewControlsCreated();
			if (IsReady) {
				var nestedListViewPropertyCollectionSource = View.CollectionSource as DevExpress.ExpressApp.PropertyCollectionSource;
				if (nestedListViewPropertyCollectionSource != null) {
					nestedListViewPropertyCollectionSource.CollectionChanged += new EventHandler(nestedListViewPropertyCollectionSource_CollectionChanged);
				}
				ListEditor.GridView.ShowingEditor += new System.ComponentModel.CancelEventHandler(GridView_ShowingEditor);
				if (!ListEditor.Grid.IsHandleCreated) {
					ListEditor.Grid.HandleCreated += new EventHandler(Grid_HandleCreated);
				} else {
					ForceCustomization(EditorStateCustomizationContext.ViewControlsCreated);
				}
			}
		}
		protected override void OnDeactivating() {
			var nestedListViewPropertyCollectionSource = View.CollectionSource as DevExpress.ExpressApp.PropertyCollectionSource;
			if (nestedListViewPropertyCollectionSource != null) {
				nestedListViewPropertyCollectionSource.CollectionChanged -= new EventHandler(nestedListViewPropertyCollectionSource_CollectionChanged);
			}
			if ((ListEditor != null) && (ListEditor.Grid != null) && (ListEditor.GridView != null)) {
				ListEditor.GridView.ShowingEditor -= new System.ComponentModel.CancelEventHandler(GridView_ShowingEditor);
				ListEditor.Grid.HandleCreated -= new EventHandler(Grid_HandleCreated);
			}
			base.OnDeactivating();
		}
		private void nestedListViewPropertyCollectionSource_CollectionChanged(object sender, EventArgs e) {
			ForceCustomization(EditorStateCustomizationContext.CurrentObjectChanged);
		}
		private void GridView_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e) {
			var focusedObject = ListEditor.FocusedObject;
			var propertyName = ListEditor.FindColumnPropertyName(ListEditor.GridView.FocusedColumn);
			if ((focusedObject != null) && !string.IsNullOrEmpty(propertyName)) {
				e.Cancel = base.ShouldCustomizeEditor(focusedObject, propertyName, EditorState.Hidden, EditorStateCustomizationContext.SettingFocusedRow);
			}
		}
		private void Grid_HandleCreated(object sender, EventArgs e) {
			ForceCustomization(EditorStateCustomizationContext.ControlsHandlesCreated);
		}
		protected override void HideColumnCore(object column, bool hidden) {
			var winGridColumn = column as DevExpress.ExpressApp.Win.Editors.XafGridColumn;
			if (winGridColumn != null) {
				winGridColumn.Visible = winGridColumn.OptionsColumn.ShowInCustomizationForm = !hidden;
			}
		}
		protected override object FindColumn(string property) {
			if (!string.IsNullOrEmpty(property)) {
				foreach (DevExpress.XtraGrid.Columns.GridColumn col in ListEditor.GridView.Columns) {
					var winGridColumn = col as DevExpress.ExpressApp.Win.Editors.XafGridColumn;
					if ((winGridColumn != null) && winGridColumn.PropertyName == property) {
						return winGridColumn;
					}
				}
			}
			DevExpress.Persistent.Base.Tracing.Tracer.LogWarning(string.Format(DevExpress.ExpressApp.Localization.ExceptionLocalizerTemplate<DevExpress.ExpressApp.ConditionalEditorState.ConditionalEditorStateExceptionResourceLocalizer, DevExpress.ExpressApp.ConditionalEditorState.ConditionalEditorStateExceptionId>.GetExceptionMessage(DevExpress.ExpressApp.ConditionalEditorState.ConditionalEditorStateExceptionId.HiddenControlBaseNotFound), "XafGridColumn", property));
			return null;
		}
	}
	public class EditorStateCustomizationDetailViewController : EditorStateCustomizationDetailViewControllerBase {
		protected bool isRefreshing;
		protected override void UpdateControllerActivity(DevExpress.ExpressApp.View view) {
			base.UpdateControllerActivity(view);
			var detailView = view as DevExpress.ExpressApp.DetailView;
			if (detailView != null) {
				base.Active["LayoutManagerSupportsConditionalEditorStateRules"] = (detailView.LayoutManager is DevExpress.ExpressApp.Win.Layout.WinLayoutManager);
			}
		}
		public DevExpress.ExpressApp.Win.Layout.WinLayoutManager LayoutManager { get { return base.LayoutManager as DevExpress.ExpressApp.Win.Layout.WinLayoutManager; } }
		public override void ForceCustomization(string context) {
			if (IsReady) {
				try {
					LayoutManager.Container.BeginUpdate();
					base.ForceCustomization(context);
				}
				finally {
					LayoutManager.Container.EndUpdate();
				}
			}
		}
		protected override void OnActivated() {
			base.OnActivated();
			LayoutManager.ItemCreated += new EventHandler<DevExpress.ExpressApp.Win.Layout.ItemCreatedEventArgs>(LayoutManager_ItemCreated);
			View.ObjectSpace.Refreshing += new EventHandler<System.ComponentModel.CancelEventArgs>(ObjectSpace_Refreshing);
			View.ObjectSpace.Committed += new EventHandler(ObjectSpace_Committed);
			View.ObjectSpace.Reloaded += new EventHandler(ObjectSpace_Reloaded);
			View.CurrentObjectChanged += new EventHandler(View_CurrentObjectChanged);
			View.ObjectSpace.ObjectChanged += new EventHandler<DevExpress.ExpressApp.ObjectChangedEventArgs>(ObjectSpace_ObjectChanged);
		}
		protected override void OnViewControlsCreated() {
			base.OnViewControlsCreated();
			if (IsReady) {
				LayoutManager.Container.DefaultLayoutLoading += new EventHandler(Container_DefaultLayoutLoading);
				if (!LayoutManager.Container.IsHandleCreated) {
					LayoutManager.Container.HandleCreated += new EventHandler(Container_HandleCreated);
				} else {
					ForceCustomization(EditorStateCustomizationContext.ViewControlsCreated);
				}
			}
		}
		protected override void OnDeactivating() {
			View.ObjectSpace.Refreshing -= new EventHandler<System.ComponentModel.CancelEventArgs>(ObjectSpace_Refreshing);
			View.ObjectSpace.Committed -= new EventHandler(ObjectSpace_Committed);
			View.ObjectSpace.Reloaded -= new EventHandler(ObjectSpace_Reloaded);
			View.CurrentObjectChanged -= new EventHandler(View_CurrentObjectChanged);
			View.ObjectSpace.ObjectChanged -= new EventHandler<DevExpress.ExpressApp.ObjectChangedEventArgs>(ObjectSpace_ObjectChanged);
			if (LayoutManager != null) {
				LayoutManager.ItemCreated -= new EventHandler<DevExpress.ExpressApp.Win.Layout.ItemCreatedEventArgs>(LayoutManager_ItemCreated);
				if (LayoutManager.Container != null) {
					LayoutManager.Container.DefaultLayoutLoading -= new EventHandler(Container_DefaultLayoutLoading);
					LayoutManager.Container.HandleCreated -= new EventHandler(Container_HandleCreated);
				}
			}
			base.OnDeactivating();
		}
		private void ObjectSpace_Refreshing(object sender, System.ComponentModel.CancelEventArgs e) {
			isRefreshing = !e.Cancel;
		}
		private void ObjectSpace_Committed(object sender, EventArgs e) {
			ForceCustomization(EditorStateCustomizationContext.Committed);
		}
		private void ObjectSpace_Reloaded(object sender, EventArgs e) {
			isRefreshing = false;
			ForceCustomization(EditorStateCustomizationContext.Reloaded);
		}
		private void View_CurrentObjectChanged(object sender, EventArgs e) {
			if (!isRefreshing) {
				ForceCustomization(EditorStateCustomizationContext.CurrentObjectChanged);
			}
		}
		private void ObjectSpace_ObjectChanged(object sender, DevExpress.ExpressApp.ObjectChangedEventArgs e) {
			ForceCustomization(EditorStateCustomizationContext.ObjectChanged);
		}
		private void Container_HandleCreated(object sender, EventArgs e) {
			ForceCustomization(EditorStateCustomizationContext.ControlsHandlesCreated);
		}
		private void Container_DefaultLayoutLoading(object sender, EventArgs e) {
			ResetInfoToLayoutMap();
		}
		private void LayoutManager_ItemCreated(object sender, DevExpress.ExpressApp.Win.Layout.ItemCreatedEventArgs e) {
			FillInfoToLayoutMap(e.DetailViewItem, e.ModelLayoutElement, e.Item);
		}
		protected override void HideEditorCore(object item, bool hidden) {
			var layoutItem = (DevExpress.XtraLayout.BaseLayoutItem)item;
			HideLayoutItem(layoutItem, hidden, base.HideEditorMode);
			if (layoutItem is DevExpress.XtraLayout.LayoutItemContainer) {
				if (layoutItem is DevExpress.XtraLayout.LayoutGroup) {
					HideLayoutGroup((DevExpress.XtraLayout.LayoutGroup)layoutItem);
				} else if (layoutItem is DevExpress.XtraLayout.TabbedGroup) {
					HideItemsWithinLayoutGroup(layoutItem);
				}
			} else {
				HideItemsWithinLayoutGroup(layoutItem);
			}
		}
		public virtual void HideItemsWithinLayoutGroup(DevExpress.XtraLayout.BaseLayoutItem layoutItem) {
			var parent = layoutItem.Parent;
			if (parent != null) {
				HideEditorCore(parent, ShouldHideParentContainer(parent.Items));
			}
		}
		public virtual void HideLayoutGroup(DevExpress.XtraLayout.LayoutGroup layoutGroup) {
			var pageGroup = layoutGroup.ParentTabbedGroup;
			if (pageGroup != null) {
				HideEditorCore(pageGroup, ShouldHideParentContainer(pageGroup.TabPages));
			} else {
				HideItemsWithinLayoutGroup(layoutGroup);
			}
		}
		public virtual void HideLayoutItem(DevExpress.XtraLayout.BaseLayoutItem layoutItem, bool hidden, HideEditorMode mode) {
			var shouldHide = base.ResolveHiding(layoutItem, hidden, mode);
			layoutItem.ShowInCustomizationForm = !shouldHide;
			switch (mode) {
				case HideEditorMode.Remove:
					layoutItem.Visibility = shouldHide ? DevExpress.XtraLayout.Utils.LayoutVisibility.Never : DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
					break;
				case HideEditorMode.Disabled:
					var layoutControlItem = layoutItem as DevExpress.XtraLayout.LayoutControlItem;
					if (layoutControlItem != null) {
						layoutControlItem.ContentVisible = !shouldHide;
					}
					break;
			}
		}
		public static bool ShouldHideParentContainer(DevExpress.XtraLayout.Utils.BaseItemCollection subItems) {
			var visibleCount = 0;
			foreach (DevExpress.XtraLayout.BaseLayoutItem item in subItems) {
				if (item.Visibility == DevExpress.XtraLayout.Utils.LayoutVisibility.Always) {
					++visibleCount;
				}
			}
			return visibleCount == 0;
		}
	}
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
	[System.ComponentModel.Browsable(true)]
	[System.ComponentModel.ToolboxItemFilter("Xaf.Platform.Win")]
	[System.ComponentModel.ToolboxItem(true)]
	[DevExpress.Utils.ToolboxTabName("DX.10.1: XAF Modules")]
	[System.Drawing.ToolboxBitmap(typeof(ConditionalEditorStateWindowsFormsModule), "Resources.Toolbox_Module_ConditionalEditorState_Win.ico")]
	[System.ComponentModel.Description("Provides the capability to customize the view's editors against business rules in Windows Forms XAF applications.")]
	public sealed class ConditionalEditorStateWindowsFormsModule : DevExpress.ExpressApp.ModuleBase {
		private System.ComponentModel.IContainer components;
		public ConditionalEditorStateWindowsFormsModule() {
			InitializeComponent();
		}
		protected override void RegisterEditorDescriptors(System.Collections.Generic.List<DevExpress.ExpressApp.Editors.EditorDescriptor> editorDescriptors) {
		}
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent() {
			this.RequiredModuleTypes.Add(typeof(ConditionalEditorStateModuleBase));
			this.RequiredModuleTypes.Add(typeof(DevExpress.ExpressApp.Win.SystemModule.SystemWindowsFormsModule));
		}
	}
	public class EditorStateInitializationWindowController : DevExpress.ExpressApp.WindowController {
		public EditorStateInitializationWindowController() {
			base.TargetWindowType = DevExpress.ExpressApp.WindowType.Main;
		}
		protected override void OnActivated() {
			base.OnActivated();
			if (Application != null && Application.Model != null) {
				ConditionalEditorStateModuleBase.CollectRulesFromModel(Application.Model);
			}
		}
	}
	public class TrackObjectChangesViewController : DevExpress.ExpressApp.ViewController {
		public const string ActiveKeyAllowTrackObjectChanges = "AllowTrackObjectChanges";
		private static bool allowTrackObjectChangesCore = false;
		public static bool AllowTrackObjectChanges {
			get {
				return allowTrackObjectChangesCore;
			}
			set {
				allowTrackObjectChangesCore = value;
			}
		}
		protected override void OnViewChanging(DevExpress.ExpressApp.View view) {
			base.OnViewChanging(view);
			base.Active[ActiveKeyAllowTrackObjectChanges] = AllowTrackObjectChanges;
		}
		protected override void OnActivated() {
			base.OnActivated();
			Application.ViewShown += new EventHandler<DevExpress.ExpressApp.ViewShownEventArgs>(Application_ViewShown);
		}
		private void Application_ViewShown(object sender, DevExpress.ExpressApp.ViewShownEventArgs e) {
			if (e.TargetFrame != null) {
				var shownView = e.TargetFrame.View;
				if ((shownView != null) && (shownView.ObjectSpace != null)) {
					shownView.Disposing += new System.ComponentModel.CancelEventHandler(shownView_Disposing);
					shownView.ObjectSpace.Committed += new EventHandler(ObjectSpace_Committed);
				}
			}
		}
		private void shownView_Disposing(object sender, System.ComponentModel.CancelEventArgs e) {
			var shownView = (DevExpress.ExpressApp.View)sender;
			if (shownView != null) {
				shownView.Disposing -= new System.ComponentModel.CancelEventHandler(shownView_Disposing);
				if (shownView.ObjectSpace != null) {
					shownView.ObjectSpace.Committed -= new EventHandler(ObjectSpace_Committed);
				}
			}
		}
		private void ObjectSpace_Committed(object sender, EventArgs e) {
			if ((View != null) && (View.ObjectSpace != null) && !View.ObjectSpace.IsDisposed && DevExpress.ExpressApp.ConditionalEditorState.Core.EditorStateRuleManager.NeedsCustomization(View)) {
				Frame.GetController<EditorStateCustomizationDetailViewControllerBase>().ForceCustomization(EditorStateCustomizationContext.None);
				Frame.GetController<EditorStateCustomizationListViewControllerBase>().ForceCustomization(EditorStateCustomizationContext.None);
			}
		}
		protected override void OnDeactivating() {
			Application.ViewShown -= new EventHandler<DevExpress.ExpressApp.ViewShownEventArgs>(Application_ViewShown);
			base.OnDeactivating();
		}
	}
}
