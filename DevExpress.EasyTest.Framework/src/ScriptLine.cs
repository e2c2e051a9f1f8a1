/*
 * Pairs one line of script text with its PositionInScript. ToString shows it as line number, tab,
 * text, for example "12:\tClick".
 */
namespace DevExpress.EasyTest.Framework {
	public class ScriptLine {
		string line;
		PositionInScript position;
		public string Line {
			get { return line; }
		}
		public PositionInScript Position {
			get {
				return position;
			}
		}
		public ScriptLine(string line, PositionInScript position) {
			this.line = line;
			this.position = position;
		}
		public override string ToString() {
			return position.LineNumber.ToString() + ":\t" + line;
		}
	}
}
