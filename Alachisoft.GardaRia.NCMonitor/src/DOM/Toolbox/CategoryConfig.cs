/*
 * Holds one toolbox category read from configuration: a title from the "title" attribute and its
 * items from nested "item" sections. Clone copies both into a new instance.
 */
using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.NCMonitor.DOM.Toolbox
{
    [Serializable]
    public class CategoryConfig :ICloneable
    {
        private string _title;
        private ToolboxItemConfig[] _toolboxItemConfig;

        #region [Xml Attribtues]

        [ConfigurationAttribute("title")]
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        [ConfigurationSection("item")]
        public ToolboxItemConfig[] ToolBoxItemConfig
        {
            get { return _toolboxItemConfig; }
            set { _toolboxItemConfig = value; }
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            CategoryConfig catgConfig = new CategoryConfig();
            // Array.Clone copies only the array, so the clone shares the same ToolboxItemConfig
            // objects with this one. A null array stays null.
            catgConfig.ToolBoxItemConfig = (this.ToolBoxItemConfig != null) ? (ToolboxItemConfig[])this.ToolBoxItemConfig.Clone() : null;
            catgConfig.Title = this.Title;
            return catgConfig;
        }

        #endregion
    }
}
