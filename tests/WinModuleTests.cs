/*
 * Starts WINAPP's Windows Forms application through WinApp.LogOn and checks its module set, the
 * registered date editor and the Support action. The Support test runs the action through
 * WinApp.Execute inside Dialogs.CloseWhile, which closes each window the action opens and returns
 * their captions and texts.
 */
using System.IO;
using System.Linq;
using DevExpress.ExpressApp.Editors;
using WINAPP.Module;
using WINAPP.Module.Win;
using Xunit;

public class WinModuleTests {
    [Fact]
    public void TheApplicationLoadsEveryRequiredModuleAndOffersTheDateEditorForDates() {
        var app = WinApp.LogOn();
        // Every module type that the Windows Forms module lists as required must be loaded by the
        // application.
        Assert.All(new WINAPPWindowsFormsModule().RequiredModuleTypes, t => Assert.Contains(app.Modules, m => m.GetType() == t));
        var offered = app.EditorDescriptors.OfType<PropertyEditorDescriptor>().Single(d => d.EditorType == typeof(MyDatePropertyEditor));
        Assert.Equal(typeof(System.DateTime), offered.PropertyType);
        // The date editor is registered for DateTime but not as the default, so the RenewalDate
        // item in Vehicle's default detail view must use a different editor.
        Assert.False(offered.IsDefault);
        Assert.NotEqual(typeof(MyDatePropertyEditor), app.FindModelClass(typeof(Vehicle)).DefaultDetailView.Items.Single(i => i.PropertyName == "RenewalDate").PropertyEditorType);
    }

    [Fact]
    public void SupportListsItsItemsShowsTheTrialTextAndReportsABrowserFailure() {
        // The trial text expected below relies on no license.config being present in the working
        // directory.
        Assert.False(File.Exists("license.config"));
        var app = WinApp.LogOn();
        WinApp.Show(app, typeof(Vehicle));
        var action = (DevExpress.ExpressApp.Actions.SingleChoiceAction)app.MainWindow.GetController<Support>().Actions.Single();
        Assert.Equal(new[] { "Our Website", "Online Documentation", "Online Store", "Customer Service Login", "About" }, action.Items.Select(i => i.Caption));
        Assert.Equal(new[] { "About WINAPP: This program is for trial only. Please purchase the license to use for production from our website http://www.melnovel.example." },
            Dialogs.CloseWhile(() => WinApp.Execute<Support>(app, "About")));
        // Opening the website is expected to fail here, so the single message box caption is the
        // site address followed by the error text.
        Assert.StartsWith("http://www.melnovel.example: ", Assert.Single(Dialogs.CloseWhile(() => WinApp.Execute<Support>(app, "Our Website"))));
    }
}
