// Stand-in for DevExpress.ExpressApp.Actions and DevExpress.ExpressApp.Utils.BoolList: actions that controllers
// register, activated by the view they are shown for, raising Execute (with the chosen item) once confirmed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.ExpressApp.Utils;

namespace DevExpress.ExpressApp.Utils {
	/// <summary>Keyed bools; the result is true when every key is true.</summary>
	public class BoolList {
		readonly Dictionary<string, bool> items = new Dictionary<string, bool>();
		/// <summary>
		/// Only a setter is declared here, so a key's value cannot be read back; the library's
		/// BoolList indexer can also be read by key.
		/// </summary>
		public bool this[string key] {
			set {
				bool old = ResultValue;
				items[key] = value;
				if(old != ResultValue && Changed != null) Changed(this, EventArgs.Empty);
			}
		}
		public bool ResultValue { get { return !items.ContainsValue(false); } }
		public event EventHandler Changed;
		public static implicit operator bool(BoolList list) { return list.ResultValue; }
	}
}
namespace DevExpress.ExpressApp.Actions {
	public enum SingleChoiceActionItemType { ItemIsMode, ItemIsOperation }
	/// <summary>
	/// Only None is declared in this stub; the library's enum also has Disable and Deactivate.
	/// </summary>
	public enum EmptyItemsBehavior { None }

	public abstract class ActionBase : Component {
		protected ActionBase(IContainer container) { if(container != null) container.Add(this); }
		protected ActionBase(Controller owner, string id) {
			Id = Caption = id;
			owner.Actions.Add(this);
			Controller = owner;
		}
		public string Id { get; set; }
		public string Caption { get; set; }
		public string ImageName { get; set; }
		public string ToolTip { get; set; }
		public string Shortcut { get; set; }
		public object Tag { get; set; }
		public string TargetObjectsCriteria { get; set; }
		public string TargetViewId { get; set; }
		public ViewType TargetViewType { get; set; }
		public Nesting TargetViewNesting { get; set; }
		public Type TypeOfView { get; set; }
		/// <summary>When set, the action runs only after the application gets this question confirmed.</summary>
		public string ConfirmationMessage { get; set; }
		public BoolList Active { get; } = new BoolList();
		public BoolList Enabled { get; } = new BoolList();
		public Controller Controller { get; internal set; }
		internal void UpdateForView(View view) {
			Active["View"] = view == null || view.Fits(TargetViewType, TargetViewNesting) && (TypeOfView == null || TypeOfView.IsInstanceOfType(view));
		}
		protected bool Confirmed() {
			return string.IsNullOrEmpty(ConfirmationMessage) || Controller.Application.AskConfirmation(ConfirmationMessage);
		}
		protected void Fill(ActionBaseEventArgs args) {
			View view = Controller.Frame == null ? null : Controller.Frame.View;
			if(view != null) args.SelectedObjects = view.SelectedObjects;
		}
	}
	public class ActionBaseEventArgs : EventArgs {
		public IList SelectedObjects { get; internal set; }
	}
	public class SimpleActionExecuteEventArgs : ActionBaseEventArgs { }
	public delegate void SimpleActionExecuteEventHandler(object sender, SimpleActionExecuteEventArgs e);
	public class SimpleAction : ActionBase {
		public SimpleAction(IContainer container) : base(container) { }
		public SimpleAction(Controller owner, string id) : base(owner, id) { }
		public event SimpleActionExecuteEventHandler Execute;
		public void DoExecute() {
			if(!Confirmed()) return;
			SimpleActionExecuteEventArgs args = new SimpleActionExecuteEventArgs();
			Fill(args);
			if(Execute != null) Execute(this, args);
		}
	}
	public class ChoiceActionItem {
		public ChoiceActionItem() { }
		public ChoiceActionItem(string caption, object data) { Caption = caption; Data = data; }
		public string Caption { get; set; }
		public string ImageName { get; set; }
		public object Data { get; set; }
		public List<ChoiceActionItem> Items { get; } = new List<ChoiceActionItem>();
	}
	public class SingleChoiceActionExecuteEventArgs : ActionBaseEventArgs {
		public ChoiceActionItem SelectedChoiceActionItem { get; internal set; }
	}
	public delegate void SingleChoiceActionExecuteEventHandler(object sender, SingleChoiceActionExecuteEventArgs e);
	public class SingleChoiceAction : ActionBase {
		public SingleChoiceAction(IContainer container) : base(container) { }
		public SingleChoiceAction(Controller owner, string id) : base(owner, id) { }
		public List<ChoiceActionItem> Items { get; } = new List<ChoiceActionItem>();
		/// <summary>The item last executed when items are modes (the action's value).</summary>
		public ChoiceActionItem SelectedItem { get; set; }
		public SingleChoiceActionItemType ItemType { get; set; }
		public EmptyItemsBehavior EmptyItemsBehavior { get; set; }
		public event SingleChoiceActionExecuteEventHandler Execute;
		public void DoExecute(ChoiceActionItem item) {
			if(!Confirmed()) return;
			if(ItemType == SingleChoiceActionItemType.ItemIsMode) SelectedItem = item;
			SingleChoiceActionExecuteEventArgs args = new SingleChoiceActionExecuteEventArgs { SelectedChoiceActionItem = item };
			Fill(args);
			if(Execute != null) Execute(this, args);
		}
	}
}
