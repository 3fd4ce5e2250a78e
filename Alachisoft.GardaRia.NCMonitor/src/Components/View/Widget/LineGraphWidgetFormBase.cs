using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;

using Alachisoft.NCMonitor.Components.DOM.Preferences;
using Alachisoft.NCMonitor.Components.DOM.View;
using Alachisoft.NCMonitor.Components.Model.Management;
using Alachisoft.NCMonitor.Components.Model.PerfmonStats;

namespace Alachisoft.NCMonitor.Components.View.Widget
{
    /// <summary>
    /// A line graph of one counter: a line per node of the cluster, of the values read at each
    /// refresh over the last TimeInterval minutes. The time axis counts seconds from the start
    /// time the graphs of the dashboard share. A node is named by address or by machine name as
    /// the statistics source was set when the graph was made.
    /// </summary>
    public class LineGraphWidgetFormBase : GraphWidgetFormBase, IGraphWidget
    {
        private static readonly Color[] LINE_COLORS = new Color[] { Color.Blue, Color.Red, Color.Green, Color.DarkOrange, Color.Purple, Color.Teal, Color.Brown, Color.DeepPink };
        private const int MARGIN = 6;

        /// <summary>
        /// The readings of one node: seconds since the start time, and the value.
        /// </summary>
        internal class Series
        {
            public ClusterNode Node;
            public string Name;
            public Color Color;
            public List<PointF> Points = new List<PointF>();
        }

        private DateTime _graphStartTime = DateTime.Now;
        private List<Series> _series = new List<Series>();
        private bool _sourceIP;
        private bool _registered;
        private int _timeInterval = 3;
        private bool _highlight;
        private double _now;

        public LineGraphWidgetFormBase()
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.ResizeRedraw, true);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // LineGraphWidgetFormBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(256, 228);
            this.DoubleBuffered = true;
            this.Name = "LineGraphWidgetFormBase";
            this.Text = "Line Graph";
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// The time the time axis starts at.
        /// </summary>
        public DateTime GraphStartTime
        {
            set { _graphStartTime = value; }
        }

        /// <summary>
        /// The lines drawn, one per node that had a value.
        /// </summary>
        internal IList<Series> Lines
        {
            get { return _series.AsReadOnly(); }
        }

        public override void InitializeWidget(ItemConfig itemConfig)
        {
            base.InitializeWidget(itemConfig);
            _sourceIP = CommonStatsCorrelator.Instance.IfSourceIP;
            PollingManager.Instance.RegisterCounter(itemConfig.Oid);
            _registered = true;
        }

        public override void UpdateSettings(PreferenceConfig preferenceConfig)
        {
            base.UpdateSettings(preferenceConfig);
            if (preferenceConfig.GraphOptions != null)
            {
                _timeInterval = preferenceConfig.GraphOptions.TimeInterval;
                _highlight = preferenceConfig.GraphOptions.Hightlight;
            }
            Invalidate();
        }

        /// <summary>
        /// Adds the counter's last value on each node as a point at the present time, and drops the
        /// points older than the time interval.
        /// </summary>
        public override void UpdateGraph()
        {
            if (ItemConfiguration == null)
            {
                return;
            }

            _now = (DateTime.Now - _graphStartTime).TotalSeconds;
            foreach (KeyValuePair<ClusterNode, double> value in CommonStatsCorrelator.Instance.GetValues(ItemConfiguration.Oid))
            {
                GetSeries(value.Key).Points.Add(new PointF((float)_now, (float)value.Value));
            }

            double oldest = _now - _timeInterval * 60;
            foreach (Series series in _series)
            {
                series.Points.RemoveAll(delegate(PointF point) { return point.X < oldest; });
            }

            Invalidate();
        }

        private Series GetSeries(ClusterNode node)
        {
            foreach (Series series in _series)
            {
                if (series.Node == node)
                {
                    return series;
                }
            }

            Series newSeries = new Series();
            newSeries.Node = node;
            newSeries.Name = _sourceIP ? node.IPAddress : node.MachineName;
            newSeries.Color = LINE_COLORS[_series.Count % LINE_COLORS.Length];
            _series.Add(newSeries);
            return newSeries;
        }

        /// <summary>
        /// Draws the title, the axes with their scales, a line per node and, below, the name and
        /// the last value of each node.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Font font = this.Font;
            int lineHeight = font.Height;

