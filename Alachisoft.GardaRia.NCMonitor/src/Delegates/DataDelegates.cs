/*
 * Declares the callback signatures shared by models, views and controllers. Read* delegates carry
 * a request, either a configuration name or nothing. Load* delegates carry the loaded data in
 * event args, and SaveConfiguration carries both.
 */
using Alachisoft.GardaRia.NCMonitor.View.DashBoard;
using Alachisoft.GardaRia.NCMonitor.MonitoringEventArgs;
namespace Alachisoft.GardaRia.NCMonitor.Delegates
{
    public delegate void LoadConfiguration(MainWindowEventArgs e);

    public delegate void LoadDefaultConfiguration(MainWindowEventArgs e);

    public delegate void LoadOptions(ToolBoxEventArgs e);

    public delegate void ReadConfiguration(string name );

    public delegate void ReadDefaultConfiguration();

    public delegate void ReadOptions();

    public delegate void SaveConfiguration(string name, MainWindowEventArgs e);

    /// <summary>
    /// Passes the dashboard itself, so a subscriber can tell which instance is going away.
    /// </summary>
    public delegate void DashboardDisposing(DashBoardBase sender);
}
