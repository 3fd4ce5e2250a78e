using System;
using System.Diagnostics;

namespace Alachisoft.GardaRia.ManagerApp.Utility
{
	/// <summary>
	/// Opens the product's help in the system's web browser.
	/// </summary>
	internal class HelpBrowser
	{
		/// <summary>
		/// Opens a help page, a web address or a help file, with the program the system associates
		/// with it. A failure, such as no browser being installed, is shown in an error box.
		/// </summary>
		public static void OpenHelpContents(string url)
		{
			try
			{
				Process.Start(url);
			}
			catch (Exception e)
			{
				UIShell.ErrorBox(null, "Unable to open the help '" + url + "'.\n\n" + e.Message);
			}
		}
	}
}
