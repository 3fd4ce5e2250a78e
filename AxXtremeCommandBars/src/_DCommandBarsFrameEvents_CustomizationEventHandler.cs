/*
 * Handler signature for command bars frame Customization events, with sender and arguments.
 */
namespace AxXtremeCommandBars
{
	public delegate void _DCommandBarsFrameEvents_CustomizationEventHandler(object sender, _DCommandBarsFrameEvents_CustomizationEvent e);
}
