/*
 * Drives test logging from start to end through Logger or FileLogger and reads the written XML log
 * back with LogTests.LoadTestsResults to check names, results and errors. Console output is
 * captured by swapping Console.Out around the call. The file-based tests write into a fresh
 * temporary directory or file, which the test deletes once its checks have passed. One two-test
 * LogTests fixture serves both the save and load round trip and the merging of outside results
 * through AddTests.
 */
using System;
using System.IO;
using DevExpress.EasyTest.Framework;
using DevExpress.EasyTest.Framework.Loggers;
using Xunit;

public class LoggerTests {
    /// <summary>
    /// A new, randomly named directory per call keeps tests from reading each other's log files.
    /// </summary>
    static string TempDir() {
        return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
    }
    static string Run(Action action) {
        // The previous writer is restored in finally, so an action that throws does not leave
        // Console redirected for later tests.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { action(); } finally { Console.SetOut(console); }
        return output.ToString();
    }
    static LogTests LoadFile(string fileName) {
        // Disposing the stream releases the file before the test deletes it.
        using(Stream stream = File.OpenRead(fileName))
            return LogTests.LoadTestsResults(stream);
    }
    [Fact]
    public void TestLifeIsWrittenToTestsLogAndConsole() {
        string dir = TempDir();
        // Both loggers receive the same calls, which is why one test run can be checked both in
        // the console text and in the file.
        Logger logger = new Logger();
        logger.AddLogger(new ConsoleLogger());
        logger.AddLogger(new FileLogger(dir));
        string output = Run(() => {
            logger.StartLog("Login", "Login.ets");
            logger.Exception(new TestException("Wrong caption", new PositionInScript(4, "Login.ets")));
            logger.EndLog();
        });
        Assert.Contains("Test Login started.", output);
        // One exception marks the only test failed, and a run this short shows an elapsed time of
        // zero.
        Assert.Contains("Test result: 1 failed. Elapsed: 00:00:00", output);
        LogTest test = LoadFile(Path.Combine(dir, FileLogger.DefaultLogFileName)).Tests[0];
        Assert.Equal(new[] { "Login", "Failed" }, new[] { test.Name, test.Result });
        Assert.Equal("Wrong caption (line 4 of 'Login.ets')", test.Errors[0].Message.Text);
        Assert.Equal(typeof(TestException).FullName, test.Errors[0].Type);
        Directory.Delete(dir, true);
    }
    [Theory]
    [InlineData("warning", "Warning")]
    [InlineData("easytest", "Failed")]
    [InlineData("other", "Warning")]
    public void ExceptionKindGivesTheResult(string kind, string result) {
        string dir = TempDir();
        FileLogger logger = new FileLogger(dir);
        // The 'warning' and 'easytest' cases build an exception without throwing it; 'other'
        // leaves null, so the next line throws and catches a real InvalidOperationException, which
        // gives it a stack trace.
        Exception exception = kind == "warning" ? new WarningException("w") : kind == "easytest" ? new EasyTestException("e") : null;
        try { if(exception == null) throw new InvalidOperationException("o"); } catch(Exception e) { exception = e; }
        logger.StartLog("T", "T.ets");
        logger.Exception(exception);
        logger.EndLog();
        // The result text starts with the count and the lowercased result; for example, 'warning'
        // gives "1 warning.".
        Assert.StartsWith("1 " + result.ToLower() + ".", logger.GetTestResult("T"));
        LogTest test = LoadFile(logger.LogFullFileName).Tests[0];
        // Only the thrown exception brings stack text into the log; the two that were constructed
        // and never thrown leave Stack empty.
        Assert.Equal(kind == "other", !string.IsNullOrEmpty(test.Errors[0].Stack.Text));
        Directory.Delete(dir, true);
    }
    static LogTests TwoTests() {
        LogTests tests = new LogTests() { Date = "1/2/2020" };
        tests.Tests.Add(new LogTest() { Name = "A", Result = "Passed", Elapsed = "00:01:00" });
        LogTest failed = new LogTest() { Name = "B", Result = "Failed", Elapsed = "01:00:02", ApplicationName = "Win" };
        // The message contains markup characters, so the round trip shows that CDATA keeps them
        // unchanged.
        failed.Errors.Add(new LogError() { Type = "X", Message = new CDATA("a <b> & c") });
        failed.Messages.Add(new CDATA("started"));
        tests.Tests.Add(failed);
        return tests;
    }
    [Fact]
    public void LogTestsRoundTripThroughFileAndText() {
        string fileName = Path.GetTempFileName();
        TwoTests().Save(fileName);
        // The file is read as a stream, written out with ToString and parsed again with Load, so
        // both the file form and the text form are covered.
        LogTests tests = LogTests.Load(LoadFile(fileName).ToString());
        LogTest b = tests.Tests[1];
        Assert.Equal(new[] { "1/2/2020", "B", "Failed", "Win", "a <b> & c", "started" }, new[] { tests.Date, b.Name, b.Result, b.ApplicationName, b.Errors[0].Message.Text, b.Messages[0].Text });
        string text = new LogTests() { Date = "1/2/2020" }.ToString();
        // An empty LogTests must serialize without NUL characters and parse back to identical
        // text.
        Assert.DoesNotContain("\0", text);
        Assert.Equal(text, LogTests.Load(text).ToString());
        File.Delete(fileName);
    }
    [Fact]
    public void AddTestsMergesResults() {
        string dir = TempDir();
        FileLogger fileLogger = new FileLogger(dir);
        fileLogger.StartLog("Own", "Own.ets");
        fileLogger.EndLog();
        // AddTests appends the given results after the test already logged, and the second EndLog
        // writes the merged list Own, A, B.
        fileLogger.AddTests(TwoTests());
        fileLogger.EndLog();
        Assert.Equal(new[] { "Own", "A", "B" }, LoadFile(fileLogger.LogFullFileName).Tests.ConvertAll(t => t.Name));
        string output = Run(() => new ConsoleLogger().AddTests(TwoTests()));
        // ConsoleLogger sums the added tests: one passed and one failed, with elapsed times
        // 00:01:00 plus 01:00:02 giving 01:01:02.
        Assert.Equal("Test result: 1 passed, 1 failed, 0 warning, 0 ignored. Elapsed: 01:01:02", output.Trim());
        Directory.Delete(dir, true);
    }
}
