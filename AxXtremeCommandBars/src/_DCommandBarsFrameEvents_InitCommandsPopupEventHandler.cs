/*
 * Handler signature for command bars frame InitCommandsPopup events, with sender and arguments.
 */
namespace AxXtremeCommandBars
{
	public delegate void _DCommandBarsFrameEvents_InitCommandsPopupEventHandler(object sender, _DCommandBarsFrameEvents_InitCommandsPopupEvent e);
}
