/*
 * Lists Java class names found in a JAR through JARReflector, behind the same IDiscoverAssembly
 * contract used for .NET assemblies. Only the single-path GetClassTypeNames does work. Every
 * multi-path, Type-returning and AssemblyFullName member throws NotSupportedException, and the
 * overloads without a filter just pass null to their filtered twins. Deriving from
 * MarshalByRefObject lets an instance created in another application domain be called through a
 * proxy.
 */
using System;
using System.Collections.Generic;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.JNIBridge.Net.JavaWrappers;
using Alachisoft.GardaRia.ManagerApp.Utility;
using Alachisoft.GardaRia.Common.Logger;
using Alachisoft.GardaRia.Common.AssemblyBrowser;
using Alachisoft.GardaRia.Runtime.DatasourceProviders;
using Alachisoft.GardaRia.Runtime.CacheLoader;
using Alachisoft.GardaRia.Runtime.Bridge;
using System.Reflection;

namespace Alachisoft.GardaRia.ManagerApp.Data
{
    [Serializable]
    public class DiscoverJAR : System.MarshalByRefObject, IDiscoverAssembly
    {
        private string[] _classes = null;

        public string[] GetClassTypeNames(string assemblyPath)
        {
            return this.GetClassTypeNames(assemblyPath, null);
        }

        /// <summary>
        /// With no filter, every class in the JAR is returned. With a filter, the interfaces are
        /// tested in the order below, and the first .NET provider interface the filter accepts
        /// picks the Java base class whose subclasses are listed. A filter accepting none of the
        /// four leaves the result null.
        /// </summary>
        public string[] GetClassTypeNames(string assemblyPath, ClassTypeFilter filter)
        {
            JARReflector jr = new JARReflector();
            string[] _classes = null;
            if (filter != null)
            {
                // For example, a filter accepting IWriteThruProvider but not IReadThruProvider
                // makes the reflector search for subclasses of the Java WriteThruProvider class.
                if (filter.FilterType(typeof(IReadThruProvider)))
                    _classes = jr.GetClassesNames(assemblyPath, "com.alachisoft.gardaria.runtime.datasourceprovider.ReadThruProvider");
                else if (filter.FilterType(typeof(IWriteThruProvider)))
                    _classes = jr.GetClassesNames(assemblyPath, "com.alachisoft.gardaria.runtime.datasourceprovider.WriteThruProvider");
                else if (filter.FilterType(typeof(ICacheLoader)))
                    _classes = jr.GetClassesNames(assemblyPath, "com.alachisoft.gardaria.runtime.cacheloader.CacheLoader");
                else if (filter.FilterType(typeof(IBridgeConflictResolver)))
                    _classes = jr.GetClassesNames(assemblyPath, "com.alachisoft.gardaria.runtime.bridge.BridgeConflictResolver");
            }
            else
            {
                _classes = jr.GetClasses(assemblyPath);
            }

            return _classes;
        }

        public System.Collections.Generic.Dictionary<string, string[]> GetClassTypeNames(string[] assemblyPaths)
        {
            return this.GetClassTypeNames(assemblyPaths, null);
        }

        public System.Collections.Generic.Dictionary<string, string[]> GetClassTypeNames(string[] assemblyPaths, ClassTypeFilter filter)
        {
            throw new NotSupportedException();
        }

        public Type[] GetTypes(string assemblyPath)
        {
            return GetTypes(assemblyPath, null);
        }

        public Type[] GetTypes(string assemblyPath, ClassTypeFilter filter)
        {
            throw new NotSupportedException();
        }

        public Dictionary<string, Type[]> GetTypes(string[] assemblyPaths)
        {
            return this.GetTypes(assemblyPaths, null);
        }

        public Dictionary<string, Type[]> GetTypes(string[] assemblyPaths, ClassTypeFilter filter)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Explicit implementation is needed because the interface's array-returning overloads
        /// share parameter lists with the public Dictionary-returning ones, and C# cannot overload
        /// by return type alone.
        /// </summary>
        string[] IDiscoverAssembly.GetClassTypeNames(string[] assemblyPaths)
        {
            throw new NotSupportedException();
        }

        string[] IDiscoverAssembly.GetClassTypeNames(string[] assemblyPaths, ClassTypeFilter filter)
        {
            throw new NotSupportedException();
        }

        public string AssemblyFullName(string assemblyPath)
        {
            throw new NotSupportedException();
        }

        public string[] AssemblyFullName(string[] assemblyPath)
        {
            throw new NotSupportedException();
        }
    }
}
