/*
 * Holds four switches for the events the cache can notify clients about: an item added, removed or
 * updated, and the cache cleared. Each is a bool property tagged with its configuration name. All
 * start false, so a new instance sends no notification of any kind until one is set.
 */
using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Config.Dom
{
    /// <summary>
    /// The cache events the cache notifies its clients of.
    /// </summary>
    [Serializable]
    public class Notifications
    {
        private bool _itemAdd;
        private bool _itemRemove;
        private bool _itemUpdate;
        private bool _cacheClear;

        [ConfigurationAttribute("item-add")]
        public bool ItemAdd
        {
            get { return _itemAdd; }
            set { _itemAdd = value; }
        }

        [ConfigurationAttribute("item-remove")]
        public bool ItemRemove
        {
            get { return _itemRemove; }
            set { _itemRemove = value; }
        }

        [ConfigurationAttribute("item-update")]
        public bool ItemUpdate
        {
            get { return _itemUpdate; }
            set { _itemUpdate = value; }
        }

        [ConfigurationAttribute("cache-clear")]
        public bool CacheClear
        {
            get { return _cacheClear; }
            set { _cacheClear = value; }
        }
    }
}
