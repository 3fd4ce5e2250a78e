namespace Alachisoft.NCMonitor.Components.View.Widget
{
    /// <summary>
    /// A widget that plots its readings over time; the graphs of a dashboard share the time
    /// their axes start at.
    /// </summary>
    public interface IGraphWidget
    {
    }
}
