using Alachisoft.GardaRia.NCMonitor.View;
using Alachisoft.GardaRia.NCMonitor.Model;
using Alachisoft.GardaRia.NCMonitor.Delegates;
using Alachisoft.GardaRia.NCMonitor.MonitoringEventArgs;

namespace Alachisoft.GardaRia.NCMonitor.Controller
{
    /// <summary>
    /// Relays the toolbox's request for its options to its own ToolBoxModel, and the options read
    /// back to the registered view.
    /// </summary>
    public class ToolBoxController : IToolBoxController
    {
        public event ReadOptions readOptions;
        public event LoadOptions loadOptions;
        private IToolBoxModel _toolBoxModel = null;

        /// <summary>
        /// The model is created and wired here, so the view's request reaches it as soon as the
        /// view registers.
        /// </summary>
        public ToolBoxController()
        {
            _toolBoxModel = new ToolBoxModel();
            RegisterModel();
        }

        /// <summary>
        /// Must be paired with UnRegisterView on the same instance.
        /// </summary>
        public void RegisterView(IToolBoxBase view)
        {
            this.loadOptions += view.LoadOptionEventHandler;

            view.readOptions += ReadOptionsEventHandler;
        }

        public void UnRegisterView(IToolBoxBase view)
        {
            this.loadOptions -= view.LoadOptionEventHandler;

            view.readOptions -= ReadOptionsEventHandler;
        }

        /// <summary>
        /// Already called by the constructor.
        /// </summary>
        public void RegisterModel()
        {
            this._toolBoxModel.loadOptions += LoadOptionsEventHandler;

            this.readOptions += this._toolBoxModel.ReadOptionEventHandler;
        }

        public void UnRegisterModel()
        {
            this._toolBoxModel.loadOptions -= LoadOptionsEventHandler;

            this.readOptions -= this._toolBoxModel.ReadOptionEventHandler;
        }

        // Views Event firing
        private void ReadOptionsEventHandler()
        {
            if (readOptions != null)
            {
                readOptions();
            }
        }

        private void LoadOptionsEventHandler(ToolBoxEventArgs e)
        {
            if (loadOptions != null)
            {
                loadOptions(e);
            }
        }
    }
}
