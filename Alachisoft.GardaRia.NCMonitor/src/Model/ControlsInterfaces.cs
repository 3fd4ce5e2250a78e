/*
 * Declares the contracts that link a model, its views and a controller for the monitor's main
 * window, toolbox and dashboards. A view raises a Read* event to ask for data, and the model has a
 * Read*EventHandler with the same signature. The model answers by raising a Load* event whose
 * delegate matches the view's Load*EventHandler, so each pair can be wired to the other. IViewBase
 * adds configuration and preference refresh to the toolbox and dashboard views.
 */
using Alachisoft.GardaRia.NCMonitor.MonitoringEventArgs;
using Alachisoft.GardaRia.NCMonitor.Delegates;
using Alachisoft.GardaRia.NCMonitor.Model;
using Alachisoft.NCMonitor.Components.DOM.Preferences;
using Alachisoft.GardaRia.NCMonitor.Model.MainWindow;
using Alachisoft.GardaRia.NCMonitor.View.DashBoard;
using Alachisoft.GardaRia.NCMonitor.View;
using Alachisoft.GardaRia.NCMonitor.Enums;
using Alachisoft.GardaRia.NCMonitor.DOM.Dashboard;
namespace Alachisoft.GardaRia.NCMonitor.Model
{
    public interface IToolBoxModel
    {
        void ReadOptionEventHandler();

        event LoadOptions loadOptions;
    }
}
namespace Alachisoft.GardaRia.NCMonitor.View
{
    public interface IViewBase
    {
        void UpdateConfig();

        void UpdateSettings(PreferenceConfig preferenceConfig);
    }
}

namespace Alachisoft.GardaRia.NCMonitor.Model.MainWindow
{
    public interface IMainWindowModel
    {
        void ReadConfigurationEventHandler(string name);

        void ReadDefaultConfigurationEventHandler();

        /// <summary>
        /// The parameter named save takes the configuration name, in the same position as in the
        /// SaveConfiguration delegate.
        /// </summary>
        void SaveConfigurationEventHandler(string save, MainWindowEventArgs e);

        event LoadConfiguration loadConfiguration;

        event LoadDefaultConfiguration loadDefaultConfiguration;
    }

}

namespace Alachisoft.GardaRia.NCMonitor.Controller.MainWindow
{
    /// <summary>
    /// Its events use the same delegate types as the view and model events, so it can sit between
    /// them.
    /// </summary>
    public interface IMainWindowController:IController
    {
        void RegisterView(IMainWindowBase view);
        void UnRegisterView(IMainWindowBase view);
        event ReadConfiguration readConfiguration;
        event LoadConfiguration loadConfiguration;
        event SaveConfiguration saveConfiguration;
    }
}

namespace Alachisoft.GardaRia.NCMonitor.View
{
    public interface IMainWindowBase
    {
        void LoadConfigurationEventHandler(MainWindowEventArgs e);

        void LoadDefaultConfigurationEventHandler(MainWindowEventArgs e);
        

        event ReadConfiguration readConfiguration;

        event ReadDefaultConfiguration readDefaultConfiguration;

        event SaveConfiguration saveConfiguration;
    }
}

namespace Alachisoft.GardaRia.NCMonitor.View
{
    public interface IToolBoxBase : IViewBase
    {
        void LoadOptionEventHandler(ToolBoxEventArgs e);

        event ReadOptions readOptions;
    }
}

namespace Alachisoft.GardaRia.NCMonitor.View.DashBoard
{
    public interface IDashboardBase : IViewBase
    {
        string Title { get; }

        bool Default { get; set; }

        DashboardConfig DashboardConfiguration {get;set;}

        void DrawLayout();

        /// <summary>
        /// Raised with the dashboard itself as the argument, as the DashboardDisposing delegate
        /// requires.
        /// </summary>
        event DashboardDisposing DashboardDisposing;

    }
}
