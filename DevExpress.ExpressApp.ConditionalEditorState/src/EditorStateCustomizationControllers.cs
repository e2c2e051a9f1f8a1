using System.Collections.Generic;
using System.Linq;
using DevExpress.ExpressApp.ConditionalEditorState.Core;
using DevExpress.ExpressApp.Editors;
using DevExpress.ExpressApp.Layout;
using DevExpress.ExpressApp.Model;

namespace DevExpress.ExpressApp.ConditionalEditorState {
    /// <summary>
    /// How a hidden detail view editor is hidden: its layout item removed, or only its content.
    /// </summary>
    public enum HideEditorMode {
        Remove,
        Disabled
    }
    /// <summary>
    /// What made a controller customize its view's editors again.
    /// </summary>
    public static class EditorStateCustomizationContext {
        public const string None = "None";
        public const string ViewControlsCreated = "ViewControlsCreated";
        public const string ControlsHandlesCreated = "ControlsHandlesCreated";
        public const string CurrentObjectChanged = "CurrentObjectChanged";
        public const string ObjectChanged = "ObjectChanged";
        public const string Committed = "Committed";
        public const string Reloaded = "Reloaded";
        public const string SettingFocusedRow = "SettingFocusedRow";
    }
    /// <summary>
    /// Active only on views of an object type that has rules; ready once the view's control exists.
    /// </summary>
    public abstract class EditorStateCustomizationViewControllerBase<TView> : ViewController<TView> where TView : View {
        public bool IsReady { get { return Active && View != null && View.Control != null; } }
        protected override void OnViewChanging(View view) {
            base.OnViewChanging(view);
            UpdateControllerActivity(view);
        }
        protected virtual void UpdateControllerActivity(View view) {
            Active["NeedsCustomization"] = EditorStateRuleManager.NeedsCustomization(view);
        }
    }
    /// <summary>
    /// Hides the list view columns of the properties an active Hidden rule names, and shows them
    /// again when no rule hides them. A platform finds and hides its columns.
    /// </summary>
    public abstract class EditorStateCustomizationListViewControllerBase : EditorStateCustomizationViewControllerBase<ListView> {
        public ListEditor ListEditor { get { return View == null ? null : View.Editor; } }
        public virtual void ForceCustomization(string context) {
            if(!IsReady) return;
            HashSet<string> properties = new HashSet<string>(), hidden = new HashSet<string>();
            foreach(EditorStateRuleInfo rule in EditorStateRuleManager.GetRules(View.ObjectTypeInfo.Type, ViewType.ListView)) {
                bool hides = rule.Evaluate() == EditorState.Hidden;
                foreach(string property in rule.Properties) {
                    properties.Add(property);
                    if(hides) hidden.Add(property);
                }
            }
            foreach(string property in properties) {
                object column = FindColumn(property);
                if(column != null) HideColumnCore(column, hidden.Contains(property));
            }
        }
        /// <summary>Whether an active rule for the object's class gives the property the state.</summary>
        protected bool ShouldCustomizeEditor(object obj, string propertyName, EditorState state, string context) {
            return EditorStateRuleManager.GetRules(obj.GetType(), ViewType.ListView).Any(r => r.Properties.Contains(propertyName) && r.Evaluate() == state);
        }
        protected abstract void HideColumnCore(object column, bool hidden);
        protected abstract object FindColumn(string property);
    }
    /// <summary>
    /// Makes the detail view editors of the properties an active Disabled rule names read-only and
    /// hides the layout items of those an active Hidden rule names; a platform hides its layout items.
    /// </summary>
    public abstract class EditorStateCustomizationDetailViewControllerBase : EditorStateCustomizationViewControllerBase<DetailView> {
        readonly Dictionary<string, object> infoToLayoutMap = new Dictionary<string, object>();
        readonly HashSet<object> hiddenByRules = new HashSet<object>();
        public LayoutManager LayoutManager { get { return View == null ? null : View.LayoutManager; } }
        public HideEditorMode HideEditorMode { get; set; }
        /// <summary>Applies every rule of the view's class in turn, each to its properties.</summary>
        public virtual void ForceCustomization(string context) {
            if(!IsReady) return;
            hiddenByRules.Clear();
            foreach(EditorStateRuleInfo rule in EditorStateRuleManager.GetRules(View.ObjectTypeInfo.Type, ViewType.DetailView)) {
                EditorState state = rule.Evaluate();
                foreach(string property in rule.Properties) {
                    object item;
                    if(infoToLayoutMap.TryGetValue(property, out item)) HideEditorCore(item, state == EditorState.Hidden);
                    PropertyEditor editor = View.FindItem(property);
                    if(editor != null) editor.AllowEdit["EditorStateRule " + rule.Id] = state != EditorState.Disabled;
                }
            }
        }
        /// <summary>
        /// Whether an item is hidden: an editor's item hidden by one rule stays hidden when a later
        /// rule on the same property is inactive; other items (groups) are hidden as asked.
        /// </summary>
        protected bool ResolveHiding(object item, bool hidden, HideEditorMode mode) {
            if(!infoToLayoutMap.ContainsValue(item)) return hidden;
            if(hidden) hiddenByRules.Add(item);
            return hiddenByRules.Contains(item);
        }
        protected void FillInfoToLayoutMap(ViewItem detailViewItem, IModelNode modelLayoutElement, object item) {
            if(detailViewItem != null) infoToLayoutMap[detailViewItem.Id] = item;
        }
        protected void ResetInfoToLayoutMap() {
            infoToLayoutMap.Clear();
        }
        protected abstract void HideEditorCore(object item, bool hidden);
    }
}
