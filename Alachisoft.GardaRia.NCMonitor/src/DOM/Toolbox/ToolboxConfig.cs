/*
 * Root of the "toolbox-config" configuration. It holds the categories read from its "category"
 * sections and can clone itself into a new instance.
 */
using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.NCMonitor.DOM.Toolbox
{
    [Serializable]
    [ConfigurationRoot("toolbox-config")]
    public class ToolboxConfig :ICloneable
    {
        private CategoryConfig[] _categorys;

        #region [Xml Attribtues]

        [ConfigurationSection("category")]
        public CategoryConfig[] Categorys
        {
            get { return _categorys; }
            set { _categorys = value; }
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            ToolboxConfig toolBoxConfig = new ToolboxConfig();
            // The clone gets its own array but the same CategoryConfig objects, and the item
            // arrays inside them are not copied.
            toolBoxConfig.Categorys = (this.Categorys != null) ? (CategoryConfig[])this.Categorys.Clone() : null;
            return toolBoxConfig;
        }

        #endregion
    }
}
