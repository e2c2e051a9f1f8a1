// Stand-in for DevExpress.Persistent.Base: the attributes business classes give the application's model, and
// DevExpress.Persistent.Base.Tracing's Tracer, which writes to System.Diagnostics.Trace.
using System;

namespace DevExpress.Persistent.Base {
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    public class DefaultClassOptionsAttribute : Attribute {
    }
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    public class NavigationItemAttribute : Attribute {
        public NavigationItemAttribute(string group) {
            Group = group;
        }
        public string Group { get; }
    }
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true)]
    public class CustomAttribute : Attribute {
        public CustomAttribute(string name, string value) {
            Name = name;
            Value = value;
        }
        public string Name { get; }
        public string Value { get; }
    }
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class VisibleInListViewAttribute : Attribute {
        public VisibleInListViewAttribute(bool visible) {
            Visible = visible;
        }
        public bool Visible { get; }
    }
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class ImmediatePostDataAttribute : Attribute {
    }
    [AttributeUsage(AttributeTargets.All)]
    public class ImageNameAttribute : Attribute {
        /// <summary>
        /// This stub drops the image name, whereas DevExpress's ImageNameAttribute keeps it in its
        /// ImageName property.
        /// </summary>
        public ImageNameAttribute(string imageName) {
        }
    }
    public enum ImageEditorMode { PictureEdit }
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class ImageEditorAttribute : Attribute {
        public ImageEditorMode DetailViewImageEditorMode { get; set; }
        public ImageEditorMode ListViewImageEditorMode { get; set; }
        public int ListViewImageEditorCustomHeight { get; set; }
    }
    public enum DataSourcePropertyIsNullMode { SelectNothing, SelectAll }
    /// <summary>The lookup of the property offers the collection at this path of the edited object.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class DataSourcePropertyAttribute : Attribute {
        public DataSourcePropertyAttribute(string dataSourceProperty) : this(dataSourceProperty, DataSourcePropertyIsNullMode.SelectNothing) {
        }
        public DataSourcePropertyAttribute(string dataSourceProperty, DataSourcePropertyIsNullMode mode) {
            DataSourceProperty = dataSourceProperty;
            DataSourcePropertyIsNullMode = mode;
        }
        public string DataSourceProperty { get; }
        public DataSourcePropertyIsNullMode DataSourcePropertyIsNullMode { get; }
    }
}

namespace DevExpress.Persistent.Base.Tracing {
    public static class Tracer {
        public static void LogWarning(string text) {
            System.Diagnostics.Trace.TraceWarning(text);
        }
    }
}
