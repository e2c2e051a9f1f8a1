/*
 * Turns the executable's argument array into public settings. An optional leading script path
 * comes first, followed by switches written as a dash, one letter, a colon and a value. Each
 * switch letter fills one field, two letters share the debug handling, and an unknown letter stops
 * parsing with a usage message. Fields that no argument names keep their defaults, such as
 * CopyBuild true and ApplicationType Simple.
 */
using System;
using System.Collections.Generic;
using System.ServiceProcess;

namespace DevExpress.EasyTest.Framework {
    public class CommandLineParser {
        public string ServerName;
        public string ScriptsPath;
        public string ProfileName;
        public string Overrides;
        public bool IsDebug;
        public bool IsDebugExecutor;
        public int  StartDebugLine;

        public string SharedFolder;
        public string BuildFolder;
        public string TestFolder;
        public string PortNumber;
        public string LogFileName;

        public enum AppType {
            Simple = 0,
            Client = 1,
            Server = 2
        }
        public AppType ApplicationType = AppType.Simple;

        private void StartDebug(string arg) {
            try {
                StartDebugLine = Int32.Parse(arg) - 1;
            }
            catch {StartDebugLine = 0;}
            IsDebug = true;
        }
        public bool CopyBuild = true;
        public CommandLineParser(string[] args) {
            ProfileName = null;
            IsDebug = false;
            ScriptsPath = null;
            int i = 0;
            if (args.Length > i) {
                // Only the first argument can be the script path, and only when it does not start
                // with '-'.
                if (!args[0].StartsWith("-")) {
                    ScriptsPath = args[i];
                    i++;
                }
            }

            for(int j = i; j < args.Length; j++) {
                string currentArg = args[j];
                // The value is everything after the first three characters, so "-p:Default" gives
                // "Default"; the switch letter is read from index 1.
                string value = currentArg.Remove(0, 3);
                // The colon may appear anywhere in the argument; only its absence is rejected
                // here.
                if(!currentArg.Contains(":")) throw new Exception(string.Format("Invalid argument format. Use: -{0}:<argument_value>",currentArg[1]));
                else {
                    switch(currentArg[1]) {
                        case 'p':
                            ProfileName = value;
                            break;
                        case 'o':
                            Overrides = value;
                            break;
                        case 'd':
                            StartDebug(value);
                            break;
                        case 'E':
                            StartDebug(value);
                            IsDebugExecutor = true;
                            break;
                        case 'm':
                            // Enum.Parse accepts a member name such as "Client" or its number such
                            // as "1".
                            ApplicationType = (AppType)Enum.Parse(typeof(AppType), value);
                            break;
                        case 's':
                            ServerName = value;
                            break;
                        case 'c':
                            // Only "y", in either case, turns copying on; any other value turns it
                            // off.
                            CopyBuild = (value.ToLower() == "y");
                            break;
                        case 'f':
                            SharedFolder = value;
                            break;
                        case 'b':
                            BuildFolder = value;
                            break;
                        case 't':
                            TestFolder = value;
                            break;
                        case 'k':
                            PortNumber = value;
                            break;
                        case 'l':
                            LogFileName = value;
                            break;
                        default:
                            throw new Exception(@"No arguments specified.
            		Possible values: 
						[<script_path>]
            			[-p:<profile_name>]
            			[-o:<alias0>=<newvalue0>;<alias1>=<newvalue1>]
            			[-d:[script_line_number_to_stop]]
						[-l:LogFileName]");
                    }
                }
            }
        }
    }
}
