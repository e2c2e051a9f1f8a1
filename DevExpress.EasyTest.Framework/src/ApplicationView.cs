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
    /// assembly names in its AdapterAttribute. TestExecutor runs the application, closes and runs
    /// it again for ReopenApplication, and kills it when the application's run ends.
    /// </summary>
    public interface IApplicationAdapter {
        ICommandAdapter RunApplication(TestApplication testApplication);
        void CloseApplication(TestApplication testApplication);
        void KillApplication(TestApplication testApplication);
    }
}
