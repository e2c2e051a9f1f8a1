/*
 * Exposes a scheduler's storage, its appointment and resource storages and their field mappings,
 * so one object gives access to data and mapping setup.
 */
using DevExpress.XtraScheduler;

namespace DevExpress.ExpressApp.Scheduler {
	public interface ISchedulerStorageOwner {
		DevExpress.XtraScheduler.SchedulerStorageBase StorageBase { get;}
		DevExpress.XtraScheduler.AppointmentStorageBase Appointments { get; }
		DevExpress.XtraScheduler.AppointmentMappingInfo AppointmentsMappings { get; }
		DevExpress.XtraScheduler.ResourceStorageBase Resources { get; }
		DevExpress.XtraScheduler.ResourceMappingInfo ResourcesMappings { get; }
	}
}
