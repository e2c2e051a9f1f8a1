/*
 * Precondition commands, written with the '#' prefix, that do their work while the script is
 * parsed and do nothing when executed. Each one copies its main parameter into the TestParameters
 * carried by CommandCreationParam, so it needs the three-argument constructor form. Application
 * names, databases to restore or drop, and application parameters are appended to lists, so a
 * repeated line adds another entry. The timeout instead replaces the previous limit.
 */
using System;

namespace DevExpress.EasyTest.Framework.Commands {
    public class ApplicationTestParameter : PreconditionCommand {
        protected override void InternalExecute(ICommandAdapter adapter) {
        }
        public override void ParseCommand(CommandCreationParam commandCreationParam) {
            base.ParseCommand(commandCreationParam);
            // The name is read only after base parsing has set the main parameter.
            commandCreationParam.TestParameters.ApplicationNames.Add(Parameters.MainParameter.Value);
        }
        public ApplicationTestParameter()
            : base() {
            this.HasMainParameter = true;
        }
    }
    public class TimeoutTestParameter : PreconditionCommand {
        protected override void InternalExecute(ICommandAdapter adapter) {
        }
        public override void ParseCommand(CommandCreationParam commandCreationParam) {
            base.ParseCommand(commandCreationParam);
            try {
                // A plain integer means minutes, so "5" gives 5 minutes. Other text falls through
                // to TimeSpan.Parse: "1:30" fails int.Parse and becomes 1 hour 30 minutes.
                commandCreationParam.TestParameters.TimeLimit = new TimeSpan(0, int.Parse(Parameters.MainParameter.Value), 0);
            } catch (System.FormatException) {
                commandCreationParam.TestParameters.TimeLimit = TimeSpan.Parse(Parameters.MainParameter.Value);
            }
        }
        public TimeoutTestParameter() : base() {
            this.HasMainParameter = true;
        }
    }

    public class DBToRestoreTestParameter : PreconditionCommand {
        protected override void InternalExecute(ICommandAdapter adapter) {
        }
        public override void ParseCommand(CommandCreationParam commandCreationParam) {
            base.ParseCommand(commandCreationParam);
            commandCreationParam.TestParameters.DatabasesToRestore.Add(Parameters.MainParameter.Value);
        }
        public DBToRestoreTestParameter()
            : base() {
            this.HasMainParameter = true;
        }
    }
    public class DropDBTestParameter : PreconditionCommand {
        protected override void InternalExecute(ICommandAdapter adapter) {
        }
        public DropDBTestParameter()
            : base() {
            this.HasMainParameter = true;
        }
        public override void ParseCommand(CommandCreationParam commandCreationParam) {
            base.ParseCommand(commandCreationParam);
            commandCreationParam.TestParameters.DatabasesToDrop.Add(Parameters.MainParameter.Value);
        }
    }
    public class PrecondiotionParameter : PreconditionCommand {
        protected override void InternalExecute(ICommandAdapter adapter) {
        }
        public PrecondiotionParameter()
            : base() {
            this.HasMainParameter = true;
        }
        public override void ParseCommand(CommandCreationParam commandCreationParam) {
            base.ParseCommand(commandCreationParam);
            commandCreationParam.TestParameters.ApplicationParameters.Add(Parameters.MainParameter.Value);
        }
    }
}
