namespace Alachisoft.GardaRia.ManagerApp.UI.Views
{
    /// <summary>
    /// A view is tied to one tree node by ID and moves data both ways between its UI and the
    /// configuration document.
    /// </summary>
    interface IView
    {
        /// <summary>
        /// Gets or sets view status.
        /// </summary>
        bool IsDirty { get; set; }

        /// <summary>
        /// Gets or sets the unique identifier of the tree node to which view is attached.
        /// </summary>
        string ID { get; set; }

        /// <summary>
        /// Gets or sets the parent mainframe.
        /// </summary>
        MainFrame Parent { get; set; }

        /// <summary>
        /// Updates UI of views.
        /// </summary>
        void UpdateUI();

        /// <summary>
        /// Updates selected settings from configuration document.
        /// </summary>
        void LoadNewSettings();
        
        /// <summary>
        /// Updates configuration document from UI.
        /// </summary>
        void SaveSettings();

        /// <summary>
        /// updates UI from both configuration document and updated status.
        /// </summary>
        /// <param name="statusOnly">Status means monitoring data, it could be hits/miss-ratios, node status etc.</param>
        void Refresh(bool statusOnly);

        /// <summary>
        /// Updates configuration document by reverting back the changes.
        /// </summary>
        void ResetSettings();
    }
}
