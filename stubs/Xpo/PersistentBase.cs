// Stand-in for DevExpress.Xpo and DevExpress.Xpo.Metadata: persistent base classes, collections that keep associations in step, and the mapping attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace DevExpress.Xpo {
    public abstract class XPBaseObject {
        internal readonly Dictionary<string, XPCollection> Collections = new Dictionary<string, XPCollection>();
        internal bool IsNew;

        /// <summary>An object made while the session loads a row is filled by it; any other is new.</summary>
        protected XPBaseObject(Session session) {
            Session = session;
            if (!session.Loading) {
                IsNew = true;
                session.Objects.Add(this);
                session.MarkChanged(this);
                AfterConstruction();
            }
        }
        public Session Session { get; }
        protected internal bool IsLoading { get; internal set; }
        protected bool IsSaving { get { return Session.Saving; } }
        internal object Key {
            get { return GetType().GetProperties().First(p => p.IsDefined(typeof(KeyAttribute), true)).GetValue(this); }
        }
        public virtual void AfterConstruction() {
        }
        protected internal virtual void OnSaving() {
        }
        protected internal virtual void OnLoaded() {
        }
        public void Save() {
            Session.MarkChanged(this);
        }
        protected void OnChanged(string propertyName) {
            if (!IsLoading) {
                Session.MarkChanged(this);
            }
        }
        /// <summary>
        /// This stub ignores the old and new values and raises no Changed or PropertyChanged event;
        /// XPO raises both when a property changes.
        /// </summary>
        protected void OnChanged(string propertyName, object oldValue, object newValue) {
            OnChanged(propertyName);
        }
        /// <summary>
        /// Sets the field and reports the change. A reference with an Association moves the object
        /// from the old owner's collection to the new owner's.
        /// </summary>
        protected bool SetPropertyValue<T>(string propertyName, ref T propertyValueHolder, T newValue) {
            if (Equals(propertyValueHolder, newValue)) {
                return false;
            }
            T oldValue = propertyValueHolder;
            propertyValueHolder = newValue;
            var association = GetType().GetProperty(propertyName)?.GetCustomAttribute<AssociationAttribute>(true);
            if (association != null) {
                XPCollection collection;
                var partner = typeof(T).GetProperties().FirstOrDefault(p => p.GetCustomAttribute<AssociationAttribute>(true)?.Name == association.Name);
                if (oldValue != null && partner != null && ((XPBaseObject)(object)oldValue).Collections.TryGetValue(partner.Name, out collection)) {
                    collection.Items.Remove(this);
                }
                if (newValue != null && partner != null && ((XPBaseObject)(object)newValue).Collections.TryGetValue(partner.Name, out collection) && !collection.Items.Contains(this)) {
                    collection.Items.Add(this);
                }
            }
            OnChanged(propertyName, oldValue, newValue);
            return true;
        }
        protected XPCollection GetCollection(string propertyName) {
            return GetCollection(propertyName, new XPCollection());
        }
        protected XPCollection<T> GetCollection<T>(string propertyName) where T : class {
            return (XPCollection<T>)GetCollection(propertyName, new XPCollection<T>());
        }
        /// <summary>
        /// The objects whose reference of the same association points here; with no such reference
        /// the owner keeps the list itself, in its row.
        /// </summary>
        XPCollection GetCollection(string propertyName, XPCollection collection) {
            XPCollection existing;
            if (Collections.TryGetValue(propertyName, out existing)) {
                return existing;
            }
            var property = GetType().GetProperty(propertyName);
            var association = property.GetCustomAttribute<AssociationAttribute>(true);
            var elementType = property.PropertyType.IsGenericType ? property.PropertyType.GetGenericArguments()[0] : association.ElementType;
            collection.Owner = this;
            collection.Partner = elementType.GetProperties().FirstOrDefault(p => p.CanWrite && p.GetCustomAttribute<AssociationAttribute>(true)?.Name == association.Name);
            if (collection.Partner != null) {
                collection.Items.AddRange(Session.GetObjects(elementType).Cast<object>().Where(o => collection.Partner.GetValue(o) == this));
            } else {
                Dictionary<object, Dictionary<string, object>> table;
                Dictionary<string, object> row;
                object stored;
                if (!IsNew && Session.DataLayer.Tables.TryGetValue(GetType(), out table) && table.TryGetValue(Key, out row) && row.TryGetValue(propertyName, out stored)) {
                    collection.Items.AddRange(((IEnumerable<object>)stored).Select(Session.FromStored).Where(o => o != null));
                }
            }
            Collections[propertyName] = collection;
            return collection;
        }
    }
    public abstract class XPLiteObject : XPBaseObject {
        protected XPLiteObject(Session session) : base(session) {
        }
    }
    public class XPCollection : IEnumerable {
        internal readonly List<object> Items = new List<object>();
        internal XPBaseObject Owner;
        internal PropertyInfo Partner;

        public int Count { get { return Items.Count; } }
        /// <summary>Sets the object's reference to the owner, or adds it to the owner's own list once.</summary>
        public int Add(object newObject) {
            if (Partner != null) {
                Partner.SetValue(newObject, Owner);
            } else if (!Items.Contains(newObject)) {
                Items.Add(newObject);
                Owner.Session.MarkChanged(Owner);
            }
            return Items.IndexOf(newObject);
        }
        public IEnumerator GetEnumerator() {
            return Items.GetEnumerator();
        }
    }
    public class XPCollection<T> : XPCollection, IEnumerable<T> where T : class {
        public T this[int index] { get { return (T)Items[index]; } }
        public new IEnumerator<T> GetEnumerator() {
            return Items.Cast<T>().GetEnumerator();
        }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class AssociationAttribute : Attribute {
        public AssociationAttribute(string name) {
            Name = name;
        }
        public AssociationAttribute(string name, Type elementType) : this(name) {
            ElementType = elementType;
        }
        public string Name { get; }
        public Type ElementType { get; }
    }
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class AggregatedAttribute : Attribute {
    }
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class KeyAttribute : Attribute {
    }
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class PersistentAttribute : Attribute {
        public PersistentAttribute() {
        }
        /// <summary>
        /// This stub drops mapTo, so the member keeps its own name in stored rows; XPO maps the
        /// member to the column of that name.
        /// </summary>
        public PersistentAttribute(string mapTo) {
        }
    }
    [AttributeUsage(AttributeTargets.Property)]
    public class PersistentAliasAttribute : Attribute {
        /// <summary>
        /// This stub drops the alias expression, and the property is simply left out of stored
        /// rows; XPO evaluates the expression through EvaluateAlias.
        /// </summary>
        public PersistentAliasAttribute(string aliasExpression) {
        }
    }
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class SizeAttribute : Attribute {
        public const int Unlimited = -1;
        /// <summary>
        /// This stub drops the size, whereas XPO uses it as the column's length.
        /// </summary>
        public SizeAttribute(int size) {
        }
    }
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class ValueConverterAttribute : Attribute {
        /// <summary>
        /// This stub ignores the converter type and stores values unconverted; XPO converts them
        /// through the named ValueConverter.
        /// </summary>
        public ValueConverterAttribute(Type converterType) {
        }
    }
}

namespace DevExpress.Xpo.Metadata {
    /// <summary>Named by image properties; the in-memory store keeps the image itself, so nothing converts.</summary>
    public class ImageValueConverter {
    }
}
