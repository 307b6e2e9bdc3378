/*
 * Draws one chart in a ZedGraph control that fills the form. The constructor only stores the
 * category, optional measurement id, graph kind and FFT option, and the Load event then calls
 * DrawGraph, which reads the data and builds the pane. For DomainGraphs.None it plots the
 * category's readings against their dates, using the saved line and display defaults. Otherwise it
 * loads a wave recording and plots its time signal or spectrum. Both paths end by copying the pane
 * title to the caption, then rescaling and repainting.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;
using UltraWave_Suite.Measurement;
using UltraWave_Suite.SystemConfig;
using StaticTrendingDefaults = UltraWave_Suite.SystemConfig.SysConfigBusinessLogic.StaticTrendingDefaults;
using ZedGraph;

namespace UltraWave_Suite.DomainGraphs
{
    /// <summary>
    /// The graph window of the main window's bottom pane: the trend of a point's readings over
    /// time (DomainGraphs.None), the recording of a reading as a time signal (TimeDomain) or its
    /// spectrum (FreqDomain). Without a measurement ID the point's last recording is shown.
    /// </summary>
    public partial class frmDynamicTrending : Form
    {
        #region Enums

        public enum SpecialFFTFunction
        {
            None
        }

        #endregion

        #region Fields

        private ZedGraphControl zgcGraph;
        private readonly int _CategoryID;
        private readonly int? _MeasurementID;
        private readonly DomainGraphBusinessLogic.DomainGraphs _Graph;
        private readonly SpecialFFTFunction _FFTFunction;

        #endregion

        #region Constructor

        public frmDynamicTrending(int CategoryID, int? MeasurementID, DomainGraphBusinessLogic.DomainGraphs Graph, SpecialFFTFunction FFTFunction)
        {
            _CategoryID = CategoryID;
            _MeasurementID = MeasurementID;
            _Graph = Graph;
            _FFTFunction = FFTFunction;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.zgcGraph = new ZedGraphControl();
            this.SuspendLayout();
            this.zgcGraph.Dock = DockStyle.Fill;
            this.zgcGraph.Name = "zgcGraph";
            this.ClientSize = new Size(800, 500);
            this.Controls.Add(this.zgcGraph);
            this.Name = "frmDynamicTrending";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(this.frmDynamicTrending_Load);
            this.ResumeLayout(false);
        }

        #endregion

        #region Events

        /// <summary>
        /// Runs when the form is first loaded. If reading data or parsing a setting fails, the form
        /// stays open with whatever DrawGraph had drawn, and the message box uses the form caption
        /// as its title.
        /// </summary>
        private void frmDynamicTrending_Load(object sender, EventArgs e)
        {
            try
            {
                DrawGraph();
            }
            catch (Exception ex)
            {
                Log.Instance.LogMsg("The graph could not be drawn: " + ex.Message, Log.Level.Error);
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reads the data and draws the chosen graph.
        /// </summary>
        public void DrawGraph()
        {
            DomainGraphBusinessLogic Logic = new DomainGraphBusinessLogic();
            GraphPane Pane = zgcGraph.GraphPane;
            // Clearing the curves lets DrawGraph be called again on the same pane without stacking
            // a second curve over the first.
            Pane.CurveList.Clear();
            if (_Graph == DomainGraphBusinessLogic.DomainGraphs.None)
            {
                List<MeasurementBase> Trend = Logic.RetrieveTrend(_CategoryID);
                PointPairList Points = new PointPairList();
                // Readings without a prime value are left out, so the curve may hold fewer points
                // than Trend; XDate turns each reading's DateTime into the double that ZedGraph
                // plots on a date axis.
                foreach (MeasurementBase Reading in Trend)
                    if (Reading.MeasuredPrimeValue.HasValue)
                        Points.Add(new XDate(Reading.MeasuredDateTime), Reading.MeasuredPrimeValue.Value);
                // The legend label and the title use the first reading's sensor. An empty trend,
                // or a first reading without a sensor, gives an empty name, so the title is just
                // "Trend ".
                string Sensor = Trend.Count > 0 && Trend[0].Sensor != null ? Trend[0].Sensor.SensorName : string.Empty;
                Pane.Title.Text = "Trend " + Sensor;
                Pane.XAxis.Type = AxisType.Date;
                Pane.XAxis.Title.Text = "Date";
                Pane.YAxis.Title.Text = "Value";
                LineItem Curve = Pane.AddCurve(Sensor, Points, Color.Blue, SymbolType.Circle);
                // The trending defaults, where saved: the line of the plotted value (LineStyle 0
                // solid, 1 dash, 2 dot as DashStyle), the background and the date/time labels.
                TrendingLineSetting Line = Logic.RetrieveTrendLine(Trend.Count > 0 ? Trend[0].Sensor : null);
                if (Line != null)
                {
                    Curve.Color = Line.Color;
                    Curve.Line.Width = Line.Thickness;
                    Curve.Line.Style = (DashStyle)Line.LineStyle;
                    if (Line.FixedY)
                        Pane.YAxis.Scale.Max = Line.YValue;
                }
                Dictionary<int, string> Defaults = new SysConfigBusinessLogic().RetrieveSystemSettings(SysConfigBusinessLogic.SysConfigTypes.Static_Trending_Defaults);
                string Value, Time;
                if (Defaults.TryGetValue((int)StaticTrendingDefaults.BackColor, out Value))
                    Pane.Chart.Fill = new Fill(Color.FromArgb(int.Parse(Value, CultureInfo.InvariantCulture)));
                if (Defaults.TryGetValue((int)StaticTrendingDefaults.ShowDate, out Value) && Defaults.TryGetValue((int)StaticTrendingDefaults.ShowTime, out Time))
                    Pane.XAxis.Scale.Format = ((bool.Parse(Value) ? "yyyy-MM-dd " : string.Empty) + (bool.Parse(Time) ? "HH:mm" : string.Empty)).Trim();
            }
            else
            {
                WaveFile Wave = Logic.RetrieveWaveFile(_CategoryID, _MeasurementID);
                double[] X = new double[0];
                double[] Y = new double[0];
                // Without a recording, X and Y stay empty arrays, so an empty curve is still added
                // and the title says "(no recording)".
                if (Wave != null)
                {
                    if (_Graph == DomainGraphBusinessLogic.DomainGraphs.TimeDomain)
                        DomainGraphBusinessLogic.GetTimeSignal(Wave, out X, out Y);
                    else
                        DomainGraphBusinessLogic.GetSpectrum(Wave, out X, out Y);
                }
                bool Time = _Graph == DomainGraphBusinessLogic.DomainGraphs.TimeDomain;
                Pane.Title.Text = (Time ? "Time signal " : "Spectrum ") + (Wave == null ? "(no recording)" : Wave.WaveFileName);
                Pane.XAxis.Type = AxisType.Linear;
                Pane.XAxis.Title.Text = Time ? "Time (s)" : "Frequency (Hz)";
                Pane.YAxis.Title.Text = "Amplitude";
                LineItem Curve = Pane.AddCurve(string.Empty, X, Y, Time ? Color.Blue : Color.DarkRed, SymbolType.None);
                Pane.Legend.IsVisible = false;
            }
            this.Text = Pane.Title.Text;
            // AxisChange recalculates the auto-scaled axis ranges from the new curve data and
            // Invalidate repaints; without them the pane keeps its earlier scale and image.
            zgcGraph.AxisChange();
            zgcGraph.Invalidate();
        }

        #endregion
    }
}
