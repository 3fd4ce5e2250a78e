/*
 * Handler signature for command bars CustomizationAddToolBar events, with sender and arguments.
 */
namespace AxXtremeCommandBars
{
	public delegate void _DCommandBarsEvents_CustomizationAddToolBarEventHandler(object sender, _DCommandBarsEvents_CustomizationAddToolBarEvent e);
}
