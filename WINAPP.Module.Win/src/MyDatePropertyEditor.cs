/*
 * Date editor for DateTime properties that inherits all of its behavior from the base editor; the
 * attribute's false keeps it from becoming the default DateTime editor.
 */
using System;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Editors;
using DevExpress.ExpressApp.Model;
using DevExpress.ExpressApp.Win.Editors;

namespace WINAPP.Module.Win {
    [PropertyEditor(typeof(DateTime), false)]
    public class MyDatePropertyEditor : DatePropertyEditor {
        public MyDatePropertyEditor(Type objectType, IModelMemberViewItem info)
            : base(objectType, info) 
        {
            
        }
    }
}
