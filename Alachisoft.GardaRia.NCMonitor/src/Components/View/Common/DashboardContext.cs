namespace Alachisoft.NCMonitor.Components.View.Common
{
    /// <summary>
    /// What a dashboard tells the widgets it hosts; one per dashboard, shared by its widgets.
    /// </summary>
    public class DashboardContext
    {
        private bool _isDashboardActive;

        /// <summary>
        /// Whether the dashboard is the tab shown; widgets refresh only while it is.
        /// </summary>
        public bool IsDashboardActive
        {
            get { return _isDashboardActive; }
            set { _isDashboardActive = value; }
        }
    }
}
