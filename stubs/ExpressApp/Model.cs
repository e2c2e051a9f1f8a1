// Stand-in for DevExpress.ExpressApp.Model (and the DC attributes it reads): the application model. A node
// answers for its own interface and every interface registered for it through ModelInterfaceExtenders; values
// live in a dictionary per node, unset ones come from DomainLogic Get_ methods or [DefaultValue].
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using DevExpress.ExpressApp.DC;

namespace DevExpress.ExpressApp.DC {
	[AttributeUsage(AttributeTargets.Class)]
	public class DomainLogicAttribute : Attribute {
		public DomainLogicAttribute(Type interfaceType) { InterfaceType = interfaceType; }
		public Type InterfaceType { get; }
	}
	/// <summary>
	/// This stub's type info gives only the described Type, while the real ITypeInfo also describes
	/// the type's members and attributes.
	/// </summary>
	public interface ITypeInfo {
		Type Type { get; }
	}
	class TypeInfo : ITypeInfo {
		public TypeInfo(Type type) { Type = type; }
		public Type Type { get; }
	}
}
namespace DevExpress.ExpressApp.Model {
	public interface IModelNode {
		string Id { get; }
	}
	public interface IModelList<T> : IEnumerable<T> { }
	public interface IModelApplication : IModelNode {
		string Title { get; set; }
		IModelBOModel BOModel { get; }
		IModelViews Views { get; }
	}
	public interface IModelBOModel : IModelNode, IModelList<IModelClass> { }
	public interface IModelClass : IModelNode {
		string Caption { get; set; }
		ITypeInfo TypeInfo { get; set; }
		IModelListView DefaultListView { get; set; }
		IModelDetailView DefaultDetailView { get; set; }
	}
	public interface IModelViews : IModelNode, IModelList<IModelView> { }
	public interface IModelView : IModelNode {
		string Caption { get; set; }
	}
	public interface IModelObjectView : IModelView {
		IModelClass ModelClass { get; set; }
	}
	public interface IModelListView : IModelObjectView {
		IModelColumns Columns { get; }
		Type EditorType { get; set; }
	}
	public interface IModelDetailView : IModelObjectView {
		IModelViewItems Items { get; }
	}
	public interface IModelColumns : IModelNode, IModelList<IModelColumn> { }
	public interface IModelViewItems : IModelNode, IModelList<IModelMemberViewItem> { }
	public interface IModelMemberViewItem : IModelNode {
		string PropertyName { get; set; }
		string Caption { get; set; }
		Type PropertyEditorType { get; set; }
	}
	public interface IModelColumn : IModelMemberViewItem { }
	/// <summary>Decides whether a [ModelBrowsable] property is shown for a node.</summary>
	public interface IModelIsVisible {
		bool IsVisible(IModelNode node, string propertyName);
	}
	[AttributeUsage(AttributeTargets.Property)]
	public class ModelBrowsableAttribute : Attribute {
		/// <summary>
		/// The calculator type is ignored in this stub, while the real attribute keeps it so that
		/// its IsVisible can be asked whether the property is shown.
		/// </summary>
		public ModelBrowsableAttribute(Type visibilityCalculatorType) { }
	}
	[AttributeUsage(AttributeTargets.Interface)]
	public class ModelPersistentNameAttribute : Attribute {
		/// <summary>
		/// The name is ignored in this stub, while the real attribute keeps it as the name the node
		/// is saved under.
		/// </summary>
		public ModelPersistentNameAttribute(string name) { }
	}
	[AttributeUsage(AttributeTargets.Interface)]
	public class KeyPropertyAttribute : Attribute {
		/// <summary>
		/// The name is ignored in this stub, while the real attribute keeps it to say which
		/// property identifies the node.
		/// </summary>
		public KeyPropertyAttribute(string name) { }
	}
	[AttributeUsage(AttributeTargets.Interface)]
	public class DisplayPropertyAttribute : Attribute {
		/// <summary>
		/// The name is ignored in this stub, while the real attribute keeps it to name the property
		/// shown as the node's caption.
		/// </summary>
		public DisplayPropertyAttribute(string name) { }
	}
	[AttributeUsage(AttributeTargets.Property)]
	public class RequiredAttribute : Attribute { }

