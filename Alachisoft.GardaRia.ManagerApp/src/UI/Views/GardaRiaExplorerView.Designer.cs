namespace Alachisoft.GardaRia.ManagerApp.UI.Views
{
	internal partial class GardaRiaExplorerView
	{
        private AxXtremeCommandBars.AxCommandBars _commandBars1;
        private MainFrame _parentForm;
	}
}
