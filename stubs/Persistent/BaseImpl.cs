// Stand-in for DevExpress.Persistent.BaseImpl: the base business class, users, roles and their stored permissions.
using System;
using System.Security.Cryptography;
using System.Text;
using DevExpress.Xpo;

namespace DevExpress.Persistent.BaseImpl {
    /// <summary>Keyed by a Guid made when the object is created.</summary>
    public class BaseObject : XPBaseObject {
        Guid oid = Guid.NewGuid();

        public BaseObject(Session session) : base(session) {
        }
        [Key]
        public Guid Oid {
            get { return oid; }
            set { SetPropertyValue("Oid", ref oid, value); }
        }
    }
    /// <summary>
    /// Empty in this stub, whereas DevExpress's FileAttachmentBase carries the attached file in its
    /// File property.
    /// </summary>
    public class FileAttachmentBase : BaseObject {
        public FileAttachmentBase(Session session) : base(session) {
        }
    }
    /// <summary>
    /// This stub gives Analysis no members, unlike DevExpress's Analysis, which stores a name, the
    /// analysed data type and criteria.
    /// </summary>
    public class Analysis : BaseObject {
        public Analysis(Session session) : base(session) {
        }
    }
    /// <summary>Keeps a hash of the password, never the password.</summary>
    public class User : BaseObject {
        string userName, firstName, storedPassword;

        public User(Session session) : base(session) {
        }
        public string UserName {
            get { return userName; }
            set { SetPropertyValue("UserName", ref userName, value); }
        }
        public string FirstName {
            get { return firstName; }
            set { SetPropertyValue("FirstName", ref firstName, value); }
        }
        public string StoredPassword {
            get { return storedPassword; }
            set { SetPropertyValue("StoredPassword", ref storedPassword, value); }
        }
        [Association("User-Roles")]
        public XPCollection<Role> Roles {
            get { return GetCollection<Role>("Roles"); }
        }
        public void SetPassword(string password) {
            StoredPassword = Hash(password);
        }
        public bool ComparePassword(string password) {
            return StoredPassword == Hash(password);
        }
        static string Hash(string password) {
            using (var sha = SHA256.Create()) {
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(password ?? "")));
            }
        }
        public override string ToString() {
            return UserName;
        }
    }
    public class Role : BaseObject {
        string name;

        public Role(Session session) : base(session) {
        }
        public string Name {
            get { return name; }
            set { SetPropertyValue("Name", ref name, value); }
        }
        [Association("Role-PersistentPermissions"), Aggregated]
        public XPCollection<PersistentPermission> PersistentPermissions {
            get { return GetCollection<PersistentPermission>("PersistentPermissions"); }
        }
        public PersistentPermission AddPermission(object permission) {
            var result = new PersistentPermission(Session) { Permission = permission };
            PersistentPermissions.Add(result);
            return result;
        }
    }
    /// <summary>One permission of a role, e.g. an ObjectAccessPermission.</summary>
    public class PersistentPermission : BaseObject {
        Role role;
        object permission;

        public PersistentPermission(Session session) : base(session) {
        }
        [Association("Role-PersistentPermissions")]
        public Role Role {
            get { return role; }
            set { SetPropertyValue("Role", ref role, value); }
        }
        public object Permission {
            get { return permission; }
            set { SetPropertyValue("Permission", ref permission, value); }
        }
    }
}
