/*
 * Defines a chain of XAF module classes. The base Module stores an optional assembly passed at
 * construction and reports it to the framework as an extra business class assembly. The two
 * subclasses only forward their constructors, so all three behave alike and differ only in
 * designer visibility and toolbox attributes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Editors;
using DevExpress.ExpressApp.Utils;
using System.Drawing;
namespace DevExpress.ExpressApp.Utils {
    class Consts {
        public const string FileVersion = "10.1.8.0";
    }
}
namespace DevExpress.ExpressApp.Objects {
    [ToolboxItem(false)]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Obsolete("Use the BusinessClassLibraryCustomizationModule instead")]
    public class Module : ModuleBase {
        /// <summary>
        /// Null when the parameterless constructor is used; read only by
        /// GetAdditionalBusinessClassAssemblies.
        /// </summary>
        private Assembly persistentObjectsAssembly;
        public Module()
            : this(null) {
        }
        public Module(Assembly persistentObjectsAssembly) {
            this.persistentObjectsAssembly = persistentObjectsAssembly;
        }
        /// <summary>
        /// Overridden with an empty body and no base call, so this module adds no editor
        /// descriptors.
        /// </summary>
        protected override void RegisterEditorDescriptors(List<EditorDescriptor> editorDescriptors) {
        }
        protected override System.Collections.Generic.IList<System.Reflection.Assembly> GetAdditionalBusinessClassAssemblies() {
            // Returns an empty array rather than null when no assembly was given: new Module()
            // yields zero extra assemblies, while new Module(asm) yields exactly one.
            return (persistentObjectsAssembly != null) ? new Assembly[] { persistentObjectsAssembly } : new Assembly[] {};
        }
    }
    [ToolboxItem(false)]
    [Obsolete("Use the BusinessClassLibraryCustomizationModule instead")]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class ObjectsModule : Module {
        public ObjectsModule() : base() { }
        public ObjectsModule(Assembly persistentObjectsAssembly) : base(persistentObjectsAssembly) { }
    }
    [EditorBrowsable(EditorBrowsableState.Always)]
    [ToolboxItem(true)]
    [Browsable(true)]
    [Description("Customizes Application Model nodes that define business classes from the Business Class Library: sets built-in images and sets up Views.")]
    [ToolboxBitmap(typeof(BusinessClassLibraryCustomizationModule), "Resources.Toolbox_Module_Objects.ico")]
    [DevExpress.Utils.ToolboxTabName("DX.10.1: XAF Modules")]
    public sealed class BusinessClassLibraryCustomizationModule : ObjectsModule {
        public BusinessClassLibraryCustomizationModule() : base() { }
        public BusinessClassLibraryCustomizationModule(Assembly persistentObjectsAssembly) : base(persistentObjectsAssembly) { }
    }
}
