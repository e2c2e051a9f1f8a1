// Stand-in for the report types (DevExpress.ExpressApp.Reports) that Updater.CreateReport names: it is private and never called, so these only compile.
using System;
using System.IO;
using DevExpress.Persistent.BaseImpl;
using DevExpress.Xpo;

namespace DevExpress.ExpressApp.Reports {
    public class XafReport {
        public string ReportName { get; set; }
        public ObjectSpace ObjectSpace { get; set; }
        public void LoadLayout(Stream stream) {
            throw new NotSupportedException();
        }
    }
    public class ReportData : BaseObject {
        public ReportData(Session session) : base(session) {
        }
        public void SaveXtraReport(XafReport report) {
            throw new NotSupportedException();
        }
    }
}
