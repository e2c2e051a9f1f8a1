// Stand-in for DevExpress.ExpressApp.SystemModule's built-in controllers: navigation to each class's list view,
// New, Save, Delete (once confirmed) and Close.
using System;
using System.Linq;
using DevExpress.ExpressApp.Actions;
using DevExpress.ExpressApp.Model;
using DevExpress.Persistent.Base;

namespace DevExpress.ExpressApp.SystemModule {
	/// <summary>One item per navigation group, holding an item per class with [NavigationItem] or [DefaultClassOptions].</summary>
	public class ShowNavigationItemController : WindowController {
		public ShowNavigationItemController() {
			TargetWindowType = WindowType.Main;
			ShowNavigationItemAction = new SingleChoiceAction(this, "ShowNavigationItem") { Caption = "Navigation" };
			ShowNavigationItemAction.Execute += (s, e) => Frame.SetView(Application.CreateListView(Application.CreateObjectSpace(), (Type)e.SelectedChoiceActionItem.Data, true));
		}
		public SingleChoiceAction ShowNavigationItemAction { get; }
		protected override void OnActivated() {
			base.OnActivated();
			ShowNavigationItemAction.Items.Clear();
			foreach(IModelClass modelClass in Application.Model.BOModel) {
				Type type = modelClass.TypeInfo.Type;
				NavigationItemAttribute navigation = (NavigationItemAttribute)Attribute.GetCustomAttribute(type, typeof(NavigationItemAttribute));
				if(navigation == null && !type.IsDefined(typeof(DefaultClassOptionsAttribute), true)) continue;
				string group = navigation == null ? "Default" : navigation.Group;
				ChoiceActionItem groupItem = ShowNavigationItemAction.Items.FirstOrDefault(i => i.Caption == group);
				if(groupItem == null) ShowNavigationItemAction.Items.Add(groupItem = new ChoiceActionItem(group, null));
				groupItem.Items.Add(new ChoiceActionItem(modelClass.Caption, type));
			}
		}
	}
	/// <summary>Shows a new object of the view's class in a detail view of its own object space.</summary>
	public class NewObjectViewController : ViewController {
		public NewObjectViewController() {
			TargetViewNesting = Nesting.Root;
			NewObjectAction = new SimpleAction(this, "New");
			NewObjectAction.Execute += (s, e) => {
				ObjectSpace objectSpace = Application.CreateObjectSpace();
				Frame.SetView(Application.CreateDetailView(objectSpace, objectSpace.CreateObject(View.ObjectTypeInfo.Type)));
			};
		}
		public SimpleAction NewObjectAction { get; }
	}
	public class ModificationsController : ViewController {
		public ModificationsController() {
			TargetViewType = ViewType.DetailView;
			SaveAction = new SimpleAction(this, "Save");
			SaveAction.Execute += (s, e) => View.ObjectSpace.CommitChanges();
			RefreshAction = new SimpleAction(this, "Refresh");
			RefreshAction.Execute += (s, e) => View.ObjectSpace.Refresh();
		}
		public SimpleAction SaveAction { get; }
		public SimpleAction RefreshAction { get; }
	}
	/// <summary>Deletes the selected objects and commits; a deleted detail view's object closes the view.</summary>
	public class DeleteObjectsViewController : ViewController {
		public DeleteObjectsViewController() {
			TargetViewNesting = Nesting.Root;
			DeleteAction = new SimpleAction(this, "Delete") { ConfirmationMessage = "You are about to delete the selected record(s). Do you want to proceed?" };
			DeleteAction.Execute += (s, e) => {
				View.ObjectSpace.Delete(e.SelectedObjects);
				View.ObjectSpace.CommitChanges();
				if(View is DetailView) CloseWindowController.ShowList(Frame);
			};
		}
		public SimpleAction DeleteAction { get; }
	}
	/// <summary>Closes a detail view, showing its class's list view again.</summary>
	public class CloseWindowController : ViewController {
		public CloseWindowController() {
			TargetViewType = ViewType.DetailView;
			CloseAction = new SimpleAction(this, "Close");
			CloseAction.Execute += (s, e) => ShowList(Frame);
		}
		public SimpleAction CloseAction { get; }
		internal static void ShowList(Frame frame) {
			frame.SetView(frame.Application.CreateListView(frame.Application.CreateObjectSpace(), frame.View.ObjectTypeInfo.Type, true));
		}
	}
}
