/*
 * Relays configuration traffic between a main window view and a MainWindowModel that the
 * controller creates for itself. Read, read-default and save requests raised by a registered view
 * pass through the controller's own events to the model's handlers. Load and load-default events
 * raised by the model come back through the controller to the view's handlers. The model is wired
 * in the constructor, but a view must be connected with RegisterView. Before a loaded
 * configuration is passed on, empty preferences and toolbox sections are filled in.
 */
using Alachisoft.GardaRia.NCMonitor.View;
using Alachisoft.GardaRia.NCMonitor.Model.MainWindow;
using Alachisoft.GardaRia.NCMonitor.View.DashboardView;
#region For toolBox
using Alachisoft.NCMonitor.Components.DOM.View.Toolbox;
using Alachisoft.GardaRia.NCMonitor.DOM;
using Alachisoft.GardaRia.NCMonitor.DOM.Toolbox;
using Alachisoft.GardaRia.NCMonitor.MonitoringEventArgs;
using Alachisoft.NCMonitor.Components;
using Alachisoft.GardaRia.NCMonitor.View.Toolbox;
#endregion
using Alachisoft.GardaRia.NCMonitor.Delegates;

namespace Alachisoft.GardaRia.NCMonitor.Controller.MainWindow
{
    public class MainWindowController : IMainWindowController
    {

        public event ReadConfiguration readConfiguration;
        public event ReadDefaultConfiguration readDefaultConfiguration;
        public event LoadConfiguration loadConfiguration;
        public event LoadDefaultConfiguration loadDefaultConfiguration;
        public event SaveConfiguration saveConfiguration;
        /// <summary>
        /// Created in the constructor and never reassigned, so RegisterModel and UnRegisterModel
        /// always act on the same model instance.
        /// </summary>
        private IMainWindowModel _mainWindowModel = null;

        public MainWindowController()
        {
            // The model must exist before RegisterModel runs, because RegisterModel subscribes to
            // the model's events.
            _mainWindowModel = new MainWindowModel();
            RegisterModel();
        }

        /// <summary>
        /// Wires both directions at once. Calling it twice for the same view adds every handler
        /// twice, so each event would reach the view twice. Pair each call with UnRegisterView.
        /// </summary>
        public void RegisterView(IMainWindowBase view)
        {
            this.loadConfiguration += view.LoadConfigurationEventHandler;
            this.loadDefaultConfiguration += view.LoadDefaultConfigurationEventHandler;

            view.readConfiguration += ReadConfigurationEventHandler;
            view.readDefaultConfiguration += ReadDefaultConfigurationEventHandler;
            view.saveConfiguration += SaveConfigurationEventHandler;
        }

        public void UnRegisterView(IMainWindowBase view)
        {
            this.loadConfiguration -= view.LoadConfigurationEventHandler;
            this.loadDefaultConfiguration -= view.LoadDefaultConfigurationEventHandler;

            view.readConfiguration -= ReadConfigurationEventHandler;
            view.readDefaultConfiguration -= ReadDefaultConfigurationEventHandler;
            view.saveConfiguration -= SaveConfigurationEventHandler;
        }

        /// <summary>
        /// The constructor already calls this. Calling it again subscribes a second time, which
        /// duplicates every forwarded request and every load.
        /// </summary>
        public void RegisterModel()
        {
            this._mainWindowModel.loadConfiguration += LoadConfigurationEventHandler;
            this._mainWindowModel.loadDefaultConfiguration += LoadDefaultConfigurationEventHandler;

            this.readConfiguration += this._mainWindowModel.ReadConfigurationEventHandler;
            this.readDefaultConfiguration += this._mainWindowModel.ReadDefaultConfigurationEventHandler;
            this.saveConfiguration += this._mainWindowModel.SaveConfigurationEventHandler;
        }

        public void UnRegisterModel()
        {
            this._mainWindowModel.loadConfiguration -= LoadConfigurationEventHandler;
            this._mainWindowModel.loadDefaultConfiguration -= LoadDefaultConfigurationEventHandler;

            this.readConfiguration -= this._mainWindowModel.ReadConfigurationEventHandler;
            this.readDefaultConfiguration -= this._mainWindowModel.ReadDefaultConfigurationEventHandler;
            this.saveConfiguration -= this._mainWindowModel.SaveConfigurationEventHandler;
        }

        // Views Event firing
        private void ReadConfigurationEventHandler(string name)
        {
            // If no model handler is attached, for example after UnRegisterModel, the request from
            // the view is dropped without any error.
            if (readConfiguration != null)
            {
                readConfiguration(name);
            }
        }

        private void ReadDefaultConfigurationEventHandler()
        {
            if (readDefaultConfiguration != null)
            {
                readDefaultConfiguration();
            }
        }

        private void LoadConfigurationEventHandler(MainWindowEventArgs e)
        {
            // With no view subscribed the load is skipped entirely, and the missing sections below
            // are not filled in.
            if (loadConfiguration == null)
                return;
            // Replaces missing sections with fresh instances so view handlers never receive null
            // Preferences or Toolbox. This changes the configuration object inside the args that
            // the model raised.
            if (e.MontiorConfig.Preferences == null)
            {
                e.MontiorConfig.Preferences = new Alachisoft.NCMonitor.Components.DOM.Preferences.PreferenceConfig();
            }
            if (e.MontiorConfig.Toolbox == null)
            {
                e.MontiorConfig.Toolbox = new MonitorToolboxConfig();
            }
            loadConfiguration(e);
        }

        private void LoadDefaultConfigurationEventHandler(MainWindowEventArgs e)
        {
            // Unlike a normal load, nothing is filled in here, so the view receives the model's
            // default configuration unchanged.
            if (loadDefaultConfiguration == null)
                return;
            loadDefaultConfiguration(e);
        }

        private void SaveConfigurationEventHandler(string name, MainWindowEventArgs e)
        {
            if (saveConfiguration != null)
            {
                saveConfiguration(name, e);
            }
        }
    }
}
