/*
 * Handler signature for command bars frame CustomizationAddToolBar events, with sender and
 * arguments.
 */
namespace AxXtremeCommandBars
{
	public delegate void _DCommandBarsFrameEvents_CustomizationAddToolBarEventHandler(object sender, _DCommandBarsFrameEvents_CustomizationAddToolBarEvent e);
}
