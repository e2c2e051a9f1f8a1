// Stand-in for DevExpress.Utils.ToolboxTabNameAttribute: the designer toolbox tab a module is listed on.
using System;

namespace DevExpress.Utils {
	[AttributeUsage(AttributeTargets.Class)]
	public class ToolboxTabNameAttribute : Attribute {
		public ToolboxTabNameAttribute(string tabName) { TabName = tabName; }
		public string TabName { get; }
	}
}
