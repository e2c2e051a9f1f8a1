/*
 * Declares the model nodes for conditional formatting. A ConditionalFormatting node holds Rule
 * nodes, and each Rule has an Id, a Criteria string, a Priority and Target child nodes. Each
 * Target pairs a highlight target Name with a Color. Its Name choices come from TargetNames.
 */
using System.ComponentModel;
using System.Collections.Generic;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Model;
using DevExpress.ExpressApp.DC;
using DevExpress.Persistent.Base;
using System.Drawing;
namespace DevExpress.ExpressApp.ConditionalFormatting{
	public interface IModelConditionalFormatting : IModelNode {
		[Description("Provides access to the ConditionalFormatting node.")]
		IModelConditionalFormattingRules ConditionalFormatting { get; }
	}
	[Description("The Rule node specifies a Rule for formatting the current List View or column data.")]
	[ModelPersistentName("Rule")]
	public interface IModelConditionalFormattingRule : IModelNode, IModelList<IModelConditionalFormattingTarget> {
		[Required]
		[Description("Required. Specifies the current formatting Rule identifier.")]
		string Id { get; set; }
		/// <summary>
		/// Parsed against the list view's object type. A rule with empty criteria is dropped.
		/// </summary>
		[Category("Behavior")]
		[Required]
		[Description("Required. Specifies criteria for the current List View's data. If it's satisfied, the current column data is formatted.")]
		string Criteria { get; set; }
		/// <summary>
		/// When several fitting rules set the same target, the higher value wins.
		/// </summary>
		[Description("Specifies the current Rule's priority in case the List View's data satisfies several Rules.")]
		[Category("Behavior")]
		int Priority { get; set; }
	}
	[Description("The Target node specifies formatting options to be applied to the List View rows/cells that match the current Rule.")]
	[KeyProperty("Name")]
	[DisplayProperty("Name")]
	[ModelPersistentName("Target")]
	public interface IModelConditionalFormattingTarget : IModelNode {
		/// <summary>
		/// FormattingRule passes this Name to ColorSet.SetTargetColor as the target to color.
		/// </summary>
		[DataSourceProperty("TargetNames")]
		[Required]
		[Description("Required. Specifies the format setting to be used to highlight the current List View's data in the specified color.")]
		string Name { get; set; }
		[Required]
		[Description("Required. Specifies the color to be used to highlight the current List View's data that satisfies the current Rule.")]
		[Category("Appearance")]
		Color Color { get; set; }
		/// <summary>
		/// Filled by ConditionalFormattingTarget.Get_TargetNames.
		/// </summary>
		[Browsable(false)]
		List<string> TargetNames { get; }
	}
}
