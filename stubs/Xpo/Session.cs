// Stand-in for DevExpress.Xpo and DevExpress.Xpo.DB: sessions and units of work over an in-memory data store.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DevExpress.Data.Filtering;
using DevExpress.Xpo.DB;

namespace DevExpress.Xpo.DB {
    /// <summary>
    /// The data layer: committed rows per class, keyed by the object's key. A row holds each
    /// persistent member by name; a reference is kept as the class and key of the object it points to.
    /// </summary>
    public class InMemoryDataStore {
        internal readonly Dictionary<Type, Dictionary<object, Dictionary<string, object>>> Tables = new Dictionary<Type, Dictionary<object, Dictionary<string, object>>>();
    }
}

namespace DevExpress.Xpo {
    /// <summary>
    /// Keeps one instance per stored row it has read; saved and deleted objects are written at
    /// the UnitOfWork's CommitChanges.
    /// </summary>
    public class Session {
        internal readonly List<XPBaseObject> Objects = new List<XPBaseObject>();
        internal readonly List<XPBaseObject> ToSave = new List<XPBaseObject>();
        internal readonly List<XPBaseObject> Deleted = new List<XPBaseObject>();
        internal bool Loading, Saving;

        public Session(InMemoryDataStore dataLayer) {
            DataLayer = dataLayer;
        }
        public InMemoryDataStore DataLayer { get; }

