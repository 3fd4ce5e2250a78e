using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.NCMonitor.DOM.Toolbox
{
    /// <summary>
    /// One item of the toolbox: the name a dashboard creates its widget by, the text and icon the
    /// toolbox shows, and whether a report view takes it.
    /// </summary>
    [Serializable]
    public class ToolboxItemConfig
    {
        private string _name;
        private string _text;
        private string _image;
        private string _category;
        private bool _allowReportView;

        #region [Xml Attribtues]

        [ConfigurationAttribute("name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [ConfigurationAttribute("text")]
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        /// <summary>
        /// The name of the item's icon among the resources.
        /// </summary>
        [ConfigurationAttribute("image")]
        public string Image
        {
            get { return _image; }
            set { _image = value; }
        }

        [ConfigurationAttribute("allow-report-view")]
        public bool AllowReportView
        {
            get { return _allowReportView; }
            set { _allowReportView = value; }
        }

        #endregion

        /// <summary>
        /// The title of the category the item is listed under; the toolbox sets it as it lists the
        /// item.
        /// </summary>
        public string Category
        {
            get { return _category; }
            set { _category = value; }
        }
    }
}
