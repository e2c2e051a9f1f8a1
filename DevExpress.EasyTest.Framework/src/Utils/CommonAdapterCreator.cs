/*
 * Loads the assembly that holds an application's adapter and creates the adapter from it. The
 * constructor looks the application up in the options, and GetAdapterType finds the adapter type
 * through the assembly's AdapterAttribute. It tries an assembly named by the AdapterAssemblyName
 * parameter before the adapter file, and CreateAdapter instantiates the type it finds. Assemblies
 * loaded from files are cached by full name and handed back by an AssemblyResolve handler when the
 * runtime later asks for them by name.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
namespace DevExpress.EasyTest.Framework.Utils {
    public class CommonAdapterCreator {
        static Dictionary<string, Assembly> adapterAssemblies;
        static CommonAdapterCreator() {
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
            adapterAssemblies = new Dictionary<string, Assembly>();
        }
        static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args) {
            Assembly result = null;
            // Returns null for names it does not hold, leaving those names unresolved by this
            // handler.
            adapterAssemblies.TryGetValue(args.Name, out result);
            return result;
        }

        private bool FindAdapterInterface(Assembly assembly, out Type adapterType){
            adapterType = null;
            object[] attributes = assembly.GetCustomAttributes(typeof(AdapterAttribute), false);
            if(attributes.Length > 0) {
                // Only the first AdapterAttribute is read; an assembly without one yields false.
                adapterType = ((AdapterAttribute)attributes[0]).AdapterType;
            }
            return adapterType != null;
        }
        private bool FindAdapterInterface(string assemblyFileName, out Type adapterType) {
            adapterType = null;
            if(!File.Exists(assemblyFileName))
                return false;
            Assembly assembly = Assembly.LoadFrom(assemblyFileName);
            if(!adapterAssemblies.ContainsKey(assembly.FullName))
                adapterAssemblies.Add(assembly.FullName, assembly);
            return FindAdapterInterface(assembly, out adapterType);
        }
        Type GetAdapterType(TestApplication testApplication) {
            Type result = null;
            string assemblyName = testApplication.FindParamValue("AdapterAssemblyName");
            if(assemblyName != null) {
                if(FindAdapterInterface(Assembly.Load(assemblyName), out result))
                    return result;
            }
            if(FindAdapterInterface(testApplication.AdapterFileName, out result))
                    return result;
            throw new Exception(string.Format("Cannot find the '{0}' adapter for the '{1}' application",
                testApplication.AdapterFileName, testApplication.Name));
        }
        protected virtual IApplicationAdapter CreateAdapter(TestApplication testApplication) {
            Type type = GetAdapterType(testApplication);
            // The type needs a public parameterless constructor and must implement
            // IApplicationAdapter, or these calls throw.
            return (IApplicationAdapter)Activator.CreateInstance( type);
        }
        IApplicationAdapter commonAdapter;
        public CommonAdapterCreator(string appName, Options options) {
            TestApplication testApp = options.Applications[appName];
            // CreateAdapter is virtual and called from this constructor, so an override runs
            // before a derived class's constructor body.
            commonAdapter = CreateAdapter(testApp);
        }
        public IApplicationAdapter CommonAdapter {
            get { return commonAdapter; }
        }
    }
}
