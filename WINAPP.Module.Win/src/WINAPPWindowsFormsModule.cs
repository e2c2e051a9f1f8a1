/*
 * Windows Forms module of the application. The constructor runs the designer part, which registers
 * the Analysis business class and lists the modules loaded with this one: the shared WINAPPModule,
 * the system Windows Forms module, and feature modules such as validation, reports, scheduler and
 * pivot charts.
 */
using System.ComponentModel;
using DevExpress.ExpressApp;
using DevExpress.Persistent.BaseImpl;
using DevExpress.ExpressApp.Win.SystemModule;

using DevExpress.ExpressApp.CloneObject;
using DevExpress.ExpressApp.ConditionalAppearance;
using DevExpress.ExpressApp.ConditionalEditorState.Win;
using DevExpress.ExpressApp.ConditionalFormatting;
using DevExpress.ExpressApp.FileAttachments.Win;
using DevExpress.ExpressApp.HtmlPropertyEditor.Win;
using DevExpress.ExpressApp.PivotChart.Win;
using DevExpress.ExpressApp.Printing.Win;
using DevExpress.ExpressApp.Reports.Win;
using DevExpress.ExpressApp.Scheduler.Win;
using DevExpress.ExpressApp.ScriptRecorder.Win;
using DevExpress.ExpressApp.TreeListEditors.Win;
using DevExpress.ExpressApp.Validation;
using DevExpress.ExpressApp.Validation.Win;
using DevExpress.ExpressApp.ViewVariantsModule;

namespace WINAPP.Module.Win {
    [ToolboxItemFilter("Xaf.Platform.Win")]
    public sealed partial class WINAPPWindowsFormsModule : ModuleBase {
        public WINAPPWindowsFormsModule() {
            InitializeComponent();
        }
    }
}
