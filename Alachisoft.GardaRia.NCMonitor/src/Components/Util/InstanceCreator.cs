using System;
using System.Reflection;

namespace Alachisoft.NCMonitor.Components.Util
{
    public static class InstanceCreator
    {
        /// <summary>
        /// A new instance, made with its parameterless constructor, of the class of the named
        /// assembly.
        /// </summary>
        public static object CreateObject(string assemblyName, string className)
        {
            Assembly assembly = Assembly.Load(assemblyName);
            return assembly.CreateInstance(className, false, BindingFlags.CreateInstance | BindingFlags.Public | BindingFlags.Instance, null, null, null, null);
        }
    }
}
