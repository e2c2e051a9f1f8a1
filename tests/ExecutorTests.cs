/*
 * Runs the TestExecutor program in-process on generated scripts and checks its exit code, console
 * text, XML test log and per-application log files. Executor loads the executor assembly by name,
 * calls its entry point with the script path and captures console output. Folder writes a
 * config.xml and a T.ets script into a fresh temporary folder.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using DevExpress.EasyTest.Framework;
using Xunit;

static class Executor {
    public static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");
    /// <summary>Runs TestExecutor's entry on the script; returns the exit code and what it wrote to the console.</summary>
    public static int Run(string script, out string console) {
        var writer = new StringWriter();
        var old = Console.Out;
        Console.SetOut(writer);
        try {
            // The cast assumes the entry point returns an int exit code; below, 0 means the script
            // passed and 1 that it failed.
            return (int)Assembly.Load("TestExecutor").EntryPoint.Invoke(null, new object[] { new[] { script } });
        } finally {
            // Console output is restored in finally, so a failing run does not leave later tests
            // writing into this writer.
            Console.SetOut(old);
            console = writer.ToString();
        }
    }
}

public class ExecutorTests {
    /// <summary>A folder with T.ets (the plain application's commands) and a config.xml whose application logs to app.log.</summary>
    static string Folder(string commands) {
        var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "config.xml"), "<Options><Applications><Application Name=\"Plain\" AdapterAssemblyName=\"Stubs\" Module=\"WINAPP.Module.WINAPPModule, WINAPP.Module\" " +
            "UserName=\"administrator\" Password=\"000000\" LogFileName=\"" + Path.Combine(dir, "app.log") + "\" /></Applications></Options>");
        // Every generated script first navigates to the Vehicle list, so the commands passed in
        // start from there.
        File.WriteAllText(Path.Combine(dir, "T.ets"), "; a script on the plain application\n#Application Plain\n*Action Navigation(Vehicle)\n" + commands);
        return dir;
    }
    [Theory]
    [InlineData("Truck", 0, "Test result: 1 passed", "Passed")]
    [InlineData("Bus", 1, "expected value: 'Bus', actual value: 'Truck'", "Failed")]
    public void RunsAScriptReportingToConsoleAndLog(string expected, int exitCode, string text, string result) {
        var dir = Folder("*Action New\n*FillForm\n Vehicle Name = Truck\n*CheckFieldValues\n Vehicle Name = " + expected);
        string console;
        Assert.Equal(exitCode, Executor.Run(Path.Combine(dir, "T.ets"), out console));
        Assert.Contains("Test T started.", console);
        Assert.Contains(text, console);
        Assert.Equal(result, XElement.Load(Path.Combine(dir, "TestsLog.xml")).Element("Test").Attribute("Result").Value);
    }
    [Fact]
    public void AFailedScriptLeavesTheApplicationLogsNewLinesAndTheExecutorLog() {
        var dir = Folder("*Action Save");
        File.WriteAllText(Path.Combine(dir, "app.log"), "before the run\n");
        string console;
        Assert.Equal(1, Executor.Run(Path.Combine(dir, "T.ets"), out console));
        Assert.Contains("Cannot find the 'Save' Action", console);
        var applicationLog = File.ReadAllText(Path.Combine(dir, "T_Plain_View.log"));
        Assert.Contains("Executing Navigation(Vehicle)", applicationLog);
        // The application log must hold only this run, so the text written before it must be gone.
        Assert.DoesNotContain("before the run", applicationLog);
        Assert.Contains("ActionCommand.Execute", File.ReadAllText(Path.Combine(dir, "T_Plain_View.TestExecutor.log")));
        // Tracing after the log is fetched goes on at its end.
        string fetched = Encoding.UTF8.GetString(((MemoryStream)EasyTestLogTraceListener.GetTestExecutorLog().applicationViewStream).ToArray());
        new EasyTestLogTraceListener().WriteLine("after the fetch");
        // Reading the stream again must give the fetched text plus the new line, which shows the
        // listener appends to that same stream.
        Assert.Equal(fetched + "after the fetch" + Environment.NewLine, new StreamReader(EasyTestLogTraceListener.GetTestExecutorLog().applicationViewStream).ReadToEnd());
    }
}
