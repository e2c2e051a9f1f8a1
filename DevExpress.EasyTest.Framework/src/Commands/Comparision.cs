/*
 * Two multi-parameter checks, one for action hints and one for field text, where each parameter
 * line names a control and its expected value. Both delegate the comparison, including row
 * indexing and the equal and not-equal forms, to MultiLineComparisionHelper. Both stop at the
 * first mismatch and report it at that parameter's own script position.
 */
using System;


namespace DevExpress.EasyTest.Framework.Commands
{
    public class CheckActionsHintCommand : Command {
        protected override void InternalExecute(ICommandAdapter adapter) {
            MultiLineComparisionHelper comparisionHelper = new MultiLineComparisionHelper();
            foreach (Parameter parameter in Parameters) {
                ITestControl action = adapter.CreateTestControl("Action", parameter.Name);
                try {
                    // The hint is read and compared while the control is alive; finally disposes
                    // the control even when the comparison throws.
                    string errMessage = comparisionHelper.Compare(
                                                "CheckActionsHint",
                                                parameter,
                                                action.GetInterface<IControlHint>().Hint,
                                                "action's hint");
                    if (!string.IsNullOrEmpty(errMessage))
                        throw new TestException(errMessage, parameter.PositionInScript);
                }
                finally {
                    action.Dispose();
                }
            }
        }
    }

    public class CheckFieldValuesCommand : Command {
        /// <summary>
        /// Reads the field's displayed text through IControlReadOnlyText and disposes the field
        /// control before returning the text.
        /// </summary>
        public static string GetFieldValue(ICommandAdapter adapter, string fieldName) {
            ITestControl field = adapter.CreateTestControl("Field", fieldName);
            string result = field.GetInterface<IControlReadOnlyText>().Text;
            field.Dispose();
            return result;
        }
        protected override void InternalExecute(ICommandAdapter adapter) {
            MultiLineComparisionHelper comparisionHelper = new MultiLineComparisionHelper();
            foreach (Parameter parameter in Parameters) {
                string value = GetFieldValue(adapter, parameter.Name);
                string errMessage = comparisionHelper.Compare(
                                            "CheckFieldValues",
                                            parameter,
                                            value,
                                            "field value");
                if (!string.IsNullOrEmpty(errMessage))
                    throw new TestException(errMessage, parameter.PositionInScript);

            }
        }
    }
}
