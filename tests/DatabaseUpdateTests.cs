/*
 * Runs the module's Updater twice over one in-memory store and checks that the second run adds
 * nothing. The store must end with one administrator in the Administrators role and exactly two
 * roles, whose permissions are compared as sorted text.
 */
using System;
using System.Linq;
using DevExpress.ExpressApp.Security;
using DevExpress.Persistent.BaseImpl;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using WINAPP.Module;
using Xunit;

public class DatabaseUpdateTests {
    [Fact]
    public void UpdaterRunTwiceLeavesOneAdministratorTwoRolesAndTheirPermissions() {
        var store = new InMemoryDataStore();
        for (int run = 0; run < 2; run++) {
            var uow = new UnitOfWork(store);
            new Updater(uow, new Version(1, 0)).UpdateDatabaseAfterUpdateSchema();
            uow.CommitChanges();
        }
        var session = new UnitOfWork(store);
        var admin = session.GetObjects(typeof(User)).Cast<User>().Single();
        Assert.Equal("administrator", admin.UserName);
        Assert.True(admin.ComparePassword("000000"));
        Assert.Equal(new[] { "Administrators" }, admin.Roles.Select(r => r.Name));
        var roles = session.GetObjects(typeof(Role)).Cast<Role>().ToDictionary(r => r.Name, Describe);
        Assert.Equal(new[] { "Administrators", "Users" }, roles.Keys.OrderBy(k => k));
        Assert.Equal(new[] { "Model Allow", "Object Read, Write, Create, Delete, Navigate Allow" }, roles["Administrators"]);
        Assert.Equal(new[] { "Model Deny", "Object Delete Deny", "Object Read, Write, Create, Delete, Navigate Allow",
            "Role Read, Write, Create, Delete, Navigate Deny", "User Navigate Allow", "User Write, Create, Delete Deny" }, roles["Users"]);
    }
    /// <summary>
    /// Turns each stored permission into text: object permissions as type, access and modifier, and
    /// any other permission cast to EditModelPermission. Ordinal sorting makes the comparison
    /// independent of storage order.
    /// </summary>
    static string[] Describe(Role role) {
        return role.PersistentPermissions.Select(p => p.Permission is ObjectAccessPermission o
            ? o.ObjectType.Name + " " + o.ObjectAccess + " " + o.Modifier
            : "Model " + ((EditModelPermission)p.Permission).Modifier).OrderBy(s => s, StringComparer.Ordinal).ToArray();
    }
}
