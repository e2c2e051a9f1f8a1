/*
 * Names three outcomes: OK, Cancel, or removing the recurrence.
 */
using DevExpress.XtraScheduler;
namespace DevExpress.ExpressApp.Scheduler {
	public enum RecurrenceResult {
		OK,
		Cancel,
		RemoveRecurrence
	}
}
