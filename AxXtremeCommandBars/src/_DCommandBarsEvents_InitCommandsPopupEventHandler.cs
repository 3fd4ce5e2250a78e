/*
 * Handler signature for command bars InitCommandsPopup events, with sender and arguments.
 */
namespace AxXtremeCommandBars
{
	public delegate void _DCommandBarsEvents_InitCommandsPopupEventHandler(object sender, _DCommandBarsEvents_InitCommandsPopupEvent e);
}
