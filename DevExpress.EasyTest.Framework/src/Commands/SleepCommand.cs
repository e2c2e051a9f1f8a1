/*
 * Pauses the test for the number of milliseconds given as the main parameter.
 */
using System;
using System.Threading;

namespace DevExpress.EasyTest.Framework.Commands {
	public class SleepCommand : Command {
		private int timeout;
	    public SleepCommand()
            : base() {
            this.HasMainParameter = true;
        }
        public override void ParseCommand(CommandCreationParam commandCreationParam) {
            base.ParseCommand(commandCreationParam);
            // Validation happens during parsing, so an empty or non-numeric argument fails there,
            // while "1000" stores a one-second wait for execution.
            if(String.IsNullOrEmpty(Parameters.MainParameter.Value)) throw new ParserException("The primary parameter's argument isn't specified", StartPosition);
            if (!Int32.TryParse(Parameters.MainParameter.Value, out timeout)) throw new ParserException(String.Format("'{0}' is not a number", Parameters.MainParameter.Value), StartPosition);                
        }
		protected override void InternalExecute(ICommandAdapter adapter) {
			Thread.Sleep(timeout);
		}
	}
}
