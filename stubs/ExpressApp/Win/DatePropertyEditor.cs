// Stand-in for DevExpress.ExpressApp.Win.Editors.DatePropertyEditor: the Windows Forms editor of date members,
// here the plain property editor under that name.
using System;
using DevExpress.ExpressApp.Editors;
using DevExpress.ExpressApp.Model;

namespace DevExpress.ExpressApp.Win.Editors {
    public class DatePropertyEditor : PropertyEditor {
        public DatePropertyEditor(Type objectType, IModelMemberViewItem model) : base(objectType, model) {
        }
    }
}
