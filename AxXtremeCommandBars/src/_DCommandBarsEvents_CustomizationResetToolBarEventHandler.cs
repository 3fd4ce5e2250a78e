/*
 * Handler signature for command bars CustomizationResetToolBar events, with sender and arguments.
 */
namespace AxXtremeCommandBars
{
	public delegate void _DCommandBarsEvents_CustomizationResetToolBarEventHandler(object sender, _DCommandBarsEvents_CustomizationResetToolBarEvent e);
}
