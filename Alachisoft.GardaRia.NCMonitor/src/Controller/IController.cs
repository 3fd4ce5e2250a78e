namespace Alachisoft.GardaRia.NCMonitor.Controller
{
    /// <summary>
    /// A controller owns its model and wires the model's events to its own.
    /// </summary>
    public interface IController
    {
        void RegisterModel();

        void UnRegisterModel();
    }
}
