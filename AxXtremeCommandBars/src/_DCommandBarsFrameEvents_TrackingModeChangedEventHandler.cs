/*
 * Handler signature for command bars frame TrackingModeChanged events, with sender and arguments.
 */
namespace AxXtremeCommandBars
{
	public delegate void _DCommandBarsFrameEvents_TrackingModeChangedEventHandler(object sender, _DCommandBarsFrameEvents_TrackingModeChangedEvent e);
}