            g.DrawString(this.Text, font, Brushes.Black, MARGIN, MARGIN);

            // The value scale is the largest value shown, rounded up, and at least 1.
            double max = 0;
            foreach (Series series in _series)
            {
                foreach (PointF point in series.Points)
                {
                    max = Math.Max(max, point.Y);
                }
            }
            max = NiceCeiling(max);

            float labelWidth = 0;
            for (int i = 0; i <= 4; i++)
            {
                labelWidth = Math.Max(labelWidth, g.MeasureString((max * i / 4).ToString("0.##", CultureInfo.CurrentCulture), font).Width);
            }
            int left = MARGIN + (int)labelWidth + 2;
            int top = MARGIN + lineHeight + MARGIN;
            int bottom = ClientSize.Height - MARGIN - lineHeight * (Math.Max(1, _series.Count) + 1);
            int right = ClientSize.Width - MARGIN;
            if (right - left < 10 || bottom - top < 10)
            {
                return;
            }
            Rectangle plot = Rectangle.FromLTRB(left, top, right, bottom);

            // The time axis ends at the present and spans the time interval.
            double span = _timeInterval * 60;
            double end = Math.Max(_now, span);
            double start = end - span;

            using (Pen gridPen = new Pen(Color.Gainsboro))
            {
                for (int i = 0; i <= 4; i++)
                {
                    int y = plot.Bottom - plot.Height * i / 4;
                    g.DrawLine(gridPen, plot.Left, y, plot.Right, y);
                    string label = (max * i / 4).ToString("0.##", CultureInfo.CurrentCulture);
                    g.DrawString(label, font, Brushes.Black, left - g.MeasureString(label, font).Width - 2, y - lineHeight / 2);
                }
            }
            g.DrawRectangle(Pens.Gray, plot);
            g.DrawString(TimeSpan.FromSeconds((int)start).ToString(), font, Brushes.Black, plot.Left, plot.Bottom + 1);
            string endLabel = TimeSpan.FromSeconds((int)end).ToString();
            g.DrawString(endLabel, font, Brushes.Black, plot.Right - g.MeasureString(endLabel, font).Width, plot.Bottom + 1);

            int legendY = plot.Bottom + 1 + lineHeight;
            if (_series.Count == 0)
            {
                g.DrawString("No value", font, Brushes.Gray, plot.Left, legendY);
            }

            foreach (Series series in _series)
            {
                using (Pen pen = new Pen(series.Color, _highlight ? 2.5f : 1f))
                using (Brush brush = new SolidBrush(series.Color))
                {
                    List<PointF> points = new List<PointF>();
                    foreach (PointF point in series.Points)
                    {
                        points.Add(new PointF((float)(plot.Left + (point.X - start) / span * plot.Width),
                            (float)(plot.Bottom - point.Y / max * plot.Height)));
                    }

                    if (points.Count > 1)
                    {
                        g.DrawLines(pen, points.ToArray());
                    }

                    // Highlighted, every reading is marked; otherwise only a lone one.
                    if (_highlight || points.Count == 1)
                    {
                        foreach (PointF point in points)
                        {
                            g.FillEllipse(brush, point.X - 2.5f, point.Y - 2.5f, 5, 5);
                        }
                    }

                    g.FillRectangle(brush, plot.Left, legendY + lineHeight / 4, lineHeight / 2, lineHeight / 2);
                    string last = series.Points.Count > 0 ? series.Points[series.Points.Count - 1].Y.ToString("0.##", CultureInfo.CurrentCulture) : string.Empty;
                    g.DrawString(series.Name + "  " + last, font, Brushes.Black, plot.Left + lineHeight, legendY);
                    legendY += lineHeight;
                }
            }
        }

        /// <summary>
        /// The value rounded up to 1, 2 or 5 times a power of ten; 1 for 0 or less.
        /// </summary>
        private static double NiceCeiling(double value)
        {
            if (value <= 0)
            {
                return 1;
            }

            double power = Math.Pow(10, Math.Floor(Math.Log10(value)));
            foreach (double step in new double[] { 1, 2, 5, 10 })
            {
                if (value <= step * power)
                {
                    return step * power;
                }
            }
            return 10 * power;
        }

        protected override void Dispose(bool disposing)
        {
            if (_registered)
            {
                PollingManager.Instance.UnRegisterCounter(ItemConfiguration.Oid);
                _registered = false;
            }
            base.Dispose(disposing);
        }
    }
}
