// Stand-in for DevExpress.ExpressApp's views (View, ListView, DetailView, collection sources) and for
// DevExpress.ExpressApp.Editors / Layout: the plain list editor, property editors and layout manager that a
// platform application replaces through XafApplication.CreateListEditor and CreateLayoutManager.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using DevExpress.ExpressApp.DC;
using DevExpress.ExpressApp.Editors;
using DevExpress.ExpressApp.Layout;
using DevExpress.ExpressApp.Model;
using DevExpress.ExpressApp.Utils;

namespace DevExpress.ExpressApp {
	public abstract class View : IDisposable {
		protected View(IModelObjectView model, ObjectSpace objectSpace, bool isRoot) {
			Model = model;
			ObjectSpace = objectSpace;
			IsRoot = isRoot;
			ObjectTypeInfo = model.ModelClass.TypeInfo;
		}
		public string Id { get { return Model.Id; } }
		public IModelObjectView Model { get; }
		public ITypeInfo ObjectTypeInfo { get; }
		public ObjectSpace ObjectSpace { get; }
		public bool IsRoot { get; }
		public bool IsDisposed { get; private set; }
		public object Control { get; private set; }
		public abstract object CurrentObject { get; set; }
		public abstract IList SelectedObjects { get; }
		public event EventHandler CurrentObjectChanged;
		public event EventHandler ControlsCreated;
		public event CancelEventHandler Disposing;
		protected void OnCurrentObjectChanged() {
			if(CurrentObjectChanged != null) CurrentObjectChanged(this, EventArgs.Empty);
		}
		public void CreateControls() {
			Control = CreateControlsCore();
			if(ControlsCreated != null) ControlsCreated(this, EventArgs.Empty);
		}
		protected abstract object CreateControlsCore();
		internal bool Fits(ViewType type, Nesting nesting) {
			return (type == ViewType.Any || (type == ViewType.ListView) == this is ListView)
				&& (nesting == Nesting.Any || (nesting == Nesting.Root) == IsRoot);
		}
		/// <summary>A root view owns its object space and disposes it with itself.</summary>
		public void Dispose() {
			if(IsDisposed) return;
			CancelEventArgs args = new CancelEventArgs();
			if(Disposing != null) Disposing(this, args);
			if(args.Cancel) return;
			IsDisposed = true;
			if(IsRoot) ObjectSpace.Dispose();
		}
	}
	public class ListView : View {
		ListEditor editor;
		public ListView(IModelListView model, CollectionSourceBase collectionSource, ListEditor editor, bool isRoot)
			: base(model, collectionSource.ObjectSpace, isRoot) {
			CollectionSource = collectionSource;
			Editor = editor;
			ObjectSpace.Committed += ObjectSpace_Committed;
		}
		void ObjectSpace_Committed(object sender, EventArgs e) { Editor.DataSource = CollectionSource.List; }
		public CollectionSourceBase CollectionSource { get; }
		public ListEditor Editor {
			get { return editor; }
			set {
				if(editor != null) editor.FocusedObjectChanged -= Editor_FocusedObjectChanged;
				editor = value;
				editor.DataSource = CollectionSource.List;
				editor.FocusedObjectChanged += Editor_FocusedObjectChanged;
				if(EditorChanged != null) EditorChanged(this, EventArgs.Empty);
			}
		}
		public event EventHandler EditorChanged;
		void Editor_FocusedObjectChanged(object sender, EventArgs e) { OnCurrentObjectChanged(); }
		public override object CurrentObject { get { return Editor.FocusedObject; } set { Editor.FocusedObject = value; } }
		public override IList SelectedObjects { get { return Editor.SelectedObjects; } }
		protected override object CreateControlsCore() { return Editor.CreateControls(); }
	}
	public class DetailView : View {
		object currentObject;
		public DetailView(IModelDetailView model, ObjectSpace objectSpace, object obj, IList<ViewItem> items, LayoutManager layoutManager, bool isRoot)
			: base(model, objectSpace, isRoot) {
			Items = items;
			foreach(ViewItem item in items) item.View = this;
			LayoutManager = layoutManager;
			CurrentObject = obj;
		}
		public IList<ViewItem> Items { get; }
		public LayoutManager LayoutManager { get; }
		/// <summary>
		/// Items are matched by Id and cast to PropertyEditor, so a matching item of another kind
		/// gives null in this stub, while the real FindItem returns the ViewItem as it is.
		/// </summary>
		public PropertyEditor FindItem(string propertyName) {
			foreach(ViewItem item in Items)
				if(item.Id == propertyName) return item as PropertyEditor;
			return null;
		}
		public override object CurrentObject {
			get { return currentObject; }
			set {
				currentObject = value;
				foreach(ViewItem item in Items) item.CurrentObject = value;
				OnCurrentObjectChanged();
			}
		}
		public override IList SelectedObjects { get { return currentObject == null ? new object[0] : new[] { currentObject }; } }
		protected override object CreateControlsCore() {
			foreach(ViewItem item in Items) item.CreateControl();
			return LayoutManager.LayoutControls((IModelDetailView)Model, Items);
		}
	}
	public abstract class CollectionSourceBase {
		protected CollectionSourceBase(ObjectSpace objectSpace, Type objectType) {
			ObjectSpace = objectSpace;
			ObjectTypeInfo = new DC.TypeInfo(objectType);
		}
		public ObjectSpace ObjectSpace { get; }
		public ITypeInfo ObjectTypeInfo { get; }
		public abstract IList List { get; }
	}
	/// <summary>Every object of a class in the object space.</summary>
	public class CollectionSource : CollectionSourceBase {
		public CollectionSource(ObjectSpace objectSpace, Type objectType) : base(objectSpace, objectType) { }
		/// <summary>
		/// The object space is asked afresh on each read and no criteria or sorting are applied,
		/// while the real CollectionSource keeps one collection and filters it by its Criteria.
		/// </summary>
		public override IList List { get { return ObjectSpace.GetObjects(ObjectTypeInfo.Type); } }
	}
	/// <summary>The collection property of a master object (a nested list view).</summary>
	public class PropertyCollectionSource : CollectionSourceBase {
		object masterObject;
		readonly PropertyInfo property;
		public PropertyCollectionSource(ObjectSpace objectSpace, Type objectType, object masterObject, PropertyInfo property) : base(objectSpace, objectType) {
			this.property = property;
			this.masterObject = masterObject;
		}
		public object MasterObject {
			get { return masterObject; }
			set {
				masterObject = value;
				if(CollectionChanged != null) CollectionChanged(this, EventArgs.Empty);
			}
		}
		/// <summary>
		/// The master's collection is copied into a new list on each read, so changes to the
		/// returned list don't reach the master, while the real source works on the master's
		/// collection itself.
		/// </summary>
		public override IList List { get { return masterObject == null ? new object[0] : ((IEnumerable)property.GetValue(masterObject, null)).Cast<object>().ToList(); } }
		public event EventHandler CollectionChanged;
	}
}
namespace DevExpress.ExpressApp.Editors {
	/// <summary>The plain list editor: a list of objects with a focused object and the selected ones.</summary>
	public class ListEditor {
		object focusedObject;
		readonly List<object> selectedObjects = new List<object>();
		public ListEditor(IModelListView model) { Model = model; }
		public IModelListView Model { get; }
		public IList DataSource { get; set; }
		public object Control { get; protected set; }
		public virtual object FocusedObject {
			get { return focusedObject; }
			set {
				focusedObject = value;
				// Focusing an object selects it alone.
				selectedObjects.Clear();
				if(value != null) selectedObjects.Add(value);
				if(FocusedObjectChanged != null) FocusedObjectChanged(this, EventArgs.Empty);
			}
		}
		/// <summary>A control selecting more rows adds them here.</summary>
		public virtual IList SelectedObjects { get { return selectedObjects; } }
		public event EventHandler FocusedObjectChanged;
		/// <summary>
		/// The plain editor makes no control and returns what a subclass stored in Control, or
		/// null, while the real ListEditor is abstract and each platform editor builds its own.
		/// </summary>
		public virtual object CreateControls() { return Control; }
	}
	public abstract class ViewItem {
		protected ViewItem(string id) { Id = id; }
		public string Id { get; }
		public View View { get; internal set; }
		public virtual object CurrentObject { get; set; }
		public virtual void CreateControl() { }
	}
	[AttributeUsage(AttributeTargets.Class)]
	public class PropertyEditorAttribute : Attribute {
		public PropertyEditorAttribute(Type propertyType, bool isDefaultEditor) {
			PropertyType = propertyType;
			IsDefaultEditor = isDefaultEditor;
		}
		public Type PropertyType { get; }
		public bool IsDefaultEditor { get; }
	}
	/// <summary>Edits one property of the current object: the plain editor for every member.</summary>
	public class PropertyEditor : ViewItem {
		public PropertyEditor(Type objectType, IModelMemberViewItem model) : base(model.PropertyName) {
			Model = model;
			MemberInfo = objectType.GetProperty(model.PropertyName);
		}
		public IModelMemberViewItem Model { get; }
		public PropertyInfo MemberInfo { get; }
		public string PropertyName { get { return Model.PropertyName; } }
		public string Caption { get { return Model.Caption; } }
		public BoolList AllowEdit { get; } = new BoolList();
		/// <summary>
		/// The value is read-only in this stub, while the real PropertyEditor also lets it be set
		/// and writes it back to the object.
		/// </summary>
		public object PropertyValue { get { return CurrentObject == null ? null : MemberInfo.GetValue(CurrentObject, null); } }
	}
	/// <summary>A collection property shown as a nested list view.</summary>
	public class ListPropertyEditor : PropertyEditor {
		public ListPropertyEditor(Type objectType, IModelMemberViewItem model, ListView listView) : base(objectType, model) { ListView = listView; }
		public ListView ListView { get; }
		public override object CurrentObject {
			get { return base.CurrentObject; }
			set {
				base.CurrentObject = value;
				((PropertyCollectionSource)ListView.CollectionSource).MasterObject = value;
				ListView.Editor.DataSource = ListView.CollectionSource.List;
			}
		}
		public override void CreateControl() { ListView.CreateControls(); }
	}
}
namespace DevExpress.ExpressApp.Layout {
	/// <summary>Arranges a detail view's items; the plain one makes no controls.</summary>
	public class LayoutManager {
		public virtual object LayoutControls(IModelDetailView model, IList<ViewItem> items) { return null; }
	}
}
