/*
 * Handler signature for command bars CustomizationDeleteToolBar events, with sender and arguments.
 */
namespace AxXtremeCommandBars
{
	public delegate void _DCommandBarsEvents_CustomizationDeleteToolBarEventHandler(object sender, _DCommandBarsEvents_CustomizationDeleteToolBarEvent e);
}
