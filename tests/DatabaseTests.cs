/*
 * Checks the Access helpers from TestAccessDatabase: the .mdb file is backed up, restored over
 * later changes and dropped. A restore with no backup file leaves the database as it is, and a
 * data file of another kind throws instead of giving helpers.
 */
using System.IO;
using DevExpress.EasyTest.Framework;
using Xunit;

public class DatabaseTests {
    [Fact]
    public void AccessDatabaseIsBackedUpRestoredAndDropped() {
        string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        string db = Path.Combine(dir, "app.mdb"), backup = Path.Combine(dir, "app.bak");
        File.WriteAllText(db, "original");
        DatabasesUtils utils = new TestAccessDatabase(db, "app", backup).CreateDatabaseUtils();
        utils.Backup();
        File.WriteAllText(db, "changed by a test");
        utils.Restore();
        Assert.Equal("original", File.ReadAllText(db));
        utils.Drop();
        Assert.False(File.Exists(db));
        // A second Drop, after the file is gone, is expected not to throw.
        utils.Drop();
        Directory.Delete(dir, true);
    }
    [Fact]
    public void RestoreWithoutBackupFileLeavesTheDatabase() {
        string db = Path.GetTempFileName();
        File.WriteAllText(db, "current");
        new TestAccessDatabase(db, "app", db + ".missing").CreateDatabaseUtils().Restore();
        Assert.Equal("current", File.ReadAllText(db));
        File.Delete(db);
    }
    [Fact]
    public void DatabaseOfNoKnownKindHasNoUtils() {
        Assert.Throws<EasyTestException>(() => new TestOutlookDataFile("profile").CreateDatabaseUtils());
    }
}
