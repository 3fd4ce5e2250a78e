using System;
using Alachisoft.GardaRia.Config.Dom;

namespace Alachisoft.GardaRia.Tools.Common
{
    /// <summary>
    /// Checks configuration read from a file before a tool writes it into a cache.
    /// </summary>
    public class ConfigurationValidator
    {
        /// <summary>
        /// Every attribute of a shared type, in its attribute list or in one of its classes, must
        /// have a name. Throws on the first section that breaks this.
        /// </summary>
        public void ValidateConfiguration(DataSharing[] configuration)
        {
            for (int s = 0; s < configuration.Length; s++)
            {
                for (int t = 0; t < configuration[s].TypesList.Count; t++)
                {
                    Config.Dom.Type type = configuration[s].TypesList[t];
                    string where = "type " + (t + 1) + " of data-sharing section " + (s + 1);
                    if (type.AttributeList != null)
                        ValidateAttributes(type.AttributeList.PortableAttributes, "the attribute list of " + where);
                    for (int c = 0; c < type.PortableClassList.Count; c++)
                        ValidateAttributes(type.PortableClassList[c].PortableAttributes, "class " + (c + 1) + " of " + where);
                }
            }
        }

        private static void ValidateAttributes(PortableAttribute[] attributes, string where)
        {
            if (attributes == null) return;
            foreach (PortableAttribute attribute in attributes)
            {
                if (string.IsNullOrEmpty(attribute.Name))
                    throw new Exception("Invalid data sharing configuration: an attribute in " + where + " has no name.");
            }
        }
    }
}
