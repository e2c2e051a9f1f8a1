using System;
using System.Collections.Generic;

namespace DevExpress.EasyTest.Framework.Loggers {
    /// <summary>
    /// Receives the course of a test run: tests, applications, errors, messages and saved views.
    /// </summary>
    public interface ILogger {
        void StartLog(string testName, string testFileName);
        void EndLog();
        void Exception(Exception exception);
        void AddMessage(string message);
        void ApplicationStarting(string applicationName);
        void ApplicationStarted(string applicationName);
        void FinishApplication();
        void FinishIgnoredApplication(string applicationName);
        void ClearLog();
        void AddTests(LogTests tests);
        void SaveApplicationViews(IEnumerable<ApplicationView> applicationViews);
        void RunBatch(string[] testsScriptsFileNames);
    }
}
