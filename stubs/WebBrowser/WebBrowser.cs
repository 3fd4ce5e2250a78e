// Stand-in for the Internet Explorer browser object (SHDocVw.WebBrowser) that AxSHDocVw.AxWebBrowser
// hosts: here a read-only text box that fills the control and shows the address it opened.
using System.Windows.Forms;

namespace SHDocVw
{
	/// <summary>
	/// The view inside <see cref="AxSHDocVw.AxWebBrowser"/>: the address it was told to open.
	/// </summary>
	internal class WebBrowser : TextBox
	{
		public WebBrowser()
		{
			this.Dock = DockStyle.Fill;
			this.Multiline = true;
			this.ReadOnly = true;
			this.BorderStyle = BorderStyle.None;
		}
	}
}
