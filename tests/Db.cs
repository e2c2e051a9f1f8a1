using DevExpress.ExpressApp;
using DevExpress.Persistent.BaseImpl;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;

static class Db {
    /// <summary>A unit of work on the store, with "tester" logged on.</summary>
    public static UnitOfWork LogOn(InMemoryDataStore store) {
        var uow = new UnitOfWork(store);
        SecuritySystem.CurrentUser = new User(uow) { UserName = "tester" };
        return uow;
    }
}
