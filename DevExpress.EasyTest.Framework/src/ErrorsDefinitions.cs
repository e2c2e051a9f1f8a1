/*
 * Defines the exception types raised while parsing and running test scripts. ParserException
 * builds on EasyTestException and can record a PositionInScript. The others derive from it:
 * command failures, a command expected to fail that succeeded, warnings and test errors. Each type
 * has a protected serialization constructor that passes SerializationInfo and StreamingContext to
 * the base, so it can be serialized and rebuilt like its base.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace DevExpress.EasyTest.Framework {
	[Serializable]
	public class ParserException : EasyTestException{
		public ParserException(String errorMessage) : 
			base(errorMessage) {}
		/// <summary>
		/// Stores the position in the inherited PositionInScript property. The one-argument
		/// constructor leaves that property unset.
		/// </summary>
		public ParserException(String errorMessage, PositionInScript startPosition) : base(errorMessage) {
			this.PositionInScript = startPosition;
		}
		protected ParserException( SerializationInfo info, StreamingContext context ) : base( info, context ) { }
	}
	[Serializable]
	public class CommandException : ParserException {
		protected CommandException(SerializationInfo info, StreamingContext context) : base(info, context) { }
		public CommandException(String errorMessage, PositionInScript startPosition) 
			: base(errorMessage, startPosition){
		}
	}

	[Serializable]
	public class ExpectedExceptionCommandException : ParserException {
		protected ExpectedExceptionCommandException(SerializationInfo info, StreamingContext context) : base(info, context) { }
		/// <summary>
		/// Takes no message, because this failure always reports the same fixed text.
		/// </summary>
		public ExpectedExceptionCommandException(PositionInScript startPosition) 
			: base("A command expected to fail has been successfully executed", startPosition){
		}
	}
	[Serializable]
	public class WarningException : ParserException {
		public WarningException(String errorMessage) : 
			base(errorMessage) {}
		public WarningException(String errorMessage, PositionInScript startPosition) : 
		  base(errorMessage, startPosition) {}
		protected WarningException( SerializationInfo info, StreamingContext context ) : base( info, context ) { }
	}
	[Serializable]
	public class TestException : ParserException {
		protected TestException( SerializationInfo info, StreamingContext context ) : base( info, context ) { }
		public TestException(String errorMessage) : 
			base(errorMessage) {}
		public TestException(String errorMessage, PositionInScript startPosition) : 
			base(errorMessage, startPosition) {}
	}
}
