// Stand-in for the Windows performance monitor ActiveX control wrapper (AxSystemMonitor.AxSystemMonitor):
// a plain control that lists the paths of the counters it was given, one row each, in a report list,
// with each counter's latest value beside its path: while it is shown it reads them every second
// (SystemMonitor.CounterReader, on a pool thread) until it is disposed. ActiveX cannot be hosted
// under Mono, so it derives from Control, not AxHost.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

namespace AxSystemMonitor
{
	/// <summary>
	/// Performance monitor control showing its counters as a report list.
	/// </summary>
	public class AxSystemMonitor : Control, ISupportInitialize
	{
		private ListView _report;
		private SystemMonitor.Counters _counters;
		private System.Windows.Forms.Timer _timer;
		private bool _sampling;

		public AxSystemMonitor()
		{
			this._report = new ListView();
			this._report.Dock = DockStyle.Fill;
			this._report.View = View.Details;
			this._report.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._report.Columns.Add("Counter", -2);
			this._report.Columns.Add("Value", 80, HorizontalAlignment.Right);
			this.Controls.Add(this._report);
			this._counters = new SystemMonitor.Counters(this._report);
			this._timer = new System.Windows.Forms.Timer();
			this._timer.Interval = 1000;
			this._timer.Tick += new EventHandler(this.Sample);
			this._timer.Start();
		}

		/// <summary>
		/// Reads the counters' values while the control is shown, one reading at a time, and shows
		/// them when read unless the control is disposed by then.
		/// </summary>
		private void Sample(object sender, EventArgs e)
		{
			if (!this.Visible || this._sampling) return;
			this._sampling = true;
			List<string> paths = this._counters.Paths();
			ThreadPool.QueueUserWorkItem(state =>
			{
				string[] values = SystemMonitor.CounterReader.Read(paths);
				try
				{
					this.BeginInvoke((MethodInvoker)delegate
					{
						if (this.IsDisposed) return;
						this._counters.Show(values);
						this._sampling = false;
					});
				}
				catch (InvalidOperationException)
				{
					this._sampling = false;
				}
			});
		}

		/// <summary>
		/// The counters shown.
		/// </summary>
		public SystemMonitor.Counters Counters
		{
			get { return this._counters; }
		}

		/// <summary>
		/// How the counters are shown.
		/// </summary>
		public SystemMonitor.DisplayTypeConstants DisplayType { get; set; }

		/// <summary>
		/// Border around the control: 0 none, 1 a single line.
		/// </summary>
		public int BorderStyle
		{
			get { return this._report.BorderStyle == System.Windows.Forms.BorderStyle.FixedSingle ? 1 : 0; }
			set { this._report.BorderStyle = value == 1 ? System.Windows.Forms.BorderStyle.FixedSingle : System.Windows.Forms.BorderStyle.None; }
		}

		/// <summary>
		/// Whether the graph's legend is shown; a report has none.
		/// </summary>
		public bool ShowLegend { get; set; }

		/// <summary>
		/// Whether the monitor's toolbar is shown; the stand-in has none.
		/// </summary>
		public bool ShowToolbar { get; set; }

		/// <summary>
		/// Whether the graph's value bar is shown; a report has none.
		/// </summary>
		public bool ShowValueBar { get; set; }

		/// <summary>
		/// Top of the graph's vertical scale; the report list does not use it.
		/// </summary>
		public int MaximumScale { get; set; }

		public void BeginInit()
		{
			this.SuspendLayout();
		}

		public void EndInit()
		{
			this.ResumeLayout();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				this._timer.Dispose();
			base.Dispose(disposing);
		}
	}
}
