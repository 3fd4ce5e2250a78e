/*
 * Lists the monitor kinds and dashboard layouts; EMPTY, the first member, is the default dashboard
 * type.
 */
namespace Alachisoft.GardaRia.NCMonitor.Enums
{
    public enum MonitorTypes
    {
        PERFMON,
        LINE_GRAPH,
        LIST_VIEW
    }
    public enum DashboardTypes
    {
        EMPTY,
        TABULAR,
        REPORTVIEW
    }
}
