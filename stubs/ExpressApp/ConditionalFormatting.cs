// Stand-in for what DevExpress.ExpressApp's list editors and filtering offer conditional formatting:
// ISupportConditionalFormatting with its ObjectConditionalFormattingEventArgs (Editors), and LocalizedCriteriaWrapper
// (Filtering), which turns a model's criteria text into a CriteriaOperator.
using System;
using DevExpress.Data.Filtering;
using DevExpress.Persistent.Base;

namespace DevExpress.ExpressApp.Editors {
    /// <summary>A list editor that asks for the colours of an object (its row) or of one of its properties (a cell) as it shows them.</summary>
    public interface ISupportConditionalFormatting {
        event EventHandler<ObjectConditionalFormattingEventArgs> ObjectConditionalFormatting;
    }
    public class ObjectConditionalFormattingEventArgs : EventArgs {
        public ObjectConditionalFormattingEventArgs(object obj, string propertyName) {
            Object = obj;
            PropertyName = propertyName;
        }
        public object Object { get; }
        /// <summary>The cell's property; empty for the whole row.</summary>
        public string PropertyName { get; }
        /// <summary>The colours a handler gives back; null when nobody answers.</summary>
        public ColorSet ColorSet { get; set; }
    }
}

namespace DevExpress.ExpressApp.Filtering {
    public class LocalizedCriteriaWrapper {
        public LocalizedCriteriaWrapper(Type objectType, string criteria) {
            if(!string.IsNullOrWhiteSpace(criteria)) CriteriaOperator = CriteriaOperator.Parse(criteria);
        }
        /// <summary>The parsed criteria; null for empty text.</summary>
        public CriteriaOperator CriteriaOperator { get; }
        /// <summary>The criteria language here has no parameters: there are no values to update.</summary>
        public void UpdateParametersValues() {
        }
    }
}
