// Stand-in for DevExpress.XtraScheduler: the scheduler types the scheduler module names as property and
// return types only.
namespace DevExpress.XtraScheduler {
	public enum SchedulerViewType { }
	public class SchedulerStorageBase { }
	public class AppointmentStorageBase { }
	public class AppointmentMappingInfo { }
	public class ResourceStorageBase { }
	public class ResourceMappingInfo { }
	public class SchedulerOptionsCustomization { }
	public class AppointmentBaseCollection { }
	public class TimeInterval { }
	public class Resource { }
}
