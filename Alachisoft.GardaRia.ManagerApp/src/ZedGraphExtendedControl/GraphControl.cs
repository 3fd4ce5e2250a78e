using System.Windows.Forms;
using ZedGraph;

namespace ZedGraphExtendedControl
{
    /// <summary>
    /// A scrolling counter chart with its legend kept beside it: the chart is a ZedGraph control
    /// whose pane the counter handlers fill with one curve per counter, and the legend lists those
    /// curves, each name in its curve's colour.
    /// </summary>
    public class GraphControl : UserControl
    {
        private ZedGraphControl _zedGraph;
        private ListView _lvLegend;
        private ColumnHeader _hdrCounter;

        public GraphControl()
        {
            InitializeComponent();

            // The legend is shown in the list beside the chart, so the pane draws none of its own.
            // The time axis starts as the 30 second window the handlers then slide along.
            GraphPane pane = _zedGraph.GraphPane;
            pane.Title.IsVisible = false;
            pane.Legend.IsVisible = false;
            pane.XAxis.Title.Text = "Time (sec)";
            pane.YAxis.Title.Text = "Value";
            pane.XAxis.Scale.Min = 0;
            pane.XAxis.Scale.Max = 30;
            pane.XAxis.Scale.MajorStep = 5;
        }

        /// <summary>
        /// The chart itself; its GraphPane holds the curves.
        /// </summary>
        public ZedGraphControl ZedGraph
        {
            get { return _zedGraph; }
        }

        /// <summary>
        /// Lists the pane's current curves in the legend, in curve order. Call it after the curves
        /// are rebuilt; the list is not kept in step by itself.
        /// </summary>
        public void FillLegend()
        {
            _lvLegend.BeginUpdate();
            _lvLegend.Items.Clear();
            foreach (CurveItem curve in _zedGraph.GraphPane.CurveList)
            {
                ListViewItem item = new ListViewItem(curve.Label.Text);
                item.ForeColor = curve.Color;
                _lvLegend.Items.Add(item);
            }
            _lvLegend.EndUpdate();
        }

        private void InitializeComponent()
        {
            this._zedGraph = new ZedGraphControl();
            this._lvLegend = new System.Windows.Forms.ListView();
            this._hdrCounter = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // _zedGraph
            // 
            this._zedGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this._zedGraph.Location = new System.Drawing.Point(0, 0);
            this._zedGraph.Name = "_zedGraph";
            this._zedGraph.Size = new System.Drawing.Size(400, 300);
            this._zedGraph.TabIndex = 0;
            // 
            // _hdrCounter
            // 
            this._hdrCounter.Text = "Counter";
            this._hdrCounter.Width = 180;
            // 
            // _lvLegend
            // 
            this._lvLegend.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this._hdrCounter });
            this._lvLegend.Dock = System.Windows.Forms.DockStyle.Right;
            this._lvLegend.FullRowSelect = true;
            this._lvLegend.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this._lvLegend.Location = new System.Drawing.Point(400, 0);
            this._lvLegend.MultiSelect = false;
            this._lvLegend.Name = "_lvLegend";
            this._lvLegend.Size = new System.Drawing.Size(200, 300);
            this._lvLegend.TabIndex = 1;
            this._lvLegend.View = System.Windows.Forms.View.Details;
            // 
            // GraphControl
            // 
            this.Controls.Add(this._zedGraph);
            this.Controls.Add(this._lvLegend);
            this.Name = "GraphControl";
            this.Size = new System.Drawing.Size(600, 300);
            this.ResumeLayout(false);
        }
    }
}
