// Stand-in for DevExpress.ExpressApp's frames and controllers: Frame, Window, Controller, ViewController,
// WindowController. A frame holds one view at a time and (de)activates its controllers by their targets.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.ExpressApp.Actions;
using DevExpress.ExpressApp.Utils;

namespace DevExpress.ExpressApp {
	/// <summary>
	/// This stub has no Nested value, unlike the library's enum.
	/// </summary>
	public enum Nesting { Any, Root }
	/// <summary>
	/// This stub has no Child value, unlike the library's enum.
	/// </summary>
	public enum WindowType { Any, Main }

	public class ViewShownEventArgs : EventArgs {
		public ViewShownEventArgs(Frame targetFrame) { TargetFrame = targetFrame; }
		public Frame TargetFrame { get; }
	}
	public abstract class Frame {
		readonly List<Controller> controllers = new List<Controller>();
		protected Frame(XafApplication application, IEnumerable<Controller> controllers) {
			Application = application;
			this.controllers.AddRange(controllers);
		}
		public XafApplication Application { get; }
		public View View { get; private set; }
		public IList<Controller> Controllers { get { return controllers; } }
		public T GetController<T>() where T : Controller {
			return (T)controllers.Find(c => c is T);
		}
		/// <summary>
		/// Controllers leave the old view (which is then disposed), meet the new one, its controls are
		/// created, and the application reports it shown.
		/// </summary>
		public void SetView(View view) {
			View old = View;
			foreach(Controller controller in controllers) controller.SetView(null);
			if(old != null) old.Dispose();
			View = view;
			if(view == null) return;
			foreach(Controller controller in controllers) controller.SetView(view);
			view.CreateControls();
			Application.OnViewShown(this);
		}
	}
	public class Window : Frame {
		public Window(XafApplication application, bool isMain, IEnumerable<Controller> controllers) : base(application, controllers) {
			foreach(Controller controller in Controllers) {
				WindowController windowController = controller as WindowController;
				if(windowController != null) windowController.Active["Window"] = windowController.TargetWindowType == WindowType.Any || (windowController.TargetWindowType == WindowType.Main) == isMain;
				controller.SetFrame(this);
			}
		}
	}
	public abstract class Controller : Component {
		bool activated;
		protected Controller() {
			Active["Frame"] = false;
			Active.Changed += delegate { UpdateActivity(); };
		}
		public BoolList Active { get; } = new BoolList();
		public List<ActionBase> Actions { get; } = new List<ActionBase>();
		public Frame Frame { get; private set; }
		public XafApplication Application { get { return Frame == null ? null : Frame.Application; } }
		protected void RegisterActions(IContainer container) {
			foreach(IComponent component in container.Components) {
				ActionBase action = component as ActionBase;
				if(action != null && !Actions.Contains(action)) {
					action.Controller = this;
					Actions.Add(action);
				}
			}
		}
		internal void SetFrame(Frame frame) {
			Frame = frame;
			Active["Frame"] = true;
		}
		internal virtual void SetView(View view) { }
		void UpdateActivity() {
			if(Active == activated) return;
			activated = Active;
			if(activated) OnActivated(); else OnDeactivating();
		}
		protected virtual void OnActivated() { }
		protected virtual void OnDeactivating() { }
	}
	public abstract class ViewController : Controller {
		View view;
		protected ViewController() { Active["View"] = false; }
		public View View { get { return view; } }
		public ViewType TargetViewType { get; set; }
		public Nesting TargetViewNesting { get; set; }
		internal override void SetView(View view) {
			if(this.view != null) {
				Active["View"] = false;
				this.view.ControlsCreated -= View_ControlsCreated;
			}
			this.view = null;
			foreach(ActionBase action in Actions) action.UpdateForView(view);
			if(view == null) return;
			OnViewChanging(view);
			this.view = view;
			view.ControlsCreated += View_ControlsCreated;
			// Only the view type and nesting decide the View key here; the library's view
			// controllers also match TargetObjectType and TargetViewId, which this stub lacks.
			Active["View"] = view.Fits(TargetViewType, TargetViewNesting);
		}
		void View_ControlsCreated(object sender, EventArgs e) {
			if(Active) OnViewControlsCreated();
		}
		protected virtual void OnViewChanging(View view) { }
		protected virtual void OnViewControlsCreated() { }
	}
	/// <summary>A view controller for one kind of view, which it sees as that kind.</summary>
	public abstract class ViewController<TView> : ViewController where TView : View {
		protected ViewController() {
			TargetViewType = typeof(TView) == typeof(ListView) ? ViewType.ListView : typeof(TView) == typeof(DetailView) ? ViewType.DetailView : ViewType.Any;
		}
		public new TView View { get { return (TView)base.View; } }
	}
	public abstract class WindowController : Controller {
		public WindowType TargetWindowType { get; set; }
	}
}
