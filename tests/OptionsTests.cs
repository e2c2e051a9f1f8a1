/*
 * Loads an options XML from memory with Options.LoadOptions and checks how aliases in square
 * brackets expand inside application and database paths. The profile name picks which of two
 * same-named aliases applies. The overrides string replaces aliases with semicolon-separated
 * Name=Value pairs, and %NAME% in an alias value reads an environment variable the test sets.
 */
using System;
using System.IO;
using System.Text;
using DevExpress.EasyTest.Framework;
using Xunit;

public class OptionsTests {
    const string Config = @"<?xml version=""1.0"" encoding=""utf-8""?>
<Options DefaultTimeout=""3"">
  <Applications>
    <Application Name=""Win"" FileName=""[Bin]\app.exe"" AdapterFileName=""[Adapter]"" />
  </Applications>
  <TestDatabases>
    <AccessDatabase DBName=""db"" DBSourceLocation=""[Bin]\db.mdb"" Backupfilename=""db.bak"" />
  </TestDatabases>
  <Aliases>
    <Alias Name=""Root"" Value=""C:"" />
    <Alias Name=""Root"" Value=""D:"" ProfileName=""Web"" />
    <Alias Name=""Bin"" Value=""[Root]\bin"" />
    <Alias Name=""Adapter"" Value=""%EASYTEST_OPTIONS_TEST%.dll"" />
  </Aliases>
</Options>";
    [Theory]
    [InlineData(null, null, @"C:\bin")]
    [InlineData("Web", null, @"D:\bin")]
    [InlineData("Web", "Root=E:;Bin=F:", @"F:")]
    [InlineData("Web", "Bin=F:&G", @"F:&G")]
    public void AliasesFollowProfileAndOverrides(string profile, string overrides, string bin) {
        // The Adapter alias refers to this variable, so AdapterFileName resolves to "Adapter.dll".
        Environment.SetEnvironmentVariable("EASYTEST_OPTIONS_TEST", "Adapter");
        Options options = Options.LoadOptions(new MemoryStream(Encoding.UTF8.GetBytes(Config)), profile, overrides);
        Assert.Equal(3, options.DefaultTimeout);
        // For profile Web with "Root=E:;Bin=F:", Bin itself is overridden to F:, so the Root
        // override has no effect and FileName becomes F:\app.exe; in the "F:&G" case the ampersand
        // is kept as written.
        Assert.Equal(bin + @"\app.exe", options.Applications["Win"].GetParamValue("FileName"));
        Assert.Equal("Adapter.dll", options.Applications["Win"].AdapterFileName);
        Assert.Equal(bin + @"\db.mdb", ((TestAccessDatabase)options.TestDatabases["db"]).DBSourceLocation);
        Assert.Equal(new[] { profile, overrides }, new[] { options.ProfileName, options.Overrides });
    }
}
