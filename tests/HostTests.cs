/*
 * Checks the application host end to end. Setup with WINAPPModule yields three modules in a fixed
 * order, and logon rejects a wrong password. A vehicle is then created, saved and deleted through
 * the navigation, new, save, close and delete actions. Other tests check that scheduler settings
 * show only for list views whose editor owns a scheduler storage, and that the customization
 * module exposes only the assembly it is given.
 */
using System;
using System.Linq;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Editors;
using DevExpress.ExpressApp.Model;
using DevExpress.ExpressApp.Objects;
using DevExpress.ExpressApp.Scheduler;
using DevExpress.ExpressApp.SystemModule;
using DevExpress.Persistent.BaseImpl;
using DevExpress.XtraScheduler;
using WINAPP.Module;
using Xunit;

// SecuritySystem.CurrentUser is one for the process: tests that log on must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class HostTests {
	[Fact]
	public void WinappSetsUpLogsOnAndEditsVehicles() {
		XafApplication app = new XafApplication();
		app.Setup("WINAPP", new WINAPPModule());
		Assert.Equal(new[] { typeof(SystemModule), typeof(BusinessClassLibraryCustomizationModule), typeof(WINAPPModule) }, app.Modules.Select(m => m.GetType()));
		Assert.NotNull(app.FindModelClass(typeof(Vehicle)));
		Assert.Throws<UnauthorizedAccessException>(() => app.Logon("administrator", "wrong"));
		app.Logon("administrator", "000000");
		Assert.Equal("Administrators", ((User)SecuritySystem.CurrentUser).Roles.Single().Name);

		SingleChoiceActionNavigate(app, "Main", "Vehicle");
		ListView list = (ListView)app.MainWindow.View;
		Assert.Equal(new[] { "VehicleID", "VehicleName", "VIN", "VehiclePhoto" }, ((IModelListView)list.Model).Columns.Select(c => c.PropertyName));
		app.MainWindow.GetController<NewObjectViewController>().NewObjectAction.DoExecute();
		DetailView detail = (DetailView)app.MainWindow.View;
		((Vehicle)detail.CurrentObject).VehicleID = "V1";
		app.MainWindow.GetController<ModificationsController>().SaveAction.DoExecute();
		app.MainWindow.GetController<CloseWindowController>().CloseAction.DoExecute();
		list = (ListView)app.MainWindow.View;
		list.CurrentObject = Assert.IsType<Vehicle>(Assert.Single(list.Editor.DataSource));

		var delete = app.MainWindow.GetController<DeleteObjectsViewController>().DeleteAction;
		// With no ConfirmationRequested handler, the first delete leaves the object in place; once
		// a handler sets Confirmed, the second delete removes it.
		delete.DoExecute();
		Assert.Single(list.Editor.DataSource);
		app.ConfirmationRequested += (s, e) => e.Confirmed = true;
		delete.DoExecute();
		Assert.Empty(list.Editor.DataSource);
	}
	/// <summary>
	/// Finds the item by group caption and then by item caption; Single throws if either caption is
	/// missing or repeated.
	/// </summary>
	static void SingleChoiceActionNavigate(XafApplication app, string group, string caption) {
		var navigation = app.MainWindow.GetController<ShowNavigationItemController>().ShowNavigationItemAction;
		navigation.DoExecute(navigation.Items.Single(i => i.Caption == group).Items.Single(i => i.Caption == caption));
	}

	class SchedulerModule : ModuleBase {
		public SchedulerModule() { RequiredModuleTypes.Add(typeof(WINAPPModule)); }
		/// <summary>
		/// Adds the scheduler settings interface to every list view model node, so the calculator
		/// has properties to decide on.
		/// </summary>
		public override void ExtendModelInterfaces(ModelInterfaceExtenders extenders) { extenders.Add<IModelListView, IModelListViewScheduler>(); }
	}
	/// <summary>
	/// Every storage returns null; the test only sets this type as the model's EditorType for the
	/// visibility calculator.
	/// </summary>
	class SchedulerEditor : ListEditor, ISchedulerStorageOwner {
		public SchedulerEditor(IModelListView model) : base(model) { }
		public SchedulerStorageBase StorageBase { get { return null; } }
		public AppointmentStorageBase Appointments { get { return null; } }
		public AppointmentMappingInfo AppointmentsMappings { get { return null; } }
		public ResourceStorageBase Resources { get { return null; } }
		public ResourceMappingInfo ResourcesMappings { get { return null; } }
	}
	[Fact]
	public void SchedulerSettingsShowOnlyForSchedulerEditors() {
		XafApplication app = new XafApplication();
		app.Setup("WINAPP", new SchedulerModule());
		IModelListView listView = app.FindModelClass(typeof(Vehicle)).DefaultListView;
		ModelListViewSchedulerVisibilityCalculator calculator = new ModelListViewSchedulerVisibilityCalculator();
		listView.EditorType = typeof(ListEditor);
		Assert.False(calculator.IsVisible(listView, "VisibleResourcesCount"));
		listView.EditorType = typeof(SchedulerEditor);
		Assert.True(calculator.IsVisible(listView, "VisibleResourcesCount"));
		// With nothing set, VisibleResourcesCount is expected to read 5.
		Assert.Equal(5, ((IModelListViewScheduler)listView).VisibleResourcesCount);
	}

	[Fact]
	public void CustomizationModuleHandsItsAssemblyToTheApplication() {
		// Passing Vehicle's assembly lets the model find Vehicle; the parameterless constructor
		// gives no assembly, so the class is absent.
		XafApplication with = new XafApplication();
		with.Setup("WINAPP", new BusinessClassLibraryCustomizationModule(typeof(Vehicle).Assembly));
		Assert.NotNull(with.FindModelClass(typeof(Vehicle)));
		XafApplication without = new XafApplication();
		without.Setup("WINAPP", new BusinessClassLibraryCustomizationModule());
		Assert.Null(without.FindModelClass(typeof(Vehicle)));
	}
}
