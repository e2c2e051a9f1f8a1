/*
 * Exercises conditional formatting on the Vehicle list view of a Windows application built from
 * WINAPPModule plus the formatting module. Rules are written straight into the application model
 * by AddRule before a list view is created, so the controller and grid editor pick them up.
 * Colours are read back through GridListEditor.GetAppearance or FormattingRuleManager.GetColorSet.
 * Separate tests cover criteria parsing against one unsaved truck and the parsing of colour
 * strings.
 */
using System;
using System.Drawing;
using System.Linq;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.ConditionalFormatting;
using DevExpress.ExpressApp.Editors;
using DevExpress.ExpressApp.Model;
using DevExpress.ExpressApp.Win;
using DevExpress.ExpressApp.Win.Editors;
using DevExpress.Persistent.Base;
using WINAPP.Module;
using Xunit;

public class ConditionalFormattingTests {
	class FormattingModule : ModuleBase {
		public FormattingModule() {
			RequiredModuleTypes.Add(typeof(WINAPPModule));
			RequiredModuleTypes.Add(typeof(ConditionalFormattingModule));
		}
	}
	static WinApplication Setup() {
		WinApplication app = new WinApplication();
		app.Setup("WINAPP", new FormattingModule());
		return app;
	}
	/// <summary>A Rule node under the List View or column node, with its colours for BackColor, then ForeColor (Empty: no target).</summary>
	static void AddRule(IModelNode node, string criteria, int priority, params Color[] colors) {
		IModelConditionalFormattingRule rule = ((IModelConditionalFormatting)node).ConditionalFormatting.AddNode<IModelConditionalFormattingRule>("Rule" + priority);
		rule.Criteria = criteria;
		rule.Priority = priority;
		// Position i is cast to ColorHighlightingTarget, so the order relies on BackColor and
		// ForeColor being the first two enum values. An Empty colour skips its target node, which
		// lets a rule set only a fore colour.
		for(int i = 0; i < colors.Length; i++) {
			if(colors[i].IsEmpty) continue;
			IModelConditionalFormattingTarget target = rule.AddNode<IModelConditionalFormattingTarget>(((ColorHighlightingTarget)i).ToString());
			target.Name = target.Id;
			target.Color = colors[i];
		}
	}
	static Color[] Colors(ColorSet set) {
		return new[] { set[ColorHighlightingTarget.BackColor], set[ColorHighlightingTarget.ForeColor] };
	}

	[Fact]
	public void VehicleRowsAndCellsTakeTheColoursOfTheirRulesByPriority() {
		WinApplication app = Setup();
		app.Logon("administrator", "000000");
		ObjectSpace objectSpace = app.CreateObjectSpace();
		foreach(string name in new[] { "Truck", "Car" }) {
			Vehicle vehicle = new Vehicle(objectSpace.Session);
			vehicle.VehicleID = vehicle.VehicleName = name;
			vehicle.PremiumAmount = name == "Truck" ? 200 : 50;
		}
		objectSpace.CommitChanges();
		// Two rules apply to trucks at row level: priority 1 gives yellow on blue by premium, and
		// priority 3 sets a white fore colour. The column rule at priority 2 paints only the
		// VehicleName cell red.
		IModelListView model = app.FindModelClass(typeof(Vehicle)).DefaultListView;
		AddRule(model, "[PremiumAmount] > 100", 1, Color.Yellow, Color.Blue);
		AddRule(model, "[VehicleName] = 'Truck'", 3, Color.Empty, Color.White);
		AddRule(model, "", 9, Color.Green); // no criteria and no colours: both dropped
		AddRule(model, "[PremiumAmount] > 0", 8);
		AddRule(model.Columns.Single(c => c.PropertyName == "VehicleName"), "[VehicleName] = 'Truck'", 2, Color.Red);
		app.MainWindow.SetView(app.CreateListView(app.CreateObjectSpace(), typeof(Vehicle), true));
		ListView list = (ListView)app.MainWindow.View;
		ConditionalFormattingController controller = app.MainWindow.GetController<ConditionalFormattingController>();
		Assert.True(controller.Active);
		GridListEditor grid = (GridListEditor)list.Editor;
		object truck = list.Editor.DataSource.Cast<Vehicle>().Single(v => v.VehicleName == "Truck");
		object car = list.Editor.DataSource.Cast<Vehicle>().Single(v => v.VehicleName == "Car");
		// Where rules overlap, the higher priority number wins. Traced for the truck: the row gets
		// yellow back from 1 and white fore from 3, which replaces 1's blue. In VehicleName, red
		// from 2 replaces yellow, while VIN keeps the row colours. The car matches only the
		// colourless rule at 8, so it gets an empty set.
		Assert.Equal(new[] { Color.Yellow, Color.White }, Colors(grid.GetAppearance(truck, "")));
		Assert.Equal(new[] { Color.Red, Color.White }, Colors(grid.GetAppearance(truck, "VehicleName")));
		Assert.Equal(new[] { Color.Yellow, Color.White }, Colors(grid.GetAppearance(truck, "VIN")));
		Assert.True(grid.GetAppearance(car, "VehicleName").IsEmpty);

		// Once the editor is replaced, the old grid answers null, while a fresh editor built from
		// the same model still yields the column rule's red.
		list.Editor = new GridListEditor(model);
		Assert.Null(grid.GetAppearance(truck, ""));
		Assert.Equal(Color.Red, ((GridListEditor)list.Editor).GetAppearance(truck, "VehicleName")[ColorHighlightingTarget.BackColor]);

		// With a plain ListEditor as the editor type, the controller is expected to deactivate.
		model.EditorType = typeof(ListEditor);
		app.MainWindow.SetView(app.CreateListView(app.CreateObjectSpace(), typeof(Vehicle), true));
		Assert.False(controller.Active);
	}

