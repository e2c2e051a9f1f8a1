/*
 * Field commands: a visibility check, a single-field fill, and a form fill that turns parameter
 * lines into one fill per field. FillFormCommand groups lines by field name and feeds each group
 * to one reused FillFieldCommand. FillFieldCommand joins several values into multi-line text
 * before setting it.
 */
using System;
using System.Collections.Generic;

namespace DevExpress.EasyTest.Framework.Commands
{
    public class FieldVisibleCommand : Command {
        protected override void InternalExecute(ICommandAdapter adapter) {
            bool fieldExist = adapter.IsControlExist("Field", Parameters.MainParameter.Value);
            // '!' inverts the check, so "!FieldVisible Name" fails when the field exists.
            bool containErr = (ExpectException && fieldExist == true) || (!ExpectException && !fieldExist);
            if (containErr)
                throw new CommandException("Field: '" + Parameters.MainParameter.Value + "' is" + (ExpectException ? "" : " not") + " visible", StartPosition);
        }
        public FieldVisibleCommand()
            : base() {
            this.HasMainParameter = true;
        }
    }

    public class FillFormCommand : ExceptionableCommand {
        public FillFormCommand()
            : base() {
            this.PrefixTypes = PrefixType.ExceptionalCommand;
        }
        /// <summary>
        /// Rebuilt on every read; lines with the same field name share one list and keep their
        /// script order within it.
        /// </summary>
        private Dictionary<string, ParameterList> Params {
            get {
                Dictionary<string, ParameterList> groups = new Dictionary<string, ParameterList>();
                ParameterList p;
                foreach (Parameter param in Parameters) {
                    if (groups.TryGetValue(param.Name, out p)) p.Add(param);
                    else {
                        p = new ParameterList();
                        p.Add(param);
                        groups.Add(param.Name, p);
                    }
                }
                return groups;
            }
        }
        protected override void InternalExecute(ICommandAdapter adapter) {
            FillFieldCommand cmd = new FillFieldCommand();
            foreach (ParameterList list in Params.Values) {
                // The shared FillFieldCommand is cleared before each group so that the previous
                // field's values do not carry over.
                cmd.Parameters.Clear();
                foreach (Parameter param in list) {
                    cmd.Parameters.Add(param);
                }
                cmd.Execute(adapter);
                // Under '!' the form fails as soon as one field is filled without an
                // AdapterOperationException, and the remaining groups are not filled.
                if (ExpectException)
                    throw new ExpectedExceptionCommandException(StartPosition);
            }
        }
        public override void Execute(ICommandAdapter adapter) {
            base.Execute(adapter);
        }
    }

    public class FillFieldCommand : Command {
        public static void SetFieldCommand(ICommandAdapter adapter, string fieldName, string value) {
            ITestControl field = adapter.CreateTestControl("Field", fieldName);
            CheckControlEnabled(field);
            field.GetInterface<IControlText>().Text = value;
            field.Dispose();
        }
        protected override void InternalExecute(ICommandAdapter adapter) {
            if (Parameters.Count == 1) {
                SetFieldCommand(adapter, Parameters[0].Name, Parameters[0].Value);
            }
            else {
                string parameterValue = null;
                for (int i = 0; i < Parameters.Count; i++) {
                    // Values are joined with Environment.NewLine and nothing follows the last:
                    // "x", "y", "z" become "x"+NL, then "y"+NL, then "z".
                    parameterValue += i + 1 < Parameters.Count ? Parameters[i].Value + Environment.NewLine : Parameters[i].Value;
                }
                // The field name comes from the first parameter; every parameter in a
                // FillFormCommand group shares it.
                SetFieldCommand(adapter, Parameters[0].Name, parameterValue);
            }
        }
        /// <summary>
        /// FillFormCommand creates this command without calling ParseCommand, so the position comes
        /// from the first parameter line instead of the unset start position.
        /// </summary>
        public override PositionInScript StartPosition {
            get { return Parameters[0].PositionInScript; }
        }
    }
}
