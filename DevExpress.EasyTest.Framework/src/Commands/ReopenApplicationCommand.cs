/*
 * Defines a command whose own execution step is empty, so running it only writes trace records.
 */
namespace DevExpress.EasyTest.Framework.Commands
{
    public class ReopenApplicationCommand : Command {
        protected override void InternalExecute(ICommandAdapter adapter) {
        }
    }
}
