/*
 * Exceptions for test runs that can carry the script position of the failing command. When a
 * position is set it is appended to Message. It survives serialization through the paired
 * constructor and GetObjectData, so a deserialized exception still shows where in the script it
 * happened.
 */
using System;
using System.Runtime.Serialization;

namespace DevExpress.EasyTest.Framework {
	[Serializable]
	public class EasyTestException : Exception {
		PositionInScript positionInScript;
		public PositionInScript PositionInScript {
			get { return positionInScript; }
			set { positionInScript = value; }
		}
		public override string Message {
			get {
				// Without a position the message is returned unchanged.
				if(positionInScript == null)
					return base.Message;
				else return base.Message + positionInScript.ToString();
			}
		}
		public EasyTestException(string errorMessage)
			: base(errorMessage) {
		}
		protected EasyTestException(SerializationInfo info, StreamingContext context)
			: base(info, context) {
			// Reads the key that GetObjectData writes, so the two keys must stay the same.
			positionInScript = (PositionInScript)info.GetValue("positionInScript", typeof(PositionInScript));
		}
		public override void GetObjectData(SerializationInfo si, StreamingContext context) {
			base.GetObjectData(si, context);
			si.AddValue("positionInScript", positionInScript);
		}
	}

	[Serializable]
	public class AdapterException : EasyTestException {
		public AdapterException(string errorMessage)
			: base(errorMessage) {
		}
		protected AdapterException(SerializationInfo info, StreamingContext context)
			: base(info, context) {
		}
	}

	[Serializable]
	public class AdapterOperationException : EasyTestException {
		public AdapterOperationException(string errorMessage)
			: base(errorMessage) {
		}
		protected AdapterOperationException(SerializationInfo info, StreamingContext context)
			: base(info, context) {
		}
	}
}
