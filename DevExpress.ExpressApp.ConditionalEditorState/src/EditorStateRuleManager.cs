using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace DevExpress.ExpressApp.ConditionalEditorState.Core {
    /// <summary>
    /// One [EditorStateRule] method of a business class. It applies to views of that class and
    /// of its descendants.
    /// </summary>
    internal class EditorStateRuleInfo {
        readonly MethodInfo method;
        public EditorStateRuleInfo(Type objectType, EditorStateRuleAttribute attribute, MethodInfo method) {
            this.method = method;
            ObjectType = objectType;
            Id = attribute.Id;
            ViewType = attribute.ViewType;
            Properties = attribute.Properties.Split(',').Select(p => p.Trim()).ToArray();
        }
        public Type ObjectType { get; }
        public string Id { get; }
        public ViewType ViewType { get; }
        public string[] Properties { get; }
        /// <summary>The state the rule gives its properties now: Default unless the method reports it active.</summary>
        public EditorState Evaluate() {
            object[] args = { false };
            EditorState state = (EditorState)method.Invoke(null, args);
            return (bool)args[0] ? state : EditorState.Default;
        }
    }
    /// <summary>
    /// Holds the rules collected from the application's business classes.
    /// </summary>
    public static class EditorStateRuleManager {
        static readonly List<EditorStateRuleInfo> rules = new List<EditorStateRuleInfo>();
        /// <summary>Replaces the rules with those of the given classes.</summary>
        internal static void CollectRules(IEnumerable<Type> types) {
            rules.Clear();
            foreach(Type type in types)
                foreach(MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.DeclaredOnly))
                    foreach(EditorStateRuleAttribute attribute in method.GetCustomAttributes(typeof(EditorStateRuleAttribute), false))
                        rules.Add(new EditorStateRuleInfo(type, attribute, method));
        }
        internal static IEnumerable<EditorStateRuleInfo> GetRules(Type objectType, ViewType viewType) {
            return rules.Where(r => r.ObjectType.IsAssignableFrom(objectType) && (r.ViewType == ViewType.Any || r.ViewType == viewType));
        }
        internal static ViewType GetViewType(View view) {
            return view is ListView ? ViewType.ListView : ViewType.DetailView;
        }
        /// <summary>Whether any rule applies to the view's object type and view type.</summary>
        public static bool NeedsCustomization(View view) {
            return view != null && GetRules(view.ObjectTypeInfo.Type, GetViewType(view)).Any();
        }
    }
}
