/*
 * Handler signature for command bars frame CustomizationResetToolBar events, with sender and
 * arguments.
 */
namespace AxXtremeCommandBars
{
	public delegate void _DCommandBarsFrameEvents_CustomizationResetToolBarEventHandler(object sender, _DCommandBarsFrameEvents_CustomizationResetToolBarEvent e);
}
