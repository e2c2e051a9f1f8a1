/*
 * Commands that run or check application actions through the adapter. ActionCommand runs an action
 * with an optional argument and exposes DoAction for reuse by other commands. The visible and
 * available checks use the '!' prefix to invert their test, not to expect a failure.
 */
using System;

namespace DevExpress.EasyTest.Framework.Commands
{
    public class ActionCommand : ExceptionableCommand {
        /// <summary>
        /// Disposes the control even when it is disabled or Act throws.
        /// </summary>
        public static void DoAction(ICommandAdapter adapter, string actionName, string parameter) {
            ITestControl action = adapter.CreateTestControl("Action", actionName);
            try {
                // A disabled action raises AdapterOperationException before Act is reached.
                CheckControlEnabled(action);     
                action.GetInterface<IControlAct>().Act(parameter);
            }
            finally {
                action.Dispose();
            }
        }
        protected override void InternalExecute(ICommandAdapter adapter) {
            string actionName = Parameters.MainParameter.Value;
            string parameter = Parameters.ExtraParameter.Value;
            DoAction(adapter, actionName, parameter);         
        }
        public ActionCommand()
            : base() {
            this.HasMainParameter = true;
            this.HasExtraParameter = true;
        }
    }

    public class ActionVisibleCommand : Command {
        protected override void InternalExecute(ICommandAdapter adapter) {
            bool actionExist = adapter.IsControlExist("Action", Parameters.MainParameter.Value);
            // Without '!' a missing action is an error; with '!' a present one is, so
            // "!ActionVisible Delete" fails only when Delete exists.
            bool containErr = (ExpectException && actionExist == true) || (!ExpectException && !actionExist);
            if (containErr)
                throw new CommandException("Action: '" + Parameters.MainParameter.Value + "' is" + (ExpectException ? "" : " not") + " visible", StartPosition);
        }
    }

    public class ActionAvailableCommand : Command {
        protected override void InternalExecute(ICommandAdapter adapter) {
            bool itemEnabled = false;
            // The plain form reads Enabled directly. Under '!' existence is checked first, so an
            // absent action counts as not available instead of being created.
            if(!ExpectException) {
                ITestControl action = adapter.CreateTestControl("Action", Parameters.MainParameter.Value);
                itemEnabled = action.GetInterface<IControlEnabled>().Enabled;
                action.Dispose();
            }
            else {
                itemEnabled = adapter.IsControlExist("Action", Parameters.MainParameter.Value);
                if (itemEnabled) {
                    ITestControl action = adapter.CreateTestControl("Action", Parameters.MainParameter.Value);
                    itemEnabled = action.GetInterface<IControlEnabled>().Enabled;
                    action.Dispose();
                }
            }
            // Uses the same inversion as the visibility check: under '!' the command fails when
            // the action is enabled.
            bool containErr = (ExpectException && itemEnabled == true) || (!ExpectException && !itemEnabled);
            if (containErr)
                throw new CommandException("Action: '" + Parameters.MainParameter.Value + "' is" + (ExpectException ? "" : " not") + " available", StartPosition);
        }
    }
}
