// Stand-in for the test framework's Windows Forms application adapter: runs the application that config.xml names
// in-process on the stand-in application, logs on, and offers the active window's actions, the current detail
// view's editors, the list views and the window itself to the script commands.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.EasyTest.Framework;
using DevExpress.ExpressApp.Actions;
using DevExpress.ExpressApp.Editors;
using DevExpress.ExpressApp.Win.Layout;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;

[assembly: Adapter(typeof(DevExpress.ExpressApp.EasyTest.WinAdapter))]

namespace DevExpress.ExpressApp.EasyTest {
	/// <summary>
	/// The Application element of config.xml gives the root module type (Module), and may give the application type
	/// (ApplicationType, XafApplication by default), its name (ApplicationName), UserName, Password and the log file
	/// the adapter writes the application's steps to (LogFileName). A question the application asks (a Delete's
	/// confirmation) becomes the active window; the action it asked for runs again, confirmed, when the script
	/// answers Yes.
	/// </summary>
	public class WinAdapter : IApplicationAdapter, ICommandAdapter {
		static readonly string[] DialogButtons = { "Yes", "No" };
		XafApplication application;
		string logFileName;
		Form mainForm, confirmationForm;
		Action running, awaitingAnswer;
		bool answeringYes;

		public ICommandAdapter RunApplication(TestApplication testApplication) {
			logFileName = testApplication.FindParamValue("LogFileName");
			// Reopening keeps the application and so its data; it logs on again.
			if(application == null) {
				string applicationType = testApplication.FindParamValue("ApplicationType");
				application = (XafApplication)Activator.CreateInstance(applicationType == null ? typeof(XafApplication) : Type.GetType(applicationType, true));
				application.Setup(testApplication.FindParamValue("ApplicationName") ?? testApplication.Name,
					(ModuleBase)Activator.CreateInstance(Type.GetType(testApplication.GetParamValue("Module"), true)));
				application.ConfirmationRequested += Application_ConfirmationRequested;
				application.ViewShown += Application_ViewShown;
			}
			string userName = testApplication.FindParamValue("UserName");
			application.Logon(userName, testApplication.FindParamValue("Password"));
			mainForm = new Form { Text = application.Model.Title };
			Log("Logged on as " + userName);
			return this;
		}
		public void CloseApplication(TestApplication testApplication) {
			if(application.MainWindow != null) application.MainWindow.SetView(null);
			CloseForms();
			Log("Closed");
		}
		public void KillApplication(TestApplication testApplication) {
			CloseForms();
			application = null;
		}
		void CloseForms() {
			foreach(Form form in new[] { confirmationForm, mainForm })
				if(form != null) form.Dispose();
			confirmationForm = mainForm = null;
			awaitingAnswer = null;
		}
		internal void Log(string text) {
			if(logFileName != null) File.AppendAllText(logFileName, DateTime.Now.ToString("s") + " " + text + Environment.NewLine);
		}
		void Application_ViewShown(object sender, ViewShownEventArgs e) {
			Log("View shown: " + e.TargetFrame.View.Id);
			if(mainForm == null) return;
			mainForm.Text = e.TargetFrame.View.Model.Caption + " - " + application.Model.Title;
			mainForm.Controls.Clear();
			Control control = e.TargetFrame.View.Control as Control;
			if(control != null) mainForm.Controls.Add(control);
		}
		/// <summary>Confirms while the script answers Yes; otherwise the question waits as the active window.</summary>
		void Application_ConfirmationRequested(object sender, ConfirmationEventArgs e) {
			if(answeringYes) {
				e.Confirmed = true;
				return;
			}
			Log("Asked: " + e.Message);
			awaitingAnswer = running;
			confirmationForm = new Form { Text = application.Model.Title };
			confirmationForm.Controls.Add(new Label { Text = e.Message, Dock = DockStyle.Fill });
		}
		/// <summary>Runs what an action control does; a question it asks can run it again.</summary>
		internal void Execute(string name, Action action) {
			Log("Executing " + name);
			running = action;
			try {
				action();
			}
			finally {
				running = null;
			}
		}
		void Answer(string button) {
			Log("Answered " + button);
			Action action = awaitingAnswer;
			awaitingAnswer = null;
			confirmationForm.Dispose();
			confirmationForm = null;
			if(button != "Yes" || action == null) return;
			answeringYes = true;
			try {
				action();
			}
			finally {
				answeringYes = false;
			}
		}
		/// <summary>Acts with the named action of the active window, as the Action command does.</summary>
		internal void Act(string actionName, string value) {
			ITestControl action = CreateTestControl(TestControlType.Action, actionName);
			Command.CheckControlEnabled(action);
			action.GetInterface<IControlAct>().Act(value);
		}
		internal XafApplication Application { get { return application; } }
		Form ActiveForm { get { return confirmationForm ?? mainForm; } }
		string ActiveWindowText { get { return confirmationForm != null ? confirmationForm.Controls[0].Text : mainForm.Text; } }

