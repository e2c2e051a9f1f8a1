// Stand-in for the report types (DevExpress.ExpressApp.Reports), ObjectSpace and XafTypesInfo that Updater.CreateReport names: it is private and never called, so these only compile.
// It also holds a type for each namespace the parts import that has nothing else yet (DC, Model, Actions).
using System;
using System.IO;
using DevExpress.Persistent.BaseImpl;
using DevExpress.Xpo;

namespace DevExpress.ExpressApp {
    public class XafTypesInfo {
        public static XafTypesInfo Instance { get { throw new NotSupportedException(); } }
    }
    public class ObjectSpace {
        public ObjectSpace(UnitOfWork session, XafTypesInfo typesInfo) {
            throw new NotSupportedException();
        }
    }
}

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

namespace DevExpress.ExpressApp.DC {
    class NamespaceHolder {
    }
}

namespace DevExpress.ExpressApp.Model {
    class NamespaceHolder {
    }
}

namespace DevExpress.ExpressApp.Actions {
    class NamespaceHolder {
    }
}
