using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Application = System.Windows.Forms.Application;
using Form = System.Windows.Forms.Form;
using Timer = System.Windows.Forms.Timer;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Actions;
using DevExpress.ExpressApp.SystemModule;
using DevExpress.ExpressApp.Win;
using MiniExcelLibs;
using WINAPP.Module.Win;

static class Dialogs {
    /// <summary>
    /// Runs the action and closes each window it opens (message boxes and file dialogs are real Windows Forms
    /// under Xvfb) from a timer ticking in their modal loop. Returns each window's caption and, for a message
    /// box, its text, which Mono's message box keeps in a private field.
    /// </summary>
    public static List<string> CloseWhile(Action action) {
        var seen = new List<string>();
        using (var timer = new Timer { Interval = 200 }) {
            timer.Tick += delegate {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList()) {
                    var textField = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    seen.Add(textField == null ? form.Text : form.Text + ": " + textField.GetValue(form));
                    form.Close();
                }
            };
            timer.Start();
            action();
        }
        return seen;
    }
}

static class WinApp {
    /// <summary>WINAPP's Windows Forms application set up and logged on as the administrator.</summary>
    public static WinApplication LogOn() {
        var app = new WinApplication();
        app.Setup("WINAPP", new WINAPPWindowsFormsModule());
        app.Logon("administrator", "000000");
        return app;
    }
    /// <summary>Shows the class's list view through the navigation action.</summary>
    public static ListView Show(XafApplication app, Type type) {
        var navigation = app.MainWindow.GetController<ShowNavigationItemController>().ShowNavigationItemAction;
        navigation.DoExecute(navigation.Items.SelectMany(i => i.Items).Single(i => (Type)i.Data == type));
        return (ListView)app.MainWindow.View;
    }
    public static void Execute<TController>(XafApplication app, string caption) where TController : Controller {
        var action = (SingleChoiceAction)app.MainWindow.GetController<TController>().Actions.Single();
        action.DoExecute(action.Items.Single(i => i.Caption == caption));
    }
    /// <summary>A workbook whose first worksheet has the header row and the rows given.</summary>
    public static string Workbook(string[] header, params object[][] rows) {
        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
        MiniExcel.SaveAs(path, rows.Select(r => header.Zip(r, (h, v) => new { h, v }).ToDictionary(c => c.h, c => c.v)).ToList());
        return path;
    }
}
