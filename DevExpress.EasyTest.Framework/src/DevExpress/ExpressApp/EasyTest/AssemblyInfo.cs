using System;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Security.Permissions;

namespace DevExpress.ExpressApp.EasyTest {
    class AssemblyInfo {
        public const string VersionShort = "10.1";
        public const string Version = "10.1.8.0";
        public const string FileVersion = "10.1.8.0";
    }
}
