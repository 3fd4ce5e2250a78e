// Stand-in for the Internet Explorer ActiveX control wrapper (AxSHDocVw.AxWebBrowser): a plain
// control that shows the address it is told to open and reports the page as complete. It fetches
// nothing and renders no page; ActiveX cannot be hosted under Mono, so it derives from Control,
// not AxHost, and keeps the AxHost members the forms set.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace AxSHDocVw
{
	/// <summary>
	/// Handles the DocumentComplete event of an <see cref="AxWebBrowser"/>.
	/// </summary>
	public delegate void DWebBrowserEvents2_DocumentCompleteEventHandler(object sender, DWebBrowserEvents2_DocumentCompleteEvent e);

	/// <summary>
	/// Arguments of the DocumentComplete event.
	/// </summary>
	public class DWebBrowserEvents2_DocumentCompleteEvent
	{
	}

	/// <summary>
	/// Browser control that shows, in place of the page, the address it was last told to open.
	/// </summary>
	public class AxWebBrowser : Control, ISupportInitialize
	{
		private SHDocVw.WebBrowser _view;

		public AxWebBrowser()
		{
			this._view = new SHDocVw.WebBrowser();
			this.Controls.Add(this._view);
		}

		/// <summary>
		/// Raised once the address has been shown.
		/// </summary>
		public event DWebBrowserEvents2_DocumentCompleteEventHandler DocumentComplete;

		/// <summary>
		/// Persisted control state of the ActiveX control; kept as given, it holds nothing the
		/// stand-in uses.
		/// </summary>
		public AxHost.State OcxState { get; set; }

		/// <summary>
		/// The loaded document. No page is ever fetched, so there is none: always null.
		/// </summary>
		public object Document
		{
			get { return null; }
		}

		/// <summary>
		/// Opens the address: shows it and raises DocumentComplete. Called from any thread, it does
		/// its work on the thread that owns the control.
		/// </summary>
		public void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
		{
			if (this.InvokeRequired)
				this.BeginInvoke(new Action<string>(this.ShowAddress), URL);
			else
				this.ShowAddress(URL);
		}

		private void ShowAddress(string url)
		{
			this._view.Text = url;
			if (this.DocumentComplete != null)
				this.DocumentComplete(this, new DWebBrowserEvents2_DocumentCompleteEvent());
		}

		public void BeginInit()
		{
			this.SuspendLayout();
		}

		public void EndInit()
		{
			this.ResumeLayout();
		}
	}
}
