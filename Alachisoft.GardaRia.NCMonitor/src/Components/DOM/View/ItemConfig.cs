using System;

namespace Alachisoft.NCMonitor.Components.DOM.View
{
    /// <summary>
    /// What an item of the toolbox stands for: the widget class that shows it (in the assembly
    /// named) and, for a counter, the counter's OID and title.
    /// </summary>
    [Serializable]
    public class ItemConfig
    {
        private string _name;
        private string _assemblyName;
        private string _className;
        private string _oid;
        private string _title;

        public ItemConfig(string name, string assemblyName, string className, string oid, string title)
        {
            _name = name;
            _assemblyName = assemblyName;
            _className = className;
            _oid = oid;
            _title = title;
        }

        public string Name
        {
            get { return _name; }
        }

        public string AssemblyName
        {
            get { return _assemblyName; }
        }

        public string ClassName
        {
            get { return _className; }
        }

        /// <summary>
        /// The counter's OID; null for an item that is no counter.
        /// </summary>
        public string Oid
        {
            get { return _oid; }
        }

        public string Title
        {
            get { return _title; }
        }
    }
}
