using System.Windows.Forms;
using System.Collections;

using Alachisoft.GardaRia.Config.Dom;
using Alachisoft.GardaRia.ManagerApp.UI.Views;
using Alachisoft.GardaRia.Bridging.Configuration;


namespace Alachisoft.GardaRia.ManagerApp.UI.Views.Tabs
{
    /// <summary>
    /// This control facilitates in editing virtual configuration.
    /// </summary>
    internal class ViewTab : System.Windows.Forms.UserControl
    {
        private IView _parent;
        private bool _isDirty;

        protected Hashtable notHotAppliableCtrls = new Hashtable();

        #region	[ Constructors ]

        /// <summary>
        /// Default Constructor. Initialzes a new instance of the ViewTab.
        /// </summary>
        protected ViewTab()
        {
            // With no parent, View returns null and IsDirty changes refresh nothing.
            _parent = null;

        }

        /// <summary>
        /// Constructor. Initialzes a new instance of the ViewTab.
        /// </summary>
        /// <param name="parent">View that hosts this tab.</param>
        public ViewTab(IView parent)
        {
            // The parent is kept even when it is none of the types below, so View and IsDirty
            // still use it.
            _parent = parent;

            // Only these three view types are subscribed; any other parent never triggers
            // OnCacheStatusModified.
            if (_parent is LocalCacheView)
            {
                ((LocalCacheView)_parent).OnCacheStatusModified += new LocalCacheView.CacheStatusModified(OnCacheStatusModified);
            }
            else if (_parent is ClusterTabbedView)
            {
                ((ClusterTabbedView)_parent).OnCacheStatusModified += new ClusterTabbedView.CacheStatusModified(OnCacheStatusModified);
            }
            else if (_parent is Views.ClientCacheView)
            {
                ((Views.ClientCacheView)_parent).OnCacheStatusModified += new Views.ClientCacheView.CacheStatusModified(OnCacheStatusModified);
            }
        }

        protected virtual void OnCacheStatusModified(CacheServerConfig settings)
        {
            // must be overriden by child classes to get modifications in settings
        }

        #endregion

        #region	[ Properties ]

        public IView View
        {
            get { return _parent; }
        }

        public bool IsDirty
        {
            get { return _isDirty; }
            set
            {
                _isDirty = value;

                // Every assignment refreshes the parent, even when the value is unchanged.
                if (_parent != null)
                    _parent.UpdateUI();
            }
        }

        #endregion

        #region	[ Virtual Methods ]

        /// <summary>
        /// The base versions do nothing, so a subclass that does not override them ignores resets.
        /// </summary>
        public virtual void ResetSettings(CacheServerConfig cache)
        {
        }
        public virtual void ResetBridgeSettings(BridgeConfiguration bridgeConfig)
        {
        }

        public virtual void ValidateUserInput()
        {
            //	nothin to validate for the base, each subclass will do its own.	
        }

        #endregion
    }
}
