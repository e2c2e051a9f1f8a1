/*
 * Resizes the active window to the size given as the main parameter in "<width>x<height>" form.
 */
using System;
using System.Text.RegularExpressions;


namespace DevExpress.EasyTest.Framework.Commands {
    public class SetActiveWindowSizeCommand : Command {
        public const string Signature = "SetActiveWindowSize";

        protected override void InternalExecute(ICommandAdapter adapter) {
            ITestControl dlgControl = adapter.CreateTestControl("Dialog", null);
            try {
                // Matches the first digits-x-digits run, ignoring case, so "800x600" and "800X600"
                // both give width 800 and height 600. Text without such a run throws
                // ParserException at execution, not at parse time.
                Regex r = new Regex(@"(\d+)x(\d+)", RegexOptions.IgnoreCase);
                Match m = r.Match(Parameters.MainParameter.Value);
                if(m.Success && m.Groups.Count == 3) {
                    int width = Int32.Parse(m.Groups[1].Value);
                    int height = Int32.Parse(m.Groups[2].Value);
                    dlgControl.GetInterface<ITestWindow>().SetWindowSize(width, height);
                }
                else
                    throw new ParserException("Invalid image size parameter of SetActiveWindowSize command", StartPosition);
            }
            finally {
                dlgControl.Dispose();
            }
        }
    }
}
