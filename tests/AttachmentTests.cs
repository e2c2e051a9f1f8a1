/*
 * Checks the VehicleAttachment lifecycle in an in-memory XPO store. A new attachment's UpdatedBy
 * starts empty, and after commit it reads as the logged-on user plus a timestamp. A remark edited
 * in a separate unit of work is kept, and deleting the owning vehicle removes its attachment.
 */
using System;
using System.Linq;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using WINAPP.Module;
using Xunit;

public class AttachmentTests {
    [Fact]
    public void AttachmentShowsWhoSavedItKeepsAnEditedRemarkAndIsDeletedWithItsVehicle() {
        var store = new InMemoryDataStore();
        var uow = Db.LogOn(store);
        var vehicle = new Vehicle(uow) { VehicleID = "V1" };
        Assert.Equal("", new VehicleAttachment(uow) { Vehicle = vehicle }.UpdatedBy);
        uow.CommitChanges();
        var shown = new UnitOfWork(store).GetObjects(typeof(VehicleAttachment)).Cast<VehicleAttachment>().Single().UpdatedBy;
        Assert.StartsWith("tester at : ", shown);
        // Substring(12) drops the 12-character "tester at : " prefix so only the timestamp is
        // parsed; the one-minute window covers the time the commit took.
        Assert.InRange(DateTime.ParseExact(shown.Substring(12), "dd/MM/yyyy HH:mm", null), DateTime.Now.AddMinutes(-1), DateTime.Now);
        var edit = new UnitOfWork(store);
        edit.GetObjects(typeof(VehicleAttachment)).Cast<VehicleAttachment>().Single().Remarks = "front";
        edit.CommitChanges();
        Assert.Equal("front", new UnitOfWork(store).GetObjects(typeof(VehicleAttachment)).Cast<VehicleAttachment>().Single().Remarks);
        uow.Delete(vehicle);
        uow.CommitChanges();
        Assert.Empty(new UnitOfWork(store).GetObjects(typeof(VehicleAttachment)));
    }
}
