// Stand-in for DevExpress.ExpressApp.XafApplication and ObjectSpace: the host that collects modules (required
// ones first), business classes, the model, property editors and controllers, runs the module updaters, logs a
// user on and shows one view at a time in its main window. A platform application overrides CreateListEditor,
// CreateLayoutManager and AskConfirmation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.ExpressApp.DC;
using DevExpress.ExpressApp.Editors;
using DevExpress.ExpressApp.Layout;
using DevExpress.ExpressApp.Model;
using DevExpress.ExpressApp.Updating;
using DevExpress.Persistent.Base;
using DevExpress.Persistent.BaseImpl;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;

namespace DevExpress.ExpressApp {
	public class ConfirmationEventArgs : EventArgs {
		public ConfirmationEventArgs(string message) { Message = message; }
		public string Message { get; }
		public bool Confirmed { get; set; }
	}
	public class XafApplication {
		readonly List<ModuleBase> modules = new List<ModuleBase>();
		readonly List<Type> businessClasses = new List<Type>();
		readonly List<Type> controllerTypes = new List<Type>();
		readonly List<EditorDescriptor> editorDescriptors = new List<EditorDescriptor>();
		readonly InMemoryDataStore dataLayer = new InMemoryDataStore();
		public string ApplicationName { get; set; }
		public IList<ModuleBase> Modules { get { return modules; } }
		public IList<EditorDescriptor> EditorDescriptors { get { return editorDescriptors; } }
		public IModelApplication Model { get; private set; }
		public Window MainWindow { get; private set; }
		public event EventHandler<ViewShownEventArgs> ViewShown;
		public event EventHandler<ConfirmationEventArgs> ConfirmationRequested;

