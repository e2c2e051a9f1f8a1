/*
 * Checks WINAPP.Module business objects in an in-memory XPO store opened through Db.LogOn. One
 * test creates an instance of each class in the module assembly that has a LastUpdateUser
 * property, commits, and reads them back through a fresh UnitOfWork to check the saved user and
 * time stamps. The other tests check that assigning a different parent reference clears the
 * dependent references below it.
 */
using System;
using System.Linq;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using WINAPP.Module;
using Xunit;

public class RecordTests {
    [Fact]
    public void EveryBusinessClassSavedIsStampedWithUserAndTime() {
        var store = new InMemoryDataStore();
        var uow = Db.LogOn(store);
        // Classes are found by the LastUpdateUser property, so adding such a class to the module
        // adds it here and changes the expected count of 18.
        var types = typeof(Vehicle).Assembly.GetTypes().Where(t => t.GetProperty("LastUpdateUser") != null).ToList();
        foreach (var type in types) {
            var record = Activator.CreateInstance(type, uow);
            // A string key gets a value before saving; "K1" is enough because each class gets only
            // one object. Classes without such a key are saved as created.
            type.GetProperties().FirstOrDefault(p => p.IsDefined(typeof(KeyAttribute), true) && p.PropertyType == typeof(string))?.SetValue(record, "K1");
        }
        // This is taken before the commit, so each stamp must fall between this moment and the
        // read-back.
        var before = DateTime.Now;
        uow.CommitChanges();
        // A separate UnitOfWork on the same store sees what was persisted rather than the objects
        // held by uow.
        var check = new UnitOfWork(store);
        foreach (var type in types) {
            // Single also checks that the commit stored exactly one row per class.
            var record = check.GetObjects(type).Cast<object>().Single();
            Assert.Equal("tester", type.GetProperty("LastUpdateUser").GetValue(record));
            Assert.InRange((DateTime)type.GetProperty("LastUpdateTime").GetValue(record), before, DateTime.Now);
        }
        Assert.Equal(18, types.Count);
    }
    [Theory, InlineData(false), InlineData(true)]
    public void ChoosingAnotherMainCategoryClearsCategoryAndSubCategory(bool another) {
        var uow = Db.LogOn(new InMemoryDataStore());
        var main = new MainCategory(uow);
        var category = new Category(uow) { MainCategory = main };
        var sub = new SubCategory(uow) { Category = category };
        var vehicle = new Vehicle(uow) { MainCategory = main, Category = category, SubCategory = sub };
        // With another false, the same MainCategory is assigned again, which must keep Category
        // and SubCategory; only a different one clears both.
        vehicle.MainCategory = another ? new MainCategory(uow) : main;
        Assert.Equal(another ? null : category, vehicle.Category);
        Assert.Equal(another ? null : sub, vehicle.SubCategory);
    }
    [Fact]
    public void ChoosingAnotherCountryClearsProvinceCityAndDistrict() {
        var uow = Db.LogOn(new InMemoryDataStore());
        var driver = Chain(uow, new MyCountry(uow) { CountryCode = "A" });
        // Replacing the country must clear every level below it: province, city and district.
        driver.MyCountry = new MyCountry(uow) { CountryCode = "B" };
        Assert.Null(driver.Province);
        Assert.Null(driver.City);
        Assert.Null(driver.District);
    }
    /// <summary>A driver in country, with a province of it, a city and a district.</summary>
    static Driver Chain(Session uow, MyCountry country) {
        var province = new Province(uow) { ProvinceCode = "P", MyCountry = country };
        var city = new City(uow) { CityCode = "C", Province = province };
        var district = new District(uow) { DistrictCode = "D", City = city };
        return new Driver(uow) { DriverID = "1", MyCountry = country, Province = province, City = city, District = district };
    }
}
