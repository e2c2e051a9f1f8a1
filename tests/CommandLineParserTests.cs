/*
 * Checks how CommandLineParser maps its dash-colon options to properties and how it rejects
 * malformed or unknown arguments.
 */
using System;
using DevExpress.EasyTest.Framework;
using Xunit;

public class CommandLineParserTests {
    [Fact]
    public void DocumentedOptionsAreRead() {
        CommandLineParser parser = new CommandLineParser(new[] { "Tests", "-p:Web", "-o:A=1;B=2", "-d:5", "-l:log.xml" });
        Assert.Equal(new[] { "Tests", "Web", "A=1;B=2", "log.xml" }, new[] { parser.ScriptsPath, parser.ProfileName, parser.Overrides, parser.LogFileName });
        Assert.True(parser.IsDebug);
        // The test expects -d:5 to give a start line of 4, one less than the value passed, and an
        // empty -d: to give 0.
        Assert.Equal(4, parser.StartDebugLine);
        parser = new CommandLineParser(new[] { "-d:", "-m:Client", "-c:N" });
        // Without a leading bare argument, the scripts path stays null.
        Assert.Null(parser.ScriptsPath);
        Assert.Equal(0, parser.StartDebugLine);
        Assert.Equal(CommandLineParser.AppType.Client, parser.ApplicationType);
        Assert.False(parser.CopyBuild);
    }
    [Theory]
    [InlineData("-pWeb", "Invalid argument format. Use: -p:<argument_value>")]
    [InlineData("-x:1", "No arguments specified.")]
    public void BadArgumentIsRejected(string argument, string message) {
        Exception e = Assert.Throws<Exception>(() => new CommandLineParser(new[] { "Tests", argument }));
        Assert.StartsWith(message, e.Message);
    }
}
