/*
 * Two commands that accept '*' and '!'. One acts on a field editor, passing the extra parameter as
 * the argument. The other checks an action's displayed text against the extra parameter. Both
 * dispose their control in a finally block.
 */
using System;

namespace DevExpress.EasyTest.Framework.Commands
{
	public class ExecuteEditorActionCommand : ExceptionableCommand {
		protected override void InternalExecute(ICommandAdapter adapter) {
			ITestControl control = adapter.CreateTestControl("Field", Parameters.MainParameter.Value);
			try {
				control.GetInterface<IControlAct>().Act(Parameters.ExtraParameter.Value);
			} finally {
				control.Dispose();
			}
		}
	}

	public class CheckActionValueCommand : ExceptionableCommand {
		protected override void InternalExecute(ICommandAdapter adapter) {
			string actionName = Parameters.MainParameter.Value;
			ITestControl actionControl = adapter.CreateTestControl("Action", actionName);
			try {
				string actionValue = Parameters.ExtraParameter.Value;
				string actualActionValue = actionControl.GetInterface<IControlReadOnlyText>().Text;
				// Values are compared after FormKD normalization. A mismatch throws
				// CommandException directly rather than AdapterOperationException.
				if(!MultiLineComparisionHelper.MultiCodingStringComparer(actionValue, actualActionValue))
					throw new CommandException(String.Format("The '{0}' Action's value is incorrect. (expected value: '{1}', actual value: '{2}')", actionName, actionValue, actualActionValue), StartPosition);
			} finally {
				actionControl.Dispose();
			}
		}
	}
}
