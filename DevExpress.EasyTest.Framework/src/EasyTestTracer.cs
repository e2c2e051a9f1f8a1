/*
 * Tracing for test runs. EasyTestTracer is a lazily created single instance that writes indented
 * entry and exit lines through System.Diagnostics.Trace. A TraceSwitch named "EasyTest" filters
 * the output; its default level 0 keeps it off until configuration or SetTraceLevel raises it.
 * EasyTestLogTraceListener collects whatever Trace sends it in a static in-memory stream, and
 * GetTestExecutorLog hands out a copy of that stream.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;


namespace DevExpress.EasyTest.Framework {
    public class EasyTestTracer {
        public const string SwitchName = "EasyTest";
        private static EasyTestTracer tracer;
        /// <summary>
        /// Holds the start times of open procedures; its depth sets the indentation at two spaces
        /// per level.
        /// </summary>
        private Stack<DateTime> callStack = new Stack<DateTime>();
        private TraceSwitch verbositySwitch;
        private EasyTestTracer() {
            string level = "0";

            verbositySwitch = new TraceSwitch(SwitchName, "0-Off, 1-Errors, 2-Warnings, 3-Info, 4-Verbose", level);
			Trace.AutoFlush = true;
        }

        public static EasyTestTracer Tracer {
            get {
                if(tracer == null) {
                    tracer = new EasyTestTracer();
                }
                return tracer;
            }
        }

        public void InProcedure(string name) {
            DateTime start = DateTime.Now;
            callStack.Push(start);
            string pad = "".PadLeft(callStack.Count * 2);
            LogText(" :"+pad + ">" + name);

        }

        public void OutProcedure(string name) {
            // Padding is taken before Pop so the exit line aligns with its entry: at depth 1 both
            // get two spaces, as " :  >Name" and " :  <Name".
            string pad = "".PadLeft(callStack.Count * 2);
            DateTime start = callStack.Pop();
            DateTime end = DateTime.Now;
            TimeSpan duration = end - start;
            string exitLine = " :" + pad + "<" +name;
            // The exit text is padded to 100 characters so that the elapsed milliseconds start in
            // one column.
            LogText(exitLine.PadRight(100) + "method takes:" + duration.TotalMilliseconds);
        }
        void WriteLineIfFormat(bool condition, string textFormat, params object[] args) {
            // With no arguments the text is written as given, so braces in script text are not
            // read as format items.
            if(args.Length == 0) {
                WriteLineIf(condition, textFormat);
            } else {
                WriteLineIf(condition, string.Format(textFormat, args));
            }
        }

        void WriteLineIf(bool condition, string text) {
            // Writes from several threads are serialized on this instance; the timestamp uses a
            // 12-hour clock.
            lock(this) {
                if(condition) {
                    Trace.WriteLine(SwitchName + ":" + DateTime.Now.ToString("hh:mm:ss.fff") + " : " + text);
                }
            }
        }
        public void LogText(string text, params object[] args) {
            // Plain log text appears at Warning level (2) and above, info text from level 3, and
            // verbose text at level 4.
            WriteLineIfFormat(verbositySwitch.TraceWarning, text, args);
        }
        public void LogInfoText(string text, params object[] args) {
            WriteLineIfFormat(verbositySwitch.TraceInfo, text, args);
        }
        public void LogVerboseText(string text, params object[] args) {
            WriteLineIfFormat(verbositySwitch.TraceVerbose, text, args);
        }
        public void SetTraceLevel(TraceLevel level) {
            verbositySwitch.Level = level;
        }
    }

    public class EasyTestLogTraceListener : TraceListener {
		static MemoryStream stream;
		static StreamWriter streamWriter;
		public static void Init() {
			// Init replaces the buffer and discards anything logged before. Write and WriteLine
			// call it only when no stream exists yet.
			stream = new MemoryStream();
			streamWriter = new StreamWriter(stream);
			streamWriter.AutoFlush = true;
		}
		public override void Write(string message) {
			if(stream == null)
				Init();
			streamWriter.Write(message);
		}
		public override void WriteLine(string message) {
			if(stream == null)
				Init();
			streamWriter.WriteLine(message);
		}
		static Stream LogStream {
			get {
				return stream;
			}
		}
		public static ApplicationView GetTestExecutorLog() {
			ApplicationView appView = new ApplicationView();
			appView.fileExtension = "TestExecutor.log";
			appView.applicationViewStream = LogStream;
			if(appView.applicationViewStream != null) {
				// An empty log is reported as no stream; otherwise the reader gets a copy of the log so
				// far, so tracing goes on at the end of the log.
				if(appView.applicationViewStream.Length == 0)
					appView.applicationViewStream = null;
				else
					appView.applicationViewStream = new MemoryStream(stream.ToArray());
			}
			return appView;
		}
    }
}
