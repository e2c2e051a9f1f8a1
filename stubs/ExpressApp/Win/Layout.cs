// Stand-in for DevExpress.ExpressApp.Win.Layout: WinLayoutManager, which lays a detail view's items out in a
// layout control (plain editors in one group, each list property in a tab page) and reports each item it creates.
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.ExpressApp.Editors;
using DevExpress.ExpressApp.Model;
using DevExpress.XtraLayout;

namespace DevExpress.ExpressApp.Win.Layout {
	public class ItemCreatedEventArgs : EventArgs {
		public ItemCreatedEventArgs(ViewItem detailViewItem, IModelNode modelLayoutElement, BaseLayoutItem item) {
			DetailViewItem = detailViewItem;
			ModelLayoutElement = modelLayoutElement;
			Item = item;
		}
		public ViewItem DetailViewItem { get; }
		public IModelNode ModelLayoutElement { get; }
		public BaseLayoutItem Item { get; }
	}
	public class WinLayoutManager : DevExpress.ExpressApp.Layout.LayoutManager {
		public LayoutControl Container { get; private set; }
		public event EventHandler<ItemCreatedEventArgs> ItemCreated;
		/// <summary>
		/// Unlike XAF's WinLayoutManager, which follows the view model's Layout node, this stub
		/// ignores it: editors go in one fixed group, each list property on its own tab.
		/// </summary>
		public override object LayoutControls(IModelDetailView model, IList<ViewItem> items) {
			Container = new LayoutControl();
			LayoutGroup editors = new LayoutGroup { Name = "SimpleEditors" };
			TabbedGroup tabs = new TabbedGroup { Name = "Tabs" };
			Container.Root.Items.Add(editors);
			foreach(ViewItem item in items) {
				LayoutControlItem layoutItem = new LayoutControlItem { Name = item.Id };
				if(item is ListPropertyEditor) {
					LayoutGroup page = new LayoutGroup { Name = item.Id };
					tabs.TabPages.Add(page);
					page.Items.Add(layoutItem);
				}
				else editors.Items.Add(layoutItem);
				if(ItemCreated != null) ItemCreated(this, new ItemCreatedEventArgs(item, model.Items.FirstOrDefault(i => i.PropertyName == item.Id), layoutItem));
			}
			if(tabs.TabPages.Count > 0) Container.Root.Items.Add(tabs);
			return Container;
		}
	}
}