		public ITestControl CreateTestControl(string controlType, string name) {
			ITestControl control = FindControl(controlType, name);
			if(control == null)
				throw new AdapterOperationException(string.Format("Cannot find the '{0}' {1} in the '{2}' window", name, controlType, ActiveWindowText));
			return control;
		}
		public bool IsControlExist(string controlType, string name) {
			return FindControl(controlType, name) != null;
		}
		/// <summary>While a question waits, its window is the only one: its buttons are its actions.</summary>
		ITestControl FindControl(string controlType, string name) {
			View view = application.MainWindow.View;
			switch(controlType) {
				case TestControlType.Dialog:
					return new DialogControl(this);
				case TestControlType.Action:
					if(confirmationForm != null) return DialogButtons.Contains(name) ? new DialogButton(this, name) : null;
					ActionBase action = application.MainWindow.Controllers.Where(c => c.Active).SelectMany(c => c.Actions)
						.FirstOrDefault(a => a.Active && (a.Caption == name || a.Id == name));
					return action == null ? null : new ActionControl(this, action);
				case TestControlType.Field:
					DetailView detailView = view as DetailView;
					PropertyEditor editor = confirmationForm != null || detailView == null ? null
						: detailView.Items.OfType<PropertyEditor>().FirstOrDefault(i => !(i is ListPropertyEditor) && (i.Caption == name || i.PropertyName == name) && Shown(detailView, i));
					return editor == null ? null : new FieldControl(name, editor.View.ObjectSpace, editor.CurrentObject, editor.MemberInfo, editor.AllowEdit, false);
				case TestControlType.Table:
					if(confirmationForm != null) return null;
					ListView listView = view as ListView;
					if(listView != null) return string.IsNullOrEmpty(name) || name == listView.Model.Caption || name == listView.Id ? new TableControl(this, name, listView, null) : null;
					ListPropertyEditor nested = view == null ? null : ((DetailView)view).Items.OfType<ListPropertyEditor>().FirstOrDefault(i => (i.Caption == name || i.PropertyName == name) && Shown((DetailView)view, i));
					return nested == null ? null : new TableControl(this, name, nested.ListView, nested);
			}
			throw new AdapterException("Unknown control type: " + controlType);
		}
		/// <summary>An item is shown unless its layout item, or a group holding it, is hidden (editor state rules hide them).</summary>
		static bool Shown(DetailView view, ViewItem item) {
			WinLayoutManager layout = view.LayoutManager as WinLayoutManager;
			BaseLayoutItem layoutItem = layout == null || layout.Container == null ? null : LayoutItems(layout.Container.Root).FirstOrDefault(i => i is LayoutControlItem && i.Name == item.Id);
			if(layoutItem != null && !((LayoutControlItem)layoutItem).ContentVisible) return false;
			for(; layoutItem != null; layoutItem = layoutItem.Parent ?? (BaseLayoutItem)((layoutItem as LayoutGroup)?.ParentTabbedGroup))
				if(layoutItem.Visibility == LayoutVisibility.Never) return false;
			return true;
		}
		static IEnumerable<BaseLayoutItem> LayoutItems(BaseLayoutItem item) {
			IEnumerable<BaseLayoutItem> children = item is LayoutGroup ? ((LayoutGroup)item).Items : item is TabbedGroup ? ((TabbedGroup)item).TabPages : Enumerable.Empty<BaseLayoutItem>();
			return new[] { item }.Concat(children.SelectMany(LayoutItems));
		}

