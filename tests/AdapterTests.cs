using System.IO;
using Xunit;

public class AdapterTests {
    /// <summary>Each script of Data/ runs one group of commands through the adapter stand-in and passes.</summary>
    [Theory]
    [InlineData("Fields")]
    [InlineData("Actions")]
    [InlineData("Tables")]
    [InlineData("Dialog")]
    public void CommandsRunThroughTheAdapter(string script) {
        string console;
        Assert.True(Executor.Run(Path.Combine(Executor.Data, script + ".ets"), out console) == 0, console);
    }
}
