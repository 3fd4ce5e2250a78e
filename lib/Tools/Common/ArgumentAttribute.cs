using System;

namespace Alachisoft.GardaRia.Tools.Common
{
    /// <summary>
    /// Binds a property of a parameters class to a command-line switch. Switches are
    /// case-sensitive. Empty names ("", "") mark the positional argument.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class ArgumentAttribute : Attribute
    {
        private string _shortName;
        private string _fullName;
        private object _defaultValue;

        /// <summary>A switch that takes the next argument as its value.</summary>
        public ArgumentAttribute(string shortName, string fullName)
        {
            _shortName = shortName;
            _fullName = fullName;
        }

        /// <summary>
        /// A flag: its presence sets the property to the opposite of <paramref name="defaultValue"/>.
        /// </summary>
        public ArgumentAttribute(string shortName, string fullName, bool defaultValue)
            : this(shortName, fullName)
        {
            _defaultValue = defaultValue;
        }

        public string ShortName
        {
            get { return _shortName; }
        }

        public string FullName
        {
            get { return _fullName; }
        }

        public object DefaultValue
        {
            get { return _defaultValue; }
        }

        /// <summary>True for the positional argument.</summary>
        internal bool IsPositional
        {
            get { return string.IsNullOrEmpty(_shortName) && string.IsNullOrEmpty(_fullName); }
        }

        internal bool Matches(string arg)
        {
            return !IsPositional && (arg == _shortName || arg == _fullName);
        }
    }
}
