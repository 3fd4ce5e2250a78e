using System;
using System.Windows.Forms;

namespace Alachisoft.GardaRia.ManagerApp.Utility
{
	/// <summary>
	/// Message boxes of the manager, all under the product's caption. The owner may be null, in
	/// which case the box belongs to no window.
	/// </summary>
	internal class UIShell
	{
		/// <summary>
		/// Caption of every message box shown by the manager.
		/// </summary>
		private const string CAPTION = "GardaRia Manager";

		/// <summary>
		/// Shows an error message with an OK button.
		/// </summary>
		public static void ErrorBox(IWin32Window owner, string message)
		{
			MessageBox.Show(owner, message, CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// Shows an informational message with an OK button.
		/// </summary>
		public static void InfoBox(IWin32Window owner, string message)
		{
			MessageBox.Show(owner, message, CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// Shows a warning with an OK button.
		/// </summary>
		public static void WarningBox(IWin32Window owner, string message)
		{
			MessageBox.Show(owner, message, CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		/// <summary>
		/// Asks a question; the result is DialogResult.Yes or DialogResult.No.
		/// </summary>
		public static DialogResult AskYesNo(IWin32Window owner, string message)
		{
			return MessageBox.Show(owner, message, CAPTION, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
		}
	}
}
