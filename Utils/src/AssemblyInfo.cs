using System.Reflection;
using System.Runtime.CompilerServices;
using DevExpress.ExpressApp.Utils;

[assembly: AssemblyVersion(Consts.FileVersion)]
[assembly: AssemblyFileVersion(Consts.FileVersion)]
