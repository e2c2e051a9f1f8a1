using System.IO;

namespace DevExpress.EasyTest.Framework {
    /// <summary>
    /// A file a logger saves beside its log: a screenshot, an application log or a diff image.
    /// </summary>
    public struct ApplicationView {
        public Stream applicationViewStream;
        public string fileExtension;
        public string fileNamePostfix;
    }
    /// <summary>
    /// Drives one tested application; CommonAdapterCreator creates it from the type an adapter
    /// assembly names in its AdapterAttribute.
    /// </summary>
    public interface IApplicationAdapter {
    }
}
