/*
 * Registers conditional formatting as an application module. It adds a ConditionalFormatting child
 * node to both list view and column model nodes. It registers no editors and turns off automatic
 * collection of domain components.
 */
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Editors;
using DevExpress.ExpressApp.Model;

namespace DevExpress.ExpressApp.ConditionalFormatting {
	[ToolboxTabName("DX.10.1: XAF Modules")]
	[Browsable(true)]
	[EditorBrowsable(EditorBrowsableState.Always)]
	[System.Drawing.ToolboxBitmap(typeof(ConditionalFormattingModule),"Resources.Toolbox_Module_ConditionalFormatting.ico")]
	[Description("Allows you to highlight List View records or cells that satisfy specified criteria.")]
	[ToolboxItem(true)]
	public class ConditionalFormattingModule : ModuleBase {
		public ConditionalFormattingModule()
			: base() {
			AutomaticCollectDomainComponents = false;
		}
		protected override void RegisterEditorDescriptors(List<EditorDescriptor> editorDescriptors) {
		}
		public override void ExtendModelInterfaces(ModelInterfaceExtenders extenders) {
			base.ExtendModelInterfaces(extenders);
			// Rules under the list view node apply to every cell of a row, and rules under a
			// column node only to that column's property; FormattingRuleManager reads both.
			extenders.Add<IModelListView, IModelConditionalFormatting>();
			extenders.Add<IModelColumn, IModelConditionalFormatting>();
		}
	}
}
