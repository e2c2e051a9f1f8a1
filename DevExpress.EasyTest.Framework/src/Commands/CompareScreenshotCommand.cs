/*
 * Checks a capture of the active window against a stored master image at ScriptPath\Images\<main
 * parameter>, so ScriptPath must be set before execution. When that file is missing, the capture
 * is written there as the new master and the command passes. When it exists, ImageHelper compares
 * the two images; any difference image goes to the logger before the command fails.
 */
using System.IO;
using System.Drawing;


namespace DevExpress.EasyTest.Framework.Commands {
    public class CompareScreenshotCommand : Command {
        public const string Signature = "CompareScreenshot";
        public const string EtalonImageFileExtension = "png";

        private string scriptPath;
        protected override void InternalExecute(ICommandAdapter adapter) {
            ITestControl dlgControl = adapter.CreateTestControl("Dialog", null);
            string fileName = scriptPath + @"\Images\" + Parameters.MainParameter.Value;
            Image etalonImage = null;
            Image actualImage = null;
            try {
                actualImage = ImageHelper.GetImage(dlgControl.GetInterface<ITestWindow>().GetActiveWindowHandle());
                if(File.Exists(fileName)) {
                    etalonImage = Image.FromFile(fileName);
                    Image differentPixelImage = ImageHelper.CompareImage(etalonImage, actualImage);
                    // A null result means the images match; otherwise the difference is saved and
                    // disposed before the failure is thrown.
                    if(differentPixelImage != null) {
                        SaveDiffImage(differentPixelImage, fileName);
                        differentPixelImage.Dispose();
                        throw new CommandException(string.Format("A screenshot of the active window differs from the '{0}' master copy", fileName), StartPosition);
                    }
                }else{
                    SaveEtalonImage(actualImage, fileName);
                }
            }
            finally {
                // Both images and the dialog control are released on success, mismatch or any
                // exception.
                if(etalonImage != null)
                    etalonImage.Dispose();
                if(actualImage != null)
                    actualImage.Dispose();
                dlgControl.Dispose();
            }
        }

        protected void SaveEtalonImage(Image img, string fileName) {
            // FileMode.Create overwrites an existing master; the Images folder must already exist.
            FileStream file = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
            try {
                // The cast relies on ImageHelper returning a MemoryStream for PNG output at
                // quality 100.
                MemoryStream stream = (MemoryStream)ImageHelper.GetStreamForImage(img, "image/png", 100);
                stream.WriteTo(file);
            }
            finally {
                file.Close();
            }
        }
        protected void SaveDiffImage(Image img, string fileName) {
            ApplicationView appView = new ApplicationView();
            // The master's file name without extension becomes the difference image's postfix,
            // tying the saved view to the master it was compared with.
            appView.fileNamePostfix = Path.GetFileNameWithoutExtension(fileName);
            appView.fileExtension = EtalonImageFileExtension;
            appView.applicationViewStream = ImageHelper.GetStreamForImage(img, "image/png", 100);
            Logger.Instance.SaveApplicationViews(new ApplicationView[] { appView });
        }
        public string ScriptPath
        {
            get { return scriptPath; }
            set { scriptPath = value; }
        }
    }
}
