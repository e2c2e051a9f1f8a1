/*
 * Checks the values Vehicle derives from its child records in an in-memory XPO store. These are
 * the latest odometer reading, the latest driving dates and driver, and the sums of maintenance
 * fees and driving hours. The first test asserts them on the live object and on a copy reloaded
 * through a new UnitOfWork. The other tests move a reading between vehicles and check a vehicle
 * with no children.
 */
using System;
using System.Linq;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using WINAPP.Module;
using Xunit;

public class VehicleTotalsTests {
    static DateTime Day(int day) {
        // Every reading and driving period falls in the same fixed month, so only the day number
        // orders them.
        return new DateTime(2011, 3, day);
    }
    static Odometer Reading(Session uow, Vehicle vehicle, double value, int day) {
        return new Odometer(uow) { OdometerValue = value, OdometerDate = Day(day), Vehicle = vehicle };
    }
    [Fact]
    public void VehicleReportsLastReadingLastDrivingAndTotals() {
        var store = new InMemoryDataStore();
        var uow = Db.LogOn(store);
        var vehicle = new Vehicle(uow) { VehicleID = "V1" };
        Reading(uow, vehicle, 1200, 1);
        Reading(uow, vehicle, 1850, 3);
        // Readings are added out of date order; the expected last reading is day 3 with 1850,
        // chosen by date rather than insertion order.
        Reading(uow, vehicle, 1500, 2);
        // This period ends later (day 9) but the other starts later (day 5). The expected values
        // of 5, 9 and "Yan" show that start and end are taken separately and that the driver
        // follows the latest start.
        new DrivingHistory(uow) { DrivingStartDate = Day(1), DrivingEndDate = Day(9), Driver = new Driver(uow) { DriverID = "X", DriverName = "Xu" }, DrivingHour = 1.5, Vehicle = vehicle };
        new DrivingHistory(uow) { DrivingStartDate = Day(5), DrivingEndDate = Day(6), Driver = new Driver(uow) { DriverID = "Y", DriverName = "Yan" }, DrivingHour = 2.25, Vehicle = vehicle };
        // The fees 120.5 + 79.5 sum to 200, and the driving hours 1.5 + 2.25 sum to 3.75.
        new Maintenance(uow) { MaintenanceFee = 120.5, Vehicle = vehicle };
        new Maintenance(uow) { MaintenanceFee = 79.5, Vehicle = vehicle };
        uow.CommitChanges();
        // The second element is reloaded from the store, so every value must also hold after a
        // reload.
        foreach (var v in new[] { vehicle, new UnitOfWork(store).GetObjects(typeof(Vehicle)).Cast<Vehicle>().Single() }) {
            Assert.Equal(1850, v.LastOdometer);
            Assert.Equal(Day(3), v.LastOdometerDate);
            Assert.Equal(Day(5), v.LastDrivingStartDate);
            Assert.Equal(Day(9), v.LastDrivingEndDate);
            Assert.Equal("Yan", v.LastDriver);
            Assert.Equal(200, v.TotalMaintenanceFee);
            Assert.Equal(3.75, v.TotalDrivingHour);
        }
    }
    [Fact]
    public void MovingAReadingToAnotherVehicleUpdatesTheOldOne() {
        var uow = Db.LogOn(new InMemoryDataStore());
        var first = new Vehicle(uow) { VehicleID = "V1" };
        var second = new Vehicle(uow) { VehicleID = "V2" };
        Reading(uow, first, 1200, 1);
        var latest = Reading(uow, first, 1850, 3);
        uow.CommitChanges();
        // Moving the newest reading updates the old owner at once, before any commit, falling back
        // to the day-1 reading.
        latest.Vehicle = second;
        Assert.Equal(1200, first.LastOdometer);
        Assert.Equal(Day(1), first.LastOdometerDate);
        uow.CommitChanges();
        Assert.Equal(1850, second.LastOdometer);
    }
    [Fact]
    public void VehicleWithoutChildrenHasZeroTotalsAndNoDatesOrDriver() {
        var vehicle = new Vehicle(Db.LogOn(new InMemoryDataStore())) { VehicleID = "V1" };
        // With no children, the numeric totals are zero and the date and driver values stay null.
        Assert.Equal(0.0, vehicle.LastOdometer);
        Assert.Null(vehicle.LastOdometerDate);
        Assert.Null(vehicle.LastDrivingStartDate);
        Assert.Null(vehicle.LastDrivingEndDate);
        Assert.Null(vehicle.LastDriver);
        Assert.Equal(0.0, vehicle.TotalMaintenanceFee);
        Assert.Equal(0.0, vehicle.TotalDrivingHour);
    }
}
