/*
 * Tests ImportData.Import, which loads a workbook built by WinApp.Workbook into an object space
 * and returns a summary text. Cases cover references resolved by ID, updates on a second import, a
 * category tree built by importing parent types first, and conversion of text cells. Further cases
 * cover bad rows reported while good ones import, an empty sheet, and the role check on the import
 * action.
 */
using System;
using System.Linq;
using DevExpress.ExpressApp;
using DevExpress.Persistent.BaseImpl;
using WINAPP.Module;
using WINAPP.Module.Win;
using Xunit;

public class ImportTests {
    /// <summary>
    /// Headers are Vehicle property names, and reference columns hold the referenced object's ID,
    /// such as M1 for MainCategory.
    /// </summary>
    static readonly string[] VehicleColumns = { "VehicleID", "VehicleName", "MainCategory", "VehicleStatus", "PremiumAmount", "RenewalDate" };

    /// <summary>
    /// Stores main category M1 and status S1 for rows to refer to, then shows the Vehicle list
    /// whose object space the import writes into.
    /// </summary>
    static ListView VehiclesWithCategoryAndStatus(out XafApplication app) {
        app = WinApp.LogOn();
        var objectSpace = app.CreateObjectSpace();
        new MainCategory(objectSpace.Session).MainCategoryID = "M1";
        new VehicleStatus(objectSpace.Session).VehicleStatusID = "S1";
        objectSpace.CommitChanges();
        return WinApp.Show(app, typeof(Vehicle));
    }

    [Fact]
    public void VehiclesAreImportedWithTheirReferencesAndUpdatedOnASecondImport() {
        XafApplication app;
        var list = VehiclesWithCategoryAndStatus(out app);
        // An empty status cell leaves the reference null, and every imported vehicle records the
        // logged-on administrator as its last updater.
        var path = WinApp.Workbook(VehicleColumns,
            new object[] { "V1", "Truck", "M1", "S1", 1250.5, new DateTime(2025, 3, 1) },
            new object[] { "V2", "Van", "M1", "", 900, null });
        Assert.Equal("2 record(s) imported.", ImportData.Import(list.ObjectSpace, typeof(Vehicle), path));
        var vehicles = list.Editor.DataSource.Cast<Vehicle>().OrderBy(v => v.VehicleID).ToList();
        Assert.Equal(new[] { "Truck", "Van" }, vehicles.Select(v => v.VehicleName));
        Assert.All(vehicles, v => Assert.Equal("M1", v.MainCategory.MainCategoryID));
        Assert.Equal("S1", vehicles[0].VehicleStatus.VehicleStatusID);
        Assert.Null(vehicles[1].VehicleStatus);
        Assert.Equal(1250.5, vehicles[0].PremiumAmount);
        Assert.Equal(new DateTime(2025, 3, 1), vehicles[0].RenewalDate);
        Assert.All(vehicles, v => Assert.Equal("administrator", v.LastUpdateUser));

        // V2 already exists, so the row updates it instead of adding one: the count reads 1, and
        // the name and status change.
        path = WinApp.Workbook(VehicleColumns, new object[] { "V2", "Minivan", "M1", "S1", 950, null });
        Assert.Equal("1 record(s) imported.", ImportData.Import(list.ObjectSpace, typeof(Vehicle), path));
        var stored = app.CreateObjectSpace().GetObjects(typeof(Vehicle)).Cast<Vehicle>().OrderBy(v => v.VehicleID).ToList();
        Assert.Equal(new[] { "Truck", "Minivan" }, stored.Select(v => v.VehicleName));
        Assert.Equal("S1", stored[1].VehicleStatus.VehicleStatusID);
    }

    [Fact]
    public void MainCategoriesCategoriesAndSubCategoriesImportedInOrderBuildTheTree() {
        var objectSpace = WinApp.LogOn().CreateObjectSpace();
        // A category row names its main category by ID and a sub-category names its category, so
        // each parent type must be imported before its children.
        ImportData.Import(objectSpace, typeof(MainCategory), WinApp.Workbook(new[] { "MainCategoryID" }, new object[] { "M1" }, new object[] { "M2" }));
        ImportData.Import(objectSpace, typeof(Category), WinApp.Workbook(new[] { "CategoryID", "MainCategory" }, new object[] { "C1", "M1" }, new object[] { "C2", "M2" }, new object[] { "C3", "M2" }));
        ImportData.Import(objectSpace, typeof(SubCategory), WinApp.Workbook(new[] { "SubCategoryID", "Category" }, new object[] { "S1", "C3" }));
        var m2 = objectSpace.FindObject<MainCategory>(new DevExpress.Data.Filtering.BinaryOperator("MainCategoryID", "M2"));
        Assert.Equal(new[] { "C2", "C3" }, m2.Categorys.Cast<Category>().Select(c => c.CategoryID).OrderBy(id => id));
        Assert.Equal("S1", m2.Categorys.Cast<Category>().Single(c => c.CategoryID == "C3").SubCategorys.Cast<SubCategory>().Single().SubCategoryID);
    }

