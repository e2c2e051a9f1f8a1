/*
 * Captures the part of an application's log file written after a starting point and returns it as
 * a log ApplicationView. The constructor records the file's length at that moment, and
 * GetApplicationLog passes that length to GetLogView. GetLogView returns the bytes past that
 * offset or, on failure, a stream holding an error message instead.
 */
using System;
using System.IO;
namespace DevExpress.EasyTest.Framework.Utils {
    public class ApplicationLogHelper {
        private long applicationLogFileLength;
        string appLogFileName;
        public ApplicationLogHelper(string logFileName) {
            appLogFileName = logFileName;
            if(appLogFileName != null && File.Exists(appLogFileName)){
                FileInfo applicationLogFileInfo = new FileInfo(appLogFileName);
                // A file that is missing at construction leaves the offset at 0, so the whole file
                // is returned later.
                this.applicationLogFileLength = applicationLogFileInfo.Length;
            }
        }
        public ApplicationView GetLogView(string logFileName, string fileExtension, long startLogFileLength) {
            ApplicationView result = default(ApplicationView);
            result.fileExtension = fileExtension;
            // With a null file name the result keeps a null stream and no error text is written.
            result.applicationViewStream = null;
            string errMessage = null;
            if(logFileName != null){
                if(System.IO.File.Exists(logFileName)) {
                    // Reading goes through a temporary copy, deleted in finally, rather than
                    // through the live file.
                    string tempFile = Path.GetTempFileName();
                    try {
                        File.Copy(logFileName, tempFile, true);
                        try {
                            using(FileStream logFileStream = new FileStream(tempFile, FileMode.Open, FileAccess.Read, FileShare.Read)) {
                                FileInfo logFileInfo = new FileInfo(tempFile);
                                long logFileLength = logFileInfo.Length;
                                // If the file has shrunk below the start offset, the size is
                                // negative and the array creation throws, which ends up as the
                                // error message below.
                                byte[] logView = new byte[logFileLength - startLogFileLength];
                                logFileStream.Seek(startLogFileLength, SeekOrigin.Begin);
                                logFileStream.Read(logView, 0, logView.Length);
                                result.applicationViewStream = new MemoryStream(logView);
                            }
                        }
                        catch(Exception e) {
                            errMessage = "Exception occurs during executing GetLogView: " + e.Message;
                        }
                        finally {
                            File.Delete(tempFile);
                        }
                    }
                    catch(Exception e) {
                        errMessage = "Exception occurs during executing GetLogView: " + e.Message;
                    }
                }
                else
                    errMessage = "Log file '" + logFileName + "' not found";
            }
            if(errMessage != null){
                result.applicationViewStream = new MemoryStream();
                // The writer is only flushed, not disposed, because disposing it would close the
                // returned stream; the stream stays positioned at its end.
                StreamWriter sw = new StreamWriter(result.applicationViewStream);
                sw.WriteLine(errMessage);
                sw.Flush();
            }
            return result;
        }
        public ApplicationView GetApplicationLog() {
            return GetLogView(appLogFileName, "log", applicationLogFileLength);
        }

    }
}
