/*
 * Keeps two startup display options in static fields. The static constructor loads them from the
 * registry, and each property setter writes its value back.
 */
using System;
using System.Windows.Forms;
using Alachisoft.GardaRia.Common;

namespace Alachisoft.GardaRia.ManagerApp.Utility
{
	/// <summary>
	/// Stores the startup dialog options in the registry.
	/// </summary>
	internal class StartupDialogShowOption
	{
		private const string REG_KEY = "Software\\Alachisoft\\GardaRia\\GardaRia Manager\\Startup Dialog";
		/// <summary>
		/// 'true' value indicates that the Startup Dialog should be shown
		/// 'false' value indicates that it should not be
		/// </summary>
		private static bool showDialog;


		private static bool showStartupPage ;

		public static bool ShowDialog
		{
			get{return showDialog;}
			set
			{
				showDialog = value;
				// The field is updated before the write, so a failed registry write still changes
				// the value for this session.
				try
				{
					RegHelper.SetRegValue(REG_KEY, "ShowDialog", value.ToString(), 0);
				}
				catch(Exception)
				{
				}
			}
		}
		public static bool ShowStartupPage
		{
			get{return showStartupPage;}
			set
			{
				showStartupPage = value;
				try
				{
					RegHelper.SetRegValue(REG_KEY, "ShowStartupPage", value.ToString(), 0);
				}
				catch(Exception)
				{
				
				}
			}
		}
		static StartupDialogShowOption()
		{
			// Both options default to true. Values are stored as bool.ToString() text, which
			// Convert.ToBoolean reads back; if the first read throws, the second is skipped and
			// both keep their defaults.
			showDialog=true;
			showStartupPage = true;
			try
			{
				showDialog = Convert.ToBoolean(RegHelper.GetRegValue(REG_KEY, "ShowDialog", 0));
				showStartupPage = Convert.ToBoolean(RegHelper.GetRegValue(REG_KEY, "ShowStartupPage", 0));
			}
			catch(Exception)
			{
			}
		}
	}
}