	/// <summary>
	/// Each criterion is tested against a truck with premium 200.5, status 'In use', and no
	/// description or insurance company. True means the rule colours it, false that it does not,
	/// and null that building FormattingRuleManager throws FormatException. The And/Or rows check
	/// that And binds tighter than Or unless parentheses say otherwise.
	/// </summary>
	[Theory]
	[InlineData("[VehicleName] = 'Truck'", true)]
	[InlineData("VehicleName <> 'Truck'", false)]
	[InlineData("[PremiumAmount] > 200", true)]
	[InlineData("[PremiumAmount] >= 200.5", true)]
	[InlineData("[PremiumAmount] < 200.5", false)]
	[InlineData("[PremiumAmount] <= -1", false)]
	[InlineData("[RenewalDate] < #2011-01-01#", true)]
	[InlineData("[Description] Is Null And [Description] = Null", true)]
	[InlineData("Not [VehicleName] Is Null", true)]
	[InlineData("[VehicleStatus.VehicleStatusName] = 'In use'", true)]
	[InlineData("[InsuranceCompany.InsuranceCompanyName] Is Null", true)]
	[InlineData("[VehicleName] = 'Truck' Or [PremiumAmount] > 1000 And [VehicleName] = 'Car'", true)]
	[InlineData("([VehicleName] = 'Truck' Or [PremiumAmount] > 1000) And [VehicleName] = 'Car'", false)]
	[InlineData("([VehicleName] = 'Car') = False And [VehicleName] > 'Car'", true)]
	[InlineData("[VehicleName] =", null)]
	[InlineData("[Description] Is 'x'", null)]
	[InlineData("([PremiumAmount] > 1", null)]
	[InlineData("[PremiumAmount] ~ 1", null)]
	public void RuleCriteriaPickTheVehiclesTheyDescribe(string criteria, bool? fits) {
		WinApplication app = Setup();
		AddRule(app.FindModelClass(typeof(Vehicle)).DefaultListView, criteria, 1, Color.Red);
		ListView list = app.CreateListView(app.CreateObjectSpace(), typeof(Vehicle), true);
		Vehicle truck = new Vehicle(list.ObjectSpace.Session);
		truck.VehicleName = "Truck";
		truck.PremiumAmount = 200.5;
		truck.RenewalDate = new DateTime(2010, 5, 1);
		truck.VehicleStatus = new VehicleStatus(list.ObjectSpace.Session);
		truck.VehicleStatus.VehicleStatusName = "In use";
		if(fits == null)
			Assert.Throws<FormatException>(() => new FormattingRuleManager(list));
		else
			Assert.Equal(fits, !new FormattingRuleManager(list).GetColorSet(truck).IsEmpty);
	}

	/// <summary>
	/// A six-digit hex value, with # or 0x, gets full alpha; eight digits keep their own alpha; a
	/// colour name is looked up.
	/// </summary>
	[Theory]
	[InlineData("#FF0000", 0xFFFF0000)]
	[InlineData("0x00FF00", 0xFF00FF00)]
	[InlineData("#00FF0000", 0x00FF0000)]
	[InlineData("Blue", 0xFF0000FF)]
	public void ParseColorReadsHexAndNames(string text, uint argb) {
		Assert.Equal((int)argb, FormattingRule.ParseColor(text).ToArgb());
	}
}
