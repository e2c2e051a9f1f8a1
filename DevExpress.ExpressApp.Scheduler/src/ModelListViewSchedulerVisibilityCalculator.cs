using DevExpress.ExpressApp.Model;

namespace DevExpress.ExpressApp.Scheduler {
	/// <summary>
	/// Scheduler settings are shown only on a List View whose editor is a scheduler editor, that is,
	/// one that implements ISchedulerStorageOwner.
	/// </summary>
	public class ModelListViewSchedulerVisibilityCalculator : IModelIsVisible {
		public bool IsVisible(IModelNode node, string propertyName) {
			IModelListView listView = node as IModelListView;
			return listView != null && listView.EditorType != null && typeof(ISchedulerStorageOwner).IsAssignableFrom(listView.EditorType);
		}
	}
}
