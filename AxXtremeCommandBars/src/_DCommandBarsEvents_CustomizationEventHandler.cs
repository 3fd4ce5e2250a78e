/*
 * Handler signature for command bars Customization events, with sender and arguments.
 */
namespace AxXtremeCommandBars
{
	public delegate void _DCommandBarsEvents_CustomizationEventHandler(object sender, _DCommandBarsEvents_CustomizationEvent e);
}