    [Fact]
    public void DriverCellsAreConvertedToEnumDateAndCountry() {
        var objectSpace = WinApp.LogOn().CreateObjectSpace();
        ImportData.Import(objectSpace, typeof(MyCountry), WinApp.Workbook(new[] { "CountryCode" }, new object[] { "VN" }));
        // The lower-case text "female" maps to SexEnum.Female, the date is read from
        // year-month-day text, and MyCountry is found by CountryCode.
        ImportData.Import(objectSpace, typeof(Driver), WinApp.Workbook(new[] { "DriverID", "Sex", "Birthday", "MyCountry" }, new object[] { "D1", "female", "1990-05-17", "VN" }));
        var driver = (Driver)objectSpace.GetObjects(typeof(Driver))[0];
        Assert.Equal(SexEnum.Female, driver.Sex);
        Assert.Equal(new DateTime(1990, 5, 17), driver.Birthday);
        Assert.Equal("VN", driver.MyCountry.CountryCode);
    }

    [Fact]
    public void RowsWithAnUnknownReferenceOrABadValueAreReportedAndLeftOut() {
        XafApplication app;
        var list = VehiclesWithCategoryAndStatus(out app);
        ImportData.Import(list.ObjectSpace, typeof(Vehicle), WinApp.Workbook(VehicleColumns, new object[] { "V1", "Truck", "M1", "S1", 1, null }));
        var path = WinApp.Workbook(VehicleColumns,
            new object[] { "V1", "Lorry", "M9", "S1", 1, null },
            new object[] { "V2", "Van", "M1", "S1", "cheap", null },
            new object[] { "V3", "Bus", "M1", "S1", 2, null },
            new object[] { "", "Car", "M1", "S1", 3, null });
        // Row numbers count the header as row 1. Traced: row 2 names an unknown main category, row
        // 3 has text in a number column, row 4 imports Bus, and row 5 lacks a VehicleID. V1 stays
        // Truck because its row failed.
        Assert.Equal("1 record(s) imported.\n3 row(s) not imported:\n"
            + "Row 2: MainCategory: there is no MainCategory 'M9'.\n"
            + "Row 3: PremiumAmount: 'cheap' is not a Double.\n"
            + "Row 5: no VehicleID.", ImportData.Import(list.ObjectSpace, typeof(Vehicle), path));
        Assert.Equal(new[] { "Bus", "Truck" }, app.CreateObjectSpace().GetObjects(typeof(Vehicle)).Cast<Vehicle>().Select(v => v.VehicleName).OrderBy(n => n));
    }

    [Fact]
    public void AnEmptySheetImportsNothing() {
        XafApplication app;
        var list = VehiclesWithCategoryAndStatus(out app);
        // A sheet with headers but no rows gives a zero count and no vehicles.
        Assert.Equal("0 record(s) imported.", ImportData.Import(list.ObjectSpace, typeof(Vehicle), WinApp.Workbook(VehicleColumns)));
        Assert.Empty(list.Editor.DataSource);
    }

    [Fact]
    public void OnlyAUserWithTheImportRoleReachesTheFileDialog() {
        var app = WinApp.LogOn();
        var objectSpace = app.CreateObjectSpace();
        var user = new User(objectSpace.Session);
        user.UserName = "clerk";
        user.SetPassword("1");
        var role = new Role(objectSpace.Session);
        // A role named IMPORT: plus a type name grants import for that type only, so the clerk
        // reaches the Driver dialog but gets the permission message for Vehicle.
        role.Name = "IMPORT:Driver";
        user.Roles.Add(role);
        objectSpace.CommitChanges();
        app.Logon("clerk", "1");
        WinApp.Show(app, typeof(Driver));
        Assert.Equal(new[] { "Import Data from Excel: Driver" }, Dialogs.CloseWhile(() => WinApp.Execute<ImportData>(app, "Driver")));
        Assert.Equal(new[] { ": You do not have permission to access this function." }, Dialogs.CloseWhile(() => WinApp.Execute<ImportData>(app, "Vehicle")));
    }
}
