// Stand-in for DevExpress.Data.Filtering: criteria evaluated on objects.
using System;

namespace DevExpress.Data.Filtering {
    public abstract class CriteriaOperator {
        /// <summary>The value of the criteria for the object; Session.FindObject keeps an object when it is true.</summary>
        public abstract object Evaluate(object obj);
    }
    /// <summary>Property equals value.</summary>
    public class BinaryOperator : CriteriaOperator {
        readonly string propertyName;
        readonly object value;

        public BinaryOperator(string propertyName, object value) {
            this.propertyName = propertyName;
            this.value = value;
        }
        public override object Evaluate(object obj) {
            return Equals(obj.GetType().GetProperty(propertyName).GetValue(obj), value);
        }
    }
}
