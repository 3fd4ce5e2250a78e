using System;
using System.Collections.Generic;
using System.Reflection;

namespace Alachisoft.GardaRia.Tools.Common
{
    /// <summary>
    /// Fills the properties of a parameters object that carry an <see cref="ArgumentAttribute"/>
    /// from the command line.
    /// </summary>
    public static class CommandLineArgumentParser
    {
        /// <summary>
        /// A flag switch sets its property to the opposite of its default; any other switch takes
        /// the next argument, converted to the property's type. An argument that is no switch goes
        /// to the positional property. A switch that is not given leaves its property as it was.
        /// When a class and its base bind the same switch, both properties receive the value. A
        /// switch given last without its value is ignored; a value that does not convert throws.
        /// </summary>
        public static void CommandLineParser(ref object obj, string[] args)
        {
            List<KeyValuePair<PropertyInfo, ArgumentAttribute>> arguments = new List<KeyValuePair<PropertyInfo, ArgumentAttribute>>();
            PropertyInfo positional = null;
            foreach (PropertyInfo property in obj.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                ArgumentAttribute attribute = (ArgumentAttribute)Attribute.GetCustomAttribute(property, typeof(ArgumentAttribute));
                if (attribute == null) continue;
                if (attribute.IsPositional)
                    positional = property;
                else
                    arguments.Add(new KeyValuePair<PropertyInfo, ArgumentAttribute>(property, attribute));
            }

            for (int i = 0; i < args.Length; i++)
            {
                List<KeyValuePair<PropertyInfo, ArgumentAttribute>> matched = arguments.FindAll(a => a.Value.Matches(args[i]));
                if (matched.Count == 0)
                {
                    if (positional != null)
                        positional.SetValue(obj, args[i], null);
                    continue;
                }

                bool takesValue = matched.Exists(a => a.Key.PropertyType != typeof(bool));
                string value = null;
                if (takesValue)
                {
                    if (i + 1 >= args.Length) break;
                    value = args[++i];
                }

                foreach (KeyValuePair<PropertyInfo, ArgumentAttribute> argument in matched)
                {
                    PropertyInfo property = argument.Key;
                    if (property.PropertyType == typeof(bool))
                        property.SetValue(obj, !(argument.Value.DefaultValue is bool && (bool)argument.Value.DefaultValue), null);
                    else
                        property.SetValue(obj, Convert.ChangeType(value, property.PropertyType), null);
                }
            }
        }
    }
}
