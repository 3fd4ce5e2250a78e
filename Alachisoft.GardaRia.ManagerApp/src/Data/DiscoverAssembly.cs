/*
 * Loads assemblies from file paths and reports the types they define, either as full type names,
 * as Type objects, or grouped per path, plus assembly display names. Each overload pair has a
 * no-filter version that forwards a null ClassTypeFilter. A null filter means every type is kept;
 * otherwise only types for which FilterType returns true are kept. Deriving from
 * MarshalByRefObject means that when the object is reached from another application domain, the
 * calls run in the object's own domain through a proxy.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Alachisoft.GardaRia.Common.AssemblyBrowser;
using Alachisoft.GardaRia.Runtime.Serialization;

namespace Alachisoft.GardaRia.ManagerApp.Data
{
    [Serializable]
    public class DiscoverAssembly
        : MarshalByRefObject, IDiscoverAssembly
    {
        /// <summary>
        /// Passing a null filter makes the two-argument overload return every type's full name.
        /// </summary>
        public string[] GetClassTypeNames(string assemblyPath)
        {
            return GetClassTypeNames(assemblyPath, null);
        }

        /// <summary>
        /// Results follow the order Assembly.GetTypes returns. Any load or type-load exception from
        /// LoadFrom or GetTypes propagates, so the caller gets either no result or the complete
        /// list for the assembly, never part of it.
        /// </summary>
        public string[] GetClassTypeNames(string assemblyPath, ClassTypeFilter filter)
        {
            List<string> classTypeList = new List<string>();
            Assembly asm = Assembly.LoadFrom(assemblyPath);
            Type type;
            foreach (Type obj in asm.GetTypes())
            {
                type = obj as Type;
                if (filter != null)
                {
                    if (filter.FilterType(type))
                        classTypeList.Add(type.FullName);
                }
                else
                    classTypeList.Add(type.FullName);
            }
            return classTypeList.ToArray();
        }

        public string[] GetClassTypeNames(string[] assemblyPaths)
        {
            return GetClassTypeNames(assemblyPaths, null);
        }

        /// <summary>
        /// Names from all assemblies go into one flat list in path order. A name defined in two
        /// assemblies, or a path listed twice, appears once per occurrence, because no duplicate
        /// check is made.
        /// </summary>
        public string[] GetClassTypeNames(string[] assemblyPaths, ClassTypeFilter filter)
        {
            List<string> classTypeList = new List<string>();
            Assembly asm;
            Type type;
            foreach (string assemblyPath in assemblyPaths)
            {
                asm = Assembly.LoadFrom(assemblyPath);
                foreach (Type obj in asm.GetTypes())
                {
                    type = obj as Type;
                    if (filter != null)
                    {
                        if (filter.FilterType(type))
                            classTypeList.Add(type.FullName);
                    }
                    else
                        classTypeList.Add(type.FullName);
                }
            }
            return classTypeList.ToArray();
        }

        public Type[] GetTypes(string assemblyPath)
        {
            return GetTypes(assemblyPath, null);
        }
        /// <summary>
        /// Works the same way as the name-based overload but keeps the Type objects themselves, so
        /// the caller can inspect them further.
        /// </summary>
        public Type[] GetTypes(string assemblyPath, ClassTypeFilter filter)
        {
            Assembly asmObj = Assembly.LoadFrom(assemblyPath);
            Type[] allTypes = asmObj.GetTypes();
            List<Type> filteredTypes = new List<Type>();

            foreach (Type type in allTypes)
            {
                if (filter != null)
                {
                    if (filter.FilterType(type))
                        filteredTypes.Add(type);
                }
                else
                    filteredTypes.Add(type);
            }
            return filteredTypes.ToArray();
        }

        public Dictionary<string, Type[]> GetTypes(string[] assemblyPaths)
        {
            return GetTypes(assemblyPaths, null);
        }

        /// <summary>
        /// Builds one entry per path, keyed by the path string exactly as given. An assembly whose
        /// types all fail the filter still gets an entry, holding an empty array.
        /// </summary>
        public Dictionary<string, Type[]> GetTypes(string[] assemblyPaths, ClassTypeFilter filter)
        {
            Dictionary<string, Type[]> assemblyClassTypes = new Dictionary<string, Type[]>();
            Type[] types;
            List<Type> filtered;
            Assembly asm;
            foreach (string path in assemblyPaths)
            {
                asm = Assembly.LoadFrom(path);
                types = asm.GetTypes();
                filtered = new List<Type>();
                foreach (Type type in types)
                {
                    if (filter != null)
                    {
                        if (filter.FilterType(type))
                            filtered.Add(type);
                    }
                    else
                        filtered.Add(type);
                }
                // Dictionary.Add throws ArgumentException when the same path string appears twice
                // in assemblyPaths. That exception aborts the whole call.
                assemblyClassTypes.Add(path, filtered.ToArray());
            }
            return assemblyClassTypes;
        }

        public String AssemblyFullName(string assemblyPath)
        {
            Assembly asmObj = Assembly.LoadFrom(assemblyPath);
            return asmObj.FullName;
        }

        /// <summary>
        /// Returns display names in the same order as the input paths, so index i of the result
        /// matches assemblyPath[i].
        /// </summary>
        public string[] AssemblyFullName(string[] assemblyPath)
        {
            List<string> typeList = new List<string>();
            Assembly assembly;
            foreach (string path in assemblyPath)
            {
                assembly = Assembly.LoadFrom(path);
                typeList.Add(assembly.FullName);
            }
            return typeList.ToArray();
        }
    }
}
