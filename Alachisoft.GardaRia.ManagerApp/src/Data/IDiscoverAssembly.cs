/*
 * Declares how the manager app inspects assemblies: it reads class type names, Type objects and
 * full assembly names from one assembly path or from several.
 */
using System;
using System.Collections.Generic;

namespace Alachisoft.GardaRia.ManagerApp.Data
{
    /// <summary>
    /// Discovers types and names held in assemblies.
    /// </summary>
    public interface IDiscoverAssembly
    {
        string[] GetClassTypeNames(string assemblyPath);

        /// <summary>
        /// Each query comes as a pair of overloads, and the second narrows the results with a
        /// ClassTypeFilter from the assembly browser.
        /// </summary>
        string[] GetClassTypeNames(string assemblyPath, Alachisoft.GardaRia.Common.AssemblyBrowser.ClassTypeFilter filter);

        string[] GetClassTypeNames(string[] assemblyPaths);

        string[] GetClassTypeNames(string[] assemblyPaths, Alachisoft.GardaRia.Common.AssemblyBrowser.ClassTypeFilter filter);

        Type[] GetTypes(string assemblyPath);

        Type[] GetTypes(string assemblyPath, Alachisoft.GardaRia.Common.AssemblyBrowser.ClassTypeFilter filter);

        /// <summary>
        /// When several paths are given, the results come back as one dictionary of type arrays
        /// instead of a flat array.
        /// </summary>
        Dictionary<string, Type[]> GetTypes(string[] assemblyPaths);

        Dictionary<string, Type[]> GetTypes(string[] assemblyPaths, Alachisoft.GardaRia.Common.AssemblyBrowser.ClassTypeFilter filter);

        string AssemblyFullName(string assemblyPath);

        string[] AssemblyFullName(string[] assemblyPath);
    }
}