		/// <summary>The active window: the waiting question's, else the main window showing the current view.</summary>
		class DialogControl : TestControl, IControlReadOnlyText, ITestWindow {
			readonly WinAdapter adapter;
			public DialogControl(WinAdapter adapter) : base("Dialog") { this.adapter = adapter; }
			public string Text { get { return adapter.ActiveWindowText; } }
			public IntPtr GetActiveWindowHandle() { return adapter.ActiveForm.Handle; }
			public void SetWindowSize(int width, int height) { adapter.ActiveForm.Size = new Size(width, height); }
		}
		class DialogButton : TestControl, IControlAct {
			readonly WinAdapter adapter;
			public DialogButton(WinAdapter adapter, string name) : base(name) { this.adapter = adapter; }
			public void Act(string value) { adapter.Answer(Name); }
		}
		/// <summary>An action of the active window; a choice action acts with the item named by its value.</summary>
		class ActionControl : TestControl, IControlAct, IControlEnabled, IControlReadOnlyText, IControlHint {
			readonly WinAdapter adapter;
			readonly ActionBase action;
			public ActionControl(WinAdapter adapter, ActionBase action) : base(action.Caption) {
				this.adapter = adapter;
				this.action = action;
			}
			public bool Enabled { get { return action.Enabled; } }
			public string Hint { get { return action.ToolTip ?? ""; } }
			/// <summary>A choice action's selected item, a simple action's caption.</summary>
			public string Text {
				get {
					SingleChoiceAction choice = action as SingleChoiceAction;
					return choice == null ? action.Caption : choice.SelectedItem == null ? "" : choice.SelectedItem.Caption;
				}
			}
			public void Act(string value) {
				SimpleAction simple = action as SimpleAction;
				SingleChoiceAction choice = action as SingleChoiceAction;
				if(simple != null && string.IsNullOrEmpty(value))
					adapter.Execute(Name, simple.DoExecute);
				else if(choice != null) {
					ChoiceActionItem item = FindItem(choice.Items, value);
					if(item == null)
						throw new AdapterOperationException(string.Format("The '{0}' action has no '{1}' item", Name, value));
					adapter.Execute(Name + "(" + value + ")", () => choice.DoExecute(item));
				}
				else
					throw new AdapterOperationException(string.Format("The '{0}' action cannot be executed with '{1}'", Name, value));
			}
			/// <summary>A path of captions from the top ("Main.Vehicle"), or one caption at any depth ("Vehicle").</summary>
			static ChoiceActionItem FindItem(List<ChoiceActionItem> items, string value) {
				if(string.IsNullOrEmpty(value)) return null;
				ChoiceActionItem item = null;
				List<ChoiceActionItem> level = items;
				foreach(string caption in value.Split('.')) {
					item = level.FirstOrDefault(i => i.Caption == caption);
					if(item == null) break;
					level = item.Items;
				}
				return item ?? Descendants(items).FirstOrDefault(i => i.Caption == value);
			}
			static IEnumerable<ChoiceActionItem> Descendants(List<ChoiceActionItem> items) {
				return items.SelectMany(i => new[] { i }.Concat(Descendants(i.Items)));
			}
		}
	}
}
