// Stand-in for the Infragistics WinForms controls (namespace Infragistics.Win.UltraWinStatusBar),
// written for this project. Only the members the project calls. The status bar is a standard
// StatusStrip; each panel is a label found by its key. Date and time panels show the clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinStatusBar
{
    public enum PanelStyle
    {
        Text,
        Date,
        Time
    }

    /// <summary>One panel of the status bar.</summary>
    public class UltraStatusPanel
    {
        internal readonly ToolStripStatusLabel Label = new ToolStripStatusLabel();
        private PanelStyle _style;
        private IFormatProvider _formatInfo;
        private string _dateTimeFormat;

        public UltraStatusPanel()
        {
            Label.BorderSides = ToolStripStatusLabelBorderSides.Right;
        }

        public string Key { get; set; }

        public string Text
        {
            get { return Label.Text; }
            set { Label.Text = value; }
        }

        /// <summary>Text panels show <see cref="Text"/>; date and time panels show the current date or time.</summary>
        public PanelStyle Style
        {
            get { return _style; }
            set { _style = value; UpdateClock(); }
        }

        public IFormatProvider FormatInfo
        {
            get { return _formatInfo; }
            set { _formatInfo = value; UpdateClock(); }
        }

        /// <summary>The .NET date/time format string of a date or time panel.</summary>
        public string DateTimeFormat
        {
            get { return _dateTimeFormat; }
            set { _dateTimeFormat = value; UpdateClock(); }
        }

        internal void UpdateClock()
        {
            if (_style == PanelStyle.Text) return;
            string format = !string.IsNullOrEmpty(_dateTimeFormat) ? _dateTimeFormat : (_style == PanelStyle.Date ? "d" : "t");
            Label.Text = DateTime.Now.ToString(format, _formatInfo);
        }
    }

    public class UltraStatusPanelsCollection : IEnumerable<UltraStatusPanel>
    {
        private readonly List<UltraStatusPanel> _panels = new List<UltraStatusPanel>();
        private readonly UltraStatusBar _owner;

        internal UltraStatusPanelsCollection(UltraStatusBar owner)
        {
            _owner = owner;
        }

        /// <summary>The panel with this key; throws when there is none.</summary>
        public UltraStatusPanel this[string key]
        {
            get
            {
                foreach (UltraStatusPanel p in _panels)
                {
                    if (p.Key == key) return p;
                }
                throw new ArgumentException("No status bar panel with key '" + key + "'.");
            }
        }

        public UltraStatusPanel Add(UltraStatusPanel panel)
        {
            _panels.Add(panel);
            _owner.Items.Add(panel.Label);
            return panel;
        }

        public void AddRange(UltraStatusPanel[] panels)
        {
            foreach (UltraStatusPanel p in panels) Add(p);
        }

        public IEnumerator<UltraStatusPanel> GetEnumerator() { return _panels.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return _panels.GetEnumerator(); }
    }

    public class UltraStatusBar : StatusStrip, ISupportInitialize
    {
        private readonly UltraStatusPanelsCollection _panels;
        private readonly Timer _clock = new Timer();

        public UltraStatusBar()
        {
            _panels = new UltraStatusPanelsCollection(this);
            _clock.Interval = 1000;
            _clock.Tick += delegate { foreach (UltraStatusPanel p in _panels) p.UpdateClock(); };
            _clock.Start();
        }

        public UltraStatusPanelsCollection Panels { get { return _panels; } }

        public void BeginInit() { }
        public void EndInit() { }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _clock.Dispose();
            base.Dispose(disposing);
        }
    }
}
