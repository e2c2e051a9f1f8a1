// Stand-in for DevExpress.ExpressApp.Localization's exception localizers: a module's localizer gives the message of
// each of its exception ids by name, and ExceptionLocalizerTemplate asks it for one.
namespace DevExpress.ExpressApp.Localization {
	public abstract class ExceptionLocalizer {
		protected internal abstract string GetLocalizedString(string name);
	}
	public static class ExceptionLocalizerTemplate<TLocalizer, TExceptionId> where TLocalizer : ExceptionLocalizer, new() {
		static readonly TLocalizer localizer = new TLocalizer();
		public static string GetExceptionMessage(TExceptionId id) {
			return localizer.GetLocalizedString(id.ToString());
		}
	}
}
