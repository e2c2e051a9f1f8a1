/*
 * Commands that accept '*' and '!', where '!' means the command must fail. If a '!' command
 * succeeds, Execute throws a CommandException. An AdapterOperationException is swallowed under '!'
 * and otherwise rewrapped as a CommandException at the command's position. Other exceptions pass
 * through unchanged.
 */
using System;

namespace DevExpress.EasyTest.Framework {
    [Serializable]
    public abstract class BaseExceptionableCommand : Command {
        public override void ParseCommand(CommandCreationParam commandCreationParam) {
            base.ParseCommand(commandCreationParam);
        }
        public BaseExceptionableCommand()
            : base() {
            this.PrefixTypes = PrefixType.ExceptionalCommand;
        }
    }

    public abstract class ExceptionableCommand : BaseExceptionableCommand {
        public override void Execute(ICommandAdapter adapter) {
            try {
                base.Execute(adapter);
                if (ExpectException)
                    throw new CommandException("A command expected to fail has been successfully executed", StartPosition);
            }
            catch (AdapterOperationException e) {
                if (!ExpectException) 
                    throw new CommandException(e.Message, StartPosition);
            }
        }
    }
}
