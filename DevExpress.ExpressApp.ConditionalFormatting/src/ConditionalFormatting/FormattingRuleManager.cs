/*
 * Builds color rules from the model and merges their colors for one object. Each FormattingRule
 * compiles its criteria string into an evaluator for the list view's object type. The manager
 * reads list-level rules and per-column rules once, drops empty ones and sorts each list by
 * priority. GetColorSet merges the list-level rules with those of the asked-for property and lets
 * higher priorities claim each target first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.ExpressApp.Editors;
using DevExpress.ExpressApp.Filtering;
using DevExpress.Data.Filtering;
using DevExpress.Persistent.Base;
using DevExpress.ExpressApp.Model;

namespace DevExpress.ExpressApp.ConditionalFormatting
{
	public class FormattingRule {
		private int priority;
		private ColorSet colorSet;
		private EvaluatorContextDescriptor descriptor;
		private LocalizedCriteriaWrapper wrapper;
		private ExpressionEvaluator evaluator;
		/// <summary>
		/// The evaluator is built only for non-null criteria, so Fit can run only on rules with
		/// criteria; FillRules drops the others through IsEmpty.
		/// </summary>
		private FormattingRule(Type objectsType, EvaluatorContextDescriptor descriptor, String criteria) {
			this.descriptor = descriptor;
			wrapper = new LocalizedCriteriaWrapper(objectsType, criteria);
			wrapper.UpdateParametersValues();
			if(!IsCriteriaEmpty) {
				evaluator = new ExpressionEvaluator(descriptor, Criteria);
			}
		}
		/// <summary>
		/// A "#" or "0x" prefix means hex; up to six digits are left-padded to eight with an opaque
		/// alpha. Example: "#FF0000" becomes "ffFF0000", opaque red. Anything else is looked up as
		/// a color name.
		/// </summary>
		public static System.Drawing.Color ParseColor(string colorString) {
			if (colorString.StartsWith("#") || colorString.StartsWith("0x")) {
				string hex = colorString.Substring(colorString.StartsWith("#") ? 1 : 2);
				if (hex.Length <= 6)
					hex = "ff000000".Substring(0, 8 - hex.Length) + hex;
				return System.Drawing.Color.FromArgb(int.Parse(hex,
						System.Globalization.NumberStyles.HexNumber));
			}
			return System.Drawing.Color.FromName(colorString);
		}
		public FormattingRule(Type objectsType, EvaluatorContextDescriptor descriptor, String criteria, ColorSet colorSet) : this(objectsType, descriptor, criteria) {
			this.colorSet = colorSet;
		}
		/// <summary>
		/// Priority comes from the model, and each child Target node sets its Color for the target
		/// given by its Name.
		/// </summary>
		public FormattingRule(Type objectsType, EvaluatorContextDescriptor descriptor, IModelConditionalFormattingRule modelRule) : this(objectsType, descriptor, modelRule.Criteria) {
			priority = modelRule.Priority;
			colorSet = new ColorSet();
			foreach (IModelConditionalFormattingTarget target in modelRule)
				colorSet.SetTargetColor(target.Color, target.Name);
		}
		public CriteriaOperator Criteria { get { return wrapper.CriteriaOperator; } }
		public bool IsCriteriaEmpty { get { return ReferenceEquals(Criteria, null); } }
		public bool IsEmpty { get { return colorSet.IsEmpty || IsCriteriaEmpty; } }
		public bool Fit(object obj) {
			return evaluator.Fit(obj);
		}
		public ColorSet ColorSet { get { return colorSet; } }
		public int Priority { get { return priority; } }
	}
	public class ColorRuleComparer : IComparer<FormattingRule> {
		#region IComparer<FormattingRule> Members

		/// <summary>
		/// Orders rules by ascending Priority; a null on either side counts as equal.
		/// </summary>
		public int Compare(FormattingRule x, FormattingRule y) {
			if (x == null || y == null)
				return 0;
			return x.Priority.CompareTo(y.Priority);
		}

		#endregion
	}
	public class FormattingRuleManager {
		protected List<FormattingRule> rules;
		protected Dictionary<string, List<FormattingRule>> propertiesRules;
		/// <summary>
		/// Walks from the end of the ascending list, so the highest priority claims a target first.
		/// AppendOnlyMissingTargets then keeps that color. Example: priority 1 and priority 5 both
		/// fit and both set the same target; the priority 5 color wins.
		/// </summary>
		private void ApplyRules(List<FormattingRule> colorRules, object obj, ColorSet colorSet) {
			for(int i = colorRules.Count - 1; i >= 0; i--) {
				if(colorRules[i].Fit(obj)) {
					colorSet.AppendOnlyMissingTargets(colorRules[i].ColorSet);
				}
			}
		}
		/// <summary>
		/// A node without a ConditionalFormatting child adds nothing. Rules without colors or
		/// criteria are skipped.
		/// </summary>
		private void FillRules(List<FormattingRule> targetList,IModelConditionalFormatting conditionalFormatting, Type objectsType, EvaluatorContextDescriptor descriptor) {
			if (conditionalFormatting != null && conditionalFormatting.ConditionalFormatting != null) {
				FormattingRule rule;
				foreach (IModelConditionalFormattingRule modelRule in conditionalFormatting.ConditionalFormatting) {
					rule = new FormattingRule(objectsType, descriptor, modelRule);
					if (!rule.IsEmpty)
						targetList.Add(rule);
				}
				targetList.Sort(new ColorRuleComparer());
			}
		}
		public FormattingRuleManager(View view) {
			rules = new List<FormattingRule>();
			propertiesRules = new Dictionary<string, List<FormattingRule>>();
			Type objectsType = view.ObjectTypeInfo.Type;
			// One descriptor for the view's object type is shared by every rule's evaluator.
			EvaluatorContextDescriptor descriptor = view.ObjectSpace.GetEvaluatorContextDescriptor(objectsType);
			IModelListView listView = view.Model as IModelListView;
			if (listView != null) {
				IModelConditionalFormatting columnFormatting;
				List<FormattingRule> columnRules;
				IModelConditionalFormatting listViewFormatting = listView as IModelConditionalFormatting;
				FillRules(rules,listViewFormatting,objectsType, descriptor);
				foreach (IModelColumn column in listView.Columns) {
					columnFormatting = column as IModelConditionalFormatting;
					columnRules = new List<FormattingRule>();
					FillRules(columnRules, columnFormatting, objectsType, descriptor);
					if(columnRules.Count > 0) {
						// Dictionary.Add throws if two columns with rules share a PropertyName.
						propertiesRules.Add(column.PropertyName, columnRules);
					}
				}
			}
		}
		public ColorSet GetColorSet(object obj) {
			// Uses the empty property name, so normally only list-level rules apply.
			return GetColorSet(obj, string.Empty);
		}
		public ColorSet GetColorSet(object obj, string propertyName) {
			// The rules are copied so that sorting the merged list leaves the stored lists
			// unchanged. The merged list is then sorted again, because list-level and column rules
			// interleave by priority.
			List<FormattingRule> colorRules = new List<FormattingRule>(rules);
			ColorSet colorSet = new ColorSet();
			List<FormattingRule> rulesList;
			if(propertiesRules.TryGetValue(propertyName, out rulesList)) {
				colorRules.AddRange(rulesList);
			}			
			colorRules.Sort(new ColorRuleComparer());
			ApplyRules(colorRules, obj, colorSet);
			return colorSet;
		}
		public bool IsEmpty { get { return rules.Count == 0 && propertiesRules.Count == 0; } }
	}
}
