/*
 * Checks the current dialog's message against each "Message" parameter, then clicks the action
 * named by a "Respond" parameter. The dialog text is read once, on the first Message parameter,
 * and reused for the rest. A mismatch throws AdapterOperationException, which ExceptionableCommand
 * reports at the command's position or accepts under '!'. In that case the respond action is not
 * run.
 */
namespace DevExpress.EasyTest.Framework.Commands
{
    public class HandleDialogCommand : ExceptionableCommand
    {
        protected override void InternalExecute(ICommandAdapter adapter) {
            MultiLineComparisionHelper comparisionHelper = new MultiLineComparisionHelper();
            string dialogMessage = null;
            foreach (Parameter parameter in Parameters) {
                if (parameter.Name == "Message") {
                    if (dialogMessage == null)
                    {
                        ITestControl dialog = adapter.CreateTestControl("Dialog", "");
                        dialogMessage = dialog.GetInterface<IControlReadOnlyText>().Text;
                        dialog.Dispose();
                    }
                    string errMessage = comparisionHelper.Compare(
                                                "HandleDialog",
                                                parameter,
                                                dialogMessage,
                                                "dialog message");
                    if (!string.IsNullOrEmpty(errMessage))
                        throw new AdapterOperationException(errMessage);
                }
            }
            if (Parameters["Respond"] != null)
                ActionCommand.DoAction(adapter, Parameters["Respond"].Value, null);
        }
    }
}
