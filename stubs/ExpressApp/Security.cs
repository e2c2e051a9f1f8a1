// Stand-in for DevExpress.ExpressApp.Security and SecuritySystem: the logged-on user and the permissions roles hold.
using System;

namespace DevExpress.ExpressApp {
    public static class SecuritySystem {
        /// <summary>Set by the log on; business classes stamp its ToString() on what they save.</summary>
        public static object CurrentUser { get; set; }
    }
}

namespace DevExpress.ExpressApp.Security {
    [Flags]
    public enum ObjectAccess { Read = 1, Write = 2, Create = 4, Delete = 8, Navigate = 16 }
    public enum ObjectAccessModifier { Allow, Deny }
    public enum ModelAccessModifier { Allow, Deny }
    public class ObjectAccessPermission {
        public ObjectAccessPermission(Type objectType, ObjectAccess objectAccess) : this(objectType, objectAccess, ObjectAccessModifier.Allow) {
        }
        public ObjectAccessPermission(Type objectType, ObjectAccess objectAccess, ObjectAccessModifier modifier) {
            ObjectType = objectType;
            ObjectAccess = objectAccess;
            Modifier = modifier;
        }
        public Type ObjectType { get; }
        public ObjectAccess ObjectAccess { get; }
        public ObjectAccessModifier Modifier { get; }
    }
    public class EditModelPermission {
        public EditModelPermission(ModelAccessModifier modifier) {
            Modifier = modifier;
        }
        public ModelAccessModifier Modifier { get; }
    }
}
