/*
 * Marked obsolete and hidden from designers and IntelliSense, it adds the scheduler's
 * customization options, selected appointments, start date, selected interval and selected
 * resource to the storage owner contract.
 */
using System.ComponentModel;
using DevExpress.XtraScheduler;

namespace DevExpress.ExpressApp.Scheduler {
	[Browsable(false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	[System.Obsolete("This interface isn't used any more")]
	public interface ISchedulerControl: ISchedulerStorageOwner {
		SchedulerOptionsCustomization OptionsCustomization { get; }
		AppointmentBaseCollection SelectedAppointments { get; }
		System.DateTime Start { get; set; }
		TimeInterval SelectedInterval { get; }
		Resource SelectedResource { get; }
	}
}
