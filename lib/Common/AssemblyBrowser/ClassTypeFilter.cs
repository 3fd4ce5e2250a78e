using System;

namespace Alachisoft.GardaRia.Common.AssemblyBrowser
{
    /// <summary>
    /// Keeps the types that are, derive from or implement one given type, such as a provider
    /// interface. It is passed to the application domain that loads the assemblies browsed.
    /// </summary>
    [Serializable]
    public class ClassTypeFilter
    {
        private Type _type;

        public ClassTypeFilter(Type type)
        {
            _type = type;
        }

        /// <summary>
        /// Whether <paramref name="type"/> is the filter's type or derives from or implements it.
        /// </summary>
        public bool FilterType(Type type)
        {
            return _type.IsAssignableFrom(type);
        }
    }
}