		public void Setup(string applicationName, ModuleBase rootModule) {
			ApplicationName = applicationName;
			AddModule(rootModule);
			List<Assembly> assemblies = modules.Select(m => m.GetType().Assembly).Distinct().ToList();
			foreach(ModuleBase module in modules) {
				// The host's own assembly holds the stand-in modules; their classes come by name.
				if(module.GetType().Assembly != typeof(XafApplication).Assembly) AddBusinessClasses(module.GetType().Assembly.GetExportedTypes());
				AddBusinessClasses(module.AdditionalBusinessClasses);
				foreach(Assembly assembly in module.GetAdditionalBusinessClassAssemblies()) AddBusinessClasses(assembly.GetExportedTypes());
			}
			List<Type> types = assemblies.SelectMany(a => a.GetExportedTypes()).Where(t => !t.IsAbstract || t.IsSealed).ToList();
			ModelInterfaceExtenders extenders = new ModelInterfaceExtenders();
			foreach(ModuleBase module in modules) {
				module.ExtendModelInterfaces(extenders);
				module.RegisterEditorDescriptors(editorDescriptors);
			}
			foreach(Type type in types.Where(t => typeof(PropertyEditor).IsAssignableFrom(t)))
				foreach(PropertyEditorAttribute attribute in type.GetCustomAttributes(typeof(PropertyEditorAttribute), false))
					editorDescriptors.Add(new PropertyEditorDescriptor(attribute.PropertyType, type, attribute.IsDefaultEditor));
			Model = (IModelApplication)new ModelNode(typeof(IModelApplication), extenders, types.Where(t => t.IsDefined(typeof(DomainLogicAttribute), false)).ToList()).proxy;
			Model.Title = applicationName;
			foreach(Type type in businessClasses) AddClassModel(type);
			controllerTypes.AddRange(types.Where(t => typeof(Controller).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null));
			UnitOfWork unitOfWork = new UnitOfWork(dataLayer);
			// Every updater type found is created with version 0.0 and run on each Setup against
			// an in-memory store, unlike XAF, where the module versions stored in the database
			// decide whether the updaters run.
			foreach(Type type in types.Where(t => t.IsSubclassOf(typeof(ModuleUpdater))))
				((ModuleUpdater)Activator.CreateInstance(type, unitOfWork, new Version(0, 0))).UpdateDatabaseAfterUpdateSchema();
			unitOfWork.CommitChanges();
		}
		void AddModule(ModuleBase module) {
			foreach(Type required in module.RequiredModuleTypes)
				if(!modules.Exists(m => m.GetType() == required)) AddModule((ModuleBase)Activator.CreateInstance(required));
			if(!modules.Exists(m => m.GetType() == module.GetType())) modules.Add(module);
		}
		void AddBusinessClasses(IEnumerable<Type> types) {
			foreach(Type type in types)
				if(typeof(XPBaseObject).IsAssignableFrom(type) && !type.IsAbstract && !businessClasses.Contains(type)) businessClasses.Add(type);
		}
		void AddClassModel(Type type) {
			IModelClass modelClass = Model.BOModel.AddNode<IModelClass>(type.FullName);
			modelClass.Caption = Regex.Replace(type.Name, "(?<=[a-z])(?=[A-Z])", " ");
			modelClass.TypeInfo = new DC.TypeInfo(type);
			IModelListView listView = modelClass.DefaultListView = Model.Views.AddNode<IModelListView>(type.Name + "_ListView");
			IModelDetailView detailView = modelClass.DefaultDetailView = Model.Views.AddNode<IModelDetailView>(type.Name + "_DetailView");
			listView.ModelClass = detailView.ModelClass = modelClass;
			listView.Caption = detailView.Caption = modelClass.Caption;
			foreach(PropertyInfo property in type.GetProperties().Where(p => businessClasses.Contains(p.DeclaringType) && p.GetIndexParameters().Length == 0)) {
				bool collection = typeof(XPCollection).IsAssignableFrom(property.PropertyType);
				VisibleInListViewAttribute inList = (VisibleInListViewAttribute)Attribute.GetCustomAttribute(property, typeof(VisibleInListViewAttribute));
				if(!collection && (inList == null || inList.Visible)) AddItem(listView.Columns.AddNode<IModelColumn>(property.Name), property);
				AddItem(detailView.Items.AddNode<IModelMemberViewItem>(property.Name), property);
			}
		}
		void AddItem(IModelMemberViewItem item, PropertyInfo property) {
			item.PropertyName = property.Name;
			item.Caption = Regex.Replace(property.Name, "(?<=[a-z])(?=[A-Z])", " ");
			PropertyEditorDescriptor editor = editorDescriptors.OfType<PropertyEditorDescriptor>().LastOrDefault(d => d.IsDefault && d.PropertyType.IsAssignableFrom(property.PropertyType));
			item.PropertyEditorType = editor == null ? typeof(PropertyEditor) : editor.EditorType;
		}
		public IModelClass FindModelClass(Type type) {
			return Model.BOModel.FirstOrDefault(c => c.TypeInfo.Type == type);
		}
		/// <summary>Checks the user name and password against the stored users and opens the main window.</summary>
		public void Logon(string userName, string password) {
			// The user lookup and the password check are done here directly on the stored User
			// objects; in XAF the security system's authentication does this work.
			User user = CreateObjectSpace().FindObject<User>(new BinaryOperator("UserName", userName));
			if(user == null || !user.ComparePassword(password)) throw new UnauthorizedAccessException("Login failed for '" + userName + "'. Make sure your user name is correct and retype the password in the correct case.");
			SecuritySystem.CurrentUser = user;
			MainWindow = new Window(this, true, controllerTypes.Select(t => (Controller)Activator.CreateInstance(t)));
		}
		public ObjectSpace CreateObjectSpace() {
			return new ObjectSpace(new UnitOfWork(dataLayer), XafTypesInfo.Instance);
		}
		public ListView CreateListView(ObjectSpace objectSpace, Type type, bool isRoot) {
			IModelListView model = FindModelClass(type).DefaultListView;
			return new ListView(model, new CollectionSource(objectSpace, type), CreateListEditor(model), isRoot);
		}
		public DetailView CreateDetailView(ObjectSpace objectSpace, object obj) {
			IModelDetailView model = FindModelClass(obj.GetType()).DefaultDetailView;
			List<ViewItem> items = model.Items.Select(item => CreatePropertyEditor(objectSpace, obj.GetType(), item)).ToList<ViewItem>();
			return new DetailView(model, objectSpace, obj, items, CreateLayoutManager(), true);
		}
		PropertyEditor CreatePropertyEditor(ObjectSpace objectSpace, Type objectType, IModelMemberViewItem item) {
			PropertyInfo property = objectType.GetProperty(item.PropertyName);
			// An untyped collection names its element type in its association.
			AssociationAttribute association = (AssociationAttribute)Attribute.GetCustomAttribute(property, typeof(AssociationAttribute));
			Type elementType = property.PropertyType.IsGenericType ? property.PropertyType.GetGenericArguments()[0] : association != null ? association.ElementType : null;
			IModelClass elementClass = FindModelClass(elementType);
			if(!typeof(XPCollection).IsAssignableFrom(property.PropertyType) || elementClass == null)
				return (PropertyEditor)item.PropertyEditorType.GetConstructor(new[] { typeof(Type), typeof(IModelMemberViewItem) }).Invoke(new object[] { objectType, item });
			IModelListView model = elementClass.DefaultListView;
			ListView nested = new ListView(model, new PropertyCollectionSource(objectSpace, elementType, null, property), CreateListEditor(model), false);
			return new ListPropertyEditor(objectType, item, nested);
		}
		/// <summary>The list view's editor: the one the model names, else the plain one.</summary>
		protected internal virtual ListEditor CreateListEditor(IModelListView model) {
			// A model node is a proxy, which Activator's binder does not match to the parameter: the constructor is found by signature.
			return (ListEditor)(model.EditorType ?? typeof(ListEditor)).GetConstructor(new[] { typeof(IModelListView) }).Invoke(new object[] { model });
		}
		protected internal virtual LayoutManager CreateLayoutManager() {
			return new LayoutManager();
		}
		/// <summary>An action with a confirmation message runs only when a handler confirms it.</summary>
		protected internal virtual bool AskConfirmation(string message) {
			ConfirmationEventArgs args = new ConfirmationEventArgs(message);
			if(ConfirmationRequested != null) ConfirmationRequested(this, args);
			return args.Confirmed;
		}
		internal void OnViewShown(Frame frame) {
			if(ViewShown != null) ViewShown(this, new ViewShownEventArgs(frame));
		}
	}
	public class ObjectChangedEventArgs : EventArgs { }
	public class XafTypesInfo {
		/// <summary>
		/// Holds no type information in this stub, unlike the library's types info.
		/// </summary>
		public static XafTypesInfo Instance { get; } = new XafTypesInfo();
	}
	/// <summary>A unit of work seen by views: objects are created, found, deleted and committed through it.</summary>
	public class ObjectSpace : IDisposable {
		/// <summary>
		/// The typesInfo argument is ignored in this stub; the library's object space keeps it as
		/// its types info.
		/// </summary>
		public ObjectSpace(UnitOfWork session, XafTypesInfo typesInfo) { Session = session; }
		public UnitOfWork Session { get; }
		public bool IsDisposed { get; private set; }
		public event EventHandler Committed;
		public event EventHandler<CancelEventArgs> Refreshing;
		public event EventHandler Reloaded;
		public event EventHandler<ObjectChangedEventArgs> ObjectChanged;
		public object CreateObject(Type type) { return Activator.CreateInstance(type, Session); }
		public IList GetObjects(Type type) { return Session.GetObjects(type); }
		public T FindObject<T>(CriteriaOperator criteria) { return Session.FindObject<T>(criteria); }
		/// <summary>This object space's copy of an object of another one: null when it is not saved.</summary>
		public object GetObject(object obj) { return Session.GetObject(obj.GetType(), ((XPBaseObject)obj).Key); }
		/// <summary>
		/// The type is ignored and a plain descriptor is returned, unlike the library, which builds
		/// the descriptor from the type's members.
		/// </summary>
		public EvaluatorContextDescriptor GetEvaluatorContextDescriptor(Type type) { return new EvaluatorContextDescriptor(); }
		/// <summary>Reports a change made through an editor.</summary>
		public void SetModified() {
			if(ObjectChanged != null) ObjectChanged(this, new ObjectChangedEventArgs());
		}
		public void Delete(IList objects) {
			foreach(object obj in objects.Cast<object>().ToList()) Session.Delete(obj);
		}
		public void CommitChanges() {
			Session.CommitChanges();
			if(Committed != null) Committed(this, EventArgs.Empty);
		}
		/// <summary>Drops the uncommitted changes and reads the objects again.</summary>
		public void Refresh() {
			CancelEventArgs args = new CancelEventArgs();
			if(Refreshing != null) Refreshing(this, args);
			if(args.Cancel) return;
			Session.RollbackTransaction();
			if(Reloaded != null) Reloaded(this, EventArgs.Empty);
		}
		public void Dispose() {
			// Only the flag is set: the session is not disposed here, unlike the library's object
			// space, which releases its session.
			IsDisposed = true;
		}
	}
}
