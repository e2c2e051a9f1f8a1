/*
 * Records test runs in memory and reports them to the console or to an XML file. BaseLogger keeps
 * one LogTests list and a current LogTest. StartLog opens an entry, and ApplicationStarting adds
 * another when the same test starts a further application. Exception records errors and sets the
 * result, while EndLog and FinishApplication stamp the elapsed time and default the result to
 * Passed. ConsoleLogger prints progress and GetTestResult summaries; FileLogger stores messages,
 * saves the XML and writes captured views beside it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using DevExpress.EasyTest.Framework.Loggers;

namespace DevExpress.EasyTest.Framework.Loggers {
    public abstract class BaseLogger : ILogger {
        protected const string WarningResult = "Warning";
        protected const string ErrorResult = "Failed";
        protected const string IgnoredResult = "Ignored";
        protected const string PassedResult = "Passed";
        /// <summary>
        /// Elapsed is measured from Started, a time-of-day string that DateTime.Parse reads as
        /// today at that time. A result set earlier by an exception or an ignored application is
        /// kept; only an empty result becomes Passed.
        /// </summary>
        void TestFinished(LogTest test) {
            if(test != null) {
                TimeSpan ts = DateTime.Now - DateTime.Parse(test.Started);
                test.Elapsed = ts.ToString();
                if(string.IsNullOrEmpty(test.Result)) {
                    test.Result = PassedResult;
                }
            }
        }
        LogTest currentTestLog;
        /// <summary>
        /// Opens a test named Default when none has been started, so messages and exceptions that
        /// arrive before StartLog still have an entry. In a subclass this also runs the overridden
        /// StartLog.
        /// </summary>
        protected LogTest CurrentTestLog {
            get {
                if(currentTestLog == null) {
                    this.StartLog("Default", "Default");
                }
                return currentTestLog;
            }
        }
        LogTests logTests;
        /// <summary>
        /// Created on demand with today's date, including after ClearLog has dropped the previous
        /// list.
        /// </summary>
        protected LogTests LogTests {
            get {
                if(logTests == null) {
                    logTests = new LogTests();
                    logTests.Date = DateTime.Today.ToShortDateString();
                }
                return logTests;
            }
        }
        int totalTestsCount;
        protected int TotalTestsCount {
            get { return totalTestsCount; }
        }
        int totalTestsProcessed;
        protected int TotalTestsProcessed {
            get { return totalTestsProcessed; }
        }

        protected BaseLogger() { }

        #region ILogger Members
        /// <summary>
        /// Counts each imported batch as one processed test and appends the same LogTest objects,
        /// not copies.
        /// </summary>
        public virtual void AddTests(LogTests tests) {
            totalTestsProcessed++;
            foreach(LogTest logTest in tests.Tests) {
                LogTests.Tests.Add(logTest);
            }
        }
        public virtual void StartLog(string testName, string testFileName) {
            currentTestLog = new LogTest();
            currentTestLog.Name = testName;
            currentTestLog.TestFileName = testFileName;
            currentTestLog.Started = DateTime.Now.TimeOfDay.ToString();
            currentTestLog.MachineName = System.Environment.MachineName;
            this.LogTests.Tests.Add(currentTestLog);
            // Counted after the entry is added, so a subclass that reads TotalTestsProcessed after
            // calling base sees a 1-based number: in a batch of 3 the first test reports 'Test 1
            // of 3'.
            totalTestsProcessed++;
        }
        public virtual void EndLog() {
            TestFinished(currentTestLog);
        }
        public virtual void Exception(Exception exception) {
            LogError logError = new LogError();
            logError.Type = exception.GetType().FullName;
            // The message is cut at the first ']]>' because that sequence would end the CDATA
            // section it is written into; 'a]]>b' is stored as 'a'.
            int messageEndPosition = exception.Message.IndexOf("]]>");
            if(messageEndPosition < 0)
                messageEndPosition = exception.Message.Length;
            logError.Message.Text = exception.Message.Substring(0, messageEndPosition);
            if(exception is EasyTestException) {
                EasyTestException easyTestException = (EasyTestException)exception;
                // Each recorded exception overwrites the result, so the last one decides it: a
                // failure followed by a warning leaves Warning.
                if(exception is WarningException) {
                    this.CurrentTestLog.Result = WarningResult;
                    this.CurrentTestLog.Errors.Add(logError);
                }
                else {
                    this.CurrentTestLog.Result = ErrorResult;
                    this.CurrentTestLog.Errors.Add(logError);
                }
                logError.PositionInScript = easyTestException.PositionInScript;
            }
            else {
                // Exceptions that are not EasyTestException count as warnings and keep their stack
                // trace.
                CurrentTestLog.Result = WarningResult;
                string stackTrace = exception.StackTrace;
                if(exception.InnerException != null)
                    exception = exception.InnerException;
                logError.Stack.Text = stackTrace;
                CurrentTestLog.Errors.Add(logError);
            }
        }
        public virtual void AddMessage(string message) {
        }
        public virtual void ApplicationStarting(string applicationName) {
            // When the current entry already belongs to an application, a new entry with the same
            // test name and file is started. Each application of a test then gets its own result
            // and timing.
            if(!String.IsNullOrEmpty(this.CurrentTestLog.ApplicationName)) {
                LogTest newLogTest = new LogTest();
                newLogTest.Name = currentTestLog.Name;
                newLogTest.TestFileName = currentTestLog.TestFileName;
                currentTestLog = newLogTest;
                LogTests.Tests.Add(currentTestLog);
            }
            CurrentTestLog.ApplicationName = applicationName;
            CurrentTestLog.MachineName = System.Environment.MachineName;
            CurrentTestLog.Started = DateTime.Now.TimeOfDay.ToString();
        }
        public virtual void ApplicationStarted(string applicationName) {
        }
        public virtual void FinishApplication() {
            TestFinished(currentTestLog);
        }
        public virtual void FinishIgnoredApplication(string applicationName) {
            CurrentTestLog.Result = IgnoredResult;
        }
        public virtual void SaveApplicationViews(IEnumerable<ApplicationView> applicationViews){
            if(applicationViews != null)
            {
                List<string> viewList = new List<string>();
                foreach(ApplicationView av in applicationViews)
                    viewList.Add(String.Format("{0}_{1}_View.{2}", this.CurrentTestLog.Name, this.CurrentTestLog.ApplicationName, av.fileExtension));
                CurrentTestLog.ApplicationViews = String.Join(";", viewList.ToArray());
            }
        }
		public virtual void ClearLog() {
            LogTests.Tests.Clear();
            currentTestLog = null;
            // The next access to LogTests or CurrentTestLog creates a fresh list and a Default
            // entry.
            logTests = null;
        }
        public virtual void RunBatch(string[] testsScriptsFileNames) {
            ClearLog();
            totalTestsProcessed = 0;
            totalTestsCount = testsScriptsFileNames.Length;
        }
        #endregion
        void ClearTotalStatistics() {
            totalTestsCount = 0;
            totalTestsProcessed = 0;
        }
        public string GetTestResult(string testName, LogTests currentLogTests) {
            TimeSpan ts = TimeSpan.Zero;
            var keyResults = new Dictionary<string, int>();
            // An overall summary seeds all four results with zero so that each one is listed; a
            // single test's summary lists only the results that occur.
            if(testName == null) {
                keyResults.Add(PassedResult, 0);
                keyResults.Add(ErrorResult, 0);
                keyResults.Add(WarningResult, 0);
                keyResults.Add(IgnoredResult, 0);
            }
            int count;
            foreach(LogTest test in currentLogTests.Tests) {
                if(testName == null || test.Name == testName) {
                    // Elapsed is summed over every matching entry, so a test run in several
                    // applications reports their total.
                    ts += TimeSpan.Parse(test.Elapsed);
                    count = 0;
                    keyResults.TryGetValue(test.Result, out count);
                    keyResults[test.Result] = count + 1;
                }
            }
            string text = "";
            foreach(var pair in keyResults) {
                text += pair.Value.ToString() + " " + pair.Key.ToLower() + ", ";
            }
            if(text != "")
                text = text.Remove(text.Length - 2);
            // Hours come from TotalHours, so they can go past 24: a total of 25 h 3 min 4 s prints
            // as 25:03:04.
            string time = String.Format("{0:00}:{1:00}:{2:00}", (int)ts.TotalHours, ts.Minutes, ts.Seconds);
            return String.Format("{0}. Elapsed: {1:t}", text, time);
        }
        public string GetTestResult(string testName) {
            return GetTestResult(testName, LogTests);
        }
    }
    public class ConsoleLogger : BaseLogger {
        /// <summary>
        /// Set when a test or application starts and cleared when its result is printed, so EndLog
        /// prints one result line per started run.
        /// </summary>
        protected bool isTestStarted;
        public override void EndLog() {
            base.EndLog();
            if(isTestStarted) {
                isTestStarted = false;
                // Summarizes every entry with the current test's name, across all of its
                // applications.
                AddMessage("Test result: " + this.GetTestResult(this.CurrentTestLog.Name));
            }
        }
        public override void AddTests(LogTests tests) {
            base.AddTests(tests);
            AddMessage("Test result: " + this.GetTestResult(null, tests));
        }
        public override void StartLog(string testName, string testFileName) {
            base.StartLog(testName, testFileName);
            isTestStarted = true;
            // Batch numbering appears only when RunBatch was given more than one script.
            if(TotalTestsCount > 1) {
                this.AddMessage("Test " + TotalTestsProcessed + " of " + TotalTestsCount + " " + testName + " started.");
            }
            else {
                this.AddMessage("Test " + testName + " started.");
            }
        }
        public override void ApplicationStarting(string applicationName) {
            base.ApplicationStarting(applicationName);
            isTestStarted = true;
        }
        public override void AddMessage(string message) {
            Console.WriteLine(message);
        }
        public void WriteCurrentTestsResult() {
            AddMessage("");
            AddMessage("Test results: " + GetTestResult(null));
        }
    }
    public class FileLogger : BaseLogger {
        public const string DefaultLogFileName = "TestsLog.xml";
        private string logFileName;
        public string LogPath {
            get {
                return logPath;
            }
        }
        public string LogFullFileName {
            get {
                // With the default empty path this is just the file name, relative to the current
                // directory.
                return Path.Combine(this.logPath, logFileName);
            }
        }
        private string logPath;
        public FileLogger()
            : this("") { }
        public FileLogger(string logPath)
            : this(logPath, DefaultLogFileName) { }
        public FileLogger(string logPath, string logFileName) {
            this.logPath = logPath;
            this.logFileName = logFileName;
        }
        protected virtual void SaveApplicationView(Stream stream, string fileName) {
            BinaryReader binReader = new BinaryReader(stream, Encoding.UTF8);
            FileStream fileStream = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
            try {
                BinaryWriter binWriter = new BinaryWriter(fileStream, Encoding.UTF8);
                // Rewinds because the streams from ImageHelper and ApplicationLogHelper are left
                // positioned at their end. The whole stream is then read into memory, and
                // FileMode.Create overwrites any existing file.
                stream.Position = 0;
                byte[] content = binReader.ReadBytes(Convert.ToInt32(stream.Length));
                binWriter.Write(content);
                binWriter.Flush();
                binWriter.Close();
            }
            finally {
                fileStream.Close();
            }
        }
        public override void SaveApplicationViews(IEnumerable<ApplicationView> applicationViews)
        {
            base.SaveApplicationViews(applicationViews);
            // With an empty logPath the views are still written, to the current directory,
            // although EndLog then saves no XML.
            if(applicationViews != null && logPath != null)
            {
                foreach(ApplicationView applicationView in applicationViews) {
                    // A postfix goes after the test name: Login with postfix 2, application Win
                    // and extension jpeg becomes Login_2_Win_View.jpeg.
                    string applicationViewName = String.Format("{0}{1}_{2}_View.{3}", this.CurrentTestLog.Name, (applicationView.fileNamePostfix == null ? "" : "_" + applicationView.fileNamePostfix), this.CurrentTestLog.ApplicationName, applicationView.fileExtension);
                    string fileName = Path.Combine(this.LogPath, applicationViewName);
                    try {
                        // A view that fails to save is skipped, so the remaining views are still
                        // written.
                        SaveApplicationView(applicationView.applicationViewStream, fileName);
                    }
                    catch(Exception) {
                    }
                }
            }
        }
        public override void EndLog() {
            base.EndLog();
            // Saves the entire log, every test so far, and overwrites the file each time.
            if(!string.IsNullOrEmpty(logPath))
                LogTests.Save(LogFullFileName);
        }
        public override void AddMessage(string message) {
            base.AddMessage(message);
            CDATA cdata = new CDATA(message);
            CurrentTestLog.Messages.Add(cdata);
        }
        public override void FinishApplication() {
            base.FinishApplication();
            // Calling EndLog runs TestFinished a second time, which only recomputes Elapsed, and
            // then saves the file.
            EndLog();
        }
        public override void FinishIgnoredApplication(string applicationName) {
            // Opens an entry for the application first so that the Ignored result lands on it,
            // then finishes and saves. TestFinished keeps Ignored because the result is no longer
            // empty.
            ApplicationStarting(applicationName);
            base.FinishIgnoredApplication(applicationName);
            FinishApplication();
        }
    }
}
