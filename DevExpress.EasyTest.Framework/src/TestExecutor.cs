/*
 * Run reads the command line, collects and sorts the scripts, loads config.xml, registers the
 * console and file loggers and then calls RunTest for each script. RunTest parses one script,
 * drops and restores its databases, then calls RunApplication for each application the script
 * names. RunApplication runs every command through that application's adapter. The commandLine and
 * options fields are set in Run and read by RunTest and RunApplication, so Run must set them
 * first.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using DevExpress.EasyTest.Framework.Commands;
using DevExpress.EasyTest.Framework.Loggers;
using DevExpress.EasyTest.Framework.Utils;

namespace DevExpress.EasyTest.Framework {
    /// <summary>
    /// Runs one script, or every script of a folder, with the config.xml beside them, and reports
    /// to the console and to the XML log. Run returns 0 only when every test passed.
    /// </summary>
    public class TestExecutor {
        public const string ConfigFileName = "config.xml";
        public const string ScriptFileExtension = ".ets";
        CommandLineParser commandLine;
        Options options;
        public int Run(string[] args) {
            try {
                commandLine = new CommandLineParser(args);
            }
            catch(Exception e) {
                // An option shorter than "-x:" fails in CommandLineParser before its format check.
                return Usage(e is ArgumentOutOfRangeException ? null : e.Message);
            }
            if(commandLine.ScriptsPath == null)
                return Usage(null);
            string path = Path.GetFullPath(commandLine.ScriptsPath);
            // For a path that is not a folder, its directory holds config.xml and the log:
            // "C:\Tests\Login.ets" gives the folder "C:\Tests" and the single script
            // "C:\Tests\Login.ets".
            string scriptsFolder = Directory.Exists(path) ? path : Path.GetDirectoryName(path);
            string[] scripts = Directory.Exists(path) ? Directory.GetFiles(path, "*" + ScriptFileExtension) : new string[] { path };
            // Sorting fixes the run order by path, whatever order GetFiles returns.
            Array.Sort(scripts);
            if(scripts.Length == 0) {
                Console.WriteLine("No '*{0}' scripts in '{1}'", ScriptFileExtension, path);
                return 1;
            }
            try {
                // The config is loaded once for all scripts. Any failure here returns 1 before any
                // logger is registered, so it shows only on the console.
                using(Stream stream = File.OpenRead(Path.Combine(scriptsFolder, ConfigFileName)))
                    options = Options.LoadOptions(stream, commandLine.ProfileName, commandLine.Overrides);
            }
            catch(Exception e) {
                Console.WriteLine("Cannot load '{0}': {1}", Path.Combine(scriptsFolder, ConfigFileName), e.Message);
                return 1;
            }
            // A relative AdapterFileName is taken from the folder of config.xml.
            foreach(TestApplication application in options.Applications) {
                if(application.AdapterFileName != null)
                    application.AdapterFileName = Path.Combine(scriptsFolder, application.AdapterFileName);
            }
            // Both loggers must be added before RunBatch and StartLog, because Logger.Instance
            // passes each call to the loggers it holds.
            Logger.Instance.AddLogger(new ConsoleLogger());
            Logger.Instance.AddLogger(new FileLogger(scriptsFolder, commandLine.LogFileName ?? FileLogger.DefaultLogFileName));
            Trace.Listeners.Add(new EasyTestLogTraceListener());
            EasyTestTracer.Tracer.SetTraceLevel(TraceLevel.Verbose);
            Logger.Instance.RunBatch(scripts);
            bool passed = true;
            // The &= keeps running the remaining scripts after one fails, while still making the
            // result 1.
            foreach(string script in scripts)
                passed &= RunTest(script);
            // The combined summary is written only for a batch of more than one script.
            if(scripts.Length > 1)
                Logger.Instance.GetLogger<ConsoleLogger>().WriteCurrentTestsResult();
            return passed ? 0 : 1;
        }
        /// <summary>
        /// The usage text is the message CommandLineParser gives for an unknown option.
        /// </summary>
        static int Usage(string error) {
            string usage = null;
            try {
                // If this constructor did not throw, usage would stay null.
                new CommandLineParser(new string[] { "-?:" });
            }
            catch(Exception e) {
                usage = e.Message;
            }
            // An error whose text is the usage itself is printed once, not twice.
            if(error != null && error != usage)
                Console.WriteLine(error);
            Console.WriteLine(usage);
            return 1;
        }
        static bool Fail(Exception e) {
            Console.WriteLine(e.Message);
            Logger.Instance.Exception(e);
            return false;
        }
        bool RunTest(string scriptFileName) {
            bool passed = true;
            // The test name is the file name without its extension: "C:\Tests\Login.ets" gives
            // "Login".
            Logger.Instance.StartLog(Path.GetFileNameWithoutExtension(scriptFileName), scriptFileName);
            try {
                TestParameters testParameters = new TestParameters();
                CommandCollection commands = ScriptParser.Parse(ScriptParser.ReadScript(scriptFileName), testParameters, Path.GetDirectoryName(scriptFileName));
                // Databases are dropped, then restored, all before any application starts. An
                // exception here reaches the catch below, so none of this script's applications
                // run.
                foreach(string name in testParameters.DatabasesToDrop)
                    options.TestDatabases[name].CreateDatabaseUtils().Drop();
                foreach(string name in testParameters.DatabasesToRestore)
                    options.TestDatabases[name].CreateDatabaseUtils().Restore();
                // Applications run in the order the script names them, and each one runs the whole
                // command list.
                foreach(string name in testParameters.ApplicationNames) {
                    TestApplication application = options.Applications[name];
                    if(application.Ignored)
                        Logger.Instance.FinishIgnoredApplication(name);
                    else
                        passed &= RunApplication(application, commands);
                }
            }
            catch(Exception e) {
                passed = Fail(e);
            }
            Logger.Instance.EndLog();
            return passed;
        }
        /// <summary>
        /// Runs every command against the application. On an error the application log's new lines
        /// and the executor's trace are saved beside the XML log.
        /// </summary>
        bool RunApplication(TestApplication application, CommandCollection commands) {
            Logger.Instance.ApplicationStarting(application.Name);
            // The helper is created before the application starts, so that on failure it can
            // report the log lines written during this run.
            ApplicationLogHelper logHelper = new ApplicationLogHelper(application.FindParamValue("LogFileName"));
            IApplicationAdapter adapter = null;
            // When set, the finally block leaves the application running for debugging instead of
            // killing it.
            bool stopped = false;
            try {
                // A new adapter is created for each application run.
                adapter = new CommonAdapterCreator(application.Name, options).CommonAdapter;
                ICommandAdapter commandAdapter = adapter.RunApplication(application);
                Logger.Instance.ApplicationStarted(application.Name);
                foreach(Command command in commands) {
                    // -d:N stops before line N and leaves the application running.
                    if(commandLine.IsDebug && command.StartPosition.LineNumber > commandLine.StartDebugLine) {
                        Logger.Instance.AddMessage("Stopped before line " + command.StartPosition.LineNumber);
                        stopped = true;
                        break;
                    }
                    // The application is closed and started again on the same adapter. The
                    // ReopenApplication command itself still executes, against the new command
                    // adapter.
                    if(command is ReopenApplicationCommand) {
                        adapter.CloseApplication(application);
                        commandAdapter = adapter.RunApplication(application);
                    }
                    command.Execute(commandAdapter);
                }
                return true;
            }
            catch(Exception e) {
                Fail(e);
                List<ApplicationView> views = new List<ApplicationView>();
                foreach(ApplicationView view in new ApplicationView[] { logHelper.GetApplicationLog(), EasyTestLogTraceListener.GetTestExecutorLog() }) {
                    // A view without a stream is left out, so the loggers get only the files that
                    // exist.
                    if(view.applicationViewStream != null)
                        views.Add(view);
                }
                Logger.Instance.SaveApplicationViews(views);
                return false;
            }
            finally {
                // The inner finally logs FinishApplication even when KillApplication throws. That
                // exception then leaves RunApplication and is reported by RunTest's catch as a
                // failed test.
                try {
                    if(adapter != null && !stopped)
                        adapter.KillApplication(application);
                }
                finally {
                    Logger.Instance.FinishApplication();
                }
            }
        }
    }
}
