using DevExpress.ExpressApp.Model;

namespace DevExpress.ExpressApp.ConditionalFormatting {
	/// <summary>
	/// The ConditionalFormatting node of a List View or column: its Rule child nodes, read by
	/// FormattingRuleManager.
	/// </summary>
	public interface IModelConditionalFormattingRules : IModelNode, IModelList<IModelConditionalFormattingRule> {
	}
}
