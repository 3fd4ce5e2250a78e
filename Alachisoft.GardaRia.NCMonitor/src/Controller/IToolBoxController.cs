using Alachisoft.GardaRia.NCMonitor.View;

namespace Alachisoft.GardaRia.NCMonitor.Controller
{
    /// <summary>
    /// Sits between the toolbox view and its model, relaying the read request and the options
    /// read.
    /// </summary>
    public interface IToolBoxController : IController
    {
        void RegisterView(IToolBoxBase view);

        void UnRegisterView(IToolBoxBase view);
    }
}