	public class ModelInterfaceExtenders {
		readonly Dictionary<Type, List<Type>> extenders = new Dictionary<Type, List<Type>>();
		public void Add<TTarget, TExtension>() {
			if(!extenders.ContainsKey(typeof(TTarget))) extenders[typeof(TTarget)] = new List<Type>();
			extenders[typeof(TTarget)].Add(typeof(TExtension));
		}
		public IEnumerable<Type> GetInterfaceExtenders(Type target) {
			List<Type> list;
			return extenders.TryGetValue(target, out list) ? list : new List<Type>();
		}
	}
	public static class ModelNodeExtensions {
		/// <summary>Adds a child node of the given kind to a list node.</summary>
		public static T AddNode<T>(this IModelNode node, string id) where T : IModelNode {
			return (T)ModelNode.Of(node).AddNode(typeof(T), id);
		}
	}
	/// <summary>One node of the model: a proxy answering for its kind and the kind's extenders.</summary>
	class ModelNode : RealProxy, IRemotingTypeInfo {
		internal readonly Dictionary<string, object> values = new Dictionary<string, object>();
		internal readonly List<ModelNode> children = new List<ModelNode>();
		internal readonly object proxy;
		readonly Type kind;
		readonly ModelNode root;
		readonly ModelInterfaceExtenders extenders;
		readonly IList<Type> domainLogic;
		List<Type> interfaces;
		public ModelNode(Type kind, ModelInterfaceExtenders extenders, IList<Type> domainLogic) : this(kind, (ModelNode)null, null) {
			this.extenders = extenders;
			this.domainLogic = domainLogic;
		}
		ModelNode(Type kind, ModelNode parent, string id) : base(typeof(IModelNode)) {
			this.kind = kind;
			root = parent == null ? this : parent.root;
			values["Id"] = id;
			proxy = GetTransparentProxy();
		}
		internal static ModelNode Of(IModelNode node) { return (ModelNode)RemotingServices.GetRealProxy(node); }
		internal object AddNode(Type type, string id) {
			ModelNode child = new ModelNode(type, this, id);
			children.Add(child);
			return child.proxy;
		}
		List<Type> Interfaces {
			get {
				if(interfaces == null) {
					interfaces = new List<Type>();
					Collect(kind);
				}
				return interfaces;
			}
		}
		void Collect(Type type) {
			if(interfaces.Contains(type)) return;
			interfaces.Add(type);
			foreach(Type baseType in type.GetInterfaces()) Collect(baseType);
			foreach(Type extension in root.extenders.GetInterfaceExtenders(type)) Collect(extension);
		}
		public string TypeName { get { return kind.FullName; } set { } }
		public bool CanCastTo(Type fromType, object o) {
			return fromType == typeof(object) || Interfaces.Exists(i => fromType.IsAssignableFrom(i));
		}
		public override IMessage Invoke(IMessage msg) {
			IMethodCallMessage call = (IMethodCallMessage)msg;
			return new ReturnMessage(Call((MethodInfo)call.MethodBase, call.Args), null, 0, call.LogicalCallContext, call);
		}
		object Call(MethodInfo method, object[] args) {
			string name = method.Name;
			switch(name) {
				case "Equals": return ReferenceEquals(proxy, args[0]);
				case "GetHashCode": return GetHashCode();
				case "ToString": return (string)values["Id"];
				case "GetType": return kind;
				case "GetEnumerator":
					Type itemType = method.DeclaringType.IsGenericType ? method.DeclaringType.GetGenericArguments()[0] : typeof(object);
					return typeof(ModelNode).GetMethod("Enumerate", BindingFlags.NonPublic | BindingFlags.Static).MakeGenericMethod(itemType).Invoke(null, new object[] { children });
			}
			if(name.StartsWith("set_")) {
				values[name.Substring(4)] = args[0];
				return null;
			}
			if(!name.StartsWith("get_")) throw new NotSupportedException(name);
			string property = name.Substring(4);
			object value;
			if(values.TryGetValue(property, out value)) return value;
			Type type = method.ReturnType;
			if(type.IsInterface && typeof(IModelNode).IsAssignableFrom(type))
				return values[property] = new ModelNode(type, this, property).proxy;
			foreach(Type logic in root.domainLogic)
				if(Interfaces.Contains(((DomainLogicAttribute)Attribute.GetCustomAttribute(logic, typeof(DomainLogicAttribute))).InterfaceType)) {
					MethodInfo getter = logic.GetMethod("Get_" + property, BindingFlags.Public | BindingFlags.Static);
					if(getter != null) return getter.Invoke(null, new object[] { proxy });
				}
			DefaultValueAttribute defaultValue = (DefaultValueAttribute)Attribute.GetCustomAttribute(method.DeclaringType.GetProperty(property), typeof(DefaultValueAttribute));
			if(defaultValue != null) return defaultValue.Value;
			return type.IsValueType ? Activator.CreateInstance(type) : null;
		}
		static IEnumerator<T> Enumerate<T>(List<ModelNode> nodes) {
			foreach(ModelNode node in nodes.ToArray()) yield return (T)node.proxy;
		}
	}
}
