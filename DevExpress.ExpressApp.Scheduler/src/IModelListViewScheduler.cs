/*
 * Declares the settings a list view model node carries for a scheduler editor: which class
 * supplies resources, the view type, how many resources show at once and the selected time
 * interval. Each editable setting appears in the model editor only when
 * ModelListViewSchedulerVisibilityCalculator allows it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.ExpressApp.Model;
using DevExpress.XtraScheduler;
using DevExpress.Persistent.Base;

namespace DevExpress.ExpressApp.Scheduler {
	public interface IModelListViewScheduler {
		/// <summary>
		/// Hidden from the property grid; it only supplies the candidate list for the ResourceClass
		/// drop-down through DataSourceProperty.
		/// </summary>
		[Browsable(false)]
		IModelList<IModelClass> ResourceClasses { get; }
		[Category("Data")]
		[Description("Specifies the type of the objects that will serve as a resource data source for the Scheduler List Editor.")]
		[DataSourceProperty("ResourceClasses")]
		[ModelBrowsable(typeof(ModelListViewSchedulerVisibilityCalculator))]
		IModelClass ResourceClass { get; set; }
		[ModelBrowsable(typeof(ModelListViewSchedulerVisibilityCalculator))]
		[Description("Specifies the view type used by the Scheduler List Editor.")]
		[Category("Appearance")]
		SchedulerViewType SchedulerViewType {get; set;}
		/// <summary>
		/// Defaults to 5 when the model leaves it unset.
		/// </summary>
		[ModelBrowsable(typeof(ModelListViewSchedulerVisibilityCalculator))]
		[DefaultValue(5)]
		[Description("Specifies the count of resources shown at one time on a scheduler.")]
		[Category("Appearance")]
		int VisibleResourcesCount { get; set; }
		[Description("Specifies the starting point of the time interval selected in the scheduler's active view.")]
		[Category("Appearance")]
		[ModelBrowsable(typeof(ModelListViewSchedulerVisibilityCalculator))]
		DateTime SelectedIntervalStart { get; set; }
		[Category("Appearance")]
		[Description("Specifies the ending point of the time interval selected in the scheduler's active view.")]
		[ModelBrowsable(typeof(ModelListViewSchedulerVisibilityCalculator))]
		DateTime SelectedIntervalEnd { get; set; }
	}
}
