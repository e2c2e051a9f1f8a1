// Stand-in for DevExpress.XtraLayout: the layout control (a real Windows Forms control) holding a tree of layout
// items: groups, tabbed groups whose pages are groups, and items showing one control.
using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout.Utils {
	public enum LayoutVisibility { Always, Never }
	/// <summary>The items of a group or the pages of a tabbed group: adding one gives it its owner.</summary>
	public class BaseItemCollection : Collection<BaseLayoutItem> {
		readonly Action<BaseLayoutItem> adopt;
		internal BaseItemCollection(Action<BaseLayoutItem> adopt) { this.adopt = adopt; }
		protected override void InsertItem(int index, BaseLayoutItem item) {
			adopt(item);
			base.InsertItem(index, item);
		}
	}
}
namespace DevExpress.XtraLayout {
	public class LayoutControl : Control {
		public LayoutGroup Root { get; } = new LayoutGroup { Name = "Root" };
		public event EventHandler DefaultLayoutLoading;
		public void BeginUpdate() { SuspendLayout(); }
		public void EndUpdate() { ResumeLayout(); }
	}
	public abstract class BaseLayoutItem {
		public string Name { get; set; }
		public LayoutGroup Parent { get; internal set; }
		public LayoutVisibility Visibility { get; set; }
		public bool ShowInCustomizationForm { get; set; } = true;
	}
	public abstract class LayoutItemContainer : BaseLayoutItem { }
	public class LayoutGroup : LayoutItemContainer {
		public LayoutGroup() { Items = new BaseItemCollection(item => item.Parent = this); }
		public BaseItemCollection Items { get; }
		public TabbedGroup ParentTabbedGroup { get; internal set; }
	}
	public class TabbedGroup : LayoutItemContainer {
		public TabbedGroup() { TabPages = new BaseItemCollection(page => ((LayoutGroup)page).ParentTabbedGroup = this); }
		public BaseItemCollection TabPages { get; }
	}
	/// <summary>Shows one editor; without its content the item keeps its place.</summary>
	public class LayoutControlItem : BaseLayoutItem {
		public bool ContentVisible { get; set; } = true;
	}
}
