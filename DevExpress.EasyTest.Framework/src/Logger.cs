/*
 * Broadcasts every logging call to a set of registered ILogger instances, one per concrete type,
 * through a lazily created shared instance. Each ILogger method is forwarded in turn to every
 * registered logger. Registering, for example, a ConsoleLogger and a FileLogger lets one call both
 * print and record a test event.
 */
using System;
using System.Collections.Generic;
using DevExpress.EasyTest.Framework.Loggers;

namespace DevExpress.EasyTest.Framework {
    public class Logger : ILogger {
        /// <summary>
        /// Protected, so a subclass can place its own instance here instead of the lazily created
        /// default.
        /// </summary>
        protected static Logger logger;
        public static Logger Instance {
            get { 
                if(logger == null)
                    logger = new Logger();
                return logger;
            }
        }
        protected Dictionary<Type, ILogger> loggers = new Dictionary<Type, ILogger>();
        #region ILogger Members
        public void StartLog(string testName, string testFileName) {
            // Loggers are called in dictionary enumeration order; an exception from one of them
            // stops the rest from being called.
            foreach(ILogger log in loggers.Values) {
                log.StartLog(testName, testFileName);
            }
        }
        public void EndLog() {
            foreach(ILogger log in loggers.Values) {
                log.EndLog();
            }
        }
        public void Exception(Exception exception) {
            foreach(ILogger log in loggers.Values) {
                log.Exception(exception);
            }
        }
        public void AddMessage(string message) {
            foreach(ILogger log in loggers.Values) {
                log.AddMessage(message);
            }
        }
        public void ApplicationStarting(string applicationName) {
            foreach(ILogger log in loggers.Values) {
                log.ApplicationStarting(applicationName);
            }
        }
        public void ApplicationStarted(string applicationName) {
            foreach(ILogger log in loggers.Values) {
                log.ApplicationStarted(applicationName);
            }
        }
        public void FinishApplication() {
            foreach(ILogger log in loggers.Values) {
                log.FinishApplication();
            }
        }
        public void FinishIgnoredApplication(string applicationName) {
            foreach(ILogger log in loggers.Values) {
                log.FinishIgnoredApplication(applicationName);
            }
        }
        public void ClearLog() {
            foreach(ILogger log in loggers.Values) {
                log.ClearLog();
            }
        }
        public void AddTests(LogTests tests) {
            foreach(ILogger log in loggers.Values) {
                log.AddTests(tests);
            }
        }
        public virtual void AddLogger(ILogger logger) {
            // Keyed by runtime type, so registering a second logger of the same type replaces the
            // first.
            loggers[logger.GetType()] = logger;
        }
        /// <summary>
        /// Returns a registered logger assignable to T, so asking for BaseLogger can match a
        /// ConsoleLogger or a FileLogger. When several match, dictionary enumeration order decides
        /// which is returned. Returns default, null for reference types, when none matches.
        /// </summary>
        public T GetLogger<T>() {
            foreach(ILogger logger in loggers.Values) {
                if(typeof(T).IsAssignableFrom(logger.GetType()))
                    return (T)logger;
            }
            return default(T);
        }
        public void SaveApplicationViews(IEnumerable<ApplicationView> applicationViews){
            foreach(ILogger log in loggers.Values) {
                log.SaveApplicationViews(applicationViews);
            }
        }

        public void RunBatch(string[] testsScriptsFileNames) {
            foreach(ILogger log in loggers.Values) {
                log.RunBatch(testsScriptsFileNames);
            }
        }
        #endregion
    }
}
