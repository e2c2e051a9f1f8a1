/*
 * Internal command that accepts '*' or '!' and takes a main and an extra parameter. It does
 * nothing when executed and only carries a Signature string, empty by default.
 */
using System;

namespace DevExpress.EasyTest.Framework {
    [Serializable]
    class CustomCommand : BaseExceptionableCommand {
        protected override void InternalExecute(ICommandAdapter adapter) {
        }
		private string signature = string.Empty;
        public CustomCommand()
            : base() {
            this.HasMainParameter = true;
            this.HasExtraParameter = true;
        }
        public string Signature {
            get { return signature; }
			set { signature = value; }
        }
    }
}
