/*
 * Tests conditional editor state rules in a Windows application. One rule on Vehicle disables five
 * identity editors for a user in the user_vehicle role, and rules on the Gadget class hide its
 * editors while the static Gadget.Hide flag is set. The constructor sets up the application and
 * seeds the driver user; Dispose resets both static flags so they do not carry into other tests.
 * Each test logs on, shows a view in the main window and reads editor, layout or grid column state
 * back.
 */
using System;
using System.Diagnostics;
using System.Linq;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.ConditionalEditorState;
using DevExpress.ExpressApp.ConditionalEditorState.Win;
using DevExpress.ExpressApp.Editors;
using DevExpress.ExpressApp.SystemModule;
using DevExpress.ExpressApp.Win;
using DevExpress.ExpressApp.Win.Editors;
using DevExpress.ExpressApp.Win.Layout;
using DevExpress.Persistent.Base;
using DevExpress.Persistent.BaseImpl;
using DevExpress.Xpo;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using WINAPP.Module;
using Xunit;

/// <summary>A class whose rule hides all its plain editors while Hide is set.</summary>
public class Gadget : BaseObject {
	public Gadget(Session session) : base(session) { }
	/// <summary>
	/// HideGadget reads this static flag each time the rule is evaluated, so tests flip it to
	/// switch the rule on or off.
	/// </summary>
	public static bool Hide;
	public string Name { get; set; }
	public string Code { get; set; }
	[VisibleInListView(false)]
	public string Note { get; set; }
	public string Owner { get; set; }
	[EditorStateRule("HideGadget", "Name, Code, Note, Owner", ViewType.Any)]
	public static EditorState HideGadget(out bool active) {
		active = Hide;
		return EditorState.Hidden;
	}
	/// <summary>
	/// This rule is never active. Name is still expected to be hidden with the other editors, so an
	/// inactive rule does not undo an active one on the same editor.
	/// </summary>
	[EditorStateRule("NeverHidesName", "Name", ViewType.Any)]
	public static EditorState NeverHidesName(out bool active) {
		active = false;
		return EditorState.Hidden;
	}
}

public class EditorStateTests : IDisposable {
	class WinModule : ModuleBase {
		public WinModule() {
			RequiredModuleTypes.Add(typeof(WINAPPModule));
			RequiredModuleTypes.Add(typeof(ConditionalEditorStateWindowsFormsModule));
		}
	}
	static readonly string[] vehicleRuleProperties = { "VIN", "Make", "Model", "Color", "PlateNo" };
	readonly WinApplication app = new WinApplication();
	public EditorStateTests() {
		app.Setup("WINAPP", new WinModule());
		ObjectSpace objectSpace = app.CreateObjectSpace();
		User driver = new User(objectSpace.Session);
		driver.UserName = "driver";
		driver.SetPassword("1");
		// The driver's only role is user_vehicle, which the Vehicle rule reacts to in the first
		// test.
		driver.Roles.Add(new Role(objectSpace.Session));
		driver.Roles[0].Name = "user_vehicle";
		objectSpace.CommitChanges();
	}
	public void Dispose() {
		Gadget.Hide = false;
		TrackObjectChangesViewController.AllowTrackObjectChanges = false;
	}
	T Show<T>(T view) where T : View {
		app.MainWindow.SetView(view);
		return view;
	}
	DetailView ShowNew(Type type) {
		ObjectSpace objectSpace = app.CreateObjectSpace();
		return Show(app.CreateDetailView(objectSpace, objectSpace.CreateObject(type)));
	}
	/// <summary>
	/// Ids of the property editors the rules left read-only.
	/// </summary>
	static string[] Disabled(DetailView view) {
		return view.Items.OfType<PropertyEditor>().Where(e => !e.AllowEdit).Select(e => e.Id).ToArray();
	}

	[Theory]
	[InlineData("driver", "1", true)]
	[InlineData("administrator", "000000", false)]
	public void VehicleRuleDisablesIdentityEditorsForUserVehicleRole(string user, string password, bool disabled) {
		app.Logon(user, password);
		DetailView view = ShowNew(typeof(Vehicle));
		Assert.IsType<WinLayoutManager>(view.LayoutManager);
		Assert.Equal(disabled ? vehicleRuleProperties : new string[0], Disabled(view));
	}

	[Theory]
	[InlineData("commit")]
	[InlineData("reload")]
	[InlineData("current object")]
	[InlineData("edit")]
	public void VehicleRuleIsAppliedAgain(string trigger) {
		app.Logon("driver", "1");
		DetailView view = ShowNew(typeof(Vehicle));
		Assert.Equal(vehicleRuleProperties, Disabled(view));
		((Vehicle)view.CurrentObject).VehicleID = "V1";
		// The current user is switched to the administrator before the trigger, so the disabled
		// editors clear only if the trigger makes the rule run again.
		SecuritySystem.CurrentUser = view.ObjectSpace.FindObject<User>(new DevExpress.Data.Filtering.BinaryOperator("UserName", "administrator"));
		switch(trigger) {
			case "commit": app.MainWindow.GetController<ModificationsController>().SaveAction.DoExecute(); break;
			case "reload": app.MainWindow.GetController<ModificationsController>().RefreshAction.DoExecute(); break;
			case "current object": view.CurrentObject = new Vehicle(view.ObjectSpace.Session); break;
			case "edit": view.ObjectSpace.SetModified(); break;
		}
		Assert.Empty(Disabled(view));
	}

