using System;

namespace DevExpress.ExpressApp.ConditionalEditorState {
    /// <summary>
    /// What a rule does to the editors of its properties. Default leaves them as they are.
    /// </summary>
    public enum EditorState {
        Default,
        Disabled,
        Hidden
    }
    /// <summary>
    /// Marks a static method "EditorState M(out bool active)" of a business class as the rule
    /// with this id: when the method sets active, the state it returns is applied to the editors
    /// of the comma-separated properties in views of the given type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class EditorStateRuleAttribute : Attribute {
        public EditorStateRuleAttribute(string id, string properties, ViewType viewType) {
            Id = id;
            Properties = properties;
            ViewType = viewType;
        }
        public string Id { get; }
        public string Properties { get; }
        public ViewType ViewType { get; }
    }
}
