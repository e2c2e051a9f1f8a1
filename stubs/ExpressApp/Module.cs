// Stand-in for DevExpress.ExpressApp's modules (ModuleBase, SystemModule, EditorDescriptor, PropertyEditorDescriptor, ViewType), DevExpress.ExpressApp.Updating's ModuleUpdater and DevExpress.Utils' toolbox attribute.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using DevExpress.ExpressApp.Editors;
using DevExpress.ExpressApp.Model;
using DevExpress.Xpo;

namespace DevExpress.ExpressApp {
    public enum ViewType { Any, DetailView, ListView }
    /// <summary>A module; the application loads its required modules before it.</summary>
    public class ModuleBase : Component {
        public List<Type> RequiredModuleTypes { get; } = new List<Type>();
        public List<Type> AdditionalBusinessClasses { get; } = new List<Type>();
        /// <summary>The host collects no domain components, so a module turning this off changes nothing.</summary>
        protected bool AutomaticCollectDomainComponents { get; set; } = true;
        /// <summary>Registers the extension interfaces the module's model nodes answer for.</summary>
        public virtual void ExtendModelInterfaces(ModelInterfaceExtenders extenders) {
        }
        protected internal virtual void RegisterEditorDescriptors(List<EditorDescriptor> editorDescriptors) {
        }
        protected internal virtual IList<Assembly> GetAdditionalBusinessClassAssemblies() {
            return new Assembly[0];
        }
    }
}

namespace DevExpress.ExpressApp.SystemModule {
    public class SystemModule : ModuleBase {
    }
}

namespace DevExpress.ExpressApp.Editors {
    public abstract class EditorDescriptor {
        protected EditorDescriptor(Type editorType) {
            EditorType = editorType;
        }
        public Type EditorType { get; }
    }
    /// <summary>Offers a property editor for properties of a type; the default one is used unless the model says otherwise.</summary>
    public class PropertyEditorDescriptor : EditorDescriptor {
        public PropertyEditorDescriptor(Type propertyType, Type editorType, bool isDefault) : base(editorType) {
            PropertyType = propertyType;
            IsDefault = isDefault;
        }
        public Type PropertyType { get; }
        public bool IsDefault { get; }
    }
}

namespace DevExpress.ExpressApp.Updating {
    /// <summary>Brings a module's data up to date in the session it is given.</summary>
    public class ModuleUpdater {
        public ModuleUpdater(Session session, Version currentDBVersion) {
            Session = session;
        }
        public Session Session { get; }
        public virtual void UpdateDatabaseAfterUpdateSchema() {
        }
    }
}

namespace DevExpress.Utils {
    [AttributeUsage(AttributeTargets.Class)]
    public class ToolboxTabNameAttribute : Attribute {
        public ToolboxTabNameAttribute(string tabName) {
        }
    }
}