	[Theory]
	[InlineData(HideEditorMode.Remove, LayoutVisibility.Never, true)]
	[InlineData(HideEditorMode.Disabled, LayoutVisibility.Always, false)]
	public void HiddenRuleHidesLayoutItemsAndTheirEmptiedGroup(HideEditorMode mode, LayoutVisibility hidden, bool contentVisible) {
		app.Logon("administrator", "000000");
		EditorStateCustomizationDetailViewController controller = app.MainWindow.GetController<EditorStateCustomizationDetailViewController>();
		controller.HideEditorMode = mode;
		Gadget.Hide = true;
		DetailView view = ShowNew(typeof(Gadget));
		LayoutGroup root = ((WinLayoutManager)view.LayoutManager).Container.Root;
		// The Gadget layout is expected to hold one group with all the editors. In Remove mode the
		// items, the emptied group and the root become hidden; in Disabled mode the items stay
		// visible but their content is not.
		LayoutGroup editors = (LayoutGroup)root.Items.Single();
		Assert.All(editors.Items.Cast<LayoutControlItem>(), item => {
			Assert.Equal(hidden, item.Visibility);
			Assert.Equal(contentVisible, item.ContentVisible);
			Assert.False(item.ShowInCustomizationForm);
		});
		Assert.Equal(hidden, editors.Visibility);
		Assert.Equal(hidden, root.Visibility);

		Gadget.Hide = false;
		// ForceCustomization re-runs the rules after the flag is cleared, and every item must come
		// back visible and customizable.
		controller.ForceCustomization(EditorStateCustomizationContext.None);
		Assert.All(editors.Items.Cast<LayoutControlItem>(), item => Assert.True(item.Visibility == LayoutVisibility.Always && item.ContentVisible && item.ShowInCustomizationForm));
		Assert.Equal(LayoutVisibility.Always, root.Visibility);
	}

	[Fact]
	public void HiddenRuleHidesListColumnsAndKeepsTheirCellsClosed() {
		app.Logon("administrator", "000000");
		Gadget.Hide = true;
		ObjectSpace objectSpace = app.CreateObjectSpace();
		new Gadget(objectSpace.Session);
		// The listener captures trace output while the view is created. Note has
		// VisibleInListView(false), so the grid has no column for it and a message saying so is
		// expected.
		TraceListener listener = new TextListener();
		Trace.Listeners.Add(listener);
		ListView view;
		try {
			view = Show(app.CreateListView(objectSpace, typeof(Gadget), true));
		}
		finally {
			Trace.Listeners.Remove(listener);
		}
		Assert.Contains("The XafGridColumn of the 'Note' property was not found", listener.ToString());
		GridListEditor editor = (GridListEditor)view.Editor;
		Assert.All(editor.GridView.Columns, column => Assert.False(column.Visible || column.OptionsColumn.ShowInCustomizationForm));
		view.CurrentObject = view.Editor.DataSource[0];
		editor.GridView.FocusedColumn = editor.GridView.Columns[0];
		// ShowEditor must refuse the focused cell while the rule hides it, then open it once the
		// flag is cleared, without the view being shown again.
		Assert.False(editor.GridView.ShowEditor());
		Gadget.Hide = false;
		Assert.True(editor.GridView.ShowEditor());
	}
	class TextListener : TraceListener {
		readonly System.Text.StringBuilder text = new System.Text.StringBuilder();
		public override void Write(string message) { text.Append(message); }
		public override void WriteLine(string message) { text.AppendLine(message); }
		public override string ToString() { return text.ToString(); }
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void CommitsRecustomizeOnlyWhenTrackingObjectChanges(bool track) {
		TrackObjectChangesViewController.AllowTrackObjectChanges = track;
		app.Logon("administrator", "000000");
		ListView view = Show(app.CreateListView(app.CreateObjectSpace(), typeof(Gadget), true));
		// The tracking controller is active only when AllowTrackObjectChanges is set, and only
		// then does a commit re-run the rules and hide the first column.
		Assert.Equal(track, (bool)app.MainWindow.GetController<TrackObjectChangesViewController>().Active);
		Gadget.Hide = true;
		view.ObjectSpace.CommitChanges();
		Assert.Equal(!track, ((GridListEditor)view.Editor).GridView.Columns[0].Visible);
	}
}
