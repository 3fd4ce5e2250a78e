/*
 * Handler signature for command bars frame CustomizationDeleteToolBar events, with sender and
 * arguments.
 */
namespace AxXtremeCommandBars
{
	public delegate void _DCommandBarsFrameEvents_CustomizationDeleteToolBarEventHandler(object sender, _DCommandBarsFrameEvents_CustomizationDeleteToolBarEvent e);
}
