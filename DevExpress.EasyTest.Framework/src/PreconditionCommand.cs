/*
 * Base class for commands written with '#', the only prefix they accept.
 */
namespace DevExpress.EasyTest.Framework {
    public abstract class PreconditionCommand : Command {
        public PreconditionCommand() : base() {
            this.PrefixTypes = PrefixType.Precondition;
        }
    }
}
