/*
 * Supplies conditional colors to list views whose editor supports conditional formatting. The
 * controller is active only for such list views; on activation it subscribes to the editor's
 * formatting event and builds a FormattingRuleManager from the view's model. When the list view
 * replaces its editor, it drops the old subscription and manager and builds new ones. Deactivation
 * removes both subscriptions. The static class fills the target-name choices in the model.
 */
using System;
using System.ComponentModel;

using DevExpress.ExpressApp;
using DevExpress.Persistent.Base;
using DevExpress.ExpressApp.Actions;
using DevExpress.ExpressApp.Editors;

namespace DevExpress.ExpressApp.ConditionalFormatting{
	
	[DevExpress.ExpressApp.DC.DomainLogic(typeof(IModelConditionalFormattingTarget))]
	public static class ConditionalFormattingTarget {
		/// <summary>
		/// Used as domain logic for the TargetNames property, so the Name choices of a Target node
		/// are exactly the names of the ColorHighlightingTarget enum.
		/// </summary>
		public static System.Collections.Generic.List<string> Get_TargetNames(IModelConditionalFormattingTarget target) {
			return new System.Collections.Generic.List<string>(Enum.GetNames(typeof(ColorHighlightingTarget)));
		}
	}
	public class ConditionalFormattingController : ViewController {
		private FormattingRuleManager manager;
		private ISupportConditionalFormatting listEditor;
		private void UnsubscribeFromListEditor() {
			if(listEditor != null) {
				listEditor.ObjectConditionalFormatting -= new EventHandler<ObjectConditionalFormattingEventArgs>(editor_ObjectConditionalFormatting);
				listEditor = null;
			}
			manager = null;
		}
		private void SubscribeToListEditor() {
			if (View != null) {
				listEditor = ((ListView)View).Editor as ISupportConditionalFormatting;
				if (listEditor != null) {
					listEditor.ObjectConditionalFormatting += new EventHandler<ObjectConditionalFormattingEventArgs>(editor_ObjectConditionalFormatting);
					manager = new FormattingRuleManager(View);
				}
			}
		}
		private void editor_ObjectConditionalFormatting(object sender, ObjectConditionalFormattingEventArgs e) {
			// manager is assigned together with the subscription and cleared after it is removed,
			// so it is set whenever this handler can run.
			e.ColorSet = manager.GetColorSet(e.Object, e.PropertyName);
		}
		private void ConditionalFormattingController_EditorChanged(object sender, EventArgs e) {
			UnsubscribeFromListEditor();
			SubscribeToListEditor();
		}
		
		protected override void OnViewChanging(View view) {
			base.OnViewChanging(view);
			// Keeps the controller inactive when the list view's editor cannot raise the
			// formatting event, so OnActivated can cast View to ListView.
			Active["ISupportConditionalFormatting"] = (view is ListView) && ((ListView)view).Editor is ISupportConditionalFormatting;
		}
		protected override void OnActivated() {
			((ListView)View).EditorChanged += new EventHandler(ConditionalFormattingController_EditorChanged);
			SubscribeToListEditor();
			base.OnActivated();
		}
		protected override void OnDeactivating() {
			((ListView)View).EditorChanged -= new EventHandler(ConditionalFormattingController_EditorChanged);
			UnsubscribeFromListEditor();
			base.OnDeactivating();
		}
		public ConditionalFormattingController() {
			TargetViewType = ViewType.ListView;
		}
	}
}
