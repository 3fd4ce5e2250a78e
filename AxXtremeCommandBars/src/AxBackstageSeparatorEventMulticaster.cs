/*
 * Separator event sink that implements _DBackstageSeparatorEvents and stores its
 * AxBackstageSeparator parent, with no callback methods.
 */
namespace AxXtremeCommandBars
{
	using XtremeCommandBars;
	using System.Runtime.InteropServices;

	[ClassInterface(ClassInterfaceType.None)]
	public class AxBackstageSeparatorEventMulticaster: XtremeCommandBars._DBackstageSeparatorEvents
	{
		AxBackstageSeparator parent;

		public AxBackstageSeparatorEventMulticaster(AxBackstageSeparator parent)
		{
			this.parent = parent;
		}
	}
}