        public T FindObject<T>(CriteriaOperator criteria) {
            return GetObjects(typeof(T)).Cast<T>().FirstOrDefault(o => Equals(criteria.Evaluate(o), true));
        }
        /// <summary>Every object of the class and its descendants: the stored ones and the new ones, less the Deleted.</summary>
        public IList GetObjects(Type type) {
            foreach (var table in DataLayer.Tables.Where(t => type.IsAssignableFrom(t.Key)).ToList()) {
                foreach (var key in table.Value.Keys.ToList()) {
                    GetObject(table.Key, key);
                }
            }
            return Objects.Where(type.IsInstanceOfType).ToList();
        }
        /// <summary>
        /// Removes the object and, first, the children of its Aggregated collections. Its association
        /// references are cleared, which takes it out of its owners' collections.
        /// </summary>
        public void Delete(object theObject) {
            var obj = (XPBaseObject)theObject;
            foreach (var p in obj.GetType().GetProperties().Where(p => p.IsDefined(typeof(AggregatedAttribute), true))) {
                foreach (var child in ((XPCollection)p.GetValue(obj)).Items.ToList()) {
                    Delete(child);
                }
            }
            foreach (var p in obj.GetType().GetProperties().Where(p => p.CanWrite && p.IsDefined(typeof(AssociationAttribute), true))) {
                p.SetValue(obj, null);
            }
            Objects.Remove(obj);
            ToSave.Remove(obj);
            if (!obj.IsNew) {
                Deleted.Add(obj);
            }
        }
        /// <summary>Reads the object's stored row again; association collections are rebuilt on next use.</summary>
        public void Reload(object theObject) {
            var obj = (XPBaseObject)theObject;
            Dictionary<object, Dictionary<string, object>> table;
            Dictionary<string, object> row;
            if (DataLayer.Tables.TryGetValue(obj.GetType(), out table) && table.TryGetValue(obj.Key, out row)) {
                Fill(obj, row);
            }
        }
        internal void MarkChanged(XPBaseObject obj) {
            if (!ToSave.Contains(obj) && Objects.Contains(obj)) {
                ToSave.Add(obj);
            }
        }
        /// <summary>
        /// Calls OnSaving on each object (an object changed meanwhile is saved too), then writes the
        /// rows and removes the deleted ones.
        /// </summary>
        internal void Flush(List<XPBaseObject> objects) {
            Saving = true;
            try {
                for (int i = 0; i < objects.Count; i++) {
                    objects[i].OnSaving();
                }
            } finally {
                Saving = false;
            }
            var written = objects.ToList();
            foreach (var obj in written) {
                Dictionary<object, Dictionary<string, object>> table;
                if (!DataLayer.Tables.TryGetValue(obj.GetType(), out table)) {
                    DataLayer.Tables[obj.GetType()] = table = new Dictionary<object, Dictionary<string, object>>();
                }
                Dictionary<string, object> row;
                row = table.TryGetValue(obj.Key, out row) ? new Dictionary<string, object>(row) : new Dictionary<string, object>();
                foreach (var m in PersistentMembers(obj.GetType())) {
                    row[m.Name] = ToStored(m is FieldInfo ? ((FieldInfo)m).GetValue(obj) : ((PropertyInfo)m).GetValue(obj));
                }
                foreach (var c in obj.Collections.Where(c => c.Value.Partner == null)) {
                    row[c.Key] = c.Value.Items.Select(ToStored).ToList();
                }
                table[obj.Key] = row;
                obj.IsNew = false;
            }
            ToSave.RemoveAll(written.Contains);
            foreach (var obj in Deleted) {
                DataLayer.Tables[obj.GetType()].Remove(obj.Key);
            }
            Deleted.Clear();
        }
        internal XPBaseObject GetObject(Type type, object key) {
            Func<XPBaseObject, bool> same = o => o.GetType() == type && Equals(o.Key, key);
            var obj = Objects.FirstOrDefault(same);
            Dictionary<object, Dictionary<string, object>> table;
            Dictionary<string, object> row;
            if (obj != null || Deleted.Any(same) || !DataLayer.Tables.TryGetValue(type, out table) || !table.TryGetValue(key, out row)) {
                return obj;
            }
            Loading = true;
            try {
                obj = (XPBaseObject)Activator.CreateInstance(type, this);
            } finally {
                Loading = false;
            }
            Objects.Add(obj);
            Fill(obj, row);
            return obj;
        }
        internal object FromStored(object value) {
            return value is KeyValuePair<Type, object> ? GetObject(((KeyValuePair<Type, object>)value).Key, ((KeyValuePair<Type, object>)value).Value) : value;
        }
        static object ToStored(object value) {
            var obj = value as XPBaseObject;
            return obj != null ? new KeyValuePair<Type, object>(obj.GetType(), obj.Key) : value;
        }
        /// <summary>Sets the members from the row (properties through their setters), with IsLoading true, then calls OnLoaded.</summary>
        void Fill(XPBaseObject obj, Dictionary<string, object> row) {
            obj.Collections.Clear();
            obj.IsLoading = true;
            try {
                foreach (var m in PersistentMembers(obj.GetType()).Where(m => row.ContainsKey(m.Name))) {
                    if (m is FieldInfo) {
                        ((FieldInfo)m).SetValue(obj, FromStored(row[m.Name]));
                    } else {
                        ((PropertyInfo)m).SetValue(obj, FromStored(row[m.Name]));
                    }
                }
            } finally {
                obj.IsLoading = false;
            }
            obj.OnLoaded();
        }
        /// <summary>Writable public properties (not aliases) and fields marked Persistent, the key first.</summary>
        static IEnumerable<MemberInfo> PersistentMembers(Type type) {
            var members = new List<MemberInfo>();
            for (var t = type; t != typeof(XPBaseObject); t = t.BaseType) {
                members.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => f.IsDefined(typeof(PersistentAttribute), false)));
                members.AddRange(t.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)
                    .Where(p => p.GetSetMethod() != null && p.GetIndexParameters().Length == 0 && !p.IsDefined(typeof(PersistentAliasAttribute), false)));
            }
            return members.OrderBy(m => !m.IsDefined(typeof(KeyAttribute), false));
        }
    }
    public class UnitOfWork : Session {
        public UnitOfWork(InMemoryDataStore dataLayer) : base(dataLayer) {
        }
        public void CommitChanges() {
            Flush(ToSave);
        }
        /// <summary>Drops the new objects and the changes, brings the deleted ones back, and reads every object again.</summary>
        public void RollbackTransaction() {
            Objects.RemoveAll(o => o.IsNew);
            Objects.AddRange(Deleted);
            Deleted.Clear();
            ToSave.Clear();
            foreach (var obj in Objects.ToList()) {
                Reload(obj);
            }
        }
    }
}
