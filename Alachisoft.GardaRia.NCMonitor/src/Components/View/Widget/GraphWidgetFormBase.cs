namespace Alachisoft.NCMonitor.Components.View.Widget
{
    /// <summary>
    /// A widget its dashboard refreshes, on the dashboard's timer, while the dashboard is shown.
    /// </summary>
    public abstract class GraphWidgetFormBase : WidgetFormBase
    {
        /// <summary>
        /// Takes the latest readings into the graph and draws it again.
        /// </summary>
        public abstract void UpdateGraph();
    }
}
